using UnityEngine;

public class UIStartGameLogin :UIBase {
    private void Start()
    {
        // Asks the message system to open the login panel as soon as the scene starts.
        UIStartShow();
    }

    /// <summary>
    /// UI显示
    /// </summary>
    private void UIStartShow()
    {
        //开始的UI显示
        SendMsg(new MsgBaseObject(10001,"Panel_Login"));
    }
}
