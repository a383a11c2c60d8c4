/*
 * Shows and clears skill targeting ranges and enemy warnings. SkillRange stores a chosen skill id,
 * computes area (RangeType "0") or ray (RangeType "1") nodes and broadcasts them as green nodes.
 * On leaving it clears the map unless it is re-entering itself, and it also reacts to
 * ChanelOperatingProcess, death and hits while aiming. SkillWarningRange flashes warning cells for
 * each hit of a non-team role's skill. RoleTextAddRes pops a coloured "+NG" text for cash and coin
 * gains, taking TextHpMpValue as input.
 */
using System;
using System.Collections.Generic;

public class SkillRange : BattleTree, BattleInterfaceBase, BI_ChanelOperating, BI_RoleDied
{
    public SkillRange(string name) : base(name)
    {
        // Registration with BattleManager for SkillRange is what routes ChanelOperatingProcess and
        // RoleDiedProcess calls here.
        BattleManager.Instance.AddBattleInterface(SlgBattleState.SkillRange, this);
    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        MsgCenter.Instance.SendToMsg(new MsgBaseObject(GameMsg.RefreshSkillPreference, roleBase.roleName));
        // data is the int skill id. It becomes currentChioseSkillId before the range is computed.
        roleBase.Skill.currentChioseSkillId = (int)data;
        
        SlgSkillSheet slgSkill = roleBase.Skill.GetSlgSkill((int)data);

        List<MoveNode> node = new List<MoveNode>();
        // Only "0" and "1" produce nodes. Any other RangeType sends no Mine_GREEN_NODE but still
        // sets the state below.
        switch (slgSkill.RangeType)
        {
            case ("0"):
                node = roleBase.RoleSkillRangeView(slgSkill, TerrainManager.Instance.terrainValue, roleBase.terrainKey);
                MsgCenter.Instance.SendToMsg(new MsgBaseObject(GameMsg.Mine_GREEN_NODE, node, (int)data, roleBase.roleName));
                break;

            case ("1"):
                node = roleBase.SkillRaysRangeView(slgSkill, roleBase.terrainKey, TerrainManager.Instance.terrainValue);
                MsgCenter.Instance.SendToMsg(new MsgBaseObject(GameMsg.Mine_GREEN_NODE, node, (int)data, roleBase.roleName));
                break;
        }

        // OnLeaveState compares nextBattleState against this state.
        roleBase.currentBattleState = SlgBattleState.SkillRange;
    }

    public override void Display(int depth)
    {

    }

    /// <summary>
    /// Hit while aiming. Unlike SkillPlaying, there is no skillEnd to clear, and stiffness goes
    /// through OpenTheArtlice with HitStiff alone. Knock-back defers the follow-up until
    /// SkillAttackMove releases attackMoveEnd.
    /// </summary>
    public override void RoleDamageProcess(RoleBase roleBase = null, object data = null)
    {
        SlgSkillSheet skill = (SlgSkillSheet)data;
        skill = roleBase.Skill.GetSlgSkill(skill.ID);

        //判断是否伤害后是否需要位移和僵直
        if (skill.HitMove != "0")
        {
            roleBase.attackMoveEnd.AddRoleQueue(() =>
            {
                if (skill.HitStiff != 0)
                {
                    roleBase.OpenTheArtlice(skill.HitStiff);
                }
                else
                {
                    BattleManager.Instance.ProcessMenu(SlgBattleState.RoleMoveRule, roleBase);
                }
            });

            return;
        }

        if (skill.HitStiff != 0)
        {
            roleBase.OpenTheArtlice(skill.HitStiff);
            return;
        }
    }

    public void ChanelOperatingProcess(RoleBase roleBase)
    {
        // Goes back to RoleMove only if the role has not moved yet; otherwise nothing changes.
        if (!roleBase.isMove)
        {
            BattleManager.Instance.ProcessMenu(SlgBattleState.RoleMove, roleBase);
        }
    }

    public void RoleDiedProcess(RoleBase roleBase)
    {
        MsgCenter.Instance.SendToMsg(new MsgBaseObject(GameMsg.RefreshSkillPreference, roleBase.roleName));
    }

    public override void OnLeaveState(RoleBase roleBase = null, object data = null)
    {
        // Re-entering SkillRange keeps the map, because ProcessEvent redraws the range anyway.
        if (roleBase.nextBattleState == SlgBattleState.SkillRange)
        {
            return;
        }

        MsgCenter.Instance.SendToMsg(new MsgBaseObject(GameMsg.RefreshSkillPreference, roleBase.roleName));
        // Any other next state refreshes preferences and clears all map highlights.
        MsgCenter.Instance.SendToMsg(new MsgBase(GameMsg.Map_ClearAll));
    }
}

