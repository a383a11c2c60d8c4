/// <summary>
/// Role panel (UIRoleBasePanelLogic) events. Requests carry the values of the TcpSendMsgEvent cases
/// their payloads fit; the panel's own events take the ids their senders use.
/// </summary>
public enum NotifyEvents
{
    UIChangeEquAttributePanel = 2241,//(id, Image): GoodButtonScript click
    PlayEffect = (int)MusicEventMsg.Music_UISD,//(sound, seconds)
    UIPlayerChangeEquPanel = 2413,//(List<int> displaced ids) = BagEvent.PutDown
    UIEquClickEvent = 2245,//(id, 1|2): GoodButtonScript double click
    ClientRequestEquChange = (int)NetWorkEventMsg_CS.EquipAndUnsnatch_CS,//12033 (id, pos, type)
    PlayerChangeCashResult = 2414,//(cash) = TestEvent.UpdateCash
    PlayerChangeBodyTypeResult = 2415,//(body) = ShopEvent.UpDateBody
    PlayerGetBodyTypeResult = 2416,// = ShopEvent.BodyInfo
    NewBieGuide = (int)MsgQueueId.CommandFirstPlayerNextLogic,//2292
    ClientRequestChangeBodyType = (int)NetWorkEventMsg_CS.ChangeBody_CS,//12059 (body)
    ClientRequestGetBodyType = (int)NetWorkEventMsg_CS.UnLockBody_CS,//12058 (body)
    ClientRequestIntensify = (int)NetWorkEventMsg_CS.EquipIntensify_CS,//12038 (id, type, lx)
    ClientRequestItemDelete = 16027,//(id) taken off: PlayerProcessEvent clears its pos
    ClientRequestEuqipModi = (int)PlayerMsg.SetEquipPos,//(id, pos)
    CreateEquipDetailView = 2418//no listener
}
