/*
 * Holds one skill's data on top of GameItem: the constructor sets identity, kind and display name,
 * and ApplyStats fills the numeric stats later. BuildTooltipLines reads those stats, plus the
 * ConfigEntry items in Attributes, to build wrapped tooltip lines. Static helpers find a learned
 * skill by key, load an icon, and draw it with its bonus mark. SortByLevel orders a list of skills
 * by kind with an in-place quicksort built from QuickSort, Partition and Swap.
 */
using System;

public class SkillInfo : GameItem
{
	public sbyte Level5;

	public sbyte PkMode;

	public sbyte Tier2;

	public short Cost;

	public short Range;

	public short Duration;

	public short SkillId;

	public sbyte SlotIndex;

	public sbyte BarIndex;

	public sbyte Rank;

	public short MaxLevel;

	public short Attack;

	public short LampLevel;

	public short Price;

	public int GraphicId;

	public int Capacity;

	public const sbyte KindMelee = 1;

	public const sbyte KindRanged = 2;

	public const sbyte KindMagic = 3;

	public const sbyte KindSupport = 4;

	public const sbyte KindPassive = 6;

	public const sbyte ModeBasic = 1;

	public const sbyte ModeAdvanced = 2;

	public const sbyte ModeExpert = 3;

	public const sbyte ModeMaster = 4;

	public const sbyte ModeNone = 0;

	public const sbyte ModeOn = 1;

	public const sbyte ModeDouble = 2;

	/// <summary>
	/// Copy of the kind set in the constructor, with support (4) folded into melee (1).
	/// </summary>
	public sbyte BaseKind;
	/// <summary>The upgrade level drawn as the mark on the icon, and its percent bonus.</summary>
	public sbyte Bonus;
	public int BonusPercent;
	public int SerialId;
	public int Charges;
	public sbyte Element;
	public sbyte TargetType;
	// Other names the callers use for the members above.
	public short Id { get { return ItemId2; } }
	public string Title { get { return ItemName; } }
	public int IconId { get { return GraphicId; } }
	public int CooldownId { get { return GraphicId; } }
	public int SpriteId { get { return GraphicId; } }
	public sbyte DrawMode { get { return Bonus; } }
	public int KillCount { get { return Grade; } }

	/// <summary>
	/// The int key is cast to short, so values outside the short range wrap; 65537 becomes 1.
	/// </summary>
	public static SkillInfo FindSkillById(int key)
	{
		return FindSkillByKeyIndex((short)key);
	}

	/// <summary>
	/// barIndex and tier are narrowed to sbyte before ApplyStats, so 200 is stored as -56.
	/// </summary>
	public void ApplyStatsFromSource(int barIndex, short lampLevel, int capacity, short attack, int graphicId, sbyte rank, string text, sbyte requiredLevel, short price, int tier)
	{
		ApplyStats((sbyte)barIndex, lampLevel, capacity, attack, graphicId, rank, text, requiredLevel, price, (sbyte)tier);
	}

	public static void ShowEffect(CustomGuiRenderer renderer, int x, int y, short id, int bonus)
	{
		ShowHitEffect(renderer, x, y, id, (sbyte)bonus);
	}

	public static void ShowTargetEffect(CustomGuiRenderer renderer, int x, int y, short id, int bonus)
	{
		ShowHitEffect(renderer, x, y, id, (sbyte)bonus);
	}

	/// <summary>
	/// Splits the range around the pivot kind. num scans right for a kind &gt;= pivot and num2
	/// scans left for a kind &lt;= pivot, and out-of-place pairs are swapped. For kinds [3,1,2]
	/// with pivot 2, the first pass gives [1,3,2], the scans cross, the last swap gives [1,2,3],
	/// and 1 is returned as the pivot's final index.
	/// </summary>
	private static int Partition(ObjectList list, int left, int right, int pivot)
	{
		int num = left - 1;
		int num2 = right;
		try
		{
			while (true)
			{
				if (((SkillInfo)list.LookupAt(++num)).Level5 >= pivot)
				{
					ObjectList current;
					int index;
					do
					{
						// The downward scan halts at index 0 whatever left is.
						if (num2 <= 0)
						{
							break;
						}
						current = list;
						index = num2 - 1;
						num2 = index;
					}
					while (((SkillInfo)current.LookupAt(index)).Level5 > pivot);
					if (num >= num2)
					{
						break;
					}
					Swap(list, num, num2);
				}
			}
			// Moves the pivot element from right into its final slot at num.
			Swap(list, num, right);
		}
		catch (Exception ex)
		{
		}
		return num;
	}

