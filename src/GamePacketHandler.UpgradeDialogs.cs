/*
 * Decodes server messages for the game client, one method per message. Each method reads fields
 * from a CipherContext through its schedule accessors and applies them to actors, HUD timers,
 * dialogs, cached data tables or the upgrade panel. The reads are taken in sequence, so
 * reordering, adding or dropping a read shifts every later field. Every method ends in a
 * catch-all, so a short or malformed message stops at the failing read and keeps whatever was
 * already applied. Results mostly land in static fields of other classes such as AutoUpgradePanel,
 * GameScreen3 and GameActionSender, where later frames pick them up.
 */
using System;

public partial class GamePacketHandler : FrameRenderer {

	/// <summary>
	/// Reads an actor id and three mode bytes, looks the actor up with kind 0 and overwrites its
	/// mode fields. If the actor is the local player, it also relabels the right option, may echo
	/// the mode back, and shows a notice. It finishes by reading the marker position.
	/// </summary>
	public void ApplyItemSlotUpdate(CipherContext context) {
		try {
			short actorId = context.GetScheduleAlt().ReadInt16BigEndian();
			sbyte mode = context.GetScheduleAlt().ReadByte();
			sbyte modeLevel = context.GetScheduleAlt().ReadByte();
			sbyte modeExtra = context.GetScheduleAlt().ReadByte();
			Actor3 actor = Actor3.Find(actorId, 0);
			// An unknown or invalid actor returns here, so neither the mode bytes nor the marker
			// fields are applied to anything.
			if (actor == null || actor.IsInvalid()) {
				return;
			}

			// The old mode is captured before being overwritten so the notice below can compare
			// old and new. For example, 0 then 3 shows the enabled notice, 3 then 0 shows the
			// disabled notice, and 2 then 3 shows nothing.
			sbyte previousMode = actor.Mode;
			actor.Mode = mode;
			actor.ModeLevel = modeLevel;
			actor.ModeExtra = modeExtra;
			if (actor == GameScreen.Player) {
				// The label defaults to the "on" text and is switched to the "off" text only when
				// the new mode is 0.
				GameClient.MainGameScreen.RightOption.Name = Strings.ModeOnLabel;
				if (mode == 0) {
					GameClient.MainGameScreen.RightOption.Name = Strings.ModeOffLabel;
				}

				// The new mode is echoed to the server only in zone type 1.
				if (TileMap.ZoneType == 1) {
					GameActionSender.GetInstance().SendTwoSbyteAlt(mode, 1);
				}

				if (previousMode == 0) {
					GameScreen3.ShowMessage(Strings.ModeEnabledNotice, TextTheme.Preset11);
				} else if (mode == 0) {
					GameScreen3.ShowMessage(Strings.ModeDisabledNotice, TextTheme.Preset11);
				}
			}

			// This 16-bit field is read and discarded so the two marker bytes that follow are read
			// from the right position.
			context.GetScheduleAlt().ReadInt16BigEndian();
			sbyte markerX = context.GetScheduleAlt().ReadByte();
			actor.MarkerX = markerX;
			sbyte markerY = context.GetScheduleAlt().ReadByte();
			actor.MarkerY = markerY;
		} catch (Exception) {
		}
	}

	/// <summary>
	/// Finds the actor by id and by a kind byte, then reads an attribute code and a 16-bit value.
	/// Code 0 is stored directly, but only for the player's own actor. Code 7 goes through
	/// ApplyAttributeValue. Any other code is read and ignored.
	/// </summary>
	public void ApplyItemAttribute(CipherContext context) {
		try {
			short actorId = context.GetScheduleHandle().ReadInt16BigEndian();
			sbyte kind = context.GetScheduleMirror().ReadSByte();
			Actor3 actor = Actor3.Find(actorId, kind);
			if (actor != null) {
				sbyte attribute = context.GetScheduleHandle().ReadSByte();
				short value = context.GetScheduleBase().ReadInt16BigEndian();
				// The match is by ActorName, not by reference, so any actor that carries the
				// player's name qualifies.
				if (actor.ActorName == GameScreen.Player.ActorName && attribute == 0) {
					actor.AttributeValue = value;
				}

				if (attribute == 7) {
					actor.ApplyAttributeValue(value);
				}
			}
		} catch (Exception) {
		}
	}

