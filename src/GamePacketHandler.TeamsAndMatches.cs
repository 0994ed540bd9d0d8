/*
 * Decodes a group of server messages for rooms, the upgrade panel, the character list, hand tiles,
 * progress notices and the team roster, and writes the decoded values into static UI and game
 * state. Most handlers read a subtype byte first and switch on it, reading further fields only in
 * the matching branch. They share the static slot array AutoUpgradePanel.ItemSlots and the
 * singletons BattleScene2.Instance, AutoUpgradePanel.Instance and ItemListPanel2.Instance, so some
 * subtypes depend on another having created or filled that state first. Every handler that takes a
 * CipherContext discards any exception in its catch, so a failed read or lookup stops it partway
 * and keeps the writes already made.
 */
using System;
using UnityEngine;

public partial class GamePacketHandler : FrameRenderer
{
	/// <summary>
	/// Any nonzero subtype creates BattleScene2.Instance if it is missing, before the switch runs;
	/// subtype 0 never uses the scene, and subtype 3 replaces it anyway.
	/// </summary>
	public void HandleRoomUpdate(CipherContext packet)
	{
		sbyte b = 0;
		try
		{
			b = packet.GetActiveSchedule().ReadSByte();
			bool flag = b != 0;
			if (flag)
			{
				bool flag2 = BattleScene2.Instance == null;
				if (flag2)
				{
					BattleScene2.Instance = new BattleScene2(0, -1);
				}
			}
			switch (b)
			{
			case 0:
			{
				short num = packet.GetScheduleHandle().ReadInt16BigEndian();
				sbyte b2 = packet.GetScheduleHandle().ReadSByte();
				short num2 = packet.GetScheduleSecondary().ReadInt16BigEndian();
				// The found item is copied with num2 as the fourth constructor value; its level is
				// kept only when the kind byte is 1 and is otherwise forced to 2. The copy goes to
				// slot 1 and slot 0 is cleared.
				GameItem foundItem = GameItem.FindItemByKindE(b2, num, Actor.EventList);
				bool flag3 = foundItem != null;
				if (flag3)
				{
					sbyte b3 = foundItem.Level;
					bool flag4 = b2 != 1;
					if (flag4)
					{
						b3 = 2;
					}
					GameItem newItem = new GameItem(b2, foundItem.ItemId2, foundItem.ImageId, num2, b3, foundItem.Enhancement);
					AutoUpgradePanel.ItemSlots[1] = newItem;
					AutoUpgradePanel.ItemSlots[0] = null;
				}
				break;
			}
			case 1:
			{
				// Subtype 1 stores the message on the scene even when no item is found; the copy
				// goes to slot 0, with its level kept only when the kind byte is 4 and otherwise
				// set to 8.
				string text = packet.GetSchedulePrimary().ReadString();
				BattleScene2.Instance.MessageText = text;
				short num3 = packet.GetScheduleAlt().ReadInt16BigEndian();
				sbyte b4 = packet.GetScheduleHandle().ReadSByte();
				short num4 = packet.GetScheduleSpare().ReadInt16BigEndian();
				GameItem foundItem2 = GameItem.FindItemByKindE(b4, num3, Actor.EventList);
				bool flag5 = foundItem2 != null;
				if (flag5)
				{
					sbyte b5 = foundItem2.Level;
					bool flag6 = b4 != 4;
					if (flag6)
					{
						b5 = 8;
					}
					GameItem newItem2 = new GameItem(foundItem2.Kind, foundItem2.ItemId2, foundItem2.ImageId, num4, b5, foundItem2.Enhancement);
					AutoUpgradePanel.ItemSlots[0] = newItem2;
					// This expects slot 1 to be filled already, as subtype 0 does. Otherwise the
					// exception ends the handler before ResultSlotFilled is set.
					AutoUpgradePanel.ItemSlots[1].Enabled = true;
					BattleScene2.Instance.ResultSlotFilled = 1;
				}
				break;
			}
			case 3:
				// Subtype 3 always builds a fresh scene, replacing any instance made above, then
				// enters it from the main game screen.
				BattleScene2.Instance = new BattleScene2(0, -1);
				BattleScene2.Instance.EnterGuardFromState(GameClient.MainGameScreen);
				break;
			case 2:
				GameClient.ShowMessage(packet.GetScheduleBase().ReadString());
				break;
			}
		}
		catch (Exception ex)
		{
		}
	}

