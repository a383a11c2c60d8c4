/*
 * Message-bus base for scene objects that routes registration, unregistration and sending through
 * the MySceneManager singleton. Destroying the component unregisters msgIds when it is set.
 */
using MVC;

public class SceneBase : MonoBase
{
    public ushort[] msgIds;

    public override void ProcessEvent(MsgBase msg)
    {
    }

    public void RegistSelf(MonoBase mono, params ushort[] msgs)
    {
        MySceneManager.Instance.RegistMsg(mono, msgs);
    }

    public void UnRegistSelf(MonoBase mono, params ushort[] msgs)
    {
        MySceneManager.Instance.UnRegistMsg(mono, msgs);
    }
    public void SendMsg(MsgBase msg)
    {
        MySceneManager.Instance.SendMsg(msg);
    }
    private void OnDestroy()
    {
        // Skipped when msgIds was never assigned.
        if (msgIds != null) UnRegistSelf(this, msgIds);
    }
}
