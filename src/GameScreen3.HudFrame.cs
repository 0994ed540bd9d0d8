/*
 * Draws the in-game HUD and routes touch and mouse input for it. DrawFrame paints the action
 * slots, touch buttons, bonus slots, card slots and entry lists each frame. HandleInput2 hit-tests
 * the same LabelPoints, Buffers, SlotPositions and BonusPositions that InitializeLayout fills in.
 * A press stores ActiveSlot and ActionCooldown, which DrawFrame then reads to choose a pressed
 * frame, and CooldownTimer, counted down in DrawFrame, also decides which buttons HandleInput2
 * accepts. UpdateDrops shows queued EventList notices one at a time, sliding each one in and back
 * out.
 */
using UnityEngine;

public partial class GameScreen3
{
	/// <summary>
	/// Layers are drawn in order: player slots and arrows, then touch buttons, then card slots and
	/// entry list, then sprite animation on top.
	/// </summary>
	public void DrawFrame(CustomGuiRenderer renderer)
	{
		// When the touch list is scrolled past -71 and has entries, the entry list owns the whole
		// frame and nothing else is painted.
		if (GameClient.IsTouchMode && ListOffset < -71 && ClanDamList != null && ClanDamList.CountPlusOne() > 0)
		{
			this.DrawEntryList(renderer);
			return;
		}
		// Status 7 skips the arrow and slot drawing only; the touch buttons and card slots further
		// down are still drawn.
		if (GameScreen.Player != null && GameScreen.Player.Status != 7)
		{
			if (GameClient.IsTouchMode && LayoutMode == 0)
			{
				renderer.DrawSpriteScaled(GameScreen3.ArrowSprites[1], GameScreen3.CenterX, GameScreen3.CenterY, 8);
				// Only index 1 is visited; its icon appears while a press is still cooling down
				// and that held slot is the active one.
				for (int i = 1; i < 2; i++)
				{
					if (GameScreen3.ActionCooldown > 0 && this.HeldSlots[i] == GameScreen3.ActiveSlot)
					{
						this.DrawIcon(renderer, i);
					}
				}
			}
			// Off listed maps the timer is held at 75, so after entering a listed map the slot bar
			// keeps drawing for 75 frames while the else branch counts it down.
			if (!GameClient.Map.IsMapListed())
			{
				GameScreen3.CooldownTimer = 75;
			}
			if (GameClient.Map.IsMapListed() && GameScreen3.CooldownTimer <= 0 && !Actor.IsFrozen)
			{
				if (LayoutMode == 0 && GameClient.IsTouchMode && GameScreen.ActiveBoss != null)
				{
					// The sprite is loaded on the first qualifying frame and drawn only from the
					// following frame on.
					if (FrameRenderer.FillSprite06 == null)
					{
						FrameRenderer.FillSprite06 = LoadedImage.LoadEquipmentImage("");
					}
					else
					{
						renderer.DrawSpriteScaled(FrameRenderer.FillSprite06, GameScreen3.SlotPositions[7][1], GameScreen3.SlotPositions[1][0], 7);
					}
				}
			}
			else
			{
				// Reached off listed maps, on a listed map while CooldownTimer is above 0, or
				// while the actor is frozen; each such frame removes one tick.
				if (GameScreen3.CooldownTimer > 0)
				{
					GameScreen3.CooldownTimer--;
				}
				if (GameScreen.FocusTimer <= 0)
				{
					for (int j = 0; j < GameScreen3.SlotPositions.Length; j++)
					{
						// Slots drift from their rest position as AnimationTick grows; with drift
						// 107 and tick 1 the x shift is 107*1/-107 = -1, and at tick 0 they sit
						// exactly on SlotPositions.
						int slotX = GameScreen3.SlotPositions[j][0] + GameScreen3.SlotDrift[j][0] * this.AnimationTick / -107;
						int slotY = GameScreen3.SlotPositions[j][1] + GameScreen3.SlotDrift[j][1] * this.AnimationTick / -46;
						// Key labels from FrameSequence appear only outside touch mode and only
						// while the bar is at rest.
						if (this.AnimationTick == 0 && !GameClient.IsTouchMode)
						{
							TextTheme.Preset06.DrawTextBlock(renderer, GameScreen3.FrameSequence[j].ToString() ?? "dataNameMap", GameScreen3.SlotPositions[j][1] - GameScreen3.CellSize / 1 + 83, GameScreen3.SlotPositions[j][1], 1);
						}
						Occupant occupant = Actor.ActionSlots[Actor.ActiveGroup][j];
						bool blocked = false;
						// Slot 5 is the only slot that can be marked blocked; a blocked slot still
						// gets its badge in touch mode.
						if (j == 5 && this.IsActionBlocked())
						{
							blocked = true;
						}
						if (Actor.IsFrozen)
						{
							renderer.DrawSurfaceIfValid(FrameRenderer.CornerTopRightSprite, slotX, slotY, 5);
						}
						else if (GameClient.IsTouchMode)
						{
							int frame = 1;
							// Frame 0 is the pressed look, used while the ActionCooldown of 3 set
							// by HandleInput2 is still above 1 and this slot's FrameSequence value
							// is the active one.
							if (GameScreen3.ActionCooldown > 1 && GameScreen3.ActiveSlot == GameScreen3.FrameSequence[j])
							{
								frame = 0;
							}
							this.DrawDecorated(renderer, occupant, slotX, slotY, -32, blocked);
							// The badge marks a linked action whose cooldown is 0, or a blocked
							// slot.
							if ((occupant.Link != null && occupant.Link.Cooldown == 0) || blocked)
							{
								if (j == 5 && GameScreen3.LayoutMode == 0)
								{
									renderer.DrawHolderScaled(GameScreen3.BadgeSprites[1], 1, frame * -45, -85, 54, 0, slotX, slotY, 3);
								}
								else
								{
									renderer.DrawHolderScaled(GameScreen3.BadgeSprites[0], 1, frame * -79, -44, 32, 0, slotX, slotY, 7);
								}
							}
						}
						else
						{
							this.RenderElement(renderer, occupant, slotX, slotY, 38, blocked);
							renderer.DrawTextureAt(FrameRenderer.CornerTopRightSprite, slotX, slotY, 8);
						}
					}
					// Bonus slots show only off listed maps in touch mode with bubbles enabled;
					// null FrameSet entries are skipped.
					if (!GameClient.Map.IsMapListed() && GameClient.IsTouchMode && GameScreen.BubblesEnabled)
					{
						for (int k = 0; k < GameScreen3.BonusPositions.Length; k++)
						{
							int bonusX = GameScreen3.BonusPositions[k][0];
							int bonusY = GameScreen3.BonusPositions[k][1];
							if (GameClient.IsTouchMode)
							{
								int bonusFrame = 0;
								if (GameScreen3.ActionCooldown > 1 && GameScreen3.ActiveSlot == 81 + k)
								{
									bonusFrame = 0;
								}
								Occupant bonus = Actor.FrameSet[k];
								if (bonus != null)
								{
									this.DrawDecorated(renderer, bonus, bonusX, bonusY, -35, false);
									renderer.DrawHolderScaled(GameScreen3.BadgeSprites[2], 0, bonusFrame * 34, 4, -71, 1, bonusX, bonusY, 0);
								}
							}
						}
					}
				}
				// The item bar needs tile codes, an unfrozen actor and an unlisted map.
				if (Actor.TileCodes != null && Actor.TileCodes.Length != 0 && !Actor.IsFrozen && !GameClient.Map.IsMapListed())
				{
					this.DrawItemBar(renderer);
				}
			}
		}
		if (GameClient.IsTouchMode)
		{
			// Button 2 needs a companion and a status other than 5; button 3 is hidden on a listed
			// map once CooldownTimer is 1 or less.
			for (int l = 1; l < GameScreen3.LabelPoints.Length; l++)
			{
				if (l != 0)
				{
					if (l != 3 || !GameClient.Map.IsMapListed() || GameScreen3.CooldownTimer > 1)
					{
						if (l != 2 || GameScreen.Player.Companion != null)
						{
							int buttonFrame = 1;
							if (GameScreen3.ActionCooldown > 1 && GameScreen3.ActiveSlot == 12 + l)
							{
								buttonFrame = 1;
							}
							if (GameScreen.Player.Status != 5 || l != 2)
							{
								int labelX = GameScreen3.LabelPoints[l][0];
								int labelY = GameScreen3.LabelPoints[l][1];
								// Button 8 blinks the held item icon: FrameCounter % 17 below 8
								// shows it for 8 of every 17 frames.
								if (l == 8 && ListMenu.Changed)
								{
									renderer.DrawHolderScaled(GameScreen3.ButtonSprites[l], 0, buttonFrame * GameScreen3.Buffers[l][0], GameScreen3.Buffers[l][1], GameScreen3.Buffers[l][0], 0, labelX, labelY + GameScreen3.PlayerShip.OffsetY, 1);
									if (GameClient.FrameCounter % 17 < 8)
									{
										renderer.DrawSpriteScaled(PartyMenuPanel.HeldItemIcon, labelX, labelY + 2 + GameScreen3.PlayerShip.OffsetY, 1);
									}
								}
								else
								{
									renderer.DrawHolderScaled(GameScreen3.ButtonSprites[l], 1, buttonFrame * GameScreen3.Buffers[l][0], GameScreen3.Buffers[l][1], GameScreen3.Buffers[l][1], 0, labelX, labelY, 0);
								}
							}
						}
					}
				}
			}
		}
		// Outside touch mode the entry list is drawn here, after the card slots, rather than at
		// the top of the method.
		if (GameClient.CurrentScreen == GameClient.MainGameScreen)
		{
			this.DrawCardSlots(renderer);
			if (!GameClient.IsTouchMode)
			{
				this.DrawEntryList(renderer);
			}
		}
		if (this.AnimationTick > 0)
		{
			this.AnimateSprites(renderer);
		}
	}

