/*
 * Runs a potion spin screen: a player picks how many spins to make, each spin sends a SpinMedal
 * request on a background thread, and a per-frame state machine in UpdateSpinFrame animates the
 * wheel through states 0 to 4. The states run in order: idle sparkle, pointer launch, rolling,
 * column spin, then result. At the result step the machine either starts the next spin or shows
 * the reward, depending on resultPending. Render2 and DrawSpinResult read the same animationStep,
 * spinState and sparkleFrame fields that the state machine writes.
 */
using System;
public class PotionSpinScreen : GameScreen2
{
	public static PotionSpinScreen Instance;

	private TileSheet sparkleSheet;

	/// <summary>
	/// Static and loaded once for all instances; LoadImages fills three entries, indexed 0 to 2.
	/// </summary>
	private static LoadedImage[] badgeImages;

	public GameItem playerData;

	public PotionItem selectedBadge;

	public bool resultPending;

	public SelectionPanel dialog;

	public bool fastMode;

	private SeriesAverager rewardIcon;

	private TileSheet rewardSheet;

	/// <summary>
	/// Static counter shared between the UI thread and SpinTickB's worker thread; each spin
	/// decrements it.
	/// </summary>
	public static int remainingSpins;

	/// <summary>
	/// Static flag; SpinTickB does nothing while it is false, and Render2 sets the spin button's
	/// Facing to 1 while it is true.
	/// </summary>
	public static bool spinRunning;

	/// <summary>
	/// In state 0 it cycles 0 to 5; in state 4 it steps 0 to 11 to match the 12-frame sparkleSheet.
	/// </summary>
	private int sparkleFrame;

	static PotionSpinScreen()
	{
		Instance = null;
		remainingSpins = 1;
		spinRunning = false;
	}

