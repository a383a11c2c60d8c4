/*
 * Shows one crystal's two fill bars and its Spine animation, using a bar group chosen by team.
 * Init must run before messages arrive, since the handlers compare against cryInfo. Init caches
 * the three bar groups, adds a SkeletonGraphic, picks the team's group, fills both bars and loads
 * the "crystal" skeleton; once loaded, the state animation plays and the active group is
 * positioned. State, HP and MP messages are each filtered by crystal id, and a state message picks
 * the team's group again before it animates. Four public methods swap the skeleton's tint for
 * skill range and selection display and restore the saved one.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;


public class CrystalHpView : UIBase
{
    /// <summary>
    /// The three bar groups, one per Team value; only the current one is active.
    /// </summary>
    private GameObject hui;
    private GameObject hong;
    private GameObject lan;

    /// <summary>
    /// hp and hpTouMing are fetched again from this group on each team change.
    /// </summary>
    private GameObject current;
    private Image hp;
    private Image hpTouMing;
    private SkeletonGraphic sj;

    private CrystalInfo cryInfo;

    /// <summary>
    /// 技能范围颜色
    /// </summary>
    private Color skillRange_Color;
    /// <summary>
    /// 技能选中颜色
    /// </summary>
    private Color skillChiose_Color;

    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            //水晶状态
            case WCommand.sCryState:
                MsgBaseObject temp = (MsgBaseObject)msg;
                // Each field is unboxed by exact type: int for id, state and team.
                int id = (int)temp.data;
                int state = (int)temp.data1;
                int team = (int)temp.data2;
                if (id != cryInfo.Id)
                {
                    return;
                }
                // The team group is picked first, so positioning below uses the new active group.
                FindTransform(team);
                UpdateCrystalState(state);
                TerrainManager.Instance.SetTerrainPos(current, TransType.CrystalUI);
                current.transform.localPosition = transform.GetComponent<RectTransform>().localPosition;
                break;
            case WCommand.sReceiveHp:
                MsgBaseObject temp1 = (MsgBaseObject)msg;
                int crystalId = (int)temp1.data;
                float crystalHp = (float)temp1.data1;
                if (crystalId != cryInfo.Id)
                {
                    return;
                }
                SetHp(crystalHp);
                break;
            case WCommand.sReceiveMp:

                MsgBaseObject temp2 = (MsgBaseObject)msg;
                int emievementID = (int)temp2.data;
                float emievementMp = (float)temp2.data1;
                if (emievementID != cryInfo.Id)
                {
                    return;
                }
                SetTouming(emievementMp);
                break;
        }
    }



    public override void OnAwake()
    {

        msgIds = new ushort[] { WCommand.sCryState, WCommand.sReceiveHp, WCommand.sReceiveMp };

        RegistSelf(this, msgIds);
    }

    public void Init(CrystalInfo info)
    {
        cryInfo = info;
        hui = transform.Find("huicolor").gameObject;
        hong = transform.Find("hongcolor").gameObject;
        lan = transform.Find("lancolor").gameObject;
        sj = gameObject.AddComponent<SkeletonGraphic>();
        FindTransform(cryInfo.Team);
        // The float cast makes the division fractional: 300 of 1000 gives 0.3 for both bars.
        SetTouming((float)info.Hp / info.MaxHp);
        SetHp((float)info.Hp / info.MaxHp);
        StartCoroutine(AnimationManager.Instance.AddSkeletonGraphic(sj, "crystal", () =>
        {
            UpdateCrystalState(cryInfo.State);
            TerrainManager.Instance.SetTerrainPos(current, TransType.CrystalUI);
            current.transform.localPosition = transform.GetComponent<RectTransform>().localPosition;
        }, string.Empty));
    }

    private void FindTransform(int team)
    {
        // Any other value leaves current unchanged, so the lookups below use the previous group.
        switch ((Team)team)
        {
            case Team.media:
                hui.SetActive(true);
                hong.SetActive(false);
                lan.SetActive(false);
                current = hui;
                break;
            case Team.red:
                hui.SetActive(false);
                hong.SetActive(true);
                lan.SetActive(false);
                current = hong;
                break;
            case Team.blue:
                hui.SetActive(false);
                hong.SetActive(false);
                lan.SetActive(true);
                current = lan;
                break;
        }
        hp = current.transform.Find("Hp").GetComponent<Image>();
        hpTouMing = current.transform.Find("Touming").GetComponent<Image>();
    }

    /// <summary>
    /// 更新水晶状态
    /// </summary>
    /// <param name="state"></param>
    public void UpdateCrystalState(int state)
    {
        // States 0 to 3 play a one-shot die clip and then loop an idle; states 4 to 6 loop an idle
        // at once; any other value changes nothing.
        switch (state)
        {
            case 0:
                AnimationManager.Instance.AddActSj(sj, "die1", false, () =>
                {
                    AnimationManager.Instance.AddActSj(sj, "idle3", true);

                });
                break;
            case 1:
                AnimationManager.Instance.AddActSj(sj, "die2", false, () =>
                {
                    AnimationManager.Instance.AddActSj(sj, "idle2", true);

                });
                break;
            case 2:
                AnimationManager.Instance.AddActSj(sj, "die3", false, () =>
                {
                    AnimationManager.Instance.AddActSj(sj, "idle2", true);

                });
                break;
            case 3:
                AnimationManager.Instance.AddActSj(sj, "die4", false, () =>
                {
                    AnimationManager.Instance.AddActSj(sj, "idle3", true);

                });
                break;
            case 4:
                AnimationManager.Instance.AddActSj(sj, "idle1", true);
                break;
            case 5:
                AnimationManager.Instance.AddActSj(sj, "idle2", true);
                break;
            case 6:
                AnimationManager.Instance.AddActSj(sj, "idle3", true);
                break;
        }
    }

    /// <summary>
    /// 修改水晶技能范围颜色
    /// </summary>
    public void SetCrystalSkillRange()
    {
        // Saves the tint only when it is not already the range tint, so calling twice keeps the
        // original color.
        if (sj.color != new Color(1f, 1f, 1f, 0.4f))
        {
            skillRange_Color = new Color(sj.color.r, sj.color.g, sj.color.b, sj.color.a);

        }
        sj.color = new Color(1f, 1f, 1f, 0.4f);
    }

    /// <summary>
    /// 回归默认颜色 
    /// </summary>
    public void GetCrystalSkillRange()
    {
        // If SetCrystalSkillRange never ran, this assigns the default Color, which is fully
        // transparent.
        sj.color = skillRange_Color;
    }

    /// <summary>
    /// 修改水晶技能范围选中颜色
    /// </summary>
    public void SetCrystalSkillChiose()
    {
        // As with the range tint, the check stops a second call from saving the selection tint
        // over the original.
        if (sj.color != new Color(1f, 0.5f, 0.5f, 1f))
        {
            skillChiose_Color = new Color(sj.color.r, sj.color.g, sj.color.b, sj.color.a);
        }
        sj.color = new Color(1, 0.5f, 0.5f, 1f);
    }

    /// <summary>
    /// 回归默认颜色 
    /// </summary>
    public void GetCrystalSkillChiose()
    {
        sj.color = skillChiose_Color;
    }

    public void SetTouming(float amount)
    {
        // Image clamps fillAmount to 0 to 1.
        hpTouMing.fillAmount = amount;

    }

    public void SetHp(float amount)
    {
        hp.fillAmount = amount;

    }

    private void OnDestroy()
    {
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
        }
    }



}
