/// <summary>
/// 坦克战房间类型
/// </summary>
public enum RoomBType
{
    Gold = 1,
    Diamo = 2,
    Jewel = 3
}
