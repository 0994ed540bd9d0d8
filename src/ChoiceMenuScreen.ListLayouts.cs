/*
 * Builds and rebuilds the menu's item list from the selected server group, and loads saved text
 * plus an optional level from stored byte files. The constructor settles GameClient.ServerIndex
 * against the active region's group, then creates the labels and lays out messages. Each Rebuild
 * method empties menuItems, clamps region and index, and places a header (only when
 * ClientSession.StatusText passes a length test), a primary button, an action button and a detail
 * label naming the chosen server entry. The load methods read a string and possibly an sbyte level
 * through AssetReader and pass the text to the login screen. The press handlers check for a stored
 * file first, then either forward to the login screen or reload data and rebuild a layout.
 */
using UnityEngine;

public partial class ChoiceMenuScreen : GameState {

	/// <summary>
	/// Holds the Unit entries of the current layout; every rebuild empties it and refills it, and
	/// the hover loops cast each entry back to Unit by position.
	/// </summary>
	private ObjectList menuItems = new ObjectList ();

	/// <summary>
	/// The level has to be settled (default or loaded, then clamped) before DetailLabel is built,
	/// because its text indexes ServerGroups with ServerIndex.
	/// </summary>
	public ChoiceMenuScreen () {
		// HeaderLabel starts with only the prefix; the rebuild methods later rename it so that it
		// includes ClientSession.StatusText.
		HeaderLabel = new Unit(Strings.HeaderPrefix, 0, 0, this);
		//
		ClientSession.StatusText = "";
		// check last level
		if (TrigLookup.ReadFileBytesC("MAIN_user_last") == null) {
			// set default for new user
			GameClient.ServerIndex = GameClient.ServerGroups [GameClient.ServerRegion].Length-1;
		} else {
			// load last level
			GameClient.Session.LoadLastUser();
		}
		// This clamp runs after both the default and the loaded branch, so a loaded level of 9
		// with a 4-entry group becomes 3.
		if (GameClient.ServerIndex >= GameClient.ServerGroups [GameClient.ServerRegion].Length)
			GameClient.ServerIndex = GameClient.ServerGroups [GameClient.ServerRegion].Length-1;
		//====
		CurrentItem = new Unit(Strings.ItemCaption, 3, this);
		// The newline puts the prefix and the server entry on separate lines of the label.
		DetailLabel = new Unit(Strings.DetailPrefix+"\n"+GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex], 4, this);
		// itemOffset grows by 38 for each entry beyond the first: a group of 5 gives 4*38 = 152,
		// and a group of 1 gives 0.
		itemOffset = (GameClient.ServerGroups [GameClient.ServerRegion].Length-1)*38;
		//
		BuildMessageLayout ();
		// A camera position of exactly 0 is treated as unset and replaced by
		// MainMenuScreen.DefaultScroll, so a real position of 0 is not kept through this
		// constructor.
		if (MainMenuScreen.CameraX == 0)
			MainMenuScreen.CameraX = MainMenuScreen.DefaultScroll;
	}

	/// <summary>
	/// With force false, a missing stored file makes this return without touching any state; with
	/// force true it goes ahead, and any failure while reading lands in the catch.
	/// </summary>
	public void LoadMainData(bool force)
	{
		sbyte[] vvv = TrigLookup.ReadFileBytesC("The right bar is showing all detail about potential points");
		if (vvv == null && force == false)
			return;
		// The selected character slot is reset to -1 before anything is read, so it is cleared
		// even when parsing fails.
		CharacterSelectScreen.SelectedSlot = -1; 
		// This placeholder is always overwritten, either by the stored string on success or by an
		// empty string in the catch.
		DisplayText = "    Sát thương chuẩn 12%";
		try
		{
			// The stored bytes are wrapped in a BytePayload and read in order: first a string,
			// then optionally one signed byte.
			AssetReader ooo = new AssetReader(new BytePayload(vvv));
			DisplayText = ooo.ReadString();
			// ServerIndex is replaced only when RemainingLength returns more than 1; otherwise the
			// earlier level stays. The value is not clamped here, so the list builders clamp it
			// later.
			if (ooo.RemainingLength() > 1) {
				GameClient.ServerIndex = ooo.ReadSByte(); //level
			}
		}
		catch (System.Exception)
		{
			DisplayText = "";
		}
		///
		RuntimeUtils.LogWarning("Main");
		// Passes true, 0, the resolved text and an empty fourth argument to the login screen, on
		// success and on failure alike.
		GameClient.LoginScreen.OnRegisterResponse(true,0,DisplayText,"");
	}
	
	/// <summary>
	/// When the stored file exists, the login screen starts guarding, receives the texts of its
	/// LeftMenuButton and Bounds, and the method returns before any local rebuild; otherwise skill
	/// data is loaded without forcing and the trade panel is built.
	/// </summary>
	public void OnSharePressed() 
	{
		///
		sbyte[] vvv = TrigLookup.ReadFileBytesC("mình + bạn");
		if (vvv != null) {
			GameClient.LoginScreen.StartGuarding();
			GameClient.LoginScreen.OnRegisterResponse(true,0, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
			return;
		} else {
			LoadSkillData(false);
			BuildTradePanel();
		}
	}
	
	/// <summary>
	/// Follows the same flow as LoadMainData, but responds with false and 1 plus a fixed fourth
	/// string.
	/// </summary>
	public void LoadRecordData(bool force)
	{
		sbyte[] vvv = TrigLookup.ReadFileBytesC("Master & D");
		if (vvv == null && force == false)
			return;
		
		CharacterSelectScreen.SelectedSlot = -1; 
		// As in LoadMainData, this initial text is always replaced, either by the string that was
		// read or by the fixed string in the catch.
		DisplayText = "Lấy dữ liệu thất bại vui lòng thử lại.";
		try
		{
			AssetReader ooo = new AssetReader(new BytePayload(vvv));
			DisplayText = ooo.ReadString();
			// The level is read only when RemainingLength is above 0.
			if (ooo.RemainingLength() > 0) {
				// A stored level of 2 becomes ServerIndex 2, and the next rebuild shows it if the
				// group has at least three entries.
				GameClient.ServerIndex = ooo.ReadSByte();
			}
		}
		catch (System.Exception)
		{
			// Unlike LoadMainData, a read failure leaves a fixed non-empty string here instead of
			// an empty one.
			DisplayText = "/bg/eff_sky0.png";
		}
		///
		RuntimeUtils.LogError("Thành tích cuối");
		GameClient.LoginScreen.OnRegisterResponse(false,1,DisplayText,"Tất cả chiêu thức");
	}
	
	/// <summary>
	/// The region is checked before the index because the index bound depends on which region's
	/// group is chosen.
	/// </summary>
	void RebuildSkillList () 
	{
		menuItems.EmptyList();
		// A region past the last group falls back to 0; for example, region 3 with 2 groups
		// becomes 0, and only then is the index clamped against that group.
		if (GameClient.ServerRegion > GameClient.ServerGroups.Length-1)
			GameClient.ServerRegion = 0;
		if (GameClient.ServerIndex > GameClient.ServerGroups [GameClient.ServerRegion].Length-1)
			GameClient.ServerIndex = GameClient.ServerGroups [GameClient.ServerRegion].Length-1;
		// Any non-empty StatusText selects the header layout here, while RebuildStoneList and
		// RebuildMasterList need at least two characters.
		if (ClientSession.StatusText.Length > 0) {
			HeaderLabel.Name = Strings.HeaderPrefix +"et13" + ClientSession.StatusText;
			HeaderLabel.Place (InputRouter.ViewportWidth + 18, InputRouter.ScaledHeight + 103, null, HeaderLabel.Name);
			HeaderLabel.LoadLines();
			menuItems.EnlistItem (HeaderLabel);

			// PrimaryButton and ActionButton are new Units on every rebuild and replace the
			// previous ones, whereas HeaderLabel and DetailLabel keep their constructor instances.
			PrimaryButton = new Unit(Strings.ButtonCaption, 3, 0, this);
			PrimaryButton.Place (InputRouter.ViewportWidth + 95, InputRouter.ScaledHeight - 113, null, PrimaryButton.Name);
			PrimaryButton.LoadLines();
			menuItems.AddEntry (PrimaryButton);

			ActionButton = new Unit(Strings.ActionCaption, 1, 0, this);
			ActionButton.Place (InputRouter.ViewportWidth + 27, InputRouter.ScaledHeight - 18, null, ActionButton.Name);
			ActionButton.LoadLines();
			
			menuItems.EnlistItem (ActionButton);

			// select
			DetailLabel.Name = Strings.DetailPrefix + "Select" + GameClient.ServerGroups [GameClient.ServerRegion] [GameClient.ServerIndex];
			// DetailLabel is only renamed and repositioned, so the instance built in the
			// constructor must exist before any rebuild runs.
			DetailLabel.Spawn (InputRouter.ViewportWidth + 59, InputRouter.ScaledHeight - 120, null, DetailLabel.Name);
			DetailLabel.LoadLines();
			menuItems.IncludeItem (DetailLabel);
		} else
		{
			PrimaryButton = new Unit(Strings.ButtonCaption, 5, 0, this);
			PrimaryButton.Place(InputRouter.ViewportWidth + 2, InputRouter.ScaledHeight - 51, null, PrimaryButton.Name);
			PrimaryButton.LoadLines();
			menuItems.PutItem (PrimaryButton);

			ActionButton = new Unit(Strings.ActionCaption, 1, 1, this);
			ActionButton.Spawn (InputRouter.ViewportWidth, InputRouter.ScaledHeight + 13, null, ActionButton.Name);
			ActionButton.LoadLines();
			menuItems.PutItem (ActionButton);

			// select
			DetailLabel.Name = Strings.DetailPrefix+""+ GameClient.ServerGroups [GameClient.ServerRegion] [GameClient.ServerIndex];
			DetailLabel.Place(InputRouter.ViewportWidth + 73, InputRouter.ScaledHeight - 17, null, DetailLabel.Name);
			DetailLabel.LoadLines();
			menuItems.SuffixItem (DetailLabel);
		}
		
		// selectedIndex is reset to 0 on each rebuild, so an earlier selection is not carried
		// over.
		selectedIndex = 0;
		// In touch mode without full access the method returns here, and this method sets no hover
		// flags.
		if (GameClient.IsTouchMode && GameClient.HasFullAccess () == false)
			return;
		// Marks the entry at selectedIndex as hovered and clears the rest; with selectedIndex 0,
		// only entry 0 is hovered.
		for (int covt = 0; covt < menuItems.CountFallback (); covt+=1) {
			Unit oo = (Unit)menuItems.GetEntryAt (covt);
			if (covt == selectedIndex)
				oo.IsHovered = true;
			else
				oo.IsHovered = false;
		}
	}
	
	/// <summary>
	/// If the stored file is present, the login screen starts moving and HandleConnectionResult
	/// gets true, 1 and its two current texts; otherwise main data is loaded with force, so its
	/// response is sent even without a file, and the message layout is rebuilt.
	/// </summary>
	public void OnPurchaseClicked() 
	{
		///
		sbyte[] vvv = TrigLookup.ReadFileBytesC("Do you want to buy ");
		if (vvv != null) {
			GameClient.LoginScreen.StartMoving();
			GameClient.LoginScreen.HandleConnectionResult(true,1, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
			return;
		} else {
			LoadMainData(true);
			BuildMessageLayout();
		}
	}
	
	/// <summary>
	/// Follows the same clamp-then-place order as RebuildSkillList, with a stricter header test and
	/// a different starting selection.
	/// </summary>
	void RebuildStoneList () 
	{
		menuItems.ClearContents();
		if (GameClient.ServerRegion > GameClient.ServerGroups.Length-1)
			GameClient.ServerRegion = 0;
		if (GameClient.ServerIndex > GameClient.ServerGroups [GameClient.ServerRegion].Length-1)
			GameClient.ServerIndex = GameClient.ServerGroups [GameClient.ServerRegion].Length-1;
		// A StatusText of one character counts as no status here and takes the layout without a
		// header.
		if (ClientSession.StatusText.Length > 1) {
			HeaderLabel.Name = Strings.HeaderPrefix +"--- Inlay Stone ---" + ClientSession.StatusText;
			HeaderLabel.Spawn (InputRouter.ViewportWidth + 56, InputRouter.ScaledHeight + 125, null, HeaderLabel.Name);
			HeaderLabel.LoadLines ();
			menuItems.QueueItem (HeaderLabel);
			
			PrimaryButton = new Unit(Strings.ButtonCaption, 4, 1, this);
			PrimaryButton.Place (InputRouter.ViewportWidth + 97, InputRouter.ScaledHeight - 51, null, PrimaryButton.Name);
			PrimaryButton.LoadLines ();
			menuItems.AddItemTail (PrimaryButton);
			
			ActionButton = new Unit(Strings.ActionCaption, 1, 0, this);
			ActionButton.Place (InputRouter.ViewportWidth + 111, InputRouter.ScaledHeight - 106, null, ActionButton.Name);
			ActionButton.LoadLines ();
			menuItems.PutItem (ActionButton);

			
			// select
			DetailLabel.Name = Strings.DetailPrefix + "R" + GameClient.ServerGroups [GameClient.ServerRegion] [GameClient.ServerIndex];
			DetailLabel.Place (InputRouter.ViewportWidth + 74, InputRouter.ScaledHeight - 43, null, DetailLabel.Name);
			DetailLabel.LoadLines ();
			menuItems.AttachItem (DetailLabel);
		} else
		{
			PrimaryButton = new Unit(Strings.ButtonCaption, 0, 0, this);
			PrimaryButton.Place (InputRouter.ViewportWidth - 7, InputRouter.ScaledHeight - 101, null, PrimaryButton.Name);
			PrimaryButton.LoadLines ();
			menuItems.AppendItem (PrimaryButton);
			
			ActionButton = new Unit(Strings.ActionCaption, 0, 1, this);
			ActionButton.Place (InputRouter.ViewportWidth, InputRouter.ScaledHeight + 75, null, ActionButton.Name);
			ActionButton.LoadLines ();
			menuItems.AddEntry (ActionButton);
			// select
			DetailLabel.Name = Strings.DetailPrefix+""+ GameClient.ServerGroups [GameClient.ServerRegion] [GameClient.ServerIndex];
			DetailLabel.Spawn (InputRouter.ViewportWidth + -81, InputRouter.ScaledHeight - 60, null, DetailLabel.Name);
			DetailLabel.LoadLines ();
			menuItems.PutItem (DetailLabel);
		}
		
		// Selection starts at index 1, not 0, so the loop below hovers the second entry.
		selectedIndex = 1;
		if (GameClient.IsTouchMode && GameClient.HasFullAccess () == false)
			return;
		// Every item's hover flag is set by this loop, so only the selected item is hovered.
		for (int covt = 0; covt < menuItems.CountSize (); covt+=1) {
			Unit oo = (Unit)menuItems.SelectAt (covt);
			if (covt == selectedIndex)
				oo.IsHovered = true;
			else
				oo.IsHovered = false;
		}
	}

	/// <summary>
	/// When a stored file is present, this forwards to the login screen's StartIdle and
	/// ApplyConnection and returns; otherwise it shows the load dialog with true and rebuilds the
	/// skill list.
	/// </summary>
	public void OnSelectPressed() 
	{
		///
		sbyte[] vvv = TrigLookup.ReadFileBytesC(" ");
		if (vvv != null) {
			GameClient.LoginScreen.StartIdle();
			GameClient.LoginScreen.ApplyConnection(true,1, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
			return;
		} else {
			ShowLoadDialog(true);
			RebuildSkillList();
		}
	}
	
	/// <summary>
	/// Uses the same structure as the other rebuilds; the header appears only when StatusText is
	/// longer than one character.
	/// </summary>
	void RebuildMasterList () 
	{
		menuItems.WipeAll();
		// An out-of-range region falls back to index 0 here, as in the other lists.
		if (GameClient.ServerRegion > GameClient.ServerGroups.Length-1)
			GameClient.ServerRegion = 0;
		if (GameClient.ServerIndex > GameClient.ServerGroups [GameClient.ServerRegion].Length-1)
			GameClient.ServerIndex = GameClient.ServerGroups [GameClient.ServerRegion].Length-1;
		if (ClientSession.StatusText.Length > 1) {
			HeaderLabel.Name = Strings.HeaderPrefix +"Ra ngoài thử xem kỹ năng chúng ta tới đâu rồi nào." + ClientSession.StatusText;
			HeaderLabel.Spawn (InputRouter.ViewportWidth - 70, InputRouter.ScaledHeight + 127, null, HeaderLabel.Name);
			HeaderLabel.LoadLines ();
			menuItems.AddTrailing (HeaderLabel);
			
			PrimaryButton = new Unit(Strings.ButtonCaption, 7, 1, this);
			PrimaryButton.Place (InputRouter.ViewportWidth + -108, InputRouter.ScaledHeight + 104, null, PrimaryButton.Name);
			PrimaryButton.LoadLines ();
			menuItems.AddItemTail (PrimaryButton);
			
			ActionButton = new Unit(Strings.ActionCaption, 0, 0, this);
			ActionButton.Place (InputRouter.ViewportWidth + 81, InputRouter.ScaledHeight - 21, null, ActionButton.Name);
			ActionButton.LoadLines ();
			menuItems.AddLast (ActionButton);
			// select
			DetailLabel.Name = Strings.DetailPrefix+""+ GameClient.ServerGroups [GameClient.ServerRegion] [GameClient.ServerIndex];
			DetailLabel.Spawn (InputRouter.ViewportWidth + 51, InputRouter.ScaledHeight + 56, null, DetailLabel.Name);
			DetailLabel.LoadLines ();
			menuItems.QueueItem (DetailLabel);
		} else
		{
			PrimaryButton = new Unit(Strings.ButtonCaption, 1, 1, this);
			PrimaryButton.Place (InputRouter.ViewportWidth - 99, InputRouter.ScaledHeight - 41, null, PrimaryButton.Name);
			PrimaryButton.LoadLines ();
			menuItems.SuffixItem (PrimaryButton);
			
			ActionButton = new Unit(Strings.ActionCaption, 1, 0, this);
			ActionButton.Place (InputRouter.ViewportWidth, InputRouter.ScaledHeight + 76, null, ActionButton.Name);
			ActionButton.LoadLines ();
			menuItems.QueueItem (ActionButton);
			// select
			DetailLabel.Name = Strings.DetailPrefix + "Sư phụ" + GameClient.ServerGroups [GameClient.ServerRegion] [GameClient.ServerIndex];
			DetailLabel.Place (InputRouter.ViewportWidth + 85, InputRouter.ScaledHeight - 96, null, DetailLabel.Name);
			DetailLabel.LoadLines();
			menuItems.AddTrailing (DetailLabel);
		}
		
		// The reset happens before the touch-mode check, so the selection goes back to 0 even when
		// the hover loop is skipped.
		selectedIndex = 0;
		// This gate uses IsRestricted, whereas the other lists use HasFullAccess or
		// HasFullAccess.
		if (GameClient.IsTouchMode && GameClient.IsRestricted () == false)
			return;
		// Only the selected item ends up hovered.
		for (int covt = 0; covt < menuItems.GetItemCount (); covt++) {
			// Each entry is cast to Unit, so any other object type in menuItems would throw
			// InvalidCastException here.
			Unit oo = (Unit)menuItems.PickAt (covt);
			if (covt == selectedIndex)
				oo.IsHovered = true;
			else
				oo.IsHovered = false;
		}
	}

	/// <summary>
	/// Uses the same clamp-then-place order; as in RebuildSkillList, any non-empty StatusText adds
	/// the header.
	/// </summary>
	void RebuildPreviewList () 
	{
		menuItems.EmptyList();
		// The fallback region is 0, as in RebuildMasterList.
		if (GameClient.ServerRegion > GameClient.ServerGroups.Length-1)
			GameClient.ServerRegion = 0;
		if (GameClient.ServerIndex > GameClient.ServerGroups [GameClient.ServerRegion].Length-1)
			GameClient.ServerIndex = GameClient.ServerGroups [GameClient.ServerRegion].Length-1;
		if (ClientSession.StatusText.Length > 0) {
			HeaderLabel.Name = Strings.HeaderPrefix + "" + ClientSession.StatusText;
			HeaderLabel.Place (InputRouter.ViewportWidth - 101, InputRouter.ScaledHeight - 38, null, HeaderLabel.Name);
			HeaderLabel.LoadLines();
			menuItems.PushBack (HeaderLabel);
			
			PrimaryButton = new Unit(Strings.ButtonCaption, 7, 1, this);
			PrimaryButton.Spawn (InputRouter.ViewportWidth + -121, InputRouter.ScaledHeight + 76, null, PrimaryButton.Name);
			PrimaryButton.LoadLines ();
			menuItems.AppendItem (PrimaryButton);
			
			ActionButton = new Unit(Strings.ActionCaption, 0, 0, this);
			ActionButton.Place (InputRouter.ViewportWidth + 52, InputRouter.ScaledHeight - 9, null, ActionButton.Name);
			ActionButton.LoadLines();
			menuItems.PutItem (ActionButton);
			// select
			DetailLabel.Name = Strings.DetailPrefix + "hinhkhonglo" + GameClient.ServerGroups [GameClient.ServerRegion] [GameClient.ServerIndex];
			DetailLabel.Place (InputRouter.ViewportWidth + 53, InputRouter.ScaledHeight - 6, null, DetailLabel.Name);
			DetailLabel.LoadLines();
			menuItems.AppendNode (DetailLabel);
		} else
		{
			PrimaryButton = new Unit(Strings.ButtonCaption, 4, 0, this);
			PrimaryButton.Place (InputRouter.ViewportWidth - 48, InputRouter.ScaledHeight + 37, null, PrimaryButton.Name);
			PrimaryButton.LoadLines ();
			menuItems.QueueItem (PrimaryButton);
			
			ActionButton = new Unit(Strings.ActionCaption, 0, 1, this);
			ActionButton.Place (InputRouter.ViewportWidth, InputRouter.ScaledHeight - 31, null, ActionButton.Name);
			ActionButton.LoadLines ();
			menuItems.AddEndNode (ActionButton);
			// select
			DetailLabel.Name = Strings.DetailPrefix + "/bg/b16" + GameClient.ServerGroups [GameClient.ServerRegion] [GameClient.ServerIndex];
			DetailLabel.Place (InputRouter.ViewportWidth + -118, InputRouter.ScaledHeight - 50, null, DetailLabel.Name);
			DetailLabel.LoadLines();
			menuItems.QueueItem (DetailLabel);
		}
		
		selectedIndex = 0;
		// In touch mode without full access the hover pass is skipped, as in RebuildSkillList and
		// RebuildStoneList.
		if (GameClient.IsTouchMode && GameClient.HasFullAccess () == false)
			return;
		// Only the entry at index 0 ends up hovered, and every other entry is cleared.
		for (int covt = 0; covt < menuItems.TotalCount (); covt+=1) {
			Unit oo = (Unit)menuItems.GetEntryAt (covt);
			if (covt == selectedIndex)
				oo.IsHovered = true;
			else
				oo.IsHovered = false;
		}
	}
}
