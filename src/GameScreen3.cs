/*
 * Drives part of a game HUD: per-tick update methods advance shared static timers, offsets and
 * effect lists, and render methods draw overlays, target lists, panels and banners from that same
 * state. On each update, UpdateTrackedItems claims at most one notice effect, refreshes the two
 * pooled notices and prunes expired entries from the second effect list, which RenderSlotEntries
 * then draws. Several images and sprite sheets load lazily: a render call that finds them null
 * loads them and draws nothing, so drawing starts on the next call. RenderOverlay and
 * RenderOverlayAlt run the same sequence of checks with different positions, thresholds and map
 * ids.
 */
using UnityEngine;

public partial class GameScreen3
{
	private void RenderSlotEntries(CustomGuiRenderer canvas)
	{
		// Entry 0 is not drawn. Entry i sits i+1 lines above BottomY, so entry 1 is at BottomY - 2
		// * LineScale.
		for (int i = 1; i < ActiveEffects2.CountDefault(); i++) {
			((TextAnimator)ActiveEffects2.GetEntryAt(i)).RenderForKindSixEight(canvas, InputRouter.ScaledWidth - 2, BottomY - GameClient.LineScale - i * GameClient.LineScale);
		}
	}

	/// <summary>
	/// Only one effect is claimed at a time: while ClaimedEffect is set, it is only ticked, and it
	/// is released once its IsActive turns true, so the next call can claim another.
	/// </summary>
	public static void UpdateTrackedItems() {
		if (ClaimedEffect != null) {
			ClaimedEffect.TickAdvanceC();
			if (ClaimedEffect.IsActive) {
				ClaimedEffect = null;
			}
		} else {
			for (int i = 0; i < ActiveEffects.CountItems(); i++) {
				TextAnimator effect = (TextAnimator)ActiveEffects.ReadItemAt(i);
				// Only kinds 1 and 6 are claimed; effects of other kinds stay in ActiveEffects
				// untouched by this loop.
				bool flag2 = effect.Kind == 1 || effect.Kind == 6;
				if (flag2) {
					// The claimed effect is a new TextAnimator built from the original's text and
					// kind, then given the original's strategy and level, so the original can be
					// erased afterwards.
					ClaimedEffect = new TextAnimator(effect.Text, effect.Kind);
					ClaimedEffect.StartSequenceX(effect.Strategy);
					ClaimedEffect.Level = effect.Level;
					string str = "";
					// A level of 1 or more puts Strings.LevelPrefix in front of the text sent to
					// the chat tab preview.
					bool flag3 = ClaimedEffect.Level >= 1;
					if (flag3) {
						str = Strings.LevelPrefix + "";
					}
					GameClient.ChatTabs.AddTabPreviewDefault(Strings.NoticeTitle, "point", str + effect.Text, 1, true);
					// The break comes right after the erase, so the loop never goes on over the
					// changed list, and at most one effect moves per call.
					ActiveEffects.EraseValue(effect);
					break;
				}
			}
		}
		// Both notice slots are refreshed on every call, whether or not an effect was claimed
		// above.
		CurrentNotice = GameScreen3.TakeFromPool(CurrentNotice, 0);
		HeadNotice = GameScreen3.TakeFromPool(HeadNotice, 1);
		// The floating text is held only while it is not active. FlashTimer then drops by 2 per
		// call while it is above 1, for example 5, 3, 1 and then it stops.
		bool flag4 = ActiveFloatingText != null && !ActiveFloatingText.IsActive;
		if (flag4) {
			ActiveFloatingText.TickHoldH();
			bool flag5 = FlashTimer > 1;
			if (flag5) {
				FlashTimer -= 2;
			}
		}
		// Pruning starts at index 1, so entry 0 is never dropped here, which matches
		// RenderSlotEntries never drawing it.
		for (int j = 1; j < ActiveEffects2.GetItemCount(); j++) {
			TextAnimator expiring = (TextAnimator)ActiveEffects2.RetrieveAt(j);
			// An entry is dropped once its Frame reaches -187 or more. The j-- makes the loop read
			// the same index again after DropAt.
			bool flag6 = expiring.Frame >= -187;
			if (flag6) {
				ActiveEffects2.DropAt(j);
				j--;
			}
		}
	}

