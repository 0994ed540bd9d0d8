/*
 * Decodes server messages about map entry, drops, XP, item tables, dialogs, quests and friends,
 * and writes the results into static client state on GameScreen, TileMap, Actor and GameClient.
 * Each Handle method reads fields in a fixed order from the message's readers, mostly
 * GetScheduleAlt, so the read order must match the packet layout exactly. Every handler catches
 * and ignores exceptions, so fields assigned before a failing read keep their new values. Four
 * five-by-three tables of short ids are kept as instance fields.
 */
using System;

public partial class GamePacketHandler : FrameRenderer
{

	/// <summary>
	/// Five rows of three short ids, the same shape as the three tables that follow.
	/// </summary>
	private short[][] HotbarLayouts = new short[][]
	{
		new short[]
		{
			33,
			35,
			37
		},
		new short[]
		{
			15,
			29,
			122
		},
		new short[]
		{
			44,
			48,
			50
		},
		new short[]
		{
			51,
			53,
			55
		},
		new short[]
		{
			58,
			66,
			68
		}
	};

	private short[][] groupIdsSecond = new short[][]
	{
		new short[]
		{
			83,
			84,
			85
		},
		new short[]
		{
			86,
			87,
			123
		},
		new short[]
		{
			124,
			125,
			12
		},
		new short[]
		{
			52,
			63,
			56
		},
		new short[]
		{
			126,
			127,
			69
		}
	};

	private short[][] groupIdsThird = new short[][]
	{
		new short[]
		{
			180,
			181,
			182
		},
		new short[]
		{
			183,
			184,
			185
		},
		new short[]
		{
			186,
			187,
			188
		},
		new short[]
		{
			189,
			190,
			191
		},
		new short[]
		{
			192,
			193,
			194
		}
	};

	private short[][] groupIdsFourth = new short[][]
	{
		new short[]
		{
			212,
			213,
			214
		},
		new short[]
		{
			215,
			216,
			217
		},
		new short[]
		{
			218,
			219,
			220
		},
		new short[]
		{
			221,
			222,
			223
		},
		new short[]
		{
			224,
			225,
			226
		}
	};

	/// <summary>
	/// Wraps effectId in a GameItem of kind -106 with a zero third argument, equips it on the unit
	/// through SetEquipment, and returns the same unit so calls can be chained.
	/// </summary>
	private Unit AppendEffect(Unit unit, sbyte effectId)
	{
		GameItem effect = new GameItem(-106, effectId, 0);
		unit.SetEquipment(effect);
		return unit;
	}

	/// <summary>
	/// Replaces SharedBuffer with a new array sized to the bytes still unread, then fills it. If
	/// FillBuffer throws, SharedBuffer stays the new, unfilled array.
	/// </summary>
	public void HandleDataBlock(CipherContext message)
	{
		try
		{
			GamePacketHandler.SharedBuffer = new sbyte[message.GetScheduleAlt().RemainingLength()];
			message.GetScheduleAlt().FillBuffer(ref GamePacketHandler.SharedBuffer);
		}
		catch (Exception ex)
		{
		}
	}

	/// <summary>
	/// The name string is read only when the actor is found, so for an unknown id the rest of the
	/// message is left unread.
	/// </summary>
	public void HandleNameChange(CipherContext message)
	{
		try
		{
			Actor3 actor = Actor3.Find(message.GetScheduleAlt().ReadInt16BigEndian(), 2);
			if (actor != null)
			{
				actor.Name = message.GetScheduleAlt().ReadString();
			}
		}
		catch (Exception ex)
		{
		}
	}

