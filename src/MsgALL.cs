/// <summary>
/// Tutorial battle ids. Loader and guide ids are the ones the other loaders and the guide use.
/// </summary>
public enum MsgALL
{
    UpdateGold = 2622,//UpdateGold..RefreshPackage, EquipClearSingle, CleanUIBase: no counterpart, but for these two:
    RefreshQuestType = 2623,
    NewPlayerWelfare = 2624,
    RefreshEquipment = (int)BattleEvent.UpdateKDZ,//the offline pickup: the tutorial view takes the map item (2065)
    RefreshItemVales = (int)MsgQueueId.CommandFirstPlayerNextLogic,//the guide's next step (its pickup step waits 1 s for the item's flight)
    EquipClearAll = 2627,
    ChangePositionAreaByPid = 2628,
    ChangeEquip = 2629,
    RefreshPackage = 2630,
    EquipClearSingle = 2631,
    LoadSceneTest = (int)SceneMsg.SceneLoad,//(scene)
    UISliderNewPlayer = 2287,//(float progress), as the view sends 2287
    UpdatePlayBackGroundMusic = (int)MusicEventMsg.Music_InBattle,//(bgm)
    SetMusicSound = 2016,
    NewPlayerGuideChange = (int)MsgQueueId.CommandShowFristLogic,//(step)
    CleanUIBase = 2632
}
