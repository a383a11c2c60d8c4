/// <summary>
/// 生存模式下的的房间类别
/// </summary>
public enum SurvivalRoom
{
    Room10 = 1,
    Room20 = 2,
    Room50 =3,
    Room100 = 4
}
