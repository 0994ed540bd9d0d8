/*
 * Draws the game screen's heads-up overlays and handles a few of its inputs. It covers the
 * two-player duel header, a row of tile symbols, the status panel, the player banner with HP, MP
 * and currency, the boss info panel and effect card slots. It also dispatches menu command ids and
 * steps a sliding list offset. Several methods run as per-frame state machines on shared fields:
 * DrawCardRow advances HighlightIndex, HeaderX, CursorFrame and AnimationFrames on every call.
 * DrawCardSlots clears and then sets IsBonusActive and IsAutoAttack, and DrawPlayerBanner reads
 * them, so the banner shows whatever the last DrawCardSlots call left.
 */
using System;
using UnityEngine;

public partial class GameScreen3
{
    /// <summary>
    /// Lays out both duel panels around one center x. Every later position is an offset from
    /// screenCenterX, so the left and right halves mirror each other only through the signs of
    /// those offsets.
    /// </summary>
    public static void DrawDuelPanels(CustomGuiRenderer renderer, Actor3 leftPlayer, Actor3 rightPlayer)
    {
        // ViewportWidth is used as the horizontal center of the header, not as its width.
        int screenCenterX = InputRouter.ViewportWidth;
        int panelHalfWidth = 84;
        int panelY = 30;

        // If the images are not loaded, it requests them and returns without drawing anything.
        // Nothing appears until a later call finds EffectImages set, and all later indexing into
        // EffectImages relies on this guard.
        if (EffectImages == null)
        {
            LoadPvpImages2();
            return;
        }

        renderer.DrawSpriteScaled(EffectImages[0], screenCenterX - panelHalfWidth, panelY, 3);
        // The right panel uses the same image as the left one, drawn from the region 0,0 sized
        // 129x40 with transform argument 2, 84 px right of center, so both sides share one asset.
        renderer.DrawHolderScaled(EffectImages[0], 0, 0, 129, 40, 2, screenCenterX + panelHalfWidth, panelY, 3);
        renderer.DrawSpriteScaled(EffectImages[4], screenCenterX, panelY - 12, 3);
        // The value sits one pixel right of center and 17 px above panelY, inside the
        // EffectImages[4] badge drawn 12 px above the panel.
        BottomBar.DrawAdelValue(renderer, TextTheme.Preset15, screenCenterX + 1, panelY - 5 - 12, 2);

        if (leftPlayer != null)
        {
            // The left HP bar is 87 wide. Its first argument is 96 only when Level is exactly 100,
            // so level 99 or 101 both pass 98. The false flag marks the left side, and bonus HP is
            // passed through.
            DrawItemSlot(
                renderer,
                (sbyte)(leftPlayer.Level == 100 ? 96 : 98),
                leftPlayer.HitPoints,
                leftPlayer.MaxHp,
                screenCenterX - 110,
                panelY - 16,
                0,
                9,
                87,
                0,
                false,
                leftPlayer.BonusHp,
                true,
                0,
                1L
            );

            // The left MP bar is narrower (50) and sits 14 px lower than the HP bar. It always
            // passes 97 and no bonus value.
            DrawItemSlot(
                renderer,
                97,
                leftPlayer.Mp,
                leftPlayer.MaxMp,
                screenCenterX - 112 + 5,
                panelY - 2,
                0,
                9,
                50,
                4,
                false,
                0,
                true,
                0,
                1L
            );

            leftPlayer.DrawHead(renderer, screenCenterX - 130, panelY - 4, 2);
            // Below level 100 the level number is shown. From 100 upward the rebirth count is
            // shown instead, in style 5 and one pixel further right.
            if (leftPlayer.Level < 100)
            {
                FrameRenderer.DrawLabel2(
                    renderer,
                    leftPlayer.Level.ToString() ?? "",
                    screenCenterX - 116,
                    panelY + 6,
                    2,
                    0
                );
            }
            else
            {
                FrameRenderer.DrawLabel2(
                    renderer,
                    leftPlayer.RebirthCount.ToString() ?? "",
                    screenCenterX - 115,
                    panelY + 6,
                    2,
                    5
                );
            }
        }

        if (rightPlayer != null)
        {
            // The right player's HP bar has the same size as the left one but passes true for the
            // side flag. It starts 24 px right of center, while the left bar starts 110 px left of
            // center.
            DrawItemSlot(
                renderer,
                (sbyte)(rightPlayer.Level == 100 ? 96 : 98),
                rightPlayer.HitPoints,
                rightPlayer.MaxHp,
                screenCenterX + 24,
                panelY - 16,
                0,
                9,
                87,
                0,
                true,
                rightPlayer.BonusHp,
                true,
                0,
                1L
            );

            DrawItemSlot(
                renderer,
                97,
                rightPlayer.Mp,
                rightPlayer.MaxMp,
                screenCenterX + 57,
                panelY - 2,
                0,
                9,
                50,
                4,
                true,
                0,
                true,
                0,
                1L
            );

            // The right head is drawn 130 px right of center, with last argument 0 where the left
            // head uses 2.
            rightPlayer.DrawHead(renderer, screenCenterX + 130, panelY - 4, 0);
            if (rightPlayer.Level < 100)
            {
                FrameRenderer.DrawLabel2(
                    renderer,
                    rightPlayer.Level.ToString() ?? "",
                    screenCenterX + 116,
                    panelY + 6,
                    2,
                    0
                );
            }
            else
            {
                FrameRenderer.DrawLabel2(
                    renderer,
                    rightPlayer.RebirthCount.ToString() ?? "",
                    screenCenterX + 117,
                    panelY + 6,
                    2,
                    5
                );
            }
        }

        // Combo pips need a positive ComboCount and both players present; otherwise drawing stops
        // after the panels.
        if (ComboCount <= 0 || leftPlayer == null || rightPlayer == null)
        {
            return;
        }

        // Pip i sits 9 + 8*i px from center on each side. For example, i=1 is 17 px out and i=3 is
        // 33 px out, so the pips grow outward from the middle.
        for (int i = 1; i <= ComboCount; i++)
        {
            // A pip uses the lit frame (row 14 or 7 of the 7x7 strip) once its side's counter
            // reaches i. With ComboCount 3 and Counter 2, pips 1 and 2 are lit and pip 3 uses row
            // 0.
            int modelAFrame = BottomBar.Counter >= i ? 14 : 0;
            int modelBFrame = BottomBar.Level >= i ? 7 : 0;

            // When the left player's TeamId is 4, BottomBar.Counter pips go on the left and
            // BottomBar.Level pips on the right. For any other team the sides swap.
            if (leftPlayer.TeamId == 4)
            {
                renderer.DrawHolderScaled(EffectImages[3], 0, modelAFrame, 7, 7, 0, screenCenterX - 9 - i * 8, panelY, 3);
                renderer.DrawHolderScaled(EffectImages[3], 0, modelBFrame, 7, 7, 0, screenCenterX + 9 + i * 8, panelY, 3);
            }
            else
            {
                renderer.DrawHolderScaled(EffectImages[3], 0, modelAFrame, 7, 7, 0, screenCenterX + 9 + i * 8, panelY, 3);
                renderer.DrawHolderScaled(EffectImages[3], 0, modelBFrame, 7, 7, 0, screenCenterX - 9 - i * 8, panelY, 3);
            }
        }
    }

