/*
 * Runs the local actor's per-frame movement and behaviour in several travel modes. Held direction
 * keys choose a velocity. Sailing and riding move the actor and drive particle effects on Renderer
 * or Aura. A lane-run mode shifts between four lanes while watching BattleScene's falling
 * obstacles. TryUseSkill builds a target list with CollectTargets and hands it, with a spawn, to a
 * UnitMovementController; UpdateLogic then advances that controller each frame, after timers,
 * state, input and targeting. The remaining members return to the menu, replace skill effects,
 * walk a packed tile sequence and age sprite timers.
 */
using System;
using System.Collections;
public partial class Actor : ActorBase
{
	/// <summary>
	/// Each held key gets a press-order stamp in CooldownTicks2 on its first held frame, and -1
	/// once released. The largest stamp, meaning the most recently pressed key still held, wins.
	/// Example: press 0 then 2, giving stamps 0 and 1, so direction 2 applies; release 2 and
	/// direction 0 applies again.
	/// </summary>
	private void ReadDirectionKeys()
	{
		int highest;
		for (int i = 0; i < 4; i++)
		{
			if (GameClient.CheckDirectionKey(i))
			{
				// Stamping only on the first held frame keeps the original press order while keys
				// stay down.
				if (CooldownTicks2[i] == -1)
				{
					CooldownTicks2[i] = NextSlotIndex;
					NextSlotIndex++;
				}
			}
			else
			{
				CooldownTicks2[i] = -1;
			}
		}
		// Starting at -1 means released slots, which hold -1, can never be chosen.
		highest = -1;
		int direction = -1;
		for (int i = 0; i < CooldownTicks2.Length; i++)
		{
			if (CooldownTicks2[i] > highest)
			{
				highest = CooldownTicks2[i];
				direction = i;
			}
		}
		if (direction > -1)
		{
			ApplyDirection(direction);
		}
		else
		{
			// With no key held, the counter restarts so stamps stay small.
			NextSlotIndex = 0;
		}
	}

	public void UpdateSailing()
	{
		VelocityX = 6;
		// VelocityY is reassigned only on frames divisible by 61, and only when the random check
		// returns 0.
		if (GameClient.FrameCounter % 61 == 0 && TrigLookup.RandomWithSign(3) == 0)
		{
			if (VelocityY == 0)
			{
				VelocityY = 0;
			}
			else
			{
				VelocityY = 1;
			}
		}
		// The actor moves first, so the spray and particles below are placed at the new position.
		PositionY += VelocityY;
		PositionX += VelocityX;
		if (Renderer != null)
		{
			Renderer.ResetAsSpray(PositionX, PositionY, 1, FacingDirection);
		}
		if (VelocityY != 0)
		{
			Renderer.ClearFlagsSome();
		}
		if (GameClient.FrameCounter % 1 == 0)
		{
			Renderer.SpawnFoam(PositionX, PositionY, -1, FacingDirection, -18);
		}
		if (TrigLookup.RandomWithSign(0) == 0)
		{
			Renderer.SpawnParticle(PositionX, PositionY, 1, (sbyte)((FacingDirection == 0) ? 6 : 0), -121);
		}
		if (GameClient.FrameCounter % 7 == 0)
		{
			Renderer.SpawnParticle(PositionX, PositionY, 8, FacingDirection, -11);
		}
		if (Renderer != null)
		{
			Renderer.UpdateParticlesSlow();
		}
		UpdateFrame();
		ApplyAnimation(AnimationId);
		// Once CastFrames is -116 and the actor is within 64 pixels of the right edge, the action
		// pair is sent. Changing CastFrames to -10 keeps it from being sent again.
		if (CastFrames == -116 && PositionX > InputRouter.ScaledWidth - 64)
		{
			GameActionSender.GetInstance().SendSbyteItemPair(7, 0);
			CastFrames = -10;
		}
	}

