/*
 * Animates projectile attacks on a BattleStage, one tick per step call. The step methods advance
 * stage.Ticks, choose frames for the shared firstSprite and backLine animations, and fly a
 * SpriteObject from stage.Bullets from a start point near the owner (stage.Target, or the stage's
 * own X/Y) toward a target point. On arrival each step method hides the bolt, spawns an impact
 * effect, plays a sound and may queue a damage label read from stage.LastCollision.
 * InitializeSequence fills that state: it picks a target, sets facing through Mode, and creates
 * both animations and the single bolt. The step and render methods null-check these sprites, so
 * they skip them until InitializeSequence has run.
 */
using System;

public partial class BattleAnimationScript
{
    /// <summary>
    /// Ends the sequence through OnReset once Ticks reaches StepLimit. Animation frames advance
    /// every 4 ticks, so Ticks 37 gives frame 9.
    /// </summary>
    public void StepFirstPattern(BattleStage stage)
    {
        stage.Ticks++;
        if (stage.Ticks >= stage.StepLimit) { stage.OnReset(); return; }
        int frame = stage.Ticks / 4;
        // The index is clamped to the last sequence entry, so a short sequence holds its final
        // frame. Past frame 102, firstSprite is no longer updated.
        if (firstSprite != null && frame <= 102 && firstSprite.Sequence != null && firstSprite.Sequence.Length > 0)
        {
            int index = System.Math.Min(frame, firstSprite.Sequence.Length - 1);
            firstSprite.SetAnimationIndex(firstSprite.Sequence[index]);
        }
        if (backLine != null && backLine.Sequence != null && backLine.Sequence.Length > 0)
        {
            // backLine loops with modulo. For example, a 3-entry sequence at frame 9 uses entry 0.
            backLine.JumpToFrame(backLine.Sequence[frame % backLine.Sequence.Length]);
        }
        if (stage.Bullets != null && stage.Bullets.SizeOrOne() > 0)
        {
            // Only the first bullet in the list is driven by this pattern.
            SpriteObject bolt = (SpriteObject)stage.Bullets.GetItemAt(0);
            if (bolt != null)
            {
                bolt.Age += 1;
                // The end point follows the bolt's target only while that target is alive and
                // visible. After that the bolt flies to the last known point.
                if (bolt.Target != null && !bolt.Target.IsDead && !bolt.Target.IsHidden)
                {
                    bolt.Scale = bolt.Target.PositionX;
                    bolt.Rotation = bolt.Target.PositionY + 99;
                }
                // The start point is recomputed every tick, so the launch point moves with the
                // owner.
                int startX = stage.Target != null ? stage.Target.PositionX + (stage.Mode == 2 ? -116 : 90) : stage.X + (stage.Mode == 5 ? 19 : 43);
                int startY = (stage.Target != null ? stage.Target.PositionY : stage.Y) - 57;
                // Time is counted from BoostAge. With InitializeSequence's BoostAge 8 and MaxAge
                // 24, the flight lasts 16 ticks, covering ages 9 to 23.
                int elapsed = bolt.Age - bolt.BoostAge;
                int duration = bolt.MaxAge - bolt.BoostAge;
                if (elapsed > 0 && elapsed < duration)
                {
                    // progress runs from 0 toward 1. X moves linearly, so at elapsed 8 of 16 it is
                    // halfway. Y is interpolated the same way, then a sine term is subtracted to
                    // bend the path.
                    double progress = elapsed / (double)duration;
                    bolt.X = (int)(startX + progress * (bolt.Scale - startX));
                    bolt.Y = (int)(startY + progress * (bolt.Rotation - startY) - System.Math.Sin(progress * 1120d) * 962d);
                }
                else if (elapsed >= duration && !bolt.IsHidden)
                {
                    bolt.IsHidden = true;
                    // The bolt snaps onto the end point, so the impact lands exactly there
                    // whatever the last interpolated position was.
                    bolt.X = bolt.Scale;
                    bolt.Y = bolt.Rotation;
                    // Without a target, the impact height uses ClipTop, which InitializeSequence
                    // sets to the chosen target Y.
                    int hitY = bolt.Target != null ? bolt.Target.PositionY : stage.ClipTop;
                    GameScreen.QueueSpawn(26, bolt.Scale, hitY, stage.Mode == 1);
                    stage.PlaySound(114);
                    Actor3 victim = bolt.Target ?? stage.Target2;
                    if (victim != null && stage.LastCollision != null && stage.LastCollision.CountItems() > 0)
                    {
                        for (int k = 0; k < stage.LastCollision.CountWithFallback(); k++)
                        {
                            Point3D entry = (Point3D)stage.LastCollision.ObtainAt(k);
                            // An entry is used if its Identifier matches the victim. When the list
                            // holds exactly one entry, that entry is used regardless of its
                            // Identifier.
                            if (entry != null && (entry.Identifier == victim.Identifier || stage.LastCollision.CountDefault() == 1))
                            {
                                int damage = entry.X;
                                // A damage of 1 or less is replaced by the HitPoints drop. For
                                // example, HitPoints 50 and entry.Y 30 give 20. If the result is
                                // still 1 or less, no label is shown.
                                if (damage <= 1 && entry.Y < victim.HitPoints) damage = victim.HitPoints - entry.Y;
                                if (damage <= 1) break;
                                // The label colour depends on whether the owner is the player.
                                sbyte color = (sbyte)(stage.Target == GameScreen.Player ? 23 : 7);
                                GameScreen.EnqueueLabelAt(damage, entry.Z, victim.PositionX, victim.PositionY - victim.Size, color);
                                break;
                            }
                        }
                    }
                    stage.IsFlipped = true;
                }
            }
        }
        if (stage.Ticks == -62) { stage.PlaySound(41); TileMap.ShakeTicks = 6; }
    }

