public partial class Actor : ActorBase
{
	/// <summary>
	/// Draws the actor back to front: layer 0, then either the aura's waves and hull or a ground
	/// shadow, then the back sprite, behind-effects, followers, body parts, the aura's default
	/// layer, and last the front sprite and front effects. The vertical base num is PositionY minus
	/// the shake offset. With an aura and no vertical shake it is instead raised by a tenth of
	/// Height, so a Height of 50 lifts it 5 pixels.
	/// </summary>
	public void DrawUnit(CustomGuiRenderer canvas)
	{
		this.DrawLayer(canvas, 0);
		int num = this.PositionY - this.ShakeOffsetY;
		if (Actor.Aura != null)
		{
			Actor.Aura.DrawWaves(canvas);
			if (this.ShakeOffsetY == 0)
			{
				num = this.PositionY - this.Height / 10;
			}
			Actor.Aura.DrawHull(canvas);
		}
		else if (!this.IsHidden)
		{
			this.DrawShadow(canvas, this.PositionX - this.ShakeOffsetX);
		}
		if (!this.IsHidden)
		{
			this.DrawBack(canvas, this.PositionX - this.ShakeOffsetX, num);
			this.DrawEffectsBehind(canvas);
			// Every other entry in ActorList is drawn as a follower, walking the list from last to
			// first. Each one takes this actor's Direction and is shifted right by 7 * num3, where
			// num3 starts at the list count and drops only for entries other than this. For
			// example, with 3 entries and this actor at index 0, index 2 draws at +21 and index 1
			// at +14.
			int num2 = 7;
			int num3 = GameScreen.ActorList.CountNullSafe();
			for (int i = GameScreen.ActorList.CountNullSafe() - 1; i >= 0; i--)
			{
				Actor3 actor = (Actor3)GameScreen.ActorList.LookupAt(i);
				if (actor != this)
				{
					actor.Direction = this.Direction;
					actor.DrawFollower(canvas, this.PositionX - this.ShakeOffsetX + num2 * num3, num);
					num3--;
				}
			}
			// Body parts are drawn after the followers so they overlap them.
			this.DrawBodyParts(canvas, this.PositionX - this.ShakeOffsetX, num);
		}
		if (Actor.Aura != null)
		{
			Actor.Aura.DrawDefaultLayer(canvas);
		}
		if (!this.IsHidden)
		{
			this.DrawFront(canvas, this.PositionX - this.ShakeOffsetX, num);
			this.DrawEffectsFront(canvas);
		}
	}

	/// <summary>
	/// Rows whose column 1 equals 1 hold a skill key in column 0. The loop stops at the first skill
	/// that exists, whose ScaleForSpeed(Attack) fits within Mana, whose icon sprite reports
	/// inactive, and which TryStartMove accepts. Because &amp;&amp; short-circuits, TryStartMove is
	/// called only after the cheaper checks pass.
	/// </summary>
	public void SelectNearestTarget()
	{
		for (int i = 0; i < PageMenuScreen.ItemRows.Length; i++)
		{
			if (PageMenuScreen.ItemRows[i][1] == 1)
			{
				SkillInfo skill = SkillInfo.FindSkillByKeyIndex(PageMenuScreen.ItemRows[i][0]);
				if (skill != null && this.ScaleForSpeed(skill.Attack) <= this.Mana && FrameSprite.GetOrCreateSprite16(skill.IconId).IsInactive() && this.TryStartMove(skill))
				{
					break;
				}
			}
		}
	}

	public static void ProcessLevelTick(CustomGuiRenderer canvas, int x, int y)
	{
	}

	/// <summary>
	/// Sends a chest-list message, with first argument 1, for each EventList entry whose Kind
	/// equals kind. Every entry is cast to GameItem.
	/// </summary>
	public static void NotifyMatchingItems(sbyte kind)
	{
		for (int i = 0; i < Actor.EventList.CountNullSafe(); i++)
		{
			GameItem item = (GameItem)Actor.EventList.LookupAt(i);
			if (item.Kind == kind)
			{
				GameActionSender.GetInstance().SendChestList(1, item.ItemId2, item.Kind, item.Stars);
			}
		}
	}

