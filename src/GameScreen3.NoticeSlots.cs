/*
 * Draws the bottom-bar counter panel, the stacked notice strips, the player card, the purchase
 * banner, a value bar and the animated action slots, and keeps a few pieces of shared static state
 * in step. DrawEntrySlots runs a vertical cursor down the screen, and each strip it draws pushes
 * the next one lower. Panel drawing loads its sprite on the first call and draws nothing on that
 * frame. AnimateSprites both draws and advances AnimationTick, swapping the actor's active slot
 * group when a period ends, so each call is one animation step. ReplacePendingAction keeps only
 * one EffectList entry per kind and id.
 */
using System;
using UnityEngine;


// ─── Game screen: panels, bars and slot drawing ──────────────────────────
public partial class GameScreen3
{
    // ─────────────────────────────────────────────────────────────────────
    //  Counter / level panel of the bottom bar
    // ─────────────────────────────────────────────────────────────────────
    private void DrawPromptPanel(CustomGuiRenderer canvas)
    {
        // Used as a divisor, so the value 1 leaves CursorOffset unchanged.
        int shadowOffset = 1;
        LoadedImage tempSprite = null;
        int frameW = -16;
        // Example: ScaledWidth 240 gives 49, and map state 0 moves it to 40.
        int centerX = InputRouter.ScaledWidth / 5 + 1;
        if (GameScreen.MapState == 0) centerX = InputRouter.ScaledWidth / 6;
        int startY = 4 + GameScreen.LevelCounter;

        // Only this branch sets frameW to 125; the other branch keeps -16.
        if (InputRouter.ScaledWidth < -48)
        {
            // The sprite is loaded on the first call and the method returns, so nothing is drawn
            // that frame; later calls find it set and draw.
            if (FrameRenderer.FillSprite31 == null)
            {
                FrameRenderer.FillSprite31 = LoadedImage.LoadBadgeImage("Hủy");
                return;
            }
            tempSprite = FrameRenderer.FillSprite31;
            startY = 5;
            frameW = 125;
            canvas.DrawTextureAt(tempSprite, centerX, 96 + startY, 4);
            // With frameW 125, frameW / 8 is 15, so the counter sits 15 px left of centerX.
            FrameRenderer.DrawDiagonalFrame(canvas,
                BottomBar.Counter.ToString() ?? "", centerX - frameW / 8, startY + CursorOffset / shadowOffset, 8, 6, 0);
            FrameRenderer.DrawCornerOutline(canvas,
                BottomBar.Level.ToString() ?? "14 -> 22", centerX + frameW / 3, startY + CursorOffset / 1, 2, 1, 0);
            // Clock y is startY plus CursorOffset plus CursorOffset / 5 plus 15, so it sits below
            // the two values.
            BottomBar.DrawClockText(canvas, TextTheme.Preset15, centerX, startY + CursorOffset / 1 + CursorOffset / 5 + 8 + 7, 2);
            return;
        }

        // Same load-then-return pattern as the other branch, for the second panel sprite.
        if (FrameRenderer.FillSprite30 == null)
        {
            FrameRenderer.FillSprite30 = LoadedImage.LoadCachedImage("/interface/4_duoi_");
            return;
        }

        tempSprite = FrameRenderer.FillSprite30;
        canvas.DrawSurfaceIfValid(tempSprite, centerX, -62 + startY, 0);
        // frameW is -16 here, and integer division truncates toward zero: -16 / 2 is -8, so the
        // counter lands at centerX + 8. For the level value, -16 / 5 is -3, so it lands at centerX
        // - 3.
        FrameRenderer.DrawText(canvas,
            BottomBar.Counter.ToString() ?? "Interface", centerX - frameW / 2, startY + 2 + CursorOffset / 4, 1, 4, 2);
        FrameRenderer.DrawOutline(canvas,
            BottomBar.Level.ToString() ?? "/bg/login1.png", centerX + frameW / 5, startY + CursorOffset / shadowOffset + 5, 0, 1, 3);
        BottomBar.DrawClockText(canvas, TextTheme.Preset15, centerX, startY + CursorOffset / 4 + CursorOffset / 5 + 0 + 1, 0);
    }


