/// <summary>
/// Monster runs one enemy actor as a state machine on ActionState: 0 stands, 1 wanders, 2 is set
/// when a queued move is resolved, and 4 is the knocked-back or dead state. UpdateEntity advances
/// one step: it counts down MoveDelay, forces state 4 while IsDead, takes the next queued
/// UnitMovementController through DequeueNextMove, applies velocity and then runs owner sync and
/// the other update hooks. UpdateIdleTimer and UpdateRunMovement switch between standing and
/// wandering by comparing StateTimer with IdleLimit and by random rolls, and ChooseRetreatDirection
/// sets the velocity. Being struck sets a push that UpdateDashState decays until ChargeLimit ticks,
/// and UpdateEnragedState calls ResetState once RespawnSeconds have passed. Template records are
/// cached per id in the static MonsterCacheStore by GetOrCreateRecord, which also requests them
/// from the server.
/// </summary>
public class Monster : Actor3 {
    public const sbyte StateStand = 0;
    public const sbyte StateMove = 1;
    public const sbyte StateAttack = 2;
    public const sbyte State3 = 3;
    public const sbyte StateDie = 4;
    public const sbyte State5 = 5;
    public const sbyte State6 = 6;
    public const sbyte State8 = 8;
    public const sbyte State9 = 9;
    public const sbyte State10 = 10;
    public const sbyte State11 = 11;
    public const sbyte State12 = 12;
    public const sbyte State13 = 13;
    public const sbyte State14 = 14;
    public const sbyte State15 = 15;
    public const sbyte State16 = 16;
    public const sbyte State17 = 17;
    public const sbyte State18 = 18;
    public const sbyte State19 = 19;
    public const sbyte State20 = 20;
    public const sbyte State21 = 21;
    public const sbyte Kind0 = 0;
    public const sbyte Kind1 = 1;
    public const sbyte Kind2 = 2;
    public static ObjectList CatalogVector = new ObjectList("MainMonster.vecCatalogyMonSter");
    /// <summary>
    /// Keyed by the template id as a string by GetOrCreateRecord. The two static apply loops look
    /// it up with an actor's Identifier instead.
    /// </summary>
    public static NamedTable MonsterCacheStore = new NamedTable();
    public int MonsterId;
    /// <summary>
    /// StateTimer is compared against this value. In UpdateIdleTimer, wandering ends once
    /// StateTimer is past IdleLimit, and standing ends once it is past IdleLimit / 2.
    /// </summary>
    public int IdleLimit;
    public int Power;
    /// <summary>
    /// Counts the ticks spent in state 4 in UpdateDashState, and ResetState sets it back to 0. The
    /// shot fires when it reaches ChargeLimit, which is 10 after a hit or reset, or the duration
    /// passed to StartKnockback.
    /// </summary>
    public int ChargeTicks;
    public int ChargeLimit;
    /// <summary>
    /// Radius around OriginX/OriginY. UpdateRunMovement steers home beyond this radius and, beyond
    /// 1.5 times it, sends the actor straight back.
    /// </summary>
    public int AggroRange;
    public int AttackRange;
    /// <summary>
    /// KnockStep counts down by 3 each tick of state 4. KnockStepMax is the restart value and
    /// shrinks by 2 on each restart.
    /// </summary>
    public int KnockStep;
    public int KnockStepMax;
    public long LastActionTime;
    public long StateTimer;
    /// <summary>
    /// While positive, each UpdateRunMovement tick holds the actor still and uses up one unit.
    /// </summary>
    public long ChargesLeft;
    /// <summary>
    /// Set by QueueMove. While it is false, DequeueNextMove attacks at once instead of letting
    /// UpdateTargetFollow chase first.
    /// </summary>
    public bool Suspended;
    public bool IsGhost;
    /// <summary>
    /// Measured in the same units as GameClient.LastServerTime, counted from ActionStartTime.
    /// </summary>
    public int ReplyTimeout;
    public long ActionStartTime;
    public int IdleCounter;
    /// <summary>
    /// Passed as the range of the random rolls that switch between standing and wandering in
    /// UpdateRunMovement when the player is far away.
    /// </summary>
    public int ChaseDistance = 24;
    /// <summary>
    /// Trail sprites that UpdateEffects ages and removes.
    /// </summary>
    public ObjectList MapEffects = new ObjectList("MainMonster.vecEffMapSea");
    /// <summary>
    /// Drawn by DrawOverlays and advanced by UpdateSpecialSpawns.
    /// </summary>
    public ObjectList EliteEffects = new ObjectList("MainMonster.vecEffElite");
	public Monster(short id, int x, int y) {
		this.Identifier = id;
		Name = "";
		TargetOffsetX = x;
		TargetOffsetY = y;
		PositionX = x;
		PositionY = y;
		OriginX = x;
		OriginY = y;
		// ApplyFourthTypeEffects handles actors whose Kind is 1, and ApplyNinthTypeEffects
		// handles those with 0.
		Kind = 1;
	}
	public Monster(short id, int templateId, sbyte kind, string label, int x, int y, int value, int slot, MenuEntry entry) {
	}
	public Monster(short id, short x, short y, sbyte type) {
	}
	/// <summary>
	/// Acts only while standing or wandering. Within three tiles of the player, it faces toward the
	/// player (2 when the player is to the right, 0 otherwise). Within 24 pixels while standing, it
	/// sets the target 24 pixels to the far side; for example, with PositionX 100 and the player at
	/// 110, TargetOffsetX becomes 76.
	/// </summary>
	public void FaceTarget() {
		if (ActionState != 1 && ActionState != 0) {
			return;
		}
		int distance = Actor3.Distance(PositionX, PositionY, GameScreen.Player.PositionX, GameScreen.Player.PositionY);
		if (distance < TileMap.TileSize * 3) {
			if (PositionX < GameScreen.Player.PositionX) {
				FacingDirection = 2;
			} else {
				FacingDirection = 0;
			}
		}
		if (distance < 24 && ActionState == 0) {
			if (PositionX < GameScreen.Player.PositionX) {
				TargetOffsetX = PositionX - 24;
				return;
			}
			TargetOffsetX = PositionX + 24;
		}
	}
	/// <summary>
	/// Only categories 1 and 2 draw a tile. The category picks a group of three tiles, and the
	/// frame counter cycles them, showing each for 3 frames: category 2 at frame 10 gives 3 + 10 /
	/// 3 % 3 = 3. When ECEIPBEDPHJ is 1, the tile shifts 2 pixels, mirrored when FacingDirection is
	/// 2.
	/// </summary>
	public void DrawAura(CustomGuiRenderer renderer, int offsetY) {
		if (HideAura || GameClient.IsLowGraphics) {
			return;
		}
		if (MonsterCategory == 1 || MonsterCategory == 2) {
			int shiftX = 0;
			if (ECEIPBEDPHJ == 1) {
				shiftX = 2;
				if (FacingDirection == 2) {
					shiftX = -2;
				}
			}
			FrameRenderer.TextureFrame26.DrawTile((MonsterCategory - 1) * 3 + GameClient.FrameCounter / 3 % 3, PositionX + shiftX, PositionY + offsetY, 0, 3, renderer);
		}
		if (MonsterKind == 19) {
			var _ = GEAJAOBBKPA;
		}
	}
	/// <summary>
	/// Passes the push on to the player unless this actor is in state 4 or the map is listed. It
	/// also applies only when HCDKPGKJLLC() is false or the player's DOJIFPPFJIO differs from this
	/// actor's.
	/// </summary>
	public override void ApplyPush() {
		if (ActionState != 4 && !GameClient.Map.IsMapListed()) {
			if (!HCDKPGKJLLC() || GameScreen.Player.DOJIFPPFJIO != DOJIFPPFJIO) {
				GameScreen.Player.OnPushedByMonster();
			}
		}
	}
	/// <summary>
	/// Plays CurrentBehavior one frame per call. When NextFrame returns -1, the behavior is dropped
	/// and a queued move is taken if there is none. The actor stands still only when no move is
	/// left, and it also stands still when there was no behavior at all.
	/// </summary>
	public override void UpdateBeingHeld() {
		if (CurrentBehavior != null) {
			int frame = CurrentBehavior.NextFrame();
			if (frame == -1) {
				CurrentBehavior = null;
				if (CurrentMove == null) {
					DequeueNextMove();
				}
				if (CurrentMove == null) {
					ActionState = 0;
					ResetMoveToHome();
					return;
				}
			} else {
				BehaviorFrame = frame;
				return;
			}
		} else {
			ActionState = 0;
			ResetMoveToHome();
		}
	}
	/// <summary>
	/// StateTimer counts in every state, but state 4 changes nothing else. With IdleLimit 40,
	/// wandering stops by StateTimer 41 at the latest, or earlier on a zero roll, and the actor
	/// then faces CurrentTarget (0 when the target is to the left, 2 otherwise). Standing starts
	/// wandering after 21 ticks, or earlier on a zero roll.
	/// </summary>
	public void UpdateIdleTimer() {
		StateTimer++;
		if (ActionState == 4) {
			return;
		}
		if (ActionState == 1) {
			if (StateTimer <= IdleLimit && TrigLookup.RandomWithSign(16) != 0) {
				return;
			}
			StateTimer = 0L;
			ActionState = 0;
			VelocityX = 0;
			VelocityY = 0;
			if (CurrentTarget != null) {
				if (PositionX > CurrentTarget.PositionX) {
					NextState = 0;
				} else {
					NextState = 2;
				}
			}
		} else if (ActionState == 0) {
			VelocityX = 0;
			VelocityY = 0;
			if (StateTimer > IdleLimit / 2 || TrigLookup.RandomWithSign(12) == 0) {
				StateTimer = 0L;
				ActionState = 1;
				NextState = TrigLookup.RandomWithSign(4);
				ChooseRetreatDirection(MoveSpeed);
			}
		}
	}
	public void DrawMonsterSprite(CustomGuiRenderer renderer, int x, int y) {
		// Nothing is drawn until the sheet's Series is loaded, so the size is measured on the
		// first call that has it.
		SeriesAverager rv = ImageResources.LoadImageById((short)MonsterId, ImageResources.MonsterPath, 1000);
		if (rv.Series == null) {
			return;
		}
		// A negative Width marks the sheet size as not yet measured. The drawn cell is
		// capped at 26 and centred: a width of 40 gives a source X of 20 − 13 = 7.
		if (DrawnCellWidth <= 0) {
			if (Width < 0) {
				// The measured height is divided by FrameRowCount to get the height of one frame
				// row.
				Height = LoadedImage.MeasureHeightInCells2(rv.Series.Picture) / FrameRowCount;
				Width = LoadedImage.MeasureWidthInCells3(rv.Series.Picture);
			}
			DrawnCellWidth = Width;
			DrawnCellHeight = Height;
			if (DrawnCellWidth > 26) {
				DrawnCellWidth = 26;
			}
			if (DrawnCellHeight > 26) {
				DrawnCellHeight = 26;
			}
		}
		renderer.DrawHolderScaled(rv.Series, Width / 2 - DrawnCellWidth / 2, 0, DrawnCellWidth, DrawnCellHeight, 0, x, y, 3);
	}
	/// <summary>
	/// Both checks run only on every 20th frame. While not ready, the resend waits until more than
	/// 5 whole seconds have passed since LastUpdateTime, and the time is then stamped again. While
	/// not configured, the cached record is applied as soon as it is active.
	/// </summary>
	public void UpdateOwnerSync() {
		if (!IsReady && GameClient.FrameCounter % 20 == 0 && (GameClient.LastServerTime - LastUpdateTime) / 1000L > 5L) {
			LastUpdateTime = GameClient.LastServerTime;
			GameActionSender.GetInstance().SendShortE(Identifier);
		}
		if (!IsConfigured && GameClient.FrameCounter % 20 == 0) {
			MenuEntry rv = GetOrCreateRecord(MonsterId);
			if (rv.IsActive) {
				ApplySpawnSettings(rv);
			}
		}
	}
	/// <summary>
	/// The current move resolves its collision push before the new move is appended at the back of
	/// MoveQueue.
	/// </summary>
	public override void QueueMove(SpawnInfo order, ObjectList route) {
		if (CurrentMove != null) {
			CurrentMove.ResolveCollisionPush();
		}
		MoveQueue.PushBack(new UnitMovementController(this, route, order));
		Suspended = true;
	}
	public override int GetKind() {
		return MonsterKind;
	}
	/// <summary>
	/// Needs a move with both an Order and a Route. It spawns the effect, enters state 2 and clears
	/// CurrentMove so that the next UpdateEntity dequeues another move.
	/// </summary>
	public virtual void EnterRetreat() {
		if (CurrentMove != null && CurrentMove.Order != null && CurrentMove.Route != null) {
			GameScreen.SpawnEffect(CurrentMove.Order, this, CurrentMove.Route);
			ActionState = 2;
			AnimStep = 0;
			CurrentMove = null;
		}
	}
	public override void BeginAttack(SpawnInfo order, ObjectList route) {
		EnterRetreat();
	}
	/// <summary>
	/// Returns null while the template record is missing or inactive; the first call creates a
	/// placeholder and requests the record. Variant 1 builds a WanderingCreature, and any other
	/// variant builds an EnemyShooter.
	/// </summary>
	public static Monster CreateMonsterByKind(short id, int x, int y, short templateId) {
		MenuEntry entry = GetOrCreateRecord(templateId);
		if (entry == null || !entry.IsActive) {
			return null;
		}
		if (entry.Variant == 1) {
			return new WanderingCreature(id, x, y, entry);
		}
		return new EnemyShooter(id, x, y, entry);
	}
	/// <summary>
	/// Each effect ages by one per call and is removed once Age / 2 &gt; 2, which is at Age 6.
	/// After an unlink, i-- keeps the next item from being skipped.
	/// </summary>
	public virtual void UpdateEffects() {
		for (int i = 0; i < MapEffects.CountNullSafe(); i++) {
			SpriteObject effect = (SpriteObject)MapEffects.LookupAt(i);
			effect.Age++;
			if (effect.Age / 2 > 2) {
				MapEffects.UnlinkItem(effect);
				i--;
			}
		}
		// On map type 4, a moving actor adds a trail every third AnimStep at its next position.
		// The trail's Size is 2 when facing right (NextState 2) and 0 otherwise.
		if (TileMap.MapType == 4 && !GameClient.IsLowGraphics && ActionState == 1 && AnimStep % 3 == 0) {
			SpriteObject trail = new SpriteObject(PositionX + VelocityX, PositionY + VelocityY);
			trail.Size = NextState == 2 ? 2 : 0;
			MapEffects.PushBack(trail);
		}
	}
	/// <summary>
	/// Acts only in state 4. ChargeTicks counts even after IsDead is set, but then the push and the
	/// shot are skipped.
	/// </summary>
	public void UpdateDashState() {
		if (ActionState != 4) {
			return;
		}
		ChargeTicks++;
		if (IsDead) {
			return;
		}
		PositionX += PushX;
		PositionY += PushY;
		// With a step, for example 18, KnockStep falls by 3 to 0 over six ticks and restarts at
		// 16, and each restart moves every push component one unit toward zero. With no step, the
		// push is shifted right each tick, so 5 becomes 2 and -5 becomes -3.
		if (KnockStep > 0) {
			KnockStep -= 3;
			if (KnockStep <= 0 && KnockStepMax > 2) {
				KnockStepMax -= 2;
				KnockStep = KnockStepMax;
				if (TrigLookup.AbsoluteValueC(PushX) > 1) {
					PushX -= PushX / TrigLookup.AbsoluteValueC(PushX);
				}
				if (TrigLookup.AbsoluteValueC(PushY) > 1) {
					PushY -= PushY / TrigLookup.AbsoluteValueC(PushY);
				}
			}
		} else {
			PushX >>= 1;
			PushY >>= 1;
		}
		// The shot fires when ChargeTicks reaches ChargeLimit. Setting IsDead makes later
		// ticks stop before moving, so only one shot fires until ResetState clears it.
		if (ChargeTicks >= ChargeLimit) {
			GameScreen.FireAimedShot(92, 0, PositionX, PositionY - Height / 2, (sbyte)NextState, this);
			IsDead = true;
		}
	}
	/// <summary>
	/// Follows the queued move's target position and attacks once the next position is within
	/// AttackRange.
	/// </summary>
	public void UpdateTargetFollow() {
		if (CurrentMove == null) {
			return;
		}
		// If no reply arrives within ReplyTimeout of dequeuing, the actor attacks anyway with
		// Spawn.
		if (GameClient.LastServerTime - ActionStartTime > ReplyTimeout) {
			CurrentMove.Order = Spawn;
			BeginAttack(CurrentMove.Order, CurrentMove.Route);
			return;
		}
		if (CurrentMove.Target == null) {
			CurrentMove = null;
			return;
		}
		TargetOffsetX = CurrentMove.Target.PositionX;
		TargetOffsetY = CurrentMove.Target.PositionY;
		if (Actor3.Distance(PositionX + VelocityX, PositionY + VelocityY, CurrentMove.Target.PositionX, CurrentMove.Target.PositionY) <= AttackRange) {
			BeginAttack(CurrentMove.Order, CurrentMove.Route);
			return;
		}
		// Velocity is applied only while the actor is 4 or more pixels off on either axis.
		if (TrigLookup.AbsoluteValueC(PositionX - TargetOffsetX) >= 4 || TrigLookup.AbsoluteValueC(PositionY - TargetOffsetY) >= 4) {
			ApplyVelocity();
		}
	}
	/// <summary>
	/// Each elite effect draws itself at the actor's position.
	/// </summary>
	public void DrawOverlays(CustomGuiRenderer renderer) {
		for (int i = 0; i < EliteEffects.CountNullSafe(); i++) {
			((ActorBase2)EliteEffects.LookupAt(i)).OnHitTarget(renderer, PositionX, PositionY);
		}
	}
	/// <summary>
	/// Configures every unconfigured actor of Kind 1 once the record cached under its Identifier is
	/// active.
	/// </summary>
	public static void ApplyFourthTypeEffects() {
		for (int i = 0; i < GameScreen.ActorList.CountNullSafe(); i++) {
			Actor3 actor = (Actor3)GameScreen.ActorList.LookupAt(i);
			if (actor.Kind == 1 && !actor.IsConfigured) {
				MenuEntry entry = (MenuEntry)MonsterCacheStore.GetValue(actor.Identifier.ToString());
				if (entry != null && entry.IsActive) {
					actor.ApplySpawnSettings(entry);
				}
			}
		}
	}
	/// <summary>
	/// Acts only in state 4. Every 10th frame, unless RespawnSeconds is -2, a positive value resets
	/// a dead actor after more than that many whole seconds since LastActionTime; for example, 5
	/// needs at least 6000 elapsed. A zero or negative value sets IsFinished instead.
	/// </summary>
	public void UpdateEnragedState() {
		if (ActionState != 4) {
			return;
		}
		if (GameClient.FrameCounter % 10 == 0 && RespawnSeconds != -2) {
			if (RespawnSeconds > 0) {
				if (IsDead && (GameClient.LastServerTime - LastActionTime) / 1000L > RespawnSeconds) {
					ResetState();
				}
			} else {
				IsFinished = true;
			}
		}
		if (PendingChatText != null) {
			PendingChatText = null;
		}
	}
	/// <summary>
	/// The leash is AggroRange + AggroRange / 2, so AggroRange 40 gives 60. Beyond it, the actor
	/// snaps home when neither it nor its origin is in view, and otherwise walks home.
	/// </summary>
	public void UpdateRunMovement() {
		if (Actor3.Distance(PositionX, PositionY, OriginX, OriginY) > AggroRange + AggroRange / 2) {
			if (!Actor3.IsOnScreen(this) && !IsInView(OriginX, OriginY, Width, Height)) {
				PositionX = OriginX;
				PositionY = OriginY;
				TargetOffsetX = OriginX;
				TargetOffsetY = OriginY;
				return;
			}
			TargetOffsetX = OriginX;
			TargetOffsetY = OriginY;
			ApplyVelocity();
			return;
		}
		if (!Actor3.IsOnScreen(this) && !IsInView(OriginX, OriginY, Width, Height)) {
			PositionX = OriginX;
			PositionY = OriginY;
			TargetOffsetX = OriginX;
			TargetOffsetY = OriginY;
			return;
		}
		StateTimer++;
		if (ActionState == 4) {
			return;
		}
		// The branches below are checked in order: pending charges, then the player within 50
		// pixels of the next position, then ordinary wandering.
		if (ChargesLeft > 0L) {
			StateTimer = 0L;
			ActionState = 0;
			VelocityX = 0;
			VelocityY = 0;
			ChargesLeft--;
		} else if (Actor3.Distance(PositionX + VelocityX, PositionY + VelocityY, GameScreen.Player.PositionX, GameScreen.Player.PositionY) < 50) {
			if (ActionState == 1) {
				if ((StateTimer > IdleLimit / 3 && TrigLookup.RandomWithSign(20) == 0) || Actor3.Distance(PositionX + VelocityX, PositionY + VelocityY, OriginX, OriginY) >= AggroRange - MoveSpeed) {
					StateTimer = 0L;
					ActionState = 0;
					VelocityX = 0;
					VelocityY = 0;
					if (PositionX > GameScreen.Player.PositionX) {
						NextState = 0;
					} else {
						NextState = 2;
					}
				}
			} else if (ActionState == 0 || TrigLookup.RandomWithSign(30) == 0) {
				VelocityX = 0;
				VelocityY = 0;
				if (StateTimer > IdleLimit) {
					StateTimer = 0L;
					ActionState = 1;
					NextState = TrigLookup.RandomWithSign(4);
					ChooseRetreatDirection(MoveSpeed - 2);
				}
				if (PositionX > GameScreen.Player.PositionX) {
					NextState = 0;
				} else {
					NextState = 2;
				}
			}
		} else if (ActionState == 1) {
			if ((StateTimer > IdleLimit / 2 && TrigLookup.RandomWithSign(ChaseDistance) == 0) || Actor3.Distance(PositionX + VelocityX, PositionY + VelocityY, OriginX, OriginY) >= AggroRange - MoveSpeed) {
				StateTimer = 0L;
				ActionState = 0;
				VelocityX = 0;
				VelocityY = 0;
			}
		} else if (ActionState == 0) {
			VelocityX = 0;
			VelocityY = 0;
			if (StateTimer > IdleLimit / 2 || TrigLookup.RandomWithSign(ChaseDistance) == 0) {
				StateTimer = 0L;
				ActionState = 1;
				NextState = TrigLookup.RandomWithSign(4);
				ChooseRetreatDirection(MoveSpeed);
			}
		}
		// Outside AggroRange, the actor heads home along the larger axis. For example, at (130,
		// 100) with the origin at (100, 110), dx 30 is larger than dy 10, so it moves left with
		// NextState 0.
		if (Actor3.Distance(PositionX, PositionY, OriginX, OriginY) <= AggroRange) {
			return;
		}
		int distanceX = TrigLookup.AbsoluteValueC(PositionX - OriginX);
		int distanceY = TrigLookup.AbsoluteValueC(PositionY - OriginY);
		if (distanceX > distanceY) {
			if (PositionX > OriginX) {
				NextState = 0;
			} else {
				NextState = 2;
			}
		} else if (PositionY > OriginY) {
			NextState = 1;
		} else {
			NextState = 3;
		}
		ChooseRetreatDirection(MoveSpeed);
	}
	/// <summary>
	/// Directions 1 and 3 move up and down with a sideways drift, and 0 and 2 move left and right
	/// with a vertical drift. A drift larger than 1 in size costs one unit of speed. Afterwards,
	/// NextState becomes a facing: 2 if moving right, 0 otherwise.
	/// </summary>
	public void ChooseRetreatDirection(int speed) {
		int drift = TrigLookup.RandomPositiveNonZeroB(3);
		if (TrigLookup.AbsoluteValueC(drift) > 1) {
			speed--;
		}
		switch (NextState) {
		case 1: {
			VelocityY = -speed;
			VelocityX = drift;
			break;
		}
		case 3: {
			VelocityY = speed;
			VelocityX = drift;
			break;
		}
		case 0: {
			VelocityY = drift;
			VelocityX = -speed;
			break;
		}
		case 2: {
			VelocityY = drift;
			VelocityX = speed;
			break;
		}
		}
		// A move with no horizontal velocity may be cancelled outright on a zero roll.
		if (VelocityX == 0 && TrigLookup.RandomWithSign(3) == 0) {
			StateTimer = 0L;
			ActionState = 0;
			VelocityX = 0;
			VelocityY = 0;
		}
		if (VelocityX > 0) {
			NextState = 2;
		} else {
			NextState = 0;
		}
	}
	/// <summary>
	/// Takes the front move and stamps ActionStartTime, which starts the ReplyTimeout countdown in
	/// UpdateTargetFollow. OnMoveDequeued runs before the slot is deleted.
	/// </summary>
	public void DequeueNextMove() {
		if (MoveQueue.CountNullSafe() > 0) {
			CurrentMove = (UnitMovementController)MoveQueue.LookupAt(0);
			CurrentTarget = CurrentMove.Target;
			OnMoveDequeued();
			MoveQueue.DeleteSlot(0);
			ActionStartTime = GameClient.LastServerTime;
			if (!Suspended) {
				CurrentMove.Order = Spawn;
				BeginAttack(CurrentMove.Order, CurrentMove.Route);
			}
		}
	}
	/// <summary>
	/// Uses the same guards as ApplyPush before reporting the hit time to the player.
	/// </summary>
	public override void NotifyHit(int remainingTime) {
		if (ActionState != 4 && !GameClient.Map.IsMapListed()) {
			if (!HCDKPGKJLLC() || GameScreen.Player.DOJIFPPFJIO != DOJIFPPFJIO) {
				GameScreen.Player.OnHitByMonster(remainingTime);
			}
		}
	}
	/// <summary>
	/// Stops the actor and pins the target offsets to where it stands.
	/// </summary>
	public void ResetMoveToHome() {
		VelocityX = 0;
		VelocityY = 0;
		TargetOffsetX = PositionX;
		TargetOffsetY = PositionY;
	}
	/// <summary>
	/// Kind 19 keeps its position, and other kinds get a new spawn point. Queues and effects are
	/// emptied, ChargeLimit goes back to 10, and HitPoints returns to MaxHp.
	/// </summary>
	public override void ResetState() {
		if (MonsterKind != 19) {
			FindSpawnPoint();
		}
		Suspended = false;
		CurrentTarget = null;
		NCBKEBPAOMJ = false;
		MoveQueue.DropAll();
		AppliedEffects.DropAll();
		FCAOKEAHBHH.DropAll();
		OnResetState();
		if (ECEIPBEDPHJ == 0) {
			HGICEJCPNNB();
		}
		ChargeTicks = 0;
		MoveDelay = -1;
		MECGGIHIINI = 0;
		ChargeLimit = 10;
		IdleCounter = 0;
		AnimStep = 0;
		ActionState = 0;
		StateTimer = 0L;
		IsDead = false;
		PushX = 0;
		PushY = 0;
		HitPoints = MaxHp;
		KnockStep = KnockStepMax = 0;
	}
	/// <summary>
	/// Tries random offsets from the origin and rejects cells with value 1 or -1. On the 16th
	/// attempt, it gives up and uses the origin itself.
	/// </summary>
	public virtual void FindSpawnPoint() {
		int attempts = 0;
		bool found;
		do {
			PositionX = OriginX + TrigLookup.RandomPositiveNonZeroB(48);
			PositionY = OriginY + TrigLookup.RandomPositiveNonZeroB(48);
			int cell = GameClient.Map.GetCellValue(PositionX, PositionY);
			found = cell != 1 && cell != -1;
			attempts++;
			if (attempts > 15) {
				found = true;
				PositionX = OriginX;
				PositionY = OriginY;
			}
		} while (!found);
	}
	/// <summary>
	/// Same as EnterRetreat, but leaves the actor standing in state 0.
	/// </summary>
	public virtual void ClearPendingAction() {
		if (CurrentMove != null && CurrentMove.Order != null && CurrentMove.Route != null) {
			GameScreen.SpawnEffect(CurrentMove.Order, this, CurrentMove.Route);
			ActionState = 0;
			AnimStep = 0;
			CurrentMove = null;
		}
	}
	/// <summary>
	/// HitPoints drops to 0 and state 4 starts, with LastActionTime stamping the start of the
	/// respawn timer. The effect is spawned with the Spawn order for the current move and for every
	/// queued move while the queue is drained.
	/// </summary>
	public override void OnStruckBy(Actor3 attacker) {
		ChargeLimit = 10;
		HitPoints = 0;
		ActionState = 4;
		LastActionTime = GameClient.LastServerTime;
		HGICEJCPNNB();
		if (CurrentMove != null && CurrentMove.Route != null && Spawn != null) {
			GameScreen.SpawnEffect(Spawn, this, CurrentMove.Route);
		}
		while (MoveQueue.CountNullSafe() > 0) {
			CurrentMove = (UnitMovementController)MoveQueue.LookupAt(0);
			if (CurrentMove != null && CurrentMove.Route != null && Spawn != null) {
				GameScreen.SpawnEffect(Spawn, this, CurrentMove.Route);
			}
			MoveQueue.UnlinkItem(CurrentMove);
		}
		CurrentMove = null;
		// Kind 19 fires two shots at 30 and 45 pixels above its position and sets IsDead, so
		// UpdateDashState fires nothing further.
		if (MonsterKind == 19) {
			GameScreen.FireAimedShot(110, 0, PositionX, PositionY - 30, (sbyte)NextState, this);
			GameScreen.FireAimedShot(110, 0, PositionX, PositionY - 45, (sbyte)NextState, this);
			IsDead = true;
			CCFLAPFDHDJ = 0L;
			return;
		}
		if (attacker != null) {
			if (ECEIPBEDPHJ != 0) {
				base.OnStruckBy(attacker);
				return;
			}
			ApplyKnockbackFromSource(this, attacker.Identifier, 0);
		}
	}
	/// <summary>
	/// Returns when the source or the monster is missing. Mode 1 doubles the capped speed. Mode 2
	/// caps it at 16 and lasts 20 ticks with a KnockStep of 18. Any other mode lasts 10 ticks with
	/// no step, so the push halves every tick.
	/// </summary>
	public static void ApplyKnockbackFromSource(Monster monster, int sourceId, int mode) {
		Actor3 source = Actor3.Find((short)sourceId, 0);
		if (source == null || monster == null) {
			return;
		}
		int duration = 10;
		int step = 0;
		int speedX = (monster.PositionX - source.PositionX) * 2;
		int speedY = (monster.PositionY - source.PositionY) * 2;
		// Both speeds are twice the offset from the source, then scaled by 2/3 with integer
		// division until Actor3.Distance of the pair is 20 or less. For example, an X offset of
		// 30 gives 60, then 40, 26 and 17.
		while (Actor3.Distance(speedX, speedY) > 20) {
			speedX = speedX * 2 / 3;
			speedY = speedY * 2 / 3;
		}
		if (mode == 1) {
			speedX *= 2;
			speedY *= 2;
		} else if (mode == 2) {
			while (Actor3.Distance(speedX, speedY) > 16) {
				speedX = speedX * 2 / 3;
				speedY = speedY * 2 / 3;
			}
			duration = 20;
			step = 18;
		}
		monster.StartKnockback(speedX, speedY, duration, step);
	}
	/// <summary>
	/// Clears the actor's own velocity so that only the push moves it, and clears IsDead so that
	/// UpdateDashState applies the push and fires once ChargeTicks reaches the duration.
	/// </summary>
	public void StartKnockback(int speedX, int speedY, int duration, int step) {
		LastActionTime = GameClient.LastServerTime;
		ActionState = 4;
		VelocityX = 0;
		VelocityY = 0;
		PushX = speedX;
		PushY = speedY;
		KnockStep = step;
		KnockStepMax = step;
		ChargeLimit = duration;
		IsDead = false;
	}
	public override void DrawBody(CustomGuiRenderer renderer) {
		renderer.DrawSpriteScaled(Actor3.MonsterBodySprite, PositionX, PositionY, 3);
	}
	/// <summary>
	/// Always returns a record, even an inactive placeholder, and callers check IsActive. A new
	/// record is stamped with the current time and requested. Each call re-sends the request once
	/// more than 20 whole seconds have passed since Expiry.
	/// </summary>
	public static MenuEntry GetOrCreateRecord(int templateId) {
		string key = templateId.ToString();
		MenuEntry entry = (MenuEntry)MonsterCacheStore.GetValue(key);
		if (entry == null) {
			entry = new MenuEntry(templateId);
			entry.Expiry = GameClient.LastServerTime;
			MonsterCacheStore.SetValue(key, entry);
			GameActionSender.GetInstance().SendSbyteShortB(1, (short)templateId);
		}
		if ((GameClient.LastServerTime - entry.Expiry) / 1000L > 20L) {
			GameActionSender.GetInstance().SendSbyteShortB(1, (short)templateId);
		}
		return entry;
	}
	/// <summary>
	/// Picks the class the same way as CreateMonsterByKind.
	/// </summary>
	public static Monster CreateMonster(short id, int x, int y, short templateId) {
		MenuEntry entry = GetOrCreateRecord(templateId);
		if (entry == null || !entry.IsActive) {
			return null;
		}
		if (entry.Variant == 1) {
			return new WanderingCreature(id, x, y, entry);
		}
		return new EnemyShooter(id, x, y, entry);
	}
	/// <summary>
	/// Picks the class the same way as CreateMonsterByKind.
	/// </summary>
	public static Monster CreateMonsterEx(short id, int x, int y, short templateId) {
		MenuEntry entry = GetOrCreateRecord(templateId);
		if (entry == null || !entry.IsActive) {
			return null;
		}
		if (entry.Variant == 1) {
			return new WanderingCreature(id, x, y, entry);
		}
		return new EnemyShooter(id, x, y, entry);
	}
	/// <summary>
	/// Picks the class the same way as CreateMonsterByKind.
	/// </summary>
	public static Monster CreateMonsterOrElite(short id, int x, int y, short templateId) {
		MenuEntry entry = GetOrCreateRecord(templateId);
		if (entry == null || !entry.IsActive) {
			return null;
		}
		if (entry.Variant == 1) {
			return new WanderingCreature(id, x, y, entry);
		}
		return new EnemyShooter(id, x, y, entry);
	}
	/// <summary>
	/// Kind 0 counterpart of ApplyFourthTypeEffects, iterating with CountSize and FetchAt.
	/// </summary>
	public static void ApplyNinthTypeEffects() {
		for (int i = 0; i < GameScreen.ActorList.CountSize(); i++) {
			Actor3 actor = (Actor3)GameScreen.ActorList.FetchAt(i);
			if (actor.Kind == 0 && !actor.IsConfigured) {
				MenuEntry entry = (MenuEntry)MonsterCacheStore.GetValue(actor.Identifier.ToString());
				if (entry != null && entry.IsActive) {
					actor.ApplySpawnSettings(entry);
				}
			}
		}
	}
	public void UpdateSpecialSpawns() {
		// This spawns every 300 frames, and only when PeriodicShotMode is 1.
		if (PeriodicShotMode == 1 && GameClient.FrameCounter % 300 == 0) {
			GameScreen.SpawnShot(111, 0, PositionX, PositionY, Identifier, Kind, (sbyte)NextState, this, 0);
		}
		// Every elite effect advances once per call.
		for (int i = 0; i < EliteEffects.CountNullSafe(); i++) {
			((ActorBase2)EliteEffects.LookupAt(i)).AdvanceTicks();
		}
	}
	public override void UpdateEntity() {
		// MoveDelay counts down to -1 and stops there.
		if (MoveDelay >= 0) {
			MoveDelay--;
		}
		// While IsDead is set, any other state is forced back to 4.
		if (IsDead && ActionState != 4) {
			ActionState = 4;
			LastActionTime = GameClient.LastServerTime;
		}
		if (CurrentMove == null) {
			DequeueNextMove();
		}
		// When HitPoints is 0 or less, 21 ticks outside state 4 push the actor into state 4.
		if (HitPoints <= 0) {
			if (ActionState != 4) {
				IdleCounter++;
			}
			if (IdleCounter > 20) {
				ActionState = 4;
				LastActionTime = GameClient.LastServerTime;
				IdleCounter = 0;
			}
		}
		// Velocity is applied after the state decisions above. An X outside the map is reset to
		// the middle, and Y is left unclamped.
		PositionX += VelocityX;
		PositionY += VelocityY;
		if (PositionX < 0 || PositionX > GameClient.Map.PixelWidth) {
			PositionX = GameClient.Map.PixelWidth / 2;
		}
		UpdateOwnerSync();
		BNDBJLLCCBO();
		IHEDEGGBCNH();
		MCDNJHJJCAC(NIPDAHLNEGN);
	}
}
