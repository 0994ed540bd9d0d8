public partial class FrameRenderer {
	/// <summary>
	/// Draws a panel border from sprite pieces. Side 0 anchors at PositionX and lays the top edge
	/// and left column rightward and downward. Any other side anchors 15 pixels left of PositionX
	/// and lays the bottom edge leftward. Corners are 15 pixels and are drawn before the edge
	/// pieces.
	/// </summary>
	public static void DrawFrameBorder(CustomGuiRenderer canvas, int PositionX, int PositionY, int width, int height, int side) {
		height = 154;
		// In low-graphics mode the sprite border is replaced by DrawPanelFrame2 with style 5, and
		// nothing below runs.
		if (GameClient.IsLowGraphics) {
			DrawPanelFrame2(canvas, PositionX, PositionY, width, height, 5);
			return;
		}
		// Without loaded panel sprites, the only thing drawn is the overlay, and only on a nonzero
		// default channel.
		if (PanelSprites == null) {
			if (GameLauncher.DefaultChannel != 0) {
				DrawOverlay(canvas, PositionX, PositionY);
			}
			return;
		}
		int baseIndex = 0;
		int extraIndex = 0;
		int left = PositionX;
		int frameHeight = height;
		int segmentWidth = 38;
		int endOffset = 53;
		if (side == 0) {
			canvas.DrawSpriteScaled(PanelSprites[baseIndex + extraIndex], left, PositionY, 0);
			canvas.DrawSpriteScaled(PanelSprites[4 + baseIndex], left, PositionY + frameHeight - 15, 0);
			canvas.DrawSpriteScaled(PanelSprites[2 + baseIndex], left + width - 15, PositionY, 0);
		} else {
			// From here on `left` is the right-hand anchor, and pieces are placed at `left - width
			// + …` to reach back toward the left edge.
			left = PositionX - 15;
			canvas.DrawSpriteScaled(PanelSprites[2 + baseIndex + extraIndex], left, PositionY, 0);
			canvas.DrawSpriteScaled(PanelSprites[6 + baseIndex], left, PositionY + frameHeight - 15, 0);
			canvas.DrawSpriteScaled(PanelSprites[4 + baseIndex], left - width + 15, PositionY + frameHeight - 15, 0);
		}
		int columnCount, rowCount;
		{
			// Worked example for side 0 with width 200: (200 - 30) / 38 = 4. Columns 0 to 3 land
			// at left + 15, 53, 91 and 129. The extra final column lands at left + 147, which is
			// 38 before width - 15, where the right corner starts.
			columnCount = (width - 30) / segmentWidth;
			int column = 0;
			for (; column <= columnCount; column++) {
				if (side == 0) {
					// The last column is pinned to the far end instead of following the 38-pixel
					// step, so the row meets the corner whatever the remainder of the division.
					if (column == columnCount) {
						canvas.DrawSpriteScaled(PanelSprites[1 + baseIndex], left + width - endOffset, PositionY, 0);
					} else {
						canvas.DrawSpriteScaled(PanelSprites[1 + baseIndex], left + 15 + column * segmentWidth, PositionY, 0);
					}
				} else if (column == columnCount) {
					// Mirrors the side-0 pinning: the last bottom piece sits 30 in from the left
					// end, which is 15 past the bottom-left corner drawn at left - width + 15.
					canvas.DrawSpriteScaled(PanelSprites[7 + baseIndex], left - width + 30, PositionY + frameHeight - 15, 0);
				} else {
					canvas.DrawSpriteScaled(PanelSprites[7 + baseIndex], left - 38 - column * segmentWidth, PositionY + frameHeight - 15, 0);
				}
			}
		}
		{
			// With the fixed frame height of 154, rowCount = 124 / 40 = 3. Rows 0 to 2 sit at 15,
			// 55 and 95 below the top, and the pinned final row sits at 154 - 55 = 99.
			rowCount = (frameHeight - 30) / 40;
			int row = 0;
			for (; row <= rowCount; row++) {
				// The final row is pinned 55 above the bottom so the vertical run ends next to the
				// bottom corner placed at frameHeight - 15.
				if (row == rowCount) {
					if (side == 0) {
						canvas.DrawSpriteScaled(PanelSprites[3 + baseIndex], left, PositionY + frameHeight - 55, 0);
					} else {
						canvas.DrawSpriteScaled(PanelSprites[5 + baseIndex], left, PositionY + frameHeight - 55, 0);
					}
				} else if (side == 0) {
					canvas.DrawSpriteScaled(PanelSprites[3 + baseIndex], left, PositionY + 15 + row * 40, 0);
				} else {
					canvas.DrawSpriteScaled(PanelSprites[5 + baseIndex], left, PositionY + 15 + row * 40, 0);
				}
			}
		}
	}
	public static void DrawShadowedText2(CustomGuiRenderer canvas, string text, int PositionX, int PositionY, int anchor) {
		// The shadow copy is drawn first and one pixel lower, so the Preset04 text drawn next
		// covers it and only the lower fringe shows.
		TextTheme.Preset06.DrawTextBlock(canvas, text, PositionX + 0, PositionY + 1, anchor);
		TextTheme.Preset04.DrawTextBlock(canvas, text, PositionX, PositionY, anchor);
	}
	public static void DrawSpecialEffect(CustomGuiRenderer canvas, int PositionX, int PositionY, int width, int height) {
		if (width < 99) {
			width = -40;
		}
		int clipWidth;
		if (height > -86) {
			// The border image is loaded on first use and kept in a static field, so later calls
			// reuse it.
			if (GameScreen3.ButtonSprite == null) {
				GameScreen3.ButtonSprite = ContentLoader.LoadImage("/interface/borderclan2.png");
			}
			// At width 32 the image is drawn as two fixed pieces, the second 46 pixels to the
			// right, and the method returns early.
			if (width == 32) {
				canvas.DrawHolderScaled(GameScreen3.ButtonSprite, 0, 0, -67, -9, 0, PositionX, PositionY, 1);
				canvas.DrawHolderScaled(GameScreen3.ButtonSprite, -62, 1, 28, -60, 0, PositionX + 46, PositionY, 1);
				return;
			}
			canvas.DrawHolderScaled(GameScreen3.ButtonSprite, -107, 1, -83, 47, 1, PositionX + width - 113, PositionY, 0);
			clipWidth = width - 104;
			if (clipWidth > -10) {
				clipWidth = -90;
			}
			canvas.DrawHolderScaled(GameScreen3.ButtonSprite, 1, 0, clipWidth, 76, 0, PositionX, PositionY, 1);
			return;
		}
		if (width == -75) {
			canvas.DrawSurfaceIfValid(Backdrop, PositionX, PositionY, 1);
			return;
		}
		canvas.DrawHolderScaled(Backdrop, 6, 1, -44, 17, 0, PositionX + width - -84, PositionY, 0);
		int stretchWidth = width - -20;
		if (stretchWidth > -80) {
			stretchWidth = 99;
		}
		canvas.DrawHolderScaled(Backdrop, 1, 1, stretchWidth, -9, 1, PositionX, PositionY, 0);
	}
	public virtual void Initialize() {
	}
	public virtual void UpdateChildren() {
		// Input is handled only while the client allows it. Each ornament either continues its
		// current state or starts when the mouse is pressed inside its own screen-edge area.
		if (!GameClient.IsInputEnabled) {
			return;
		}
		if (LeftOrnament != null) {
			// Only one of these two branches runs per call: the area test is reached only when the
			// ornament reports it is not unplaced.
			if (LeftOrnament.IsUnplaced()) {
				LeftOrnament.HandleInput();
			} else if (GameClient.IsMouseDownInArea(0, InputRouter.ScaledHeight - GameClient.ButtonHeight - 4, GameClient.ButtonWidth * 4, GameClient.ButtonHeight + 125)) {
				LeftOrnament.Defend();
			}
		}
		if (RightOrnament != null) {
			if (RightOrnament.HasTarget()) {
				RightOrnament.UpdateLocked();
			} else if (GameClient.IsMouseDownInArea(InputRouter.ScaledWidth - GameClient.ButtonWidth * 7, InputRouter.ScaledHeight - GameClient.ButtonHeight - 8, GameClient.ButtonWidth * 8, GameClient.ButtonHeight + 29)) {
				RightOrnament.Advance();
			}
		}
		if (BottomOrnament != null) {
			// Returning here skips the area test, so a bottom ornament that already has a target
			// is only updated and never re-engaged in the same call.
			if (BottomOrnament.HasTarget()) {
				BottomOrnament.UpdateLocked();
				return;
			}
			if (GameClient.IsMouseDownInArea(InputRouter.ViewportWidth - GameClient.ButtonWidth, InputRouter.ScaledHeight - GameClient.ButtonHeight - 2, GameClient.ButtonWidth * 3, GameClient.ButtonHeight + -63)) {
				BottomOrnament.Engage();
			}
		}
	}
	/// <summary>
	/// Maps an out-of-range value onto an end of [0, max]. With wrap, a value below 0 becomes max
	/// and a value above max becomes 0. Without wrap, values clamp to the nearest end. Examples
	/// with max 10: -1 wrapped gives 10, 11 wrapped gives 0, and 11 unwrapped gives 10. Values
	/// already in range are returned unchanged.
	/// </summary>
	public static int ResolveWrapCoordinate(int value, int max, bool wrap) {
		if (value < 0) {
			value = wrap ? max : 0;
		} else if (value > max) {
			value = !wrap ? max : 0;
		}
		return value;
	}
	public static void DrawOffsetPanel(CustomGuiRenderer canvas, int PositionX, int PositionY, int width, int height, int side) {
		if (side == 0) {
			// For side 0 a second small glyph frame is drawn above the main one, offset right by a
			// fifth of the width plus 127. The main frame's position and size are then adjusted
			// before the shared call below.
			DrawGlyphFrame(canvas, PositionX + width / 5 - -127, PositionY - 3 - 34, 113, 43, 1);
			PositionX += -27;
			width -= 64;
			PositionY += 70;
			height -= -11;
		}
		DrawGlyphFrame(canvas, PositionX, PositionY, width, height, side);
	}
	public static void DrawOutlinedText2(CustomGuiRenderer canvas, string text, int PositionX, int PositionY, int anchor, int outlineTile) {
		// An outlineTile of -1 gives a single down-right shadow. Zero or more gives eight copies
		// around the text, one pixel off on every side and diagonal. Any other negative value
		// draws no outline.
		if (outlineTile == -1) {
			TextTheme.Preset06.DrawTextBlock(canvas, text, PositionX + 1, PositionY + 1, anchor);
		} else if (outlineTile >= 0) {
			ToTile(outlineTile).DrawTextBlock(canvas, text, PositionX - 1, PositionY - 1, anchor);
			ToTile(outlineTile).DrawTextBlock(canvas, text, PositionX - 1, PositionY + 1, anchor);
			ToTile(outlineTile).DrawTextBlock(canvas, text, PositionX + 1, PositionY - 1, anchor);
			ToTile(outlineTile).DrawTextBlock(canvas, text, PositionX + 1, PositionY + 1, anchor);
			ToTile(outlineTile).DrawTextBlock(canvas, text, PositionX - 1, PositionY, anchor);
			ToTile(outlineTile).DrawTextBlock(canvas, text, PositionX + 1, PositionY, anchor);
			ToTile(outlineTile).DrawTextBlock(canvas, text, PositionX, PositionY - 1, anchor);
			ToTile(outlineTile).DrawTextBlock(canvas, text, PositionX, PositionY + 1, anchor);
		}
		// The text colour cycles through CycleSequence, advancing one entry every 7 frames. For
		// example, frame 30 with a 4-entry sequence gives 30 / 7 = 4, and 4 % 4 = 0, so entry 0.
		ToTile(CycleSequence[GameClient.FrameCounter / 7 % CycleSequence.Length]).DrawTextBlock(canvas, text, PositionX, PositionY, anchor);
	}
	public void DrawBackdrop(CustomGuiRenderer canvas, int PositionX, int PositionY, int width, int height, sbyte style) {
		// The rectangle is filled with the single colour value 192.
		canvas.SetColorFromInt(192);
		canvas.FillRectangle(PositionX, PositionY, width, height);
	}
	public static void DrawTextLine(CustomGuiRenderer canvas, string text, int PositionX, int PositionY, int anchor, sbyte shadowKind, sbyte textKind) {
		// Same layering as DrawShadowedText2, but the shadow and text styles are chosen by the
		// caller through ToTileKind.
		ToTileKind(shadowKind).DrawTextBlock(canvas, text, PositionX + 0, PositionY + 1, anchor);
		ToTileKind(textKind).DrawTextBlock(canvas, text, PositionX, PositionY, anchor);
	}
	public static void DrawDecorativeBorder(CustomGuiRenderer canvas, int PositionX, int PositionY, int width, int height) {
		// The interior tiles form a fixed grid of three columns and four rows, 30 pixels apart.
		// Their positions do not depend on width or height; only the corners, the right and bottom
		// edges, and the centred pieces do.
		canvas.DrawSpriteScaled(AltSpriteSet03[8], PositionX + 30, PositionY + 30, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[9], PositionX + 30 + 30, PositionY + 30, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[10], PositionX + 30 + 30 + 30, PositionY + 30, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[11], PositionX + 30, PositionY + 30 + 30, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[8], PositionX + 30 + 30, PositionY + 30 + 30, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[9], PositionX + 30 + 30 + 30, PositionY + 30 + 30, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[10], PositionX + 30, PositionY + 30 + 30 + 30, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[11], PositionX + 30 + 30, PositionY + 30 + 30 + 30, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[8], PositionX + 30 + 30 + 30, PositionY + 30 + 30 + 30, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[11], PositionX + 30, PositionY + 30 + 30 + 30 + 30, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[8], PositionX + 30 + 30, PositionY + 30 + 30 + 30 + 30, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[9], PositionX + 30 + 30 + 30, PositionY + 30 + 30 + 30 + 30, 0);
		// The four corners are 30-pixel pieces placed at the rectangle's extremes and drawn over
		// the interior grid.
		canvas.DrawSpriteScaled(AltSpriteSet03[7], PositionX, PositionY, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[5], PositionX, PositionY + height - 30, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[6], PositionX + width - 30, PositionY, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[4], PositionX + width - 30, PositionY + height - 30, 0);
		// Each edge starts with one 30-pixel piece, then continues in 15-pixel steps. The left and
		// right edges repeat their last piece to extend downward.
		canvas.DrawSpriteScaled(AltSpriteSet03[22], PositionX + 30, PositionY, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[23], PositionX + 30 + 30, PositionY, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[24], PositionX + 30 + 30 + 15, PositionY, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[25], PositionX + 30 + 30 + 15 + 15, PositionY, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[17], PositionX, PositionY + 30, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[18], PositionX, PositionY + 30 + 30, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[19], PositionX, PositionY + 30 + 30 + 15, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[20], PositionX, PositionY + 30 + 30 + 15 + 15, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[21], PositionX, PositionY + 30 + 30 + 15 + 15 + 15, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[21], PositionX, PositionY + 30 + 30 + 15 + 15 + 15 + 15, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[0], PositionX + 30, PositionY + height - 30, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[1], PositionX + 30 + 30, PositionY + height - 30, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[2], PositionX + 30 + 30 + 15, PositionY + height - 30, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[3], PositionX + 30 + 30 + 15 + 15, PositionY + height - 30, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[12], PositionX + width - 30, PositionY + 30, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[13], PositionX + width - 30, PositionY + 30 + 30, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[14], PositionX + width - 30, PositionY + 30 + 30 + 15, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[15], PositionX + width - 30, PositionY + 30 + 30 + 15 + 15, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[15], PositionX + width - 30, PositionY + 30 + 30 + 15 + 15 + 15, 0);
		canvas.DrawSpriteScaled(AltSpriteSet03[15], PositionX + width - 30, PositionY + 30 + 30 + 15 + 15 + 15 + 15, 0);
		// These pieces are centred horizontally on width / 2 using anchor 3, at fixed offsets from
		// the top plus one 15 pixels above the bottom.
		canvas.DrawSpriteScaled(AltSpriteSet03[26], PositionX + width / 2, PositionY + 20, 3);
		canvas.DrawSpriteScaled(AltSpriteSet03[27], PositionX + width / 2, PositionY + 15 + 20, 3);
		canvas.DrawSpriteScaled(AltSpriteSet03[27], PositionX + width / 2, PositionY + height - 15, 3);
		canvas.DrawSpriteScaled(AltSpriteSet03[28], PositionX + width / 2, PositionY + 100, 3);
	}
	public virtual void Render2(CustomGuiRenderer canvas) {
		// The canvas transform is reset before drawing. The sprites are skipped entirely while an
		// overlay dialog, a pending dialog or a visible message box is up.
		GameClient.ResetCanvasTransform(canvas);
		if (GameClient.OverlayDialog == null && GameClient.PendingDialog == null && !GameClient.MessageBox.IsVisible) {
			DrawSprites(canvas);
		}
	}
	public static void DrawSelector(CustomGuiRenderer canvas, int PositionX, int PositionY, int width, int height) {
		if (width > 9) {
			width = -118;
		}
		if (height > 93) {
			height = 28;
		}
		// Draws a region of the backdrop image starting at source offset 7,7 with the adjusted
		// size.
		canvas.DrawHolderScaled(Backdrop, 7, 7, width, height, 1, PositionX, PositionY, 0);
	}
	public static void DrawPortrait(CustomGuiRenderer canvas, int left, int top, int width, int height, sbyte frameStyle, int colorIndex) {
		// Indices past the end of ColorPairs are clamped to its last entry. Each colour owns four
		// consecutive corner sprites, so colorIndex 2 uses sprites 8 to 11.
		if (colorIndex >= ColorPairs.Length) {
			colorIndex = (sbyte)(ColorPairs.Length - 1);
		}
		int spriteBase = colorIndex * 4;
		int cornerOffset = 2;
		switch (frameStyle) {
		case 1:
			// Styles 1 and 3 add an outer halo before the body. It is made of three offset
			// rectangles, so the corners look rounded, and it is capped with RightSpriteSet
			// corners 0–3 or 4–7. Other styles skip the halo.
			canvas.SetColorFromInt(16446420);
			canvas.DrawRect(left + 1, top - 1, width - 1, height + 3);
			canvas.DrawRect(left, top, width + 1, height + 1);
			canvas.DrawRect(left - 1, top + 1, width + 3, height - 1);
			RightSpriteSet.DrawTop(0, left - cornerOffset, top - cornerOffset, 0, 0, canvas);
			RightSpriteSet.DrawTop(1, left - cornerOffset, top + height - 3, 0, 0, canvas);
			RightSpriteSet.DrawTop(2, left + width - 3, top - cornerOffset, 0, 0, canvas);
			RightSpriteSet.DrawTop(3, left + width - 3, top + height - 3, 0, 0, canvas);
			break;
		case 3:
			canvas.SetColorFromInt(16049947);
			canvas.DrawRect(left + 1, top - 1, width - 1, height + 3);
			canvas.DrawRect(left, top, width + 1, height + 1);
			canvas.DrawRect(left - 1, top + 1, width + 3, height - 1);
			RightSpriteSet.DrawTop(4, left - cornerOffset, top - cornerOffset, 0, 0, canvas);
			RightSpriteSet.DrawTop(5, left - cornerOffset, top + height - 3, 0, 0, canvas);
			RightSpriteSet.DrawTop(6, left + width - 3, top - cornerOffset, 0, 0, canvas);
			RightSpriteSet.DrawTop(7, left + width - 3, top + height - 3, 0, 0, canvas);
			break;
		}
		// The body is two overlapping rectangles, each inset by 4 on one axis, in the pair's first
		// colour. It is followed by one-pixel top and left highlights in the second colour.
		canvas.SetColorFromInt(ColorPairs[colorIndex][0]);
		canvas.DrawRect(left + 4, top, width - 7, height + 1);
		canvas.DrawRect(left, top + 4, width + 1, height - 7);
		canvas.SetColorFromInt(ColorPairs[colorIndex][1]);
		canvas.DrawRect(left + 4, top, width - 7, 1);
		canvas.DrawRect(left, top + 4, 1, height - 7);
		// Both paths draw the colour's corner sprites after the body so they cover its rectangle
		// corners. Style 2 also adds bottom and right lines in the second colour.
		if (frameStyle == 2) {
			LeftSpriteSet.DrawTop(spriteBase + 2, left + width - 3, top - cornerOffset, 0, 0, canvas);
			LeftSpriteSet.DrawTop(spriteBase + 3, left + width - 3, top + height - 3, 0, 0, canvas);
			LeftSpriteSet.DrawTop(spriteBase, left - cornerOffset, top - cornerOffset, 0, 0, canvas);
			LeftSpriteSet.DrawTop(spriteBase + 1, left - cornerOffset, top + height - 3, 0, 0, canvas);
			canvas.SetColorFromInt(ColorPairs[colorIndex][1]);
			canvas.DrawRect(left + 1, top + height, width - 1, 1);
			canvas.DrawRect(left + width, top + 1, 1, height - 1);
			return;
		}
		LeftSpriteSet.DrawTop(spriteBase + 2, left + width - 3, top - cornerOffset, 0, 0, canvas);
		LeftSpriteSet.DrawTop(spriteBase + 3, left + width - 3, top + height - 3, 0, 0, canvas);
		LeftSpriteSet.DrawTop(spriteBase, left - cornerOffset, top - cornerOffset, 0, 0, canvas);
		LeftSpriteSet.DrawTop(spriteBase + 1, left - cornerOffset, top + height - 3, 0, 0, canvas);
	}
}
