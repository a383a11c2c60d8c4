/*
 * Message-bus base for battle objects that routes registration, unregistration and sending through
 * the BattleManager singleton. Destroying the component unregisters whatever ids msgIds holds.
 */
using MVC;

public class BattleBase : MonoBase
{
    public ushort[] msgIds;

    public override void ProcessEvent(MsgBase msg)
    {
    }

    public void RegistSelf(MonoBase mono, params ushort[] msgs)
    {
        BattleManager.Instance.RegistMsg(mono, msgs);
    }

    public void UnRegistSelf(MonoBase mono, params ushort[] msgs)
    {
        BattleManager.Instance.UnRegistMsg(mono, msgs);
    }
    public void SendMsg(MsgBase msg)
    {
        BattleManager.Instance.SendMsg(msg);
    }
    private void OnDestroy()
    {
        // Skipped when msgIds was never assigned.
        if (msgIds != null) UnRegistSelf(this, msgIds);
    }
}
