/// <summary>
/// Names six role animation states, numbered 0 to 5 in declaration order.
/// </summary>
public enum AnimationName
{
    Idle,
    Move,
    Die,
    Attack,
    Hurt,
    Defense
}
