/// <summary>
/// States sent with the PvP arena requests.
/// </summary>
public class PvpStaticTypeManager
{
    public enum TYPE_STATE
    {
        LEAVE1v1WAITROOM
    }
}
