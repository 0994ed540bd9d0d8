public partial class BattleStage : ActorBase2
{
    /// <summary>
    /// Runs once per tick for a volley phase: it spawns a projectile on every even tick from 4 on,
    /// advances each live projectile until it detonates, and staggers the effect animations. The
    /// phase ends once Ticks reaches StepLimit with no projectiles left, or as soon as IsDead(1) is
    /// true; OnReset does not return, so the rest of this tick still runs afterwards.
    /// </summary>
    public void UpdateFrame()
    {
        if ((Ticks >= StepLimit && Bullets.CountNullSafe() == 0) || IsDead(1))
        {
            if (Target != null)
            {
                Target.IsLocked = false;
            }
            OnReset();
        }
        // The sound repeats every four ticks, in step with the volley rhythm.
        if (Ticks == 2 || Ticks == 6 || Ticks == 10 || Ticks == 14)
        {
            if (SoundEnabled)
            {
                AudioManager.PlayEffectSlotShifted(21, AudioManager.MusicVolume);
            }
        }
        // Each projectile counts up until StepCount reaches its Stage, then bursts into three
        // aimed shots at its stored target point and is unlinked. The i-- keeps the next item,
        // which shifts down into slot i, from being skipped.
        for (int i = 0; i < Bullets.CountNullSafe(); i++)
        {
            SteeringAgent bullet = (SteeringAgent)Bullets.LookupAt(i);
            bullet.CountAndAdvanceThird();
            if (bullet.StepCount >= bullet.Stage)
            {
                SetRandomFlag(5, 5, 10, true);
                sbyte variant = 4;
                // Phase 2 is only given to the shots spawned on ticks 8 and 14 further below, so
                // those shots burst with variant 3 instead of 4.
                if (bullet.Phase == 2)
                {
                    variant = 3;
                }
                // The first burst shot is jittered by a random amount from
                // TrigLookup.RandomPositiveNonZeroB(20) on each axis; the other two land exactly
                // on the target point.
                GameScreen.FireAimedShot(25, variant, bullet.TargetX + TrigLookup.RandomPositiveNonZeroB(20), bullet.TargetY + TrigLookup.RandomPositiveNonZeroB(20), Mode, Leader);
                GameScreen.FireAimedShot(108, 7, bullet.TargetX, bullet.TargetY, Mode, Leader);
                GameScreen.FireAimedShot(35, 0, bullet.TargetX, bullet.TargetY, Mode, Leader);
                Bullets.UnlinkItem(bullet);
                i--;
            }
        }
        // The target stays locked from tick 2 up to tick 15.
        if (Ticks == 2)
        {
            Target.IsLocked = true;
        }
        else if (Ticks == 15)
        {
            Target.IsLocked = false;
        }
        // Effect j starts advancing only once Ticks passes 4*j. Effect 0 starts at tick 1, effect
        // 1 at tick 5 and effect 2 at tick 9, so the animations start in a cascade.
        for (int j = 0; j < Effects.CountNullSafe(); j++)
        {
            if (Ticks > j * 4)
            {
                ((SteeringAgent)Effects.LookupAt(j)).CountAndAdvanceThird();
            }
        }
        // Spawning happens only on even ticks from 4 on, and only while IsDead(3) is false.
        if (Ticks <= 3 || Ticks % 2 != 0 || IsDead(3))
        {
            return;
        }
        int sideOffset = 25;
        // Tick 4 maps to row 1, tick 6 to row 2, and so on, so row 0 of Offsets is never read
        // here. Once the index reaches Offsets.Length, no more shots spawn.
        int offsetIndex = (Ticks - 2) / 2;
        if (offsetIndex < Offsets.Length)
        {
            // Mode 0 mirrors the launch point to the other side of the target.
            if (Mode == 0)
            {
                sideOffset = -25;
            }
            int deltaX = Target.PositionX + Offsets[offsetIndex][0] - Target2.PositionX + sideOffset;
            int deltaY = Target.PositionY - Target.Size / 2 + Offsets[offsetIndex][0] - (Target2.PositionY - Target2.Size / 2);
            SteeringAgent shot = new SteeringAgent();
            shot = ComputeFractionF(deltaX, deltaY, shot, Target.PositionX + Offsets[offsetIndex][0] + sideOffset, Target.PositionY - Target.Size / 2 + Offsets[offsetIndex][0], Target2.PositionX, Target2.PositionY - Target2.Size / 2);
            shot.Phase = 1;
            if (Ticks == 8 || Ticks == 14)
            {
                shot.Phase = 2;
            }
            // This shot is a launch flash drawn 10 pixels above the spawn point. The projectile
            // itself is queued in Bullets and detonates in a later tick.
            GameScreen.FireAimedShot(1, 0, Target.PositionX + Offsets[offsetIndex][0] + sideOffset, Target.PositionY - Target.Size / 2 + Offsets[offsetIndex][0] - 10, Mode, Leader);
            Bullets.PushBack(shot);
        }
    }

    /// <summary>
    /// Runs once per tick for an entrance phase. Tick 1 plays a sound and fires an effect beside
    /// the actor. Tick 8 may fire a skill shot at Target2. The phase resets once StepLimit is
    /// reached.
    /// </summary>
    public void UpdateEntrance()
    {
        if (Ticks == 1)
        {
            if (SoundEnabled)
            {
                AudioManager.PlayEffectSlotShifted(16, AudioManager.MusicVolume);
            }
            int sideOffset = 15;
            if (Mode == 0)
            {
                sideOffset = -15;
            }
            // The side offset is 15 to the right, or 15 to the left when Mode is 0.
            GameScreen.FireAimedShot(30, 0, X + sideOffset, Y - Target.Size / 2, 300, Mode, Leader);
        }
        if (Ticks == 8 && Target != null)
        {
            int shotOffset = 27;
            if (Mode == 0)
            {
                shotOffset = -27;
            }
            // Only priorities 47 and 48 fire the skill shot, with variant 0 or 1. It is aimed at
            // Target2's identifier and team, and it is skipped if IsDead(2) is true.
            if (Priority == 47 || Priority == 48)
            {
                sbyte variant = 0;
                if (Priority == 48)
                {
                    variant = 1;
                }
                if (!IsDead(2))
                {
                    GameScreen.FireSkillShot(37, variant, X + shotOffset, Y - Target.Size / 2, Target2.Identifier, Target2.Team, Mode, Leader);
                }
            }
        }
        // OffsetX is cleared before OnReset so the target is not left displaced after the phase.
        if (Ticks >= StepLimit)
        {
            Target.OffsetX = 0;
            OnReset();
        }
    }

    /// <summary>
    /// Runs once per tick for a three-strike sequence. On ticks 10, 16 and 22 the target is placed
    /// beside the clip point, Target2 is hit and bullets spawn. On tick 28 the target is sent back
    /// toward its old spot. The phase ends at StepLimit or when IsDead(3) is true.
    /// </summary>
    public void UpdatePhases2()
    {
        // The finish hits Target2 only if IsDead(2) is false. It stops and releases the target
        // only if IsDead(1) is false, and zeroing both velocity and target point keeps the target
        // from drifting afterwards.
        if (Ticks >= StepLimit || IsDead(3))
        {
            if (SoundEnabled)
            {
                AudioManager.PlayEffectSlotShifted(9, AudioManager.MusicVolume);
            }
            if (!IsDead(2))
            {
                ApplyTargetState(2, Target2);
                GameScreen.FireAimedShot(19, 0, Target2.PositionX, Target2.PositionY - Target2.Height - Target2.Size / 2, Mode, Leader);
            }
            if (!IsDead(1))
            {
                GameScreen.FireAimedShot(26, 5, Target2.PositionX, Target2.PositionY, Mode, Leader);
                Target.VelocityX = 0;
                Target.VelocityY = 0;
                Target.TargetX = Target.PositionX;
                Target.TargetY = Target.PositionY;
                Target.IsLocked = false;
            }
            OnReset();
            return;
        }
        // Path is indexed by Ticks, so it must have more than StepLimit entries. Values above -2
        // lock the target.
        if (Path[Ticks] > -2)
        {
            Target.IsLocked = true;
        }
        else
        {
            Target.IsLocked = false;
        }
        if (Ticks == 14)
        {
            Target.PositionY = Target2.PositionY;
            BounceSpeed = 8;
        }
        // With BounceSpeed set to 8 on tick 14, Target2.Height rises by 8, 4, 2 and 1 over ticks
        // 14 to 17.
        if (Ticks < 18 && Ticks >= 14)
        {
            Target2.Height += BounceSpeed;
            BounceSpeed /= 2;
        }
        if (Ticks >= 18 && Ticks < 26)
        {
            BounceSpeed = 0;
            Target2.Height = 20;
            Target.Height = 15;
        }
        // First strike: the target is placed 20 pixels to one side of the clip point (mirrored
        // when Mode is 0), Target2 gets state 0, and bullets spawn just above the clip point.
        if (Ticks == 10)
        {
            if (SoundEnabled)
            {
                AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
            }
            SetRandomFlag(5, 5, 10, true);
            int sideOffset = 20;
            if (Mode == 0)
            {
                sideOffset = -20;
            }
            Target.PositionX = ClipLeft - sideOffset;
            Target.PositionY = ClipTop + Target2.Size / 2;
            ApplyTargetState(0, Target2);
            GameScreen.FireAimedShot(10, 0, Target2.PositionX, Target2.PositionY - Target2.Height - Target2.Size / 2, Mode, Leader);
            SpawnBullets(1, ClipLeft + TrigLookup.RandomPositiveNonZeroB(5), ClipTop - 20, 2);
        }
        // This block runs after the bounce and settle blocks, so on ticks 14 to 21 its heights are
        // the ones that hold at the end of the tick.
        if (Ticks >= 14 && Ticks < 22)
        {
            Target2.Height = 30;
            Target.Height = 25;
        }
        // Second strike: the direction is flipped and copied to the target, and the wider 30 pixel
        // offset is used.
        if (Ticks == 16)
        {
            if (SoundEnabled)
            {
                AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
            }
            SetRandomFlag(5, 5, 10, true);
            ToggleDirection();
            Target.Mode = Mode;
            int sideOffset2 = 30;
            if (Mode == 0)
            {
                sideOffset2 = -30;
            }
            Target.PositionX = ClipLeft - sideOffset2;
            Target.PositionY = ClipTop + Target2.Size / 2;
            ApplyTargetState(0, Target2);
            GameScreen.FireAimedShot(10, 0, Target2.PositionX, Target2.PositionY - Target2.Height - Target2.Size / 2, Mode, Leader);
            SpawnBullets(0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(5), ClipTop - 20, 2);
        }
        // Third strike: it sets heights 40 and 35 directly, overriding the values set earlier in
        // this tick.
        if (Ticks == 22)
        {
            if (SoundEnabled)
            {
                AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
            }
            ToggleDirection();
            Target.Mode = Mode;
            int sideOffset3 = 20;
            if (Mode == 0)
            {
                sideOffset3 = -20;
            }
            Target.PositionX = ClipLeft - sideOffset3;
            Target.PositionY = ClipTop + Target2.Size / 2;
            ApplyTargetState(0, Target2);
            Target2.Height = 40;
            Target.Height = 35;
            GameScreen.FireAimedShot(19, 0, Target2.PositionX, Target2.PositionY - Target2.Height - Target2.Size / 2, Mode, Leader);
            SpawnBullets(1, ClipLeft + TrigLookup.RandomPositiveNonZeroB(5), ClipTop - 20, 2);
        }
        // The actor position (X, Y) and the clip point (ClipLeft, ClipTop) trade places. The
        // target then starts at the new X with the side offset, and deltaX and deltaY point from
        // there back to the old position.
        if (Ticks == 28)
        {
            ToggleDirection();
            Target.Mode = Mode;
            SteeringAgent steering = new SteeringAgent();
            int sideOffset4 = 20;
            if (Mode == 0)
            {
                sideOffset4 = -20;
            }
            int previousClipLeft = ClipLeft;
            int previousClipTop = ClipTop;
            ClipLeft = X;
            ClipTop = Y;
            X = previousClipLeft;
            Y = previousClipTop;
            int deltaX = ClipLeft - (X - sideOffset4);
            int deltaY = ClipTop - Y;
            Target.PositionX = X - sideOffset4;
            Target.PositionY = Y;
            Target.Height = 0;
            Target2.Height = 0;
            ComputeFractionK(deltaX, deltaY, steering);
            Target.VelocityX = steering.VelocityX;
            // The vertical velocity is negated when copied from the ComputeFractionK result.
            Target.VelocityY = -steering.VelocityY;
            Target.TargetX = steering.TargetX;
            Target.TargetY = steering.TargetY;
        }
        // Once the target is within Tolerance of its target point, it is stopped and snapped so it
        // does not overshoot.
        if (Ticks > 28 && Actor3.Distance(Target.PositionX, Target.PositionY, Target.TargetX, Target.TargetY) < Tolerance)
        {
            Target.VelocityX = 0;
            Target.VelocityY = 0;
            Target.TargetX = Target.PositionX;
            Target.TargetY = Target.PositionY;
        }
        // Bullets move every tick and are unlinked once Age reaches MaxAge. The j-- keeps the next
        // item from being skipped.
        for (int j = 0; j < Bullets.CountNullSafe(); j++)
        {
            SpriteObject sprite = (SpriteObject)Bullets.LookupAt(j);
            sprite.MoveByVelocity();
            if (sprite.Age >= sprite.MaxAge)
            {
                Bullets.UnlinkItem(sprite);
                j--;
            }
        }
        // Effects only start animating after tick 30.
        if (Ticks <= 30)
        {
            return;
        }
        for (int k = 0; k < Effects.CountNullSafe(); k++)
        {
            ((SteeringAgent)Effects.LookupAt(k)).CountAndAdvanceThird();
        }
    }

    /// <summary>
    /// Sets up an intro phase. X shifts by 30 per Score, the limits are set, and two effects are
    /// fired just above the target's top.
    /// </summary>
    public void SetupIntro()
    {
        Y -= 6;
        X += 30 * Score;
        StepLimit = 20;
        Tolerance = 10;
        Direction = 2;
        Sprite = new TileSheet(418, 6);
        Shadow = new TileSheet(456, 10);
        GameScreen.FireAimedShot(53, 0, X, Target.PositionY - Target.Size / 2 - 3, 300, Mode, Leader);
        GameScreen.FireAimedShot(30, 0, X, Target.PositionY - Target.Size / 2 - 3, 300, Mode, Leader);
        if (SoundEnabled)
        {
            AudioManager.PlayEffectSlotShifted(24, AudioManager.MusicVolume);
        }
    }

    /// <summary>
    /// Merges hit data from source into LastCollision. Each non-null entry takes the values of the
    /// first source entry with the same Identifier. Null entries and entries with no match are left
    /// unchanged.
    /// </summary>
    public override void OnHitBy(ObjectList source)
    {
        for (int i = 0; i < LastCollision.CountNullSafe(); i++)
        {
            Point3D current = (Point3D)LastCollision.LookupAt(i);
            if (current == null)
            {
                continue;
            }
            for (int j = 0; j < source.CountNullSafe(); j++)
            {
                Point3D incoming = (Point3D)source.LookupAt(j);
                if (incoming == null || current.Identifier != incoming.Identifier)
                {
                    continue;
                }
                if (GameScreen.IsSlowMotion)
                {
                    // In slow motion this logs the entry's X before it is overwritten.
                    GameClient.ChatTabs.AddTabMessageDefault(Strings.DebugPrefix, "+DAM: ", current.X.ToString() ?? "", 1, false);
                }
                current.X = incoming.X;
                current.Z = incoming.Z;
                // New arrays are allocated at the incoming Samples length, so the entry never
                // shares arrays with source. The incoming Weights and Offsets arrays must be at
                // least that long, or the copy loop throws.
                current.Samples = new int[incoming.Samples.Length];
                current.Weights = new int[incoming.Samples.Length];
                current.Offsets = new int[incoming.Samples.Length];
                for (int k = 0; k < current.Samples.Length; k++)
                {
                    current.Samples[k] = incoming.Samples[k];
                    current.Weights[k] = incoming.Weights[k];
                    current.Offsets[k] = incoming.Offsets[k];
                }
                break;
            }
        }
    }

    /// <summary>
    /// Fills Bullets with randomized sprites, each falling at VelocityY 20.
    /// </summary>
    public void SpawnWave2()
    {
        StepLimit = 20;
        Sprite = new TileSheet(176, 3, 25, 1);
        Shadow = new TileSheet(220, 9, 9, 4);
        MaxActiveSprites = 30;
        if (Priority == 279)
        {
            MaxActiveSprites = 60;
        }
        // The frozen-state check comes last, so it caps the count at 10 even for priority 279.
        if (GameClient.IsInFrozenState())
        {
            MaxActiveSprites = 10;
        }
        for (int i = 0; i < MaxActiveSprites; i++)
        {
            SpriteObject sprite = new SpriteObject();
            RandomizeEnemy(sprite);
            sprite.VelocityY = 20;
            Bullets.PushBack(sprite);
        }
    }

    /// <summary>
    /// Moves the target to Target2 for a hit and then back. The target is locked on ticks 0 to 3
    /// and 9 to 12.
    /// </summary>
    private void HandleCameraSwap()
    {
        if (Ticks < 4 || (Ticks >= 9 && Ticks < 13))
        {
            Target.IsLocked = true;
        }
        else
        {
            Target.IsLocked = false;
        }
        // The target's position is saved in anchorX and anchorY and restored on tick 11. The
        // actor's X and Y follow the target both ways.
        if (Ticks == 2 && !IsDead(3))
        {
            anchorX = Target.PositionX;
            anchorY = Target.PositionY;
            // The target stands 30 pixels per Score to the left of Target2.
            Target.PositionX = Target2.PositionX - Score * 30;
            Target.PositionY = Target2.PositionY;
            X = Target.PositionX;
            Y = Target.PositionY;
        }
        if (Ticks == 11 && !IsDead(3))
        {
            Target.PositionX = anchorX;
            Target.PositionY = anchorY;
            X = Target.PositionX;
            Y = Target.PositionY;
        }
        if (Ticks == 7)
        {
            GameScreen.FireAimedShot(123, 1, Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(15), Target2.PositionY - Target2.Size / 2 - 10 + TrigLookup.RandomPositiveNonZeroB(15), Mode, Leader);
            ApplyTargetState(2, Target2);
        }
        if (Ticks >= StepLimit)
        {
            OnReset();
        }
    }

    /// <summary>
    /// Converts wall-clock time into ticks, tracks anchor positions, drives the target's hover
    /// height and fires timed events. The phase ends at StepLimit or when the target is removed,
    /// hidden or out of hit points.
    /// </summary>
    private void AdvanceTimeAndPhase()
    {
        RunPendingInits();
        long now = RuntimeUtils.UnixTimeMilliseconds();
        long elapsed = now - SpawnTicks;
        // Clamping the gap to 0..100 ms means a backwards clock adds nothing and a stall adds at
        // most 100 ms. Even with a leftover of 41, one call adds at most 3 ticks, since 141 / 42
        // is 3.
        if (elapsed < 0)
        {
            elapsed = 0L;
        }
        if (elapsed > 100)
        {
            elapsed = 100L;
        }
        SpawnTicks = now;
        int previousTicks = Ticks;
        FrameCounter2 += (int)elapsed;
        // Each 42 ms of accumulated time is one tick. For example, 100 ms on an empty counter
        // gives 2 ticks and leaves 16.
        while (FrameCounter2 >= 42)
        {
            FrameCounter2 -= 42;
            Ticks++;
        }
        if (Target != null && (Target.IsRemoved || Target.HitPoints <= 0 || Target.IsHidden))
        {
            ResetTargets();
            return;
        }
        // Each anchor point is only updated while its actor is alive and visible. Otherwise it
        // keeps its last known position.
        if (FirstAnchor != null && !FirstAnchor.IsRemoved && !FirstAnchor.IsHidden && FirstAnchor.HitPoints > 0)
        {
            TargetX = FirstAnchor.PositionX;
            TargetY = FirstAnchor.PositionY;
        }
        if (SecondAnchor != null && !SecondAnchor.IsRemoved && !SecondAnchor.IsHidden && SecondAnchor.HitPoints > 0)
        {
            Corner2X = SecondAnchor.PositionX;
            Corner2Y = SecondAnchor.PositionY;
        }
        if (TertiaryTarget != null && !TertiaryTarget.IsRemoved && !TertiaryTarget.IsHidden && TertiaryTarget.HitPoints > 0)
        {
            Corner3X = TertiaryTarget.PositionX;
            Corner3Y = TertiaryTarget.PositionY;
        }
        if (Target != null)
        {
            // Height ramps from 0 to 35 over ticks 0 to 4 (tick 2 gives 17), then wobbles between
            // 36 and 34 every two ticks. From tick 59 it falls to 0 at tick 71 (tick 65 gives
            // 35*6/13 = 16).
            if (Ticks <= 4)
            {
                Target.Height = 35 * Ticks / 4;
            }
            else if (Ticks <= 58)
            {
                Target.Height = 35 + ((Ticks % 4 < 2) ? 1 : (-1));
            }
            else if (Ticks <= 71)
            {
                Target.Height = 35 * (71 - Ticks) / 13;
            }
            else
            {
                Target.Height = 0;
            }
        }
        // Each event checks for a threshold crossed between previousTicks and Ticks. That way it
        // fires exactly once, even when a call advances several ticks past it.
        if (previousTicks < 26 && Ticks >= 26)
        {
            PlaySound(14);
            TileMap.ShakeTicks = 6;
            ActivateSpawns(3);
        }
        if (previousTicks < 36 && Ticks >= 36)
        {
            PlaySound(14);
            TileMap.ShakeTicks = 8;
            ActivateSpawns(3);
        }
        if (previousTicks < 51 && Ticks >= 51)
        {
            PlaySound(14);
            TileMap.ShakeTicks = 6;
            ActivateSpawns(3);
        }
        if (previousTicks < 58 && Ticks >= 58)
        {
            PlaySound(18);
            TileMap.ShakeTicks = 14;
            ActivateSpawns(3);
        }
        // The pause is only lifted when the target is the player.
        if (Ticks >= 70 && Target == GameScreen.Player)
        {
            Actor.IsPaused = false;
        }
        if (Ticks >= StepLimit)
        {
            ResetTargets();
        }
    }

    public void DoNothing()
    {
    }

    /// <summary>
    /// Sets up a short round of 7 ticks. Scale is half of Target2's size, the target is locked and
    /// its controller is set to state 1. ClipLeft moves 30 pixels right when Mode is 0 and 30 left
    /// otherwise.
    /// </summary>
    public void StartRound()
    {
        Sprite = new TileSheet(10, 40, 47);
        Shadow = new TileSheet(11, 40, 50);
        StepLimit = 7;
        Scale = Target2.Size / 2;
        if (Target != null)
        {
            Target.IsLocked = true;
            if (Target.Controller != null)
            {
                Target.Controller.SetState(1);
            }
        }
        if (Mode == 0)
        {
            ClipLeft += 30;
        }
        else
        {
            ClipLeft -= 30;
        }
    }

    /// <summary>
    /// Sets up stage 6 from the target's facing. The target's position is saved and the anchor is
    /// placed near it. The actor shifts 15 pixels left, or 15 right when Mode is 2, in which case
    /// the anchor also moves to 73 pixels left of X.
    /// </summary>
    private void InitializeStage6()
    {
        Mode = Target.FacingDirection;
        Sprite = new TileSheet(440, 12);
        Shadow = new TileSheet(442, 14);
        Icon = new TileSheet(445, 9);
        Overlay = new TileSheet(17, 55, 55);
        Glyph = new TileSheet(8, 40, 47, 40, 47);
        StepLimit = 30;
        Tolerance = 12;
        Direction = 2;
        int sideOffset = -15;
        SavedX = Target.PositionX;
        SavedY = Target.PositionY;
        anchorX = X - 5;
        anchorY = Target.PositionY - 22;
        Target.Height = 0;
        if (Mode == 2)
        {
            sideOffset = 15;
            anchorX = X - 73;
        }
        X += sideOffset;
        Y -= 5;
    }
}
