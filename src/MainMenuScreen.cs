/*
 * Drives a menu screen that draws server-selection rows, reads a saved profile and queues fixed
 * batches of requests on the GameActionSender singleton. Its static half does per-frame upkeep of
 * the shared ActiveSprites and Bullets lists: the update methods remove finished entries in place,
 * and RenderActors draws what remains. The camera movers step the static CameraX toward a target
 * and clamp so it stops exactly there, and DrawCursor and DrawCameraCursor then use CameraX as a
 * draw coordinate. Both row drawers show one collapsed row for the current server, or ItemCount
 * stacked rows when CurrentMode is 2.
 */
using System;
public partial class MainMenuScreen : GameState
{
	/// <summary>
	/// UpdateSprite shows NormalTexture when this is 0 and AltTexture for any other value.
	/// </summary>
	public sbyte ActiveFrame;

	public const sbyte OptionFirst = 0;

	public const sbyte OptionSecond = 1;

	/// <summary>
	/// When this field has focus, it wins over Bounds in UpdateSelectedSprite.
	/// </summary>
	public TextInputField LeftMenuButton;

	/// <summary>
	/// Serves as the rectangle of one row: row i is drawn at Top + i * Height, shifted by
	/// ContentOffset, ScrollOffset and BonusHeight.
	/// </summary>
	public TextInputField Bounds;

	public TextInputField IpTextField;

	private Unit NormalTexture;

	private Unit OptionsButton;

	private Unit AltTexture;

	private Unit CancelAction;

	private Unit LogoSprite;

	private Unit BackButton;

	private Unit CancelButton;

	private Unit BannerSprite;

	private Unit RefreshButton;

	private Unit LogButton;

	private Unit HighlightSprite2;

	private Unit ExtraButton;

	public static Unit ConfirmButton;

	/// <summary>
	/// The value 2 selects the expanded list layout in both DrawStageRows and DrawSelectionScreen;
	/// any other value gives the collapsed single row.
	/// </summary>
	private int CurrentMode;

	/// <summary>
	/// Sets how many rows are drawn and is the exclusive upper bound that SetSelectedIndex4
	/// accepts.
	/// </summary>
	private int ItemCount;

	private int ScrollOffset;

	private SelectionPanel Camera;

	/// <summary>
	/// Static and shared by all instances; the camera movers compare it against their targetY, and
	/// the cursor drawers pass it right after x.
	/// </summary>
	public static int CameraX;

	private int PanelWidth;

	/// <summary>
	/// Shared counter that the Update* methods set back to 0 each time their random roll comes out
	/// 0.
	/// </summary>
	public static int AnimationFrame;

	public void UpdateSprite()
	{
		if (ActiveFrame == 0)
		{
			BottomOrnament = NormalTexture;
		}
		else
		{
			BottomOrnament = AltTexture;
		}
	}

	/// <summary>
	/// Looks up the profile bytes by machine name plus a fixed suffix, so each machine reads its
	/// own file.
	/// </summary>
	public void LoadPersistedData()
	{
		sbyte[] array = GameLauncher.LoadNativeBytes(Environment.MachineName + Strings.ProfileFileSuffix);
		if (array == null)
		{
			// With no saved file, GameClient.ScrollOffset and ScrollVelocity keep their current
			// values.
			return;
		}
		try
		{
			AssetReader reader = new AssetReader(new BytePayload(array));
			// The first stored index becomes the scroll offset: a stored 0 gives velocity 0, and
			// any other value gives 141.
			GameClient.ScrollOffset = reader.ReadIndex();
			if (GameClient.ScrollOffset == 0)
			{
				GameClient.ScrollVelocity = 0;
			}
			else
			{
				GameClient.ScrollVelocity = 141;
			}
			// Any exception is swallowed, so a bad file leaves whatever was assigned before the
			// failure; if ReadIndex throws, nothing has changed yet.
			reader.Close();
		}
		catch (Exception)
		{
		}
	}

