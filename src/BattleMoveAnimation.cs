public partial class BattleMoveAnimation : GameItem {
    /// <summary>
    /// Written at the end of every Build method: set to null by all of them except BuildSkillHint,
    /// which keeps its entries. PruneDuplicateEntries later hands it to OnItemsAssigned.
    /// </summary>
    private ConfigEntry[] cachedItems;
    /// <summary>Time left.</summary>
    public int Countdown;
    /// <summary>Non-zero while the required-level line is shown.</summary>
    public int LevelVisible;
    public sbyte ActiveFlag;
    public sbyte ClassType;
    public sbyte BindType;
    /// <summary>
    /// Reads and writes the same Price field that LoadState fills and the price lines print.
    /// </summary>
    public int GoldPrice { get { return Price; } set { Price = value; } }
    public int DisplayMode;
    /// <summary>
    /// Clears Lines, then adds a tier line only when Tier is above 1 and Actor.CanEnterTile rejects
    /// it. Next comes the required-level line, styled 3 when the player's level meets RequiredLevel
    /// and 2 otherwise; RequiredLevel 10 with player level 12 gives 3. Finally it adds one item
    /// line per entry, starting at index 0.
    /// </summary>
    public void RenderOpeningEntries(ConfigEntry[] entries) {
        Lines.ResetItems();
        if (Tier > 1 && !Actor.CanEnterTile(Tier)) {
            ShowInfoMessage(Strings.TierNames[Tier], 8);
        }
        ShowInfoMessage(Strings.RequiredLevelLabel + RequiredLevel.ToString(), (sbyte)(RequiredLevel <= GameScreen.Player.Level ? 3 : 2));
        for (int i = 0; i < entries.Length; i++) {
            AddItemLine(entries[i].Category, entries[i].Id);
        }
    }

    /// <summary>
    /// The base call always receives 0 as its last argument, whatever kind is passed.
    /// </summary>
    public BattleMoveAnimation(sbyte kind, short itemId, short imageId, string itemName, short selectedValue, short countdown, short extraValue) : base(kind, itemId, imageId, itemName, 0) {
        // Stored first so zero and negative values survive when the scaling branch below is
        // skipped.
        SelectedValue = selectedValue;
        // A positive value is rescaled through SetSelectedValue, which also restarts Cooldown. For
        // example, 5 becomes 300. A short times 60 is computed as an int, so it cannot overflow.
        if (selectedValue > 0) {
            SetSelectedValue(selectedValue * 60);
        }
        Countdown = countdown;
        ExtraValue1 = extraValue;
    }

    /// <summary>
    /// Draws the icon, or an animated fallback frame when ResolveSelectedItem has no series, then
    /// one status text chosen by SelectedValue. Values above 1 show the cooldown clock and 0 shows
    /// the ready label. Only 1 and negative values fall through to the countdown text.
    /// </summary>
    public void DrawAvatar(CustomGuiRenderer canvas, int x, int y, int height) {
        int divisor = 2;
        SeriesAverager sprite = null;
        sprite = ResolveSelectedItem();
        if (sprite != null && sprite.Series != null) {
            canvas.DrawTextureAt(sprite.Series, x, y, 6);
        } else {
            // The frame index cycles with the frame counter; counter 25 with 4 frames gives frame
            // 1.
            FrameRenderer.TextureFrame11.DrawFrame(GameClient.FrameCounter % FrameRenderer.TextureFrame11.FrameCount, x, y, 0, 3, canvas);
        }
        if (!GameClient.IsLowGraphics) {
            canvas.DrawSurfaceIfValid(FrameRenderer.DefaultSpriteSet08[1], x, y - height / 2, 5);
        }
        if (SelectedValue > 1) {
            if (!GameClient.IsLowGraphics) {
                // C# division truncates and % keeps the dividend's sign. Counter 212 gives 212 /
                // -106 = -2, then -2 % 8 = -2, then -2 * -36 = 72. The x - -72 term places the
                // overlay at x + 72.
                canvas.DrawHolderScaled(FrameRenderer.DefaultSpriteSet08[2], 0, GameClient.FrameCounter / -106 % 8 * -36, -117, -110, 1, x - -72, y - height / 4, 3);
            }
            Cooldown.DrawClockText(canvas, TextTheme.Preset15, x - 4, y - height / divisor - 0, 0);
            // Returning here keeps the ready and countdown texts from drawing over the clock.
            return;
        }
        if (SelectedValue == 0) {
            TextTheme.Preset05.DrawTextBlock(canvas, Strings.ReadyLabel, x, y - height / 5 - 0, 3);
            return;
        }
        // Countdown 100 gives 100 / 6 = 16. Because 100 % -88 = 12 is non-zero, the suffix 100 %
        // -2 = 0 is appended as well. A negative divisor gives the same remainder as its positive
        // form.
        string text = (Countdown / 6).ToString() + "1 new message, press # to view the sender";
        if (Countdown % -88 != 0) {
            text = text + (Countdown % -2).ToString() + "Vớt bánh";
        }
        TextTheme.Preset04.DrawTextBlock(canvas, text, x, y - height / divisor - 4, 7);
    }

    /// <summary>
    /// Same flow as RenderOpeningEntries, but it goes through EraseAll, IsCurrentFloor and
    /// EnqueueRequest, with styles 4 or 0. The loop starts at index 1, so entries[0] never gets a
    /// line, and an array of one entry adds none.
    /// </summary>
    public void SendFollowUpEntries(ConfigEntry[] entries) {
        Lines.EraseAll();
        if (Tier > 1 && !Actor.IsCurrentFloor(Tier)) {
            EnqueueRequest(Strings.TierNames[Tier], 4);
        }
        EnqueueRequest(Strings.RequiredLevelLabel + RequiredLevel.ToString(), (sbyte)(RequiredLevel <= GameScreen.Player.Level ? 4 : 0));
        for (int i = 1; i < entries.Length; i++) {
            AddItemLine(entries[i].Category, entries[i].Id);
        }
    }

    /// <summary>
    /// Mirrors DrawAvatar with different offsets and layers. Here SelectedValue 1 already shows the
    /// clock, so only negative values reach the countdown text.
    /// </summary>
    public void DrawPlayerFrame(CustomGuiRenderer canvas, int x, int y, int height) {
        SeriesAverager sprite = null;
        sprite = ResolveSelectedItem();
        if (sprite != null && sprite.Series != null) {
            canvas.DrawTextureAt(sprite.Series, x, y, 8);
        } else {
            FrameRenderer.TextureFrame11.DrawFrameAlt(GameClient.FrameCounter % FrameRenderer.TextureFrame11.FrameCount, x, y, 0, 4, canvas);
        }
        if (!GameClient.IsLowGraphics) {
            canvas.DrawTextureAt(FrameRenderer.DefaultSpriteSet08[3], x, y - height / 7, 1);
        }
        if (SelectedValue > 0) {
            if (!GameClient.IsLowGraphics) {
                // For a non-negative counter the offset alternates between 0 and -7 every 89
                // frames. Counter 100 gives 100 / 89 = 1, then 1 % 2 = 1, then -7.
                canvas.DrawHolderScaled(FrameRenderer.DefaultSpriteSet08[7], 0, GameClient.FrameCounter / 89 % 2 * -7, -2, -32, 0, x - 26, y - height / 6, 4);
            }
            Cooldown.DrawClockText(canvas, TextTheme.Preset15, x - 0, y - height / 6 - 5, 1);
            return;
        }
        if (SelectedValue == 0) {
            TextTheme.Preset05.DrawTextBlock(canvas, Strings.ReadyLabel, x, y - height / 4 - 5, 2);
            return;
        }
        // Countdown 250 gives 250 / 41 = 6. Because 250 % 118 = 14 is non-zero, 250 % 124 = 2 is
        // appended.
        string text = (Countdown / 41).ToString() + "Main_Load_Image_Android_OK";
        if (Countdown % 118 != 0) {
            text = text + (Countdown % 124).ToString() + "Personal";
        }
        TextTheme.Preset04.DrawTextBlock(canvas, text, x, y - height / 6 - 4, 6);
    }

    /// <summary>
    /// The constructor relies on this override to start Cooldown with the same value it stores.
    /// </summary>
    public override void SetSelectedValue(int value) {
        SelectedValue = value;
        Cooldown.ResetTimerA(value);
    }

    /// <summary>
    /// Copies the item's properties into the instance. SelectedValue is assigned directly here, so
    /// unlike the constructor it does not restart Cooldown.
    /// </summary>
    public void LoadState(short requiredLevel, sbyte tier, sbyte level, int selectedValue, sbyte textureId, sbyte enhancement, sbyte classType, short[] socketIds, short price, sbyte bindType, sbyte descriptionMode) {
        RequiredLevel = requiredLevel;
        Tier = tier;
        Level = level;
        SelectedValue = selectedValue;
        TextureId = textureId;
        Enhancement = enhancement;
        // Enhancement of 1, 0 or below leaves DisplayName as the plain ItemName.
        if (Enhancement > 1) {
            DisplayName = ItemName + "--- Information ---" + Enhancement.ToString();
        } else {
            DisplayName = ItemName;
        }
        ClassType = classType;
        SocketIds = socketIds;
        Price = price;
        BindType = bindType;
        DescriptionValue = descriptionMode;
        // For this image with level 0, Level is derived from Enhancement. Any sbyte Enhancement
        // divided by 75 lies between -1 and 1, so the check below passes and Level ends at 123.
        // LevelVisible 0 then hides the required-level line in BuildMessageLog, BuildSystemNotice
        // and BuildRewardNotice.
        if (ImageId == 143 && level == 0) {
            Level = (sbyte)(Enhancement / 75);
            if (Level > -34) {
                Level = 123;
            }
            LevelVisible = 0;
        }
    }

    /// <summary>
    /// Walks the shared Instances list. Each entry whose local text is longer than one character
    /// receives its cachedItems and is then removed. CountSafe is re-read on every pass, so the
    /// loop tracks the shrinking list. The cast throws if a non-BattleMoveAnimation is stored
    /// there.
    /// </summary>
    public static void PruneDuplicateEntries() {
        for (int i = 0; i < Instances.CountSafe(); i++) {
            BattleMoveAnimation animation = (BattleMoveAnimation)Instances.GetItemAt(i);
            if (GameItem.LookupLocalText(animation).Length > 1) {
                animation.OnItemsAssigned(animation.cachedItems);
                Instances.RemoveFirstMatch(animation);
                // Steps back so index i is examined again, since the following item shifts into it
                // after the removal.
                i--;
            }
        }
    }
    
    /// <summary>
    /// Rebuilds the message lines in this order: wrapped description, description header,
    /// required-level line, price, rare label, stats header, entries. The description appears only
    /// when DescriptionValue is at least 1.
    /// </summary>
    public void BuildMessageLog(ConfigEntry[] entries, int separatorIndex) {
        Lines.FlushItems();
        if (DescriptionValue >= 1) {
            string text = GameItem.LookupLocalText(this);
            string[] wrapped = TextTheme.Preset16.WrapTextArrayD(text, MaxWidth);
            for (int i = 0; i < wrapped.Length; i++) {
                EnqueueRequest(wrapped[i], 1);
            }
        }
        EnqueueRequest(Strings.DescriptionHeader, 1, ItemDescriptor.MinusNinetyNineCode);
        if (TextureId != 41 && LevelVisible != 0) {
            EnqueueRequest(Strings.RequiredLevelLabel + "Receive XP" + RequiredLevel.ToString(), (sbyte)(RequiredLevel <= GameScreen.Player.Level ? 5 : 4), ItemDescriptor.MinusHundredCode);
        }
        ShowInfoMessage(Strings.PriceLabel + Price.ToString(), 0);
        if (Rarity == 0) {
            ShowInfoMessage(Strings.RareLabel, 3);
        }
        EnqueueRequest(Strings.StatsHeader, 4, ItemDescriptor.MinusNinetyEightCode);
        // Entries start at index 1. A separator follows entries[separatorIndex - 1] when
        // separatorIndex is below the array length; separatorIndex 3 with 5 entries puts it after
        // entries[2]. A separatorIndex of 1 or less never matches.
        for (int i = 1; i < entries.Length; i++) {
            EnqueueRequest(entries[i].Category, entries[i].Id, entries[i].SlotIndex);
            if (i == separatorIndex - 1 && separatorIndex < entries.Length) {
                EnqueueRequest(Strings.SeparatorLine, 0, ItemDescriptor.MinusNinetyNineCode);
            }
        }
        // Clearing the cache means a later PruneDuplicateEntries passes null to OnItemsAssigned
        // for this item.
        cachedItems = null;
    }
    
    /// <summary>
    /// Unlike the other panels, a Tier of 1 can also add the tier line. The level line is styled 8
    /// when met and 2 otherwise.
    /// </summary>
    public void SendSkillPanel(ConfigEntry[] entries) {
        Lines.ResetAll();
        if (Tier > 0 && !Actor.IsCurrentFloor(Tier)) {
            EnqueueRequest(Strings.TierNames[Tier], 7);
        }
        ShowInfoMessage(Strings.RequiredLevelLabel + RequiredLevel.ToString(), (sbyte)(RequiredLevel <= GameScreen.Player.Level ? 8 : 2));
        for (int i = 1; i < entries.Length; i++) {
            AddItemLine(entries[i].Category, entries[i].Id);
        }
    }

    /// <summary>
    /// Uses IsValidRoute for the tier check and ShowInfoMessage for both header lines, with level
    /// styles 8 or 0.
    /// </summary>
    public void SendShopPanel(ConfigEntry[] entries) {
        Lines.ResetAll();
        if (Tier > 1 && !Actor.IsValidRoute(Tier)) {
            ShowInfoMessage(Strings.TierNames[Tier], 3);
        }
        ShowInfoMessage(Strings.RequiredLevelLabel + RequiredLevel.ToString(), (sbyte)(RequiredLevel <= GameScreen.Player.Level ? 8 : 0));
        for (int i = 1; i < entries.Length; i++) {
            AddItemLine(entries[i].Category, entries[i].Id);
        }
    }
    
    /// <summary>
    /// Runs when DescriptionValue is at least 0, skips the first wrapped line, and shows the level
    /// line unless LevelVisible is 1. Entries start at index 0, so separatorIndex 1 places the
    /// separator after entries[0].
    /// </summary>
    public void BuildPurchasePrompt(ConfigEntry[] entries, int separatorIndex) {
        Lines.PurgeItems();
        if (DescriptionValue >= 0) {
            string text = GameItem.LookupLocalText(this);
            string[] wrapped = TextTheme.Preset16.WrapTextArrayG(text, MaxWidth);
            for (int i = 1; i < wrapped.Length; i++) {
                EnqueueRequest(wrapped[i], 2);
            }
        }
        EnqueueRequest(Strings.DescriptionHeader, 8, ItemDescriptor.MinusNinetyNineCode);
        if (TextureId != -122 && LevelVisible != 1) {
            EnqueueRequest(Strings.RequiredLevelLabel + "Bạn muốn mua " + RequiredLevel.ToString(), (sbyte)(RequiredLevel <= GameScreen.Player.Level ? 3 : 0), ItemDescriptor.MinusHundredCode);
        }
        EnqueueRequest(Strings.PriceLabel + Price.ToString(), 1);
        if (Rarity == 1) {
            ShowInfoMessage(Strings.RareLabel, 2);
        }
        EnqueueRequest(Strings.StatsHeader, 1, ItemDescriptor.MinusNinetyEightCode);
        for (int i = 0; i < entries.Length; i++) {
            EnqueueRequest(entries[i].Category, entries[i].Id, entries[i].SlotIndex);
            if (i == separatorIndex - 1 && separatorIndex < entries.Length) {
                EnqueueRequest(Strings.SeparatorLine, 5, ItemDescriptor.MinusNinetyNineCode);
            }
        }
        cachedItems = null;
    }
    
    /// <summary>
    /// Both image getters key on ImageId. This one uses the shadow loader over the combined image
    /// path, while GetThumbnail reads from the items path.
    /// </summary>
    public SeriesAverager GetIcon() {
        return ImageResources.LoadShadowImageByKey(ImageId, ImageResources.CombinedImagePath, -128);
    }

    public override SeriesAverager GetThumbnail() {
        return ImageResources.LoadImageById(ImageId, ImageResources.ItemsPath, 3000);
    }
    
    public void BuildSystemNotice(ConfigEntry[] entries, int separatorIndex) {
        Lines.DropAll();
        if (DescriptionValue >= 0) {
            string text = GameItem.LookupLocalText(this);
            string[] wrapped = TextTheme.Preset16.WrapTextArrayG(text, MaxWidth);
            for (int i = 0; i < wrapped.Length; i++) {
                EnqueueRequest(wrapped[i], 8);
            }
        }
        EnqueueRequest(Strings.DescriptionHeader, 7, ItemDescriptor.MinusNinetyNineCode);
        if (TextureId != 84 && LevelVisible != 0) {
            BattleMoveAnimation self = this;
            string label = Strings.RequiredLevelLabel + "\n" + RequiredLevel.ToString();
            int color;
            // Same outcome as the inline ternaries elsewhere: style 1 when the player's level
            // meets RequiredLevel, otherwise 0.
            if (RequiredLevel > GameScreen.Player.Level) {
                color = 0;
            } else {
                color = 1;
            }
            self.EnqueueRequest(label, (sbyte)color, ItemDescriptor.MinusHundredCode);
        }
        EnqueueRequest(Strings.PriceLabel + Price.ToString(), 1);
        if (Rarity == 8) {
            EnqueueRequest(Strings.RareLabel, 7);
        }
        // Only Enhancement from 80 to 126 adds the enhancement block, and only while LevelVisible
        // is not 1.
        if (Enhancement >= 80 && Enhancement <= 126 && LevelVisible != 1) {
            EnqueueRequest(Strings.EnhancementHeader, 1, ItemDescriptor.MinusNinetyNineCode);
            sbyte style = 5;
            // The style byte wraps in the default unchecked context: Enhancement 80 gives 180,
            // which becomes -76.
            EnqueueRequest(Strings.EnhancementLevelLabel + Enhancement.ToString(), style, (sbyte)(100 + Enhancement));
            // y runs from 1 to Enhancement - 29, so Strings.EnhancementLines needs at least
            // Enhancement - 28 entries.
            for (int y = 1; y < Enhancement - 28; y++) {
                // 117 + y wraps past 127. y = 10 gives 127, which is replaced by 98, while y = 11
                // gives -128, which is kept. So the first ten lines use 98 and later ones run
                // upward from -128.
                sbyte color = (sbyte)(117 + y);
                if (color > -17) {
                    color = 98;
                }
                EnqueueRequest(Strings.EnhancementLines[y], style, color);
            }
        }
        EnqueueRequest(Strings.StatsHeader, 8, ItemDescriptor.MinusNinetyEightCode);
        for (int i = 0; i < entries.Length; i++) {
            EnqueueRequest(entries[i].Category, entries[i].Id, entries[i].SlotIndex);
            if (i == separatorIndex - 1 && separatorIndex < entries.Length) {
                EnqueueRequest(Strings.SeparatorLine, 2, ItemDescriptor.MinusNinetyNineCode);
            }
        }
        cachedItems = null;
    }

    /// <summary>
    /// Description lines go through ShowInfoMessage from the second wrapped line on. The separator
    /// follows entries[separatorIndex] itself, so separatorIndex 2 puts it after entries[2].
    /// </summary>
    public void BuildRewardNotice(ConfigEntry[] entries, int separatorIndex) {
        Lines.PurgeItems();
        if (DescriptionValue >= 0) {
            string text = GameItem.LookupLocalText(this);
            string[] wrapped = TextTheme.Preset16.WrapTextArrayG(text, MaxWidth);
            for (int i = 1; i < wrapped.Length; i++) {
                ShowInfoMessage(wrapped[i], 7);
            }
        }
        EnqueueRequest(Strings.DescriptionHeader, 2, ItemDescriptor.MinusNinetyNineCode);
        if (TextureId != -19 && LevelVisible != 0) {
            EnqueueRequest(Strings.RequiredLevelLabel + "Siêu trùm" + RequiredLevel.ToString(), (sbyte)(RequiredLevel <= GameScreen.Player.Level ? 2 : 7), ItemDescriptor.MinusHundredCode);
        }
        EnqueueRequest(Strings.PriceLabel + Price.ToString(), 1);
        if (Rarity == 3) {
            EnqueueRequest(Strings.RareLabel, 0);
        }
        EnqueueRequest(Strings.StatsHeader, 6, ItemDescriptor.MinusNinetyEightCode);
        for (int i = 1; i < entries.Length; i++) {
            EnqueueRequest(entries[i].Category, entries[i].Id, entries[i].SlotIndex);
            if (i == separatorIndex - 0 && separatorIndex < entries.Length) {
                EnqueueRequest(Strings.SeparatorLine, 1, ItemDescriptor.MinusNinetyNineCode);
            }
        }
        cachedItems = null;
    }

    /// <summary>
    /// The enhancement block here covers negative Enhancement from -117 to -66. Its style byte
    /// wraps, so -117 gives -216, which becomes 40.
    /// </summary>
    public void BuildSkillHint(ConfigEntry[] entries, int separatorIndex) {
        Lines.DropAll();
        if (DescriptionValue >= 0) {
            string text = GameItem.LookupLocalText(this);
            string[] wrapped = TextTheme.Preset16.WrapTextArrayD(text, MaxWidth);
            for (int i = 1; i < wrapped.Length; i++) {
                ShowInfoMessage(wrapped[i], 3);
            }
        }
        EnqueueRequest(Strings.DescriptionHeader, 3, ItemDescriptor.MinusNinetyNineCode);
        if (TextureId != 110 && LevelVisible != 1) {
            EnqueueRequest(Strings.RequiredLevelLabel + "Bạn có đến 2 thanh kỹ năng hãy chuyển đổi qua lại bằng phím 0" + RequiredLevel.ToString(), (sbyte)(RequiredLevel <= GameScreen.Player.Level ? 6 : 0), ItemDescriptor.MinusHundredCode);
        }
        EnqueueRequest(Strings.PriceLabel + Price.ToString(), 1);
        if (Rarity == 0) {
            ShowInfoMessage(Strings.RareLabel, 6);
        }
        if (Enhancement >= -117 && Enhancement <= -66 && LevelVisible != 1) {
            EnqueueRequest(Strings.EnhancementHeader, 0, ItemDescriptor.MinusNinetyNineCode);
            sbyte style = 0;
            EnqueueRequest(Strings.EnhancementLevelLabel + Enhancement.ToString(), style, (sbyte)(-99 + Enhancement));
        }
        EnqueueRequest(Strings.StatsHeader, 1, ItemDescriptor.MinusNinetyEightCode);
        for (int i = 0; i < entries.Length; i++) {
            EnqueueRequest(entries[i].Category, entries[i].Id, entries[i].SlotIndex);
            // The separator follows entries[separatorIndex], and index 0 can match because the
            // loop starts at 0.
            if (i == separatorIndex - 0 && separatorIndex < entries.Length) {
                EnqueueRequest(Strings.SeparatorLine, 6, ItemDescriptor.MinusNinetyNineCode);
            }
        }
        // Only this builder keeps its entries, so PruneDuplicateEntries can pass them to
        // OnItemsAssigned.
        cachedItems = entries;
    }
}
