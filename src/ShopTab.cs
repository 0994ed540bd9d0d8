using System;

/// <summary>
/// The NPC shop page, built from a shop-stock message. Each stock item offers its own buttons
/// (GameItem.CreateCopiedList with the shop type); they are the static buttons here. Buying sends
/// -18 [b shop type][short template id][short amount], plus the item index for shop types 116
/// and 118.
/// </summary>
public class ShopTab : ShopInventoryPanel
{
	public const int ActionBuy = 1;
	public const int ActionSell = 2;
	public const int ActionHelp = 3;
	public const int ActionInfo = 4;
	public const int ActionUpgrade = 5;
	public const int ActionExit = 6;
	public const int ActionBack = 7;
	public const int ActionRefresh = 8;
	public static Unit BuyButton;
	public static Unit SellButton;
	public static Unit HelpButton;
	public static Unit InfoButton;
	public static Unit UpgradeButton;
	public static Unit ExitButton;
	public static Unit BackButton;
	public static Unit RefreshButton;
	/// <summary>
	/// When false the page only shows the stock and its buttons do nothing.
	/// </summary>
	public bool IsInteractive = true;

	/// <summary>
	/// The buttons are static, so each new page takes them over for every item menu.
	/// </summary>
	public ShopTab(string title, ObjectList items, int shopType, int style)
		: base(title, items, items.CountNullSafe(), style)
	{
		ShopId = (sbyte)shopType;
		BuyButton = new Unit(Strings.BuyLabel, ActionBuy, this);
		SellButton = new Unit(Strings.BuyLabel, ActionSell, this);
		HelpButton = new Unit(Strings.HelpLabel, ActionHelp, this);
		InfoButton = new Unit(Strings.Info, ActionInfo, this);
		UpgradeButton = new Unit(Strings.UpgradeLabel, ActionUpgrade, this);
		ExitButton = new Unit(Strings.ExitLabel, ActionExit, this);
		BackButton = new Unit(Strings.BackLabel, ActionBack, this);
		RefreshButton = new Unit(Strings.BuyLabel, ActionRefresh, this);
	}

	/// <summary>
	/// The buttons of the selected stock item.
	/// </summary>
	public override ObjectList BuildCurrentItems()
	{
		SelectedItem = (GameItem)ShopItems.LookupAt(SelectedSlot);
		if (SelectedItem == null)
		{
			return null;
		}
		return SelectedItem.CreateCopiedList(ShopId);
	}

	public override void OnItemChanged(int action, int index)
	{
		if (!IsInteractive)
		{
			return;
		}
		switch (action)
		{
		case 10:
		{
			ObjectList buttons = BuildCurrentItems();
			if (buttons != null)
			{
				GameClient.DefaultMessageBox.OpenStandardMenu(buttons, 2, SelectedItem.ItemName);
			}
			break;
		}
		case ActionBuy:
		case ActionSell:
		case ActionUpgrade:
		case ActionRefresh:
			if (SelectedItem != null)
			{
				GameActionSender.GetInstance().BuyPotion(ShopId, SelectedItem.ItemId2, 1, (sbyte)SelectedSlot);
			}
			break;
		case ActionHelp:
		case ActionInfo:
			if (SelectedItem != null)
			{
				GameClient.ShowMessage(SelectedItem.Description);
			}
			break;
		case ActionExit:
		case ActionBack:
			GameClient.SecondaryTabs.OnItemChanged(0, 0);
			break;
		}
	}
}
