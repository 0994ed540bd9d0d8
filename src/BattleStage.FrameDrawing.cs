public partial class BattleStage : ActorBase2
{
	/// <summary>
	/// Draws one frame of a timed attack animation chosen by Ticks: charge and markers for 0–9,
	/// rise for 10–20, hover and shards for 21–32, dive for 33–44, bounce for 45–56, and burst,
	/// return and finish for 57–71, with ground marks over 28–71. Every effect is drawn at the
	/// three points TargetX/Y, Corner2X/Y and Corner3X/Y. Each sheet is null-checked and needs at
	/// least one column before it is drawn.
	/// </summary>
	private void DrawFrame(CustomGuiRenderer renderer)
	{
		TileSheet[] frames = FrameTable;
		// Sheet indices up to 19 are read below; a missing or shorter table draws nothing this
		// frame.
		if (frames == null || frames.Length < 31)
		{
			return;
		}
		bool quotaReached = HasReachedKillQuota();
		// Facing is 1 when the target is right of or level with the centre, else -1. It picks the
		// flip code (0 or 2) for the outward moves, and reverseFlip mirrors the sprites once they
		// head back in the bounce and return phases.
		int facing = ((TargetX >= CenterX) ? 1 : (-1));
		int flip = ((facing == 1) ? 0 : 2);
		int reverseFlip = ((flip == 0) ? 2 : 0);
		// Reaching the kill quota swaps in the alternate sheets for body, shards, impacts, burst,
		// finish and charge, and turns on the aura, ground glow and spark layers drawn further
		// down.
		int bodyFrame = (quotaReached ? 9 : 0);
		int shardFrame = (quotaReached ? 11 : 2);
		int impactFrame = (quotaReached ? 12 : 3);
		int burstFrame = (quotaReached ? 14 : 4);
		int finishFrame = (quotaReached ? 15 : 5);
		int chargeFrame = (quotaReached ? 16 : 6);
		int trailFrame = 7;
		int groundFrame = 8;
		int groundGlowFrame = 17;
		int auraFrame = 18;
		int markerFrame = 19;
		int sparkFrame = 13;
		if (Ticks >= 0 && Ticks <= 9)
		{
			if (frames[chargeFrame] != null && frames[chargeFrame].Columns > 0)
			{
				frames[chargeFrame].DrawTop(Ticks / 2 % frames[chargeFrame].Columns, CenterX, CenterY, 0, 3, renderer);
			}
			if (frames[markerFrame] != null && frames[markerFrame].Columns > 0)
			{
				// The marker runs 1.5 tiles per tick, and the two corner markers are offset by 2
				// and 4 tiles so the three do not animate in step; at Ticks 5 the tile is 7 modulo
				// Columns.
				int markerTile = Ticks * 3 / 2 % frames[markerFrame].Columns;
				frames[markerFrame].DrawTop(markerTile, TargetX, TargetY - 50, 0, 3, renderer);
				frames[markerFrame].DrawTop((markerTile + 2) % frames[markerFrame].Columns, Corner2X, Corner2Y - 42, 0, 3, renderer);
				frames[markerFrame].DrawTop((markerTile + 4) % frames[markerFrame].Columns, Corner3X, Corner3Y - 42, 0, 3, renderer);
			}
		}
		if (Ticks >= 28 && Ticks <= 71)
		{
			// One ground tile every 5 ticks, held at 7: Ticks 28 gives 0, Ticks 63 gives 7, and 7
			// stays up through Ticks 71.
			int groundTile = System.Math.Min(7, (Ticks - 28) / 5);
			if (frames[groundFrame] != null && frames[groundFrame].Columns > 0)
			{
				frames[groundFrame].DrawTop(groundTile, TargetX, TargetY, 0, 3, renderer);
				frames[groundFrame].DrawTop(groundTile, Corner2X, Corner2Y, 0, 3, renderer);
				frames[groundFrame].DrawTop(groundTile, Corner3X, Corner3Y, 0, 3, renderer);
			}
			if (quotaReached && Ticks >= 32 && Ticks <= 65 && frames[groundGlowFrame] != null && frames[groundGlowFrame].Columns > 0)
			{
				// The glow advances every 4 ticks from Ticks 32; at Ticks 64 (64-32)/4 = 8 is
				// clamped to 7.
				int glowTile = System.Math.Min(7, (Ticks - 32) / 4);
				frames[groundGlowFrame].DrawTop(glowTile, TargetX, TargetY, 0, 3, renderer);
				frames[groundGlowFrame].DrawTop(glowTile, Corner2X, Corner2Y, 0, 3, renderer);
				frames[groundGlowFrame].DrawTop(glowTile, Corner3X, Corner3Y, 0, 3, renderer);
			}
		}
		// Adding FrameCounter2/42 gives a sub-tick time, so positions interpolated from it move
		// between tick steps. Tile choices still use whole Ticks.
		float time = Ticks + FrameCounter2 / 42f;
		int peakX = CenterX + facing * 80;
		int peakY = CenterY - 140;
		// The target's vertical shake offset is subtracted from the rise start, so the body lifts
		// off from the shaken sprite position.
		int shakeY = ((Target != null) ? Target.ShakeOffsetY : 0);
		if (Ticks >= 10 && Ticks <= 20)
		{
			int riseTick = Ticks - 10;
			// The clamps keep the fractional time inside 0..1 at the phase edges, for example when
			// the sub-tick part pushes time past 20.
			float riseT = (time - 10f) / 10f;
			if (riseT < 0f)
			{
				riseT = 0f;
			}
			if (riseT > 1f)
			{
				riseT = 1f;
			}
			// Smoothstep easing starts and stops slowly: riseT 0.25 gives 0.15625, and 0.5 gives
			// 0.5.
			float riseEase = riseT * riseT * (3f - 2f * riseT);
			int startX = CenterX;
			int startY = CenterY - 55 - shakeY;
			int riseX = (int)(startX + (peakX - startX) * riseEase);
			int riseY = (int)(startY + (peakY - startY) * riseEase);
			// The trail appears from riseTick 2 (Ticks 12) and is placed 65 px behind the body and
			// 25 px below it.
			if (riseTick >= 2 && frames[trailFrame] != null && frames[trailFrame].Columns > 0)
			{
				int trailTile = riseTick % frames[trailFrame].Columns;
				int trailX = riseX - facing * 65;
				int trailY = riseY + 25;
				int trailAngle = ((facing == 1) ? (-25) : 25);
				LoadedImage trailImage = frames[trailFrame].GetLargeImage();
				int tileWidth = frames[trailFrame].TileWidth;
				int tileHeight = frames[trailFrame].TileHeight;
				// The rotated path cuts tile trailTile from the large image at vertical offset
				// trailTile*tileHeight, so it treats tiles as stacked in a column. Without a
				// usable image it falls back to an unrotated DrawTop.
				if (trailImage != null && trailImage.Picture != null && tileWidth > 0 && tileHeight > 0)
				{
					renderer.DrawRotatedTexture(trailImage, 0, trailTile * tileHeight, tileWidth, tileHeight, trailX, trailY, flip == 2, trailAngle, 3, 1f, 1f);
				}
				else
				{
					frames[trailFrame].DrawTop(trailTile, trailX, trailY, flip, 3, renderer);
				}
			}
			if (quotaReached && frames[auraFrame] != null && frames[auraFrame].Columns > 0)
			{
				frames[auraFrame].DrawTop(riseTick % frames[auraFrame].Columns, riseX, riseY, flip, 3, renderer);
			}
			if (frames[bodyFrame] != null && frames[bodyFrame].Columns > 0)
			{
				frames[bodyFrame].DrawTop(riseTick % frames[bodyFrame].Columns, riseX, riseY, flip, 3, renderer);
			}
		}
		if (Ticks >= 21 && Ticks <= 32)
		{
			// Hover bobs ±2 px every two ticks: Ticks 21 (21%4 = 1) gives -2, and Ticks 22 gives
			// +2.
			int hover = ((Ticks % 4 >= 2) ? 2 : (-2));
			if (frames[bodyFrame] != null && frames[bodyFrame].Columns > 0)
			{
				frames[bodyFrame].DrawTop((Ticks - 21) % frames[bodyFrame].Columns, peakX, peakY + hover, flip, 3, renderer);
			}
			if (frames[shardFrame] != null && frames[shardFrame].Columns > 0)
			{
				// Six shards launch two ticks apart (Ticks 21, 23 … 31), and each lives for shard
				// ticks 0–7. The phase ends at Ticks 32, so the later shards are cut off before
				// they arrive.
				for (int i = 0; i < 6; i++)
				{
					int shardStart = 21 + i * 2;
					int shardTick = Ticks - shardStart;
					if (shardTick < 0 || shardTick > 7)
					{
						continue;
					}
					float shardT = shardTick / 7f;
					float shardEase = shardT * shardT;
					// Even shards start 25 px behind the peak and odd shards 25 px ahead, so
					// successive shards alternate sides.
					int shardStartX = peakX + ((i % 2 == 0) ? (-facing * 25) : (facing * 25));
					int shardStartY = peakY + 15;
					// Destinations cycle by i%3: shards 0 and 3 go to the target, 1 and 4 to
					// corner 2, and 2 and 5 to corner 3.
					int shardTargetX = ((i % 3 == 0) ? TargetX : ((i % 3 == 1) ? Corner2X : Corner3X));
					int shardTargetY = ((i % 3 == 0) ? TargetY : ((i % 3 == 1) ? Corner2Y : Corner3Y));
					int shardX = (int)(shardStartX + (shardTargetX - shardStartX) * shardEase);
					// Quadratic ease-in makes shards speed up as they fall; at shardTick 7 the
					// ease is 1 and the shard sits 20 px above its point.
					int shardY = (int)(shardStartY + (shardTargetY - 20 - shardStartY) * shardEase);
					frames[shardFrame].DrawTop(shardTick % frames[shardFrame].Columns, shardX, shardY, flip, 3, renderer);
				}
			}
		}
		// The dive ends 45 px past the target in the facing direction and 25 px above it. The
		// bounce phase starts from this same point.
		int diveX = TargetX + facing * 45;
		int diveY = TargetY - 25;
		if (Ticks >= 33 && Ticks <= 44)
		{
			int diveTick = Ticks - 33;
			float diveT = (time - 33f) / 11f;
			if (diveT < 0f)
			{
				diveT = 0f;
			}
			if (diveT > 1f)
			{
				diveT = 1f;
			}
			// X moves linearly while Y eases in, so the path curves downward; at diveT 0.5 X is
			// halfway but Y is only a quarter of the way.
			float diveEase = diveT * diveT;
			int diveCurX = (int)(peakX + (diveX - peakX) * diveT);
			int diveCurY = (int)(peakY + (diveY - peakY) * diveEase);
			if (frames[trailFrame] != null && frames[trailFrame].Columns > 0)
			{
				frames[trailFrame].DrawTop(diveTick % frames[trailFrame].Columns, diveCurX - facing * 60, diveCurY - 25, flip, 3, renderer);
			}
			if (quotaReached && frames[auraFrame] != null && frames[auraFrame].Columns > 0)
			{
				frames[auraFrame].DrawTop(diveTick % frames[auraFrame].Columns, diveCurX, diveCurY, flip, 3, renderer);
			}
			if (frames[bodyFrame] != null && frames[bodyFrame].Columns > 0)
			{
				frames[bodyFrame].DrawTop(diveTick % frames[bodyFrame].Columns, diveCurX, diveCurY, flip, 3, renderer);
			}
			// Impacts play over Ticks 35–42, and the corner copies are one and two tiles ahead.
			if (Ticks >= 35 && Ticks <= 42 && frames[impactFrame] != null && frames[impactFrame].Columns > 0)
			{
				int impactTile = (Ticks - 35) % frames[impactFrame].Columns;
				frames[impactFrame].DrawTop(impactTile, TargetX, TargetY - 25, flip, 3, renderer);
				frames[impactFrame].DrawTop((impactTile + 1) % frames[impactFrame].Columns, Corner2X, Corner2Y - 22, flip, 3, renderer);
				frames[impactFrame].DrawTop((impactTile + 2) % frames[impactFrame].Columns, Corner3X, Corner3Y - 22, flip, 3, renderer);
			}
		}
		if (Ticks >= 45 && Ticks <= 56)
		{
			int bounceTick = Ticks - 45;
			float bounceTime = time - 45f;
			int bounceX;
			int bounceY;
			// Over the first 5 time units the body lifts 60 px and drifts 35 px forward of the
			// dive point. It then holds there until time 6, where fallT is clamped to 0, and falls
			// with ease-in to 50 px behind the target by time 11.
			if (bounceTime <= 5f)
			{
				float liftT = bounceTime / 5f;
				if (liftT < 0f)
				{
					liftT = 0f;
				}
				bounceX = (int)(diveX + facing * 35 * liftT);
				bounceY = (int)(diveY - 60f * liftT);
			}
			else
			{
				float fallT = (bounceTime - 6f) / 5f;
				if (fallT < 0f)
				{
					fallT = 0f;
				}
				if (fallT > 1f)
				{
					fallT = 1f;
				}
				float fallEase = fallT * fallT;
				int liftX = diveX + facing * 35;
				int liftY = diveY - 60;
				int landX = TargetX - facing * 50;
				int landY = TargetY - 25;
				bounceX = (int)(liftX + (landX - liftX) * fallEase);
				bounceY = (int)(liftY + (landY - liftY) * fallEase);
			}
			if (frames[trailFrame] != null && frames[trailFrame].Columns > 0)
			{
				// The body now faces back, so the trail is drawn 50 px on the forward side, behind
				// the direction of travel.
				frames[trailFrame].DrawTop(bounceTick % frames[trailFrame].Columns, bounceX + facing * 50, bounceY - 15, reverseFlip, 3, renderer);
			}
			if (frames[bodyFrame] != null && frames[bodyFrame].Columns > 0)
			{
				frames[bodyFrame].DrawTop(bounceTick % frames[bodyFrame].Columns, bounceX, bounceY, reverseFlip, 3, renderer);
			}
			if (Ticks >= 48 && Ticks <= 55)
			{
				int hitTile = (Ticks - 48) % 8;
				// Once the quota is reached the spark sheet replaces the impact sheet for these
				// hits.
				int hitFrame = (quotaReached ? sparkFrame : impactFrame);
				if (frames[hitFrame] != null && frames[hitFrame].Columns > 0)
				{
					frames[hitFrame].DrawTop(hitTile, TargetX, TargetY - 25, reverseFlip, 3, renderer);
					frames[hitFrame].DrawTop((hitTile + 1) % frames[hitFrame].Columns, Corner2X, Corner2Y - 22, reverseFlip, 3, renderer);
					frames[hitFrame].DrawTop((hitTile + 2) % frames[hitFrame].Columns, Corner3X, Corner3Y - 22, reverseFlip, 3, renderer);
				}
			}
		}
		// Everything below runs only for Ticks 57–71; outside that range the method ends here.
		if (Ticks < 57 || Ticks > 71)
		{
			return;
		}
		int burstTile = (Ticks - 57) % 8;
		if (frames[burstFrame] != null && frames[burstFrame].Columns > 0)
		{
			frames[burstFrame].DrawTop(burstTile, TargetX, TargetY, 0, 33, renderer);
			frames[burstFrame].DrawTop((burstTile + 1) % frames[burstFrame].Columns, Corner2X, Corner2Y, 0, 33, renderer);
			frames[burstFrame].DrawTop((burstTile + 2) % frames[burstFrame].Columns, Corner3X, Corner3Y, 0, 33, renderer);
		}
		if (quotaReached && frames[sparkFrame] != null && frames[sparkFrame].Columns > 0 && Ticks <= 65)
		{
			frames[sparkFrame].DrawTop(burstTile % frames[sparkFrame].Columns, TargetX, TargetY - 20, 0, 3, renderer);
			frames[sparkFrame].DrawTop((burstTile + 2) % frames[sparkFrame].Columns, Corner2X, Corner2Y - 18, 0, 3, renderer);
			frames[sparkFrame].DrawTop((burstTile + 4) % frames[sparkFrame].Columns, Corner3X, Corner3Y - 18, 0, 3, renderer);
		}
		// The return runs for returnTick 0–10 (Ticks 57–67). It starts at the bounce landing point
		// and moves linearly to 30 px above the centre, so the body continues from where the
		// bounce left it.
		int returnTick = Ticks - 57;
		if (returnTick <= 10 && frames[bodyFrame] != null && frames[bodyFrame].Columns > 0)
		{
			float returnT = (time - 57f) / 10f;
			if (returnT < 0f)
			{
				returnT = 0f;
			}
			if (returnT > 1f)
			{
				returnT = 1f;
			}
			int returnStartX = TargetX - facing * 50;
			int returnStartY = TargetY - 25;
			int returnEndX = CenterX;
			int returnEndY = CenterY - 30;
			int returnX = (int)(returnStartX + (returnEndX - returnStartX) * returnT);
			int returnY = (int)(returnStartY + (returnEndY - returnStartY) * returnT);
			frames[bodyFrame].DrawTop(returnTick % frames[bodyFrame].Columns, returnX, returnY, reverseFlip, 3, renderer);
		}
		// The finish sheet plays at the centre from Ticks 60 until the animation ends at 71.
		if (Ticks >= 60 && frames[finishFrame] != null && frames[finishFrame].Columns > 0)
		{
			int finishTile = (Ticks - 60) % frames[finishFrame].Columns;
			frames[finishFrame].DrawTop(finishTile, CenterX, CenterY, 0, 3, renderer);
		}
	}

	/// <summary>
	/// Stores the anchor 30 px per Score point right of X, for example Score 2 gives X+60. It
	/// passes that offset with two heights above the target, 20 and 15 px over its Size, to
	/// ComputeFractionF and queues both results in Effects.
	/// </summary>
	public void InitializeStage2()
	{
		StepLimit = 20;
		Tolerance = 18;
		Sprite = new TileSheet(422, 32, 70);
		Y = Target.PositionY;
		anchorX = X + 30 * Score;
		BaseX = anchorX;
		BaseX2 = anchorX;
		Icon = new TileSheet(417, 3);
		int offsetX = anchorX - X;
		int offsetY = 0;
		Effects.PushBack(ComputeFractionF(offsetX, offsetY, new SteeringAgent(), X, Y - Target.Size - 20, ClipLeft, ClipTop));
		Effects.PushBack(ComputeFractionF(offsetX, offsetY, new SteeringAgent(), X, Y - Target.Size - 15, ClipLeft, ClipTop));
	}

	/// <summary>
	/// Changes the given sprite in place and returns the same object. Priority 19 gets a random
	/// size and its own position ranges; every other priority gets size 2.
	/// </summary>
	private SpriteObject RandomizeSpawn(SpriteObject sprite)
	{
		sprite.Phase = TrigLookup.RandomWithSign(8);
		if (Priority == 19)
		{
			sprite.X = TrigLookup.RandomPositiveNonZeroB(29);
			sprite.Y = -70 - TrigLookup.RandomWithSign(28);
			sprite.Size = TrigLookup.RandomWithSign(5);
		}
		else
		{
			sprite.X = TrigLookup.RandomWithSign(-41);
			sprite.Y = -126 - TrigLookup.RandomWithSign(-14);
			sprite.Size = 2;
		}
		return sprite;
	}

	/// <summary>
	/// Per-tick logic. It fires one aimed shot at Ticks 5, sometimes fires a skill shot at a nearby
	/// actor, and resets once the time since Seed reaches Index or IsDead(1) holds.
	/// </summary>
	public void ProcessInput()
	{
		if (Ticks == 5)
		{
			// The short argument is Index minus the time elapsed since Seed, less 200. The elapsed
			// time is the same quantity the end-of-life check below compares with Index.
			GameScreen.FireAimedShot(30, 2, Target.PositionX, Target.PositionY - Target.Size / 2, (short)(Index - (GameClient.LastServerTime - Seed) - 200), Mode, Leader);
		}
		if (TrigLookup.RandomWithSign(6) == 0)
		{
			// Scans round-robin from SpawnIndex and fires one skill shot at the first actor other
			// than Target within 220 units of it. SpawnIndex moves past that actor and wraps to 0,
			// so the next trigger continues the scan.
			for (int i = SpawnIndex; i < GameScreen.ActorList.CountNullSafe(); i++)
			{
				Actor3 actor = (Actor3)GameScreen.ActorList.LookupAt(i);
				// Resetting SpawnIndex here does not change the running loop variable; it only
				// moves where the next scan starts.
				if (SpawnIndex == GameScreen.ActorList.CountNullSafe() - 1)
				{
					SpawnIndex = 0;
				}
				if (actor != Target && Actor3.Distance(Target.PositionX, Target.PositionY, actor.PositionX, actor.PositionY) <= 220)
				{
					SpawnIndex = i + 1;
					if (SpawnIndex >= GameScreen.ActorList.CountNullSafe())
					{
						SpawnIndex = 0;
					}
					GameScreen.FireSkillShot(22, 0, actor.PositionX, actor.PositionY - actor.Size / 2, Target.Identifier, Target.Faction, Target.Mode, Leader);
					break;
				}
			}
		}
		if (GameClient.LastServerTime - Seed >= Index || IsDead(1))
		{
			OnReset();
		}
	}

	private void AcquireTarget()
	{
		if (Bullets == null)
		{
			Bullets = new ObjectList();
		}
		Bullets.DropAll();
		Effects.DropAll();
		bool done = IsDone();
		if (done)
		{
			LoadSprites3(true);
		}
		else
		{
			LoadSprites(true);
		}
		Actor3 target = null;
		// Target priority: the active boss, then Target2, then the first LastCollision entry whose
		// actor is found. Each candidate must not be removed, must have IsVisible false, and must
		// not be Target.
		if (GameScreen.ActiveBoss != null && !GameScreen.ActiveBoss.IsRemoved && !GameScreen.ActiveBoss.IsVisible && GameScreen.ActiveBoss != Target)
		{
			target = GameScreen.ActiveBoss;
		}
		else if (Target2 != null && Target2 != Target && !Target2.IsRemoved && !Target2.IsVisible)
		{
			target = Target2;
		}
		else if (LastCollision != null && LastCollision.CountNullSafe() > 0)
		{
			for (int i = 0; i < LastCollision.CountNullSafe(); i++)
			{
				Point3D entry = (Point3D)LastCollision.LookupAt(i);
				if (entry == null)
				{
					continue;
				}
				Actor3 candidate = Actor3.Find(entry.Identifier, entry.Level);
				if (candidate != null && !candidate.IsRemoved && !candidate.IsVisible && candidate != Target)
				{
					target = candidate;
					break;
				}
			}
		}
		int targetX = 0;
		int targetY = 0;
		if (target != null)
		{
			Target2 = target;
			targetX = target.PositionX;
			targetY = target.PositionY;
			ClipLeft = targetX;
			ClipTop = targetY;
			if (Target != null)
			{
				// Mode 2 means the chosen target is right of or level with Target, otherwise 0.
				// The value is copied onto Target's facing and mode.
				Mode = ((target.PositionX >= Target.PositionX) ? ((sbyte)2) : ((sbyte)0));
				Target.FacingDirection = Mode;
				Target.Mode = Mode;
			}
		}
		else if (ClipLeft != 0 || ClipTop != 0)
		{
			targetX = ClipLeft;
			targetY = ClipTop;
		}
		else
		{
			targetX = X + ((Mode == 2) ? 140 : (-140));
			targetY = Y;
			ClipLeft = targetX;
			ClipTop = targetY;
		}
		SpriteObject marker = new SpriteObject();
		marker.X = targetX;
		marker.Y = targetY;
		marker.Target = target;
		Bullets.PushBack(marker);
		// A limit of 72 matches the 0–71 tick range that DrawFrame animates.
		StepLimit = 72;
		if (Delay >= 0)
		{
			// The follower copies the aim point and targets and shares this stage's LastCollision
			// list object. Its Delay of -1 fails this Delay check, so the check does not spawn
			// another follower from it.
			BattleStage follower = new BattleStage();
			follower.Priority = 4017;
			follower.Delay = -1;
			follower.X = targetX;
			follower.Y = targetY;
			follower.ClipLeft = targetX;
			follower.ClipTop = targetY;
			follower.Mode = Mode;
			follower.Target = Target;
			follower.Target2 = target;
			follower.LastCollision = LastCollision;
			follower.StepLimit = 72;
			follower.Ticks = 0;
			follower.StageNumber = 1004;
			follower.Arena = Arena;
			follower.Defeated = done;
			if (follower.Bullets == null)
			{
				follower.Bullets = new ObjectList();
			}
			follower.Bullets.PushBack(new SpriteObject(targetX, targetY));
			GameScreen.EffectList.PushBack(follower);
		}
	}

	/// <summary>
	/// Draws nothing outside Ticks 11–17. It uses tile 0 at the first aim offset for Ticks 11–12
	/// and tile 1 at the second for Ticks 13–17, flipped by Mode.
	/// </summary>
	public void DrawExhaust(CustomGuiRenderer renderer)
	{
		if (Ticks <= 10 || Ticks >= 18)
		{
			return;
		}
		int drawX = X + AimOffsets[1][0];
		int drawY = Y + AimOffsets[1][1];
		int tile = 1;
		if (Ticks < 13)
		{
			drawX = X + AimOffsets[0][0];
			drawY = Y + AimOffsets[0][1];
			tile = 0;
		}
		Sprite.DrawTop(tile, drawX, drawY, Mode, 3, renderer);
	}

	public void FireVolley()
	{
		// While alive, X snaps 20 px to the side of the anchor chosen by Target.Mode.
		if (!IsDead(1))
		{
			if (Target.Mode == 0)
			{
				X = anchorX - 20;
			}
			else
			{
				X = anchorX + 20;
			}
		}
		if (Ticks == 10)
		{
			// At Ticks 10 one agent is seeded 50 px above the target's Size. No Behavior is set on
			// it here, and a null Behavior fires with power 3 below.
			int lift = Target.Size + 50;
			int startX = 0;
			int startY = -lift;
			SteeringAgent agent = new SteeringAgent();
			SteeringAgent seeded = ComputeFractionK(startX, startY, agent);
			Bullets.PushBack(seeded);
		}
		if (Ticks >= 10 && Ticks <= 19)
		{
			int innerRadius = Target.Size + 25;
			// Each tick of Ticks 10–19 adds two agents on flattened ellipses, 36° apart per tick.
			// The lookup values are scaled by 1000, so the inner agent at Ticks 10 sits at (100,
			// -innerRadius) and at Ticks 15 at (-100, -innerRadius). The outer ring is 150 wide
			// and 25 px higher.
			int offsetX = 100 * TrigLookup.CosineLookupDegrees((Ticks - 10) * 360 / 10) / 1000;
			int offsetY = -innerRadius + 30 * TrigLookup.SineLookupDegrees((Ticks - 10) * 360 / 10) / 1000;
			SteeringAgent shot = new SteeringAgent();
			shot = ComputeFractionF(offsetX, offsetY, shot, X, Y, offsetX - X, offsetY - Y);
			shot.Behavior = Target;
			shot.Phase = 0;
			Bullets.PushBack(shot);
			int outerRadius = innerRadius + 25;
			offsetX = 150 * TrigLookup.CosineLookupDegrees((Ticks - 10) * 360 / 10) / 1000;
			offsetY = -outerRadius + 30 * TrigLookup.SineLookupDegrees((Ticks - 10) * 360 / 10) / 1000;
			shot = new SteeringAgent();
			shot = ComputeFractionF(offsetX, offsetY, shot, X, Y, offsetX - X, offsetY - Y);
			shot.Phase = 1;
			shot.Behavior = Target;
			Bullets.PushBack(shot);
		}
		for (int i = 0; i < Bullets.CountNullSafe(); i++)
		{
			SteeringAgent bullet = (SteeringAgent)Bullets.LookupAt(i);
			bullet.CountAndAdvanceThird();
			// An agent fires once its StepCount reaches Stage: power 2 if it has a Behavior, else
			// 3, with shot 39 for phase 0 or 185 otherwise, plus shot 93.
			if (bullet.StepCount < bullet.Stage)
			{
				continue;
			}
			if (SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(19, AudioManager.MusicVolume);
			}
			if (SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(17, AudioManager.MusicVolume);
			}
			SetRandomFlag(5, 5, 10, true);
			sbyte power = 2;
			if (bullet.Behavior == null)
			{
				power = 3;
			}
			if (bullet.Phase == 0)
			{
				GameScreen.FireAimedShot(39, power, bullet.PosX, bullet.PosY, Mode, Leader);
			}
			else
			{
				GameScreen.FireAimedShot(185, power, bullet.PosX, bullet.PosY, Mode, Leader);
			}
			GameScreen.FireAimedShot(93, 1, bullet.PosX, bullet.PosY, Mode, Leader);
			Bullets.UnlinkItem(bullet);
			// Stepping i back after unlinking keeps the next agent from being skipped.
			i--;
		}
		// The stage finishes only after StepLimit has passed and every agent has fired. Each
		// collision victim then takes four shots at mid-height before the reset.
		if (Ticks <= StepLimit || Bullets.CountNullSafe() != 0)
		{
			return;
		}
		for (int i = 0; i < LastCollision.CountNullSafe(); i++)
		{
			Point3D entry = (Point3D)LastCollision.LookupAt(i);
			if (entry != null)
			{
				Actor3 victim = Actor3.Find(entry.Identifier, entry.Level);
				if (victim != null)
				{
					GameScreen.FireAimedShot(42, 0, victim.PositionX, victim.PositionY - victim.Size / 2, Mode, victim);
					GameScreen.FireAimedShot(41, 0, victim.PositionX, victim.PositionY - victim.Size / 2, Mode, victim);
					GameScreen.FireAimedShot(8, 0, victim.PositionX, victim.PositionY - victim.Size / 2, Mode, victim);
					GameScreen.FireAimedShot(108, 8, victim.PositionX, victim.PositionY - victim.Size / 2, Mode, victim);
				}
			}
		}
		OnReset();
	}

	/// <summary>
	/// Within ticks [fromTick, toTick), and only for an unlocked target, raises the shake offset by
	/// step and caps it at maxOffset; step 3 with max 10 gives 3, 6, 9, 10.
	/// </summary>
	public void RestoreWithin(int fromTick, int toTick, int maxOffset, int step)
	{
		if (Target != null && !Target.IsLocked && Ticks >= fromTick && Ticks < toTick)
		{
			Target.ShakeOffsetY += step;
			if (Target.ShakeOffsetY > maxOffset)
			{
				Target.ShakeOffsetY = maxOffset;
			}
		}
	}

	public void SetupPhaseTwo()
	{
		if (Target == GameScreen.Player)
		{
			GameScreen.SetInputLocked(true);
		}
		if (!IsDead(3))
		{
			// Target is placed 30 px to the right of Target2, or 30 px to the left when Mode is 2,
			// at the same height.
			Target.PositionX = Target2.PositionX + 30;
			if (Mode == 2)
			{
				Target.PositionX = Target2.PositionX - 30;
			}
			Target.PositionY = Target2.PositionY;
		}
		Sprite = new TileSheet(4, 20, 20);
		Shadow = new TileSheet(8, 40, 47, 40, 47);
		Icon = new TileSheet(11, 40, 50);
		Overlay = new TileSheet(316, 44, 47);
		StepLimit = 24;
	}

	/// <summary>
	/// Aligns Y with the target, swaps the sprite, sets a 44-tick limit and fires one aimed shot at
	/// the target's mid-height.
	/// </summary>
	public void ShowHitFlash()
	{
		Y = Target.PositionY;
		Sprite = new TileSheet(183, 20, 54);
		StepLimit = 44;
		GameScreen.FireAimedShot(30, 0, X, Y - Target.Size / 2, 300, Mode, Leader);
	}
}
