/// <summary>
/// Account events sent by TcpReciveEvent; the values are the PlayerProcessEvent (16000+) or panel
/// ids that take the same payload.
/// </summary>
public enum CSsysEvent
{
    UserInfo = (int)PlayerMsg.InitUserMsg,//(User)
    GoodsInfos = (int)PlayerMsg.InitGoods,//(User)
    MonthCard = (int)PlayerMsg.InitEquipId,//(User)
    VipInfo = (int)PlayerMsg.InitSkill,//(User)
    CjInfo = (int)PlayerMsg.InitAchievement,//(List<Cj>, int)
    ChangeTask = (int)PlayerMsg.SetEquipId,//(List<int> worn ids)
    PlayerEquip = 2403,//(List<Equip>): UIInBattleShopPanelLogic (battle bag)
    UpdateCash = (int)PlayerMsg.RefreshCash,//(int)
    UpDateCoin = (int)PlayerMsg.RefreshDiamo,//(int)
    UpdateShopLog = 2405,//(page, pages, rank, long val, List<Sort>) = NetRegister.RespCharmPage
    UpdateDiamo = (int)PlayerMsg.RefreshDiamo//(int)
}
