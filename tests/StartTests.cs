using UnityEngine;
using Xunit;

// The program's start, as the host runs it: MsgCenter and the login scene, the config tables, the login screen.
public class StartTests
{
	const string Register = "Canvas/Panel_Login(Clone)/Buttons/RegisterBg/";

	[Fact]
	public void StartShowsTheLoginScreenAndLoadsTheConfigTables()
	{
		Play.Start();
		Assert.True(Play.Until(() => Play.Shows(Register + "sure [button]")), Play.Screen());
		Assert.Contains(Register + "InputNumber [input]", Play.Screen());
		Assert.Contains(Register + "InputPasswordAgain [input]", Play.Screen());
		Assert.NotNull(UIManager.Instance);
		Assert.NotNull(AbilitySheet.Get("1"));
		Assert.NotNull(SlgSkillSheet.Get(1));
	}
}