	/// <summary>
	/// Looks up cached map data for mapId. If there is none, mapId is sent back and nothing else is
	/// read; otherwise the remaining fields are read in packet order and applied to the player, the
	/// map and the overlays.
	/// </summary>
	public void HandleRoomEnter(CipherContext message, short mapId)
	{
		try
		{
			GameClient.ServerSelectScreen.StartIdle();
			GameScreen.ResetActorFlags();
			// The cache key is the decimal text of mapId, so map 42 is looked up as "42".
			PointMapLoader mapInfo = (PointMapLoader)PointMapLoader.DefaultContext.GetValue(((int)mapId).ToString() ?? "");
			if (mapInfo == null)
			{
				GameActionSender.GetInstance().SendShortOnly(mapId);
			}
			else
			{
				GameClient.Map.CurrentMapId = mapId;
				GameScreen3.PanelTitle = "";
				GameClient.ServerSelectScreen.LastStateCode = message.GetScheduleAlt().ReadSByte();
				// Read here to stay in step with the packet, but used only at the end, by
				// ApplyStage when f is 1.
				sbyte b = message.GetScheduleAlt().ReadSByte();
				GameScreen.Player.MovePath = null;
				GameScreen.Player.PositionX = message.GetScheduleAlt().ReadInt16BigEndian();
				GameScreen.Player.PositionY = message.GetScheduleAlt().ReadInt16BigEndian();
				GameScreen.Player.TargetX = GameScreen.Player.PositionX;
				GameScreen.Player.TargetY = GameScreen.Player.PositionY;
				GameScreen.Player.HitPoints = message.GetScheduleAlt().ReadInt32BigEndian();
				GameScreen.Player.MaxHp = message.GetScheduleAlt().ReadInt32BigEndian();
				GameScreen.Player.Mp = message.GetScheduleAlt().ReadInt32BigEndian();
				GameScreen.Player.MaxMp = message.GetScheduleAlt().ReadInt32BigEndian();
				sbyte f = message.GetScheduleAlt().ReadSByte();
				// MapType is tested before it is overwritten by the next read, so these branches
				// act on the map type that was current before this message.
				if (TileMap.MapType == 3)
				{
					GameScreen.Player.RouteRequested = false;
				}
				else if (TileMap.MapType == 4)
				{
					GameClient.Session.ApplyInventoryData(ClientSession.LastBlob);
				}
				TileMap.MapType = message.GetScheduleAlt().ReadSByte();
				if (TileMap.MapType == 1 && this.IsSpecialOpcode())
				{
					GameScreen.FocusTimer = 60;
				}
				// When f is 1 the map is built from cached buffers. The header comes from
				// SecondaryBuffer, PrimaryBuffer becomes the pending payload, and the point list
				// is refilled from PointStore except on maps 157, 159 and 161, where it stays
				// empty.
				if (f == 1)
				{
					TileMap.IsLoaded = true;
					GameClient.Map.LoadMapHeader(mapInfo.SecondaryBuffer);
					GameClient.ServerSelectScreen.PendingPayload = mapInfo.PrimaryBuffer;
					TileMap.VecPointChangeName.DropAll();
					if (GameClient.Map.CurrentMapId != 157 && GameClient.Map.CurrentMapId != 159 && GameClient.Map.CurrentMapId != 161)
					{
						for (int i = 0; i < mapInfo.PointStore.CountNullSafe(); i++)
						{
							SpriteObject x = (SpriteObject)mapInfo.PointStore.LookupAt(i);
							TileMap.VecPointChangeName.PushBack(x);
						}
					}
				}
				// When f is 0 the map is marked not loaded, and map types 5, 8 and 12 each start
				// their own setup.
				if (f == 0)
				{
					TileMap.IsLoaded = false;
					if (TileMap.MapType == 5)
					{
						this.SetupStage(false);
					}
					else if (TileMap.MapType == 8)
					{
						SkyGame.Create();
					}
					else if (TileMap.MapType == 12)
					{
						ArenaReconnect.Initialize();
					}
				}
				AutoPlayBot.SelectedSlot = mapInfo.ModeFlag;
				AutoPlayBot.SelectedIndex = mapInfo.ChunkIndex;
				AutoPlayBot.IsAutoModeActive = true;
				if (f == 1)
				{
					GameClient.MainGameScreen.ApplyStage(b);
				}
				sbyte g = message.GetScheduleAlt().ReadSByte();
				sbyte r = message.GetScheduleAlt().ReadSByte();
				AutoPlayBot.AutoMode = message.GetScheduleAlt().ReadSByte();
				// r is always read, even when no overlay is created, so the reads that follow stay
				// aligned.
				if (g < 0 || GameClient.IsLowGraphics)
				{
					GameScreen.OverlayHook = null;
				}
				else
				{
					GameScreen.OverlayHook = new SpriteWorld(g, r);
				}
				// Map type 3 carries a trailer: a count, then count pairs of sbytes, then a name.
				// For a count of 2, four sbytes are read into a 2-by-2 FormationSlots array.
				if (TileMap.MapType == 3)
				{
					GameActionSender.GetInstance().SendSbyteH(0);
					Actor.Attempts = Actor.AttackStateOn;
					sbyte @as = message.GetScheduleAlt().ReadSByte();
					Actor3.FormationSlots = RuntimeUtils.CreateJaggedInt(@as, 2);
					for (int j = 0; j < @as; j++)
					{
						for (int k = 0; k < 2; k++)
						{
							Actor3.FormationSlots[j][k] = message.GetScheduleAlt().ReadSByte();
						}
					}
					Actor.PlayerName = message.GetScheduleAlt().ReadString();
				}
				GameScreen3.PanelTitle = mapInfo.Label;
				// Type 4 gives the player a BoatWakeEffect mount, speeds (4, 3) and MoveState 4.
				// Otherwise the mount and speeds are reset only for loaded maps other than type 5;
				// an unloaded map keeps the current mount.
				if (TileMap.MapType == 4)
				{
					GameScreen.Player.Mount = new BoatWakeEffect(GameScreen.Player.Identifier, GameScreen.Player.PositionX, GameScreen.Player.PositionY, 0, GameScreen.Player.Direction);
					GameScreen.Player.SetSpeeds(4, 3);
					GameScreen.Player.MoveState = 4;
					if (!GameClient.IsLowGraphics)
					{
						GameScreen.BackgroundHook = new SpriteWorld(4, 0);
					}
				}
				else if (TileMap.IsLoaded && TileMap.MapType != 5)
				{
					GameScreen.Player.Mount = null;
					GameScreen.Player.SetSpeeds(7, 7);
					GameScreen.BackgroundHook = null;
				}
			}
		}
		catch (Exception ex)
		{
		}
	}

