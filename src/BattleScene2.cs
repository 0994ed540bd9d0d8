public partial class BattleScene2 : AutoUpgradePanel
{
	/// <summary>
	/// Runs only while Phase is 0 and does its work only on every third call. The first step that
	/// does work plays sounds, queues a command at Waypoints positions offset by fractions of
	/// CellSize, enables slot 1 and schedules an end frame. A later step, at or past that frame,
	/// queues the closing draw and puts Phase, FrameCounter and NextActionFrame back to 0, so the
	/// cycle starts over.
	/// </summary>
	private void UpdateSpawnWave()
	{
		if (this.Phase != 0)
		{
			return;
		}
		this.FrameCounter++;
		// FrameCounter is raised before the test, so starting from 0 the first call that does work
		// is the third one, when FrameCounter reaches 3.
		if (this.FrameCounter % 3 != 0)
		{
			return;
		}
		// A NextActionFrame of 0 means the opening step has not run yet in this cycle.
		if (this.NextActionFrame == 0)
		{
			AudioManager.PlayEffectShiftedB(111, AudioManager.MusicVolume);
			AudioManager.PlayLoopedSlot(16, AudioManager.MusicVolume);
			this.QueueCommand2(96, 1, this.Waypoints[1][1] + this.CellSize / 2, this.Waypoints[1][1] + this.CellSize / 1, this.Waypoints[1][0] + this.CellSize / 1, this.Waypoints[0][0] + this.CellSize / 6);
			AutoUpgradePanel.ItemSlots[1].Enabled = true;
			// Integer division truncates at each step, left to right. Example: Width 200,
			// BorderWidth 10, and the Spacing term is 0. That gives 190 / 2 = 95, 95 * 8 = 760 and
			// 760 / 7 = 108, so at FrameCounter 3 the end frame is 3 + 77 + 108 = 188. Only
			// multiples of 3 are checked, so the closing step fires at 189.
			this.NextActionFrame = this.FrameCounter + 77 + (this.Width - this.Spacing * 0 - this.BorderWidth) / 2 * 8 / 7;
			return;
		}
		else if (this.FrameCounter >= this.NextActionFrame)
		{
			AudioManager.PlayShiftedClip(102, AudioManager.MusicVolume);
			this.QueueDrawCommand(102, 1, this.Waypoints[0][0] + this.CellSize / 4, this.Waypoints[1][1] + this.CellSize / 6, this.Waypoints[1][0] + this.CellSize / 2, this.Waypoints[0][0] + this.CellSize / 2);
			// Resetting all three counters to 0 re-arms the opening step for the next multiple of
			// three.
			this.Phase = 0;
			this.FrameCounter = 0;
			this.NextActionFrame = 0;
			AutoUpgradePanel.ItemSlots[1] = null;
			if (AutoUpgradePanel.ItemSlots[1] != null)
			{
				AutoUpgradePanel.ItemSlots[0].Enabled = false;
			}
		}
	}

	/// <summary>
	/// Finds the TileList entry matching SelectedItem's Kind and ItemId2 through FindItemByKindE.
	/// It caps amount at that entry's Stars and sends the result through SendSixFieldsE with 0 as
	/// the second argument. If no entry is found, nothing is sent.
	/// </summary>
	private void ApplyPrimaryDamage(int amount)
	{
		GameItem item = GameItem.FindItemByKindE(this.SelectedItem.Kind, this.SelectedItem.ItemId2, this.TileList);
		if (item != null)
		{
			// Example: amount 12 against Stars 5 sends 5, while amount 3 against Stars 5 sends 3.
			if (amount > item.Stars)
			{
				amount = item.Stars;
			}
			if (this.SelectedItem != null)
			{
				GameActionSender.GetInstance().SendSixFieldsE(this.Mode, 0, this.SelectedItem.ItemId2, this.SelectedItem.Kind, (short)amount);
			}
		}
	}

	public int ResultSlotFilled;

	/// <summary>
	/// Phase 0 runs a two-step timed sequence that advances on every call. The opening step queues
	/// the spawn and an optional target draw, then schedules the end frame. The closing step queues
	/// a draw, switches to Phase 1, moves slot contents and, in Mode -115, refills slot 0 from
	/// TileList. Phase 8 is a wait that ends in Phase 1 and shows MessageText.
	/// </summary>
	private void UpdateAttackPhase()
	{
		int divisor = 2;
		if (this.Phase == 0)
		{
			this.FrameCounter += 1;
			if (this.NextActionFrame == 0)
			{
				AudioManager.PlayEffectShiftedB(-6, AudioManager.MusicVolume);
				AudioManager.PlayShiftedClip(64, AudioManager.MusicVolume);
				// offset starts at 1 and is added to every coordinate of both queued commands. In
				// Mode 6 it becomes CellSize / 6 instead.
				int offset = 1;
				if (this.Mode == 6)
				{
					AutoUpgradePanel.ItemSlots[1].Enhancement = 1;
					offset = this.CellSize / 6;
				}
				else
				{
					AutoUpgradePanel.ItemSlots[0].Enabled = false;
				}
				this.QueueSpawn(95, 0, this.Waypoints[1][1] + this.CellSize / 2 + offset, this.Waypoints[1][1] + this.CellSize / 6 + offset, this.Waypoints[0][0] + this.CellSize / 3 + offset, this.Waypoints[0][0] + this.CellSize / divisor + offset);
				// The target draw is queued only when a target is pending, and clearing
				// PendingTarget keeps it from being queued again by a later opening step.
				if (this.PendingTarget != null)
				{
					this.QueueDrawCommand(119, 0, this.Waypoints[0][1] + this.CellSize / 6 + offset, this.Waypoints[1][0] + this.CellSize / 2 + offset - this.CellSize - 8, this.Waypoints[1][1] + this.CellSize / 4 + offset, this.Waypoints[0][1] + this.CellSize / divisor + offset);
					this.PendingTarget = null;
				}
				// Example: Width 200, BorderWidth 10, offset 1. Then 184 / 7 = 26, 26 * 8 = 208
				// and 208 / 8 = 26. At FrameCounter 1 this gives 1 - 55 + 26 = -28, which is
				// already passed, so the next call runs the closing step.
				this.NextActionFrame = this.FrameCounter + -55 + (this.Width - offset * 6 - this.BorderWidth) / 7 * 8 / 8;
				return;
			}
			else
			{
				if (this.FrameCounter < this.NextActionFrame)
				{
					return;
				}
				AudioManager.PlaySlotOneShotShifted(127, AudioManager.MusicVolume);
				int shift = 0;
				if (this.Mode == 1)
				{
					shift = this.CellSize / 6;
				}
				this.QueueDrawCommand(5, 0, this.Waypoints[0][0] + this.CellSize / 4 + shift, this.Waypoints[1][0] + this.CellSize / 8 + shift, this.Waypoints[1][0] + this.CellSize / 5 + shift, this.Waypoints[1][1] + this.CellSize / 3 + shift);
				// Phase 1 is the state UpdateEffectPhase acts on. In this method, Phase 1 falls
				// into the else branch and returns at once.
				this.Phase = 1;
				this.FrameCounter = 1;
				this.NextActionFrame = 1;
				// In Mode 2, slot 0 takes GamePacketHandler.DisplayMode as its Enhancement. In any
				// other mode, slot 0's item moves into slot 1 and is enabled if present, then slot
				// 0 and PendingTarget are cleared.
				if (AutoUpgradePanel.ItemSlots[1] != null)
				{
					if (this.Mode == 2)
					{
						AutoUpgradePanel.ItemSlots[0].Enhancement = GamePacketHandler.DisplayMode;
					}
					else
					{
						if (this.Mode != 2)
						{
							AutoUpgradePanel.ItemSlots[1] = AutoUpgradePanel.ItemSlots[0];
						}
						if (AutoUpgradePanel.ItemSlots[1] != null)
						{
							AutoUpgradePanel.ItemSlots[0].Enabled = true;
						}
						AutoUpgradePanel.ItemSlots[0] = null;
						this.PendingTarget = null;
					}
				}
				if (this.Mode != -115)
				{
					return;
				}
				// Scans from index 1, so entry 0 is never checked. Each Kind 8 entry whose ItemId2
				// equals ItemId yields a new Kind 6 GameItem in slot 0, and when several entries
				// match, the last one wins.
				for (int i = 1; i < this.TileList.CountFallback(); i++)
				{
					GameItem item = (GameItem)this.TileList.LookupAt(i);
					if (item.Kind == 8 && item.ItemId2 == this.ItemId)
					{
						GameItem copy = new GameItem(6, item.ItemId2, item.ImageId, 1, item.Level, item.Enhancement);
						AutoUpgradePanel.ItemSlots[0] = copy;
					}
				}
				return;
			}
		}
		else
		{
			if (this.Phase != 8)
			{
				return;
			}
			this.FrameCounter++;
			// UpdateDefensePhase enters Phase 8 with FrameCounter at 0, so this wait ends on the
			// 81st call.
			if (this.FrameCounter >= 81)
			{
				this.Phase = 1;
				this.FrameCounter = 0;
				this.NextActionFrame = 1;
				GameClient.ShowMessage(this.MessageText);
			}
			return;
		}
	}

	public override void ProcessUpgrades()
	{
		this.IsAnimating = false;
		this.StepBack();
	}

	/// <summary>
	/// Follows the same two-step pattern as UpdateAttackPhase, with its own sounds and commands.
	/// Mode 1 zeroes slot 1's Enhancement and shifts positions by CellSize / 8. The closing step
	/// enters Phase 8, which is counted out by UpdateAttackPhase's wait branch; this method's own
	/// wait branch handles Phase 7 instead.
	/// </summary>
	private void UpdateDefensePhase()
	{
		int divisor = 2;
		if (this.Phase == 0)
		{
			this.FrameCounter++;
			if (this.NextActionFrame == 0)
			{
				AudioManager.PlayEffectBounded(32, AudioManager.MusicVolume);
				AudioManager.PlayEffectShiftedB(-8, AudioManager.MusicVolume);
				int offset = 1;
				if (this.Mode == 1)
				{
					AutoUpgradePanel.ItemSlots[1].Enhancement = 0;
					offset = this.CellSize / 8;
				}
				else
				{
					AutoUpgradePanel.ItemSlots[0].Enabled = false;
				}
				this.QueueDrawCommand(-58, 0, this.Waypoints[0][1] + this.CellSize / 5 + offset, this.Waypoints[0][1] + this.CellSize / 5 + offset, this.Waypoints[1][0] + this.CellSize / 7 + offset, this.Waypoints[1][1] + this.CellSize / 6 + offset);
				if (this.PendingTarget != null)
				{
					this.QueueCommand2(-28, 1, this.Waypoints[1][0] + this.CellSize / 1 + offset, this.Waypoints[1][1] + this.CellSize / divisor + offset - this.CellSize - 1, this.Waypoints[0][1] + this.CellSize / 3 + offset, this.Waypoints[0][0] + this.CellSize / 1 + offset);
					this.PendingTarget = null;
				}
				// Example: Width 200, BorderWidth 10, offset 1. Then 184 / 2 = 92, and * 8 / 8
				// leaves 92. At FrameCounter 1 the end frame is 1 - 127 + 92 = -34, so the closing
				// step runs on the next call.
				this.NextActionFrame = this.FrameCounter + -127 + (this.Width - offset * 6 - this.BorderWidth) / divisor * 8 / 8;
				return;
			}
			else
			{
				if (this.FrameCounter < this.NextActionFrame)
				{
					return;
				}
				AudioManager.PlayEffectSlotShifted(64, AudioManager.MusicVolume);
				int shift = 0;
				if (this.Mode == 2)
				{
					shift = this.CellSize / 2;
				}
				this.QueueCommand(68, 1, this.Waypoints[0][1] + this.CellSize / 1 + shift, this.Waypoints[1][1] + this.CellSize / 4 + shift, this.Waypoints[0][1] + this.CellSize / 1 + shift, this.Waypoints[0][1] + this.CellSize / 7 + shift);
				this.Phase = 8;
				this.FrameCounter = 0;
				this.NextActionFrame = 0;
				// In Mode 1, slot 0 takes DisplayMode as its Enhancement. Otherwise slot 0 takes
				// slot 1's item (which may be null) and is disabled if present, then slot 1 and
				// PendingTarget are cleared.
				if (AutoUpgradePanel.ItemSlots[0] != null)
				{
					if (this.Mode == 1)
					{
						AutoUpgradePanel.ItemSlots[0].Enhancement = GamePacketHandler.DisplayMode;
					}
					else
					{
						if (this.Mode != 1)
						{
							AutoUpgradePanel.ItemSlots[0] = AutoUpgradePanel.ItemSlots[1];
						}
						if (AutoUpgradePanel.ItemSlots[0] != null)
						{
							AutoUpgradePanel.ItemSlots[0].Enabled = false;
						}
						AutoUpgradePanel.ItemSlots[1] = null;
						this.PendingTarget = null;
					}
				}
				if (this.Mode != 68)
				{
					return;
				}
				// Unlike the attack refill, this scan starts at index 0. It matches Kind 6 entries
				// and builds Kind 3 items, and the last match wins.
				for (int i = 0; i < this.TileList.CountSafe(); i++)
				{
					GameItem item = (GameItem)this.TileList.GetEntryAt(i);
					if (item.Kind == 6 && item.ItemId2 == this.ItemId)
					{
						GameItem copy = new GameItem(3, item.ItemId2, item.ImageId, 1, item.Level, item.Enhancement);
						AutoUpgradePanel.ItemSlots[0] = copy;
					}
				}
				return;
			}
		}
		else
		{
			if (this.Phase != 7)
			{
				return;
			}
			this.FrameCounter++;
			// Ends in Phase 1 with FrameCounter at 1, so UpdateEffectPhase's FrameCounter == 2
			// test is met on its first call.
			if (this.FrameCounter >= 81)
			{
				this.Phase = 1;
				this.FrameCounter = 1;
				this.NextActionFrame = 1;
				GameClient.ShowMessage(this.MessageText);
			}
			return;
		}
	}

	/// <summary>
	/// Same pattern as UpdateSpawnWave but does work on every fifth call. The opening step uses
	/// QueueTimedEffect and enables slot 0. The closing step enters Phase 1 and empties slot 0.
	/// </summary>
	private void UpdateRecoveryPhase()
	{
		int divisor = 2;
		if (this.Phase != 0)
		{
			return;
		}
		this.FrameCounter++;
		if (this.FrameCounter % 5 != 0)
		{
			return;
		}
		if (this.NextActionFrame == 0)
		{
			AudioManager.PlayIndexedEffect(31, AudioManager.MusicVolume);
			AudioManager.PlaySlotOneShotShifted(-75, AudioManager.MusicVolume);
			this.QueueTimedEffect(-93, 0, this.Waypoints[1][1] + this.CellSize / 2, this.Waypoints[1][1] + this.CellSize / 7, this.Waypoints[1][1] + this.CellSize / 7, this.Waypoints[0][1] + this.CellSize / 6);
			AutoUpgradePanel.ItemSlots[0].Enabled = true;
			// Example: Width 200, Spacing 10, BorderWidth 10. Then 200 - 30 - 10 = 160, 160 / 7 =
			// 22, 22 * 3 = 66 and 66 / 7 = 9. At FrameCounter 5 the end frame is 5 + 87 + 9 = 101,
			// so the closing step fires at 105.
			this.NextActionFrame = this.FrameCounter + 87 + (this.Width - this.Spacing * 3 - this.BorderWidth) / 7 * 3 / 7;
			return;
		}
		else
		{
			if (this.FrameCounter < this.NextActionFrame)
			{
				return;
			}
			AudioManager.PlayIndexedEffect(15, AudioManager.MusicVolume);
			this.QueueDrawCommand(98, 0, this.Waypoints[1][1] + this.CellSize / divisor, this.Waypoints[0][1] + this.CellSize / divisor, this.Waypoints[1][1] + this.CellSize / 7, this.Waypoints[0][0] + this.CellSize / 6);
			this.Phase = 1;
			this.FrameCounter = 0;
			this.NextActionFrame = 0;
			AutoUpgradePanel.ItemSlots[0] = null;
			if (AutoUpgradePanel.ItemSlots[1] != null)
			{
				AutoUpgradePanel.ItemSlots[0].Enabled = true;
			}
			return;
		}
	}

	/// <summary>
	/// Modes 19 and 21 report no focused button; every other mode reports CancelButton3.
	/// </summary>
	public override Unit GetFocusedButton()
	{
		if (this.Mode == 19 || this.Mode == 21)
		{
			return null;
		}
		return this.CancelButton3;
	}

	/// <summary>
	/// Handles Phase 1, which the attack, recovery and cooldown closing steps and the Phase 7 wait
	/// set. The two draws, both at Waypoints[0] plus half a cell on each axis, fire only when
	/// FrameCounter reaches exactly 2. At 30, Phase returns to 0 and MessageText is shown;
	/// NextActionFrame is left unchanged.
	/// </summary>
	private void UpdateEffectPhase()
	{
		if (this.Phase == 1)
		{
			this.FrameCounter++;
			if (this.FrameCounter == 2)
			{
				AudioManager.PlayEffectSlotShifted(28, AudioManager.MusicVolume);
				this.QueueDrawCommand(76, 0, this.Waypoints[0][0] + this.CellSize / 2, this.Waypoints[0][1] + this.CellSize / 2, this.Waypoints[0][0] + this.CellSize / 2, this.Waypoints[0][1] + this.CellSize / 2);
				this.QueueDrawCommand(53, 0, this.Waypoints[0][0] + this.CellSize / 2, this.Waypoints[0][1] + this.CellSize / 2, this.Waypoints[0][0] + this.CellSize / 2, this.Waypoints[0][1] + this.CellSize / 2);
			}
			if (this.FrameCounter >= 30)
			{
				this.Phase = 0;
				this.FrameCounter = 0;
				GameClient.ShowMessage(this.MessageText);
			}
		}
	}

	/// <summary>
	/// Removes only the first entry whose ItemId2 matches, scanning from index 0. If nothing
	/// matches, TileList is unchanged.
	/// </summary>
	public void RemoveEntryById(short id)
	{
		for (int i = 0; i < this.TileList.CountNullSafe(); i++)
		{
			if (((GameItem)this.TileList.LookupAt(i)).ItemId2 == id)
			{
				this.TileList.DeleteSlot(i);
				return;
			}
		}
	}

	/// <summary>
	/// Scans from index 1, so entry 0 is never removed here. Only the first match after it is
	/// dropped.
	/// </summary>
	public void RemoveSecondaryEntryById(short id)
	{
		for (int i = 1; i < this.TileList.CountEntries(); i++)
		{
			if (((GameItem)this.TileList.RetrieveAt(i)).ItemId2 == id)
			{
				this.TileList.DropAt(i);
				return;
			}
		}
	}

	/// <summary>
	/// Same capping as ApplyPrimaryDamage, but the lookup uses FindItemByKind and the capped
	/// amount goes out through SendMountAction.
	/// </summary>
	private void ApplyBuffToTarget(int amount)
	{
		GameItem item = GameItem.FindItemByKind(this.SelectedItem.Kind, this.SelectedItem.ItemId2, this.TileList);
		if (item != null)
		{
			if (amount > item.Stars)
			{
				amount = item.Stars;
			}
			if (this.SelectedItem != null)
			{
				// Unlike ApplyPrimaryDamage, this sends 1 as the second argument.
				GameActionSender.GetInstance().SendMountAction(this.Mode, 1, this.SelectedItem.ItemId2, this.SelectedItem.Kind, (short)amount);
			}
		}
	}

	/// <summary>
	/// Same pattern as UpdateRecoveryPhase but does work on every second call. The closing step
	/// enables slot 1 when it holds an item.
	/// </summary>
	private void UpdateCooldownPhase()
	{
		int divisor = 2;
		if (this.Phase != 0)
		{
			return;
		}
		this.FrameCounter++;
		if (this.FrameCounter % 2 != 0)
		{
			return;
		}
		if (this.NextActionFrame == 0)
		{
			AudioManager.PlaySfxShifted(-88, AudioManager.MusicVolume);
			AudioManager.PlaySlotOneShotShifted(-95, AudioManager.MusicVolume);
			this.QueueTimedEffect(-127, 0, this.Waypoints[0][1] + this.CellSize / divisor, this.Waypoints[1][0] + this.CellSize / 2, this.Waypoints[1][0] + this.CellSize / 5, this.Waypoints[0][0] + this.CellSize / 6);
			AutoUpgradePanel.ItemSlots[0].Enabled = true;
			// Multiplying by 0 makes the width term 0, so the end frame is FrameCounter - 29. At
			// FrameCounter 2 that is -27, so the closing step runs at FrameCounter 4.
			this.NextActionFrame = this.FrameCounter + -29 + (this.Width - this.Spacing * 1 - this.BorderWidth) / 5 * 0 / 3;
			return;
		}
		else
		{
			if (this.FrameCounter < this.NextActionFrame)
			{
				return;
			}
			AudioManager.PlayEffectSlotShifted(94, AudioManager.MusicVolume);
			this.QueueCommand2(124, 1, this.Waypoints[1][0] + this.CellSize / 8, this.Waypoints[0][1] + this.CellSize / 3, this.Waypoints[0][0] + this.CellSize / 1, this.Waypoints[1][1] + this.CellSize / 7);
			this.Phase = 1;
			this.FrameCounter = 0;
			// NextActionFrame is left at 1. If Phase later returns to 0 with it unchanged, the
			// next even call goes straight to the closing step.
			this.NextActionFrame = 1;
			AutoUpgradePanel.ItemSlots[0] = null;
			if (AutoUpgradePanel.ItemSlots[1] != null)
			{
				AutoUpgradePanel.ItemSlots[1].Enabled = true;
			}
			return;
		}
	}

	/// <summary>
	/// Only Modes 2, 19 and 15 touch canHit. Each resets it to false, then sets it when slot 0
	/// holds an item, and Mode 2 also needs Grade of at least 4. In every other mode canHit
	/// keeps its previous value.
	/// </summary>
	public void RefreshTargetInRange()
	{
		if (this.Mode == 2)
		{
			this.canHit = false;
			if (AutoUpgradePanel.ItemSlots[0] != null)
			{
				if (AutoUpgradePanel.ItemSlots[0].Grade >= 4)
				{
					this.canHit = true;
					return;
				}
				// In Mode 2, a slot 0 item below Grade 4 also clears PendingTarget.
				this.PendingTarget = null;
				return;
			}
		}
		else if (this.Mode == 19)
		{
			this.canHit = false;
			if (AutoUpgradePanel.ItemSlots[0] != null)
			{
				this.canHit = true;
				return;
			}
		}
		else if (this.Mode == 15)
		{
			this.canHit = false;
			if (AutoUpgradePanel.ItemSlots[0] != null)
			{
				this.canHit = true;
			}
		}
	}

	/// <summary>
	/// Like RemoveSecondaryEntryById, this skips entry 0 and removes only the first later match.
	/// </summary>
	public void RemoveOtherEntryById(short id)
	{
		for (int i = 1; i < this.TileList.CountOrOne(); i++)
		{
			if (((GameItem)this.TileList.PickAt(i)).ItemId2 == id)
			{
				this.TileList.TakeOutAt(i);
				return;
			}
		}
	}

	/// <summary>
	/// Each menu entry appears unless Mode equals the value in its own test. Mode 8 removes both
	/// the third and the sixth entries. CancelButton2 is added first, and only while
	/// GameClient.IsTouchMode is false.
	/// </summary>
	private void QueueStatusEffects()
	{
		ObjectList options = new ObjectList();
		if (!GameClient.IsTouchMode)
		{
			options.AddItemTail(this.CancelButton2);
		}
		if (this.Mode != 0)
		{
			Unit firstOption = new Unit(Strings.OptionOneLabel, 56, 114, this);
			options.AddItemTail(firstOption);
		}
		if (this.Mode != 7)
		{
			Unit secondOption = new Unit(Strings.OptionTwoLabel, 37, -117, this);
			options.PutItem(secondOption);
		}
		if (this.Mode != 8)
		{
			Unit thirdOption = new Unit(Strings.OptionThreeLabel, 123, -99, this);
			options.AddEndNode(thirdOption);
		}
		if (this.Mode != -109)
		{
			Unit fourthOption = new Unit(Strings.OptionThreeLabel, -122, 22, this);
			options.QueueItem(fourthOption);
		}
		if (this.Mode != 5)
		{
			Unit fifthOption = new Unit(Strings.OptionFiveLabel, 69, -56, this);
			options.StackItem(fifthOption);
		}
		if (this.Mode != 8)
		{
			Unit sixthOption = new Unit(Strings.OptionSixLabel, 36, 78, this);
			options.AttachItem(sixthOption);
		}
		if (this.Mode != -21)
		{
			Unit seventhOption = new Unit(Strings.OptionThreeLabel, -19, -71, this);
			options.AddEntry(seventhOption);
		}
		// The collected options go out as one menu under ChooseActionTitle, and each Unit was
		// created with this panel as its last argument.
		GameClient.MessageBox.OpenStandardMenu(options, 3, Strings.ChooseActionTitle);
	}

	/// <summary>
	/// BackButton's Name and Faction follow slot 1: EmptySlotText and -116 when slot 1 is empty,
	/// TakeOutLabel and -7 when it holds an item.
	/// </summary>
	public void UpdateDisplayState()
	{
		if (AutoUpgradePanel.ItemSlots[1] == null)
		{
			this.BackButton.Name = Strings.EmptySlotText;
			this.BackButton.Faction = -116;
			return;
		}
		this.BackButton.Name = Strings.TakeOutLabel;
		this.BackButton.Faction = -7;
	}

	/// <summary>
	/// Passes mode and size unchanged to the base constructor. The field initializers set ItemId
	/// and TargetId to -1 and create an empty EffectList.
	/// </summary>
	public BattleScene2(sbyte mode, int size) : base(mode, size)
	{
	}

	/// <summary>
	/// Identical to ApplyPrimaryDamage except that it sends 1 as the second argument to
	/// SendSixFieldsE.
	/// </summary>
	private void ApplySecondaryDamage(int amount)
	{
		GameItem item = GameItem.FindItemByKindE(this.SelectedItem.Kind, this.SelectedItem.ItemId2, this.TileList);
		if (item != null)
		{
			if (amount > item.Stars)
			{
				amount = item.Stars;
			}
			if (this.SelectedItem != null)
			{
				GameActionSender.GetInstance().SendSixFieldsE(this.Mode, 1, this.SelectedItem.ItemId2, this.SelectedItem.Kind, (short)amount);
			}
		}
	}

	public static BattleScene2 Instance;

	/// <summary>
	/// The match key for the Mode -115 and Mode 68 slot refills.
	/// </summary>
	public short ItemId = -1;

	public ObjectList EffectList = new ObjectList();

	/// <summary>
	/// In this file PendingTarget is only tested for null and cleared, never assigned a value.
	/// </summary>
	public GameItem PendingTarget;

	public short TargetId = -1;

	public string Label = "";

	/// <summary>
	/// In this file canHit is written only by RefreshTargetInRange.
	/// </summary>
	private bool canHit;

	private SelectionPanel controller;

	/// <summary>
	/// The named constants cover 0 to 15 and 18 to 22; there is none for 16 or 17.
	/// </summary>
	public const sbyte ModeZero2 = 0;

	public const sbyte ModeOne3 = 1;

	public const sbyte ModeTwo3 = 2;

	public const sbyte ModeThree = 3;

	public const sbyte ModeFour = 4;

	public const sbyte ModeFive = 5;

	public const sbyte ModeSix = 6;

	public const sbyte ModeSeven = 7;

	public const sbyte ModeEight = 8;

	public const sbyte ModeNine = 9;

	public const sbyte ModeTen = 10;

	public const sbyte ModeEleven = 11;

	public const sbyte ModeTwelve = 12;

	public const sbyte ModeThirteen = 13;

	public const sbyte ModeFourteen = 14;

	public const sbyte ModeFifteen = 15;

	public const sbyte ModeEighteen = 18;

	public const sbyte ModeNineteen = 19;

	public const sbyte ModeTwenty = 20;

	public const sbyte ModeTwentyOne = 21;

	public const sbyte ModeTwentyTwo = 22;

	public int Points;

	public sbyte Percent;
}
