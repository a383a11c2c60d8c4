// Barriers in battle: a skill row's Barrier (a Barries row id; "0" none) raises one on each cell of the skill's
// area with the row's HP: 234 to all. A skill whose area covers a barrier hits it like a role (PAtk + phyAtk - PhyDef,
// MAtk + magAtk - MagDef, at least 1): 235 {bid, xy, hp} to all; at 0 hp it is gone (the client removes it then).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using protobuf;

public static partial class Handlers
{
	static void Barriers(Battle bt, Fighter f, JsonElement k, string xy, int area)
	{
		int pAtk = k.GetProperty("PAtk").GetInt32(), mAtk = k.GetProperty("MAtk").GetInt32();
		Server235 hit = new Server235();
		foreach (Barrier b in bt.barriers.Where(b => Grid(b.xy, xy) <= area).ToList())
		{
			JsonElement r = BRow("Barries", "ID", b.bid.ToString()).Value;
			b.hp = Math.Max(0, b.hp - (pAtk > 0 ? Math.Max(1, pAtk + f.w.phyAtk - r.GetProperty("PhyDef").GetInt32()) : 0)
				- (mAtk > 0 ? Math.Max(1, mAtk + f.w.magAtk - r.GetProperty("MagDef").GetInt32()) : 0));
			hit.barriers.Add(b);
			if (b.hp == 0) bt.barriers.Remove(b);
		}
		if (hit.barriers.Count > 0) bt.All(235, hit);
		JsonElement? row = BRow("Barries", "ID", k.GetProperty("Barrier").GetString());
		if (row == null) return;
		string[] c = xy.Split(',');
		int x = int.Parse(c[0]), y = int.Parse(c[1]);
		Server234 add = new Server234();
		for (int dx = -area; dx <= area; dx++)
			for (int dy = Math.Abs(dx) - area; dy <= area - Math.Abs(dx); dy++)
			{
				Barrier b = new Barrier { bid = row.Value.GetProperty("ID").GetInt32(), xy = (x + dx) + "," + (y + dy), hp = row.Value.GetProperty("HP").GetInt32() };
				bt.barriers.RemoveAll(o => o.xy == b.xy);
				bt.barriers.Add(b); add.barriers.Add(b);
			}
		bt.All(234, add);
	}
}