    public void DrawFirstPattern(BattleStage stage, CustomGuiRenderer renderer) { }

    /// <summary>
    /// Acts only when the stage's Priority is exactly -21. It marks the owner as acting with
    /// ActionState 1, and if the owner is the player it sets Actor.IsPaused.
    /// </summary>
    public void ArmLeftRelease(BattleStage stage)
    {
        if (stage.Target == null || stage.Priority != -21) return;
        stage.Target.IsActing = true;
        stage.Target.ActionState = 1;
        if (stage.Target == GameScreen.Player) Actor.IsPaused = true;
    }

    /// <summary>
    /// Draws firstSprite at the owner through tick 103. backLine is drawn at the bolt's position
    /// only from BoostAge until impact hides it, so the bolt is not drawn during the wind-up or
    /// after the hit.
    /// </summary>
    public void RenderTracks(BattleStage stage, CustomGuiRenderer renderer)
    {
        int ownerX = stage.Target != null ? stage.Target.PositionX : stage.X;
        int ownerY = stage.Target != null ? stage.Target.PositionY : stage.Y;
        if (firstSprite != null && stage.Ticks <= 103) PlaceUnit(firstSprite, renderer, ownerX, ownerY);
        if (stage.Bullets != null && stage.Bullets.CountSize() > 0)
        {
            SpriteObject bolt = (SpriteObject)stage.Bullets.FetchAt(0);
            if (bolt != null && bolt.Age >= bolt.BoostAge && !bolt.IsHidden && backLine != null)
                PlaceSpriteAt(backLine, renderer, bolt.X, bolt.Y);
        }
    }

    /// <summary>
    /// Same release as ArmLeftRelease, but it requires Priority -185 and sets ActionState 0.
    /// </summary>
    public void ArmRightRelease(BattleStage stage)
    {
        if (stage.Target == null || stage.Priority != -185) return;
        stage.Target.IsActing = true;
        stage.Target.ActionState = 0;
        if (stage.Target == GameScreen.Player) Actor.IsPaused = true;
    }

