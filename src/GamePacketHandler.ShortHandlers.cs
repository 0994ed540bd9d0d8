/*
 * Handlers for single server messages: each reads fields from the incoming CipherContext in a
 * fixed order and writes them into shared static client state such as GameClient, GameScreen,
 * Actor and AutoUpgradePanel. The reads must match the order in which the fields sit in the
 * message, because one read too many or too few shifts every field after it. Most handlers wrap
 * their body in a catch-all, so a short or malformed message stops handling midway and keeps any
 * state already changed. Some handlers also answer the server through GameActionSender once state
 * is updated.
 */
using System;

public partial class GamePacketHandler : FrameRenderer {
	public void HandleGameDataCheck(CipherContext msg) {
		try {
			string text = msg.GetKeySchedule().ReadString();
			RuntimeUtils.LogError(" VS" + text);
			DataHolder holder = new DataHolder();
			SyncedValueWriter writer = new SyncedValueWriter(holder);
			writer.SetText(text);
			writer.SetSByteValue(GameClient.VersionCode);
			// holder.GetData() is taken here, before writer.Flush() on the next line, so this call
			// gets whatever the writer has put into the holder by this point.
			TrigLookup.WriteFileSafeG("Checking Game Data. Please wait.", holder.GetData());
			writer.Flush();
			GameLauncher.ReleaseBridgeHandle("Personal");
			GameClient.LoginScreen.LeftMenuButton.SetText(string.Empty);
			GameClient.LoginScreen.Bounds.SetText(string.Empty);
			GameLauncher.ReleaseBridgeHandle("Cài đặt");
			ClientSession.StatusText = "htthgem2500";
		} catch (Exception) {
		}
	}

	public void HandleBatchUpdate2(CipherContext msg) {
		try {
			sbyte boxID = msg.GetScheduleAlt().ReadRawSByte();
			short fightID = msg.GetScheduleAlt().ReadInt16Value();
			sbyte winType = msg.GetScheduleAlt().ReadRawSByte();
			string vsText = msg.GetScheduleAlt().ReadString();
			// The count is a signed byte, so a negative value makes the loop run zero times and an
			// empty list is shown.
			sbyte count = msg.GetScheduleAlt().ReadRawSByte();
			ObjectList units = new ObjectList();
			for (int i = 0; i < count; i++) {
				// Every unit starts with a name; the fields after it depend on boxID, and box ids
				// without a case here (including 2) read nothing more, so each of their units is
				// just one string.
				Unit unit = new Unit(msg.GetScheduleAlt().ReadString(), null);
				switch (boxID) {
				case 1: {
					sbyte newBoxId = msg.GetScheduleAlt().ReadRawSByte();
					sbyte tile = msg.GetScheduleAlt().ReadRawSByte();
					// unit is replaced by the value returned here, so the theme below is applied
					// to that returned unit.
					unit = AppendOptionalShort(boxID, newBoxId, unit);
					unit.SetTextTheme(FrameRenderer.ToTile(tile));
					break;
				}
				case 3: {
					short itemId = msg.GetScheduleAlt().ReadInt16Value();
					sbyte kind = msg.GetScheduleAlt().ReadRawSByte();
					// Both the item id and the kind are always read, even when the kind is neither
					// 4 nor 7 and no equipment is attached; this keeps the next unit's fields
					// aligned.
					if (kind != 4) {
						if (kind == 7) {
							SkillEntry skill = null;
							// The skill cache is keyed by the id as a string: item id 42 is looked
							// up as "42".
							skill = (SkillEntry)GameItem.SkillCache.GetValue(itemId + "");
							if (skill != null) {
								GameItem value = new GameItem(kind, skill.ImageId, 0);
								unit.SetEquipment(value);
							}
						}
					} else {
						PotionItem potion = PotionItem.GetOrCreateItem(itemId);
						if (potion != null && potion.IsTemplate) {
							GameItem value2 = new GameItem(kind, potion.ImageId, 0);
							unit.SetEquipment(value2);
						}
					}
					break;
				}
				case 4: {
					short imageId = msg.GetScheduleAlt().ReadInt16Value();
					GameItem value3 = new GameItem(104, imageId, 0);
					unit.SetEquipment(value3);
					break;
				}
				case 5: {
					short imageId2 = msg.GetScheduleAlt().ReadInt16Value();
					// The loop index becomes the item's second argument, so the third unit gets 2
					// there.
					GameItem value4 = new GameItem(100, (short)i, imageId2, 0, 0, 0);
					unit.SetEquipment(value4);
					break;
				}
				case 6: {
					short imageId3 = msg.GetScheduleAlt().ReadInt16Value();
					sbyte newBoxId = msg.GetScheduleAlt().ReadRawSByte();
					GameItem value5 = new GameItem(100, (short)i, imageId3, 0, 0, 0);
					unit.SetEquipment(value5);
					unit.SetTextTheme(FrameRenderer.ToTile(newBoxId));
					break;
				}
				}
				units.PushBack(unit);
			}
			// Box 2 opens a list menu; every other box opens a sub-menu, with box type 4 for box 1
			// and 2 otherwise (box 5 gives box type 2).
			if (boxID == 2) {
				GameClient.DefaultMessageBox.OpenListMenu(units, "", fightID, 2, false, 0, true);
				GameClient.DefaultMessageBox.WinType = winType;
			} else {
				sbyte boxType = 2;
				if (boxID == 1) {
					boxType = 4;
				}
				GameClient.DefaultMessageBox.OpenSubMenu(units, boxType, winType, fightID, vsText);
			}
		} catch (Exception) {
		}
	}