	/// <summary>
	/// Text stored here is what BuildTooltipLines wraps first, and the other fields feed its stat
	/// lines.
	/// </summary>
	public void ApplyStats(sbyte barIndex, short lampLevel, int capacity, short attack, int graphicId, sbyte rank, string text, sbyte requiredLevel, short price, sbyte tier)
	{
		BarIndex = barIndex;
		LampLevel = lampLevel;
		Capacity = capacity;
		Attack = attack;
		GraphicId = graphicId;
		Rank = rank;
		Text = text;
		RequiredLevel = requiredLevel;
		Price = price;
		Tier2 = tier;
	}

	/// <summary>
	/// Nothing happens when both entries have the same kind, since exchanging equal keys leaves the
	/// order by kind unchanged.
	/// </summary>
	private static void Swap(ObjectList list, int i, int j)
	{
		object obj = list.LookupAt(j);
		if (((SkillInfo)list.LookupAt(j)).Level5 != ((SkillInfo)list.LookupAt(i)).Level5)
		{
			list.ModifyAt(list.LookupAt(i), j);
			list.ModifyAt(obj, i);
		}
	}

	/// <summary>
	/// Sorts in place by kind, ascending. An empty list gives right = -1, so QuickSort does
	/// nothing.
	/// </summary>
	public static void SortByLevel(ObjectList list)
	{
		QuickSort(list, 0, list.CountNullSafe() - 1);
	}

	/// <summary>
	/// Draws the icon, or an animated placeholder that cycles with FrameCounter when no icon loads.
	/// An edge overlay is added when RequiredLevel is above the player's level. The bonus mark uses
	/// frame Bonus - 1, so Bonus 3 draws frame 2, and only when that frame exists.
	/// </summary>
	public void DrawSkillIcon(CustomGuiRenderer renderer, int x, int y)
	{
		SeriesAverager record = null;
		record = FindIconRecord(ImageId);
		if (record != null && record.Series != null)
		{
			renderer.DrawSpriteScaled(record.Series, x, y, 3);
			if (RequiredLevel > GameScreen.Player.Level)
			{
				renderer.DrawHolderScaled(FrameRenderer.EdgeTopSprite, 0, 0, 20, 20, 0, x, y, 3);
			}
		}
		else
		{
			FrameRenderer.TextureFrame11.DrawFrame(GameClient.FrameCounter % FrameRenderer.TextureFrame11.FrameCount, x, y, 0, 3, renderer);
		}
		if (Bonus > 0 && Bonus - 1 < FrameRenderer.TextureFrame38.FrameCount)
		{
			FrameRenderer.TextureFrame38.DrawFrame(Bonus - 1, x, y, 0, 3, renderer);
		}
	}

	/// <summary>
	/// Returns an empty list when RequiredLevel is negative. Otherwise it holds the leading icon,
	/// plus the trailing icon for kinds 1, 2 and 4.
	/// </summary>
	public ObjectList BuildAttributeList()
	{
		ObjectList list = new ObjectList();
		if (RequiredLevel >= 0)
		{
			list.PushBack(Clock.LeadingIcon);
			switch (Level5)
			{
			case 1:
			case 2:
			case 4:
				list.PushBack(Clock.TrailingIcon);
				break;
			}
		}
		return list;
	}

	/// <summary>
	/// Returns null when loading throws or finds nothing.
	/// </summary>
	public static SeriesAverager FindIconRecord(short id)
	{
		SeriesAverager result = null;
		try
		{
			result = ImageResources.LoadImageById(id, ImageResources.SkillPath, 4000);
		}
		catch (Exception ex)
		{
		}
		return result;
	}

