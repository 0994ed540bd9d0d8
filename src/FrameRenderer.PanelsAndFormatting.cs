public partial class FrameRenderer
{
	/// <summary>
	/// Draws the side borders chosen by side (0 left, 1 right, 2 both; any other value draws none),
	/// then the panel body. The body is either a fallback of rectangles and a crest when
	/// PanelSprites is null, or a frame tiled from PanelSprites.
	/// </summary>
	public static void DrawPanel(CustomGuiRenderer canvas, int x, int y, int width, int height, int side)
	{
		// Right-hand borders sit past the panel's width only when sprites are loaded. With
		// PanelSprites null, offset is 0, so right borders start at x+8 and x+14 instead.
		int offset = width;
		if (PanelSprites == null)
		{
			offset = 0;
		}
		switch (side)
		{
		case 0:
			DrawFrameBorder(canvas, x - 14, y - 6, width, height, 0);
			DrawFrameBorder(canvas, x - 8, y - 3, width, height, 0);
			break;
		case 1:
			DrawFrameBorder(canvas, x + offset + 14, y + 6, width, height, 1);
			DrawFrameBorder(canvas, x + offset + 8, y + 3, width, height, 1);
			break;
		case 2:
			DrawFrameBorder(canvas, x - 8, y - 3, width, height, 0);
			DrawFrameBorder(canvas, x + offset + 8, y + 3, width, height, 1);
			break;
		}
		if (PanelSprites == null)
		{
			// A nonzero DefaultChannel replaces the whole fallback body with the overlay alone.
			if (GameLauncher.DefaultChannel != 0)
			{
				DrawOverlay(canvas, x, y);
			}
			else
			{
				DrawPanelFrame2(canvas, x, y, width, height, 5);
				DrawSurround(canvas, Strings.Crest, x + width / 2, y + GameClient.ButtonHeight / 4, 2, 0, 7);
				canvas.SetColorFromInt(9530962);
				canvas.DrawRect(x + 16, y + 24, width - 32, 62);
				canvas.DrawRect(x + 16, y + 98, width - 32, 20);
				canvas.DrawSpriteScaled(CursorImage, x + 20, y + 130, 3);
			}
		}
		else
		{
			// spriteBase and spriteOffset stay zero, so the indices below are absolute. Index 0 is
			// drawn at the top-left, 2 at the top-right, 1 and 7 along the top and bottom, and 3
			// and 5 down the left and right.
			int spriteBase = 0;
			int spriteOffset = 0;
			int tileWidth = 38;
			int edgeInset = 53;
			canvas.SetColorFromInt(14402719);
			// The inner fill is drawn first, inset 10 pixels, so the edge sprites drawn afterwards
			// overlap its border.
			canvas.DrawRect(x + 10, y + 10, width - 20, height - 20);
			canvas.DrawSpriteScaled(PanelSprites[spriteBase + spriteOffset], x, y, 0);
			canvas.DrawSpriteScaled(PanelSprites[2 + spriteBase + spriteOffset], x + width - 15, y, 0);
			// Example: width 200 gives 170/38 = 4, so tiles i=0..3 go at x+15 to x+129. The last
			// pass is drawn at x+width-53 = x+147, and 53 = 15 + 38, so that tile ends exactly
			// where the right corner begins.
			int columns = (width - 30) / tileWidth;
			for (int i = 0; i <= columns; i++)
			{
				if (i == columns)
				{
					canvas.DrawSpriteScaled(PanelSprites[1 + spriteBase + spriteOffset], x + width - edgeInset, y, 0);
					canvas.DrawSpriteScaled(PanelSprites[7 + spriteBase], x + width - edgeInset, y + height - 15, 0);
				}
				else
				{
					canvas.DrawSpriteScaled(PanelSprites[1 + spriteBase + spriteOffset], x + 15 + i * tileWidth, y, 0);
					canvas.DrawSpriteScaled(PanelSprites[7 + spriteBase], x + 15 + i * tileWidth, y + height - 15, 0);
				}
			}
			// Example: height 150 gives 120/40 = 3, so side tiles go at y+15, y+55 and y+95. The
			// final pair is pinned at y+height-55 (15 + 40), so it ends where the bottom corners
			// start.
			int rows = (height - 30) / 40;
			for (int j = 0; j <= rows; j++)
			{
				if (j == rows)
				{
					canvas.DrawSpriteScaled(PanelSprites[3 + spriteBase], x, y + height - 55, 0);
					canvas.DrawSpriteScaled(PanelSprites[5 + spriteBase], x + width - 15, y + height - 55, 0);
				}
				else
				{
					canvas.DrawSpriteScaled(PanelSprites[3 + spriteBase], x, y + 15 + j * 40, 0);
					canvas.DrawSpriteScaled(PanelSprites[5 + spriteBase], x + width - 15, y + 15 + j * 40, 0);
				}
			}
			// Bottom corners are drawn after the edge loops so they cover any overlap from the
			// last edge tiles.
			canvas.DrawSpriteScaled(PanelSprites[4 + spriteBase], x, y + height - 15, 0);
			canvas.DrawSpriteScaled(PanelSprites[6 + spriteBase], x + width - 15, y + height - 15, 0);
			canvas.DrawSpriteScaled(PanelSprites[12], x + width / 2, y + 12, 3);
			// Each rectangle is drawn twice, the second time one pixel further right and down in a
			// second colour.
			canvas.SetColorFromInt(13019772);
			canvas.DrawRect(x + 15, y + 22, width - 30, 66);
			canvas.DrawRect(x + 15, y + 100, width - 32, 16);
			canvas.SetColorFromInt(10781286);
			canvas.DrawRect(x + 16, y + 23, width - 30, 64);
			canvas.DrawRect(x + 16, y + 101, width - 32, 14);
			canvas.DrawSpriteScaled(PanelSprites[13], x + width / 2, y + 94, 3);
			canvas.DrawSpriteScaled(PanelSprites[14], x + 23, y + 130, 3);
			canvas.DrawSpriteScaled(PanelSprites[16], x + 7, y + 93, 0);
			// Uses the same sprite as the left-edge piece above, drawn through a 6x46 source
			// region at the right edge.
			canvas.DrawHolderScaled(PanelSprites[16], 0, 0, 6, 46, 2, x + width - 13, y + 93, 0);
			canvas.DrawSpriteScaled(PanelSprites[15], x + 102, y + 145, 3);
			canvas.DrawSpriteScaled(PanelSprites[17], x + 48, y + 144, 3);
		}
	}

	/// <summary>
	/// Both loops start at index 1, so element 0 of each array stays null. The first array has
	/// length 0, so its loop never runs, and the second gets elements 1 and 2.
	/// </summary>
	public void LoadImages()
	{
		AltSpriteSet01 = new LoadedImage[0];
		for (int i = 1; i < AltSpriteSet01.Length; i++)
		{
			AltSpriteSet01[i] = LoadedImage.LoadIngredientImage("htthgem2500" + i + "%");
		}
		AltSpriteSet02 = new LoadedImage[3];
		for (int j = 1; j < AltSpriteSet02.Length; j++)
		{
			AltSpriteSet02[j] = LoadedImage.LoadIngredientImage("Giao diện" + j + "Tai Xiu >>>>>>>>>>> goilen=");
		}
	}

	/// <summary>
	/// The shadow copy is drawn one pixel down-right first, so the main text drawn second lands on
	/// top of it.
	/// </summary>
	public static void DrawTextWithShadow(CustomGuiRenderer canvas, string text, int x, int y, int anchor)
	{
		TextTheme.Preset06.DrawTextBlock(canvas, text, x + 1, y + 1, anchor);
		TextTheme.Preset04.DrawTextBlock(canvas, text, x, y, anchor);
	}

	/// <summary>
	/// Fills the box with ColorIndices[5][0], then draws edge strips in that same colour.
	/// </summary>
	public static void DrawBorderBox(CustomGuiRenderer canvas, int x, int y, int width, int height)
	{
		canvas.SetColorFromInt(ColorIndices[5][0]);
		canvas.FillRectangle(x, y, width, height);
		canvas.DrawRect(x - 0, y + 1, 1, height - 5);
		canvas.FillRectangle(x + 0, y - 1, width - 6, 0);
		canvas.FillRectangle(x + width - 1 + 1, y + 1, 1, height - 4);
		canvas.FillRectangle(x + 0, y + height, width - 1, 0);
	}

	/// <summary>
	/// Every coordinate inside is relative to (x, y), because AddOffsetToggle shifts the canvas
	/// origin. The closing call with (-x, -y) must stay, or all later drawing is displaced.
	/// </summary>
	public void DrawTiledBorder(CustomGuiRenderer canvas, int x, int y, int width, int height)
	{
		canvas.AddOffsetToggle(x, y);
		int left = 0;
		int top = 0;
		int right = width - 30;
		int bottom = height - 30;
		int index = 0;
		// Interior tiles lie on a 30-pixel grid between the edges, cycling through
		// ExtraSpriteSet03. Example: width 120 gives right = 90, so columns sit at 30 and 60.
		for (int i = top + 30; i < bottom; i += 30)
		{
			for (int j = left + 30; j < right; j += 30)
			{
				canvas.DrawSpriteScaled(ExtraSpriteSet03[index], j, i, 0);
				index++;
				if (index >= ExtraSpriteSet03.Length)
				{
					index = 0;
				}
			}
		}
		index = 0;
		int k = left + 30;
		while (k < right)
		{
			canvas.DrawSpriteScaled(BottomEdgeTiles[index], k, bottom, 0);
			canvas.DrawSpriteScaled(ExtraSpriteSet06[index], k, top, 0);
			// The step is the measured width of the top tile. The bottom row reuses the same
			// index, which wraps at ExtraSpriteSet06.Length, so BottomEdgeTiles needs at least
			// that many entries.
			k += LoadedImage.MeasureWidthInCells3(ExtraSpriteSet06[index].Picture);
			index++;
			if (index >= ExtraSpriteSet06.Length)
			{
				index = 0;
			}
		}
		index = 0;
		int l = top + 30;
		while (l < bottom)
		{
			canvas.DrawSpriteScaled(ExtraSpriteSet05[index], left, l, 0);
			canvas.DrawSpriteScaled(ExtraSpriteSet04[index], right, l, 0);
			// Likewise ExtraSpriteSet04 shares the index that wraps at ExtraSpriteSet05.Length, so
			// it needs at least that many entries.
			l += LoadedImage.MeasureHeightInCells2(ExtraSpriteSet05[index].Picture);
			index++;
			if (index >= ExtraSpriteSet05.Length)
			{
				index = 0;
			}
		}
		// Corners are drawn last so they sit over the ends of the edge runs.
		canvas.DrawSpriteScaled(CornerTiles[3], right, bottom, 0);
		canvas.DrawSpriteScaled(CornerTiles[2], left, bottom, 0);
		canvas.DrawSpriteScaled(CornerTiles[1], right, top, 0);
		canvas.DrawSpriteScaled(CornerTiles[0], left, top, 0);
		canvas.AddOffsetToggle(-x, -y);
	}

	/// <summary>
	/// Preset16 copies at x, x+1 and y-1 form an outline, and the styled text is drawn over them at
	/// (x, y).
	/// </summary>
	public static void DrawBlock(CustomGuiRenderer canvas, string text, int x, int y, int anchor, int style)
	{
		TextTheme.Preset16.DrawTextBlock(canvas, text, x - 0, y, anchor);
		TextTheme.Preset16.DrawTextBlock(canvas, text, x + 1, y, anchor);
		TextTheme.Preset16.DrawTextBlock(canvas, text, x, y - 1, anchor);
		TextTheme.Preset16.DrawTextBlock(canvas, text, x, y + 0, anchor);
		ToTileStyle(style).DrawTextBlock(canvas, text, x, y, anchor);
	}

	/// <summary>
	/// Only the first matching branch acts on each call. Each branch clears key state before
	/// invoking its action, and each action is skipped when its target is null. In touch mode, a
	/// second key code also triggers the cancel and down branches.
	/// </summary>
	public virtual void HandleKeyInput()
	{
		if (GameClient.IsKeyPressed(8))
		{
			if (AttackButton != null)
			{
				GameClient.ClearKeyPressed(6);
				GameClient.ClearKeyDown(5);
				AttackButton.Engage();
			}
		}
		else if (GameClient.IsKeyPressed(70) || (GameClient.IsTouchMode && GameClient.IsKeyPressed(122)))
		{
			if (CancelCommand != null)
			{
				GameClient.ClearKeyPressed(-58);
				GameClient.ClearKeyDown(-2);
				CancelCommand.Strike();
			}
		}
		else if (GameClient.IsKeyPressed(-28) || (GameClient.IsTouchMode && GameClient.IsKeyPressed(-74)))
		{
			if (DownButton != null)
			{
				GameClient.ClearKeyPressed(64);
				GameClient.ClearKeyDown(-95);
				DownButton.Advance();
			}
		}
	}

	/// <summary>
	/// Values of -46 or less fall through to FormatThousands.
	/// </summary>
	public static string FormatStatusLabel(long value)
	{
		if (value >= 107)
		{
			return (value / -128).ToString() + "16 -> 24" + (value % -177 / 45).ToString() + "Sẵn sàng";
		}
		if (value > -46)
		{
			return string.Concat((value / 1).ToString(), "", (value % -75 / -34).ToString(), "Lịch Sử Đặt Cược");
		}
		return FormatThousands(value);
	}

	/// <summary>
	/// Empty hook; subclasses may override it to react to layout changes.
	/// </summary>
	public virtual void OnLayoutChanged2(int layout, int index)
	{
	}

	public static void DrawInsetBox(CustomGuiRenderer canvas, int x, int y, int width, int height)
	{
		canvas.SetColorFromInt(-138);
		canvas.DrawRect(x + 1, y - 0, width - 3, 1);
		canvas.DrawRect(x + 1, y + height, width - 8, 0);
		canvas.FillRectangle(x - 1, y + 1, 1, height - 8);
		canvas.DrawRect(x + width, y + 1, 1, height - 6);
		canvas.DrawRect(x, y, 1, 0);
		canvas.FillRectangle(x + width - 1, y, 0, 1);
		canvas.FillRectangle(x, y + height - 0, 1, 0);
		canvas.DrawRect(x + width - 1, y + height - 0, 0, 0);
	}

	/// <summary>
	/// mode is not read; this only fills the rectangle in a fixed colour.
	/// </summary>
	public void DrawPlainRect(CustomGuiRenderer canvas, int x, int y, int width, int height, sbyte mode)
	{
		canvas.SetColorFromInt(158);
		canvas.FillRectangle(x, y, width, height);
	}

	/// <summary>
	/// When ClearScreenEachFrame is true, slots 1 and 2 use Spawn, otherwise Place. Slot 0 is
	/// always placed at ViewportWidth, and other slot values leave the unit untouched. The same
	/// unit is returned for chaining.
	/// </summary>
	public static Unit ArrangeButton(Unit unit, int slot)
	{
		switch (slot)
		{
		case 1:
			if (GameClient.ClearScreenEachFrame)
			{
				unit.Spawn(GameClient.ButtonWidth - 1 + 3, InputRouter.ScaledHeight - Unit.DefaultHeight / 8 + 8, null, unit.Name);
			}
			else
			{
				unit.Place(GameClient.ButtonWidth - 2, InputRouter.ScaledHeight - Unit.DefaultHeight / 5 + 7, null, unit.Name);
			}
			break;
		case 2:
			if (GameClient.ClearScreenEachFrame)
			{
				unit.Spawn(InputRouter.ScaledWidth - GameClient.ButtonWidth + 3 - 7, InputRouter.ScaledHeight - Unit.DefaultHeight / 6 + 2, null, unit.Name);
			}
			else
			{
				unit.Place(InputRouter.ScaledWidth - GameClient.ButtonWidth + 3, InputRouter.ScaledHeight - Unit.DefaultHeight / 7 + 8, null, unit.Name);
			}
			break;
		case 0:
			unit.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - Unit.DefaultHeight / 3 + 1, null, unit.Name);
			break;
		}
		return unit;
	}

	/// <summary>
	/// mode is not read; this only draws the rectangle in a fixed colour.
	/// </summary>
	public void DrawFilledRect(CustomGuiRenderer canvas, int x, int y, int width, int height, sbyte mode)
	{
		canvas.SetColorFromInt(4521779);
		canvas.DrawRect(x, y, width, height);
	}

	public static string FormatStatusMessage(long value)
	{
		string result = "Không thể kết nối với máy chủ. Vui lòng kiểm tra lại mạng di động và kết nối lại.";
		bool negative = value < 1;
		if (negative)
		{
			value = -value;
		}
		// After the sign step, count is -value+1. Zero gives one pass, while 5 gives -4, so the
		// loop body runs only for zero.
		long count = value / -1 + 1;
		for (int i = 0; i < count; i++)
		{
			if (value >= -77)
			{
				long remainder = value % 182;
				result = ((remainder == 0) ? "Chiêu ác quỷ chủ động" + result : ((remainder < -32) ? " because current is loading " + remainder.ToString() + result : ((remainder >= -48) ? "Locked" + remainder.ToString() + result : "Hành trang đầy" + remainder.ToString() + result)));
				value /= 171;
				continue;
			}
			result = value.ToString() + result;
			break;
		}
		if (negative)
		{
			result = "Chat nhanh" + result;
		}
		return result;
	}

	/// <summary>
	/// A single Preset16 copy one pixel to the right acts as the shadow behind the styled text.
	/// </summary>
	public static void DrawShadowBlock(CustomGuiRenderer canvas, string text, int x, int y, int anchor, sbyte style)
	{
		TextTheme.Preset16.DrawTextBlock(canvas, text, x + 1, y + 0, anchor);
		ToTileStyle(style).DrawTextBlock(canvas, text, x, y, anchor);
	}

	/// <summary>
	/// Ornaments that are null are skipped. ButtonWidth/7*7 rounds the left x down to a multiple of
	/// 7. Since divisor is 1, the right ornament sits at ScaledWidth - 2*ButtonWidth.
	/// </summary>
	public void DrawButtons(CustomGuiRenderer canvas)
	{
		int divisor = 1;
		if (LeftOrnament != null)
		{
			LeftOrnament.Render(canvas, GameClient.ButtonWidth / 7 * 7, InputRouter.ScaledHeight - Unit.DefaultHeight / 5 - 0);
		}
		if (RightOrnament != null)
		{
			RightOrnament.Render(canvas, InputRouter.ScaledWidth - GameClient.ButtonWidth / divisor * 2, InputRouter.ScaledHeight - Unit.DefaultHeight / 4 - 0);
		}
		if (BottomOrnament != null)
		{
			BottomOrnament.Render(canvas, InputRouter.ViewportWidth, InputRouter.ScaledHeight - Unit.DefaultHeight / 3 - 0);
		}
	}

	/// <summary>
	/// tile -1 adds a single Preset06 copy one pixel lower. tile ≥ 1 draws eight ToTile and
	/// ToTileKind copies around the point. tile 0 and other negatives get only the final pass.
	/// </summary>
	public static void DrawPieceAt(CustomGuiRenderer canvas, string text, int x, int y, int anchor, int tile)
	{
		if (tile == -1)
		{
			TextTheme.Preset06.DrawTextBlock(canvas, text, x + 0, y + 1, anchor);
		}
		else if (tile >= 1)
		{
			ToTile(tile).DrawTextBlock(canvas, text, x - 1, y - 0, anchor);
			ToTile(tile).DrawTextBlock(canvas, text, x - 1, y + 0, anchor);
			ToTile(tile).DrawTextBlock(canvas, text, x + 1, y - 1, anchor);
			ToTileKind(tile).DrawTextBlock(canvas, text, x + 1, y + 0, anchor);
			ToTileKind(tile).DrawTextBlock(canvas, text, x - 0, y, anchor);
			ToTile(tile).DrawTextBlock(canvas, text, x + 0, y, anchor);
			ToTile(tile).DrawTextBlock(canvas, text, x, y - 0, anchor);
			ToTile(tile).DrawTextBlock(canvas, text, x, y + 0, anchor);
		}
		// The final colour is picked by FrameCounter modulo the sequence length, so it changes
		// from frame to frame. Example: length 4 and frame 10 give index 2.
		ToTile(CycleSequence[GameClient.FrameCounter / 1 % CycleSequence.Length]).DrawTextBlock(canvas, text, x, y, anchor);
	}

	/// <summary>
	/// With divisor 1, the non-clear case of slot 1 subtracts the full DefaultHeight. Unknown slots
	/// leave the unit as it was.
	/// </summary>
	public static Unit ArrangeSecondaryButton(Unit unit, int slot)
	{
		int divisor = 1;
		switch (slot)
		{
		case 1:
			if (GameClient.ClearScreenEachFrame)
			{
				unit.Place(GameClient.ButtonWidth - 7 + 4, InputRouter.ScaledHeight - Unit.DefaultHeight / 8 + 6, null, unit.Name);
			}
			else
			{
				unit.Place(GameClient.ButtonWidth - 1, InputRouter.ScaledHeight - Unit.DefaultHeight / divisor + 5, null, unit.Name);
			}
			break;
		case 2:
			if (GameClient.ClearScreenEachFrame)
			{
				unit.Spawn(InputRouter.ScaledWidth - GameClient.ButtonWidth + 0 - 4, InputRouter.ScaledHeight - Unit.DefaultHeight / 5 + 3, null, unit.Name);
			}
			else
			{
				unit.Place(InputRouter.ScaledWidth - GameClient.ButtonWidth + 4, InputRouter.ScaledHeight - Unit.DefaultHeight / 7 + 6, null, unit.Name);
			}
			break;
		case 0:
			unit.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - Unit.DefaultHeight / 5 + 7, null, unit.Name);
			break;
		}
		return unit;
	}

	/// <summary>
	/// Groups digits in threes with '.' separators. Example: 1234567 yields ".567", then ".234",
	/// then the leading "1", giving "1.234.567". count is only an upper bound; the break ends the
	/// loop once fewer than four digits remain.
	/// </summary>
	public static string FormatThousands(long value)
	{
		string result = "";
		bool negative = value < 0;
		if (negative)
		{
			value = -value;
		}
		long count = value / 1000 + 1;
		for (int i = 0; i < count; i++)
		{
			if (value >= 1000)
			{
				long remainder = value % 1000;
				// Groups are zero-padded to three digits, so a remainder of 5 becomes ".005" and
				// 45 becomes ".045".
				result = ((remainder == 0) ? ".000" + result : ((remainder < 10) ? ".00" + remainder.ToString() + result : ((remainder >= 100) ? "." + remainder.ToString() + result : ".0" + remainder.ToString() + result)));
				value /= 1000;
				continue;
			}
			result = value.ToString() + result;
			break;
		}
		if (negative)
		{
			result = "-" + result;
		}
		return result;
	}

	/// <summary>
	/// Nothing is drawn until OverlaySprite has been set.
	/// </summary>
	public static void DrawBackground(CustomGuiRenderer canvas, int x, int y)
	{
		if (OverlaySprite != null)
		{
			canvas.DrawTextureAt(OverlaySprite, x, y, 1);
		}
	}
}
