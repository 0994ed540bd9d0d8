/*
 * Draws framed boxes onto a CustomGuiRenderer from sprite tiles: a corner-capped rectangle, a
 * divider outline, a tiled panel, and a list box made of a slot column beside a content panel. The
 * tiled frames place fixed corner pieces and repeat edge pieces at a fixed step. Each frame's last
 * edge tile is snapped to the far corner, then the interior is filled with a solid color. Smaller
 * helpers map a level to a TextTheme, clamp or wrap an index, and draw shadowed text. The two
 * virtual hooks do nothing here and can be overridden.
 */
using System;
using UnityEngine;

public partial class FrameRenderer
{
	public void DrawCornerFrame(CustomGuiRenderer canvas, int x, int y, int width, int height)
	{
		// Draws the four 10x10 corner pieces, then two overlapping bars that fill the middle
		// without painting over the corners. For width 100 and height 40, the bars are 80x40 at
		// x+10 and 100x20 at y+10.
		canvas.DrawHolderScaled(FrameRenderer.AccentSprite05, 0, 0, 10, 10, 0, x, y, 0);
		canvas.DrawHolderScaled(FrameRenderer.AccentSprite05, 0, 0, 10, 10, 2, x + width - 10, y, 0);
		canvas.DrawHolderScaled(FrameRenderer.AccentSprite05, 0, 0, 10, 10, 1, x, y + height - 10, 0);
		canvas.DrawHolderScaled(FrameRenderer.AccentSprite05, 0, 0, 10, 10, 7, x + width - 10, y + height - 10, 0);
		canvas.SetColorFromInt(14203529);
		canvas.DrawRect(x + 10, y, width - 20, height);
		canvas.DrawRect(x, y + 10, width, height - 20);
	}

	public static void DrawDivider(CustomGuiRenderer canvas, int x, int y, int width, int height)
	{
		// Fills the area with one palette color, then draws zero-thickness rectangles along the
		// edges, shortened by a few pixels at their ends.
		canvas.SetColorFromInt(FrameRenderer.ColorIndices[4][1]);
		canvas.FillRectangle(x, y, width, height);
		canvas.DrawRect(x - 1, y, 0, height - 7);
		canvas.FillRectangle(x + 1, y, width - 7, 0);
		canvas.DrawRect(x + width - 1, y + 1, 0, height - 5);
		canvas.FillRectangle(x + 1, y + height, width - 8, 0);
	}

