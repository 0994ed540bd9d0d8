public partial class Actor : ActorBase
{
	public int FrameCounter;
	public static int MinTargetScore;
	public static int BonusPoints;
	public long ElapsedTicks;
	public static short[] PendingInventory;
	public static Occupant[][] ActionSlots;
	public static Occupant[] FrameSet;
	public static short[] TileCodes;
	public const int ThinkInterval = 500;
	public const int FarDistance = 1000;
	public const int MaxCooldown = 1500;
	public static sbyte PhaseLevel;
	public static bool IsEnraged;
	public static int IntroTimer;
	public static int DestinationX;
	public static int DestinationY;
	public int ExitTimer;
	public bool IsExiting;
	public int BlinkTimer;
	public int CooldownTicks;
	public int ReleaseCounter;
	public int AiMode;
	public const sbyte AiModeNone = 0;
	public const sbyte AiModeNormal = 1;
	public const sbyte AiModeSpecial = 2;
	public int MoveMode;
	public const sbyte MoveModeWalk = 0;
	public const sbyte MoveModeSail = 1;
	public const sbyte MoveModeFall = 2;
	public const sbyte MoveModeDash = 3;
	public GameItem FirstBonus;
	public GameItem SecondBonus;
	private int PrimaryTimer;
	private int SecondaryTimer;
	public bool RouteRequested;
	private int NextSlotIndex;
	private int ScanOffset;
	private long lastRetargetTick;
	public int HomeCorner;
	public static long ElapsedTicks2;
	public static long ChaseBaseTime;
	public static long CarryTime;
	public const sbyte RoutineNone = 0;
	public const sbyte RoutineHunt = 1;
	public const sbyte RoutinePickup = 2;
	public const sbyte RoutineReturn = 3;
	public const sbyte RoutineWait = 4;
	public const sbyte RoutineTravel = 5;
	public const sbyte RoutineEvent = 6;
	/// <summary>
	/// Moves the route along one node at a time. It does nothing until the actor is within
	/// Tolerance of the current target on both axes. InputSequence must be non-null here, because
	/// the length check reads it before any null test.
	/// </summary>
	private void AdvanceRoute()
	{
		if (TrigLookup.AbsoluteValueC(PositionX - TargetOffsetX) > Tolerance || TrigLookup.AbsoluteValueC(PositionY - TargetOffsetY) > Tolerance)
		{
			return;
		}
		// Once every node has been used, it clears the route and its run values, so a later call
		// fails the length check until a new sequence is set.
		if (InputIndex > InputSequence.Length - 1)
		{
			InputIndex = 0;
			InputSequence = null;
			InputRunLength = 0;
			InputRunCount = 0;
			return;
		}
		else if (InputIndex == InputSequence.Length - 1 && InputRunLength > 0 && InputRunCount > 0)
		{
			TargetOffsetX = InputRunLength;
			TargetOffsetY = InputRunCount;
		}
		else
		{
			// Each node packs a column in the high byte and a row in the low byte, both read as
			// signed bytes. For example, 0x0305 gives column 3 and row 5. With a TileSize of 16,
			// the target becomes the tile centre at 56, 88.
			sbyte col = (sbyte)(InputSequence[InputIndex] >> 8);
			sbyte row = (sbyte)(InputSequence[InputIndex] & 0xFF);
			TargetOffsetX = col * TileMap.TileSize + TileMap.TileSize / 2;
			TargetOffsetY = row * TileMap.TileSize + TileMap.TileSize / 2;
		}
		// The index advances only after a new target is set, so the next call waits for arrival at
		// that target.
		InputIndex++;
	}
	/// <summary>
	/// Sends one SendChestList request, with a first argument of 0, for every chest item whose Kind
	/// matches. Matching items are not removed from ChestList here.
	/// </summary>
	public static void ReleasePickupsOfKind(sbyte kind)
	{
		for (int i = 0; i < ChestList.CountItems(); i++)
		{
			GameItem item = (GameItem)ChestList.ObtainAt(i);
			if (item.Kind == kind)
			{
				GameActionSender.GetInstance().SendChestList(0, item.ItemId2, item.Kind, item.Stars);
			}
		}
	}
	/// <summary>
	/// Runs one movement step. It first links and refreshes the wake Aura, then moves by velocity
	/// according to MoveMode, then updates animation, bounds and effects in that order.
	/// </summary>
	public void StepMovement(sbyte subStep)
	{
		// It scans again on each call until IsMirrored is set. That happens only on a call that
		// creates the Aura and also finds frame indices and an equipped item; if the Aura already
		// existed, complete stays false.
		if (Aura == null || !Aura.IsMirrored)
		{
			// It looks for the actor whose Identifier equals the MessageId of the first entry in
			// ActiveObjects.
			for (int index = GameScreen.ActorList.CountNullSafe() - 1; index >= 0; index--)
			{
				Actor3 actor = (Actor3)GameScreen.ActorList.LookupAt(index);
				if (ActiveObjects.CountNullSafe() > 0 && ((ItemSlot)ActiveObjects.LookupAt(0)).MessageId == actor.Identifier)
				{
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
			// Any vertical motion resets the Aura's backward flags.
			if (VelocityY != 0)
			{
				Aura.ResetFlagsBackward();
			}
			// MoveMode 2 spawns no smoke. Otherwise smoke comes every 8th and every 6th frame, and
			// also on the random test; the random puff faces 2 when FacingDirection is 0 and faces
			// 0 otherwise.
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
		// Modes 0 and 1 both run the collision check before applying velocity.
		if (MoveMode == 0)
		{
			CheckCollision();
			PositionY += VelocityY;
			PositionX += VelocityX;
		}
		else if (MoveMode == 1)
		{
			CheckCollision();
			PositionY += VelocityY;
			PositionX += VelocityX;
		}
		else if (MoveMode == 2)
		{
			if (subStep == 0)
			{
				CheckCollision();
				PositionY += VelocityY;
				PositionX += VelocityX;
			}
			else
			{
				PositionY += VelocityY;
				PositionX += VelocityX;
				if (VelocityY < 10)
				{
					VelocityY++;
				}
			}
		}
		else if (MoveMode == 3)
		{
			PositionY += VelocityY;
			PositionX += VelocityX;
			if (VelocityX < 4)
			{
				VelocityX++;
			}
		}
		UpdateAnimation();
		UpdateBounds();
		UpdateEffects();
	}
	/// <summary>
	/// Cycles GameScreen.ActiveBoss through ActorList. It turns auto-attack off first, and does
	/// nothing else while ActionState is 3. The first candidate that is not ignored and is within
	/// AlertDistance wins and ends the search.
	/// </summary>
	public void ChooseTarget()
	{
		SetAutoAttack(false);
		if (ActionState == 3)
		{
			return;
		}
		int index = -1;
		// index holds the list position of the current target, or -1 when there is none.
		if (GameScreen.ActiveBoss != null)
		{
			for (int i = 0; i < GameScreen.ActorList.CountItems(); i++)
			{
				if (GameScreen.ActorList.SelectAt(i) == GameScreen.ActiveBoss)
				{
					index = i;
					break;
				}
			}
		}
		if (PkMode == 0)
		{
			// With PkMode 0 and an existing target, the scan starts at that target's own position
			// and accepts only Kind 0 candidates.
			if (index >= 0)
			{
				for (int j = index; j < GameScreen.ActorList.CountOrSentinel(); j++)
				{
					Actor3 candidate = (Actor3)GameScreen.ActorList.PickAt(j);
					if (candidate.Kind == 0 && !IsIgnored(candidate) && Actor3.Distance(candidate.PositionX, candidate.PositionY, PositionX, PositionY) < AlertDistance)
					{
						GameScreen.ActiveBoss = candidate;
						if (!GameClient.IsTouchMode)
						{
							GameClient.MainGameScreen.BottomOrnament = GameScreen.ActiveBoss.PrimaryCommand();
						}
						return;
					}
				}
			}
			else
			{
				index = GameScreen.ActorList.CountPlusOne();
			}
		}
		if (index >= 1)
		{
			// This scan starts at index. Kind 0 candidates are accepted only when PkMode is
			// nonzero.
			for (int k = index; k < GameScreen.ActorList.GetItemCount(); k++)
			{
				Actor3 candidate2 = (Actor3)GameScreen.ActorList.PickAt(k);
				if (!IsIgnored(candidate2) && (PkMode != 0 || candidate2.Kind != 0) && Actor3.Distance(candidate2.PositionX, candidate2.PositionY, PositionX, PositionY) < AlertDistance)
				{
					GameScreen.ActiveBoss = candidate2;
					if (!GameClient.IsTouchMode)
					{
						GameClient.MainGameScreen.BottomOrnament = GameScreen.ActiveBoss.SecondaryCommand();
					}
					return;
				}
			}
		}
		else
		{
			index = GameScreen.ActorList.CountFallback();
		}
		// It wraps around, scanning from position 1 up to just before index with the same filters.
		// A match here uses PrimaryCommand.
		for (int l = 1; l < index; l++)
		{
			Actor3 candidate3 = (Actor3)GameScreen.ActorList.RetrieveAt(l);
			if (IsIgnored(candidate3) || (PkMode == 0 && candidate3.Kind == 0) || Actor3.Distance(candidate3.PositionX, candidate3.PositionY, PositionX, PositionY) >= AlertDistance)
			{
				continue;
			}
			GameScreen.ActiveBoss = candidate3;
			if (!GameClient.IsTouchMode)
			{
				GameClient.MainGameScreen.BottomOrnament = GameScreen.ActiveBoss.PrimaryCommand();
			}
			break;
		}
	}
	/// <summary>
	/// Keeps at most one effect per SkillId. It removes every existing entry with the same id
	/// before appending the new one, and calls SetFlagForKind once for each removal.
	/// </summary>
	public override void AttachToTrack(SkillEffect effect)
	{
		for (int i = 0; i < Effects.CountNullSafe(); i++)
		{
			if (((SkillEffect)Effects.LookupAt(i)).SkillId == effect.SkillId)
			{
				Effects.DeleteSlot(i);
				SetFlagForKind(effect.SkillId);
				// Stepping back after DeleteSlot means the entry that moved into slot i is checked
				// as well.
				i--;
			}
		}
		effect.PositionByOwner(this);
		Effects.PushBack(effect);
		// The router is queued as the pending action. Its TemplateId, together with the effect's
		// LifeSpan, then drives SetSpeciesStats.
		PacketRouter router = new PacketRouter(effect.Grade, effect.SkillId, 1000);
		GameScreen.ActionQueueRef.ReplacePendingAction(router);
		SetSpeciesStats(router.TemplateId, effect.LifeSpan, true, 0);
	}
	/// <summary>
	/// While LastRoutine is nonzero, MaxBonus counts down once per call. When it reaches 0 or less,
	/// one SendSbyteU(1) is sent and the count reloads to 100. Starting from 100, a send therefore
	/// happens once every 101 calls.
	/// </summary>
	private void TickPowerTimer()
	{
		if (LastRoutine != 0)
		{
			if (MaxBonus <= 0)
			{
				GameActionSender.GetInstance().SendSbyteU(1);
				MaxBonus = 100;
			}
			else
			{
				MaxBonus--;
			}
		}
	}
	public void ResetPickupState(short itemId)
	{
		// Disables every kind 10 entry whose ItemId2 matches, not just the first one found.
		for (int i = 0; i < GameScreen3.EffectList.CountOrSentinel(); i++)
		{
			GameItem item = (GameItem)GameScreen3.EffectList.PickAt(i);
			if (item.Kind == 10 && item.ItemId2 == itemId)
			{
				item.Enabled = false;
			}
		}
	}
	/// <summary>
	/// Sets the velocity for direction 0 (negative X), 2 (positive X), 1 (negative Y) and 3
	/// (positive Y). Any other value leaves the state unchanged. Cases 1 and 3 leave NextState as
	/// it was.
	/// </summary>
	private void SetMoveMode(int direction)
	{
		switch (direction)
		{
		case 0:
			ActionState = 1;
			NextState = 0;
			VelocityX = -Tolerance;
			VelocityY = 0;
			break;
		case 2:
			ActionState = 0;
			NextState = 1;
			VelocityX = Tolerance;
			VelocityY = 0;
			break;
		case 1:
			ActionState = 0;
			// On map type 5, upward motion uses VerticalSpeed in place of Tolerance. On map type
			// 6, downward motion does the same.
			if (TileMap.MapType == 5)
			{
				VelocityY = -VerticalSpeed;
			}
			else
			{
				VelocityY = -Tolerance;
			}
			VelocityX = 0;
			break;
		case 3:
			ActionState = 1;
			if (TileMap.MapType == 6)
			{
				VelocityY = VerticalSpeed;
			}
			else
			{
				VelocityY = Tolerance;
			}
			VelocityX = 0;
			break;
		}
	}
	public static bool CanEnterTile(sbyte kind)
	{
		return true;
	}
	public void ApplyFrameAt(int slotIndex)
	{
		// ActiveGroup selects the row of ActionSlots. slotIndex must be within that row.
		Occupant slot = ActionSlots[ActiveGroup][slotIndex];
		RefreshSlot(slotIndex, slot);
	}
	/// <summary>
	/// Decides whether another actor counts as passable. The checks run in order and the first one
	/// that decides returns. If no rule decides, the result is true.
	/// </summary>
	public bool CanPassThrough(Actor3 other)
	{
		if (other == null || other.IsDead || other.ActionState == 3)
		{
			return true;
		}
		if (GameClient.Map.IsMapListed())
		{
			return true;
		}
		if (other.Kind == 1)
		{
			if (other.IsAttackable() && PkMode == other.PkMode)
			{
				return true;
			}
		}
		else
		{
			// A Kind 4 actor always blocks, unless one of the earlier checks has already let it
			// through.
			if (other.Kind == 4)
			{
				return false;
			}
			// Faction rules apply only when this actor has a faction, meaning Faction is not -1.
			// An actor of the same faction that is owned by this one passes.
			if (Faction != -1)
			{
				if (other.Faction == Faction && other.OwnerId == Identifier)
				{
					return true;
				}
				if (Faction == 0 || Faction == 0)
				{
					if (other.Faction == 8)
					{
						return false;
					}
				}
				else if (Faction == 1 && other.Faction != -1)
				{
					return false;
				}
			}
			// Actors below MinTargetScore pass whatever their PK state.
			if (other.Level < MinTargetScore)
			{
				return true;
			}
			if (PkMode == 0)
			{
				return false;
			}
			if (other.PkMode == 0)
			{
				return true;
			}
			if (other.PkMode == 1)
			{
				return true;
			}
			if (PkMode == 7 && other.PkMode >= 1)
			{
				return true;
			}
			if (PkMode == 2 && !HasSameSpecies(other) && other.PkMode >= 1)
			{
				return true;
			}
			// From PkMode 5 upward, an actor in a different nonnegative mode blocks, unless its
			// Stance is 5 or 6.
			if (PkMode >= 5 && other.PkMode >= 0 && other.PkMode != PkMode && other.Stance != 5 && other.Stance != 6)
			{
				return false;
			}
		}
		return true;
	}
	public void ApplyFrame(int slotIndex)
	{
		Occupant slot = ActionSlots[ActiveGroup][slotIndex];
		RefreshSlot(slotIndex, slot);
	}
	public static void ReleaseFruitPickups()
	{
		for (int i = 0; i < ChestList.CountNullSafe(); i++)
		{
			GameItem item = (GameItem)ChestList.ReadItemAt(i);
			// Sends a request with a first argument of 3 for each kind 3 chest item whose ItemId2
			// lies in the listed ranges.
			if (item.Kind == 3 && ((item.ItemId2 >= 108 && item.ItemId2 <= -123) || (item.ItemId2 >= -194 && item.ItemId2 <= 126)))
			{
				GameActionSender.GetInstance().SendChestList(3, item.ItemId2, item.Kind, item.Stars);
			}
		}
	}
	/// <summary>
	/// A link takes precedence over an item. If both are null, the slot is left as it is. The
	/// screen refresh still runs on every map type except 4.
	/// </summary>
	public static void SetPickupSprite(int slotIndex, SpawnInfo link, GameItem item)
	{
		if (link != null)
		{
			ActionSlots[ActiveGroup][slotIndex].AttachLinkOnTwo(link, link.ImageId);
		}
		else if (item != null)
		{
			ActionSlots[ActiveGroup][slotIndex].AttachTerminal(item);
		}
		if (TileMap.MapType != 4)
		{
			GameClient.MainGameScreen.Refresh();
		}
	}
	public static void OnTileEvent(CustomGuiRenderer renderer, int x, int y)
	{
	}
	/// <summary>
	/// BonusCooldown is read in thousandths. For example, a value of 200 with 250 gives 200 +
	/// 50000/1000 = 250. Integer division truncates, so 3 with 333 stays 3.
	/// </summary>
	public int ScaleForSpeed(int value)
	{
		return value + value * BonusCooldown / 1000;
	}
	/// <summary>
	/// Returns false only when this actor has a Mount and the other actor does not.
	/// </summary>
	private bool SameTarget(Actor3 other)
	{
		if (Mount == null)
		{
			return true;
		}
		if (other.Mount == null)
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// Compares a whole-number percentage with a menu threshold. Hp 30 of MaxHp 120 is 25%, so the
	/// item is used when the threshold is 25 or more. MaxHp and MaxBudget must be nonzero.
	/// </summary>
	private bool ShouldUseBonus(sbyte kind)
	{
		switch (kind)
		{
		case 1:
			// On maps 986 and 985, kind 1 is never used.
			if (GameClient.Map.Active == 986 || GameClient.Map.Active == 985)
			{
				return false;
			}
			if (HitPoints * 100 / MaxHp <= GameMenuPanel.ZeroPageValue)
			{
				return true;
			}
			break;
		case 2:
			if (ScoreBudget * 100 / MaxBudget <= GameMenuPanel.OnePageValue)
			{
				return true;
			}
			break;
		}
		// Kinds other than 1 and 2 return false.
		return false;
	}
	public static void ReleaseBonusPickups()
	{
		// Sends a request with a first argument of 1 for each kind 4 item in the listed ItemId2
		// ranges. Note that this loop starts at position 1.
		for (int i = 1; i < ChestList.CountPlusOne(); i++)
		{
			GameItem item = (GameItem)ChestList.GetEntryAt(i);
			if (item.Kind == 4 && ((item.ItemId2 >= 60 && item.ItemId2 <= 23) || (item.ItemId2 >= -38 && item.ItemId2 <= 143)))
			{
				GameActionSender.GetInstance().SendChestList(1, item.ItemId2, item.Kind, item.Stars);
			}
		}
	}
	public bool ContainsCode(short code)
	{
		// A linear search on Priority. It returns false when BattleEffects is empty.
		for (int i = 0; i < BattleEffects.CountNullSafe(); i++)
		{
			if (((BattleEffect)BattleEffects.LookupAt(i)).Priority == code)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Called once per tick. The two bonus timers advance even while the actor is disabled.
	/// </summary>
	public void UpdateThinking()
	{
		PrimaryTimer++;
		SecondaryTimer++;
		// When the actor is in ActionState 4, has no hit points or is frozen, pending automation
		// is cancelled and nothing else runs.
		if (ActionState == 4 || HitPoints <= 0 || IsFrozen)
		{
			CancelAutoActions(false);
			return;
		}
		if (AllowAutoPath)
		{
			if (ShouldUseBonus(1))
			{
				// The cached item is looked up again when it is missing, has no Stars left, or
				// after 500 ticks. The timer restarts only when a lookup happens.
				if (FirstBonus == null || FirstBonus.Stars <= 0 || PrimaryTimer >= 500)
				{
					FirstBonus = FindBestTrap(1);
					PrimaryTimer = 0;
				}
				if (FirstBonus != null && FirstBonus.Stars > 0)
				{
					FirstBonus.OnUse();
				}
			}
			if (ShouldUseBonus(2))
			{
				if (SecondBonus == null || SecondBonus.Stars <= 0 || SecondaryTimer >= 500)
				{
					SecondBonus = FindBestTrap(2);
					SecondaryTimer = 0;
				}
				if (SecondBonus != null && SecondBonus.Stars > 0)
				{
					SecondBonus.OnUse();
				}
			}
		}
		if (!AutomationController.GetSharedInstance().FollowerUnit.IsActive && Attempts >= 1 && ActionState != 2 && GameScreen3.IsMenuExpanded)
		{
			// It passes true only when Attempts is exactly 2.
			UpdateAutoSkill(Attempts == 2);
			// While RoutineState is 1, the nearest target is searched for on frames where the
			// counter modulo 5 is 1, so once in every 5 frames.
			if (RoutineState == 1 && PageMenuScreen.ItemRows != null && GameClient.FrameCounter % 5 == 1)
			{
				SelectNearestTarget();
			}
		}
		if (AllowAutoSkill)
		{
			TriggerPendingEvents();
		}
	}
	/// <summary>
	/// Setting the target to the current position lets the next AdvanceRoute call pass its arrival
	/// check and move straight to the first node.
	/// </summary>
	public override void BeginPath()
	{
		TargetOffsetX = PositionX;
		TargetOffsetY = PositionY;
		int goalX = GoalX;
		int goalY = GoalY;
		// Pixel positions become tile indices by integer division. FindPath receives the goal tile
		// first, then the current tile, with a limit of 20.
		InputSequence = GameClient.Map.FindPath(goalX / TileMap.TileSize, goalY / TileMap.TileSize, PositionX / TileMap.TileSize, PositionY / TileMap.TileSize, 20, this);
		InputIndex = 0;
		// If no path is found, or the path is longer than 20 nodes, the actor is placed directly
		// at the goal.
		if (InputSequence == null || InputSequence.Length > 20)
		{
			InputSequence = null;
			PositionX = GoalX;
			PositionY = GoalY;
		}
	}
	/// <summary>
	/// Sets the screen's left, right and bottom ornaments to match MapState and the input mode.
	/// Each value is compared before it is written. MapState values other than 0 and 1 change
	/// nothing.
	/// </summary>
	public void UpdateTargetSelection()
	{
		if (GameScreen.MapState == 0)
		{
			if (GameClient.CurrentScreen != GameClient.MainGameScreen)
			{
				return;
			}
			if (TileMap.MapType == 3)
			{
				if (GameClient.MainGameScreen.LeftOrnament != GameClient.MainGameScreen.Overlay || GameClient.MainGameScreen.RightOrnament != GameClient.MainGameScreen.Banner)
				{
					GameClient.MainGameScreen.LeftOrnament = GameClient.MainGameScreen.Overlay;
					GameClient.MainGameScreen.RightOrnament = GameClient.MainGameScreen.Banner;
					PendingCommand = 0;
				}
			}
			else if (ActionState == 4)
			{
				if (!CanUseBonus())
				{
					return;
				}
				if (!GameClient.IsTouchMode)
				{
					if (GameClient.MainGameScreen.LeftOrnament != GameClient.MainGameScreen.Foreground)
					{
						GameClient.MainGameScreen.LeftOrnament = GameClient.MainGameScreen.Foreground;
					}
				}
				else
				{
					// In touch mode, Foreground is realigned only on the call that switches
					// BottomOrnament to it. The early return stops it being realigned on every
					// later call.
					if (GameClient.MainGameScreen.BottomOrnament == GameClient.MainGameScreen.Foreground)
					{
						return;
					}
					GameClient.MainGameScreen.BottomOrnament = GameClient.MainGameScreen.Foreground;
					GameClient.MainGameScreen.Foreground = FrameRenderer.AlignPosition(GameClient.MainGameScreen.Foreground, 0);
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
				}
			}
			else if (GameClient.MainGameScreen.BottomOrnament == GameClient.MainGameScreen.Foreground || GameClient.MainGameScreen.BottomOrnament == GameClient.MainGameScreen.Menu)
			{
				GameClient.MainGameScreen.BottomOrnament = null;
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
	public bool CanUseBonus()
	{
		// Bonus use is off on map types 1, 2, 10 and 11.
		if (TileMap.MapType == 1 || TileMap.MapType == 2 || TileMap.MapType == 10 || TileMap.MapType == 11)
		{
			return false;
		}
		return true;
	}
}
