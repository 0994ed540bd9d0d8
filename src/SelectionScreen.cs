/// <summary>
/// Runs a two-sided exchange screen: the local player's four offer slots sit in the top row and the
/// other party's four in the bottom row, beside a scrollable grid of the player's own items taken
/// from Actor.EventList. BuildAlternateLayout must run before anything else, because it computes
/// contentX, contentY, textPositions and the eight Waypoints cells that drawing, hit-testing and
/// popups all reuse, and it creates both Actor3 panels and every button. The number passed to each
/// Unit matches a case in OnItemChanged, which sends the matching SendSwitchItem action or opens
/// inputPanel to ask for a quantity, a money amount or a chat line. SelectionMode 0 is the item
/// grid and 1 is the offer slots. HandleInput and UpdateSlots move between them, and StepBack
/// refreshes SelectedItem and the buttons through SelectPiece and SetMenu. LeftPanel.TradeState (0,
/// 1 or 2) decides which action buttons are offered.
/// </summary>
public class SelectionScreen : AutoUpgradePanel {
    public Actor3 LeftPanel;
    public Actor3 RightPanel;
    /// <summary>
    /// Four x,y anchors filled by BuildAlternateLayout: 0 is the left name, 1 the left Diamonds
    /// line, 2 the right name, 3 the right Diamonds line.
    /// </summary>
    private int[][] textPositions;
    private Unit moneyButton;
    private Unit lockButton;
    private Unit acceptButton;
    private Unit chatButton;
    private Unit leaveButton;
    private Unit menuButton;
    /// <summary>
    /// Shared overlay for numeric and chat input. OnItemChanged replaces it with a fresh
    /// SelectionPanel after each confirmed entry (commands 3 and 7), so the next prompt starts
    /// empty.
    /// </summary>
    private SelectionPanel inputPanel;
    /// <summary>
    /// Left edge of the slot and text column, which is horizontally centred in the area to the
    /// right of BorderWidth.
    /// </summary>
    private int contentX;
    private int contentY;
    public static SelectionScreen Current;

    /// <summary>
    /// Sets StackCount to 1 on every ButtonGroup entry. Each entry is cast to Unit, so the group
    /// must hold only Units. Called after each rebuild of the group.
    /// </summary>
    private void ResetButtonCounts() {
        for (int i = 0; i < ButtonGroup.CountNullSafe(); i++) {
            ((Unit)ButtonGroup.LookupAt(i)).StackCount = 1;
        }
    }

    /// <summary>
    /// Creates the bubble on first use and then sets its text. The pivot x is contentX plus half
    /// the text width, so for contentX 100 and TextWidth 60 the pivot is 130. The bubble sits 5 px
    /// above the matching name row. Any Actor3 other than LeftPanel is placed at the right-side
    /// name row, so textPositions must already be built.
    /// </summary>
    public void ShowLeftText(string text, Actor3 side) {
        if (side.ChatBubble == null) {
            side.ChatBubble = new SpeechBubble();
        }
        side.ChatBubble.SetLongText(text, true);
        if (side == LeftPanel) {
            side.ChatBubble.SetPivot(contentX + side.ChatBubble.TextWidth / 2, textPositions[0][1] - 5);
        } else {
            side.ChatBubble.SetPivot(contentX + side.ChatBubble.TextWidth / 2, textPositions[2][1] - 5);
        }
    }

    /// <summary>
    /// Clears the animation flag and re-runs StepBack, so the selection and the take-back label
    /// reflect the latest offer list. UpdatePanelItems calls this after local-side changes.
    /// </summary>
    public override void ProcessUpgrades() {
        IsAnimating = false;
        StepBack();
    }

    /// <summary>
    /// Returns the screen to the item grid. The first item is selected only when
    /// GameClient.CanUseFullFeatures() is true. Otherwise the index is -1 and the menu is left
    /// untouched.
    /// </summary>
    public void SetRightName(string name) {
        RightPanel.Name = name;
        SelectionMode = 0;
        if (GameClient.CanUseFullFeatures()) {
            SelectedIndex = 0;
        } else {
            SelectedIndex = -1;
        }
        if (SelectedIndex >= 0) {
            SetMenu(SelectPiece());
        }
    }

    public override void UpdateWave() {
    }

