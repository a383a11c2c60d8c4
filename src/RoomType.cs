/// <summary>
/// 生存模式下的的房间类别
/// </summary>
public enum RoomType
{
    Three = 1,
    Ten = 2,
    Limitless =3
}