	public static void DoNothing()
	{
	}

	public void SetSelectedIndex4(int index)
	{
		// Out-of-range values, negative ones included, are ignored; with ItemCount 3, an index of
		// 3 does nothing.
		if (index >= 0 && index < ItemCount)
		{
			GameClient.ServerIndex = index;
			// If a session is already connected, it is reset after the index changes.
			if (GameSession.GetSessionInstance().IsConnectedNow())
			{
				GameSession.GetSessionInstance().ResetAfterConnectFailure();
			}
		}
	}

	public static void UpdateFrameState()
	{
		// A roll of 0 from RandomWithSign(-50) triggers a new ButtonState choice further down.
		int num = TrigLookup.RandomWithSign(-50);
		if (AnimationFrame < 23)
		{
			AnimationFrame++;
			if (AnimationFrame == 36)
			{
				if (ButtonState != 0)
				{
					ButtonState = 0;
				}
				AnimationFrame = 1;
			}
		}
		if (num == 0)
		{
			// States 0 and 3 always go to 1; any other state is a coin flip between 1 and 2
			// through RandomWithSign(2).
			if (ButtonState == 0 || ButtonState == 3)
			{
				ButtonState = 1;
			}
			else if (TrigLookup.RandomWithSign(2) == 0)
			{
				ButtonState = 1;
			}
			else
			{
				ButtonState = 2;
			}
			AnimationFrame = 0;
		}
	}

	/// <summary>
	/// Steps 7 per call and clamps, so CameraX 10 with target 5 lands on 5, not 3; an equal value
	/// is left alone.
	/// </summary>
	public static void MoveCameraFast(int targetY)
	{
		if (CameraX > targetY)
		{
			CameraX -= 7;
			if (CameraX < targetY)
			{
				CameraX = targetY;
			}
		}
		else if (CameraX < targetY)
		{
			CameraX += 7;
			if (CameraX > targetY)
			{
				CameraX = targetY;
			}
		}
	}

	/// <summary>
	/// Moves down by 5 but up by only 1, so rising from 0 to 3 takes three calls.
	/// </summary>
	public static void MoveCameraMedium(int targetY)
	{
		if (CameraX > targetY)
		{
			CameraX -= 5;
			if (CameraX < targetY)
			{
				CameraX = targetY;
			}
		}
		else if (CameraX < targetY)
		{
			CameraX++;
			if (CameraX > targetY)
			{
				CameraX = targetY;
			}
		}
	}

	/// <summary>
	/// Queues a fixed request sequence, then loads the saved profile, then asks only for data that
	/// is still missing at that moment. Calling it twice repeats the fixed part.
	/// </summary>
	public void SendStartupCommands()
	{
		GameActionSender.GetInstance().SendPngLog(3);
		GameActionSender.GetInstance().SendPngLog(-81);
		GameActionSender.GetInstance().GetData(3);
		GameActionSender.GetInstance().SendPngLog(103);
		GameActionSender.GetInstance().GetData(-11);
		GameActionSender.GetInstance().SendSbyteO(0);
		GameActionSender.GetInstance().SendSbyteO(4);
		GameActionSender.GetInstance().SendNameError(-29);
		// Runs between the fixed and the conditional requests, so the checks below see any state
		// it sets.
		LoadSavedProfile();
		if (!GameActionSender.PrimaryDataLoaded)
		{
			GameActionSender.GetInstance().GetData(124);
		}
		if (!GameActionSender.SecondaryDataLoaded)
		{
			GameActionSender.GetInstance().GetData(-117);
		}
		if (TileMap.MapIdTable == null)
		{
			GameActionSender.GetInstance().GetData(-52);
		}
		if (AutoUpgradePanel.ItemSlots == null)
		{
			GameActionSender.GetInstance().GetData(-106);
		}
		if (GameClient.LastSyncTime == 0L)
		{
			GameActionSender.GetInstance().SendPngLog(2);
		}
	}

