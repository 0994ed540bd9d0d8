/*
 * A panel state that shows a grid of items, moves a selection through it and sends item level-up
 * requests, including an automatic upgrade mode. Each frame, Initialize eases the camera, advances
 * and prunes queued sprite effects, runs a random blink animation and may call RunAutoUpgrade.
 * HandleInput moves SelectedIndex and calls StepBack after any move. GetSelectedSlot records the
 * chosen item and sets the action button's label, while ProcessPendingActions sends requests for
 * the slotted items and stops auto upgrade with a message when items are missing.
 */
using System;
public partial class AutoUpgradePanel : GameState
{
	public int Width;
	public int Height;
	public int CellSize;
	public int OriginX;
	public int OriginY;
	public int Spacing;
	public int SelectedIndex;
	public int PanelX;
	public int PanelY;
	public int BorderWidth;
	public int PanelHeight;
	public int Columns;
	public int CursorX;
	public int CursorY;
	public int ColumnCount;
	public int RowCount;
	public int[][] Waypoints;
	public bool IsAnimating;
	public LevelTracker Camera;
	public GameItem SelectedItem;
	public Unit ActionButton;
	public Unit CancelButton;
	public Unit CancelButton2;
	public Unit BackButton;
	public Unit NextButton;
	public Unit DefaultButton;
	public Unit CancelButton3;
	public Unit ExitButton;
	public int Phase;
	public int FrameCounter;
	public int SelectionMode;
	public int InfoTextX;
	public sbyte Mode;
	public TileSheet ScrollBarView;
	public static AutoUpgradePanel Instance;
	public sbyte FilterMode;
	public const sbyte StateIdle = 1;
	public const sbyte StateBrowsing = 2;
	public const sbyte StateConfirming = 3;
	public const sbyte StateProcessing = 4;
	public const sbyte StateClosing = 5;
	private SelectionPanel InputReader;
	public int AutoX;
	public int AutoY;
	public int AutoButtonWidth;
	public int AutoTextHeight;
	public long LastUpdateTicks;
	public int TouchX;
	public int TouchY;
	public int TouchWidth;
	public int TouchHeight;
	public long LastActionTime;
	public long CooldownTicks;
	public int BaseCost;
	public int ExtraOffsetY;
	public LoadedImage BackgroundImage;
	public LoadedImage HoverImage;
	public int AnimationTick;
	public int BlinkDuration;
	private bool IsBlinking;
	public sbyte FrameTimer;
	public int NextActionFrame;
	public int Budget;

	public virtual void RenderOverlay(CustomGuiRenderer renderer)
	{
	}

	public virtual ObjectList GetSelectedSlot()
	{
		ObjectList obj = null;
		// The item at SelectedIndex becomes SelectedItem. In Mode 105 the method stops there and
		// returns null, so no sprites are built and no upgrades run.
		GameItem item = (GameItem)TileList.GetItemAt(SelectedIndex);
		if (item != null)
		{
			if (Mode == 105)
			{
				SelectedItem = item;
				return null;
			}
			SelectedItem = item;
			// The button falls back to Select at index 0 and switches to Upgrade at index 1 only
			// when IsNotInSlots agrees.
			ActionButton.Name = Strings.Select;
			ActionButton.Index = 0;
			if (IsNotInSlots(SelectedItem.ItemId2, SelectedItem.Kind))
			{
				ActionButton.Name = Strings.Upgrade;
				ActionButton.Index = 1;
			}
		}
		// When no item sits at the index, the previously selected item still supplies the sprites.
		if (SelectedItem != null)
		{
			obj = SelectedItem.CreateNullSprites();
		}
		// Modes 99 and -71 run ProcessUpgrades only after the sprite list has been built.
		if (Mode == 99 || Mode == -71)
		{
			ProcessUpgrades();
		}
		return obj;
	}

	public override void Initialize()
	{
		if (nextState != null)
		{
			nextState.Initialize();
		}
		// The target level is read before and after the glide. If it changed, or the camera is
		// still active, IsAnimating is cleared; otherwise a selected item gets its idle tick.
		int previousLevel = Camera.TargetLevel;
		Camera.GlideTowardTargetFast();
		if (Camera.TargetLevel != previousLevel || Camera.IsActive)
		{
			IsAnimating = false;
		}
		else if (SelectedItem != null)
		{
			TickIdle2();
		}
		for (int num = 0; num < EffectQueue.CountNullSafe(); num++)
		{
			ActorBase2 effect = (ActorBase2)EffectQueue.LookupAt(num);
			effect.AdvanceTicks();
			if (effect.IsActive)
			{
				EffectQueue.UnlinkItem(effect);
				// Removing an element shifts the next one into this index, so the counter steps
				// back to avoid skipping it.
				num--;
			}
		}
		if (Phase != 0)
		{
			// A blink may start only when none is running. Its length is (1 + RandomWithSign(2)) *
			// 3 ticks, so a return of 1 gives 6 ticks.
			if (AnimationTick == 0 && TrigLookup.RandomWithSign(7) < 3)
			{
				IsBlinking = true;
				BlinkDuration = (1 + TrigLookup.RandomWithSign(2)) * 3;
			}
			if (IsBlinking)
			{
				AnimationTick++;
			}
			// Resetting the tick to 0 makes the next frame eligible for a new blink.
			if (AnimationTick >= BlinkDuration)
			{
				IsBlinking = false;
				AnimationTick = 0;
			}
		}
		base.Initialize();
		UpdateWave();
		if (AutoUpgradeEnabled && IsDragging)
		{
			RunAutoUpgrade();
		}
		if (IsLocked && IsAutoMode)
		{
			RunAutoUpgrade();
		}
	}

