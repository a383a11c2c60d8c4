/*
 * Shows the player's current daily task from PlayerManager.Instance.user.daytask: its description
 * and target from MissionRateSheet, progress as "num/Value", gold and diamond rewards, and one
 * award-grid image for each entry of Reward3. SynLoad resolves the widgets one frame after it
 * starts, and OnAwake registers messages 2232 and 2233, which both redraw through ShowTask. The
 * buttons send 12047 with the task id and 12048. Show uses the widgets from SynLoad, so it must
 * not run before that coroutine finishes.
 */
using UnityEngine;
using System.Collections;
using com.talrevo.tbl.config;
using UI;
using protobuf;
using UnityEngine.UI;
using com.talrevo.util;
using System;

public class UIDayTaskPanelLogic : UIBase
{
    Button getAward;
    Button resetTask;
    Button close;

    Toggle dayTask;
    Toggle mainTask;

    Text taskRate;
    Text goldAward;
    Text diamoAward;
    Text taskInfo;
    Image taskPic;

    Image ok;

    Image[] goodsAward;

    /// <summary>
    /// Neither message's payload is read; the redraw takes the task state from PlayerManager at
    /// that moment.
    /// </summary>
    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            case 2232:
                ShowTask();
                break;
            case 2233:
                ShowTask();
                break;
        }
    }
    /// <summary>
    /// Off events are ignored; turning the toggle on opens Panel_Achieve and calls Show on its
    /// UIBase.
    /// </summary>
    void MainTask(bool arg0)
    {
        if (!arg0) return;
        UIManager.Instance.ShowModule(UIEnum.Panel_Achieve).GetComponent<UIBase>().Show();
    }

    void DayTask(bool arg0)
    {
        if (!arg0) return;
    }

    private void ResetTask()
    {
        SendMsg(new MsgBase(12048));
    }

    private void GetAward()
    {
        // The task id is read when the button is clicked, so it is the one ShowTask last drew only
        // if no update arrived in between.
        SendMsg(new MsgBaseObject(12047, PlayerManager.Instance.user.daytask.id));
    }

    public override System.Collections.IEnumerator SynLoad( Action action = null )
    {
        // The first yield delays all child lookups until the frame after the coroutine starts.
        yield return 0;
        getAward = transform.Find("GetAward").GetComponent<Button>();
        resetTask = transform.Find("RefreshTask").GetComponent<Button>();
        close = transform.Find("close").GetComponent<Button>();
        dayTask = transform.Find("DayTask").GetComponent<Toggle>();
        mainTask = transform.Find("MainTask").GetComponent<Toggle>();
        taskRate = transform.Find("TaskRate").GetComponent<Text>();
        goldAward = transform.Find("PriceAward/MoneyText").GetComponent<Text>();
        diamoAward = transform.Find("PriceAward/DiamoText").GetComponent<Text>();
        taskInfo = transform.Find("TaskInfo").GetComponent<Text>();
        taskPic = transform.Find("TaskRate").GetComponent<Image>();
        // Without includeInactive, only Images active at load time are collected, plus the grid's
        // own Image if it has one.
        goodsAward = transform.Find("GoodAwardGrid").GetComponentsInChildren<Image>();
        ok = transform.Find("OK").GetComponent<Image>();

        getAward.onClick.AddListener(GetAward);
        resetTask.onClick.AddListener(ResetTask);
        dayTask.onValueChanged.AddListener(DayTask);
        mainTask.onValueChanged.AddListener(MainTask);
        // Hide is the override below, so closing also disables this component.
        close.onClick.AddListener( delegate () { Hide(); } );
        // The callback runs only after every listener is attached.
        if (action != null)
            action();
    }

    public override void Show()
    {
        base.Show();
        enabled = true;
        // The OK mark is hidden on each Show; only status 2 in ShowTask turns it back on.
        ok.gameObject.SetActive( false );
        ShowTask();
    }

    public override void Hide()
    {
        base.Hide();
        enabled = false;
    }

    public override void OnAwake()
    {
        msgIds = new ushort[] { 2232, 2233 };
        RegistSelf(this, msgIds);
    }

    /// <summary>
    /// Status 0 disables the award button, 1 enables both buttons, and 2 disables both and shows
    /// the OK mark. Any other status updates only the description and empties the award grid, and
    /// the buttons keep their previous state.
    /// </summary>
    void ShowTask()
    {
        ClearGoodsAward();
        protobuf.DayTask task = PlayerManager.Instance.user.daytask;
        MissionRateSheet sheet = MissionRateSheet.Get(task.id);
        taskInfo.text = sheet.Info;
        if ( task.status == 0 )
        {
            getAward.interactable = false;
            resetTask.interactable = true;
            ShowRate(task.num.ToString(),sheet.Value.ToString());
            ShowAward(sheet.Reward1.ToString(),sheet.Reward2.ToString(),sheet.Reward3);
        }
        else if (task.status == 1)
        {
            getAward.interactable = true;
            resetTask.interactable = true;
            ShowRate(task.num.ToString(), sheet.Value.ToString());
            ShowAward(sheet.Reward1.ToString(), sheet.Reward2.ToString(), sheet.Reward3);
        }
        else if (task.status == 2)
        {
            getAward.interactable = false;
            resetTask.interactable = false;
            ok.gameObject.SetActive(true);
            ShowRate(task.num.ToString(), sheet.Value.ToString());
            ShowAward(sheet.Reward1.ToString(), sheet.Reward2.ToString(), sheet.Reward3);
        }
    }

    void ShowRate( string current,string target )
    {
        // For example, num 3 and Value 10 give "3/10".
        taskRate.text = current + "/" + target;
    }

    /// <summary>
    /// Activates the first award.Length grid images in order without setting their content. Reward3
    /// must not be longer than goodsAward, or the index goes out of range.
    /// </summary>
    void ShowAward(string money, string diamo ,int[] award)
    {
        goldAward.text = money;
        diamoAward.text = diamo;
        for (int i = 0; i < award.Length; i++)
        {
            int j = i;
            goodsAward[j].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Hiding every image first makes the visible count match only the current task's rewards.
    /// </summary>
    void ClearGoodsAward()
    {
        for (int i = 0; i < goodsAward.Length; i++)
        {
            int j = i;
            goodsAward[j].gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
            // Unused assets are unloaded only when this panel had registered.
            Resources.UnloadUnusedAssets();
        }
    }
}
