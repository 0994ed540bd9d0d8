/*
 * Holds one battle actor's setup and per-tick routines for several attacks. Setup methods move X
 * and Y toward the side given by Mode, pick TileSheets and StepLimit, and some add a SteeringAgent
 * to Bullets through ComputeFractionK or ComputeFractionM. Update methods branch on Ticks to fire
 * effects through GameScreen.FireAimedShot at fixed ticks. They also age and remove items in the
 * Bullets and Effects lists, and call OnReset or OnFinish once Ticks reaches StepLimit.
 * DrawSprites2 draws those same two lists with Sprite, and ResetSharedState clears the static
 * fields FrameTable, PendingIndex and Halted.
 */
#region Using directives
using UnityEngine;


#endregion
public partial class BattleStage : ActorBase2 {

    public void ResetPosition() {
        // Mode 0 moves X 14 to the left and any other Mode moves it 14 to the right. The inner
        // compound assignment already writes X, and anchorX then takes that same shifted value.
        // anchorY sits 10 above the current Y.
        this.anchorX = this.X = this.Mode == 0 ? (this.X -= 14) : (this.X += 14);
        this.anchorY = this.Y - 10;
        this.Tolerance = 14;
        this.Sprite = new TileSheet(47, 41, 14);
        this.Shadow = new TileSheet(35, 34, 27);
        // The offset from the new position to (ClipLeft, ClipTop) goes to ComputeFractionK with a
        // null agent, and its return value is discarded.
        int n = this.ClipLeft - this.X;
        int n2 = this.ClipTop - this.Y;
        this.ComputeFractionK(n, n2, null);
        this.Friction = TrigLookup.RandomWithSign(this.Shadow.Columns);
    }

    /// <summary>
    /// Three rings of points are spawned at ticks 2, 8 and 14, each larger than the last. They have
    /// 8 points every 45°, then 12 every 30° starting at 22°, then 16 every 22° starting at 45°.
    /// Each point is stored in Bullets and has a shot fired at it.
    /// </summary>
    public void SpawnRadialBursts() {
        if (this.Ticks == 2) {
            int n = 0;
            for (int i = 0; i < 8; ++i) {
                // Wrapping at the start of each pass keeps the angle under 360. In the third ring,
                // the last pass would reach 45 + 15 × 22 = 375, which becomes 15.
                n %= 360;
                // The cosine term is scaled by 43 and the sine term by 23, so the ring is an
                // ellipse wider than it is tall.
                SpriteObject sprite = new SpriteObject(this.X + TrigLookup.CosineLookupDegrees(n) * 43 / 1000, this.Y + TrigLookup.SineLookupDegrees(n) * 23 / 1000);
                this.Bullets.PushBack(sprite);
                GameScreen.FireAimedShot(66, 0, sprite.X, sprite.Y, this.Mode, this.Leader);
                n += 45;
            }
        }
        if (this.Ticks == 8) {
            int n = 22;
            for (int i = 0; i < 12; ++i) {
                n %= 360;
                SpriteObject sprite = new SpriteObject(this.X + TrigLookup.CosineLookupDegrees(n) * 65 / 1000, this.Y + TrigLookup.SineLookupDegrees(n) * 40 / 1000);
                this.Bullets.PushBack(sprite);
                GameScreen.FireAimedShot(66, 0, sprite.X, sprite.Y, this.Mode, this.Leader);
                n += 30;
            }
        }
        if (this.Ticks == 14) {
            int n = 45;
            // Only the third and largest ring also calls SetRandomFlag.
            this.SetRandomFlag(2, 6, 12, false);
            for (int i = 0; i < 16; ++i) {
                n %= 360;
                SpriteObject sprite = new SpriteObject(this.X + TrigLookup.CosineLookupDegrees(n) * 100 / 1000, this.Y + TrigLookup.SineLookupDegrees(n) * 65 / 1000);
                this.Bullets.PushBack(sprite);
                GameScreen.FireAimedShot(66, 0, sprite.X, sprite.Y, this.Mode, this.Leader);
                n += 22;
            }
        }
        // Prefix increment means a point is removed on the call where its Age reaches 8. The --i
        // makes the loop look at the same index again after an unlink.
        for (int i = 0; i < this.Bullets.CountNullSafe(); ++i) {
            SpriteObject sprite = (SpriteObject)this.Bullets.LookupAt(i);
            if (++sprite.Age < 8) continue;
            this.Bullets.UnlinkItem(sprite);
            --i;
        }
        if (this.Ticks >= this.StepLimit) {
            this.OnReset();
        }
    }

