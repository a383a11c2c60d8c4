/*
 * Message-bus base for Lua-side objects that routes registration, unregistration and sending
 * through the LuaManager singleton. Destroying the component unregisters msgIds when it is set.
 */
using MVC;

/// <summary>
/// Lua脚本基类
/// </summary>

public class XLuaBase : MonoBase
{
    public ushort[] msgIds;

    public override void ProcessEvent(MsgBase msg)
    {
    }

    public void RegistSelf(MonoBase mono, params ushort[] msgs)
    {
        LuaManager.Instance.RegistMsg(mono, msgs);
    }

    public void UnRegistSelf(MonoBase mono, params ushort[] msgs)
    {
        LuaManager.Instance.UnRegistMsg(mono, msgs);
    }

    public void SendMsg(MsgBase msg)
    {
        LuaManager.Instance.SendMsg(msg);
    }
    private void OnDestroy()
    {
        // Skipped when msgIds was never assigned.
        if (msgIds != null) UnRegistSelf(this, msgIds);
    }
}
