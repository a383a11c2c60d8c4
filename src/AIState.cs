/// <summary>
/// Lists AI behaviour states; None is -1, so Attack is 0 and Patrol is 3.
/// </summary>
public enum AIState
{
    None = -1,
    Attack,
    FindTheTarget,
    Idle,
    Patrol
}
