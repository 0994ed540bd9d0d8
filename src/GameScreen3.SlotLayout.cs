/*
 * Draws parts of the in-game HUD and computes the screen positions of skill slots and related
 * anchor points. DrawRankBadge stacks a frame, an HP bar, an MP bar, a level line and a segmented
 * progress strip, moving y down after each row. RecalculateLayout fills the shared static arrays
 * SlotPositions, BonusPositions, MirrorPoints and CardPositions for touch or non-touch input and
 * for the current LayoutMode, reusing OriginX and OriginY2 as scratch between passes. The
 * remaining methods draw a timer panel, a side button and an animated waiting label, queue text
 * effects, report PvP state and prune finished story steps.
 */
using UnityEngine;

public partial class GameScreen3
{
	public static void DrawRankBadge(CustomGuiRenderer g, int x, int y, bool showFrame, TextTheme font)
	{
		// On wide screens the whole badge shifts 5 px to the right.
		if (GameClient.IsWideScreen)
		{
			x += 5;
		}
		// Only a level of exactly 100 gets AltBackground; every other level, including those above
		// 100, gets BorderSprite.
		LoadedImage levelIcon = (GameScreen.Player.Level != 100) ? GameScreen3.BorderSprite : GameScreen3.AltBackground;
		if (showFrame)
		{
			// On the main game screen with MapType 7 the lazily loaded image is the frame;
			// elsewhere a sprite frame is drawn, or just a plain rectangle in low-graphics mode.
			if (GameClient.CurrentScreen == GameClient.MainGameScreen && TileMap.MapType == 7)
			{
				// The MapType 7 frame is loaded on first use and kept for later calls.
				if (GameScreen3.ButtonSprite == null)
				{
					GameScreen3.ButtonSprite = ContentLoader.LoadImage("/infonew.png");
				}
				g.DrawSpriteScaled(GameScreen3.ButtonSprite, x, y, 0);
			}
			else if (!GameClient.IsLowGraphics)
			{
				g.DrawSpriteScaled(GameScreen3.ButtonTexture, x, y, 0);
				g.DrawSpriteScaled(GameScreen3.BackgroundSprite, x + 3, y + 20, 0);
				g.DrawHolderScaled(GameScreen3.BackgroundSprite, 0, 0, 23, 23, 3, x + 66, y + 2, 0);
			}
			else
			{
				g.SetColorFromInt(16246726);
				g.DrawRect(x + 2, y, 88, 45);
			}
			g.DrawSpriteScaled(levelIcon, x + 7, y + 7, 0);
			// Bars start 7 px below the frame top; without a frame, x moves 19 px left instead, so
			// the bars at x + 18 begin near the caller's x.
			y += 7;
		}
		else
		{
			x -= 19;
		}
		sbyte hpBarKind = 1;
		int hpFull = GameScreen.Player.HpFull;
		// The HP bar is 66 px wide at x + 18, and the MP bar below uses the same geometry 11 px
		// lower.
		GameScreen3.DrawItemSlot(g, hpBarKind, GameScreen.Player.HitPoints, GameScreen.Player.MaxHp, x + 18, y, 0, 9, 66, 0, false, GameScreen.Player.HpExtra, GameScreen3.IsBonusActive, hpFull, 1L);
		y += 11;
		sbyte mpBarKind = 2;
		int mp = GameScreen.Player.Mp;
		int maxMp = GameScreen.Player.MaxMp;
		int barX = x + 18;
		int barY = y;
		int offsetX = 0;
		int offsetY = 9;
		int barWidth = 66;
		int padding = 0;
		bool compact = false;
		int extra = 0;
		bool autoAttack = GameScreen3.IsAutoAttack;
		int current = 0;
		long numberPlusMax = 1L;
		GameScreen3.DrawItemSlot(g, mpBarKind, mp, maxMp, barX, barY, offsetX, offsetY, barWidth, padding, compact, extra, autoAttack, current, numberPlusMax);
		y += 8;
		int progressWidth = 0;
		// Percent values hold tenths of a percent: LevelPercent 537 prints "12 + 53,7%" for level
		// 12, and the strip width is 537 / 10 * 65 / 100 = 34 px of 65. From level 100 on, the
		// advanced level and its percent are used instead.
		if (GameScreen.Player.Level >= 100)
		{
			font.DrawTextBlock(g, GameScreen.Player.AdvancedLevel.ToString() + " + " + (GameScreen.Player.AdvancedLevelPercent / 10).ToString() + "," + (GameScreen.Player.AdvancedLevelPercent % 10).ToString() + "%", x + 20, y, 0);
			y += 10;
			progressWidth = GameScreen.Player.AdvancedLevelPercent / 10 * 65 / 100;
		}
		else
		{
			font.DrawTextBlock(g, GameScreen.Player.Level.ToString() + " + " + (GameScreen.Player.LevelPercent / 10).ToString() + "," + (GameScreen.Player.LevelPercent % 10).ToString() + "%", x + 20, y, 0);
			y += 10;
			progressWidth = GameScreen.Player.LevelPercent / 10 * 65 / 100;
		}
		// Caps the fill at the 65 px strip length when the percent goes past 100.
		if (progressWidth > 65)
		{
			progressWidth = 65;
		}
		g.SetColorFromInt(1258003);
		g.DrawRect(x + 18, y, 65, 2);
		if (progressWidth > 0)
		{
			g.SetColorFromInt(3514158);
			g.DrawRect(x + 18, y, progressWidth, 2);
		}
		// Four white 1 px ticks, 13 px apart, split the 65 px strip into five equal segments.
		for (int i = 1; i < 5; i++)
		{
			g.SetColorFromInt(16777215);
			g.DrawRect(x + 18 + i * 13, y, 1, 2);
		}
	}

