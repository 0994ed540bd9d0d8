/*
 * Decodes server messages about the player's clan, boss entities, screen flashes and an
 * auto-upgrade panel, and maps numeric image ids to resource paths. Each handler reads fields in a
 * fixed order from the message stream, so every read must match the server's field layout and
 * order. Decoded values go straight into shared static state such as GameScreen.Player.Clan,
 * GameClient's screens, Actor statics and BattleScene2.Instance. The handlers catch and discard
 * every exception, so a short or malformed message stops partway and leaves whatever was already
 * applied.
 */
using System;

public partial class GamePacketHandler : FrameRenderer
{
	public void HandleClanMessage(CipherContext message)
	{
		try
		{
			// The command byte picks the layout of the rest of the message. Commands with no case,
			// such as 6 or 18, read nothing further and change nothing.
			sbyte command = message.GetScheduleAlt().ReadByte();
			switch (command)
			{
			case 0:
				// The first message creates the profile from kind and title. Later ones update the
				// existing object in place, so its other fields are kept.
				if (GameScreen.Player.Clan == null)
				{
					GameScreen.Player.Clan = new ClanProfile(message.GetScheduleAlt().ReadInt16BigEndian(), message.GetScheduleAlt().ReadString());
				}
				else
				{
					GameScreen.Player.Clan.Kind = message.GetScheduleAlt().ReadInt16BigEndian();
					GameScreen.Player.Clan.Title = message.GetScheduleAlt().ReadString();
				}
				break;
			case 1:
			{
				if (GameScreen.Player.Clan == null)
				{
					// With no clan profile yet, this sends an action of type 9 with empty
					// arguments and skips the payload. The same guard repeats in commands 2, 3 and
					// 4.
					GameActionSender.GetInstance().SendTypedStringItemB(9, "", 0, 0);
					break;
				}
				string nicknameStr = message.GetScheduleAlt().ReadString();
				sbyte mode = message.GetScheduleAlt().ReadByte();
				ItemSlot member = ListMenu.FindEntryByNameFirst(nicknameStr);
				if (member != null)
				{
					member.Mode = mode;
					// CompareTo returns 0 only when the entry's Target matches the player's name.
					// Only then does the player's own mode also go to SetPhaseCode.
					if (member.Target.CompareTo(GameScreen.Player.Name) == 0)
					{
						ClanProfile.SetPhaseCode(mode);
					}
				}
				break;
			}
			case 2:
				if (GameScreen.Player.Clan == null)
				{
					GameActionSender.GetInstance().SendTypedStringItemB(9, "", 0, 0);
					break;
				}
				// C# evaluates arguments left to right, so the nine reads happen in parameter
				// order and must follow the server's field order.
				GameScreen.Player.Clan.FillEntry(message.GetScheduleAlt().ReadInt16BigEndian(), message.GetScheduleAlt().ReadString(), message.GetScheduleAlt().ReadInt16BigEndian(), message.GetScheduleAlt().ReadInt32BigEndian(), message.GetScheduleAlt().ReadInt32BigEndian(), message.GetScheduleAlt().ReadSByte(), message.GetScheduleAlt().ReadSByte(), message.GetScheduleAlt().ReadInt32BigEndian(), message.GetScheduleAlt().ReadString());
				// NoneState works as a one-shot gate. At 0 the list menu is created if needed and
				// opened, then NoneState becomes 1, so later command-2 messages only refresh data.
				// After command 10 sets it to -1, this block no longer runs.
				if (Actor.NoneState == 0)
				{
					if (GameClient.ListMenuScreen == null)
					{
						GameClient.ListMenuScreen = new ListMenu(GameScreen.Player.Clan);
					}
					GameClient.ListMenuScreen.EnterIdleFromState(GameClient.MainGameScreen);
					Actor.NoneState = 1;
				}
				// Facing and Health follow the FillEntry fields in the same message, so they are
				// read after the menu may have opened.
				GameScreen.Player.Clan.Facing = message.GetScheduleAlt().ReadByte();
				GameScreen.Player.Clan.Health = message.GetScheduleAlt().ReadInt32BigEndian();
				break;
			case 3:
			{
				if (GameScreen.Player.Clan == null)
				{
					GameActionSender.GetInstance().SendTypedStringItemB(9, "", 0, 0);
					break;
				}
				// ReadByte yields a signed value here, as the sbyte assignment of the command
				// shows. A count byte above 127 therefore becomes negative, and no records are
				// applied.
				int count = message.GetScheduleAlt().ReadByte();
				for (int i = 0; i < count; i++)
				{
					ApplyPlayerRecord(message);
				}
				ItemMenuPanel.FlashFrames = 10;
				break;
			}
			case 4:
			{
				if (GameScreen.Player.Clan == null)
				{
					GameActionSender.GetInstance().SendTypedStringItemB(9, "", 0, 0);
					break;
				}
				// Capacity comes first on the wire even though Ammo is assigned first below. The
				// five shorts that follow go to UpdateValues as one array.
				short capacity = message.GetScheduleAlt().ReadInt16BigEndian();
				short ammo = message.GetScheduleAlt().ReadInt16BigEndian();
				short[] array = new short[5];
				for (int j = 0; j < array.Length; j++)
				{
					array[j] = message.GetScheduleAlt().ReadInt16BigEndian();
				}
				GameScreen.Player.Clan.Ammo = ammo;
				GameScreen.Player.Clan.Capacity = capacity;
				GameScreen.Player.Clan.UpdateValues(array);
				break;
			}
			case 5:
			{
				// If no actor matches the id, the kind, item, stock and phase fields are left
				// unread.
				Actor3 actor = Actor3.Find(message.GetScheduleAlt().ReadInt16BigEndian(), 0);
				if (actor != null)
				{
					short kind = message.GetScheduleAlt().ReadInt16BigEndian();
					short itemId = message.GetScheduleAlt().ReadInt16BigEndian();
					sbyte stock = message.GetScheduleAlt().ReadByte();
					if (actor.Clan == null)
					{
						actor.Clan = new ClanProfile(kind, itemId, stock);
					}
					else
					{
						actor.Clan.Kind = kind;
						actor.Clan.ItemId = itemId;
						actor.Clan.Stock = stock;
					}
					if (actor == GameScreen.Player)
					{
						// Only the local player's stock feeds the static phase code; stock changes
						// for other actors stay on their own profile.
						ClanProfile.SetPhaseCode(stock);
					}
					sbyte phase = message.GetScheduleAlt().ReadByte();
					actor.Clan.Phase = phase;
				}
				if (actor != null && actor.ClanIcon != null)
				{
					actor.ClanIcon.Refresh();
				}
				break;
			}
			case 8:
				if (GameScreen.Player.Clan != null && GameClient.ListMenuScreen != null)
				{
					// HandleEffectEvent parses a single entry in mode 0, and then the list pane is
					// marked for display.
					HandleEffectEvent(message, 0);
					GameClient.ListMenuScreen.MarkItemVisible(GameClient.ListMenuScreen.ListPane);
				}
				break;
			case 7:
			{
				int guildId = message.GetScheduleAlt().ReadInt32BigEndian();
				string info = message.GetScheduleAlt().ReadString();
				// This needs no clan profile; the guild entry is added or updated under ClanLabel
				// with the read id and text.
				ItemSlot.AddOrUpdateGuild(guildId, 6, info, Strings.ClanLabel, 0, 0);
				break;
			}
			case 9:
				if (GameScreen.Player.Clan != null && GameClient.ListMenuScreen != null)
				{
					// The member list is cleared before memberCount entries are parsed, so the
					// result replaces the old list rather than adding to it.
					GameScreen.Player.Clan.ChatMembers.ClearItems();
					short memberCount = message.GetScheduleAlt().ReadInt16BigEndian();
					for (int k = 0; k < memberCount; k++)
					{
						HandleEffectEvent(message, 0);
					}
				}
				break;
			case 11:
				if (GameScreen.Player.Clan != null && GameClient.ListMenuScreen != null)
				{
					short entryId = message.GetScheduleAlt().ReadInt16BigEndian();
					GameClient.ListMenuScreen.ListPane.RemoveMessages(entryId);
				}
				break;
			case 10:
			{
				// Only the leaving actor's profile is dropped. The existing comment below covers
				// when the list screen is also torn down.
				Actor3 leaver = Actor3.Find(message.GetScheduleAlt().ReadInt16BigEndian(), 0);
				if (leaver != null && leaver.Clan != null)
				{
					leaver.Clan = null;
				}
				// The screen is torn down only if the player is looking at it. Otherwise
				// ListMenuScreen and NoneState keep their values.
				if (leaver == GameScreen.Player && GameClient.CurrentScreen == GameClient.ListMenuScreen)
				{
					GameClient.MainGameScreen.StartIdle();
					GameClient.ListMenuScreen = null;
					Actor.NoneState = -1;
				}
				break;
			}
			case 12:
				if (GameScreen.Player.Clan != null && GameClient.ListMenuScreen != null)
				{
					// Sub-byte 0 applies one player record and 1 removes an entry by its tag
					// string. Any other value reads nothing more, but the tree pane is still
					// marked.
					switch (message.GetScheduleAlt().ReadByte())
					{
					case 0:
						ApplyPlayerRecord(message);
						break;
					case 1:
						ListMenu.RemoveEntryByTag(message.GetScheduleAlt().ReadString());
						break;
					}
					GameClient.ListMenuScreen.MarkItemVisible(GameClient.ListMenuScreen.TreePane);
				}
				break;
			case 13:
			{
				int amount = message.GetScheduleAlt().ReadInt32BigEndian();
				// The first int resets the timer. The second becomes the Stock of the last list
				// entry whose id matches the player's Identifier, if such an entry exists.
				TextStyle.TimerE.ResetTimerA(amount);
				int stock = message.GetScheduleAlt().ReadInt32BigEndian();
				ItemSlot slot = ListMenu.FindEntryByIdLast(GameScreen.Player.Identifier);
				if (slot != null)
				{
					slot.Stock = stock;
				}
				break;
			}
			case 14:
				if (GameScreen.Player.Clan != null && GameClient.ListMenuScreen != null)
				{
					string payload = message.GetScheduleAlt().ReadString();
					GameScreen.Player.Clan.Payload = payload;
					// Text wraps six units narrower than the pane. For example, a LineWidth of 200
					// wraps at 194.
					GameClient.ListMenuScreen.SourcePane.SetWrappedLinesA(payload, GameClient.ListMenuScreen.SourcePane.LineWidth - 6);
					GameClient.ListMenuScreen.MarkItemVisible(GameClient.ListMenuScreen.SourcePane);
				}
				break;
			case 15:
			{
				short[] array2 = new short[5];
				// Exactly five shorts are always read. Only Hotbar slots 0 to 4 are overwritten,
				// so with eight slots, slots 5 to 7 keep their lengths; with fewer than five
				// slots, the extra values are dropped.
				for (int l = 0; l < 5; l++)
				{
					array2[l] = message.GetScheduleAlt().ReadInt16BigEndian();
				}
				for (int m = 0; m < Actor.Hotbar.Length; m++)
				{
					ElementNode node = Actor.Hotbar[m];
					if (m < array2.Length)
					{
						node.Length = array2[m];
					}
				}
				break;
			}
			case 16:
				// Without a clan profile the two fields are left unread and discarded with the
				// message. Command 17 works the same way.
				if (GameScreen.Player.Clan != null)
				{
					GameScreen.Player.Clan.Flags = message.GetScheduleAlt().ReadByte();
					GameScreen.Player.Clan.Power = message.GetScheduleAlt().ReadInt32BigEndian();
				}
				break;
			case 17:
				if (GameScreen.Player.Clan != null)
				{
					GameScreen.Player.Clan.Durability = message.GetScheduleAlt().ReadInt32BigEndian();
					GameScreen.Player.Clan.Speed = message.GetScheduleAlt().ReadInt32BigEndian();
				}
				break;
			case 19:
				HandleChannelSelect(message);
				break;
			case 20:
				if (GameScreen.Player.Clan != null && GameClient.ListMenuScreen != null)
				{
					GameClient.ListMenuScreen.DetailPane.Messages.ClearItems();
					// No count is sent; entries in mode 1 are parsed until the stream is
					// exhausted, so the message length sets how many there are.
					while (message.GetScheduleAlt().RemainingLength() > 0)
					{
						HandleEffectEvent(message, 1);
					}
					GameClient.ListMenuScreen.MarkItemVisible(GameClient.ListMenuScreen.DetailPane);
				}
				break;
			case 21:
			{
				string msg = message.GetScheduleAlt().ReadString();
				// If the info screen is showing, the main screen returns to idle first, and then
				// the message is shown.
				if (GameClient.CurrentScreen == GameClient.InfoScreen)
				{
					GameClient.MainGameScreen.StartIdle();
				}
				GameClient.ShowMessage(msg);
				break;
			}
			}
		}
		catch (Exception)
		{
		}
	}

