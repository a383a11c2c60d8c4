/*
 * Sits between the socket wrapper and the game. The constructor connects at once, a successful
 * connect starts a thread that drains the send queue, and received packets land in a receive queue
 * that Update empties on its caller's thread. Both queues are locked whenever touched, because the
 * receive and send threads share them with that thread. Update either forwards each message to
 * MsgCenter or, with isMoNiSend set, answers a few server messages itself after a delay. While
 * isCashQue is set, messages are deferred into msgAction and released by StarCashDeque.
 */
using LitJson;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using protobuf;
public class NetWorkToServer
{
    /// <summary>
    /// AsyncConnect blocks here for up to about two seconds, and its callback may fire before or
    /// after the constructor returns; Start must still be called to begin receiving.
    /// </summary>
    public NetWorkToServer(string ip, ushort port)
    {
        // Queues exist before connecting because the connect callback can already start the send
        // thread.
        recvMsgPool = new Queue<NetWorkMsgBass>();
        sendMsgPool = new Queue<NetWorkMsgBass>();
        clientSocket = new NetWorkNetSocket();
        clientSocket.AsyncConnect(ip, port, AsysnConnectCallBack, AsysnRecvCallBack);
    }

    private void AsysnConnectCallBack(bool success, NetWorkNetSocket.ErrorSocket tmpError, string exception)
    {
        if (success)
        {
            sendThread = new Thread(LoopSendMsg);
            sendThread.Start();
        }
        else
        {
            // Sleeps on whichever thread reported the failure, then only sets
            // NetWorkManager.isReset.
            Thread.Sleep(2000);
            Debuger.Log("超时尝试重练:" + exception);
            NetWorkManager.isReset = true;
        }
    }
    //添加到池中
    public void PutSendMesgToPool(NetWorkMsgBass msg)
    {
        // Callable from any thread; LoopSendMsg drains under the same lock.
        lock (sendMsgPool)
        {
            sendMsgPool.Enqueue(msg);//保证线程安全
        }
    }
    //发送回掉
    private void CallBackSend(bool sucess, NetWorkNetSocket.ErrorSocket error, string exception)
    {
        if (sucess)
        {
        }
        else
        {
            Debuger.Log("信息发送失败：" + error.ToString() + exception);
        }
    }