	public void RecalculateLayout()
	{
		if (GameClient.IsTouchMode)
		{
			// LayoutMode 0 places slots on an arc around a point 35 px from the right edge and 50
			// px from the bottom.
			if (GameScreen3.LayoutMode == 0)
			{
				GameScreen3.OriginX = InputRouter.ScaledWidth - 35;
				GameScreen3.OriginY2 = InputRouter.ScaledHeight - 50;
				int angle = GameScreen3.BaseAngle;
				int bonusAngle = GameScreen3.BaseAngle - 30;
				for (int i = 0; i < GameScreen3.SlotPositions.Length; i++)
				{
					// Slot 2 sits on the arc centre and takes no angle step; the others walk the
					// arc from BaseAngle in 35 degree steps. Lookup results are multiplied by
					// OrbitRadius and divided by 1000 to get pixel offsets.
					if (i == 2)
					{
						GameScreen3.SlotPositions[i][0] = GameScreen3.OriginX;
						GameScreen3.SlotPositions[i][1] = GameScreen3.OriginY2;
					}
					else
					{
						GameScreen3.SlotPositions[i][0] = GameScreen3.OriginX + TrigLookup.CosineLookupDegrees(TrigLookup.NormalizeDegrees(angle)) * GameScreen3.OrbitRadius / 1000;
						GameScreen3.SlotPositions[i][1] = GameScreen3.OriginY2 + TrigLookup.SineLookupDegrees(TrigLookup.NormalizeDegrees(angle)) * GameScreen3.OrbitRadius / 1000;
						angle -= 35;
					}
					// Bonus points sit on a ring 40 px wider, starting 30 degrees before BaseAngle
					// and stepping 20 degrees per slot.
					GameScreen3.BonusPositions[i][0] = GameScreen3.OriginX + TrigLookup.CosineLookupDegrees(TrigLookup.NormalizeDegrees(bonusAngle)) * (GameScreen3.OrbitRadius + 40) / 1000;
					GameScreen3.BonusPositions[i][1] = GameScreen3.OriginY2 + TrigLookup.SineLookupDegrees(TrigLookup.NormalizeDegrees(bonusAngle)) * (GameScreen3.OrbitRadius + 40) / 1000;
					bonusAngle -= 20;
					// Mirror points reflect x across the right edge: with a scaled width of 400, x
					// = 365 maps to 435.
					GameScreen3.MirrorPoints[i][0] = InputRouter.ScaledWidth * 2 - GameScreen3.SlotPositions[i][0];
					GameScreen3.MirrorPoints[i][1] = GameScreen3.SlotPositions[i][1];
				}
				// The origin is reused for two card columns on the left, starting at y 80 and
				// going down one cell per slot; entries j + 6 form the second column, half a cell
				// further right.
				GameScreen3.OriginX = GameScreen3.CellSize / 2;
				GameScreen3.OriginY2 = 80;
				for (int j = 0; j < GameScreen3.SlotPositions.Length; j++)
				{
					GameScreen3.CardPositions[j][0] = GameScreen3.OriginX;
					GameScreen3.CardPositions[j][1] = GameScreen3.OriginY2 + j * GameScreen3.CellSize;
					GameScreen3.CardPositions[j + 6][0] = GameScreen3.OriginX + GameScreen3.CellSize / 2;
					GameScreen3.CardPositions[j + 6][1] = GameScreen3.OriginY2 + j * GameScreen3.CellSize;
				}
			}
			else if (GameScreen3.LayoutMode == 1)
			{
				// LayoutMode 1 lays the slots out in a row that starts 6.5 cells from the right
				// edge and 24 px above the bottom.
				GameScreen3.OriginX = InputRouter.ScaledWidth - GameScreen3.CellSize * 6 - GameScreen3.CellSize / 2;
				GameScreen3.OriginY2 = InputRouter.ScaledHeight - 24;
				for (int k = 0; k < GameScreen3.SlotPositions.Length; k++)
				{
					GameScreen3.SlotPositions[k][0] = GameScreen3.OriginX + k * GameScreen3.CellSize;
					GameScreen3.SlotPositions[k][1] = GameScreen3.OriginY2;
					GameScreen3.MirrorPoints[k][0] = GameScreen3.SlotPositions[k][0];
					// Here mirror points reflect y across the bottom edge instead of x.
					GameScreen3.MirrorPoints[k][1] = InputRouter.ScaledHeight * 2 - GameScreen3.SlotPositions[k][1];
					GameScreen3.CardPositions[k][0] = GameScreen3.OriginX + k * GameScreen3.CellSize;
					GameScreen3.CardPositions[k][1] = GameScreen3.OriginY2 - GameScreen3.CellSize;
					GameScreen3.CardPositions[k + 6][0] = GameScreen3.OriginX + k * GameScreen3.CellSize;
					// Card rows sit one cell above the slots and two cells minus 4 px above them.
					GameScreen3.CardPositions[k + 6][1] = GameScreen3.OriginY2 - GameScreen3.CellSize * 2 + 4;
				}
				GameScreen3.OriginX = GameScreen3.CellSize / 2;
				int spacing = GameScreen3.CellSize;
				if (GameClient.IsWideScreen)
				{
					GameScreen3.OriginX += 10;
				}
				for (int m = 0; m < GameScreen3.BonusPositions.Length; m++)
				{
					// Bonus points form a three-column grid on the left that grows upward: m = 4
					// gives column 1, row 1, at one spacing right of and one spacing above the
					// origin.
					GameScreen3.BonusPositions[m][0] = GameScreen3.OriginX + m % 3 * spacing;
					GameScreen3.BonusPositions[m][1] = GameScreen3.OriginY2 - spacing * (m / 3);
				}
			}
		}
		else
		{
			// Without touch input the row starts 70 px from the viewport's right edge, just above
			// the button height.
			GameScreen3.OriginX = InputRouter.ViewportWidth - 70;
			GameScreen3.OriginY2 = InputRouter.ScaledHeight - GameClient.ButtonHeight - 5;
			for (int n = 0; n < GameScreen3.SlotPositions.Length; n++)
			{
				GameScreen3.SlotPositions[n][0] = GameScreen3.OriginX + n * GameScreen3.CellSize;
				GameScreen3.SlotPositions[n][1] = GameScreen3.OriginY2;
				GameScreen3.MirrorPoints[n][0] = GameScreen3.SlotPositions[n][0];
				GameScreen3.MirrorPoints[n][1] = InputRouter.ScaledHeight * 2 - GameScreen3.SlotPositions[n][1];
				GameScreen3.CardPositions[n][0] = GameScreen3.OriginX + n * GameScreen3.CellSize;
				GameScreen3.CardPositions[n][1] = GameScreen3.OriginY2 - GameScreen3.CellSize;
			}
		}
		// These run after every branch, including a touch LayoutMode other than 0 or 1, which
		// leaves the position arrays untouched.
		GameScreen3.BannerOffsetX = GameScreen3.BaseHeight + 40;
		GameScreen3.BaseX = InputRouter.ScaledWidth / 2;
	}