public class SkillWarningRange : BattleTree
{
    public SkillWarningRange(string name) : base(name)
    {

    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        // Warnings are shown only for roles outside the player's team.
        if (roleBase.IsMyTeam())
        {
            return;
        }

        // data is a SkillValue whose chioseKey is the target cell, and the skill comes from the
        // role's chioseSkillId.
        SkillValue v = (SkillValue)data;
        SlgSkillSheet slgSkillSheet = roleBase.Skill.GetSlgSkill(roleBase.Skill.chioseSkillId);
        int times = slgSkillSheet.CoTimes;
        List<MoveNode> warningNode = roleBase.SkillRangeList(slgSkillSheet, v.chioseKey);
        string chiseKey = v.chioseKey;

        // One warning per hit: hit 0 is sent now and hit i after i × CoInterval. With CoTimes 3
        // and CoInterval 500, warnings go out at 0, 0.5 and 1.0 s, each lasting 0.5 s. CoTimes 0
        // sends nothing, and each delayed send adds its own SetInterval component.
        for (int i = 0; i < times; i++)
        {
            if (i == 0)
            {
                MsgCenter.Instance.SendToMsg(new MsgBaseObject(GameMsg.SWITCH_WARNING, warningNode, slgSkillSheet.CoInterval / 1000f, chiseKey));
            }
            else
            {
                roleBase.gameObject.AddComponent<SetInterval>().StartFun(i * (slgSkillSheet.CoInterval / 1000f), () =>
                {
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject(GameMsg.SWITCH_WARNING, warningNode, slgSkillSheet.CoInterval / 1000f, chiseKey));
                });
            }
        }
    }

    public override void Display(int depth)
    {

    }

    public override void RoleDamageProcess(RoleBase roleBase = null, object data = null)
    {

    }

    public override void OnLeaveState(RoleBase roleBase = null, object data = null)
    {

    }
}

public class RoleTextAddRes : BattleTree
{
    /// <summary>
    /// 5 / 3 is integer division and yields 1, so time = 0.052 × 100 / 3 ≈ 1.73 seconds before the
    /// popup is hidden.
    /// </summary>
    float time = 5 / 3 * 0.052f * 100f / 3f;

    public RoleTextAddRes(string name) : base(name)
    {

    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        TextHpMpValue temp = (TextHpMpValue)data;

        // Cash and Coin are handled the same way, and any other TextType shows nothing.
        switch (temp.type)
        {
            case TextType.Cash:
                // The message handler passes a text GameObject to this callback. The callback sets
                // the text to "+<num>G" in a fixed colour (num 50 → "+50G"), turns off its
                // Gradient and moves it to the role's position.
                MsgCenter.Instance.SendToMsg(new MsgBaseObject(GameMsg.COM1_HpOrMpText, null, null, null, new ActionGO((text) =>
                {
                    UnityEngine.UI.Text scripText = text.GetComponentInChildren<UnityEngine.UI.Text>();
                    scripText.color = new UnityEngine.Color(1f, 0.84313726f, 0f, 1f);
                    scripText.text = "+" + temp.num.ToString() + "G";
                    text.GetComponentInChildren<Gradient>().enabled = false;

                    text.gameObject.transform.position = roleBase.transform.position;

                    // Each popup gets an Animator with the "Cash" controller. After time seconds
                    // that Animator is destroyed and the text object is deactivated, not
                    // destroyed.
                    UnityEngine.Animator anim = scripText.gameObject.AddComponent<UnityEngine.Animator>();
                    anim.runtimeAnimatorController = AnimationManager.Instance.GetController("Cash");
                    anim.enabled = true;

                    text.AddComponent<SetInterval>().StartFun(time, () =>
                    {
                        UnityEngine.Object.Destroy(anim);
                        text.gameObject.SetActive(false);
                    });
                })));
                break;

            case TextType.Coin:
                MsgCenter.Instance.SendToMsg(new MsgBaseObject(GameMsg.COM1_HpOrMpText, null, null, null, new ActionGO((text) =>
                {
                    UnityEngine.UI.Text scripText = text.GetComponentInChildren<UnityEngine.UI.Text>();
                    scripText.color = new UnityEngine.Color(1f, 0.84313726f, 0f, 1f);
                    scripText.text = "+" + temp.num.ToString() + "G";
                    text.GetComponentInChildren<Gradient>().enabled = false;

                    text.gameObject.transform.position = roleBase.transform.position;
                    
                    UnityEngine.Animator anim = scripText.gameObject.AddComponent<UnityEngine.Animator>();
                    anim.runtimeAnimatorController = AnimationManager.Instance.GetController("Cash");
                    anim.enabled = true;

                    text.AddComponent<SetInterval>().StartFun(time, () =>
                    {
                        UnityEngine.Object.Destroy(anim);
                        text.gameObject.SetActive(false);
                    });
                })));
                break;
        }
    }


    public override void Display(int depth)
    {

    }

    public override void RoleDamageProcess(RoleBase roleBase = null, object data = null)
    {

    }

    public override void OnLeaveState(RoleBase roleBase = null, object data = null)
    {

    }
}

/// <summary>
/// Input for RoleTextAddRes: the popup type and the amount to show.
/// </summary>
public class TextHpMpValue
{
    public TextType type;
    public int num;

    public TextHpMpValue()
    {

    }
}
