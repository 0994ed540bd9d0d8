/*
 * A game state that stands between maps, much like a loading screen. StartIdle runs on entry: it
 * bumps FrameIndex, clears the lists, panels and per-map fields the screens share, and records the
 * entry time. Each Initialize call first waits until the image queue holds at most 20 entries or
 * more than 15 seconds have passed. It then counts more than 10 calls in the waiting phase and
 * only after that sets up the new map: it resets the player, handles map-type specifics, starts
 * the main game screen, music and hints. Render2 draws the waiting screen, and it draws the menu
 * only while the waiting phase lasts.
 */
using System;

public class AutoPlayBot : GameState
{
	private long enterTime;

	/// <summary>
	/// Entering the state. FrameIndex is incremented first, so its parity alternates from one entry
	/// to the next, and the SetLayerState calls below pass that parity (odd for layer 1, even for
	/// layer 2).
	/// </summary>
	public override void StartIdle()
	{
		FrameIndex += 1;
		IsAutoModeActive = false;
		GameClient.MessageBox.IsRunning = false;
		IsWaitingPhase = true;
		GameScreen.ShowStatusBar = true;
		GameScreen.IsDebugMode = false;
		GameScreen.UseFastScroll = false;
		GameScreen.SetLayerState(1, FrameIndex % 2 == 1);
		base.StartIdle();
		if (GameClient.IsLowGraphics)
		{
			FrameRenderer.EdgeBottomSprite = null;
		}
		// Start of the 15-second fallback timer that Initialize checks against the same server
		// clock.
		this.enterTime = GameClient.LastServerTime;
		if (GameScreen3.HasPendingHint)
		{
			GameScreen3.HasPendingHint = false;
		}
		GameClient.ChatHistory.DropAll();
		GameScreen.EffectList.DropAll();
		GameScreen.ActionList.DropAll();
		GameScreen.Coins.DropAll();
		GameScreen.IsCompanionMode = false;
		GameScreen.Companion = null;
		GameScreen3.ModeNone2 = 0;
		GameScreen3.ClanDamList.DropAll();
		this.updateCount = 0;
		this.waitTicks = 0;
		GameClient.SecondaryMenuState = null;
		GameScreen.IKDPNHNCDKB = null;
		// The primary menu is created once and reused, and it is reset here only when the client
		// is not frozen and the channel is neither 0 nor 4. Initialize and Render2 check the same
		// condition before they touch it.
		if (!GameClient.IsInFrozenState() && GameLauncher.DefaultChannel != 0 && GameLauncher.DefaultChannel != 4)
		{
			if (GameClient.PrimaryMenuState == null)
			{
				GameClient.PrimaryMenuState = new MenuState();
			}
			GameClient.PrimaryMenuState.Reset();
		}
		GameScreen.Backgrounds.DropAll();
		if (GameClient.Map.IsMapListed())
		{
			GameScreen3.ProgressIcons = null;
			BattleScene.Sprites = null;
			FrameRenderer.FillSprite31 = null;
			FrameRenderer.FillSprite30 = null;
		}
		// Map ids 988 to 995 select layout 1, and the four listed ids select layout 0. Any other
		// map leaves LayoutMode2 unchanged.
		if (GameClient.Map.CurrentMapId >= 988 && GameClient.Map.CurrentMapId <= 995)
		{
			GameScreen3.LayoutMode2 = 1;
		}
		else if (GameClient.Map.CurrentMapId == 999 || GameClient.Map.CurrentMapId == 997 || GameClient.Map.CurrentMapId == 1000 || GameClient.Map.CurrentMapId == 1001)
		{
			GameScreen3.LayoutMode2 = 0;
		}
		GameScreen.SetLayerState(2, FrameIndex % 2 == 0);
		this.ClearPanelInstances();
		SkyGame.HasCheckpoint = false;
		IsPendingRefresh = false;
	}

	public static bool IsAutoModeActive = false;

	public static bool IsBotEnabled = false;

	public static bool IsWaitingPhase = true;

	public static bool IsPendingRefresh = false;

	public static sbyte AutoMode = 0;