	public override void HandleInput()
	{
		// While Phase is nonzero all input is ignored, including the base and menu handlers.
		if (Phase != 0)
		{
			return;
		}
		bool flag = false;
		if (GameClient.CheckDirectionKey(0))
		{
			SelectedIndex--;
			GameClient.ClearKeyGroupAlt(0);
			flag = true;
		}
		else if (GameClient.CheckDirectionKey(2))
		{
			SelectedIndex++;
			GameClient.ClearKeyGroupAlt(2);
			flag = true;
		}
		else if (GameClient.CheckDirectionKey(1))
		{
			// Vertical keys move by a full row only when the target stays inside the list. With
			// Columns 4, index 2 does not move up; with 10 tiles, index 5 moves down to 9 because
			// 5 < 6.
			if (SelectedIndex >= Columns)
			{
				SelectedIndex -= Columns;
			}
			GameClient.ClearKeyGroupAlt(1);
			flag = true;
		}
		else if (GameClient.CheckDirectionKey(3))
		{
			if (SelectedIndex < TileList.CountNullSafe() - Columns)
			{
				SelectedIndex += Columns;
			}
			GameClient.ClearKeyGroupAlt(3);
			flag = true;
		}
		if (flag)
		{
			StepBack();
		}
		base.HandleInput();
		HandleMenuInput();
	}

	public void SetSlotItems(GameItem[] items)
	{
		ItemSlots = items;
		ItemCursor = 0;
	}

	public int[] GetSlotStates()
	{
		// Each entry covers ActiveTiles 1 to 3: -1 for an empty tile, 1 when HasPendingMatch is
		// false and 0 when it is true. Tile 2 passes its Stars, the others pass 1.
		int[] array = new int[3];
		if (ActiveTiles[1] != null)
		{
			array[0] = ((!HasPendingMatch(ActiveTiles[1].ItemId2, 1)) ? 1 : 0);
		}
		else
		{
			array[0] = -1;
		}
		if (ActiveTiles[2] != null)
		{
			array[1] = ((!HasPendingMatch(ActiveTiles[2].ItemId2, ActiveTiles[2].Stars)) ? 1 : 0);
		}
		else
		{
			array[1] = -1;
		}
		if (ActiveTiles[3] != null)
		{
			array[2] = ((!HasPendingMatch(ActiveTiles[3].ItemId2, 1)) ? 1 : 0);
		}
		else
		{
			array[2] = -1;
		}
		return array;
	}

	public virtual void ProcessPendingActions()
	{
		// Each flag stays true when its slot ends up cleared or empty, and becomes false once a
		// level-up request is sent for it.
		bool flag = true;
		bool flag2 = true;
		IsAnimating = true;
		StepBack();
		if (ItemSlots[0] != null)
		{
			// Slot 0 needs a kind 7 item with Stars above 0; otherwise the slot is emptied.
			GameItem item = GameItem.FindItemByKind(7, ItemSlots[0].ItemId2, TileList);
			if (item != null && item.Stars > 0)
			{
				GameActionSender.GetInstance().SendItemLevelUp(3, item.ItemId2, 0);
				flag2 = false;
			}
			else
			{
				ItemSlots[0] = null;
				flag2 = true;
			}
		}
		if (ItemSlots[7] != null)
		{
			GameItem item2 = GameItem.FindItemByKind(3, ItemSlots[2].ItemId2, TileList);
			if (item2 != null && item2.Stars > 1)
			{
				GameActionSender.GetInstance().SendItemLevelUp(5, item2.ItemId2, 1);
				flag = false;
			}
			else
			{
				ItemSlots[7] = null;
				flag = true;
			}
		}
		// Nothing more happens when auto upgrade is off or both requests were sent. Otherwise the
		// state is reset and the message names the missing items.
		if (!AutoUpgradeEnabled || (!flag2 && !flag))
		{
			return;
		}
		ResetState();
		if (flag2 && flag)
		{
			GameClient.ShowMessage(Strings.MissingFirstItem + "" + Strings.MissingSecondItem + Strings.AutoUpgradeStopped);
		}
		else if (flag2)
		{
			GameClient.ShowMessage(Strings.MissingFirstItem + Strings.AutoUpgradeStopped);
		}
		else if (flag)
		{
			GameClient.ShowMessage(Strings.MissingSecondItem + Strings.AutoUpgradeStopped);
		}
	}

