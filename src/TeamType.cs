/// <summary>
/// Red is 1 and blue is 2, although blue is declared first.
/// </summary>
public enum TeamType
{
    blue = 2,
    red = 1
}