    private void LoopSendMsg()
    {
        // Ends once the socket reports not connected; anything still queued then stays unsent.
        // Each AsynSend blocks while the lock is held, so callers of PutSendMesgToPool wait until
        // the whole batch is sent.
        while (clientSocket != null && clientSocket.IsConnect())
        {
            lock (sendMsgPool)
            {
                while (sendMsgPool.Count > 0)
                {
                    NetWorkMsgBass msg = sendMsgPool.Dequeue();
                    clientSocket.AsynSend(msg.GetNetBytes(), CallBackSend);
                }
            }
            // Pause between drains so the loop does not spin.
            Thread.Sleep(10);
        }
    }
    //接受消息
    private void AsysnRecvCallBack(bool sucess, NetWorkNetSocket.ErrorSocket error, string exception, byte[] byteMessage, ushort id)
    {
        // Runs on the receive thread, once per complete packet.
        if (sucess)
        {
            PutRecvMsgToPool(byteMessage, id);
        }
        else
        {
            Debuger.Log("发送消息错误");
        }
    }
    //添加到消息池中
    private void PutRecvMsgToPool(byte[] recMsg, ushort id)
    {
        NetWorkMsgBass recMessage = new NetWorkMsgBass(recMsg);
        // Replaces any msgId the constructor set with the header id plus 12500.
        recMessage.msgId = id;
        // Enqueued under the same lock that Update holds while dequeuing on the main thread.
        lock (recvMsgPool)
        {
            recvMsgPool.Enqueue(recMessage);
        }
    }
    private void AnalyseData(NetWorkMsgBass msg)
    {
        // Without isMoNiSend every message goes to MsgCenter; with it, only the ids handled below
        // are acted on and the rest are dropped.
        if (!isMoNiSend)
        {
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(msg.msgId, msg.buffer));
        }
        if (isMoNiSend)
        {
            // 12600 is header id 100 after the +12500 shift.
            if (msg.msgId == 12600)
            {
                Server100 info = ProtobuferTool.Deserialize<Server100>(msg.buffer);
                userId = info.user.id;
                NetWorkManager.Instance.AddSocket(info.user.id, this);
                for (int i = 0; i < info.user.skills.Count; i++)
                {
                    int j = i;
                    if (info.user.skills[j].level != 0)
                    {
                        // Flattens a skill into one number: 25 per skill id, 5 per nowqh step,
                        // plus level. Example: id 2, nowqh 1, level 3 gives 5 + 2 + 25 + 1 = 33.
                        int num = info.user.skills[j].nowqh * 5 + (info.user.skills[j].level - 1) + (info.user.skills[j].id - 1) * 25 + 1;
                        skillId.Add(num);
                    }
                }
            }

            // Header id 221: after a delay taken from the server, a packet with id 241 carrying
            // the current room id is queued.
            if (msg.msgId == 12721)
            {
                Server221 info = ProtobuferTool.Deserialize<Server221>(msg.buffer);
                int uid = info.uid;
                int timeIn = info.time;
                RoleBase RB = BattleManager.Instance.GetRoleBaseByName(uid);
                // Acts only when the named role is this connection's own user.
                if (this.userId == RB.id)
                {
                    // timeIn is scaled by 0.001, so 1500 becomes 1.5.
                    RB.gameObject.AddComponent<SetInterval>().StartFun(0.001f * (float)timeIn, delegate
                    {
                        Client241 prop = new Client241
                        {
                            id = PlayerManager.Instance.currentRoomId
                        };
                        byte[] bytes = ProtobuferTool.Serialize(prop);
                        byte[] buffer = CloseSendBag.BuildDataPackage(241, bytes);
                        this.PutSendMesgToPool(new NetWorkMsgBass(buffer));
                    });
                }
            }

            if (msg.msgId == 12742)
            {
                Server242 info = ProtobuferTool.Deserialize<Server242>(msg.buffer);
                int uid = info.uid;
                RoleBase RB = BattleManager.Instance.GetRoleBaseByName(uid);
                if (this.userId == RB.id)
                {
                    // Delay is the role's key count times roleSpeed, for example 4 keys at 0.5
                    // gives 2.0.
                    float num = (float)RB.listKey.Count * RB.roleSpeed;
                    RB.gameObject.AddComponent<SetInterval>().StartFun(num, delegate
                    {
                        Client224 prop = new Client224
                        {
                            id = PlayerManager.Instance.currentRoomId
                        };
                        byte[] bytes = ProtobuferTool.Serialize(prop);
                        byte[] buffer = CloseSendBag.BuildDataPackage(224, bytes);
                        this.PutSendMesgToPool(new NetWorkMsgBass(buffer));
                    });
                }
            }
            // Header id 225: switches this user's role to the Attack state; nothing is sent.
            if (msg.msgId == 12725)
            {
                Server225 data = ProtobuferTool.Deserialize<Server225>(msg.buffer);
                int uid = data.uid;
                RoleBase RB = BattleManager.Instance.GetRoleBaseByName(uid);
                if (this.userId == RB.id)
                {
                    RB.FsmMgr.ChangeState(AIState.Attack, RB);
                }
            }
            if (msg.msgId == 12727)
            {
                Server227 data = ProtobuferTool.Deserialize<Server227>(msg.buffer);
                RoleBase RB = BattleManager.Instance.GetRoleBaseByName(data.uid);
                if (this.userId == RB.id)
                {
                   SkillValue sv = new SkillValue();
                   sv.chioseKey = data.xy;
                    sv.skillId = data.skill;
                    SlgSkillSheet sdsSlgSkill = RB.Skill.GetSlgSkill(sv.skillId);
                    // WarmUp is divided by 1000, so 800 becomes 0.8, before packet 228 with the
                    // room and skill is queued.
                    RB.gameObject.AddComponent<SetInterval>().StartFun((float)sdsSlgSkill.WarmUp / 1000f, delegate
                    {
                        Client228 prop = new Client228
                        {
                            id = PlayerManager.Instance.currentRoomId,
                            skill = sv.skillId,
                        };
                        byte[] bytes = ProtobuferTool.Serialize(prop);
                        byte[] buffer = CloseSendBag.BuildDataPackage(228, bytes);
                        this.PutSendMesgToPool(new NetWorkMsgBass(buffer));
                    });
                }
            }
        }
    }

   
    #region 变量
    private Queue<NetWorkMsgBass> recvMsgPool;
    private Queue<NetWorkMsgBass> sendMsgPool;
    private NetWorkNetSocket clientSocket;
    private Thread sendThread;
    /// <summary>
    /// When true, Update defers messages into msgAction instead of handling them; StarCashDeque
    /// clears it once that queue empties.
    /// </summary>
    private bool isCashQue;
    #endregion 变量
    /// <summary>
    /// Chooses between forwarding to MsgCenter and the self-driven replies in AnalyseData.
    /// </summary>
    public bool isMoNiSend;
    /// <summary>
    /// Set from message 12600 and compared with role ids to find this connection's own role.
    /// </summary>
    public int userId;
    #region 接口

    /// <summary>
    /// Starts the receive thread; call it after the connection exists.
    /// </summary>
    public void Start()
    {
        clientSocket.Start();
    }
    
    /// <summary>
    /// Holds recvMsgPool's lock while every queued message is handled, so the receive thread waits
    /// for the whole batch.
    /// </summary>
    public void Update()
    {
        if (this.recvMsgPool != null)
        {
            lock (this.recvMsgPool)
            {
                while (this.recvMsgPool.Count > 0)
                {
                    if (this.isCashQue)
                    {
                        // tmp is a fresh local each iteration, so each deferred delegate keeps its
                        // own message.
                        NetWorkMsgBass tmp = this.recvMsgPool.Dequeue();
                        this.msgAction.AddRoleQueue(delegate
                        {
                            this.AnalyseData(tmp);
                        });
                    }
                    else
                    {
                        this.AnalyseData(this.recvMsgPool.Dequeue());
                    }
                }
            }
        }
        // Runs every Update, after the receive queue is drained.
        this.StarCashDeque();
    }

    public RoleAction msgAction = new RoleAction();

    public List<int> skillId = new List<int>();
    public void StarCashDeque()
    {
        if (this.msgAction.IsQue)
        {
            this.msgAction.DeRoleQueue();
            // Once msgAction runs empty, deferring ends; on the 50V50 map message 2285 is posted
            // first.
            if (this.msgAction.Que.Count == 0)
            {
                if (BattleManager.mapType == MapType.Map50V50)
                {
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)2285));
                }
                this.msgAction.IsQue = false;
                this.isCashQue = false;
            }
        }
    }
    public void SetCashQue(bool isTrue)
    {
        this.isCashQue = isTrue;
    }

    public bool IsConnect()
    {
        if (clientSocket.IsConnect())
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Closes the socket but leaves the field set; the send loop ends once IsConnect reports false.
    /// </summary>
    public void Destory()
    {
        clientSocket.Destory();
    }

    #endregion 接口
    #region 断开链接
    /// <summary>
    /// Invoked from DisconnectCallBack after the socket is closed and cleared.
    /// </summary>
    private void CallBackDisconnect(bool sucess, NetWorkNetSocket.ErrorSocket error, string exception)
    {
        if (sucess)
        {
            // The closed socket ends the send loop (.NET has no Thread.Abort); this waits for it.
            sendThread.Join();
        }
        else
        {
            Debuger.Log(exception + "sucess:" + sucess);
        }
    }

    public void Disconnect()
    {
        if (clientSocket != null)
        {
            // May block the caller for up to about two seconds while the disconnect completes.
            clientSocket.AsyncDisconnect(CallBackDisconnect);
        }
    }
    #endregion 断开链接
}
