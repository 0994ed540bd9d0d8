/// <summary>
/// Runs a prize-wheel screen where the server picks the winning slot and the wheel animates toward
/// it. Slots come from the shared GameScreen2.Items list: LayoutItems places them on two rings, and
/// slotStates marks which ones are already claimed. A SelectSlot call records the target and sets
/// phase 1. Each UpdateState tick then moves phase 1 through the opening (2), fast spin (3), slow
/// settle (4) and reveal (5), and ends back at 0. DrawContent reads the same phase, timer, cursor
/// and frameIndex fields to choose which wheel sprites to draw. The ticket count shown in the
/// corner comes from a cached event item.
/// </summary>
public class WheelPanel : GameScreen2
{
 
    public const sbyte StateReveal = 5;
 
    public const sbyte StateSpin = 3;
 
    public const sbyte StateSettle = 4;
 
    public static WheelPanel Instance;
 
    private Unit singleButton;
 
    private bool clockwise;
 
    private static LoadedImage highlightImage;
 
    private static LoadedImage ticketIcon;
 
    private sbyte[] slotStates;
 
    private int remaining;
 
    private GameItem ticketItem;
 
    private sbyte targetSlot = -1;
 
    public string Title = "";

 
    /// <summary>
    /// Moves the cursor one slot in the current direction, wrapping at both ends, and skips any
    /// slot whose state is 1. This needs at least one slot not marked 1, or the loop never ends. It
    /// also needs slotStates to be at least as long as Items.
    /// </summary>
    private void StepCursor()
    {
        do
        {
            this.cursor += (this.clockwise ? 1 : -1);
            if (this.cursor >= GameScreen2.Items.CountNullSafe())
            {
                this.cursor = 0;
            }
            if (this.cursor < 0)
            {
                this.cursor = GameScreen2.Items.CountNullSafe() - 1;
            }
        }
        while (this.slotStates[this.cursor] == 1);
    }

 
    public void SelectSlot03(sbyte slot)
    {
        // A call repeating the current target is ignored, so remaining is not decremented twice
        // for the same slot. The decrement happens before the animation, so on the last spin
        // remaining is already 0 when phase 1 starts.
        if (this.targetSlot != slot)
        {
            this.targetSlot = slot;
            this.remaining--;
            AudioManager.PlayEffectSlotShifted(48, AudioManager.MusicVolume);
            this.phase = 1;
            this.timer = 0;
        }
    }

 
    /// <summary>
    /// Adds the number of unclaimed (0) slots to remaining without resetting it first. Loading
    /// twice therefore counts the same slots twice.
    /// </summary>
    public void LoadSlotStates02(sbyte[] states)
    {
        this.slotStates = states;
        for (int i = 0; i < this.slotStates.Length; i++)
        {
            if (this.slotStates[i] == 0)
            {
                this.remaining++;
            }
        }
    }

 
    /// <summary>
    /// Action -1 closes the panel, returning to the underlying screen's idle state or to the main
    /// screen. Action 1 is a wheel button: its index goes to the server, the spin direction flips,
    /// and lastAction records which button fired so phase 1 can launch its effect from that button.
    /// </summary>
    public override void OnItemChanged(int action, int index)
    {
        if (action != -1)
        {
            if (action != 1)
            {
                return;
            }
            GameActionSender.GetInstance().SendSbyteM((sbyte)index);
            this.clockwise = !this.clockwise;
            if (index == 4)
            {
                this.lastAction = 4;
                return;
            }
            this.lastAction = 3;
        }
        else
        {
            if (this.nextState != null)
            {
                this.nextState.EnterIdleFromState(this.nextState.nextState);
                return;
            }
            GameClient.MainGameScreen.StartIdle();
        }
    }

 
    /// <summary>
    /// Same counting rule as LoadSlotStates02: unclaimed slots are added to remaining, not
    /// assigned.
    /// </summary>
    public void LoadSlotStates03(sbyte[] states)
    {
        this.slotStates = states;
        for (int i = 0; i < this.slotStates.Length; i++)
        {
            if (this.slotStates[i] == 0)
            {
                this.remaining++;
            }
        }
    }

 
    /// <summary>
    /// Wheel images are static and loaded only while null. The coin and button tile sheets are per
    /// instance and loaded only while coinSheet is null.
    /// </summary>
    public override void LoadImages()
    {
        if (GameScreen2.WheelImages == null)
        {
            GameScreen2.WheelImages = new LoadedImage[6];
            for (int i = 0; i < GameScreen2.WheelImages.Length; i++)
            {
                GameScreen2.WheelImages[i] = LoadedImage.LoadImageFromText("/interface/lucky" + i.ToString() + ".png");
            }
        }
        if (this.coinSheet == null)
        {
            this.coinSheet = new TileSheet(LoadedImage.LoadImageFromText("/interface/oc_sen.png"), 28, 27);
            this.buttonSheetA = new TileSheet(LoadedImage.LoadImageFromText("/interface/lucky6.png"), 40, 42);
            this.buttonSheetB = new TileSheet(LoadedImage.LoadImageFromText("/interface/lucky7.png"), 40, 42);
        }
    }

 
    /// <summary>
    /// Returns without drawing on the first frame if the wheel images were missing; they are loaded
    /// for the next frame.
    /// </summary>
    public override void DrawContent(CustomGuiRenderer canvas)
    {
        if (GameScreen2.WheelImages == null)
        {
            this.LoadImages();
            return;
        }
        // The ticket sprite is fetched lazily and retried every frame until the lookup succeeds.
        if (WheelPanel.ticketIcon == null)
        {
            SeriesAverager ticketSprite = ImageResources.LoadImageById(800, ImageResources.CombinedImagePath, 23000);
            if (ticketSprite != null)
            {
                WheelPanel.ticketIcon = ticketSprite.Series;
            }
        }
        if (WheelPanel.ticketIcon != null)
        {
            canvas.DrawSpriteScaled(WheelPanel.ticketIcon, this.counterX, this.counterY, 3);
        }
        FrameRenderer.DrawOutlinedText(canvas, this.GetTicketCount().ToString() ?? "", this.counterX + 1, this.counterY + 13, 2, 5);
        // While spinning or settling, the previous, current and next slots are stacked at the hub.
        // The next slot is 14 px above the centre and the previous slot is 14 px below, with
        // indices wrapped, e.g. cursor 0 of 22 shows slots 21, 0 and 1.
        if (this.phase == 3 || this.phase == 4)
        {
            if (GameScreen2.Items != null)
            {
                for (int i = -1; i < 2; i++)
                {
                    int index = this.cursor + i;
                    int count = GameScreen2.Items.CountNullSafe();
                    if (index < 0)
                    {
                        index = count + index;
                    }
                    else
                    {
                        if (index >= count)
                        {
                            index -= count;
                        }
                    }
                    ((GameItem)GameScreen2.Items.LookupAt(index)).DrawItemWithFlag(canvas, this.centerX, this.centerY - i * 14, 24, 0, 0);
                }
            }
        }
        int column = 0;
        int row = 0;
        // During the reveal, frameIndex picks the column of the wheel halves and the row of the
        // hub from the frame tables. In all other phases both stay at 0.
        if (this.phase == 5)
        {
            column = this.frameColumns[frameIndex];
            row = this.frameRows[frameIndex];
        }
        // The same 95x190 half image is drawn twice, once left of centre and once at centre with
        // flag 2, to form the full wheel.
        canvas.DrawHolderScaled(GameScreen2.WheelImages[0], column * 95, 0, 95, 190, 0, this.centerX - 94, this.centerY - 94, 0);
        canvas.DrawHolderScaled(GameScreen2.WheelImages[0], column * 95, 0, 95, 190, 2, centerX, this.centerY - 94, 0);
        canvas.DrawHolderScaled(GameScreen2.WheelImages[1], 0, row * 99, 99, 99, 0, centerX, centerY, 3);
        // Hub cap: closed in phases 0 and 1. In phase 2 it plays the opening frames until timer
        // passes 23, then shows both lid pieces. In later phases it shows only the top piece.
        if (this.phase == 1 || this.phase == 0)
        {
            canvas.DrawHolderScaled(GameScreen2.WheelImages[4], 0, 33, 33, 33, 0, centerX, centerY, 3);
        }
        else
        {
            if (this.phase == 2)
            {
                int sy = this.centerY;
                if (this.timer > 23)
                {
                    canvas.DrawHolderScaled(GameScreen2.WheelImages[4], 0, 33, 33, 33, 0, centerX, this.centerY + 1, 3);
                    canvas.DrawHolderScaled(GameScreen2.WheelImages[4], 0, 0, 33, 33, 0, centerX, centerY, 3);
                }
                else
                {
                    canvas.DrawHolderScaled(GameScreen2.WheelImages[2], 0, this.openFrames[frameIndex] * 33, 33, 33, 0, centerX, sy, 3);
                }
            }
            else
            {
                canvas.DrawHolderScaled(GameScreen2.WheelImages[4], 0, 0, 33, 33, 0, centerX, centerY, 3);
            }
        }
        // Slots are drawn in every phase except the reveal, where only the prize is shown at the
        // hub.
        if (this.phase != 5)
        {
            for (int j = 0; j < GameScreen2.Items.CountNullSafe(); j++)
            {
                GameItem item = (GameItem)GameScreen2.Items.LookupAt(j);
                // Odd outer-ring slots get an extra frame behind them, which alternates the look
                // around the ring.
                if (j < 16 && j % 2 != 0)
                {
                    FrameRenderer.TextureFrame38.DrawTop(0, item.PosX, item.PosY, 0, 3, canvas);
                }
                if (j == this.cursor)
                {
                    if (WheelPanel.highlightImage == null)
                    {
                        SeriesAverager highlightSprite = ImageResources.LoadImageById(801, ImageResources.CombinedImagePath, 23000);
                        if (highlightSprite != null)
                        {
                            WheelPanel.highlightImage = highlightSprite.Series;
                        }
                    }
                    if (WheelPanel.highlightImage != null)
                    {
                        canvas.DrawHolderScaled(WheelPanel.highlightImage, 0, 0, 27, 27, 0, item.PosX, item.PosY, 3);
                    }
                }
                // Claimed slots are covered with the claimed-slot image instead of their item.
                if (this.slotStates != null && this.slotStates[j] == 1)
                {
                    canvas.DrawHolderScaled(GameScreen2.WheelImages[3], 0, 0, 33, 33, 0, item.PosX, item.PosY, 3);
                }
                else
                {
                    item.DrawItemWithFlag(canvas, item.PosX, item.PosY, 24, 0, 0);
                }
            }
        }
        if (this.phase != 5)
        {
            return;
        }
        canvas.DrawHolderScaled(GameScreen2.WheelImages[2], 0, this.openFrames[frameIndex] * 33, 33, 33, 0, centerX, centerY, 3);
        // The highlight blinks, shown only on even frameIndex values.
        if (frameIndex % 2 == 0)
        {
            if (WheelPanel.highlightImage == null)
            {
                SeriesAverager highlightSprite2 = ImageResources.LoadImageById(801, ImageResources.CombinedImagePath, 23000);
                if (highlightSprite2 != null)
                {
                    WheelPanel.highlightImage = highlightSprite2.Series;
                }
            }
            if (WheelPanel.highlightImage != null)
            {
                canvas.DrawSpriteScaled(WheelPanel.highlightImage, this.centerX, this.centerY, 3);
            }
        }
        ((GameItem)GameScreen2.Items.LookupAt(cursor)).DrawItemWithFlag(canvas, this.centerX, this.centerY, 24, 0, 0);
    }

 
    public void SelectSlot16(sbyte slot)
    {
        if (this.targetSlot != slot)
        {
            this.targetSlot = slot;
            this.remaining--;
            AudioManager.PlayEffectSlotShifted(57, AudioManager.MusicVolume);
            this.phase = 1;
            this.timer = 0;
        }
    }

 
    /// <summary>
    /// Looks for the event item with Kind 4 and ItemId2 441 and caches it. It rescans only when
    /// nothing is cached or the inventory changed. The changed flag is cleared only when a match is
    /// found, so without a match it rescans every call. The count is the item's Stars value, or 0
    /// without a match.
    /// </summary>
    public override int GetTicketCount()
    {
        if (this.ticketItem == null || GameScreen2.InventoryChanged)
        {
            for (int i = 0; i < Actor.EventList.CountNullSafe(); i++)
            {
                GameItem item = (GameItem)Actor.EventList.LookupAt(i);
                if (item.Kind == 4 && item.ItemId2 == 441)
                {
                    this.ticketItem = item;
                    GameScreen2.InventoryChanged = false;
                    break;
                }
            }
        }
        if (this.ticketItem != null)
        {
            return this.ticketItem.Stars;
        }
        return 0;
    }

 
    public override void LayoutItems()
    {
        for (int i = 0; i < GameScreen2.Items.CountNullSafe(); i++)
        {
            GameItem item = (GameItem)GameScreen2.Items.LookupAt(i);
            if (i < 16)
            {
                // Slots 0-15 sit on a 66 px ring. The trig lookups return values scaled by 1000,
                // hence *66/1000. The angle uses integer division, e.g. slot 1 gets 360/16 = 22
                // degrees and slot 3 gets 1080/16 = 67.
                item.PosX = this.centerX + TrigLookup.CosineLookupDegrees(TrigLookup.NormalizeDegrees(i * 360 / 16)) * 66 / 1000;
                item.PosY = this.centerY + TrigLookup.SineLookupDegrees(TrigLookup.NormalizeDegrees(i * 360 / 16)) * 66 / 1000;
            }
            else
            {
                // Slots from 16 up sit on a 32 px inner ring, 60 degrees apart and offset by 30,
                // shifted 1 px right. The angle is computed from the absolute index, e.g. slot 16
                // gives 30 + 960 = 990 before NormalizeDegrees.
                item.PosX = this.centerX + 1 + TrigLookup.CosineLookupDegrees(TrigLookup.NormalizeDegrees(30 + i * 360 / 6)) * 32 / 1000;
                item.PosY = this.centerY + TrigLookup.SineLookupDegrees(TrigLookup.NormalizeDegrees(30 + i * 360 / 6)) * 32 / 1000;
            }
        }
    }

 
    public override void UpdateState()
    {
        this.timer += 1;
        if (this.phase == 1)
        {
            // On the last spin remaining has already reached 0, so the launch and opening are
            // skipped. Settling starts at timer 20, which is past the 15-tick minimum, so the
            // wheel can stop as soon as the cursor reaches the target.
            if (this.remaining < 1)
            {
                this.phase = 4;
                this.timer = 20;
                return;
            }
            else
            {
                // The launch effect starts at the button that fired (see lastAction) and flies to
                // the hub.
                if (this.timer == 5)
                {
                    if (this.lastAction == 4)
                    {
                        BetServer.PushBack(GameScreen.CreateBulletNoOwner(78, 1, this.singleButton.X, this.singleButton.Y, this.centerX - 5, this.centerY - 5));
                    }
                    else
                    {
                        BetServer.PushBack(GameScreen.CreateBulletNoOwner(78, 2, TouchInput.X, TouchInput.Y, this.centerX - 5, this.centerY - 5));
                    }
                }
                if (this.timer == 33)
                {
                    this.phase = 2;
                    // A negative timer gives a 10-tick pause before the opening frames advance.
                    this.timer = -10;
                    this.frameIndex = 0;
                    BetServer.PushBack(GameScreen.CreateBulletNoOwner(53, 0, this.centerX, this.centerY, this.centerX, this.centerY));
                }
                if (this.timer >= 100)
                {
                    this.phase = 2;
                    this.timer = -10;
                    this.frameIndex = 0;
                    BetServer.PushBack(GameScreen.CreateBulletNoOwner(53, 0, this.centerX, this.centerY, this.centerX, this.centerY));
                }
            }
        }
        else if (this.phase == 2)
        {
            if (this.timer >= 0)
            {
                this.frameIndex += 1;
            }
            // frameIndex is clamped so the opening animation holds on its last frame.
            if (frameIndex >= this.openFrames.Length)
            {
                this.frameIndex = (sbyte)(this.openFrames.Length - 1);
            }
            // The opening lasts 30 ticks from timer 0, then spinning starts after a 5-tick pause.
            if (this.timer >= 30)
            {
                this.phase = 3;
                this.timer = -5;
                this.frameIndex = 0;
            }
        }
        else if (this.phase == 3)
        {
            if (this.timer >= 0)
            {
                int previous = cursor;
                // Spin speed rises over time: one step every 6 ticks before tick 12, every 4 ticks
                // before tick 20, then every 3 ticks until tick 100.
                if (this.timer < 12)
                {
                    if (this.timer % 6 == 0)
                    {
                        this.StepCursor();
                    }
                }
                else
                {
                    if (this.timer < 20)
                    {
                        if (this.timer % 4 == 0)
                        {
                            this.StepCursor();
                        }
                    }
                    else
                    {
                        if (this.timer % 3 == 0)
                        {
                            this.StepCursor();
                        }
                    }
                }
                // The tick sound plays only when the cursor actually moved.
                if (cursor != previous)
                {
                    AudioManager.PlayEffectSlotShifted(51, AudioManager.MusicVolume);
                }
            }
            if (frameIndex % 15 == 0)
            {
                AudioManager.PlayEffectSlotShifted(49, AudioManager.MusicVolume);
            }
            if (this.timer >= 100)
            {
                this.phase = 4;
                this.timer = 0;
            }
        }
        else if (this.phase == 4)
        {
            // Settling slows down: one step every 4 ticks for the first 10 ticks, then every 6
            // ticks.
            if (this.timer >= 0)
            {
                int before = cursor;
                if (this.timer < 10)
                {
                    if (this.timer % 4 == 0)
                    {
                        this.StepCursor();
                    }
                }
                else
                {
                    if (this.timer % 6 == 0)
                    {
                        this.StepCursor();
                    }
                }
                if (cursor != before)
                {
                    AudioManager.PlayEffectSlotShifted(51, AudioManager.MusicVolume);
                }
            }
            // The wheel stops only after at least 15 settle ticks and only when the cursor lands
            // on the server's target. It keeps stepping until it does, and claimed slots are
            // skipped along the way.
            if (this.timer > 15 && this.cursor == this.targetSlot)
            {
                GameItem item = (GameItem)GameScreen2.Items.LookupAt(targetSlot);
                BetServer.PushBack(GameScreen.CreateBulletNoOwner(53, 0, item.PosX, item.PosY, item.PosX, item.PosY));
                this.phase = 5;
                BetServer.PushBack(GameScreen.CreateBulletNoOwner(78, 1, item.PosX, item.PosY, this.centerX, this.centerY));
                this.timer = 0;
            }
            if (frameIndex % 15 == 0)
            {
                AudioManager.PlayEffectSlotShifted(49, AudioManager.MusicVolume);
            }
        }
        else if (this.phase == 5)
        {
            // The reveal animation advances one frame every 4 ticks and holds on the last frame.
            if (this.timer >= 0 && this.timer % 4 == 0)
            {
                this.frameIndex += 1;
            }
            if (frameIndex >= this.frameColumns.Length)
            {
                this.frameIndex = (sbyte)(this.frameColumns.Length - 1);
            }
            if (this.timer == 24)
            {
                BetServer.PushBack(GameScreen.CreateBulletNoOwner(53, 0, this.centerX, this.centerY, this.centerX, this.centerY));
            }
            // At tick 34 a floating " x quantity" label with the prize thumbnail appears. It is
            // skipped if the prize has no thumbnail image. The average is computed first when it
            // is still unset (-1).
            if (this.timer == 34)
            {
                GameItem prize = (GameItem)GameScreen2.Items.LookupAt(targetSlot);
                SeriesAverager thumbnail = prize.GetThumbnail();
                if (thumbnail != null && thumbnail.Series != null)
                {
                    if (thumbnail.Average == -1)
                    {
                        thumbnail.ExamineAverage();
                    }
                    this.EnqueueAction(" x " + GameScreen3.FormatNumber(prize.Quantity), this.centerX, this.centerY, 3, new TileSheet(thumbnail.Series, thumbnail.Average), 0);
                }
            }
            // At tick 70 the target slot is marked claimed, with a bounds check. The cursor then
            // steps off it so the next spin does not start on a claimed slot. When nothing remains
            // this step is skipped, which also avoids StepCursor looping forever.
            if (this.timer == 70)
            {
                this.phase = 0;
                this.timer = 0;
                if (this.targetSlot >= 0 && targetSlot < this.slotStates.Length)
                {
                    this.slotStates[targetSlot] = 1;
                }
                if (this.remaining > 0)
                {
                    this.StepCursor();
                }
            }
        }
        // Keeps the cursor inside the slot range after each tick, including when the item list has
        // shrunk.
        if (GameScreen2.Items != null)
        {
            if (this.cursor >= GameScreen2.Items.CountNullSafe())
            {
                this.cursor = 0;
            }
            if (this.cursor < 0)
            {
                this.cursor = GameScreen2.Items.CountNullSafe() - 1;
            }
        }
    }

 
    public WheelPanel()
    {
        // The 280x230 panel is capped to the screen height. Half the size is subtracted from
        // ViewportWidth and ViewportHeight, so those act as the panel's centre.
        this.panelWidth = 280;
        this.panelHeight = 230;
        if (this.panelHeight > InputRouter.ScaledHeight)
        {
            this.panelHeight = InputRouter.ScaledHeight;
        }
        this.panelX = InputRouter.ViewportWidth - this.panelWidth / 2;
        this.panelY = InputRouter.ViewportHeight - this.panelHeight / 2;
        // The wheel centre sits 110 px into the panel. The ticket counter is 50 px from the right
        // edge. rowHeight is (230-25)/5+5 = 46 at full height.
        this.centerX = this.panelX + 110;
        this.centerY = this.panelY + this.panelHeight / 2 + 6;
        this.rowHeight = (this.panelHeight - 25) / 5 + 5;
        this.counterX = this.panelX + this.panelWidth - 50;
        this.counterY = this.panelY + 22 + this.rowHeight;
        // Clears the shared wheel images so this instance reloads them.
        GameScreen2.WheelImages = null;
        this.LoadImages();
        this.closeButton = new Unit(Strings.Close, -1, this);
        this.singleButton = new Unit("", 1, 4, this);
        TouchInput = new Unit("", 1, 3, this);
        this.singleButton.Place(this.counterX, this.counterY + this.rowHeight + 30, this.coinSheet, "");
        TouchInput.Place(this.counterX, this.counterY + this.rowHeight * 2 + 25, this.buttonSheetA, "");
        ControlList2 = new ObjectList();
        ControlList2.PushBack(this.singleButton);
        ControlList2.PushBack(TouchInput);
        ControlList2.PushBack(this.closeButton);
        // In touch mode the close button goes to the panel's top-right corner, clamped 9 px inside
        // the screen. Otherwise it is aligned as an ornament, and focus starts on the second
        // control with TouchInput set to wobble.
        if (GameClient.IsTouchMode)
        {
            int closeX = this.panelX + this.panelWidth - 13;
            if (closeX > InputRouter.ScaledWidth - 9)
            {
                closeX = InputRouter.ScaledWidth - 9;
            }
            this.closeButton.Place(closeX, this.panelY + 13, TextStyle.SheetA, "");
        }
        else
        {
            FrameRenderer.AlignPosition(this.closeButton, 2);
            this.RightOrnament = this.closeButton;
            selectedIndex = 1;
            TouchInput.Wobbles = true;
        }
        this.InitControls();
        this.focusedControl = null;
        this.clockwise = false;
    }

 
    public void LoadSlotStates32(sbyte[] states)
    {
        this.slotStates = states;
        for (int i = 0; i < this.slotStates.Length; i++)
        {
            if (this.slotStates[i] == 0)
            {
                this.remaining++;
            }
        }
    }

 
    /// <summary>
    /// The underlying screen is drawn first so the panel overlays it. The transform is reset before
    /// the frame, title, wheel, controls, stats and overlays are drawn on top.
    /// </summary>
    public override void Render2(CustomGuiRenderer canvas)
    {
        if (this.nextState != null)
        {
            this.nextState.Render2(canvas);
        }
        GameClient.ResetCanvasTransform(canvas);
        if (!GameClient.HideFrame)
        {
            FrameRenderer.DrawBorderedPanel(canvas, this.panelX, this.panelY, this.panelWidth, this.panelHeight, 0);
        }
        FrameRenderer.DrawSurround(canvas, this.Title, InputRouter.ViewportWidth, this.panelY - 20, 2, 6, 5);
        this.DrawContent(canvas);
        for (int i = 0; i < ControlList2.CountNullSafe(); i++)
        {
            Unit control = (Unit)ControlList2.LookupAt(i);
            control.Draw(canvas, control.X, control.Y);
        }
        TextStyle.DrawStatsPanel(canvas, InputRouter.ScaledWidth - 78, 4 + GameScreen.LevelCounter, false);
        this.DrawOverlays(canvas, 0);
    }
}
