/// <summary>
/// Panels shown by UIManager.ShowModule; a member's name is its prefab's name. Order as
/// CSObjectWrap/UIEnumWrap registers them; MaxValue counts the panels.
/// </summary>
public enum UIEnum
{
    Panel_PvpRoomA,
    Panel_CreatRoom,
    Panel_JoinRoom,
    Panel_BattlePrepare,
    Panel_Login,
    Panel_UINewBattleField,
    Panel_Shop,
    Panel_BigMap,
    Panel_RoleBase,
    Panel_Achieve,
    Panel_Shops,
    Panel_Task,
    Panel_Arena_50V50,
    Panel_RankList,
    Panel_ChooseMine,
    Panel_PveChoosRoom,
    Panel_Survival,
    Panel_Balance,
    MaxValue
}