	/// <summary>
	/// Reads a quantity, an id and a star count as three shorts. Only kind 4, a potion, and kind 7,
	/// a skill, build an item; any other kind returns null after consuming the same six bytes.
	/// </summary>
	public GameItem ReadSpawnedEntity(CipherContext message, sbyte kind)
	{
		try
		{
			short num = message.GetScheduleAlt().ReadInt16BigEndian();
			short num2 = message.GetScheduleAlt().ReadInt16BigEndian();
			short stars = message.GetScheduleAlt().ReadInt16BigEndian();
			GameItem item;
			if (kind != 4)
			{
				if (kind != 7)
				{
					item = null;
				}
				else
				{
					SkillEntry skill = (SkillEntry)GameItem.SkillCache.GetValue(((int)num2).ToString() ?? "");
					item = new GameItem(kind, skill.ImageId, num2);
					item.Quantity = num;
					item.Stars = stars;
					item.ItemName = skill.Name;
					item.DisplayName = skill.Name;
					item.AddLines(skill.Text);
				}
			}
			else
			{
				// The potion is looked up by id through GetOrCreateItem. For kind 7 the skill
				// comes from SkillCache, keyed by the id's decimal text.
				PotionItem potion = PotionItem.GetOrCreateItem(num2);
				item = new GameItem(kind, potion.ImageId, num2);
				item.Quantity = num;
				item.Stars = stars;
				item.ItemName = potion.Name;
				item.DisplayName = potion.Name;
				// A template potion takes its text from TextId. If that load fails, the item is
				// queued on PotionInfoList.
				if (potion.IsTemplate)
				{
					if (!item.TryLoadTextFlag(potion.TextId))
					{
						PotionItem.PotionInfoList.PushBack(item);
					}
				}
				else
				{
					item.AddLines(potion.Text);
				}
			}
			return item;
		}
		catch (Exception ex)
		{
		}
		return null;
	}

