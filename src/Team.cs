/// <summary>
/// A crystal's or role's team as the int the code casts: 0 is neutral (media), red and blue are
/// TeamType's numbers, so (Team)team and (int)Team.red agree with TeamType.
/// </summary>
public enum Team
{
    media = 0,
    red = (int)TeamType.red,
    blue = (int)TeamType.blue
}