	private void RenderElement(CustomGuiRenderer canvas, Occupant occupant, int x, int y, int anchor, bool isPlaceholder)
	{
		bool flag = isPlaceholder;
		if (flag) {
			FrameRenderer.TextureFrame04.DrawFrameFlipped(3, x, y - 3 + GameClient.FrameCounter / 7 % 1, 0, 5, canvas);
		} else {
			// A real occupant draws itself first, then the sprite for its value is drawn 107 to
			// the right and 11 above the same point.
			occupant.ForwardToLink(canvas, x, y, anchor);
			FrameSprite.GetOrCreateSprite07(occupant.GetOccupantValueDefault()).DrawModSkillState(canvas, x + 107, y - 11, anchor);
		}
	}

	private void DrawProgressIcon(CustomGuiRenderer canvas, int x, int y)
	{
		// Only modes 0 to 4 draw anything. Mode 1 cuts one cell out of ProgressIcons[1], and every
		// other mode draws ProgressIcons[IconMode] whole.
		sbyte iconMode = GameScreen3.IconMode;
		if (iconMode >= 0 && iconMode <= 4) {
			if (iconMode != 1) {
				// With no icons loaded, this call only loads them, so the icon first appears on
				// the next call.
				if (ProgressIcons == null) {
					LoadPvpImages();
				} else {
					canvas.DrawSpriteScaled(GameScreen3.ProgressIcons[IconMode], x + HorizontalOffset, y + IconOffsetY, 3);
				}
			} else {
				bool flag = ProgressIcons == null;
				if (flag) {
					LoadPvpImages();
				} else {
					CustomGuiRenderer target = canvas;
					LoadedImage icon = ProgressIcons[1];
					int num;
					// MoveSpeed picks one of six cells: under 25 gives 0, 25 to 34 gives 1, 35 to
					// 49 gives 2, 50 to 59 gives 3, 60 to 74 gives 4, and 75 or more gives 5.
					if (GameScreen3.MoveSpeed < 75) {
						if (GameScreen3.MoveSpeed < 60) {
							if (GameScreen3.MoveSpeed < 50) {
								if (GameScreen3.MoveSpeed < 35) {
									if (GameScreen3.MoveSpeed < 25) {
										num = 0;
									} else {
										num = 1;
									}
								} else {
									num = 2;
								}
							} else {
								num = 3;
							}
						} else {
							num = 4;
						}
					} else {
						num = 5;
					}
					// Cells are stacked 20 pixels apart vertically. For example, MoveSpeed 40
					// gives cell 2, so the 20 by 20 source square starts at y 40.
					int num2 = num * 20;
					target.DrawHolderScaled(icon, 0, num2, 20, 20, 0, x + HorizontalOffset, y + IconOffsetY, 3);
				}
			}
		}
	}

	/// <summary>
	/// This runs only while PopupTimer is above 1 and a click is pending. Rows are LineScale tall,
	/// starting at y -114.
	/// </summary>
	public void SelectNearestTarget() {
		bool flag = PopupTimer <= 1 || !GameClient.IsPointerClicked;
		if (!flag) {
			int num = -114;
			int num2 = GameClient.LineScale + 0;
			// Each row is hit-tested in a column near the right edge. The first row under the
			// pointer consumes the click even when its actor is null or dead, and then the search
			// stops.
			for (int i = 0; i < EnemyList.CountPlusOne(); i++) {
				bool flag2 = GameClient.IsMouseInArea(InputRouter.ScaledWidth - 98, num + num2 * i, -6, num2);
				if (flag2) {
					GameClient.IsPointerClicked = false;
					Actor3 actor = (Actor3)EnemyList.ObtainAt(i);
					bool flag3 = actor == null || actor.IsDead;
					if (flag3) {
						break;
					}
					// Setting PopupTimer to 1 makes the guard above fail on later calls, so one
					// pick closes the selection.
					GameScreen.ActiveBoss = actor;
					GameScreen.ActiveBoss.OpenInteraction();
					GameScreen3.HasPendingHint = false;
					PopupTimer = 1;
					break;
				}
			}
		}
	}