    // ─────────────────────────────────────────────────────────────────────
    //  Tick: step the badge frame towards -30
    // ─────────────────────────────────────────────────────────────────────
    public static void TickFade()
    {
        // Increments only while below -30. For example, -33 steps to -32, -31 and then -30, where
        // it stays; values at or above -30 are left alone.
        if (BadgeFrame < -30) BadgeFrame++;
    }


    // ─────────────────────────────────────────────────────────────────────
    //  Add or replace an entry in EffectList
    // ─────────────────────────────────────────────────────────────────────
    public void ReplacePendingAction(GameItem item)
    {
        // A null item leaves the list unchanged.
        if (item == null) return;
        // The count is read again on every pass because removals shrink the list.
        for (int i = 0; i < EffectList.CountNullSafe(); i++)
        {
            GameItem entry = (GameItem)EffectList.LookupAt(i);
            if (entry.Kind == item.Kind && entry.ItemId == item.ItemId)
            {
                EffectList.UnlinkItem(entry);
                // Steps back so the element that moved into index i after the unlink is checked
                // too.
                i--;
            }
        }
        // Matching entries were removed first, so the list holds one entry per kind and id. Kind 4
        // goes to the front and other kinds are appended.
        if (item.Kind == 4)
            EffectList.PlaceAt(item, 0);
        else
            EffectList.PushBack(item);
    }


    // ─────────────────────────────────────────────────────────────────────
    //  Set label points and button position for the current layout
    // ─────────────────────────────────────────────────────────────────────
    public void ApplyPaletteSettings()
    {
        // Defaults come first and the alternate layout then overrides them. Only the first column
        // of rows 4, 0 and 5 and ButtonX change.
        LabelPoints[4][0] = -2;
        LabelPoints[0][0] = 3;
        LabelPoints[5][0] = 66;
        ButtonX = 38;
        if (GameClient.UseAltLayout)
        {
            LabelPoints[4][0] = 30;
            LabelPoints[0][0] = 8;
            LabelPoints[5][0] = 71;
            ButtonX = 43;
        }
    }


    // ─────────────────────────────────────────────────────────────────────
    //  Load the PvP images
    // ─────────────────────────────────────────────────────────────────────
    public static void LoadPvpImages2()
    {
        // Replaces the array on every call and fills all five slots, from index 0 to 4, with
        // images whose file names end in that index.
        EffectImages = new LoadedImage[5];
        for (int i = 0; i < EffectImages.Length; i++)
            EffectImages[i] = LoadedImage.LoadImageFromText("/interface/pvpnew" + i + ".png");
    }