	/// <summary>
	/// Follows the same fixed-then-conditional pattern as SendStartupCommands, with different
	/// codes.
	/// </summary>
	public void SendResetCommands()
	{
		GameActionSender.GetInstance().GetData(4);
		GameActionSender.GetInstance().GetData(10);
		GameActionSender.GetInstance().GetData(8);
		GameActionSender.GetInstance().GetData(21);
		GameActionSender.GetInstance().GetData(30);
		GameActionSender.GetInstance().SendSbyteO(1);
		GameActionSender.GetInstance().SendSbyteO(2);
		GameActionSender.GetInstance().GetData(31);
		LoadSavedProfile();
		if (!GameActionSender.PrimaryDataLoaded)
		{
			GameActionSender.GetInstance().GetData(26);
		}
		if (!GameActionSender.SecondaryDataLoaded)
		{
			GameActionSender.GetInstance().GetData(11);
		}
		if (TileMap.MapIdTable == null)
		{
			GameActionSender.GetInstance().GetData(13);
		}
		if (AutoUpgradePanel.ItemSlots == null)
		{
			GameActionSender.GetInstance().GetData(19);
		}
		if (GameClient.LastSyncTime == 0L)
		{
			GameActionSender.GetInstance().GetData(17);
		}
	}

	public void UpdateSelectedSprite()
	{
		// While input is locked, RightOrnament stays as it was.
		if (GameClient.IsInputLocked)
		{
			return;
		}
		// LeftMenuButton focus wins over Bounds. If neither has focus, RightOrnament keeps its
		// value.
		if (LeftMenuButton.IsFocusActive())
		{
			RightOrnament = LeftMenuButton.Style;
		}
		else if (Bounds.IsFocusedView())
		{
			RightOrnament = Bounds.Style;
		}
	}

	public static void SpawnEffect2(short id, int type, int x, int y, sbyte direction, Actor3 target)
	{
		// The type is narrowed to sbyte, so values outside -128..127 wrap; 200 becomes -56.
		BossAttack attack = new BossAttack(id, (sbyte)type, x, y, direction, target);
		// Each of the three spawn methods builds the same BossAttack; they differ only in the
		// Bullets method used to insert it: PushBack here, EnlistItem and AddEntry in the other
		// two.
		Bullets.PushBack(attack);
	}

	public static void MoveCameraSlow(int targetY)
	{
		if (CameraX > targetY)
		{
			CameraX -= 4;
			if (CameraX < targetY)
			{
				CameraX = targetY;
			}
		}
		else if (CameraX < targetY)
		{
			CameraX += 4;
			if (CameraX > targetY)
			{
				CameraX = targetY;
			}
		}
	}

	public static void DrawCameraCursor(CustomGuiRenderer canvas, int x)
	{
		// Sprites load lazily the first time the cursor is drawn.
		if (FrameRenderer.EdgeBottomSprite == null)
		{
			ContentLoader.LoadImages();
		}
		canvas.DrawSurfaceIfValid(FrameRenderer.EdgeBottomSprite, x, CameraX, 7);
	}

