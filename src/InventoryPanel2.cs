/// <summary>
/// Shows a scrollable list of items on an internal MenuPanel. The constructor sizes the menu from
/// the panel geometry and loads the given list, and ResetSelection later reloads the list from the
/// player's items. Render2 clips and scrolls the canvas, draws separators, highlights the selection
/// and labels only rows near the scroll position.
/// </summary>
public class InventoryPanel2 : TextStyle {
    /// <summary>
    /// Draws a 2-pixel line and a 4-pixel band under the row; with OriginY 0 and ItemHeight 32, row
    /// 0 gets them at y 34 and 33.
    /// </summary>
    public void DrawItemRow(CustomGuiRenderer canvas, int index) {
        canvas.SetColorFromInt(FrameRenderer.AccentColors[4]);
        canvas.DrawRect(menu.OriginX + 8, menu.OriginY + 3 + menu.ItemHeight + index * menu.ItemHeight - 1, menu.Width - 16, 2);
        canvas.DrawRect(menu.OriginX + 8 + 1, menu.OriginY + 3 + menu.ItemHeight + index * menu.ItemHeight - 2, menu.Width - 16 - 2, 4);
    }
    public override void ResetSelection() {
        // Touch mode starts with no selection (-1), while key input starts on the first row.
        if (GameClient.IsTouchMode) {
            menu.SelectedIndex = -1;
        } else {
            menu.SelectedIndex = 0;
        }
        menu.ScrollPosition = 0;
        menu.ScrollTarget = 0;
        menu.OpenPanel(GameScreen.Player.GetItemList());
    }
    public override void HandleInput() {
        // Direction keys 0 and 2 set the screen's context value to 0 and have their key groups
        // cleared before the menu navigates.
        if (GameClient.CheckDirectionKey(0) || GameClient.CheckDirectionKey(2)) {
            GameClient.CurrentScreen.SetContextValue(0);
            GameClient.ClearKeyGroupAlt(0);
            GameClient.ClearKeyGroupAlt(2);
        }
        menu.HandleNavigation();
        base.HandleInput();
    }
    public override void Render2(CustomGuiRenderer canvas) {
        GameClient.ResetCanvasTransform(canvas);
        canvas.SetClipRect(PanelLeft - 1, PanelTop + 1, PanelWidth + 2, ScreenWidth - 1 - HeaderHeight - 1);
        canvas.EndFrame();
        canvas.PlaceholderPaint(PanelLeft - 1, PanelTop + 1, PanelWidth + 2, ScreenWidth - 1 - HeaderHeight - 1);
        canvas.AddOffsetToggle(0, -menu.ScrollTarget);
        int first, last;
        // Stops one short of the count, so separators fall between items and none follows the
        // last.
        for (int row = 0; row < menu.Items.CountNullSafe() - 1; row++) {
            DrawItemRow(canvas, row);
        }
        // ScrollTarget 96 and ItemHeight 32 give first 2; with 5 visible rows last is 9, and with
        // only 7 items last drops to 7 and first to 0.
        first = menu.ScrollTarget / menu.ItemHeight - 1;
        if (first < 0) {
            first = 0;
        }
        last = first + menu.VisibleItemCount + 2;
        if (last > menu.Items.CountNullSafe()) {
            last = menu.Items.CountNullSafe();
            first = last - menu.VisibleItemCount - 2;
            if (first < 0) {
                first = 0;
            }
        }
        if (GameClient.CurrentScreen.CanHoldOnInput(1) && menu.SelectedIndex > -1) {
            // In touch mode the highlight shows only while Cooldown is above zero.
            if (!GameClient.IsTouchMode || menu.Cooldown > 0) {
                DrawBackground(canvas, menu.OriginX + 10, menu.OriginY + 7 + menu.SelectedIndex * menu.ItemHeight, menu.Width - 20, menu.ItemHeight - 8);
            }
        }
        // Every item in range is cast to Unit and labelled at the row's horizontal centre.
        for (int i = first; i < last; i++) {
            ((Unit)menu.Items.LookupAt(i)).DrawLabel(canvas, menu.OriginX + menu.Width / 2, menu.OriginY + 4 + menu.ItemHeight / 4 + i * menu.ItemHeight, 2, false);
        }
        CustomGuiRenderer.Release(canvas);
        canvas.BeginFrame();
        base.Render2(canvas);
    }
    public override void Initialize() {
        menu.UpdateMenu();
        base.Initialize();
    }
    public override void UpdateSlots() {
        base.UpdateSlots();
    }
    private MenuPanel menu = new MenuPanel();
    public InventoryPanel2(string title, ObjectList items) {
        Title = title;
        RowHeight = GameClient.RowHeight;
        if (GameClient.IsTouchMode) {
            RowHeight = 32;
        }
        menu.OriginX = PanelLeft;
        menu.Width = PanelWidth;
        menu.ContentHeight = ScreenWidth - HeaderHeight * 3;
        menu.ItemHeight = RowHeight;
        menu.OriginY = PanelTop;
        menu.TargetY = menu.OriginY;
        menu.OpenPanel(items);
        if (GameClient.IsTouchMode) {
            menu.SelectedIndex = -1;
        } else {
            menu.SelectedIndex = 0;
        }
        TabKind = 6;
    }
}