	public static void DrawPanel(CustomGuiRenderer canvas, int x, int y, int width, int height)
	{
		// In low-graphics mode a plain bordered box (style 1) is drawn instead, and sprite loading
		// is skipped.
		if (GameClient.IsLowGraphics)
		{
			FrameRenderer.DrawBorderedBox2(canvas, x, y, width, height, 1);
			return;
		}
		// Sprites are loaded on first use, before the array is indexed.
		if (FrameRenderer.DefaultSpriteSet06 == null)
		{
			ContentLoader.LoadImages();
		}
		int spriteBase = 0;
		int left = x;
		int top = y;
		int panelHeight = height;
		int panelWidth = width;
		left = x;
		top = y;
		panelHeight = height;
		panelWidth = width;
		// From where each piece is placed, the eight sprites are 0 top-left, 1 top edge, 2
		// top-right, 3 left edge, 4 bottom-left, 5 right edge, 6 bottom-right and 7 bottom edge,
		// each 36 pixels.
		canvas.DrawSpriteScaled(FrameRenderer.DefaultSpriteSet06[spriteBase], left, top, 0);
		canvas.DrawSpriteScaled(FrameRenderer.DefaultSpriteSet06[2 + spriteBase], left + panelWidth - 36, top, 0);
		// For width 200 this gives (200-73)/36+1 = 4 columns, drawn at 36, 72 and 108, with the
		// last at 128. That last tile overlaps its neighbour so the edge ends flush against the
		// right corner at 164. Integer division truncates toward zero, so widths below 73 still
		// get one tile.
		int columns = (panelWidth - 73) / 36 + 1;
		int step;
		// Setting i to step + 1 after step = i is the same as i++.
		for (int i = 0; i < columns; i = step + 1)
		{
			if (i == columns - 1)
			{
				canvas.DrawSpriteScaled(FrameRenderer.DefaultSpriteSet06[1 + spriteBase], left + panelWidth - 72, top, 0);
				canvas.DrawSpriteScaled(FrameRenderer.DefaultSpriteSet06[7 + spriteBase], left + panelWidth - 72, top + panelHeight - 36, 0);
			}
			else
			{
				canvas.DrawSpriteScaled(FrameRenderer.DefaultSpriteSet06[1 + spriteBase], left + 36 + i * 36, top, 0);
				canvas.DrawSpriteScaled(FrameRenderer.DefaultSpriteSet06[7 + spriteBase], left + 36 + i * 36, top + panelHeight - 36, 0);
			}
			step = i;
		}
		// Vertical edges follow the same pattern as the top and bottom, and the last tile sits 72
		// pixels above the bottom.
		int rows = (panelHeight - 36 - 37) / 36 + 1;
		for (int j = 0; j < rows; j = step + 1)
		{
			if (j == rows - 1)
			{
				canvas.DrawSpriteScaled(FrameRenderer.DefaultSpriteSet06[3 + spriteBase], left, top + panelHeight - 72, 0);
				canvas.DrawSpriteScaled(FrameRenderer.DefaultSpriteSet06[5 + spriteBase], left + panelWidth - 36, top + panelHeight - 72, 0);
			}
			else
			{
				canvas.DrawSpriteScaled(FrameRenderer.DefaultSpriteSet06[3 + spriteBase], left, top + 36 + j * 36, 0);
				canvas.DrawSpriteScaled(FrameRenderer.DefaultSpriteSet06[5 + spriteBase], left + panelWidth - 36, top + 36 + j * 36, 0);
			}
			step = j;
		}
		canvas.DrawSpriteScaled(FrameRenderer.DefaultSpriteSet06[4 + spriteBase], left, top + panelHeight - 36, 0);
		canvas.DrawSpriteScaled(FrameRenderer.DefaultSpriteSet06[6 + spriteBase], left + panelWidth - 36, top + panelHeight - 36, 0);
		canvas.SetColorFromInt(15392973);
		// The fill is inset 35 pixels on each side and is drawn after the sprites, so it covers
		// their inner margins.
		canvas.DrawRect(left + 35, top + 35, panelWidth - 70, panelHeight - 70);
	}

	public virtual void OnScrolled(int index, int offset)
	{
	}

	/// <summary>
	/// Levels 0 to 7 map to themes, and any other value falls back to Flat.
	/// </summary>
	public static TextTheme GetBorderStyle(int level)
	{
		TextTheme result = TextTheme.Flat;
		switch (level)
		{
		case 0:
			result = TextTheme.Flat;
			break;
		case 1:
			result = TextTheme.Single;
			break;
		case 2:
			result = TextTheme.Double;
			break;
		case 3:
			result = TextTheme.Style3;
			break;
		case 4:
			result = TextTheme.Raised;
			break;
		case 5:
			result = TextTheme.Style5;
			break;
		case 6:
			result = TextTheme.Dotted;
			break;
		case 7:
			result = TextTheme.IconRenderer;
			break;
		}
		return result;
	}

	/// <summary>
	/// Only 0..max is kept as is. With max 5, -1 becomes 5 when wrapping and 0 otherwise, and 6
	/// becomes 0 or 5. A value far out of range snaps to an end, not modulo.
	/// </summary>
	public static int ClampOrWrap(int value, int max, bool wrap)
	{
		if (value < 0)
		{
			value = ((!wrap) ? 0 : max);
		}
		else if (value > max)
		{
			value = ((!wrap) ? max : 0);
		}
		return value;
	}

	public virtual void OnItemChanged(int index, int offset)
	{
	}

	public static void DrawLabel2(CustomGuiRenderer canvas, string text, int x, int y, int anchor, sbyte style)
	{
		// The shadow is drawn first, one pixel down and right, so the styled text drawn next sits
		// on top of it.
		TextTheme.IconRenderer.DrawTextBlock(canvas, text, x + 1, y + 1, anchor);
		FrameRenderer.ToElementType(style).DrawTextBlock(canvas, text, x, y, anchor);
	}