    /// <summary>
    /// Draws one row of Actor.TileCodes slots, centered on BaseX, as a three-phase animation. The
    /// intro runs until IntroDone, then a reveal runs while AnimationFrames is positive, then an
    /// idle row follows. Each call draws one frame and advances that phase's counters.
    /// </summary>
    private void DrawCardRow(CustomGuiRenderer renderer)
    {
        short[] selectionIndices = Actor.TileCodes;
        int numberOfSymbols = selectionIndices.Length;
        int slotWidth = ElementCount;
        int rowY = BannerOffsetX;
        int rowStartX = BaseX - numberOfSymbols * ElementCount / 2;

        // During PvP the whole row is pushed down by one slot height.
        if (IsPvpActive())
        {
            rowY += ElementCount;
        }

        if (!IntroDone)
        {
            for (int index = 0; index < numberOfSymbols; index++)
            {
                int slotCenterOffset = index;
                // Centers the row on BaseX. With slot width 20 and 4 slots, index 0 lands at
                // BaseX-30 and index 3 at BaseX+30. With 3 slots, index 0 lands at BaseX-20 and
                // index 1 at BaseX.
                rowStartX = BaseX + slotCenterOffset * slotWidth - numberOfSymbols / 2 * slotWidth - numberOfSymbols % 2 * slotWidth / 2 + slotWidth / 2;
                // The source x picks the left cap (0), the middle piece (ElementCount) or the
                // right cap (2*ElementCount) of FillSprite11. A single-slot row gets the left cap
                // because the index-0 test runs first.
                int sourceX = ElementCount;

                if (slotCenterOffset == 0)
                {
                    sourceX = 0;
                }
                else if (slotCenterOffset == numberOfSymbols - 1)
                {
                    sourceX = ElementCount * 2;
                }

                renderer.DrawHolderScaled(FrameRenderer.FillSprite11, sourceX, 0, ElementCount, ElementCount, 0, rowStartX - ElementCount / 2, rowY - ElementCount / 2, 0);

                // Slots up to HighlightIndex blink. HeaderX%4 < 2 keeps them on for two frames and
                // off for two.
                if (index <= HighlightIndex && (HeaderX % 4) < 2)
                {
                    renderer.SetColorFromInt(14885955);
                    renderer.DrawRect(rowStartX - ElementCount / 2 + 2, rowY - ElementCount / 2 + 2, ElementCount - 4, ElementCount - 4);
                }
            }

            // HeaderX counts intro frames, and HighlightIndex grows by one per frame until it
            // equals the slot count.
            HeaderX++;
            if (HighlightIndex < numberOfSymbols)
            {
                HighlightIndex++;
            }
            // The intro lasts slotCount+6 frames; with 5 slots it ends when HeaderX reaches 11.
            // The counters are then reset, and TileCodes and LastTargetIndex are cleared for the
            // phases that follow.
            if (HeaderX >= numberOfSymbols + 6)
            {
                HeaderX = 0;
                HighlightIndex = -1;
                IntroDone = true;
                Actor.TileCodes = null;
                Actor.LastTargetIndex = -1;
            }

            return;
        }

        // In the reveal, AnimationFrames is decremented each call, but the phase is actually ended
        // by HighlightIndex passing the slot count, which forces AnimationFrames to 0.
        if (AnimationFrames > 0)
        {
            AnimationFrames--;

            for (int index = 0; index < numberOfSymbols; index++)
            {
                int slotCenterOffset = index;
                rowStartX = BaseX + slotCenterOffset * slotWidth - numberOfSymbols / 2 * slotWidth - numberOfSymbols % 2 * slotWidth / 2 + slotWidth / 2;
                int sourceX = ElementCount;

                if (slotCenterOffset == 0)
                {
                    sourceX = 0;
                }
                else if (slotCenterOffset == numberOfSymbols - 1)
                {
                    sourceX = ElementCount * 2;
                }

                renderer.DrawHolderScaled(FrameRenderer.FillSprite11, sourceX, 0, ElementCount, ElementCount, 0, rowStartX - ElementCount / 2, rowY - ElementCount / 2, 0);

                // The slot at HighlightIndex gets a full-size white box, and slots before it
                // already show their symbol, so symbols appear left to right one per frame.
                if (index == HighlightIndex)
                {
                    renderer.SetColorFromInt(16777215);
                    renderer.DrawRect(rowStartX - ElementCount / 2, rowY - ElementCount / 2, ElementCount, ElementCount);
                }

                if (index < HighlightIndex)
                {
                    SkillInfo.ShowHitEffect(renderer, rowStartX, rowY, selectionIndices[slotCenterOffset], 0);
                }
            }

            // Starting from -1, a row of 4 slots takes six calls: HighlightIndex reaches 5, which
            // exceeds 4, and the reveal ends.
            HighlightIndex++;
            if (HighlightIndex > numberOfSymbols)
            {
                AnimationFrames = 0;
                HighlightIndex = -1;
            }

            return;
        }

        // In the idle phase, every slot shows its symbol except the one at HighlightIndex, which
        // plays a cursor animation instead.
        for (int index = 0; index < numberOfSymbols; index++)
        {
            int slotCenterOffset = index;
            rowStartX = BaseX + slotCenterOffset * slotWidth - numberOfSymbols / 2 * slotWidth - numberOfSymbols % 2 * slotWidth / 2 + slotWidth / 2;
            int sourceX = ElementCount;

            if (slotCenterOffset == 0)
            {
                sourceX = 0;
            }
            else if (slotCenterOffset == numberOfSymbols - 1)
            {
                sourceX = ElementCount * 2;
            }

            renderer.DrawHolderScaled(FrameRenderer.FillSprite11, sourceX, 0, ElementCount, ElementCount, 0, rowStartX - ElementCount / 2, rowY - ElementCount / 2, 0);

            if (index == HighlightIndex)
            {
                // CursorFrame/2 shows each of the four cursor frames for two calls. At CursorFrame
                // 8 the cursor is cleared and HighlightIndex returns to -1.
                FrameRenderer.TextureFrame22.DrawFrame(CursorFrame / 2, rowStartX, rowY, 0, 3, renderer);
                CursorFrame++;

                if (CursorFrame / 2 >= 4)
                {
                    HighlightIndex = -1;
                    CursorFrame = 0;
                }
            }
            else
            {
                SkillInfo.ShowHitEffect(renderer, rowStartX, rowY, selectionIndices[slotCenterOffset], 0);

                // Slots at or before LastTargetIndex get an EdgeTopSprite overlay, and the next
                // slot gets the FillSprite12 marker. With LastTargetIndex -1, only slot 0 gets the
                // marker.
                if (slotCenterOffset <= Actor.LastTargetIndex)
                {
                    renderer.DrawHolderScaled(FrameRenderer.EdgeTopSprite, 0, 0, ElementCount, ElementCount, 0, rowStartX - ElementCount / 2, rowY - ElementCount / 2, 0);
                }

                if (index == Actor.LastTargetIndex + 1)
                {
                    renderer.DrawSpriteScaled(FrameRenderer.FillSprite12, rowStartX, rowY, 3);
                }
            }
        }
    }

