/// <summary>
/// LEFT reuses the exit-battle-room request id; TER_BEGIN, 2587, has no listener.
/// </summary>
public class CmdCode
{
    public const ushort LEFT = (ushort)NetWorkEventMsg_CS.PlayerExitBattleRoomB_CS;//(int)
    public const ushort TER_BEGIN = 2587;//no listener
}
