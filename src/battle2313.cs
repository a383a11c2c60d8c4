/// <summary>
/// Code 2313 (InterimMsg.EquipDoubleClick).
/// </summary>
public class battle2313
{
    public const ushort MSGCODE = (ushort)InterimMsg.EquipDoubleClick;
}
