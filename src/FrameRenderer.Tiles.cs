public partial class FrameRenderer
{
	public void DrawFrame5(CustomGuiRenderer canvas, int x, int y, int width, int height)
	{
		// Outer ring of 25-pixel tiles with its top-left at the offset origin. Edge loops run from
		// 25 up to but not including width-25, so corners fill the ends: width 100 gives edge
		// tiles at 25 and 50 and corners at 0 and 75.
		canvas.AddOffsetToggle(x, y);
		int num = 0;
		int num2 = 0;
		int num3 = width - 25;
		int num4 = height - 25;
		for (int i = num + 25; i < num3; i += 25)
		{
			canvas.DrawSpriteScaled(BackgroundSprites[6], i, num4, 0);
			canvas.DrawSpriteScaled(BackgroundSprites[1], i, num2, 0);
		}
		for (int j = num2 + 25; j < num4; j += 25)
		{
			canvas.DrawSpriteScaled(BackgroundSprites[3], num, j, 0);
			canvas.DrawSpriteScaled(BackgroundSprites[4], num3, j, 0);
		}
		canvas.DrawSpriteScaled(BackgroundSprites[7], num3, num4, 0);
		canvas.DrawSpriteScaled(BackgroundSprites[5], num, num4, 0);
		canvas.DrawSpriteScaled(BackgroundSprites[2], num3, num2, 0);
		canvas.DrawSpriteScaled(BackgroundSprites[0], num, num2, 0);
		num = 20;
		num2 = 20;
		num3 = width - 20;
		num4 = height - 20;
		// Interior region inset 20 pixels on each side; the clip rect keeps the last partial
		// 36-pixel tile in each row and column from spilling past width-20 or height-20.
		canvas.SetClipRect(num, num2, num3 - num, num4 - num2);
		canvas.EndFrame();
		canvas.PlaceholderPaint(num, num2, num3 - num, num4 - num2);
		for (int k = num2; k < num4; k += 36)
		{
			for (int l = num; l < num3; l += 36)
			{
				canvas.DrawSpriteScaled(BackgroundSprites[8], l, k, 0);
			}
		}
		// Offset is applied again after the transform reset so the inner border below is placed
		// relative to x,y.
		canvas.BeginFrame();
		GameClient.ResetCanvasTransform(canvas);
		canvas.AddOffsetToggle(x, y);
		// Inner ring of 40-pixel tiles, inset 25 so it sits on top of the outer ring's inner edge.
		// Its corners are at 25 and width-65, so width 200 gives edge tiles at 65 and 105.
		num = 25;
		num2 = 25;
		num3 = width - 25 - 40;
		num4 = height - 25 - 40;
		for (int m = num + 40; m < num3; m += 40)
		{
			canvas.DrawSpriteScaled(BackgroundSprites[15], m, num4, 0);
			canvas.DrawSpriteScaled(BackgroundSprites[10], m, num2, 0);
		}
		for (int n = num2 + 40; n < num4; n += 40)
		{
			canvas.DrawSpriteScaled(BackgroundSprites[12], num, n, 0);
			canvas.DrawSpriteScaled(BackgroundSprites[13], num3, n, 0);
		}
		canvas.DrawSpriteScaled(BackgroundSprites[16], num3, num4, 0);
		canvas.DrawSpriteScaled(BackgroundSprites[14], num, num4, 0);
		canvas.DrawSpriteScaled(BackgroundSprites[11], num3, num2, 0);
		canvas.DrawSpriteScaled(BackgroundSprites[9], num, num2, 0);
		// Undoes the offset added above so later drawing on the canvas starts from the same origin
		// as before the call.
		canvas.AddOffsetToggle(-x, -y);
	}

	public static void DrawBox(CustomGuiRenderer canvas, int x, int y, int width, int height)
	{
		canvas.SetBaseColor(FrameRenderer.ColorIndices[2][0]);
		canvas.FillRectangle(x, y, width, height);
		canvas.DrawRect(x, y + 1, 0, height - 8);
		canvas.FillRectangle(x + 1, y - 1, width - 6, 0);
		canvas.DrawRect(x + width - 1, y + 1, 0, height);
		canvas.FillRectangle(x + 1, y + height, width - 6, 1);
	}

	public static void DrawTile(CustomGuiRenderer canvas, int x, int y, int width, int height, int colorIndex)
	{
		// Odd sizes are rounded up to even, so 7 becomes 8 and height/2 splits the tile evenly.
		width += width % 2;
		height += height % 2;
		// Indices past the end of ColorPairs are clamped to its last entry.
		if (colorIndex >= FrameRenderer.ColorPairs.Length)
		{
			colorIndex = (sbyte)(FrameRenderer.ColorPairs.Length - 1);
		}
		// Colour index selects a row of ColorIndices: entry 2 fills the body, 3 the lower half, 4
		// the outer edge lines, 0 the top and left inner lines, 1 the bottom and right inner
		// lines.
		canvas.SetColorFromInt(FrameRenderer.ColorIndices[colorIndex][2]);
		canvas.DrawRect(x + 2, y + 2, width - 4, height - 4);
		// Each colour owns a 20-pixel band in BlockImages[0] holding four 5x5 corner pieces at 0,
		// 5, 10 and 15; colour 2 reads from y 40, 45, 50 and 55.
		canvas.DrawHolderScaled(FrameRenderer.BlockImages[0], 0, colorIndex * 20, 5, 5, 0, x, y, 0);
		canvas.DrawHolderScaled(FrameRenderer.BlockImages[0], 0, colorIndex * 20 + 5, 5, 5, 0, x + width, y, CustomGuiRenderer.AnchorBottom | CustomGuiRenderer.AlignRight);
		canvas.DrawHolderScaled(FrameRenderer.BlockImages[0], 0, colorIndex * 20 + 10, 5, 5, 0, x, y + height, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AnchorRight);
		canvas.DrawHolderScaled(FrameRenderer.BlockImages[0], 0, colorIndex * 20 + 15, 5, 5, 0, x + width, y + height, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AlignRight);
		canvas.SetColorFromInt(FrameRenderer.ColorIndices[colorIndex][3]);
		canvas.DrawRect(x + 3, y + height / 2, width - 6, height / 2 - 4);
		canvas.DrawRect(x + 4, y + height - 4, width - 8, 1);
		// BlockImages[1] holds two 15x6 pieces per colour in a 12-pixel band, one anchored
		// top-left and one bottom-right; colour 2 reads y 24 and 30.
		canvas.DrawHolderScaled(FrameRenderer.BlockImages[1], 0, colorIndex * 12, 15, 6, 0, x + 3, y + 3, 0);
		canvas.DrawHolderScaled(FrameRenderer.BlockImages[1], 0, colorIndex * 12 + 6, 15, 6, 0, x + width - 3, y + height - 3, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AlignRight);
		canvas.SetColorFromInt(FrameRenderer.ColorIndices[colorIndex][4]);
		canvas.DrawRect(x + 3, y, width - 6, 1);
		canvas.DrawRect(x + 3, y + height - 1, width - 6, 1);
		canvas.DrawRect(x, y + 3, 1, height - 6);
		canvas.DrawRect(x + width - 1, y + 3, 1, height - 6);
		canvas.SetColorFromInt(FrameRenderer.ColorIndices[colorIndex][0]);
		canvas.DrawRect(x + 3, y + 1, width - 6, 1);
		canvas.DrawRect(x + 1, y + 3, 1, height - 6);
		canvas.SetColorFromInt(FrameRenderer.ColorIndices[colorIndex][1]);
		canvas.DrawRect(x + 3, y + height - 2, width - 6, 1);
		canvas.DrawRect(x + width - 2, y + 3, 1, height - 6);
	}

	public static void DrawOverlay(CustomGuiRenderer canvas, int x, int y, int width, int height, int style)
	{
		// Nothing is drawn without a highlight sprite. With it, a nonzero DefaultChannel draws the
		// sprite at x,y, and otherwise a decorative border fills the given rectangle.
		if (FrameRenderer.HighlightSprite != null)
		{
			if (GameLauncher.DefaultChannel != 0)
			{
				canvas.DrawSurfaceIfValid(FrameRenderer.HighlightSprite, x, y, 0);
				return;
			}
			FrameRenderer.DrawDecorativeBorder(canvas, x, y, width, height);
		}
	}

	/// <summary>
	/// Kinds 0 to 7 map to a preset each; any other kind gets the same preset as kind 0.
	/// </summary>
	public static TextTheme ToTileStyle(int kind)
	{
		TextTheme result;
		switch (kind)
		{
		case 0:
			result = TextTheme.Preset15;
			break;
		case 4:
			result = TextTheme.Preset13;
			break;
		case 5:
			result = TextTheme.Preset11;
			break;
		case 2:
			result = TextTheme.Preset17;
			break;
		case 3:
			result = TextTheme.Preset18;
			break;
		case 1:
			result = TextTheme.Preset14;
			break;
		case 6:
			result = TextTheme.Preset12;
			break;
		case 7:
			result = TextTheme.Preset16;
			break;
		default:
			result = TextTheme.Preset15;
			break;
		}
		return result;
	}

	public static void DrawText(CustomGuiRenderer canvas, string text, int x, int y, int alignment, int shadowStyle, int style)
	{
		// Layers are drawn in order, so each later pass covers the earlier ones. Only the passes
		// at (0,-1) and (+1,0) are offset, and the final pass with the shadowStyle theme lands on
		// top at x,y.
		FrameRenderer.ToTileKind(style).DrawTextBlock(canvas, text, x - 0, y - 0, alignment);
		FrameRenderer.ToTile(style).DrawTextBlock(canvas, text, x - 0, y + 0, alignment);
		FrameRenderer.ToTileKind(style).DrawTextBlock(canvas, text, x + 0, y - 1, alignment);
		FrameRenderer.ToTile(style).DrawTextBlock(canvas, text, x + 1, y + 0, alignment);
		FrameRenderer.ToTile(style).DrawTextBlock(canvas, text, x - 0, y, alignment);
		FrameRenderer.ToTile(style).DrawTextBlock(canvas, text, x + 0, y, alignment);
		FrameRenderer.ToTileKind(style).DrawTextBlock(canvas, text, x, y - 0, alignment);
		FrameRenderer.ToTileKind(style).DrawTextBlock(canvas, text, x, y + 0, alignment);
		FrameRenderer.ToTile(shadowStyle).DrawTextBlock(canvas, text, x, y, alignment);
	}
}
