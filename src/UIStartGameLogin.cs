using UnityEngine;

public class UIStartGameLogin :UIBase {
    private void Start()
    {
        // Loads the config tables, then asks the message system to open the login panel.
        StartCoroutine(AssetBundleManager.Instance.LoadAssetBundleConfig(UIStartShow));
    }

    /// <summary>
    /// UI显示
    /// </summary>
    private void UIStartShow()
    {
        //开始的UI显示
        SendMsg(new MsgBaseObject(10001,"Panel_Login"));
        SendMsg(new MsgBase(12001));//连接服务器
    }
}
