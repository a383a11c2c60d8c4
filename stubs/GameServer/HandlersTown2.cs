// Stand-in handlers for the role panel (equip, intensify, body) and the rest of the skill tree (302-304).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using protobuf;

public static partial class Handlers
{
	// 106: type 1 wears item id at pos (what was worn there comes off: oids), else takes it off; ids = all worn items.
	[Request(106)]
	static void EquipChange(Session s, byte[] body)
	{
		Client106 req = Session.Read<Client106>(body);
		User u = s.user;
		Item it = u.items.FirstOrDefault(i => i.id == req.id);
		Server106 rep = new Server106();
		if (it != null && it.type <= 9 && (req.type != 1 || req.pos >= 1 && req.pos <= 6))
		{
			List<Item> off = req.type == 1 ? u.items.Where(i => i != it && i.pos == req.pos).ToList() : new List<Item> { it };
			foreach (Item o in off) o.pos = 0;
			if (req.type == 1) it.pos = req.pos;
			rep.oids.AddRange(off.Select(o => o.id));
			rep.ids.AddRange(u.items.Where(i => i.pos != 0).Select(i => i.id));
			rep.status = 1;
		}
		s.Send(106, rep);
	}

	// 111: raise one of an item's four intensify levels ("1=a,2=b,3=c,4=d"), type = Intensifytype; costs GoldRange * L * L * Value / 100 cash
	// (L = the item's levels + 1) and succeeds with chance 0.8^(L-1) (4 = failed, cash spent); 3 = not enough cash.
	[Request(111)]
	static void Intensify(Session s, byte[] body)
	{
		Client111 req = Session.Read<Client111>(body);
		User u = s.user;
		Item it = u.items.FirstOrDefault(i => i.id == req.id);
		JsonElement t = Row("Intensifytypes", req.type);
		Server111 rep = new Server111 { sid = req.id };
		if (it == null || it.type > 7 || !Has(t)) rep.status = 0;
		else
		{
			int[] lv = it.qhlevel.Split(',').Select(p => int.Parse(p.Split('=')[1])).ToArray();
			int l = lv.Sum() + 1, cost = t.GetProperty("GoldRange").GetInt32() * l * l * Row("GoodsItems", it.gid).GetProperty("Value").GetInt32() / 100;
			if (u.cash < cost) rep.status = 3;
			else
			{
				u.cash -= cost;
				if (Random.Shared.NextDouble() < Math.Pow(0.8, l - 1)) { lv[req.type - 1]++; rep.status = 1; } else rep.status = 4;
				it.qhlevel = string.Join(",", lv.Select((v, i) => (i + 1) + "=" + v));
			}
			rep.qhlevel = it.qhlevel;
		}
		rep.cash = u.cash; rep.coin = u.coin;
		s.Send(111, rep);
	}

	static bool HasBody(User u, int b) { return u.jbodys.Contains(b) || u.body == b; }

	// 161: unlock a body at its Ability Cost in coin: 2 = owned, 3 = not enough coin.
	[Request(161)]
	static void BodyUnlock(Session s, byte[] body)
	{
		Client161 req = Session.Read<Client161>(body);
		User u = s.user;
		JsonElement a = Store.config.GetProperty("Abilitys").EnumerateArray().FirstOrDefault(r => r.GetProperty("Body").ToString() == req.body.ToString());
		Server161 rep = new Server161();
		if (!Has(a)) rep.status = 0;
		else if (HasBody(u, req.body)) rep.status = 2;
		else if (u.coin < a.GetProperty("Cost").GetInt32()) rep.status = 3;
		else
		{
			u.coin -= a.GetProperty("Cost").GetInt32();
			if (u.body != 0 && !u.jbodys.Contains(u.body)) u.jbodys.Add(u.body);
			u.jbodys.Add(req.body); rep.status = 1;
		}
		rep.bodys.AddRange(u.jbodys); rep.coin = u.coin;
		s.Send(161, rep);
	}

	// 162: change to an owned body; 2 = not unlocked.
	[Request(162)]
	static void BodyChange(Session s, byte[] body)
	{
		Client162 req = Session.Read<Client162>(body);
		User u = s.user;
		Server162 rep = new Server162 { body = req.body, status = HasBody(u, req.body) ? 1 : 2 };
		if (rep.status == 1) u.body = req.body;
		s.Send(162, rep);
	}

	// 302: buy colour pos (1-4) of a learned skill; it takes a material from SkillGems: 2 not learned, 3 owned, 4 no material.
	[Request(302)]
	static void SkillColour(Session s, byte[] body)
	{
		Client302 req = Session.Read<Client302>(body);
		User u = s.user;
		Skill sk = u.skills.FirstOrDefault(k => k.id == req.id && k.level > 0);
		JsonElement gem = Row("SkillGems", req.pos);
		Item mat = Has(gem) ? u.items.FirstOrDefault(i => i.gid.ToString() == gem.GetProperty("GemID").ToString() && i.num > 0) : null;
		Server302 rep = new Server302();
		if (sk == null) rep.status = 2;
		else if (Qh(sk, req.pos) == 1) rep.status = 3;
		else if (mat == null) rep.status = 4;
		else { mat.num--; SetQh(sk, req.pos); rep.status = 1; rep.skill = sk; rep.id = mat.id; rep.num = mat.num; }
		s.Send(302, rep);
	}
	static int Qh(Skill k, int p) { return p == 1 ? k.qh1 : p == 2 ? k.qh2 : p == 3 ? k.qh3 : p == 4 ? k.qh4 : 0; }
	static void SetQh(Skill k, int p) { if (p == 1) k.qh1 = 1; else if (p == 2) k.qh2 = 1; else if (p == 3) k.qh3 = 1; else if (p == 4) k.qh4 = 1; }

	// 303: switch a learned skill to an owned colour (nowqh); 2 = not owned.
	[Request(303)]
	static void SkillSwitch(Session s, byte[] body)
	{
		Client303 req = Session.Read<Client303>(body);
		Skill sk = s.user.skills.FirstOrDefault(k => k.id == req.id && k.level > 0);
		Server303 rep = new Server303();
		if (sk == null || Qh(sk, req.pos) != 1) rep.status = 2;
		else { sk.nowqh = req.pos; rep.status = 1; rep.skill = sk; }
		s.Send(303, rep);
	}

	// 304: reset: every skill level goes back to the skill dots.
	[Request(304)]
	static void SkillResetAll(Session s, byte[] body)
	{
		User u = s.user;
		Server304 rep = new Server304 { status = 1 };
		foreach (Skill k in u.skills) { u.skilldots += k.level; k.level = 0; }
		rep.skills.AddRange(u.skills); rep.cash = u.cash; rep.skilldots = u.skilldots;
		s.Send(304, rep);
	}
}
