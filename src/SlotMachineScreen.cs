/// <summary>
/// Shows a wheel screen. It loads its images and tile sheets into shared static storage and lays
/// out a panel with two buttons and a close control. It places items on an outer ring and an inner
/// ring, and sends each button press as a single sbyte message. The constructor clears the shared
/// image array before loading, so each new instance reloads the numbered images. Image slot 5 is
/// filled lazily from ResourceId before each draw.
/// </summary>
public class SlotMachineScreen : GameScreen2 {
    public static SlotMachineScreen Instance;
    public short Credits;
    public short Stake;
    public override void LoadAssets() {
        // The image array is static and is filled only when null, so the constructor's reset to
        // null forces a reload.
        if (GameScreen2.Images == null) {
            GameScreen2.Images = new LoadedImage[6];
            for (int a = 0; a < GameScreen2.Images.Length; a++) {
                // Index 5 is left empty here; RefreshSlot5 fills it once ResourceId is set.
                if (a != 5) {
                    GameScreen2.Images[a] = LoadedImage.LoadImageFromText("/interface/lucky" + a.ToString() + ".png");
                }
            }
        }
        // The three tile sheets are loaded once and kept while non-null; the constructor does not
        // reset them.
        if (FrameSheet == null) {
            FrameSheet = new TileSheet(LoadedImage.LoadImageFromText("/interface/lucky8.png"), 37, 27);
            FirstButtonSheet = new TileSheet(LoadedImage.LoadImageFromText("/interface/lucky6.png"), 40, 42);
            SecondButtonSheet = new TileSheet(LoadedImage.LoadImageFromText("/interface/lucky7.png"), 40, 42);
        }
    }
    public void RefreshSlot5() {
        // Skips when the slot is already filled or ResourceId is still the -1 default. A null load
        // result leaves the slot empty, so the next call retries.
        if (GameScreen2.Images[5] == null && ResourceId != -1) {
            SeriesAverager a = ImageResources.LoadImageById(ResourceId, ImageResources.CombinedImagePath, 23000);
            if (a != null) {
                GameScreen2.Images[5] = a.Series;
            }
        }
    }
    public override void Draw(CustomGuiRenderer canvas) {
        RefreshSlot5();
        base.Draw(canvas);
        // The label is drawn 12 pixels above the credit count, one row below ColumnTop.
        TextTheme.Preset06.DrawTextBlock(canvas, "QUAY", ColumnX, ColumnTop + RowSpacing + 5 - 12, 2);
        FrameRenderer.DrawOutlinedText(canvas, Credits.ToString() ?? "", ColumnX, ColumnTop + RowSpacing + 5, 2, 4);
    }
    public short ResourceId = -1;
    public SlotMachineScreen() {
        ScreenMode = 0;
        PanelWidth = 260;
        PanelHeight = 215;
        PanelX = InputRouter.ViewportWidth - PanelWidth / 2;
        PanelY = InputRouter.ViewportHeight - PanelHeight / 2;
        WheelCenterX = PanelX + 100;
        WheelCenterY = PanelY + PanelHeight / 2 + 12;
        // With PanelHeight 215 this gives (215 - 25) / 5 + 5 = 43.
        RowSpacing = (PanelHeight - 25) / 5 + 5;
        ColumnX = PanelX + PanelWidth - 40;
        ColumnTop = PanelY + 15 + RowSpacing;
        // Clearing the shared images makes the following LoadAssets call reload them for this
        // instance.
        GameScreen2.Images = null;
        LoadAssets();
        RefreshSlot5();
        CloseButton = new Unit(Strings.Close, -1, this);
        TouchInput = new Unit("", 2, 1, this);
        CursorInput = new Unit("", 2, 2, this);
        TouchInput.Place(ColumnX, ColumnTop + RowSpacing * 2, FirstButtonSheet, "");
        CursorInput.Place(ColumnX, ColumnTop + RowSpacing * 3, SecondButtonSheet, "");
        ControlList2 = new ObjectList();
        ControlList2.PushBack(TouchInput);
        ControlList2.PushBack(CursorInput);
        ControlList2.PushBack(CloseButton);
        // In touch mode the close button goes near the panel's top-right corner, with x clamped to
        // at most ScaledWidth - 9.
        if (GameClient.IsTouchMode) {
            int a = PanelX + PanelWidth - 13;
            if (a > InputRouter.ScaledWidth - 9) {
                a = InputRouter.ScaledWidth - 9;
            }
            CloseButton.Place(a, PanelY + 13, TextStyle.SheetA, "");
        } else {
            // Otherwise the frame renderer aligns the close button, selection starts at index 1
            // and the first button wobbles.
            FrameRenderer.AlignPosition(CloseButton, 2);
            RightOrnament = CloseButton;
            selectedIndex = 1;
            TouchInput.Wobbles = true;
        }
        UpdateLayout();
        Tooltip = null;
    }
    public override int GetStake() {
        return Stake;
    }
    public override void HandleButtonPress(int action, int value) {
        switch (action) {
        // Closing returns to the chained state's idle when nextState exists, otherwise to the main
        // screen's idle.
        case -1:
            if (nextState != null) {
                nextState.EnterIdleFromState(nextState.nextState);
                return;
            }
            GameClient.MainGameScreen.StartIdle();
            return;
        case 1:
            // Action 1 sends the fixed value 4; action 2 sends the supplied value cast to sbyte.
            GameActionSender.GetInstance().SendSbyteL(4);
            return;
        case 2:
            GameActionSender.GetInstance().SendSbyteL((sbyte)value);
            return;
        }
    }
    public override void PositionChildren() {
        for (int a = 0; a < GameScreen2.Items.CountNullSafe(); a++) {
            GameItem b = (GameItem)GameScreen2.Items.LookupAt(a);
            // The first eight items sit on a ring of radius 66 at 45-degree steps. For example, a
            // = 2 gives angle 90. Each trig result is multiplied by 66 and then divided by 1000.
            if (a < 8) {
                b.PosX = WheelCenterX + TrigLookup.CosineLookupDegrees(TrigLookup.NormalizeDegrees(a * 360 / 8)) * 66 / 1000;
                b.PosY = WheelCenterY + TrigLookup.SineLookupDegrees(TrigLookup.NormalizeDegrees(a * 360 / 8)) * 66 / 1000;
            } else if (a % 2 == 0) {
                b.PosX = WheelCenterX + 1 + TrigLookup.CosineLookupDegrees(TrigLookup.NormalizeDegrees(30 + a / 2 * 360 / 6)) * 32 / 1000;
                b.PosY = WheelCenterY + TrigLookup.SineLookupDegrees(TrigLookup.NormalizeDegrees(30 + a / 2 * 360 / 6)) * 32 / 1000;
            } else {
                b.PosX = WheelCenterX + 1 + TrigLookup.CosineLookupDegrees(TrigLookup.NormalizeDegrees(210 + a / 2 * 360 / 6)) * 32 / 1000;
                b.PosY = WheelCenterY + TrigLookup.SineLookupDegrees(TrigLookup.NormalizeDegrees(210 + a / 2 * 360 / 6)) * 32 / 1000;
            }
        }
    }
}