	public override void UpdateSpinFrame()
	{
		// Reloads the reward sprite every frame and builds square frames only when the image is at
		// least twice as tall as it is wide in cells.
		if (selectedBadge != null)
		{
			rewardIcon = PotionItem.LoadSpriteById(selectedBadge.ImageId);
		}
		if (rewardIcon != null && rewardIcon.Series != null)
		{
			int num = LoadedImage.MeasureWidthInCells3(rewardIcon.Series.Picture);
			if (LoadedImage.MeasureHeightInCells2(rewardIcon.Series.Picture) / 2 >= num)
			{
				rewardSheet = new TileSheet(rewardIcon.Series, num, num);
			}
		}
		tickCount++;
		if (spinState == 0)
		{
			// Changes frame every 4 ticks, so it loops over 6 frames every 24 ticks.
			sparkleFrame = tickCount / 4 % 6;
		}
		else if (spinState == 1)
		{
			sparkleFrame = 0;
			// Each timing threshold is divided by 1 + (ScrollOffset + ScrollVelocity) / 100. With
			// a sum of 0 this gives 5, 33 and 100 ticks; with a sum of 100 it gives 2, 16 and 50.
			int num2 = (int)(5.0 / (1.0 + (GameClient.ScrollOffset + GameClient.ScrollVelocity) / 100.0));
			if (num2 == 0)
			{
				num2 = 1;
			}
			if (tickCount == num2)
			{
				if (pointerSource == 0)
				{
					// At tick num2 it launches effect 78 from whichever pointer started the spin
					// toward the wheel.
					BetServer.PushBack(GameScreen.CreateBulletNoOwner(78, 1, TouchInput.X, TouchInput.Y, wheelX - 5, wheelY - 5));
				}
				else
				{
					BetServer.PushBack(GameScreen.CreateBulletNoOwner(78, 2, CursorInput.X, CursorInput.Y, wheelX - 5, wheelY - 5));
				}
			}
			int num3 = (int)(33.0 / (1.0 + (GameClient.ScrollOffset + GameClient.ScrollVelocity) / 100.0));
			if (num3 <= num2)
			{
				num3 = num2 + 1;
			}
			// When tickCount lands exactly on num3, the machine moves into rolling; the later >=
			// num4 test moves it there if tickCount has gone past num3.
			if (tickCount == num3)
			{
				spinState = 2;
				// Setting tickCount to -10 gives a 10-tick pause before animationStep starts to
				// advance.
				tickCount = -10;
				animationStep = 0;
				BetServer.PushBack(GameScreen.CreateBulletNoOwner(53, 0, wheelX, wheelY, wheelX, wheelY));
				rollCount = 0;
			}
			int num4 = (int)(100.0 / (1.0 + (GameClient.ScrollOffset + GameClient.ScrollVelocity) / 100.0));
			if (num4 <= num3)
			{
				num4 = num3 + 1;
			}
			if (tickCount >= num4)
			{
				spinState = 2;
				tickCount = -10;
				animationStep = 0;
				BetServer.PushBack(GameScreen.CreateBulletNoOwner(53, 0, wheelX, wheelY, wheelX, wheelY));
				rollCount = 0;
			}
		}
		else if (spinState == 2)
		{
			if (tickCount >= 0)
			{
				animationStep++;
			}
			if (animationStep >= rollFrames.Length)
			{
				animationStep = rollFrames.Length - 1;
			}
			// At zero speed this is 10 ticks, so rollCount goes up at ticks 0, 5, 6 and 9 before
			// state 3 begins.
			int num5 = (int)(10.0 / (1.0 + (GameClient.ScrollOffset + GameClient.ScrollVelocity) / 100.0));
			if (num5 <= 0)
			{
				num5 = 1;
			}
			if (tickCount >= num5)
			{
				spinState = 3;
				// The negative start delays the column animation, for 5 ticks normally or for 2
				// when ScrollOffset is nonzero.
				tickCount = -5;
				if (GameClient.ScrollOffset != 0)
				{
					tickCount = -2;
				}
				animationStep = 0;
			}
			if (tickCount < 0)
			{
				return;
			}
			int previousRollCount = rollCount;
			if (tickCount < 6)
			{
				if (tickCount % 5 == 0)
				{
					rollCount++;
				}
			}
			else if (tickCount < 16)
			{
				if (tickCount % 3 == 0)
				{
					rollCount++;
				}
			}
			else if (tickCount % 2 == 0)
			{
				rollCount++;
			}
			// The roll sound plays only on ticks where rollCount actually went up.
			if (rollCount == previousRollCount)
			{
				return;
			}
			AudioManager.PlayEffectSlotShifted(51, AudioManager.MusicVolume);
		}
		else if (spinState == 3)
		{
			if (animationStep % 15 == 0)
			{
				AudioManager.PlayEffectSlotShifted(49, AudioManager.MusicVolume);
			}
			if (GameClient.FrameCounter % 2 == 0)
			{
				glowFrame++;
			}
			if (GameScreen2.glowFrames != null)
			{
				// glowFrame advances every second frame and wraps to 0 at the glowFrames count.
				if (glowFrame >= GameScreen2.glowFrames.CountNullSafe())
				{
					glowFrame = 0;
				}
			}
			if (tickCount >= 0)
			{
				animationStep++;
			}
			if (animationStep >= spinColumnFrames.Length)
			{
				animationStep = spinColumnFrames.Length - 1;
			}
			// The column spin lasts 100 ticks at zero speed, then the result state starts at tick
			// 0.
			int num6 = (int)(100.0 / (1.0 + (GameClient.ScrollOffset + GameClient.ScrollVelocity) / 100.0));
			if (tickCount >= num6)
			{
				spinState = 4;
				tickCount = 0;
			}
		}
		else
		{
			if (spinState != 4)
			{
				return;
			}
			rollCount = 0;
			// Sparkle frames 0 to 11, advancing every 3 ticks, cover ticks 0 to 35.
			if (tickCount < 36)
			{
				sparkleFrame = tickCount / 3;
			}
			if (tickCount == 36)
			{
				GameScreen3.ShowSecondaryPanel = true;
				// With no reward pending, it plays the effects (variant 3 in ServerRegion 1,
				// otherwise 1), sets fastMode and starts the next spin's request.
				if (!resultPending)
				{
					AudioManager.PlayEffectSlotShifted(29, AudioManager.MusicVolume);
					int num7 = 1;
					if (GameClient.ServerRegion == 1)
					{
						num7 = 3;
					}
					int num8 = 10;
					QueueEffectDraw(79, num7, wheelX + 3, wheelY - 15 + num8, wheelX + 3, wheelY - 15 + num8);
					QueueEffectDraw(77, 0, wheelX + 3, wheelY - 15 + num8, wheelX + 3, wheelY - 15 + num8);
					fastMode = true;
					StartSpinTickBDirect();
				}
				else
				{
					RuntimeUtils.LogEntry("potionNhan cat " + selectedBadge.Kind + " icon " + selectedBadge.ImageId);
					QueueEffectDraw(53, 0, wheelX + 3, wheelY - 15, wheelX + 3, wheelY - 15);
					// The reward is shown using the rewardSheet built at the start of each frame,
					// then every spin flag is cleared.
					EnqueueAction("", wheelX + 3, wheelY - 15, 3, rewardSheet, 0);
					resultPending = false;
					fastMode = false;
					spinRunning = false;
				}
			}
			// This sets when the machine returns to idle: 100 ticks at offset 0 or above 50, 60
			// ticks for 1 to 25, and 40 ticks for 26 to 50.
			int num9 = 100;
			if (GameClient.ScrollOffset > 0)
			{
				if (GameClient.ScrollOffset <= 25)
				{
					num9 = 60;
				}
				else if (GameClient.ScrollOffset <= 50)
				{
					num9 = 40;
				}
			}
			if (tickCount == num9)
			{
				spinState = 0;
				tickCount = 0;
			}
		}
	}

