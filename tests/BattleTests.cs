using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Net.Sockets;
using System.Threading;
using protobuf;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

// Battles: a 3v3 room of the game (player A) and a second player B on its own connection, started by the room's
// host; the NewBattle scene, the actions of A's role as the player does them, and what B's actions show A.
public class BattleTests
{
	const string UI = "Canvas/Panel_UINewBattleField(Clone)/Main Camera/Camera/Canvas2/BattleUI/";
	readonly ITestOutputHelper o;
	public BattleTests(ITestOutputHelper o) { this.o = o; }

	/// <summary>The second player: framed messages over its own socket, with the project's framing and protobuf.</summary>
	public class Other
	{
		readonly TcpClient tcp = new TcpClient("127.0.0.1", 82);
		public readonly List<(int id, byte[] body)> got = new List<(int, byte[])>();
		public int uid;
		public Other(string name)
		{
			new Thread(Read) { IsBackground = true }.Start();
			Send(101, new Client101 { username = name, password = "pw", channel = 2 });
			uid = Wait<Server101>(101).user.id;
			Send(120, new Client120 { body = 1, nickname = name });
			Wait<Server120>(120);
		}
		public void Send(short id, ProtoBuf.IExtensible m) { byte[] p = CloseSendBag.BuildDataPackage(id, ProtobuferTool.Serialize(m)); tcp.GetStream().Write(p, 0, p.Length); }
		public T Wait<T>(int id, Func<T, bool> ok = null) where T : ProtoBuf.IExtensible
		{
			for (int i = 0; i < 500; i++)
			{
				lock (got) foreach (var g in got) if (g.id == id) { T t = ProtobuferTool.Deserialize<T>(g.body); if (ok == null || ok(t)) { got.Remove(g); return t; } }
				Thread.Sleep(10);
			}
			throw new Exception("no " + id);
		}
		void Read()
		{
			try
			{
				NetworkStream s = tcp.GetStream(); byte[] h = new byte[4];
				while (true)
				{
					s.ReadExactly(h, 0, 4);
					byte[] b = new byte[h[2] << 8 | h[3]];
					s.ReadExactly(b, 0, b.Length);
					lock (got) got.Add(((short)(h[0] << 8 | h[1]), b));
				}
			}
			catch (Exception) { }
		}
	}

	static string a;   // the two players' accounts, made once
	static Other b;

