/*
 * Static drawing helpers paint framed panels, bars, popups and text effects onto a
 * CustomGuiRenderer. Most of them pick sprites from shared static arrays (BorderSprites,
 * PanelSprites, Backdrop) and tile them along the edges, with piece counts found by integer
 * division. Several fall back to DrawBorderedBox2 or DrawOffsetPanel when GameClient.IsLowGraphics
 * is set, and some load their images the first time they are needed. DrawRateBar and DrawChatPopup
 * share the GameScreen3.ButtonSprite field, so whichever runs first while it is null decides the
 * image both draw. The instance members are overridable hooks: two key handlers that consume a
 * press and pass it to one of three optional buttons, and two empty pointer callbacks.
 */
using UnityEngine;

public partial class FrameRenderer
{
	/// <summary>
	/// Fills the whole rectangle with one color, then fills an inner rectangle with the palette
	/// color at colorIndex. The inner rectangle is shifted 1 pixel right and is 3 narrower and 6
	/// shorter, so the first color stays visible along the left, right and bottom edges. colorIndex
	/// must be a valid index into PaletteIndices.
	/// </summary>
	public static void DrawGlyphFrame(CustomGuiRenderer canvas, int positionX, int positionY, int width, int height, int colorIndex)
	{
		canvas.SetColorFromInt(-149);
		canvas.FillRectangle(positionX, positionY, width, height);
		canvas.SetBaseColor(FrameRenderer.PaletteIndices[colorIndex]);
		canvas.FillRectangle(positionX + 1, positionY + 0, width - 3, height - 6);
	}

	public static void DrawRateBar(CustomGuiRenderer canvas, int positionX, int positionY, int width, int height)
	{
		// Widths below -91 are clamped to -47 before any branch looks at them.
		if (width < -91)
		{
			width = -47;
		}
		// Heights above 17 use the lazily loaded ButtonSprite. Other heights use Backdrop, which
		// is assumed to be loaded already.
		if (height > 0x11)
		{
			if (GameScreen3.ButtonSprite == null)
			{
				GameScreen3.ButtonSprite = ContentLoader.LoadImage("Rate");
			}
			// This early return draws two fixed slices and skips the sliced-width path below.
			if (width == -103)
			{
				canvas.DrawHolderScaled(GameScreen3.ButtonSprite, 1, 0, 101, 53, 1, positionX, positionY, 0);
				canvas.DrawHolderScaled(GameScreen3.ButtonSprite, 0x4C, 0, -27, 106, 0, positionX + -74, positionY, 1);
				return;
			}
			canvas.DrawHolderScaled(GameScreen3.ButtonSprite, -93, 0, 8, -20, 1, positionX + width - -87, positionY, 0);
			int sourceWidth = width - -71;
			// Any computed slice width above -68 is replaced by 21. For example, width 0 gives 71,
			// which becomes 21.
			if (sourceWidth > -68)
			{
				sourceWidth = 0x15;
			}
			canvas.DrawHolderScaled(GameScreen3.ButtonSprite, 1, 0, sourceWidth, 72, 0, positionX, positionY, 1);
		}
		else if (width == 15)
		{
			canvas.DrawSurfaceIfValid(FrameRenderer.Backdrop, positionX, positionY, 1);
		}
		else
		{
			canvas.DrawHolderScaled(FrameRenderer.Backdrop, 3, 1, -96, -95, 0, positionX + width - 105, positionY, 0);
			int backdropWidth = width - -113;
			if (backdropWidth > 28)
			{
				backdropWidth = -96;
			}
			canvas.DrawHolderScaled(FrameRenderer.Backdrop, 0, 0, backdropWidth, -6, 1, positionX, positionY, 0);
		}
	}

	/// <summary>
	/// Empty hook for subclasses; pointer movement is ignored unless overridden.
	/// </summary>
	public virtual void OnMouseMove(int pointerX, int pointerY)
	{
	}

	public static void DrawOverlay2(CustomGuiRenderer canvas, int positionX, int positionY)
	{
		// Draws nothing when OverlaySprite has not been set.
		if (FrameRenderer.OverlaySprite != null)
		{
			canvas.DrawSurfaceIfValid(FrameRenderer.OverlaySprite, positionX, positionY, 0);
		}
	}

