// Stand-in for the game server: the parts of a battle each mode has of its own (50v50 mine, survival, PvE). The rank
// board (282), resource and item pickups (283/284, 258), equip changes (289), leaving (275 → 276), relives (280 → 277,
// the egg 279), the mine income (274), crystal damage (273), the survival map shrink (259) and result (290), computed
// from the room (GameRoom), its members and the config sheets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using protobuf;

public static partial class Handlers
{
	/// <summary>What a mode battle keeps beside its room: each member's war unit and start cell, relives left,
	/// counts (kills, damage, hurt, cure, move), the dead, the crystals and the taken resources.</summary>
	public class ModeState
	{
		public readonly Dictionary<int, WarUser> users = new Dictionary<int, WarUser>();
		public readonly Dictionary<int, string> starts = new Dictionary<int, string>();
		public readonly Dictionary<int, int> relives = new Dictionary<int, int>();
		public readonly Dictionary<int, long[]> counts = new Dictionary<int, long[]>();
		public readonly HashSet<int> dead = new HashSet<int>(), taken = new HashSet<int>();
		public readonly HashSet<long> picked = new HashSet<long>();
		public readonly List<XyId> items = new List<XyId>(); // the survival map's things (EquipStart)
		public readonly List<Sj> sjs = new List<Sj>();
		public int life, size;
		public Timer timer;
		public long[] Count(int uid) { long[] c; if (!counts.TryGetValue(uid, out c)) counts[uid] = c = new long[5]; return c; }
	}
	static readonly Dictionary<int, ModeState> modes = new Dictionary<int, ModeState>();
	public const int ReliveSeconds = 10; // the client's own death countdown (SetDiedDaoJiShi(10))

	static ModeState Mode(GameRoom r) { ModeState m; lock (modes) if (!modes.TryGetValue(r.id, out m)) modes[r.id] = m = new ModeState(); return m; }
	static GameRoom RoomOf(Session s, int id) { GameRoom r = GameRoom.Get(id) ?? GameRoom.Of(s); return r != null && r.Members.Contains(s) ? r : null; }

	/// <summary>A mode battle started or a member joined it (mine 272, survival 254): keeps the war units, the
	/// relives the sheet gives (PvproomBs / PvpRoomcs / PveMaps Life), puts a survival row's EquipStart and BuffStart on the map
	/// (into its start) and starts the mode's timed pushes.</summary>
	public static void ModeStarted(GameRoom r, IEnumerable<WarUser> users, IEnumerable<Sj> sjs = null, Session joiner = null, Server254 start = null)
	{
		ModeState m = Mode(r);
		JsonElement row = r.mine ? Row("PvproomBs", "ID", 1) : r.size != 0 ? Row("PvpRoomcs", "ID", r.size) : Row("PveMaps", "ID", r.map);
		m.life = Int(row, "Life", 1);
		foreach (WarUser w in users)
			if (!m.users.ContainsKey(w.uid)) { m.users[w.uid] = w; m.starts[w.uid] = w.xy; m.relives[w.uid] = m.life; }
		List<Session> members = r.Members.ToList();
		System.Threading.Tasks.Task.Run(() => { lock (battles) // outside the room lock: BattleOf locks battles, then the rooms
		{
			Battle bt = battles.Values.FirstOrDefault(b => b.room == r.id && !b.over) ?? new Battle { room = r.id, lx = -1, lives = int.MaxValue } /* lx -1: a mode battle (no 3v3 clock or end) */;
			foreach (Session s in members) if (m.users.ContainsKey(s.user.id) && bt.Of(s) == null) { bt.fighters.Add(new Fighter { s = s, w = m.users[s.user.id] }); battles[s] = bt; }
		} });
		if (sjs != null && m.sjs.Count == 0) m.sjs.AddRange(sjs.Select(j => new Sj { id = j.id, hp = j.hp, status = j.status }));
		if (r.mine && joiner != null)
		{
			joiner.Send(240, new Client0()); // all loaded: the mine loading waits for it before it sends its 238
			r.Push(280, new Server280 { waruser = m.users[joiner.user.id] }, joiner); // the others add the new role
		}
		if (m.timer != null) return;
		if (r.mine)
		{
			int every = Int(row, "AwardTime", 60), gain = Int(row, "AwardValue", 0);
			bool gold = r.id != -5 && (row.ValueKind != JsonValueKind.Object || row.GetProperty("AwardType").ToString() == "1"); // -5: the client's coin room
			m.timer = new Timer(_ => { lock (GameRoom.all) foreach (Session s in r.Members)
				{
					if (gold) s.user.cash += gain; else s.user.coin += gain;
					try { s.Send(274, new Server274 { id = r.id, cash = s.user.cash, coin = s.user.coin }); } catch (Exception) { }
				} }, null, every * 1000, every * 1000);
		}
		else if (r.size != 0)
		{
			m.size = Int(row, "MapSize", 20);
			if (start != null) { Spread(row, "EquipStart", r.id, m.size, start.items); Spread(row, "BuffStart", r.id * 2, m.size, start.buffs); m.items.AddRange(start.items); }
			int every = Int(row, "MapShrink", 120), min = Int(row, "MapShrinkMin", m.size);
			m.timer = new Timer(_ => { lock (GameRoom.all) if (m.size > min)
				{
					m.size = Math.Max(min, m.size - (m.size - min + 1) / 2);
					r.Push(259, new Server259 { mapsize = m.size });
				} }, null, every * 1000, every * 1000);
		}
	}

