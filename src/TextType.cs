/// <summary>
/// Text kinds numbered 0 to 7 in declaration order, with AddHp first.
/// </summary>
public enum TextType
{
    AddHp,
    SubHp,
    AddMp,
    SubMP,
    Crit,
    Cash,
    Coin,
    CasterHp
}
