/*
 * Runs the in-battle chat panel: typed text goes out as a message carrying the current room id,
 * and incoming messages with id 2253 become colored name-and-text lines in a scroll view. Line
 * objects come from a CachePoolManager that OnAwake prefills with copies of the chatText template;
 * when the pool yields nothing, the first existing line is overwritten instead. The shared flag
 * BattleManager.isInput, set by the input field's select and deselect hooks, decides whether
 * Return sends or only focuses the field.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BattleChat:UIBase {
    Button send = null;//发送
    Scrollbar scrollbar = null;//滚动条
    InputField chatInput = null;//聊天输入框
    Transform chatGrid;
    Transform gridPos;
    GameObject chatGo;
    /// <summary>
    /// Time.time of the last successful send; because it starts at 0, sends are refused until
    /// Time.time reaches 3.
    /// </summary>
    float time;
    
    public override void ProcessEvent(MsgBase msg) {
        switch (msg.msgId) {
        // The payload is cast to MsgBaseObject with the sender name in data and the text in data1,
        // so any other shape throws here.
        case 2253:
            MsgBaseObject obj = (MsgBaseObject)msg;
            string nickName = (string)obj.data;
            string context = (string)obj.data1;
                StartCoroutine (ShowMsg (nickName, context, () => {
                    scrollbar.value = 0;
                }));
            break;
        }
    }
    CachePoolManager chatObj = new CachePoolManager ();
    public override void OnAwake () {
        send = transform.Find ("Send").GetComponent<Button> ();
        scrollbar = transform.Find ("ChatMsgPanel/Scrollbar Vertical").GetComponent<Scrollbar> ();
        chatInput = transform.Find ("Input").GetComponent<InputField> ();
        chatGrid = transform.Find ("ChatMsgPanel/Viewport/Content");
        gridPos = transform.Find ("ChatMsgGrid");
        chatGo = transform.Find ("ChatMsgPanel/Viewport/Content/chatText").gameObject;
        InitChatObj (15);
        send.onClick.AddListener (Send);
        UIBehaviour.Get (chatInput.gameObject).onSelect = InputSelete;
        UIBehaviour.Get (chatInput.gameObject).onDeSelect = InputDisSelete;
        // msgIds must be filled before registering, and OnDestroy unregisters only when it is
        // non-null, that is, only after OnAwake has run.
        base.msgIds=new ushort[]  { 2253 };
        RegistSelf (this, msgIds);
    }

    private void InputDisSelete( GameObject go) {
        BattleManager.isInput = false;
    }

    void InputSelete( GameObject go) {
        BattleManager.isInput = true;
    }

    void Update(){
        if (BattleManager.isInput && Input.GetKeyDown (KeyCode.Return)) {
            Send ();
        }
        if (!BattleManager.isInput && Input.GetKeyDown (KeyCode.Return)) {
            chatInput.ActivateInputField ();
        }
    }
    void Send () {
        // Throttle example: with the last send at 10.0, a press at 12.5 shows the warning and one
        // at 13.0 sends. Empty text neither sends nor warns, and it leaves the timer unchanged.
        if (Time.time - time >= 3) {
            if (chatInput.text != string.Empty) {
                SendMsg (new MsgBaseObject (12010, PlayerManager.Instance.currentRoomId, chatInput.text));
                chatInput.text = string.Empty;
                time = Time.time;
            }
        } else {
            UIManager.Instance.ShowText (UIWidth.ShowText, null, "聊天间隔不小于3秒", transform);
        }
    }

    public GameObject GetChatObj (string name,float endTime) {
        GameObject go = chatObj.PlayCachePool (name, endTime);
        return go;
    }
    public GameObject AddObjToChatObj (string name) {
        GameObject go = GameObject.Instantiate (chatGo) as GameObject;
        chatObj.AddCacheCachePool (name, go);
        return go;
    }
    /// <summary>
    /// Each pass takes a pooled object or instantiates a new copy of chatGo, then parks it under
    /// gridPos, outside the scroll content. The literal key "chatText" matches chatGo.name, which
    /// ShowMsg uses, so both draw from the same pool entry.
    /// </summary>
    private void InitChatObj (int Num) {
        for (int i = 0; i < Num; i++) {
            GameObject go = GetChatObj ("chatText",-1);
            if (go == null) {
                go = AddObjToChatObj ("chatText");
            }
            go.transform.SetParent (gridPos);
        }
    }

    IEnumerator ShowMsg (string roleName, string msg,Action action = null) {
        GameObject go = GetChatObj (chatGo.name,-1);
        if (go != null) {
            
            go.GetComponentInChildren<Text>().text ="<color=#65E2FB>"+ roleName + ":  "+"</color>"+"<color=#FFFFFF>"+ msg+"</color>";
            go.transform.SetParent (chatGrid);
            go.transform.localScale = Vector3.one;
        } else {
            // Pool exhausted: the first Text found under chatGrid is overwritten and its parent is
            // moved to the end of the sibling order, so an existing line is recycled as the newest
            // one.
            Text text = chatGrid.GetComponentInChildren<Text> ();
            text.text = "<color=#65E2FB>"+ roleName + ":  "+"</color>" +"<color=#FFFFFF>"+msg+"</color>";
            text.transform.parent.SetAsLastSibling ();
        }
        // The short wait gives the layout time to include the new line before the callback resets
        // the scrollbar to 0.
        yield return new WaitForSeconds(0.05f);
        if (action != null)
            action ();
    }
    void OnDestroy () {
        if (msgIds != null) {
            UnRegistSelf (this, msgIds);
            Resources.UnloadUnusedAssets ();
        }
    }
}