    /// <summary>
    /// Builds the pop-up action list: chat first, then the same state-dependent buttons that
    /// SetMenu appends. The chat label is restored here because Initialize blanks it in touch mode
    /// once the message box has closed.
    /// </summary>
    public void ApplyUpMove() {
        ObjectList menu = new ObjectList();
        chatButton.Name = Strings.ChatButtonLabel;
        menu.PushBack(chatButton);
        if (LeftPanel.TradeState == 0) {
            menu.PushBack(moneyButton);
            menu.PushBack(lockButton);
        } else if (LeftPanel.TradeState == 1) {
            menu.PushBack(acceptButton);
            menu.PushBack(leaveButton);
        } else if (LeftPanel.TradeState == 2) {
            menu.PushBack(leaveButton);
        }
        GameClient.DefaultMessageBox.OpenStandardMenu(menu, 2, Strings.BackButtonCaption);
    }

    public override void BuildAlternateLayout(sbyte mode, int size) {
        // Shrinks CellSize so that eight cells fit in Width - 30. For example, Width 250 and
        // CellSize 32 give 256 > 220, so CellSize becomes 220 / 8 = 27.
        if (CellSize * 8 > Width - 30) {
            CellSize = (Width - 30) / 8;
        }
        // Rounds BorderWidth down to a whole number of cells, so the item grid holds only full
        // columns. With BorderWidth 100 and CellSize 27 it becomes 81, which gives Columns 3
        // below.
        BorderWidth -= BorderWidth % CellSize;
        // Midpoint of the area right of BorderWidth, minus two slot widths so that a four-slot row
        // is centred, plus 5. With OriginX 0, BorderWidth 81, Width 250 and CellSize 27: 0 + 81 +
        // 84 - 58 + 5 = 112.
        contentX = OriginX + BorderWidth + (Width - BorderWidth) / 2 - (CellSize + 2) * 2 + 5;
        contentY = PanelY;
        textPositions = RuntimeUtils.CreateJaggedInt(4, 2);
        textPositions[0][0] = contentX;
        textPositions[0][1] = contentY;
        textPositions[1][0] = contentX;
        // Row 1 falls just under the left slot row (contentY + 15 to contentY + 15 + CellSize).
        // Row 2 is the right name, 12 px lower. Row 3 lies under the right slot row, which starts
        // at contentY + 45 + CellSize.
        textPositions[1][1] = contentY + 18 + CellSize + 1;
        textPositions[2][0] = contentX;
        textPositions[2][1] = contentY + 18 + CellSize + 13;
        textPositions[3][0] = contentX;
        textPositions[3][1] = contentY + 18 + CellSize + 15 + CellSize + 18;
        Waypoints = RuntimeUtils.CreateJaggedInt(8, 2);
        int scrollLimit;
        // Cells 0-3 form the top (left-side) row and 4-7 the bottom (right-side) row, with a step
        // of CellSize + 2 across and 30 + CellSize down. With CellSize 27, cell 5 is at contentX +
        // 29, contentY + 72.
        for (int i = 0; i < Waypoints.Length; i++) {
            Waypoints[i][0] = contentX + i % 4 * (CellSize + 2);
            Waypoints[i][1] = contentY + 15 + i / 4 * (30 + CellSize);
        }
        Columns = BorderWidth / CellSize;
        // Ceiling division gives the number of rows needed for Actor.AggroRange entries. Those
        // rows' pixel height minus the visible PanelHeight is the scroll range. For AggroRange 20,
        // Columns 3 and CellSize 27: 7 rows times 27 = 189 - PanelHeight.
        scrollLimit = ((Actor.AggroRange - 1) / Columns + 1) * CellSize - PanelHeight;
        Camera = new LevelTracker(PanelX, PanelY, BorderWidth, PanelHeight, 0, 0, scrollLimit, true);
        LeftPanel = new Actor3();
        LeftPanel.Name = GameScreen.Player.Name;
        // Names longer than 12 characters are cut to their first 8 plus "...". A name of exactly
        // 12 characters stays whole, and a 13-character name becomes 11 characters.
        if (LeftPanel.Name.Length > 12) {
            LeftPanel.Name = GameScreen.Player.Name.Substring(0, 8) + "...";
        }
        RightPanel = new Actor3();
        inputPanel = new SelectionPanel();
        // The numbers given here are the command cases handled in OnItemChanged. CancelButton2
        // gets -1, which closes the screen.
        ActionButton = new Unit(Strings.UseActionLabel, 0, this);
        lockButton = new Unit(Strings.LockButtonLabel, 1, this);
        moneyButton = new Unit(Strings.MoneyLabel, 2, this);
        acceptButton = new Unit(Strings.TradeTitle, 4, this);
        leaveButton = new Unit(Strings.LeaveButtonLabel, 5, this);
        chatButton = new Unit(Strings.ChatButtonLabel, 6, this);
        menuButton = new Unit(Strings.ChooseActionTitle, 8, this);
        CancelButton2 = new Unit(Strings.CloseButtonText, -1, this);
        // In touch mode the action buttons sit along the bottom edge, around the centre of the
        // area right of BorderWidth. Only lock, money and chat join the group now. Accept and
        // leave are placed here but added later by LayoutLeftPair, ResetToSingleControl or
        // SetMenu.
        if (GameClient.IsTouchMode) {
            CancelButton2.Place(OriginX + Width - 15, OriginY - 15 + 10 + 8, TextStyle.SheetA, "");
            lockButton.Place(OriginX + BorderWidth + (Width - BorderWidth) / 2 - 4 + Unit.DefaultWidth / 2 + 7, OriginY + Height - Unit.DefaultHeight / 2 - 5, null, lockButton.Name);
            moneyButton.Place(OriginX + BorderWidth + (Width - BorderWidth) / 2 - Unit.DefaultWidth / 2 + 4 + 7, OriginY + Height - Unit.DefaultHeight / 2 - 5, null, moneyButton.Name);
            ButtonGroup.PushBack(lockButton);
            ButtonGroup.PushBack(moneyButton);
            leaveButton.Place(OriginX + BorderWidth + (Width - BorderWidth) / 2 + Unit.DefaultWidth / 2 - 4, OriginY + Height - Unit.DefaultHeight / 2 - 5, null, leaveButton.Name);
            acceptButton.Place(OriginX + BorderWidth + (Width - BorderWidth) / 2 - Unit.DefaultWidth / 2 + 4 + 5, OriginY + Height - Unit.DefaultHeight / 2 - 5, null, acceptButton.Name);
            int nameWidth = TextTheme.Preset06.MeasureTextWidthWrap(LeftPanel.Name);
            // The chat icon goes just after the left name, using the measured width of the
            // possibly shortened name.
            chatButton.Place(contentX + nameWidth + 13, contentY + 4, GameScreen3.ButtonSprites[1], "", 2);
            ButtonGroup.PushBack(chatButton);
            ResetButtonCounts();
        }
        // One static item slot per Waypoints cell, so eight.
        AutoUpgradePanel.ItemSlots = new GameItem[Waypoints.Length];
        TitleText = Strings.TradeTitle;
        if (!GameClient.IsTouchMode) {
            RightOrnament = CancelButton2;
            LeftOrnament = ActionButton;
        }
        CancelCommand = ActionButton;
        AttackButton = menuButton;
        DownButton = CancelButton2;
    }

