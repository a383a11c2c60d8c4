/*
 * Defines the battle-over state. Its enter, update, leave, display, damage and leave-state hooks
 * are all empty, so it adds no behaviour of its own.
 */
using UnityEngine;
public class SlgBattleOver : BattleState
{

    public SlgBattleOver(string name)
        : base(name)
    {

    }

    public override void OnEnter()
    {

    }

    public override void Update()
    {
    }

    public override void OnLeave()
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