	/// <summary>
	/// Actors of Type 100 take the short in BossHp; others take it in HitPoints. The XP int is read
	/// only for a live actor that was found. It floats above the actor at PositionY minus Height,
	/// and on low graphics this is shown only for the player.
	/// </summary>
	public void HandleEntityHpUpdate(CipherContext message)
	{
		try
		{
			Actor3 actor = Actor3.Find(message.GetScheduleAlt().ReadInt16BigEndian(), 0);
			if (actor != null && !actor.IsDead)
			{
				if (actor.Type == 100)
				{
					actor.BossHp = message.GetScheduleAlt().ReadInt16BigEndian();
				}
				else
				{
					actor.HitPoints = message.GetScheduleAlt().ReadInt16BigEndian();
				}
				int num = message.GetScheduleAlt().ReadInt32BigEndian();
				if (!GameClient.IsLowGraphics || actor == GameScreen.Player)
				{
					GameScreen.SendTextMessage(num.ToString() + "xp", actor.PositionX, actor.PositionY - actor.Height, 1);
				}
				if (actor == GameScreen.Player && GameScreen.IsSlowMotion)
				{
					GameClient.ChatPanel.AddTabMessageDefault(Strings.SystemTabName, "+Xp: ", num.ToString() ?? "", 1, false);
				}
			}
		}
		catch (Exception ex)
		{
		}
	}

	/// <summary>
	/// Fields come from several readers: the key from Primary, the slot count from Base as an
	/// unsigned byte (0 to 255), and for each slot a short from Tail, an sbyte from Alt and an
	/// sbyte from Base. The table is cached under the key's text.
	/// </summary>
	public void HandleItemList(CipherContext message)
	{
		try
		{
			short num = message.GetSchedulePrimary().ReadInt16BigEndian();
			SlotTable table = new SlotTable(message.GetScheduleBase().ReadUnsignedByteFromSByte());
			for (int i = 0; i < table.Slots.Length; i++)
			{
				table.Slots[i] = new NumericRecord();
				table.Slots[i].ShortValue = message.GetScheduleTail().ReadInt16BigEndian();
				table.Slots[i].FirstSbyteValue = message.GetScheduleAlt().ReadSByte();
				table.Slots[i].SecondSbyteValue = message.GetScheduleBase().ReadSByte();
			}
			StaticDataTables.EntryCache.SetValue(num.ToString() ?? "Anh em", table);
			// Only keys from -135 to 71 inclusive preload an image for every slot's ShortValue.
			if (num >= -135 && num <= 71)
			{
				for (int j = 0; j < table.Slots.Length; j++)
				{
					ImageResources.LoadImageById(table.Slots[j].ShortValue, ImageResources.CharPartSmallPath, -89);
				}
			}
		}
		catch (Exception ex)
		{
		}
	}

