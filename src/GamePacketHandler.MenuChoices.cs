/*
 * Routes menu selections and decodes server messages for dialogs, clan data, shop lists and quest
 * boards. OnItemChanged switches on an action code and either sends a packet, toggles a GameScreen
 * flag or opens a follow-up menu whose units carry codes that lead back into this switch. Each
 * message reader pulls fields from the CipherContext schedule readers in a fixed order and
 * swallows any exception, so a short or malformed message is dropped. Paged text is shared through
 * Actor3.Pages and Actor3.PageIndex: OpenSkillDetail fills them, and action 3 advances them.
 */
using System;
using System.Text;

public partial class GamePacketHandler : FrameRenderer
{
	public override void OnItemChanged(int action, int index)
	{
		// Runs for every action, including codes that no case below handles, before any
		// case-specific work.
		AutomationController.GetSharedInstance().DispatchPositiveCommand(action, index);
		switch (action)
		{
		case 0:
			GameActionSender.GetInstance().SendShortSbyte(GamePacketHandler.DialogId, (sbyte)index);
			GameClient.ClearOverlayState();
			break;
		case 1:
			// An index of 0 sends nothing, but the overlay is still cleared.
			if (index != 0)
			{
				// The chosen slot is remembered only while the panel is dragging; the level-up
				// request is sent either way.
				if (AutoUpgradePanel.IsDragging)
				{
					AutoUpgradePanel.ActiveSlot = (sbyte)index;
				}
				GameActionSender.GetInstance().SendItemLevelUp(2, GamePacketHandler.ActiveEventId, (sbyte)index);
			}
			GameClient.ClearOverlayState();
			break;
		case 3:
			// The index is incremented before the check. With three pages, the first press moves
			// to page 1 (1 >= 2 is false), which is shown with Next. The second press moves to 2
			// (2 >= 2), which shows the last page with a null list, so no Next button appears.
			Actor3.PageIndex++;
			if (Actor3.PageIndex >= Actor3.Pages.Length - 1)
			{
				GameClient.DefaultMessageBox.Show(null, Actor3.Pages[Actor3.Pages.Length - 1], index, 2, true, 2, false);
			}
			else
			{
				ObjectList list = new ObjectList();
				Unit unit = new Unit(Strings.Next, 3, index, this);
				list.PushBack(unit);
				GameClient.DefaultMessageBox.Show(list, Actor3.Pages[Actor3.PageIndex], index, 2, true, 2, false);
			}
			break;
		case 4:
			GameActionSender.GetInstance().SendTypedItem(3, GamePacketHandler.CursorX, GamePacketHandler.CursorY);
			GameClient.ClearOverlayState();
			break;
		case 5:
			// Each index from 0 to 7 flips one flag. Any other index changes nothing.
			switch (index)
			{
			case 0:
				GameScreen.IsFullScreen = !GameScreen.IsFullScreen;
				break;
			case 1:
				GameScreen.Layer2Visible = !GameScreen.Layer2Visible;
				break;
			case 2:
				GameScreen.AllowContinue = !GameScreen.AllowContinue;
				break;
			case 3:
				GameScreen.IsTutorialActive = !GameScreen.IsTutorialActive;
				break;
			case 4:
				GameScreen.IsScoreShown = !GameScreen.IsScoreShown;
				break;
			case 5:
				GameScreen.IsInvincible = !GameScreen.IsInvincible;
				break;
			case 6:
				GameScreen.IsBossSpawned = !GameScreen.IsBossSpawned;
				break;
			case 7:
				GameScreen.IsSlowMotion = !GameScreen.IsSlowMotion;
				break;
			}
			break;
		case 6:
		{
			// Stays -1 unless the current screen is the main menu tabs, whose selected tab is then
			// sent.
			sbyte b = -1;
			if (GameClient.CurrentScreen == GameClient.MainMenuTabs)
			{
				b = (sbyte)GameClient.MainMenuTabs.SelectedIndex;
			}
			GameActionSender.GetInstance().SendFiveFields(1, b, (short)index, 0, 1);
			break;
		}
		case 7:
		{
			ObjectList list2 = new ObjectList();
			// Lists ClassNames[1] to ClassNames[5] and skips entry 0. The index passed is
			// zero-based, so picking ClassNames[3] carries index 2. Each unit carries 8, the code
			// case 8 handles.
			for (int i = 0; i < 5; i++)
			{
				Unit unit2 = new Unit(Strings.ClassNames[i + 1], 8, i, this);
				list2.PushBack(unit2);
			}
			GameClient.DefaultMessageBox.OpenStandardMenu(list2, 2, "Select Class");
			break;
		}
		case 9:
		{
			ObjectList list3 = new ObjectList();
			// Same class list as case 7, but the units carry 10, so the choice reaches
			// ApplyStatsFromTable.
			for (int j = 0; j < 5; j++)
			{
				Unit unit3 = new Unit(Strings.ClassNames[j + 1], 10, j, this);
				list3.PushBack(unit3);
			}
			GameClient.DefaultMessageBox.OpenStandardMenu(list3, 2, "Select Class");
			break;
		}
		case 8:
			this.ApplyStatTable(index);
			break;
		case 10:
			this.ApplyStatsFromTable(index);
			break;
		case 11:
			GameActionSender.GetInstance().SendSbyteShortC(5, (short)index, 0);
			break;
		case 12:
			// Mirrors case 1, but the slot is remembered only in auto mode and the request goes
			// through SendFourFieldsB.
			if (index != 0)
			{
				if (AutoUpgradePanel.IsAutoMode)
				{
					AutoUpgradePanel.ActiveSlot = (sbyte)index;
				}
				GameActionSender.GetInstance().SendFourFieldsB(2, GamePacketHandler.ActiveEventId, (sbyte)index, 0);
			}
			GameClient.ClearOverlayState();
			break;
		case 13:
			GameActionSender.GetInstance().SendFourFieldsB(2, GamePacketHandler.ActiveEventId, 0, 0);
			GameClient.ClearOverlayState();
			break;
		case 14:
		{
			ObjectList list4 = new ObjectList();
			// Class list whose units carry 16, so the choice reaches ApplySlotValues.
			for (int k = 0; k < 5; k++)
			{
				Unit unit4 = new Unit(Strings.ClassNames[k + 1], 16, k, this);
				list4.PushBack(unit4);
			}
			GameClient.DefaultMessageBox.OpenStandardMenu(list4, 2, "Select Class");
			break;
		}
		case 15:
		{
			ObjectList list5 = new ObjectList();
			// Class list whose units carry 17, so the choice reaches ApplyRowValues.
			for (int l = 0; l < 5; l++)
			{
				Unit unit5 = new Unit(Strings.ClassNames[l + 1], 17, l, this);
				list5.PushBack(unit5);
			}
			GameClient.DefaultMessageBox.OpenStandardMenu(list5, 2, "Select Class");
			break;
		}
		case 16:
			this.ApplySlotValues(index);
			break;
		case 17:
			this.ApplyRowValues(index);
			break;
		case 18:
			GameActionSender.GetInstance().SendFourFields(2, GamePacketHandler.ActiveEventId, 0, 0);
			GameClient.ClearOverlayState();
			break;
		}
	}