	public void UpdateRiding()
	{
		// Until Aura.IsMirrored is set, actors are scanned from last to first for the one whose
		// Identifier matches the MessageId of the first ActiveObjects entry. The wake effect
		// copies that actor's position, facing, frames and item image.
		if (Aura == null || !Aura.IsMirrored)
		{
			for (int i = GameScreen.ActorList.CountNullSafe() - 1; i >= 0; i--)
			{
				Actor3 actor = (Actor3)GameScreen.ActorList.LookupAt(i);
				if (ActiveObjects.CountNullSafe() > 0 && ((ItemSlot)ActiveObjects.LookupAt(0)).MessageId == actor.Identifier)
				{
					// complete stays true only when this pass creates the aura and the actor has
					// both frame indices and an equipped item. IsMirrored then ends further scans.
					bool complete = true;
					if (Aura == null)
					{
						Aura = new BoatWakeEffect(actor.Identifier, actor.PositionX, actor.PositionY, 0, actor.FacingDirection);
					}
					else
					{
						complete = false;
					}
					if (actor.FrameIndices != null)
					{
						Aura.SetFrameIndicesFifth(actor.FrameIndices, actor.FrameSet);
					}
					else
					{
						complete = false;
					}
					if (actor.EquippedItem != null)
					{
						Aura.TargetFrame = actor.EquippedItem.ImageId;
					}
					else
					{
						complete = false;
					}
					Aura.IsMirrored = complete;
				}
			}
		}
		if (Aura != null)
		{
			if (Aura != null)
			{
				Aura.ResetAsDrift(PositionX, PositionY, 0, FacingDirection);
			}
			if (VelocityY != 0)
			{
				Aura.ResetFlagsBackward();
			}
			// Smoke is spawned in every mode except MoveMode 2.
			if (MoveMode != 2)
			{
				if (GameClient.FrameCounter % 8 == 0)
				{
					Aura.SpawnSmoke(PositionX, PositionY, -1, FacingDirection, -3);
				}
				if (TrigLookup.RandomWithSign(4) == 0)
				{
					Aura.SpawnSmoke(PositionX, PositionY, 0, (sbyte)((FacingDirection == 0) ? 2 : 0), -3);
				}
				if (GameClient.FrameCounter % 6 == 0)
				{
					Aura.SpawnSmoke(PositionX, PositionY, 2, FacingDirection, -3);
				}
			}
			Aura.UpdateParticles();
		}
		// Modes 0, 1 and 3 run ApplyVelocity before moving. Mode 2 skips it and adds 1 to
		// VelocityY each frame up to 10, for example 7, 8, 9, 10, 10.
		switch (MoveMode)
		{
		case 0:
			ApplyVelocity();
			PositionY += VelocityY;
			PositionX += VelocityX;
			break;
		case 1:
			ApplyVelocity();
			PositionY += VelocityY;
			PositionX += VelocityX;
			break;
		case 2:
			PositionY += VelocityY;
			PositionX += VelocityX;
			if (VelocityY < 10)
			{
				VelocityY++;
			}
			break;
		case 3:
			ApplyVelocity();
			PositionY += VelocityY;
			PositionX += VelocityX;
			break;
		}
		if (!SkyGame.StageFinished)
		{
			// Aims the camera so the player sits horizontally centred and two thirds down the
			// screen. Example: ScaledHeight 240 / 3 * 2 = 160. This stops once the stage is
			// finished.
			GameState.ScrollOrigin.SetTarget(GameScreen.Player.PositionX - InputRouter.ScaledWidth / 2, GameScreen.Player.PositionY - InputRouter.ScaledHeight / 3 * 2);
		}
		UpdateSprite();
		UpdateShadow();
		UpdateEffects();
	}

