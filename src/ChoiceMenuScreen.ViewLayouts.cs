public partial class ChoiceMenuScreen : GameState {
    /// <summary>
    /// Tries the stored entry first. When TrigLookup returns bytes for this key, the login screen
    /// is put into its idle state and answered through OnRegisterResponse, and nothing else runs.
    /// Only a null lookup result lets the method fall through to the two local builders below.
    /// </summary>
    public void ShowTakeAllMaterials() {
        if (TrigLookup.ReadFileBytesC("Lấy hết nguyên liệu") != null) {
            GameClient.LoginScreen.StartIdle();
            // The first two arguments vary between the sibling Show methods, here false and 0. The
            // last two are read back from the login screen's own LeftMenuButton and Bounds, so
            // their current texts are echoed rather than replaced.
            GameClient.LoginScreen.OnRegisterResponse(false, 0, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
            return;
        }
        // Reached only when the lookup above returned null. The two calls run in this order: first
        // the boat-skill view with force false, then the quantity prompt.
        ShowBoatSkills(false);
        ShowQuantityPrompt();
    }
    /// <summary>
    /// Follows the same lookup-or-build shape as ShowTakeAllMaterials. A hit starts the jumping
    /// state and passes false, 1. The Bounds text is taken through GetRawText instead of GetText.
    /// </summary>
    public void ShowPvpArenaWelcome() {
        if (TrigLookup.ReadFileBytesC("Welcome to PvP Arena") != null) {
            GameClient.LoginScreen.StartJumping();
            GameClient.LoginScreen.OnRegisterResponse(false, 1, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetRawText());
            return;
        }
        // On a miss, the friend dialog is called with force true before the leave panel is built.
        ShowAddFriendDialog(true);
        BuildLeavePanel();
    }
    /// <summary>
    /// The hit branch matches ShowTakeAllMaterials argument for argument; only the two fallback
    /// calls differ.
    /// </summary>
    public void ShowOceanSkillOnly() {
        if (TrigLookup.ReadFileBytesC("This skill can only be used on ocean") != null) {
            GameClient.LoginScreen.StartIdle();
            GameClient.LoginScreen.OnRegisterResponse(false, 0, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
            return;
        }
        ShowFriendRequest(true);
        BuildPasswordPanel();
    }
    /// <summary>
    /// Rebuilds the menu from scratch in four steps. It clears menuItems, pulls the server
    /// selection back into range, adds a header only when the session status text is longer than
    /// one character, and finally highlights the item at selectedIndex.
    /// </summary>
    private void RebuildCurrentItemView() {
        menuItems.ResetAll();
        // An out-of-range region resets to the first region, not the last. With 3 groups, a
        // ServerRegion of 5 becomes 0.
        if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1) {
            GameClient.ServerRegion = 0;
        }
        // An out-of-range index is lowered to the last server of the now-valid region, so the
        // ServerGroups lookups used for DetailLabel stay inside the array. With 4 servers in the
        // region, an index of 9 becomes 3. Only the upper bound is checked here.
        if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1) {
            GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
        }
        // The threshold is Length > 1, so a one-character status text takes the no-header branch.
        // RebuildPutView uses > 0 instead.
        if (ClientSession.StatusText.Length > 1) {
            // HeaderLabel and DetailLabel are existing objects whose Name is overwritten on each
            // rebuild. PrimaryButton and ActionButton are replaced by new Unit instances every
            // time.
            HeaderLabel.Name = Strings.HeaderPrefix + "  - Giảm p/đ đối thủ 7%" + ClientSession.StatusText;
            // Positions are offsets from the viewport width and scaled height. Subtracting a
            // negative adds, so ScaledHeight - -34 places the label 34 units past ScaledHeight.
            HeaderLabel.Place(InputRouter.ViewportWidth - 123, InputRouter.ScaledHeight - -34, null, HeaderLabel.Name);
            HeaderLabel.LoadLines();
            menuItems.AddEndNode(HeaderLabel);
            PrimaryButton = new Unit(Strings.PrimaryCaption, 7, 1, this);
            PrimaryButton.Place(InputRouter.ViewportWidth + -105, InputRouter.ScaledHeight - 27, null, PrimaryButton.Name);
            PrimaryButton.LoadLines();
            menuItems.EnlistItem(PrimaryButton);
            ActionButton = new Unit(Strings.ActionCaption, 0, 1, this);
            ActionButton.Place(InputRouter.ViewportWidth - -25, InputRouter.ScaledHeight - 106, null, ActionButton.Name);
            ActionButton.Refresh();
            menuItems.EnlistItem(ActionButton);
            // The detail text ends with the server entry picked by the clamped ServerRegion and
            // ServerIndex, so it always names an existing entry.
            DetailLabel.Name = Strings.DetailPrefix + "Currently" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
            DetailLabel.Place(InputRouter.ViewportWidth + 80, InputRouter.ScaledHeight - -43, null, DetailLabel.Name);
            DetailLabel.LoadLines();
            menuItems.PushItem(DetailLabel);
        } else {
            // Without status text no header is made, so only the two buttons and the detail label
            // go into menuItems.
            PrimaryButton = new Unit(Strings.PrimaryCaption, 5, 0, this);
            PrimaryButton.Place(InputRouter.ViewportWidth - 44, InputRouter.ScaledHeight - 110, null, PrimaryButton.Name);
            PrimaryButton.Refresh();
            menuItems.StackItem(PrimaryButton);
            ActionButton = new Unit(Strings.ActionCaption, 0, 1, this);
            ActionButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - 64, null, ActionButton.Name);
            ActionButton.LoadLines();
            menuItems.AppendValue(ActionButton);
            DetailLabel.Name = Strings.DetailPrefix + " " + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
            DetailLabel.Place(InputRouter.ViewportWidth + 41, InputRouter.ScaledHeight - -4, null, DetailLabel.Name);
            DetailLabel.LoadLines();
            menuItems.AppendItem(DetailLabel);
        }
        // selectedIndex is a position in menuItems. Which control gets highlighted therefore
        // depends on where the add calls above placed each item.
        selectedIndex = 0;
        // In touch mode, unless IsRestricted reports true, the method stops here. No IsHovered
        // flag is written at all.
        if (GameClient.IsTouchMode && !GameClient.IsRestricted()) {
            return;
        }
        // Afterwards exactly one item, the one at selectedIndex, has IsHovered true. Every other
        // item is cleared, so no stale highlight survives.
        for (int index = 0; index < menuItems.GetItemCount(); index++) {
            Unit item = (Unit)menuItems.ObtainAt(index);
            if (index == selectedIndex) {
                item.IsHovered = true;
            } else {
                item.IsHovered = false;
            }
        }
    }
    /// <summary>
    /// Same lookup-or-build shape. A hit runs StartIdle and answers with true, 0. A miss calls the
    /// first-login dialog without forcing and then builds the message layout.
    /// </summary>
    public void ShowMainUserPass() {
        if (TrigLookup.ReadFileBytesC("MAIN_user_pass") != null) {
            GameClient.LoginScreen.StartIdle();
            GameClient.LoginScreen.OnRegisterResponse(true, 0, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
            return;
        }
        ShowFirstLoginDialog(false);
        BuildMessageLayout();
    }
    /// <summary>
    /// Shows a message decoded from the stored entry. A null lookup result ends the call unless
    /// force is true.
    /// </summary>
    public void ShowNotification(bool force) {
        sbyte[] data = TrigLookup.ReadFileBytesC("Notification");
        // The non-short-circuit | changes nothing here because both operands are plain values. The
        // method continues when data is non-null or force is set.
        if (!(data != null | force)) {
            return;
        }
        // Clears the character slot selection to -1 before the response is shown.
        CharacterSelectScreen.SelectedSlot = -1;
        // This placeholder survives only if the code below neither overwrites it through
        // ReadString nor lands in the catch.
        DisplayText = ".0";
        try {
            // Any exception thrown while wrapping or reading the buffer is caught. In that case
            // DisplayText takes the catch value in place of the placeholder.
            AssetReader reader = new AssetReader(new BytePayload(data));
            DisplayText = reader.ReadString();
            // A byte left after the string is read as a signed byte and stored as the server
            // index, so the stored value lies in -128..127. The rebuild methods only clamp this
            // index from above.
            if (reader.RemainingLength() > 0) {
                GameClient.ServerIndex = reader.ReadSByte();
            }
        } catch (System.Exception) {
            DisplayText = "Đang rao bán";
        }
        // The log call takes a fixed string; DisplayText is not passed to it.
        RuntimeUtils.LogError(".png");
        // The decoded or fallback text becomes the message argument, paired with a fixed second
        // string.
        GameClient.LoginScreen.OnRegisterResponse(true, 1, DisplayText, "Give Ruby");
    }
    /// <summary>
    /// Forwards UpdateSlots to every Unit in menuItems before the base GameState update runs, so
    /// the items are refreshed first.
    /// </summary>
    public override void UpdateSlots() {
        for (int index = 0; index < menuItems.CountNullSafe(); index++) {
            ((Unit)menuItems.LookupAt(index)).UpdateSlots();
        }
        base.UpdateSlots();
    }
    /// <summary>
    /// Same read-or-fallback flow as ShowNotification, but it logs through LogWarning and answers
    /// with false, 1.
    /// </summary>
    public void ShowRepeatTaskLevelNotice(bool force) {
        sbyte[] data = TrigLookup.ReadFileBytesC("Cấp độ của bạn không thể nhận nhiệm vụ lặp. Chế độ Auto nhiệm vụ lặp đã được tắt.");
        if (!(data != null | force)) {
            return;
        }
        CharacterSelectScreen.SelectedSlot = -1;
        DisplayText = "Amount";
        try {
            AssetReader reader = new AssetReader(new BytePayload(data));
            DisplayText = reader.ReadString();
            // This check needs more than one unread byte before the trailing signed byte is taken.
            // With exactly one byte left, the server index keeps its old value.
            if (reader.RemainingLength() > 1) {
                GameClient.ServerIndex = reader.ReadSByte();
            }
        } catch (System.Exception) {
            DisplayText = "hiển thị tên";
        }
        RuntimeUtils.LogWarning("/bg/eff_sky0.png");
        GameClient.LoginScreen.OnRegisterResponse(false, 1, DisplayText, "dataNamePotionquest");
    }
    /// <summary>
    /// Read-or-fallback again. It differs only in the placeholder, the catch text, the LogMessage
    /// call and the true, 0 response arguments.
    /// </summary>
    public void ShowAnnouncementInput(bool force) {
        sbyte[] data = TrigLookup.ReadFileBytesC("Enter new announcement");
        if (!(data != null | force)) {
            return;
        }
        CharacterSelectScreen.SelectedSlot = -1;
        DisplayText = "SUB_dataeffauto";
        try {
            AssetReader reader = new AssetReader(new BytePayload(data));
            DisplayText = reader.ReadString();
            if (reader.RemainingLength() > 0) {
                GameClient.ServerIndex = reader.ReadSByte();
            }
        } catch (System.Exception) {
            DisplayText = "/bg/b50.png";
        }
        RuntimeUtils.LogMessage("/bg/sunset_lt7.jpg");
        GameClient.LoginScreen.OnRegisterResponse(true, 0, DisplayText, "Dừng");
    }
    /// <summary>
    /// The lookup key is the empty string. A hit starts the guarding state and answers with true,
    /// 1.
    /// </summary>
    public void ShowDefaultPrompt() {
        if (TrigLookup.ReadFileBytesC("") != null) {
            GameClient.LoginScreen.StartGuarding();
            GameClient.LoginScreen.OnRegisterResponse(true, 1, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
            return;
        }
        // With force false, PromptTransferAmount returns at once when its own lookup is null. In
        // that case only RebuildMainMenu changes the screen.
        PromptTransferAmount(false);
        RebuildMainMenu();
    }
    /// <summary>
    /// A hit runs StartIdle with false, 1. A miss forces the first-login dialog and then rebuilds
    /// the selection buttons.
    /// </summary>
    public void ShowFirstPanel() {
        if (TrigLookup.ReadFileBytesC("/bg/nui1.png") != null) {
            GameClient.LoginScreen.StartIdle();
            GameClient.LoginScreen.OnRegisterResponse(false, 1, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
            return;
        }
        ShowFirstLoginDialog(true);
        RebuildSelectionButtons();
    }
    /// <summary>
    /// A hit starts the moving state and answers with true, 0. A miss calls the skill list without
    /// forcing and then builds the game-start layout.
    /// </summary>
    public void ShowInterfaceRightPanel() {
        if (TrigLookup.ReadFileBytesC("/interface/4_phai_") != null) {
            GameClient.LoginScreen.StartMoving();
            GameClient.LoginScreen.OnRegisterResponse(true, 0, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
            return;
        }
        ShowSkillList(false);
        BuildGameStartLayout();
    }
    /// <summary>
    /// Shared by ShowDefaultPrompt, which calls it unforced, and ShowLevelOneChance, which forces
    /// it.
    /// </summary>
    public void PromptTransferAmount(bool force) {
        sbyte[] data = TrigLookup.ReadFileBytesC("Nhập số tiền bạn muốn chuyển");
        if (!(data != null | force)) {
            return;
        }
        CharacterSelectScreen.SelectedSlot = -1;
        DisplayText = "/bg/b133.png";
        try {
            AssetReader reader = new AssetReader(new BytePayload(data));
            DisplayText = reader.ReadString();
            if (reader.RemainingLength() > 0) {
                GameClient.ServerIndex = reader.ReadSByte();
            }
        } catch (System.Exception) {
            // On an exception the displayed text is empty, and the second response string is empty
            // as well.
            DisplayText = "";
        }
        RuntimeUtils.LogError("");
        GameClient.LoginScreen.OnRegisterResponse(true, 1, DisplayText, "");
    }
    /// <summary>
    /// Same rebuild steps as RebuildCurrentItemView, with differences in the calls used. It clears
    /// with DropAll, positions some items through Spawn rather than Place, and counts with
    /// CountNodes.
    /// </summary>
    private void ShowSuperUpgradeInfo() {
        menuItems.DropAll();
        if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1) {
            GameClient.ServerRegion = 0;
        }
        if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1) {
            GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
        }
        // Uses the same > 1 threshold, so single-character status text gets no header.
        if (ClientSession.StatusText.Length > 1) {
            HeaderLabel.Name = Strings.HeaderPrefix + "Cần có đủ đá muốn đập siêu cấp và đá nguyên liệu để thực hiện thao tác này." + ClientSession.StatusText;
            HeaderLabel.Place(InputRouter.ViewportWidth - 65, InputRouter.ScaledHeight - -4, null, HeaderLabel.Name);
            HeaderLabel.Refresh();
            menuItems.AppendNode(HeaderLabel);
            PrimaryButton = new Unit(Strings.PrimaryCaption, 3, 0, this);
            // PrimaryButton is positioned with Spawn here while ActionButton uses Place. Both take
            // the same offset-from-viewport arguments.
            PrimaryButton.Spawn(InputRouter.ViewportWidth + 67, InputRouter.ScaledHeight - -66, null, PrimaryButton.Name);
            PrimaryButton.LoadLines();
            menuItems.AppendNode(PrimaryButton);
            ActionButton = new Unit(Strings.ActionCaption, 0, 1, this);
            ActionButton.Place(InputRouter.ViewportWidth - 53, InputRouter.ScaledHeight - -51, null, ActionButton.Name);
            ActionButton.Refresh();
            menuItems.AddTrailing(ActionButton);
            DetailLabel.Name = Strings.DetailPrefix + "Bấm các phím điều hướng hoặc 2,4,6,8 để di chuyển" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
            DetailLabel.Spawn(InputRouter.ViewportWidth + 125, InputRouter.ScaledHeight - 11, null, DetailLabel.Name);
            DetailLabel.LoadLines();
            menuItems.AddEntry(DetailLabel);
        } else {
            PrimaryButton = new Unit(Strings.PrimaryCaption, 2, 1, this);
            PrimaryButton.Place(InputRouter.ViewportWidth - 5, InputRouter.ScaledHeight - -2, null, PrimaryButton.Name);
            PrimaryButton.Refresh();
            menuItems.AppendItem(PrimaryButton);
            ActionButton = new Unit(Strings.ActionCaption, 0, 1, this);
            ActionButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - 35, null, ActionButton.Name);
            ActionButton.Refresh();
            menuItems.AppendValue(ActionButton);
            DetailLabel.Name = Strings.DetailPrefix + "/bg/nui3.png" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
            DetailLabel.Place(InputRouter.ViewportWidth + -82, InputRouter.ScaledHeight - 100, null, DetailLabel.Name);
            DetailLabel.Refresh();
            menuItems.QueueItem(DetailLabel);
        }
        // The highlight starts at position 0 in menuItems.
        selectedIndex = 0;
        // The touch-screen early return here depends on HasFullAccess rather than IsRestricted.
        if (GameClient.IsTouchMode && !GameClient.HasFullAccess()) {
            return;
        }
        for (int index = 0; index < menuItems.CountNodes(); index++) {
            Unit item = (Unit)menuItems.LookupAt(index);
            if (index == selectedIndex) {
                item.IsHovered = true;
            } else {
                item.IsHovered = false;
            }
        }
    }
    /// <summary>
    /// On a miss, ShowPendingMessages is called unforced and returns at once if its own lookup is
    /// null. ShowCookingPrompt then runs in either case.
    /// </summary>
    public void ShowOkDialog() {
        if (TrigLookup.ReadFileBytesC("Ok") != null) {
            GameClient.LoginScreen.StartJumping();
            GameClient.LoginScreen.OnRegisterResponse(true, 0, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
            return;
        }
        ShowPendingMessages(false);
        ShowCookingPrompt();
    }
    /// <summary>
    /// Read-or-fallback flow. The long placeholder is shown only if neither the read nor the catch
    /// replaces it. A caught exception leaves an empty message.
    /// </summary>
    public void ShowOutOfPotentialPoints(bool force) {
        sbyte[] data = TrigLookup.ReadFileBytesC("You are out of Potential Points?");
        if (!(data != null | force)) {
            return;
        }
        CharacterSelectScreen.SelectedSlot = -1;
        DisplayText = "Gợi ý tân thủ đến Thị trấn Orang\n Cường hóa trang bị\n Vòng quay may mắn\n Thách đấu\n Chi tiết hãy đến bảng hướng dẫn(làng này hoặc các làng trước)";
        try {
            AssetReader reader = new AssetReader(new BytePayload(data));
            DisplayText = reader.ReadString();
            if (reader.RemainingLength() > 0) {
                GameClient.ServerIndex = reader.ReadSByte();
            }
        } catch (System.Exception) {
            DisplayText = "";
        }
        RuntimeUtils.LogError("/interface/lol10.png");
        GameClient.LoginScreen.OnRegisterResponse(true, 1, DisplayText, "Adg");
    }
    /// <summary>
    /// This has the same read-or-fallback flow. The index update is gated on RemainingLength rather than a
    /// count.
    /// </summary>
    public void ShowPendingMessages(bool force) {
        sbyte[] data = TrigLookup.ReadFileBytesC(" bytes), pending messages=");
        if (!(data != null | force)) {
            return;
        }
        CharacterSelectScreen.SelectedSlot = -1;
        DisplayText = "Bình Chánh Tp Hồ Chí Minh";
        try {
            AssetReader reader = new AssetReader(new BytePayload(data));
            DisplayText = reader.ReadString();
            // Same trailing-byte rule as ShowNotification: a single leftover byte is enough.
            if (reader.RemainingLength() > 0) {
                GameClient.ServerIndex = reader.ReadSByte();
            }
        } catch (System.Exception) {
            DisplayText = "Setting";
        }
        RuntimeUtils.LogMessage(" +");
        GameClient.LoginScreen.OnRegisterResponse(true, 0, DisplayText, "");
    }
    /// <summary>
    /// Read-or-fallback flow that logs a warning and answers with true, 1.
    /// </summary>
    public void ShowRangeInfo(bool force) {
        sbyte[] data = TrigLookup.ReadFileBytesC("Range");
        if (!(data != null | force)) {
            return;
        }
        CharacterSelectScreen.SelectedSlot = -1;
        DisplayText = "IP-PORT";
        try {
            AssetReader reader = new AssetReader(new BytePayload(data));
            DisplayText = reader.ReadString();
            if (reader.RemainingLength() > 0) {
                GameClient.ServerIndex = reader.ReadSByte();
            }
        } catch (System.Exception) {
            DisplayText = "\nMod Skill: Tắt";
        }
        RuntimeUtils.LogWarning("");
        GameClient.LoginScreen.OnRegisterResponse(true, 1, DisplayText, "");
    }
    /// <summary>
    /// On a miss, the transfer prompt is called with force true, so that method builds its response
    /// even when its own lookup returned null. BuildUpgradePanel follows.
    /// </summary>
    public void ShowLevelOneChance() {
        if (TrigLookup.ReadFileBytesC("Level 1: 70%") != null) {
            GameClient.LoginScreen.StartJumping();
            GameClient.LoginScreen.OnRegisterResponse(false, 1, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
            return;
        }
        PromptTransferAmount(true);
        BuildUpgradePanel();
    }
    /// <summary>
    /// Put-view rebuild. Any non-empty status text (&gt; 0) adds the header. The other differences
    /// are the FlushItems clear, the other add calls and the starting highlight.
    /// </summary>
    private void RebuildPutView() {
        menuItems.FlushItems();
        if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1) {
            GameClient.ServerRegion = 0;
        }
        if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1) {
            GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
        }
        // Unlike the other rebuilds, a one-character status text already yields the header branch
        // here.
        if (ClientSession.StatusText.Length > 0) {
            HeaderLabel.Name = Strings.HeaderPrefix + "Put" + ClientSession.StatusText;
            HeaderLabel.Spawn(InputRouter.ViewportWidth - -15, InputRouter.ScaledHeight - -76, null, HeaderLabel.Name);
            HeaderLabel.LoadLines();
            menuItems.IncludeItem(HeaderLabel);
            PrimaryButton = new Unit(Strings.PrimaryCaption, 2, 1, this);
            PrimaryButton.Spawn(InputRouter.ViewportWidth + 89, InputRouter.ScaledHeight - 38, null, PrimaryButton.Name);
            PrimaryButton.LoadLines();
            menuItems.AddItemTail(PrimaryButton);
            ActionButton = new Unit(Strings.ActionCaption, 1, 1, this);
            ActionButton.Spawn(InputRouter.ViewportWidth - -86, InputRouter.ScaledHeight - 96, null, ActionButton.Name);
            ActionButton.LoadLines();
            menuItems.AddLast(ActionButton);
            DetailLabel.Name = Strings.DetailPrefix + "/bg/b23.png" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
            DetailLabel.Place(InputRouter.ViewportWidth + -82, InputRouter.ScaledHeight - 112, null, DetailLabel.Name);
            DetailLabel.Refresh();
            menuItems.AppendValue(DetailLabel);
        } else {
            PrimaryButton = new Unit(Strings.PrimaryCaption, 3, 1, this);
            PrimaryButton.Place(InputRouter.ViewportWidth - 85, InputRouter.ScaledHeight - -4, null, PrimaryButton.Name);
            PrimaryButton.LoadLines();
            menuItems.AppendNode(PrimaryButton);
            ActionButton = new Unit(Strings.ActionCaption, 1, 0, this);
            ActionButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - -46, null, ActionButton.Name);
            ActionButton.Refresh();
            menuItems.PushItem(ActionButton);
            DetailLabel.Name = Strings.DetailPrefix + "gây" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
            DetailLabel.Place(InputRouter.ViewportWidth + 99, InputRouter.ScaledHeight - -46, null, DetailLabel.Name);
            DetailLabel.Refresh();
            menuItems.EnqueueItem(DetailLabel);
        }
        // Highlights position 1, the second entry in menuItems, rather than the first.
        selectedIndex = 1;
        if (GameClient.IsTouchMode && !GameClient.HasFullAccess()) {
            return;
        }
        // Reads items through GetItemAt, and sets IsHovered true on exactly one of them as in the
        // other rebuilds.
        for (int index = 0; index < menuItems.CountNodes(); index++) {
            Unit item = (Unit)menuItems.GetItemAt(index);
            if (index == selectedIndex) {
                item.IsHovered = true;
            } else {
                item.IsHovered = false;
            }
        }
    }
    /// <summary>
    /// A hit starts the jumping state and echoes the left button through GetRawText. A miss forces
    /// the revive dialog and then builds the cooldown panel.
    /// </summary>
    public void ShowOverDialog() {
        if (TrigLookup.ReadFileBytesC("Over") != null) {
            GameClient.LoginScreen.StartJumping();
            GameClient.LoginScreen.OnRegisterResponse(true, 0, GameClient.LoginScreen.LeftMenuButton.GetRawText(), GameClient.LoginScreen.Bounds.GetText());
            return;
        }
        ShowReviveDialog(true);
        BuildCooldownPanel();
    }
}
