public partial class GamePacketHandler : FrameRenderer
{


	/// <summary>
	/// Reads a batch of creatures from the packet and adds each one to the game screen. Each
	/// creature's fields come from several schedule streams in a fixed order, so any change to the
	/// read order breaks every later field. If a read throws, the empty catch ends the batch, and
	/// creatures already registered stay on screen.
	/// </summary>
	public void HandleCreateObjects(CipherContext packet)
	{
		// Finished objects are cleared before the new batch is added, so the new creatures never
		// sit beside ones that are due to be removed.
		GameScreen.RemoveFinishedObjects();
		try
		{
			// The count is a signed byte, so zero or a negative value reads no creatures at all.
			sbyte count = packet.GetScheduleAux().ReadSByte();
			bool flag = true;
			for (int i = 0; i < count; i++)
			{
				short type = packet.GetActiveSchedule().ReadInt16BigEndian();
				string creatureKey = packet.GetScheduleAux().ReadString();
				string name = packet.GetSchedulePrimary().ReadString();
				string allianceKey = packet.GetScheduleHandle().ReadString();
				short posX = packet.GetKeySchedule().ReadInt16BigEndian();
				short posY = packet.GetScheduleReserve().ReadInt16BigEndian();
				sbyte foodType = packet.GetScheduleMirror().ReadSByte();
				sbyte type2 = packet.GetScheduleBase().ReadSByte();
				sbyte animationType = packet.GetScheduleSpare().ReadSByte();
				sbyte direction = packet.GetScheduleSecondary().ReadSByte();
				sbyte stateType = packet.GetScheduleHandle().ReadSByte();
				// The constructor takes only part of what was read. Faction, Title and Grade are
				// set right after it from the values read in between.
				Creature creature = new Creature(creatureKey, name, type, posX, posY, animationType, direction, stateType);
				creature.Faction = foodType;
				creature.Title = allianceKey;
				creature.Grade = type2;
				// When stateType is 0, the creature reads only two appearance bytes. Any other
				// value reads head and body parts, a part list and fixed size offsets.
				if (stateType == 0)
				{
					sbyte adventureId = packet.GetScheduleAlt().ReadSByte();
					sbyte episodeId = packet.GetScheduleTail().ReadSByte();
					creature.SetAppearance(adventureId, episodeId);
				}
				else
				{
					creature.SetHeadPart(packet.GetScheduleStaged().ReadInt16BigEndian());
					creature.SetBodyPart(packet.GetKeySchedule().ReadInt16BigEndian());
					creature.Height = -84;
					creature.Width = -34;
					// When MapType is 8, the width is -24 instead of -34. The height is the same
					// on every map.
					if (TileMap.MapType == 8)
					{
						creature.Width = -24;
					}
					// This byte sets both the length of the part array and how many marker/value
					// pairs follow in the packet.
					sbyte b = packet.GetScheduleHandle().ReadSByte();
					short[] array = new short[b];
					// Slot 0 keeps the default 0, and the other slots start at -1. For example,
					// with b = 3 the array starts as [0, -1, -1]. A slot is replaced only when its
					// marker byte reads 0, so a marker of 0 for slot 1 alone gives [0, v, -1].
					for (int j = 1; j < array.Length; j++)
					{
						array[j] = -1;
					}
					for (int k = 0; k < b; k++)
					{
						if (packet.GetScheduleStaged().ReadSByte() == 0)
						{
							array[k] = packet.GetScheduleView().ReadInt16BigEndian();
						}
					}
					creature.SetParts(array);
					// Only types 5, -8 and 112 look up or create a static table entry for the
					// creature's ResourceId.
					if (type == 5 || type == -8 || type == 112)
					{
						StaticDataTables.GetOrCreateEntry11(creature.ResourceId);
					}
				}
				// Both flags are set before registration, so the screen sees the creature as ready
				// and not removed from the moment it is added.
				creature.IsReady = true;
				creature.IsRemoved = false;
				// Registration must come before Initialize, which runs on an actor that is
				// already in the screen.
				GameScreen.RegisterActor(creature);
				creature.Initialize();
				if (foodType == 70 && !flag)
				{
					GameActionSender.GetInstance().SendEmptyK();
					flag = true;
				}
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Command 0 builds a labeled list dialog from the packet. Command 1 changes the Kind of one
	/// entry in the current menu. Any other command reads nothing more.
	/// </summary>
	public void HandleGroupUpdate(CipherContext packet)
	{
		try
		{
			sbyte command = packet.GetScheduleAlt().ReadSByte();
			switch (command)
			{
			case 0:
			{
				string category = packet.GetScheduleAlt().ReadString();
				sbyte entryCount = packet.GetScheduleAlt().ReadSByte();
				ObjectList entries = new ObjectList();
				for (int i = 0; i < entryCount; i++)
				{
					// C# evaluates arguments left to right. The reads therefore happen in this
					// order: two strings, two big-endian ints, a short, then a signed byte.
					LabelEntry item = new LabelEntry(packet.GetScheduleAlt().ReadString(), packet.GetScheduleAlt().ReadString(), packet.GetScheduleAlt().ReadInt32BigEndian(), packet.GetScheduleAlt().ReadInt32BigEndian(), packet.GetScheduleAlt().ReadInt16BigEndian(), packet.GetScheduleAlt().ReadSByte());
					entries.PushBack(item);
				}
				// The list does not open at once. It is stored as the pending dialog, built as a
				// string table keyed by the category.
				GameClient.SetPendingDialog(GameClient.CreateStringTable(category, entries));
				break;
			}
			case 1:
			{
				sbyte index = packet.GetScheduleAlt().ReadSByte();
				// The index must be within the current MenuData. Otherwise the Kind byte is left
				// unread, which is harmless here because nothing else is read after it.
				if (ListPanel.MenuData != null && index >= 0 && index < ListPanel.MenuData.CountNullSafe())
				{
					((LabelEntry)ListPanel.MenuData.LookupAt(index)).Kind = packet.GetScheduleAlt().ReadSByte();
				}
				break;
			}
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Reads a screen string and a scene id, then passes them to ShowSkillDialogAlt with a true
	/// flag and no extra argument.
	/// </summary>
	public void HandlePlaySound(CipherContext packet)
	{
		try
		{
			string screen = packet.GetScheduleTail().ReadString();
			short sceneId = packet.GetScheduleMirror().ReadInt16BigEndian();
			GameClient.ShowSkillDialogAlt(screen, true, sceneId, null);
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Applies one command to the shared ActionPanel listener. The command is also passed to
	/// ApplyRemoveCommand afterwards, whichever branch ran.
	/// </summary>
	public void HandleUpdateList(CipherContext packet)
	{
		try
		{
			sbyte command = packet.GetScheduleAlt().ReadSByte();
			// The listener is created on demand here, so every branch below and the final call can
			// rely on it not being null.
			if (ActionPanel.Listener == null)
			{
				ActionPanel.Listener = new ActionPanel();
			}
			switch (command)
			{
			case 3:
			{
				string category = packet.GetScheduleAlt().ReadString();
				sbyte look = packet.GetScheduleAlt().ReadSByte();
				// A placeholder RemoteShip carries only the category and the look byte. Its
				// numeric fields are left at zero.
				RemoteShip ship = new RemoteShip(0, 0, category, 0, 0);
				ship.AvatarLook = look;
				ActionPanel.Listener.ShowAvatarLookI(ship);
				break;
			}
			case 4:
				if (packet.GetScheduleAlt().ReadSByte() == 0)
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
				string text = packet.GetScheduleAlt().ReadString();
				ActionPanel.Listener.SetMessageLines(text);
				break;
			}
			case 0:
				ActionPanel.Listener.Level = packet.GetScheduleAlt().ReadInt16BigEndian();
				break;
			}
			// This runs for every command, including ones the switch does not handle.
			ActionPanel.Listener.ApplyRemoveCommand(command);
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Reads a skill effect header, builds a SkillEffect, attaches it to each target found, and can
	/// then anchor the effect at a position.
	/// </summary>
	public void HandleCreateEntities(CipherContext packet)
	{
		try
		{
			// All nine header fields are read before any branch, so the stream stays aligned
			// whatever the mode.
			sbyte mode = packet.GetKeySchedule().ReadSByte();
			short effectType = packet.GetScheduleBase().ReadInt16BigEndian();
			short attackerId = packet.GetActiveSchedule().ReadInt16BigEndian();
			sbyte attackerKind = packet.GetScheduleSecondary().ReadSByte();
			short grade = packet.GetScheduleReserve().ReadInt16BigEndian();
			short hitValue = packet.GetScheduleTail().ReadInt16BigEndian();
			int lifeSpan = packet.GetScheduleView().ReadInt32BigEndian();
			sbyte targetKind = packet.GetScheduleSecondary().ReadSByte();
			sbyte targetCount = packet.GetScheduleView().ReadSByte();
			if (mode == 0)
			{
				Actor3 attacker = Actor3.Find(attackerId, attackerKind);
				// The local player is left out, so only other attackers show the hit effect here.
				if (attacker != null && attacker != GameScreen.Player)
				{
					attacker.SpawnHitEffect(0, hitValue, 1);
				}
			}
			SkillEffect effect = new SkillEffect(effectType);
			effect.BeginLifeSpan(lifeSpan);
			effect.SetGradeLevel(grade);
			ObjectList targets = new ObjectList();
			// One target id is read per count. Targets that Find does not return are skipped, and
			// nothing more is read for them.
			for (int i = 0; i < targetCount; i++)
			{
				Actor3 target = Actor3.Find(packet.GetScheduleSpare().ReadInt16BigEndian(), targetKind);
				if (target != null)
				{
					targets.AppendItem(target);
					if (target == GameScreen.Player)
					{
						// The buff block is read only when the found target is the local player.
						// Each buff is a signed byte and a short, queued on the effect.
						sbyte buffCount = packet.GetScheduleView().ReadSByte();
						for (int j = 0; j < buffCount; j++)
						{
							ConfigEntry buff = new ConfigEntry(packet.GetActiveSchedule().ReadSByte(), packet.GetScheduleReserve().ReadInt16BigEndian());
							effect.AttributeBuffs.QueueItem(buff);
						}
					}
					// The status is sent before the effect is attached to the target's track.
					effect.SendStatus(target);
					target.AttachToTrack(effect);
				}
			}
			// The trailing byte is read after all targets. A value of 8 is followed by a position
			// and an animation type.
			if (packet.GetScheduleSpare().ReadSByte() == 8)
			{
				short newPosX = packet.GetScheduleBase().ReadInt16BigEndian();
				short newPosY = packet.GetActiveSchedule().ReadInt16BigEndian();
				short animationType = packet.GetScheduleMirror().ReadInt16BigEndian();
				effect.SetAnchorOn(newPosX, newPosY, animationType);
				// The targets list holds only actors that were found, so each one is notified
				// after the effect is anchored.
				for (int k = 0; k < targets.TotalCount(); k++)
				{
					((Actor3)targets.SelectAt(k)).OnEffectAnchored();
				}
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Shows popup deltas for diamonds, beans and group score. The method only compares and
	/// displays, and never stores the new values. It must therefore run while Player still holds
	/// the old values, or no delta appears.
	/// </summary>
	public void ShowStatDeltas(long diamond, int bean, short groupScore)
	{
		string text = "";
		if (GameScreen.Player.Diamonds != diamond)
		{
			// The text holds the sign and the size of the change. For example, holding 100
			// diamonds when 70 arrives gives "-30", and 70 becoming 100 gives "+30".
			text = ((GameScreen.Player.Diamonds > diamond) ? ("-" + (GameScreen.Player.Diamonds - diamond)) : ("+" + (diamond - GameScreen.Player.Diamonds)));
			// Where the popup goes depends on the current screen. On any screen not listed, the
			// diamond change is not shown.
			if (GameClient.CurrentScreen == GameClient.MainMenuTabs || GameClient.CurrentScreen == GameClient.TertiaryTabs)
			{
				TabScreen.SendTabPing(text, TextStyle.StatsPanelX - 20, TextStyle.StatsPanelPadding + 0xa, 0xa, FrameRenderer.TextureFrame16, 0);
			}
			else if (GameClient.CurrentScreen == GameClient.MainGameScreen)
			{
				GameScreen.QueueTargetedTextMessage(text, GameScreen.Player.PositionX, GameScreen.Player.PositionY - GameScreen.Player.Height, 0xa, FrameRenderer.TextureFrame16, 0);
			}
		}
		// The last argument selects the popup style: 0 for diamonds, 1 for beans and 2 for group
		// score.
		if (GameScreen.Player.Beans != bean)
		{
			text = ((GameScreen.Player.Beans > bean) ? ("-" + (GameScreen.Player.Beans - bean)) : ("+" + (bean - GameScreen.Player.Beans)));
			if (GameClient.CurrentScreen == GameClient.MainMenuTabs || GameClient.CurrentScreen == GameClient.TertiaryTabs)
			{
				TabScreen.SendTabPing(text, TextStyle.StatsPanelX - 20, TextStyle.StatsPanelPadding + 0x17, 0xa, FrameRenderer.TextureFrame16, 1);
			}
			else if (GameClient.CurrentScreen == GameClient.MainGameScreen)
			{
				GameScreen.QueueTargetedTextMessage(text, GameScreen.Player.PositionX, GameScreen.Player.PositionY - GameScreen.Player.Height, 0xa, FrameRenderer.TextureFrame16, 1);
				// Only a bean change on the main game screen sets ShakeDelay to 40 and HeaderY to
				// 0.
				GameScreen3.ShakeDelay = 0x28;
				GameScreen3.HeaderY = 0;
			}
			else if (GameClient.CurrentScreen == WheelPanel.Instance)
			{
				WheelPanel.Instance.EnqueueAction(text, TextStyle.StatsPanelX - 10, TextStyle.StatsPanelPadding + 0x24, 0xa, FrameRenderer.TextureFrame16, 1);
			}
		}
		// Only a drop in group score is shown, and only on the main game screen. A rise shows
		// nothing.
		if (Actor.HealBonus > groupScore && GameClient.CurrentScreen == GameClient.MainGameScreen)
		{
			GameScreen.QueueTargetedTextMessage("-" + (Actor.HealBonus - groupScore), GameScreen.Player.PositionX, GameScreen.Player.PositionY - GameScreen.Player.Height, 0xa, FrameRenderer.TextureFrame16, 2);
			GameScreen3.ShakeDelay = 0x28;
			GameScreen3.HeaderY = 1;
		}
	}

	/// <summary>
	/// Drives the BattleScene2 upgrade flow. Command 0 creates the scene. Every other command needs
	/// an existing instance and updates the item slots, the message text, the phase or the percent.
	/// </summary>
	public void HandleStatusUpdate(CipherContext packet)
	{
		try
		{
			sbyte command = packet.GetScheduleAlt().ReadSByte();
			// Without an instance, every command except 0 returns before reading its payload.
			if (command != 0 && BattleScene2.Instance == null)
			{
				return;
			}
			switch (command)
			{
			case 0:
				BattleScene2.Instance = new BattleScene2(packet.GetScheduleAlt().ReadSByte(), -1);
				BattleScene2.Instance.EnterIdleFromState(GameClient.MainGameScreen);
				break;
			case 1:
			{
				sbyte b = 0;
				short num = packet.GetScheduleAlt().ReadInt16BigEndian();
				sbyte kind = packet.GetScheduleAlt().ReadSByte();
				// The slot index becomes 1 only when Mode is 1, 10 or 11 and kind is not 3. In
				// every other case the item goes to slot 0.
				if (BattleScene2.Instance.Mode == 1 || BattleScene2.Instance.Mode == 10 || BattleScene2.Instance.Mode == 11)
				{
					if (kind != 3)
					{
						b = 1;
					}
				}
				short itemCount = packet.GetScheduleAlt().ReadInt16BigEndian();
				GameItem found = GameItem.FindItemByKindE(kind, num, Actor.EventList);
				if (found != null)
				{
					sbyte b2 = found.Level;
					// Kind 3 keeps the level of the found item. Every other kind shows level 5.
					if (kind != 3)
					{
						b2 = 5;
					}
					GameItem slotItem = new GameItem(kind, found.ItemId2, found.ImageId, itemCount, b2, found.Enhancement);
					slotItem.Grade = found.Grade;
					AutoUpgradePanel.ItemSlots[b] = slotItem;
				}
				BattleScene2.Instance.RefreshTargetInRange();
				break;
			}
			case 2:
			{
				short num2 = packet.GetScheduleAlt().ReadInt16BigEndian();
				sbyte kind2 = packet.GetScheduleAlt().ReadSByte();
				// Every slot that matches both the id and the kind is cleared, not just the first
				// match.
				for (int i = 0; i < AutoUpgradePanel.ItemSlots.Length; i++)
				{
					if (AutoUpgradePanel.ItemSlots[i] != null && AutoUpgradePanel.ItemSlots[i].ItemId2 == num2 && AutoUpgradePanel.ItemSlots[i].Kind == kind2)
					{
						AutoUpgradePanel.ItemSlots[i] = null;
					}
				}
				break;
			}
			case 3:
				GameClient.ShowMessage(packet.GetScheduleAlt().ReadString());
				break;
			case 4:
			{
				string category = packet.GetScheduleAlt().ReadString();
				BattleScene2.Instance.ProcessUpgrades();
				BattleScene2.Instance.MessageText = category;
				BattleScene2.Instance.Phase = 1;
				break;
			}
			case 5:
			{
				string category2 = packet.GetScheduleAlt().ReadString();
				BattleScene2.Instance.ProcessUpgrades();
				// This short is read only to keep the stream aligned. Its value is discarded.
				packet.GetScheduleAlt().ReadInt16BigEndian();
				short num3 = packet.GetScheduleAlt().ReadInt16BigEndian();
				short num4 = packet.GetScheduleAlt().ReadInt16BigEndian();
				sbyte kind3 = packet.GetScheduleAlt().ReadSByte();
				GameItem found3 = GameItem.FindItemByKindE(kind3, num3, Actor.EventList);
				// The result goes into slot 1 only when the item is known and its count is
				// positive.
				if (found3 != null && num4 > 0)
				{
					GameItem resultItem = new GameItem(kind3, found3.ItemId2, found3.ImageId, num4, found3.Level, found3.Enhancement);
					resultItem.Enabled = true;
					AutoUpgradePanel.ItemSlots[1] = resultItem;
				}
				BattleScene2.Instance.MessageText = category2;
				BattleScene2.Instance.Phase = 1;
				break;
			}
			case 6:
			{
				string category3 = packet.GetScheduleAlt().ReadString();
				BattleScene2.Instance.ProcessUpgrades();
				BattleScene2.Instance.MessageText = category3;
				BattleScene2.Instance.Phase = 1;
				break;
			}
			case 7:
			{
				string category4 = packet.GetScheduleAlt().ReadString();
				BattleScene2.Instance.ProcessUpgrades();
				BattleScene2.Instance.MessageText = category4;
				BattleScene2.Instance.Phase = 1;
				break;
			}
			case 20:
			case 21:
			case 22:
			case 23:
			{
				string category5 = packet.GetScheduleAlt().ReadString();
				BattleScene2.Instance.ProcessUpgrades();
				BattleScene2.Instance.MessageText = category5;
				// Commands 20 and 22 set Phase 1. Commands 21 and 23 set Phase 3.
				if (command == 20 || command == 22)
				{
					BattleScene2.Instance.Phase = 1;
				}
				else
				{
					BattleScene2.Instance.Phase = 3;
				}
				break;
			}
			case 25:
			{
				string category6 = packet.GetScheduleAlt().ReadString();
				BattleScene2.Instance.ProcessUpgrades();
				BattleScene2.Instance.MessageText = category6;
				BattleScene2.Instance.Phase = 1;
				break;
			}
			case 28:
			case 29:
			{
				// Command 28 fills slot 0 and command 29 fills slot 1.
				sbyte b2 = 0;
				if (command == 29)
				{
					b2 = 1;
				}
				short num5 = packet.GetScheduleAlt().ReadInt16BigEndian();
				sbyte kind5 = packet.GetScheduleAlt().ReadSByte();
				short num6 = packet.GetScheduleAlt().ReadInt16BigEndian();
				sbyte percent = packet.GetScheduleAlt().ReadSByte();
				GameItem found5 = GameItem.FindItemByKindE(kind5, num5, Actor.EventList);
				if (found5 != null)
				{
					sbyte level = found5.Level;
					if (kind5 != 3)
					{
						level = 5;
					}
					GameItem slotItem2 = new GameItem(kind5, found5.ItemId2, found5.ImageId, num6, level, found5.Enhancement);
					AutoUpgradePanel.ItemSlots[b2] = slotItem2;
				}
				// Percent is set even when the item lookup finds nothing.
				BattleScene2.Instance.Percent = percent;
				break;
			}
			default:
				// Commands that match neither switch read nothing more and change nothing.
				switch (command)
				{
				case 27:
				case 30:
				{
					string category8 = packet.GetScheduleAlt().ReadString();
					BattleScene2.Instance.ProcessUpgrades();
					BattleScene2.Instance.MessageText = category8;
					if (command == 30)
					{
						BattleScene2.Instance.Phase = 3;
					}
					else
					{
						BattleScene2.Instance.Phase = 1;
					}
					break;
				}
				case 31:
				{
					string category9 = packet.GetScheduleAlt().ReadString();
					BattleScene2.Instance.ItemId = packet.GetScheduleAlt().ReadInt16BigEndian();
					BattleScene2.Instance.ProcessUpgrades();
					BattleScene2.Instance.MessageText = category9;
					BattleScene2.Instance.Phase = 1;
					break;
				}
				case 32:
				{
					string category10 = packet.GetScheduleAlt().ReadString();
					BattleScene2.Instance.ProcessUpgrades();
					BattleScene2.Instance.MessageText = category10;
					BattleScene2.Instance.Phase = 3;
					break;
				}
				}
				break;
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Looks up an actor of kind 2, sets two fields from the packet, and asks the map for a path
	/// from the actor's position to the new tile. If no actor matches, the member access throws and
	/// the empty catch ends the handler.
	/// </summary>
	public void HandleMoveEntity(CipherContext packet)
	{
		try
		{
			Actor3 animal = Actor3.Find(packet.GetScheduleAlt().ReadInt16BigEndian(), 2);
			animal.GEAJAOBBKPA = packet.GetScheduleAlt().ReadInt16BigEndian();
			animal.JEMJKBBNBAN = packet.GetScheduleAlt().ReadString();
			sbyte newPosX = packet.GetScheduleAlt().ReadSByte();
			sbyte newPosY = packet.GetScheduleAlt().ReadSByte();
			GameClient.Map.FindPath(animal.PositionX, animal.PositionY, newPosX, newPosY);
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Reads the account status from one schedule stream and the account name from another.
	/// </summary>
	public void HandleSetServerInfo(CipherContext packet)
	{
		try
		{
			AccountStatus = packet.GetScheduleAlt().ReadSByte();
			AccountName = packet.GetScheduleBase().ReadString();
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Builds a new AutoUpgradePanel from a title, a counted list of slot items and a trailer of
	/// layout values and one extra item, then shows it.
	/// </summary>
	public void HandleLoadInventory(CipherContext packet)
	{
		try
		{
			string title = packet.GetScheduleAlt().ReadString();
			sbyte b = packet.GetScheduleAlt().ReadSByte();
			// The array has one more entry than the count. For example, with b = 3, entries 0 to 2
			// come from the loop and entry 3 comes from the trailer. A negative count makes the
			// length or that last index invalid, so the catch ends the handler without a panel.
			GameItem[] array = new GameItem[(b + 1)];
			for (int i = 0; i < b; i++)
			{
				short buffId = packet.GetScheduleAlt().ReadInt16BigEndian();
				short iconId = packet.GetScheduleAlt().ReadInt16BigEndian();
				sbyte type = packet.GetScheduleAlt().ReadSByte();
				short slotValue = packet.GetScheduleAlt().ReadInt16BigEndian();
				GameItem[] array2 = array;
				int num = i;
				GameItem newItem = new GameItem(type, slotValue, buffId);
				newItem.Count = iconId;
				array2[num] = newItem;
				GameItem item = array2[num];
				// Stars are copied only when a matching item already exists in EventList.
				// Otherwise they keep the constructor's value.
				GameItem known = GameItem.FindItemByKindE(type, buffId, Actor.EventList);
				if (known != null)
				{
					item.Stars = known.Stars;
				}
			}
			int groupSize = packet.GetScheduleAlt().ReadInt32BigEndian();
			short colSize = packet.GetScheduleAlt().ReadInt16BigEndian();
			int layoutValue = packet.GetScheduleAlt().ReadInt32BigEndian();
			short botDownIconNo = packet.GetScheduleAlt().ReadInt16BigEndian();
			short bossIconNo = packet.GetScheduleAlt().ReadInt16BigEndian();
			sbyte lastKind = packet.GetScheduleAlt().ReadSByte();
			short lastValue = packet.GetScheduleAlt().ReadInt16BigEndian();
			sbyte b2 = packet.GetScheduleAlt().ReadSByte();
			// The trailer item gets its Stars directly from the packet and is not looked up.
			GameItem lastItem = new GameItem(lastKind, lastValue, botDownIconNo);
			lastItem.Stars = bossIconNo;
			array[array.Length - 1] = lastItem;
			// The panel is replaced before the layout is applied. The layout must come before the
			// items are set, and the panel is shown last.
			AutoUpgradePanel.Instance = new AutoUpgradePanel(20, b);
			AutoUpgradePanel.Instance.ApplyLayout(b2, groupSize, colSize, layoutValue);
			AutoUpgradePanel.Instance.SetSlotItems(array);
			AutoUpgradePanel.Instance.TitleText = title;
			AutoUpgradePanel.Instance.EnterIdleFromState(GameClient.MainGameScreen);
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Finds the speaker by id and kind, then sets a stock chat phrase as the speaker's pending
	/// bubble text.
	/// </summary>
	public void HandleShowChatMessage(CipherContext packet)
	{
		try
		{
			short num = packet.GetScheduleAlt().ReadInt16BigEndian();
			sbyte b = packet.GetScheduleAlt().ReadSByte();
			sbyte b2 = packet.GetScheduleAlt().ReadSByte();
			Actor3 speaker = Actor3.Find(num, b);
			// Both an unknown speaker and a phrase index outside ChatPhrases end the handler
			// quietly.
			if (speaker != null && b2 >= 0 && b2 < Strings.ChatPhrases.Length)
			{
				string text = Strings.ChatPhrases[b2];
				// The text always becomes the speaker's bubble. It goes to the chat log with the
				// speaker's name only when Kind is 0.
				text = (speaker.PendingChatText = GameLauncher.PassThrough(text));
				if (speaker.Kind == 0)
				{
					GameClient.ChatTabs.AddTabMessageDefault(Strings.SystemChannelName, "", speaker.Name + ": " + text, 1, false);
				}
			}
		}
		catch (System.Exception)
		{
		}
	}
}
