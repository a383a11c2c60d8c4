/// <summary>
/// 几对几 A
/// </summary>
public enum TeamAB
{
    TeamA =1,
    TeamB = 2
}
