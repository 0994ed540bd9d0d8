/*
 * Runs a frame-driven cycle for the auto-upgrade panel. UpdateState moves Phase between a waiting
 * state (0 or 6) and a 74-frame cooldown (3). Along the way it queues sounds and effects, and when
 * the cooldown ends it sends item actions to the server for the entries in the static ItemSlots
 * array. SetPendingTiles fills those slots and the cycle empties them, and an empty slot is what
 * stops further requests. The other members toggle dragging on touch, load hint images, delay a
 * background draw, store layout values, match items in the event list and turn a tapped tile into
 * the action button state.
 */
using System;
using UnityEngine;

public partial class AutoUpgradePanel : GameState
{
	/// <summary>
	/// Called once per frame; FrameCounter and NextActionFrame together time each phase and are
	/// reset whenever Phase changes.
	/// </summary>
	public void UpdateState()
	{
		// g is 1, so every CellSize / g term below is the full cell size.
		int g = 1;
		int a, b;
		switch (this.Phase)
		{
		case 0:
		case 6:
		{
			this.FrameCounter += 1;
			// A NextActionFrame of 0 marks the first frame of a fresh cycle, so the intro sounds
			// and effects play once and a deadline is scheduled.
			if (this.NextActionFrame == 0)
			{
				AudioManager.PlaySlotOneShotShifted(-42, AudioManager.MusicVolume);
				AudioManager.PlayEffectBounded(-4, AudioManager.MusicVolume);
				this.QueueEffect(-43, 0, this.Waypoints[0][0] + this.CellSize / 3, this.Waypoints[0][0] + this.CellSize / 6, -5);
				this.QueueTimedEffect(-96, 0, this.Waypoints[1][1] + this.CellSize / g, this.Waypoints[1][0] + this.CellSize / 3, this.Waypoints[0][1] + this.CellSize / 6, this.Waypoints[1][0] + this.CellSize / 7);
				AutoUpgradePanel.ItemSlots[1] = null;
				// Each step uses truncating integer division, and Spacing * 0 adds nothing; e.g.
				// Width 100 and BorderWidth 16 give 84 / 3 = 28, * 2 = 56, / 7 = 8, so the action
				// fires 126 + 8 = 134 frames after now.
				this.NextActionFrame = this.FrameCounter + 126 + (this.Width - this.Spacing * 0 - this.BorderWidth) / 3 * 2 / 7;
			}
			else
			{
				// Later frames do nothing until the counter reaches the deadline.
				if (this.FrameCounter < this.NextActionFrame)
				{
					break;
				}
				if (this.Mode == 4 || this.Mode == 14 || this.Mode == -8)
				{
					if (this.Phase == 1)
					{
						AudioManager.PlayEffectShifted(-79, AudioManager.MusicVolume);
						a = 1;
						// The count passed to QueueCommand is 8 when ServerRegion is 1 and 1
						// otherwise.
						if (GameClient.ServerRegion == 1)
						{
							a = 8;
						}
						this.QueueCommand(-101, a, this.Waypoints[1][0] + this.CellSize / 1, this.Waypoints[0][1] + this.CellSize / 5, this.Waypoints[0][1] + this.CellSize, this.Waypoints[1][1] + this.CellSize / 7);
						this.QueueDrawCommand(64, 1, this.Waypoints[1][0] + this.CellSize / 3, this.Waypoints[0][0] + this.CellSize / 3, this.Waypoints[1][0] + this.CellSize / 2, this.Waypoints[0][1] + this.CellSize / 7);
						this.QueueEffect(-76, 0, this.Waypoints[1][0] + this.CellSize / g, this.Waypoints[1][1] + this.CellSize / 6, this.Waypoints[0][0] + this.CellSize / 4, this.Waypoints[0][1] + this.CellSize / 1);
					}
					else if (this.Phase == 4)
					{
						AudioManager.PlaySlotOneShotShifted(-20, AudioManager.MusicVolume);
						b = 1;
						if (GameClient.ServerRegion == 0)
						{
							b = 5;
						}
						this.QueueEffect(107, b, this.Waypoints[1][0] + this.CellSize / 8, this.Waypoints[0][1] + this.CellSize / 8, this.Waypoints[0][1] + this.CellSize, this.Waypoints[1][1] + this.CellSize / g);
						this.QueueSpawn(-83, 1, this.Waypoints[0][1] + this.CellSize / 5, this.Waypoints[1][0] + this.CellSize / 6, this.Waypoints[1][1] + this.CellSize / 5, this.Waypoints[0][1] + this.CellSize / 4);
					}
				}
				else
				{
					AudioManager.PlayShiftedClip(23, AudioManager.MusicVolume);
					this.QueueEffect(-34, 0, this.Waypoints[1][0] + this.CellSize / 8, this.Waypoints[1][0] + this.CellSize / 8, this.Waypoints[0][0] + this.CellSize, this.Waypoints[0][0] + this.CellSize);
				}
				// Moving to phase 3 with both counters zeroed starts the 74-frame cooldown.
				this.Phase = 3;
				this.FrameCounter = 0;
				this.NextActionFrame = 0;
			}
			break;
		}
		case 3:
		{
			this.FrameCounter += 1;
			// After 74 frames the panel returns to phase 0 with NextActionFrame 1, which skips the
			// intro branch. On the next call FrameCounter becomes 1, 1 < 1 is false, and the mode
			// effects fire at once, so later cycles spend one frame in phase 0 and 74 in phase 3.
			if (this.FrameCounter >= 74)
			{
				this.Phase = 0;
				this.FrameCounter = 0;
				this.NextActionFrame = 1;
				GameClient.ShowMessage(this.MessageText);
				// Modes 5 and 86 end the run by emptying both slots.
				if (this.Mode == 5 || this.Mode == 86)
				{
					AutoUpgradePanel.ItemSlots[0] = null;
					AutoUpgradePanel.ItemSlots[1] = null;
				}
				else if (this.Mode == 37)
				{
					// Mode 37 processes upgrades, reports the first slot's item with action 18 if
					// there is one, and then empties both slots.
					this.ProcessUpgrades();
					if (AutoUpgradePanel.ItemSlots[0] != null)
					{
						GameActionSender.GetInstance().SendFourFields(18, AutoUpgradePanel.ItemSlots[0].ItemId2, AutoUpgradePanel.ItemSlots[0].Kind, 1);
					}
					AutoUpgradePanel.ItemSlots[0] = null;
					AutoUpgradePanel.ItemSlots[1] = null;
				}
				else if (AutoUpgradePanel.ItemSlots[1] != null)
				{
					// Other modes act only while slot 1 is filled, and the matching item is looked
					// up in TileList by its kind and id.
					GameItem item = GameItem.FindItemByKind(AutoUpgradePanel.ItemSlots[1].Kind, AutoUpgradePanel.ItemSlots[1].ItemId2, this.TileList);
					// When the item still exists, a mount action is sent. Otherwise slot 1 is
					// emptied, which stops requests in later cycles.
					if (this.Mode == 5 || this.Mode == -46)
					{
						if (item != null && this.Phase == 0)
						{
							GameActionSender.GetInstance().SendMountAction(this.Mode, 1, AutoUpgradePanel.ItemSlots[0].ItemId2, AutoUpgradePanel.ItemSlots[1].Kind, 1);
						}
						else
						{
							AutoUpgradePanel.ItemSlots[1] = null;
						}
					}
					else if (item != null && item.SocketIds != null && item.SocketCapacity > item.SocketIds.Length)
					{
						// Reached only when the found item has free socket room, e.g.
						// SocketCapacity 3 with 2 ids; at 3 with 3 ids, or with null SocketIds,
						// slot 1 is emptied instead.
						GameActionSender.GetInstance().SendSixFieldsE(this.Mode, 0, AutoUpgradePanel.ItemSlots[0].ItemId2, AutoUpgradePanel.ItemSlots[1].Kind, 0);
					}
					else
					{
						AutoUpgradePanel.ItemSlots[1] = null;
					}
				}
			}
			break;
		}
		}
	}

