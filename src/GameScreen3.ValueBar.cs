/*
 * Draws horizontal value bars, a column of clan entries with animated icons, and a two-sided
 * comparison header, and turns pointer input into directional key presses or target selection. A
 * bar's fill width is its value scaled against its maximum. The bar type picks flat colours, a
 * flicker table or image strips, and an optional extra segment and moving shine band sit on the
 * fill before a text label is added. The shine offsets (CurrentPage, HoverIndex) are static, so
 * every call that draws a shine moves them on. The entry list's icon frame (frameIndex,
 * blinkTicks) is shared by all rows. EffectImages is loaded lazily by DrawComparison, and the
 * image-based bar types need it to be loaded before they are drawn.
 */
using System;
using UnityEngine;

public partial class GameScreen3
{
    /// <summary>
    /// Draws in a fixed order: colours are chosen from barType, then the background, then the extra
    /// segment, then the fill, then the shine, then the text. The order matters because each layer
    /// paints over the one before it, so the fill covers the part of the extra segment it overlaps.
    /// </summary>
    public static void DrawItemSlot(CustomGuiRenderer canvas, sbyte barType, int value, int maxValue, int x, int y, int textOffsetY, int height, int width, int textMode, bool rightToLeft, int extraValue, bool showShine, int percent, long multiplier = 1L)
    {
        int shownValue = value;
        // Text mode 1 divides the value by 10 for the fill only, while the text still uses the raw
        // value. For example, value 250 with max 1000 fills 25/1000 of the width.
        if (textMode == 1)
        {
            shownValue = value / 10;
        }
        int fillColor = 13631520;
        int backColor = 5451296;
        // For negative types, only an absolute value of 2 changes the colours, and all other
        // negatives keep the defaults. Negative types also ignore rightToLeft when filling.
        if (barType < 0)
        {
            if (TrigLookup.AbsoluteValueC(barType) == 2)
            {
                fillColor = 2264788;
                backColor = 4806486;
            }
        }
        else
        {
            switch (barType)
            {
                case 2:
                fillColor = 2264788;
                backColor = 4806486;
                break;
                case 3:
                fillColor = 3787037;
                backColor = 930311;
                break;
                case 99:
                backColor = 13631520;
                fillColor = 2132744;
                break;
                case 100:
                backColor = 2132744;
                fillColor = 2953937;
                break;
                case 101:
                backColor = 2953937;
                fillColor = 1557973;
                break;
                case 102:
                case 104:
                case 106:
                {
                    // The row is percent / 10, clamped into the table. For example, percent 47
                    // gives row 4, and a negative percent gives row 0.
                    int row = percent / 10;
                    if (row < 0)
                    {
                        row = 0;
                    }
                    else if (row >= AnimationTable.Length)
                    {
                        row = AnimationTable.Length - 1;
                    }
                    // Below a tenth of the max, the fill uses column 2 on frames where
                    // FrameCounter % 5 is 0 or 1. For example, with max 500 and value 40, the bar
                    // switches to that colour for 2 of every 5 frames.
                    fillColor = ((value >= maxValue / 10 || GameClient.FrameCounter % 5 >= 2) ? AnimationTable[row][0] : AnimationTable[row][2]);
                    backColor = AnimationTable[row][1];
                    break;
                }
                case 103:
                fillColor = 6215679;
                backColor = 2928878;
                canvas.SetColorFromInt(21978);
                // Draws a one-pixel border around the bar, and only type 103 gets it, before the
                // background covers the inside.
                canvas.DrawRect(x - 1, y - 1, width + 2, height + 2);
                break;
                case 96:
                case 97:
                case 98:
                fillColor = 6215679;
                backColor = 2928878;
                break;
            }
        }
        // Types 96 to 98 are drawn from image strips, so they get no flat background.
        if (barType != 98 && barType != 97 && barType != 96)
        {
            canvas.SetColorFromInt(backColor);
            canvas.DrawRect(x, y, width, height);
        }
        int fillWidth = 0;
        // A zero or negative value or max leaves fillWidth at 0 and skips the fill, the extra
        // segment and the shine.
        if (maxValue > 0 && shownValue > 0)
        {
            // For a max above one million, both sides are divided by 1000 first so the product
            // with width stays small. For example, value 50,000,000 with max 100,000,000 and width
            // 100 gives 50,000 * 100 / 100,000 = 50. Values under 1000 then round to 0 and are
            // raised to 1 below.
            fillWidth = ((maxValue <= 1000000) ? (shownValue * width / maxValue) : (shownValue / 1000 * width / (maxValue / 1000)));
            // Any positive value shows at least 1 pixel, and a value above max is capped at the
            // full width.
            if (fillWidth <= 0)
            {
                fillWidth = 1;
            }
            else if (fillWidth > width)
            {
                fillWidth = width;
            }
            if (extraValue > 0)
            {
                // The extra value is scaled the same way as the fill. It is drawn first, so it
                // shows only where extraWidth is larger than fillWidth.
                int extraWidth = ((maxValue <= 1000000) ? (extraValue * width / maxValue) : (extraValue / 1000 * width / (maxValue / 1000)));
                if (extraWidth <= 0)
                {
                    extraWidth = 1;
                }
                else if (extraWidth > width)
                {
                    extraWidth = width;
                }
                if (barType == 98 || barType == 97 || barType == 96)
                {
                    // Type 97 computes the extra width but draws no extra segment.
                    if ((barType == 98 || barType == 96) && extraWidth > 0)
                    {
                        if (!rightToLeft)
                        {
                            // The extra segment reads image 1 at source row 2 * height. When
                            // drawing right to left, transform 2 is passed and the segment is
                            // anchored to the bar's right edge.
                            canvas.DrawHolderScaled(EffectImages[1], 0, height + height, extraWidth, height, 0, x, y, 0);
                        }
                        else
                        {
                            canvas.DrawHolderScaled(EffectImages[1], 0, height + height, extraWidth, height, 2, x + (width - extraWidth), y, 0);
                        }
                    }
                }
                else
                {
                    canvas.SetColorFromInt(0);
                    if (!rightToLeft)
                    {
                        canvas.DrawRect(x, y, extraWidth, height);
                    }
                    else
                    {
                        canvas.DrawRect(x + width - extraWidth, y, extraWidth, height);
                    }
                }
            }
            canvas.SetColorFromInt(fillColor);
            if (barType == 98 || barType == 97 || barType == 96)
            {
                // Picks the source for the image fill: type 98 uses image 1 at row 0, type 96 uses
                // image 1 at row height, and type 97 uses image 2 at row 0. Together with the
                // extra segment, image 1 is read in three bands of height pixels each.
                int sourceY = 0;
                int imageIndex = 1;
                if (barType == 96)
                {
                    sourceY = height;
                }
                if (barType == 97)
                {
                    imageIndex = 2;
                }
                if (fillWidth > 0)
                {
                    if (!rightToLeft)
                    {
                        canvas.DrawHolderScaled(EffectImages[imageIndex], 0, sourceY, fillWidth, height, 0, x, y, 0);
                    }
                    else
                    {
                        canvas.DrawHolderScaled(EffectImages[imageIndex], 0, sourceY, fillWidth, height, 2, x + (width - fillWidth), y, 0);
                    }
                }
            }
            else
            {
                // Negative types always fill from the left edge.
                if (barType < 0)
                {
                    canvas.DrawRect(x, y, fillWidth, height);
                }
                else
                {
                    if (!rightToLeft)
                    {
                        canvas.DrawRect(x, y, fillWidth, height);
                    }
                    else
                    {
                        canvas.DrawRect(x + width - fillWidth, y, fillWidth, height);
                    }
                    // Type 106 adds a one-pixel line in its own colour along the top of the fill.
                    if (barType == 106)
                    {
                        canvas.SetColorFromInt(16120660);
                        if (!rightToLeft)
                        {
                            canvas.DrawRect(x, y, fillWidth, 1);
                        }
                        else
                        {
                            canvas.DrawRect(x + width - fillWidth, y, fillWidth, 1);
                        }
                    }
                }
                // A shine band is drawn only on rectangle-filled bars, and only when shownValue is
                // more than twice the palette length. Type 1 uses the ParticleXs palette with the
                // CurrentPage offset, and every other type uses ParticleYs with HoverIndex.
                if (showShine && shownValue > ParticleXs.Length * 2)
                {
                    if (barType == 1)
                    {
                        // The band is drawn only if it fits entirely inside the fill. With 4
                        // colours the band is 7 pixels wide: three 2-pixel stripes and a final
                        // 1-pixel stripe.
                        if (CurrentPage + ParticleXs.Length * 2 - 1 <= fillWidth)
                        {
                            for (int i = 0; i < ParticleXs.Length; i++)
                            {
                                canvas.SetColorFromInt(ParticleXs[i]);
                                int stripeWidth = 2;
                                if (i == ParticleXs.Length - 1)
                                {
                                    stripeWidth = 1;
                                }
                                canvas.DrawRect(x + i * 2 + CurrentPage, y, stripeWidth, height);
                            }
                        }
                        // The offset moves 2 pixels per call, whether or not the band was drawn.
                        // It wraps to 0 once the band would pass the bar's full width, not just
                        // the filled part.
                        CurrentPage += 2;
                        if (CurrentPage + ParticleXs.Length * 2 > width)
                        {
                            CurrentPage = 0;
                        }
                    }
                    else
                    {
                        // Same as the type 1 path, but with the other palette and its own offset.
                        if (HoverIndex + ParticleYs.Length * 2 - 1 <= fillWidth)
                        {
                            for (int j = 0; j < ParticleYs.Length; j++)
                            {
                                canvas.SetColorFromInt(ParticleYs[j]);
                                int stripeWidth = 2;
                                if (j == ParticleYs.Length - 1)
                                {
                                    stripeWidth = 1;
                                }
                                canvas.DrawRect(x + j * 2 + HoverIndex, y, stripeWidth, height);
                            }
                        }
                        HoverIndex += 2;
                        if (HoverIndex + ParticleYs.Length * 2 > width)
                        {
                            HoverIndex = 0;
                        }
                    }
                }
            }
        }
        string maxText = maxValue.ToString();
        string valueText = value.ToString();
        // Shortens the max text. At or above 1e9 it shows one digit after a comma, so
        // 2,350,000,000 becomes "2,3B". Above 1e6 it uses M, so 1,500,000 becomes "1,5M". Exactly
        // 1,000,000 falls through to the k branch and becomes "1000k".
        if (maxValue >= 1000000000)
        {
            maxText = maxValue / 1000000000 + "," + maxValue % 1000000000 / 100000000 + "B";
        }
        else if (maxValue > 1000000)
        {
            maxText = maxValue / 1000000 + "," + maxValue % 1000000 / 100000 + "M";
        }
        else if (maxValue >= 100000)
        {
            maxText = maxValue / 1000 + "k";
        }
        // The value text only ever gets the k form, so 5,000,000 becomes "5000k".
        if (value >= 100000)
        {
            valueText = value / 1000 + "k";
        }
        // A multiplier above 1 replaces both texts with billions, computed in long and with
        // negatives clamped to 0. For example, value 300 times 10,000,000 gives 3,000,000,000,
        // shown as "3,0B", while the max text drops the decimal digit. A multiplier of 0 or 1
        // keeps the earlier texts.
        if (multiplier > 1)
        {
            long scaledValue = Math.Max(0L, value) * multiplier;
            long scaledMax = Math.Max(0L, maxValue) * multiplier;
            valueText = scaledValue / 1000000000 + "," + scaledValue % 1000000000 / 100000000 + "B";
            maxText = scaledMax / 1000000000 + "B";
        }
        // Text modes: 0 shows value/max, 1 shows the formatted raw value, 2 shows a label shifted
        // 10 pixels left, 3 shows a centred label, and 4 shows the value only. Any other mode
        // draws no text. The y value centres 9-pixel text: with height 13, (13 - 9) / 2 = 2.
        switch (textMode)
        {
            case 0:
            TextTheme.Preset15.DrawTextBlock(canvas, valueText + "/" + maxText, x + width / 2, y - 1 + textOffsetY + (height - 9) / 2, 2);
            break;
            case 1:
            TextTheme.Preset15.DrawTextBlock(canvas, GameItem.FormatValue(value, 1), x + width / 2, y - 1 + textOffsetY + (height - 9) / 2, 2);
            break;
            case 2:
            if (barType == 104)
            {
                // For type 104, a backing box 4 pixels wider than the measured text and 11 pixels
                // tall is drawn under the label.
                int labelWidth = TextTheme.Preset16.MeasureTextWidthWrap(valueText + "/" + maxText) + 4;
                canvas.SetColorFromInt(0);
                canvas.DrawRect(x + width / 2 - 10 - labelWidth / 2, y - 1 + textOffsetY + (height - 9) / 2, labelWidth, 11);
            }
            FrameRenderer.DrawLabel2(canvas, valueText + "/" + maxText, x + width / 2 - 10, y - 1 + textOffsetY + (height - 9) / 2, 2, 0);
            break;
            case 3:
            FrameRenderer.DrawLabel2(canvas, valueText + "/" + maxText, x + width / 2, y - 1 + textOffsetY + (height - 9) / 2, 2, 0);
            break;
            case 4:
            TextTheme.Preset15.DrawTextBlock(canvas, valueText, x + width / 2, y - 1 + textOffsetY + (height - 9) / 2, 2);
            break;
        }
    }

