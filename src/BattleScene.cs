/// <summary>
/// Runs a scrolling battle scene as shared static state. Each update tick moves a scroll counter,
/// animates several sprite pools, spawns new objects at random and sends input and time-up
/// messages. The draw pass paints a sloped tiled background, then draws the same pools and the
/// player on top. UseAlternateView sends both update and draw to a variant whose slope runs the
/// other way. The pause helpers set ActionDelay, which makes DrawFullScene skip that many calls,
/// and Sprites are loaded the first time a draw method finds them null.
/// </summary>
public class BattleScene
{
	/// <summary>
	/// Markers are drawn relative to the scrolled background origin (left + X, top + Y), so they
	/// move with the tiles; UpdateSideMarkers cycles their Phase from 0 to 6.
	/// </summary>
	public static ObjectList SideMarkers = new ObjectList("MapOff_RedLine.SongTuong");

	public static ObjectList GroundObjects = new ObjectList("MapOff_RedLine.SongBien");

	public static ObjectList FallingObjects = new ObjectList("MapOff_RedLine.DaBien");

	public static ObjectList DeadEffects = new ObjectList("MapOff_RedLine.EffDie");

	public static ObjectList EffectObjects = new ObjectList("MapOff_RedLine.EffSongTuong");

	/// <summary>
	/// Eight images from LoadImages; the draw calls use fixed indices into this array, so its size
	/// and order must not change.
	/// </summary>
	public static LoadedImage[] Sprites;

	public static int OriginX;

	public static int OriginY;

	/// <summary>
	/// Number of DrawFullScene calls still to skip; the pause helpers set it to 5, 2 or 6.
	/// </summary>
	public static int ActionDelay = 0;

	/// <summary>
	/// Ticks left before the time-up check runs again; it is set to 40 after each time-up message.
	/// </summary>
	public static int WaveCooldown = 0;

	/// <summary>
	/// Computed once, when the class is initialized, so later changes to the screen size do not
	/// update it; it is used as the base Y for spawned fallers.
	/// </summary>
	public static int RightSpawnX = InputRouter.ScaledHeight / 5 * 4;

	public static int ThirdWidth = InputRouter.ScaledWidth / 3;

	/// <summary>
	/// Pixels per tick taken off ScrollTimer and off each faller's and effect's Scale.
	/// </summary>
	public static int ScrollSpeed = 6;

	/// <summary>
	/// Only ever decreases. C# keeps the sign in %, so ScrollTimer -50 gives -50 % 48 = -2, and the
	/// column offset stays between -47 and 0.
	/// </summary>
	public static int ScrollTimer;

	/// <summary>
	/// Maps BoostAge 0 to 4 onto a frame row; the update methods stop or remove an animation when
	/// BoostAge reaches the array length, 5, so the draw index stays in range.
	/// </summary>
	public static int[] FrameCycle = new int[]
	{
		2,
		0,
		1,
		2,
		3
	};

	/// <summary>
	/// Vertical drift at 5/24 of the distance scrolled, e.g. ScrollTimer -48 gives 10 in the main
	/// view and -10 in the alternate one.
	/// </summary>
	public static int ScrollOffset;

	public static bool UseAlternateView = false;

	/// <summary>
	/// Compared with LastServerTime - StartTime; the difference is the time remaining, shown by the
	/// timer bar and checked for time-up.
	/// </summary>
	public static int TimeLimit;

	public static int BarY = InputRouter.ScaledHeight - 20;

	public static long StartTime;

	public static int SpawnCooldown = 0;

