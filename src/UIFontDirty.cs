using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 字体动态更新脚本
/// </summary>
public class UIFontDirty : MonoBehaviour
{
    private bool isDirty = false;
    private Font dirtyFont;

    void Awake()
    {
        Font.textureRebuilt += font1 =>
        {
            isDirty = true;
            dirtyFont = font1;
        };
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
                if (t.font == dirtyFont)
                {
                    t.FontTextureChanged();
                }
            }
            dirtyFont = null;
        }
    }
}
