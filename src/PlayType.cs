/// <summary>
/// Play modes are numbered from 1: Single is 1 and Team is 2.
/// </summary>
public enum PlayType
{
    Single = 1,
    Team = 2
}
