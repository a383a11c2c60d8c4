/*
 * Defines the battle-start node of the battle tree. Every override here is empty, so its own hooks
 * do nothing.
 */
using UnityEngine;

public class SlgBattleStart : BattleTree
{
    public SlgBattleStart(string name)
        : base(name)
    {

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
