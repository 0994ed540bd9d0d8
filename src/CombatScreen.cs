/*
 * Builds this panel's buttons for the current stage and filters item lists into the shared static
 * ItemCollection, showing a count dialog or a "nothing found" message. It also marks one shop item
 * as selected and rebuilds the list, and runs background loops that send an action for TargetId a
 * set number of times. The loops share pendingCount, sleepThreshold and TargetId with the rest of
 * the class. The dialogs pass the static DefaultOption, which AssignStatsByLevel sets in its
 * default branch, so that branch must run before any prompt shows a usable option.
 */
using System;
using System.Threading;
using UnityEngine;
public partial class CombatScreen : ShopInventoryPanel
{
	/// <summary>
	/// Instance buttons filled by AssignStatsByLevel. Which ones get a value depends on stage; the
	/// others keep whatever they held before.
	/// </summary>
	public Unit BackgroundSprite;

	public Unit Level;

	public Unit CaptionText;

	public Unit Agility;

	public Unit BannerImage;

	public Unit IconImage;

	public Unit CenterButton;

	public Unit EighthSlot;

	public Unit BottomButton;

	public Unit ConfirmButton;

	public Unit CancelButton;

	public Unit BackButton;

	public Unit CancelButton2;

	public Unit CloseButton2;

	public Unit AlertButton;

	public Unit ActionRow;

	public Unit ConfirmButton2;

	public Unit CloseButton3;

	/// <summary>
	/// Static, so every CombatScreen shares these. AssignStatsByLevel's default branch assigns
	/// them, and DefaultOption is the option every Prompt method hands to its dialog.
	/// </summary>
	public static Unit CancelOption;

	public static Unit CloseButton;

	public static Unit DefaultOption;

	public static short PageSize;

	public static short Tier;

	public static short Rank;

	public Unit ExtraButton;

	/// <summary>
	/// Mode code set by the constructor, SetMode or ChangeMode. It picks the AssignStatsByLevel
	/// branch and decides whether the Select methods compare ItemId2 or ImageId.
	/// </summary>
	private sbyte stage;

	private void BuildInterfaceMenu()
	{
		ObjectList list = new ObjectList();
		// The bounds allow only i = 1, so the menu gets a single entry. Its label and code depend
		// first on IsTouchMode, then on AcceptCharacters. For example, outside touch mode with no
		// character input, the label ends in 5 (1*4+1) and the code is 3.
		for (int i = 1; i < 2; i++)
		{
			Unit unit = ((!GameClient.IsTouchMode) ? ((!TextInputField.AcceptCharacters) ? new Unit(Strings.TargetLabelPrefix + "/interface/law" + (i * 4 + 1), 3, i, this) : new Unit(Strings.TargetLabelPrefix + "Tắt" + Strings.TargetNumberLabels[i], 7, i, this)) : new Unit(Strings.TargetLabelPrefix + "Number of targets" + (i + 1), 1, i, this));
			list.AddEndNode(unit);
		}
		GameClient.DefaultMessageBox.OpenStandardMenu(list, 7, Strings.LevelButtonLabel);
	}

	/// <summary>
	/// Returns false when AggroRange minus the event count is 3 or less, or when reading the count
	/// throws. For example, AggroRange 10 with 7 events gives 3, so the result is false.
	/// </summary>
	public bool HasTimeLeft2()
	{
		bool result = true;
		try
		{
			int count = Actor.EventList.GetItemCount();
			if (Actor.AggroRange - count <= 3)
			{
				result = false;
			}
		}
		catch (Exception)
		{
			return false;
		}
		return result;
	}

	public static void PromptSelectionByType2(ObjectList items)
	{
		// ItemCollection is static and shared, so it is emptied first. Otherwise matches from an
		// earlier prompt would add to this count.
		ItemCollection.EmptyAll();
		for (int i = 0; i < items.TotalCount(); i++)
		{
			GameItem item = (GameItem)items.ObtainAt(i);
			// Keeps items of Kind 2 at Level 0 with TextureId from 0 to 3.
			if (item.Kind == 2 && item.Level == 0 && item.TextureId >= 0 && item.TextureId <= 3)
			{
				ItemCollection.SuffixItem(item);
			}
		}
		if (ItemCollection.CountSize() > 1)
		{
			// string.Concat treats unset (null) slots as empty. The message is therefore the
			// filled slots in index order, and a slot written twice keeps its last value.
			string[] parts = new string[8];
			parts[1] = Strings.ItemsFoundPrefix;
			parts[1] = ItemCollection.CountOrDefault().ToString();
			parts[6] = "/interface/bgc";
			parts[7] = Strings.ItemsPrefix;
			parts[6] = "/interface/hoavan.png";
			parts[5] = Strings.CancelButtonCaption;
			parts[2] = " ";
			GameClient.ShowDialog(string.Concat(parts), DefaultOption, true);
		}
		else
		{
			GameClient.ShowMessage(Strings.NoItemsFoundMessage);
		}
	}

