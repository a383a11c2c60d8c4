/// <summary>
/// One member, MOVE, which takes the default first enum value, zero.
/// </summary>
public enum Camera_Move_Type
{
    MOVE
}