	public void HandleSimpleRequest(CipherContext msg) {
		try {
			string huu = msg.GetScheduleView().ReadString();
			sbyte loai = 0;
			sbyte isNhiemVuBang = 0;
			sbyte huong = 1;
			// The three extra arguments are fixed at 0, 0 and 1; only the string comes from the
			// message.
			TimedEffect qua = new TimedEffect(huu, loai, isNhiemVuBang, huong);
			MessageWindow.PlaceAtAnchor(qua);
		} catch (Exception) {
		}
	}

	public void HandleClearAndLoad(CipherContext msg) {
		try {
			// The bonus and the entry list are reset before reading, so each message fully
			// replaces the previous set, and a message with no category-25 entry leaves the bonus
			// at 0.
			Actor.BonusSpeed = 0;
			GameScreen.Player.ConfigEntries.DropAll();
			sbyte count = msg.GetScheduleAlt().ReadRawSByte();
			for (int i = 0; i < count; i++) {
				sbyte heso = msg.GetScheduleAlt().ReadRawSByte();
				int value = msg.GetScheduleAlt().ReadInt16Value();
				ConfigEntry entry = new ConfigEntry(heso, value);
				GameScreen.Player.ConfigEntries.PushBack(entry);
				// If several entries have category 25, the last one read sets the bonus.
				if (entry.Category == 25) {
					Actor.BonusSpeed = (short)value;
				}
			}
			// The total is recomputed once, after every entry has been added.
			Actor.UpdateBonusTotal();
		} catch (Exception) {
		}
	}

	public void HandleObjectPosition(CipherContext msg) {
		try {
			short id = msg.GetSchedulePrimary().ReadInt16Value();
			sbyte kind = msg.GetScheduleHandle().ReadRawSByte();
			Actor3 actor = Actor3.Find(id, kind);
			// The coordinates are read only for a live actor; otherwise the rest of the message is
			// left unread.
			if (actor != null && !actor.IsRemoved) {
				actor.TargetX = msg.GetScheduleMirror().ReadInt32BigEndian();
				actor.TargetY = msg.GetSchedulePrimary().ReadInt32BigEndian();
				actor.ApplyVelocity();
			}
		} catch (Exception) {
		}
	}