	public void HandleModeUpdate(CipherContext message)
	{
		try
		{
			// A failed read leaves ModeNone2 at its previous value.
			GameScreen3.ModeNone2 = message.GetScheduleView().ReadSByte();
		}
		catch (Exception)
		{
		}
	}

	public void LoadImageById(LoadedImage image, short imageId)
	{
		// Ranges are tested from the highest bound down, so each id lands in the first bucket
		// whose lower bound it reaches, and the key is usually the offset from that bound. For
		// example, 25012 becomes key "12" under EffectFlowPath. The bucket from 26000 up also maps
		// into CharPartSmallPath, but shifted by 10000, so 26005 gives "10005".
		if (imageId >= 26000)
		{
			ImageResources.CharPartSmallPath.SetValue((imageId - 26000 + 10000).ToString() ?? "", new SeriesAverager(image));
		}
		else if (imageId >= 25000)
		{
			ImageResources.EffectFlowPath.SetValue((imageId - 25000).ToString() ?? "", new SeriesAverager(image));
		}
		else if (imageId >= 24000)
		{
			ImageResources.EffectPath.SetValue((imageId - 24000).ToString() ?? "", new SeriesAverager(image));
		}
		else if (imageId >= 23000)
		{
			ImageResources.CombinedImagePath.SetValue((imageId - 23000).ToString() ?? "", new SeriesAverager(image));
		}
		else if (imageId >= 22000)
		{
			ImageResources.ClanBigPath.SetValue((imageId - 22000).ToString() ?? "", new SeriesAverager(image));
		}
		else if (imageId >= 21000)
		{
			// This bucket alone keeps the full id as the key, so 21003 gives "21003" under
			// SkillPath. The 4000 bucket uses offsets instead.
			ImageResources.SkillPath.SetValue(imageId.ToString() ?? "", new SeriesAverager(image));
		}
		else if (imageId >= 20000)
		{
			ImageResources.FashionItemPath.SetValue((imageId - 20000).ToString() ?? "", new SeriesAverager(image));
		}
		else if (imageId >= 10000)
		{
			ImageResources.CharPartSmallPath.SetValue((imageId - 10000).ToString() ?? "", new SeriesAverager(image));
		}
		else if (imageId >= 9000)
		{
			ImageResources.DialogPath.SetValue((imageId - 9000).ToString() ?? "", new SeriesAverager(image));
		}
		else if (imageId >= 8000)
		{
			ImageResources.DefaultPath.SetValue((imageId - 8000).ToString() ?? "", new SeriesAverager(image));
		}
		else if (imageId >= 7000)
		{
			ImageResources.ClanPath.SetValue((imageId - 7000).ToString() ?? "", new SeriesAverager(image));
		}
		else if (imageId >= 6500)
		{
			ImageResources.MaterialPath.SetValue((imageId - 6500).ToString() ?? "", new SeriesAverager(image));
		}
		else if (imageId >= 6000)
		{
			ImageResources.QuestItemPath.SetValue((imageId - 6000).ToString() ?? "", new SeriesAverager(image));
		}
		else if (imageId >= 5000)
		{
			ImageResources.NpcPath.SetValue((imageId - 5000).ToString() ?? "", new SeriesAverager(image));
		}
		else if (imageId >= 4500)
		{
			ImageResources.SmallSkillPath.SetValue((imageId - 4500).ToString() ?? "", new SeriesAverager(image));
		}
		else if (imageId >= 4000)
		{
			ImageResources.SkillPath.SetValue((imageId - 4000).ToString() ?? "", new SeriesAverager(image));
		}
		else if (imageId >= 3000)
		{
			ImageResources.ItemsPath.SetValue((imageId - 3000).ToString() ?? "", new SeriesAverager(image));
		}
		else if (imageId >= 2000)
		{
			ImageResources.PotionPath.SetValue((imageId - 2000).ToString() ?? "", new SeriesAverager(image));
		}
		else if (imageId >= 1000)
		{
			ImageResources.MonsterPath.SetValue((imageId - 1000).ToString() ?? "", new SeriesAverager(image));
		}
		else
		{
			// Ids below 1000, including negative ones, are used unchanged as ItemMapPath keys.
			ImageResources.ItemMapPath.SetValue(imageId.ToString() ?? "", new SeriesAverager(image));
		}
	}

