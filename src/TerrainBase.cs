/*
 * Message-bus base for terrain objects that routes registration, unregistration and sending
 * through the TerrainManager singleton. Destroying the component unregisters msgIds when it is
 * set.
 */
using MVC;

public class TerrainBase : MonoBase
{
    public ushort[] msgIds;

    public override void ProcessEvent(MsgBase msg)
    {
    }

    public void RegistSelf(MonoBase mono, params ushort[] msgs)
    {
        TerrainManager.Instance.RegistMsg(mono, msgs);
    }
    public void UnRegistSelf(MonoBase mono, params ushort[] msgs)
    {
        TerrainManager.Instance.UnRegistMsg(mono, msgs);
    }
    public void SendMsg(MsgBase msg)
    {
        TerrainManager.Instance.SendMsg(msg);
    }
    private void OnDestroy()
    {
        // Null check covers objects that never registered.
        if (msgIds != null) UnRegistSelf(this, msgIds);
    }
}