	public void HandleStateChange(CipherContext msg) {
		try {
			short id = msg.GetScheduleHandle().ReadInt16BigEndian();
			sbyte state = msg.GetScheduleTail().ReadRawSByte();
			sbyte subState = msg.GetScheduleAux().ReadSByte();
			sbyte stateFlag = msg.GetScheduleSpare().ReadRawSByte();
			// State changes here only look up actors of kind 1.
			Actor3 actor = Actor3.Find(id, 1);
			if (actor != null && !actor.IsRemoved) {
				sbyte previousState = actor.State;
				actor.State = state;
				actor.SubState = subState;
				actor.StateFlag = stateFlag;
				if (actor == GameScreen.Player) {
					// The label is set to the on text first and only switched to the off text when
					// the new state is 0.
					GameClient.MainGameScreen.RightOption.Name = Strings.StateOnLabel;
					if (state == 0) {
						GameClient.MainGameScreen.RightOption.Name = Strings.StateOffLabel;
					}
					if (TileMap.MapType == 1) {
						GameActionSender.GetInstance().SendTwoSbyteAlt(state, 1);
					}
					// A change away from state 0 always shows the enabled message, whatever the
					// new state; the disabled message only shows on a change from nonzero to 0.
					if (previousState == 0) {
						GameScreen3.ShowMessage(Strings.StateEnabledMessage, TextTheme.Preset11);
					} else if (state == 0) {
						GameScreen3.ShowMessage(Strings.StateDisabledMessage, TextTheme.Preset11);
					}
				}
				// This 16-bit value is read only to step past it to the extra state fields.
				msg.GetKeySchedule().ReadInt16BigEndian();
				sbyte extraState = msg.GetScheduleAux().ReadRawSByte();
				actor.ExtraState = extraState;
				sbyte extraFlag = msg.GetScheduleSpare().ReadRawSByte();
				actor.ExtraFlag = extraFlag;
			}
		} catch (Exception) {
		}
	}

	private void HandleEntityData(CipherContext msg) {
		try {
			short slotId = msg.GetScheduleSecondary().ReadInt16Value();
			string name = msg.GetScheduleAux().ReadString();
			// An existing entry is matched by name; a new one is built from the slot id and added
			// to the clan list only after all its fields are set.
			ItemSlot member = ListMenu.FindEntryByNameFirst(name);
			bool add = false;
			if (member == null) {
				member = new ItemSlot(slotId);
				add = true;
			}
			// C# evaluates arguments left to right, so the reads in this call happen in the order
			// they are written.
			member.SetProfileAlt6(name, msg.GetScheduleSecondary().ReadInt16BigEndian(), msg.GetScheduleSpare().ReadRawSByte(), msg.GetScheduleMirror().ReadInt16BigEndian(), msg.GetSchedulePrimary().ReadInt16Value(), msg.GetSchedulePrimary().ReadInt16Value(), msg.GetScheduleHandle().ReadInt32BigEndian());
			member.SetBoundsAlt(msg.GetScheduleAux().ReadInt16BigEndian(), msg.GetSchedulePrimary().ReadInt16BigEndian(), msg.GetScheduleMirror().ReadInt16BigEndian());
			member.Lifetime = msg.GetScheduleView().ReadSByte();
			if (add) {
				GameScreen.Player.Clan.Members.SuffixItem(member);
			}
			// When the entry is the local player's, its mode also becomes the player's trade
			// limit.
			if (name.CompareTo(Actor.PlayerName) == 0) {
				Actor.TradeLimit = member.Mode;
			}
			if (GameClient.ListMenuScreen != null) {
				GameClient.ListMenuScreen.TreePane.Refresh();
			}
		} catch (Exception) {
		}
	}

	public void HandleDataArray(CipherContext msg) {
		try {
			sbyte command = msg.GetSchedulePrimary().ReadRawSByte();
			short length = msg.GetScheduleMirror().ReadInt16Value();
			sbyte[] data = null;
			// A length of zero or less sends null rather than an empty array to the dispatcher; a
			// length of 3 reads three signed bytes.
			if (length > 0) {
				data = new sbyte[length];
				for (int i = 0; i < data.Length; i++) {
					data[i] = msg.GetScheduleSpare().ReadSByte();
				}
			}
			GameClient.Session.DispatchSyncMessage(command, data);
		} catch (Exception) {
		}
	}

	/// <summary>
	/// Builds a GameItem from -31, the effect id and 1, attaches it to the unit and returns that
	/// same unit.
	/// </summary>
	private Unit AddStatusEffect(Unit unit, sbyte effectId) {
		GameItem value = new GameItem(-31, effectId, 1);
		unit.SetEquipment(value);
		return unit;
	}

