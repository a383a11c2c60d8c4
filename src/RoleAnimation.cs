/// <summary>
/// Role animation states numbered 0 to 7 in declaration order, with Null last at 7.
/// </summary>
public enum RoleAnimation 
{
    Idle,
    Move,
    Attack,
    Hurt,
    Died,
    Defence,
    PlayOn,
    Null,
}