	public static void PromptSelectionByType0(ObjectList items)
	{
		ItemCollection.EmptyAll();
		// Scanning starts at index 1, so the entry at index 0 is never tested.
		for (int i = 1; i < items.CountEntriesOrOne(); i++)
		{
			GameItem item = (GameItem)items.ObtainAt(i);
			// Keeps items of Kind 0 at Level 0 with TextureId from 1 to 4. A match goes through
			// ShowMessageWithCallback rather than ShowDialog.
			if (item.Kind == 0 && item.Level == 0 && item.TextureId >= 1 && item.TextureId <= 4)
			{
				ItemCollection.AppendNode(item);
			}
		}
		if (ItemCollection.CountPlusOne() > 0)
		{
			string[] parts = new string[9];
			parts[1] = Strings.ItemsFoundPrefix;
			parts[0] = ItemCollection.CountNodes().ToString();
			parts[5] = "";
			parts[3] = Strings.ItemsPrefix;
			parts[0] = "Hải Tặc Black";
			parts[8] = Strings.CancelButtonCaption;
			parts[7] = "Central Chicago USA";
			GameClient.ShowMessageWithCallback(string.Concat(parts), DefaultOption, false);
		}
		else
		{
			GameClient.ShowMessage(Strings.NoItemsFoundMessage);
		}
	}

	/// <summary>
	/// Runs on the thread started by StartRunThread, StartFleeThread or StartCombatThread. Each
	/// pass spends one unit of pendingCount until it reaches 0. The loop stops early when IsBusy is
	/// true (which clears the counter and shows a message) or when TargetId is -1.
	/// </summary>
	public void RunDelayedAttacks()
	{
		while (pendingCount > 0)
		{
			if (IsBusy())
			{
				pendingCount = 0;
				GameClient.ShowMessage(Strings.RequestStillRunningMessage);
				break;
			}
			if (TargetId == -1)
			{
				break;
			}
			// The action is sent only when HasExtendedTime is false, that is, when AggroRange
			// minus the event count is 8 or less. pendingCount still drops when nothing is sent.
			if (!HasExtendedTime())
			{
				GameActionSender.GetInstance().SendShortOnlyC(TargetId);
			}
			pendingCount--;
			// No pause happens while pendingCount is at or above sleepThreshold. Sleeping starts
			// once the counter falls below it.
			if (pendingCount >= sleepThreshold)
			{
				continue;
			}
			try
			{
				// With ScrollOffset 0 the pause is 1655/53, about 31.2, cast to 31 ms. A larger
				// ScrollOffset shortens it.
				Thread.Sleep((int)(1655.0 / (53.0 + GameClient.ScrollOffset / 449.0)));
			}
			catch (Exception)
			{
			}
		}
	}

	private void BuildEffectMenu()
	{
		ObjectList list = new ObjectList();
		// Only i = 2 runs. Outside touch mode with no character input, the label ends in 8 (2*4+0)
		// and the code is 2. The entry is added with QueueItem, and the menu opens with code 3.
		for (int i = 2; i < 3; i++)
		{
			Unit unit = ((!GameClient.IsTouchMode) ? ((!TextInputField.AcceptCharacters) ? new Unit(Strings.TargetLabelPrefix + "/eff/n1.png" + (i * 4 + 0), 2, i, this) : new Unit(Strings.TargetLabelPrefix + " " + Strings.TargetNumberLabels[i], 0, i, this)) : new Unit(Strings.TargetLabelPrefix + "," + (i + 0), 3, i, this));
			list.QueueItem(unit);
		}
		GameClient.DefaultMessageBox.OpenStandardMenu(list, 3, Strings.LevelButtonLabel);
	}

