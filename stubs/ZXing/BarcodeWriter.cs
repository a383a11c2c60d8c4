// Stand-in for the BarcodeWriter of ZXing's Unity build (zxing.unity.dll): the ZXing.Net package does the encoding; this
// renders the bit matrix to Color32 pixels in a Unity texture's order (rows bottom-up), black on white.
using UnityEngine;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing
{
	public class BarcodeWriter : BarcodeWriter<Color32[]>
	{
		public BarcodeWriter() { Renderer = new Color32Renderer(); }
	}

	public class Color32Renderer : IBarcodeRenderer<Color32[]>
	{
		public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content)
		{
			return Render(matrix, format, content, null);
		}

		public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
		{
			int w = matrix.Width, h = matrix.Height;
			var pixels = new Color32[w * h];
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					byte v = matrix[x, y] ? (byte)0 : (byte)255;
					pixels[(h - 1 - y) * w + x] = new Color32(v, v, v, 255);
				}
			return pixels;
		}
	}
}
