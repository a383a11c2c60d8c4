/// <summary>
/// Holds one member, _102, whose value is the number its name shows.
/// </summary>
public enum ActDwonGuildType
{
    _102 = 102
}