	/// <summary>
	/// Draws the same layers as DrawFullScene, but with the slope reversed, different sprite
	/// indices for markers and ground, and no fallers or dead effects.
	/// </summary>
	public static void DrawAlternateView(CustomGuiRenderer g)
	{
		if (GameClient.SecondaryMenuState != null)
		{
			GameClient.SecondaryMenuState.Render2(g);
		}
		if (BattleScene.Sprites == null)
		{
			BattleScene.LoadImages();
		}
		// Two columns more than fit on screen, so that after the shift of up to 47 px the strip
		// still covers the width; e.g. width 480 gives 12 columns.
		int columns = InputRouter.ScaledWidth / 48 + 2;
		int left = BattleScene.OriginX + BattleScene.ScrollTimer % 48;
		int top = BattleScene.OriginY + BattleScene.ScrollOffset % 10;
		for (int i = 0; i < columns; i++)
		{
			// Each column sits 10 px lower than the one to its left, which is the reverse of the
			// main view.
			g.DrawHolderScaled(BattleScene.Sprites[2], 0, 0, 48, 128, 2, left + i * 48, top - 128 + i * 10, 0);
		}
		// The counter runs on across all columns, so tile % 3 picks one of three 24-px source
		// offsets and varies the pattern from tile to tile.
		int tile = 0;
		for (int j = 0; j < columns; j++)
		{
			g.DrawHolderScaled(BattleScene.Sprites[5], tile % 3 * 24, 0, 48, 24, 0, left + j * 48, top + j * 10 - 6, 0);
			// Stacks extra 24-px tiles below the column's top tile until the bottom of the screen
			// is reached.
			for (int k = 0; k <= (InputRouter.ScaledHeight - top + j * 10 + 6) / 24; k++)
			{
				tile++;
				g.DrawHolderScaled(BattleScene.Sprites[5], tile % 3 * 24, 0, 48, 24, 0, left + j * 48, top + j * 10 - 6 + (k + 1) * 24, 0);
			}
			tile++;
		}
		for (int l = 0; l < BattleScene.SideMarkers.CountNullSafe(); l++)
		{
			SpriteObject marker = (SpriteObject)BattleScene.SideMarkers.LookupAt(l);
			g.DrawHolderScaled(BattleScene.Sprites[7], 0, marker.Phase * 24, 24, 24, 0, left + marker.X, top + marker.Y - 24, 0);
		}
		for (int m = 0; m < BattleScene.GroundObjects.CountNullSafe(); m++)
		{
			SpriteObject ground = (SpriteObject)BattleScene.GroundObjects.LookupAt(m);
			// Ground objects are drawn only while animating; their position combines the stored
			// origin (Scale, Rotation), X/Y and the drift (Alpha, Tint).
			if (ground.IsBoosted)
			{
				g.DrawHolderScaled(BattleScene.Sprites[7], 0, ground.Phase * 24, 24, 24, 0, ground.Scale + ground.X + ground.Alpha, ground.Rotation + ground.Y + ground.Tint, 0);
			}
		}
		for (int n = 0; n < BattleScene.EffectObjects.CountNullSafe(); n++)
		{
			SpriteObject effect = (SpriteObject)BattleScene.EffectObjects.LookupAt(n);
			g.DrawHolderScaled(BattleScene.Sprites[6], 0, BattleScene.FrameCycle[effect.BoostAge] * 48, 48, 48, 0, effect.X + effect.Scale, effect.Y + effect.Rotation - 3, 33);
		}
		// The player is drawn last, above every pool.
		GameScreen.Player.Render2(g);
	}

	/// <summary>
	/// Moves each dead effect by its velocity, steps its frame every second frame, and removes it
	/// after five steps, about ten frames.
	/// </summary>
	private static void UpdateDeadEffects()
	{
		for (int i = 0; i < BattleScene.DeadEffects.CountNullSafe(); i++)
		{
			SpriteObject effect = (SpriteObject)BattleScene.DeadEffects.LookupAt(i);
			effect.MoveByVelocity();
			if (GameClient.FrameCounter % 2 == 0)
			{
				effect.BoostAge++;
			}
			if (effect.BoostAge >= BattleScene.FrameCycle.Length)
			{
				BattleScene.DeadEffects.UnlinkItem(effect);
				// The index steps back so that, after the removal, the same index is read again.
				i--;
			}
		}
	}

	// Other names the map code uses for the scene's entry points.
	public static void Reset(int mode) { ApplyMode((sbyte)mode); }
	/// <summary>
	/// Both handlers just run the full draw.
	/// </summary>
	public static void HandleStatePacket(CustomGuiRenderer g) { DrawFullScene(g); }
	public static void HandleReplyPacket(CustomGuiRenderer g) { DrawFullScene(g); }

	/// <summary>
	/// Sets up the stage, then blanks the next 5 draw calls.
	/// </summary>
	public static void EnterPauseState()
	{
		GameClient.PacketHandler.SetupStage(true);
		BattleScene.ActionDelay = 5;
	}

	/// <summary>
	/// Builds the scene, then blanks the next 2 draw calls.
	/// </summary>
	public static void ShowDialogLong()
	{
		GameClient.PacketHandler.BuildScene(true);
		BattleScene.ActionDelay = 2;
	}

