// Stand-in for the Unity engine (the player loop): not the engine; just enough for the project's code to run here.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	// What the host calls to do the engine's part: run frames, press keys, load scenes, read the "screen".
	public static class EngineHost
	{
		public static event Action<float> OnFrame;
		public static float FrameTime = 1f / 30f;
		public static List<string> GuiLabels = new List<string>();

		public static void PressKey(KeyCode k) { Input.pending.Add(k); }
		public static IEnumerable<GameObject> Roots() { return Engine.roots.Where(g => g.activeInHierarchy).ToArray(); }
		public static void LoadScene(string name) { Views.LoadScene(name); }
		// Ends the running game (every root object, DontDestroyOnLoad ones too), as quitting the player would.
		public static void Reset()
		{
			foreach (var r in Engine.roots.ToArray()) Engine.DestroyNow(r);
			Engine.coroutines.Clear(); Engine.timers.Clear(); Views.pending.Clear();
		}

		// The "screen": each active object that holds a Text, InputField, Toggle or Button, with its path and text.
		public static List<string> Screen()
		{
			var lines = new List<string>();
			foreach (var r in Roots()) Show(r.transform, r.name, lines);
			foreach (var l in GuiLabels) lines.Add("gui: " + l);
			return lines;
		}
		static void Show(Transform t, string path, List<string> lines)
		{
			if (!t.gameObject.activeInHierarchy) return;
			var input = t.GetComponents<InputField>().FirstOrDefault();
			var text = t.GetComponents<Text>().FirstOrDefault();
			var toggle = t.GetComponents<Toggle>().FirstOrDefault();
			if (input != null) lines.Add(path + " [input] " + input.text);
			else if (toggle != null) lines.Add(path + " [toggle " + (toggle.isOn ? "on" : "off") + "]");
			else if (t.GetComponents<Button>().Any()) lines.Add(path + " [button]" + (text != null ? " " + text.text : ""));
			else if (text != null && !string.IsNullOrEmpty(text.text)) lines.Add(path + " [text] " + text.text);
			for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), path + "/" + t.GetChild(i).name, lines);
		}

		// The object at "root/child/..." under the loaded roots (active or not), or null.
		public static GameObject Find(string path)
		{
			var segs = path.Split('/');   // only what stands: a user can't click what is not there (Transform.Find may make it)
			foreach (var r in Engine.roots.ToArray())
			{
				Transform t = r.name == segs[0] ? r.transform : null;
				for (int i = 1; i < segs.Length && t != null; i++) t = t.children.FirstOrDefault(c => c.go.name == segs[i] && !c.destroyed);
				if (t != null) return t.gameObject;
			}
			return null;
		}
		// A user's click on go: Toggle/Button and the pointer handlers on it.
		public static void Click(GameObject go)
		{
			if (!go.activeInHierarchy) { Debug.LogWarning("click: " + go.name + " is not active"); return; }
			var ev = new PointerEventData(EventSystem.current) { pointerPress = go, position = Input.mousePosition, clickCount = 1 };
			// Only handlers on go itself get these events; Unity's event system passes a press or
			// click up to the nearest parent that handles it, so a click on a child of a Button
			// does not reach the Button here.
			Safe(() => { foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(ev); });
			Safe(() => { foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(ev); });
			Safe(() => { foreach (var h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(ev); });
		}
		// A user's typing into an InputField: the text, then onValueChanged and onEndEdit.
		public static void Type(GameObject go, string text)
		{
			var f = go.GetComponent(typeof(InputField), false) as InputField;
			if (f == null) return;
			Safe(() => f.text = text);
			f.onEndEdit.Invoke(f.text);
		}
		static void Safe(Action a) { try { a(); } catch (Exception e) { Debug.LogException(e); } }

		public static void Frame()
		{
			float dt = FrameTime;
			Time.frameCount++; Time.deltaTime = dt; Time.time += dt;
			Input.BeginFrame();
			var bs = Engine.Behaviours();
			foreach (var b in bs) if (!b.started && b.isActiveAndEnabled) { b.started = true; b.Call("Start"); }
			// No FixedUpdate pass runs in this stub, although Time.fixedDeltaTime is set; Unity
			// calls FixedUpdate on its fixed time step.
			foreach (var b in bs) if (b.started && b.isActiveAndEnabled) b.Call("Update");
			foreach (var b in bs) if (b.started && b.isActiveAndEnabled) b.Call("LateUpdate");
			// Coroutines waiting on a frame resume here after LateUpdate; Unity resumes them after
			// Update and before LateUpdate, so code that relies on that order can behave
			// differently.
			Engine.RunCoroutines(false);
			Engine.RunTimers();
			GuiLabels.Clear();
			// OnGUI is called once per frame here; Unity may call it several times per frame, once
			// per GUI event.
			foreach (var b in Engine.Behaviours()) if (b.isActiveAndEnabled && b.Has("OnGUI")) b.Call("OnGUI");
			try { OnFrame?.Invoke(Time.deltaTime); } catch (Exception e) { Debug.LogException(e); }
			Engine.RunCoroutines(true);
			Engine.FlushDestroy();
			Views.RunPendingLoad();
			Input.EndFrame();
		}
	}

	internal static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Timer> timers = new List<Timer>();
		static readonly List<Object> toDestroy = new List<Object>();

		internal class Timer { public MonoBehaviour owner; public string method; public float at, repeat; public Object destroy; }

		internal static IEnumerable<GameObject> AllObjects(bool includeInactive)
		{
			return roots.ToArray().SelectMany(r => r.Tree(includeInactive)).ToArray();
		}
		internal static List<MonoBehaviour> Behaviours()
		{
			var l = new List<MonoBehaviour>();
			foreach (var g in AllObjects(false)) foreach (var c in g.comps) if (c is MonoBehaviour mb) l.Add(mb);
			return l;
		}

		// SetActive / SetParent changed go's activeInHierarchy: OnEnable/OnDisable down the active part of its tree.
		internal static void Activation(GameObject go, bool now)
		{
			foreach (var g in Sub(go))
				foreach (var c in g.comps.ToArray())
					if (c is MonoBehaviour mb)
					{
						if (now) { mb.DoAwake(); if (mb.enabled) mb.DoEnable(); }
						else { mb.DoDisable(); coroutines.ForEach(k => { if (k.owner == mb) k.done = true; }); }
					}
		}

		static IEnumerable<GameObject> Sub(GameObject go)
		{
			yield return go;
			foreach (var ch in go.transform.children.ToArray()) if (ch.go.self) foreach (var g in Sub(ch.go)) yield return g;
		}

		internal static void RunCoroutines(bool endOfFrame)
		{
			foreach (var c in coroutines.ToArray())
				if (!c.done && c.Ready(endOfFrame)) c.Step();
			coroutines.RemoveAll(c => c.done);
		}
		internal static void RunTimers()
		{
			foreach (var t in timers.ToArray())
			{
				if (t.at > Time.time || !timers.Contains(t)) continue;
				if (t.destroy != null) { timers.Remove(t); Object.Destroy(t.destroy); continue; }
				if (t.owner == null) { timers.Remove(t); continue; }
				if (t.repeat > 0) t.at += t.repeat; else timers.Remove(t);
				var m = t.owner.GetType().GetMethod(t.method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (m == null) { Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called."); continue; }
				try { m.Invoke(t.owner, null); } catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException, t.owner); }
			}
		}

		internal static void QueueDestroy(Object o) { if (!toDestroy.Contains(o)) toDestroy.Add(o); }
		internal static void FlushDestroy()
		{
			while (toDestroy.Count > 0)
			{
				var l = toDestroy.ToArray(); toDestroy.Clear();
				foreach (var o in l) DestroyNow(o);
			}
		}
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				if (g.activeInHierarchy) Activation(g, false);
				var t = g.transform;
				if (t._parent != null) t._parent.children.Remove(t); else roots.Remove(g);
				Kill(g);
			}
			else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb) { mb.DoDisable(); End(mb); }
				c.go.comps.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}
		static void Kill(GameObject g)
		{
			foreach (var c in g.comps.ToArray()) { if (c is MonoBehaviour mb) End(mb); c.destroyed = true; }
			g.destroyed = true;
			foreach (var ch in g.transform.children.ToArray()) Kill(ch.go);
		}
		static void End(MonoBehaviour mb)
		{
			coroutines.ForEach(k => { if (k.owner == mb) k.done = true; });
			timers.RemoveAll(t => t.owner == mb);
			if (mb.awoken) mb.Call("OnDestroy");
		}
	}
}
