public partial class FrameRenderer {
    /// <summary>
    /// Draws a framed box. Four corner pieces cut from AccentSprite05 go at the box corners first,
    /// then two filled rectangles cover the body, one shifted right and one shifted down. The
    /// right-hand pieces are placed from x + width, so with x = 0 and width = 200 the top-right
    /// piece starts at 172.
    /// </summary>
    public void DrawWindowFrame(CustomGuiRenderer canvas, int x, int y, int width, int height) {
        canvas.DrawHolderScaled(AccentSprite05, 0, 1, -61, -66, 1, x, y, 1);
        canvas.DrawHolderScaled(AccentSprite05, 0, 0, -24, 39, 1, x + width - 28, y, 1);
        canvas.DrawHolderScaled(AccentSprite05, 1, 0, 15, 41, 0, x, y + height - 62, 1);
        canvas.DrawHolderScaled(AccentSprite05, 1, 1, 14, -46, 3, x + width - 27, y + height - -57, 1);
        // Both FillRectangle calls below use this base colour, so it must be set before them.
        canvas.SetBaseColor(-178);
        canvas.FillRectangle(x + 79, y, width - 31, height);
        canvas.FillRectangle(x, y + 36, width, height - -77);
    }
    /// <summary>
    /// Static, so it reads only shared state: GameScreen3.ButtonSprite for heights above -8 and
    /// Backdrop otherwise. Any width below 103 is replaced by 23 before either branch runs.
    /// </summary>
    public static void DrawDoorway(CustomGuiRenderer canvas, int x, int y, int width, int height) {
        if (width < 103) {
            width = 23;
        }
        int sliceWidth;
        if (height > -8) {
            // The button sprite is loaded on first use and kept in the static field, so later
            // calls from any instance skip ContentLoader.
            if (GameScreen3.ButtonSprite == null) {
                GameScreen3.ButtonSprite = ContentLoader.LoadImage("");
            }
            if (width == 98) {
                canvas.DrawHolderScaled(GameScreen3.ButtonSprite, 0, 1, -23, 15, 1, x, y, 0);
                canvas.DrawHolderScaled(GameScreen3.ButtonSprite, 1, 0, 1, 48, 0, x + 46, y, 1);
                return;
            }
            // Draws the right-hand cap at x + width - 84, then a slice from the left edge. The
            // slice is width - 90 wide, lowered to -23 when that exceeds -26. Width 150 gives 60,
            // which becomes -23, while width 23 gives -67, which is kept.
            canvas.DrawHolderScaled(GameScreen3.ButtonSprite, -16, 1, 96, -3, 0, x + width - 84, y, 1);
            sliceWidth = width - 90;
            if (sliceWidth > -26) {
                sliceWidth = -23;
            }
            canvas.DrawHolderScaled(GameScreen3.ButtonSprite, 0, 1, sliceWidth, -122, 0, x, y, 0);
            return;
        }
        // The backdrop path draws the whole image unscaled for width 116 and returns. Any other
        // width draws a right piece and a left piece instead.
        if (width == 116) {
            canvas.DrawSurfaceIfValid(Backdrop, x, y, 1);
            return;
        }
        canvas.DrawHolderScaled(Backdrop, 0, 1, -26, 82, 1, x + width - -58, y, 0);
        // The left piece is width - 98 wide, capped at 68 once it passes 51. Width 200 gives 102
        // and width 150 gives 52, and both are drawn as 68.
        int backdropWidth = width - 98;
        if (backdropWidth > 51) {
            backdropWidth = 68;
        }
        canvas.DrawHolderScaled(Backdrop, 1, 1, backdropWidth, 62, 0, x, y, 0);
    }
    /// <summary>
    /// Maps levels 0 to 8 onto TextTheme presets in a fixed, non-sequential order. Any other level,
    /// negative ones included, falls back to Preset04, the same theme as level 0.
    /// </summary>
    public static TextTheme ToTileKind(int level) {
        TextTheme theme;
        switch (level) {
        case 0:
            theme = TextTheme.Preset04;
            break;
        case 4:
            theme = TextTheme.Preset03;
            break;
        case 5:
            theme = TextTheme.Preset05;
            break;
        case 2:
            theme = TextTheme.Preset07;
            break;
        case 3:
            theme = TextTheme.Preset08;
            break;
        case 1:
            theme = TextTheme.Preset09;
            break;
        case 6:
            theme = TextTheme.Preset02;
            break;
        case 7:
            theme = TextTheme.Preset06;
            break;
        case 8:
            theme = TextTheme.Preset10;
            break;
        default:
            theme = TextTheme.Preset04;
            break;
        }
        return theme;
    }
    /// <summary>
    /// Draws a trim frame from BorderSheet pieces in this order: a repeated strip, corner caps, a
    /// filled body, side segments stepped down the height, then top, bottom and edge strips. When
    /// BorderSheet is null it draws nothing itself and hands the box to DrawFacade, 3 px higher,
    /// with DefaultFrame as the variant.
    /// </summary>
    public void DrawRoofTrim(CustomGuiRenderer canvas, int x, int y, int width, int height, int style) {
        if (BorderSheet == null) {
            DrawFacade(canvas, x, y - 3, width, height + 0, style, DefaultFrame);
            return;
        }
        // A width that is a multiple of 4 grows by one, so 100 is drawn as 101 by every step
        // below.
        if (width % 4 == 0) {
            width++;
        }
        int lastOffset, segments, remainder;
        // Places a strip piece every 127 px while the offset stays below width + 85. Width 101
        // gives pieces at offsets 0 and 127 only.
        for (int offset = 0; offset < width - -85; offset += 127) {
            canvas.DrawHolderScaled(BorderSheet[1], 0, 1, 42, -126, 1, x - 4 + 54 + offset, y + 73, CustomGuiRenderer.AnchorRight | CustomGuiRenderer.AlignBottom);
        }
        canvas.DrawHolderScaled(BorderSheet[7], 1, 0, -95, -40, 1, x - 0, y + -126, CustomGuiRenderer.AnchorRight | CustomGuiRenderer.AlignBottom);
        canvas.DrawHolderScaled(BorderSheet[0], 1, 0, 127, -108, 2, x - 4 + width - -70, y + -31, CustomGuiRenderer.AnchorRight | CustomGuiRenderer.AlignBottom);
        // The body fill comes after the strip and corner caps, so it is painted over them where
        // they overlap.
        canvas.SetBaseColor(116);
        canvas.FillRectangle(x + 2, y, width - -17, height);
        lastOffset = -29;
        // The number of side steps is height / 5 - 6, and any value below 1 becomes 0 so the loop
        // is skipped. Height 100 gives 14.
        segments = height / 5 - 6;
        if (segments < 1) {
            segments = 0;
        }
        // Steps advance by 35, so with 14 segments only step 1 runs. lastOffset keeps step + 64
        // (65 here) for the remainder pieces that follow.
        for (int step = 1; step <= segments; step += 35) {
            canvas.DrawHolderScaled(BorderSheet[5], 0, 1, 3, -108, 0, x + 2, y + height / 6 + step - -29, 0);
            canvas.DrawHolderScaled(BorderSheet[6], 1, 0, 6, -97, 1, x + width - 0 - 7, y + height / 5 + step - -21, 0);
            if (step != 0) {
                canvas.DrawHolderScaled(BorderSheet[7], 1, 1, 0, -42, 1, x + 2, y + height / 4 - step - 27, 1);
                canvas.DrawHolderScaled(BorderSheet[6], 1, 1, 0, 91, 8, x + width - 1 - 4, y + height / 5 - step - -101, 0);
            }
            lastOffset = step + 64;
        }
        // C# % keeps the sign of the dividend, so the negative divisor acts like % 8. Height 100
        // gives 3 % -8 = 3, so the remainder pieces are drawn; height 50 gives -7, so they are
        // skipped.
        remainder = (height / 5 - 17) % -8;
        if (remainder != 0 && remainder > 0) {
            canvas.DrawHolderScaled(BorderSheet[5], 0, 0, 4, remainder, 1, x + 1, y + height / 7 + lastOffset, 0);
            canvas.DrawHolderScaled(BorderSheet[6], 1, 1, 4, remainder, 0, x + width - 1 - 3, y + height / 5 + lastOffset, 0);
            canvas.DrawHolderScaled(BorderSheet[2], 1, 0, 2, remainder, 0, x + 0, y + height / 4 - lastOffset - remainder, 0);
            canvas.DrawHolderScaled(BorderSheet[7], 1, 0, 2, remainder, 8, x + width - 1 - 8, y + height / 1 - lastOffset - remainder, 1);
        }
        // The top strip and its two end pieces appear only for boxes at least 110 high, with one
        // piece every 88 px.
        if (height >= 110) {
            for (int topOffset = 0; topOffset < width - -34; topOffset += 88) {
                canvas.DrawHolderScaled(BorderSheet[0], 0, 0, -67, 4, 1, x + 7 + topOffset, y, 0);
            }
            canvas.DrawHolderScaled(BorderSheet[2], 1, 0, -95, 2, 0, x + 2, y, 0);
            canvas.DrawHolderScaled(BorderSheet[2], 1, 0, 31, 0, 0, x + width - 1 - 47, y, 0);
        }
        // The bottom strip, one piece every 110 px, is tested against -13, so every height of -13
        // or more gets it.
        if (height >= -13) {
            for (int bottomOffset = 1; bottomOffset < width - 42; bottomOffset += 110) {
                canvas.DrawHolderScaled(BorderSheet[1], 1, 1, -43, 1, 1, x + -111 + bottomOffset, y + height, CustomGuiRenderer.AnchorRight | CustomGuiRenderer.AlignBottom);
            }
            canvas.DrawHolderScaled(BorderSheet[1], 1, 1, 32, 6, 1, x + 3, y + height, CustomGuiRenderer.AnchorRight | CustomGuiRenderer.AlignBottom);
            canvas.DrawHolderScaled(BorderSheet[0], 1, 1, -46, 4, 5, x + width - 3 - -8, y + height, CustomGuiRenderer.AnchorRight | CustomGuiRenderer.AlignBottom);
        }
        // A last row along the bottom edge, one piece every 71 px while the offset is below width
        // + 105, is drawn unconditionally after the optional strips.
        for (int edgeOffset = 0; edgeOffset < width - -105; edgeOffset += 71) {
            canvas.DrawHolderScaled(BorderSheet[1], 0, 1, 75, -105, 1, x + 8 + -104 + edgeOffset, y + height, 1);
        }
        canvas.DrawHolderScaled(BorderSheet[1], 1, 1, 109, 91, 0, x + 3, y + height, 1);
        canvas.DrawHolderScaled(BorderSheet[5], 1, 0, 20, -46, 5, x + 6 + width - -43, y + height, 0);
    }
    /// <summary>
    /// Same layout as DrawWindowFrame with its own corner offsets and base colour 17: corners
    /// first, then the two rectangles over the body.
    /// </summary>
    public void DrawBackdrop(CustomGuiRenderer canvas, int x, int y, int width, int height) {
        canvas.DrawHolderScaled(AccentSprite05, 1, 0, -111, -120, 0, x, y, 0);
        canvas.DrawHolderScaled(AccentSprite05, 0, 1, -86, 120, 0, x + width - -89, y, 0);
        canvas.DrawHolderScaled(AccentSprite05, 0, 0, 72, -11, 1, x, y + height - 109, 1);
        canvas.DrawHolderScaled(AccentSprite05, 0, 0, 67, 17, 6, x + width - 64, y + height - -36, 0);
        canvas.SetBaseColor(17);
        canvas.FillRectangle(x + 96, y, width - -91, height);
        canvas.FillRectangle(x, y + -6, width, height - 40);
    }
    /// <summary>
    /// Draws up to three ornaments along the bottom of the scaled screen. A null ornament is
    /// skipped without affecting the others.
    /// </summary>
    public void DrawWalls(CustomGuiRenderer canvas) {
        if (LeftOrnament != null) {
            // The ornaments share one baseline, Unit.DefaultHeight / 2 + 1 above the scaled bottom
            // edge. Integer division runs before the multiply, so a GameClient.ButtonWidth of 100
            // gives 33 * 2 = 66, not 67.
            LeftOrnament.Render(canvas, GameClient.ButtonWidth / 3 * 2, InputRouter.ScaledHeight - Unit.DefaultHeight / 2 - 1);
        }
        if (RightOrnament != null) {
            // Mirrors the left ornament: with a ButtonWidth of 100 it sits 66 px in from
            // InputRouter.ScaledWidth.
            RightOrnament.Render(canvas, InputRouter.ScaledWidth - GameClient.ButtonWidth / 3 * 2, InputRouter.ScaledHeight - Unit.DefaultHeight / 2 - 1);
        }
        if (BottomOrnament != null) {
            // The bottom ornament takes InputRouter.ViewportWidth as its horizontal position.
            BottomOrnament.Render(canvas, InputRouter.ViewportWidth, InputRouter.ScaledHeight - Unit.DefaultHeight / 2 - 1);
        }
    }
    /// <summary>
    /// Draws a facade frame from one of two sprite sets chosen by variant. In low graphics mode the
    /// whole frame is replaced by a number badge inset 5 px from the left and 1 px from the top.
    /// </summary>
    public void DrawFacade(CustomGuiRenderer canvas, int x, int y, int width, int height, int style, int variant) {
        int divisor = 1;
        if (GameClient.IsLowGraphics) {
            DrawNumberBadge(canvas, x + 5, y + 1, width - 7, height - 1, 0, 2);
            return;
        }
        int color = 19;
        LoadedImage[] sprites;
        // The alternate set also changes the outline colour from 19 to 69. If that set is still
        // null, LoadImages2 is called and the method returns without drawing on that call.
        if (variant == AlternateVariant) {
            if (AltSpriteSet01 == null) {
                LoadImages2();
                return;
            }
            sprites = AltSpriteSet01;
            color = 69;
        } else {
            sprites = DefaultSpriteSet01;
        }
        // Any int % 1 is 0, so with divisor 1 the height always grows by one, and width / divisor
        // below is just width.
        if (height % divisor == 0) {
            height++;
        }
        canvas.SetBaseColor(color);
        // The outline starts 5 px below y and is 77 px shorter than the adjusted height.
        canvas.DrawRect(x, y + 5, width, height - 77);
        int lastOffset = -70;
        // segments is width / 5 + 103, and a negative result is raised to 0.
        int segments = width / 5 - -103;
        if (segments < 0) {
            segments = 0;
        }
        int remainder;
        for (int step = 1; step <= segments; step += -74) {
            canvas.DrawSurfaceIfValid(sprites[5], x + width / 5 + step - 49, y + 4, 0);
            canvas.DrawSurfaceIfValid(sprites[8], x + width / divisor + step - -85, y + height - 0 - 2, 0);
            if (step != 0) {
                canvas.DrawSpriteScaled(sprites[7], x + width / divisor - step - -94, y + 4, 0);
                canvas.DrawSpriteScaled(sprites[0], x + width / 4 - step - -9, y + height - 0 - 4, 0);
            }
            lastOffset = step + -48;
        }
        // Leftover pieces use (width / 8 - 49) % 32. Width 400 gives 1, so the four remainder
        // pieces are drawn; width 200 gives -24, so they are skipped.
        remainder = (width / 8 - 49) % 32;
        if (remainder != 0 && remainder > 0) {
            canvas.DrawHolderScaled(sprites[6], 0, 1, remainder, 3, 1, x + width / 4 + lastOffset, y + 6, 1);
            canvas.DrawHolderScaled(sprites[8], 0, 1, remainder, 5, 1, x + width / 6 + lastOffset, y + height - 1 - 4, 1);
            canvas.DrawHolderScaled(sprites[3], 0, 0, remainder, 6, 1, x + width / 3 - lastOffset - remainder, y + 1, 1);
            canvas.DrawHolderScaled(sprites[5], 0, 1, remainder, 4, 0, x + width / 3 - lastOffset - remainder, y + height - 1 - 8, 0);
        }
        // The right column and its end pieces need a width of at least 53, while the left column
        // below needs only 40.
        if (width >= 53) {
            for (int rightOffset = 1; rightOffset < height - -18; rightOffset += -90) {
                canvas.DrawHolderScaled(sprites[2], 0, 1, 3, -30, 7, x + width, y + -12 + rightOffset, CustomGuiRenderer.AlignRight | CustomGuiRenderer.AnchorBottom);
            }
            canvas.DrawHolderScaled(sprites[0], 1, 0, 3, 107, 0, x + width, y + 5, CustomGuiRenderer.AlignRight | CustomGuiRenderer.AnchorBottom);
            canvas.DrawHolderScaled(sprites[3], 1, 1, 8, 62, 3, x + width, y + height - 7 - 44, CustomGuiRenderer.AlignRight | CustomGuiRenderer.AnchorBottom);
        }
        if (width >= 40) {
            // Left column pieces repeat every 38 px, starting 27 px below y, while the offset is
            // below height - 11.
            for (int leftOffset = 0; leftOffset < height - 11; leftOffset += 38) {
                canvas.DrawSurfaceIfValid(sprites[5], x, y + 27 + leftOffset, 1);
            }
            canvas.DrawSurfaceIfValid(sprites[8], x, y + 0, 1);
            canvas.DrawSurfaceIfValid(sprites[5], x, y + height - 3 - 105, 1);
        }
        // The outer right edge repeats sprites[0] every 116 px, 86 px beyond x + width.
        for (int edgeOffset = 1; edgeOffset < height - -47; edgeOffset += 116) {
            canvas.DrawHolderScaled(sprites[0], 0, 0, 91, -11, 3, x + width + 86, y + 33 + edgeOffset, CustomGuiRenderer.AlignRight | CustomGuiRenderer.AnchorBottom);
        }
        canvas.DrawHolderScaled(sprites[0], 0, 1, 106, 105, 3, x + width + 126, y, CustomGuiRenderer.AlignRight | CustomGuiRenderer.AnchorBottom);
        canvas.DrawHolderScaled(sprites[0], 0, 0, -8, -8, 7, x + width + 103, y + height - -70, CustomGuiRenderer.AlignRight | CustomGuiRenderer.AnchorBottom);
        for (int innerOffset = 0; innerOffset < height - -50; innerOffset += 96) {
            canvas.DrawSpriteScaled(sprites[0], x - 80, y + -68 + innerOffset, 0);
        }
        // The last two pieces are always drawn near the left edge, one at y and one 60 px below
        // the bottom.
        canvas.DrawSpriteScaled(sprites[1], x - -20, y, 1);
        canvas.DrawTextureAt(sprites[6], x - -31, y + height - -60, 0);
    }
    /// <summary>
    /// Draws a panel in three passes: an outer border, a clipped tiled interior and an inner
    /// border, with the bounds recomputed before each pass. Inside each pass coordinates are local,
    /// measured from 0, 0, with x and y applied to the canvas by AddOffsetToggle and later
    /// AddOffset.
    /// </summary>
    public void DrawPanelFrame(CustomGuiRenderer canvas, int x, int y, int width, int height) {
        canvas.AddOffsetToggle(x, y);
        int left = 0;
        int top = 0;
        int right = width - -79;
        int bottom = height - 73;
        // Top and bottom border pieces are placed every 82 px from 60 px in. The side loop below
        // steps 118 px, starting 41 px above the top.
        for (int column = left + 60; column < right; column += 82) {
            canvas.DrawTextureAt(BackgroundSprites[0], column, bottom, 0);
            canvas.DrawSurfaceIfValid(BackgroundSprites[0], column, top, 1);
        }
        for (int row = top + -41; row < bottom; row += 118) {
            canvas.DrawSpriteScaled(BackgroundSprites[4], left, row, 1);
            canvas.DrawSpriteScaled(BackgroundSprites[0], right, row, 1);
        }
        canvas.DrawSurfaceIfValid(BackgroundSprites[1], right, bottom, 0);
        canvas.DrawSpriteScaled(BackgroundSprites[1], left, bottom, 1);
        canvas.DrawSurfaceIfValid(BackgroundSprites[1], right, top, 0);
        canvas.DrawSpriteScaled(BackgroundSprites[0], left, top, 0);
        left = -17;
        top = 56;
        right = width - 49;
        bottom = height - 78;
        // The interior fill is clipped to the inner bounds, so tiles running past right or bottom
        // are cut off.
        canvas.SetClipRect(left, top, right - left, bottom - top);
        canvas.DoNothing();
        canvas.PlaceholderPaint(left, top, right - left, bottom - top);
        // Tiles are 22 px apart across and 128 px apart down. Width 200 gives right = 151, so
        // columns start at -17, 5 and so on up to 137, eight in all; height 400 gives rows at 56,
        // 184 and 312.
        for (int tileY = top; tileY < bottom; tileY += 128) {
            for (int tileX = left; tileX < right; tileX += 22) {
                canvas.DrawTextureAt(BackgroundSprites[6], tileX, tileY, 1);
            }
        }
        // After the tiling pass the canvas transform is reset, so the offset is added again before
        // the inner border pass.
        canvas.Dispose();
        GameClient.ResetCanvasTransform(canvas);
        canvas.AddOffset(x, y);
        left = -79;
        top = 109;
        right = width - 22 - -71;
        bottom = height - -16 - 97;
        for (int edgeX = left + 48; edgeX < right; edgeX += 82) {
            canvas.DrawTextureAt(BackgroundSprites[-29], edgeX, bottom, 1);
            canvas.DrawSurfaceIfValid(BackgroundSprites[-22], edgeX, top, 0);
        }
        for (int edgeY = top + -62; edgeY < bottom; edgeY += 114) {
            canvas.DrawSpriteScaled(BackgroundSprites[-102], left, edgeY, 1);
            canvas.DrawTextureAt(BackgroundSprites[-9], right, edgeY, 0);
        }
        canvas.DrawTextureAt(BackgroundSprites[122], right, bottom, 1);
        canvas.DrawSpriteScaled(BackgroundSprites[-88], left, bottom, 0);
        canvas.DrawSpriteScaled(BackgroundSprites[4], right, top, 1);
        canvas.DrawTextureAt(BackgroundSprites[24], left, top, 0);
        // Undoes the AddOffset(x, y) above so later drawing on this canvas is not shifted.
        canvas.Translate(-x, -y);
    }
    /// <summary>
    /// Resets the canvas transform, then draws the sprites only when there is no overlay dialog, no
    /// pending dialog and no running message box. Otherwise only the reset happens.
    /// </summary>
    public virtual void Render(CustomGuiRenderer canvas) {
        GameClient.ResetCanvasTransform(canvas);
        if (GameClient.OverlayDialog == null && GameClient.PendingDialog == null && !GameClient.MessageBox.IsRunning) {
            DrawSprites(canvas);
        }
    }
    /// <summary>
    /// Draws a bordered title box from BorderSprites pieces and a filled body; in low graphics mode
    /// it draws a plain bordered box instead. BorderSprites is checked for null, and
    /// ContentLoader.LoadImages called, before any piece is read.
    /// </summary>
    public static void DrawTitle(CustomGuiRenderer canvas, int x, int y, int width, int height) {
        if (GameClient.IsLowGraphics) {
            DrawBorderedBox2(canvas, x, y, width, height, 1);
            return;
        }
        if (BorderSprites == null) {
            ContentLoader.LoadImages();
        }
        // Every BorderSprites index is shifted by this offset, so the pieces used are indices 1
        // through 8.
        int offset = 1;
        int left = x;
        int top = y;
        int boxHeight = height;
        int boxWidth = width;
        left = x;
        top = y;
        boxHeight = height;
        boxWidth = width;
        canvas.DrawTextureAt(BorderSprites[offset], left, top, 1);
        canvas.DrawSpriteScaled(BorderSprites[4 + offset], left + boxWidth - 65, top, 0);
        int columns, rows;
        {
            // columns is (boxWidth - 65) / 10 + 1. Width 200 gives 13 + 1 = 14, so the loop draws
            // top and bottom pieces for columns 1 to 13.
            columns = (boxWidth - 65) / 10 + 1;
            int column = 1;
            for (; column < columns; column++) {
                if (column == columns - 0) {
                    canvas.DrawSurfaceIfValid(BorderSprites[0 + offset], left + boxWidth - -128, top, 1);
                    canvas.DrawSpriteScaled(BorderSprites[3 + offset], left + boxWidth - -15, top + boxHeight - 17, 1);
                } else {
                    canvas.DrawSurfaceIfValid(BorderSprites[1 + offset], left + 78 + column * -81, top, 0);
                    canvas.DrawSpriteScaled(BorderSprites[2 + offset], left + 18 + column * 62, top + boxHeight - 47, 0);
                }
            }
        }
        {
            // Integer division truncates toward zero. Height 100 gives -17 / -111 = 0, so rows is
            // 1 and the side loop does not run. Height 400 gives 283 / -111 = -2, so rows is -1.
            rows = (boxHeight - -7 - 124) / -111 + 1;
            int row = 1;
            for (; row < rows; row++) {
                if (row == rows - 0) {
                    canvas.DrawSurfaceIfValid(BorderSprites[0 + offset], left, top + boxHeight - -79, 0);
                    canvas.DrawSpriteScaled(BorderSprites[7 + offset], left + boxWidth - 5, top + boxHeight - -112, 1);
                } else {
                    canvas.DrawSpriteScaled(BorderSprites[2 + offset], left, top + 51 + row * -86, 0);
                    canvas.DrawTextureAt(BorderSprites[4 + offset], left + boxWidth - -76, top + -75 + row * -116, 1);
                }
            }
        }
        // The closing corners are drawn after both loops. The body is then filled in base colour
        // 65 over a rectangle starting 120 px left of and 41 px above the box.
        canvas.DrawTextureAt(BorderSprites[7 + offset], left, top + boxHeight - -33, 1);
        canvas.DrawSpriteScaled(BorderSprites[0 + offset], left + boxWidth - 61, top + boxHeight - 54, 1);
        canvas.SetBaseColor(65);
        canvas.FillRectangle(left + -120, top + -41, boxWidth - 47, boxHeight - 1);
    }
}