	/// <summary>
	/// Reads the drop list first: a count, then for each drop its id, kind, image id, level and
	/// name. Next come a source actor id and its type, and a fallback actor id. The origin is the
	/// source's position, else the fallback's, else (456, 240).
	/// </summary>
	public void HandleMonsterSpawn(CipherContext message)
	{
		try
		{
			ObjectList drops = new ObjectList();
			sbyte b = message.GetScheduleAlt().ReadSByte();
			for (int i = 0; i < b; i++)
			{
				short itemId = message.GetScheduleAlt().ReadInt16BigEndian();
				sbyte itemKind = message.GetScheduleAlt().ReadSByte();
				short imageId = message.GetScheduleAlt().ReadInt16BigEndian();
				sbyte level = message.GetScheduleAlt().ReadSByte();
				string itemName = message.GetScheduleAlt().ReadString();
				GameItem drop = new GameItem(itemKind, itemId, imageId, itemName, 0);
				drop.Level = level;
				drops.PushBack(drop);
			}
			short sourceId = message.GetScheduleAlt().ReadInt16BigEndian();
			sbyte b2 = message.GetScheduleAlt().ReadSByte();
			short num = message.GetScheduleAlt().ReadInt16BigEndian();
			int originX = 456;
			int originY = 240;
			Actor3 source = Actor3.Find(sourceId, b2);
			if (source != null)
			{
				originX = source.PositionX;
				originY = source.PositionY;
			}
			else
			{
				Actor3 fallback = Actor3.Find(num, 0);
				if (fallback != null)
				{
					originX = fallback.PositionX;
					originY = fallback.PositionY;
				}
			}
			// Up to three drops appear at the origin itself; larger lists are spread on rings
			// around it.
			if (drops.CountNullSafe() <= 3)
			{
				for (int j = 0; j < drops.CountNullSafe(); j++)
				{
					GameItem drop = (GameItem)drops.LookupAt(j);
					GameScreen.RegisterActor(new Actor2(drop.ItemId2, drop.Kind, drop.ItemName, originX, originY, drop.ImageId, drop.Level));
				}
			}
			else
			{
				// The first ring has radius 40 and a 45-degree step from a random signed start, so
				// indices 0 to 7 fill 360 degrees. Index 8 switches to radius 60 with a 30-degree
				// step (12 drops), index 20 to radius 80 with a 22-degree step (16 drops), and
				// index 36 to radius 100 with a 15-degree step.
				int num2 = 40;
				int num3 = 45;
				int num4 = TrigLookup.RandomWithSign(num3);
				for (int k = 0; k < drops.CountNullSafe(); k++)
				{
					switch (k)
					{
					case 8:
						num2 = 60;
						num3 = 30;
						num4 = TrigLookup.RandomWithSign(num3);
						break;
					case 20:
						num2 = 80;
						num3 = 22;
						num4 = TrigLookup.RandomWithSign(num3);
						break;
					case 36:
						num2 = 100;
						num3 = 15;
						num4 = TrigLookup.RandomWithSign(num3);
						break;
					}
					// The trig lookup value is multiplied by the radius and divided by 1000, an
					// integer division. The actor gets both the origin and this ring point.
					int num5 = originX + TrigLookup.CosineLookupDegrees(TrigLookup.NormalizeDegrees(num4)) * num2 / 1000;
					int num6 = originY + TrigLookup.SineLookupDegrees(TrigLookup.NormalizeDegrees(num4)) * num2 / 1000;
					GameItem drop2 = (GameItem)drops.LookupAt(k);
					GameScreen.RegisterActor(new Actor2(drop2.ItemId2, drop2.Kind, drop2.ItemName, originX, originY, drop2.ImageId, drop2.Level, num5, num6));
					// Advancing by the ring's step spaces the drops evenly. For example, a start
					// of 10 with a step of 45 places drops at 10, 55 and 100 degrees.
					num4 += num3;
				}
			}
		}
		catch (Exception ex)
		{
		}
	}

	/// <summary>
	/// Reads nothing from the message; it only runs the launcher's service task.
	/// </summary>
	public void HandleKeepAlive(CipherContext message)
	{
		GameLauncher.Instance.RunServiceTask();
	}

	/// <summary>
	/// b is passed to EnhanceDialog only when a dialog is created; an existing dialog is reused.
	/// Action 1 clears the overlay. Action 2 reads f pairs of a short and an sbyte for
	/// AllocateExact. Action 3 reads g groups of variable-length short lists, then queues the
	/// dialog as pending.
	/// </summary>
	public void HandleMinimapUpdate(CipherContext message)
	{
		try
		{
			sbyte b = message.GetScheduleAlt().ReadSByte();
			sbyte b2 = message.GetScheduleAlt().ReadSByte();
			switch (b2)
			{
			case 1:
				GameClient.ClearOverlayState();
				break;
			case 2:
			{
				if (GameClient.EnhanceScreen == null)
				{
					GameClient.EnhanceScreen = new EnhanceDialog(b);
					GameClient.EnhanceScreen.InitializeEmptyLabel(null);
				}
				sbyte f = message.GetScheduleAlt().ReadSByte();
				short[] array = new short[f];
				sbyte[] array2 = new sbyte[f];
				for (int i = 0; i < f; i++)
				{
					array[i] = message.GetScheduleAlt().ReadInt16BigEndian();
					array2[i] = message.GetScheduleAlt().ReadSByte();
				}
				GameClient.EnhanceScreen.AllocateExact(array, array2);
				break;
			}
			case 3:
			{
				if (GameClient.EnhanceScreen == null)
				{
					GameClient.EnhanceScreen = new EnhanceDialog(b);
				}
				short g = message.GetScheduleAlt().ReadInt16BigEndian();
				short[][] array3 = new short[g][];
				for (int j = 0; j < g; j++)
				{
					short num = message.GetScheduleAlt().ReadInt16BigEndian();
					array3[j] = new short[num];
					for (int k = 0; k < num; k++)
					{
						array3[j][k] = message.GetScheduleAlt().ReadInt16BigEndian();
					}
				}
				GameClient.EnhanceScreen.InitializeEmptyLabel(array3);
				GameClient.SetPendingDialog(GameClient.EnhanceScreen);
				break;
			}
			}
		}
		catch (Exception ex)
		{
		}
	}

