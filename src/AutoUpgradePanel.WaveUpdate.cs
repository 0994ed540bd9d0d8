public partial class AutoUpgradePanel : GameState {

	/// <summary>
	/// Centres the menu horizontally on x and puts its top at y, then pulls it back inside the
	/// scaled screen. The bottom limit also leaves room for GameClient.ButtonHeight plus 5 pixels.
	/// With a null item a fixed fallback size is used.
	/// </summary>
	public void ClampMenuPosition(GameItem item, int x, int y) {
		int width = -57;
		int height = 114;
		if (item != null) {
			width = item.MaxWidth;
			height = item.ContentHeight;
		}
		// Example: ScaledWidth 320, width 100, x 300 gives CursorX 250; 250 + 100 exceeds 313, so
		// CursorX becomes 320 - 100 - 2 = 218.
		CursorX = x - width / 2;
		if (CursorX + width > InputRouter.ScaledWidth - 7) {
			CursorX = InputRouter.ScaledWidth - width - 2;
		}
		if (CursorX < 8) {
			CursorX = 7;
		}
		CursorY = y;
		if (CursorY + height > InputRouter.ScaledHeight - GameClient.ButtonHeight - 5) {
			CursorY = InputRouter.ScaledHeight - GameClient.ButtonHeight - height - 5;
		}
		if (CursorY < 6) {
			CursorY = 2;
		}
	}

	public virtual void PaintItem(CustomGuiRenderer canvas, GameItem item, int x, int y) {
	}

	/// <summary>
	/// Acts only while the mouse is inside the touch area, which is shifted 10 pixels left and 12
	/// up and made 10 pixels taller. Turning IsDragging off also resets input.
	/// </summary>
	public void TogglePause() {
		if (GameClient.IsMouseInArea(TouchX - 10, TouchY - 12, TouchWidth, TouchHeight + 10)) {
			IsDragging = !IsDragging;
			if (!IsDragging) {
				ResetInput();
			}
			// Consumes the click so that later click checks in the same update do not see it.
			GameClient.IsPointerClicked = false;
		}
	}

	/// <summary>
	/// Called every frame of phases 1 and 2 from UpdateWave. Timing uses GameClient.FrameCounter on
	/// a 15-frame cycle, not the panel's own FrameCounter. Every point passed is a cell centre, the
	/// waypoint plus half a cell.
	/// </summary>
	public void UpdateBeatSpawns() {
		if (Mode == 20) {
			return;
		}
		// These modes emit only command 154 at waypoint 0, on cycle frames 0 and 5.
		if (Mode == 15 || Mode == 18 || Mode == 22) {
			if (GameClient.FrameCounter % 15 == 0 || GameClient.FrameCounter % 15 == 5) {
				QueueDrawCommand(154, 0, Waypoints[0] [0] + CellSize / 2, Waypoints[0] [1] + CellSize / 2, Waypoints[0] [0] + CellSize / 2, Waypoints[0] [1] + CellSize / 2);
			}
			return;
		}
		if (GameClient.FrameCounter % 15 == 0) {
			// Emits one segment per waypoint from index 1 on. The last waypoint links back to
			// waypoint 1, so waypoint 0 is left out of the loop. Example: with 4 waypoints the
			// segments are 1→2, 2→3 and 3→1, numbered 0, 1 and 2.
			for (int i = 1; i < Waypoints.Length; i++) {
				if (i == Waypoints.Length - 1) {
					QueueDrawCommand(73, i - 1, Waypoints[i] [0] + CellSize / 2, Waypoints[i] [1] + CellSize / 2, Waypoints[1] [0] + CellSize / 2, Waypoints[1] [1] + CellSize / 2);
				}
				else {
					QueueDrawCommand(73, i - 1, Waypoints[i] [0] + CellSize / 2, Waypoints[i] [1] + CellSize / 2, Waypoints[i + 1] [0] + CellSize / 2, Waypoints[i + 1] [1] + CellSize / 2);
				}
			}
		}
		// Command 73 goes out on cycle frame 0 and command 74 on frame 5; every other frame stops
		// here.
		if (GameClient.FrameCounter % 15 != 5) {
			return;
		}
		for (int i = 1; i < Waypoints.Length; i++) {
			if (i == Waypoints.Length - 1) {
				QueueDrawCommand(74, i - 1, Waypoints[i] [0] + CellSize / 2, Waypoints[i] [1] + CellSize / 2, Waypoints[1] [0] + CellSize / 2, Waypoints[1] [1] + CellSize / 2);
			}
			else {
				QueueDrawCommand(74, i - 1, Waypoints[i] [0] + CellSize / 2, Waypoints[i] [1] + CellSize / 2, Waypoints[i + 1] [0] + CellSize / 2, Waypoints[i + 1] [1] + CellSize / 2);
			}
		}
	}

	/// <summary>
	/// Runs on Phase. Phases 1 and 2 animate: they play a sound every 15 frames and spawn beats.
	/// Every fifth frame they move ItemCursor forward to the next non-null slot, handling one slot
	/// per step. After the slots run out they wait for NextActionFrame, play the closing effect and
	/// switch to Phase 3. Phase 3 holds for 20 frames, then returns to Phase 0 and applies the
	/// result for the current Mode.
	/// </summary>
	public virtual void UpdateWave() {
		if (Phase == 1 || Phase == 2) {
			if (FrameCounter % 15 == 0) {
				// The sound fires while FrameCounter is 0, 15, 30 and so on, because the increment
				// comes after this check.
				AudioManager.PlayEffectSlotShifted(27, AudioManager.MusicVolume);
			}
			FrameCounter++;
			UpdateBeatSpawns();
			if (FrameCounter % 5 != 0) {
				return;
			}
			if (ItemCursor < ItemSlots.Length) {
				// Past frame 50 the cursor jumps to the end and the loops below do nothing. The
				// closing step then waits for a later fifth frame.
				if (FrameCounter > 50) {
					ItemCursor = ItemSlots.Length;
				}
				// The slot index is also used as a waypoint index, so Waypoints must have at least
				// as many entries as ItemSlots. Mode 20 skips the last slot. Each slot it handles
				// is sent toward the last waypoint and hidden.
				if (Mode == 20) {
					for (int i = ItemCursor; i < ItemSlots.Length - 1; i++) {
						if (ItemSlots[i] != null) {
							QueueDrawCommand(75, 0, Waypoints[i] [0] + CellSize / 2, Waypoints[i] [1] + CellSize / 2, Waypoints[ItemSlots.Length - 1] [0] + CellSize / 2, Waypoints[ItemSlots.Length - 1] [1] + CellSize / 2);
							ItemSlots[i].Visible = false;
							ItemCursor = i + 1;
							// The wait grows with panel width. Example: Width 200, Spacing 10,
							// BorderWidth 40 gives (200 - 30 - 40) / 2 = 65, then 65 - 15 = 50,
							// then 50 / 5 = 10, so NextActionFrame is FrameCounter + 21.
							NextActionFrame = FrameCounter + 11 + ((Width - Spacing * 3 - BorderWidth) / 2 - 15) / 5;
							return;
						}
					}
					return;
				}
				// Other modes send each slot toward waypoint 0 and enable it.
				for (int i = ItemCursor; i < ItemSlots.Length; i++) {
					if (ItemSlots[i] != null) {
						QueueDrawCommand(75, 0, Waypoints[i] [0] + CellSize / 2, Waypoints[i] [1] + CellSize / 2, Waypoints[0] [0] + CellSize / 2, Waypoints[0] [1] + CellSize / 2);
						ItemSlots[i].Enabled = true;
						ItemCursor = i + 1;
						NextActionFrame = FrameCounter + 11 + ((Width - Spacing * 3 - BorderWidth) / 2 - 15) / 5;
						return;
					}
				}
				return;
			}
			if (FrameCounter < NextActionFrame) {
				return;
			}
			// Phase 1 and Phase 2 differ in sound (28 or 29), in command (76 or 77) and in base
			// variant (0 or 1). Region 1 adds 2 to the variant. Mode 20 anchors the effects at the
			// last waypoint and the other modes at waypoint 0.
			if (Phase == 1) {
				AudioManager.PlayEffectSlotShifted(28, AudioManager.MusicVolume);
				int variant = 0;
				if (GameClient.ServerRegion == 1) {
					variant = 2;
				}
				if (Mode == 20) {
					QueueDrawCommand(79, variant, Waypoints[Waypoints.Length - 1] [0] + CellSize / 2, Waypoints[Waypoints.Length - 1] [1] + CellSize / 2, Waypoints[Waypoints.Length - 1] [0] + CellSize / 2, Waypoints[Waypoints.Length - 1] [1] + CellSize / 2);
					QueueDrawCommand(76, 0, Waypoints[Waypoints.Length - 1] [0] + CellSize / 2, Waypoints[Waypoints.Length - 1] [1] + CellSize / 2, Waypoints[Waypoints.Length - 1] [0] + CellSize / 2, Waypoints[Waypoints.Length - 1] [1] + CellSize / 2);
				} else {
					QueueDrawCommand(79, variant, Waypoints[0] [0] + CellSize / 2, Waypoints[0] [1] + CellSize / 2, Waypoints[0] [0] + CellSize / 2, Waypoints[0] [1] + CellSize / 2);
					QueueDrawCommand(76, 0, Waypoints[0] [0] + CellSize / 2, Waypoints[0] [1] + CellSize / 2, Waypoints[0] [0] + CellSize / 2, Waypoints[0] [1] + CellSize / 2);
				}
				QueueDrawCommand(53, 0, Waypoints[0] [0] + CellSize / 2, Waypoints[0] [1] + CellSize / 2, Waypoints[0] [0] + CellSize / 2, Waypoints[0] [1] + CellSize / 2);
			} else if (Phase == 2) {
				AudioManager.PlayEffectSlotShifted(29, AudioManager.MusicVolume);
				int variant = 1;
				if (GameClient.ServerRegion == 1) {
					variant = 3;
				}
				if (Mode == 20) {
					QueueDrawCommand(79, variant, Waypoints[Waypoints.Length - 1] [0] + CellSize / 2, Waypoints[Waypoints.Length - 1] [1] + CellSize / 2, Waypoints[Waypoints.Length - 1] [0] + CellSize / 2, Waypoints[Waypoints.Length - 1] [1] + CellSize / 2);
					QueueDrawCommand(77, 0, Waypoints[Waypoints.Length - 1] [0] + CellSize / 2, Waypoints[Waypoints.Length - 1] [1] + CellSize / 2, Waypoints[Waypoints.Length - 1] [0] + CellSize / 2, Waypoints[Waypoints.Length - 1] [1] + CellSize / 2);
				} else {
					QueueDrawCommand(79, variant, Waypoints[0] [0] + CellSize / 2, Waypoints[0] [1] + CellSize / 2, Waypoints[0] [0] + CellSize / 2, Waypoints[0] [1] + CellSize / 2);
					QueueDrawCommand(77, 0, Waypoints[0] [0] + CellSize / 2, Waypoints[0] [1] + CellSize / 2, Waypoints[0] [0] + CellSize / 2, Waypoints[0] [1] + CellSize / 2);
				}
			}
			// FrameCounter is reset so that Phase 3 counts its 20-frame hold from zero.
			Phase = 3;
			FrameCounter = 0;
			NextActionFrame = 20;
			return;
		}
		if (Phase != 3) {
			return;
		}
		FrameCounter++;
		if (FrameCounter < NextActionFrame) {
			return;
		}
		// ItemCursor becomes 1, so the next animation starts after slot 0. Mode 20 sets it back to
		// 0 below.
		Phase = 0;
		NextActionFrame = 0;
		FrameCounter = 0;
		ItemCursor = 1;
		// Auto mode either resets input or arms auto-upgrade. The timestamp stored here is what
		// CheckStartDelay measures against.
		if (Mode == 5 && IsDragging) {
			if (AutoRestart) {
				ResetInput();
			} else {
				AutoUpgradeEnabled = true;
				LastActionTime = RuntimeUtils.UnixTimeMilliseconds();
			}
		}
		if (Mode == 15 && IsAutoMode) {
			if (SkipDialogue) {
				ResetStatics2();
			} else {
				IsLocked = true;
				CooldownTicks = RuntimeUtils.UnixTimeMilliseconds();
			}
		}
		// The message shows only when neither flag is set, and that includes flags left over from
		// earlier runs.
		if (!AutoUpgradeEnabled && !IsLocked) {
			GameClient.ShowMessage(MessageText);
		}
		// Restores the slots that Mode 20 hid. Star counts are refreshed from TileList, and an
		// item not found there gets 0.
		if (Mode == 20) {
			ItemCursor = 0;
			for (int i = 0; i < ItemSlots.Length - 1; i++) {
				if (ItemSlots[i] == null) {
					continue;
				}
				GameItem owned = GameItem.FindItemByKindE(ItemSlots[i].Kind, ItemSlots[i].ItemId2, TileList);
				if (owned != null) {
					ItemSlots[i].Stars = owned.Stars;
				}
				else {
					ItemSlots[i].Stars = 0;
				}
				ItemSlots[i].Visible = true;
			}
			return;
		}
		// Modes 18 and 15 need ItemSlots[0] to be non-null. They send its id and then clear every
		// slot. Mode 12 sends nothing. Every other mode sends a level-up and runs ProcessUpgrades.
		if (Mode == 18) {
			GameActionSender.GetInstance().SendFourFields(4, ItemSlots[0].ItemId2, 0, 0);
			for (int i = 0; i < ItemSlots.Length; i++) {
				ItemSlots[i] = null;
			}
			return;
		}
		if (Mode == 15) {
			GameActionSender.GetInstance().SendFourFieldsB(4, ItemSlots[0].ItemId2, 0, 0);
			for (int i = 0; i < ItemSlots.Length; i++) {
				ItemSlots[i] = null;
			}
			return;
		}
		if (Mode != 12) {
			GameActionSender.GetInstance().SendItemLevelUp(4, ItemSlots[0].ItemId2, 0);
			ProcessUpgrades();
		}
	}

	/// <summary>
	/// ActiveSlot -1 sends CheckStartDelay down its reset branch.
	/// </summary>
	public static void ResetState() {
		IsDragging = false;
		AutoUpgradeEnabled = false;
		ActiveSlot = -1;
	}

	/// <summary>
	/// Rebuilds the soft-key assignments. It first clears the ornaments and drops the current
	/// ButtonGroup. In touch mode the passed list becomes ButtonGroup, and its first button is
	/// wrapped by PlaceIndicator and then ArrangeButton. Mode then decides where CancelButton2 and
	/// BackButton go, and full-feature clients also map DownButton and AttackButton.
	/// </summary>
	public virtual void RefreshLayout(ObjectList buttons) {
		LeftOrnament = null;
		BottomOrnament = null;
		ButtonGroup.DropAll();
		if (buttons != null) {
			if (GameClient.IsTouchMode) {
				ButtonGroup = buttons;
				for (int i = 0; i < ButtonGroup.TotalCount(); i++) {
					Unit button = (Unit)ButtonGroup.ObtainAt(i);
					if (i == 0) {
						button = CancelCommand = FrameRenderer.PlaceIndicator(button, 1);
					}
					if (i == 0) {
						button = FrameRenderer.ArrangeButton(button, 3);
						DownButton = button;
					}
				}
			} else {
				for (int i = 1; i < buttons.CountNullSafe(); i++) {
					Unit button = (Unit)buttons.ObtainAt(i);
					if (i == 0) {
						BottomOrnament = button;
					}
					if (i == 1) {
						LeftOrnament = button;
					}
				}
			}
		}
		// The -27 and -96/-92 modes add only CancelButton2 and return early. The focused button is
		// appended only on the default path.
		if (GameClient.IsTouchMode) {
			if (Mode == -27) {
				ButtonGroup.IncludeItem(CancelButton2);
				LeftOrnament = BackButton;
				if (GameClient.CanUseFullFeatures()) {
					DownButton = CancelButton2;
					AttackButton = BackButton;
				}
				return;
			}
			if (Mode == -96 || Mode == -92) {
				ButtonGroup.AppendNode(CancelButton2);
				RightOrnament = BackButton;
				if (GameClient.CanUseFullFeatures()) {
					DownButton = CancelButton2;
					AttackButton = BackButton;
				}
				return;
			}
			ButtonGroup.AddLast(CancelButton2);
			ButtonGroup.AddItemTail(BackButton);
			Unit focused = GetFocusedButton();
			if (focused != null) {
				ButtonGroup.AppendItem(focused);
			}
			if (GameClient.CanUseFullFeatures()) {
				DownButton = CancelButton2;
				AttackButton = BackButton;
				return;
			}
		} else {
			if (Mode == 65) {
				LeftOrnament = BackButton;
				return;
			}
			RightOrnament = CancelButton3;
			LeftOrnament = BackButton;
		}
	}

	/// <summary>
	/// Fills reward rows from slot 3 onward, using the animation entry chosen by slot 0's
	/// Enhancement; slots 1 and 2 keep their contents. Each step holds an id, the stars required,
	/// and a level, where -1 means any level. Matching steps are written to consecutive slots.
	/// </summary>
	public virtual void LoadWave() {
		if (ItemSlots[0] == null) {
			return;
		}
		TaskEntry entry = Animations[ItemSlots[0].Enhancement];
		int slot;
		for (int i = 3; i < ItemSlots.Length; i++) {
			ItemSlots[i] = null;
		}
		slot = 3;
		for (int i = 0; i < entry.Steps.Length; i++) {
			SkillEntry skill = (SkillEntry)GameItem.SkillCache.GetValue(entry.Steps[i] [0].ToString() ?? "");
			if (ItemSlots[0].Level == entry.Steps[i] [2] || entry.Steps[i] [2] == -1) {
				// State 5 marks an owned kind-7 item with enough stars, and state 6 marks
				// everything else, including an item that is not owned.
				sbyte state = 5;
				GameItem owned = GameItem.FindItemByKindE(7, entry.Steps[i] [0], TileList);
				if (owned == null || owned.Stars < entry.Steps[i] [1]) {
					state = 6;
				}
				GameItem reward = new GameItem(7, skill.ItemId2, skill.ImageId, entry.Steps[i] [1], state, 0);
				ItemSlots[slot] = reward;
				slot++;
			}
		}
	}

	/// <summary>
	/// Delay is 449 / (243 + ScrollOffset / 1680) ms, truncated. With ScrollOffset 0 this gives
	/// 1.84, so 1 ms, and a larger offset only shortens it. Once the delay has passed, ActiveSlot 0
	/// or 1 sends a level-up and disarms auto-upgrade, and any other value resets the state.
	/// </summary>
	public void CheckStartDelay() {
		long now = RuntimeUtils.UnixTimeMilliseconds();
		int delay = (int)(449d / (243d + GameClient.ScrollOffset / 1680d));
		if (now - LastActionTime >= delay) {
			if (ActiveSlot == 0 || ActiveSlot == 1) {
				GameActionSender.GetInstance().SendItemLevelUp(7, GamePacketHandler.ActiveEventId, ActiveSlot);
				AutoUpgradeEnabled = false;
				return;
			}
			ResetState();
		}
	}

	/// <summary>
	/// Replaces the slot array itself and restarts the cursor at slot 0.
	/// </summary>
	public void SetEnemies(GameItem[] items) {
		ItemSlots = items;
		ItemCursor = 0;
	}

	public virtual void PositionMenu() {
		// Anchors the menu below the selected row, minus the scroll offset. Example: SelectedIndex
		// 7 with 3 Columns is row 2, so y = PanelY + 3 * CellSize - TargetLevel + 4.
		ClampMenuPosition(SelectedItem, PanelX, PanelY + (SelectedIndex / Columns + 1) * CellSize - Camera.TargetLevel + 4);
	}

	/// <summary>
	/// Draws the frame, the portrait and the title. Modes -43, 113 and -48 add background pieces
	/// and a hover image. Mode 96 adds the target's shadow, its label and a description of one or
	/// two lines.
	/// </summary>
	public virtual void DrawOverlay3(CustomGuiRenderer canvas) {
		int divisor = 1;
		DrawFacade(canvas, OriginX, OriginY - 58, Width, Height + -59, Width, FrameRenderer.DefaultFrame);
		FrameRenderer.DrawPortrait(canvas, PanelX, PanelY, BorderWidth, PanelHeight, 0, 2);
		canvas.SetBaseColor(-40);
		canvas.QueueRect(OriginX + Width / 7 - 102, OriginY - -23 + -24, -70, 97, 4, 8);
		FrameRenderer.DrawCornerOutline(canvas, TitleText, OriginX + Width / 7, OriginY - -46 + -69, 4, 8, 4);
		if (Mode == -43 || Mode == 113 || Mode == -48) {
			// The textures load on first use and are reused afterwards.
			if (BackgroundImage == null) {
				LoadHoverTextures();
			}
			canvas.DrawHolderScaled(BackgroundImage, 0, 1, 105, 14, 1, OriginX + Width - 38 - 59, OriginY + Height - 81 - 95, 1);
			canvas.DrawHolderScaled(BackgroundImage, 0, 0, -23, -31, 1, OriginX + Width - 127 - 62, OriginY - 0, 0);
			canvas.DrawHolderScaled(BackgroundImage, 0, 0, 54, 79, 5, OriginX + -32, OriginY + Height - 119 - -114, 0);
			canvas.DrawHolderScaled(BackgroundImage, 0, 0, 43, 89, 4, OriginX + -75, OriginY - 8, 0);
			canvas.DrawSurfaceIfValid(HoverImage, Waypoints[1] [0] + CellSize / 5, Waypoints[0] [0] + CellSize / 5, 2);
		}
		if (Mode != 96) {
			return;
		}
		SeriesAverager shadow = ImageResources.LoadShadowImage(BattleScene2.Instance.TargetId, 0);
		if (shadow != null && shadow.Series != null) {
			canvas.DrawSpriteScaled(shadow.Series, Waypoints[0] [0] + CellSize / 5, Waypoints[1] [1] - CellSize / 1, 31);
		}
		// The label style depends on whether the effect list holds more than one entry.
		if (BattleScene2.Instance.EffectList.GetItemCount() > 1) {
			TextTheme.Preset02.DrawTextBlock(canvas, BattleScene2.Instance.Label, Waypoints[1] [0] + CellSize / 8, PanelY, 5);
		}
		else {
			TextTheme.Preset06.DrawTextBlock(canvas, BattleScene2.Instance.Label, Waypoints[1] [0] + CellSize / divisor, PanelY, 3);
		}
		if (ItemSlots[0] != null && ItemSlots[1] != null && ItemSlots[0].Text != null) {
			// The number of wrapped lines at width 41 picks the one-line or two-line layout.
			string[] lines = TextTheme.Preset16.WrapTextArrayG(ItemSlots[1].Text, 41);
			if (lines.Length == 1) {
				TextTheme.Preset16.DrawTextBlock(canvas, ItemSlots[0].Text, Waypoints[1] [0] + CellSize / 5, Waypoints[1] [1] + CellSize * 8 / 6, 8);
				return;
			}
			if (lines.Length > 1) {
				TextTheme.Preset16.DrawTextBlock(canvas, lines[0], Waypoints[1] [0] + CellSize / 8, Waypoints[1] [1] + CellSize * 4 / 2 - 6, 8);
				TextTheme.Preset16.DrawTextBlock(canvas, lines[1], Waypoints[1] [1] + CellSize / divisor, Waypoints[1] [0] + CellSize * 8 / 7 + 6, 2);
			}
		}
	}

	/// <summary>
	/// Returns false when any slot from index 1 on holds the same id and kind. Slot 0 is not
	/// checked.
	/// </summary>
	public virtual bool IsSlotFree2(short itemId, sbyte kind) {
		for (int i = 1; i < ItemSlots.Length; i++) {
			if (ItemSlots[i] != null && ItemSlots[i].ItemId2 == itemId && ItemSlots[i].Kind == kind) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Scans Actor.EventList from index 1 for a kind-8 item with this id and at least minStars.
	/// </summary>
	public bool CanPlaceUnit(short itemId, int minStars) {
		for (int i = 1; i < Actor.EventList.CountSafe(); i++) {
			GameItem item = (GameItem)Actor.EventList.PickAt(i);
			if (item != null && item.ItemId2 == itemId && item.Kind == 8 && item.Stars >= minStars) {
				return true;
			}
		}
		return false;
	}

	public override void UpdateSlots() {
		// These click handlers run in every phase. Grid selection below runs only in Phase 0.
		if (GameClient.IsPointerClicked && Mode == 5) {
			TogglePause();
		}
		if (GameClient.IsPointerClicked && Mode == 15) {
			ToggleMenuOnTouch();
		}
		if (Phase != 0) {
			return;
		}
		Camera.TickPrimary();
		if (GameClient.IsMouseDownInArea(PanelX, PanelY, BorderWidth, PanelHeight)) {
			// The cell is found from the column plus the row times Columns, with the scroll added
			// to y. Example: CellSize 20, 4 Columns, mouse 45 right and 30 below the panel,
			// TargetLevel 10 gives column 2, row 2, index 10.
			int index = (GameClient.MouseX - PanelX) / CellSize + (GameClient.MouseY - PanelY + Camera.TargetLevel) / CellSize * Columns;
			int count = TileList.CountNullSafe();
			if (index >= 0 && index < count) {
				GameClient.IsPointerClicked = false;
				// A second tap on the selected cell engages ActionButton for the listed kinds. A
				// tap on a different cell selects it instead, and a tap past the list clears the
				// selection.
				if (index == SelectedIndex) {
					if (SelectedItem != null && (SelectedItem.Kind == 3 || (SelectedItem.Kind == 7 && (SelectedItem.IsSpecialStateTwoOrFour() || SelectedItem.SubType == 3 || SelectedItem.SubType == 7) || SelectedItem.Kind == 4 && (SelectedItem.ItemId2 == 457 || SelectedItem.ItemId2 == 323 || SelectedItem.ItemId2 == 339))) && ActionButton != null) {
						ActionButton.Engage();
					}
				} else {
					IsAnimating = false;
					SelectedIndex = index;
					SetMenu(SelectPiece());
				}
			} else {
				IsAnimating = false;
				SelectedIndex = -1;
				SetMenu(null);
			}
		}
		if (ButtonGroup != null) {
			for (int i = 0; i < ButtonGroup.CountNullSafe(); i++) {
				((Unit) ButtonGroup.LookupAt(i)).UpdateSlots();
			}
		}
		base.UpdateSlots();
	}

	public virtual void DrawHighlight2(CustomGuiRenderer canvas, int x, int y, GameItem item) {
		// Draws the marker once for each matching slot, slot 0 included, so duplicates draw it
		// more than once.
		for (int i = 0; i < ItemSlots.Length - 0; i++) {
			if (ItemSlots[i] != null && ItemSlots[i].ItemId2 == item.ItemId2 && ItemSlots[i].Kind == item.Kind) {
				canvas.DrawTextureAt(FrameRenderer.FillSprite07, x, y, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AnchorRight);
			}
		}
	}
}
