// Stand-in for the Unity engine (UnityEngine.Object, ScriptableObject, attributes): not the engine; just enough for the project's code to run here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;
		public virtual string name { get { return _name; } set { _name = value; } }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = !Alive(a), bn = !Alive(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object u ? this == u : o == null && !Alive(this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { if (Alive(obj)) Engine.QueueDestroy(obj); }
		public static void Destroy(Object obj, float t) { if (Alive(obj)) Engine.timers.Add(new Engine.Timer { at = Time.time + t, destroy = obj }); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject g = obj as GameObject ?? (obj as Component)?.gameObject;
			if (g != null) g.transform.root.gameObject.dontDestroy = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static Object Instantiate(Object original)
		{
			if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject g) return Cloner.Clone(g, null);
			if (original is Component c)
			{
				var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
				Cloner.Clone(c.gameObject, map);
				return map[c];
			}
			// Other objects get a shallow memberwise copy here, so reference-typed fields such as
			// lists stay shared with the original, unlike Unity, which copies their serialized
			// data.
			var o = (Object)original.MemberwiseClone();
			o.name = original.name + "(Clone)";
			return o;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var r = new List<Object>();
			foreach (var g in Engine.AllObjects(false))
			{
				if (type.IsInstanceOfType(g)) r.Add(g);
				foreach (var c in g.comps) if (type.IsInstanceOfType(c) && !c.destroyed && (!(c is Behaviour b) || b.enabled)) r.Add(c);
			}
			return r.ToArray();
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		/// <summary>
		/// Only the constructor runs here, unlike Unity, which also calls the new instance's Awake
		/// and OnEnable.
		/// </summary>
		public static ScriptableObject CreateInstance(Type t) { return (ScriptableObject)Activator.CreateInstance(t, true); }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type t) { m_Type0 = t; }
		public RequireComponent(Type t, Type t1) { m_Type0 = t; m_Type1 = t1; }
		public RequireComponent(Type t, Type t1, Type t2) { m_Type0 = t; m_Type1 = t1; m_Type2 = t2; }
	}
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
}