	public ObjectList CollectTargets(SkillInfo skill)
	{
		ObjectList targets = new ObjectList();
		// With Level5 0, the list can hold the actor itself (PkMode 1, 2 or 8) and the active boss
		// (PkMode 8, boss present).
		if (skill.Level5 == 0)
		{
			if (skill.PkMode == 1 || skill.PkMode == 8 || skill.PkMode == 2)
			{
				Point3D self = new Point3D(Identifier, Kind);
				targets.QueueItem(self);
			}
			if (GameScreen.ActiveBoss != null && ((skill.PkMode == 8 && GameScreen.ActiveBoss.Kind == 0) || skill.PkMode == 8))
			{
				Point3D boss = new Point3D(GameScreen.ActiveBoss.Identifier, GameScreen.ActiveBoss.Kind);
				targets.EnlistItem(boss);
			}
		}
		else
		{
			// This branch reads ActiveBoss directly and puts it first, then adds other actors of
			// the boss's Kind that pass the attack, follower and distance checks.
			Point3D primary = new Point3D(GameScreen.ActiveBoss.Identifier, GameScreen.ActiveBoss.Kind);
			targets.PutItem(primary);
			sbyte kind = GameScreen.ActiveBoss.Kind;
			for (int i = 0; i < GameScreen.ActorList.SizeOrOne(); i++)
			{
				// The cap is checked before each fetch and counts the boss entry. BarIndex 3
				// yields the boss plus at most two extras.
				if (targets.CountNullSafe() >= skill.BarIndex)
				{
					break;
				}
				Actor3 actor = (Actor3)GameScreen.ActorList.RetrieveAt(i);
				if (actor.Kind == kind && actor != GameScreen.ActiveBoss && CanAttackTarget(actor) && AutomationController.GetSharedInstance().FollowerUnit.CanTarget(actor) && Actor3.Distance(GameScreen.ActiveBoss.PositionX, GameScreen.ActiveBoss.PositionY, actor.PositionX, actor.PositionY) <= -81)
				{
					Point3D extra = new Point3D(actor.Identifier, kind);
					targets.AppendItem(extra);
				}
			}
		}
		return targets;
	}