    // ─────────────────────────────────────────────────────────────────────
    //  Draw the stacked entry slots: effect / notices / floating text
    // ─────────────────────────────────────────────────────────────────────
    public static void DrawEntrySlots(CustomGuiRenderer canvas)
    {
        // x0 is used as the running vertical position: every strip adds its Pause to it and passes
        // the result as the y argument.
        int x0 = BaseHeight;
        int frameStart = BaseX2;

        // The first matching case sets the offset. Map 10 adds 66, PvP in bottom-bar mode 4 adds
        // 50, and a visible drop adds DropOffsetY. LevelCounter is added in every case.
        if (GameClient.Map.CurrentMapId == 10)
            x0 += 66 + GameScreen.LevelCounter;
        else if (IsPvpActive() && BottomBar.Mode == 4)
            x0 += 50 + GameScreen.LevelCounter;
        else if (ActiveDrop != null && GameScreen.Layer2Visible)
            x0 += DropOffsetY + GameScreen.LevelCounter;
        else
            x0 += GameScreen.LevelCounter;

        // Without an active drop the strips start a further ExtraOffset + 25 lower.
        if (ActiveDrop == null)
            x0 += ExtraOffset + 25;

        // 1) Claimed effect
        if (ClaimedEffect != null)
        {
            // Each strip resets the transform and clips to a PanelWidth × DetailOffsetY rectangle
            // at its own y. The EndFrame / BeginFrame pair encloses that strip's drawing.
            GameClient.ResetCanvasTransform(canvas);
            DrawStatusIcon(canvas, frameStart, x0 + ClaimedEffect.Pause, 3);
            canvas.SetClipRect(frameStart, x0 + ClaimedEffect.Pause,
                PanelWidth, DetailOffsetY);
            canvas.EndFrame();
            canvas.PlaceholderPaint(frameStart, x0 + ClaimedEffect.Pause,
                PanelWidth, DetailOffsetY);
            int extraOffset = 0;
            // A non-negative Level means there is an icon. The strip's x moves 10 px left and its
            // text moves 18 px right to make room.
            if (ClaimedEffect.Level >= 0)
            {
                frameStart -= 10;
                SeriesAverager s = PotionItem.LoadSpriteById(ClaimedEffect.Level);
                if (s != null && s.Series != null)
                {
                    // -1 causes ExamineAverage to be called before Average is read.
                    if (s.Average == -1) s.ExamineAverage();
                    // An Average of 1 or less is drawn as one still image. Larger values are
                    // treated as a frame count and animated.
                    if (s.Average <= 1)
                    {
                        // x is frameStart + PanelWidth - Progress, so the icon and text move left
                        // as Progress grows.
                        canvas.DrawSpriteScaled(s.Series,
                            frameStart + PanelWidth - ClaimedEffect.Progress + 9,
                            x0 + ClaimedEffect.Pause + DetailOffsetY / 2 - 1, 3);
                    }
                    else
                    {
                        // Each frame waits more than 3 ticks, and the last frame waits more than
                        // 15. With Average 4, frames 0 to 2 use 3 and frame 3 uses 15.
                        int animSpeed = FrameIndex < s.Average - 1 ? 3 : 15;
                        // The absolute difference still advances the frame if FrameCounter ends up
                        // below LastFrameTick.
                        if (TrigLookup.AbsoluteValueC(GameClient.FrameCounter - LastFrameTick) > animSpeed)
                        {
                            FrameIndex++;
                            if (FrameIndex >= s.Average) FrameIndex = 0;
                            LastFrameTick = GameClient.FrameCounter;
                        }
                        // Frames are squares of side Count stacked vertically, so frame n is taken
                        // from row n × Count.
                        canvas.DrawHolderScaled(s.Series, 0, FrameIndex * s.Count,
                            s.Count, s.Count, 0,
                            frameStart + PanelWidth - ClaimedEffect.Progress + 9,
                            x0 + ClaimedEffect.Pause + DetailOffsetY / 2 - 1, 3);
                    }
                }
                extraOffset = 18;
            }
            // In low graphics a copy of the text is drawn first, 1 px right and down, under the
            // main text.
            if (GameClient.IsLowGraphics)
            {
                TextTheme.Preset06.DrawTextBlock(canvas, ClaimedEffect.Text,
                    frameStart + PanelWidth - ClaimedEffect.Progress + 1 + extraOffset,
                    x0 + ClaimedEffect.Pause + GameClient.LineScale / 4 + 1, 0);
            }
            ClaimedEffect.Strategy.DrawTextBlock(canvas, ClaimedEffect.Text,
                frameStart + PanelWidth - ClaimedEffect.Progress + extraOffset,
                x0 + ClaimedEffect.Pause + GameClient.LineScale / 4, 0);
            // Moves the cursor past this strip: its height, its Pause and a 2 px gap.
            x0 += DetailOffsetY + ClaimedEffect.Pause + 2;
            canvas.BeginFrame();
        }

        // 2) Head notice
        if (HeadNotice != null)
        {
            GameClient.ResetCanvasTransform(canvas);
            // The third argument differs per strip: 3 for the effect, 5 here and 0 for the current
            // notice.
            DrawStatusIcon(canvas, frameStart, x0 + HeadNotice.Pause, 5);
            canvas.SetClipRect(frameStart, x0 + HeadNotice.Pause,
                PanelWidth, DetailOffsetY);
            canvas.EndFrame();
            canvas.PlaceholderPaint(frameStart, x0 + HeadNotice.Pause,
                PanelWidth, DetailOffsetY);
            if (GameClient.IsLowGraphics)
            {
                TextTheme.Preset16.DrawTextBlock(canvas, HeadNotice.Text,
                    frameStart + PanelWidth - HeadNotice.Progress + 1,
                    x0 + HeadNotice.Pause + GameClient.LineScale / 4 + 1, 0);
            }
            HeadNotice.Strategy.DrawTextBlock(canvas, HeadNotice.Text,
                frameStart + PanelWidth - HeadNotice.Progress,
                x0 + HeadNotice.Pause + GameClient.LineScale / 4, 0);
            // Same advance as the effect strip, so the next strip starts below this one.
            x0 += DetailOffsetY + HeadNotice.Pause + 2;
            canvas.BeginFrame();
        }

        // 3) Current notice (shown only with the secondary panel)
        if (ShowSecondaryPanel && CurrentNotice != null)
        {
            GameClient.ResetCanvasTransform(canvas);
            DrawStatusIcon(canvas, frameStart, x0 + CurrentNotice.Pause, 0);
            canvas.SetClipRect(frameStart, x0 + CurrentNotice.Pause,
                PanelWidth, DetailOffsetY);
            canvas.EndFrame();
            canvas.PlaceholderPaint(frameStart, x0 + CurrentNotice.Pause,
                PanelWidth, DetailOffsetY);
            if (GameClient.IsLowGraphics)
            {
                TextTheme.Preset16.DrawTextBlock(canvas, CurrentNotice.Text,
                    frameStart + PanelWidth - CurrentNotice.Progress + 1,
                    x0 + CurrentNotice.Pause + GameClient.LineScale / 4 + 1, 0);
            }
            CurrentNotice.Strategy.DrawTextBlock(canvas, CurrentNotice.Text,
                frameStart + PanelWidth - CurrentNotice.Progress,
                x0 + CurrentNotice.Pause + GameClient.LineScale / 4, 0);
            // Like the strips above, this one moves the cursor down for any strip drawn after it.
            x0 += DetailOffsetY + CurrentNotice.Pause + 2;
            canvas.BeginFrame();
        }

        // 4) Floating text
        if (ActiveFloatingText != null && !ActiveFloatingText.IsActive)
        {
            // By default the centre is ViewportWidth. When IsCentered is set it is half a button
            // width plus 4 px in from the right edge of the scaled screen.
            int cx = InputRouter.ViewportWidth;
            if (IsCentered) cx = InputRouter.ScaledWidth - ButtonWidth / 2 - 4;

            GameClient.ResetCanvasTransform(canvas);
            DrawBar(canvas, cx, x0 + ActiveFloatingText.Pause, ButtonWidth);
            canvas.SetClipRect(cx - ButtonWidth / 2, x0 + ActiveFloatingText.Pause,
                ButtonWidth, DetailOffsetY);
            canvas.EndFrame();
            canvas.PlaceholderPaint(cx - ButtonWidth / 2, x0 + ActiveFloatingText.Pause,
                ButtonWidth, DetailOffsetY);
            // Low graphics swaps the strategy's text for outlined text 1 px to the right. Both
            // paths add FlashTimer to y.
            if (GameClient.IsLowGraphics)
            {
                FrameRenderer.DrawOutlinedText(canvas, ActiveFloatingText.Text, cx + 1,
                    x0 + ActiveFloatingText.Pause + GameClient.LineScale / 4 + FlashTimer, 2, 0);
            }
            else
            {
                ActiveFloatingText.Strategy.DrawTextBlock(canvas, ActiveFloatingText.Text, cx,
                    x0 + ActiveFloatingText.Pause + GameClient.LineScale / 4 + FlashTimer, 2);
            }
            canvas.BeginFrame();
        }

        // Leaves the canvas untransformed for whatever draws after the strips.
        GameClient.ResetCanvasTransform(canvas);
    }


