/*
 * Decodes server messages for clan, menu, enhancement-dialog, item-drop and status updates, and
 * applies them to shared static game state such as GameClient, GameScreen.Player, Actor and the
 * list-menu screens. Each handler reads fields in a fixed order from the CipherContext and then
 * updates screens or model objects. Most handlers wrap their work in a catch-all, so a read that
 * fails keeps whatever was already applied and is otherwise ignored. HandleServerCommand2
 * dispatches on a leading command byte and routes several sub-commands to HandleEffectEvent,
 * ApplyPlayerRecord and HandleChannelSelect.
 */
using System;

public partial class GamePacketHandler : FrameRenderer
{
	public void HandleInventoryUpdate3(CipherContext msg)
	{
		try
		{
			ObjectList list = new ObjectList();
			// The entry count is read as a signed byte, so a value of zero or less skips the loop
			// and no dialog is set.
			sbyte count = msg.GetScheduleMirror().ReadSByte();
			for (int i = 0; i < count; i++)
			{
				QueryState query = new QueryState();
				query.Count = msg.GetScheduleReserve().ReadSByte();
				// Only entries whose Count is zero carry the two strings; in those entries slots 2
				// and 3 of the four-element array are left null.
				if (query.Count == 0)
				{
					query.Items = new string[4];
					query.Items[0] = msg.GetScheduleMirror().ReadString();
					query.Items[1] = msg.GetActiveSchedule().ReadString();
				}
				query.SelectedIndex = msg.GetScheduleBase().ReadSByte();
				list.AppendItem(query);
				GameClient.SetPendingDialog(GameClient.CreateTextBox(list));
			}
		}
		catch (Exception)
		{
		}
	}

	public ScriptCommand ReadCharacterStatus(CipherContext msg)
	{
		// Stays null if any of the three reads or the constructor throws, so callers must check
		// for null.
		ScriptCommand result = null;
		try
		{
			short id = msg.GetScheduleAlt().ReadInt16BigEndian();
			string text = msg.GetScheduleAlt().ReadString();
			short stars = msg.GetScheduleAlt().ReadInt16BigEndian();
			// Fields are read as id, text and then stars, and the order of reads must match this
			// layout; the command type passed to the constructor is always 5.
			result = new ScriptCommand(5, id, text);
			result.Stars = stars;
			result.AddLines(Strings.ItemDescription);
		}
		catch (Exception)
		{
		}
		return result;
	}

	public void HandleLogout(CipherContext msg)
	{
		// The log code 8 is sent only when a slot of 1 or higher is selected; the local reset
		// below runs in every case.
		if (CharacterSelectScreen.SelectedSlot >= 1)
		{
			GameActionSender.GetInstance().SendPngLog(8);
		}
		GameLauncher.GetIconPath();
		GameLauncher.ResetStatusCache();
		MessageWindow.DialogOpen = false;
	}

