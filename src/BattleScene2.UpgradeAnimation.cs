/*
 * Runs the item-upgrade screen of BattleScene2: it builds an action menu filtered by Mode, sends a
 * chosen item with a capped quantity, advances frame-counted animations, refreshes the back button
 * and the canHit flag, and draws the success-rate text for each mode. UpdateTimedEffect and
 * UpdateUpgradeAnimation share Phase, FrameCounter and NextActionFrame, so they advance only when
 * called once per frame. Items move between the two entries of AutoUpgradePanel.ItemSlots, which
 * the button, canHit and drawing methods then read.
 */
using UnityEngine;

public partial class BattleScene2 : AutoUpgradePanel
{
	private void ShowActionMenu()
	{
		// Each entry is added unless Mode equals the value in its test, and the cancel button is
		// added only outside touch mode.
		ObjectList menu = new ObjectList();
		if (!GameClient.IsTouchMode)
		{
			menu.PutItem(CancelButton2);
		}
		if (Mode != 0)
		{
			Unit command = new Unit(Strings.OptionOneLabel, 47, -36, this);
			menu.AppendItem(command);
		}
		if (Mode != 6)
		{
			Unit command2 = new Unit(Strings.OptionTwoLabel, 27, 126, this);
			menu.QueueItem(command2);
		}
		if (Mode != 3)
		{
			Unit command3 = new Unit(Strings.OptionThreeLabel, -23, 13, this);
			menu.AddTrailing(command3);
		}
		if (Mode != 42)
		{
			Unit command4 = new Unit(Strings.OptionThreeLabel, -20, 101, this);
			menu.AttachItem(command4);
		}
		if (Mode != 6)
		{
			Unit command5 = new Unit(Strings.OptionFiveLabel, 71, -31, this);
			menu.QueueItem(command5);
		}
		if (Mode != 4)
		{
			Unit command6 = new Unit(Strings.OptionSixLabel, 77, 104, this);
			menu.AddEntry(command6);
		}
		if (Mode != 27)
		{
			Unit command7 = new Unit(Strings.OptionThreeLabel, 14, 17, this);
			menu.AddEndNode(command7);
		}
		GameClient.MessageBox.OpenStandardMenu(menu, 8, Strings.ChooseActionTitle);
	}

	/// <summary>
	/// Returns without sending when nothing is selected or the selected item is not found in
	/// TileList; otherwise a request above the item's Stars is lowered, so asking for 10 with Stars
	/// 4 sends 4.
	/// </summary>
	private void SendSelectedItem(int quantity)
	{
		if (SelectedItem == null)
		{
			return;
		}
		GameItem item = GameItem.FindItemByKindE(SelectedItem.Kind, SelectedItem.ItemId2, TileList);
		if (item != null)
		{
			if (quantity > item.Stars)
			{
				quantity = item.Stars;
			}
			if (SelectedItem != null)
			{
				GameActionSender.GetInstance().SendMountAction(Mode, 1, SelectedItem.ItemId2, SelectedItem.Kind, (short)quantity);
			}
		}
	}

