/// <summary>
/// Code 2314 (InterimMsg.SetLeftRightHand: hand, pid).
/// </summary>
public class battle2314
{
    public const ushort MSGCODE = (ushort)InterimMsg.SetLeftRightHand;
}
