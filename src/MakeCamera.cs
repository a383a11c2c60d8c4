/*
 * Renders a camera once into a temporary render texture of the given size, copies the pixels into
 * an RGB texture and writes them as a PNG under the project's data path.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// 建模相机使用
/// </summary>
public class MakeCamera
{
    /// <summary>
    /// Normalized crop rectangle applied when reading pixels; at (0, 0, 1, 1) the full render is
    /// kept.
    /// </summary>
    private static Rect CutRect = new Rect(0f, 0f, 1f, 1f);
    /// <summary>截取相机拍摄的图像
    /// 
    /// </summary>
    /// <param name="mCam">相机</param>
    /// <param name="width">图片宽度</param>
    /// <param name="height">图片高度</param>
    /// <returns></returns>
    public static void MakeCameraImg(Camera mCam,int width,int height)
    {
        RenderTexture rt = new RenderTexture(width, height, 2);
        mCam.pixelRect = new Rect(0f, 0f, (float)Screen.width, (float)Screen.height);
        mCam.targetTexture = rt;//相机变焦
        Texture2D img = new Texture2D((int)(width * CutRect.width), (int)(height * CutRect.height), TextureFormat.RGB24, false);
        mCam.Render();//相机渲染
        RenderTexture.active = rt;
        // ReadPixels copies from RenderTexture.active, so rt has to be made active first; with the
        // full CutRect the read area is (0, 0, width, height).
        img.ReadPixels(new Rect(width * CutRect.x, width * CutRect.y, width * CutRect.width, height * CutRect.height), 0, 0);
        // The camera target and the active texture are reset before rt is destroyed, so the camera
        // renders to the screen again.
        mCam.targetTexture = null;//相机设置
        RenderTexture.active = null;
        Object.Destroy(rt);
        var bytes = img.EncodeToPNG();
        // The file name is fixed, so each call overwrites the same PNG; WriteAllBytes throws
        // DirectoryNotFoundException if the Resources/Change folder is missing.
        File.WriteAllBytes(Application.dataPath + "/Resources/Change/" + 1 + ".png", bytes);

    }
}
