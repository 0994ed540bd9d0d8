/*
 * Reads game packets from a CipherContext message and writes the values into shared static game
 * state: actors, the player's equipment, market tabs, the wheel panel, clan data and lookup
 * tables. Each handler reads fields in a fixed sequence, so the order of reads in a method defines
 * the field layout that method expects. Every method wraps its reads in a try/catch that discards
 * the exception, so a short or malformed message stops the handler partway and leaves any earlier
 * assignments in place. ReadMemberInfo and ReadBattleResult return the object they build, which is
 * null if the first read fails and partly filled if a later read fails.
 */
using UnityEngine;

public partial class GamePacketHandler : FrameRenderer
{
	/// <summary>
	/// Finds the actor by id and type and returns without reading further if none is found. It then
	/// reads the current and max values and one gem short per slot, and stores the gem array
	/// through one of two setters chosen by the entry type. For each slot, a flag byte of 1 means a
	/// full item record follows, but that record is read only when the actor is the local player.
	/// If the player was updated, it refreshes the inventory UI. Up to four optional trailing
	/// shorts are then read.
	/// </summary>
	public void HandleUnitCommand(CipherContext message)
	{
		try
		{
			short entry_id = message.GetScheduleAlt().ReadInt16Value();
			sbyte entry_type = message.GetScheduleAlt().ReadRawSByte();
			Actor3 castItemEntry = Actor3.Find(entry_id, entry_type);
			if (castItemEntry == null)
			{
				return;
			}
			short cur_durability = message.GetScheduleAlt().ReadInt16Value();
			castItemEntry.SetCurrentValue(cur_durability);
			castItemEntry.SetMaxValue(message.GetScheduleAlt().ReadInt16Value());
			sbyte block_count = message.GetScheduleAlt().ReadRawSByte();
			// A negative block_count makes this allocation throw, and the outer catch ends the
			// handler before any gem slots are applied.
			short[] gem_array = new short[block_count];
			int i;
			for (i = 0; i < gem_array.Length; i++)
			{
				gem_array[i] = -1;
			}
			for (i = 0; i < block_count; i++)
			{
				sbyte n0 = message.GetScheduleAlt().ReadRawSByte();
				if (n0 == 1 && castItemEntry == GameScreen.Player)
				{
					GameItem item = ReadItemData(message, false);
					// The equipment key is the slot index as a string, so the third slot is stored
					// under "2". Only an item whose SlotType is 1 updates the player's
					// MainEnhancement.
					GameScreen.Player.EquippedItems.SetValue(string.Empty + i, item);
					if (item.SlotType == 1)
					{
						GameScreen.Player.MainEnhancement = item.Enhancement;
					}
				}
				gem_array[i] = message.GetScheduleAlt().ReadInt16Value();
			}
			// Entry type 1 goes through SetGemSlots and every other type goes through
			// SetGemSlotsAlt.
			if (entry_type == 1)
			{
				castItemEntry.SetGemSlots(gem_array);
			}
			else
			{
				castItemEntry.SetGemSlotsAlt(gem_array);
			}
			// UI refresh happens only for the local player. Inventory tabs are refreshed at once
			// when that screen is showing, and TabScreen.RefreshPending flags the rest for a later
			// refresh.
			if (castItemEntry == GameScreen.Player)
			{
				if (GameClient.CurrentScreen == GameClient.InventoryScreen)
				{
					for (i = 0; i < GameClient.InventoryScreen.TabsList.CountNullSafe(); i++)
					{
						((TextStyle)GameClient.InventoryScreen.TabsList.LookupAt(i)).RefreshSlotStates();
					}
				}
				TabScreen.RefreshPending = true;
				CraftRecipe.RefreshKindThreeStates(false);
			}
			// Each trailing short has its own try, so a message that ends early does not abort the
			// handler. For example, with only two extra shorts, n1 and n2 are read and n3 and n4
			// stay -1. Each setter is called even when its read failed.
			short n1 = -1;
			try
			{
				n1 = message.GetScheduleAlt().ReadInt16Value();
			}
			catch (System.Exception)
			{
				n1 = -1;
			}
			castItemEntry.SetExtraValue1(n1);
			short n2 = -1;
			try
			{
				n2 = message.GetScheduleAlt().ReadInt16Value();
			}
			catch (System.Exception)
			{
				n2 = -1;
			}
			castItemEntry.SetExtraValue2(n2);
			short n3 = -1;
			try
			{
				n3 = message.GetScheduleAlt().ReadInt16Value();
			}
			catch (System.Exception)
			{
				n3 = -1;
			}
			castItemEntry.SetExtraValue3(n3);
			short n4 = -1;
			try
			{
				n4 = message.GetScheduleAlt().ReadInt16Value();
			}
			catch (System.Exception)
			{
				n4 = -1;
			}
			castItemEntry.SetExtraValue4(n4);
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Saves the received string together with the current server index under "MAIN_frist_login".
	/// It then calls ReleaseBridgeHandle on the stored "MAIN_user_pass" and "MAIN_user_last"
	/// entries and clears the login screen fields and the session status text.
	/// </summary>
	public void HandleLogin(CipherContext message)
	{
		try
		{
			string str = message.GetScheduleAlt().ReadString();
			RuntimeUtils.LogEntry("CMd -57 team str received");
			DataHolder holder = new DataHolder();
			SyncedValueWriter writer = new SyncedValueWriter(holder);
			// The text is written before the server index byte, so the saved bytes hold the string
			// first.
			writer.SetText(str);
			writer.SetSByteDirect((sbyte)GameClient.ServerIndex);
			// The holder's bytes are saved before writer.ClearPending runs.
			TrigLookup.WriteFileSafeG("MAIN_frist_login", holder.GetData());
			writer.ClearPending();
			GameLauncher.ReleaseBridgeHandle("MAIN_user_pass");
			GameClient.LoginScreen.LeftMenuButton.SetText(string.Empty);
			GameClient.LoginScreen.Bounds.SetText(string.Empty);
			GameLauncher.ReleaseBridgeHandle("MAIN_user_last");
			ClientSession.StatusText = string.Empty;
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Builds a QuestNode whose Kind is always 0. If the first read throws, null is returned, and a
	/// later failure returns the node filled up to that point.
	/// </summary>
	private QuestNode ReadMemberInfo(CipherContext message)
	{
		QuestNode member = null;
		try
		{
			member = new QuestNode(message.GetScheduleAlt().ReadInt16Value());
			member.Kind = 0;
			member.Rank = message.GetScheduleAlt().ReadRawSByte();
			member.Tier = message.GetScheduleAlt().ReadRawSByte();
			member.Title = message.GetScheduleAlt().ReadString();
			member.TargetId = message.GetScheduleAlt().ReadInt16Value();
			member.Description = message.GetScheduleAlt().ReadString();
			// The condition byte is read before the Label string but turned into a ValueDisplay
			// only afterwards, so the wire order is byte then Label.
			sbyte n = message.GetScheduleAlt().ReadRawSByte();
			member.Label = message.GetScheduleAlt().ReadString();
			ValueDisplay display = new ValueDisplay(n);
			member.Conditions.PushBack(display);
			member.Note = message.GetScheduleAlt().ReadString();
			member.Level = message.GetScheduleAlt().ReadInt16Value();
		}
		catch (System.Exception)
		{
		}
		return member;
	}

	/// <summary>
	/// The first byte selects the subcommand. 6 builds the market tab screen, 2 and 122 fill a tab
	/// of that screen with listings, and 7 opens an item list overlay. Other values are ignored.
	/// </summary>
	public void HandleWorldState(CipherContext message)
	{
		try
		{
			sbyte cmd = message.GetScheduleReserve().ReadSByte();
			switch (cmd)
			{
			case 6:
			{
				// The "/ 1" leaves the value unchanged. For example, a viewport of 800 and a
				// PanelWidth of 300 give 422, and any negative result is clamped to 0.
				int maxHomeX = InputRouter.ViewportWidth - (TextStyle.PanelWidth + 78) / 1;
				if (maxHomeX < 1)
				{
					maxHomeX = 0;
				}
				GameClient.TertiaryTabs = new TabScreen(maxHomeX, 0);
				ObjectList tabs = new ObjectList();
				ItemListPanel tab1 = new ItemListPanel(Strings.MarketTab1, null, GameClient.TertiaryTabs, 1);
				tabs.AppendItem(tab1);
				// The list is bound after the first tab is added, and the remaining tabs and the
				// combat menu are added to that same list object afterwards.
				GameClient.TertiaryTabs.BindTabListFirstAlt(tabs);
				ItemListPanel tab2 = new ItemListPanel(Strings.MarketTab2, null, GameClient.TertiaryTabs, 0);
				tabs.AttachItem(tab2);
				ItemListPanel tab3 = new ItemListPanel(Strings.MarketTab3, null, GameClient.TertiaryTabs, 4);
				tabs.QueueItem(tab3);
				ItemListPanel tab4 = new ItemListPanel(Strings.MarketTab4, null, GameClient.TertiaryTabs, 3);
				tabs.PushItem(tab4);
				ItemListPanel tab5 = new ItemListPanel(Strings.MarketTab5, null, GameClient.TertiaryTabs, 3);
				tabs.EnqueueItem(tab5);
				ItemListPanel tab6 = new ItemListPanel(Strings.MarketTab6, null, GameClient.TertiaryTabs, 6);
				tabs.AppendItem(tab6);
				GameClient.TertiaryCombatMenu = new CombatScreen(Strings.MarketTitle, Actor.EventList, 3, maxHomeX);
				// The combat menu's controls are created before it joins the tab list.
				GameClient.TertiaryCombatMenu.CreateControls();
				tabs.QueueItem(GameClient.TertiaryCombatMenu);
				// SelectedIndex is set to 0 before the screen is entered so that
				// SelectTabAtCurrentIndex opens the first tab.
				GameClient.TertiaryTabs.SelectedIndex = 0;
				GameClient.TertiaryTabs.EnterCrouchFromState(GameClient.MainGameScreen);
				GameClient.TertiaryTabs.SelectTabAtCurrentIndex();
				GameClient.TertiaryTabs.CanHoldOnInput(1);
				break;
			}
			case 2:
			{
				// Listings are dropped until case 6 has created TertiaryTabs, and the rest of the
				// message is then left unread.
				if (GameClient.TertiaryTabs == null)
				{
					break;
				}
				sbyte tabId = message.GetScheduleHandle().ReadSByte();
				// Each listing is laid out as an item record, an int32 listing id, an int32 value
				// passed to SetSelectedValue, and a stage byte.
				short block_count = message.GetScheduleAlt().ReadInt16BigEndian();
				ObjectList items = new ObjectList();
				for (short i = 0; i < block_count; i++)
				{
					GameItem item = ReadItemData(message, false);
					item.ListingId = message.GetScheduleAux().ReadInt32BigEndian();
					item.SetSelectedValue(message.GetScheduleAux().ReadInt32BigEndian());
					item.Stage = message.GetScheduleSpare().ReadSByte();
					items.AddEntry(item);
				}
				GameClient.TertiaryTabs.ApplyToTabIdFromCount(tabId, items);
				break;
			}
			case 7:
			{
				// Index 0 keeps the default 0 and the rest become 1, so a slotCount of 4 gives {0,
				// 1, 1, 1}.
				sbyte slotCount = message.GetScheduleAux().ReadSByte();
				sbyte[] slotStates = new sbyte[slotCount];
				for (int i = 1; i < slotCount; i++)
				{
					slotStates[i] = 1;
				}
				ItemListMenu menu = new ItemListMenu();
				menu.ConfigureUntitledPage2(slotStates, 1);
				GameClient.SetOverlayDialog(menu);
				break;
			}
			case 122:
			{
				if (GameClient.TertiaryTabs == null)
				{
					break;
				}
				sbyte page_index = message.GetScheduleHandle().ReadSByte();
				short count = message.GetScheduleTail().ReadInt16BigEndian();
				ObjectList items = new ObjectList();
				for (int j = 0; j < count; j++)
				{
					sbyte gridtype = message.GetActiveSchedule().ReadRawSByte();
					GameItem item = null;
					// A grid type of 5 is read as character info, and any other value is passed to
					// ReadItem as the type.
					item = ((gridtype != 5) ? ReadItem(message, gridtype) : ReadCharacterInfo(message, false));
					item.ListingId = message.GetScheduleTail().ReadInt32BigEndian();
					int MAXPrice = message.GetSchedulePrimary().ReadInt32BigEndian();
					item.SetSelectedValue(MAXPrice);
					item.Stage = message.GetScheduleSecondary().ReadRawSByte();
					items.PutItem(item);
				}
				GameClient.TertiaryTabs.ApplyToTabIdFromOneEnd(page_index, items);
				break;
			}
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Moves an actor that exists and is not removed. ApplyPosition runs only after both
	/// coordinates are set. If no such actor exists, the coordinates are not read.
	/// </summary>
	public void HandleUnitUpdate(CipherContext message)
	{
		try
		{
			short entry_id = message.GetScheduleAlt().ReadInt16Value();
			sbyte entry_type = message.GetScheduleAlt().ReadRawSByte();
			Actor3 actor = Actor3.Find(entry_id, entry_type);
			if (actor != null && !actor.IsRemoved)
			{
				actor.PositionX = message.GetScheduleAlt().ReadInt32BigEndian();
				actor.PositionY = message.GetScheduleAlt().ReadInt32BigEndian();
				actor.ApplyPosition();
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// The first byte selects the action. 0 creates a fresh WheelPanel with a title, sends a
	/// one-byte reply and starts an empty WheelItems list. 1 replaces the wheel items and slot
	/// states, and 2 selects a slot. Cases 1 and 2 work on the panel and list that case 0 set up.
	/// </summary>
	public void HandleItemUpdate(CipherContext message)
	{
		try
		{
			sbyte rt = message.GetScheduleAlt().ReadRawSByte();
			switch (rt)
			{
			case 0:
				WheelPanel.Instance = new WheelPanel();
				WheelPanel.Instance.Title = message.GetScheduleAlt().ReadString();
				WheelPanel.Instance.EnterIdleFromState(GameClient.MainGameScreen);
				WheelPanel.Instance.SelectedItem = null;
				GameActionSender.GetInstance().SendSbyteM(1);
				GameScreen2.WheelItems = new ObjectList();
				break;
			case 1:
			{
				GameScreen2.WheelItems.DropAll();
				sbyte count = message.GetScheduleAlt().ReadRawSByte();
				sbyte[] slotStates = new sbyte[count];
				short index = 0;
				while (index < count)
				{
					// Each entry is read as a type byte, a kind byte, a short, an int32 amount and
					// a slot state byte. The GameItem constructor takes these in a different order
					// from how they are read.
					sbyte type_id0 = message.GetScheduleAlt().ReadRawSByte();
					sbyte kind = message.GetScheduleAlt().ReadRawSByte();
					short gem_prop = message.GetScheduleAlt().ReadInt16Value();
					int amount = message.GetScheduleAlt().ReadInt32BigEndian();
					GameItem entry = new GameItem(kind, gem_prop, type_id0, amount);
					GameScreen2.WheelItems.PushBack(entry);
					sbyte slotState = message.GetScheduleAlt().ReadRawSByte();
					slotStates[index] = slotState;
					index++;
				}
				WheelPanel.Instance.LoadSlotStates02(slotStates);
				WheelPanel.Instance.RefreshSlots();
				break;
			}
			case 2:
			{
				sbyte slot = message.GetScheduleAlt().ReadRawSByte();
				WheelPanel.Instance.SelectSlot03(slot);
				break;
			}
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// The command byte and Actor.PathStep are read for every command before the switch.
	/// </summary>
	public void HandleListUpdate(CipherContext message)
	{
		try
		{
			sbyte cmd = message.GetScheduleAlt().ReadRawSByte();
			Actor.PathStep = message.GetScheduleAlt().ReadInt16Value();
			switch (cmd)
			{
			case 0:
			{
				Actor.MaxLevelAttributeList.DropAll();
				ObjectList entries = new ObjectList();
				sbyte count = message.GetScheduleAlt().ReadRawSByte();
				int index = 0;
				while (index < count)
				{
					// C# evaluates arguments left to right, so the reads happen as short, string,
					// short, short in the order they appear.
					MenuEntry2 entry = new MenuEntry2(message.GetScheduleAlt().ReadInt16Value(), message.GetScheduleAlt().ReadString(), message.GetScheduleAlt().ReadInt16Value(), message.GetScheduleAlt().ReadInt16Value());
					entries.PushBack(entry);
					index++;
				}
				// The new list replaces the old one only after all entries are read, so a failed
				// read leaves the old list emptied by DropAll.
				Actor.MaxLevelAttributeList = entries;
				break;
			}
			case 1:
			{
				// A rank short is read for each entry whose Index matches. When no entry matches,
				// none is read, and when two entries match, two are read.
				short entryIndex = message.GetScheduleAlt().ReadInt16Value();
				if (Actor.MaxLevelAttributeList != null)
				{
					for (int i = 0; i < Actor.MaxLevelAttributeList.CountNullSafe(); i++)
					{
						MenuEntry2 menuEntry = (MenuEntry2)Actor.MaxLevelAttributeList.LookupAt(i);
						if (menuEntry.Index == entryIndex)
						{
							menuEntry.Rank = message.GetScheduleAlt().ReadInt16Value();
						}
					}
				}
				break;
			}
			case 2:
				ItemListMenu2.GetMenuInstance().RebuildListLayoutTwelve();
				ItemListMenu2.GetMenuInstance().EnterIdleFromState(GameClient.MainGameScreen);
				break;
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Reads an int32 length and then that many bytes. The bytes are parsed into object templates
	/// and then saved as "dataItemMap", so a parse failure skips the save, and a negative length
	/// throws before anything is read.
	/// </summary>
	private void ReadDataItemMap(CipherContext message)
	{
		try
		{
			sbyte[] data = new sbyte[message.GetScheduleAlt().ReadInt32BigEndian()];
			message.GetScheduleAlt().FillBuffer(ref data);
			TileMap.ReadObjectTemplates(new AssetReader(new BytePayload(data)), true);
			ClientSession.SaveMainFile(data, "dataItemMap");
		}
		catch (System.Exception)
		{
		}
	}

	public void ReadServerConfig(CipherContext message)
	{
		try
		{
			// The old Clan is replaced before any field is read, so a failed read leaves a partly
			// filled profile.
			GameScreen.Clan = new ClanProfile();
			GameScreen.Clan.Kind = message.GetScheduleHandle().ReadInt16Value();
			GameScreen.Clan.ItemId = message.GetScheduleHandle().ReadInt16BigEndian();
			GameScreen.Clan.Title = message.GetScheduleTail().ReadString();
			GameScreen.Clan.Text = message.GetKeySchedule().ReadString();
			GameScreen.Clan.Rank = message.GetScheduleReserve().ReadInt16BigEndian();
			GameScreen.Clan.Slot = message.GetSchedulePrimary().ReadSByte();
			GameScreen.Clan.Tier = message.GetScheduleStaged().ReadSByte();
			GameScreen.Clan.Cooldown = message.GetActiveSchedule().ReadInt32BigEndian();
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Updates the partner id and invite state of the actor that was found, stamps Seed with the
	/// current Unix time in milliseconds, and writes a log entry.
	/// </summary>
	public void HandlePartyInvite(CipherContext message)
	{
		try
		{
			short iD = message.GetScheduleHandle().ReadInt16BigEndian();
			sbyte type_id_ = message.GetActiveSchedule().ReadRawSByte();
			Actor3 actor = Actor3.Find(iD, type_id_);
			actor.PartnerId = message.GetScheduleSpare().ReadInt16BigEndian();
			actor.InviteState = message.GetScheduleTail().ReadSByte();
			actor.Seed = RuntimeUtils.UnixTimeMilliseconds();
			RuntimeUtils.LogEntry("Đầu bếp" + iD + type_id_ + actor.PartnerId + " sent party invite" + actor.InviteState);
		}
		catch (System.Exception)
		{
		}
	}

	public SkillInfo ReadBattleResult(CipherContext message)
	{
		SkillInfo result = null;
		try
		{
			// The constructor and ApplyStats arguments are read left to right in the order they
			// are written.
			result = new SkillInfo(message.GetSchedulePrimary().ReadInt16BigEndian(), message.GetSchedulePrimary().ReadInt16Value(), message.GetScheduleMirror().ReadInt16Value(), message.GetScheduleSecondary().ReadRawSByte(), message.GetScheduleStaged().ReadSByte(), message.GetKeySchedule().ReadString(), message.GetActiveSchedule().ReadInt16Value(), message.GetScheduleHandle().ReadInt16Value(), 0);
			result.ApplyStats(message.GetScheduleHandle().ReadRawSByte(), message.GetScheduleAux().ReadInt16BigEndian(), message.GetKeySchedule().ReadInt32BigEndian(), message.GetScheduleMirror().ReadInt16Value(), message.GetScheduleReserve().ReadInt32BigEndian(), message.GetScheduleTail().ReadSByte(), message.GetScheduleBase().ReadString(), message.GetScheduleStaged().ReadSByte(), message.GetScheduleSpare().ReadInt16Value(), message.GetScheduleAlt().ReadSByte());
			result.Attributes.ClearContents();
			sbyte count = message.GetKeySchedule().ReadSByte();
			for (int i = 0; i < count; i++)
			{
				ConfigEntry entry = new ConfigEntry(message.GetScheduleSpare().ReadSByte(), message.GetScheduleMirror().ReadInt16Value());
				result.Attributes.EnlistItem(entry);
			}
			result.SlotIndex = message.GetKeySchedule().ReadSByte();
			// Range and Duration are present only when SlotIndex is above 1. With a SlotIndex of
			// 1, the next read is Element.
			if (result.SlotIndex > 1)
			{
				result.Range = message.GetScheduleAlt().ReadInt16BigEndian();
				result.Duration = message.GetScheduleReserve().ReadInt16BigEndian();
			}
			result.Element = message.GetScheduleView().ReadSByte();
			result.TargetType = message.GetScheduleAux().ReadSByte();
		}
		catch (System.Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// The first byte selects which static tables are replaced.
	/// </summary>
	public void ReadLookupTables(CipherContext message)
	{
		try
		{
			sbyte type = message.GetScheduleView().ReadSByte();
			switch (type)
			{
			case 0:
			{
				short tableLength = message.GetScheduleHandle().ReadInt16BigEndian();
				// A zero or negative length leaves LookupTableA as it was.
				if (tableLength > 0)
				{
					Actor3.LookupTableA = new short[tableLength];
					for (int j = 0; j < tableLength; j++)
					{
						Actor3.LookupTableA[j] = message.GetScheduleStaged().ReadInt16Value();
					}
				}
				break;
			}
			case 1:
			{
				short offsetsALength = message.GetKeySchedule().ReadInt16BigEndian();
				// These arrays are allocated unconditionally, so a zero length gives an empty
				// array and a negative length throws.
				GameItem.SheetOffsetsA = new short[offsetsALength];
				for (int m = 0; m < offsetsALength; m++)
				{
					GameItem.SheetOffsetsA[m] = message.GetScheduleSecondary().ReadInt16Value();
				}
				short offsetsBLength = message.GetScheduleBase().ReadInt16Value();
				GameItem.SheetOffsetsB = new short[offsetsBLength];
				for (int n = 0; n < offsetsBLength; n++)
				{
					GameItem.SheetOffsetsB[n] = message.GetSchedulePrimary().ReadInt16Value();
				}
				break;
			}
			case 2:
			{
				// Tables B, C and D are read back to back in that order, each preceded by its own
				// length.
				short tableBLength = message.GetSchedulePrimary().ReadInt16BigEndian();
				Actor3.LookupTableB = new short[tableBLength];
				for (int i = 0; i < tableBLength; i++)
				{
					Actor3.LookupTableB[i] = message.GetScheduleHandle().ReadInt16Value();
				}
				short tableCLength = message.GetScheduleSpare().ReadInt16Value();
				Actor3.LookupTableC = new short[tableCLength];
				for (int k = 0; k < tableCLength; k++)
				{
					Actor3.LookupTableC[k] = message.GetSchedulePrimary().ReadInt16BigEndian();
				}
				short tableDLength = message.GetScheduleView().ReadInt16BigEndian();
				Actor3.LookupTableD = new short[tableDLength];
				for (short index = 0; index < tableDLength; index = (short)(index + 1))
				{
					Actor3.LookupTableD[index] = message.GetScheduleSecondary().ReadInt16BigEndian();
				}
				break;
			}
			case 3:
			{
				short tableELength = message.GetScheduleView().ReadInt16Value();
				// LookupTableE is replaced only when the length is above 1. A length of 1 leaves
				// the table as it was and its single value unread.
				if (tableELength > 1)
				{
					Actor3.LookupTableE = new short[tableELength];
					for (int index = 0; index < tableELength; index++)
					{
						Actor3.LookupTableE[index] = message.GetScheduleSpare().ReadInt16Value();
					}
				}
				break;
			}
			}
		}
		catch (System.Exception)
		{
		}
	}

	public void HandleArrayUpdate(CipherContext message)
	{
		try
		{
			sbyte bit_type = message.GetScheduleAux().ReadRawSByte();
			// Type 0 appends one PartnerEntry per short to QuickPotions and then returns at the
			// type check below, since only type 5 continues.
			if (bit_type == 0)
			{
				short count = message.GetScheduleAux().ReadInt16Value();
				for (int i = 0; i < count; i++)
				{
					PartnerEntry entry = new PartnerEntry(message.GetScheduleAux().ReadInt16BigEndian());
					GameScreen.QuickPotions.AppendItem(entry);
				}
			}
			if (bit_type != 5)
			{
				return;
			}
			short value = message.GetScheduleSecondary().ReadInt16Value();
			// A count of zero or less leaves PotionIds unchanged.
			if (value <= 0)
			{
				return;
			}
			short[] oldPotionIds = GameScreen.PotionIds;
			// The array is grown by copying the old ids first and then reading the new ones into
			// the tail. For example, 3 old ids and a value of 2 give a length of 5, with indexes 3
			// and 4 read from the message.
			int newLength = oldPotionIds.Length + value;
			GameScreen.PotionIds = new short[newLength];
			for (int j = 0; j < oldPotionIds.Length; j++)
			{
				GameScreen.PotionIds[j] = oldPotionIds[j];
			}
			for (int k = oldPotionIds.Length; k < newLength; k++)
			{
				short value2 = message.GetScheduleStaged().ReadInt16BigEndian();
				GameScreen.PotionIds[k] = value2;
			}
		}
		catch (System.Exception)
		{
		}
	}
}
