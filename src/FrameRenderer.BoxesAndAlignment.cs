public partial class FrameRenderer
{
	/// <summary>
	/// Keeps a 1-based index within 1..max; with max 5, index 0 gives 5 when wrapping and 1
	/// otherwise, while index 6 gives 1 when wrapping and 5 otherwise.
	/// </summary>
	public static int WrapIndexUp(int index, int max, bool wrap)
	{
		if (index < 1)
		{
			index = (wrap ? max : 1);
		}
		else
		{
			if (index > max)
			{
				index = (!wrap ? max : 1);
			}
		}
		return index;
	}

	public static void DrawOverlay(CustomGuiRenderer canvas, int x, int y)
	{
		// Nothing is drawn while no overlay sprite is set.
		if (OverlaySprite != null)
		{
			canvas.DrawSpriteScaled(OverlaySprite, x, y, 0);
		}
	}

	/// <summary>
	/// The 0-based form of WrapIndexUp, keeping index within 0..max; with max 4 and wrap on, -1
	/// becomes 4 and 5 becomes 0.
	/// </summary>
	public static int ClampIndex(int index, int max, bool wrap)
	{
		if (index < 0)
		{
			index = (wrap ? max : 0);
		}
		else
		{
			if (index > max)
			{
				index = (!wrap ? max : 0);
			}
		}
		return index;
	}

	public static void DrawHighlight2(CustomGuiRenderer canvas, int x, int y, int width, int height, int state)
	{
		if (HighlightSprite != null)
		{
			// A nonzero channel draws the sprite at its own size and ignores width and height;
			// channel 0 draws a border over the full box instead, but still only when a highlight
			// sprite exists.
			if (GameLauncher.DefaultChannel != 0)
			{
				canvas.DrawSpriteScaled(HighlightSprite, x, y, 0);
			}
			else
			{
				DrawDecorativeBorder(canvas, x, y, width, height);
			}
		}
	}

	public static void DrawBorderedBox(CustomGuiRenderer canvas, int x, int y, int width, int height, int colorIndex)
	{
		if (GameLauncher.DefaultChannel == 0)
		{
			// Any index past the end is pulled down to ColorPairs.Length - 1 before ColorIndices
			// is read.
			if (colorIndex >= ColorPairs.Length)
			{
				colorIndex = ColorPairs.Length - 1;
			}
			canvas.SetColorFromInt(ColorIndices[colorIndex][4]);
			// Entry 4 fills the box and adds one-pixel bands just outside each side, leaving the
			// corners out.
			canvas.DrawRect(x, y, width, height);
			canvas.DrawRect(x - 1, y + 1, 1, height - 2);
			canvas.DrawRect(x + 1, y - 1, width - 2, 1);
			canvas.DrawRect(x + width, y + 1, 1, height - 2);
			canvas.DrawRect(x + 1, y + height, width - 2, 1);
			canvas.SetColorFromInt(ColorIndices[colorIndex][2]);
			// The inside is split into two bands; with height 9, entry 2 covers rows y+1 to y+3
			// and entry 3 covers rows y+4 to y+7, leaving row y+8 for the bottom edge.
			canvas.DrawRect(x + 1, y + 1, width - 2, (height / 2) - 1);
			canvas.SetColorFromInt(ColorIndices[colorIndex][3]);
			canvas.DrawRect(x + 1, y + (height / 2), width - 2, height - (height / 2) - 1);
			canvas.SetColorFromInt(ColorIndices[colorIndex][0]);
			canvas.DrawRect(x, y + 1, 1, height - 2);
			canvas.DrawRect(x + 1, y, width - 2, 1);
			canvas.SetColorFromInt(ColorIndices[colorIndex][1]);
			canvas.DrawRect(x + width - 1, y + 1, 1, height - 2);
			canvas.DrawRect(x + 1, y + height - 1, width - 2, 1);
			return;
		}
		DrawTile(canvas, x, y, width, height, colorIndex);
	}

	public static void DrawBackground2(CustomGuiRenderer canvas, int x, int y, int width, int height)
	{
		// Size is capped at 72 by 32 before drawing.
		if (width > 72)
		{
			width = 72;
		}
		if (height > 32)
		{
			height = 32;
		}
		canvas.DrawHolderScaled(Backdrop, 2, 2, width, height, 0, x, y, 0);
	}

	public static TextTheme ToElementType(int style)
	{
		TextTheme theme;
		switch (style)
		{
			case 0:
				theme = TextTheme.Preset15;
				break;
			case 4:
				theme = TextTheme.Preset13;
				break;
			case 5:
				theme = TextTheme.Preset11;
				break;
			case 2:
				theme = TextTheme.Preset17;
				break;
			case 3:
				theme = TextTheme.Preset18;
				break;
			case 1:
				theme = TextTheme.Preset14;
				break;
			case 6:
				theme = TextTheme.Preset12;
				break;
			case 7:
				theme = TextTheme.Preset16;
				break;
			// Any unlisted style gets the same theme as style 0.
			default:
				theme = TextTheme.Preset15;
				break;
		}
		return theme;
	}

	public static void DrawLabel(CustomGuiRenderer canvas, string text, int x, int y, int align)
	{
		// The shadow pass is drawn first and one pixel to the right, so the second pass lands on
		// top of it.
		TextTheme.Preset06.DrawTextBlock(canvas, text, x + 1, y, align);
		TextTheme.Preset04.DrawTextBlock(canvas, text, x, y, align);
	}

	/// <summary>
	/// Does nothing here; derived classes may override it.
	/// </summary>
	public virtual void OnLayoutChanged(int style, int index)
	{
	}

	public void DrawSelectionRect(CustomGuiRenderer canvas, int x, int y, int width, int height, sbyte style)
	{
		canvas.SetBaseColor(11);
		canvas.FillRectangle(x, y, width, height);
	}

	public static Unit AlignPosition(Unit unit, int alignment)
	{
		switch (alignment)
		{
			// The y position is the same for all three cases: half the default unit height above
			// the scaled height, plus 2. On wide screens the x position moves 5 pixels inward, for
			// both left and right.
			case 1:
				if (GameClient.IsWideScreen)
				{
					unit.Place(((GameClient.ButtonWidth - 3) + 5), ((InputRouter.ScaledHeight - (Unit.DefaultHeight / 2)) + 2), null, unit.Name);
				}
				else
				{
					unit.Place((GameClient.ButtonWidth - 3), ((InputRouter.ScaledHeight - (Unit.DefaultHeight / 2)) + 2), null, unit.Name);
				}
				break;
			case 2:
				if (GameClient.IsWideScreen)
				{
					unit.Place((((InputRouter.ScaledWidth - GameClient.ButtonWidth) + 3) - 5), ((InputRouter.ScaledHeight - (Unit.DefaultHeight / 2)) + 2), null, unit.Name);
				}
				else
				{
					unit.Place((InputRouter.ScaledWidth - GameClient.ButtonWidth) + 3, ((InputRouter.ScaledHeight - (Unit.DefaultHeight / 2)) + 2), null, unit.Name);
				}
				break;
			case 0:
				unit.Place(InputRouter.ViewportWidth, ((InputRouter.ScaledHeight - (Unit.DefaultHeight / 2)) + 2), null, unit.Name);
				break;
		}
		return unit;
	}
}
