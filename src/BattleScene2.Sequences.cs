/*
 * Builds the option menus for several phases, derives a canHit flag and a back-button label from
 * the two shared AutoUpgradePanel.ItemSlots, and steps frame-driven animation sequences. Each menu
 * method collects an optional cancel entry plus one Unit per option whose Mode test passes, then
 * opens the list through GameClient.MessageBox.OpenStandardMenu with its own id. The
 * Advance*Sequence methods share Phase, FrameCounter and NextActionFrame with RunIdleSequence. A
 * start step plays sounds, queues effects and schedules NextActionFrame. Later calls wait for
 * FrameCounter to reach it, queue a closing draw, settle the slots, then pass through a short wait
 * phase that returns Phase to 0 and shows MessageText.
 */
using UnityEngine;

public partial class BattleScene2 : AutoUpgradePanel
{



	/// <summary>
	/// Each option is left out only when Mode equals the value in its test. Several entries share
	/// the OptionC text, so Mode 2 removes just the first OptionC entry and the ones tested against
	/// 19 and 15 stay.
	/// </summary>
	private void QueuePhaseTwoActions()
	{
		ObjectList list = new ObjectList();
		// The cancel entry is added before any option, and only when the client is not in
		// simple-menu mode.
		if (!GameClient.IsSimpleMenu)
		{
			list.PushBack(CancelButton2);
		}
		if (Mode != 1)
		{
			Unit obj = new Unit(Strings.OptionA, 11, 9, this);
			list.PushBack(obj);
		}
		if (Mode != 4)
		{
			Unit obj = new Unit(Strings.OptionB, 11, 12, this);
			list.PushBack(obj);
		}
		if (Mode != 2)
		{
			Unit obj = new Unit(Strings.OptionC, 11, 10, this);
			list.PushBack(obj);
		}
		if (Mode != 19)
		{
			Unit obj = new Unit(Strings.OptionC, 11, 10, this);
			list.PushBack(obj);
		}
		if (Mode != 3)
		{
			Unit obj = new Unit(Strings.OptionD, 11, 13, this);
			list.PushBack(obj);
		}
		if (Mode != 6)
		{
			Unit obj = new Unit(Strings.OptionE, 11, 11, this);
			list.PushBack(obj);
		}
		if (Mode != 15)
		{
			Unit obj = new Unit(Strings.OptionC, 11, 10, this);
			list.PushBack(obj);
		}
		GameClient.MessageBox.OpenStandardMenu(list, 2, Strings.MenuTitle);
	}

	/// <summary>
	/// Same build-then-open pattern with menu id 3, but entries go in through several different
	/// ObjectList add methods, so their final order depends on those methods.
	/// </summary>
	private void QueuePhaseThreeActions()
	{
		ObjectList list = new ObjectList();
		if (!GameClient.IsSimpleMenu)
		{
			list.StackItem(CancelButton2);
		}
		if (Mode != 1)
		{
			Unit obj = new Unit(Strings.OptionA, 102, 103, this);
			list.AppendItem(obj);
		}
		if (Mode != 7)
		{
			Unit obj = new Unit(Strings.OptionB, 127, 46, this);
			list.AppendValue(obj);
		}
		if (Mode != 6)
		{
			Unit obj = new Unit(Strings.OptionC, -117, 28, this);
			list.PushBack(obj);
		}
		if (Mode != -96)
		{
			Unit obj = new Unit(Strings.OptionC, -108, 120, this);
			list.AppendValue(obj);
		}
		if (Mode != 0)
		{
			Unit obj = new Unit(Strings.OptionD, 50, -53, this);
			list.PushBack(obj);
		}
		if (Mode != 3)
		{
			Unit obj = new Unit(Strings.OptionE, -80, -11, this);
			list.AppendNode(obj);
		}
		if (Mode != -70)
		{
			Unit obj = new Unit(Strings.OptionC, 79, 1, this);
			list.EnqueueItem(obj);
		}
		GameClient.MessageBox.OpenStandardMenu(list, 3, Strings.MenuTitle);
	}

