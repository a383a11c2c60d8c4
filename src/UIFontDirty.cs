/*
 * Refreshes Text components after a dynamic font texture is rebuilt. The Font.textureRebuilt
 * handler only records which font changed, and LateUpdate then tells the matching Text components
 * to update, at most once per frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 字体动态更新脚本
/// </summary>
public class UIFontDirty : MonoBehaviour
{
    private bool isDirty = false;
    private Font dirtyFont;
    private System.Action<Font> onTextureRebuilt;

    void Awake()
    {
        onTextureRebuilt = font1 =>
        {
            // If two different fonts rebuild before LateUpdate runs, dirtyFont becomes null and
            // every Text is refreshed. For example, font A then font B gives null, while A then A
            // keeps A.
            dirtyFont = (isDirty && dirtyFont != font1) ? null : font1;
            isDirty = true;
        };
        Font.textureRebuilt += onTextureRebuilt;
    }

    void OnDestroy()
    {
        Font.textureRebuilt -= onTextureRebuilt;
    }

    void LateUpdate()
    {
        if (isDirty)
        {
            isDirty = false;
            //遍历所有文本组件
            Text[] texts = FindObjectsOfType<Text>();
            foreach (Text t in texts)
            {
                if (dirtyFont == null || t.font == dirtyFont)
                {
                    t.FontTextureChanged();
                }
            }
            dirtyFont = null;
        }
    }
}