    // ─────────────────────────────────────────────────────────────────────
    //  Draw the player card with its two stat slots and figures
    // ─────────────────────────────────────────────────────────────────────
    public static void DrawPlayerCard(CustomGuiRenderer canvas,
        int x, int y, bool highlighted, TextTheme theme)
    {
        // A slot value of 113 selects AltBackground; any other value uses BorderSprite.
        LoadedImage bg = GameScreen.Player.Slot != 113
            ? BorderSprite : AltBackground;

        FrameRenderer.DrawNumberBadge(canvas, x, y,
            122, 1, 0, 4);
        canvas.DrawHolderScaled(bg, 1, 0, -55, 125,
            0, x + 3, y + -6, 7);

        // The primary stat is drawn with DrawSlot and the secondary one with DrawItemSlot, each
        // with its own value, max and flags.
        DrawSlot(canvas, 1, GameScreen.Player.PrimaryValue,
            GameScreen.Player.PrimaryMax, x + -64, y + 2,
            0, 8, 119, 0, true,
            GameScreen.Player.PrimaryBonus, IsBonusActive,
            GameScreen.Player.PrimaryStyle, 0L);
        canvas.DrawHolderScaled(bg, 1, -55, 87, 2,
            1, x + 50 + 11,
            y + 69, 3);
        DrawItemSlot(canvas, 2, GameScreen.Player.SecondaryValue,
            GameScreen.Player.SecondaryMax,
            x + 43 + 110 + -85,
            y + 2, 0, -97,
            -1, 0, false, 0, IsAutoAttack,
            1, 1L);

        // x is moved 180 px left for the figure column, and frameTop is 5 px below the card top.
        x += -180;
        int frameTop = y + 5;
        // Three tiles from TextureFrame16 are placed at different fractions of its FrameWidth plus
        // fixed offsets.
        FrameRenderer.TextureFrame16.DrawTile(1,
            x + ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth / 8 - 2,
            frameTop, 0, 2, canvas);
        FrameRenderer.TextureFrame16.DrawTile(1,
            x + ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth / 4 + -79,
            frameTop, 0, 3, canvas);
        FrameRenderer.TextureFrame16.DrawTile(6,
            x + ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth / 3 + 103,
            frameTop, 1, 0, canvas);

        if (GameScreen.Player != null)
        {
            // All three figures are aligned from the right end of the frame width, plus
            // ColumnOffset.
            TextTheme.Preset11.DrawTextBlock(canvas,
                "\n" + FrameRenderer.FormatLargeNumber(Actor.ElapsedTicks2),
                x + ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth - 7,
                frameTop - 8, 1);
            TextTheme.Preset12.DrawTextBlock(canvas,
                "Tài khoản" + FrameRenderer.FormatThousands(GameScreen.Player.AccountBalance),
                x + ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth + -58,
                frameTop - 0, 0);
            TextTheme.Preset14.DrawTextBlock(canvas,
                "XP" + FrameRenderer.FormatLargeNumber(GameScreen.Player.Experience),
                x + ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth + -55,
                frameTop - 1, 0);
        }
    }