	/// <summary>
	/// Main-view tick. The pools are updated before spawning, so new objects first move on the next
	/// tick, and the player ticks before skill keys are read.
	/// </summary>
	public static void UpdateSlowBattle()
	{
		if (BattleScene.UseAlternateView)
		{
			BattleScene.UpdateSlowAlt();
			return;
		}
		if (GameClient.SecondaryMenuState != null)
		{
			GameClient.SecondaryMenuState.Update();
		}
		if (GameScreen3.ActionCooldown > 0)
		{
			// This cooldown also times the touch highlight that DrawFullScene shows.
			GameScreen3.ActionCooldown--;
		}
		BattleScene.ScrollTimer -= BattleScene.ScrollSpeed;
		// The sign is flipped here, so the background rises as it scrolls; e.g. ScrollTimer -24
		// gives ScrollOffset 5.
		BattleScene.ScrollOffset = -(BattleScene.ScrollTimer * 5) / 24;
		BattleScene.UpdateSideMarkers();
		BattleScene.UpdateGroundObjects();
		BattleScene.UpdateDeadEffects();
		BattleScene.UpdateEffects();
		BattleScene.SpawnWallObject();
		BattleScene.UpdateFallingRight();
		GameScreen.Player.Tick();
		GameScreen.Player.UpdateLaneRun();
		BattleScene.HandleSkillKeys();
		BattleScene.SpawnCastEffect();
		BattleScene.SpawnEffect();
		// The time check runs only in AiMode 0; the early return is safe because nothing follows
		// it.
		if (GameScreen.Player.AiMode == 0)
		{
			if (BattleScene.WaveCooldown > 0)
			{
				BattleScene.WaveCooldown--;
				return;
			}
			// Once no time remains, it sends (0, 10), then waits 40 ticks, so the message repeats
			// every 41 ticks while the time stays expired.
			if (BattleScene.TimeLimit - (GameClient.LastServerTime - BattleScene.StartTime) <= 0L)
			{
				GameActionSender.GetInstance().SendTwoSbytes(0, 10);
				BattleScene.WaveCooldown = 40;
			}
		}
	}

	/// <summary>
	/// Alternate-view tick. It skips the cooldown, fallers, dead effects, skill keys and the time
	/// check, and it keeps the opposite slope sign.
	/// </summary>
	public static void UpdateSlowAlt()
	{
		if (GameClient.SecondaryMenuState != null)
		{
			GameClient.SecondaryMenuState.Update();
		}
		BattleScene.ScrollTimer -= BattleScene.ScrollSpeed;
		BattleScene.ScrollOffset = BattleScene.ScrollTimer * 5 / 24;
		BattleScene.UpdateSideMarkers();
		BattleScene.UpdateGroundObjects();
		BattleScene.SpawnEffectAlt();
		BattleScene.UpdateEffectsAlt();
		GameScreen.Player.UpdateAndDraw();
	}

	/// <summary>
	/// Sometimes adds an effect at a random X, placed on the background slope; the integer division
	/// comes first, so X 100 gives 100 / 24 * 5 = 20 px above OriginY.
	/// </summary>
	private static void SpawnEffect()
	{
		if (TrigLookup.RandomWithSign(10) == 0)
		{
			SpriteObject effect = new SpriteObject();
			effect.X = BattleScene.OriginX + TrigLookup.RandomWithSign(InputRouter.ScaledWidth);
			effect.Y = BattleScene.OriginY - effect.X / 24 * 5;
			BattleScene.EffectObjects.PushBack(effect);
		}
	}

	/// <summary>
	/// Same as SpawnEffect, but the point sits below OriginY, which matches the alternate view's
	/// slope.
	/// </summary>
	private static void SpawnEffectAlt()
	{
		if (TrigLookup.RandomWithSign(10) == 0)
		{
			SpriteObject effect = new SpriteObject();
			effect.X = BattleScene.OriginX + TrigLookup.RandomWithSign(InputRouter.ScaledWidth);
			effect.Y = BattleScene.OriginY + effect.X / 24 * 5;
			BattleScene.EffectObjects.PushBack(effect);
		}
	}