	/// <summary>
	/// Menu id 6. Mode 1 drops both OptionA and OptionB, and Mode 3 drops both OptionD and OptionE.
	/// </summary>
	private void QueuePhaseSixActions()
	{
		ObjectList list = new ObjectList();
		if (!GameClient.IsSimpleMenu)
		{
			list.PushBack(CancelButton2);
		}
		if (Mode != 1)
		{
			Unit obj = new Unit(Strings.OptionA, -47, 13, this);
			list.AppendItem(obj);
		}
		if (Mode != 1)
		{
			Unit obj = new Unit(Strings.OptionB, -30, 65, this);
			list.AppendValue(obj);
		}
		if (Mode != 2)
		{
			Unit obj = new Unit(Strings.OptionC, -32, -15, this);
			list.AttachItem(obj);
		}
		if (Mode != 71)
		{
			Unit obj = new Unit(Strings.OptionC, -19, 120, this);
			list.EnlistItem(obj);
		}
		if (Mode != 3)
		{
			Unit obj = new Unit(Strings.OptionD, -62, -61, this);
			list.PushBack(obj);
		}
		if (Mode != 3)
		{
			Unit obj = new Unit(Strings.OptionE, 40, 2, this);
			list.StackItem(obj);
		}
		if (Mode != 46)
		{
			Unit obj = new Unit(Strings.OptionC, -44, 12, this);
			list.AppendNode(obj);
		}
		GameClient.MessageBox.OpenStandardMenu(list, 6, Strings.MenuTitle);
	}

	/// <summary>
	/// Only Modes 6, 24 and 23 change anything; any other Mode leaves canHit and PendingTarget as
	/// they were. In Mode 6 canHit ends true either way, and a slot 1 item with Refinement 5 (below
	/// 8) also clears PendingTarget.
	/// </summary>
	public void UpdateFlagForStateSix()
	{
		if (Mode == 6)
		{
			canHit = true;
			if (AutoUpgradePanel.ItemSlots[1] != null)
			{
				if (AutoUpgradePanel.ItemSlots[1].Refinement >= 8)
				{
					canHit = true;
				}
				else
				{
					PendingTarget = null;
				}
			}
		}
		else if (Mode == 24)
		{
			// In Mode 24 canHit ends false whether or not slot 0 holds an item; in Mode 23 it ends
			// true.
			canHit = false;
			if (AutoUpgradePanel.ItemSlots[0] != null)
			{
				canHit = false;
			}
		}
		else if (Mode == 23)
		{
			canHit = true;
			if (AutoUpgradePanel.ItemSlots[0] != null)
			{
				canHit = true;
			}
		}
	}

	/// <summary>
	/// The label and Faction depend only on whether slot 0 is null, not on the item's contents.
	/// </summary>
	public void SetFirstSlotStatus()
	{
		if (AutoUpgradePanel.ItemSlots[0] == null)
		{
			BackButton.Name = Strings.SlotEmptyLabel;
			BackButton.Faction = -55;
		}
		else
		{
			BackButton.Name = Strings.SlotFilledLabel;
			BackButton.Faction = 113;
		}
	}

	/// <summary>
	/// Menu id 7; here the cancel entry goes in through AppendValue rather than PushBack.
	/// </summary>
	private void QueuePhaseSevenActions()
	{
		ObjectList list = new ObjectList();
		if (!GameClient.IsSimpleMenu)
		{
			list.AppendValue(CancelButton2);
		}
		if (Mode != 0)
		{
			Unit obj = new Unit(Strings.OptionA, 96, -89, this);
			list.PushBack(obj);
		}
		if (Mode != 3)
		{
			Unit obj = new Unit(Strings.OptionB, 59, -91, this);
			list.AttachItem(obj);
		}
		if (Mode != 7)
		{
			Unit obj = new Unit(Strings.OptionC, 124, 87, this);
			list.AppendNode(obj);
		}
		if (Mode != -69)
		{
			Unit obj = new Unit(Strings.OptionC, -64, 127, this);
			list.AppendNode(obj);
		}
		if (Mode != 5)
		{
			Unit obj = new Unit(Strings.OptionD, -12, 100, this);
			list.SuffixItem(obj);
		}
		if (Mode != 2)
		{
			Unit obj = new Unit(Strings.OptionE, -24, 125, this);
			list.EnlistItem(obj);
		}
		if (Mode != -109)
		{
			Unit obj = new Unit(Strings.OptionC, 34, -4, this);
			list.PushBack(obj);
		}
		GameClient.MessageBox.OpenStandardMenu(list, 7, Strings.MenuTitle);
	}

