// Stand-in for the game server's achievement bookkeeping: the user's achievements (cjs) from the Achievements sheet.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using protobuf;

public static partial class Handlers
{
	static readonly Dictionary<int, int> fought = new Dictionary<int, int>();   // battles played to their end, by user id

	/// <summary>Brings u.cjs up to date: per Achievements row, num = the user's value for its Type (2 role created: 1 once a body
	/// is chosen, 3 level, 4 battles played; the stand-in is told of no tutorial end, so 1 stays 0); reached (num &gt;= Condition):
	/// flag 1 until claimed (2, then status 1: the panel moves on to the type's next row).</summary>
	static void UpdateCjs(User u)
	{
		if (Store.config.ValueKind != JsonValueKind.Object) return;
		foreach (JsonElement a in Store.config.GetProperty("Achievements").EnumerateArray())
		{
			int id = int.Parse(a.GetProperty("ID").GetString()), type = a.GetProperty("Type").GetInt32();
			int n;
			long num = type == 2 ? (u.body != 0 ? 1 : 0) : type == 3 ? u.level : type == 4 && fought.TryGetValue(u.id, out n) ? n : 0;
			Cj cj = u.cjs.FirstOrDefault(c => c.id == id);
			if (cj == null) u.cjs.Add(cj = new Cj { id = id });
			cj.num = num;
			if (num >= a.GetProperty("Condition").GetInt32() && cj.flag == 0) cj.flag = 1;
		}
	}

	// A battle played to its end (the 3v3's 247): one more for type 4; the achievements anew (130) to the member.
	static void Fought(Session s)
	{
		User u = s.user;
		lock (fought) { int n; fought[u.id] = (fought.TryGetValue(u.id, out n) ? n : 0) + 1; }
		UpdateCjs(u);
		Server130 all = new Server130 { cjdots = u.cjdots }; all.cjs.AddRange(u.cjs); s.Send(130, all);
	}
}