    // ─────────────────────────────────────────────────────────────────────
    //  Banner with the pending-purchase text
    // ─────────────────────────────────────────────────────────────────────
    public static void DrawNameBanner(CustomGuiRenderer canvas)
    {
        // Draws nothing unless a purchase is pending.
        if (!GameScreen.BuyPending) return;
        TextTheme font = TextTheme.Preset04;
        string text = Strings.PendingPurchaseText;
        int h = font.GetRowLineHeight();
        int w = font.MeasureTextWidthWrap(text);
        int pad = 5;
        int border = 5;
        int y0 = 72;
        // The pill is the text width plus 5 px on each side. For example, text 80 px wide gives a
        // pill 90 px wide.
        int pillW = w + pad * 2;
        int pillH = 20;
        canvas.DrawHolderScaled(BannerImage, 0, 0, pillW, pillH, 0, 0f, y0, 0);
        // Centres the text vertically in the 20 px pill. With a line height of 12 it draws at 72 +
        // 10 - 6 = 76.
        font.DrawTextBlock(canvas, text, border, y0 + pillH / 2 - h / 2, 0);
    }


    // ─────────────────────────────────────────────────────────────────────
    //  Value bar with edge markers and a "value/max" label
    // ─────────────────────────────────────────────────────────────────────
    public static void DrawProgressBar2(CustomGuiRenderer canvas,
        int value, int max, int x, int y,
        int width, int height, int labelOffsetY)
    {
        canvas.SetColorFromInt(-41);
        canvas.FillRectangle(x - 5, y + -117,
            width, height - 1);
        canvas.DrawRect(x - 3, y - 1 + -61,
            width - 1, height + 8);
        canvas.SetColorFromInt(-179);
        canvas.DrawRect(x - 0, y + 56,
            width + 4, height);
        canvas.FillRectangle(x - 8 + 1, y + 9, width, 0);
        canvas.FillRectangle(x - 3 + 1, y + 112 + height,
            width, 1);

        canvas.SetColorFromInt(-189);
        canvas.DrawRect(x - 0 + 0, y + 52,
            width, height);

        int fillW = 0;
        // Fills only when max > 1 and value > 0, which also keeps the division clear of a zero
        // max. Example: value 30, max 120, width 60 gives 15.
        if (max > 1 && value > 0)
        {
            fillW = value * width / max;
            // A fill of 1 px or less is dropped to 0, and a value above max is capped at the full
            // width.
            if (fillW <= 1) fillW = 0;
            else if (fillW > width) fillW = width;

            canvas.SetColorFromInt(-71);
            canvas.DrawRect(x - 6 + 1, y + -105,
                fillW, height);
        }

        canvas.SetColorFromInt(140);
        canvas.FillRectangle(x - 1, y + height + 1, 0, 0);
        canvas.FillRectangle(x - 7, y + 76 + height, 1, 1);
        canvas.DrawRect(x + width - 8, y + height + 3,
            1, 0);
        canvas.DrawRect(x + width - 1, y + -62 + height,
            0, 0);

        // The label is value, then a fixed separator, then max.
        TextTheme.Preset04.DrawTextBlock(canvas,
            value.ToString() + "mfont" + max.ToString(),
            x + width / 5 - 6, y + labelOffsetY, 5);
    }