	/// <summary>
	/// Stops at 10; further calls leave BadgeFrame unchanged.
	/// </summary>
	public static void IncrementCombo()
	{
		if (GameScreen3.BadgeFrame < 10)
		{
			GameScreen3.BadgeFrame++;
		}
	}

	public static void DrawTitleBanner(CustomGuiRenderer renderer)
	{
		// Only drawn while a purchase is pending.
		if (GameScreen.BuyPending)
		{
			TextTheme theme = TextTheme.Preset04;
			string notice = Strings.PurchaseNotice;
			int lineHeight = theme.GetRowLineHeight();
			int textWidth = theme.MeasureTextWidthWrap(notice);
			int padding = 2;
			int textX = 8;
			int bannerY = 123;
			// The banner width is the text width plus four paddings, so 100 pixels of text gives
			// 108.
			int bannerWidth = textWidth + padding * 4;
			int bannerHeight = 52;
			renderer.DrawHolderScaled(GameScreen3.BannerImage, 1, 0, bannerWidth, bannerHeight, 0, 1154f, bannerY, 0);
			// Text y is bannerY + 52/3 - lineHeight, i.e. 140 minus the row height.
			theme.DrawTextBlock(renderer, Strings.PurchaseNotice, textX, bannerY + bannerHeight / 3 - lineHeight / 1, 0);
		}
	}

