/*
 * Puts a role into the dead state. It plays the death animation and, for the player's own role,
 * focuses the camera and shows a falling waiting effect. It grants crystal money when Ulx is set,
 * refreshes fog, and clears buffs and skill cooldowns. It then closes the player's battle UI and
 * finally records RoleDied as the current state.
 */
using UnityEngine;
using protobuf;
using DG.Tweening;

public class RoleDied : BattleTree
{
    public RoleDied(string name)
        : base(name)
    {

    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        roleBase.GetAnimator().RolePlayAnimator(RoleAnimation.Died, 0, roleBase.roleEnum);
        if (roleBase.IsMyself())
        {
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgGrup.CAMERA_CURRENT_TARGET, roleBase.transform));
            MsgCenter.Instance.SendToMsg(new MsgBase((ushort)MsgGrup.CAMERA_TOUCH_SCALE));
            GameObject wait = EffectManager.Instance.ShowEffect("ReLifeEF2", roleBase.terrainKey, 10f);
            if (wait != null)
            {
                TerrainManager.Instance.SetTerrainPos(roleBase.terrainKey, wait, TransType.EffectFront, 0, 0, 0);
                // The effect is raised 250 local units, then tweened down 240 over 12, ending 10
                // above where SetTerrainPos placed it.
                wait.transform.localPosition =new Vector3( wait.transform.localPosition.x, wait.transform.localPosition.y + 250, wait.transform.localPosition.z);
                wait.transform.DOLocalMoveY(wait.transform.localPosition.y - 240, 12f, false);

            }
        }
        string cacheTerrainKey = roleBase.terrainKey;

        //加新手引导
        if (roleBase.Ulx != 0)
        {
            // A non-zero Ulx sends the role itself with the message. On the new-player map, the
            // tutorial logic is also told AddMoney.
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)SlgMsg.CRYSTAL_ADD_MONEY, roleBase));
            if (BattleManager.mapType == MapType.MapNewPlayer)
            {
                Battle_NewPlayerLogic.SendNewPlayerLogic(BattleLogicType.AddMoney, null);
            }
        }
        //设置视野
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)SlgMsg.SET_FOG_VIEW_RANGE, cacheTerrainKey));

        roleBase.Buff.RemoveAllBuff();
        roleBase.Buff.ClearBuff();
        roleBase.Skill.ClearSkillCD();
        if (roleBase.IsMyself())
        {
            BattleManager.Instance.ProcessInterface(InterfaceType.RoleDied);
            MsgCenter.Instance.SendToMsg(new MsgBase((ushort)SlgMsg.CLOSE_BATTLE_UI_INFO));
            MsgCenter.Instance.SendToMsg(new MsgBase((ushort)MsgGrup.CLOSE_SKILL_START_INFO));
            MsgCenter.Instance.SendToMsg(new MsgBase((ushort)MsgGrup.STOP_JOYMOVING));
        }
        // The state is recorded only after buffs, cooldowns and UI have been cleared.
        roleBase.currentBattleState = SlgBattleState.RoleDied;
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
