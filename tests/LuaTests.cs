/*
 * Starts the game with a log callback that records every message. It then checks lines the Lua
 * side prints during LuaManager's lifecycle, after a server reply and from the main menu. The last
 * test drives a Lua table from C# through the ICalc interface.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;
using Xunit;

// LuaManager (on the first scene's MsgCenter) runs its main script, Assets/LuaManager/luaMain.lua; the script's print
// goes to the log as "LUA: ...", as xLua's does.
public class LuaTests
{
	const string Register = "Canvas/Panel_Login(Clone)/Buttons/RegisterBg/";
	/// <summary>
	/// Shared by the log callback and the helpers, which lock it around each use.
	/// </summary>
	static readonly List<string> logs = new List<string>();

	static void Start()
	{
		lock (logs) logs.Clear();
		EngineHost.Reset(); // an ErrorDisplay of an earlier run unregisters the log callback as it goes
		Application.RegisterLogCallback((m, trace, type) => { lock (logs) logs.Add(m); });
		Play.Start();
	}

	static bool Logged(string line) { lock (logs) return logs.Contains(line); }

	[Fact]
	public void TheMainScriptsHooksRunFromLuaManagersLifecycle()
	{
		Start();
		// Awake and hotfix are expected during Play.Start itself, before any frame runs; the start
		// line comes in a later frame.
		Assert.True(Logged("进入") && Logged("LUA: awake") && Logged("LUA: hotfix"));
		Assert.True(Play.Until(() => Logged("LUA: start\tPanel_Login: 4")));
		EngineHost.Reset();
		Assert.True(Logged("LUA: ondestroy"));
	}

	[Fact]
	public void AServerReplyReachesTcpReciveMsgWithItsId()
	{
		Start();
		Assert.True(Play.Until(() => NetWorkManager.Instance != null && Play.Shows(Register + "sure")), Play.Screen());
		Play.Type(Register + "InputNumber", Play.NewName("lua"));
		Play.Type(Register + "InputPassWord", "password1");
		Play.Type(Register + "InputPasswordAgain", "password1");
		Play.Click(Register + "sure");
		Assert.True(Play.Until(() => Logged("LUA: TcpReciveMsg\t" + (ushort)TcpFix.Server101)), string.Join("\n", logs));
	}

	[Fact]
	public void LuaReachesTheMainMenuThroughItsWrapper()
	{
		Start();
		// Two frames pass before UIMainButton is attached to Canvas/MainButton.
		Play.Frames(2);
		Play.Find("Canvas").transform.Find("MainButton").gameObject.AddComponent<UIMainButton>();
		Assert.True(Play.Until(() => Logged("LUA: main menu\tshop\tPanel_Shop: 6")));
	}

	[Fact]
	public void ALuaTableServesCSharpThroughTheICalcBridge()
	{
		Start();
		LuaManager.luaEnv.DoString("calc = { Mult = 3, Add = function(self, a, b) return a + b end }");
		var calc = LuaManager.luaEnv.Global.Get<InvokeLua.ICalc>("calc");
		Assert.Equal(5, calc.Add(2, 3));
		Assert.Equal(3, calc.Mult);
		calc.Mult = 7;
		// Setting Mult through the interface writes into the Lua table. Lua integers come back to
		// C# as long, hence 7L.
		Assert.Equal(7L, LuaManager.luaEnv.DoString("return calc.Mult")[0]);
	}
}