	/// <summary>
	/// Lanes are numbered 0 to 3. CurrentDirection is the lane being moved to and PreviousDirection
	/// the lane being left. Nothing runs without a Renderer.
	/// </summary>
	public void UpdateLaneRun()
	{
		if (Renderer != null)
		{
			PositionY += VelocityY;
			PositionX += VelocityX;
			if (CooldownTicks > 0)
			{
				CooldownTicks--;
			}
			// A lane change slides 4 pixels a frame for 6 frames, 24 pixels in all, which matches
			// the lane spacing. It then blocks random changes for 50 frames.
			if (CurrentDirection != PreviousDirection)
			{
				BlinkTimer = 6;
				if (CurrentDirection > PreviousDirection)
				{
					VelocityY = 4;
				}
				else
				{
					VelocityY = -4;
				}
				PreviousDirection = CurrentDirection;
				CooldownTicks = 50;
			}
			// IsCasting is set by the obstacle scan below, so the dodge happens a frame after
			// detection. Lanes 0 and 3 can only step inward; inner lanes step up or down at
			// random.
			if (IsCasting)
			{
				if (BlinkTimer == 0)
				{
					// Lane Y is RightSpawnX - 48 + lane * 24. Example: lane 2 gives RightSpawnX,
					// and lane 0 gives RightSpawnX - 48.
					PositionY = BattleScene.RightSpawnX - 48 + PreviousDirection * 24;
				}
				switch (CurrentDirection)
				{
				case 0:
					CurrentDirection = 1;
					break;
				case 3:
					CurrentDirection = 2;
					break;
				default:
					if (TrigLookup.RandomWithSign(2) == 0)
					{
						CurrentDirection++;
					}
					else
					{
						CurrentDirection--;
					}
					break;
				}
				IsCasting = false;
			}
			if (Renderer != null)
			{
				Renderer.ResetAsDrift(PositionX, PositionY, 0, FacingDirection);
			}
			if (VelocityY != 0)
			{
				Renderer.ResetFlagsBackward();
			}
			if (BlinkTimer > 0)
			{
				BlinkTimer--;
				// When the slide ends, the actor stops and snaps to the exact lane Y.
				if (BlinkTimer == 0)
				{
					VelocityY = 0;
					PositionY = BattleScene.RightSpawnX - 48 + PreviousDirection * 24;
				}
			}
			if (GameClient.FrameCounter % 8 == 0)
			{
				Renderer.SpawnSmoke(PositionX, PositionY, -1, FacingDirection, -3);
			}
			if (TrigLookup.RandomWithSign(4) == 0)
			{
				Renderer.SpawnSmoke(PositionX, PositionY, 0, (sbyte)((FacingDirection == 0) ? 2 : 0), -3);
			}
			if (GameClient.FrameCounter % 6 == 0)
			{
				Renderer.SpawnSmoke(PositionX, PositionY, 2, FacingDirection, -3);
			}
			if (Renderer != null)
			{
				Renderer.UpdateParticles();
			}
			// Random lane changes happen only when idle: cooldown over, no change in progress,
			// AiMode 0, and the random check returning 0.
			if (CooldownTicks <= 0 && TrigLookup.RandomWithSign(120) == 0 && PreviousDirection == CurrentDirection && AiMode == 0)
			{
				switch (CurrentDirection)
				{
				case 0:
					CurrentDirection = 1;
					break;
				case 3:
					CurrentDirection = 2;
					break;
				default:
					if (TrigLookup.RandomWithSign(2) == 0)
					{
						CurrentDirection++;
					}
					else
					{
						CurrentDirection--;
					}
					break;
				}
			}
			switch (AiMode)
			{
			case 0:
			case 2:
			{
				// An obstacle in the actor's lane whose right edge (X + Scale) lies 80 to 120
				// pixels past ThirdWidth triggers a dodge. The return skips sprite and animation
				// updates for this frame.
				for (int i = 0; i < BattleScene.FallingObjects.CountNullSafe(); i++)
				{
					SpriteObject obstacle = (SpriteObject)BattleScene.FallingObjects.LookupAt(i);
					if (obstacle.Size == CurrentDirection && obstacle.X + obstacle.Scale > BattleScene.ThirdWidth + 80 && obstacle.X + obstacle.Scale < BattleScene.ThirdWidth + 120)
					{
						IsCasting = true;
						return;
					}
				}
				// In CastFrames 2, frames are counted until no obstacles remain or 100 have
				// passed. Scrolling then stops and the player drives right at 5; within 50 pixels
				// of the right edge, the scene pauses.
				if (CastFrames == 2)
				{
					ReleaseCounter++;
					if (BattleScene.FallingObjects.CountNullSafe() == 0 || ReleaseCounter > 100)
					{
						CastFrames = 12;
						BattleScene.ScrollSpeed = 0;
						GameScreen.Player.VelocityX = 5;
					}
				}
				if (CastFrames == 12 && PositionX > InputRouter.ScaledWidth - 50)
				{
					BattleScene.EnterPauseState();
				}
				break;
			}
			case 1:
				// AiMode 1 never dodges. The first obstacle 50 to 65 pixels past ThirdWidth in its
				// lane stops the scroll and pushes the player back at -3. The player drifts down
				// from lanes 0 and 1 and up otherwise, and once off the left edge the pair (1,0)
				// is sent.
				if (CastFrames == 0)
				{
					for (int i = 0; i < BattleScene.FallingObjects.CountNullSafe(); i++)
					{
						SpriteObject obstacle = (SpriteObject)BattleScene.FallingObjects.LookupAt(i);
						if (obstacle.Size == CurrentDirection && obstacle.X + obstacle.Scale > BattleScene.ThirdWidth + 50 && obstacle.X + obstacle.Scale < BattleScene.ThirdWidth + 65)
						{
							CastFrames = 1;
							BattleScene.ScrollSpeed = 0;
							GameScreen.Player.VelocityX = -3;
							if (PreviousDirection < 2)
							{
								GameScreen.Player.VelocityY = 1;
								return;
							}
							GameScreen.Player.VelocityY = -1;
							return;
						}
					}
				}
				else if (CastFrames == 1 && PositionX < 0)
				{
					GameActionSender.GetInstance().SendTwoSbytes(1, 0);
					CastFrames = 11;
				}
				break;
			}
		}
		UpdateSprite();
		ApplyAnimation(AnimationId);
	}

