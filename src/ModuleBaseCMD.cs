/// <summary>
/// Connection ids used by NetWorkManager.
/// </summary>
public class ModuleBaseCMD
{
    public const ushort SendLsit = (ushort)UserType.LoginSuccess;//connected
    public const ushort UserLogin = (ushort)NetWorkEventMsg_CS.Login_CS;//(name, password)
    /// <summary>
    /// MsgIdConst.SHOWGOBACK is already a ushort, so it needs no cast, unlike the others.
    /// </summary>
    public const ushort ReconnectionOneTotwo = MsgIdConst.SHOWGOBACK;//dropped: show the go-back widget
    public const ushort HeartbeatTime = (ushort)NetWorkEventMsg_CS.HeartBeat_CS;//(1)
}
