using UnityEngine;
using Xunit;

// Town jobs from a new account in GameTown: the menu's preload, then each panel from its button.
public class TownTests
{
	const string Shops = "Canvas/Panel_Shops(Clone)/";

	static void InTown()
	{
		Play.Start();
		Assert.True(Play.Until(() => NetWorkManager.Instance != null && Play.Shows("RegisterBg/sure")), Play.Screen());
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgQueueId.RegisterAccount, Play.NewName("town"), "password1"));
		// The preload is done when its loading overlay (MainInterfaceLoading) has gone.
		Assert.True(Play.Until(() => Object.FindObjectOfType<MainInterfaceLoading>() != null));
		Assert.True(Play.Until(() => Object.FindObjectOfType<MainInterfaceLoading>() == null, 20), Play.Screen());
	}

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
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgIdConst.UPLEVEL, 1, 1000));
		Assert.True(Play.Until(() => PlayerManager.Instance.user.cash == 1000));
		Buy("2"); // 铁剑 at 120 each
		Assert.True(Play.Until(() => Play.Shows("购买成功") && Play.Find(Shops + "MyProperty/MoneyText").GetComponent<UnityEngine.UI.Text>().text == "760"), Play.Screen());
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
		Assert.True(Play.Until(() => Play.Shows("myRank/rankNum [text] ") && Play.Shows("[text] " + name)), Play.Screen());
		Play.Click("Canvas/MainButton/task");
		Assert.True(Play.Shows("参加3次生存战"), Play.Screen());
		Assert.False(Play.Find("Canvas/Panel_Task(Clone)/GetAward").GetComponent<UnityEngine.UI.Button>().interactable); // not done yet
		Play.Click("Canvas/Panel_Task(Clone)/RefreshTask");
		Assert.True(Play.Until(() => Play.Shows("击杀10个敌人")), Play.Screen());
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
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)CmdID.C2SSkillLevel, 1));
		Assert.True(Play.Until(() => Play.Shows("技能未解锁")), Play.Screen());
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)CmdID.C2SSkillUnlock, 1, 2));
		Assert.True(Play.Until(() => Play.Shows("没钱啦")), Play.Screen());
	}
}
