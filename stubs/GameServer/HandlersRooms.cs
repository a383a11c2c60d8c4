// Stand-in for the game server's rooms: PvP (lx 0) and PvE (lx 1) rooms, survival matchmaking and the 50v50 mine
// rooms, in memory. Every change of a room is pushed (209) to each member; the battle starts (212, 254, 272) carry
// the map, resources and war users computed from the members and the config sheets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using protobuf;

/// <summary>A room and its members' sessions (teams a and b), shared with the battle handlers (lock GameRoom.all).</summary>
public class GameRoom
{
	public static readonly Dictionary<int, GameRoom> all = new Dictionary<int, GameRoom>();
	static int lastId = 100;
	public readonly int id = ++lastId;
	public int lx, map, rid, host, size; // map: the room type sent on create (PvE: chapter + difficulty); rid: cost; size: survival size code
	public string name = "", password = "";
	public bool started, mine;
	public readonly List<Session> a = new List<Session>(), b = new List<Session>();
	public readonly HashSet<int> ready = new HashSet<int>();
	public GameRoom() { all[id] = this; }
	public GameRoom(int id) { this.id = id; all[id] = this; }
	public IEnumerable<Session> Members { get { return a.Concat(b).ToList(); } }
	public static GameRoom Of(Session s) { return all.Values.FirstOrDefault(r => r.a.Contains(s) || r.b.Contains(s)); }
	public static GameRoom Get(int id) { GameRoom r; all.TryGetValue(id, out r); return r; }

	public Room ToRoom()
	{
		Room r = new Room { id = id, uid = host, lx = lx };
		r.a.AddRange(a.Select(Status)); r.b.AddRange(b.Select(Status));
		return r;
	}

	RoomStatus Status(Session s)
	{
		RoomStatus st = new RoomStatus { uid = s.user.id, nickname = s.user.nickname ?? "", status = ready.Contains(s.user.id) ? 1 : 0, body = s.user.body };
		st.items.AddRange(s.user.items.Where(i => i.pos != 0));
		st.skills.AddRange(s.user.skills);
		return st;
	}

	public void Push(short msgId, global::ProtoBuf.IExtensible msg, Session except = null)
	{
		foreach (Session m in Members) if (m != except) try { m.Send(msgId, msg); } catch (Exception) { }
	}

	public void Leave(Session s)
	{
		a.Remove(s); b.Remove(s); ready.Remove(s.user.id);
		if (host == s.user.id) host = Members.Select(m => m.user.id).FirstOrDefault();
		if (!Members.Any()) all.Remove(id);
	}
}

