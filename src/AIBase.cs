/*
 * Abstract base for AI states run by AIFSMManger. Subclasses supply the enter, leave and per-frame
 * hooks. They share three helpers: a grid distance between coordinate keys, a node lookup by key,
 * and a sender that queues packet 262 on the role's server connection.
 */
using protobuf;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AI基类
/// </summary>
public abstract class AIBase
{
    /// <summary>
    /// 进入AI
    /// </summary>
    /// <param name="role">操作角色</param>
    public abstract void OnEnterState(RoleBase role);
    /// <summary>
    /// 离开AI
    /// </summary>
    /// <param name="role">操作角色</param>
    public abstract void OnLeaveState(RoleBase role);
    /// <summary>
    /// 更新状态
    /// </summary>
    public abstract void UpdateState();

    /// <summary>
    /// 发送夺宝奇兔文章
    /// </summary>
    /// <param name="time">时间</param>
    /// <param name="role">发送角色</param>
    public void SendTheArticleOver(float time, RoleBase role)
    {
        // The packet carries only the current room id. It is serialized, wrapped with message type
        // 262 and queued on the connection looked up by the role's id.
        Client262 c262 = new Client262();
        c262.id = PlayerManager.Instance.currentRoomId;
        byte[] sendBits = ProtobuferTool.Serialize(c262);
        byte[] bags = CloseSendBag.BuildDataPackage(262, sendBits);
        NetWorkToServer netWorkToSever = NetWorkManager.Instance.GetNetWorkToServer(role.id);
        netWorkToSever.PutSendMesgToPool(new NetWorkMsgBass(bags));
    }

    public int GetGridRange(string key1 ,string key2)
    {

        // Keys are "row,col" strings and the result is the Manhattan distance between them.
        // Example: "3,5" and "1,8" give 2 + 3 = 5. A key with no comma or a non-numeric part
        // throws.
        string[] currKey1 = key1.Split(',');
        string[] currKey2 = key2.Split(',');

        int curY = Mathf.Abs(int.Parse(currKey1[0]) - int.Parse(currKey2[0]));

        int curX = Mathf.Abs(int.Parse(currKey1[1]) - int.Parse(currKey2[1]));

        return curY + curX;
    }

    public MoveNode GetMoveNode(string key, List<MoveNode> node)
    {
        // This is a linear search that returns the first node with a matching key, or null when
        // none matches.
        foreach (MoveNode item in node)
        {
            if (key == item.key)
                return item;
        }
        return null;
    }
 
}
