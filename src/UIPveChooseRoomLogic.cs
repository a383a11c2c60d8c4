/*
 * Runs the PVE room window. The player picks a difficulty, pages through the rooms for it, creates
 * or joins a room, and then sees its members with start, ready or leave buttons. Button handlers
 * send requests through SendMsg, and ProcessEvent receives the results and switches between the
 * difficulty, list, create and in-room panels. Every list and create request uses the chapter from
 * PVE_CHAPTER_RESULT plus the chosen RoomDiffType as its room type. SynLoad must finish before
 * Show or any handler, since they all use the widgets it looks up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using protobuf;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

public class UIPveChooseRoomLogic : UIBase
{
    Transform diffPos;
    Transform roomPos;
    Transform chooseRoomPos;
    Transform inRoomPos;
    Transform creatRoomPos;

    Button close;
    Button easy;
    Button normal;
    Button hard;
    Button secret;

    Image roomPic;
    Text roomIntroduce;
    Button up;
    Button down;
    Button singlePlay;
    Button teamPlay;

    Transform roomGrid;
    PveRoomMsg[] pveRooms;
    Text pageNum;
    
    Button gameStart;
    Button leaveRoom;
    Button prepare;
    Transform roleGrid;
    PveRoleMsg[] pveRoles;

    Button creatSure;
    Button leaveCreat;
    InputField inputRoomName;
    InputField inputPassword;
    
    /// <summary>
    /// The chosen difficulty; list, create and leave requests add it to chapter to form the room
    /// type.
    /// </summary>
    private RoomDiffType roomtype;
    int chapter;
    /// <summary>
    /// The page on screen; Show resets it to 1, and afterwards only list results replace it, so Up
    /// and Down step from the last page received.
    /// </summary>
    int currentPage;
    int pageSize;
    /// <summary>
    /// The last room state received; membership updates are compared against its member list before
    /// replacing it.
    /// </summary>
    Room currentRoom;
    public override void ProcessEvent(MsgBase msg)
    {
        switch(msg.msgId)
        {
            case MsgMacro.PVE_CHAPTER_RESULT:
            {
                MsgBaseObject msgbase = (MsgBaseObject)msg;
                // chapter is only stored here and is read by every later room type calculation.
                chapter = (int)msgbase.data;
                break;
            }

            case MsgMacro.PVE_ROOMCHANGE_RESULT:
            {
                MsgBaseObject msgbase = (MsgBaseObject)msg;
                // data holds the page's rooms, data1 that page's number and data2 the page count,
                // shown for example as 2/5.
                List<RoomList> rooms = (List<RoomList>)msgbase.data;
                currentPage = (int)msgbase.data1;
                int totalPage = (int)msgbase.data2;
                
                // Any list result switches from the difficulty panel to the room panel.
                diffPos.gameObject.SetActive(false);
                roomPos.gameObject.SetActive(true);
                pageNum.text = currentPage.ToString() + "/" + totalPage.ToString();
                ShowRoom(rooms);
                break;
            }

            case MsgMacro.PVE_ROOMCREAT_RESULT:
            {
                MsgBaseObject msgbase = (MsgBaseObject) msg;
                Room room = (Room)msgbase.data;
                // The id is kept globally for the leave, start, ready and team change requests
                // that follow.
                PlayerManager.Instance.currentRoomId = room.id;
                creatRoomPos.gameObject.SetActive(false);
                chooseRoomPos.gameObject.SetActive(false);
                inRoomPos.gameObject.SetActive(true);
                ShowRoomRole(room);
                ShowButton(room);
                currentRoom = room;
                BattleManager.mapType  = MapType.MapPve;
                break;
            }
            // Joining follows the same steps as creating: hide the create and list panels, fill
            // the member slots and pick the buttons.
            case MsgMacro.PVE_ROOMJOIN_RESULT:
            {
                MsgBaseObject msgbase = (MsgBaseObject)msg;
                Room room = (Room)msgbase.data;
                PlayerManager.Instance.currentRoomId = room.id;
                creatRoomPos.gameObject.SetActive(false);
                chooseRoomPos.gameObject.SetActive(false);
                inRoomPos.gameObject.SetActive(true);
                ShowRoomRole(room);
                ShowButton(room);
               currentRoom = room;
               BattleManager.mapType  = MapType.MapPve;
               break;
            }

            case MsgMacro.PVE_BUTTON_START:
            {
                MsgBaseObject msgbase = (MsgBaseObject)msg;
                int status = (int)msgbase.data;
                // The start button is shown only to the host, so status changes it only while it
                // is active; 1 enables it, 0 disables it, and other values leave it as is.
                if (gameStart.gameObject.activeSelf && status == 1)
                {
                    gameStart.interactable = true;
                }
                else if (status == 0 && gameStart.gameObject.activeSelf)
                {
                    gameStart.interactable = false;
                }
                break;
            }

            case MsgMacro.PVE_KICKOUT_RESULT:
            {
                chooseRoomPos.gameObject.SetActive(true);
                UIManager.Instance.ShowText(UIWidth.ShowText,null,"你被踢了");
                inRoomPos.gameObject.SetActive(false);
                break;
            }

            case MsgMacro.PVE_LEAVE_RESULT:
            {
                chooseRoomPos.gameObject.SetActive(true);
                // The local roomtype shadows the field; leaving asks again for the same chapter,
                // difficulty and page.
                int roomtype = chapter + (int) this.roomtype;
                SendMsg(new MsgBaseObject(MsgMacro.C2G_RoomChange, roomtype, pageSize, currentPage,PlayerManager.PveNum));
                UIManager.Instance.ShowText(UIWidth.ShowText,null,"离开了房间");
                inRoomPos.gameObject.SetActive(false);
                break;
            }

            case MsgMacro.PVE_ROOMCHANGE_ROLE:
            {
                MsgBaseObject msgbase = (MsgBaseObject)msg;
                Room room = (Room) msgbase.data;
                // The new member list is compared with currentRoom before currentRoom is replaced,
                // so these two steps must stay in this order.
                ShowChangeMsg(room.a,pveRoles,currentRoom.a);
                Debuger.Log("房间人数 =  " + room.a.Count);
                currentRoom = room;
                break;
            }
        }
    }

    public override IEnumerator SynLoad(Action action = null)
    {
        // The coroutine yields once before any lookups, so the rest runs on a later resume and
        // action is called only after everything is wired.
        yield return 0;
        diffPos = transform.Find("chooseDiff");
        roomPos = transform.Find("room");
        chooseRoomPos = roomPos.Find("ChooseRoom");
        inRoomPos = roomPos.Find("InRoom");
        creatRoomPos = roomPos.Find("CreatRoom");
        
        close = transform.Find("Close").GetComponent<Button>();
        easy = diffPos.Find("easy").GetComponent<Button>();
        normal = diffPos.Find("normal").GetComponent<Button>();
        hard = diffPos.Find("hard").GetComponent<Button>();
        secret = diffPos.Find("secret").GetComponent<Button>();
        
        roomPic = roomPos.Find("missionPic").GetComponent<Image>();
        roomIntroduce = roomPos.Find("introduce").GetComponent<Text>();
        up = chooseRoomPos.Find("up").GetComponent<Button>();
        down = chooseRoomPos.Find("down").GetComponent<Button>();
        singlePlay = chooseRoomPos.Find("singlePlay").GetComponent<Button>();
        teamPlay = chooseRoomPos.Find("teamPlay").GetComponent<Button>();
        roomGrid = chooseRoomPos.Find("roomGrid");
        // Without an includeInactive argument only slots active at load are collected, so slots
        // must be active when SynLoad runs.
        pveRooms = roomGrid.GetComponentsInChildren<PveRoomMsg>();
        pageNum = chooseRoomPos.Find("pageNum").GetComponent<Text>();

        gameStart = inRoomPos.Find("start").GetComponent<Button>();
        leaveRoom = inRoomPos.Find("canel").GetComponent<Button>();
        prepare = inRoomPos.Find("prepare").GetComponent<Button>();
        roleGrid = inRoomPos.Find("roleGrid");
        pveRoles = roleGrid.GetComponentsInChildren<PveRoleMsg>();

        creatSure = creatRoomPos.Find("start").GetComponent<Button>();
        leaveCreat = creatRoomPos.Find("canel").GetComponent<Button>();
        inputRoomName = creatRoomPos.Find("SetRoom/InputName").GetComponent<InputField>();
        inputPassword = creatRoomPos.Find("SetRoom/InputPassWord").GetComponent<InputField>();

        close.onClick.AddListener(Hide);
        easy.onClick.AddListener(Easy);
        normal.onClick.AddListener(Normal);
        hard.onClick.AddListener(Hard);
        secret.onClick.AddListener(Secret);
        up.onClick.AddListener(Up);
        down.onClick.AddListener(Down);
        singlePlay.onClick.AddListener(SinglePlay);
        teamPlay.onClick.AddListener(TeamPlay);
        gameStart.onClick.AddListener(GameStart);
        leaveRoom.onClick.AddListener(LeaveRoom);
        prepare.onClick.AddListener(Prepare);
        creatSure.onClick.AddListener(CreatSure);
        leaveCreat.onClick.AddListener(LeaveCreat);
        // The slots are wired once here, not on every Show, so each click has one listener.
        InitRoomPos();
        InitRolePos();

        if (action != null)
        {
            action();
        }
    }

    public override void Show()
    {
        base.Show();
        enabled = true;
        diffPos.gameObject.SetActive(true);
        // Every opening resets paging to four rooms starting at page 1.
        pageSize = 4;
        currentPage = 1;
        // Runs on each Show, so every opening gives slots 1 onward fresh copies of the skeleton
        // data.
        FirstInit();
        creatRoomPos.gameObject.SetActive(false);
        inRoomPos.gameObject.SetActive(false);
        // A join or create hid the room list; it is shown again with the room panel.
        chooseRoomPos.gameObject.SetActive(true);
        roomPos.gameObject.SetActive(false);
    }

    public override void OnAwake()
    {
        // These are the ids ProcessEvent handles; OnDestroy unregisters the same array.
        msgIds = new ushort[] { MsgMacro.PVE_CHAPTER_RESULT,MsgMacro.PVE_ROOMCHANGE_RESULT,MsgMacro.PVE_ROOMCREAT_RESULT,
        MsgMacro.PVE_ROOMJOIN_RESULT,MsgMacro.PVE_BUTTON_START,MsgMacro.PVE_KICKOUT_RESULT,MsgMacro.PVE_LEAVE_RESULT,MsgMacro.PVE_ROOMCHANGE_ROLE};
        RegistSelf(this, msgIds);
    }

    public override void Hide()
    {
        base.Hide();
        enabled = false;
    }

    void LeaveCreat()
    {
        creatRoomPos.gameObject.SetActive(false);
    }

    void CreatSure()
    {
        int roomtype = chapter + (int) this.roomtype;
        // An empty name sends nothing and shows a prompt, while the password may be empty and is
        // sent as typed; the create panel closes in both cases.
        if (inputRoomName.text != string.Empty)
        {
            SendMsg(new MsgBaseObject(MsgMacro.C2G_RoomCreat,roomtype,inputRoomName.text,inputPassword.text,0,PlayerManager.PveNum));
        }
        else
        {
            UIManager.Instance.ShowText(UIWidth.ShowText, null, "请输入房间名");
        }
        
        creatRoomPos.gameObject.SetActive(false);
    }

    void LeaveRoom()
    {
        SendMsg(new MsgBaseObject(MsgMacro.C2G_RoomLeave,PlayerManager.Instance.currentRoomId));
    }

    void GameStart()
    {
        SendMsg(new MsgBaseObject(MsgMacro.C2G_PveRoomStart, PlayerManager.Instance.currentRoomId));
    }

    void Prepare()
    {
        SendMsg(new MsgBaseObject(MsgMacro.C2G_PveRoomPrepare,PlayerManager.Instance.currentRoomId));
    }

    void TeamPlay()
    {
        creatRoomPos.gameObject.SetActive(true);
    }

    void SinglePlay()
    {
        
    }

    void Down()
    {
        int roomtype = chapter + (int) this.roomtype;
        // Down stops at page 1 and asks for currentPage - 1, e.g. page 3 requests 2. currentPage
        // itself changes only when the reply arrives.
        if (currentPage <= 1)
        {
            return;
        }
        SendMsg(new MsgBaseObject(MsgMacro.C2G_RoomChange, roomtype, pageSize, currentPage - 1,PlayerManager.PveNum));
    }

    void Up()
    {
        int roomtype = chapter + (int) this.roomtype;
        SendMsg(new MsgBaseObject(MsgMacro.C2G_RoomChange,roomtype,pageSize,currentPage + 1,PlayerManager.PveNum));
    }

    void Secret()
    {
        // Each difficulty button stores its type first, so paging, create and leave requests reuse
        // it, and then asks for the current page.
        this.roomtype = RoomDiffType.Secret;
        int roomtype = chapter + (int) this.roomtype;
        SendMsg(new MsgBaseObject(MsgMacro.C2G_RoomChange, roomtype, pageSize, currentPage,PlayerManager.PveNum));
    }

    void Hard()
    {
        this.roomtype = RoomDiffType.Diffculty;
        int roomtype = chapter + (int) this.roomtype;
        SendMsg(new MsgBaseObject(MsgMacro.C2G_RoomChange, roomtype, pageSize, currentPage,PlayerManager.PveNum));
    }

    void Normal()
    {
        this.roomtype = RoomDiffType.Normal;
        int roomtype = chapter + (int) this.roomtype;
        SendMsg(new MsgBaseObject(MsgMacro.C2G_RoomChange, roomtype, pageSize, currentPage,PlayerManager.PveNum));
    }

    void Easy()
    {
        this.roomtype = RoomDiffType.Easy;
        int roomtype = chapter + (int) this.roomtype;
        SendMsg(new MsgBaseObject(MsgMacro.C2G_RoomChange, roomtype, pageSize, currentPage,PlayerManager.PveNum));
    }

    void ShowRoom(List<RoomList> rooms)
    {
        ClearRoom();
        // Rooms fill the slots in order; slots past the list length stay hidden by ClearRoom.
        for (int i = 0; i < rooms.Count; i++)
        {
            int j = i;
            pveRooms[j].gameObject.SetActive(true);
            pveRooms[j].Show(rooms[j]);
        }
    }

    void InitRoomPos()
    {
        for (int i = 0; i < pveRooms.Length; i++)
        {
            int j = i;
            pveRooms[j].InitPos();
        }
    }

    void ClearRoom()
    {
        for (int i = 0; i < pveRooms.Length; i++)
        {
            int j = i;
            pveRooms[j].gameObject.SetActive(false);
        }
    }

    void ShowRoomRole(Room room)
    {
        ClearRole();
        for (int i = 0; i < room.a.Count; i++)
        {
            int j = i;
            // IsHost takes the room, not the member, so each slot receives the same flag.
            bool isHost = PlayerManager.Instance.IsHost(room);
            pveRoles[j].gameObject.SetActive(true);
            pveRoles[j].Show(room.a[j],isHost);
        }
    }

    void InitRolePos()
    {
        for (int i = 0; i < pveRoles.Length; i++)
        {
            int j = i;
            pveRoles[j].InitPos();
        }
    }

    void ClearRole()
    {
        for (int i = 0; i < pveRoles.Length; i++)
        {
            int j = i;
            pveRoles[j].gameObject.SetActive(false);
        }
    }

    void ShowButton(Room room)
    {
        // The host gets the start button and everyone else the ready button, never both.
        if (PlayerManager.Instance.IsHost(room))
        {
            gameStart.gameObject.SetActive(true);
            prepare.gameObject.SetActive(false);
        }
        else
        {
            gameStart.gameObject.SetActive(false);
            prepare.gameObject.SetActive(true);
        }
    }

    void ShowChangeMsg(List<RoomStatus> room,PveRoleMsg[] playerA,List<RoomStatus> current)
    {
        // Compares member counts to tell a status change, an arrival or a departure apart, and
        // each branch handles a single changed member.
        if (current.Count == room.Count)
        {
            //房间没变 只是某个角色的状态改变
            int uid = 0;
            // With equal counts, members are compared position by position; uid keeps the last one
            // whose status differs, and 0 means none.
            for (int i = 0; i < room.Count; i++)
            {
                int j = i;
                if (room[j].status != current[j].status)
                {
                    uid = room[j].uid;
                }
            }

            if (uid != 0)
            {
                for (int i = 0; i < playerA.Length; i++)
                {
                    int j = i;
                    if (playerA[j].roleId == uid)
                    {
                    }
                }
            }
        }
        else if(current.Count < room.Count)
        {
            //有进房间的
            int uid = 0;
            RoomStatus rs = null;
            List<int> currentid = new List<int>();
            List<int> newid = new List<int>();
            for (int i = 0;i<current.Count;i++)
            {
                int j = i;
                currentid.Add(current[j].uid);
            }

            for (int i = 0;i<room.Count;i++)
            {
                int j = i;
                newid.Add(room[j].uid);
            }

            // The arrival is the last uid in the new list that is missing from the old one, e.g.
            // old [5,7] and new [5,7,9] gives 9.
            for (int i = 0;i<newid.Count;i++)
            {
                int j = i;
                bool isContain = currentid.Contains(newid[j]);
                if (!isContain)
                {
                    int value = newid[j];
                    uid = value;
                }
            }

            for (int i = 0;i<room.Count;i++)
            {
                int j = i;
                if (room[j].uid == uid)
                {
                    rs = room[j];
                }
            }

            // The arrival goes into the first hidden slot, shown as not host; later slots are left
            // untouched.
            for (int i = 0; i < playerA.Length; i++)
            {
                int j = i;
                bool active = playerA[j].gameObject.activeSelf;
                if (!active)
                {
                    playerA[j].gameObject.SetActive(true);
                    playerA[j].Show(rs, false);
                    break;
                }
            }
        }
        else if(current.Count > room.Count)
        {
            //谁离开房间了
            int uid = 0;
            List<int> currentid = new List<int>();
            List<int> newid = new List<int>();
            for (int i = 0; i < current.Count;i++)
            {
                int j = i;
                currentid.Add(current[j].uid);
            }

            for (int i = 0;i<room.Count;i++)
            {
                int j = i;
                newid.Add(room[j].uid);
            }

            // The leaver is the last old uid missing from the new list, e.g. old [5,7,9] and new
            // [5,9] gives 7, and every slot whose roleId equals it is hidden.
            for (int i = 0;i<currentid.Count;i++)
            {
                int j = i;
                bool isContain = newid.Contains(currentid[j]);
                if (!isContain)
                {
                    int value = currentid[j];
                    uid = value;
                }
            }

            for (int i = 0;i<playerA.Length;i++)
            {
                int j = i;
                if (playerA[j].roleId == uid)
                {
                    playerA[j].gameObject.SetActive(false);
                }
            }
        }
    }

    void FirstInit()
    {
        // The first SkeletonGraphic under roleGrid is the source whose data asset is copied for
        // the other slots.
        SkeletonGraphic origin = roleGrid.GetComponentInChildren<SkeletonGraphic>(true);
        // Slot 0 keeps the original asset and each later slot gets its own copy, so per-slot
        // weapon and skin changes do not affect one another.
        // The slots are searched inactive too: Show hides the room view before a reopening.
        for (int i = 1;i<pveRoles.Length;i++)
        {
            int j = i;
            Spine.Unity.SkeletonDataAsset newData =
            GameObject.Instantiate(origin.skeletonDataAsset) as Spine.Unity.SkeletonDataAsset;
            pveRoles[j].GetComponentInChildren<SkeletonGraphic>(true).skeletonDataAsset = newData;
        }
    }

    private void OnDestroy()
    {
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
            // Unloading runs only when the ids were registered in OnAwake, after this window stops
            // listening for results.
            Resources.UnloadUnusedAssets();
        }
    }
}
