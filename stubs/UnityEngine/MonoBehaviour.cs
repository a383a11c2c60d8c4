// Stand-in for the Unity engine (UnityEngine.MonoBehaviour, coroutines, yield instructions): not the engine; just enough for the project's code to run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabled;

		// Unity messages are found by name on the script's class hierarchy, any access level.
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo Message(Type t, string name)
		{
			lock (messages)
			{
				if (messages.TryGetValue((t, name), out var m)) return m;
				// Only methods with no parameters are matched here, so a message handler declared
				// with an argument is never found or called, unlike Unity, which also calls
				// message methods that take arguments.
				for (var k = t; k != null && k != typeof(MonoBehaviour) && m == null; k = k.BaseType)
					foreach (var mi in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == name && mi.GetParameters().Length == 0 && !mi.IsGenericMethodDefinition) { m = mi; break; }
				return messages[(t, name)] = m;
			}
		}
		internal bool Has(string msg) { return Message(GetType(), msg) != null; }
		internal void Call(string msg)
		{
			var m = Message(GetType(), msg);
			if (m == null) return;
			try
			{
				var r = m.Invoke(this, null);
				if (r is IEnumerator e && go.activeInHierarchy) StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex, this); }
		}
		internal void DoAwake() { if (awoken) return; awoken = true; Call("Awake"); }
		internal void DoEnable() { if (onEnabled || destroyed) return; DoAwake(); onEnabled = true; Call("OnEnable"); }
		internal void DoDisable() { if (!onEnabled) return; onEnabled = false; Call("OnDisable"); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			var c = new Coroutine { owner = this, method = routine.GetType().Name };
			c.stack.Push(routine);
			if (!go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!"); c.done = true; return c; }
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}
		public Coroutine StartCoroutine(string methodName)
		{
			var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			var c = StartCoroutine((IEnumerator)m.Invoke(this, null));
			c.method = methodName;
			return c;
		}
		public void StopCoroutine(Coroutine c) { if (c != null) c.done = true; }
		public void StopCoroutine(IEnumerator e) { foreach (var c in Engine.coroutines) if (c.owner == this && c.stack.Count > 0 && c.stack.ToArray()[c.stack.Count - 1] == e) c.done = true; }
		public void StopCoroutine(string methodName) { foreach (var c in Engine.coroutines) if (c.owner == this && c.method == methodName) c.done = true; }
		public void StopAllCoroutines() { foreach (var c in Engine.coroutines) if (c.owner == this) c.done = true; }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate });
		}
		public void CancelInvoke() { Engine.timers.RemoveAll(t => t.owner == this); }
		public void CancelInvoke(string methodName) { Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName); }
		public bool IsInvoking(string methodName) { return Engine.timers.Exists(t => t.owner == this && t.method == methodName); }
		public bool IsInvoking() { return Engine.timers.Exists(t => t.owner == this); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		internal Action onDone;
		public bool isDone { get { return done; } }
		/// <summary>
		/// Progress is only ever 0 or 1 in this stub, unlike Unity, which reports fractional
		/// progress while the operation runs.
		/// </summary>
		public float progress { get { return done ? 1f : 0f; } }
		internal void Finish() { done = true; onDone?.Invoke(); }
	}

	// A running coroutine: a stack of nested enumerators and what the top one waits for.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int waitFrame;
		internal float waitUntil;
		internal bool done;

		internal bool Ready(bool endOfFrame)
		{
			switch (wait)
			{
				case null: return true;
				case WaitForEndOfFrame _: return endOfFrame;
				case WaitForSeconds _: return Time.time >= waitUntil;
				case Coroutine c: return c.done;
				case AsyncOperation a: return a.isDone && Time.frameCount > waitFrame;
				case WWW w: return w.isDone && Time.frameCount > waitFrame;
				// Yielded null and any other unknown value, WaitForFixedUpdate included, resume on
				// a later frame here; Unity resumes WaitForFixedUpdate after the next physics step
				// instead.
				default: return Time.frameCount > waitFrame;
			}
		}

		internal void Step()
		{
			while (!done)
			{
				if (owner == null) { done = true; return; }
				var e = stack.Peek();
				bool moved;
				try { moved = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex, owner); done = true; return; }
				if (!moved)
				{
					stack.Pop();
					if (stack.Count == 0) { done = true; return; }
					continue;
				}
				var y = e.Current;
				if (y is IEnumerator inner) { stack.Push(inner); continue; }
				wait = y ?? new object();
				waitFrame = Time.frameCount;
				if (y is WaitForSeconds ws) waitUntil = Time.time + ws.seconds;
				return;
			}
		}
	}
}
