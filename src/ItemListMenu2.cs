/*
 * A singleton menu state that draws a clipped, scrollable list of entries from
 * Actor.MaxLevelAttributeList, each row being an item name over a gauge of the entry's Rank and
 * Level, under a header with two counters. A pointer release on a row or the direction keys move
 * selectedIndex. A release on a row (only when Actor.PathStep is above zero) or key slot 5 sends
 * that entry's item index through GameActionSender. ListScroll holds the scroll offset shared by
 * hit-testing, drawing and keyboard scrolling, and this class assigns it only in
 * RebuildListLayoutTwelve, which therefore has to run before the other methods read it.
 */
using System;

public class ItemListMenu2 : GameState {
    private int width;
    private int height;
    private int PositionX;
    private int PositionY;
    private int rowHeight;
    private int selectedIndex;

    public static ItemListMenu2 Instance;

    public LevelTracker ListScroll;
    private Unit TextLabel;

    public override void UpdateSlots() {
        if (ListScroll.MaxLevel > 0) {
            ListScroll.TickPrimary();
        }
        base.UpdateSlots();
        if (!GameClient.IsPointerReleased) {
            return;
        }
        // The first row's top sits one and a half rows below the panel top; with PositionY 40 and
        // rowHeight 24 that is 40 + 48 - 12 = 76.
        int listTop = PositionY + rowHeight * 2 - rowHeight / 2;
        if (!GameClient.IsMouseInArea(PositionX, PositionY, width, height)) {
            return;
        }
        // Adding the scroll offset back maps screen space to list space; MouseY 130 with
        // TargetLevel 0 gives (130 - 76) / 24 = row 2.
        int row = (GameClient.MouseY - (listTop - ListScroll.TargetLevel)) / rowHeight;
        if (row >= 0 && row < Actor.MaxLevelAttributeList.Size()) {
            selectedIndex = row;
            if (Actor.PathStep > 0) {
                SendPetSlotAt(selectedIndex);
            }
        }
        // The release is consumed only for clicks inside the panel, since the early returns above
        // leave the flag set.
        GameClient.IsPointerReleased = false;
    }

    public override void Render2(CustomGuiRenderer canvas) {
        int regionFrame;

        // The underlying state is drawn first so this panel overlays it.
        if (nextState != null) {
            nextState.Render2(canvas);
        }
        GameClient.ResetCanvasTransform(canvas);
        FrameRenderer.DrawPanel(canvas, PositionX, PositionY, width, height);
        int y = PositionY + rowHeight;
        int arrowOffset = 25;
        if (!GameClient.IsLowGraphics) {
            arrowOffset = FrameRenderer.TextureFrame39.TileWidth / 2;
            FrameRenderer.TextureFrame41.DrawTop(0, PositionX + width / 2 - arrowOffset - 12, y, 0, 3, canvas);
            FrameRenderer.TextureFrame41.DrawTop(1, PositionX + width / 2 + arrowOffset + 12, y, 0, 3, canvas);
            TileSheet sheet = FrameRenderer.TextureFrame39;
            if (GameClient.ServerRegion == 0)
                regionFrame = 0;
            else
                regionFrame = 1;
            sheet.DrawTop(regionFrame, PositionX + width / 2, y, 0, 3, canvas);
        }
        else {
            TextTheme.Preset06.DrawTextBlock(canvas, Strings.ListTitle, PositionX + width / 2, y, 2);
        }
        // The two counters are centred on the x positions of the two arrow frames drawn above. In
        // low graphics those positions use the fallback offset of 25.
        TextTheme.Preset11.DrawTextBlock(canvas, GameScreen.Player.Points.ToString() ?? "", PositionX + width / 2 - arrowOffset - 12 + 1, y - 5, 2);
        TextTheme.Preset15.DrawTextBlock(canvas, Actor.PathStep.ToString() ?? "", PositionX + width / 2 + arrowOffset + 12 + 1, y - 5, 2);
        y += rowHeight + rowHeight / 4;

        if (Actor.MaxLevelAttributeList != null) {
            // Clipping starts a quarter row above the first row, so rows scrolled above the header
            // are hidden.
            canvas.SetClipRect(PositionX, y - rowHeight / 4, width, height - GameClient.RowHeight * 2 - rowHeight / 4);
            canvas.EndFrame();
            canvas.PlaceholderPaint(PositionX, y - rowHeight / 4, width, height - GameClient.RowHeight * 2 - rowHeight / 4);
            if (ListScroll.MaxLevel != 0) {
                canvas.AddOffsetToggle(0, -ListScroll.TargetLevel);
            }
            int first = 0;
            int last = 0;
            // Only visible rows are drawn. With TargetLevel 100, rowHeight 20 and height 240,
            // first = 5 - 2 = 3 and last = 12 + 1 + 3 = 16, capped at the list size.
            first = ListScroll.TargetLevel / rowHeight - 2;
            if (first < 0) {
                first = 0;
            }
            last = height / rowHeight + 1 + first;
            if (last >= Actor.MaxLevelAttributeList.Size()) {
                last = Actor.MaxLevelAttributeList.Size();
            }
            // Skipping the rows before first still advances y, so drawn rows keep their list-space
            // positions under the scroll offset.
            y += first * rowHeight;
            for (int i = first; i < last; i++) {
                MenuEntry2 entry = (MenuEntry2)Actor.MaxLevelAttributeList.ElementAt(i);
                TextTheme.Preset06.DrawTextBlock(canvas, GameItem.ItemTable[entry.Index].ItemName + ": ", PositionX + 80, y - 4, 1);
                bool highlighted = false;
                if (i == selectedIndex && GameClient.CanUseFullFeatures()) {
                    highlighted = true;
                }
                GameScreen3.DrawGauge(canvas, PositionX + 80, y - 4, width - 90, entry.Rank, entry.Level, highlighted);
                y += rowHeight;
            }
            // This closes the clipped section before the unclipped corner sprite and close control
            // are drawn.
            CustomGuiRenderer.Release(canvas);
            canvas.BeginFrame();
        }
        GameClient.ResetCanvasTransform(canvas);
        if (!GameClient.IsLowGraphics && FrameRenderer.DefaultSpriteSet06 != null) {
            canvas.DrawSpriteScaled(FrameRenderer.DefaultSpriteSet06[8], PositionX + width - 36, PositionY + height - 36, 0);
        }
        if (GameClient.IsTouchMode) {
            TextLabel.Render2(canvas, TextLabel.X, TextLabel.Y);
        }
        else {
            DrawSprites(canvas);
        }
    }

