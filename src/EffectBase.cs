/*
 * Message-bus base for effect objects that routes registration, unregistration and sending through
 * the EffectManager singleton. It also carries an untyped data payload. Destroying the component
 * unregisters msgIds.
 */
using MVC;

/// <summary>
/// 脚本基类
/// </summary>

public class EffectBase : MonoBase
   {
    public ushort[] msgIds;
    /// <summary>
    /// Untyped payload; nothing in this class reads or writes it.
    /// </summary>
    public object data;
    public override void ProcessEvent(MsgBase msg)
    {
    }

    public void RegistSelf(MonoBase mono, params ushort[] msgs)
    {
        EffectManager.Instance.RegistMsg(mono, msgs);
    }

    public void UnRegistSelf(MonoBase mono, params ushort[] msgs)
    {
        EffectManager.Instance.UnRegistMsg(mono, msgs);
    }

    public void SendMsg(MsgBase msg)
    {
        EffectManager.Instance.SendMsg(msg);
    }
    private void OnDestroy()
    {
        if (msgIds != null) UnRegistSelf(this, msgIds);
    }
}
