// Stand-in for the Unity engine (Camera, Canvas, renderers, meshes, materials, textures, sprites, fonts, GUI): not the engine; nothing is drawn, state is kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Camera : Behaviour
	{
		public static Camera main
		{
			// Also takes an object named Main Camera without the tag, and does not check that the
			// camera is enabled; Unity's gives the first enabled camera tagged MainCamera.
			get { foreach (var g in Engine.AllObjects(false)) if (g.tag == "MainCamera" || g.name == "Main Camera") { var c = g.GetComponent(typeof(Camera), false) as Camera; if (c != null) return c; } return null; }
		}
		public float depth, orthographicSize = 5f;
		public DepthTextureMode depthTextureMode;
		public RenderTexture targetTexture;
		public Rect pixelRect = new Rect(0, 0, Screen.width, Screen.height);
		/// <summary>
		/// Does nothing here, where Unity renders the camera once.
		/// </summary>
		public void Render() { }
		// Orthographic mapping of screen pixels to the camera's view, through its transform.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float aspect = pixelRect.width / pixelRect.height;
			// Every camera maps as orthographic here; Unity maps a perspective camera through its
			// frustum, with z as the distance from the camera.
			var local = new Vector3(((p.x - pixelRect.x) / pixelRect.width * 2 - 1) * orthographicSize * aspect, ((p.y - pixelRect.y) / pixelRect.height * 2 - 1) * orthographicSize, p.z);
			return transform.TransformPoint(local);
		}
	}

	public class Canvas : Behaviour
	{
		public bool overrideSorting;
		public int sortingOrder;
		public float scaleFactor = 1f;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		Material[] _materials;
		public Material material
		{
			get { if (_materials == null || _materials.Length == 0) _materials = new[] { new Material((Shader)null) { name = name } }; return _materials[0]; }
			set { if (_materials == null || _materials.Length == 0) _materials = new Material[1]; _materials[0] = value; }
		}
		public Material[] materials { get { var m = material; return _materials; } set { _materials = value; } }
	}
	public class MeshRenderer : Renderer { }

	public sealed class MeshFilter : Component { public Mesh mesh; }
	public sealed class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; }
	}

	public sealed class Shader : Object
	{
		/// <summary>
		/// Gives a new shader for any name; Unity's Shader.Find gives null when no shader has that
		/// name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
		public Material(Material source) { shader = source.shader; name = source.name; props = new Dictionary<string, object>(source.props); }
		Material() { }
		T Get<T>(string n) { return props.TryGetValue(n, out var v) ? (T)v : default(T); }
		public Texture mainTexture { get { return Get<Texture>("_MainTex"); } set { props["_MainTex"] = value; } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public void SetFloat(string n, float v) { props[n] = v; }
		public void SetVector(string n, Vector4 v) { props[n] = v; }
		public void SetColor(string n, Color v) { props[n] = v; }
		public void SetTexture(string n, Texture v) { props[n] = v; }
		public void SetTextureOffset(string n, Vector2 v) { props[n + "_ST_offset"] = v; }
		Vector2 GetTextureOffset(string n) { return Get<Vector2>(n + "_ST_offset"); }
	}

	public class Texture : Object
	{
		internal int w, h;
		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
	}

	public sealed class RenderTexture : Texture
	{
		public static RenderTexture active;
		public int depth;
		public RenderTexture(int width, int height, int depth) { w = width; h = height; this.depth = depth; }
		RenderTexture() { }
	}

	public sealed class Texture2D : Texture
	{
		Color32[] px;
		public TextureFormat format { get; private set; } = TextureFormat.RGBA32;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { w = width; h = height; this.format = format; px = new Color32[w * h]; }
		Texture2D() : this(2, 2) { }
		// Pixels run row by row from the bottom-left, as in Unity.
		public Color GetPixel(int x, int y) { return px[Mathf.Clamp(y, 0, h - 1) * w + Mathf.Clamp(x, 0, w - 1)]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < w && y < h) px[y * w + x] = c; }
		public Color[] GetPixels() { return GetPixels(0, 0, w, h); }
		public Color[] GetPixels(int x, int y, int bw, int bh)
		{
			var r = new Color[bw * bh];
			for (int j = 0; j < bh; j++) for (int i = 0; i < bw; i++) r[j * bw + i] = px[(y + j) * w + x + i];
			return r;
		}
		public void SetPixels(Color[] colors) { for (int i = 0; i < px.Length && i < colors.Length; i++) px[i] = colors[i]; }
		public void SetPixels32(Color32[] colors) { Array.Copy(colors, px, Math.Min(colors.Length, px.Length)); }
		// Reads RenderTexture.active: nothing is rendered, so the block reads as clear black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int j = 0; j < (int)source.height; j++) for (int i = 0; i < (int)source.width; i++) SetPixel(destX + i, destY + j, Color.clear);
		}
		public void Apply() { }

		// A real PNG (RGBA, 8 bit) of the pixels, top row first.
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = h - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < w; x++) { var c = px[y * w + x]; raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a); }
			}
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var ihdr = new byte[13];
			BE(ihdr, 0, (uint)w); BE(ihdr, 4, (uint)h); ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void BE(byte[] b, int o, uint v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			var head = new byte[8]; BE(head, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8); s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			foreach (var b in new ArraySegment<byte>(head, 4, 4)) crc = Crc(crc, b);
			foreach (var b in data) crc = Crc(crc, b);
			var t = new byte[4]; BE(t, 0, ~crc); s.Write(t, 0, 4);
		}
		static uint Crc(uint crc, byte b) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1; return crc; }
	}

	public static class Graphics
	{
		/// <summary>
		/// Copies nothing here; Unity draws the source into the destination, through the material
		/// when one is given.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
		public static void Blit(Texture source, RenderTexture dest) { }
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, name = texture?.name ?? "" }; }
	}

	public sealed class Font : Object
	{
		/// <summary>
		/// Never raised in this stub.
		/// </summary>
		public static event Action<Font> textureRebuilt;
	}

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image) { }
		/// <summary>
		/// Draws nothing and adds the text to EngineHost.GuiLabels; Button always returns false
		/// here, where Unity's returns true on the frame it is clicked.
		/// </summary>
		public static void Label(Rect position, string text) { EngineHost.GuiLabels.Add(text); }
		public static bool Button(Rect position, string text) { EngineHost.GuiLabels.Add(text); return false; }
	}
	public sealed class GUILayoutOption { }
	public static class GUILayout
	{
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void Label(string text, params GUILayoutOption[] options) { EngineHost.GuiLabels.Add(text); }
		public static bool Button(string text, params GUILayoutOption[] options) { EngineHost.GuiLabels.Add(text); return false; }
	}
}
