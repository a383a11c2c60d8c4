// Stand-in for the Unity engine (AssetBundle, Resources, WWW, TextAsset): not the engine; just enough for the project's code to run here.
// A bundle file that holds one asset is that asset's plain file (UTF-8 text); every other asset is a blank placeholder named after it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] data = new byte[0];
		public TextAsset() { }
		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
		public string text { get { return Encoding.UTF8.GetString(data); } }
		public byte[] bytes { get { return data; } }
	}

	public sealed class AssetBundleManifest : Object
	{
		public string[] GetAllDependencies(string assetBundleName) { return new string[0]; }
	}

	public class AssetBundle : Object
	{
		internal byte[] data; // the one asset's file, or null for an empty bundle
		readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

		internal static AssetBundle FromBytes(byte[] bytes, string name)
		{
			return new AssetBundle { data = bytes != null && bytes.Length > 0 ? bytes : null, name = name ?? "" };
		}
		public static AssetBundle LoadFromFile(string path)
		{
			var p = Files.Resolve(path);
			return FromBytes(p == null ? null : File.ReadAllBytes(p), Path.GetFileName(path));
		}
		public static AssetBundle LoadFromMemory(byte[] binary) { return FromBytes(binary, ""); }

		public Object LoadAsset(string name) { return LoadAsset(name, typeof(GameObject)); }
		public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
		public Object LoadAsset(string name, Type type)
		{
			if (!loaded.TryGetValue((name, type), out var o)) loaded[(name, type)] = o = Files.Make(type, name, data);
			return o;
		}
		public Object[] LoadAllAssets() { return LoadAllAssets(typeof(Object)); }
		public T[] LoadAllAssets<T>() where T : Object { return LoadAllAssets(typeof(T)).Cast<T>().ToArray(); }
		public Object[] LoadAllAssets(Type type)
		{
			if (data == null || !type.IsAssignableFrom(typeof(TextAsset))) return new Object[0];
			return new Object[] { LoadAsset(name, typeof(TextAsset)) };
		}
		public void Unload(bool unloadAllLoadedObjects) { if (unloadAllLoadedObjects) foreach (var o in loaded.Values) o.destroyed = true; loaded.Clear(); }
	}

	public static class Resources
	{
		// Resources.Load("a/b") reads Assets/Resources/a/b.<any ext>; otherwise a placeholder of the asked type.
		public static Object Load(string path) { return Load(path, null); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			string file = Files.Resolve(Application.dataPath + "/Resources/" + path, true);
			byte[] data = file == null ? null : File.ReadAllBytes(file);
			return Files.Make(type ?? (data != null ? typeof(TextAsset) : typeof(GameObject)), Path.GetFileName(path), data);
		}
		public static AsyncOperation UnloadUnusedAssets() { var a = new AsyncOperation(); a.Finish(); return a; }
	}

	// Downloads finish at once: a local path or file:// URL is read from disk; http(s) is fetched.
	public class WWW : IDisposable
	{
		readonly string _url;
		readonly byte[] data;
		public string error { get; }
		public WWW(string url)
		{
			_url = url;
			try
			{
				if (url.StartsWith("http://") || url.StartsWith("https://"))
					using (var h = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) }) data = h.GetByteArrayAsync(url).GetAwaiter().GetResult();
				else
				{
					string p = Files.Resolve(url.StartsWith("file://") ? Uri.UnescapeDataString(url.Substring(7)) : url);
					if (p == null) error = "Couldn't open file " + url; else data = File.ReadAllBytes(p);
				}
			}
			catch (Exception e) { error = e.Message; }
		}
		public string url { get { return _url; } }
		public bool isDone { get { return true; } }
		public byte[] bytes { get { return data ?? new byte[0]; } }
		public string text { get { return data == null ? "" : Encoding.UTF8.GetString(data); } }
		public AssetBundle assetBundle { get { return error != null ? null : AssetBundle.FromBytes(data, Path.GetFileName(_url)); } }
		public void Dispose() { }
	}

	internal static class Files
	{
		// The exact path first, then a case-insensitive match per path segment; with anyExt the last segment may carry any extension.
		internal static string Resolve(string path, bool anyExt = false)
		{
			if (!anyExt && File.Exists(path)) return path;
			string full = Path.GetFullPath(path);
			string dir = Path.GetPathRoot(full);
			var segs = full.Substring(dir.Length).Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < segs.Length; i++)
			{
				bool last = i == segs.Length - 1;
				if (!Directory.Exists(dir)) return null;
				string s = segs[i], hit = null;
				if (last && anyExt)
				{
					var cands = Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta")).ToArray();
					hit = cands.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == s) ?? cands.FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), s, StringComparison.OrdinalIgnoreCase));
				}
				else
				{
					var p = Path.Combine(dir, s);
					if (last ? File.Exists(p) : Directory.Exists(p)) hit = p;
					else hit = (last ? Directory.GetFiles(dir) : Directory.GetDirectories(dir)).FirstOrDefault(f => string.Equals(Path.GetFileName(f), s, StringComparison.OrdinalIgnoreCase));
				}
				if (hit == null) return null;
				dir = hit;
			}
			return dir;
		}

		// An asset of the asked type from a file's bytes (null when there is no file).
		internal static Object Make(Type type, string name, byte[] data)
		{
			if (data != null && type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset { data = data, name = name };
			if (data != null && typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
			{
				var so = ScriptableObject.CreateInstance(type);
				Json.Fill(so, Encoding.UTF8.GetString(data));
				so.name = name;
				return so;
			}
			return Placeholders.Asset(type, name);
		}
	}
}