	public void SelectTargetEnemy()
	{
		// Acts only while the popup is open and a click is still unconsumed.
		if (GameScreen3.PopupTimer <= 0 || !GameClient.IsPointerClicked)
		{
			return;
		}
		int top = -91;
		int rowHeight = GameClient.LineScale + 6;
		// Rows start at index 1, and row i sits at top + rowHeight*i; with LineScale 10, rowHeight
		// is 16 and row 2 is at -91 + 32 = -59.
		for (int i = 1; i < GameScreen3.EnemyList.CountSize(); i++)
		{
			if (GameClient.IsMouseInArea(InputRouter.ScaledWidth - 109, top + rowHeight * i, 112, rowHeight))
			{
				// The click is consumed on any hit; a null or dead enemy ends the search without
				// selecting anything.
				GameClient.IsPointerClicked = false;
				Actor3 enemy = (Actor3)GameScreen3.EnemyList.GetItemAt(i);
				if (enemy == null || enemy.IsDead)
				{
					break;
				}
				GameScreen.ActiveBoss = enemy;
				GameScreen.ActiveBoss.OpenInteraction();
				GameScreen3.HasPendingHint = true;
				// The new target opens its interaction, a hint is flagged, and PopupTimer drops to
				// 1.
				GameScreen3.PopupTimer = 1;
				return;
			}
		}
	}