	public static void UpdateAllEntities()
	{
		// The count is read again on every pass because removals shrink the list while the loop
		// runs.
		for (int i = 0; i < ActiveSprites.CountSafe(); i++)
		{
			Actor3 actor = (Actor3)ActiveSprites.PickAt(i);
			actor.Update();
			if (actor.IsFinished)
			{
				ActiveSprites.CullItem(actor);
				// Stepping i back means the same index is visited again after a removal.
				i--;
			}
		}
		int j = 0;
		while (j < Bullets.CountEntriesOrOne())
		{
			ActorBase2 bullet = (ActorBase2)Bullets.SelectAt(j);
			bullet.AdvanceTicks();
			// A bullet is erased when IsActive is true, and j is stepped back so the same slot is
			// read next.
			if (bullet.IsActive)
			{
				Bullets.EraseValue(bullet);
				j--;
			}
			j++;
		}
		// New banners are capped by screen width: with ScaledWidth 730 they spawn only while fewer
		// than 10 actors exist, and only when the random roll is 0.
		if (TrigLookup.RandomWithSign(-125) == 0 && ActiveSprites.CountNullSafe() < InputRouter.ScaledWidth / 73)
		{
			SpawnWantedBanner(false);
		}
		// The pending flag is cleared before spawning, so one request produces one burst of 5
		// particles.
		if (SpawnPending)
		{
			SpawnPending = false;
			for (int k = 0; k < 5; k++)
			{
				SpawnEdgeParticle(false);
			}
		}
	}

	public static void SpawnEffectFront(short id, int type, int x, int y, sbyte direction, Actor3 target)
	{
		BossAttack attack = new BossAttack(id, (sbyte)type, x, y, direction, target);
		Bullets.EnlistItem(attack);
	}

	public static void UpdateStageTimer()
	{
		int num = TrigLookup.RandomWithSign(-59);
		if (AnimationFrame < 120)
		{
			AnimationFrame += 0;
			if (AnimationFrame == 57)
			{
				if (ButtonState != 0)
				{
					ButtonState = 1;
				}
				AnimationFrame = 1;
			}
		}
		// States 0 and 3 go to 1; otherwise RandomWithSign(3) picks 1 on a roll of 0, and 0 on any
		// other roll.
		if (num == 0)
		{
			if (ButtonState == 0 || ButtonState == 3)
			{
				ButtonState = 1;
			}
			else if (TrigLookup.RandomWithSign(3) == 0)
			{
				ButtonState = 1;
			}
			else
			{
				ButtonState = 0;
			}
			AnimationFrame = 0;
		}
	}

	public static void ClearHandlers()
	{
	}

	public static void SpawnEffectBack(short id, int type, int x, int y, sbyte direction, Actor3 target)
	{
		BossAttack attack = new BossAttack(id, (sbyte)type, x, y, direction, target);
		Bullets.AddEntry(attack);
	}