    /// <summary>
    /// These fields are static, so clearing them affects every BattleStage instance.
    /// </summary>
    public static void ResetSharedState() {
        FrameTable = null;
        PendingIndex = 0;
        Halted = false;
    }

    public void InitMove() {
        this.Direction = 1;
        // X moves 10 toward the facing side, and VelocityX is ±12 in that same direction.
        this.X = this.Mode == 0 ? (this.X -= 10) : (this.X += 10);
        this.VelocityX = this.Mode == 0 ? -12 : 12;
        this.Tolerance = 12;
        this.Sprite = new TileSheet(120, 50, 25);
        // Priority 144 swaps in a different sprite sheet.
        if (this.Priority == 144) {
            this.Sprite = new TileSheet(2, 53, 29);
        }
        int n = this.ClipLeft - this.X;
        int n2 = this.ClipTop - this.Y;
        this.ComputeFractionK(n, n2, null);
    }

    public void DrawEffects2() {
        // Agents only start advancing after tick 2. On tick 4, each agent fires two shots at its
        // own TargetX/TargetY, so the number of shots grows with the number of agents.
        if (this.Ticks > 2) {
            for (int i = 0; i < this.Bullets.CountNullSafe(); ++i) {
                SteeringAgent agent = (SteeringAgent)this.Bullets.LookupAt(i);
                agent.CountAndAdvanceThird();
                if (this.Ticks != 4) continue;
                GameScreen.FireAimedShot(35, 0, agent.TargetX, agent.TargetY, this.Mode, this.Leader);
                GameScreen.FireAimedShot(108, 5, agent.TargetX, agent.TargetY, this.Mode, this.Leader);
            }
        }
        // The closing shot lands on (ClipLeft, ClipTop) just before the reset.
        if (this.Ticks >= this.StepLimit) {
            GameScreen.FireAimedShot(1, 0, this.ClipLeft, this.ClipTop, this.Mode, this.Leader);
            this.OnReset();
        }
    }

    /// <summary>
    /// Agents are always drawn with frame 0 at PosX/PosY. Effects use their Age as the frame, so
    /// they animate as they age.
    /// </summary>
    private void DrawSprites2(CustomGuiRenderer canvas) {
        for (int i = 0; i < this.Bullets.CountNullSafe(); ++i) {
            SteeringAgent agent = (SteeringAgent)this.Bullets.LookupAt(i);
            this.Sprite.DrawTop(0, agent.PosX, agent.PosY, 0, 3, canvas);
        }
        for (int i = 0; i < this.Effects.CountNullSafe(); ++i) {
            SpriteObject sprite = (SpriteObject)this.Effects.LookupAt(i);
            this.Sprite.DrawTop(sprite.Age, sprite.X, sprite.Y, 0, 3, canvas);
        }
    }

    private void UpdateOptions() {
        int n2;
        // Fires on ticks 1, 5 and 10. The second shot is placed 20 pixels to the side of the
        // actor's own X: −20 for Mode 0, +20 otherwise. It uses variant 2 on tick 5 and variant 1
        // on the other two ticks.
        if (this.Ticks == 1 || this.Ticks == 5 || this.Ticks == 10) {
            n2 = 20;
            if (this.Mode == 0) {
                n2 = -20;
            }
            this.ApplyTargetState(0, this.Target2);
            // The IsDead(2) check guards the shot at Target2, and the IsDead(1) check guards the
            // shot near Target.
            if (!this.IsDead(2)) {
                GameScreen.FireAimedShot(35, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Height / 2, this.Mode, this.Leader);
            }
            if (!this.IsDead(1)) {
                GameScreen.FireAimedShot(72, this.Ticks == 5 ? 2 : 1, this.X + n2, this.Target.PositionY - this.Target.Height / 2, this.Mode, this.Leader);
            }
        }
        if (this.Ticks >= this.StepLimit) {
            this.OnReset();
        }
    }

