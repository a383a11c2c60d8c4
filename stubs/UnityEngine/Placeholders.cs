// Stand-in for the Unity engine (serialized data: blank placeholders, Instantiate's clone, JSON into ScriptableObjects): not the engine; just enough for the project's code to run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class Scripts
	{
		static readonly Dictionary<string, Type> cache = new Dictionary<string, Type>();
		// A component type by its name (or full name) across the loaded assemblies.
		internal static Type Find(string name)
		{
			lock (cache)
			{
				if (cache.TryGetValue(name, out var t)) return t;
				// Unity loads every script assembly at start: here, those beside the program.
				foreach (var f in System.IO.Directory.GetFiles(AppContext.BaseDirectory, "*.dll")) try { Assembly.Load(AssemblyName.GetAssemblyName(f)); } catch (Exception) { }
				foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] ts;
					try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
					t = ts.FirstOrDefault(x => typeof(Component).IsAssignableFrom(x) && (x.FullName == name || x.Name == name));
					if (t != null) break;
				}
				return cache[name] = t;
			}
		}

		// Fields Unity would serialize: public or [SerializeField], not static/readonly/[NonSerialized], of a serializable type.
		internal static IEnumerable<FieldInfo> Serialized(Type t, Type stop)
		{
			for (var k = t; k != null && k != stop && k != typeof(object); k = k.BaseType)
				foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
						yield return f;
		}
		static bool Serializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(Events.UnityEventBase).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType) return false;
			return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
		}
		internal static bool EngineType(Type t) { return t.Assembly == typeof(Object).Assembly && t.Namespace.StartsWith("UnityEngine"); }
	}

	internal static class Placeholders
	{
		static int depth;
		internal static bool CanAdd(Type t)
		{
			return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Renderer) && t != typeof(Collider2D)
				&& t.Name != "SetInterval"; // the project's run-time timer: no prefab carries one, so GetComponent finds none, as in Unity
		}

		// A blank asset of the asked type named after the asset. A GameObject one is a lenient placeholder prefab.
		internal static Object Asset(Type type, string name)
		{
			// A missing asset comes out as a placeholder, null only for abstract or non-asset
			// types and for components that cannot be added, where Unity's Resources.Load and
			// AssetBundle.LoadAsset give null.
			if (type == typeof(Object) || type == typeof(GameObject)) return new GameObject(name, false, true, null) { prefabName = name };
			if (typeof(Component).IsAssignableFrom(type)) { var g = new GameObject(name, false, true, null) { prefabName = name }; return CanAdd(type) ? g.GetComponent(type) : null; }
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			Object o = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}

		// A component added to a lenient object: each still-null serialized field of an engine object type gets a
		// placeholder child named after the field holding what it asks for, an asset field the file Assets/<Script>/<field>.<ext>
		// (the asset the scene assigns) or else a blank placeholder (only when refs: put on by the prefab or scene); null
		// arrays/lists become empty, strings "".
		internal static void FillFields(Component c, bool refs)
		{
			// When refs, a source with no clip gets one named after its object; in Unity a source
			// with no clip assigned keeps a null clip.
			if (refs && c is AudioSource a && a.clip == null) a.clip = new AudioClip { name = c.gameObject.prefabName ?? c.gameObject.name }; // a prefab's source holds its clip
			if (Scripts.EngineType(c.GetType()) || depth > 4) return;
			depth++;
			try
			{
				foreach (var f in Scripts.Serialized(c.GetType(), typeof(MonoBehaviour)))
				{
					Type t = f.FieldType;
					// Unity leaves an unassigned object reference null, where this fills it; the
					// empty arrays, strings, lists and events match what Unity's deserialization
					// gives.
					if (f.GetValue(c) != null || !refs && typeof(Object).IsAssignableFrom(t)) continue;
					object v = null;
					if (t == typeof(GameObject)) v = c.transform.Find(f.Name).gameObject;
					else if (typeof(Transform).IsAssignableFrom(t)) v = c.transform.Find(f.Name);
					else if (typeof(Component).IsAssignableFrom(t)) v = CanAdd(t) ? c.transform.Find(f.Name).gameObject.GetComponent(t) : null;
					else if (typeof(Object).IsAssignableFrom(t))
					{
						string file = Files.Resolve(Application.dataPath + "/" + c.GetType().Name + "/" + f.Name, true);
						v = file != null ? Files.Make(t, f.Name, System.IO.File.ReadAllBytes(file)) : Asset(t, f.Name);
					}
					else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
					else if (t == typeof(string)) v = "";
					else if (t.IsGenericType || typeof(Events.UnityEventBase).IsAssignableFrom(t)) v = Activator.CreateInstance(t);
					if (v != null) f.SetValue(c, v);
				}
			}
			finally { depth--; }
		}
	}

	// Instantiate: the hierarchy and its components' serialized fields, references inside the clone pointed at the clone.
	internal static class Cloner
	{
		internal static GameObject Clone(GameObject src, Dictionary<Object, Object> map)
		{
			map = map ?? new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var root = Tree(src, null, map);
			root.name = src.name + "(Clone)";
			foreach (var kv in map.ToArray())
				if (kv.Key is Component o && !(o is Transform)) CopyFields(o, kv.Value, o.GetType(), map);
			foreach (var g in root.Tree(true).ToArray())
				foreach (var c in g.comps.ToArray())
					if (c is MonoBehaviour mb && g.activeInHierarchy) { mb.DoAwake(); if (mb.enabled) mb.DoEnable(); }
			if (src.prefabName != null) Views.Dress(root, src.prefabName);
			return root;
		}

		static GameObject Tree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name, true, src.lenient, parent) { layer = src.layer, tag = src.tag, prefabName = src.prefabName };
			g.self = src.self;
			map[src] = g; map[src.transform] = g.transform;
			Transform s = src.transform, d = g.transform;
			d.localPosition = s.localPosition; d.localRotation = s.localRotation; d.localScale = s.localScale;
			((RectTransform)d).sizeDelta = ((RectTransform)s).sizeDelta;
			foreach (var c in src.comps)
			{
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				if (c is Behaviour b) ((Behaviour)n)._enabled = b._enabled;
				g.comps.Add(n);
				map[c] = n;
			}
			foreach (var ch in src.transform.children) Tree(ch.go, g.transform, map);
			return g;
		}

		static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };
		static void CopyFields(object from, object to, Type t, Dictionary<Object, Object> map, int depth = 0)
		{
			for (var k = t; k != null && k != typeof(object); k = k.BaseType)
			{
				if (engineBases.Contains(k)) continue;
				bool engine = Scripts.EngineType(k);
				var fs = engine ? k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					: Scripts.Serialized(k, k.BaseType).ToArray();
				foreach (var f in fs) if (!f.IsInitOnly) f.SetValue(to, Value(f.GetValue(from), map, depth));
			}
		}
		static object Value(object v, Dictionary<Object, Object> map, int depth)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case string _: return v;
				// A UnityEvent comes out empty in the clone, where Unity's Instantiate copies its
				// persistent listeners.
				case Events.UnityEventBase _: return Activator.CreateInstance(v.GetType());
				case Delegate _: return null;
				case Array a:
					var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(Value(a.GetValue(i), map, depth), i);
					return na;
			}
			var t = v.GetType();
			if (t.IsValueType || depth > 6) return v;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) nl.Add(Value(e, map, depth));
				return nl;
			}
			if (!t.IsDefined(typeof(SerializableAttribute), false) || Scripts.EngineType(t)) return v;
			var n = Activator.CreateInstance(t, true);
			CopyFields(v, n, t, map, depth + 1);
			return n;
		}
	}

	// JSON into a ScriptableObject's serialized fields (public / [SerializeField]); missing arrays and lists come out empty, as Unity's would.
	internal static class Json
	{
		internal static void Fill(object target, string json)
		{
			using (var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
				Into(target, doc.RootElement);
		}
		// The values a prefab holds for a component (views.txt): each property sets the field or property of that name.
		internal static void Set(object target, string json)
		{
			using (var doc = JsonDocument.Parse(json))
				foreach (var p in doc.RootElement.EnumerateObject())
				{
					var f = target.GetType().GetField(p.Name);
					if (f != null) f.SetValue(target, Read(p.Value, f.FieldType));
					else { var pr = target.GetType().GetProperty(p.Name); pr.SetValue(target, Read(p.Value, pr.PropertyType)); }
				}
		}
		static void Into(object target, JsonElement e)
		{
			foreach (var f in Scripts.Serialized(target.GetType(), typeof(ScriptableObject)))
			{
				if (e.ValueKind == JsonValueKind.Object && e.TryGetProperty(f.Name, out var p)) f.SetValue(target, Read(p, f.FieldType));
				else if (f.GetValue(target) == null) f.SetValue(target, Empty(f.FieldType));
			}
		}
		static int depth;
		static object Empty(Type t)
		{
			if (depth > 6) return null;
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (t == typeof(string)) return "";
			if (typeof(Object).IsAssignableFrom(t) || t.IsValueType) return null;
			var o = Activator.CreateInstance(t, true);
			depth++;
			try { if (!t.IsGenericType) Into(o, default(JsonElement)); } finally { depth--; }
			return o;
		}
		static object Read(JsonElement e, Type t)
		{
			if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : Empty(t);
			if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
			if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString(), true) : Enum.ToObject(t, e.GetInt64());
			if (t == typeof(bool)) return e.ValueKind == JsonValueKind.String ? bool.Parse(e.GetString()) : e.GetBoolean();
			if (t.IsPrimitive || t == typeof(decimal))
				return Convert.ChangeType(e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText(), t, System.Globalization.CultureInfo.InvariantCulture);
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				var items = e.ValueKind == JsonValueKind.Array ? e.EnumerateArray().Select(x => Read(x, et)).ToArray() : new object[0];
				var a = Array.CreateInstance(et, items.Length);
				for (int i = 0; i < items.Length; i++) a.SetValue(items[i], i);
				return t.IsArray ? a : Activator.CreateInstance(t, a);
			}
			if (typeof(Object).IsAssignableFrom(t)) return null;
			var o = Activator.CreateInstance(t, true);
			Into(o, e);
			return o;
		}
	}
}
