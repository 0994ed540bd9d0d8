public partial class GameScreen3
{
	/// <summary>
	/// Picks one of two layouts. In touch mode, when ListOffset is under 75 and ClanDamList has
	/// entries, only the entry list is drawn. Otherwise the action slots, bonus slots, touch
	/// buttons, card slots and animated sprites are drawn in that order, so later layers paint over
	/// earlier ones.
	/// </summary>
	public void DrawBoard(CustomGuiRenderer canvas)
	{
		if (GameClient.IsTouchMode && ListOffset < 75 && GameScreen3.ClanDamList != null && GameScreen3.ClanDamList.CountNullSafe() > 0)
		{
			this.DrawEntryList(canvas);
		}
		else
		{
			// Action slots and the trade icon are skipped while the player is null or has
			// StatusCode 4. The touch buttons further down still draw in that case, except button
			// 2.
			if (GameScreen.Player != null && GameScreen.Player.StatusCode != 4)
			{
				if (GameClient.IsTouchMode && LayoutMode == 0)
				{
					canvas.DrawSpriteScaled(GameScreen3.ArrowSprites[0], GameScreen3.CenterX, GameScreen3.CenterY, 3);
					// Of the four held slots, an icon is drawn only for the one matching
					// ActiveSlot, and only while ActionCooldown is still running after a press.
					for (int i = 0; i < 4; i++)
					{
						if (GameScreen3.ActionCooldown > 0 && this.HeldSlots[i] == GameScreen3.ActiveSlot)
						{
							this.DrawIcon(canvas, i);
						}
					}
				}
				// Off a listed map, CooldownTimer is held at 90, so the slot branch always runs
				// there. Once the map is listed, the timer counts down one per frame through the
				// else branch. After about 90 frames the trade icon replaces the slots, unless the
				// actor is frozen.
				if (!GameClient.Map.IsMapListed())
				{
					GameScreen3.CooldownTimer = 90;
				}
				if (GameClient.Map.IsMapListed() && GameScreen3.CooldownTimer <= 0 && !Actor.IsFrozen)
				{
					if (LayoutMode == 0 && GameClient.IsTouchMode && GameScreen.ActiveBoss != null)
					{
						// The trade icon loads lazily: it loads on the first qualifying frame and
						// is drawn from the next frame on.
						if (FrameRenderer.FillSprite06 == null)
						{
							FrameRenderer.FillSprite06 = LoadedImage.LoadImageFromText("/interface/icontrade.png");
						}
						else
						{
							canvas.DrawSpriteScaled(FrameRenderer.FillSprite06, GameScreen3.SlotPositions[2][0], GameScreen3.SlotPositions[2][1], 3);
						}
					}
				}
				else
				{
					// This branch also runs while the actor is frozen on a listed map. In that
					// case the slots are drawn with the frozen corner sprite.
					if (GameScreen3.CooldownTimer > 0)
					{
						GameScreen3.CooldownTimer--;
					}
					if (GameScreen.FocusTimer <= 0)
					{
						for (int j = 0; j < GameScreen3.SlotPositions.Length; j++)
						{
							// Each slot slides from its base position by its drift scaled by
							// AnimationTick percent, using integer division. For example, a base
							// of 100, a drift of 40 and a tick of 50 give 100 + 2000/100 = 120.
							int posX = GameScreen3.SlotPositions[j][0] + GameScreen3.SlotDrift[j][0] * this.AnimationTick / 100;
							int posY = GameScreen3.SlotPositions[j][1] + GameScreen3.SlotDrift[j][1] * this.AnimationTick / 100;
							// Number labels from FrameSequence are shown only on non-touch
							// layouts, and only while the slots sit at rest (tick 0).
							if (this.AnimationTick == 0 && !GameClient.IsTouchMode)
							{
								TextTheme.Preset06.DrawTextBlock(canvas, GameScreen3.FrameSequence[j].ToString() ?? "", GameScreen3.SlotPositions[j][0] - GameScreen3.CellSize / 2 + 9, GameScreen3.SlotPositions[j][1], 0);
							}
							Occupant occupant = Actor.ActionSlots[Actor.ActiveGroup][j];
							bool blocked = false;
							// Only slot 2 can be marked blocked, using IsActionBlocked. The flag
							// dims the drawn occupant and forces the empty badge.
							if (j == 2 && this.IsActionBlocked())
							{
								blocked = true;
							}
							if (Actor.IsFrozen)
							{
								canvas.DrawSpriteScaled(FrameRenderer.CornerTopRightSprite, posX, posY, 3);
							}
							else if (GameClient.IsTouchMode)
							{
								// pressed selects the row in the 50-pixel-high badge strip. Row 0
								// is idle and row 1, at y offset 50, is the pressed look. It is
								// chosen while the cooldown runs for the slot whose FrameSequence
								// code equals ActiveSlot.
								int pressed = 0;
								if (GameScreen3.ActionCooldown > 0 && GameScreen3.ActiveSlot == GameScreen3.FrameSequence[j])
								{
									pressed = 1;
								}
								this.DrawDecorated(canvas, occupant, posX, posY, 20, blocked);
								// The empty badge covers the slot when the occupant has no Link,
								// has zero quantity, or is blocked. Slot 2 in layout 0 uses its
								// own badge sprite.
								if (occupant.Link == null || occupant.Link.Quantity == 0 || blocked)
								{
									if (j == 2 && LayoutMode == 0)
									{
										canvas.DrawHolderScaled(GameScreen3.BadgeSprites[1], 0, pressed * 50, 50, 50, 0, posX, posY, 3);
									}
									else
									{
										canvas.DrawHolderScaled(GameScreen3.BadgeSprites[0], 0, pressed * 50, 50, 50, 0, posX, posY, 3);
									}
								}
							}
							else
							{
								this.DrawDecorated(canvas, occupant, posX, posY, 20, blocked);
								canvas.DrawSpriteScaled(FrameRenderer.CornerTopRightSprite, posX, posY, 3);
							}
						}
						// Bonus slots appear only on unlisted maps in touch mode with bubbles
						// enabled. Their press codes are 200 + k, so they cannot clash with button
						// codes 100 + n.
						if (!GameClient.Map.IsMapListed() && GameClient.IsTouchMode && GameScreen.BubblesEnabled)
						{
							for (int k = 0; k < GameScreen3.BonusPositions.Length; k++)
							{
								int bonusX = GameScreen3.BonusPositions[k][0];
								int bonusY = GameScreen3.BonusPositions[k][1];
								if (GameClient.IsTouchMode)
								{
									int bonusFrame = 0;
									if (GameScreen3.ActionCooldown > 0 && GameScreen3.ActiveSlot == 200 + k)
									{
										bonusFrame = 1;
									}
									// Null entries in FrameSet are skipped, which leaves that
									// bonus position empty.
									Occupant bonusOccupant = Actor.FrameSet[k];
									if (bonusOccupant != null)
									{
										this.DrawDecorated(canvas, bonusOccupant, bonusX, bonusY, 20, false);
										canvas.DrawHolderScaled(GameScreen3.BadgeSprites[2], 0, bonusFrame * 50, 50, 50, 0, bonusX, bonusY, 3);
									}
								}
							}
						}
					}
					// The card row needs at least one tile code, and is hidden on listed maps or
					// while frozen.
					if (Actor.TileCodes != null && Actor.TileCodes.Length != 0 && !Actor.IsFrozen && !GameClient.Map.IsMapListed())
					{
						this.DrawCardRow(canvas);
					}
				}
			}
			if (GameClient.IsTouchMode)
			{
				for (int button = 0; button < GameScreen3.LabelPoints.Length; button++)
				{
					// Button 0 is never drawn here.
					if (button != 0)
					{
						// Button 2 is hidden once the map is listed and CooldownTimer has expired.
						// It is also hidden when StatusCode is 4.
						if (button != 2 || !GameClient.Map.IsMapListed() || GameScreen3.CooldownTimer > 0)
						{
							// Button 5 is drawn only when the player has a Source.
							if (button != 5 || GameScreen.Player.Source != null)
							{
								int buttonFrame = 0;
								// Touch buttons use press codes 100 + index. The pressed frame is
								// offset by that button's frame height from Buffers.
								if (GameScreen3.ActionCooldown > 0 && GameScreen3.ActiveSlot == 100 + button)
								{
									buttonFrame = 1;
								}
								if (GameScreen.Player.StatusCode != 4 || button != 2)
								{
									int buttonX = GameScreen3.LabelPoints[button][0];
									int buttonY = GameScreen3.LabelPoints[button][1];
									// While ListMenu.Changed is set, button 5 is shifted by the
									// ship's OffsetY. Its held-item icon blinks, showing during
									// the first 5 frames of every 10.
									if (button == 5 && ListMenu.Changed)
									{
										canvas.DrawHolderScaled(GameScreen3.ButtonSprites[button], 0, buttonFrame * GameScreen3.Buffers[button][1], GameScreen3.Buffers[button][0], GameScreen3.Buffers[button][1], 0, buttonX, buttonY + GameScreen3.PlayerShip.OffsetY, 0);
										if (GameClient.FrameCounter % 10 < 5)
										{
											canvas.DrawSpriteScaled(PartyMenuPanel.HeldItemIcon, buttonX, buttonY + 3 + GameScreen3.PlayerShip.OffsetY, 0);
										}
									}
									else
									{
										canvas.DrawHolderScaled(GameScreen3.ButtonSprites[button], 0, buttonFrame * GameScreen3.Buffers[button][1], GameScreen3.Buffers[button][0], GameScreen3.Buffers[button][1], 0, buttonX, buttonY, 0);
									}
								}
							}
						}
					}
				}
			}
			// Card slots and, for non-touch play, the entry list appear only when the main game
			// screen is current.
			if (GameClient.CurrentScreen == GameClient.MainGameScreen)
			{
				this.DrawCardSlots(canvas);
				if (!GameClient.IsTouchMode)
				{
					this.DrawEntryList(canvas);
				}
			}
			if (this.AnimationTick > 0)
			{
				this.AnimateSprites(canvas);
			}
		}
	}

	/// <summary>
	/// Builds a zero-padded HH:MM:SS string. For example, 3725 gives hours 1 → "01", minutes 62 %
	/// 60 = 2 → "02" and seconds 5 → "05", so "01:02:05". Negative input returns all zeros. Hours
	/// of 100 or more are not clamped, so they print three or more digits.
	/// </summary>
	public static string FormatTime(int seconds)
	{
		if (seconds < 0)
		{
			return "00:00:00";
		}
		string text = "";
		text = ((seconds / 60 / 60 < 10) ? (text + "0" + (seconds / 60 / 60).ToString()) : (text + (seconds / 60 / 60).ToString()));
		text += ":";
		text = ((seconds / 60 % 60 < 10) ? (text + "0" + (seconds / 60 % 60).ToString()) : (text + (seconds / 60 % 60).ToString()));
		text += ":";
		if (seconds % 60 < 10)
		{
			return text + "0" + (seconds % 60).ToString();
		}
		return text + (seconds % 60).ToString();
	}

	public void Tick()
	{
		// The cooldown counts down once per tick, never below zero. DrawBoard reads it to show
		// pressed frames.
		if (GameScreen3.ActionCooldown > 0)
		{
			GameScreen3.ActionCooldown--;
		}
		this.SelectTargetEnemy();
		// Input is handled only when MapType is not 0. Target selection runs on every tick.
		if (TileMap.MapType != 0)
		{
			this.HandleInput();
		}
	}

	public static void DrawBadge(CustomGuiRenderer canvas)
	{
		// BadgeFrame counts from 0 to 9 across frames. Halving it shows tiles 0 through 4, each
		// for two frames, and nothing is drawn from 10 on.
		if (GameScreen3.BadgeFrame < 10 && FrameRenderer.TextureFrame07 != null)
		{
			FrameRenderer.TextureFrame07.DrawTop(GameScreen3.BadgeFrame / 2, GameScreen3.BadgeX2, GameScreen3.BadgeY, 0, 3, canvas);
		}
	}

	public static void UpdateEffects()
	{
		// Only one claimed effect runs at a time. While one exists, it is advanced and the queue
		// is not scanned. It is dropped once IsActive reports true.
		if (GameScreen3.ClaimedEffect != null)
		{
			GameScreen3.ClaimedEffect.TickAdvance();
			if (GameScreen3.ClaimedEffect.IsActive)
			{
				GameScreen3.ClaimedEffect = null;
			}
		}
		else
		{
			// Takes the first queued effect of kind 1 or 5 and copies it into ClaimedEffect. It
			// posts the text to the notice chat tab, removes it from the queue, then stops
			// scanning, so at most one is claimed per call.
			for (int i = 0; i < GameScreen3.ActiveEffects.CountWithFallback(); i++)
			{
				TextAnimator effect = (TextAnimator)GameScreen3.ActiveEffects.PickAt(i);
				if (effect.Kind == 1 || effect.Kind == 5)
				{
					GameScreen3.ClaimedEffect = new TextAnimator(effect.Text, effect.Kind);
					GameScreen3.ClaimedEffect.StartSequenceN(effect.Strategy);
					GameScreen3.ClaimedEffect.Level = effect.Level;
					string text = "";
					// A Level of zero or more adds the level prefix to the posted text. Negative
					// levels post the text alone.
					if (GameScreen3.ClaimedEffect.Level >= 0)
					{
						text = Strings.LevelPrefix + "hiện tại";
					}
					GameClient.ChatTabs.AddTabPlain(Strings.NoticeTab, "Email hoặc số điện thoại", text + effect.Text, 1, false);
					GameScreen3.ActiveEffects.WithdrawItem(effect);
					break;
				}
			}
		}
		GameScreen3.CurrentNotice = GameScreen3.TakeFromPool(GameScreen3.CurrentNotice, 1);
		GameScreen3.HeadNotice = GameScreen3.TakeFromPool(GameScreen3.HeadNotice, 6);
		// The floating text advances only while IsActive is false. FlashTimer drops by 4 per call
		// during that time and can go below zero.
		if (GameScreen3.ActiveFloatingText != null && !GameScreen3.ActiveFloatingText.IsActive)
		{
			GameScreen3.ActiveFloatingText.TickHoldH();
			if (GameScreen3.FlashTimer > 0)
			{
				GameScreen3.FlashTimer -= 4;
			}
		}
		for (int i = 0; i < GameScreen3.ActiveEffects2.CountSafe(); i++)
		{
			TextAnimator floating = (TextAnimator)GameScreen3.ActiveEffects2.RetrieveAt(i);
			// Effects reaching frame 83 are removed. The index steps back so the item shifted into
			// that slot is checked too.
			if (floating.Frame >= 83)
			{
				GameScreen3.ActiveEffects2.DeleteItemAt(i);
				i--;
			}
		}
	}

	public void DrawRows(CustomGuiRenderer canvas)
	{
		// Each actor row sits at 15 + RowIndex × 30. The HP bar is 8 above it and the MP bar 11
		// below the HP bar. For example, RowIndex 2 gives a row at 75, HP at 67 and MP at 78.
		int rowHeight = 30;
		int leftX = 20;
		int rightX = InputRouter.ScaledWidth - 20;
		int topY = 15;
		for (int i = 0; i < GameScreen.ActorList.CountNullSafe(); i++)
		{
			Actor3 actor = (Actor3)GameScreen.ActorList.LookupAt(i);
			// Side 1 is drawn from the left edge and side 2 mirrored at the right edge. Sides
			// other than 1 and 2 are not drawn.
			if (actor.Side == 1)
			{
				GameScreen3.DrawItemSlot(canvas, 1, actor.HitPoints, actor.MaxHp, leftX + 7, topY + actor.RowIndex * rowHeight - 8, 0, 9, 66, 0, false, actor.Shield, false, 0, 1L);
				GameScreen3.DrawItemSlot(canvas, 2, actor.Mp, actor.MaxMp, leftX + 7, topY + actor.RowIndex * rowHeight + 11 - 8, 0, 9, 66, 0, false, 0, false, 0, 1L);
				// The border sheet loads lazily. The first frame that loads it skips drawing the
				// border.
				if (FrameRenderer.TextureFrame08 == null)
				{
					FrameRenderer.TextureFrame08 = new TileSheet(LoadedImage.LoadImageFromText("/interface/border.png"), 26, 26);
				}
				else
				{
					FrameRenderer.TextureFrame08.DrawTop(0, leftX - 2, topY + actor.RowIndex * rowHeight + 2, 0, 3, canvas);
				}
				actor.DrawAvatar(canvas, leftX - 2, topY + actor.RowIndex * rowHeight - 2, 2);
				TextTheme.Preset04.DrawTextBlock(canvas, actor.Level.ToString() ?? "", leftX + 6, topY + actor.RowIndex * rowHeight + 2, 2);
			}
			else if (actor.Side == 2)
			{
				// On the right side the 66-wide bars end 7 pixels before rightX, so they start at
				// rightX − 73. The true flag reverses their fill.
				GameScreen3.DrawItemSlot(canvas, 1, actor.HitPoints, actor.MaxHp, rightX - 7 - 66, topY + actor.RowIndex * rowHeight - 8, 0, 9, 66, 0, true, actor.Shield, false, 0, 1L);
				GameScreen3.DrawItemSlot(canvas, 2, actor.Mp, actor.MaxMp, rightX - 7 - 66, topY + actor.RowIndex * rowHeight + 11 - 8, 0, 9, 66, 0, true, 0, false, 0, 1L);
				if (FrameRenderer.TextureFrame08 == null)
				{
					FrameRenderer.TextureFrame08 = new TileSheet(LoadedImage.LoadImageFromText("/interface/border.png"), 26, 26);
				}
				else
				{
					FrameRenderer.TextureFrame08.DrawTop(0, rightX + 2, topY + actor.RowIndex * rowHeight + 2, 0, 3, canvas);
				}
				actor.DrawAvatar(canvas, rightX + 2, topY + actor.RowIndex * rowHeight - 2, 0);
				TextTheme.Preset04.DrawTextBlock(canvas, actor.Level.ToString() ?? "", rightX - 6, topY + actor.RowIndex * rowHeight + 2, 2);
			}
		}
	}

	private void DrawPanel2(CustomGuiRenderer canvas)
	{
		int divisor = 1;
		// The panel is skipped while a message box is visible or in companion mode. In touch mode
		// it is also skipped when ListOffset is under 116 and ClanDamList holds more than one
		// entry.
		if (!GameClient.MessageBox.IsVisible && (!GameClient.IsTouchMode || ListOffset >= 116 || GameScreen3.ClanDamList == null || GameScreen3.ClanDamList.CountOrDefault() <= 1) && !GameScreen.IsCompanionMode)
		{
			// Mode 6, or Map.Active 168, swaps in the settings or time panel depending on
			// LayoutMode2.
			if (GameScreen3.BottomBar.Mode == 6 || GameClient.Map.Active == 168)
			{
				if (GameScreen3.LayoutMode2 == 0)
				{
					this.DrawSettingsPanel(canvas);
					return;
				}
				this.DrawTimePanel(canvas);
				return;
			}
			else
			{
				int height = GameScreen3.PanelHeight;
				int panelY = -80;
				int panelX = InputRouter.ScaledWidth - height / 4 - 5;
				// Outside touch mode, when there is more than one clan entry, the panel moves to
				// (−127, 127).
				if (!GameClient.IsTouchMode && GameScreen3.ClanDamList != null && GameScreen3.ClanDamList.CountFallback() > 1)
				{
					panelY = 127;
					panelX = -127;
				}
				if (GameScreen3.BottomBar.Mode == 1)
				{
					height = 43;
					panelX = InputRouter.ScaledWidth - height / 2;
					panelY = -51 + GameScreen.LevelCounter;
					// A Map.Active value from 0 to 165 moves the selector down to 96 plus
					// the level counter.
					if (GameClient.Map.Active >= 0 && GameClient.Map.Active <= 165)
					{
						panelY = 96 + GameScreen.LevelCounter;
					}
					FrameRenderer.DrawSelector(canvas, panelX - height / 5 - 4, panelY + 4, height, -91);
				}
				else
				{
					FrameRenderer.DrawPortrait(canvas, panelX - height / 4, panelY, height, -102, 0, 1);
				}
				// The text offsets use CursorOffset / 7 for the status line. The clock uses
				// CursorOffset / divisor + CursorOffset / 2 + 7, and with divisor at 1 that equals
				// 1.5 × CursorOffset + 7.
				TextTheme.Preset04.DrawTextBlock(canvas, GameScreen3.BottomBar.StatusText, panelX, panelY + GameScreen3.CursorOffset / 7, 2);
				GameScreen3.BottomBar.DrawClockText(canvas, TextTheme.Preset04, panelX, panelY + GameScreen3.CursorOffset / divisor + GameScreen3.CursorOffset / 2 + 7, 7);
				return;
			}
		}
	}

	public static void DrawStatus(CustomGuiRenderer canvas, int x, int y, bool pinned, int kind)
	{
		switch (kind)
		{
		case 0:
			// Rows are culled once their 18-pixel height scrolls fully above the top (y +
			// ExtraOffset + 18 ≤ 0). Pinned rows ignore ExtraOffset and always draw.
			if (pinned || y + GameScreen3.ExtraOffset + 18 > 0)
			{
				int rowY = y + GameScreen3.ExtraOffset;
				if (pinned)
				{
					rowY = y;
				}
				FrameRenderer.DrawPortrait(canvas, x, rowY, GameScreen3.BarMaxWidth, 18, 1, 4);
				rowY += 9;
				FrameRenderer.TextureFrame16.DrawTop(0, x + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.TileWidth / 2 - 3, rowY, 0, 3, canvas);
				FrameRenderer.TextureFrame16.DrawTop(1, x + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.TileWidth / 2 + 45, rowY, 0, 3, canvas);
				FrameRenderer.TextureFrame16.DrawTop(7, x + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.TileWidth / 2 + 90, rowY, 0, 3, canvas);
				if (GameScreen.Player != null)
				{
					// Values are drawn only with a player present. The icons behind them draw
					// regardless.
					TextTheme.Preset11.DrawTextBlock(canvas, " " + FrameRenderer.FormatLargeNumber(Actor.ElapsedTicks2), x + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.TileWidth - 4, rowY - 5, 0);
					TextTheme.Preset12.DrawTextBlock(canvas, " " + FrameRenderer.FormatThousands(GameScreen.Player.Gold), x + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.TileWidth + 45, rowY - 5, 0);
					TextTheme.Preset14.DrawTextBlock(canvas, " " + FrameRenderer.FormatLargeNumber(GameScreen.Player.Gems), x + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.TileWidth + 91, rowY - 5, 0);
				}
			}
			break;
		case 1:
			if (pinned || y + GameScreen3.ExtraOffset + 18 > 0)
			{
				int rowY2 = y + GameScreen3.ExtraOffset;
				if (pinned)
				{
					rowY2 = y;
				}
				FrameRenderer.DrawPortrait(canvas, x, rowY2, GameScreen3.BarMaxWidth, 18, 1, 3);
				rowY2 += 9;
				FrameRenderer.TextureFrame16.DrawTop(2, x + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.TileWidth / 2, rowY2, 0, 3, canvas);
				FrameRenderer.TextureFrame16.DrawTop(3, x + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.TileWidth / 2 + 45, rowY2, 0, 3, canvas);
				FrameRenderer.TextureFrame16.DrawTop(4, x + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.TileWidth / 2 + 93, rowY2, 0, 3, canvas);
				if (GameScreen.Player != null)
				{
					TextTheme.Preset11.DrawTextBlock(canvas, " " + Actor.HealBonus.ToString(), x + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.TileWidth, rowY2 - 5, 0);
					TextTheme.Preset11.DrawTextBlock(canvas, " " + Actor.DefenseBonus.ToString(), x + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.TileWidth + 45, rowY2 - 5, 0);
					TextTheme.Preset11.DrawTextBlock(canvas, " " + Actor.SpeedBonus.ToString(), x + GameScreen3.ColumnOffset + FrameRenderer.TextureFrame16.TileWidth + 93, rowY2 - 5, 0);
				}
			}
			// Kinds other than 0 and 1 draw nothing.
			break;
		}
		// UpdateShake runs on every call, whatever the kind and whether or not the row was culled.
		GameScreen3.UpdateShake();
	}

	public static void DrawAim(CustomGuiRenderer canvas)
	{
		// The aim marker shows only for a live, visible boss whose StateCode is neither 0 nor 1.
		if (GameScreen.ActiveBoss != null && GameScreen.ActiveBoss.StateCode != 0 && GameScreen.ActiveBoss.StateCode != 1 && !GameScreen.ActiveBoss.IsDead && !GameScreen.ActiveBoss.IsHidden)
		{
			Actor3 target = GameScreen.ActiveBoss;
			// A single-column sheet is drawn as a static image that bobs up by FrameCounter % 5
			// pixels.
			if (FrameRenderer.TextureFrame12.Columns == 1)
			{
				canvas.DrawSpriteScaled(FrameRenderer.TextureFrame12.Image, target.PositionX, target.PositionY - target.Height - target.ShakeOffsetY - target.HeadOffset - GameClient.FrameCounter % 5, 3);
				return;
			}
			// Otherwise PulseStep ping-pongs between 0 and Columns − 1, moving one step every
			// third frame. With 4 columns, a climb from 0 to 3 takes 9 frames.
			if (GameScreen3.IsPulsingUp)
			{
				if (GameClient.FrameCounter % 3 == 0)
				{
					GameScreen3.PulseStep++;
				}
				if (GameScreen3.PulseStep >= FrameRenderer.TextureFrame12.Columns - 1)
				{
					GameScreen3.IsPulsingUp = false;
				}
			}
			else
			{
				if (GameClient.FrameCounter % 3 == 0)
				{
					GameScreen3.PulseStep--;
				}
				if (GameScreen3.PulseStep <= 0)
				{
					GameScreen3.IsPulsingUp = true;
				}
			}
			FrameRenderer.TextureFrame12.DrawTop(GameScreen3.PulseStep, target.PositionX, target.PositionY - target.Height - target.ShakeOffsetY - target.HeadOffset - 3, 0, 3, canvas);
		}
	}

	public static void DrawBanner(CustomGuiRenderer canvas)
	{
		if (GameScreen.HasInfoPanel)
		{
			TextTheme theme = TextTheme.Preset04;
			string bannerText = Strings.BannerText;
			int lineHeight = theme.GetRowLineHeight();
			int textWidth = theme.MeasureTextWidthWrap(bannerText);
			int padding = 5;
			int textX = 5;
			int bannerY = 72;
			// The banner is as wide as the text plus 5 pixels of padding on each side. The text is
			// centred vertically in the 20-pixel height, at 72 + 10 − lineHeight / 2.
			int bannerWidth = textWidth + padding * 2;
			int bannerHeight = 20;
			canvas.DrawHolderScaled(GameScreen3.BannerImage, 0, 0, bannerWidth, bannerHeight, 0, 0f, bannerY, 0);
			theme.DrawTextBlock(canvas, Strings.BannerText, textX, bannerY + bannerHeight / 2 - lineHeight / 2, 0);
		}
	}
}
