/// <summary>
/// Holds a recipe's kind, an active flag and up to eight ingredient ids. InitEmptySlots copies the
/// equipped items' ids into the recipe (-1 for an empty slot), clears IsActive on every recipe in
/// Actor.UniformList and activates this one. ConsumeTypeThree sends one request per listed
/// ingredient that appears as a kind-3 item in Actor.EventList. RefreshKindThreeStates tags each
/// kind-3 item, held or equipped, with the Kind of the recipe naming its ItemId2, or 2 when it
/// matches more than once.
/// </summary>
public class CraftRecipe
{
	public sbyte IsActive;
	public sbyte Kind = -1;
	public short[] IngredientIds;

	public static void RefreshKindThreeStates(bool reset)
	{
		// With no recipes and no reset nothing is marked; a reset clears every Slot to -1 without
		// matching.
		if (Actor.UniformList.GetItemCount() == 0 && !reset)
		{
			return;
		}
		for (int i = 0; i < Actor.EventList.GetItemCount(); i++)
		{
			GameItem item = (GameItem)Actor.EventList.GetItemAt(i);
			item.Slot = -1;
			if (reset || item.Kind != 3)
			{
				continue;
			}
			for (int j = 0; j < Actor.UniformList.GetItemCount(); j++)
			{
				CraftRecipe recipe = (CraftRecipe)Actor.UniformList.GetItemAt(j);
				for (int k = 0; k < recipe.IngredientIds.Length; k++)
				{
					if (item.ItemId2 == recipe.IngredientIds[k])
					{
						if (item.Slot == -1)
						{
							item.Slot = recipe.Kind;
						}
						else
						{
							// A second match, e.g. recipes of kinds 0 and 1 both listing the id,
							// gives 2.
							item.Slot = 2;
						}
					}
				}
			}
		}
		// Equipped slots are keyed "0" to "7"; empty ones are skipped.
		for (int l = 0; l < 8; l++)
		{
			GameItem item2 = (GameItem)GameScreen.Player.EquippedItems.GetValue(l.ToString() ?? "");
			if (item2 == null)
			{
				continue;
			}
			item2.Slot = -1;
			if (reset || item2.Kind != 3)
			{
				continue;
			}
			for (int m = 0; m < Actor.UniformList.GetItemCount(); m++)
			{
				CraftRecipe recipe2 = (CraftRecipe)Actor.UniformList.GetItemAt(m);
				for (int n = 0; n < recipe2.IngredientIds.Length; n++)
				{
					if (item2.ItemId2 == recipe2.IngredientIds[n])
					{
						if (item2.Slot == -1)
						{
							item2.Slot = recipe2.Kind;
						}
						else
						{
							item2.Slot = 2;
						}
					}
				}
			}
		}
	}

	public void ConsumeTypeThree()
	{
		for (int i = 0; i < IngredientIds.Length; i++)
		{
			// Skips -1 entries left by empty slots.
			if (IngredientIds[i] < 0)
			{
				continue;
			}
			bool flag = false;
			for (int j = 0; j < Actor.EventList.GetItemCount(); j++)
			{
				// Stops at the first matching item, so each ingredient is sent at most once.
				if (flag)
				{
					break;
				}
				GameItem item = (GameItem)Actor.EventList.GetItemAt(j);
				if (item.Kind == 3 && item.ItemId2 == IngredientIds[i])
				{
					GameActionSender.GetInstance().SendShortSbyteF(IngredientIds[i], 3);
					flag = true;
				}
			}
		}
		IsActive = 1;
		GameScreen3.ShowMessage(Strings.KindNames[Kind] + Strings.DoneSuffix, TextTheme.Preset11);
	}

	public void InitEmptySlots(sbyte kind)
	{
		this.Kind = kind;
		IngredientIds = new short[8];
		for (int i = 0; i < IngredientIds.Length; i++)
		{
			GameItem item = (GameItem)GameScreen.Player.EquippedItems.GetValue(i.ToString() ?? "");
			if (item != null)
			{
				IngredientIds[i] = item.ItemId2;
			}
			else
			{
				IngredientIds[i] = -1;
			}
		}
		for (int j = 0; j < Actor.UniformList.GetItemCount(); j++)
		{
			((CraftRecipe)Actor.UniformList.GetItemAt(j)).IsActive = 0;
		}
		IsActive = 1;
		GameScreen3.ShowMessage(Strings.KindNames[kind] + Strings.ReadySuffix, TextTheme.Preset11);
	}
}
