/*
 * Abstract battle state that adds enter, per-frame update and leave hooks to the tree node, and
 * gives ProcessEvent an empty body.
 */
using UnityEngine;

public abstract class BattleState:BattleTree
{
    public BattleState(string name)
        : base(name)
    {

    }
    public abstract void OnEnter();
    public abstract void Update();
    public abstract void OnLeave();
    public override void ProcessEvent(RoleBase roleBase = null, object data = null)
    {
        
    }
}
