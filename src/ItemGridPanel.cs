/// <summary>
/// Shows a centred pop-up grid of entries, four to a row and 46 pixels per cell, that either sends
/// the chosen option at once (ModeInfo) or lets the user pick one entry and confirm using it with a
/// source item (ModeSelect). BuildPanelPageC must run first: it sizes the panel from the entry
/// count, adds a scrollbar when needed and creates the action and close buttons. Initialize drives
/// the scroll animation, key input and UpdateSlots, where mouse presses set selectedIndex. Render2
/// draws the nearby rows clipped under the scroll offset, and OnItemChanged turns button actions 14
/// and 16 into confirmations and calls on GameActionSender.
/// </summary>
public class ItemGridPanel : MessageWindow {
    /// <summary>
    /// Entries shown in the grid, filled row by row; index i sits in row i / 4 and column i % 4.
    /// </summary>
    private Actor2[] items;

    /// <summary>
    /// Item named in the ModeSelect confirmation, whose ItemId2 and Kind go out with action 16;
    /// when null, action 16 sends nothing.
    /// </summary>
    private GameItem sourceItem;

    public void BuildPanelPageC(sbyte mode, string title, string text, Actor2[] entries, sbyte optionIndex, string buttonLabel, GameItem sourceItem) {
        this.Value7 = mode;
        this.items = entries;
        this.Heading = title;
        this.sourceItem = sourceItem;
        this.RowHeight = 46;
        this.headerHeight = 22;
        this.panelWidth = 212;
        if (this.panelWidth > InputRouter.ScaledWidth) {
            this.panelWidth = InputRouter.ScaledWidth;
        }
        // Fewer than four entries shrink the panel to a single row's width: three entries give 3 *
        // 46 + 28 = 166.
        if (entries.Length < 4) {
            this.panelWidth = entries.Length * 46 + 28;
        }
        // One 46-pixel row per four entries plus one extra row; nine entries give (8 / 4 + 2) * 46
        // + 5 = 189, and any result over 200 is capped.
        this.panelHeight = ((entries.Length - 1) / 4 + 2) * 46 + 5;
        if (this.panelHeight > 200) {
            this.panelHeight = 200;
        }
        this.MaxWidth = this.panelWidth;
        // Left and top are ViewportWidth and ViewportHeight minus half the panel size, so the
        // panel is centred on that point, with the top raised 5 pixels more.
        this.panelLeft = InputRouter.ViewportWidth - this.panelWidth / 2;
        this.panelTop = InputRouter.ViewportHeight - this.panelHeight / 2 - 5;
        Unit okButton;
        // A scrollbar is made only for twelve or more entries; its range is the full grid height
        // minus the view height less 5, e.g. sixteen entries with the 200 cap give a view of 157
        // and a range of 4 * 46 - 152 = 32.
        if (entries.Length / 4 >= 3) {
            int viewHeight = this.panelHeight - this.headerHeight - this.headerHeight / 2 - 10;
            this.Scrollbar = new LevelTracker(this.panelLeft, this.headerHeight + 10, this.panelWidth, viewHeight, 0, 0, ((entries.Length - 1) / 4 + 1) * this.RowHeight - (viewHeight - 5), false);
        }
        // Action 14 is the main button and carries optionIndex; OnItemChanged handles it.
        okButton = new Unit(buttonLabel, 14, optionIndex, this);
        this.Children.PushBack(okButton);
        // The close button uses action 10, or -1 in ModeSelect; OnItemChanged handles neither, so
        // both go to the base class.
        this.DefaultItem = new Unit(Strings.Close, 10, this);
        if (this.Value7 == ModeSelect) {
            this.DefaultItem = new Unit(Strings.Close, -1, this);
        }
        this.Children.PushBack(this.DefaultItem);
        if (GameClient.CanUseFullFeatures()) {
            this.BottomOrnament = okButton;
            this.RightOrnament = this.DefaultItem;
            this.DefaultItem = FrameRenderer.AlignPosition(this.DefaultItem, 2);
        }
        if (GameClient.IsTouchMode) {
            this.DefaultItem.Place(panelLeft + panelWidth - 20, panelTop + 19, TextStyle.SheetA, "");
        }
        okButton = FrameRenderer.AlignPosition(okButton, 0);
        // Value1 keeps the width Render2 uses for the frame and clip area; selectedIndex -1 means
        // nothing is chosen yet.
        this.Value1 = panelWidth;
        this.selectedIndex = -1;
    }

