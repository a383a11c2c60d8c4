/// <summary>
/// Six named positions, LeftHand at 0 through Body at 5, in declaration order.
/// </summary>
public enum SlomName
{
    LeftHand,
    RightHand,
    Head,
    Back,
    Around,
    Body
}
