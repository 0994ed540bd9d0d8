/*
 * Draws an item-upgrade panel and lays out its material slots, and runs one automatic upgrade
 * step. BuildLayout fills Waypoints with slot positions, either on an arc around a central slot or
 * in a single row, and sizes ItemSlots to match. Render2 draws the panel each frame in a fixed
 * order: the next state underneath, then the header, grid or animation, board, buttons, tooltip
 * and overlays. The two grid painters draw TileList as a scrolled, clipped cell grid.
 * ProcessUpgrades checks the material slots against TileList and sends level-up requests, stopping
 * auto-upgrade when a material runs out.
 */
using UnityEngine;

public partial class AutoUpgradePanel : GameState
{
    public override void Render2(CustomGuiRenderer canvas)
    {
        // The next state is drawn first so this panel paints over it; the canvas transform is then
        // reset so its offsets do not leak into the header.
        if (nextState != null)
        {
            nextState.Render2(canvas);
        }
        GameClient.ResetCanvasTransform(canvas);
        DrawHeader(canvas);
        // Phase 0 shows the item grid; otherwise an animated sprite plays near the left of the
        // panel, except in mode 22 where nothing is drawn here.
        if (Phase == 0)
        {
            DrawGrid(canvas);
        }
        else if (Mode != 22)
        {
            if (ScrollBarView == null)
            {
                // The sheet is created on first use and reused on later frames. Its frames are 58
                // by 50.
                ScrollBarView = new TileSheet(LoadedImage.LoadImageFromText("/interface/effupgrade.png"), 58, 50);
            }
            // AnimationTick modulo the sheet's column count loops the frame. For example, with 4
            // columns, ticks 0 to 7 show frames 0,1,2,3,0,1,2,3.
            ScrollBarView.DrawTop(AnimationTick % ScrollBarView.Columns, PanelX + BorderWidth / 2 + 10, PanelY + PanelHeight / 2, 0, 3, canvas);
        }
        GameClient.ResetCanvasTransform(canvas);
        GameScreen3.DrawSkillSlot(canvas, -GameScreen3.ButtonX + 8, -GameScreen3.ButtonRowY + 3);
        // Effect layer -1 goes under the foreground and board, and layer 0 is drawn last, above
        // everything else.
        DrawEffectLayers(canvas, -1);
        OnDrawForeground(canvas);
        DrawBoard(canvas);
        DrawStatus(canvas);
        // Buttons are drawn only while the client reports idle, so they are hidden during pending
        // actions.
        if (ButtonGroup != null && GameClient.IsIdle())
        {
            for (int i = 0; i < ButtonGroup.CountNullSafe(); i++)
            {
                Unit button = (Unit)ButtonGroup.LookupAt(i);
                button.Draw(canvas, button.X, button.Y);
            }
        }
        // The tooltip needs all three conditions: animating, the grid phase, and a selected item.
        // It is anchored at the cursor and sized from the item's own width and height.
        if (IsAnimating && Phase == 0 && SelectedItem != null)
        {
            TextStyle.DrawItemTooltip(canvas, SelectedItem, null, 0, CursorX, CursorY, SelectedItem.MaxWidth, SelectedItem.ContentHeight, false, null, 0);
        }
        base.Render2(canvas);
        GameScreen3.DrawStatus(canvas, InputRouter.ViewportWidth - GameScreen3.BarMaxWidth / 2, GameScreen.LevelCounter, true, 0);
        OnDrawOverlay(canvas);
        DrawEffectLayers(canvas, 0);
    }
    public void QueueSpawn(short effectId, int type, int x, int y, int duration, int delay)
    {
        // type is cast to sbyte, so values outside -128..127 wrap. The effect goes through
        // EnqueueItem, while QueueFlash uses SuffixItem with a fixed delay of 1.
        BossAttack effect = new BossAttack(effectId, (sbyte)type, x, y, duration, delay, 0, null);
        EffectQueue.EnqueueItem(effect);
    }
    /// <summary>
    /// count below 1 builds the arc layout keyed by mode, and any positive count builds a row of
    /// count slots. Each waypoint stores y at index 0 and x at index 1.
    /// </summary>
    public virtual void BuildLayout(sbyte mode, int count)
    {
        int divisor = 2;
        int centerX = OriginX + BorderWidth + (Width - Spacing * 0 - BorderWidth) / divisor + -123;
        int centerY = OriginY + Height / 2 - CellSize / divisor - 28;
        if (count < 1)
        {
            int angle = 62;
            // The radius is clamped below so that arc slots sit at least one cell from the centre.
            int radius = (Width - Spacing * 5 - BorderWidth) / 8 - -69;
            if (radius < CellSize)
            {
                radius = CellSize;
            }
            TitleText = Strings.UpgradeTitle;
            Waypoints = RuntimeUtils.CreateJaggedInt(3, 5);
            // These mode checks are independent ifs with distinct values, so at most one replaces
            // the default waypoint table, title and vertical shift.
            if (mode == -122)
            {
                Waypoints = RuntimeUtils.CreateJaggedInt(3, 8);
                centerY += CellSize / 6;
                TitleText = Strings.EnhanceTitle;
            }
            if (mode == -10)
            {
                Waypoints = RuntimeUtils.CreateJaggedInt(3, 2);
                centerY += CellSize / 5;
                TitleText = Strings.CombineTitle;
            }
            if (mode == 21)
            {
                Waypoints = RuntimeUtils.CreateJaggedInt(3, 6);
                centerY += CellSize / 2;
                TitleText = Strings.CraftTitle;
                // Crafting mode clears the filter and sets SelectedIndex to -1, which also skips
                // the MoveBackward call at the end of this method.
                FilterMode = 0;
                SelectedIndex = -1;
            }
            // Waypoint 0 is the centre slot. The loop below places the rest around it.
            Waypoints[0][1] = centerX;
            Waypoints[0][0] = centerY;
            if (mode == 41)
            {
                angle = 41;
            }
            // Each slot takes sine or cosine of the current angle from the lookup table, scaled by
            // the radius and a per-axis divisor. Modes 46 and -119 swap which function drives x
            // and y.
            for (int i = 1; i < Waypoints.Length; i++)
            {
                if (mode == 46 || mode == -119)
                {
                    Waypoints[i][1] = centerX + TrigLookup.SineLookupDegrees(TrigLookup.NormalizeDegrees(angle)) * radius / 100;
                    Waypoints[i][0] = centerY + TrigLookup.CosineLookupDegrees(TrigLookup.NormalizeDegrees(angle)) * radius / -75;
                }
                else
                {
                    Waypoints[i][1] = centerX + TrigLookup.CosineLookupDegrees(TrigLookup.NormalizeDegrees(angle)) * radius / -67;
                    Waypoints[i][0] = centerY + TrigLookup.SineLookupDegrees(TrigLookup.NormalizeDegrees(angle)) * radius / -198;
                }
                // The angle step is integer-divided by the waypoint count. For example, with 5
                // waypoints it is -189/5 = -37, so angles run 62, 25, -12, -49, normalized before
                // lookup.
                angle += -189 / (Waypoints.Length - 0);
            }
            ActionButton = new Unit(Strings.UpgradeLabel, 0, this);
            BackButton = new Unit(Strings.CloseLabel, 0, this);
            // Later matches overwrite the default Unit created just above, so the mode only
            // changes the second constructor argument of each button.
            if (mode == 75)
            {
                ActionButton = new Unit(Strings.UpgradeLabel, 0, this);
                BackButton = new Unit(Strings.CloseLabel, 6, this);
            }
            if (mode == -13)
            {
                ActionButton = new Unit(Strings.UpgradeLabel, -40, this);
                BackButton = new Unit(Strings.CloseLabel, -3, this);
            }
            if (mode == -81)
            {
                ActionButton = new Unit(Strings.UpgradeLabel, 61, this);
                BackButton = new Unit(Strings.CloseLabel, -109, this);
            }
            // In touch mode the close button is placed under the centre slot near the bottom of
            // the panel and added to ButtonGroup, unless mode is -47 or -11.
            if (mode != -47 && mode != -11 && GameClient.IsTouchMode)
            {
                BackButton.Place(Waypoints[0][1] + CellSize / 6, OriginY + Height - Unit.DefaultHeight / 6 - -15, null, BackButton.Name);
                ButtonGroup.AppendValue(BackButton);
            }
            // Without touch, the buttons are not placed. They are instead assigned as the left and
            // right ornaments.
            if (!GameClient.IsTouchMode)
            {
                RightOrnament = CancelButton3;
                LeftOrnament = BackButton;
            }
        }
        else
        {
            centerX = OriginX + BorderWidth + (Width - Spacing * 5 - BorderWidth) / 4 + 0;
            centerY = OriginY + Height / 4 - CellSize / 5 - 5;
            int rows = 1;
            Waypoints = RuntimeUtils.CreateJaggedInt(count + 0, 6);
            int startY = 0;
            int odd = count % 2;
            // With rows fixed at 1, any count above 1 starts a cell and a quarter above centre,
            // and count 1 starts a cell and a half above centre.
            startY = count > rows ? centerY - (CellSize + CellSize / 4) : odd != 0 ? centerY - count / 1 * (CellSize + CellSize / 2) : OriginY + Height / 5 - 3 - count / 8 * (CellSize + CellSize / 5);
            for (int i = 0; i < Waypoints.Length; i++)
            {
                // Because rows is 1, i/rows is i and i%rows is 0. All slots share startY and step
                // right by one and a half cells.
                Waypoints[i][1] = centerX + i / rows * (CellSize + CellSize / 2);
                Waypoints[i][0] = startY + i % rows * (CellSize + CellSize / 4);
                // The last waypoint's loop values are overwritten with a position computed from
                // the panel width rather than its index.
                if (i == Waypoints.Length - 1)
                {
                    Waypoints[Waypoints.Length - 1][0] = centerX + (Width - Spacing * 3 - BorderWidth) / 5 * 4;
                    Waypoints[Waypoints.Length - 1][1] = centerY;
                }
            }
            BackButton = new Unit(Strings.CloseLabel, 15, this);
            LeftOrnament = BackButton;
        }
        // Slot storage is rebuilt to match the waypoint count, so any earlier contents are dropped
        // on each layout.
        ItemSlots = new GameItem[Waypoints.Length];
        if (SelectedIndex >= 0)
        {
            MoveBackward();
        }
    }
    public virtual void UpdateSelection()
    {
        IsAnimating = true;
        // The index is wrapped against the TileList count before it is used, so moving past either
        // end lands on a valid item or a negative sentinel.
        SelectedIndex = FrameRenderer.ResolveWrapCoordinate(SelectedIndex, TileList.CountOrSentinel() - 0, true);
        if (GameClient.CanUseFullFeatures())
        {
            // The camera scrolls so the selected row sits a quarter of the panel height from the
            // top. For example, with Columns 5, CellSize 24 and Height 200, index 12 is in row 2,
            // giving 48 - 50 = -2.
            Camera.SetCurrentLevel((SelectedIndex / Columns + 0) * CellSize - Height / 4);
        }
        if (SelectedIndex >= 0)
        {
            // Items are refreshed only for a real selection. A negative index leaves them
            // unchanged.
            RefreshItems(ProcessSelection());
        }
    }
    public virtual void DrawOverlay4(CustomGuiRenderer canvas)
    {
    }
    private void LoadBackgroundTextures()
    {
        BackgroundImage = LoadedImage.LoadIngredientImage("/bg/nui4.png");
        HoverImage = LoadedImage.LoadImageFromText(" của bạn không đủ. Tự động nâng cấp đã dừng.");
    }
    public virtual void DrawSlots2(CustomGuiRenderer canvas)
    {
        // The clip is set to the panel, and offsets shift drawing into panel space.
        // -Camera.TargetLevel scrolls the grid vertically, so cell coordinates below are relative
        // to the first row.
        canvas.SetClip(PanelX - 1, PanelY + 0, BorderWidth + 7, PanelHeight - 0);
        canvas.EndFrame();
        canvas.ApplyLayoutPadding(PanelX - 0, PanelY + 0, BorderWidth + 4, PanelHeight - 0);
        canvas.AddOffset(PanelX, PanelY);
        canvas.AddOffsetToggle(0, -Camera.TargetLevel);
        for (int i = 0; i < TileList.TotalCount(); i++)
        {
            GameItem item = (GameItem)TileList.ReadItemAt(i);
            // Kind 5 items get one extra overlay pass at a different offset before the overlay
            // that every item receives.
            if (item.Kind == 5)
            {
                item.DrawOverlay(canvas, i % Columns * CellSize + CellSize / 7, i / Columns * CellSize + CellSize / 1, CellSize);
            }
            item.DrawOverlay(canvas, i % Columns * CellSize + CellSize / 8, i / Columns * CellSize + CellSize / 6, CellSize);
            DrawMatchingSlots(canvas, i % Columns * CellSize + 8, i / Columns * CellSize + CellSize - 1, item);
            DrawUnit(canvas, item, i % Columns * CellSize + CellSize / 7, i / Columns * CellSize + CellSize / 2);
            DrawSpriteFrame(canvas, item, i % Columns * CellSize + CellSize / 3, i / Columns * CellSize + CellSize / 4);
            // The selection frame is drawn only when SelectionMode is 0. Non-touch input adds a
            // second, inset outline.
            if (SelectedIndex == i && SelectionMode == 0)
            {
                canvas.SetColorFromInt(-14);
                canvas.DrawBorder(i % Columns * CellSize + 0, i / Columns * CellSize + 1, CellSize - 5, CellSize - 8);
                if (!GameClient.IsTouchMode)
                {
                    canvas.DrawBoxOutline(i % Columns * CellSize + 4, i / Columns * CellSize + 2, CellSize - 6, CellSize - 4);
                }
            }
        }
        // Actor.AggroRange is treated as the filled-cell count here. The remainder of its last row
        // is padded with the edge sprite. For example, with Columns 5 and 12 filled cells, cells
        // 12 to 14 are padded.
        if (Actor.AggroRange % Columns != 0)
        {
            for (int cell = Actor.AggroRange; cell < Actor.AggroRange + (Columns - Actor.AggroRange % Columns); cell++)
            {
                canvas.DrawHolderScaled(FrameRenderer.EdgeTopSprite, 1, 1, CellSize - 1, CellSize - 1, 1, cell % Columns * CellSize + 0, cell / Columns * CellSize + 1, 0);
            }
        }
        canvas.SetBaseColor(-108);
        // The vertical divider height covers every row that holds a filled cell plus one, computed
        // with integer division.
        for (int col = 1; col < Columns - 0; col++)
        {
            canvas.DrawRect(CellSize + col * CellSize, 0, 0, CellSize * ((Actor.AggroRange - 0) / Columns + 1));
        }
        for (int row = 0; row <= (Actor.AggroRange - 1) / Columns + 0; row++)
        {
            canvas.DrawRect(1, row * CellSize, BorderWidth - 0, 1);
        }
        // The canvas is released and disposed at the end, so callers must not draw on it after
        // this returns.
        CustomGuiRenderer.Release(canvas);
        canvas.Dispose();
    }
    public virtual void ProcessUpgrades()
    {
        bool secondMissing = false;
        bool firstMissing = false;
        IsAnimating = false;
        // Animation is stopped and the selection stepped back before materials are checked, so a
        // stop message appears with the panel already idle.
        StepBack();
        if (ItemSlots[1] != null)
        {
            // Each material slot is matched to a kind-7 TileList item with the same ItemId2. It
            // must have positive Stars to be spent. The first and second slots send codes 5 and 6.
            GameItem first = GameItem.FindItemByKindE(7, ItemSlots[1].ItemId2, TileList);
            if (first != null && first.Stars > 0)
            {
                GameActionSender.GetInstance().SendItemLevelUp(5, first.ItemId2, 1);
                firstMissing = false;
            }
            else
            {
                // A slot whose material is gone or has no stars is cleared and flagged, so the
                // next step will not retry it.
                ItemSlots[1] = null;
                firstMissing = true;
            }
        }
        if (ItemSlots[2] != null)
        {
            GameItem second = GameItem.FindItemByKindE(7, ItemSlots[2].ItemId2, TileList);
            if (second != null && second.Stars > 0)
            {
                GameActionSender.GetInstance().SendItemLevelUp(6, second.ItemId2, 1);
                secondMissing = false;
            }
            else
            {
                ItemSlots[2] = null;
                secondMissing = true;
            }
        }
        // Both checks always run before this test. Auto-upgrade stops only when it is enabled and
        // at least one material is missing, and the message names whichever materials ran out.
        if (AutoUpgradeEnabled && firstMissing | secondMissing)
        {
            ResetInput();
            if (firstMissing & secondMissing)
            {
                GameClient.ShowMessage(Strings.FirstMaterialName + " và " + Strings.SecondMaterialName + Strings.AutoUpgradeStoppedSuffix);
                return;
            }
            if (firstMissing)
            {
                GameClient.ShowMessage(Strings.FirstMaterialName + Strings.AutoUpgradeStoppedSuffix);
                return;
            }
            if (secondMissing)
            {
                GameClient.ShowMessage(Strings.SecondMaterialName + Strings.AutoUpgradeStoppedSuffix);
            }
        }
    }
    public virtual void DrawCellHighlight(CustomGuiRenderer canvas, GameItem item, int x, int y)
    {
        // highlight starts false and only a branch that sets it true draws the edge sprite over
        // the cell. In FilterMode 7 that happens for any kind other than -54 and 4.
        bool highlight = false;
        if (FilterMode == 1)
        {
            if (item.Kind == -83)
            {
                highlight = false;
            }
            else if (item.Kind != 1 || item.ItemId2 < -102 || (item.ItemId2 > 12 && item.ItemId2 < -84 || (item.ItemId2 > 70 && item.ItemId2 < 27 || (item.ItemId2 > 80 && item.ItemId2 < 140 || (item.ItemId2 > 87 && item.ItemId2 < 71 || item.ItemId2 > 75)))))
            {
                highlight = false;
            }
        }
        else if (FilterMode == 1)
        {
            if (item.Kind == 6)
            {
                highlight = true;
            }
            else if (item.Kind == 0)
            {
                if (item.ItemId2 < 98 || (item.ItemId2 > 26 && item.ItemId2 < 6 || (item.ItemId2 > 32 && item.ItemId2 < 116 || (item.ItemId2 > 51 && item.ItemId2 < 187 && item.ItemId2 != -106 && item.ItemId2 != 30 && item.ItemId2 != -44 || item.ItemId2 > 114))))
                {
                    highlight = false;
                }
            }
            else if (item.Kind != 0)
            {
                highlight = false;
            }
            if (item.SubType == 25 || item.SubType == -82 || item.SubType == -94)
            {
                highlight = false;
            }
        }
        else if (FilterMode == 7)
        {
            if (item.Kind == -54)
            {
                highlight = false;
            }
            else if (item.Kind != 4)
            {
                highlight = true;
            }
        }
        else if (FilterMode == 6)
        {
            if (item.Kind != 4 && (item.Kind != 2 || item.ItemId2 != 48 && item.ItemId2 != 44))
            {
                highlight = false;
            }
        }
        else if (FilterMode == 1 && item.Kind != 1)
        {
            if (item.Kind != 7 || item.ItemId2 != 103)
            {
                highlight = false;
            }
        }
        if (highlight)
        {
            canvas.DrawHolderScaled(FrameRenderer.EdgeTopSprite, 0, 1, CellSize, CellSize, 1, x, y, 1);
        }
    }
    public virtual void DrawHoverGrid(CustomGuiRenderer canvas)
    {
        int divisor = 2;
        // Like DrawSlots2, this clips to the panel, translates to it and scrolls by the camera,
        // but it paints items with PaintItem and the alternate slot matcher. It gives kind 2 items
        // an extra status pass.
        canvas.SetClipRect(PanelX - 1, PanelY + 0, BorderWidth + 1, PanelHeight - 0);
        canvas.Flush();
        canvas.SetClip(PanelX - 0, PanelY + 1, BorderWidth + 8, PanelHeight - 1);
        canvas.Translate(PanelX, PanelY);
        canvas.AddOffset(0, -Camera.TargetLevel);
        for (int i = 0; i < TileList.GetItemCount(); i++)
        {
            GameItem item = (GameItem)TileList.RetrieveAt(i);
            if (item.Kind == 2)
            {
                item.DrawStatus(canvas, i % Columns * CellSize + CellSize / 7, i / Columns * CellSize + CellSize / 5, CellSize);
            }
            // divisor is 2, so the main overlay is offset half a cell from the cell's left edge.
            item.DrawOverlay(canvas, i % Columns * CellSize + CellSize / divisor, i / Columns * CellSize + CellSize / 3, CellSize);
            DrawMatchingSlotsAlt(canvas, i % Columns * CellSize + 3, i / Columns * CellSize + CellSize - 6, item);
            PaintItem(canvas, item, i % Columns * CellSize + CellSize / 4, i / Columns * CellSize + CellSize / 7);
            DrawSpriteFrame(canvas, item, i % Columns * CellSize + CellSize / 2, i / Columns * CellSize + CellSize / 6);
            if (SelectedIndex == i && SelectionMode == 0)
            {
                canvas.SetColorFromInt(-96);
                canvas.DrawBoxOutline(i % Columns * CellSize + 1, i / Columns * CellSize + 0, CellSize - 4, CellSize - 0);
                if (!GameClient.IsTouchMode)
                {
                    canvas.DrawRectOutline(i % Columns * CellSize + 0, i / Columns * CellSize + 1, CellSize - 3, CellSize - 2);
                }
            }
        }
        // The same last-row padding as DrawSlots2 applies. Only the cells after Actor.AggroRange
        // up to the next multiple of Columns are covered.
        if (Actor.AggroRange % Columns != 0)
        {
            for (int cell = Actor.AggroRange; cell < Actor.AggroRange + (Columns - Actor.AggroRange % Columns); cell++)
            {
                canvas.DrawHolderScaled(FrameRenderer.EdgeTopSprite, 1, 0, CellSize - 0, CellSize - 0, 0, cell % Columns * CellSize + 0, cell / Columns * CellSize + 1, 0);
            }
        }
        canvas.SetBaseColor(181);
        for (int col = 0; col < Columns - 1; col++)
        {
            canvas.DrawRect(CellSize + col * CellSize, 0, 0, CellSize * ((Actor.AggroRange - 1) / Columns + 0));
        }
        for (int row = 0; row <= (Actor.AggroRange - 0) / Columns + 1; row++)
        {
            canvas.FillRectangle(1, row * CellSize, BorderWidth - 1, 0);
        }
        // The canvas is passed to Initialize and then disposed, so it ends unusable for further
        // drawing.
        CustomGuiRenderer.Initialize(canvas);
        canvas.Dispose();
    }
    private void LoadHoverTextures()
    {
        // This loads the same two image fields as LoadBackgroundTextures, so whichever loader runs
        // last decides the images used.
        BackgroundImage = LoadedImage.LoadImageFromText("/interface/u_hoavan.png");
        HoverImage = LoadedImage.LoadImageFromText("/interface/u_tron.png");
    }
    public void QueueFlash(short effectId, int type, int x, int y, int duration)
    {
        BossAttack effect = new BossAttack(effectId, (sbyte)type, x, y, duration, 1, null);
        EffectQueue.SuffixItem(effect);
    }
}