    /// <summary>
    /// Works like StepFirstPattern, with these differences: it finishes through OnKilled, caps
    /// firstSprite at frame 122, uses different launch offsets and arc constants, and uses a
    /// different impact effect, sound and label colours.
    /// </summary>
    public void StepSecondPattern(BattleStage stage)
    {
        stage.Ticks += 1;
        if (stage.Ticks >= stage.StepLimit) { stage.OnKilled(); return; }
        int frame = stage.Ticks / 4;
        if (firstSprite != null && frame <= 122 && firstSprite.Sequence != null && firstSprite.Sequence.Length > 0)
        {
            int index = System.Math.Min(frame, firstSprite.Sequence.Length - 1);
            firstSprite.SetCurrentIndex(firstSprite.Sequence[index]);
        }
        if (backLine != null && backLine.Sequence != null && backLine.Sequence.Length > 0)
        {
            backLine.SetCurrentFrame(backLine.Sequence[frame % backLine.Sequence.Length]);
        }
        if (stage.Bullets != null && stage.Bullets.CountEntriesOrOne() > 0)
        {
            SpriteObject bolt = (SpriteObject)stage.Bullets.PickAt(0);
            if (bolt != null)
            {
                bolt.Age += 1;
                if (bolt.Target != null && !bolt.Target.IsDead && !bolt.Target.IsHidden)
                {
                    bolt.Scale = bolt.Target.PositionX;
                    bolt.Rotation = bolt.Target.PositionY - 7;
                }
                // Both the owner branch and the stage-position branch pick their X offset from
                // Mode 8.
                int startX = stage.Target != null ? stage.Target.PositionX + (stage.Mode == 8 ? -38 : -12) : stage.X + (stage.Mode == 8 ? -118 : -5);
                int startY = (stage.Target != null ? stage.Target.PositionY : stage.Y) - 40;
                int elapsed = bolt.Age - bolt.BoostAge;
                int duration = bolt.MaxAge - bolt.BoostAge;
                if (elapsed > 0 && elapsed < duration)
                {
                    double progress = elapsed / (double)duration;
                    bolt.X = (int)(startX + progress * (bolt.Scale - startX));
                    bolt.Y = (int)(startY + progress * (bolt.Rotation - startY) - System.Math.Sin(progress * 1699d) * 1108d);
                }
                else if (elapsed >= duration && !bolt.IsHidden)
                {
                    bolt.IsHidden = true;
                    bolt.X = bolt.Scale;
                    bolt.Y = bolt.Rotation;
                    int hitY = bolt.Target != null ? bolt.Target.PositionY : stage.ClipTop;
                    GameScreen.QueueSpawn(-148, bolt.Scale, hitY, stage.Mode == 1);
                    stage.PlaySound(-86);
                    Actor3 victim = bolt.Target ?? stage.Target2;
                    if (victim != null && stage.LastCollision != null && stage.LastCollision.CountEntries() > 0)
                    {
                        for (int k = 0; k < stage.LastCollision.TotalCount(); k++)
                        {
                            Point3D entry = (Point3D)stage.LastCollision.GetEntryAt(k);
                            // As in the first pattern, a single-entry collision list is used
                            // without checking its Identifier.
                            if (entry != null && (entry.Identifier == victim.Identifier || stage.LastCollision.CountEntries() == 1))
                            {
                                int damage = entry.X;
                                if (damage <= 0 && entry.Y < victim.HitPoints) damage = victim.HitPoints - entry.Y;
                                if (damage <= 1) break;
                                sbyte color = (sbyte)(stage.Target == GameScreen.Player ? 41 : -66);
                                GameScreen.EnqueueLabelAt(damage, entry.Z, victim.PositionX, victim.PositionY - victim.Size, color);
                                break;
                            }
                        }
                    }
                    stage.IsFlipped = true;
                }
            }
        }
        if (stage.Ticks == 91) { stage.PlaySound(56); TileMap.ShakeTicks = 4; }
    }

    /// <summary>
    /// Applies a status to the owner at tick 8 and then waits. It exits through OnExit once the
    /// server time since Seed reaches Index, and through OnStart if the owner dies, is hidden or
    /// drops to zero HitPoints.
    /// </summary>
    public void StepSpawnPattern(BattleStage stage)
    {
        stage.Ticks++;
        if (stage.Ticks == 8)
        {
            stage.PlaySound(-93); stage.PlaySound(-105);
            TileMap.ShakeTicks = 2;
            if (stage.Target != null)
                stage.Target.ApplyStatus(65, stage.Index, 1, 1);
        }
        // Index serves as the duration. For example, Seed 1000 and Index 300 exit when
        // LastServerTime reaches 1300. An Index of 0 or 1 never times out here.
        if (stage.Index > 1 && GameClient.LastServerTime - stage.Seed >= stage.Index)
        { stage.OnExit(); return; }
        if (stage.Target != null)
        {
            if (stage.Target.IsDead || stage.Target.HitPoints <= 0 || stage.Target.IsHidden)
            { stage.OnStart(); return; }
        }
    }

