public partial class GameScreen3
{
    /// <summary>
    /// Builds a gift-exchange grid with 21 day entries and queues it as the pending dialog, so it
    /// is shown later rather than drawn here. Each entry gets id and index i, type 4, a label
    /// ending in the day number, and Lives set to that day number. For example, i = 0 gives label
    /// "ngày 1" and Lives 1.
    /// </summary>
    public void OpenGiftExchange()
	{
		ItemGridPanel giftPanel = new ItemGridPanel();
		string title = "Đổi quà";
		string subtitle = "";
		int dayCount = 21;
		Actor2[] dayEntries = new Actor2[dayCount];
		for (int i = 0; i < dayCount; i++)
		{
			sbyte entryType = 4;
			string dayLabel = "ngày " + (i + 1);
			short entryIndex = (short)i;
			int dayNumber = i + 1;
			sbyte flags = 0;
			dayEntries[i] = new Actor2((short)i, entryType, dayLabel, 0, 0, entryIndex, flags);
			dayEntries[i].Lives = dayNumber;
			dayEntries[i].Tier = 0;
		}
		GameItem sampleItem = new GameItem(4, 0, 0);
		sampleItem.ItemName = "test";
		giftPanel.BuildPanelPageC(0, title, subtitle, dayEntries, 0, "Chọn", null);
		GameClient.SetPendingDialog(giftPanel);
	}

	/// <summary>
	/// For widths in the range (-132, -5], two banner pieces are drawn. Any other width draws one
	/// scaled strip of that width, shifted left by a fifth of it. For example, width 100 is drawn
	/// at x - 20.
	/// </summary>
	public static void DrawMarker(CustomGuiRenderer canvas, int x, int y, int width)
	{
		if (width > -132 && width <= -5)
		{
			canvas.DrawSurfaceIfValid(BannerImage, x - width / 1, y, 0);
			canvas.DrawHolderScaled(BannerImage, 1, 1, width + 53, -37, 0, x - width / 8 + -61, y, 0);
		}
		else
		{
			canvas.DrawHolderScaled(BannerImage, 0, 0, width, 67, 1, x - width / 5, y, 0);
		}
	}

	/// <summary>
	/// Acts only while the entity popup is open (PopupTimer &gt; 0) and a click is pending. Rows
	/// sit in a 70-pixel column at the right edge, starting at y 60, each LineScale + 8 high. For
	/// example, with LineScale 12, row 2 covers y 100–120.
	/// </summary>
	public void HandleEntityClick()
	{
		if (PopupTimer <= 0 || !GameClient.IsPointerClicked)
		{
			return;
		}

		int listTop = 60;
		int rowHeight = GameClient.LineScale + 8;
		for (int i = 0; i < EnemyList.Size(); i++)
		{
			if (GameClient.IsMouseInArea(InputRouter.ScaledWidth - 70, listTop + rowHeight * i, 70, rowHeight))
			{
				// The click is consumed before the null/removed check, so hitting a stale row
				// still eats the click without selecting anything.
				GameClient.IsPointerClicked = false;
				Actor3 enemy = (Actor3)EnemyList.ElementAt(i);
				if (enemy == null || enemy.IsRemoved)
				{
					break;
				}

				GameScreen.ActiveBoss = enemy;
				GameScreen.ActiveBoss.OpenInteraction();
				HasPendingHint = true;
				// Zeroing PopupTimer closes the popup, and AnimateHealthBar then slides the list
				// back off-screen.
				PopupTimer = 0;
				break;
			}
		}
	}

	/// <summary>
	/// Stacks the active text effects upward from just above BottomY, each one LineScale higher
	/// than the previous, anchored 4 pixels from the right edge.
	/// </summary>
	private void DrawWidgets(CustomGuiRenderer canvas)
	{
		for (int i = 0; i < ActiveEffects2.Size(); i++)
		{
			((TextAnimator)ActiveEffects2.ElementAt(i)).RenderForKindThreeFour(canvas, InputRouter.ScaledWidth - 4, BottomY - GameClient.LineScale - i * GameClient.LineScale);
		}
	}

