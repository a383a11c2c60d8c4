/*
 * Arena panel with a red and a blue join button. A PUBROOM message stores the id of the second
 * room in its list as the current room. Either button then sends JOIN_ROOM with that id and a
 * side, 1 for red and 2 for blue. Listeners and the subscription are set in OnAwake and removed in
 * OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using norlatro;
using protobuf;

public class UIArena : UIBase
{
    Button hong;
    Button lan;


    public override void ProcessEvent(MsgBase msg)
    {
        ushort msgId = msg.msgId;
        switch (msgId)
        {
            case (ushort)MsgManager.PUBROOM:
                {
                    MsgBaseObject msgBase = (MsgBaseObject)msg;
                    List<RoomB> rooms = (List<RoomB>)msgBase.data;
					// rooms[1] is the second entry, so the list needs at least two rooms.
					PlayerManager.Instance.currentRoomId = rooms[1].id;
                }
                break;
        }
    }



    // Use this for initialization
    public override void OnAwake()
    {
        hong = transform.Find("hong").GetComponent<Button>();
        lan = transform.Find("lan").GetComponent<Button>();
        hong.onClick.AddListener(AddRedClick);
        lan.onClick.AddListener(AddBlueClick);
        msgIds = new ushort[]{

            (ushort)MsgManager.PUBROOM
        };
        RegistSelf(this, msgIds);
    }
    private void AddBlueClick()
    {
        SendMsg(new MsgBaseObject((ushort)CBattleField.JOIN_ROOM,PlayerManager.Instance.currentRoomId, 2));
    }

    private void AddRedClick()
    {
        SendMsg(new MsgBaseObject((ushort)CBattleField.JOIN_ROOM, PlayerManager.Instance.currentRoomId, 1));
    }

    void OnDestroy()
    {

        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
        }
        hong.onClick.RemoveAllListeners();
        lan.onClick.RemoveAllListeners();
    }
}
