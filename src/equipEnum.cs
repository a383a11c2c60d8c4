/// <summary>
/// Pid of the tutorial's temporary consumable weapon.
/// </summary>
public class equipEnum
{
    public const int WeaponConsumable = 1;
}
