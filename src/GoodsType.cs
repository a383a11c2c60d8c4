/// <summary>
/// Goods categories are numbered from 1, so 0 names no category.
/// </summary>
public enum GoodsType
{
    Weaopn = 1,
    Prop = 2,
    Dress = 3
}
