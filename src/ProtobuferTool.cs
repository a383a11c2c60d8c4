/*
 * Converts protobuf-net messages to and from byte arrays through a MemoryStream, for building
 * packet bodies and reading received ones.
 */
using System.IO;
using ProtoBuf;
public class ProtobuferTool
{
    /// <summary>
    /// 序列化协议
    /// </summary>
    public static byte[] Serialize(IExtensible msg)
    {
        byte[] bytes;
        using (MemoryStream stream = new MemoryStream())
        {
            Serializer.Serialize(stream, msg);//静态方法 ，序列化
            bytes = stream.ToArray();
        }
        return bytes;
    }
    /// <summary>
    /// 反序列化
    /// </summary>
    public static IExtensible Deserialize<IExtensible>(byte[] message)
    {
        IExtensible result;
        using (MemoryStream stream = new MemoryStream(message))
        {
            result = Serializer.Deserialize<IExtensible>(stream);
        }
        return result;
    }
}