	/// <summary>
	/// Reads a request type and a text, then opens one of three UIs. Type 0 opens a dialog with
	/// cancel and close options, type 1 opens an item grid, and type 2 shows a plain message. Other
	/// types read the text and do nothing.
	/// </summary>
	public void HandleWindowRequest(CipherContext context) {
		try {
			sbyte requestType = context.GetSchedulePrimary().ReadSByte();
			string text = context.GetSchedulePrimary().ReadString();
			switch (requestType) {
				case 0:
					ObjectList options = new ObjectList();
					options.AppendItem(CombatScreen.CancelOption);
					options.AppendItem(CombatScreen.CloseButton);
					GameClient.ShowDialog(text, options, false);
					break;
				case 1:
					ObjectList items = new ObjectList();
					// The count is a signed byte. A negative value skips the loop and opens an
					// empty grid.
					sbyte count = context.GetSchedulePrimary().ReadSByte();
					for (int i = 0; i < count; i++) {
						sbyte itemType = context.GetScheduleAux().ReadByte();
						string itemName = context.GetActiveSchedule().ReadString();
						short imageId = context.GetScheduleReserve().ReadInt16BigEndian();
						// The loop index becomes the item's id, so the grid entries are numbered 0
						// to count-1 in the order they arrive.
						GameItem item = new GameItem(itemType, (short)i, imageId, 0, 1, 0);
						item.ItemName = itemName;
						items.AppendValue(item);
					}

					MessageWindow window = new MessageWindow();
					window.OpenItemGrid(text, items, null, false);
					GameClient.SetOverlayDialog(window);
					break;
				case 2:
					// StartGuarding runs only when another screen is current. The message is shown
					// either way.
					if (GameClient.CurrentScreen != GameClient.MainGameScreen) {
						GameClient.MainGameScreen.StartGuarding();
					}

					GameClient.ShowMessage(text);
					break;
			}
		} catch (Exception) {
		}
	}

	/// <summary>
	/// Builds a DamageFloater from an id, two strings, an image id and a list of 16-bit parts whose
	/// length comes from one byte. If a read fails before construction, the method returns null. If
	/// the failure comes after construction, the floater is still returned.
	/// </summary>
	public DamageFloater ReadSpawnedCharacter(CipherContext context) {
		DamageFloater floater = null;
		try {
			short id = context.GetScheduleHandle().ReadInt16BigEndian();
			string name = context.GetScheduleAux().ReadString();
			string info = context.GetScheduleReserve().ReadString();
			short imageId = context.GetSchedulePrimary().ReadInt16BigEndian();
			short[] parts = new short[context.GetScheduleMirror().ReadUnsignedByteFromSByte()];
			for (int i = 0; i < parts.Length; i++) {
				parts[i] = context.GetScheduleStaged().ReadInt16BigEndian();
			}

			floater = new DamageFloater(id, imageId, name, info, parts);
			floater.Wrapped = false;
			floater.AddLines(floater.Text);
		} catch (Exception) {
		}

		return floater;
	}

	/// <summary>
	/// Shows the received string as a TimedEffect placed at the message window's anchor.
	/// </summary>
	public void ShowNoticeMessage(CipherContext context) {
		try {
			MessageWindow.PlaceAtAnchor(new TimedEffect(context.GetScheduleAlt().ReadString(), 0, 0, 7));
		} catch (Exception) {
		}
	}