	/// <summary>
	/// Lines is cleared first, so each call rebuilds the tooltip from scratch. The bonus line is
	/// queued with style 5, and every other line with style 0.
	/// </summary>
	public void BuildTooltipLines(int width)
	{
		Lines.DropAll();
		string[] array = TextTheme.Preset06.WrapTextArrayG(Text, width);
		for (int i = 0; i < array.Length; i++)
		{
			EnqueueRequest(array[i], 0);
		}
		if (Bonus > 0 || BonusPercent > 0)
		{
			EnqueueRequest(Strings.BonusLabel + Bonus + " + " + BonusPercent + "%", 5);
		}
		// Only ranged skills show the kind and PK lines, which index the name tables directly with
		// the kind and PkMode.
		if (Level5 == 2)
		{
			EnqueueRequest(Strings.KindLabel + ": " + Strings.KindNames[Level5], 0);
			EnqueueRequest(Strings.PkLabel + ": " + Strings.PkModeNames[PkMode], 0);
		}
		// Magic and passive skills skip the stat block. Ranged skills skip only capacity, and the
		// lamp line needs BarIndex above 1.
		if (Level5 != 3 && Level5 != 6)
		{
			if (Level5 != 2)
			{
				EnqueueRequest(Strings.CapacityLabel + ": " + Capacity, 0);
			}
			EnqueueRequest(Strings.AttackLabel + ": " + Attack, 0);
			EnqueueRequest(Strings.BarLabel + ": " + BarIndex, 0);
			if (BarIndex > 1)
			{
				EnqueueRequest(Strings.LampLabel + ": " + LampLevel, 0);
			}
			EnqueueRequest(Strings.TimeLabel + ": " + FormatSeconds(GraphicId), 0);
		}
		// Categories 28, 29, 30, 64 and 65 are gathered into these locals. Category 31 falls
		// inside 28..31 but is not stored. Every other category is queued on its own.
		int num6 = 0;
		int num7 = 0;
		int num8 = 0;
		int num9 = 0;
		int num10 = 0;
		for (int j = 0; j < Attributes.CountNullSafe(); j++)
		{
			ConfigEntry entry = (ConfigEntry)Attributes.LookupAt(j);
			if (entry.Category >= 28 && entry.Category < 32)
			{
				if (entry.Category == 28)
				{
					num8 = entry.Id;
				}
				else if (entry.Category == 29)
				{
					num7 = entry.Id;
				}
				else if (entry.Category == 30)
				{
					num6 = entry.Id;
				}
			}
			else if (entry.Category >= 64 && entry.Category <= 65)
			{
				if (entry.Category == 64)
				{
					num10 = entry.Id;
				}
				else if (entry.Category == 65)
				{
					num9 = entry.Id;
				}
			}
			else
			{
				EnqueueRequest(entry.Category, entry.Id, entry.SlotIndex);
			}
		}
		// Builds the effect line only when the category 30 value is positive. An effect index
		// outside EffectNames prints "null".
		if (num6 > 0)
		{
			string text = "null";
			if (num8 >= 0 && num8 < Strings.EffectNames.Length)
			{
				text = Strings.EffectNames[num8];
			}
			string effectText = FormatValue(num7, 1) + " " + Strings.EffectLabel + " " + text + " " + Strings.ChanceLabel + " " + FormatValue(num6, 10);
			string[] array2 = TextTheme.Preset06.WrapTextArrayG(effectText, width);
			for (int k = 0; k < array2.Length; k++)
			{
				EnqueueRequest(array2[k], 0);
			}
		}
		// Builds the combo line only when the category 64 value is positive.
		if (num10 > 0)
		{
			string comboText = FormatValue(num9, 1) + " " + Strings.ComboLabel + " " + FormatValue(num10, 1);
			string[] array3 = TextTheme.Preset06.WrapTextArrayG(comboText, width);
			for (int l = 0; l < array3.Length; l++)
			{
				EnqueueRequest(array3[l], 0);
			}
		}
	}