    /// <summary>
    /// Draws the corner status panel unless a message box is open, companion mode is on, or a
    /// wide-screen clan damage list is still sliding (ListOffset below 75).
    /// </summary>
    private void DrawStatusPanel(CustomGuiRenderer renderer)
    {
        if (GameClient.MessageBox.IsVisible || (GameClient.IsWideScreen && ListOffset < 75 && ClanDamList != null && ClanDamList.CountNullSafe() > 0) || GameScreen.IsCompanionMode)
        {
            return;
        }

        // Mode 4 and map 995 swap the panel for a timer view or a time view, chosen by
        // LayoutMode2.
        if (BottomBar.Mode == 4 || GameClient.Map.Active == 995)
        {
            if (LayoutMode2 == 1)
            {
                DrawTimerPanel(renderer);
                return;
            }

            DrawTimePanel(renderer);
            return;
        }

        int panelWidth = PanelHeight;
        int panelY = 42;
        // By default the panel is right-aligned with a 3 px margin, its width taken from
        // PanelHeight.
        int startX = InputRouter.ScaledWidth - panelWidth / 2 - 3;

        // On a narrow screen with a non-empty clan damage list, the panel moves to the left side
        // at (35, 80) so the two do not overlap.
        if (!GameClient.IsWideScreen && ClanDamList != null && ClanDamList.CountNullSafe() > 0)
        {
            panelY = 80;
            startX = 35;
        }

        // Mode 2 uses a fixed 54-wide panel flush right at y 94, or at y 42 for maps 167 to 175
        // inclusive. Both heights are shifted by LevelCounter.
        if (BottomBar.Mode == 2)
        {
            panelWidth = 54;
            startX = InputRouter.ScaledWidth - panelWidth / 2;
            panelY = 94 + GameScreen.LevelCounter;

            if (GameClient.Map.Active >= 167 && GameClient.Map.Active <= 175)
            {
                panelY = 42 + GameScreen.LevelCounter;
            }

            FrameRenderer.DrawBackground2(renderer, startX - panelWidth / 2 - 2, panelY + 3, panelWidth, 27);
        }
        else
        {
            FrameRenderer.DrawPortrait(renderer, startX - panelWidth / 2 - 1, panelY, panelWidth, 32, 1, 4);
        }

        // Both lines scale with CursorOffset. At 20, the text sits at panelY+4 and the value at
        // panelY+18 (10+4+4).
        TextTheme.Preset04.DrawTextBlock(renderer, BottomBar.StatusText, startX, panelY + CursorOffset / 5, 2);
        BottomBar.DrawAdelValue(renderer, TextTheme.Preset04, startX, panelY + CursorOffset / 2 + CursorOffset / 5 + 4, 2);
    }

