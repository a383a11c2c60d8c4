// Stand-in for the game server's storage: accounts and users in memory only, lost on exit; it starts with the
// accounts of accounts.txt (shipped beside the program).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using protobuf;

public static class Store
{
	public class Account { public string password; public User user; }

	public static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
	static int lastUserId = 10000;
	static int firstTaskId = 1;
	public static JsonElement config; // the config sheets, when found

	/// <summary>Reads the client's config sheets (AssetsResources/Config/SerializableSet) when found;
	/// GAMESERVER_CONFIG names another path.</summary>
	public static void LoadConfig()
	{
		string path = Environment.GetEnvironmentVariable("GAMESERVER_CONFIG");
		if (string.IsNullOrEmpty(path)) path = Path.Combine(AppContext.BaseDirectory, "../../../../../AssetsResources/Config/SerializableSet");
		if (!File.Exists(path)) { Console.WriteLine("no config at " + path); return; }
		config = JsonDocument.Parse(File.ReadAllText(path)).RootElement;
		JsonElement tasks = config.GetProperty("MissionRates");
		if (tasks.GetArrayLength() > 0) firstTaskId = tasks[0].GetProperty("ID").GetInt32();
		Console.WriteLine("config " + Path.GetFullPath(path));
	}

	/// <summary>Reads the accounts the server holds at start: accounts.txt beside the program, "username password" a line,
	/// the password stored as the client sends it (its MD5); lines starting with # are comments.</summary>
	public static void LoadAccounts()
	{
		string path = Path.Combine(AppContext.BaseDirectory, "accounts.txt");
		if (!File.Exists(path)) { Console.WriteLine("no accounts at " + path); return; }
		foreach (string line in File.ReadAllLines(path))
		{
			string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (f.Length < 2 || f[0].StartsWith("#")) continue;
			accounts[f[0]] = new Account { password = f[1], user = NewUser(f[0]) };
		}
		Console.WriteLine("accounts " + accounts.Count + " from " + path);
	}

	/// <summary>A new account's user: no body chosen yet (0), so the client shows its first-character picker.</summary>
	public static User NewUser(string username)
	{
		User u = new User();
		u.id = ++lastUserId;
		u.username = username;
		u.nickname = "";
		u.level = 1;
		u.skilldots = u.level;   // a skill dot a level
		u.daytask = new DayTask { id = firstTaskId };
		return u;
	}
}