	/// <summary>
	/// Phase picks Sprites[3 + Phase]; the scroll offsets Scale and Rotation are added to the spawn
	/// X and Y.
	/// </summary>
	public static void DrawFaller(CustomGuiRenderer g, SpriteObject faller)
	{
		if (BattleScene.Sprites == null)
		{
			BattleScene.LoadImages();
		}
		g.DrawSpriteScaled(BattleScene.Sprites[3 + faller.Phase], faller.X + faller.Scale, faller.Y + faller.Rotation + 10, 33);
		// The frame row alternates between 2 and 3 every three frames (FrameCounter / 3 % 2).
		g.DrawHolderScaled(BattleScene.Sprites[6], 0, (2 + GameClient.FrameCounter / 3 % 2) * 48, 48, 48, 0, faller.X + faller.Scale - 24 + 6, faller.Y + faller.Rotation + 14, 33);
		if (faller.IsBoosted)
		{
			// While boosted, the overlay shifts 3 px right per BoostAge step as it plays through
			// FrameCycle.
			g.DrawHolderScaled(BattleScene.Sprites[6], 0, BattleScene.FrameCycle[faller.BoostAge] * 48, 48, 48, 0, faller.X + faller.Scale - 24 + faller.BoostAge * 3, faller.Y + faller.Rotation + 14, 33);
		}
	}

	/// <summary>
	/// Draws one cell per map chunk in a row ending near ViewportWidth; e.g. 5 chunks with
	/// ElementCount 20 start at ViewportWidth - 40.
	/// </summary>
	public static void DrawHealthBar(CustomGuiRenderer g)
	{
		int startX = InputRouter.ViewportWidth - GamePacketHandler.MapChunks.Length / 2 * GameScreen3.ElementCount;
		for (int count = GamePacketHandler.MapChunks.Length, i = 0; i < count; i++)
		{
			int index = i;
			// Middle cells use the middle source frame; the first cell uses offset 0 and the last
			// uses 2 * ElementCount, which caps both ends.
			int frameX = GameScreen3.ElementCount;
			if (index == 0)
			{
				frameX = 0;
			}
			else if (index == count - 1)
			{
				frameX = GameScreen3.ElementCount * 2;
			}
			g.DrawHolderScaled(FrameRenderer.FillSprite11, frameX, 0, GameScreen3.ElementCount, GameScreen3.ElementCount, 0, startX + i * GameScreen3.ElementCount - GameScreen3.ElementCount / 2, BattleScene.BarY - GameScreen3.ElementCount / 2, 0);
			g.DrawSpriteScaled(GamePacketHandler.MapChunks[i], startX + i * GameScreen3.ElementCount, BattleScene.BarY, 3);
			// Cells up to LastSkillIndex get an overlay, and HandleSkillKeys raises that index
			// each time it sends a key.
			if (index <= Actor.LastSkillIndex)
			{
				g.DrawHolderScaled(FrameRenderer.EdgeTopSprite, 0, 0, GameScreen3.ElementCount, GameScreen3.ElementCount, 0, startX + i * GameScreen3.ElementCount - GameScreen3.ElementCount / 2, BattleScene.BarY - GameScreen3.ElementCount / 2, 0);
			}
		}
	}

	/// <summary>
	/// Sets up the stage, then blanks the next 6 draw calls.
	/// </summary>
	public static void PauseWithOverlay()
	{
		GameClient.PacketHandler.SetupStage(true);
		BattleScene.ActionDelay = 6;
	}

	/// <summary>
	/// Scale is the faller's scroll offset and Rotation follows it on the 5/24 slope, e.g. Scale
	/// -48 gives Rotation 10.
	/// </summary>
	public static void UpdateFallingRight()
	{
		for (int i = 0; i < BattleScene.FallingObjects.CountNullSafe(); i++)
		{
			SpriteObject faller = (SpriteObject)BattleScene.FallingObjects.LookupAt(i);
			faller.Scale -= BattleScene.ScrollSpeed;
			faller.Rotation = -(faller.Scale * 5) / 24;
			if (faller.IsBoosted)
			{
				// A boost animation steps every third frame and ends after five steps; an idle
				// faller may start a new one at random.
				if (GameClient.FrameCounter % 3 == 0)
				{
					faller.BoostAge++;
					if (faller.BoostAge >= BattleScene.FrameCycle.Length)
					{
						faller.IsBoosted = false;
					}
				}
			}
			else if (TrigLookup.RandomWithSign(4) == 0)
			{
				faller.BoostAge = 0;
				faller.IsBoosted = true;
			}
			// Removed once it has scrolled width + 72 px to the left, e.g. Scale below -552 on a
			// 480-px screen.
			if (faller.Scale < -(InputRouter.ScaledWidth + 72))
			{
				BattleScene.FallingObjects.UnlinkItem(faller);
				i--;
			}
		}
	}