	public void HandleScreenFlash(CipherContext message)
	{
		try
		{
			// Only sub-type 0 is handled; other values read nothing more.
			if (message.GetScheduleAlt().ReadByte() == 0)
			{
				// IsBossIntro is cleared first so a flag left set by an earlier flash does not
				// carry over.
				GameClient.MainGameScreen.IsBossIntro = false;
				GameClient.MainGameScreen.FlashX = message.GetScheduleAlt().ReadInt16BigEndian();
				GameClient.MainGameScreen.FlashY = message.GetScheduleAlt().ReadInt16BigEndian();
				GameClient.MainGameScreen.FlashDuration = message.GetScheduleAlt().ReadInt16BigEndian();
				GameClient.MainGameScreen.FlashIntensity = message.GetScheduleAlt().ReadInt16BigEndian();
				GameClient.MainGameScreen.FlashColor = message.GetScheduleAlt().ReadInt32BigEndian();
				// A duration and intensity of zero together mark a boss intro rather than a normal
				// flash.
				if (GameClient.MainGameScreen.FlashDuration == 0 && GameClient.MainGameScreen.FlashIntensity == 0)
				{
					GameClient.MainGameScreen.IsBossIntro = true;
				}
			}
		}
		catch (Exception)
		{
		}
	}

	public void HandleBossEvent(CipherContext message)
	{
		try
		{
			sbyte eventType = message.GetScheduleSecondary().ReadSByte();
			switch (eventType)
			{
			case 0:
			{
				sbyte kind = message.GetKeySchedule().ReadByte();
				int hp = message.GetScheduleMirror().ReadInt32BigEndian();
				int maxHp = message.GetKeySchedule().ReadInt32BigEndian();
				// Kind identifies the boss in later events 1 to 3, which search Backgrounds for
				// it.
				Boss obj = new Boss(kind)
				{
					Hp = hp,
					MaxHp = maxHp
				};
				GameScreen.Backgrounds.Add(obj);
				break;
			}
			case 1:
			{
				sbyte kind = message.GetKeySchedule().ReadSByte();
				int posX = message.GetActiveSchedule().ReadInt32BigEndian();
				int posY = message.GetScheduleSecondary().ReadInt32BigEndian();
				// Each element is cast to Boss. Only the first boss with a matching kind is moved,
				// so later bosses with the same kind keep their positions.
				for (int i = 0; i < GameScreen.Backgrounds.Count(); i++)
				{
					Boss boss = (Boss)GameScreen.Backgrounds.GetItemAt(i);
					if (boss.Kind == kind)
					{
						boss.PosX = posX;
						boss.PosY = posY;
						break;
					}
				}
				break;
			}
			case 2:
			{
				sbyte kind2 = message.GetScheduleBase().ReadByte();
				int dropValue = message.GetScheduleAux().ReadInt32BigEndian();
				for (int j = 0; j < GameScreen.Backgrounds.Size(); j++)
				{
					Boss boss2 = (Boss)GameScreen.Backgrounds.Get(j);
					if (boss2.Kind == kind2)
					{
						// The death starts before DropValue is set, and only the first boss with a
						// matching kind is affected.
						boss2.StartDeath(0);
						boss2.DropValue = dropValue;
						break;
					}
				}
				break;
			}
			case 3:
			{
				sbyte kind3 = message.GetScheduleMirror().ReadByte();
				for (int k = 0; k < GameScreen.Backgrounds.Length(); k++)
				{
					Boss boss3 = (Boss)GameScreen.Backgrounds.Get(k);
					if (boss3.Kind == kind3)
					{
						// State 5 is applied to the first boss whose kind matches.
						boss3.SetState(5);
						break;
					}
				}
				break;
			}
			}
		}
		catch (Exception)
		{
		}
	}

