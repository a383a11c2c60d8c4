/// <summary>
/// Skill play ids (consts). COM1_HpOrMpText is the floating text request RoleHpMpText sends as 2017.
/// </summary>
public class GameMsg
{
    public const ushort RoleChangeLayer = 2596;//no listener
    public const ushort Battle_WaitingStart = 2597;//no listener
    public const ushort Mine_SOUND = (ushort)MusicEventMsg.Music_UISD;//(sound, seconds, key)
    public const ushort RefreshSkillPreference = 2598;//no listener
    public const ushort Mine_GREEN_NODE = 2012;//(nodes, skillId, name): battle views' 2012 (3v3 WCommand.cSkill1)
    public const ushort Map_ClearAll = 2013;//battle views' 2013 (3v3 WCommand.cSkill2)
    public const ushort SWITCH_WARNING = 2601;//no listener
    public const ushort COM1_HpOrMpText = 2017;//(.., ActionGO)
}
