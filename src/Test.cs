/*
 * Runs a load test against the game server from a Unity scene: StarConnet opens num simulated
 * connections, and each button then queues one request, or a batch of requests, on the
 * connections. Every request is a protobuf message serialized by ProtobuferTool, wrapped by
 * CloseSendBag.BuildDataPackage under a NetWorkProtoMsgID and put into a connection's send pool.
 * Update pumps all connections each frame, and OnDestroy shuts them down. Every action shares
 * socketList and num, so connecting must come first, and the actions that index by position assume
 * num is no larger than the number of connections.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Test : MonoBehaviour, IPointerClickHandler
{
    public GameObject player1;

    public GameObject player2;

    public GameObject effect;

    public Camera cam;

    public Transform tran;

    public Button btn1;

    public Button btn2;

    public Button btn3;

    public Button btn4;

    public Button btn5;

    public Button btn6;

    public Button btn7;

    public Button btn8;

    public Button btn9;

    public Button btn10;

    public Button btn11;

    public GameObject script;

    public InputField input;

    public InputField playerInput;

    public InputField roomType;

    /// <summary>
    /// The room id last parsed from input by PrepareOk or SurPrepare.
    /// </summary>
    private int roomId = 0;

    public Image image;

    Vector2 mov;

    public string id = "aaa";
    /// <summary>
    /// Suffix of the next login name; SendLogin10 advances it once per connection and never resets
    /// it, so repeated clicks use new account names.
    /// </summary>
    public int index = 100;

    /// <summary>
    /// One entry per simulated connection, in creation order; the actions address connections by
    /// index.
    /// </summary>
    private List<NetWorkToServer> socketList = new List<NetWorkToServer>();

    /// <summary>
    /// Number of connections StarConnet opens and the repeat count for the indexed actions;
    /// playerInput overrides it.
    /// </summary>
    private int num = 9;

    private void Start()
    {
        btn1.onClick.AddListener(StarConnet);
        btn2.onClick.AddListener(SendLogin10);
        btn3.onClick.AddListener(JoinRoom);
        btn4.onClick.AddListener(SendAddRes);
        btn5.onClick.AddListener(UnLockSkill);
        btn6.onClick.AddListener(LearnSkill);
        btn7.onClick.AddListener(SetName);
        btn8.onClick.AddListener(SurPrepare);
        btn9.onClick.AddListener(PrepareOk);
        btn10.onClick.AddListener(()=> {
            script.GetComponent<ErrorDisplay>().enabled = true;
        });
        btn11.onClick.AddListener(SendCloseMusic);
        // Text that is not a number makes int.Parse throw, and num keeps its old value.
        playerInput.onEndEdit.AddListener((a)=> {
            num = int.Parse(playerInput.text);
        });
        // Default survival room type that JoinRoom sends.
        roomType.text = "1";
    }

    private void SendCloseMusic()
    {
        MusicManager.Instance.Stop();
    }

    /// <summary>
    /// Queues one LoadingOK message per callback; the captured counter aaa moves on one connection
    /// per call, so call n uses socketList[n].
    /// </summary>
    private void PrepareOk()
    {
        int aaa = 0;
        gameObject.AddComponent<SetInterval>().StartFunCount(0, num, 0.03f, () =>
        {
            // Read again on every call, so editing input during a run changes the room for the
            // later connections.
            roomId = int.Parse(input.text);
            protobuf.Client238 msgToServer = new protobuf.Client238();
            msgToServer.id = roomId;
            byte[] bytes = ProtobuferTool.Serialize(msgToServer);
            byte[] data = CloseSendBag.BuildDataPackage((int)NetWorkProtoMsgID.LoadingOK, bytes);
            socketList[aaa].PutSendMesgToPool(new NetWorkMsgBass(data));
            aaa++;
        },null);
    }

    /// <summary>
    /// Uses the same per-callback pattern as PrepareOk, but sends a survival prepare confirmation
    /// with type 1.
    /// </summary>
    private void SurPrepare()
    {
        int aaa = 0;
        gameObject.AddComponent<SetInterval>().StartFunCount(0, num, 0.02f, () =>
        {
            roomId = int.Parse(input.text);
            // The class number matches the protocol id it is packaged under: Client252 goes out as
            // SurvivalPrepare, 252.
            protobuf.Client252 msgToServer = new protobuf.Client252();
            msgToServer.id = roomId;
            msgToServer.type = 1;
            byte[] bytes = ProtobuferTool.Serialize(msgToServer);
            byte[] data = CloseSendBag.BuildDataPackage((int)NetWorkProtoMsgID.SurvivalPrepare, bytes);
            socketList[aaa].PutSendMesgToPool(new NetWorkMsgBass(data));
            aaa++;
        },null);
    }

    /// <summary>
    /// For every connection, queues four level-up requests (i runs from 0 to 3) with random skill
    /// ids.
    /// </summary>
    private void LearnSkill()
    {
        for (int k = 0; k < socketList.Count; k++)
        {
            for (int i = 0; i <= 3; i++)
            {
                // The integer Random.Range excludes its upper bound, so ids fall between 1 and 35.
                int aaaa = UnityEngine.Random.Range(1, 36);
                protobuf.Client301 msgToServer = new protobuf.Client301();
                msgToServer.id = aaaa;
                byte[] bytes = ProtobuferTool.Serialize(msgToServer);
                byte[] data = CloseSendBag.BuildDataPackage((int)NetWorkProtoMsgID.SkillLevelUp, bytes);
                socketList[k].PutSendMesgToPool(new NetWorkMsgBass(data));
            }
        }
    }

    /// <summary>
    /// Gives every connection its per-frame Update from this component.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < socketList.Count; i++)
        {
            socketList[i].Update();
        }
    }

    #region  和服务器通信

    /// <summary>
    /// Opens num simulated connections and appends them to the list; clicking again adds another
    /// num, while the indexed actions still use the first ones.
    /// </summary>
    public void StarConnet()
    {
        for (int i = 0; i < num; i++)
        {
            NetWorkToServer server = new NetWorkToServer("slg.game-server.example",82);
            // isMoNiSend is set before Start, so it already holds when the connection starts.
            server.isMoNiSend = true;
            server.Start();
            socketList.Add(server);
        }
    }

    /// <summary>
    /// Queues one JoinSurvival request per timed callback, connection bbbb on call bbbb, with the
    /// room type taken from roomType (default 1).
    /// </summary>
    public void JoinRoom()
    {
        int aaa = -5;
        int Gp = 2;
        int bbbb = 0;
        gameObject.AddComponent<SetInterval>().StartFunCount(0, num, 0.02f, () =>
        {
            if (bbbb % 2 == 0)
            {
                Gp = 1;
            }
            else
            {
                Gp = 2;
            }
            protobuf.Client251 msgToServer = new protobuf.Client251();
            msgToServer.type = 1;
            // Throws FormatException if roomType holds text that is not a number.
            msgToServer.id = int.Parse(roomType.text);
            byte[] bytes = ProtobuferTool.Serialize(msgToServer);
            byte[] data = CloseSendBag.BuildDataPackage((int)NetWorkProtoMsgID.JoinSurvival, bytes);
            socketList[bbbb].PutSendMesgToPool(new NetWorkMsgBass(data));
            bbbb++;
            // Logs after the increment, so the first log reads 1.
            Debuger.Log("加入房间" + bbbb);
        },null); 
    }

    /// <summary>
    /// Logs in the first num connections as aaa plus index; with index 100 and num 9, the names run
    /// from aaa100 to aaa108 and index ends at 109.
    /// </summary>
    public void SendLogin10()
    {
        for (int i = 0; i < num; i++)
        {
            string Id = "aaa" + index.ToString();
            string password = "PASSWORD_PLACEHOLDER";
            protobuf.Client100 msgToServer = new protobuf.Client100();
            msgToServer.username = Id;
            // The message carries the MD5 hash from NetWorkManager in place of the plain password.
            msgToServer.password = NetWorkManager.Instance.GetMd5Hash(password);
            byte[] bytes = ProtobuferTool.Serialize(msgToServer);
            byte[] data = CloseSendBag.BuildDataPackage((int)NetWorkProtoMsgID.Login, bytes);
            socketList[i].PutSendMesgToPool(new NetWorkMsgBass(data));
            // Logs the protocol id, 100, once per connection.
            Debuger.Log("发送的协议id：" + (short)NetWorkProtoMsgID.Login);
            index = index + 1;
        }
    }

    /// <summary>
    /// Sends a first body choice with body 2 and nicknames lq1000, lq1001 and so on, one per
    /// connection by list position.
    /// </summary>
    public void SetName()
    {
        for (int i = 0; i < socketList.Count; i++)
        {
            int test1 = 1000 + i;
            string test = "lq" + test1.ToString();
            int body = 2;
            protobuf.Client120 msgToServer = new protobuf.Client120();
            msgToServer.body = body;
            msgToServer.nickname = test;
            byte[] bytes = ProtobuferTool.Serialize(msgToServer);
            byte[] data = CloseSendBag.BuildDataPackage((int)NetWorkProtoMsgID.FirstBodyChoose, bytes);
            socketList[i].PutSendMesgToPool(new NetWorkMsgBass(data));
            test1 = test1+ 1;
        }
    }

    /// <summary>
    /// Uses three separate passes, so every connection has its type 3 request queued before any
    /// type 2 or type 1 request.
    /// </summary>
    public void SendAddRes()
    {
        for (int i = 0; i < socketList.Count; i++)
        {
            //发送加砖石测试
            protobuf.Client0 msgToServer = new protobuf.Client0();
            msgToServer.type = 3;
            msgToServer.num = 50;
            byte[] bytes = ProtobuferTool.Serialize(msgToServer);
            // The AddMoney protocol id is 0.
            byte[] data = CloseSendBag.BuildDataPackage((int)NetWorkProtoMsgID.AddMoney, bytes);
            socketList[i].PutSendMesgToPool(new NetWorkMsgBass(data));
        }

        for (int i = 0; i < socketList.Count; i++)
        {
            //发送加银币测试
            protobuf.Client0 msgToServer1 = new protobuf.Client0();
            msgToServer1.type = 2;
            msgToServer1.num = 100000;
            byte[] bytes1 = ProtobuferTool.Serialize(msgToServer1);
            byte[] data1 = CloseSendBag.BuildDataPackage((int)NetWorkProtoMsgID.AddMoney, bytes1);
            socketList[i].PutSendMesgToPool(new NetWorkMsgBass(data1));
        }

        for (int i = 0; i < socketList.Count; i++)
        {
            //发送加金币测试
            protobuf.Client0 msgToServer2 = new protobuf.Client0();
            msgToServer2.type = 1;
            msgToServer2.num = 1000000;
            byte[] bytes2 = ProtobuferTool.Serialize(msgToServer2);
            byte[] data2 = CloseSendBag.BuildDataPackage((int)NetWorkProtoMsgID.AddMoney, bytes2);
            socketList[i].PutSendMesgToPool(new NetWorkMsgBass(data2));
        }
    }

    /// <summary>
    /// For every connection, queues 37 unlock requests with ids 0 to 36 inclusive, all of type 1.
    /// </summary>
    public void UnLockSkill()
    {
        for (int j = 0; j < socketList.Count; j++)
        {
            for (int i = 0; i <= 36; i++)
            {
                protobuf.Client300 msgToServer = new protobuf.Client300();
                msgToServer.id = i;
                msgToServer.type = 1;
                byte[] bytes = ProtobuferTool.Serialize(msgToServer);
                byte[] data = CloseSendBag.BuildDataPackage((int)NetWorkProtoMsgID.SkillUnlock, bytes);
                socketList[j].PutSendMesgToPool(new NetWorkMsgBass(data));
            }
        }
    }

    #endregion

    //展示特效
    public GameObject ShowEffectResource(string name)
    {
        GameObject effectDemo;
        // Resources.Load returns null for a missing Effect/ prefab, and Instantiate then throws.
        effectDemo = GameObject.Instantiate(Resources.Load<GameObject>("Effect/" + name));
        // Needs an active object named Canvas, because GameObject.Find returns null otherwise.
        effectDemo.transform.SetParent(GameObject.Find("Canvas").transform);
        // SetParent keeps the world position by default, so scale and position are reset in local
        // space afterwards to place the effect at the canvas origin.
        effectDemo.transform.localScale = new Vector3(1, 1, 1);
        effectDemo.transform.localPosition = new Vector3(0, 0, 0);

        return effectDemo;
    }

    //获取装备的品阶和强化等级
    private void GetEquipIntensifyId(int id)
    {
        List<int> m_equipIntensify = new List<int>();
        // Fixed pairs of which only the value after each '=' is kept; for example "2=12" splits
        // into 2 and 12 and adds 12, so the list ends up holding 11 to 14.
        string strings = "1=11,2=12,3=13,4=14";
        string[] parts = strings.Split(',');
        for (int i = 0; i < parts.Length; i++)
        {
            int zhi = i;
            string[] aSimplePart = parts[zhi].Split('=');
            m_equipIntensify.Add(int.Parse(aSimplePart[1]));
        }
        for (int i = 0; i < m_equipIntensify.Count; i++)
        {
            Debuger.Log("强化等级 = " + m_equipIntensify[i]);
        }
    }

    #region 触控事件
    public void OnPointerClick(PointerEventData eventData)
    {
        // clickCount counts rapid successive clicks, so only the second click of a run logs; a
        // third click gives 3.
        if (eventData.clickCount == 2)
        {
            Debuger.Log("双击");
        }
    }

    #endregion

    #region 摧毁Socket
    /// <summary>
    /// Shuts down each connection when the component is destroyed, skipping null entries.
    /// </summary>
    private void OnDestroy()
    {
        for (int i = 0; i < socketList.Count; i++)
        {
            if (socketList[i] != null)
            {
                socketList[i].Destory();
            }
        }
    }
    #endregion
}
