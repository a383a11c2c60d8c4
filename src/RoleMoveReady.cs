/*
 * Starts a role's move. ProcessEvent takes a ReadyValue with the path and a delay, stores the path
 * in listKey, plays the move animation and starts a timer held in moveTrue.Set. When that timer
 * expires it calls moveTrue.PlayClent. On the new-player map, the server-side continuation goes
 * straight to RoleMoveGrid. A hit while waiting removes the timer before the hit reaction runs.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using protobuf;

/// <summary>
/// Carries the path keys and the delay before the move begins.
/// </summary>
public class ReadyValue
{
    public List<string> key;
    public float time;

}
public class RoleMoveReady : BattleTree, BattleInterfaceBase, BI_RoleDied
{
    public RoleMoveReady(string name)
        : base(name)
    {
        BattleManager.Instance.AddBattleInterface(SlgBattleState.RoleMoveReady, this);
    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        ReadyValue value = (ReadyValue)data;

        roleBase.listKey = value.key;
        float time = (float)value.time;
        roleBase.SetIsMove(true);
        if (roleBase.IsMyself())
        {
            MsgCenter.Instance.SendToMsg(new MsgBase((ushort)SlgMsg.CLOSE_BATTLE_UI));
        }

        roleBase.GetAnimator().RolePlayAnimator(RoleAnimation.Move, 0, roleBase.roleEnum);
        // value.time is scaled by 0.001 for the timer, so 1500 waits 1.5. The component is kept in
        // moveTrue.Set so a hit can destroy it.
        roleBase.moveTrue.Set = roleBase.gameObject.AddComponent<SetInterval>().StartFun(time * 0.001f, () =>
        {
            if (roleBase.IsMyself())
            {
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgGrup.CloseFiveDirection, null));
            }
            roleBase.moveTrue.PlayClent();
        });//计时器
        if (BattleManager.mapType == MapType.MapNewPlayer)
        {
            roleBase.moveTrue.PlayServer(() =>
            {
                if (roleBase != null)
                {
                    BattleManager.Instance.ProcessMenu(SlgBattleState.RoleMoveGrid, roleBase, null, false);
                }
            });//新手引导
        }

        roleBase.currentBattleState = SlgBattleState.RoleMoveReady;
    }

    public override void Display(int depth)
    {
    }

    public override void RoleDamageProcess(RoleBase roleBase = null, object data = null)
    {
        SlgSkillSheet skill = (SlgSkillSheet)data;
        skill = roleBase.Skill.GetSlgSkill(skill.ID);
        // Branches the same way as RoleMove's hit handling, except that the pending move timer
        // component is destroyed first whenever the hit causes a reaction.
        if (skill.HitMove != "0")
        {
            GameObject.Destroy(roleBase.moveTrue.Set);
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
        }
        else
        {
            if (skill.HitStiff != 0)
            {
                GameObject.Destroy(roleBase.moveTrue.Set);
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
