/*
 * Shows one mine room's slot in a room list and reports clicks on it. InitPos caches the child
 * widgets by path and must run before Show. Show fills in the room number, the two side counts,
 * the one visible type button and the mine sprites from a RoomB. Clicking any of the three type
 * buttons sends message 2284 carrying the room id from the latest Show.
 */
using UnityEngine;
using UnityEngine.UI;
using protobuf;
using DG.Tweening;

/// <summary>
/// 一个房间的信息
/// </summary>
public class MineRoom : MonoBehaviour
{
    /// <summary>
    /// Set by Show and 0 until then; Choose sends whatever value it holds at click time.
    /// </summary>
    private int roomId;
    private Text mark;
    private Button gold;
    private Button diamo;
    private Button jewel;

    /// <summary>
    /// 矿山图片
    /// </summary>
    private Image[] mines;

    private Sprite red;
    private Sprite blue;
    private Sprite grey;

    private Text redman;

    private Text blueman;

    public void InitPos()
    {
        mark = transform.Find("Mark").GetComponent<Text>();
        gold = transform.Find("BgType/Gold").GetComponent<Button>();
        diamo = transform.Find("BgType/Diamo").GetComponent<Button>();
        jewel = transform.Find("BgType/Jewel").GetComponent<Button>();

        mines = transform.Find("battlePic").GetComponentsInChildren<Image>();
        // The starting sprites of the first three mine images serve as the red, blue and grey
        // templates. The prefab therefore needs at least three images under battlePic, in that
        // order.
        red = mines[0].sprite;
        blue = mines[1].sprite;
        grey = mines[2].sprite;

        redman = transform.Find("numGrid/red").GetComponent<Text>();
        blueman = transform.Find("numGrid/blue").GetComponent<Text>();

        gold.onClick.AddListener(Choose);
        diamo.onClick.AddListener(Choose);
        jewel.onClick.AddListener(Choose);
    }

    private void Choose()
    {
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)2284, this.roomId));
        
    }

    public void Show(RoomB room,int num,RoomBType roomType)
    {
        roomId = room.id;
        mark.text = num.ToString();
        // bnum goes to the blue counter and anum to the red one, matching the blue and red sprites
        // used for statuses 2 and 1.
        blueman.text = room.bnum.ToString();
        redman.text = room.anum.ToString();
        ShowBtn(roomType);
        Showsjs(room);
    }

    private void ShowBtn(RoomBType roomType)
    {
        // A type outside these three cases leaves the buttons as an earlier call left them.
        switch (roomType)
        {
            case RoomBType.Gold:
                gold.gameObject.SetActive(true);
                diamo.gameObject.SetActive(false);
                jewel.gameObject.SetActive(false);
                break;
            case RoomBType.Diamo:
                gold.gameObject.SetActive(false);
                diamo.gameObject.SetActive(true);
                jewel.gameObject.SetActive(false);
                break;
            case RoomBType.Jewel:
                gold.gameObject.SetActive(false);
                diamo.gameObject.SetActive(false);
                jewel.gameObject.SetActive(true);
                break;

        }
        
    }

    /// <summary>
    /// 显示房间的详细情况
    /// </summary>
    private void Showsjs(RoomB room)
    {
        // Entry i of sjs paints mines[i]: status 1 is red, 2 is blue and 0 is grey. Any other
        // status keeps the sprite from an earlier Show.
        for (int i = 0; i < room.sjs.Count; i++)
        {
            int temp = i;
            if (room.sjs[temp].status == 0)
            {
                mines[temp].sprite = grey;
            }
            else if (room.sjs[temp].status == 2)
            {
                mines[temp].sprite = blue;
            }
            else if (room.sjs[temp].status == 1)
            {
                mines[temp].sprite = red;
            }
        }
    }
}
