public enum MsgGrup
{
    Slg = 2017,//(.., ActionGO) floating text, as RoleHpMpText sends 2017
    CAMERA_CURRENT_TARGET = (int)CameraEventMsg.CameraMoveToRole,//(Transform)
    CAMERA_TOUCH_SCALE = 2613,//no listener
    OPEN_SKILL_START_INFO = 2614,//no listener
    CLOSE_SKILL_START_INFO = 2615,//no listener
    STOP_JOYMOVING = 2616,//no listener
    /// <summary>
    /// Equals MsgIdConst.ADDSOUNDMATCH and PAEnum.CHOOSE_FUNC, which all play a UI sound.
    /// </summary>
    Mapui = (int)MusicEventMsg.Music_UISD,//(sound, seconds)
    CloseFiveDirection = 2617,//no listener
    Camera = 2618//no listener
}
