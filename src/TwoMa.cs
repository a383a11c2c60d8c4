/*
 * Renders a string as a QR code into a 256 by 256 texture using ZXing, keeps a 222 by 222 crop,
 * and draws the full texture with the legacy GUI. Start creates the texture and encodes the stored
 * url, so UpdateQrCode needs Start to have run first.
 */
using UnityEngine;
using ZXing.QrCode;
using ZXing;
using ZXing.Common;

/// <summary>
/// 二维码脚本
/// </summary>
public class TwoMa : MonoBehaviour
{
    /// <summary>
    /// 编码后显示的图片
    /// </summary>
    public Texture2D encoded;
    public Texture2D encoded1;

    private string url = "https://www.taptap.com/app/YOUR_APP_ID";

    void Start()
    {
        encoded = new Texture2D(256, 256);
        UpdateQrCode(url);
    }
    public void UpdateQrCode(string QRSting)
    {
        // Null or empty input is logged and replaced by a fixed fallback string.
        if (QRSting == null || QRSting == string.Empty)
        {
            Debug.LogWarning(QRSting + "  ");

            QRSting = "www.baidu.com";
        }

        string textForEncoding = QRSting;

        if (textForEncoding != string.Empty)
        {
            // Encode returns width times height pixels, matching the texture, so SetPixels32 can
            // fill it.
            var color32 = Encode(textForEncoding, encoded.width, encoded.height);
            encoded.SetPixels32(color32);
            encoded.Apply();
        }
        encoded1 = new Texture2D(222, 222);
        // Cuts 17 pixels off every side, since 17 + 222 + 17 = 256.
        encoded1.SetPixels(encoded.GetPixels(17, 17, 222, 222));
        encoded1.Apply();

    }

    void OnGUI()
    {
        // Draws the uncropped texture squeezed into a 222 pixel square.
        GUI.DrawTexture(new Rect(100, 100, 222, 222), encoded);
    }

    /// <summary>
    /// 将字符串encode为2维码图片,可以改写为Centext的插件
    /// </summary>
    /// <returns>The encoded.</returns>
    /// <param name="textForEncoding">Text for encoding.</param>
    /// <param name="width">Width.</param>
    /// <param name="height">Height.</param>
    private static Color32[] Encode(string textForEncoding, int width, int height)
    {
        var writer = new BarcodeWriter
        {
            Format = BarcodeFormat.QR_CODE,
            Options = new QrCodeEncodingOptions
            {
                Height = height,
                Width = width
            }
        };
        return writer.Write(textForEncoding);
    }

}
