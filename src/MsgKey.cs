/// <summary>
/// Shop and skill icon ids. The detail ids are the ones the slots send (2249) or the skill panel
/// listens to (MsgDefine.ShowSkillDetal); the buys are TcpSendMsgEvent requests.
/// </summary>
public enum MsgKey
{
    MSG_UI_ShowSkillDetal = MsgDefine.ShowSkillDetal,
    MSG_UI_ShowItemDetal = 2249,//(id, Image)
    MSG_UI_NormalPurchaseSuccess = 2250,//(cash) = TestEvent.CashInfo
    MSG_UI_RMBPurchaseSuccess = 2412,//(diamonds) = TestEvent.CoinInfo
    MSG_NormalBuy = (int)NetWorkEventMsg_CS.NormalShop_CS,//12035 (id, num)
    MSG_RMBBuy = (int)NetWorkEventMsg_CS.RMBShop_CS//12036 (id, num)
}
