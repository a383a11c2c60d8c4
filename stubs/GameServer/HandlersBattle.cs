// Stand-in for the game server's battles: one battle per room. Each member's action is relayed to all members
// with the pushes the client reads (221/242/225 move, 223 rest, 263 recovery, 227/232/230 skill, 234/235 barriers, 236/237 buffs, 239/240 loading,
// 247 result, 108/110 shop);
// damage and hp/mp come from the skill rows (SlgSkills) and the body rows (Abilitys) of the client's config.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using protobuf;

public class Battle
{
	public int room, map, lx, lives = 3, seconds = 300, a, b;   // a, b: kills of group 1 and 2
	public List<Fighter> fighters = new List<Fighter>();
	public List<protobuf.Barrier> barriers = new List<protobuf.Barrier>();
	public bool over;
	public Timer timer;
	public Fighter Of(Session s) { return fighters.FirstOrDefault(f => f.s == s); }
	public Fighter Of(int uid) { return fighters.FirstOrDefault(f => f.w.uid == uid); }
	public void All(short id, global::ProtoBuf.IExtensible m) { foreach (Fighter f in fighters) if (f.s != null) try { f.s.Send(id, m); } catch (Exception) { } }
}

public class Fighter { public Session s; /* null for a PvE map's monster */ public WarUser w; public bool loaded; public int kills, deaths, exp, inLv; public List<int> skills = new List<int>(); }

public static partial class Handlers
{
	public static readonly Dictionary<Session, Battle> battles = new Dictionary<Session, Battle>();
	static JsonElement? BRow(string sheet, string key, string id)
	{
		foreach (JsonElement r in Store.config.GetProperty(sheet).EnumerateArray()) if (r.GetProperty(key).ToString() == id) return r;
		return null;
	}
	/// <summary>The battle of the member's room, made on the room's first battle message from the war users its start
	/// (212) carried; none when the room has not started or the battle is over.</summary>
	static Battle BattleOf(Session s)
	{
		Battle bt;
		lock (battles)
		{
			GameRoom r;
			lock (GameRoom.all) r = GameRoom.Of(s);
			if (!battles.TryGetValue(s, out bt) || r != null && r.id != bt.room)
				lock (GameRoom.all)
				{
					if (r == null || !r.started || r.mine || r.size != 0) return null;
					bt = new Battle { room = r.id, lx = r.lx };
					JsonElement? pvp = BRow("PvproomAs", "ID", "1");
					if (pvp != null) { bt.lives = pvp.Value.GetProperty("Life").GetInt32(); bt.seconds = pvp.Value.GetProperty("Time").GetInt32(); }
					Server212 start = BattleStart(r);
					foreach (Session m in r.Members)
					{
						Fighter f = new Fighter { s = m, w = start.warusers.First(w => w.uid == m.user.id) };
						foreach (Skill k in m.user.skills) f.skills.Add(k.id);
						bt.fighters.Add(f);
						battles[m] = bt;
					}
					foreach (WarUser w in start.warusers.Where(w => w.ulx != 0)) bt.fighters.Add(new Fighter { w = w, loaded = true });   // the PvE map's monsters
				}
		}
		return bt.over ? null : bt;
	}

	// 238 loaded: 239 {uid} to all; when everyone has loaded, 240 and each role's first action bar (223) to all;
	// the battle's clock starts. Outside a
	// room battle: the test bot's survival loading (HandlersTools).
	[Request(238)]
	static void Loaded(Session s, byte[] body)
	{
		Battle bt = BattleOf(s); if (bt == null) { LoadingOK(s, body); return; }
		lock (bt)
		{
			Fighter f = bt.Of(s); if (f.loaded) return;
			f.loaded = true;
			bt.All(239, new Server239 { uid = f.w.uid });
			if (bt.fighters.All(x => x.loaded))
			{
				bt.All(240, new Server239());
				foreach (Fighter x in bt.fighters.Where(x => x.s != null)) x.s.Send(223, new Server223 { uid = x.w.uid, type = 1, time = Bar(x) });
				if (bt.lx == 0) bt.timer = new Timer(o => { lock (bt) End(bt); }, null, bt.seconds * 1000, Timeout.Infinite);
			}
		}
	}

	// 220 move {xys path}: refused (0) past the move range or onto a taken cell; else 221 (path, delay), 242 (walk) and
	// 225 (arrived) to all.
	[Request(220)]
	static void Move(Session s, byte[] body)
	{
		Client220 req = Session.Read<Client220>(body);
		Battle bt = BattleOf(s); if (bt == null) return;
		lock (bt)
		{
			Fighter f = bt.Of(s);
			string to = req.xys.Count > 0 ? req.xys[req.xys.Count - 1] : null;
			bool ok = to != null && f.w.hp > 0 && req.xys.Count <= f.w.move + 1 && !bt.fighters.Any(x => x != f && x.w.xy == to);
			s.Send(220, new Server220 { status = ok ? 1 : 0 });
			if (!ok) return;
			f.w.xy = to;
			Server221 go = new Server221 { uid = f.w.uid, time = 200 };
			go.xys.AddRange(req.xys);
			bt.All(221, go);
			bt.All(242, new Server242 { uid = f.w.uid });
			bt.All(225, new Server225 { uid = f.w.uid, status = 0, exy = to });
		}
	}