	public void QueueEffectDraw(short effectId, int variant, int PositionX, int PositionY, int targetX, int targetY)
	{
		BossAttack attack = new BossAttack(effectId, (sbyte)variant, PositionX, PositionY, targetX, targetY, 0, null);
		BetServer.PushBack(attack);
	}

	public override void HandleCommandPointer(int commandId, int index)
	{
		RuntimeUtils.LogEntry("Vào commandPointer trong HuyHieuClanScreen:" + commandId);
		switch (commandId)
		{
		// Command -1 comes from the close button; it returns to nextState if one exists, otherwise
		// to the main screen.
		case -1:
			if (nextState != null)
			{
				nextState.EnterIdleFromState(nextState.nextState);
			}
			else
			{
				GameClient.MainGameScreen.StartIdle();
			}
			break;
		// Command 1 comes from the spin button; it opens a count dialog whose Spin button sends
		// command 2 back here.
		case 1:
			if (playerData.Stars < 1)
			{
				GameClient.ShowMessage(Strings.NoPotions);
			}
			else
			{
				Unit button = new Unit(Strings.Spin, 2, this);
				dialog = GameClient.CreateListItemAlt(Strings.EnterSpinCount, button, true, Strings.SpinCountHint);
				GameClient.PendingDialog = dialog;
			}
			break;
		case 2:
			{
				GameClient.ClearOverlayState();
				int num;
				// Input that is not an integer counts as 1 spin; the count is capped at the
				// player's Stars before spinning begins.
				if (TrigLookup.IsInteger(dialog.InputField.GetText()))
				{
					num = (short)int.Parse(dialog.InputField.GetText());
				}
				else
				{
					num = 1;
				}
				remainingSpins = num;
				if (remainingSpins > 0)
				{
					if (remainingSpins > playerData.Stars)
					{
						remainingSpins = playerData.Stars;
					}
					spinRunning = true;
					StartSpinTickBDirect();
				}
				else
				{
					GameClient.ShowMessage(Strings.InvalidSpinCount);
				}
				break;
			}
		case 0:
			break;
		}
	}

	/// <summary>
	/// Stops the spin run and resets the spin button's Facing, which Render2 sets to 1 while
	/// spinning.
	/// </summary>
	public void SetSpinStoppedQuiet()
	{
		spinRunning = false;
		fastMode = false;
		TouchInput.Facing = 0;
	}

	public override void Render2(CustomGuiRenderer Canvas)
	{
		// The underlying screen is drawn first so this panel appears on top of it.
		if (nextState != null)
		{
			nextState.Render2(Canvas);
		}
		GameClient.ResetCanvasTransform(Canvas);
		FrameRenderer.DrawBorderedPanel(Canvas, panelX, panelY, panelWidth, panelHeight, 0);
		FrameRenderer.DrawSurround(Canvas, Strings.SpinTitle, InputRouter.ViewportWidth, panelY - 20, 2, 6, 5);
		DrawSpinResult(Canvas);
		int num = counterY + rowHeight * 3 / 2;
		FrameRenderer.DrawPortrait(Canvas, counterX - 16, num - 16, 32, 32, 1, 4);
		if (playerData != null)
		{
			playerData.DrawWithLevel(Canvas, counterX, num, 32);
		}
		if (spinRunning)
		{
			TouchInput.Facing = 1;
		}
		for (int i = 0; i < ControlList2.CountNullSafe(); i++)
		{
			Unit unit = (Unit)ControlList2.LookupAt(i);
			unit.Draw(Canvas, unit.X, unit.Y);
		}
		TextStyle.DrawStatsPanel(Canvas, InputRouter.ScaledWidth - 78, 4 + GameScreen.LevelCounter, false);
		DrawOverlays(Canvas, 0);
	}

	public override void LoadImages()
	{
		// The badge images load only once, while the two tile sheets are rebuilt on every call.
		if (badgeImages == null)
		{
			badgeImages = new LoadedImage[3];
			for (int i = 0; i < badgeImages.Length; i++)
			{
				badgeImages[i] = LoadedImage.LoadImageFromText("/interface/huyhieu" + i + ".png");
			}
		}
		spinButtonSheet = new TileSheet(LoadedImage.LoadImageFromText("/interface/lucky6.png"), 40, 42);
		sparkleSheet = new TileSheet(LoadedImage.LoadImageFromText("/interface/huyhieu3.png"), 12);
	}