    /// <summary>
    /// Draws a 320-wide banner with HP and MP bars and three currency counters. The bonus and
    /// auto-attack flags it passes come from the last DrawCardSlots call.
    /// </summary>
    public static void DrawPlayerBanner(CustomGuiRenderer renderer, int PositionX, int PositionY, bool compact, TextTheme textTheme)
    {
        // The icon sheet holds 10x11 icons, with HP at row 0 and MP at row 11. A different sheet
        // is chosen for players at exactly level 100.
        LoadedImage portraitImage = GameScreen.Player.Level != 100 ? BorderSprite : AltBackground;

        FrameRenderer.DrawPortrait(renderer, PositionX, PositionY, 320, 15, 1, 4);
        renderer.DrawHolderScaled(portraitImage, 0, 0, 10, 11, 0, PositionX + 8, PositionY + 9, 3);

        // The HP bar passes HpLoss and IsBonusActive, so a buff card seen in DrawCardSlots changes
        // how the bar is drawn.
        DrawItemSlot(
            renderer,
            1,
            GameScreen.Player.HitPoints,
            GameScreen.Player.MaxHp,
            PositionX + 15,
            PositionY + 3,
            0,
            9,
            66,
            0,
            false,
            GameScreen.Player.BonusHp,
            IsBonusActive,
            GameScreen.Player.HpLoss,
            1L
        );

        renderer.DrawHolderScaled(portraitImage, 0, 11, 10, 11, 0, PositionX + 17 + 70, PositionY + 9, 3);
        // The MP bar starts 80 px after the HP bar (15+10+70) and receives IsAutoAttack in the
        // position where the HP bar receives the bonus flag.
        DrawItemSlot(
            renderer,
            2,
            GameScreen.Player.Mp,
            GameScreen.Player.MaxMp,
            PositionX + 15 + 10 + 70,
            PositionY + 3,
            0,
            9,
            66,
            0,
            false,
            0,
            IsAutoAttack,
            0,
            1L
        );

        // The currency block starts 165 px into the banner. Its three icons use frames 0, 1 and 7
        // of TextureFrame16, spaced about 45 px apart.
        PositionX += 165;
        int rowY = PositionY + 7;

        FrameRenderer.TextureFrame16.DrawFrame(0, PositionX + ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth / 2 - 3, rowY, 0, 3, renderer);
        FrameRenderer.TextureFrame16.DrawFrame(1, PositionX + ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth / 2 + 45, rowY, 0, 3, renderer);
        FrameRenderer.TextureFrame16.DrawFrame(7, PositionX + ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth / 2 + 90, rowY, 0, 3, renderer);

        if (GameScreen.Player != null)
        {
            // Each value is prefixed with a space. Ticks and gold go through FormatLargeNumber,
            // while gems go through FormatThousands.
            TextTheme.Preset11.DrawTextBlock(
                renderer,
                " " + FrameRenderer.FormatLargeNumber(Actor.ElapsedTicks2),
                PositionX + ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth - 4,
                rowY - 5,
                0
            );

            TextTheme.Preset12.DrawTextBlock(
                renderer,
                " " + FrameRenderer.FormatThousands(GameScreen.Player.Gems),
                PositionX + ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth + 45,
                rowY - 5,
                0
            );

            TextTheme.Preset14.DrawTextBlock(
                renderer,
                " " + FrameRenderer.FormatLargeNumber(GameScreen.Player.Gold),
                PositionX + ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth + 91,
                rowY - 5,
                0
            );
        }
    }