    public override bool IsBlocked(short id, sbyte kind) {
        // Reports no id and kind combination as blocked.
        return false;
    }

    /// <summary>
    /// Removes every group entry except CancelButton2. The i-- after UnlinkItem is needed because
    /// removal shifts the later entries down one index; without it the next entry would be skipped.
    /// Leave is then re-placed alone at the centre of the bottom edge.
    /// </summary>
    public void ResetToSingleControl() {
        for (int i = 0; i < ButtonGroup.CountNullSafe(); i++) {
            Unit control = (Unit)ButtonGroup.LookupAt(i);
            if (control != CancelButton2) {
                ButtonGroup.UnlinkItem(control);
                i--;
            }
        }
        leaveButton.Place(OriginX + BorderWidth + (Width - BorderWidth) / 2, OriginY + Height - Unit.DefaultHeight / 2 - 5, null, leaveButton.Name);
        ButtonGroup.PushBack(leaveButton);
        if (GameClient.IsTouchMode) {
            ButtonGroup.PushBack(chatButton);
        }
        ResetButtonCounts();
    }

    public SelectionScreen(sbyte mode, int size) : base(mode, size) {
    }

    /// <summary>
    /// Dispatches on the command number carried by each button. Both -1 and 5 send action 5 and
    /// return to nextState, or to the main idle state when there is none; they differ only in the
    /// order of these two steps.
    /// </summary>
    public override void OnItemChanged(int command, int index) {
        switch (command) {
            case -1:
                if (nextState != null) {
                    nextState.EnterIdleFromState(nextState.nextState);
                } else {
                    GameClient.MainGameScreen.StartIdle();
                }
                GameActionSender.GetInstance().SendSwitchItem(5, 0, 0, 1, "");
                break;
            case 0:
                if (SelectedItem != null) {
                    // Kind 3 items and items already in the left offer are sent straight away with
                    // amount 1. Any other item first opens a quantity prompt whose OK button
                    // carries command 3 and the extra value 1.
                    if (SelectedItem.Kind == 3 || HasItemInLeft(SelectedItem)) {
                        GameActionSender.GetInstance().SendSwitchItem(1, SelectedItem.ItemId2, SelectedItem.Kind, 1, "");
                    } else {
                        inputPanel.ShowTextMessage(Strings.TradeQuantityPrompt, new Unit(Strings.InputOkLabel, 3, 1, this), true, Strings.ItemsPrefix);
                        GameClient.OverlayDialog = inputPanel;
                    }
                }
                break;
            case 1:
                GameActionSender.GetInstance().SendSwitchItem(3, 0, 0, 1, "");
                break;
            case 2:
                inputPanel.ShowTextMessage(Strings.EnterMoneyPrompt, new Unit(Strings.InputOkLabel, 3, 0, this), true, Strings.MoneyLabel);
                GameClient.OverlayDialog = inputPanel;
                break;
            // Case 3 treats index 0 as a money amount (sent as kind 6) and index 1 as the selected
            // item, matching the 0 and 1 given to the OK buttons built in cases 2 and 0.
            case 3:
                int amount = 0;
                try {
                    // Text that fails to parse, or that parses to a negative value, becomes 0. For
                    // example, "-5" and "abc" both send an amount of 0.
                    amount = int.Parse(inputPanel.InputField.GetText());
                    if (amount < 0) {
                        amount = 0;
                    }
                } catch (System.Exception) {
                    amount = 0;
                }
                switch (index) {
                    case 0:
                        GameActionSender.GetInstance().SendSwitchItem(1, 0, 6, amount, "");
                        break;
                    case 1:
                        GameActionSender.GetInstance().SendSwitchItem(1, SelectedItem.ItemId2, SelectedItem.Kind, amount, "");
                        break;
                }
                // The overlay closes even when the index matches neither case and nothing is sent.
                GameClient.ClearOverlayState();
                inputPanel = new SelectionPanel();
                break;
            case 4:
                GameActionSender.GetInstance().SendSwitchItem(4, 0, 0, 1, "");
                break;
            case 5:
                GameActionSender.GetInstance().SendSwitchItem(5, 0, 0, 1, "");
                if (nextState != null) {
                    nextState.EnterIdleFromState(nextState.nextState);
                } else {
                    GameClient.MainGameScreen.StartIdle();
                }
                break;
            case 6:
                inputPanel.ShowTextMessage(Strings.EnterMessagePrompt, new Unit(Strings.SendButtonLabel, 7, this), false, Strings.ChatButtonLabel);
                GameClient.OverlayDialog = inputPanel;
                break;
            case 7:
                string message = inputPanel.InputField.GetText();
                // Empty or null text sends nothing. Otherwise the message is sent as action 2 and
                // queued in PendingChatText, which FlushPanelText turns into a bubble on the next
                // Initialize.
                if (message != null && message.Length > 0) {
                    GameActionSender.GetInstance().SendSwitchItem(2, 0, 0, 1, message);
                    LeftPanel.PendingChatText = message;
                }
                GameClient.ClearOverlayState();
                inputPanel = new SelectionPanel();
                break;
            case 8:
                ApplyUpMove();
                break;
        }
    }

