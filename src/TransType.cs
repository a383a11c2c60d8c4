/// <summary>
/// Layer a battle object is put under (TerrainManager.SetTerrainPos). Only compared, never used
/// as a number.
/// </summary>
public enum TransType
{
    Terrain,
    Move,
    SkillRange,
    SkillWarming,
    moveRule,
    EffectBehide,
    TerrainItem,
    Role,
    theArtlice,
    Crystal,
    Skill,
    EffectFront,
    CrystalUI,
    PlayerUI,
    PlayerFont,
    UIChat,
    WarFog
}