    /// <summary>
    /// The scrollbar glides before the closing check, so it keeps moving during the close
    /// animation; once closing, input and slot updates stop.
    /// </summary>
    public override void Initialize() {
        if (this.Scrollbar != null) {
            this.Scrollbar.GlideTowardTargetFast();
        }
        if (this.IsClosing) {
            this.AnimateClose();
            return;
        }
        this.AnimateScroll();
        if (GameClient.CanUseFullFeatures()) {
            this.HandleInput();
        }
        this.UpdateSlots();
    }

    private void DrawHeaderBar(CustomGuiRenderer g) {
        g.SetColorFromInt(ColorPrimary);
        g.DrawPlainRect(this.panelLeft + 20, this.panelTop + 12, this.panelWidth - 40, 16, 4, 4);
    }

    public override void OnItemChanged(int actionId, int index) {
        switch (actionId) {
            case 14:
                // In ModeInfo the reported index is sent at once as a signed byte, with no
                // confirmation.
                if (Value7 == ModeInfo) {
                    GameActionSender.GetInstance().SendSbyte((sbyte)index);
                    return;
                } else if (Value7 == ModeSelect) {
                    // A valid selection opens a confirmation naming the chosen entry and the
                    // source item; its Accept button raises action 16, which does the send.
                    if (this.selectedIndex >= 0 && this.selectedIndex <= this.items.Length - 1) {
                        string[] templateArgs = new string[]{
                            this.items[this.selectedIndex].Name,
                            this.sourceItem.ItemName
                        };
                        ObjectList buttons = new ObjectList();
                        Unit acceptButton = new Unit(Strings.Accept, 16, this);
                        buttons.PushBack(acceptButton);
                        GameClient.ShowConfirmDialog(GameLauncher.FormatTemplate(Strings.ConfirmUseTemplate, templateArgs), buttons, true);
                        return;
                    } else {
                        GameClient.ShowMessage(Strings.SelectItemPrompt);
                        return;
                    }
                }
                // Action 14 in any other mode does nothing.
                break;
            case 16:
                // Sends the source item's ItemId2 and Kind with the selected index, then clears
                // the overlay whether or not anything was sent.
                if (this.sourceItem != null) {
                    GameActionSender.GetInstance().SendItemSlot(this.sourceItem.ItemId2, this.sourceItem.Kind, (sbyte)this.selectedIndex);
                }
                GameClient.ClearOverlayState();
                return;
            default:
                base.OnItemChanged(actionId, index);
                break;
        }
    }

    public override void Render2(CustomGuiRenderer g) {
        this.DrawFrame(g, InputRouter.ViewportWidth - this.Value1 / 2, this.panelTop, this.Value1, this.panelHeight, this.MaxWidth, FrameRenderer.DefaultFrame);
        GameClient.ResetCanvasTransform(g);
        int listTop = this.panelTop + this.headerHeight + 10;
        this.DrawHeaderBar(g);
        FrameRenderer.DrawSurround(g, this.Heading, this.panelLeft + this.panelWidth / 2, this.panelTop + 15, 2, 6, 5);
        FrameRenderer.DrawPortrait(g, this.panelLeft + 10, listTop, this.panelWidth - 20, this.panelHeight - this.headerHeight - this.headerHeight / 2 - 10, 0, 4);
        // Clips to the list area inside the frame so scrolled rows stay out of the header and
        // button area.
        g.SetClipRect(InputRouter.ViewportWidth - this.Value1 / 2, listTop + 2, this.Value1, this.panelHeight - this.headerHeight - this.headerHeight / 2 - 14);
        g.EndFrame();
        g.PlaceholderPaint(InputRouter.ViewportWidth - this.Value1 / 2, listTop + 2, this.Value1, this.panelHeight - this.headerHeight - this.headerHeight / 2 - 14);
        if (this.Scrollbar != null) {
            // Shifts the grid up by the scroll position; the buttons are drawn after the transform
            // is reset below.
            g.AddOffsetToggle(0, -this.Scrollbar.TargetLevel);
        }
        for (int i = 0; i < this.items.Length; i++) {
            // Only rows near the view are drawn: row r is drawn when TargetLevel / 46 <= r <
            // (TargetLevel + 23) / 46 + 4, so TargetLevel 32 draws rows 0 to 4.
            if (this.Scrollbar == null || i / 4 >= this.Scrollbar.TargetLevel / this.RowHeight && i / 4 < (this.Scrollbar.TargetLevel + this.RowHeight / 2) / this.RowHeight + 4) {
                // cellX and cellY are cell centres; the tile starts half a row left and above, the
                // same corner UpdateSlots hit-tests.
                int cellX = this.panelLeft + 14 + this.RowHeight / 2 + i % 4 * this.RowHeight + 2;
                int cellY = listTop + this.RowHeight / 2 + i / 4 * this.RowHeight + 5;
                Actor2 entry = this.items[i];
                sbyte tileStyle = 1;
                int labelColor = 8148796;
                // Tier 1 entries, and the selected entry in ModeSelect, use tile style 2 and the
                // alternate label colour.
                if (entry.Tier == 1 || this.Value7 == ModeSelect && this.selectedIndex == i) {
                    tileStyle = 2;
                    labelColor = 2087750;
                }
                FrameRenderer.DrawTile(g, cellX - this.RowHeight / 2, cellY - this.RowHeight / 2, this.RowHeight - 4, this.RowHeight - 4, tileStyle);
                // Entries with a negative IconId show only the empty tile.
                if (entry.IconId >= 0) {
                    entry.DrawPrimaryPath(g, cellX + 3, cellY - 8);
                    // Tier 2 shows a fixed glyph in place of the Lives count.
                    if (entry.Tier == 2) {
                        TextFont.DrawTile(4, cellX - 9, cellY - 8, 0, 3, g);
                    } else {
                        TextTheme.Preset04.DrawTextBlock(g, entry.Lives.ToString() ?? "", cellX - 13, cellY - 12, 2);
                    }
                    g.SetColorFromInt(labelColor);
                    g.DrawPlainRect(cellX - this.RowHeight / 2 + 2, cellY + this.RowHeight / 2 - 15, this.RowHeight - 8, 10, 4, 4);
                    TextTheme.Preset15.DrawTextBlock(g, entry.Name, cellX - 2, cellY + this.RowHeight / 2 - 16, 2);
                }
            }
        }
        // Drops the clip and resets the transform so the buttons draw over the whole panel without
        // the scroll offset.
        CustomGuiRenderer.Release(g);
        g.BeginFrame();
        GameClient.ResetCanvasTransform(g);
        for (int i = 0; i < this.Children.CountNullSafe(); i++) {
            Unit unit = (Unit)this.Children.LookupAt(i);
            unit.Draw(g, unit.X, unit.Y);
        }
    }

