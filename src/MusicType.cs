/// <summary>
/// 音乐类型
/// </summary>
public enum MusicType
{
    /// <summary>
    /// Numbered implicitly from 0, so battle_bgm is 0 and Skill_Shadow is 10.
    /// </summary>
    battle_bgm,
    battle_lose,
    battle_Win,
    City_bgm,
    EmBattleMusic,
    BattleStartMusic,
    Skill_AddHP,
    Skill_BKB,
    Skill_FireBall,
    Skill_Freeze,
    Skill_Shadow,
}