	/// <summary>
	/// ConfigEntry items read by BuildTooltipLines.
	/// </summary>
	public ObjectList Attributes = new ObjectList("Skill_Info.vecAtt");

	/// <summary>
	/// A name measuring wider than 120 sets MaxWidth to its width plus 8, so 130 gives 138.
	/// RequiredLevel 20 appends the max-level label, any other positive value appends " +" and
	/// Enhancement, and zero or below keeps the plain name.
	/// </summary>
	public SkillInfo(short skillId, short key, short imageId, sbyte kind, sbyte pkMode, string name, short cost, short maxLevel, short requiredLevel)
	{
		SkillId = skillId;
		ItemId2 = key;
		ImageId = imageId;
		Level5 = kind;
		PkMode = pkMode;
		ItemName = name;
		MaxLevel = maxLevel;
		Cost = cost;
		RequiredLevel = requiredLevel;
		BaseKind = Level5;
		if (BaseKind == 4)
		{
			BaseKind = 1;
		}
		int num = TextTheme.Preset06.MeasureTextWidthWrap(name);
		if (num > 120)
		{
			MaxWidth = num + 8;
		}
		if (RequiredLevel > 0)
		{
			if (RequiredLevel == 20)
			{
				DisplayName = name + " + " + Strings.MaxLevelLabel;
			}
			else
			{
				DisplayName = name + " +" + Enhancement;
			}
		}
		else
		{
			DisplayName = name;
		}
	}

	public static sbyte MaxSlots = 30;

	/// <summary>
	/// Uses the kind of the last element as pivot and recurses on each side. Ranges of fewer than
	/// two elements stop the recursion.
	/// </summary>
	private static void QuickSort(ObjectList list, int left, int right)
	{
		try
		{
			if (right - left > 0)
			{
				int pivot = ((SkillInfo)list.LookupAt(right)).Level5;
				int num = Partition(list, left, right, pivot);
				QuickSort(list, left, num - 1);
				QuickSort(list, num + 1, right);
			}
		}
		catch (Exception ex)
		{
		}
	}

	public static void ShowHitEffect(CustomGuiRenderer renderer, int x, int y, short id, sbyte bonus)
	{
		SeriesAverager record = null;
		record = FindIconRecord(id);
		if (record != null && record.Series != null)
		{
			renderer.DrawSpriteScaled(record.Series, x, y, 3);
		}
		else
		{
			FrameRenderer.TextureFrame11.DrawFrame(GameClient.FrameCounter % FrameRenderer.TextureFrame11.FrameCount, x, y, 0, 3, renderer);
		}
		if (bonus > 0 && bonus - 1 < FrameRenderer.TextureFrame38.FrameCount)
		{
			FrameRenderer.TextureFrame38.DrawFrame(bonus - 1, x, y, 0, 3, renderer);
		}
	}

	/// <summary>
	/// Linear scan of Actor.LearnedMoves for the first skill whose ItemId2 equals the key. Returns
	/// null if there is no match or the scan throws.
	/// </summary>
	public static SkillInfo FindSkillByKeyIndex(short key)
	{
		try
		{
			for (int i = 0; i < Actor.LearnedMoves.CountNullSafe(); i++)
			{
				SkillInfo skill = (SkillInfo)Actor.LearnedMoves.LookupAt(i);
				if (skill.ItemId2 == key)
				{
					return skill;
				}
			}
		}
		catch (Exception ex)
		{
		}
		return null;
	}

	/// <summary>
	/// Kind 5 and any unlisted value give an empty string.
	/// </summary>
	public string GetKindName()
	{
		string result;
		switch (Level5)
		{
		case 1:
			result = Strings.MeleeName;
			break;
		case 2:
			result = Strings.RangedName;
			break;
		case 3:
			result = Strings.MagicName;
			break;
		case 4:
			result = Strings.SupportName;
			break;
		case 6:
			result = Strings.PassiveName;
			break;
		default:
			result = "";
			break;
		}
		return result;
	}
}