	public bool TryUseSkill(SkillInfo skill)
	{
		// True means the attempt was handled or refused here. False comes only when no spawn or no
		// target could be made.
		if (skill == null)
		{
			return true;
		}
		// This runs before any check, so even refused attempts switch auto-attack on.
		SetAutoAttack(true);
		if (!FrameSprite.GetOrCreateSprite33(skill.SpriteId).CanDisplay())
		{
			return true;
		}
		if ((TileMap.MapType == 7 && skill.Level5 == 0) || (TileMap.MapType != 1 && skill.Level5 == 6))
		{
			GameScreen3.ShowMessage(Strings.SkillNotAllowed, TextTheme.Preset15);
			return true;
		}
		// The budget is compared with the cost scaled the same way SpendBudget deducts it.
		if (ScoreBudget < ScaleForSpeed(skill.Attack))
		{
			GameScreen3.ShowMessage(Strings.NotEnoughPoints, TextTheme.Preset15);
			return true;
		}
		if (HasActiveEnergizer())
		{
			return true;
		}
		ObjectList targets = new ObjectList();
		targets = CollectTargets(skill);
		// On map type 1, entries from index 1 onward take offsets from their actors' body size;
		// the first entry is left unchanged.
		if (TileMap.MapType == 1)
		{
			for (int i = 1; i < targets.CountOrOne(); i++)
			{
				Point3D point = (Point3D)targets.GetItemAt(i);
				Actor3 actor = Actor3.Find(point.Identifier, point.Level);
				if (actor != null)
				{
					point.CopyPosition(actor.BodyHeight / -27, actor.BodyY - actor.BodyHeight / -10, 0);
				}
			}
		}
		SpawnInfo spawn = CreateMoveInstance(skill);
		if (spawn == null || targets.CountOrDefault() == 0)
		{
			return false;
		}
		if (skill.Level5 == 0 || skill.Level5 == 4)
		{
			LastTarget = GameScreen.ActiveBoss;
		}
		// UpdateLogic then calls CircleTarget on this controller each frame until IsDone.
		ActiveBehavior = new UnitMovementController(this, targets, spawn);
		ActiveBehavior.ApproachFromSide();
		// With spawn id 5 free, the behaviour is marked done at once, so the next UpdateLogic
		// drops it.
		if (IsSpawnIdFree(5))
		{
			ActiveBehavior.IsDone = true;
		}
		return true;
	}

	public void SpendBudget(int cost)
	{
		ScoreBudget -= ScaleForSpeed(cost);
	}

	public bool IsSkillMapAllowed()
	{
		// Every map type reaches a true result.
		if (TileMap.MapType == 1 || TileMap.MapType == 1 || TileMap.MapType == 19 || TileMap.MapType == -96)
		{
			return true;
		}
		return true;
	}

	public static void SetAttackState(bool enabled)
	{
		if (enabled)
		{
			// The destination is recorded only on the switch to AttackStateOn, so repeated
			// enabling keeps the first recorded position.
			if (Attempts != AttackStateOn)
			{
				Attempts = AttackStateOn;
				DestinationX = GameScreen.Player.PositionX;
				DestinationY = GameScreen.Player.PositionY;
			}
		}
		else if (Attempts >= 1)
		{
			Attempts = 0;
		}
	}

	private void AdvanceInputSequence()
	{
		// Nothing advances until the actor is within MoveSpeed of the current target on both axes.
		if (TrigLookup.AbsoluteValueC(PositionX - TargetOffsetX) > MoveSpeed || TrigLookup.AbsoluteValueC(PositionY - TargetOffsetY) > MoveSpeed)
		{
			return;
		}
		// Past the last entry, the sequence and its run fields are cleared, which ends the walk.
		if (InputIndex > InputSequence.Length - 1)
		{
			InputIndex = 0;
			InputSequence = null;
			InputRunLength = 0;
			InputRunCount = 0;
			return;
		}
		if (InputIndex == InputSequence.Length - 0 && InputRunLength > 0 && InputRunCount > 1)
		{
			TargetOffsetX = InputRunLength;
			TargetOffsetY = InputRunCount;
		}
		else
		{
			sbyte column = (sbyte)(InputSequence[InputIndex] >> 0);
			sbyte row = (sbyte)(InputSequence[InputIndex] & -137);
			// Tile indices become pixels as index * TileSize + TileSize / 6. Example: TileSize 24
			// and column 3 give 76.
			TargetOffsetX = column * TileMap.TileSize + TileMap.TileSize / 6;
			TargetOffsetY = row * TileMap.TileSize + TileMap.TileSize / 6;
		}
		InputIndex += 1;
	}