	/// <summary>
	/// Reads a count, then that many sbytes, into a new ItemListMenu page, which is shown as the
	/// overlay dialog.
	/// </summary>
	public void HandleRawMessage(CipherContext message)
	{
		try
		{
			sbyte b = message.GetScheduleAlt().ReadSByte();
			sbyte[] array = new sbyte[b];
			for (int i = 0; i < b; i++)
			{
				array[i] = message.GetScheduleAlt().ReadSByte();
			}
			ItemListMenu menu = new ItemListMenu();
			menu.ConfigureUntitledPage2(array, 0);
			GameClient.SetOverlayDialog(menu);
		}
		catch (Exception ex)
		{
		}
	}

	/// <summary>
	/// The flag comes from the Spare reader; only 0 passes the whole message on to HandleMapUpdate,
	/// and other values are ignored.
	/// </summary>
	public void HandleDispatchByFlag(CipherContext message)
	{
		try
		{
			sbyte b = message.GetScheduleSpare().ReadSByte();
			if (b == 0)
			{
				this.HandleMapUpdate(message);
			}
		}
		catch (Exception ex)
		{
		}
	}

	/// <summary>
	/// Maintains Actor.QuestList. Sub-op 0 replaces the whole list with three groups read in fixed
	/// order: members, quests, then profiles. Sub-op 1 replaces one node, 2 removes one by id, and
	/// 5 opens a detail window.
	/// </summary>
	public void HandleInventoryUpdate(CipherContext message)
	{
		try
		{
			ObjectList quests = new ObjectList();
			sbyte b = message.GetScheduleAlt().ReadSByte();
			switch (b)
			{
			case 0:
			{
				sbyte b2 = message.GetScheduleAlt().ReadSByte();
				for (int i = 0; i < b2; i++)
				{
					QuestNode member = this.ReadMemberInfo(message);
					quests.PushBack(member);
				}
				sbyte b3 = message.GetScheduleAlt().ReadSByte();
				for (int j = 0; j < b3; j++)
				{
					QuestNode quest = this.ReadQuestInfo(message);
					quests.PushBack(quest);
				}
				sbyte b4 = message.GetScheduleAlt().ReadSByte();
				for (int k = 0; k < b4; k++)
				{
					QuestNode profile = this.ReadAvatarProfile(message);
					quests.PushBack(profile);
				}
				Actor.QuestList = quests;
				break;
			}
			case 1:
			{
				sbyte b5 = message.GetScheduleAlt().ReadSByte();
				QuestNode updated = null;
				switch (b5)
				{
				case 0:
					updated = this.ReadMemberInfo(message);
					// A member node updates ActiveParty unless its Rank is 2; it is still stored
					// in the list either way.
					if (updated.Rank != 2)
					{
						Actor.ActiveParty = updated;
					}
					break;
				case 1:
					updated = this.ReadQuestInfo(message);
					if (GameScreen.LastSelectedIndex == 14)
					{
						GameScreen.PushTargetEvent(14, 1);
					}
					break;
				case 2:
					updated = this.ReadAvatarProfile(message);
					if (GameScreen.LastSelectedIndex == 14)
					{
						GameScreen.PushTargetEvent(14, 1);
					}
					break;
				}
				// An existing node with the same Id is unlinked before the new one is appended, so
				// ids stay unique and the updated node moves to the end of the list.
				QuestNode existing = (updated != null) ? QuestNode.FindNodeByIdLoop(updated.Id) : null;
				if (existing != null)
				{
					Actor.QuestList.UnlinkItem(existing);
				}
				if (updated != null)
				{
					Actor.QuestList.PushBack(updated);
				}
				break;
			}
			case 2:
			{
				QuestNode removed = QuestNode.FindNodeByIdLoop(message.GetScheduleAlt().ReadInt16BigEndian());
				if (removed != null)
				{
					Actor.QuestList.UnlinkItem(removed);
				}
				break;
			}
			case 5:
			{
				QuestNode shown = QuestNode.FindNodeByIdLoop(message.GetScheduleAlt().ReadInt16BigEndian());
				if (shown != null)
				{
					GameClient.ClearOverlayState();
					MessageWindow window = new MessageWindow();
					window.OpenPlayerDetail(shown, true);
					GameClient.SetOverlayDialog(window);
				}
				break;
			}
			}
			// This runs after every sub-op, including unknown ones: actors of Kind 2 refresh their
			// quest markers, and help is shown only while some node has Kind 0 or 2.
			for (int l = 0; l < GameScreen.ActorList.CountNullSafe(); l++)
			{
				Actor3 actor = (Actor3)GameScreen.ActorList.LookupAt(l);
				if (actor.Kind == 2)
				{
					actor.RefreshQuestMarker();
				}
			}
			ItemListScreen2.isHelpVisible = false;
			for (int m = 0; m < Actor.QuestList.CountNullSafe(); m++)
			{
				QuestNode node = (QuestNode)Actor.QuestList.LookupAt(m);
				if (node.Kind == 0 || node.Kind == 2)
				{
					ItemListScreen2.isHelpVisible = true;
					break;
				}
			}
		}
		catch (Exception ex)
		{
		}
	}