	private static void UpdateEffects()
	{
		for (int i = 0; i < BattleScene.EffectObjects.CountNullSafe(); i++)
		{
			SpriteObject effect = (SpriteObject)BattleScene.EffectObjects.LookupAt(i);
			effect.Scale -= BattleScene.ScrollSpeed;
			// Same slope as the fallers, so effects stay on the ground as it scrolls.
			effect.Rotation = -(effect.Scale * 5) / 24;
			if (GameClient.FrameCounter % 2 == 0)
			{
				effect.BoostAge++;
			}
			if (effect.BoostAge >= BattleScene.FrameCycle.Length)
			{
				BattleScene.EffectObjects.UnlinkItem(effect);
				i--;
			}
		}
	}

	private static void UpdateEffectsAlt()
	{
		for (int i = 0; i < BattleScene.EffectObjects.CountNullSafe(); i++)
		{
			SpriteObject effect = (SpriteObject)BattleScene.EffectObjects.LookupAt(i);
			effect.Scale -= BattleScene.ScrollSpeed;
			// Positive sign to match UpdateSlowAlt's ScrollOffset.
			effect.Rotation = effect.Scale * 5 / 24;
			if (GameClient.FrameCounter % 2 == 0)
			{
				effect.BoostAge++;
			}
			if (effect.BoostAge >= BattleScene.FrameCycle.Length)
			{
				BattleScene.EffectObjects.UnlinkItem(effect);
				i--;
			}
		}
	}

	/// <summary>
	/// Stores the mode as the player's AiMode. Mode 1 spawns a faller at once, without the cooldown
	/// and cast checks of SpawnWallObject; mode 2 starts CastFrames at 2 and clears ReleaseCounter;
	/// any other mode changes nothing else.
	/// </summary>
	public static void ApplyMode(sbyte mode)
	{
		GameScreen.Player.AiMode = mode;
		switch (mode)
		{
		case 1:
		{
			SpriteObject faller = new SpriteObject();
			faller.Size = GameScreen.Player.CurrentDirection;
			faller.X = InputRouter.ScaledWidth + 48;
			// Base Y, plus 24 per lane (Size), minus 10 per 48 px of the remaining two-thirds
			// width; e.g. width 480 and ThirdWidth 160 give 320 / 48 * 10 = 60.
			faller.Y = BattleScene.RightSpawnX - 48 + faller.Size * 24 - (InputRouter.ScaledWidth - BattleScene.ThirdWidth) / 48 * 10;
			faller.Phase = TrigLookup.RandomWithSign(2);
			BattleScene.FallingObjects.PushBack(faller);
			return;
		}
		case 2:
			Actor.CastFrames = 2;
			GameScreen.Player.ReleaseCounter = 0;
			return;
		}
	}

