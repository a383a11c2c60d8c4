/// <summary>
/// Widgets shown by UIManager.ShowWidth/ShowText; a member's name is its prefab's name.
/// </summary>
public enum UIWidth
{
    ShowText,
    FirstPlay,
    _50V50_Crystal,
    WarfogMask,
    BattleLoading_3V3,
    _3V3_Resouce,
    BattleLoading_50V50,
    GameTown,
    _50V50_Resouce,
    RoleModen,
    BattleLoading_BeingSingle,
    BeingSingle_Res,
    BattleLoading_NewPlayer,
    BattleLoading_Pve,
    _PVE_3_Resouce,
    GoBackGame,
    BattleLoading_Main,
    BattleStartNum
}