	public void HandleAutoUpgrade(CipherContext message)
	{
		try
		{
			sbyte step = message.GetScheduleAlt().ReadByte();
			// Steps 0, 1 and 2 may use BattleScene2.Instance, so it is created here if missing.
			// Step 3 builds its own instance below.
			if (step != 3 && BattleScene2.Instance == null)
			{
				BattleScene2.Instance = new BattleScene2(0, -1);
			}
			switch (step)
			{
			case 0:
			{
				short itemId = message.GetScheduleAlt().ReadInt16BigEndian();
				sbyte kind = message.GetScheduleAlt().ReadByte();
				short amount = message.GetScheduleAlt().ReadInt16BigEndian();
				GameItem template = GameItem.FindItemByKindE(kind, itemId, Actor.EventList);
				if (template != null)
				{
					// The template's level is kept only for kind 3. Every other kind is shown at
					// level 5, so a kind-1 template at level 2 becomes a level-5 item.
					sbyte level = template.Level;
					if (kind != 3)
					{
						level = 5;
					}
					GameItem item = new GameItem(kind, template.ItemId2, template.ImageId, amount, level, template.Enhancement);
					// Slot 1 is cleared so a result from an earlier upgrade does not stay beside
					// the new source item.
					AutoUpgradePanel.ItemSlots[0] = item;
					AutoUpgradePanel.ItemSlots[1] = null;
				}
				break;
			}
			case 1:
			{
				string messageText = message.GetScheduleAlt().ReadString();
				BattleScene2.Instance.MessageText = messageText;
				short itemId2 = message.GetScheduleAlt().ReadInt16BigEndian();
				sbyte kind2 = message.GetScheduleAlt().ReadByte();
				short amount2 = message.GetScheduleAlt().ReadInt16BigEndian();
				GameItem template2 = GameItem.FindItemByKindE(kind2, itemId2, Actor.EventList);
				if (template2 != null)
				{
					sbyte level2 = template2.Level;
					if (kind2 != 3)
					{
						level2 = 5;
					}
					// Unlike step 0, this builds the item with the template's own Kind rather than
					// the kind read from the message.
					GameItem item2 = new GameItem(template2.Kind, template2.ItemId2, template2.ImageId, amount2, level2, template2.Enhancement);
					AutoUpgradePanel.ItemSlots[1] = item2;
					AutoUpgradePanel.ItemSlots[1].Enabled = true;
					// Phase 1 is set only when the template was found; otherwise the text has
					// already been set, but the slot and phase stay unchanged.
					BattleScene2.Instance.Phase = 1;
				}
				break;
			}
			case 3:
				// Step 3 always replaces the instance, discarding any slots and phase held by the
				// old instance, before entering idle from the main screen.
				BattleScene2.Instance = new BattleScene2(0, -1);
				BattleScene2.Instance.EnterIdleFromState(GameClient.MainGameScreen);
				break;
			case 2:
				GameClient.ShowMessage(message.GetScheduleAlt().ReadString());
				break;
			}
		}
		catch (Exception)
		{
		}
	}
}
