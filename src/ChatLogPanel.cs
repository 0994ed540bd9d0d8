/// <summary>
/// Keeps a scrolling chat log in which each incoming message becomes several rows in Messages: one
/// head row, any continuation rows from word wrapping, and a timestamp row, all tagged with the
/// message id in Flags. OnChatMessage maps a message type to a rank and slot, and OnChannelMessage
/// wraps the text and appends the rows. Rows whose Tier is above zero mark message heads. Keyboard,
/// click and blur handling keep ScrollOffset on such a head, and Render2 draws one bubble per head
/// across Tier rows. From the selected head, the sender can be captured into selectedSender and
/// offered through menu buttons whose ids match the cases of OnItemChanged. TrimOldMessages and
/// RemoveMessages shrink the list and recompute the scroll range.
/// </summary>
public class ChatLogPanel : ChatMessage {
    /// <summary>
    /// The four buttons are rebuilt in OnBoundsChanged with ids 0 to 3, matching the cases handled
    /// in OnItemChanged.
    /// </summary>
    private Unit menuButton;
    private Unit firstActionButton;
    private Unit secondActionButton;
    private Unit sendButton;
    /// <summary>
    /// Set only from a head row with Slot 1, built from the row's Stage, Tag (the sender name) and
    /// Flags (the message id).
    /// </summary>
    private ItemSlot selectedSender;
    /// <summary>
    /// The head row reached by keyboard navigation; ScrollToSelection adds its Tier to the scroll
    /// row.
    /// </summary>
    private TimedNotice selectedMessage;
    /// <summary>
    /// Recomputed on every Render2 call from the scroll level, so they are valid only for the
    /// current frame.
    /// </summary>
    private int firstVisibleRow;
    private int lastVisibleRow;
    public const sbyte Unset = -1;
    public const sbyte Flagged = 1;
    public const sbyte Muted = -2;
    public const sbyte Blocked = -3;
    public const sbyte Expired = -4;
    /// <summary>
    /// Action 0 opens a dialog offering the two action buttons for the selected sender, and actions
    /// 1 and 2 send a request naming that sender. Without a selected sender, actions 0 to 2 do
    /// nothing beyond clearing the overlay.
    /// </summary>
    public override void OnItemChanged(int action, int index) {
        switch (action) {
        default:
            return;
        case 0:
            if (selectedSender != null) {
                ObjectList options = new ObjectList();
                options.PushBack(firstActionButton);
                options.PushBack(secondActionButton);
                GameClient.ShowDialog(selectedSender.Target + Strings.MenuSuffix, options, true);
                return;
            }
            break;
        case 1:
            GameClient.ClearOverlayState();
            if (selectedSender != null) {
                // Priority holds the message id copied from the head row's Flags, so the request
                // identifies both the sender and the message.
                GameActionSender.GetInstance().SendTypedStringItemB(7, selectedSender.Target, (short)selectedSender.Priority, 0);
                return;
            }
            break;
        case 2:
            GameClient.ClearOverlayState();
            if (selectedSender != null) {
                GameActionSender.GetInstance().SendTypedStringItemB(16, selectedSender.Target, (short)selectedSender.Priority, 0);
                return;
            }
            break;
        case 3:
            SendPendingMessage();
            break;
        }
    }
    public override void OnBlur() {
        // With an empty list this gives -1, the loop does not run and ScrollOffset stays -1.
        ScrollOffset = Messages.CountNullSafe() - 1;
        // Walks back from the last row to the newest head row, so the timestamp and continuation
        // rows at the end are skipped.
        for (int i = ScrollOffset; i >= 0; i--) {
            if (((TimedNotice)Messages.LookupAt(i)).Tier > 0) {
                ScrollOffset = i;
                break;
            }
        }
        TrimOldMessages();
        ScrollToSelection();
        RefreshTimestamps();
    }
    /// <summary>
    /// Appends the wrapped lines and then a timestamp row; both get Flags = messageId so
    /// RemoveMessages can find the whole group. Empty text adds nothing.
    /// </summary>
    public override void OnChannelMessage(short messageId, string text, string sender, string title, sbyte rank, sbyte slot, short stage, long time) {
        if (text.Length <= 0) {
            return;
        }
        string fullText = string.Empty;
        // Rank 2 keeps the sender on the same line as the text; every other rank puts the sender
        // on a line of its own.
        fullText = rank == 2 ? sender + " " + text : sender + "\n" + text;
        string[] lines = TextTheme.Preset04.WrapTextArrayG(fullText, GameClient.ChatTabs.ContentWidth - 12);
        TimedNotice[] items = CreateItems(lines, 0);
        if (items != null) {
            TimedNotice stamp;
            for (int i = 0; i < items.Length; i++) {
                if (i == 0) {
                    if (rank != 2) {
                        items[0].Title = title;
                        if (rank == 1) {
                            items[0].Priority = 1;
                        } else if (rank == 0) {
                            items[0].Priority = 2;
                        }
                    }
                    // Tier counts the text rows plus the timestamp row, so the bubble covers the
                    // whole group. For example, 3 wrapped lines give Tier 4, and Render2 draws a
                    // bubble 4*LineScale - 2 pixels tall.
                    items[0].Tier = (sbyte)(items.Length + 1);
                    items[0].Rank = rank;
                    items[0].Slot = slot;
                    items[0].Tag = sender;
                    items[0].Stage = stage;
                    // When the head's Code equals the player's own title, it is replaced by the
                    // You label and drawn at level 4.
                    if (items[0].Code.CompareTo(GameScreen.Player.Title) == 0) {
                        items[0].Code = Strings.You;
                        items[0].Level = 4;
                    }
                }
                items[i].Flags = messageId;
                Messages.PushBack(items[i]);
            }
            // The timestamp row starts with empty text; FormatElapsedDuration fills it from
            // StartTime, and RefreshTimestamps redoes this later.
            stamp = new TimedNotice(string.Empty, 0);
            stamp.StartTime = time;
            stamp.FormatElapsedDuration();
            stamp.Flags = messageId;
            Messages.PushBack(stamp);
        }
        UpdateVisibleLines();
        if (VisibleLines > 0) {
            // Only runs when the content is taller than the panel, passing the number of new rows.
            UpdateScrollAnchor(lines.Length, 1);
        }
    }
    /// <summary>
    /// Walks from newest to oldest counting head rows. Once more than 30 have been counted, every
    /// older row is deleted, so the 31 newest complete messages stay. Null rows are deleted
    /// wherever they are found.
    /// </summary>
    public void TrimOldMessages() {
        int kept = 0;
        for (int i = Messages.CountNullSafe() - 1; i >= 0; i--) {
            TimedNotice message = (TimedNotice)Messages.LookupAt(i);
            if (message != null) {
                // The check comes before the increment, so the 31st head itself is kept and only
                // rows before it go.
                if (kept > 30) {
                    Messages.DeleteSlot(i);
                } else if (message.Tier > 0) {
                    kept++;
                }
            } else {
                Messages.DeleteSlot(i);
            }
        }
        // Also true when exactly 31 heads exist and nothing was deleted, so the scroll range and
        // position are refreshed anyway.
        if (kept > 30) {
            UpdateVisibleLines();
            if (VisibleLines > 0) {
                UpdateScrollAnchor(0, 0);
            }
            ScrollToSelection();
        }
    }
    public ChatLogPanel(string channel, sbyte kind) : base(channel, kind) {
    }
    private void ScrollToSelection() {
        int row = ScrollOffset;
        // Without a keyboard selection the view is anchored to ScrollOffset alone.
        if (selectedMessage != null) {
            row += selectedMessage.Tier;
        }
        // Places the selected row a quarter of the panel height below the top. For example, offset
        // 10, Tier 3, LineScale 20 and Height 200 give 13*20 - 200/4 = 210.
        int target = row * GameClient.LineScale - Height / 4;
        Scroller.SetCurrentLevel(target);
    }
    /// <summary>
    /// Each tick advances the scroller and the input, turns a click inside the log into a
    /// selection, and drives the bottom button.
    /// </summary>
    public override void UpdateSlots() {
        Scroller.TickPrimary();
        if (Input != null) {
            Input.RefreshLayoutBack();
        }
        if (GameClient.IsPointerClicked && Messages.CountNullSafe() > 0 && GameClient.IsMouseInArea(PosX, PosY, LineWidth, Height)) {
            GameClient.IsPointerClicked = false;
            // Converts the click into a list index using the scroll position. IsPointerClicked is
            // cleared first so no other handler acts on the same click.
            int row = (GameClient.MouseY - PosY + Scroller.CurrentLevel) / GameClient.LineScale;
            if (row >= 0 && row < Messages.CountNullSafe()) {
                ScrollOffset = row;
                SelectSenderAndOpenMenu();
            }
        }
        // While the bottom button has a target it takes all remaining updates. Otherwise a press
        // in the bottom-right corner engages it; that area is twice the button width, so it
        // reaches past the right edge of the viewport.
        if (BottomOrnament != null) {
            if (BottomOrnament.HasTarget()) {
                BottomOrnament.UpdateSlots();
                return;
            }
            if (GameClient.IsMouseDownInArea(InputRouter.ViewportWidth - GameClient.ButtonWidth, InputRouter.ScaledHeight - GameClient.ButtonHeight - 5, GameClient.ButtonWidth * 2, GameClient.ButtonHeight + 10)) {
                BottomOrnament.Engage();
            }
        }
    }
    /// <summary>
    /// Draws the input and its left badge first, then the log clipped to the area above the input,
    /// shifted up by the scroll level.
    /// </summary>
    public override void Render2(CustomGuiRenderer canvas) {
        if (Input != null) {
            Input.DrawTextPlain(canvas);
        }
        // The badge fills the 60-pixel strip left of the input field created in OnBoundsChanged.
        // It shows the chat key label when TimerE has run out, and otherwise its clock, with
        // different offsets for touch and non-touch layouts.
        FrameRenderer.DrawPortrait(canvas, PosX, PosY + Height - TextInputField.PlatformOffsetSmall(), 60 - Padding, TextInputField.PlatformOffsetSmall() + 1, 0, 1);
        if (GameClient.IsTouchMode) {
            canvas.DrawSpriteScaled(FrameRenderer.FillSprite26, PosX + 30 - Padding / 2, PosY + Height - TextInputField.PlatformOffsetSmall() + 2 + 7, 3);
            if (TextStyle.TimerE.RemainingSeconds <= 0) {
                TextTheme.Preset15.DrawTextBlock(canvas, Strings.ChatKey, PosX + 30 - Padding / 2, PosY + Height - TextInputField.PlatformOffsetSmall() + 17, 2);
            } else {
                TextStyle.TimerE.DrawClockText(canvas, TextTheme.Preset15, PosX + 18 - Padding / 2, PosY + Height - TextInputField.PlatformOffsetSmall() + 17, 0);
            }
        } else if (TextStyle.TimerE.RemainingSeconds <= 0) {
            canvas.DrawSpriteScaled(FrameRenderer.FillSprite26, PosX + 10 - Padding / 2, PosY + Height - TextInputField.PlatformOffsetSmall() + 2 + 10, 3);
            TextTheme.Preset15.DrawTextBlock(canvas, Strings.ChatKey, PosX + 37 - Padding / 2, PosY + Height - TextInputField.PlatformOffsetSmall() + 17 - 12, 2);
        } else {
            canvas.DrawSpriteScaled(FrameRenderer.FillSprite26, PosX + 16 - Padding / 2, PosY + Height - TextInputField.PlatformOffsetSmall() + 2 + 10, 3);
            TextStyle.TimerE.DrawClockText(canvas, TextTheme.Preset15, PosX + 39 - Padding / 2, PosY + Height - TextInputField.PlatformOffsetSmall() + 17 - 11, 0);
        }
        // Without an input field the clip grows by Padding instead of losing the input height.
        canvas.SetClipRect(PosX - Padding, PosY - 2, LineWidth + Padding * 2, Height - (Input == null ? -Padding : Input.Height) + 2);
        canvas.EndFrame();
        canvas.PlaceholderPaint(PosX - Padding, PosY - 2, LineWidth + Padding * 2, Height - (Input == null ? -Padding : Input.Height) + 2);
        canvas.AddOffsetToggle(0, -Scroller.CurrentLevel);
        // Starting four rows above the view lets a head just above the top still draw its bubble
        // down into view. For example, level 200 and LineScale 20 give row 6, and Frame 12 gives
        // rows 6 to 18.
        firstVisibleRow = Scroller.CurrentLevel / GameClient.LineScale - 4;
        if (firstVisibleRow < 0) {
            firstVisibleRow = 0;
        }
        lastVisibleRow = firstVisibleRow + Frame;
        for (int row = firstVisibleRow; row <= lastVisibleRow; row++) {
            if (row < Messages.CountNullSafe() && row >= 0) {
                TimedNotice message = (TimedNotice)Messages.LookupAt(row);
                if (message.Tier > 0) {
                    // The bubble is drawn only from the head row, is highlighted when that row is
                    // ScrollOffset, and spans Tier rows.
                    DrawBubble(canvas, message.Rank, message.Priority, Padding, GameClient.LineScale * message.Tier - 2, PosY + row * GameClient.LineScale, row == ScrollOffset);
                    if (message.Rank == 2) {
                        FrameRenderer.ToTile(message.Level).DrawTextBlock(canvas, message.Code, PosX + Padding + 2, PosY + row * GameClient.LineScale, 0);
                    } else {
                        FrameRenderer.DrawSurround(canvas, message.Code, PosX + Padding + 2, PosY + row * GameClient.LineScale + 1, 0, message.Level, 7);
                    }
                    // A head with Slot 0 or more, drawn while the clan state is active, gets a
                    // Menu badge on the last row of its bubble.
                    if (message.Slot > -1 && ClanProfile.IsActiveState()) {
                        FrameRenderer.DrawPortrait(canvas, PosX + Padding + 2, PosY + row * GameClient.LineScale + (message.Tier - 1) * GameClient.LineScale - 2, 30, GameClient.LineScale - 5, 3, 1);
                        TextTheme.Preset15.DrawTextBlock(canvas, Strings.Menu, PosX + Padding + 2 + 15, PosY + row * GameClient.LineScale + (message.Tier - 1) * GameClient.LineScale - 2, 2);
                    }
                } else if (message.StartTime > -1L) {
                    TextTheme.Preset16.DrawTextBlock(canvas, message.Text, PosX - Padding + LineWidth, PosY + row * GameClient.LineScale - 2, 1);
                } else {
                    FrameRenderer.ToTile(message.Level).DrawTextBlock(canvas, message.Code, PosX + Padding + 2, PosY + row * GameClient.LineScale, 0);
                }
                // Any row with a non-empty Title also gets it drawn at the right edge.
                if (message.Title.Length > 0) {
                    TextTheme.Preset15.DrawTextBlock(canvas, message.Title, PosX + LineWidth - Padding, PosY + row * GameClient.LineScale + 1, 1);
                }
            }
        }
        CustomGuiRenderer.Release(canvas);
        canvas.BeginFrame();
        base.Render2(canvas);
    }
    /// <summary>
    /// Every 500 frames, timestamps are refreshed. Trimming happens only when the view sits at the
    /// bottom, so deleting old rows does not move content the reader is looking at.
    /// </summary>
    public override void Initialize() {
        Scroller.TickPrimary();
        if (Input != null) {
            Input.Initialize();
        }
        if (GameClient.FrameCounter % 500 == 0) {
            RefreshTimestamps();
            if (Scroller.CurrentLevel == Scroller.MaxLevel) {
                TrimOldMessages();
            }
        }
    }
    /// <summary>
    /// Stores the geometry and recreates the input field and all four buttons, so it must run
    /// before the panel is drawn or handles input.
    /// </summary>
    public override void OnBoundsChanged(int x, int y, int width, int height, int padding, int visibleRows) {
        this.PosX = x;
        this.PosY = y;
        this.LineWidth = width;
        this.Height = height;
        this.Padding = padding;
        Frame = visibleRows;
        Input = new TextInputField(x + 60, y + height - TextInputField.PlatformOffsetSmall(), width - 60);
        Input.SetEmptyText(Strings.TypeMessageHint);
        Input.SetFocus(true);
        UpdateScrollAnchor(0, 0);
        menuButton = new Unit(Strings.Menu, 0, this);
        firstActionButton = new Unit(Strings.FirstAction, 1, this);
        secondActionButton = new Unit(Strings.SecondAction, 2, this);
        sendButton = new Unit(Strings.Send, 3, this);
        // Only with either feature flag set does the Send button become the bottom button handled
        // in UpdateSlots.
        if (FeatureFlags.useFeatureA || FeatureFlags.useFeatureB) {
            BottomOrnament = sendButton;
        }
    }
    /// <summary>
    /// A message's rows are pushed together, so deletion stops at the first non-matching row after
    /// a match. The index is stepped back after each delete because the next row shifts into the
    /// freed slot.
    /// </summary>
    public void RemoveMessages(short messageId) {
        bool found = false;
        int available;
        for (int i = 0; i < Messages.CountNullSafe(); i++) {
            if (((TimedNotice)Messages.LookupAt(i)).Flags == messageId) {
                Messages.DeleteSlot(i);
                i--;
                found = true;
            } else if (found) {
                break;
            }
        }
        available = Height;
        if (Input != null) {
            available -= Input.Height;
        }
        // This is the scroll range: content height minus the space above the input. For example,
        // 40 rows at LineScale 20 with Height 600 and input 40 give 800 - 560 = 240. MaxLevel is
        // left alone when the result is zero or less.
        VisibleLines = Messages.CountNullSafe() * GameClient.LineScale - available;
        if (VisibleLines > 0 && VisibleLines != Scroller.MaxLevel) {
            Scroller.MaxLevel = VisibleLines;
        }
    }
    /// <summary>
    /// Snaps ScrollOffset back to the head of the clicked message. It opens the menu only when that
    /// head has Slot 1, the clan state is active and TradeLimit is 0, 1 or 2; otherwise it stops at
    /// that first head.
    /// </summary>
    private void SelectSenderAndOpenMenu() {
        if (ScrollOffset < 0 || ScrollOffset >= Messages.CountNullSafe()) {
            return;
        }
        for (int i = ScrollOffset; i >= 0; i--) {
            TimedNotice message = (TimedNotice)Messages.LookupAt(i);
            if (message.Tier > 0) {
                ScrollOffset = i;
                if (message.Slot < 0 || message.Slot != 1 || !ClanProfile.IsActiveState() || Actor.TradeLimit != 0 && Actor.TradeLimit != 1 && Actor.TradeLimit != 2) {
                    break;
                }
                selectedSender = new ItemSlot(message.Stage);
                selectedSender.Target = message.Tag;
                selectedSender.Priority = message.Flags;
                menuButton.Engage();
                return;
            }
        }
    }
    /// <summary>
    /// Unlike the click path, a head with Slot 0 or more other than 1 does not stop the walk, so
    /// older heads are checked too. A match only sets the left button to Menu and does not open it.
    /// </summary>
    private void SelectSender() {
        if (ScrollOffset < 0 || ScrollOffset >= Messages.CountNullSafe()) {
            return;
        }
        for (int i = ScrollOffset; i >= 0; i--) {
            TimedNotice message = (TimedNotice)Messages.LookupAt(i);
            if (message.Tier > 0) {
                if (message.Slot < 0) {
                    break;
                }
                if (message.Slot == 1) {
                    selectedSender = new ItemSlot(message.Stage);
                    selectedSender.Target = message.Tag;
                    selectedSender.Priority = message.Flags;
                    LeftOrnament = menuButton;
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Only rows with a positive StartTime are reformatted, which the timestamp rows added by
    /// OnChannelMessage carry.
    /// </summary>
    public void RefreshTimestamps() {
        for (int i = 0; i < Messages.CountNullSafe(); i++) {
            TimedNotice message = (TimedNotice)Messages.LookupAt(i);
            if (message.StartTime > 0L) {
                message.FormatElapsedDuration();
            }
        }
    }
    /// <summary>
    /// The label comes from the sender's list entry and stays empty when the sender is not found.
    /// Types other than the five handled below are ignored.
    /// </summary>
    public void OnChatMessage(short messageId, short stage, string sender, string text, sbyte type, long time) {
        ItemSlot entry = ListMenu.FindEntryByNameFirst(sender);
        string label = string.Empty;
        if (entry != null) {
            label = entry.GetKindLabel(entry.Mode);
        }
        if (type == -1) {
            // A sender whose stage equals the player's Kind gets rank 1, which OnChannelMessage
            // turns into Priority 1; others get rank 0 and Priority 2.
            if (stage == GameScreen.Player.Kind) {
                OnChannelMessage(messageId, text, sender, label, 1, -1, stage, time);
                return;
            }
            OnChannelMessage(messageId, text, sender, label, 0, -1, stage, time);
            return;
        }
        if (type == 1) {
            // Only this type gives Slot 1, the one value that makes the sender selectable in
            // SelectSender and SelectSenderAndOpenMenu.
            OnChannelMessage(messageId, text, sender, string.Empty, 3, 1, stage, time);
            return;
        }
        if (type == -2) {
            OnChannelMessage(messageId, text, sender, string.Empty, 2, -1, stage, time);
            return;
        }
        if (type == -3) {
            // The system name is shown as the sender, and the real sender moves into the title
            // drawn at the right edge.
            OnChannelMessage(messageId, text, Strings.SystemName, sender, 3, -1, stage, time);
            return;
        }
        if (type == -4) {
            OnChannelMessage(messageId, text, sender, label, 5, -1, stage, time);
        }
    }
    /// <summary>
    /// Key slots 2 and 8 move one row back or forward, and the result is then snapped to a head
    /// row.
    /// </summary>
    public override void HandleInput() {
        int target = ScrollOffset;
        if (GameClient.KeyDownBuffer[2]) {
            GameClient.ClearKeyPressed(2);
            if (target > 0) {
                target--;
            }
        } else if (GameClient.KeyDownBuffer[8]) {
            GameClient.ClearKeyPressed(8);
            if (target < Messages.CountNullSafe() - 1) {
                target++;
            }
        }
        if (target != ScrollOffset) {
            TimedNotice message = null;
            // Moving back searches toward older rows and moving forward searches toward newer
            // rows. For example, from a head at row 10 with Tier 4, moving forward tries row 11
            // and lands on the next head at row 14; moving back from 14 tries row 13 and lands on
            // row 10.
            if (target < ScrollOffset) {
                for (int i = target; i >= 0; i--) {
                    message = (TimedNotice)Messages.LookupAt(i);
                    if (message.Tier > 0) {
                        ScrollOffset = i;
                        break;
                    }
                }
            } else {
                for (int i = target; i < Messages.CountNullSafe(); i++) {
                    message = (TimedNotice)Messages.LookupAt(i);
                    if (message.Tier > 0) {
                        ScrollOffset = i;
                        break;
                    }
                }
            }
            // The left button is cleared on each move, and SelectSender sets it again only if a
            // selectable sender is found.
            selectedMessage = message;
            LeftOrnament = null;
            if (ClanProfile.IsActiveState()) {
                SelectSender();
            }
            ScrollToSelection();
        }
        base.HandleInput();
    }
}