	public static void UpdateLabelPositions()
	{
		// All label rows and the button row move down together by LevelCounter; the compact layout
		// lifts the button row another 10 px.
		GameScreen3.LabelPoints[0][1] = 3 + GameScreen.LevelCounter;
		GameScreen3.LabelPoints[1][1] = 46 + GameScreen.LevelCounter;
		GameScreen3.LabelPoints[5][1] = 45 + GameScreen.LevelCounter;
		GameScreen3.ButtonRowY = 50 + GameScreen.LevelCounter;
		if (GameClient.IsCompactLayout)
		{
			GameScreen3.ButtonRowY -= 10;
		}
	}

	public static void HandleMessage(TextAnimator message)
	{
		// Kind 2 messages go to the front of ActiveEffects, and every other kind is appended to
		// the back.
		if (message.Kind == 2)
		{
			GameScreen3.ActiveEffects.PlaceAt(message, 0);
			return;
		}
		GameScreen3.ActiveEffects.PushBack(message);
	}

	private void DrawTimerPanel(CustomGuiRenderer g)
	{
		LoadedImage frame = null;
		int panelWidth = 130 + 6;
		// The panel is 136 px wide and centred 8 px right of the screen middle, except when
		// MapState is 1.
		int centerX = InputRouter.ScaledWidth / 2 + 8;
		if (GameScreen.MapState == 1)
		{
			centerX = InputRouter.ScaledWidth / 2;
		}
		int top = 2 + GameScreen.LevelCounter;
		// Screens narrower than 280 px use the small frame with a width of 84 and a fixed top of
		// 4.
		if (InputRouter.ScaledWidth < 280)
		{
			// On the first call the frame is only loaded and nothing is drawn; drawing begins on
			// the next call.
			if (FrameRenderer.FillSprite31 == null)
			{
				FrameRenderer.FillSprite31 = LoadedImage.LoadImageFromText("/interface/timepvpsmall2.png");
				return;
			}
			frame = FrameRenderer.FillSprite31;
			top = 4;
			panelWidth = 84;
			g.DrawSpriteScaled(frame, centerX, 25 + top, 3);
			// Counter and Level sit a quarter of the panel width left and right of centre, 21 px
			// each way for the small frame.
			FrameRenderer.DrawSurround(g, GameScreen3.BottomBar.Counter.ToString() ?? "", centerX - panelWidth / 4, top + GameScreen3.CursorOffset / 5, 2, 0, 7);
			FrameRenderer.DrawSurround(g, GameScreen3.BottomBar.Level.ToString() ?? "", centerX + panelWidth / 4, top + GameScreen3.CursorOffset / 5, 2, 0, 7);
			GameScreen3.BottomBar.DrawAdelValue(g, TextTheme.Preset15, centerX, top + GameScreen3.CursorOffset / 2 + GameScreen3.CursorOffset / 5 + 4 + 8, 2);
			return;
		}
		if (FrameRenderer.FillSprite30 == null)
		{
			FrameRenderer.FillSprite30 = LoadedImage.LoadImageFromText("/interface/timepvp2.png");
			return;
		}
		frame = FrameRenderer.FillSprite30;
		g.DrawSpriteScaled(frame, centerX, 25 + top, 3);
		// The large frame puts both numbers 5 px lower and 34 px from centre.
		FrameRenderer.DrawSurround(g, GameScreen3.BottomBar.Counter.ToString() ?? "", centerX - panelWidth / 4, top + 5 + GameScreen3.CursorOffset / 5, 2, 0, 7);
		FrameRenderer.DrawSurround(g, GameScreen3.BottomBar.Level.ToString() ?? "", centerX + panelWidth / 4, top + GameScreen3.CursorOffset / 5 + 5, 2, 0, 7);
		GameScreen3.BottomBar.DrawAdelValue(g, TextTheme.Preset15, centerX, top + GameScreen3.CursorOffset / 2 + GameScreen3.CursorOffset / 5 + 4 + 4, 2);
	}

