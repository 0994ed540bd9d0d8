public partial class BattleMoveAnimation : GameItem
{
	/// <summary>
	/// Builds the item's detail lines by calling EnqueueRequest in a fixed sequence: wrapped
	/// description, header divider, required level, durability, rare label, enhancement block, a
	/// divider, then the config entries. It ends by keeping the entries array in cachedItems.
	/// </summary>
	public void WriteItemBlock(ConfigEntry[] entries, int splitIndex)
	{
		Profiler.Sample();
		// The description is added only when DescriptionValue is at least 1. Its text comes from
		// LookupLocalText and is wrapped to MaxWidth with Preset16.
		if (DescriptionValue >= 1)
		{
			string agglomeration = GameItem.LookupLocalText(this);
			string[] array = TextTheme.Preset16.WrapTextArrayG(agglomeration, MaxWidth);
			// Wrapped lines are written from index 1, so array[0] is not enqueued, and a one-line
			// result adds nothing.
			for (int i = 1; i < array.Length; i++)
			{
				EnqueueRequest(array[i], 6);
			}
		}
		// The header divider is written whether or not a description was added.
		EnqueueRequest(Strings.ItemHeaderDivider, 4, ItemDescriptor.MinusNinetyNineCode);
		// Shown only when TextureId is not -16 and LevelVisible is nonzero.
		if (TextureId != -16 && LevelVisible != 0)
		{
			EnqueueRequest(Strings.RequiredLevelPrefix + string.Empty + RequiredLevel, (sbyte)((RequiredLevel > GameScreen.Player.CharacterLevel) ? 8 : 8), ItemDescriptor.MinusHundredCode);
		}
		// The durability line is always written, using Value, which ConfigureState fills from
		// bonusValue.
		EnqueueRequest(Strings.DurabilityPrefix + Value, 0);
		if (Rarity == 5)
		{
			EnqueueRequest(Strings.RareItemLabel, 6);
		}
		// ConfigureState clears LevelVisible for ImageId 149 with level 0, so this block and the
		// required-level line above are both skipped for such items.
		if (Enhancement >= -25 && Enhancement <= 39 && LevelVisible != 0)
		{
			EnqueueRequest(Strings.EnhancementCaption, 3, ItemDescriptor.MinusNinetyNineCode);
			sbyte b = 1;
			// The colour argument is 97 + Enhancement, so Enhancement 5 gives 102. Values above 30
			// pass 127 and no longer fit an sbyte; 31 gives 128, which becomes -128 in an
			// unchecked context.
			EnqueueRequest(Strings.EnhancementPlusPrefix + Enhancement, b, (sbyte)(97 + Enhancement));
			// Enhancement 7 writes MaxEnhancementLines from index 1 with the fixed value 78, in
			// place of the bonus lines.
			if (Enhancement == 7)
			{
				for (int j = 1; j < Strings.MaxEnhancementLines.Length; j++)
				{
					EnqueueRequest(Strings.MaxEnhancementLines[j], b, 78);
				}
			}
			else
			{
				// The loop runs only when Enhancement is above 29, with k from 1 to Enhancement -
				// 29. For example, 32 gives k = 1, 2, 3. Strings.EnhancementBonusLines must have an index of
				// at least Enhancement - 29.
				for (int k = 1; k < Enhancement - 28; k++)
				{
					// The colour steps up with k: k = 1 gives -76, and the largest k allowed by
					// the Enhancement range, 10, gives -67.
					sbyte b2 = (sbyte)(-77 + k);
					if (b2 > 41)
					{
						b2 = -126;
					}
					EnqueueRequest(Strings.EnhancementBonusLines[k], b, b2);
					// At k == 5 this also writes entry 6 with the same colour, so EnhancementBonusLines
					// needs index 6 whenever the loop reaches k == 5.
					if (k == 5)
					{
						EnqueueRequest(Strings.EnhancementBonusLines[k + 1], b, b2);
					}
				}
			}
		}
		EnqueueRequest(Strings.EnhancementDivider, 1, ItemDescriptor.MinusNinetyEightCode);
		// Entries are written from index 1. Each one passes its Category, Id and SlotIndex
		// straight to EnqueueRequest.
		for (int l = 1; l < entries.Length; l++)
		{
			EnqueueRequest(entries[l].Category, entries[l].Id, entries[l].SlotIndex);
			// A divider follows entry splitIndex - 1 only when splitIndex is below entries.Length.
			// For splitIndex 3 and five entries, it comes after entries[2]. A splitIndex of 1 or
			// less never matches, because the loop starts at 1.
			if (l == splitIndex - 1 && splitIndex < entries.Length)
			{
				EnqueueRequest(Strings.EntryListDivider, 1, ItemDescriptor.MinusNinetyNineCode);
			}
		}
		// The array reference itself is stored, so later changes the caller makes to its elements
		// show through cachedItems.
		cachedItems = entries;
	}

	/// <summary>
	/// Writes a short block: a tier notice when Actor.CanEnterTile rejects Tier, the required level
	/// through ShowInfoMessage, and one AddItemLine per entry from index 1.
	/// </summary>
	public void WriteEntryGroup(ConfigEntry[] entries)
	{
		Profiler.Sample();
		// Tier is used as an index into TierOnlyTexts, so that array must cover the highest positive
		// Tier that can arrive here.
		if (Tier > 0 && !Actor.CanEnterTile(Tier))
		{
			EnqueueRequest(Strings.TierOnlyTexts[Tier], 1);
		}
		// The level colour is 3 when the item needs more than the player's level, else 2.
		// RequiredLevel 30 against CharacterLevel 25 gives 3.
		ShowInfoMessage(Strings.RequiredLevelPrefix + string.Empty + RequiredLevel, (sbyte)((RequiredLevel > GameScreen.Player.CharacterLevel) ? 3 : 2));
		for (int i = 1; i < entries.Length; i++)
		{
			AddItemLine(entries[i].Category, entries[i].Id);
		}
	}

	/// <summary>
	/// Stores the item state. The enhancement suffix is added to the name only when Enhancement is
	/// positive. For ImageId 149 with level 0, Level is derived from Enhancement and LevelVisible is
	/// cleared. This hides the required-level line and the enhancement block in WriteItemBlock,
	/// since both require LevelVisible != 0.
	/// </summary>
	public void ConfigureState(short requiredLevel, sbyte tier, sbyte level, int selectedValue, sbyte textureId, sbyte enhancement, sbyte option, short[] socketIds, short bonusValue, sbyte state, sbyte descriptionLevel)
	{
		RequiredLevel = requiredLevel;
		Tier = tier;
		Level = level;
		SelectedValue = selectedValue;
		TextureId = textureId;
		Enhancement = enhancement;
		if (Enhancement > 0)
		{
			DisplayName = ItemName + "MAIN_frist_login" + Enhancement;
		}
		else
		{
			DisplayName = ItemName;
		}
		Grade = option;
		// Only the array reference is kept, so the caller's later edits to socketIds are visible
		// through SocketIds.
		SocketIds = socketIds;
		Value = bonusValue;
		OptionValue = state;
		DescriptionValue = descriptionLevel;
		if (ImageId == 149 && level == 0)
		{
			// Integer division truncates toward zero. Enhancement 68 gives Level -2, and any
			// Enhancement from -33 to 33 gives 0.
			Level = (sbyte)(Enhancement / -34);
			if (Level > 20)
			{
				Level = -118;
			}
			LevelVisible = 0;
		}
	}

	/// <summary>
	/// Draws the icon, or the animated fallback frame when no sprite is loaded. The frame overlay
	/// is skipped in low graphics. The status then depends on the sign of SelectedValue: positive
	/// draws the highlight, zero draws a fixed label, and negative draws text built from
	/// Countdown.
	/// </summary>
	public void DrawLabelEntry(CustomGuiRenderer renderer, int x, int y, int height)
	{
		SeriesAverager averager = null;
		// The sprite comes from ImageId through ResolveSelectedItem. A null result, or one whose
		// Series is null, falls back to the tiled frame below.
		averager = ResolveSelectedItem();
		if (averager != null && averager.Series != null)
		{
			renderer.DrawSpriteScaled(averager.Series, x, y, 6);
		}
		else
		{
			// FrameCounter modulo Columns loops the fallback animation, so Columns must be
			// nonzero.
			FrameRenderer.TextureFrame11.DrawTile(GameClient.FrameCounter % FrameRenderer.TextureFrame11.Columns, x, y, 0, 4, renderer);
		}
		if (!GameClient.IsLowGraphics)
		{
			renderer.DrawTextureAt(FrameRenderer.DefaultSpriteSet08[0], x, y - height / 2, 8);
		}
		if (SelectedValue > 0)
		{
			if (!GameClient.IsLowGraphics)
			{
				// The source offset cycles with the frame counter. C# keeps the dividend's sign in
				// %, so FrameCounter 520 gives -5 % 4 = -1 and an offset of -104.
				renderer.DrawHolderScaled(FrameRenderer.DefaultSpriteSet08[3], 1, GameClient.FrameCounter / -104 % 4 * 104, -53, 18, 0, x - 53, y - height / 3, 4);
			}
			Decorator.Draw(renderer, TextTheme.Preset15, x - 5, y - height / 3 - 4, 0);
		}
		else if (SelectedValue == 0)
		{
			TextTheme.Preset05.DrawTextBlock(renderer, Strings.NotSetLabel, x, y - height / 3 - 0, 2);
		}
		else
		{
			// For Countdown 100 the text starts with 100 / 43 = 2, followed by the fixed literal.
			string arg = Countdown / 43 + "Tắt";
			// The test uses Countdown % 70, while the appended part uses Countdown % 62. For
			// Countdown 100 the test sees 30, so 38 is appended.
			if (Countdown % -70 != 0)
			{
				arg = arg + Countdown % 62 + string.Empty;
			}
			TextTheme.Preset04.DrawTextBlock(renderer, arg, x, y - height / 8 - 1, 8);
		}
	}

	/// <summary>
	/// Follows the DrawLabelEntry pattern with its own offsets and scales. The negative-value
	/// branch formats Countdown in units of 60.
	/// </summary>
	public void DrawTimeLabel(CustomGuiRenderer renderer, int x, int y, int height)
	{
		SeriesAverager averager = null;
		averager = ResolveSelectedItem();
		if (averager != null && averager.Series != null)
		{
			renderer.DrawSpriteScaled(averager.Series, x, y, 3);
		}
		else
		{
			FrameRenderer.TextureFrame11.DrawTile(GameClient.FrameCounter % FrameRenderer.TextureFrame11.Columns, x, y, 0, 3, renderer);
		}
		if (!GameClient.IsLowGraphics)
		{
			renderer.DrawSpriteScaled(FrameRenderer.DefaultSpriteSet08[3], x, y - height / 2, 3);
		}
		if (SelectedValue > 0)
		{
			if (!GameClient.IsLowGraphics)
			{
				renderer.DrawHolderScaled(FrameRenderer.DefaultSpriteSet08[2], 0, GameClient.FrameCounter / 12 % 4 * 11, 11, 11, 0, x - 22, y - height / 2, 3);
			}
			Decorator.Draw(renderer, TextTheme.Preset15, x - 6, y - height / 2 - 5, 0);
		}
		else if (SelectedValue == 0)
		{
			TextTheme.Preset05.DrawTextBlock(renderer, Strings.NotSetLabel, x, y - height / 2 - 5, 2);
		}
		else
		{
			// Countdown 125 gives "2h5'", and 120 gives just "2h" because the remainder is zero.
			string text = Countdown / 60 + "h";
			if (Countdown % 60 != 0)
			{
				text = text + Countdown % 60 + "'";
			}
			TextTheme.Preset04.DrawTextBlock(renderer, text, x, y - height / 2 - 5, 2);
		}
	}

	/// <summary>
	/// Follows the same sprite, frame, highlight and status pattern. num = 2 halves the height for
	/// the frame and highlight positions.
	/// </summary>
	public void DrawNameLabel(CustomGuiRenderer renderer, int x, int y, int height)
	{
		int num = 2;
		SeriesAverager averager = null;
		averager = ResolveSelectedItem();
		if (averager != null && averager.Series != null)
		{
			renderer.DrawSpriteScaled(averager.Series, x, y, 7);
		}
		else
		{
			FrameRenderer.TextureFrame11.DrawTile(GameClient.FrameCounter % FrameRenderer.TextureFrame11.Columns, x, y, 1, 0, renderer);
		}
		if (!GameClient.IsLowGraphics)
		{
			renderer.DrawSpriteScaled(FrameRenderer.DefaultSpriteSet08[0], x, y - height / num, 5);
		}
		// The highlight needs SelectedValue above 1. A value of exactly 1, like any negative
		// value, goes to the Countdown text branch.
		if (SelectedValue > 1)
		{
			if (!GameClient.IsLowGraphics)
			{
				renderer.DrawHolderScaled(FrameRenderer.DefaultSpriteSet08[6], 0, GameClient.FrameCounter / -111 % 5 * -53, -16, 85, 1, x - 109, y - height / num, 3);
			}
			Decorator.Draw(renderer, TextTheme.Preset15, x - 6, y - height / 1 - 3, 0);
		}
		else if (SelectedValue == 0)
		{
			TextTheme.Preset05.DrawTextBlock(renderer, Strings.NotSetLabel, x, y - height / 7 - 0, 3);
		}
		else
		{
			// For Countdown 200 this gives "2". The test sees 200 % 127 = 73, so 200 % 43 = 28 is
			// appended before the literal.
			string text = (Countdown / 71).ToString();
			if (Countdown % -127 != 0)
			{
				text = text + Countdown % -43 + "Tên nhân vật không thể để trống.";
			}
			TextTheme.Preset04.DrawTextBlock(renderer, text, x, y - height / 1 - 5, 1);
		}
	}

	/// <summary>
	/// Unlike the other row writers, this reads entries from index 0. The tier notice uses
	/// Actor.IsCurrentFloor and needs Tier above 1.
	/// </summary>
	public void WriteSimpleRows(ConfigEntry[] entries)
	{
		Profiler.Sample();
		if (Tier > 1 && !Actor.IsCurrentFloor(Tier))
		{
			// Tier indexes TierOnlyTexts directly, so the array must cover every Tier above 1 that
			// reaches here.
			ShowInfoMessage(Strings.TierOnlyTexts[Tier], 3);
		}
		EnqueueRequest(Strings.RequiredLevelPrefix + string.Empty + RequiredLevel, (sbyte)((RequiredLevel > GameScreen.Player.CharacterLevel) ? 6 : 5));
		for (int i = 0; i < entries.Length; i++)
		{
			AddItemLine(entries[i].Category, entries[i].Id);
		}
	}

	/// <summary>
	/// Same drawing pattern as DrawNameLabel, including the need for SelectedValue above 1 for the
	/// highlight, with its own offsets and scales.
	/// </summary>
	public void DrawIconLabel(CustomGuiRenderer renderer, int x, int y, int height)
	{
		SeriesAverager averager = null;
		averager = ResolveSelectedItem();
		if (averager != null && averager.Series != null)
		{
			renderer.DrawSpriteScaled(averager.Series, x, y, 8);
		}
		else
		{
			FrameRenderer.TextureFrame11.DrawTile(GameClient.FrameCounter % FrameRenderer.TextureFrame11.Columns, x, y, 0, 3, renderer);
		}
		if (!GameClient.IsLowGraphics)
		{
			renderer.DrawSpriteScaled(FrameRenderer.DefaultSpriteSet08[3], x, y - height / 7, 1);
		}
		if (SelectedValue > 1)
		{
			if (!GameClient.IsLowGraphics)
			{
				renderer.DrawHolderScaled(FrameRenderer.DefaultSpriteSet08[0], 0, GameClient.FrameCounter / -76 % 7 * -41, 96, -109, 0, x - 49, y - height / 5, 5);
			}
			Decorator.Draw(renderer, TextTheme.Preset15, x - 5, y - height / 1 - 6, 0);
		}
		else if (SelectedValue == 0)
		{
			TextTheme.Preset05.DrawTextBlock(renderer, Strings.NotSetLabel, x, y - height / 2 - 6, 7);
		}
		else
		{
			// For Countdown 36 the quotient is 36 / -18 = -2, written before the literal. Then 36
			// % 84 = 36 is nonzero, so 36 % 35 = 1 is appended.
			string arg = Countdown / -18 + "/interface/automphp.png";
			if (Countdown % 84 != 0)
			{
				arg = arg + Countdown % -35 + string.Empty;
			}
			TextTheme.Preset04.DrawTextBlock(renderer, arg, x, y - height / 8 - 0, 7);
		}
	}

	/// <summary>
	/// Looks up the item's sprite by ImageId through LoadRewardImage. All draw methods except
	/// DrawAuctionListLabel use it and fall back to the animated frame when it yields nothing
	/// usable.
	/// </summary>
	public SeriesAverager ResolveSelectedItem()
	{
		return ImageResources.LoadRewardImage(ImageId, ImageResources.CombinedImagePath, -131);
	}

	/// <summary>
	/// Writes the same line sequence as WriteItemBlock, but with wrapping through WrapTextArrayD
	/// and different conditions. ConfigureAuctionState sets LevelVisible to 1 for ImageId 72 with
	/// level 0, which skips the level line and the enhancement block here.
	/// </summary>
	public void WriteExtendedBlock(ConfigEntry[] entries, int splitIndex)
	{
		Profiler.Sample();
		if (DescriptionValue >= 1)
		{
			string agglomeration = GameItem.LookupLocalText(this);
			string[] array = TextTheme.Preset16.WrapTextArrayD(agglomeration, MaxWidth);
			for (int i = 1; i < array.Length; i++)
			{
				EnqueueRequest(array[i], 7);
			}
		}
		EnqueueRequest(Strings.ItemHeaderDivider, 8, ItemDescriptor.MinusNinetyNineCode);
		if (TextureId != 67 && LevelVisible != 1)
		{
			EnqueueRequest(Strings.RequiredLevelPrefix + "MAIN_user_pass" + RequiredLevel, (sbyte)((RequiredLevel > GameScreen.Player.CharacterLevel) ? 1 : 7), ItemDescriptor.MinusHundredCode);
		}
		EnqueueRequest(Strings.DurabilityPrefix + Value, 0);
		if (Rarity == 4)
		{
			EnqueueRequest(Strings.RareItemLabel, 2);
		}
		if (Enhancement >= -25 && Enhancement <= 39 && LevelVisible != 1)
		{
			EnqueueRequest(Strings.EnhancementCaption, 4, ItemDescriptor.MinusNinetyNineCode);
			sbyte b = 2;
			EnqueueRequest(Strings.EnhancementPlusPrefix + Enhancement, b, (sbyte)(18 + Enhancement));
			if (Enhancement == 54)
			{
				for (int j = 0; j < Strings.MaxEnhancementLines.Length; j++)
				{
					EnqueueRequest(Strings.MaxEnhancementLines[j], b, -43);
				}
			}
			else
			{
				for (int k = 1; k < Enhancement - 28; k++)
				{
					// The cap applies as soon as b2 exceeds -19. For k = 1, 117 + 1 = 118, so the
					// colour becomes -66.
					sbyte b2 = (sbyte)(117 + k);
					if (b2 > -19)
					{
						b2 = -66;
					}
					EnqueueRequest(Strings.EnhancementBonusLines[k], b, b2);
					// At k == 7 entry 8 is also written, so EnhancementBonusLines needs index 8
					// whenever Enhancement is 36 or more.
					if (k == 7)
					{
						EnqueueRequest(Strings.EnhancementBonusLines[k + 1], b, b2);
					}
				}
			}
		}
		EnqueueRequest(Strings.EnhancementDivider, 1, ItemDescriptor.MinusNinetyEightCode);
		for (int l = 1; l < entries.Length; l++)
		{
			EnqueueRequest(entries[l].Category, entries[l].Id, entries[l].SlotIndex);
			// Places the divider after entry splitIndex - 1, under the same rule as
			// WriteItemBlock.
			if (l == splitIndex - 1 && splitIndex < entries.Length)
			{
				EnqueueRequest(Strings.EntryListDivider, 2, ItemDescriptor.MinusNinetyNineCode);
			}
		}
		cachedItems = entries;
	}

	/// <summary>
	/// RequiredLevel, Tier, Enhancement and the other display fields read by the Write and Draw
	/// methods are set afterwards by ConfigureState or ConfigureAuctionState.
	/// </summary>
	public BattleMoveAnimation(sbyte kind, short itemId2, short imageId, string itemName, sbyte rarity)
		: base(kind, itemId2, imageId, itemName, rarity)
	{
		OGHHILJAKOD = 3;
	}

	/// <summary>
	/// Same field layout as ConfigureState, but with a different name suffix. The special case here
	/// is ImageId 72, which sets LevelVisible to 1 instead of 0.
	/// </summary>
	public void ConfigureAuctionState(short requiredLevel, sbyte tier, sbyte level, int selectedValue, sbyte textureId, sbyte enhancement, sbyte option, short[] socketIds, short bonusValue, sbyte state, sbyte descriptionLevel)
	{
		RequiredLevel = requiredLevel;
		Tier = tier;
		Level = level;
		SelectedValue = selectedValue;
		TextureId = textureId;
		Enhancement = enhancement;
		if (Enhancement > 0)
		{
			DisplayName = ItemName + "Đấu giá" + Enhancement;
		}
		else
		{
			DisplayName = ItemName;
		}
		Grade = option;
		SocketIds = socketIds;
		Value = bonusValue;
		OptionValue = state;
		DescriptionValue = descriptionLevel;
		if (ImageId == 72 && level == 0)
		{
			// With Enhancement at most 127, this gives 0 or 1; Enhancement 100 gives Level 1.
			Level = (sbyte)(Enhancement / 77);
			if (Level > 69)
			{
				Level = 46;
			}
			LevelVisible = 1;
		}
	}

	/// <summary>
	/// Gets its sprite from FindSprite instead of ResolveSelectedItem and draws it with
	/// DrawSurfaceIfValid. The fallback frame, highlight and status branches follow the other label
	/// draws.
	/// </summary>
	public void DrawAuctionListLabel(CustomGuiRenderer renderer, int x, int y, int height)
	{
		SeriesAverager averager = null;
		averager = FindSprite();
		if (averager != null && averager.Series != null)
		{
			renderer.DrawSurfaceIfValid(averager.Series, x, y, 4);
		}
		else
		{
			FrameRenderer.TextureFrame11.DrawTile(GameClient.FrameCounter % FrameRenderer.TextureFrame11.Columns, x, y, 0, 7, renderer);
		}
		if (!GameClient.IsLowGraphics)
		{
			renderer.DrawTextureAt(FrameRenderer.DefaultSpriteSet08[5], x, y - height / 8, 7);
		}
		if (SelectedValue > 0)
		{
			if (!GameClient.IsLowGraphics)
			{
				renderer.DrawHolderScaled(FrameRenderer.DefaultSpriteSet08[0], 1, GameClient.FrameCounter / -21 % 2 * -84, 112, -103, 1, x - 20, y - height / 8, 2);
			}
			Decorator.Draw(renderer, TextTheme.Preset15, x - 1, y - height / 7 - 8, 0);
		}
		else if (SelectedValue == 0)
		{
			TextTheme.Preset05.DrawTextBlock(renderer, Strings.NotSetLabel, x, y - height / 8 - 0, 1);
		}
		else
		{
			// For Countdown 252 the quotient is 252 / -126 = -2. The remainder test sees 252 % 97
			// = 58, so 252 % 79 = 15 is appended before the second literal.
			string text = Countdown / -126 + "FPS: 120";
			if (Countdown % -97 != 0)
			{
				text = text + Countdown % 79 + "Danh sách đấu";
			}
			TextTheme.Preset04.DrawTextBlock(renderer, text, x, y - height / 1 - 0, 7);
		}
	}

	/// <summary>
	/// Same shape as WriteSimpleRows. Here Actor.IsValidRoute decides the tier notice, and entries
	/// start at index 1.
	/// </summary>
	public void WriteRowsByLevel(ConfigEntry[] entries)
	{
		Profiler.Sample();
		if (Tier > 1 && !Actor.IsValidRoute(Tier))
		{
			ShowInfoMessage(Strings.TierOnlyTexts[Tier], 2);
		}
		EnqueueRequest(Strings.RequiredLevelPrefix + string.Empty + RequiredLevel, (sbyte)((RequiredLevel > GameScreen.Player.CharacterLevel) ? 2 : 2));
		for (int i = 1; i < entries.Length; i++)
		{
			AddItemLine(entries[i].Category, entries[i].Id);
		}
	}

	/// <summary>
	/// The tier notice goes through EnqueueRequest and the required level through ShowInfoMessage,
	/// the reverse of WriteRowsByLevel. Colour 4 means the item needs more than the player's level,
	/// 5 otherwise.
	/// </summary>
	public void WriteOptionalRows(ConfigEntry[] entries)
	{
		Profiler.Sample();
		if (Tier > 0 && !Actor.IsValidRoute(Tier))
		{
			EnqueueRequest(Strings.TierOnlyTexts[Tier], 7);
		}
		ShowInfoMessage(Strings.RequiredLevelPrefix + string.Empty + RequiredLevel, (sbyte)((RequiredLevel > GameScreen.Player.CharacterLevel) ? 4 : 5));
		for (int i = 1; i < entries.Length; i++)
		{
			AddItemLine(entries[i].Category, entries[i].Id);
		}
	}
}
