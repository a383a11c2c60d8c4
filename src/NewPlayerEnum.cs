/// <summary>
/// Row of NewPlayerSheet (the tutorial map row, 1) whose ItemID is the consumable weapon.
/// </summary>
public enum NewPlayerEnum
{
    WeaConsumable_EquipId = 1
}