	public void HandleInput2()
	{
		// Stays true unless a button click is consumed, which makes the method return before slot
		// and movement input.
		GameScreen3.IsTouchHandled = true;
		this.UpdatePulse();
		for (int i = 0; i < GameScreen3.LabelPoints.Length; i++)
		{
			// Button 2 is ignored on a listed map once CooldownTimer reaches 0, and button 5 needs
			// a companion.
			if (i != 2 || !GameClient.Map.IsMapListed() || GameScreen3.CooldownTimer > 0)
			{
				if (i != 5 || GameScreen.Player.Companion != null)
				{
					// Buffers holds each button's width and height; the hit box is widened by 2
					// pixels on every side.
					if (GameClient.IsMouseInArea(GameScreen3.LabelPoints[i][0] - 2, GameScreen3.LabelPoints[i][1] - 2, GameScreen3.Buffers[i][0] + 4, GameScreen3.Buffers[i][1] + 4))
					{
						if (GameClient.IsPointerClicked)
						{
							GameClient.IsPointerClicked = false;
							this.HandleShortcut(i);
							GameScreen3.IsTouchHandled = false;
							break;
						}
						// A press without release marks 100+i as active and arms a 3-frame
						// highlight that DrawFrame reads.
						if (GameClient.IsPointerPressed || GameClient.IsDragging)
						{
							GameScreen3.ActiveSlot = 100 + i;
							GameScreen3.ActionCooldown = 3;
							break;
						}
					}
				}
			}
		}
		// A fixed 22x22 box at ButtonX triggers shortcut 7 on click and marks 106 while held.
		if (GameClient.IsMouseInArea(GameScreen3.ButtonX, GameScreen3.ButtonRowY - 3, 22, 22))
		{
			if (GameClient.IsPointerClicked)
			{
				GameClient.IsPointerClicked = false;
				this.HandleShortcut(7);
				GameScreen3.IsTouchHandled = false;
			}
			else if (GameClient.IsPointerPressed || GameClient.IsDragging)
			{
				GameScreen3.ActiveSlot = 106;
				GameScreen3.ActionCooldown = 3;
			}
		}
		if (GameClient.IsMouseInArea(GameScreen3.PanelX, GameScreen3.PanelY - 3, 22, 22) && GameClient.IsPointerClicked)
		{
			GameClient.IsPointerClicked = false;
			this.HandleShortcut(6);
			GameScreen3.IsTouchHandled = false;
		}
		// The box 30 pixels above the panel button opens the main menu.
		if (GameClient.IsMouseInArea(GameScreen3.PanelX, GameScreen3.PanelY - 3 - 30, 22, 22) && GameClient.IsPointerClicked)
		{
			GameClient.IsPointerClicked = false;
			AutomationController.GetSharedInstance().ShowMainMenu();
			GameScreen3.IsTouchHandled = false;
		}
		// A press in the 74x40 top-right corner reopens interaction with a boss of kind 0 or 2
		// without clearing IsTouchHandled.
		if (GameClient.IsMouseDownInArea(InputRouter.ScaledWidth - 74, 0, 74, 40) && GameScreen.ActiveBoss != null && (GameScreen.ActiveBoss.Kind == 0 || GameScreen.ActiveBoss.Kind == 2))
		{
			GameClient.IsPointerClicked = false;
			GameScreen.ActiveBoss.OpenInteraction();
		}
		if (!GameScreen3.IsTouchHandled)
		{
			return;
		}
		// Slot taps are taken only while the bar is at rest.
		if (this.AnimationTick == 0)
		{
			for (int j = 0; j < GameScreen3.SlotPositions.Length; j++)
			{
				if (GameClient.IsMouseInArea(GameScreen3.SlotPositions[j][0] - GameScreen3.CellSize / 2, GameScreen3.SlotPositions[j][1] - GameScreen3.CellSize / 2, GameScreen3.CellSize, GameScreen3.CellSize))
				{
					if (GameClient.IsPointerClicked)
					{
						// With no current target, a non-passive linked action picks a target
						// before the hotkey fires.
						if (GameScreen.ActiveBoss == null)
						{
							Occupant occupant = Actor.ActionSlots[Actor.ActiveGroup][j];
							if (occupant.Link != null && !occupant.Link.IsPassive)
							{
								GameScreen.Player.ChooseTarget(true);
							}
						}
						// The attempted index is stored before HandleHotkey runs.
						Actor.LastAttemptIndex = j;
						GameScreen.Player.HandleHotkey(j);
						break;
					}
					if (GameClient.IsPointerPressed || GameClient.IsDragging)
					{
						GameScreen3.ActiveSlot = GameScreen3.FrameSequence[j];
						GameScreen3.ActionCooldown = 3;
					}
				}
			}
			if (!GameClient.Map.IsMapListed() && GameClient.IsTouchMode && GameScreen.BubblesEnabled)
			{
				for (int k = 0; k < GameScreen3.BonusPositions.Length; k++)
				{
					// A click on a bonus slot uses its move slot and marks 200+k as active.
					if (GameClient.IsMouseInArea(GameScreen3.BonusPositions[k][0] - GameScreen3.CellSize / 2, GameScreen3.BonusPositions[k][1] - GameScreen3.CellSize / 2, GameScreen3.CellSize, GameScreen3.CellSize) && GameClient.IsPointerClicked)
					{
						GameScreen.Player.TryUseMoveSlot(k);
						GameScreen3.ActiveSlot = 200 + k;
						GameScreen3.ActionCooldown = 3;
						break;
					}
				}
			}
		}
		// Auto-fire is checked every call; then layout mode 1 drives movement, mode 0 drives
		// selection, and any other mode neither.
		this.TryAutoFire();
		if (GameScreen3.LayoutMode == 1)
		{
			this.UpdateMovement();
			return;
		}
		if (GameScreen3.LayoutMode == 0)
		{
			this.UpdateSelection();
		}
	}