	public void DrawProgressBar(CustomGuiRenderer g)
	{
		// Drawn only while ClanDamList has entries and no message box is running.
		if (GameScreen3.ClanDamList != null && GameScreen3.ClanDamList.CountNullSafe() != 0 && !GameClient.MessageBox.IsRunning)
		{
			int frameIndex = 0;
			if (this.ChargeTimer > 0 && this.IsCharging)
			{
				// frameIndex picks the 40 px tall cell of ButtonSprites[4]; the second cell shows
				// while charging with a positive timer.
				frameIndex = 1;
			}
			bool visible = true;
			if (this.ListOffset < 75)
			{
				visible = false;
			}
			if (visible)
			{
				g.DrawHolderScaled(GameScreen3.ButtonSprites[4], 0, frameIndex * 40, 16, 40, 2, InputRouter.ScaledWidth - 14, InputRouter.ScaledHeight / 2 - 35, 0);
			}
		}
	}

	public static void DrawBlinkingLabel(CustomGuiRenderer g)
	{
		if (GameScreen.BuyPending && AutoTradeController.IsNoItemFound)
		{
			TextTheme font = TextTheme.Preset04;
			string text = Strings.WaitingTemplate;
			int lineHeight = font.GetRowLineHeight();
			int textWidth = font.MeasureTextWidthWrap(text);
			int padding = 5;
			int textX = 5;
			int top = 96;
			int boxWidth = textWidth + padding * 2;
			int boxHeight = 20;
			g.DrawHolderScaled(GameScreen3.BannerImage, 0, 0, boxWidth, boxHeight, 0, 0f, top, 0);
			// ActiveSkill counts calls to animate the dots: 0 to 3 dots for 20 calls each, then it
			// resets at 80, so the speed follows the draw rate.
			GameScreen.ActiveSkill++;
			if (GameScreen.ActiveSkill < 20)
			{
				font.DrawTextBlock(g, Strings.Waiting, textX, top + boxHeight / 2 - lineHeight / 2, 0);
				return;
			}
			if (GameScreen.ActiveSkill < 40)
			{
				font.DrawTextBlock(g, Strings.Waiting + ".", textX, top + boxHeight / 2 - lineHeight / 2, 0);
				return;
			}
			if (GameScreen.ActiveSkill < 60)
			{
				font.DrawTextBlock(g, Strings.Waiting + "..", textX, top + boxHeight / 2 - lineHeight / 2, 0);
				return;
			}
			if (GameScreen.ActiveSkill < 80)
			{
				font.DrawTextBlock(g, Strings.Waiting + "...", textX, top + boxHeight / 2 - lineHeight / 2, 0);
				return;
			}
			GameScreen.ActiveSkill = 0;
			font.DrawTextBlock(g, Strings.Waiting, textX, top + boxHeight / 2 - lineHeight / 2, 0);
		}
	}

