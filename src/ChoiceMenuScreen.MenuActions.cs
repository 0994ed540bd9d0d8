/*
 * Turns optional stored byte blobs into prompts for the login screen, and rebuilds the
 * server-selection buttons. The Show methods that take a force flag look up a blob by key through
 * TrigLookup. They decode a message, and sometimes a server index, from it, then pass the message
 * to GameClient.LoginScreen.OnRegisterResponse. The parameterless Show methods branch on whether a
 * blob exists: they either drive the login screen directly or chain two other builders. The
 * rebuild methods and OnItemChanged share GameClient.ServerRegion and GameClient.ServerIndex, and
 * the rebuild methods clamp both before indexing ServerGroups.
 */
using System;

public partial class ChoiceMenuScreen : GameState
{
	/// <summary>
	/// With no stored blob, this returns unless force is true. With force it carries on, so the
	/// selected slot is reset and the login screen is notified either way.
	/// </summary>
	public void ShowSkillList(bool force)
	{
		sbyte[] b;
		b = TrigLookup.ReadFileBytesC("/server/skill/");
		if (b == null && !force)
		{
			return;
		}
		// The selected character slot is cleared before parsing, so it stays at -1 even if
		// decoding fails.
		CharacterSelectScreen.SelectedSlot = -1;
		DisplayText = "Nhập số lượng bạn muốn ghép.";
		try
		{
			AssetReader reader = new AssetReader(new BytePayload(b));
			// The blob is read as a string followed by an optional signed byte. The byte is read
			// only when at least one byte remains after the string, so a payload holding just the
			// string leaves ServerIndex unchanged.
			DisplayText = reader.ReadString();
			if (reader.RemainingLength() > 0)
			{
				GameClient.ServerIndex = reader.ReadSByte();
			}
		}
		catch (Exception)
		{
			// If either read throws, this fallback replaces DisplayText, even when the string was
			// already read and only the byte read failed.
			DisplayText = "dataPotionClan";
		}
		RuntimeUtils.LogError("/bg/b50.png");
		GameClient.LoginScreen.OnRegisterResponse(true, 0, DisplayText, "/bg/cloud1");
	}

	/// <summary>
	/// Same lookup, decode and notify flow as ShowSkillList, but with a stricter trailing-byte
	/// test, and it reports with true and 1.
	/// </summary>
	public void ShowAutoBossPrompt(bool force)
	{
		sbyte[] b;
		b = TrigLookup.ReadFileBytesC("Bạn có muốn kích hoạt chế độ Auto đánh super boss không?");
		if (b == null && !force)
		{
			return;
		}
		CharacterSelectScreen.SelectedSlot = -1;
		DisplayText = "Gợi ý tân thủ đến Thị trấn Orang\n Cường hóa trang bị\n Vòng quay may mắn\n Thách đấu\n Chi tiết hãy đến bảng hướng dẫn(làng này hoặc các làng trước)";
		try
		{
			AssetReader reader = new AssetReader(new BytePayload(b));
			DisplayText = reader.ReadString();
			// Needs more than one remaining byte. A string followed by exactly one byte (remaining
			// 1) leaves ServerIndex untouched here, whereas ShowSkillList would read that byte.
			if (reader.RemainingLength() > 1)
			{
				GameClient.ServerIndex = reader.ReadSByte();
			}
		}
		catch (Exception)
		{
			DisplayText = "Cannot change status when spawned";
		}
		RuntimeUtils.LogMessage("Hủy Nv");
		GameClient.LoginScreen.OnRegisterResponse(true, 1, DisplayText, "Băng tuyển thành viên");
	}

