/// <summary>
/// Equip pos: 1 is the first (left) hand, 2 the right.
/// </summary>
public enum EquipTypeEnum
{
    FIRSTWEAPON = 1
}