    public override void Initialize() {
        if (ListScroll.MaxLevel > 0) {
            ListScroll.GlideTowardTargetFast();
        }
        if (nextState != null) {
            nextState.Initialize();
        }
    }

    public override void HandleInput() {
        bool moved = false;
        if (GameClient.CheckDirectionKey(1)) {
            selectedIndex--;
            GameClient.ClearKeyGroupAlt(1);
            moved = true;
        }
        else if (GameClient.CheckDirectionKey(3)) {
            selectedIndex++;
            GameClient.ClearKeyGroupAlt(3);
            moved = true;
        }
        else if (GameClient.KeyDownBuffer[5]) {
            GameClient.ClearKeyDown(5);
            SendPetSlotAt(selectedIndex);
        }
        if (moved) {
            // The moved index is bounded against the last valid index.
            selectedIndex = FrameRenderer.ClampOrWrap2(selectedIndex, Actor.MaxLevelAttributeList.Size() - 1, false);
            if (ListScroll.MaxLevel > 0) {
                // This scrolls so the selection sits mid-area; selectedIndex 6, rowHeight 20 and
                // AreaHeight 100 ask for 120 - 50 = 70.
                ListScroll.SetLevelCeilingClamp(selectedIndex * rowHeight - ListScroll.AreaHeight / 2);
            }
        }
        base.HandleInput();
    }

    private void SendPetSlotAt(int index) {
        // Out-of-range indices, including any index on an empty list, send nothing.
        if (index >= 0 && index < Actor.MaxLevelAttributeList.Size()) {
            MenuEntry2 entry = (MenuEntry2)Actor.MaxLevelAttributeList.ElementAt(index);
            GameActionSender.GetInstance().SendPetSlot(0, (short)entry.Index);
        }
    }

    public void RebuildListLayoutTwelve() {
        // Height only ever shrinks to fit the content; 5 entries at rowHeight 20 give 7 * 20 + 5 =
        // 145.
        if (height > (Actor.MaxLevelAttributeList.Size() + 2) * rowHeight + rowHeight / 4) {
            height = (Actor.MaxLevelAttributeList.Size() + 2) * rowHeight + rowHeight / 4;
        }
        // The last argument is the scroll range. With 20 entries, rowHeight 20, height 240 and a
        // GameClient.RowHeight of 20, it is 400 - 200 = 200.
        ListScroll = new LevelTracker(PositionX, PositionY + GameClient.RowHeight * 2, width, height - GameClient.RowHeight * 2, rowHeight, Actor.MaxLevelAttributeList.Size(), Actor.MaxLevelAttributeList.Size() * rowHeight - (height - GameClient.RowHeight * 2), true);
    }

    public override void OnItemChanged(int action, int index) {
        if (action == 0) {
            GameClient.CurrentScreen.StartIdle();
        }
    }

    /// <summary>
    /// This creates the menu on first request and reuses it afterwards.
    /// </summary>
    public static ItemListMenu2 GetMenuInstance() {
        if (Instance == null) {
            Instance = new ItemListMenu2();
        }
        return Instance;
    }

    public ItemListMenu2() {
        // The size is capped at 180 by 240 and placed half its size before ViewportWidth and
        // ViewportHeight.
        width = InputRouter.ScaledWidth - 10;
        height = InputRouter.ScaledHeight - 10;
        if (width > 180) {
            width = 180;
        }
        if (height > 240) {
            height = 240;
        }
        PositionX = InputRouter.ViewportWidth - width / 2;
        PositionY = InputRouter.ViewportHeight - height / 2;
        rowHeight = 24;
        // Rows are 24 tall in touch mode and 20 otherwise, which changes both hit-testing and
        // scroll math.
        if (!GameClient.IsTouchMode) {
            rowHeight = 20;
        }
        TextLabel = new Unit(Strings.CloseLabel, 0, this);
        if (GameClient.IsTouchMode) {
            TextLabel.Place(PositionX - 14 + width, PositionY + 14, TextStyle.SheetA, "");
        }
        // The same close Unit fills both of these slots.
        RightOrnament = TextLabel;
        DownButton = TextLabel;
    }
}
