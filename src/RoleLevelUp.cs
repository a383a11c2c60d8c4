/*
 * Handles a role levelling up. When data is a Server245, the user's stats, movement, level and
 * view range replace the role's. For the player's own role a level-up banner message is sent, and
 * a level-up effect is shown on the tile of any role.
 */
using DG.Tweening;
using protobuf;
using UnityEngine;

public class RoleLevelUp : BattleTree
{
    public RoleLevelUp(string name) : base(name)
    {

    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        Server245 server245 = data as Server245;
        // Other data types skip the stat copy, but the banner and the effect still play.
        if (server245 != null)
        {
            roleBase.Act = server245.user.act;
            roleBase.AdAtt1 = server245.user.phyAtk;
            roleBase.AdDef1 = server245.user.phyDef;
            roleBase.ApAtt1 = server245.user.magAtk;
            roleBase.ApDef1 = server245.user.magDef;
            roleBase.ConRes1 = server245.user.conRes;
            roleBase.Cri1 = server245.user.cri;
            roleBase.MaxHp = server245.user.maxhp;
            roleBase.MaxMp = server245.user.maxmp;
            roleBase.Hp = server245.user.hp;
            roleBase.Mp = server245.user.mp;
            roleBase.HpRec1 = server245.user.hpRec;
            roleBase.MpRec1 = server245.user.mpRec;
            roleBase.MoveRange = server245.user.move;
            roleBase.RoleLevel = server245.user.level;
            roleBase.WarFogRange = server245.user.view;
        }
        if (roleBase.IsMyself())
        {
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgGrup.Mapui, "levelup", 2.5f));
        }
        // The effect lasts 3 and is placed in front of the tile only if ShowEffect returned an
        // object.
        GameObject effect = EffectManager.Instance.ShowEffect("LevelUpEF", roleBase.terrainKey, 3f);
        if (effect != null)
        {
            TerrainManager.Instance.SetTerrainPos(roleBase.terrainKey, effect, TransType.EffectFront, 0, 0, 0);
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