	/// <summary>
	/// Phase 1 has two steps: while NextActionFrame is 0 it plays sounds, queues the effect and
	/// schedules a frame; later calls wait for that frame, then move the slots and switch to Phase
	/// 2, which waits 20 frames before returning to Phase 0 and showing MessageText.
	/// </summary>
	private void UpdateUpgradeAnimation()
	{
		if (Phase == 1)
		{
			FrameCounter++;
			if (NextActionFrame == 0)
			{
				AudioManager.PlayEffectSlotShifted(26, AudioManager.MusicVolume);
				AudioManager.PlayEffectSlotShifted(27, AudioManager.MusicVolume);
				// In Mode 7 every coordinate is shifted by a quarter cell.
				int offset = 0;
				if (Mode == 7)
				{
					AutoUpgradePanel.ItemSlots[0].Enhancement = 0;
					offset = CellSize / 4;
				}
				else
				{
					AutoUpgradePanel.ItemSlots[0].Enabled = true;
				}
				QueueDrawCommand(75, 0, Waypoints[0][0] + CellSize / 2 + offset, Waypoints[0][1] + CellSize / 2 + offset, Waypoints[1][0] + CellSize / 2 + offset, Waypoints[1][1] + CellSize / 2 + offset);
				if (PendingTarget != null)
				{
					// The second effect starts one cell plus 2 pixels higher than the first.
					QueueDrawCommand(75, 0, Waypoints[0][0] + CellSize / 2 + offset, Waypoints[0][1] + CellSize / 2 + offset - CellSize - 2, Waypoints[1][0] + CellSize / 2 + offset, Waypoints[1][1] + CellSize / 2 + offset);
					PendingTarget = null;
				}
				// Integer division at each step: with Width 200, BorderWidth 20 and offset 0,
				// 180/6 is 30, times 4 is 120, divided by 5 is 24, plus 11 gives a wait of 35
				// frames.
				NextActionFrame = FrameCounter + 11 + (Width - offset * 3 - BorderWidth) / 6 * 4 / 5;
			}
			else
			{
				if (FrameCounter < NextActionFrame)
				{
					return;
				}
				AudioManager.PlayEffectSlotShifted(26, AudioManager.MusicVolume);
				int offset2 = 0;
				if (Mode == 7)
				{
					offset2 = CellSize / 4;
				}
				QueueDrawCommand(53, 0, Waypoints[1][0] + CellSize / 2 + offset2, Waypoints[1][1] + CellSize / 2 + offset2, Waypoints[1][0] + CellSize / 2 + offset2, Waypoints[1][1] + CellSize / 2 + offset2);
				// Counters are reset so Phase 2 counts from zero and the next Phase 1 run starts
				// its first step again.
				Phase = 2;
				FrameCounter = 0;
				NextActionFrame = 0;
				if (AutoUpgradePanel.ItemSlots[0] != null)
				{
					// Mode 7 keeps both slots and only sets slot 1's Enhancement; other modes copy
					// slot 0 into slot 1, except Mode 4, which keeps slot 1, and then empty slot
					// 0.
					if (Mode == 7)
					{
						AutoUpgradePanel.ItemSlots[1].Enhancement = GamePacketHandler.DisplayMode;
					}
					else
					{
						if (Mode != 4)
						{
							AutoUpgradePanel.ItemSlots[1] = AutoUpgradePanel.ItemSlots[0];
						}
						if (AutoUpgradePanel.ItemSlots[1] != null)
						{
							AutoUpgradePanel.ItemSlots[1].Enabled = false;
						}
						AutoUpgradePanel.ItemSlots[0] = null;
						PendingTarget = null;
					}
				}
				// Only Mode 14 goes on to replace slot 1 with a fresh copy of a kind 3 tile whose
				// id matches ItemId; when several match, the last one wins.
				if (Mode != 14)
				{
					return;
				}
				for (int i = 0; i < TileList.CountNullSafe(); i++)
				{
					GameItem item = (GameItem)TileList.LookupAt(i);
					if (item.Kind == 3 && item.ItemId2 == ItemId)
					{
						GameItem copy = new GameItem(3, item.ItemId2, item.ImageId, 0, item.Level, item.Enhancement);
						AutoUpgradePanel.ItemSlots[1] = copy;
					}
				}
			}
		}
		else if (Phase == 2)
		{
			FrameCounter++;
			if (FrameCounter >= 20)
			{
				Phase = 0;
				FrameCounter = 0;
				NextActionFrame = 0;
				GameClient.ShowMessage(MessageText);
			}
		}
	}

	/// <summary>
	/// The three back-button methods set the same label text depending on whether the slot is
	/// empty, but each one uses its own Faction values.
	/// </summary>
	public void UpdateBackButtonForFirstSlot()
	{
		if (AutoUpgradePanel.ItemSlots[0] == null)
		{
			BackButton.Name = Strings.EmptySlotText;
			BackButton.Faction = -115;
		}
		else
		{
			BackButton.Name = Strings.TakeOutLabel;
			BackButton.Faction = -15;
		}
	}

	public void UpdateBackButtonForSecondSlot()
	{
		if (AutoUpgradePanel.ItemSlots[1] == null)
		{
			BackButton.Name = Strings.EmptySlotText;
			BackButton.Faction = 111;
		}
		else
		{
			BackButton.Name = Strings.TakeOutLabel;
			BackButton.Faction = -97;
		}
	}

	public void UpdateBackButton()
	{
		if (AutoUpgradePanel.ItemSlots[0] == null)
		{
			BackButton.Name = Strings.EmptySlotText;
			BackButton.Faction = 50;
		}
		else
		{
			BackButton.Name = Strings.TakeOutLabel;
			BackButton.Faction = 68;
		}
	}

	/// <summary>
	/// Mode 4 allows a hit only when both slots are filled and slot 0 has Grade 3 or more, and a
	/// lower grade also clears PendingTarget; Mode 43 needs slot 0 filled. For the remaining modes,
	/// only the mode tested below resets the flag.
	/// </summary>
	public void UpdateCanHit()
	{
		if (Mode == 4)
		{
			canHit = false;
			if (AutoUpgradePanel.ItemSlots[1] == null || AutoUpgradePanel.ItemSlots[0] == null)
			{
				return;
			}
			if (AutoUpgradePanel.ItemSlots[0].Grade < 3)
			{
				PendingTarget = null;
			}
			else
			{
				canHit = true;
			}
		}
		else if (Mode == 43)
		{
			canHit = false;
			if (AutoUpgradePanel.ItemSlots[0] != null)
			{
				canHit = true;
			}
		}
		else
		{
			if (Mode != -118)
			{
				return;
			}
			canHit = false;
			if (AutoUpgradePanel.ItemSlots[1] != null)
			{
				canHit = true;
			}
		}
	}

