/*
 * Each test starts the game anew with a fresh account in the town, through Play.InTown, which
 * registers it and waits for the town's loading overlay to come and go. The test then works the
 * town's panels by clicking and typing at hierarchy paths, or by sending the client's own messages
 * through MsgCenter. It checks the result either as text on Play's screen dump or as fields of
 * PlayerManager.Instance. RmbShop and Buy share the Shops path. Buy needs a shop page already
 * open, so it always runs after a test or RmbShop has picked one.
 */
using UnityEngine;
using Xunit;

// Town jobs from a new account in GameTown: the menu's preload, then each panel from its button.
public class TownTests
{
	const string Shops = "Canvas/Panel_Shops(Clone)/";

	static void InTown() { Play.InTown("town"); }

	// A new account in town with the big map's diamonds, on the shop's RMB page.
	static void RmbShop()
	{
		InTown();
		Assert.True(Play.Until(() => Play.Shows("BigMap/Chapters/btn1"))); // the map wires its buttons a second after it wakes
		Play.Click("Canvas/BigMap/btn2"); // the map's second money button: diamonds
		// Waiting for the exact total makes sure the grant has arrived before the shop opens on
		// it.
		Assert.True(Play.Until(() => PlayerManager.Instance.user.diamo == 100000));
		Play.Click("Canvas/MainButton/shop");
		Play.Click(Shops + "LeftButton/RMBShop");
	}

	/// <summary>
	/// Always takes the page's first goods cell, s1, and confirms the typed count; Play.Click and
	/// Play.Type throw "no object" if a path is missing, for example when no shop page is open.
	/// </summary>
	static void Buy(string count)
	{
		Play.Click(Shops + "GoodsGrid/s1");
		Play.Click(Shops + "Buy");
		Play.Type(Shops + "InputNum/InputField", count);
		Play.Click(Shops + "InputNum/Sure");
	}

