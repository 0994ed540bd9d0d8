/*
 * Runs a two-grid upgrade screen. Primary items are in the upper grid and secondary items in the
 * lower grid, and each grid has its own scroll tracker. Choices fill the shared static
 * AutoUpgradePanel slots: slot 0 holds the base item and higher slots hold add-ons. OnItemChanged
 * turns menu actions into SendItemBundle requests, and ShowTileValueMessage derives the success
 * percent that DrawStatus shows. UpdateWave runs a frame-counted animation from Phase 1 or 2
 * through Phase 3 back to Phase 0, then re-requests the base item and, in fast-forward mode,
 * resubmits the same materials. Keys (HandleInput) and pointer clicks (UpdateSlots) move the
 * selection, and StepBack or SelectPiece rebuild the action menu afterwards.
 */
using System;

public class SkinUpgradeScreen : AutoUpgradePanel
{
    /// <summary>
    /// The confirm option built for action 16 targets this static reference rather than this, so
    /// action 17 reaches whichever screen it holds.
    /// </summary>
    public static SkinUpgradeScreen Instance;

    /// <summary>
    /// Scroll tracker for the lower grid; its TargetLevel is subtracted when drawing and
    /// hit-testing that grid, just as Camera.TargetLevel is for the upper grid.
    /// </summary>
    public LevelTracker secondaryScroll;

    /// <summary>
    /// Top edge of the lower grid, set once in the constructor from the unsplit panel height.
    /// </summary>
    private int secondaryPanelY;

    /// <summary>
    /// Index into secondaryItems, or -1 when the selection is in the upper grid or nowhere.
    /// </summary>
    private int secondarySelectedIndex;

    /// <summary>
    /// Replaced by the constructor's skins argument; static so SetSecondaryItemValue and the
    /// drawing code reach the same list.
    /// </summary>
    public static ObjectList primaryItems = new ObjectList();

    /// <summary>
    /// Replaced by the constructor's stones argument and drawn in the lower grid.
    /// </summary>
    public static ObjectList secondaryItems = new ObjectList();

    public static sbyte[] spareBytes = null;

    /// <summary>
    /// Dispatches menu action codes 13 to 19 after the base handler has run; codes that need a base
    /// item stop with a message while slot 0 is empty.
    /// </summary>
    public override void OnItemChanged(int action, int index)
    {
        base.OnItemChanged(action, index);
        switch (action)
        {
            case 13:
            {
                if (SelectedItem != null)
                {
                    // Chooses the destination slot. With index 0 it finds where the item already
                    // sits, from slot 1 up, and yields -1 if absent. Otherwise kind 7 goes to slot
                    // 1, kind 105 to slot 0, and kind 4 to the first empty slot from 2 up. Any
                    // other kind stays at 0.
                    sbyte slot = 0;
                    if (index == 0)
                    {
                        slot = this.FindSlotIndexFromOneGamma(SelectedItem.ItemId2, SelectedItem.Kind);
                    }
                    else if (SelectedItem.Kind == 7)
                    {
                        slot = 1;
                    }
                    else if (SelectedItem.Kind == 105)
                    {
                        slot = 0;
                    }
                    else if (SelectedItem.Kind == 4)
                    {
                        slot = -1;
                        // Example: with slots 2 and 3 filled and slot 4 empty, slot becomes 4; if
                        // every slot from 2 up is filled it stays -1.
                        for (sbyte freeSlot = 2; freeSlot < AutoUpgradePanel.ItemSlots.Length; freeSlot++)
                        {
                            if (AutoUpgradePanel.ItemSlots[freeSlot] == null)
                            {
                                slot = freeSlot;
                                break;
                            }
                        }
                    }

                    // Add-on slots require a base item first; slot 0 itself is exempt, so the base
                    // can always be placed.
                    if (slot > 0 && AutoUpgradePanel.ItemSlots[0] == null)
                    {
                        GameClient.ShowMessage(Strings.SelectSkinFirst);
                        return;
                    }

                    // A negative slot means no destination was found, so no request is sent.
                    if (slot >= 0)
                    {
                        GameActionSender.GetInstance().SendItemBundle(1, SelectedItem.Kind, SelectedItem.ItemId2, slot, (sbyte)index);
                    }
                }
                break;
            }

            // Sends request type 4 for the base item alone.
            case 14:
            {
                if (AutoUpgradePanel.ItemSlots[0] == null)
                {
                    GameClient.ShowMessage(Strings.SelectSkinFirst);
                    return;
                }

                GameActionSender.GetInstance().SendItemBundle(4, AutoUpgradePanel.ItemSlots[0].ItemId2);
                break;
            }

            // Gathers filled slots in slot order, closing gaps: slots [A, null, B] become the list
            // [A, B].
            case 15:
            {
                ObjectList slotItems = new ObjectList();
                for (sbyte i = 0; i < AutoUpgradePanel.ItemSlots.Length; i += 1)
                {
                    if (AutoUpgradePanel.ItemSlots[i] != null)
                    {
                        slotItems.PushBack(AutoUpgradePanel.ItemSlots[i]);
                    }
                }

                GameActionSender.GetInstance().SendItemBundle(2, slotItems);
                GameClient.ClearOverlayState();
                break;
            }

            // Shows a confirm/cancel dialog with FooterText; confirm raises action 17 on Instance,
            // cancel raises action 18 here.
            case 16:
            {
                if (AutoUpgradePanel.ItemSlots[0] == null)
                {
                    GameClient.ShowMessage(Strings.SelectSkinFirst);
                    return;
                }

                ObjectList options = new ObjectList();
                Unit confirmOption = new Unit(Strings.ConfirmLabel, 17, 0, SkinUpgradeScreen.Instance);
                options.PushBack(confirmOption);
                Unit cancelOption = new Unit(Strings.CancelLabel, 18, 0, this);
                options.PushBack(cancelOption);
                GameClient.ShowDialog(FooterText, options, false);
                break;
            }

            // Confirm path: same compacted slot list and type 2 request as action 15.
            case 17:
            {
                ObjectList slotItems = new ObjectList();
                for (sbyte i = 0; i < AutoUpgradePanel.ItemSlots.Length; i += 1)
                {
                    if (AutoUpgradePanel.ItemSlots[i] != null)
                    {
                        slotItems.PushBack(AutoUpgradePanel.ItemSlots[i]);
                    }
                }

                GameActionSender.GetInstance().SendItemBundle(2, slotItems);
                GameClient.ClearOverlayState();
                break;
            }

            case 18:
            {
                GameClient.ClearOverlayState();
                break;
            }

            // Clears ActiveTiles and the auto flags; ItemSlots itself is left as it is.
            case 19:
            {
                ResetToSixSlotsEmpty();
                break;
            }
        }
    }

