using UnityEngine;
using UnityEngine.UI;

public class ReadTheArticleView : MonoBehaviour
{
    Image blue;//蓝色
    Image red;//红色
    float alltime;
    float waitTime;
    float addTime;

    // Use this for initialization
    void Start()
    {
        blue = transform.Find("blue").GetComponent<Image>();
        red = transform.Find("red").GetComponent<Image>();
        blue.enabled = false;
        red.enabled = false;
        // Wait time must be set before SetSnapTheArtlice, which reads it.
        SetWaitTime(BattleManager.Instance.roleBase.time * 0.001f);
        SetSnapTheArtlice(BattleManager.Instance.roleBase.time * 0.001f);
    }
    /// <summary>
    /// 读秒
    /// </summary>
    /// <param name="time"></param>
    public void AddTheArtliceTime(float time)
    {
        // Subtracting pushes the bar back, so extra time delays the end of the countdown.
        alltime -= time;
    }
    /// <summary>
    /// 设置读条秒杀时间
    /// </summary>
    /// <param name="time"></param>
    public void SetSnapTheArtlice(float time)
    {
        // Starts negative by the gap between total and wait time; with time 8 and wait 8 the count
        // starts at 0 and only the blue phase runs.
        alltime = -(time - waitTime);
    }
    /// <summary>
    /// 设置等到时间
    /// </summary>
    public void SetWaitTime(float time)
    {
        waitTime = time;
    }
    // Update is called once per frame
    void Update()
    {
        if (BattleManager.mapType == MapType.MapNewPlayer)
        {
            // In the tutorial map the bar halts once the pause is raised and stays halted while
            // isPause is 1.
            if (Battle_NewPlayerLogic.IsPause(alltime / waitTime) && Battle_NewPlayerLogic.isPause == 0)
            {
                Battle_NewPlayerLogic.SendNewPlayerLogic(BattleLogicType.ReadTheArtlicePause, null);
            }

            if (Battle_NewPlayerLogic.isPause == 1)
            {
                return;
            }
        }
        JudgeAllTime();
    }
    /// <summary>
    /// 判断是否加载蓝色
    /// </summary>
    /// <returns></returns>
    public bool BlueMove()
    {
        if (alltime >= 0 && alltime <= waitTime)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 设置蓝色填充
    /// </summary>
    /// <param name="time"></param>
    public void SetBlueMove(float time)
    {
        blue.fillAmount = time / waitTime;
    }
    /// <summary>
    /// 判断是否加载红色
    /// </summary>
    /// <returns></returns>
    public bool RedMove()
    {
        if (alltime < 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 设置红色填充
    /// </summary>
    /// <param name="time"></param>
    public void SetRedMove(float time)
    {
        // Negative alltime marks the red phase, so negating gives a positive fill.
        red.fillAmount = -time / waitTime;
    }
    /// <summary>
    /// 判断读条是否结束
    /// </summary>
    void JudgeAllTime()
    {
        if (alltime < waitTime)
        {
            // Advances 0.05 per tick, one tick for every 0.05s of game time, independent of frame
            // rate.
            addTime += Time.deltaTime;
            while (addTime >= 0.05f && alltime < waitTime)
            {
                alltime += 0.05f;
                addTime -= 0.05f;
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)2044, alltime / waitTime));
            }
        }
        else
        {
            // Reset before reporting so the next Update does not report the end twice in a row.
            alltime = 0;
            BattleManager.Instance.ProcessMenu(SlgBattleState.RoleReadTheArticleOver, BattleManager.Instance.roleBase);
        }
    }
}