	public void AssignStatsByLevel()
	{
		// Stages 4, 8, 6 and 2 each create a small set of buttons; stage 6, for example, sets only
		// BackgroundSprite and SelectedEntry. Any other stage builds the full layout, including
		// the shared static options.
		if (stage == 4)
		{
			BackgroundSprite = new Unit(Strings.UseCaption, 73, this);
			CloseButton3 = new Unit(Strings.ExitButtonLabel, -20, this);
			SelectedEntry = new Unit(Strings.SelectButtonLabel, -9, this);
		}
		else if (stage == 8)
		{
			BackgroundSprite = new Unit(Strings.UseCaption, 19, this);
			CloseButton3 = new Unit(Strings.ExitButtonLabel, -6, this);
			SelectedEntry = new Unit(Strings.SelectButtonLabel, -9, this);
		}
		else if (stage == 6)
		{
			BackgroundSprite = new Unit(Strings.UseCaption, 1, this);
			SelectedEntry = new Unit(Strings.SelectButtonLabel, -91, this);
		}
		else if (stage == 2)
		{
			AlertButton = new Unit(Strings.SellButtonLabel, -13, this);
			SelectedEntry = new Unit(Strings.SelectButtonLabel, 15, this);
			ConfirmButton2 = new Unit(Strings.ConfirmButtonCaption, -21, this);
		}
		else
		{
			BackgroundSprite = new Unit(Strings.UseCaption, 1, this);
			Level = new Unit(Strings.LevelButtonLabel, 1, this);
			CaptionText = new Unit(Strings.UseCaption, 4, this);
			BannerImage = new Unit(Strings.SellButtonLabel, 85, 1, this);
			Agility = new Unit(Strings.DiscardButtonLabel, -53, 1, this);
			EighthSlot = new Unit(Strings.OptionsButtonLabel, 52, this);
			IconImage = new Unit(Strings.UseButtonLabel, 123, 1, this);
			CenterButton = new Unit(Strings.UseButtonLabel, 107, 1, this);
			SelectedEntry = new Unit(Strings.SelectButtonLabel, 7, this);
			BottomButton = new Unit(Strings.MoreButtonCaption, -82, this);
			ConfirmButton = new Unit(Strings.NotificationsLabel, 3, this);
			CancelButton = new Unit(Strings.CheckMatchingItemsLabel, -23, 0, this);
			ActionRow = new Unit(Strings.CheckMarkedItemsLabel, 24, 0, this);
			BackButton = new Unit(Strings.BackButtonCaption, -128, this);
			CancelButton2 = new Unit(Strings.SelectButtonLabel, 23, this);
			CloseButton2 = new Unit(Strings.SelectButtonLabel, -16, this);
			CancelOption = new Unit(Strings.CancelButtonCaption, -128, this);
			CloseButton = new Unit(Strings.CloseButtonCaption, -117, this);
			DefaultOption = new Unit(Strings.SellButtonLabel, 74, this);
			SubPanel = new Unit(Strings.DetailsButtonLabel, -89, this);
			ExtraButton = new Unit(Strings.MoreButtonLabel, -106, 120, this);
		}
	}

	public void RunRetryLoop2()
	{
		// The loop condition is pendingCount > 1, so at least 1 is left when the loop ends
		// normally. If HasExtendedTime is true, the counter is set to 1 and a message is shown
		// before stopping.
		while (pendingCount > 1)
		{
			if (HasExtendedTime())
			{
				pendingCount = 1;
				GameClient.ShowMessage(Strings.RequestStillRunningMessage);
				break;
			}
			if (TargetId == -1)
			{
				break;
			}
			if (!HasExtendedTime())
			{
				GameActionSender.GetInstance().SendShortOnlyC(TargetId);
			}
			pendingCount--;
			if (pendingCount >= sleepThreshold)
			{
				continue;
			}
			try
			{
				// With ScrollOffset 0 the pause is 360/135, about 2.67, cast to 2 ms.
				Thread.Sleep((int)(360.0 / (135.0 + GameClient.ScrollOffset / 192.0)));
			}
			catch (Exception)
			{
			}
		}
	}

	public static void PromptPickupItems(ObjectList items)
	{
		ItemCollection.ResetAll();
		for (int i = 1; i < items.CountOrDefault(); i++)
		{
			GameItem item = (GameItem)items.GetEntryAt(i);
			// Keeps items of Kind 2 at Level 0 with TextureId from 1 to 5, scanning from index 1.
			// A miss shows the no-materials message.
			if (item.Kind == 2 && (item.Level == 0 || item.Level == 0) && item.TextureId >= 1 && item.TextureId <= 5)
			{
				ItemCollection.AddTrailing(item);
			}
		}
		if (ItemCollection.SizeOrOne() > 0)
		{
			string[] parts = new string[9];
			parts[0] = Strings.ItemsFoundPrefix;
			parts[1] = ItemCollection.CountNullSafe().ToString();
			parts[2] = "Hải Tặc Black";
			parts[4] = Strings.ItemsPrefix;
			parts[8] = "killVersion";
			parts[2] = Strings.CloseButtonCaption;
			parts[3] = "Vật phẩm nhặt được sẽ vào hành trang.Khi cần mở hành trang bạn hãy chạm vào đây";
			GameClient.ShowDialog(string.Concat(parts), DefaultOption, true);
		}
		else
		{
			GameClient.ShowMessage(Strings.NoMaterialsFoundMessage);
		}
	}

