// Stand-in for Unity: textures, materials and drawing calls that draw nothing.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }

		public int height { get; protected set; }
	}

	/// <summary>Holds its size and its pixels, which start blank (clear).</summary>
	public sealed class Texture2D : Texture
	{
		private Color[] pixels;

		public Texture2D(int width, int height)
		{
			Resize(width, height);
		}

		private void Resize(int newWidth, int newHeight)
		{
			width = Math.Max(0, newWidth);
			height = Math.Max(0, newHeight);
			pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height)
			{
				pixels[y * width + x] = color;
			}
		}

		/// <summary>
		/// Coordinates outside the texture are always clamped to the nearest edge here, whatever
		/// wrapMode holds; Unity clamps or repeats them according to wrapMode.
		/// </summary>
		public Color GetPixel(int x, int y)
		{
			if (width == 0 || height == 0)
			{
				return Color.clear;
			}
			x = Math.Clamp(x, 0, width - 1);
			y = Math.Clamp(y, 0, height - 1);
			return pixels[y * width + x];
		}

		public Color[] GetPixels() => (Color[])pixels.Clone();

		public void SetPixels(Color[] colors)
		{
			Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
		}

		public FilterMode filterMode { get; set; }

		public TextureWrapMode wrapMode { get; set; }

		public void Apply()
		{
		}

		/// <summary>Takes the size from a PNG header; the pixels stay blank. False for other data.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G')
			{
				return false;
			}
			Resize((data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19], (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23]);
			return true;
		}
	}

	public enum FilterMode
	{
		Point,
		Bilinear,
		Trilinear
	}

	public enum TextureWrapMode
	{
		Repeat,
		Clamp
	}

	public sealed class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader in this stub, while Unity returns null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public sealed class Material : Object
	{
		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Shader shader { get; set; }

		public bool SetPass(int pass) => true;
	}

	public sealed class Camera : Behaviour
	{
		public Color backgroundColor { get; set; }
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture)
		{
		}

		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder)
		{
		}
	}

	public static class GL
	{
		public const int LINES = 1;

		public static void PushMatrix()
		{
		}

		public static void PopMatrix()
		{
		}

		public static void Begin(int mode)
		{
		}

		public static void End()
		{
		}

		public static void Color(Color c)
		{
		}

		public static void Vertex(Vector3 v)
		{
		}
	}

	[Flags]
	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSaveInEditor = 4,
		NotEditable = 8,
		DontSaveInBuild = 16,
		DontUnloadUnusedAsset = 32,
		HideAndDontSave = 61
	}
}
