/*
 * Shows a skill's selectable range for a role. Entering stores the skill ID, computes skillNode
 * from the chosen key and sends it for display with the role's name and the skill's Object field.
 * Leaving the state or dying clears the shown range and range tiles, and leaving also closes the
 * skill. A chanel-operating call sends a role that has not moved yet to RoleMove.
 */
using DG.Tweening;
using Spine;
using UnityEngine;

/// <summary>
/// Payload for entering: the skill ID and the chosen tile key.
/// </summary>
public class SkillRangeValue
{
    public int skillId;
    public string chioseKey;
}

/// <summary>
/// 选择技能范围
/// </summary>
public class SkillChioseRange : BattleTree, BattleInterfaceBase, BI_ChanelOperating, BI_RoleDied
{
    public SkillChioseRange(string name) : base(name)
    {
        BattleManager.Instance.AddBattleInterface(SlgBattleState.SkillChioseRange, this);
    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        SkillRangeValue chioce = (SkillRangeValue) data;
        SlgSkillSheet skill = roleBase.Skill.GetSlgSkill(chioce.skillId);

        // currentChioseSkillId is kept apart from chioseSkillId, which SkillCasterReady sets when
        // a cast starts.
        roleBase.Skill.currentChioseSkillId = chioce.skillId;
        // SkillCasterReady overwrites skillNode again when the cast starts.
        roleBase.Skill.skillNode = roleBase.SkillRangeList(skill, chioce.chioseKey);

        MsgCenter.Instance.SendToMsg(new MsgBaseObject(Command.BF_ROLE_SHOW_RANGE_TERRAIN, roleBase.Skill.skillNode,
                                                       roleBase.roleName, skill.Object));

        roleBase.currentBattleState = SlgBattleState.SkillChioseRange;
    }

    public override void Display(int depth)
    {
    }


    public override void RoleDamageProcess(RoleBase roleBase = null, object data = null)
    {
        SlgSkillSheet skill = (SlgSkillSheet) data;
        skill = roleBase.Skill.GetSlgSkill(skill.ID);

        // Same hit handling as RoleMoveRule. With knock-back the reaction waits on attackMoveEnd:
        // a nonzero HitStiff opens a bar with it and zero returns to RoleMoveRule. Without
        // knock-back only a nonzero HitStiff acts.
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
                                                        BattleManager.Instance.ProcessMenu(SlgBattleState.RoleMoveRule,
                                                                                           roleBase);
                                                    }
                                                }
                                               );
        }
        else
        {
            if (skill.HitStiff != 0)
            {
                roleBase.OpenTheArtlice(skill.HitStiff);
            }
        }
    }

    public void ChanelOperatingProcess(RoleBase roleBase)
    {
        // A role that has already moved stays in this state.
        if (!roleBase.isMove)
        {
            BattleManager.Instance.ProcessMenu(SlgBattleState.RoleMove, roleBase);
        }
    }

    public void RoleDiedProcess(RoleBase roleBase)
    {
        // Death clears the same two displays as leaving, but does not send BF_CLOSE_SKILL.
        MsgCenter.Instance.SendToMsg(new MsgBaseObject(Command.BF_CLEAR_RANGE, roleBase.roleName));
        MsgCenter.Instance.SendToMsg(new MsgBaseObject(Command.BF_CLEAR_SHOW_RANGE_TERRAIN, roleBase.roleName));
    }

    public override void OnLeaveState(RoleBase roleBase = null, object data = null)
    {
        MsgCenter.Instance.SendToMsg(new MsgBaseObject(Command.BF_CLEAR_SHOW_RANGE_TERRAIN, roleBase.roleName));
        MsgCenter.Instance.SendToMsg(new MsgBaseObject(Command.BF_CLEAR_RANGE, roleBase.roleName));
        MsgCenter.Instance.SendToMsg(new MsgBase(Command.BF_CLOSE_SKILL));
    }

}
