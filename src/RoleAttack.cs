/*
 * Builds the attack node of the battle tree. The constructor registers six skill sub-states under
 * their SlgBattleState keys: caster move, caster ready, playing, range, warning range and chosen
 * range. The node's own event, display, damage and leave hooks do nothing.
 */
using UnityEngine;

public class RoleAttack : BattleTree
{
    public RoleAttack(string name)
        : base(name)
    {
        SkillCasterMove skillCasterMove = new SkillCasterMove("技能施法位移");
        SkillCasterReady skillCasterReady = new SkillCasterReady("技能施法准备");
        SkillPlaying battleTree = new SkillPlaying("技能播放中");
        SkillRange skillR2 = new SkillRange("技能范围");
        SkillWarningRange skillW = new SkillWarningRange("技能预警范围");
        SkillChioseRange skillChioseR = new SkillChioseRange("技能选中范围");
        Add(SlgBattleState.SkillCasterMove, skillCasterMove);
        Add(SlgBattleState.SkillCasterReady, skillCasterReady);
        Add(SlgBattleState.SkillPlaying, battleTree);
        Add(SlgBattleState.SkillRange, skillR2);
        Add(SlgBattleState.SkillWarningRange, skillW);
        Add(SlgBattleState.SkillChioseRange, skillChioseR);
    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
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
