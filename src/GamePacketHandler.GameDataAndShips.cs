public partial class GamePacketHandler : FrameRenderer
{
	/// <summary>
	/// The monster table (-7 type 15): parsed, then kept as "dataMon" for later starts.
	/// </summary>
	private void LoadMonsterCatalog(CipherContext packet)
	{
		// The payload is a 32-bit big-endian length followed by that many bytes. The bytes are
		// parsed before they are saved, so if parsing throws, nothing is written to "dataMon". The
		// empty catch drops the exception silently.
		try
		{
			sbyte[] data = new sbyte[packet.GetScheduleAlt().ReadInt32BigEndian()];
			packet.GetScheduleAlt().FillBuffer(ref data);
			MenuEntry.ReadMonEntries(new AssetReader(new BytePayload(data)), true);
			ClientSession.SaveMainFile(data, "dataMon");
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Reads one sub-command byte and hands the rest of the packet to the matching case. Each case
	/// reads its fields in a fixed wire order. Arrays are assigned before their loops fill them, so
	/// a read that fails partway leaves a new array with trailing default entries. The exception
	/// message is then reported through ReportStatus.
	/// </summary>
	public void ProcessServerOpcode(CipherContext packet)
	{
		try
		{
			sbyte command = packet.GetScheduleAlt().ReadRawSByte();
			// Command values with no case, such as 14, 16 or 20, consume only the command byte and
			// change nothing.
			switch (command)
			{
			case 15:
				LoadMonsterCatalog(packet);
				break;
			// Cases 25, 28 and 29 make the same StoreSaveBlob call with 4; case 18 below passes 8.
			case 25:
				StoreSaveBlob(packet, 4);
				break;
			case 2:
				HandleDataAttributes(packet);
				break;
			case 3:
				HandleInventoryLoad(packet);
				break;
			case 4:
				{
					// Counts here are signed bytes, so a list holds at most 127 entries. A
					// negative count makes the array allocation throw, and the catch at the end
					// reports it.
					sbyte thresholdCount = packet.GetScheduleAlt().ReadRawSByte();
					TileMap.TileThresholdsA = new sbyte[thresholdCount];
					for (int i = 0; i < thresholdCount; i++)
					{
						TileMap.TileThresholdsA[i] = packet.GetScheduleAlt().ReadRawSByte();
					}
					break;
				}
			case 5:
				HandleCharacterPart(packet);
				break;
			case 6:
				LoadDataNameMap(packet);
				break;
			case 7:
				LoadDataArchive(packet);
				break;
			case 8:
				// Three shorts are read in this order, and that order must match the sender's
				// layout.
				CombatScreen.PageSize = packet.GetScheduleAlt().ReadInt16Value();
				CombatScreen.Tier = packet.GetScheduleAlt().ReadInt16Value();
				CombatScreen.Rank = packet.GetScheduleAlt().ReadInt16Value();
				break;
			case 9:
				ReadDataItemMap(packet);
				break;
			case 10:
				{
					sbyte mapCount = packet.GetScheduleAlt().ReadRawSByte();
					TileMap.VisibleMapIds = new short[mapCount];
					for (int i = 0; i < mapCount; i++)
					{
						TileMap.VisibleMapIds[i] = packet.GetScheduleAlt().ReadInt16Value();
					}
					break;
				}
			case 11:
				{
					sbyte skillCount = packet.GetScheduleAlt().ReadRawSByte();
					for (int i = 0; i < skillCount; i++)
					{
						// C# evaluates arguments left to right, so the constructor consumes the
						// stream as byte, string, byte, byte, int, short, byte. The cache key is
						// the skill id as a string, so a repeated id replaces the earlier entry.
						SkillEntry skill = new SkillEntry(packet.GetScheduleAlt().ReadRawSByte(), packet.GetScheduleAlt().ReadString(), packet.GetScheduleAlt().ReadRawSByte(), packet.GetScheduleAlt().ReadRawSByte(), packet.GetScheduleAlt().ReadInt32BigEndian(), packet.GetScheduleAlt().ReadInt16Value(), packet.GetScheduleAlt().ReadRawSByte());
						GameItem.SkillCache.SetValue(skill.Id.ToString(), skill);
					}
					// The flag is set only after every skill has been read; a failed read leaves
					// it unchanged.
					GameActionSender.SecondaryDataLoaded = true;
					break;
				}
			case 12:
				HandleSaveUpload(packet);
				break;
			case 13:
				{
					sbyte rowCount = packet.GetScheduleAlt().ReadRawSByte();
					// Each row has a fixed width of 6 with no per-row count, so a rowCount of 3
					// reads 18 shorts.
					TileMap.MapIdTable = new short[rowCount][];
					for (int row = 0; row < rowCount; row++)
					{
						TileMap.MapIdTable[row] = new short[6];
						for (int col = 0; col < TileMap.MapIdTable[row].Length; col++)
						{
							TileMap.MapIdTable[row][col] = packet.GetScheduleAlt().ReadInt16Value();
						}
					}
					break;
				}
			case 19:
				{
					// Two count-prefixed short lists arrive back to back. The second count is read
					// only after the first list has been consumed.
					sbyte priceCount = packet.GetScheduleAlt().ReadRawSByte();
					AutoUpgradePanel.ItemPrices = new short[priceCount];
					for (int i = 0; i < priceCount; i++)
					{
						AutoUpgradePanel.ItemPrices[i] = packet.GetScheduleAlt().ReadInt16Value();
					}
					sbyte tileCount = packet.GetScheduleAlt().ReadRawSByte();
					AutoUpgradePanel.TileIndexB = new short[tileCount];
					for (int i = 0; i < tileCount; i++)
					{
						AutoUpgradePanel.TileIndexB[i] = packet.GetScheduleAlt().ReadInt16Value();
					}
					break;
				}
			case 17:
				// Stores the difference between the server's 64-bit time and LastServerTime. For
				// example, 10000 received with LastServerTime 9200 gives 800.
				GameClient.LastSyncTime = packet.GetScheduleAlt().ReadInt64BigEndian() - GameClient.LastServerTime;
				break;
			case 18:
				StoreSaveBlob(packet, 8);
				break;
			case 21:
				// Only 0 selects a LevelCounter of 0; any other byte selects 12. Label positions
				// and the menu layout are refreshed either way.
				if (packet.GetScheduleAlt().ReadRawSByte() == 0)
				{
					GameScreen.LevelCounter = 0;
					GameScreen3.UpdateLabelPositions();
				}
				else
				{
					GameScreen.LevelCounter = 12;
					GameScreen3.UpdateLabelPositions();
				}
				GameScreen.ActionQueueRef.UpdateMenuLayout();
				break;
			case 22:
				// Each value sets one flag one way, and nothing here resets those flags. Values
				// other than 0, 1 and 2 are ignored.
				switch (packet.GetScheduleAlt().ReadRawSByte())
				{
				case 1:
					GameScreen.IsDebugMode = true;
					break;
				case 0:
					GameScreen.ShowStatusBar = false;
					break;
				case 2:
					GameScreen.UseFastScroll = true;
					break;
				}
				break;
			case 23:
				HandleCharacterPart(packet);
				break;
			case 26:
				{
					// Unlike case 11, this flag is set before the texts are read, so it stays true
					// even if a read fails. Texts are keyed by their position: "0", "1" and so on.
					GameActionSender.PrimaryDataLoaded = true;
					sbyte textCount = packet.GetScheduleAlt().ReadRawSByte();
					for (int i = 0; i < textCount; i++)
					{
						string text = packet.GetScheduleAlt().ReadString();
						GameItem.TextCache.SetValue(i.ToString(), text);
					}
					break;
				}
			case 27:
				// Only exactly 1 enables the option; every other byte disables it.
				if (packet.GetScheduleAlt().ReadRawSByte() == 1)
				{
					GameScreen.OptionEnabled = true;
				}
				else
				{
					GameScreen.OptionEnabled = false;
				}
				break;
			case 28:
				StoreSaveBlob(packet, 4);
				break;
			case 29:
				StoreSaveBlob(packet, 4);
				break;
			case 30:
				{
					sbyte stringCount = packet.GetScheduleAlt().ReadRawSByte();
					// The whole array is replaced, so texts from an earlier packet are discarded.
					Strings.ServerTexts = new string[stringCount];
					for (int i = 0; i < stringCount; i++)
					{
						Strings.ServerTexts[i] = packet.GetScheduleAlt().ReadString();
					}
					break;
				}
			case 31:
				{
					// This case uses short counts, so a list can hold up to 32767 entries.
					short partCount = packet.GetScheduleAlt().ReadInt16Value();
					Actor3.ShipParts = new ShipPartInfo[partCount];
					for (int i = 0; i < partCount; i++)
					{
						Actor3.ShipParts[i] = new ShipPartInfo();
						Actor3.ShipParts[i].Id = packet.GetScheduleAlt().ReadInt32BigEndian();
						Actor3.ShipParts[i].ImageId = packet.GetScheduleAlt().ReadInt32BigEndian();
					}
					short textCount = packet.GetScheduleAlt().ReadInt16Value();
					// The text list is optional. A count of zero or less leaves ShipPartTexts as
					// it was, while ShipParts is always replaced.
					if (textCount > 0)
					{
						Actor3.ShipPartTexts = new ShipPartInfo[textCount];
						for (int i = 0; i < textCount; i++)
						{
							Actor3.ShipPartTexts[i] = new ShipPartInfo();
							Actor3.ShipPartTexts[i].Id = packet.GetScheduleAlt().ReadInt32BigEndian();
							Actor3.ShipPartTexts[i].Text = packet.GetScheduleAlt().ReadString();
						}
					}
					break;
				}
			}
		}
		catch (System.Exception ex)
		{
			RuntimeUtils.ReportStatus("info hair e::" + ex.Message);
		}
	}

	public void ReceiveDataPacket(CipherContext packet)
	{
		try
		{
			// The progress counter is incremented before anything is read, so it advances even
			// when the read fails.
			LobbyPanel.CurrentProgress++;
			string name = packet.GetScheduleAlt().ReadString();
			sbyte[] data = new sbyte[packet.GetScheduleAlt().ReadInt32BigEndian()];
			packet.GetScheduleAlt().FillBuffer(ref data);
			// Reads a name and then a length-prefixed byte block. Both are queued together as one
			// DataRecord for later processing rather than handled here.
			ImageQueueDrainer.AndroidImageQueue.PushBack(new DataRecord(name, data));
		}
		catch (System.Exception)
		{
		}
	}

	public void ApplyEntityState(CipherContext packet)
	{
		try
		{
			// The actor is located by id and kind. If no actor is found, the rest of the packet is
			// never read and a status message is reported instead.
			short actorId = packet.GetScheduleAlt().ReadInt16Value();
			sbyte actorKind = packet.GetScheduleAlt().ReadRawSByte();
			Actor3 actor = Actor3.Find(actorId, actorKind);
			if (actor != null)
			{
				// Type and state are held in locals because later steps depend on them. The type
				// is assigned to the actor only after the name has been read.
				sbyte entityType = packet.GetScheduleAlt().ReadRawSByte();
				actor.FacingDirection = packet.GetScheduleAlt().ReadSByte();
				actor.Team = packet.GetScheduleAlt().ReadRawSByte();
				sbyte state = packet.GetScheduleAlt().ReadRawSByte();
				actor.ClassId = packet.GetScheduleAlt().ReadRawSByte();
				actor.Name = packet.GetScheduleAlt().ReadString();
				actor.EntityType = entityType;
				actor.BodyId = packet.GetScheduleAlt().ReadInt16Value();
				actor.MaxHp = packet.GetScheduleAlt().ReadInt32BigEndian();
				actor.HitPoints = packet.GetScheduleAlt().ReadInt32BigEndian();
				actor.HeadId = packet.GetScheduleAlt().ReadInt16Value();
				actor.Power = packet.GetScheduleAlt().ReadInt32BigEndian();
				actor.Rank = packet.GetScheduleAlt().ReadRawSByte();
				// Type 1 gets Level 4. Types 2 and 3 overwrite Level in the branch below.
				if (actor.EntityType == 1)
				{
					actor.Level = 4;
				}
				// Zero or negative hit points clear the target and mark the actor dead. Otherwise
				// the death timer is reset to 0.
				if (actor.HitPoints <= 0)
				{
					actor.SetTarget(null);
					actor.IsDead = true;
				}
				else
				{
					actor.DeathTimer = 0;
				}
				if (actor.EntityType == 2 || actor.EntityType == 3)
				{
					// For types 2 and 3, state 3 is remapped to -1 before SetState runs below.
					if (state == 3)
					{
						state = -1;
					}
					// Type 2 ends at Level 4 and type 3 at Level 2.
					actor.Level = 4;
					if (actor.EntityType == 3)
					{
						actor.Level = 2;
					}
					// These four fields are present on the wire only for types 2 and 3. The
					// animation is set before the facing read here replaces the one read earlier.
					actor.OwnerId = packet.GetScheduleAlt().ReadInt16Value();
					sbyte shipType = packet.GetScheduleAlt().ReadRawSByte();
					short shipId = packet.GetScheduleAlt().ReadInt16Value();
					sbyte facing = packet.GetScheduleAlt().ReadRawSByte();
					actor.SetAnimation(2, 2);
					actor.FacingDirection = facing;
					actor.ShipId = shipId;
					actor.SetShipType(shipType);
					// Map type 4 gives the ship a wake renderer and move mode 4. On other map
					// types the renderer is left as it was.
					if (TileMap.MapType == 4)
					{
						actor.Renderer = new BoatWakeEffect(actor.Identifier, actor.PositionX, actor.PositionY, 0, actor.Direction);
						actor.MoveMode = 4;
					}
				}
				else
				{
					// For other types, map type 4 uses the wake renderer, animation (4, 3) and
					// speed 100. Any other map type clears the renderer and uses animation (7, 7)
					// with speed 26.
					if (TileMap.MapType == 4)
					{
						actor.Renderer = new BoatWakeEffect(actor.Identifier, actor.PositionX, actor.PositionY, 0, actor.Direction);
						actor.SetAnimation(4, 3);
						actor.Speed = 100;
						actor.MoveMode = 4;
					}
					else
					{
						actor.Renderer = null;
						actor.SetAnimation(7, 7);
						actor.Speed = 26;
					}
					actor.CostumeId = packet.GetScheduleAlt().ReadRawSByte();
					actor.CostumeColor = packet.GetScheduleAlt().ReadRawSByte();
					// The two guild strings are present only when actorKind is 2.
					if (actorKind == 2)
					{
						actor.GuildName = packet.GetScheduleAlt().ReadString();
						actor.GuildRole = packet.GetScheduleAlt().ReadString();
					}
					// VipLevel is an optional trailing byte. When no bytes remain, the previous
					// value is kept.
					if (packet.GetScheduleAlt().RemainingLength() > 0)
					{
						actor.VipLevel = packet.GetScheduleAlt().ReadRawSByte();
					}
					if (TileMap.MapType == 3)
					{
						// On map type 3, the actor id is sent back and the actor's position is
						// reset.
						GameActionSender.GetInstance().SendShortAlt(actorId);
						actor.ResetPosition();
					}
					if (GameScreen.MapState == 1)
					{
						// When MapState is 1, team slots are recomputed. While the game is running
						// with no camera focus, this actor becomes the focus.
						AssignTeamSlots();
						if (GameScreen.IsRunning && GameScreen.CameraFocus == null)
						{
							GameScreen.CameraFocus = actor;
						}
					}
				}
				actor.IsInfoLoaded = true;
				// The state is applied only after every field is populated, and the sprite is
				// refreshed after that.
				actor.SetState(state);
				actor.UpdateSprite();
				// Four optional trailing shorts are each read in their own try, so a packet that
				// ends early gives -1 for the parts it lacks. For example, a packet with only hat
				// and armor sets wing and mount to -1.
				short hatPart = -1;
				try
				{
					hatPart = packet.GetScheduleAlt().ReadInt16Value();
				}
				catch (System.Exception)
				{
					hatPart = -1;
				}
				actor.SetHatPart(hatPart);
				short armorPart = -1;
				try
				{
					armorPart = packet.GetScheduleAlt().ReadInt16Value();
				}
				catch (System.Exception)
				{
					armorPart = -1;
				}
				actor.SetArmorPart(armorPart);
				short wingPart = -1;
				try
				{
					wingPart = packet.GetScheduleAlt().ReadInt16Value();
				}
				catch (System.Exception)
				{
					wingPart = -1;
				}
				actor.SetWingPart(wingPart);
				short mountPart = -1;
				try
				{
					mountPart = packet.GetScheduleAlt().ReadInt16Value();
				}
				catch (System.Exception)
				{
					mountPart = -1;
				}
				actor.SetMountPart(mountPart);
			}
			else
			{
				RuntimeUtils.ReportStatus("name null chang");
			}
		}
		catch (System.Exception)
		{
		}
	}

	private void ReceiveBoatPartData(CipherContext packet)
	{
		try
		{
			// Same length-prefixed, parse-then-save sequence as the monster table. Here the parser
			// gets false and the bytes are saved under the boat part path.
			sbyte[] data = new sbyte[packet.GetScheduleView().ReadInt32BigEndian()];
			packet.GetScheduleBase().FillBuffer(ref data);
			QuestNode.ReadPotionEntries(new AssetReader(new BytePayload(data)), false);
			ClientSession.SaveClanLevelImage(data, "/server/boat_part/");
		}
		catch (System.Exception)
		{
		}
	}

	public void HandleShipUpdate(CipherContext packet)
	{
		try
		{
			// Actions 0 and 1 are handled by the first switch and actions 3 and 4 by the second.
			// Any other value reads nothing further.
			sbyte action = packet.GetScheduleAlt().ReadRawSByte();
			switch (action)
			{
			case 0:
				{
					short ownerId = packet.GetScheduleAlt().ReadInt16Value();
					short shipId = packet.GetScheduleAlt().ReadInt16Value();
					short templateId = packet.GetScheduleAlt().ReadInt16Value();
					sbyte shipState = packet.GetScheduleAlt().ReadRawSByte();
					// The ship is looked up by id alone. If it is absent, a new AnimationData is
					// created and registered; otherwise the existing ship is updated in place.
					Actor3 ship = Actor3.Find(shipId);
					if (ship == null)
					{
						ship = new AnimationData(ownerId, shipId, templateId, shipState);
						GameScreen.RegisterActor(ship);
					}
					else
					{
						ship.UpdateInfo(ownerId, templateId, shipState);
					}
					break;
				}
			case 1:
				{
					// The first short is read and discarded so the following ship id is read from
					// the right position.
					packet.GetScheduleAlt().ReadInt16Value();
					Actor3 ship = Actor3.Find(packet.GetScheduleAlt().ReadInt16BigEndian());
					if (ship != null)
					{
						ship.Enabled = true;
					}
					break;
				}
			}
			switch (action)
			{
			case 3:
				{
					// Each item record holds: id short, name, text, icon short, a byte passed
					// first to the constructor, an in-use flag byte, then a stat count and that
					// many (byte, short) pairs.
					short itemCount = packet.GetScheduleAlt().ReadInt16Value();
					ObjectList items = new ObjectList();
					for (int i = 0; i < itemCount; i++)
					{
						short itemId = packet.GetScheduleAlt().ReadInt16Value();
						string itemName = packet.GetScheduleAlt().ReadString();
						string itemText = packet.GetScheduleAlt().ReadString();
						short iconId = packet.GetScheduleAlt().ReadInt16Value();
						GameItem item = new GameItem(packet.GetScheduleAlt().ReadRawSByte(), itemId, iconId, itemName, 0);
						item.ItemName = itemName;
						item.Text = itemText;
						// A flag of 1 adds the UsingLabel line and sets Level to 1.
						if (packet.GetScheduleAlt().ReadRawSByte() == 1)
						{
							item.QueueTextLine(Strings.UsingLabel, 1);
							item.Level = 1;
						}
						sbyte statCount = packet.GetScheduleAlt().ReadRawSByte();
						for (int j = 0; j < statCount; j++)
						{
							sbyte statId = packet.GetScheduleAlt().ReadRawSByte();
							short statValue = packet.GetScheduleAlt().ReadInt16Value();
							item.EnqueueRequest(statId, statValue, ItemDescriptor.HundredCode, 1);
						}
						items.PushBack(item);
					}
					// Replaces any earlier SecondaryTabs and SecondaryCombatMenu with a one-tab
					// screen holding the item list. The steps must run in this order: controls are
					// created before the tab is added, then the list is bound, index 0 is
					// selected, the screen enters idle from the current screen, ActiveState is
					// set, and the tab is selected.
					GameClient.SecondaryTabs = new TabScreen(TextStyle.PanelLeft, 0);
					ObjectList tabs = new ObjectList();
					GameClient.SecondaryTabs.IsFocused = false;
					GameClient.SecondaryCombatMenu = new CombatScreen(Strings.ShipTitle, items, 7, TextStyle.PanelLeft);
					GameClient.SecondaryCombatMenu.CreateControls();
					tabs.PushBack(GameClient.SecondaryCombatMenu);
					GameClient.SecondaryTabs.BindTabListFirstAlt(tabs);
					GameClient.SecondaryTabs.SelectedIndex = 0;
					GameClient.SecondaryTabs.EnterIdleFromState(GameClient.CurrentScreen);
					GameClient.SecondaryTabs.ActiveState = 1;
					GameClient.SecondaryTabs.SelectTabAtCurrentIndex();
					break;
				}
			case 4:
				{
					// Requires a menu built by an earlier action 3. Without one, the call throws
					// and the catch below drops the exception.
					short iconId = packet.GetScheduleAlt().ReadInt16Value();
					RuntimeUtils.LogEntry("action use idIcon " + iconId.ToString());
					GameClient.SecondaryCombatMenu.SelectOption(iconId);
					break;
				}
			}
		}
		catch (System.Exception)
		{
		}
	}

	public void HandleObjectAction(CipherContext packet)
	{
		try
		{
			short actorId = packet.GetScheduleBase().ReadInt16BigEndian();
			sbyte actorKind = packet.GetScheduleHandle().ReadSByte();
			short targetX = packet.GetScheduleSpare().ReadInt16BigEndian();
			short targetY = packet.GetScheduleSecondary().ReadInt16BigEndian();
			// The skill shot is fired toward the target coordinates only when the actor exists and
			// is not hidden.
			Actor3 actor = Actor3.Find(actorId, actorKind);
			if (actor != null && !actor.IsHidden)
			{
				GameScreen.FireSkillShot(22, 1, targetX, targetY, actorId, actorKind, actor.Layer, actor);
			}
		}
		catch (System.Exception)
		{
		}
	}

	public void RegisterNamedEntry(LoadedImage image, sbyte type, short id)
	{
		// Only type 5 stores anything. The key is the id in decimal, so -3 becomes "-3", and a
		// repeated id replaces the earlier entry.
		if (type == 5)
		{
			string keystr;
			if (id >= 0)
				keystr = id.ToString();
			else
				keystr = id.ToString();
			ImageResources.CharPartSmallPath.SetValue(keystr, new SeriesAverager(image));
		}
	}

	public ObjectSprite ReadEntityInfo(CipherContext packet)
	{
		ObjectSprite result = null;
		try
		{
			// The wire order is id, name, hangar, body, icon, but the constructor takes id, icon,
			// body, name, hangar. Any failed read returns null.
			sbyte id = packet.GetScheduleAlt().ReadRawSByte();
			string boatname = packet.GetScheduleAlt().ReadString();
			sbyte hangar_id = packet.GetScheduleAlt().ReadRawSByte();
			short id_body = packet.GetScheduleAlt().ReadInt16Value();
			short id_icon = packet.GetScheduleAlt().ReadInt16Value();
			result = new ObjectSprite(id, id_icon, id_body, boatname, hangar_id);
		}
		catch (System.Exception)
		{
		}
		return result;
	}
}
