// Stand-in for the game server's day task progress: the MissionRates row's Type (1 survival battles played, 2 kills,
// 3 survival wins) counts into num; Value reached: status 1 (claimable by 141); each change pushed as 140.
using System.Text.Json;
using protobuf;

public static partial class Handlers
{
	static void TaskDone(Session s, int type, int n)
	{
		DayTask t = s.user.daytask;
		JsonElement m = Row("MissionRates", t.id);
		if (n <= 0 || t.status != 0 || !Has(m) || m.GetProperty("Type").GetInt32() != type) return;
		t.num += n;
		if (t.num >= m.GetProperty("Value").GetInt32()) t.status = 1;
		s.Send(140, new Server140 { task = t });
	}
}
