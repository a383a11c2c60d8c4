// Stand-in for spine-unity 3.5 (namespace Spine.Unity): not the runtime; nothing is drawn. A SkeletonGraphic builds its
// Skeleton and AnimationState on Initialize or on first use (placeholder objects carry no skeleton data) and advances
// the animation state once a frame (UnityEngine.EngineHost.OnFrame) while enabled, active and not frozen.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
	public class AtlasAsset : ScriptableObject
	{
		public TextAsset atlasFile;
		public Material[] materials = new Material[1];
	}

	public class SkeletonDataAsset : ScriptableObject
	{
		public AtlasAsset[] atlasAssets;
		public TextAsset skeletonJSON;
		public float scale = 0.01f;
		public RuntimeAnimatorController controller;
		AnimationStateData stateData;
		// The skeleton data's slots: attachment names written here outlive Initialize, as in Spine.
		internal readonly Dictionary<string, SlotData> slots = new Dictionary<string, SlotData>();

		public AnimationStateData GetAnimationStateData()
		{
			return stateData ?? (stateData = new AnimationStateData());
		}

		public static SkeletonDataAsset CreateRuntimeInstance(TextAsset skeletonDataFile, AtlasAsset atlasAsset, bool initialize, float scale = 0.01f)
		{
			SkeletonDataAsset asset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
			asset.atlasAssets = new AtlasAsset[] { atlasAsset };
			asset.skeletonJSON = skeletonDataFile;
			asset.scale = scale;
			return asset;
		}
	}

	public class SkeletonGraphic : MaskableGraphic
	{
		static readonly List<SkeletonGraphic> live = new List<SkeletonGraphic>();
		static SkeletonGraphic() { EngineHost.OnFrame += Tick; }

		public SkeletonDataAsset skeletonDataAsset;
		public bool freeze;
		Skeleton skeleton;
		AnimationState state;

		public Skeleton Skeleton { get { if (skeleton == null) Initialize(false); return skeleton; } }
		public AnimationState AnimationState { get { if (state == null) Initialize(false); return state; } }

		// Rebuilds the skeleton and a fresh animation state (overwrite), or builds them if missing.
		public void Initialize(bool overwrite)
		{
			if (state != null && !overwrite) return;
			skeleton = new Skeleton(skeletonDataAsset != null ? skeletonDataAsset.slots : new Dictionary<string, SlotData>());
			state = new AnimationState();
			if (!live.Contains(this)) live.Add(this);
		}

		// Spine poses the mesh here; there is no mesh, and the state advances with the frames.
		public void Update() { }

		static void Tick(float deltaTime)
		{
			live.RemoveAll(g => g == null);
			foreach (SkeletonGraphic g in live.ToArray())
				if (g.isActiveAndEnabled && !g.freeze)
					try { g.state.Update(deltaTime); } catch (System.Exception e) { Debug.LogException(e); }
		}
	}
}

namespace Spine.Unity.MeshGeneration { public static class MeshGenerationNamespaceMarker { } }
