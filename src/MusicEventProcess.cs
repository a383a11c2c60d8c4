/// <summary>
/// Plays the sounds asked for in the music block: 24007 background music (name), 24011 a UI
/// sound (name, seconds; 1 s when left out).
/// </summary>
public class MusicEventProcess : MusicBase
{
    void Start()
    {
        msgIds = new ushort[] { (ushort)MusicEventMsg.Music_InBattle, (ushort)MusicEventMsg.Music_UISD };
        RegistSelf(this, msgIds);
    }

    public override void ProcessEvent(MsgBase msg)
    {
        MsgBaseObject tmp = msg as MsgBaseObject;
        switch (msg.msgId)
        {
            case (ushort)MusicEventMsg.Music_InBattle:
                MusicManager.Instance.PlayMusicInBattle((string)tmp.data);
                break;
            case (ushort)MusicEventMsg.Music_UISD:
                MusicManager.Instance.PlayUIAudio((string)tmp.data, tmp.data1 != null ? (float)tmp.data1 : 1f);
                break;
        }
    }

    private void OnDestroy()
    {
        if (msgIds != null) UnRegistSelf(this, msgIds);
    }
}
