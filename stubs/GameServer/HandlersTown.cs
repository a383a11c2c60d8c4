// Stand-in handlers for the town panels: add money, shop, rank, day task, achievements, skills.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using protobuf;

public static partial class Handlers
{
	static int lastItemId = 0;

	/// <summary>The config row of sheet with that ID (default when missing).</summary>
	static JsonElement Row(string sheet, object id) { return Row(sheet, "ID", id); }
	static bool Has(JsonElement r) { return r.ValueKind == JsonValueKind.Object; }

	/// <summary>Puts num of good gid in the user's bag (a unique good one item each, others one stack) and returns them.</summary>
	static List<Item> AddItems(User u, int gid, int num)
	{
		JsonElement g = Row("GoodsItems", gid);
		List<Item> list = new List<Item>();
		int type = int.Parse(g.GetProperty("Type").GetString());
		for (int i = 0; i < (g.GetProperty("Sole").GetInt32() == 1 ? num : 1); i++)
			list.Add(new Item { id = Interlocked(), gid = gid, type = type, pos = 0, qhlevel = type <= 7 ? "1=0,2=0,3=0,4=0" : "0", num = g.GetProperty("Sole").GetInt32() == 1 ? 1 : num });
		u.items.AddRange(list);
		return list;
	}
	static int Interlocked() { return System.Threading.Interlocked.Increment(ref lastItemId); }

	// 0: the add-money request (UIBigMap btn1/btn2, Test): type 1 gold = cash; 3 diamonds = coin, and 2 (Test's "silver", no field
	// of its own; the map's second money button) = coin too, the user's other money;
	// answered with the money update 250 (no uid), as the client reads a money change.
	[Request(0)]
	static void AddMoney(Session s, byte[] body)
	{
		Client0 req = Session.Read<Client0>(body);
		User u = s.user;
		if (u == null) return;
		if (req.type == 1) u.cash += req.num; else if (req.type == 2 || req.type == 3) u.coin += req.num;
		s.Send(250, new Server250 { cash = u.cash, coin = u.coin });
	}

	// 108: buy from the normal shop at GoodsItem.Value each, paid in cash; 2 = not enough cash.
	[Request(108)]
	static void NormalBuy(Session s, byte[] body)
	{
		Client108 req = Session.Read<Client108>(body);
		if (BattleBuy(s, req)) return;
		User u = s.user;
		Server108 rep = new Server108();
		if (!Has(Row("Shops", req.id)) || req.num < 1) rep.status = 0;
		else if (u.cash < Row("GoodsItems", req.id).GetProperty("Value").GetInt32() * req.num) rep.status = 2;
		else { u.cash -= Row("GoodsItems", req.id).GetProperty("Value").GetInt32() * req.num; AddItems(u, req.id, req.num); rep.status = 1; }
		rep.cash = u.cash;
		s.Send(108, rep);
	}

	// 109: buy from the RMB shop at GoodsItem.Value2 each, paid in coin; 0 = refused.
	[Request(109)]
	static void RmbBuy(Session s, byte[] body)
	{
		Client109 req = Session.Read<Client109>(body);
		User u = s.user;
		Server109 rep = new Server109();
		int cost = Has(Row("RMBshops", req.id)) ? Row("GoodsItems", req.id).GetProperty("Value2").GetInt32() * req.num : -1;
		if (cost >= 0 && req.num > 0 && u.coin >= cost) { u.coin -= cost; rep.items.AddRange(AddItems(u, req.id, req.num)); rep.status = 1; }
		rep.coin = u.coin;
		s.Send(109, rep);
	}

	// 150: one page of the users ranked by the category's value (gold = 8: cash; the battle categories count nothing here).
	[Request(150)]
	static void Rank(Session s, byte[] body)
	{
		Client150 req = Session.Read<Client150>(body);
		Func<User, long> val = x => req.id == 8 ? x.cash : 0;
		List<User> all;
		lock (Store.accounts) all = Store.accounts.Values.Select(a => a.user).OrderByDescending(val).ThenBy(x => x.id).ToList();
		int size = Math.Max(1, req.pagesize), pages = Math.Max(1, (all.Count + size - 1) / size), page = Math.Min(Math.Max(1, req.page), pages);
		Server150 rep = new Server150 { status = 1, page = page, pages = pages, num = all.IndexOf(s.user) + 1, val = val(s.user) };
		rep.data.AddRange(all.Skip((page - 1) * size).Take(size).Select((x, i) => new Sort { nickname = x.nickname == "" ? x.username : x.nickname, num = (page - 1) * size + i + 1, val = val(x) }));
		s.Send(150, rep);
	}

