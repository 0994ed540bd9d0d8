/*
 * Runs a timed battle action one tick at a time. UpdateTimer turns wall-clock milliseconds into
 * Ticks at one tick per 42 ms. The other update methods compare Ticks with fixed values to fire
 * shots through GameScreen.FireAimedShot, move or freeze Target, and spawn sprite objects into the
 * Bullets and Effects lists. The setup methods choose tile sheets, Tolerance and StepLimit, and
 * the update methods later check Ticks against that StepLimit. Most update methods call OnReset
 * once Ticks reaches StepLimit, and some also wait until Bullets is empty.
 */
using System;
using UnityEngine;

public partial class BattleStage : ActorBase2
{
    public void UpdateShots()
    {
        // Runs on a single tick, four before StepLimit: with StepLimit 49 the agent spawns at tick
        // 45. The IsDead(2) check skips it when it is true.
        if (this.Ticks == this.StepLimit - 4 && !this.IsDead(2))
        {
            SteeringAgent agent = new SteeringAgent();
            int dx = this.Target2.PositionX - this.X;
            // The vertical aim is offset by half of Target2.Size, so the agent aims at the middle
            // of Target2's height rather than at its PositionY.
            int dy = this.Target2.PositionY - this.Target2.Size / 2 - this.Y;
            // The pushed item is whatever ComputeFractionK returns, not necessarily the agent
            // created above.
            agent = this.ComputeFractionK(dx, dy, agent);
            this.Bullets.PushBack(agent);
        }
        // The count is read again on every pass because removals inside the loop shrink the list.
        for (int i = 0; i < this.Bullets.CountNullSafe(); i++)
        {
            SteeringAgent bullet = (SteeringAgent)this.Bullets.LookupAt(i);
            bullet.CountAndAdvanceThird();
            // Priority 150 gives kind 1, Priority 113 keeps kind 0, and any other value gives kind
            // 2, which takes the two-shot branch below.
            sbyte kind = 0;
            if (this.Priority == 150)
            {
                kind = 1;
            }
            else if (this.Priority != 113)
            {
                kind = 2;
            }
            // A bullet resolves once its StepCount, advanced by the call above, reaches its Stage.
            if (bullet.StepCount >= bullet.Stage)
            {
                if (kind < 2)
                {
                    GameScreen.FireAimedShot(60, kind, bullet.PosX, bullet.PosY, this.Mode, this.Leader);
                }
                else
                {
                    GameScreen.FireAimedShot(34, 0, bullet.PosX, bullet.PosY, this.Mode, this.Leader);
                    GameScreen.FireAimedShot(87, Friction, bullet.PosX, bullet.PosY, this.Mode, this.Leader);
                }
                this.Bullets.UnlinkItem(bullet);
                // Stepping the index back keeps the loop in step with the shrunk list after the
                // unlink.
                i--;
            }
        }
        // Waiting for an empty Bullets list lets agents spawned near the end still resolve after
        // StepLimit has passed.
        if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0)
        {
            this.OnReset();
        }
    }

    public void DrawSprites()
    {
        // Follows the first collision entry, when it exists and resolves to an actor, so the orbit
        // below is centred on that actor.
        Point3D first = (Point3D)this.LastCollision.LookupAt(0);
        if (first != null)
        {
            Actor3 actor = Actor3.Find(first.Identifier, first.Level);
            if (actor != null)
            {
                this.X = actor.PositionX;
                this.Y = actor.PositionY;
            }
        }
        // Fires one shot per orbit angle on an ellipse twice as wide as it is tall. For example,
        // with lookup values 512 and 512 and Scale3 40, the offsets are x 2*512*40/1024 = 40 and y
        // 20.
        for (int i = 0; i < this.OrbitAngles.Length; i++)
        {
            GameScreen.FireAimedShot(166, 0, 2 * (TrigLookup.CosineLookupDegrees(this.OrbitAngles[i]) * this.Scale3) / 1024 + this.X, TrigLookup.SineLookupDegrees(this.OrbitAngles[i]) * this.Scale3 / 1024 + this.Y, this.Mode, this.Leader);
        }
    }

    public void SetRandomFlag(int chance, int minTicks, int maxTicks, bool playerOnly)
    {
        // With playerOnly false the roll always happens. With it true, it happens only while
        // IsDead(1) is false and Target is GameScreen.Player.
        if (!playerOnly || (!this.IsDead(1) && this.Target == GameScreen.Player))
        {
            if (TrigLookup.RandomWithSign(chance) == 0)
            {
                // Only a roll of zero sets ShakeTicks, drawing the new value from the minTicks to
                // maxTicks range.
                TileMap.ShakeTicks = TrigLookup.RandomWithSign(minTicks, maxTicks);
            }
        }
    }

    public void InitializeForLevel()
    {
        this.Sprite = new TileSheet(125, 60, 44, 60, 44);
        this.Shadow = new TileSheet(126, 45, 45);
        this.Icon = new TileSheet(3, 30, 50);
        this.Overlay = new TileSheet(128, 16, 16);
        this.Tolerance = 24;
        // The anchor sits 14 units to the side chosen by Mode. With X 100 and Mode 2, anchorX is
        // 114; with any other Mode it is 86.
        int offset = -14;
        if (this.Mode == 2)
        {
            offset = 14;
        }
        this.anchorX = this.X + offset;
        this.anchorY = this.Y + 14;
        this.StepLimit = 49;
    }

    public void ChooseFrames()
    {
        // Tolerance defaults to 12 here, and only Priority 148 overrides it.
        this.Tolerance = 12;
        if (this.Priority == 145)
        {
            this.Sprite = new TileSheet(60, 15, 15);
        }
        else if (this.Priority == 146)
        {
            this.Sprite = new TileSheet(59, 23, 23);
        }
        else if (this.Priority == 147)
        {
            this.Sprite = new TileSheet(20, 10, 10);
        }
        else if (this.Priority == 148)
        {
            this.Sprite = new TileSheet(73, 20, 20);
            this.Direction = 2;
            this.Tolerance = 14;
        }
        else
        {
            // Any Priority outside 145 to 148 falls back to this sheet.
            this.Sprite = new TileSheet(114, 21, 14);
        }
        int a = this.ClipLeft - this.X;
        int b = this.ClipTop - this.Y;
        // Passes the offset to the clip corner with no agent and discards the return value, so
        // only the call's effect on this object matters here.
        this.ComputeFractionK(a, b, null);
        this.Target.CanMove = false;
    }

    private void InitializeFrames()
    {
        this.Sprite = new TileSheet(211, 35, 22);
        this.Shadow = new TileSheet(32, 45, 45, 34, 34);
        this.Icon = new TileSheet(160, 9, 14);
        this.StepLimit = 20;
        this.Tolerance = 16;
    }

    private void UpdateEnemies8()
    {
        // Removes effects in place once Age reaches MaxAge, stepping the index back as UpdateShots
        // does.
        for (int i = 0; i < this.Effects.CountNullSafe(); i++)
        {
            SpriteObject effect = (SpriteObject)this.Effects.LookupAt(i);
            effect.MoveByVelocity();
            if (effect.Age >= effect.MaxAge)
            {
                this.Effects.UnlinkItem(effect);
                i--;
            }
        }
        for (int j = 0; j < this.Bullets.CountNullSafe(); j++)
        {
            SpriteObject bullet = (SpriteObject)this.Bullets.LookupAt(j);
            // Before BoostAge a bullet only ages. From then on it moves each tick, and for
            // Priority 230 it also leaves a rising trail effect 25 units above itself.
            if (bullet.Age >= bullet.BoostAge)
            {
                if (this.Priority == 230)
                {
                    SpriteObject trail = new SpriteObject(bullet.X, bullet.Y - 25);
                    trail.VelocityY = -4;
                    trail.Age = TrigLookup.RandomWithSign(2);
                    trail.MaxAge = 6;
                    this.Effects.PushBack(trail);
                }
                bullet.MoveByVelocity();
            }
            else
            {
                bullet.Age++;
            }
            // Phase 0 is the fall. When Age reaches MaxAge the bullet stops vertically, fires a
            // landing shot and a coin-flip extra shot, then restarts Age for a phase 1 lifetime of
            // 10 to 12.
            if (bullet.Phase == 0)
            {
                if (bullet.Age >= bullet.MaxAge)
                {
                    bullet.VelocityY = 0;
                    bullet.Phase = 1;
                    bullet.MaxAge = TrigLookup.RandomWithSign(10, 12);
                    bullet.Age = 0;
                    GameScreen.FireAimedShot(17, TrigLookup.RandomWithSign(20, 30), bullet.X, bullet.Y, this.Mode, this.Leader);
                    if (TrigLookup.RandomWithSign(2) == 0)
                    {
                        GameScreen.FireAimedShot(110, 2, bullet.X, bullet.Y, this.Mode, this.Leader);
                    }
                }
            }
            else if (bullet.Phase == 1 && bullet.Age == bullet.MaxAge)
            {
                GameScreen.FireAimedShot(14, 0, bullet.X, bullet.Y, this.Mode, this.Leader);
                this.Bullets.UnlinkItem(bullet);
                j--;
            }
        }
        // During the first 25 ticks a zero roll adds a spark that rises from a jittered point near
        // X and Y.
        if (this.Ticks <= 25 && TrigLookup.RandomWithSign(4) == 0)
        {
            SpriteObject spark = new SpriteObject();
            spark.X = this.X + TrigLookup.RandomPositiveNonZeroB(15);
            spark.Y = this.Y - TrigLookup.RandomWithSign(20);
            spark.VelocityX = TrigLookup.RandomPositiveNonZeroB(3);
            spark.VelocityY = -TrigLookup.RandomWithSign(3, 7);
            spark.MaxAge = 10;
            this.Effects.PushBack(spark);
        }
        // For Priority 230, ticks 16 to 19 each add one drop above Target. With VelocityY 35 it
        // starts 35*4 + 60 = 200 units above Target.PositionY, and its MaxAge is at least 15 (5
        // plus BoostAge 10).
        if (this.Priority == 230 && this.Ticks >= 16 && this.Ticks < 20)
        {
            SpriteObject drop = new SpriteObject();
            drop.VelocityY = TrigLookup.RandomWithSign(30, 40);
            drop.Size = TrigLookup.RandomWithSign(25, 35);
            drop.BoostAge = 10;
            drop.X = this.Target.PositionX + TrigLookup.RandomPositiveNonZeroB(InputRouter.ScaledWidth / 2);
            drop.Y = this.Target.PositionY - drop.VelocityY * 4 - 60;
            drop.Phase = 0;
            drop.MaxAge = 5 + drop.BoostAge + TrigLookup.RandomWithSign(3);
            this.Bullets.PushBack(drop);
        }
        // Tick 20 sends one drop onto each collision actor that resolves. Its start height is
        // VelocityY*MaxAge plus a small roll, so with VelocityY 32 it starts 128 units up before
        // the roll.
        if (this.Ticks == 20)
        {
            this.PlaySound(15);
            for (int k = 0; k < this.LastCollision.CountNullSafe(); k++)
            {
                Point3D hit = (Point3D)this.LastCollision.LookupAt(k);
                if (hit != null)
                {
                    Actor3 actor = Actor3.Find(hit.Identifier, hit.Level);
                    if (actor != null)
                    {
                        SpriteObject drop = new SpriteObject();
                        drop.VelocityY = TrigLookup.RandomWithSign(30, 40);
                        drop.Size = TrigLookup.RandomWithSign(25, 35);
                        drop.MaxAge = 4;
                        drop.X = actor.PositionX;
                        drop.Y = actor.PositionY - drop.VelocityY * drop.MaxAge + TrigLookup.RandomWithSign(5);
                        drop.Phase = 0;
                        this.Bullets.PushBack(drop);
                    }
                }
            }
            // Five more drops aimed at Target are staggered by BoostAge 0, 3, 6, 9 and 12. Since
            // MaxAge is 5 plus BoostAge plus a roll, the drop with l = 2 gets MaxAge 11 or more.
            if (!this.IsDead(1))
            {
                for (int l = 0; l < 5; l++)
                {
                    SpriteObject drop = new SpriteObject();
                    drop.VelocityY = TrigLookup.RandomWithSign(30, 40);
                    drop.Size = TrigLookup.RandomWithSign(25, 35);
                    drop.BoostAge = l * 3;
                    drop.X = this.Target.PositionX + TrigLookup.RandomPositiveNonZeroB(InputRouter.ScaledWidth / 2);
                    drop.Y = this.Target.PositionY - drop.VelocityY * 4 - 60;
                    drop.Phase = 0;
                    drop.MaxAge = 5 + drop.BoostAge + TrigLookup.RandomWithSign(3);
                    this.Bullets.PushBack(drop);
                }
            }
        }
        // Tick 24 rolls a player-only shake and applies target state 1 to every collision entry
        // that is not null.
        if (this.Ticks == 24)
        {
            this.SetRandomFlag(1, 6, 12, true);
            for (int m = 0; m < this.LastCollision.CountNullSafe(); m++)
            {
                Point3D hit = (Point3D)this.LastCollision.LookupAt(m);
                if (hit != null)
                {
                    Actor3 actor = Actor3.Find(hit.Identifier, hit.Level);
                    this.ApplyTargetState(1, actor);
                }
            }
        }
        // Ending waits for all drops, so the action can run past StepLimit while drops are still
        // falling.
        if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0)
        {
            this.OnReset();
        }
    }

    private void PrepareFireAnimation()
    {
        this.Tolerance = 16;
        this.Sprite = new TileSheet(213, 15, 15);
        int a = this.ClipLeft - this.X;
        int b = this.ClipTop - this.Y;
        this.ComputeFractionK(a, b, null);
    }

    public void RunScriptedEvents()
    {
        // anchorX is taken from X at tick 1, then overwritten at tick 15 with a point 40*Score
        // from Target2. With Score -1 and Target2 at x 200, that point is 160.
        if (this.Ticks == 1)
        {
            this.anchorX = this.X;
        }
        if (this.Ticks == 15)
        {
            this.anchorX = this.Target2.PositionX + 40 * this.Score;
        }
        if (this.Ticks == 6)
        {
            // Target stays frozen from tick 6 until tick 20, when it is moved to anchorX, turned
            // and given this Mode.
            this.Target.IsFrozen = true;
            GameScreen.FireAimedShot(80, 0, this.Target.PositionX, this.Y, this.Mode, this.Leader);
        }
        if (this.Ticks == 20)
        {
            this.Target.PositionX = this.anchorX;
            this.ToggleDirection();
            this.Target.Mode = this.Mode;
            GameScreen.FireAimedShot(80, 0, this.Target.PositionX, this.Y, this.Mode, this.Leader);
            this.Target.IsFrozen = false;
        }
        if (this.Ticks == 23)
        {
            GameScreen.FireAimedShot(123, 2, this.Target2.PositionX, this.Y, this.Mode, this.Leader);
        }
        if (this.Ticks >= this.StepLimit)
        {
            this.OnReset();
        }
    }

    private void NoOp()
    {
    }

    public void SetTrigger(SpawnInfo info)
    {
        this.Arena = info;
        // info is stored even when null. Only Ids 4017 to 4020 inclusive call SetSkipIntro.
        if (info != null && info.Id >= 4017 && info.Id <= 4020)
        {
            SetSkipIntro();
        }
    }

    public void UpdatePlayerMotion()
    {
        // Control continues after OnReset, so the tick checks below still run during this call.
        if (this.Ticks > this.StepLimit || this.IsDead(1))
        {
            if (!this.IsDead(1))
            {
                this.Target.TargetX = this.X;
                this.Target.Altitude = 0;
                this.Target.VelocityX = 0;
            }
            this.OnReset();
        }
        // The first hop rises 0, 10, 20 over ticks 0 to 2, falls 30, 20, 10 over ticks 3 to 5, and
        // lands at tick 6.
        if (this.Ticks < 3)
        {
            this.Target.Altitude = 10 * this.Ticks;
            this.Target.VelocityX = this.DeltaX;
        }
        else if (this.Ticks < 6)
        {
            this.Target.Altitude = 10 * (6 - this.Ticks);
            this.Target.VelocityX = this.DeltaX;
        }
        if (this.Ticks == 6)
        {
            this.Target.Altitude = 0;
            this.Target.VelocityX = 0;
        }
        if (this.Ticks == 17)
        {
            // Mode 0 becomes 2 and any other value becomes 0. DeltaX then points the second hop:
            // +20 for Mode 2 and -20 for Mode 0.
            this.Target.Mode = (sbyte)((this.Target.Mode == 0) ? 2 : 0);
            this.DeltaX = 20;
            if (this.Target.Mode == 0)
            {
                this.DeltaX = -20;
            }
            this.ApplyTargetState(0, this.Target2);
        }
        if (this.Ticks == 8 || this.Ticks == 13)
        {
            this.PlaySound(7);
            // Both shots land near ClipLeft and Target2's mid-height, each jittered by a roll.
            GameScreen.FireAimedShot(1, 0, this.ClipLeft + TrigLookup.RandomPositiveNonZeroB(5), this.Target2.PositionY - this.Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(5), this.Mode, this.Leader);
        }
        // The second hop gives altitude 5, 10, 15, 20 over ticks 18 to 21, then 15, 10, 5, 0 over
        // ticks 22 to 25.
        if (this.Ticks > 17)
        {
            if (this.Ticks < 22)
            {
                this.Target.Altitude = 5 * (this.Ticks - 17);
                this.Target.VelocityX = this.DeltaX;
                return;
            }
            if (this.Ticks < 26)
            {
                this.Target.Altitude = 5 * (25 - this.Ticks);
                this.Target.VelocityX = this.DeltaX;
            }
        }
    }

    public void BeginStage()
    {
        this.StepLimit = 26;
        if (this.Priority == 227)
        {
            this.Sprite = new TileSheet(317, 90, 50);
            this.Shadow = new TileSheet(334, 75, 42);
        }
        else
        {
            this.Sprite = new TileSheet(1, 80, 40);
            this.Shadow = new TileSheet(62, 48, 34);
        }
        // Unless IsDead(3) is true, Target is placed 48*Score from Target2 and this object follows
        // it. With Score 1 and Target2 at x 300, both end up at x 252.
        if (!this.IsDead(3))
        {
            this.Target.PositionX = this.Target2.PositionX - this.Score * 48;
            this.Target.PositionY = this.Target2.PositionY;
            this.X = this.Target.PositionX;
            this.Y = this.Target.PositionY - this.Target.Size / 2;
        }
        // Two debris pieces fly out on the Score side at speed 5 plus a roll. A zero roll makes a
        // piece size 0 and any other roll makes it size 1.
        for (int i = 0; i < 2; i++)
        {
            SpriteObject debris = new SpriteObject();
            debris.X = this.X + this.Score * 15;
            debris.Y = this.Y;
            debris.VelocityX = this.Score * (5 + TrigLookup.RandomWithSign(2));
            debris.VelocityY = TrigLookup.RandomPositiveNonZeroB(2);
            debris.MaxAge = 6 + TrigLookup.RandomWithSign(3);
            SpriteObject piece = debris;
            int size;
            if (TrigLookup.RandomWithSign(3) == 0)
            {
                size = 0;
            }
            else
            {
                size = 1;
            }
            piece.Size = (sbyte)size;
            this.Bullets.PushBack(debris);
        }
    }

    private void UpdateAttackWave()
    {
        if (this.Ticks >= 2 && this.Ticks <= 22)
        {
            this.SetRandomFlag(2, 5, 12, true);
        }
        if (this.Ticks == 15)
        {
            if (this.SoundEnabled)
            {
                AudioManager.PlayEffectSlotShifted(40, AudioManager.MusicVolume);
                AudioManager.PlayEffectSlotShifted(41, AudioManager.MusicVolume);
            }
            // The spawn point is offset from the viewport by Target's distance from the Player,
            // with the vertical distance halved. anchorX then lands about 90 units to the left of
            // X.
            int dx = this.Target.PositionX - GameScreen.Player.PositionX;
            int dy = (this.Target.PositionY - GameScreen.Player.PositionY) / 2;
            this.X = InputRouter.ViewportWidth + 30 + TrigLookup.RandomPositiveNonZeroB(10) + dx;
            this.Y = InputRouter.ViewportHeight + TrigLookup.RandomPositiveNonZeroB(10) + dy;
            this.anchorX = this.X - 90 + TrigLookup.RandomPositiveNonZeroB(10);
            this.anchorY = this.Y + TrigLookup.RandomPositiveNonZeroB(10);
        }
        if (this.Ticks == 22)
        {
            GameScreen.FireAimedShot(133, 0, this.Target.PositionX, this.Target.PositionY, this.Mode, this.Leader);
            if (this.Priority == 243)
            {
                GameScreen.FireAimedShot(113, 2, this.Target.PositionX, this.Target.PositionY, this.Mode, this.Leader);
            }
            // The nudge happens after both shots, so the shots use Target's position from before
            // the 3-unit shift.
            this.Target.PositionY += 3;
        }
        int variant = 0;
        // Runs on the even ticks 22, 24 and so on up to 32.
        if (this.Ticks >= 22 && this.Ticks % 2 == 0 && this.Ticks <= 32)
        {
            if (this.SpawnIndex < this.LastCollision.CountNullSafe())
            {
                // The inner loop runs once per entry, reading at SpawnIndex and advancing it each
                // pass. Starting from 0 with three entries, it visits 0, 1 and 2 and leaves
                // SpawnIndex at 3, so later even ticks take the random-shot branch.
                for (int i = 0; i < this.LastCollision.CountNullSafe(); i++)
                {
                    Point3D hit = (Point3D)this.LastCollision.LookupAt(this.SpawnIndex);
                    // Once variant becomes 1 it is not reset, so every later shot in this call
                    // also uses variant 1.
                    if (this.Priority == 243 && TrigLookup.RandomWithSign(2 * 1) == 0)
                    {
                        variant = 1;
                    }
                    if (hit != null)
                    {
                        Actor3 actor = Actor3.Find(hit.Identifier, hit.Level);
                        if (actor != null)
                        {
                            this.ApplyTargetState(2, actor);
                            GameScreen.FireAimedShot(134, variant, actor.PositionX, actor.PositionY, this.Mode, this.Leader);
                        }
                    }
                    this.SpawnIndex++;
                }
            }
            else
            {
                if (this.Priority == 243 && TrigLookup.RandomWithSign(2 * 1) == 0)
                {
                    variant = 1;
                }
                int shotX = this.Target.PositionX + TrigLookup.RandomSignedInRangeC(110, 140);
                int shotY = this.Target.PositionY + TrigLookup.RandomSignedInRangeC(10, 40);
                GameScreen.FireAimedShot(134, variant, shotX, shotY, this.Mode, this.Leader);
            }
        }
        if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0)
        {
            this.OnReset();
        }
    }

    private void UpdateTimer()
    {
        RunPendingInits();
        long now = RuntimeUtils.UnixTimeMilliseconds();
        // Elapsed time is clamped to 0 to 100 ms, so a backwards clock adds nothing and a stall
        // adds little. With FrameCounter2 at 30 and a 500 ms gap, 130 ms gives 3 ticks with 4 ms
        // left over.
        long elapsed = now - this.SpawnTicks;
        if (elapsed < 0L)
        {
            elapsed = 0L;
        }
        if (elapsed > 100L)
        {
            elapsed = 100L;
        }
        this.SpawnTicks = now;
        this.FrameCounter2 += (int)elapsed;
        while (this.FrameCounter2 >= 42)
        {
            this.FrameCounter2 -= 42;
            this.Ticks++;
        }
        this.Delay = -1;
        if (this.Target != null)
        {
            if (this.Target == GameScreen.Player && Actor.IsPaused)
            {
                Actor.IsPaused = false;
            }
            // A finished effect is cleared, and a Target in State 2 also returns to State 0 and is
            // reset.
            if (this.Target.ActiveEffect != null && this.Target.ActiveEffect.IsFinished())
            {
                this.Target.ActiveEffect = null;
                if (this.Target.State == 2)
                {
                    this.Target.State = 0;
                    this.Target.Reset();
                }
            }
        }
        if (this.Target != null)
        {
            // A removed, dead or hidden Target resets the targets and returns early, which skips
            // the expiry check below.
            if (this.Target.IsRemoved || this.Target.HitPoints <= 0 || this.Target.IsHidden)
            {
                this.ResetTargets();
                return;
            }
        }
        // A positive Index works as a limit on LastServerTime minus Seed, and reaching it resets
        // the targets.
        if (this.Index > 0 && GameClient.LastServerTime - this.Seed >= this.Index)
        {
            this.ResetTargets();
        }
    }

    private void UpdateLevelPhase()
    {
        if (this.Ticks >= this.StepLimit || this.IsDead(3))
        {
            if (!this.IsDead(1))
            {
                this.Target.IsFrozen = false;
            }
            this.OnReset();
            return;
        }
        // Ticks % 10 is at most 9, so only the <= 1 test can hold. Target is therefore frozen at
        // ticks 10, 11, 20 and 21 and free at every other tick.
        if ((this.Ticks % 10 > 9 || this.Ticks % 10 <= 1) && this.Ticks > 5 && this.Ticks < 25)
        {
            this.Target.IsFrozen = true;
        }
        else
        {
            this.Target.IsFrozen = false;
        }
        // At ticks 1, 10 and 20 the side flips. Score becomes 1 for Mode 2 and -1 otherwise, and
        // Target is placed 30 units from Target2 on the opposite side.
        if (this.Ticks == 1 || this.Ticks == 10 || this.Ticks == 20)
        {
            this.ToggleDirection();
            this.Score = -1;
            if (this.Mode == 2)
            {
                this.Score = 1;
            }
            this.Target.Mode = this.Mode;
            this.Target.PositionX = this.Target2.PositionX - this.Score * 30;
            this.Target.PositionY = this.Target2.PositionY;
        }
        // Strikes land on ticks 2, 7, 12, 17 and 22. The sound plays only on ticks ending in 2,
        // and the extra shot 108 also fires on ticks ending in 7 when Priority is 187.
        if (this.Ticks < 24 && (this.Ticks % 10 == 2 || this.Ticks % 10 == 7))
        {
            if (this.SoundEnabled && this.Ticks % 10 == 2)
            {
                AudioManager.PlayEffectSlotShifted(14, AudioManager.MusicVolume);
            }
            if (this.Ticks % 10 == 2 || this.Priority == 187)
            {
                GameScreen.FireAimedShot(108, 7, this.Target2.PositionX - this.Score * 5, this.Target2.PositionY - this.Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), this.Mode, this.Leader);
            }
            this.SetRandomFlag(5, 5, 10, true);
            // Size/3 is computed before the doubling, so a Size of 50 gives 32 and a Size of 60
            // gives 40.
            GameScreen.FireAimedShot(36, 0, this.Target.PositionX + this.Score * 25, this.Target.PositionY - this.Target.Altitude - this.Target.Size / 3 * 2 + 10, this.Mode, this.Leader);
            int variant = 0;
            if (this.Priority == 187)
            {
                variant = 4;
            }
            GameScreen.FireAimedShot(25, variant, this.Target2.PositionX - this.Score * 5, this.Target2.PositionY - this.Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), this.Mode, this.Leader);
            if (this.Priority == 187)
            {
                GameScreen.FireAimedShot(119, 2, this.Target.PositionX + this.Score * 25, this.Target.PositionY - this.Target.Size / 2 + 2, Target.Mode, this.Leader);
            }
            this.ApplyTargetState(0, this.Target2);
        }
        // This block runs after the tick 22 strike above, so that strike still uses the positions
        // set at tick 20 before Target returns to X and Y.
        if (this.Ticks == 22)
        {
            this.Target.IsFrozen = true;
            this.ToggleDirection();
            this.Score = -1;
            if (this.Mode == 2)
            {
                this.Score = 1;
            }
            this.Target.Mode = this.Mode;
            this.Target.PositionX = this.X;
            this.Target.PositionY = this.Y;
        }
    }
}
