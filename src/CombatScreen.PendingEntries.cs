/*
 * Starts background worker threads, gathers pending entries into a shared static collection and
 * shows a dialog with their count, then sends each one to the server. It also builds the item list
 * for the selected shop item according to the current stage. ShowPendingEntriesPrompt fills
 * ItemCollection and SendPendingEntries reads it, so the prompt must run first. Many properties
 * expose the screen's existing units under command names.
 */
using UnityEngine;

public partial class CombatScreen : ShopInventoryPanel
{
	public void StartFirstWorker()
	{
		// Each call starts a new thread, so calling twice runs two loops at once.
		new System.Threading.Thread(RunCooldownLoop).Start();
	}

	public void StartSecondWorker()
	{
		new System.Threading.Thread(ProcessQueueAlt).Start();
	}

	public void StartThirdWorker()
	{
		new System.Threading.Thread(RunSecondaryLoop).Start();
	}

	public static void ShowPendingEntriesPrompt(ObjectList items)
	{
		// Clearing first keeps entries from an earlier prompt from being sent again.
		ItemCollection.DropAll();
		for (int i = 0; i < items.CountNullSafe(); i++)
		{
			GameItem item = (GameItem)items.LookupAt(i);
			// Only kind-3 items at level 0 with TextureId 0 to 5 inclusive are kept; TextureId 6
			// is skipped.
			if (item.Kind == 3 && item.Level == 0 && item.TextureId >= 0 && item.TextureId <= 5)
			{
				ItemCollection.PushBack(item);
			}
		}
		if (ItemCollection.CountNullSafe() > 0)
		{
			GameClient.ShowDialog(Strings.PendingCountPrefix + ItemCollection.CountNullSafe() + " " + Strings.ItemsLabel + " " + Strings.CancelText + "?", DefaultOption, true);
		}
		else
		{
			GameClient.ShowMessage(Strings.NoEntriesText);
		}
	}

	public static void SendPendingEntries()
	{
		for (int i = 0; i < ItemCollection.CountNullSafe(); i++)
		{
			GameItem item = (GameItem)ItemCollection.GetItemAt(i);
			// One message goes out per collected item, carrying its ItemId2 and Kind.
			GameActionSender.GetInstance().SendSbyteShortK(0, item.ItemId2, item.Kind, 0);
		}
		GameClient.ClearOverlayState();
	}

	public void SetStage(sbyte value)
	{
		stage = value;
	}

	public void SetStageValue(sbyte value)
	{
		stage = value;
	}

	public override ObjectList BuildCurrentItems()
	{
		ObjectList result = null;
		GameItem item = (GameItem)ShopItems.LookupAt(SelectedIndex);
		// The flag is only set here, never cleared, when any quick potion entry matches the item's
		// ItemId2.
		for (int i = 0; i < GameScreen.QuickPotions.CountNullSafe(); i++)
		{
			PartnerEntry entry = (PartnerEntry)GameScreen.QuickPotions.LookupAt(i);
			if (item != null && item.ItemId2 == entry.ItemId)
			{
				item.IsQuickSlotted = true;
			}
		}
		if (item != null)
		{
			SelectedItem = item;
			result = SelectedItem.CreateMarkedList(stage);
			if (stage == 0)
			{
				InfoItems = GameItem.BuildInfoItems(SelectedItem);
			}
			// Stage 5 appends ConfirmButton2, creating the list if CreateMarkedList returned null.
			if (stage == 5)
			{
				if (result == null)
				{
					result = new ObjectList();
				}
				result.PushBack(ConfirmButton2);
			}
		}
		// This is null when no item exists at SelectedIndex.
		return result;
	}

	// Names other code uses for members of this screen.
	public void ApplyStageNumber(int code) { ApplyStageCode((sbyte)code); }
	/// <summary>
	/// Several names share one unit; Buy, SpecialCommand and UpgradeCommand all return AlertButton.
	/// </summary>
	public Unit Use { get { return CaptionText; } }
	public Unit Equip { get { return CaptionText; } }
	public Unit WearCommand { get { return CaptionText; } }
	public Unit Sell { get { return BannerImage; } }
	public Unit TakeCommand { get { return BannerImage; } }
	public Unit Drop { get { return Agility; } }
	public Unit DropCommand { get { return Agility; } }
	public Unit UseCommand { get { return BackgroundSprite; } }
	public Unit UseAllCommand { get { return BackgroundSprite; } }
	public Unit StoreCommand { get { return CenterButton; } }
	public Unit Cooldown { get { return CenterButton; } }
	public Unit Unequip { get { return IconImage; } }
	public Unit SplitCommand { get { return IconImage; } }
	public Unit BoundCommand { get { return SelectedEntry; } }
	public Unit DescriptionCommand { get { return SubPanel; } }
	public Unit HotkeyCommand { get { return BottomButton; } }
	public Unit Buy { get { return AlertButton; } }
	public Unit SpecialCommand { get { return AlertButton; } }
	public Unit UpgradeCommand { get { return AlertButton; } }
}
