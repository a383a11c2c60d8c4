/*
 * Idle state. On entry it sends packet 222 with type 1, then packet 262 through
 * SendTheArticleOver. SendDefence sends the same packet with type 2. Each message uses the current
 * room id and the role's own server connection.
 */
using protobuf;
using UnityEngine;

/// <summary>
/// 待机
/// </summary>
public class RoleIdle : AIBase
{
    public override void OnEnterState(RoleBase role)
    {
        //发送技能冷却
        SendReset(role);

        //发送夺宝奇兔文章请求
        SendTheArticleOver(8, role);

    }

    public override void OnLeaveState(RoleBase role)
    {

    }

    public override void UpdateState()
    {

    }

    public void SendReset(RoleBase role)
    {
        Client222 c222 = new Client222();
        c222.id = PlayerManager.Instance.currentRoomId;
        // The type field is the only difference between the reset message (1) and the defence
        // message (2).
        c222.type = 1;
        byte[] sendBits = ProtobuferTool.Serialize(c222);
        byte[] bags = CloseSendBag.BuildDataPackage(222, sendBits);
        NetWorkToServer netWorkToSever = NetWorkManager.Instance.GetNetWorkToServer(role.id);
        netWorkToSever.PutSendMesgToPool(new NetWorkMsgBass(bags));
    }

    public void SendDefence(RoleBase role)
    {
        Client222 c222 = new Client222();
        c222.id = PlayerManager.Instance.currentRoomId;
        c222.type = 2;
        byte[] sendBits = ProtobuferTool.Serialize(c222);
        byte[] bags = CloseSendBag.BuildDataPackage(222, sendBits);
        NetWorkToServer netWorkToSever = NetWorkManager.Instance.GetNetWorkToServer(role.id);
        netWorkToSever.PutSendMesgToPool(new NetWorkMsgBass(bags));
    }

}
