/// <summary>
/// Room and battle scene events sent by TcpReciveEvent.
/// </summary>
public enum SceneEvent
{
    /// <summary>
    /// Literal 2226 must stay equal to NetRegister.RespLeaveRoom and MsgMacro.PVE_LEAVE_RESULT.
    /// </summary>
    ClearRoomInfo = 2226,//room closed / left
    /// <summary>
    /// Both members follow NetRegister's consts, so a change there reaches them.
    /// </summary>
    UpdateReadyStatus = NetRegister.RespOptionGotoBattle,//(int)
    RoomStartFight = NetRegister.RespKickOut,//Server214: the member is put out of the room
    RefreshMyselfLevel = 2050,//(level): RoleSkillView skill dots
    UpdateMyselfMoney = 2252,//(cash): in-battle shop
    RefreshMyselfHpMp = 2434,//no listener
    UpDateBasisInfo = 2435,//no listener
    UpdateCrystalHp = SlgBattleEvent.UPDATE_CRYSTAL,//(List<Sj>, team)
    CloseCameraClick = 2437,//no listener
    RefreshWeaponBar = 2404,//no listener
    RefreshSkillLevel = 2049//(Skill, dots): RoleSkillView takes the learned skills
}
