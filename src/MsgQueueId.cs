/// <summary>
/// Login screen and tutorial ids. Each shares its value with the message it stands for:
/// login/register go to TcpSendMsgEvent, PLAYSINGLEMUSIC is the background music request, the
/// tutorial ids are the ones the guide's senders use (2292 = next step).
/// </summary>
public enum MsgQueueId
{
    VerifyAccountLogin = (int)NetWorkEventMsg_CS.Login_CS,//12002 (name, password)
    RegisterAccount = (int)NetWorkEventMsg_CS.Register_CS,//12003 (name, password)
    PLAYSINGLEMUSIC = (int)MusicEventMsg.Music_InBattle,//24007 (bgm name)
    CommandShowFristLogic = 2402,//(step)
    CommandFirstPlayerNextLogic = 2292,
    CommandModelListDisableModel = 2401//(model, 2): no listener
}