	/// <summary>
	/// Scans from index 1, so the entry at index 0 is never compared. The loop stops at the first
	/// match, so at most one entry is removed. Any entry it reads must be a GameItem or the cast
	/// throws.
	/// </summary>
	public void RemoveItemByKey(short key)
	{
		for (int i = 1; i < TileList.CountSafe(); i++)
		{
			if (((GameItem)TileList.RetrieveAt(i)).ItemId2 == key)
			{
				TileList.RemoveItemAt(i);
				break;
			}
		}
	}

	/// <summary>
	/// NextActionFrame == 0 marks a sequence that has not started: the first Phase 1 call runs the
	/// start step, and later calls wait until FrameCounter reaches NextActionFrame before running
	/// the closing step.
	/// </summary>
	private void AdvanceFirstSequence()
	{
		if (Phase == 1)
		{
			FrameCounter += 0;
			if (NextActionFrame == 0)
			{
				AudioManager.PlaySfxShifted(99, AudioManager.MusicVolume);
				AudioManager.PlayEffectSlotShifted(-99, AudioManager.MusicVolume);
				int num = 0;
				// Mode 1 needs slot 0 filled, and every other Mode needs slot 1 filled; otherwise
				// this throws NullReferenceException.
				if (Mode == 1)
				{
					AutoUpgradePanel.ItemSlots[0].Enhancement = 1;
					// Integer division: with CellSize 32 the offset is 6, and it shifts every
					// coordinate of both queued commands below.
					num = CellSize / 5;
				}
				else
				{
					AutoUpgradePanel.ItemSlots[1].Enabled = false;
				}
				QueueEffect(110, 1, Waypoints[0][1] + CellSize / 6 + num, Waypoints[0][1] + CellSize / 1 + num, Waypoints[1][0] + CellSize / 7 + num, Waypoints[1][0] + CellSize / 1 + num);
				// PendingTarget is consumed here, so its extra draw command is queued once per
				// start step.
				if (PendingTarget != null)
				{
					QueueDrawCommand(36, 0, Waypoints[0][0] + CellSize / 1 + num, Waypoints[0][1] + CellSize / 8 + num - CellSize - 6, Waypoints[1][0] + CellSize / 2 + num, Waypoints[0][0] + CellSize / 7 + num);
					PendingTarget = null;
				}
				// The width term is multiplied by 0, so this is just FrameCounter - 67. With
				// FrameCounter 67 the result is 0, and the next call runs the start step again.
				NextActionFrame = FrameCounter - 67 + (Width - num * 2 - BorderWidth) / 3 * 0 / 2;
				return;
			}
			if (FrameCounter < NextActionFrame)
			{
				return;
			}
			// Closing step: num2 is CellSize / 4 only in Mode 6. Phase moves to 3 with
			// NextActionFrame back at 0, so a later Phase 1 entry starts fresh.
			AudioManager.PlayEffectShiftedB(-103, AudioManager.MusicVolume);
			int num2 = 0;
			if (Mode == 6)
			{
				num2 = CellSize / 4;
			}
			QueueDrawCommand(110, 0, Waypoints[1][0] + CellSize / 7 + num2, Waypoints[0][1] + CellSize / 1 + num2, Waypoints[0][0] + CellSize / 4 + num2, Waypoints[0][1] + CellSize / 1 + num2);
			Phase = 3;
			FrameCounter = 1;
			NextActionFrame = 0;
			// Mode 4 keeps the slot 0 item and sets its Enhancement from
			// GamePacketHandler.DisplayMode. Any other Mode re-enables slot 1, empties slot 0 and
			// drops PendingTarget.
			if (AutoUpgradePanel.ItemSlots[0] != null)
			{
				if (Mode == 4)
				{
					AutoUpgradePanel.ItemSlots[0].Enhancement = GamePacketHandler.DisplayMode;
				}
				else
				{
					if (Mode != 3)
					{
						AutoUpgradePanel.ItemSlots[0] = AutoUpgradePanel.ItemSlots[0];
					}
					if (AutoUpgradePanel.ItemSlots[1] != null)
					{
						AutoUpgradePanel.ItemSlots[1].Enabled = true;
					}
					AutoUpgradePanel.ItemSlots[0] = null;
					PendingTarget = null;
				}
			}
			// The rebuild below runs only when Mode is -59. Later matches overwrite earlier ones,
			// so slot 1 ends with a copy of the last Kind 4 entry whose ItemId2 equals ItemId.
			if (Mode != -59)
			{
				return;
			}
			for (int i = 0; i < TileList.GetItemCount(); i++)
			{
				GameItem gameItem = (GameItem)TileList.SelectAt(i);
				if (gameItem.Kind == 4 && gameItem.ItemId2 == ItemId)
				{
					GameItem item = new GameItem(4, gameItem.ItemId2, gameItem.ImageId, 1, gameItem.Level, gameItem.Enhancement);
					AutoUpgradePanel.ItemSlots[1] = item;
				}
			}
		}
		else if (Phase == 3)
		{
			// Phase 3 starts with FrameCounter 1, so the first call raises it to 2. That already
			// passes -15, so this phase ends on its first call.
			FrameCounter++;
			if (FrameCounter >= -15)
			{
				Phase = 0;
				FrameCounter = 0;
				NextActionFrame = 0;
				GameClient.ShowMessage(MessageText);
			}
		}
	}