	public static void DrawFullScene(CustomGuiRenderer g)
	{
		// While the delay lasts, nothing is drawn at all, not even the background.
		if (BattleScene.ActionDelay > 0)
		{
			BattleScene.ActionDelay--;
			return;
		}
		if (BattleScene.UseAlternateView)
		{
			BattleScene.DrawAlternateView(g);
			return;
		}
		if (BattleScene.Sprites == null)
		{
			BattleScene.LoadImages();
		}
		if (GameClient.SecondaryMenuState != null)
		{
			GameClient.SecondaryMenuState.Render2(g);
		}
		int columns = InputRouter.ScaledWidth / 48 + 2;
		int left = BattleScene.OriginX + BattleScene.ScrollTimer % 48;
		int top = BattleScene.OriginY + BattleScene.ScrollOffset % 10;
		for (int i = 0; i < columns; i++)
		{
			// Unlike the alternate view, each column here is 10 px higher than the one to its
			// left.
			g.DrawSpriteScaled(BattleScene.Sprites[2], left + i * 48, top - 128 - i * 10, 0);
		}
		int tile = 0;
		for (int j = 0; j < columns; j++)
		{
			g.DrawHolderScaled(BattleScene.Sprites[5], tile % 3 * 24, 0, 48, 24, 0, left + j * 48, top - j * 10 - 6, 0);
			// Enough tiles to reach the screen bottom, e.g. height 320, top 100, column 0: (320 -
			// 100 + 6) / 24 = 9, so 10 more tiles.
			for (int k = 0; k <= (InputRouter.ScaledHeight - top + j * 10 + 6) / 24; k++)
			{
				tile++;
				g.DrawHolderScaled(BattleScene.Sprites[5], tile % 3 * 24, 0, 48, 24, 0, left + j * 48, top - j * 10 - 6 + (k + 1) * 24, 0);
			}
			tile++;
		}
		for (int l = 0; l < BattleScene.SideMarkers.CountNullSafe(); l++)
		{
			SpriteObject marker = (SpriteObject)BattleScene.SideMarkers.LookupAt(l);
			g.DrawHolderScaled(BattleScene.Sprites[0], 0, marker.Phase * 24, 24, 24, 0, left + marker.X, top + marker.Y - 24, 0);
		}
		for (int m = 0; m < BattleScene.GroundObjects.CountNullSafe(); m++)
		{
			SpriteObject ground = (SpriteObject)BattleScene.GroundObjects.LookupAt(m);
			if (ground.IsBoosted)
			{
				g.DrawHolderScaled(BattleScene.Sprites[1], 0, ground.Phase * 24, 24, 24, 0, ground.Scale + ground.X + ground.Alpha, ground.Rotation + ground.Y + ground.Tint, 0);
			}
		}
		for (int n = 0; n < BattleScene.FallingObjects.CountNullSafe(); n++)
		{
			SpriteObject faller = (SpriteObject)BattleScene.FallingObjects.LookupAt(n);
			// Fallers in lanes below the player's previous lane are drawn before the player, and
			// the rest after, so lanes overlap in depth order.
			if (faller.Size < GameScreen.Player.PreviousDirection)
			{
				BattleScene.DrawFaller(g, faller);
			}
		}
		for (int e = 0; e < BattleScene.EffectObjects.CountNullSafe(); e++)
		{
			SpriteObject effect = (SpriteObject)BattleScene.EffectObjects.LookupAt(e);
			g.DrawHolderScaled(BattleScene.Sprites[6], 0, BattleScene.FrameCycle[effect.BoostAge] * 48, 48, 48, 0, effect.X + effect.Scale, effect.Y + effect.Rotation - 3, 33);
		}
		GameScreen.Player.Render2(g);
		for (int f = 0; f < BattleScene.FallingObjects.CountNullSafe(); f++)
		{
			SpriteObject faller = (SpriteObject)BattleScene.FallingObjects.LookupAt(f);
			if (faller.Size >= GameScreen.Player.PreviousDirection)
			{
				BattleScene.DrawFaller(g, faller);
			}
		}
		for (int d = 0; d < BattleScene.DeadEffects.CountNullSafe(); d++)
		{
			SpriteObject dead = (SpriteObject)BattleScene.DeadEffects.LookupAt(d);
			// Dead effects use raw X/Y, with no scroll offset, because they move by their own
			// velocity.
			g.DrawHolderScaled(BattleScene.Sprites[6], 0, BattleScene.FrameCycle[dead.BoostAge] * 48, 48, 48, 0, dead.X, dead.Y, 33);
		}
		if (GamePacketHandler.MapChunks != null)
		{
			g.SetColorFromInt(0);
			g.DrawBoxOutline(InputRouter.ViewportWidth - 40 - 1, BattleScene.BarY - 20 - 1, 81, 8);
			int remaining = (int)(BattleScene.TimeLimit - (GameClient.LastServerTime - BattleScene.StartTime));
			// Remaining time is clamped at 0 only when MoveMode is 1; otherwise it is passed on as
			// is.
			if (remaining <= 0 && GameScreen.Player.MoveMode == 1)
			{
				remaining = 0;
			}
			GameScreen3.DrawItemSlot(g, 1, remaining, BattleScene.TimeLimit, InputRouter.ViewportWidth - 40, BattleScene.BarY - 20, 0, 7, 80, 4, false, 0, false, 0, 1L);
			BattleScene.DrawHealthBar(g);
		}
		if (!GameClient.IsTouchMode)
		{
			return;
		}
		g.DrawSpriteScaled(GameScreen3.ArrowSprites[0], GameScreen3.CenterX, GameScreen3.CenterY, 3);
		for (int slot = 0; slot < 4; slot++)
		{
			// For three ticks after a touch selection, the icon of the selected slot is
			// highlighted.
			if (GameScreen3.ActionCooldown > 0 && GameScreen.ActionQueueRef.HeldSlots[slot] == GameScreen3.ActiveSlot)
			{
				GameScreen.ActionQueueRef.DrawIcon(g, slot);
			}
		}
	}

