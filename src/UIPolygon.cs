using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 怪物波次UI的图标框选就依靠这个使其精准化
/// </summary>
[RequireComponent(typeof(PolygonCollider2D))]
public class UIPolygon : Image
{

    protected UIPolygon()
    {
        // Legacy mesh generation is set so that the OnPopulateMesh override below is the one that
        // gets used.
        useLegacyMeshGeneration = true;
    }

    private PolygonCollider2D _polygon;

    private PolygonCollider2D polygon
    {
        get
        {
            if (_polygon == null)
            {
                _polygon = GetComponent<PolygonCollider2D>();
            }

            return _polygon;
        }
    }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        // We don't need to do any geometry or UVs. We're just using the collider.
        vh.Clear();
    }

    public override bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        // The screen point is converted with the event camera, so this needs a non-null camera,
        // which rules out a Screen Space Overlay canvas, and the collider must lie in the same
        // world plane.
        return polygon.OverlapPoint(eventCamera.ScreenToWorldPoint(screenPoint));
    }
}
