/// <summary>
/// 强化类型
/// </summary>
public enum IntensifyType
{
    /// <summary>
    /// Values are explicit and not in declaration order: Green is 4 and Blue is 3.
    /// </summary>
    Red = 1,//红
    Yellow = 2,//黄
    Green = 4,//绿
    Blue = 3,//蓝
    None = 5
}
