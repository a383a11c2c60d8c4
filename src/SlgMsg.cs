public enum SlgMsg
{
    SET_FILLAMOUNT_EXP_RIGHT = 2602,//(float): for the views' SetTouMingExpAmount
    SET_FILLAMOUNT_EXP_LEFT = 2603,//(float): for the views' SetExpAmount
    SET_FOG_VIEW_RANGE = 2008,//(terrain key), as the views send 2008
    JOY_TOUCH_OPEN = 2604,//no listener
    CRYSTAL_ADD_MONEY = 2605,//no listener
    /// <summary>
    /// WCommand.cRoleKill is cast from this member, so its value moves with it.
    /// </summary>
    CLOSE_BATTLE_UI_INFO = 2018,//own role died: the death timers (3v3 WCommand.cRoleKill, survival 2018, 50v50 SlgBattleEvent.DEAD_INFO)
    CLOSE_BATTLE_UI = 2607,//no listener
    /// <summary>
    /// TERRAIN_MOVE_RANGE and TERRAIN_CLOSE_RANGE set WCommand.cMovePath and cMovePathBack, so
    /// renumbering reaches 3v3.
    /// </summary>
    TERRAIN_MOVE_RANGE = 2007,//(List<MoveNode>, name): the views put the move tiles there (the views' 2007, 3v3 WCommand.cMovePath)
    TERRAIN_CLOSE_RANGE = 2009,//(name): the views hide the move tiles (RoleSkillView's 2009, 3v3 WCommand.cMovePathBack)
    OPEN_REALSE_MAGIC = 2610,//no listener
    OPEN_HEZUONENGLIANGUI = 2611,//no listener
    NEW_PLAYER_GUIDE = (int)MsgQueueId.CommandFirstPlayerNextLogic,//next guide step
    OPEN_REALSE_MAGIC_SKILL = 2612//no listener
}
