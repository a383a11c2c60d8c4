public enum PAEnum
{
    /// <summary>
    /// Same id as MsgGrup.Mapui, and both route a UI sound.
    /// </summary>
    CHOOSE_FUNC = (int)MusicEventMsg.Music_UISD//(sound, seconds)
}
