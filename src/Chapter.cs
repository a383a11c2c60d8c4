/// <summary>
/// 章节类型
/// </summary>
public enum Chapter
{
    /// <summary>
    /// Numbering starts at 1, so each value equals its chapter number.
    /// </summary>
    Chapter1 = 1,
    Chapter2 = 2,
    Chapter3 = 3,
    Chapter4 = 4,
    Chapter5 = 5,
    Chapter6 = 6,
    Chapter7 = 7,
    Chapter8 = 8,
}