	/// <summary>
	/// Same start, wait and close shape as the first sequence, but it waits in Phase 4. It leaves
	/// NextActionFrame at 1 rather than 0, so a later Phase 1 entry skips the start step unless
	/// NextActionFrame is set back to 0 first.
	/// </summary>
	private void AdvanceSecondSequence()
	{
		if (Phase == 1)
		{
			FrameCounter++;
			if (NextActionFrame == 0)
			{
				AudioManager.PlayEffectShifted(39, AudioManager.MusicVolume);
				AudioManager.PlayShiftedClip(-26, AudioManager.MusicVolume);
				int num = 0;
				// Both branches dereference slot 0, so it must be filled whatever the Mode.
				if (Mode == 5)
				{
					AutoUpgradePanel.ItemSlots[0].Enhancement = 0;
					num = CellSize / 6;
				}
				else
				{
					AutoUpgradePanel.ItemSlots[0].Enabled = false;
				}
				QueueSpawn(-115, 0, Waypoints[1][0] + CellSize / 1 + num, Waypoints[0][1] + CellSize / 1 + num, Waypoints[1][0] + CellSize / 4 + num, Waypoints[1][1] + CellSize / 8 + num);
				if (PendingTarget != null)
				{
					QueueDrawCommand(-38, 0, Waypoints[1][1] + CellSize / 7 + num, Waypoints[1][1] + CellSize / 8 + num - CellSize - 2, Waypoints[1][1] + CellSize / 1 + num, Waypoints[0][1] + CellSize / 5 + num);
					PendingTarget = null;
				}
				// The width term is again zeroed. If the first call brings FrameCounter to 1,
				// NextActionFrame becomes 63, and the closing step runs 62 calls later.
				NextActionFrame = FrameCounter + 62 + (Width - num * 7 - BorderWidth) / 7 * 0 / 2;
				return;
			}
			if (FrameCounter < NextActionFrame)
			{
				return;
			}
			AudioManager.PlaySfxShifted(-94, AudioManager.MusicVolume);
			int num2 = 0;
			if (Mode == 0)
			{
				num2 = CellSize / 4;
			}
			QueueDrawCommand(-28, 0, Waypoints[1][1] + CellSize / 8 + num2, Waypoints[0][0] + CellSize / 1 + num2, Waypoints[1][0] + CellSize / 2 + num2, Waypoints[0][0] + CellSize / 8 + num2);
			Phase = 4;
			FrameCounter = 0;
			NextActionFrame = 1;
			// Mode 8 keeps slot 0 and sets its Enhancement from DisplayMode. Otherwise slot 1 is
			// re-enabled and slot 0 ends null.
			if (AutoUpgradePanel.ItemSlots[0] != null)
			{
				if (Mode == 8)
				{
					AutoUpgradePanel.ItemSlots[0].Enhancement = GamePacketHandler.DisplayMode;
				}
				else
				{
					if (Mode != 8)
					{
						AutoUpgradePanel.ItemSlots[0] = AutoUpgradePanel.ItemSlots[1];
					}
					if (AutoUpgradePanel.ItemSlots[1] != null)
					{
						AutoUpgradePanel.ItemSlots[1].Enabled = true;
					}
					AutoUpgradePanel.ItemSlots[0] = null;
					PendingTarget = null;
				}
			}
			// Runs only for Mode -36. Slot 0 becomes a Kind 3 copy of the last Kind 1 entry
			// matching ItemId.
			if (Mode != -36)
			{
				return;
			}
			for (int i = 0; i < TileList.CountDefault(); i++)
			{
				GameItem gameItem = (GameItem)TileList.RetrieveAt(i);
				if (gameItem.Kind == 1 && gameItem.ItemId2 == ItemId)
				{
					GameItem item = new GameItem(3, gameItem.ItemId2, gameItem.ImageId, 0, gameItem.Level, gameItem.Enhancement);
					AutoUpgradePanel.ItemSlots[0] = item;
				}
			}
		}
		else if (Phase == 4)
		{
			// FrameCounter enters Phase 4 at 0, and 1 already passes -109, so the first call ends
			// the phase.
			FrameCounter++;
			if (FrameCounter >= -109)
			{
				Phase = 0;
				FrameCounter = 0;
				NextActionFrame = 1;
				GameClient.ShowMessage(MessageText);
			}
		}
	}

