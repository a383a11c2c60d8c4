/// <summary>
/// Base ids for each manager's message range, spaced 2000 apart; the message enums start from one
/// of these bases, for example AssetEventMsg.LoadScence is 10000. Game is an alias of GameManager,
/// and both are 0.
/// </summary>
public enum ManagerId
{
    GameManager = 0,
    Game = GameManager,
    UIManager = 2000,
    AudioManager = 4000,
    NPCManager = 6000,
    CharactorManager = 8000,
    AssetManager = 10000,
    NetManager = 12000,
    ConfigManager = 14000,
    PlayerManager = 16000,
    CameraManager = 18000,
    SceneManager = 20000,
    BattleManager = 22000,
    MusicManager = 24000,
    SkillManager = 26000,
    EffectManager = 28000,
    ShaderManager = 30000,
    AnimationManager = 32000,
    TerranManager = 34000,
    LuaManager = 36000,
    InterimManager = 38000
}
