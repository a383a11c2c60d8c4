/// <summary>
/// PvP room and rank ids (consts: used bare as case labels and ctor ids).
/// </summary>
public class NetRegister
{
    public const ushort RespOptionRoom = 2223;//(Room), as the room list hands it on
    public const ushort RespOptionChange = 2220;//(Room) = BattleEvent.RefreshRoom
    public const ushort RespOptionChooseRoom = 2419;//(id, name, items, skills) = MsgMacro.C2S_OtherRoleMsg
    /// <summary>
    /// SceneEvent and MsgMacro take RespOptionGotoBattle and RespKickOut directly, so these consts
    /// set their values too.
    /// </summary>
    public const ushort RespOptionGotoBattle = 2420;//(int) = SceneEvent.UpdateReadyStatus
    public const ushort RespKickOut = 2421;//= SceneEvent.RoomStartFight (Server214)
    /// <summary>
    /// 2226 repeats MsgMacro.PVE_LEAVE_RESULT and SceneEvent.ClearRoomInfo as a literal, so keep
    /// all three equal.
    /// </summary>
    public const ushort RespLeaveRoom = 2226;//= SceneEvent.ClearRoomInfo
    public const ushort ReqRefreshRoom = 2229;//no payload: the room list re-requests its page (UIPvpRoomAPanelLogic 2229)
    public const ushort ReqKick = (ushort)NetWorkEventMsg_CS.KickPlayer_CS;//(rid, uid)
    public const ushort ReqLeaveRoom = (ushort)NetWorkEventMsg_CS.GoBackRoom_CS;//(rid)
    public const ushort ReqGotoBattle = (ushort)NetWorkEventMsg_CS.HostGameStart_CS;
    public const ushort ReqPrepareOrCancel = (ushort)NetWorkEventMsg_CS.InRoomPrepare_CS;//(rid)
    public const ushort RespCharmPage = (ushort)CSsysEvent.UpdateShopLog;
    public const ushort ReqCharmRank = (ushort)NetWorkEventMsg_CS.RankShow_CS;//(type, size, page)
}