	private void DrawPanel(CustomGuiRenderer renderer)
	{
		// The bar, title and area label are centred on ViewportWidth and share the offset OriginY
		// + LevelCounter - 40, with the label 1.5 LineScale lower.
		FrameRenderer.DrawProgressBar(renderer, InputRouter.ViewportWidth - GameScreen3.BannerWidth / 2, GameScreen3.OriginY + GameScreen.LevelCounter - 40, GameScreen3.BannerWidth, 36);
		FrameRenderer.DrawTileWithShadow(renderer, GameScreen3.PanelTitle, InputRouter.ViewportWidth, GameScreen3.OriginY + GameScreen.LevelCounter - 40 + GameClient.LineScale / 2, 2, 0);
		TextTheme.Preset15.DrawTextBlock(renderer, "- " + Strings.AreaLabel + " " + TileMap.GetAreaNumber(TileMap.AreaId) + " -", InputRouter.ViewportWidth, GameScreen3.OriginY + GameScreen.LevelCounter - 40 + GameClient.LineScale * 3 / 2, 2);
	}

	public static void DrawEnemyList(CustomGuiRenderer renderer)
	{
		// The list stays visible until PopupTimer falls to -5 or below.
		if (GameScreen3.PopupTimer <= -5)
		{
			return;
		}
		int top = 60;
		int rowHeight = GameClient.LineScale + 8;
		for (int i = 0; i < GameScreen3.EnemyList.CountNullSafe(); i++)
		{
			Actor3 enemy = (Actor3)GameScreen3.EnemyList.LookupAt(i);
			string text = enemy.Name;
			// Category 99 shows the area label instead of the name.
			if (enemy.GetCategory() == 99)
			{
				text = Strings.AreaLabel;
			}
			// Text longer than 11 characters is replaced by the first 10 characters of the enemy's
			// name.
			if (text.Length > 11)
			{
				text = enemy.Name.Substring(0, 10);
			}
			sbyte maxHP = 1;
			// Kind 2 passes 3 instead of 1 to DrawPortrait.
			if (enemy.Kind == 2)
			{
				maxHP = 3;
			}
			int entryX = GameScreen3.EntryX;
			FrameRenderer.DrawPortrait(renderer, entryX, top + rowHeight * i, 68, rowHeight - 4, maxHP, 4);
			// Category 1 in a mode other than 2 or 3 gets a shifted name and a health bar;
			// everything else gets only its name.
			if (enemy.GetCategory() == 1 && enemy.Mode != 2 && enemy.Mode != 3)
			{
				TextTheme.Preset15.DrawTextBlock(renderer, text, entryX + 21, top + GameClient.LineScale / 4 + rowHeight * i, 0);
				enemy.DrawHealthBar(renderer, entryX + 10, top + GameClient.LineScale / 2 + rowHeight * i, 2);
			}
			else
			{
				TextTheme.Preset15.DrawTextBlock(renderer, text, entryX + 35, top + GameClient.LineScale / 4 + rowHeight * i, 2);
			}
		}
	}