	// A role's action bar in ms: 1 s at Act 100, shorter the higher its Act.
	static int Bar(Fighter f) { return 100000 / Math.Max(1, f.w.act); }

	// 222 rest (1) / defend (2): the role's action bar again, 223 to the member.
	[Request(222)]
	static void Rest(Session s, byte[] body)
	{
		Client222 req = Session.Read<Client222>(body);
		Battle bt = BattleOf(s); if (bt == null) return;
		Fighter f = bt.Of(s);
		s.Send(222, new Server222 { status = 1 });
		s.Send(223, new Server223 { uid = f.w.uid, type = req.type, time = Bar(f) });
	}

	// 262 the action bar ended: a living role recovers its HPRec / MPRec (Abilitys), up to its max; 263 {uid, hp, mp} to all.
	// One outside any battle here is the tutorial's (it runs on the client).
	[Request(262)]
	static void ActionBarEnd(Session s, byte[] body)
	{
		Battle bt = BattleOf(s); if (bt == null) { s.tutorial = true; return; }
		lock (bt)
		{
			Fighter f = bt.Of(s);
			if (f.w.hp <= 0) return;
			f.w.hp = Math.Min(f.w.maxhp, f.w.hp + f.w.hpRec); f.w.mp = Math.Min(f.w.maxmp, f.w.mp + f.w.mpRec);
			bt.All(263, new Server263 { uid = f.w.uid, hp = f.w.hp, mp = f.w.mp });
		}
	}

	static int Grid(string a, string b)
	{
		string[] p = a.Split(','), q = b.Split(',');
		return Math.Abs(int.Parse(p[0]) - int.Parse(q[0])) + Math.Abs(int.Parse(p[1]) - int.Parse(q[1]));
	}

	// 226 skill {skill row id, xy}: refused (12) for an unknown skill or a cell out of its range, (13) without the mp.
	// Else 226 ok, 227 (cast, mp paid) and 232 (release) to all, then 230 with each target's hp in the area From[0]
	// around xy: physical PAtk + phyAtk - phyDef, magic MAtk + magAtk - magDef (at least 1), crit x criValue/100.
	// A target at 0 hp dies: its killer's side scores; 277 relives a player while it has lives left; the kill count ends it.
	// A PvE map's monsters are targets as the players are.
	[Request(226)]
	static void CastSkill(Session s, byte[] body)
	{
		Client226 req = Session.Read<Client226>(body);
		Battle bt = BattleOf(s); if (bt == null) return;
		lock (bt)
		{
			Fighter f = bt.Of(s);
			JsonElement? row = BRow("SlgSkills", "ID", req.skill.ToString());
			if (row == null || f.w.hp <= 0 || req.xy == null || !req.xy.Contains(',') || Grid(f.w.xy, req.xy) > row.Value.GetProperty("Range")[0].GetInt32())
			{ s.Send(226, new Server226 { status = 12 }); return; }
			JsonElement k = row.Value;
			int mpCost = k.GetProperty("MPCost").GetInt32();
			if (f.w.mp < mpCost) { s.Send(226, new Server226 { status = 13 }); return; }
			f.w.mp -= mpCost;
			s.Send(226, new Server226 { status = 1 });
			bt.All(227, new Server227 { uid = f.w.uid, skill = req.skill, xy = req.xy, hp = f.w.hp, mp = f.w.mp });
			bt.All(232, new Server232 { status = 1, skill = req.skill, uid = f.w.uid });
			int area = k.GetProperty("From")[0].GetInt32(), pAtk = k.GetProperty("PAtk").GetInt32(), mAtk = k.GetProperty("MAtk").GetInt32();
			bool crit = new Random().Next(100) < f.w.cri;
			Server230 hit = new Server230 { skill = req.skill, uid = f.w.uid, bjflag = crit ? 1 : 0 };
			List<Fighter> dead = new List<Fighter>(), struck = new List<Fighter>();
			foreach (Fighter t in bt.fighters)
			{
				if (t.w.group == f.w.group || t.w.hp <= 0 || Grid(t.w.xy, req.xy) > area) continue;
				struck.Add(t);
				int dmg = (pAtk > 0 ? Math.Max(1, pAtk + f.w.phyAtk - t.w.phyDef) : 0) + (mAtk > 0 ? Math.Max(1, mAtk + f.w.magAtk - t.w.magDef) : 0);
				if (crit) dmg = dmg * f.w.criValue / 100;
				t.w.hp = Math.Max(0, t.w.hp - dmg);
				hit.kills.Add(new WarUser { uid = t.w.uid, hp = t.w.hp });
				if (t.w.hp == 0) dead.Add(t);
			}
			bt.All(230, hit);
			Buffs(bt, f, k, struck);
			Barriers(bt, f, k, req.xy, area);
			if (bt.lx < 0) ModeSkill(bt, f, req.xy, area, pAtk + mAtk, dead);
			foreach (Fighter t in dead)
			{
				t.deaths++; f.kills++;
				GainExp(bt, f, t.w.level);
				if (f.w.group == 1) bt.a++; else bt.b++;
				if (t.s != null && t.deaths < bt.lives)   // a monster stays dead
				{
					Fighter back = t;
					new Timer(o => { lock (bt) { if (bt.over) return; back.w.hp = back.w.maxhp; back.w.mp = back.w.maxmp; bt.All(277, new Server277 { waruser = back.w, num = bt.lives - back.deaths, type = 1 }); } }, null, 10000, Timeout.Infinite);
				}
			}
			if (bt.lx == 0 && (bt.a >= bt.lives || bt.b >= bt.lives)) End(bt);
		}
	}