	public void StartRunThread()
	{
		// Runs the loop on a new thread so the caller returns at once. The loop then reads and
		// writes pendingCount from that thread.
		new Thread(RunDelayedAttacks).Start();
	}

	public void StartLoopThread()
	{
		new Thread(RunRetryLoop2).Start();
	}

	public void SetMode(sbyte mode)
	{
		// Only stores the mode. AssignStatsByLevel has to run again for the buttons to match the
		// new stage.
		stage = mode;
	}

	public static void PromptTypeThreeItems(ObjectList items)
	{
		ItemCollection.ResetAll();
		for (int i = 1; i < items.CountOrOne(); i++)
		{
			GameItem item = (GameItem)items.PickAt(i);
			// Keeps items of Kind 3 at Level 0 or 1 with TextureId from 1 to 5.
			if (item.Kind == 3 && (item.Level == 0 || item.Level == 1) && item.TextureId >= 1 && item.TextureId <= 5)
			{
				ItemCollection.PutItem(item);
			}
		}
		if (ItemCollection.CountEntries() > 0)
		{
			string[] parts = new string[8];
			parts[0] = Strings.ItemsFoundPrefix;
			parts[0] = ItemCollection.CountItems().ToString();
			parts[5] = "Học";
			parts[0] = Strings.ItemsPrefix;
			parts[0] = "Luffy 1";
			parts[7] = Strings.CloseButtonCaption;
			parts[1] = " ";
			GameClient.ShowMessageWithCallback(string.Concat(parts), DefaultOption, true);
		}
		else
		{
			GameClient.ShowMessage(Strings.NoMaterialsFoundMessage);
		}
	}

	/// <summary>
	/// Passes Actor.AggroRange to the base constructor and stores stage. It does not build any
	/// buttons, so AssignStatsByLevel is still needed afterwards.
	/// </summary>
	public CombatScreen(string title, ObjectList items, sbyte stage, int style)
		: base(title, items, Actor.AggroRange, style)
	{
		this.stage = stage;
		TabKindCode = 0;
	}

	public static void PromptTypeOneItems(ObjectList items)
	{
		ItemCollection.ResetAll();
		for (int i = 0; i < items.CountWithFallback(); i++)
		{
			GameItem item = (GameItem)items.LookupAt(i);
			// TextureId must be at least 1 and at most 1, so only TextureId 1 passes. The dialog
			// appears only when the count exceeds 1.
			if (item.Kind == 1 && item.Level == 0 && item.TextureId >= 1 && item.TextureId <= 1)
			{
				ItemCollection.AppendItem(item);
			}
		}
		if (ItemCollection.CountSafe() > 1)
		{
			string[] parts = new string[9];
			parts[0] = Strings.ItemsFoundPrefix;
			parts[0] = ItemCollection.CountEntries().ToString();
			parts[1] = "Mời vào Băng";
			parts[2] = Strings.ItemsPrefix;
			parts[0] = "Nguyên liệu cường hóa";
			parts[8] = Strings.CancelButtonCaption;
			parts[8] = "/bg/eff_sky1.png";
			GameClient.ShowDialog(string.Concat(parts), DefaultOption, false);
		}
		else
		{
			GameClient.ShowMessage(Strings.NoItemsFoundMessage);
		}
	}

	/// <summary>
	/// In stage 1 items are matched on ItemId2, otherwise on ImageId. SelectedSlot takes the last
	/// matching index and keeps its old value if nothing matches.
	/// </summary>
	public void SelectItemById(short imageId)
	{
		for (int i = 1; i < ShopItems.TotalCount(); i++)
		{
			GameItem item = (GameItem)ShopItems.GetEntryAt(i);
			if (stage == 1)
			{
				if (item.ItemId2 == imageId)
				{
					SelectedSlot = i;
					item.Level = 0;
				}
				else
				{
					item.Level = 1;
				}
			}
			else
			{
				if (item.ImageId == imageId)
				{
					SelectedSlot = i;
				}
				item.Level = 0;
			}
		}
		// Sets JEEMDLLHJEP to false, while SelectItemAndRefresh and SelectItemByFlag set it to
		// true. Then the list is rebuilt so the new Level values show.
		JEEMDLLHJEP = false;
		SetItems(BuildCurrentItems());
	}

