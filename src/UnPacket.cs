/*
 * Reads length-prefixed packets from a blocking socket: a 4-byte header whose first two bytes are
 * the message id and last two the body length, both big-endian, then the body. After each full
 * packet it stores header and body in public fields and runs the callback, then loops. It returns
 * only when a Receive yields zero bytes; a socket error propagates out as an exception.
 */
using System;
using System.Net;
using System.Net.Sockets;
using ProtoBuf;
// 接收数据包 拆分
public class UnPacket
{
    public byte[] CrccodeByte;//headId
    public byte[] commandByte;//包长度
    public byte[] head;
    public byte[] body;
    /// <summary>
    /// 接收包
    /// </summary>
    public UnPacket()
    {

    }

    public void ReciveUnPacket(Socket clientSocket, Action action)
    {
        while (true)
        {
            int headLength = 4;
            byte[] tmpHeadbytes = new byte[headLength];
            // Loops because Receive may return fewer bytes than asked; each chunk is copied after
            // the bytes already filled. Example: 3 bytes then 1 land at offsets 0 and 3.
            while (headLength > 0)
            {
                byte[] recv = new byte[4];
                int receivedCount = 0;
                if (headLength >= recv.Length)
                {
                    receivedCount = clientSocket.Receive(recv, recv.Length,0);
                }
                else
                {
                    receivedCount = clientSocket.Receive(recv, headLength,0);
                }
                if (receivedCount <= 0)
                {
                    return;
                }
                Array.Copy(recv, 0, tmpHeadbytes, tmpHeadbytes.Length - headLength, receivedCount);
                headLength -= receivedCount;
            }
            byte[] lengthByte = new byte[2];
            Array.Copy(tmpHeadbytes, 2, lengthByte, 0, 2);
            // The ushort cast keeps lengths 32768 to 65535 positive; bytes 0x01 0x2C give 300.
            int bodyLength = (ushort)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(lengthByte, 0));
            byte[] tmpBodybytes = new byte[bodyLength];
            while (bodyLength > 0)
            {
                // Reads at most 1024 bytes per call; a zero-length body skips this loop.
                byte[] recv = new byte[bodyLength >= 1024 ? 1024 : bodyLength];
                int receivedCount = 0;
                if (bodyLength >= recv.Length)
                {
                    receivedCount = clientSocket.Receive(recv, recv.Length,0);
                }
                else
                {
                    receivedCount = clientSocket.Receive(recv, bodyLength,0);
                }
                if (receivedCount <= 0)
                {
                    return;
                }
                Array.Copy(recv, 0, tmpBodybytes, tmpBodybytes.Length - bodyLength, receivedCount);
                bodyLength -= receivedCount;
            }
            UnpackData(tmpHeadbytes, tmpBodybytes);
            // The callback must take what it needs now, because the next packet replaces head and
            // body.
            action();
        }
    }
    public void UnpackData(byte[] Head, byte[] Body)
    {
        head = Head;
        body = Body;
        CrccodeByte = new byte[2];
        Array.Copy(Head, 0, CrccodeByte, 0, 2);
        commandByte = new byte[2];
        Array.Copy(Head, 2, commandByte, 0, 2);
    }
    /// <summary>
    /// 获取消息Id
    /// </summary>
    public int GetMsgId()
    {
        byte[] temp = new byte[2];
        Array.Copy(head, 0, temp, 0, 2);
        // Signed 16-bit read, so ids above 32767 come out negative.
        return IPAddress.NetworkToHostOrder(BitConverter.ToInt16(temp, 0));
    }

}