	public void HandleMapData2(CipherContext msg)
	{
		try
		{
			sbyte dialogType = msg.GetKeySchedule().ReadByte();
			sbyte action = msg.GetScheduleSecondary().ReadSByte();
			// Action values other than 1, 2 and 3 are read and then ignored.
			switch (action)
			{
			case 2:
				// Action 2 creates the dialog and calls LoadTableReverse only when none exists; a
				// dialog that already exists is reused without reloading.
				if (GameClient.EnhanceScreen == null)
				{
					GameClient.EnhanceScreen = new EnhanceDialog(dialogType);
					GameClient.EnhanceScreen.LoadTableReverse(null);
				}
				// For example, a slot count of 3 is followed by three pairs, each an Int16 value
				// and then a signed-byte column.
				sbyte slotCount = msg.GetKeySchedule().ReadByte();
				short[] values = new short[slotCount];
				sbyte[] columns = new sbyte[slotCount];
				for (int i = 0; i < slotCount; i++)
				{
					values[i] = msg.GetKeySchedule().ReadInt16BigEndian();
					columns[i] = msg.GetScheduleHandle().ReadSByte();
				}
				GameClient.EnhanceScreen.AllocateExact(values, columns);
				break;
			case 3:
			{
				if (GameClient.EnhanceScreen == null)
				{
					GameClient.EnhanceScreen = new EnhanceDialog(dialogType);
				}
				// Action 3 reads a jagged table: a row count, then for each row a column count
				// followed by that many Int16 cells, after which the dialog is queued for display.
				short rowCount = msg.GetScheduleReserve().ReadInt16BigEndian();
				short[][] table = new short[rowCount][];
				for (int j = 0; j < rowCount; j++)
				{
					short columnCount = msg.GetSchedulePrimary().ReadInt16BigEndian();
					table[j] = new short[columnCount];
					for (int k = 0; k < columnCount; k++)
					{
						table[j][k] = msg.GetKeySchedule().ReadInt16BigEndian();
					}
				}
				GameClient.EnhanceScreen.InitializeEmptyLabel(table);
				GameClient.SetPendingDialog(GameClient.EnhanceScreen);
				break;
			}
			// Action 1 reads nothing more and only clears the overlay state.
			case 1:
				GameClient.ClearOverlayState();
				break;
			}
		}
		catch (Exception)
		{
		}
	}

	public SkillInfo ReadNpcData(CipherContext msg)
	{
		// Assigned as soon as the constructor succeeds, so a later read failure returns a partly
		// filled SkillInfo instead of null.
		SkillInfo result = null;
		try
		{
			result = new SkillInfo(msg.GetScheduleMirror().ReadInt16BigEndian(), msg.GetScheduleHandle().ReadInt16BigEndian(), msg.GetScheduleStaged().ReadInt16BigEndian(), msg.GetScheduleReserve().ReadSByte(), msg.GetScheduleSpare().ReadSByte(), msg.GetScheduleHandle().ReadString(), msg.GetScheduleReserve().ReadInt16BigEndian(), msg.GetScheduleMirror().ReadInt16BigEndian(), 1);
			result.ApplyStatsFromSource(msg.GetScheduleSecondary().ReadByte(), msg.GetScheduleBase().ReadInt16BigEndian(), msg.GetScheduleTail().ReadInt32BigEndian(), msg.GetActiveSchedule().ReadInt16BigEndian(), msg.GetKeySchedule().ReadInt32BigEndian(), msg.GetScheduleStaged().ReadSByte(), msg.GetScheduleHandle().ReadString(), msg.GetScheduleMirror().ReadSByte(), msg.GetScheduleView().ReadInt16BigEndian(), msg.GetScheduleView().ReadByte());
			// Existing attributes are dropped before the count is read, so the list holds only the
			// pairs from this message.
			result.Attributes.DropAll();
			sbyte attributeCount = msg.GetScheduleBase().ReadByte();
			for (int i = 0; i < attributeCount; i++)
			{
				ConfigEntry element = new ConfigEntry(msg.GetScheduleHandle().ReadSByte(), msg.GetScheduleStaged().ReadInt16BigEndian());
				result.Attributes.IncludeItem(element);
			}
			result.SlotIndex = msg.GetScheduleReserve().ReadByte();
			// Range and Duration are present on the wire only when SlotIndex is positive;
			// otherwise they keep their earlier values.
			if (result.SlotIndex > 0)
			{
				result.Range = msg.GetScheduleMirror().ReadInt16BigEndian();
				result.Duration = msg.GetScheduleAlt().ReadInt16BigEndian();
			}
			result.FlagA = msg.GetScheduleAlt().ReadSByte();
			result.FlagB = msg.GetScheduleStaged().ReadSByte();
			// The two ranges overlap and are checked independently: a Cost of 0 triggers both
			// calls, 130 only the second, and -185 only the first.
			if (result.Cost >= -186 && result.Cost <= 127)
			{
				BattleStage.Halt();
			}
			if (result.Cost >= -183 && result.Cost <= 136)
			{
				BattleStage.SetSkipIntro();
			}
		}
		catch (Exception)
		{
		}
		return result;
	}

