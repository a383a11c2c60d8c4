/*
 * Runs the mine room picker: three toggles choose gold, diamond or jewel rooms, a grid of MineRoom
 * slots shows them, and a confirmation panel sends the join request. SynLoad caches the widgets,
 * wires the handlers, selects the gold tab and initializes every slot. Message 2283 delivers the
 * full room list, which is split by bid and drawn for the current tab. Message 2284, sent by a
 * slot click, stores the room id and opens the confirmation. The join buttons then send 12052 with
 * that id and a side of 1 or 2.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using protobuf;
using Google.ProtocolBuffers.Serialization.Protobuf;
using com.mylib.framework;
using System;

public class UIChooseMineLogic : UIBase
{
    private Toggle goldType;
    private Toggle diamoType;
    private Toggle jewelType;
    private Button close;

    private MineRoom[] roomGrid;

    private List<RoomB> goldRoom = new List<RoomB>();
    private List<RoomB> diamoRoom = new List<RoomB>();
    private List<RoomB> jewelRoom = new List<RoomB>();

    private RoomBType roomBType;

    private Transform chooseSure;
    private Transform showWait;
    private int roomId;
    private Button joinRed;
    private Button joinBlue;
    private Button joinAuto;
    private Button joinCanel;

    override public IEnumerator SynLoad(Action action = null)
    {
        // Waits one frame before looking up the children.
        yield return 0;
        goldType = transform.Find("LeftButton/Gold").GetComponent<Toggle>();
        diamoType = transform.Find("LeftButton/Diamo").GetComponent<Toggle>();
        jewelType = transform.Find("LeftButton/Jewel").GetComponent<Toggle>();
        close = transform.Find("close").GetComponent<Button>();

        roomGrid = transform.Find("RoomGrid").GetComponentsInChildren<MineRoom>();

        chooseSure = transform.Find("ChooseJoin");
        joinRed = transform.Find("ChooseJoin/JoinRed").GetComponent<Button>();
        joinBlue = transform.Find("ChooseJoin/JoinBlue").GetComponent<Button>();
        joinAuto = transform.Find("ChooseJoin/JoinAuto").GetComponent<Button>();
        joinCanel = transform.Find("ChooseJoin/Canel").GetComponent<Button>();
        showWait = transform.Find("Wait");

        goldType.onValueChanged.AddListener(GoodType);
        diamoType.onValueChanged.AddListener(DiamoType);
        jewelType.onValueChanged.AddListener(JewelType);

        joinRed.onClick.AddListener(JoinRed);
        joinBlue.onClick.AddListener(JoinBlue);
        joinAuto.onClick.AddListener(JoinAuto);
        joinCanel.onClick.AddListener(JoinCanel);

        // Gold is the starting tab, so a room list that arrives before any toggle changes is drawn
        // as gold rooms.
        roomBType = RoomBType.Gold;

        showWait.gameObject.SetActive(false);
        // The confirmation panel stays hidden until a 2284 message, so the join buttons can only
        // be reached after roomId has been set.
        chooseSure.gameObject.SetActive(false);


        // Each slot must run InitPos before ShowDetal calls its Show.
        InitRoomGridPos();

        close.onClick.AddListener(() => { this.Hide(); });
        if (action != null)
            action();
    }
    public override void Show()
    {
        base.Show();
        this.enabled = true;
    }
    public override void Hide()
    {
        base.Hide();
        this.enabled = false;
    }
    #region 定义协议的函数
    public override void OnAwake()
    {
        // Both ids are kept in msgIds so that OnDestroy can unregister the same set.
        msgIds = new ushort[] { 2283, 2284 };

        RegistSelf(this, msgIds);
    }
    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            case 2283:
                MsgBaseObject msg1 = msg as MsgBaseObject;
                // The new list replaces any earlier one and is redrawn for whichever tab is
                // current.
                InitRoomType(msg1.data as List<RoomB>);
                ShowDetal();
                break;

            case 2284:
                MsgBaseObject msg2 = msg as MsgBaseObject;
                // data holds the int room id that MineRoom.Choose packed into the message.
                roomId = (int)msg2.data;
                chooseSure.gameObject.SetActive(true);
                PlayerManager.Instance.currentRoomId = roomId;
                Debuger.Log("房间ID是 = " + roomId);
                break;
                #endregion
        }
    }

    #region  按钮的功能
    void JoinCanel()
    {
        chooseSure.gameObject.SetActive(false);
    }

    void JoinAuto()
    {
        // The int overload of Random.Range excludes the upper bound, so this picks 1 (red) or 2
        // (blue) with equal odds.
        int mineTye = UnityEngine.Random.Range(1, 3);
        SendMsg(new MsgBaseObject((ushort)12052, roomId, mineTye));
    }
    void JoinBlue()
    {
        SendMsg(new MsgBaseObject((ushort)12052, roomId, 2));
    }

    void JoinRed()
    {
        SendMsg(new MsgBaseObject((ushort)12052, roomId, 1));
    }

    void JewelType(bool arg0)
    {
        // Only turning a toggle on switches the tab; turning it off does nothing.
        if (arg0)
        {
            roomBType = RoomBType.Jewel;
            ShowDetal();
        }
    }

    void DiamoType(bool arg0)
    {
        if (arg0)
        {
            roomBType = RoomBType.Diamo;
            ShowDetal();
        }
    }

    void GoodType(bool arg0)
    {
        if (arg0)
        {
            roomBType = RoomBType.Gold;
            ShowDetal();
        }
    }
    #endregion
    /// <summary>
    /// 初始化不同房间下的位置
    /// </summary>
    private void InitRoomGridPos()
    {
        for (int i = 0; i < roomGrid.Length; i++)
        {
            int temp = i;
            roomGrid[temp].InitPos();
        }
    }

    /// <summary>
    /// 初始化分类信息
    /// </summary>

    private void InitRoomType(List<RoomB> allRoom)
    {
        goldRoom.Clear();
        diamoRoom.Clear();
        jewelRoom.Clear();
        for (int i = 0; i < allRoom.Count; i++)
        {
            int temp = i;
            // A bid of 1, 2 or 3 maps to gold, diamond or jewel; rooms with any other bid are
            // dropped.
            if (allRoom[temp].bid == 1)
            {
                goldRoom.Add(allRoom[temp]);
            }
            else if (allRoom[temp].bid == 2)
            {
                diamoRoom.Add(allRoom[temp]);
            }
            else if (allRoom[temp].bid == 3)
            {
                jewelRoom.Add(allRoom[temp]);
            }
        }
    }

    /// <summary>
    /// 不同情况下显示房间的信息
    /// </summary>
    private void ShowDetal()
    {
        // Hiding every slot first clears the rooms of the previous tab, and only the slots for the
        // new list are shown again. For example, with 12 slots and 5 diamond rooms, slots 0 to 4
        // are filled and slots 5 to 11 stay hidden.
        RoomGridClear();
        switch (roomBType)
        {
            case RoomBType.Gold:
                // Rooms beyond the slots in roomGrid are not shown. The index is shown as the room
                // number, so the first room reads 0.
                for (int i = 0; i < goldRoom.Count && i < roomGrid.Length; i++)
                {
                    int temp = i;
                    roomGrid[temp].gameObject.SetActive(true);
                    roomGrid[temp].Show(goldRoom[temp], temp, roomBType);
                }
                break;
            case RoomBType.Diamo:
                for (int i = 0; i < diamoRoom.Count && i < roomGrid.Length; i++)
                {
                    int temp = i;
                    roomGrid[temp].gameObject.SetActive(true);
                    roomGrid[temp].Show(diamoRoom[temp], temp, roomBType);
                }
                break;
            case RoomBType.Jewel:
                for (int i = 0; i < jewelRoom.Count && i < roomGrid.Length; i++)
                {
                    int temp = i;
                    roomGrid[temp].gameObject.SetActive(true);
                    roomGrid[temp].Show(jewelRoom[temp], temp, roomBType);
                }
                break;
        }
    }
    /// <summary>
    /// 还原房间的位置
    /// </summary>
    private void RoomGridClear()
    {
        for (int i = 0; i < roomGrid.Length; i++)
        {
            int temp = i;
            roomGrid[temp].gameObject.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        // msgIds is set in OnAwake. When it is null nothing was registered, so neither the
        // unregistering nor the asset unload runs.
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
            Resources.UnloadUnusedAssets();
        }
    }
}
