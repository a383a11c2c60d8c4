/*
 * Drives a PvP room lobby: it lists rooms one page at a time, filters them by diamond cost,
 * creates rooms, and joins rooms, then switches to the prepare view when the server confirms. User
 * actions send requests 12004 (create), 12005 (list) and 12006 (join). Server replies come back
 * through ProcessEvent under the ids registered in OnAwake. SynLoad must finish before Show,
 * because Show and the handlers use the children it finds. Each list request carries costType,
 * pageSize, currentPage and PlayerManager.PvpNum, and each filter change restarts at page 1.
 */
using Protocol;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIPvpRoomAPanelLogic : UIBase
{
    private Transform room; //选择房间
    private Transform prepare;//房间内
    private Button close;
    private Toggle threeType;//房间类型
    private Toggle tenType;
    private Toggle limitlessType;
    /// <summary>
    /// Fixed pool of room slots found under RoomGrid; ShowRoom fills them from index 0, so a server
    /// page must hold no more entries than there are slots.
    /// </summary>
    private PvpRoomAMsg[] roomMsgs;
    private Toggle diamo0;//钻石类型
    private Toggle diamo10;
    private Toggle diamo100;
    private Toggle diamo1000;
    private Toggle diamoAll;
    private Button creatRoom;//创建房间
    private Text pageNum;//页数
    private Transform creatType;//创建类型
    private Toggle creat0;
    private Toggle creat10;
    private Toggle creat100;
    private Toggle creat1000;
    private Button creatCanel;
    private Button creatSure;
    private InputField creatName;//输入名称
    private InputField creatPassword;//输入密码
    private Text creatNeed;
    private Transform joinNeed;//加入钻石需求
    private Button joinSure;
    private Button joinCanel;
    private InputField joinPassword;//输入密码
    private Text costNum;//需求钻石
    private RoomType roomType;//选择房间类型
    private CostType costType;//选择钻石类型
    /// <summary>
    /// Kept apart from costType so that choosing a cost for a new room does not change the list
    /// filter.
    /// </summary>
    private CostType creatCostType;//创建钻石类型
    private UIPvpRoomAPrepare prepareScr;
    /// <summary>
    /// Set from the 2213 reply and sent back by JoinSure, so a join confirm refers to the last room
    /// the server asked about.
    /// </summary>
    private int roomId;//待加入房间id
    private int pageSize;//每页数量
    /// <summary>
    /// Starts at 1 in Show and on every filter change, then is overwritten by the page number in
    /// each 2222 reply.
    /// </summary>
    private int currentPage;//当前页数

    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            // Room list page: data is the rooms, data1 the current page and data2 the page total,
            // e.g. 2 and 5 show "2/5".
            case 2222:
                MsgBaseObject roomInfo = (MsgBaseObject)msg;
                System.Collections.Generic.List <protobuf.RoomList> roomList = (System.Collections.Generic.List<protobuf.RoomList>)roomInfo.data;
                currentPage = (int)roomInfo.data1;
                int pageSum = (int)roomInfo.data2;
                pageNum.text = currentPage + "/" + pageSum;
                ShowRoom(roomList);
                break;
            // Join prompt: the server sends the room id, cost code and password flag. The id is
            // stored globally before the join is confirmed.
            case 2213:
                MsgBaseObject joinAsk = (MsgBaseObject)msg;
                roomId = (int)joinAsk.data;
                int costtype = (int)joinAsk.data1;
                int isPasswordSet = (int)joinAsk.data2;
                PlayerManager.Instance.currentRoomId = roomId;
                joinNeed.gameObject.SetActive(true);
                ShowJoinRoom(costtype, isPasswordSet);
                break;
            // Join accepted: the prepare view replaces both the room list and the join dialog, and
            // the room data is forwarded as message 2223.
            case 2214:
                MsgBaseObject joinInfo = (MsgBaseObject)msg;
                protobuf.Room preparaInfo0 = (protobuf.Room)joinInfo.data;
                PlayerManager.Instance.currentRoomId = preparaInfo0.id;
                prepare.gameObject.SetActive(true);
                joinNeed.gameObject.SetActive(false);//关闭加入钻石需求
                room.gameObject.SetActive(false);//关闭选择房间
                SendMsg(new MsgBaseObject(2223, preparaInfo0));
                // The map type is set to Map3V3 here whatever roomType was chosen.
                BattleManager.mapType = MapType.Map3V3;
                break;
            // Create accepted: same switch as a join, but it closes the create dialog instead of
            // the join dialog.
            case 2212:
                MsgBaseObject creatInfo = (MsgBaseObject)msg;
                protobuf.Room preparaInfo = (protobuf.Room)creatInfo.data;
                PlayerManager.Instance.currentRoomId = preparaInfo.id;
                prepare.gameObject.SetActive(true);
                creatType.gameObject.SetActive(false);//关闭创建房间
                room.gameObject.SetActive(false);//关闭选择房间
                SendMsg(new MsgBaseObject(2223, preparaInfo));
                BattleManager.mapType = MapType.Map3V3;
                break;
            // Re-requests the same page with the current filter, so the list is refreshed without
            // resetting to page 1.
            case 2229:
                SendMsg(new MsgBaseObject(12005, (int)costType, pageSize, currentPage, PlayerManager.PvpNum));
                break;
        }
    }

    /// <summary>
    /// Waits one frame, then looks up children by path. Each path must match the prefab hierarchy,
    /// or Find returns null and the following GetComponent call throws. The prepare panel's own
    /// load starts as a separate coroutine and is not awaited. The callback runs only after every
    /// listener is wired.
    /// </summary>
    public override IEnumerator SynLoad(Action action = null)
    {
        yield return 0;

        room = transform.Find("Room");
        prepare = transform.Find("Prepare");
        prepareScr = GetComponentInChildren<UIPvpRoomAPrepare>();
        StartCoroutine(prepareScr.SynLoad());

        close = transform.Find("close").GetComponent<Button>();
        //房间类型
        threeType = room.Find("roomTypeGrid/33").GetComponent<Toggle>();
        tenType = room.Find("roomTypeGrid/1010").GetComponent<Toggle>();
        limitlessType = room.Find("roomTypeGrid/limitless").GetComponent<Toggle>();
        //房间显示
        roomMsgs = room.Find("RoomGrid").GetComponentsInChildren<PvpRoomAMsg>();
        //房间钻石类型
        diamo0 = room.Find("chooseTypeGrid/choose0").GetComponent<Toggle>();
        diamo10 = room.Find("chooseTypeGrid/choose10").GetComponent<Toggle>();
        diamo100 = room.Find("chooseTypeGrid/choose100").GetComponent<Toggle>();
        diamo1000 = room.Find("chooseTypeGrid/choose1000").GetComponent<Toggle>();
        diamoAll = room.Find("chooseTypeGrid/chooseAll").GetComponent<Toggle>();
        //创建房间
        creatRoom = room.Find("creatRoom").GetComponent<Button>();
        pageNum = room.Find("PageNum").GetComponent<Text>();
        //创建房类型
        creatType = room.Find("creatType");
        creat0 = creatType.Find("c0").GetComponent<Toggle>();
        creat10 = creatType.Find("c10").GetComponent<Toggle>();
        creat100 = creatType.Find("c100").GetComponent<Toggle>();
        creat1000 = creatType.Find("c1000").GetComponent<Toggle>();
        creatSure = creatType.Find("creat").GetComponent<Button>();
        creatCanel = creatType.Find("canel").GetComponent<Button>();
        creatNeed = creatType.Find("creatNeed").GetComponent<Text>();
        creatName = creatType.Find("InputName").GetComponent<InputField>();
        creatPassword = creatType.Find("InputPassword").GetComponent<InputField>();
        //加入钻石需求
        joinNeed = room.Find("joinNeed");
        joinSure = joinNeed.Find("sure").GetComponent<Button>();
        joinCanel = joinNeed.Find("canel").GetComponent<Button>();
        joinPassword = joinNeed.Find("InputPassword").GetComponent<InputField>();
        costNum = joinNeed.Find("need").GetComponent<Text>();

        // Toggle listeners receive the new state. Each handler acts only on true, so the toggle
        // switched off in a group sends no second request.
        threeType.onValueChanged.AddListener(ThreeType);
        tenType.onValueChanged.AddListener(TenType);
        limitlessType.onValueChanged.AddListener(LimitlessType);

        creatRoom.onClick.AddListener(CreatRoom);

        diamo0.onValueChanged.AddListener(Diamo0);
        diamo10.onValueChanged.AddListener(Diamo10);
        diamo100.onValueChanged.AddListener(Diamo100);
        diamo1000.onValueChanged.AddListener(Diamo1000);
        diamoAll.onValueChanged.AddListener(DiamoAll);

        creat0.onValueChanged.AddListener(Creat0);
        creat10.onValueChanged.AddListener(Creat10);
        creat100.onValueChanged.AddListener(Creat100);
        creat1000.onValueChanged.AddListener(Creat1000);
        creatSure.onClick.AddListener(CreatSure);
        creatCanel.onClick.AddListener(CreatCanel);

        joinSure.onClick.AddListener(JoinSure);
        joinCanel.onClick.AddListener(JoinCanel);

        close.onClick.AddListener(() => { this.Hide(); });
        InitRoomPos();
        if (action != null)
        {
            action();
        }
    }

    /// <summary>
    /// Resets paging and filters each time the panel opens, requests page 1 of nine rooms for all
    /// costs, and hides both dialogs.
    /// </summary>
    public override void Show()
    {
        base.Show();
        enabled = true;
        prepareScr.enabled = true;
        currentPage = 1;
        pageSize = 9;
        roomType = RoomType.Three;
        costType = CostType.All;
        creatCostType = CostType.Cost0;
        SendMsg(new MsgBaseObject(12005, (int)costType, pageSize, currentPage, PlayerManager.PvpNum));
        creatType.gameObject.SetActive(false);
        joinNeed.gameObject.SetActive(false);
    }

    /// <summary>
    /// The prepare panel is disabled together with this one so it stops working while hidden.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        enabled = false;
        prepareScr.enabled = false;
    }

    /// <summary>
    /// The same array is used by OnDestroy to unregister, so the two lists cannot drift apart.
    /// </summary>
    public override void OnAwake()
    {
        msgIds = new ushort[]
        {
            2222,
            2213,
            2214,
            2212,
            2229,
        };
        RegistSelf(this, msgIds);
    }

    private void CreatRoom()
    {
        creatType.gameObject.SetActive(true);
    }

    private void CreatCanel()
    {
        creatType.gameObject.SetActive(false);
    }

    /// <summary>
    /// A room name is required, but the password may be empty. The request sends the selected
    /// roomType and creatCostType, not the list filter.
    /// </summary>
    private void CreatSure()
    {
        if (creatName.text != string.Empty)
        {
            SendMsg(new MsgBaseObject(12004, (int)roomType, creatName.text, creatPassword.text, (int)creatCostType, PlayerManager.PvpNum));
        } else
        {
            UIManager.Instance.ShowText(UIWidth.ShowText, null, "请输入房间名");
        }
    }
    /// <summary>
    /// Each create toggle stores its cost tier and shows the matching diamond amount, e.g. choosing
    /// c100 sets Cost100 and "100".
    /// </summary>
    private void Creat1000(bool arg0)
    {
        if (arg0)
        {
            creatCostType = CostType.Cost1000;
            creatNeed.text = "1000";
        }
    }

    private void Creat100(bool arg0)
    {
        if (arg0)
        {
            creatCostType = CostType.Cost100;
            creatNeed.text = "100";
        }
    }

    private void Creat10(bool arg0)
    {
        if (arg0)
        {
            creatCostType = CostType.Cost10;
            creatNeed.text = "10";
        }
    }

    private void Creat0(bool arg0)
    {
        if (arg0)
        {
            creatCostType = CostType.Cost0;
            creatNeed.text = "0";
        }
    }

    private void JoinCanel()
    {
        joinNeed.gameObject.SetActive(false);
    }

    /// <summary>
    /// The password field is visible only when the 2213 reply flagged a password, so otherwise an
    /// empty string is sent.
    /// </summary>
    private void JoinSure()
    {
        if (joinPassword.gameObject.activeSelf)
            SendMsg(new MsgBaseObject(12006, roomId, joinPassword.text));
        else
            SendMsg(new MsgBaseObject(12006, roomId, string.Empty));
    }

    /// <summary>
    /// Each cost filter resets to page 1, because the page count can differ under a new filter.
    /// </summary>
    private void DiamoAll(bool arg0)
    {
        if (arg0)
        {
            costType = CostType.All;
            currentPage = 1;
            SendMsg(new MsgBaseObject(12005, (int)costType, pageSize, currentPage, PlayerManager.PvpNum));
        }
    }

    private void Diamo1000(bool arg0)
    {
        if (arg0)
        {
            costType = CostType.Cost1000;
            currentPage = 1;
            SendMsg(new MsgBaseObject(12005, (int)costType, pageSize, currentPage, PlayerManager.PvpNum));
        }
    }

    private void Diamo100(bool arg0)
    {
        if (arg0)
        {
            costType = CostType.Cost100;
            currentPage = 1;
            SendMsg(new MsgBaseObject(12005, (int)costType, pageSize, currentPage, PlayerManager.PvpNum));
        }
    }

    private void Diamo10(bool arg0)
    {
        if (arg0)
        {
            costType = CostType.Cost10;
            currentPage = 1;
            SendMsg(new MsgBaseObject(12005, (int)costType, pageSize, currentPage, PlayerManager.PvpNum));
        }
    }

    private void Diamo0(bool arg0)
    {
        if (arg0)
        {
            costType = CostType.Cost0;
            currentPage = 1;
            SendMsg(new MsgBaseObject(12005, (int)costType, pageSize, currentPage, PlayerManager.PvpNum));
        }
    }

    /// <summary>
    /// Room type toggles store roomType and reload page 1. The list request itself still carries
    /// only costType; roomType is used when creating a room.
    /// </summary>
    private void LimitlessType(bool arg0)
    {
        if (arg0)
        {
            roomType = RoomType.Limitless;
            currentPage = 1;
            SendMsg(new MsgBaseObject(12005, (int)costType, pageSize, currentPage, PlayerManager.PvpNum));
        }
    }

    private void TenType(bool arg0)
    {
        if (arg0)
        {
            roomType = RoomType.Ten;
            currentPage = 1;
            SendMsg(new MsgBaseObject(12005, (int)costType, pageSize, currentPage, PlayerManager.PvpNum));
        }
    }

    private void ThreeType(bool arg0)
    {
        if (arg0)
        {
            roomType = RoomType.Three;
            currentPage = 1;
            SendMsg(new MsgBaseObject(12005, (int)costType, pageSize, currentPage, PlayerManager.PvpNum));
        }
    }

    private void InitRoomPos()
    {
        for (int i = 0; i < roomMsgs.Length; i++)
        {
            int index = i;
            roomMsgs[index].InitPos();
        }
    }

    /// <summary>
    /// Hides every slot, then shows the first Count slots, e.g. 4 rooms shows slots 0 to 3 and
    /// leaves 4 to 8 hidden.
    /// </summary>
    private void ShowRoom(System.Collections.Generic.List<protobuf.RoomList> roomlist)
    {
        ClearRoom();
        for (int i = 0; i < roomlist.Count; i++)
        {
            int index = i;
            roomMsgs[index].gameObject.SetActive(true);
            roomMsgs[index].Show(roomlist[index].id, roomlist[index].numa,
                roomlist[index].numb, roomlist[index].rid, roomlist[index].name, roomlist[index].type);
        }
    }

    private void ClearRoom()
    {
        for (int i = 0; i < roomMsgs.Length; i++)
        {
            int index = i;
            roomMsgs[index].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Cost codes 1 to 4 map to 0, 10, 100 and 1000 diamonds. Any other code leaves the previous
    /// text in place.
    /// </summary>
    private void ShowJoinRoom(int costtype, int isPassword)
    {
        joinNeed.gameObject.SetActive(true);
        // A flag of 1 shows the password field; any other value hides it, which JoinSure then
        // reads.
        if (isPassword == 1)
        {
            joinPassword.gameObject.SetActive(true);
        }
        else
        {
            joinPassword.gameObject.SetActive(false);
        }

        if (costtype == 1)
            costNum.text = "0";
        else if (costtype == 2)
            costNum.text = "10";
        else if (costtype == 3)
            costNum.text = "100";
        else if (costtype == 4)
            costNum.text = "1000";
    }

    /// <summary>
    /// Unregistering and unloading assets happen only if OnAwake has already set msgIds.
    /// </summary>
    private void OnDestroy()
    {
        AnimationManager.Instance.ClearAll();
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
            Resources.UnloadUnusedAssets();
        }
    }
}
