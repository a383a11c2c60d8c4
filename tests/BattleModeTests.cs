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
		Play.Start();
		Assert.True(Play.Until(() => NetWorkManager.Instance != null && Play.Shows("RegisterBg/sure")), Play.Screen());
		string name = Play.NewName("mode");
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgQueueId.RegisterAccount, name, "password1"));
		Assert.True(Play.Until(() => Object.FindObjectOfType<MainInterfaceLoading>() != null));
		Assert.True(Play.Until(() => Object.FindObjectOfType<MainInterfaceLoading>() == null, 20), Play.Screen());
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgIdConst.CHANGENAME, 1, name));
		if (cash > 0) MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgIdConst.UPLEVEL, 1, cash));
		Assert.True(Play.Until(() => PlayerManager.Instance.user.nickname == name && PlayerManager.Instance.user.cash == cash));
	}

	static bool Loaded<T>() where T : Object { return Play.Until(() => Object.FindObjectOfType<T>() == null && Object.FindObjectOfType<SlgBattleBaseView>() != null, 30); }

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

	[Fact]
	public void SurvivalEndsWithTheResultAndGoesBackToTown()
	{
		InTown();
		BattleTests.Other b = new BattleTests.Other(Play.NewName("sb"));
		Play.Click("Canvas/MainButton/Survival");
		Play.Click("Canvas/Panel_Survival(Clone)/ChooseRoom/roomGrid/room1");
		b.Send(251, new Client251 { type = 1, id = 1 });
		b.Wait<Server254>(254);
		b.Send(238, new Client238());
		Assert.True(Loaded<BattleLoading_BeingSingle>(), Play.Screen());
		b.Send(290, new Client290()); // B gives up (its result); A is the last one alive
		Assert.True(Play.Until(() => Play.Shows("SurvivalWin/Win/winNum [text] 1")), Play.Screen());
		Play.Click(Field + "Main Camera/Camera/Canvas2/SurvivalWin/Win/WinBg");
		Assert.True(Play.Until(() => Object.FindObjectOfType<SlgBattleBaseView>() == null && Play.Shows("Canvas/MainButton/Survival"), 20), Play.Screen());
	}

}
