/*
 * Puts a role into its reading bar. Entering sets and opens the bar for the float time passed in,
 * marks the role as not moved and reading, and ticks down skill cooldowns for the local player.
 * Hits taken while reading stretch the bar by the skill's stiffness, and death closes it.
 */
using UnityEngine;

/// <summary>
/// 读条
/// </summary>
public class RoleReadTheArticle : BattleTree, BattleInterfaceBase, BI_RoleDied
{
    public RoleReadTheArticle(string name) : base(name)
    {
        BattleManager.Instance.AddBattleInterface(SlgBattleState.ReadTheArticle, this);
    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        // data must box a float; the unboxing cast throws for any other type.
        float articleTime = (float) data;

        roleBase.SetTheArtliceTime(articleTime);
        roleBase.OpenTheArtlice(articleTime);
        roleBase.SetIsMove(false);
        roleBase.SetTheArticle(true);

        if (roleBase.IsMyself())
        {
            roleBase.Skill.MinusCD();
            roleBase.Skill.RemoveCD();
            MsgCenter.Instance.SendToMsg(new MsgBase((ushort) 2074));
        }

        if (roleBase.Hp > 0)
        {
            roleBase.GetAnimator().RolePlayAnimator(RoleAnimation.Idle, 0, roleBase.roleEnum);
        }

        roleBase.currentBattleState = SlgBattleState.ReadTheArticle;
    }

    public override void Display(int depth)
    {
    }

    public override void RoleDamageProcess(RoleBase roleBase = null, object data = null)
    {
        SlgSkillSheet skill = (SlgSkillSheet) data;
        skill = roleBase.Skill.GetSlgSkill(skill.ID);

        if (skill.HitMove != "0")
        {
            // Closes the bar while the knock-back plays. The queued callback reopens it and then
            // adds any stiffness.
            roleBase.CloseReadTheArtlice();
            roleBase.attackMoveEnd.AddRoleQueue(() =>
            {
                roleBase.OpenTheArtlice();
                if (skill.HitStiff != 0)
                {
                    // HitStiff is in milliseconds: 500 adds 0.5 s to the bar.
                    float stiffTime = skill.HitStiff / 1000f;
                    roleBase.AddTheArtliceTime(stiffTime);
                }
            });
        }
        else if (skill.HitStiff != 0)
        {
            float stiffTime = skill.HitStiff / 1000f;
            roleBase.AddTheArtliceTime(stiffTime);
        }
    }

    public void RoleDiedProcess(RoleBase roleBase)
    {
        roleBase.CloseReadTheArtlice();
    }

    public override void OnLeaveState(RoleBase roleBase = null, object data = null)
    {
    }
}
