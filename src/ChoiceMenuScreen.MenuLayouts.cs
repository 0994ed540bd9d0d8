/*
 * Builds and drives a small menu screen. StartIdle resets shared client state when the screen
 * becomes idle. Three builder methods fill menuItems with labels and Unit buttons positioned from
 * the viewport size, and their layout depends on whether ClientSession.StatusText is longer than
 * one character. Several Show…Dialog methods read a byte file, decode a display string and an
 * optional server index, and pass the text to a LoginScreen callback. HandleInput moves
 * selectedIndex, refreshes hover flags and engages the selected item, so every builder must leave
 * selectedIndex pointing at a valid entry.
 */
using System;
using UnityEngine;

public partial class ChoiceMenuScreen : GameState
{

	/// <summary>
	/// Runs in this order: drop HUD elements, reset the primary menu state, clear the player, reset
	/// the session, reset selection and hover, reset MainMenuScreen, then the base idle and the
	/// music.
	/// </summary>
	public override void StartIdle()
	{
		if (GameScreen.hudElements != null)
		{
			GameScreen.hudElements.DropAll();
		}
		// Lazy creation means the Clear call below never runs on a null menu state.
		if (GameClient.PrimaryMenuState == null)
		{
			GameClient.PrimaryMenuState = new MenuState();
		}
		GameClient.PrimaryMenuState.Clear();
		GameScreen.Player = null;
		GameSession.GetSessionInstance().ResetAfterConnectFailure();
		selectedIndex = 0;
		// Hover flags change only outside touch mode or with full access; otherwise the flags from
		// before are left as they were.
		if (!GameClient.IsTouchMode || GameClient.HasFullAccess())
		{
			for (int i = 0; i < this.menuItems.CountNullSafe(); i++)
			{
				// Every entry is cast to Unit, so a non-Unit item in menuItems would throw
				// InvalidCastException here.
				Unit item = (Unit)this.menuItems.LookupAt(i);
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
		// The list reset is skipped when there is no current screen or when it is the login or
		// start screen; NoOpInit below runs in every case.
		if (GameClient.CurrentScreen != null && GameClient.CurrentScreen != GameClient.LoginScreen && GameClient.CurrentScreen != GameClient.StartScreen)
		{
			MainMenuScreen.ResetAllLists();
		}
		MainMenuScreen.NoOpInit();
		base.StartIdle();
		AudioManager.PlayMusicCheckedLoop(3, AudioManager.SfxVolume, true);
	}
	/// <summary>
	/// Clears menuItems and refills it. With status text it adds four entries (HeaderLabel,
	/// PrimaryButton, ActionButton, DetailLabel); without it, only the last three. So index 0 is
	/// the header in the first case and the play button in the second.
	/// </summary>
	private void RebuildMainMenu()
	{
		this.menuItems.ClearContents();
		// These bounds are checked first because the DetailLabel text indexes ServerGroups with
		// both values. Example: with 3 groups and region 5, region becomes 0; if that group has 4
		// servers and the index is 7, the index becomes 3.
		if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1)
		{
			// A region that is too large goes back to the first group, while a server index that
			// is too large is clamped to the last entry.
			GameClient.ServerRegion = 0;
		}
		if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1)
		{
			GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
		}
		// Status text of zero or one character counts as absent, so no header is shown.
		if (ClientSession.StatusText.Length > 1)
		{
			this.HeaderLabel.Name = Strings.StatusPrefix + string.Empty + ClientSession.StatusText;
			// Subtracting a negative offset adds it: ViewportWidth - -28 equals ViewportWidth +
			// 28.
			this.HeaderLabel.Place(InputRouter.ViewportWidth - -28, InputRouter.ScaledHeight - -114, default(TileSheet), HeaderLabel.Name);
			this.HeaderLabel.LoadLines();
			this.menuItems.AddItemTail(HeaderLabel);
			// The buttons are new Unit objects on each rebuild, while HeaderLabel and DetailLabel
			// are reused and only have their Name and position replaced.
			this.PrimaryButton = new Unit(Strings.PlayText, 0, 1, this);
			this.PrimaryButton.Place(InputRouter.ViewportWidth + -82, InputRouter.ScaledHeight - 117, default(TileSheet), this.PrimaryButton.Name);
			this.PrimaryButton.LoadLines();
			this.menuItems.AddLast(PrimaryButton);
			this.ActionButton = new Unit(Strings.ChangeText, 1, 0, this);
			this.ActionButton.Place(InputRouter.ViewportWidth - -79, InputRouter.ScaledHeight - -35, default(TileSheet), this.ActionButton.Name);
			this.ActionButton.LoadLines();
			this.menuItems.AppendNode(ActionButton);
			this.DetailLabel.Name = Strings.ServerPrefix + string.Empty + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			this.DetailLabel.Place(InputRouter.ViewportWidth + -80, InputRouter.ScaledHeight - -8, default(TileSheet), DetailLabel.Name);
			this.DetailLabel.LoadLines();
			this.menuItems.AddTrailing(DetailLabel);
		}
		else
		{
			this.PrimaryButton = new Unit(Strings.PlayText, 5, 0, this);
			this.PrimaryButton.Place(InputRouter.ViewportWidth - -126, InputRouter.ScaledHeight - 15, null, PrimaryButton.Name);
			this.PrimaryButton.LoadLines();
			this.menuItems.PushItem(PrimaryButton);
			this.ActionButton = new Unit(Strings.ChangeText, 1, 1, this);
			this.ActionButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - 29, null, ActionButton.Name);
			this.ActionButton.LoadLines();
			this.menuItems.EnlistItem(ActionButton);
			this.DetailLabel.Name = Strings.ServerPrefix + "SUB_dataeffauto" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			this.DetailLabel.Spawn(InputRouter.ViewportWidth + 8, InputRouter.ScaledHeight - 124, null, DetailLabel.Name);
			this.DetailLabel.LoadLines();
			this.menuItems.AppendValue(DetailLabel);
		}
		// The selection always restarts at the first entry after a rebuild.
		this.selectedIndex = 0;
		if (GameClient.IsTouchMode && !GameClient.HasFullAccess())
		{
			return;
		}
		for (int i = 0; i < this.menuItems.CountSafe(); i++)
		{
			Unit item = (Unit)this.menuItems.GetItemAt(i);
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
	/// Delegates entirely to MainMenuScreen, animating with its DefaultScroll value and then
	/// updating particles.
	/// </summary>
	public override void Initialize()
	{
		MainMenuScreen.AnimateAmountSlow(MainMenuScreen.DefaultScroll);
		MainMenuScreen.UpdateParticles();
	}
	/// <summary>
	/// Loads a byte file and returns when it is missing unless force is set. It decodes a string
	/// and an optional sbyte server index into DisplayText and GameClient.ServerIndex, then passes
	/// the text to LoginScreen.OnRegisterResponse.
	/// </summary>
	public void ShowEventDialog(bool force)
	{
		sbyte[] array = TrigLookup.ReadFileBytesC("");
		if (array == null && !force)
		{
			return;
		}
		CharacterSelectScreen.SelectedSlot = -1;
		// A default is set before decoding, so DisplayText is never left over from an earlier
		// dialog.
		DisplayText = "  us = ";
		try
		{
			AssetReader reader = new AssetReader(new BytePayload(array));
			DisplayText = reader.ReadString();
			// The index is read only when more than one byte remains; with exactly one byte left,
			// ServerIndex stays unchanged here.
			if (reader.RemainingLength() > 1)
			{
				GameClient.ServerIndex = reader.ReadSByte();
			}
		}
		catch (System.Exception)
		{
			// Any failure, even one after ReadString has succeeded, replaces the decoded text with
			// this fallback. ServerIndex is assigned only when ReadSByte returns.
			DisplayText = "Put all mosaic stones into chest";
		}
		RuntimeUtils.LogEntry("Mời vào Băng");
		GameClient.LoginScreen.OnRegisterResponse(true, 1, DisplayText, "Sự kiện");
	}
	/// <summary>
	/// When the file exists, control goes to the login screen, reusing the texts of its
	/// LeftMenuButton and Bounds; otherwise this screen shows its own dialog and then builds the
	/// settings panel.
	/// </summary>
	public void OpenTerrainMenu()
	{
		if (TrigLookup.ReadFileBytesC("Địa hình") != null)
		{
			GameClient.LoginScreen.StartMoving();
			GameClient.LoginScreen.OnRegisterResponse(false, 0, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
		}
		else
		{
			ShowRelationship(false);
			BuildSettingsPanel();
		}
	}
	/// <summary>
	/// Same structure and server clamping as RebuildMainMenu, with different positions and texts.
	/// The touch check uses IsRestricted instead of HasFullAccess.
	/// </summary>
	private void BuildGiftMenu()
	{
		this.menuItems.ClearContents();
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
			this.HeaderLabel.Name = Strings.StatusPrefix + "\nMod Skill: " + ClientSession.StatusText;
			this.HeaderLabel.Place(InputRouter.ViewportWidth - 61, InputRouter.ScaledHeight - 117, null, this.HeaderLabel.Name);
			this.HeaderLabel.LoadLines();
			this.menuItems.AddLast(HeaderLabel);
			this.PrimaryButton = new Unit(Strings.PlayText, 1, 0, this);
			this.PrimaryButton.Place(InputRouter.ViewportWidth + -16, InputRouter.ScaledHeight - 10, default(TileSheet), PrimaryButton.Name);
			this.PrimaryButton.LoadLines();
			this.menuItems.AppendItem(PrimaryButton);
			this.ActionButton = new Unit(Strings.ChangeText, 0, 0, this);
			this.ActionButton.Place(InputRouter.ViewportWidth - 74, InputRouter.ScaledHeight - 93, null, ActionButton.Name);
			this.ActionButton.LoadLines();
			this.menuItems.AppendNode(ActionButton);
			this.DetailLabel.Name = Strings.ServerPrefix + "Gift" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			this.DetailLabel.Place(InputRouter.ViewportWidth + 17, InputRouter.ScaledHeight - -8, default(TileSheet), DetailLabel.Name);
			this.DetailLabel.LoadLines();
			this.menuItems.AppendItem(DetailLabel);
		}
		else
		{
			this.PrimaryButton = new Unit(Strings.PlayText, 1, 0, this);
			this.PrimaryButton.Place(InputRouter.ViewportWidth - 103, InputRouter.ScaledHeight - -16, null, PrimaryButton.Name);
			this.PrimaryButton.LoadLines();
			this.menuItems.PutItem(PrimaryButton);
			this.ActionButton = new Unit(Strings.ChangeText, 0, 0, this);
			this.ActionButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - 113, default(TileSheet), this.ActionButton.Name);
			this.ActionButton.LoadLines();
			this.menuItems.AddEntry(ActionButton);
			this.DetailLabel.Name = Strings.ServerPrefix + "100$ - 1M Extol + 5k Ruby" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			this.DetailLabel.Place(InputRouter.ViewportWidth + 28, InputRouter.ScaledHeight - -96, default(TileSheet), DetailLabel.Name);
			this.DetailLabel.LoadLines();
			this.menuItems.SuffixItem(DetailLabel);
		}
		this.selectedIndex = 0;
		// The hover refresh is skipped in touch mode unless IsRestricted returns true.
		if (GameClient.IsTouchMode && !GameClient.IsRestricted())
		{
			return;
		}
		for (int i = 0; i < this.menuItems.CountOrDefault(); i++)
		{
			Unit item = (Unit)this.menuItems.ObtainAt(i);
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
	/// Same decoding pattern as ShowEventDialog, but here a single remaining byte is enough to read
	/// a server index.
	/// </summary>
	public void ShowResolutionDialog(bool force)
	{
		sbyte[] array = TrigLookup.ReadFileBytesC("");
		if (array == null && !force)
		{
			return;
		}
		CharacterSelectScreen.SelectedSlot = -1;
		DisplayText = " ";
		try
		{
			AssetReader reader = new AssetReader(new BytePayload(array));
			DisplayText = reader.ReadString();
			if (reader.RemainingLength() > 0)
			{
				GameClient.ServerIndex = reader.ReadSByte();
			}
		}
		catch (System.Exception)
		{
			DisplayText = "Chào mừng bạn tham gia vào đấu trường PvP.";
		}
		RuntimeUtils.LogMessage("Do you want to sell ");
		GameClient.LoginScreen.OnRegisterResponse(false, 1, DisplayText, "Select Resolution:");
	}
	/// <summary>
	/// Same decoding flow as the other dialogs, but the result goes to OnLoginResponse rather than
	/// OnRegisterResponse.
	/// </summary>
	public void ShowAddFriendDialog(bool force)
	{
		sbyte[] array = TrigLookup.ReadFileBytesC("");
		if (array == null && !force)
		{
			return;
		}
		CharacterSelectScreen.SelectedSlot = -1;
		DisplayText = "Add friend";
		try
		{
			AssetReader reader = new AssetReader(new BytePayload(array));
			DisplayText = reader.ReadString();
			if (reader.RemainingLength() > 1)
			{
				GameClient.ServerIndex = reader.ReadSByte();
			}
		}
		catch (System.Exception)
		{
			DisplayText = "select ";
		}
		RuntimeUtils.LogMessage("");
		GameClient.LoginScreen.OnLoginResponse(true, 0, DisplayText, " ");
	}
	/// <summary>
	/// Builds the same four- or three-entry layout, using ClearNodes to empty the list first.
	/// </summary>
	private void BuildCharacterListMenu()
	{
		this.menuItems.ClearNodes();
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
			this.HeaderLabel.Name = Strings.StatusPrefix + " Danh sách nhân vật" + ClientSession.StatusText;
			this.HeaderLabel.Spawn(InputRouter.ViewportWidth - -95, InputRouter.ScaledHeight - 112, null, HeaderLabel.Name);
			this.HeaderLabel.LoadLines();
			this.menuItems.EnqueueItem(HeaderLabel);
			this.PrimaryButton = new Unit(Strings.PlayText, 6, 1, this);
			this.PrimaryButton.Place(InputRouter.ViewportWidth + 9, InputRouter.ScaledHeight - -56, null, PrimaryButton.Name);
			this.PrimaryButton.LoadLines();
			this.menuItems.PushItem(PrimaryButton);
			this.ActionButton = new Unit(Strings.ChangeText, 0, 1, this);
			this.ActionButton.Place(InputRouter.ViewportWidth - 90, InputRouter.ScaledHeight - -70, null, ActionButton.Name);
			this.ActionButton.LoadLines();
			this.menuItems.SuffixItem(ActionButton);
			this.DetailLabel.Name = Strings.ServerPrefix + string.Empty + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			this.DetailLabel.Spawn(InputRouter.ViewportWidth + 85, InputRouter.ScaledHeight - 47, null, DetailLabel.Name);
			this.DetailLabel.LoadLines();
			this.menuItems.StackItem(DetailLabel);
		}
		else
		{
			this.PrimaryButton = new Unit(Strings.PlayText, 4, 1, this);
			this.PrimaryButton.Place(InputRouter.ViewportWidth - -89, InputRouter.ScaledHeight - -117, default(TileSheet), this.PrimaryButton.Name);
			this.PrimaryButton.LoadLines();
			this.menuItems.StackItem(PrimaryButton);
			this.ActionButton = new Unit(Strings.ChangeText, 0, 0, this);
			this.ActionButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - -94, null, ActionButton.Name);
			this.ActionButton.LoadLines();
			this.menuItems.PushBack(ActionButton);
			this.DetailLabel.Name = Strings.ServerPrefix + "Daily maintenance is from 5:00 AM to 6:00 AM (UTC+7). Please come back later." + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			this.DetailLabel.Spawn(InputRouter.ViewportWidth + -61, InputRouter.ScaledHeight - 86, null, DetailLabel.Name);
			this.DetailLabel.LoadLines();
			this.menuItems.AddEntry(DetailLabel);
		}
		// Starts on the second entry: the play button when a header is present, the action button
		// when it is not.
		this.selectedIndex = 1;
		if (GameClient.IsTouchMode && !GameClient.IsRestricted())
		{
			return;
		}
		for (int i = 0; i < this.menuItems.CountItems(); i++)
		{
			Unit item = (Unit)this.menuItems.LookupAt(i);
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
	/// Same branching as OpenTerrainMenu, but the login screen is put into idle and fed through
	/// ApplyLogin; otherwise this screen shows the navigator dialog and then the game start layout.
	/// </summary>
	public void OpenPromoteMenu()
	{
		if (TrigLookup.ReadFileBytesC("Promote") != null)
		{
			GameClient.LoginScreen.StartIdle();
			GameClient.LoginScreen.ApplyLogin(false, 1, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
		}
		else
		{
			ShowNavigatorDialog(false);
			BuildGameStartLayout();
		}
	}
	/// <summary>
	/// Same decode-and-fallback flow, reporting the text through HandleConnectionResult.
	/// </summary>
	public void ShowDamageDialog(bool force)
	{
		sbyte[] array = TrigLookup.ReadFileBytesC("Điểm maxlevel: ");
		if (array == null && !force)
		{
			return;
		}
		CharacterSelectScreen.SelectedSlot = -1;
		DisplayText = "Damage";
		try
		{
			AssetReader reader = new AssetReader(new BytePayload(array));
			DisplayText = reader.ReadString();
			if (reader.RemainingLength() > 0)
			{
				GameClient.ServerIndex = reader.ReadSByte();
			}
		}
		catch (System.Exception)
		{
			DisplayText = "TOO LONG TO SAVE RMS ";
		}
		RuntimeUtils.LogMessage("/interface/money.png");
		GameClient.LoginScreen.HandleConnectionResult(false, 1, DisplayText, " (sub)");
	}
	/// <summary>
	/// Same decode-and-fallback flow; the text goes to OnRegisterResponse with the first flag true
	/// and 0.
	/// </summary>
	public void ShowLoadDialog(bool force)
	{
		sbyte[] array = TrigLookup.ReadFileBytesC("Select");
		if (array == null && !force)
		{
			return;
		}
		CharacterSelectScreen.SelectedSlot = -1;
		DisplayText = "1.2.9";
		try
		{
			AssetReader reader = new AssetReader(new BytePayload(array));
			DisplayText = reader.ReadString();
			if (reader.RemainingLength() > 0)
			{
				GameClient.ServerIndex = reader.ReadSByte();
			}
		}
		catch (System.Exception)
		{
			DisplayText = "/bg/b170.png";
		}
		RuntimeUtils.LogWarning("Tải");
		GameClient.LoginScreen.OnRegisterResponse(true, 0, DisplayText, "");
	}
	/// <summary>
	/// Reads the count once. It handles up and down navigation only when items exist and touch mode
	/// is not restricted, then handles activation, then the base input and HandleMenuInput2.
	/// </summary>
	public override void HandleInput()
	{
		int count = this.menuItems.CountNullSafe();
		if (!GameClient.IsTouchMode || GameClient.HasFullAccess())
		{
			if (count > 0)
			{
				int previousIndex = this.selectedIndex;
				// The decrement branch is tested first, so if both direction keys are down in one
				// frame, only the decrement applies.
				if (GameClient.CheckDirectionKey(0))
				{
					this.selectedIndex--;
					GameClient.ClearKeyGroupAlt(0);
				}
				else if (GameClient.CheckDirectionKey(2))
				{
					this.selectedIndex++;
					GameClient.ResetKeyGroup(6);
					GameClient.ClearKeyGroupAlt(2);
				}
				// The upper bound is the last valid index; with four entries that is 3.
				this.selectedIndex = FrameRenderer.ClampOrWrap2(this.selectedIndex, count - 1, false);
				// Hover flags are rewritten only when the index actually changed, which avoids a
				// loop over the list on idle frames.
				if (previousIndex != this.selectedIndex)
				{
					if (!GameClient.IsTouchMode || GameClient.HasFullAccess())
					{
						for (int j = 0; j < count; j++)
						{
							Unit item = (Unit)this.menuItems.LookupAt(j);
							if (j == this.selectedIndex)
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
			}
		}
		// Activation runs even in restricted touch mode. It compares against a fresh count, so an
		// index of 3 left over after a rebuild shrank the list to three entries engages nothing.
		if (GameClient.KeyDownBuffer[5])
		{
			GameClient.ResetKeyGroup(5);
			if (this.menuItems != null && this.selectedIndex < this.menuItems.CountNullSafe())
			{
				((Unit)this.menuItems.LookupAt(this.selectedIndex)).Engage();
			}
		}
		base.HandleInput();
		HandleMenuInput2();
	}
	/// <summary>
	/// Same decode-and-fallback flow, passing the text to OnRegisterResponse with true and 1.
	/// </summary>
	public void ShowInfoDialog(bool force)
	{
		sbyte[] array = TrigLookup.ReadFileBytesC("Thông tin");
		if (array == null && !force)
		{
			return;
		}
		CharacterSelectScreen.SelectedSlot = -1;
		DisplayText = "/bg/b03.png";
		try
		{
			AssetReader reader = new AssetReader(new BytePayload(array));
			DisplayText = reader.ReadString();
			if (reader.RemainingLength() > 0)
			{
				GameClient.ServerIndex = reader.ReadSByte();
			}
		}
		catch (System.Exception)
		{
			DisplayText = "+";
		}
		RuntimeUtils.LogError("Gold");
		GameClient.LoginScreen.OnRegisterResponse(true, 1, DisplayText, "");
	}

}
