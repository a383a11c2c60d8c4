/*
 * Restores a role from a Server277 revival response. ProcessEvent copies the waruser stats and the
 * relive count onto the role, resets its animation and moves it to the reported tile. It then
 * refreshes fog, reattaches the player's own controls and camera, and plays a revival effect.
 * Finally it hands the role to the ReadTheArticle menu state.
 */
using protobuf;
using UnityEngine;


public class RoleAlive : BattleTree
{
    public RoleAlive(string name) : base(name)
    {

    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {

        // This is an as cast, so data must be a Server277 for the field reads below.
        Server277 response = data as Server277;
        roleBase.Act = response.waruser.act;
        roleBase.AdAtt1 = response.waruser.phyAtk;
        roleBase.AdDef1 = response.waruser.phyDef;
        roleBase.ApAtt1 = response.waruser.magAtk;
        roleBase.ApDef1 = response.waruser.magDef;
        roleBase.ConRes1 = response.waruser.conRes;
        roleBase.Cri1 = response.waruser.cri;
        roleBase.MaxHp = response.waruser.maxhp;
        roleBase.MaxMp = response.waruser.maxmp;
        roleBase.Hp = response.waruser.hp;
        roleBase.Mp = response.waruser.mp;
        roleBase.HpRec1 = response.waruser.hpRec;
        roleBase.MpRec1 = response.waruser.mpRec;
        roleBase.MoveRange = response.waruser.move;
        roleBase.RoleLevel = response.waruser.level;

        roleBase.ReliveNum = response.num;
        roleBase.GetAnimator().RolePlayAnimator(RoleAnimation.Idle, 0,roleBase.roleEnum);
        AnimationManager.Instance.SetMyEye(roleBase.GetAnimator().GetSg1(), roleBase.type);
        // The key is captured before RoleChangePos, so the fog message below receives the key the
        // role had before the call.
        string cacheTerrainKey = roleBase.terrainKey;
        roleBase.RoleChangePos(roleBase.terrainKey, response.waruser.xy, true);

        //设置视野
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)SlgMsg.SET_FOG_VIEW_RANGE, cacheTerrainKey));
        // Places the role's object on the tile that terrainKey now holds.
        TerrainManager.Instance.SetTerrainPos(roleBase.terrainKey, roleBase.gameObject, TransType.Role, 0, 0, 0);
        
        if (roleBase.IsMyself())
        {
            MsgCenter.Instance.SendToMsg(new MsgBase((ushort)SlgMsg.JOY_TOUCH_OPEN));//打开摇杆触摸		
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgGrup.CAMERA_CURRENT_TARGET, roleBase.transform));
            MsgCenter.Instance.SendToMsg(new MsgBase((ushort)MsgGrup.CAMERA_TOUCH_SCALE));
            MsgCenter.Instance.SendToMsg(new MsgBase((ushort)MsgGrup.OPEN_SKILL_START_INFO));
        }
		
		// The effect lasts 5 and is positioned only when ShowEffect returns an object.
		GameObject effect = EffectManager.Instance.ShowEffect("ReLifeEF",roleBase.terrainKey,5f);
		if(effect!=null)
		{	
			TerrainManager.Instance.SetTerrainPos(roleBase.terrainKey,effect,TransType.EffectFront, 0, 0, 0);
		}
        // This runs last, after stats, position and UI are in place, and passes the role's own
        // time value.
        BattleManager.Instance.ProcessMenu(SlgBattleState.ReadTheArticle, roleBase, roleBase.time, true);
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
