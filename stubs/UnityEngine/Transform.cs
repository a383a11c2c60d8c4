// Stand-in for the Unity engine (UnityEngine.Transform, RectTransform): not the engine; just enough for the project's code to run here.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return TransformPointFromParent(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		Vector3 TransformPointFromParent(Vector3 p) { return _parent == null ? p : _parent.TransformPoint(p); }
		public Vector3 TransformPoint(Vector3 p) { return TransformPointFromParent(localRotation * Vector3.Scale(localScale, p) + localPosition); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (_parent != null) p = _parent.InverseTransformPoint(p);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public Transform root { get { var t = this; while (t._parent != null) t = t._parent; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, _parent)) return;
			Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
			bool was = go.activeInHierarchy;
			if (_parent != null) _parent.children.Remove(this); else Engine.roots.Remove(go);
			_parent = p;
			if (p != null) { p.children.Add(this); go.inScene = p.go.inScene; }
			else if (go.inScene) Engine.roots.Add(go);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				var ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			if (was != go.activeInHierarchy) Engine.Activation(go, !was);
		}
		public void SetSiblingIndex(int i)
		{
			if (_parent == null) return;
			var l = _parent.children; l.Remove(this); l.Insert(Mathf.Clamp(i, 0, l.Count), this);
		}
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
		public void SetAsFirstSibling() { SetSiblingIndex(0); }

		// "a/b/c" path below this transform; on a placeholder (lenient) object missing children are created.
		public Transform Find(string path)
		{
			var t = this;
			foreach (var seg in path.Split('/'))
			{
				if (seg == "") continue;
				Transform next = null;
				foreach (var c in t.children) if (c.go.name == seg && !c.destroyed) { next = c; break; }
				if (next == null)
				{
					// Unity returns null for any missing child; this stub does so only on objects
					// that are not lenient.
					if (!t.go.lenient) return null;
					next = new GameObject(seg, t.go.inScene, true, t).transform;
				}
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
	}
}
