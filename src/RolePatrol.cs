/*
 * Patrol state; its enter, leave and update hooks are all empty, so entering it does nothing.
 */
using UnityEngine;

/// <summary>
/// 巡逻模式
/// </summary>
public class RolePatrol : AIBase
{
    public override void OnEnterState(RoleBase role)
    {
        
    }

    public override void OnLeaveState(RoleBase role)
    {
       
    }

    public override void UpdateState()
    {
        
    }
}