public static partial class Handlers
{
	// Config rows: the first row of sheet whose key field reads id.
	static JsonElement Row(string sheet, string key, object id)
	{
		if (Store.config.ValueKind != JsonValueKind.Object) return default(JsonElement);
		foreach (JsonElement r in Store.config.GetProperty(sheet).EnumerateArray())
			if (r.GetProperty(key).ToString() == id.ToString()) return r;
		return default(JsonElement);
	}
	static int Int(JsonElement row, string field, int otherwise)
	{
		JsonElement v;
		return row.ValueKind == JsonValueKind.Object && row.TryGetProperty(field, out v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : otherwise;
	}

	/// <summary>A member's battle unit: stats from the Abilitys row of the body at the user's level, worn items.</summary>
	static WarUser War(Session s, int group, string xy, int lv = 0)
	{
		User u = s.user;
		lv = lv > 0 ? lv : Math.Max(u.level, 1);
		JsonElement ab = Row("Abilitys", "Body", u.body == 0 ? 1 : u.body);
		Func<string, int> st = f => { JsonElement v; return ab.ValueKind == JsonValueKind.Object && ab.TryGetProperty(f, out v) ? v[0].GetInt32() + v[1].GetInt32() * (lv - 1) : 0; };
		WarUser w = Stats(new WarUser { uid = u.id, nickname = u.nickname ?? "", group = group, subteam = group, type = u.body, ulx = 0, level = lv, xy = xy, view = Int(ab, "View", 6) }, st);
		w.items.AddRange(u.items.Where(i => i.pos != 0));
		return w;
	}

	/// <summary>A monster's battle unit from its Monsters row, as the client's tutorial makes its monster: ulx the row's ID,
	/// the other side (group 2), stats the row's first values.</summary>
	static WarUser Monster(JsonElement mo, int uid, string xy)
	{
		return Stats(new WarUser { uid = uid, nickname = mo.GetProperty("Name").GetString(), group = 2, subteam = 2, ulx = Int(mo, "ID", 0), level = Int(mo, "Lv", 1), xy = xy, view = 10, time = 5000 },
			f => mo.GetProperty(f)[0].GetInt32());
	}

	// A battle unit's stats (full hp and mp), each column read by st from the unit's sheet row.
	static WarUser Stats(WarUser w, Func<string, int> st)
	{
		w.hp = w.maxhp = st("HP"); w.mp = w.maxmp = st("MP"); w.act = st("Act"); w.move = st("Move"); w.phyAtk = st("PhyAtk"); w.magAtk = st("MagAtk");
		w.phyDef = st("PhyDef"); w.magDef = st("MagDef"); w.cri = st("Cri"); w.criValue = st("CriValue"); w.conRes = st("ConRes"); w.hpRec = st("HPRec"); w.mpRec = st("MPRec");
		return w;
	}

	// Start cells "row,col": team a along the top rows of a rows x cols map, team b along the bottom.
	static string Cell(int rows, int cols, int group, int i)
	{
		int r = group == 2 ? rows - 2 - i / (cols - 2) : 1 + i / (cols - 2);
		return r + "," + (1 + i % (cols - 2));
	}

	static void Join(GameRoom room, Session s)
	{
		GameRoom old = GameRoom.Of(s);
		if (old != null && old != room) { old.Leave(s); old.Push(209, new Server209 { room = old.ToRoom() }); }
		if (!room.a.Contains(s) && !room.b.Contains(s)) (room.lx == 0 && room.size == 0 && room.b.Count < room.a.Count ? room.b : room.a).Add(s);
		if (room.host == 0) room.host = s.user.id;
	}

	// Most members a room takes: 3v3 PvproomA TeamNum a team, PvE PveMaps MaxPlay, survival PvpRoomcs PlayerMax.
	static int Capacity(GameRoom r)
	{
		if (r.size != 0) return Int(Row("PvpRoomcs", "ID", r.size), "PlayerMax", 10);
		if (r.lx == 0) return 2 * Int(Row("PvproomAs", "ID", 1), "TeamNum", 3);
		return Int(Row("PveMaps", "ID", r.map), "MaxPlay", 4);
	}

	// 200: a room named as asked, the creator its host (status 0 for an empty name).
	[Request(200)]
	static void CreateRoom(Session s, byte[] body)
	{
		Client200 req = Session.Read<Client200>(body);
		Server200 rep = new Server200();
		lock (GameRoom.all)
			if (!string.IsNullOrEmpty(req.name) && s.user != null)
			{
				GameRoom r = new GameRoom { lx = req.lx, map = req.map, rid = req.rid, name = req.name, password = req.password ?? "" };
				Join(r, s);
				rep.status = 1; rep.room = r.ToRoom();
			}
		s.Send(200, rep);
	}

	// 201: the open rooms of kind lx, PvP filtered by cost (0 = all), PvE by room type; pagesize a page.
	[Request(201)]
	static void RoomList(Session s, byte[] body)
	{
		Client201 req = Session.Read<Client201>(body);
		Server201 rep = new Server201();
		lock (GameRoom.all)
		{
			List<GameRoom> rooms = GameRoom.all.Values.Where(r => r.size == 0 && !r.mine && !r.started && r.lx == req.lx
				&& (r.lx == 0 ? req.rid == 0 || r.rid == req.rid : r.map == req.rid)).OrderBy(r => r.id).ToList();
			int size = Math.Max(req.pagesize, 1);
			rep.num = rooms.Count; rep.pagesize = size;
			rep.pages = Math.Max(1, (rooms.Count + size - 1) / size);
			rep.page = Math.Min(Math.Max(req.page, 1), rep.pages);
			foreach (GameRoom r in rooms.Skip((rep.page - 1) * size).Take(size))
				rep.rooms.Add(new RoomList { id = r.id, name = r.name, type = r.password != "" ? 1 : 0, numa = r.a.Count, numb = r.b.Count, rid = r.rid });
		}
		s.Send(201, rep);
	}

	// 202: 1 joined; 0 no such room, 2 full, 3 started, 4 wrong password, 5 level below JoinLv.
	[Request(202)]
	static void JoinRoom(Session s, byte[] body)
	{
		Client202 req = Session.Read<Client202>(body);
		Server202 rep = new Server202();
		lock (GameRoom.all)
		{
			GameRoom r = GameRoom.Get(req.id);
			if (r == null || s.user == null) rep.status = 0;
			else if (r.started) rep.status = 3;
			else if (r.password != "" && r.password != (req.password ?? "")) rep.status = 4;
			else if (r.Members.Count() >= Capacity(r)) rep.status = 2;
			else if (r.lx == 0 && s.user.level < Int(Row("PvproomAs", "ID", 1), "JoinLv", 1)) rep.status = 5;
			else
			{
				Join(r, s);
				rep.status = 1; rep.room = r.ToRoom();
				r.Push(209, new Server209 { room = rep.room }, s);
			}
		}
		Console.WriteLine("join " + (s.user == null ? 0 : s.user.id) + " to " + req.id + " -> " + rep.status);
		s.Send(202, rep);
	}

	// 211 to the host: 1 when every other member is ready and the room holds at least StartNum (3v3) members.
	static void ReadyToHost(GameRoom r)
	{
		List<Session> ms = r.Members.ToList();
		bool all = ms.Count >= (r.lx == 0 ? Int(Row("PvproomAs", "ID", 1), "StartNum", 2) : 1) && ms.All(m => m.user.id == r.host || r.ready.Contains(m.user.id));
		Session host = ms.FirstOrDefault(m => m.user.id == r.host);
		if (host != null) host.Send(211, new Server211 { status = all ? 1 : 0 });
	}

	// 203: toggles the member's ready mark; the room goes back (203) and to the others (209).
	[Request(203)]
	static void Prepare(Session s, byte[] body)
	{
		Client203 req = Session.Read<Client203>(body);
		lock (GameRoom.all)
		{
			GameRoom r = GameRoom.Get(req.id);
			if (r == null || !r.Members.Contains(s)) { s.Send(203, new Server203 { status = 0 }); return; }
			if (!r.ready.Remove(s.user.id)) r.ready.Add(s.user.id);
			Room room = r.ToRoom();
			s.Send(203, new Server203 { status = 1, room = room });
			r.Push(209, new Server209 { room = room }, s);
			ReadyToHost(r);
		}
	}

	// 204: leaves the room (the next member becomes host); the others get the room (209).
	[Request(204)]
	static void LeaveRoom(Session s, byte[] body)
	{
		Client204 req = Session.Read<Client204>(body);
		lock (GameRoom.all)
		{
			GameRoom r = GameRoom.Get(req.id) ?? GameRoom.Of(s);
			bool member = r != null && r.Members.Contains(s);
			if (member) { r.Leave(s); r.Push(209, new Server209 { room = r.ToRoom() }); if (!r.started) ReadyToHost(r); }
			s.Send(204, new Server204 { status = member ? 1 : 0 });
		}
	}

	// 205: the host puts a member out: 205 to the host, 214 (RoomKickPlayer, the room id) to the member, 209 to the rest.
	[Request(205)]
	static void Kick(Session s, byte[] body)
	{
		Client205 req = Session.Read<Client205>(body);
		lock (GameRoom.all)
		{
			GameRoom r = GameRoom.Get(req.id);
			Session victim = r == null || r.host != s.user.id || req.uid == s.user.id ? null : r.Members.FirstOrDefault(m => m.user.id == req.uid);
			s.Send(205, new Server205 { status = victim != null ? 1 : 0 });
			if (victim == null) return;
			r.Leave(victim);
			try { victim.Send(214, new Server213 { id = r.id }); } catch (Exception) { }
			r.Push(209, new Server209 { room = r.ToRoom() });
			ReadyToHost(r);
		}
	}

	// 206: moves the member to group pos (1 = a, 2 = b) when that team has a free place.
	[Request(206)]
	static void ChangeGroup(Session s, byte[] body)
	{
		Client206 req = Session.Read<Client206>(body);
		lock (GameRoom.all)
		{
			GameRoom r = GameRoom.Get(req.id);
			List<Session> to = r == null ? null : req.pos == 2 ? r.b : r.a;
			bool ok = to != null && r.Members.Contains(s) && !to.Contains(s) && to.Count < Capacity(r) / 2;
			if (ok) { r.a.Remove(s); r.b.Remove(s); to.Add(s); }
			s.Send(206, new Server206 { status = ok ? 1 : 0 });
			if (ok) r.Push(209, new Server209 { room = r.ToRoom() });
		}
	}

	// 207: a chat line to every member of the room (210).
	[Request(207)]
	static void RoomChat(Session s, byte[] body)
	{
		Client207 req = Session.Read<Client207>(body);
		lock (GameRoom.all)
		{
			GameRoom r = GameRoom.Get(req.id) ?? GameRoom.Of(s);
			s.Send(207, new Server207 { status = r != null ? 1 : 0 });
			if (r != null) r.Push(210, new Server210 { sms = new Sms { uid = s.user.id, nickname = s.user.nickname ?? "", msg = req.msg ?? "" } });
		}
	}

	// 208: the host starts when all are ready: 208 to the host, then 212 to every member.
	[Request(208)]
	static void StartRoom(Session s, byte[] body)
	{
		Client208 req = Session.Read<Client208>(body);
		lock (GameRoom.all)
		{
			GameRoom r = GameRoom.Get(req.id);
			bool ok = r != null && !r.started && r.host == s.user.id && r.Members.All(m => m.user.id == r.host || r.ready.Contains(m.user.id));
			s.Send(208, new Server208 { status = ok ? 1 : 0 });
			if (!ok) return;
			r.started = true;
			r.Push(212, BattleStart(r));
		}
	}

	// The 3v3 / PvE start: 3v3 plays PvproomA's map, PvE the PveMaps row of the room type (the client reads
	// that row from Server212.map); resources one of each kind the PveMaps row spawns (Wood, Stone, Metal); the
	// row's monsters: ABNum of Monsters rows A and B in turn, then CNum of row C, spread along the row above the
	// resources, their uids 1, 2, ... (D, E, F come on conditions, not at the start).
	static Server212 BattleStart(GameRoom r)
	{
		JsonElement pve = r.lx == 0 ? default(JsonElement) : Row("PveMaps", "ID", r.map);
		JsonElement m = Row("Maps", "ID", r.lx == 0 ? Row("PvproomAs", "ID", 1).GetProperty("MapID").ToString() : Int(pve, "MapID", 4).ToString());
		int rows = Int(m, "MapX", 12), cols = Int(m, "MapY", 20);
		Server212 rep = new Server212 { map = r.lx == 0 ? 1 : r.map };
		for (int i = 0; i < r.a.Count; i++) rep.warusers.Add(War(r.a[i], 1, Cell(rows, cols, 1, i)));
		for (int i = 0; i < r.b.Count; i++) rep.warusers.Add(War(r.b[i], 2, Cell(rows, cols, 2, i)));
		string[] kinds = { "Wood", "Stone", "Metal" };
		for (int k = 0; k < kinds.Length; k++)
		{
			JsonElement v;
			if (pve.ValueKind == JsonValueKind.Object && pve.TryGetProperty(kinds[k], out v) && v[v.GetArrayLength() - 1].GetInt32() > 0)
				rep.zys.Add(new Zy { id = k + 1, xy = (rows / 2) + "," + (cols / 2 - 1 + k) });
		}
		List<JsonElement> mons = new List<JsonElement>();
		for (int i = 0; i < Int(pve, "ABNum", 0); i++) mons.Add(Row("Monsters", "ID", Int(pve, i % 2 == 0 ? "A" : "B", 0)));
		for (int i = 0; i < Int(pve, "CNum", 0); i++) mons.Add(Row("Monsters", "ID", Int(pve, "C", 0)));
		mons.RemoveAll(mo => mo.ValueKind != JsonValueKind.Object);
		for (int i = 0; i < mons.Count; i++) rep.warusers.Add(Monster(mons[i], i + 1, (rows / 2 - 1) + "," + cols * (i + 1) / (mons.Count + 1)));
		return rep;
	}

	// 251: survival matchmaking: joins (or opens) a waiting room of size code id; all members get the roster (209).
	// At PvpRoomcs PlayerMin members the room starts (254 to every member).
	[Request(251)]
	static void SurvivalJoin(Session s, byte[] body)
	{
		Client251 req = Session.Read<Client251>(body);
		lock (GameRoom.all)
		{
			JsonElement row = Row("PvpRoomcs", "ID", req.id);
			if (row.ValueKind != JsonValueKind.Object || s.user == null) { s.Send(251, new Server251 { status = 0 }); return; }
			GameRoom r = GameRoom.all.Values.FirstOrDefault(x => x.size == req.id && !x.started && x.Members.Count() < Capacity(x)) ?? new GameRoom { size = req.id };
			Join(r, s);
			JoinSurvival(s, body); // 251 status 1, and the member's marks for 252/238 (HandlersTools)
			r.Push(209, new Server209 { room = r.ToRoom() });
			if (r.Members.Count() < Int(row, "PlayerMin", 2)) return;
			r.started = true;
			r.Push(254, SurvivalStart(r, row));
		}
	}

	// The survival start: map = size code, sub-map 1, each member on its own cell of the MapSize square with the
	// row's StartItem equipment ("gid=count|...").
	static Server254 SurvivalStart(GameRoom r, JsonElement row)
	{
		int n = Int(row, "MapSize", 20);
		Server254 rep = new Server254 { map = r.size, submap = 1 };
		List<Session> ms = r.Members.ToList();
		for (int i = 0; i < ms.Count; i++)
		{
			WarUser w = War(ms[i], i + 1, (2 + (i * 5) % (n - 4)) + "," + (2 + (i * 7) % (n - 4)));
			int k = 0;
			foreach (string part in row.GetProperty("StartItem").GetString().Split('|'))
			{
				string[] kv = part.Split('=');
				int gid = kv.Length == 2 ? int.Parse(kv[0]) : 0;
				for (int c = 0; gid != 0 && c < int.Parse(kv[1]); c++) w.equips.Add(new Equip { id = gid, pid = (long)w.uid * 100 + ++k, status = 0 });
			}
			rep.warusers.Add(w);
		}
		ModeStarted(r, rep.warusers, start: rep);
		return rep;
	}

	// 270: the 50v50 mine rooms, one a cost kind (bid 1 gold, 2 diamonds, 3 jewels), made when missing (a room left empty is gone), with the ids
	// the client's 274 reads (-4 gold: cash gains, -5 diamonds: coin gains; -6 jewels); crystals 5, 6, 7 (the map's map3_sj_N), neutral.
	[Request(270)]
	static void MineRooms(Session s, byte[] body)
	{
		Server270 rep = new Server270 { status = 1 };
		lock (GameRoom.all)
		{
			for (int bid = 1; bid <= 3; bid++) if (GameRoom.Get(-3 - bid) == null) new GameRoom(-3 - bid) { mine = true, rid = bid, map = 3 };
			foreach (GameRoom r in GameRoom.all.Values.Where(r => r.mine).OrderBy(r => r.id))
			{
				RoomB rb = new RoomB { id = r.id, bid = r.rid, anum = r.a.Count, bnum = r.b.Count };
				for (int sj = 5; sj <= 7; sj++) rb.sjs.Add(new Sj { id = sj, hp = MineCrystalHp, status = 0 });
				rep.rooms.Add(rb);
			}
		}
		s.Send(270, rep);
	}
	const int MineCrystalHp = 400; // no sheet column holds it: the client's CrystalInfo max hp

	// 271: joins mine room id on side group (1 red, 2 blue): 0 side full (TeamNum, TeamNumGap ahead of the other
	// side), 2 level below JoinLv, 3 cash below CostValue; 1 takes the cost and sends 272 (the battle) to the member.
	[Request(271)]
	static void MineJoin(Session s, byte[] body)
	{
		Client271 req = Session.Read<Client271>(body);
		lock (GameRoom.all)
		{
			GameRoom r = GameRoom.Get(req.id);
			JsonElement row = Row("PvproomBs", "ID", 1);
			List<Session> side = r == null || !r.mine ? null : req.group == 2 ? r.b : r.a, other = side == r?.a ? r?.b : r?.a;
			Server271 rep = new Server271();
			if (side == null || side.Count >= Int(row, "TeamNum", 50) || side.Count - other.Count >= Int(row, "TeamNumGap", 5)) rep.status = 0;
			else if (s.user.level < Int(row, "JoinLv", 1)) rep.status = 2;
			else if (s.user.cash < Int(row, "CostValue", 0)) rep.status = 3;
			else { s.user.cash -= Int(row, "CostValue", 0); rep.status = 1; }
			rep.cash = s.user.cash; rep.coin = s.user.coin;
			s.Send(271, rep);
			if (rep.status != 1) return;
			Join(r, s);
			r.a.Remove(s); r.b.Remove(s); side.Add(s);
			JsonElement m = Row("Maps", "ID", row.GetProperty("MapID").ToString());
			int rows = Int(m, "MapX", 40), cols = Int(m, "MapY", 60);
			Server272 start = new Server272 { room = r.ToRoom() };
			for (int i = 0; i < r.a.Count; i++) start.warusers.Add(War(r.a[i], 1, Cell(rows, cols, 1, i)));
			for (int i = 0; i < r.b.Count; i++) start.warusers.Add(War(r.b[i], 2, Cell(rows, cols, 2, i)));
			for (int sj = 5; sj <= 7; sj++) start.sjs.Add(new Sj { id = sj, hp = MineCrystalHp, status = 0 });
			s.Send(272, start);
			ModeStarted(r, start.warusers, start.sjs, s);
		}
	}
}
