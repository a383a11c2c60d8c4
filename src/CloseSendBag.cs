/*
 * Frames a message body for sending: a 4-byte header holding the 16-bit id and the body length,
 * both big-endian, followed by the body bytes.
 */
using System;
using System.Text;
using System.Net;
using UnityEngine;
using System.Net.Sockets;
public class CloseSendBag
{
    /// <summary>
    ///  堆数据进行封装成 数据包
    /// </summary>
    public static byte[] BuildDataPackage(Int16 Crccode, byte[] bufferBody)
    {
        byte[] hexBytesID = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(Crccode));
        byte[] hexBytesSize = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(bufferBody.Length));
        byte[] oneBuffer = new byte[4 + bufferBody.Length];
        Array.Copy(hexBytesID, 0, oneBuffer, 0, 2);
        // HostToNetworkOrder on the int length yields four big-endian bytes, and offset 2 keeps
        // the low two, so a 300-byte body writes 0x01 0x2C.
        Array.Copy(hexBytesSize, 2, oneBuffer, 2, 2);
        Array.Copy(bufferBody, 0, oneBuffer, 4, bufferBody.Length);
        return oneBuffer;
    }
}