	/// <summary>
	/// After a spawn, waits 70 ticks, then spawns another faller at random, but only while no cast
	/// is running (CastFrames 0).
	/// </summary>
	public static void SpawnWallObject()
	{
		if (BattleScene.SpawnCooldown > 0)
		{
			BattleScene.SpawnCooldown--;
			return;
		}
		if (TrigLookup.RandomWithSign(80) == 0 && Actor.CastFrames == 0)
		{
			BattleScene.SpawnCooldown = 70;
			SpriteObject faller = new SpriteObject();
			faller.Size = GameScreen.Player.CurrentDirection;
			faller.X = InputRouter.ScaledWidth + 48;
			faller.Y = BattleScene.RightSpawnX - 48 + faller.Size * 24 - (InputRouter.ScaledWidth - BattleScene.ThirdWidth) / 48 * 10;
			faller.Phase = TrigLookup.RandomWithSign(2);
			BattleScene.FallingObjects.PushBack(faller);
		}
	}

	public static void UpdateSelection()
	{
		// Only a press inside a square 4 * ItemSpacing wide, centred on the touch pad, counts.
		if (GameClient.IsPointerPressed && GameClient.IsMouseInRect(GameScreen3.CenterX - 2 * GameScreen3.ItemSpacing, GameScreen3.CenterY - 2 * GameScreen3.ItemSpacing, GameScreen3.ItemSpacing * 4, GameScreen3.ItemSpacing * 4))
		{
			int angle = TrigLookup.ArcTangentQuadrant10(GameClient.MouseX - GameScreen3.CenterX, GameClient.MouseY - GameScreen3.CenterY);
			int slot = 0;
			// The angle is split into four 90-degree sectors bounded at 45, 135, 225 and 315;
			// anything else, including exactly 45, falls to slot 1.
			if (angle > 45 && angle <= 135)
			{
				slot = 3;
			}
			else if (angle > 135 && angle <= 225)
			{
				slot = 0;
			}
			else if (angle > 225 && angle <= 315)
			{
				slot = 2;
			}
			else
			{
				slot = 1;
			}
			// The pointer is consumed so that this press is not handled a second time.
			GameClient.ResetPointer();
			GameClient.IsDragging = true;
			GameClient.IsPointerPressed = false;
			GameScreen3.ActiveSlot = GameScreen.ActionQueueRef.HeldSlots[slot];
			GameScreen3.ActionCooldown = 3;
			// ActiveSlot indexes KeyDownBuffer, so the values in HeldSlots must be valid key
			// indices.
			GameClient.KeyDownBuffer[GameScreen3.ActiveSlot] = true;
		}
	}

	private static void UpdateSideMarkers()
	{
		for (int i = 0; i < BattleScene.SideMarkers.CountNullSafe(); i++)
		{
			SpriteObject marker = (SpriteObject)BattleScene.SideMarkers.LookupAt(i);
			// Age sets the pace, so Phase steps once every three ticks while the marker is
			// animating.
			marker.Age++;
			if (marker.IsBoosted)
			{
				if (marker.Age % 3 == 0)
				{
					marker.Phase++;
				}
			}
			else if (TrigLookup.RandomWithSign(5) == 0)
			{
				marker.IsBoosted = true;
			}
			// After seven phases the animation wraps to 0 and keeps playing only if
			// RandomWithSign(3) returns 0.
			if (marker.Phase >= 7)
			{
				marker.Phase = 0;
				if (TrigLookup.RandomWithSign(3) == 0)
				{
					marker.IsBoosted = true;
				}
				else
				{
					marker.IsBoosted = false;
				}
			}
		}
	}

