/*
 * A music message that names a track either by MusicType or by name, plus a loop flag. Each
 * constructor leaves the other identifier at its default.
 */
using UnityEngine;

public class PlayMusic : MsgBase
{
    public MusicType type;
    public string musicName;
    public bool isLoop;
    public PlayMusic(ushort tempId, MusicType tempType, bool tempIsLoop)
    {
        msgId = tempId;
        type = tempType;
        isLoop = tempIsLoop;
    }
    public PlayMusic(ushort tempId,string name, bool tempIsLoop)
    {
        msgId = tempId;
        musicName = name;
        isLoop = tempIsLoop;
    }
}