    public override void UpdateSlots() {
        // A press inside the item grid only switches to mode 0 and keeps the current index.
        // Otherwise the first slot under the pointer becomes the selection in mode 1 and is
        // refreshed through StepBack.
        if (GameClient.IsMouseDownInArea(PanelX, PanelY, BorderWidth, PanelHeight)) {
            SelectionMode = 0;
        } else {
            for (int i = 0; i < Waypoints.Length; i++) {
                if (GameClient.IsMouseDownInArea(Waypoints[i][0], Waypoints[i][1], CellSize, CellSize)) {
                    SelectionMode = 1;
                    SelectedIndex = i;
                    StepBack();
                    break;
                }
            }
        }
        base.UpdateSlots();
    }

    public override bool CanStartGuard() {
        // Engages the close button when the base check fails. This method returns false in both
        // cases.
        if (!base.CanStartGuard() && CancelButton2 != null) {
            CancelButton2.Engage();
        }
        return false;
    }

    public override ObjectList SelectPiece() {
        ObjectList menu = null;
        if (SelectionMode == 0) {
            // A null lookup keeps the previous SelectedItem. When the item is already offered on
            // the left, the action label becomes the take-back text.
            GameItem item = (GameItem)Actor.EventList.LookupAt(SelectedIndex);
            if (item != null) {
                SelectedItem = item;
            }
            if (SelectedItem != null) {
                ActionButton.Name = Strings.UseActionLabel;
                if (HasItemInLeft(SelectedItem)) {
                    ActionButton.Name = Strings.TakeBackLabel;
                }
                menu = SelectedItem.CopySpriteList();
            }
        } else if (SelectionMode == 1) {
            SelectedItem = null;
            if (SelectedIndex < 4) {
                if (SelectedIndex < LeftPanel.TradeItems.CountNullSafe()) {
                    GameItem leftItem = (GameItem)LeftPanel.TradeItems.LookupAt(SelectedIndex);
                    if (leftItem != null) {
                        SelectedItem = leftItem;
                    }
                }
            } else if (SelectedIndex < 8 && SelectedIndex - 4 < RightPanel.TradeItems.CountNullSafe()) {
                GameItem rightItem = (GameItem)RightPanel.TradeItems.LookupAt(SelectedIndex - 4);
                if (rightItem != null) {
                    SelectedItem = rightItem;
                }
            }
        }
        return menu;
    }

