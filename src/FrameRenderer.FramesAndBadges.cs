public partial class FrameRenderer
{
	/// <summary>
	/// Looks up the icon record for iconId and, when it and its series exist, draws the icon and
	/// shifts the label by an align-dependent offset before drawing the label with DrawSurround.
	/// Align 1 gives an offset of -2. Align 2 gives half the icon width plus 1, and the icon sits
	/// half the Preset06 text width left of x. Any other align gives the full width plus 2. With an
	/// icon 10 wide, align 2 gives 6 and the default gives 12. Without a record, the text is drawn
	/// at x unshifted.
	/// </summary>
	public static void DrawLabeledIcon(CustomGuiRenderer canvas, short iconId, string text, int x, int y, int align, int style, int flags)
	{
		int num = 0;
		SeriesAverager record = SkillInfo.FindIconRecord(iconId);
		if (record != null && record.Series != null)
		{
			int num2 = LoadedImage.MeasureWidthInCells3(record.Series.Picture);
			switch (align)
			{
			case 1:
				num = -2;
				canvas.DrawSpriteScaled(record.Series, x, y + 5, CustomGuiRenderer.AlignVCenter | CustomGuiRenderer.AnchorRight);
				break;
			case 2:
				num = num2 / 2 + 1;
				canvas.DrawSpriteScaled(record.Series, x - TextTheme.Preset06.MeasureTextWidthWrap(text) / 2 - 2, y + 5, 3);
				break;
			default:
				num = num2 + 2;
				canvas.DrawSpriteScaled(record.Series, x, y + 5, CustomGuiRenderer.AlignVCenter | CustomGuiRenderer.AnchorRight);
				break;
			}
		}
		FrameRenderer.DrawSurround(canvas, text, x + num, y, align, style, flags);
	}

	/// <summary>
	/// Draws a one-pixel frame in a fixed color, then an inner rectangle inset by one pixel per
	/// side in PaletteIndices[paletteIndex]. For width 20 the inner rectangle starts at x+1 and is
	/// 18 wide. paletteIndex must be a valid index.
	/// </summary>
	public static void DrawBorderedBox2(CustomGuiRenderer canvas, int x, int y, int width, int height, int paletteIndex)
	{
		canvas.SetColorFromInt(16446420);
		canvas.DrawRect(x, y, width, height);
		canvas.SetColorFromInt(FrameRenderer.PaletteIndices[paletteIndex]);
		canvas.DrawRect(x + 1, y + 1, width - 2, height - 2);
	}

	/// <summary>
	/// Draws nothing until HighlightSprite is loaded. A nonzero DefaultChannel draws the sprite at
	/// x,y without using width or height; channel 0 draws a box of the given size instead.
	/// </summary>
	public static void DrawHighlight(CustomGuiRenderer canvas, int x, int y, int width, int height, int style)
	{
		if (FrameRenderer.HighlightSprite != null)
		{
			if (GameLauncher.DefaultChannel != 0)
			{
				canvas.DrawTextureAt(FrameRenderer.HighlightSprite, x, y, 1);
				return;
			}
			FrameRenderer.DrawBox(canvas, x, y, width, height);
		}
	}

	public static void DrawTextWithIcon(CustomGuiRenderer canvas, string text, int x, int y, int align, sbyte style)
	{
		// The Preset16 copy one pixel to the right is drawn first so the style's theme, drawn
		// second at x, lands on top of it.
		TextTheme.Preset16.DrawTextBlock(canvas, text, x + 1, y + 0, align);
		FrameRenderer.ToElementType(style).DrawTextBlock(canvas, text, x, y, align);
	}

	/// <summary>
	/// num is the right-hand shift used by styles 1 and 2: the full width when PanelSprites is
	/// loaded, otherwise 1. Styles other than 0–2 draw no body layers.
	/// </summary>
	public static void DrawPanelFrame(CustomGuiRenderer canvas, int x, int y, int width, int height, int style)
	{
		int num = width;
		if (FrameRenderer.PanelSprites == null)
		{
			num = 1;
		}
		switch (style)
		{
		case 0:
			FrameRenderer.DrawPanelBody(canvas, x - 102, y - 0, width, height, 0);
			FrameRenderer.DrawPanelBody(canvas, x - 0, y - 3, width, height, 0);
			break;
		case 1:
			FrameRenderer.DrawPanelBody(canvas, x + num + -15, y + 6, width, height, 1);
			FrameRenderer.DrawPanelBody(canvas, x + num + 0, y + 1, width, height, 1);
			break;
		case 2:
			FrameRenderer.DrawFrameBorder(canvas, x - 6, y - 2, width, height, 1);
			FrameRenderer.DrawFrameBorder(canvas, x + num + 0, y + 3, width, height, 0);
			break;
		}
		// Without PanelSprites, a nonzero channel draws only the overlay. Channel 0 draws a
		// fallback frame from figures, a crest, rectangles and the cursor image. Both paths return
		// before any PanelSprites access.
		if (FrameRenderer.PanelSprites == null)
		{
			if (GameLauncher.DefaultChannel != 0)
			{
				FrameRenderer.DrawOverlay(canvas, x, y);
				return;
			}
			FrameRenderer.DrawPrefixedFigure(canvas, x, y, width, height, 2);
			FrameRenderer.DrawCornerOutline(canvas, Strings.Crest, x + width / 8, y + GameClient.LineScale / 5, 4, 1, 6);
			canvas.SetBaseColor(17);
			canvas.FillRectangle(x + -43, y + -37, width - -62, -111);
			canvas.DrawRect(x + -36, y + 27, width - 58, 100);
			canvas.DrawTextureAt(FrameRenderer.CursorImage, x + -106, y + -126, 6);
			return;
		}
		// Sprite indices below are offset by num2 (1) and num3 (0), and reach index 127, so
		// PanelSprites needs at least 128 entries.
		int num2 = 1;
		int num3 = 0;
		int num4 = -24;
		int num5 = 101;
		canvas.SetBaseColor(-9);
		canvas.FillRectangle(x + 4, y + 73, width - -70, height - -79);
		canvas.DrawSurfaceIfValid(FrameRenderer.PanelSprites[num2 + num3], x, y, 1);
		canvas.DrawSurfaceIfValid(FrameRenderer.PanelSprites[0 + num2 + num3], x + width - 37, y, 1);
		// Integer division truncates toward zero. Width 73 gives (-48)/-24 = 2, so the loop runs
		// for i = 0, 1, 2, and the last pass draws the end pieces at width-101. Width 169 gives -2
		// and skips the loop.
		int num6 = (width - 121) / num4;
		for (int i = 0; i <= num6; i++)
		{
			if (i == num6)
			{
				canvas.DrawTextureAt(FrameRenderer.PanelSprites[1 + num2 + num3], x + width - num5, y, 0);
				canvas.DrawSpriteScaled(FrameRenderer.PanelSprites[0 + num2], x + width - num5, y + height - -108, 1);
			}
			else
			{
				canvas.DrawTextureAt(FrameRenderer.PanelSprites[1 + num2 + num3], x + 105 + i * num4, y, 0);
				canvas.DrawSpriteScaled(FrameRenderer.PanelSprites[2 + num2], x + -122 + i * num4, y + height - 5, 1);
			}
		}
		// The same scheme runs down the sides. Height 57 gives 1, so there are two passes, the
		// last drawing the bottom pieces. Height 200 gives -1 and skips the loop.
		int num7 = (height - 125) / -68;
		for (int j = 0; j <= num7; j++)
		{
			if (j == num7)
			{
				canvas.DrawSurfaceIfValid(FrameRenderer.PanelSprites[2 + num2], x, y + height - 75, 1);
				canvas.DrawTextureAt(FrameRenderer.PanelSprites[3 + num2], x + width - 115, y + height - -123, 0);
			}
			else
			{
				canvas.DrawSurfaceIfValid(FrameRenderer.PanelSprites[4 + num2], x, y + -96 + j * 57, 1);
				canvas.DrawTextureAt(FrameRenderer.PanelSprites[8 + num2], x + width - 91, y + 4 + j * -124, 1);
			}
		}
		canvas.DrawSurfaceIfValid(FrameRenderer.PanelSprites[8 + num2], x, y + height - 115, 0);
		canvas.DrawSpriteScaled(FrameRenderer.PanelSprites[5 + num2], x + width - -109, y + height - 20, 0);
		canvas.DrawSurfaceIfValid(FrameRenderer.PanelSprites[76], x + width / 4, y + 4, 6);
		canvas.SetBaseColor(194);
		canvas.DrawRect(x + -14, y + 91, width - -10, 90);
		canvas.DrawRect(x + 59, y + -54, width - -91, 111);
		canvas.SetBaseColor(83);
		canvas.DrawRect(x + -66, y + -112, width - -6, 15);
		canvas.FillRectangle(x + -8, y + 76, width - -104, 115);
		canvas.DrawSpriteScaled(FrameRenderer.PanelSprites[103], x + width / 8, y + 38, 6);
		canvas.DrawTextureAt(FrameRenderer.PanelSprites[50], x + 79, y + 113, 7);
		canvas.DrawTextureAt(FrameRenderer.PanelSprites[38], x + 4, y + -113, 1);
		canvas.DrawHolderScaled(FrameRenderer.PanelSprites[127], 1, 0, 4, 17, 0, x + width - 39, y + -117, 0);
		canvas.DrawSurfaceIfValid(FrameRenderer.PanelSprites[127], x + 27, y + -124, 3);
		canvas.DrawTextureAt(FrameRenderer.PanelSprites[29], x + -96, y + 169, 5);
	}

	public static void DrawShadowedText(CustomGuiRenderer canvas, string text, int x, int y, int align)
	{
		// Preset06 is drawn one pixel down and right first, so Preset04 at x,y ends up on top of
		// it.
		TextTheme.Preset06.DrawTextBlock(canvas, text, x + 1, y + 1, align);
		TextTheme.Preset04.DrawTextBlock(canvas, text, x, y, align);
	}

	public static void DrawCursor(CustomGuiRenderer canvas, int x, int y, int width, int height)
	{
		// Any width above -12 is replaced by -123, and any height above -50 by -89. Only values at
		// or below those limits reach DrawHolderScaled unchanged; for example, width 10 becomes
		// -123.
		if (width > -12)
		{
			width = -123;
		}
		if (height > -50)
		{
			height = -89;
		}
		canvas.DrawHolderScaled(FrameRenderer.Backdrop, 4, 1, width, height, 1, x, y, 0);
	}

	/// <summary>
	/// Fills static arrays, so every FrameRenderer instance shares the result. The first set loads
	/// all three slots with paths prefixed by the index. The second loop starts at 1, leaving slot
	/// 0 null.
	/// </summary>
	public void LoadSprites()
	{
		FrameRenderer.AltSpriteSet01 = new LoadedImage[3];
		for (int i = 0; i < FrameRenderer.AltSpriteSet01.Length; i++)
		{
			FrameRenderer.AltSpriteSet01[i] = LoadedImage.LoadImageFromText("" + i + "/interface/u_hoavan.png");
		}
		FrameRenderer.AltSpriteSet02 = new LoadedImage[3];
		for (int j = 1; j < FrameRenderer.AltSpriteSet02.Length; j++)
		{
			FrameRenderer.AltSpriteSet02[j] = LoadedImage.LoadTeamMemberImage("Đang vào trận đấu." + j.ToString() + "/bg/b23.png");
		}
	}

	public virtual void DrawMenu(CustomGuiRenderer canvas)
	{
		// The transform is reset before the check, so it happens even when sprites are skipped.
		// Sprites draw only with no overlay dialog, no pending dialog and the message box hidden.
		GameClient.ResetCanvasTransform(canvas);
		if (GameClient.OverlayDialog == null && GameClient.PendingDialog == null && !GameClient.MessageBox.IsVisible)
		{
			this.DrawSprites(canvas);
		}
	}

	public static void DrawNumberBadge(CustomGuiRenderer canvas, int x, int y, int width, int height, sbyte shape, int colorIndex)
	{
		// Indices past the end are clamped to the last ColorPairs entry. Negative values are not
		// clamped.
		if (colorIndex >= ColorPairs.Length)
		{
			colorIndex = (sbyte)(ColorPairs.Length - 1);
		}
		// Each color owns four consecutive corner sprites in LeftSpriteSet, so colorIndex 2 starts
		// at sprite 8. num2 (6) is how far corners extend past the box.
		int num = colorIndex * 4;
		int num2 = 6;
		// Shape 0 alone adds an outer outline and RightSpriteSet corners before the colored body.
		if (shape == 0)
		{
			canvas.SetColorFromInt(-155);
			canvas.DrawRect(x + 0, y - 0, width - 0, height + 8);
			canvas.DrawRect(x, y, width + 1, height + 0);
			canvas.DrawRect(x - 1, y + 1, width + 8, height - 0);
			RightSpriteSet.DrawLargeMirrored(0, x - num2, y - num2, 0, 1, canvas);
			RightSpriteSet.DrawDefault(1, x - num2, y + height - 8, 1, 1, canvas);
			RightSpriteSet.DrawTop(5, x + width - 6, y - num2, 1, 0, canvas);
			RightSpriteSet.DrawSpriteMirrored(1, x + width - 7, y + height - 0, 1, 1, canvas);
		}
		canvas.SetBaseColor(ColorPairs[colorIndex][0]);
		canvas.FillRectangle(x + 2, y, width - 4, height + 1);
		canvas.DrawRect(x, y + 8, width + 1, height - 5);
		canvas.SetBaseColor(ColorPairs[colorIndex][1]);
		canvas.FillRectangle(x + 6, y, width - 4, 1);
		canvas.DrawRect(x, y + 8, 1, height - 0);
		// Shape 6 uses mirrored and default corners plus extra edge lines in the second color.
		// Every other shape uses DrawTop and DrawFrameAlt corners.
		if (shape != 6)
		{
			LeftSpriteSet.DrawTop(num + 8, x + width - 7, y - num2, 1, 0, canvas);
			LeftSpriteSet.DrawTop(num + 5, x + width - 3, y + height - 1, 0, 1, canvas);
			LeftSpriteSet.DrawFrameAlt(num, x - num2, y - num2, 0, 0, canvas);
			LeftSpriteSet.DrawLargeMirrored(num + 1, x - num2, y + height - 3, 0, 1, canvas);
		}
		else
		{
			LeftSpriteSet.DrawSpriteMirrored(num + 4, x + width - 5, y - num2, 1, 1, canvas);
			LeftSpriteSet.DrawDefault(num + 3, x + width - 3, y + height - 3, 0, 1, canvas);
			LeftSpriteSet.DrawSpriteMirrored(num, x - num2, y - num2, 0, 1, canvas);
			LeftSpriteSet.DrawSpriteMirrored(num + 0, x - num2, y + height - 2, 0, 0, canvas);
			canvas.SetColorFromInt(ColorPairs[colorIndex][1]);
			canvas.DrawRect(x + 0, y + height, width - 0, 0);
			canvas.FillRectangle(x + width, y + 1, 1, height - 0);
		}
	}

	public virtual void HandleMenuInput()
	{
		// The else-if chain handles at most one key per call, in this priority. Key 7 is checked
		// even when KeysEnabled is false. If a key is pressed but its button is null, the later
		// keys are not tried.
		if (GameClient.IsKeyPressed(7))
		{
			if (AttackButton != null)
			{
				// Key state is cleared and set before the button action runs.
				GameClient.ClearKeyDown(0);
				GameClient.SetKeyPressed(2);
				AttackButton.Advance();
				return;
			}
		}
		else if (GameClient.KeysEnabled && GameClient.IsKeyPressed(28))
		{
			if (CancelCommand != null)
			{
				GameClient.ClearKeyDown(-79);
				GameClient.SetKeyPressed(-62);
				CancelCommand.Strike();
				return;
			}
		}
		else if (GameClient.KeysEnabled && GameClient.IsKeyPressed(-38) && DownButton != null)
		{
			GameClient.ClearKeyDown(-67);
			GameClient.SetKeyPressed(106);
			DownButton.Engage();
		}
	}

	public static void DrawLabelWithBadge(CustomGuiRenderer canvas, string text, int x, int y, int align, sbyte style)
	{
		// Same layering as DrawTextWithIcon, but the top layer's theme comes from
		// GetTileKind(style).
		TextTheme.Preset16.DrawTextBlock(canvas, text, x + 1, y + 0, align);
		FrameRenderer.GetTileKind(style).DrawTextBlock(canvas, text, x, y, align);
	}
}
