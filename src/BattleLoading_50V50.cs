/*
 * A loading screen whose fill bar has a Spine character that moves along it. On awake it picks a
 * random base percent, animates the bar up from zero one percent per tick, and registers for two
 * messages. Progress messages place the bar at that base plus the reported value. When the battle
 * starts, it ticks the rest of the way to full, then sets the camera, reports read complete and
 * destroys itself. OnDestroy then unregisters.
 */
using System;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class BattleLoading_50V50 : UIBase
{
    private Image slider;
    /// <summary>
    /// Random base percent from OnAwake, which progress messages add to; LoadFinished reuses it as
    /// the running percent.
    /// </summary>
    private int count;
    /// <summary>
    /// Character's starting local x, so each move is an offset from where it was placed and does
    /// not accumulate.
    /// </summary>
    private float posX;
    private SkeletonGraphic roleLoad;
    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            //开战
            case WCommand.sBattleStart:
                LoadFinished(() => {

                    SendMsg(new MsgBaseObject(WCommand.cSetCamera, "0065"));
                    SendMsg(new MsgBase(WCommand.cSendReadCompleteCommand));
                    Destroy(gameObject);
                });
                break;
            //人物加载进度
            case WCommand.sProcess:
                MsgBaseObject temp1 = (MsgBaseObject)msg;
                // The data is unboxed with a float cast, so it must be a boxed float. Example:
                // count 60 and data 25 give 85, drawn as fill 0.85.
                float b = count + (float)temp1.data;
                SetImage(b * 0.01f);
                SetRoleLoad(b * 0.01f);
                break;
        }
    }

    public override void OnAwake()
    {
        slider = transform.Find("amount").GetComponent<Image>();
        roleLoad = transform.Find("loadRole").GetComponent<SkeletonGraphic>();
        posX = roleLoad.transform.localPosition.x;
        // The int overload excludes the upper bound, so the base is 50 to 79.
        count = UnityEngine.Random.Range(50, 80);
        LoadSlider(count);
        msgIds = new ushort[] { WCommand.sBattleStart, WCommand.sProcess };
       
        RegistSelf(this, msgIds);
    }

    private void LoadSlider(int process)
    {
        int pross = 0;
        gameObject.AddComponent<SetInterval>().StartFunCount(
       0, process, 0.05f,
       () =>
       {
           pross += 1;
           SetImage(pross * 0.01f);
           SetRoleLoad(pross * 0.01f);

       }, null);
    }

    private void LoadFinished(Action action = null)
    {
        // Reads the fill back so the finishing run continues from wherever the bar is now.
        // Example: fill 0.857 truncates to 85, leaving 15 one-percent steps.
        count = (int)(slider.fillAmount * 100);
        gameObject.AddComponent<SetInterval>().StartFunCount(
       0, 100 - count, 0.05f,
       () =>
       {
           count += 1;
           SetImage(count * 0.01f);
           SetRoleLoad(count * 0.01f);

       }, action);
    }

    private void SetImage(float amount)
    {
        slider.fillAmount = amount;
    }

    private void SetRoleLoad(float amount)
    {
        float a = slider.GetComponent<RectTransform>().sizeDelta.x;
        // Example: a bar 600 wide at amount 0.5 puts the character 300 right of posX.
        roleLoad.transform.localPosition = new Vector2(posX + a * amount, roleLoad.transform.localPosition.y);
    }

    private void OnDestroy()
    {
        // msgIds is null if OnAwake never ran.
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
        }
    }
}