    public void UpdateEnemies9() {
        // The reset waits until every particle has expired, so particles still in the air after
        // StepLimit finish their effect first.
        if (this.Ticks >= this.StepLimit && this.Effects.CountNullSafe() == 0) {
            this.OnReset();
        }
        for (int i = 0; i < this.Effects.CountNullSafe(); ++i) {
            int n;
            SpriteObject sprite = (SpriteObject)this.Effects.LookupAt(i);
            sprite.MoveByVelocity();
            // Only particles whose Age has reached MaxAge go past this point, and each one fires a
            // shot where it stands.
            if (sprite.Age < sprite.MaxAge) continue;
            // A random kind is rolled for the shot, but Priority 274 always forces kind 2.
            int n2 = TrigLookup.RandomWithSign(3) + 1;
            if (this.Priority == 274) {
                n2 = 2;
            }
            if (n2 == 2) {
                GameScreen.FireAimedShot(71, 0, sprite.X, sprite.Y, this.Mode, this.Leader);
                if (TrigLookup.RandomWithSign(4) == 0) {
                    GameScreen.FireAimedShot(108, 4, sprite.X, sprite.Y, this.Mode, this.Leader);
                }
            } else {
                GameScreen.FireAimedShot(38, n2, sprite.X, sprite.Y, this.Mode, this.Leader);
                if (TrigLookup.RandomWithSign(4) == 0) {
                    n = n2 == 1 ? 108 : 108;
                    // The extra shot uses variant 3 when the kind was 1, and variant 8 otherwise.
                    int n3 = n2 == 1 ? 3 : 8;
                    GameScreen.FireAimedShot((short)n, n3, sprite.X, sprite.Y, this.Mode, this.Leader);
                }
            }
            this.Effects.UnlinkItem(sprite);
            --i;
        }
        // While the attack runs and low graphics is off, each call adds two particles around
        // Target2's vertical middle. They get random offsets, random velocities and a lifetime
        // from RandomWithSign(10, 14).
        if (this.Ticks < this.StepLimit && !GameClient.IsLowGraphics) {
            for (int i = 0; i < 2; ++i) {
                SpriteObject sprite = new SpriteObject();
                sprite.X = this.Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(15);
                sprite.Y = this.Target2.PositionY - this.Target2.Height / 2 + TrigLookup.RandomPositiveNonZeroB(10);
                sprite.VelocityX = TrigLookup.RandomPositiveNonZeroB(4);
                sprite.VelocityY = TrigLookup.RandomPositiveNonZeroB(5);
                sprite.MaxAge = TrigLookup.RandomWithSign(10, 14);
                this.Effects.PushBack(sprite);
            }
        }
    }

    /// <summary>
    /// Sets StepLimit to 55 and stacks one agent with Phase 1. It also records Target's position in
    /// SavedX/SavedY.
    /// </summary>
    public void EnterStage() {
        this.Sprite = new TileSheet(31, 85, 46);
        this.Shadow = new TileSheet(199, -78, -69);
        this.Tolerance = -64;
        this.StepLimit = 55;
        --this.Y;
        this.X = this.Mode == 0 ? (this.X -= -35) : (this.X += 73);
        int n = this.ClipLeft - this.X;
        int n2 = this.ClipTop - this.Y;
        SteeringAgent agent = new SteeringAgent();
        agent = this.ComputeFractionM(n, n2, agent);
        agent.Phase = 1;
        GameScreen.FireAimedShot(1, 0, this.X, this.Y, this.Mode, this.Leader);
        this.Bullets.StackItem(agent);
        this.SavedX = this.Target.PositionX;
        this.SavedY = this.Target.PositionY;
    }

