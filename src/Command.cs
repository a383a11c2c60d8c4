/// <summary>
/// Skill ids (consts). PLAY_SHARE_SOUND is the UI sound request (sound, seconds, key).
/// </summary>
public class Command
{
    public const ushort BF_CasterMoveCamera = 2590;//no listener
    public const ushort PLAY_SHARE_SOUND = (ushort)MusicEventMsg.Music_UISD;
    public const ushort NFC_NOTIFY_SKILL_DIRECT = 2591;//no listener
    public const ushort BF_ROLE_SHOW_RANGE_TERRAIN = 2023;//(nodes, name, Object): battle views' 2023 (3v3 WCommand.cChiose)
    public const ushort BF_CLEAR_RANGE = 2593;//no listener
    public const ushort BF_CLEAR_SHOW_RANGE_TERRAIN = 2024;//(name): battle views' 2024 (3v3 WCommand.cFinish)
    public const ushort BF_CLOSE_SKILL = 2595;//no listener
}