    /// <summary>
    /// Shows queued text only once, then clears it. The bubble is dropped when TickDuration returns
    /// true. Initialize calls this for both sides.
    /// </summary>
    public void FlushPanelText(Actor3 side) {
        if (side.PendingChatText != null) {
            ShowLeftText(side.PendingChatText, side);
            side.PendingChatText = null;
        }
        if (side.ChatBubble != null && side.ChatBubble.TickDuration()) {
            side.ChatBubble = null;
        }
    }

    /// <summary>
    /// Bubbles are drawn in the overlay pass, so they sit above the board and text.
    /// </summary>
    public override void OnDrawOverlay(CustomGuiRenderer canvas) {
        if (LeftPanel.ChatBubble != null) {
            LeftPanel.ChatBubble.Render2(canvas);
        }
        if (RightPanel.ChatBubble != null) {
            RightPanel.ChatBubble.Render2(canvas);
        }
    }

    public override void DrawPieceExtras(CustomGuiRenderer canvas, GameItem item, int x, int y) {
        // Items with a non-zero Rarity get an edge sprite scaled to one cell at x, y.
        if (item.Rarity != 0) {
            canvas.DrawHolderScaled(FrameRenderer.EdgeTopSprite, 0, 0, CellSize, CellSize, 0, x, y, 3);
        }
    }

    public override void Initialize() {
        base.Initialize();
        FlushPanelText(LeftPanel);
        FlushPanelText(RightPanel);
        // In touch mode the chat button keeps an empty label while no message box is running; this
        // undoes the label that ApplyUpMove set.
        if (GameClient.IsTouchMode && !GameClient.DefaultMessageBox.IsRunning && chatButton.Name.Length > 0) {
            chatButton.Name = "";
        }
    }

    /// <summary>
    /// Uses the same removal loop as ResetToSingleControl, but keeps accept and leave at the
    /// positions set in BuildAlternateLayout.
    /// </summary>
    public void LayoutLeftPair() {
        for (int i = 0; i < ButtonGroup.CountNullSafe(); i++) {
            Unit control = (Unit)ButtonGroup.LookupAt(i);
            if (control != CancelButton2) {
                ButtonGroup.UnlinkItem(control);
                i--;
            }
        }
        ButtonGroup.PushBack(acceptButton);
        ButtonGroup.PushBack(leaveButton);
        if (GameClient.IsTouchMode) {
            ButtonGroup.PushBack(chatButton);
        }
        ResetButtonCounts();
    }

    /// <summary>
    /// Side 0 is LeftPanel and any other value is RightPanel. Action 0 removes every entry matching
    /// both ItemId2 and Kind, duplicates included, and action 1 appends. Other actions change no
    /// list, though a side-0 call still refreshes.
    /// </summary>
    public void UpdatePanelItems(sbyte side, sbyte action, GameItem item) {
        Actor3 panel = side != 0 ? RightPanel : LeftPanel;
        switch (action) {
            case 0:
                for (int i = 0; i < panel.TradeItems.CountNullSafe(); i++) {
                    GameItem entry = (GameItem)panel.TradeItems.LookupAt(i);
                    if (entry.ItemId2 == item.ItemId2 && entry.Kind == item.Kind) {
                        panel.TradeItems.UnlinkItem(entry);
                        i--;
                    }
                }
                break;
            case 1:
                panel.TradeItems.PushBack(item);
                break;
        }
        if (side == 0) {
            ProcessUpgrades();
        }
    }