	/// <summary>Player A (the game) and B in one 3v3 room; B (host) starts it; both are loaded.</summary>
	static Other Battle(Action inTown = null)
	{
		Play.Start();
		Assert.True(Play.Until(() => NetWorkManager.Instance != null && Play.Shows("RegisterBg/sure")), Play.Screen());
		bool first = a == null;
		if (first) a = Play.NewName("a");
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)(first ? MsgQueueId.RegisterAccount : MsgQueueId.VerifyAccountLogin), a, "password1"));
		Assert.True(Play.Until(() => PlayerManager.Instance.user.username == a));
		if (first) MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgIdConst.CHANGENAME, 1, a));
		Assert.True(Play.Until(() => PlayerManager.Instance.user.nickname == a));
		if (inTown != null) inTown();
		if (b == null) b = new Other(Play.NewName("b"));
		lock (b.got) b.got.Clear();
		b.Send(200, new Client200 { map = 1, name = "r", password = "", rid = 0, lx = 0 });
		int room = b.Wait<Server200>(200).room.id;
		PlayerManager.Instance.currentRoomId = room;
		BattleManager.mapType = MapType.Map3V3;
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgMacro.C2G_RoomJoin, room, ""));
		b.Wait<Server209>(209);
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NetRegister.ReqPrepareOrCancel, room));
		b.Wait<Server211>(211);
		b.Send(208, new Client208 { id = room });
		b.Wait<Server212>(212);
		b.Send(238, new Client238 { id = room });
		Assert.True(Play.Until(() => Play.Shows("BattleLoading_3V3(Clone)/My/bg/1/process [text] 100%"), 20), Play.Screen());
		return b;
	}

	static RoleBase Me { get { return BattleManager.Instance.roleBase; } }

	[Fact]
	public void TheLocalRoleMovesWhereThePlayerClicks()
	{
		Other b = Battle();
		Assert.True(Play.Until(() => Me.currentBattleState == SlgBattleState.RoleMove, 10), "" + Me.currentBattleState);
		Assert.Equal("10,1", Me.terrainKey);
		Assert.False(Play.Shows("gridBg/5,1 [button]"));   // 5 cells away: past the move range 4
		Play.Click("Canvas/Panel_UINewBattleField(Clone)/gridBg/6,1");
		Assert.Equal(Me.id, b.Wait<Server221>(221).uid);
		Assert.True(Play.Until(() => Me.terrainKey == "6,1" && Me.currentBattleState == SlgBattleState.RoleMoveRule, 10), Me.terrainKey + " " + Me.currentBattleState);
		Assert.False(Play.Shows("gridBg/7,1 [button]"));
	}

	[Fact]
	public void RestAndDefendRefillTheActionBar()
	{
		Other b = Battle();
		Assert.True(Play.Until(() => Me.currentBattleState == SlgBattleState.RoleMove, 10), "" + Me.currentBattleState);
		Play.Click(UI + "RoleSkill/XiuXi_S");
		Assert.True(Play.Until(() => Me.currentBattleState == SlgBattleState.ReadTheArticle, 5), "" + Me.currentBattleState);
		Assert.True(Play.Until(() => Me.currentBattleState == SlgBattleState.RoleMove, 10), "" + Me.currentBattleState);
		Play.Click(UI + "RoleSkill/FangYu_D");
		Assert.True(Play.Until(() => Me.currentBattleState == SlgBattleState.ReadTheArticle, 5), "" + Me.currentBattleState);
	}

	const string Shop = "Canvas/Panel_Shop(Clone)/Shop/";

	/// <summary>The HUD's bag opens the shop; 铁剑 (120) bought lands in the battle bag, sold gives a quarter back.</summary>
	[Fact]
	public void TheInBattleShopBuysIntoTheBagAndSellsFromIt()
	{
		Battle(() => MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgIdConst.UPLEVEL, 1, 1000)));
		Assert.True(Play.Until(() => PlayerManager.Instance.user.cash >= 1000));
		int cash = PlayerManager.Instance.user.cash;
		Play.Click(UI + "openBag");
		Assert.True(Play.Until(() => Play.Shows(Shop + "GoodsGrid/s1/Name [text] 铁剑"), 5), Play.Screen());
		Play.Click(Shop + "GoodsGrid/s1");
		Play.Click(Shop + "buy");
		GameObject slot = Play.Find(Shop + "Bag").transform.GetChild(0).gameObject;   // named by the item's pid once shown
		Assert.True(Play.Until(() => Play.Shows(Shop + "MyProperty/MoneyText [text] " + (cash - 120)) && slot.activeSelf, 5), Play.Screen());
		EngineHost.Click(slot);
		Assert.True(Play.Shows(Shop + "Sold/soldCost [text] 30"), Play.Screen());
		Play.Click(Shop + "Sold");
		Assert.True(Play.Until(() => Play.Shows(Shop + "MyProperty/MoneyText [text] " + (cash - 90)) && !slot.activeSelf, 5), Play.Screen());
	}

	[Fact]
	public void ChatGoesToEveryMemberAndShowsOverTheSender()
	{
		Other b = Battle();
		Play.Type(UI + "BattleChat/Input", "hello b");
		Play.Click(UI + "BattleChat/Send");
		Assert.Equal("hello b", b.Wait<Server210>(210).sms.msg);
		Assert.True(Play.Until(() => Play.Shows("hello b"), 5), Play.Screen());
		Play.Type(UI + "BattleChat/Input", "draft"); // B's chat keeps A's unsent text
		b.Send(207, new Client207 { id = PlayerManager.Instance.currentRoomId, msg = "hi a" });
		Assert.True(Play.Until(() => Play.Shows("hi a"), 5), Play.Screen());
		Assert.False(Play.Until(() => !Play.Shows("BattleChat/Input [input] draft"), 1), Play.Screen());
	}

	/// <summary>A learns skill type 1 in town (unlock 300 with cash, one level 301), so it fills battle slot 1.</summary>
	internal static void LearnSkill1()
	{
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgIdConst.UPLEVEL, 1, 1000));
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)CmdID.C2SSkillUnlock, 1, 1));
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)CmdID.C2SSkillLevel, 1));
		Assert.True(Play.Until(() => PlayerManager.Instance.LearnSkill.Contains(1)), string.Join(",", PlayerManager.Instance.LearnSkill));
	}
	const string Grid = "Canvas/Panel_UINewBattleField(Clone)/gridBg/";

	[Fact]
	public void ARangedSkillFromSlot1HitsTheChosenCell()
	{
		Other b = Battle(LearnSkill1);
		BBesideA(b);
		RoleBase other = BattleManager.Instance.GetRoleBaseByName(b.uid);
		Assert.True(Play.Until(() => other.terrainKey == "9,1", 10), other.terrainKey);
		int hp = other.Hp;
		Play.Click(UI + "RoleSkill/Skill1");
		Assert.True(Play.Until(() => Play.Shows("gridBg/skill 9,1 [button]"), 5), Play.Screen());
		Play.Click(Grid + "skill 9,1");   // choose the cell: the skill's area shows
		Assert.Equal(SlgBattleState.SkillChioseRange, Me.currentBattleState);
		Play.Click(Grid + "skill 9,1");   // confirm: 12017 → 226
		Server230 hit = b.Wait<Server230>(230);
		Assert.Equal(b.uid, hit.kills[0].uid);
		Assert.True(Play.Until(() => other.Hp == hit.kills[0].hp && other.Hp < hp, 10), other.Hp + " " + hp);
	}

	/// <summary>A's skill 1 kills B: the kill's exp raises A to level 2 (245), which gives a skill dot; slot 1's
	/// level-up arrow spends it (12041 → 301) and the skill stands at level 2.</summary>
	[Fact]
	public void AKillsLevelUpGivesADotThatRaisesASkillInBattle()
	{
		ServerWith(c => { c["SlgSkills"][0]["PAtk"] = 99999; c["SlgLvs"][0]["DeadExp"] = 100; });
		try
		{
			Other b = Battle(LearnSkill1);
			BBesideA(b);
			Play.Click(UI + "RoleSkill/Skill1");
			Play.Click(Grid + "skill 9,1");
			Play.Click(Grid + "skill 9,1");
			Assert.True(Play.Until(() => Me.RoleLevel == 2 && PlayerManager.Instance.skilldots == 1, 10), Me.RoleLevel + " " + PlayerManager.Instance.skilldots);
			Assert.True(Play.Shows("3V3/sharen/blue [text] 1") && Play.Shows("3V3/sharen/red [text] 0"), Play.Screen());   // the killer's side (A, group 2)
			Play.Click(UI + "RoleSkill/Skill1/LevelUpParent/LevelUp");
			Assert.True(Play.Until(() => PlayerManager.Instance.usedSkills.Exists(k => k.id == 1 && k.level == 2) && PlayerManager.Instance.skilldots == 0, 5), Play.Screen());
		}
		finally { ServerWith(null); }
	}

	/// <summary>A new account learns skill type 2 (旋风斩, row 26: range 0, BUFFSelf 1 = PhyAtk +10): pressing and
	/// releasing slot 1 casts it on its own cell (12017 → 226); its buff (236) reaches the role and its info.</summary>
	[Fact]
	public void ARangeZeroSkillCastsOnReleaseAndBuffsItsCaster()
	{
		a = null;
		try
		{
			Other b = Battle(() =>
			{
				MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgIdConst.UPLEVEL, 1, 1000));
				MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)CmdID.C2SSkillUnlock, 2, 1));
				MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)CmdID.C2SSkillLevel, 2));
				Assert.True(Play.Until(() => PlayerManager.Instance.LearnSkill.Contains(2)), string.Join(",", PlayerManager.Instance.LearnSkill));
			});
			Assert.True(Play.Until(() => Me.currentBattleState == SlgBattleState.RoleMove, 10), "" + Me.currentBattleState);
			int atk = Me.AdAtt1;
			Play.Click(UI + "RoleSkill/Skill1");
			Server227 cast = b.Wait<Server227>(227);
			Assert.Equal((Me.id, 26, Me.terrainKey), (cast.uid, cast.skill, cast.xy));
			Assert.True(Play.Until(() => Me.AdAtt1 == atk + 10, 5), Me.AdAtt1 + " " + atk);
			Assert.Equal("" + (atk + 10), Play.Find(UI + "my/MyroleProperty/top/num/adatt").GetComponent<UnityEngine.UI.Text>().text);
		}
		finally { a = null; }
	}

	/// <summary>The server stand-in anew on a copy of the config with the test's changes (null: the repo's config);
	/// the accounts go with the old server.</summary>
	internal static void ServerWith(Action<JsonNode> edit)
	{
		string path = null;
		if (edit != null)
		{
			JsonNode c = JsonNode.Parse(File.ReadAllText(Path.Combine(Play.Repo, "AssetsResources", "Config", "SerializableSet")));
			edit(c);
			string dir = Path.Combine(Path.GetTempPath(), "battle-config-" + Environment.ProcessId);   // beside it the maps, as in AssetsResources
			Directory.CreateDirectory(Path.Combine(dir, "Config"));
			if (!Directory.Exists(Path.Combine(dir, "Json"))) Directory.CreateSymbolicLink(Path.Combine(dir, "Json"), Path.Combine(Play.Repo, "AssetsResources", "Json"));
			File.WriteAllText(path = Path.Combine(dir, "Config", "SerializableSet"), c.ToJsonString());
		}
		Play.Start();
		Environment.SetEnvironmentVariable("GAMESERVER_CONFIG", path);
		Play.RestartServer();
		a = null; b = null;
	}

	/// <summary>Once A's turn has come, B (group 1) moves next to A (9,1).</summary>
	static void BBesideA(Other b)
	{
		Assert.True(Play.Until(() => Me.currentBattleState == SlgBattleState.RoleMove, 10), "" + Me.currentBattleState);
		Client220 go = new Client220 { id = PlayerManager.Instance.currentRoomId }; go.xys.Add("9,1");
		b.Send(220, go);
		b.Wait<Server225>(225);
	}

	/// <summary>B (group 1) next to A and its skill 1 on A's cell.</summary>
	static void BHitsA(Other b)
	{
		BBesideA(b);
		b.Send(226, new Client226 { id = PlayerManager.Instance.currentRoomId, skill = 1, xy = Me.terrainKey });
	}

	/// <summary>The rules the actions rest on, as B's requests meet them: a path past the move range and a skill past its
	/// range are refused; a hit takes PAtk + phyAtk - phyDef (x criValue/100 on a crit), which A's client shows.</summary>
	[Fact]
	public void MoveRangeSkillRangeAndDamage()
	{
		Other b = Battle();
		Assert.True(Play.Until(() => Me.currentBattleState == SlgBattleState.RoleMove, 10), "" + Me.currentBattleState);
		RoleBase other = BattleManager.Instance.GetRoleBaseByName(b.uid);
		int room = PlayerManager.Instance.currentRoomId;
		Client220 far = new Client220 { id = room };
		for (int x = 9; x >= 8 - other.MoveRange; x--) far.xys.Add(x + ",1");
		b.Send(220, far);
		Assert.Equal(0, b.Wait<Server220>(220).status);
		b.Send(226, new Client226 { id = room, skill = 1, xy = Me.terrainKey });
		Assert.Equal(12, b.Wait<Server226>(226).status);
		int hp = Me.Hp;
		BHitsA(b);
		Assert.Equal(1, b.Wait<Server226>(226).status);
		Server230 hit = b.Wait<Server230>(230);
		int dmg = 30 + other.AdAtt1 - Me.AdDef1;
		Assert.Equal(hp - (hit.bjflag == 1 ? dmg * other.CriValue / 100 : dmg), hit.kills[0].hp);
		Assert.True(Play.Until(() => Me.Hp == hit.kills[0].hp, 10), Me.Hp + " " + hit.kills[0].hp);
	}

	const string Field = "Canvas/Panel_UINewBattleField(Clone)/Main Camera/";

	[Fact]
	public void TheKillCountEndsThe3v3OnTheResultPanelAndBackInTown()
	{
		ServerWith(c => { c["PvproomAs"][0]["Life"] = 1; c["SlgSkills"][0]["PAtk"] = 99999; });
		try
		{
			Other b = Battle(() => Assert.True(Play.TownLoads(20), Play.Screen()));   // the town's music has played
			BHitsA(b);
			Server247 end = b.Wait<Server247>(247);
			Assert.Equal((1, 1, 0), (end.team, end.numa, end.numb));
			Assert.True(Play.Until(() => Me.currentBattleState == SlgBattleState.RoleDied && Me.balance.Que.Count > 0), "" + Me.currentBattleState);
			Assert.True(Play.Shows("3V3/sharen/red [text] 1") && Play.Shows("3V3/sharen/blue [text] 0"), Play.Screen());   // the killer's side (B, group 1)
			EngineHost.FrameTime = 1;   // the client's own 300 s match timer, a tick a frame
			Assert.True(Play.Until(() => Me.balance.Que.Count == 0, 20), Play.Screen());   // the result waits for it
			Assert.True(Play.Shows("Panel_Balance(Clone)/shengli [text] 失败") && Play.Shows("Panel_Balance(Clone)/redScore [text] 1"), Play.Screen());
			Play.Click(Field + "Panel_Balance(Clone)/sure");
			Assert.True(Play.Until(() => GameObject.Find("Panel_UINewBattleField(Clone)") == null, 10));
			Assert.True(Play.Until(() => Play.Shows("Canvas/MainButton"), 10), Play.Screen());
			Assert.True(Play.TownLoads(10), Play.Screen());   // its music plays again, so its loading goes
			MsgCenter.Instance.SendToMsg(new MsgBaseObject(12046, 8)); // 参加1次战斗, counted at the end
			Assert.True(Play.Until(() => Play.Shows("领取成功") && PlayerManager.Instance.user.diamo == 10), Play.Screen());
		}
		finally { EngineHost.FrameTime = 1f / 30f; ServerWith(null); }
	}

	[Fact]
	public void TheOwnRoleRelivesAfterItsDeathTimer()
	{
		ServerWith(c => c["SlgSkills"][0]["PAtk"] = 99999);
		try
		{
			Other b = Battle();
			BHitsA(b);
			Assert.True(Play.Until(() => Me.currentBattleState == SlgBattleState.RoleDied), "" + Me.currentBattleState);
			Play.Frames(40);
			Assert.True(Play.Shows("3V3/Died [text] "), Play.Screen());
			GameObject died = Play.Find(UI + "3V3/Died");
			bool back = Play.UntilInRealTime(() => !died.activeSelf, 15);
			Assert.True(back && Me.Hp == Me.MaxHp && Me.ReliveNum == 2, Me.Hp + " " + Me.ReliveNum);
			Assert.Equal(2, b.Wait<Server277>(277).num);
		}
		finally { ServerWith(null); }
	}

	/// <summary>B casts 火球术 (row 51: Barrier 1, area 0) on a free cell next to it: the 冰墙 stands there on A's terrain
	/// (234); B's hit takes its HP (1 here) to 0 and it goes (235).</summary>
	[Fact]
	public void ASkillsBarrierStandsOnItsCellTillItsHpIsGone()
	{
		ServerWith(c => c["Barries"][0]["HP"] = 1);
		try
		{
			Other b = Battle();
			Assert.True(Play.Until(() => Me.currentBattleState == SlgBattleState.RoleMove, 10), "" + Me.currentBattleState);
			RoleBase other = BattleManager.Instance.GetRoleBaseByName(b.uid);
			Dictionary<string, TerrainValue> cells = TerrainManager.Instance.terrainValue;
			string xy = cells.Keys.First(k => other.GetGridRange(other.terrainKey, k) == 1 && cells[k].role == null && cells[k].type == TerrainType.Null);
			int room = PlayerManager.Instance.currentRoomId;
			b.Send(226, new Client226 { id = room, skill = 51, xy = xy });
			Assert.True(Play.Until(() => cells[xy].barrier != null && cells[xy].type == TerrainType.obstacle && !cells[xy].IsMove, 5), xy);
			b.Send(226, new Client226 { id = room, skill = 1, xy = xy });
			Assert.Equal(0, b.Wait<Server235>(235).barriers[0].hp);
			Assert.True(Play.Until(() => cells[xy].type == TerrainType.Null && cells[xy].IsMove, 5), xy);
		}
		finally { ServerWith(null); }
	}
}