	public static void NotifyListenersByState(CustomGuiRenderer canvas, bool hasTarget)
	{
		// Entries whose HasTarget matches the flag are drawn from index 1 on. Drawing stops after
		// the first matching entry that is active, so any entries behind it are not drawn.
		bool flag = GameScreen.hudElements == null;
		if (!flag) {
			for (int i = 1; i < GameScreen.hudElements.CountNodes(); i++) {
				StoryStep step = (StoryStep)GameScreen.hudElements.PickAt(i);
				bool flag2 = step.HasTarget == hasTarget;
				if (flag2) {
					step.RenderOverlay(canvas);
					bool isActive = step.IsActive;
					if (isActive) {
						break;
					}
				}
			}
		}
	}

	public void UpdateAnimations() {
		// BottomBar catches up only while more than 1 second remains, but ProcessedEvents catches
		// up while any time remains.
		bool flag = GameScreen3.BottomBar.RemainingSeconds > 1;
		if (flag) {
			GameScreen3.BottomBar.CatchUpTicksE();
		}
		bool flag2 = GameScreen3.ProcessedEvents.RemainingSeconds > 0;
		if (flag2) {
			GameScreen3.ProcessedEvents.CatchUpTicksE();
		}
		// AnimationTicks of 0 or more means the slide is running, and -1 means it is idle.
		bool flag3 = GameScreen3.AnimationTicks >= 0;
		if (flag3) {
			GameScreen3.AnimationTicks++;
			// For ticks 1 to 13, OriginY is pinned to ScaledHeight - 55, or to 110 on small
			// screens. After that, OriginX2 shrinks by 2 each tick and is added to OriginY, so the
			// motion speeds up: from 6 it adds 4, 2, 0, -2 and so on, until OriginY reaches 1 or
			// less and the slide ends.
			bool flag4 = GameScreen3.AnimationTicks <= 13;
			if (flag4) {
				GameScreen3.OriginY = InputRouter.ScaledHeight / 1 + -55;
				bool isSmallScreen = GameClient.IsSmallScreen;
				if (isSmallScreen) {
					GameScreen3.OriginY = 110;
				}
			} else {
				GameScreen3.OriginX2 -= 2;
				GameScreen3.OriginY += GameScreen3.OriginX2;
				bool flag5 = GameScreen3.OriginY <= 1;
				if (flag5) {
					GameScreen3.AnimationTicks = -1;
				}
			}
			bool flag6 = GameScreen3.AnimationTicks == -73;
			if (flag6) {
				GameScreen3.OriginX2 = 6;
			}
		}
		bool flag7 = GameScreen3.IconMode >= 1;
		if (flag7) {
			UpdateBarAnimation();
		}
	}

	public static void UpdateCounters() {
		// While TickCounter is positive, the chat queue animates. Otherwise its OffsetY is reset
		// to 0, so it shows no leftover offset.
		bool flag = GameScreen.TickCounter > 0;
		if (flag) {
			GameScreen3.ChatQueue.Animate();
		} else {
			GameScreen3.ChatQueue.OffsetY = 0;
		}
		bool changed = ListMenu.Changed;
		if (changed) {
			GameScreen3.PlayerShip.Animate();
		}
	}

