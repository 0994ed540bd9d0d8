public partial class BattleStage : ActorBase2 {
	/// <summary>
	/// Runs one tick of this phase. A sound plays on tick 8, and once Ticks reaches StepLimit the
	/// phase resets instead of firing. The tick equal to StepLimit therefore never fires.
	/// </summary>
	public void ShootPhase() {
		if (this.Ticks == 8 && this.SoundEnabled) {
			AudioManager.PlayEffectSlotShifted(10, AudioManager.MusicVolume);
		}
		if (this.Ticks >= this.StepLimit) {
			this.OnReset();
			return;
		}
		// Fires on ticks 5, 10, 15 and so on, and only while actor 2 is not dead. Priority 16 or
		// 51 adds a first shot with its own target state. Any other Priority gets only the shot
		// below.
		if (this.Ticks > 4 && this.Ticks % 5 == 0 && !this.IsDead(2)) {
			if (this.Priority == 16) {
				this.ApplyTargetState(0, this.Target2);
				// The y bound is Size / 4 * 3, with integer division done first, so a Size of 42
				// gives 10 * 3 = 30.
				GameScreen.FireAimedShot(3, 0, this.Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(15), this.Target2.PositionY - TrigLookup.RandomWithSign(0, this.Target2.Size / 4 * 3), this.Mode, this.Leader);
			} else if (this.Priority == 51) {
				this.ApplyTargetState(1, this.Target2);
				GameScreen.FireAimedShot(1, 0, this.Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(15), this.Target2.PositionY - TrigLookup.RandomWithSign(0, this.Target2.Size / 4 * 3), this.Mode, this.Leader);
			}
			GameScreen.FireAimedShot(93, 1, this.Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(15), this.Target2.PositionY - TrigLookup.RandomWithSign(0, this.Target2.Size / 4 * 3), this.Mode, this.Leader);
		}
	}

	/// <summary>
	/// Fires once on tick 4. From tick 9 up to StepLimit, every third tick spawns one steering
	/// agent. It aims at the next recorded collision target, or at a random point once that list is
	/// used up. The method then moves every agent along and fires an impact when each one arrives.
	/// </summary>
	private void UpdateEnemies4() {
		if (this.Ticks == 4) {
			GameScreen.FireAimedShot(30, 0, this.X, this.Y, 200, this.Mode, this.Leader);
		}
		if (this.Ticks >= 9 && this.Ticks <= this.StepLimit && this.Ticks % 3 == 0) {
			// SpawnIndex goes up even when the point is null or its actor is not found, so that
			// spawn tick passes with no agent.
			if (this.SpawnIndex < this.LastCollision.CountNullSafe()) {
				Point3D point = (Point3D)this.LastCollision.LookupAt(this.SpawnIndex);
				this.SpawnIndex++;
				if (point != null) {
					Actor3 enemy = Actor3.Find(point.Identifier, point.Level);
					if (enemy != null) {
						SteeringAgent agent = new SteeringAgent();
						int dx = enemy.PositionX - this.X;
						// Aims at the vertical middle of the enemy by taking half its Size off its
						// foot position.
						int dy = enemy.PositionY - enemy.Size / 2 - this.Y;
						agent = this.ComputeFractionK(dx, dy, agent);
						this.Bullets.PushBack(agent);
					}
				}
			} else {
				SteeringAgent randomAgent = new SteeringAgent();
				// The fallback target is 120 plus jitter ahead of the spawner. It is flipped to
				// the negative side when Mode is 0.
				int dx = 120 + TrigLookup.RandomPositiveNonZeroB(30);
				int dy = TrigLookup.RandomPositiveNonZeroB(50);
				if (this.Mode == 0) {
					dx = -dx;
				}
				randomAgent = this.ComputeFractionK(dx, dy, randomAgent);
				this.Bullets.PushBack(randomAgent);
			}
		}
		for (int i = 0; i < this.Bullets.CountNullSafe(); i++) {
			SteeringAgent shot = (SteeringAgent)this.Bullets.LookupAt(i);
			shot.CountAndAdvanceThird();
			if (shot.StepCount >= shot.Stage) {
				GameScreen.FireAimedShot(57, 0, shot.PosX, shot.PosY, this.Mode, this.Leader);
				this.Bullets.UnlinkItem(shot);
				// Steps the index back after the unlink so the item that moved into this slot is
				// not skipped.
				i--;
			}
		}
		// Waits for in-flight agents to land first, so the phase can run past StepLimit.
		if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0) {
			this.OnReset();
		}
	}

	public void UpdateAttackPattern() {
		// Before it resets, this clears the grab, lateral drift and height that this phase puts on
		// Target, unless actor 1 is dead.
		if (this.Ticks >= this.StepLimit || this.IsDead(3)) {
			if (!this.IsDead(1)) {
				this.Target.DeltaX = 0;
				this.Target.Height = 0;
				this.Target.IsGrabbed = false;
			}
			this.OnReset();
			return;
		}
		for (int i = 0; i < this.Bullets.CountNullSafe(); i++) {
			SteeringAgent agent = (SteeringAgent)this.Bullets.LookupAt(i);
			agent.CountAndAdvanceThird();
			// One step after arriving, the agent stops moving sideways and rises 4 per step. It is
			// removed after Stage + 7 steps.
			if (agent.StepCount == agent.Stage + 1) {
				agent.VelocityX = 0;
				agent.VelocityY = -4;
			}
			if (agent.StepCount > agent.Stage + 7) {
				this.Bullets.UnlinkItem(agent);
				i--;
			}
		}
		// Only used for the vertical placement of the second shot on ticks 8 and 12.
		int offsetY = 5;
		if (this.Ticks <= 14) {
			if (this.Ticks == 1) {
				this.BounceSpeed = 12;
			}
			// Lifts Target2 by 12, 10, 8, 6, 4 and 2 over ticks 1 to 6, a rise of 42. From tick 7
			// the heights are fixed at 40 and 45.
			if (this.Ticks >= 1 && this.Ticks <= 6) {
				this.Target2.Height += this.BounceSpeed;
				this.BounceSpeed -= 2;
			}
			if (this.Ticks > 6) {
				this.BounceSpeed = 0;
				this.ApplyTargetState(-1, this.Target2);
				this.Target.PositionY = this.Target2.PositionY;
				this.Target.DeltaX = 0;
				this.Target.Height = 40;
				this.Target2.Height = 45;
			} else if (this.Ticks == 4) {
				this.ApplyTargetState(-1, this.Target2);
			} else if (this.Ticks >= 2) {
				this.ApplyTargetState(-1, this.Target2);
			}
		}
		// The two hit ticks each play a sound, set the random flag, and hit Target2. They also
		// fire a shot at Target, offset 20 toward the side that Mode faces.
		if (this.Ticks == 8 || this.Ticks == 12) {
			if (this.SoundEnabled) {
				AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
			}
			this.SetRandomFlag(5, 5, 10, true);
			this.ApplyTargetState(1, this.Target2);
			int offsetX = 20;
			if (this.Mode == 0) {
				offsetX = -20;
			}
			GameScreen.FireAimedShot(10, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Height - this.Target2.Size / 2, this.Mode, this.Leader);
			GameScreen.FireAimedShot(108, 2, this.Target.PositionX + offsetX, this.Target.PositionY - this.Target.Height - this.Target.Size / 2 - 10 + offsetY, this.Mode, this.Leader);
		}
		if (this.Ticks == 1) {
			int dx = 0;
			// dx is 0, so the agent's motion is worked out for a purely vertical move from this Y
			// to Target2. It is then placed at Target2's position.
			int dy = this.Target2.PositionY - this.Y;
			SteeringAgent agent = new SteeringAgent();
			agent = this.ComputeFractionK(dx, dy, agent);
			agent.PosX = this.Target2.PositionX;
			agent.PosY = this.Target2.PositionY;
			this.Bullets.PushBack(agent);
			int shift = (this.Mode == 0) ? 5 : -5;
			GameScreen.FireAimedShot(181, 0, this.Target.PositionX + shift, this.Target.PositionY + 22, this.Mode, this.Leader);
		}
		// The j-th effect starts moving only after tick 8 + 4j, so effect 0 starts after tick 8
		// and effect 2 after tick 16.
		for (int j = 0; j < this.Effects.CountNullSafe(); j++) {
			if (this.Ticks > 8 + j * 4) {
				((SteeringAgent)this.Effects.LookupAt(j)).CountAndAdvanceThird();
			}
		}
	}

	/// <summary>
	/// Moves ally shots along. Agents tied to an enemy fire a hit and apply state 2 to it on
	/// arrival, and every agent is deleted 3 steps after its Stage. New agents are spawned on the
	/// even ticks 10 to 18.
	/// </summary>
	private void UpdateAllyFire() {
		for (int i = 0; i < this.Bullets.CountNullSafe(); i++) {
			SteeringAgent agent = (SteeringAgent)this.Bullets.LookupAt(i);
			agent.CountAndAdvanceThird();
			if (agent.StepCount == agent.Stage && agent.Behavior != null) {
				GameScreen.FireAimedShot(123, 3, agent.PosX, agent.PosY, this.Mode, this.Leader);
				this.ApplyTargetState(2, agent.Behavior);
			}
			if (agent.StepCount >= agent.Stage + 3) {
				this.Bullets.DeleteSlot(i);
				i--;
			}
		}
		if (this.Ticks >= 10 && this.Ticks % 2 == 0 && this.Ticks < 20) {
			if (this.SpawnIndex < this.LastCollision.CountNullSafe()) {
				// If unspawned entries remain, this walks the whole list from index 0 in a single
				// tick. It adds 1 to SpawnIndex for each non-null point, whether or not its actor
				// is found.
				for (int i = 0; i < this.LastCollision.CountNullSafe(); i++) {
					Point3D point = (Point3D)this.LastCollision.LookupAt(i);
					if (point != null) {
						Actor3 enemy = Actor3.Find(point.Identifier, point.Level);
						if (enemy != null) {
							SteeringAgent agent = new SteeringAgent();
							agent.PosX = this.X;
							agent.PosY = this.Y;
							int dx = enemy.PositionX - agent.PosX;
							int dy = enemy.PositionY - enemy.Size / 2 - agent.PosY;
							agent = this.ComputeFractionK(dx, dy, agent);
							agent.Behavior = enemy;
							agent.Phase = TrigLookup.RandomWithSign(4);
							this.Bullets.PushBack(agent);
						}
						this.SpawnIndex++;
					}
				}
			} else {
				SteeringAgent randomAgent = new SteeringAgent();
				randomAgent.PosX = this.X;
				randomAgent.PosY = this.Y;
				// The random target reach scales with Score, so a Score of 2 gives 300 plus
				// jitter.
				int dx = 150 * this.Score + TrigLookup.RandomPositiveNonZeroB(50);
				int dy = TrigLookup.RandomPositiveNonZeroB(40);
				randomAgent = this.ComputeFractionK(dx, dy, randomAgent);
				randomAgent.Behavior = null;
				randomAgent.Phase = TrigLookup.RandomWithSign(4);
				// These agents have no Behavior, so they never fire a hit. Adding 5 to Stage keeps
				// them alive 5 steps longer before the Stage + 3 deletion.
				randomAgent.Stage += 5;
				this.Bullets.PushBack(randomAgent);
			}
		}
		if (this.Ticks == 20) {
			this.Target.IsKnockedDown = true;
		}
		if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0) {
			this.OnReset();
		}
	}

	public void UpdateSpecialPhase() {
		// On ending, each remaining agent bursts at its position and applies state 1 to its enemy.
		// Every agent added in this method has its Behavior set.
		if (this.Ticks >= this.StepLimit || this.IsDead(1)) {
			if (this.SoundEnabled) {
				AudioManager.PlayEffectSlotShifted(9, AudioManager.MusicVolume);
			}
			this.SetRandomFlag(10, 5, 10, true);
			for (int i = 0; i < this.Bullets.CountNullSafe(); i++) {
				SteeringAgent agent = (SteeringAgent)this.Bullets.LookupAt(i);
				int effectKind = 2;
				GameScreen.FireAimedShot(64, effectKind, agent.PosX, agent.PosY - agent.Behavior.Size / 2, this.Mode, this.Leader);
				this.ApplyTargetState(1, agent.Behavior);
			}
			this.OnReset();
			return;
		}
		// DeltaX is set after this add on tick 6 and zeroed after it on tick 14. The anchor
		// therefore moves on ticks 7 to 14, which is 8 steps of 8, or 64 in all.
		this.anchorX += this.DeltaX;
		if (this.Ticks == 6) {
			this.DeltaX = 8;
			if (this.Mode == 0) {
				this.DeltaX = -8;
			}
			this.Target.DeltaX = this.DeltaX;
		}
		if (this.Ticks == 10 && !GameClient.IsLowGraphics) {
			GameScreen.FireAimedShot(137, 1, this.Target.PositionX, this.Target.PositionY + 10, this.Mode, this.Leader);
		}
		if (this.Ticks == 12) {
			this.Target.IsGrabbed = true;
		}
		if (this.Ticks == 14) {
			this.DeltaX = 0;
			this.Target.DeltaX = this.DeltaX;
			this.Target.IsGrabbed = true;
		}
		if (this.Ticks == 20) {
			for (int i = 0; i < this.LastCollision.CountNullSafe(); i++) {
				Point3D point = (Point3D)this.LastCollision.LookupAt(i);
				if (point != null) {
					Actor3 enemy = Actor3.Find(point.Identifier, point.Level);
					if (enemy != null) {
						GameScreen.FireAimedShot(108, 1, enemy.PositionX, enemy.PositionY - enemy.Size / 2, this.Mode, this.Leader);
					}
				}
			}
		}
		// Spawns one agent toward the next recorded enemy on ticks 12, 15, 18 and so on. It starts
		// from Target's height while actor 1 is alive, and from this Y otherwise.
		if (this.Ticks >= 10 && this.Ticks % 3 == 0 && this.SpawnIndex < this.LastCollision.CountNullSafe()) {
			Point3D nextPoint = (Point3D)this.LastCollision.LookupAt(this.SpawnIndex);
			this.SpawnIndex++;
			if (nextPoint != null) {
				Actor3 nextEnemy = Actor3.Find(nextPoint.Identifier, nextPoint.Level);
				if (nextEnemy != null) {
					SteeringAgent agent = new SteeringAgent();
					int startY = this.Y;
					if (!this.IsDead(1)) {
						startY = this.Target.PositionY;
					}
					int dx = nextEnemy.PositionX - this.X;
					int dy = nextEnemy.PositionY - startY;
					agent = this.ComputeFractionF(dx, dy, agent, this.X, startY, nextEnemy.PositionX, nextEnemy.PositionY);
					agent.Behavior = nextEnemy;
					this.Bullets.PushBack(agent);
				}
			}
		}
		for (int i = 0; i < this.Bullets.CountNullSafe(); i++) {
			SteeringAgent shot = (SteeringAgent)this.Bullets.LookupAt(i);
			shot.CountAndAdvanceThird();
			// On arrival the agent stops and snaps to its enemy. After that, the enemy's height is
			// set to a new random value each step. For the three steps Stage + 1 to Stage + 3 it
			// also gets state -1. Agents are not removed here. They stay until the end branch
			// bursts them.
			if (shot.StepCount == shot.Stage) {
				this.ApplyTargetState(1, shot.Behavior);
				shot.VelocityX = 0;
				shot.VelocityY = 0;
				shot.PosX = shot.Behavior.PositionX;
				shot.PosY = shot.Behavior.PositionY;
			}
			if (shot.StepCount > shot.Stage) {
				shot.Behavior.Height = TrigLookup.RandomWithSign(20, 30);
				if (shot.StepCount < shot.Stage + 4) {
					this.ApplyTargetState(-1, shot.Behavior);
				}
			}
		}
		// Flips direction and puts Target back at SavedX and SavedY. It then places this actor and
		// its anchors beside Target, with a mirrored shift and anchor when Mode is 2.
		if (this.Ticks == 24) {
			this.ToggleDirection();
			this.Target.Mode = this.Mode;
			this.Target.PositionX = this.SavedX;
			this.Target.PositionY = this.SavedY;
			this.X = this.Target.PositionX;
			this.Y = this.Target.PositionY - this.Target.Size / 2;
			this.anchorX = this.X - 15;
			this.anchorY = this.Target.PositionY - 22;
			int shiftX = -15;
			if (this.Mode == 2) {
				shiftX = 15;
				this.anchorX = this.X - 63;
			}
			this.X += shiftX;
			this.Y -= 5;
		}
		if (this.Ticks == 26) {
			this.Target.IsGrabbed = false;
		}
	}

	/// <summary>
	/// Rebuilds each static sprite definition when it is null, when its Columns count differs from
	/// the value checked here, or when force is set. Otherwise the existing one is kept.
	/// </summary>
	public static void LoadSprites2(bool force = false) {
		if (force || BattleStage.EnemySprites == null || BattleStage.EnemySprites.Columns != 1) {
			BattleStage.EnemySprites = CreateSpriteDef(-114, 7);
		}
		if (force || BattleStage.CoinSprites == null || BattleStage.CoinSprites.Columns != 5) {
			BattleStage.CoinSprites = CreateSpriteDef(31, 2);
		}
		if (force || BattleStage.BulletSprite == null || BattleStage.BulletSprite.Columns != 3) {
			BattleStage.BulletSprite = CreateSpriteDef(-129, 1);
		}
		if (force || BattleStage.EnemySprite == null || BattleStage.EnemySprite.Columns != 6) {
			BattleStage.EnemySprite = CreateSpriteDef(-179, 2);
		}
		if (force || BattleStage.FrameSetE == null || BattleStage.FrameSetE.Columns != 0) {
			BattleStage.FrameSetE = CreateSpriteDef(-37, 8);
		}
		if (force || BattleStage.BulletSprites == null || BattleStage.BulletSprites.Columns != 1) {
			BattleStage.BulletSprites = CreateSpriteDef(121, 7);
		}
	}

	/// <summary>
	/// For Mode 0 the actor moves 30 left and the shot goes 45 right of that, so the shot ends up
	/// 15 right of the starting X. Other modes mirror this. StepLimit is also set to 10.
	/// </summary>
	public void BeginEncounter() {
		if (this.Mode == 0) {
			this.X -= 30;
		} else {
			this.X += 30;
		}
		this.Y -= 15;
		this.Sprite = new TileSheet(116, 38, 53);
		this.Shadow = new TileSheet(117, 38, 22);
		this.StepLimit = 10;
		int shotX = this.X;
		if (this.Mode != 0) {
			shotX -= 45;
		} else {
			shotX += 45;
		}
		GameScreen.FireAimedShot(30, 0, shotX, this.Y - 30, 300, this.Mode, this.Leader);
	}

	/// <summary>
	/// Draws up to four parts, each anchored bottom-centre at its own entry in OffsetsX and
	/// PartOffsetY, from index 0 to 3. The flags IsHit, IsDying and IsPaused, and Priority 1999,
	/// decide which parts are drawn.
	/// </summary>
	public void DrawSprites5(CustomGuiRenderer renderer) {
		if (!this.IsHit) {
			if (this.Priority == 1999) {
				this.Sprite.DrawTop(this.Ammo, this.X + this.OffsetsX[0], this.Y + this.PartOffsetY[0], 0, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AlignHCenter, renderer);
			}
			this.Icon.DrawTop(this.Ammo, this.X, this.Y, 0, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AlignHCenter, renderer);
			this.Shadow.DrawTop(this.Ammo, this.X + this.OffsetsX[1], this.Y + this.PartOffsetY[1], 0, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AlignHCenter, renderer);
		}
		if (!this.IsDying && this.Priority == 1999) {
			this.Sprite.DrawTop(this.Energy, this.X + this.OffsetsX[2], this.Y + this.PartOffsetY[2], 0, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AlignHCenter, renderer);
		}
		if (!this.IsPaused) {
			this.Shadow.DrawTop(this.Shield, this.X + this.OffsetsX[3], this.Y + this.PartOffsetY[3], 0, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AlignHCenter, renderer);
		}
	}

	public void UpdateStars() {
		for (int i = 0; i < this.Bullets.CountNullSafe(); i++) {
			SpriteObject star = (SpriteObject)this.Bullets.LookupAt(i);
			// Velocity flips only after a bound is reached, so an item can overshoot by up to one
			// step. For example, Y −2 with VelocityY 4 goes to 2, then flips and returns to −2.
			if ((star.VelocityY > 0 && star.Y >= 0) || (star.VelocityY < 0 && star.Y <= -30)) {
				star.VelocityY = -star.VelocityY;
			}
			star.Y += star.VelocityY;
		}
		// On tick 30 Target is moved to the clip origin, unless actor 1 is dead.
		if (this.Ticks == 30 && !this.IsDead(1)) {
			this.Target.PositionX = this.ClipLeft;
			this.Target.PositionY = this.ClipTop;
		}
		// Unlike the other phases, this resets at StepLimit without waiting for Bullets to empty.
		if (this.Ticks >= this.StepLimit) {
			this.OnReset();
		}
	}

	public void UpdateShots6() {
		// On ticks 10, 14 and 18 a sound plays. When actor 2 is alive, an agent is also launched
		// at the middle of Target2.
		if (this.Ticks == 10 || this.Ticks == 14 || this.Ticks == 18) {
			this.PlaySound(21);
			if (!this.IsDead(2)) {
				SteeringAgent agent = new SteeringAgent();
				int dx = this.Target2.PositionX - this.X;
				int dy = this.Target2.PositionY - this.Target2.Size / 2 - this.Y;
				agent = this.ComputeFractionK(dx, dy, agent);
				this.Bullets.PushBack(agent);
			}
		}
		for (int i = 0; i < this.Bullets.CountNullSafe(); i++) {
			SteeringAgent shot = (SteeringAgent)this.Bullets.LookupAt(i);
			shot.CountAndAdvanceThird();
			if (shot.StepCount >= shot.Stage) {
				GameScreen.FireAimedShot(61, 0, shot.PosX, shot.PosY, this.Mode, this.Leader);
				// After the impact, state 0 is applied to Target2 only when this random call
				// returns 0.
				if (TrigLookup.RandomWithSign(3) == 0) {
					this.ApplyTargetState(0, this.Target2);
				}
				this.Bullets.UnlinkItem(shot);
				i--;
			}
		}
		if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0) {
			this.OnReset();
		}
	}
}
