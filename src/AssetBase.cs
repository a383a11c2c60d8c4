using MVC;

/// <summary>
/// Registers with AssetBundleManager and sends through it. Ids kept in msgIds are unregistered on destroy.
/// </summary>
public class AssetBase : MonoBase
{
    public ushort[] msgIds;

    public override void ProcessEvent(MsgBase msg)
    {
    }

    public void RegistSelf(MonoBase mono, params ushort[] msgs)
    {
        AssetBundleManager.Instance.RegistMsg(mono, msgs);
    }

    public void UnRegistSelf(MonoBase mono, params ushort[] msgs)
    {
        AssetBundleManager.Instance.UnRegistMsg(mono, msgs);
    }

    public void SendMsg(MsgBase msg)
    {
        AssetBundleManager.Instance.SendMsg(msg);
    }

    private void OnDestroy()
    {
        if (msgIds != null) UnRegistSelf(this, msgIds);
    }
}
