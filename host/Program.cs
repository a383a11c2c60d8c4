// The host example: it does Unity's part here and no more. It points Application.dataPath at the repo's
// Assets folder, loads the first scene (MsgCenter and the login scene's scripts, Assets/views.txt), runs
// frames about 30 a second and hands the user's actions, one a line on standard input, to the UI:
//   click PATH | type PATH TEXT | key KEYCODE | wait SECONDS | show | scene NAME | quit
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		string root = args.Length > 0 ? args[0] : FindRoot();
		Application.dataPath = Path.GetFullPath(Path.Combine(root, "Assets"));
		var input = new BlockingCollection<string>();
		new Thread(() => { string l; while ((l = Console.ReadLine()) != null) input.Add(l); input.CompleteAdding(); }) { IsBackground = true }.Start();
		EngineHost.LoadScene(args.Length > 1 ? args[1] : "GameLogin");
		float waitUntil = 0;
		while (true)
		{
			var start = DateTime.UtcNow;
			if (Time.time >= waitUntil)
			{
				if (input.TryTake(out string line)) { if (!Run(line.Trim(), ref waitUntil)) break; }
				else if (input.IsCompleted) break;
			}
			EngineHost.Frame();
			int left = (int)(EngineHost.FrameTime * 1000 - (DateTime.UtcNow - start).TotalMilliseconds);
			if (left > 0) Thread.Sleep(left);
		}
		Environment.Exit(0);
	}

	static bool Run(string line, ref float waitUntil)
	{
		string[] w = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length > 2 && w[0] == "click") w = new[] { w[0], w[1] + " " + w[2] }; // a path may hold spaces ("Main Camera")
		int text = line.IndexOf(' ', line.LastIndexOf('/') + 1);   // type's text: after the first space past the path's last '/'
		if (w.Length > 2 && w[0] == "type" && text > 0) w = new[] { w[0], line.Substring(5, text - 5), line.Substring(text + 1) };
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		Console.WriteLine("> " + line);
		GameObject go = w.Length > 1 && (w[0] == "click" || w[0] == "type") ? EngineHost.Find(w[1]) : null;
		switch (w[0])
		{
			case "quit": return false;
			case "wait": waitUntil = Time.time + float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture); break;
			case "key": EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
			case "scene": EngineHost.LoadScene(w[1]); break;
			case "show": foreach (var l in EngineHost.Screen()) Console.WriteLine(l); break;
			case "click": if (go == null) Console.WriteLine("no object " + w[1]); else EngineHost.Click(go); break;
			case "type": if (go == null) Console.WriteLine("no object " + w[1]); else EngineHost.Type(go, w.Length > 2 ? w[2] : ""); break;
			default: Console.WriteLine("unknown: " + line); break;
		}
		return true;
	}

	static string FindRoot()
	{
		var d = new DirectoryInfo(AppContext.BaseDirectory);
		while (d != null && !Directory.Exists(Path.Combine(d.FullName, "AssetsResources"))) d = d.Parent;
		return d != null ? d.FullName : Directory.GetCurrentDirectory();
	}
}