    /// <summary>
    /// Collects the filled slots from index 2 up, logging each one. It submits them with the base
    /// item's id only when exactly four are filled, and otherwise zeroes ExtraOffsetY so DrawStatus
    /// drops the bonus text.
    /// </summary>
    public void SubmitFourSlotCombo()
    {
        ObjectList slotItems = new ObjectList();
        for (sbyte i = 2; i < AutoUpgradePanel.ItemSlots.Length; i += 1)
        {
            if (AutoUpgradePanel.ItemSlots[i] != null)
            {
                slotItems.PushBack(AutoUpgradePanel.ItemSlots[i]);
                RuntimeUtils.LogEntry("add item " + i.ToString());
            }
            else
            {
                RuntimeUtils.LogEntry("add item " + i.ToString() + " null");
            }
        }

        if (slotItems.CountNullSafe() == 4)
        {
            // Reads ItemSlots[0] without a check, so slot 0 is expected to be filled whenever four
            // add-ons are present.
            GameActionSender.GetInstance().SendItemBundle(6, AutoUpgradePanel.ItemSlots[0].ItemId2, slotItems);
        }
        else
        {
            this.ExtraOffsetY = 0;
        }
    }

    /// <summary>
    /// Writes the new enhancement to the base slot and to the first primaryItems entry with the
    /// same id, keeping the grid and the slot in step; ShowTileValueMessage subtracts 4 per
    /// enhancement level.
    /// </summary>
    public void SetSecondaryItemValue(short itemId, sbyte value)
    {
        AutoUpgradePanel.ItemSlots[0].Enhancement = value;
        for (sbyte i = 0; i < primaryItems.CountNullSafe(); i += 1)
        {
            GameItem item = (GameItem)primaryItems.LookupAt(i);
            if (item.ItemId2 == itemId)
            {
                item.Enhancement = value;
                break;
            }
        }
    }

    /// <summary>
    /// Moves the selection with direction keys, only while idle (Phase 0): codes 0 and 2 step by
    /// one cell, codes 1 and 3 by one row of Columns cells.
    /// </summary>
    public override void HandleInput()
    {
        if (this.Phase != 0)
        {
            return;
        }

        bool moved = false;
        if (GameClient.CheckDirectionKey(0))
        {
            // Both indices are decremented, but the > 0 checks leave an index of -1 (inactive
            // grid) untouched.
            if (this.SelectedIndex > 0)
            {
                this.SelectedIndex -= 1;
            }

            if (this.secondarySelectedIndex > 0)
            {
                this.secondarySelectedIndex -= 1;
            }

            GameClient.ClearKeyGroupAlt(0);
            moved = true;
        }
        else if (GameClient.CheckDirectionKey(2))
        {
            // The != -1 checks stop an inactive grid from being pulled onto its first cell.
            if (this.SelectedIndex != -1 && this.SelectedIndex < primaryItems.CountNullSafe() - 1)
            {
                this.SelectedIndex += 1;
            }

            if (this.secondarySelectedIndex != -1 && this.secondarySelectedIndex < secondaryItems.CountNullSafe() - 1)
            {
                this.secondarySelectedIndex += 1;
            }

            GameClient.ClearKeyGroupAlt(2);
            moved = true;
        }
        else if (GameClient.CheckDirectionKey(1))
        {
            // A row step up stays within the upper grid if possible; from the top row of the lower
            // grid it jumps to the last upper item. Example: Columns 5, secondarySelectedIndex 3
            // gives -1 and SelectedIndex = count - 1.
            if (this.SelectedIndex >= this.Columns)
            {
                this.SelectedIndex -= this.Columns;
            }
            else if (this.secondarySelectedIndex >= this.Columns)
            {
                this.secondarySelectedIndex -= this.Columns;
            }
            else if (this.secondarySelectedIndex != -1 && this.secondarySelectedIndex < this.Columns)
            {
                this.secondarySelectedIndex = -1;
                this.SelectedIndex = primaryItems.CountNullSafe() - 1;
            }

            GameClient.ClearKeyGroupAlt(1);
            moved = true;
        }
        else if (GameClient.CheckDirectionKey(3))
        {
            // A row step down moves within a grid only if a full row lies below. Example: 12 upper
            // items, Columns 5: index 6 becomes 11, but index 8 is not below 7, so the selection
            // jumps to lower-grid cell 0.
            if (this.SelectedIndex != -1 && this.SelectedIndex < primaryItems.CountNullSafe() - this.Columns)
            {
                this.SelectedIndex += this.Columns;
            }
            else if (this.secondarySelectedIndex != -1 && this.secondarySelectedIndex < secondaryItems.CountNullSafe() - this.Columns)
            {
                this.secondarySelectedIndex += this.Columns;
            }
            else if (this.SelectedIndex >= primaryItems.CountNullSafe() - this.Columns)
            {
                this.secondarySelectedIndex = 0;
                this.SelectedIndex = -1;
            }

            GameClient.ClearKeyGroupAlt(3);
            moved = true;
        }

        // Reconciles the two indices so an in-range index in one grid clears the other to -1.
        if (this.SelectedIndex >= 0 && this.SelectedIndex < primaryItems.CountNullSafe())
        {
            this.secondarySelectedIndex = -1;
        }

        if (this.secondarySelectedIndex >= 0 && this.secondarySelectedIndex < secondaryItems.CountNullSafe())
        {
            this.SelectedIndex = -1;
        }

        // StepBack clamps the index, scrolls it into view and rebuilds the menu, so it runs only
        // after a real key move.
        if (moved)
        {
            this.StepBack();
        }

        this.HandleMenuInput2();
    }

    /// <summary>
    /// Places the item popup just below the selected cell's row. Example: CellSize 30, Columns 5,
    /// index 7 is row 1, giving y = panel top + 60 - scroll + 4.
    /// </summary>
    public override void DrawBackground()
    {
        if (this.SelectedIndex >= 0)
        {
            this.ClampPopupPosition(this.SelectedItem, this.PanelX, this.PanelY + (this.SelectedIndex / this.Columns + 1) * this.CellSize - this.Camera.TargetLevel + 4);
        }

        if (this.secondarySelectedIndex >= 0)
        {
            this.ClampPopupPosition(this.SelectedItem, this.PanelX, this.secondaryPanelY + (this.secondarySelectedIndex / this.Columns + 1) * this.CellSize - this.secondaryScroll.TargetLevel + 4);
        }
    }

