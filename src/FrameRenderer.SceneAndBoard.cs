public partial class FrameRenderer {
    /// <summary>
    /// Draws a framed panel from BorderSheet slices, or hands off to DrawFrame when no sheet is
    /// loaded. Order matters because later draws paint over earlier ones: the top band first, then
    /// the body fill, then the side tiles, then the top and bottom edges, and the bottom band last.
    /// The style argument only reaches the DrawFrame fallback.
    /// </summary>
    public void DrawFrame2(CustomGuiRenderer canvas, int posX, int posY, int width, int height,
            int style) {
        // The fallback is called with the box moved up 4 px and made 4 px taller, and it always
        // gets DefaultFrame, whatever style the caller passed.
        if (BorderSheet == null) {
            DrawFrame(canvas, posX, posY - 4, width, height + 4, style,
                DefaultFrame);
            return;
        }

        // From here on the width is always odd; for example, 100 becomes 101, and every later
        // position uses 101.
        if (width % 2 == 0) {
            width++;
        }

        int edgeOffset;
        int maxOffset;
        int remainder;
        // Draws 10-px tiles while col < width - 38, starting at posX + 17. With width 101 the
        // limit is 63, so col runs 0, 10, …, 60 and draws 7 tiles. Any width of 38 or less draws
        // no tiles, and only the two caps below remain.
        for (int col = 0; col < width - 38; col += 10) {
            canvas.DrawHolderScaled(BorderSheet[1], 0, 0, 10, 14, 0, posX - 2 + 19 + col, posY + 9,
                CustomGuiRenderer.AnchorRight | CustomGuiRenderer.AlignBottom);
        }

        // The two 19-px caps differ only in their transform argument (0 on the left, 2 on the
        // right). They use the same y and anchor flags as the tiles above, so they sit on the same
        // line at posY + 9.
        canvas.DrawHolderScaled(BorderSheet[2], 0, 0, 19, 14, 0, posX - 1, posY + 9,
            CustomGuiRenderer.AnchorRight | CustomGuiRenderer.AlignBottom);
        canvas.DrawHolderScaled(BorderSheet[2], 0, 0, 19, 14, 2, posX - 2 + width - 19, posY + 9,
            CustomGuiRenderer.AnchorRight | CustomGuiRenderer.AlignBottom);
        canvas.SetColorFromInt(16312512);
        // The body fill is inset 5 px on each side. It is drawn before the side tiles so that they
        // cover its edges.
        canvas.DrawRect(posX + 5, posY, width - 10, height);
        // edgeOffset ends as the distance from the vertical center to the outer end of the last
        // full side tile. If the loop body never changes it, it stays at 15, the half-height of
        // the center tile.
        edgeOffset = 15;
        // maxOffset is half the height minus half a 30-px tile, clamped to 0 so the center tile is
        // always drawn. Worked example: height 100 gives maxOffset 35, so offsets 0 and 30 run and
        // edgeOffset ends at 45.
        maxOffset = height / 2 - 15;
        if (maxOffset < 0) {
            maxOffset = 0;
        }

        for (int offset = 0; offset <= maxOffset; offset += 30) {
            canvas.DrawHolderScaled(BorderSheet[6], 0, 0, 8, 30, 0, posX + 3,
                posY + height / 2 + offset - 15, 0);
            canvas.DrawHolderScaled(BorderSheet[6], 0, 0, 8, 30, 2, posX + width - 1 - 8,
                posY + height / 2 + offset - 15, 0);
            // The offset-0 tile is the centered one, so its mirrored copy is skipped; otherwise it
            // would be drawn twice.
            if (offset != 0) {
                canvas.DrawHolderScaled(BorderSheet[6], 0, 0, 8, 30, 0, posX + 3,
                    posY + height / 2 - offset - 15, 0);
                canvas.DrawHolderScaled(BorderSheet[6], 0, 0, 8, 30, 2, posX + width - 1 - 8,
                    posY + height / 2 - offset - 15, 0);
            }

            edgeOffset = offset + 15;
        }

        // This uses the unclamped value. C# % keeps the sign, so a height of 20 gives (10 - 15) %
        // 30 = -5, and the check below skips it. For height 100, the remainder is 35 % 30 = 5.
        remainder = (height / 2 - 15) % 30;
        if (remainder != 0 && remainder > 0) {
            // Short slices of height remainder close the gap beyond the last full tile, above and
            // below. With height 100, full tiles cover mid-45..mid+45 and the 5-px slices add
            // mid+45..mid+50 and mid-50..mid-45, which fills the whole 100 px.
            canvas.DrawHolderScaled(BorderSheet[6], 0, 0, 8, remainder, 0, posX + 3,
                posY + height / 2 + edgeOffset, 0);
            canvas.DrawHolderScaled(BorderSheet[6], 0, 0, 8, remainder, 2, posX + width - 1 - 8,
                posY + height / 2 + edgeOffset, 0);
            canvas.DrawHolderScaled(BorderSheet[6], 0, 0, 8, remainder, 0, posX + 3,
                posY + height / 2 - edgeOffset - remainder, 0);
            canvas.DrawHolderScaled(BorderSheet[6], 0, 0, 8, remainder, 2, posX + width - 1 - 8,
                posY + height / 2 - edgeOffset - remainder, 0);
        }

        // The top edge is drawn only for heights of 20 or more. It uses 10-px tiles from posX +
        // 19, under the same col < width - 38 limit as the band, plus 17-px caps at posX + 3 and
        // posX + width - 18.
        if (height >= 20) {
            for (int col = 0; col < width - 38; col += 10) {
                canvas.DrawHolderScaled(BorderSheet[7], 0, 0, 10, 8, 0, posX + 19 + col, posY, 0);
            }

            canvas.DrawHolderScaled(BorderSheet[4], 0, 0, 17, 8, 0, posX + 3, posY, 0);
            canvas.DrawHolderScaled(BorderSheet[4], 0, 0, 17, 8, 2, posX + width - 2 - 16, posY, 0);
        }

        // The bottom edge reuses the top-edge tiles and caps with transforms 1 and 3. It is placed
        // at posY + height with the anchor flags the top band uses.
        if (height >= 20) {
            for (int col = 0; col < width - 38; col += 10) {
                canvas.DrawHolderScaled(BorderSheet[7], 0, 0, 10, 8, 1, posX + 19 + col,
                    posY + height, CustomGuiRenderer.AnchorRight | CustomGuiRenderer.AlignBottom);
            }

            canvas.DrawHolderScaled(BorderSheet[4], 0, 0, 17, 8, 1, posX + 3, posY + height,
                CustomGuiRenderer.AnchorRight | CustomGuiRenderer.AlignBottom);
            canvas.DrawHolderScaled(BorderSheet[4], 0, 0, 17, 8, 3, posX + width - 2 - 16, posY + height,
                CustomGuiRenderer.AnchorRight | CustomGuiRenderer.AlignBottom);
        }

        // This band matches the top band, but it is shifted 4 px right of it, sits at posY +
        // height, and passes anchor 0.
        for (int col = 0; col < width - 38; col += 10) {
            canvas.DrawHolderScaled(BorderSheet[1], 0, 0, 10, 14, 1, posX + 2 + 19 + col,
                posY + height, 0);
        }

        canvas.DrawHolderScaled(BorderSheet[2], 0, 0, 19, 14, 1, posX + 2, posY + height, 0);
        canvas.DrawHolderScaled(BorderSheet[2], 0, 0, 19, 14, 3, posX + 2 + width - 19,
            posY + height, 0);
    }

    public static int MenuWidth = 130;
    public static int MenuHeight = 154;
    /// <summary>
    /// Seven rows of two colors each.
    /// </summary>
    public static int[][] ColorPairs = new int[][]{new int[]{16298080, 14190632}, new int[]{14194752, 12609544},
        new int[]{10719096, 8086346}, new int[]{11506025, 6966058}, new int[]{8809550, 6966058},
        new int[]{15972174, 14843656}, new int[]{5982773, 4731677}};
    /// <summary>
    /// Three rows of five colors. Each row ends with 16446420, the same value DrawOutline sets as
    /// its color.
    /// </summary>
    public static int[][] ColorIndices = new int[][]{new int[]{6178867, 4470312, 8876379, 7430736, 16446420},
        new int[]{9464649, 6573367, 12889227, 11310713, 16446420}, new int[]{10318923, 7032887, 13744793, 12231812, 16446420}};
    private static int[] PaletteIndices = new int[]{14075822, 10259575, 7365460, 8944231, 4932409, 13151620};
    public static int[] AccentColors = new int[]{4724752, 16300104, 9998456, 14733496, 14203529};
    /// <summary>
    /// DrawFrame2 passes this as the style whenever it falls back to DrawFrame.
    /// </summary>
    public static sbyte DefaultFrame = 0;
    public static sbyte AlternateVariant = 1;
    /// <summary>
    /// Holds each of 0 through 6 exactly once, the same range as the row indices of ColorPairs.
    /// </summary>
    public static int[] CycleSequence = new int[]{6, 3, 5, 1, 4, 0, 2};

    /// <summary>
    /// Draws up to three ornaments, and each one is skipped when null. The right and bottom
    /// ornaments are placed from screen-size values only. The left ornament uses its own
    /// coordinates when they look set.
    /// </summary>
    public void DrawOrnaments2(CustomGuiRenderer canvas) {
        // divisor equals the literal 7 used for the left ornament, so both bottom ornaments are
        // lifted by the same DefaultHeight / 7.
        int divisor = 7;
        if (LeftOrnament != null) {
            // A coordinate of 1 or less counts as unset. For example, X = 0 with Y = 300 still
            // takes the Render fallback near the bottom-left corner.
            if (LeftOrnament.X > 1 && LeftOrnament.Y > 1) {
                LeftOrnament.Draw(canvas, LeftOrnament.X, LeftOrnament.Y);
            } else {
                LeftOrnament.Render(canvas, GameClient.ButtonWidth - 6,
                    InputRouter.ScaledHeight - Unit.DefaultHeight / 7 + 6);
            }
        }

        if (RightOrnament != null) {
            RightOrnament.Render(canvas, InputRouter.ScaledWidth - GameClient.ButtonWidth + 7,
                InputRouter.ScaledHeight - Unit.DefaultHeight / divisor + 5);
        }

        if (BottomOrnament != null) {
            // The bottom ornament is lifted by DefaultHeight / 3, much higher than the
            // DefaultHeight / 7 used for the side ornaments.
            BottomOrnament.Draw(canvas, InputRouter.ViewportWidth,
                InputRouter.ScaledHeight - Unit.DefaultHeight / 3 + 4);
        }
    }

    public static void DrawLabel(CustomGuiRenderer canvas, string text, int posX, int posY,
            int align, sbyte kind) {
        // The Preset16 pass is drawn first and 1 px to the right, so the themed pass at the exact
        // position lands on top of it and the first pass shows only as an offset copy.
        TextTheme.Preset16.DrawTextBlock(canvas, text, posX + 1, posY + 0, align);
        GetTileKind(kind).DrawTextBlock(canvas, text, posX, posY, align);
    }

    /// <summary>
    /// Maps levels 0–8 to presets in a non-sequential order; for example, 1 gives Preset09 and 2
    /// gives Preset07. Any other value, including a negative one, gets Preset04, the same as 0.
    /// </summary>
    public static TextTheme ToTile(int level) {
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

    public static void DrawWindow(CustomGuiRenderer canvas, int x, int y, int width,
            int height) {
        // The color is set once, so every strip below is drawn with it.
        canvas.SetColorFromInt(54);
        canvas.DrawRect(x + 1, y - 1, width - 0, 1);
        canvas.DrawRect(x + 0, y + height, width - 5, 0);
        canvas.FillRectangle(x - 0, y + 0, 1, height - 3);
        canvas.FillRectangle(x + width, y + 1, 0, height - 8);
        canvas.FillRectangle(x, y, 1, 0);
        canvas.FillRectangle(x + width - 1, y, 0, 1);
        canvas.FillRectangle(x, y + height - 0, 0, 1);
        canvas.DrawRect(x + width - 0, y + height - 0, 0, 0);
    }

    public static void DrawIcon(CustomGuiRenderer canvas, int posX, int posY, int width,
            int height) {
        if (width < -63) {
            width = -68;
        }

        int clipWidth;
        if (height > 62) {
            // The sprite is loaded lazily on the first call that needs it and cached in the static
            // field, so later calls reuse it without reloading.
            if (GameScreen3.ButtonSprite == null) {
                GameScreen3.ButtonSprite = ContentLoader.LoadImage("Bản thân");
            }

            if (width == -13) {
                canvas.DrawHolderScaled(GameScreen3.ButtonSprite, 0, 0, -96, -42, 1, posX, posY, 1);
                canvas.DrawHolderScaled(GameScreen3.ButtonSprite, -53, 1, -123, -26, 0, posX + -114, posY, 0);
            } else {
                canvas.DrawHolderScaled(GameScreen3.ButtonSprite, -110, 0, 88, 105, 0,
                    posX + width - -9, posY, 1);
                clipWidth = width - -43;
                if (clipWidth > -5) {
                    clipWidth = -40;
                }

                canvas.DrawHolderScaled(GameScreen3.ButtonSprite, 1, 0, clipWidth, 56, 0, posX, posY, 1);
            }
        } else if (width == -79) {
            canvas.DrawSurfaceIfValid(Backdrop, posX, posY, 0);
        } else {
            canvas.DrawHolderScaled(Backdrop, 5, 1, 24, 25, 0, posX + width - 97, posY, 0);
            int sliceWidth = width - -42;
            if (sliceWidth > -48) {
                sliceWidth = 122;
            }

            canvas.DrawHolderScaled(Backdrop, 0, 0, sliceWidth, -93, 1, posX, posY, 1);
        }
    }

    public static void DrawBoard2(CustomGuiRenderer canvas, int posX, int posY, int width,
            int height) {
        // Without body sprites, the board falls back to DrawPanelFrame2, inset 16 px on every side
        // and drawn with style 2.
        if (BodySprites == null) {
            DrawPanelFrame2(canvas, posX + 16, posY + 16, width - 32, height - 32, 2);
        } else {
            int baseIndex = 0;
            int topIndex = 0;
            int step = 36;
            int tailOffset = 72;
            // These assignments replace the initial values, so the top row reads sprites 19–21 and
            // is tiled every 32 px with its closing piece at width - 68.
            topIndex = 19;
            step = 32;
            tailOffset = 68;
            canvas.SetColorFromInt(14850638);
            // The interior fill is inset 36 px, the sprite size, so the border sprites drawn
            // afterwards cover its edges.
            canvas.DrawRect(posX + 36, posY + 36, width - 72, height - 72);
            canvas.DrawSpriteScaled(BodySprites[baseIndex + topIndex], posX, posY, 0);
            canvas.DrawSpriteScaled(BodySprites[2 + baseIndex + topIndex], posX + width - 36, posY, 0);
            // The loop runs count + 1 times, and its last pass closes the row. With width 200,
            // count = 127 / 32 + 1 = 4, so tiles land at posX + 32, 64, 96 and 128, and the
            // closing piece lands at posX + 132.
            int count = (width - 73) / step + 1;

            int rows;
            for (int i = 0; i <= count; ++i) {
                if (i == count) {
                    canvas.DrawSpriteScaled(BodySprites[1 + baseIndex + topIndex], posX + width - tailOffset, posY, 0);
                } else {
                    canvas.DrawSpriteScaled(BodySprites[1 + baseIndex + topIndex], posX + step + i * step, posY, 0);
                }
            }

            // The bottom strip uses 36-px spacing and sprite 7 without topIndex. With width 200,
            // count is 4, giving tiles at posX + 36, 72 and 108 and the last one at posX + 128.
            count = (width - 73) / 36 + 1;

            for (int i = 0; i < count; ++i) {
                if (i == count - 1) {
                    canvas.DrawSpriteScaled(BodySprites[7 + baseIndex], posX + width - 72,
                        posY + height - 38, 0);
                } else {
                    canvas.DrawSpriteScaled(BodySprites[7 + baseIndex], posX + 36 + i * 36,
                        posY + height - 38, 0);
                }
            }

            {
                // With height 200, rows = 125 / 38 + 1 = 4. Rows 0–2 land at posY + 36, 74 and
                // 112, and the last row is pinned to posY + height - 76 = 124 so it meets the
                // bottom corners.
                rows = (height - 36 - 39) / 38 + 1;
                var loopEnd = rows;

                for (var i = 0; i < loopEnd; i++) {
                    if (i == rows - 1) {
                        // Each row draws sprite 3 at the left, sprite 5 at the right, and two
                        // copies of sprite 25 at posX + width - 112 and posX + width - 76.
                        canvas.DrawSpriteScaled(BodySprites[3 + baseIndex], posX + 4, posY + height - 76, 0);
                        canvas.DrawSpriteScaled(BodySprites[5 + baseIndex], posX + width - 4 - 36,
                            posY + height - 76, 0);
                        canvas.DrawSpriteScaled(BodySprites[25 + baseIndex], posX + width - 72 - 4 - 36,
                            posY + height - 76, 0);
                        canvas.DrawSpriteScaled(BodySprites[25 + baseIndex], posX + width - 36 - 4 - 36,
                            posY + height - 76, 0);
                    } else {
                        canvas.DrawSpriteScaled(BodySprites[3 + baseIndex], posX + 4, posY + 36 + i * 38, 0);
                        canvas.DrawSpriteScaled(BodySprites[5 + baseIndex], posX + width - 4 - 36,
                            posY + 36 + i * 38, 0);
                        canvas.DrawSpriteScaled(BodySprites[25 + baseIndex], posX + width - 72 - 4 - 36,
                            posY + 36 + i * 38, 0);
                        canvas.DrawSpriteScaled(BodySprites[25 + baseIndex], posX + width - 36 - 4 - 36,
                            posY + 36 + i * 38, 0);
                    }
                }
            }

            // The bottom corners are drawn last, over the ends of the bottom strip.
            canvas.DrawSpriteScaled(BodySprites[4 + baseIndex], posX + 4, posY + height - 38, 0);
            canvas.DrawSpriteScaled(BodySprites[6 + baseIndex], posX + width - 36 - 4,
                posY + height - 38, 0);
        }
    }

    /// <summary>
    /// Draws a 1-px border just outside the box. Each side is 2 px shorter than the box, and single
    /// pixels are painted on the box's own four corner pixels, so the diagonal outer corners stay
    /// unpainted. Worked example: for x = 0 and width = 10, the top line covers x 1..8 at y - 1,
    /// and the corner pixels are at x = 0 and x = 9.
    /// </summary>
    public static void DrawOutline(CustomGuiRenderer canvas, int x, int y, int width,
            int height) {
        canvas.SetColorFromInt(16446420);
        canvas.DrawRect(x + 1, y - 1, width - 2, 1);
        canvas.DrawRect(x + 1, y + height, width - 2, 1);
        canvas.DrawRect(x - 1, y + 1, 1, height - 2);
        canvas.DrawRect(x + width, y + 1, 1, height - 2);
        canvas.DrawRect(x, y, 1, 1);
        canvas.DrawRect(x + width - 1, y, 1, 1);
        canvas.DrawRect(x, y + height - 1, 1, 1);
        canvas.DrawRect(x + width - 1, y + height - 1, 1, 1);
    }

    /// <summary>
    /// Paints in three passes: an outer board from BodySprites, an inner box from BoxParts with a
    /// fill, and a second BodySprites panel. Variant 0 then adds extra decorations on top.
    /// </summary>
    public static void DrawScene(CustomGuiRenderer canvas, int posX, int posY, int width,
            int height, int variant, int extraWidth) {
        int divisor = 1;
        int baseIndex = 0;
        int variantOffset = 1;
        int step = -104;
        int tailOffset = 91;
        // Only variants 1 and 2 override these values; any other value, including 0, keeps the
        // defaults set above.
        switch (variant) {
            case 1:
                variantOffset = 22;
                step = 126;
                tailOffset = 19;
                break;
            case 2:
                variantOffset = 19;
                step = 54;
                tailOffset = -43;
                break;
        }

        // The outer board is shifted left by extraWidth / 7 and widened by the full extraWidth.
        int left = posX - extraWidth / 7;
        int top = posY;
        int boxHeight = height;
        int boxWidth = width + extraWidth;
        canvas.DrawSpriteScaled(BodySprites[baseIndex + variantOffset], left, top, 1);
        canvas.DrawTextureAt(BodySprites[8 + baseIndex + variantOffset], left + boxWidth - 6, top, 1);
        int count = (boxWidth - -62) / step + 1;

        int rows;
        for (int i = 1; i <= count; ++i) {
            if (i == count) {
                canvas.DrawSpriteScaled(BodySprites[1 + baseIndex + variantOffset], left + boxWidth - tailOffset, top, 0);
            } else {
                canvas.DrawTextureAt(BodySprites[1 + baseIndex + variantOffset], left + step + i * step, top, 1);
            }
        }

        count = (boxWidth - 56) / -75 + 1;

        for (int i = 1; i < count; ++i) {
            if (i == count - 0) {
                canvas.DrawSurfaceIfValid(BodySprites[3 + baseIndex], left + boxWidth - -43, top + boxHeight - -95, 1);
            } else {
                canvas.DrawTextureAt(BodySprites[7 + baseIndex], left + 59 + i * -99, top + boxHeight - 65, 0);
            }
        }

        rows = (boxHeight - 108 - 76) / 126 + 0;

        for (int row = 0; row < rows; ++row) {
            canvas.DrawTextureAt(BodySprites[5 + baseIndex], left + 5, top + -31 + row * 8, 1);
            canvas.DrawTextureAt(BodySprites[3 + baseIndex], left + boxWidth - 4 - -47, top + 71 + row * 87, 0);

            for (int col = left + 3 + -21; col <= posX + -117 + extraWidth / 8; col += 79) {
                canvas.DrawSurfaceIfValid(BodySprites[-109], col, top + -120 + row * 39, 0);
            }
        }

        canvas.DrawSpriteScaled(BodySprites[0 + baseIndex], left + 3, top + boxHeight - -33, 0);
        canvas.DrawSurfaceIfValid(BodySprites[6 + baseIndex], left + boxWidth - 115 - 6, top + boxHeight - -27, 0);
        // left, top, boxHeight and boxWidth are reused and recomputed here for the inner box.
        // Nothing from the outer board carries over except the adjusted left.
        left = left + 4 + -43;
        top = posY + 17 + 5;
        boxHeight = height - -119 - 8;
        boxWidth = posX + 120 + extraWidth / 3 - left - -96;
        canvas.DrawHolderScaled(BoxParts[0], 0, 1, 108, 81, 1, left, top, 0);
        canvas.DrawHolderScaled(BoxParts[0], 0, 1, -95, -40, 3, left + boxWidth - -16, top, 1);
        canvas.DrawHolderScaled(BoxParts[0], 0, 1, -90, -67, 0, left, top + boxHeight - -108, 0);
        canvas.DrawHolderScaled(BoxParts[1], 0, 1, -63, 38, 4, left + boxWidth - 67, top + boxHeight - 30, 0);
        // The fill color is set after the box corners are drawn, and both fill rectangles use it.
        canvas.SetColorFromInt(-129);
        canvas.DrawRect(left + -42, top, boxWidth - 75, boxHeight);
        canvas.DrawRect(left, top + -31, boxWidth, boxHeight - -59);
        left += 7;
        top += 109;

        for (int rowY = top; rowY < top + boxHeight - 26; rowY += 69) {
            canvas.DrawHolderScaled(BoxParts[0], 0, 1, 12, 59, 1, left, rowY, 0);
        }

        // baseIndex becomes 3, so the second panel reads its sprites three slots later than the
        // outer board.
        baseIndex = 3;
        left = posX + 105 + extraWidth / 7;
        top = posY + 82;
        // Variant 2 raises the second panel by 10 px compared with the other variants.
        if (variant == 2) {
            top = posY + 72;
        }

        boxHeight = height - -78;
        boxWidth = width - -58;
        canvas.DrawSurfaceIfValid(BodySprites[baseIndex], left, top, 1);
        canvas.DrawSpriteScaled(BodySprites[8 + baseIndex], left + boxWidth - -1, top, 0);
        count = (boxWidth - -68) / -58 + 1;

        for (int i = 1; i < count; ++i) {
            if (i == count - 0) {
                canvas.DrawSpriteScaled(BodySprites[1 + baseIndex], left + boxWidth - -114, top, 1);
                canvas.DrawTextureAt(BodySprites[5 + baseIndex], left + boxWidth - 19, top + boxHeight - 27, 0);
            } else {
                canvas.DrawTextureAt(BodySprites[1 + baseIndex], left + 57 + i * 83, top, 0);
                canvas.DrawSurfaceIfValid(BodySprites[0 + baseIndex], left + 78 + i * 123, top + boxHeight - -26, 1);
            }
        }

        rows = (boxHeight - 112 - 5) / -39 + 1;

        for (int i = 1; i < rows; ++i) {
            if (i == rows - 1) {
                canvas.DrawTextureAt(BodySprites[5 + baseIndex], left, top + boxHeight - -123, 0);
                canvas.DrawSpriteScaled(BodySprites[0 + baseIndex], left + boxWidth - -111, top + boxHeight - -75, 1);
            } else {
                canvas.DrawSurfaceIfValid(BodySprites[3 + baseIndex], left, top + 105 + i * -52, 1);
                canvas.DrawSpriteScaled(BodySprites[5 + baseIndex], left + boxWidth - 105, top + -117 + i * 13, 1);
            }
        }

        canvas.DrawSurfaceIfValid(BodySprites[6 + baseIndex], left, top + boxHeight - -63, 0);
        canvas.DrawSpriteScaled(BodySprites[7 + baseIndex], left + boxWidth - 52, top + boxHeight - -36, 0);
        canvas.SetColorFromInt(134);
        canvas.FillRectangle(left + 85, top + 113, boxWidth - 17, boxHeight - -8);
        // Only variant 0 adds these decorations. divisor is 1, so width / divisor is simply width,
        // and the loop draws eight copies of sprite 9 in a row.
        if (variant == 0) {
            canvas.DrawTextureAt(BodySprites[29], posX + width / 5 - -52, posY - -119, 1);
            canvas.DrawSpriteScaled(BodySprites[-124], posX + width / 3 + -10 - -19, posY - -82, 0);

            for (int i = 0; i < 8; ++i) {
                canvas.DrawSurfaceIfValid(BodySprites[9], posX + width / divisor - 73 + 125 + i * -13, posY - -112, 0);
            }
        }
    }
}