	private void HandleInventoryLoad(CipherContext msg) {
		try {
			// Counter and list are reset so serial ids restart at 0 for each load.
			LastRewardId = 0;
			Actor.LearnedMoves.DropAll();
			sbyte count = msg.GetScheduleAlt().ReadRawSByte();
			for (int i = 0; i < count; i++) {
				SkillInfo skill = ReadMountData(msg);
				if (skill != null) {
					skill.SerialId = LastRewardId;
					Actor.LearnedMoves.PushBack(skill);
					// The counter only advances for skills that were read successfully: if the
					// second of three reads returns null, the others get ids 0 and 1.
					LastRewardId += 1;
				}
			}
			// Sorting comes after numbering, so serial ids keep arrival order, not sorted
			// position.
			Actor.LearnedMoves = GameItem.SortItemsByKind(Actor.LearnedMoves);
			GameActionSender.GetInstance().SendSbyteArrayC(0, 0, null);
			Actor.IsDialogOpen = false;
			for (int j = 0; j < Actor.LearnedMoves.CountNullSafe(); j++) {
				// Each list entry is cast to SkillInfo; a failed cast ends the handler in the
				// catch, and the skill bar is then not rebuilt.
				SkillInfo learned = (SkillInfo)Actor.LearnedMoves.LookupAt(j);
				if (learned.SlotIndex == -1) {
					// && binds tighter than ||, so an unslotted move sets the flag when its level
					// is neither 3 nor 6, or when the group count is below the previous shop mode.
					if (learned.Level5 != 3 && learned.Level5 != 6 || Clock.FifthGroupCount < Actor.PrevShopMode) {
						Actor.IsDialogOpen = true;
						break;
					}
				}
			}
			Actor.BuildSkillBar();
		} catch (Exception) {
		}
	}

	public void HandleLogout2(CipherContext msg) {
		// The request is sent only when a character slot is selected (index 0 or more).
		if (CharacterSelectScreen.SelectedSlot >= 0) {
			GameActionSender.GetInstance().GetData(3);
		}
		GameLauncher.GetDefaultTitle();
		GameLauncher.PlaceholderAction();
		MessageWindow.DialogOpen = false;
	}

	public void HandleServerAddress(CipherContext msg) {
		try {
			// The address is stored before the empty reply is sent.
			GameClient.PendingServerAddress = msg.GetScheduleAlt().ReadString();
			GameActionSender.GetInstance().SendEmpty();
		} catch (Exception) {
		}
	}

	private void HandleSaveUpload(CipherContext msg) {
		try {
			// A 32-bit length prefix sizes the buffer; a negative length makes the allocation
			// throw, so nothing is parsed or saved.
			sbyte[] buffer = new sbyte[msg.GetScheduleAlt().ReadInt32BigEndian()];
			msg.GetScheduleAlt().FillBuffer(ref buffer);
			TaskEntry.LoadTaskTable01(new AssetReader(new BytePayload(buffer)), true);
			// The same bytes are saved only after they have been parsed without error.
			ClientSession.SaveMainFile(buffer, "dataUpgradeSave");
		} catch (Exception) {
		}
	}

	public void HandleDialogOpen(CipherContext msg) {
		try {
			sbyte type = msg.GetScheduleAlt().ReadRawSByte();
			short fightID = -1;
			// A fight id is present only for type 21; other types go straight to the logo.
			if (type == 21) {
				fightID = msg.GetScheduleAlt().ReadInt16Value();
			}
			// The override comes after the read, so the fight id field is still consumed and the
			// later fields stay aligned.
			if (GameScreen.IsCheatEnabled) {
				fightID = -1;
			}
			string logo = msg.GetScheduleAlt().ReadString();
			string text = msg.GetScheduleAlt().ReadString();
			// A negative count makes the array allocation throw, so no dialog is shown.
			int count = msg.GetScheduleAlt().ReadRawSByte();
			Actor2[] options = new Actor2[count];
			for (int i = 0; i < count; i++) {
				sbyte kind = msg.GetScheduleAlt().ReadRawSByte();
				string name = msg.GetScheduleAlt().ReadString();
				short imageId = msg.GetScheduleAlt().ReadInt16Value();
				int lives = msg.GetScheduleAlt().ReadInt32BigEndian();
				sbyte style = msg.GetScheduleAlt().ReadRawSByte();
				// Each option's id is its position in the list.
				options[i] = new Actor2((short)i, kind, name, 0, 0, imageId, style);
				options[i].Lives = lives;
			}
			OptionDialog dialog = new OptionDialog();
			switch (type) {
			// Types 23 and 24 place an actor at the player's position carrying the options, with
			// image 325 or 326; the logo and text are read but unused for them.
			case 23:
				GameScreen.RegisterActor(new Actor2(-1, 4, Strings.DialogActorName, GameScreen.Player.PositionX, GameScreen.Player.PositionY, 325, 4) {
					Options = options
				});
				break;
			case 24:
				GameScreen.RegisterActor(new Actor2(-1, 4, Strings.DialogActorName, GameScreen.Player.PositionX, GameScreen.Player.PositionY, 326, 4) {
					Options = options
				});
				break;
			// Type 22 is stored for later display rather than shown at once.
			case 22:
				dialog.SetupForActor(type, logo, text, options, fightID, GameScreen.Player);
				GameClient.PendingDialog = dialog;
				break;
			default:
				dialog.Setup(type, logo, text, options, fightID);
				GameClient.SetOverlayDialog(dialog);
				break;
			}
		} catch (Exception) {
		}
	}

