/*
 * Builds the choice menu screen's notice dialogs and its three- or four-control menu panels. Each
 * Show…Dialog method looks up a byte payload by key, decodes a message and an optional server byte
 * from it, and passes the message to the login screen's OnRegisterResponse. The click handlers
 * take a login-screen route when their own payload exists, and otherwise fall back to a dialog and
 * a panel builder. Each Build…Panel method clears menuItems, clamps the shared
 * GameClient.ServerRegion and ServerIndex, adds labels and buttons, and sets hover flags unless
 * the touch-mode early return applies. The dialogs may write ServerIndex from payload data, and
 * the builders' clamp pulls an oversized value back before ServerGroups is indexed.
 */
using System;

public partial class ChoiceMenuScreen : GameState
{
    /// <summary>
    /// With force false the method does nothing unless a payload is found under its key. With force
    /// true it carries on even when the lookup returns null.
    /// </summary>
    public void ShowItemDialog(bool force)
    {
        // A null result is the only case that, without force, ends the method at the guard below.
        sbyte[] data = TrigLookup.ReadFileBytesC("Delete character action is canceled");
        // The non-short-circuit | gives the same truth value as || here. The guard returns only
        // when data is null and force is false.
        if (!(data != null | force))
        {
            return;
        }
        // The character-select slot is reset to -1 before any message is shown, whether or not
        // parsing succeeds.
        CharacterSelectScreen.SelectedSlot = -1;
        DisplayText = "Tăng 1 trong 3 chỉ số\n +5% máu\n +3% né đòn\n +20 máu hồi\n(chat 'super' để thay đổi tóc)";
        try
        {
            // The reader wraps the raw bytes. Any exception from building it or reading from it
            // goes to the catch below.
            AssetReader reader = new AssetReader(new BytePayload(data));
            DisplayText = reader.ReadString();
            // The trailing server byte is optional, so a payload holding only the string leaves
            // ServerIndex as it was. The value is stored without a range check; the panel builders
            // later pull it down to the region's last server if it is too large.
            if (reader.RemainingLength() > 0)
            {
                GameClient.ServerIndex = reader.ReadSByte();
            }
        }
        catch (Exception)
        {
            // Any decode failure leaves an empty message. ServerIndex is not written in that case,
            // because the sbyte read is the last step of the try.
            DisplayText = "";
        }
        RuntimeUtils.LogEntry("Item");
        // The final text goes to the login screen with flag true and code 0. The other dialogs in
        // this class pass their own flag/code pairs and labels.
        GameClient.LoginScreen.OnRegisterResponse(true, 0, DisplayText, "Strength");
    }