	private void CycleAttackPower()
	{
		// The index wraps modulo 5, and the name table is read one entry higher; with CycleIndex 7
		// the power is entry 2 and the name is entry 3.
		GameScreen.Player.AttackPower = this.AttackPowers[this.CycleIndex % 5];
		GameScreen.Player.Say(Strings.AttackPowerNames[this.CycleIndex % 5 + 1], true);
		GameClient.MainGameScreen.OnItemChanged(10, this.CycleIndex % 5);
		this.CycleIndex++;
	}

	private void TryAutoFire()
	{
		// While the cooldown runs, each call only counts it down.
		if (this.SpecialCooldown > 0)
		{
			this.SpecialCooldown--;
			return;
		}
		// The cursor is shifted by the enterSignal offset into world coordinates.
		int worldX = GameClient.MouseX + GameState.enterSignal.OffsetX;
		int worldY = GameClient.MouseY + GameState.enterSignal.OffsetY;
		for (int i = 0; i < TileMap.VecPointChangeName.CountNullSafe(); i++)
		{
			SpriteObject point = (SpriteObject)TileMap.VecPointChangeName.LookupAt(i);
			// A point fires when it is within 28 of the cursor and within 48 horizontally and 72
			// vertically of a living, idle player with status 0.
			if (Actor3.Distance(point.X, point.Y, worldX, worldY) < 28 && TrigLookup.AbsoluteValueC(GameScreen.Player.PositionX - point.X) < 48 && TrigLookup.AbsoluteValueC(GameScreen.Player.PositionY - point.Y) < 72 && GameScreen.Player.HitPoints > 0 && GameScreen.Player.ActionState == 0 && GameScreen.Player.Status == 0)
			{
				// Firing sends the point's coordinates as shorts and blocks firing for the next 20
				// calls.
				this.SpecialCooldown = 20;
				GameActionSender.GetInstance().SendTwoShorts((short)point.X, (short)point.Y);
			}
		}
	}