	// The row's "id=count|..." things on cells spread over the size x size map, pids numbered from seed.
	static void Spread(JsonElement row, string field, int seed, int size, List<XyId> into)
	{
		JsonElement v;
		if (row.ValueKind != JsonValueKind.Object || !row.TryGetProperty(field, out v)) return;
		foreach (string part in v.GetString().Split('|'))
		{
			string[] kv = part.Split('=');
			for (int c = 0; kv.Length == 2 && c < int.Parse(kv[1]); c++)
			{
				int n = into.Count;
				into.Add(new XyId { id = int.Parse(kv[0]), pid = seed * 1000L + n, x = 1 + (n * 7 + 3) % (size - 2), y = 1 + (n * 5 + 4) % (size - 2) });
			}
		}
	}

	/// <summary>After a skill of f at xy (area cells) in a mode battle: a crystal in the area takes the skill's damage
	/// and the skill's dead die the mode's way (ModeDied), not the 3v3's.</summary>
	static void ModeSkill(Battle bt, Fighter f, string xy, int area, int damage, List<Fighter> dead)
	{
		lock (GameRoom.all)
		{
			GameRoom r = GameRoom.Get(bt.room);
			if (r == null) return;
			foreach (Sj c in Mode(r).sjs.ToList())
				if (CrystalCells(c.id).Any(k => Grid(k, xy) <= area)) CrystalHit(r, c.id, damage + f.w.phyAtk, f.w.group);
			foreach (Fighter t in dead) { Mode(r).Count(f.w.uid)[0]++; t.deaths++; ModeDied(r, t.w.uid); }
			dead.Clear();
		}
	}

	// The cells of crystal id: the keys of the client's map file Map50V50/map3_sj_<id>.
	static IEnumerable<string> CrystalCells(int id)
	{
		string config = Environment.GetEnvironmentVariable("GAMESERVER_CONFIG");
		string dir = Path.Combine(Path.GetDirectoryName(string.IsNullOrEmpty(config) ? Path.Combine(AppContext.BaseDirectory, "../../../../../AssetsResources/Config/SerializableSet") : config), "../Json/Map/Map50V50");
		string file = Path.Combine(dir, "map3_sj_" + id);
		if (!File.Exists(file)) return new string[0];
		using (JsonDocument d = JsonDocument.Parse(File.ReadAllText(file))) return d.RootElement.EnumerateObject().Select(p => p.Name).ToList();
	}

	/// <summary>A member's role died (hp 0): with relives left, after the countdown 277
	/// (full hp at its start cell, the relives left) to all; without, it stays dead (the client leaves or asks
	/// for its result) and the last one alive of a survival battle gets its result.</summary>
	public static void ModeDied(GameRoom r, int uid)
	{
		ModeState m = Mode(r);
		WarUser w;
		if (!m.users.TryGetValue(uid, out w)) return;
		if (m.relives[uid] > 0)
		{
			m.relives[uid]--;
			new Timer(_ => Relive(r, uid), null, ReliveSeconds * 1000, Timeout.Infinite);
			return;
		}
		m.dead.Add(uid);
		if (r.size == 0) return;
		List<Session> alive = r.Members.Where(s => !m.dead.Contains(s.user.id)).ToList();
		if (alive.Count == 1) { alive[0].Send(290, SurvivalResult(r, m, alive[0])); m.dead.Add(alive[0].user.id); }
	}

	static void Relive(GameRoom r, int uid)
	{
		lock (GameRoom.all)
		{
			ModeState m = Mode(r);
			WarUser w = m.users[uid];
			w.hp = w.maxhp; w.mp = w.maxmp; w.xy = m.starts[uid];
			m.dead.Remove(uid);
			r.Push(277, new Server277 { waruser = w, num = m.relives[uid] });
		}
	}

	/// <summary>A skill of team hit crystal sj for damage: at 0 hp the crystal turns to that team, full again.</summary>
	public static void CrystalHit(GameRoom r, int sj, int damage, int team)
	{
		ModeState m = Mode(r);
		Sj c = m.sjs.FirstOrDefault(j => j.id == sj);
		if (c == null || c.status == team) return;
		int full = MineCrystalHp;
		c.hp -= damage;
		if (c.hp <= 0) { c.hp = full; c.status = team; }
		r.Push(273, new Server273 { sjs = { c } });
	}

