/*
 * Shows the survival-mode result screen. StartAccountant takes the server result, the map id and a
 * character object, then sets the win or loss header and sends a MsgCenter message whose label
 * depends on the outcome. StartNum derives the diamond breakdown, and StartGoNum animates each
 * figure counting up, with start times staggered half a second apart. The character is reparented
 * under playerPos, and clicking the background sends two messages, the second naming "GameTown".
 */
using Spine.Unity;
using System;
using UnityEngine;
using UnityEngine.UI;
using protobuf;

public class SurvivalGameWin:UIBase {
    Text pickDiamo, killDiamo, aliveDiamo, allDiamo, noAliveDiamo,kill,damage,hurt,move,cure;
    Transform player;
    Button goBack;
    Image winImage, loseImage;
    Text winNum;
    /// <summary>
    /// Diamonds left after the kill and survival rewards are taken from the total; StartNum sets
    /// it.
    /// </summary>
    int pickdiamo;
    /// <summary>
    /// Stored only on a win, from the result's subteam.
    /// </summary>
    int subteam;
    public override void OnAwake () {
        pickDiamo = transform.Find ("Win/pickDiamo").GetComponent<Text> ();
        killDiamo = transform.Find ("Win/killDiamo").GetComponent<Text> ();
        aliveDiamo = transform.Find ("Win/aliveDiamo").GetComponent<Text> ();
        allDiamo = transform.Find ("Win/allDiamo").GetComponent<Text> ();
        noAliveDiamo = transform.Find ("Win/noaliveDiamo").GetComponent<Text> ();
        kill = transform.Find ("Win/kills").GetComponent<Text> ();
        damage = transform.Find ("Win/damage").GetComponent<Text> ();
        hurt = transform.Find ("Win/hurt").GetComponent<Text> ();
        move = transform.Find ("Win/move").GetComponent<Text> ();
        cure = transform.Find ("Win/cure").GetComponent<Text> ();
        player = transform.Find ("Win/playerPos");
        goBack = transform.Find ("Win/WinBg").GetComponent<Button> ();
        winImage = transform.Find ("Win/winImage").GetComponent<Image> ();
        loseImage = transform.Find ("Win/loseImage").GetComponent<Image> ();
        winNum = transform.Find ("Win/winNum").GetComponent<Text> ();
        goBack.onClick.AddListener (GoBack);
    }

    void GoBack () {
        MsgCenter.Instance.SendToMsg (new MsgBaseObject (24011, "close", 1.5f));
        SendMsg (new MsgBaseObject (20000, "GameTown"));
    }

    public void StartAccountant (Server290 item,int mapid,GameObject go) {
        SkeletonGraphic player = go.transform.Find ("Role").GetComponent<SkeletonGraphic> ();
        SkeletonGraphic wing = go.transform.Find ("wings1").GetComponent<SkeletonGraphic> ();
        GetServerNum (item,mapid);
        SetPlayer (go, player, wing);
    }
    public void GetServerNum (Server290 item,int mapid) {
        int killNum = 0;
        // A non-zero subteam counts as a win. The survival reward is then the number after the
        // first '=' in the map's Reward2, and Reward2 without '=' or with a non-numeric part
        // throws. On a loss the reward stays 0, and the rank shown is GetBattlePlayCount plus one.
        if (item.subteam != 0) {
            PvpRoomcSheet sheetItem = PvpRoomcSheet.Get (mapid);
            string[] dm = sheetItem.Reward2.Split ('=');
            killNum = int.Parse (dm[1]);
            subteam = item.subteam;
            winNum.text = "1";
            winImage.gameObject.SetActive (true);
            loseImage.gameObject.SetActive (false);
            MsgCenter.Instance.SendToMsg (new MsgBaseObject (24011, "survivalwin", 9.0f));
        }
        else {
            MsgCenter.Instance.SendToMsg (new MsgBaseObject (24011, "survivalloss", 4f));
            winNum.text = (BattleManager.Instance.GetBattlePlayCount () + 1).ToString ();
            winImage.gameObject.SetActive (false);
            loseImage.gameObject.SetActive (true);
        }
        // Argument order matters: num1 feeds both the kill diamond base and the kill count,
        // killNum goes in as the survival reward, and num6 is the total.
        StartNum (item.num1, killNum, item.num6, item.num1, item.num2, item.num3, item.num5, item.num4,mapid);
    }
    public void StartNum (int killdiamo, int alivediamo, int alldiamo, int killnum, int damagenum, int hurtnum, int movenum, int curenum,int MapId) {
        // Kill diamonds scale by map id. With MapId 2, killdiamo 10, alivediamo 50 and alldiamo
        // 100, kill is 20 and picked is 100-20-50 = 30. With alivediamo 90 the result is -10, so
        // picked becomes 100-20 = 80, clamped to 0 if still negative, and the survival slot shows
        // 0 with a notice.
        killdiamo = MapId * killdiamo;
        pickdiamo = alldiamo- killdiamo- alivediamo;
        bool allDaimonb = false;
        if (pickdiamo < 0) {
            pickdiamo = alldiamo-killdiamo;
            if(pickdiamo < 0)
                pickdiamo = 0;
            allDaimonb = true;
        }
        
        // Delays step by 0.5 from 0 to 4; the alive slot keeps its 1-second place even when it is
        // replaced by a fixed 0.
        StartGoNum (pickdiamo, pickDiamo, 0);
        StartGoNum (killdiamo, killDiamo, 0.5f);
        if (allDaimonb) {
            aliveDiamo.text = "0";
            noAliveDiamo.text = "玩家异常退出，无存活奖励";
        }else
            StartGoNum (alivediamo, aliveDiamo, 1);
        StartGoNum (alldiamo, allDiamo, 1.5f);
        StartGoNum (killnum, kill, 2);
        StartGoNum (damagenum, damage, 2.5f);
        StartGoNum (hurtnum, hurt, 3);
        StartGoNum (movenum, move, 3.5f);
        StartGoNum (curenum, cure, 4);
    }
    public void SetPlayer (GameObject go, SkeletonGraphic players, SkeletonGraphic wings) {
        // Places the character at the origin of playerPos at 1.5 scale.
        go.transform.SetParent (player);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
    }


    void StartGoNum (int num, Text text,float delay,Action action=null) {
        int baseNum = 0;
        // The step is one hundredth of num, at least 1, so num 250 counts 2, 4, … 250 and num 50
        // counts by 1. Zero is written at once with no timer. A negative num ends on the first
        // tick, since 0 already exceeds it. Each call adds a new SetInterval to the text object.
        int add = num / 100;
        if(num == 0) {
            text.text = num.ToString ();
            return;
        }
        if (add < 1)
            add = 1;
        text.gameObject.AddComponent<SetInterval> ().StartFun (delay, 20, 0.03f, () => {
            // Checks before adding, so the last step can briefly show a value past num when num is
            // not a multiple of the step; the next tick writes num.
            if (baseNum >= num) {
                baseNum = num;
                text.text = baseNum.ToString ();
                if (action != null)
                    action ();
                return;
            }
            baseNum += add;
            
            text.text = baseNum.ToString ();
        });
    }
}