	[Fact]
	public void ShopBuysWithCashAfterRefusingWithout()
	{
		InTown();
		Play.Click("Canvas/MainButton/shop");
		Play.Click(Shops + "LeftButton/NormalShop");
		Buy("2");
		Assert.True(Play.Until(() => Play.Shows("钱不够")), Play.Screen());
		// The UPLEVEL message with 1, 1000 leaves cash at 1000, as the next wait checks.
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgIdConst.UPLEVEL, 1, 1000));
		Assert.True(Play.Until(() => PlayerManager.Instance.user.cash == 1000));
		Buy("2"); // 铁剑 at 120 each
		// Two 铁剑 at 120 each: 1000 - 2 × 120 = 760, shown in the shop's money text.
		Assert.True(Play.Until(() => Play.Shows("购买成功") && Play.Find(Shops + "MyProperty/MoneyText").GetComponent<UnityEngine.UI.Text>().text == "760"), Play.Screen());
		Play.Click(Shops + "GoodsGrid/s1");
		Play.Click(Shops + "LeftButton/RMBShop"); // a choice stays in its shop: Buy waits for one in this one
		Assert.False(Play.Find(Shops + "Buy").activeSelf);
	}

	[Fact]
	public void RankAndDayTaskOpenFromTheirButtons()
	{
		InTown();
		string name = PlayerManager.Instance.user.username;
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgIdConst.UPLEVEL, 1, 1000000000)); // the richest: on page 1
		Assert.True(Play.Until(() => PlayerManager.Instance.user.cash == 1000000000));
		Play.Click("Canvas/MainButton/rank");
		Play.Click("Canvas/Panel_RankList(Clone)/buttonGrid/gold");
		// The trailing space after "rankNum [text]" matches any rank number; the own name must
		// also be listed.
		Assert.True(Play.Until(() => Play.Shows("myRank/rankNum [text] ") && Play.Shows("[text] " + name)), Play.Screen());
		Play.Click("Canvas/MainButton/task");
		Assert.True(Play.Shows("参加3次生存战"), Play.Screen());
		Assert.False(Play.Find("Canvas/Panel_Task(Clone)/GetAward").GetComponent<UnityEngine.UI.Button>().interactable); // not done yet
		// A refresh replaces the day task, and 击杀10个敌人 is the one that follows here.
		Play.Click("Canvas/Panel_Task(Clone)/RefreshTask");
		Assert.True(Play.Until(() => Play.Shows("击杀10个敌人")), Play.Screen());
	}
	// Day task 3 (获得1次生存战胜利) after two resets: a survival won counts it done (140), then the panel's claim (141).
	[Fact]
	public void ASurvivalWinCompletesTheDayTaskAndItsAwardIsClaimed()
	{
		InTown();
		Play.Click("Canvas/MainButton/task");
		Play.Click("Canvas/Panel_Task(Clone)/RefreshTask");
		// The first refresh turns the day task's id to 2; the second brings the survival-win task
		// checked by its text.
		Assert.True(Play.Until(() => PlayerManager.Instance.user.daytask.id == 2));
		Play.Click("Canvas/Panel_Task(Clone)/RefreshTask");
		Assert.True(Play.Until(() => Play.Shows("获得1次生存战胜利")), Play.Screen());
		Play.Click("Canvas/Panel_Task(Clone)/close");
		BattleTests.Other b = BattleModeTests.Survival(out _);
		b.Send(290, new protobuf.Client290()); // B gives up: A wins
		// The survival's result arrives before the result screen is closed.
		Assert.True(Play.Until(() => PlayerManager.Instance.user.daytask.status == 1), Play.Screen());
		Assert.True(Play.Until(() => Play.Shows("SurvivalWin/Win/WinBg [button]")), Play.Screen()); // the result screen is up
		Play.Click("Canvas/Panel_UINewBattleField(Clone)/Main Camera/Camera/Canvas2/SurvivalWin/Win/WinBg");
		// All three must hold before the task button is clicked: the battle view gone, the town's
		// button shown and its loading overlay gone.
		Assert.True(Play.Until(() => Object.FindObjectOfType<SlgBattleBaseView>() == null && Play.Shows("Canvas/MainButton/task") && Object.FindObjectOfType<MainInterfaceLoading>() == null, 20), Play.Screen());
		Play.Click("Canvas/MainButton/task");
		Assert.True(Play.Until(() => Play.Shows("Panel_Task(Clone)/GetAward [button]")) && Play.Find("Canvas/Panel_Task(Clone)/GetAward").GetComponent<UnityEngine.UI.Button>().interactable, Play.Screen());
		Play.Click("Canvas/Panel_Task(Clone)/GetAward");
		// The claim is checked both by its message and by the cash it leaves, 500.
		Assert.True(Play.Until(() => Play.Shows("领取奖励成功") && PlayerManager.Instance.user.cash == 500), Play.Screen());
	}
	const string Role = "Canvas/Panel_RoleBase(Clone)/";

	[Fact]
	public void PanelsRefuseWithoutMoneyOrDots()
	{
		InTown();
		Play.Click("Canvas/MainButton/roleBase");
		Play.Click(Role + "Bag/RoleDetal/ChangeBody");
		Play.Click(Role + "Bag/RoleDetal/bodychoose/bodyGrid/bodytype2");
		Play.Click(Role + "Bag/RoleDetal/bodychoose/bodyCost/sure");
		Assert.True(Play.Until(() => Play.Shows("钻石不足")), Play.Screen());
		// Raising skill 1 before it is unlocked is refused with its own message.
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)CmdID.C2SSkillLevel, 1));
		Assert.True(Play.Until(() => Play.Shows("技能未解锁")), Play.Screen());
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)CmdID.C2SSkillUnlock, 1, 2));
		// The unlock with 1, 2 is refused because the new account cannot pay for it.
		Assert.True(Play.Until(() => Play.Shows("没钱啦")), Play.Screen());
	}

	// A 巨斧 bought with diamonds: equipped, the panel offers unequip; unequipped (106), it offers equip again.
	[Fact]
	public void UnequippedItemOffersEquipAgain()
	{
		RmbShop();
		Buy("1"); // 巨斧
		// One owned item means the diamond purchase has gone through.
		Assert.True(Play.Until(() => PlayerManager.Instance.myGoods.Count == 1), Play.Screen());
		Play.Click(Shops + "close");
		Play.Click("Canvas/MainButton/roleBase");
		// g1 is the bag's first cell, which holds the one item bought.
		Play.Click(Role + "Bag/BagGrid/BagBg/Grid/g1");
		Play.Click(Role + "Bag/GoodsDetal/BtnEquip");
		Assert.True(Play.Until(() => Play.Shows("GoodsDetal/BtnUnsnatch [button]")), Play.Screen());
		Play.Click(Role + "Bag/GoodsDetal/BtnUnsnatch");
		// Both must hold: equip is offered again and unequip is no longer shown.
		Assert.True(Play.Until(() => Play.Shows("GoodsDetal/BtnEquip [button]") && !Play.Shows("GoodsDetal/BtnUnsnatch")), Play.Screen());
	}

	const string Skill = Role + "SkillPanel/";

	[Fact]
	public void SkillTreeUnlocksLevelsIntensifiesSwitchesAndResets()
	{
		RmbShop();
		Play.Click(Shops + "BtnGrid/PropShop");
		Play.Click(Shops + "GoodsGrid/s2"); // 技能宝石, the SkillGems material
		Play.Click(Shops + "Buy");
		Play.Type(Shops + "InputNum/InputField", "1");
		Play.Click(Shops + "InputNum/Sure");
		// One 技能宝石 costs 5 of the 100000 diamonds: 100000 - 5 = 99995.
		Assert.True(Play.Until(() => PlayerManager.Instance.user.diamo == 99995), Play.Screen());
		Play.Click(Shops + "close");
		Play.Click("Canvas/MainButton/roleBase");
		Play.Click(Role + "LeftButton/SkillButton");
		Play.Click(Skill + "skillIconGrid/s1");
		Play.Click(Skill + "SkillDetal/Introduce/showDetalValue");
		Assert.True(Play.Shows("allLevelvalue/info1/5 [text] 50"), Play.Screen()); // 重击's level-5 row
		Play.Click(Skill + "SkillDetal/unlocked");
		Assert.True(Play.Until(() => Play.Shows("解锁成功")), Play.Screen());
		Play.Click(Skill + "SkillDetal/LevelUp"); // the new user's one skill dot
		Assert.True(Play.Until(() => PlayerManager.Instance.LearnSkill.Contains(1)), Play.Screen());
		// The role panel and its skill tab are opened again, and s2 then s1 are chosen, so skill
		// 1's detail is shown anew before it is intensified.
		Play.Click("Canvas/MainButton/roleBase");
		Play.Click(Role + "LeftButton/SkillButton");
		Play.Click(Skill + "skillIconGrid/s2");
		Play.Click(Skill + "skillIconGrid/s1");
		Play.Click(Skill + "SkillDetal/IntensifyTypeGrid/Type1");
		Play.Click(Skill + "skillIntensifySure/buy");
		// qh1 of skill 1 at 1 shows the red intensify bought with the gem.
		Assert.True(Play.Until(() => PlayerManager.Instance.usedSkills.Exists(k => k.id == 1 && k.qh1 == 1)), Play.Screen());
		Play.Click(Skill + "SkillDetal/IntensifyTypeGrid/Type1");
		Play.Click(Skill + "SkillDetal/IntensifyTypeGrid/Type1"); // an owned colour: switch to it
		Assert.True(Play.Until(() => Play.Shows("intensifyInfo [text] 红色强化")), Play.Screen());
		Play.Click(Skill + "SkillLearned/reset");
		// The reset gives back the one dot spent on LevelUp above, so the count reads 1 again.
		Assert.True(Play.Until(() => Play.Shows("SkillDots [text] 1")), Play.Screen());
	}

	// The town's music stopped (the Test scene's music button), the login music played, then the town's again: it plays.
	[Fact]
	public void StoppedMusicPlaysAgainWhenAskedFor()
	{
		InTown();
		// Loads the login music's bundle in a coroutine, as the login screen does; the two frames
		// let it run before the music is stopped.
		MusicManager.Instance.StartCoroutine(MusicManager.Instance.LoadAudioBGAssetBundle(new[] { "login" })); // as the login screen loads it
		Play.Frames(2);
		MusicManager.Instance.Stop();
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MusicEventMsg.Music_InBattle, "login"));
		Play.Frames(1);
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MusicEventMsg.Music_InBattle, "bgmmap0"));
		Play.Frames(1);
		// Passes only if some AudioSource is playing bgmmap0 and looping.
		Assert.Contains(Object.FindObjectsOfType<AudioSource>(), a => a.isPlaying && a.loop && a.clip.name == "bgmmap0");
	}

	[Fact]
	public void BigMapChapterOpensThePveRoomPanelAgain()
	{
		InTown();
		Assert.True(Play.Until(() => Play.Shows("BigMap/Chapters/btn1")));
		// Twice, so the chapter's panel must open again after Close.
		for (int i = 0; i < 2; i++)
		{
			Play.Click("Canvas/BigMap/Chapters/btn1");
			Play.Click("Canvas/BigMap/Chapters/Chapter1");
			Assert.True(Play.Shows("Panel_PveChoosRoom(Clone)/chooseDiff/easy"), Play.Screen());
			Play.Click("Canvas/Panel_PveChoosRoom(Clone)/Close");
		}
		// The map's first money button: cash, checked as 1000000.
		Play.Click("Canvas/BigMap/btn1");
		Assert.True(Play.Until(() => PlayerManager.Instance.user.cash == 1000000));
		// Closed while in a room it made and opened again: a difficulty shows the room list with its paging.
		const string Pve = "Canvas/Panel_PveChoosRoom(Clone)/";
		void OpenEasyRoomList()
		{
			Play.Click("Canvas/BigMap/Chapters/btn1");
			Play.Click("Canvas/BigMap/Chapters/Chapter1");
			Play.Click(Pve + "chooseDiff/easy");
			// The up button of the room list's paging shows that the list is open.
			Assert.True(Play.Until(() => Play.Shows(Pve + "room/ChooseRoom/up")), Play.Screen());
		}
		OpenEasyRoomList();
		Play.Click(Pve + "room/ChooseRoom/teamPlay");
		Play.Type(Pve + "room/CreatRoom/SetRoom/InputName", "pve");
		Play.Click(Pve + "room/CreatRoom/start");
		// The room's cancel button shows that A is now in the room it made.
		Assert.True(Play.Until(() => Play.Shows(Pve + "room/InRoom/canel")), Play.Screen());
		Play.Click(Pve + "Close");
		// Opened again after closing while in a room, the easy list with its paging must show once
		// more.
		OpenEasyRoomList();
	}

	[Fact]
	public void AchievementIsClaimedOnceWhenReached()
	{
		InTown();
		Assert.True(Play.Until(() => Play.Shows("BigMap/Chapters/btn1")));
		MsgCenter.Instance.SendToMsg(new MsgBaseObject(12046, 3)); // level 2: not yet
		Assert.True(Play.Until(() => Play.Shows("成就尚未达标")), Play.Screen());
		// A character is created under a new name through the big map's FirstChoose.
		Play.Type("Canvas/BigMap/FirstChoose/InputName", Play.NewName("ach"));
		Play.Click("Canvas/BigMap/FirstChoose/Sure"); // 创建角色
		Assert.True(Play.Until(() => !Play.Shows("FirstChoose/Sure")), Play.Screen());
		MsgCenter.Instance.SendToMsg(new MsgBaseObject(12046, 2));
		// Achievement 2 is reached once the character exists and pays 100 cash.
		Assert.True(Play.Until(() => Play.Shows("领取成功") && PlayerManager.Instance.user.cash == 100), Play.Screen());
		MsgCenter.Instance.SendToMsg(new MsgBaseObject(12046, 2));
		// The same achievement claimed a second time is refused.
		Assert.True(Play.Until(() => Play.Shows("奖励已领取")), Play.Screen());
	}
}
