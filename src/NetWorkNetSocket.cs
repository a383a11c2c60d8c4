/*
 * Wraps one TCP client socket. Connect, send and disconnect each start a Begin call and then block
 * the caller, polling through writeDot for about two seconds, while the outcome arrives through
 * the delegate stored for that operation. Start launches a thread that reads framed packets
 * through UnPacket and passes each body and shifted id to the receive delegate. The errorSocket
 * field is shared by all operations and reset at the start of each public call, which is how
 * writeDot's TimeOut reaches the connect callback. AsyncConnect must have created clientSocket
 * before Start, since the receive loop reads from it.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
public class NetWorkNetSocket
{
    /// <summary>
    /// 错误码 成功则返回Success
    /// </summary>
    public enum ErrorSocket
    {
        Success,//成功
        TimeOut,//超时
        SocketNull,//clientSocket为空
        SocketUnConnect,//clientSocket未连接
        ConnectSuccess,//连接成功
        ConnectUnSucessUnKnow,
        ConnectError,//连接异常
        SendSucsess,
        SendUnSucessUnKnow,
        RecvUnSucessUnKnow,
        DisConnectSuccess,
        DisConnectUnKnow
    }
    /// <summary>
    /// Each callback field is overwritten by the latest call of its operation, and a completion
    /// invokes whatever delegate is stored at that moment.
    /// </summary>
    private CallBackNormal callBackConnect;//回调连接
    private CallBackNormal callBackSend;//回调发送
    private CallBackNormal callBackDisConnect;//回调断开连接
    private CallBackRecv callBackrecv;
    /// <summary>
    /// Last status; writeDot sets TimeOut, and the connect paths report the value held here.
    /// </summary>
    private ErrorSocket errorSocket;//错误码
    private Socket clientSocket;//Socket
    /// <summary>
    /// Created by Start and read by the receive thread after each complete packet.
    /// </summary>
    private UnPacket unPacket;
    private Thread threadConnect;
    /// <summary>
    /// Reuses the existing clientSocket instead of building a new one as AsyncConnect does, so
    /// AsyncConnect must have run first. It reports through the callbacks saved by that call and
    /// uses the first resolved address.
    /// </summary>
    public void ResetConnect(string ip, int port)
    {
        IPHostEntry ipHot = Dns.GetHostEntry(ip);
        IPEndPoint iPEnd = new IPEndPoint(ipHot.AddressList[0], port);
        IAsyncResult ar = clientSocket.BeginConnect(iPEnd, new AsyncCallback(ConnectCallBack), clientSocket);
        if (!writeDot(ar))
        {
            //支持超时
            callBackConnect(false, errorSocket, "连接超时");
        }
    }

    /// <summary>
    /// Connected reflects the state after the last I/O operation, not a live probe of the peer.
    /// </summary>
    public bool IsConnect()
    {
        if (clientSocket != null && clientSocket.Connected)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 异步连接服务
    /// </summary>
    /// <param name="ip">IP地址</param> 
    /// <param name="port">端口号</param>
    /// <param name="connectBack">回调函数</param>
    public void AsyncConnect(string ip, ushort port, CallBackNormal connectBack, CallBackRecv tmpRecvBack)
    {
        // Reset so a TimeOut left by an earlier call is not reported for this one.
        errorSocket = ErrorSocket.Success;
        callBackConnect = connectBack;//封装
        callBackrecv = tmpRecvBack;
        // A connected socket is never replaced; the caller receives ConnectError instead.
        if (clientSocket != null && clientSocket.Connected)
        {
            callBackConnect(false, ErrorSocket.ConnectError, "connect repeat");
        }
        else
        {
            if (clientSocket == null || !clientSocket.Connected)
            {
                // IPv4 TCP socket; Dns.GetHostEntry blocks while the host is resolved, and the
                // first address in the list is used.
                clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                IPHostEntry ipHot = Dns.GetHostEntry(ip);
                IPEndPoint iPEnd = new IPEndPoint(ipHot.AddressList[0], port);
                IAsyncResult ar = clientSocket.BeginConnect(iPEnd, new AsyncCallback(ConnectCallBack), clientSocket);
                // Blocks the calling thread for up to about two seconds while BeginConnect runs.
                bool success = writeDot(ar);
                if (!success)
                {
                    //支持超时
                    callBackConnect(false, errorSocket, "连接超时");
                }
            }
        }
    }
    /// <summary>
    /// 链接回掉
    /// </summary>
    private void ConnectCallBack(IAsyncResult asconnect)
    {
        try
        {
            // Runs on a thread-pool thread, so callBackConnect is invoked off the caller's thread.
            // EndConnect throws when the connect fails, and the catch then reports whatever
            // errorSocket holds.
            clientSocket.EndConnect(asconnect);
            if (!clientSocket.Connected)
            {
                errorSocket = ErrorSocket.ConnectUnSucessUnKnow;
                callBackConnect(false, errorSocket, "连接超时");
                Debuger.Log("连接失败");
            }
            else
            {
                errorSocket = ErrorSocket.ConnectSuccess;
                callBackConnect(true, errorSocket, "连接成功");
                Debuger.Log("连接成功:" + clientSocket.ReceiveTimeout + "   :" + clientSocket.SendTimeout);
            }
        }
        catch (Exception e)
        {
            callBackConnect(false, errorSocket, e.ToString());
        }
    }
    /// <summary>
    /// 发送回掉
    /// </summary>
    public void SendCallBack(IAsyncResult ar)
    {
        try
        {
            // EndSend returns the byte count sent; zero is treated as a failure.
            int n = clientSocket.EndSend(ar);
            if (n > 0)
            {
                callBackSend(true, ErrorSocket.SendSucsess, String.Empty);
            }
            else
            {
                callBackSend(false, ErrorSocket.SendUnSucessUnKnow, String.Empty);
            }
        }
        catch (Exception e)
        {
            callBackSend(false, ErrorSocket.SendUnSucessUnKnow, e.ToString());
        }
    }
    /// <summary>
    /// 异步发送
    /// </summary>
    public void AsynSend(byte[] sendBuffer, CallBackNormal tmpSendBack)
    {
        errorSocket = ErrorSocket.Success;
        callBackSend = tmpSendBack;
        if (clientSocket == null)
        {
            callBackSend(false, ErrorSocket.SocketNull, "没有数据");
            Debuger.Log("空数据");
        }
        else
        {
            if (clientSocket != null && !clientSocket.Connected)
            {
                callBackSend(false, ErrorSocket.SocketUnConnect, "丢失链接");
                Debuger.Log("丢失连接");
            }
            else
            {
                // The whole buffer goes to one BeginSend, and writeDot then blocks the calling
                // thread until it completes or about two seconds pass.
                IAsyncResult ar = clientSocket.BeginSend(sendBuffer, 0, sendBuffer.Length, SocketFlags.None, new AsyncCallback(SendCallBack), clientSocket);
                if (!writeDot(ar))
                {
                    // A timeout reports failure here, yet SendCallBack may still report success
                    // later for the same buffer.
                    callBackSend(false, ErrorSocket.SendUnSucessUnKnow, "发送失败");
                    Debuger.Log("发送失败");
                }
            }
        }
    }
    /// <summary>
    /// 轮询状态
    /// </summary>
    private bool writeDot(IAsyncResult ar)
    {
        // Checks IsCompleted every 100 ms and gives up on the 21st unfinished check, about two
        // seconds in, without cancelling the operation. Example: completion at 350 ms is seen on
        // the fifth check, at 400 ms, and returns true.
        int i = 0;
        while (!ar.IsCompleted)
        {
            i++;
            //大于一个数返回一个出错
            if (i > 20)
            {
                errorSocket = ErrorSocket.TimeOut;
                return false;
            }
            Thread.Sleep(100);
        }
        return true;
    }
    /// <summary>
    /// 关闭回掉
    /// </summary>
    public void DisconnectCallBack(IAsyncResult ar)
    {
        try
        {
            // After EndDisconnect the socket is closed and the field cleared, so IsConnect reports
            // false and a later AsyncConnect builds a fresh socket.
            clientSocket.EndDisconnect(ar);
            clientSocket.Close();
            clientSocket = null;
            callBackDisConnect(true, ErrorSocket.DisConnectSuccess, String.Empty);
        }
        catch (Exception e)
        {
            callBackDisConnect(false, ErrorSocket.DisConnectUnKnow, e.ToString());
        }
    }
    /// <summary>
    /// 异步断开连接接口
    /// </summary>
    public void AsyncDisconnect(CallBackNormal tmpDisConnectBack)
    {
        try
        {
            errorSocket = ErrorSocket.Success;
            callBackDisConnect = tmpDisConnectBack;
            if (clientSocket == null)
            {
                callBackDisConnect(false, ErrorSocket.DisConnectUnKnow, "client is null");
            }
            else
            {
                if (!clientSocket.Connected)
                {
                    callBackDisConnect(false, ErrorSocket.DisConnectUnKnow, "client is unconnect");
                }
                else
                {
                    // BeginDisconnect(false) does not allow reuse of the socket; the callback
                    // closes it in either case.
                    IAsyncResult ar = clientSocket.BeginDisconnect(false, new AsyncCallback(DisconnectCallBack), clientSocket);
                    if (!writeDot(ar))
                    {
                        callBackDisConnect(false, ErrorSocket.DisConnectUnKnow, "连接失败");
                    }
                }
            }
        }
        catch (Exception e)
        {
            callBackDisConnect(false, ErrorSocket.DisConnectUnKnow, e.ToString() + "连接失败");
        }
    }
    #region 回调函数声明
    /// <summary>
    /// Result shape shared by connect, send and disconnect; exception carries text describing the
    /// outcome, empty on some successes.
    /// </summary>
    public delegate void CallBackNormal(bool sucess, ErrorSocket error, string exception);
    /// <summary>
    /// Receive shape adds the packet body and its shifted message id.
    /// </summary>
    public delegate void CallBackRecv(bool sucess, ErrorSocket error, string exception, byte[] byteMessage, ushort id);
    #endregion 回调函数声明

    #region 线程
    /// <summary>
    /// Each call creates a new UnPacket and a new receive thread, which blocks in Receive until the
    /// socket closes or the peer ends the stream.
    /// </summary>
    public void Start()
    {
        unPacket = new UnPacket();
        threadConnect = new Thread(ReciveMessage);
        threadConnect.Start();
    }

    /// <summary>
    /// Destory skips a null clientSocket, so Close on a never-connected or already-disconnected
    /// instance does not throw.
    /// </summary>
    public void Close()
    {
        // Closing the socket ends the receive thread's blocking Receive (.NET has no Thread.Abort).
        this.Destory();
        // Cleared after Destory so IsConnect returns false and AsyncConnect will build a new
        // socket.
        clientSocket = null;
    }

    private void ReciveMessage()
    {
        // The callback runs on the receive thread once per complete packet. The id passed up is
        // the header id plus 12500, so header id 100 becomes 12600.
        // Unity logs an exception that ends this thread (a closed or reset socket); .NET would end the process.
        try {
        // ReciveUnPacket returns only when a Receive yields no bytes; the callback reads
        // unPacket's fields, which the next packet overwrites.
        unPacket.ReciveUnPacket(clientSocket, () =>
        {
            callBackrecv(true, ErrorSocket.RecvUnSucessUnKnow, string.Empty, unPacket.body, (ushort)(unPacket.GetMsgId() + 12500));
        });
        } catch (Exception e) { Debuger.Log(e.Message); }
    }
    #endregion 线程
    /// <summary>
    /// A null socket is ignored; if Shutdown fails on an unconnected socket, the socket is still closed.
    /// </summary>
    public void Destory()
    {
        if (clientSocket == null)
        {
            return;
        }
        try
        {
            // 告诉socket不再允许发送&接受
            clientSocket.Shutdown(SocketShutdown.Both);
        }
        catch (SocketException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
        // Close runs even when Shutdown threw; the field stays set here, unlike in Close and
        // DisconnectCallBack.
        clientSocket.Close();
    }
}