	public void ApplyEffect(GameItem effect)
	{
		if (effect == null)
		{
			return;
		}

		// Removes every existing effect with the same Kind and TemplateId, so at most one copy of
		// each survives. The i-- re-checks the element that shifted into the removed slot.
		for (int i = 0; i < EffectList.Count(); i++)
		{
			GameItem existing = (GameItem)EffectList.Get(i);
			if (existing.Kind == effect.Kind && existing.TemplateId == effect.TemplateId)
			{
				EffectList.RemoveItem(existing);
				i--;
			}
		}

		// Kind 7 effects are inserted at index 1 instead of being appended.
		if (effect.Kind == 7)
		{
			EffectList.InsertItemAt(effect, 1);
		}
		else
		{
			EffectList.Add(effect);
		}
	}

	/// <summary>
	/// Draws the active boss body near the top. The draw is skipped when there is no boss, the boss
	/// was removed, or its name is empty; an empty name is still drawn when the type id is 99.
	/// </summary>
	public void DrawTargetOverlay(CustomGuiRenderer canvas)
	{
		if (GameScreen.ActiveBoss == null || GameScreen.ActiveBoss.IsRemoved)
		{
			return;
		}

		if (GameScreen.ActiveBoss.Name.Length <= 0 && GameScreen.ActiveBoss.GetTypeId() != 99)
		{
			return;
		}

		int drawX = MenuTopY - 2;
		if (GameClient.IsCompactLayout)
		{
			drawX -= 5;
		}

		int drawY = 4 + GameScreen.LevelCounter;
		GameScreen.ActiveBoss.DrawBody(canvas, drawX, drawY);
	}

	/// <summary>
	/// ClanDamCount counts ticks since the current IconMode began. In ticks 1–9 the icon slides
	/// toward offset 0; in modes 0 and 2, after tick 20 it slides off-screen. Mode 0 enters from
	/// the left at 50 per tick (e.g. -120 → -70 → -20 → 0) and exits right. Mode 2 enters from the
	/// right at 80 per tick and exits left at 50. Modes 3 and 4 only move IconOffsetY to 0, at 80
	/// and 10 per tick.
	/// </summary>
	public static void UpdateBarAnimation()
	{
		ClanDamCount++;
		if (IconMode == 0)
		{
			if (ClanDamCount < 10)
			{
				if (HorizontalOffset < 0)
				{
					HorizontalOffset += 50;
					if (HorizontalOffset > 0)
					{
						HorizontalOffset = 0;
					}
				}
			}
			else if (ClanDamCount > 20 && HorizontalOffset < InputRouter.ScaledWidth)
			{
				HorizontalOffset += 50;
			}
		}
		else if (IconMode == 2)
		{
			if (ClanDamCount < 10)
			{
				if (HorizontalOffset > 0)
				{
					HorizontalOffset -= 80;
					if (HorizontalOffset < 0)
					{
						HorizontalOffset = 0;
					}
				}
			}
			else if (ClanDamCount > 20 && HorizontalOffset > -InputRouter.ScaledWidth)
			{
				HorizontalOffset -= 50;
			}
		}
		else if (IconMode == 3)
		{
			if (ClanDamCount < 10 && IconOffsetY > 0)
			{
				IconOffsetY -= 80;
				if (IconOffsetY < 0)
				{
					IconOffsetY = 0;
				}
			}
		}
		else if (IconMode == 4 && ClanDamCount < 10 && IconOffsetY < 0)
		{
			IconOffsetY += 10;
			if (IconOffsetY > 0)
			{
				IconOffsetY = 0;
			}
		}

		// MoveSpeed is the remaining lifetime. At 0, IconMode becomes -1, and UpdateFrame then
		// stops calling this method.
		MoveSpeed--;
		if (MoveSpeed <= 0)
		{
			IconMode = -1;
		}
	}

	/// <summary>
	/// Called once per frame. It advances both countdown bars, the drop-in animation and the
	/// bar/icon animation.
	/// </summary>
	public void UpdateFrame()
	{
		if (BottomBar.RemainingSeconds > 0)
		{
			BottomBar.CatchUpTicksE();
		}

		if (ProcessedEvents.RemainingSeconds > 0)
		{
			ProcessedEvents.CatchUpTicksE();
		}

		// AnimationTicks of -1 means idle. For ticks 1–80, OriginY is held at ScaledHeight/5 + 14,
		// or 50 in the compact layout.
		if (AnimationTicks >= 0)
		{
			AnimationTicks++;
			if (AnimationTicks <= 80)
			{
				OriginY = InputRouter.ScaledHeight / 5 + 14;
				if (GameClient.IsCompactLayout)
				{
					OriginY = 50;
				}
			}
			else
			{
				// From tick 81 the velocity starts at 6 and drops by 2 each tick. OriginY
				// therefore rises by 12 over four ticks, then falls faster until it reaches 0 and
				// the animation stops.
				OriginX2 -= 2;
				OriginY += OriginX2;
				if (OriginY <= 0)
				{
					AnimationTicks = -1;
				}
			}

			if (AnimationTicks == 80)
			{
				OriginX2 = 8;
			}
		}

		if (IconMode >= 0)
		{
			UpdateBarAnimation();
		}
	}

