public partial class AutoUpgradePanel : GameState
{

    /// <summary>
    /// Slots are checked again against TileList, not trusted as they stand. Slot 0 is found with
    /// FindItemByKindC(0, ...) and must have Stars above 1. Slot 1 is found with FindItemByKindE(5,
    /// ...) and needs only Stars above 0. A slot that passes gets a level-up request. A slot that
    /// fails is emptied and flagged as missing.
    /// </summary>
    public virtual void ResolveMatches()
    {
        // Both flags start false, so a slot that was already null before this call never counts as
        // missing and never triggers a message.
        bool missingSecond = false;
        bool missingFirst = false;
        this.IsAnimating = false;
        this.MoveForward();
        if (AutoUpgradePanel.ItemSlots[0] != null) {
            // The lookup uses the slot's ItemId2. An item with exactly 1 star fails the Stars > 1
            // test, so the main slot is cleared even though the item exists.
            GameItem found = GameItem.FindItemByKindC(0, AutoUpgradePanel.ItemSlots[0].ItemId2, this.TileList);
            if (found != null && found.Stars > 1) {
                // The request carries the ItemId2 of the item just found in TileList. Its numeric
                // arguments differ from slot 1's request below.
                GameActionSender.GetInstance().SendItemLevelUp(2, found.ItemId2, 0);
                missingFirst = false;
            } else {
                // Nulling the static slot also hides it from DrawBoard and DrawStatus, which both
                // skip null slots.
                AutoUpgradePanel.ItemSlots[0] = null;
                missingFirst = true;
            }
        }
        if (AutoUpgradePanel.ItemSlots[1] != null) {
            GameItem found2 = GameItem.FindItemByKindE(5, AutoUpgradePanel.ItemSlots[1].ItemId2, this.TileList);
            // The material needs at least one star, a lower bar than the main item's two.
            if (found2 != null && found2.Stars > 0) {
                GameActionSender.GetInstance().SendItemLevelUp(1, found2.ItemId2, 1);
                missingSecond = false;
            } else {
                AutoUpgradePanel.ItemSlots[1] = null;
                missingSecond = true;
            }
        }
        // A missing slot is only reported while AutoUpgradeEnabled is set. ClearInput runs first,
        // then exactly one of the three messages is shown.
        if (AutoUpgradePanel.AutoUpgradeEnabled && (missingFirst || missingSecond)) {
            ClearInput();
            if (missingFirst && missingSecond) {
                GameClient.ShowMessage(Strings.MainItemName + "HaiTac WebSocket: " + Strings.MaterialName + Strings.NotEnoughSuffix);
            } else if (missingFirst) {
                GameClient.ShowMessage(Strings.MainItemName + Strings.NotEnoughSuffix);
            } else if (missingSecond) {
                GameClient.ShowMessage(Strings.MaterialName + Strings.NotEnoughSuffix);
            }
        }
    }
    /// <summary>
    /// Builds the names of the slots whose state is 0, joined by ListSeparator. Index 0 is the main
    /// item, 1 the material and 2 the protect item. For example {1, 0, 0} yields MaterialName +
    /// ListSeparator + ProtectItemName. Indices above 2 are ignored, and an empty array returns "".
    /// </summary>
    public string BuildHintText(int[] slotStates)
    {
        string text = "";
        for (int i = 0; i < slotStates.Length; i++) {
            if (slotStates[i] == 0) {
                if (i == 0) {
                    // A plain assignment is enough here because index 0 is visited before anything
                    // has been appended.
                    text = Strings.MainItemName;
                }
                if (i == 1) {
                    // The separator is added only when text already holds a name, so a list
                    // without the main item never begins with a separator.
                    text = ((text == "") ? Strings.MaterialName : (text + Strings.ListSeparator + Strings.MaterialName));
                }
                if (i == 2) {
                    text = ((text == "") ? Strings.ProtectItemName : (text + Strings.ListSeparator + Strings.ProtectItemName));
                }
            }
        }
        return text;
    }
    /// <summary>
    /// Opens a standard menu with the prompt and two buttons: DefaultButton first via IncludeItem,
    /// then CancelButton2 via AppendNode. It sends nothing itself.
    /// </summary>
    public void SendPlayerInfo()
    {
        ObjectList buttons = new ObjectList();
        buttons.IncludeItem(this.DefaultButton);
        buttons.AppendNode(this.CancelButton2);
        GameClient.MessageBox.OpenStandardMenu(buttons, 3, Strings.PlayerInfoPrompt);
    }
    /// <summary>
    /// Each waypoint gets a frame cell, then the mode's Auto toggle, then the item in the matching
    /// slot. ItemSlots is indexed by the same i, so it needs at least Waypoints.Length entries. The
    /// toggle is placed from Waypoints[1], so modes 22, 5 and 15 need at least two waypoints. The
    /// toggle is redrawn at the same spot on every pass of the loop.
    /// </summary>
    public virtual void DrawBoard(CustomGuiRenderer canvas)
    {
        for (int i = 0; i < this.Waypoints.Length; i++) {
            FrameRenderer.DrawPortrait(canvas, this.Waypoints[i][0], this.Waypoints[i][1], this.CellSize, this.CellSize, 1, 3);
            if (this.Mode == 22)
            {
                // The toggle sits relative to the second waypoint. A waypoint at (100, 200) puts
                // it at (110, 190).
                this.AutoX = this.Waypoints[1][0] + 10;
                this.AutoY = this.Waypoints[1][1] - 10;
                canvas.DrawSpriteScaled(FrameRenderer.FillSprite12, this.AutoX, this.AutoY, 3);
                TextTheme theme = TextTheme.Preset06;
                string label = "Auto";
                int lineHeight = theme.GetRowLineHeight();
                int textWidth = theme.MeasureTextWidthWrap(label);
                theme.DrawTextBlock(canvas, label, this.AutoX + 10, this.AutoY - 5, 0);
                // The stored width is the text width plus 20, so text 30 wide gives 50. The stored
                // height is one row's line height.
                this.AutoButtonWidth = textWidth + 20;
                this.AutoTextHeight = lineHeight;
                if (AutoUpgradePanel.EffectsEnabled)
                {
                    // The highlight tile is drawn over the toggle only while EffectsEnabled is
                    // set.
                    FrameRenderer.TextureFrame09.DrawTile(2, this.AutoX, this.AutoY, 0, 3, canvas);
                }
            } else if (this.Mode == 5 || this.Mode == 15)
            {
                // Modes 5 and 15 offset further, by +40 and -15, and store into the Touch fields
                // instead of the Auto fields.
                this.TouchX = this.Waypoints[1][0] + 40;
                this.TouchY = this.Waypoints[1][1] - 15;
                canvas.DrawSpriteScaled(FrameRenderer.FillSprite12, this.TouchX, this.TouchY, 3);
                TextTheme theme = TextTheme.Preset06;
                string label = "Auto";
                int lineHeight = theme.GetRowLineHeight();
                int textWidth = theme.MeasureTextWidthWrap(label);
                theme.DrawTextBlock(canvas, label, this.TouchX + 10, this.TouchY - 5, 0);
                this.TouchWidth = textWidth + 20;
                this.TouchHeight = lineHeight;
                // The same highlight depends on IsDragging in mode 5 and on IsAutoMode in mode 15.
                if (AutoUpgradePanel.IsDragging && this.Mode == 5)
                {
                    FrameRenderer.TextureFrame09.DrawTile(2, this.TouchX, this.TouchY, 0, 3, canvas);
                }
                if (AutoUpgradePanel.IsAutoMode && this.Mode == 15)
                {
                    FrameRenderer.TextureFrame09.DrawTile(2, this.TouchX, this.TouchY, 0, 3, canvas);
                }
            }
            // Only slots that are non-null and have Enabled false are drawn, centered in the cell
            // at waypoint + CellSize / 2.
            if (AutoUpgradePanel.ItemSlots[i] != null && !AutoUpgradePanel.ItemSlots[i].Enabled) {
                AutoUpgradePanel.ItemSlots[i].DrawStatus(canvas, this.Waypoints[i][0] + this.CellSize / 2, this.Waypoints[i][1] + this.CellSize / 2, this.CellSize - 1);
                // In mode 20 only selected items get the highlighted drawing, which also passes
                // Stars. Unselected items show just their status. Every other mode draws the item
                // with its flag.
                if (this.Mode == 20) {
                    if (AutoUpgradePanel.ItemSlots[i].IsSelected) {
                        AutoUpgradePanel.ItemSlots[i].DrawItemHighlighted(canvas, this.Waypoints[i][0] + this.CellSize / 2, this.Waypoints[i][1] + this.CellSize / 2, this.CellSize, 0, AutoUpgradePanel.ItemSlots[i].Level, AutoUpgradePanel.ItemSlots[i].Stars);
                    }
                } else {
                    AutoUpgradePanel.ItemSlots[i].DrawItemWithFlag(canvas, this.Waypoints[i][0] + this.CellSize / 2, this.Waypoints[i][1] + this.CellSize / 2, this.CellSize, 0, AutoUpgradePanel.ItemSlots[i].Level);
                }
            }
        }
        // The overlay is drawn after every cell so it lands on top.
        this.OnDrawOverlay2(canvas);
    }
    /// <summary>
    /// Reads the tile at SelectedIndex. Mode 20 only records it and returns null. Otherwise the
    /// action button becomes Select with Index 1, or Remove with Index 0 when IsBlocked holds for
    /// the item.
    /// </summary>
    public virtual ObjectList SelectPiece()
    {
        ObjectList result = null;
        GameItem item = (GameItem)this.TileList.LookupAt(this.SelectedIndex);
        if (item != null) {
            if (this.Mode == 20)
            {
                this.SelectedItem = item;
                return null;
            }
            this.SelectedItem = item;
            this.ActionButton.Name = Strings.SelectText;
            this.ActionButton.Index = 1;
            if (this.IsBlocked(this.SelectedItem.ItemId2, this.SelectedItem.Kind))
            {
                this.ActionButton.Name = Strings.RemoveText;
                this.ActionButton.Index = 0;
            }
        }
        // SelectedItem is tested rather than item. When the lookup gives null, an earlier
        // selection still produces a list.
        if (this.SelectedItem != null) {
            result = this.SelectedItem.CreateBlankList();
        }
        // Mode 20 returned above, so only modes 15 and 18 reach UpdateCost, and they reach it even
        // when the lookup found nothing.
        if (this.Mode == 15 || this.Mode == 18)
        {
            this.UpdateCost();
        }
        return result;
    }
    /// <summary>
    /// Tiles are laid out row-major: tile i sits at column i % Columns and row i / Columns. With
    /// Columns 5 and CellSize 40, tile 7 is at column 2, row 1, centered at (100, 60). Drawing is
    /// shifted to the panel origin and scrolled up by Camera.TargetLevel.
    /// </summary>
    public virtual void DrawGrid(CustomGuiRenderer canvas)
    {
        canvas.SetClipRect(this.PanelX - 1, this.PanelY + 1, this.BorderWidth + 2, this.PanelHeight - 1);
        // EndFrame here pairs with the Release and BeginFrame at the end. The clip and the paint
        // cover the panel widened by 1 on each side.
        canvas.EndFrame();
        canvas.PlaceholderPaint(this.PanelX - 1, this.PanelY + 1, this.BorderWidth + 2, this.PanelHeight - 1);
        canvas.AddOffsetToggle(this.PanelX, this.PanelY);
        canvas.AddOffsetToggle(0, -this.Camera.TargetLevel);
        for (int i = 0; i < this.TileList.CountNullSafe(); i++) {
            GameItem item = (GameItem)this.TileList.LookupAt(i);
            // Only Kind 3 tiles get the status backdrop. Every tile then gets overlay, slot marks,
            // extras and sprite frame, each drawn over the previous one.
            if (item.Kind == 3) {
                item.DrawStatus(canvas, i % this.Columns * this.CellSize + this.CellSize / 2, i / this.Columns * this.CellSize + this.CellSize / 2, this.CellSize);
            }
            item.DrawOverlay(canvas, i % this.Columns * this.CellSize + this.CellSize / 2, i / this.Columns * this.CellSize + this.CellSize / 2, this.CellSize);
            // Slot marks are anchored near the cell's bottom-left corner rather than its center.
            this.DrawMatchingSlots(canvas, i % this.Columns * this.CellSize + 3, i / this.Columns * this.CellSize + this.CellSize - 2, item);
            this.DrawPieceExtras(canvas, item, i % this.Columns * this.CellSize + this.CellSize / 2, i / this.Columns * this.CellSize + this.CellSize / 2);
            this.DrawSpriteFrame(canvas, item, i % this.Columns * this.CellSize + this.CellSize / 2, i / this.Columns * this.CellSize + this.CellSize / 2);
            // The outline appears only when SelectionMode is 0. Without touch mode a second
            // outline, inset one more pixel, makes it two pixels thick.
            if (this.SelectedIndex == i && this.SelectionMode == 0) {
                canvas.SetColorFromInt(16777215);
                canvas.DrawBoxOutline(i % this.Columns * this.CellSize + 1, i / this.Columns * this.CellSize + 1, this.CellSize - 2, this.CellSize - 2);
                if (!GameClient.IsTouchMode) {
                    canvas.DrawBoxOutline(i % this.Columns * this.CellSize + 2, i / this.Columns * this.CellSize + 2, this.CellSize - 4, this.CellSize - 4);
                }
            }
        }
        // AggroRange is treated as the count of filled cells. When it does not end a row, the rest
        // of the last row is covered with EdgeTopSprite. With AggroRange 7 and Columns 5, 7 % 5 =
        // 2, so cells 7, 8 and 9 are covered.
        if (Actor.AggroRange % this.Columns != 0) {
            for (int i = Actor.AggroRange; i < Actor.AggroRange + (this.Columns - Actor.AggroRange % this.Columns); i++) {
                canvas.DrawHolderScaled(FrameRenderer.EdgeTopSprite, 0, 0, this.CellSize - 1, this.CellSize - 1, 0, i % this.Columns * this.CellSize + 1, i / this.Columns * this.CellSize + 1, 0);
            }
        }
        canvas.SetColorFromInt(14075832);
        for (int j = 0; j < this.Columns - 1; j++) {
            // Columns - 1 vertical lines sit at x = CellSize * (j + 1). Their height spans
            // (AggroRange - 1) / Columns + 1 rows: with AggroRange 7 and Columns 5 that is 2 rows,
            // or 2 * CellSize.
            canvas.DrawRect(this.CellSize + j * this.CellSize, 1, 1, this.CellSize * ((Actor.AggroRange - 1) / this.Columns + 1));
        }
        // The inclusive bound draws one more horizontal line than there are rows, so 2 rows get 3
        // lines at 0, CellSize and 2 * CellSize.
        for (int k = 0; k <= (Actor.AggroRange - 1) / this.Columns + 1; k++) {
            canvas.DrawRect(1, k * this.CellSize, this.BorderWidth - 1, 1);
        }
        // This closes the drawing opened by EndFrame and SetClipRect above.
        CustomGuiRenderer.Release(canvas);
        canvas.BeginFrame();
    }
    public void DrawBaseLayer(CustomGuiRenderer canvas) {
        base.Render2(canvas);
    }
    /// <summary>
    /// Mode 20 shows SuccessRate with LayoutLeft, and mode 18 shows UpgradeRate with CurrentLevel.
    /// Both also draw the same cost strip. Mode 15 shows only the rate, and only when the main slot
    /// is filled.
    /// </summary>
    public virtual void DrawStatus(CustomGuiRenderer canvas)
    {
        if (this.Mode == 20)
        {
            TextTheme.Preset06.DrawTextBlock(canvas, Strings.SuccessRate + AutoUpgradePanel.LayoutLeft.ToString() + "%", this.InfoTextX, this.PanelY, 0);
            int barX = this.PanelX + this.BorderWidth + 20;
            int barY = this.PanelY + this.PanelHeight - 20;
            // The strip is placed 20 px right of the board and 20 px above the panel's bottom
            // edge.
            FrameRenderer.DrawPortrait(canvas, barX, barY, GameScreen3.BarMaxWidth - 50, 30, 1, 4);
            barY += 9;
            // Icons 0 and 1 share the first row, 48 px apart, and icon 7 sits 15 px below icon 0.
            // Each number's text is placed relative to its icon.
            FrameRenderer.TextureFrame16.DrawTile(0, barX + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth / 2 - 3, barY, 0, 3, canvas);
            FrameRenderer.TextureFrame16.DrawTile(1, barX + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth / 2 + 45, barY, 0, 3, canvas);
            FrameRenderer.TextureFrame16.DrawTile(7, barX + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth / 2 - 3, barY + 15, 0, 3, canvas);
            TextTheme.Preset11.DrawTextBlock(canvas, " " + FrameRenderer.FormatLargeNumber(AutoUpgradePanel.LayoutTop), barX + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth - 4, barY - 5, 0);
            TextTheme.Preset12.DrawTextBlock(canvas, " " + FrameRenderer.FormatThousands(AutoUpgradePanel.Gold), barX + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth + 45, barY - 5, 0);
            TextTheme.Preset14.DrawTextBlock(canvas, " " + FrameRenderer.FormatLargeNumber(AutoUpgradePanel.LayoutHeight), barX + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth - 4, barY - 5 + 15, 0);
        } else if (this.Mode == 18)
        {
            TextTheme.Preset06.DrawTextBlock(canvas, Strings.UpgradeRate + AutoUpgradePanel.CurrentLevel.ToString() + "%", this.InfoTextX, this.PanelY, 0);
            int barX = this.PanelX + this.BorderWidth + 20;
            int barY = this.PanelY + this.PanelHeight - 20;
            FrameRenderer.DrawPortrait(canvas, barX, barY, GameScreen3.BarMaxWidth - 50, 30, 1, 4);
            barY += 9;
            FrameRenderer.TextureFrame16.DrawTile(0, barX + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth / 2 - 3, barY, 0, 3, canvas);
            FrameRenderer.TextureFrame16.DrawTile(1, barX + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth / 2 + 45, barY, 0, 3, canvas);
            FrameRenderer.TextureFrame16.DrawTile(7, barX + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth / 2 - 3, barY + 15, 0, 3, canvas);
            TextTheme.Preset11.DrawTextBlock(canvas, " " + FrameRenderer.FormatLargeNumber(AutoUpgradePanel.LayoutTop), barX + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth - 4, barY - 5, 0);
            TextTheme.Preset12.DrawTextBlock(canvas, " " + FrameRenderer.FormatThousands(AutoUpgradePanel.Gold), barX + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth + 45, barY - 5, 0);
            TextTheme.Preset14.DrawTextBlock(canvas, " " + FrameRenderer.FormatLargeNumber(AutoUpgradePanel.LayoutHeight), barX + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.FrameWidth - 4, barY - 5 + 15, 0);
        } else if (this.Mode == 15 && AutoUpgradePanel.ItemSlots[0] != null) {
            TextTheme.Preset06.DrawTextBlock(canvas, Strings.UpgradeRate + AutoUpgradePanel.CurrentLevel.ToString() + "%", this.InfoTextX, this.PanelY, 0);
        } else if (AutoUpgradePanel.ItemSlots[0] != null && ItemSlots[0].Enhancement < AutoUpgradePanel.ItemPrices.Length)
        {
            if (AutoUpgradePanel.ItemSlots[1] != null) {
                // Integer division truncates, so a price of 455 shows as 45%. With a material
                // present, a second term using PercentDivisor is added.
                TextTheme.Preset06.DrawTextBlock(canvas, Strings.SuccessRate + (AutoUpgradePanel.ItemPrices[ItemSlots[0].Enhancement] / 10).ToString() + "% + " + (AutoUpgradePanel.ItemPrices[ItemSlots[0].Enhancement] / AutoUpgradePanel.PercentDivisor).ToString() + "%", this.InfoTextX, this.PanelY, 0);
            } else {
                TextTheme.Preset06.DrawTextBlock(canvas, Strings.SuccessRate + (AutoUpgradePanel.ItemPrices[ItemSlots[0].Enhancement] / 10).ToString() + "%", this.InfoTextX, this.PanelY, 0);
            }
        }
    }
    /// <summary>
    /// The outer frame reaches 17 px above the origin to hold the title strip. The title is drawn
    /// over a centered 120 x 16 rectangle.
    /// </summary>
    public virtual void DrawHeader(CustomGuiRenderer canvas)
    {
        DrawFrame(canvas, this.OriginX, this.OriginY - 17, this.Width, this.Height + 17, this.Width, FrameRenderer.DefaultFrame);
        FrameRenderer.DrawPortrait(canvas, this.PanelX, this.PanelY, this.BorderWidth, this.PanelHeight, 0, 3);
        canvas.SetColorFromInt(14203529);
        canvas.DrawPlainRect(this.OriginX + this.Width / 2 - 60, this.OriginY - 15 + 10, 120, 16, 4, 4);
        FrameRenderer.DrawSurround(canvas, TitleText, this.OriginX + this.Width / 2, this.OriginY - 15 + 12, 2, 6, 5);
        if (this.Mode == 15 || this.Mode == 18 || this.Mode == 22)
        {
            // The textures load on first use. Only BackgroundImage is checked, although HoverImage
            // is drawn right after.
            if (this.BackgroundImage == null) {
                this.LoadHoverTextures();
            }
            // Frames 0 to 3 of BackgroundImage go to four 35 x 35 corners: bottom-right,
            // top-right, bottom-left and top-left. The bottom pair is inset 10 px from the bottom
            // edge, and the top pair sits 5 px above OriginY.
            canvas.DrawHolderScaled(this.BackgroundImage, 0, 0, 35, 35, 0, this.OriginX + this.Width - 35 - 10, this.OriginY + this.Height - 35 - 10, 0);
            canvas.DrawHolderScaled(this.BackgroundImage, 0, 0, 35, 35, 1, this.OriginX + this.Width - 35 - 10, this.OriginY - 5, 0);
            canvas.DrawHolderScaled(this.BackgroundImage, 0, 0, 35, 35, 2, this.OriginX + 10, this.OriginY + this.Height - 35 - 10, 0);
            canvas.DrawHolderScaled(this.BackgroundImage, 0, 0, 35, 35, 3, this.OriginX + 10, this.OriginY - 5, 0);
            canvas.DrawSpriteScaled(this.HoverImage, this.Waypoints[0][0] + this.CellSize / 2, this.Waypoints[0][1] + this.CellSize / 2, 3);
        }
        if (this.Mode == 21) {
            SeriesAverager flagImage = ImageResources.LoadFlagImage(BattleScene2.Instance.TargetId, 0);
            if (flagImage != null && flagImage.Series != null) {
                canvas.DrawSpriteScaled(flagImage.Series, this.Waypoints[0][0] + this.CellSize / 2, this.Waypoints[0][1] - this.CellSize / 6, 33);
            }
            // The label switches to Preset02 when the effect list is not empty. Both styles center
            // it above the first waypoint.
            if (BattleScene2.Instance.EffectList.CountNullSafe() > 0) {
                TextTheme.Preset02.DrawTextBlock(canvas, BattleScene2.Instance.Label, this.Waypoints[0][0] + this.CellSize / 2, this.PanelY, 2);
            } else {
                TextTheme.Preset06.DrawTextBlock(canvas, BattleScene2.Instance.Label, this.Waypoints[0][0] + this.CellSize / 2, this.PanelY, 2);
            }
            if (AutoUpgradePanel.ItemSlots[0] != null && AutoUpgradePanel.ItemSlots[0].Text != null) {
                // The text wraps to 120 px. One line is drawn 5/4 of a cell below the waypoint's
                // top, which is 50 px when CellSize is 40. With two or more lines only the first
                // two are drawn, 5 px above and below that spot.
                string[] array = TextTheme.Preset16.WrapTextArrayG(AutoUpgradePanel.ItemSlots[0].Text, 120);
                if (array.Length == 1) {
                    TextTheme.Preset16.DrawTextBlock(canvas, AutoUpgradePanel.ItemSlots[0].Text, this.Waypoints[0][0] + this.CellSize / 2, this.Waypoints[0][1] + this.CellSize * 5 / 4, 2);
                } else if (array.Length > 1) {
                    TextTheme.Preset16.DrawTextBlock(canvas, array[0], this.Waypoints[0][0] + this.CellSize / 2, this.Waypoints[0][1] + this.CellSize * 5 / 4 - 5, 2);
                    TextTheme.Preset16.DrawTextBlock(canvas, array[1], this.Waypoints[0][0] + this.CellSize / 2, this.Waypoints[0][1] + this.CellSize * 5 / 4 + 5, 2);
                }
            }
        }
    }
    /// <summary>
    /// Does nothing here. DrawGrid calls it for every tile at the cell center, between
    /// DrawMatchingSlots and DrawSpriteFrame.
    /// </summary>
    public virtual void DrawPieceExtras(CustomGuiRenderer canvas, GameItem item, int x, int y)
    { }
}