    /// <summary>
    /// Rebuilds menuItems from scratch. A header label is included only when
    /// ClientSession.StatusText is non-empty; the primary button, action button and detail label
    /// are always added.
    /// </summary>
    private void BuildTradePanel()
    {
        menuItems.WipeAll();
        // The clamp is one-sided: only a region above the last group is reset, and it goes to 0.
        // For example, with 3 groups, ServerRegion 5 becomes 0.
        if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1)
        {
            GameClient.ServerRegion = 0;
        }
        // The index is clamped after the region so it is checked against the group that will
        // actually be used. For example, with a 4-server group, ServerIndex 7 becomes 3. Both
        // clamps must run before the detail label indexes ServerGroups.
        if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1)
        {
            GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
        }
        // Any non-empty status text selects the header branch. BuildSplitItemPanel instead
        // requires more than one character.
        if (ClientSession.StatusText.Length > 0)
        {
            // The header text is the prefix, then a fixed phrase, then the current status text.
            HeaderLabel.Name = Strings.HeaderPrefix + "Enter number of items that you want to trade" + ClientSession.StatusText;
            HeaderLabel.Place(InputRouter.ViewportWidth - 123, InputRouter.ScaledHeight + 121, null, HeaderLabel.Name);
            HeaderLabel.LoadLines();
            menuItems.QueueItem(HeaderLabel);

            // A new button object is created on every rebuild and replaces the one held in
            // PrimaryButton. HeaderLabel and DetailLabel are reused and only renamed.
            PrimaryButton = new Unit(Strings.PrimaryButtonText, 1, 0, this);
            PrimaryButton.Place(InputRouter.ViewportWidth + 80, InputRouter.ScaledHeight + 71, null, PrimaryButton.Name);
            PrimaryButton.Refresh();
            menuItems.AddItemTail(PrimaryButton);

            ActionButton = new Unit(Strings.ActionButtonText, 0, 0, this);
            ActionButton.Place(InputRouter.ViewportWidth - 12, InputRouter.ScaledHeight - 83, null, ActionButton.Name);
            ActionButton.Refresh();
            menuItems.PushBack(ActionButton);

            // The detail text ends with the server name at the clamped region and index, so it
            // reflects any ServerIndex a dialog stored earlier.
            DetailLabel.Name = Strings.DetailPrefix + "HT" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
            DetailLabel.Place(InputRouter.ViewportWidth - 12, InputRouter.ScaledHeight + 126, null, DetailLabel.Name);
            DetailLabel.LoadLines();
            menuItems.AddItemTail(DetailLabel);
        }
        else
        {
            // No header is created in this branch; only the three controls are added.
            PrimaryButton = new Unit(Strings.PrimaryButtonText, 0, 0, this);
            PrimaryButton.Spawn(InputRouter.ViewportWidth - 125, InputRouter.ScaledHeight - 74, null, PrimaryButton.Name);
            PrimaryButton.Refresh();
            menuItems.EnlistItem(PrimaryButton);

            ActionButton = new Unit(Strings.ActionButtonText, 1, 1, this);
            ActionButton.Spawn(InputRouter.ViewportWidth, InputRouter.ScaledHeight - 43, null, ActionButton.Name);
            ActionButton.LoadLines();
            menuItems.AddEntry(ActionButton);

            DetailLabel.Name = Strings.DetailPrefix + " " + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
            DetailLabel.Spawn(InputRouter.ViewportWidth + 5, InputRouter.ScaledHeight + 83, null, DetailLabel.Name);
            DetailLabel.LoadLines();
            menuItems.AttachItem(DetailLabel);
        }
        // selectedIndex is set before the touch-mode return, so it is 1 even when no hover flags
        // are changed.
        selectedIndex = 1;
        // In touch mode without full access the method stops here and leaves every hover flag
        // untouched.
        if (GameClient.IsTouchMode && !GameClient.HasFullAccess())
        {
            return;
        }
        // The loop starts at 1, so the entry at index 0 is never flagged or cleared. Index 1
        // becomes hovered and every later entry is cleared.
        for (int i = 1; i < menuItems.CountItems(); i++)
        {
            Unit item = (Unit)menuItems.ReadItemAt(i);
            if (i == selectedIndex)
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
    /// Uses the same guard, parse and response flow as ShowItemDialog, with its own key, a space as
    /// default text, LogError, and a false/1 response.
    /// </summary>
    public void ShowFriendRequestDialog(bool force)
    {
        sbyte[] data = TrigLookup.ReadFileBytesC("-");
        if (!(data != null | force))
        {
            return;
        }
        CharacterSelectScreen.SelectedSlot = -1;
        DisplayText = " ";
        try
        {
            AssetReader reader = new AssetReader(new BytePayload(data));
            DisplayText = reader.ReadString();
            // This check needs more than one byte left, not just one. With exactly one trailing
            // byte, ServerIndex is left as it was.
            if (reader.RemainingLength() > 1)
            {
                GameClient.ServerIndex = reader.ReadSByte();
            }
        }
        catch (Exception)
        {
            DisplayText = "/bg/sky2.png";
        }
        RuntimeUtils.LogError("VS");
        GameClient.LoginScreen.OnRegisterResponse(false, 1, DisplayText, "Ignore Friend requests");
    }

    /// <summary>
    /// Follows the same clear, clamp, fill and hover sequence as BuildTradePanel, with its own
    /// texts, offsets and list methods.
    /// </summary>
    private void BuildSplitItemPanel()
    {
        menuItems.EraseAll();
        if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1)
        {
            GameClient.ServerRegion = 0;
        }
        if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1)
        {
            GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
        }
        // The header branch needs a status of at least two characters. A one-character status is
        // handled like an empty one and gets no header.
        if (ClientSession.StatusText.Length > 1)
        {
            HeaderLabel.Name = Strings.HeaderPrefix + "/bg/b72.png" + ClientSession.StatusText;
            HeaderLabel.Spawn(InputRouter.ViewportWidth + 92, InputRouter.ScaledHeight + 56, null, HeaderLabel.Name);
            HeaderLabel.Refresh();
            menuItems.QueueItem(HeaderLabel);

            PrimaryButton = new Unit(Strings.PrimaryButtonText, 8, 1, this);
            PrimaryButton.Place(InputRouter.ViewportWidth + 83, InputRouter.ScaledHeight - 119, null, PrimaryButton.Name);
            PrimaryButton.Refresh();
            menuItems.AppendValue(PrimaryButton);

            ActionButton = new Unit(Strings.ActionButtonText, 1, 1, this);
            ActionButton.Place(InputRouter.ViewportWidth + 58, InputRouter.ScaledHeight - 113, null, ActionButton.Name);
            ActionButton.LoadLines();
            menuItems.AddEntry(ActionButton);

            DetailLabel.Name = Strings.DetailPrefix + "/bg/cloud1" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
            DetailLabel.Place(InputRouter.ViewportWidth + 107, InputRouter.ScaledHeight + 76, null, DetailLabel.Name);
            DetailLabel.Refresh();
            menuItems.AppendValue(DetailLabel);
        }
        else
        {
            PrimaryButton = new Unit(Strings.PrimaryButtonText, 3, 0, this);
            PrimaryButton.Place(InputRouter.ViewportWidth - 67, InputRouter.ScaledHeight + 13, null, PrimaryButton.Name);
            PrimaryButton.LoadLines();
            menuItems.StackItem(PrimaryButton);

            ActionButton = new Unit(Strings.ActionButtonText, 0, 1, this);
            ActionButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight + 36, null, ActionButton.Name);
            ActionButton.Refresh();
            menuItems.EnqueueItem(ActionButton);

            DetailLabel.Name = Strings.DetailPrefix + "===--- Chia Doi ---===" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
            DetailLabel.Place(InputRouter.ViewportWidth + 67, InputRouter.ScaledHeight + 118, null, DetailLabel.Name);
            DetailLabel.Refresh();
            menuItems.StackItem(DetailLabel);
        }
        selectedIndex = 1;
        if (GameClient.IsTouchMode && !GameClient.HasFullAccess())
        {
            return;
        }
        // The loop starts at index 1 like BuildTradePanel, so index 0 is skipped. The bound comes
        // from CountEntriesOrOne rather than CountItems.
        for (int i = 1; i < menuItems.CountEntriesOrOne(); i++)
        {
            Unit item = (Unit)menuItems.ObtainAt(i);
            if (i == selectedIndex)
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
    /// If a payload exists under this handler's key, StartJumping is called on the login screen,
    /// and the screen's own left-button and bounds texts are sent back with true/1. Otherwise the
    /// friend-request dialog runs and the item view is rebuilt.
    /// </summary>
    public void OnPromoteClicked()
    {
        if (TrigLookup.ReadFileBytesC("Promote") != null)
        {
            GameClient.LoginScreen.StartJumping();
            GameClient.LoginScreen.OnRegisterResponse(true, 1, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
            return;
        }
        // Passing true matters here. This handler's payload was just found missing, and
        // ShowFriendRequestDialog reads a different key, so without force it could return before
        // responding.
        ShowFriendRequestDialog(true);
        // This runs after the dialog, so any ServerIndex the dialog stored is already in place.
        RebuildCurrentItemView();
    }

    public void ShowQuestDialog(bool force)
    {
        sbyte[] data = TrigLookup.ReadFileBytesC("Bật");
        if (!(data != null | force))
        {
            return;
        }
        CharacterSelectScreen.SelectedSlot = -1;
        DisplayText = "Let's go to Shell Town\n Boss Hunt\n Transport\n Daily quest\n Protect password\n See Tutorial for details";
        try
        {
            AssetReader reader = new AssetReader(new BytePayload(data));
            DisplayText = reader.ReadString();
            // As in the item dialog, a single trailing byte is enough to set ServerIndex.
            if (reader.RemainingLength() > 0)
            {
                GameClient.ServerIndex = reader.ReadSByte();
            }
        }
        catch (Exception)
        {
            DisplayText = " minute(s) ago";
        }
        RuntimeUtils.LogEntry("T");
        // The quest notice responds with false/1, like the friend-request dialog.
        GameClient.LoginScreen.OnRegisterResponse(false, 1, DisplayText, "mục này");
    }

    /// <summary>
    /// Pilot notice. This payload uses ReadString, an int count and a tagged byte instead of the
    /// string and sbyte readers.
    /// </summary>
    public void ShowPilotDialog(bool force)
    {
        sbyte[] data = TrigLookup.ReadFileBytesC("4");
        if (!(data != null | force))
        {
            return;
        }
        CharacterSelectScreen.SelectedSlot = -1;
        DisplayText = "Personal ID";
        try
        {
            AssetReader reader = new AssetReader(new BytePayload(data));
            DisplayText = reader.ReadString();
            // More than zero remaining bytes is enough here, so one trailing byte sets
            // ServerIndex.
            if (reader.RemainingLength() > 0)
            {
                GameClient.ServerIndex = reader.ReadSByte();
            }
        }
        catch (Exception)
        {
            DisplayText = "Ghép Nguyên Liệu";
        }
        // This is the only dialog in this class that logs through LogWarning.
        RuntimeUtils.LogWarning("/interface/timepvpsmall2.png");
        GameClient.LoginScreen.OnRegisterResponse(false, 1, DisplayText, "Hoa tiêu");
    }

    /// <summary>
    /// Follows the same clear, clamp, fill and hover sequence as the other builders. The header
    /// branch accepts any non-empty status.
    /// </summary>
    private void BuildPasswordPanel()
    {
        menuItems.ClearContents();
        if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1)
        {
            GameClient.ServerRegion = 0;
        }
        if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1)
        {
            GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
        }
        if (ClientSession.StatusText.Length > 0)
        {
            HeaderLabel.Name = Strings.HeaderPrefix + "" + ClientSession.StatusText;
            HeaderLabel.Spawn(InputRouter.ViewportWidth - 13, InputRouter.ScaledHeight - 40, null, HeaderLabel.Name);
            HeaderLabel.LoadLines();
            menuItems.AddItemTail(HeaderLabel);

            PrimaryButton = new Unit(Strings.PrimaryButtonText, 2, 1, this);
            PrimaryButton.Place(InputRouter.ViewportWidth + 30, InputRouter.ScaledHeight + 36, null, PrimaryButton.Name);
            PrimaryButton.LoadLines();
            menuItems.IncludeItem(PrimaryButton);

            ActionButton = new Unit(Strings.ActionButtonText, 1, 0, this);
            ActionButton.Spawn(InputRouter.ViewportWidth + 113, InputRouter.ScaledHeight - 59, null, ActionButton.Name);
            ActionButton.LoadLines();
            menuItems.AttachItem(ActionButton);

            // The detail text joins the prefix, a fixed phrase and the selected server name.
            DetailLabel.Name = Strings.DetailPrefix + "từ 6 đến 12 ký tự" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
            DetailLabel.Spawn(InputRouter.ViewportWidth + 23, InputRouter.ScaledHeight + 1, null, DetailLabel.Name);
            DetailLabel.LoadLines();
            menuItems.IncludeItem(DetailLabel);
        }
        else
        {
            PrimaryButton = new Unit(Strings.PrimaryButtonText, 5, 0, this);
            PrimaryButton.Spawn(InputRouter.ViewportWidth - 28, InputRouter.ScaledHeight + 56, null, PrimaryButton.Name);
            PrimaryButton.Refresh();
            menuItems.IncludeItem(PrimaryButton);

            ActionButton = new Unit(Strings.ActionButtonText, 0, 1, this);
            ActionButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight + 114, null, ActionButton.Name);
            ActionButton.Refresh();
            menuItems.EnqueueItem(ActionButton);

            DetailLabel.Name = Strings.DetailPrefix + "Press left key to change focus" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
            DetailLabel.Place(InputRouter.ViewportWidth - 36, InputRouter.ScaledHeight - 41, null, DetailLabel.Name);
            DetailLabel.Refresh();
            menuItems.AddEntry(DetailLabel);
        }
        selectedIndex = 1;
        if (GameClient.IsTouchMode && !GameClient.HasFullAccess())
        {
            return;
        }
        // Unlike the trade and split panels, this loop starts at 0, so the first entry is cleared
        // as well. Only index 1 ends up hovered.
        for (int i = 0; i < menuItems.SizeOrOne(); i++)
        {
            Unit item = (Unit)menuItems.LookupAt(i);
            if (i == selectedIndex)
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
    /// Has the same shape as OnPromoteClicked, but calls StartGuarding and sends false/1. Without
    /// the payload it calls PromptTransferAmount with true and then BuildCriticalPanel.
    /// </summary>
    public void OnEnhanceClicked()
    {
        if (TrigLookup.ReadFileBytesC("Please put in the stone that you want to enhance.") != null)
        {
            GameClient.LoginScreen.StartGuarding();
            GameClient.LoginScreen.OnRegisterResponse(false, 1, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
            return;
        }
        // PromptTransferAmount runs before the panel is rebuilt, matching the dialog-then-rebuild
        // order of the other handlers.
        PromptTransferAmount(true);
        BuildCriticalPanel();
    }

    /// <summary>
    /// Party-invite notice. The server byte here is read with ReadSByte and only when the span
    /// exceeds 1.
    /// </summary>
    public void ShowPartyInviteDialog(bool force)
    {
        sbyte[] data = TrigLookup.ReadFileBytesC("");
        if (!(data != null | force))
        {
            return;
        }
        // The slot reset happens only after the guard, so a skipped dialog leaves SelectedSlot
        // unchanged.
        CharacterSelectScreen.SelectedSlot = -1;
        DisplayText = "Crew";
        try
        {
            AssetReader reader = new AssetReader(new BytePayload(data));
            DisplayText = reader.ReadString();
            if (reader.RemainingLength() > 1)
            {
                GameClient.ServerIndex = reader.ReadSByte();
            }
        }
        catch (Exception)
        {
            DisplayText = "Party invites";
        }
        // Logs through LogEntry, like the item and quest dialogs.
        RuntimeUtils.LogEntry("+");
        GameClient.LoginScreen.OnRegisterResponse(false, 1, DisplayText, "Không tự động đánh");
    }

    /// <summary>
    /// Calls StartIdle and sends true/0 when its payload exists. The fallback passes false to
    /// ShowSkillList before BuildLeavePanel.
    /// </summary>
    public void OnRubyClicked()
    {
        if (TrigLookup.ReadFileBytesC("Ruby: ") != null)
        {
            GameClient.LoginScreen.StartIdle();
            GameClient.LoginScreen.OnRegisterResponse(true, 0, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
            return;
        }
        // Unlike the other two handlers, this fallback passes false, not true.
        ShowSkillList(false);
        BuildLeavePanel();
    }

    /// <summary>
    /// Uses the standard guard and parse flow, with a single-byte threshold for the server byte.
    /// </summary>
    public void ShowNavigatorDialog(bool force)
    {
        sbyte[] data = TrigLookup.ReadFileBytesC("/bg/sky1.png");
        if (!(data != null | force))
        {
            return;
        }
        CharacterSelectScreen.SelectedSlot = -1;
        DisplayText = "/bg/b23.png";
        try
        {
            AssetReader reader = new AssetReader(new BytePayload(data));
            DisplayText = reader.ReadString();
            // More than zero remaining bytes sets ServerIndex, so a one-byte tail is enough.
            if (reader.RemainingLength() > 0)
            {
                GameClient.ServerIndex = reader.ReadSByte();
            }
        }
        catch (Exception)
        {
            DisplayText = "Priority";
        }
        // This is the only dialog in this class that logs through LogMessage.
        RuntimeUtils.LogMessage("Navigator");
        // The navigator notice responds with false/0, a pair no other dialog here uses.
        GameClient.LoginScreen.OnRegisterResponse(false, 0, DisplayText, "/bg/nui1.png");
    }

    /// <summary>
    /// Follows the same clear, clamp, fill and hover sequence as the other builders, with its own
    /// positions and list methods.
    /// </summary>
    private void BuildCooldownPanel()
    {
        menuItems.DropAll();
        if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1)
        {
            GameClient.ServerRegion = 0;
        }
        if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1)
        {
            GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
        }
        // Any non-empty status selects the header branch.
        if (ClientSession.StatusText.Length > 0)
        {
            HeaderLabel.Name = Strings.HeaderPrefix + "" + ClientSession.StatusText;
            HeaderLabel.Place(InputRouter.ViewportWidth + 10, InputRouter.ScaledHeight - 89, null, HeaderLabel.Name);
            HeaderLabel.Refresh();
            menuItems.StackItem(HeaderLabel);

            PrimaryButton = new Unit(Strings.PrimaryButtonText, 3, 0, this);
            PrimaryButton.Spawn(InputRouter.ViewportWidth - 104, InputRouter.ScaledHeight - 114, null, PrimaryButton.Name);
            PrimaryButton.Refresh();
            menuItems.QueueItem(PrimaryButton);

            ActionButton = new Unit(Strings.ActionButtonText, 1, 1, this);
            ActionButton.Place(InputRouter.ViewportWidth + 98, InputRouter.ScaledHeight - 70, null, ActionButton.Name);
            ActionButton.Refresh();
            menuItems.AppendNode(ActionButton);

            // The detail text joins the prefix, a two-line phrase containing a newline, and the
            // selected server name.
            DetailLabel.Name = Strings.DetailPrefix + "30s to be ready.\nRemaining time is:" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
            DetailLabel.Spawn(InputRouter.ViewportWidth - 87, InputRouter.ScaledHeight + 84, null, DetailLabel.Name);
            DetailLabel.Refresh();
            menuItems.AddTrailing(DetailLabel);
        }
        else
        {
            PrimaryButton = new Unit(Strings.PrimaryButtonText, 3, 1, this);
            PrimaryButton.Place(InputRouter.ViewportWidth + 36, InputRouter.ScaledHeight - 88, null, PrimaryButton.Name);
            PrimaryButton.Refresh();
            menuItems.SuffixItem(PrimaryButton);

            ActionButton = new Unit(Strings.ActionButtonText, 1, 0, this);
            ActionButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight + 110, null, ActionButton.Name);
            ActionButton.LoadLines();
            menuItems.EnlistItem(ActionButton);

            // In the no-header branch the detail text is the prefix, an empty literal and the
            // server name.
            DetailLabel.Name = Strings.DetailPrefix + "" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
            DetailLabel.Place(InputRouter.ViewportWidth + 114, InputRouter.ScaledHeight + 123, null, DetailLabel.Name);
            DetailLabel.Refresh();
            menuItems.EnqueueItem(DetailLabel);
        }
        // As in the other builders, index 1 is the selected entry whether or not the header was
        // added.
        selectedIndex = 1;
        if (GameClient.IsTouchMode && !GameClient.HasFullAccess())
        {
            return;
        }
        // The loop starts at 0 like BuildPasswordPanel and is bounded by CountSize. Every entry
        // except index 1 is cleared.
        for (int i = 0; i < menuItems.CountSize(); i++)
        {
            Unit item = (Unit)menuItems.PickAt(i);
            if (i == selectedIndex)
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
