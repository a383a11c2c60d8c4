/*
 * Unity's event system calls the pointer and select handlers on the object this component sits on,
 * and each handler passes that object to its delegate when one is set. The click handler also
 * keeps the time of the last unpaired click to detect double clicks.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Click listener: Get adds it to (or finds it on) an object, then the pointer and select events
/// call the delegates set on it. Two clicks within DoubleClickTime make a DoubleClick.
/// </summary>
public class UIBehaviour : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler,
    IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
{
    public const float DoubleClickTime = 0.3f;
    public ActionGO onClick;
    public ActionGO onDown;
    public ActionGO onUp;
    public ActionGO onEnter;
    public ActionGO onExit;
    public ActionGO onSelect;
    public ActionGO onDeSelect;
    public Action DoubleClick;
    /// <summary>
    /// A value of -1 means no first click is waiting. Example: clicks at 1.0 and 1.2 raise
    /// DoubleClick and reset this to -1, so a click at 1.4 only starts a new pair.
    /// </summary>
    private float lastClick = -1f;

    public static UIBehaviour Get(GameObject go)
    {
        UIBehaviour listener = go.GetComponent<UIBehaviour>();
        // Reusing a component already present means a later Get returns the same listener, so
        // setting a delegate with = replaces the earlier one.
        if (listener == null) listener = go.AddComponent<UIBehaviour>();
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // onClick fires on every click, including the second click of a double click, before
        // DoubleClick.
        if (onClick != null) onClick(gameObject);
        if (lastClick >= 0f && Time.time - lastClick <= DoubleClickTime)
        {
            lastClick = -1f;
            if (DoubleClick != null) DoubleClick();
        }
        else
        {
            lastClick = Time.time;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null) onDown(gameObject);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null) onUp(gameObject);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (onEnter != null) onEnter(gameObject);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (onExit != null) onExit(gameObject);
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (onSelect != null) onSelect(gameObject);
    }

    public void OnDeselect(BaseEventData eventData)
    {
        if (onDeSelect != null) onDeSelect(gameObject);
    }
}
