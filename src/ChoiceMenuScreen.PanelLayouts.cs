/*
 * Builds the panel layouts for this choice screen. It also parses two stored byte entries and
 * passes the result to the login screen. Each Build*Panel method clears menuItems and clamps
 * GameClient.ServerRegion and ServerIndex into ServerGroups. It then adds a header, two buttons
 * and a detail label when ClientSession.StatusText is long enough, or just the buttons and label
 * otherwise, and finally sets the hover state from selectedIndex. ShowPersonalPoints and
 * ShowReturnToVillage share the static DisplayText and can change ServerIndex. Later panel builds
 * clamp that value again before using it.
 */
using UnityEngine;

public partial class ChoiceMenuScreen : GameState {

	/// <summary>
	/// Shows the header only when StatusText has at least one character, so an empty status gives a
	/// three-item panel and any other status gives four.
	/// </summary>
	private void BuildCriticalPanel() {
		menuItems.EmptyList();
		// The region must be clamped before the index, because the index check reads
		// ServerGroups[ServerRegion] and would index out of range with a stale region. Example:
		// with 3 groups and ServerRegion 5, the region resets to 0. If group 0 holds 4 servers and
		// ServerIndex is 9, the index becomes 3 rather than 0, so it stays on the nearest valid
		// server.
		if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1) GameClient.ServerRegion = 0;
		if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1) GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;

		if (ClientSession.StatusText.Length > 0) {
			// The header name is the background path, a literal and the whole status text joined
			// together, so a changed status needs a rebuild to show.
			HeaderLabel.Name = Strings.BackgroundPath + "/bg/b72.png" + ClientSession.StatusText;
			HeaderLabel.Place(InputRouter.ViewportWidth - 77, InputRouter.ScaledHeight - -80, null, HeaderLabel.Name);
			HeaderLabel.Refresh();
			menuItems.EnqueueItem(HeaderLabel);

			PrimaryButton = new Unit(Strings.ConfirmLabel, 5, 0, this);
			PrimaryButton.Place(InputRouter.ViewportWidth + -11, InputRouter.ScaledHeight - -14, null, PrimaryButton.Name);
			PrimaryButton.LoadLines();
			menuItems.IncludeItem(PrimaryButton);

			ActionButton = new Unit(Strings.CancelLabel, 1, 1, this);
			ActionButton.Spawn(InputRouter.ViewportWidth - -101, InputRouter.ScaledHeight - -81, null, ActionButton.Name);
			ActionButton.LoadLines();
			menuItems.IncludeItem(ActionButton);

			// The detail label ends with the server entry picked by the just-clamped region and
			// index, so the lookup cannot go past the end of either array.
			DetailLabel.Name = Strings.ServerLabel + "Critical" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			DetailLabel.Place(InputRouter.ViewportWidth + 75, InputRouter.ScaledHeight - -35, null, DetailLabel.Name);
			DetailLabel.Refresh();
			menuItems.AddTrailing(DetailLabel);
		} else {
			PrimaryButton = new Unit(Strings.ConfirmLabel, 7, 0, this);
			PrimaryButton.Spawn(InputRouter.ViewportWidth - 118, InputRouter.ScaledHeight - -103, null, PrimaryButton.Name);
			PrimaryButton.LoadLines();
			menuItems.AppendValue(PrimaryButton);

			ActionButton = new Unit(Strings.CancelLabel, 0, 1, this);
			ActionButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - 116, null, ActionButton.Name);
			ActionButton.LoadLines();
			menuItems.AddEndNode(ActionButton);

			DetailLabel.Name = Strings.ServerLabel + "Đục lỗ vật phẩm" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			DetailLabel.Place(InputRouter.ViewportWidth + 108, InputRouter.ScaledHeight - -25, null, DetailLabel.Name);
			DetailLabel.Refresh();
			menuItems.AttachItem(DetailLabel);
		}
		// This panel starts both the selection and the hover loop at 1, so the loop never touches
		// the entry at position 0 and keeps its current IsHovered value. With four items, entries
		// 1 to 3 are updated and only entry 1 ends up hovered.
		selectedIndex = 1;
		// In touch mode without full access, the method returns before the loop, so no entry's
		// IsHovered is set at all.
		if (GameClient.IsTouchMode && !GameClient.HasFullAccess()) return;
		for (int i = 1; i < menuItems.CountNodes(); i++) {
			Unit cur = (Unit)menuItems.RetrieveAt(i);
			if (i == selectedIndex) cur.IsHovered = true; else cur.IsHovered = false;
		}
	}

	/// <summary>
	/// Unlike the critical and upgrade panels, this panel needs StatusText longer than one
	/// character before it adds the header. A one-character status shows a header there but only
	/// three items here.
	/// </summary>
	private void BuildDefensePanel() {
		menuItems.ClearNodes();
		if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1) GameClient.ServerRegion = 0;
		if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1) GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;

		if (ClientSession.StatusText.Length > 1) {
			HeaderLabel.Name = Strings.BackgroundPath + "/bg/b171.png" + ClientSession.StatusText;
			HeaderLabel.Spawn(InputRouter.ViewportWidth - 71, InputRouter.ScaledHeight - -93, null, HeaderLabel.Name);
			HeaderLabel.LoadLines();
			menuItems.AddEntry(HeaderLabel);

			PrimaryButton = new Unit(Strings.ConfirmLabel, 5, 1, this);
			PrimaryButton.Place(InputRouter.ViewportWidth + -120, InputRouter.ScaledHeight - 44, null, PrimaryButton.Name);
			PrimaryButton.Refresh();
			menuItems.StackItem(PrimaryButton);

			ActionButton = new Unit(Strings.CancelLabel, 0, 1, this);
			ActionButton.Place(InputRouter.ViewportWidth - -60, InputRouter.ScaledHeight - -97, null, ActionButton.Name);
			ActionButton.LoadLines();
			menuItems.QueueItem(ActionButton);

			DetailLabel.Name = Strings.ServerLabel + "Menu" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			DetailLabel.Place(InputRouter.ViewportWidth + 4, InputRouter.ScaledHeight - -42, null, DetailLabel.Name);
			DetailLabel.LoadLines();
			menuItems.AttachItem(DetailLabel);
		} else {
			PrimaryButton = new Unit(Strings.ConfirmLabel, 6, 1, this);
			PrimaryButton.Place(InputRouter.ViewportWidth - -41, InputRouter.ScaledHeight - -88, null, PrimaryButton.Name);
			PrimaryButton.Refresh();
			menuItems.AddEndNode(PrimaryButton);

			ActionButton = new Unit(Strings.CancelLabel, 0, 0, this);
			ActionButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - -25, null, ActionButton.Name);
			ActionButton.LoadLines();
			menuItems.IncludeItem(ActionButton);

			DetailLabel.Name = Strings.ServerLabel + "Phòng thủ" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			DetailLabel.Place(InputRouter.ViewportWidth + 35, InputRouter.ScaledHeight - -80, null, DetailLabel.Name);
			DetailLabel.LoadLines();
			menuItems.AddItemTail(DetailLabel);
		}
		// Selection starts at 0 here, so the loop below hovers the first entry added and clears
		// hover on the rest.
		selectedIndex = 0;
		// This panel uses IsRestricted for the touch-screen check instead of HasFullAccess.
		if (GameClient.IsTouchMode && !GameClient.IsRestricted()) return;
		// The count is read again on each pass, and every entry up to it is cast to Unit, so each
		// item added above must be a Unit.
		for (int i = 0; i < menuItems.CountOrOne(); i++) {
			Unit cur = (Unit)menuItems.FetchAt(i);
			if (i == selectedIndex) cur.IsHovered = true; else cur.IsHovered = false;
		}
	}

	/// <summary>
	/// Same steps as the critical panel, with a status threshold of more than zero characters and
	/// the selection at 0 instead of 1.
	/// </summary>
	private void BuildUpgradePanel() {
		menuItems.EmptyList();
		if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1) GameClient.ServerRegion = 0;
		if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1) GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;

		if (ClientSession.StatusText.Length > 0) {
			HeaderLabel.Name = Strings.BackgroundPath + "New Quest" + ClientSession.StatusText;
			HeaderLabel.Place(InputRouter.ViewportWidth - -97, InputRouter.ScaledHeight - 69, null, HeaderLabel.Name);
			HeaderLabel.Refresh();
			menuItems.SuffixItem(HeaderLabel);

			PrimaryButton = new Unit(Strings.ConfirmLabel, 6, 1, this);
			PrimaryButton.Place(InputRouter.ViewportWidth + -72, InputRouter.ScaledHeight - 31, null, PrimaryButton.Name);
			PrimaryButton.Refresh();
			menuItems.AddItemTail(PrimaryButton);

			ActionButton = new Unit(Strings.CancelLabel, 0, 1, this);
			ActionButton.Place(InputRouter.ViewportWidth - 111, InputRouter.ScaledHeight - 62, null, ActionButton.Name);
			ActionButton.LoadLines();
			menuItems.StackItem(ActionButton);

			DetailLabel.Name = Strings.ServerLabel + "Nâng Cấp Thời Trang" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			DetailLabel.Place(InputRouter.ViewportWidth + 37, InputRouter.ScaledHeight - -126, null, DetailLabel.Name);
			DetailLabel.LoadLines();
			menuItems.AddEntry(DetailLabel);
		} else {
			PrimaryButton = new Unit(Strings.ConfirmLabel, 5, 0, this);
			PrimaryButton.Place(InputRouter.ViewportWidth - 121, InputRouter.ScaledHeight - -119, null, PrimaryButton.Name);
			PrimaryButton.Refresh();
			menuItems.StackItem(PrimaryButton);

			ActionButton = new Unit(Strings.CancelLabel, 1, 0, this);
			ActionButton.Spawn(InputRouter.ViewportWidth, InputRouter.ScaledHeight - 77, null, ActionButton.Name);
			ActionButton.LoadLines();
			menuItems.AppendItem(ActionButton);

			DetailLabel.Name = Strings.ServerLabel + "  - Reduce Enemy Reflection 7%" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			DetailLabel.Spawn(InputRouter.ViewportWidth + 60, InputRouter.ScaledHeight - 64, null, DetailLabel.Name);
			DetailLabel.Refresh();
			menuItems.AddEndNode(DetailLabel);
		}
		selectedIndex = 0;
		if (GameClient.IsTouchMode && !GameClient.HasFullAccess()) return;
		for (int i = 0; i < menuItems.CountItems(); i++) {
			Unit cur = (Unit)menuItems.GetEntryAt(i);
			if (i == selectedIndex) cur.IsHovered = true; else cur.IsHovered = false;
		}
	}

	/// <summary>
	/// Static, so the last text parsed or chosen as a fallback by ShowPersonalPoints or
	/// ShowReturnToVillage stays visible to every instance until the next call overwrites it.
	/// </summary>
	public static string DisplayText = "";

	/// <summary>
	/// Reads a stored byte entry, takes a string and an optional server index from it, then hands
	/// the string to the login screen. The force flag lets the method go on even when no bytes are
	/// returned.
	/// </summary>
	public void ShowPersonalPoints(
		bool force
	) {
		sbyte[] data = TrigLookup.ReadFileBytesC(" select2 ");
		// The non-short-circuit | evaluates both sides, and the method returns only when the data
		// is null and force is false. In every other case the slot selection is reset below.
		if (!(data != null | force)) return;
		CharacterSelectScreen.SelectedSlot = -1;
		// This default is only kept if the reader line below throws before ReadString returns,
		// since the try block overwrites it and the catch replaces it.
		DisplayText = "Personal";
		try {
			AssetReader reader = new AssetReader(new BytePayload(data));
			DisplayText = reader.ReadString();
			// The server index is read only when more than one byte remains after the string. With
			// exactly one byte left, ServerIndex keeps its old value. Any value read here is
			// clamped only by the next panel build.
			if (reader.RemainingLength() > 1) GameClient.ServerIndex = reader.ReadSByte();
		} catch (System.Exception) {
			// Any exception from building the reader or from either read lands here. That includes
			// a forced call with null data if the payload or reader rejects it, and the fallback
			// text replaces whatever was parsed.
			DisplayText = "/interface/bordernoti3.png";
		}
		RuntimeUtils.LogError("");
		// This call passes true as the first argument, while RefreshAssetView passes false when it
		// forwards the login fields.
		GameClient.LoginScreen.OnRegisterResponse(true, 1, DisplayText, "Personal MD point: ");
	}

	/// <summary>
	/// Status threshold is more than one character, like the defense and settings panels. All four
	/// items go through the same hover loop starting at 0.
	/// </summary>
	private void BuildLeavePanel() {
		menuItems.ClearAllEntries();
		if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1) GameClient.ServerRegion = 0;
		if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1) GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;

		if (ClientSession.StatusText.Length > 1) {
			HeaderLabel.Name = Strings.BackgroundPath + "Leave" + ClientSession.StatusText;
			HeaderLabel.Place(InputRouter.ViewportWidth - 44, InputRouter.ScaledHeight - 69, null, HeaderLabel.Name);
			HeaderLabel.LoadLines();
			menuItems.AddLast(HeaderLabel);

			PrimaryButton = new Unit(Strings.ConfirmLabel, 2, 1, this);
			PrimaryButton.Place(InputRouter.ViewportWidth + 94, InputRouter.ScaledHeight - -26, null, PrimaryButton.Name);
			PrimaryButton.Refresh();
			menuItems.StackItem(PrimaryButton);

			ActionButton = new Unit(Strings.CancelLabel, 1, 0, this);
			ActionButton.Place(InputRouter.ViewportWidth - 43, InputRouter.ScaledHeight - -115, null, ActionButton.Name);
			ActionButton.Refresh();
			menuItems.StackItem(ActionButton);

			DetailLabel.Name = Strings.ServerLabel + "Giảm công" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			DetailLabel.Place(InputRouter.ViewportWidth + -37, InputRouter.ScaledHeight - 41, null, DetailLabel.Name);
			DetailLabel.Refresh();
			menuItems.IncludeItem(DetailLabel);
		} else {
			PrimaryButton = new Unit(Strings.ConfirmLabel, 4, 0, this);
			PrimaryButton.Spawn(InputRouter.ViewportWidth - -63, InputRouter.ScaledHeight - -19, null, PrimaryButton.Name);
			PrimaryButton.LoadLines();
			menuItems.AddLast(PrimaryButton);

			ActionButton = new Unit(Strings.CancelLabel, 1, 0, this);
			ActionButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - 9, null, ActionButton.Name);
			ActionButton.Refresh();
			menuItems.EnlistItem(ActionButton);

			// The empty literal makes the label just ServerLabel followed directly by the selected
			// server entry.
			DetailLabel.Name = Strings.ServerLabel + "" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			DetailLabel.Spawn(InputRouter.ViewportWidth + -25, InputRouter.ScaledHeight - 74, null, DetailLabel.Name);
			DetailLabel.LoadLines();
			menuItems.AppendValue(DetailLabel);
		}
		selectedIndex = 0;
		// This panel uses HasFullAccess for the touch-screen check.
		if (GameClient.IsTouchMode && !GameClient.HasFullAccess()) return;
		for (int i = 0; i < menuItems.CountEntries(); i++) {
			Unit cur = (Unit)menuItems.FetchAt(i);
			if (i == selectedIndex) cur.IsHovered = true; else cur.IsHovered = false;
		}
	}

	/// <summary>
	/// Non-null bytes from ReadFileBytesC send the login straight away with the current user and
	/// password fields. Otherwise the resolution dialog and the selection buttons are rebuilt.
	/// </summary>
	public void RefreshAssetView() {
		// The returned bytes are only checked for null and then dropped, so the entry's content
		// has no effect on which branch runs.
		if (TrigLookup.ReadFileBytesC(".png") != null) {
			// StartMoving is called before OnRegisterResponse.
			GameClient.LoginScreen.StartMoving();
			GameClient.LoginScreen.OnRegisterResponse(false, 1, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
		} else {
			ShowResolutionDialog(false);
			RebuildSelectionButtons();
		}
	}

	/// <summary>
	/// Same clamp, branch and hover steps as the leave panel, with its own positions and labels.
	/// </summary>
	private void BuildSettingsPanel() {
		menuItems.ClearAllEntries();
		if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1) GameClient.ServerRegion = 0;
		if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1) GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;

		if (ClientSession.StatusText.Length > 1) {
			HeaderLabel.Name = Strings.BackgroundPath + "/interface/1.png" + ClientSession.StatusText;
			HeaderLabel.Spawn(InputRouter.ViewportWidth - 56, InputRouter.ScaledHeight - 85, null, HeaderLabel.Name);
			HeaderLabel.Refresh();
			menuItems.AppendValue(HeaderLabel);

			PrimaryButton = new Unit(Strings.ConfirmLabel, 8, 0, this);
			PrimaryButton.Spawn(InputRouter.ViewportWidth + 88, InputRouter.ScaledHeight - 37, null, PrimaryButton.Name);
			PrimaryButton.LoadLines();
			menuItems.StackItem(PrimaryButton);

			ActionButton = new Unit(Strings.CancelLabel, 1, 0, this);
			ActionButton.Spawn(InputRouter.ViewportWidth - -19, InputRouter.ScaledHeight - 108, null, ActionButton.Name);
			ActionButton.LoadLines();
			menuItems.AppendNode(ActionButton);

			DetailLabel.Name = Strings.ServerLabel + "Cài Đặt" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			DetailLabel.Spawn(InputRouter.ViewportWidth + -89, InputRouter.ScaledHeight - -48, null, DetailLabel.Name);
			DetailLabel.Refresh();
			menuItems.AddLast(DetailLabel);
		} else {
			PrimaryButton = new Unit(Strings.ConfirmLabel, 5, 1, this);
			PrimaryButton.Spawn(InputRouter.ViewportWidth - -110, InputRouter.ScaledHeight - -18, null, PrimaryButton.Name);
			PrimaryButton.LoadLines();
			menuItems.QueueItem(PrimaryButton);

			ActionButton = new Unit(Strings.CancelLabel, 1, 0, this);
			ActionButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - -59, null, ActionButton.Name);
			ActionButton.Refresh();
			menuItems.PushItem(ActionButton);

			DetailLabel.Name = Strings.ServerLabel + ".png" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
			DetailLabel.Place(InputRouter.ViewportWidth + -76, InputRouter.ScaledHeight - 9, null, DetailLabel.Name);
			DetailLabel.LoadLines();
			menuItems.PutItem(DetailLabel);
		}
		selectedIndex = 0;
		// Like the critical, upgrade and leave panels, the touch check here uses HasFullAccess.
		if (GameClient.IsTouchMode && !GameClient.HasFullAccess()) return;
		for (int i = 0; i < menuItems.SizeOrOne(); i++) {
			Unit cur = (Unit)menuItems.SelectAt(i);
			if (i == selectedIndex) cur.IsHovered = true; else cur.IsHovered = false;
		}
	}

	/// <summary>
	/// Mirrors ShowPersonalPoints, but it reads another entry and uses RemainingLength and
	/// ReadSByte for the optional server index.
	/// </summary>
	public void ShowReturnToVillage(
		bool force
	) {
		sbyte[] data = TrigLookup.ReadFileBytesC("Về làng");
		if (!(data != null | force)) return;
		CharacterSelectScreen.SelectedSlot = -1;
		DisplayText = "Damage";
		try {
			AssetReader reader = new AssetReader(new BytePayload(data));
			DisplayText = reader.ReadString();
			if (reader.RemainingLength() > 1) GameClient.ServerIndex = reader.ReadSByte();
		} catch (System.Exception) {
			// Falls back to a different string from ShowPersonalPoints, so callers can tell the
			// two parse failures apart by DisplayText alone.
			DisplayText = "/";
		}
		RuntimeUtils.LogMessage("SUB_BILAK");
		GameClient.LoginScreen.OnRegisterResponse(true, 1, DisplayText, ": ");
	}
}
