using System.IO;
using UnityEngine;
using Xunit;

// Account jobs from the program's start: register, login, quick login, first class and nickname, tutorial guide.
public class AccountTests
{
	const string Buttons = "Canvas/Panel_Login(Clone)/Buttons/";
	const string Reg = Buttons + "RegisterBg/";
	const string First = "Canvas/BigMap/FirstChoose/";
	const string Field = "Canvas/Panel_UINewBattleField(Clone)/Main Camera/";
	const string UI = Field + "Camera/Canvas2/BattleUI/";
	const string Grid = "Canvas/Panel_UINewBattleField(Clone)/gridBg/";

	/// <summary>
	/// Every call restarts the program, so each registration runs from a fresh login screen. It
	/// waits only for the confirm button and asserts nothing about the outcome; callers check the
	/// result.
	/// </summary>
	static void Register(string name, string password, string again)
	{
		Play.Start();
		Assert.True(Play.Until(() => Play.Shows(Reg + "sure")), Play.Screen());
		Play.Type(Reg + "InputNumber", name);
		Play.Type(Reg + "InputPassWord", password);
		Play.Type(Reg + "InputPasswordAgain", again);
		Play.Click(Reg + "sure");
	}

	/// <summary>
	/// A fresh name each time keeps the registration from colliding with earlier runs. Success is
	/// judged by the first-choice panel appearing. "password1" is relied on by the login tests and
	/// the Login.txt check.
	/// </summary>
	static string NewAccount()
	{
		string name = Play.NewName("acc");
		Register(name, "password1", "password1");
		Assert.True(Play.Until(() => Play.Shows(First + "Sure")), Play.Screen());
		return name;
	}

	/// <summary>
	/// Refusals are expected promptly, so this waits 3 instead of Until's default.
	/// </summary>
	static bool Refused(string text) { return Play.Until(() => Play.Shows(text), 3); }

	static void ChooseClass(string nick)
	{
		// tp3 is the class the nickname test expects back as currentBodyType 3.
		Play.Click(First + "TypeGrid/tp3");
		Play.Type(First + "InputName", nick);
		Play.Click(First + "Sure");
	}

	[Fact]
	public void RegisterLogsInAndLoadsTheTown()
	{
		string name = NewAccount();
		Assert.Equal(name, PlayerManager.Instance.user.username);
		Assert.True(NetWorkManager.Instance.isHeartBeat);
		// The saved account is exactly "name,password", with nothing after the password.
		Assert.Equal(name + ",password1", File.ReadAllText(Play.ResourceFile("Login.txt")));
	}

	[Fact]
	public void LoginWithIdAndPasswordLoadsTheTown()
	{
		string name = NewAccount();
		// With the saved account gone, this login rests only on the typed id and password.
		File.Delete(Play.ResourceFile("Login.txt"));
		Play.Start();
		Assert.True(Play.Until(() => Play.Shows(Buttons + "ChangeLogin")), Play.Screen());
		Play.Click(Buttons + "ChangeLogin");
		Play.Type(Buttons + "LoginBg/InputNumber", name);
		Play.Type(Buttons + "LoginBg/InputPassWord", "password1");
		Play.Click(Buttons + "LoginBg/login");
		Assert.True(Play.Until(() => Play.Shows(First + "Sure")), Play.Screen());
		Assert.Equal(name, PlayerManager.Instance.user.username);
	}

	[Fact]
	public void QuickLoginUsesTheSavedAccount()
	{
		string name = NewAccount();
		string saved = File.ReadAllText(Play.ResourceFile("Login.txt"));
		Play.Start();
		File.WriteAllText(Play.ResourceFile("Login.txt"), saved); // before the login panel opens
		Assert.True(Play.Until(() => Play.Shows(Buttons + "GotoLogin")), Play.Screen());
		Play.Click(Buttons + "GotoLogin");
		Assert.True(Play.Until(() => Play.Shows(First + "Sure")), Play.Screen());
		Assert.Equal(name, PlayerManager.Instance.user.username);
	}

	[Fact]
	public void FirstClassAndNicknameAreStoredAndTheGuideStarts()
	{
		NewAccount();
		string nick = Play.NewName("n");
		ChooseClass(nick);
		Assert.True(Play.Until(() => Play.Shows("欢迎来到新手引导")), Play.Screen());
		// 3 matches the tp3 button clicked in ChooseClass.
		Assert.Equal(3, PlayerManager.Instance.currentBodyType);
		Assert.Equal(nick, PlayerManager.Instance.user.nickname);
		// "1" is the guide's stored progress right after the class choice; the full guide ends at
		// "25".
		Assert.Equal("1", File.ReadAllText(Play.ResourceFile("FirstPlay.txt")));
	}