    public void UpdateBehavior3() {
        // Ending early on StepLimit or IsDead(3) first zeroes a living Target's VelocityX and
        // Altitude, so it is not left moving or raised after the reset.
        if (this.Ticks >= this.StepLimit || this.IsDead(3)) {
            if (!this.IsDead(1)) {
                this.Target.VelocityX = 0;
                this.Target.Altitude = 0;
            }
            this.OnReset();
            return;
        }
        for (int i = 0; i < this.Bullets.CountNullSafe(); ++i) {
            SteeringAgent agent = (SteeringAgent)this.Bullets.LookupAt(i);
            agent.CountAndAdvanceThird();
            // When StepCount equals Stage + 1, the agent stops and snaps onto Target2. It is
            // removed once StepCount passes Stage + 10, which is nine steps later.
            if (agent.StepCount == agent.Stage + 1) {
                agent.VelocityX = 0;
                agent.VelocityY = 0;
                agent.PosX = this.Target2.PositionX;
                agent.PosY = this.Target2.PositionY;
            }
            if (agent.StepCount <= agent.Stage + 10) continue;
            this.Bullets.UnlinkItem(agent);
            --i;
        }
        // This adds 5 pixels downward to the Y of every shot aimed near Target below.
        int n = 5;
        if (this.Ticks <= this.StepLimit) {
            // This is the lift arc. Speed starts at 12 on tick 21 and drops by 2 on each of ticks
            // 21 to 26, so Target2's Altitude gains 12+10+8+6+4+2 = 42.
            if (this.Ticks == 21) {
                this.BounceSpeed = 12;
            }
            if (this.Ticks >= 21 && this.Ticks <= 26) {
                this.Target2.Altitude += this.BounceSpeed;
                this.BounceSpeed -= 2;
            }
            // After tick 26, both actors are pinned: Target takes Target2's PositionY, Target
            // stops moving, and the altitudes are fixed at 40 and 45.
            if (this.Ticks > 26) {
                this.BounceSpeed = 0;
                this.ApplyTargetState(-1, this.Target2);
                this.Target.PositionY = this.Target2.PositionY;
                this.Target.VelocityX = 0;
                this.Target.Altitude = 40;
                this.Target2.Altitude = 45;
            } else if (this.Ticks == 24) {
                this.ApplyTargetState(-1, this.Target2);
                int n2 = this.Target2.PositionX - 10;
                if (this.Mode == 0) {
                    n2 = this.Target2.PositionX + 10;
                }
                int n3 = n2 - this.Target.PositionX;
                this.Target.VelocityX = n3 / 4;
            } else if (this.Ticks >= 22) {
                this.ApplyTargetState(-1, this.Target2);
            }
        }
        int n4;
        // Ticks 5 and 37 share one strike pattern, but only tick 5 applies ApplyTargetState to
        // Target2. The second shot sits 20 pixels toward the facing side and 10 pixels higher than
        // the pair at ticks 10 and 42.
        if (this.Ticks == 5 || this.Ticks == 37) {
            if (this.SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
            }
            this.SetRandomFlag(5, 5, 10, true);
            if (this.Ticks == 5) {
                this.ApplyTargetState(0, this.Target2);
            }
            n4 = 20;
            if (this.Mode == 0) {
                n4 = -20;
            }
            GameScreen.FireAimedShot(10, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Altitude - this.Target2.Height / 2, this.Mode, this.Leader);
            GameScreen.FireAimedShot(16, 1, this.Target.PositionX + n4, this.Target.PositionY - this.Target.Altitude - this.Target.Height / 2 - 10 + n, this.Mode, this.Leader);
        }
        if (this.Ticks == 10 || this.Ticks == 42) {
            if (this.SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
            }
            if (this.Ticks == 10) {
                this.ApplyTargetState(0, this.Target2);
            }
            // This pair uses a 30-pixel side offset and no 10-pixel lift.
            n4 = 30;
            if (this.Mode == 0) {
                n4 = -30;
            }
            GameScreen.FireAimedShot(10, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Altitude - this.Target2.Height / 2, this.Mode, this.Leader);
            GameScreen.FireAimedShot(16, 2, this.Target.PositionX + n4, this.Target.PositionY - this.Target.Altitude - this.Target.Height / 2 + n, this.Mode, this.Leader);
        }
        if (this.Ticks == 47) {
            if (this.SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
            }
            n4 = 20;
            if (this.Mode == 0) {
                n4 = -20;
            }
            GameScreen.FireAimedShot(19, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Altitude - this.Target2.Height / 2, this.Mode, this.Leader);
            GameScreen.FireAimedShot(16, 1, this.Target.PositionX + n4, this.Target.PositionY - this.Target.Altitude - this.Target.Height / 2 - 10 + n, this.Mode, this.Leader);
        }
        if (this.Ticks == 12) {
            // This call passes an extra argument (300) compared with the other FireAimedShot calls
            // in this method.
            GameScreen.FireAimedShot(30, 0, this.Target.PositionX, this.Target.PositionY - this.Target.Height / 2, 300, this.Mode, this.Leader);
        }
        if (this.Ticks == 22) {
            if (this.SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(8, AudioManager.MusicVolume);
                AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
            }
            this.SetRandomFlag(5, 5, 10, true);
            n4 = 20;
            if (this.Mode == 0) {
                n4 = -20;
            }
            this.ApplyTargetState(0, this.Target2);
            GameScreen.FireAimedShot(19, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Altitude - this.Target2.Height / 2, this.Mode, this.Leader);
            GameScreen.FireAimedShot(16, 1, this.X + n4, this.Target.PositionY - this.Target.Altitude - this.Target.Height / 2 - 10 + n, this.Mode, this.Leader);
            // This agent is aimed from the actor at Target2. Later calls snap it onto Target2 and
            // then drop it, as described above.
            int n5 = this.Target2.PositionX - this.X;
            int n6 = this.Target2.PositionY - this.Y;
            SteeringAgent agent = new SteeringAgent();
            agent = this.ComputeFractionK(n5, n6, agent);
            this.Bullets.PushBack(agent);
        }
    }

