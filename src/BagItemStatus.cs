/// <summary>
/// Equip.status: 1 = worn (InterimManager takes status 1 as equipped).
/// </summary>
public enum BagItemStatus
{
    pack = 0,
    equip = 1
}
