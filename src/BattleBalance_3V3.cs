/*
 * Fills in the 3V3 result panel from a Server247 result and returns to the town scene when the
 * confirm button is pressed. Show must be called first: it looks up the child widgets, hooks the
 * button, hides all six rank lines, sets the outcome text, writes both scores and then enables one
 * rank line per sorted entry. Sure asks MsgCenter for a scene change, and OnDestroy unhooks the
 * button.
 */
using UnityEngine;
using UnityEngine.UI;
using protobuf;
/// <summary>
/// slg 3V3 战斗结算界面
/// </summary>
public class BattleBalance_3V3 : MonoBehaviour
{
    private Button btn_Queding;
    private Text blue_Score;
    private Text red_Score;
    private Text shengli;
    private Text[] listRank = new Text[6];

    public void Show(Server247 temp)
    {
        // Widgets are looked up by child name on every Show, so this object must contain sure,
        // shengli, BlueScore, redScore and nums/1 to nums/6.
        btn_Queding = transform.Find("sure").GetComponent<Button>();
        shengli = transform.Find("shengli").GetComponent<Text>();
        blue_Score = transform.Find("BlueScore").GetComponent<Text>();
        red_Score = transform.Find("redScore").GetComponent<Text>();
        listRank[0] = transform.Find("nums/1").GetComponent<Text>();
        listRank[1] = transform.Find("nums/2").GetComponent<Text>();
        listRank[2] = transform.Find("nums/3").GetComponent<Text>();
        listRank[3] = transform.Find("nums/4").GetComponent<Text>();
        listRank[4] = transform.Find("nums/5").GetComponent<Text>();
        listRank[5] = transform.Find("nums/6").GetComponent<Text>();

        btn_Queding.onClick.AddListener(Sure);
        CloseRank();

        // team 0 is a draw; for 1 or 2 the text is 胜利 only when the local role's team equals the
        // result team, e.g. result 2 with local team 1 gives 失败.
        if (temp.team == 0)
        {
            shengli.text = "平局";
        }

        if (temp.team == 1)
        {
            if (BattleManager.Instance.roleBase.team == temp.team)
            {
                shengli.text = "胜利";

            }
            else
            {
                shengli.text = "失败";
            }
        }

        if (temp.team == 2)
        {
            if (BattleManager.Instance.roleBase.team == temp.team)
            {
                shengli.text = "胜利";
            }
            else
            {
                shengli.text = "失败";
            }

        }
        blue_Score.text = temp.numb.ToString();
        red_Score.text = temp.numa.ToString();

        ShowRank(temp);

    }

    private void ShowRank(Server247 temp)
    {
        // sorts must hold at most six entries, one per rank slot; slots past sorts.Count stay
        // hidden because CloseRank ran first.
        for (int i = 0; i < temp.sorts.Count; i++)
        {
            listRank[i].enabled = true;
            listRank[i].text = temp.sorts[i].nickname + "      " + temp.sorts[i].val;
        }
    }

    private void CloseRank()
    {
        for (int i = 0; i < listRank.Length; i++)
        {
            listRank[i].enabled = false;
        }
    }

    void Sure()
    {
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgText.SCENECHANGE, "GameTown"));
    }

    void OnDestroy()
    {
        btn_Queding.onClick.RemoveAllListeners();

    }
}