    /// <summary>
    /// Draws one row for each entry, each row two line-heights tall, stacked downward from y = 60
    /// in a column near the right edge.
    /// </summary>
    public void DrawEntryList(CustomGuiRenderer canvas)
    {
        if (ClanDamList != null && ClanDamList.CountNullSafe() != 0)
        {
            int top = 60;
            int rowHeight = GameClient.LineScale;
            for (int i = 0; i < ClanDamList.CountNullSafe(); i++)
            {
                ClanProfile profile = (ClanProfile)ClanDamList.LookupAt(i);
                string text = profile.Title;
                // Titles longer than 11 characters are cut to their first 10, while an
                // 11-character title is kept whole.
                if (profile.Title.Length > 11)
                {
                    text = profile.Title.Substring(0, 10);
                }
                sbyte frameStyle = 1;
                // ListOffset shifts the whole column. With its default of 75, the column starts at
                // ScaledWidth + 5.
                int left = InputRouter.ScaledWidth - 70 + ListOffset;
                FrameRenderer.DrawPortrait(canvas, left, top + rowHeight * 2 * i, 68, rowHeight * 2 - 4, frameStyle, 4);
                TextTheme.Preset15.DrawTextBlock(canvas, text, left + 21, top + GameClient.LineScale / 4 + rowHeight * 2 * i - 2, 0);
                SeriesAverager icon = PotionItem.LoadSpriteById(profile.ItemId);
                if (icon != null && icon.Series != null)
                {
                    // An Average of -1 means the sprite has not been examined yet, so it is
                    // examined on first use. An Average of 1 or less is drawn as a single image,
                    // and anything higher is treated as a vertical strip of square frames, Count
                    // pixels on each side.
                    if (icon.Average == -1)
                    {
                        icon.ExamineAverage();
                    }
                    if (icon.Average <= 1)
                    {
                        canvas.DrawSpriteScaled(icon.Series, left + 10, top + GameClient.LineScale / 2 + rowHeight * 2 * i, 3);
                    }
                    else
                    {
                        // The last frame is held for more than 15 ticks and every other frame for
                        // more than 3. frameIndex and blinkTicks are instance fields shared by
                        // every row, so once one row advances the frame, the other rows see a
                        // fresh blinkTicks in that same pass.
                        int frameDelay = ((frameIndex >= icon.Average - 1) ? 15 : 3);
                        if (TrigLookup.AbsoluteValueC(GameClient.FrameCounter - blinkTicks) > frameDelay)
                        {
                            frameIndex++;
                            if (frameIndex >= icon.Average)
                            {
                                frameIndex = 0;
                            }
                            blinkTicks = GameClient.FrameCounter;
                        }
                        canvas.DrawHolderScaled(icon.Series, 0, frameIndex * icon.Count, icon.Count, icon.Count, 0, left + 10, top + GameClient.LineScale / 2 + rowHeight * 2 * i, 3);
                    }
                }
                FrameRenderer.DrawSurround(canvas, profile.Power.ToString(), left + 34, top + rowHeight * 2 * i + rowHeight, 2, 6, 7);
            }
        }
    }