	// 282: the rank board, the three best of the room in kills, damage, hurt and cure.
	[Request(282)]
	static void Ranks(Session s, byte[] body)
	{
		Client282 req = Session.Read<Client282>(body);
		Server282 rep = new Server282();
		lock (GameRoom.all)
		{
			GameRoom r = RoomOf(s, req.id);
			if (r == null) return;
			ModeState m = Mode(r);
			List<Sort>[] lists = { rep.sort1, rep.sort2, rep.sort3, rep.sort4 };
			for (int k = 0; k < 4; k++)
			{
				int n = 0;
				foreach (Session p in r.Members.OrderByDescending(p => m.Count(p.user.id)[k]).Take(3))
					lists[k].Add(new Sort { nickname = p.user.nickname ?? "", num = ++n, val = m.Count(p.user.id)[k] });
			}
		}
		s.Send(282, rep);
	}

	// 283: takes resource zid (1 wood, 2 stone, 3 metal; the PvE map's PveMaps ranges) once: the new totals and 284
	// (gone) to all; status 0 when it is taken.
	[Request(283)]
	static void TakeResource(Session s, byte[] body)
	{
		Client283 req = Session.Read<Client283>(body);
		Server283 rep = new Server283();
		lock (GameRoom.all)
		{
			GameRoom r = RoomOf(s, req.id);
			ModeState m = r == null ? null : Mode(r);
			if (m != null && req.zid >= 1 && req.zid <= 3 && m.taken.Add(req.zid))
			{
				JsonElement row = Row("PveMaps", "ID", r.map), range;
				int got = row.ValueKind == JsonValueKind.Object && row.TryGetProperty(new[] { "Wood", "Stone", "Metal" }[req.zid - 1], out range)
					? new Random().Next(range[0].GetInt32(), range[1].GetInt32() + 1) : 1;
				if (req.zid == 1) s.user.wood += got; else if (req.zid == 2) s.user.stone += got; else s.user.metal += got;
				rep.status = 1;
			}
			rep.wood = s.user.wood; rep.stone = s.user.stone; rep.metal = s.user.metal;
			s.Send(283, rep);
			if (rep.status == 1) r.Push(284, new Server284 { id = req.zid });
		}
	}

	// 258: a survival pickup (pid, type 1-4) of the member, to all (each client removes it; the taker's bag gets it,
	// and so do its equips here, for 289).
	[Request(258)]
	static void PickUp(Session s, byte[] body)
	{
		Client258 req = Session.Read<Client258>(body);
		lock (GameRoom.all)
		{
			GameRoom r = RoomOf(s, req.id);
			if (r == null || !Mode(r).picked.Add(req.pid)) return;
			XyId it = Mode(r).items.FirstOrDefault(i => i.pid == req.pid);
			WarUser w;
			if (it != null && Mode(r).users.TryGetValue(s.user.id, out w)) w.equips.Add(new Equip { id = it.id, pid = it.pid, status = 0 });
			r.Push(258, new Server258 { uid = s.user.id, pid = req.pid, type = req.type });
		}
	}

	// 289: wears equip pid (type 1 = worn, or the hand 1 left / 2 right for a weapon): an item of the same GoodsItems
	// Type (for weapons, the one in that hand) comes off; the member's unit to all. The client tells the hands by the
	// order of the worn weapons (the first is the left one), so a weapon put in a held hand takes that one's place.
	[Request(289)]
	static void ChangeEquip(Session s, byte[] body)
	{
		Client289 req = Session.Read<Client289>(body);
		lock (GameRoom.all)
		{
			GameRoom r = RoomOf(s, req.id);
			WarUser w;
			if (r == null || !Mode(r).users.TryGetValue(s.user.id, out w)) return;
			Equip e = w.equips.FirstOrDefault(q => q.pid == req.pid);
			if (e == null) return;
			Func<Equip, string> type = q => Row("GoodsItems", "ID", q.id.ToString()).ValueKind == JsonValueKind.Object ? Row("GoodsItems", "ID", q.id.ToString()).GetProperty("Type").ToString() : "";
			bool weapon = "123".Contains(type(e)) && type(e) != "";
			List<Equip> worn = w.equips.Where(q => q != e && q.status == 1 && (weapon ? "123".Contains(type(q)) && type(q) != "" : type(q) == type(e))).ToList();
			if (weapon && worn.Count >= 2)
			{
				Equip off = worn[Math.Min(req.type, 2) - 1];
				off.status = 0;
				w.equips.Remove(e);
				w.equips.Insert(w.equips.IndexOf(off), e);
			}
			else if (!weapon) foreach (Equip q in worn) q.status = 0;
			e.status = 1;
			Console.WriteLine("equip " + s.user.username + " " + e.id + " (" + req.type + "): worn " + string.Join(",", w.equips.Where(q => q.status == 1).Select(q => q.id)));
			r.Push(289, new Server289 { waruser = w });
		}
	}