    public override void DrawBackground() {
        if (SelectionMode == 0) {
            // In mode 0 the popup goes just under the selected grid row, shifted by the camera
            // scroll. With SelectedIndex 7, Columns 3 and CellSize 27 it is row 2, giving y =
            // PanelY + 81 - TargetLevel + 4.
            ClampPopupPosition(SelectedItem, PanelX, PanelY + (SelectedIndex / Columns + 1) * CellSize - Camera.TargetLevel + 4);
        } else {
            if (SelectionMode == 1) {
                // In mode 1 the popup's right edge meets the grid's right edge, at the y of the
                // selected slot row.
                ClampPopupPosition(SelectedItem, PanelX + BorderWidth - SelectedItem.MaxWidth, PanelY + 15 + SelectedIndex / 4 * (30 + CellSize) - Camera.TargetLevel + 4);
            }
        }
    }

    /// <summary>
    /// Matches on ItemId2 and Kind rather than object identity, so a separate copy of an offered
    /// item still counts.
    /// </summary>
    public bool HasItemInLeft(GameItem item) {
        for (int i = 0; i < LeftPanel.TradeItems.CountNullSafe(); i++) {
            GameItem entry = (GameItem)LeftPanel.TradeItems.LookupAt(i);
            if (entry.ItemId2 == item.ItemId2 && entry.Kind == item.Kind) {
                return true;
            }
        }
        return false;
    }

    public override void DrawBoard(CustomGuiRenderer canvas) {
        // Left items fill cells 0-3 and right items fill cells 4-7, in list order and centred in
        // each cell. Kind 3 items also get their level drawn.
        for (int i = 0; i < Waypoints.Length; i++) {
            FrameRenderer.DrawPortrait(canvas, Waypoints[i][0], Waypoints[i][1], CellSize, CellSize, 1, 3);
        }
        for (int i = 0; i < LeftPanel.TradeItems.CountNullSafe(); i++) {
            GameItem leftItem = (GameItem)LeftPanel.TradeItems.LookupAt(i);
            if (leftItem.Kind == 3) {
                leftItem.DrawWithLevel(canvas, Waypoints[i][0] + CellSize / 2, Waypoints[i][1] + CellSize / 2, CellSize);
            }
            leftItem.DrawOverlay(canvas, Waypoints[i][0] + CellSize / 2, Waypoints[i][1] + CellSize / 2, CellSize);
        }
        for (int i = 0; i < RightPanel.TradeItems.CountNullSafe(); i++) {
            GameItem rightItem = (GameItem)RightPanel.TradeItems.LookupAt(i);
            if (rightItem.Kind == 3) {
                rightItem.DrawWithLevel(canvas, Waypoints[4 + i][0] + CellSize / 2, Waypoints[4 + i][1] + CellSize / 2, CellSize);
            }
            rightItem.DrawOverlay(canvas, Waypoints[4 + i][0] + CellSize / 2, Waypoints[4 + i][1] + CellSize / 2, CellSize);
        }
        // The selection frame appears only in mode 1: an outline inset by 1 px, plus a second at 2
        // px unless the background is off.
        if (SelectionMode != 1) {
            return;
        }
        for (int i = 0; i < Waypoints.Length; i++) {
            if (SelectedIndex == i) {
                canvas.SetColorFromInt(16777215);
                canvas.DrawBoxOutline(Waypoints[i][0] + 1, Waypoints[i][1] + 1, CellSize - 2, CellSize - 2);
                if (!GameClient.IsBackgroundOff) {
                    canvas.DrawBoxOutline(Waypoints[i][0] + 2, Waypoints[i][1] + 2, CellSize - 4, CellSize - 4);
                }
            }
        }
    }