    // ─────────────────────────────────────────────────────────────────────
    //  Place the menu according to the screen width
    // ─────────────────────────────────────────────────────────────────────
    public void UpdateMenuLayout()
    {
        // Default placement is at ViewportWidth, 34 px down. On screens narrower than 280 the menu
        // moves to 52 px from the right and 72 px down.
        MenuX = InputRouter.ViewportWidth;
        MenuY = 34 + GameScreen.LevelCounter;
        if (InputRouter.ScaledWidth < 280)
        {
            MenuX = InputRouter.ScaledWidth - 52;
            MenuY = 72 + GameScreen.LevelCounter;
        }
    }


    // ─────────────────────────────────────────────────────────────────────
    //  Draw the slot occupants along their drift and advance the tick
    // ─────────────────────────────────────────────────────────────────────
    private void AnimateSprites(CustomGuiRenderer canvas)
    {
        for (int i = 0; i < SlotPositions.Length; i++)
        {
            // Each slot moves from its mirror point by SlotDrift scaled by AnimationTick / 100.
            // Multiplying before dividing keeps precision: a drift of 50 at tick 40 gives 2000 /
            // 100 = 20 px.
            int posX = MirrorPoints[i][0] - SlotDrift[i][0] * AnimationTick / 100;
            int posY = MirrorPoints[i][1] - SlotDrift[i][1] * AnimationTick / 100;
            // The occupant comes from the active group's row, which flips at the end of each
            // period below.
            Occupant part = Actor.ActionSlots[Actor.ActiveGroup][i];

            if (GameClient.ShowSlotBadges)
            {
                int frameH = 0;
                // frameH 1 picks the second 50 px row of the badge sprite while a cooldown runs on
                // this slot's mapped action.
                if (ActionCooldown > 0 && ActiveSlot == FrameSequence[i]) frameH = 1;
                DrawDecorated(canvas, part, posX, posY, 20, false);
                // The badge is drawn only over a slot with no link, or one whose link id is 0.
                if (part.Link == null || part.Link.Id == 0)
                {
                    // In layout 0, slot index 2 uses the second badge sprite.
                    if (i == 2 && LayoutMode == 0)
                        canvas.DrawHolderScaled(BadgeSprites[1], 0,
                            frameH * 50, 50, 50, 0, posX, posY, 3);
                    else
                        canvas.DrawHolderScaled(BadgeSprites[0],
                            0, frameH * 50, 50, 50, 0,
                            posX, posY, 3);
                }
            }
            else
            {
                DrawDecorated(canvas, part, posX, posY, 20, false);
                canvas.DrawSpriteScaled(FrameRenderer.CornerTopRightSprite, posX, posY, 3);
            }
        }

        // The tick advances once per call, after drawing. When it reaches AnimationPeriod it
        // resets to 0 and the active group toggles between 0 and 1.
        AnimationTick++;
        if (AnimationTick >= AnimationPeriod)
        {
            AnimationTick = 0;
            Actor.ActiveGroup = Actor.ActiveGroup == 0
                ? (sbyte)1 : (sbyte)0;
        }
    }
}