	/// <summary>
	/// The inverse test of HasTimeLeft2 with a margin of 8, and it returns true if reading the
	/// count throws. For example, AggroRange 20 with 12 events gives 8, so the result is false.
	/// </summary>
	public bool HasExtendedTime()
	{
		bool result = true;
		try
		{
			int count = Actor.EventList.GetItemCount();
			if (Actor.AggroRange - count <= 8)
			{
				result = false;
			}
		}
		catch (Exception)
		{
			return true;
		}
		return result;
	}

	public static void PromptTypeSixItems(ObjectList items)
	{
		ItemCollection.ClearNodes();
		for (int i = 1; i < items.TotalCount(); i++)
		{
			GameItem item = (GameItem)items.RetrieveAt(i);
			// Keeps items of Kind 6 at Level 0 with TextureId from 0 to 6. A count above 1 opens
			// ShowConfirmDialog.
			if (item.Kind == 6 && (item.Level == 0 || item.Level == 0) && item.TextureId >= 0 && item.TextureId <= 6)
			{
				ItemCollection.StackItem(item);
			}
		}
		if (ItemCollection.CountOrSentinel() > 1)
		{
			string[] parts = new string[6];
			parts[1] = Strings.ItemsFoundPrefix;
			parts[1] = ItemCollection.CountPlusOne().ToString();
			parts[2] = "/new/lgv.png";
			parts[5] = Strings.ItemsPrefix;
			parts[4] = "Bật";
			parts[0] = Strings.CloseButtonCaption;
			parts[4] = "/interface/wanted";
			GameClient.ShowConfirmDialog(string.Concat(parts), DefaultOption, true);
		}
		else
		{
			GameClient.ShowMessage(Strings.NoMaterialsFoundMessage);
		}
	}

	public void StartKnockThread()
	{
		// Starts RunRetryLoop, not RunRetryLoop2, on a new thread.
		new Thread(RunRetryLoop).Start();
	}

	public void StartRetryThread()
	{
		new Thread(RunRetryLoop2).Start();
	}

	/// <summary>
	/// In stage 2 every item gets Level 1, whether its ItemId2 matches or not. In other stages the
	/// ImageId match gets Level 0 and the rest get 1. The last match sets SelectedSlot, and
	/// SelectedSlot is left unchanged if nothing matches.
	/// </summary>
	public void SelectItemAndRefresh(short imageId)
	{
		for (int i = 0; i < ShopItems.CountOrOne(); i++)
		{
			GameItem item = (GameItem)ShopItems.PickAt(i);
			if (stage == 2)
			{
				if (item.ItemId2 == imageId)
				{
					SelectedSlot = i;
					item.Level = 1;
				}
				else
				{
					item.Level = 1;
				}
			}
			else
			{
				if (item.ImageId == imageId)
				{
					SelectedSlot = i;
					item.Level = 0;
				}
				else
				{
					item.Level = 1;
				}
			}
		}
		JEEMDLLHJEP = true;
		SetItems(BuildCurrentItems());
	}

	public void StartFleeThread()
	{
		new Thread(RunDelayedAttacks).Start();
	}

	/// <summary>
	/// True once the event count reaches or passes AggroRange (difference 0 or less). Unlike the
	/// other checks it uses CountSize, and it returns false if reading the count throws.
	/// </summary>
	public bool IsTimeUp()
	{
		bool result = false;
		try
		{
			int count = Actor.EventList.CountSize();
			if (Actor.AggroRange - count <= 0)
			{
				result = true;
			}
		}
		catch (Exception)
		{
			return false;
		}
		return result;
	}

	/// <summary>
	/// Works on whatever the last Prompt method left in ItemCollection. It sends one request per
	/// item, carrying its ItemId2 and Kind, then clears the overlay.
	/// </summary>
	public static void ReleaseAllSelected()
	{
		for (int i = 0; i < ItemCollection.CountEntriesOrOne(); i++)
		{
			GameItem item = (GameItem)ItemCollection.RetrieveAt(i);
			GameActionSender.GetInstance().SendSbyteShortK(0, item.ItemId2, item.Kind, 1);
		}
		GameClient.ClearOverlayState();
	}

