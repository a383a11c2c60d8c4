/// <summary>
/// Base of every message. The id's block of FrameTools.MsgSpan ids names the manager that handles it.
/// </summary>
public class MsgBase
{
    public ushort msgId;

    public MsgBase()
    {
    }

    public MsgBase(ushort id)
    {
        msgId = id;
    }

    public ManagerId GetManager()
    {
        return (ManagerId)(msgId / FrameTools.MsgSpan * FrameTools.MsgSpan);
    }
}
