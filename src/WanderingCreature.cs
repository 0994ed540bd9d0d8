/*
 * Drives a client-side monster that wanders near its spawn origin, walks in from off screen when
 * respawned, and switches to an attack behavior. UpdateEntity runs once per tick. A ghost walk-in
 * ends the tick early. Otherwise stun, behavior movement and tile effects run before the
 * animation, health and base updates. ActionState is shared by every method here: 2 marks
 * attacking, 3 also blocks movement and tile effects, and 4 draws the dying body.
 */
using UnityEngine;

public class WanderingCreature : Monster
{
	public override void BeginAttack(SpawnInfo spawn, ObjectList targets)
	{
		// Setting ActionState to 2 makes UpdateEntity skip ApplyVelocity and tile effects while
		// the attack plays.
		CurrentBehavior = new Behavior(spawn, this, targets);
		BeginAttackAnimation();
		ActionState = 2;
	}

	public override void UpdateEntity()
	{
		UpdateTimers();
		// While the creature is a ghost, the whole rest of the tick is skipped, including
		// animation and the base update.
		if (StepIdleUntilIdleA())
		{
			return;
		}
		if (StunTicks > 0)
		{
			StunTicks--;
			VelocityX = 0;
			VelocityY = 0;
		}
		else if (ActionState != 4)
		{
			if (ActiveBehavior != null)
			{
				if (ActionState != 2)
				{
					ApplyVelocity();
				}
				if (ActiveBehavior.IsDone)
				{
					// Clearing a finished behavior here lets the next tick take the idle branch
					// below.
					ActiveBehavior = null;
				}
				else if (TrigLookup.AbsoluteValueC(PositionX - TargetOffsetX) < MoveSpeed && TrigLookup.AbsoluteValueC(PositionY - TargetOffsetY) < MoveSpeed)
				{
					// The target counts as reached when both axes are within MoveSpeed. For
					// example, with MoveSpeed 5, offsets of 3 and 4 trigger the return, but 3 and
					// 6 do not.
					ActiveBehavior.ReturnToPatrol();
				}
			}
			else if (ActionState != 2 && ActionState != 3 && CurrentBehavior == null)
			{
				// An unlocked creature whose target is out of view jumps straight to it rather
				// than walking there. Its next target becomes the stored return point.
				if (!IsLocked && !IsInView(TargetOffsetX, TargetOffsetY, ViewRange, Quantity) && TileMap.MapType != 6)
				{
					PositionX = TargetOffsetX;
					PositionY = TargetOffsetY;
					TargetOffsetX = ReturnX;
					TargetOffsetY = ReturnY;
					VelocityX = 0;
					VelocityY = 0;
					if (ActionState != 4)
					{
						ActionState = 0;
					}
				}
				else
				{
					ApplyVelocity();
				}
			}
			else if (CurrentBehavior != null && ActionState != 2)
			{
				// A queued attack behavior forces the attack state even when no active behavior
				// exists.
				ActionState = 2;
			}
			if (ActionState != 2 && ActionState != 3)
			{
				// The tile is read at the next position (position plus velocity), not the current
				// one.
				int tile = GameClient.Map.GetCellValue(PositionX + VelocityX, PositionY + VelocityY);
				ApplyTileEffect(TileMode, tile);
			}
		}
		UpdateAnimation();
		UpdateEnragedState();
		base.UpdateEntity();
		UpdateEffects();
		UpdateHealthBar();
		if (TileMap.MapType != 6)
		{
			FaceTarget();
		}
		UpdateSpecialSpawns();
	}

	public override void EnterRetreat()
	{
		if (ActiveBehavior != null)
		{
			BeginAttack(ActiveBehavior.Order, ActiveBehavior.Route);
			ActiveBehavior.IsDone = true;
		}
	}

	public WanderingCreature(short entityId, int positionX, int positionY, MenuEntry entry)
		: base(entityId, positionX, positionY)
	{
		// Every target and return point starts at the spawn position. Speeds and view range depend
		// on the map type.
		SpawnTime = GameClient.LastServerTime;
		Team = 1;
		EntityType = 6;
		MonsterId = entry.Id;
		this.EntityId = entityId;
		OriginX = positionX;
		OriginY = positionY;
		this.PositionX = positionX;
		this.PositionY = positionY;
		TargetOffsetX = positionX;
		TargetOffsetY = positionY;
		ReturnX = positionX;
		ReturnY = positionY;
		TileMode = 1;
		NextState = 0;
		AttackCooldown = 0;
		if (TileMap.MapType == 4)
		{
			SetSpeeds(4, 3);
			ViewRange = 100;
		}
		else if (TileMap.MapType == 6)
		{
			SetSpeeds(3, 3);
			ViewRange = 26;
		}
		else
		{
			SetSpeeds(5, 5);
			ViewRange = 26;
		}
		AggroRange = 60;
		IdleLimit = TrigLookup.RandomWithSign(100, 150);
		ChaseDistance = 80;
		ReplyTimeout = 3000;
		AttackRange = 30;
		AttackCounter = 0;
		IdleCounter = 0;
		if (entry.IsActive)
		{
			ApplySpawnSettings(entry);
		}
		LoadSprites();
		OnUnusedE();
	}