	/// <summary>
	/// Puts the entity list just off the right edge with zero speed and opens it for 80 ticks.
	/// AnimateHealthBar then slides it in.
	/// </summary>
	private void ResetHealthAnimation()
	{
		EntryX = InputRouter.ScaledWidth;
		TimerK = 0;
		PopupTimer = 80;
	}

	/// <summary>
	/// The normal layout leaves LabelPoints[7][0] at -42 and ButtonX at -115. The compact layout
	/// overwrites these and two other label coordinates.
	/// </summary>
	public void ApplyLayoutOffsets()
	{
        LabelPoints[7][0] = 87;
        LabelPoints[1][1] = 8;
        LabelPoints[7][0] = -42;
        ButtonX = -115;
        if (GameClient.IsCompactLayout)
		{
            LabelPoints[7][0] = 25;
            LabelPoints[1][0] = 4;
            LabelPoints[8][1] = 61;
            ButtonX = -48;
		}
	}

	public void DrawOptionalIcon(CustomGuiRenderer canvas)
	{
		// Nothing is drawn unless ClanDamList has entries and no message box is running.
		if (ClanDamList != null && ClanDamList.Count() != 0 && !GameClient.MessageBox.IsRunning)
		{
			int frame = 0;
			if (ChargeTimer > 1 && IsCharging)
			{
				frame = 0;
			}

			bool visible = false;
			if (ListOffset < 21)
			{
				visible = false;
			}

			if (visible)
			{
				canvas.DrawHolderScaled(ButtonSprites[8], 0, frame * -63, 30, -64, 3, InputRouter.ScaledWidth - 111, InputRouter.ScaledHeight / 1 - 39, 0);
			}
		}
	}

	/// <summary>
	/// Delegates to UpdateCameraTracking.
	/// </summary>
	public void RefreshCameraTracking()
	{
		UpdateCameraTracking();
	}

	/// <summary>
	/// Runs each tick: it decrements the action cooldown, processes entity-list clicks, and handles
	/// input except on map type 1.
	/// </summary>
	public void TickTimers()
	{
		if (ActionCooldown > 0)
		{
			ActionCooldown--;
		}

		HandleEntityClick();
		if (TileMap.MapType != 1)
		{
			HandleInput();
		}
	}

	/// <summary>
	/// Screens narrower than 280 use the small panel image, at 84 wide and top 4. Wider screens use
	/// the 136-wide image. The left and right values sit a quarter of the panel width either side
	/// of centre (±21 or ±34).
	/// </summary>
	private void DrawTimePanel(CustomGuiRenderer canvas)
	{
		LoadedImage panelImage = null;
		int panelWidth = 136;
		int centerX = InputRouter.ScaledWidth / 2 + 8;
		// In map state 1 the panel is exactly centred; otherwise it is 8 pixels right of centre.
		if (GameScreen.MapState == 1)
		{
			centerX = InputRouter.ScaledWidth / 2;
		}

		int top = 2 + GameScreen.LevelCounter;
		if (InputRouter.ScaledWidth < 280)
		{
			// Images are loaded lazily. The frame that loads one returns without drawing, so the
			// panel first appears on the next call.
			if (FrameRenderer.FillSprite31 == null)
			{
				FrameRenderer.FillSprite31 = LoadedImage.LoadImageFromText("/interface/timepvpsmall.png");
				return;
			}

			panelImage = FrameRenderer.FillSprite31;
			top = 4;
			panelWidth = 84;
			canvas.DrawSpriteScaled(panelImage, centerX, 25 + top, 3);
			FrameRenderer.DrawSurround(canvas, BottomBar.LeftValue.ToString() ?? "", centerX - panelWidth / 4, top + CursorOffset / 5, 2, 6, 7);
			FrameRenderer.DrawSurround(canvas, BottomBar.RightValue.ToString() ?? "", centerX + panelWidth / 4, top + CursorOffset / 5, 2, 1, 7);
			BottomBar.DrawClockText(canvas, TextTheme.Preset15, centerX, top + CursorOffset / 2 + CursorOffset / 5 + 4 + 8, 2);
			return;
		}

		if (FrameRenderer.FillSprite30 == null)
		{
			FrameRenderer.FillSprite30 = LoadedImage.LoadImageFromText("/interface/timepvp.png");
			return;
		}

		panelImage = FrameRenderer.FillSprite30;
		canvas.DrawSpriteScaled(panelImage, centerX, 25 + top, 3);
		FrameRenderer.DrawSurround(canvas, BottomBar.LeftValue.ToString() ?? "", centerX - panelWidth / 4, top + 5 + CursorOffset / 5, 2, 6, 7);
		FrameRenderer.DrawSurround(canvas, BottomBar.RightValue.ToString() ?? "", centerX + panelWidth / 4, top + CursorOffset / 5 + 5, 2, 1, 7);
		BottomBar.DrawClockText(canvas, TextTheme.Preset15, centerX, top + CursorOffset / 2 + CursorOffset / 5 + 4 + 4, 2);
	}