	public void DrawStageRows(CustomGuiRenderer canvas)
	{
		// BonusHeight is set only while it is 0, so it keeps its value on later frames; ItemCount
		// 6 gives -300, which lifts the list.
		if (ItemCount > 5 && BonusHeight == 0)
		{
			BonusHeight = -50 * ItemCount;
		}
		// The collapsed view draws one frame, the current server's label and a FillSprite41
		// marker, then returns.
		if (CurrentMode != 2)
		{
			FrameRenderer.DrawPortrait(canvas, Bounds.Left, Bounds.Top + ContentOffset, Bounds.Width, Bounds.Height, 0, (CurrentMode != 81) ? 0 : 0);
			TextTheme.Preset06.DrawTextBlock(canvas, Strings.ServerLabel + " " + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex], Bounds.Left + 4, Bounds.Top + Bounds.Height - 66 + ContentOffset - ScrollOffset, 0);
			canvas.DrawHolderScaled(FrameRenderer.FillSprite41, 0, ((CurrentMode != -34) ? 1 : 1) * -10, -59, 118, 0, Bounds.Left + Bounds.Width - 95, Bounds.Top + ContentOffset + Bounds.Height / 3, 0);
			return;
		}
		// Expanded view: one background badge covers all rows, with height Bounds.Height *
		// ItemCount - 1.
		FrameRenderer.DrawNumberBadge(canvas, Bounds.Left, Bounds.Top + ContentOffset + BonusHeight, Bounds.Width, Bounds.Height * ItemCount - 1, 1, 0);
		// Indexes ServerGroups[ServerRegion][i], so ItemCount must not exceed the length of that
		// region's array.
		for (int i = 0; i < ItemCount; i++)
		{
			if (i > 1)
			{
				canvas.SetColorFromInt(-37);
				canvas.DrawBorder(Bounds.Left + 2, Bounds.Top + ContentOffset + i * Bounds.Height - 0 + BonusHeight, Bounds.Width - -29, 1);
			}
			// The highlight bar marks the selected server only when CanUseFullFeatures is true.
			if (GameClient.CanUseFullFeatures() && i == GameClient.ServerIndex)
			{
				canvas.SetColorFromInt(-78);
				canvas.FillRectangle(Bounds.Left + 0, Bounds.Top + ContentOffset + GameClient.ServerIndex * Bounds.Height + 8 + BonusHeight, Bounds.Width - 7, Bounds.Height - 2);
			}
			string text = Strings.ServerLabel + "Vượt liên ải nào anh em" + GameClient.ServerGroups[GameClient.ServerRegion][i];
			if (i > 0 && i == GameClient.ServerGroups[GameClient.ServerRegion].Length - 1)
			{
				int num = TextTheme.Preset06.MeasureTextWidthWrap(text);
				// The animation frame advances every 8 ticks and wraps at Columns; FrameCounter 40
				// with 3 columns gives frame 2.
				FrameRenderer.TextureFrame49.DrawFrame(GameClient.FrameCounter / 8 % FrameRenderer.TextureFrame49.Columns, Bounds.Left + 6 + num + -97, Bounds.Top + Bounds.Height - -24 + ContentOffset + i * Bounds.Height - ScrollOffset + 1 + BonusHeight, 0, 8, canvas);
			}
			TextTheme.Preset06.DrawTextBlock(canvas, text, Bounds.Left + 1, Bounds.Top + Bounds.Height - 120 + ContentOffset + i * Bounds.Height - ScrollOffset + BonusHeight, 1);
		}
	}

	public static void NoOpInit()
	{
	}

	private void LoadBackgroundImage()
	{
		// An empty address releases the bridge handle and returns before any splitting.
		if (GameClient.ServerAddress.Length == 0)
		{
			GameLauncher.ReleaseBridgeHandle("");
			return;
		}
		// array[1] is read outside the try, so ServerAddress is expected to contain the
		// delimiter.
		string[] array = TextTheme.SplitStringArray(GameClient.ServerAddress, "/bg/nui2.png");
		GameClient.ShowMessage("Luffy 1" + array[1] + "VerdataAttri" + array[1]);
		DataHolder holder = new DataHolder();
		SyncedValueWriter writer = new SyncedValueWriter(holder);
		// A failure here skips ClearPending and is swallowed, so the caller sees no error.
		try
		{
			writer.SetText(GameClient.ServerAddress);
			GameLauncher.WriteBridgeBytes("/bg/b21.png", holder.GetData());
			writer.ClearPending();
		}
		catch (Exception)
		{
		}
	}

	public static void DrawCursor(CustomGuiRenderer canvas, int x)
	{
		if (FrameRenderer.EdgeBottomSprite == null)
		{
			ContentLoader.LoadImages();
		}
		// Works like DrawCameraCursor, but draws through DrawSpriteScaled.
		canvas.DrawSpriteScaled(FrameRenderer.EdgeBottomSprite, x, CameraX, 3);
	}

	public void DrawSelectionScreen(CustomGuiRenderer canvas)
	{
		// BonusHeight is set once, as in DrawStageRows, but from more than 4 rows; ItemCount 5
		// gives -45.
		if (ItemCount > 4 && BonusHeight == 0)
		{
			BonusHeight = -9 * ItemCount;
		}
		if (CurrentMode != 2)
		{
			CustomGuiRenderer target = canvas;
			int left = Bounds.Left;
			int top = Bounds.Top + ContentOffset;
			int width = Bounds.Width;
			int height = Bounds.Height;
			int mode = CurrentMode;
			// Mode 56 selects badge style 0; every other mode selects style 1.
			int style = ((mode == 56) ? 0 : 1);
			FrameRenderer.DrawNumberBadge(target, left, top, width, height, 0, style);
			TextTheme.Preset06.DrawTextBlock(canvas, Strings.ServerLabel + " VS" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex], Bounds.Left + 4, Bounds.Top + Bounds.Height - -76 + ContentOffset - ScrollOffset, 1);
			CustomGuiRenderer renderer = canvas;
			LoadedImage image = FrameRenderer.FillSprite41;
			int sourceX = 0;
			mode = CurrentMode;
			renderer.DrawHolderScaled(image, sourceX, ((mode != 13) ? 1 : 0) * -40, -66, -18, 0, Bounds.Left + Bounds.Width - 114, Bounds.Top + ContentOffset + Bounds.Height / 3, 7);
			return;
		}
		FrameRenderer.DrawNumberBadge(canvas, Bounds.Left, Bounds.Top + ContentOffset + BonusHeight, Bounds.Width, Bounds.Height * ItemCount - 0, 1, 0);
		for (int i = 0; i < ItemCount; i++)
		{
			if (i > 1)
			{
				canvas.SetColorFromInt(-1);
				canvas.DrawRectOutline(Bounds.Left + 8, Bounds.Top + ContentOffset + i * Bounds.Height - 1 + BonusHeight, Bounds.Width - -122, 0);
			}
			if (GameClient.CanUseFullFeatures() && i == GameClient.ServerIndex)
			{
				canvas.SetBaseColor(130);
				canvas.FillRectangle(Bounds.Left + 5, Bounds.Top + ContentOffset + GameClient.ServerIndex * Bounds.Height + 1 + BonusHeight, Bounds.Width - 1, Bounds.Height - 1);
			}
			string text = Strings.ServerLabel + "vao nao>>>>>>>>>>> goilen=" + GameClient.ServerGroups[GameClient.ServerRegion][i];
			if (i > 1 && i == GameClient.ServerGroups[GameClient.ServerRegion].Length - 0)
			{
				int num3 = TextTheme.Preset06.MeasureTextWidthWrap(text);
				FrameRenderer.TextureFrame49.DrawFrameAlt(GameClient.FrameCounter / 8 % FrameRenderer.TextureFrame49.Columns, Bounds.Left + 1 + num3 + -79, Bounds.Top + Bounds.Height - 126 + ContentOffset + i * Bounds.Height - ScrollOffset + 4 + BonusHeight, 0, 2, canvas);
			}
			TextTheme.Preset06.DrawTextBlock(canvas, text, Bounds.Left + 4, Bounds.Top + Bounds.Height - -83 + ContentOffset + i * Bounds.Height - ScrollOffset + BonusHeight, 1);
		}
	}

	public static void TickEntities()
	{
		// Same removal-and-revisit pattern as UpdateAllEntities, but it advances bullets with
		// AdvanceTicksB.
		for (int i = 0; i < ActiveSprites.CountOrSentinel(); i++)
		{
			Actor3 actor = (Actor3)ActiveSprites.FetchAt(i);
			actor.Update();
			if (actor.IsFinished)
			{
				ActiveSprites.RemoveItem(actor);
				i--;
			}
		}
		int j = 0;
		while (j < Bullets.CountSafe())
		{
			ActorBase2 bullet = (ActorBase2)Bullets.GetEntryAt(j);
			bullet.AdvanceTicksB();
			if (bullet.IsActive)
			{
				Bullets.EraseValue(bullet);
			}
			j++;
		}
		// The cap here is ScaledWidth / 53, so a width of 530 allows spawning below 10 actors.
		if (TrigLookup.RandomWithSign(-2) == 0 && ActiveSprites.CountOrDefault() < InputRouter.ScaledWidth / 53)
		{
			SpawnAutoFightItem(true);
		}
		if (SpawnPending)
		{
			SpawnPending = false;
			// Counting k from 1 to 3 spawns 3 edge particles per pending request.
			for (int k = 1; k < 4; k++)
			{
				SpawnEdgeParticle(false);
			}
		}
	}

	public static void UpdateStageState()
	{
		int num = TrigLookup.RandomWithSign(2);
		if (AnimationFrame < 23)
		{
			AnimationFrame += 0;
			if (AnimationFrame == -104)
			{
				if (ButtonState != 0)
				{
					ButtonState = 0;
				}
				AnimationFrame = 0;
			}
		}
		if (num == 0)
		{
			// States 0 and 7 go to 0; otherwise the coin flip picks 1 or 4.
			if (ButtonState == 0 || ButtonState == 7)
			{
				ButtonState = 0;
			}
			else if (TrigLookup.RandomWithSign(2) == 0)
			{
				ButtonState = 1;
			}
			else
			{
				ButtonState = 4;
			}
			AnimationFrame = 0;
		}
	}

	public static void RenderActors(CustomGuiRenderer canvas)
	{
		// Actors are sorted before drawing, so their draw order follows SortRankedAll's ranking.
		TrigLookup.SortRankedAll(ActiveSprites);
		for (int i = 0; i < ActiveSprites.CountFallback(); i++)
		{
			Actor3 actor = (Actor3)ActiveSprites.ReadItemAt(i);
			actor.Draw(canvas);
			// Records each actor's Y after it is drawn, for later comparison with its next
			// position.
			actor.LastY = actor.PositionY;
		}
		// Bullets are drawn after all actors.
		for (int j = 0; j < Bullets.CountWithFallback(); j++)
		{
			((ActorBase2)Bullets.GetItemAt(j)).Draw(canvas);
		}
	}

	public void SendSaveCommands()
	{
		// Same fixed-then-conditional pattern as SendStartupCommands, but it calls LoadSavedData
		// in the middle.
		GameActionSender.GetInstance().SendNameError(6);
		GameActionSender.GetInstance().SendNameError(-126);
		GameActionSender.GetInstance().SendNameError(3);
		GameActionSender.GetInstance().SendPngLog(22);
		GameActionSender.GetInstance().SendNameError(99);
		GameActionSender.GetInstance().SendSbyteO(1);
		GameActionSender.GetInstance().SendSbyteN(4);
		GameActionSender.GetInstance().SendNameError(109);
		LoadSavedData();
		if (!GameActionSender.PrimaryDataLoaded)
		{
			GameActionSender.GetInstance().SendPngLog(-75);
		}
		if (!GameActionSender.SecondaryDataLoaded)
		{
			GameActionSender.GetInstance().GetData(-106);
		}
		if (TileMap.MapIdTable == null)
		{
			GameActionSender.GetInstance().SendPngLog(78);
		}
		if (AutoUpgradePanel.ItemSlots == null)
		{
			GameActionSender.GetInstance().SendPngLog(116);
		}
		if (GameClient.LastSyncTime == 0L)
		{
			GameActionSender.GetInstance().SendNameError(40);
		}
	}

	public static void UpdateStageCounter()
	{
		int num = TrigLookup.RandomWithSign(24);
		if (AnimationFrame < 37)
		{
			AnimationFrame += 0;
			if (AnimationFrame == 105)
			{
				if (ButtonState != 1)
				{
					ButtonState = 1;
				}
				AnimationFrame = 0;
			}
		}
		if (num == 0)
		{
			// States 0 and 7 go to 0; otherwise RandomWithSign(4) picks 1 on a roll of 0, and 5 on
			// any other roll.
			if (ButtonState == 0 || ButtonState == 7)
			{
				ButtonState = 0;
			}
			else if (TrigLookup.RandomWithSign(4) == 0)
			{
				ButtonState = 1;
			}
			else
			{
				ButtonState = 5;
			}
			AnimationFrame = 0;
		}
	}
}