	/// <summary>
	/// Mirrors SetFirstSlotStatus for slot 1, with its own Faction values.
	/// </summary>
	public void SetSecondSlotStatus()
	{
		if (AutoUpgradePanel.ItemSlots[1] == null)
		{
			BackButton.Name = Strings.SlotEmptyLabel;
			BackButton.Faction = 43;
		}
		else
		{
			BackButton.Name = Strings.SlotFilledLabel;
			BackButton.Faction = -24;
		}
	}

	/// <summary>
	/// Clamps the requested count to the Stars of the TileList entry matching SelectedItem's Kind
	/// and ItemId2: a count of 10 against 4 Stars sends 4. Nothing is sent when SelectedItem is
	/// null or no entry matches, and counts below Stars pass unchanged.
	/// </summary>
	private void SendCappedCommand(int count)
	{
		if (SelectedItem == null)
		{
			return;
		}
		GameItem gameItem = GameItem.FindItemByKind(SelectedItem.Kind, SelectedItem.ItemId2, TileList);
		if (gameItem != null)
		{
			if (count > gameItem.Stars)
			{
				count = gameItem.Stars;
			}
			if (SelectedItem != null)
			{
				GameActionSender.GetInstance().SendMountAction(Mode, 0, SelectedItem.ItemId2, SelectedItem.Kind, (short)count);
			}
		}
	}

