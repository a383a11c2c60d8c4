/// <summary>
/// The UI sound request (sound[, seconds]).
/// </summary>
public enum UISoundID
{
    msg_SoundPlay = (int)MusicEventMsg.Music_UISD
}
