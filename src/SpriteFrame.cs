/*
 * Stores sprite frame geometry and provides static helpers that draw character part images.
 * LoadFramesV1 parses a big-endian frame table into the shared FrameParts array, with five ints
 * per row. Each Draw helper loads an image holder for a part id from ImageResources, using the
 * small character-part path, and draws it only when the holder's Series is non-null. A static
 * Instance is shared, and several methods replace it with a fresh empty frame.
 */
using UnityEngine;

public class SpriteFrame
{
	/// <summary>
	/// One row per frame: an unsigned byte followed by four big-endian 16-bit values, filled by
	/// LoadFramesV1.
	/// </summary>
	public static int[][] FrameParts;
	public static SpriteFrame Instance;
	public static LoadedImage[] SpriteSheets;
	public static LoadedImage DefaultSheet;
	public static sbyte[] RawData;
	public short FrameIndex;
	public short OffsetX;
	public short OffsetY;
	public short Width;
	public short Height;
	/// <summary>
	/// When Series is null nothing is drawn; otherwise the holder's Count and Sum go to
	/// DrawHolderScaled with flip and anchor.
	/// </summary>
	public static void DrawBodyFrame(CustomGuiRenderer renderer, int partId, int x, int y, int flip, int anchor, int direction)
	{
		int offset = 0;
		SeriesAverager holder = ImageResources.LoadShadowImageByKey((short)partId, ImageResources.CharPartSmallPath, -2);
		if (holder.Series != null)
		{
			renderer.DrawHolderScaled(holder.Series, 0, 0, holder.Count, holder.Sum, flip, x + offset, y, anchor);
		}
	}

	/// <summary>
	/// Each cast to short truncates, so 40000 becomes -25536.
	/// </summary>
	public SpriteFrame(int frameIndex, int offsetX, int offsetY, int width, int height)
	{
		this.FrameIndex = (short)frameIndex;
		this.OffsetX = (short)offsetX;
		this.OffsetY = (short)offsetY;
		this.Width = (short)width;
		this.Height = (short)height;
	}

	public static void ResetInstance()
	{
		Instance = null;
		// The replacement comes from the parameterless constructor, so every field is zero.
		Instance = new SpriteFrame();
	}

	public static void DoNothing()
	{
	}

	public static void LoadFramesV1(sbyte[] data)
	{
		// Any exception while reading is swallowed; if it occurs mid-loop, FrameParts already
		// points to the new array and the unread rows stay null.
		try
		{
			AssetReader reader = new AssetReader(new BytePayload(data));
			int count = reader.ReadInt16BigEndian();
			// Caps the table at 600 rows: a header of 750 yields 600 rows and leaves the rest of
			// the data unread.
			if (count > 600)
			{
				count = 600;
			}
			FrameParts = new int[count][];
			for (int i = 0; i < count; i++)
			{
				// Read order is fixed: one byte, then four 16-bit values per row.
				FrameParts[i] = new int[5];
				FrameParts[i][0] = reader.ReadUnsignedByteFast();
				FrameParts[i][1] = reader.ReadInt16BigEndian();
				FrameParts[i][2] = reader.ReadInt16BigEndian();
				FrameParts[i][3] = reader.ReadInt16BigEndian();
				FrameParts[i][4] = reader.ReadInt16BigEndian();
			}
		}
		catch (System.Exception)
		{
		}
	}

	public static void DrawHeadFrame(CustomGuiRenderer renderer, int partId, int x, int y, int flip, int anchor, int direction)
	{
		int offset = 0;
		SeriesAverager holder = ImageResources.LoadSeaImageById((short)partId, ImageResources.CharPartSmallPath, -196);
		if (holder.Series != null)
		{
			renderer.DrawHolderScaled(holder.Series, 1, 0, holder.Count, holder.Sum, flip, x + offset, y, anchor);
		}
	}

	public static void DoNothingB()
	{
	}

	public static void RecreateInstance()
	{
		Instance = null;
		Instance = new SpriteFrame();
	}

	public static void CallSharedInit()
	{
		// Only calls RuntimeUtils.ReleaseMemory.
		RuntimeUtils.ReleaseMemory();
	}

	public static void CallSharedInitB()
	{
		RuntimeUtils.ReleaseMemory();
	}

	public static void CallSharedInitC()
	{
		RuntimeUtils.ReleaseMemory();
	}

	public static void DoNothingC()
	{
	}

	public static void CallSharedInitD()
	{
		RuntimeUtils.ReleaseMemory();
	}

	public SpriteFrame()
	{
	}

	public static void CallSharedInitE()
	{
		RuntimeUtils.ReleaseMemory();
	}

	public static void DoNothingD()
	{
	}

	public static void CallSharedInitF()
	{
		RuntimeUtils.ReleaseMemory();
	}

	public void ConsumeData(sbyte[] data)
	{
	}

	public static void DoNothingE()
	{
	}

	public static void DrawArmsFrame(CustomGuiRenderer renderer, int partId, int x, int y, int flip, int anchor, int direction)
	{
		int offset = 0;
		SeriesAverager holder = ImageResources.LoadChefImage((short)partId, ImageResources.CharPartSmallPath, 172);
		if (holder.Series != null)
		{
			renderer.DrawHolderScaled(holder.Series, 1, 0, holder.Count, holder.Sum, flip, x + offset, y, anchor);
		}
	}

	public static void ReplaceInstance()
	{
		Instance = null;
		Instance = new SpriteFrame();
	}

	public static void DrawEffectFrame(CustomGuiRenderer renderer, int partId, int x, int y, int flip, int anchor, int direction)
	{
		int offset = 0;
		SeriesAverager holder = ImageResources.LoadImageById((short)partId, ImageResources.CharPartSmallPath, 10000);
		if (holder.Series != null)
		{
			renderer.DrawHolderScaled(holder.Series, 0, 0, holder.Count, holder.Sum, flip, x + offset, y, anchor);
		}
	}

	public static void RenewInstance()
	{
		Instance = null;
		Instance = new SpriteFrame();
	}

	public static void DrawLegsFrame(CustomGuiRenderer renderer, int partId, int x, int y, int flip, int anchor, int direction)
	{
		int offset = 0;
		SeriesAverager holder = ImageResources.LoadChefImage((short)partId, ImageResources.CharPartSmallPath, 112);
		if (holder.Series != null)
		{
			// The second and third arguments are both 1 here, where the head and arms draws pass 1
			// and 0.
			renderer.DrawHolderScaled(holder.Series, 1, 1, holder.Count, holder.Sum, flip, x + offset, y, anchor);
		}
	}

	public static void DoNothingF()
	{
	}

	public static void DoNothingG()
	{
	}

	public static void DoNothingH()
	{
	}

	public static void RestoreInstance()
	{
		Instance = null;
		Instance = new SpriteFrame();
	}
}
