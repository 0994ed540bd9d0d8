/// <summary>
/// Routes panel command ids to chest actions on the selected item. OnItemChanged handles each id:
/// some send a SendChestList request through GameActionSender, and others open dialogs or menus.
/// The Unit entries in those dialogs carry ids that later cases here handle, so 2 leads to 3, 11
/// leads to 12 or 5, and 5 leads to 6. BuildCurrentItems refreshes SelectedItem from
/// Actor.ChestList at SelectedIndex and feeds both the menu setters and case 10. Bonus is static,
/// so every instance shares it.
/// </summary>
public class SkillBehavior : ShopInventoryPanel
{
	public static Unit Attack;
	public static Unit Defense;
	public static Unit Speed;
	public static Unit Range;
	public static Unit Bonus;
	public static Unit Cooldown;
	public static Unit Duration;

	public SkillBehavior(System.String name, ObjectList items, int count) : base(name, items, Actor.AttackRange, count)
	{
		StyleId = 7;
		// Each construction replaces the shared Bonus, which GetBonusStat and the menu in case 9
		// then use.
		Bonus = new Unit(Strings.BonusLabel, 8, this);
	}

	public override void OnItemChanged(int commandId, int argument)
	{
		switch (commandId)
		{
		case 2:
			if (SelectedItem != null)
			{
				GameClient.ShowConfirmDialog(GameLauncher.FormatTemplate(Strings.ItemInfoTemplate, new System.String[] { SelectedItem.Stars.ToString() ?? "", SelectedItem.ItemName }), new Unit(Strings.ConfirmLabel, 3, 1, this), true);
			}
			break;
		case 3:
			if (SelectedItem != null)
			{
				GameActionSender.GetInstance().SendChestList(4, SelectedItem.ItemId2, SelectedItem.Kind, 1);
			}
			break;
		case 4:
			if (SelectedItem != null)
			{
				GameActionSender.GetInstance().SendChestList(2, SelectedItem.ItemId2, SelectedItem.Kind, 1);
			}
			break;
		case 5:
			GameClient.ClearOverlayState();
			if (SelectedItem != null)
			{
				// A selected item whose Stars is 1 is sent at once with quantity 1, without
				// prompting.
				if (SelectedItem.Stars == 1)
				{
					GameActionSender.GetInstance().SendChestList(2, SelectedItem.ItemId2, SelectedItem.Kind, 1);
				}
				else
				{
					Tooltip = GameClient.CreateListItemAlt(Strings.QuantityPrompt, new Unit(Strings.OkLabel, 6, 0, this), true, SelectedItem.Description);
				}
				GameClient.PendingDialog = Tooltip;
			}
			break;
		case 6:
			if (SelectedItem != null)
			{
				// Starts at 1 so that unparsable input falls back to it; negative input also
				// becomes 1, while 0 passes through.
				System.Int32 quantity = 1;
				try
				{
					quantity = System.Int32.Parse(Tooltip.InputField.GetText());
					if (quantity < 0)
					{
						quantity = 1;
					}
				}
				catch (System.Exception)
				{
					quantity = 1;
				}
				// The stored copy bounds the amount: asking for 50 of an item with Stars 12 sends
				// 12, and if the item is not found, nothing is sent.
				GameItem storedItem = GameItem.FindItemByKindE(SelectedItem.Kind, SelectedItem.ItemId2, Actor.ChestList);
				if (storedItem != null)
				{
					if (quantity > storedItem.Stars)
					{
						quantity = storedItem.Stars;
					}
					GameClient.ClearOverlayState();
					GameActionSender.GetInstance().SendChestList(2, SelectedItem.ItemId2, SelectedItem.Kind, quantity);
				}
			}
			break;
		case 7:
			Actor.TriggerSwitchesOfKind(7);
			break;
		case 8:
			GameActionSender.GetInstance().SendChestList(5, 0, 0, 0);
			break;
		case 9:
		{
			ObjectList menuEntries = new ObjectList();
			menuEntries.PushBack(Bonus);
			menuEntries.PushBack(Range);
			menuEntries.PushBack(Duration);
			GameClient.DefaultMessageBox.OpenStandardMenu(menuEntries, 2, Strings.MenuTitle);
			break;
		}
		case 10:
		{
			ObjectList currentItems = BuildCurrentItems();
			if (currentItems != null)
			{
				GameClient.DefaultMessageBox.OpenStandardMenu(currentItems, 2, Strings.MenuTitle);
			}
			break;
		}
		case 11:
			if (SelectedItem != null)
			{
				if (SelectedItem.Stars == 1)
				{
					GameActionSender.GetInstance().SendChestList(2, SelectedItem.ItemId2, SelectedItem.Kind, 1);
				}
				else
				{
					ObjectList options = new ObjectList();
					// Take-all carries id 12 and choose-quantity carries id 5, and this method
					// handles both.
					Unit takeAll = new Unit(Strings.TakeAllLabel, 12, 0, this);
					options.PushBack(takeAll);
					Unit chooseQuantity = new Unit(Strings.ChooseQuantityLabel, 5, 0, this);
					options.PushBack(chooseQuantity);
					GameClient.ShowDialogWithLink(Strings.ItemDescriptionPrefix + SelectedItem.Description, options, true, SelectedItem.ItemName);
				}
			}
			break;
		case 12:
			if (SelectedItem != null)
			{
				// Only argument 0 sends the full Stars count; the overlay is cleared either way.
				if (argument == 0)
				{
					GameActionSender.GetInstance().SendChestList(2, SelectedItem.ItemId2, SelectedItem.Kind, SelectedItem.Stars);
				}
				GameClient.ClearOverlayState();
			}
			break;
		case 13:
			Actor.ReportStashHazards();
			break;
		}
	}

	/// <summary>Fills the panel's menu for the selected chest item, as a new shop tab does.</summary>
	public void ApplyLoadout32()
	{
		SetItems(BuildCurrentItems());
	}

	public void ApplyLoadout10()
	{
		// Builds the same list as ApplyLoadout32.
		SetItems(BuildCurrentItems());
	}

	public override ObjectList BuildCurrentItems()
	{
		ObjectList result = null;
		// The lookup also overwrites SelectedItem; with no item at SelectedIndex, null is returned
		// and case 10 opens no menu.
		GameItem item = (GameItem)Actor.ChestList.LookupAt(SelectedIndex);
		if (item != null)
		{
			SelectedItem = item;
			result = SelectedItem.ResolveEmptyItems();
		}
		return result;
	}

	public override Unit GetBonusStat()
	{
		return Bonus;
	}
}