    /// <summary>
    /// Draws the success percent and, when ExtraOffsetY is positive and slot 5 is filled, a "+
    /// bonus%" suffix. Below the grids it draws three cost icons with their values.
    /// </summary>
    public override void DrawStatus(CustomGuiRenderer canvas)
    {
        if (this.ExtraOffsetY > 0 && AutoUpgradePanel.ItemSlots[5] != null)
        {
            TextTheme.Preset06.DrawTextBlock(canvas, Strings.SuccessRateLabel + AutoUpgradePanel.LayoutLeft.ToString() + "% + " + this.ExtraOffsetY.ToString() + "%", this.InfoTextX, this.PanelY, 0);
        }
        else
        {
            TextTheme.Preset06.DrawTextBlock(canvas, Strings.SuccessRateLabel + AutoUpgradePanel.LayoutLeft.ToString() + "%", this.InfoTextX, this.PanelY, 0);
        }

        int boxX = this.PanelX + this.BorderWidth + 20;
        // PanelHeight was set to half the full height minus 4, so (PanelHeight + 4) * 2 recovers
        // the full two-grid height; the box sits 20 px above its bottom.
        int boxY = this.PanelY + (this.PanelHeight + 4) * 2 - 20;
        FrameRenderer.DrawPortrait(canvas, boxX, boxY, GameScreen3.BarMaxWidth - 50, 30, 1, 4);
        boxY += 9;
        // Icons 0 and 1 share a row 48 px apart; icon 7 goes 15 px below icon 0, and each value
        // text is drawn beside its icon.
        FrameRenderer.TextureFrame16.DrawTop(0, boxX + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.TileWidth / 2 - 3, boxY, 0, 3, canvas);
        FrameRenderer.TextureFrame16.DrawTop(1, boxX + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.TileWidth / 2 + 45, boxY, 0, 3, canvas);
        FrameRenderer.TextureFrame16.DrawTop(7, boxX + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.TileWidth / 2 - 3, boxY + 15, 0, 3, canvas);
        TextTheme.Preset11.DrawTextBlock(canvas, " " + FrameRenderer.FormatLargeNumber(AutoUpgradePanel.LayoutTop), boxX + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.TileWidth - 4, boxY - 5, 0);
        TextTheme.Preset12.DrawTextBlock(canvas, " " + FrameRenderer.FormatThousands(AutoUpgradePanel.Gold), boxX + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.TileWidth + 45, boxY - 5, 0);
        TextTheme.Preset14.DrawTextBlock(canvas, " " + FrameRenderer.FormatLargeNumber(AutoUpgradePanel.LayoutHeight), boxX + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.TileWidth - 4, boxY - 5 + 15, 0);
    }

    /// <summary>
    /// Copies the name of a matching Actor.EventList entry (same id and kind) into FooterText; with
    /// no break, the last match wins. UpdateWave uses it to name a missing material.
    /// </summary>
    private void UpdateFooterName(short itemId, sbyte kind)
    {
        for (int i = 0; i < Actor.EventList.CountNullSafe(); i += 1)
        {
            GameItem item = (GameItem)Actor.EventList.LookupAt(i);
            if (item != null && item.ItemId2 == itemId && item.Kind == kind)
            {
                if (FooterText.Equals(string.Empty))
                {
                    FooterText = item.ItemName;
                }
                else
                {
                    FooterText = item.ItemName;
                }
            }
        }
    }

    /// <summary>
    /// Draws a marker at the cell's bottom corner for each slot holding the same id and kind, so
    /// items already placed in slots are flagged in the grid.
    /// </summary>
    public override void DrawMatchingSlots(CustomGuiRenderer canvas, int x, int y, GameItem item)
    {
        for (int i = 0; i < AutoUpgradePanel.ItemSlots.Length; i += 1)
        {
            if (AutoUpgradePanel.ItemSlots[i] != null && AutoUpgradePanel.ItemSlots[i].ItemId2 == item.ItemId2 && AutoUpgradePanel.ItemSlots[i].Kind == item.Kind)
            {
                canvas.DrawSpriteScaled(FrameRenderer.FillSprite07, x, y, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AnchorRight);
            }
        }
    }

    /// <summary>
    /// Recomputes LayoutLeft, the success percent. It sums SuccessRate over slots 1 up, subtracts 4
    /// per base enhancement, doubles the result if the kind 7 id 17 item is present instead of
    /// adding its rate, and clamps at 0. Example: rates 10 and 15, enhancement 3, doubler present:
    /// 25 - 12 = 13, doubled to 26.
    /// </summary>
    public void ShowTileValueMessage(int layoutTop, short gold, int layoutHeight)
    {
        int total = 0;
        bool doubled = false;
        for (sbyte i = 1; i < AutoUpgradePanel.ItemSlots.Length; i += 1)
        {
            if (AutoUpgradePanel.ItemSlots[i] != null)
            {
                if (AutoUpgradePanel.ItemSlots[i].Kind == 7 && AutoUpgradePanel.ItemSlots[i].ItemId2 == 17)
                {
                    doubled = true;
                }
                else
                {
                    total += AutoUpgradePanel.ItemSlots[i].SuccessRate;
                }

                RuntimeUtils.LogEntry("perSucc " + AutoUpgradePanel.ItemSlots[i].SuccessRate.ToString() + " tile = " + total.ToString());
            }
        }

        // Needs slot 0 filled; subtraction comes before doubling, and the zero clamp comes after
        // it.
        AutoUpgradePanel.LayoutLeft = total - AutoUpgradePanel.ItemSlots[0].Enhancement * 4;
        if (doubled)
        {
            AutoUpgradePanel.LayoutLeft *= 2;
        }

        if (AutoUpgradePanel.LayoutLeft <= 0)
        {
            AutoUpgradePanel.LayoutLeft = 0;
        }

        RuntimeUtils.LogEntry("valueTile = " + AutoUpgradePanel.LayoutLeft.ToString());
        // All-zero arguments keep the previous costs, so a call can refresh the percent alone.
        if (layoutTop != 0 || gold != 0 || layoutHeight != 0)
        {
            AutoUpgradePanel.LayoutTop = layoutTop;
            AutoUpgradePanel.Gold = gold;
            AutoUpgradePanel.LayoutHeight = layoutHeight;
        }
    }

    /// <summary>
    /// After the base setup, glides the lower scroll toward its target; IsAnimating is cleared when
    /// it moved, is still active, or an item is selected. Pending fast-forward materials are resent
    /// here.
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();
        int previousLevel = this.secondaryScroll.TargetLevel;
        this.secondaryScroll.GlideTowardTargetFast();
        if (this.secondaryScroll.TargetLevel != previousLevel || this.secondaryScroll.IsActive)
        {
            this.IsAnimating = false;
        }
        else if (this.SelectedItem != null)
        {
            this.IsAnimating = false;
        }

