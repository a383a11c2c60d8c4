using System.Linq;
using System.Text.RegularExpressions;
using protobuf;
using UnityEngine;
using Xunit;

// The other battle modes from their rooms in the town: the 50v50 mine battle, survival and PvE. A second player
// (BattleTests.Other) stands on its own connection where a mode needs two.
public class BattleModeTests
{
	const string Field = "Canvas/Panel_UINewBattleField(Clone)/";
	const string UI = Field + "Main Camera/Camera/Canvas2/BattleUI/";

	static void InTown(int cash = 0)
	{
		string name = Play.InTown("mode");
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgIdConst.CHANGENAME, 1, name));
		if (cash > 0) MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgIdConst.UPLEVEL, 1, cash));
		Assert.True(Play.Until(() => PlayerManager.Instance.user.nickname == name && PlayerManager.Instance.user.cash == cash));
	}

	static bool Loaded<T>() where T : Object { return Play.Until(() => Object.FindObjectOfType<T>() == null && Object.FindObjectOfType<SlgBattleBaseView>() != null, 30); }

	/// <summary>A and B (on its own connection) in survival room 1, started and loaded; start: the start (254) B got.</summary>
	internal static BattleTests.Other Survival(out Server254 start)
	{
		BattleTests.Other b = new BattleTests.Other(Play.NewName("sb"));
		Play.Click("Canvas/MainButton/Survival");
		Play.Click("Canvas/Panel_Survival(Clone)/ChooseRoom/roomGrid/room1");
		b.Send(251, new Client251 { type = 1, id = 1 });
		start = b.Wait<Server254>(254);
		b.Send(238, new Client238());
		Assert.True(Loaded<BattleLoading_BeingSingle>(), Play.Screen());
		return b;
	}

	[Fact]
	public void MineBattleFromItsRoomShowsTheRanksAndLeavesToTown()
	{
		InTown(1000);
		Play.Click("Canvas/MainButton/arena");
		Assert.True(Play.Until(() => Play.Shows("RoomGrid/m1/BgType/Gold")), Play.Screen());
		Play.Frames(60); // the room list (270)
		Play.Click("Canvas/Panel_Arena_50V50(Clone)/RoomGrid/m1/BgType/Gold");
		Play.Click("Canvas/Panel_Arena_50V50(Clone)/ChooseJoin/JoinRed");
		Assert.True(Loaded<BattleLoading_50V50>(), Play.Screen());
		Play.Click(UI + "50V50/Map_Btn_Close"); // the minimap asks for the ranks (282)
		Assert.True(Play.Until(() => Play.Shows("RankKill/no1/") && Play.Shows("[text] " + PlayerManager.Instance.user.nickname)), Play.Screen());
		EngineHost.PressKey(KeyCode.G); // leave: 275 → 276 → the town
		Assert.True(Play.Until(() => Object.FindObjectOfType<SlgBattleBaseView>() == null && Play.Shows("Canvas/MainButton/arena"), 20), Play.Screen());
	}

	// Survival from its room: the player takes the start's weapons (equ3: the 木剑 in the left hand), walks to a 铁剑 by the
	// move tiles and takes it (the action bar's end on its cell); its button puts it in the free right hand (2314 → 289
	// to all, the battle bag's hands follow). Then A kills B with skill 1 from its slot (bodies of 1 hp, no relives
	// here): A, the last one alive, gets its win and goes back to the town.
	[Fact]
	public void SurvivalMovePickUpAndKillEndsWithTheResult()
	{
		BattleTests.ServerWith(c => { foreach (var r in c["Abilitys"].AsArray()) r["HP"][0] = 1; c["PvpRoomcs"][0]["Life"] = 0; });
		try
		{
			InTown();
			BattleTests.LearnSkill1();
			BattleTests.Other b = Survival(out Server254 start);
			RoleBase me = BattleManager.Instance.roleBase;
			Play.Click(UI + "FirstQuickEqu/equ3");
			Assert.Equal(1, b.Wait<Server289>(289).waruser.equips.Count(e => e.status == 1));
			XyId item = start.items.Where(i => i.id == 2).OrderBy(i => me.GetGridRange(me.terrainKey, i.x + "," + i.y)).First();
			WalkTo(item.x + "," + item.y);
			TerrainValue cell = TerrainManager.Instance.terrainValue[me.terrainKey];
			Play.Click(UI + "RoleSkill/XiuXi_S");   // the action bar's end on the item's cell takes it (12026 → 258)
			Assert.True(Play.Until(() => cell.xyId == null, 10), me.currentBattleState + "");
			Server258 taken = b.Wait<Server258>(258);
			Assert.Equal((me.id, item.pid), (taken.uid, taken.pid));
			Assert.True(Play.Until(() => Play.Shows("ChangeWeapon/currenIcon")), Play.Screen()); // after its flight to the bag
			Play.Click(UI + "ChangeWeapon/currenIcon");
			Assert.Equal(2, b.Wait<Server289>(289).waruser.equips.Count(e => e.status == 1));
			Assert.True(Play.Until(() => UIBattleBagPanelLogic.left.color.a == 1 && UIBattleBagPanelLogic.right.color.a == 1 && !Play.Shows("ChangeWeapon/currenIcon")), Play.Screen());
			string[] at = me.terrainKey.Split(',');
			string beside = (int.Parse(at[0]) - 1) + "," + at[1];
			Client220 go = new Client220 { id = PlayerManager.Instance.currentRoomId }; go.xys.Add(beside);
			b.Send(220, go);
			Assert.True(Play.Until(() => BattleManager.Instance.GetRoleBaseByName(b.uid).terrainKey == beside && me.currentBattleState == SlgBattleState.RoleMove, 10), Play.Screen());
			CastSkill1(beside);
			Assert.True(Play.Until(() => Play.Shows("SurvivalWin/Win/winNum [text] 1"), 10), Play.Screen());
			Play.Click(Field + "Main Camera/Camera/Canvas2/SurvivalWin/Win/WinBg");
			Assert.True(Play.Until(() => Object.FindObjectOfType<SlgBattleBaseView>() == null && Play.Shows("Canvas/MainButton/Survival"), 20), Play.Screen());
		}
		finally { BattleTests.ServerWith(null); }
	}

	[Fact]
	public void PveRoomLoadsItsMapAndAResourceIsTakenOnce()
	{
		InTown();
		// The PvE panel's own messages (its chapter button fails: UIBigMap.PveUbase is never set): create "pve" as
		// chapter 1 easy (room type 1), prepare, start.
		MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgMacro.C2G_RoomCreat, 1, "pve", "", 0, PlayerManager.PveNum));
		Assert.True(Play.Until(() => PlayerManager.Instance.currentRoomId != 0 && BattleManager.mapType == MapType.MapPve), Play.Screen());
		MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgMacro.C2G_PveRoomPrepare, PlayerManager.Instance.currentRoomId));
		Play.Frames(20);
		MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgMacro.C2G_PveRoomStart, PlayerManager.Instance.currentRoomId));
		Assert.True(Loaded<BattleLoading_Pve>(), Play.Screen());
		Assert.Equal(1, BattleManager.MapId); // PveMaps 1 (chapter 1, easy): its map 4
		// The action bar's end on a resource cell (RoleReadTheArticleOver) asks for it: 283, then 284 to all.
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)12056, 1));
		Assert.True(Play.Until(() => Play.Shows("领取木材")), Play.Screen());
		int wood = PlayerManager.Instance.user.wood;
		Assert.True(wood >= 10 && wood <= 20, "wood " + wood);
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)12056, 1));
		Assert.True(Play.Until(() => Play.Shows("领取失败")), Play.Screen()); // taken already
	}

	// PveMaps row 1's monsters (ABNum of rows A and B, CNum of row C: 哥布林) stand on the row above the resources. A, with
	// a learned skill, joins B's room, walks beside the first monster by the move tiles and its skill 1 from the slot
	// takes the monster's hp.
	[Fact]
	public void APveMonsterTakesAMembersSkill()
	{
		InTown();
		BattleTests.LearnSkill1();
		BattleTests.Other b = new BattleTests.Other(Play.NewName("vb"));
		b.Send(200, new Client200 { map = 1, name = "pve", password = "", rid = 0, lx = 1 });
		int room = b.Wait<Server200>(200).room.id;
		MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgMacro.C2G_RoomJoin, room, ""));
		MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgMacro.C2G_PveRoomPrepare, room));
		b.Wait<Server211>(211, r => r.status == 1);
		b.Send(208, new Client208 { id = room });
		b.Send(238, new Client238 { id = room });
		Assert.True(Loaded<BattleLoading_Pve>() && BattleManager.mapType == MapType.MapPve, Play.Screen());
		RoleBase monster = BattleManager.Instance.GetRoleBaseByName(1);
		Assert.Equal(("哥布林", "7,3"), (monster.roleName, monster.terrainKey));
		WalkTo("6,3");
		CastSkill1("7,3");
		Assert.True(Play.Until(() => monster.Hp < monster.MaxHp), monster.Hp + " " + monster.MaxHp);
		Server230 hit = b.Wait<Server230>(230);
		Assert.Equal((1, hit.kills[0].hp), (hit.kills[0].uid, monster.Hp));
	}

	// Survival: with an unlocked skill and a skill dot, a click on an empty slot (its icon transparent) learns the
	// skill into it (2069 → 12041 → 301).
	[Fact]
	public void SurvivalEmptySlotLearnsAnUnlockedSkill()
	{
		InTown(1000);
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)CmdID.C2SSkillUnlock, 1, 1));
		Assert.True(Play.Until(() => PlayerManager.Instance.skill.Contains(1)));
		BattleTests.Other b = Survival(out Server254 start);
		Play.Click(UI + "RoleSkill/Skill1");
		Assert.True(Play.Until(() => PlayerManager.Instance.LearnSkill.Contains(1) && PlayerManager.Instance.skilldots == 0), Play.Screen());
		Assert.Equal(1f, Play.Find(UI + "RoleSkill/Skill1/skillIcon").GetComponent<UnityEngine.UI.Image>().color.a);
	}

	// The rules the modes rest on: a survival pickup goes to everyone once; the survival map holds the row's items.
	[Fact]
	public void SurvivalItemsLieOnTheMapAndAPickupIsTakenOnce()
	{
		InTown();
		BattleTests.Other b = Survival(out Server254 start);
		Assert.Equal(7, start.items.Count); // PvpRoomcs 1 EquipStart "2=2|5=2|10=3"
		long pid = BattleManager.beingItem.items[0].pid;
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)12026, pid, 1)); // the action bar's end on its cell
		Assert.Equal(PlayerManager.Instance.user.id, b.Wait<Server258>(258).uid);
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)12026, pid, 1));
		Play.Frames(20);
		b.Send(282, new Client282()); b.Wait<Server282>(282); // a round trip after the second request
		lock (b.got) Assert.DoesNotContain(b.got, g => g.id == 258); // taken already: no second pickup
		Play.Click(UI + "50V50/Map_Btn_Close"); // the minimap: B gets an icon from its pool, which starts empty
		Assert.True(Play.Until(() => BattleManager.Instance.GetRoleBaseByName(b.uid).mapBase?.enabled == true), Play.Screen());
	}

	// B kills A with its skill (bodies of 1 hp, one relive): the death counts down and the relive (277) brings A back on
	// its own screen with no relives left; the last death (no egg) asks for the result (12028 → 290): a loss for A,
	// whose result leads to the town, and B, the last one alive, gets its win.
	[Fact]
	public void SurvivalRelivesCountDownAndTheLastDeathEndsIt()
	{
		BattleTests.ServerWith(c => { foreach (var r in c["Abilitys"].AsArray()) r["HP"][0] = 1; c["PvpRoomcs"][0]["Life"] = 1; });
		try
		{
			InTown();
			BattleTests.Other b = Survival(out Server254 start);
			RoleBase me = BattleManager.Instance.roleBase;
			string[] at = me.terrainKey.Split(',');
			Client220 go = new Client220 { id = PlayerManager.Instance.currentRoomId }; go.xys.Add((int.Parse(at[0]) + 1) + "," + at[1]);
			b.Send(220, go);
			b.Send(226, new Client226 { id = PlayerManager.Instance.currentRoomId, skill = 1, xy = me.terrainKey });
			Assert.True(Play.Until(() => me.Hp == 0 && me.DiedDJS.gameObject.activeSelf, 10), Play.Screen());
			Assert.True(Play.UntilInRealTime(() => me.Hp == 1 && me.ReliveNum == 0 && Play.Shows("hptext [text] 1/1"), 20), Play.Screen());
			Assert.False(Play.Shows("SurvivalWin/Win/WinBg"), Play.Screen());
			b.Send(226, new Client226 { id = PlayerManager.Instance.currentRoomId, skill = 1, xy = me.terrainKey });
			Assert.True(Play.Until(() => Play.Shows("SurvivalWin/Win/WinBg"), 10), Play.Screen());
			Assert.NotEqual(0, b.Wait<Server290>(290).subteam);
			Play.Click(Field + "Main Camera/Camera/Canvas2/SurvivalWin/Win/WinBg");
			Assert.True(Play.Until(() => Object.FindObjectOfType<SlgBattleBaseView>() == null && Play.Shows("Canvas/MainButton/Survival"), 20), Play.Screen());
		}
		finally { BattleTests.ServerWith(null); }
	}

	/// <summary>The own role walks by its move tiles, each time to the shown one nearest to cell, resting (XiuXi_S) between
	/// moves for its next turn.</summary>
	static void WalkTo(string cell)
	{
		RoleBase me = BattleManager.Instance.roleBase;
		for (int k = 0; k < 20 && me.terrainKey != cell; k++)
		{
			if (me.currentBattleState == SlgBattleState.RoleMoveRule) Play.Click(UI + "RoleSkill/XiuXi_S");
			Assert.True(Play.Until(() => me.currentBattleState == SlgBattleState.RoleMove && Play.Shows("gridBg/"), 10), "" + me.currentBattleState);
			string tile = Play.Screen().Split('\n').Where(l => Regex.IsMatch(l, "gridBg/[0-9]+,[0-9]+ ")).Select(l => l.Split("gridBg/")[1].Split(' ')[0])
				.OrderBy(t => me.GetGridRange(t, cell)).First();
			Play.Click(Field + "gridBg/" + tile);
			Assert.True(Play.Until(() => me.terrainKey == tile && me.currentBattleState == SlgBattleState.RoleMoveRule, 10), me.terrainKey);
		}
	}

	/// <summary>Skill 1 from slot 1 on cell: aimed (its tiles), then confirmed.</summary>
	static void CastSkill1(string cell)
	{
		Play.Click(UI + "RoleSkill/Skill1");
		Assert.True(Play.Until(() => Play.Shows("gridBg/skill " + cell + " [button]"), 5), Play.Screen());
		Play.Click(Field + "gridBg/skill " + cell);
		Play.Click(Field + "gridBg/skill " + cell);
	}

	// Mine rooms: the gold room is -4 (its 274 shows the cash gain). The player walks to crystal 5 by the move tiles
	// and casts skill 1 on it from its slot: crystals start at the client's 400 hp and take a skill's damage (PAtk +
	// the caster's phyAtk); they turn to the breaker's team at full hp. B kills A (bodies of 1 hp here), who relives
	// at the start after the countdown; G leaves to the town.
	[Fact]
	public void MineCrystalsTakeSkillDamageAndTurnToTheTeamThatBreaksThem()
	{
		BattleTests.ServerWith(c => { foreach (var r in c["Abilitys"].AsArray()) r["HP"][0] = 1; });
		try
		{
			InTown(1000);
			BattleTests.LearnSkill1();
			Play.Click("Canvas/MainButton/arena");
			Assert.True(Play.Until(() => Play.Shows("RoomGrid/m1/BgType/Gold")), Play.Screen());
			Play.Frames(60);
			Play.Click("Canvas/Panel_Arena_50V50(Clone)/RoomGrid/m1/BgType/Gold");
			Play.Click("Canvas/Panel_Arena_50V50(Clone)/ChooseJoin/JoinRed");
			Assert.True(Loaded<BattleLoading_50V50>(), Play.Screen());
			Assert.Equal(-4, PlayerManager.Instance.currentRoomId);
			CrystalInfo c = BattleManager.Instance.crystal.GetT("5").cryInfo;
			Assert.Equal(400, c.Hp);
			WalkTo("5,29");   // beside crystal 5 (map3_sj_5: 5,30 5,31)
			CastSkill1("5,30");
			Assert.True(Play.Until(() => c.Hp == 400 - 60), "" + c.Hp);   // skill 1 PAtk 30 + body 1 PhyAtk 30
			BattleTests.Other b = new BattleTests.Other(Play.NewName("mb"));
			b.Send(0, new Client0 { type = 1, num = 1000 });
			b.Send(271, new Client271 { id = -4, group = 2 });
			b.Wait<Server272>(272);
			Client220 go = new Client220 { id = -4 }; go.xys.Add("6,30");
			b.Send(220, go);
			Assert.Equal(1, b.Wait<Server220>(220).status);
			for (int k = 0; k < 6; k++) b.Send(226, new Client226 { id = -4, skill = 1, xy = "5,30" });
			Assert.Equal(400, b.Wait<Server273>(273, t => t.sjs[0].status == 2).sjs[0].hp);
			Assert.True(Play.Until(() => c.Team == 2), "" + c.Team);
			RoleBase me = BattleManager.Instance.roleBase;
			go = new Client220 { id = -4 }; go.xys.Add("5,28");
			b.Send(220, go);
			b.Send(226, new Client226 { id = -4, skill = 1, xy = "5,29" });
			Assert.True(Play.Until(() => me.currentBattleState == SlgBattleState.RoleDied, 10), "" + me.currentBattleState);
			BattleTests.Other c2 = new BattleTests.Other(Play.NewName("mc"));   // joins red beside B and kills it
			c2.Send(0, new Client0 { type = 1, num = 1000 });
			c2.Send(271, new Client271 { id = -4, group = 1 });
			c2.Wait<Server272>(272);
			go = new Client220 { id = -4 }; go.xys.Add("4,28");
			c2.Send(220, go);
			c2.Send(226, new Client226 { id = -4, skill = 1, xy = "5,28" });
			Assert.True(Play.UntilInRealTime(() => me.Hp == me.MaxHp && me.terrainKey == "1,1", 20), me.Hp + " " + me.terrainKey);   // the 10 s countdown
			RoleBase rb = BattleManager.Instance.GetRoleBaseByName(b.uid);
			Assert.True(Play.UntilInRealTime(() => rb.Hp == rb.MaxHp, 5), rb.Hp + "");   // B relived too
			Assert.Equal(new[] { 1, 1, 1 }, new[] { me.id, b.uid, c2.uid }.Select(id => Object.FindObjectsOfType<RoleBase>().Count(r => r.id == id)));   // A, B and C once each
			EngineHost.PressKey(KeyCode.G);
			Assert.True(Play.Until(() => Object.FindObjectOfType<SlgBattleBaseView>() == null && Play.Shows("Canvas/MainButton/arena"), 20), Play.Screen());
		}
		finally { BattleTests.ServerWith(null); }
	}
}