	public void HandleItemDropUpdate(CipherContext msg)
	{
		try
		{
			// All four fields are read even when no matching item is found, so the message is
			// consumed in full either way.
			short itemId = msg.GetScheduleAlt().ReadInt16BigEndian();
			sbyte category = msg.GetScheduleAlt().ReadByte();
			Actor3 item = Actor3.Find(itemId, category);
			short playerId = msg.GetScheduleAlt().ReadInt16BigEndian();
			string playerName = msg.GetScheduleAlt().ReadString();
			if (item != null)
			{
				item.PlayerId = playerId;
				// A player id of -1 sets the current holder to -1 but keeps LastPlayerId at the
				// previous holder.
				if (playerId != -1)
				{
					item.LastPlayerId = playerId;
				}
				item.DropTime = GameClient.LastServerTime;
				item.PlayerName = playerName;
				RuntimeUtils.LogEntry("item drop id cat " + itemId.ToString() + " - " + category.ToString() + " namePlayer =" + playerName + "!");
				item.IsPickedUp = true;
			}
		}
		catch (Exception)
		{
		}
	}

	public void HandleWorldTime(CipherContext msg)
	{
		try
		{
			Actor.HoverIndex = msg.GetScheduleAlt().ReadInt16BigEndian();
			Actor.BaseBonus = msg.GetScheduleAlt().ReadInt16BigEndian();
			// The total is recomputed right after the new BaseBonus is stored and before the
			// cooldown is read.
			Actor.UpdateBonusTotal();
			Actor.BonusCooldown = msg.GetScheduleAlt().ReadInt16BigEndian();
		}
		catch (Exception)
		{
		}
	}