	// A skill's buffs (SlgBuffs ids; "0" none): BUFFSelf on the caster, BUFF on each target struck. The holder's stats
	// rise by the buff rows: 236 {uid, buffids, the stats} to all; after the longest Continue in action bars of the
	// holder they fall back: 237 to all.
	static void Buffs(Battle bt, Fighter f, JsonElement k, List<Fighter> struck)
	{
		foreach ((string key, List<Fighter> on) in new[] { ("BUFFSelf", new List<Fighter> { f }), ("BUFF", struck) })
		{
			List<JsonElement> rows = k.GetProperty(key).EnumerateArray().Select(x => BRow("SlgBuffs", "ID", x.GetString())).Where(r => r != null).Select(r => r.Value).ToList();
			if (rows.Count == 0) continue;
			foreach (Fighter t in on)
			{
				Server236 add = new Server236(); add.buffs.Add(Buffed(t, rows, 1));
				bt.All(236, add);
				new Timer(o => { lock (bt) { if (bt.over) return; Server237 off = new Server237(); off.buffs.Add(Buffed(t, rows, -1)); bt.All(237, off); } },
					null, rows.Max(r => r.GetProperty("Continue").GetInt32()) * Bar(t), Timeout.Infinite);
			}
		}
	}
	static Buff Buffed(Fighter t, List<JsonElement> rows, int sign)
	{
		WarUser w = t.w;
		Func<string, int> d = n => sign * rows.Sum(r => r.GetProperty(n).GetInt32());
		w.move += d("Move"); w.view += d("View"); w.phyAtk += d("PhyAtk"); w.magAtk += d("MagAtk"); w.phyDef += d("PhyDef"); w.magDef += d("MagDef");
		w.cri += d("Cri"); w.criValue += d("CriValue"); w.conRes += d("ConRes"); w.hpRec += d("HPRec"); w.mpRec += d("MPRec");
		return new Buff { uid = w.uid, buffids = string.Join("|", rows.Select(r => r.GetProperty("ID").ToString())), act = w.act, move = w.move, view = w.view,
			phyAtk = w.phyAtk, magAtk = w.magAtk, phyDef = w.phyDef, magDef = w.magDef, cri = w.cri, criValue = w.criValue, conRes = w.conRes, hpRec = w.hpRec, mpRec = w.mpRec };
	}

	// A kill's exp: the victim's level's DeadExp (SlgLvs). 244 the killer's total exp to the killer; each level
	// filled (LvUpExp totals, as the client counts them) raises the level and gives a skill dot: 245 the stats at the
	// new level to all.
	static void GainExp(Battle bt, Fighter f, int lv)
	{
		JsonElement? row = BRow("SlgLvs", "Lv", lv.ToString()); if (row == null) return;
		int gain = row.Value.GetProperty("DeadExp").GetInt32();
		f.exp += gain; f.inLv += gain;
		f.s.Send(244, new Server244 { exp = f.exp });
		for (int cap = Cap(f.w.level); cap > 0 && f.inLv >= cap; cap = Cap(f.w.level))
		{
			f.inLv -= cap;
			WarUser up = War(f.s, f.w.group, f.w.xy, f.w.level + 1);
			up.subteam = f.w.subteam; up.hp = Math.Min(up.maxhp, f.w.hp + up.maxhp - f.w.maxhp); up.mp = Math.Min(up.maxmp, f.w.mp + up.maxmp - f.w.maxmp);
			f.w = up; f.s.user.skilldots++;   // a skill dot a level
			bt.All(245, new Server245 { user = up });
		}
	}
	static int Cap(int lv)
	{
		JsonElement? r = BRow("SlgLvs", "Lv", lv.ToString()), q = BRow("SlgLvs", "Lv", (lv - 1).ToString());
		return r == null ? 0 : r.Value.GetProperty("LvUpExp").GetInt32() - (q == null ? 0 : q.Value.GetProperty("LvUpExp").GetInt32());
	}

