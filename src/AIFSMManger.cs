/*
 * Per-role state machine that keeps one instance of each AI state in an array indexed by the
 * AIState value. ChangeState runs the old state's leave hook and then the new state's enter hook.
 * UpdateCurrentState forwards the frame update to the active state.
 */
using UnityEngine;

/// <summary>
/// AI状态机
/// </summary>
public class AIFSMManger
{
    //当前AI状态
    private AIState currentState = AIState.None;

    //AI数组
    public AIBase[] ai;

    /// <summary>
    /// AI管理器
    /// </summary>
    public AIFSMManger()
    {
        // The array has four slots, one for each state registered below; None gets no instance.
        ai = new AIBase[4];
        RoleAttackAI roleAttackAI = new RoleAttackAI();
        RoleFindTheTarget roleFindTheTarget = new RoleFindTheTarget();
        RoleIdle roleIdealAI = new RoleIdle();
        RolePatrol rolePatrolAI = new RolePatrol();

        ai[(int)AIState.Attack] = roleAttackAI;
        ai[(int)AIState.FindTheTarget] = roleFindTheTarget;      
        ai[(int)AIState.Idle] = roleIdealAI;
        ai[(int)AIState.Patrol] = rolePatrolAI;
    }

    /// <summary>
    /// 改变AI的状态
    /// </summary>
    /// <param name="state">状态</param>
    /// <param name="role">操作角色</param>
    public void ChangeState(AIState state,RoleBase role)
    {
        //判断上一个状态，最一开始是None
        if (currentState != AIState.None)
        {
            // Skipped on the first change, because None has no instance to leave.
            ai[(int)currentState].OnLeaveState(role);
        }


        //更新当前状态
        currentState = state;

        //进入当前状态
        ai[(int)currentState].OnEnterState(role);
    }

    /// <summary>
    /// 每帧更新状态
    /// </summary>
    public void UpdateCurrentState()
    {
        // ChangeState must have been called first so that currentState indexes a registered
        // instance.
        ai[(int)currentState].UpdateState();

    }


}
