//商品类型
public enum ShopGoodsType
{
    /// <summary>
    /// Numbering starts at 1, so 0 names no goods type.
    /// </summary>
    weapon = 1,
    aromur = 2
}