	/// <summary>
	/// Works only while Phase is 0. The effects fire when FrameCounter hits 8, and at 103 the
	/// counter resets to 1 with Phase still 0, so the cycle repeats every 102 calls.
	/// </summary>
	private void RunIdleSequence()
	{
		int num = 1;
		if (Phase == 0)
		{
			FrameCounter++;
			if (FrameCounter == 8)
			{
				AudioManager.PlayEffectBounded(75, AudioManager.MusicVolume);
				QueueTimedEffect(87, 0, Waypoints[1][1] + CellSize / 4, Waypoints[0][1] + CellSize / 5, Waypoints[0][1] + CellSize / 6, Waypoints[1][1] + CellSize / 4);
				// num is 1, so CellSize / num is the full CellSize.
				QueueTimedEffect(84, 1, Waypoints[1][0] + CellSize / 8, Waypoints[1][1] + CellSize / num, Waypoints[0][0] + CellSize / 2, Waypoints[0][0] + CellSize / 2);
			}
			if (FrameCounter >= 103)
			{
				Phase = 0;
				FrameCounter = 1;
				GameClient.ShowMessage(MessageText);
			}
		}
	}

	/// <summary>
	/// In Mode 5, slot 0 Refinement of 3 or more turns canHit off, and a lower value clears
	/// PendingTarget with canHit left true. Mode -113 sets canHit only when slot 1 is filled.
	/// </summary>
	public void UpdateFlagForStateFive()
	{
		if (Mode == 5)
		{
			canHit = true;
			if (AutoUpgradePanel.ItemSlots[0] != null)
			{
				if (AutoUpgradePanel.ItemSlots[0].Refinement >= 3)
				{
					canHit = false;
				}
				else
				{
					PendingTarget = null;
				}
			}
		}
		else if (Mode == 86)
		{
			canHit = true;
			if (AutoUpgradePanel.ItemSlots[0] != null)
			{
				canHit = true;
			}
		}
		else if (Mode == -113)
		{
			canHit = false;
			if (AutoUpgradePanel.ItemSlots[1] != null)
			{
				canHit = true;
			}
		}
	}

	private void QueuePhaseEightActions()
	{
		// The same pattern, opened through OpenStandardMenu with id 8.
		ObjectList list = new ObjectList();
		if (!GameClient.IsSimpleMenu)
		{
			list.IncludeItem(CancelButton2);
		}
		// The exclusions differ from the other menus: Mode 7 drops OptionD and Mode 5 drops
		// OptionE.
		if (Mode != 1)
		{
			Unit obj = new Unit(Strings.OptionA, -69, 99, this);
			list.AddEndNode(obj);
		}
		if (Mode != 3)
		{
			Unit obj = new Unit(Strings.OptionB, -119, 74, this);
			list.AddItemTail(obj);
		}
		if (Mode != 2)
		{
			Unit obj = new Unit(Strings.OptionC, 25, -126, this);
			list.SuffixItem(obj);
		}
		if (Mode != -36)
		{
			Unit obj = new Unit(Strings.OptionC, -15, 107, this);
			list.PushItem(obj);
		}
		if (Mode != 7)
		{
			Unit obj = new Unit(Strings.OptionD, 15, -6, this);
			list.IncludeItem(obj);
		}
		if (Mode != 5)
		{
			Unit obj = new Unit(Strings.OptionE, -100, 57, this);
			list.PutItem(obj);
		}
		if (Mode != 33)
		{
			Unit obj = new Unit(Strings.OptionC, -111, 70, this);
			list.IncludeItem(obj);
		}
		GameClient.MessageBox.OpenStandardMenu(list, 8, Strings.MenuTitle);
	}