	public static sbyte PreferredMode = -1;

	public static sbyte FrameIndex = 0;

	/// <summary>
	/// Count of Initialize calls, zeroed on each StartIdle.
	/// </summary>
	private int updateCount;

	/// <summary>
	/// Calls counted in the waiting phase before it ends.
	/// </summary>
	private int waitTicks;

	/// <summary>
	/// Map objects to load on completion, if set.
	/// </summary>
	public sbyte[] PendingPayload;

	public static sbyte SelectedSlot;

	public static short SelectedIndex;

	/// <summary>
	/// Copied into TileMap.LastBotStateCode when the map is set up.
	/// </summary>
	public sbyte LastStateCode = -1;

	/// <summary>
	/// Edge wrapping is turned off only on maps 157, 159 and 161.
	/// </summary>
	private bool CanWrapAtEdge()
	{
		if (GameClient.Map.CurrentMapId == 157 || GameClient.Map.CurrentMapId == 159 || GameClient.Map.CurrentMapId == 161)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Chooses a music track from the current map id and falls back to 4 for ids that are not
	/// listed. For example, map 69 gives track 1 and map 113 gives track 0. Every clip is stopped
	/// before the chosen track plays looped at SfxVolume, and any exception is only reported as a
	/// status.
	/// </summary>
	public static void LoadSoundSettings()
	{
		try
		{
			int num = -1;
			switch (GameClient.Map.CurrentMapId)
			{
			case 1:
			case 9:
			case 17:
			case 25:
			case 79:
			case 107:
				num = 2;
				break;
			case 2:
			case 10:
			case 11:
			case 12:
			case 13:
			case 18:
			case 19:
			case 20:
			case 21:
			case 26:
			case 27:
			case 28:
			case 29:
			case 42:
			case 43:
			case 44:
			case 45:
			case 50:
			case 51:
			case 52:
			case 53:
				num = 4;
				break;
			case 7:
			case 15:
			case 23:
			case 31:
			case 39:
			case 47:
			case 63:
			case 64:
			case 68:
			case 78:
			case 84:
			case 85:
			case 86:
			case 87:
			case 88:
			case 89:
			case 90:
				num = 6;
				break;
			case 33:
			case 41:
			case 49:
			case 66:
			case 83:
			case 113:
				num = 0;
				break;
			case 69:
				num = 1;
				break;
			case 0:
			case 3:
			case 4:
			case 5:
			case 6:
			case 8:
			case 14:
			case 16:
			case 22:
			case 24:
			case 30:
			case 34:
			case 35:
			case 36:
			case 37:
			case 38:
			case 40:
			case 46:
			case 48:
			case 54:
			case 70:
			case 71:
			case 72:
			case 73:
			case 74:
			case 75:
			case 76:
			case 80:
			case 81:
				num = 5;
				break;
			default:
				num = 4;
				break;
			}
			AudioManager.StopEveryClip();
			AudioManager.PlayMusicCheckedLoop(num, AudioManager.SfxVolume, true);
		}
		catch (Exception)
		{
			RuntimeUtils.ReportStatus("load bat am thanh");
		}
	}

	public override void Initialize()
	{
		try
		{
			MainMenuScreen.AnimateAmountSlow(MainMenuScreen.DefaultScroll);
			MainMenuScreen.RollModeUp();
			this.updateCount++;
			if (GameClient.PrimaryMenuState != null && IsWaitingPhase && !GameClient.IsInFrozenState() && GameLauncher.DefaultChannel != 0 && GameLauncher.DefaultChannel != 4)
			{
				GameClient.PrimaryMenuState.Tick();
				GameClient.PrimaryMenuState.Step();
			}
			// The time check uses whole seconds from integer division: 15999 ms gives 15 and does
			// not pass, while 16000 ms gives 16 and passes. The check only matters once both the
			// auto-mode and bot-enabled flags are set.
			if (IsAutoModeActive && IsBotEnabled && (ImageQueueDrainer.ImageQueue.CountNullSafe() <= 20 || (GameClient.LastServerTime - this.enterTime) / 1000L > 15L))
			{
				GameScreen.SetLayerState(3, FrameIndex % 2 == 1);
				if (IsWaitingPhase)
				{
					// The phase ends on the 11th counted call, when waitTicks reaches 11 and so
					// exceeds 10. The counter is reset so it can be reused.
					this.waitTicks++;
					if (this.waitTicks > 10)
					{
						IsWaitingPhase = false;
						this.waitTicks = 0;
					}
				}
				else
				{
					// Null actors and flagged actors are removed. The index is stepped back after
					// each removal so that the same position is checked again.
					for (int i = 0; i < GameScreen.ActorList.CountNullSafe(); i++)
					{
						Actor3 actor = (Actor3)GameScreen.ActorList.LookupAt(i);
						if (actor == null || actor.PNPEFOPHHLG)
						{
							GameScreen.ActorList.UnlinkItem(actor);
							i--;
						}
					}
					if (this.PendingPayload != null)
					{
						GameClient.Map.LoadObjects(this.PendingPayload);
					}
					// Clears the player's route, behavior and motion fields. The target is then
					// pinned to the current position so the player does not walk off.
					GameScreen.Player.Route = null;
					GameScreen.Player.LFJLNOMCJMK = null;
					GameScreen.Player.CurrentBehavior = null;
					GameScreen.Player.APBGMIPCCLK = 0;
					GameScreen.Player.Reset();
					GameScreen.Player.NNIKJPJNKBL = 0;
					GameScreen.Player.TargetOffsetX = GameScreen.Player.PositionX;
					GameScreen.Player.TargetOffsetY = GameScreen.Player.PositionY;
					GameScreen.SetLayerState(4, FrameIndex % 2 == 0);
					if (GameScreen.Player.HasFollower)
					{
						Actor3.FindByOwnerId(GameScreen.Player.Identifier)?.SetPositionAndTarget(GameScreen.Player.PositionX, GameScreen.Player.PositionY);
					}
					GameScreen3.BadgeY2 = -1;
					GameScreen3.BadgeX = -1;
					GameScreen3.BottomBar.RemainingSeconds = 0;
					GameScreen3.BottomBar.FirstExtra = 0;
					GameScreen3.BottomBar.SecondExtra = 0;
					GameScreen3.ProcessedEvents.RemainingSeconds = 0;
					Actor.SetAttackState(false);
					if (TileMap.MapType == 3)
					{
						// On map type 3, a random patrol point is picked and a route with a limit
						// of 200 is searched from the player's current tile to that point.
						Actor.LastPatrolIndex = TrigLookup.RandomWithSign(Actor3.PatrolPoints.Length);
						GameScreen.Player.Route = GameClient.Map.FindWay(Actor3.PatrolPoints[Actor.LastPatrolIndex][0], Actor3.PatrolPoints[Actor.LastPatrolIndex][1], GameScreen.Player.PositionX / TileMap.TileSize, GameScreen.Player.PositionY / TileMap.TileSize, 200, GameScreen.Player);
					}
					if (TileMap.MapType == 4)
					{
						this.BindSkillToSlots();
					}
					else if (GameScreen.MapState == 0 && TileMap.EdgeWrapAllowed && this.CanWrapAtEdge())
					{
						if (AutoMode == 2)
						{
							if (GameScreen.Player.PositionX < 100 || GameScreen.Player.PositionX > GameClient.Map.PixelWidth - 100)
							{
								// The X position is snapped down to a multiple of 24: for example,
								// 4570 becomes 190*24 = 4560. This value is both the route's start
								// column and the position to fall back to.
								int num = GameScreen.Player.PositionX / 24 * 24;
								if (GameScreen.Player.PositionX < 100)
								{
									GameScreen.Player.PositionX = 0;
								}
								else
								{
									GameScreen.Player.PositionX = GameClient.Map.PixelWidth - TileMap.TileSize;
								}
								GameScreen.Player.TargetOffsetX = GameScreen.Player.PositionX;
								GameScreen.Player.TargetOffsetY = GameScreen.Player.PositionY;
								GameScreen.Player.Route = GameClient.Map.FindWay(num / TileMap.TileSize, GameScreen.Player.PositionY / TileMap.TileSize, GameScreen.Player.PositionX / TileMap.TileSize, GameScreen.Player.PositionY / TileMap.TileSize, 20, GameScreen.Player);
								GameScreen.Player.JNOMMGLHHPK = 1;
								Actor.CanMove = false;
								// When no route of at most 20 steps reaches the edge, the player
								// goes back to the snapped X and movement is allowed.
								if (GameScreen.Player.Route == null || GameScreen.Player.Route.Length > 20)
								{
									GameScreen.Player.PositionX = num;
									Actor.CanMove = true;
								}
							}
						}
						else if (AutoMode == 1)
						{
							GameScreen.FireSkillShot(32, 0, GameScreen.Player.PositionX, GameScreen.Player.PositionY, GameScreen.Player.Identifier, GameScreen.Player.Kind, GameScreen.Player.WakeType, GameScreen.Player);
						}
					}
					// Movement is disabled for every path through this block, whatever the edge
					// handling above decided.
					Actor.CanMove = false;
					if (GameClient.SecondaryMenuState == null)
					{
						GameClient.SecondaryMenuState = new MenuState();
					}
					GameClient.SecondaryMenuState.SetScene(SelectedSlot, SelectedIndex);
					if (GameScreen.OverlayHook != null && GameScreen.OverlayHook.Value7 == 1 && GameClient.SecondaryMenuState != null)
					{
						GameClient.SecondaryMenuState.Clear();
					}
					if (TileMap.MapType == 8)
					{
						SkyGame.ApplyMoveMode(0);
						SkyGame.Create();
						Actor.Aura = null;
					}
					if (TileMap.MapType == 12)
					{
						ArenaReconnect.SetMode(0);
						ArenaReconnect.Initialize();
						Actor.Aura = null;
					}
					TileMap.LastBotStateCode = this.LastStateCode;
					GameClient.MainGameScreen.StartIdle();
					GameScreen3.AnimationTicks = 0;
					GameClient.ShakeTimer = InputRouter.ScaledHeight / 4 * 3;
					// The banner is the measured width of the map name plus 20, with 100 as the
					// minimum: a 60-pixel name gives 80, which is then raised to 100.
					GameScreen3.BannerWidth = TextTheme.Preset04.MeasureTextWidthWrap(TileMap.GetMapNameOrEmpty(GameClient.Map.CurrentMapId)) + 20;
					if (GameScreen3.BannerWidth < 100)
					{
						GameScreen3.BannerWidth = 100;
					}
					this.ApplyMapSpawnPoint();
					// These steps assume the main game screen has already been started just above.
					GameActionSender.GetInstance().SendSlotItem();
					if (GameScreen.hudElements == null)
					{
						GameScreen.hudElements = new ObjectList();
						if (GameScreen.LastSelectedIndex >= 0)
						{
							StoryStep.ProcessStepTransition(false);
						}
					}
					if (GameClient.Map.CurrentMapId == 1 && GameScreen.LastSelectedIndex == 14)
					{
						GameScreen.PushTargetEvent(14, 0);
					}
					LoadSoundSettings();
					TileMap.MapNameList = TextTheme.Preset15.WrapTextArrayG(TileMap.GetMapNameOrEmpty(GameClient.Map.CurrentMapId), 70);
					GameActionSender.GetInstance().SendEmptyI();
					if (GameClient.Map.CurrentMapId == 130)
					{
						GameScreen.Player.MoveState = 0;
						GameScreen.Player.WakeType = 0;
					}
					else if (GameClient.Map.CurrentMapId == 129)
					{
						GameScreen.Player.MoveState = 2;
						GameScreen.Player.WakeType = 2;
					}
					if (Actor.ActiveLane == 3)
					{
						Actor.ActiveLane = 0;
					}
					if (GameClient.Map.IsMapListed())
					{
						Actor.DestinationX = 0;
						Actor.DestinationY = 0;
					}
					this.ShowMapProgressHint();
					if (GameScreen.BuyPending)
					{
						AutoTradeController.ResetTradeState();
						GameClient.ShowMessage(Strings.AutoTradeStoppedMessage);
					}
					if (GameScreen.HasInfoPanel)
					{
						AutoPlayController.ResetToIdle();
						GameClient.ShowMessage(Strings.AutoPlayStoppedMessage);
					}
					// The search is disarmed, with a message, only when IsCommandKeyG returns
					// false.
					if (GameScreen.HasCutscene)
					{
						if (!ActorSearch.IsCommandKeyG())
						{
							ActorSearch.DisarmSearch();
							GameClient.ShowMessage(Strings.AutoSearchStoppedMessage);
						}
					}
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// ComboCount works as a step counter through Strings.NextAreaHints, and the hints stop at
	/// level 50. On map 17 with the count at 1 or below and level under 30, the count becomes 2.
	/// Hint [1] is then shown and 2 is sent to the server. Each map raises the count to its own
	/// step, so once that step is reached a later visit does not show the hint again.
	/// </summary>
	private void ShowMapProgressHint()
	{
		if (GameScreen.Player.CharacterLevel < 50 && GameScreen.ComboCount < Strings.NextAreaHints.Length)
		{
			bool flag = false;
			if (GameClient.Map.CurrentMapId == 9 && GameScreen.Player.CharacterLevel < 20 && GameScreen.ComboCount <= 0)
			{
				flag = true;
				GameScreen.ComboCount = 1;
			}
			else if (GameClient.Map.CurrentMapId == 17 && GameScreen.ComboCount <= 1 && GameScreen.Player.CharacterLevel < 30)
			{
				flag = true;
				GameScreen.ComboCount = 2;
			}
			else if (GameClient.Map.CurrentMapId == 25 && GameScreen.ComboCount <= 2 && GameScreen.Player.CharacterLevel < 40)
			{
				flag = true;
				GameScreen.ComboCount = 3;
			}
			else if (GameClient.Map.CurrentMapId == 33 && GameScreen.ComboCount <= 3)
			{
				flag = true;
				GameScreen.ComboCount = 4;
			}
			else if (GameClient.Map.CurrentMapId == 41 && GameScreen.ComboCount <= 4)
			{
				flag = true;
				GameScreen.ComboCount = 5;
			}
			else if (GameClient.Map.CurrentMapId == 49 && GameScreen.ComboCount <= 5)
			{
				flag = true;
				GameScreen.ComboCount = 6;
			}
			// The count is checked against the length again because it has just been raised. The
			// message uses index count - 1.
			if (flag && GameScreen.ComboCount < Strings.NextAreaHints.Length)
			{
				GameClient.ShowMessage(Strings.NextAreaHints[GameScreen.ComboCount + -1]);
				GameActionSender.GetInstance().SendSbyteArrayC(1, 8, new sbyte[]
				{
					(sbyte)GameScreen.ComboCount
				});
			}
		}
	}

	/// <summary>
	/// Rows of MapIdTable hold the current map id and the saved map id, followed by the three
	/// MoveTo arguments. Only the first row that matches is used, and nothing happens while
	/// MapState is not 0 or the table is null.
	/// </summary>
	private void ApplyMapSpawnPoint()
	{
		if (TileMap.MapIdTable == null || GameScreen.MapState != 0)
		{
			return;
		}
		for (int i = 0; i < TileMap.MapIdTable.Length; i++)
		{
			if (TileMap.MapIdTable[i][0] == GameClient.Map.CurrentMapId && TileMap.MapIdTable[i][1] == GameClient.Map.SavedMapId)
			{
				GameScreen.Player.MoveTo((sbyte)TileMap.MapIdTable[i][2], TileMap.MapIdTable[i][3], TileMap.MapIdTable[i][4]);
				return;
			}
		}
	}

	/// <summary>
	/// Fills the scaled screen with colour 0, and draws the primary menu under the same condition
	/// Initialize uses. In low-graphics mode it draws a spinner in the bottom-right corner that
	/// steps through the sheet's columns by FrameCounter modulo Columns.
	/// </summary>
	public override void Render2(CustomGuiRenderer g)
	{
		try
		{
			GameClient.ResetCanvasTransform(g);
			g.SetColorFromInt(0);
			g.DrawRect(0, 0, InputRouter.ScaledWidth, InputRouter.ScaledHeight);
			if (GameClient.PrimaryMenuState != null && IsWaitingPhase && !GameClient.IsInFrozenState() && GameLauncher.DefaultChannel != 0 && GameLauncher.DefaultChannel != 4)
			{
				GameClient.PrimaryMenuState.DrawBackground(g);
				GameClient.PrimaryMenuState.DrawMiddle(g);
			}
			if (!GameClient.IsLowGraphics)
			{
				MainMenuScreen.DrawCursor(g, InputRouter.ViewportWidth);
			}
			if (!GameClient.IsLowGraphics)
			{
				FrameRenderer.TextureFrame48.DrawTile(MainMenuScreen.ButtonState, InputRouter.ScaledWidth - 30, InputRouter.ScaledHeight - 30, 0, 3, g);
			}
			else
			{
				MessageWindow.IconSheet.DrawTile(GameClient.FrameCounter % MessageWindow.IconSheet.Columns, InputRouter.ScaledWidth - MessageWindow.IconSheet.TileWidth, InputRouter.ScaledHeight - MessageWindow.IconSheet.TileHeight, 0, 3, g);
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Clears the static panel instances and listeners so that each one can be made again for the
	/// new map.
	/// </summary>
	private void ClearPanelInstances()
	{
		DungeonListPanel.Instance = null;
		SceneManager.CachedInstance = null;
		ItemActionMenu.Instance = null;
		ListPageDialog.Instance = null;
		ActionPanel.Listener = null;
		AutoUpgradePanel.Instance = null;
		BattleScene2.Instance = null;
		SelectionScreen.Current = null;
		ChoiceDialog.Instance = null;
	}

	/// <summary>
	/// Finds the first learned move whose Level5 is 4. Within each slot row, the first slot whose
	/// link has OrderType 0 is bound to that move, and the other OrderType-0 links in the row are
	/// cleared. Indices 0 and 2 are swapped when visiting, so a row is checked in the order 2, 1,
	/// 0, 3, and so on.
	/// </summary>
	private void BindSkillToSlots()
	{
		SkillInfo found = null;
		for (int i = 0; i < Actor.LearnedMoves.CountNullSafe(); i++)
		{
			SkillInfo skill = (SkillInfo)Actor.LearnedMoves.LookupAt(i);
			if (skill.Level5 == 4)
			{
				found = skill;
				break;
			}
		}
		if (found != null)
		{
			SpawnInfo info = new SpawnInfo(found.ItemId2, found.Cost);
			info.IconId = found.IconId;
			info.ImageId = found.ImageId;
			info.IsSpecial = false;
			bool flag = true;
			for (int j = 0; j < Actor.ActionSlots.Length; j++)
			{
				// The flag is reset for each row, so at most one slot per row is bound.
				flag = true;
				for (int k = 0; k < Actor.ActionSlots[j].Length; k++)
				{
					int num = k;
					if (num == 0)
					{
						num = 2;
					}
					else if (num == 2)
					{
						num = 0;
					}
					Occupant slot = Actor.ActionSlots[j][num];
					if (slot.Link != null && slot.Link.OrderType == 0)
					{
						if (flag)
						{
							Actor.ActionSlots[j][num].AttachLinkOnTwo(info, info.ImageId);
							flag = false;
						}
						else
						{
							Actor.ActionSlots[j][num].Link = null;
						}
					}
				}
			}
			return;
		}
		// When no such move exists, every slot link in every row is cleared.
		for (int l = 0; l < Actor.ActionSlots.Length; l++)
		{
			for (int m = 0; m < Actor.ActionSlots[l].Length; m++)
			{
				if (Actor.ActionSlots[l][m].Link != null)
				{
					Actor.ActionSlots[l][m].Link = null;
				}
			}
		}
	}

	public override void ApplyCrouchPose()
	{
		// Sets both the pose group and the pose frame to 2.
		GameClient.PoseGroup = 2;
		GameClient.PoseFrame = 2;
	}
}
