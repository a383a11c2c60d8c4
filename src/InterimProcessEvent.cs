/// <summary>
/// Handles the battle bag's equipment messages (InterimMsg). Their ids lie in the UI block, so it
/// registers with UIManager: a picked-up item is kept in InterimManager, and wearing an item or
/// putting a weapon in a hand goes to the server as 12027 (Client289 pid, type).
/// </summary>
public class InterimProcessEvent : UIBase
{
    public override void OnAwake()
    {
        msgIds = new ushort[] { (ushort)InterimMsg.EquipOK, (ushort)InterimMsg.EquipDoubleClick, (ushort)InterimMsg.SetLeftRightHand, (ushort)InterimMsg.GetGoods };
        RegistSelf(this, msgIds);
    }

    public override void ProcessEvent(MsgBase msg)
    {
        MsgBaseObject tmp = (MsgBaseObject)msg;
        switch (msg.msgId)
        {
            case (ushort)InterimMsg.EquipOK://(pid, status)
            case (ushort)InterimMsg.EquipDoubleClick://(pid, status)
                SendMsg(new MsgBaseObject(12027, tmp.data, tmp.data1));
                break;
            case (ushort)InterimMsg.SetLeftRightHand://(hand, pid)
                SendMsg(new MsgBaseObject(12027, tmp.data1, tmp.data));
                break;
            case (ushort)InterimMsg.GetGoods://(XyId)
                InterimManager.Instance.GetItemId((protobuf.XyId)tmp.data);
                break;
        }
    }
}
