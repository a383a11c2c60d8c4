/// <summary>
/// Its one member reuses Music_InBattle's id: the background music request, carrying a bgm name.
/// </summary>
public enum MsgIdEvtCtrl
{
    MSG_SOUND_PLAY_BGM_ITEM = (int)MusicEventMsg.Music_InBattle//(bgm)
}
