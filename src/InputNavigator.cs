/*
 * Moves UI focus on Tab. Shift+Tab goes to the selectable above, or to the left if there is none
 * above; plain Tab goes to the one below, or to the right, following each Selectable's navigation
 * links. When no active object is selected, Tab selects the first entry of
 * Selectable.allSelectables. The select and deselect handlers record whether this component's own
 * object is selected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InputNavigator : MonoBehaviour, IEventSystemHandler, ISelectHandler, IDeselectHandler
{
    private EventSystem system;

    private bool _isSelect;
    private bool isGetOneMessage;

    // use this for initialization
    void Start()
    {
        // Cached once; Update reads the current selection from it on every Tab press.
        system = EventSystem.current;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            Selectable next = null;
            Selectable current = null;
            // A selected object that is inactive in the hierarchy counts as no selection, so focus
            // restarts from the first selectable.
            if (system.currentSelectedGameObject != null && system.currentSelectedGameObject.activeInHierarchy)
            {
                current = system.currentSelectedGameObject.GetComponent<Selectable>();
            }
            if (current != null)
            {
                if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
                {
                    next = current.FindSelectableOnUp();
                    
                    if (next == null)
                    {
                        next = current.FindSelectableOnLeft();
                    }
                }
                else
                {
                    next = current.FindSelectableOnDown();

                    if (next == null)
                    {
                        next = current.FindSelectableOnRight();
                    }
                }
            }
            else
            {
                // When the list is empty, next stays null and Tab does nothing.
                if (Selectable.allSelectables.Count > 0)
                {
                    next = Selectable.allSelectables[0];
                }
            }
            // next is also null at the edge of the navigation links, and the focus then stays
            // where it is.
            if (next != null)
            {
                next.Select();
            }
        }
    }

    #region ISelectHandler and IDeselectHandler implementations

    public void OnSelect(BaseEventData eventData)
    {
        _isSelect = true;
    }

    public void OnDeselect(BaseEventData eventData)
    {
        _isSelect = false;
    }

    #endregion
}
