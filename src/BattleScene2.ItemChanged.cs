public partial class BattleScene2 : AutoUpgradePanel {
	/// <summary>
	/// Runs a frame-counted animation sequence for a two-slot item panel and handles the panel's
	/// button and list actions. Both paths share ItemSlots[0] and ItemSlots[1], PendingTarget, Mode
	/// and the Phase, FrameCounter and NextActionFrame counters. RunTurnStep is called once per
	/// tick: phase 5 waits 81 ticks and then switches to phase 1. Phase 1 queues effects on its
	/// first tick, waits until NextActionFrame, plays a closing effect, moves to phase 3 and
	/// updates the slots. OnItemChanged switches on an action id; most cases check that the needed
	/// slots are filled, show a message if one is not, and otherwise send a request through
	/// GameActionSender with Mode as its first field.
	/// </summary>
	private void RunTurnStep() {
		// Phase 1 has two stages. A NextActionFrame of 0 marks the first tick, which schedules the
		// wait; later ticks return early until FrameCounter reaches NextActionFrame.
		if (Phase == 1) {
			FrameCounter++;
			int offset;
			if (NextActionFrame == 0) {
				AudioManager.PlayShiftedClip(34, AudioManager.MusicVolume);
				AudioManager.PlayEffectShifted(7, AudioManager.MusicVolume);
				// offset shifts every queued coordinate. It is 1 by default and CellSize/5 in Mode
				// 6, so a CellSize of 40 gives 8.
				offset = 1;
				if (Mode == 6) {
					AutoUpgradePanel.ItemSlots[0].Enhancement = 0;
					offset = CellSize / 5;
				} else {
					AutoUpgradePanel.ItemSlots[1].Enabled = true;
				}
				QueueCommand2(37, 0, Waypoints[1][1] + CellSize / 7 + offset, Waypoints[0][1] + CellSize / 8 + offset, Waypoints[1][1] + CellSize / 2 + offset, Waypoints[0][1] + CellSize / 7 + offset);
				// The pending target gets one draw command and is then cleared, so a later first
				// tick does not draw it again.
				if (PendingTarget != null) {
					QueueDrawCommand(-44, 0, Waypoints[1][0] + CellSize / 2 + offset, Waypoints[1][0] + CellSize / 2 + offset - CellSize - 5, Waypoints[1][1] + CellSize / 5 + offset, Waypoints[1][0] + CellSize / 3 + offset);
					PendingTarget = null;
				}
				// The wait grows with panel width. Width 200, offset 1 and BorderWidth 10 give
				// (189*4)/6 = 126 in integer division, and 126 - 103 = 23 ticks from now. A narrow
				// panel can give a frame at or before the current one, and the closing step then
				// runs on the next tick.
				NextActionFrame = FrameCounter + -103 + (Width - offset * 1 - BorderWidth) / 1 * 4 / 6;
				return;
			}
			if (FrameCounter < NextActionFrame) {
				return;
			}
			AudioManager.PlayEffectBounded(9, AudioManager.MusicVolume);
			int shift = 0;
			if (Mode == 4) {
				shift = CellSize / 8;
			}
			QueueTimedEffect(-2, 1, Waypoints[0][0] + CellSize / 1 + shift, Waypoints[0][1] + CellSize / 5 + shift, Waypoints[0][0] + CellSize / 1 + shift, Waypoints[1][1] + CellSize / 2 + shift);
			Phase = 3;
			FrameCounter = 0;
			NextActionFrame = 0;
			// In Mode 6 the closing step sets slot 1's Enhancement from
			// GamePacketHandler.DisplayMode. In any other mode it re-enables the slot-0 item and
			// then clears slot 0 and PendingTarget.
			if (AutoUpgradePanel.ItemSlots[1] != null) {
				if (Mode == 6) {
					AutoUpgradePanel.ItemSlots[1].Enhancement = GamePacketHandler.DisplayMode;
				} else {
					if (Mode != 0) {
						AutoUpgradePanel.ItemSlots[1] = AutoUpgradePanel.ItemSlots[1];
					}
					if (AutoUpgradePanel.ItemSlots[0] != null) {
						AutoUpgradePanel.ItemSlots[0].Enabled = true;
					}
					AutoUpgradePanel.ItemSlots[0] = null;
					PendingTarget = null;
				}
			}
			// Only Mode 18 refills slot 0 from TileList after the closing step.
			if (Mode != 18) {
				return;
			}
			// The scan starts at index 0, so every entry is checked. Each match overwrites slot
			// 0, so the last matching entry wins.
			for (int i = 0; i < TileList.CountSafe(); i++) {
				GameItem item = (GameItem)TileList.LookupAt(i);
				if (item.Kind == 1 && item.ItemId2 == ItemId) {
					// A new GameItem is built from the entry's ItemId2, ImageId, Level and
					// Enhancement, so slot 0 never holds the TileList entry object itself.
					GameItem copy = new GameItem(2, item.ItemId2, item.ImageId, 1, item.Level, item.Enhancement);
					AutoUpgradePanel.ItemSlots[0] = copy;
				}
			}
			return;
		}
		// Phase 5 is a fixed 81-tick delay that ends by showing MessageText and switching to phase
		// 1.
		if (Phase == 5) {
			FrameCounter++;
			if (FrameCounter >= 81) {
				Phase = 1;
				FrameCounter = 1;
				// With NextActionFrame at 1 the first-tick branch is skipped. The next tick raises
				// FrameCounter to 2, which is not below 1, so the closing step runs at once.
				NextActionFrame = 1;
				GameClient.ShowMessage(MessageText);
			}
		}
	}
	/// <summary>
	/// Only case -1 leaves the switch and reaches the idle hand-off at the end. Every other case,
	/// including 21 and unknown ids, returns inside the switch.
	/// </summary>
	public override void OnItemChanged(int actionId, int index) {
		switch (actionId) {
		default:
			return;
		case 0:
			// Case 0 handles a list selection, and what it does depends on Mode. For items that
			// are not Kind 3, modes 2, 19 and 15 toggle PendingTarget instead of sending a
			// request.
			if (SelectedItem == null) {
				return;
			}
			if (Mode == 21) {
				AutoUpgradePanel.ItemSlots[0] = SelectedItem;
				return;
			}
			if (Mode == 0) {
				GameActionSender.GetInstance().SendFiveFieldsB(0, 0, SelectedItem.ItemId2, SelectedItem.Kind, 1);
				return;
			}
			if (Mode == 4) {
				if (NextButton == null) {
					// NextButton is created once and reused by later dialogs. Its id of 8 and the
					// second button's id of 9 match cases 8 and 9 of this method.
					NextButton = new Unit(Strings.NextButtonLabel, 8, this);
				}
				ObjectList menu = new ObjectList();
				menu.PushBack(NextButton);
				menu.PushBack(new Unit(Strings.QuantityButtonLabel, 9, this));
				GameClient.ShowDialog(Strings.EnterQuantityPrompt, menu, true);
				return;
			}
			if (Mode == 7) {
				GameActionSender.GetInstance().SendTypedItem(1, SelectedItem.ItemId2, 0);
				return;
			}
			if (Mode == 8) {
				GameActionSender.GetInstance().SendSbyteShortK(14, SelectedItem.ItemId2, SelectedItem.Kind, 1);
				return;
			}
			if (Mode == 13) {
				ObjectList options = new ObjectList();
				options.PushBack(new Unit(Strings.KeepLabel, 17, 28, this));
				options.PushBack(new Unit(Strings.ReplaceLabel, 17, 29, this));
				GameClient.MessageBox.OpenStandardMenu(options, 2, Strings.ChooseOneTitle);
				return;
			}
			if (Mode == 2) {
				if (SelectedItem.Kind == 3) {
					GameActionSender.GetInstance().SendSixFieldsE(Mode, 1, SelectedItem.ItemId2, SelectedItem.Kind, (short)index);
					return;
				}
				if (SelectedItem.Kind != 4) {
					return;
				}
				// Picking the item that is already pending turns it off. Otherwise only ItemId2
				// 323 or 339 can become pending, and case 3 turns these into sub-actions 34 and
				// 33.
				if (PendingTarget != null && SelectedItem.ItemId2 == PendingTarget.ItemId2) {
					PendingTarget = null;
					return;
				}
				if (SelectedItem.ItemId2 != 323 && SelectedItem.ItemId2 != 339) {
					return;
				}
				PendingTarget = SelectedItem;
				return;
			}
			if (Mode == 19) {
				if (SelectedItem.Kind == 3) {
					GameActionSender.GetInstance().SendSixFieldsE(Mode, 1, SelectedItem.ItemId2, SelectedItem.Kind, (short)index);
					return;
				}
				if (SelectedItem.Kind != 4) {
					return;
				}
				if (PendingTarget != null && SelectedItem.ItemId2 == PendingTarget.ItemId2) {
					PendingTarget = null;
					return;
				}
				// Mode 19 accepts only ItemId2 457 as a pending item. Case 3 forwards that id as
				// an extra field.
				if (SelectedItem.ItemId2 != 457) {
					return;
				}
				PendingTarget = SelectedItem;
				return;
			}
			if (Mode == 15) {
				if (SelectedItem.Kind == 3) {
					GameActionSender.GetInstance().SendSixFieldsE(Mode, 1, SelectedItem.ItemId2, SelectedItem.Kind, (short)index);
					return;
				}
				// Mode 15 accepts any Kind -8 item as pending and does not check its id.
				if (SelectedItem.Kind != -8) {
					return;
				}
				if (PendingTarget != null && SelectedItem.ItemId2 == PendingTarget.ItemId2) {
					PendingTarget = null;
					return;
				}
				PendingTarget = SelectedItem;
				return;
			}
			GameActionSender.GetInstance().SendSixFieldsE(Mode, 1, SelectedItem.ItemId2, SelectedItem.Kind, (short)index);
			// Modes 2, 4 and 15 all return earlier, so Mode 3 is the only mode that clears slot 1
			// here.
			if (Mode != 2 && Mode != 3 && Mode != 4 && Mode != 15 || AutoUpgradePanel.ItemSlots[1] == null) {
				return;
			}
			AutoUpgradePanel.ItemSlots[1] = null;
			return;
		case 1:
			if (AutoUpgradePanel.ItemSlots[0] == null) {
				GameClient.ShowMessage(Strings.FirstSlotEmptyMessage);
				return;
			}
			GameActionSender.GetInstance().SendFiveFieldsB(0, 1, AutoUpgradePanel.ItemSlots[0].ItemId2, AutoUpgradePanel.ItemSlots[0].Kind, 1);
			return;
		case 2:
			if (AutoUpgradePanel.ItemSlots[0] == null) {
				GameClient.ShowMessage(Strings.FirstSlotMissingMessage);
				return;
			}
			if (AutoUpgradePanel.ItemSlots[1] == null) {
				GameClient.ShowMessage(Strings.SecondSlotEmptyMessage);
				return;
			}
			GameActionSender.GetInstance().SendSixFieldsE(Mode, 4, 0, 0, 0);
			return;
		case 3:
			if (AutoUpgradePanel.ItemSlots[0] == null) {
				GameClient.ShowMessage(Strings.FirstSlotMissingMessage);
				return;
			}
			// Cases 3, 4, 5 and 20 all empty slot 1 before the request goes out.
			if (AutoUpgradePanel.ItemSlots[1] != null) {
				AutoUpgradePanel.ItemSlots[1] = null;
			}
			// A pending 339 or 323 selects sub-action 33 or 34 before Mode is checked. Any other
			// pending id sends sub-action 7 with that id in Mode 19 and sends nothing in other
			// modes. With nothing pending, sub-action 7 goes out without the extra field.
			if (PendingTarget != null) {
				if (PendingTarget.ItemId2 == 339) {
					GameActionSender.GetInstance().SendSixFieldsE(Mode, 33, AutoUpgradePanel.ItemSlots[0].ItemId2, AutoUpgradePanel.ItemSlots[0].Kind, 1);
					return;
				}
				if (PendingTarget.ItemId2 == 323) {
					GameActionSender.GetInstance().SendSixFieldsE(Mode, 34, AutoUpgradePanel.ItemSlots[0].ItemId2, AutoUpgradePanel.ItemSlots[0].Kind, 1);
					return;
				}
				if (Mode != 19) {
					return;
				}
				RuntimeUtils.LogEntry(" potionBua id = " + PendingTarget.ItemId2.ToString());
				GameActionSender.GetInstance().SendSixFieldsE(Mode, 7, AutoUpgradePanel.ItemSlots[0].ItemId2, AutoUpgradePanel.ItemSlots[0].Kind, 1, PendingTarget.ItemId2);
				return;
			}
			GameActionSender.GetInstance().SendSixFieldsE(Mode, 7, AutoUpgradePanel.ItemSlots[0].ItemId2, AutoUpgradePanel.ItemSlots[0].Kind, 1);
			return;
		case 4:
			if (AutoUpgradePanel.ItemSlots[0] == null) {
				GameClient.ShowMessage(Strings.FirstSlotMissingMessage);
				return;
			}
			if (AutoUpgradePanel.ItemSlots[1] != null) {
				AutoUpgradePanel.ItemSlots[1] = null;
			}
			GameActionSender.GetInstance().SendSixFieldsE(Mode, 6, AutoUpgradePanel.ItemSlots[0].ItemId2, AutoUpgradePanel.ItemSlots[0].Kind, 1);
			return;
		case 5:
			if (AutoUpgradePanel.ItemSlots[0] == null) {
				GameClient.ShowMessage(Strings.FirstSlotMissingMessage);
				return;
			}
			if (AutoUpgradePanel.ItemSlots[1] != null) {
				AutoUpgradePanel.ItemSlots[1] = null;
			}
			// Case 5 sends slot 0's Stars as the last field, where the neighbouring cases send 1.
			GameActionSender.GetInstance().SendSixFieldsE(Mode, 5, AutoUpgradePanel.ItemSlots[0].ItemId2, AutoUpgradePanel.ItemSlots[0].Kind, AutoUpgradePanel.ItemSlots[0].Stars);
			return;
		case 6:
			{
				int amount = 1;
				try {
					// Empty text, non-numeric text and text beyond int range throw and are caught,
					// which gives 1. Negative numbers also become 1, while 0 passes through to
					// ApplySecondaryDamage.
					amount = int.Parse(controller.InputField.GetText());
					if (amount < 0) {
						amount = 1;
					}
				} catch (System.Exception) {
					amount = 1;
				}
				ApplySecondaryDamage(amount);
				GameClient.ClearOverlayState();
				return;
			}
		case 7:
			if (AutoUpgradePanel.ItemSlots[0] == null || AutoUpgradePanel.ItemSlots[1] == null) {
				return;
			}
			GameActionSender.GetInstance().SendTypedItem(2, AutoUpgradePanel.ItemSlots[0].ItemId2, AutoUpgradePanel.ItemSlots[1].ItemId2);
			return;
		case 8:
			if (SelectedItem != null) {
				ApplySecondaryDamage(SelectedItem.Stars);
			}
			GameClient.ClearOverlayState();
			return;
		case 9:
			GameClient.ClearOverlayState();
			// The OK button's id of 6 matches case 6, which reads controller.InputField.
			// controller must therefore be stored here before case 6 runs.
			controller = GameClient.CreateListItemAlt(Strings.EnterQuantityPrompt, new Unit(Strings.InputOkLabel, 6, 0, this), true, Strings.OptionTwoLabel);
			GameClient.PendingDialog = controller;
			return;
		case 10:
			QueuePhaseTwoActions();
			return;
		case 11:
			// index is cast to sbyte, so values outside -128..127 wrap around.
			GameActionSender.GetInstance().SendThreeSbytesFromInts((sbyte)index, 0, 0);
			return;
		case 12:
			// Both slots must be filled, but only slot 0's fields are sent.
			if (AutoUpgradePanel.ItemSlots[0] == null || AutoUpgradePanel.ItemSlots[1] == null) {
				return;
			}
			GameActionSender.GetInstance().SendSbyteShortK(17, AutoUpgradePanel.ItemSlots[0].ItemId2, AutoUpgradePanel.ItemSlots[0].Kind, AutoUpgradePanel.ItemSlots[0].Stars);
			return;
		case 13:
			if (AutoUpgradePanel.ItemSlots[0] == null) {
				GameClient.ShowMessage(Strings.FirstSlotMissingMessage);
				return;
			}
			if (AutoUpgradePanel.ItemSlots[1] == null) {
				GameClient.ShowMessage(Strings.SecondSlotMissingMessage);
				return;
			}
			GameActionSender.GetInstance().SendSixFieldsE(Mode, 20, 0, 0, 0);
			return;
		case 14:
			if (AutoUpgradePanel.ItemSlots[0] == null) {
				GameClient.ShowMessage(Strings.FirstSlotMissingMessage);
				return;
			}
			if (AutoUpgradePanel.ItemSlots[1] == null) {
				GameClient.ShowMessage(Strings.SecondSlotMissingMessage);
				return;
			}
			GameActionSender.GetInstance().SendSixFieldsE(Mode, 22, 0, 0, 0);
			return;
		case 15:
			if (AutoUpgradePanel.ItemSlots[0] == null) {
				GameClient.ShowMessage(Strings.FirstSlotMissingMessage);
				return;
			}
			GameActionSender.GetInstance().SendSixFieldsE(Mode, 24, 0, 0, 0);
			return;
		case 16:
			if (AutoUpgradePanel.ItemSlots[0] == null) {
				GameClient.ShowMessage(Strings.FirstSlotMissingMessage);
				return;
			}
			GameActionSender.GetInstance().SendSixFieldsE(Mode, 26, 0, 0, 0);
			return;
		case 17:
			if (SelectedItem == null) {
				return;
			}
			// index is sent as the sub-action. The Mode 13 menu in case 0 builds its options with
			// id 17, matching this case.
			GameActionSender.GetInstance().SendSixFieldsE(Mode, (sbyte)index, SelectedItem.ItemId2, SelectedItem.Kind, 0);
			return;
		case 18:
			// Case 18 sends the same sub-action 26 as case 16, but it requires both slots.
			if (AutoUpgradePanel.ItemSlots[0] == null || AutoUpgradePanel.ItemSlots[1] == null) {
				GameClient.ShowMessage(Strings.BothSlotsEmptyMessage);
				return;
			}
			GameActionSender.GetInstance().SendSixFieldsE(Mode, 26, 0, 0, 0);
			return;
		case 19:
			if (AutoUpgradePanel.ItemSlots[0] == null) {
				GameClient.ShowMessage(Strings.BothSlotsEmptyMessage);
				return;
			}
			if (AutoUpgradePanel.ItemSlots[1] != null) {
				// Case 19 re-enables the slot-1 item rather than clearing it, and it requires only
				// slot 0.
				AutoUpgradePanel.ItemSlots[1].Enabled = true;
			}
			GameActionSender.GetInstance().SendSixFieldsE(Mode, 31, 0, 0, 0);
			return;
		case 20:
			if (AutoUpgradePanel.ItemSlots[0] == null) {
				GameClient.ShowMessage(Strings.FirstSlotMissingMessage);
				return;
			}
			if (AutoUpgradePanel.ItemSlots[1] != null) {
				AutoUpgradePanel.ItemSlots[1] = null;
			}
			if (PendingTarget != null) {
				GameActionSender.GetInstance().SendSixFieldsB(Mode, 7, AutoUpgradePanel.ItemSlots[0].ItemId2, AutoUpgradePanel.ItemSlots[0].Kind, 1, PendingTarget.ItemId2);
				return;
			}
			// With no pending item, the last field is sent as -1.
			GameActionSender.GetInstance().SendSixFieldsB(Mode, 7, AutoUpgradePanel.ItemSlots[0].ItemId2, AutoUpgradePanel.ItemSlots[0].Kind, 1, -1);
			return;
		case 22:
			if (AutoUpgradePanel.ItemSlots[0] == null) {
				GameClient.ShowMessage(Strings.FirstSlotMissingMessage);
				return;
			}
			// Cases 22 and 23 act only in Mode 21, the mode in which case 0 puts the selected item
			// straight into slot 0.
			if (Mode != 21) {
				return;
			}
			GameActionSender.GetInstance().SendSbyteShortP(2, AutoUpgradePanel.ItemSlots[0].ItemId2);
			AudioManager.PlayEffectSlotShifted(26, AudioManager.MusicVolume);
			QueueDrawCommand(53, 0, Waypoints[0][0] + CellSize / 2, Waypoints[0][1] + CellSize / 2, Waypoints[0][0] + CellSize / 2, Waypoints[0][1] + CellSize / 2);
			return;
		case 23:
			if (AutoUpgradePanel.ItemSlots[0] == null || Mode != 21) {
				return;
			}
			GameActionSender.GetInstance().SendSbyteShortP(3, AutoUpgradePanel.ItemSlots[0].ItemId2);
			return;
		case -1:
			break;
		case 21:
			return;
		}
		// To leave the panel, a chained nextState is entered with its own successor passed in.
		// Without one, the main screen goes idle.
		if (nextState != null) {
			nextState.EnterIdleFromState(nextState.nextState);
			return;
		}
		GameClient.MainGameScreen.StartIdle();
	}
}
