/*
 * Drives a loading screen from messages: each progress message fills an image bar and slides a
 * Spine character along it, and a hint is shown once progress reaches 1. When the main UI reports
 * it has loaded, the view sends messages to play a background music item, register the main
 * control and adapt the main UI, then destroys itself. OnAwake caches the child widgets and
 * subscribes to both messages, and OnDestroy unsubscribes them.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleLoading_BeingSingle : UIBase
{
    Image slider;
    private int count;
    private Spine.Unity.SkeletonGraphic loadRole;
    private float posX;
    private Text hint;
    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            case (ushort)MsgIdEvtGame.MSG_SKY_ALLICON_LOADING:
                MsgBaseObject baseO2 = (MsgBaseObject)msg;
                // The payload is a boxed float, expected to run from 0 to 1; the hint turns on
                // only when it equals exactly 1.
                float amount = (float)baseO2.data;
                SetImage(amount);
                SetRoleLoad(amount);
                if (amount == 1)
                {
                    hint.enabled = true;
                }
                break;
            case (ushort)MsgIdEvtGame.MSG_HUB_MAIN_UI_LOADED:

                SendMsg(new MsgBaseObject((ushort)MsgIdEvtCtrl.MSG_SOUND_PLAY_BGM_ITEM, "bgmmap99"));

                SendMsg(new MsgBase((ushort)MsgIdEvtGame.MSG_HUB_MAIN_CONTORL_REGIEST));

                SendMsg(new MsgBase((ushort)MsgIdEvtGame.MSG_HUB_MAIN_UI_ADAPTATION));

                Destroy(this.gameObject);
                break;
        }
    }

    public override void OnAwake()
    {
        slider = transform.Find("amount").GetComponent<Image>();
        loadRole = transform.Find("loadRole").GetComponent<Spine.Unity.SkeletonGraphic>();
        hint = transform.Find("hint").GetComponent<Text>();
        hint.enabled = false;
        // The starting x is cached so each progress update places the character relative to that
        // origin instead of moving it further each time.
        posX = loadRole.transform.localPosition.x;
        SetImage(0);
        msgIds = new ushort[] { (ushort)MsgIdEvtGame.MSG_SKY_ALLICON_LOADING
                ,(ushort)MsgIdEvtGame.MSG_HUB_MAIN_UI_LOADED};
        RegistSelf(this, msgIds);
    }

    void SetImage(float amount)
    {
        slider.fillAmount = amount;
    }

    void SetRoleLoad(float amount)
    {
        float allSize = slider.GetComponent<RectTransform>().sizeDelta.x;
        // The character moves by the bar's width scaled by progress; a 400-wide bar at 0.5 puts it
        // at posX + 200.
        loadRole.transform.localPosition = new Vector2(posX + allSize * amount, loadRole.transform.localPosition.y);
    }

    void OnDestroy()
    {
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
        }
    }
}