	// 279: the egg relive: one held item 9000 (the client's HaveEgg) is used, status 1 and the relive (277) to all;
	// status 0 without one.
	[Request(279)]
	static void EggRelive(Session s, byte[] body)
	{
		Client279 req = Session.Read<Client279>(body);
		lock (GameRoom.all)
		{
			GameRoom r = RoomOf(s, req.id);
			Item egg = s.user.items.FirstOrDefault(i => i.gid == 9000);
			bool ok = r != null && egg != null && Mode(r).users.ContainsKey(s.user.id);
			if (ok) { if (--egg.num <= 0) s.user.items.Remove(egg); }
			s.Send(279, new Server279 { status = ok ? 1 : 0 });
			if (ok) Relive(r, s.user.id);
		}
	}

	// 275: leaves the mine battle: 276 (uid) to all, the member too (its client goes back to town).
	[Request(275)]
	static void LeaveMine(Session s, byte[] body)
	{
		Client275 req = Session.Read<Client275>(body);
		lock (GameRoom.all)
		{
			GameRoom r = RoomOf(s, req.id);
			if (r == null) return;
			r.Push(276, new Server276 { uid = s.user.id });
			LeaveMode(r, s);
		}
	}

	static void LeaveMode(GameRoom r, Session s)
	{
		ModeState m = Mode(r);
		m.users.Remove(s.user.id);
		r.Leave(s);
		if (!r.Members.Any()) { if (m.timer != null) m.timer.Dispose(); lock (modes) modes.Remove(r.id); }
	}

	// 290: a survival member's result (out of relives): win (subteam) when no one else is alive, the counts and the
	// diamonds (kills × map, Reward2 for the win); 276 to the others.
	[Request(290)]
	static void SurvivalEnd(Session s, byte[] body)
	{
		Client290 req = Session.Read<Client290>(body);
		lock (GameRoom.all)
		{
			GameRoom r = RoomOf(s, req.id);
			if (r == null || r.size == 0) return;
			Mode(r).dead.Add(s.user.id);
			s.Send(290, SurvivalResult(r, Mode(r), s));
			Gone(r, s);
		}
	}

	// s is out of its mode battle (its result, or its connection closed): 276 to the others; the last one alive of a
	// survival battle gets its result.
	static void Gone(GameRoom r, Session s)
	{
		ModeState m = Mode(r);
		m.dead.Add(s.user.id);
		LeaveMode(r, s);
		List<Session> alive = r.Members.Where(p => !m.dead.Contains(p.user.id)).ToList();
		Session last = r.size != 0 && alive.Count == 1 ? alive[0] : null;
		if (last != null) m.dead.Add(last.user.id);
		foreach (Session p in r.Members)
			try { p.Send(276, new Server276 { uid = s.user.id }); if (p == last) p.Send(290, SurvivalResult(r, m, p)); } catch (Exception) { } // a member whose connection closed too
	}

	/// <summary>A connection closed: a member of a started mode battle is gone from it.</summary>
	public static void Disconnected(Session s)
	{
		lock (GameRoom.all)
		{
			GameRoom r = GameRoom.Of(s);
			if (r != null && (r.mine || r.size != 0 && r.started) && Mode(r).users.ContainsKey(s.user.id)) Gone(r, s);
			else if (r != null && !r.started) { r.Leave(s); r.Push(209, new Server209 { room = r.ToRoom() }); } // a closed connection leaves its room
		}
	}

	static Server290 SurvivalResult(GameRoom r, ModeState m, Session s)
	{
		long[] c = m.Count(s.user.id);
		bool win = r.Members.All(p => p == s || m.dead.Contains(p.user.id));
		string[] reward = Row("PvpRoomcs", "ID", r.size).ValueKind == JsonValueKind.Object ? Row("PvpRoomcs", "ID", r.size).GetProperty("Reward2").GetString().Split('=') : new[] { "2", "0" };
		int diamonds = (int)c[0] * r.size + (win ? int.Parse(reward[1]) : 0);
		s.user.coin += diamonds;
		TaskDone(s, 1, 1); TaskDone(s, 2, (int)c[0]); TaskDone(s, 3, win ? 1 : 0);
		WarUser w;
		return new Server290 { subteam = win && m.users.TryGetValue(s.user.id, out w) ? Math.Max(w.subteam, 1) : 0, num1 = (int)c[0], num2 = (int)c[1],
			num3 = (int)c[2], num4 = (int)c[3], num5 = (int)c[4], num6 = diamonds };
	}
}