    public override void UpdateSlots() {
        if (this.Scrollbar != null) {
            this.Scrollbar.TickPrimary();
        }
        if (this.Value7 == ModeSelect) {
            int listTop = this.panelTop + this.headerHeight + 10;
            for (int i = 0; i < this.items.Length; i++) {
                // Hit boxes start at each tile's top-left corner, shifted by the scroll position
                // like the drawn grid, and are 46 pixels square against the 42-pixel tile.
                int cellX = this.panelLeft + 14 + i % 4 * this.RowHeight + 2;
                int cellY = listTop + i / 4 * this.RowHeight + 5 - (this.Scrollbar != null ? this.Scrollbar.TargetLevel : 0);
                if (GameClient.IsMouseDownInArea(cellX, cellY, this.RowHeight, this.RowHeight)) {
                    this.selectedIndex = i;
                }
            }
        }
        base.UpdateSlots();
    }

    public override void HandleInput() {
        if (this.Scrollbar != null) {
            if (GameClient.CheckDirectionKey(1)) {
                GameClient.ClearKeyGroupAlt(1);
                // Keys 1 and 3 scroll by GameClient.RowHeight, not this panel's RowHeight, through
                // SetLevelCeilingClamp.
                this.Scrollbar.SetLevelCeilingClamp(this.Scrollbar.CurrentLevel - GameClient.RowHeight);
            } else if (GameClient.CheckDirectionKey(3)) {
                GameClient.ClearKeyGroupAlt(3);
                this.Scrollbar.SetLevelCeilingClamp(this.Scrollbar.CurrentLevel + GameClient.RowHeight);
            }
        }
        if (this.Value7 == ModeSelect) {
            // Keys 0 and 2 move the selection one entry back or forward within 0 to items.Length -
            // 1; from -1, key 0 selects entry 0, and key 2 does so when there is at least one
            // entry.
            if (GameClient.CheckDirectionKey(0)) {
                GameClient.ClearKeyGroupAlt(0);
                if (this.selectedIndex > 0) {
                    this.selectedIndex--;
                }
                if (this.selectedIndex == -1) {
                    this.selectedIndex = 0;
                }
            } else if (GameClient.CheckDirectionKey(2)) {
                GameClient.ClearKeyGroupAlt(2);
                if (this.selectedIndex < this.items.Length - 1) {
                    this.selectedIndex++;
                }
            }
        }
        base.HandleInput();
    }

    /// <summary>
    /// Mode values stored in Value7; ModeInfo sends the option at once, ModeSelect adds selection
    /// and confirmation.
    /// </summary>
    public static sbyte ModeInfo = 0;

    public static sbyte ModeSelect = 1;

    /// <summary>
    /// Height of the title strip; this plus half of it plus 10 is taken from the panel height to
    /// get the list view height.
    /// </summary>
    private int headerHeight = 22;
}
