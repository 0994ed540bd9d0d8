using System;
using UnityEngine;
using System.Linq;


public partial class ChoiceMenuScreen : GameState
{
    public Unit HeaderLabel;
	public Unit ActionButton;
	public Unit DetailLabel;
    public Unit PrimaryButton;
    
	public static SelectionPanel Arguments;
    public static Unit CurrentItem;
    private int itemOffset;
    private int selectedIndex;
    private void BuildPageLayout()
	{
        menuItems.ResetItems();
        // Clamps the region before anything reads ServerGroups[ServerRegion]. For example, with 3
        // groups and ServerRegion 5, the test 5 > 2 resets it to 0. Only values above the top
        // index are caught here.
        if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1)
        {
            GameClient.ServerRegion = 0;
        }
        // Must run after the region clamp, because it indexes ServerGroups with ServerRegion. With
        // a group of 4 servers and ServerIndex 9, the test 9 > 3 sets it to 3, the last entry. The
        // DetailLabel text further down reads the same two indices, so both clamps protect that
        // lookup.
        if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1)
        {
            GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
        }
        // A non-empty StatusText adds HeaderLabel as the first item, giving four items. An empty
        // one builds only the primary button, the action button and the detail label.
        // BuildPageLayout and BuildMessageLayout test Length > 0, while BuildGameStartLayout and
        // BuildHairInfoLayout test Length > 1.
        if (ClientSession.StatusText.Length > 0)
        {
            // HeaderLabel is not recreated. Only its Name is rewritten and it is placed again, so
            // the same Unit instance is reused across builds.
            HeaderLabel.Name = Strings.HeaderCaption + "/bg/sea1.png" + ClientSession.StatusText;
            HeaderLabel.Place(InputRouter.ViewportWidth - -49, InputRouter.ScaledHeight - 103, null, HeaderLabel.Name);
            HeaderLabel.LoadLines();
            menuItems.AppendItem(HeaderLabel);
            // PrimaryButton and ActionButton are replaced by new Unit instances on every build.
            // The earlier instances stay reachable only through whatever menuItems still holds
            // after its reset call.
            PrimaryButton = new Unit(Strings.PrimaryCaption, 6, 1, this);
            PrimaryButton.Spawn(InputRouter.ViewportWidth + 82, InputRouter.ScaledHeight - 78, null, PrimaryButton.Name);
            PrimaryButton.LoadLines();
            menuItems.AddEntry(PrimaryButton);
            ActionButton = new Unit(Strings.ActionCaption, 1, 0, this);
            ActionButton.Spawn(InputRouter.ViewportWidth - 111, InputRouter.ScaledHeight - -36, null, ActionButton.Name);
            ActionButton.LoadLines();
            menuItems.PushItem(ActionButton);
            // DetailLabel joins its caption, a literal and the server entry chosen by the clamped
            // ServerRegion and ServerIndex. Like HeaderLabel, it is reused rather than
            // constructed.
            DetailLabel.Name = Strings.DetailCaption + " + ?" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
            DetailLabel.Spawn(InputRouter.ViewportWidth + -1, InputRouter.ScaledHeight - 25, null, DetailLabel.Name);
            DetailLabel.LoadLines();
            menuItems.AppendItem(DetailLabel);
        }
        else
        {
            PrimaryButton = new Unit(Strings.PrimaryCaption, 7, 1, this);
            PrimaryButton.Place(InputRouter.ViewportWidth - -46, InputRouter.ScaledHeight - 28, null, PrimaryButton.Name);
            PrimaryButton.LoadLines();
            menuItems.AddEntry(PrimaryButton);
            ActionButton = new Unit(Strings.ActionCaption, 0, 1, this);
            ActionButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - -80, null, ActionButton.Name);
            ActionButton.LoadLines();
            menuItems.AddLast(ActionButton);
            DetailLabel.Name = Strings.DetailCaption + "et14" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
            DetailLabel.Place(InputRouter.ViewportWidth + -51, InputRouter.ScaledHeight - -23, null, DetailLabel.Name);
            DetailLabel.LoadLines();
            menuItems.AddEntry(DetailLabel);
        }
        // Items are added in the order header, primary, action, detail. With the header present,
        // index 1 is the second item added, PrimaryButton. Without it, index 1 is the second of
        // three items, ActionButton.
        selectedIndex = 1;
        // In touch mode without full access, the method returns before the loop. The IsHovered
        // flags of the new items are then left as the Unit constructor and earlier code set them.
        if (GameClient.IsTouchMode && !GameClient.HasFullAccess())
        {
            return;
        }
        // Sets IsHovered on the item at selectedIndex and clears it on every other item. If the
        // list holds no more than selectedIndex items, no item ends up hovered.
        for (int index = 0; index < menuItems.CountEntries(); index++)
        {
            // The cast holds because every item this method adds is a Unit.
            Unit item = (Unit)menuItems.RetrieveAt(index);
            if (index == selectedIndex)
            {
                item.IsHovered = true;
            }
            else
            {
                item.IsHovered = false;
            }
        }
    }
    private void BuildMessageLayout()
	{
        // Follows the same steps as BuildPageLayout: clear, clamp, add items, then set hover. It
        // differs in the layout: captions and values are joined with a newline, and items sit at
        // fixed offsets around the viewport origin.
        menuItems.DropAll();
        if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1)
        {
            GameClient.ServerRegion = 0;
        }
        if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1)
        {
            GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
        }
        // With a status, the four items form a two-by-two grid, x at -38 or +38 and y at -98 or
        // -46. Without one, the three items lie in a row at x offsets -76, 0 and +76, all at y
        // -60.
        if (ClientSession.StatusText.Length > 0)
        {
            HeaderLabel.Name = Strings.HeaderCaption + "\n " + ClientSession.StatusText;
            HeaderLabel.Place(InputRouter.ViewportWidth - 38, InputRouter.ScaledHeight - 98, null, HeaderLabel.Name);
            HeaderLabel.LoadLines();
            menuItems.PushBack(HeaderLabel);
            PrimaryButton = new Unit(Strings.PrimaryCaption, 2, 0, this);
            PrimaryButton.Place(InputRouter.ViewportWidth + 38, InputRouter.ScaledHeight - 98, null, PrimaryButton.Name);
            PrimaryButton.LoadLines();
            menuItems.PushBack(PrimaryButton);
            ActionButton = new Unit(Strings.ActionCaption, 1, 0, this);
            ActionButton.Place(InputRouter.ViewportWidth - 38, InputRouter.ScaledHeight - 46, null, ActionButton.Name);
            ActionButton.LoadLines();
            menuItems.PushBack(ActionButton);
            DetailLabel.Name = Strings.DetailCaption + "\n" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
            DetailLabel.Place(InputRouter.ViewportWidth + 38, InputRouter.ScaledHeight - 46, null, DetailLabel.Name);
            DetailLabel.LoadLines();
            menuItems.PushBack(DetailLabel);
        }
        else
        {
            PrimaryButton = new Unit(Strings.PrimaryCaption, 2, 0, this);
            PrimaryButton.Place(InputRouter.ViewportWidth - 76, InputRouter.ScaledHeight - 60, null, PrimaryButton.Name);
            PrimaryButton.LoadLines();
            menuItems.PushBack(PrimaryButton);
            ActionButton = new Unit(Strings.ActionCaption, 1, 0, this);
            ActionButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - 60, null, ActionButton.Name);
            ActionButton.LoadLines();
            menuItems.PushBack(ActionButton);
            DetailLabel.Name = Strings.DetailCaption + "\n" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
            DetailLabel.Place(InputRouter.ViewportWidth + 76, InputRouter.ScaledHeight - 60, null, DetailLabel.Name);
            DetailLabel.LoadLines();
            menuItems.PushBack(DetailLabel);
        }
        // Index 0 marks the first item added: HeaderLabel when a status is present, otherwise
        // PrimaryButton.
        selectedIndex = 0;
        if (GameClient.IsTouchMode && !GameClient.HasFullAccess())
        {
            return;
        }
        // Counts with CountNullSafe and reads with LookupAt. The sibling builders use other count
        // and fetch calls on menuItems, but all of them walk the list by index in the same way.
        for (int index = 0; index < menuItems.CountNullSafe(); index++)
        {
            Unit item = (Unit)menuItems.LookupAt(index);
            if (index == selectedIndex)
            {
                item.IsHovered = true;
            }
            else
            {
                item.IsHovered = false;
            }
        }
    }
	public void HandleRankingOption()
	{
		// Only tests whether ReadFileBytesC returns null; the bytes are discarded. A non-null
		// result sends the login through LoginScreen using LeftMenuButton's text and the Bounds
		// text. Otherwise it shows the pilot dialog and rebuilds the main menu.
		if (TrigLookup.ReadFileBytesC("Ranking: ") != null)
		{
			// StartGuarding is called before OnRegisterResponse, so LoginScreen's state changes
			// before the response is handled.
			GameClient.LoginScreen.StartGuarding();
			GameClient.LoginScreen.OnRegisterResponse(true, 0, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
		}
		else
		{
			ShowPilotDialog(false);
            RebuildMainMenu();
		}
	}
	public void HandleMainOption()
	{
		// Differs from HandleRankingOption in three ways: it passes false as the first argument,
		// it takes the Bounds text with GetRawText, and its fallback reloads skill data and
		// rebuilds this screen's page layout.
		if (TrigLookup.ReadFileBytesC(" (chính)") != null)
		{
			GameClient.LoginScreen.StartGuarding();
			GameClient.LoginScreen.OnRegisterResponse(false, 0, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetRawText());
		}
		else
		{
			LoadSkillData(false);
            BuildPageLayout();
		}
	}
    private void BuildGameStartLayout()
    {
        // Same flow as the other builders. The four-item branch needs StatusText longer than one
        // character, so a one-character status gets the three-item layout.
        menuItems.ResetItems();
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
            HeaderLabel.Name = Strings.HeaderCaption + "Start Game" + ClientSession.StatusText;
            HeaderLabel.Spawn(InputRouter.ViewportWidth - 45, InputRouter.ScaledHeight - 51, null, HeaderLabel.Name);
            HeaderLabel.LoadLines();
            menuItems.AddItemTail(HeaderLabel);
            PrimaryButton = new Unit(Strings.PrimaryCaption, 7, 0, this);
            PrimaryButton.Spawn(InputRouter.ViewportWidth + 49, InputRouter.ScaledHeight - 67, null, PrimaryButton.Name);
            PrimaryButton.LoadLines();
            menuItems.AppendValue(PrimaryButton);
            ActionButton = new Unit(Strings.ActionCaption, 1, 0, this);
            ActionButton.Place(InputRouter.ViewportWidth - -38, InputRouter.ScaledHeight - -32, null, ActionButton.Name);
            ActionButton.LoadLines();
            menuItems.IncludeItem(ActionButton);
            DetailLabel.Name = Strings.DetailCaption + " " + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
            DetailLabel.Spawn(InputRouter.ViewportWidth + 18, InputRouter.ScaledHeight - 93, null, DetailLabel.Name);
            DetailLabel.LoadLines();
            menuItems.QueueItem(DetailLabel);
        }
        else
        {
            PrimaryButton = new Unit(Strings.PrimaryCaption, 8, 0, this);
            PrimaryButton.Place(InputRouter.ViewportWidth - -14, InputRouter.ScaledHeight - -14, null, PrimaryButton.Name);
            PrimaryButton.LoadLines();
            menuItems.AddTrailing(PrimaryButton);
            ActionButton = new Unit(Strings.ActionCaption, 0, 0, this);
            ActionButton.Spawn(InputRouter.ViewportWidth, InputRouter.ScaledHeight - 72, null, ActionButton.Name);
            ActionButton.LoadLines();
            menuItems.PushBack(ActionButton);
            DetailLabel.Name = Strings.DetailCaption + "You are currently blocking messages from strangers." + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
            DetailLabel.Place(InputRouter.ViewportWidth + 32, InputRouter.ScaledHeight - -107, null, DetailLabel.Name);
            DetailLabel.LoadLines();
            menuItems.PushBack(DetailLabel);
        }
        // Index 0 marks HeaderLabel in the four-item branch and PrimaryButton in the three-item
        // branch.
        selectedIndex = 0;
        if (GameClient.IsTouchMode && !GameClient.HasFullAccess())
        {
            return;
        }
        for (int index = 0; index < menuItems.CountSize(); index++)
        {
            Unit item = (Unit)menuItems.RetrieveAt(index);
            if (index == selectedIndex)
            {
                item.IsHovered = true;
            }
            else
            {
                item.IsHovered = false;
            }
        }
    }
    public void HandleSpeedOption()
    {
        // Follows the same found or fallback pattern as the other Handle methods. A found file
        // calls StartMoving and passes true and 1, while the fallback shows the navigator dialog
        // and rebuilds the preview list.
        if (TrigLookup.ReadFileBytesC("Speed: 3") != null)
        {
            GameClient.LoginScreen.StartMoving();
            GameClient.LoginScreen.OnRegisterResponse(true, 1, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetRawText());
        }
        else
        {
            ShowNavigatorDialog(true);
            RebuildPreviewList();
        }
    }
    public void ShowRelationship(bool force)
    {
        sbyte[] data = TrigLookup.ReadFileBytesC("/eff_inmap0.png");
        // The non-short-circuit OR returns only when no data was found and force is false. A
        // forced call goes on with data possibly null, and the try block below handles that.
        if (! (data != null | force))
        {
            return;
        }
        // Clears the character selection before any parsing, so it stays cleared even when parsing
        // fails.
        CharacterSelectScreen.SelectedSlot = -1;
        DisplayText = "MD relationship";
        try
        {
            // Any exception in the try block is caught, whether from the reader, the payload
            // constructor, ReadString or ReadSByte. DisplayText then takes the fallback literal,
            // and OnRegisterResponse is still called.
            AssetReader reader = new AssetReader(new BytePayload(data));
			DisplayText = reader.ReadString();
            // ServerIndex is only overwritten when more than 1 byte is left. The new
            // value is not range-checked here, and it is clamped only by the next layout build.
            if (reader.RemainingLength() > 1)
            {
                // ReadSByte yields a value from -128 to 127.
                GameClient.ServerIndex = reader.ReadSByte();
            }
        }
        catch (System.Exception)
        {
            DisplayText = "Đã sở hữu";
        }
        RuntimeUtils.LogEntry("");
        // Hands the parsed or fallback text to LoginScreen with false and 0 as the first two
        // arguments.
        GameClient.LoginScreen.OnRegisterResponse(false, 0, DisplayText, ".png");
    }
    public void HandleStarMatchOption()
    {
        if (TrigLookup.ReadFileBytesC("/interface/starmatch.png") != null)
        {
            GameClient.LoginScreen.StartJumping();
            GameClient.LoginScreen.OnRegisterResponse(false, 1, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
        }
        else
        {
            ShowBoatSkills(false);
            BuildSettingsPanel();
        }
    }
    public void ShowLevelUpNotice(bool force)
    {
        sbyte[] data = TrigLookup.ReadFileBytesC("Touch here to change focus");
        // Same guard as ShowRelationship: it returns only when the file is missing and the call is
        // not forced.
        if (! (data != null | force))
        {
            return;
        }
        CharacterSelectScreen.SelectedSlot = -1;
        DisplayText = "You level is up and your strength is increased. Open your inventory to take a look at your strength detail";
        try
        {
            AssetReader reader = new AssetReader(new BytePayload(data));
			DisplayText = reader.ReadString();
            // Here a single remaining byte is enough to update ServerIndex. ShowRelationship and
            // ShowLoginPrompt need more than one: with 1 byte left, this method reads it and they
            // skip it.
            if (reader.RemainingLength() > 0)
            {
                GameClient.ServerIndex = reader.ReadSByte();
            }
        }
        catch (System.Exception)
        {
            DisplayText = "Luffy 2";
        }
        RuntimeUtils.LogMessage("Diễn đàn");
        // Unlike ShowRelationship, it passes an empty string as the last argument.
        GameClient.LoginScreen.OnRegisterResponse(false, 0, DisplayText, "");
    }
    public void ShowLoginPrompt(bool force)
    {
        sbyte[] data = TrigLookup.ReadFileBytesC("");
        // Same flow as ShowRelationship with a different key, default text, log call and response
        // arguments. It passes true as the first argument to OnRegisterResponse.
        if (! (data != null | force))
        {
            return;
        }
        CharacterSelectScreen.SelectedSlot = -1;
        DisplayText = "Đăng nhập\ntài khoản";
        try
        {
            AssetReader reader = new AssetReader(new BytePayload(data));
			DisplayText = reader.ReadString();
            // Needs at least 2 remaining bytes, as in ShowRelationship.
            if (reader.RemainingLength() > 1)
            {
                GameClient.ServerIndex = reader.ReadSByte();
            }
        }
        catch (System.Exception)
        {
            DisplayText = "";
        }
        RuntimeUtils.LogWarning("Name and password is required");
        GameClient.LoginScreen.OnRegisterResponse(true, 0, DisplayText, "Skill level 10");
    }
    private void BuildHairInfoLayout()
	{
        // Another layout builder with the same clamp, add and hover steps. It starts from
        // FlushItems and uses its own positions and captions.
        menuItems.FlushItems();
        if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1)
        {
            GameClient.ServerRegion = 0;
        }
        if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1)
        {
            GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
        }
        // Needs StatusText longer than one character, as in BuildGameStartLayout.
        if (ClientSession.StatusText.Length > 1)
        {
            HeaderLabel.Name = Strings.HeaderCaption + "info hair e::" + ClientSession.StatusText;
            HeaderLabel.Place(InputRouter.ViewportWidth - 106, InputRouter.ScaledHeight - 64, null, HeaderLabel.Name);
            HeaderLabel.LoadLines();
            menuItems.AppendNode(HeaderLabel);
            PrimaryButton = new Unit(Strings.PrimaryCaption, 0, 1, this);
            PrimaryButton.Place(InputRouter.ViewportWidth + 53, InputRouter.ScaledHeight - 114, null, PrimaryButton.Name);
            PrimaryButton.LoadLines();
            menuItems.EnqueueItem(PrimaryButton);
            ActionButton = new Unit(Strings.ActionCaption, 1, 1, this);
            ActionButton.Place(InputRouter.ViewportWidth - 49, InputRouter.ScaledHeight - -90, null, ActionButton.Name);
            ActionButton.LoadLines();
            menuItems.PutItem(ActionButton);
            DetailLabel.Name = Strings.DetailCaption + ": " + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
            DetailLabel.Place(InputRouter.ViewportWidth + 25, InputRouter.ScaledHeight - 127, null, DetailLabel.Name);
            DetailLabel.LoadLines();
            menuItems.AppendValue(DetailLabel);
        }
        else
        {
            PrimaryButton = new Unit(Strings.PrimaryCaption, 0, 0, this);
            PrimaryButton.Place(InputRouter.ViewportWidth - 93, InputRouter.ScaledHeight - 49, null, PrimaryButton.Name);
            PrimaryButton.LoadLines();
            menuItems.AttachItem(PrimaryButton);
            ActionButton = new Unit(Strings.ActionCaption, 0, 0, this);
            ActionButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - -21, null, ActionButton.Name);
            ActionButton.LoadLines();
            menuItems.AddLast(ActionButton);
            DetailLabel.Name = Strings.DetailCaption + "Page " + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
            DetailLabel.Place(InputRouter.ViewportWidth + 37, InputRouter.ScaledHeight - 125, null, DetailLabel.Name);
            DetailLabel.LoadLines();
            menuItems.AttachItem(DetailLabel);
        }
        // Index 1 marks PrimaryButton when HeaderLabel is present and ActionButton when it is not.
        selectedIndex = 1;
        // The early return depends on IsRestricted rather than HasFullAccess. The hover loop is
        // skipped in touch mode whenever IsRestricted returns false.
        if (GameClient.IsTouchMode && !GameClient.IsRestricted())
        {
            return;
        }
        // Walks menuItems with CountDefault and FetchAt. Only the item at selectedIndex is marked
        // hovered.
        for (int index = 0; index < menuItems.CountDefault(); index++)
        {
            Unit item = (Unit)menuItems.FetchAt(index);
            if (index == selectedIndex)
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
    /// Overrides the GameState hook by setting PoseGroup and PoseFrame on GameClient to 2. Both are
    /// static fields, so the new pose applies to everything that reads them.
    /// </summary>
    public override void ApplyCrouchPose()
	{
        GameClient.PoseGroup = 2;
        GameClient.PoseFrame = 2;
    }
    public void HandleSubImageOption()
	{
		// Only a null check on the file bytes decides the branch. A found file calls StartMoving
		// and passes false and 0, with the Bounds text taken by GetText. The fallback shows the
		// item dialog and builds the password panel.
		if (TrigLookup.ReadFileBytesC("SUB_image") != null)
		{
			GameClient.LoginScreen.StartMoving();
			GameClient.LoginScreen.OnRegisterResponse(false, 0, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
		}
		else
		{
			ShowItemDialog(true);
            BuildPasswordPanel();
		}
	}
	/// <summary>
	/// Same shape as HandleSubImageOption. The login here is sent with the second argument set to
	/// 1, and the password is taken with GetText.
	/// </summary>
	public void HandlePkModeOption()
	{
		if (TrigLookup.ReadFileBytesC("Turn off PK Mode") != null)
		{
			GameClient.LoginScreen.StartMoving();
			GameClient.LoginScreen.OnRegisterResponse(false, 1, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
		}
		else
		{
			// The fallback shows the friend request dialog with true, then builds the cooldown
			// panel.
			ShowFriendRequestDialog(true);
            BuildCooldownPanel();
		}
	}
}
