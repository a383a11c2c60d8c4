using UnityEngine;

/// <summary>
/// Conversions between screen, camera and map coordinates.
/// </summary>
public static class AxisConverter
{
    /// <summary>
    /// True when ts lies within a screen's size of the camera, measured in the map layer's local
    /// space (role is that layer).
    /// </summary>
    public static bool GetBgView(Transform ts, Camera camera, Transform role)
    {
        Vector3 pos = role.InverseTransformPoint(ts.position) - role.InverseTransformPoint(camera.transform.position);
        return Mathf.Abs(pos.x) <= Screen.width && Mathf.Abs(pos.y) <= Screen.height;
    }

    /// <summary>
    /// True when point lies inside the ellipse around center with half-axes width and height.
    /// </summary>
    public static bool GetPointInEllipse(Vector3 center, Vector3 point, int width, int height)
    {
        float x = (point.x - center.x) / width;
        float y = (point.y - center.y) / height;
        return x * x + y * y <= 1f;
    }

    /// <summary>
    /// The mouse position in the canvas' local coordinates (origin at the screen centre).
    /// </summary>
    public static Vector2 UguiAxisTargetMouseLocalPos(Canvas canvas)
    {
        Vector3 mouse = Input.mousePosition;
        return new Vector2(mouse.x - Screen.width / 2f, mouse.y - Screen.height / 2f) / canvas.scaleFactor;
    }

    /// <summary>
    /// Sets the camera's orthographic view to show scale times the height of the UI it films.
    /// </summary>
    public static void SetCameraView(float scale, Camera camera, Transform uiTransform)
    {
        camera.orthographicSize = scale * uiTransform.GetComponent<RectTransform>().sizeDelta.y / 2f;
    }
}
