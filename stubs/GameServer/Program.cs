// Stand-in for the game server: a plain stand-in, not a rebuilt server. It listens where the client
// connects (127.0.0.1, port 82; first argument or GAMESERVER_PORT overrides), speaks the client's framing
// (int16 id, uint16 body length, both big-endian, then a protobuf body) and keeps everything in memory.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ProtoBuf;

public static class Program
{
	public static void Main(string[] args)
	{
		string p = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAMESERVER_PORT");
		int port = string.IsNullOrEmpty(p) ? 82 : int.Parse(p);
		Store.LoadConfig();
		Store.LoadAccounts();
		// Started by the tests: ends with the process that started it.
		string parent = Environment.GetEnvironmentVariable("GAMESERVER_PARENT");
		if (!string.IsNullOrEmpty(parent)) new Thread(() => { System.Diagnostics.Process.GetProcessById(int.Parse(parent)).WaitForExit(); Environment.Exit(0); }) { IsBackground = true }.Start();
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("listening on 127.0.0.1:" + port);
		while (true)
		{
			Socket socket = listener.AcceptSocket();
			new Thread(new Session(socket).Run) { IsBackground = true }.Start();
		}
	}
}

/// <summary>One client connection on its own thread: reads frames and hands each to its handler.</summary>
public class Session
{
	readonly Socket socket;
	readonly NetworkStream stream;
	public protobuf.User user;
	public bool tutorial; // in the tutorial battle, which runs on the client (its action bar ends come outside any battle)

	public Session(Socket s) { socket = s; stream = new NetworkStream(s, true); }

	public void Run()
	{
		Console.WriteLine("connect " + socket.RemoteEndPoint);
		try
		{
			byte[] head = new byte[4];
			while (ReadFull(head))
			{
				short id = (short)(head[0] << 8 | head[1]);
				byte[] body = new byte[head[2] << 8 | head[3]];
				if (!ReadFull(body)) break;
				Action<Session, byte[]> h;
				if (Handlers.Map.TryGetValue(id, out h)) h(this, body);
				else Console.WriteLine("unhandled " + id);
			}
		}
		catch (Exception e) { Console.WriteLine("session error: " + e.Message); }
		Console.WriteLine("disconnect " + (user != null ? user.username : "-"));
		if (user != null) Handlers.Disconnected(this);
		stream.Dispose();
	}

	bool ReadFull(byte[] buf)
	{
		int n = 0;
		while (n < buf.Length)
		{
			int r = stream.Read(buf, n, buf.Length - n);
			if (r <= 0) return false;
			n += r;
		}
		return true;
	}

	public static T Read<T>(byte[] body) { return Serializer.Deserialize<T>(new MemoryStream(body)); }

	/// <summary>Frames a message the way CloseSendBag.BuildDataPackage does and writes it.</summary>
	public void Send(short id, global::ProtoBuf.IExtensible msg)
	{
		MemoryStream ms = new MemoryStream();
		Serializer.Serialize(ms, msg);
		byte[] body = ms.ToArray();
		byte[] packet = new byte[4 + body.Length];
		packet[0] = (byte)(id >> 8); packet[1] = (byte)id;
		packet[2] = (byte)(body.Length >> 8); packet[3] = (byte)body.Length;
		Array.Copy(body, 0, packet, 4, body.Length);
		lock (this) stream.Write(packet, 0, packet.Length);
	}
}
