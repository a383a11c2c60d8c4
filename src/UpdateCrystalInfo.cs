/*
 * Updates a crystal's info from a Sj message. ProcessEvent casts data directly, so data must be a
 * Sj, then copies hp into cryInfo.Hp and status into cryInfo.Team.
 */
using UnityEngine;
using protobuf;

public class UpdateCrystalInfo : BattleTree
{
    public UpdateCrystalInfo(string name)
        : base(name)
    {

    }

    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {

        Sj sj = (Sj)data;
        roleBase.cryInfo.Hp = sj.hp;
        roleBase.cryInfo.Team = sj.status;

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