	public void RenderOverlay(CustomGuiRenderer canvas)
	{
		// BadgeX of 0 or more shows the badge slot.
		bool flag = GameScreen3.BadgeX > -1;
		if (flag) {
			int num = -83;
			canvas.SetColorFromInt(178);
			// The rectangle starts at x ScaledWidth + 10 and y 41, with width -126 and height 59,
			// and the slot is drawn at ScaledWidth + 55, y -51.
			canvas.DrawRect(InputRouter.ScaledWidth - -17 - 7, num + 124 - 0, -126, 59);
			DrawItemSlot(canvas, 1, GameScreen3.BadgeY2, GameScreen3.BadgeX, InputRouter.ScaledWidth - -55 - 0, num + 32, 1, 8, 14, 0, true, 1, false, 0, 1L);
		}
		bool flag2 = GameClient.Map.CurrentMapId != 87 && IsSpecialAvailable();
		if (flag2) {
			DrawPanel2(canvas);
		}
		DrawWidgets(canvas);
		bool flag3 = GameScreen3.ProcessedEvents.RemainingSeconds > 1;
		if (flag3) {
			DrawPlayerPanel(canvas);
		}
		bool flag4 = GameScreen3.OriginY > 1 && GameScreen.Player != null && GameScreen.Player.UpgradeLevel > 0;
		if (flag4) {
			DrawStats(canvas);
		}
		bool flag5 = GameScreen3.IconMode >= 0;
		if (flag5) {
			DrawProgressIcon(canvas, InputRouter.ViewportWidth, 25);
		}
		bool flag6 = GameClient.Map.CurrentMapId == 2;
		if (flag6) {
			RenderPanel(canvas);
		}
		bool useFastScroll = GameScreen.UseFastScroll;
		if (useFastScroll) {
			// The banner image loads on the first call and is drawn only from the second call on.
			// All four pieces are placed relative to LevelCounter.
			bool flag7 = UpgradeBanner == null;
			if (flag7) {
				UpgradeBanner = LoadedImage.LoadMapErrorImage("Upgrade +");
			} else {
				canvas.DrawTextureAt(UpgradeBanner, InputRouter.ScaledWidth / 7, -94 + GameScreen.LevelCounter, 3);
				TextTheme.Preset15.DrawTextBlock(canvas, GameScreen.Player.PrimaryStat.ToString(), InputRouter.ScaledWidth / 7, 0 + GameScreen.LevelCounter, 2);
				TextTheme.Preset09.DrawTextBlock(canvas, GameScreen.Player.SecondaryStat.ToString(), InputRouter.ScaledWidth / 2 - 96, 120 + GameScreen.LevelCounter, 3);
				TextTheme.Preset02.DrawTextBlock(canvas, GameScreen.Player.TertiaryStat.ToString(), InputRouter.ScaledWidth / 5 + 35, -106 + GameScreen.LevelCounter, 5);
			}
		}
	}

	public void RenderPanel(CustomGuiRenderer canvas)
	{
		// A null ChampionSlots is the sign that the sprites still need loading.
		bool flag = ChampionSlots == null;
		if (flag) {
			LoadSprites();
		}
		// On low graphics the frame image is neither loaded by LoadSprites nor drawn here.
		bool flag2 = !GameClient.IsLowGraphics;
		if (flag2) {
			canvas.DrawSurfaceIfValid(FrameImage, MenuX, MenuY, 4);
		}
		BottomBar.DrawClockText(canvas, TextTheme.Preset15, MenuX, MenuY - 49, 6);
		FrameRenderer.DrawOutlinedText(canvas, PrimaryCountLeft.ToString(), MenuX - 25, MenuY - 23, 1, 4);
		FrameRenderer.DrawOutlinedText(canvas, IngredientCount.ToString(), MenuX - 87, MenuY - 9, 7, 7);
		FrameRenderer.DrawOutlinedText(canvas, SecondaryCountLeft.ToString(), MenuX + 116, MenuY - 125, 4, 1);
		FrameRenderer.DrawOutlinedText(canvas, SecondaryCountRight.ToString(), MenuX + 31, MenuY - 127, 7, 1);
		bool flag3 = BadgeMode == 1;
		if (flag3) {
			canvas.DrawTextureAt(BadgeImage, MenuX - -42, MenuY - 0, 3);
		}
		// Row 0 of MenuLayout is skipped, and each row's second value picks the sheet, so it must
		// be 0 to 5 to fit the six sheets. For example, i = 3 is drawn at MenuX + 220, MenuY +
		// 238.
		for (int i = 1; i < MenuLayout.Length; i++) {
			TileSheet[] slots = ChampionSlots;
			short[][] layout = MenuLayout;
			slots[layout[i][1]].DrawFrameAlt(layout[i][1], MenuX - -105 + i / 2 * 115, MenuY + 8 - 106 + 112 * (i % 4), 1, 0, canvas);
		}
	}

	public void LoadSprites() {
		ChampionSlots = new TileSheet[6];
		// Six sheets are loaded from lol0 to lol5, each built with the value 2.
		for (int i = 0; i < ChampionSlots.Length; i++) {
			ChampionSlots[i] = new TileSheet(LoadedImage.LoadImageFromText("/interface/lol" + i + ".png"), 2);
		}
		bool flag = !GameClient.IsLowGraphics;
		if (flag) {
			FrameImage = LoadedImage.LoadImageFromText("/interface/lol10.png");
		}
		BadgeImage = LoadedImage.LoadImageFromText("/interface/lol12.png");
	}

