/// <summary>
/// 3v3 ids (consts: BattleLoading_3V3 uses them bare as case labels). The loader's ids are the ones
/// the other loaders use: bgm 24007, 2016, 2060, all loaded 2280, one loaded 2281.
/// </summary>
public class MsgText
{
    public const ushort SCENECHANGE = (ushort)SceneMsg.SceneLoad;//(scene)
    public const ushort CLOSE3V3INFO = 2280;
    public const ushort SHOWTERRIANCAMERA = (ushort)MusicEventMsg.Music_InBattle;//(bgm)
    public const ushort BATTLERESULT = 2016;
    public const ushort BEGINBATTLE = 2060;
    public const ushort ROLELOAD = 2281;//(uid)
    public const ushort BATTLERESULTNODATA = 2640;//no sender
    public const ushort SHOWTERRIAN = 2641;//no listener
    public const ushort CAMERATOMY = 2642;//no listener
    public const ushort SKILLLISTREFRESH = 2643;//no listener
    public const ushort SKILLCHIOSE = 2644;//no listener
}
