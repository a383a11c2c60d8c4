// Stand-in for the Spine runtime (spine-csharp 3.5, namespace Spine): not the runtime; no bones or meshes. The animation
// state records the animation of each track and advances it with the frames (driven by SkeletonGraphic); an animation
// lasts AnimationState.Duration seconds, then fires Complete and loops or goes on to the queued one. Keyed events
// (Event) are never fired: no animation data is read. Slots are made on demand, named as asked.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	public class Event { }

	public class TrackEntry
	{
		internal string name;
		internal bool loop;
		internal float time;

		public override string ToString() { return name; }
	}

	public delegate void TrackEntryDelegate(TrackEntry trackEntry);
	public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

	public class AnimationStateData
	{
		public float defaultMix;
	}

	public class AnimationState
	{
		// Length of every animation, in seconds (there is no animation data to read it from).
		public static float Duration = 1f;

		readonly Dictionary<int, TrackEntry> current = new Dictionary<int, TrackEntry>();
		readonly Dictionary<int, Queue<TrackEntry>> queued = new Dictionary<int, Queue<TrackEntry>>();

		public event TrackEntryEventDelegate Event;
		public event TrackEntryDelegate Complete;

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			var e = new TrackEntry { name = animationName, loop = loop };
			current[trackIndex] = e;
			queued.Remove(trackIndex);
			return e;
		}

		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			if (!current.ContainsKey(trackIndex)) return SetAnimation(trackIndex, animationName, loop);
			var e = new TrackEntry { name = animationName, loop = loop };
			if (!queued.ContainsKey(trackIndex)) queued[trackIndex] = new Queue<TrackEntry>();
			queued[trackIndex].Enqueue(e);
			return e;
		}

		public TrackEntry GetCurrent(int trackIndex)
		{
			TrackEntry e;
			return current.TryGetValue(trackIndex, out e) ? e : null;
		}

		internal void Update(float delta)
		{
			foreach (int track in new List<int>(current.Keys))
			{
				TrackEntry e = current[track];
				float before = e.time;
				e.time += delta;
				if (e.time < Duration || (!e.loop && before >= Duration)) continue;
				if (Complete != null) Complete(e);
				Queue<TrackEntry> q;
				if (queued.TryGetValue(track, out q) && q.Count > 0)
				{
					TrackEntry next = q.Dequeue();
					next.time = e.time - Duration;
					current[track] = next;
				}
				else if (e.loop) e.time -= Duration;
			}
		}
	}

	public class SlotData
	{
		public string name;
		public string attachmentName;
	}

	public class Slot
	{
		public SlotData data;
		internal float r = 1, g = 1, b = 1, a = 1;

		public void SetColor(Color color) { r = color.r; g = color.g; b = color.b; a = color.a; }
	}

	public class Skeleton
	{
		readonly Dictionary<string, SlotData> slotData;
		readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

		internal Skeleton(Dictionary<string, SlotData> slotData) { this.slotData = slotData; }

		public Slot FindSlot(string slotName)
		{
			Slot s;
			if (slots.TryGetValue(slotName, out s)) return s;
			SlotData d;
			if (!slotData.TryGetValue(slotName, out d)) slotData[slotName] = d = new SlotData { name = slotName };
			return slots[slotName] = new Slot { data = d };
		}
	}
}