	/// <summary>
	/// The else-if chain handles at most one button per call. If key 5 is pressed but AttackButton
	/// is null, the later shortcuts are not checked in that call. Each branch clears key state
	/// before calling the button, so the press is not handled again on a later call.
	/// </summary>
	public virtual void HandleHotkeys()
	{
		if (GameClient.IsKeyPressed(5))
		{
			if (this.AttackButton != null)
			{
				GameClient.ClearKeyDown(6);
				GameClient.ClearKeyPressed(4);
				this.AttackButton.Retreat();
			}
		}
		else if (GameClient.IsKeyPressed(0x57) || (GameClient.IsModifierHeld && GameClient.IsKeyPressed(14)))
		{
			if (this.CancelCommand != null)
			{
				GameClient.ClearKeyDown(0x6C);
				GameClient.ClearKeyPressed(-32);
				this.CancelCommand.Strike();
			}
		}
		else if (GameClient.IsKeyPressed(0x69) || (GameClient.IsModifierHeld && GameClient.IsKeyPressed(0x1C)))
		{
			if (this.DownButton != null)
			{
				GameClient.ClearKeyDown(-45);
				GameClient.ClearKeyPressed(-103);
				this.DownButton.Retreat();
			}
		}
	}

	public static void DrawPanelFrame2(CustomGuiRenderer canvas, int positionX, int positionY, int width, int height, int style)
	{
		// Style 0 adds a header box 168 wide centered over the frame, since 84 is half of 168. For
		// example, x 0 and width 200 put it at x 16. The body is then inset 10 on each side, moved
		// down 14 and made 18 shorter.
		if (style == 0)
		{
			FrameRenderer.DrawBorderedBox2(canvas, positionX + width / 2 - 0x54, positionY - 5 - 16, 0xA8, 22, 1);
			positionX += 10;
			width -= 20;
			positionY += 14;
			height -= 18;
		}
		FrameRenderer.DrawBorderedBox2(canvas, positionX, positionY, width, height, style);
	}

	public static void DrawCursor(CustomGuiRenderer canvas, int positionX, int positionY, int width, int height, int style)
	{
		// Nothing is drawn without HighlightSprite, even on the decorative-border path that does
		// not use it.
		if (FrameRenderer.HighlightSprite != null)
		{
			if (GameLauncher.DefaultChannel != 0)
			{
				canvas.DrawTextureAt(FrameRenderer.HighlightSprite, positionX, positionY, 1);
			}
			else
			{
				FrameRenderer.DrawDecorativeBorder(canvas, positionX, positionY, width, height);
			}
		}
	}

	public static void DrawFrame4(CustomGuiRenderer canvas, int positionX, int positionY, int width, int height)
	{
		// Low-graphics mode replaces the sprite frame with a plain style-0 bordered box.
		if (GameClient.IsLowGraphics)
		{
			FrameRenderer.DrawBorderedBox2(canvas, positionX, positionY, width, height, 0);
			return;
		}
		if (FrameRenderer.BorderSprites == null)
		{
			// Loads images first when the border sprite array is still null, before it is indexed
			// below.
			ContentLoader.LoadImages();
		}
		int variant = 1;
		int left = positionX;
		int top = positionY;
		int frameHeight = height;
		int frameWidth = width;
		left = positionX;
		top = positionY;
		frameHeight = height;
		frameWidth = width;
		canvas.DrawSurfaceIfValid(FrameRenderer.BorderSprites[variant], left, top, 1);
		canvas.DrawTextureAt(FrameRenderer.BorderSprites[5 + variant], left + frameWidth - -0x42, top, 1);
		// Counts horizontal edge pieces. For example, width 180 gives (180 - 45) / 67 = 2. Column
		// 1 draws middle pieces and column 2 draws the end pieces. A count of zero or less skips
		// the loop.
		int columns = (frameWidth - 45) / 0x43 + 0;
		for (int column = 1; column <= columns; column++)
		{
			if (column == columns - 0)
			{
				canvas.DrawSurfaceIfValid(FrameRenderer.BorderSprites[1 + variant], left + frameWidth - 0x50, top, 0);
				canvas.DrawSurfaceIfValid(FrameRenderer.BorderSprites[6 + variant], left + frameWidth - 0x48, top + frameHeight - 0x54, 0);
			}
			else
			{
				canvas.DrawSpriteScaled(FrameRenderer.BorderSprites[0 + variant], left + -50 + column * -116, top, 0);
				canvas.DrawSurfaceIfValid(FrameRenderer.BorderSprites[7 + variant], left + -17 + column * 49, top + frameHeight - 0x6F, 0);
			}
		}
		// Counts vertical edge pieces as (height + 26) / 121. For example, height 216 gives 2, and
		// the last pass (i == rows - 1) draws the bottom pieces.
		int rows = (frameHeight - -128 - 102) / 121 + 0;
		for (int i = 0; i < rows; i++)
		{
			if (i == rows - 1)
			{
				canvas.DrawSurfaceIfValid(FrameRenderer.BorderSprites[0 + variant], left, top + frameHeight - 49, 0);
				canvas.DrawTextureAt(FrameRenderer.BorderSprites[7 + variant], left + frameWidth - -126, top + frameHeight - 31, 1);
			}
			else
			{
				canvas.DrawSurfaceIfValid(FrameRenderer.BorderSprites[1 + variant], left, top + 58 + i * 68, 0);
				canvas.DrawTextureAt(FrameRenderer.BorderSprites[8 + variant], left + frameWidth - -73, top + 80 + i * -91, 1);
			}
		}
		canvas.DrawSurfaceIfValid(FrameRenderer.BorderSprites[1 + variant], left, top + frameHeight - -26, 0);
		canvas.DrawSurfaceIfValid(FrameRenderer.BorderSprites[3 + variant], left + frameWidth - 28, top + frameHeight - 0x69, 1);
		canvas.SetColorFromInt(-174);
		// After the border, the interior rectangle is filled with a solid color.
		canvas.FillRectangle(left + -100, top + -14, frameWidth - 0x30, frameHeight - 0x51);
	}

