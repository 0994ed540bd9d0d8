/*
 * Draws the parts of the current animation frame, and builds animations whose play mode comes from
 * a duration. DrawAt and Draw share the same steps. They take the frame entry at CurrentFrame and
 * walk its first list of packed part entries. For each part they look up a SpriteFrame in Frames2
 * by the entry's Z, clip the source rectangle to the current image, and draw it rotated when W is
 * at least 1, otherwise flat. Exceptions in the part loop are reported with the Id through
 * RuntimeUtils.NotifyChange and are not rethrown.
 */
using System;

public partial class SpriteAnimation
{
	public void DrawAt(CustomGuiRenderer renderer, int x, int y, int type)
	{
		// Nothing is drawn when the animation is not ready, when a play-mode-3 animation has
		// CurrentFrame -1, or when CurrentFrame is past the end of Frames.
		if (!IsReady() || (PlayMode == 3 && CurrentFrame == -1) || CurrentFrame >= Frames.CountNullSafe())
		{
			return;
		}
		ListMerger listMerger = (ListMerger)Frames.LookupAt(CurrentFrame);
		try
		{
			ObjectList parts = listMerger.FirstList;
			for (int i = 0; i < parts.CountNullSafe(); i++)
			{
				PackedCoords part = (PackedCoords)parts.LookupAt(i);
				SpriteFrame spriteFrame = Frames2[part.Z];
				LoadedImage image = GetCurrentImage();
				if (image == null || image.Picture == null)
				{
					continue;
				}
				int partX = part.X;
				int width = spriteFrame.Width;
				int height = spriteFrame.Height;
				int srcX = spriteFrame.OffsetX;
				int srcY = spriteFrame.OffsetY;
				// An offset beyond the image extent is reset to 0. Width and height are then
				// trimmed so the rectangle ends at the image edge: with an image width of 100,
				// srcX 80 and width 40, the width becomes 20.
				if (srcX > LoadedImage.MeasureWidthInCells3(image.Picture))
				{
					srcX = 0;
				}
				if (srcY > LoadedImage.MeasureHeightInCells2(image.Picture))
				{
					srcY = 0;
				}
				if (srcX + width > LoadedImage.MeasureWidthInCells3(image.Picture))
				{
					width = LoadedImage.MeasureWidthInCells3(image.Picture) - srcX;
				}
				if (srcY + height > LoadedImage.MeasureHeightInCells2(image.Picture))
				{
					height = LoadedImage.MeasureHeightInCells2(image.Picture) - srcY;
				}
				int shiftY = 0;
				// For type 62 with BaseOffset at 50 or more, every part is drawn 8 units higher.
				if (type == 62 && BaseOffset >= 50)
				{
					shiftY = -8;
				}
				short angle = part.W;
				if (angle >= 1)
				{
					renderer.DrawRotatedTexture(image, srcX, srcY, width, height, x + partX, y + part.Y + shiftY, part.Kind == 1, angle, 0, 1f, 1f);
				}
				else
				{
					// A Kind of 1 passes 2 as the transform argument; every other kind passes 0.
					renderer.DrawHolderScaled(image, srcX, srcY, width, height, (part.Kind != 1) ? 0 : 2, x + partX, y + part.Y + shiftY, 0);
				}
			}
		}
		catch (Exception)
		{
			RuntimeUtils.NotifyChange(" loi tai e  " + Id);
		}
	}

	public void SetStage(int layer)
	{
		this.Layer = layer;
	}

	public void Draw(CustomGuiRenderer renderer)
	{
		if (!IsReady() || (PlayMode == 3 && CurrentFrame == -1) || CurrentFrame >= Frames.CountNullSafe())
		{
			return;
		}
		ListMerger listMerger = (ListMerger)Frames.LookupAt(CurrentFrame);
		try
		{
			ObjectList parts = listMerger.FirstList;
			for (int i = 0; i < parts.CountNullSafe(); i++)
			{
				PackedCoords part = (PackedCoords)parts.LookupAt(i);
				SpriteFrame spriteFrame = Frames2[part.Z];
				LoadedImage image = GetCurrentImage();
				if (image == null || image.Picture == null)
				{
					continue;
				}
				int partX = part.X;
				int width = spriteFrame.Width;
				int height = spriteFrame.Height;
				int srcX = spriteFrame.OffsetX;
				int srcY = spriteFrame.OffsetY;
				if (srcX > LoadedImage.MeasureWidthInCells3(image.Picture))
				{
					srcX = 0;
				}
				if (srcY > LoadedImage.MeasureHeightInCells2(image.Picture))
				{
					srcY = 0;
				}
				if (srcX + width > LoadedImage.MeasureWidthInCells3(image.Picture))
				{
					width = LoadedImage.MeasureWidthInCells3(image.Picture) - srcX;
				}
				if (srcY + height > LoadedImage.MeasureHeightInCells2(image.Picture))
				{
					height = LoadedImage.MeasureHeightInCells2(image.Picture) - srcY;
				}
				short angle = part.W;
				if (angle >= 1)
				{
					// Draw places parts relative to the instance's OffsetX and OffsetY, while
					// DrawAt places them relative to the caller's point.
					renderer.DrawRotatedTexture(image, srcX, srcY, width, height, OffsetX + partX, OffsetY + part.Y, part.Kind == 1, angle, 0, 1f, 1f);
				}
				else
				{
					renderer.DrawHolderScaled(image, srcX, srcY, width, height, (part.Kind != 1) ? 0 : 2, OffsetX + partX, OffsetY + part.Y, 0);
				}
			}
		}
		catch (Exception)
		{
			RuntimeUtils.NotifyChange(" loi tai e  " + Id);
		}
	}

	public SpriteAnimation(short id, int duration)
	{
		this.Id = id;
		SequenceIndex = 0;
		// A duration of -1 gives mode 3 and 0 gives mode 1. Any other value gives mode 2 with
		// ExpireTick set that many milliseconds after now, so 500 at time T expires at T+500.
		switch (duration)
		{
		case -1:
			PlayMode = 3;
			break;
		case 0:
			PlayMode = 1;
			break;
		default:
			PlayMode = 2;
			ExpireTick = RuntimeUtils.UnixTimeMilliseconds() + duration;
			break;
		}
		Refresh();
	}

	public void SetAnimationIndex(int index)
	{
		// The sbyte cast keeps only the low 8 bits, so 200 becomes -56.
		CurrentFrame = (sbyte)index;
	}

	/// <summary>
	/// This field is static, so one table is shared by every instance.
	/// </summary>
	public static NamedTable Cache = new NamedTable();

	public static NamedTable SharedCache = new NamedTable();
}
