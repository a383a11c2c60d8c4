// Stand-in for the Unity engine (UnityEngine.GameObject, Component, Behaviour): not the engine; just enough for the project's code to run here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true, inScene, lenient, dontDestroy;
		internal string prefabName; // set on a placeholder prefab asset (and kept by its clones): its views.txt entry applies to its clones
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true, false, null) { }
		public GameObject(string name, params Type[] components) : this(name) { foreach (var t in components) AddComponent(t); }
		internal GameObject(string name, bool inScene, bool lenient, Transform parent)
		{
			this.name = name; this.inScene = inScene; this.lenient = lenient;
			// Every object gets a RectTransform here; in Unity only UI objects do, and others have
			// a plain Transform.
			transform = new RectTransform();
			transform.go = this;
			comps.Add(transform);
			if (parent != null) { transform._parent = parent; parent.children.Add(transform); }
			else if (inScene) Engine.roots.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		internal bool activeChain { get { return self && (transform._parent == null || transform._parent.go.activeChain); } }
		public bool activeInHierarchy { get { return !destroyed && inScene && activeChain; } }

		public void SetActive(bool value)
		{
			if (self == value) return;
			bool was = activeInHierarchy;
			self = value;
			if (was != activeInHierarchy) Engine.Activation(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t) { return AddComponent(t, false); }
		// filled: put on by the prefab or scene (views.txt, a lenient lookup), whose object fields a scene assigns; the code's
		// own AddComponent leaves those null, as in Unity.
		internal Component AddComponent(Type t, bool filled)
		{
			if (typeof(Transform).IsAssignableFrom(t)) return transform;
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var rt in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (rt != null && GetComponent(rt, false) == null) AddComponent(rt);
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = this;
			comps.Add(c);
			if (lenient) Placeholders.FillFields(c, filled);
			if (c is MonoBehaviour mb) { mb.DoAwake(); if (activeInHierarchy && mb.enabled) mb.DoEnable(); }
			return c;
		}

		internal Component GetComponent(Type t, bool add)
		{
			foreach (var c in comps) if (!c.destroyed && t.IsInstanceOfType(c)) return c;
			// On a lenient object, a missing component that the placeholders can add is created
			// and returned; Unity's GetComponent returns null when the object lacks it.
			return add && lenient && Placeholders.CanAdd(t) ? AddComponent(t, true) : null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type t) { return GetComponent(t, true); }
		public Component GetComponent(string type) { var t = Scripts.Find(type); return t == null ? null : GetComponent(t, false); }
		public T[] GetComponents<T>() { return comps.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
		public Component[] GetComponents(Type t) { return comps.Where(c => !c.destroyed && t.IsInstanceOfType(c)).ToArray(); }

		internal IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (!includeInactive && !self) yield break;
			yield return this;
			foreach (var ch in transform.children.ToArray())
				foreach (var g in ch.go.Tree(includeInactive)) yield return g;
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren(Type t, bool includeInactive = false)
		{
			if (!includeInactive && !activeChain) return null;
			foreach (var g in Tree(includeInactive)) { var c = g.GetComponent(t, false); if (c != null) return c; }
			// The same lenient fallback: a missing component may be added to this object instead
			// of giving null as Unity does.
			return lenient && Placeholders.CanAdd(t) ? AddComponent(t, true) : null;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			if (!includeInactive && !activeChain) return new T[0];
			return Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t._parent) { var c = t.go.GetComponent(typeof(T), false); if (c != null) return (T)(object)c; }
			return default(T);
		}

		public static GameObject Find(string name)
		{
			var segs = name.Split('/');
			foreach (var g in Engine.AllObjects(false))
			{
				var t = g.transform; int i = segs.Length - 1;
				while (i >= 0 && t != null && t.go.name == segs[i]) { t = t._parent; i--; }
				if (i < 0 || (i == 0 && segs[0] == "" && t == null)) return g;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type t) { return go.GetComponent(t); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set { if (_enabled == value) return; _enabled = value; if (this is MonoBehaviour mb && go.activeInHierarchy) { if (value) mb.DoEnable(); else mb.DoDisable(); } }
		}
		public bool isActiveAndEnabled { get { return _enabled && !destroyed && go.activeInHierarchy; } }
	}
}