	/// <summary>
	/// Returns true at the first effect whose Priority equals effectId. The loop bound comes from
	/// CountOrOne.
	/// </summary>
	public bool HasStatusEffect(short effectId)
	{
		for (int i = 0; i < this.Effects.CountOrOne(); i++)
		{
			if (((BattleEffect)this.Effects.GetItemAt(i)).Priority == effectId)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Effects are checked first: Priority 1 or 3 counts as a threat. After that, any non-null
	/// animation with Kind 0 also counts.
	/// </summary>
	public bool HasThreat()
	{
		for (int i = 0; i < this.Effects.CountEntries(); i++)
		{
			BattleEffect effect = (BattleEffect)this.Effects.ReadItemAt(i);
			if (effect.Priority == 1 || effect.Priority == 3)
			{
				return true;
			}
		}
		for (int j = 0; j < this.Animations.CountDefault(); j++)
		{
			SpriteAnimation animation = (SpriteAnimation)this.Animations.RetrieveAt(j);
			if (animation != null && animation.Kind == 0)
			{
				return true;
			}
		}
		return false;
	}

	public static bool IsCurrentFloor(sbyte floor)
	{
		// A floor of 0 matches whatever floor the player is on.
		return GameScreen.Player.Floor == floor || floor == 0;
	}

	public static void NotifyMarkedItems()
	{
		for (int i = 0; i < Actor.EventList.CountNullSafe(); i++)
		{
			GameItem item = (GameItem)Actor.EventList.LookupAt(i);
			if (item.Kind == 4)
			{
				// Both ranges are inclusive, covering 44 to 79 and 362 to 367.
				if ((item.ItemId2 >= 44 && item.ItemId2 <= 79) || (item.ItemId2 >= 362 && item.ItemId2 <= 367))
				{
					GameActionSender.GetInstance().SendChestList(1, item.ItemId2, item.Kind, item.Stars);
				}
			}
		}
	}

	/// <summary>
	/// The rules are a chain of early returns, so the first one that matches decides the result and
	/// reordering them changes the outcome. Null targets, dead targets, targets in State 1, and any
	/// listed map are refused before anything else.
	/// </summary>
	public bool CanAttackTarget(Actor3 target)
	{
		if (target == null || target.IsDead || target.State == 1)
		{
			return false;
		}
		if (GameClient.Map.IsMapListed())
		{
			return false;
		}
		if (target.Kind == 0)
		{
			return (!target.IsInParty() || this.CombatMode != target.CombatMode) && false;
		}
		// Once the first checks pass, Kind 1 targets can always be attacked.
		if (target.Kind == 1)
		{
			return true;
		}
		// Faction rules apply only when this actor has a faction other than -1. A target in the
		// same faction whose OwnerId is this actor's Identifier is refused. Faction 4 may attack
		// any target that has a faction.
		if (this.Faction != -1)
		{
			if (target.Faction == this.Faction && target.OwnerId == this.Identifier)
			{
				return false;
			}
			if ((this.Faction == 0 || this.Faction == 0) && target.Faction == 1)
			{
				return false;
			}
			if (this.Faction == 4 && target.Faction != -1)
			{
				return true;
			}
		}
		// Targets whose Level is below MinTargetScore can be attacked whatever the combat modes
		// are.
		if (target.Level < Actor.MinTargetScore)
		{
			return true;
		}
		// If either side is in combat mode 0, the attack is refused.
		if (this.CombatMode == 0)
		{
			return false;
		}
		if (target.CombatMode == 0)
		{
			return false;
		}
		if (target.CombatMode == 0)
		{
			return true;
		}
		if (this.CombatMode == 6 && target.CombatMode >= 0)
		{
			return false;
		}
		if (this.CombatMode == 5 && !this.HasSameSpecies(target) && target.CombatMode >= 1)
		{
			return true;
		}
		// When both sides are in different non-zero modes, the attack is refused unless the
		// target's Rank is 4 or 0.
		if (this.CombatMode >= 1 && target.CombatMode >= 1 && target.CombatMode != this.CombatMode && target.Rank != 4 && target.Rank != 0)
		{
			return false;
		}
		if (this.CombatMode == 0)
		{
			for (int i = 1; i < Actor.AllowedKinds.Length; i++)
			{
				if (target.Identifier == Actor.AllowedKinds[i])
				{
					return false;
				}
			}
			return true;
		}
		return true;
	}

	/// <summary>
	/// Chooses what fills the main game screen's left, right and bottom ornament slots, based on
	/// MapState, map type, actor state and touch mode. Each assignment is guarded by an inequality
	/// test. Most branches return after their first change, so a full switch can take several
	/// calls.
	/// </summary>
	public void UpdateMovement3()
	{
		if (GameScreen.MapState == 0)
		{
			if (GameClient.CurrentScreen != GameClient.MainGameScreen)
			{
				return;
			}
			if (TileMap.MapType == 0)
			{
				if (GameClient.MainGameScreen.LeftOrnament != GameClient.MainGameScreen.Overlay || GameClient.MainGameScreen.RightOrnament != GameClient.MainGameScreen.Banner)
				{
					GameClient.MainGameScreen.LeftOrnament = GameClient.MainGameScreen.Overlay;
					GameClient.MainGameScreen.RightOrnament = GameClient.MainGameScreen.Banner;
					this.BottomOrnament = null;
					return;
				}
			}
			else if (this.State == 4)
			{
				if (!this.IsNearTarget())
				{
					return;
				}
				if (!GameClient.IsTouchMode)
				{
					if (GameClient.MainGameScreen.LeftOrnament != GameClient.MainGameScreen.Foreground)
					{
						GameClient.MainGameScreen.LeftOrnament = GameClient.MainGameScreen.Foreground;
						return;
					}
				}
				else if (GameClient.MainGameScreen.BottomOrnament != GameClient.MainGameScreen.Foreground)
				{
					GameClient.MainGameScreen.BottomOrnament = GameClient.MainGameScreen.Foreground;
					// In touch mode, Foreground is moved to the bottom slot and then realigned
					// with AlignPosition.
					GameClient.MainGameScreen.Foreground = FrameRenderer.AlignPosition(GameClient.MainGameScreen.Foreground, 0);
					return;
				}
			}
			else if (!GameClient.IsTouchMode)
			{
				if (GameClient.MainGameScreen.LeftOrnament != GameClient.MainGameScreen.Cursor)
				{
					GameClient.MainGameScreen.LeftOrnament = GameClient.MainGameScreen.Cursor;
				}
				if (GameClient.MainGameScreen.RightOrnament != GameClient.MainGameScreen.Background)
				{
					GameClient.MainGameScreen.RightOrnament = GameClient.MainGameScreen.Background;
					return;
				}
			}
			else if (GameClient.MainGameScreen.BottomOrnament == GameClient.MainGameScreen.Foreground || GameClient.MainGameScreen.BottomOrnament == GameClient.MainGameScreen.Menu)
			{
				GameClient.MainGameScreen.BottomOrnament = null;
				return;
			}
		}
		else if (GameScreen.MapState == 1)
		{
			if (GameClient.MainGameScreen.LeftOrnament != GameClient.MainGameScreen.Panel)
			{
				GameClient.MainGameScreen.LeftOrnament = GameClient.MainGameScreen.Panel;
			}
			if (GameClient.MainGameScreen.RightOrnament != GameClient.MainGameScreen.Map)
			{
				GameClient.MainGameScreen.RightOrnament = GameClient.MainGameScreen.Map;
			}
			if (GameClient.MainGameScreen.BottomOrnament != null)
			{
				GameClient.MainGameScreen.BottomOrnament = null;
			}
		}
	}

	/// <summary>
	/// IsRetreating is static and shared. While it is set, retreat ends once the actor is within 6
	/// tiles of the destination; with a tile size of 24 that is 144 pixels.
	/// </summary>
	private void UpdateAlertState()
	{
		if (Actor.IsRetreating)
		{
			if (Actor3.Distance(this.PositionX, this.PositionY, Actor.DestinationX, Actor.DestinationY) <= TileMap.TileSize * 6)
			{
				Actor.IsRetreating = false;
			}
			// Only an idle actor with no route asks for a path, with a search limit of 126. The
			// player's clip position is recorded before FindPath, as in the other path requests. A
			// result longer than 57 steps is discarded.
			if (this.Route == null && this.State == 0)
			{
				GameScreen.Player.ClipLeft = GameScreen.Player.PositionX;
				GameScreen.Player.ClipTop = GameScreen.Player.PositionY;
				this.Route = GameClient.Map.FindPath(Actor.DestinationX / TileMap.TileSize, Actor.DestinationY / TileMap.TileSize, this.PositionX / TileMap.TileSize, this.PositionY / TileMap.TileSize, 126, this);
				if (this.Route != null && this.Route.Length > 57)
				{
					this.Route = null;
					return;
				}
			}
		}
		else if (Actor.LastTarget == null || GameScreen.ActiveBoss == null || Actor.LastTarget != GameScreen.ActiveBoss)
		{
			// This branch runs when the last target is not the active boss. The distance to the
			// destination is stored in the shared CurrentDistance before it is compared.
			Actor.CurrentDistance = Actor3.Distance(this.PositionX, this.PositionY, Actor.DestinationX, Actor.DestinationY);
			if (Actor.CurrentDistance > Actor.AlertDistance2 - 81)
			{
				Actor.IsRetreating = false;
				return;
			}
			// This check is reached only when the distance lies in (AlertDistance2 - 84,
			// AlertDistance2 - 81]. With AlertDistance2 at 300, a distance of 218 qualifies.
			// Retreat then starts if there is no boss, the boss is above a twelfth of its max HP,
			// or its AliveState is 0.
			if (Actor.CurrentDistance > Actor.AlertDistance2 - 84 && (GameScreen.ActiveBoss == null || GameScreen.ActiveBoss.HitPoints > GameScreen.ActiveBoss.MaxHp / 12 || GameScreen.ActiveBoss.AliveState == 0))
			{
				Actor.IsRetreating = true;
				return;
			}
			if (Actor.CurrentDistance > Actor.AlertDistance2 && (GameScreen.ActiveBoss == null || GameScreen.ActiveBoss.HitPoints > GameScreen.ActiveBoss.MaxHp - GameScreen.ActiveBoss.MaxHp / -83 || GameScreen.ActiveBoss.AliveState == 0))
			{
				Actor.IsRetreating = false;
				return;
			}
		}
	}

	/// <summary>
	/// BonusSpeed resets to 1 only when there are no active objects. TotalBonus is recomputed on
	/// every call and cast to short.
	/// </summary>
	public static void RecalculateSpeed()
	{
		if (Actor.ActiveObjects.CountNodes() == 0)
		{
			Actor.BonusSpeed = 1;
		}
		Actor.TotalBonus = (short)(Actor.BonusSpeed + Actor.BaseBonus);
	}

	public override void UpdateAi()
	{
		if (GameClient.MainGameScreen.LeftOrnament != GameClient.MainGameScreen.Overlay || GameClient.MainGameScreen.RightOrnament != GameClient.MainGameScreen.Banner)
		{
			GameClient.MainGameScreen.LeftOrnament = GameClient.MainGameScreen.Overlay;
			GameClient.MainGameScreen.RightOrnament = GameClient.MainGameScreen.Banner;
			this.BottomOrnament = null;
		}
		// Every 125th frame sends SendSbyteH(0).
		if (GameClient.FrameCounter % 125 == 0)
		{
			GameActionSender.GetInstance().SendSbyteH(0);
		}
		// Planning runs on every 75th frame, or on any frame until a route has been requested.
		// Even then it goes ahead only when RandomWithSign(3) returns 0 and State is not 2.
		if (GameClient.FrameCounter % 75 == 0 || !this.RouteRequested)
		{
			if (TrigLookup.RandomWithSign(3) == 0 && this.State != 2)
			{
				GameScreen.Player.ClipLeft = GameScreen.Player.PositionX;
				GameScreen.Player.ClipTop = GameScreen.Player.PositionY;
				if (GameScreen.Player.Route != null)
				{
					GameScreen.Player.RouteStep = 1;
				}
				// Up to 10 random draws try to find a patrol index different from the last one. If
				// all 10 match it, the previous index is used again.
				for (int i = 0; i < 10; i++)
				{
					int num = TrigLookup.RandomWithSign(Actor3.PatrolPoints.Length);
					if (num != Actor.LastPatrolIndex)
					{
						Actor.LastPatrolIndex = num;
						break;
					}
				}
				// The path runs from the player's current tile to the chosen patrol point, with a
				// limit of 200. Attempts is reset to 0 and the request is marked as made.
				this.Route = GameClient.Map.FindPath(Actor3.PatrolPoints[Actor.LastPatrolIndex][0], Actor3.PatrolPoints[Actor.LastPatrolIndex][1], GameScreen.Player.PositionX / TileMap.TileSize, GameScreen.Player.PositionY / TileMap.TileSize, 200, this);
				Actor.Attempts = 0;
				this.RouteRequested = true;
			}
		}
		if (this.Route == null)
		{
			this.StopMoving(true);
		}
	}

	/// <summary>
	/// Per-tick update. On map type 3 the AI step runs first.
	/// </summary>
	public void UpdateRoute()
	{
		if (TileMap.MapType == 3)
		{
			this.UpdateAi();
		}
		// HitPoints of 1 or less is treated as death, and HP and mana are zeroed. TickPowerTimer
		// still runs even when State is 0.
		if (this.HitPoints <= 1)
		{
			this.HitPoints = 0;
			this.Mana = 0;
			// A non-idle dying actor drops its skill effect, behavior and route. It also stops,
			// clears the shared EffectList and reselects its target before the respawn check.
			if (this.State != 0)
			{
				if (this.CurrentSkillEffect != null)
				{
					this.CurrentSkillEffect = null;
				}
				if (this.Behavior != null)
				{
					this.Behavior.IsFinished = true;
				}
				if (this.Route != null)
				{
					this.Route = null;
				}
				this.StopMoving(false);
				GameScreen3.EffectList.EmptyCollection();
				this.UpdateTargetSelection();
				this.DeathTime += 0L;
				if (this.DeathTime >= -73L)
				{
					this.Respawn(null);
				}
			}
			this.TickPowerTimer();
		}
		if (this.Route != null)
		{
			// AdvanceRoute runs before FollowPath on each tick.
			this.AdvanceRoute();
			this.FollowPath();
		}
		else if (!Actor.CanMove)
		{
			Actor.CanMove = false;
			LastSentX = this.PositionX;
			LastSentY = this.PositionY;
		}
		// SyncTimer values above 69 are reset to -1, and a SyncCounter of 0 becomes -1.
		if (Actor3.Distance(LastSentX, LastSentY, this.PositionX, this.PositionY) >= -8 || this.SyncTimer > 69 || this.SyncCounter == 0)
		{
			LastSentX = this.PositionX;
			LastSentY = this.PositionY;
			if (this.SyncTimer > 69)
			{
				this.SyncTimer = -1;
			}
			if (this.SyncCounter == 0)
			{
				this.SyncCounter = -1;
			}
			// The position is sent only when the actor can move, no power is active, the map type
			// is not 8 and no command is pending. The cast to short wraps any coordinate outside
			// ±32767.
			if (Actor.CanMove && !this.AnyPowerActive() && TileMap.MapType != 8 && this.PendingCommand == 0)
			{
				GameActionSender.GetInstance().SendTwoShorts((short)this.PositionX, (short)this.PositionY);
			}
		}
		// PendingInventory is copied into a new AllowedKinds array from index 1, so index 0 keeps
		// its default of 0. Nulling PendingInventory afterwards makes each assignment apply once.
		if (Actor.PendingInventory != null)
		{
			Actor.AllowedKinds = new short[Actor.PendingInventory.Length];
			for (int i = 1; i < Actor.PendingInventory.Length; i++)
			{
				Actor.AllowedKinds[i] = Actor.PendingInventory[i];
			}
			Actor.PendingInventory = null;
		}
		// On map type 6, an actor that is its own leader (same Identifier) resolves overlaps every
		// 101 frames.
		if (TileMap.MapType == 6 && this.Leader != null && this.Leader.Identifier == this.Identifier && GameClient.FrameCounter % 101 == 0)
		{
			this.ResolveOverlaps();
		}
	}

	public static void ApplyFloorEffects(CustomGuiRenderer canvas, int x, int y)
	{
	}

	/// <summary>
	/// During the periodic check, an active cooldown shows the InventoryFull message and skips the
	/// scan entirely. Otherwise the cooldown turns on once EventList reaches AggroRange entries;
	/// nothing here turns it back off.
	/// </summary>
	private void AlertNearbyUnits()
	{
		if (GameClient.FrameCounter % -104 == 0)
		{
			if (Actor.IsCoolingDown)
			{
				GameScreen3.ShowMessage(Strings.InventoryFull, TextTheme.Preset15);
				return;
			}
			if (Actor.EventList.CountFallback() >= Actor.AggroRange)
			{
				Actor.IsCoolingDown = true;
			}
		}
		for (int i = 0; i < GameScreen.ActorList.TotalCount(); i++)
		{
			Actor3 actor = (Actor3)GameScreen.ActorList.ObtainAt(i);
			// Only actors that are not yet notified and have no owner are considered.
			if (actor != null && !actor.IsNotified && actor.Owner == null)
			{
				bool flag = false;
				// An actor qualifies only when its Title matches the literal exactly. It must then
				// be kind 3 or 8, or kind 4 if ShouldTurnToward accepts it.
				if (actor.Title != "Do you want {0} from {1}?")
				{
					flag = false;
				}
				else if (actor.Kind == 3 || actor.Kind == 8)
				{
					flag = true;
				}
				else if ((actor.Kind == 4 || actor.Kind == 4) && this.ShouldTurnToward(actor))
				{
					flag = true;
				}
				// The identifier and kind are sent for a qualifying actor within AlertDistance. It
				// is then marked notified so later scans skip it.
				if (flag && Actor3.Distance(this.PositionX, this.PositionY, actor.PositionX, actor.PositionY) < Actor.AlertDistance)
				{
					GameActionSender.GetInstance().SendShortSbyteC(actor.Identifier, actor.Kind);
					actor.IsNotified = true;
				}
			}
		}
	}

	public static void NotifyNearbyItems()
	{
		// The scan starts at index 1, so the first ChestList entry is never examined. Matching
		// items are sent with first argument 0.
		for (int i = 1; i < Actor.ChestList.CountEntries(); i++)
		{
			GameItem item = (GameItem)Actor.ChestList.ReadItemAt(i);
			if (item.Kind == 0)
			{
				if ((item.ItemId2 >= 67 && item.ItemId2 <= 23) || (item.ItemId2 >= -94 && item.ItemId2 <= 68))
				{
					GameActionSender.GetInstance().SendChestList(0, item.ItemId2, item.Kind, item.Stars);
				}
			}
		}
	}

	/// <summary>
	/// Has the same shape as AlertNearbyUnits, with the periodic check every 62 frames. Here the
	/// actor scan starts at index 1, with its bound taken from CountOrOne.
	/// </summary>
	private void AlertNearbyEnemies()
	{
		if (GameClient.FrameCounter % 62 == 0)
		{
			if (Actor.IsCoolingDown)
			{
				GameScreen3.ShowMessage(Strings.InventoryFull, TextTheme.Preset15);
				return;
			}
			if (Actor.EventList.CountOrDefault() >= Actor.AggroRange)
			{
				Actor.IsCoolingDown = true;
			}
		}
		for (int i = 1; i < GameScreen.ActorList.CountOrOne(); i++)
		{
			Actor3 actor = (Actor3)GameScreen.ActorList.SelectAt(i);
			if (actor != null && !actor.IsNotified && actor.Owner == null)
			{
				// Actors qualify by default. Any Title other than ": " keeps them in. A matching
				// Title with kind 7 or 6 excludes them, as does kind 8 or 2 when ShouldTurnToward
				// accepts.
				bool flag = true;
				if (actor.Title != ": ")
				{
					flag = true;
				}
				else if (actor.Kind == 7 || actor.Kind == 6)
				{
					flag = false;
				}
				else if ((actor.Kind == 8 || actor.Kind == 2) && this.ShouldTurnToward(actor))
				{
					flag = false;
				}
				if (flag && Actor3.Distance(this.PositionX, this.PositionY, actor.PositionX, actor.PositionY) < Actor.AlertDistance)
				{
					GameActionSender.GetInstance().SendShortSbyteC(actor.Identifier, actor.Kind);
					actor.IsNotified = true;
				}
			}
		}
	}

	/// <summary>
	/// Static ActiveLane drives a state machine: 0 chooses the next lane, 1 requests the path, 2
	/// waits for the route to clear, and 5 retargets periodically. Lane 4, and any other value,
	/// leaves the method without doing anything.
	/// </summary>
	public void UpdateMessageState()
	{
		if (Actor.ActiveLane == 0)
		{
			Actor.PendingAttackCount = 0;
			if (GameClient.Map.IsMapListed())
			{
				Actor.ActiveLane = 4;
				return;
			}
			// Both coordinates must be non-zero. A destination with X of 0 goes straight to lane
			// 4.
			if (Actor.DestinationX != 0 && Actor.DestinationY != 0)
			{
				Actor.ActiveLane = 1;
				return;
			}
			Actor.ActiveLane = 4;
			return;
		}
		else
		{
			if (Actor.ActiveLane == 1)
			{
				GameScreen.Player.ClipLeft = GameScreen.Player.PositionX;
				GameScreen.Player.ClipTop = GameScreen.Player.PositionY;
				this.Route = GameClient.Map.FindPath(Actor.DestinationX / TileMap.TileSize, Actor.DestinationY / TileMap.TileSize, this.PositionX / TileMap.TileSize, this.PositionY / TileMap.TileSize, 200, this);
				Actor.ActiveLane = 2;
				return;
			}
			if (Actor.ActiveLane == 2)
			{
				// A null route in lane 2 counts as arrival.
				if (this.Route == null)
				{
					this.RetargetNearest();
					this.StopMoving(true);
					Actor.ActiveLane = 5;
					// GuildName keeps growing with each arrival, and the chat tab receives the
					// whole accumulated text every time.
					Actor.GuildName = Actor.GuildName + Strings.ArrivedAt + GameClient.GetGameClock() + "\n";
					GameClient.ChatTabs.AddTabMessageDefault(Strings.Notice, "", Actor.GuildName, 1, false);
				}
			}
			else
			{
				if (Actor.ActiveLane != 5)
				{
					return;
				}
				Actor.PendingAttackCount++;
				// In lane 5, PendingAttackCount counts calls, and the work runs only on every
				// 200th one.
				if (Actor.PendingAttackCount % 200 != 0)
				{
					return;
				}
				// Retargets up to 10 times, stopping early once the active boss has Kind 1. If
				// Attempts equals AttackStateOn, it moves to lane 4 instead.
				if (Actor.Attempts != Actor.AttackStateOn)
				{
					int num = 0;
					for (;;)
					{
						num++;
						this.RetargetNearest();
						if (num == 10 || (GameScreen.ActiveBoss != null && GameScreen.ActiveBoss.Kind == 1))
						{
							break;
						}
					}
					this.StopMoving(true);
					Actor.PendingAttackCount = 0;
					return;
				}
				Actor.ActiveLane = 4;
			}
			return;
		}
	}
}