	[Fact]
	public void TheGuideLeadsThroughTheTutorialBattleToItsEndAndBackToTown()
	{
		NewAccount();
		ChooseClass(Play.NewName("n"));
		Assert.True(Play.Until(() => Play.Shows("欢迎来到新手引导")), Play.Screen());
		// Steps 2, 4 and 8 advance by the town menu's role button, the role panel's skill tab and its back button.
		string[] clicks = { "FirstPlay(Clone)/Mask", "MainButton/roleBase", "FirstPlay(Clone)/Mask", "Panel_RoleBase(Clone)/LeftButton/SkillButton",
			"FirstPlay(Clone)/Mask", "FirstPlay(Clone)/Mask", "FirstPlay(Clone)/Mask", "Panel_RoleBase(Clone)/Back/BtnBack", "FirstPlay(Clone)/Mask" };
		// Each click must advance the guide by exactly one step. After clicks[step - 1], processId
		// is step + 1, so the loop leaves it at 10.
		for (int step = 1; step < 10; step++)
		{
			Play.Click("Canvas/" + clicks[step - 1]);
			// One frame lets the click's handler run before processId is read.
			Play.Frames(1);
			Assert.Equal(step + 1, Battle_NewPlayerLogic.processId);
		}
		// Step 10's click leaves the town for the tutorial battle.
		Play.Click("Canvas/FirstPlay(Clone)/Mask");
		Assert.True(Play.Until(() => Play.Shows("这是战场")), Play.Screen());
		Assert.True(Play.Shows("Player/19/10/木桩"), Play.Screen());
		// Steps 11 to 13 are three mask clicks, now under the battle field's camera.
		for (int step = 11; step < 14; step++) Play.Click(Field + "FirstPlay(Clone)/Mask");
		Play.Click(UI + "RoleSkill/XiuXi_S"); // rest: the action bar runs and halts at a third
		Assert.True(Play.Until(() => Battle_NewPlayerLogic.isPause == 1), Play.Screen());
		Play.Click(Field + "FirstPlay(Clone)/Mask");
		Assert.True(Play.Until(() => Play.Shows("点击高亮格子移动")), Play.Screen());
		Play.Click(Grid + "8,10"); // a move tile: the walk runs offline
		Assert.True(Play.Until(() => Play.Shows("点击空技能格学习技能")), Play.Screen());
		Assert.True(Play.Shows("Player/18/9/"), Play.Screen());
		// 16: the empty slot learns the tutorial's skill (2069 → 12041 → 301); 17: its action bar.
		Play.Click(UI + "RoleSkill/Skill1");
		// Learning the skill takes longer than the other steps, so this waits 20.
		Assert.True(Play.Until(() => Play.Shows("点击技能，选择木桩攻击"), 20), Play.Screen());
		// A learned slot shows its icon at full alpha.
		Assert.Equal(1f, Play.Find(UI + "RoleSkill/Skill1/skillIcon").GetComponent<UnityEngine.UI.Image>().color.a);
		// 18: the skill on the dummy (offline) kills it; 19: a rest on the item's cell ends in the pickup.
		Play.Click(UI + "RoleSkill/Skill1");
		Assert.True(Play.Until(() => Play.Shows("gridBg/skill 9,10 [button]")), Play.Screen());
		Play.Click(Grid + "skill 9,10");
		Play.Click(Grid + "skill 9,10");
		// Wait for both the kill and the 6,12 cell becoming clickable, since the next click lands
		// there.
		Assert.True(Play.Until(() => BattleManager.Instance.GetRoleBaseByName(111).Hp == 0 && Play.Shows("gridBg/6,12 [button]")), Play.Screen());
		Play.Click(Grid + "6,12");
		// The rest is only clicked once the role is back in its move state.
		Assert.True(Play.Until(() => BattleManager.Instance.roleBase.currentBattleState == SlgBattleState.RoleMoveRule), Play.Screen());
		Play.Click(UI + "RoleSkill/XiuXi_S");
		Assert.True(Play.Until(() => Play.Shows("打开商店，点击背包里的装备")), Play.Screen());
		// 20, 21: the item in the shop's bag, sold; 22 to 24: the last texts, the town.
		Play.Click(UI + "openBag");
		Assert.True(Play.Until(() => Play.Shows("Shop/Bag/1 [button]")), Play.Screen());
		Play.Click("Canvas/Panel_Shop(Clone)/Shop/Bag/1");
		Assert.True(Play.Find("Canvas/Panel_Shop(Clone)/Shop/GoodsDetal").activeSelf); // the bag item's details
		Play.Click("Canvas/Panel_Shop(Clone)/Shop/Sold");
		for (int step = 22; step <= 24; step++) Play.Click(Field + "FirstPlay(Clone)/Mask");
		Assert.True(Play.Until(() => Play.Find("Canvas/BigMap") != null), Play.Screen());
		Assert.Equal("25", File.ReadAllText(Play.ResourceFile("FirstPlay.txt")));
	}

	[Fact]
	public void RefusalsShowTheirText()
	{
		// "short" has 5 characters and "password1" has 9, so only the account name is refused.
		Register("short", "password1", "password1");
		Assert.True(Refused("账号至少8位"), Play.Screen());
		// A fresh name with a 5-character password: only the password is refused.
		Register(Play.NewName("acc"), "short", "short");
		Assert.True(Refused("密码不能少于8位"), Play.Screen());
		Register(Play.NewName("acc"), "password1", "password2");
		Assert.True(Refused("两次密码输入不一致"), Play.Screen());
		// The login refusals need a fresh start on the login panel.
		Play.Start();
		Play.Until(() => Play.Shows(Buttons + "ChangeLogin"));
		Play.Click(Buttons + "ChangeLogin");
		// Both fields are left empty.
		Play.Click(Buttons + "LoginBg/login");
		Assert.True(Refused("账号和密码不能为空"), Play.Screen());
		// A fresh name that was never registered.
		Play.Type(Buttons + "LoginBg/InputNumber", Play.NewName("nobody"));
		Play.Type(Buttons + "LoginBg/InputPassWord", "password1");
		Play.Click(Buttons + "LoginBg/login");
		Assert.True(Refused("账号或密码错误"), Play.Screen());
		NewAccount();
		// A three-letter nickname is refused.
		ChooseClass("abc");
		Assert.True(Refused("角色昵称不符合要求"), Play.Screen());
	}
}
