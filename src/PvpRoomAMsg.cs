/*
 * Displays one PVP room entry. Show stores the room's id, cost type, name and password flag, then
 * updates the cost icon, the two waiting counts and the lock icon. Clicking the room background
 * sends a PkList request carrying the stored id, cost type and password flag. InitPos must run
 * first to find the child widgets and wire that button, and Show must run before a click sends
 * real values.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;



public class PvpRoomAMsg : MonoBehaviour {

    public int roomId;
    public int costType;
    public int isPassword;
    public string roomName;
    Text leftNum;
    Text rightNum;
    Image type10;
    Image type100;
    Image type1000;
    Image isRock;
    Button showRoom;

    public void InitPos()
    {
        leftNum = transform.Find("leftWait").GetComponent<Text>();
        rightNum = transform.Find("rightWait").GetComponent<Text>();
        type10 = transform.Find("10").GetComponent<Image>();
        type100 = transform.Find("100").GetComponent<Image>();
        type1000 = transform.Find("1000").GetComponent<Image>();
        isRock = transform.Find("isRock").GetComponent<Image>();
        showRoom = transform.Find("roomBg").GetComponent<Button>();
        showRoom.onClick.AddListener(ShowRoom);
    }

    void ShowRoom()
    {
       // Sends the values stored by the last Show; roomName is kept on the component but not sent.
       MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgMacro.C2G_PkList,roomId,costType,isPassword));
    }

    public void Show(int id,int left,int right,int cost,string roomname,int ispass)
    {
        roomId = id;
        costType = cost;
        roomName = roomname;
        isPassword = ispass;
        ShowImage(cost);
        ShowText(left, right);
        ShowIsPass(ispass);
    }

    void ShowImage(int cost)
    {
        // Cost 1, 2 and 3 each show exactly one of the three icons, and 0 hides all of them. Any
        // other value changes nothing, so the icons keep whatever the previous Show set.
        switch (cost)
        {
            case 0:
            {
                type10.gameObject.SetActive(false);
                type100.gameObject.SetActive(false);
                type1000.gameObject.SetActive(false);
                break;
            }

            case 1:
            {
                type10.gameObject.SetActive(true);
                type100.gameObject.SetActive(false);
                type1000.gameObject.SetActive(false);
                break;
            }

            case 2:
            {
                type10.gameObject.SetActive(false);
                type100.gameObject.SetActive(true);
                type1000.gameObject.SetActive(false);
                break;
            }

            case 3:
            {
                type10.gameObject.SetActive(false);
                type100.gameObject.SetActive(false);
                type1000.gameObject.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Counts are written as plain numbers, e.g. 3 and 0 become "3" and "0".
    /// </summary>
    void ShowText(int left,int right)
    {
        leftNum.text = left.ToString();
        rightNum.text = right.ToString();
    }

    void ShowIsPass(int ispass)
    {
        // Only zero means no password; any other value shows the lock icon, matching the flag sent
        // on click.
        if (ispass == 0)
        {
            isRock.gameObject.SetActive(false);
        }
        else
        {
            isRock.gameObject.SetActive(true);
        }
    }
}
