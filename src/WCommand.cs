/// <summary>
/// 3v3 / 50v50 battle ids (consts). Loader ids as in MsgText; crystal ids as CrystalInfo sends.
/// </summary>
public class WCommand
{
    public const ushort sBattleStart = 2280;//all loaded
    public const ushort cSetCamera = (ushort)MusicEventMsg.Music_InBattle;//(bgm)
    /// <summary>
    /// cLoadComplete has the same value, so either name sends the loading-done request.
    /// </summary>
    public const ushort cSendReadCompleteCommand = (ushort)NetWorkEventMsg_CS.LoadingOK_CS;
    public const ushort sProcess = 2491;//no sender
    public const ushort sRange = 2492;//no sender
    /// <summary>
    /// These alias MsgDefine, so the crystal ids are set there.
    /// </summary>
    public const ushort sCryState = MsgDefine.CrystalMsg;//(id, state, team)
    public const ushort sReceiveHp = MsgDefine.CrystalHpMsg;//(id, float)
    public const ushort sReceiveMp = 2494;//no sender
    /// <summary>
    /// Cast from SlgMsg, an enum. Shares 2018 with SlgBattleEvent.DEAD_INFO, the own-role death id.
    /// </summary>
    public const ushort cRoleKill = (ushort)SlgMsg.CLOSE_BATTLE_UI_INFO;//own role died (RoleDied): its killer's side scores
    public const ushort sGameTime = MsgText.BEGINBATTLE;//battle begins (loader)
    public const ushort sGameResult_3V3 = 2428;//(Server247) = BattleEvent.RoleChangeEquip
    public const ushort sGame3_Role = 2497;//(killer RoleBase): another role killed (SkillDamage)
    public const ushort cMovePath = (ushort)SlgMsg.TERRAIN_MOVE_RANGE;//the views' block 2007..2024: move and skill tiles
    public const ushort cMovePathResult = 2511;//no sender (also cBackPathResult, cNTT, cSkill3, cSkill4, cPassive)
    public const ushort cMovePathBack = (ushort)SlgMsg.TERRAIN_CLOSE_RANGE;
    public const ushort cBackPathResult = 2513;
    public const ushort cNTT = 2514;
    /// <summary>
    /// cSkill1, cSkill2, cChiose and cFinish take other classes' consts, so their values follow
    /// those.
    /// </summary>
    public const ushort cSkill1 = GameMsg.Mine_GREEN_NODE;
    public const ushort cSkill2 = GameMsg.Map_ClearAll;
    public const ushort cSkill3 = 2517;
    public const ushort cSkill4 = 2518;
    public const ushort cPassive = 2519;
    public const ushort cChiose = Command.BF_ROLE_SHOW_RANGE_TERRAIN;
    public const ushort cFinish = Command.BF_CLEAR_SHOW_RANGE_TERRAIN;
    public const ushort cShowBirth = 2522;//no listener
    public const ushort cLoadComplete = (ushort)NetWorkEventMsg_CS.LoadingOK_CS;
}
