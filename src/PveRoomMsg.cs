/*
 * Drives one entry in the PVE room list. Show fills it from a room record. Its join button sends a
 * join request at once for an open room. For a locked room it opens a password panel instead, and
 * that panel's sure button sends the request with the typed text. InitPos must run before Show or
 * any click, because it looks up every child widget the other methods use and wires the three
 * buttons.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

public class PveRoomMsg : MonoBehaviour
{
    public int roomId;
    public string roomName;
    public bool isLock;

    Image isLockImg;
    Image[] roleImg;
    Text nameText;
    Button join;
    Button sure;
    Button canel;

    Transform password;
    InputField inputPassword;

    public void InitPos()
    {
        // The true argument also collects images on inactive children, so slots hidden by ClearImg
        // are still found; the length is the number of player slots.
        roleImg = transform.Find("roleGrid").GetComponentsInChildren<Image>(true);
        nameText = transform.Find("roomName").GetComponent<Text>();
        join = transform.Find("jiaru").GetComponent<Button>();
        sure = transform.Find("InputPassWord/sure").GetComponent<Button>();
        canel = transform.Find("InputPassWord/canel").GetComponent<Button>();

        isLockImg = transform.Find("isLock").GetComponent<Image>();
        password = transform.Find("InputPassWord");
        inputPassword = transform.Find("InputPassWord/InputField").GetComponent<InputField>();

        join.onClick.AddListener(Join);
        sure.onClick.AddListener(Sure);
        canel.onClick.AddListener(Canel);
        // The password panel starts hidden and opens only through Join on a locked room.
        password.gameObject.SetActive(false);
    }

    private void Canel()
    {
        password.gameObject.SetActive(false);
    }

    void Sure()
    {
        MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgMacro.C2G_RoomJoin, roomId, inputPassword.text));
        password.gameObject.SetActive(false);
    }

    void Join()
    {
        // A locked room leaves the request to Sure, which sends the typed password in place of the
        // empty string.
        if (isLock)
        {
            password.gameObject.SetActive(true);
            return;
        }
        MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgMacro.C2G_RoomJoin, roomId, string.Empty));
    }

    public void Show(protobuf.RoomList room)
    {
        roomId = room.id;
        roomName = room.name;
        nameText.text = roomName;
        ShowIsRock(room.type);
        // Both counts are summed, e.g. numa 2 and numb 1 light the first three role images.
        int ncount = room.numa + room.numb;
        ShowRoleNum(ncount);
    }

    void ShowIsRock(int rock)
    {
        // Only type 0 is open; any other value marks the room locked.
        if (rock == 0)
        {
            isLock = false;
            isLockImg.gameObject.SetActive(false);
        }
        else
        {
            isLock = true;
            isLockImg.gameObject.SetActive(true);
        }
    }

    void ShowRoleNum(int num)
    {
        ClearImg();
        for (int i = 0; i < num; i++)
        {
            int j = i;
            roleImg[j].gameObject.SetActive(true);
        }
    }

    void ClearImg()
    {
        for (int i = 0;i<roleImg.Length;i++)
        {
            int j = i;
            roleImg[j].gameObject.SetActive(false);
        }
    } 
}