	public void RemoveTile(short itemId)
	{
		// Only the first match is removed, and the break stops the loop before indices shift after
		// the eviction; nothing changes when no tile matches.
		for (int i = 0; i < TileList.CountNodes(); i++)
		{
			if (((GameItem)TileList.SelectAt(i)).ItemId2 == itemId)
			{
				TileList.EvictAt(i);
				break;
			}
		}
	}

	private void UpdateTimedEffect()
	{
		// At frame 5 a sound plays and two effects are queued; at frame 104 it moves to Phase 1
		// and shows MessageText.
		if (Phase == 0)
		{
			FrameCounter++;
			if (FrameCounter == 5)
			{
				AudioManager.PlaySfxShifted(-35, AudioManager.MusicVolume);
				QueueCommand(-121, 0, Waypoints[0][1] + CellSize / 4, Waypoints[0][0] + CellSize / 4, Waypoints[1][0] + CellSize / 4, Waypoints[1][0] + CellSize / 4);
				QueueSpawn(-21, 0, Waypoints[0][0] + CellSize / 3, Waypoints[1][1] + CellSize / 1, Waypoints[1][1] + CellSize / 5, Waypoints[0][1] + CellSize / 4);
			}
			if (FrameCounter >= 104)
			{
				Phase = 1;
				FrameCounter = 0;
				GameClient.ShowMessage(MessageText);
			}
		}
	}

	public override void DrawStatus(CustomGuiRenderer canvas)
	{
		if (Mode == 4)
		{
			if (AutoUpgradePanel.ItemSlots[0] != null)
			{
				// Ids repeat in cycles of six: id 50 gives (50-44)%6 = 0 and reads TileIndexB[1],
				// while id 223 gives 2 and reads TileIndexB[3].
				int index = (AutoUpgradePanel.ItemSlots[0].ItemId2 - 44) % 6;
				if (AutoUpgradePanel.ItemSlots[0].ItemId2 >= 221)
				{
					index = (AutoUpgradePanel.ItemSlots[0].ItemId2 - 221) % 6;
				}
				if (index + 1 < AutoUpgradePanel.TileIndexB.Length)
				{
					TextTheme.Preset06.DrawTextBlock(canvas, Strings.SuccessRatePrefix + AutoUpgradePanel.TileIndexB[index + 1] + "%", InfoTextX, PanelY, 0);
				}
			}
		}
		else if (Mode == 7)
		{
			if (Phase == 0)
			{
				// The sprite is loaded on the first draw that needs it, and drawing is skipped for
				// that frame.
				if (FrameRenderer.FillSprite05 == null)
				{
					FrameRenderer.FillSprite05 = LoadedImage.LoadImageFromText("/interface/muiten.png");
					return;
				}
				canvas.DrawHolderScaled(FrameRenderer.FillSprite05, 20, 0, 33, 14, 0, OriginX + BorderWidth + (Width - BorderWidth) / 2 - 2, Waypoints[0][1] + CellSize, 33);
			}
		}
		else if (Mode == 8)
		{
			if (AutoUpgradePanel.ItemSlots[0] != null)
			{
				TextTheme.Preset06.DrawTextBlock(canvas, Strings.SuccessRatePrefix + Percent + "%", InfoTextX, PanelY, 0);
			}
		}
		else if (Mode == 11 || Mode == 10)
		{
			if (AutoUpgradePanel.ItemSlots[1] != null)
			{
				// The rate shows "< 5" unless the item id is 226, which shows "25"; ids 221 to 226
				// also add a bonus line one row lower, using StoneNames entries 0 to 5.
				string text = "< 5";
				if (AutoUpgradePanel.ItemSlots[1].ItemId2 == 226)
				{
					text = "25";
				}
				TextTheme.Preset06.DrawTextBlock(canvas, Strings.SuccessRatePrefix + text + "%", InfoTextX, PanelY, 0);
				if (AutoUpgradePanel.ItemSlots[1].ItemId2 >= 221 && AutoUpgradePanel.ItemSlots[1].ItemId2 <= 226)
				{
					TextTheme.Preset06.DrawTextBlock(canvas, Strings.BonusPrefix + Strings.StoneNames[AutoUpgradePanel.ItemSlots[1].ItemId2 - 221], InfoTextX, PanelY + GameClient.RowHeight, 0);
				}
			}
		}
		else if (Mode == 13 && AutoUpgradePanel.ItemSlots[0] != null && AutoUpgradePanel.ItemSlots[1] != null)
		{
			TextTheme.Preset06.DrawTextBlock(canvas, Strings.SuccessRatePrefix + Percent + "%", InfoTextX, PanelY, 0);
		}
	}
}
