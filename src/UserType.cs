/// <summary>
/// LoginSuccess is what NetWorkManager sends once connected (ModuleBaseCMD.SendLsit); it opens the
/// login screen's doors. FirstPlayerPlayaudio is the UI sound request.
/// </summary>
public enum UserType
{
    LoginSuccess = 2400,
    FirstPlayerPlayaudio = (int)MusicEventMsg.Music_UISD//24011 (name, seconds)
}
