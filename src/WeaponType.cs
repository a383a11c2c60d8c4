/// <summary>
/// Bag filter of the role panel. Only compared.
/// </summary>
public enum WeaponType
{
    Weapon,
    Armor,
    Rings,
    Head,
    Wings
}
