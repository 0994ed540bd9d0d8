public class CombatBot
{
	public bool IsAutoEnabled;

	public bool LinearScan;

	private long lastSkillTime;

	private long lastItemTime;

	private long currentTime;

	private int strayTicks;

	private const int SkillInterval = 750;

	private const int ItemInterval = 150;

	private const int StrayTickLimit = 125;

	private const int ApproachOffset = 32;

	private const int StrayMargin = 48;

	public bool AllowCategoryZero = true;

	public bool AllowCategoryOne = true;

	public bool AllowCategoryTwo = true;

	public int CurrentPhase = -1;

	public int PreviousPhase = -1;

	public int AnchorX = -1;

	public int AnchorY = -1;

	public int LeashRadius = -1;

	public bool AllowsFollow(Actor3 target)
	{
		if (!IsAutoEnabled)
		{
			return true;
		}
		return IsValidTarget(target);
	}

	private bool TryUseSkill(Actor3 target)
	{
		if (currentTime - lastSkillTime < SkillInterval)
		{
			return false;
		}
		int slotCount = Actor.ActionSlots[0].Length;
		for (int i = 0; i < slotCount; i++)
		{
			// Rotating scan starts at LastAttemptIndex and wraps, e.g. 5 slots with index 3 tries
			// 3, 4, 0, 1, 2. LinearScan tries only LastAttemptIndex % slotCount, once.
			int slotIndex = ((!LinearScan) ? ((i + Actor.LastAttemptIndex) % slotCount) : (Actor.LastAttemptIndex % slotCount));
			Occupant occupant = Actor.ActionSlots[Actor.ActiveGroup][slotIndex];
			if (occupant.Link != null && FrameSprite.GetOrCreateSprite16(occupant.Link.CooldownId).IsInactive())
			{
				SkillInfo skill = SkillInfo.FindSkillByKeyIndex(occupant.Link.Id);
				if (skill != null && skill.Level5 != 2 && GameScreen.Player.ScaleForSpeed(skill.Attack) <= GameScreen.Player.ScoreBudget)
				{
					ApproachTarget(target);
					target.UseSlot(slotIndex);
					lastSkillTime = currentTime;
					if (LinearScan)
					{
						// In LinearScan mode the next attempt is pinned to slot 2 (mod slotCount)
						// rather than advancing.
						Actor.LastAttemptIndex = 2;
					}
					else
					{
						Actor.LastAttemptIndex = slotIndex + 1;
					}
					return true;
				}
			}
			if (LinearScan)
			{
				break;
			}
		}
		return false;
	}

	public Actor3 FindNearestAttackable(Actor3 origin)
	{
		int bestDistance = int.MaxValue;
		Actor3 result = null;
		int count = GameScreen.ActorList.GetItemCount();
		for (int i = 0; i < count; i++)
		{
			Actor3 candidate = (Actor3)GameScreen.ActorList.GetItemAt(i);
			if (IsValidTarget(candidate))
			{
				int distance = Actor3.Distance(origin.PositionX, origin.PositionY, candidate.PositionX, candidate.PositionY);
				// Strict comparison keeps the earliest of equally near candidates; null when none
				// qualify.
				if (distance < bestDistance)
				{
					bestDistance = distance;
					result = candidate;
				}
			}
		}
		return result;
	}

	private void ReturnIfStrayed(Actor player)
	{
		if (!IsEngaged())
		{
			return;
		}
		// Strays count only at or beyond LeashRadius + 48, e.g. radius 200 gives 248. Any tick
		// inside resets the count, so the snap back needs 125 consecutive ticks outside.
		if (Actor3.Distance(player.PositionX, player.PositionY, AnchorX, AnchorY) >= LeashRadius + StrayMargin)
		{
			strayTicks++;
		}
		else
		{
			strayTicks = 0;
		}
		if (strayTicks >= StrayTickLimit)
		{
			player.PositionX = AnchorX;
			player.PositionY = AnchorY;
			strayTicks = 0;
		}
	}

	public bool IsValidTarget(Actor3 target)
	{
		if (target == null || target.Enabled || target.Kind != 1 || target.IsDead || target.HitPoints <= 0 || target.APBGMIPCCLK == 4)
		{
			return false;
		}
		if (!IsWithinLeash(target))
		{
			return false;
		}
		if (!AllowCategoryZero && target.MonsterCategory == 0)
		{
			return false;
		}
		if (!AllowCategoryOne && target.MonsterCategory == 1)
		{
			return false;
		}
		if (!AllowCategoryTwo && target.MonsterCategory == 2)
		{
			return false;
		}
		return true;
	}

	public void TickGathering()
	{
		if (!IsAutoEnabled)
		{
			return;
		}
		Actor player = GameScreen.Player;
		if (player != null && player.APBGMIPCCLK != 4 && player.HitPoints > 0)
		{
			if (Actor.DestinationX != AnchorX || Actor.DestinationY != AnchorY)
			{
				Actor.DestinationX = AnchorX;
				Actor.DestinationY = AnchorY;
			}
			ReturnIfStrayed(player);
			Actor3 target = GameScreen.ActiveBoss;
			// The current target is kept while valid; a new one is searched only after it stops
			// qualifying.
			if (!IsValidTarget(target))
			{
				target = FindNearestAttackable(player);
				if (IsValidTarget(target))
				{
					GameScreen.ActiveBoss = target;
					GameScreen.FireSkillShot(24, 0, target.PositionX, target.PositionY, target.ItemId2, target.Kind, 0, null);
					GameScreen3.HasPendingHint = true;
				}
			}
			if (IsValidTarget(target))
			{
				// The clock advances only when a target exists, and both rate limits measure
				// against it.
				currentTime = RuntimeUtils.UnixTimeMilliseconds();
				// Items take priority; a skill is tried only when no item fired this tick.
				if (!TryUseItem())
				{
					TryUseSkill(target);
				}
			}
		}
	}

	private bool IsWithinLeash(Actor3 target)
	{
		if (!IsEngaged())
		{
			return true;
		}
		return Actor3.Distance(AnchorX, AnchorY, target.PositionX, target.PositionY) <= LeashRadius;
	}

	private void ApproachTarget(Actor3 target)
	{
		Actor player = GameScreen.Player;
		int deltaX = player.PositionX - target.PositionX;
		int deltaY = player.PositionY - target.PositionY;
		// The player is moved only when either axis is more than 32 away, and lands 32 from the
		// target on the player's side in X, level in Y.
		if (MathHelpers.NegateIfNotPositiveSixth(deltaX) > ApproachOffset || MathHelpers.NegateIfNotPositiveSixth(deltaY) > ApproachOffset)
		{
			if (deltaX > 0)
			{
				player.PositionX = target.PositionX + ApproachOffset;
				player.MoveState = 0;
			}
			else
			{
				player.PositionX = target.PositionX - ApproachOffset;
				player.MoveState = 2;
			}
			player.PositionY = target.PositionY;
		}
		GameScreen.ActiveBoss = target;
	}

	private bool TryUseItem()
	{
		if (currentTime - lastItemTime < ItemInterval)
		{
			return false;
		}
		if (Actor.RoutineState != 1 || PageMenuScreen.ItemRows == null)
		{
			return false;
		}
		for (int i = 0; i < PageMenuScreen.ItemRows.Length; i++)
		{
			if (PageMenuScreen.ItemRows[i][1] != 1)
			{
				continue;
			}
			SkillInfo skill = SkillInfo.FindSkillByKeyIndex(PageMenuScreen.ItemRows[i][0]);
			if (skill != null && GameScreen.Player.ScaleForSpeed(skill.Attack) <= GameScreen.Player.ScoreBudget && FrameSprite.GetOrCreateSprite16(skill.GraphicId).IsInactive() && GameScreen.Player.TryStartMove(skill))
			{
				// Using an item also stamps the skill clock, so a skill must then wait the full
				// 750 ms.
				lastSkillTime = currentTime;
				lastItemTime = currentTime;
				return true;
			}
		}
		return false;
	}

	public bool IsEngaged()
	{
		// A LeashRadius of -1 means no leash, so range checks pass and stray tracking is skipped.
		if (LeashRadius != -1)
		{
			return CurrentPhase == GameClient.Map.Active;
		}
		return false;
	}
}