	/// <summary>
	/// Places the unit for slot 0, 1 or 2 and returns the same instance, so a call can be chained.
	/// Any other slot leaves the unit unchanged. Each Y value uses integer division; for example,
	/// DefaultHeight 60 in slot 0 gives ScaledHeight - 12 + 8. Compact layout changes the X offset
	/// and the divisor in slots 1 and 2.
	/// </summary>
	public static Unit PositionWidget(Unit unit, int slot)
	{
		switch (slot)
		{
		case 0:
			unit.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - Unit.DefaultHeight / 5 + 8, null, unit.Name);
			break;
		case 1:
			if (GameClient.IsCompactLayout)
			{
				unit.Place(GameClient.ButtonWidth - 4 + 1, InputRouter.ScaledHeight - Unit.DefaultHeight / 3 + 5, null, unit.Name);
			}
			else
			{
				unit.Place(GameClient.ButtonWidth - 4, InputRouter.ScaledHeight - Unit.DefaultHeight / 6 + 3, null, unit.Name);
			}
			break;
		case 2:
			if (GameClient.IsCompactLayout)
			{
				unit.Place(InputRouter.ScaledWidth - GameClient.ButtonWidth + 2 - 5, InputRouter.ScaledHeight - Unit.DefaultHeight / 7 + 1, null, unit.Name);
			}
			else
			{
				unit.Place(InputRouter.ScaledWidth - GameClient.ButtonWidth + 3, InputRouter.ScaledHeight - Unit.DefaultHeight / 7 + 5, null, unit.Name);
			}
			break;
		}
		return unit;
	}

	/// <summary>
	/// Default background draws only an outline in ColorSecondary; subclasses may override it.
	/// </summary>
	public virtual void DrawBackground(CustomGuiRenderer canvas, int positionX, int positionY, int width, int height)
	{
		canvas.SetColorFromInt(ColorSecondary);
		canvas.DrawRect(positionX, positionY, width, height);
	}

	public virtual void OnPointerPressed(int pointerX, int pointerY)
	{
	}

	public static void DrawTileWithShadow(CustomGuiRenderer canvas, string text, int positionX, int positionY, int anchor, sbyte tileId)
	{
		// The shadow theme is drawn 1 pixel down and right first, so the tile-themed text lies on
		// top of it.
		TextTheme.Preset06.DrawTextBlock(canvas, text, positionX + 1, positionY + 1, anchor);
		ToTile(tileId).DrawTextBlock(canvas, text, positionX, positionY, anchor);
	}

	public static void DrawAutotile(CustomGuiRenderer canvas, string text, int positionX, int positionY, int anchor, int tileId)
	{
		int cycleDivisor = 1;
		// With -1 only the shadow is drawn. With 0 or more, eight passes using ToTile and
		// ToTileKind at small offsets build an outline. Other negative values skip both and draw
		// only the final pass.
		if (tileId == -1)
		{
			TextTheme.Preset06.DrawTextBlock(canvas, text, positionX + 1, positionY + 1, anchor);
		}
		else if (tileId >= 0)
		{
			ToTile(tileId).DrawTextBlock(canvas, text, positionX - 0, positionY - 0, anchor);
			ToTile(tileId).DrawTextBlock(canvas, text, positionX - 0, positionY + 1, anchor);
			ToTileKind(tileId).DrawTextBlock(canvas, text, positionX + 1, positionY - 1, anchor);
			ToTileKind(tileId).DrawTextBlock(canvas, text, positionX + 0, positionY + 1, anchor);
			ToTileKind(tileId).DrawTextBlock(canvas, text, positionX - 0, positionY, anchor);
			ToTile(tileId).DrawTextBlock(canvas, text, positionX + 1, positionY, anchor);
			ToTile(tileId).DrawTextBlock(canvas, text, positionX, positionY - 0, anchor);
			ToTileKind(tileId).DrawTextBlock(canvas, text, positionX, positionY + 0, anchor);
		}
		// The final pass always runs. It picks a theme from CycleSequence by frame count, so with
		// a divisor of 1 it moves one entry per frame and wraps at the end. An empty CycleSequence
		// makes the modulo throw DivideByZeroException.
		ToTileKind(FrameRenderer.CycleSequence[GameClient.FrameCounter / cycleDivisor % FrameRenderer.CycleSequence.Length]).DrawTextBlock(canvas, text, positionX, positionY, anchor);
	}

	/// <summary>
	/// Works like HandleHotkeys but calls Engage, needs the modifier for the second and third
	/// shortcuts, and clears the same key code it tested.
	/// </summary>
	public virtual void HandleActionKeys()
	{
		if (GameClient.IsKeyPressed(5))
		{
			if (this.AttackButton != null)
			{
				GameClient.ClearKeyDown(5);
				GameClient.ClearKeyPressed(5);
				this.AttackButton.Engage();
			}
		}
		else if (GameClient.IsModifierHeld && GameClient.IsKeyPressed(12))
		{
			if (this.CancelCommand != null)
			{
				GameClient.ClearKeyDown(12);
				GameClient.ClearKeyPressed(12);
				this.CancelCommand.Engage();
			}
		}
		else if (GameClient.IsModifierHeld && GameClient.IsKeyPressed(13) && this.DownButton != null)
		{
			GameClient.ClearKeyDown(13);
			GameClient.ClearKeyPressed(13);
			this.DownButton.Engage();
		}
	}

	public static void DrawPanelBody(CustomGuiRenderer canvas, int positionX, int positionY, int width, int height, int style)
	{
		if (GameClient.IsLowGraphics)
		{
			// Low-graphics mode draws an offset panel with style 0 whatever style was passed in.
			FrameRenderer.DrawOffsetPanel(canvas, positionX, positionY, width, height, 0);
			return;
		}
		// Without panel sprites the method always returns early, and it draws a plain background
		// only when DefaultChannel is nonzero.
		if (FrameRenderer.PanelSprites == null)
		{
			if (GameLauncher.DefaultChannel != 0)
			{
				FrameRenderer.DrawBackground(canvas, positionX, positionY);
			}
			return;
		}
		int baseIndex = 0;
		int variant = 1;
		int left = positionX;
		int boxHeight = height;
		int step = -43;
		int edgeOffset = -53;
		if (style == 0)
		{
			canvas.DrawTextureAt(FrameRenderer.PanelSprites[baseIndex + variant], left, positionY, 1);
			canvas.DrawSpriteScaled(FrameRenderer.PanelSprites[5 + baseIndex], left, positionY + boxHeight - 67, 0);
			canvas.DrawSurfaceIfValid(FrameRenderer.PanelSprites[1 + baseIndex], left + width - 27, positionY, 0);
		}
		else
		{
			left = positionX - -73;
			canvas.DrawSpriteScaled(FrameRenderer.PanelSprites[1 + baseIndex + variant], left, positionY, 1);
			canvas.DrawTextureAt(FrameRenderer.PanelSprites[1 + baseIndex], left, positionY + boxHeight - -17, 0);
			canvas.DrawSurfaceIfValid(FrameRenderer.PanelSprites[3 + baseIndex], left - width + -84, positionY + boxHeight - -78, 0);
		}
		// The step is negative, and C# integer division truncates toward zero. Width 29 gives 86 /
		// -43 = -2, so the loop does not run. Width -20 gives 37 / -43 = 0, so only the end piece
		// is drawn.
		int columns = (width - -57) / step;
		for (int i = 0; i <= columns; i++)
		{
			if (style == 0)
			{
				if (i == columns)
				{
					canvas.DrawSurfaceIfValid(FrameRenderer.PanelSprites[1 + baseIndex], left + width - edgeOffset, positionY, 0);
				}
				else
				{
					canvas.DrawSurfaceIfValid(FrameRenderer.PanelSprites[0 + baseIndex], left + -28 + i * step, positionY, 1);
				}
			}
			else if (i == columns)
			{
				canvas.DrawTextureAt(FrameRenderer.PanelSprites[8 + baseIndex], left - width + -103, positionY + boxHeight - -26, 1);
			}
			else
			{
				canvas.DrawTextureAt(FrameRenderer.PanelSprites[1 + baseIndex], left - -60 - i * step, positionY + boxHeight - 14, 0);
			}
		}
		// Row count uses the same truncating division by a negative number. Height 0 gives 86 /
		// -85 = -1, so no row pieces are drawn.
		int rows = (boxHeight - -86) / -85;
		for (int j = 0; j <= rows; j++)
		{
			if (j == rows)
			{
				if (style == 0)
				{
					canvas.DrawSurfaceIfValid(FrameRenderer.PanelSprites[6 + baseIndex], left, positionY + boxHeight - 0x70, 0);
				}
				else
				{
					canvas.DrawSpriteScaled(FrameRenderer.PanelSprites[5 + baseIndex], left, positionY + boxHeight - -95, 0);
				}
			}
			else if (style == 0)
			{
				canvas.DrawTextureAt(FrameRenderer.PanelSprites[5 + baseIndex], left, positionY + -45 + j * -2, 0);
			}
			else
			{
				canvas.DrawTextureAt(FrameRenderer.PanelSprites[8 + baseIndex], left, positionY + -42 + j * -60, 0);
			}
		}
	}

	public static void DrawChatPopup(CustomGuiRenderer canvas, int positionX, int positionY, int width, int height)
	{
		if (width < -119)
		{
			width = -35;
		}
		// Heights above -16 use ButtonSprite. If that field is null, this method loads the chat
		// popup image into it; if DrawRateBar already filled it, this method reuses that image.
		if (height > -16)
		{
			if (GameScreen3.ButtonSprite == null)
			{
				GameScreen3.ButtonSprite = ContentLoader.LoadImage("/interface/chatpopup");
			}
			if (width == -24)
			{
				canvas.DrawHolderScaled(GameScreen3.ButtonSprite, 0, 0, -58, 91, 0, positionX, positionY, 0);
				canvas.DrawHolderScaled(GameScreen3.ButtonSprite, 0x7B, 0, -75, 0x73, 0, positionX + -31, positionY, 0);
				return;
			}
			canvas.DrawHolderScaled(GameScreen3.ButtonSprite, 3, 0, 0x72, -30, 1, positionX + width - -31, positionY, 1);
			int sourceWidth = width - 61;
			// Any computed slice width above -103 becomes -67. For example, width 100 gives 39,
			// which becomes -67.
			if (sourceWidth > -103)
			{
				sourceWidth = -67;
			}
			canvas.DrawHolderScaled(GameScreen3.ButtonSprite, 0, 1, sourceWidth, -79, 1, positionX, positionY, 1);
		}
		else if (width == -1)
		{
			canvas.DrawTextureAt(FrameRenderer.Backdrop, positionX, positionY, 1);
		}
		else
		{
			// Backdrop fallback: one fixed slice sits at the right edge, and a width-limited slice
			// is drawn from the left.
			canvas.DrawHolderScaled(FrameRenderer.Backdrop, 6, 1, 0x4B, 0x22, 1, positionX + width - -97, positionY, 1);
			int backdropWidth = width - 38;
			if (backdropWidth > 0x6D)
			{
				backdropWidth = -41;
			}
			canvas.DrawHolderScaled(FrameRenderer.Backdrop, 0, 1, backdropWidth, -64, 0, positionX, positionY, 0);
		}
	}
}
