/*
 * Hands each animation whose local text is found its cached items and drops it from the shared
 * Instances list, and restores saved item fields, building a display name from the enhancement.
 */
using UnityEngine;

public partial class BattleMoveAnimation : GameItem
{
	public static void ProcessUpScreens()
	{
		for (int i = 0; i < Instances.CountNullSafe(); i++)
		{
			BattleMoveAnimation animation = (BattleMoveAnimation)Instances.LookupAt(i);
			if (GameItem.LookupLocalText(animation).Length > 0)
			{
				animation.OnItemsAssigned(animation.cachedItems);
				Instances.UnlinkItem(animation);
				// Stepping i back rechecks this index after the animation leaves Instances, so the
				// entry behind it is not skipped.
				i--;
			}
		}
	}

	public override ObjectList CreateBlankList()
	{
		ObjectList list = new ObjectList();
		// With no upgrade panel the list comes back empty.
		if (AutoUpgradePanel.Instance != null)
		{
			list.PushBack(AutoUpgradePanel.Instance.ActionButton);
		}
		return list;
	}

	public static void ProcessSaveScreens()
	{
		for (int i = 0; i < Instances.CountEntriesOrOne(); i++)
		{
			BattleMoveAnimation animation = (BattleMoveAnimation)Instances.SelectAt(i);
			if (GameItem.LookupLocalText(animation).Length > 0)
			{
				animation.OnItemsAssigned(animation.cachedItems);
				Instances.ExcludeValue(animation);
				i--;
			}
		}
	}

	public void ConfigureSaved(short code, sbyte tier, sbyte level, int selectedValue, sbyte textureId, sbyte enhancement, sbyte extra, short[] socketIds, short stat, sbyte quality, sbyte detailLevel)
	{
		RequiredLevel = code;
		Tier = tier;
		Level = level;
		SelectedValue = selectedValue;
		TextureId = textureId;
		Enhancement = enhancement;
		// For example, Enhancement 3 turns ItemName into "ItemName +3"; zero or less keeps the
		// plain name.
		if (Enhancement > 0)
		{
			DisplayName = ItemName + " +" + Enhancement;
		}
		else
		{
			DisplayName = ItemName;
		}
		Grade = extra;
		SocketIds = socketIds;
		Value = stat;
		OptionValue = quality;
		DescriptionValue = detailLevel;
		if (ImageId == 242 && level == 0)
		{
			// The level comes from the enhancement in tens: 25 gives 2, and 123 gives 12, which is
			// capped to 9.
			Level = (sbyte)(Enhancement / 10);
			if (Level > 9)
			{
				Level = 9;
			}
			LevelVisible = 1;
		}
	}
}