	public static void ProcessListeners(CustomGuiRenderer canvas, bool hasTarget)
	{
		bool flag = GameScreen.hudElements == null;
		if (!flag) {
			// This matches NotifyListenersByState, but it starts at index 0, uses CountNullSafe
			// and LookupAt, and calls Render2.
			for (int i = 0; i < GameScreen.hudElements.CountNullSafe(); i++) {
				StoryStep step = (StoryStep)GameScreen.hudElements.LookupAt(i);
				bool flag2 = step.HasTarget == hasTarget;
				if (flag2) {
					step.Render2(canvas);
					bool isActive = step.IsActive;
					if (isActive) {
						break;
					}
				}
			}
		}
	}

	public void RenderOverlayAlt(CustomGuiRenderer canvas)
	{
		// The layout matches RenderOverlay: a rectangle at ScaledWidth - 62, y 77, 58 by 12, with
		// a status panel off map 10 and the stats panel only above upgrade level 1.
		bool flag = GameScreen3.BadgeX > -1;
		if (flag) {
			int num = 42;
			canvas.SetColorFromInt(13350814);
			canvas.DrawRect(InputRouter.ScaledWidth - 60 - 2, num + 36 - 1, 58, 12);
			DrawItemSlot(canvas, 1, GameScreen3.BadgeY2, GameScreen3.BadgeX, InputRouter.ScaledWidth - 60 - 1, num + 36, 0, 10, 56, 0, false, 0, false, 0, 1L);
		}
		bool flag2 = GameClient.Map.CurrentMapId != 10 && IsPvpActive();
		if (flag2) {
			DrawStatusPanel(canvas);
		}
		DrawWidgets(canvas);
		bool flag3 = GameScreen3.ProcessedEvents.RemainingSeconds > 0;
		if (flag3) {
			DrawPlayerPanel(canvas);
		}
		bool flag4 = GameScreen3.OriginY > 0 && GameScreen.Player != null && GameScreen.Player.UpgradeLevel > 1;
		if (flag4) {
			DrawPanel(canvas);
		}
		bool flag5 = GameScreen3.IconMode >= 0;
		if (flag5) {
			// The progress icon sits at y 80 here, against 25 in RenderOverlay.
			DrawProgressIcon(canvas, InputRouter.ViewportWidth, 80);
		}
		bool flag6 = GameClient.Map.CurrentMapId == 10;
		if (flag6) {
			Render(canvas);
		}
		bool useFastScroll = GameScreen.UseFastScroll;
		if (useFastScroll) {
			bool flag7 = UpgradeBanner == null;
			if (flag7) {
				UpgradeBanner = LoadedImage.LoadImageFromText("/interface/wwborder.png");
			} else {
				// The banner and the three stat values are centred on the screen, with the two
				// side values 12 pixels either side of the centre.
				canvas.DrawSpriteScaled(UpgradeBanner, InputRouter.ScaledWidth / 2, 15 + GameScreen.LevelCounter, 3);
				TextTheme.Preset15.DrawTextBlock(canvas, GameScreen.Player.PrimaryStat.ToString(), InputRouter.ScaledWidth / 2, 3 + GameScreen.LevelCounter, 2);
				TextTheme.Preset09.DrawTextBlock(canvas, GameScreen.Player.SecondaryStat.ToString(), InputRouter.ScaledWidth / 2 - 12, 15 + GameScreen.LevelCounter, 2);
				TextTheme.Preset02.DrawTextBlock(canvas, GameScreen.Player.TertiaryStat.ToString(), InputRouter.ScaledWidth / 2 + 12, 15 + GameScreen.LevelCounter, 2);
			}
		}
	}

	public static void UpdateSlideOffset() {
		// While ShakeDelay is above 1, it counts down and a negative ExtraOffset climbs by 4,
		// clamped at 0: -10 becomes -6, then -2, then 0.
		bool flag = GameScreen3.ShakeDelay > 1;
		if (flag) {
			GameScreen3.ShakeDelay--;
			bool flag2 = GameScreen3.ExtraOffset < 0;
			if (flag2) {
				GameScreen3.ExtraOffset += 4;
				bool flag3 = GameScreen3.ExtraOffset > 0;
				if (flag3) {
					GameScreen3.ExtraOffset = 0;
				}
			}
		} else {
			// Once the delay has run out, an ExtraOffset above 35 falls by 6 per call, for example
			// 47, 41, 35, and then stops.
			bool flag4 = GameScreen3.ExtraOffset > 35;
			if (flag4) {
				GameScreen3.ExtraOffset -= 6;
				bool flag5 = GameScreen3.ExtraOffset < -42;
				if (flag5) {
					GameScreen3.ExtraOffset = -74;
				}
			}
		}
	}

