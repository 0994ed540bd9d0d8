using System;
using System.Threading;
using UnityEngine;

/// <summary>
/// An image (despite the name): a Texture2D with its size and the tint it is drawn with. Unity
/// textures can only be made on the main thread, so a factory called from another thread hands its
/// work to Update, which Main runs every tick, and waits for it.
/// </summary>
public class AudioHub
{
	public Texture2D Texture;
	public Color Tint = Color.white;

	private static Func<AudioHub> pendingWork;
	private static AudioHub pendingResult;

	public int GetWidth()
	{
		return Texture.width;
	}

	public int GetHeight()
	{
		return Texture.height;
	}

	/// <summary>
	/// Loads a picture from Resources under "res" (Main.res) plus the path, for example
	/// "/x2/interface/load.png" from res/x2/interface/load. Missing art gives a blank placeholder 60
	/// cells square, so the sizes, tiles and frame counts the layouts divide it by never come out 0.
	/// </summary>
	public static AudioHub CreateImage(string path)
	{
		return OnMainThread(delegate
		{
			string name = Main.res + path;
			int dot = name.LastIndexOf('.');
			if (dot > name.LastIndexOf('/'))
			{
				name = name.Substring(0, dot);
			}
			Texture2D texture = Resources.Load(name) as Texture2D;
			if (texture == null)
			{
				return CreateImage(60 * CustomGuiRenderer.Scale, 60 * CustomGuiRenderer.Scale);
			}
			return FromTexture(texture);
		});
	}

	/// <summary>
	/// A blank (transparent) image of the given pixel size.
	/// </summary>
	public static AudioHub CreateImage(int width, int height)
	{
		return OnMainThread(delegate
		{
			Texture2D texture = new Texture2D(width, height);
			Color[] pixels = new Color[width * height];
			for (int i = 0; i < pixels.Length; i++)
			{
				pixels[i] = Color.clear;
			}
			texture.SetPixels(pixels);
			texture.Apply();
			return FromTexture(texture);
		});
	}

	/// <summary>
	/// Decodes an encoded picture (PNG), such as the bytes of a map image the server sends.
	/// </summary>
	public static AudioHub CreateImage(sbyte[] data, int offset, int length)
	{
		return OnMainThread(delegate
		{
			byte[] bytes = new byte[length];
			for (int i = 0; i < length; i++)
			{
				bytes[i] = (byte)data[offset + i];
			}
			Texture2D texture = new Texture2D(1, 1);
			texture.LoadImage(bytes);
			return FromTexture(texture);
		});
	}

	/// <summary>
	/// Pixels are ARGB, row by row from the top. Without alpha every pixel is opaque.
	/// </summary>
	public static AudioHub CreateFromPixels(int[] pixels, int width, int height, bool useAlpha)
	{
		return OnMainThread(delegate
		{
			Texture2D texture = new Texture2D(width, height);
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					int argb = pixels[y * width + x];
					float alpha = useAlpha ? ((argb >> 24) & 255) / 255f : 1f;
					texture.SetPixel(x, height - 1 - y, new Color(((argb >> 16) & 255) / 255f, ((argb >> 8) & 255) / 255f, (argb & 255) / 255f, alpha));
				}
			}
			texture.Apply();
			return FromTexture(texture);
		});
	}

	/// <summary>
	/// Copies a region (x, y from the top left) into a new image, turned by a sprite transform:
	/// 0 none, 1 mirror + rotate 180, 2 mirror, 3 rotate 180, 4 mirror + rotate 270, 5 rotate 90,
	/// 6 rotate 270, 7 mirror + rotate 90.
	/// </summary>
	public static AudioHub CreateRegion(AudioHub source, int x, int y, int width, int height, int transform)
	{
		return OnMainThread(delegate
		{
			bool turned = transform >= 4;
			int outWidth = turned ? height : width;
			int outHeight = turned ? width : height;
			Texture2D texture = new Texture2D(outWidth, outHeight);
			int sourceHeight = source.Texture.height;
			for (int dy = 0; dy < outHeight; dy++)
			{
				for (int dx = 0; dx < outWidth; dx++)
				{
					int sx = dx;
					int sy = dy;
					switch (transform)
					{
					case 1: sy = height - 1 - dy; break;
					case 2: sx = width - 1 - dx; break;
					case 3: sx = width - 1 - dx; sy = height - 1 - dy; break;
					case 4: sx = dy; sy = dx; break;
					case 5: sx = dy; sy = height - 1 - dx; break;
					case 6: sx = width - 1 - dy; sy = dx; break;
					case 7: sx = width - 1 - dy; sy = height - 1 - dx; break;
					}
					texture.SetPixel(dx, outHeight - 1 - dy, source.Texture.GetPixel(x + sx, sourceHeight - 1 - (y + sy)));
				}
			}
			ConfigureTexture(texture);
			texture.Apply();
			AudioHub result = FromTexture(texture);
			result.Tint = source.Tint;
			return result;
		});
	}

	/// <summary>
	/// Pixel art: no smoothing between pixels and no repeat at the edges.
	/// </summary>
	public static void ConfigureTexture(Texture2D texture)
	{
		texture.filterMode = FilterMode.Point;
		texture.wrapMode = TextureWrapMode.Clamp;
	}

	private static AudioHub FromTexture(Texture2D texture)
	{
		ConfigureTexture(texture);
		AudioHub image = new AudioHub();
		image.Texture = texture;
		return image;
	}

	private static AudioHub OnMainThread(Func<AudioHub> work)
	{
		if (Thread.CurrentThread.Name == Main.mainThreadName)
		{
			return work();
		}
		lock (typeof(AudioHub))
		{
			pendingResult = null;
			pendingWork = work;
			for (int i = 0; i < 500 && pendingWork != null; i++)
			{
				Thread.Sleep(5);
			}
			pendingWork = null;
			return pendingResult;
		}
	}

	/// <summary>
	/// Runs on the main thread: makes the image another thread waits for.
	/// </summary>
	public static void Update()
	{
		Func<AudioHub> work = pendingWork;
		if (work == null)
		{
			return;
		}
		try
		{
			pendingResult = work();
		}
		catch (Exception)
		{
			pendingResult = null;
		}
		pendingWork = null;
	}

	// Other names callers use for the members above.
	public int Width { get { return GetWidth(); } }
	public int Height { get { return GetHeight(); } }
}
