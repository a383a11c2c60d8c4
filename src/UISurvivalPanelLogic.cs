/*
 * Runs the lobby for a survival mode. On the ChooseRoom view the player picks one of four room
 * sizes, and the panel sends 12022. When message 2220 delivers a Room, the RoomMsg view shows
 * shadow slots and the room's players in a fixed array of SurvivalPlayerMsg slots. The first Room
 * is drawn in full by ShowPlayer; later ones are compared with currentRoom by ChangePlayer, so
 * only the player who joined or left is updated. Wings come from the item worn at pos 6, mapped by
 * gid to copies of nine template skeletons. Chat goes out as 12010 and comes back as 2253, message
 * 2221 starts a countdown widget, and 2226 clears and hides the panel. SynLoad must finish before
 * Show or any message, since they use the fields it resolves.
 */
using com.protocol;
using System;
using System.Collections;
using System.Collections.Generic;
using UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using protobuf;
using Spine.Unity;
public class UISurvivalPanelLogic : UIBase
{
    /// <summary>
    /// Parent of the room view; Show hides it and message 2220 shows it.
    /// </summary>
    Transform roomMsg;
    Button goBack;
    Button sendChat;
    InputField inputChat;
    SkeletonGraphic player;
    Transform singlePlayer;
    SurvivalPlayerMsg[] players;
    Image[] shadows;

    Transform textCamera;
    Transform picPos;
    /// <summary>
    /// The last Room that was drawn. Null means the next 2220 draws every player from scratch
    /// instead of comparing against an earlier room.
    /// </summary>
    Room currentRoom;

    //select Room
    Transform chooseRoom;
    Button goBackPanel;
    Button room1;
    Button room2;
    Button room3;
    Button room4;

    SkeletonGraphic wings1;
    SkeletonGraphic wings2;
    SkeletonGraphic wings3;
    SkeletonGraphic wings4;
    SkeletonGraphic wings5;
    SkeletonGraphic wings6;
    SkeletonGraphic wings7;
    SkeletonGraphic wings8;
    SkeletonGraphic wings9;

