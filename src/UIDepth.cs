/*
 * Puts an object at sorting order 'order' when it starts. UI objects get a Canvas, added if
 * missing, that uses its own sorting; other objects set the order on every renderer in their
 * hierarchy.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour
{
    public int order;
    public bool isUI = true;


    void Start()
    {
        if (isUI)
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = gameObject.AddComponent<Canvas>();
            }
            canvas.overrideSorting = true;
            canvas.sortingOrder = order;

        }
        else
        {
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach (Renderer renderer in renderers)
            {
                renderer.sortingOrder = order;
            }
        }
    }

    /// <summary>
    /// Touches renderers only, so it leaves the Canvas order set in Start unchanged.
    /// </summary>
    public void UpdateOrder()
    {
        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        foreach (Renderer renderer in renderers)
        {
            renderer.sortingOrder = order;

        }
    }
}
