// Stand-in for the Unity engine (UnityEngine.UI): not the engine; nothing is drawn, the components keep their state.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
		public Vector2 uv0;
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : EventSystems.UIBehaviour
	{
		static Texture2D white;
		public static Texture2D s_WhiteTexture { get { return white ?? (white = new Texture2D(4, 4) { name = "UnityWhite" }); } }
		internal Color _color = Color.white;
		internal Material _material;
		public virtual Color color { get { return _color; } set { _color = value; } }
		public bool raycastTarget = true;
		public virtual Material material { get { return _material; } set { _material = value; } }
		public virtual Texture mainTexture { get { return s_WhiteTexture; } }
		public bool useLegacyMeshGeneration { get; set; }
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
		protected virtual void UpdateMaterial() { }
		/// <summary>
		/// Unity fills the mesh with the graphic's quad here; this stub leaves it empty, so effects
		/// that read vertices see none.
		/// </summary>
		protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		float _fill = 1f;
		public float fillAmount { get { return _fill; } set { _fill = Mathf.Clamp01(value); } }
		public override Texture mainTexture { get { return sprite != null && sprite.texture != null ? (Texture)sprite.texture : s_WhiteTexture; } }
		public virtual void SetNativeSize()
		{
			if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
		}
		public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) { return true; }
	}

	public class Text : MaskableGraphic
	{
		internal string _text = "";
		public virtual string text { get { return _text; } set { _text = value ?? ""; } }
		public Font font;
		public bool resizeTextForBestFit;
		public void FontTextureChanged() { }
	}
}

namespace UnityEngine.UI
{
	public class Selectable : EventSystems.UIBehaviour
	{
		public static List<Selectable> allSelectables = new List<Selectable>();
		public bool interactable = true;
		public Graphic targetGraphic;
		public Image image { get { return (targetGraphic ?? (targetGraphic = GetComponent<Image>())) as Image; } set { targetGraphic = value; } }
		protected override void OnEnable() { allSelectables.Add(this); }
		protected override void OnDisable() { allSelectables.Remove(this); }
		public bool IsInteractable() { return interactable && isActiveAndEnabled; }
		public virtual void Select() { EventSystem.current.SetSelectedGameObject(gameObject); }

		// The nearest other selectable in that direction (by position, as Unity's automatic navigation).
		Selectable FindSelectable(Vector3 dir)
		{
			Vector3 p = transform.position; Selectable best = null; float score = float.MaxValue;
			foreach (var s in allSelectables)
			{
				if (s == this || !s.IsInteractable()) continue;
				var d = s.transform.position - p;
				float along = Vector3.Dot(dir, d);
				if (along <= 0) continue;
				float sc = d.sqrMagnitude / along;
				if (sc < score) { score = sc; best = s; }
			}
			return best;
		}
		public Selectable FindSelectableOnUp() { return FindSelectable(Vector3.up); }
		public Selectable FindSelectableOnDown() { return FindSelectable(Vector3.down); }
		public Selectable FindSelectableOnLeft() { return FindSelectable(Vector3.left); }
		public Selectable FindSelectableOnRight() { return FindSelectable(Vector3.right); }
	}

	// A click (host: EngineHost.Click) invokes onClick when the button is active and interactable.
	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public virtual void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) onClick.Invoke(); }
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		ToggleGroup _group;
		bool _isOn;
		public ToggleGroup group
		{
			get { return _group; }
			set { _group?.toggles.Remove(this); _group = value; if (value != null) { value.toggles.Add(this); if (_isOn) value.NotifyOn(this); } }
		}
		public bool isOn
		{
			get { return _isOn; }
			set
			{
				if (_isOn == value) return;
				if (!value && _group != null && !_group.allowSwitchOff && !_group.AnyOtherOn(this)) return;
				_isOn = value;
				if (value) _group?.NotifyOn(this);
				onValueChanged.Invoke(value);
			}
		}
		public virtual void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) isOn = !isOn; }
	}

	public class ToggleGroup : EventSystems.UIBehaviour
	{
		internal readonly List<Toggle> toggles = new List<Toggle>();
		public bool allowSwitchOff;
		internal bool AnyOtherOn(Toggle t) { return toggles.Exists(x => x != t && x.isOn); }
		// A toggle turning on turns the group's others off.
		internal void NotifyOn(Toggle t) { foreach (var x in toggles.ToArray()) if (x != t && x.isOn) SwitchOff(x); }
		void SwitchOff(Toggle x) { bool a = allowSwitchOff; allowSwitchOff = true; x.isOn = false; allowSwitchOff = a; }
	}

	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string> { }
		public class SubmitEvent : UnityEvent<string> { }
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public SubmitEvent onEndEdit = new SubmitEvent();
		Text _textComponent;
		string _text = "";
		// The Text child that shows the input (made under a placeholder object).
		public Text textComponent
		{
			get { if (_textComponent == null && gameObject.lenient) _textComponent = transform.Find("Text").GetComponent<Text>(); return _textComponent; }
			set { _textComponent = value; }
		}
		public string text
		{
			get { return _text; }
			set
			{
				value = value ?? "";
				if (_text == value) return;
				_text = value;
				if (textComponent != null) textComponent.text = value;
				onValueChanged.Invoke(value);
			}
		}
		public void ActivateInputField() { Select(); }
	}

	public class Scrollbar : Selectable
	{
		public class ScrollEvent : UnityEvent<float> { }
		public ScrollEvent onValueChanged = new ScrollEvent();
		public float size = 0.2f;
		float _value;
		public float value { get { return _value; } set { float v = Mathf.Clamp01(value); if (v == _value) return; _value = v; onValueChanged.Invoke(v); } }
	}

	public abstract class BaseMeshEffect : EventSystems.UIBehaviour
	{
		protected Graphic graphic { get { return GetComponent<Graphic>(); } }
		public abstract void ModifyMesh(VertexHelper vh);
	}
	public class Shadow : BaseMeshEffect
	{
		/// <summary>
		/// Unity adds offset shadow copies of the vertices here, and Outline adds several; this
		/// stub leaves the mesh unchanged.
		/// </summary>
		public override void ModifyMesh(VertexHelper vh) { }
	}
	public class Outline : Shadow { }

	// Vertices and triangles of a graphic's mesh.
	public class VertexHelper : System.IDisposable
	{
		readonly List<UIVertex> verts = new List<UIVertex>();
		readonly List<int> indices = new List<int>();
		public int currentVertCount { get { return verts.Count; } }
		public int currentIndexCount { get { return indices.Count; } }
		public void Clear() { verts.Clear(); indices.Clear(); }
		public void PopulateUIVertex(ref UIVertex v, int i) { v = verts[i]; }
		public void SetUIVertex(UIVertex v, int i) { verts[i] = v; }
		public void AddUIVertexTriangleStream(List<UIVertex> stream) { int n = verts.Count; verts.AddRange(stream); for (int i = 0; i < stream.Count; i++) indices.Add(n + i); }
		public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); foreach (var i in indices) stream.Add(verts[i]); }
		public void Dispose() { }
	}
}
