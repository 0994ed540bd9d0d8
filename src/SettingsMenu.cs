/// <summary>
/// A three-row settings panel in which each row offers a set of icon choices, and the chosen column
/// for each row is kept in the static SelectedIndices array. Initialize10 builds the icon table, a
/// single confirm button child with item id 6, and the panel geometry. Each Initialize tick runs
/// either the closing animation or scrolling, keyboard input when full features are allowed, and
/// then pointer hit-testing in UpdateSlots. Render2 and UpdateSlots walk the same grid layout, so
/// their row and column offsets must stay in step. Choosing the confirm button enables auto-skill,
/// starts closing and saves the session.
/// </summary>
public class SettingsMenu : MessageWindow { private int[][]     optionIcons;
    /// <summary>
    /// Vertical step between option rows, set to 28 in Initialize10; it is also the height of each
    /// pointer hit box.
    /// </summary>
    private int          lineHeight;
    public  SettingsMenu() {}
    public override void Initialize() {
        TickTooltip();
        // While closing, only the close animation runs, and input and slot hit-testing are
        // skipped.
        if (IsClosing) {
            AnimateClose();
            return;
        }
        AnimateScroll();
        if (GameClient.CanUseFullFeatures()) HandleInput();
        UpdateSlots();
    }
    public override void HandleInput() {
        if (GameClient.CheckDirectionKey(1)) {
            // The row index is clamped to 0..2 by hand to match the three option rows, so this
            // bound must change if optionIcons gains rows.
            if (selectedIndex > 0) selectedIndex--;
            GameClient.ClearKeyGroupAlt(1);
            return;
        }
        if (GameClient.CheckDirectionKey(3)) {
            if (selectedIndex < 2) selectedIndex++;
            GameClient.ClearKeyGroupAlt(3);
            return;
        }
        // Directions 0 and 2 move the column within the current row, and ChangeSelectionClamped
        // keeps it inside that row's bounds. Each branch returns, so only one direction is handled
        // per call.
        if (GameClient.CheckDirectionKey(0)) {
            ChangeSelectionClamped(-1);
            GameClient.ClearKeyGroupAlt(0);
            return;
        }
        if (GameClient.CheckDirectionKey(2)) {
            ChangeSelectionClamped(1);
            GameClient.ClearKeyGroupAlt(2);
            return;
        }
        if (GameClient.KeyDownBuffer[5]) {
            GameClient.ClearKeyDown(5);
            // The engage happens only when SelectedIndex is below the child count; with the single
            // confirm button built in Initialize10, that means index 0.
            if (Children != null &&
                SelectedIndex < Children.CountNullSafe())
                ((Unit)Children
                     .LookupAt(SelectedIndex))
                   .Engage();
        }
    }
    public override void Render2(CustomGuiRenderer canvas) {
        GameClient.ResetCanvasTransform(canvas);
        int rowY = panelTop;
        int left = panelLeft + 15;
        DrawFrame(canvas,
                    InputRouter.ViewportWidth - Value1 / 2, rowY,
                    Value1, panelHeight, MaxWidth,
                    FrameRenderer.DefaultFrame);
        canvas.SetClipRect(InputRouter.ViewportWidth -
                                Value1 / 2, 0, Value1,
                                InputRouter.ScaledHeight);
        canvas.EndFrame();
        canvas.PlaceholderPaint(InputRouter.ViewportWidth -
                                Value1 / 2, 0, Value1,
                                InputRouter.ScaledHeight);
        rowY += 12;
        canvas.SetColorFromInt(ColorPrimary);
        canvas
           .DrawPlainRect(panelLeft + 10, rowY, panelWidth - 20, 16, 4,
                        4);
        rowY += 3;
        FrameRenderer.DrawSurround(canvas,
                                Strings.SettingsTitle,
                                panelLeft + panelWidth / 2, rowY, 2, 6,
                                5);
        // At this point rowY equals panelTop + 15 + lineHeight, the same first-row baseline that
        // UpdateSlots computes.
        rowY += lineHeight;
        if (GameClient.CanUseFullFeatures()) {
            // The bar starts a quarter-line above the first row, and DrawRowIconBottom shifts it
            // down by selectedIndex * lineHeight.
            DrawRowIconBottom(canvas, left + 3, rowY - lineHeight / 4 - 1,
                        panelWidth - 36);
        }
        for (int row = 0; row < optionIcons.Length; row++) {
            int iconX = left + 70;
            TextTheme
               .Preset06.DrawTextBlock(canvas,
                                         Strings.OptionLabels[row],
                                         iconX - 14, rowY, 1);
            for (int col = 0; col < optionIcons[row].Length; col++) {
                if (col == SelectedIndices[row])
                    canvas.DrawSpriteScaled(FrameRenderer.CornerTopRightSprite, iconX,
                                            rowY + 6, 3);
                // The tile sheet is loaded lazily, so on the pass that loads it the cell's icon is
                // not drawn.
                if (TextFont == null) {
                    TextFont = new TileSheet(LoadedImage
                                                     .LoadImageFromText(
                                                      "/interface/automphp.png"),
                                                  20, 20);
                } else {
                    TextFont.DrawTop(optionIcons[row][col], iconX,
                                            rowY + 6, 0, 3, canvas);
                }
                // Columns are spaced by RowHeight (26 or 20), the same step used for hit-testing.
                iconX += RowHeight;
            }
            rowY += lineHeight;
        }
        DrawTooltip(canvas);
        if (Children != null) {
            for (int i = 0; i < Children.CountNullSafe(); i++) {
                Unit unit =
                    (Unit)Children.LookupAt(i);
                unit.Render(canvas, unit.X,
                              unit.Y);
            }
        }
        canvas.BeginFrame();
    }
    public override void OnItemChanged(int itemId, int index) {
        if (itemId == 6) {
            // Item 6 is the id given to the confirm button in Initialize10.
            Actor.AllowAutoSkill = true;
            IsClosing             = true;
            GameClient.Session
                       .Save();
        }
    }
    public void Initialize10() {
        // Each inner array lists the tile indices of one row's choices, and their lengths (4, 4,
        // 2) bound the values in SelectedIndices.
        optionIcons = new[]{new[]{5, 7, 8, 6}, new[]{5, 1, 2, 6},
                            new[]{5, 6}};
        TextRenderer = TextTheme.Preset16;
        ResetState();
        Children = new ObjectList();
        Unit closeButton = new Unit(Strings.ConfirmLabel, 6,
                                        this);
        Children.PushBack(closeButton);
        AttackButton = closeButton;
        panelWidth = InputRouter.ScaledWidth;
        // The width is clamped to 190..210. For example, a ScaledWidth of 320 gives 210 with
        // RowHeight 26, and a ScaledWidth of 200 gives 200 with RowHeight 20.
        if (panelWidth > 210) panelWidth = 210;
        if (panelWidth < 190) panelWidth = 190;
        MaxWidth = panelWidth;
        Value1 = 5;
        lineHeight = 28;
        RowHeight = 26;
        if (panelWidth < 210) RowHeight = 20;
        panelHeight = 160;
        panelLeft = InputRouter.ViewportWidth - panelWidth / 2;
        panelTop = InputRouter.ViewportHeight - panelHeight / 2 - 5;
        if (GameClient.IsTouchMode) Padding = 28;
        LayoutButtonRow(-2, false);
    }
    /// <summary>
    /// This array is static, so it is shared by every SettingsMenu and keeps its choices when the
    /// menu is reopened. It holds one column index per row.
    /// </summary>
    public static int [] SelectedIndices = new int[3];
    public override void UpdateSlots() {
        int rowY = panelTop;
        int left = panelLeft + 15;
        rowY += 15;
        rowY += lineHeight;
        for (int row = 0; row < optionIcons.Length; row++) {
            int iconX = left + 70;
            for (int col = 0; col < optionIcons[row].Length; col++) {
                // The hit box is centred on the icon's x, RowHeight wide and lineHeight tall
                // around rowY + 6.
                if (GameClient.IsMouseDownInArea(iconX - RowHeight / 2,
                                            rowY + 6 - lineHeight / 2,
                                            RowHeight, lineHeight)) {
                    SelectedIndices[row] = col;
                    // The press is cleared so the same click is not handled again, and returning
                    // skips base.UpdateSlots for this tick.
                    GameClient.IsPointerPressed = false;
                    ShowTooltip(
                        Strings
                           .OptionTooltips[row][col]);
                    return;
                }
                iconX += RowHeight;
            }
            rowY += lineHeight;
        }
        base.UpdateSlots();
    }
    public void DrawRowIconBottom(CustomGuiRenderer canvas, int x,
                            int         y, int width) {
        canvas.SetColorFromInt(ColorSecondary);
        // The bar is widened by Padding on both sides, and Padding is 28 in touch mode.
        x -= Padding;
        canvas.DrawRect(x,
                                y + selectedIndex * lineHeight,
                                width + Padding * 2, lineHeight);
    }
    public void ChangeSelectionClamped(int delta) {
        // Example: in the two-icon row, column 1 plus 1 gives 2, which is clamped back to 1.
        SelectedIndices[selectedIndex] += delta;
        if (SelectedIndices[selectedIndex] > optionIcons[selectedIndex].Length - 1)
            SelectedIndices[selectedIndex] = optionIcons[selectedIndex].Length - 1;
        if (SelectedIndices[selectedIndex] < 0) SelectedIndices[selectedIndex] = 0;
        ShowTooltip(
            Strings
               .OptionTooltips[selectedIndex][SelectedIndices[selectedIndex]]);
    }
}