	public void HandleDeferredPacket(CipherContext msg) {
		try {
			// The phase is reset and the map's active flag recorded before the opcode decides the
			// path.
			CurrentPhase = 0;
			GameClient.Map.WasActive = GameClient.Map.Active;
			short opcode = msg.GetScheduleAlt().ReadInt16Value();
			// When a hotkey is triggered, the opcode and message are kept for later handling;
			// otherwise the room is entered right away with this same message.
			if (TryTriggerHotkey(opcode)) {
				PendingOpcode = opcode;
				PendingPacket = msg;
				AutoAttackEnabled = true;
			} else {
				HandleRoomEnter(msg, opcode);
			}
		} catch (Exception) {
		}
	}

	public void HandleIdleCheck(CipherContext msg) {
		try {
			// The reply is sent only while the input lock timer has run out.
			if (GameClient.InputLockTimer <= 0) {
				GameActionSender.GetInstance().SendEmptyL();
			}
		} catch (Exception) {
		}
	}

	public void HandleMenuCommand(CipherContext msg) {
		try {
			sbyte command = msg.GetScheduleAlt().ReadRawSByte();
			// Every command except 7 makes sure a panel exists; command 7 always replaces it with
			// a new one.
			if (command != 7 && AutoUpgradePanel.Instance == null) {
				AutoUpgradePanel.Instance = new AutoUpgradePanel(5, -1);
			}
			switch (command) {
			case 0: {
				string message = msg.GetScheduleAlt().ReadString();
				if (AutoUpgradePanel.IsDragging) {
					AutoUpgradePanel.ResetInput();
				}
				GameClient.ShowMessage(message);
				break;
			}
			case 1: {
				string title = msg.GetScheduleAlt().ReadString();
				int amount = msg.GetScheduleAlt().ReadInt32BigEndian();
				short secondAmount = msg.GetScheduleAlt().ReadInt16Value();
				ActiveEventId = msg.GetScheduleAlt().ReadInt16Value();
				ObjectList items = new ObjectList();
				if (amount > 0) {
					// Each amount above zero adds a list entry with id 1 or 2, and a close entry
					// with id 0 is always added last: amounts 0 and 50 give entries "50" and
					// close.
					Unit firstItem = new Unit(amount + "", 1, 1, this);
					firstItem.SetSprite(FrameRenderer.TextureFrame16, 1, 0, 0);
					items.PushBack(firstItem);
				}
				if (secondAmount > 0) {
					Unit secondItem = new Unit(secondAmount + "", 1, 2, this);
					secondItem.SetSprite(FrameRenderer.TextureFrame16, 1, 1, 0);
					items.PushBack(secondItem);
				}
				Unit closeItem = new Unit(Strings.CloseLabel, 1, 0, this);
				items.PushBack(closeItem);
				GameClient.ShowDialog(title, items, false);
				break;
			}
			case 2: {
				string imgId = msg.GetScheduleAlt().ReadString();
				AutoUpgradePanel.Instance.MessageText = imgId;
				AutoUpgradePanel.Instance.Phase = 1;
				if (AutoUpgradePanel.IsDragging) {
					AutoUpgradePanel.AutoRestart = true;
				}
				break;
			}
			case 3: {
				string imgId2 = msg.GetScheduleAlt().ReadString();
				AutoUpgradePanel.Instance.MessageText = imgId2;
				AutoUpgradePanel.Instance.Phase = 2;
				if (AutoUpgradePanel.IsDragging) {
					AutoUpgradePanel.AutoRestart = false;
				}
				break;
			}
			case 4: {
				short itemId = msg.GetScheduleAlt().ReadInt16Value();
				// A new GameItem is built from the found item's fields instead of storing the
				// found item itself; the piece is selected even when nothing is found.
				GameItem found = GameItem.FindItemByKindE(3, itemId, Actor.EventList);
				if (found != null) {
					GameItem copy = new GameItem(3, found.ItemId2, found.ImageId, 1, found.Level, found.Enhancement);
					AutoUpgradePanel.ItemSlots[0] = copy;
					AutoUpgradePanel.Instance.LoadWave();
				}
				AutoUpgradePanel.Instance.SelectPiece();
				break;
			}
			case 5: {
				sbyte hasItem = msg.GetScheduleAlt().ReadRawSByte();
				short itemId2 = msg.GetScheduleAlt().ReadInt16Value();
				// Clearing slot 1 resets the divisor to 1; grade 4 sets 10, grade 2 sets 20, and
				// other grades keep the current divisor.
				if (hasItem == 0) {
					AutoUpgradePanel.ItemSlots[1] = null;
					AutoUpgradePanel.PercentDivisor = 1;
				} else {
					GameItem found2 = GameItem.FindItemByKindE(7, itemId2, Actor.EventList);
					if (found2 != null) {
						if (found2.Grade == 4) {
							AutoUpgradePanel.PercentDivisor = 10;
						} else if (found2.Grade == 2) {
							AutoUpgradePanel.PercentDivisor = 20;
						}
						GameItem copy2 = new GameItem(7, found2.ItemId2, found2.ImageId, 1, found2.Level, found2.Enhancement);
						AutoUpgradePanel.ItemSlots[1] = copy2;
					}
				}
				AutoUpgradePanel.Instance.SelectPiece();
				break;
			}
			case 6: {
				sbyte hasItem2 = msg.GetScheduleAlt().ReadRawSByte();
				short itemId3 = msg.GetScheduleAlt().ReadInt16Value();
				if (hasItem2 == 0) {
					AutoUpgradePanel.ItemSlots[2] = null;
				} else {
					GameItem found3 = GameItem.FindItemByKindE(7, itemId3, Actor.EventList);
					if (found3 != null) {
						GameItem copy3 = new GameItem(7, found3.ItemId2, found3.ImageId, 1, found3.Level, found3.Enhancement);
						AutoUpgradePanel.ItemSlots[2] = copy3;
					}
				}
				AutoUpgradePanel.Instance.SelectPiece();
				break;
			}
			case 7:
				AutoUpgradePanel.Instance = new AutoUpgradePanel(5, -1);
				AutoUpgradePanel.Instance.EnterIdleFromState(GameClient.CurrentScreen);
				break;
			case 15:
				if (ChatPanel.Instance == null) {
					ChatPanel.Instance = new ChatPanel();
				}
				ChatPanel.Instance.EnterIdleFromState(GameClient.CurrentScreen);
				break;
			case 16:
			case 17: {
				string logoHero2 = msg.GetScheduleAlt().ReadString();
				ChatPanel.Instance.UpdateEntry(command, logoHero2);
				break;
			}
			}
		} catch (Exception) {
		}
	}

