// Stand-in for the Unity engine (UnityEngine.SceneManagement and the scripts prefabs/scenes carry): not the engine; just enough for the project's code to run here.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// As in Unity the load happens at the end of the current frame.
		public static void LoadScene(string sceneName) { Views.pending.Add((sceneName, null)); }
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation();
			Views.pending.Add((sceneName, op));
			return op;
		}
	}
}

namespace UnityEngine
{
	// Assets/views.txt (Application.dataPath + "/views.txt") says which of the project's scripts each placeholder
	// prefab and each scene carries, one entry a line ('#' starts a comment):
	//   PREFAB: Script, Script@child/path, ...          added, in order, to each clone of the placeholder prefab PREFAB
	//   scene SCENE[/ROOT]: Script, Script@child/path    on loading SCENE, a placeholder root object ROOT (default SCENE)
	//                                                    holding these scripts; several lines make several roots
	// "Script@child/path" puts the script on the child at that path (made if missing). Scripts are found by type name.
	// "Script@child/path {JSON}" also gives that component the values the prefab holds for it: each JSON property
	// sets the field or property of that name (e.g. {"color": {"r": 1, "g": 1, "b": 1, "a": 0}}).
	internal static class Views
	{
		internal static readonly List<(string, AsyncOperation)> pending = new List<(string, AsyncOperation)>();
		internal static string current;

		static IEnumerable<(string key, string[] scripts)> Entries()
		{
			string file = Files.Resolve(Application.dataPath + "/views.txt");
			if (file == null) yield break;
			foreach (var raw in File.ReadAllLines(file))
			{
				string line = raw.Split('#')[0].Trim();
				int i = line.IndexOf(':');
				if (i <= 0) continue;
				yield return (line.Substring(0, i).Trim(), System.Text.RegularExpressions.Regex.Split(line.Substring(i + 1), ",(?![^{}]*})").Select(s => s.Trim()).Where(s => s != "").ToArray());
			}
		}

		static void Add(GameObject root, string[] scripts)
		{
			foreach (var s in scripts)
			{
				int j = s.IndexOf('{');
				var parts = (j < 0 ? s : s.Substring(0, j)).Split(new[] { '@' }, 2);
				var t = Scripts.Find(parts[0].Trim());
				if (t == null) { Debug.LogError("views.txt: no script named " + parts[0]); continue; }
				var g = parts.Length > 1 ? root.transform.Find(parts[1].Trim()).gameObject : root;
				var c = g.GetComponent(t, false);
				if (c == null) c = g.AddComponent(t, true);
				if (j >= 0) Json.Set(c, s.Substring(j));
			}
		}

		internal static void Dress(GameObject clone, string prefab)
		{
			foreach (var e in Entries()) if (e.key == prefab) Add(clone, e.scripts);
		}

		internal static void LoadScene(string name)
		{
			foreach (var r in Engine.roots.ToArray()) if (!r.dontDestroy) Engine.DestroyNow(r);
			current = name;
			var made = new Dictionary<string, GameObject>(); // lines naming one root add to one object
			foreach (var e in Entries())
			{
				if (!e.key.StartsWith("scene ")) continue;
				var sr = e.key.Substring(6).Trim().Split(new[] { '/' }, 2);
				if (sr[0] != name) continue;
				string root = sr.Length > 1 ? sr[1] : name;
				if (!made.TryGetValue(root, out var g)) made[root] = g = new GameObject(root, true, true, null);
				Add(g, e.scripts);
			}
			bool found = made.Count > 0;
			if (!found) Debug.LogWarning("views.txt: scene " + name + " has no entry");
		}

		internal static void RunPendingLoad()
		{
			while (pending.Count > 0)
			{
				var (name, op) = pending[0];
				pending.RemoveAt(0);
				LoadScene(name);
				op?.Finish();
			}
		}
	}
}