        if (AutoUpgradePanel.ShowHints)
        {
            this.ResendActiveTiles();
        }
    }

    /// <summary>
    /// Resends the snapshot in ActiveTiles once a delay has passed since LastUpdateTicks, then
    /// disarms ShowHints. An early return keeps ShowHints set so a later Initialize retries.
    /// </summary>
    private void ResendActiveTiles()
    {
        long now = RuntimeUtils.UnixTimeMilliseconds();
        // A larger ScrollOffset shortens the wait: 0 gives 800 ms and 100 gives 400 ms.
        int delay = (int)(800.0 / (1.0 + GameClient.ScrollOffset / 100.0));
        if (now - this.LastUpdateTicks < delay)
        {
            return;
        }

        ObjectList tiles = new ObjectList();
        for (int i = 0; i < AutoUpgradePanel.ActiveTiles.Length; i += 1)
        {
            if (AutoUpgradePanel.ActiveTiles[i] != null)
            {
                tiles.PushBack(AutoUpgradePanel.ActiveTiles[i]);
            }
        }

        GameActionSender.GetInstance().SendItemBundle(2, tiles);
        AutoUpgradePanel.ShowHints = false;
    }

    /// <summary>
    /// Clamps each active index to its list, scrolls its row into view when full features are on,
    /// and rebuilds the action menu.
    /// </summary>
    public override void StepBack()
    {
        this.IsAnimating = false;
        if (this.SelectedIndex >= 0)
        {
            this.SelectedIndex = FrameRenderer.ClampOrWrap2(this.SelectedIndex, primaryItems.CountNullSafe() - 1, false);
            if (GameClient.CanUseFullFeatures())
            {
                // The ceiling is the selected row's bottom minus the panel height. Example: row 3,
                // CellSize 30, PanelHeight 96 gives 120 - 96 = 24.
                this.Camera.SetLevelCeilingClamp((this.SelectedIndex / this.Columns + 1) * this.CellSize - this.PanelHeight);
            }

            this.SetMenu(this.SelectPiece());
        }

        if (this.secondarySelectedIndex >= 0)
        {
            this.secondarySelectedIndex = FrameRenderer.ClampOrWrap2(this.secondarySelectedIndex, secondaryItems.CountNullSafe() - 1, false);
            if (GameClient.CanUseFullFeatures())
            {
                this.secondaryScroll.SetLevelCeilingClamp((this.secondarySelectedIndex / this.Columns + 1) * this.CellSize - this.PanelHeight);
            }

            this.SetMenu(this.SelectPiece());
        }
    }

    /// <summary>
    /// Drives the upgrade animation frame by frame. Phases 1 and 2 send each filled slot's effect
    /// toward slot 0, then play a closing effect that differs by phase. Phase 3 waits 20 frames and
    /// then finishes the round.
    /// </summary>
    public override void UpdateWave()
    {
        if (this.Phase == 1 || this.Phase == 2)
        {
            // A looping sound plays every 15 frames while the effects run.
            if (this.FrameCounter % 15 == 0)
            {
                AudioManager.PlayEffectSlotShifted(27, AudioManager.MusicVolume);
            }

            this.FrameCounter += 1;
            base.UpdateBeatSpawns();
            // Every fifth frame the next filled slot from ItemCursor up launches one travel effect
            // from its waypoint to waypoint 0.
            if (this.FrameCounter % 5 == 0)
            {
                Console.WriteLine("Vào đâyyyy 11111");
                if (this.ItemCursor < AutoUpgradePanel.ItemSlots.Length)
                {
                    if (this.FrameCounter > 50)
                    {
                        // After 50 frames the cursor jumps to the end, so remaining slots get no
                        // effect and the finale starts once NextActionFrame is reached.
                        this.ItemCursor = AutoUpgradePanel.ItemSlots.Length;
                    }

                    for (int i = this.ItemCursor; i < AutoUpgradePanel.ItemSlots.Length; i += 1)
                    {
                        if (AutoUpgradePanel.ItemSlots[i] != null)
                        {
                            base.QueueDrawCommand(75, 0, this.Waypoints[i][0] + this.CellSize / 2, this.Waypoints[i][1] + this.CellSize / 2, this.Waypoints[0][0] + this.CellSize / 2, this.Waypoints[0][1] + this.CellSize / 2);
                            AutoUpgradePanel.ItemSlots[i].Enabled = true;
                            this.ItemCursor = i + 1;
                            // The finale waits for the last effect to arrive. Example: Width 300,
                            // Spacing 10, BorderWidth 150 gives ((300 - 30 - 150) / 2 - 15) / 5 =
                            // 9, so it waits 20 frames.
                            this.NextActionFrame = this.FrameCounter + 11 + ((this.Width - this.Spacing * 3 - this.BorderWidth) / 2 - 15) / 5;
                            break;
                        }
                    }
                }
                else if (this.FrameCounter >= this.NextActionFrame)
                {
                    if (this.Phase == 1)
                    {
                        Console.WriteLine("Vào đâyyyy 222222");
                        AudioManager.PlayEffectSlotShifted(28, AudioManager.MusicVolume);
                        int effectVariant = 0;
                        // Region 1 uses alternate effect variants: 2 instead of 0 here and 3
                        // instead of 1 in Phase 2.
                        if (GameClient.ServerRegion == 1)
                        {
                            effectVariant = 2;
                        }

                        base.QueueDrawCommand(79, effectVariant, this.Waypoints[0][0] + this.CellSize / 2, this.Waypoints[0][1] + this.CellSize / 2, this.Waypoints[0][0] + this.CellSize / 2, this.Waypoints[0][1] + this.CellSize / 2);
                        base.QueueDrawCommand(76, 0, this.Waypoints[0][0] + this.CellSize / 2, this.Waypoints[0][1] + this.CellSize / 2, this.Waypoints[0][0] + this.CellSize / 2, this.Waypoints[0][1] + this.CellSize / 2);
                        base.QueueDrawCommand(53, 0, this.Waypoints[0][0] + this.CellSize / 2, this.Waypoints[0][1] + this.CellSize / 2, this.Waypoints[0][0] + this.CellSize / 2, this.Waypoints[0][1] + this.CellSize / 2);
                    }
                    else if (this.Phase == 2)
                    {
                        Console.WriteLine("Vào đâyyyy 333333");
                        AudioManager.PlayEffectSlotShifted(29, AudioManager.MusicVolume);
                        int effectVariant = 1;
                        if (GameClient.ServerRegion == 1)
                        {
                            effectVariant = 3;
                        }

                        base.QueueDrawCommand(79, effectVariant, this.Waypoints[0][0] + this.CellSize / 2, this.Waypoints[0][1] + this.CellSize / 2, this.Waypoints[0][0] + this.CellSize / 2, this.Waypoints[0][1] + this.CellSize / 2);
                        base.QueueDrawCommand(77, 0, this.Waypoints[0][0] + this.CellSize / 2, this.Waypoints[0][1] + this.CellSize / 2, this.Waypoints[0][0] + this.CellSize / 2, this.Waypoints[0][1] + this.CellSize / 2);
                    }

                    // Phase 3 counts a fresh 20 frames before the result is shown.
                    this.Phase = 3;
                    this.FrameCounter = 0;
                    this.NextActionFrame = 20;
                }
            }
        }
        else if (this.Phase == 3)
        {
            this.FrameCounter += 1;
            if (this.FrameCounter >= this.NextActionFrame)
            {
                Console.WriteLine("Vào đâyyyy 222222");
                this.Phase = 0;
                this.NextActionFrame = 0;
                this.FrameCounter = 0;
                // The cursor restarts at 1 because slot 0 is the target of every travel effect and
                // never launches one.
                this.ItemCursor = 1;
                if (!AutoUpgradePanel.FastForward)
                {
                    GameClient.ShowMessage(this.MessageText);
                }

                // Re-requests the base item into slot 0 while ItemSlots[0] is still set; every
                // branch below clears or replaces the slots.
                GameActionSender.GetInstance().SendItemBundle(1, AutoUpgradePanel.ItemSlots[0].Kind, AutoUpgradePanel.ItemSlots[0].ItemId2, 0, 1);
                // Fast-forward takes a snapshot of the slots into ActiveTiles (same item
                // references) and records material names for the message.
                if (AutoUpgradePanel.FastForward)
                {
                    AutoUpgradePanel.ActiveTiles = new GameItem[AutoUpgradePanel.ItemSlots.Length];
                    for (int i = 0; i < AutoUpgradePanel.ItemSlots.Length; i += 1)
                    {
                        AutoUpgradePanel.ActiveTiles[i] = AutoUpgradePanel.ItemSlots[i];
                        if (AutoUpgradePanel.ActiveTiles[i] != null)
                        {
                            this.UpdateFooterName(AutoUpgradePanel.ActiveTiles[i].ItemId2, AutoUpgradePanel.ActiveTiles[i].Kind);
                        }
                    }

                    // When every material still has stars in TileList, each one is sent back to
                    // its own slot, and ShowHints is armed with a timestamp so ResendActiveTiles
                    // resubmits the set after the delay.
                    if (this.HasAllMaterials())
                    {
                        for (int j = 1; j < AutoUpgradePanel.ActiveTiles.Length; j += 1)
                        {
                            if (AutoUpgradePanel.ActiveTiles[j] != null)
                            {
                                GameActionSender.GetInstance().SendItemBundle(1, AutoUpgradePanel.ActiveTiles[j].Kind, AutoUpgradePanel.ActiveTiles[j].ItemId2, (sbyte)j, 1);
                                AutoUpgradePanel.ShowHints = true;
                                this.LastUpdateTicks = RuntimeUtils.UnixTimeMilliseconds();
                            }
                        }
                    }
                    else
                    {
                        // Otherwise auto mode stops, the slots empty, and the out-of-stock message
                        // names the last material found, or a generic label when FooterText is
                        // empty.
                        ResetToSixSlotsEmpty();
                        for (int j = 0; j < AutoUpgradePanel.ItemSlots.Length; j += 1)
                        {
                            AutoUpgradePanel.ItemSlots[j] = null;
                        }

                        if (FooterText.Equals(string.Empty))
                        {
                            ResetToSixSlotsEmpty();
                            GameClient.ShowMessage(Strings.MaterialLabel + Strings.OutOfStockSuffix);
                        }
                        else
                        {
                            ResetToSixSlotsEmpty();
                            GameClient.ShowMessage(FooterText + Strings.OutOfStockSuffix);
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < AutoUpgradePanel.ItemSlots.Length; j += 1)
                    {
                        AutoUpgradePanel.ItemSlots[j] = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles pointer input. The auto-toggle click is checked first even during animation; grid
    /// clicks are ignored while animating, fast-forwarding or waiting to resend.
    /// </summary>
    public override void UpdateSlots()
    {
        if (GameClient.IsPointerClicked)
        {
            this.ToggleFlagOnMouseH();
        }

        if ((this.Phase == 0 && (AutoUpgradePanel.FastForward || AutoUpgradePanel.ShowHints)) || this.Phase != 0)
        {
            return;
        }

        this.Camera.TickPrimary();
        if (GameClient.IsMouseDownInArea(this.PanelX, this.PanelY, this.BorderWidth, this.PanelHeight))
        {
            // Maps the pointer to a cell. Example: CellSize 30, Columns 5, 70 px right and 40 px
            // down with scroll 20 gives 2 + (60 / 30) * 5 = 12.
            int cellIndex = (GameClient.MouseX - this.PanelX) / this.CellSize + (GameClient.MouseY - this.PanelY + this.Camera.TargetLevel) / this.CellSize * this.Columns;
            int itemCount = primaryItems.CountNullSafe();
            if (cellIndex >= 0 && cellIndex < itemCount)
            {
                // Clearing IsPointerClicked consumes the click so later checks in this frame don't
                // react to it.
                GameClient.IsPointerClicked = false;
                // A second click on the selected cell fires the action button instead of
                // reselecting it.
                if (cellIndex == this.SelectedIndex)
                {
                    if (this.SelectedItem != null && this.ActionButton != null)
                    {
                        this.ActionButton.Engage();
                    }
                }
                else
                {
                    this.IsAnimating = false;
                    this.SelectedIndex = cellIndex;
                    this.secondarySelectedIndex = -1;
                    this.SetMenu(this.SelectPiece());
                    RuntimeUtils.LogEntry("select " + this.SelectedIndex.ToString() + " select2 " + this.secondarySelectedIndex.ToString());
                }
            }
            else
            {
                // A click inside the panel but past the last item clears both selections and the
                // menu.
                this.IsAnimating = false;
                this.SelectedIndex = -1;
                this.secondarySelectedIndex = -1;
                this.SetMenu(null);
            }
        }

        this.secondaryScroll.TickPrimary();
        if (GameClient.IsMouseDownInArea(this.PanelX, this.secondaryPanelY, this.BorderWidth, this.PanelHeight))
        {
            // Same mapping for the lower grid, using its own top edge and scroll.
            int cellIndex = (GameClient.MouseX - this.PanelX) / this.CellSize + (GameClient.MouseY - this.secondaryPanelY + this.secondaryScroll.TargetLevel) / this.CellSize * this.Columns;
            int itemCount = secondaryItems.CountNullSafe();
            if (cellIndex >= 0 && cellIndex < itemCount)
            {
                GameClient.IsPointerClicked = false;
                if (cellIndex == this.secondarySelectedIndex)
                {
                    if (this.SelectedItem != null && this.ActionButton != null)
                    {
                        this.ActionButton.Engage();
                    }
                }
                else
                {
                    this.IsAnimating = false;
                    this.secondarySelectedIndex = cellIndex;
                    this.SelectedIndex = -1;
                    this.SetMenu(this.SelectPiece());
                    RuntimeUtils.LogEntry("select " + this.SelectedIndex.ToString() + " select2 " + this.secondarySelectedIndex.ToString());
                }
            }
            else
            {
                this.IsAnimating = false;
                this.secondarySelectedIndex = -1;
                this.SelectedIndex = -1;
                this.SetMenu(null);
            }
        }

        if (this.ButtonGroup != null)
        {
            for (int i = 0; i < this.ButtonGroup.CountNullSafe(); i += 1)
            {
                ((Unit)this.ButtonGroup.LookupAt(i)).UpdateSlots();
            }
        }

        // The three soft-key ornaments are hit-tested only when soft keys are shown, in strips
        // along the bottom edge.
        if (!GameClient.ShowSoftKeys)
        {
            return;
        }

        if (this.LeftOrnament != null)
        {
            if (this.LeftOrnament.HasTarget())
            {
                this.LeftOrnament.UpdateSlots();
            }
            else if (GameClient.IsMouseDownInArea(0, InputRouter.ScaledHeight - GameClient.ButtonHeight - 5, GameClient.ButtonWidth * 2, GameClient.ButtonHeight + 10))
            {
                this.LeftOrnament.Engage();
            }
        }

        if (this.RightOrnament != null)
        {
            if (this.RightOrnament.HasTarget())
            {
                this.RightOrnament.UpdateSlots();
            }
            else if (GameClient.IsMouseDownInArea(InputRouter.ScaledWidth - GameClient.ButtonWidth * 2, InputRouter.ScaledHeight - GameClient.ButtonHeight - 5, GameClient.ButtonWidth * 2, GameClient.ButtonHeight + 10))
            {
                this.RightOrnament.Engage();
            }
        }

        if (this.BottomOrnament != null)
        {
            if (this.BottomOrnament.HasTarget())
            {
                this.BottomOrnament.UpdateSlots();
            }
            else if (GameClient.IsMouseDownInArea(InputRouter.ViewportWidth - GameClient.ButtonWidth, InputRouter.ScaledHeight - GameClient.ButtonHeight - 5, GameClient.ButtonWidth * 2, GameClient.ButtonHeight + 10))
            {
                this.BottomOrnament.Engage();
            }
        }
    }

    /// <summary>
    /// Flips EffectsEnabled when the pointer is over the auto button and consumes the click;
    /// turning it off also clears FastForward, ShowHints and ActiveTiles.
    /// </summary>
    public void ToggleFlagOnMouseH()
    {
        if (GameClient.IsMouseInArea(this.AutoX - 10, this.AutoY - 15, this.AutoButtonWidth, this.AutoTextHeight + 10))
        {
            AutoUpgradePanel.EffectsEnabled = !AutoUpgradePanel.EffectsEnabled;
            if (!AutoUpgradePanel.EffectsEnabled)
            {
                ResetToSixSlotsEmpty();
            }

            GameClient.IsPointerClicked = false;
        }
    }

    /// <summary>
    /// Stores the two item lists and lays out two stacked grids of equal height, each with its own
    /// scroll tracker; the log records the previous list counts because it runs before replacement.
    /// </summary>
    public SkinUpgradeScreen(sbyte mode, int size, ObjectList skins, ObjectList stones) : base(mode, size)
    {
        RuntimeUtils.LogEntry("SkinUpgradeScreen type " + mode.ToString() + " vecSkin " + SkinUpgradeScreen.primaryItems.CountNullSafe().ToString() + " vecDa " + SkinUpgradeScreen.secondaryItems.CountNullSafe().ToString());
        SkinUpgradeScreen.primaryItems = skins;
        SkinUpgradeScreen.secondaryItems = stones;
        this.SelectedIndex = 0;
        this.secondarySelectedIndex = -1;
        // The grid width is half the screen, rounded down to whole cells. Example: Width 320,
        // CellSize 30 gives 160, then 150, so Columns is 5.
        this.BorderWidth = this.Width / 2;
        this.BorderWidth -= this.BorderWidth % this.CellSize;
        this.PanelHeight = this.Height - this.Spacing * 3 - 5;
        this.Columns = this.BorderWidth / this.CellSize;
        this.PanelX = this.OriginX + this.Width / 4 - this.BorderWidth / 2 + 15;
        this.PanelY = this.OriginY + this.Height / 2 - this.PanelHeight / 2;
        // The full height is split into two halves 8 px apart. Example: full height 200 gives an
        // upper grid 96 tall at PanelY and a lower grid 96 tall at PanelY + 104. PanelY and
        // secondaryPanelY must be computed before PanelHeight is halved.
        this.secondaryPanelY = this.PanelY + this.PanelHeight / 2 + 4;
        this.PanelHeight = this.PanelHeight / 2 - 4;
        // The scroll limit is the row count times CellSize minus the visible height. Example: 12
        // items, Columns 5 gives 3 rows, 90 - 96 = -6, so everything fits; an empty list still
        // counts as one row because -1 / Columns truncates to 0.
        int scrollLimit = ((SkinUpgradeScreen.primaryItems.CountNullSafe() - 1) / this.Columns + 1) * this.CellSize - this.PanelHeight;
        this.Camera = new LevelTracker(this.PanelX, this.PanelY, this.BorderWidth, this.PanelHeight, 0, 0, scrollLimit, true);
        scrollLimit = ((SkinUpgradeScreen.secondaryItems.CountNullSafe() - 1) / this.Columns + 1) * this.CellSize - this.PanelHeight;
        this.secondaryScroll = new LevelTracker(this.PanelX, this.secondaryPanelY, this.BorderWidth, this.PanelHeight, 0, 0, scrollLimit, true);
        this.IsAnimating = false;
        AutoUpgradePanel.LayoutLeft = 0;
    }

    /// <summary>
    /// Loaded lazily on the first DrawHeader call that finds BackgroundImage null.
    /// </summary>
    private void LoadFrameImages()
    {
        BackgroundImage = LoadedImage.LoadImageFromText("/interface/u_hoavan.png");
        HoverImage = LoadedImage.LoadImageFromText("/interface/u_tron.png");
    }

    /// <summary>
    /// Returns the first slot from index 1 up holding the same id and kind, or -1; slot 0 is never
    /// matched, so a base item is never reported here.
    /// </summary>
    public sbyte FindSlotIndexFromOneGamma(short itemId, sbyte kind)
    {
        for (sbyte i = 1; i < AutoUpgradePanel.ItemSlots.Length; i += 1)
        {
            if (AutoUpgradePanel.ItemSlots[i] != null && AutoUpgradePanel.ItemSlots[i].ItemId2 == itemId && AutoUpgradePanel.ItemSlots[i].Kind == kind)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Draws the frame extended 17 px upward for the title. Modes 15, 18 and 22 add four corner
    /// ornaments and a ring around slot 0. Idle draws only the upper grid's backdrop; during
    /// animation one backdrop spans both grids with an animated strip over it.
    /// </summary>
    public override void DrawHeader(CustomGuiRenderer canvas)
    {
        this.DrawFrame(canvas, this.OriginX, this.OriginY - 17, this.Width, this.Height + 17, this.Width, FrameRenderer.DefaultFrame);
        canvas.SetColorFromInt(14203529);
        canvas.DrawPlainRect(this.OriginX + this.Width / 2 - 60, this.OriginY - 15 + 10, 120, 16, 4, 4);
        FrameRenderer.DrawSurround(canvas, this.TitleText, this.OriginX + this.Width / 2, this.OriginY - 15 + 12, 2, 6, 5);
        if (this.Mode == 15 || this.Mode == 18 || this.Mode == 22)
        {
            if (this.BackgroundImage == null)
            {
                this.LoadFrameImages();
            }

            canvas.DrawHolderScaled(this.BackgroundImage, 0, 0, 35, 35, 0, this.OriginX + this.Width - 35 - 10, this.OriginY + this.Height - 35 - 10, 0);
            canvas.DrawHolderScaled(this.BackgroundImage, 0, 0, 35, 35, 1, this.OriginX + this.Width - 35 - 10, this.OriginY - 5, 0);
            canvas.DrawHolderScaled(this.BackgroundImage, 0, 0, 35, 35, 2, this.OriginX + 10, this.OriginY + this.Height - 35 - 10, 0);
            canvas.DrawHolderScaled(this.BackgroundImage, 0, 0, 35, 35, 3, this.OriginX + 10, this.OriginY - 5, 0);
            canvas.DrawSpriteScaled(this.HoverImage, this.Waypoints[0][0] + this.CellSize / 2, this.Waypoints[0][1] + this.CellSize / 2, 3);
        }

        if (this.Phase == 0)
        {
            FrameRenderer.DrawPortrait(canvas, this.PanelX, this.PanelY, this.BorderWidth, this.PanelHeight, 0, 3);
        }
        else if (this.Phase != 0)
        {
            FrameRenderer.DrawPortrait(canvas, this.PanelX, this.PanelY, this.BorderWidth, (this.PanelHeight + 4) * 2, 0, 3);
            if (this.ScrollBarView == null)
            {
                // Sheet loaded on first use; AnimationTick modulo its column count cycles the
                // frames.
                this.ScrollBarView = new TileSheet(LoadedImage.LoadImageFromText("/interface/effupgrade.png"), 58, 50);
            }

            this.ScrollBarView.DrawTop(this.AnimationTick % this.ScrollBarView.Columns, this.PanelX + this.BorderWidth / 2 + 10, this.PanelY + this.PanelHeight, 0, 3, canvas);
        }
    }

    /// <summary>
    /// Gives ActiveTiles six empty entries and clears all three auto flags; ItemSlots is untouched,
    /// so callers that need empty slots clear them separately.
    /// </summary>
    public static void ResetToSixSlotsEmpty()
    {
        AutoUpgradePanel.ActiveTiles = new GameItem[6];
        AutoUpgradePanel.EffectsEnabled = false;
        AutoUpgradePanel.FastForward = false;
        AutoUpgradePanel.ShowHints = false;
    }

    /// <summary>
    /// Returns the Stars of the first TileList entry with this id (kind is ignored), or -1 when
    /// none matches.
    /// </summary>
    private int GetTileStars(int itemId)
    {
        int stars = -1;
        for (int i = 0; i < TileList.CountNullSafe(); i += 1)
        {
            GameItem item = (GameItem)TileList.LookupAt(i);
            if (item != null && item.ItemId2 == itemId)
            {
                stars = item.Stars;
                break;
            }
        }

        return stars;
    }

    /// <summary>
    /// Draws both grids with the same sequence: clip to the grid, shift the origin by the grid
    /// position minus its scroll, draw each cell, fill the rest of the last row, draw grid lines,
    /// then undo the clip and transform.
    /// </summary>
    public override void DrawGrid(CustomGuiRenderer canvas)
    {
        canvas.SetClipRect(this.PanelX - 1, this.PanelY + 1, this.BorderWidth + 2, this.PanelHeight - 1);
        canvas.EndFrame();
        canvas.PlaceholderPaint(this.PanelX - 1, this.PanelY + 1, this.BorderWidth + 2, this.PanelHeight - 1);
        canvas.AddOffsetToggle(this.PanelX, this.PanelY);
        canvas.AddOffsetToggle(0, -this.Camera.TargetLevel);
        for (int i = 0; i < primaryItems.CountNullSafe(); i += 1)
        {
            GameItem item = (GameItem)primaryItems.LookupAt(i);
            // Only kind 105 items get the extra status layer under their overlay.
            if (item.Kind == 105)
            {
                item.DrawStatus(canvas, i % this.Columns * this.CellSize + this.CellSize / 2, i / this.Columns * this.CellSize + this.CellSize / 2, this.CellSize);
            }

            item.DrawOverlay(canvas, i % this.Columns * this.CellSize + this.CellSize / 2, i / this.Columns * this.CellSize + this.CellSize / 2, this.CellSize);
            this.DrawMatchingSlots(canvas, i % this.Columns * this.CellSize + 3, i / this.Columns * this.CellSize + this.CellSize - 2, item);
            base.DrawPieceExtras(canvas, item, i % this.Columns * this.CellSize + this.CellSize / 2, i / this.Columns * this.CellSize + this.CellSize / 2);
            if (this.SelectedIndex == i && this.SelectionMode == 0)
            {
                canvas.SetColorFromInt(16777215);
                canvas.DrawBoxOutline(i % this.Columns * this.CellSize + 1, i / this.Columns * this.CellSize + 1, this.CellSize - 2, this.CellSize - 2);
                if (!GameClient.IsTouchMode)
                {
                    canvas.DrawBoxOutline(i % this.Columns * this.CellSize + 2, i / this.Columns * this.CellSize + 2, this.CellSize - 4, this.CellSize - 4);
                }
            }
        }

        // Pads the last row with filler cells. Example: AggroRange 12, Columns 5 fills cells 12 to
        // 14; line heights also use AggroRange, giving 3 rows and 4 horizontal lines.
        if (Actor.AggroRange % this.Columns != 0)
        {
            for (int cell = Actor.AggroRange; cell < Actor.AggroRange + (this.Columns - Actor.AggroRange % this.Columns); cell += 1)
            {
                canvas.DrawHolderScaled(FrameRenderer.EdgeTopSprite, 0, 0, this.CellSize - 1, this.CellSize - 1, 0, cell % this.Columns * this.CellSize + 1, cell / this.Columns * this.CellSize + 1, 0);
            }
        }

        canvas.SetColorFromInt(14075832);
        for (int column = 0; column < this.Columns - 1; column += 1)
        {
            canvas.DrawRect(this.CellSize + column * this.CellSize, 1, 1, this.CellSize * ((Actor.AggroRange - 1) / this.Columns + 1));
        }

        for (int row = 0; row <= (Actor.AggroRange - 1) / this.Columns + 1; row += 1)
        {
            canvas.DrawRect(1, row * this.CellSize, this.BorderWidth - 1, 1);
        }

        // The clip and offsets must be released here, or the lower grid would be clipped to the
        // upper one and shifted by its scroll.
        CustomGuiRenderer.Release(canvas);
        canvas.BeginFrame();
        GameClient.ResetCanvasTransform(canvas);
        FrameRenderer.DrawPortrait(canvas, this.PanelX, this.secondaryPanelY, this.BorderWidth, this.PanelHeight, 0, 3);
        canvas.SetClipRect(this.PanelX - 1, this.secondaryPanelY + 1, this.BorderWidth + 2, this.PanelHeight - 1);
        canvas.EndFrame();
        canvas.PlaceholderPaint(this.PanelX - 1, this.secondaryPanelY + 1, this.BorderWidth + 2, this.PanelHeight - 1);
        canvas.AddOffsetToggle(this.PanelX, this.secondaryPanelY);
        canvas.AddOffsetToggle(0, -this.secondaryScroll.TargetLevel);
        for (int i = 0; i < SkinUpgradeScreen.secondaryItems.CountNullSafe(); i += 1)
        {
            GameItem stone = (GameItem)SkinUpgradeScreen.secondaryItems.LookupAt(i);
            stone.DrawOverlay(canvas, i % this.Columns * this.CellSize + this.CellSize / 2, i / this.Columns * this.CellSize + this.CellSize / 2, this.CellSize);
            this.DrawMatchingSlots(canvas, i % this.Columns * this.CellSize + 3, i / this.Columns * this.CellSize + this.CellSize - 2, stone);
            base.DrawPieceExtras(canvas, stone, i % this.Columns * this.CellSize + this.CellSize / 2, i / this.Columns * this.CellSize + this.CellSize / 2);
            if (this.secondarySelectedIndex == i && this.SelectionMode == 0)
            {
                canvas.SetColorFromInt(16777215);
                canvas.DrawBoxOutline(i % this.Columns * this.CellSize + 1, i / this.Columns * this.CellSize + 1, this.CellSize - 2, this.CellSize - 2);
                if (!GameClient.IsTouchMode)
                {
                    canvas.DrawBoxOutline(i % this.Columns * this.CellSize + 2, i / this.Columns * this.CellSize + 2, this.CellSize - 4, this.CellSize - 4);
                }
            }
        }

        if (Actor.AggroRange % this.Columns != 0)
        {
            for (int cell = Actor.AggroRange; cell < Actor.AggroRange + (this.Columns - Actor.AggroRange % this.Columns); cell += 1)
            {
                canvas.DrawHolderScaled(FrameRenderer.EdgeTopSprite, 0, 0, this.CellSize - 1, this.CellSize - 1, 0, cell % this.Columns * this.CellSize + 1, cell / this.Columns * this.CellSize + 1, 0);
            }
        }

        canvas.SetColorFromInt(14075832);
        for (int column = 0; column < this.Columns - 1; column += 1)
        {
            canvas.DrawRect(this.CellSize + column * this.CellSize, 1, 1, this.CellSize * ((Actor.AggroRange - 1) / this.Columns + 1));
        }

        for (int row = 0; row <= (Actor.AggroRange - 1) / this.Columns + 1; row += 1)
        {
            canvas.DrawRect(1, row * this.CellSize, this.BorderWidth - 1, 1);
        }

        CustomGuiRenderer.Release(canvas);
        canvas.BeginFrame();
        GameClient.ResetCanvasTransform(canvas);
    }

    /// <summary>
    /// Returns false once any material in ActiveTiles from index 1 up has no stars left in
    /// TileList; an id missing from TileList counts as -1. Empty entries are skipped, so all-empty
    /// materials return true.
    /// </summary>
    private bool HasAllMaterials()
    {
        bool enough = true;
        for (int i = 1; i < AutoUpgradePanel.ActiveTiles.Length; i += 1)
        {
            if (AutoUpgradePanel.ActiveTiles[i] != null && this.GetTileStars(AutoUpgradePanel.ActiveTiles[i].ItemId2) <= 0)
            {
                enough = false;
                break;
            }
        }

        return enough;
    }

    /// <summary>
    /// Builds the one-button action menu for the current selection, with the upper grid taking
    /// precedence. The button reads Remove (index 0) when the item is blocked, otherwise Select
    /// (index 1). With no selection the list is empty and SelectedItem keeps its previous value.
    /// </summary>
    public override ObjectList SelectPiece()
    {
        ObjectList menu = new ObjectList();
        GameItem item = null;
        if (this.SelectedIndex >= 0)
        {
            item = (GameItem)SkinUpgradeScreen.primaryItems.LookupAt(this.SelectedIndex);
        }
        else if (this.secondarySelectedIndex >= 0)
        {
            item = (GameItem)SkinUpgradeScreen.secondaryItems.LookupAt(this.secondarySelectedIndex);
        }

        if (item != null)
        {
            this.SelectedItem = item;
            this.ActionButton.Name = Strings.SelectLabel;
            this.ActionButton.Index = 1;
            if (this.IsBlocked(this.SelectedItem.ItemId2, this.SelectedItem.Kind))
            {
                this.ActionButton.Name = Strings.RemoveLabel;
                this.ActionButton.Index = 0;
            }

            menu.PushBack(this.ActionButton);
        }

        return menu;
    }
}
