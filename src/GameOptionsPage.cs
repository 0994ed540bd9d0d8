/// <summary>
/// A scrolling list page that shows the rows of the given ItemSlot's payload, with a count and hint
/// header and a close button. The constructor sizes the panel from BoardScreen, sets the row pitch
/// (Padding) and inset (Spacing), wraps each row's text and builds the scroll tracker. HandleInput
/// moves focus among the child buttons and the selected row, and retargets the scroll. UpdateSlots
/// advances the scroll each tick. Render2 draws the header, then the clipped rows shifted by the
/// scroll offset, then the scrollbar and buttons. OnItemChanged reacts to button actions.
/// </summary>
public class GameOptionsPage : FlowLayout {
    public static GameOptionsPage Instance;
    private LevelTracker Cursor;
    private ItemSlot Slot;
    private Unit BackButton;
    private int FocusIndex;
    private int SelectedIndex;
    private int ContentHeight;
    private int Spacing;
    public override void Render2(CustomGuiRenderer canvas) {
        // Any next state is drawn first, so this page paints over it.
        if (nextState != null) {
            nextState.Render2(canvas);
        }
        GameClient.ResetCanvasTransform(canvas);
        DrawHeader(canvas, OriginX + 10, OriginY + 38);
        ClipList(canvas);
        DrawItems(canvas, OriginX + 10, OriginY + 73);
        // Release and BeginFrame end the clipped, offset list drawing, so the scrollbar and
        // buttons are drawn without the list clip or the scroll shift.
        GameClient.ResetCanvasTransform(canvas);
        CustomGuiRenderer.Release(canvas);
        canvas.BeginFrame();
        GameClient.ResetCanvasTransform(canvas);
        // The scrollbar appears only when the rows are taller than the viewport.
        if (Cursor.MaxLevel > 0) {
            ScrollBar.DrawFrameS(canvas);
        }
        if (Children != null) {
            for (int a = 0; a < Children.CountNullSafe(); a++) {
                Unit b = (Unit)Children.LookupAt(a);
                b.Render(canvas, b.X, b.Y);
            }
        }
    }
    private void ClipList(CustomGuiRenderer canvas) {
        GameClient.ResetCanvasTransform(canvas);
        // This rectangle matches the one given to Cursor, so the visible rows and the scroll
        // region line up.
        canvas.SetClipRect(OriginX + 10, OriginY + 68, AreaWidth - 20 - Spacing, ContentHeight);
        canvas.EndFrame();
        canvas.PlaceholderPaint(OriginX + 10, OriginY + 68, AreaWidth - 20 - Spacing, ContentHeight);
        // Shifting everything drawn after this up by the target level is what scrolls the rows.
        canvas.AddOffsetToggle(0, -Cursor.TargetLevel);
    }
    private void DrawItems(CustomGuiRenderer canvas, int x, int y) {
        if (Slot != null) {
            for (int a = 0; a < Slot.Payload.ItemCount; a++) {
                ((LinePanel)Slot.Payload.Items.LookupAt(a)).DrawInsetLines(canvas, x + Spacing, y);
                // Each row sits Padding (29) pixels below the one before, and the scroll math
                // depends on that pitch.
                y += Padding;
            }
        }
    }
    public override void UpdateSlots() {
        base.UpdateSlots();
        // The scroll position advances once per update, before the children handle input.
        Cursor.TickPrimary();
        if (Children != null) {
            for (int a = 0; a < Children.CountNullSafe(); a++) {
                ((Unit)Children.LookupAt(a)).HandleInput();
            }
        }
    }
    public override void OnItemChanged(int action, int index) {
        // An action of -1 (the close button's action) returns the board to idle. An action of 0
        // sends Slot.MessageId. Any other action is ignored.
        if (action != -1) {
            if (action != 0) {
                return;
            }
        } else {
            BoardScreen.Instance.EnterIdleFromState(GameClient.CurrentScreen);
            return;
        }
        GameActionSender.GetInstance().SendTwoSbyteG(1, (sbyte)Slot.MessageId);
    }
    private void DrawHeader(CustomGuiRenderer canvas, int x, int y) {
        DrawFrame(canvas, OriginX, OriginY, AreaWidth, AreaHeight, AreaWidth, FrameRenderer.DefaultFrame);
        canvas.SetColorFromInt(ColorPrimary);
        canvas.DrawPlainRect(OriginX + 10, OriginY + 16, AreaWidth - 20, 16, 4, 4);
        FrameRenderer.DrawSurround(canvas, Strings.PageTitle, OriginX + AreaWidth / 2, OriginY + 18, 2, 6, 5);
        TextTheme.Preset16.DrawTextBlock(canvas, Strings.CountLabel + " " + GameScreen3.FormatNumber(Slot.Payload.Total) + " ", x, y, 0);
        TextTheme.Preset16.DrawTextBlock(canvas, Strings.HintText, x, y + 14, 0);
        FrameRenderer.DrawPortrait(canvas, x, y + 30, AreaWidth - 20 - Spacing, ContentHeight, 0, 4);
    }
    private ObjectList Children = new ObjectList();
    private AnimatedSprite ScrollBar = new AnimatedSprite();
    public GameOptionsPage(sbyte layoutKind, ItemSlot slot) : base(layoutKind) {
        this.Slot = slot;
        // Wide boards leave a 10-pixel margin on each side, while boards 180 pixels wide or less
        // are used at full width.
        if (BoardScreen.Instance.AreaWidth > 180) {
            AreaWidth = BoardScreen.Instance.AreaWidth - 20;
        } else {
            AreaWidth = BoardScreen.Instance.AreaWidth;
        }
        AreaHeight = BoardScreen.Instance.AreaHeight;
        OriginX = InputRouter.ViewportWidth - AreaWidth / 2;
        OriginY = InputRouter.ViewportHeight - AreaHeight / 2;
        FocusIndex = 0;
        SelectedIndex = 0;
        Padding = 29;
        Spacing = 5;
        // The 80 pixels hold the header and frame, and the rest, less one button height, is left
        // for the rows.
        ContentHeight = AreaHeight - 80 - Unit.DefaultHeight;
        BackButton = new Unit(Strings.Close, -1, this);
        Children.DropAll();
        Children.PushBack(BackButton);
        ArrangeItemsMirrored(0, Children);
        // Scroll range is all rows minus the viewport plus a Spacing margin at top and bottom. For
        // example, 10 rows and a 200-pixel viewport give 290 - 200 + 10 = 100. With few rows this
        // is negative.
        int maxScroll = slot.Payload.ItemCount * Padding - ContentHeight + Spacing * 2;
        Cursor = new LevelTracker(OriginX + 10, OriginY + 68, AreaWidth - 20 - Spacing, ContentHeight, 0, 0, maxScroll, true);
        ScrollBar.SetPlacement(OriginX + AreaWidth - 10, OriginY + 69, ContentHeight, 8809550);
        for (int b = 0; b < slot.Payload.Items.CountNullSafe(); b++) {
            LinePanel f = (LinePanel)slot.Payload.Items.LookupAt(b);
            // Text is wrapped 70 pixels narrower than the panel, leaving room for the inset and
            // the scrollbar.
            f.Lines2 = TextTheme.Preset15.WrapTextArrayG(f.Stars.ToString() + " " + f.ItemName, AreaWidth - 70);
        }
    }
    public override void HandleInput() {
        bool selectionMoved;
        if (Children != null) {
            int count = Children.CountNullSafe();
            if (GameClient.CanUseFullFeatures() && count > 0) {
                int previous = FocusIndex;
                // Directions 0 and 2 move focus among the buttons, while 1 and 3 below move the
                // selected row.
                if (GameClient.CheckDirectionKey(0)) {
                    FocusIndex--;
                    GameClient.ClearKeyGroupAlt(0);
                } else if (GameClient.CheckDirectionKey(2)) {
                    FocusIndex++;
                    GameClient.ClearKeyGroupAlt(2);
                }
                FocusIndex = FrameRenderer.ClampOrWrap2(FocusIndex, count - 1, false);
                // Hover flags are rewritten only when focus actually changes, so exactly the
                // focused button is marked.
                if (previous != FocusIndex && GameClient.CanUseFullFeatures()) {
                    for (int f = 0; f < count; f++) {
                        Unit g = (Unit)Children.LookupAt(f);
                        if (f == FocusIndex) {
                            g.IsHovered = true;
                        } else {
                            g.IsHovered = false;
                        }
                    }
                }
            }
        }
        selectionMoved = false;
        if (GameClient.CheckDirectionKey(1)) {
            SelectedIndex--;
            GameClient.ClearKeyGroupAlt(1);
            selectionMoved = true;
        } else if (GameClient.CheckDirectionKey(3)) {
            SelectedIndex++;
            GameClient.ClearKeyGroupAlt(3);
            selectionMoved = true;
        }
        if (selectionMoved) {
            SelectedIndex = FrameRenderer.ClampOrWrap2(SelectedIndex, Slot.Payload.ItemCount - 1, false);
            // The scroll target places the selected row near mid-viewport. For example, row 4 with
            // ContentHeight 200 gives 5 * 29 - 100 = 45, which is then bounded by the tracker.
            Cursor.SetLevelCeilingClamp((SelectedIndex + 1) * Padding - ContentHeight / 2);
        }
        // Key 5 engages the focused button, which can lead to OnItemChanged.
        if (GameClient.KeyDownBuffer[5]) {
            GameClient.ClearKeyDown(5);
            if (Children != null && FocusIndex < Children.CountNullSafe()) {
                ((Unit)Children.LookupAt(FocusIndex)).Engage();
            }
        }
        HandleMenuInput2();
    }
    public override void Initialize() {
        if (nextState != null) {
            nextState.Initialize();
        }
        base.Initialize();
        // The scroll snaps quickly to its target, and the scrollbar thumb is set from the target
        // and the maximum level.
        Cursor.GlideTowardTargetFast();
        ScrollBar.ApplyScaledOffsetJ(Cursor.TargetLevel, Cursor.MaxLevel);
    }
}