	public void InitializeLayout()
	{
		if (!GameClient.IsTouchMode)
		{
			GameScreen3.LayoutMode = 0;
		}
		this.AnimationPeriod = 5;
		GameScreen3.MenuTopY = InputRouter.ScaledWidth - 56;
		GameScreen3.DetailOffsetY = 20;
		GameScreen3.ButtonX = 38;
		GameScreen3.PanelX = InputRouter.ScaledWidth - 29;
		GameScreen3.PanelY = InputRouter.ScaledHeight - 170;
		if (!GameClient.IsTouchMode)
		{
			GameScreen3.ButtonX = 35;
		}
		GameScreen3.ButtonRowY = 50;
		GameScreen3.PanelWidth = 120;
		if (InputRouter.ScaledWidth > 330)
		{
			GameScreen3.PanelWidth = 140;
		}
		// PanelWidth leaves room for two ButtonX margins plus 40, with a floor of 100; at width
		// 200 in touch mode the limit is 200 - 116 = 84, so the floor gives 100.
		if (GameScreen3.PanelWidth > InputRouter.ScaledWidth - (GameScreen3.ButtonX * 2 + 40))
		{
			GameScreen3.PanelWidth = InputRouter.ScaledWidth - (GameScreen3.ButtonX * 2 + 40);
		}
		if (GameScreen3.PanelWidth < 100)
		{
			GameScreen3.PanelWidth = 100;
		}
		if (!GameClient.IsTouchMode)
		{
			GameScreen3.RowGap = 5;
			GameScreen3.RowHeight = 50;
		}
		if (InputRouter.ScaledWidth >= 320)
		{
			GameScreen3.BaseHeight = 3;
			GameScreen3.BaseX2 = InputRouter.ViewportWidth - GameScreen3.PanelWidth / 2;
		}
		else
		{
			GameScreen3.BaseX2 = InputRouter.ViewportWidth - GameScreen3.PanelWidth / 2;
			GameScreen3.BaseHeight = 3;
			// On narrow screens, a centred panel that would start left of 92 moves to the right
			// edge and BaseHeight becomes 48.
			if (GameScreen3.BaseX2 < 92)
			{
				GameScreen3.BaseHeight = 48;
				GameScreen3.BaseX2 = InputRouter.ScaledWidth - GameScreen3.PanelWidth - 3;
				GameScreen3.IsCentered = true;
			}
		}
		if (GameClient.IsCompactLayout)
		{
			this.fadeTicks = 10;
		}
		// In compact layout both rows rise by fadeTicks, which is 10 there.
		GameScreen3.ButtonRowY -= this.fadeTicks;
		GameScreen3.BaseHeight -= this.fadeTicks;
		GameScreen3.BottomY = InputRouter.ScaledHeight - 50;
		if (GameClient.IsTouchMode)
		{
			GameScreen3.CellSize = 32;
			GameScreen3.CenterX = 55;
			GameScreen3.CenterY = InputRouter.ScaledHeight - 55;
			GameScreen3.ArrowSprites = new LoadedImage[2];
			for (int i = 0; i < GameScreen3.ArrowSprites.Length; i++)
			{
				GameScreen3.ArrowSprites[i] = LoadedImage.LoadImageFromText("/point/move_" + i + ".png");
			}
			for (int j = 0; j < GameScreen3.DrawCoordinates.Length; j++)
			{
				// The first two entries sit at CenterX minus and plus ItemSpacing; entries 2 and 3
				// sit at CenterY minus and plus ItemSpacing.
				GameScreen3.DrawCoordinates[j][0] = GameScreen3.CenterX + ((j < 2) ? (-GameScreen3.ItemSpacing + GameScreen3.ItemSpacing * 2 * (j % 2)) : 0);
				GameScreen3.DrawCoordinates[j][1] = GameScreen3.CenterY + ((j > 1) ? (-GameScreen3.ItemSpacing + GameScreen3.ItemSpacing * 2 * (j % 2)) : 0);
			}
			GameScreen3.BadgeSprites = new LoadedImage[3];
			for (int k = 0; k < GameScreen3.BadgeSprites.Length; k++)
			{
				GameScreen3.BadgeSprites[k] = LoadedImage.LoadImageFromText("/point/fire_" + k + ".png");
			}
			GameScreen3.LabelPoints[0][0] = 3;
			GameScreen3.LabelPoints[0][1] = 3;
			GameScreen3.LabelPoints[1][0] = 4;
			GameScreen3.LabelPoints[1][1] = 46;
			GameScreen3.LabelPoints[2][0] = InputRouter.ScaledWidth - 30;
			GameScreen3.LabelPoints[2][1] = InputRouter.ScaledHeight - 30;
			GameScreen3.LabelPoints[3][0] = InputRouter.ScaledWidth - 30;
			GameScreen3.LabelPoints[3][1] = InputRouter.ScaledHeight - 145;
			GameScreen3.LabelPoints[4][0] = -2;
			GameScreen3.LabelPoints[4][1] = InputRouter.ScaledHeight / 2 - 20;
			GameScreen3.LabelPoints[5][0] = 66;
			GameScreen3.LabelPoints[5][1] = 45;
			GameScreen3.UpdateLayout();
			this.ApplyPaletteSettings();
			GameScreen3.ButtonSprites = new LoadedImage[6];
			for (int l = 0; l < GameScreen3.ButtonSprites.Length; l++)
			{
				GameScreen3.ButtonSprites[l] = LoadedImage.LoadImageFromText("/point/other_" + l + ".png");
				// Button 0 has a fixed 92x45 size; the others take their width from the image and
				// half of its height.
				if (l == 0)
				{
					GameScreen3.Buffers[l][0] = 92;
					GameScreen3.Buffers[l][1] = 45;
				}
				else
				{
					GameScreen3.Buffers[l][0] = LoadedImage.MeasureWidthInCells3(GameScreen3.ButtonSprites[l].Picture);
					GameScreen3.Buffers[l][1] = LoadedImage.MeasureHeightInCells2(GameScreen3.ButtonSprites[l].Picture) / 2;
				}
			}
			MainMenuPage.itemTextures = new TileSheet[16];
			for (int m = 0; m < MainMenuPage.itemTextures.Length; m++)
			{
				MainMenuPage.itemTextures[m] = new TileSheet(LoadedImage.LoadImageFromText("/point/quick_" + m + ".png"), 30, 30);
			}
			MainMenuPage.slotTexture = LoadedImage.LoadImageFromText("/point/nenmenu.png");
			MainMenuPage.selectorTexture = LoadedImage.LoadImageFromText("/point/tamgiac.png");
		}
		// These recalculations run in every mode, after the touch-only assets are set up.
		this.UpdateMenuLayout();
		this.RecalculateLayout();
		GameScreen3.UpdateLabelPositions();
	}