	/// <summary>
	/// Inserts or updates one clan member, keyed by name.
	/// </summary>
	private void ApplyPlayerRecord(CipherContext message)
	{
		try
		{
			short id = message.GetScheduleAlt().ReadInt16BigEndian();
			string name = message.GetScheduleAlt().ReadString();
			ItemSlot slot = ListMenu.FindEntryByNameFirst(name);
			bool flag = false;
			if (slot == null)
			{
				slot = new ItemSlot(id);
				flag = true;
			}
			// C# evaluates arguments left to right, so the reads inside this call consume the
			// message in the same order as the parameter list. Reordering the arguments would
			// shift every later field.
			slot.SetProfileAlt7(name,message.GetScheduleAlt().ReadInt16BigEndian(), message.GetScheduleAlt().ReadSByte(), message.GetScheduleAlt().ReadInt16BigEndian(), message.GetScheduleAlt().ReadInt16BigEndian(), message.GetScheduleAlt().ReadInt16BigEndian(), message.GetScheduleAlt().ReadInt32BigEndian());
			slot.SetBoundsAlt14(message.GetScheduleAlt().ReadInt16BigEndian(), message.GetScheduleAlt().ReadInt16BigEndian(), message.GetScheduleAlt().ReadInt16BigEndian());
			slot.Lifetime = message.GetScheduleAlt().ReadSByte();
			// A new slot joins the member list only after all of its fields are read. If a read
			// fails earlier, the slot is discarded, but an existing slot may keep partly updated
			// fields.
			if (flag)
			{
				GameScreen.Player.Clan.Members.PushBack(slot);
			}
			// When the record is the local player's own, its Mode becomes the trade limit.
			if (name.CompareTo(GameScreen.Player.Name) == 0)
			{
				Actor.TradeLimit = slot.Mode;
			}
			if (GameClient.ListMenuScreen != null)
			{
				GameClient.ListMenuScreen.TreePane.Refresh();
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Reads a tab key from the view schedule and a body from the staged schedule. The body passes
	/// through GameLauncher.PassThrough before use.
	/// </summary>
	public void ApplyBackgroundSetting(CipherContext message)
	{
		try
		{
			string text = message.GetScheduleView().ReadString();
			string text2 = message.GetScheduleStaged().ReadString();
			text2 = GameLauncher.PassThrough(text2);
			// A null, empty or whitespace-only body adds no tab at all.
			if (text2 != null && text2.Trim().Length != 0)
			{
				if (text.CompareTo(Strings.BackgroundSky) == 0)
				{
					GameClient.ChatTabs.AddTabNoteDefault(text, new StringBuilder().Append(Strings.ImageRoot).Append("/bg/sky5.png").ToString(), text2, 0, false);
				}
				else if (text.CompareTo(Strings.BackgroundError) == 0)
				{
					GameClient.ChatTabs.AddTabErrorDefault(text, "", text2, 0, true);
				}
				else if (text.CompareTo(Strings.BackgroundPlain) == 0)
				{
					GameClient.ChatTabs.AddTabPlain(text, "", text2, 1, false);
				}
				else if (text.CompareTo(Strings.BackgroundDestroy) == 0)
				{
					GameClient.ChatTabs.AddTabDestroyDefault(text, "", text2, 1, true);
				}
				else if (text.CompareTo(Strings.BackgroundPercent) == 0)
				{
					GameClient.ChatTabs.AddTabErrorDefault(text, "%", text2, 1, false);
				}
				else if (text.CompareTo(Strings.BackgroundPreview) == 0)
				{
					GameClient.ChatTabs.AddTabPreviewDefault(text, "/interface/4_giua_", text2, 1, false);
				}
				else if (text.CompareTo(Strings.BackgroundNote) == 0)
				{
					GameClient.ChatTabs.AddTabNoteDefault(text, "", text2, 0, false);
				}
				else
				{
					// A key that matches none of the known constants gets a title made from the
					// key plus a fixed suffix.
					string str = new StringBuilder().Append(text).Append("Chọn cờ").ToString();
					GameClient.ChatTabs.AddTabGuarded(text, str, text2, 0, false);
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Returns null if any read fails. The two unnamed reads are consumed only to keep later fields
	/// aligned.
	/// </summary>
	public TerrainTile ReadChatMessage(CipherContext message, sbyte kind)
	{
		TerrainTile tile = null;
		try
		{
			short id = message.GetScheduleAlt().ReadInt16BigEndian();
			string name = message.GetScheduleAlt().ReadString();
			message.GetScheduleAlt().ReadSByte();
			short maxItem = message.GetScheduleAlt().ReadInt16BigEndian();
			message.GetScheduleAlt().ReadInt16BigEndian();
			tile = new TerrainTile(id, maxItem, name, kind);
		}
		catch (Exception)
		{
		}
		return tile;
	}

	/// <summary>
	/// Wraps the value in a GameItem of type 100, sets it as the unit's equipment, and returns the
	/// same unit.
	/// </summary>
	private Unit AddBuffToEntry(Unit unit, sbyte value)
	{
		GameItem item = new GameItem(100, value, 0);
		unit.SetEquipment(item);
		return unit;
	}

	public void ReadMemberList(CipherContext message)
	{
		try
		{
			ObjectList list = new ObjectList();
			// A zero or negative count yields an empty list.
			sbyte b = message.GetScheduleAlt().ReadSByte();
			for (int i = 0; i < b; i++)
			{
				ClanProfile profile = new ClanProfile();
				profile.Title = message.GetScheduleAlt().ReadString();
				profile.ItemId = message.GetScheduleAlt().ReadInt16BigEndian();
				profile.Power = message.GetScheduleAlt().ReadInt32BigEndian();
				list.PushBack(profile);
			}
			// The old list is dropped only after every entry is read, so a failed read leaves the
			// previous list in place.
			GameScreen3.ClanDamList.DropAll();
			GameScreen3.ClanDamList = list;
		}
		catch (Exception)
		{
		}
	}

	public void RemoveParty(CipherContext message)
	{
		try
		{
			GameScreen3.SetMode(message.GetScheduleAlt().ReadSByte());
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Picks a cache by id range and stores the image under a derived key. For example, -10 stores
	/// under "-86" (id - 76), -150 under "-292" (id - 142), and -200 under "-200".
	/// </summary>
	public void ShowValueLabel(LoadedImage image, short id)
	{
		if (id >= -23)
		{
			ImageResources.CharPartSmallPath.SetValue(new StringBuilder().Append(id - 10 - 66).Append("").ToString(), new SeriesAverager(image));
		}
		else if (id >= -181)
		{
			ImageResources.ClanBigPath.SetValue(new StringBuilder().Append(id - 142).Append("").ToString(), new SeriesAverager(image));
		}
		else
		{
			ImageResources.ItemMapPath.SetValue(new StringBuilder().Append(id).Append("").ToString(), new SeriesAverager(image));
		}
	}

	public void ReadInventoryUpdate(CipherContext message)
	{
		try
		{
			// The first byte selects the update kind: 0 fills a shop list, 1 replaces its first
			// item, and 2 shows a text message. Any other value is ignored.
			switch (message.GetScheduleAlt().ReadSByte())
			{
			case 0:
			{
				string text = message.GetScheduleAlt().ReadString();
				sbyte b = message.GetScheduleAlt().ReadSByte();
				// A negative count makes the allocation throw, which the catch below absorbs.
				GameItem[] array = new GameItem[b];
				for (int i = 0; i < b; i++)
				{
					// Every slot starts as an empty item. It is replaced only when its type is 7
					// and the id is found in SkillCache.
					array[i] = new GameItem();
					short num = message.GetScheduleAlt().ReadInt16BigEndian();
					sbyte b2 = message.GetScheduleAlt().ReadSByte();
					short lastDuration = message.GetScheduleAlt().ReadInt16BigEndian();
					SkillEntry skill = null;
					if (b2 == 7)
					{
						skill = (SkillEntry)GameItem.SkillCache.GetValue(num.ToString());
					}
					if (skill != null)
					{
						sbyte color = skill.Level;
						if (b2 != 3)
						{
							color = 5;
						}
						GameItem item = new GameItem(b2, skill.ItemId, skill.ImageId, lastDuration, color, skill.Enhancement);
						array[i] = item;
					}
				}
				// The dialog is created lazily and then reused across messages.
				if (ChoiceDialog.Instance == null)
				{
					ChoiceDialog.Instance = new ChoiceDialog();
				}
				ChoiceDialog.Instance.BuildBuyMenu(text, array);
				ChoiceDialog.Instance.EnterIdleFromState(GameClient.CurrentScreen);
				break;
			}
			case 1:
			{
				GameClient.ClearOverlayState();
				sbyte b2 = 0;
				string text = message.GetScheduleAlt().ReadString();
				short num = message.GetScheduleAlt().ReadInt16BigEndian();
				sbyte b = message.GetScheduleAlt().ReadSByte();
				// The extra flag is set only for type 7 with id 8.
				if (b == 7 && num == 8)
				{
					b2 = 1;
				}
				short lastDuration = message.GetScheduleAlt().ReadInt16BigEndian();
				SkillEntry skill = null;
				GameItem item = null;
				if (b == 7)
				{
					skill = (SkillEntry)GameItem.SkillCache.GetValue(num.ToString());
				}
				if (skill != null)
				{
					sbyte color2 = skill.Level;
					if (b != 3)
					{
						color2 = 5;
					}
					item = new GameItem(b, skill.ItemId, skill.ImageId, lastDuration, color2, skill.Enhancement);
				}
				// The dialog is created even when no item resolves, but ReplaceFirstItem runs only
				// for a resolved item.
				if (ChoiceDialog.Instance == null)
				{
					ChoiceDialog.Instance = new ChoiceDialog();
				}
				if (item != null)
				{
					ChoiceDialog.Instance.ReplaceFirstItem(item, b2);
				}
				break;
			}
			case 2:
				GameClient.ShowMessage(message.GetScheduleAlt().ReadString());
				break;
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Scans the rows for one whose column 1 equals the id and whose column 0 is the current map.
	/// Only the first match moves the player, using column 2 minus one and columns 3 and 4. The
	/// method returns false when the table is null or no row matches.
	/// </summary>
	private bool TryTriggerHotkey(int id)
	{
		if (TileMap.MapIdTable != null)
		{
			for (int i = 0; i < TileMap.MapIdTable.Length; i++)
			{
				if (TileMap.MapIdTable[i][1] == id && TileMap.MapIdTable[i][0] == GameClient.Map.CurrentMapId)
				{
					GameScreen.Player.MoveTo((sbyte)(TileMap.MapIdTable[i][2] - 1), TileMap.MapIdTable[i][3], TileMap.MapIdTable[i][4]);
					return true;
				}
			}
		}
		return false;
	}

	public void HandleChannelSelect(CipherContext message)
	{
		// Delegates to HandleActionUpdate with the clan inventory list and 110.
		this.HandleActionUpdate(message, Actor.ClanInventoryList, 110);
	}

	public void ReadQuestData(CipherContext message)
	{
		try
		{
			sbyte b = message.GetScheduleAlt().ReadSByte();
			// Mode 0 builds a new board, mode 2 frees one slot, and any other mode is ignored.
			if (b != 0)
			{
				if (b == 2)
				{
					sbyte index = message.GetScheduleAlt().ReadSByte();
					BoardScreen.Instance.ReleaseSlot(index);
				}
			}
			else
			{
				int level = message.GetScheduleAlt().ReadInt32BigEndian();
				sbyte b2 = message.GetScheduleAlt().ReadSByte();
				ObjectList list = new ObjectList();
				for (int i = 0; i < b2; i++)
				{
					ItemSlot slot = null;
					// Each slot is read as a byte id, a 32-bit id, a byte id and a line count.
					// That many five-field lines follow.
					slot = new ItemSlot(message.GetScheduleAlt().ReadSByte());
					int largeID = message.GetScheduleAlt().ReadInt32BigEndian();
					sbyte smallID = message.GetScheduleAlt().ReadSByte();
					short num = message.GetScheduleAlt().ReadInt16BigEndian();
					slot.Payload = new SegmentChain(largeID, smallID, num);
					ObjectList list2 = new ObjectList();
					for (int j = 0; j < num; j++)
					{
						LinePanel line = new LinePanel(message.GetScheduleAlt().ReadString(), message.GetScheduleAlt().ReadSByte(), message.GetScheduleAlt().ReadInt16BigEndian(), message.GetScheduleAlt().ReadInt16BigEndian(), message.GetScheduleAlt().ReadSByte());
						if (line != null)
						{
							list2.PushBack(line);
						}
					}
					slot.Payload.Segments = list2;
					if (slot != null)
					{
						list.PushBack(slot);
					}
				}
				// The board is replaced only after all slots are read, so a failed read keeps the
				// current board.
				BoardScreen.Instance = new BoardScreen(list, level);
				BoardScreen.Instance.EnterIdleFromState(GameClient.CurrentScreen);
			}
		}
		catch (Exception)
		{
		}
	}

    public void OpenSkillDetail(CipherContext message)
    {
        try
        {
            // The actor id comes from the active schedule and the text from the reserve schedule.
            // For a missing or hidden actor, the text is never read.
            short num = message.GetActiveSchedule().ReadInt16BigEndian();
            Actor3 actor = Actor3.Find(num, 4);
            if (actor != null && !actor.IsHidden)
            {
                // The first page is displayed; Next advances through any further pages.
                Actor3.Pages = TextTheme.SplitStringArray(message.GetScheduleReserve().ReadString(), " - Lv: ");
                Actor3.PageIndex = 0;
                ObjectList list = new ObjectList();
                // The Next unit carries 3 and the actor id, so each press reaches case 3 with that
                // id as its index.
                Unit unit = new Unit(Strings.Next, 3, num, this);
                list.AddItemTail(unit);
                GameClient.DefaultMessageBox.Show(list, Actor3.Pages[0], num, 8, true, 8, false);
            }
        }
        catch (Exception)
        {
        }
    }

}