	private static void UpdateGroundObjects()
	{
		for (int i = 0; i < BattleScene.GroundObjects.CountNullSafe(); i++)
		{
			SpriteObject ground = (SpriteObject)BattleScene.GroundObjects.LookupAt(i);
			ground.Age++;
			// A Scale of 0 counts as not yet placed, so the object is pinned to the scene origin.
			if (ground.Scale == 0)
			{
				ground.Scale = BattleScene.OriginX;
				ground.Rotation = BattleScene.OriginY;
				ground.Alpha = 0;
				ground.Tint = 0;
			}
			if (ground.IsBoosted)
			{
				if (ground.Age % 3 == 0)
				{
					ground.Phase++;
				}
				// While animating, the object drifts 3 px left per tick and rises on the 5/24
				// slope, e.g. Alpha -24 gives Tint 5.
				ground.Alpha -= 3;
				ground.Tint = -(ground.Alpha * 5) / 24;
			}
			else if (TrigLookup.RandomWithSign(100) == 0)
			{
				ground.IsBoosted = true;
				ground.Scale = BattleScene.OriginX;
				ground.Rotation = BattleScene.OriginY;
				ground.Alpha = 0;
				ground.Tint = 0;
			}
			// At phase 7 it resets and restarts from the origin only if RandomWithSign(100)
			// returns 0; otherwise it goes idle.
			if (ground.Phase >= 7)
			{
				ground.Phase = 0;
				if (TrigLookup.RandomWithSign(100) == 0)
				{
					ground.IsBoosted = true;
					ground.Scale = BattleScene.OriginX;
					ground.Rotation = BattleScene.OriginY;
					ground.Alpha = 0;
					ground.Tint = 0;
				}
				else
				{
					ground.IsBoosted = false;
				}
			}
		}
	}

	/// <summary>
	/// Checks directions 1, 2, 3 and then 0, so at most one key is sent each tick. The sent key is
	/// cleared, so it is not sent again.
	/// </summary>
	private static void HandleSkillKeys()
	{
		if (GameClient.CheckDirectionKey(1))
		{
			GameActionSender.GetInstance().SendTwoSbytes(0, 1);
			GameClient.ClearKeyGroupAlt(1);
			Actor.LastSkillIndex++;
			return;
		}
		if (GameClient.CheckDirectionKey(2))
		{
			GameActionSender.GetInstance().SendTwoSbytes(0, 2);
			GameClient.ClearKeyGroupAlt(2);
			Actor.LastSkillIndex++;
			return;
		}
		if (GameClient.CheckDirectionKey(3))
		{
			GameActionSender.GetInstance().SendTwoSbytes(0, 3);
			GameClient.ClearKeyGroupAlt(3);
			Actor.LastSkillIndex++;
			return;
		}
		if (GameClient.CheckDirectionKey(0))
		{
			GameActionSender.GetInstance().SendTwoSbytes(0, 0);
			GameClient.ClearKeyGroupAlt(0);
			Actor.LastSkillIndex++;
		}
	}

	private static void SpawnCastEffect()
	{
		// Particles come only on the tick when CastFrames is 1 or 11, and not on every such tick.
		if (Actor.CastFrames == 1 || Actor.CastFrames == 11)
		{
			if (TrigLookup.RandomWithSign(3) == 0)
			{
				SpriteObject effect = new SpriteObject();
				effect.X = GameScreen.Player.PositionX + 10 + TrigLookup.RandomPositiveNonZeroB(30);
				effect.Y = GameScreen.Player.PositionY + 18 + TrigLookup.RandomPositiveNonZeroB(4);
				// Taking the player's velocity lets MoveByVelocity carry the particle along with
				// the player.
				effect.VelocityX = GameScreen.Player.VelocityX;
				effect.VelocityY = GameScreen.Player.VelocityY;
				BattleScene.DeadEffects.PushBack(effect);
			}
		}
	}

	/// <summary>
	/// Fills all eight slots; slot 5 comes from a separate background image, and the others from
	/// files numbered by their index.
	/// </summary>
	public static void LoadImages()
	{
		BattleScene.Sprites = new LoadedImage[8];
		for (int i = 0; i < BattleScene.Sprites.Length; i++)
		{
			if (i == 5)
			{
				BattleScene.Sprites[i] = LoadedImage.LoadImageFromText("/bg/b03.png");
			}
			else
			{
				BattleScene.Sprites[i] = LoadedImage.LoadImageFromText("/bg/redline" + i.ToString() + ".png");
			}
		}
	}
}