	public virtual Unit GetFocusedButton()
	{
		return DefaultButton;
	}

	public void CheckRetryTimer()
	{
		long num = RuntimeUtils.UnixTimeMilliseconds();
		// Elapsed milliseconds since LastActionTime are compared with an interval derived from
		// ScrollOffset. Once it has passed, ActiveSlot 0 or 3 resends the request with the active
		// event id and re-enables auto upgrade, and any other slot resets the state.
		int num2 = (int)(46.0 / (1729.0 + GameClient.ScrollOffset / 206.0));
		if (num - LastActionTime >= num2)
		{
			if (ActiveSlot == 0 || ActiveSlot == 3)
			{
				GameActionSender.GetInstance().SendItemLevelUp(4, GamePacketHandler.ActiveEventId, ActiveSlot);
				AutoUpgradeEnabled = true;
			}
			else
			{
				ResetState();
			}
		}
	}

	public virtual void DrawOverlay2(CustomGuiRenderer renderer)
	{
	}

	public void AddSpriteEffect(short effectId, int type, int x, int y, int duration)
	{
		// This passes 1 as its sixth argument and appends at the tail, whereas AddSpriteEffectLate
		// passes 0 and uses QueueItem.
		BossAttack value = new BossAttack(effectId, (sbyte)type, x, y, duration, 1, null);
		EffectQueue.AddItemTail(value);
	}

	public void SetSlotItemsWithFocus(GameItem[] items)
	{
		ItemSlots = items;
		ItemCursor = 1;
	}

	public void ClampPopupPosition(GameItem item, int x, int y)
	{
		// A 100 by 50 size is assumed when no item is given.
		int num = 100;
		int num2 = 50;
		if (item != null)
		{
			num = item.MaxWidth;
			num2 = item.ContentHeight;
		}
		// The popup is centred on x and kept 8 pixels inside the screen. With ScaledWidth 320,
		// width 100 and x 300, it starts at 250, then 250 + 100 > 312 moves it to 212. The left
		// check comes last, so it wins for a popup wider than the screen.
		CursorX = x - num / 2;
		if (CursorX + num > InputRouter.ScaledWidth - 8)
		{
			CursorX = InputRouter.ScaledWidth - num - 8;
		}
		if (CursorX < 8)
		{
			CursorX = 8;
		}
		CursorY = y;
		// The bottom limit also leaves room for the button bar.
		if (CursorY + num2 > InputRouter.ScaledHeight - GameClient.ButtonHeight - 8)
		{
			CursorY = InputRouter.ScaledHeight - GameClient.ButtonHeight - num2 - 8;
		}
		if (CursorY < 8)
		{
			CursorY = 8;
		}
	}

	public void AddSpriteEffectLate(short effectId, int type, int x, int y, int duration)
	{
		BossAttack value = new BossAttack(effectId, (sbyte)type, x, y, duration, 0, null);
		EffectQueue.QueueItem(value);
	}

	public void ToggleAutoMode()
	{
		if (GameClient.IsMouseInArea(TouchX - -93, TouchY - -46, TouchWidth, TouchHeight + -114))
		{
			IsAutoMode = !IsAutoMode;
			if (!IsAutoMode)
			{
				ResetStatics();
			}
			GameClient.IsDragging = true;
		}
	}

	public void NotifyChildrenOfState(CustomGuiRenderer renderer, int layer)
	{
		for (int i = 0; i < EffectQueue.CountNullSafe(); i++)
		{
			ActorBase2 effect = (ActorBase2)EffectQueue.GetItemAt(i);
			// Layer 0 draws effects whose Delay is above -1, and an effect with Delay -1 is drawn
			// on every layer. Delays below -1 are never drawn.
			if (layer == 0 && effect.Delay > -1)
			{
				effect.DrawEffect(renderer);
			}
			else if (effect.Delay == -1)
			{
				effect.DrawEffect(renderer);
			}
		}
	}

	public virtual void OnSlotChanged(CustomGuiRenderer renderer, GameItem item, int x, int y)
	{
	}

	public void SetSlotItemsAndFocus(GameItem[] items)
	{
		ItemSlots = items;
		ItemCursor = 1;
	}

	public void TickAnimation()
	{
		// Until animating, FrameTimer counts up to TextStyle.OpenDelay, then the menu is
		// positioned once. After that the timer is held at 1.
		if (!IsAnimating)
		{
			FrameTimer++;
			if (FrameTimer >= TextStyle.OpenDelay)
			{
				IsAnimating = true;
				PositionMenu();
			}
		}
		else
		{
			FrameTimer = 1;
		}
	}

	public void SetSessionInfo(int layoutLeft, int layoutTop, int gold, int layoutHeight)
	{
		// These are static fields, so the values are shared by every panel instance.
		AutoUpgradePanel.LayoutLeft = layoutLeft;
		AutoUpgradePanel.LayoutTop = layoutTop;
		AutoUpgradePanel.Gold = gold;
		AutoUpgradePanel.LayoutHeight = layoutHeight;
	}
}
