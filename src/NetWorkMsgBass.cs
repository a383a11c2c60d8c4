/// <summary>
/// 网络消息基类
/// </summary>
public class NetWorkMsgBass : MsgBase
{
    public byte[] buffer;
    public NetWorkMsgBass() { }
     public NetWorkMsgBass(byte[] arr)
    {
        buffer = arr;
    }
    /// <summary>
    /// 消息体发送的实例
    /// </summary>
    /// <returns></returns>
    public virtual byte[] GetNetBytes()
    {
        // Subclasses override this to serialize their own fields. The base returns buffer as is,
        // which is null after the parameterless constructor.
        return buffer;
    }
}