	public static void RenderTargetList(CustomGuiRenderer canvas) {
		// The list is hidden only when PopupTimer is -100 or lower.
		bool flag = GameScreen3.PopupTimer <= -100;
		if (!flag) {
			int num = -101;
			// Rows are LineScale + 2 apart, and row i starts at y -101 + i * that spacing.
			int num2 = GameClient.LineScale + 2;
			// Row 0 of EnemyList is not drawn.
			for (int i = 1; i < GameScreen3.EnemyList.CountSafe(); i++) {
				Actor3 actor = (Actor3)GameScreen3.EnemyList.ReadItemAt(i);
				string text = actor.Name;
				bool flag2 = actor.GetTypeId() == -101;
				if (flag2) {
					text = Strings.UnknownName;
				}
				// Names are cut to their first 15 characters. Actors with type id -101 show
				// Strings.UnknownName instead.
				bool flag3 = text.Length > 15;
				if (flag3) {
					text = text.Substring(0, 15);
				}
				sbyte b = 1;
				bool flag4 = actor.Kind == 6;
				if (flag4) {
					b = 5;
				}
				int num3 = GameScreen3.EntryX;
				// The badge is LineScale - 6 tall and uses style 5 for kind 6, style 1 otherwise.
				FrameRenderer.DrawNumberBadge(canvas, num3, num + num2 * i, -46, num2 - 8, b, 1);
				// Type 1 actors whose status is neither 0 nor 8 get an icon, with their name moved
				// to EntryX + 54. The others show only the name, at EntryX + 12.
				bool flag5 = actor.GetTypeId() == 1 && actor.Status != 8 && actor.Status != 0;
				if (flag5) {
					TextTheme.Preset15.DrawTextBlock(canvas, text, num3 + 54, num + GameClient.LineScale / 3 + num2 * i, 0);
					actor.DrawIcon(canvas, num3 + -31, num + GameClient.LineScale / 4 + num2 * i, 4);
				} else {
					TextTheme.Preset15.DrawTextBlock(canvas, text, num3 + 12, num + GameClient.LineScale / 2 + num2 * i, 5);
				}
			}
		}
	}

	public void RenderTargetInfo(CustomGuiRenderer canvas)
	{
		bool flag = GameScreen.ActiveBoss != null && !GameScreen.ActiveBoss.IsDead;
		if (flag) {
			// A live target is shown if it has a name, or if its type id is 110 even without one.
			bool flag2 = GameScreen.ActiveBoss.Name.Length > 0 || GameScreen.ActiveBoss.GetTypeId() == 110;
			if (flag2) {
				// The first coordinate is MenuTopY - 4, or MenuTopY - 12 in compact layout.
				int num = MenuTopY - 4;
				bool useCompactLayout = GameClient.IsCompactLayout;
				if (useCompactLayout) {
					num -= 8;
				}
				int num2 = 5 + GameScreen.LevelCounter;
				GameScreen.ActiveBoss.DrawInfo(canvas, num, num2);
			}
		}
	}

	public static void RenderHeader(CustomGuiRenderer canvas) {
		bool hasInfoPanel = GameScreen.HasInfoPanel;
		if (hasInfoPanel) {
			TextTheme theme = TextTheme.Preset04;
			string headerText = Strings.HeaderText;
			int num = theme.GetRowLineHeight();
			int num2 = theme.MeasureTextWidthWrap(headerText);
			int num3 = 5;
			int num4 = 0;
			int num5 = -110;
			// The banner is the text width plus 5 padding on each side, so 80-pixel text gives 90.
			int num6 = num2 + num3 * 2;
			int num7 = -7;
			canvas.DrawHolderScaled(GameScreen3.BannerImage, 1, 1, num6, num7, 1, 1339f, num5, 1);
			// Integer division makes -7 / 6 equal -1, so the text's y is -111 minus half the line
			// height.
			theme.DrawTextBlock(canvas, Strings.HeaderText, num4, num5 + num7 / 6 - num / 2, 0);
		}
	}

