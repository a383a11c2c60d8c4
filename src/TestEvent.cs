/// <summary>
/// Money events sent by TcpReciveEvent to the shop, role panel and 50v50 view.
/// </summary>
public enum TestEvent
{
    CashInfo = (int)MsgKey.MSG_UI_NormalPurchaseSuccess,//(cash)
    CoinInfo = (int)MsgKey.MSG_UI_RMBPurchaseSuccess,//(diamonds)
    UpdateCash = (int)NotifyEvents.PlayerChangeCashResult,//(cash)
    AddCash = SlgBattleEvent.ADD_COIN,//(int)
    AddCoin = SlgBattleEvent.ADD_COIN
}
