/// <summary>
/// Town menu (UIMainButton) ids, joined to the listeners that take the same payload.
/// </summary>
public enum UIMsgID
{
    eShowSurvivalSkillEffectPath = 2211,//(GameObject), UIMainButton's case 2211
    eShowProgressBar = 2288,//(float percent): MainInterfaceLoading
    eUIRoleBasePanelShowUISkillPanel = MsgIdConst.ADDPVEUIBASE,//(UIBase)
    eMessageBox = 2289,//(Action): MainInterfaceLoading
    ePlayBtnSound = (int)MusicEventMsg.Music_UISD,//(sound, seconds)
    eFirstPlayNext = (int)MsgQueueId.CommandFirstPlayerNextLogic,
    eIsFirstPlayID = (int)MsgQueueId.CommandShowFristLogic//(step)
}