    /// <summary>
    /// Sets StepLimit to 30 and fires with an extra argument of 400. The actor then shifts 15 left,
    /// or 15 right only when Mode is 2, and 5 up.
    /// </summary>
    public void FireBeam() {
        this.Sprite = new TileSheet(165, 27, 50);
        this.StepLimit = 30;
        if (this.SoundEnabled) {
            AudioManager.PlayEffectSlotShifted(8, AudioManager.MusicVolume);
        }
        GameScreen.FireAimedShot(30, 0, this.X, this.Y, 400, this.Mode, this.Leader);
        int n = -15;
        if (this.Mode == 2) {
            n = 15;
        }
        this.X += n;
        this.Y -= 5;
    }

    /// <summary>
    /// Steps 26 toward the facing side and 15 up, with a StepLimit of only 2.
    /// </summary>
    public void Retreat() {
        this.X = this.Mode == 0 ? (this.X -= 26) : (this.X += 26);
        this.Y -= 15;
        this.Sprite = new TileSheet(116, 38, 53);
        this.StepLimit = 2;
        this.PlaySound(2);
    }

    public void UpdateState() {
        int n = 2;
        // This ends with OnFinish rather than OnReset. It runs when the limit has passed with no
        // effects left, or at once if Target is dead. Input is unlocked when Target is the player.
        if (this.Ticks >= this.StepLimit && this.Effects.CountWithFallback() == 0 || this.IsDead(1)) {
            this.OnFinish();
            if (this.Target == GameScreen.Player) {
                GameScreen.SetInputLocked(false);
            }
            return;
        }
        if (this.Ticks >= 6 && this.Ticks <= -65) {
            this.Target.Held = true;
            if (this.Target == GameScreen.Player) {
                Actor.CanMove = false;
            }
        } else {
            this.Target.Held = false;
        }
        // On tick 7, Target jumps sideways and the actor's X snaps to it. Mode then flips between
        // 0 and 2, and Target's NextState receives the new Mode.
        if (this.Ticks == 7) {
            int n2 = -58;
            if (this.Mode == 0) {
                n2 = -102;
            }
            this.Target.PositionX += n2;
            this.X = this.Target.PositionX;
            this.Mode = (sbyte)(this.Mode == 0 ? 2 : 0);
            this.Target.NextState = this.Mode;
        }
        if (this.Ticks == 2) {
            this.SetAnimTimerD(86, this.Target2);
            int n2 = -97;
            if (this.Mode == 0) {
                n2 = 44;
            }
            GameScreen.FireAimedShot(1, 1, this.Target.PositionX + n2, this.Target.PositionY - this.Target.Height / 5 + 6, this.Mode, this.Leader);
            if (this.SoundEnabled) {
                AudioManager.PlayEffectBounded(8, AudioManager.MusicVolume);
            }
        }
        if (this.Ticks == -124) {
            this.SetRandomFlag(7, 5, 18, true);
            this.ApplyAnimStateD(8, this.Target2);
            int n2 = -86;
            if (this.Mode == 0) {
                n2 = -105;
            }
            if (!this.IsDead(0)) {
                GameScreen.FireAimedShot(3, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Height / 3, this.Mode, this.Leader);
                GameScreen.FireAimedShot(127, 1, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Height / 3, this.Mode, this.Leader);
            }
            if (!this.IsDead(1)) {
                GameScreen.FireAimedShot(0, 0, this.Target.PositionX + n2, this.Target.PositionY - this.Target.Height / 4 + 1, this.Mode, this.Leader);
                n2 = -18;
                if (this.Mode == 0) {
                    n2 = -28;
                }
                GameScreen.FireAimedShot(-96, 3, this.Target.PositionX + n2, this.Target.PositionY - this.Target.Height / n + 3, this.Mode, this.Leader);
            }
            if (this.SoundEnabled) {
                AudioManager.PlayIndexedEffect(0, AudioManager.MusicVolume);
            }
        }
        if (this.Ticks == 50) {
            GameScreen.FireAimedShot(-169, 1, this.Target.PositionX + (this.Mode == 0 ? 95 : -68), this.Target.PositionY - this.Target.Height / 5 + 6, this.Mode, this.Leader);
        }
        if (this.Ticks <= -64) {
            return;
        }
        // Until tick 115, Target's VelocityX is set again on every call: leftward at twice Speed
        // for Mode 0, rightward at eight times Speed otherwise.
        if (this.Ticks < 115) {
            if (this.Mode == 0) {
                this.Target.VelocityX = -this.Target.Speed * 2;
            } else {
                this.Target.VelocityX = this.Target.Speed * 8;
            }
            // A trail point is added every fifth tick, or on every tick when Priority is 119. It
            // is placed behind Target by half its VelocityX.
            if (this.Ticks % 5 == 0 || this.Priority == 119) {
                SpriteObject trail = new SpriteObject(this.Target.PositionX - this.Target.VelocityX / n, this.Target.PositionY);
                this.Bullets.PutItem(trail);
            }
            if (!this.IsDead(0)) {
                GameScreen.FireAimedShot(-62, 1, this.Target.PositionX, this.Target.PositionY + 3, this.Mode, this.Leader);
            }
            SpriteObject spark = new SpriteObject(this.Target.PositionX, this.Target.PositionY + 6);
            // Spark frames advance every two ticks, so tick 100 gives (100 − 96) / 2 = 2. Only the
            // upper bound is clamped, to Overlay.Columns.
            spark.Phase = (this.Ticks - 96) / n;
            if (spark.Phase >= this.Overlay.Columns) {
                spark.Phase = this.Overlay.Columns - 0;
            }
            this.Effects.PutItem(spark);
        } else {
            if (this.Target == GameScreen.Player) {
                Actor.CanMove = true;
            }
            this.Target.VelocityX = 1;
        }
        for (int i = 0; i < this.Bullets.CountSafe(); ++i) {
            SpriteObject sprite = (SpriteObject)this.Bullets.SelectAt(i);
            ++sprite.Age;
            // With n = 2, a trail point is culled once its Age reaches 6.
            if (sprite.Age / n < 3) continue;
            this.Bullets.CullItem(sprite);
        }
        int j = 0;
        // Effects with Age 6 or more are deleted. The --j followed by ++j leaves the index on the
        // slot the next item moves into.
        while (j < this.Effects.CountOrDefault()) {
            SpriteObject sprite = (SpriteObject)this.Effects.GetItemAt(j);
            if (sprite.Age >= 6) {
                this.Effects.DeleteItemAt(j);
                --j;
            }
            ++j;
        }
    }

    private void UpdateRecoil() {
        // On tick 5, a living Target2 gets one hit and ApplyTargetState(1). Tick 8 clears DeltaX.
        if (this.Ticks == 5 && !this.IsDead(2)) {
            GameScreen.FireAimedShot(57, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Height / 2, this.Mode, this.Leader);
            this.ApplyTargetState(1, this.Target2);
        }
        if (this.Ticks == 8) {
            this.DeltaX = 0;
        }
        if (this.Ticks >= this.StepLimit) {
            this.OnReset();
        }
    }
}
