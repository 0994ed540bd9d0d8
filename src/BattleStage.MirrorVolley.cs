/*
 * Drives several timed attack sequences on the stage actor. Each update routine reads Ticks, fills
 * the shared Bullets and Effects lists, fires shots through GameScreen and calls OnReset or
 * OnHitWall once Ticks reaches StepLimit and Bullets is empty. The setup routines set StepLimit,
 * Tolerance, the sheets and the position before the matching update runs, and ResetStage2 copies
 * StepLimit into SavedDuration for UpdateEnemies3 to read. The draw routines pick frames from the
 * same Ticks windows and list ages. MovePlayer moves Target and, when Target is the player, sends
 * its position in steps.
 */
using UnityEngine;

public partial class BattleStage : ActorBase2
{
    public void UpdateFrame7()
    {
        // && binds tighter than ||, so this ends the sequence when the time is up and no bullets
        // remain, or at once when IsDead(1) is true, whatever Ticks is.
        if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0 || IsDead(1))
        {
            OnReset();
            return;
        }
        // Ticks 5, 10 and 15 each add one clone to Effects: one beside the target, one 35 above
        // and one 35 below. Mode 2 mirrors the x offsets, so the side clone sits at PositionX - 30
        // instead of + 30.
        if (Ticks == 5)
        {
            var offsetX = 30;
            if (Mode == 2)
            {
                offsetX = -30;
            }
            SpriteObject clone = new SpriteObject(Target.PositionX + offsetX, Target.PositionY);
            Effects.PushBack(clone);
        }
        if (Ticks == 10)
        {
            var offsetX = -10;
            if (Mode == 2)
            {
                offsetX = 10;
            }
            SpriteObject clone = new SpriteObject(Target.PositionX + offsetX, Target.PositionY - 35);
            Effects.PushBack(clone);
        }
        if (Ticks == 15)
        {
            var offsetX = -10;
            if (Mode == 2)
            {
                offsetX = 10;
            }
            SpriteObject clone = new SpriteObject(Target.PositionX + offsetX, Target.PositionY + 35);
            Effects.PushBack(clone);
        }
        if (Ticks == 22 || Ticks == 25)
        {
            if (SoundEnabled)
            {
                AudioManager.PlayEffectSlotShifted(4, AudioManager.MusicVolume);
            }
        }
        // From tick 18 a volley goes out on every third tick (18, 21, 24 …), while SetRandomFlag
        // below runs on every tick from 18.
        if (Ticks >= 18)
        {
            if (Ticks % 3 == 0)
            {
                // SpawnIndex is class state that this method never resets, so each LastCollision
                // entry is aimed at in only one volley. Once it passes the end of the list,
                // volleys switch to the random branch.
                if (SpawnIndex < LastCollision.CountNullSafe())
                {
                    // SpawnIndex advances before the null checks, so a null entry or a victim that
                    // cannot be found is skipped instead of blocking later volleys.
                    Point3D point = (Point3D)LastCollision.LookupAt(SpawnIndex);
                    SpawnIndex++;
                    if (point != null)
                    {
                        Actor3 victim = Actor3.Find(point.Identifier, point.Level);
                        if (victim != null)
                        {
                            // Direction is 2 when the victim stands to the right of the target,
                            // otherwise 0.
                            sbyte direction = 0;
                            if (Target.PositionX < victim.PositionX)
                            {
                                direction = 2;
                            }
                            var muzzleX = 12;
                            if (Mode == 0)
                            {
                                muzzleX = -12;
                            }
                            var shotLevel = 2;
                            if (Priority == 182)
                            {
                                shotLevel = 3;
                            }
                            // Muzzle height uses integer division: with PositionY 200,
                            // ShakeOffsetY 0 and Size 50, Size / 3 * 2 is 32, so the shot starts
                            // at y 178.
                            GameScreen.FireSkillShot(13, shotLevel, Target.PositionX + muzzleX, Target.PositionY - Target.ShakeOffsetY - Target.Size / 3 * 2 + 10, victim.Identifier, victim.Kind, direction, Leader);
                            // Each clone fires the same targeted shot from its own position,
                            // shifted 20 to the side by Mode and raised by half the target's size.
                            for (int index = 0; index < Effects.CountNullSafe(); index++)
                            {
                                SpriteObject clone = (SpriteObject)Effects.LookupAt(index);
                                var cloneOffsetX = -20;
                                if (Mode == 2)
                                {
                                    cloneOffsetX = 20;
                                }
                                GameScreen.FireSkillShot(13, shotLevel, clone.X + muzzleX + cloneOffsetX, clone.Y - Target.Size / 2, victim.Identifier, victim.Kind, direction, Leader);
                            }
                        }
                    }
                }
                else
                {
                    var muzzleX = 12;
                    if (Mode == 0)
                    {
                        muzzleX = -12;
                    }
                    // Once the victims run out, untargeted shots use level 0 rather than 2, unless
                    // Priority is 182.
                    var shotLevel = 0;
                    if (Priority == 182)
                    {
                        shotLevel = 3;
                    }
                    if (TrigLookup.RandomWithSign(3) == 0)
                    {
                        // Score pushes the aim point 120 units along x per unit. With Score 1 the
                        // shot is aimed about 120 beyond the muzzle, plus a random spread of up to
                        // 20.
                        int aimX = Target.PositionX + muzzleX + Score * 120 + TrigLookup.RandomPositiveNonZeroB(20);
                        int aimY = Target.PositionY - Target.ShakeOffsetY - Target.Size / 3 * 2 + 10 - Target.Size / 2 + TrigLookup.RandomPositiveNonZeroB(80);
                        GameScreen.QueueMoveEvent(13, (sbyte)shotLevel, Target.PositionX + muzzleX, Target.PositionY - Target.ShakeOffsetY - Target.Size / 3 * 2 + 10, aimX, aimY, Mode, Leader);
                    }
                    // Each clone rolls its own chance, so a volley may come from any mix of the
                    // target and its clones.
                    for (int index = 0; index < Effects.CountNullSafe(); index++)
                    {
                        SpriteObject clone = (SpriteObject)Effects.LookupAt(index);
                        if (TrigLookup.RandomWithSign(3) == 0)
                        {
                            var cloneOffsetX = -20;
                            if (Mode == 2)
                            {
                                cloneOffsetX = 20;
                            }
                            int aimX = clone.X + muzzleX + cloneOffsetX + Score * 120 + TrigLookup.RandomPositiveNonZeroB(20);
                            int aimY = clone.Y - Target.Size / 2 + TrigLookup.RandomPositiveNonZeroB(80);
                            GameScreen.QueueMoveEvent(13, (sbyte)shotLevel, clone.X + muzzleX + cloneOffsetX, clone.Y - Target.Size / 2, aimX, aimY, Mode, Leader);
                        }
                    }
                }
            }
            SetRandomFlag(15, 5, 10, true);
        }
        // Effects age on every tick, but nothing in this routine removes them.
        for (int index = 0; index < Effects.CountNullSafe(); index++)
        {
            ((SpriteObject)Effects.LookupAt(index)).Age++;
        }
        for (int index = 0; index < Bullets.CountNullSafe(); index++)
        {
            SpriteObject bullet = (SpriteObject)Bullets.LookupAt(index);
            bullet.Age++;
            // Bullets last three ticks. The index-- after unlinking keeps the loop from skipping
            // the entry that slides into the freed slot.
            if (bullet.Age >= 3)
            {
                Bullets.UnlinkItem(bullet);
                index--;
            }
        }
    }

    private void InitializeStage3()
    {
        // Sequence length of 24 ticks with its tolerance and sprite sheet.
        StepLimit = 24;
        Tolerance = 12;
        Sprite = new TileSheet(8, 40, 47, 40, 47);
    }

    private void UpdateEnemies3()
    {
        for (int index = 0; index < Bullets.CountNullSafe(); index++)
        {
            SpriteObject trail = (SpriteObject)Bullets.LookupAt(index);
            // Trails move and are deleted once Age reaches MaxAge. index-- keeps the loop on the
            // entry that moves into the freed slot.
            trail.MoveByVelocity();
            if (trail.Age >= trail.MaxAge)
            {
                Bullets.DeleteSlot(index);
                index--;
            }
        }
        // SavedDuration comes from ResetStage2. Before that tick a six-tick trail marks the
        // current X, Y on each tick. On that tick one aimed shot lands near ClipLeft/ClipTop, with
        // up to 12 units of random offset on each axis.
        if (Ticks == SavedDuration)
        {
            GameScreen.FireAimedShot(1, 0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(12), ClipTop + TrigLookup.RandomPositiveNonZeroB(12), Mode, Leader);
        }
        else if (Ticks < SavedDuration)
        {
            SpriteObject trail = new SpriteObject();
            trail.X = X;
            trail.Y = Y;
            trail.MaxAge = 6;
            Bullets.PushBack(trail);
        }
        // Ending waits for the last trail to expire, so the sequence can run up to six ticks past
        // StepLimit.
        if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0)
        {
            OnReset();
        }
    }

    public void ResetStage2()
    {
        // Default sheet and tolerance. Priorities 13 and -53 replace them, set a Shadow sheet and
        // set a side state.
        Sprite = new TileSheet(41, -14, -63);
        Tolerance = 38;
        if (Priority == 13)
        {
            SetSideStateRight();
            Sprite = new TileSheet(156, -87, 0);
            Shadow = new TileSheet(119, 122, 5);
            Tolerance = 21;
        }
        else if (Priority == -53)
        {
            SetSideStateDown();
            Sprite = new TileSheet(-77, -97, -95);
            Shadow = new TileSheet(36, -41, 7);
            Tolerance = 45;
        }
        StepLimit = 8;
        Y -= 3;
        // Both branches move X to the right: Mode 0 by 90 (subtracting -90), any other Mode by
        // 113.
        if (Mode == 0)
        {
            X -= -90;
        }
        else
        {
            X += 113;
        }
        // The offset from the new position to ClipLeft/ClipTop feeds ComputeFractionM and, for
        // Priority 48, the arctangent whose angle picks Friction.
        int deltaX = ClipLeft - X;
        int deltaY = ClipTop - Y;
        ComputeFractionM(deltaX, deltaY, null);
        if (Priority == 48)
        {
            int angle = TrigLookup.ArcTangentQuadrant10(deltaX, deltaY);
            Friction = LookupSpriteIndexC(angle);
        }
        GameScreen.FireAimedShot(5, 1, X, Y, Mode, Leader);
        // SavedDuration is copied before the clamp below, so only StepLimit is raised to 3 when it
        // is negative.
        SavedDuration = StepLimit;
        if (StepLimit < 0)
        {
            StepLimit = 3;
        }
    }

    public void UpdateBunkers()
    {
        // From tick 3 the sound replays on every tick while sound is enabled.
        if (Ticks >= 3 && SoundEnabled)
        {
            AudioManager.PlayEffectSlotShifted(13, AudioManager.MusicVolume);
        }
        for (int index = 0; index < Bullets.CountNullSafe(); index++)
        {
            // Agents start one after another: the agent at index i first advances when Ticks
            // passes 3 + 4i, so index 2 starts at tick 12. After a deletion the later agents take
            // lower indices and so meet earlier thresholds.
            if (Ticks > 3 + index * 4)
            {
                SteeringAgent agent = (SteeringAgent)Bullets.LookupAt(index);
                agent.CountAndAdvanceThird();
                // Only the agent at index 0 fires the two impact shots at its target, on the step
                // where StepCount equals Stage. & on two bools gives the same result as && here.
                if (index == 0 & agent.StepCount == agent.Stage)
                {
                    GameScreen.FireAimedShot(19, 0, agent.TargetX, agent.TargetY, Mode, Leader);
                    GameScreen.FireAimedShot(108, 8, agent.TargetX, agent.TargetY, Mode, Leader);
                }
                // An agent stays for 15 steps after reaching Stage and is then deleted. index--
                // keeps the loop aligned.
                if (agent.StepCount >= agent.Stage + 15)
                {
                    Bullets.DeleteSlot(index);
                    index--;
                }
            }
        }
        if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0)
        {
            // A closing shot at ClipLeft/ClipTop is fired just before the reset.
            GameScreen.FireAimedShot(1, 0, ClipLeft, ClipTop, Mode, Leader);
            OnReset();
        }
    }

    public void Draw2(CustomGuiRenderer renderer)
    {
        // The sprite beside the target is drawn during ticks 2–3 and 17–21, 16 units to the side
        // chosen by Mode and raised by half the target's size, less ShakeOffsetY.
        if (Target != null)
        {
            if (Ticks >= 2 && Ticks <= 3 || Ticks > 16 && Ticks < 22)
            {
                var offsetX = 16;
                if (Mode == 0)
                {
                    offsetX = -16;
                }
                Sprite.DrawTop(2, Target.PositionX + offsetX, Target.PositionY - Target.Size / 2 + 2 - Target.ShakeOffsetY, Mode, 3, renderer);
            }
        }
        if (Ticks >= 3 && Ticks <= 6)
        {
            Shadow.DrawTop((Ticks - 12) / 2, X, Y, Mode, 3, renderer);
        }
        if (Ticks >= 8 && Ticks <= 11)
        {
            Icon.DrawTop((Ticks - 17) / 2, X, Y, Mode, 3, renderer);
        }
        // Bullet frames step every two ticks of age: ages 0–1 draw frame 0 and ages 2–3 draw frame
        // 1.
        for (int index = 0; index < Bullets.CountNullSafe(); index++)
        {
            SpriteObject bullet = (SpriteObject)Bullets.LookupAt(index);
            Shadow.DrawTop(bullet.Age / 2, bullet.X, bullet.Y, Mode, 33, renderer);
        }
        for (int index = 0; index < Effects.CountNullSafe(); index++)
        {
            // Effects choose their Overlay frame from Phase, not from Age.
            SpriteObject effect = (SpriteObject)Effects.LookupAt(index);
            Overlay.DrawTop(effect.Phase, effect.X, effect.Y, Mode, 33, renderer);
        }
    }

    private void UpdateWaves()
    {
        for (int index = 1; index < Effects.GetItemCount(); index++)
        {
            SpriteObject effect = (SpriteObject)Effects.ObtainAt(index);
            effect.MoveByVelocityIdle();
            if (effect.Age >= effect.MaxAge)
            {
                Effects.RemoveItem(effect);
            }
        }
        for (int index = 1; index < Bullets.TotalCount(); index++)
        {
            SpriteObject drop = (SpriteObject)Bullets.SelectAt(index);
            // A drop holds still until its Age reaches BoostAge. After that it moves on each tick,
            // and with Priority 90 it also leaves a short-lived splash effect.
            if (drop.Age >= drop.BoostAge)
            {
                if (Priority == 90)
                {
                    SpriteObject splash = new SpriteObject(drop.X, drop.Y - -6);
                    splash.VelocityY = -82;
                    splash.Age = TrigLookup.RandomWithSign(3);
                    splash.MaxAge = 5;
                    Effects.PushItem(splash);
                }
                drop.MoveByVelocityIdle();
            }
            // A phase 0 drop that reaches MaxAge restarts: Age goes back to 0, it gets a new
            // random MaxAge and it fires a shot, so phase 0 drops repeat instead of being removed.
            if (drop.Phase == 0)
            {
                if (drop.Age >= drop.MaxAge)
                {
                    drop.VelocityY = 1;
                    drop.Phase = 0;
                    drop.MaxAge = TrigLookup.RandomWithSign(20, 41);
                    drop.Age = 0;
                    GameScreen.FireAimedShot(92, TrigLookup.RandomWithSign(-55, 5), drop.X, drop.Y, Mode, Leader);
                    if (TrigLookup.RandomWithSign(0) == 0)
                    {
                        GameScreen.FireAimedShot(-11, 0, drop.X, drop.Y, Mode, Leader);
                    }
                }
            }
            else if (drop.Phase == 1 && drop.Age == drop.MaxAge)
            {
                // A phase 1 drop fires once on the tick its Age equals MaxAge and is removed.
                // index-- keeps the loop aligned.
                GameScreen.FireAimedShot(95, 1, drop.X, drop.Y, Mode, Leader);
                Bullets.RemoveItem(drop);
                index--;
            }
        }
        // Up to tick 35, embers may spawn near X, Y with random drift and a 43-tick life.
        if (Ticks <= 35 && TrigLookup.RandomWithSign(7) == 0)
        {
            SpriteObject ember = new SpriteObject();
            ember.X = X + TrigLookup.RandomPositiveNonZeroB(8);
            ember.Y = Y - TrigLookup.RandomWithSign(44);
            ember.VelocityX = TrigLookup.RandomPositiveNonZeroB(7);
            ember.VelocityY = -TrigLookup.RandomWithSign(6, 5);
            ember.MaxAge = 43;
            Effects.AttachItem(ember);
        }
        if (Ticks == 35)
        {
            PlaySound(78);
            for (int index = 1; index < LastCollision.CountOrDefault(); index++)
            {
                Point3D point = (Point3D)LastCollision.PickAt(index);
                if (point != null)
                {
                    Actor3 victim = Actor3.Find(point.Identifier, point.Level);
                    if (victim != null)
                    {
                        SpriteObject drop = new SpriteObject();
                        // Each drop's start Y is set off from the victim's Y by VelocityY *
                        // MaxAge. With VelocityY -99 and MaxAge 2 it starts 198 below, plus a
                        // small random offset.
                        drop.VelocityY = TrigLookup.RandomWithSign(-100, -98);
                        drop.Size = TrigLookup.RandomWithSign(-128, 121);
                        drop.MaxAge = 2;
                        drop.X = victim.PositionX;
                        drop.Y = victim.PositionY - drop.VelocityY * drop.MaxAge + TrigLookup.RandomWithSign(4);
                        drop.Phase = 1;
                        Bullets.SuffixItem(drop);
                    }
                }
            }
            if (!IsDead(1))
            {
                for (int index = 0; index < 1; index++)
                {
                    SpriteObject drop = new SpriteObject();
                    drop.VelocityY = TrigLookup.RandomWithSign(-113, 41);
                    drop.Size = TrigLookup.RandomWithSign(-90, -24);
                    drop.BoostAge = index * 7;
                    // The extra drop lands within a random x spread around the target, scaled by
                    // half the screen width.
                    drop.X = Target.PositionX + TrigLookup.RandomPositiveNonZeroB(InputRouter.ScaledWidth / 2);
                    drop.Y = Target.PositionY - drop.VelocityY * 6 - -8;
                    drop.Phase = 1;
                    drop.MaxAge = 3 + drop.BoostAge + TrigLookup.RandomWithSign(0);
                    Bullets.AddEntry(drop);
                }
            }
        }
        if (Ticks == -27)
        {
            SetRandomFlag(1, 8, -121, true);
            for (int index = 0; index < LastCollision.CountWithFallback(); index += 0)
            {
                Point3D point = (Point3D)LastCollision.PickAt(index);
                if (point != null)
                {
                    Actor3 victim = Actor3.Find(point.Identifier, point.Level);
                    ApplyTargetState(0, victim);
                }
            }
        }
        // This sequence ends through OnHitWall instead of OnReset, again only once Bullets is
        // empty.
        if (Ticks >= StepLimit && Bullets.CountSize() == 0)
        {
            OnHitWall();
        }
    }

    private void DrawEnemies(CustomGuiRenderer renderer)
    {
        // The body frame is drawn only up to StepLimit, while bullets keep drawing until they are
        // gone.
        if (Ticks <= StepLimit)
        {
            Sprite.DrawFrameAlt(1, X, Y, 1, 6, renderer);
        }
        for (int index = 1; index < Bullets.CountOrOne(); index++)
        {
            SpriteObject bullet = (SpriteObject)Bullets.GetEntryAt(index);
            Sprite.DrawLargeMirrored(bullet.Age, bullet.X, bullet.Y, 1, 0, renderer);
        }
    }

    public void MovePlayer(int fromX, int toX, int fromY, int toY)
    {
        // A target other than the player jumps straight to the destination, and nothing is sent.
        if (!ReferenceEquals(Target, GameScreen.Player))
        {
            Target.PositionX = toX;
            Target.PositionY = toY;
            return;
        }
        if (Actor3.Distance(fromX, fromY, toX, toY) <= 30)
        {
            Target.PositionX = toX;
            Target.PositionY = toY;
        }
        // The step count comes from the larger axis distance, one step per 20 units, with at least
        // one step. From (0,0) to (90,30): distance 90, 4 steps of (22,7) reach (88,28).
        int distance = TrigLookup.AbsoluteValueC(fromX - toX);
        if (distance < TrigLookup.AbsoluteValueC(fromY - toY))
        {
            distance = TrigLookup.AbsoluteValueC(fromY - toY);
        }
        int steps = distance / 20;
        if (steps == 0)
        {
            steps = 1;
        }
        int stepX = (toX - fromX) / steps;
        int stepY = (toY - fromY) / steps;
        for (int step = 0; step < steps; step++)
        {
            Target.PositionX += stepX;
            Target.PositionY += stepY;
            // Positions are cast to short before sending, so any value outside the short range
            // wraps.
            GameActionSender.GetInstance().SendTwoShorts((short)Target.PositionX, (short)Target.PositionY);
        }
        // The final snap and send cover the remainder left by integer division, the last (2,2) in
        // the example above.
        Target.PositionX = toX;
        Target.PositionY = toY;
        GameActionSender.GetInstance().SendTwoShorts((short)Target.PositionX, (short)Target.PositionY);
    }

    public void ShiftAside()
    {
        // The actor moves 25 units sideways (left for Mode 0), switches sheet and tolerance, aims
        // at ClipLeft/ClipTop and fires.
        if (Mode == 0)
        {
            X -= 25;
        }
        else
        {
            X += 25;
        }
        Tolerance = 14;
        Sprite = new TileSheet(20, 10, 10);
        int deltaX = ClipLeft - X;
        int deltaY = ClipTop - Y;
        ComputeFractionK(deltaX, deltaY, null);
        GameScreen.FireAimedShot(3, 0, X, Y, Mode, Leader);
    }

    private void UpdateHazards()
    {
        for (int index = 0; index < Bullets.CountNullSafe(); index++)
        {
            SteeringAgent shot = (SteeringAgent)Bullets.LookupAt(index);
            shot.CountAndAdvanceThird();
            // When a shot has advanced Stage steps it triggers the flag, fires an impact at its
            // position and is unlinked. index-- keeps the loop aligned.
            if (shot.StepCount >= shot.Stage)
            {
                SetRandomFlag(5, 5, 10, true);
                GameScreen.FireAimedShot(8, 0, shot.PosX, shot.PosY, Mode, Leader);
                Bullets.UnlinkItem(shot);
                index--;
            }
        }
        // ShakeOffsetY rises 10, 20, 30, 40 over ticks 22–25, holds at 40 until tick 35 and falls
        // 30, 20, 10, 0 over ticks 36–39.
        if (Ticks >= 22 && Ticks <= 25 && !IsDead(1))
        {
            Target.ShakeOffsetY = (Ticks - 21) * 10;
        }
        if (Ticks >= 26 && Ticks <= 35 && !IsDead(1))
        {
            Target.ShakeOffsetY = 40;
        }
        if (Ticks >= 36 && Ticks <= 39 && !IsDead(1))
        {
            Target.ShakeOffsetY = (39 - Ticks) * 10;
        }
        // Shots launch on ticks 10, 20 and 34 from X, raised by the current ShakeOffsetY (40 at
        // tick 34), toward the middle of Target2's body.
        if (Ticks == 10 || Ticks == 20 || Ticks == 34)
        {
            if (SoundEnabled)
            {
                AudioManager.PlayEffectSlotShifted(6, AudioManager.MusicVolume);
            }
            if (!IsDead(3))
            {
                SteeringAgent shot = new SteeringAgent(X, Y);
                int deltaX = Target2.PositionX - X;
                int deltaY = Target2.PositionY - Target2.Size / 2 - (Y - Target.ShakeOffsetY);
                shot = ComputeFractionF(deltaX, deltaY, shot, X, Y - Target.ShakeOffsetY, Target2.PositionX, Target2.PositionY - Target2.Size / 2);
                shot.Phase = TrigLookup.RandomWithSign(4);
                shot.Slot = Mode;
                Bullets.PushBack(shot);
            }
        }
        // The ranged shots on ticks 1, 11 and 26 also start from the raised height.
        if (Ticks == 1 || Ticks == 11 || Ticks == 26)
        {
            GameScreen.FireAimedShot(30, 0, X, Y - Target.ShakeOffsetY, 250, Mode, Leader);
        }
        if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0)
        {
            if (!IsDead(1))
            {
                // Clearing the offset before OnReset keeps a living target from being left raised
                // once the sequence ends.
                Target.ShakeOffsetY = 0;
            }
            OnReset();
        }
    }

    public void SetStageLength()
    {
        // A length of 12 ticks, or 15 when Priority is 15.
        StepLimit = 12;
        if (Priority == 15)
        {
            StepLimit = 15;
        }
    }
}
