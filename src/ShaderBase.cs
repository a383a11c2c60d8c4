/*
 * Message-bus base for shader objects that routes registration, unregistration and sending through
 * the ShaderManager singleton. Destroying the component unregisters msgIds when it is set.
 */
using MVC;

public class ShaderBase : MonoBase
{
    public ushort[] msgIds;

    public override void ProcessEvent(MsgBase msg)
    {
    }

    public void RegistSelf(MonoBase mono, params ushort[] msgs)
    {
        ShaderManager.Instance.RegistMsg(mono, msgs);
    }

    public void UnRegistSelf(MonoBase mono, params ushort[] msgs)
    {
        ShaderManager.Instance.UnRegistMsg(mono, msgs);
    }

    public void SendMsg(MsgBase msg)
    {
        ShaderManager.Instance.SendMsg(msg);
    }

    private void OnDestroy()
    {
        // Skipped when msgIds was never assigned.
        if (msgIds != null) UnRegistSelf(this, msgIds);
    }
}