    public override void HandleInput() {
        bool moved = false;
        if (SelectionMode == 0) {
            // In mode 0, keys 0 and 2 step the index back or forward by one, and keys 1 and 3 move
            // by one row of Columns. Key 0 can drive the index to -1; StepBack then passes it
            // through ClampOrWrap2.
            if (GameClient.CheckDirectionKey(0)) {
                SelectedIndex--;
                GameClient.ClearKeyGroupAlt(0);
                moved = true;
            } else if (GameClient.CheckDirectionKey(2)) {
                // Moving forward from the last column or the last item jumps to offer slot 0. With
                // Columns 3, index 5 gives 5 % 3 = 2, so it switches to mode 1.
                if (SelectedIndex % Columns == Columns - 1 || SelectedIndex >= Actor.EventList.CountNullSafe() - 1) {
                    SelectionMode = 1;
                    SelectedIndex = 0;
                } else {
                    SelectedIndex++;
                }
                GameClient.ClearKeyGroupAlt(2);
                moved = true;
            } else if (GameClient.CheckDirectionKey(1)) {
                if (SelectedIndex >= Columns) {
                    SelectedIndex -= Columns;
                }
                GameClient.ClearKeyGroupAlt(1);
                moved = true;
            } else if (GameClient.CheckDirectionKey(3)) {
                if (SelectedIndex < Actor.EventList.CountNullSafe() - Columns) {
                    SelectedIndex += Columns;
                }
                GameClient.ClearKeyGroupAlt(3);
                moved = true;
            }
        } else if (SelectionMode == 1) {
            if (GameClient.CheckDirectionKey(0)) {
                // Moving back from slot 0 or 4 returns to item 0 of the grid. Moving forward stops
                // at column 3 without setting moved, so no StepBack runs at that edge.
                if (SelectedIndex % 4 == 0) {
                    SelectionMode = 0;
                    SelectedIndex = 0;
                } else {
                    SelectedIndex--;
                }
                GameClient.ClearKeyGroupAlt(0);
                moved = true;
            } else if (GameClient.CheckDirectionKey(2)) {
                if (SelectedIndex % 4 < 3) {
                    SelectedIndex++;
                    moved = true;
                }
                GameClient.ClearKeyGroupAlt(2);
            } else if (GameClient.CheckDirectionKey(1)) {
                // Keys 1 and 3 switch between the left row (0-3) and the right row (4-7) while
                // keeping the column.
                if (SelectedIndex >= 4) {
                    SelectedIndex -= 4;
                }
                GameClient.ClearKeyGroupAlt(1);
                moved = true;
            } else if (GameClient.CheckDirectionKey(3)) {
                if (SelectedIndex < 4) {
                    SelectedIndex += 4;
                }
                GameClient.ClearKeyGroupAlt(3);
                moved = true;
            }
        }
        if (moved) {
            StepBack();
        }
        // The base input and menu input run on every call, whether or not the selection moved.
        base.HandleInput();
        HandleMenuInput2();
    }

    public override void DrawMatchingSlots(CustomGuiRenderer canvas, int x, int y, GameItem item) {
        // Marks items already offered. The first call with no sprite only loads it and returns
        // without drawing; later calls draw it anchored bottom-right at x, y.
        if (HasItemInLeft(item)) {
            if (FrameRenderer.FillSprite08 == null) {
                FrameRenderer.FillSprite08 = LoadedImage.LoadImageFromText("/interface/icontrade2.png");
                return;
            }
            canvas.DrawSpriteScaled(FrameRenderer.FillSprite08, x, y, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AnchorRight);
        }
    }

    public override void StepBack() {
        IsAnimating = false;
        if (SelectionMode == 0) {
            // Mode 1 indices are not clamped here. HandleInput and UpdateSlots keep them in 0-7.
            SelectedIndex = FrameRenderer.ClampOrWrap2(SelectedIndex, Actor.EventList.CountNullSafe() - 1, false);
            // The camera follows the selected row only when IsTouchMode is false.
            if (!GameClient.IsTouchMode) {
                // Targets the selected row's bottom edge at half the panel height. For index 7,
                // Columns 3, CellSize 27 and Height 200: 81 - 100 = -19.
                Camera.SetLevelCeilingClamp((SelectedIndex / Columns + 1) * CellSize - Height / 2);
            }
        }
        if (SelectedIndex >= 0) {
            SetMenu(SelectPiece());
        }
    }