	/// <summary>
	/// Switches on a state byte, and each state has its own field layout. States 0 and 2 share a
	/// layout and set the bottom bar's mode to the state itself. State 1 only sets the badge
	/// coordinates. State 3 targets ProcessedEvents instead of the bottom bar.
	/// </summary>
	public void UpdatePlayerState(CipherContext context) {
		try {
			sbyte state = context.GetScheduleAlt().ReadByte();
			switch (state) {
				case 0:
				case 2:
					short barValue = context.GetScheduleAlt().ReadInt16BigEndian();
					string barText = context.GetScheduleAlt().ReadString();
					GameScreen3.BottomBar.ResetTimerA(barValue);
					GameScreen3.BottomBar.StatusText = barText;
					GameScreen3.BottomBar.DisplayMode = state;
					break;
				case 1:
					GameScreen3.BadgeX = context.GetScheduleAlt().ReadInt32BigEndian();
					GameScreen3.BadgeY2 = context.GetScheduleAlt().ReadInt32BigEndian();
					break;
				case 3:
					short eventValue = context.GetScheduleAlt().ReadInt16BigEndian();
					string eventText = context.GetScheduleAlt().ReadString();
					GameScreen3.ProcessedEvents.ResetTimerA(eventValue);
					GameScreen3.ProcessedEvents.StatusText = eventText;
					GameScreen3.ProcessedEvents.DisplayMode = state;
					break;
				// The display mode is set before the fields are read, so a truncated message still
				// leaves the bar in mode 4.
				case 4:
					GameScreen3.BottomBar.DisplayMode = state;
					short timerValue = context.GetScheduleAlt().ReadInt16BigEndian();
					sbyte timerFirstExtra = context.GetScheduleAlt().ReadByte();
					sbyte timerSecondExtra = context.GetScheduleAlt().ReadByte();
					GameScreen3.BottomBar.ResetTimerA(timerValue);
					GameScreen3.BottomBar.FirstExtra = timerFirstExtra;
					GameScreen3.BottomBar.SecondExtra = timerSecondExtra;
					break;
				case 5:
					// Narrow screens fall back to mode 4 and leave IsCompanionMode untouched. For
					// example, a ScaledWidth of 280 gives DisplayMode 4. All the fields, including
					// the combo count, are still consumed, so the read layout is the same for both
					// widths.
					if (InputRouter.ScaledWidth >= 300) {
						GameScreen.IsCompanionMode = true;
						GameScreen3.BottomBar.DisplayMode = state;
					} else {
						GameScreen3.BottomBar.DisplayMode = 4;
					}

					short comboValue = context.GetScheduleAlt().ReadInt16BigEndian();
					sbyte comboFirstExtra = context.GetScheduleAlt().ReadByte();
					sbyte comboSecondExtra = context.GetScheduleAlt().ReadByte();
					GameScreen3.BottomBar.ResetTimerA(comboValue);
					GameScreen3.BottomBar.FirstExtra = comboFirstExtra;
					GameScreen3.BottomBar.SecondExtra = comboSecondExtra;
					GameScreen3.ComboCount = context.GetScheduleAlt().ReadByte();
					break;
			}
		} catch (Exception) {
		}
	}

