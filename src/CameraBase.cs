using MVC;

/// <summary>
/// Registers with CameraManager and sends through it. Ids kept in msgIds are unregistered on destroy.
/// </summary>
public class CameraBase : MonoBase
{
    public ushort[] msgIds;

    public override void ProcessEvent(MsgBase msg)
    {
    }

    public void RegistSelf(MonoBase mono, params ushort[] msgs)
    {
        CameraManager.Instance.RegistMsg(mono, msgs);
    }

    public void UnRegistSelf(MonoBase mono, params ushort[] msgs)
    {
        CameraManager.Instance.UnRegistMsg(mono, msgs);
    }

    public void SendMsg(MsgBase msg)
    {
        CameraManager.Instance.SendMsg(msg);
    }

    private void OnDestroy()
    {
        if (msgIds != null) UnRegistSelf(this, msgIds);
    }
}