	public override void ApplySpawnSettings(MenuEntry entry)
	{
		Kind = entry.Kind;
		Label = entry.Label;
		// The level suffix is added only when Level is above zero.
		if (Level > 0)
		{
			Label = entry.Label + Strings.LevelPrefix + Level;
		}
		Amount = entry.Amount;
		Variant = entry.Variant;
		Tier = entry.Tier;
		MaxAmount = entry.Amount;
		Slot = entry.Slot;
		Quantity = entry.Quantity;
		SetOffsetX(entry.PosX);
		SetOffsetY(entry.PosY);
		ApplyOptions(entry.Options);
		if (SpriteId == 778 || SpriteId == 781 || SpriteId == 784 || SpriteId == 788 || SpriteId == 791 || SpriteId == 794)
		{
			DrawOffset = 4;
		}
		else
		{
			DrawOffset = 0;
		}
		// DrawCreature draws only a placeholder fill sprite until this flag is set.
		IsConfigured = true;
	}

	public override void AdvanceAnimationFrame()
	{
		// Once FrameIndex passes the last action frame, the action ends and idle frame 0 is shown.
		// For example, with 4 action frames, index 4 resets the state.
		if (FrameIndex > ActionFrames.Length - 1)
		{
			ActionState = 0;
			FrameIndex = 0;
			CurrentFrame = IdleFrames[FrameIndex];
		}
		else
		{
			CurrentFrame = ActionFrames[FrameIndex];
		}
	}

	public override void DrawCreature(CustomGuiRenderer canvas)
	{
		if (!IsConfigured)
		{
			canvas.DrawSpriteScaled(FrameRenderer.FillSprite38, PositionX, PositionY, 33);
		}
		else if (ActionState == 4)
		{
			if (!IsHidden)
			{
				DrawDyingBody(canvas, ScreenX - 1, ScreenY, DrawOffset);
				DrawDyingEffect(canvas, ScreenX, ScreenY - BodyHeight);
			}
		}
		else if (!IsHidden)
		{
			DrawAura(canvas, 0);
			DrawBody(canvas, DrawOffset);
			DrawOverlays(canvas);
		}
	}

	public override void FindSpawnPoint()
	{
		IsGhost = true;
		ReturnX = PositionX;
		ReturnY = PositionY;
		VelocityX = 0;
		VelocityY = 0;
		SetSpeeds(10, 10);
		// Up to 16 random points near the origin are tried, and cells with value 1 or -1 are
		// rejected. On the 16th try the origin itself is used.
		int num = 0;
		bool found;
		do
		{
			TargetOffsetX = OriginX + TrigLookup.RandomPositiveNonZeroB(48);
			TargetOffsetY = OriginY + TrigLookup.RandomPositiveNonZeroB(48);
			int num2 = GameClient.Map.GetCellValue(TargetOffsetX, TargetOffsetY);
			found = num2 != 1 && num2 != -1;
			num++;
			if (num > 15)
			{
				found = true;
				TargetOffsetX = OriginX;
				TargetOffsetY = OriginY;
			}
		}
		while (!found);
		// The ghost starts 30 pixels beyond the left or right screen edge, clamped to the map
		// width. It then walks in at speed 10.
		if (TrigLookup.RandomWithSign(2) == 0)
		{
			PositionX = GameState.ScrollOrigin.X - 30;
		}
		else
		{
			PositionX = GameState.ScrollOrigin.X + InputRouter.ScaledWidth + 30;
		}
		if (PositionX < 0)
		{
			PositionX = 0;
		}
		if (PositionX > GameClient.Map.PixelWidth)
		{
			PositionX = GameClient.Map.PixelWidth;
		}
		PositionY = TargetOffsetY;
		// If the chosen target is out of view, the creature is placed there directly, with no
		// walk-in.
		if (!IsInView(TargetOffsetX, TargetOffsetY, ViewRange, Quantity))
		{
			IsGhost = false;
			SetSpeeds(5, 5);
			PositionX = TargetOffsetX;
			PositionY = TargetOffsetY;
		}
	}

	public bool StepIdleUntilIdleA()
	{
		if (IsGhost)
		{
			ApplyVelocity();
			PositionX += VelocityX;
			PositionY += VelocityY;
			// The ghost phase ends once velocity reaches zero on both axes. Speeds then drop to 5
			// whatever the map type.
			if (VelocityX == 0 && VelocityY == 0)
			{
				SetSpeeds(5, 5);
				IsGhost = false;
			}
		}
		else if (MoveSpeed > 5)
		{
			SetSpeeds(5, 5);
		}
		return IsGhost;
	}
}