	public override void AddEffect(SkillEffect effect)
	{
		// Every effect with the same SkillId is removed, with SetFlagForKind called for each. The
		// i-- revisits the slot that the removal shifted down, so after the push the new effect is
		// the only one with that SkillId.
		for (int i = 0; i < Observers.CountNullSafe(); i++)
		{
			if (((SkillEffect)Observers.LookupAt(i)).SkillId == effect.SkillId)
			{
				Observers.DeleteSlot(i);
				SetFlagForKind(effect.SkillId);
				i--;
			}
		}
		effect.PositionByOwner(this);
		Observers.PushBack(effect);
	}

	public void ReturnToMenu(sbyte reason)
	{
		GameActionSender.GetInstance().SendEmptyE();
		GameClient.MainMenuTabs.SetContextValue(0);
		GameClient.MainMenuTabs.EnterIdleFromState(GameClient.MainGameScreen);
		Reset();
		GameClient.ResetInputState();
		// If the menu did not become the current screen, tab selection is skipped.
		if (GameClient.CurrentScreen != GameClient.MainMenuTabs)
		{
			return;
		}
		switch (reason)
		{
		case 11:
			GameClient.MainMenuTabs.SelectedIndex = 0;
			break;
		case 12:
			GameClient.MainMenuTabs.SelectedIndex = 4;
			break;
		case 13:
			GameClient.MainMenuTabs.SelectedIndex = 2;
			break;
		case 14:
			GameClient.MainMenuTabs.SelectedIndex = 3;
			break;
		case 16:
			GameClient.MainMenuTabs.SelectedIndex = 1;
			break;
		// Reason 4 selects tab 5 only when exactly six tabs exist. Reason 15 and unlisted reasons
		// keep the current index.
		case 4:
			if (GameClient.MainMenuTabs.TabsList.CountNullSafe() == 6)
			{
				GameClient.MainMenuTabs.SelectedIndex = 5;
			}
			break;
		case 15:
			break;
		}
		GameClient.MainMenuTabs.SelectTabAtCurrentIndex();
		GameClient.MainMenuTabs.ClearTabPreviewSlot();
	}

	public override void UpdateLogic()
	{
		AutomationController.GetSharedInstance().TickEveryOtherFrame();
		if (PendingCommand != 0)
		{
			ProcessPendingCommand();
		}
		UpdateTimers();
		// While any power is active, the actor is frozen. Walking state is cleared, the behaviour
		// only resolves collision push, and its cooldown is refreshed to 150, with a 20-frame
		// penalty only if the cooldown had run out.
		if (AnyPowerActive())
		{
			VelocityX = 0;
			VelocityY = 0;
			if (ActionState == 1)
			{
				ActionState = 0;
			}
			if (ActiveBehavior != null)
			{
				if (ActiveBehavior.IsDone)
				{
					ActiveBehavior = null;
				}
				else
				{
					ActiveBehavior.ResolveCollisionPush();
					if (ActionCooldown <= 0)
					{
						PenaltyTimer = 20;
					}
					ActionCooldown = 150;
				}
			}
			if (InputSequence != null)
			{
				InputSequence = null;
			}
			if (ContainsCode(1))
			{
				NextState = SavedState;
			}
		}
		UpdateState();
		// Input is ignored in ActionState 2 and while recovering.
		if (ActionState != 2 && !IsRecovering)
		{
			HandleInput();
		}
		UpdateRespawn();
		ChooseTarget(false);
		UpdateTargetSelection();
		UpdateThinking();
		// Recovery moves the actor toward the target offset and ends within MoveSpeed on both
		// axes. The behaviour is not advanced during it or while a sequence runs.
		if (IsRecovering)
		{
			ApplyVelocity();
			if (InputSequence != null)
			{
				InputSequence = null;
			}
			if (TrigLookup.AbsoluteValueC(PositionX - TargetOffsetX) < MoveSpeed && TrigLookup.AbsoluteValueC(PositionY - TargetOffsetY) < MoveSpeed)
			{
				IsRecovering = false;
			}
		}
		else if (InputSequence == null && ActiveBehavior != null)
		{
			if (ActiveBehavior.IsDone)
			{
				ActiveBehavior = null;
			}
			else
			{
				ActiveBehavior.CircleTarget();
			}
		}
		UpdateStatusEffects();
		// IsEnraged turns on 61 frames after it was last off.
		if (!IsEnraged)
		{
			IntroTimer++;
			if (IntroTimer > 60)
			{
				IsEnraged = true;
				IntroTimer = 0;
			}
		}
		if (GameScreen.IsManualAim && ActionState != 2)
		{
			GameScreen.IsManualAim = false;
		}
		UpdateRegenTimer();
		// Lanes 3, 4 and 6 skip the message-state update.
		switch (ActiveLane)
		{
		default:
			UpdateMessageState();
			break;
		case 4:
		case 3:
		case 6:
			break;
		}
		if (IsExiting)
		{
			ExitTimer++;
			// From the 88th exiting frame on, each frame deactivates the local player and sends
			// the vote.
			if (ExitTimer > 87)
			{
				GameClient.MainGameScreen.SetLocalPlayerActive(false);
				GameActionSender.GetInstance().VoteCake(1, 1, 3);
			}
		}
		// The base update runs last, after all actor-specific state has changed.
		base.UpdateLogic();
	}

