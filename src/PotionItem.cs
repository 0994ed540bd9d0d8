/*
 * PotionItem is a GameItem subtype for potion-like entries. Its readers parse records from an
 * AssetReader into PotionItem objects and cache them in GameItem.ItemCache or GameItem.ConfigCache
 * under the item id's decimal string, sometimes followed by a version number that is saved. The
 * GetOrCreate methods return a cached object, or cache a bare placeholder and send a request for
 * it. The merge methods copy cached template data into entries queued in PotionDataList and pass
 * entries still lacking text to PotionInfoList, which the rename methods drain by TextId. OnUse,
 * the menu builders and the draw methods act on these populated fields.
 */
using System;
public class PotionItem : GameItem
{
    /// <summary>
    /// Several of these values match literals tested elsewhere in this class, such as the
    /// EffectType checks in OnUse and CreateMarkedList and the Kind 4 set by the readers, but that
    /// code compares against the literals, not these names.
    /// </summary>
    public const sbyte KindZero = 0;
	public const sbyte KindOne = 1; 
	public const sbyte KindTwo = 2;
	public const sbyte KindThree = 3; 
	public const sbyte KindFour = 4; 
	public const sbyte KindTwelve = 12;
	public const sbyte KindNinetySix = 96; 
	public const sbyte KindNinetySeven = 97;
	public const sbyte KindNinetyEight = 98;
	public const sbyte KindNinetyNine = 99;
	public const sbyte KindOneHundred = 100;
	public const sbyte KindOneHundredOne = 101;
	public const sbyte KindOneHundredTwo = 102;
	public const sbyte KindOneHundredThree = 103;
	public const sbyte KindOneHundredFour = 104;
	public const sbyte KindOneHundredFive = 105;
	public const sbyte KindOneHundredSix = 106; 
	public const sbyte KindForty = 40; 
	public const sbyte KindEightyFour = 84; 
	/// <summary>
	/// Holds the same value as KindOneHundred, so the two names compare equal.
	/// </summary>
	public const sbyte KindOneHundredAlt = 100;
	/// <summary>
	/// Queue of entries waiting for template data; MergeTemplates and MergeInfoTemplates remove
	/// each entry once its cached template is found.
	/// </summary>
	public static ObjectList PotionDataList = new ObjectList("Potion.vecPotionDonotData");
	/// <summary>
	/// Queue of entries whose text could not be loaded from their TextId; the rename methods fill
	/// the text and remove them.
	/// </summary>
	public static ObjectList PotionInfoList = new ObjectList("Potion.vecPotionDonotInfo");
	public short Rank;
	/// <summary>
	/// Marks objects built as templates; the merge methods copy data only from cache entries with
	/// this flag set.
	/// </summary>
	public bool IsTemplate;
	public static NamedTable PotionLock = new NamedTable();
	/// <summary>
	/// Walks PotionInfoList and, for every entry whose TextId matches, sets Text, adds its lines
	/// and removes it. Each removal steps the index back so the entry shifted into the freed slot
	/// is checked next: with [A(5), B(5), C(7)] and textId 5, A is removed at 0, B then sits at 0
	/// and is removed, and C is checked at 0 and kept.
	/// </summary>
	public static void RenameInfoById(short textId, string text)
	{
		for (int index = 0; index < PotionInfoList.CountSafe(); index++)
		{
			PotionItem potion = (PotionItem)PotionInfoList.PickAt(index);
			if (potion.TextId == textId)
			{
				potion.Text = text;
				potion.AddLines(text);
				PotionInfoList.DeleteValue(potion);
				index--;
			}
		}
	}
	/// <summary>
	/// Looks up ItemCache by the id's decimal string. On a miss it caches a placeholder holding
	/// only ItemId2 before sending request 4, so later calls find the placeholder and send no
	/// repeat request. Callers may therefore get an object whose other fields are unset until data
	/// arrives.
	/// </summary>
	public static PotionItem GetOrCreateItem(short itemId)
	{
		PotionItem potion = (PotionItem)GameItem.ItemCache.GetValue(itemId.ToString() ?? "");
		if (potion == null)
		{
			potion = new PotionItem(itemId);
			GameItem.ItemCache.SetValue(itemId.ToString() ?? "", potion);
			GameActionSender.GetInstance().SendSbyteShortB(4, itemId);
		}
		return potion;
	}
	public PotionItem(sbyte kind, short itemId, short imageId, string itemName, sbyte rarity) : base(kind, itemId, imageId, itemName, rarity)
	{
		// Stage starts at 0 for items built from full record data.
		Stage = 0;
	}
	/// <summary>
	/// An image id of -1 means no image and returns null without calling ImageResources; other ids
	/// load from the clan path.
	/// </summary>
	public static SeriesAverager LoadSpriteById(short imageId)
	{
		if (imageId == -1)
		{
			return null;
		}
		return ImageResources.LoadImageById(imageId, ImageResources.ClanPath, 7000);
	}
	/// <summary>
	/// A null reader means no local data, so data request 28 (source 4) or 29 (source 8) is sent
	/// instead. Otherwise the stream holds a count, then that many records, then an optional
	/// version. Each record becomes a kind 4 template and goes to ItemCache for source 4 or
	/// ConfigCache for source 8; any other source parses records but stores none. An exception ends
	/// parsing silently, and records cached before it remain.
	/// </summary>
	public static void ReadClanEntries(AssetReader reader, bool saveVersion, sbyte source)
	{
		if (reader == null)
		{
			if (source == 4)
			{
				GameActionSender.GetInstance().GetData(28);
			}
			if (source == 8)
			{
				GameActionSender.GetInstance().GetData(29);
			}
			return;
		}
		try
		{
			// A count of zero or less reads no records, and the version is still read when
			// saveVersion is set.
			short count = reader.ReadInt16BigEndian();
			for (int i = 0; i < count; i++)
			{
				short itemId = reader.ReadInt16BigEndian();
				short imageId = reader.ReadInt16BigEndian();
				string itemName = reader.ReadString();
				short textId = -1;
				string text = "";
				// Field order must match the stream exactly: source 4 records carry a TextId and
				// no text string, while other sources carry a text string and leave TextId at -1.
				if (source == 4)
				{
					textId = reader.ReadInt16BigEndian();
				}
				else
				{
					text = reader.ReadString();
				}
				int price = reader.ReadIndex();
				short requiredLevel = reader.ReadInt16BigEndian();
				sbyte rarity = reader.ReadRawSByte();
				sbyte effectType = reader.ReadRawSByte();
				short cooldownDuration = reader.ReadInt16BigEndian();
				short remainingTime = reader.ReadInt16BigEndian();
				short rank = reader.ReadInt16BigEndian();
				string description = reader.ReadString();
				PotionItem potion = PotionItem.CreateTemplateWithCount(4, itemId, imageId, itemName, text, rarity, price, requiredLevel, effectType, cooldownDuration, remainingTime, rank, description);
				potion.TextId = textId;
				if (source == 4)
				{
					GameItem.ItemCache.SetValue(itemId + "", potion);
				}
				if (source == 8)
				{
					GameItem.ConfigCache.SetValue(itemId + "", potion);
				}
			}
			// The version short follows the last record, so it can only be read after the loop has
			// consumed every record.
			if (saveVersion)
			{
				if (source == 4)
				{
					GameActionSender.PotionDataVersion = reader.ReadInt16BigEndian();
					ClientSession.SaveMainImage(GameActionSender.PotionDataVersion, "VerdataPotion");
				}
				if (source == 8)
				{
					GameActionSender.ClanPotionDataVersion = reader.ReadInt16BigEndian();
					ClientSession.SaveMainImage(GameActionSender.ClanPotionDataVersion, "VerdataPotionClan");
				}
			}
			reader.Close();
		}
		catch (Exception ex)
		{
		}
	}
	/// <summary>
	/// Draws the base overlay, then, when Stars is zero or more, a fill sprite and the Stars number
	/// at fixed offsets of 18 and 13 below y plus offsetY.
	/// </summary>
	public override void DrawStackCount(CustomGuiRenderer renderer, int x, int y, int width, int offsetY)
	{
		base.DrawOverlay(renderer, x, y, width);
		if (this.Stars >= 0)
		{
			renderer.DrawSpriteScaled(FrameRenderer.FillSprite19, x, y + 18 + offsetY, 3);
			TextTheme.Preset11.DrawTextBlock(renderer, this.Stars.ToString() ?? "", x, y + 13 + offsetY, 2);
		}
	}
	/// <summary>
	/// Placeholder constructor used by the GetOrCreate methods; only ItemId2 is set.
	/// </summary>
	public PotionItem(short itemId)
	{
		this.ItemId2 = itemId;
	}
	/// <summary>
	/// Builds the same object as CreateTemplateWithCount but with IsTemplate false, so merge
	/// methods never copy from it.
	/// </summary>
	public static PotionItem CreateInstance(sbyte kind, short itemId, short imageId, string itemName, string text, sbyte rarity, int price, short requiredLevel, sbyte effectType, short cooldownDuration, short remainingTime, short rank, string description)
	{
		return new PotionItem(kind, itemId, imageId, itemName, rarity)
		{
			Text = text,
			Price = price,
			RequiredLevel = requiredLevel,
			EffectType = effectType,
			CooldownDuration = cooldownDuration,
			Rank = rank,
			RemainingTime = remainingTime,
			Description = description,
			IsTemplate = false
		};
	}
	/// <summary>
	/// Visible items draw the clan sprite's animation when it loads with a series; otherwise they
	/// draw a looping frame of TextureFrame11. For example, with 4 frames and FrameCounter 10 the
	/// frame is 10 % 4 = 2. Items that are not visible draw the base overlay plus DrawExtra.
	/// </summary>
	public override void DrawOverlay(CustomGuiRenderer renderer, int x, int y, int width)
	{
		if (this.Visible)
		{
			SeriesAverager sprite = PotionItem.LoadSpriteById(this.ImageId);
			if (sprite != null && sprite.Series != null)
			{
				DrawAnimation(renderer, sprite, x, y);
				return;
			}
			FrameRenderer.TextureFrame11.DrawFrame(GameClient.FrameCounter % FrameRenderer.TextureFrame11.FrameCount, x, y, 0, 3, renderer);
			return;
		}
		else
		{
			base.DrawOverlay(renderer, x, y, width);
			DrawExtra(renderer, x, y, width);
			// Image ids 210 to 239 and 319 to 324 get an extra TextureFrame52 layer that advances
			// by SecondCounter instead of FrameCounter.
			if ((this.ImageId >= 210 && this.ImageId <= 239) || (this.ImageId >= 319 && this.ImageId <= 324))
			{
				FrameRenderer.TextureFrame52.DrawFrame(GameClient.SecondCounter % FrameRenderer.TextureFrame52.FrameCount, x, y, 0, 3, renderer);
			}
			return;
		}
	}
	/// <summary>
	/// Reads a single record with no count or version. It builds a kind 7 object but clears
	/// IsTemplate, so merges skip it. Source 1 stores to ItemCache and source 2 to ConfigCache;
	/// with source 7 the record is parsed but stored in neither cache.
	/// </summary>
	public static void ReadWantedOrder(AssetReader reader, sbyte source)
	{
		try
		{
			short itemId = reader.ReadInt16BigEndian();
			short imageId = reader.ReadInt16BigEndian();
			string itemName = reader.ReadString();
			short textId = -1;
			// The default text survives only for source 7, because every other source overwrites
			// it from the stream.
			string text = "Đấu trường";
			if (source == 7)
			{
				textId = reader.ReadInt16BigEndian();
			}
			else
			{
				text = reader.ReadString();
			}
			int price = reader.ReadIndex();
			short requiredLevel = reader.ReadInt16BigEndian();
			sbyte rarity = reader.ReadSByte();
			sbyte effectType = reader.ReadSByte();
			short cooldownDuration = reader.ReadInt16BigEndian();
			short remainingTime = reader.ReadInt16BigEndian();
			short rank = reader.ReadInt16BigEndian();
			string description = reader.ReadString();
			PotionItem potion = PotionItem.CreateTemplateWithCount(7, itemId, imageId, itemName, text, rarity, price, requiredLevel, effectType, cooldownDuration, remainingTime, rank, description);
			potion.TextId = textId;
			potion.IsTemplate = false;
			if (source == 1)
			{
				GameItem.ItemCache.SetValue(itemId.ToString() ?? "Lệnh Truy Nã Đã Phát", potion);
			}
			if (source == 2)
			{
				GameItem.ConfigCache.SetValue(itemId.ToString() ?? "Bonus Gift - ", potion);
			}
			reader.Close();
		}
		catch (Exception ex)
		{
		}
	}
	/// <summary>
	/// Same step-back removal as RenameInfoById, using the TotalCount, GetEntryAt and CullItem list
	/// methods.
	/// </summary>
	public static void RenamePotionsById(short textId, string text)
	{
		for (int index = 0; index < PotionInfoList.TotalCount(); index++)
		{
			PotionItem potion = (PotionItem)PotionInfoList.GetEntryAt(index);
			if (potion.TextId == textId)
			{
				potion.Text = text;
				potion.AddLines(text);
				PotionInfoList.CullItem(potion);
				index--;
			}
		}
	}
	/// <summary>
	/// Constructor for a known item: it sets kind, id, star value and wrapped state, and fills no
	/// stats.
	/// </summary>
	public PotionItem(sbyte kind, short itemId, short stars, bool wrapped)
	{
		this.Kind = kind;
		this.ItemId2 = itemId;
		this.Stars = stars;
		this.Wrapped = wrapped;
	}
	/// <summary>
	/// Same stream layout and cache routing as ReadClanEntries, except that price is a 16-bit short
	/// and objects come from CreateTemplate. With a null reader it sends request 25 (source 4) or
	/// 18 (source 8).
	/// </summary>
	public static void ReadVerdataPotions(AssetReader reader, bool saveVersion, sbyte source)
	{
		if (reader == null)
		{
			if (source == 4)
			{
				GameActionSender.GetInstance().GetData(25);
			}
			if (source == 8)
			{
				GameActionSender.GetInstance().GetData(18);
			}
			return;
		}
		try
		{
			short count = reader.ReadInt16BigEndian();
			for (int i = 0; i < count; i++)
			{
				short itemId = reader.ReadInt16BigEndian();
				short imageId = reader.ReadInt16BigEndian();
				string itemName = reader.ReadString();
				short textId = -1;
				string text = "";
				if (source == 4)
				{
					textId = reader.ReadInt16BigEndian();
				}
				else
				{
					text = reader.ReadString();
				}
				// Price is two bytes here, where ReadClanEntries uses ReadIndex; reading the wrong
				// width would shift every later field.
				short price = reader.ReadInt16BigEndian();
				short requiredLevel = reader.ReadInt16BigEndian();
				sbyte rarity = reader.ReadRawSByte();
				sbyte effectType = reader.ReadRawSByte();
				short cooldownDuration = reader.ReadInt16BigEndian();
				short remainingTime = reader.ReadInt16BigEndian();
				short rank = reader.ReadInt16BigEndian();
				string description = reader.ReadString();
				PotionItem potion = PotionItem.CreateTemplate(4, itemId, imageId, itemName, text, rarity, price, requiredLevel, effectType, cooldownDuration, remainingTime, rank, description);
				potion.TextId = textId;
				if (source == 4)
				{
					GameItem.ItemCache.SetValue(itemId + "", potion);
				}
				if (source == 8)
				{
					GameItem.ConfigCache.SetValue(itemId + "", potion);
				}
			}
			if (saveVersion)
			{
				if (source == 4)
				{
					GameActionSender.PotionDataVersion = reader.ReadInt16BigEndian();
					ClientSession.SaveMainImage(GameActionSender.PotionDataVersion, "VerdataPotion");
				}
				if (source == 8)
				{
					GameActionSender.ClanPotionDataVersion = reader.ReadInt16BigEndian();
					ClientSession.SaveMainImage(GameActionSender.ClanPotionDataVersion, "VerdataPotionClan");
				}
			}
			reader.Close();
		}
		catch (Exception ex)
		{
		}
	}
	/// <summary>
	/// Linear scan of GetItem.SheetOffsetsA for ItemId2; a null array returns false.
	/// CreateMarkedList uses it to offer the special command on tab 5.
	/// </summary>
	public bool IsInRestrictedList()
	{
		if (GameItem.SheetOffsetsA != null)
		{
			for (int i = 0; i < GameItem.SheetOffsetsA.Length; i++)
			{
				if (this.ItemId2 == GameItem.SheetOffsetsA[i])
				{
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Copies the stats and derives CooldownId as 500 + EffectType, so EffectType 1 gives 501 and 2
	/// gives 502. All potions with the same effect type therefore share one cooldown slot in OnUse.
	/// DisplayName gains " +n" only when Enhancement is positive: Enhancement 3 on "X" gives "X
	/// +3".
	/// </summary>
	public void ApplyStatsBase(int price, short requiredLevel, short remainingTime, short rank, short cooldownDuration, sbyte effectType, string description)
	{
		this.Price = price;
		this.RequiredLevel = requiredLevel;
		this.RemainingTime = remainingTime;
		this.Rank = rank;
		this.CooldownDuration = cooldownDuration;
		this.EffectType = effectType;
		this.Description = description;
		this.CooldownId = (short)(500 + EffectType);
		if (this.Enhancement > 0)
		{
			this.DisplayName = this.ItemName + " +" + string.Concat(this.Enhancement);
		}
		else
		{
			this.DisplayName = this.ItemName;
		}
	}
	/// <summary>
	/// Builds a visible, wrapped kind 4 item from the given text. Description is the level-free
	/// string when requiredLevel is 0 and the level string otherwise.
	/// </summary>
	public PotionItem(short itemId, short imageId, string itemName, string text, short requiredLevel)
	{
		this.ItemId2 = itemId;
		this.ImageId = imageId;
		this.ItemName = itemName;
		this.DisplayName = itemName;
		this.Text = text;
		this.RequiredLevel = requiredLevel;
		this.Kind = 4;
		this.Wrapped = true;
		this.AddLines(text);
		this.Visible = true;
		if (requiredLevel == 0)
		{
			this.Description = Strings.LevelFreeDescription;
		}
		else
		{
			this.Description = Strings.LevelDescription;
		}
	}
	/// <summary>
	/// The checks run in a fixed order. Kind 8 sends request 14 and starts no cooldown. EffectType
	/// 40 with its slot inactive needs an aim target. Zone type 4 blocks effect types 1 and 2, and
	/// an active cooldown blocks everything. Full HP or full MP blocks types 1 or 2. Only then is
	/// the use sent and the cooldown started.
	/// </summary>
	public override void OnUse()
	{
		if (this.Kind == 8)
		{
			GameActionSender.GetInstance().SendTypedStringItemB(14, "", this.ItemId2, this.Kind);
			return;
		}
		// If effect 40's slot is still active, this branch is skipped and the general cooldown
		// check below returns without doing anything.
		if (this.EffectType == 40 && FrameSprite.GetOrCreateSprite16(CooldownId).IsInactive())
		{
			short targetId = GameScreen.FindTargetAim();
			if (targetId == -1)
			{
				GameClient.ShowMessage(Strings.NoTargetMessage);
			}
			else
			{
				GameActionSender.GetInstance().SendTwoShortsB(this.ItemId2, targetId);
			}
			// The cooldown starts even when no target was found and nothing was sent.
			Actor.SetSpeciesStats(CooldownId, CooldownDuration, true, 0);
			return;
		}
		if (((GameScreen.Player.ZoneType == 4 && (this.EffectType == 1 || this.EffectType == 2)) || !FrameSprite.GetOrCreateSprite16(CooldownId).IsInactive()))
		{
			return;
		}
		if (this.EffectType == 1 && GameScreen.Player.HitPoints == GameScreen.Player.MaxHp)
		{
			GameScreen3.ShowMessage(Strings.HpFullMessage, TextTheme.Preset15);
			return;
		}
		if (this.EffectType == 2 && GameScreen.Player.Mp == GameScreen.Player.MaxMp)
		{
			GameScreen3.ShowMessage(Strings.MpFullMessage, TextTheme.Preset15);
			return;
		}
		GameActionSender.GetInstance().SendShortOnlyC(this.ItemId2);
		if (this.EffectType == 3 || this.EffectType == 4)
		{
			// Effect types 3 and 4 are kept as the pending item so the option dialog can act on
			// them after the use is sent.
			OptionDialog.PendingItem = this;
		}
		Actor.SetSpeciesStats(CooldownId, CooldownDuration, true, 0);
	}
	public static void RenameItemsById(short textId, string text)
	{
		for (int index = 0; index < PotionInfoList.CountNullSafe(); index++)
		{
			PotionItem potion = (PotionItem)PotionInfoList.LookupAt(index);
			if (potion.TextId == textId)
			{
				potion.Text = text;
				potion.AddLines(text);
				PotionInfoList.UnlinkItem(potion);
				index--;
			}
		}
	}
	/// <summary>
	/// Same cache-or-placeholder pattern as GetOrCreateItem, but it sends request 1.
	/// </summary>
	public static PotionItem GetOrCreateIcon(short itemId)
	{
		PotionItem potion = (PotionItem)GameItem.ItemCache.GetValue(itemId.ToString() ?? "Quên mật khẩu");
		if (potion == null)
		{
			potion = new PotionItem(itemId);
			GameItem.ItemCache.SetValue(itemId.ToString() ?? "/bg/sea0.png", potion);
			GameActionSender.GetInstance().SendSbyteShortB(1, itemId);
		}
		return potion;
	}
	/// <summary>
	/// Returns null for image id -1, and also when loading from the potion path throws, since the
	/// exception is swallowed with sprite still null.
	/// </summary>
	public override SeriesAverager GetThumbnail()
	{
		SeriesAverager sprite = null;
		try
		{
			if (this.ImageId == -1)
			{
				return null;
			}
			sprite = ImageResources.LoadImageById(this.ImageId, ImageResources.PotionPath, 2000);
		}
		catch (Exception ex)
		{
		}
		return sprite;
	}
	/// <summary>
	/// Same as ApplyStatsBase except CooldownId is EffectType - 110 (EffectType 1 gives -109) and a
	/// different literal joins the name and enhancement.
	/// </summary>
	public void ApplyStatsAlt(int price, short requiredLevel, short remainingTime, short rank, short cooldownDuration, sbyte effectType, string description)
	{
		this.Price = price;
		this.RequiredLevel = requiredLevel;
		this.RemainingTime = remainingTime;
		this.Rank = rank;
		this.CooldownDuration = cooldownDuration;
		this.EffectType = effectType;
		this.Description = description;
		this.CooldownId = (short)(-110 + EffectType);
		if (this.Enhancement > 0)
		{
			this.DisplayName = this.ItemName + "/bg/b16" + string.Concat(this.Enhancement);
		}
		else
		{
			this.DisplayName = this.ItemName;
		}
	}
	/// <summary>
	/// Same as LoadSpriteById, but it loads from the big clan image path.
	/// </summary>
	public static SeriesAverager LoadIconById(short imageId)
	{
		if (imageId == -1)
		{
			return null;
		}
		return ImageResources.LoadImageById(imageId, ImageResources.ClanBigPath, 22000);
	}
	/// <summary>
	/// For each queued entry it fetches the cached object with the same id and, if that object is a
	/// template, copies image, name, rarity and stats into the entry, then dequeues it with an
	/// index step-back. Entries whose cached object is not yet a template stay queued for a later
	/// call. A cache object must exist for every queued id, because IsTemplate is read without a
	/// null check.
	/// </summary>
	public static void MergeTemplates()
	{
		for (int index = 0; index < PotionDataList.CountNullSafe(); index++)
		{
			PotionItem potion = (PotionItem)PotionDataList.GetItemAt(index);
			PotionItem template = (PotionItem)GameItem.ItemCache.GetValue(potion.ItemId2.ToString() ?? "Hình nền");
			if (template.IsTemplate)
			{
				potion.ImageId = template.ImageId;
				potion.ItemName = template.ItemName;
				potion.Rarity = template.Rarity;
				potion.ApplyStatsBase(template.Price, template.RequiredLevel, template.RemainingTime, template.Rank, template.CooldownDuration, template.EffectType, template.Description);
				// Entries whose text cannot be loaded from the template's TextId move to
				// PotionInfoList, where a later rename call fills them.
				if (!potion.TryLoadTextFlag(template.TextId))
				{
					PotionItem.PotionInfoList.AppendItem(potion);
				}
				PotionItem.PotionDataList.DeleteItemAt(index);
				index--;
			}
		}
	}
	/// <summary>
	/// Offers the battle scene's action button only when that scene and button exist and the mode
	/// is one of those listed. Mode 2 applies only to items 323 and 339, and mode 19 only to item
	/// 457; every other case returns an empty list.
	/// </summary>
	public override ObjectList CreateNullFrames()
	{
		ObjectList list = new ObjectList();
		if (BattleScene2.Instance != null && BattleScene2.Instance.ActionButton != null && (BattleScene2.Instance.Mode == 1 || BattleScene2.Instance.Mode == 4 || BattleScene2.Instance.Mode == 8 || BattleScene2.Instance.Mode == 10 || BattleScene2.Instance.Mode == 11 || BattleScene2.Instance.Mode == 13 || BattleScene2.Instance.Mode == 14 || (BattleScene2.Instance.Mode == 2 && (this.ItemId2 == 323 || this.ItemId2 == 339)) || (BattleScene2.Instance.Mode == 19 && this.ItemId2 == 457) || BattleScene2.Instance.Mode == 21))
		{
			RuntimeUtils.LogEntry("Kich annnnn potion");
			list.PushBack(BattleScene2.Instance.ActionButton);
		}
		return list;
	}
	/// <summary>
	/// Builds the command list for a tab; tabs not handled below, such as 3, return an empty list.
	/// The CombatMenu commands are shared objects, so setting their Name here changes them for
	/// every later menu that uses them.
	/// </summary>
	public override ObjectList CreateMarkedList(sbyte tab)
	{
		ObjectList list = new ObjectList();
		switch (tab)
		{
		case 0:
			if (this.IsBound)
			{
				GameClient.CombatMenu.BoundCommand.Name = Strings.BoundCaption;
				list.PushBack(GameClient.CombatMenu.BoundCommand);
			}
			// Description must be non-null here, and the literal text "null" counts as having no
			// description.
			if (this.Description.CompareTo("null") != 0)
			{
				GameClient.CombatMenu.DescriptionCommand.Name = this.Description;
				list.PushBack(GameClient.CombatMenu.DescriptionCommand);
			}
			// Only these effect types can be bound to a hotkey; type 12 gets use-all in place of
			// use.
			if (this.EffectType == 1 || this.EffectType == 2 || this.EffectType == 40 || this.EffectType == 84 || this.EffectType == 100)
			{
				list.PushBack(GameClient.CombatMenu.HotkeyCommand);
			}
			if (this.EffectType == 12)
			{
				list.PushBack(GameClient.CombatMenu.UseAllCommand);
			}
			else
			{
				list.PushBack(GameClient.CombatMenu.UseCommand);
			}
			break;
		case 1:
			list.PushBack(GameClient.CombatMenu.TakeCommand);
			break;
		case 2:
			list.PushBack(GameClient.CombatMenu.StoreCommand);
			// Items 44 to 79 can also be split; ResolveEmptyItems uses the same range.
			if (this.ItemId2 >= 44 && this.ItemId2 <= 79)
			{
				list.PushBack(GameClient.CombatMenu.SplitCommand);
			}
			break;
		case 4:
			list.PushBack(GameClient.CombatMenu.DescriptionCommand);
			break;
		case 5:
			if (((this.ItemId2 >= 310 && this.ItemId2 <= 315) || this.ItemId2 == 339 || this.IsInRestrictedList()))
			{
				list.PushBack(GameClient.SecondaryCombatMenu.SpecialCommand);
			}
			break;
		}
		return list;
	}
	/// <summary>
	/// Draws only the base overlay and DrawExtra, without the visible-item animation or the
	/// range-based TextureFrame52 layer in DrawOverlay.
	/// </summary>
	public void DrawWithOverlay(CustomGuiRenderer renderer, int x, int y, int width)
	{
		base.DrawOverlay(renderer, x, y, width);
		DrawExtra(renderer, x, y, width);
	}
	/// <summary>
	/// Same scan as IsInRestrictedList, with the same false result for a null array.
	/// </summary>
	public bool IsAllowedItem()
	{
		if (GameItem.SheetOffsetsA != null)
		{
			for (int i = 0; i < GameItem.SheetOffsetsA.Length; i++)
			{
				if (this.ItemId2 == GameItem.SheetOffsetsA[i])
				{
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// With a null reader, only source 2 sends anything: name error 61, then data request -100.
	/// Records are built with CreateInstance as non-template kind 8, and TextId is read only for
	/// source 3. For source 2 the same object goes into both caches. The version is read only for
	/// sources 7 and 3, so source 2 with saveVersion reads none.
	/// </summary>
	public static void ReadSplitItems(AssetReader reader, bool saveVersion, sbyte source)
	{
		if (reader == null)
		{
			if (source == 2)
			{
				GameActionSender.GetInstance().SendNameError(61);
			}
			if (source == 2)
			{
				GameActionSender.GetInstance().GetData(-100);
			}
			return;
		}
		try
		{
			short count = reader.ReadInt16BigEndian();
			for (int i = 0; i < count; i++)
			{
				short itemId = reader.ReadInt16BigEndian();
				short imageId = reader.ReadInt16BigEndian();
				string itemName = reader.ReadString();
				short textId = -1;
				string text = "Tách vật phẩm";
				if (source == 3)
				{
					textId = reader.ReadInt16BigEndian();
				}
				else
				{
					text = reader.ReadString();
				}
				int price = reader.ReadIndex();
				short requiredLevel = reader.ReadInt16BigEndian();
				sbyte rarity = reader.ReadSByte();
				sbyte effectType = reader.ReadRawSByte();
				short cooldownDuration = reader.ReadInt16BigEndian();
				short remainingTime = reader.ReadInt16BigEndian();
				short rank = reader.ReadInt16BigEndian();
				string description = reader.ReadString();
				PotionItem potion = PotionItem.CreateInstance(8, itemId, imageId, itemName, text, rarity, price, requiredLevel, effectType, cooldownDuration, remainingTime, rank, description);
				potion.TextId = textId;
				if (source == 2)
				{
					GameItem.ItemCache.SetValue(itemId.ToString() ?? "Tự dùng hồi sinh", potion);
				}
				if (source == 2)
				{
					GameItem.ConfigCache.SetValue(itemId.ToString() ?? "Hủy", potion);
				}
			}
			if (saveVersion)
			{
				if (source == 7)
				{
					GameActionSender.PotionDataVersion = reader.ReadInt16BigEndian();
					ClientSession.SaveMainImage(GameActionSender.PotionDataVersion, "Nami 2");
				}
				if (source == 3)
				{
					GameActionSender.ClanPotionDataVersion = reader.ReadInt16BigEndian();
					ClientSession.SaveBlackPirateImage(GameActionSender.ClanPotionDataVersion, "Navigator");
				}
			}
			reader.Close();
		}
		catch (Exception ex)
		{
		}
	}
	/// <summary>
	/// Template factory for streams with a two-byte price; the result has IsTemplate set so merges
	/// can copy from it.
	/// </summary>
	public static PotionItem CreateTemplate(sbyte kind, short itemId, short imageId, string itemName, string text, sbyte rarity, short price, short requiredLevel, sbyte effectType, short cooldownDuration, short remainingTime, short rank, string description)
	{
		return new PotionItem(kind, itemId, imageId, itemName, rarity)
		{
			Text = text,
			Price = price,
			RequiredLevel = requiredLevel,
			EffectType = effectType,
			CooldownDuration = cooldownDuration,
			Rank = rank,
			RemainingTime = remainingTime,
			Description = description,
			IsTemplate = true
		};
	}
	/// <summary>
	/// Tab 101 gets exit and back buttons; any other tab gets refresh for visible items and sell
	/// for items that are not visible.
	/// </summary>
	public override ObjectList CreateCopiedList(sbyte tab)
	{
		ObjectList list = new ObjectList();
		if (tab == 101)
		{
			list.PushBack(ShopTab.ExitButton);
			list.PushBack(ShopTab.BackButton);
		}
		else if (this.Visible)
		{
			list.PushBack(ShopTab.RefreshButton);
		}
		else
		{
			list.PushBack(ShopTab.SellButton);
		}
		return list;
	}
	/// <summary>
	/// Template factory taking an int price, matching readers that use ReadIndex for price.
	/// </summary>
	public static PotionItem CreateTemplateWithCount(sbyte kind, short itemId, short imageId, string itemName, string text, sbyte rarity, int price, short requiredLevel, sbyte effectType, short cooldownDuration, short remainingTime, short rank, string description)
	{
		return new PotionItem(kind, itemId, imageId, itemName, rarity)
		{
			Text = text,
			Price = price,
			RequiredLevel = requiredLevel,
			EffectType = effectType,
			CooldownDuration = cooldownDuration,
			Rank = rank,
			RemainingTime = remainingTime,
			Description = description,
			IsTemplate = true
		};
	}
	/// <summary>
	/// Cache-or-placeholder pattern like GetOrCreateItem, but the request goes through
	/// SendSbyteShortG with code 6.
	/// </summary>
	public static PotionItem GetOrCreateApprentice(short itemId)
	{
		PotionItem potion = (PotionItem)GameItem.ItemCache.GetValue(itemId.ToString() ?? "Bái sư");
		if (potion == null)
		{
			potion = new PotionItem(itemId);
			GameItem.ItemCache.SetValue(itemId.ToString() ?? ": ", potion);
			GameActionSender.GetInstance().SendSbyteShortG(6, itemId);
		}
		return potion;
	}
	/// <summary>
	/// Cache-or-placeholder pattern that sends request 5.
	/// </summary>
	public static PotionItem GetOrCreatePotential(short itemId)
	{
		PotionItem potion = (PotionItem)GameItem.ItemCache.GetValue(itemId.ToString() ?? "Potential");
		if (potion == null)
		{
			potion = new PotionItem(itemId);
			GameItem.ItemCache.SetValue(itemId.ToString() ?? "MAIN_SOUND", potion);
			GameActionSender.GetInstance().SendSbyteShortB(5, itemId);
		}
		return potion;
	}
	/// <summary>
	/// CooldownId is 173 + EffectType here. The enhancement suffix needs Enhancement above 1, so an
	/// item at Enhancement 1 shows its plain name.
	/// </summary>
	public void ApplyStatsLevel(int price, short requiredLevel, short remainingTime, short rank, short cooldownDuration, sbyte effectType, string description)
	{
		this.Price = price;
		this.RequiredLevel = requiredLevel;
		this.RemainingTime = remainingTime;
		this.Rank = rank;
		this.CooldownDuration = cooldownDuration;
		this.EffectType = effectType;
		this.Description = description;
		this.CooldownId = (short)(173 + EffectType);
		if (this.Enhancement > 1)
		{
			this.DisplayName = this.ItemName + "  +" + string.Concat(this.Enhancement);
		}
		else
		{
			this.DisplayName = this.ItemName;
		}
	}
	/// <summary>
	/// Reads one kind 4 template record with no count or version and routes it by source exactly as
	/// ReadClanEntries does.
	/// </summary>
	public static void ReadTemplateEntries(AssetReader reader, sbyte source)
	{
		try
		{
			short itemId = reader.ReadInt16BigEndian();
			short imageId = reader.ReadInt16BigEndian();
			string itemName = reader.ReadString();
			short textId = -1;
			string text = "";
			if (source == 4)
			{
				textId = reader.ReadInt16BigEndian();
			}
			else
			{
				text = reader.ReadString();
			}
			int price = reader.ReadIndex();
			short requiredLevel = reader.ReadInt16BigEndian();
			sbyte rarity = reader.ReadRawSByte();
			sbyte effectType = reader.ReadRawSByte();
			short cooldownDuration = reader.ReadInt16BigEndian();
			short remainingTime = reader.ReadInt16BigEndian();
			short rank = reader.ReadInt16BigEndian();
			string description = reader.ReadString();
			PotionItem potion = PotionItem.CreateTemplateWithCount(4, itemId, imageId, itemName, text, rarity, price, requiredLevel, effectType, cooldownDuration, remainingTime, rank, description);
			potion.TextId = textId;
			potion.IsTemplate = true;
			if (source == 4)
			{
				GameItem.ItemCache.SetValue(itemId + "", potion);
			}
			if (source == 8)
			{
				GameItem.ConfigCache.SetValue(itemId + "", potion);
			}
			reader.Close();
		}
		catch (Exception ex)
		{
		}
	}
	/// <summary>
	/// Speed always comes first; items 44 to 79 add Cooldown and every other item adds Bonus.
	/// </summary>
	public override ObjectList ResolveEmptyItems()
	{
		ObjectList list = new ObjectList();
		list.PushBack(SkillBehavior.Speed);
		if (this.ItemId2 >= 44 && this.ItemId2 <= 79)
		{
			list.PushBack(SkillBehavior.Cooldown);
		}
		else
		{
			list.PushBack(SkillBehavior.Bonus);
		}
		return list;
	}
	/// <summary>
	/// Same merge as MergeTemplates, using LookupAt, PushBack and DeleteSlot on the lists.
	/// </summary>
	public static void MergeInfoTemplates()
	{
		for (int i = 0; i < PotionDataList.CountNullSafe(); i++)
		{
			PotionItem potion = (PotionItem)PotionDataList.LookupAt(i);
			PotionItem template = (PotionItem)GameItem.ItemCache.GetValue(potion.ItemId2 + "");
			if (template.IsTemplate)
			{
				potion.ImageId = template.ImageId;
				potion.ItemName = template.ItemName;
				potion.Rarity = template.Rarity;
				potion.ApplyStatsBase(template.Price, template.RequiredLevel, template.RemainingTime, template.Rank, template.CooldownDuration, template.EffectType, template.Description);
				if (!potion.TryLoadTextFlag(template.TextId))
				{
					PotionInfoList.PushBack(potion);
				}
				PotionDataList.DeleteSlot(i);
				i--;
			}
		}
	}
	/// <summary>
	/// Matches DrawOverlay except that items that are not visible draw the status core with Stars
	/// instead of DrawExtra.
	/// </summary>
	public override void DrawWithLevel(CustomGuiRenderer renderer, int x, int y, int width)
	{
		if (this.Visible)
		{
			SeriesAverager sprite = PotionItem.LoadSpriteById(this.ImageId);
			if (sprite != null && sprite.Series != null)
			{
				DrawAnimation(renderer, sprite, x, y);
				return;
			}
			FrameRenderer.TextureFrame11.DrawFrame(GameClient.FrameCounter % FrameRenderer.TextureFrame11.FrameCount, x, y, 0, 3, renderer);
			return;
		}
		else
		{
			base.DrawOverlay(renderer, x, y, width);
			DrawStatusCore(renderer, x, y, width, this.Stars);
			if ((this.ImageId >= 210 && this.ImageId <= 239) || (this.ImageId >= 319 && this.ImageId <= 324))
			{
				FrameRenderer.TextureFrame52.DrawFrame(GameClient.SecondCounter % FrameRenderer.TextureFrame52.FrameCount, x, y, 0, 3, renderer);
			}
			return;
		}
	}

	// Potion values (see ApplyStatsBase), and the names other code uses for them.
	public short RemainingTime, CooldownDuration, CooldownId, TextId;
	public int DaysLeft, HoursLeft;
	public string IconName;
	public bool IsBound;
	/// <summary>
	/// Alias for ItemName; a name set through it appears in DisplayName only after an ApplyStats
	/// method runs again.
	/// </summary>
	public string Name { get { return ItemName; } set { ItemName = value; } }
}