	/// <summary>
	/// Reads a subtype, a 16-bit count and that many signed bytes, and passes both to
	/// DispatchSyncMessage; a count of zero or less passes a null array rather than an empty one.
	/// </summary>
	public void HandleDeckSync(CipherContext packet)
	{
		sbyte b = 0;
		try
		{
			b = packet.GetScheduleAlt().ReadSByte();
			short num = packet.GetScheduleAlt().ReadInt16BigEndian();
			sbyte[] array = null;
			bool flag = num > 0;
			if (flag)
			{
				array = new sbyte[num];
				int i = 0;
				while (i < array.Length)
				{
					array[i] = packet.GetScheduleAlt().ReadSByte();
					i++;
				}
			}
			GameClient.Session.DispatchSyncMessage(b, array);
		}
		catch (Exception ex)
		{
		}
	}

	public void HandleMatchStart(CipherContext packet)
	{
		sbyte b = 0;
		short num = 0;
		try
		{
			// The login fields are saved and the character list is emptied before anything is
			// read, so the list ends up holding only this packet's entries.
			GameClient.Session.SaveLogin(GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
			CharacterSelectScreen.characters.PurgeItems();
			b = packet.GetScheduleBase().ReadSByte();
			sbyte b2 = 1;
			// The loop runs from 1 to b-1, so b = 4 yields three ships, while b = 1 or b = 0
			// yields none.
			while (b2 < b)
			{
				short num2 = packet.GetScheduleSecondary().ReadInt16BigEndian();
				string text = packet.GetScheduleAlt().ReadString();
				RemoteShip ship = new RemoteShip(num2, 0, text, 1, 0);
				ship.AvatarLook = packet.GetScheduleStaged().ReadSByte();
				ship.CharacterLevel = packet.GetKeySchedule().ReadInt16BigEndian();
				ship.SetHead(packet.GetScheduleReserve().ReadInt16BigEndian());
				ship.SetBody(packet.GetScheduleTail().ReadInt16BigEndian());
				short num3 = packet.GetSchedulePrimary().ReadInt16BigEndian();
				bool flag = num3 >= 1;
				if (flag)
				{
					ship.Clan = new ClanProfile();
					ship.Clan.ItemId = num3;
					ship.Clan.Stock = -77;
				}
				sbyte b3 = packet.GetScheduleBase().ReadSByte();
				short[] array = new short[b3];
				short num4 = 0;
				while (num4 < array.Length)
				{
					array[num4] = -1;
					// Only entries 1 to b3-1 can be filled, and only when their flag byte is 0.
					// Entry 0 and every skipped entry keep -1, so -1 marks "no value" for
					// SetEquippedParts.
					num4 += 1;
				}
				for (int i = 1; i < b3; i++)
				{
					bool flag2 = packet.GetActiveSchedule().ReadSByte() == 0;
					if (flag2)
					{
						array[i] = packet.GetScheduleAux().ReadInt16BigEndian();
					}
				}
				ship.SetEquippedParts(array);
				// The 32-bit value is read only when OMDHCECPDOF is nonzero, so the byte layout of
				// each entry depends on that byte.
				ship.OMDHCECPDOF = packet.GetScheduleView().ReadSByte();
				bool flag3 = ship.OMDHCECPDOF != 0;
				if (flag3)
				{
					ship.CCFLAPFDHDJ = packet.GetActiveSchedule().ReadInt32BigEndian();
				}
				CharacterSelectScreen.characters.EnqueueItem(ship);
				b2 += 1;
			}
			// A count of 0 returns to the login screen; any other value, including 1 with no
			// entries, starts guarding the character select screen.
			bool flag4 = b == 0;
			if (flag4)
			{
				SceneManager.GetInstance().EnterFromState(GameClient.LoginScreen);
			}
			else
			{
				CharacterSelectScreen.GetPending().StartGuarding();
			}
		}
		catch (Exception ex)
		{
		}
	}

	public void HandleQueuedCommand(CipherContext packet)
	{
		try
		{
			// The phase is reset and the current map id saved before deciding. If TryTriggerHotkey
			// accepts the value, the value and the packet are kept in PendingOpcode and
			// PendingPacket and auto attack is turned off instead of entering the map now;
			// otherwise HandleMapEnter gets the packet with that value already read.
			GamePacketHandler.CurrentPhase = 0;
			GameClient.Map.SavedMapId = GameClient.Map.Active;
			short num = packet.GetScheduleAlt().ReadInt16BigEndian();
			bool flag = this.TryTriggerHotkey(num);
			if (flag)
			{
				this.PendingOpcode = num;
				this.PendingPacket = packet;
				GamePacketHandler.AutoAttackEnabled = false;
			}
			else
			{
				this.HandleMapEnter(packet, num);
			}
		}
		catch (Exception ex)
		{
		}
	}

	public void HandleAccountInfo(CipherContext packet)
	{
		try
		{
			// Stores the account status byte and the account name in static fields.
			GamePacketHandler.AccountStatus = packet.GetSchedulePrimary().ReadSByte();
			GamePacketHandler.AccountName = packet.GetScheduleView().ReadString();
		}
		catch (Exception ex)
		{
		}
	}

	public void HandleHandList(CipherContext packet)
	{
		try
		{
			sbyte b = packet.GetScheduleAlt().ReadSByte();
			// A count of zero or less clears IntroDone and leaves TileCodes as it was; a positive
			// count allocates a new array of exactly that many codes and sets AnimationFrames to
			// 30. Both paths reset LastTargetIndex and HighlightIndex to -1.
			bool flag = b <= 0;
			if (flag)
			{
				GameScreen3.IntroDone = false;
				Actor.LastTargetIndex = -1;
				GameScreen3.HighlightIndex = -1;
			}
			else
			{
				GameScreen3.IntroDone = true;
				Actor.LastTargetIndex = -1;
				Actor.TileCodes = new short[b];
				for (short b2 = 0; b2 < b; b2 += 1)
				{
					Actor.TileCodes[b2] = packet.GetScheduleAlt().ReadInt16BigEndian();
				}
				GameScreen3.AnimationFrames = 30;
				GameScreen3.HighlightIndex = -1;
			}
		}
		catch (Exception ex)
		{
		}
	}

	public void HandleProgressNotice(CipherContext packet)
	{
		try
		{
			short num = packet.GetScheduleAlt().ReadInt16BigEndian();
			sbyte b = packet.GetScheduleAlt().ReadSByte();
			short num2 = packet.GetScheduleAlt().ReadInt16BigEndian();
			short num3 = packet.GetScheduleAlt().ReadInt16BigEndian();
			// Preset11 is picked once progress reaches the target: 5 of 5 or 6 of 5 gives
			// Preset11, while 3 of 5 keeps Preset15.
			TextTheme theme = TextTheme.Preset15;
			bool flag = num2 >= num3;
			if (flag)
			{
				theme = TextTheme.Preset11;
			}
			switch (b)
			{
			case 1:
			{
				// Kind 1 takes the label from the monster record with id num. Kind 5 uses num as
				// an index into ValueDisplay.Labels and shows nothing when it is out of range;
				// other kinds show nothing.
				MenuEntry entry = Monster.GetOrCreateRecord(num);
				GameScreen3.ShowMessage(Strings.QuestProgressPrefix + " " + entry.Label + ": " + num2.ToString() + "/" + num3.ToString(), theme);
				break;
			}
			case 5:
				bool flag2 = num < ValueDisplay.Labels.Length;
				if (flag2)
				{
					GameScreen3.ShowMessage(Strings.ProgressPrefix + " " + ValueDisplay.Labels[num] + ": " + num2.ToString() + "/" + num3.ToString(), theme);
				}
				break;
			}
		}
		catch (Exception ex)
		{
		}
	}

	public void HandleGameAction(CipherContext packet)
	{
		string arg = "";
		try
		{
			sbyte b = packet.GetScheduleSecondary().ReadSByte();
			RuntimeUtils.LogMessage("===--- Chia Doi ---===" + b.ToString());
			// Every subtype except 1 makes sure AutoUpgradePanel.Instance exists, built with 100,
			// before the switch; subtype 7 then replaces it with one built with 101. Subtype 1
			// only opens a dialog.
			bool flag = b != 1;
			if (flag)
			{
				bool flag2 = AutoUpgradePanel.Instance == null;
				if (flag2)
				{
					AutoUpgradePanel.Instance = new AutoUpgradePanel(100, -1);
				}
			}
			switch (b)
			{
			case 0:
				GameClient.ShowMessage(packet.GetScheduleReserve().ReadString());
				break;
			case 7:
				AutoUpgradePanel.Instance = new AutoUpgradePanel(101, -1);
				AutoUpgradePanel.Instance.EnterIdleFromState(GameClient.MainGameScreen);
				break;
			case 4:
			{
				// Subtype 4 copies the kind 6 item with id num into slot 0 as kind 1, with its
				// fourth value set to 0.
				short num = packet.GetScheduleView().ReadInt16BigEndian();
				GameItem sourceItem = GameItem.FindItemByKind(6, num, Actor.EventList);
				bool flag3 = sourceItem != null;
				if (flag3)
				{
					GameItem newItem = new GameItem(1, sourceItem.ItemId2, sourceItem.ImageId, 0, sourceItem.Level, sourceItem.Enhancement);
					AutoUpgradePanel.ItemSlots[0] = newItem;
				}
				sbyte b2 = packet.GetScheduleSpare().ReadSByte();
				// Reward entries fill the slot array from its end: with b2 = 2, i = 1 writes the
				// last slot and i = 2 the one before it.
				for (int i = 1; i <= b2; i++)
				{
					short num2 = packet.GetScheduleView().ReadInt16BigEndian();
					short condition = packet.GetActiveSchedule().ReadInt16BigEndian();
					// The skill is looked up in SkillCache by its id as text. Its ItemId2 and the
					// id build the reward, and the second short read becomes Stars.
					SkillEntry skill = (SkillEntry)GameItem.SkillCache.GetValue(num2.ToString() ?? "Trắng");
					GameItem rewardItem = new GameItem(1, skill.ItemId2, num2);
					rewardItem.Stars = condition;
					AutoUpgradePanel.ItemSlots[AutoUpgradePanel.ItemSlots.Length - i] = rewardItem;
				}
				// The three ints and the byte go to SetLayout. The byte is also stored as Budget,
				// and BaseCost and ExtraOffsetY are reset to 0 before SetLayout and SelectPiece
				// run.
				int num3 = packet.GetScheduleTail().ReadInt32BigEndian();
				int num4 = packet.GetScheduleSecondary().ReadInt32BigEndian();
				int num5 = packet.GetActiveSchedule().ReadInt32BigEndian();
				sbyte b3 = packet.GetScheduleView().ReadSByte();
				AutoUpgradePanel.Instance.Budget = b3;
				AutoUpgradePanel.Instance.BaseCost = 0;
				AutoUpgradePanel.Instance.ExtraOffsetY = 0;
				AutoUpgradePanel.Instance.SetLayout(b3, num3, num4, num5);
				AutoUpgradePanel.Instance.SelectPiece();
				break;
			}
			case 1:
			{
				string text = packet.GetScheduleAux().ReadString();
				// Subtype 1 stores ActiveEventId, then shows the text in a dialog with an accept
				// command and a close command, both built with this handler.
				GamePacketHandler.ActiveEventId = packet.GetScheduleTail().ReadInt16BigEndian();
				ObjectList commands = new ObjectList();
				Unit acceptCommand = new Unit(Strings.AcceptButtonLabel, -80, 0, this);
				commands.IncludeItem(acceptCommand);
				Unit cancelCommand = new Unit(Strings.CloseButtonText, 0, 1, this);
				commands.AttachItem(cancelCommand);
				GameClient.ShowDialog(text, commands, true);
				break;
			}
			case 2:
			{
				// Subtypes 2 and 3 differ only in the reader used and in the Phase set, 1 or 5.
				arg = packet.GetScheduleMirror().ReadString();
				AutoUpgradePanel.Instance.MessageText = arg;
				AutoUpgradePanel.Instance.Phase = 1;
				break;
			}
			case 3:
			{
				arg = packet.GetScheduleSpare().ReadString();
				AutoUpgradePanel.Instance.MessageText = arg;
				AutoUpgradePanel.Instance.Phase = 5;
				break;
			}
			case 5:
			{
				sbyte b4 = packet.GetScheduleSecondary().ReadSByte();
				short num6 = packet.GetActiveSchedule().ReadInt16BigEndian();
				sbyte b5 = packet.GetScheduleBase().ReadSByte();
				// A flag of 0 empties slot 0 and sets PercentDivisor to 1. Otherwise the kind 1
				// item is copied into slot 0 as kind 7, with Stars from b5. In both cases
				// ExtraOffsetY is read afterwards and SelectPiece runs.
				bool flag4 = b4 == 0;
				if (flag4)
				{
					AutoUpgradePanel.ItemSlots[0] = null;
					AutoUpgradePanel.PercentDivisor = 1;
				}
				else
				{
					GameItem sourceItem2 = GameItem.FindItemByKindE(1, num6, Actor.EventList);
					bool flag5 = sourceItem2 != null;
					if (flag5)
					{
						GameItem newItem2 = new GameItem(7, sourceItem2.ItemId2, sourceItem2.ImageId, 0, sourceItem2.Level, sourceItem2.Enhancement);
						newItem2.Stars = b5;
						AutoUpgradePanel.ItemSlots[0] = newItem2;
					}
				}
				AutoUpgradePanel.Instance.ExtraOffsetY = packet.GetScheduleAlt().ReadSByte();
				AutoUpgradePanel.Instance.SelectPiece();
				break;
			}
			case 6:
			{
				sbyte b6 = packet.GetScheduleTail().ReadSByte();
				short num7 = packet.GetSchedulePrimary().ReadInt16BigEndian();
				sbyte b7 = packet.GetScheduleSpare().ReadSByte();
				// Subtype 6 follows the same pattern for slot 2, using a kind 8 item, then reads
				// BaseCost and calls ProcessSelection.
				bool flag6 = b6 == 0;
				if (flag6)
				{
					AutoUpgradePanel.ItemSlots[2] = null;
				}
				else
				{
					GameItem sourceItem3 = GameItem.FindItemByKind(8, num7, Actor.EventList);
					bool flag7 = sourceItem3 != null;
					if (flag7)
					{
						GameItem newItem3 = new GameItem(8, sourceItem3.ItemId2, sourceItem3.ImageId, 1, sourceItem3.Level, sourceItem3.Enhancement);
						newItem3.Stars = b7;
						AutoUpgradePanel.ItemSlots[2] = newItem3;
					}
				}
				AutoUpgradePanel.Instance.BaseCost = packet.GetScheduleReserve().ReadSByte();
				AutoUpgradePanel.Instance.ProcessSelection();
				RuntimeUtils.LogError("Chia Cặp" + AutoUpgradePanel.Instance.BaseCost.ToString());
				break;
			}
			case 14:
			{
				sbyte b8 = packet.GetScheduleHandle().ReadSByte();
				short num8 = packet.GetScheduleSpare().ReadInt16BigEndian();
				// Subtype 14 handles slot 1: a kind 2 item is copied as kind 3, then SelectPiece
				// runs.
				bool flag8 = b8 == 0;
				if (flag8)
				{
					AutoUpgradePanel.ItemSlots[1] = null;
				}
				else
				{
					GameItem sourceItem4 = GameItem.FindItemByKind(2, num8, Actor.EventList);
					bool flag9 = sourceItem4 != null;
					if (flag9)
					{
						GameItem newItem4 = new GameItem(3, sourceItem4.ItemId2, sourceItem4.ImageId, 1, sourceItem4.Level, sourceItem4.Enhancement);
						AutoUpgradePanel.ItemSlots[1] = newItem4;
					}
				}
				AutoUpgradePanel.Instance.SelectPiece();
				break;
			}
			}
		}
		catch (Exception ex)
		{
		}
	}

	private void ApplySlotValues(int index)
	{
		// Copies row index of HotbarLayouts into the Cost of the learned moves. The loop breaks
		// after i = 2, so with five moves only moves 0 to 2 change, and with two moves both
		// change.
		for (int i = 0; i < Actor.LearnedMoves.CountNullSafe(); i++)
		{
			((SkillInfo)Actor.LearnedMoves.LookupAt(i)).Cost = this.HotbarLayouts[index][i];
			bool flag = i == 2;
			if (flag)
			{
				break;
			}
		}
	}

	public void HandleSceneLoad(CipherContext packet)
	{
		try
		{
			// Reads two strings and saves them as the login, releases the bridge handle, then
			// shows a message built from the second string and fixed text.
			string itemname = packet.GetScheduleSpare().ReadString();
			string nameNotHK = packet.GetScheduleMirror().ReadString();
			GameClient.Session.SaveLogin(itemname, nameNotHK);
			GameLauncher.ReleaseBridgeHandle("/bg/b21.png");
			GameClient.ShowMessage(string.Concat(new string[]
			{
				nameNotHK,
				Strings.ColonSeparator,
				Strings.NotFoundSuffix,
				"/bg/sky8.png",
				""
			}));
		}
		catch (Exception ex)
		{
		}
	}

	public void HandleBinaryPayload(CipherContext packet)
	{
		try
		{
			// The 32-bit big-endian length prefix sizes the buffer before FillBuffer. A negative
			// length throws at allocation, and the catch ends the handler without parsing.
			sbyte[] buffer = new sbyte[packet.GetScheduleAlt().ReadInt32BigEndian()];
			packet.GetScheduleAlt().FillBuffer(ref buffer);
			AnimatedSprite2.ParseAnimationData(buffer, true);
		}
		catch (Exception ex)
		{
		}
	}

	public void HandleItemNotice(CipherContext packet)
	{
		try
		{
			short num = packet.GetScheduleAlt().ReadInt16BigEndian();
			sbyte b = packet.GetScheduleAlt().ReadSByte();
			// The actor is found by the short id and the byte, and the text is read only when that
			// actor exists.
			Actor3 actor = Actor3.Find(num, b);
			bool flag = actor != null;
			if (flag)
			{
				string text = packet.GetScheduleAlt().ReadString();
				text = (actor.PendingChatText = GameLauncher.PassThrough(text));
				// The text is always stored on the actor, but the chat line is shown only when
				// Kind is 0.
				bool flag2 = actor.Kind == 0;
				if (flag2)
				{
					GameClient.ChatTabs.AddTabMessageDefault(Strings.SystemChannelName, "", actor.Name + ": " + text, 1, false);
				}
			}
		}
		catch (Exception ex)
		{
		}
	}

	public bool IsSpecialOpcode()
	{
		// Returns true only when GameClient.Map.Active is one of the seven listed map ids; it
		// reads no packet.
		bool flag = GameClient.Map.Active == 58 || GameClient.Map.Active == 59 || GameClient.Map.Active == 109 || GameClient.Map.Active == 119 || GameClient.Map.Active == 120 || GameClient.Map.Active == 121 || GameClient.Map.Active == 123;
		return flag;
	}

	public void HandleTeamRoster(CipherContext packet)
	{
		try
		{
			// Subtype 0 builds a new ItemListPanel2 from the roster. Subtype 1 updates one entry
			// of the existing panel, so a subtype 0 message must have come first.
			sbyte b = packet.GetScheduleStaged().ReadSByte();
			switch (b)
			{
			case 0:
			{
				sbyte b2 = packet.GetSchedulePrimary().ReadSByte();
				ObjectList slots = new ObjectList();
				// Each entry holds an item id, a 32-bit cost stored as SpareIndex, and a line
				// count b4, followed by b4 lines of a string, a byte, two shorts and a byte each.
				for (int i = 0; i < b2; i++)
				{
					ItemSlot slot = null;
					short item = packet.GetScheduleSpare().ReadInt16BigEndian();
					int cost = packet.GetScheduleView().ReadInt32BigEndian();
					slot = new ItemSlot(i);
					sbyte b3 = 1;
					sbyte b4 = packet.GetScheduleMirror().ReadSByte();
					slot.Payload = new SegmentChain(item, b3, b4);
					slot.Payload.SpareIndex = cost;
					ObjectList lines = new ObjectList();
					for (int j = 0; j < b4; j++)
					{
						LinePanel line = new LinePanel(packet.GetScheduleView().ReadString(), packet.GetScheduleSpare().ReadSByte(), packet.GetScheduleAlt().ReadInt16BigEndian(), packet.GetScheduleAux().ReadInt16BigEndian(), packet.GetScheduleView().ReadSByte());
						bool flag = line != null;
						if (flag)
						{
							lines.SuffixItem(line);
						}
					}
					slot.Payload.Segments = lines;
					bool flag2 = slot != null;
					if (flag2)
					{
						slots.EnlistItem(slot);
					}
				}
				ItemListPanel2.Instance = new ItemListPanel2(slots);
				ItemListPanel2.Instance.EnterFromState(GameClient.MainGameScreen);
				break;
			}
			case 1:
			{
				short index = packet.GetScheduleSpare().ReadInt16BigEndian();
				int gbuttonId = packet.GetScheduleMirror().ReadInt32BigEndian();
				ItemListPanel2.Instance.UpdateEntry(index, gbuttonId);
				break;
			}
			}
		}
		catch (Exception ex)
		{
		}
	}
}