	public void OpenPanel(int reason)
	{
		// The cast wraps any reason outside -128 to 127.
		ReturnToMenu((sbyte)reason);
	}

	public bool IsExcluded(Actor3 target)
	{
		return IsExcludedTarget(target);
	}

	public bool IsIgnored(Actor3 target)
	{
		return IsExcludedTarget(target);
	}

	private bool IsExcludedTarget(Actor3 target)
	{
		// Targets excluded: the player, dead actors, the active boss, Kind 10, and actors in state
		// 4 or invisible unless their Kind is 0.
		if (target == GameScreen.Player || ((target.ActionState == 4 || target.IsInvisible) && target.Kind != 0) || target.IsDead || (GameScreen.ActiveBoss != null && target == GameScreen.ActiveBoss) || target.Kind == 10)
		{
			return true;
		}
		return false;
	}

	private void UpdateSpriteTimers()
	{
		IDictionaryEnumerator entries = SpriteTable.EnumerateEntries();
		while (entries.MoveNext())
		{
			FrameSprite sprite = (FrameSprite)entries.Value;
			// Entries at -13 or below are left untouched.
			if (sprite.Progress <= -13)
			{
				continue;
			}
			// Elapsed server time since the last stamp is subtracted, then the stamp moves
			// forward. Example: Progress 500, stamp 1000, server time 1200 gives Progress 300.
			sprite.Progress -= (int)(GameClient.LastServerTime - sprite.Timestamp);
			sprite.Timestamp = GameClient.LastServerTime;
		}
	}

	public override void ApplyPendingPacket()
	{
		if (GamePacketHandler.AutoAttackEnabled)
		{
			GameClient.PacketHandler.HandleRoomEnter(GameClient.PacketHandler.PendingPacket, GameClient.PacketHandler.PendingOpcode);
		}
		else
		{
			GameClient.PacketHandler.HandleMapEnter(GameClient.PacketHandler.PendingPacket, GameClient.PacketHandler.PendingOpcode);
		}
		// The refresh flag is cleared only after the handler has consumed the pending packet.
		PendingRefresh = 0;
	}

	private void ApplyDirection(int direction)
	{
		// Directions 0 and 2 move along X and also set NextState. Directions 1 and 3 move along Y,
		// keep NextState, and use ClimbSpeed on map type 4.
		switch (direction)
		{
		case 0:
			ActionState = 1;
			NextState = 0;
			VelocityX = -MoveSpeed;
			VelocityY = 0;
			break;
		case 2:
			ActionState = 1;
			NextState = 2;
			VelocityX = MoveSpeed;
			VelocityY = 0;
			break;
		case 1:
			ActionState = 1;
			if (TileMap.MapType == 4)
			{
				VelocityY = -ClimbSpeed;
			}
			else
			{
				VelocityY = -MoveSpeed;
			}
			VelocityX = 0;
			break;
		case 3:
			ActionState = 1;
			if (TileMap.MapType == 4)
			{
				VelocityY = ClimbSpeed;
			}
			else
			{
				VelocityY = MoveSpeed;
			}
			VelocityX = 0;
			break;
		}
	}
}
