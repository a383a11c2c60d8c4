// Stand-in for the game server's request handlers: one entry per request id the stand-in answers.
// Ids and status codes are the ones the client's TcpSendMsgEvent / TcpReciveEvent use.
using System;
using System.Collections.Generic;
using System.Reflection;
using protobuf;

/// <summary>Marks a handler of Handlers (in any of its files) with the request id it answers.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class RequestAttribute : Attribute { public short id; public RequestAttribute(short id) { this.id = id; } }

public static partial class Handlers
{
	public static readonly Dictionary<short, Action<Session, byte[]>> Map = new Dictionary<short, Action<Session, byte[]>>();

	static Handlers()
	{
		foreach (var m in typeof(Handlers).GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
			foreach (RequestAttribute r in m.GetCustomAttributes(typeof(RequestAttribute), false))
				Map.Add(r.id, (Action<Session, byte[]>)Delegate.CreateDelegate(typeof(Action<Session, byte[]>), m)); // a second handler for an id stops the start
	}

	// 100: status 1 with the user; 0 for an unknown name or a wrong password (client: "账号或密码错误").
	[Request(100)]
	static void Login(Session s, byte[] body)
	{
		Client100 req = Session.Read<Client100>(body);
		Store.Account a;
		lock (Store.accounts) Store.accounts.TryGetValue(req.username ?? "", out a);
		Server100 rep = new Server100();
		if (a != null && a.password == req.password) { rep.status = 1; rep.user = a.user; s.user = a.user; }
		Console.WriteLine("login " + req.username + " -> " + rep.status);
		s.Send(100, rep);
	}

	// 101: status 1 with the new user; 3 when the name is taken (client: "用户名已经存在").
	[Request(101)]
	static void Register(Session s, byte[] body)
	{
		Client101 req = Session.Read<Client101>(body);
		Server101 rep = new Server101();
		lock (Store.accounts)
		{
			if (Store.accounts.ContainsKey(req.username ?? "")) rep.status = 3;
			else
			{
				Store.Account a = new Store.Account { password = req.password, user = Store.NewUser(req.username) };
				Store.accounts[req.username] = a;
				rep.status = 1; rep.user = a.user; s.user = a.user;
			}
		}
		Console.WriteLine("register " + req.username + " -> " + rep.status);
		s.Send(101, rep);
	}

	// 105: the client ignores any reply to its heartbeat, so none is sent.
	[Request(105)]
	static void Heartbeat(Session s, byte[] body) { Console.WriteLine("heartbeat " + (s.user != null ? s.user.username : "-")); }
}