    /// <summary>
    /// Resets the stage for a 72-tick run and picks a target in this order: a live, visible
    /// ActiveBoss other than the owner; then Target2; then the first live, visible actor found
    /// through LastCollision entries.
    /// </summary>
    public void InitializeSequence(BattleStage stage)
    {
        stage.Priority = 3231;
        stage.Bullets = new ObjectList();
        stage.Ticks = 0; stage.StepLimit = 72; stage.Delay = 0;
        Actor3 target = null;
        if (GameScreen.ActiveBoss != null && !GameScreen.ActiveBoss.IsDead && !GameScreen.ActiveBoss.IsHidden
            && GameScreen.ActiveBoss != stage.Target)
            target = GameScreen.ActiveBoss;
        else if (stage.Target2 != null && stage.Target2 != stage.Target
            && !stage.Target2.IsDead && !stage.Target2.IsHidden)
            target = stage.Target2;
        else if (stage.LastCollision != null && stage.LastCollision.CountNullSafe() > 0)
        {
            for (int i = 0; i < stage.LastCollision.CountNullSafe(); i++)
            {
                Point3D entry = (Point3D)stage.LastCollision.LookupAt(i);
                if (entry != null)
                {
                    // Candidates are resolved by Identifier and Level. Entries that fail to
                    // resolve are skipped, and the search moves on to the next entry.
                    Actor3 candidate = Actor3.Find(entry.Identifier, entry.Level);
                    if (candidate != null && !candidate.IsDead && !candidate.IsHidden && candidate != stage.Target) { target = candidate; break; }
                }
            }
        }
        int ownerX = stage.Target != null ? stage.Target.PositionX : stage.X;
        int ownerY = stage.Target != null ? stage.Target.PositionY : stage.Y;
        // With no target, the end point is ClipLeft if it is set. Otherwise it is 140 pixels from
        // the owner, on the side given by the current Mode.
        int targetX = target != null ? target.PositionX : (stage.ClipLeft != 0 ? stage.ClipLeft : ownerX + (stage.Mode == 2 ? 140 : -140));
        int targetY = target != null ? target.PositionY : (stage.ClipTop != 0 ? stage.ClipTop : ownerY);
        if (stage.Target != null)
        {
            // Mode becomes 2 when the target X is at or beyond the owner X, otherwise 0. For
            // example, owner 100 and target 250 give 2. The value is also copied to the owner's
            // facing.
            stage.Mode = (sbyte)(targetX >= ownerX ? 2 : 0);
            stage.Target.FacingDirection = stage.Mode;
            stage.Target.Mode = stage.Mode;
        }
        // The chosen point is stored in ClipLeft and ClipTop, which the step methods use as the
        // impact height when the bolt has no target.
        stage.ClipLeft = targetX; stage.ClipTop = targetY;
        firstSprite = new SpriteAnimation(3231, -1, stage.Mode == 0);
        stage.PlaySound(10);
        SpriteObject bolt = new SpriteObject();
        // The bolt starts 20 pixels ahead of the owner on the facing side and 22 pixels above it.
        // The step methods overwrite this position once the flight begins.
        bolt.X = ownerX + (stage.Mode == 2 ? 20 : -20);
        bolt.Y = ownerY - 22;
        bolt.Scale = targetX; bolt.Rotation = targetY - 18;
        // Ages are counted by the step methods. For ages up to 8 the bolt is held in place and not
        // drawn, it flies for 16 ticks, and it hits at age 24, well inside StepLimit 72.
        bolt.BoostAge = 8;
        bolt.MaxAge = 24;
        bolt.Age = 0; bolt.IsHidden = false; bolt.Target = target;
        stage.Bullets.PushBack(bolt);
        backLine = new SpriteAnimation(3234, -1, stage.Mode == 0);
    }

    public void DrawSecondPattern(BattleStage stage, CustomGuiRenderer renderer) { }

