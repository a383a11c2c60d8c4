/// <summary>
/// Room and battle events sent by TcpReciveEvent; values are the panels' or views' ids for the
/// same payload. A PvP or survival "room changed (Room)" is 2220, a PvE one (lx 1) the PvE panel's, "all loaded" (Server240) is 2280.
/// </summary>
public enum BattleEvent
{
    CreateRoom = 2212,//(Room)
    CreateFriendRoom = MsgMacro.PVE_ROOMCREAT_RESULT,//(Room)
    UpdateRoomList = 2222,//(List<RoomList>, page, pages)
    JoinRoom = 2214,//(Room)
    JoinFriendRoom = MsgMacro.PVE_ROOMJOIN_RESULT,//(Room)
    RefreshRoom = 2220,//(Room)
    RefreshBasis = MsgMacro.PVE_ROOMCHANGE_ROLE,//(Room) lx 1
    RefreshMonopoly = 2220,
    SetFight = (int)PlayerMsg.InitRoleInfoList,//(List<WarUser>)
    ThreeWin = MsgText.ROLELOAD,//(uid) one player loaded
    ThreeLose = MsgText.CLOSE3V3INFO,//all loaded
    RoleChangeEquip = WCommand.sGameResult_3V3,//(Server247)
    EnterBeignTip = 2221,//(Action)
    GradingPanel = 2053,//(List<WarUser>)
    GradingPanelItem = 2061,//(List<XyId>)
    GradingPanelBuff = 2062,//(List<XyId>)
    UpdateKDZ = 2065,//(uid, pid, type)
    UpdateMapSize = 2066,//(int)
    RefreshBasisData = 2283,//(List<RoomB>)
    PlayerWaitRebirth = MsgBaseEvent.ADD_ROLE,//(WarUser)
    UpdateBasisScore = SlgBattleEvent.SORT//(List<Sort> x4)
}
