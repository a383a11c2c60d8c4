/// <summary>
/// Scene kinds numbered 0 to 3 in declaration order.
/// </summary>
public enum ScenesType
{
    SkillScenes,
    Equip,
    Config,
    UI
}
