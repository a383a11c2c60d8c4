using System.Collections.Generic;
using MVC;

/// <summary>
/// Keeps, per message id, the components registered for it and hands each message to all of them.
/// A component is kept once per id however often it registers.
/// </summary>
public class ManagerBase : MonoBase
{
    private Dictionary<ushort, List<MonoBase>> nodes = new Dictionary<ushort, List<MonoBase>>();

    public void RegistMsg(MonoBase mono, params ushort[] msgs)
    {
        for (int i = 0; i < msgs.Length; i++)
        {
            List<MonoBase> list;
            if (!nodes.TryGetValue(msgs[i], out list))
            {
                list = new List<MonoBase>();
                nodes.Add(msgs[i], list);
            }
            if (!list.Contains(mono))
            {
                list.Add(mono);
            }
        }
    }

    public void UnRegistMsg(MonoBase mono, params ushort[] msgs)
    {
        for (int i = 0; i < msgs.Length; i++)
        {
            List<MonoBase> list;
            if (nodes.TryGetValue(msgs[i], out list))
            {
                list.Remove(mono);
            }
        }
    }

    public override void ProcessEvent(MsgBase msg)
    {
        List<MonoBase> list;
        if (nodes.TryGetValue(msg.msgId, out list))
        {
            // A copy, because a listener may register or unregister while the message is handed out.
            foreach (MonoBase mono in list.ToArray())
            {
                mono.ProcessEvent(msg);
            }
        }
    }
}