	public void StartSpinTickBDirect()
	{
		// Each spin request runs on a new thread so that SpinTickB's Sleep does not block the
		// frame loop.
		new System.Threading.Thread(SpinTickB).Start();
	}

	public void SpinTickB()
	{
		if (!spinRunning)
		{
			return;
		}
		// Having no potions ends the whole run and sets remainingSpins to zero.
		if (playerData.Stars < 1)
		{
			fastMode = false;
			spinRunning = false;
			remainingSpins = 0;
			GameClient.ShowMessage(Strings.NotEnoughPotions);
			return;
		}
		if (remainingSpins == 0)
		{
			fastMode = false;
			spinRunning = false;
		}
		if (remainingSpins > 0)
		{
			remainingSpins--;
			GameActionSender.GetInstance().SpinMedal(3, 1, playerData.ItemId2);
			// Between spins in fast mode it waits 800 ms, scaled by ScrollOffset; an offset of 100
			// gives 400 ms.
			if (remainingSpins > 1 && fastMode)
			{
				try
				{
					System.Threading.Thread.Sleep((int)(800.0 / (1.0 + GameClient.ScrollOffset / 100.0)));
				}
				catch (System.Exception)
				{
				}
			}
		}
		else
		{
			SetSpinStoppedQuiet();
		}
	}

	public override void DrawSpinResult(CustomGuiRenderer Canvas)
	{
		// On the first draw it only loads the images and skips drawing for that frame.
		if (badgeImages == null)
		{
			LoadImages();
			return;
		}
		Canvas.DrawSpriteScaled(badgeImages[2], counterX, counterY, 3);
		RuntimeUtils.LogEntry("numpotion quay " + playerData.Stars);
		FrameRenderer.DrawOutlinedText(Canvas, playerData.Stars+ "", counterX + 1, counterY + 13, 2, 5);
		TextTheme.Preset06.DrawTextBlock(Canvas, 0+ "", counterX + 1, counterY + 23, 2);
		int num = 0;
		int num2 = 0;
		// Wheel frames follow animationStep only in state 3; in every other state frame 0 is
		// drawn.
		if (spinState == 3)
		{
			num = spinColumnFrames[animationStep];
			num2 = spinRowFrames[animationStep];
		}
		// The wheel is drawn as two 90x180 halves from the same image, meeting at wheelX, with the
		// second drawn using transform 2.
		Canvas.DrawHolderScaled(badgeImages[0], num * 90, 0, 90, 180, 0, wheelX - 89, wheelY - 89, 0);
		Canvas.DrawHolderScaled(badgeImages[0], num * 90, 0, 90, 180, 2, wheelX, wheelY - 89, 0);
		Canvas.DrawHolderScaled(badgeImages[1], 0, num2 * 105, 105, 105, 0, wheelX, wheelY, 3);
		sparkleSheet.DrawTop(sparkleFrame, wheelX + 3, wheelY - 8, 0, 3, Canvas);
	}

	public PotionSpinScreen()
	{
		spinState = 0;
		panelWidth = 280;
		panelHeight = 230;
		if (panelHeight > InputRouter.ScaledHeight)
		{
			panelHeight = InputRouter.ScaledHeight;
		}
		panelX = InputRouter.ViewportWidth - panelWidth / 2;
		panelY = InputRouter.ViewportHeight - panelHeight / 2;
		wheelX = panelX + 110;
		wheelY = panelY + panelHeight / 2 + 6;
		// With a height of 230 this gives (230 - 25) / 5 + 5 = 46.
		rowHeight = (panelHeight - 25) / 5 + 5;
		counterX = panelX + panelWidth - 50;
		counterY = panelY + 22 + rowHeight;
		LoadImages();
		closeButton = new Unit(Strings.Close, -1, this);
		TouchInput = new Unit("", 1, this);
		TouchInput.Place(counterX + 1, counterY + rowHeight * 5 / 2, spinButtonSheet, "");
		ControlList2 = new ObjectList();
		ControlList2.PushBack(TouchInput);
		ControlList2.PushBack(closeButton);
		// In touch mode the close button sits at the panel's top-right, kept at least 9 pixels
		// from the screen edge. The early return skips RightOrnament, selectedIndex and Wobbles.
		if (GameClient.IsTouchMode)
		{
			int num = panelX + panelWidth - 13;
			if (num > InputRouter.ScaledWidth - 9)
			{
				num = InputRouter.ScaledWidth - 9;
			}
			closeButton.Place(num, panelY + 13, TextStyle.SheetA, "");
			return;
		}
		FrameRenderer.AlignPosition(closeButton, 2);
		RightOrnament = closeButton;
		selectedIndex = 1;
		TouchInput.Wobbles = true;
	}
}