	private void DrawDecorated(CustomGuiRenderer g, Occupant occupant, int x, int y, int anchor, bool showMarker)
	{
		// With showMarker set, only a marker is drawn, bobbing 0 to 2 px as FrameCounter / 5 % 3
		// changes every 5 frames.
		if (showMarker)
		{
			FrameRenderer.TextureFrame04.DrawFrame(2, x, y - 2 + GameClient.FrameCounter / 5 % 3, 0, 3, g);
			return;
		}
		occupant.ForwardToLink(g, x, y, anchor);
		FrameSprite.GetOrCreateSprite16(occupant.GetOccupantValue()).DrawPercentState(g, x - 10, y - 10, anchor);
	}

	/// <summary>
	/// Besides a running countdown, map ids 995, 997 and 988 through 994 also count as PvP.
	/// </summary>
	public static bool IsPvpActive()
	{
		// Returns false while BottomBar or Map is null; otherwise a running countdown
		// counts as PvP.
		return !(GameScreen3.BottomBar == null || GameClient.Map == null) && (GameScreen3.BottomBar.RemainingSeconds > 0 || GameClient.Map.CurrentMapId == 995 || GameClient.Map.CurrentMapId == 997 || GameClient.Map.CurrentMapId == 997 || (GameClient.Map.CurrentMapId >= 988 && GameClient.Map.CurrentMapId <= 994));
	}

	/// <summary>
	/// Walks hudElements in order, initializing each step, unlinking completed ones and stopping at
	/// the first step that is still active.
	/// </summary>
	public static void UpdateActiveEffects(CustomGuiRenderer g)
	{
		if (GameScreen.hudElements == null)
		{
			return;
		}
		for (int i = 0; i < GameScreen.hudElements.CountNullSafe(); i++)
		{
			StoryStep step = (StoryStep)GameScreen.hudElements.LookupAt(i);
			step.Initialize();
			if (step.IsCompleted)
			{
				GameScreen.hudElements.UnlinkItem(step);
			}
			else if (step.IsActive)
			{
				break;
			}
		}
	}
}