	public void HandleRedirect(CipherContext msg) {
		try {
			// Only a leading 0 is acted on; any other value leaves the rest of the message unread.
			if (msg.GetScheduleAlt().ReadRawSByte() == 0) {
				string text = msg.GetScheduleAlt().ReadString();
				GameClient.LoginScreen.ActiveFrame = 0;
				GameClient.LoginScreen.SelectTabByMode();
				GameClient.ShowMessage(text);
			}
		} catch (Exception) {
		}
	}

	public void HandleCharacterInfo(CipherContext msg) {
		try {
			// A new profile replaces the old one before reading, so a read that fails midway
			// leaves a partly filled profile in place.
			GameScreen.ClanInfo = new ClanProfile();
			GameScreen.ClanInfo.Kind = msg.GetScheduleAlt().ReadInt16Value();
			GameScreen.ClanInfo.ItemId = msg.GetScheduleAlt().ReadInt16Value();
			GameScreen.ClanInfo.Title = msg.GetScheduleAlt().ReadString();
			GameScreen.ClanInfo.Text = msg.GetScheduleAlt().ReadString();
			GameScreen.ClanInfo.Rank = msg.GetScheduleAlt().ReadInt16Value();
			GameScreen.ClanInfo.Slot = msg.GetScheduleAlt().ReadRawSByte();
			GameScreen.ClanInfo.Tier = msg.GetScheduleAlt().ReadRawSByte();
			GameScreen.ClanInfo.Cooldown = msg.GetScheduleAlt().ReadInt32BigEndian();
		} catch (Exception) {
		}
	}
}