    /// <summary>
    /// Set by the room buttons before the request is sent, and read by ShowShadow when the 2220
    /// reply arrives.
    /// </summary>
    SurvivalRoom roomType;

    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            case 2220:
                MsgBaseObject msg1 = (MsgBaseObject)msg;
                Room room = (Room)msg1.data;
                // Switches from the choose view to the room view before drawing, so the player
                // slots are visible.
                roomMsg.gameObject.SetActive(true);
                chooseRoom.gameObject.SetActive(false);
                singlePlayer.gameObject.SetActive(true);
                ShowShadow();
                GetPlayer( room );
                // The stored id is what GoBack and Send use to address this room.
                PlayerManager.Instance.currentRoomId = room.id;
                break;
            case 2253:
                MsgBaseObject msg2 = (MsgBaseObject)msg;
                string chat = (string)msg2.data;
                string str = (string)msg2.data1;
                int roleid = (int)msg2.data2;
                // The sender id is in data2 and the text in data1.
                ShowChatMsg(roleid,str);
                break;
            case 2221:
                MsgBaseObject msg3 = (MsgBaseObject)msg;
                Action goAction = msg3.action1;
                // The countdown widget is parented under this panel at its origin with unit scale,
                // then given a position and the callback carried by the message.
                GameObject battleStart = UIManager.Instance.ShowWidth(UIWidth.BattleStartNum);
                battleStart.transform.SetParent(transform);
                battleStart.transform.localPosition = Vector3.zero;
                battleStart.transform.localScale = Vector3.one;
                battleStart.transform.GetComponent<BattleStartMone>().Init(new Vector3(771, -434), goAction);
                // Leaving is blocked during the countdown; only Show enables the button again.
                goBack.interactable = false;
                break;
            // Clearing currentRoom makes a later 2220 redraw through ShowPlayer rather than
            // ChangePlayer.
            case 2226:
                ClearPlayer();
                currentRoom = null;
                roomMsg.gameObject.SetActive(false);
                chooseRoom.gameObject.SetActive(false);
                Hide();
                break;
        }
    }

    public override IEnumerator SynLoad(Action action = null)
    {
        yield return 0;
        roomMsg = transform.Find("RoomMsg");
        // GameObject.Find searches the whole scene, so an object named TextCamera must exist when
        // this runs.
        textCamera = GameObject.Find("TextCamera").transform;
        picPos = transform.Find("RoomMsg/ReadyPos");
        goBack = transform.Find("RoomMsg/btnGrid/canel").GetComponent<Button>();
        sendChat = transform.Find("RoomMsg/Chat/send").GetComponent<Button>();
        inputChat = transform.Find("RoomMsg/Chat/InputField").GetComponent<InputField>();
        player = transform.Find("RoomMsg/playerGrid/playerMsg/player").GetComponent<SkeletonGraphic>();
        singlePlayer = transform.Find("RoomMsg/playerGrid");
        // Slot order follows the hierarchy under playerGrid, and ShowPlayer fills slots in that
        // order.
        players = transform.Find("RoomMsg/playerGrid").GetComponentsInChildren<SurvivalPlayerMsg>();
        // ShowShadow indexes up to 99 for the largest room, so this grid needs at least 100
        // Images.
        shadows = transform.Find("RoomMsg/shadowGrid").GetComponentsInChildren<Image>();

        chooseRoom = transform.Find("ChooseRoom");
        goBackPanel = transform.Find("ChooseRoom/goBack").GetComponent<Button>();
        room1 = transform.Find("ChooseRoom/roomGrid/room1").GetComponent<Button>();
        room2 = transform.Find("ChooseRoom/roomGrid/room2").GetComponent<Button>();
        room3 = transform.Find("ChooseRoom/roomGrid/room3").GetComponent<Button>();
        room4 = transform.Find("ChooseRoom/roomGrid/room4").GetComponent<Button>();
        wings1 = transform.Find("wings1").GetComponent<SkeletonGraphic>();
        wings2 = transform.Find("wings2").GetComponent<SkeletonGraphic>();
        wings3 = transform.Find("wings3").GetComponent<SkeletonGraphic>();
        wings4 = transform.Find("wings4").GetComponent<SkeletonGraphic>();
        wings5 = transform.Find("wings5").GetComponent<SkeletonGraphic>();
        wings6 = transform.Find("wings6").GetComponent<SkeletonGraphic>();
        wings7 = transform.Find("wings7").GetComponent<SkeletonGraphic>();

        wings8 = transform.Find("wings8").GetComponent<SkeletonGraphic>();
        wings9 = transform.Find("wings9").GetComponent<SkeletonGraphic>();

        // Each slot is set up once here, before any listener can trigger a room draw.
        FirstInit();
        goBack.onClick.AddListener( GoBack );
        goBackPanel.onClick.AddListener(GoBackPanel);
        room1.onClick.AddListener( Room1 );
        room2.onClick.AddListener( Room2 );
        room3.onClick.AddListener( Room3 );
        room4.onClick.AddListener( Room4 );
        sendChat.onClick.AddListener( Send );
        if (action != null)
            action();
    }

    void ClearShadow()
    {
        for ( int i = 0; i < shadows.Length; i++ )
        {
            shadows[i].gameObject.SetActive( false );
        }
    }

    /// <summary>
    /// Room20, for example, hides all shadows and then activates shadows 0 to 19. An unmatched
    /// roomType leaves the shadows as they were.
    /// </summary>
    void ShowShadow()
    {
        switch (roomType)
        {
            case SurvivalRoom.Room10:
                ClearShadow();
                for (int i = 0; i < 10; i++) { shadows[i].gameObject.SetActive(true); }
                break;
            case SurvivalRoom.Room20:
                ClearShadow();
                for (int i = 0; i < 20; i++) { shadows[i].gameObject.SetActive(true); }
                break;
            case SurvivalRoom.Room50:
                ClearShadow();
                for (int i = 0; i < 50; i++) { shadows[i].gameObject.SetActive(true); }
                break;
            case SurvivalRoom.Room100:
                ClearShadow();
                for (int i = 0; i < 100; i++) { shadows[i].gameObject.SetActive(true); }
                break;
            default:
                break;
        }
        
    }

    /// <summary>
    /// Room1 to Room4 map to sizes 10, 20, 50 and 100. Each button records the size for ShowShadow
    /// and sends 12022 with 1 and the button number.
    /// </summary>
    void Room4() {
        roomType = SurvivalRoom.Room100;
        SendMsg(new MsgBaseObject(12022,1, 4));
    }
    void Room3() {
        roomType = SurvivalRoom.Room50;
        SendMsg(new MsgBaseObject(12022,1,3));
    }
    void Room2() {
        roomType = SurvivalRoom.Room20;
        SendMsg(new MsgBaseObject(12022,1,2));
    }
    void Room1() {
        roomType = SurvivalRoom.Room10;
        SendMsg(new MsgBaseObject(12022,1,1));
    }
    /// <summary>
    /// Unlike GoBackPanel, this does not hide the panel; it only sends the leave request for
    /// currentRoomId along with the 24011 message.
    /// </summary>
    void GoBack()
    {
        MsgCenter.Instance.SendToMsg( new MsgBaseObject( 24011, "close", 1f ) );
        SendMsg( new MsgBaseObject( 12008, PlayerManager.Instance.currentRoomId ) );
    }

    void GoBackPanel()
    {
        MsgCenter.Instance.SendToMsg(new MsgBaseObject(24011, "close", 1f));
        Hide();
    }

    /// <summary>
    /// Each opening starts on the choose view with every slot cleared and goBack enabled again
    /// after a countdown disabled it.
    /// </summary>
    public override void Show()
    {
        base.Show();
        enabled = true;
        ClearPlayer();
        goBack.interactable = true;
        roomMsg.gameObject.SetActive(false);
        chooseRoom.gameObject.SetActive(true);
    }
    public override void OnAwake()
    {
        msgIds = new ushort[] { 2220, 2253, 2221, 2226 };
        RegistSelf( this, msgIds );
    }

    /// <summary>
    /// Clearing currentRoom here means reopening the panel never compares against a stale room.
    /// </summary>
    public override void Hide()
    {
        ClearPlayer();
        base.Hide();
        enabled = false;
        currentRoom = null;
    }

    public void ClearPlayer()
    {
        for ( int i = 0; i < players.Length; i++ )
        {
            int j = i;
            players[j].Clear();
        }
    }

    /// <summary>
    /// Every slot gets the text camera and ready position. Slots after the first also get their own
    /// Instantiate copy of the template player's skeleton data, while slot 0 keeps the template
    /// itself.
    /// </summary>
    void FirstInit()
    {
        SkeletonDataAsset asset = player.skeletonDataAsset;
        for ( int i = 0; i < players.Length; i++ )
        {
            int j = i;
            players[j].InitPos( textCamera, picPos );
            if ( j >= 1 )
            {
                SkeletonDataAsset obj = Instantiate( asset );
                players[j].SetData( obj );
            }
        }
    }

    /// <summary>
    /// The first item with pos 6 decides the wings. Without one, or with an unmapped gid, null is
    /// passed to the slot's Show.
    /// </summary>
    SkeletonDataAsset ShowWings(List<protobuf.Item> items)
    {
        for ( int i = 0; i < items.Count; i++ )
        {
            if ( items[i].pos == 6 )
            {
                return GetWings(items[i].gid);
            }
        }
        return null;
    }

    /// <summary>
    /// The mapping does not follow numeric order: 1601 goes to wings5, 1602 to wings4, 1651 to 1653
    /// to wings6 to wings8, 1701 to 1703 to wings3 down to wings1, and 1704 to wings9. Each match
    /// returns a fresh Instantiate copy, so slots never share one asset instance.
    /// </summary>
    SkeletonDataAsset GetWings( int id )
    {
        if ( id == 1601 )
        {
            SkeletonDataAsset obj= Instantiate( wings5.skeletonDataAsset );
            return obj;
        }
        if ( id == 1602 )
        {
            SkeletonDataAsset obj = Instantiate(wings4.skeletonDataAsset);
            return obj;
        }
        if ( id == 1651 )
        {
            SkeletonDataAsset obj = Instantiate(wings6.skeletonDataAsset);
            return obj;
        }
        if ( id == 1652 )
        {
            SkeletonDataAsset obj = Instantiate(wings7.skeletonDataAsset);
            return obj;
        }
        if ( id == 1653 )
        {
            SkeletonDataAsset obj = Instantiate(wings8.skeletonDataAsset);
            return obj;
        }
        if ( id == 1701 )
        {
            SkeletonDataAsset obj = Instantiate(wings3.skeletonDataAsset);
            return obj;
        }
        if ( id == 1702 )
        {
            SkeletonDataAsset obj = Instantiate(wings2.skeletonDataAsset);
            return obj;
        }
        if ( id == 1703 )
        {
            SkeletonDataAsset obj = Instantiate(wings1.skeletonDataAsset);
            return obj;
        }
        if ( id == 1704 )
        {
            SkeletonDataAsset obj = Instantiate(wings9.skeletonDataAsset);
            return obj;
        }
        return null;
    }

    void GetPlayer( Room room )
    {
        if ( currentRoom == null )
        {
            ShowPlayer( room );
        }
        else
        {
            ChangePlayer( room, currentRoom );
        }
    }

    /// <summary>
    /// Slot j shows room.a[j]; room.a.Count must not be larger than players.Length.
    /// </summary>
    void ShowPlayer( Room room )
    {
        for ( int i = 0; i < room.a.Count; i++ )
        {
            int j = i;
            players[j].Show( room.a[j], ShowWings( room.a[j].items) );
        }
        currentRoom = room;
    }

    /// <summary>
    /// The branch is chosen by comparing player counts between the stored room and the new one: a
    /// larger count means a player joined, and a smaller count means a player left.
    /// </summary>
    void ChangePlayer( Room room,Room currenttRoom )
    {
        if (currenttRoom.a.Count == room.a.Count)
        {
            int roleid = 0;
            int status = 3;
            for (int i = 0; i < room.a.Count; i++)
            {
                int j = i;
                if (room.a[j].status != currenttRoom.a[j].status)
                {
                    roleid = room.a[j].uid;
                    status = room.a[j].status;
                }
            }
            if (roleid != 0)
            {
                for (int i = 0; i < players.Length; i++)
                {
                    int j = i;
                    if (players[j].id == roleid)
                    {
                    }
                }
            }
        }
        else if (currenttRoom.a.Count < room.a.Count)
        {
            // Collects the uids of both rooms and keeps the last new uid missing from the old
            // list. For example, old [5,8] and new [5,8,11] give roleid 11. If several uids are
            // new, only the last one found is drawn.
            int roleid = 0;
            RoomStatus statuss = null;
            List<int> ids = new List<int>();
            List<int> ids1 = new List<int>();
            for (int i = 0; i < currenttRoom.a.Count; i++)
            {
                int j = i;
                ids.Add(currenttRoom.a[j].uid);
            }
            for (int i = 0; i < room.a.Count; i++)
            {
                int j = i;
                ids1.Add(room.a[j].uid);
            }
            for (int i = 0; i < ids1.Count; i++)
            {
                int j = i;
                bool b = ids.Contains(ids1[j]);
                if (!b)
                {
                    int a = ids1[j];
                    roleid = a;
                }
            }
            for (int i = 0; i < room.a.Count; i++)
            {
                int j = i;
                if (room.a[j].uid == roleid)
                {
                    statuss = room.a[j];
                }
            }
            // The newcomer goes into the first slot whose GameObject is inactive, and the search
            // stops there.
            for ( int i = 0; i < players.Length; i++ )
            {
                int j = i;
                bool b = players[j].gameObject.activeSelf;
                if ( !b )
                {
                    players[j].Show( statuss , ShowWings( statuss.items ));
                    break;
                }
            }
        }
        else if ( currenttRoom.a.Count > room.a.Count )
        {
            // The reverse case: old [5,8,11] and new [5,11] give roleid 8, and every slot whose id
            // is 8 is cleared.
            int roleid = 0;
            List<int> ids = new List<int>();
            List<int> ids1 = new List<int>();
            for ( int i = 0; i < currenttRoom.a.Count; i++ )
            {
                int j = i;
                ids.Add( currenttRoom.a[j].uid );
            }
            for ( int i = 0; i < room.a.Count; i++ )
            {
                int j = i;
                ids1.Add( room.a[j].uid );
            }
            for ( int i = 0; i < ids.Count; i++ )
            {
                int j = i;
                bool b = ids1.Contains( ids[j] );
                if ( !b )
                {
                    int a = ids[j];
                    roleid = a;
                }
            }
            for ( int i = 0; i < players.Length; i++ )
            {
                int j = i;
                if ( players[j].id == roleid )
                {
                    players[j].Clear();
                }
            }
        }
        // This runs in every branch, so the next comparison is made against this room.
        currentRoom = room;
    }

    /// <summary>
    /// Update runs only while enabled, which Show and Hide toggle. Return sends any typed text and
    /// then refocuses the field so typing can continue.
    /// </summary>
    void Update()
    {
        if ( Input.GetKeyDown( KeyCode.Return ) )
        {
            Send();
        }
        if ( Input.GetKeyDown( KeyCode.Return ) )
        {
            inputChat.ActivateInputField();
        }
    }

    /// <summary>
    /// Empty text sends nothing; after sending, the field is emptied so Return does not send the
    /// same line twice.
    /// </summary>
    void Send()
    {
        if ( inputChat.text != string.Empty )
        {
            SendMsg( new MsgBaseObject( 12010, PlayerManager.Instance.currentRoomId, inputChat.text ) );
            inputChat.text = string.Empty;
        }
    }

    /// <summary>
    /// The text appears on each slot whose id matches the sender; with no match it is dropped.
    /// </summary>
    void ShowChatMsg(int roleid,string chatmsg)
    {
        for ( int i = 0; i < players.Length; i++ )
        {
            int j = i;
            if ( players[j].id == roleid )
            {
                players[j].ShowChat( chatmsg );
            }
        }
    }
}
