using UnityEngine;
using Xunit;

// The server stand-in's refusal of a taken name, through the client's own network classes (NetWorkManager,
// TcpSendMsgEvent, TcpReciveEvent). Register and login themselves: AccountTests.
public class NetworkTests
{
	static void Connected()
	{
		Play.Start();
		Assert.True(Play.Until(() => NetWorkManager.Instance != null && Play.Shows("RegisterBg/sure")), Play.Screen());
	}

	static void Send(MsgQueueId id, string name, string password)
	{
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)id, name, password));
	}

	[Fact]
	public void ATakenNameIsRefused()
	{
		string name = Play.NewName("dup");
		Connected();
		Send(MsgQueueId.RegisterAccount, name, "password1");
		Assert.True(Play.Until(() => PlayerManager.Instance.user.username == name));
		Connected();
		Send(MsgQueueId.RegisterAccount, name, "password2");
		Assert.True(Play.Until(() => Play.Shows("用户名已经存在")), Play.Screen());
	}
}

// A dropped connection: the town shows the return prompt, and "back" connects again and logs in with the saved account.
public class ReconnectTests
{
	[Fact]
	public void ADropShowsTheReturnPromptAndBackLogsInAgain()
	{
		string name = Play.NewName("drop");
		Play.Start();
		Assert.True(Play.Until(() => Play.Shows("RegisterBg/sure")));
		const string R = "Canvas/Panel_Login(Clone)/Buttons/RegisterBg/";
		Play.Type(R + "InputNumber", name);
		Play.Type(R + "InputPassWord", "password1");
		Play.Type(R + "InputPasswordAgain", "password1");
		Play.Click(R + "sure");
		Assert.True(Play.Until(() => Play.Shows("Canvas/BigMap/FirstChoose/Sure")), Play.Screen());
		Play.RestartServer();
		// The heartbeats (every 45 s of game time) find the connection gone.
		Assert.True(Play.Until(() => Play.Find("Canvas/GoBackGame(Clone)/back") != null, 30), Play.Screen());
		Play.RegisterRaw(name, "password1");
		Play.Click("Canvas/GoBackGame(Clone)/back");
		Assert.True(Play.Until(() => PlayerManager.Instance.user.username == name && Play.Shows("Canvas/BigMap/FirstChoose/Sure")), Play.Screen());
	}
}
