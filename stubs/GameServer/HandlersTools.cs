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

	// 0: adds num of a currency: type 1 gold (cash), 3 diamonds (coin); the user has no field for 2 (silver). No reply (the client reads none).
	[Request(0)]
	static void AddMoney(Session s, byte[] body)
	{
		Client0 req = Session.Read<Client0>(body);
		if (s.user == null) { Console.WriteLine("add money: not logged in"); return; }
		if (req.type == 1) s.user.cash += req.num; else if (req.type == 3) s.user.coin += req.num;
		Console.WriteLine("add money " + s.user.username + " type " + req.type + " +" + req.num + " -> cash " + s.user.cash + " coin " + s.user.coin);
	}

	// 120: status 1 with the user; 2 for an empty name, 3 when another user has it.
	[Request(120)]
	static void FirstBodyChoose(Session s, byte[] body)
	{
		Client120 req = Session.Read<Client120>(body);
		Server120 rep = new Server120();
		if (s.user == null) rep.status = 0;
		else if (string.IsNullOrEmpty(req.nickname)) rep.status = 2;
		else
			lock (Store.accounts)
			{
				if (Store.accounts.Values.Any(a => a.user != s.user && a.user.nickname == req.nickname)) rep.status = 3;
				else { s.user.body = req.body; s.user.nickname = req.nickname; rep.status = 1; rep.user = s.user; }
			}
		Console.WriteLine("name " + req.nickname + " body " + req.body + " -> " + rep.status);
		s.Send(120, rep);
	}

	// 300: status 1 with the id and the user's money; 3 when already unlocked.
	[Request(300)]
	static void SkillUnlock(Session s, byte[] body)
	{
		Client300 req = Session.Read<Client300>(body);
		Server300 rep = new Server300 { id = req.id };
		if (s.user != null)
		{
			if (s.user.skills.Any(k => k.id == req.id)) rep.status = 3;
			else { s.user.skills.Add(new Skill { id = req.id, level = 1 }); s.user.jskills.Add(req.id); rep.status = 1; }
			rep.cash = s.user.cash; rep.coin = s.user.coin;
			Console.WriteLine("skill unlock " + s.user.username + " " + req.id + " -> " + rep.status);
		}
		s.Send(300, rep);
	}

	// 301: status 1 with the skill one level up; 0 for a skill not unlocked.
	[Request(301)]
	static void SkillLevelUp(Session s, byte[] body)
	{
		Client301 req = Session.Read<Client301>(body);
		Server301 rep = new Server301();
		Skill k = s.user == null ? null : s.user.skills.FirstOrDefault(x => x.id == req.id);
		if (k != null) { k.level++; rep.status = 1; rep.skill = k; rep.skilldots = s.user.skilldots; }
		Console.WriteLine("skill level up " + req.id + " -> " + rep.status);
		s.Send(301, rep);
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

	[Request(238)]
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
