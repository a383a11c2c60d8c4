using UnityEngine;
using Xunit;

// Account jobs from the program's start: register, login, quick login, first class and nickname, tutorial guide.
public class AccountTests
{
	const string Reg = "Canvas/Panel_Login(Clone)/Buttons/RegisterBg/";
	const string First = "Canvas/BigMap/FirstChoose/";
	const string Guide = "Canvas/FirstPlay(Clone)/";

	static string Register(string password = "password1")
	{
		string name = Play.NewName("acc");
		Play.Start();
		Assert.True(Play.Until(() => Play.Shows(Reg + "sure")), Play.Screen());
		Play.Type(Reg + "InputNumber", name);
		Play.Type(Reg + "InputPassWord", password);
		Play.Type(Reg + "InputPasswordAgain", password);
		Play.Click(Reg + "sure");
		return name;
	}

	static void ChooseClass(string nick)
	{
		Assert.True(Play.Until(() => Play.Shows(First + "Sure")), Play.Screen());
		Play.Click(First + "TypeGrid/tp3");
		Play.Type(First + "InputName", nick);
		Play.Click(First + "Sure");
	}

	[Fact]
	public void Explore()
	{
		Register();
		ChooseClass(Play.NewName("n"));
		Assert.True(Play.Until(() => Play.Shows("欢迎来到新手引导")), Play.Screen());
		for (int i = 1; i < 10; i++)
		{
			if (i == 2 || i == 4) MsgCenter.Instance.SendToMsg(new MsgBase(2292)); else Play.Click(Guide + "Mask");
			Play.Frames(2);
			System.Console.WriteLine("step " + Battle_NewPlayerLogic.processId);
		}
		Play.Click(Guide + "Mask");
		const string G2 = "Canvas/Panel_UINewBattleField(Clone)/Main Camera/FirstPlay(Clone)/";
		Assert.True(Play.Until(() => Play.Shows("这是战场")), Play.Screen());
		for (int i = 11; i < 15; i++) { Play.Click(G2 + "Mask"); Play.Frames(2); System.Console.WriteLine("step " + Battle_NewPlayerLogic.processId); }
		Play.Click("Canvas/Panel_UINewBattleField(Clone)/Main Camera/Camera/Canvas2/BattleUI/RoleSkill/XiuXi_S");
		Play.Until(() => Battle_NewPlayerLogic.processId == 15, 15);
		System.Console.WriteLine("step " + Battle_NewPlayerLogic.processId + " state " + BattleManager.Instance.roleBase.currentBattleState);
		System.Console.WriteLine(Play.Screen());
	}
}
