/// <summary>
/// Equip state sent with InterimMsg.EquipOK; the same numbers as BagItemStatus.
/// </summary>
public enum EquipOption
{
    UnEquip = (int)BagItemStatus.pack,
    Equip = (int)BagItemStatus.equip
}
