// Stand-in for the game server's replies to the test bot (src/Test.cs): money, first body and name, skills,
// survival join / prepare / loading. Ids and status codes are the ones TcpReciveEvent reads.
using System;
using System.Collections.Generic;
using System.Linq;
using protobuf;

public static partial class Handlers
{
	// Survival waiting rooms by size code (Client251.id): user id -> prepared, loaded.
	static readonly Dictionary<int, Dictionary<int, bool[]>> survival = new Dictionary<int, Dictionary<int, bool[]>>();

	// 0 (add money), 300 and 301 (skills): see HandlersTown.cs.

	// 120: status 1 with the user (body stored and unlocked); 2 for an empty name or a body that is no AbilitySheet row, 3 when another user has the name.
	[Request(120)]
	static void FirstBodyChoose(Session s, byte[] body)
	{
		Client120 req = Session.Read<Client120>(body);
		Server120 rep = new Server120();
		bool known = Store.config.ValueKind == System.Text.Json.JsonValueKind.Object
			&& Store.config.GetProperty("Abilitys").EnumerateArray().Any(a => a.GetProperty("Body").GetString() == req.body.ToString());
		if (s.user == null) rep.status = 0;
		else if (string.IsNullOrEmpty(req.nickname) || !known) rep.status = 2;
		else
			lock (Store.accounts)
			{
				if (Store.accounts.Values.Any(a => a.user != s.user && a.user.nickname == req.nickname)) rep.status = 3;
				else { s.user.body = req.body; s.user.nickname = req.nickname; if (!s.user.jbodys.Contains(req.body)) s.user.jbodys.Add(req.body); rep.status = 1; rep.user = s.user; }
			}
		Console.WriteLine("name " + req.nickname + " body " + req.body + " -> " + rep.status);
		s.Send(120, rep);
	}

	// 251 (called by HandlersRooms' SurvivalJoin): joins the survival room of that size code: status 1, 0 when not logged in.
	static void JoinSurvival(Session s, byte[] body)
	{
		Client251 req = Session.Read<Client251>(body);
		Server251 rep = new Server251();
		if (s.user != null)
			lock (survival)
			{
				if (!survival.ContainsKey(req.id)) survival[req.id] = new Dictionary<int, bool[]>();
				survival[req.id][s.user.id] = new bool[2];
				rep.status = 1;
			}
		Console.WriteLine("survival join " + (s.user != null ? s.user.username : "-") + " room " + req.id + " -> " + rep.status + (rep.status == 1 ? " (" + survival[req.id].Count + " in room)" : ""));
		s.Send(251, rep);
	}

	// 252 / 238: marks the member prepared / loaded in its survival room. The client reads no reply.
	[Request(252)]
	static void SurvivalPrepare(Session s, byte[] body) { Client252 req = Session.Read<Client252>(body); Mark(s, req.id, 0, "prepared"); }

	static void LoadingOK(Session s, byte[] body) { Client238 req = Session.Read<Client238>(body); Mark(s, req.id, 1, "loaded"); }

	static void Mark(Session s, int room, int what, string name)
	{
		Dictionary<int, bool[]> r;
		lock (survival)
		{
			if (s.user == null || !survival.TryGetValue(room, out r) || !r.ContainsKey(s.user.id)) { Console.WriteLine(name + ": not in room " + room); return; }
			r[s.user.id][what] = true;
			Console.WriteLine(name + " " + s.user.username + " room " + room + " (" + r.Values.Count(v => v[what]) + "/" + r.Count + ")");
		}
	}
}
