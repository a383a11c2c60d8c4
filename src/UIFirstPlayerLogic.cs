/*
 * Runs the step-by-step first-play guide overlay. A shared step number,
 * Battle_NewPlayerLogic.processId, selects a FirstPlayerSheet row whose values place the circular
 * mask, the arrow, the text panel and kuang. A CommandShowFristLogic message sets the step. A
 * CommandFirstPlayerNextLogic message or a click on the mask moves it on by incrementing processId
 * and calling SetFirstPlayID. SetFirstPlayID applies the row, calling JudgeOtherClick for the text
 * and model messages and then SetTextImageSize for the layout. It also saves progress for early
 * steps, and any id past 24 ends the guide.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class UIFirstPlayerLogic : UIBase
{
    /// <summary>
    /// maskButton and mask are two components on the same Mask child: the CircleImage draws the
    /// cut-out and the Button advances the guide when the current step allows clicks.
    /// </summary>
    Button maskButton;
    CircleImage mask;
    Transform intrTran;
    Transform arrow;
    Transform kuang;
    Image textImage;
    Text intrText;
    public UIFirstPlayerLogic()
    {

    }
    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            case (ushort)MsgQueueId.CommandShowFristLogic:
                {
                    // The payload is a boxed int step number; any other payload type makes this
                    // cast throw.
                    MsgBaseObject msgbase = (MsgBaseObject)msg;
                    int id = (int)msgbase.data;
                    Battle_NewPlayerLogic.processId = id;
                    SetFirstPlayID(id);
                    break;
                }

            case (ushort)MsgQueueId.CommandFirstPlayerNextLogic:
                {
                    // Step 19 advances after a one-second delay through a SetInterval component
                    // added to this object; every other step advances at once. Either way
                    // processId is incremented and the new row drawn, e.g. 19 becomes 20 one
                    // second later.
                    if (Battle_NewPlayerLogic.processId == 19)
                    {
                        gameObject.AddComponent<SetInterval>().StartFun(1f, () =>
                        {
                            Battle_NewPlayerLogic.processId++;
                            Debuger.Log("当前ID = " + Battle_NewPlayerLogic.processId);
                            SetFirstPlayID(Battle_NewPlayerLogic.processId);
                        });
                    }
                    else
                    {
                        Battle_NewPlayerLogic.processId++;
                        Debuger.Log("当前ID = " + Battle_NewPlayerLogic.processId);
                        SetFirstPlayID(Battle_NewPlayerLogic.processId);
                    }
                    break;

                }
        }
    }
    public override void OnAwake()
    {
        maskButton = transform.Find("Mask").GetComponent<Button>();
        mask = transform.Find("Mask").GetComponent<CircleImage>();
        intrTran = transform.Find("Intr");
        arrow = transform.Find("arrowTran");
        textImage = transform.Find("Intr/TextImage").GetComponent<Image>();
        intrText = transform.Find("Intr/TextImage/Text").GetComponent<Text>();
        kuang = transform.Find("kuang");
        maskButton.onClick.AddListener(MaskButton);
        // msgIds is kept in the field so OnDestroy can unregister the same two ids.
        msgIds = new ushort[] { (ushort)MsgQueueId.CommandShowFristLogic, (ushort)MsgQueueId.CommandFirstPlayerNextLogic };
        RegistSelf(this, msgIds);
    }
    void MaskButton()
    {
        // Step 10 leaves this screen: it selects the new-player map and asks for the NewBattle
        // screen to open, returning without advancing processId.
        if (Battle_NewPlayerLogic.processId == 10)
        {
            BattleManager.mapType = MapType.MapNewPlayer;
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)CreateOpenType.NewBattle, "NewBattle"));
            return;
        }
        else if (Battle_NewPlayerLogic.processId == 14)
        {
            // Step 14 hands control to the battle logic with ReadTheArtliceGoOn and leaves
            // processId unchanged, because the check below skips the increment for 14.
            Battle_NewPlayerLogic.SendNewPlayerLogic(BattleLogicType.ReadTheArtliceGoOn);
        }
        if (Battle_NewPlayerLogic.processId != 14)
        {
            // Any other step moves to the next row, e.g. a click on step 5 shows row 6.
            Battle_NewPlayerLogic.processId++;
            SetFirstPlayID(Battle_NewPlayerLogic.processId);
        }

    }
    void SetTextImageSize(FirstPlayerSheet first, int id)
    {
        // The panel width comes from kuangY and its height from kuangX, in that order.
        textImage.GetComponent<RectTransform>().sizeDelta = new Vector2(first.kuangY, first.kuangX);
        // Shifting x by half the width ties the panel to a fixed offset: a width of 300 gives x =
        // -250 + 150 = -100.
        textImage.transform.localPosition = new Vector3(-250 + first.kuangY / 2, 0);
        intrTran.localPosition = new Vector3(first.imgx, first.imgy);
        // A first arrow coordinate of (0, 0) marks a step with no arrow, so the arrow is hidden.
        if (first.arrowX[0] == 0 && first.arrowY[0] == 0)
        {
            arrow.gameObject.SetActive(false);
        }
        else
        {
            arrow.gameObject.SetActive(true);
            // Step 12 has one arrow height per body type: type 1 uses arrowY[0], type 2 arrowY[1],
            // type 3 arrowY[2]. The x value always comes from arrowX[0].
            if (id == 12)
            {
                if (PlayerManager.Instance.currentBodyType == 1)
                {
                    arrow.localPosition = new Vector2(first.arrowX[0], first.arrowY[0]);

                }
                else if (PlayerManager.Instance.currentBodyType == 2)
                {
                    arrow.localPosition = new Vector2(first.arrowX[0], first.arrowY[1]);

                }
                else if (PlayerManager.Instance.currentBodyType == 3)
                {
                    arrow.localPosition = new Vector2(first.arrowX[0], first.arrowY[2]);

                }
            }
            else
            {
                arrow.localPosition = new Vector2(first.arrowX[0], first.arrowY[0]);
            }
        }
        // The arrow angle around Z is taken from arrowEur on every step, whether the arrow is
        // shown or not.
        arrow.localEulerAngles = new Vector3(0, 0, first.arrowEur);
        // Only an isImageOn of 1 shows the intro panel; any other value hides it.
        if (first.isImageOn == 1)
        {
            intrTran.gameObject.SetActive(true);
        }
        else
        {
            intrTran.gameObject.SetActive(false);
        }

    }
    //设置遮罩UI
    public void SetFirstPlayID(int id)
    {
        // An id above 24 finishes the guide. The id is saved to FirstPlay, the battle logic is
        // told to exit, and the method returns before any sheet lookup.
        if (id > 24)
        {
            FileReadWrite.WriteFile(id.ToString(), "FirstPlay", GameManager.Instance.ResourceFolder);
            Battle_NewPlayerLogic.SendNewPlayerLogic(BattleLogicType.ExitBattle);
            return;
        }
        FirstPlayerSheet firstPlayer = FirstPlayerSheet.Get(id.ToString());
        mask.thickness = firstPlayer.offectNum;
        // Step 12 picks the mask height by body type the same way as the arrow: posy index 0, 1 or
        // 2 for types 1, 2 or 3.
        if (id == 12)
        {
            if (PlayerManager.Instance.currentBodyType == 1)
            {
                mask.transform.localPosition = new Vector2(firstPlayer.posx[0], firstPlayer.posy[0]);

            }
            else if (PlayerManager.Instance.currentBodyType == 2)
            {
                mask.transform.localPosition = new Vector2(firstPlayer.posx[0], firstPlayer.posy[1]);

            }
            else if (PlayerManager.Instance.currentBodyType == 3)
            {
                mask.transform.localPosition = new Vector2(firstPlayer.posx[0], firstPlayer.posy[2]);

            }
        }
        else
        {
            mask.transform.localPosition = new Vector3(firstPlayer.posx[0], firstPlayer.posy[0]);

        }
        // Disabling and re-enabling the CircleImage marks it dirty, so Unity redraws it with the
        // new thickness and position.
        mask.enabled = false;
        mask.enabled = true;
        JudgeOtherClick(id);
        SetTextImageSize(firstPlayer, id);
        // An isClick of 0 blocks mask clicks, so that step advances only through a
        // CommandFirstPlayerNextLogic message or a direct SetFirstPlayID call.
        if (firstPlayer.isClick == 0)
        {
            maskButton.interactable = false;
        }
        else
        {
            maskButton.interactable = true;
        }
        // Progress is written to FirstPlay only for ids below 11; ids 11 to 24 are not saved here.
        if (id < 11)
        {
            FileReadWrite.WriteFile(id.ToString(), "FirstPlay", GameManager.Instance.ResourceFolder);
        }
        // From step 10 onward isFirstPlayInUI is cleared.
        if (id >= 10)
        {
            PlayerManager.Instance.isFirstPlayInUI = false;
        }

    }
    public void JudgeOtherClick(int id)
    {
        FirstPlayerSheet firstPlayer = FirstPlayerSheet.Get(id.ToString());
        if (id == 9)
        {
            // For step 9, introduce holds three texts separated by '|', one per body type. The
            // matching text is shown, and kuang moves to y 162, 33 or -98 for types 1, 2 or 3.
            string[] introduce = firstPlayer.introduce.Split('|');
            if (PlayerManager.Instance.currentBodyType == 1)
            {
                // Replace turns the two characters backslash and n stored in the sheet into real
                // line breaks.
                intrText.text = introduce[0].Replace("\\n", "\n").ToString();
                kuang.localPosition = new Vector3(33, 162);
            }
            else if (PlayerManager.Instance.currentBodyType == 2)
            {
                intrText.text = introduce[1].Replace("\\n", "\n").ToString();
                kuang.localPosition = new Vector3(33, 33);
            }
            else if (PlayerManager.Instance.currentBodyType == 3)
            {
                intrText.text = introduce[2].Replace("\\n", "\n").ToString().ToString();
                kuang.localPosition = new Vector3(33, -98);
            }
        }
        else
        {
            string TExt = firstPlayer.introduce.Replace("\\n", "\n").ToString();
            intrText.text = TExt;

        }
        // At step 10 three CommandModelListDisableModel messages are sent, each carrying the value
        // 2. They go to the model ids of the current body type: 1–3, 7–9 or 13–15.
        if (id == 10)
        {
            if (PlayerManager.Instance.currentBodyType == 1)
            {
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgQueueId.CommandModelListDisableModel, 1, 2));
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgQueueId.CommandModelListDisableModel, 2, 2));
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgQueueId.CommandModelListDisableModel, 3, 2));
            }
            else if (PlayerManager.Instance.currentBodyType == 2)
            {
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgQueueId.CommandModelListDisableModel, 7, 2));
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgQueueId.CommandModelListDisableModel, 8, 2));
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgQueueId.CommandModelListDisableModel, 9, 2));
            }
            else if (PlayerManager.Instance.currentBodyType == 3)
            {
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgQueueId.CommandModelListDisableModel, 13, 2));
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgQueueId.CommandModelListDisableModel, 14, 2));
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgQueueId.CommandModelListDisableModel, 15, 2));
            }
        }
        // From step 11 onward kuang is hidden, and nothing in this class shows it again.
        if (id >= 11)
        {
            kuang.gameObject.SetActive(false);
        }
    }
    void OnDestroy()
    {
        // msgIds is null when OnAwake never ran, so both the unregistering and the asset unload
        // are skipped in that case.
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
            Resources.UnloadUnusedAssets();
        }
    }
}
