/// <summary>
/// Skill panel, crystal and role ids (bare members are case labels on ushort, so consts).
/// </summary>
public class MsgDefine
{
    public const ushort CrystalHpMsg = 2031;//(id, float), as CrystalInfo sends 2031
    /// <summary>
    /// WCommand.sCryState and sReceiveHp alias these two, so changing them also moves the 3v3
    /// crystal ids.
    /// </summary>
    public const ushort CrystalMsg = 2493;//(id, state, team) = WCommand.sCryState
    public const ushort TerrainCloseArticle = 2530;//no listener
    public const ushort HPMPAudio = 2531;//no listener
    public const ushort RemoveMask = 2532;//no listener
    public const ushort RemoveMask1 = 2533;//no listener
    public const ushort MaskTheArticle = 2534;//no listener
    public const ushort TerrainActicle = 2535;//no listener
    public const ushort RoleWarfog = 2536;//no listener
    public const ushort ShowSkillDetal = 2406;//(id, level, qh, List<int>, Image) = MsgKey.MSG_UI_ShowSkillDetal
    /// <summary>
    /// Shares Music_UISD with MsgGrup.Mapui, PAEnum.CHOOSE_FUNC and MsgIdConst.ADDSOUNDMATCH, all
    /// carrying (sound, seconds).
    /// </summary>
    public const ushort PlayButtonAudio = (ushort)MusicEventMsg.Music_UISD;//(sound, seconds)
    public const ushort SKillUnlocked = 2407;//(cash, id, diamonds) = SkillsEvent.LearnSkillSucceed
    public const ushort SKillLevelUp = 2408;//(points, Skill) = SkillsEvent.FreshBattleSkillLevel
    public const ushort SKillIntensifySuccess = 2409;//(Skill)
    public const ushort SKillLevelUpSuccess = 2410;//(Skill) = SkillsEvent.ReplaceSkill
    public const ushort SKillReset = 2411;//(cash, points) = SkillsEvent.ReturnSucceed
}