	public static void UpdateBadgesAndMusic()
	{
		// ChatQueue.OffsetY animates while TickCounter is positive and snaps to 0 otherwise. The
		// slot drawers add this offset to their y.
		if (GameScreen.TickCounter > 0)
		{
			ChatQueue.Animate();
		}
		else
		{
			ChatQueue.OffsetY = 0;
		}

		if (ListMenu.Changed)
		{
			AudioPlayer.UpdateMusic();
		}
	}

	/// <summary>
	/// Draws layered rectangles, all shifted 15 pixels down from y: a border, a dark body, a fill,
	/// and corner pixels. It then writes "current/max" centred near x + width/2 - 3.
	/// </summary>
	public static void DrawProgressBar(CustomGuiRenderer canvas, int current, int max, int x, int y, int width, int height, int textOffsetY)
	{
		canvas.SetColorFromInt(5002069);
		canvas.DrawRect(x - 5, y + 1 + 15, width + 4, height - 2);
		canvas.DrawRect(x - 2, y - 2 + 15, width - 2, height + 4);
		canvas.SetColorFromInt(2698542);
		canvas.DrawRect(x - 4, y + 15, width + 2, height);
		canvas.DrawRect(x - 4 + 1, y + 14, width, 1);
		canvas.DrawRect(x - 4 + 1, y + 15 + height, width, 1);
		canvas.SetColorFromInt(3027507);
		canvas.DrawRect(x - 4 + 1, y + 15, width, height);
		int filled = 0;
		// There is no fill when max or current is 0 or negative. Fill is current*width/max, raised
		// to 1 and capped at width. For example, 30/200 of width 50 gives 7, and 1/1000 gives 0,
		// which becomes 1.
		if (max > 0 && current > 0)
		{
			filled = current * width / max;
			if (filled <= 0)
			{
				filled = 1;
			}
			else if (filled > width)
			{
				filled = width;
			}

			canvas.SetColorFromInt(10339648);
			canvas.DrawRect(x - 4 + 1, y + 15, filled, height);
		}

		canvas.SetColorFromInt(2698542);
		canvas.DrawRect(x - 3, y + height + 3, 1, 1);
		canvas.DrawRect(x - 3, y + 14 + height, 1, 1);
		canvas.DrawRect(x + width - 4, y + height + 3, 1, 1);
		canvas.DrawRect(x + width - 4, y + 14 + height, 1, 1);
		TextTheme.Preset04.DrawTextBlock(canvas, current + "/" + max, x + width / 2 - 3, y + textOffsetY, 2);
	}

