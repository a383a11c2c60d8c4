// Stand-in for the Unity engine (UnityEngine.Events, UnityEngine.EventSystems): not the engine; just enough for the project's code to run here.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> calls = new List<Delegate>();
		public void RemoveAllListeners() { calls.Clear(); }
		// A throwing listener is logged and the others still run.
		internal void Each(Action<Delegate> call)
		{
			foreach (var d in calls.ToArray())
				try { call(d); } catch (Exception e) { Debug.LogException(e); }
		}
	}
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.Remove(call); }
		public void Invoke() { Each(d => ((UnityAction)d)()); }
	}
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
		public void Invoke(T0 arg0) { Each(d => ((UnityAction<T0>)d)(arg0)); }
	}
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { calls.Add(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { calls.Remove(call); }
		public void Invoke(T0 arg0, T1 arg1) { Each(d => ((UnityAction<T0, T1>)d)(arg0, arg1)); }
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour
	{
		static EventSystem _current;
		// There is always one: the stand-in makes a root "EventSystem" object on first use.
		public static EventSystem current
		{
			// With no EventSystem set, the getter makes a root object holding one; Unity's current
			// stays null until an EventSystem is enabled in the scene.
			get { if (_current == null) _current = new GameObject("EventSystem").AddComponent<EventSystem>(); return _current; }
			set { _current = value; }
		}
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }
		public void SetSelectedGameObject(GameObject selected, BaseEventData data)
		{
			if (selected == currentSelectedGameObject) return;
			if (currentSelectedGameObject != null) foreach (var h in currentSelectedGameObject.GetComponents<IDeselectHandler>()) h.OnDeselect(data);
			currentSelectedGameObject = selected;
			if (selected != null) foreach (var h in selected.GetComponents<ISelectHandler>()) h.OnSelect(data);
		}
	}

	public class BaseEventData
	{
		/// <summary>
		/// The event system argument is dropped; Unity's BaseEventData keeps it to give the
		/// selected object and the input module.
		/// </summary>
		public BaseEventData(EventSystem eventSystem) { }
	}
	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position;
		public int clickCount;
		public GameObject pointerPress;
	}

	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
}
