// Stand-in for the Unity engine (audio, animation, particles, 2D colliders): not the engine; nothing plays, state is kept.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, playOnAwake = true;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Nothing plays: isPlaying stays true until Stop or Pause, while Unity clears it when a
		/// non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class RuntimeAnimatorController : Object { }

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
	}

	public sealed class ParticleSystem : Component
	{
		public struct EmissionModule
		{
			internal ParticleSystem ps;
			public bool enabled { get { return ps.emissionEnabled; } set { ps.emissionEnabled = value; } }
		}
		internal bool emissionEnabled = true;
		public float startDelay, startLifetime = 5f, duration = 5f, emissionRate = 10f;
		public bool loop = true;
		public EmissionModule emission { get { return new EmissionModule { ps = this }; } }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	// Legacy particle emitter (Unity 5.x).
	public class EllipsoidParticleEmitter : Component { }

	public class Collider2D : Behaviour
	{
		/// <summary>
		/// Always false here, while Unity's colliders test the point against their shape.
		/// </summary>
		public virtual bool OverlapPoint(Vector2 point) { return false; }
	}
	public sealed class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];
		// Even-odd test of the point (world) against the polygon (local points through the transform).
		public override bool OverlapPoint(Vector2 point)
		{
			bool inside = false;
			for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
			{
				Vector2 a = transform.TransformPoint(points[i]), b = transform.TransformPoint(points[j]);
				if ((a.y > point.y) != (b.y > point.y) && point.x < (b.x - a.x) * (point.y - a.y) / (b.y - a.y) + a.x) inside = !inside;
			}
			return inside;
		}
	}
}
