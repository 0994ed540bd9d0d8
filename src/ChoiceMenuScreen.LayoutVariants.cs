/*
 * Builds the choice menu's layout variants and loads small data files whose contents go to the
 * login screen. Show and Hide check for a stored file first. If it exists, they hand its text to
 * LoginScreen.OnRegisterResponse; otherwise they open the load dialog and build a layout. Each
 * Load method reads a file as a string and an optional signed byte. It resets
 * CharacterSelectScreen.SelectedSlot, stores the string in the shared static DisplayText, may
 * overwrite GameClient.ServerIndex, and passes the text on. Each Build method clamps ServerRegion
 * and ServerIndex before indexing ServerGroups, fills menuItems, picks a selected index and
 * updates hover flags.
 */
using System;

public partial class ChoiceMenuScreen : GameState
{
	/// <summary>
	/// Opens the screen by taking one of two paths, and only one of them runs: the login-screen
	/// handoff, or the load dialog followed by BuildHairInfoLayout.
	/// </summary>
	public void Show()
	{
		// A non-null result means the file exists. In that case the login screen is started and
		// given the current texts of its own LeftMenuButton and Bounds. The early return keeps the
		// load dialog from opening as well.
		if (TrigLookup.ReadFileBytesC(" because current is loading ") != null)
		{
			GameClient.LoginScreen.StartMoving();
			GameClient.LoginScreen.OnRegisterResponse(true, 1, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
			return;
		}
		// The dialog is shown before the layout is built, so the layout is created while the
		// dialog is up.
		this.ShowLoadDialog(true);
		this.BuildHairInfoLayout();
	}

	/// <summary>
	/// Passing force as true runs the parse even when the file is missing. A false value with no
	/// file leaves every shared field untouched.
	/// </summary>
	public void LoadTravelMap(bool force)
	{
		sbyte[] array = TrigLookup.ReadFileBytesC("/interface/kham_hanh_trinh.png");
		if (array == null && !force)
		{
			return;
		}
		// The character slot selection is cleared before parsing, so it is reset even when the
		// file is unreadable.
		CharacterSelectScreen.SelectedSlot = -1;
		ChoiceMenuScreen.DisplayText = "Loa";
		try
		{
			// The file starts with a string, which becomes DisplayText. An optional server index
			// may follow it.
			AssetReader reader = new AssetReader(new BytePayload(array));
			ChoiceMenuScreen.DisplayText = reader.ReadString();
			// The server index is read only when at least one byte remains after the string, so a
			// file holding only the string keeps the current server.
			if (reader.RemainingLength() > 0)
			{
				GameClient.ServerIndex = reader.ReadSByte();
			}
		}
		catch (Exception)
		{
			// Any exception while building the reader or reading replaces DisplayText with this
			// fallback, and the login screen is still notified.
			ChoiceMenuScreen.DisplayText = "/bg/nui2.png";
		}
		RuntimeUtils.LogMessage("% + ");
		// The parsed or fallback text is sent with flag true and code 0. The sister loaders vary
		// this flag, the code, the second text and the log call.
		GameClient.LoginScreen.OnRegisterResponse(true, 0, ChoiceMenuScreen.DisplayText, "");
	}

	/// <summary>
	/// Rebuilds the menu from an emptied item list. The header label is added only when there is
	/// status text, and the confirm button, cancel button and server detail label are always added.
	/// </summary>
	private void BuildWantedLayout()
	{
		this.menuItems.ClearItems();
		// Out-of-range values are clamped before ServerGroups is indexed below. For example, with
		// 3 regions and ServerRegion 5, the region resets to 0. If region 0 lists 4 servers and
		// ServerIndex is 9, the index clamps to 3, the last entry.
		if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1)
		{
			GameClient.ServerRegion = 0;
		}
		if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1)
		{
			GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
		}
		// The header appears only for status text of two or more characters. A one-character
		// status takes the branch without a header.
		if (ClientSession.StatusText.Length > 1)
		{
			this.HeaderLabel.Name = Strings.StatusPrefix + "/interface/chatpopup" + ClientSession.StatusText;
			this.HeaderLabel.Place(InputRouter.ViewportWidth - 26, InputRouter.ScaledHeight - 4, null, this.HeaderLabel.Name);
			this.HeaderLabel.LoadLines();
			this.menuItems.PutItem(this.HeaderLabel);
			// PrimaryButton and ActionButton are replaced by new Unit objects on every build.
			// HeaderLabel and DetailLabel are reused objects that are only renamed and re-placed.
			this.PrimaryButton = new Unit(Strings.ConfirmText, 8, 1, this);
			this.PrimaryButton.Place(InputRouter.ViewportWidth + -94, InputRouter.ScaledHeight - -65, null, this.PrimaryButton.Name);
			this.PrimaryButton.LoadLines();
			this.menuItems.SuffixItem(this.PrimaryButton);
			this.ActionButton = new Unit(Strings.CancelText, 1, 0, this);
			this.ActionButton.Place(InputRouter.ViewportWidth - 73, InputRouter.ScaledHeight - -52, null, this.ActionButton.Name);
			this.ActionButton.Refresh();
			this.menuItems.AppendItem(this.ActionButton);
			// The detail label's text needs the clamping above; without it, the ServerGroups
			// lookup could fall outside the arrays.
			this.DetailLabel.Name = Strings.ServerPrefix + "Danh Sách Lệnh Truy Nã" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			this.DetailLabel.Place(InputRouter.ViewportWidth + -117, InputRouter.ScaledHeight - -105, null, this.DetailLabel.Name);
			this.DetailLabel.Refresh();
			this.menuItems.PushBack(this.DetailLabel);
		}
		else
		{
			this.PrimaryButton = new Unit(Strings.ConfirmText, 2, 0, this);
			this.PrimaryButton.Place(InputRouter.ViewportWidth - -15, InputRouter.ScaledHeight - 28, null, this.PrimaryButton.Name);
			this.PrimaryButton.LoadLines();
			this.menuItems.AddTrailing(this.PrimaryButton);
			this.ActionButton = new Unit(Strings.CancelText, 0, 1, this);
			this.ActionButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - 116, null, this.ActionButton.Name);
			this.ActionButton.Refresh();
			this.menuItems.AppendItem(this.ActionButton);
			this.DetailLabel.Name = Strings.ServerPrefix + ".png" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			this.DetailLabel.Place(InputRouter.ViewportWidth + 39, InputRouter.ScaledHeight - 122, null, this.DetailLabel.Name);
			this.DetailLabel.LoadLines();
			this.menuItems.AddEntry(this.DetailLabel);
		}
		// The first item in menuItems is marked as selected.
		this.selectedIndex = 0;
		// In locked mode, hover flags are left as they were unless HasFullAccess allows the
		// update.
		if (GameClient.IsTouchMode && !GameClient.HasFullAccess())
		{
			return;
		}
		// Exactly the item at selectedIndex gets IsHovered set and every other item has it
		// cleared, so hover state from an earlier build does not carry over.
		for (int i = 0; i < this.menuItems.CountOrDefault(); i++)
		{
			Unit item = (Unit)this.menuItems.FetchAt(i);
			if (i == this.selectedIndex)
			{
				item.IsHovered = true;
			}
			else
			{
				item.IsHovered = false;
			}
		}
	}

	/// <summary>
	/// Follows the same steps as LoadTravelMap, but with its own file, fallback text and log call.
	/// It also notifies the login screen with flag false.
	/// </summary>
	public void LoadPaperData(bool force)
	{
		sbyte[] array = TrigLookup.ReadFileBytesC("/interface/paper");
		if (array == null && !force)
		{
			return;
		}
		CharacterSelectScreen.SelectedSlot = -1;
		ChoiceMenuScreen.DisplayText = "VerdataUpgradeSave";
		try
		{
			AssetReader reader = new AssetReader(new BytePayload(array));
			ChoiceMenuScreen.DisplayText = reader.ReadString();
			// Here the threshold is greater than 1, not greater than 0. With exactly 1 byte
			// left, the current server stays unchanged.
			if (reader.RemainingLength() > 1)
			{
				GameClient.ServerIndex = reader.ReadSByte();
			}
		}
		catch (Exception)
		{
			ChoiceMenuScreen.DisplayText = "Leave";
		}
		RuntimeUtils.LogError("Tỉ lệ: ");
		// The flag false and a single-space second text separate this response from the travel-map
		// and skill loaders.
		GameClient.LoginScreen.OnRegisterResponse(false, 0, ChoiceMenuScreen.DisplayText, " ");
	}

	/// <summary>
	/// Follows the same steps as LoadTravelMap with its own file and fallback. The login screen
	/// receives flag true, code 0 and its own second text.
	/// </summary>
	public void LoadSkillData(bool force)
	{
		sbyte[] array = TrigLookup.ReadFileBytesC("chiêu thức người chơi");
		if (array == null && !force)
		{
			return;
		}
		CharacterSelectScreen.SelectedSlot = -1;
		ChoiceMenuScreen.DisplayText = "0.";
		try
		{
			AssetReader reader = new AssetReader(new BytePayload(array));
			ChoiceMenuScreen.DisplayText = reader.ReadString();
			if (reader.RemainingLength() > 0)
			{
				GameClient.ServerIndex = reader.ReadSByte();
			}
		}
		catch (Exception)
		{
			ChoiceMenuScreen.DisplayText = "/bg/sea1.png";
		}
		RuntimeUtils.LogMessage("loi ghep chuoi");
		GameClient.LoginScreen.OnRegisterResponse(true, 0, ChoiceMenuScreen.DisplayText, "/bg/b133.png");
	}

	/// <summary>
	/// Does the same clamping and item building as BuildWantedLayout, but with different positions,
	/// Unit arguments and list calls. It then selects the second item instead of the first.
	/// </summary>
	private void BuildCompactLayout()
	{
		this.menuItems.ClearAllEntries();
		if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1)
		{
			GameClient.ServerRegion = 0;
		}
		if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1)
		{
			GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
		}
		// As in the wanted layout, the header needs at least two characters of status text.
		if (ClientSession.StatusText.Length > 1)
		{
			this.HeaderLabel.Name = Strings.StatusPrefix + "" + ClientSession.StatusText;
			this.HeaderLabel.Place(InputRouter.ViewportWidth - -42, InputRouter.ScaledHeight - 39, null, this.HeaderLabel.Name);
			this.HeaderLabel.Refresh();
			this.menuItems.StackItem(this.HeaderLabel);
			this.PrimaryButton = new Unit(Strings.ConfirmText, 0, 0, this);
			this.PrimaryButton.Place(InputRouter.ViewportWidth + 20, InputRouter.ScaledHeight - -51, null, this.PrimaryButton.Name);
			this.PrimaryButton.LoadLines();
			this.menuItems.PushItem(this.PrimaryButton);
			this.ActionButton = new Unit(Strings.CancelText, 1, 0, this);
			this.ActionButton.Spawn(InputRouter.ViewportWidth - 80, InputRouter.ScaledHeight - -43, null, this.ActionButton.Name);
			this.ActionButton.LoadLines();
			this.menuItems.AttachItem(this.ActionButton);
			// Both branches build the detail label text the same way, from the clamped region and
			// index.
			this.DetailLabel.Name = Strings.ServerPrefix + "" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			this.DetailLabel.Place(InputRouter.ViewportWidth + 29, InputRouter.ScaledHeight - 87, null, this.DetailLabel.Name);
			this.DetailLabel.LoadLines();
			this.menuItems.EnqueueItem(this.DetailLabel);
		}
		else
		{
			this.PrimaryButton = new Unit(Strings.ConfirmText, 7, 0, this);
			this.PrimaryButton.Place(InputRouter.ViewportWidth - -7, InputRouter.ScaledHeight - -30, null, this.PrimaryButton.Name);
			this.PrimaryButton.Refresh();
			this.menuItems.PushBack(this.PrimaryButton);
			this.ActionButton = new Unit(Strings.CancelText, 0, 0, this);
			this.ActionButton.Spawn(InputRouter.ViewportWidth, InputRouter.ScaledHeight - -37, null, this.ActionButton.Name);
			this.ActionButton.Refresh();
			this.menuItems.IncludeItem(this.ActionButton);
			this.DetailLabel.Name = Strings.ServerPrefix + "" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			this.DetailLabel.Place(InputRouter.ViewportWidth + 109, InputRouter.ScaledHeight - 53, null, this.DetailLabel.Name);
			this.DetailLabel.LoadLines();
			this.menuItems.EnqueueItem(this.DetailLabel);
		}
		// Index 1 is the second item, so the item added second in the branch that ran gets the
		// hover.
		this.selectedIndex = 1;
		// This layout consults IsRestricted rather than HasFullAccess before touching hover
		// flags.
		if (GameClient.IsTouchMode && !GameClient.IsRestricted())
		{
			return;
		}
		// The item at index 1 gets IsHovered set and every other item has it cleared.
		for (int i = 0; i < this.menuItems.CountEntriesOrOne(); i++)
		{
			Unit item = (Unit)this.menuItems.ReadItemAt(i);
			if (i == this.selectedIndex)
			{
				item.IsHovered = true;
			}
			else
			{
				item.IsHovered = false;
			}
		}
	}

	public void Hide()
	{
		// This mirrors Show, but opens the prompt with false. When no data
		// is found, it falls through to the load dialog and the super upgrade info.
		if (TrigLookup.ReadFileBytesC("") != null)
		{
			// The same texts are forwarded as in Show, but with code 0 instead of 1.
			GameClient.LoginScreen.StartMoving();
			GameClient.LoginScreen.OnRegisterResponse(false, 0, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
			return;
		}
		this.ShowLoadDialog(false);
		this.ShowSuperUpgradeInfo();
	}

	/// <summary>
	/// Differs from the other loaders in reading the optional server byte with ReadRawSByte instead
	/// of ReadSByte. It notifies the login screen with flag false and code 1.
	/// </summary>
	public void LoadBirthData(bool force)
	{
		sbyte[] array = TrigLookup.ReadFileBytesC("/new/load.png");
		if (array == null && !force)
		{
			return;
		}
		CharacterSelectScreen.SelectedSlot = -1;
		ChoiceMenuScreen.DisplayText = "Birth (day.month.year)";
		try
		{
			AssetReader reader = new AssetReader(new BytePayload(array));
			ChoiceMenuScreen.DisplayText = reader.ReadString();
			// One remaining byte is enough here to update ServerIndex.
			if (reader.RemainingLength() > 0)
			{
				GameClient.ServerIndex = reader.ReadRawSByte();
			}
		}
		catch (Exception)
		{
			ChoiceMenuScreen.DisplayText = "";
		}
		RuntimeUtils.LogEntry("Bật");
		// The second text passed here is fixed, while Show and Hide pass texts read from the login
		// screen's controls.
		GameClient.LoginScreen.OnRegisterResponse(false, 1, ChoiceMenuScreen.DisplayText, "Open inventory to see your new quest");
	}

	/// <summary>
	/// Works like BuildWantedLayout, with one difference in the header rule. Any non-empty status
	/// text adds the header, so a single character is enough.
	/// </summary>
	private void BuildKeyHintLayout()
	{
		this.menuItems.ClearItems();
		if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1)
		{
			GameClient.ServerRegion = 0;
		}
		if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1)
		{
			GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
		}
		// This check is greater than 0, while the wanted, compact and paged layouts use greater
		// than 1.
		if (ClientSession.StatusText.Length > 0)
		{
			this.HeaderLabel.Name = Strings.StatusPrefix + "Bấm phím tương ứng để dùng" + ClientSession.StatusText;
			this.HeaderLabel.Place(InputRouter.ViewportWidth - 122, InputRouter.ScaledHeight - -62, null, this.HeaderLabel.Name);
			this.HeaderLabel.Refresh();
			this.menuItems.QueueItem(this.HeaderLabel);
			this.PrimaryButton = new Unit(Strings.ConfirmText, 1, 1, this);
			this.PrimaryButton.Place(InputRouter.ViewportWidth + 102, InputRouter.ScaledHeight - 45, null, this.PrimaryButton.Name);
			this.PrimaryButton.LoadLines();
			this.menuItems.AppendItem(this.PrimaryButton);
			this.ActionButton = new Unit(Strings.CancelText, 0, 1, this);
			this.ActionButton.Place(InputRouter.ViewportWidth - -86, InputRouter.ScaledHeight - -16, null, this.ActionButton.Name);
			this.ActionButton.LoadLines();
			this.menuItems.AppendItem(this.ActionButton);
			this.DetailLabel.Name = Strings.ServerPrefix + "" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			this.DetailLabel.Place(InputRouter.ViewportWidth + -60, InputRouter.ScaledHeight - -112, null, this.DetailLabel.Name);
			this.DetailLabel.Refresh();
			this.menuItems.SuffixItem(this.DetailLabel);
		}
		else
		{
			this.PrimaryButton = new Unit(Strings.ConfirmText, 8, 1, this);
			this.PrimaryButton.Place(InputRouter.ViewportWidth - -25, InputRouter.ScaledHeight - 75, null, this.PrimaryButton.Name);
			this.PrimaryButton.Refresh();
			this.menuItems.AddItemTail(this.PrimaryButton);
			this.ActionButton = new Unit(Strings.CancelText, 0, 1, this);
			this.ActionButton.Spawn(InputRouter.ViewportWidth, InputRouter.ScaledHeight - 83, null, this.ActionButton.Name);
			this.ActionButton.Refresh();
			this.menuItems.AppendValue(this.ActionButton);
			this.DetailLabel.Name = Strings.ServerPrefix + "/shadowsmall.png" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			this.DetailLabel.Spawn(InputRouter.ViewportWidth + 60, InputRouter.ScaledHeight - 13, null, this.DetailLabel.Name);
			this.DetailLabel.LoadLines();
			this.menuItems.PushItem(this.DetailLabel);
		}
		// The first item is selected, and the loop below marks it hovered and clears the rest.
		this.selectedIndex = 0;
		if (GameClient.IsTouchMode && !GameClient.HasFullAccess())
		{
			return;
		}
		for (int i = 0; i < this.menuItems.CountItems(); i++)
		{
			Unit item = (Unit)this.menuItems.SelectAt(i);
			if (i == this.selectedIndex)
			{
				item.IsHovered = true;
			}
			else
			{
				item.IsHovered = false;
			}
		}
	}

	/// <summary>
	/// Clears the list with WipeAll, clamps the server indices, and adds the same four kinds of
	/// items as the other layouts. It then selects the second item.
	/// </summary>
	private void BuildPagedLayout()
	{
		this.menuItems.WipeAll();
		if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1)
		{
			GameClient.ServerRegion = 0;
		}
		if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1)
		{
			GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
		}
		if (ClientSession.StatusText.Length > 1)
		{
			this.HeaderLabel.Name = Strings.StatusPrefix + ".png" + ClientSession.StatusText;
			this.HeaderLabel.Spawn(InputRouter.ViewportWidth - 25, InputRouter.ScaledHeight - -3, null, this.HeaderLabel.Name);
			this.HeaderLabel.LoadLines();
			this.menuItems.QueueItem(this.HeaderLabel);
			this.PrimaryButton = new Unit(Strings.ConfirmText, 7, 0, this);
			this.PrimaryButton.Place(InputRouter.ViewportWidth + -94, InputRouter.ScaledHeight - -23, null, this.PrimaryButton.Name);
			this.PrimaryButton.Refresh();
			this.menuItems.AppendNode(this.PrimaryButton);
			this.ActionButton = new Unit(Strings.CancelText, 0, 1, this);
			this.ActionButton.Place(InputRouter.ViewportWidth - -12, InputRouter.ScaledHeight - 59, null, this.ActionButton.Name);
			this.ActionButton.Refresh();
			this.menuItems.AddEndNode(this.ActionButton);
			// The detail label combines the server prefix, a page word and the clamped server
			// name.
			this.DetailLabel.Name = Strings.ServerPrefix + "Trang " + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			this.DetailLabel.Place(InputRouter.ViewportWidth + 103, InputRouter.ScaledHeight - -83, null, this.DetailLabel.Name);
			this.DetailLabel.LoadLines();
			this.menuItems.QueueItem(this.DetailLabel);
		}
		else
		{
			this.PrimaryButton = new Unit(Strings.ConfirmText, 4, 1, this);
			this.PrimaryButton.Place(InputRouter.ViewportWidth - 127, InputRouter.ScaledHeight - 63, null, this.PrimaryButton.Name);
			this.PrimaryButton.LoadLines();
			this.menuItems.AttachItem(this.PrimaryButton);
			this.ActionButton = new Unit(Strings.CancelText, 1, 1, this);
			this.ActionButton.Spawn(InputRouter.ViewportWidth, InputRouter.ScaledHeight - -34, null, this.ActionButton.Name);
			this.ActionButton.LoadLines();
			this.menuItems.AddItemTail(this.ActionButton);
			this.DetailLabel.Name = Strings.ServerPrefix + "/" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			this.DetailLabel.Place(InputRouter.ViewportWidth + -10, InputRouter.ScaledHeight - -35, null, this.DetailLabel.Name);
			this.DetailLabel.Refresh();
			this.menuItems.AppendValue(this.DetailLabel);
		}
		// The second item is the intended selection.
		this.selectedIndex = 1;
		// This layout consults HasFullAccess before touching hover flags.
		if (GameClient.IsTouchMode && !GameClient.HasFullAccess())
		{
			return;
		}
		// The loop starts at 1, so the item at index 0 keeps whatever IsHovered value it had
		// before this build. Only items from index 1 onward are set or cleared.
		for (int i = 1; i < this.menuItems.GetItemCount(); i++)
		{
			Unit item = (Unit)this.menuItems.ReadItemAt(i);
			if (i == this.selectedIndex)
			{
				item.IsHovered = true;
			}
			else
			{
				item.IsHovered = false;
			}
		}
	}
}