	/// <summary>
	/// Maintains Actor.FriendList. Sub-op 0 adds or updates an entry with the default status.
	/// Sub-op 1 removes the first slot whose MessageId matches the int that was read. Sub-op 2
	/// replaces the whole list, and sub-op 3 appends one slot.
	/// </summary>
	public void HandleSkillUpdate(CipherContext message)
	{
		try
		{
			sbyte b = message.GetScheduleAlt().ReadSByte();
			switch (b)
			{
			case 0:
			{
				short messageId = message.GetScheduleAlt().ReadInt16BigEndian();
				string target = message.GetScheduleAlt().ReadString();
				ItemSlot.AddOrUpdateGuild(messageId, 0, target, Strings.DefaultStatus, 0, 0);
				break;
			}
			case 1:
			{
				int num = message.GetScheduleAlt().ReadInt32BigEndian();
				for (int i = 0; i < Actor.FriendList.CountNullSafe(); i++)
				{
					ItemSlot slot = (ItemSlot)Actor.FriendList.LookupAt(i);
					if (slot.MessageId == num)
					{
						Actor.FriendList.UnlinkItem(slot);
						break;
					}
				}
				break;
			}
			case 2:
			{
				ObjectList friends = new ObjectList();
				sbyte b3 = message.GetScheduleAlt().ReadSByte();
				// Null results from ReadCharacter are skipped, so the list can be shorter than b3.
				for (int j = 0; j < b3; j++)
				{
					ItemSlot slot2 = this.ReadCharacter(message);
					if (slot2 != null)
					{
						friends.PushBack(slot2);
					}
				}
				Actor.FriendList = friends;
				ItemSelectorMenu.IsInitialized = true;
				ItemSelectorMenu.GetInstanceN2().Entries = Actor.FriendList;
				ItemSelectorMenu.GetInstanceN2().ClampSelectionAfterRefresh();
				// ServerSynced suppresses the idle transition once, for a single refresh, and is
				// then cleared.
				if (!ActionMenuPanel2.ServerSynced)
				{
					ItemSelectorMenu.GetInstanceN2().EnterIdleFromState(GameClient.CurrentScreen);
				}
				ActionMenuPanel2.ServerSynced = false;
				break;
			}
			case 3:
			{
				ItemSlot slot3 = this.ReadCharacter(message);
				if (slot3 != null)
				{
					Actor.FriendList.PushBack(slot3);
				}
				break;
			}
			}
		}
		catch (Exception ex)
		{
		}
	}
}