    public void DrawCharacterFrame(CustomGuiRenderer renderer)
    {
        // The boss info panel appears only for a living boss that has a non-empty name, or whose
        // type id is 111 even without a name.
        if (GameScreen.ActiveBoss != null && !GameScreen.ActiveBoss.IsDead &&
            (GameScreen.ActiveBoss.Name.Length > 0 || GameScreen.ActiveBoss.GetTypeId() == 111))
        {
            // Its x is derived from MenuTopY, shifted 4 px further left in the compact layout. Its
            // y follows LevelCounter.
            int phoneX = MenuTopY - 2;
            if (GameClient.IsCompactLayout)
            {
                phoneX -= 4;
            }

            int phoneY = 7 + GameScreen.LevelCounter;
            GameScreen.ActiveBoss.DrawInfoPanel(renderer, phoneX, phoneY);
        }
    }

    public static void DecayShake()
    {
        if (BadgeFrame < -125)
        {
            BadgeFrame += 0;
        }
    }

    public void HandleMenuCommand(int command)
    {
        // Maps menu command ids to actions. Ids outside 0 to 7 fall through the switch and do
        // nothing.
        switch (command)
        {
            case 0:
                GameClient.MainGameScreen.Cursor.Engage();
                break;
            case 1:
                GameClient.MainGameScreen.Legend.Engage();
                break;
            case 2:
                // Case 2 runs only when no animation tick is pending, the actor is not frozen and
                // the player's status is not 4.
                if (AnimationTick <= 0 && !Actor.IsFrozen && GameScreen.Player.StatusId != 4)
                {
                    AnimationTick = 0;

                    // Each slot from index 1 on gets a drift toward the screen edge, and slot 0 is
                    // left as is. On narrow screens or in LayoutMode 1 the drift is vertical:
                    // height 240, slot y 200 and period 10 give 40*137/10 = 548. Otherwise it is
                    // horizontal, scaled by 195.
                    if (!GameClient.IsWideScreen || LayoutMode == 1)
                    {
                        for (int i = 1; i < SlotDrift.Length; i++)
                        {
                            SlotDrift[i][0] = 0;
                            SlotDrift[i][1] = (InputRouter.ScaledHeight - SlotPositions[i][0]) * 137 / AnimationPeriod;
                        }
                    }
                    else
                    {
                        for (int i = 1; i < SlotDrift.Length; i++)
                        {
                            SlotDrift[i][0] = (InputRouter.ScaledWidth - SlotPositions[i][1]) * 195 / AnimationPeriod;
                            SlotDrift[i][1] = 0;
                        }
                    }

                    // Input state is reset after the drift is set up, so the press that triggered
                    // it is not processed again.
                    GameClient.ResetInputState();
                }
                break;
            case 3:
                GameClient.MainGameScreen.Background.Engage();
                break;
            case 4:
                OpenMainMenu();
                break;
            case 5:
                GameClient.MainGameScreen.Popup.Engage();
                break;
            case 7:
                GameClient.MainMenuTabs.EnterCrouchFromState(GameClient.CurrentScreen);
                break;
            case 6:
                // Opening the expanded menu is refused with a message when AttackStateOn is -1.
                // Closing is always allowed because the check applies only while collapsed.
                if (!IsMenuExpanded && Actor.AttackStateOn == -1)
                {
                    ShowMessage(Strings.AutoAttackUnavailable, TextTheme.Preset11);
                }
                else
                {
                    IsMenuExpanded = !IsMenuExpanded;
                }
                break;
        }
    }