	// The 3v3's end (kill count or time): 247 to each member: the winning group (0 a draw), the kill counts and
	// each fighter's kills.
	static void End(Battle bt)
	{
		if (bt.over) return;
		bt.over = true;
		if (bt.timer != null) bt.timer.Dispose();
		Server247 rep = new Server247 { team = bt.a > bt.b ? 1 : bt.b > bt.a ? 2 : 0, type = bt.lx, numa = bt.a, numb = bt.b, room = new Room { id = bt.room } };
		foreach (Fighter f in bt.fighters) rep.sorts.Add(new Sort { nickname = f.w.nickname, num = f.deaths, val = f.kills });
		bt.All(247, rep);
		foreach (Fighter f in bt.fighters) try { Fought(f.s); TaskDone(f.s, 2, f.kills); } catch (Exception) { }
		
		Console.WriteLine("battle " + bt.room + " over: " + bt.a + ":" + bt.b);
	}

	// 246 learn a skill in battle {skill row id}: 246 with the member's battle skills.
	[Request(246)]
	static void LearnInBattle(Session s, byte[] body)
	{
		Client246 req = Session.Read<Client246>(body);
		Battle bt = BattleOf(s); if (bt == null) return;
		Fighter f = bt.Of(s);
		bool ok = BRow("SlgSkills", "ID", req.skill.ToString()) != null && !f.skills.Contains(req.skill);
		if (ok) f.skills.Add(req.skill);
		Server246 rep = new Server246 { status = ok ? 1 : 0, num = f.skills.Count };
		rep.skills.Add(req.skill);
		s.Send(246, rep);
	}

	// 108 in a battle (rid its room): the normal shop's item into the member's battle bag (a new pid, not worn) at
	// GoodsItem.Value each, paid in cash; 0 not in the shop, 2 not enough cash. The reply carries the whole bag.
	static bool BattleBuy(Session s, Client108 req)
	{
		Battle bt = BattleOf(s); if (bt == null || req.rid != bt.room) return false;
		lock (bt)
		{
			Fighter f = bt.Of(s);
			JsonElement? g = BRow("Shops", "ID", req.id.ToString()) == null ? null : BRow("GoodsItems", "ID", req.id.ToString());
			int cost = g == null || req.num < 1 ? -1 : g.Value.GetProperty("Value").GetInt32() * req.num;
			Server108 rep = new Server108 { status = cost < 0 ? 0 : s.user.cash < cost ? 2 : 1 };
			if (rep.status == 1)
			{
				s.user.cash -= cost;
				for (int i = 0; i < req.num; i++) f.w.equips.Add(new Equip { id = req.id, pid = Interlocked(), status = 0 });
			}
			rep.items.AddRange(f.w.equips); rep.cash = s.user.cash;
			s.Send(108, rep);
		}
		return true;
	}

	// 110 sell from the battle bag {rid, pid}: a quarter of GoodsItem.Value back in cash (the price the shop shows);
	// 3 no battle in that room, 0 no such item, 2 the item is worn. The reply carries the whole bag.
	[Request(110)]
	static void BattleSell(Session s, byte[] body)
	{
		Client110 req = Session.Read<Client110>(body);
		Battle bt = BattleOf(s);
		Server110 rep = new Server110 { status = 3 };
		if (bt != null && req.rid == bt.room)
			lock (bt)
			{
				Fighter f = bt.Of(s);
				Equip e = f.w.equips.FirstOrDefault(q => q.pid == req.pid);
				rep.status = e == null ? 0 : e.status == 1 ? 2 : 1;
				if (rep.status == 1)
				{
					f.w.equips.Remove(e);
					s.user.cash += BRow("GoodsItems", "ID", e.id.ToString()).Value.GetProperty("Value").GetInt32() / 4;
				}
				rep.items.AddRange(f.w.equips);
			}
		rep.cash = s.user.cash;
		s.Send(110, rep);
	}

	// 295 emote {msg}: 295 {uid, msg} to every member of the battle.
	[Request(295)]
	static void Emote(Session s, byte[] body)
	{
		Client295 req = Session.Read<Client295>(body);
		Battle bt = BattleOf(s); if (bt == null) return;
		bt.All(295, new Server295 { uid = s.user.id, msg = req.msg });
	}
}
