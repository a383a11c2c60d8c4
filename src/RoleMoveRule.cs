/*
 * Handles the state a role is in after it has moved: the constructor builds the child nodes and
 * keys each under its SlgBattleState, then registers this node with BattleManager. Entering just
 * records the state on the role.
 */
using UnityEngine;

/// <summary>
/// 角色移动完毕
/// </summary>
public class RoleMoveRule : BattleTree, BattleInterfaceBase, BI_RoleDied
{
    /// <summary>
    /// Children are created before registration; RoleReadTheArticle's constructor registers itself
    /// for ReadTheArticle as it is built.
    /// </summary>
    public RoleMoveRule(string name) : base(name)
    {
        RoleReadTheArticle roleReadTheArticle = new RoleReadTheArticle("读条");
        RoleAttack roleAttack = new RoleAttack("攻击");
        RoleMove roleMove = new RoleMove("移动");
        RoleDied roleDied = new RoleDied("角色死亡");
        RoleAlive roleAlive = new RoleAlive("角色复活");
        RoleReadTheArticleOver roleReadTheArticleOver = new RoleReadTheArticleOver("行动结束");

        Add(SlgBattleState.ReadTheArticle, roleReadTheArticle);
        Add(SlgBattleState.Attack, roleAttack);
        Add(SlgBattleState.RoleMove, roleMove);
        Add(SlgBattleState.RoleDied, roleDied);
        Add(SlgBattleState.RoleAlive, roleAlive);
        Add(SlgBattleState.RoleReadTheArticleOver, roleReadTheArticleOver);

        BattleManager.Instance.AddBattleInterface(SlgBattleState.RoleMoveRule, this);
    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        roleBase.currentBattleState = SlgBattleState.RoleMoveRule;
    }

    public override void Display(int depth)
    {
    }

    public override void RoleDamageProcess(RoleBase roleBase = null, object data = null)
    {
        SlgSkillSheet skill = (SlgSkillSheet) data;
        // Only the ID of the sheet in data is used; HitMove and HitStiff come from the role's own
        // skill lookup.
        skill = roleBase.Skill.GetSlgSkill(skill.ID);

        if (skill.HitMove != "0")
        {
            // With knock-back the reaction waits on attackMoveEnd: a nonzero HitStiff opens a
            // stiffness bar and zero re-enters this state. Without knock-back only a nonzero
            // HitStiff does anything.
            roleBase.attackMoveEnd.AddRoleQueue(() =>
            {
                if (skill.HitStiff != 0)
                {
                    roleBase.OpenTheArtlice(skill.HitStiff);
                }
                else
                {
                    BattleManager.Instance.ProcessMenu(SlgBattleState.RoleMoveRule, roleBase, null);
                }
            });
        }
        else
        {
            if (skill.HitStiff != 0)
            {
                roleBase.OpenTheArtlice(skill.HitStiff);
            }
        }
    }

    public void RoleDiedProcess(RoleBase roleBase)
    {
       
    }
    public override void OnLeaveState(RoleBase roleBase = null, object data = null)
    {
       
    }
}
