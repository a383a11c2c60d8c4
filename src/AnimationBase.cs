/*
 * Message-bus base for animation objects: registering, unregistering and sending all go through
 * the AnimationManager singleton. ProcessEvent ignores every message until a subclass overrides
 * it.
 */
using MVC;

public class AnimationBase : MonoBase
{
    public ushort[] msgIds;

    public override void ProcessEvent(MsgBase msg)
    {
    }

    public void RegistSelf(MonoBase mono, params ushort[] msgs)
    {
        AnimationManager.Instance.RegistMsg(mono, msgs);
    }

    public void UnRegistSelf(MonoBase mono, params ushort[] msgs)
    {
        AnimationManager.Instance.UnRegistMsg(mono, msgs);
    }
    public void SendMsg(MsgBase msg)
    {
        AnimationManager.Instance.SendMsg(msg);
    }
    private void OnDestroy()
    {
        // Null check covers objects that never filled msgIds.
        if (msgIds != null) UnRegistSelf(this, msgIds);
    }
}
