using protobuf;

/// <summary>
/// The logged-in user's own data, copied from the server's User by PlayerManager.InitUserMsg.
/// </summary>
public class UserData
{
    public int id;
    public string username;
    public string nickname;
    public int cash;
    public int diamo;
    public int level;
    public int exp;
    public DayTask daytask;
    public int wood;
    public int stone;
    public int material;
}
