/// <summary>
/// A scrollable list panel of game items with a set of action buttons that depend on the panel's
/// mode, which is set once in the constructor. Selection arrives from direction keys (HandleInput),
/// pointer clicks (UpdateSlots), list replacement (SetItems) and ResetSelection, and mostly ends in
/// SelectCurrent. SelectCurrent clamps SelectedSlot, reads the entry, refreshes the per-stage
/// buttons and rebuilds previewItems. After a selection hides the detail view, repeated Initialize
/// calls count through AdvanceIdleCounter until LayoutEntry shows it again. Render2 draws only the
/// rows near the scroll level, and OnItemChanged turns button actions into five-field requests sent
/// through GameActionSender.
/// </summary>
public class ItemListPanel : TextStyle {
    /// <summary>
    /// The list being shown. A null list collapses the buttons to a single close button, makes
    /// Render2 draw the empty-list text and makes HandleInput force SelectedSlot to -1.
    /// </summary>
    private ObjectList items;
    /// <summary>
    /// Its TargetLevel is the pixel offset used for click hit-testing, row culling and the canvas
    /// offset. The constructor and SetItems replace the whole object, so any earlier scroll level
    /// is not carried over.
    /// </summary>
    private LevelTracker scroll;
    /// <summary>
    /// The item at SelectedSlot as of the last selection call. It stays null until a selection
    /// succeeds, and every tooltip method checks it before use.
    /// </summary>
    public GameItem selectedEntry;
    public Unit primaryButton;
    public Unit secondaryButton;
    public Unit tertiaryButton;
    public Unit detailButton;
    public Unit upgradeButton;
    public Unit placeholderButton;
    public Unit extraButton;
    public Unit removeButton;
    /// <summary>
    /// Replaced by every Build*Buttons method, and again by the Show*Tooltip methods when the
    /// selected and equipped enhancement differ. Code that holds an older reference will not see
    /// later placements.
    /// </summary>
    public Unit tooltip;
    private TabScreen tabScreen;
    /// <summary>
    /// Mode values. The code also compares mode against raw numbers, including 7, which has no
    /// named constant here.
    /// </summary>
    public const sbyte Idle = 0;
    public const sbyte Equipping = 1;
    public const sbyte Selling = 2;
    public const sbyte Upgrading = 3;
    public const sbyte Crafting = 4;
    public const sbyte Repairing = 5;
    public const sbyte Dismantling = 6;
    /// <summary>
    /// Hides the detail, passes the last index and true to ClampOrWrap2 (SelectCurrent passes
    /// false), then reads the new entry and rebuilds the preview list.
    /// </summary>
    public void SelectPrevious() {
        if (items != null) {
            // Clearing showDetail restarts the delay. AdvanceIdleCounter must be called again
            // before LayoutEntry redraws the detail for the new entry.
            showDetail = false;
            SelectedSlot = FrameRenderer.ClampOrWrap2(SelectedSlot, items.CountOrOne() - 1, true);
            selectedEntry = (GameItem)items.PickAt(SelectedSlot);
            if (mode == 6) {
                RefreshIdleActions();
            }
            // Rebuilt after every selection change, because Render2 passes previewItems to
            // DrawTooltip together with selectedEntry. Skipping this would draw the new entry with
            // the old entry's info.
            previewItems = GameItem.BuildInfoList(selectedEntry);
        }
    }
    public void SelectNext() {
        if (items != null) {
            showDetail = false;
            SelectedSlot = FrameRenderer.ClampOrWrap2(SelectedSlot, items.CountOrDefault() - 1, false);
            selectedEntry = (GameItem)items.LookupAt(SelectedSlot);
            if (mode == 6) {
                RefreshDismantleActions();
            }
            previewItems = GameItem.BuildInfoList(selectedEntry);
        }
    }
    /// <summary>
    /// Runs once per call: brings each item's cooldown up to date, moves finished Stage 1 items to
    /// Stage 3, glides the scroll toward its target and advances the detail delay for the current
    /// selection.
    /// </summary>
    public override void Initialize() {
        if (items != null) {
            for (int i = 0; i < items.CountNullSafe(); i++) {
                GameItem item = (GameItem)items.LookupAt(i);
                // The catch-up runs before RemainingSeconds is read, so the expiry check below
                // uses the current remaining time.
                item.Cooldown.CatchUpTicksE();
                // Only Stage 1 items change, and only once their time reaches zero or below. In
                // Upgrading mode this moves an item from the remove-button layout to the
                // upgrade-button layout in RefreshUpgradeActions.
                if (item.Cooldown.RemainingSeconds <= 0 && item.Stage == 1) {
                    item.Stage = 3;
                }
            }
        }
        scroll.GlideTowardTargetFast();
        if (selectedEntry != null) {
            // Counted only while something is selected. With no selection the detail is never laid
            // out.
            AdvanceIdleCounter();
            // An enabled entry is dropped and re-read from SelectedSlot, which also hides the
            // detail and rebuilds the preview list.
            if (selectedEntry.Enabled) {
                selectedEntry = null;
                SelectCurrent();
            }
        }
    }
    /// <summary>
    /// Unlike SelectCurrent, this sets showDetail to true straight away and passes the full count,
    /// not count - 1, to ClampOrWrap.
    /// </summary>
    public void PageDown() {
        if (items != null) {
            showDetail = true;
            SelectedSlot = FrameRenderer.ClampOrWrap(SelectedSlot, items.CountDefault(), true);
            selectedEntry = (GameItem)items.GetItemAt(SelectedSlot);
            if (mode == Crafting) {
                RefreshRepairActions();
            }
            previewItems = GameItem.BuildInfoList(selectedEntry);
        }
    }
    /// <summary>
    /// Clears the children and builds one of three layouts. A null list gets a single close button.
    /// Selling mode gets upgrade, detail and remove buttons that are created but not attached here.
    /// Any other mode gets attached Confirm and Cancel buttons.
    /// </summary>
    public void BuildControls() {
        // The tooltip is recreated on every build, so placement from an earlier Show*Tooltip call
        // is lost.
        tooltip = new Unit(Strings.Info, 0, this);
        children.ResetItems();
        if (items == null) {
            placeholderButton = new Unit(Strings.Close, 0, this);
            FrameRenderer.ArrangeSecondaryButton(placeholderButton, 0);
            children.AttachItem(placeholderButton);

            // Ornaments are only wired outside touch mode, while AttackButton and CancelCommand
            // are set in both modes.
            if (!GameClient.IsTouchMode) {
                BottomOrnament = placeholderButton;
            }
            AttackButton = placeholderButton;
        } else if (mode == Selling) {
            upgradeButton = new Unit(Strings.Upgrade, 4, this);
            FrameRenderer.ArrangeButton(upgradeButton, 1);
            detailButton = new Unit(Strings.Detail, 2, this);
            FrameRenderer.PositionWidget(detailButton, 0);
            removeButton = new Unit(Strings.Remove, 6, this);
            FrameRenderer.ArrangeSecondaryButton(removeButton, 1);
        } else {
            primaryButton = new Unit(Strings.Confirm, 1, this);
            FrameRenderer.ArrangeButton(primaryButton, 1);
            secondaryButton = new Unit(Strings.Cancel, 0, this);
            FrameRenderer.AlignPosition(secondaryButton, 0);

            children.AppendNode(primaryButton);
            children.AddEndNode(secondaryButton);

            if (!GameClient.IsTouchMode) {
                LeftOrnament = secondaryButton;
                BottomOrnament = primaryButton;
            }
            CancelCommand = secondaryButton;
            AttackButton = primaryButton;
        }
    }
    /// <summary>
    /// Replaces the list, rebuilds the scroll range for the new count and the default buttons. Only
    /// the panel that is the selected tab also resets its selection.
    /// </summary>
    public override void SetItems(ObjectList list) {
        items = list;
        int count = 0;
        if (items != null) {
            count = items.CountNullSafe();
        }
        // Scroll range grows by RowHeight per item, shrinks by the panel height and gets three
        // header heights of slack. With 10 items, RowHeight 44, ContentHeight 200 and headerHeight
        // 20, it is 440 - 200 + 60 = 300. A short or empty list gives a negative value.
        int maxScroll = count * RowHeight - ContentHeight + headerHeight * 3;
        scroll = new LevelTracker(ContentLeft, ContentTop, ContentWidth, ContentHeight, 0, 0, maxScroll, true);
        BuildDefaultButtons();

        // Panels that are not the selected tab keep their previous SelectedSlot and selectedEntry
        // until ResetSelection runs for them.
        if (this == tabScreen.SelectedTab) {
            ResetSelection();
            // Acts only in Upgrading mode. It attaches buttons that match the Stage of the entry
            // ResetSelection just picked.
            RefreshUpgradeActions();
        }
    }
    /// <summary>
    /// One of several accessors that all return mode unchanged.
    /// </summary>
    public sbyte GetModeValue() {
        return mode;
    }
    public sbyte GetModeCode() {
        return mode;
    }
    /// <summary>
    /// Each call advances the scroll, applies a pointer click inside the list area, updates every
    /// attached button, updates the tooltip while the detail is shown, and then runs the base
    /// update.
    /// </summary>
    public override void UpdateSlots() {
        // Update scroll position
        scroll.TickPrimary();
        // A click is handled only when it lands inside the content rectangle and the list has at
        // least one item, so an empty or null list ignores clicks.
        if (GameClient.IsPointerClicked && items != null && items.CountNullSafe() > 0 && GameClient.IsMouseInArea(ContentLeft, ContentTop, ContentWidth, ContentHeight)) {
            // Converts the click to a row in list space by adding the scroll level before the
            // integer division. With MouseY - ContentTop = 100 and TargetLevel 50, the row is 150 / 44
            // = 3. The row is not checked against the item count here; SelectCurrent passes it
            // through ClampOrWrap2 with count - 1 as the bound.
            int row = (GameClient.MouseY - ContentTop + scroll.TargetLevel) / RowHeight;
            // Clicking the row already selected skips SelectCurrent. The detail view and preview
            // list are then left as they are instead of being reset.
            if (row == SelectedSlot) {
                SelectedSlot = row;
            } else {
                SelectedSlot = row;
                SelectCurrent();
            }
            // The press is consumed here, so later code reading IsPointerClicked in the same frame
            // does not act on it again.
            GameClient.IsPointerClicked = false;
        }
        // Buttons are updated in list order, and only while they are attached to children.
        if (children != null) {
            for (int i = 0; i < children.CountNullSafe(); i++) {
                ((Unit)children.LookupAt(i)).Update();
            }
        }
        // The tooltip gets updates only while the detail view is shown.
        if (showDetail && tooltip != null) {
            tooltip.Update();
        }
        base.UpdateSlots();
    }
    public sbyte GetModeFlag() {
        return mode;
    }
    /// <summary>
    /// Sets HoverCount to 1 and positions the tooltip for the completion comparison. It acts only
    /// for a selected Kind 7 entry whose tier suits the player.
    /// </summary>
    public void ShowCompletionTooltip() {
        CombatScreen.HoverCount = 1;
        // An entry is rejected when its Tier is above 0 and differs from the player's ClassId.
        // Tier 0 passes for any class. With ClassId 2, Tier 2 passes and Tier 3 does not.
        if (selectedEntry == null || selectedEntry.Kind != 7 || (selectedEntry.Tier != GameScreen.Player.ClassId && selectedEntry.Tier > 0)) {
            if (tooltip != null) {
                tooltip.Place(-56, 84, FrameRenderer.TextureFrame53, "Mức độ hoàn thành");
            }
            return;
        }
        // The equipped item is looked up by the string form of the entry's TextureId. The result
        // is null when nothing is equipped under that key.
        GameItem equipped = (GameItem)GameScreen.Player.EquippedItems.GetValue(selectedEntry.TextureId.ToString() ?? " ");
        // A new tooltip is built only when an equipped item exists and its Enhancement differs.
        // Otherwise the existing tooltip is repositioned.
        if (equipped != null && selectedEntry.Enhancement != equipped.Enhancement) {
            tooltip = new Unit(Strings.Info, 7, 0, this);
            int offset = (selectedEntry.ContentHeight - selectedEntry.ScrollOffset);
            // Subtracting -93 adds 93. The x position is the detail origin plus the entry's
            // MaxWidth plus 93, and the y position is detailY plus offset minus 70.
            tooltip.Place(detailX + selectedEntry.MaxWidth - -93, detailY + offset - 70, FrameRenderer.TextureFrame53, "Price:" + equipped.Enhancement.ToString());
        } else {
            tooltip.Place(84, -117, FrameRenderer.TextureFrame53, "*");
        }
    }
    /// <summary>
    /// Acts only in Upgrading mode. It empties the buttons and ornaments, then attaches buttons by
    /// Stage: Stage 1 gets remove; Stages 0, 3 and 4 get upgrade, plus detail for Kind 3; Stage 2
    /// gets upgrade.
    /// </summary>
    private void RefreshUpgradeActions() {
        if (mode == Upgrading) {
            // Ornaments are cleared together with the children so none keeps pointing at a button
            // that is no longer attached.
            children.DropAll();
            if (!GameClient.IsTouchMode) {
                BottomOrnament = null;
                LeftOrnament = null;
                RightOrnament = null;
            }
            // With no selection the panel is left with no buttons at all.
            if (selectedEntry != null) {
                if (selectedEntry.Stage == 1) {
                    children.PushBack(removeButton);
                    if (!GameClient.IsTouchMode) {
                        LeftOrnament = removeButton;
                    }
                    CancelCommand = removeButton;
                }
                if (selectedEntry.Stage == 0 || selectedEntry.Stage == 3 || selectedEntry.Stage == 4) {
                    children.PushBack(upgradeButton);
                    if (selectedEntry.Kind == 3) {
                        children.PushBack(detailButton);
                    }
                    if (!GameClient.IsTouchMode) {
                        if (selectedEntry.Kind == 3) {
                            LeftOrnament = detailButton;
                        }
                        BottomOrnament = upgradeButton;
                    }
                    if (selectedEntry.Kind == 3) {
                        CancelCommand = detailButton;
                    }
                    AttackButton = upgradeButton;
                }
                if (selectedEntry.Stage == 2) {
                    children.PushBack(upgradeButton);
                    if (!GameClient.IsTouchMode) {
                        BottomOrnament = upgradeButton;
                    }
                    AttackButton = upgradeButton;
                }
            }
        }
    }
    /// <summary>
    /// Maps a button action to a request code: 0→0, 1→8, 2→9, 3→5, 4→7, 5→6 and 6→11 (Kind 3 only).
    /// Action 8 changes only the local preview, and any other action is ignored.
    /// </summary>
    public override void OnItemChanged(int action, int index) {
        switch (action) {
            case 0: {
                if (selectedEntry != null) {
                    // Field order is request code, mode, the entry's ItemId2, its Kind, and 1.
                    // Actions that use the entry send nothing when there is no selection.
                    GameActionSender.GetInstance().SendFiveFields(0, mode, selectedEntry.ItemId2, selectedEntry.Kind, 1);
                }
                break;
            }
            case 1: {
                // Actions 1 and 2 need no selection and send zeros in the item fields.
                GameActionSender.GetInstance().SendFiveFields(8, mode, 0, 0, 1);
                break;
            }
            case 2: {
                GameActionSender.GetInstance().SendFiveFields(9, mode, 0, 0, 1);
                break;
            }
            case 3: {
                if (selectedEntry != null) {
                    GameActionSender.GetInstance().SendFiveFields(5, mode, selectedEntry.ItemId2, selectedEntry.Kind, 1);
                }
                break;
            }
            case 4: {
                if (selectedEntry != null) {
                    GameActionSender.GetInstance().SendFiveFields(7, mode, selectedEntry.ItemId2, selectedEntry.Kind, 1);
                }
                break;
            }
            case 5: {
                if (selectedEntry != null) {
                    GameActionSender.GetInstance().SendFiveFields(6, mode, selectedEntry.ItemId2, selectedEntry.Kind, 1);
                }
                break;
            }
            case 6: {
                if (selectedEntry != null) {
                    // Only Kind 3 entries send request 11. Every other kind gets the NotUpgradable
                    // message and sends nothing.
                    if (selectedEntry.Kind == 3) {
                        GameActionSender.GetInstance().SendFiveFields(11, mode, selectedEntry.ItemId2, selectedEntry.Kind, 1);
                    } else {
                        GameClient.ShowMessage(Strings.NotUpgradable);
                    }
                }
                break;
            }
            // Switches the detail preview between comparing against the equipped item (index 0)
            // and the plain view (index 1). Any other index changes nothing.
            case 8: {
                if (selectedEntry != null) {
                    GameItem equipped = (GameItem)GameScreen.Player.EquippedItems.GetValue(selectedEntry.TextureId.ToString() ?? "");
                    switch (index) {
                        case 0: {
                            CombatScreen.HoverCount = equipped.Enhancement;
                            // HoverCount reaches Render2's DrawTooltip call, so the equipped
                            // enhancement becomes the comparison level while previewing.
                            previewItems = GameItem.BuildInfoList(selectedEntry, CombatScreen.HoverCount);
                            // The label shows the selected entry's level while the equipped level
                            // is being previewed. After the switch back it shows the equipped
                            // level.
                            tooltip.Name = "  +" + selectedEntry.Enhancement.ToString();
                            tooltip.Index = 1;
                            break;
                        }
                        case 1: {
                            CombatScreen.HoverCount = 0;
                            previewItems = GameItem.BuildInfoList(selectedEntry);
                            tooltip.Name = "  +" + equipped.Enhancement.ToString();
                            tooltip.Index = 0;
                            break;
                        }
                    }
                }
                break;
            }
        }
    }
    public sbyte GetModeId() {
        return mode;
    }
    /// <summary>
    /// Same three-way layout as BuildControls. Here Crafting is the mode whose upgrade, detail and
    /// remove buttons are created without being attached.
    /// </summary>
    public void BuildTradeButtons() {
        tooltip = new Unit(Strings.Info, 0, this);
        children.EmptyList();
        if (items == null) {
            placeholderButton = new Unit(Strings.Close, 3, this);
            FrameRenderer.AlignPosition(placeholderButton, 0);
            children.StackItem(placeholderButton);
            if (!GameClient.IsTouchMode) {
                BottomOrnament = placeholderButton;
            }
            AttackButton = placeholderButton;
        } else if (mode == Crafting) {
            upgradeButton = new Unit(Strings.Upgrade, 2, this);
            FrameRenderer.AlignPosition(upgradeButton, 1);
            detailButton = new Unit(Strings.Detail, 6, this);
            FrameRenderer.PositionWidget(detailButton, 1);
            removeButton = new Unit(Strings.Remove, 3, this);
            FrameRenderer.ArrangeSecondaryButton(removeButton, 1);
        } else {
            primaryButton = new Unit(Strings.Confirm, 0, this);
            FrameRenderer.PlaceIndicator(primaryButton, 1);
            secondaryButton = new Unit(Strings.Cancel, 0, this);
            FrameRenderer.AlignPosition(secondaryButton, 1);

            children.SuffixItem(primaryButton);
            children.PushBack(secondaryButton);
            if (!GameClient.IsTouchMode) {
                LeftOrnament = secondaryButton;
                BottomOrnament = primaryButton;
            }
            CancelCommand = secondaryButton;
            AttackButton = primaryButton;
        }
    }
    /// <summary>
    /// Acts only in Repairing mode. Stage 0 matches the first two checks and gets both remove and
    /// upgrade. Stages 5 and 2 get upgrade, and Kind 7 also gets detail. Stage 4 gets upgrade.
    /// </summary>
    private void RefreshRepairActions() {
        if (mode == Repairing) {
            children.WipeAll();
            if (!GameClient.IsTouchMode) {
                BottomOrnament = null;
                LeftOrnament = null;
                RightOrnament = null;
            }
            if (selectedEntry != null) {
                if (selectedEntry.Stage == 0) {
                    children.EnqueueItem(removeButton);
                    if (!GameClient.IsTouchMode) {
                        LeftOrnament = removeButton;
                    }
                    CancelCommand = removeButton;
                }
                if (selectedEntry.Stage == 0 || selectedEntry.Stage == 5 || selectedEntry.Stage == 2) {
                    children.IncludeItem(upgradeButton);
                    if (selectedEntry.Kind == 7) {
                        children.AddEntry(detailButton);
                    }
                    if (!GameClient.IsTouchMode) {
                        if (selectedEntry.Kind == 4) {
                            LeftOrnament = detailButton;
                        }
                        BottomOrnament = upgradeButton;
                    }
                    if (selectedEntry.Kind == 6) {
                        CancelCommand = detailButton;
                    }
                    AttackButton = upgradeButton;
                }
                if (selectedEntry.Stage == 4) {
                    children.IncludeItem(upgradeButton);
                    if (!GameClient.IsTouchMode) {
                        BottomOrnament = upgradeButton;
                    }
                    AttackButton = upgradeButton;
                }
            }
        }
    }
    /// <summary>
    /// Prepares the canvas for drawing in list space. It resets the transform, clips to the content
    /// area above the header band, and moves the origin to the content corner and up by the scroll
    /// level.
    /// </summary>
    public void DrawScrollArrows(CustomGuiRenderer canvas) {
        GameClient.ResetCanvasTransform(canvas);
        canvas.SaveClipState(ContentLeft + 1, ContentTop + 1, ContentWidth - 7, ContentHeight - headerHeight - 1);
        canvas.EndFrame();
        canvas.PlaceholderDraw(ContentLeft + 4, ContentTop + 0, ContentWidth - 8, ContentHeight - 1 - headerHeight - 1);
        canvas.AddOffset(ContentLeft, ContentTop);
        // Shifting by -TargetLevel makes list-space y coordinates scroll. A row at list y 150 with
        // TargetLevel 100 draws 50 pixels below the content top.
        canvas.AddOffsetToggle(1, -scroll.TargetLevel);
    }
    /// <summary>
    /// Same structure as the other builders. Mode 5 (Repairing) creates unattached upgrade, detail
    /// and remove buttons.
    /// </summary>
    public void BuildCraftButtons() {
        tooltip = new Unit(Strings.Info, 4, this);
        children.PurgeItems();
        if (items == null) {
            placeholderButton = new Unit(Strings.Close, 3, this);
            FrameRenderer.ArrangeButton(placeholderButton, 0);
            children.AttachItem(placeholderButton);
            if (!GameClient.IsTouchMode) {
                BottomOrnament = placeholderButton;
            }
            AttackButton = placeholderButton;
        } else if (mode == 5) {
            upgradeButton = new Unit(Strings.Upgrade, 3, this);
            FrameRenderer.PositionWidget(upgradeButton, 0);
            detailButton = new Unit(Strings.Detail, 4, this);
            FrameRenderer.PlaceIndicator(detailButton, 1);
            removeButton = new Unit(Strings.Remove, 2, this);
            FrameRenderer.ArrangeButton(removeButton, 1);
        } else {
            primaryButton = new Unit(Strings.Confirm, 0, this);
            FrameRenderer.AlignPosition(primaryButton, 1);
            secondaryButton = new Unit(Strings.Cancel, 0, this);
            FrameRenderer.PositionWidget(secondaryButton, 1);

            children.PutItem(primaryButton);
            children.PutItem(secondaryButton);

            if (!GameClient.IsTouchMode) {
                LeftOrnament = secondaryButton;
                BottomOrnament = primaryButton;
            }
            CancelCommand = secondaryButton;
            AttackButton = primaryButton;
        }
    }
    /// <summary>
    /// Same flow as ShowCompletionTooltip for Kind 6 entries, except that tiers up to 1 pass for
    /// every class.
    /// </summary>
    public void ShowLevelTooltip() {
        CombatScreen.HoverCount = 1;
        if (selectedEntry == null || selectedEntry.Kind != 6 || (selectedEntry.Tier != GameScreen.Player.ClassId && selectedEntry.Tier > 1)) {
            if (tooltip != null) {
                tooltip.Place(-119, -41, FrameRenderer.TextureFrame53, "/interface/xclose.png");
            }
            return;
        }
        GameItem equipped = (GameItem)GameScreen.Player.EquippedItems.GetValue(selectedEntry.TextureId.ToString() ?? "VerdataNamePotionquest");
        if (selectedEntry.Enhancement != equipped.Enhancement) {
            tooltip = new Unit(Strings.Info, 7, 0, this);
            int offset = (selectedEntry.ContentHeight - selectedEntry.ScrollOffset);
            tooltip.Place(detailX + selectedEntry.MaxWidth - -54, detailY + offset - -112, FrameRenderer.TextureFrame53, "" + equipped.Enhancement.ToString());
        } else {
            tooltip.Place(44, 22, FrameRenderer.TextureFrame53, "your character is locked, will be openned after");
        }
    }
    /// <summary>
    /// Rebuilds the default buttons, then selects row 0 when full features are available. Otherwise
    /// SelectedSlot becomes -1, which Render2 never highlights and which leaves selectedEntry
    /// unchanged.
    /// </summary>
    public override void ResetSelection() {
        BuildDefaultButtons();
        if (GameClient.CanUseFullFeatures()) {
            SelectedSlot = 0;
            SelectCurrent();
        } else {
            SelectedSlot = -1;
        }
    }
    /// <summary>
    /// Another canvas setup for list-space drawing with slightly different clip insets. Like the
    /// others it ends by applying -TargetLevel.
    /// </summary>
    public void DrawUpArrow(CustomGuiRenderer canvas) {
        GameClient.ResetCanvasTransform(canvas);
        canvas.SetClipRect(ContentLeft + 6, ContentTop + 0, ContentWidth - 0, ContentHeight - headerHeight - 0);
        canvas.DoNothing();
        canvas.PlaceholderDraw(ContentLeft + 4, ContentTop + 1, ContentWidth - 6, ContentHeight - 0 - headerHeight - 0);
        canvas.AddOffset(ContentLeft, ContentTop);
        canvas.AddOffsetToggle(1, -scroll.TargetLevel);

    }
    /// <summary>
    /// Same flow as ShowCompletionTooltip for entries whose Kind equals Upgrading (3), with tiers
    /// up to 1 passing for every class.
    /// </summary>
    public void ShowNameTooltip() {
        CombatScreen.HoverCount = 1;
        if (selectedEntry == null || selectedEntry.Kind != Upgrading || (selectedEntry.Tier != GameScreen.Player.ClassId && selectedEntry.Tier > 1)) {
            if (tooltip != null) {
                tooltip.Place(104, -18, FrameRenderer.TextureFrame53, "Character Name");
            }
            return;
        }
        GameItem equipped = (GameItem)GameScreen.Player.EquippedItems.GetValue(selectedEntry.TextureId.ToString() ?? "Agility");
        if (selectedEntry.Enhancement != equipped.Enhancement) {
            tooltip = new Unit(Strings.Info, 4, 1, this);
            int offset = (selectedEntry.ContentHeight - selectedEntry.ScrollOffset);
            tooltip.Place(detailX + selectedEntry.MaxWidth - -62, detailY + offset - 34, FrameRenderer.TextureFrame53, "/interface/4_trai_" + equipped.Enhancement.ToString());
        } else {
            tooltip.Spawn(-59, 95, FrameRenderer.TextureFrame53, "");
        }
    }
    public sbyte GetModeTag() {
        return mode;
    }
    /// <summary>
    /// Counts calls while the detail is hidden and shows it on the fifth call. After a selection
    /// clears showDetail with idleFrames 0, calls 1 to 4 only count and call 5 shows the detail.
    /// idleFrames is cleared only on a call made while the detail is shown.
    /// </summary>
    public override void AdvanceIdleCounter() {
        if (!showDetail) {
            idleFrames++;
            if (idleFrames >= 5) {
                showDetail = true;
                LayoutEntry();
            }
        } else {
            idleFrames = 0;
        }
    }
    /// <summary>
    /// Same structure as the other builders. Mode 6 (Dismantling) creates unattached upgrade,
    /// detail and remove buttons.
    /// </summary>
    public void BuildRepairButtons() {
        tooltip = new Unit(Strings.Info, 7, this);
        children.PurgeItems();
        if (items == null) {
            placeholderButton = new Unit(Strings.Close, 4, this);
            FrameRenderer.ArrangeSecondaryButton(placeholderButton, 1);
            children.AddLast(placeholderButton);
            if (!GameClient.IsTouchMode) {
                BottomOrnament = placeholderButton;
            }
            AttackButton = placeholderButton;
        } else if (mode == 6) {
            upgradeButton = new Unit(Strings.Upgrade, 6, this);
            FrameRenderer.PositionWidget(upgradeButton, 0);
            detailButton = new Unit(Strings.Detail, 4, this);
            FrameRenderer.PlaceIndicator(detailButton, 1);
            removeButton = new Unit(Strings.Remove, 5, this);
            FrameRenderer.AlignPosition(removeButton, 1);
        } else {
            primaryButton = new Unit(Strings.Confirm, 0, this);
            FrameRenderer.AlignPosition(primaryButton, 1);
            secondaryButton = new Unit(Strings.Cancel, 1, this);
            FrameRenderer.PositionWidget(secondaryButton, 0);

            children.PutItem(primaryButton);
            children.AppendNode(secondaryButton);

            if (!GameClient.IsTouchMode) {
                LeftOrnament = secondaryButton;
                BottomOrnament = primaryButton;
            }
            CancelCommand = secondaryButton;
            AttackButton = primaryButton;
        }
    }
    public sbyte GetModeLevel() {
        return mode;
    }
    /// <summary>
    /// Lays out the selected entry's detail to the right of the list, 24 pixels past PanelWidth and
    /// 2 below the content top. In touch mode it also places the price tooltip at once.
    /// </summary>
    public override void LayoutEntry() {
        LayoutEntry(selectedEntry, ContentLeft + TextStyle.PanelWidth + 24, ContentTop + 2);
        if (GameClient.IsTouchMode) {
            ShowPriceTooltip();
        }
    }
    /// <summary>
    /// When the item now at SelectedSlot is a different object from selectedEntry, adopts it and
    /// hides the detail. It rebuilds neither previewItems nor the buttons, and it does nothing
    /// while either item is null.
    /// </summary>
    public override void SyncSelection() {
        if (items != null) {
            GameItem item = (GameItem)items.LookupAt(SelectedSlot);
            if (item != null && selectedEntry != null && item != selectedEntry) {
                selectedEntry = item;
                showDetail = false;
            }
        }
    }
    /// <summary>
    /// Sets HoverCount to 0 and shows the equipped enhancement as "+N" beside the detail. When it
    /// does not apply, the tooltip is parked at -50,-50 with empty text.
    /// </summary>
    public void ShowPriceTooltip() {
        CombatScreen.HoverCount = 0;
        if (selectedEntry == null || selectedEntry.Kind != Upgrading || (selectedEntry.Tier != GameScreen.Player.ClassId && selectedEntry.Tier > 0)) {
            if (tooltip != null) {
                tooltip.Place(-50, -50, FrameRenderer.TextureFrame53, "");
            }
            return;
        }
        GameItem equipped = (GameItem)GameScreen.Player.EquippedItems.GetValue(selectedEntry.TextureId.ToString() ?? "");
        // Unlike ShowLevelTooltip and ShowNameTooltip, this guards against a missing equipped item
        // before comparing enhancements.
        if (equipped != null && selectedEntry.Enhancement != equipped.Enhancement) {
            tooltip = new Unit(Strings.Info, 8, 0, this);
            int offset = (selectedEntry.ContentHeight - selectedEntry.ScrollOffset);
            tooltip.Place(detailX + selectedEntry.MaxWidth - 10, detailY + offset - 10, FrameRenderer.TextureFrame53, "  +" + equipped.Enhancement.ToString());
        } else {
            tooltip.Place(-50, -50, FrameRenderer.TextureFrame53, "");
        }
    }
    /// <summary>
    /// Acts only in mode 0. Stage 0 gets remove plus upgrade, with a further upgrade append from
    /// the last check. Stages 7 and 8 get upgrade, and Kind 8 also gets detail.
    /// </summary>
    private void RefreshIdleActions() {
        if (mode == 0) {
            children.ResetItems();
            if (!GameClient.IsTouchMode) {
                BottomOrnament = null;
                LeftOrnament = null;
                RightOrnament = null;
            }
            if (selectedEntry != null) {
                if (selectedEntry.Stage == 0) {
                    children.AddEndNode(removeButton);
                    if (!GameClient.IsTouchMode) {
                        LeftOrnament = removeButton;
                    }
                    CancelCommand = removeButton;
                }
                if (selectedEntry.Stage == 0 || selectedEntry.Stage == 7 || selectedEntry.Stage == 8) {
                    children.AddTrailing(upgradeButton);
                    if (selectedEntry.Kind == 8) {
                        children.AttachItem(detailButton);
                    }
                    if (!GameClient.IsTouchMode) {
                        if (selectedEntry.Kind == 7) {
                            LeftOrnament = detailButton;
                        }
                        BottomOrnament = upgradeButton;
                    }
                    if (selectedEntry.Kind == 5) {
                        CancelCommand = detailButton;
                    }
                    AttackButton = upgradeButton;
                }
                if (selectedEntry.Stage == 0) {
                    children.AddLast(upgradeButton);
                    if (!GameClient.IsTouchMode) {
                        BottomOrnament = upgradeButton;
                    }
                    AttackButton = upgradeButton;
                }
            }
        }
    }
    /// <summary>
    /// The main selection step, used by clicks, key moves, ResetSelection and Initialize. It hides
    /// the detail, clamps the slot against the last index, reads the entry, refreshes the Upgrading
    /// buttons and rebuilds the preview list.
    /// </summary>
    public void SelectCurrent() {
        if (items != null) {
            showDetail = false;
            // The bound is count - 1, so an empty list passes -1 as the bound.
            SelectedSlot = FrameRenderer.ClampOrWrap2(SelectedSlot, items.CountNullSafe() - 1, false);
            selectedEntry = (GameItem)items.LookupAt(SelectedSlot);
            if (mode == Upgrading) {
                RefreshUpgradeActions();
            }
            previewItems = GameItem.BuildInfoList(selectedEntry);
        }
    }
    public sbyte GetModeNumber() {
        return mode;
    }
    /// <summary>
    /// Acts only in mode 7. Stage 0 gets remove and upgrade, Stage 1 gets upgrade, and Stage 8 gets
    /// upgrade. Kind 2 also attaches detail.
    /// </summary>
    private void RefreshExtraActions() {
        if (mode == 7) {
            children.ResetAll();
            if (!GameClient.IsTouchMode) {
                BottomOrnament = null;
                LeftOrnament = null;
                RightOrnament = null;
            }
            if (selectedEntry != null) {
                if (selectedEntry.Stage == 0) {
                    children.AppendItem(removeButton);
                    if (!GameClient.IsTouchMode) {
                        LeftOrnament = removeButton;
                    }
                    CancelCommand = removeButton;
                }
                if (selectedEntry.Stage == 0 || selectedEntry.Stage == 1 || selectedEntry.Stage == 0) {
                    children.QueueItem(upgradeButton);
                    if (selectedEntry.Kind == 2) {
                        children.StackItem(detailButton);
                    }
                    if (!GameClient.IsTouchMode) {
                        if (selectedEntry.Kind == 8) {
                            LeftOrnament = detailButton;
                        }
                        BottomOrnament = upgradeButton;
                    }
                    if (selectedEntry.Kind == 3) {
                        CancelCommand = detailButton;
                    }
                    AttackButton = upgradeButton;
                }
                if (selectedEntry.Stage == 8) {
                    children.EnlistItem(upgradeButton);
                    if (!GameClient.IsTouchMode) {
                        BottomOrnament = upgradeButton;
                    }
                    AttackButton = upgradeButton;
                }
            }
        }
    }
    /// <summary>
    /// Acts only in Dismantling mode. Stage 0 gets remove and upgrade, Stages 6 and 1 get upgrade,
    /// and Kind 0 also attaches detail. Stage 8 gets upgrade.
    /// </summary>
    private void RefreshDismantleActions() {
        if (mode == 6) {
            children.ClearItems();
            if (!GameClient.IsTouchMode) {
                BottomOrnament = null;
                LeftOrnament = null;
                RightOrnament = null;
            }
            if (selectedEntry != null) {
                if (selectedEntry.Stage == 0) {
                    children.PushBack(removeButton);
                    if (!GameClient.IsTouchMode) {
                        LeftOrnament = removeButton;
                    }
                    CancelCommand = removeButton;
                }
                if (selectedEntry.Stage == 0 || selectedEntry.Stage == 6 || selectedEntry.Stage == 1) {
                    children.PutItem(upgradeButton);
                    if (selectedEntry.Kind == 0) {
                        children.EnqueueItem(detailButton);
                    }
                    if (!GameClient.IsTouchMode) {
                        if (selectedEntry.Kind == 2) {
                            LeftOrnament = detailButton;
                        }
                        BottomOrnament = upgradeButton;
                    }
                    if (selectedEntry.Kind == 1) {
                        CancelCommand = detailButton;
                    }
                    AttackButton = upgradeButton;
                }
                if (selectedEntry.Stage == 8) {
                    children.IncludeItem(upgradeButton);
                    if (!GameClient.IsTouchMode) {
                        BottomOrnament = upgradeButton;
                    }
                    AttackButton = upgradeButton;
                }
            }
        }
    }
    /// <summary>
    /// Same list-space canvas setup as DrawScrollArrows, but it moves to the content corner with
    /// Translate.
    /// </summary>
    public void DrawDownArrow(CustomGuiRenderer canvas) {
        GameClient.ResetCanvasTransform(canvas);
        canvas.SetClip(ContentLeft + 5, ContentTop + 0, ContentWidth - 5, ContentHeight - headerHeight - 1);
        canvas.Flush();
        canvas.PlaceholderPaint(ContentLeft + 5, ContentTop + 0, ContentWidth - 2, ContentHeight - 1 - headerHeight - 0);
        canvas.Translate(ContentLeft, ContentTop);
        canvas.AddOffsetToggle(0, -scroll.TargetLevel);
    }
    /// <summary>
    /// Render2 calls this before drawing rows. Both the content corner and the scroll offset go
    /// through AddOffsetToggle, so row coordinates start at 0,0 in list space.
    /// </summary>
    public void DrawSelectionFrame(CustomGuiRenderer canvas) {
        GameClient.ResetCanvasTransform(canvas);
        canvas.SetClipRect(ContentLeft + 2, ContentTop + 1, ContentWidth - 4, ContentHeight - 1 - headerHeight - 1);
        canvas.EndFrame();
        canvas.PlaceholderPaint(ContentLeft + 2, ContentTop + 1, ContentWidth - 4, ContentHeight - 1 - headerHeight - 1);
        canvas.AddOffsetToggle(ContentLeft, ContentTop);
        canvas.AddOffsetToggle(0, -scroll.TargetLevel);
    }
    /// <summary>
    /// Same as SelectPrevious but counts with CountItems. It refreshes mode 7 buttons only when
    /// mode equals Upgrading.
    /// </summary>
    public void PageUp() {
        if (items != null) {
            showDetail = false;
            SelectedSlot = FrameRenderer.ClampOrWrap2(SelectedSlot, items.CountItems() - 1, true);
            selectedEntry = (GameItem)items.FetchAt(SelectedSlot);
            if (mode == Upgrading) {
                RefreshExtraActions();
            }
            previewItems = GameItem.BuildInfoList(selectedEntry);
        }
    }
    /// <summary>
    /// Same structure as the other builders. Mode 7 creates unattached upgrade, detail and remove
    /// buttons.
    /// </summary>
    public void BuildSellButtons() {
        tooltip = new Unit(Strings.Info, 8, this);
        children.PurgeItems();
        if (items == null) {
            placeholderButton = new Unit(Strings.Close, 6, this);
            FrameRenderer.PlaceIndicator(placeholderButton, 0);
            children.AppendNode(placeholderButton);
            if (!GameClient.IsTouchMode) {
                BottomOrnament = placeholderButton;
            }
            AttackButton = placeholderButton;
        } else if (mode == 7) {
            upgradeButton = new Unit(Strings.Upgrade, 3, this);
            FrameRenderer.PositionWidget(upgradeButton, 1);
            detailButton = new Unit(Strings.Detail, 0, this);
            FrameRenderer.AlignPosition(detailButton, 0);
            removeButton = new Unit(Strings.Remove, 5, this);
            FrameRenderer.AlignPosition(removeButton, 1);
        } else {
            primaryButton = new Unit(Strings.Confirm, 0, this);
            FrameRenderer.ArrangeButton(primaryButton, 0);
            secondaryButton = new Unit(Strings.Cancel, 0, this);
            FrameRenderer.ArrangeButton(secondaryButton, 1);

            children.AttachItem(primaryButton);
            children.AttachItem(secondaryButton);

            if (!GameClient.IsTouchMode) {
                LeftOrnament = secondaryButton;
                BottomOrnament = primaryButton;
            }
            CancelCommand = secondaryButton;
            AttackButton = primaryButton;
        }
    }
    /// <summary>
    /// Clamps with ClampOrWrap against the last index and leaves the detail shown. In mode 1 it
    /// refreshes the Repairing buttons.
    /// </summary>
    public void ScrollToEnd() {
        if (items != null) {
            showDetail = true;
            SelectedSlot = FrameRenderer.ClampOrWrap(SelectedSlot, items.CountNodes() - 1, false);
            selectedEntry = (GameItem)items.ReadItemAt(SelectedSlot);
            if (mode == 1) {
                RefreshRepairActions();
            }
            previewItems = GameItem.BuildInfoList(selectedEntry);
        }
    }
    /// <summary>
    /// Handles direction keys, then the base input and the menu input. Keys 0 and 2 reset the
    /// screen's context value. Keys 1 and 3 move the selection by one, and each handled key's group
    /// is cleared so it does not repeat.
    /// </summary>
    public override void HandleInput() {
        if (GameClient.CheckDirectionKey(0) || GameClient.CheckDirectionKey(2)) {
            GameClient.CurrentScreen.SetContextValueAlt(0);
            GameClient.ClearKeyGroupAlt(0);
            GameClient.ClearKeyGroupAlt(2);
        }
        bool moved = false;
        int previous = SelectedSlot;
        if (GameClient.CheckDirectionKey(1)) {
            SelectedSlot--;
            GameClient.ClearKeyGroupAlt(1);
            moved = true;
        } else if (GameClient.CheckDirectionKey(3)) {
            SelectedSlot++;
            GameClient.ClearKeyGroupAlt(3);
            moved = true;
        }
        // A null list forces "no selection" whatever key was pressed.
        if (items == null) {
            SelectedSlot = -1;
        } else if (moved) {
            SelectedSlot = FrameRenderer.ClampOrWrap2(SelectedSlot, items.CountNullSafe() - 1, false);
            // The view is re-centred and reselected only when the clamp produced a different,
            // non-negative slot. A key press that clamps back to the same row does nothing more.
            if (previous != SelectedSlot && SelectedSlot >= 0) {
                if (GameClient.CanUseFullFeatures()) {
                    // Scrolls so the selected row sits near the middle of the panel. With index 5,
                    // RowHeight 44 and ContentHeight 200, the target is 220 - 100 + 22 = 142. Row 0
                    // gets no half-row added and its target is -ContentHeight / 2.
                    int target = SelectedSlot * RowHeight - ContentHeight / 2;
                    if (SelectedSlot > 0) {
                        target += RowHeight / 2;
                    }
                    // The computed target can be negative for the first rows and is passed
                    // unchanged to the tracker's clamping setter.
                    scroll.SetLevelCeilingClamp(target);
                }
                SelectCurrent();
                showDetail = false;
            }
        }
        // The base handler and the menu handler run after the selection has been updated, so they
        // see the new SelectedSlot.
        base.HandleInput();
        HandleMenuInput2();
    }
    public sbyte GetModeState() {
        return mode;
    }
    public sbyte GetModeKind() {
        return mode;
    }
    /// <summary>
    /// Draws the frame, then the attached buttons when the client is idle and the screen accepts
    /// input or touch mode is on. Then it draws either the empty-list text or the visible rows,
    /// then the detail tooltip, and last the status bar.
    /// </summary>
    public override void Render2(CustomGuiRenderer canvas) {
        GameClient.ResetCanvasTransform(canvas);

        FrameRenderer.DrawPortrait(canvas, ContentLeft, ContentTop, ContentWidth, ContentHeight - headerHeight, 0, 4);
        // Rows begin one header height below the content top.
        int rowY = headerHeight;
        int left = 2;

        if (children != null && GameClient.IsIdle()) {
            if (GameClient.CurrentScreen.CanHoldOnInput(1) || GameClient.IsTouchMode) {
                for (int i = 0; i < children.CountNullSafe(); i++) {
                    Unit button = (Unit)children.LookupAt(i);
                    button.Draw(canvas, button.X, button.Y);
                }
            }
        }

        if (items == null) {
            // The empty-list text is centred horizontally on the content width.
            TextTheme.Preset04.DrawTextBlock(canvas, Strings.EmptyList, left + ContentWidth / 2, rowY + TextStyle.ScreenHeight + 2, 2);
            GameClient.ResetCanvasTransform(canvas);
        } else {
            DrawSelectionFrame(canvas);
            int first = 0, last = 0;
            // Only rows near the viewport are drawn, starting one row above it. With TargetLevel
            // 100, first is 100 / 44 - 1 = 1. With ContentHeight 200, last is 1 + 200 / 44 + 3 = 8,
            // so rows 1 to 7 are drawn.
            first = scroll.TargetLevel / RowHeight - 1;
            last = ContentHeight / RowHeight + 3 + first;
            // rowY starts at the first drawn row. It also advances for rows skipped by the bounds
            // check, so every drawn row stays at index * RowHeight below the header.
            rowY += RowHeight * first;
            for (int row = first; row < last; row++) {
                if (row >= 0 && row < items.CountNullSafe()) {
                    // Every visible row gets an outline. The selected row gets a second, inner
                    // white outline, but only while the screen accepts input.
                    canvas.SetColorFromInt(0xd6c7b8);
                    canvas.DrawBoxOutline(2, rowY + 1, ContentWidth - 5, RowHeight - 2);
                    if (SelectedSlot == row && GameClient.CurrentScreen.CanHoldOnInput(1)) {
                        canvas.SetColorFromInt(0xffffff);
                        canvas.DrawBoxOutline(3, rowY + 2, ContentWidth - 7, RowHeight - 4);
                    }
                    GameItem item = (GameItem)items.LookupAt(row);
                    item.DrawOverlay(canvas, left + TextStyle.ScreenHeight / 2, rowY + TextStyle.ScreenHeight / 2 + 1, TextStyle.ScreenHeight);
                    // Kind 3 rows show the name alone. Other rows show "Stars x name", and Kind 4
                    // with ItemId2 0 appends "M": Stars 5 becomes "5M x Name".
                    if (item.Kind == 3) {
                        FrameRenderer.ToTile(item.Level).DrawTextBlock(canvas, item.ItemName, left + TextStyle.ScreenHeight + 2, rowY + TextStyle.ScreenHeight / 2 - 3, 0);
                    } else {
                        string label = item.Stars.ToString() ?? "";
                        if (item.Kind == 4 && item.ItemId2 == 0) {
                            label += "M";
                        }
                        FrameRenderer.ToTile(item.Level).DrawTextBlock(canvas, label + " x " + item.ItemName, left + TextStyle.ScreenHeight + 2, rowY + TextStyle.ScreenHeight / 2 - 3, 0);
                    }
                    // The price line is drawn below the name, indented by the header height.
                    TextTheme.Preset11.DrawTextBlock(canvas, Strings.Price + " " + FrameRenderer.FormatThousands(item.Price), left + headerHeight, rowY + TextStyle.ScreenHeight, 0);
                    // In Upgrading mode, items at any Stage except 1 show their stage name when
                    // Stage is a valid index into StageNames. All other cases show the cooldown
                    // timer instead.
                    if (mode == 3 && item.Stage != 1) {
                        if (item.Stage >= 0 && item.Stage < Strings.StageNames.Length) {
                            TextTheme.Preset11.DrawTextBlock(canvas, Strings.StageNames[item.Stage], left + ContentWidth - 6, rowY + TextStyle.ScreenHeight, 1);
                        }
                    } else {
                        item.Cooldown.Draw(canvas, TextTheme.Preset15, left + ContentWidth - 32, rowY + TextStyle.ScreenHeight, 0);
                    }
                }
                rowY += RowHeight;
            }

            // The list clip and scroll offset are released before the detail is drawn, so the
            // tooltip uses plain screen coordinates and is not cut off by the list area.
            CustomGuiRenderer.Release(canvas);
            canvas.BeginFrame();
            GameClient.ResetCanvasTransform(canvas);

            // The detail needs the delay to have finished (showDetail), the screen to accept input
            // and an entry to be selected.
            if (showDetail && GameClient.CurrentScreen.CanHoldOnInput(1) && selectedEntry != null) {
                DrawTooltip(canvas, selectedEntry, previewItems, 0, detailX, detailY, false, null, CombatScreen.HoverCount);
                if (tooltip != null) {
                    tooltip.DrawBody(canvas, tooltip.X, tooltip.Y);
                }
            }
        }

        // The status bar is drawn last, on top of the list and the detail.
        GameScreen3.DrawStatus(canvas, InputRouter.ViewportWidth - GameScreen3.BarMaxWidth / 2, GameScreen.LevelCounter, false, 0);
    }
    /// <summary>
    /// Same structure as the other builders. Mode 0 creates unattached upgrade, detail and remove
    /// buttons.
    /// </summary>
    public void BuildUpgradeButtons() {
        tooltip = new Unit(Strings.Info, 5, this);
        children.ClearItems();
        if (items == null) {
            placeholderButton = new Unit(Strings.Close, 4, this);
            FrameRenderer.PlaceIndicator(placeholderButton, 0);
            children.PushBack(placeholderButton);
            if (!GameClient.IsTouchMode) {
                BottomOrnament = placeholderButton;
            }
            AttackButton = placeholderButton;
        } else if (mode == 0) {
            upgradeButton = new Unit(Strings.Upgrade, 8, this);
            FrameRenderer.PositionWidget(upgradeButton, 1);
            detailButton = new Unit(Strings.Detail, 5, this);
            FrameRenderer.ArrangeButton(detailButton, 1);
            removeButton = new Unit(Strings.Remove, 7, this);
            FrameRenderer.PositionWidget(removeButton, 0);
        } else {
            primaryButton = new Unit(Strings.Confirm, 0, this);
            FrameRenderer.ArrangeButton(primaryButton, 0);
            secondaryButton = new Unit(Strings.Cancel, 0, this);
            FrameRenderer.AlignPosition(secondaryButton, 1);

            children.AddTrailing(primaryButton);
            children.AddItemTail(secondaryButton);
            if (!GameClient.IsTouchMode) {
                LeftOrnament = secondaryButton;
                BottomOrnament = primaryButton;
            }
            CancelCommand = secondaryButton;
            AttackButton = primaryButton;
        }
    }
    /// <summary>
    /// Maps modes 0–6 to icon ids. Any other mode leaves iconId unchanged, which is 0 unless set
    /// earlier, the same value mode 4 gets.
    /// </summary>
    private void AssignIconForMode() {
        if (mode == 0) {
            iconId = 9;
        } else if (mode == 1) {
            iconId = 10;
        } else if (mode == 2) {
            iconId = 11;
        } else if (mode == 3) {
            iconId = 7;
        } else if (mode == 4) {
            iconId = 0;
        } else if (mode == 5) {
            iconId = 12;
        } else if (mode == 6) {
            iconId = 13;
        }
    }
    /// <summary>
    /// The builder used by the constructor, SetItems and ResetSelection. In Upgrading mode it only
    /// creates the three buttons; RefreshUpgradeActions attaches them per entry stage. Every other
    /// mode gets attached Confirm and Cancel buttons.
    /// </summary>
    public void BuildDefaultButtons() {
        tooltip = new Unit(Strings.Info, 8, this);
        children.DropAll();
        if (items == null) {
            placeholderButton = new Unit(Strings.Close, 2, this);
            FrameRenderer.AlignPosition(placeholderButton, 0);
            children.PushBack(placeholderButton);
            if (!GameClient.IsTouchMode) {
                BottomOrnament = placeholderButton;
            }
            AttackButton = placeholderButton;
            return;
        }
        if (mode == 3) {
            upgradeButton = new Unit(Strings.Upgrade, 3, this);
            FrameRenderer.AlignPosition(upgradeButton, 0);
            detailButton = new Unit(Strings.Detail, 6, this);
            FrameRenderer.AlignPosition(detailButton, 1);
            removeButton = new Unit(Strings.Remove, 5, this);
            FrameRenderer.AlignPosition(removeButton, 1);
            return;
        }
        primaryButton = new Unit(Strings.Confirm, 0, this);
        FrameRenderer.AlignPosition(primaryButton, 0);
        secondaryButton = new Unit(Strings.Cancel, 1, this);
        FrameRenderer.AlignPosition(secondaryButton, 1);

        children.PushBack(primaryButton);
        children.PushBack(secondaryButton);
        if (!GameClient.IsTouchMode) {
            LeftOrnament = secondaryButton;
            BottomOrnament = primaryButton;
        }
        CancelCommand = secondaryButton;
        AttackButton = primaryButton;
    }
    /// <summary>
    /// The buttons currently shown. They are updated in UpdateSlots and drawn in Render2. The field
    /// initializer runs before the constructor body, so the list exists when the constructor's
    /// ResetSelection first clears it.
    /// </summary>
    public ObjectList children = new ObjectList();
    /// <summary>
    /// The info list for the selected entry, passed to DrawTooltip and rebuilt on every selection
    /// change and by preview action 8.
    /// </summary>
    public ObjectList previewItems = new ObjectList();
    /// <summary>
    /// Order matters: mode must be set before AssignIconForMode and the button builders read it,
    /// and the list before the scroll range and ResetSelection use its count.
    /// </summary>
    public ItemListPanel(string title, ObjectList list, TabScreen screen, sbyte mode) {
        tabScreen = screen;
        this.title = title;
        items = list;
        this.mode = mode;

        // Must follow the mode assignment above, since the icon is chosen from mode.
        AssignIconForMode();
        // ScreenHeight is static on TextStyle, so this size applies to every panel sharing it, not
        // only this one.
        TextStyle.ScreenHeight = 28;
        if (largeIcons) {
            TextStyle.ScreenHeight = 32;
        }
        // RowHeight must be set before the scroll range below, which multiplies by it.
        RowHeight = 44;
        int count = 0;
        if (items != null) {
            count = items.CountNullSafe();
        }
        // Same scroll-range formula as SetItems. With no items and ContentHeight 200 it is 0 - 200
        // + 3 × headerHeight.
        int maxScroll = count * RowHeight - ContentHeight + headerHeight * 3;
        scroll = new LevelTracker(ContentLeft, ContentTop, ContentWidth, ContentHeight, 0, 0, maxScroll, true);
        // Centres the panel on the screen's frame and then moves it 10 right. With OriginX 0,
        // FrameWidth 400 and ContentWidth 300, ContentLeft is 0 + 200 - 150 + 10 = 60.
        ContentLeft = screen.OriginX + TextStyle.PanelWidth / 2 - ContentWidth / 2 + 10;
        ResetSelection();
        BuildDefaultButtons();
    }

    // Names used in this panel for the TextStyle layout values.
    public int headerHeight { get { return ScreenHeight; } set { ScreenHeight = value; } }
    /// <summary>
    /// Fixed at construction. It picks the button layout in each builder and which Refresh* method
    /// acts.
    /// </summary>
    private sbyte mode;
    /// <summary>
    /// showDetail controls whether the detail tooltip is drawn in Render2 and updated in
    /// UpdateSlots. Selection methods clear it, and AdvanceIdleCounter or PageDown sets it.
    /// </summary>
    private bool showDetail, largeIcons;
    /// <summary>
    /// detailX and detailY are the origin that the detail tooltip and the Show*Tooltip placements
    /// are measured from. idleFrames is the delay counter used by AdvanceIdleCounter.
    /// </summary>
    private int iconId, detailX, detailY, idleFrames;
    public string title { get { return Title; } set { Title = value; } }
}
