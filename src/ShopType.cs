//商店类型
public enum ShopType
{
    NormalShop = 1, //普通商店
    RMBShop = 2     //神秘商店
}
