/// <summary>
/// Music message ids begin one above the MusicManager base, at 24001, and count up to MaxValue at
/// 24012.
/// </summary>
public enum MusicEventMsg
{
    Music_Play = (int)ManagerId.MusicManager + 1,
    Music_IsOpen,
    Music_InitMusic,
    Music_InitSound,
    Music_TrailSkill,
	Music_DoneSkill,
    Music_InBattle,//开启战斗音乐
    Music_Attack,//播放动作时的声音
    Music_hpdangerOpen,//生命值低起伏声
    Music_hpdangerClose,//生命值正常平滑声
    Music_UISD,
    MaxValue 
}