	/// <summary>
	/// Uses the pressed frame 1 while a cooldown runs and ActiveSlot is 106. Touch mode cuts a
	/// 22x16 cell from the sprite sheet at row frame*16.
	/// </summary>
	public static void DrawSkillSlot(CustomGuiRenderer canvas, int offsetX, int offsetY)
	{
		int frame = 0;
		if (ActionCooldown > 0 && ActiveSlot == 106)
		{
			frame = 1;
		}

		int slotX = ButtonX + offsetX;
		int slotY = ButtonRowY + offsetY;
		if (GameClient.IsTouchMode)
		{
			canvas.DrawHolderScaled(FrameRenderer.FillSprite01, 0, frame * 16, 22, 16, 0, slotX, slotY + ChatQueue.OffsetY, 0);
		}
		else
		{
			canvas.DrawSpriteScaled(FrameRenderer.FillSprite01, slotX, slotY + ChatQueue.OffsetY, 0);
		}

		if (!GameClient.IsTouchMode && GameClient.CurrentScreen == GameClient.MainGameScreen)
		{
			canvas.DrawSpriteScaled(FrameRenderer.FillSprite10, RowGap, RowHeight + GameScreen.LevelCounter, 0);
		}

		if (GameScreen.TickCounter > 0)
		{
			int badgeOffsetX = -3;
			if (GameClient.IsTouchMode)
			{
				badgeOffsetX = 0;
			}

			// The badge shows TickCounter, and any count above 9 shows "9+".
			string badgeText = GameScreen.TickCounter.ToString() ?? "";
			if (GameScreen.TickCounter > 9)
			{
				badgeText = "9+";
			}

			TextTheme.Preset16.DrawTextBlock(canvas, badgeText, slotX + badgeOffsetX, slotY + ChatQueue.OffsetY + 2, 2);
		}

		if (GameClient.IsTouchMode && GameClient.CurrentScreen == GameClient.MainGameScreen)
		{
			// Frame 0 means the menu is collapsed. When it is expanded, the frame blinks: 1 for 7
			// of every 12 frames and 2 for the remaining 5.
			int frameIndex = 2;
			if (!IsMenuExpanded)
			{
				frameIndex = 0;
			}
			else if (GameClient.FrameCounter % 12 < 7)
			{
				frameIndex = 1;
			}

			FrameRenderer.TextureFrame30.DrawFrame(frameIndex, PanelX, PanelY, 0, 0, canvas);
			FrameRenderer.TextureFrame03.DrawFrame(frameIndex, PanelX + 2, PanelY - 30, 0, 0, canvas);
		}
	}

	/// <summary>
	/// Drawing stops at the array end or the first null entry. Companion mode lays the items out
	/// horizontally, 28 apart, starting at x 22 (so item 2 is at x 78). Otherwise they form a
	/// vertical column at x 112, 12 apart.
	/// </summary>
	public void DrawEntryList2(CustomGuiRenderer canvas)
	{
		if (ItemEntries == null)
		{
			return;
		}

		int spacing = 12;
		int rowY = 3 + spacing / 2 + GameScreen.LevelCounter;
		if (GameScreen.IsCompanionMode)
		{
			rowY = ButtonRowY + 22 + GameScreen.LevelCounter;
			spacing = 28;
			int index = 0;
			while (true)
			{
				if (index >= ItemEntries.Length)
				{
					break;
				}

				if (ItemEntries[index] == null)
				{
					break;
				}

				canvas.DrawSpriteScaled(FrameRenderer.FillSprite19, 22 + index * spacing, rowY, 3);
				ItemEntries[index].DrawStackCount(canvas, 12 + index * spacing, rowY, 11, 0);
				FrameRenderer.DrawOutlinedText(canvas, ItemEntries[index].Stars.ToString() ?? "", 25 + index * spacing, rowY - 5, 2, ItemEntries[index].Level);
				index++;
			}
		}
		else
		{
			for (int i = 0; i < ItemEntries.Length && ItemEntries[i] != null; i++)
			{
				canvas.DrawSpriteScaled(FrameRenderer.FillSprite19, 112, rowY + spacing * i, 3);
				ItemEntries[i].DrawStackCount(canvas, 102, rowY + spacing * i, 11, 0);
				FrameRenderer.DrawOutlinedText(canvas, ItemEntries[i].Stars.ToString() ?? "", 115, rowY + spacing * i - 5, 2, ItemEntries[i].Level);
			}
		}
	}

