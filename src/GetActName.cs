/// <summary>
/// Maps AnimationName values to lowercase action strings, with Defense mapped to "defence".
/// Unmapped values return an empty string, and GetRoleActSlot also returns an empty string.
/// </summary>
public class GetActName
{
    public static string GetRoleActName(AnimationName act)
    {
        switch (act)
        {
            case AnimationName.Attack: return "attack";
            case AnimationName.Die: return "die";
            case AnimationName.Hurt: return "hurt";
            case AnimationName.Idle: return "idle";
            case AnimationName.Move: return "move";
            case AnimationName.Defense: return "defence";
        }
        return string.Empty;
    }

    public static string GetRoleActSlot()
    {
        return string.Empty;
    }

}
