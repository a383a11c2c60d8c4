/*
 * A maskable UI graphic whose texture is set from code; until a texture is set, it draws with
 * Unity's built-in white texture.
 */
using UnityEngine.UI;
using UnityEngine;

public class SpriteGraphic : MaskableGraphic {

    Texture2D texture2D;

    public override Texture mainTexture
    {
        get
        {
            if (texture2D == null)
            {
                return s_WhiteTexture;
            }
            else
            {
                return texture2D;
            }
        }
    }

    /// <summary>
    /// This only stores the texture and marks nothing dirty, so the new texture shows after the
    /// next material update, such as a call to UpdateMaterial.
    /// </summary>
    public void SetTexture(Texture2D texture)
    {
        this.texture2D = texture;
    }

    public void UpdateMaterial()
    {
        base.UpdateMaterial();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
 

    }
}
