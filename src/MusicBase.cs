/*
 * Message-bus base for music objects that routes registration, unregistration and sending through
 * the MusicManager singleton. OnAwake is an empty hook for subclasses.
 */
using MVC;

public class MusicBase : MonoBase
{
    public ushort[] msgIds;

    public virtual void OnAwake() { }

    public override void ProcessEvent(MsgBase msg)
    {
    }

    public void RegistSelf(MonoBase mono, params ushort[] msgs)
    {
        MusicManager.Instance.RegistMsg(mono, msgs);
    }

    public void UnRegistSelf(MonoBase mono, params ushort[] msgs)
    {
        MusicManager.Instance.UnRegistMsg(mono, msgs);
    }
    /// <summary>
    /// No OnDestroy is defined here, so registrations are not removed automatically.
    /// </summary>
    public void SendMsg(MsgBase msg)
    {
        MusicManager.Instance.SendMsg(msg);
    }
   
}
