/*
 * UI mesh effect that recolors every vertex of a Graphic with a vertical blend between two colors.
 * ModifyMesh copies the vertices out as a triangle stream, ApplyGradient sets each vertex color,
 * and the stream is written back in place of the old mesh.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
    [SerializeField]
    public Color32 topColor = Color.white;
    [SerializeField]
    public Color32 bottomColor = Color.black;


    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }

        List<UIVertex> vertexList = new List<UIVertex>();
        vh.GetUIVertexStream(vertexList);

        int count = vertexList.Count;
        ApplyGradient(vertexList, 0, count);

        vh.Clear();
        vh.AddUIVertexTriangleStream(vertexList);
    }
    private void ApplyGradient(List<UIVertex> vertexList, int start, int end)
    {
        if (vertexList.Count == 0)
        {
            return;
        }
        // Despite their names, topY ends as the lowest y and bottomY as the highest.
        float topY = vertexList[0].position.y;
        float bottomY = vertexList[0].position.y;
        for (int i = start; i < end; ++i)
        {
            float y = vertexList[i].position.y;
            if (y > bottomY)
            {
                bottomY = y;
            }
            else if (y < topY)
            {
                topY = y;
            }
        }
        float h = bottomY - topY;
        for (int i = start; i < end; ++i)
        {
            UIVertex font = vertexList[i];
            // The lowest vertices get bottomColor and the highest get topColor; with y from 0 to
            // 40, a vertex at 10 is a quarter of the way.
            font.color = Color32.Lerp(bottomColor, topColor, (font.position.y - topY) / h);
            vertexList[i] = font;
        }
    }
}