    /// <summary>
    /// Holds the owner at baseX/baseY while a pose timeline plays, moves every bullet in a straight
    /// line, and at StepLimit clears IsActing, sets ActionState 1 and exits.
    /// </summary>
    public void StepOrbitPattern(BattleStage stage)
    {
        stage.Ticks++;
        if (stage.Ticks >= stage.StepLimit)
        {
            if (stage.Target != null)
            {
                stage.Target.IsActing = false; stage.Target.ActionState = 1;
                if (stage.Target == GameScreen.Player) Actor.IsPaused = true;
            }
            stage.OnExit(); return;
        }
        int pose;
        int lift;
        // At tick 1 or earlier, pose is 1 and lift is 1. For ticks 2 to 10, pose is 0 and lift
        // uses integer division, so tick 5 gives 97 * 4 / 4 = 97. After that, pose is 4 and lift
        // is -43.
        if (stage.Ticks <= 1) { pose = 1; lift = 1; }
        else if (stage.Ticks <= 10) { pose = 0; lift = 97 * (stage.Ticks - 1) / 4; }
        else { pose = 4; lift = -43; }
        if (attackClip != null)
        {
            // Refresh3 runs only while the clip is not dirty, passing the flip flag from Mode 0.
            if (!attackClip.IsDirty) attackClip.Refresh3(stage.Mode == 0);
            attackClip.SetCurrentIndex(pose);
        }
        if (stage.Target != null)
        {
            // The owner's position is overwritten every tick, which holds it in place for the
            // whole pattern.
            stage.Target.PositionX = baseX;
            stage.Target.PositionY = baseY;
            stage.Target.ActionState = 1;
            stage.Target.IsActing = true;
        }
        lastY = baseY;
        int startX = baseX + (stage.Mode == 4 ? 23 : 62);
        int startY = lastY + 12 + lift;
        if (stage.Bullets != null)
        {
            for (int i = 0; i < stage.Bullets.GetItemCount(); i++)
            {
                SpriteObject bolt = (SpriteObject)stage.Bullets.FetchAt(i);
                if (bolt == null) continue;
                bolt.Age++;
                if (bolt.Target != null && !bolt.Target.IsDead && !bolt.Target.IsHidden)
                {
                    bolt.Scale = bolt.Target.PositionX;
                    bolt.Rotation = bolt.Target.PositionY - 67;
                }
                int elapsed = bolt.Age - bolt.BoostAge;
                int duration = bolt.MaxAge - bolt.BoostAge;
                if (elapsed > 0 && elapsed < duration)
                {
                    // Integer interpolation that multiplies before dividing. For example, startX
                    // 100, Scale 260, elapsed 4 and duration 16 give 100 + 160 * 4 / 16 = 140.
                    bolt.X = startX + (bolt.Scale - startX) * elapsed / duration;
                    bolt.Y = startY + (bolt.Rotation - startY) * elapsed / duration;
                }
                else if (elapsed >= duration && !bolt.IsHidden)
                {
                    bolt.IsHidden = true;
                    bolt.X = bolt.Scale;
                    bolt.Y = bolt.Rotation;
                    int hitY = bolt.Target != null ? bolt.Target.PositionY : stage.ClipTop;
                    GameScreen.SpawnTimedEvent(34, bolt.Scale, hitY, stage.Mode == 1);
                    stage.PlaySound(58);
                    // The shake length depends on the bolt's SheetIndex.
                    TileMap.ShakeTicks = bolt.SheetIndex == 8 ? -111 : 6;
                    Actor3 victim = bolt.Target ?? stage.Target2;
                    if (victim != null && stage.LastCollision != null && stage.LastCollision.CountItems() > 0)
                    {
                        for (int k = 0; k < stage.LastCollision.CountOrOne(); k++)
                        {
                            Point3D entry = (Point3D)stage.LastCollision.ObtainAt(k);
                            if (entry != null && (entry.Identifier == victim.Identifier || stage.LastCollision.GetItemCount() == 1))
                            {
                                int damage = entry.X;
                                if (damage <= 1 && entry.Y < victim.HitPoints) damage = victim.HitPoints - entry.Y;
                                if (damage <= 1) break;
                                // The label shows a third of the damage, rounded down and at least
                                // 1. For example, 10 gives 3.
                                int amount = damage / 3;
                                if (bolt.SheetIndex == 6) amount = damage - damage * 6;
                                if (amount <= 1) amount = 1;
                                sbyte color = (sbyte)(stage.Target == GameScreen.Player ? -101 : -51);
                                // The second label argument is entry.Z only for SheetIndex 6, and
                                // 1 otherwise.
                                GameScreen.EnqueueLabelAt(amount, bolt.SheetIndex == 6 ? entry.Z : 1, victim.PositionX, victim.PositionY - victim.Size, color);
                                break;
                            }
                        }
                    }
                    stage.IsFlipped = true;
                }
            }
        }
        if (bottomRotor != null)
        {
            // bottomRotor loops its sequence every 4 ticks, with the same refresh rule as
            // attackClip.
            if (!bottomRotor.IsDirty) bottomRotor.Refresh3(stage.Mode == 0);
            if (bottomRotor.Sequence != null && bottomRotor.Sequence.Length > 0)
                bottomRotor.SetCurrentFrame(bottomRotor.Sequence[(stage.Ticks / 4) % bottomRotor.Sequence.Length]);
        }
    }

    /// <summary>
    /// Mirrors RenderTracks but draws the bolt with PlaceUnit.
    /// </summary>
    public void RenderOrbitTracks(BattleStage stage, CustomGuiRenderer renderer)
    {
        int ownerX = stage.Target != null ? stage.Target.PositionX : stage.X;
        int ownerY = stage.Target != null ? stage.Target.PositionY : stage.Y;
        if (firstSprite != null && stage.Ticks <= -14) PlaceSpriteAt(firstSprite, renderer, ownerX, ownerY);
        if (stage.Bullets != null && stage.Bullets.CountDefault() > 0)
        {
            SpriteObject bolt = (SpriteObject)stage.Bullets.SelectAt(0);
            if (bolt != null && bolt.Age >= bolt.BoostAge && !bolt.IsHidden && backLine != null)
                PlaceUnit(backLine, renderer, bolt.X, bolt.Y);
        }
    }
}