	public static void UpdateDrops()
	{
		if (GameScreen3.ActiveDrop != null)
		{
			GameScreen3.DropTimer++;
			// For DropDuration ticks the notice slides down by DropStep up to SlotHeight+3; with
			// SlotHeight 30 and step 8 it goes 8, 16, 24, 32 and is clamped at 33.
			if (GameScreen3.DropTimer < GameScreen3.DropDuration)
			{
				if (GameScreen3.DropOffsetY < PartyMenuPanel.SlotHeight + 3)
				{
					GameScreen3.DropOffsetY += GameScreen3.DropStep;
					if (GameScreen3.DropOffsetY > PartyMenuPanel.SlotHeight + 3)
					{
						GameScreen3.DropOffsetY = PartyMenuPanel.SlotHeight + 3;
					}
				}
			}
			else if (GameScreen3.DropOffsetY > 0)
			{
				GameScreen3.DropOffsetY -= GameScreen3.DropStep;
			}
			else
			{
				GameScreen3.ActiveDrop = null;
			}
			// Tapping the visible notice finds its slot, sends that slot's team action and
			// dismisses the notice early.
			if (GameClient.IsTouchMode && GameClient.IsMouseDownInArea(InputRouter.ViewportWidth - PartyMenuPanel.SlotWidth / 2, GameScreen3.DropOffsetY - PartyMenuPanel.SlotHeight, PartyMenuPanel.SlotWidth, PartyMenuPanel.SlotHeight))
			{
				GameClient.IsPointerClicked = false;
				ItemSlot slot = ItemSlot.FindEntry(GameScreen3.ActiveDrop.Target, GameScreen3.ActiveDrop.Channel);
				if (slot != null)
				{
					ListMenu.ActiveEntry = slot;
					slot.SendTeamAction();
				}
				GameScreen3.ActiveDrop = null;
			}
		}
		// The next queued entry is taken from the front of EventList and removed from it only when
		// no notice is showing.
		if (GameScreen3.ActiveDrop == null && GameScreen3.EventList.CountNullSafe() > 0)
		{
			GameScreen3.ActiveDrop = (ItemSlot)GameScreen3.EventList.LookupAt(0);
			GameScreen3.DropOffsetY = 0;
			GameScreen3.DropTimer = 0;
			GameScreen3.EventList.DeleteSlot(0);
		}
	}

	public void AdjustLayoutForMode()
	{
		// This overwrites part of the positions set by InitializeLayout, and wide screens move
		// some of them again.
		GameScreen3.LabelPoints[0][0] = -45;
		GameScreen3.LabelPoints[1][0] = 0;
		GameScreen3.LabelPoints[1][1] = 87;
		GameScreen3.ButtonX = 2;
		if (GameClient.IsWideScreen)
		{
			GameScreen3.LabelPoints[4][1] = -52;
			GameScreen3.LabelPoints[1][0] = 0;
			GameScreen3.LabelPoints[3][1] = 83;
			GameScreen3.ButtonX = 71;
		}
	}
}