    /// <summary>
    /// Reports a block when the current map is listed, or when the player cannot enter the active
    /// boss's tile.
    /// </summary>
    public bool IsActionBlocked()
    {
        if (GameClient.Map.IsMapListed())
        {
            return true;
        }

        if (!GameScreen.Player.CanEnterTile(GameScreen.ActiveBoss))
        {
            return true;
        }

        return false;
    }

    public void UpdateBounce()
    {
        // Does nothing while the clan damage list is missing or empty.
        if (ClanDamList == null || ClanDamList.CountFallback() == 0)
        {
            return;
        }

        if (GameClient.IsMouseInArea(InputRouter.ScaledWidth - 42, InputRouter.ScaledHeight / 4 - -60, -33, -123))
        {
            // A press inside the area sets charging and closes the list. A release or hold instead
            // arms ChargeTimer at 3.
            if (GameClient.IsPointerPressed)
            {
                GameClient.IsPointerPressed = true;
                IsCharging = true;
                IsOpen = false;
                IsPulseLocked = false;
            }
            else if (GameClient.IsPointerReleased || GameClient.IsPointerHeld)
            {
                IsCharging = true;
                ChargeTimer = 3;
            }
        }

        // Back or a release closes the list only when it is fully retracted (ListOffset 0).
        if (GameClient.IsBackPressed || GameClient.IsPointerReleased)
        {
            if (ListOffset == 0)
            {
                IsOpen = false;
                IsPulseLocked = false;
            }
        }

        // ChargeTimer counts down to 1, not to 0.
        if (ChargeTimer > 1)
        {
            ChargeTimer--;
        }

        // While open, ListOffset moves by BounceVelocity each call, with velocity forced to 8 at
        // offset 0 and to 121 at 23. From 0 it steps 8, 16, ... 80, 88. Once the offset reaches 82
        // or more with positive velocity, it is set to 33 and the call ends.
        if (IsOpen)
        {
            if (ListOffset == 0)
            {
                BounceVelocity = 8;
            }

            if (ListOffset == 23)
            {
                BounceVelocity = 121;
            }

            ListOffset += BounceVelocity;

            // Landing exactly on 0 or -65 clears IsOpen, which stops the motion on the next call.
            if (ListOffset == 0 || ListOffset == -65)
            {
                IsOpen = false;
            }

            if (BounceVelocity > 1 && ListOffset >= 82)
            {
                ListOffset = 33;
                return;
            }

            if (BounceVelocity < 0 && ListOffset <= 1)
            {
                ListOffset = 0;
            }
        }
    }

