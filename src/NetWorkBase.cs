using MVC;

/// <summary>
/// Registers with NetWorkManager and sends through it. Ids kept in msgIds are unregistered on destroy.
/// </summary>
public class NetWorkBase : MonoBase
{
    public ushort[] msgIds;

    public override void ProcessEvent(MsgBase msg)
    {
    }

    public void RegistSelf(MonoBase mono, params ushort[] msgs)
    {
        NetWorkManager.Instance.RegistMsg(mono, msgs);
    }

    public void UnRegistSelf(MonoBase mono, params ushort[] msgs)
    {
        NetWorkManager.Instance.UnRegistMsg(mono, msgs);
    }

    public void SendMsg(MsgBase msg)
    {
        NetWorkManager.Instance.SendMsg(msg);
    }

    private void OnDestroy()
    {
        if (msgIds != null) UnRegistSelf(this, msgIds);
    }
}
