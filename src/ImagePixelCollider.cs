/*
 * Static helpers that take the mouse position in canvas-local coordinates from AxisConverter, map
 * it onto a UI Image, and read the sprite texture's color at that point.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ImagePixelCollider : MonoBehaviour
{

    public static Vector2 GetPosInImage(Image img, Canvas can)
    {
        Vector2 pos;
        Vector2 targetPos = AxisConverter.UguiAxisTargetMouseLocalPos(can);//当前鼠标所罚点击的坐标
        float width = img.GetComponent<RectTransform>().sizeDelta.x;
        float height = img.GetComponent<RectTransform>().sizeDelta.y;
        Vector2 imagepos = img.transform.localPosition;
        float posX = targetPos.x - imagepos.x;
        float posY = targetPos.y - imagepos.y;
        // Shifts from the image's center-based local position to x from the left edge and y from
        // the top edge; with width 100 and height 50, a click at the image center gives (50, 25).
        pos = new Vector2(posX + width / 2, Mathf.Abs(posY - height / 2));
        return pos;
    }
    /// <summary>
    /// 获取指定位置的颜色
    /// </summary>
    /// <param name="img"></param>
    /// <param name="can"></param>
    /// <returns></returns>
    public static Color GetColorInImage(Image img, Canvas can)
    {
        Texture2D tex = img.sprite.texture;
        Vector2 pos = GetPosInImage(img, can);
        Vector2 size = img.GetComponent<RectTransform>().sizeDelta;
        int x = (int)(pos.x * tex.width / size.x);
        // Scales rect units to texture pixels and flips y, because Texture2D rows start at the
        // bottom; with a rect 200 wide on a 512 texture, pos.x 100 gives x 256.
        int y = (int)((size.y - pos.y) * tex.height / size.y);
        return tex.GetPixel(x, y);
    }

}
