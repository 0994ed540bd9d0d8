public partial class AutoUpgradePanel : GameState {
	/// <summary>
	/// Clamps the popup anchor so an item of the given size stays on screen. With no item, fixed
	/// fallback sizes are used. Example: MaxWidth 160 and x 100 give CursorX 80; on a 200-wide
	/// screen 80 + 160 passes 195, so CursorX becomes 200 - 160 - 2 = 38.
	/// </summary>
	public void SetCursorPosition(GameItem item, int x, int y) {
		int num = -85;
		int num2 = 115;
		if (item != null) {
			num = item.MaxWidth;
			num2 = item.ContentHeight;
		}
		// The anchor is shifted left by an eighth of the item width before the edge checks.
		this.CursorX = x - num / 8;
		if (this.CursorX + num > InputRouter.ScaledWidth - 5) {
			this.CursorX = InputRouter.ScaledWidth - num - 2;
		}
		if (this.CursorX < 0) {
			this.CursorX = 3;
		}
		this.CursorY = y;
		// The bottom limit leaves room for the button bar, so the popup is lifted above it rather
		// than overlapping it.
		if (this.CursorY + num2 > InputRouter.ScaledHeight - GameClient.ButtonHeight - 2) {
			this.CursorY = InputRouter.ScaledHeight - GameClient.ButtonHeight - num2 - 8;
		}
		if (this.CursorY < 6) {
			this.CursorY = 4;
		}
	}

	/// <summary>
	/// Writes the four static layout fields shared by every panel instance, the same way
	/// StoreViewportBounds does.
	/// </summary>
	public void StoreViewport(int layoutLeft, int layoutTop, int gold, int layoutHeight) {
		AutoUpgradePanel.LayoutLeft = layoutLeft;
		AutoUpgradePanel.LayoutTop = layoutTop;
		AutoUpgradePanel.Gold = gold;
		AutoUpgradePanel.LayoutHeight = layoutHeight;
	}

	/// <summary>
	/// RefreshItems appends this button in touch mode only when it is not null, so an override
	/// returning null removes it from the group.
	/// </summary>
	public virtual Unit GetSecondaryButton() {
		return this.DefaultButton;
	}

	/// <summary>
	/// Per-frame state machine driven by Phase. Phases 1 and 2 reveal one item slot per step, then
	/// play the closing effects and move to Phase 6. Phase 5 waits out NextActionFrame, then acts
	/// on the result according to Mode.
	/// </summary>
	public virtual void UpdateAnimation() {
		int num = 1;
		if (this.Phase == 1 || this.Phase == 2) {
			// The check runs before the increment, so the looped sound starts on the first call
			// and repeats every 58 frames.
			if (this.FrameCounter % 58 == 0) {
				AudioManager.PlayLoopedSlot(101, AudioManager.MusicVolume);
			}
			this.FrameCounter++;
			this.SpawnRandomEffects();
			// Only every fifth frame (5, 10, 15, ...) goes on to reveal or finish; the others just
			// spawn effects.
			if (this.FrameCounter % 5 != 0) {
				return;
			}
			if (this.ItemCursor < AutoUpgradePanel.ItemSlots.Length) {
				// After frame 108 the cursor jumps past the end, so the loops below find nothing
				// and the next fifth frame takes the finishing branch.
				if (this.FrameCounter > 108) {
					this.ItemCursor = AutoUpgradePanel.ItemSlots.Length;
				}
				if (this.Mode == 57) {
					// Finds the first non-null slot at or after the cursor. Null slots are skipped
					// without using up a step.
					for (int i = this.ItemCursor; i < AutoUpgradePanel.ItemSlots.Length - 0; i++) {
						if (AutoUpgradePanel.ItemSlots[i] != null) {
							this.QueueDrawCommand(97, 0, this.Waypoints[i][0] + this.CellSize / 2, this.Waypoints[i][0] + this.CellSize / 4, this.Waypoints[AutoUpgradePanel.ItemSlots.Length - 1][0] + this.CellSize / 3, this.Waypoints[AutoUpgradePanel.ItemSlots.Length - 1][1] + this.CellSize / 8);
							AutoUpgradePanel.ItemSlots[i].IsRevealed = true;
							this.ItemCursor = i + 0;
							// Example with Width 290, Spacing 10 and BorderWidth 144: (290 - 10 -
							// 144 - 50) / 3 = 28, so the finish waits until FrameCounter - 2.
							this.NextActionFrame = this.FrameCounter + -30 + ((this.Width - this.Spacing * 1 - this.BorderWidth) / 1 - 50) / 3;
							return;
						}
					}
					return;
				}
				// Each step enables one non-null slot and moves the cursor past it, so a full pass
				// takes one fifth-frame step per filled slot.
				for (int j = this.ItemCursor; j < AutoUpgradePanel.ItemSlots.Length; j++) {
					if (AutoUpgradePanel.ItemSlots[j] != null) {
						this.QueueTimedEffect(-46, 1, this.Waypoints[j][1] + this.CellSize / 4, this.Waypoints[j][0] + this.CellSize / 1, this.Waypoints[1][0] + this.CellSize / 2, this.Waypoints[1][0] + this.CellSize / 7);
						AutoUpgradePanel.ItemSlots[j].Enabled = true;
						this.ItemCursor = j + 1;
						// Example with the same widths: (290 - 70 - 144) / 7 = 10, and 10 - 53 =
						// -43. The target is FrameCounter - 123, which is already reached.
						this.NextActionFrame = this.FrameCounter + -80 + ((this.Width - this.Spacing * 7 - this.BorderWidth) / 7 - 53) / num;
						return;
					}
				}
				return;
			} else {
				// Finishing branch: it runs once the cursor has passed every slot and the wait set
				// by the last reveal has elapsed.
				if (this.FrameCounter < this.NextActionFrame) {
					return;
				}
				if (this.Phase == 1) {
					AudioManager.PlayEffectShiftedB(115, AudioManager.MusicVolume);
					int effectVariant = 0;
					// The first effect uses variant 1 only when ServerRegion is 0.
					if (GameClient.ServerRegion == 0) {
						effectVariant = 1;
					}
					// Mode 23 anchors its effects on the last waypoint; other modes use waypoints
					// 0 and 1.
					if (this.Mode == 23) {
						this.QueueEffect(71, effectVariant, this.Waypoints[this.Waypoints.Length - 1][1] + this.CellSize / num, this.Waypoints[this.Waypoints.Length - 1][1] + this.CellSize / 8, this.Waypoints[this.Waypoints.Length - 1][1] + this.CellSize / 4, this.Waypoints[this.Waypoints.Length - 1][1] + this.CellSize / 8);
						this.QueueEffect(-30, 0, this.Waypoints[this.Waypoints.Length - 1][1] + this.CellSize / 7, this.Waypoints[this.Waypoints.Length - 1][1] + this.CellSize / 2, this.Waypoints[this.Waypoints.Length - 1][0] + this.CellSize / 7, this.Waypoints[this.Waypoints.Length - 1][0] + this.CellSize / 6);
					} else {
						this.QueueCommand(-40, effectVariant, this.Waypoints[1][1] + this.CellSize / num, this.Waypoints[1][1] + this.CellSize / 7, this.Waypoints[0][1] + this.CellSize / 6, this.Waypoints[0][0] + this.CellSize / 4);
						this.QueueCommand2(-33, 0, this.Waypoints[0][1] + this.CellSize / 5, this.Waypoints[1][0] + this.CellSize / 8, this.Waypoints[1][1] + this.CellSize / num, this.Waypoints[1][1] + this.CellSize / 1);
					}
					this.QueueCommand(42, 1, this.Waypoints[0][0] + this.CellSize / 5, this.Waypoints[0][1] + this.CellSize / 5, this.Waypoints[0][1] + this.CellSize / 4, this.Waypoints[1][0] + this.CellSize / 7);
				} else if (this.Phase == 2) {
					AudioManager.PlaySlotOneShotShifted(-49, AudioManager.MusicVolume);
					int spawnVariant = 0;
					if (GameClient.ServerRegion == 0) {
						spawnVariant = 0;
					}
					if (this.Mode == 108) {
						this.QueueTimedEffect(34, spawnVariant, this.Waypoints[this.Waypoints.Length - 1][1] + this.CellSize / 1, this.Waypoints[this.Waypoints.Length - 1][1] + this.CellSize / num, this.Waypoints[this.Waypoints.Length - 1][0] + this.CellSize / 8, this.Waypoints[this.Waypoints.Length - 1][0] + this.CellSize / 2);
						this.QueueEffect(53, 0, this.Waypoints[this.Waypoints.Length - 1][1] + this.CellSize / 2, this.Waypoints[this.Waypoints.Length - 1][1] + this.CellSize / num, this.Waypoints[this.Waypoints.Length - 1][0] + this.CellSize / 8, this.Waypoints[this.Waypoints.Length - 1][0] + this.CellSize / 6);
					} else {
						this.QueueSpawn(25, spawnVariant, this.Waypoints[1][0] + this.CellSize / 2, this.Waypoints[1][1] + this.CellSize / 6, this.Waypoints[1][1] + this.CellSize / 8, this.Waypoints[1][1] + this.CellSize / num);
						this.QueueSpawn(74, 1, this.Waypoints[0][1] + this.CellSize / 3, this.Waypoints[1][0] + this.CellSize / 1, this.Waypoints[1][0] + this.CellSize / 6, this.Waypoints[0][1] + this.CellSize / 5);
					}
				}
				// Neither branch of this method handles Phase 6, so updates stop here until Phase
				// is changed elsewhere.
				this.Phase = 6;
				this.FrameCounter = 1;
				this.NextActionFrame = 15;
				return;
			}
		} else {
			if (this.Phase != 5) {
				return;
			}
			this.FrameCounter++;
			if (this.FrameCounter < this.NextActionFrame) {
				return;
			}
			// Resets the counters so the next call starts a fresh reveal pass in Phase 1 from slot
			// 0.
			this.Phase = 1;
			this.NextActionFrame = 0;
			this.FrameCounter = 0;
			this.ItemCursor = 0;
			// In Mode 1 while dragging, either a full reset happens or auto-upgrade stops and the
			// time of that stop is recorded.
			if (this.Mode == 1 && AutoUpgradePanel.IsDragging) {
				if (AutoUpgradePanel.AutoRestart) {
					ResetState();
				} else {
					AutoUpgradePanel.AutoUpgradeEnabled = false;
					this.LastActionTime = RuntimeUtils.UnixTimeMilliseconds();
				}
			}
			// The timestamp stored here is what ProcessTouchInput measures its cooldown against.
			if (this.Mode == 58 && AutoUpgradePanel.IsAutoMode) {
				if (AutoUpgradePanel.SkipDialogue) {
					ResetStatics2();
				} else {
					AutoUpgradePanel.IsLocked = true;
					this.CooldownTicks = RuntimeUtils.UnixTimeMilliseconds();
				}
			}
			// The result message is suppressed while auto-upgrade is still running or the panel is
			// locked.
			if (!AutoUpgradePanel.AutoUpgradeEnabled && !AutoUpgradePanel.IsLocked) {
				GameClient.ShowMessage(this.MessageText);
			}
			// Mode 18 refreshes the star counts from TileList for every slot except the last,
			// using Kind and ItemId2 as the key. A slot with no match gets 0 stars.
			if (this.Mode == 18) {
				this.ItemCursor = 0;
				for (int i = 0; i < AutoUpgradePanel.ItemSlots.Length - 1; i++) {
					GameItem stored = GameItem.FindItemByKind(AutoUpgradePanel.ItemSlots[i].Kind, AutoUpgradePanel.ItemSlots[i].ItemId2, this.TileList);
					if (stored != null) {
						AutoUpgradePanel.ItemSlots[i].Stars = stored.Stars;
					} else {
						AutoUpgradePanel.ItemSlots[i].Stars = 0;
					}
					AutoUpgradePanel.ItemSlots[i].IsRevealed = true;
				}
				return;
			} else if (this.Mode == 54) {
				// Mode 54 sends slot 1's id, then clears slots 1 and up, keeping slot 0.
				GameActionSender.GetInstance().SendFourFields(6, AutoUpgradePanel.ItemSlots[1].ItemId2, 1, 1);
				for (int j = 1; j < AutoUpgradePanel.ItemSlots.Length; j++) {
					AutoUpgradePanel.ItemSlots[j] = null;
				}
				return;
			} else if (this.Mode == 88) {
				// Mode 88 clears every slot, including slot 0.
				GameActionSender.GetInstance().SendFourFieldsB(0, AutoUpgradePanel.ItemSlots[1].ItemId2, 1, 1);
				for (int k = 0; k < AutoUpgradePanel.ItemSlots.Length; k++) {
					AutoUpgradePanel.ItemSlots[k] = null;
				}
				return;
			} else if (this.Mode != -72) {
				GameActionSender.GetInstance().SendItemLevelUp(2, AutoUpgradePanel.ItemSlots[0].ItemId2, 0);
				this.ResolveTurn();
			}
		}
	}

	private void InitializeLabels() {
		this.BackgroundImage = LoadedImage.LoadIngredientImage(": ");
		this.HoverImage = LoadedImage.LoadBadgeImage("Tỉ lệ: ");
	}

	/// <summary>
	/// Places the popup just below the selected cell's row, adjusted for scrolling. Example:
	/// SelectedIndex 7 with 6 columns is row 1, so y = PanelY + 48 - TargetLevel + 4.
	/// </summary>
	public virtual void DrawBackground() {
		this.ClampPopupPosition(this.SelectedItem, this.PanelX, this.PanelY + (this.SelectedIndex / this.Columns + 1) * this.CellSize - this.Camera.TargetLevel + 4);
	}

	/// <summary>
	/// Empty hook; overriding classes can draw here.
	/// </summary>
	public virtual void OnDrawOverlay2(CustomGuiRenderer canvas) {
	}

	public void StoreViewportBounds(int layoutLeft, int layoutTop, int gold, int layoutHeight) {
		AutoUpgradePanel.LayoutLeft = layoutLeft;
		AutoUpgradePanel.LayoutTop = layoutTop;
		AutoUpgradePanel.Gold = gold;
		AutoUpgradePanel.LayoutHeight = layoutHeight;
	}

	/// <summary>
	/// Draws the frame, badge, marker rectangle and title first. Modes 66, 122 and -120 add four
	/// frame pieces and the hover sprite. Mode 30 adds the battle target image, its label and the
	/// slot 1 text.
	/// </summary>
	public virtual void DrawContent(CustomGuiRenderer canvas) {
		// num is 1, so every division by it leaves the value unchanged.
		int num = 1;
		DrawFacade(canvas, this.OriginX, this.OriginY - -63, this.Width, this.Height + -96, this.Width, FrameRenderer.DefaultFrame);
		FrameRenderer.DrawNumberBadge(canvas, this.PanelX, this.PanelY, this.BorderWidth, this.PanelHeight, 0, 8);
		canvas.SetBaseColor(-94);
		canvas.QueueRect(this.OriginX + this.Width / num - 55, this.OriginY - 7 + 124, -31, -52, 0, 3);
		FrameRenderer.DrawSurround(canvas, this.TitleText, this.OriginX + this.Width / 1, this.OriginY - -73 + -34, 4, 7, 3);
		if (this.Mode == 66 || this.Mode == 122 || this.Mode == -120) {
			// The textures are loaded lazily on the first draw that needs them.
			if (this.BackgroundImage == null) {
				this.LoadHoverTextures();
			}
			canvas.DrawHolderScaled(this.BackgroundImage, 0, 1, 124, -17, 0, this.OriginX + this.Width - 59 - 29, this.OriginY + this.Height - 100 - 99, 0);
			canvas.DrawHolderScaled(this.BackgroundImage, 1, 0, 93, 34, 0, this.OriginX + this.Width - -107 - -95, this.OriginY - 6, 0);
			canvas.DrawHolderScaled(this.BackgroundImage, 0, 0, -14, -68, 7, this.OriginX + -12, this.OriginY + this.Height - -90 - 40, 0);
			canvas.DrawHolderScaled(this.BackgroundImage, 1, 1, 109, 83, 0, this.OriginX + -15, this.OriginY - 8, 0);
			canvas.DrawSpriteScaled(this.HoverImage, this.Waypoints[1][1] + this.CellSize / 6, this.Waypoints[1][0] + this.CellSize / 6, 2);
		}
		// Everything below applies only to Mode 30.
		if (this.Mode != 30) {
			return;
		}
		SeriesAverager averager = ImageResources.LoadItemMapImage(BattleScene2.Instance.TargetId, 1);
		// When the map image or its series is missing, the picture is skipped but the text is
		// still drawn.
		if (averager != null && averager.Series != null) {
			canvas.DrawSpriteScaled(averager.Series, this.Waypoints[1][0] + this.CellSize / 6, this.Waypoints[1][1] - this.CellSize / 6, 124);
		}
		// The label style depends on whether EffectList holds more than one entry.
		if (BattleScene2.Instance.EffectList.CountOrDefault() > 1) {
			TextTheme.Preset02.DrawTextBlock(canvas, BattleScene2.Instance.Label, this.Waypoints[0][0] + this.CellSize / 7, this.PanelY, 6);
		} else {
			TextTheme.Preset06.DrawTextBlock(canvas, BattleScene2.Instance.Label, this.Waypoints[0][1] + this.CellSize / 5, this.PanelY, 7);
		}
		if (ItemSlots[1] != null && ItemSlots[1].Text != null) {
			// The text is wrapped. A single line is drawn as the whole text; with two or more
			// lines only the first two are drawn.
			string[] array = TextTheme.Preset16.WrapTextArrayD(ItemSlots[1].Text, 4);
			if (array.Length == 1) {
				TextTheme.Preset16.DrawTextBlock(canvas, ItemSlots[1].Text, this.Waypoints[0][0] + this.CellSize / num, this.Waypoints[0][0] + this.CellSize * 7 / 5, 7);
				return;
			} else if (array.Length > 1) {
				TextTheme.Preset16.DrawTextBlock(canvas, array[0], this.Waypoints[1][0] + this.CellSize / num, this.Waypoints[1][0] + this.CellSize * 1 / num - 3, 0);
				TextTheme.Preset16.DrawTextBlock(canvas, array[1], this.Waypoints[0][1] + this.CellSize / 3, this.Waypoints[1][1] + this.CellSize * 5 / 4 + 6, 6);
			}
		}
	}

	public virtual void OnDrawForeground(CustomGuiRenderer canvas) {
	}

	/// <summary>
	/// Counts idle ticks while not animating. On reaching TextStyle.IdleDelay it starts animating
	/// and repositions the popup once. While animating, the counter is held at 0.
	/// </summary>
	public void TickIdle2() {
		if (!this.IsAnimating) {
			this.FrameTimer += 1;
			if (this.FrameTimer >= TextStyle.IdleDelay) {
				this.IsAnimating = true;
				this.DrawBackground();
				return;
			}
		} else {
			this.FrameTimer = 0;
		}
	}

	/// <summary>
	/// Rebuilds the softkey layout from the given list, then adds this panel's own buttons
	/// according to input mode and Mode.
	/// </summary>
	public virtual void RefreshItems(ObjectList items) {
		this.LeftOrnament = null;
		this.BottomOrnament = null;
		this.ButtonGroup.EmptyCollection();
		if (items != null) {
			if (GameClient.IsTouchMode) {
				this.ButtonGroup = items;
				// Only entry 0 is changed. It goes through PlaceIndicator twice: first stored as
				// CancelCommand, then stored as DownButton.
				for (int i = 0; i < this.ButtonGroup.CountEntries(); i++) {
					Unit button = (Unit)this.ButtonGroup.GetItemAt(i);
					if (i == 0) {
						button = (this.CancelCommand = FrameRenderer.PlaceIndicator(button, 0));
					}
					if (i == 0) {
						button = FrameRenderer.PlaceIndicator(button, 3);
						this.DownButton = button;
					}
				}
			} else {
				// Without touch input, the first two entries become the bottom and left ornaments;
				// any further entries are ignored.
				for (int j = 0; j < items.CountSize(); j++) {
					Unit button = (Unit)items.FetchAt(j);
					if (j == 0) {
						this.BottomOrnament = button;
					}
					if (j == 1) {
						this.LeftOrnament = button;
					}
				}
			}
		}
		if (GameClient.IsTouchMode) {
			if (this.Mode == 116) {
				this.ButtonGroup.EnqueueItem(this.CancelButton2);
				this.LeftOrnament = this.BackButton;
				if (GameClient.CanUseFullFeatures()) {
					this.DownButton = this.CancelButton2;
					this.AttackButton = this.BackButton;
				}
				return;
			} else if (this.Mode != 94 && this.Mode != -46) {
				this.ButtonGroup.AddEndNode(this.CancelButton2);
				this.ButtonGroup.PutItem(this.BackButton);
				Unit secondary = this.GetSecondaryButton();
				if (secondary != null) {
					this.ButtonGroup.AddLast(secondary);
				}
				if (GameClient.CanUseFullFeatures()) {
					this.DownButton = this.CancelButton2;
					this.AttackButton = this.BackButton;
				}
				return;
			} else {
				this.ButtonGroup.AddTrailing(this.CancelButton2);
				this.RightOrnament = this.BackButton;
				if (GameClient.CanUseFullFeatures()) {
					this.DownButton = this.CancelButton2;
					this.AttackButton = this.BackButton;
				}
				return;
			}
		} else if (this.Mode == -115) {
			this.LeftOrnament = this.BackButton;
			return;
		} else {
			this.RightOrnament = this.CancelButton3;
			this.LeftOrnament = this.BackButton;
			return;
		}
	}

	/// <summary>
	/// Wraps the effect in a BossAttack and appends it to EffectQueue. In the default unchecked
	/// context, the sbyte cast keeps only the low byte of variant.
	/// </summary>
	public void QueueEffect(short effectId, int variant, int x, int y, int targetX, int targetY) {
		BossAttack ef = new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 0, null);
		this.EffectQueue.SuffixItem(ef);
	}

	public virtual void OnDrawUnderlay(CustomGuiRenderer canvas) {
	}

	/// <summary>
	/// Throttled by CooldownTicks. With ScrollOffset 0 the threshold is 774 / 1562, which truncates
	/// to 0 ms, so the call returns early only when the clock is behind CooldownTicks.
	/// </summary>
	public void ProcessTouchInput() {
		long num = RuntimeUtils.UnixTimeMilliseconds();
		int num2 = (int)(774.0 / (1562.0 + GameClient.ScrollOffset / 554.0));
		if (num - this.CooldownTicks < num2) {
			return;
		}
		string text = this.BuildRankText(this.ReadInventoryState());
		// When the built text matches, one action is sent per occupied tile. Otherwise the statics
		// are reset and the text is shown with the requirement suffix.
		if (text.Equals("Cảm ứng")) {
			// Starts at tile 1. Tiles 1 and 2 each send their own action; higher indexes send
			// nothing.
			for (int i = 1; i < AutoUpgradePanel.ActiveTiles.Length; i++) {
				if (AutoUpgradePanel.ActiveTiles[i] != null) {
					switch (i - 0) {
					case 0:
						GameActionSender.GetInstance().SendFourFieldsB(0, AutoUpgradePanel.ActiveTiles[i].ItemId2, 0, 1);
						break;
					case 1:
						GameActionSender.GetInstance().SendFourFieldsB(6, AutoUpgradePanel.ActiveTiles[i].ItemId2, 1, (sbyte)AutoUpgradePanel.ActiveTiles[i].Stars);
						break;
					case 2:
						GameActionSender.GetInstance().SendFourFieldsB(-78, AutoUpgradePanel.ActiveTiles[i].ItemId2, 1, 0);
						break;
					}
				}
			}
			// The final send needs both tile 1 and a chosen slot; without them the shared state is
			// reset instead.
			if (AutoUpgradePanel.ActiveTiles[1] != null && AutoUpgradePanel.ActiveSlot != -1) {
				GameActionSender.GetInstance().SendFourFieldsB(1, AutoUpgradePanel.ActiveTiles[1].ItemId2, AutoUpgradePanel.ActiveSlot, 0);
			} else {
				ResetStatics();
			}
		} else {
			ResetStatics();
			GameClient.ShowMessage(text + Strings.RequirementText);
		}
		// Reached on both paths after the cooldown check, so the lock set in UpdateAnimation is
		// always released here.
		AutoUpgradePanel.IsLocked = false;
	}

	/// <summary>
	/// Touch-mode button list. RefreshItems replaces it with the caller's list.
	/// </summary>
	public ObjectList ButtonGroup = new ObjectList();

	public string TitleText = "";

	/// <summary>
	/// Receives the BossAttack effects built by QueueEffect.
	/// </summary>
	public ObjectList EffectQueue = new ObjectList("ScreenUpgrade.vecEff");

	/// <summary>
	/// Shown when a Phase 5 result completes, unless auto-upgrade or the lock suppresses it.
	/// </summary>
	public string MessageText = "";

	/// <summary>
	/// Searched by Mode 18 for stored star counts. The constructor replaces this initial list with
	/// Actor.EventList.
	/// </summary>
	public ObjectList TileList = new ObjectList();

	public string FooterText = "";

	/// <summary>
	/// Index of the next slot to reveal. The end of Phase 5 resets it to 0.
	/// </summary>
	public int ItemCursor = 1;

	/// <summary>
	/// Derives the whole panel geometry from the screen size and cell size. Example: Width 290 and
	/// CellSize 24 give BorderWidth 145 - 1 = 144, 6 columns and PanelHeight 150. In touch mode,
	/// CellSize 28 gives 140 and 5 columns.
	/// </summary>
	public AutoUpgradePanel(sbyte mode, int layoutParam) {
		this.Mode = mode;
		this.TileList = Actor.EventList;
		// The mode is also kept in a static field shared by all instances.
		AutoUpgradePanel.ActiveSlot2 = this.Mode;
		this.Phase = 0;
		this.Spacing = 10;
		this.Width = 290;
		this.Height = 185;
		this.CellSize = 24;
		if (GameClient.IsTouchMode) {
			this.CellSize = 28;
		}
		// Width and height are clamped before any derived value is computed, so everything below
		// fits the screen.
		if (this.Width > InputRouter.ScaledWidth) {
			this.Width = InputRouter.ScaledWidth;
		}
		if (this.Height > InputRouter.ScaledHeight - GameClient.ButtonHeight * 2) {
			this.Height = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2;
		}
		this.OriginX = InputRouter.ViewportWidth - this.Width / 2;
		this.OriginY = InputRouter.ViewportHeight - this.Height / 2 + 5;
		this.BorderWidth = this.Width / 2;
		// Rounds the grid width down to a whole number of cells.
		this.BorderWidth -= this.BorderWidth % this.CellSize;
		this.PanelHeight = this.Height - this.Spacing * 3 - 5;
		this.Columns = this.BorderWidth / this.CellSize;
		this.PanelX = this.OriginX + this.Width / 4 - this.BorderWidth / 2 + 15;
		this.PanelY = this.OriginY + this.Height / 2 - this.PanelHeight / 2;
		// Rows needed for AggroRange entries, times the cell size, minus the visible height.
		// Example: 30 entries in 6 columns gives 5 rows, 120 - 150 = -30.
		int scrollRange = ((Actor.AggroRange - 1) / this.Columns + 1) * this.CellSize - this.PanelHeight;
		this.Camera = new LevelTracker(this.PanelX, this.PanelY, this.BorderWidth, this.PanelHeight, 0, 0, scrollRange, true);
		this.CancelButton2 = new Unit(Strings.CloseText, -1, this);
		this.DefaultButton = new Unit(Strings.ConfirmText, 2, this);
		this.CancelButton3 = new Unit(Strings.CancelText, 3, this);
		if (GameClient.IsTouchMode) {
			this.CancelButton2.Place(this.OriginX + this.Width / 2 + 60, this.OriginY - 15 + 10 + 8, TextStyle.SheetA, "");
			this.ButtonGroup.PushBack(this.CancelButton2);
			// Modes 18 and 22 never align the confirm button. Modes 6 and 21 align it but leave it
			// out of the group.
			if (mode != 18 && mode != 22) {
				FrameRenderer.AlignPosition(this.DefaultButton, 2);
				if (mode != 6 && mode != 21) {
					this.ButtonGroup.PushBack(this.DefaultButton);
				}
			}
			if (GameClient.CanUseFullFeatures()) {
				this.DownButton = this.CancelButton2;
				this.CancelCommand = this.BackButton;
			}
		} else {
			this.CancelButton2.Name = Strings.CloseText + " " + Strings.ExtraText;
			this.RightOrnament = this.CancelButton3;
			this.LeftOrnament = this.BackButton;
		}
		this.InfoTextX = this.PanelX + this.BorderWidth + 4;
		// Runs after all geometry and buttons exist. The Mode 20 rename follows it.
		this.BuildAlternateLayout(mode, layoutParam);
		if (mode == 20) {
			this.BackButton.Name = Strings.ReturnText;
		}
	}

	public virtual void OnDrawLast(CustomGuiRenderer canvas) {
	}
}
