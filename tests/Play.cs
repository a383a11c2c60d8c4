using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// Runs the game for the tests as the host does: the game server stand-in on this machine, the first
/// scene, frames, and the user's clicks and typing. The game runs on a copy of Assets and AssetsResources,
/// so the files it writes (Login.txt, FirstPlay.txt) stay out of the repo.
/// </summary>
public static class Play
{
	static Process server;
	static string root;
	public static readonly string Repo = FindRepo();

	/// <summary>Starts the game anew from its first scene (or the one named).</summary>
	public static void Start(string scene = "GameLogin")
	{
		EnsureServer();
		if (root == null) root = CopyRepo();
		File.Delete(Path.Combine(root, "AssetsResources", "Login.txt"));
		File.Delete(Path.Combine(root, "AssetsResources", "FirstPlay.txt"));
		Application.dataPath = Path.Combine(root, "Assets");
		EngineHost.Reset();
		EngineHost.FrameTime = 1f / 30f;
		// A new run of the program: its config tables start empty again.
		foreach (System.Type t in typeof(MsgCenter).Assembly.GetTypes())
			if (t.GetMethod("GetDictionary", System.Type.EmptyTypes)?.Invoke(null, null) is System.Collections.IDictionary d) d.Clear();
		EngineHost.LoadScene(scene);
	}

	public static string ResourceFile(string name) { return Path.Combine(root, "AssetsResources", name); }

	/// <summary>Runs frames until cond holds (true) or the time is up (false).</summary>
	public static bool Until(Func<bool> cond, float seconds = 10)
	{
		DateTime end = DateTime.UtcNow.AddSeconds(seconds);
		while (DateTime.UtcNow < end)
		{
			EngineHost.Frame();
			if (cond()) return true;
			Thread.Sleep(2);
		}
		return false;
	}

	/// <summary>Until, with the client's clock at the real one's pace, as the player's (the server stand-in's timers
	/// run in real time).</summary>
	public static bool UntilInRealTime(Func<bool> cond, float seconds)
	{
		Stopwatch t = Stopwatch.StartNew(); double last = 0;
		try { return Until(() => { EngineHost.FrameTime = (float)(t.Elapsed.TotalSeconds - last); last = t.Elapsed.TotalSeconds; return cond(); }, seconds); }
		finally { EngineHost.FrameTime = 1f / 30f; }
	}

	public static void Frames(int n) { for (int i = 0; i < n; i++) { EngineHost.Frame(); Thread.Sleep(1); } }

	public static GameObject Find(string path) { return EngineHost.Find(path); }
	public static void Click(string path) { EngineHost.Click(Need(path)); }
	public static void Type(string path, string text) { EngineHost.Type(Need(path), text); }
	static GameObject Need(string path) { GameObject go = Find(path); if (go == null) throw new Exception("no object " + path); return go; }

	/// <summary>The screen as the host's show prints it.</summary>
	public static string Screen() { return string.Join("\n", EngineHost.Screen()); }
	public static bool Shows(string text) { return EngineHost.Screen().Any(l => l.Contains(text)); }

	/// <summary>Starts the game, registers a new account (named prefix + a number) and waits till the town's preload
	/// is done (its loading overlay, MainInterfaceLoading, has come and gone). Returns the account's name.</summary>
	public static string InTown(string prefix)
	{
		Start();
		Xunit.Assert.True(Until(() => NetWorkManager.Instance != null && Shows("RegisterBg/sure")), Screen());
		string name = NewName(prefix);
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgQueueId.RegisterAccount, name, "password1"));
		Xunit.Assert.True(TownLoads(20), Screen());
		return name;
	}

	/// <summary>Whether the town's loading overlay (MainInterfaceLoading) comes and then, within seconds, goes.</summary>
	public static bool TownLoads(float seconds)
	{
		return Until(() => UnityEngine.Object.FindObjectOfType<MainInterfaceLoading>() != null) && Until(() => UnityEngine.Object.FindObjectOfType<MainInterfaceLoading>() == null, seconds);
	}

	/// <summary>A name no earlier run used, for new accounts.</summary>
	public static string NewName(string prefix) { return prefix + (DateTime.UtcNow.Ticks % 100000000).ToString("D8"); }

	/// <summary>Stops the server stand-in and starts a new one: connections drop and its accounts are gone.</summary>
	public static void RestartServer()
	{
		server.Kill();
		server.WaitForExit();
		EnsureServer();
	}

	/// <summary>Registers an account as the client's 101 does (the password's MD5), on a connection of its own.</summary>
	public static void RegisterRaw(string name, string password)
	{
		byte[] body = ProtobuferTool.Serialize(new protobuf.Client101 { username = name, password = NetWorkManager.Instance.GetMd5Hash(password), channel = 2 });
		using (var c = new TcpClient("127.0.0.1", 82))
		{
			byte[] data = CloseSendBag.BuildDataPackage(101, body);
			c.GetStream().Write(data, 0, data.Length);
			c.GetStream().ReadExactly(new byte[4], 0, 4);
		}
	}

	static void EnsureServer()
	{
		if (Listening()) return;
		string dll = Path.Combine(Repo, "stubs", "GameServer", "bin", "Debug", "net10.0", "GameServer.dll");
		var start = new ProcessStartInfo("dotnet", "\"" + dll + "\"") { RedirectStandardOutput = true, UseShellExecute = false };
		start.Environment["GAMESERVER_PARENT"] = Environment.ProcessId.ToString();
		server = Process.Start(start);
		server.OutputDataReceived += (s, e) => { };
		server.BeginOutputReadLine();
		for (int i = 0; i < 100 && !Listening(); i++) Thread.Sleep(100);
	}

	static bool Listening()
	{
		try { using (var c = new TcpClient("127.0.0.1", 82)) return true; } catch (SocketException) { return false; }
	}

	static string CopyRepo()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
		foreach (string sub in new[] { "Assets", "AssetsResources" })
			foreach (string f in Directory.GetFiles(Path.Combine(Repo, sub), "*", SearchOption.AllDirectories))
			{
				string to = Path.Combine(dir, Path.GetRelativePath(Repo, f));
				Directory.CreateDirectory(Path.GetDirectoryName(to));
				File.Copy(f, to, true);
			}
		return dir;
	}

	static string FindRepo()
	{
		var d = new DirectoryInfo(AppContext.BaseDirectory);
		while (d != null && !Directory.Exists(Path.Combine(d.FullName, "AssetsResources"))) d = d.Parent;
		return d.FullName;
	}
}