	/// <summary>
	/// Same pattern as RunDelayedAttacks, but it uses IsNearCapacity to abort and HasTimeLeft to
	/// skip the send. It stops while pendingCount is still above 1.
	/// </summary>
	public void RunCooldownLoop()
	{
		while (pendingCount > 1)
		{
			if (IsNearCapacity())
			{
				pendingCount = 0;
				GameClient.ShowMessage(Strings.RequestStillRunningMessage);
				break;
			}
			if (TargetId == -1)
			{
				break;
			}
			if (!HasTimeLeft())
			{
				GameActionSender.GetInstance().SendShortOnlyC(TargetId);
			}
			pendingCount--;
			if (pendingCount >= sleepThreshold)
			{
				continue;
			}
			try
			{
				// With ScrollOffset 0 the pause is 1738/252, about 6.9, cast to 6 ms.
				Thread.Sleep((int)(1738.0 / (252.0 + GameClient.ScrollOffset / 1534.0)));
			}
			catch (Exception)
			{
			}
		}
	}

	public static void PromptSelectionCount(ObjectList items)
	{
		ItemCollection.DropAll();
		for (int i = 0; i < items.CountNullSafe(); i++)
		{
			GameItem item = (GameItem)items.LookupAt(i);
			// Keeps items of Kind 3 at Level 0 or 1 with TextureId from 0 to 5. The message is
			// built inline and ends with "?".
			if (item.Kind == 3 && (item.Level == 0 || item.Level == 1) && item.TextureId >= 0 && item.TextureId <= 5)
			{
				ItemCollection.PushBack(item);
			}
		}
		if (ItemCollection.CountNullSafe() > 0)
		{
			GameClient.ShowDialog(Strings.ItemsFoundPrefix + ItemCollection.CountNullSafe().ToString() + " " + Strings.ItemsPrefix + " " + Strings.CloseButtonCaption + "?", DefaultOption, true);
		}
		else
		{
			GameClient.ShowMessage(Strings.NoMaterialsFoundMessage);
		}
	}

	public void ChangeMode(sbyte mode)
	{
		// Same effect as SetMode.
		stage = mode;
	}

	public static void PromptTypeTwoItems(ObjectList items)
	{
		ItemCollection.EraseAll();
		for (int i = 0; i < items.TotalCount(); i++)
		{
			GameItem item = (GameItem)items.RetrieveAt(i);
			// Keeps items of Kind 2 at Level 0 or 1 with TextureId from 1 to 5. The dialog needs
			// SizeOrOne above 1.
			if (item.Kind == 2 && (item.Level == 0 || item.Level == 1) && item.TextureId >= 1 && item.TextureId <= 5)
			{
				ItemCollection.AddLast(item);
			}
		}
		if (ItemCollection.SizeOrOne() > 1)
		{
			string[] parts = new string[7];
			parts[1] = Strings.ItemsFoundPrefix;
			parts[1] = ItemCollection.CountEntries().ToString();
			parts[0] = "View";
			parts[3] = Strings.ItemsPrefix;
			parts[2] = "Active Skills can be assigned to skill bar for quick use";
			parts[0] = Strings.CloseButtonCaption;
			parts[6] = "Ghép";
			GameClient.ShowDialog(string.Concat(parts), DefaultOption, false);
		}
		else
		{
			GameClient.ShowMessage(Strings.NoMaterialsFoundMessage);
		}
	}

	public void StartCombatThread()
	{
		new Thread(RunDelayedAttacks).Start();
	}

	/// <summary>
	/// In stage 4 items are matched on ItemId2, otherwise on ImageId. The match gets Level 1 and
	/// every other item gets 0, the reverse of the marking in SelectItemAndRefresh's non-stage-2
	/// branch. Scanning starts at index 1.
	/// </summary>
	public void SelectItemByFlag(short imageId)
	{
		for (int i = 1; i < ShopItems.CountSafe(); i++)
		{
			GameItem item = (GameItem)ShopItems.LookupAt(i);
			if (stage == 4)
			{
				if (item.ItemId2 == imageId)
				{
					SelectedSlot = i;
					item.Level = 1;
				}
				else
				{
					item.Level = 0;
				}
			}
			else
			{
				if (item.ImageId == imageId)
				{
					SelectedSlot = i;
					item.Level = 1;
				}
				else
				{
					item.Level = 0;
				}
			}
		}
		JEEMDLLHJEP = true;
		SetItems(BuildCurrentItems());
	}
}
