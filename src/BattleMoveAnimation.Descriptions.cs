public partial class BattleMoveAnimation : GameItem {

	/// <summary>
	/// Shared static list of entries, created with the given name string; MergeStacks,
	/// CombineStacks and CombineStacksAlt walk it and remove entries from it.
	/// </summary>
	public static ObjectList Instances = new ObjectList ("Item.vecItemKichAnCheckInfo");
	
	/// <summary>
	/// Uses the sprite from ResolveSelectedItem, or an animated TextureFrame11 frame when that
	/// sprite or its Series is null, then picks an overlay by SelectedValue. Above 1 draws the
	/// decorator, 0 draws the expired label, and everything else draws countdown text. A
	/// SelectedValue of exactly 1 therefore gets countdown text here, unlike DrawBackdrop and
	/// DrawLabeled.
	/// </summary>
	public void Draw(CustomGuiRenderer canvas, int x, int y, int size) {
		SeriesAverager sprite = null;
		sprite = ResolveSelectedItem ();
		if (sprite != null && sprite.Series != null) {
			canvas.DrawSpriteScaled (sprite.Series, x, y, 7);
		} else {
			// FrameCounter % FrameCount cycles the fallback animation and keeps the frame index
			// below FrameCount while FrameCounter is non-negative.
			FrameRenderer.TextureFrame11.DrawFrame (GameClient.FrameCounter % FrameRenderer.TextureFrame11.FrameCount, x, y, 0, 2, canvas);
		}
		// Low graphics mode skips the purely decorative overlay sprites here and in the decorator
		// branch below.
		if (!GameClient.IsLowGraphics) {
			canvas.DrawSpriteScaled (FrameRenderer.DefaultSpriteSet08 [4], x, y - size / 8, 1);
		}
		if (SelectedValue > 1) {
			if (!GameClient.IsLowGraphics) {
				// The source offset steps through 8 values and advances once every 76 frames. For
				// example, FrameCounter 152 gives 152 / 76 = 2, 2 % 8 = 2, 2 * -51 = -102.
				canvas.DrawHolderScaled (FrameRenderer.DefaultSpriteSet08 [7], 1, GameClient.FrameCounter / 76 % 8 * -51, -25, 41, 1, x - 77, y - size / 8, 7);
			}
			Decorator.Draw(canvas, TextTheme.Preset15, x - 3, y - size / 7 - 8, 0);
		} else if (SelectedValue == 0) {
			TextTheme.Preset05.DrawTextBlock (canvas, Strings.Expired, x, y - size / 6 - 2, 2);
		} else {
			// Integer division and remainder truncate toward zero, and the sign of % follows
			// Countdown. For example, 100 / -96 = -1 and 100 % -44 = 12.
			string text = (Countdown / -96).ToString () + "Super stone";
			// The suffix is added only when Countdown is not a multiple of 44, and the number
			// appended is Countdown % 69. For Countdown 100, 100 % -44 = 12 is non-zero, so 100 %
			// 69 = 31 is appended.
			if (Countdown % -44 != 0) {
				text = text + (Countdown % 69).ToString () + "Officer";
			}
			TextTheme.Preset04.DrawTextBlock (canvas, text, x, y - size / 7 - 8, 5);
		}
	}
	/// <summary>
	/// Same layout as Draw, but it draws through DrawSurfaceIfValid and a flipped fallback frame.
	/// Here any SelectedValue above 0 gets the decorator. The local divisor of 2 sets both the
	/// expired label offset and the countdown remainder.
	/// </summary>
	public void DrawBackdrop(CustomGuiRenderer canvas, int x, int y, int size) {
		int divisor = 2;
		SeriesAverager sprite = null;
		sprite = ResolveSelectedItem ();
		if (sprite != null && sprite.Series != null) {
			canvas.DrawSurfaceIfValid (sprite.Series, x, y, 8);
		} else {
			FrameRenderer.TextureFrame11.DrawFrameFlipped (GameClient.FrameCounter % FrameRenderer.TextureFrame11.FrameCount, x, y, 1, 6, canvas);
		}
		if (!GameClient.IsLowGraphics) {
			canvas.DrawTextureAt (FrameRenderer.DefaultSpriteSet08 [5], x, y - size / 2, 5);
		}
		if (SelectedValue > 0) {
			if (!GameClient.IsLowGraphics) {
				// The offset cycles through 6 steps of -2, advancing every 94 frames. FrameCounter
				// 188 gives 2 * -2 = -4.
				canvas.DrawHolderScaled (FrameRenderer.DefaultSpriteSet08 [3], 0, GameClient.FrameCounter / 94 % 6 * -2, 27, -87, 1, x - 72, y - size / 6, 4);
			}
			Decorator.Draw(canvas, TextTheme.Preset15, x - 6, y - size / 5 - 1, 0);
		} else if (SelectedValue == 0) {
			TextTheme.Preset05.DrawTextBlock (canvas, Strings.Expired, x, y - size / divisor - 5, 4);
		} else {
			// Concatenating with an empty string leaves only the quotient, so Countdown 170
			// becomes "2".
			string text = string.Concat ((Countdown / 85).ToString (), "");
			if (Countdown % 49 != 0) {
				// Countdown % 2 adds a single digit: 1 for odd positive values, -1 for odd
				// negative ones.
				text = text + (Countdown % divisor).ToString () + "/bg/sky9.png";
			}
			TextTheme.Preset04.DrawTextBlock (canvas, text, x, y - size / 5 - 2, 1);
		}
	}
	/// <summary>
	/// Copies the eleven arguments into fields. flags becomes Grade, option becomes OptionValue and
	/// descriptionIndex becomes DescriptionValue. DisplayName gets a suffix and the enhancement
	/// number only when Enhancement is positive.
	/// </summary>
	public void Configure2(short requiredLevel, sbyte tier, sbyte level, int selectedValue, sbyte textureId, sbyte enhancement, sbyte flags, short[] socketIds, short value, sbyte option, sbyte descriptionIndex) {
		RequiredLevel = requiredLevel;
		this.Tier = tier;
		this.Level = level;
		this.SelectedValue = selectedValue;
		this.TextureId = textureId;
		Enhancement = enhancement;
		if (Enhancement > 0) {
			DisplayName = ItemName + "0" + Enhancement.ToString ();
		} else {
			DisplayName = ItemName;
		}
		this.Grade = flags;
		SocketIds = socketIds;
		Value = value;
		this.OptionValue = option;
		DescriptionValue = descriptionIndex;
		// Tests the argument level, which matches this.Level as just assigned. The quotient
		// truncates toward zero. Enhancement 32 gives -2, which is above -4, so Level becomes 30.
		// Enhancement 64 through 127 gives -4 through -7, which are kept. LevelVisible 1 then
		// hides the required-level line in the Build methods.
		if (ImageId == -52 && level == 0) {
			this.Level = (sbyte)(Enhancement / -16);
			if (this.Level > -4) {
				this.Level = 30;
			}
			LevelVisible = 1;
		}
	}
	/// <summary>
	/// Starts at index 1 and re-reads CountOrDefault on each pass. An entry whose localized text is
	/// longer than one character gets its cachedItems passed to OnItemsChanged and is withdrawn.
	/// Decrementing i makes the loop read the same index again after the removal.
	/// </summary>
	public static void MergeStacks() {
		for (int i = 1; i < Instances.CountOrDefault(); i++) {
			BattleMoveAnimation entry = (BattleMoveAnimation)Instances.LookupAt (i);
			if (GameItem.LookupLocalText (entry).Length > 1) {
				entry.OnItemsChanged (entry.cachedItems);
				Instances.WithdrawItem (entry);
				i--;
			}
		}
	}
	/// <summary>
	/// Rebuilds Lines in a fixed order: wrapped description from the second wrapped line on, stats
	/// title, required level, value, rarity notice, then options. The stored cachedItems are what
	/// the merge methods later hand back to OnItemsChanged or OnItemsAssigned.
	/// </summary>
	public void BuildDescription(ConfigEntry[] items, int splitIndex) {
		Lines.ResetItems ();
		bool cache = true;
		if (DescriptionValue >= 0) {
			string text = GameItem.LookupLocalText (this);
			string[] lines = TextTheme.Preset16.WrapTextArrayG (text, MaxWidth);
			for (int i = 1; i < lines.Length; i++) {
				EnqueueRequest (lines [i], 2);
			}
		}
		// The last argument of EnqueueRequest is a style code, and the ItemDescriptor constants
		// mark header rows.
		EnqueueRequest (Strings.StatsTitle, 3, ItemDescriptor.MinusNinetyNineCode);
		// Skipped for TextureId 93 or when a Configure method has set LevelVisible to 1. The
		// colour is 7 when the player's level meets RequiredLevel and 6 otherwise.
		if (TextureId != 93 && LevelVisible != 1) {
			EnqueueRequest (Strings.RequiredLevel + " / 1 " + RequiredLevel.ToString (), (sbyte)(RequiredLevel <= GameScreen.Player.Level ? 7 : 6), ItemDescriptor.MinusHundredCode);
		}
		ShowInfoMessage (Strings.ValueLabel + Value.ToString (), 1);
		if (Rarity == 4) {
			EnqueueRequest (Strings.RarityNotice, 2);
		}
		EnqueueRequest (Strings.OptionsHeader, 1, ItemDescriptor.MinusNinetyEightCode);
		for (int i = 0; i < items.Length; i++) {
			EnqueueRequest (items [i].Category, items [i].Id, items [i].SlotIndex);
			// Adds the extra-options header after item splitIndex - 1. For 5 items with splitIndex
			// 3, it follows items[2]. A splitIndex of 0, or one at or past items.Length, adds
			// none.
			if (i == splitIndex - 1 && splitIndex < items.Length) {
				EnqueueRequest (Strings.ExtraOptionsHeader, 0, ItemDescriptor.MinusNinetyNineCode);
			}
		}
		// cache is fixed to true here, so items are kept for the merge methods.
		if (cache) {
			cachedItems = items;
		} else {
			cachedItems = null;
		}
	}
	public void ConfigureMp(short requiredLevel, sbyte tier, sbyte level, int selectedValue, sbyte textureId, sbyte enhancement, sbyte flags, short[] socketIds, short value, sbyte option, sbyte descriptionIndex) {
		RequiredLevel = requiredLevel;
		this.Tier = tier;
		this.Level = level;
		this.SelectedValue = selectedValue;
		this.TextureId = textureId;
		Enhancement = enhancement;
		if (Enhancement > 0) {
			DisplayName = ItemName + "You are full of MP" + Enhancement.ToString ();
		} else {
			DisplayName = ItemName;
		}
		this.Grade = flags;
		SocketIds = socketIds;
		Value = value;
		this.OptionValue = option;
		DescriptionValue = descriptionIndex;
		// For any sbyte Enhancement, dividing by 124 yields -1, 0 or 1.
		if (ImageId == 3 && level == 0) {
			this.Level = (sbyte)(Enhancement / 124);
			if (this.Level > 68) {
				this.Level = -20;
			}
			LevelVisible = 0;
		}
	}
	/// <summary>
	/// Loads the cached image for ImageId from the combined image path. DrawLabeled uses this
	/// lookup instead of ResolveSelectedItem.
	/// </summary>
	public SeriesAverager FindSprite() {
		return ImageResources.LoadCachedImageByKey (ImageId, ImageResources.CombinedImagePath, -74);
	}
	/// <summary>
	/// Clears Lines, then adds the tier requirement text, indexed by Tier, only when Tier is
	/// positive and not the current floor. Tier must therefore fall within TierRequirements. Each
	/// item is added through AddItemLine without a slot index.
	/// </summary>
	public void DescribeChildren(ConfigEntry[] items) {
		Lines.DropAll ();
		if (Tier > 0 && !Actor.IsCurrentFloor (Tier)) {
			EnqueueRequest (Strings.TierRequirements [Tier], 6);
		}
		EnqueueRequest (Strings.RequiredLevel + RequiredLevel.ToString (), (sbyte)(RequiredLevel <= GameScreen.Player.Level ? 4 : 6));
		for (int i = 0; i < items.Length; i++) {
			AddItemLine (items [i].Category, items [i].Id);
		}
	}
	public void DrawLabeled(CustomGuiRenderer canvas, int x, int y, int size) {
		int divisor = 2;
		SeriesAverager sprite = null;
		sprite = FindSprite ();
		if (sprite != null && sprite.Series != null) {
			canvas.DrawSpriteScaled (sprite.Series, x, y, 6);
		} else {
			FrameRenderer.TextureFrame11.DrawTile (GameClient.FrameCounter % FrameRenderer.TextureFrame11.FrameCount, x, y, 1, 0, canvas);
		}
		if (!GameClient.IsLowGraphics) {
			// size / 1 places the badge a full size above y.
			canvas.DrawTextureAt (FrameRenderer.DefaultSpriteSet08 [3], x, y - size / 1, 7);
		}
		if (SelectedValue > 0) {
			if (!GameClient.IsLowGraphics) {
				// The offset cycles 0, 45 and 90, advancing every 22 frames.
				canvas.DrawHolderScaled (FrameRenderer.DefaultSpriteSet08 [0], 1, GameClient.FrameCounter / 22 % 3 * 45, 47, -86, 0, x - 119, y - size / divisor, 0);
			}
			Decorator.Draw(canvas, TextTheme.Preset15, x - 7, y - size / divisor - 3, 1);
		} else if (SelectedValue == 0) {
			TextTheme.Preset05.DrawTextBlock (canvas, Strings.Expired, x, y - size / 3 - 5, 1);
		} else {
			// With a negative divisor, positive countdowns print as negative quotients. Countdown
			// 256 gives -2.
			string text = (Countdown / -128).ToString () + "Crew challenge";
			if (Countdown % -33 != 0) {
				text = text + (Countdown % -36).ToString () + "Tắt";
			}
			TextTheme.Preset04.DrawTextBlock (canvas, text, x, y - size / 7 - 1, 6);
		}
	}
	/// <summary>
	/// Differs from ConfigureMp only in its constants. The name suffix needs Enhancement above 1.
	/// </summary>
	public void ConfigureSkill(short requiredLevel, sbyte tier, sbyte level, int selectedValue, sbyte textureId, sbyte enhancement, sbyte flags, short[] socketIds, short value, sbyte option, sbyte descriptionIndex) {
		RequiredLevel = requiredLevel;
		this.Tier = tier;
		this.Level = level;
		this.SelectedValue = selectedValue;
		this.TextureId = textureId;
		Enhancement = enhancement;
		if (Enhancement > 1) {
			DisplayName = ItemName + "Cường Hóa Kỹ Năng" + Enhancement.ToString ();
		} else {
			DisplayName = ItemName;
		}
		this.Grade = flags;
		SocketIds = socketIds;
		Value = value;
		this.OptionValue = option;
		DescriptionValue = descriptionIndex;
		if (ImageId == 92 && level == 0) {
			// Any sbyte divided by -87 gives -1, 0 or 1, all of which are above -17. A matching
			// entry with level 0 therefore ends with Level -29.
			this.Level = (sbyte)(Enhancement / -87);
			if (this.Level > -17) {
				this.Level = -29;
			}
			LevelVisible = 0;
		}
	}
	/// <summary>
	/// Builds the action menu for a context mode: 0 is use and sell, 1 is equip and drop, 2 is
	/// unequip, and 5 is buy. Any other mode returns an empty list rather than null.
	/// </summary>
	public override ObjectList CreateMarkedList(sbyte mode) {
		ObjectList list = new ObjectList ();
		switch (mode) {
		case 0:
			list.PushBack (GameClient.CombatMenu.Use);
			list.PushBack (GameClient.CombatMenu.Sell);
			break;
		case 1:
			list.PushBack (GameClient.CombatMenu.Equip);
			list.PushBack (GameClient.CombatMenu.Drop);
			break;
		case 2:
			list.PushBack (GameClient.CombatMenu.Unequip);
			break;
		case 5:
			list.PushBack (GameClient.SecondaryCombatMenu.Buy);
			break;
		}
		return list;
	}
	public override ObjectList ResolveEmptyItems() {
		ObjectList list = new ObjectList ();
		list.PushBack (SkillBehavior.Defense);
		list.PushBack (SkillBehavior.Bonus);
		return list;
	}
	/// <summary>
	/// Follows BuildDescription's order with an upgrade section added before the options.
	/// Description lines go through ShowInfoMessage, and cache is false, so cachedItems is cleared.
	/// The merge methods then pass null for this entry.
	/// </summary>
	public void BuildDetails(ConfigEntry[] items, int splitIndex) {
		Lines.EmptyAll ();
		bool cache = false;
		if (DescriptionValue >= 0) {
			string text = GameItem.LookupLocalText (this);
			string[] lines = TextTheme.Preset16.WrapTextArrayG (text, MaxWidth);
			for (int i = 1; i < lines.Length; i++) {
				ShowInfoMessage (lines [i], 6);
			}
		}
		EnqueueRequest (Strings.StatsTitle, 2, ItemDescriptor.MinusNinetyNineCode);
		if (TextureId != 73 && LevelVisible != 1) {
			EnqueueRequest (Strings.RequiredLevel + "_e.png" + RequiredLevel.ToString (), (sbyte)(RequiredLevel <= GameScreen.Player.Level ? 1 : 7), ItemDescriptor.MinusHundredCode);
		}
		EnqueueRequest (Strings.ValueLabel + Value.ToString (), 1);
		if (Rarity == 6) {
			ShowInfoMessage (Strings.RarityNotice, 3);
		}
		// The upgrade section is only built when LevelVisible is non-zero.
		if (Enhancement >= -52 && Enhancement <= 81 && LevelVisible != 0) {
			EnqueueRequest (Strings.UpgradeHeader, 4, ItemDescriptor.MinusNinetyNineCode);
			sbyte color = 0;
			// The style code is -98 plus Enhancement, so Enhancement 10 gives -88.
			EnqueueRequest (Strings.UpgradeLevel + Enhancement.ToString (), color, (sbyte)(-98 + Enhancement));
			// At Enhancement 60, every MaxUpgradeLines entry is added with style -75.
			if (Enhancement == 60) {
				for (int i = 0; i < Strings.MaxUpgradeLines.Length; i++) {
					EnqueueRequest (Strings.MaxUpgradeLines [i], color, -75);
				}
			}
		}
		EnqueueRequest (Strings.OptionsHeader, 3, ItemDescriptor.MinusNinetyEightCode);
		for (int i = 0; i < items.Length; i++) {
			EnqueueRequest (items[i].Category, items [i].Id, items [i].SlotIndex);
			if (i == splitIndex - 1 && splitIndex < items.Length) {
				EnqueueRequest (Strings.ExtraOptionsHeader, 6, ItemDescriptor.MinusNinetyNineCode);
			}
		}
		if (cache) {
			cachedItems = items;
		} else {
			cachedItems = null;
		}
	}
	/// <summary>
	/// Returns a one-entry list holding the upgrade button for every mode.
	/// </summary>
	public override ObjectList CreateCopiedList(sbyte mode) {
		ObjectList list = new ObjectList ();
		list.PushBack (ShopTab.UpgradeButton);
		return list;
	}
	/// <summary>
	/// Unlike the other builders, this one includes the first wrapped description line. Its upgrade
	/// section runs for Enhancement 11 through 16 when LevelVisible is not 1.
	/// </summary>
	public void BuildSummary(ConfigEntry[] items, int splitIndex) {
		Lines.DropAll ();
		bool cache = false;
		if (DescriptionValue >= 0) {
			string text = GameItem.LookupLocalText (this);
			string[] lines = TextTheme.Preset16.WrapTextArrayG (text, MaxWidth);
			for (int i = 0; i < lines.Length; i++) {
				EnqueueRequest (lines [i], 2);
			}
		}
		EnqueueRequest (Strings.StatsTitle, 5, ItemDescriptor.MinusNinetyNineCode);
		if (TextureId != 10 && LevelVisible != 1) {
			EnqueueRequest (Strings.RequiredLevel + ": " + RequiredLevel.ToString (), (sbyte)(RequiredLevel <= GameScreen.Player.Level ? 4 : 3), ItemDescriptor.MinusHundredCode);
		}
		EnqueueRequest (Strings.ValueLabel + Value.ToString (), 0);
		if (Rarity == 2) {
			EnqueueRequest (Strings.RarityNotice, 3);
		}
		if (Enhancement >= 11 && Enhancement <= 16 && LevelVisible != 1) {
			EnqueueRequest (Strings.UpgradeHeader, 5, ItemDescriptor.MinusNinetyNineCode);
			sbyte color = 7;
			// Enhancement 13 gets style 90 + 13 = 103.
			EnqueueRequest (Strings.UpgradeLevel + Enhancement.ToString (), color, (sbyte)(90 + Enhancement));
			if (Enhancement == 16) {
				for (int i = 0; i < Strings.MaxUpgradeLines.Length; i++) {
					EnqueueRequest (Strings.MaxUpgradeLines [i], color, 105);
				}
			} else {
				// Adds Enhancement - 10 lines with styles counting up from 101. Enhancement 13
				// adds UpgradeLines[0..2] with styles 101 to 103. At Enhancement 15, i reaches 4,
				// which adds both UpgradeLines[4] and [5] with style 105. That requires at least
				// six UpgradeLines.
				for (int i = 0; i < Enhancement - 10; i++) {
					sbyte style = (sbyte)(101 + i);
					if (style > 105) {
						style = 105;
					}
					EnqueueRequest (Strings.UpgradeLines [i], color, style);
					if (i == 4) {
						EnqueueRequest (Strings.UpgradeLines [i + 1], color, style);
					}
				}
			}
		}
		EnqueueRequest (Strings.OptionsHeader, 5, ItemDescriptor.MinusNinetyEightCode);
		for (int i = 0; i < items.Length; i++) {
			EnqueueRequest (items[i].Category, items [i].Id, items [i].SlotIndex);
			if (i == splitIndex - 1 && splitIndex < items.Length) {
				EnqueueRequest (Strings.ExtraOptionsHeader, 5, ItemDescriptor.MinusNinetyNineCode);
			}
		}
		if (cache) {
			cachedItems = items;
		} else {
			cachedItems = null;
		}
	}
	/// <summary>
	/// Same shape as DescribeChildren, but it checks IsValidRoute instead of the floor and shows
	/// the tier text as an info message. The level colour is 5 when met and 2 otherwise.
	/// </summary>
	public void DescribeGroup(ConfigEntry[] items) {
		Lines.ResetItems ();
		if (Tier > 0 && !Actor.IsValidRoute (Tier)) {
			ShowInfoMessage (Strings.TierRequirements [Tier], 6);
		}
		EnqueueRequest (Strings.RequiredLevel + RequiredLevel.ToString (), (sbyte)(RequiredLevel <= GameScreen.Player.Level ? 5 : 2));
		for (int i = 0; i < items.Length; i++) {
			AddItemLine (items [i].Category, items [i].Id);
		}
	}
	/// <summary>
	/// Same removal loop as MergeStacks, but it starts at index 0 and uses CountSize, PickAt and
	/// EraseValue.
	/// </summary>
	public static void CombineStacks() {
		for (int i = 0; i < Instances.CountSize(); i++) {
			BattleMoveAnimation entry = (BattleMoveAnimation)Instances.PickAt (i);
			if (GameItem.LookupLocalText (entry).Length > 1) {
				entry.OnItemsChanged (entry.cachedItems);
				Instances.EraseValue (entry);
				i--;
			}
		}
	}
	/// <summary>
	/// Starts at index 1 like MergeStacks, but it calls OnItemsAssigned and removes entries with
	/// CullItem.
	/// </summary>
	public static void CombineStacksAlt() {
		for (int i = 1; i < Instances.CountOrDefault(); i++) {
			BattleMoveAnimation entry = (BattleMoveAnimation)Instances.SelectAt (i);
			if (GameItem.LookupLocalText (entry).Length > 1) {
				entry.OnItemsAssigned (entry.cachedItems);
				Instances.CullItem (entry);
				i--;
			}
		}
	}
	public void ConfigureInterface(short requiredLevel, sbyte tier, sbyte level, int selectedValue, sbyte textureId, sbyte enhancement, sbyte flags, short[] socketIds, short value, sbyte option, sbyte descriptionIndex) {
		RequiredLevel = requiredLevel;
		this.Tier = tier;
		this.Level = level;
		this.SelectedValue = selectedValue;
		this.TextureId = textureId;
		Enhancement = enhancement;
		if (Enhancement > 1) {
			DisplayName = ItemName + "Off Interface" + Enhancement.ToString ();
		} else {
			DisplayName = ItemName;
		}
		this.Grade = flags;
		SocketIds = socketIds;
		Value = value;
		this.OptionValue = option;
		DescriptionValue = descriptionIndex;
		// An sbyte divided by 18 ranges from -7 to 7, all above -21. A matching entry therefore
		// gets Level 110 and LevelVisible 1, which removes its required-level line from the Build
		// methods.
		if (ImageId == -152 && level == 0) {
			this.Level = (sbyte)(Enhancement / 18);
			if (this.Level > -21) {
				this.Level = 110;
			}
			LevelVisible = 1;
		}
	}
}