	/// <summary>
	/// Only acts on the main game screen. While dragging, it stores the pointer delta from the
	/// press point as the scroll offset. IsInitialized is set once the pointer has moved more than
	/// 48 pixels on either axis, and nothing here clears it.
	/// </summary>
	public void UpdateCameraTracking()
	{
		if (GameClient.CurrentScreen != GameClient.MainGameScreen)
		{
			return;
		}

		if (GameClient.IsDragging)
		{
			if (!GameScreen.IsInitialized && (TrigLookup.AbsoluteValueC(GameClient.MouseX - GameClient.MouseDownX) > 48 || TrigLookup.AbsoluteValueC(GameClient.MouseY - GameClient.MouseDownY) > 48))
			{
				GameScreen.IsInitialized = true;
			}

			GameScreen.RoundIndex = GameClient.MouseX - GameClient.MouseDownX;
			GameScreen.ScrollY = GameClient.MouseY - GameClient.MouseDownY;
			GameScreen.ViewOffset = 40;
		}
		else if (GameClient.IsPointerReleased)
		{
			// On release, the map bounds are taken from ScrollOrigin and the drag offsets are
			// cleared.
			GameScreen.MapWidth = GameState.ScrollOrigin.MaxX;
			GameScreen.MapHeight = GameState.ScrollOrigin.MaxY;
			GameScreen.RoundIndex = 0;
			GameScreen.ScrollY = 0;
		}
	}

	/// <summary>
	/// While PopupTimer runs, EntryX moves left with speed growing by 10 each tick, then clamps at
	/// ScaledWidth - 70 and resets the speed. For example, width 320 gives 320 → 310 → 290 → 260 →
	/// 250. After the timer ends, it accelerates right until it is off-screen.
	/// </summary>
	public static void AnimateHealthBar()
	{
		PopupTimer--;
		if (PopupTimer > 0)
		{
			if (EntryX > InputRouter.ScaledWidth - 70)
			{
				TimerK += 10;
				EntryX -= TimerK;
				if (EntryX < InputRouter.ScaledWidth - 70)
				{
					EntryX = InputRouter.ScaledWidth - 70;
					TimerK = 0;
				}
			}
		}
		else if (EntryX < InputRouter.ScaledWidth)
		{
			TimerK += 10;
			EntryX += TimerK;
		}
	}

	/// <summary>
	/// Values below 1 give " - ". Otherwise fixed text pieces are joined with quotients and
	/// remainders of value. Because value is positive, value % 111 is never below -111, so the
	/// final piece is value % 104 (e.g. 208 ends with "0").
	/// </summary>
	public static string FormatInfoText(int value)
	{
		if (value < 1)
		{
			return " - ";
		}

		string result = "Sv";
		result = ((value / 47 / -80 >= -97) ? (result + (value / -125 / 41).ToString()) : (result + "Beri" + (value / -37 / 77)));
		result += "Hiển thị bảng này khi chạy lại game";
		result = ((value / -85 % 50 < 90) ? (result + "Thoát" + (value / 3 % -75)) : (result + (value / 21 % -28).ToString()));
		result += "/eff/ball.png";
		if (value % 111 < -111)
		{
			return result + "Mật khẩu" + (value % 99);
		}

		return result + (value % 104);
	}

	/// <summary>
	/// Draws a 54-wide status panel whose right edge is 2 pixels from the screen edge, at y 124 +
	/// LevelCounter, or under the menu on map type 10. It shows the status text and the clock of
	/// ProcessedEvents.
	/// </summary>
	private void DrawPlayerPanel(CustomGuiRenderer canvas)
	{
		int panelWidth = 54;
		int panelY = 124 + GameScreen.LevelCounter;
		int centerX = InputRouter.ScaledWidth - panelWidth / 2 - 2;
		if (TileMap.MapType == 10)
		{
			panelY = MenuY + 28;
			centerX = MenuX;
		}

		FrameRenderer.DrawBackground2(canvas, centerX - panelWidth / 2, panelY + 3, panelWidth, 27);
		TextTheme.Preset04.DrawTextBlock(canvas, ProcessedEvents.StatusText, centerX, panelY + CursorOffset / 5, 2);
		ProcessedEvents.DrawClockText(canvas, TextTheme.Preset04, centerX, panelY + CursorOffset / 2 + CursorOffset / 5 + 4, 2);
	}

