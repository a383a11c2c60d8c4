// Stand-in for the game server's achievement bookkeeping: the user's achievements (cjs) from the Achievements sheet.
using System.Linq;
using System.Text.Json;
using protobuf;

public static partial class Handlers
{
	/// <summary>Brings u.cjs up to date: per Achievements row, num = the user's value for its Type (2 role created: 1 once a body
	/// is chosen, 3 level; the stand-in is told of no tutorial end or battle count, so 1 and 4 stay 0); reached (num &gt;= Condition):
	/// status 1, flag 1 until claimed (2).</summary>
	static void UpdateCjs(User u)
	{
		if (Store.config.ValueKind != JsonValueKind.Object) return;
		foreach (JsonElement a in Store.config.GetProperty("Achievements").EnumerateArray())
		{
			int id = int.Parse(a.GetProperty("ID").GetString()), type = a.GetProperty("Type").GetInt32();
			long num = type == 2 ? (u.body != 0 ? 1 : 0) : type == 3 ? u.level : 0;
			Cj cj = u.cjs.FirstOrDefault(c => c.id == id);
			if (cj == null) u.cjs.Add(cj = new Cj { id = id });
			cj.num = num;
			if (num >= a.GetProperty("Condition").GetInt32()) { cj.status = 1; if (cj.flag == 0) cj.flag = 1; }
		}
	}
}