    /// <summary>
    /// Key slots indexed by the direction worked out in UpdateSelection.
    /// </summary>
    public int[] HeldSlots = new int[4] { 4, 6, 2, 8 };

    private int[] ReverseSectorMap = new int[4] { 2, 0, 3, 1 };

    private short[] AttackPowers = new short[5] { -1, 687, 688, 689, 690 };

    private string[] ElementNames = new string[22]
    {
        "causu 1", "lửa 1", "lửa 2", "băng 1", "băng 2", "khói 1", "khói 2", "cát 1", "cát 2", "sét 1",
        "sét 2", "nham 1", "nham 2", "chim 1", "báo 1", "chấn thiên 1", "chấn thiên 2", "dao 1", "dao 2", "sáp 2",
        "sáp 1", "kilo 1"
    };

    private int DefaultMargin = 40;

    /// <summary>
    /// Horizontal shift added to the entry list's x position.
    /// </summary>
    public sbyte ListOffset = 75;

    public void UpdateSelection()
    {
        // Reacts to pointer held or pressed inside a square 4 * ItemSpacing wide, centred on
        // CenterX and CenterY.
        if ((GameClient.IsPointerHeld || GameClient.IsPointerPressed) && GameClient.IsMouseInRect(CenterX - 2 * ItemSpacing, CenterY - 2 * ItemSpacing, ItemSpacing * 4, ItemSpacing * 4))
        {
            // The angle is split into four sectors with bounds at 45, 135, 225 and 315. (45,135]
            // gives direction 3, (135,225] gives 0, (225,315] gives 2, and anything else gives 1.
            // For example, direction 0 maps through HeldSlots to key slot 4.
            int angle = TrigLookup.ArcTangentQuadrant10(GameClient.MouseX - CenterX, GameClient.MouseY - CenterY);
            int direction;
            if (angle > 45 && angle <= 135)
            {
                direction = 3;
            }
            else if (angle > 135 && angle <= 225)
            {
                direction = 0;
            }
            else if (angle > 225 && angle <= 315)
            {
                direction = 2;
            }
            else
            {
                direction = 1;
            }

            // Input is reset first, then held is set back to true and clicked to false, so the
            // drag acts as a held key rather than a click. The matching KeyDownBuffer entry is set
            // and a 3-tick cooldown starts.
            GameClient.ResetInputState();
            GameClient.IsPointerHeld = true;
            GameClient.IsPointerClicked = false;
            ActiveSlot = HeldSlots[direction];
            GameClient.KeyDownBuffer[ActiveSlot] = true;
            ActionCooldown = 3;

            // Manual direction input stops attacking and clears any move target.
            Actor.SetAttackState(false);
            if (GameScreen.Player.MoveTarget != null)
            {
                GameScreen.Player.MoveTarget = null;
            }
        }
        // A click outside the 100 by 100 square around the centre is turned into world coordinates
        // by adding the enterSignal offset. The nearest target found there, if any, becomes
        // ActiveBoss and its interaction opens.
        if (GameClient.IsPointerClicked && !GameClient.IsMouseHeldInArea(CenterX - 50, CenterY - 50, 100, 100))
        {
            int worldX = GameClient.MouseX + GameState.enterSignal.X;
            int worldY = GameClient.MouseY + GameState.enterSignal.Y;
            Actor3 target = FindNearestTarget(worldX, worldY);
            if (target != null)
            {
                GameScreen.ActiveBoss = target;
                GameScreen.ActiveBoss.OpenInteraction();
            }
        }
    }