	private void InitializeHints()
	{
		this.BackgroundImage = LoadedImage.LoadTeamMemberImage("Chạm vào đây nếu bạn muốn di chuyển");
		this.HoverImage = LoadedImage.LoadPartyImage("Enter how many points you want to add.");
	}

	/// <summary>
	/// Counts calls while not animating. Once FrameTimer reaches TextStyle.AnimationDelay, the
	/// background is drawn once and IsAnimating latches, after which each call only holds
	/// FrameTimer at 1.
	/// </summary>
	public void AdvanceProgress()
	{
		if (!this.IsAnimating)
		{
			this.FrameTimer += 1;
			if (this.FrameTimer >= TextStyle.AnimationDelay)
			{
				this.IsAnimating = true;
				this.DrawBackground();
			}
		}
		else
		{
			this.FrameTimer = 1;
		}
	}

	/// <summary>
	/// Linear scan of Actor.EventList that returns on the first GameItem of Kind 7 with the given
	/// id and at least minStars stars; an empty list gives false.
	/// </summary>
	public bool HasPendingMatch(short itemId, int minStars)
	{
		for (int i = 0; i < Actor.EventList.CountNullSafe(); i++)
		{
			GameItem item = (GameItem)Actor.EventList.LookupAt(i);
			if (item != null && item.ItemId2 == itemId && item.Kind == 7 && item.Stars >= minStars)
			{
				return true;
			}
		}
		return false;
	}


