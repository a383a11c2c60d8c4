using UnityEngine;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

/// <summary>
/// Owns the game socket; Update drives it, detects drops, runs reconnects and sends heartbeats.
/// </summary>
public class NetWorkManager : ManagerBase
{
	/// <summary>
	/// 所有网络的联接
	/// </summary>
	public Dictionary<int,NetWorkToServer> netWorkMgr = new Dictionary<int,NetWorkToServer>();
	/// <summary>
	/// 单例
	/// </summary>
	public static NetWorkManager Instance;
	/// <summary>
	/// 发送心跳
	/// </summary>
	public bool isHeartBeat;
	/// <summary>
	/// 心跳包
	/// </summary>
	private float heartbeatTime =0;
	/// <summary>
	/// 游戏中使用
	/// </summary>
	private NetWorkToServer socket;
	/// <summary>
	/// 重连时间
	/// </summary>
	private float resetTime =0;
	/// <summary>
	/// 重连
	/// </summary>
	public static bool isReset =false;
	public static int isResetCount =0;
	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// 发送消息
	/// </summary>
	/// <param name="msg"></param>
	public void SendMsg(MsgBase msg)
	{
		if (msg.GetManager()==ManagerId.NetManager)
		{
			ProcessEvent(msg);
		}else
		{
			MsgCenter.Instance.SendToMsg(msg);
		}
	}
	/// <summary>
	/// 添加连接
	/// </summary>
	public void AddSocket(int id,NetWorkToServer nws)
	{
		// The first connection registered under an id is kept; later ones with the same id are
		// ignored.
		if (!netWorkMgr.ContainsKey(id))
		{
			netWorkMgr.Add(id,nws);
		}
	}
	/// <summary>
	/// 获得连接
	/// </summary>
	/// <returns>The net work to server.</returns>
	/// <param name="id">Id.</param>
	public NetWorkToServer GetNetWorkToServer(int id)
	{
		if (netWorkMgr.ContainsKey(id))
		{
			return netWorkMgr[id];
		}
		return null;
	}
    /// <summary>
    /// 连接用户
    /// </summary>
    public void StarConnet()
    {
		socket = new NetWorkToServer("game-server.example",82);
        socket.Start();
        if (socket.IsConnect())
        {
            MsgCenter.Instance.SendToMsg(new MsgBase(ModuleBaseCMD.SendLsit));
			// isReset is cleared only after a successful connect, so failed attempts keep
			// retrying.
			isReset =false;
        }
    }

	/// <summary>
	/// 重新连接
	/// </summary>
	public bool StarResetConnet()
	{
		// Reconnect attempts are throttled to one every two seconds while isReset is set;
		// isResetCount grows on each attempt.
		if(isReset && Time.time-resetTime >2)
		{
			isResetCount++;
			socket.Disconnect();
			socket = null;
			resetTime =Time.time;
			StarConnet();
			return true;
		}
		return false;
	}

	/// <summary>
	/// 进行重连处理
	/// </summary>
	public void DisposeResetConnet()
	{
		socket = new NetWorkToServer("game-server.example",82);
		socket.Start();
		if (socket.IsConnect())
		{
			// Login.txt must hold "name,password"; a missing comma makes tmp[1] throw.
			string tmpdata = FileReadWrite.ReadFile("Login.txt",GameManager.Instance.ResourceFolder);
			string[] tmp = tmpdata.Split(',');
			MsgCenter.Instance.SendToMsg(new MsgBaseObject(ModuleBaseCMD.UserLogin,tmp[0],tmp[1]));
		}
		else
		{
			// If reconnection fails here, the application quits.
			Application.Quit();
		}
	}
    public void PutSendMesgToPool(IExtensible item, short id)
    {
        if (socket != null)
        {
            byte[] tmproto = ProtobuferTool.Serialize(item);
            byte[] subbyte = CloseSendBag.BuildDataPackage(id, tmproto);
            socket.PutSendMesgToPool(new NetWorkMsgBass(subbyte));
        }

    }
	public string GetMd5Hash(string input)
	{ 
		// Hex is lowercase; on an exception the input is returned unhashed.
		MD5 md5Hash = new MD5CryptoServiceProvider();  
		if (md5Hash != null) 
		{  
			// Convert the input string to a byte array and compute the hash.   
			try 
			{    
				// Encoding.Default depends on the platform, so the same string can hash
				// differently on different machines.
				byte[] data = md5Hash.ComputeHash(System.Text.Encoding.Default.GetBytes(input));     
				// Create a new Stringbuilder to collect the bytes    // and create a string.    
				System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();      
				// Loop through each byte of the hashed data     // and format each one as a hexadecimal string.    
				for (int i = 0; i < data.Length; i++) 
				{      
					sBuilder.Append(data[i].ToString("x2"));    
				}      
				// Return the hexadecimal string.   
				return sBuilder.ToString();  
			} catch (Exception exception)
			{   
				Debuger.Log("GetMd5Hash Error:" + exception.ToString());  
			} 
		} 
		return input; 
	}
	void Update()
	{
		if(socket != null)
		{
			// A reconnect attempt replaces the socket, so the rest of this frame is skipped.
			if (StarResetConnet())
				return;
			socket.Update();
            if (!socket.IsConnect())
            {
                socket.Disconnect();
                socket = null;
                Debuger.Log("断开连接");
				// After a drop the socket is null, so Update does nothing more until a reconnect
				// creates a new one.
				SendMsg (new MsgBase (ModuleBaseCMD.ReconnectionOneTotwo));
            }
			if (isHeartBeat)
			{
				SendHeartBeat();
			}

		}
	}
	public void SetCashQue(bool isTrue)
	{
		if (socket != null) 
		{
			socket.SetCashQue(isTrue);
		}
	}
	public void SetIsQue(bool isTrue)
	{
		if (socket != null) 
		{
			socket.msgAction.IsQue = isTrue;
		}
	}
	/// <summary>
	/// 开向服务器发送心跳
	/// </summary>
	public void StarHearBeat()
	{
		isHeartBeat =true;
	}
	/// <summary>
	/// 发送心跳包
	/// </summary>
	void SendHeartBeat()
	{
		// A heartbeat goes out at most every 45 seconds while enabled.
		if (Time.time - heartbeatTime >45)
		{
			heartbeatTime =Time.time;
			SendMsg(new MsgBaseObject(ModuleBaseCMD.HeartbeatTime,1));
		}
	}
    void OnDestroy()
    {

        if (socket != null)
        {
            socket.Destory();
        }

    }
}