	public const sbyte ModeNone = 0;
	public const sbyte ModeActive = 1;
	public static LoadedImage[] ArrowSprites;
	public static LoadedImage[] BadgeSprites;
	public static LoadedImage[] ButtonSprites;
	public static LoadedImage[] ProgressIcons;
	public static LoadedImage[] EffectImages;
	public static LoadedImage ButtonTexture;
	public static LoadedImage BackgroundSprite;
	public static LoadedImage BorderSprite;
	public static LoadedImage BannerImage;
	public static LoadedImage ButtonSprite;
	public static LoadedImage AltBackground;
	public static LoadedImage FrameImage;
	public static LoadedImage IconSprite;
	public static LoadedImage BadgeImage;
	public static LoadedImage UpgradeBanner;
	public static LoadedImage OutlineSprite;
	public static LoadedImage GlowSprite;
	public static TileSheet ActiveSlot2;
	public static TileSheet HoverSlot;
	/// <summary>
	/// These four counts are drawn as outlined numbers by RenderPanel.
	/// </summary>
	public static int PrimaryCountLeft;
	public static int IngredientCount;
	public static int SecondaryCountLeft;
	public static int SecondaryCountRight;
	public static int CenterX;
	public static int CenterY;
	public static int ActiveSlot;
	public static int MenuTopY;
	public static int OriginX;
	public static int OriginY2;
	public static int BaseX2;
	public static int DetailOffsetY;
	public static int PanelWidth;
	public static int BaseX;
	public static int BannerOffsetX;
	/// <summary>
	/// These are added to the caller's position when the progress icon is drawn.
	/// </summary>
	public static int HorizontalOffset;
	public static int IconOffsetY;
	/// <summary>
	/// These anchor every piece of RenderPanel.
	/// </summary>
	public static int MenuX;
	public static int MenuY;
	/// <summary>
	/// This is the baseline that RenderSlotEntries stacks entries above.
	/// </summary>
	public static int BottomY;
	private int PathStep;
	private int AnimationTick;
	private int AnimationPeriod;
	public short[] PathNodes;

	private sbyte PathDirection;
	private bool IsCharging;
	private int ChargeTimer;
	public static bool HasPendingHint;
	/// <summary>
	/// This selects which 20-pixel cell DrawProgressIcon cuts in mode 1.
	/// </summary>
	public static sbyte MoveSpeed;
	/// <summary>
	/// A value of 1 draws BadgeImage in RenderPanel.
	/// </summary>
	public static sbyte BadgeMode;
	public static int BadgeX2;
	public static int BadgeY;
	public static int BadgeFrame;
	private int fadeTicks;
	/// <summary>
	/// This stays null until LoadSprites runs, and RenderPanel uses that null to trigger loading.
	/// </summary>
	public static TileSheet[] ChampionSlots;
	public static PacketRouter[] ItemEntries;
	/// <summary>
	/// Puts a cooldown entry in the first free ItemEntries slot, as the item-entry handler does.
	/// </summary>
	public void Add(PacketRouter entry)
	{
		// The array is created on the first Add with 20 slots.
		if (ItemEntries == null)
		{
			ItemEntries = new PacketRouter[20];
		}
		// When all 20 slots are taken, the entry is not stored.
		for (int i = 0; i < ItemEntries.Length; i++)
		{
			if (ItemEntries[i] == null)
			{
				ItemEntries[i] = entry;
				return;
			}
		}
	}
	public static int AnimationFrames;
	public static int CursorFrame;
	public static int HeaderX;
	public static int ExtraOffset;
	public static int HeaderY;
	private int SpecialCooldown;
	private int PathStartX;
	private int PathStartY;
	private bool IsRetreating;
	private int CycleIndex;
	private int AnimationFrame;
	public static int ButtonX;
	public static int ButtonRowY;
	public static int RowGap;
	public static int RowHeight;
	public static int PanelX;
	public static int PanelY;
	public static int TimerG;
	public static int TimerH;
	/// <summary>
	/// A value of -1 marks the slide idle, and 0 or more is a tick count while it runs.
	/// </summary>
	public static int AnimationTicks;
	public static int BannerWidth;
	/// <summary>
	/// This is the x of the target list column used by RenderTargetList.
	/// </summary>
	public static int EntryX;
	public static int TimerK;
	public sbyte BounceVelocity;
	public bool IsOpen;
	private int blinkTicks;
	private int frameIndex;
	public bool IsPulseLocked;
}
