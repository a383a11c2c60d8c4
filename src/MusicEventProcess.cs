/// <summary>
/// Plays the sounds asked for in the music block: 24007 background music (name), 24011 a UI
/// sound (name, seconds; 1 s when left out), at a battle key only when that key is in sight;
/// 24009/24010 the low-health sound on (name, -1, key) and off (name).
/// </summary>
public class MusicEventProcess : MusicBase
{
    void Start()
    {
        msgIds = new ushort[] { (ushort)MusicEventMsg.Music_InBattle, (ushort)MusicEventMsg.Music_UISD, (ushort)MusicEventMsg.Music_hpdangerOpen, (ushort)MusicEventMsg.Music_hpdangerClose };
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
            case (ushort)MusicEventMsg.Music_hpdangerOpen:
                if (tmp.data2 is string key) MusicManager.Instance.PlayAudio((string)tmp.data, (float)tmp.data1, key);
                else MusicManager.Instance.PlayUIAudio((string)tmp.data, tmp.data1 != null ? (float)tmp.data1 : 1f);
                break;
            case (ushort)MusicEventMsg.Music_hpdangerClose:
                MusicManager.Instance.audioCacheObj.RemovePlayList((string)tmp.data);
                break;
        }
    }

    private void OnDestroy()
    {
        if (msgIds != null) UnRegistSelf(this, msgIds);
    }
}