    public override void OnDrawForeground(CustomGuiRenderer canvas) {
        TextTheme.Preset06.DrawTextBlock(canvas, LeftPanel.Name, textPositions[0][0], textPositions[0][1], 0);
        FrameRenderer.TextureFrame16.DrawTop(0, textPositions[1][0] + FrameRenderer.TextureFrame16.TileWidth / 2, textPositions[1][1] + 5, 0, 3, canvas);
        // The icon is drawn first. The formatted Diamonds count starts one pixel past the icon's
        // tile width.
        TextTheme.Preset16.DrawTextBlock(canvas, FrameRenderer.FormatThousands(LeftPanel.Diamonds), textPositions[1][0] + FrameRenderer.TextureFrame16.TileWidth + 1, textPositions[1][1], 0);
        TextTheme.Preset06.DrawTextBlock(canvas, RightPanel.Name, textPositions[2][0], textPositions[2][1], 0);
        FrameRenderer.TextureFrame16.DrawTop(0, textPositions[3][0] + FrameRenderer.TextureFrame16.TileWidth / 2, textPositions[3][1] + 5, 0, 3, canvas);
        TextTheme.Preset16.DrawTextBlock(canvas, FrameRenderer.FormatThousands(RightPanel.Diamonds), textPositions[3][0] + FrameRenderer.TextureFrame16.TileWidth + 1, textPositions[3][1], 0);
        // The outline boxes match the Waypoints rows: left at contentY + 15 and right at contentY
        // + 45 + CellSize. Each is four cells wide with a 2 px margin. State 2 adds a second box 1
        // px further out.
        if (LeftPanel.TradeState > 0) {
            canvas.SetColorFromInt(16711680);
            canvas.DrawBoxOutline(contentX - 2, contentY - 2 + 15, (CellSize + 2) * 4 + 4, CellSize + 4);
        }
        if (LeftPanel.TradeState == 2) {
            canvas.SetColorFromInt(255);
            canvas.DrawBoxOutline(contentX - 3, contentY - 3 + 15, (CellSize + 2) * 4 + 6, CellSize + 6);
        }
        if (RightPanel.TradeState > 0) {
            canvas.SetColorFromInt(16711680);
            canvas.DrawBoxOutline(contentX - 2, contentY - 2 + 45 + CellSize, (CellSize + 2) * 4 + 4, CellSize + 4);
        }
        if (RightPanel.TradeState == 2) {
            canvas.SetColorFromInt(255);
            canvas.DrawBoxOutline(contentX - 3, contentY - 3 + 45 + CellSize, (CellSize + 2) * 4 + 6, CellSize + 6);
        }
    }

    /// <summary>
    /// When IsTouchMode is set, the given list itself becomes ButtonGroup and the fixed buttons are
    /// appended to it. Otherwise only its first two entries are shown, as ornaments.
    /// </summary>
    public override void SetMenu(ObjectList menu) {
        LeftOrnament = null;
        BottomOrnament = null;
        // The old group is emptied before it is rebuilt, so buttons do not pile up across calls.
        ButtonGroup.DropAll();
        if (menu != null) {
            if (GameClient.IsTouchMode) {
                ButtonGroup = menu;
                for (int i = 0; i < ButtonGroup.CountNullSafe(); i++) {
                    Unit control = (Unit)ButtonGroup.LookupAt(i);
                    if (i == 0) {
                        control = FrameRenderer.AlignPosition(control, 1);
                    }
                    if (i == 1) {
                        control = FrameRenderer.AlignPosition(control, 2);
                    }
                }
            } else {
                for (int i = 0; i < menu.CountNullSafe(); i++) {
                    Unit control = (Unit)menu.LookupAt(i);
                    if (i == 0) {
                        BottomOrnament = control;
                    }
                    if (i == 1) {
                        LeftOrnament = control;
                    }
                }
            }
        }
        // Touch mode then appends close, chat and the same TradeState-dependent buttons that
        // ApplyUpMove offers.
        if (GameClient.IsTouchMode) {
            ButtonGroup.PushBack(CancelButton2);
            ButtonGroup.PushBack(chatButton);
            if (LeftPanel.TradeState == 0) {
                ButtonGroup.PushBack(lockButton);
                ButtonGroup.PushBack(moneyButton);
            } else if (LeftPanel.TradeState == 1) {
                ButtonGroup.PushBack(acceptButton);
                ButtonGroup.PushBack(leaveButton);
            } else if (LeftPanel.TradeState == 2) {
                ButtonGroup.PushBack(leaveButton);
            }
        } else {
            // The fixed ornaments are set last, so menuButton replaces any LeftOrnament taken from
            // the list, while BottomOrnament keeps the list's first entry.
            RightOrnament = CancelButton2;
            LeftOrnament = menuButton;
        }
        ResetButtonCounts();
    }
}
