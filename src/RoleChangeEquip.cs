/*
 * Applies a Server289 response after an equipment change by copying the combat stats, movement
 * range, level and view range onto the role. Nothing else changes.
 */
using UnityEngine;
using protobuf;

public class RoleChangeEquip : BattleTree
{
    public RoleChangeEquip(string name)
        : base(name)
    {

    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        // With data of any other type the as cast gives null, and every stat keeps its old value.
        Server289 server289 = data as Server289;
        if (server289 != null)
        {
            roleBase.Act = server289.waruser.act;
            roleBase.AdAtt1 = server289.waruser.phyAtk;
            roleBase.AdDef1 = server289.waruser.phyDef;
            roleBase.ApAtt1 = server289.waruser.magAtk;
            roleBase.ApDef1 = server289.waruser.magDef;
            roleBase.ConRes1 = server289.waruser.conRes;
            roleBase.Cri1 = server289.waruser.cri;
            roleBase.MaxHp = server289.waruser.maxhp;
            roleBase.MaxMp = server289.waruser.maxmp;
            roleBase.Hp = server289.waruser.hp;
            roleBase.Mp = server289.waruser.mp;
            roleBase.HpRec1 = server289.waruser.hpRec;
            roleBase.MpRec1 = server289.waruser.mpRec;
            roleBase.MoveRange = server289.waruser.move;
            roleBase.RoleLevel = server289.waruser.level;
            // Unlike the revive handler, this one also sets WarFogRange from the view field.
            roleBase.WarFogRange = server289.waruser.view;
        }
        if (roleBase.IsMyself())
        {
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
