// Stand-in for the Unity engine (Time, Input, Application, Debug, Screen and their enums): not the engine; just enough for the project's code to run here.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57, A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109, N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122, Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293, F13 = 294, F14 = 295, F15 = 296, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329 }
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Time
	{
		public static float time, deltaTime, fixedDeltaTime = 0.02f;
		public static int frameCount;
	}

	// Keys and mouse buttons pressed by the host (EngineHost.PressKey) are down for one frame.
	public static class Input
	{
		internal static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; set; }
		internal static void BeginFrame() { down.UnionWith(pending); pending.Clear(); }
		internal static void EndFrame() { down.Clear(); }
		/// <summary>
		/// An unknown name parses to KeyCode.None, so the string overloads give false here where
		/// Unity throws an ArgumentException.
		/// </summary>
		static KeyCode Parse(string name) { return Enum.TryParse(name, true, out KeyCode k) ? k : KeyCode.None; }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Parse(name)); }
		/// <summary>
		/// GetKey reads the same one-frame set as GetKeyDown, so a key counts as held only in the
		/// frame it was pressed; Unity's GetKey stays true for as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode k) { return down.Contains(k); }
		public static bool GetKey(string name) { return GetKey(Parse(name)); }
		/// <summary>
		/// Always 0 here; Unity returns the axis value from its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { return 0f; }
	}

	public static class Application
	{
		static string _dataPath = Path.Combine(Directory.GetCurrentDirectory(), "Assets");
		// The host sets dataPath to the repo's Assets folder (Unity's is read-only).
		public static string dataPath { get { return _dataPath; } set { _dataPath = value; } }
		public static string persistentDataPath { get { return _dataPath + "/../Persistent"; } }
		public static string streamingAssetsPath { get { return _dataPath + "/StreamingAssets"; } }
		/// <summary>
		/// Fixed at LinuxPlayer here, whatever machine runs the code.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool quitRequested; // set by Quit(): the host ends its loop

		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		internal static LogCallback legacyCallback;
		public static void RegisterLogCallback(LogCallback handler) { legacyCallback = handler; }
		internal static void Log(string msg, string trace, LogType t) { legacyCallback?.Invoke(msg, trace, t); }
		public static void Quit() { quitRequested = true; }
	}

	public static class Debug
	{
		static void Write(object msg, LogType t, string trace = "")
		{
			string s = msg?.ToString() ?? "Null";
			(t == LogType.Log ? Console.Out : Console.Error).WriteLine((t == LogType.Log ? "" : t + ": ") + s + (trace != "" ? "\n" + trace : ""));
			try { Application.Log(s, trace, t); } catch (Exception e) { Console.Error.WriteLine("Exception in log callback: " + e); }
		}
		public static void Log(object message) { Write(message, LogType.Log); }
		public static void Log(object message, Object context) { Write(message, LogType.Log); }
		public static void LogWarning(object message) { Write(message, LogType.Warning); }
		public static void LogWarning(object message, Object context) { Write(message, LogType.Warning); }
		public static void LogError(object message) { Write(message, LogType.Error); }
		public static void LogError(object message, Object context) { Write(message, LogType.Error); }
		public static void LogException(Exception e) { Write(e.GetType().Name + ": " + e.Message, LogType.Exception, e.StackTrace ?? ""); }
		public static void LogException(Exception e, Object context) { LogException(e); }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}
}
