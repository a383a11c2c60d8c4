/// <summary>
/// Room and unit ids. Requests take the TcpSendMsgEvent case their payload fits; the unit values
/// are RoleInfoView's MsgIdConst ids with the same (id, value) payload.
/// </summary>
public class MsgMacro
{
    public const ushort C2G_RoomJoin = (ushort)NetWorkEventMsg_CS.JoinRoom_CS;//(rid, password)
    public const ushort C2G_PkList = 2213;//(rid, cost, password set)
    public const ushort REFRESH_FOG_RANGE = 2540;//no listener
    /// <summary>
    /// The UNIT_* members alias MsgIdConst, so they follow any renumbering there and never diverge
    /// from it.
    /// </summary>
    public const ushort UNIT_NEEWWARFOGRANGE = MsgIdConst.refreshViewValue;
    /// <summary>
    /// RELIVENUM repeats SlgBattleEvent.ALIVE's 2041 as a separate literal, so keep the two equal.
    /// </summary>
    public const ushort RELIVENUM = 2041;//(relives left)
    public const ushort UNIT_AD_ATT_V = MsgIdConst.refreshadAtt;
    public const ushort UNIT_AP_ATT_V = MsgIdConst.refreshapAtt;
    public const ushort UNIT_CRI_V = MsgIdConst.refreshCri;
    public const ushort UNIT_AD_DEF_V = MsgIdConst.refreshadDef;
    public const ushort UNIT_AP_DEF_V = MsgIdConst.refreshapDef;
    public const ushort UNIT_CON_RES_V = MsgIdConst.refreshConRes;
    public const ushort UNIT_HP_REC_V = MsgIdConst.refreshhpRec;
    public const ushort UNIT_MP_REC_V = MsgIdConst.refreshmpRec;
    public const ushort UNIT_MOVE_RANGE_V = MsgIdConst.refreshMove;
    public const ushort MOVERANGE_UPDATE = 2541;//no listener
    public const ushort UNIT_HP_V = MsgIdConst.updateHp;//(id, hp, max)
    public const ushort REFRESPLAYEHP = 2542;//no listener
    public const ushort UIEFFECT_ADD = (ushort)MusicEventMsg.Music_hpdangerOpen;//("hpdanger", -1, key)
    public const ushort UIEFFECT_DEL = (ushort)MusicEventMsg.Music_hpdangerClose;//("hpdanger")
    public const ushort UNIT_MP_V = MsgIdConst.updateMp;//(id, mp, max)
    public const ushort UNIT_LEVEL_V = MsgIdConst.refreshMyInfo;//(id, level)
    public const ushort UNIT_CRIVALUE = MsgIdConst.refreshCriValue;
    /// <summary>
    /// Takes NetRegister's const directly, so it always equals RespOptionChooseRoom.
    /// </summary>
    public const ushort C2S_OtherRoleMsg = NetRegister.RespOptionChooseRoom;
    public const ushort C2G_ChangeTean = (ushort)NetWorkEventMsg_CS.ChangeGroup_CS;//(rid, group)
    /// <summary>
    /// Literal 2422 duplicates MsgIdConst.REFRESHCHAPTERTHUMB instead of referencing it, so keep
    /// them equal.
    /// </summary>
    public const ushort PVE_CHAPTER_RESULT = 2422;//(chapter) = MsgIdConst.REFRESHCHAPTERTHUMB
    public const ushort PVE_ROOMCHANGE_RESULT = 2222;//(List<RoomList>, page, pages) = BattleEvent.UpdateRoomList
    public const ushort PVE_ROOMCREAT_RESULT = 2423;//(Room) = BattleEvent.CreateFriendRoom
    public const ushort PVE_ROOMJOIN_RESULT = 2424;//(Room) = BattleEvent.JoinFriendRoom
    public const ushort PVE_BUTTON_START = NetRegister.RespOptionGotoBattle;//(int) Server211
    public const ushort PVE_KICKOUT_RESULT = 2426;//no sender
    /// <summary>
    /// 2226 also appears as NetRegister.RespLeaveRoom and SceneEvent.ClearRoomInfo, each as its own
    /// literal.
    /// </summary>
    public const ushort PVE_LEAVE_RESULT = 2226;//= SceneEvent.ClearRoomInfo
    public const ushort C2G_RoomChange = (ushort)NetWorkEventMsg_CS.GetRoomList_CS;//(type, size, page, lx)
    public const ushort PVE_ROOMCHANGE_ROLE = 2427;//(Room) = BattleEvent.RefreshBasis
    public const ushort C2G_RoomCreat = (ushort)NetWorkEventMsg_CS.CreatRoom_CS;//(map, name, pwd, rid, lx)
    /// <summary>
    /// Same request id as NetRegister.ReqLeaveRoom. C2G_PveRoomStart and C2G_PveRoomPrepare
    /// likewise match ReqGotoBattle and ReqPrepareOrCancel.
    /// </summary>
    public const ushort C2G_RoomLeave = (ushort)NetWorkEventMsg_CS.GoBackRoom_CS;//(rid)
    public const ushort C2G_PveRoomStart = (ushort)NetWorkEventMsg_CS.HostGameStart_CS;
    public const ushort C2G_PveRoomPrepare = (ushort)NetWorkEventMsg_CS.InRoomPrepare_CS;//(rid)
}