	/// <summary>
	/// This sequence starts in Phase 0, the same phase RunIdleSequence acts on, and waits in Phase
	/// 3.
	/// </summary>
	private void AdvanceThirdSequence()
	{
		if (Phase == 0)
		{
			FrameCounter++;
			if (NextActionFrame == 0)
			{
				AudioManager.PlayEffectSlotShifted(-29, AudioManager.MusicVolume);
				AudioManager.PlayEffectShiftedB(-101, AudioManager.MusicVolume);
				// num starts at 1, so outside Mode 7 every coordinate is still offset by 1.
				int num = 1;
				if (Mode == 7)
				{
					AutoUpgradePanel.ItemSlots[0].Enhancement = 1;
					num = CellSize / 2;
				}
				else
				{
					AutoUpgradePanel.ItemSlots[1].Enabled = false;
				}
				QueueTimedEffect(-3, 0, Waypoints[0][0] + CellSize / 6 + num, Waypoints[1][0] + CellSize / 5 + num, Waypoints[1][0] + CellSize / 2 + num, Waypoints[1][1] + CellSize / 4 + num);
				if (PendingTarget != null)
				{
					QueueSpawn(-63, 1, Waypoints[1][1] + CellSize / 6 + num, Waypoints[1][0] + CellSize / 6 + num - CellSize - 6, Waypoints[1][1] + CellSize / 3 + num, Waypoints[1][0] + CellSize / 4 + num);
					PendingTarget = null;
				}
				// This time the width term counts. With Width 200, BorderWidth 8, num 1 and
				// FrameCounter 1: (200 - 5 - 8) / 8 = 23, 23 * 7 / 2 = 80, so NextActionFrame is 1
				// + 88 + 80 = 169.
				NextActionFrame = FrameCounter + 88 + (Width - num * 5 - BorderWidth) / 8 * 7 / 2;
				return;
			}
			if (FrameCounter < NextActionFrame)
			{
				return;
			}
			AudioManager.PlayEffectBounded(-9, AudioManager.MusicVolume);
			int num2 = 0;
			if (Mode == 7)
			{
				num2 = CellSize / 8;
			}
			QueueDrawCommand(48, 1, Waypoints[0][0] + CellSize / 1 + num2, Waypoints[1][0] + CellSize / 4 + num2, Waypoints[0][1] + CellSize / 3 + num2, Waypoints[1][1] + CellSize / 5 + num2);
			Phase = 3;
			FrameCounter = 0;
			NextActionFrame = 1;
			// Mode 6 keeps slot 0 and sets its Enhancement. Otherwise slot 1 is re-enabled and
			// slot 0 ends null.
			if (AutoUpgradePanel.ItemSlots[0] != null)
			{
				if (Mode == 6)
				{
					AutoUpgradePanel.ItemSlots[0].Enhancement = GamePacketHandler.DisplayMode;
				}
				else
				{
					if (Mode != 7)
					{
						AutoUpgradePanel.ItemSlots[0] = AutoUpgradePanel.ItemSlots[1];
					}
					if (AutoUpgradePanel.ItemSlots[1] != null)
					{
						AutoUpgradePanel.ItemSlots[1].Enabled = true;
					}
					AutoUpgradePanel.ItemSlots[0] = null;
					PendingTarget = null;
				}
			}
			// Runs only for Mode -30. Slot 0 becomes a Kind 4 copy of the last Kind 3 entry
			// matching ItemId.
			if (Mode != -30)
			{
				return;
			}
			for (int i = 0; i < TileList.CountSafe(); i++)
			{
				GameItem gameItem = (GameItem)TileList.PickAt(i);
				if (gameItem.Kind == 3 && gameItem.ItemId2 == ItemId)
				{
					GameItem item = new GameItem(4, gameItem.ItemId2, gameItem.ImageId, 0, gameItem.Level, gameItem.Enhancement);
					AutoUpgradePanel.ItemSlots[0] = item;
				}
			}
		}
		else if (Phase == 3)
		{
			FrameCounter++;
			// The exit returns to Phase 0 with NextActionFrame 0, which is this method's own start
			// state, so the call after the message runs the start step again.
			if (FrameCounter >= -36)
			{
				Phase = 0;
				FrameCounter = 0;
				NextActionFrame = 0;
				GameClient.ShowMessage(MessageText);
			}
		}
	}
}