	public void HandleTouch()
	{
		bool flag = true;
		// The hit box is shifted from the touch origin by -93 and -50 and is 124 shorter than
		// TouchHeight.
		if (GameClient.IsMouseInArea(this.TouchX - 93, this.TouchY - 50, this.TouchWidth, this.TouchHeight - 124))
		{
			// IsDragging != true is its negation, so each hit toggles the flag. Switching it off
			// also resets AutoUpgradeEnabled and ActiveSlot through ClearInput.
			AutoUpgradePanel.IsDragging = (AutoUpgradePanel.IsDragging != flag);
			if (!AutoUpgradePanel.IsDragging)
			{
				AutoUpgradePanel.ClearInput();
			}
			// The client-wide drag flag is set on every hit, whichever way the toggle went.
			GameClient.IsDragging = true;
		}
	}

	public static void ResetInput()
	{
		AutoUpgradePanel.IsDragging = false;
		AutoUpgradePanel.AutoUpgradeEnabled = false;
		// -1 means no slot is active.
		AutoUpgradePanel.ActiveSlot = -1;
	}

	public static void ClearInput()
	{
		AutoUpgradePanel.IsDragging = false;
		AutoUpgradePanel.AutoUpgradeEnabled = false;
		AutoUpgradePanel.ActiveSlot = -1;
	}

	public static void InitializeStatics()
	{
		AutoUpgradePanel.IsAutoMode = true;
		AutoUpgradePanel.IsLocked = false;
		AutoUpgradePanel.ActiveSlot = -1;
		// An empty array rather than null, so its Length is 0 from the start.
		AutoUpgradePanel.ActiveTiles = new GameItem[0];
	}

	public void ResumeScene()
	{
		base.UpdateSprites();
	}

	public void QueueCommand2(short kind, int count, int x, int y, int targetX, int targetY)
	{
		// count is cast to sbyte, so values outside -128..127 wrap, e.g. 128 becomes -128.
		BossAttack attack = new BossAttack(kind, (sbyte)count, x, y, targetX, targetY, 1, null);
		this.EffectQueue.QueueItem(attack);
	}

	public void SetPendingTiles(GameItem[] tiles)
	{
		// The array reference is stored in a static field shared by all panels, so UpdateState's
		// later writes to its entries also show through the caller's array.
		AutoUpgradePanel.ItemSlots = tiles;
		this.ItemCursor = 1;
	}

	public void ApplyLayout(int layoutLeft, int layoutTop, int gold, int layoutHeight)
	{
		// All four values go to static fields shared by every panel instance.
		AutoUpgradePanel.LayoutLeft = layoutLeft;
		AutoUpgradePanel.LayoutTop = layoutTop;
		AutoUpgradePanel.Gold = gold;
		AutoUpgradePanel.LayoutHeight = layoutHeight;
	}

	public virtual ObjectList ProcessSelection()
	{
		ObjectList result = null;
		// If no item sits at SelectedIndex, SelectedItem keeps its earlier value and that item's
		// list is still returned.
		GameItem item = (GameItem)this.TileList.FetchAt(this.SelectedIndex);
		if (item != null)
		{
			// Mode 28 only records the tapped item and returns null, skipping the button and cost
			// updates.
			if (this.Mode == 28)
			{
				this.SelectedItem = item;
				return null;
			}
			this.SelectedItem = item;
			this.ActionButton.Name = Strings.Select;
			this.ActionButton.Index = 1;
			// The button reads Select by default and switches to Unselect when IsSlotFree2 is true
			// for the item's id and kind.
			if (this.IsSlotFree2(this.SelectedItem.ItemId2, this.SelectedItem.Kind))
			{
				this.ActionButton.Name = Strings.Unselect;
				this.ActionButton.Index = 1;
			}
		}
		if (this.SelectedItem != null)
		{
			result = this.SelectedItem.CreateNullList();
		}
		// Modes -13 and -76 recompute the cost on every call, even when nothing was selected.
		if (this.Mode == -13 || this.Mode == -76)
		{
			this.UpdateCost();
		}
		return result;
	}
}
