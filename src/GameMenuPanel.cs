/// <summary>
/// A settings panel with two percentage values and a two-way mode choice, all kept in static fields
/// so every instance reads and writes the same settings. Initialize runs each update: it ticks the
/// tooltip, then either animates closing or scrolls. When full features are available it also
/// handles keyboard input, and it always handles mouse hits in UpdateSlots. Keyboard up and down
/// move selectedIndex over rows 0 to 2, and left and right send -1 or +1 to AdjustSetting.
/// LayoutSettingRows sets the row height, panel bounds and child list that input and Render2 rely
/// on.
/// </summary>
public class GameMenuPanel : MessageWindow {
    /// <summary>
    /// Each step is ten points, clamped to 0..90; for example, 30 with -1 gives 20, and 90 with +1
    /// gives 100, clamped to 90.
    /// </summary>
    public void AdjustSetting(int RemainingTime) {
        if (selectedIndex == 0) {
            ZeroPageValue += RemainingTime * 10;
            if (ZeroPageValue > 90) {
                ZeroPageValue = 90;
            }
            if (ZeroPageValue < 0) {
                ZeroPageValue = 0;
            }
            ShowTooltip(Strings.AutoPotionTexts[0] + ZeroPageValue.ToString() + "%");
            return;
        }
        if (selectedIndex == 1) {
            OnePageValue += RemainingTime * 10;
            if (OnePageValue > 90) {
                OnePageValue = 90;
            }
            if (OnePageValue < 0) {
                OnePageValue = 0;
            }
            ShowTooltip(Strings.AutoPotionTexts[1] + OnePageValue.ToString() + "%");
            return;
        }
        // The mode row ignores the sign of the step and always flips SubPageIndex between 0 and 1,
        // picking tooltip text 2 or 3.
        if (selectedIndex == 2) {
            SubPageIndex++;
            if (SubPageIndex > 1) {
                SubPageIndex = 0;
            }
            ShowTooltip(Strings.AutoPotionTexts[2 + SubPageIndex]);
        }
    }
    public static int OnePageValue = 30;
    public static int ZeroPageValue = 30;
    public static int SubPageIndex = 0;
    public override void HandleInput() {
        // Direction codes 1 and 3 move the selection within 0..2, and codes 0 and 2 adjust the
        // selected row; each branch clears the key it handled.
        if (GameClient.CheckDirectionKey(1)) {
            if (selectedIndex > 0) {
                selectedIndex--;
            }
            GameClient.ClearKeyGroupAlt(1);
        } else if (GameClient.CheckDirectionKey(3)) {
            if (selectedIndex < 2) {
                selectedIndex++;
            }
            GameClient.ClearKeyGroupAlt(3);
        } else if (GameClient.CheckDirectionKey(0)) {
            AdjustSetting(-1);
            GameClient.ClearKeyGroupAlt(0);
        } else if (GameClient.CheckDirectionKey(2)) {
            AdjustSetting(1);
            GameClient.ClearKeyGroupAlt(2);
        } else if (GameClient.KeyDownBuffer[5]) {
            GameClient.ClearKeyDown(5);
            if (Children != null && SelectedIndex < Children.CountNullSafe()) {
                ((Unit)Children.LookupAt(SelectedIndex)).Engage();
            }
        }
        // Runs after whichever branch above was taken, or after none.
        HandleMenuInput2();
    }
    public void DrawBackground(CustomGuiRenderer canvas, int x, int y, int width) {
        canvas.SetColorFromInt(ColorSecondary);
        // The highlight is shifted left by half a row, and its top moves down one RowHeight per
        // selected row.
        x -= RowHeight / 2;
        canvas.DrawRect(x + Padding / 2, y + selectedIndex * RowHeight, width - Padding / 2, RowHeight);
    }
    public override void OnItemChanged(int actionId, int index) {
        // Action 4 closes the panel: it re-enables auto pathing, clears both player bonuses and
        // saves the session.
        if (actionId == 4) {
            Actor.AllowAutoPath = true;
            IsClosing = true;
            GameScreen.Player.FirstBonus = null;
            GameScreen.Player.SecondBonus = null;
            GameClient.Session.Save();
        }
    }
    public override void Render2(CustomGuiRenderer canvas) {
        GameClient.ResetCanvasTransform(canvas);
        int y = panelTop;
        int x = panelLeft + 30;
        DrawFrame(canvas, InputRouter.ViewportWidth - Value1 / 2, y, Value1, panelHeight, MaxWidth, FrameRenderer.DefaultFrame);
        canvas.SetClipRect(InputRouter.ViewportWidth - Value1 / 2, 0, Value1, InputRouter.ScaledHeight);
        // EndFrame here is matched by BeginFrame at the end of Render2.
        canvas.EndFrame();
        canvas.PlaceholderPaint(InputRouter.ViewportWidth - Value1 / 2, 0, Value1, InputRouter.ScaledHeight);
        y += 12;
        canvas.SetColorFromInt(ColorPrimary);
        canvas.DrawPlainRect(panelLeft + 10, y, panelWidth - 20, 16, 4, 4);
        y += 3;
        FrameRenderer.DrawSurround(canvas, Strings.AutoPotionTitle, panelLeft + panelWidth / 2, y, 2, 6, 5);
        y += RowHeight;
        if (GameClient.CanUseFullFeatures()) {
            DrawBackground(canvas, x, y - RowHeight / 4 - 1, 100 + RowHeight);
        }
        canvas.DrawHolderScaled(GameScreen3.BorderSprite, 0, 0, 10, 10, 0, x + 4, y + 6, 3);
        GameScreen3.DrawItemSlot(canvas, 1, ZeroPageValue * 10, 100, x + 10, y, 0, 12, 90, 1, false, 0, false, 0, 1L);
        y += RowHeight;
        canvas.DrawHolderScaled(GameScreen3.BorderSprite, 0, 10, 10, 10, 0, x + 4, y + 6, 3);
        GameScreen3.DrawItemSlot(canvas, 2, OnePageValue * 10, 100, x + 10, y, 0, 12, 90, 1, false, 0, false, 0, 1L);
        y += RowHeight;
        TextTheme.Preset06.DrawTextBlock(canvas, Strings.AutoPotionModeLabel, x, y, 0);
        // The marker x is 55 for mode 0 and 85 for mode 1, lining up with the two icons drawn
        // below.
        canvas.DrawSpriteScaled(FrameRenderer.CornerTopRightSprite, x + 55 + 30 * SubPageIndex, y + 6, 3);
        // The icon sheet loads on the first render that finds it null, so the icons first appear
        // on the next render.
        if (MessageWindow.TextFont == null) {
            MessageWindow.TextFont = new TileSheet(LoadedImage.LoadImageFromText("/interface/automphp.png"), 20, 20);
        } else {
            MessageWindow.TextFont.DrawTop(0, x + 55, y + 6, 0, 3, canvas);
            MessageWindow.TextFont.DrawTop(1, x + 85, y + 6, 0, 3, canvas);
        }
        DrawTooltip(canvas);
        if (Children != null) {
            for (int i = 0; i < Children.CountNullSafe(); i++) {
                Unit unit = (Unit)Children.LookupAt(i);
                unit.Render2(canvas, unit.X, unit.Y);
            }
        }
        canvas.BeginFrame();
    }
    /// <summary>
    /// When IsClosing is set, only the tooltip tick and close animation run, so input is skipped.
    /// </summary>
    public override void Initialize() {
        TickTooltip();
        if (IsClosing) {
            AnimateClose();
            return;
        }
        AnimateScroll();
        if (GameClient.CanUseFullFeatures()) {
            HandleInput();
        }
        UpdateSlots();
    }
    public override void UpdateSlots() {
        int y = panelTop;
        int x = panelLeft + 30;
        // With RowHeight 30, the first row's hit area starts at panelTop + 15 + 30 - 7 = panelTop
        // + 38.
        y += 15 + RowHeight - RowHeight / 4;
        if (GameClient.IsMouseInRect(x + 10, y, 90, RowHeight)) {
            if (GameClient.IsPointerPressed || GameClient.IsPointerHeld) {
                // Maps the pointer to tens: an offset of 40 px gives (40 + 5) / 9 = 5, which
                // becomes 50 before ClampOrWrap2 with limit 90.
                ZeroPageValue = FrameRenderer.ClampOrWrap2((GameClient.MouseX - (x + 10) + 5) / 9 * 10, 90, false);
                ShowTooltip(Strings.AutoPotionTexts[0] + ZeroPageValue.ToString() + "%");
            }
        } else if (GameClient.IsMouseInRect(x + 10, y + RowHeight, 90, RowHeight)) {
            if (GameClient.IsPointerPressed || GameClient.IsPointerHeld) {
                OnePageValue = FrameRenderer.ClampOrWrap2((GameClient.MouseX - (x + 10) + 5) / 9 * 10, 90, false);
                ShowTooltip(Strings.AutoPotionTexts[1] + OnePageValue.ToString() + "%");
            }
        } else if (GameClient.IsMouseInArea(x + 55 - 15, y + RowHeight * 2, 60, RowHeight) && GameClient.IsPointerClicked) {
            if (GameClient.MouseX < x + 55 + 15) {
                SubPageIndex = 0;
            } else {
                SubPageIndex = 1;
            }
            GameClient.IsPointerClicked = false;
            ShowTooltip(Strings.AutoPotionTexts[2 + SubPageIndex]);
        }
        base.UpdateSlots();
    }
    public GameMenuPanel() {
    }
    /// <summary>
    /// Lays out the three setting rows with a close button under them.
    /// </summary>
    public void LayoutSettingRows() {
        RowHeight = 30;
        panelWidth = 180;
        // Three rows plus the child unit height plus 20 px of margin.
        panelHeight = RowHeight * 3 + Unit.DefaultHeight + 20;
        panelLeft = InputRouter.ViewportWidth - panelWidth / 2;
        panelTop = InputRouter.ViewportHeight - panelHeight / 2;
        Unit close = new Unit(Strings.Close, -1, this);
        close.Place(InputRouter.ViewportWidth, panelTop + panelHeight - Unit.DefaultHeight / 2 - 4, null, close.Name);
        // The child list is replaced rather than added to, so repeated calls leave a single child.
        Children = new ObjectList();
        Children.PushBack(close);
    }
}
