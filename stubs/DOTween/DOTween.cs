// Stand-in for DOTween (DG.Tweening): not the library; just the calls the project makes. Tweens advance with
// UnityEngine.EngineHost.OnFrame and interpolate linearly (the ease is only stored); at the end the end value is set and
// OnComplete runs. A sequence plays its appended tweens one after another; SetLoops(-1) repeats forever (restart).
// A tween whose target was destroyed stops without callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// Only Linear exists in this stub, whereas DOTween offers many ease types and defaults to
	/// OutQuad.
	/// </summary>
	public enum Ease { Linear }

	public abstract class Tween
	{
		static readonly List<Tween> running = new List<Tween>();
		static Tween() { EngineHost.OnFrame += Tick; }

		internal float duration, position;
		internal int loops = 1, passes;
		internal bool playing = true, started, killed, finished;
		internal Ease ease = Ease.Linear;
		internal TweenCallback onComplete;
		internal Sequence owner;

		internal Tween() { running.Add(this); }

		static void Tick(float dt)
		{
			foreach (Tween t in running.ToArray())
				if (!t.killed && t.playing && t.owner == null)
					try { t.Advance(dt); } catch (Exception e) { Debug.LogException(e); }
			running.RemoveAll(t => t.killed || t.owner != null);
		}

		internal virtual bool TargetGone { get { return false; } }
		internal virtual void Begin() { }
		internal abstract void Render(float pos);
		internal virtual void Rewind() { }

		internal void StartOnce()
		{
			if (!started) { started = true; Begin(); }
		}

		// Moves the tween on by dt: ends passes, loops, and after the last pass sets the end value and calls OnComplete.
		internal void Advance(float dt)
		{
			if (TargetGone) { killed = true; return; }
			StartOnce();
			position += dt;
			while (position >= duration)
			{
				Render(duration);
				if (killed) return;
				passes++;
				if (loops != -1 && passes >= loops)
				{
					killed = true;
					if (onComplete != null) onComplete();
					return;
				}
				if (duration <= 0) { position = 0; return; }
				position -= duration;
				Rewind();
			}
			Render(position);
		}

		// Kill(true): the current pass jumps to its end; OnComplete runs unless the loops are infinite.
		internal void Complete()
		{
			if (killed || TargetGone) return;
			StartOnce();
			Render(duration);
			killed = true;
			if (loops != -1 && onComplete != null) onComplete();
		}
	}

	public class Tweener : Tween
	{
		readonly UnityEngine.Object target;
		readonly Action begin;
		readonly Action<float> apply;

		internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
		{
			this.target = target; this.duration = duration; this.begin = begin; this.apply = apply;
		}

		internal override bool TargetGone { get { return target == null; } }
		internal override void Begin() { begin(); }
		internal override void Render(float pos) { apply(duration <= 0 || pos >= duration ? 1f : pos / duration); }
	}

	public sealed class Sequence : Tween
	{
		readonly List<Tween> items = new List<Tween>();

		internal Sequence() { }

		internal void Add(Tween t)
		{
			t.owner = this;
			items.Add(t);
			duration += t.duration;
		}

		internal override bool TargetGone { get { return items.Exists(t => t.TargetGone); } }

		internal override void Render(float pos)
		{
			float start = 0;
			foreach (Tween t in items)
			{
				if (pos < start || killed) break;
				t.StartOnce();
				if (pos < start + t.duration) t.Render(pos - start);
				else if (!t.finished)
				{
					t.Render(t.duration);
					t.finished = true;
					if (t.onComplete != null) t.onComplete();
				}
				start += t.duration;
			}
		}

		internal override void Rewind() { foreach (Tween t in items) t.finished = false; }
	}

	public static class DOTween
	{
		public static Sequence Sequence() { return new Sequence(); }
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static Sequence Append(this Sequence s, Tween t) { s.Add(t); return s; }
	}

	public static class TweenExtensions
	{
		public static void Kill(this Tween t, bool complete = false)
		{
			if (t == null) return;
			if (complete) t.Complete();
			t.killed = true;
		}
		public static T Play<T>(this T t) where T : Tween { if (t != null) t.playing = true; return t; }
		public static T Pause<T>(this T t) where T : Tween { if (t != null) t.playing = false; return t; }
	}

	public static class ShortcutExtensions
	{
		static readonly System.Random shake = new System.Random(1);

		static Vector3 Lerp(Vector3 a, Vector3 b, float k)
		{
			return new Vector3(a.x + (b.x - a.x) * k, a.y + (b.y - a.y) * k, a.z + (b.z - a.z) * k);
		}

		/// <summary>
		/// snapping is ignored here and in DOLocalMoveX and DOLocalMoveY. In DOTween, passing true
		/// rounds the moved values to whole numbers.
		/// </summary>
		public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
		{
			Vector3 s = default(Vector3);
			return new Tweener(t, duration, () => s = t.position, k => t.position = Lerp(s, endValue, k));
		}

		public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
		{
			float s = 0;
			return new Tweener(t, duration, () => s = t.localPosition.x, k =>
			{
				Vector3 p = t.localPosition; p.x = s + (endValue - s) * k; t.localPosition = p;
			});
		}

		public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
		{
			float s = 0;
			return new Tweener(t, duration, () => s = t.localPosition.y, k =>
			{
				Vector3 p = t.localPosition; p.y = s + (endValue - s) * k; t.localPosition = p;
			});
		}

		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
		{
			Vector3 s = default(Vector3);
			return new Tweener(t, duration, () => s = t.localScale, k => t.localScale = Lerp(s, endValue, k));
		}

		public static Tweener DOScale(this Transform t, float endValue, float duration)
		{
			return t.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		// Turns each axis the short way round, as DOTween's default rotate mode does.
		public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration)
		{
			Vector3 s = default(Vector3), d = default(Vector3);
			Func<float, float, float> turn = (a, b) => (((b - a) % 360f) + 540f) % 360f - 180f;
			return new Tweener(t, duration, () =>
			{
				s = t.localEulerAngles;
				d = new Vector3(turn(s.x, endValue.x), turn(s.y, endValue.y), turn(s.z, endValue.z));
			}, k => t.localEulerAngles = k >= 1f ? endValue : new Vector3(s.x + d.x * k, s.y + d.y * k, s.z + d.z * k));
		}

		// Random offsets in the x/y plane up to strength (fading out), back at the start position at the end.
		public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
		{
			// vibrato and randomness are ignored in this stub, and the offsets come from a
			// System.Random with a fixed seed. In DOTween, vibrato sets how much the shake
			// vibrates and randomness sets how random each shake direction is.
			Vector3 s = default(Vector3);
			return new Tweener(t, duration, () => s = t.localPosition, k =>
			{
				if (k >= 1f) { t.localPosition = s; return; }
				double a = shake.NextDouble() * Math.PI * 2;
				float r = strength * (fadeOut ? 1f - k : 1f);
				t.localPosition = new Vector3(s.x + (float)Math.Cos(a) * r, s.y + (float)Math.Sin(a) * r, s.z);
			});
		}
	}

	public static class ShortcutExtensions46
	{
		public static Tweener DOColor(this Graphic g, Color endValue, float duration)
		{
			Color s = default(Color);
			return new Tweener(g, duration, () => s = g.color, k => g.color = new Color(
				s.r + (endValue.r - s.r) * k, s.g + (endValue.g - s.g) * k, s.b + (endValue.b - s.b) * k, s.a + (endValue.a - s.a) * k));
		}
	}
}

namespace DG.Tweening.Plugins { public static class PluginsNamespaceMarker { } }
namespace DG.Tweening.Plugins.Options { public static class OptionsNamespaceMarker { } }