	/// <summary>
	/// Compares a run of server data-table versions against the versions held in GameActionSender.
	/// A mismatch sends a request carrying a code, and a match loads the cached record through
	/// ClientSession. After all tables are handled, it clears the connection flag and overlays,
	/// then advances the login or start screen.
	/// </summary>
	public void RefreshHudState(CipherContext context) {
		try {
			short chestAdminVersion = context.GetScheduleHandle().ReadInt16BigEndian();
			short splitItemVersion = context.GetScheduleAux().ReadInt16BigEndian();
			// On low graphics, the first two versions are read but never compared, and the bot
			// flag is set instead.
			if (!GameClient.IsLowGraphics) {
				if (chestAdminVersion != GameActionSender.MonDataVersion) {
					GameActionSender.GetInstance().SendPngLog(91);
				} else {
					MenuEntry.ReadMonEntries(ClientSession.OpenTouchModeRecord("Tách đá"), false);
				}

				if (splitItemVersion != GameActionSender.PotionDataVersion) {
					GameActionSender.GetInstance().SendNameError(81);
				} else {
					PotionItem.ReadSplitItems(ClientSession.OpenMainRecord("Upgrade fashion"), true, 6);
				}
			} else {
				AutoPlayBot.IsBotEnabled = true;
			}

			// The version is read inside the condition, so the field is consumed whichever branch
			// runs.
			if (context.GetScheduleMirror().ReadInt16BigEndian() != GameActionSender.AttributeDataVersion) {
				GameActionSender.GetInstance().GetData(4);
			} else {
				GameItem.LoadItemTable(ClientSession.OpenMainRecord("Trang "), true);
			}

			// This field is read and discarded only to keep the following fields aligned.
			context.GetKeySchedule().ReadInt16BigEndian();
			if (context.GetScheduleSpare().ReadInt16BigEndian() != GameActionSender.MapNameDataVersion) {
				GameActionSender.GetInstance().SendPngLog(1);
			} else {
				TileMap.ReadMapNamesV2(ClientSession.OpenTouchModeRecord("/bg/b10.png"), true);
			}

			if (context.GetScheduleMirror().ReadInt16BigEndian() != GameActionSender.PotionQuestDataVersion) {
				GameActionSender.GetInstance().GetData(5);
			} else {
				QuestNode.ReadPotionEntries(ClientSession.OpenTouchModeRecord("*"), true);
			}

			context.GetScheduleTail().ReadInt16BigEndian();
			short imageVersion = context.GetScheduleSpare().ReadInt16BigEndian();
			// The image version is adopted rather than requested. A previous value of -1 skips the
			// bridge reset. For example, a local -1 and a server 5 stores 5 without a reset, and a
			// later 6 resets the bridge and then stores 6.
			if (imageVersion != GameActionSender.ImageDataVersion) {
				if (GameActionSender.ImageDataVersion != -1) {
					GameLauncher.ResetBridge();
				}

				GameActionSender.ImageDataVersion = imageVersion;
				ClientSession.SaveBlackPirateImage(GameActionSender.ImageDataVersion, " ");
			}

			if (context.GetScheduleTail().ReadInt16BigEndian() != GameActionSender.UpgradeDataVersion) {
				GameActionSender.GetInstance().SendPngLog(-121);
			} else {
				TaskEntry.LoadTaskTable01(ClientSession.OpenTouchModeRecord("FPS: 120"), true);
			}

			if (context.GetScheduleHandle().ReadInt16BigEndian() != GameActionSender.ClanPotionDataVersion) {
				GameActionSender.GetInstance().SendPngLog(86);
			} else {
				PotionItem.ReadClanEntries(ClientSession.OpenTouchModeRecord(""), true, 8);
			}

			// This runs only after every version field has been consumed. If a read fails earlier,
			// the catch skips it and the screen is not advanced.
			MainMenuScreen.IsConnected = false;
			GameClient.ClearOverlayState();
			// Only the login and start screens are advanced. On any other screen, the state is
			// cleared and nothing else happens.
			if (GameClient.CurrentScreen == GameClient.LoginScreen) {
				GameClient.LoginScreen.OnRegisterResponse(true, 0, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
			} else if (GameClient.CurrentScreen == GameClient.StartScreen) {
				GameClient.StartScreen.ShowFirstLoginDialog(true);
			}
		} catch (Exception) {
		}
	}

	/// <summary>
	/// Drives the upgrade panel from an action byte. Most actions fill slots in the static
	/// ItemSlots and ActiveTiles arrays or set the panel's phase. Action 7 replaces the panel
	/// entirely.
	/// </summary>
	public void HandleDialogAction(CipherContext context) {
		try {
			sbyte action = context.GetScheduleAlt().ReadByte();
			// Every action except 7 needs a panel to exist, because cases 2 to 6 and 14
			// dereference Instance. Action 7 builds its own panel.
			if (action != 7 && AutoUpgradePanel.Instance == null) {
				AutoUpgradePanel.Instance = new AutoUpgradePanel(15, -1);
			}

			switch (action) {
				case 0:
					GameClient.ShowMessage(context.GetScheduleAlt().ReadString());
					if (AutoUpgradePanel.IsAutoMode) {
						AutoUpgradePanel.ResetStatics2();
					}
					break;
				case 1:
					string title = context.GetScheduleAlt().ReadString();
					int firstPrice = context.GetScheduleAlt().ReadInt32BigEndian();
					short secondPrice = context.GetScheduleAlt().ReadInt16BigEndian();
					// The event id is stored on this handler, and the handler is passed as `this`
					// to each option below.
					ActiveEventId = context.GetScheduleAlt().ReadInt16BigEndian();
					ObjectList options = new ObjectList();
					Unit closeOption;
					// An option is added for each price only when that price is positive, and the
					// two price options differ by their third argument (1 or 2) and their sprite
					// column. For example, prices 500 and 0 give a "500" option plus Close.
					if (firstPrice > 0) {
						Unit firstPriceOption = new Unit(firstPrice.ToString() ?? "", 12, 1, this);
						firstPriceOption.SetSprite(FrameRenderer.TextureFrame16, 1, 0, 0);
						options.PushBack(firstPriceOption);
					}

					if (secondPrice > 0) {
						Unit secondPriceOption = new Unit(secondPrice.ToString() ?? "", 12, 2, this);
						secondPriceOption.SetSprite(FrameRenderer.TextureFrame16, 1, 1, 0);
						options.PushBack(secondPriceOption);
					}

					closeOption = new Unit(Strings.CloseLabel, 1, 0, this);
					options.PushBack(closeOption);
					GameClient.ShowDialog(title, options, false);
					break;
				case 2: {
					string message = context.GetScheduleAlt().ReadString();
					AutoUpgradePanel.Instance.MessageText = message;
					// Phase 1 turns dialogue skipping on in auto mode, while case 3 sets phase 2
					// and turns it off.
					AutoUpgradePanel.Instance.Phase = 1;
					if (AutoUpgradePanel.IsAutoMode) {
						AutoUpgradePanel.SkipDialogue = true;
					}
					break;
				}
				case 3: {
					string message = context.GetScheduleAlt().ReadString();
					AutoUpgradePanel.Instance.MessageText = message;
					AutoUpgradePanel.Instance.Phase = 2;
					if (AutoUpgradePanel.IsAutoMode) {
						AutoUpgradePanel.SkipDialogue = false;
					}
					break;
				}
				case 4: {
					// Fills slot 0 with a fresh copy of the kind-3 item found in Actor.EventList,
					// then fills slots 4 and 5 with skill items built from SkillCache. Both skill
					// fields are always read, even when the main item is not found.
					short mainItemId = context.GetScheduleAlt().ReadInt16BigEndian();
					GameItem mainItem = GameItem.FindItemByKindE(3, mainItemId, Actor.EventList);
					if (mainItem != null) {
						GameItem mainCopy = new GameItem(3, mainItem.ItemId2, mainItem.ImageId, 1, mainItem.Level, mainItem.Enhancement);
						AutoUpgradePanel.ItemSlots[0] = mainCopy;
						AutoUpgradePanel.ActiveTiles[0] = mainCopy;
					}

					short firstSkillId = context.GetScheduleAlt().ReadInt16BigEndian();
					short firstStars = context.GetScheduleAlt().ReadInt16BigEndian();
					SkillEntry firstSkill = (SkillEntry)GameItem.SkillCache.GetValue(firstSkillId.ToString() ?? "");
					GameItem firstSkillItem = new GameItem(7, firstSkill.ImageId, firstSkillId);
					firstSkillItem.Stars = firstStars;
					AutoUpgradePanel.ItemSlots[4] = firstSkillItem;
					short secondSkillId = context.GetScheduleAlt().ReadInt16BigEndian();
					short secondStars = context.GetScheduleAlt().ReadInt16BigEndian();
					SkillEntry secondSkill = (SkillEntry)GameItem.SkillCache.GetValue(secondSkillId.ToString() ?? "");
					GameItem secondSkillItem = new GameItem(7, secondSkill.ImageId, secondSkillId);
					secondSkillItem.Stars = secondStars;
					AutoUpgradePanel.ItemSlots[5] = secondSkillItem;
					break;
				}
				case 5: {
					sbyte hasItem = context.GetScheduleAlt().ReadByte();
					short itemId = context.GetScheduleAlt().ReadInt16BigEndian();
					// The item id is read even when there is no item. Clearing slot 1 resets
					// PercentDivisor to 1. For a found item, grade 4 sets 10, grade 2 sets 20, and
					// any other grade keeps the previous divisor.
					if (hasItem == 0) {
						AutoUpgradePanel.ActiveTiles[1] = null;
						AutoUpgradePanel.ItemSlots[1] = null;
						AutoUpgradePanel.PercentDivisor = 1;
					} else {
						GameItem found = GameItem.FindItemByKindE(7, itemId, Actor.EventList);
						if (found != null) {
							if (found.Grade == 4) {
								AutoUpgradePanel.PercentDivisor = 10;
							} else if (found.Grade == 2) {
								AutoUpgradePanel.PercentDivisor = 20;
							}

							GameItem copy = new GameItem(7, found.ItemId2, found.ImageId, 1, found.Level, found.Enhancement);
							AutoUpgradePanel.ItemSlots[1] = copy;
							AutoUpgradePanel.ActiveTiles[1] = copy;
						}
					}

					// SelectPiece runs after every case-5 message, whether the slot was cleared,
					// filled or left unchanged because the item was not found.
					AutoUpgradePanel.Instance.SelectPiece();
					break;
				}
				case 6: {
					sbyte hasItem = context.GetScheduleAlt().ReadByte();
					short itemId = context.GetScheduleAlt().ReadInt16BigEndian();
					// Same pattern as case 5, but for slot 2. The received star count overrides
					// the copy's stars, and PercentDivisor is not touched.
					sbyte stars = context.GetScheduleAlt().ReadByte();
					if (hasItem == 0) {
						AutoUpgradePanel.ActiveTiles[2] = null;
						AutoUpgradePanel.ItemSlots[2] = null;
					} else {
						GameItem found = GameItem.FindItemByKindE(7, itemId, Actor.EventList);
						if (found != null) {
							GameItem copy = new GameItem(7, found.ItemId2, found.ImageId, 1, found.Level, found.Enhancement);
							copy.Stars = stars;
							AutoUpgradePanel.ItemSlots[2] = copy;
							AutoUpgradePanel.ActiveTiles[2] = copy;
						}
					}

					AutoUpgradePanel.Instance.SelectPiece();
					break;
				}
				// Same pattern again, but for slot 3, with no stars and no divisor.
				case 14: {
					sbyte hasItem = context.GetScheduleAlt().ReadByte();
					short itemId = context.GetScheduleAlt().ReadInt16BigEndian();
					if (hasItem == 0) {
						AutoUpgradePanel.ItemSlots[3] = null;
						AutoUpgradePanel.ActiveTiles[3] = null;
					} else {
						GameItem found = GameItem.FindItemByKindE(7, itemId, Actor.EventList);
						if (found != null) {
							GameItem copy = new GameItem(7, found.ItemId2, found.ImageId, 1, found.Level, found.Enhancement);
							AutoUpgradePanel.ItemSlots[3] = copy;
							AutoUpgradePanel.ActiveTiles[3] = copy;
						}
					}

					AutoUpgradePanel.Instance.SelectPiece();
					break;
				}
				// Discards any existing panel and opens a fresh one from the main game screen.
				case 7:
					AutoUpgradePanel.Instance = new AutoUpgradePanel(15, -1);
					AutoUpgradePanel.Instance.EnterIdleFromState(GameClient.MainGameScreen);
					break;
			}
		} catch (Exception) {
		}
	}

	/// <summary>
	/// Counter types 0 to 3 reset timers A to D with the 32-bit value. Any other type reads the
	/// value and changes nothing.
	/// </summary>
	public void SetResourceCounter(CipherContext context) {
		try {
			sbyte counterType = context.GetScheduleAlt().ReadByte();
			int value = context.GetScheduleAlt().ReadInt32BigEndian();
			if (counterType == 0) {
				TextStyle.TimerA.ResetTimerA(value);
			}

			if (counterType == 1) {
				TextStyle.TimerB.ResetTimerA(value);
			}

			if (counterType == 2) {
				TextStyle.TimerC.ResetTimerA(value);
			}

			if (counterType == 3) {
				TextStyle.TimerD.ResetTimerA(value);
			}
		} catch (Exception) {
		}
	}

	/// <summary>
	/// Builds a kind-2 QuestNode from a fixed sequence of fields. The node exists before most
	/// reads, so a later failure returns it partly filled. A failure on the id read returns null.
	/// Exactly one condition is appended, built from a single byte.
	/// </summary>
	private QuestNode ReadAvatarProfile(CipherContext context) {
		QuestNode node = null;
		try {
			node = new QuestNode(context.GetScheduleAlt().ReadInt16BigEndian());
			node.Kind = 2;
			node.Rank = context.GetScheduleAlt().ReadByte();
			node.Tier = context.GetScheduleAlt().ReadByte();
			node.Title = context.GetScheduleAlt().ReadString();
			node.TargetId = context.GetScheduleAlt().ReadInt16BigEndian();
			node.ParentId = context.GetScheduleAlt().ReadInt16BigEndian();
			node.Description = context.GetScheduleAlt().ReadString();
			ValueDisplay condition = new ValueDisplay(context.GetScheduleAlt().ReadByte());
			node.Conditions.PushBack(condition);
			node.Label = context.GetScheduleAlt().ReadString();
			node.Note = context.GetScheduleAlt().ReadString();
			node.ValueText = context.GetScheduleAlt().ReadString();
		} catch (Exception) {
		}

		return node;
	}

	/// <summary>
	/// Only action 0 is handled. It reads a member count and, for each member, a chain id, a spare
	/// index and a segment count, followed by that many segments. The result is shown in a new
	/// ItemListPanel2 that replaces any previous instance.
	/// </summary>
	public void ReadFormationMembers(CipherContext context) {
		try {
			sbyte action = context.GetScheduleStaged().ReadSByte();
			switch (action) {
				case 0: {
					sbyte memberCount = context.GetActiveSchedule().ReadByte();
					ObjectList members = new ObjectList();

					int index;
					for (index = 0; index < memberCount; index++) {
						ItemSlot slot = null;
						short chainId = context.GetScheduleTail().ReadInt16BigEndian();
						int spareIndex = context.GetScheduleBase().ReadInt32BigEndian();
						// The slot's index is its position in the message, and the chain step is
						// fixed at 1.
						slot = new ItemSlot(index);
						sbyte chainStep = 1;
						sbyte segmentCount = context.GetScheduleBase().ReadByte();
						slot.Payload = new SegmentChain(chainId, chainStep, segmentCount);
						slot.Payload.SpareIndex = spareIndex;
						ObjectList segments = new ObjectList();

						for (int segment = 0; segment < segmentCount; segment++) {
							// C# evaluates arguments left to right, so these five reads happen in
							// the order written. Splitting the call into separate statements must
							// keep that order.
							LinePanel line = new LinePanel(context.GetKeySchedule().ReadString(), context.GetScheduleStaged().ReadSByte(), context.GetActiveSchedule().ReadInt16BigEndian(), context.GetKeySchedule().ReadInt16BigEndian(), context.GetScheduleView().ReadSByte());
							if (line != null) {
								segments.EnlistItem(line);
							}
						}

						slot.Payload.Segments = segments;
						if (slot != null) {
							members.AppendItem(slot);
						}
					}

					ItemListPanel2.Instance = new ItemListPanel2(members);
					ItemListPanel2.Instance.EnterFromState(GameClient.MainGameScreen);
					break;
				}
			}
		} catch (Exception) {
		}
	}
}