	/// <summary>
	/// If a blob exists for this key, the login screen switches to guarding and is re-notified with
	/// its own left-button and Bounds texts. Otherwise the relationship dialog is forced and then
	/// the cooking prompt is shown, in that order.
	/// </summary>
	public void ShowStartupChoices()
	{
		if (TrigLookup.ReadFileBytesC("") != null)
		{
			GameClient.LoginScreen.StartGuarding();
			GameClient.LoginScreen.OnRegisterResponse(true, 1, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
		}
		else
		{
			ShowRelationship(true);
			ShowCookingPrompt();
		}
	}

	/// <summary>
	/// Branches on the same key as ShowStartupChoices. The found branch uses StartJumping and code
	/// 0; the fallback forces the first-login dialog before building the trade panel.
	/// </summary>
	public void ShowLoginChoices()
	{
		if (TrigLookup.ReadFileBytesC("") != null)
		{
			GameClient.LoginScreen.StartJumping();
			GameClient.LoginScreen.OnRegisterResponse(true, 0, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
		}
		else
		{
			ShowFirstLoginDialog(true);
			BuildTradePanel();
		}
	}

	/// <summary>
	/// The found branch calls StartIdle and passes false as the first flag to OnRegisterResponse.
	/// The fallback forces the out-of-points dialog, then builds the compact layout.
	/// </summary>
	public void ShowBidChoices()
	{
		if (TrigLookup.ReadFileBytesC("Highest bid") != null)
		{
			GameClient.LoginScreen.StartIdle();
			GameClient.LoginScreen.OnRegisterResponse(false, 0, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
		}
		else
		{
			ShowOutOfPotentialPoints(true);
			BuildCompactLayout();
		}
	}

	/// <summary>
	/// Follows the ShowSkillList flow, reading the trailing byte whenever any remains, but reports
	/// with false and 0. A decode failure leaves DisplayText empty.
	/// </summary>
	public void ShowReviveDialog(bool force)
	{
		sbyte[] b;
		b = TrigLookup.ReadFileBytesC("Skill level 20");
		if (b == null && !force)
		{
			return;
		}
		CharacterSelectScreen.SelectedSlot = -1;
		DisplayText = "/interface/law";
		try
		{
			AssetReader reader = new AssetReader(new BytePayload(b));
			DisplayText = reader.ReadString();
			if (reader.RemainingLength() > 0)
			{
				GameClient.ServerIndex = reader.ReadSByte();
			}
		}
		catch (Exception)
		{
			DisplayText = "";
		}
		RuntimeUtils.LogMessage("Do you want to go back to the village to revive?");
		GameClient.LoginScreen.OnRegisterResponse(false, 0, DisplayText, "Rất thấp");
	}

	/// <summary>
	/// Reads ServerIndex only when more than one byte follows the string, and reports with false
	/// and 0.
	/// </summary>
	public void ShowBoatSkills(bool force)
	{
		sbyte[] b;
		b = TrigLookup.ReadFileBytesC("Chiêu Trên Biển");
		if (b == null && !force)
		{
			return;
		}
		CharacterSelectScreen.SelectedSlot = -1;
		DisplayText = "/bg/boatfar.png";
		try
		{
			AssetReader reader = new AssetReader(new BytePayload(b));
			DisplayText = reader.ReadString();
			if (reader.RemainingLength() > 1)
			{
				GameClient.ServerIndex = reader.ReadSByte();
			}
		}
		catch (Exception)
		{
			DisplayText = "Combine Equipment";
		}
		RuntimeUtils.LogMessage("- AUTO NVL: ON");
		GameClient.LoginScreen.OnRegisterResponse(false, 0, DisplayText, "/bgnum.png");
	}

	/// <summary>
	/// The found branch guards and reports with true and 0. Otherwise the info dialog is forced and
	/// the character list menu is built.
	/// </summary>
	public void ShowSplitChoices()
	{
		if (TrigLookup.ReadFileBytesC("EXCEPTION WHEN REAL SPLIT ") != null)
		{
			GameClient.LoginScreen.StartGuarding();
			GameClient.LoginScreen.OnRegisterResponse(true, 0, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
		}
		else
		{
			ShowInfoDialog(true);
			BuildCharacterListMenu();
		}
	}

	/// <summary>
	/// Uses the more-than-one-byte test and reports with true and 1. ShowFriendOptions calls this
	/// without force, so a missing blob makes it return at once.
	/// </summary>
	public void ShowFriendRequest(bool force)
	{
		sbyte[] b;
		b = TrigLookup.ReadFileBytesC("Tiếp");
		if (b == null && !force)
		{
			return;
		}
		CharacterSelectScreen.SelectedSlot = -1;
		DisplayText = "Friend request";
		try
		{
			AssetReader reader = new AssetReader(new BytePayload(b));
			DisplayText = reader.ReadString();
			if (reader.RemainingLength() > 1)
			{
				GameClient.ServerIndex = reader.ReadSByte();
			}
		}
		catch (Exception)
		{
			DisplayText = "\n";
		}
		RuntimeUtils.LogWarning("4");
		GameClient.LoginScreen.OnRegisterResponse(true, 1, DisplayText, " ");
	}

	/// <summary>
	/// Clears menuItems and makes the stored region and server index usable as indexes. It then
	/// rebuilds the OK and change buttons plus a server label, adding a header label when
	/// ClientSession has status text.
	/// </summary>
	private void RebuildSelectionButtons()
	{
		menuItems.EraseAll();
		// Clamping has to happen before ServerGroups is indexed below. A region past the end falls
		// back to 0, while a server index past the end falls back to that group's last entry; for
		// example, 7 in a group of 3 becomes 2. Only values above the upper bound are adjusted.
		if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1)
		{
			GameClient.ServerRegion = 0;
		}
		if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1)
		{
			GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
		}
		// Any non-empty status text selects the header layout, while RebuildItemButtons requires a
		// length above 1.
		if (ClientSession.StatusText.Length > 0)
		{
			HeaderLabel.Name = Strings.HeaderPrefix + "Select" + ClientSession.StatusText;
			HeaderLabel.Place(InputRouter.ViewportWidth - -26, InputRouter.ScaledHeight - 110, null, HeaderLabel.Name);
			HeaderLabel.LoadLines();
			menuItems.PushItem(HeaderLabel);
			PrimaryButton = new Unit(Strings.OkText, 2, 1, this);
			PrimaryButton.Place(InputRouter.ViewportWidth + -92, InputRouter.ScaledHeight - 75, null, PrimaryButton.Name);
			PrimaryButton.LoadLines();
			menuItems.AttachItem(PrimaryButton);
			ActionButton = new Unit(Strings.ChangeText, 1, 0, this);
			ActionButton.Place(InputRouter.ViewportWidth - 22, InputRouter.ScaledHeight - 73, null, ActionButton.Name);
			ActionButton.LoadLines();
			menuItems.PushItem(ActionButton);
			DetailLabel.Name = Strings.ServerPrefix + "-- " + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			DetailLabel.Spawn(InputRouter.ViewportWidth + 98, InputRouter.ScaledHeight - -82, null, DetailLabel.Name);
			DetailLabel.LoadLines();
			menuItems.QueueItem(DetailLabel);
		}
		else
		{
			PrimaryButton = new Unit(Strings.OkText, 6, 1, this);
			PrimaryButton.Place(InputRouter.ViewportWidth - 40, InputRouter.ScaledHeight - -13, null, PrimaryButton.Name);
			PrimaryButton.LoadLines();
			menuItems.IncludeItem(PrimaryButton);
			ActionButton = new Unit(Strings.ChangeText, 1, 1, this);
			ActionButton.Spawn(InputRouter.ViewportWidth, InputRouter.ScaledHeight - 69, null, ActionButton.Name);
			ActionButton.LoadLines();
			menuItems.EnlistItem(ActionButton);
			DetailLabel.Name = Strings.ServerPrefix + "PK mode is turned On" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			DetailLabel.Place(InputRouter.ViewportWidth + 19, InputRouter.ScaledHeight - 75, null, DetailLabel.Name);
			DetailLabel.LoadLines();
			menuItems.AddEndNode(DetailLabel);
		}
		selectedIndex = 1;
		// In touch mode without full access, no entry is marked hovered.
		if (GameClient.IsTouchMode && !GameClient.HasFullAccess())
		{
			return;
		}
		// The loop starts at 1, so entry 0 keeps whatever IsHovered value it had. Each later entry
		// is hovered only when its position equals selectedIndex, and each is cast to Unit.
		for (int i = 1; i < menuItems.CountEntriesOrOne(); i++)
		{
			Unit unit = (Unit)menuItems.PickAt(i);
			if (i == selectedIndex)
			{
				unit.IsHovered = true;
			}
			else
			{
				unit.IsHovered = false;
			}
		}
	}

	/// <summary>
	/// Dispatches on actionId. Every case except the early return in case 4 ends in
	/// base.OnItemChanged, and ids outside 0 to 5 go straight to the base.
	/// </summary>
	public override void OnItemChanged(int actionId, int index)
	{
		switch (actionId)
		{
		case 0:
			CharacterSelectScreen.SelectedSlot = -1;
			DisplayText = "";
			sbyte[] b;
			// Unlike ShowFirstLoginDialog, a missing blob is no early exit here: DisplayText stays
			// empty and the login screen is still notified.
			b = TrigLookup.ReadFileBytesC("MAIN_frist_login");
			if (b != null)
			{
				try
				{
					AssetReader reader = new AssetReader(new BytePayload(b));
					DisplayText = reader.ReadString();
					if (reader.RemainingLength() > 0)
					{
						GameClient.ServerIndex = reader.ReadSByte();
					}
				}
				catch (Exception)
				{
					DisplayText = "";
				}
			}
			GameClient.LoginScreen.OnRegisterResponse(true, 1, DisplayText, "");
			break;
		case 1:
			GameClient.LoginScreen.StartIdle();
			break;
		case 2:
			GameClient.LoginScreen.OnRegisterResponse(true, 1, "", "");
			break;
		case 3:
		{
			// Collects every input field's text by position and sends them as one string array,
			// with an empty field sent as an empty string.
			string[] array = new string[Arguments.InputFields.Length];
			for (int i = 0; i < array.Length; i++)
			{
				if (Arguments.InputFields[i].GetText().Length > 0)
				{
					array[i] = Arguments.InputFields[i].GetText();
				}
				else
				{
					array[i] = "";
				}
			}
			GameActionSender.GetInstance().SendStringArrayB(array);
			break;
		}
		case 4:
			// With a single server in the region there is nothing to list, so this returns before
			// both the rebuild and the base call.
			if (GameClient.ServerGroups[GameClient.ServerRegion].Length == 1)
			{
				return;
			}
			menuItems.DropAll();
			// Adds one button per server, spaced 76 units apart starting at ViewportWidth -
			// itemOffset; the third server (j = 2) sits 152 units right of the first. Each button
			// is built with 5 and its own position j.
			for (int j = 0; j < GameClient.ServerGroups[GameClient.ServerRegion].Length; j++)
			{
				Unit unit = new Unit(Strings.ServerPrefix + "\n" + GameClient.ServerGroups[GameClient.ServerRegion][j], 5, j, this);
				unit.Place(InputRouter.ViewportWidth - itemOffset + j * 76, InputRouter.ScaledHeight - 60, null, unit.Name);
				unit.LoadLines();
				menuItems.PushBack(unit);
			}
			break;
		case 5:
			// The chosen index becomes the server index. The rebuild methods later cut it back to
			// the group's last entry if it is too large.
			GameClient.ServerIndex = index;
			BuildMessageLayout();
			break;
		}
		base.OnItemChanged(actionId, index);
	}

	/// <summary>
	/// A forced or blob-backed version of case 0 in OnItemChanged that also writes a log entry.
	/// With no blob and force false, it returns before touching the selected slot.
	/// </summary>
	public void ShowFirstLoginDialog(bool force)
	{
		sbyte[] b;
		b = TrigLookup.ReadFileBytesC("MAIN_frist_login");
		if (b == null && !force)
		{
			return;
		}
		CharacterSelectScreen.SelectedSlot = -1;
		DisplayText = "";
		try
		{
			AssetReader reader = new AssetReader(new BytePayload(b));
			DisplayText = reader.ReadString();
			if (reader.RemainingLength() > 0)
			{
				GameClient.ServerIndex = reader.ReadSByte();
			}
		}
		catch (Exception)
		{
			DisplayText = "";
		}
		RuntimeUtils.LogEntry("4");
		GameClient.LoginScreen.OnRegisterResponse(true, 1, DisplayText, "");
	}

	/// <summary>
	/// Follows the same clamp-and-rebuild sequence as RebuildSelectionButtons, but the header
	/// layout needs status text longer than one character. Selection starts at 0, and the hover
	/// loop includes entry 0.
	/// </summary>
	private void RebuildItemButtons()
	{
		menuItems.FlushItems();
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
			HeaderLabel.Name = Strings.HeaderPrefix + " " + ClientSession.StatusText;
			HeaderLabel.Place(InputRouter.ViewportWidth - 19, InputRouter.ScaledHeight - -122, null, HeaderLabel.Name);
			HeaderLabel.LoadLines();
			menuItems.AddEndNode(HeaderLabel);
			PrimaryButton = new Unit(Strings.OkText, 1, 0, this);
			PrimaryButton.Place(InputRouter.ViewportWidth + 56, InputRouter.ScaledHeight - -62, null, PrimaryButton.Name);
			PrimaryButton.LoadLines();
			menuItems.QueueItem(PrimaryButton);
			ActionButton = new Unit(Strings.ChangeText, 0, 0, this);
			ActionButton.Place(InputRouter.ViewportWidth - 10, InputRouter.ScaledHeight - -92, null, ActionButton.Name);
			ActionButton.LoadLines();
			menuItems.StackItem(ActionButton);
			DetailLabel.Name = Strings.ServerPrefix + " namePlayer =" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			DetailLabel.Place(InputRouter.ViewportWidth + -33, InputRouter.ScaledHeight - 85, null, DetailLabel.Name);
			DetailLabel.LoadLines();
			menuItems.AddItemTail(DetailLabel);
		}
		else
		{
			PrimaryButton = new Unit(Strings.OkText, 1, 1, this);
			PrimaryButton.Spawn(InputRouter.ViewportWidth - 57, InputRouter.ScaledHeight - 54, null, PrimaryButton.Name);
			PrimaryButton.LoadLines();
			menuItems.AppendItem(PrimaryButton);
			ActionButton = new Unit(Strings.ChangeText, 0, 0, this);
			ActionButton.Spawn(InputRouter.ViewportWidth, InputRouter.ScaledHeight - -74, null, ActionButton.Name);
			ActionButton.LoadLines();
			menuItems.AddLast(ActionButton);
			DetailLabel.Name = Strings.ServerPrefix + "ITEM" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			DetailLabel.Place(InputRouter.ViewportWidth + -124, InputRouter.ScaledHeight - 50, null, DetailLabel.Name);
			DetailLabel.LoadLines();
			menuItems.AddEntry(DetailLabel);
		}
		selectedIndex = 0;
		// Here the touch-mode exit depends on IsRestricted rather than HasFullAccess.
		if (GameClient.IsTouchMode && !GameClient.IsRestricted())
		{
			return;
		}
		for (int i = 0; i < menuItems.CountFallback(); i++)
		{
			Unit unit = (Unit)menuItems.SelectAt(i);
			if (i == selectedIndex)
			{
				unit.IsHovered = true;
			}
			else
			{
				unit.IsHovered = false;
			}
		}
	}

	/// <summary>
	/// The fallback calls ShowFriendRequest without force, so when the friend-request blob is
	/// missing only ShowItemResult has any effect.
	/// </summary>
	public void ShowFriendOptions()
	{
		if (TrigLookup.ReadFileBytesC("") != null)
		{
			GameClient.LoginScreen.StartGuarding();
			GameClient.LoginScreen.OnRegisterResponse(false, 0, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
		}
		else
		{
			ShowFriendRequest(false);
			ShowItemResult();
		}
	}

	/// <summary>
	/// The found branch jumps and reports with true and 0. Otherwise the travel map is loaded with
	/// force, then the upgrade panel is built.
	/// </summary>
	public void ShowLevelDialog()
	{
		if (TrigLookup.ReadFileBytesC("Level: ") != null)
		{
			GameClient.LoginScreen.StartJumping();
			GameClient.LoginScreen.OnRegisterResponse(true, 0, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
		}
		else
		{
			LoadTravelMap(true);
			BuildUpgradePanel();
		}
	}

	/// <summary>
	/// Reads ServerIndex only when more than one byte follows the string, and reports with true and
	/// 0.
	/// </summary>
	public void ShowErrorTypeDialog(bool force)
	{
		sbyte[] b;
		b = TrigLookup.ReadFileBytesC("error_type=4");
		if (b == null && !force)
		{
			return;
		}
		CharacterSelectScreen.SelectedSlot = -1;
		DisplayText = "You have not chosen yet.";
		try
		{
			AssetReader reader = new AssetReader(new BytePayload(b));
			DisplayText = reader.ReadString();
			if (reader.RemainingLength() > 1)
			{
				GameClient.ServerIndex = reader.ReadSByte();
			}
		}
		catch (Exception)
		{
			DisplayText = "- AUTO NVL: ON";
		}
		RuntimeUtils.LogMessage("/interface/pvpobjdef.png");
		GameClient.LoginScreen.OnRegisterResponse(true, 0, DisplayText, "đầy");
	}

	/// <summary>
	/// The found branch calls StartMoving and reports with false and 0. The fallback calls
	/// ShowNotification without force before building the key-hint layout.
	/// </summary>
	public void ShowReflectionDialog()
	{
		if (TrigLookup.ReadFileBytesC("  - Reduce Enemy Reflection 7%") != null)
		{
			GameClient.LoginScreen.StartMoving();
			GameClient.LoginScreen.OnRegisterResponse(false, 0, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
		}
		else
		{
			ShowNotification(false);
			BuildKeyHintLayout();
		}
	}

	/// <summary>
	/// The found branch jumps and reports with false and 0. Otherwise the item dialog is forced and
	/// the current item view is rebuilt.
	/// </summary>
	public void ShowBlankChoices()
	{
		if (TrigLookup.ReadFileBytesC("    ") != null)
		{
			GameClient.LoginScreen.StartJumping();
			GameClient.LoginScreen.OnRegisterResponse(false, 0, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
		}
		else
		{
			ShowItemDialog(true);
			RebuildCurrentItemView();
		}
	}
}