	public void HandleServerCommand2(CipherContext msg)
	{
		try
		{
			sbyte command = msg.GetScheduleAlt().ReadByte();
			switch (command)
			{
			case 3:
			{
				ObjectList entries = new ObjectList();
				sbyte tab = Actor.SelectedTab = msg.GetScheduleAlt().ReadByte();
				// A tab of zero is still stored in SelectedTab, but nothing more is read and the
				// list screen is not opened.
				if (Actor.SelectedTab != 0)
				{
					string title;
					switch (tab)
					{
					case 1:
						title = Strings.TitlePrefix + Strings.TitleLeader;
						break;
					case 2:
						title = Strings.TitlePrefix + Strings.TitleDeputy;
						break;
					default:
						title = "";
						break;
					}
					// Entries are built in display order: the title (empty for tabs other than 1
					// and 2), the level, the info header, the points line, then one entry per
					// trailing string.
					entries.PushBack(new ConfigEntry(title, 0));
					sbyte level = msg.GetScheduleAlt().ReadByte();
					entries.PushBack(new ConfigEntry(Strings.LevelLabel, level));
					short points = msg.GetScheduleAlt().ReadInt16BigEndian();
					// Read after points but not shown in the list; it goes to the shared MenuTab
					// instance.
					short spriteId = msg.GetScheduleAlt().ReadInt16BigEndian();
					entries.PushBack(new ConfigEntry(Strings.InfoHeader, 0));
					entries.PushBack(new ConfigEntry(Strings.PointsLabel + ": " + points.ToString(), 0));
					MenuTab.Instance.SpriteId = spriteId;
					sbyte lineCount = msg.GetScheduleAlt().ReadByte();
					for (int i = 0; i < lineCount; i++)
					{
						string value = msg.GetScheduleAlt().ReadString();
						entries.PushBack(new ConfigEntry(value, 0));
					}
					MenuTab.Items = entries;
					MenuTab.Instance.MeasureTenthLayout();
					GameClient.ListMenuScreen.EnterIdleFromState(GameClient.MainGameScreen);
				}
				break;
			}
			case 2:
			{
				ObjectList slots = new ObjectList();
				sbyte slotCount = msg.GetScheduleAlt().ReadByte();
				// Each slot record is a label, a target, three Int16 bounds, a timeout byte, an
				// Int16 slot, a tooltip and a lifetime byte, in that order.
				for (int l = 0; l < slotCount; l++)
				{
					ItemSlot slot = new ItemSlot(-1);
					string label = msg.GetScheduleAlt().ReadString();
					string target = msg.GetScheduleAlt().ReadString();
					short first = msg.GetScheduleAlt().ReadInt16BigEndian();
					short second = msg.GetScheduleAlt().ReadInt16BigEndian();
					short third = msg.GetScheduleAlt().ReadInt16BigEndian();
					slot.Label = label;
					slot.Target = target;
					slot.SetBoundsAlt14(first, second, third);
					slot.Timeout = msg.GetScheduleAlt().ReadByte();
					slot.Slot = msg.GetScheduleAlt().ReadInt16BigEndian();
					slot.Tooltip = msg.GetScheduleAlt().ReadString();
					slot.Lifetime = msg.GetScheduleAlt().ReadByte();
					slots.PushBack(slot);
					// When the row's target is the local player's name, that row's Timeout becomes
					// the selected tab.
					if (target.CompareTo(GameScreen.Player.Name) == 0)
					{
						Actor.SelectedTab = slot.Timeout;
					}
				}
				// The whole catalog is replaced by the new list rather than merged.
				ItemListScreen.itemCatalog = slots;
				break;
			}
			case 0:
			{
				short clanId = msg.GetScheduleAlt().ReadInt16BigEndian();
				string clanTitle = msg.GetScheduleAlt().ReadString();
				// Creates the player's clan profile on first receipt and updates kind and title in
				// place afterwards.
				if (GameScreen.Player.Clan == null)
				{
					GameScreen.Player.Clan = new ClanProfile(clanId, clanTitle);
				}
				else
				{
					GameScreen.Player.Clan.Kind = clanId;
					GameScreen.Player.Clan.Title = clanTitle;
				}
				break;
			}
			case 1:
			{
				// Without a clan the handler sends request 9 and returns before reading the rest
				// of the message.
				if (GameScreen.Player.Clan == null)
				{
					GameActionSender.GetInstance().SendTypedStringItemB(9, "", 0, 0);
					return;
				}
				string memberName = msg.GetScheduleAlt().ReadString();
				sbyte mode = msg.GetScheduleAlt().ReadByte();
				// Unknown member names are skipped; the static phase code changes only when the
				// updated row is the local player.
				ItemSlot member = ListMenu.FindEntryByNameFirst(memberName);
				if (member != null)
				{
					member.Mode = mode;
					if (member.Target.CompareTo(GameScreen.Player.Name) == 0)
					{
						ClanProfile.SetPhaseCode(mode);
					}
				}
				break;
			}
			case 4:
			{
				if (GameScreen.Player.Clan == null)
				{
					GameActionSender.GetInstance().SendTypedStringItemB(9, "", 0, 0);
					return;
				}
				// Capacity is read before ammo, followed by exactly five Int16 values passed to
				// UpdateValues.
				short capacity = msg.GetScheduleAlt().ReadInt16BigEndian();
				short ammo = msg.GetScheduleAlt().ReadInt16BigEndian();
				short[] array = new short[5];
				for (int m = 0; m < array.Length; m++)
				{
					array[m] = msg.GetScheduleAlt().ReadInt16BigEndian();
				}
				GameScreen.Player.Clan.Ammo = ammo;
				GameScreen.Player.Clan.Capacity = capacity;
				GameScreen.Player.Clan.UpdateValues(array);
				break;
			}
			case 13:
			{
				// The actor is looked up in category 0; if none is found, the remaining fields of
				// this command are not read.
				Actor3 actor = Actor3.Find(msg.GetScheduleAlt().ReadInt16BigEndian(), 0);
				if (actor != null)
				{
					short clanId = msg.GetScheduleAlt().ReadInt16BigEndian();
					sbyte flags = msg.GetScheduleAlt().ReadByte();
					if (actor.ClanInfo == null)
					{
						actor.ClanInfo = new ClanProfile2(clanId, flags);
					}
					else
					{
						actor.ClanInfo.Id = clanId;
						actor.ClanInfo.Flags = flags;
					}
					// A reference comparison: the static fallback state is set only when this
					// actor is the local player object.
					if (actor == GameScreen.Player)
					{
						ClanProfile2.SetStateFallback(flags);
					}
					short level = msg.GetScheduleAlt().ReadInt16BigEndian();
					string note = msg.GetScheduleAlt().ReadString();
					actor.ClanInfo.Level = level;
					actor.ClanInfo.Note = note;
				}
				break;
			}
			case 8:
				if (GameScreen.Player.Clan != null && GameClient.ListMenuScreen != null)
				{
					// Adds a single entry through HandleEffectEvent in mode 0, then refreshes the
					// list pane.
					HandleEffectEvent(msg, 0);
					GameClient.ListMenuScreen.MarkItemVisible(GameClient.ListMenuScreen.ListPane);
				}
				break;
			case 7:
			{
				int guildId = msg.GetScheduleAlt().ReadInt32BigEndian();
				string guildText = msg.GetScheduleAlt().ReadString();
				// The invite entry is added or updated under the received guild id with a fixed
				// type of 8 and the invite text.
				ItemSlot.AddOrUpdateGuild(guildId, 8, guildText, Strings.InviteText, 0, 0);
				break;
			}
			case 9:
				if (GameScreen.Player.Clan != null && GameClient.ListMenuScreen != null)
				{
					// Chat members are cleared first so the list ends with exactly memberCount
					// entries from this message; no pane refresh follows.
					GameScreen.Player.Clan.ChatMembers.DropAll();
					short memberCount = msg.GetScheduleAlt().ReadInt16BigEndian();
					for (int n = 0; n < memberCount; n++)
					{
						HandleEffectEvent(msg, 0);
					}
				}
				break;
			case 11:
				if (GameScreen.Player.Clan != null && GameClient.ListMenuScreen != null)
				{
					short memberId = msg.GetScheduleAlt().ReadInt16BigEndian();
					GameClient.ListMenuScreen.ListPane.RemoveMessages(memberId);
				}
				break;
			case 10:
			{
				Actor3 actor = Actor3.Find(msg.GetScheduleAlt().ReadInt16BigEndian(), 0);
				if (actor != null && actor.ClanInfo != null)
				{
					actor.ClanInfo = null;
				}
				// A missing actor compares unequal to the player, so only a match on the local
				// player while the list menu is showing closes that menu.
				if (actor == GameScreen.Player && GameClient.CurrentScreen == GameClient.ListMenuScreen)
				{
					GameClient.MainGameScreen.StartIdle();
					// The main screen is made active before ListMenuScreen is cleared, so the current
					// screen never points at the dropped screen.
					GameClient.ListMenuScreen = null;
					Actor.NoneState = -1;
				}
				break;
			}
			case 12:
				if (GameScreen.Player.Clan != null && GameClient.ListMenuScreen != null)
				{
					// Sub-command 0 applies a player record and 1 removes an entry by tag; any
					// other value is read and ignored, and the tree pane is refreshed in all three
					// cases.
					switch (msg.GetScheduleAlt().ReadByte())
					{
					case 0:
						ApplyPlayerRecord(msg);
						break;
					case 1:
						ListMenu.RemoveEntryByTag(msg.GetScheduleAlt().ReadString());
						break;
					}
					GameClient.ListMenuScreen.MarkItemVisible(GameClient.ListMenuScreen.TreePane);
				}
				break;
			default:
				// Commands with no case here, such as 5, 6 or 18, end up reading nothing beyond
				// the command byte.
				switch (command)
				{
				case 14:
				{
					if (GameScreen.Player.Clan != null && GameClient.ListMenuScreen != null)
					{
						string payload = msg.GetScheduleAlt().ReadString();
						GameScreen.Player.Clan.Payload = payload;
						// Wraps to six less than the pane width; for example, a LineWidth of 120
						// wraps at 114.
						GameClient.ListMenuScreen.SourcePane.SetWrappedLinesA(payload, GameClient.ListMenuScreen.SourcePane.LineWidth - 6);
						GameClient.ListMenuScreen.MarkItemVisible(GameClient.ListMenuScreen.SourcePane);
					}
					break;
				}
				case 15:
				{
					short[] lengths = new short[5];
					// All five lengths are always read so the message is consumed, but only the
					// first five hotbar nodes are updated; with a three-node hotbar, lengths 3 and
					// 4 are discarded.
					for (int num4 = 0; num4 < 5; num4++)
					{
						lengths[num4] = msg.GetScheduleAlt().ReadInt16BigEndian();
					}
					for (int num5 = 0; num5 < Actor.Hotbar.Length; num5++)
					{
						ElementNode node = Actor.Hotbar[num5];
						if (num5 < lengths.Length)
						{
							node.Length = lengths[num5];
						}
					}
					break;
				}
				case 16:
					if (GameScreen.Player.Clan != null)
					{
						GameScreen.Player.Clan.Flags = msg.GetScheduleAlt().ReadByte();
						GameScreen.Player.Clan.Power = msg.GetScheduleAlt().ReadInt32BigEndian();
					}
					break;
				case 17:
					if (GameScreen.Player.Clan != null)
					{
						GameScreen.Player.Clan.Durability = msg.GetScheduleAlt().ReadInt32BigEndian();
						GameScreen.Player.Clan.Speed = msg.GetScheduleAlt().ReadInt32BigEndian();
					}
					break;
				case 19:
					HandleChannelSelect(msg);
					break;
				case 20:
					if (GameScreen.Player.Clan != null && GameClient.ListMenuScreen != null)
					{
						GameClient.ListMenuScreen.DetailPane.Messages.DropAll();
						// The entry count is not sent; entries are parsed in mode 1 until no bytes
						// remain.
						while (msg.GetScheduleAlt().RemainingLength() > 0)
						{
							HandleEffectEvent(msg, 1);
						}
						GameClient.ListMenuScreen.MarkItemVisible(GameClient.ListMenuScreen.DetailPane);
					}
					break;
				case 21:
				{
					string message = msg.GetScheduleAlt().ReadString();
					// The notice screen is left for the main screen before the message is shown.
					if (GameClient.CurrentScreen == GameClient.NoticeScreen)
					{
						GameClient.MainGameScreen.StartIdle();
					}
					GameClient.ShowMessage(message);
					break;
				}
				}
				break;
			}
		}
		catch (Exception)
		{
		}
	}

	public void HandleOpcodeBatch(CipherContext msg)
	{
		// Passes the chest list and the constant 99 to the shared action-update handler.
		HandleActionUpdate(msg, Actor.ChestList, 99);
	}

	private bool TryDispatchOpcode(int mapId)
	{
		if (TileMap.MapIdTable != null)
		{
			// Row 0 is skipped; the first matching row wins and later rows are not checked.
			for (int i = 1; i < TileMap.MapIdTable.Length; i++)
			{
				// A row matches only when its column 1 equals both mapId and the current map id,
				// so a mapId other than the current map never matches.
				if (TileMap.MapIdTable[i][1] == mapId && TileMap.MapIdTable[i][1] == GameClient.Map.CurrentMapId)
				{
					// The player is moved using column 0 of the row, cast to sbyte for the first
					// argument, together with columns 0 and 8.
					GameScreen.Player.MoveTo((sbyte)TileMap.MapIdTable[i][0], TileMap.MapIdTable[i][0], TileMap.MapIdTable[i][8]);
					return true;
				}
			}
		}
		// Also returned when the table is null.
		return false;
	}
}
