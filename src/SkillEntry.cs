/// <summary>
/// Describes a skill as a GameItem. It stores the data given to one of three constructors, gives
/// callers other names for inherited members, and builds the command lists each menu shows for the
/// skill. Level drives most choices: with this class's own check, levels 2, 3, 4 and 7 get the
/// auto-upgrade action button, and Level picks the text label from Strings.LevelNames. Menu type 5
/// offers an upgrade only for item ids 4 and 10, or for ids listed in GameItem.SheetOffsetsB.
/// </summary>
public class SkillEntry : GameItem
{
	public const sbyte Level0 = 0;

	public const sbyte Level1 = 1;

	public const sbyte Level2 = 2;

	public const sbyte Level3 = 3;

	public const sbyte Level4 = 4;

	public const sbyte Level7 = 7;

	// Other names the callers use for GameItem's members.
	public short Id { get { return ItemId2; } }
	public string Name { get { return ItemName; } }
	public string Info { get { return Description; } }
	/// <summary>
	/// GoldPrice and GemPrice both read and write the one Price, so setting either one changes the
	/// other.
	/// </summary>
	public int GoldPrice { get { return Price; } set { Price = value; } }
	public int GemPrice { get { return Price; } set { Price = value; } }

	public override void DrawOverlay(CustomGuiRenderer canvas, int x, int y, int width)
	{
		base.DrawOverlay(canvas, x, y, width);
		DrawStatusAlt(canvas, x, y, width);
	}

	public override ObjectList CreateCopiedList(sbyte mode)
	{
		ObjectList list = new ObjectList();
		list.PushBack(ShopTab.SellButton);
		return list;
	}

	public override ObjectList CreateBlankList()
	{
		// Levels 0, 1 and any other value give null, not an empty list.
		if (IsSpecialStateTwoOrFour() || Level == 3 || Level == 7)
		{
			ObjectList list = new ObjectList();
			// Without a live panel the list is still returned, only empty.
			if (AutoUpgradePanel.Instance != null)
			{
				list.PushBack(AutoUpgradePanel.Instance.ActionButton);
			}
			return list;
		}
		return null;
	}

	public bool ContainsGroupMemberOrFalse()
	{
		// A null table counts as no match, so the method returns false.
		if (GameItem.SheetOffsetsB != null)
		{
			for (int i = 0; i < GameItem.SheetOffsetsB.Length; i++)
			{
				if (ItemId2 == GameItem.SheetOffsetsB[i])
				{
					return true;
				}
			}
		}
		return false;
	}

	public override bool IsSpecialStateTwoOrFour()
	{
		if (Level == 2 || Level == 4)
		{
			return true;
		}
		return false;
	}

	public void ApplyTableEntry()
	{
		// The bounds check keeps a negative Level, or one past the table, from indexing out of
		// range; with five names, Level 3 gives LevelNames[3] and Level 7 gives UnknownLevel.
		if (Level >= 0 && Level < Strings.LevelNames.Length)
		{
			Text = Strings.LevelNames[Level];
		}
		else
		{
			Text = Strings.UnknownLevel;
		}
	}

	public override SeriesAverager GetThumbnail()
	{
		return ImageResources.LoadImageById(ImageId, ImageResources.MaterialPath, 6500);
	}

	public override ObjectList CreateMarkedList(sbyte menuType)
	{
		ObjectList list = new ObjectList();
		switch (menuType)
		{
		case 0:
			list.PushBack(GameClient.CombatMenu.UseCommand);
			break;
		case 1:
			list.PushBack(GameClient.CombatMenu.WearCommand);
			break;
		case 2:
			list.PushBack(GameClient.CombatMenu.DropCommand);
			list.PushBack(GameClient.CombatMenu.Cooldown);
			break;
		case 5:
			// Menu types 3, 4 and any other value fall through and return an empty list.
			if (ItemId2 == 4 || ItemId2 == 10 || ContainsGroupMemberOrFalse())
			{
				list.PushBack(GameClient.SecondaryCombatMenu.UpgradeCommand);
			}
			break;
		}
		return list;
	}

	public override ObjectList ResolveEmptyItems()
	{
		ObjectList list = new ObjectList();
		list.PushBack(SkillBehavior.Speed);
		list.PushBack(SkillBehavior.Cooldown);
		return list;
	}

	public SkillEntry(sbyte kind, sbyte itemId, string itemName, sbyte level, sbyte imageId, short stars, int price, short requiredLevel, sbyte rarity)
	{
		Kind = kind;
		ItemId2 = itemId;
		ItemName = itemName;
		Level = level;
		ImageId = imageId;
		Stars = stars;
		Price = price;
		RequiredLevel = requiredLevel;
		Rarity = rarity;
		Quantity = 1;
		// Enhancement is read as it stands during construction; a value of 2 gives the name "Name
		// +2".
		if (Enhancement > 0)
		{
			DisplayName = itemName + " +" + Enhancement;
		}
		else
		{
			DisplayName = itemName;
		}
	}

	/// <summary>The same entry with a description in place of the level.</summary>
	public SkillEntry(sbyte kind, sbyte itemId, string itemName, string description, sbyte imageId, short stars, int price, int requiredLevel, sbyte rarity)
		: this(kind, itemId, itemName, 0, imageId, stars, price, (short)requiredLevel, rarity)
	{
		// Level is 0 here, as passed on by the chained call.
		Description = description;
	}

	public SkillEntry(sbyte itemId, string itemName, sbyte level, sbyte imageId, int price, short requiredLevel, sbyte rarity)
	{
		ItemId2 = itemId;
		ItemName = itemName;
		Level = level;
		ImageId = imageId;
		Price = price;
		RequiredLevel = requiredLevel;
		Rarity = rarity;
		if (Enhancement > 0)
		{
			DisplayName = itemName + " +" + Enhancement;
		}
		else
		{
			DisplayName = itemName;
		}
		// Only this constructor sets Text from Level; it leaves Kind, Stars and Quantity as
		// GameItem gives them.
		ApplyTableEntry();
	}
}
