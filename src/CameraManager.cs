/*
 * Sets itself as the shared CameraManager on Awake and either handles a message through
 * ProcessEvent when it is addressed to this manager or passes it to MsgCenter.
 */
using UnityEngine;

public class CameraManager : ManagerBase
{
    #region 赋值
    public static CameraManager Instance;
    #endregion

    #region Mono

    private void Awake()
    {
        Instance = this;
    }
    #endregion

    #region 发送
    public void SendMsg(MsgBase msg)
    {
        if (msg.GetManager() == ManagerId.CameraManager)
        {
            ProcessEvent(msg);
        }
        else
        {
            MsgCenter.Instance.SendToMsg(msg);
        }
    }
    #endregion
}