	/// <summary>
	/// Styles 1 and 2 switch the top row to other sprite indices and a 32-pixel step. Other styles
	/// use the 36-pixel defaults.
	/// </summary>
	public static void DrawListBox(CustomGuiRenderer canvas, int x, int y, int width, int height, int style, int extraWidth)
	{
		int spriteBase = 0;
		int styleOffset = 0;
		int tileStep = 36;
		int endOffset = 72;
		switch (style)
		{
		case 1:
			styleOffset = 22;
			tileStep = 32;
			endOffset = 68;
			break;
		case 2:
			styleOffset = 19;
			tileStep = 32;
			endOffset = 68;
			break;
		}
		// The outer frame is widened by extraWidth and centred on the original x.
		int left = x - extraWidth / 2;
		int top = y;
		int boxHeight = height;
		int boxWidth = width + extraWidth;
		canvas.DrawSpriteScaled(FrameRenderer.BodySprites[spriteBase + styleOffset], left, top, 0);
		canvas.DrawSpriteScaled(FrameRenderer.BodySprites[2 + spriteBase + styleOffset], left + boxWidth - 36, top, 0);
		int tiles = (boxWidth - 73) / tileStep + 1;
		int step;
		// This loop uses <=, so it draws one more top tile than the other loops. The extra tile
		// lands at boxWidth - endOffset.
		for (int i = 0; i <= tiles; i = step + 1)
		{
			if (i == tiles)
			{
				canvas.DrawSpriteScaled(FrameRenderer.BodySprites[1 + spriteBase + styleOffset], left + boxWidth - endOffset, top, 0);
			}
			else
			{
				canvas.DrawSpriteScaled(FrameRenderer.BodySprites[1 + spriteBase + styleOffset], left + tileStep + i * tileStep, top, 0);
			}
			step = i;
		}
		// The bottom edge always uses 36-pixel steps and unshifted indices, whatever the style.
		tiles = (boxWidth - 73) / 36 + 1;
		for (int j = 0; j < tiles; j++)
		{
			if (j == tiles - 1)
			{
				canvas.DrawSpriteScaled(FrameRenderer.BodySprites[7 + spriteBase], left + boxWidth - 72, top + boxHeight - 38, 0);
			}
			else
			{
				canvas.DrawSpriteScaled(FrameRenderer.BodySprites[7 + spriteBase], left + 36 + j * 36, top + boxHeight - 38, 0);
			}
		}
		// Side rows step 38 pixels and are inset 4 pixels from the outer edges.
		int rowCount = (boxHeight - 36 - 39) / 38 + 1;
		for (int k = 0; k < rowCount; k++)
		{
			canvas.DrawSpriteScaled(FrameRenderer.BodySprites[3 + spriteBase], left + 4, top + 36 + k * 38, 0);
			canvas.DrawSpriteScaled(FrameRenderer.BodySprites[5 + spriteBase], left + boxWidth - 4 - 36, top + 36 + k * 38, 0);
			// Fills the band between the left edge and the content panel with sprite 25. For x=100
			// and extraWidth=100, left is 50 and tiles land at 90, 126 and 162.
			for (int l = left + 4 + 36; l <= x + 12 + extraWidth / 2; l += 36)
			{
				canvas.DrawSpriteScaled(FrameRenderer.BodySprites[25], l, top + 36 + k * 38, 0);
			}
		}
		canvas.DrawSpriteScaled(FrameRenderer.BodySprites[4 + spriteBase], left + 4, top + boxHeight - 38, 0);
		canvas.DrawSpriteScaled(FrameRenderer.BodySprites[6 + spriteBase], left + boxWidth - 36 - 4, top + boxHeight - 38, 0);
		// The second stage draws the slot column, whose right edge stops 10 pixels short of where
		// the content panel begins.
		left = left + 4 + 10;
		top = y + 22 + 2;
		boxHeight = height - 30 - 2;
		boxWidth = x + 12 + extraWidth / 2 - left - 10;
		// Uses 20x20 corners and a cross-shaped fill, as in DrawCornerFrame.
		canvas.DrawHolderScaled(FrameRenderer.BoxParts[1], 0, 0, 20, 20, 0, left, top, 0);
		canvas.DrawHolderScaled(FrameRenderer.BoxParts[1], 0, 0, 20, 20, 2, left + boxWidth - 20, top, 0);
		canvas.DrawHolderScaled(FrameRenderer.BoxParts[1], 0, 0, 20, 20, 1, left, top + boxHeight - 20, 0);
		canvas.DrawHolderScaled(FrameRenderer.BoxParts[1], 0, 0, 20, 20, 7, left + boxWidth - 20, top + boxHeight - 20, 0);
		canvas.SetColorFromInt(9393716);
		canvas.DrawRect(left + 20, top, boxWidth - 40, boxHeight);
		canvas.DrawRect(left, top + 20, boxWidth, boxHeight - 40);
		left += 5;
		top += 13;
		// Stacks 79x22 slot strips every 30 pixels while a strip's top is less than 20 pixels
		// above the bottom.
		for (int m = top; m < top + boxHeight - 20; m += 30)
		{
			canvas.DrawHolderScaled(FrameRenderer.BoxParts[0], 0, 0, 79, 22, 0, left, m, 0);
		}
		// The third stage draws the content panel with sprite offset 8, starting at
		// x+12+extraWidth/2. Style 2 moves it down 4 pixels.
		spriteBase = 8;
		left = x + 12 + extraWidth / 2;
		top = y + 22;
		if (style == 2)
		{
			top = y + 26;
		}
		boxHeight = height - 30;
		boxWidth = width - 24;
		canvas.DrawSpriteScaled(FrameRenderer.BodySprites[spriteBase], left, top, 0);
		canvas.DrawSpriteScaled(FrameRenderer.BodySprites[2 + spriteBase], left + boxWidth - 36, top, 0);
		tiles = (boxWidth - 73) / 36 + 1;
		for (int n = 0; n < tiles; n++)
		{
			if (n == tiles - 1)
			{
				canvas.DrawSpriteScaled(FrameRenderer.BodySprites[1 + spriteBase], left + boxWidth - 72, top, 0);
				canvas.DrawSpriteScaled(FrameRenderer.BodySprites[7 + spriteBase], left + boxWidth - 72, top + boxHeight - 36, 0);
			}
			else
			{
				canvas.DrawSpriteScaled(FrameRenderer.BodySprites[1 + spriteBase], left + 36 + n * 36, top, 0);
				canvas.DrawSpriteScaled(FrameRenderer.BodySprites[7 + spriteBase], left + 36 + n * 36, top + boxHeight - 36, 0);
			}
		}
		rowCount = (boxHeight - 36 - 37) / 36 + 1;
		for (int segment = 0; segment < rowCount; segment++)
		{
			if (segment == rowCount - 1)
			{
				canvas.DrawSpriteScaled(FrameRenderer.BodySprites[3 + spriteBase], left, top + boxHeight - 72, 0);
				canvas.DrawSpriteScaled(FrameRenderer.BodySprites[5 + spriteBase], left + boxWidth - 36, top + boxHeight - 72, 0);
			}
			else
			{
				canvas.DrawSpriteScaled(FrameRenderer.BodySprites[3 + spriteBase], left, top + 36 + segment * 36, 0);
				canvas.DrawSpriteScaled(FrameRenderer.BodySprites[5 + spriteBase], left + boxWidth - 36, top + 36 + segment * 36, 0);
			}
		}
		canvas.DrawSpriteScaled(FrameRenderer.BodySprites[4 + spriteBase], left, top + boxHeight - 36, 0);
		canvas.DrawSpriteScaled(FrameRenderer.BodySprites[6 + spriteBase], left + boxWidth - 36, top + boxHeight - 36, 0);
		canvas.SetColorFromInt(16246726);
		canvas.DrawRect(left + 33 + 2, top + 35, boxWidth - 70, boxHeight - 70);
		// Only style 0 gets a header above y. End caps go at centre-84 and centre+60, and five
		// middle pieces go every 24 pixels from centre-60 to centre+36.
		if (style == 0)
		{
			canvas.DrawSpriteScaled(FrameRenderer.BodySprites[16], x + width / 2 - 84, y - 24, 0);
			canvas.DrawSpriteScaled(FrameRenderer.BodySprites[18], x + width / 2 + 84 - 24, y - 24, 0);
			for (int ornament = 0; ornament < 5; ornament++)
			{
				canvas.DrawSpriteScaled(FrameRenderer.BodySprites[17], x + width / 2 - 84 + 24 + ornament * 24, y - 24, 0);
			}
		}
	}
}
