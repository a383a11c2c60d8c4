/*
 * Adds horizontal spacing between UI text glyphs as a mesh effect: each glyph quad is shifted
 * right by _textSpacing times its glyph index, so the first glyph stays where it is.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ChangeTextSpace : BaseMeshEffect
{
    ///<summary>
    ///文字间隔 
    ///</summary>
    public float _textSpacing = 1;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive() || vh.currentVertCount == 0)
        {
            return;
        }
        List<UIVertex> verts = new List<UIVertex>();
        vh.GetUIVertexStream(verts);
        int count = vh.currentIndexCount;
        // The vertex stream holds six vertices per quad (two triangles) while the VertexHelper
        // stores four, so i / 6 is the glyph index and starting at 6 skips glyph 0.
        for (int i = 6; i < count; i++)
        {
            UIVertex vert1 = verts[i];
            vert1.position += new Vector3(_textSpacing * (i / 6), 0, 0);
            verts[i] = vert1;

            // Stream slots 0, 1, 2 map to stored vertices 0 to 2 and slot 4 to vertex 3; slots 3
            // and 5 repeat vertices 2 and 0. For example, i = 10 is glyph 1, slot 4, written to
            // vertex 1*4+4-1 = 7.
            if (i % 6 <= 2)
            {
                vh.SetUIVertex(vert1, i / 6 * 4 + i % 6);
            }

            if (i % 6 == 4)
            {
                vh.SetUIVertex(vert1, i / 6 * 4 + i % 6 - 1);
            }
        }
    }

}
