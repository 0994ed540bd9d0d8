/*
 * Decodes server messages from a CipherContext and applies them to shared static game state:
 * data-table versions, inventory items, cached slot tables, chat, selection panels, actor status
 * and session commands. Each handler reads its fields in a fixed order through the message's
 * schedule accessors, so the order of the reads is the message layout and must not be rearranged.
 * Nearly all state changes land on static members of GameClient, GameScreen, Actor,
 * SelectionScreen and similar types. Every method wraps its body in a catch that discards any
 * exception, so a malformed message ends the handler early and keeps whatever changes were already
 * made.
 */
using System;
using UnityEngine;

public partial class GamePacketHandler : FrameRenderer
{
	/// <summary>
	/// Each server version is compared with the stored one. A mismatch requests that table through
	/// GetData with the table's id, and a match loads the locally saved record instead.
	/// </summary>
	public void ReceiveUserData(CipherContext msg)
	{
		try
		{
			// The first two versions are read before the low-graphics check, so the reader is past
			// them in both branches even though low-graphics mode ignores them and only enables
			// the bot.
			short num = msg.GetScheduleAlt().ReadInt16Value();
			short num2 = msg.GetScheduleAlt().ReadInt16Value();
			if (!GameClient.IsLowGraphics)
			{
				if (num != GameActionSender.MonDataVersion)
				{
					GameActionSender.GetInstance().GetData(15);
				}
				else
				{
					MenuEntry.ReadMonEntries(ClientSession.OpenMainRecord("dataMon"), false);
				}
				if (num2 != GameActionSender.PotionDataVersion)
				{
					GameActionSender.GetInstance().GetData(28);
				}
				else
				{
					PotionItem.ReadClanEntries(ClientSession.OpenMainRecord("dataPotion"), false, 4);
				}
			}
			else
			{
				AutoPlayBot.IsBotEnabled = true;
			}
			if (msg.GetScheduleAlt().ReadInt16Value() != GameActionSender.AttributeDataVersion)
			{
				GameActionSender.GetInstance().GetData(2);
			}
			else
			{
				GameItem.LoadItemTable(ClientSession.OpenMainRecord("dataAttri"), false);
			}
			// This version is read and not compared. The read is still needed so that the map-name
			// version is taken from the next field.
			msg.GetScheduleAlt().ReadInt16Value();
			if (msg.GetScheduleAlt().ReadInt16Value() != GameActionSender.MapNameDataVersion)
			{
				GameActionSender.GetInstance().GetData(6);
			}
			else
			{
				TileMap.ReadMapNamesV2(ClientSession.OpenMainRecord("dataNameMap"), false);
			}
			if (msg.GetScheduleAlt().ReadInt16Value() != GameActionSender.PotionQuestDataVersion)
			{
				GameActionSender.GetInstance().GetData(7);
			}
			else
			{
				QuestNode.ReadPotionEntries(ClientSession.OpenMainRecord("dataNamePotionquest"), false);
			}
			// Read and discarded like the earlier unused field, which keeps the image version
			// aligned.
			msg.GetScheduleAlt().ReadInt16Value();
			short num3 = msg.GetScheduleAlt().ReadInt16Value();
			// A new image version is stored and saved. ResetBridge runs only when a version was
			// already known, with -1 meaning none, so the first version received never triggers
			// it.
			if (num3 != GameActionSender.ImageDataVersion)
			{
				if (GameActionSender.ImageDataVersion != -1)
				{
					GameLauncher.ResetBridge();
				}
				GameActionSender.ImageDataVersion = num3;
				ClientSession.SaveMainImage(GameActionSender.ImageDataVersion, "VerdataImageSave");
			}
			if (msg.GetScheduleAlt().ReadInt16Value() != GameActionSender.UpgradeDataVersion)
			{
				GameActionSender.GetInstance().GetData(12);
			}
			else
			{
				TaskEntry.LoadTaskTable01(ClientSession.OpenMainRecord("dataUpgradeSave"), false);
			}
			if (msg.GetScheduleAlt().ReadInt16Value() != GameActionSender.ClanPotionDataVersion)
			{
				GameActionSender.GetInstance().GetData(29);
			}
			else
			{
				PotionItem.ReadClanEntries(ClientSession.OpenMainRecord("dataPotionClan"), false, 8);
			}
			// These steps run after every table is handled. The follow-up depends on the current
			// screen, and any screen other than the login and start screens gets none.
			MainMenuScreen.IsConnected = true;
			GameClient.ClearOverlayState();
			if (GameClient.CurrentScreen == GameClient.LoginScreen)
			{
				GameClient.LoginScreen.OnRegisterResponse(false, 0, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
			}
			else if (GameClient.CurrentScreen == GameClient.StartScreen)
			{
				GameClient.StartScreen.ShowFirstLoginDialog(true);
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// The item is found by kind 1 and id in Actor.EventList. Its star count always takes the new
	/// value, but the item is removed only when that count is zero or below.
	/// </summary>
	public void HandleItemRemoved(CipherContext msg)
	{
		try
		{
			short num = msg.GetScheduleSpare().ReadInt16BigEndian();
			GameItem item = GameItem.FindItemByKind(1, num, Actor.EventList);
			if (item == null)
			{
				// An unknown id returns before the star count is read.
				return;
			}
			short num2 = item.Stars = msg.GetScheduleMirror().ReadInt16Value();
			// Categories 0 and 6 refresh the pending action even when the item stays.
			if (item.Category == 0 || item.Category == 6)
			{
				GameScreen.ActionQueueRef.ReplacePendingAction(item);
			}
			if (num2 > 0)
			{
				return;
			}
			GameScreen.Player.FirstBonus = null;
			GameScreen.Player.SecondBonus = null;
			Actor.EventList.RemoveItem(item);
			// The cooldown ends once removal brings the list below AggroRange.
			if (Actor.IsCoolingDown && Actor.EventList.Size() < Actor.AggroRange)
			{
				Actor.IsCoolingDown = false;
			}
			// Every action slot whose Terminal has the removed id is cleared, so no slot keeps a
			// reference to the item.
			for (int i = 0; i < Actor.ActionSlots.Length; i++)
			{
				for (int j = 0; j < Actor.ActionSlots[i].Length; j++)
				{
					Occupant occupant = Actor.ActionSlots[i][j];
					if (occupant.Terminal != null && occupant.Terminal.ItemId2 == num)
					{
						occupant.Terminal = null;
					}
				}
			}
			if (GameClient.CurrentScreen == GameClient.InventoryScreen)
			{
				AutoUpgradePanel.Instance.StepBack();
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Reads a table key and then a SlotTable whose slots each hold one short and two signed bytes.
	/// The table is cached under the key's decimal text, so key 1116 is stored as "1116".
	/// </summary>
	public void HandleBatchUpdate(CipherContext msg)
	{
		try
		{
			short num = msg.GetScheduleAlt().ReadInt16Value();
			SlotTable table = new SlotTable(msg.GetScheduleAlt().ReadRawSByte());
			for (int i = 0; i < table.Slots.Length; i++)
			{
				table.Slots[i] = new NumericRecord();
				table.Slots[i].ShortValue = msg.GetScheduleAlt().ReadInt16Value();
				table.Slots[i].FirstSbyteValue = msg.GetScheduleAlt().ReadRawSByte();
				table.Slots[i].SecondSbyteValue = msg.GetScheduleAlt().ReadRawSByte();
			}
			StaticDataTables.EntryCache.SetValue(string.Concat(num), table);
			// Keys 1115 to 1117 also start an image load for every slot's short value from the
			// small character-part path.
			if (num >= 1115 && num <= 1117)
			{
				for (int j = 0; j < table.Slots.Length; j++)
				{
					ImageResources.LoadImageById(table.Slots[j].ShortValue, ImageResources.CharPartSmallPath, 10000);
				}
			}
		}
		catch (System.Exception)
		{
		}
	}

	public void SetSelectedOptions(CipherContext msg)
	{
		try
		{
			short num = msg.GetScheduleAlt().ReadInt16Value();
			string text = msg.GetScheduleAlt().ReadString();
			// The count is a signed byte. A negative count makes the array creation throw, and the
			// catch then leaves the overlay dialog unchanged.
			string[] array = new string[(msg.GetScheduleAlt().ReadRawSByte())];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = msg.GetScheduleAlt().ReadString();
			}
			// Whatever overlay dialog was showing is replaced by the new start list.
			GameClient.OverlayDialog = GameClient.CreateStartList(array, text, num);
		}
		catch (System.Exception)
		{
		}
	}

	public void LinkTargetToCard(CipherContext msg)
	{
		try
		{
			// Only map type 3 is handled. On any other map the handler returns before reading
			// anything.
			if (TileMap.MapType != 3)
			{
				return;
			}
			short num = msg.GetScheduleView().ReadInt16Value();
			sbyte b = msg.GetActiveSchedule().ReadRawSByte();
			sbyte monsterID = msg.GetScheduleMirror().ReadSByte();
			Actor2 actor = (Actor2)Actor3.Find(num, b);
			if (actor == null || actor.IsDead)
			{
				return;
			}
			Boss boss = null;
			// The first background whose Kind equals the sent id becomes the target. When none
			// matches, the actor is deactivated and its target is left as it was.
			for (int i = 0; i < GameScreen.Backgrounds.Size(); i++)
			{
				Boss candidate = (Boss)GameScreen.Backgrounds.ElementAt(i);
				if (candidate.Kind == monsterID)
				{
					boss = candidate;
					break;
				}
			}
			if (boss != null)
			{
				actor.TargetBoss = boss;
			}
			else
			{
				actor.IsActive = false;
			}
		}
		catch (System.Exception)
		{
		}
	}

	private void HandleCharacterPart(CipherContext msg)
	{
		try
		{
			// The payload is length-prefixed with a 32-bit value. The bytes are applied to the
			// static tables first and saved under dataCharPart second, so a failure while applying
			// them skips the save.
			sbyte[] array = new sbyte[msg.GetScheduleAlt().ReadInt32BigEndian()];
			msg.GetScheduleAlt().FillBuffer(ref array);
			StaticDataTables.ApplyReadValue21(new AssetReader(new BytePayload(array)), 1);
			ClientSession.SaveMainFile(array, "dataCharPart");
		}
		catch (System.Exception)
		{
		}
	}

	public void BeginMatch(CipherContext msg)
	{
		try
		{
			// A flag of zero or less unfreezes the player and fires shot 84 from 70 pixels above
			// the player. A positive flag resets and freezes the player, clears the event queue,
			// shows the start message and loads dialog image 999. Both branches delete key "999".
			if (msg.GetScheduleAlt().ReadRawSByte() <= 0)
			{
				Actor.IsFrozen = false;
				GameScreen.FireAimedShot(84, 0, GameScreen.Player.PositionX, GameScreen.Player.PositionY - 70, GameScreen.Player.Direction, GameScreen.Player);
				ImageResources.DialogPath.DeleteKey(string.Concat(999));
			}
			else
			{
				ImageResources.DialogPath.DeleteKey(string.Concat(999));
				GameScreen.Player.Reset();
				Actor.IsFrozen = true;
				Actor.EventQueue.ClearItems();
				TextAnimator messageCommand = new TextAnimator(Strings.MatchStartText, 0);
				TextTheme theme = null;
				theme = FrameRenderer.ToElementType(0);
				messageCommand.ResolveKindL(theme);
				GameScreen3.HandleMessage(messageCommand);
				ImageResources.LoadImageById(999, ImageResources.DialogPath, 9000);
			}
		}
		catch (System.Exception)
		{
		}
	}

	public void HandleChatMessage2(CipherContext msg)
	{
		try
		{
			string text = msg.GetScheduleAlt().ReadString();
			string text2 = msg.GetScheduleAlt().ReadString();
			text2 = GameLauncher.PassThrough(text2);
			// Text that is null, empty or only whitespace after PassThrough is dropped without
			// adding anything to the chat.
			if (text2 == null || text2.Trim().Length == 0)
			{
				return;
			}
			// The server sender gets the server label as prefix. The system, notice, event and
			// alert senders get no prefix, and all five pass 1. The clan and team senders pass 0
			// with no prefix, and any other sender passes 0 with its own name as prefix, so sender
			// "Ann" gives "Ann: ".
			if (text.CompareTo(Strings.ServerSender) == 0)
			{
				GameClient.ChatTabs.AddTabMessageDefault(text, Strings.ServerLabel + ": ", text2, 1, false);
			}
			else if (text.CompareTo(Strings.SystemSender) == 0)
			{
				GameClient.ChatTabs.AddTabMessageDefault(text, "", text2, 1, false);
			}
			else if (text.CompareTo(Strings.NoticeSender) == 0)
			{
				GameClient.ChatTabs.AddTabMessageDefault(text, "", text2, 1, false);
			}
			else if (text.CompareTo(Strings.EventSender) == 0)
			{
				GameClient.ChatTabs.AddTabMessageDefault(text, "", text2, 1, false);
			}
			else if (text.CompareTo(Strings.AlertSender) == 0)
			{
				GameClient.ChatTabs.AddTabMessageDefault(text, "", text2, 1, false);
			}
			else if (text.CompareTo(Strings.ClanSender) == 0)
			{
				GameClient.ChatTabs.AddTabMessageDefault(text, "", text2, 0, false);
			}
			else if (text.CompareTo(Strings.TeamSender) == 0)
			{
				GameClient.ChatTabs.AddTabMessageDefault(text, "", text2, 0, false);
			}
			else
			{
				GameClient.ChatTabs.AddTabMessageDefault(text, text + ": ", text2, 0, false);
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Builds a quest from the message. If a read throws, it returns what was built so far: null if
	/// the first read failed, otherwise a quest with only its earlier fields set.
	/// </summary>
	private QuestNode ReadQuestInfo(CipherContext msg)
	{
		QuestNode quest = null;
		try
		{
			quest = new QuestNode(msg.GetScheduleAlt().ReadInt16Value());
			quest.Kind = 1;
			quest.Rank = msg.GetScheduleAlt().ReadRawSByte();
			quest.Tier = msg.GetScheduleAlt().ReadRawSByte();
			quest.Title = msg.GetScheduleAlt().ReadString();
			quest.TargetId = msg.GetScheduleAlt().ReadInt16Value();
			quest.ValueText = msg.GetScheduleAlt().ReadString();
			quest.Label = msg.GetScheduleAlt().ReadString();
			sbyte b = msg.GetScheduleAlt().ReadRawSByte();
			// Conditions are count-prefixed. Types 1 and 2 carry three extra shorts, and any other
			// type carries none, so reading those shorts for a different type would shift every
			// later field.
			for (int i = 0; i < b; i++)
			{
				sbyte b2 = msg.GetScheduleAlt().ReadRawSByte();
				ValueDisplay display = new ValueDisplay(b2);
				if (b2 == 2 || b2 == 1)
				{
					display.SetValueLabelMode2WhenMode1(msg.GetScheduleAlt().ReadInt16Value(), msg.GetScheduleAlt().ReadInt16Value(), msg.GetScheduleAlt().ReadInt16Value());
				}
				quest.Conditions.AppendItem(display);
			}
			quest.Note = msg.GetScheduleAlt().ReadString();
			quest.MaxCount = msg.GetScheduleAlt().ReadInt16Value();
		}
		catch (System.Exception)
		{
		}
		return quest;
	}

	public void HandleUnitStatus(CipherContext msg)
	{
		try
		{
			Actor3 actor = Actor3.Find(msg.GetScheduleAlt().ReadInt16BigEndian(), 0);
			if (actor != null)
			{
				// StatusType is reset to 0 before the code is read. Code 1 gives 6, codes 2 and 3
				// give 1, and any other code up to 10 gives 4 (for example 0 or -3). Codes above
				// 10 leave it at 0.
				actor.StatusType = 0;
				actor.StatusValue = msg.GetScheduleAlt().ReadInt32BigEndian();
				sbyte b = msg.GetScheduleAlt().ReadRawSByte();
				if (b == 1)
				{
					actor.StatusType = 6;
				}
				else if (b == 2 || b == 3)
				{
					actor.StatusType = 1;
				}
				else if (b <= 10)
				{
					actor.StatusType = 4;
				}
			}
		}
		catch (System.Exception)
		{
		}
	}

	public void HandleLoginSuccess(CipherContext msg)
	{
		try
		{
			string text = msg.GetScheduleAlt().ReadString();
			string text2 = msg.GetScheduleAlt().ReadString();
			// The account name and password are saved before the message showing them is built.
			GameClient.Session.SaveLogin(text, text2);
			GameLauncher.ReleaseBridgeHandle("MAIN_frist_login");
			GameClient.ShowMessage(Strings.RegisterSuccessText + "\n" + Strings.AccountLabel + ": " + text + "\n" + Strings.PasswordLabel + ": " + text2);
		}
		catch (System.Exception)
		{
		}
	}

	public void ApplyStateChange(CipherContext msg)
	{
		try
		{
			sbyte b = msg.GetScheduleAlt().ReadRawSByte();
			sbyte b2 = msg.GetScheduleAlt().ReadRawSByte();
			// Every action except 0 makes sure a selection screen exists. Action 0 always replaces
			// it with a new one.
			if (b != 0 && SelectionScreen.Current == null)
			{
				SelectionScreen.Current = new SelectionScreen(6, 1);
			}
			switch (b)
			{
			case 0:
				SelectionScreen.Current = new SelectionScreen(6, 1);
				SelectionScreen.Current.SetRightName(msg.GetScheduleAlt().ReadString());
				SelectionScreen.Current.EnterIdleFromState(GameClient.MainGameScreen);
				break;
			case 1:
			{
				sbyte b3 = msg.GetScheduleAlt().ReadRawSByte();
				// Item type 6 carries a 32-bit duration for the chosen side instead of an item.
				// Side values other than 0 and 1 read the duration and discard it.
				if (b3 == 6)
				{
					int duration = msg.GetScheduleAlt().ReadInt32BigEndian();
					switch (b2)
					{
					case 0:
						SelectionScreen.Current.LeftPanel.Duration = duration;
						break;
					case 1:
						SelectionScreen.Current.RightPanel.Duration = duration;
						break;
					}
					break;
				}
				sbyte b4 = msg.GetScheduleAlt().ReadRawSByte();
				GameItem blindDucer = null;
				// Mode 0 sends only a short key and builds a plain item. Mode 1 sends full data,
				// read for types 3, 7 and 4. Any other combination leaves the item null, and the
				// panel is not updated.
				if (b4 == 0)
				{
					short key = msg.GetScheduleAlt().ReadInt16Value();
					blindDucer = new GameItem(b3, key, 0, 1, 0, 0);
				}
				else if (b4 == 1)
				{
					if (b3 == 3)
					{
						blindDucer = ReadItemData(msg, false);
					}
					if (b3 == 7)
					{
						blindDucer = ReadSkillEntry(msg, false);
					}
					if (b3 == 4)
					{
						blindDucer = CreateItem(msg, false, b3);
					}
				}
				if (blindDucer != null)
				{
					SelectionScreen.Current.UpdatePanelItems(b2, b4, blindDucer);
				}
				break;
			}
			case 3:
				// Actions 3 and 4 set rarity 1 or 2 on the chosen side. Only the left side also
				// changes its layout.
				switch (b2)
				{
				case 0:
					SelectionScreen.Current.LeftPanel.Rarity = 1;
					SelectionScreen.Current.LayoutLeftPair();
					break;
				case 1:
					SelectionScreen.Current.RightPanel.Rarity = 1;
					break;
				}
				break;
			case 4:
				switch (b2)
				{
				case 0:
					SelectionScreen.Current.LeftPanel.Rarity = 2;
					SelectionScreen.Current.ResetToSingleControl();
					break;
				case 1:
					SelectionScreen.Current.RightPanel.Rarity = 2;
					break;
				}
				break;
			case 2:
			{
				string pass = msg.GetScheduleAlt().ReadString();
				switch (b2)
				{
				case 0:
					SelectionScreen.Current.LeftPanel.Password = pass;
					break;
				case 1:
					SelectionScreen.Current.RightPanel.Password = pass;
					break;
				}
				break;
			}
			case 5:
			{
				string text2 = msg.GetScheduleAlt().ReadString();
				GameClient.MainGameScreen.StartIdle();
				GameClient.ShowMessage(text2);
				break;
			}
			case 6:
			{
				short characterId = msg.GetScheduleAlt().ReadInt16Value();
				string text = msg.GetScheduleAlt().ReadString();
				ItemSlot.AddOrUpdateGuild(characterId, 4, text, Strings.InviteText, 0, 0);
				break;
			}
			}
		}
		catch (System.Exception)
		{
		}
	}

	public void ReadSkillSlots(CipherContext msg)
	{
		try
		{
			sbyte b = msg.GetScheduleView().ReadSByte();
			// A count of 1 or less only resets the markers and keeps the old TileCodes array.
			if (b <= 1)
			{
				GameScreen3.IntroDone = true;
				Actor.LastTargetIndex = -1;
				GameScreen3.HighlightIndex = -1;
				return;
			}
			GameScreen3.IntroDone = true;
			Actor.LastTargetIndex = -1;
			// Any larger count replaces TileCodes with exactly that many shorts.
			Actor.TileCodes = new short[b];
			for (int i = 0; i < b; i++)
			{
				Actor.TileCodes[i] = msg.GetScheduleMirror().ReadInt16Value();
			}
			GameScreen3.AnimationFrames = -75;
			GameScreen3.HighlightIndex = -1;
		}
		catch (System.Exception)
		{
		}
	}

	public void UpdateEntityView(CipherContext msg)
	{
		try
		{
			short num = msg.GetScheduleView().ReadInt16Value();
			sbyte b = msg.GetScheduleAlt().ReadSByte();
			Actor3 actor = Actor3.Find(num, b);
			if (actor == null || actor.IsDead)
			{
				return;
			}
			sbyte b2 = msg.GetScheduleView().ReadSByte();
			actor.Amount = msg.GetScheduleSpare().ReadInt32BigEndian();
			int num2 = msg.GetScheduleMirror().ReadInt32BigEndian();
			int num3 = msg.GetScheduleBase().ReadInt32BigEndian();
			// A nonzero change sets the hit points and queues a label. A positive change is
			// prefixed with "dataMon", so 5 gives "dataMon5", while -5 stays "-5". Flag 1 shows
			// the raw number above the actor instead. A zero change leaves the hit points as they
			// were.
			if (num3 != 0)
			{
				string text = string.Concat(num3);
				if (num3 > 0)
				{
					text = "dataMon" + num3;
				}
				actor.HitPoints = num2;
				if (b2 == 1)
				{
					GameScreen.EnqueueLabelAt(num3, 1, actor.PositionX, actor.PositionY - actor.Height, -104);
				}
				else
				{
					GameScreen.EnqueueLabel(text, actor.PositionX - -76, actor.PositionY - actor.Height / 5 * 1 - scrollOffset, 5);
				}
			}
			// An actor in state 4 whose hit points are above zero again is reset.
			if (actor.State == 4 && actor.HitPoints > 0)
			{
				actor.ResetState();
			}
			for (int i = 0; i < Actor.ActiveObjects.Size(); i++)
			{
				ItemSlot slot = (ItemSlot)Actor.ActiveObjects.ElementAt(i);
				// Only the first matching slot is updated, and only for actor type 0.
				if (slot.MessageId == num && b == 0)
				{
					slot.SetMetrics(num2, actor.Amount, actor.Capacity);
					break;
				}
			}
			// Type 1 messages end here. Other types also carry max energy, energy and an energy
			// change, which updates the energy and adds floating text only when it is nonzero.
			if (b != 1)
			{
				actor.MaxEnergy = msg.GetScheduleAux().ReadInt32BigEndian();
				int num4 = msg.GetSchedulePrimary().ReadInt32BigEndian();
				int num5 = msg.GetSchedulePrimary().ReadInt32BigEndian();
				if (num5 != 0)
				{
					string text2 = string.Concat(num5);
					if (num5 > 0)
					{
						text2 = "Cảm ứng chạm" + num5;
					}
					actor.Energy = num4;
					GameScreen.AddFloatingText(text2, actor.PositionX + -105, actor.PositionY - actor.Height / 5 * 3 - scrollOffset, 4);
				}
			}
			// Starting from 1, the step gives -25, which is above -45, so the value returns to 1.
			scrollOffset += -26;
			if (scrollOffset > -45)
			{
				scrollOffset = 1;
			}
		}
		catch (System.Exception)
		{
		}
	}

	public void HandleCmdEvent(CipherContext msg)
	{
		try
		{
			sbyte b = msg.GetScheduleAlt().ReadRawSByte();
			RuntimeUtils.LogEntry(" cmdEvent action = " + b);
			switch (b)
			{
			case 2:
			{
				// Action 2 creates and initializes a queue only when none exists, then loads the
				// count-prefixed action bytes into it.
				if (GameClient.Actions == null)
				{
					GameClient.Actions = new ActionQueue();
					GameClient.Actions.Initialize();
				}
				sbyte b2 = msg.GetScheduleAlt().ReadRawSByte();
				sbyte[] array = new sbyte[b2];
				for (int i = 0; i < b2; i++)
				{
					array[i] = msg.GetScheduleAlt().ReadRawSByte();
				}
				GameClient.Actions.SetActions(array);
				break;
			}
			case 3:
				// Action 3 initializes the queue on every call, including an existing one, before
				// showing it as the pending dialog.
				if (GameClient.Actions == null)
				{
					GameClient.Actions = new ActionQueue();
				}
				GameClient.Actions.Initialize();
				GameClient.SetPendingDialog(GameClient.Actions);
				break;
			case 1:
				GameClient.ClearOverlayState();
				break;
			}
		}
		catch (System.Exception)
		{
		}
	}

	public void HandleSessionCommand(CipherContext msg)
	{
		try
		{
			sbyte b = msg.GetScheduleView().ReadSByte();
			// The listener is created on first use, so every command below has a panel to act on.
			if (ActionPanel.Listener == null)
			{
				ActionPanel.Listener = new ActionPanel();
			}
			switch (b)
			{
			case 3:
			{
				string showInfoServer = msg.GetKeySchedule().ReadString();
				sbyte b2 = msg.GetActiveSchedule().ReadSByte();
				RemoteShip ship = new RemoteShip(1, 1, showInfoServer, 1, 0);
				ship.Variant = b2;
				ActionPanel.Listener.ShowAvatarLookL(ship);
				break;
			}
			case 4:
				// A zero byte sets the first flag and any other value sets the second. Neither
				// flag is cleared here.
				if (msg.GetScheduleStaged().ReadSByte() == 0)
				{
					ActionPanel.Listener.IsFirstActive = true;
				}
				else
				{
					ActionPanel.Listener.IsSecondActive = true;
				}
				break;
			case 6:
			{
				string showInfoServer = msg.GetScheduleTail().ReadString();
				ActionPanel.Listener.SetMessageLines(showInfoServer);
				break;
			}
			case 0:
				ActionPanel.Listener.Level = msg.GetScheduleView().ReadInt16Value();
				break;
			}
			// Runs for every command code, including codes that no case above handles.
			ActionPanel.Listener.ApplyRemoveCommand(b);
		}
		catch (System.Exception)
		{
		}
	}
}
