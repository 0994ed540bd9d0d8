/*
 * Scripted per-tick behaviour for a battle stage: most routines read Ticks, act on fixed tick
 * values by firing shots through GameScreen, playing sounds and spawning or aging SpriteObject and
 * SteeringAgent entries in Bullets and Effects, then call OnReset once Ticks reaches StepLimit.
 * Most of them also wait for Bullets to drain before resetting; HandleDefeat, UpdateEndSequence
 * and RenderSequence do not, and UpdateFrame8 also ends early when IsDead(1). Target and Target2
 * are the two actors being acted on, and their positions steer most aims. Mode picks left or right
 * offsets, and Priority or Friction choose variants. LastCollision supplies the actors hit by a
 * sequence.
 */
using UnityEngine;

public partial class BattleStage : ActorBase2 {

    /// <summary>
    /// Moves every bullet and drops expired ones, spawns a ring of sparks around each effect at
    /// tick 7 and a second ring at tick 12, applies state 1 to each collided actor at tick 26, and
    /// resets only after the time limit when no bullets remain.
    /// </summary>
    private void UpdateEnemies6() {
        // The count is re-read on every pass because removing an item shrinks the list.
        for (int index = 0; index < this.Bullets.CountNullSafe(); index++) {
            SpriteObject sprite = (SpriteObject) this.Bullets.LookupAt(index);
            sprite.MoveByVelocity();
            if (sprite.Age >= sprite.MaxAge) {
                PlaySound(15);
                this.Bullets.UnlinkItem(sprite);
                // Stepping back keeps the item that slid into this slot from being skipped;
                // removing index 2 moves old index 3 to 2, which is processed next.
                index--;
            }
        }
        if (this.Ticks == 7) {
            PlaySound(15);
            // 12 rays when Priority is 3, else 16. The step is integer 360/rayCount: 30 degrees
            // for 12, but 22 for 16, so sixteen rays span 352 degrees rather than a full circle.
            int rayCount = 12;
            if (this.Priority != 3) {
                rayCount = 16;
            }
            // Declared outside the effect loop, so a second source continues from the angle where
            // the first one stopped instead of restarting at 0; the modulo keeps it in 0..359.
            int angle = 0;
            for (int effectIndex = 0; effectIndex < this.Effects.CountNullSafe(); effectIndex++) {
                SpriteObject source = (SpriteObject) this.Effects.LookupAt(effectIndex);
                for (int ray = 0; ray < rayCount; ray++) {
                    angle %= 360;
                    // Spawn position is the effect's coordinates multiplied by 1000.
                    SpriteObject spark = new SpriteObject(source.X * 1000, source.Y * 1000);
                    spark.VelocityX = TrigLookup.CosineLookupDegrees(angle) * Tolerance;
                    // Vertical speed uses half of Tolerance, so the ring spreads twice as far
                    // horizontally as vertically; with Tolerance 12 the factors are 12 and 6.
                    spark.VelocityY = TrigLookup.SineLookupDegrees(angle) * (this.Tolerance / 2);
                    spark.MaxAge = 7;
                    spark.Phase = 0;
                    this.Bullets.PushBack(spark);
                    angle += 360 / rayCount;
                }
            }
        }
        if (this.Ticks == 12) {
            PlaySound(15);
            SetRandomFlag(1, 6, 12, true);
            // Starting at 15 degrees offsets this ring from the tick-7 ring. With 20 rays the step
            // is exactly 18 degrees; with 16 it is 22.
            int burstAngle = 15;
            int burstCount = 16;
            if (this.Priority != 3) {
                burstCount = 20;
            }
            for (int effectIndex = 0; effectIndex < this.Effects.CountNullSafe(); effectIndex++) {
                SpriteObject burstSource = (SpriteObject) this.Effects.LookupAt(effectIndex);
                for (int ray = 0; ray < burstCount; ray++) {
                    burstAngle %= 360;
                    SpriteObject burst = new SpriteObject(burstSource.X * 1000, burstSource.Y * 1000);
                    burst.VelocityX = TrigLookup.CosineLookupDegrees(burstAngle) * Tolerance;
                    burst.VelocityY = TrigLookup.SineLookupDegrees(burstAngle) * (this.Tolerance / 2);
                    burst.MaxAge = 12;
                    // A random signed boost bounded by Sprite.Rows, set only on this second ring.
                    burst.BoostAge = TrigLookup.RandomWithSign(Sprite.Rows);
                    burst.Phase = 1;
                    this.Bullets.PushBack(burst);
                    burstAngle += 360 / burstCount;
                }
            }
        }
        if (this.Ticks == 26) {
            // Null entries in LastCollision are skipped.
            for (int hitIndex = 0; hitIndex < this.LastCollision.CountNullSafe(); hitIndex++) {
                Point3D point = (Point3D) this.LastCollision.LookupAt(hitIndex);
                if (point != null) {
                    Actor3 actor = Actor3.Find(point.Identifier, point.Level);
                    ApplyTargetState(1, actor);
                }
            }
        }
        // Both conditions must hold, so the sequence keeps running past StepLimit until every
        // spark has aged out.
        if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0) {
            // The target is unlocked only while it is alive; OnReset runs either way.
            if (!IsDead(1)) {
                Target.Locked = false;
            }
            OnReset();
        }
    }

    /// <summary>
    /// Each steering agent advances every tick; once its StepCount reaches its Stage it fires shots
    /// 93 and 8 at its position and is removed. At ticks 3 and 11 two missiles launch toward
    /// Target2 unless it is dead.
    /// </summary>
    private void UpdateEnemyWave() {
        for (int index = 0; index < this.Bullets.CountNullSafe(); index++) {
            SteeringAgent agent = (SteeringAgent) this.Bullets.LookupAt(index);
            agent.CountAndAdvanceThird();
            if (agent.StepCount >= agent.Stage) {
                GameScreen.FireAimedShot(93, 0, agent.PosX, agent.PosY, this.Mode, this.Leader);
                GameScreen.FireAimedShot(8, 0, agent.PosX, agent.PosY, this.Mode, this.Leader);
                this.Bullets.UnlinkItem(agent);
                // Compensates for the removal, as in UpdateEnemies6.
                index--;
            }
        }
        if (this.Ticks == 3 || this.Ticks == 11) {
            if (this.SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(11, AudioManager.MusicVolume);
            }
            if (!IsDead(2)) {
                for (int shot = 0; shot < 2; shot++) {
                    SteeringAgent missile = new SteeringAgent(this.X, this.Y);
                    int offsetX = this.Target2.PositionX - this.X;
                    // Aims at the vertical middle of Target2: PositionY 200 and Size 40 give 180,
                    // minus this.Y.
                    int offsetY = (this.Target2.PositionY - (this.Target2.Size / 2)) - this.Y;
                    // The agent returned here replaces the one just built, so any setup must
                    // follow this call.
                    missile = ComputeFractionK(offsetX, offsetY, missile);
                    missile.Phase = TrigLookup.RandomWithSign(3);
                    missile.Slot = this.Mode;
                    this.Bullets.PushBack(missile);
                }
            }
        }
        if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0) {
            OnReset();
        }
    }

    public void RenderPhaseEffects() {
        // Tick 1 fires shot 30 at the target's middle, passing 300 as an extra argument.
        if (this.Ticks == 1 && !IsDead(1)) {
            GameScreen.FireAimedShot(30, 0, Target.PositionX, Target.PositionY - (Target.Size / 2), 300, this.Mode, this.Leader);
        }
        if (this.Ticks == 11) {
            if (this.SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(12, AudioManager.MusicVolume);
            }
            // The second shot sits 20 units right of X, or 20 left when Mode is 0.
            int offset = 20;
            if (this.Mode == 0) {
                offset = -20;
            }
            if (!IsDead(1)) {
                GameScreen.FireAimedShot(16, 0, this.X, (Target.PositionY - (Target.Size / 2)) - 10, this.Mode, this.Leader);
                GameScreen.FireAimedShot(16, 1, this.X + offset, (Target.PositionY - (Target.Size / 2)) - 10, this.Mode, this.Leader);
            }
        }
        if (!IsDead(3) && this.Ticks == 12) {
            sbyte direction = 0;
            // Direction is 2 when Target is left of Target2, otherwise 0.
            if (Target.PositionX < this.Target2.PositionX) {
                direction = 2;
            }
            int shotOffset = 18;
            if (this.Mode == 0) {
                shotOffset = -18;
            }
            // The Y also subtracts Target.Elevation, so a raised target is hit at its drawn
            // height.
            GameScreen.FireSkillShot(27, 0, Target.PositionX + shotOffset, (Target.PositionY - Target.Elevation) - (Target.Size / 2), this.Target2.Identifier, this.Target2.Team, direction, this.Leader);
        }
        if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0) {
            // A closing shot 1 lands at the clip origin just before the reset.
            GameScreen.FireAimedShot(1, 0, this.ClipLeft, this.ClipTop, this.Mode, this.Leader);
            OnReset();
        }
    }

    /// <summary>
    /// Moves Target with DeltaX for ticks 0 and 1 and against it afterwards. At the limit it stops
    /// the target and fires a closing shot chosen by Priority, then resets without waiting for
    /// bullets.
    /// </summary>
    public void HandleDefeat() {
        if (!IsDead(1)) {
            if (this.Ticks < 2) {
                Target.DeltaX = this.DeltaX;
            } else {
                Target.DeltaX = -this.DeltaX;
            }
        }
        if (this.Ticks >= this.StepLimit) {
            if (!IsDead(1)) {
                Target.DeltaX = 0;
            }
            if (this.Priority == 149) {
                // Priorities 149 and 143 differ only in shot id (8 or 11); both spread by up to 5
                // and 10 and apply state 0 to Target2.
                GameScreen.FireAimedShot(8, 0, this.ClipLeft + TrigLookup.RandomPositiveNonZeroB(5), this.ClipTop + TrigLookup.RandomPositiveNonZeroB(10), this.Mode, this.Leader);
                ApplyTargetState(0, this.Target2);
            } else if (this.Priority == 143) {
                GameScreen.FireAimedShot(11, 0, this.ClipLeft + TrigLookup.RandomPositiveNonZeroB(5), this.ClipTop + TrigLookup.RandomPositiveNonZeroB(10), this.Mode, this.Leader);
                ApplyTargetState(0, this.Target2);
            } else {
                // Any other Priority fires shot 1 with a wider spread of up to 15 on each axis and
                // applies no state.
                GameScreen.FireAimedShot(1, 0, this.ClipLeft + TrigLookup.RandomPositiveNonZeroB(15), this.ClipTop + TrigLookup.RandomPositiveNonZeroB(15), this.Mode, this.Leader);
            }
            OnReset();
        }
    }

    /// <summary>
    /// Sets Tolerance, the ring speed used by UpdateEnemies6, a 20-tick limit, and takes Mode from
    /// the target's facing. Priority 277 swaps sheet 429 for 430.
    /// </summary>
    public void Initialize3() {
        this.Tolerance = 12;
        this.StepLimit = 20;
        this.Mode = Target.FacingDirection;
        Sprite = new TileSheet(429, 4);
        if (this.Priority == 277) {
            Sprite = new TileSheet(430, 4);
        }
    }

    /// <summary>
    /// Indices 467..478 map to 1700..1711 (470 gives 1703); every other index gets 1226 added, so
    /// 486 gives 1712 and 490 gives 1716.
    /// </summary>
    private static TileSheet CreateSpriteDef(int index, int columns) {
        return new TileSheet(index >= 467 && index <= 478 ? index + 1700 + (-467) : index + 1712 + (-486), columns, true);
    }

    /// <summary>
    /// Same pattern as RenderPhaseEffects, but with two volleys at ticks 4 and 16, skill shots of
    /// variant 1 at ticks 5 and 17, and an opening shot at tick 7 aimed at the target's top edge
    /// (PositionY minus full Size) with 250.
    /// </summary>
    public void RenderShipEffects() {
        if (this.Ticks == 7 && !IsDead(1)) {
            GameScreen.FireAimedShot(30, 0, Target.PositionX, Target.PositionY - Target.Size, 250, this.Mode, this.Leader);
        }
        if (this.Ticks == 4 || this.Ticks == 16) {
            if (this.SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(12, AudioManager.MusicVolume);
            }
            if (!IsDead(1)) {
                int offset = 20;
                if (this.Mode == 0) {
                    offset = -20;
                }
                if (!IsDead(1)) {
                    GameScreen.FireAimedShot(16, 0, this.X, (Target.PositionY - (Target.Size / 2)) - 10, this.Mode, this.Leader);
                    GameScreen.FireAimedShot(16, 1, this.X + offset, (Target.PositionY - (Target.Size / 2)) - 10, this.Mode, this.Leader);
                }
            }
        }
        if (!IsDead(3) && (this.Ticks == 5 || this.Ticks == 17)) {
            sbyte direction = 0;
            if (Target.PositionX < this.Target2.PositionX) {
                direction = 2;
            }
            int shotOffset = 18;
            if (this.Mode == 0) {
                shotOffset = -18;
            }
            GameScreen.FireSkillShot(27, 1, Target.PositionX + shotOffset, (Target.PositionY - Target.Elevation) - (Target.Size / 2), this.Target2.Identifier, this.Target2.Team, direction, this.Leader);
        }
        if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0) {
            GameScreen.FireAimedShot(1, 0, this.ClipLeft, this.ClipTop, this.Mode, this.Leader);
            OnReset();
        }
    }

    /// <summary>
    /// Kind 0 lays a horizontal row spaced 15 apart that rises with VelocityY -7; kind 1 lays a
    /// vertical column spaced 15 apart moving with VelocityX -5. Other kinds, and a count of zero
    /// or less, spawn nothing.
    /// </summary>
    public void SpawnBullets(int kind, int x, int y, int count) {
        switch (kind) {
            case 0:
                for (int index = 0; index < count; index++) {
                    SpriteObject bullet = new SpriteObject();
                    bullet.Y = y;
                    if (this.Mode == 2) {
                        // With Mode 2 the row extends rightward: x 100 and count 3 give 100, 115
                        // and 130. Any other Mode extends it leftward.
                        bullet.X = x + (15 * index);
                    } else {
                        bullet.X = x - (15 * index);
                    }
                    bullet.VelocityY = -7;
                    bullet.Phase = 2;
                    bullet.MaxAge = 4;
                    // Size is 2 or 0, chosen by whether the random value is non-zero.
                    bullet.Size = TrigLookup.RandomWithSign(2) != 0 ? (sbyte) 2 : (sbyte) 0;
                    this.Bullets.PushBack(bullet);
                }
                return;
            case 1:
                for (int index = 0; index < count; index++) {
                    SpriteObject bullet = new SpriteObject();
                    bullet.Y = y + (index * 15);
                    bullet.X = x;
                    bullet.VelocityX = -5;
                    bullet.Phase = 3;
                    bullet.MaxAge = 4;
                    bullet.Size = TrigLookup.RandomWithSign(2) != 0 ? (sbyte) 2 : (sbyte) 0;
                    this.Bullets.PushBack(bullet);
                }
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Drives a hit-and-mark sequence. Once the time limit is reached or Target is dead, it fires
    /// shot 64 at every marker, applies state 1 to each marker's actor and resets. The return skips
    /// the rest of that tick.
    /// </summary>
    public void UpdateFrame8() {
        if (this.Ticks >= this.StepLimit || IsDead(1)) {
            if (this.SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(9, AudioManager.MusicVolume);
            }
            SetRandomFlag(10, 5, 10, true);
            for (int index = 0; index < this.Bullets.CountNullSafe(); index++) {
                SpriteObject marker = (SpriteObject) this.Bullets.LookupAt(index);
                int variant = 0;
                if (this.Priority == 185) {
                    variant = 1;
                }
                GameScreen.FireAimedShot(64, variant, marker.X, marker.Y, this.Mode, this.Leader);
                ApplyTargetState(1, marker.Target);
            }
            OnReset();
            return;
        }
        // anchorX drifts by DeltaX every tick until tick 14 zeroes it.
        this.anchorX += this.DeltaX;
        if (this.Ticks == 6) {
            // From tick 6 the stage and Target slide 8 units per tick, leftward when Mode is 0.
            this.DeltaX = 8;
            if (this.Mode == 0) {
                this.DeltaX = -8;
            }
            Target.DeltaX = this.DeltaX;
        }
        // An extra shot 137 fires only for Priority 217 and only when low graphics is off.
        if (this.Ticks == 10 && this.Priority == 217 && !GameClient.IsLowGraphics) {
            GameScreen.FireAimedShot(137, 0, Target.PositionX, Target.PositionY + 10, this.Mode, this.Leader);
        }
        if (this.Ticks == 12) {
            Target.Locked = true;
        }
        if (this.Ticks == 14) {
            this.DeltaX = 0;
            Target.DeltaX = this.DeltaX;
            Target.Locked = true;
        }
        if (this.Ticks == 20) {
            // At tick 20 every collided actor that still resolves gets shots 108 and 24.
            for (int hitIndex = 0; hitIndex < this.LastCollision.CountNullSafe(); hitIndex++) {
                Point3D point = (Point3D) this.LastCollision.LookupAt(hitIndex);
                if (point != null) {
                    Actor3 actor = Actor3.Find(point.Identifier, point.Level);
                    if (actor != null) {
                        GameScreen.FireAimedShot(108, 1, actor.PositionX, actor.PositionY - (actor.Size / 2), this.Mode, this.Leader);
                        GameScreen.FireSkillShot(24, 0, actor.PositionX, actor.PositionY, actor.Identifier, actor.Team, 0, null);
                    }
                }
            }
        }
        // From tick 16, on every tick divisible by 3 (18, 21, 24, ...), one LastCollision entry
        // becomes a marker. SpawnIndex advances even when the entry is null or the actor is gone,
        // so that entry is consumed without a marker.
        if (this.Ticks >= 16 && this.Ticks % 3 == 0 && this.SpawnIndex < this.LastCollision.CountNullSafe()) {
            Point3D nextPoint = (Point3D) this.LastCollision.LookupAt(this.SpawnIndex);
            this.SpawnIndex++;
            if (nextPoint != null) {
                Actor3 nextActor = Actor3.Find(nextPoint.Identifier, nextPoint.Level);
                if (nextActor != null) {
                    SpriteObject marker = new SpriteObject(nextActor.PositionX, nextActor.PositionY - (nextActor.Size / 2));
                    marker.Target = nextActor;
                    this.Bullets.PushBack(marker);
                }
            }
        }
        for (int index = 0; index < this.Bullets.CountNullSafe(); index++) {
            SpriteObject marker = (SpriteObject) this.Bullets.LookupAt(index);
            marker.Age++;
            // Markers follow their actor's middle every tick. Target is always set because markers
            // are pushed only for a found actor.
            marker.X = marker.Target.PositionX;
            marker.Y = marker.Target.PositionY - (marker.Target.Size / 2);
        }
        // At tick 24 Target returns to SavedX/SavedY facing the toggled direction. The stage is
        // then placed 15 units to the side (the side depends on Mode) and 5 units up, and the
        // anchor is reset: 63 left of X when Mode is 2, else 15.
        if (this.Ticks == 24) {
            ToggleDirection();
            Target.Mode = this.Mode;
            Target.PositionX = this.SavedX;
            Target.PositionY = this.SavedY;
            this.X = Target.PositionX;
            this.Y = Target.PositionY - (Target.Size / 2);
            this.anchorX = this.X - 15;
            this.anchorY = Target.PositionY - 22;
            int shift = -15;
            if (this.Mode == 2) {
                shift = 15;
                this.anchorX = this.X - 63;
            }
            this.X += shift;
            this.Y -= 5;
        }
        if (this.Ticks == 26) {
            Target.Locked = false;
        }
    }

    private void UpdateSpritesAndEffects() {
        // Target stays locked for ticks 2 through 25 and unlocked outside that window.
        if (this.Ticks <= 1 || this.Ticks >= 26) {
            Target.Locked = false;
        } else {
            Target.Locked = true;
        }
        for (int index = 0; index < this.Effects.CountNullSafe(); index++) {
            SpriteObject effect = (SpriteObject) this.Effects.LookupAt(index);
            effect.MoveByVelocity();
            if (this.Friction == 1) {
                // With Friction 1 every effect gets a new random phase each tick.
                effect.Phase = TrigLookup.RandomWithSign(2);
            }
            if (effect.Age >= effect.MaxAge) {
                this.Effects.UnlinkItem(effect);
                index--;
            }
        }
        for (int index = 0; index < this.Bullets.CountNullSafe(); index++) {
            SpriteObject bullet = (SpriteObject) this.Bullets.LookupAt(index);
            bullet.MoveByVelocity();
            // Only Priority 241 leaves trails. Friction 1 adds two drifting particles per bullet
            // per tick that live 10 ticks; otherwise one short trail with MaxAge 3 is left at the
            // bullet.
            if (this.Priority == 241) {
                SpriteObject trail = new SpriteObject(bullet.X, bullet.Y);
                if (this.Friction == 1) {
                    trail.X = bullet.X + bullet.VelocityX + TrigLookup.RandomPositiveNonZeroB(5);
                    trail.Y = bullet.Y + bullet.VelocityY + 5 + TrigLookup.RandomPositiveNonZeroB(15);
                    trail.MaxAge = 10;
                    trail.VelocityX = TrigLookup.RandomPositiveNonZeroB(2);
                    trail.VelocityY = -TrigLookup.RandomSignedInRangeC(2, 5);
                    SpriteObject extraTrail = new SpriteObject(bullet.X + bullet.VelocityX + TrigLookup.RandomPositiveNonZeroB(5), bullet.Y + bullet.VelocityY + 5 + TrigLookup.RandomPositiveNonZeroB(15));
                    extraTrail.MaxAge = 10;
                    extraTrail.VelocityX = TrigLookup.RandomPositiveNonZeroB(2);
                    extraTrail.VelocityY = -TrigLookup.RandomSignedInRangeC(2, 5);
                    this.Effects.PushBack(extraTrail);
                } else {
                    trail.MaxAge = 3;
                    trail.Phase = TrigLookup.RandomWithSign(3);
                }
                this.Effects.PushBack(trail);
            }
            // Starting from the launch VelocityY of 9, one unit is removed per tick through age 10
            // and two per tick after, so the bullet slows, reverses and then speeds away.
            if (bullet.Age <= 10) {
                bullet.VelocityY--;
            } else {
                bullet.VelocityY -= 2;
            }
            // The hit on Target2 happens when Age equals 10, with shots 118 and 54 for Friction 1,
            // otherwise shot 1, and then state 2.
            if (bullet.Age == 10 && !IsDead(2)) {
                if (this.Friction == 1) {
                    GameScreen.FireAimedShot(118, 0, this.Target2.PositionX, this.Target2.PositionY - (this.Target2.Size / 2), this.Mode, this.Leader);
                    GameScreen.FireAimedShot(54, 0, this.Target2.PositionX, this.Target2.PositionY - (this.Target2.Size / 2), this.Mode, this.Leader);
                } else {
                    GameScreen.FireAimedShot(1, 0, this.Target2.PositionX, this.Target2.PositionY - (this.Target2.Size / 2), this.Mode, this.Leader);
                }
                ApplyTargetState(2, this.Target2);
            }
            if (bullet.Age >= bullet.MaxAge) {
                this.Bullets.UnlinkItem(bullet);
                index--;
            }
        }
        if (this.Ticks == 4) {
            if (this.SoundEnabled) {
                if (this.Friction == 0) {
                    AudioManager.PlayEffectSlotShifted(13, AudioManager.MusicVolume);
                } else {
                    AudioManager.PlayEffectSlotShifted(23, AudioManager.MusicVolume);
                }
            }
            SpriteObject projectile = new SpriteObject();
            // If Target2 is dead, the projectile aims at the clip origin instead.
            int aimX = this.ClipLeft;
            int aimY = this.ClipTop;
            if (!IsDead(2)) {
                aimX = this.Target2.PositionX;
                aimY = this.Target2.PositionY - (this.Target2.Size / 2);
            }
            // The projectile starts Score*240 to one side and moves 24*Score per tick. If each
            // move adds one velocity step, it covers the 240 units in 10 ticks, matching the
            // age-10 hit.
            projectile.X = aimX - (this.Score * 240);
            projectile.VelocityX = 24 * this.Score;
            projectile.Y = aimY - 55;
            projectile.VelocityY = 9;
            // Size carries Mode here.
            projectile.Size = this.Mode;
            projectile.MaxAge = 20;
            this.Bullets.PushBack(projectile);
        }
        if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0) {
            OnReset();
        }
    }

    private void UpdateEndSequence() {
        // At tick 3 shot 72, variant 2, fires 20 units ahead of X on the facing side.
        if (this.Ticks == 3 && !IsDead(1)) {
            int offset = 20;
            if (this.Mode == 0) {
                offset = -20;
            }
            GameScreen.FireAimedShot(72, 2, this.X + offset, Target.PositionY - (Target.Size / 2), this.Mode, this.Leader);
        }
        if (this.Ticks >= this.StepLimit) {
            if (!IsDead(1)) {
                // At the limit a living Target is knocked down, and the reset follows without
                // waiting for bullets.
                Target.KnockedDown = true;
            }
            GameScreen.FireAimedShot(1, 0, this.ClipLeft + TrigLookup.RandomPositiveNonZeroB(15), this.ClipTop + TrigLookup.RandomPositiveNonZeroB(15), this.Mode, this.Leader);
            OnReset();
        }
    }

    /// <summary>
    /// Steps 25 units toward the facing (left when Mode is 0), sets a 48-unit DeltaX the same way,
    /// moves 7 down, pins anchorX to the new X and sets a 20-tick limit.
    /// </summary>
    private void ResetPosition2() {
        Sprite = new TileSheet(20, 10, 10);
        if (this.Mode == 0) {
            this.X -= 25;
            this.DeltaX = -48;
        } else {
            this.X += 25;
            this.DeltaX = 48;
        }
        this.Y += 7;
        this.anchorX = this.X;
        this.StepLimit = 20;
    }

    public void RenderSequence() {
        // Bullets spawn at ticks 2, 6, 8, 12, 16 and 20 around Target2: alternately 90*Score to
        // either side and 60 above or below, and lastly 40*Score to one side at this.Y.
        switch (this.Ticks) {
            case 2:
                SpawnBullet(this.X, this.Y);
                break;
            case 6:
                SpawnBullet(this.Target2.PositionX + (90 * this.Score), this.Y - 60);
                break;
            case 8:
                SpawnBullet(this.Target2.PositionX - (90 * this.Score), this.Y - 60);
                break;
            case 12:
                SpawnBullet(this.Target2.PositionX + (90 * this.Score), this.Y + 60);
                break;
            case 16:
                SpawnBullet(this.Target2.PositionX - (90 * this.Score), this.Y + 60);
                break;
            case 20:
                SpawnBullet(this.Target2.PositionX + (40 * this.Score), this.Y);
                break;
            case 25:
                // Tick 25 moves Target beside Target2, flips the facing and frees Target. Tick 23
                // runs before this because the switch matches values, not the order of the cases.
                Target.PositionX = this.Target2.PositionX + (40 * this.Score);
                ToggleDirection();
                Target.Mode = this.Mode;
                Target.Locked = false;
                GameScreen.FireAimedShot(80, 0, Target.PositionX, this.Y, this.Mode, this.Leader);
                break;
            case 23:
                GameScreen.FireAimedShot(123, 2, this.Target2.PositionX, this.Y, this.Mode, this.Leader);
                break;
        }
        // Ticks 4, 8, ..., 24 read Bullets indices 0..5 in spawn order. Tick 8 reads the tick-6
        // bullet, because the tick-8 spawn above lands at index 2, and tick 24 reads the tick-20
        // bullet. This relies on SpawnBullet appending to Bullets.
        if (this.Ticks >= 4 && this.Ticks <= 24 && (this.Ticks - 4) % 4 == 0) {
            SpriteObject bullet = (SpriteObject) this.Bullets.LookupAt((this.Ticks - 4) / 4);
            Target.Locked = true;
            GameScreen.FireAimedShot(80, 0, bullet.X, bullet.Y, this.Mode, this.Leader);
        }
        // Resets at the limit whether or not bullets remain.
        if (this.Ticks >= this.StepLimit) {
            OnReset();
        }
    }

    private void RenderSprites(CustomGuiRenderer renderer) {
        for (int index = 0; index < this.Bullets.CountNullSafe(); index++) {
            SpriteObject bullet = (SpriteObject) this.Bullets.LookupAt(index);
            // Frames cycle 2, 3, 4 with Age, at layer 33 in the current Mode.
            Sprite.DrawTop(2 + (bullet.Age % 3), bullet.X, bullet.Y, this.Mode, 33, renderer);
        }
    }

    /// <summary>
    /// Sets the static Halted flag shared by all stages.
    /// </summary>
    public static void Halt() {
        Halted = true;
    }
}