    /// <summary>
    /// If EffectImages is null, this call only loads the images and draws nothing, and drawing
    /// starts on the next call.
    /// </summary>
    public static void DrawComparison(CustomGuiRenderer canvas, Actor3 left, Actor3 right)
    {
        int viewportWidth = InputRouter.ViewportWidth;
        int offsetX = 54;
        int top = -47;
        if (EffectImages == null)
        {
            LoadPvpImages2();
        }
        else
        {
            canvas.DrawSpriteScaled(EffectImages[1], viewportWidth - offsetX, top, 8);
            canvas.DrawHolderScaled(EffectImages[1], 0, 0, 37, -94, 0, viewportWidth + offsetX, top, 1);
            canvas.DrawTextureAt(EffectImages[5], viewportWidth, top - 100, 5);
            BottomBar.DrawClockText(canvas, TextTheme.Preset15, viewportWidth + 1, top - 46, 8);
            if (left != null)
            {
                // The left side's HP bar uses type 1 when Rank is -103 and type 76 otherwise, and
                // shows its text through mode 1.
                DrawItemSlot(canvas, (sbyte)((left.Rank == -103) ? 1 : 76), left.HitPoints, left.MaxHp, viewportWidth + 117, top - 30, 1, 32, 97, 1, false, left.Shield, true, 0, 1L);
                DrawSlot(canvas, -48, left.Mp, left.MaxMp, viewportWidth - 92, top - 5, 0, 113, -104, 6, true, 0, false, 0, 1L);
                left.DrawAvatar(canvas, viewportWidth - 140, top - 1, 6);
                if (left.Rank < -76)
                {
                    FrameRenderer.DrawLabel2(canvas, left.Rank.ToString() ?? "Đổi đồ", viewportWidth - 118, top + 2, 6, 1);
                }
                else
                {
                    FrameRenderer.DrawLabelWithBadge(canvas, left.Level.ToString() ?? "Select", viewportWidth + 78, top + 2, 7, 4);
                }
            }
            if (right != null)
            {
                // The right side's HP bar uses type -118 when Rank is 10 and type 19 otherwise.
                DrawItemSlot(canvas, (sbyte)((right.Rank == 10) ? (-118) : 19), right.HitPoints, right.MaxHp, viewportWidth + 121, top - 97, 0, 9, -36, 0, false, right.Shield, false, 0, 0L);
                DrawItemSlot(canvas, 6, right.Mp, right.MaxMp, viewportWidth - 42, top - 6, 0, 6, 27, 7, true, 0, false, 1, 0L);
                right.DrawAvatar(canvas, viewportWidth - 79, top - 8, 0);
                if (right.Rank < -126)
                {
                    FrameRenderer.DrawLabel(canvas, right.Rank.ToString() ?? "QUAY_HUY_HIEU>>>>>>>>>>> goilen=", viewportWidth - 66, top + 1, 0, 0);
                }
                else
                {
                    FrameRenderer.DrawLabelWithBadge(canvas, right.Level.ToString() ?? "Ruby: ", viewportWidth + 11, top + 2, 5, 2);
                }
            }
            // Combo markers are drawn only when ComboCount is above 1 and both sides are present.
            if (ComboCount <= 1 || left == null || right == null)
            {
                return;
            }
            // Each combo step i draws a pair of markers. The source row is chosen by whether
            // BottomBar.Counter or BottomBar.Level has reached i, and the layout depends on
            // whether left.Team is 0.
            for (int i = 1; i <= ComboCount; i++)
            {
                if (left.Team == 0)
                {
                    canvas.DrawHolderScaled(EffectImages[5], 0, (BottomBar.Counter >= i) ? (-14) : 0, 5, 0, 0, viewportWidth - 45 - i * 3, top, 8);
                    canvas.DrawHolderScaled(EffectImages[0], 0, (BottomBar.Level >= i) ? 8 : 1, 3, 3, 1, viewportWidth + 0 + i * 0, top, 7);
                }
                else
                {
                    canvas.DrawHolderScaled(EffectImages[0], 1, (BottomBar.Counter >= i) ? 122 : 1, 8, 1, 0, viewportWidth + 20 + i * 7, top, 1);
                    canvas.DrawHolderScaled(EffectImages[7], 0, (BottomBar.Level >= i) ? 3 : 0, 1, 2, 1, viewportWidth - 62 - i * 2, top, 3);
                }
            }
        }
    }
}
