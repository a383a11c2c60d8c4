/*
 * Loading screen that shows progress as an image fill and slides a Spine figure along the bar in
 * step. OnAwake starts loading the "bgmmap0" background-music bundle, caches the bar, the figure
 * and the figure's start x, and registers for messages 2288 and 2289. A 2288 message sets progress
 * from a 0–100 value. A 2289 message counts the bar up to full, then sends message 24007 with
 * "bgmmap0", runs the sender's action and destroys the screen, whose OnDestroy unregisters the
 * ids.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MainInterfaceLoading : UIBase
{
    Image slider;
    int count = 0;
    Spine.Unity.SkeletonGraphic roleLoad;
    float posX;
    public MainInterfaceLoading()
    {

    }
    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId) {
            case 2289:
                MsgBaseObject loading = (MsgBaseObject)msg;
                Action act = loading.action1;
                LoadFinished(() =>
                {
                    SendMsg(new MsgBaseObject((ushort)24007, "bgmmap0"));
                    if (act != null) { act(); }
                    Destroy(this.gameObject);
                });
                break;
            case 2288:
                MsgBaseObject Image = (MsgBaseObject)msg;
                // Data is a percentage, so 45 becomes 0.45 for both the fill and the figure
                // position.
                SetImage((float)Image.data * 0.01f);
                SetRoleLoad((float)Image.data * 0.01f);
                break;
        }
    }

    public override void OnAwake()
    {
        string[] s = new string[] { "bgmmap0" };
        StartCoroutine(MusicManager.Instance.LoadAudioBGAssetBundle(s, null));
        slider = transform.Find("amount").GetComponent<Image>();
        roleLoad = transform.Find("loadRole").GetComponent<Spine.Unity.SkeletonGraphic>();
        posX = roleLoad.transform.localPosition.x;
        // Kept in the msgIds field so that OnDestroy unregisters exactly these ids.
        msgIds = new ushort[]
        {
            2289,
            2288
        };
        RegistSelf(this, msgIds);

    }

    void LoadFinished(Action action = null)
    {
        // The cast truncates, so a fill of 0.374 resumes the count at 37, and each callback below
        // adds one step toward 100, leaving 63.
        count = (int)(slider.fillAmount * 100);
        gameObject.AddComponent<SetInterval>().StartFunCount(0, 100 - count, 0.05f, () =>
        {
            count++;
            SetImage(count * 0.01f);
            SetRoleLoad(count * 0.01f);
        }, action);
    }

    void SetImage(float amount)
    {
        slider.fillAmount = amount;
    }

    void SetRoleLoad(float amount)
    {
        float x = slider.GetComponent<RectTransform>().sizeDelta.x;

        // The figure moves by bar width times amount, so a 600-wide bar at 0.5 puts it 300 right
        // of its start; the width is read on every call.
        roleLoad.transform.localPosition = new Vector2(posX + x * amount, roleLoad.transform.localPosition.y);
    }
    void OnDestroy()
    {
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
        }
    }
}