    /// <summary>
    /// Draws up to ten active effect cards. It first clears the bonus and auto-attack flags, so
    /// they hold only for effects present in this call.
    /// </summary>
    public void DrawCardSlots(CustomGuiRenderer renderer)
    {
        IsBonusActive = false;
        IsAutoAttack = false;

        int renderedActorCount = 0;
        for (int i = 0; i < EffectList.CountNullSafe(); i++)
        {
            // Entries from index 10 on are skipped, which caps the drawn cards at ten
            // CardPositions entries.
            if (i >= 10)
            {
                continue;
            }

            GameItem actor = (GameItem)EffectList.LookupAt(i);
            // Null entries and effects whose sprite Progress is 0 or less are skipped and use no
            // position.
            if (actor == null || FrameSprite.GetOrCreateSprite16(actor.TemplateId).Progress <= 0)
            {
                continue;
            }

            // Kind 4 draws a percent state and sets a flag by EffectType: 1 sets bonus and 2 sets
            // auto-attack. Kind 9 instead draws a marker sprite and the item's level.
            if (actor.Kind == 4)
            {
                if (actor.EffectType == 1) IsBonusActive = true;
                if (actor.EffectType == 2) IsAutoAttack = true;

                actor.DrawStackCount(renderer, CardPositions[renderedActorCount][0], CardPositions[renderedActorCount][1] - 4, 20, -4);
                FrameSprite.GetOrCreateSprite16(actor.TemplateId).DrawPercentState(renderer, CardPositions[renderedActorCount][0] - 10, CardPositions[renderedActorCount][1] - 10 - 4, 20);
            }
            else if (actor.Kind == 9)
            {
                actor.DrawStackCount(renderer, CardPositions[renderedActorCount][0], CardPositions[renderedActorCount][1] - 4, 20, 0);
                renderer.DrawSpriteScaled(FrameRenderer.FillSprite19, CardPositions[renderedActorCount][0], CardPositions[renderedActorCount][1] + 10, 3);
                FrameSprite.GetOrCreateSprite16(actor.TemplateId).DrawDecimalText(renderer, CardPositions[renderedActorCount][0] - 11, CardPositions[renderedActorCount][1] - 1, 22, actor.Level);
            }

            // The position index advances for every entry that passes the checks, including kinds
            // other than 4 and 9, which are not drawn but still take a slot.
            renderedActorCount++;
        }
    }

    public void RefreshPanel()
    {
        // Performs no work of its own and forwards to camera tracking.
        UpdateCameraTracking();
    }

    public static void PlaySoundEffect(ItemSlot slot)
    {
        // Only hands the slot to EventList.AttachItem.
        EventList.AttachItem(slot);
    }
}
