/// <summary>
/// Draws a centred panel with an item's icon and wrapped "count name" text above a list of child
/// Units, which the constructor fills with a single Back button. Render2 draws any nextState first,
/// then the panel, then each child at its own position. HandleInput moves focus with direction keys
/// 0 and 2, rewrites hover flags when focus changes, and engages the focused child on key 5.
/// Initialize and UpdateSlots forward to nextState and the children.
/// </summary>
public class MenuScreen : FlowLayout {
    public static MenuScreen Instance;
    private ItemSlot item;
    private Unit BackButton;
    private int FocusIndex;
    public override void OnItemChanged(int itemId, int index) {
        // -1 is the id the constructor gives BackButton.
        if (itemId == -1) {
            AuctionScreen2.Instance.EnterIdleFromState(GameClient.MainGameScreen);
        }
    }
    public override void Render2(CustomGuiRenderer canvas) {
        // nextState is drawn first so this panel is painted over it.
        if (nextState != null) {
            nextState.Render2(canvas);
        }
        DrawPanel(canvas);
        // Reset after DrawPanel so children draw at their own X and Y without a leftover
        // transform.
        GameClient.ResetCanvasTransform(canvas);
        if (Children != null) {
            for (int i = 0; i < Children.CountNullSafe(); i++) {
                Unit unit = (Unit)Children.LookupAt(i);
                unit.Render2(canvas, unit.X, unit.Y);
            }
        }
    }
    public override void HandleInput() {
        if (Children != null) {
            int count = Children.CountNullSafe();
            if (GameClient.CanUseFullFeatures() && count > 0) {
                // Kept so hover flags are rewritten only when focus actually moves.
                int previous = FocusIndex;
                if (GameClient.CheckDirectionKey(0)) {
                    FocusIndex--;
                    GameClient.ClearKeyGroupAlt(0);
                } else if (GameClient.CheckDirectionKey(2)) {
                    FocusIndex++;
                    GameClient.ClearKeyGroupAlt(2);
                }
                // The upper bound is the last child index; with only the Back button it is 0.
                FocusIndex = FrameRenderer.ClampOrWrap2(FocusIndex, count - 1, false);
                if (previous != FocusIndex && GameClient.CanUseFullFeatures()) {
                    for (int i = 0; i < count; i++) {
                        Unit unit = (Unit)Children.LookupAt(i);
                        if (i == FocusIndex) {
                            unit.IsHovered = true;
                        } else {
                            unit.IsHovered = false;
                        }
                    }
                }
            }
        }
        if (GameClient.KeyDownBuffer[5]) {
            GameClient.ClearKeyDown(5);
            // Checked again because the focus index is only adjusted inside the block above.
            if (Children != null && FocusIndex < Children.CountNullSafe()) {
                ((Unit)Children.LookupAt(FocusIndex)).Engage();
            }
        }
        HandleMenuInput2();
    }
    public override void Initialize() {
        base.Initialize();
        if (nextState != null) {
            nextState.Initialize();
        }
    }
    public override void UpdateSlots() {
        base.UpdateSlots();
        if (Children != null) {
            for (int i = 0; i < Children.CountNullSafe(); i++) {
                ((Unit)Children.LookupAt(i)).UpdateSlots();
            }
        }
    }
    private ObjectList Children = new ObjectList();
    public MenuScreen(sbyte layoutKind, ItemSlot item) : base(layoutKind) {
        this.item = item;
        AreaWidth = 160;
        AreaHeight = 120;
        // Half the width is subtracted from the full viewport width, e.g. a viewport width of 240
        // gives 240 - 80 = 160.
        OriginX = InputRouter.ViewportWidth - AreaWidth / 2;
        OriginY = InputRouter.ViewportHeight - AreaHeight / 2;
        FocusIndex = 0;
        BackButton = new Unit(Strings.Back, -1, this);
        Children.PushBack(BackButton);
        // Runs after BackButton is pushed so the arrangement includes it.
        ArrangeItemsMirrored(0, Children);
        // Wrap width is 160 - 20 - 32 - 15 = 93 pixels.
        item.Sound.Lines2 = TextTheme.Preset15.WrapTextArrayG(item.Sound.Count.ToString() + " " + item.Sound.ItemName, AreaWidth - 20 - 32 - 15);
    }
    private void DrawPanel(CustomGuiRenderer canvas) {
        GameClient.ResetCanvasTransform(canvas);
        DrawFrame(canvas, OriginX, OriginY, AreaWidth, AreaHeight, AreaWidth, FrameRenderer.DefaultFrame);
        canvas.SetColorFromInt(ColorPrimary);
        // A 16-pixel strip starting 16 pixels down; the Body label is drawn 2 pixels lower, at 18.
        canvas.DrawPlainRect(OriginX + 10, OriginY + 16, AreaWidth - 20, 16, 4, 4);
        FrameRenderer.DrawSurround(canvas, Strings.Body, OriginX + AreaWidth / 2, OriginY + 18, 2, 6, 5);
        FrameRenderer.DrawPortrait(canvas, OriginX + 10, OriginY + 40, AreaWidth - 20, 32, 0, 4);
        if (item != null) {
            GameClient.ResetCanvasTransform(canvas);
            item.Sound.DrawIcon(canvas, OriginX + 10, OriginY + 40);
        }
    }
}
