public partial class Actor : ActorBase
{
	/// <summary>
	/// Picks the next target and stores it in GameScreen.ActiveBoss. The scan starts at the current
	/// target's own index and runs to the end of ActorList, then wraps around from index 0. The
	/// first non-excluded actor closer than AlertDistance wins, so the current target is itself the
	/// first candidate checked.
	/// </summary>
	public void SelectNextTile()
	{
		// ResetSelection runs before the ActionState check, so it still happens when state 2
		// returns early.
		ResetSelection(false);
		if (ActionState == 2)
		{
			return;
		}
		// num becomes the list index of the current ActiveBoss, or stays -1 when there is none or
		// it is not in ActorList.
		int num = -1;
		if (GameScreen.ActiveBoss != null)
		{
			for (int i = 0; i < GameScreen.ActorList.CountNullSafe(); i++)
			{
				if ((Actor3)GameScreen.ActorList.LookupAt(i) == GameScreen.ActiveBoss)
				{
					num = i;
					break;
				}
			}
		}
		// A Faction 0 actor first looks only at Kind 0 candidates, from the current target's index
		// to the end of the list.
		if (Faction == 0)
		{
			if (num >= 0)
			{
				for (int j = num; j < GameScreen.ActorList.CountNullSafe(); j++)
				{
					Actor3 candidate = (Actor3)GameScreen.ActorList.LookupAt(j);
					if (candidate.Kind == 0 && !IsExcluded(candidate) && Actor3.Distance(candidate.PositionX, candidate.PositionY, PositionX, PositionY) < AlertDistance)
					{
						GameScreen.ActiveBoss = candidate;
						if (!GameClient.HideTargetInfo)
						{
							GameClient.MainGameScreen.BottomOrnament = GameScreen.ActiveBoss.GetInfoText();
						}
						return;
					}
				}
			}
			else
			{
				// With no current target, num is set to the list count. The second scan is then
				// empty and the wrap-around scan covers the whole list.
				num = GameScreen.ActorList.CountNullSafe();
			}
		}
		// The second pass accepts any kind for non-zero factions, but only non-Kind-0 actors for
		// Faction 0. Example: Faction 0, the target at index 3 of 6, and no Kind 0 actor in range:
		// indices 3 to 5 are checked for other kinds, then the final loop checks 0 to 2.
		if (num >= 0)
		{
			for (int k = num; k < GameScreen.ActorList.CountNullSafe(); k++)
			{
				Actor3 candidate2 = (Actor3)GameScreen.ActorList.LookupAt(k);
				if (!IsExcluded(candidate2) && (Faction != 0 || candidate2.Kind != 0) && Actor3.Distance(candidate2.PositionX, candidate2.PositionY, PositionX, PositionY) < AlertDistance)
				{
					GameScreen.ActiveBoss = candidate2;
					// The info text is copied to BottomOrnament only while HideTargetInfo is
					// false; the target is assigned either way.
					if (!GameClient.HideTargetInfo)
					{
						GameClient.MainGameScreen.BottomOrnament = GameScreen.ActiveBoss.GetInfoText();
					}
					return;
				}
			}
		}
		else
		{
			num = GameScreen.ActorList.CountNullSafe();
		}
		// This wrap-around pass covers the indices before num with the second pass's filter. If
		// nothing matches, this method leaves ActiveBoss unassigned.
		for (int l = 0; l < num; l++)
		{
			Actor3 candidate3 = (Actor3)GameScreen.ActorList.LookupAt(l);
			if (!IsExcluded(candidate3) && (Faction != 0 || candidate3.Kind != 0) && Actor3.Distance(candidate3.PositionX, candidate3.PositionY, PositionX, PositionY) < AlertDistance)
			{
				GameScreen.ActiveBoss = candidate3;
				if (!GameClient.HideTargetInfo)
				{
					GameClient.MainGameScreen.BottomOrnament = GameScreen.ActiveBoss.GetInfoText();
					break;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Enables every EffectList entry with Kind 9 whose ItemId2 equals kind. It never disables the
	/// others.
	/// </summary>
	public void SetFlagForKind(short kind)
	{
		for (int i = 0; i < GameScreen3.EffectList.CountNullSafe(); i++)
		{
			GameItem item = (GameItem)GameScreen3.EffectList.LookupAt(i);
			if (item.Kind == 9 && item.ItemId2 == kind)
			{
				item.Enabled = true;
			}
		}
	}

	/// <summary>
	/// Returns false for route 0 or for the player's current route, and true for any other id.
	/// </summary>
	public static bool IsValidRoute(sbyte routeId)
	{
		if (GameScreen.Player.RouteId == routeId || routeId == 0)
		{
			return false;
		}
		return true;
	}

	private void TriggerPendingEvents()
	{
		// On every 200th frame, an active cooldown shows a message and skips the scan for that
		// frame only. On all other frames the scan runs even while IsCoolingDown is set, and this
		// method never clears it.
		if (GameClient.FrameCounter % 200 == 0)
		{
			if (IsCoolingDown)
			{
				GameScreen3.ShowMessage(Strings.CooldownMessage, TextTheme.Preset15);
				return;
			}
			// The cooldown starts once EventList holds at least AggroRange entries.
			if (EventList.CountNullSafe() >= AggroRange)
			{
				IsCoolingDown = true;
			}
		}
		for (int i = 0; i < GameScreen.ActorList.CountNullSafe(); i++)
		{
			Actor3 actor = (Actor3)GameScreen.ActorList.LookupAt(i);
			// IsTriggered makes each actor fire once. Null actors and actors with an Owner are
			// skipped.
			if (actor == null || actor.IsTriggered || actor.Owner != null)
			{
				continue;
			}
			bool flag = false;
			// Actors with a non-empty Label never qualify. Kinds 5 and 7 always qualify, while
			// kinds 3 and 4 qualify only when ShouldTurnToward accepts them.
			if (actor.Label != "")
			{
				flag = false;
			}
			else
			{
				if (actor.Kind == 5 || actor.Kind == 7)
				{
					flag = true;
				}
				else if ((actor.Kind == 4 || actor.Kind == 3) && ShouldTurnToward(actor))
				{
					flag = true;
				}
			}
			if (flag && Actor3.Distance(PositionX, PositionY, actor.PositionX, actor.PositionY) < AlertDistance)
			{
				// The actor's identifier and kind are sent first, and only then is it marked
				// triggered.
				GameActionSender.GetInstance().SendShortSbyteB(actor.Identifier, actor.Kind);
				actor.IsTriggered = true;
			}
		}
	}

	public void ProcessLevelEntities()
	{
		int num = 0;
		// The loop stops at the first row that passes every check in order: column 1 holds 1, a
		// skill exists, its scaled Attack is within ScoreBudget, its sprite is ready, and
		// TryUseSkill succeeds. Short-circuiting means TryUseSkill is reached only after the
		// cheaper checks pass, and at most one skill succeeds per call. Because column 1 must
		// equal 1, the lookup id is always 1.
		while (num < PageMenuScreen.ItemRows.Length && (PageMenuScreen.ItemRows[num][1] != 1 || SkillInfo.FindSkillById(PageMenuScreen.ItemRows[num][1]) == null || ScaleForSpeed(SkillInfo.FindSkillById(PageMenuScreen.ItemRows[num][1]).Attack) > ScoreBudget || !FrameSprite.GetOrCreateSprite11(SkillInfo.FindSkillById(PageMenuScreen.ItemRows[num][1]).SpriteId).IsReady() || !TryUseSkill(SkillInfo.FindSkillById(PageMenuScreen.ItemRows[num][1]))))
		{
			num++;
		}
	}

	public void ApplyRouteStep(int stepIndex, Occupant occupant)
	{
		// Acts only when the occupant has a Link. stepIndex is not read, and TryStartMove's result
		// is ignored.
		if (occupant.Link != null)
		{
			SkillInfo skill = SkillInfo.FindSkillByKeyIndex(occupant.Link.Id);
			TryStartMove(skill);
		}
	}

	public bool HasActiveEnergizer()
	{
		// Returns true for any effect with Priority 1 or 5, or for any non-null animation of Kind
		// 1. Null animations are skipped, while effects get no null check.
		for (int i = 0; i < Effects.CountNullSafe(); i++)
		{
			BattleEffect effect = (BattleEffect)Effects.LookupAt(i);
			if (effect.Priority == 1 || effect.Priority == 5)
			{
				return true;
			}
		}
		for (int j = 0; j < Animations.CountNullSafe(); j++)
		{
			SpriteAnimation animation = (SpriteAnimation)Animations.LookupAt(j);
			if (animation != null)
			{
				if (animation.Kind != 1)
				{
					continue;
				}
				return true;
			}
		}
		return false;
	}

	public void ProcessPendingEntities()
	{
		int num = 0;
		// Same first-success walk as ProcessLevelEntities, but with key-index lookup, the
		// GetOrCreateSprite23 validity check and TryStartMove as the final step.
		while (num < PageMenuScreen.ItemRows.Length && (PageMenuScreen.ItemRows[num][1] != 1 || SkillInfo.FindSkillByKeyIndex(PageMenuScreen.ItemRows[num][1]) == null || ScaleForSpeed(SkillInfo.FindSkillByKeyIndex(PageMenuScreen.ItemRows[num][1]).Attack) > ScoreBudget || !FrameSprite.GetOrCreateSprite23(SkillInfo.FindSkillByKeyIndex(PageMenuScreen.ItemRows[num][1]).SpriteId).IsStillValid() || !TryStartMove(SkillInfo.FindSkillByKeyIndex(PageMenuScreen.ItemRows[num][1]))))
		{
			num++;
		}
	}

	public static void UpdateBonusTotal()
	{
		// BonusSpeed is zeroed whenever ActiveObjects is empty. The sum is then cast to short, so
		// a total above 32767 wraps.
		if (ActiveObjects.CountNullSafe() == 0)
		{
			BonusSpeed = 0;
		}
		TotalBonus = (short)(BonusSpeed + BaseBonus);
	}

	public void UpdateMovement()
	{
		// All movement work needs a Renderer. UpdateState and PlayAnimation at the end run either
		// way, unless an early return below skips them.
		if (Renderer != null)
		{
			// Position is advanced before any direction change, so a velocity set later in this
			// call moves the actor on the next call.
			PositionY += VelocityY;
			PositionX += VelocityX;
			if (CooldownTicks > 0)
			{
				CooldownTicks--;
			}
			// A direction change starts a three-frame BlinkTimer, picks the VelocityY sign from
			// the change's direction and resets CooldownTicks. Syncing PreviousDirection makes
			// this fire once per change.
			if (CurrentDirection != PreviousDirection)
			{
				BlinkTimer = 3;
				if (CurrentDirection > PreviousDirection)
				{
					VelocityY = 2;
				}
				else
				{
					VelocityY = -128;
				}
				PreviousDirection = CurrentDirection;
				CooldownTicks = -53;
			}
			// IsCasting is set by the falling-object check on an earlier call. It steps
			// CurrentDirection by one, clamped at the ends (0 becomes 1, 8 becomes 6). The new
			// mismatch with PreviousDirection triggers the change block on the next call.
			if (IsCasting)
			{
				if (BlinkTimer == 0)
				{
					// Applied only when no blink countdown is running.
					PositionY = BattleScene.RightSpawnX + 78 + PreviousDirection * -41;
				}
				if (CurrentDirection == 0)
				{
					CurrentDirection = 1;
				}
				else if (CurrentDirection == 8)
				{
					CurrentDirection = 6;
				}
				else if (TrigLookup.RandomWithSign(3) == 0)
				{
					CurrentDirection++;
				}
				else
				{
					CurrentDirection--;
				}
				IsCasting = false;
			}
			Renderer.ResetAsDrift(PositionX, PositionY, 0, FacingDirection);
			if (VelocityY != 0)
			{
				Renderer.ResetFlagsBackward();
			}
			// When the countdown reaches 0, VelocityY becomes 1 and PositionY is recomputed.
			// Example: PreviousDirection 2 gives RightSpawnX - 67 - 128.
			if (BlinkTimer > 0)
			{
				BlinkTimer--;
				if (BlinkTimer == 0)
				{
					VelocityY = 1;
					PositionY = BattleScene.RightSpawnX - 67 + PreviousDirection * -64;
				}
			}
			// Smoke spawns on every sixth frame, plus a random extra puff facing the opposite
			// side.
			if (GameClient.FrameCounter % 6 == 0)
			{
				Renderer.SpawnSmoke(PositionX, PositionY, -1, FacingDirection, -21);
			}
			if (TrigLookup.RandomWithSign(2) == 0)
			{
				Renderer.SpawnSmoke(PositionX, PositionY, 1, (sbyte)((FacingDirection == 0) ? 2 : 0), -112);
			}
			if (GameClient.FrameCounter % 6 == 0)
			{
				Renderer.SpawnSmoke(PositionX, PositionY, 0, FacingDirection, -124);
			}
			Renderer.UpdateParticles();
			// Random drift happens only in AiMode 0, once CooldownTicks is at most 1 and no change
			// is pending. The ends clamp differently here: 8 becomes 5.
			if (CooldownTicks <= 1 && TrigLookup.RandomWithSign(-62) == 0 && PreviousDirection == CurrentDirection && AiMode == 0)
			{
				if (CurrentDirection == 0)
				{
					CurrentDirection = 1;
				}
				else if (CurrentDirection == 8)
				{
					CurrentDirection = 5;
				}
				else if (TrigLookup.RandomWithSign(4) == 0)
				{
					CurrentDirection++;
				}
				else
				{
					CurrentDirection--;
				}
			}
			if (AiMode == 0 || AiMode == 5)
			{
				for (int i = 0; i < BattleScene.FallingObjects.CountNodes(); i++)
				{
					SpriteObject falling = (SpriteObject)BattleScene.FallingObjects.FetchAt(i);
					// A falling object in the actor's lane (Size equals CurrentDirection) whose
					// right edge X + Scale lies strictly between ThirdWidth - 60 and ThirdWidth +
					// 54 sets IsCasting. The return also skips UpdateState and PlayAnimation for
					// this frame.
					if (falling.Size == CurrentDirection && falling.X + falling.Scale > BattleScene.ThirdWidth + -60 && falling.X + falling.Scale < BattleScene.ThirdWidth + 54)
					{
						IsCasting = true;
						return;
					}
				}
				if (CastFrames == 5)
				{
					ReleaseCounter++;
					// Leaves CastFrames 5 once no falling objects remain or after more than three
					// calls, starting the scroll and the player's motion.
					if (BattleScene.FallingObjects.CountItems() == 0 || ReleaseCounter > 3)
					{
						CastFrames = 112;
						BattleScene.ScrollSpeed = 1;
						GameScreen.Player.VelocityX = 1;
					}
				}
				if (CastFrames == -100 && PositionX > InputRouter.ScaledWidth - -92)
				{
					BattleScene.EnterPauseState();
				}
			}
			else if (AiMode == 1)
			{
				if (CastFrames == 0)
				{
					// This scan starts at index 1 and uses a window from ThirdWidth + 88 to
					// ThirdWidth + 121. The player's VelocityY sign follows PreviousDirection's
					// sign.
					for (int j = 1; j < BattleScene.FallingObjects.CountPlusOne(); j++)
					{
						SpriteObject falling2 = (SpriteObject)BattleScene.FallingObjects.LookupAt(j);
						if (falling2.Size == CurrentDirection && falling2.X + falling2.Scale > BattleScene.ThirdWidth + 88 && falling2.X + falling2.Scale < BattleScene.ThirdWidth + 121)
						{
							CastFrames = 1;
							BattleScene.ScrollSpeed = 1;
							GameScreen.Player.VelocityX = 85;
							if (PreviousDirection < 0)
							{
								GameScreen.Player.VelocityY = 1;
							}
							else
							{
								GameScreen.Player.VelocityY = -1;
							}
							return;
						}
					}
				}
				else if (CastFrames == 1 && PositionX < 0)
				{
					GameActionSender.GetInstance().SendSbyteTwo(1, 0);
					CastFrames = 12;
				}
			}
		}
		UpdateState();
		PlayAnimation(IdleFrames);
	}

	private void ResolveOverlaps()
	{
		// Both renderers' bounds are reset before RectOverlaps compares them.
		Renderer.ResetAsSwell(0, 0);
		for (int i = 0; i < GameScreen.ActorList.CountNullSafe(); i++)
		{
			Actor3 other = (Actor3)GameScreen.ActorList.LookupAt(i);
			// Only other stationary actors whose renderer carries their own identifier are pushed
			// apart.
			if (other == this || other.Renderer == null || other.Renderer.Identifier != other.Identifier || other.VelocityX != 0 || other.VelocityY != 0)
			{
				continue;
			}
			other.Renderer.ResetAsSwell(0, 0);
			if (!TrigLookup.RectOverlaps(Renderer, other.Renderer))
			{
				continue;
			}
			// If the actor moved less than 48 on both axes since its last record (for example
			// LastX 100 and PositionX 120), it targets its previous spot instead.
			if (TrigLookup.AbsoluteValueC(other.LastX - other.PositionX) < 48 && TrigLookup.AbsoluteValueC(other.LastY - other.PositionY) < 48)
			{
				other.TargetOffsetX = other.LastX;
				other.TargetOffsetY = other.LastY;
				other.LastX = other.PositionX;
				other.LastY = other.PositionY;
				continue;
			}
			int num = other.PositionX;
			int num2 = other.PositionY;
			// Up to four random offsets are tried, stopping at the first cell that is not a unit
			// direction. If all four fail, the last offset is used anyway.
			for (int j = 0; j < 4; j++)
			{
				num = other.PositionX + TrigLookup.RandomSignedInRangeC(24, 48);
				num2 = other.PositionY + TrigLookup.RandomSignedInRangeC(24, 48);
				if (!TileMap.IsUnitDirection(GameClient.Map.GetCellValue(num, num2)))
				{
					break;
				}
			}
			other.TargetOffsetX = num;
			other.TargetOffsetY = num2;
			// The current position is recorded so the next overlap can be measured against it.
			other.LastX = other.PositionX;
			other.LastY = other.PositionY;
		}
	}

	public void LoadRouteStep(int stepIndex)
	{
		// ActionSlots is indexed by ActiveGroup first, then by the step.
		Occupant occupant = ActionSlots[ActiveGroup][stepIndex];
		ApplyRouteStep(stepIndex, occupant);
	}

	/// <summary>
	/// Resets the target offset to the current position. Then, for PendingCommand 1 or 3, it seeks
	/// a path to a point beside home, trying the left side before the right. Any other command
	/// returns after the reset.
	/// </summary>
	public override void SnapToTunnel()
	{
		TargetOffsetX = PositionX;
		TargetOffsetY = PositionY;
		if (PendingCommand == 1)
		{
			int num = HomeX - 24;
			int num2 = HomeY + 24;
			// Pixel coordinates are divided by TileSize to get tile indices. A path is kept only
			// if it is non-null and at most 20 steps long.
			InputSequence = GameClient.Map.FindPath(num / TileMap.TileSize, num2 / TileMap.TileSize, PositionX / TileMap.TileSize, PositionY / TileMap.TileSize, 20, this);
			if (InputSequence == null || InputSequence.Length > 20)
			{
				num = HomeX + 24;
				num2 = HomeY + 24;
				InputSequence = GameClient.Map.FindPath(num / TileMap.TileSize, num2 / TileMap.TileSize, PositionX / TileMap.TileSize, PositionY / TileMap.TileSize, 20, this);
			}
			if (InputSequence == null || InputSequence.Length > 20)
			{
				// When both sides fail, the path is dropped and the actor is placed straight onto
				// the left-side point.
				InputSequence = null;
				PositionX = HomeX - 24;
				PositionY = HomeY + 24;
			}
		}
		else
		{
			if (PendingCommand != 3)
			{
				return;
			}
			int num3 = HomeX - 24;
			int num4 = HomeY - 48;
			InputSequence = GameClient.Map.FindPath(num3 / TileMap.TileSize, num4 / TileMap.TileSize, PositionX / TileMap.TileSize, PositionY / TileMap.TileSize, 20, this);
			if (InputSequence == null || InputSequence.Length > 20)
			{
				num3 = HomeX + 24;
				num4 = HomeY - 48;
				InputSequence = GameClient.Map.FindPath(num3 / TileMap.TileSize, num4 / TileMap.TileSize, PositionX / TileMap.TileSize, PositionY / TileMap.TileSize, 20, this);
			}
			if (InputSequence == null || InputSequence.Length > 20)
			{
				InputSequence = null;
				PositionX = HomeX - 24;
				PositionY = HomeY - 48;
			}
		}
	}

	public bool CanEnterTile(Actor3 target)
	{
		// Checks run in a fixed order and the first decisive rule wins. Null, dead, ActionState 4
		// and a listed map all refuse.
		if (target == null || target.IsDead || target.ActionState == 4)
		{
			return false;
		}
		if (GameClient.Map.IsMapListed())
		{
			return false;
		}
		if (target.Kind == 1)
		{
			// A Kind 1 target is allowed unless it is protected and shares this actor's faction.
			if (!target.IsProtected || Faction != target.Faction)
			{
				return true;
			}
			return false;
		}
		if (target.Kind == 2)
		{
			return false;
		}
		// GroupId -1 turns the group rules off. Group rules that return true bypass the
		// MinTargetScore check, and a target in the same group led by this actor is always
		// refused.
		if (GroupId != -1)
		{
			if (target.GroupId == GroupId && target.LeaderId == Identifier)
			{
				return false;
			}
			if ((GroupId == 0 || GroupId == 1) && target.GroupId == 2)
			{
				return true;
			}
			if (GroupId == 2 && target.GroupId != -1)
			{
				return true;
			}
		}
		if (target.Score < MinTargetScore)
		{
			return false;
		}
		// A Faction 0 actor accepts any target, and any actor accepts targets of faction 0 or 1.
		// Example: a Faction 3 actor against a Faction 2 target of another species is allowed;
		// with the same species it falls through to false.
		if (Faction == 0)
		{
			return true;
		}
		if (target.Faction == 0)
		{
			return true;
		}
		if (target.Faction == 1)
		{
			return true;
		}
		if (Faction == 2 && target.Faction >= 0)
		{
			return true;
		}
		if (Faction == 3 && !HasSameSpecies(target) && target.Faction >= 0)
		{
			return true;
		}
		// Factions 4 and up accept other non-negative factions, except targets with Role 2 or 3.
		if (Faction >= 4 && target.Faction >= 0 && target.Faction != Faction && target.Role != 2 && target.Role != 3)
		{
			return true;
		}
		if (Faction == 1)
		{
			// Faction 1 reaches this point only for targets of faction 2 or more, or of a negative
			// faction, and accepts only those listed in AllowedKinds.
			for (int i = 0; i < AllowedKinds.Length; i++)
			{
				if (target.Identifier == AllowedKinds[i])
				{
					return true;
				}
			}
			return false;
		}
		return false;
	}

	public override void AdvanceAnimation()
	{
		// FrameIndex is not advanced here. It wraps to 0 once it passes the last frame and is
		// forced to 0 while frozen, so Frames must not be empty.
		if (FlashTicks > 0)
		{
			FlashTicks--;
		}
		if (FrameIndex > Frames.Length - 1)
		{
			FrameIndex = 0;
		}
		if (IsFrozen)
		{
			FrameIndex = 0;
		}
		CurrentFrame = Frames[FrameIndex];
	}
}
