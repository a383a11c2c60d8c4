/// <summary>
/// Names the glow effect shown on a dropped item of the given tier (GoodsItemSheet.Stratum).
/// </summary>
public class ItemType
{
    public static string GetItemType(int stratum)
    {
        return "ItemEF" + stratum;
    }
}