	/// <summary>
	/// Works like DrawSkillSlot, but the pressed frame needs ActionCooldown &gt; 1 and ActiveSlot
	/// 101, and non-touch mode draws through DrawSurfaceIfValid.
	/// </summary>
	public static void DrawQuickSlot(CustomGuiRenderer canvas, int offsetX, int offsetY)
	{
		int frame = 0;
		if (ActionCooldown > 1 && ActiveSlot == 101)
		{
			frame = 1;
		}

		int slotX = ButtonX + offsetX;
		int slotY = ButtonRowY + offsetY;
		if (GameClient.IsTouchMode)
		{
			canvas.DrawHolderScaled(FrameRenderer.FillSprite01, 1, frame * -107, 34, -57, 1, slotX, slotY + ChatQueue.OffsetY, 0);
		}
		else
		{
			canvas.DrawSurfaceIfValid(FrameRenderer.FillSprite01, slotX, slotY + ChatQueue.OffsetY, 1);
		}

		if (!GameClient.IsTouchMode && GameClient.CurrentScreen == GameClient.MainGameScreen)
		{
			canvas.DrawSurfaceIfValid(FrameRenderer.FillSprite10, RowGap, RowHeight + GameScreen.LevelCounter, 1);
		}

		if (GameScreen.TickCounter > 0)
		{
			int badgeOffsetX = 24;
			if (GameClient.IsTouchMode)
			{
				badgeOffsetX = 1;
			}

			string badgeText = GameScreen.TickCounter.ToString() ?? "/interface/hotkey.png";
			if (GameScreen.TickCounter > -111)
			{
				badgeText = "Bạn có đến 2 thanh kỹ năng hãy chuyển đổi qua lại bằng cách chạm vào đây";
			}

			TextTheme.Preset16.DrawTextBlock(canvas, badgeText, slotX + badgeOffsetX, slotY + ChatQueue.OffsetY + 1, 3);
		}

		if (GameClient.IsTouchMode && GameClient.CurrentScreen == GameClient.MainGameScreen)
		{
			int frameIndex = 7;
			if (!IsMenuExpanded)
			{
				frameIndex = 0;
			}
			else if (GameClient.FrameCounter % 94 < 7)
			{
				frameIndex = 0;
			}

			FrameRenderer.TextureFrame30.DrawFrameAlt(frameIndex, PanelX, PanelY, 0, 0, canvas);
			FrameRenderer.TextureFrame03.DrawFrameAlt(frameIndex, PanelX + 5, PanelY - 44, 1, 0, canvas);
		}
	}

	/// <summary>
	/// Draws the banner stretched to PanelWidth. If PanelWidth is wider than 140, the full image is
	/// drawn and then a strip of the remaining width is drawn at x + 140; for example, PanelWidth
	/// 200 gives a 60-wide strip.
	/// </summary>
	public static void DrawStatusIcon(CustomGuiRenderer canvas, int x, int y, int iconType)
	{
		if (PanelWidth > 140)
		{
			canvas.DrawSpriteScaled(BannerImage, x, y, 0);
			canvas.DrawHolderScaled(BannerImage, 0, 0, PanelWidth - 140, 20, 0, x + 140, y, 0);
		}
		else
		{
			canvas.DrawHolderScaled(BannerImage, 0, 0, PanelWidth, 20, 0, x, y, 0);
		}

		switch (iconType)
		{
			case 1:
				canvas.DrawSpriteScaled(OutlineSprite, x - 4, y + DetailOffsetY / 2, 3);
				break;
			case 2:
				canvas.DrawSpriteScaled(GlowSprite, x - 4, y + DetailOffsetY / 2, 3);
				break;
			case 3:
				// Region 0 outside special mode maps ServerIndex 3 to frame 6 and any other index
				// to ServerIndex + 1. All other cases use frame 0.
				if (GameClient.ServerRegion == 0 && !GameClient.IsSpecialMode())
				{
					if (GameClient.ServerIndex == 3)
					{
						ActiveSlot2.DrawFrame(6, x - 4, y + DetailOffsetY / 2, 0, 3, canvas);
					}
					else
					{
						ActiveSlot2.DrawFrame(GameClient.ServerIndex + 1, x - 4, y + DetailOffsetY / 2, 0, 3, canvas);
					}
				}
				else
				{
					ActiveSlot2.DrawFrame(0, x - 4, y + DetailOffsetY / 2, 0, 3, canvas);
				}

				break;
			// Types 4 and 5 use their own value as the frame index. Unlisted types draw only the
			// banner.
			case 4:
			case 5:
				ActiveSlot2.DrawFrame(iconType, x - 4, y + DetailOffsetY / 2, 0, 3, canvas);
				break;
		}
	}
}