	// 141: claim the day task's MissionRate rewards once it is done (status 1); 0 otherwise.
	[Request(141)]
	static void DayTaskAward(Session s, byte[] body)
	{
		Client141 req = Session.Read<Client141>(body);
		User u = s.user;
		Server141 rep = new Server141 { task = u.daytask };
		JsonElement m = Row("MissionRates", u.daytask.id);
		if (req.id == u.daytask.id && u.daytask.status == 1 && Has(m))
		{
			u.cash += m.GetProperty("Reward1").GetInt32(); u.coin += m.GetProperty("Reward2").GetInt32();
			foreach (JsonElement g in m.GetProperty("Reward3").EnumerateArray()) rep.items.AddRange(AddItems(u, g.GetInt32(), 1));
			u.daytask.status = 2; rep.status = 1;
		}
		rep.cash = u.cash; rep.coin = u.coin;
		s.Send(141, rep);
	}

	// 142: replace a day task not yet claimed with the next MissionRate row, from nothing done.
	[Request(142)]
	static void DayTaskReset(Session s, byte[] body)
	{
		User u = s.user;
		Server142 rep = new Server142();
		if (u.daytask.status != 2)
		{
			List<int> ids = Store.config.GetProperty("MissionRates").EnumerateArray().Select(r => r.GetProperty("ID").GetInt32()).ToList();
			u.daytask = new DayTask { id = ids[(ids.IndexOf(u.daytask.id) + 1) % ids.Count] };
			rep.status = 1;
		}
		rep.task = u.daytask; rep.cash = u.cash; rep.coin = u.coin;
		s.Send(142, rep);
	}

	// 131: claim an achievement's reward (Reward2 "1=cash" / "2=coin"): 3 not reached, 2 claimed, 4 none; then the achievements (130).
	[Request(131)]
	static void AchieveAward(Session s, byte[] body)
	{
		Client131 req = Session.Read<Client131>(body);
		User u = s.user;
		UpdateCjs(u);
		Cj cj = u.cjs.FirstOrDefault(c => c.id == req.id);
		JsonElement a = Row("Achievements", req.id);
		Server131 rep = new Server131();
		if (cj == null || cj.flag == 0 || !Has(a)) rep.status = 3;
		else if (cj.flag == 2) rep.status = 2;
		else if (a.GetProperty("Reward").GetInt32() == 0) rep.status = 4;
		else
		{
			string[] r = a.GetProperty("Reward2").GetString().Split('=');
			if (r[0] == "1") u.cash += int.Parse(r[1]); else if (r[0] == "2") u.coin += int.Parse(r[1]);
			cj.flag = 2; cj.status = 1; rep.status = 1;
		}
		s.Send(131, rep);
		if (rep.status == 1) { Server130 all = new Server130 { cjdots = u.cjdots }; all.cjs.AddRange(u.cjs); s.Send(130, all); s.Send(250, new Server250 { cash = u.cash, coin = u.coin }); }
	}

	// 300: unlock a skill at its Skilltype price (type 2: CostRMB in coin, else Cost in cash); 2 = not enough, 3 = unlocked.
	[Request(300)]
	static void SkillUnlock(Session s, byte[] body)
	{
		Client300 req = Session.Read<Client300>(body);
		User u = s.user;
		JsonElement t = Row("Skilltypes", req.id);
		Server300 rep = new Server300 { id = req.id };
		if (!Has(t)) rep.status = 0;
		else if (u.jskills.Contains(req.id)) rep.status = 3;
		else if (req.type == 2 ? u.coin < t.GetProperty("CostRMB").GetInt32() : u.cash < t.GetProperty("Cost").GetInt32()) rep.status = 2;
		else
		{
			if (req.type == 2) u.coin -= t.GetProperty("CostRMB").GetInt32(); else u.cash -= t.GetProperty("Cost").GetInt32();
			u.jskills.Add(req.id); rep.status = 1;
		}
		rep.cash = u.cash; rep.coin = u.coin;
		s.Send(300, rep);
	}

	// 301: raise an unlocked skill one level for a skill dot: 2 locked, 3 a fifth skill, 4 at level 5, 5 no dots; in the
	// tutorial battle a new account (nothing unlocked) has the skill it learns unlocked.
	[Request(301)]
	static void SkillLevel(Session s, byte[] body)
	{
		Client301 req = Session.Read<Client301>(body);
		User u = s.user;
		Skill sk = u.skills.FirstOrDefault(k => k.id == req.id);
		Server301 rep = new Server301();
		if (s.tutorial && u.jskills.Count == 0 && Has(Row("Skilltypes", req.id))) u.jskills.Add(req.id); // the tutorial's learn: its skill is unlocked then
		if (!u.jskills.Contains(req.id)) rep.status = 2;
		else if (sk == null && u.skills.Count(k => k.level > 0) >= 4) rep.status = 3;
		else if (sk != null && sk.level >= 5) rep.status = 4;
		else if (u.skilldots < 1) rep.status = 5;
		else
		{
			if (sk == null) u.skills.Add(sk = new Skill { id = req.id });
			sk.level++; u.skilldots--; rep.status = 1; rep.skill = sk;
		}
		rep.skilldots = u.skilldots;
		s.Send(301, rep);
	}
}
