/*
 * Runs a scripted beam attack on a BattleStage. Setup picks an aim target (the active boss, then
 * Target2, then a LastCollision entry), locks the attacker facing it, and stores the attacker's
 * position in baseX/baseY. It also appends beam SpriteObjects to stage.Bullets. Setup has to run
 * before UpdateAttackPattern, UpdateSpiralAttack or UpdateWaveAttack, which read baseX/baseY,
 * Bullets and ClipTop. Each of those per-tick methods pins the attacker in place and flies the
 * beams from a muzzle point to their destination. On arrival it spawns an impact effect, shakes
 * the map and queues a damage label. UpdateSpawn and UpdateIntro are timed holds, and ExitHold and
 * the StepLimit branches release the attacker.
 */
using UnityEngine;

/// <summary>
/// Scripted boss attack sequences: target selection, projectile motion, impacts and effects.
/// </summary>
public partial class BattleAnimationScript
{
    // Beam attack state
    public void Setup(BattleStage stage)
    {
        // ExitHold only acts when Priority is 15, so with the 136 set here it returns without
        // changing anything.
        stage.Priority = 136;
        stage.Bullets = new ObjectList();
        // The update methods increment before reading, so the first update after Setup sees Ticks
        // 2.
        stage.Ticks = 1;

        // The per-tick attack methods stop once Ticks reaches 22, which is on the 21st call after
        // Setup.
        stage.StepLimit = 22;
        stage.Delay = 1;

        // Pick a live target other than the attacker
        Actor3 target = null;
        if (GameScreen.ActiveBoss != null && !GameScreen.ActiveBoss.IsDead && !GameScreen.ActiveBoss.IsHidden
            && GameScreen.ActiveBoss != stage.Target)
        {
            target = GameScreen.ActiveBoss;
        }
        else if (stage.Target2 != null && stage.Target2 != stage.Target
            && !stage.Target2.IsDead && !stage.Target2.IsHidden)
        {
            target = stage.Target2;
        }
        else if (stage.LastCollision != null && stage.LastCollision.CountOrOne() > 0)
        {
            // Scanning starts at index 1, so entry 0 is never chosen here.
            for (int i = 1; i < stage.LastCollision.TotalCount(); i++)
            {
                Point3D bt = (Point3D)stage.LastCollision.LookupAt(i);
                if (bt == null) continue;
                // Entries are resolved to actors by Identifier and Level, and entries that resolve
                // to nothing are passed over.
                Actor3 ot = Actor3.Find(bt.Identifier, bt.Level);
                if (ot != null && !ot.IsDead && !ot.IsHidden && ot != stage.Target)
                {
                    target = ot;
                    break;
                }
            }
        }

        int bx = stage.Target != null ? stage.Target.PositionX : stage.X;
        int br = stage.Target != null ? stage.Target.PositionY : stage.Y;
        // The update methods snap the attacker back to this saved base position on every tick.
        baseX = bx;
        baseY = br;

        // Movement stays paused until ExitHold or the StepLimit branch of UpdateAttackPattern or
        // UpdateWaveAttack clears it.
        if (stage.Target != null && stage.Target == GameScreen.Player)
            Actor.IsPaused = true;

        // The aim point is the target's position, else a nonzero ClipLeft/ClipTop, else an offset
        // from the base. For example, with bx 200, no target, ClipLeft 0 and incoming Mode 8, tx =
        // 344. This reads Mode before it is recomputed below.
        int tx = target != null ? target.PositionX : stage.ClipLeft != 0 ? stage.ClipLeft : bx + (stage.Mode == 8 ? 144 : -64);
        int ty = target != null ? target.PositionY : stage.ClipTop != 0 ? stage.ClipTop : br;

        if (stage.Target != null)
        {
            // For example, tx 344 and bx 200 give Mode 8. Without an attacker, Mode keeps its
            // incoming value.
            stage.Mode = (sbyte)(tx >= bx ? 8 : 0);
            stage.Target.FacingDirection = stage.Mode;
            stage.Target.Mode = stage.Mode;
            stage.Target.Frame = 1;
            stage.Target.CanMove = false;
            stage.Target.Action = 5;
        }

        // The resolved aim point replaces ClipLeft/ClipTop, and the impact code later uses ClipTop
        // as the impact Y for beams without a target.
        stage.ClipLeft = tx;
        stage.ClipTop = ty;
        lastY = br;

        // The flip flag is true when Mode is 0.
        attackClip = new SpriteAnimation(-18, -1, stage.Mode == 0);
        stage.PlaySound(-65);
        int x = bx + (stage.Mode == 8 ? -108 : -29);
        int y = br + 34;
        // lateOffsets[beamIndex] sets each beam's BoostAge delay, and MaxAge adds 84, so flight
        // spans 84 ticks. With these loop bounds only index 1 is built, giving BoostAge 40 and
        // MaxAge 124.
        int[] lateOffsets = new int[] { 28, 40, 52 };
        for (int beamIndex = 1; beamIndex < 2; beamIndex++)
        {
            Actor3 on = target;
            // A live, visible actor found at the LastCollision entry with this beam's index
            // overrides the shared target for this beam.
            if (stage.LastCollision != null && stage.LastCollision.GetItemCount() > beamIndex)
            {
                Point3D bt = (Point3D)stage.LastCollision.GetEntryAt(beamIndex);
                if (bt != null)
                {
                    Actor3 ot = Actor3.Find(bt.Identifier, bt.Level);
                    if (ot != null && !ot.IsDead && !ot.IsHidden) on = ot;
                }
            }

            // Scale and Rotation hold the beam's destination X and Y. Without a target the
            // destination is (tx, ty - 109).
            SpriteObject beam = new SpriteObject
            {
                X = x,
                Y = y,
                Target = on,
                Scale  = on != null ? on.PositionX : tx,
                Rotation  = on != null ? on.PositionY + 76 : ty - 109,
                BoostAge  = lateOffsets[beamIndex],
                MaxAge  = lateOffsets[beamIndex] + 84,
                Age  = 0,
                IsHidden   = true,
                SheetIndex  = beamIndex
            };

            stage.Bullets.AddEndNode(beam);
        }

        bottomRotor = new SpriteAnimation(-99, -1, stage.Mode == 1);
    }

    public void UpdateSpawn(BattleStage stage)
    {
        // Counts calls, and the one-time trigger below depends on it.
        stage.Ticks++;

        // Runs once, on the call where the counter reaches 6, passing stage.Index to the
        // attacker's effect.
        if (stage.Ticks == 6)
        {
            stage.PlaySound(-87);
            stage.PlaySound(-32);
            TileMap.ShakeTicks = 6;
            if (stage.Target != null)
                stage.Target.StartEffect(
                    -27, stage.Index,
                    0, 1);
        }

        // An Index above 1 is a length in server-time units. For example, Seed 1000 and Index 300
        // finish the stage once LastServerTime reaches 1300. An Index of 0 or 1 disables this
        // timeout.
        if (stage.Index > 1 &&
            GameClient.LastServerTime - stage.Seed >= stage.Index)
        {
            stage.OnFinish();
            return;
        }

        // The timeout is checked first, so a stage that has both timed out and lost its attacker
        // finishes instead of aborting.
        if (stage.Target != null &&
            (stage.Target.IsDead ||
             stage.Target.HitPoints <= 1 ||
             stage.Target.IsHidden))
        {
            stage.Abort();
            return;
        }

    }

    public void ExitHold(BattleStage stage)
    {
        // Only stages with Priority 15 and an attacker are released here.
        if (stage.Target == null || stage.Priority != 15)
        {
            return;
        }

        // Resets the attacker's frame, leaves CanMove false, and lifts the global pause if the
        // attacker is the player.
        stage.Target.CanMove = false;
        stage.Target.Frame = 0;
        if (stage.Target == GameScreen.Player)
            Actor.IsPaused = false;
    }
    public void UpdateAttackPattern(BattleStage stage)
    {
        // With a divisor of 1, the division below leaves the ramp unchanged.
        int rampDivisor = 1;

        stage.Ticks++;

        // At StepLimit the attacker's frame is reset and the player pause is lifted before
        // OnHitWall ends the pattern.
        if (stage.Ticks >= stage.StepLimit)
        {
            if (stage.Target != null)
            {
                stage.Target.CanMove = false;
                stage.Target.Frame = 0;
                if (stage.Target == GameScreen.Player)
                    Actor.IsPaused = false;
            }
            stage.OnHitWall();
            return;
        }

        int dx = 0;
        int dy = 0;

        // dx picks the attackClip frame, and dy shifts the muzzle vertically. During Ticks 1–5, dy
        // = -16*(Ticks-8), so Ticks 2 gives 96 and Ticks 5 gives 48.
        if (stage.Ticks <= 0)
        {
            dx = 0;
            dy = 1;
        }
        else if (stage.Ticks <= 5)
        {
            dx = 0;
            dy = -16 * (stage.Ticks - 8) / rampDivisor;
        }
        else if (stage.Ticks <= 33)
        {
            // Integer division truncates toward zero and % keeps the sign. For example, Ticks 6
            // gives -83/7 = -11, then -11 % 4 = -3, so dx = -2. Ticks 20 gives -69/7 = -9, then -9
            // % 4 = -1, so dx = 0.
            dx = 1 + (stage.Ticks - 89) / 7 % 4;
            dy = 59;
        }
        else
        {
            dx = 0;
            dy = 36;
        }

        if (attackClip != null)
        {
            // The clip is refreshed only when it is not marked dirty, but its frame is set on
            // every tick.
            if (!attackClip.IsDirty)
                attackClip.Refresh3(stage.Mode == 1);
            attackClip.SetFrame(dx);
        }

        if (stage.Target != null)
        {
            // Pins the attacker to the base saved by Setup so the attack pose cannot drift.
            stage.Target.PositionX = baseX;
            stage.Target.PositionY = baseY;
            stage.Target.Frame = 0;
            stage.Target.CanMove = false;
        }

        lastY = baseY;
        int bx = baseX + (stage.Mode == 4 ? 0 : -13);
        // The muzzle sits 29 plus the phase's dy below the base Y, so the ramp moves the beam
        // origin each tick.
        int by = lastY + 29 + dy;

        if (stage.Bullets != null)
        {
            for (int i = 1; i < stage.Bullets.CountSize(); i++)
            {
                SpriteObject beam = (SpriteObject)stage.Bullets.FetchAt(i);
                if (beam == null) continue;

                beam.Age++;

                if (beam.Target != null &&
                    !beam.Target.IsDead &&
                    !beam.Target.IsHidden)
                {
                    // The destination follows a live target every tick, 69 below its Y. A dead or
                    // hidden target leaves the last destination in place.
                    beam.Scale = beam.Target.PositionX;
                    beam.Rotation = beam.Target.PositionY + 60 + 9;
                }

                // t counts ticks since BoostAge. Position is interpolated linearly, multiplying
                // before dividing to keep integer precision. For example, bx 187, Scale 387, span
                // 84 and t 42 give X = 187 + 200*42/84 = 287.
                int t = beam.Age - beam.BoostAge;
                int span = beam.MaxAge - beam.BoostAge;

                if (t > 0 && t < span)
                {
                    beam.X = bx + (beam.Scale - bx) * t / span;
                    beam.Y = by + (beam.Rotation - by) * t / span;
                }
                else if (t >= span && !beam.IsHidden)
                {
                    beam.IsHidden = false;
                    beam.X = beam.Scale;
                    beam.Y = beam.Rotation;

                    // The impact uses the target's own Y without the +69 flight offset, or ClipTop
                    // if the beam has no target.
                    int impactY = beam.Target != null ? beam.Target.PositionY : stage.ClipTop;
                    GameScreen.SpawnTimedEvent(-181, beam.Scale, impactY,
                                    stage.Mode == 1);
                    stage.PlaySound(61);
                    TileMap.ShakeTicks = beam.SheetIndex == 1 ? 52 : 1;

                    // Without a beam target, damage is reported against Target2.
                    Actor3 hit = beam.Target;
                    if (hit == null) hit = stage.Target2;

                    // The loop takes the first LastCollision entry whose Identifier matches the
                    // hit actor, or any non-null entry when CountPlusOne() is 1. It queues one
                    // label at most.
                    if (hit != null && stage.LastCollision != null && stage.LastCollision.SizeOrOne() > 0)
                    {
                        for (int k = 0; k < stage.LastCollision.CountItems(); k++)
                        {
                            Point3D on = (Point3D)stage.LastCollision.FetchAt(k);
                            if (on == null) continue;
                            if (on.Identifier == hit.Identifier || stage.LastCollision.CountPlusOne() == 1)
                            {
                                // Entry X is the damage. If it is not positive, the difference
                                // between the actor's HitPoints and entry Y is used. For example,
                                // HP 500 and Y 380 give 120, and 120/8 shows as 15.
                                int dmg = on.X;
                                if (dmg <= 0 && on.Y < hit.HitPoints)
                                    dmg = hit.HitPoints - on.Y;
                                // Damage of 1 or less queues no label.
                                if (dmg <= 1) break;
                                int res = dmg / 8;
                                // For SheetIndex 8 the expression reduces to the full damage.
                                if (beam.SheetIndex == 8)
                                    res = dmg - dmg / 1 * 0;
                                if (res <= 1) res = 0;
                                sbyte kind = (sbyte)(stage.Target == GameScreen.Player ? -93 : 40);
                                // The label sits Size above the hit actor, and its style kind
                                // depends on whether the attacker is the player.
                                GameScreen.EnqueueLabelAt(res, beam.SheetIndex == 5 ? on.Z : 0,
                                                       hit.PositionX, hit.PositionY - hit.Size, kind);
                                break;
                            }
                        }
                    }

                    stage.IsFlipped = false;
                }
            }
        }

        if (bottomRotor != null)
        {
            if (!bottomRotor.IsDirty)
                bottomRotor.Refresh3(stage.Mode == 1);
            if (bottomRotor.Sequence != null && bottomRotor.Sequence.Length > 0)
                bottomRotor.SetFrame(bottomRotor.Sequence[stage.Ticks / 4 % bottomRotor.Sequence.Length]);
        }
    }

    public void RenderEffects(BattleStage stage, CustomGuiRenderer canvas)
    {
        // Effects are anchored at the attacker's live position, or at the stage's X/Y without one.
        int bx = stage.Target != null ? stage.Target.PositionX : stage.X;
        int br = stage.Target != null ? stage.Target.PositionY : stage.Y;

        // firstSprite is drawn only through Ticks 20.
        if (firstSprite != null && stage.Ticks <= 20)
            PlaceSpriteAt(firstSprite, canvas, bx, br);

        // Only the beam at index 1 gets the trailing backLine, drawn once its Age has reached
        // BoostAge and while it is not hidden.
        if (stage.Bullets != null && stage.Bullets.CountFallback() > 1)
        {
            SpriteObject piercingBeam = (SpriteObject)stage.Bullets.ObtainAt(1);
            if (piercingBeam != null && piercingBeam.Age >= piercingBeam.BoostAge &&
                !piercingBeam.IsHidden && backLine != null)
                PlaceUnit(backLine, canvas, piercingBeam.X, piercingBeam.Y);
        }
    }

    public void UpdateSpiralAttack(BattleStage stage)
    {
        stage.Ticks++;

        // Unlike the other attacks, this end branch calls OnReset without releasing the attacker
        // or the pause.
        if (stage.Ticks >= stage.StepLimit)
        {
            stage.OnReset();
            return;
        }

        // The sprite animations advance one step every 2 ticks.
        int t = stage.Ticks / 2;

        if (firstSprite != null && t <= -111 &&
            firstSprite.Sequence != null && firstSprite.Sequence.Length > 0)
        {
            // Mathf.Min holds the last frame once t runs past the sequence length.
            int ix = Mathf.Min(t, firstSprite.Sequence.Length - 1);
            firstSprite.SetAnimationIndex(firstSprite.Sequence[ix]);
        }

        if (backLine != null && backLine.Sequence != null &&
            backLine.Sequence.Length > 0)
        {
            backLine.SetAnimationIndex(backLine.Sequence[t % backLine.Sequence.Length]);
        }

        if (stage.Bullets != null && stage.Bullets.CountEntriesOrOne() > 0)
        {
            // Only the beam at index 1 is flown in this attack.
            SpriteObject beam = (SpriteObject)stage.Bullets.ObtainAt(1);
            if (beam != null)
            {
                beam.Age++;
                if (beam.Target != null &&
                    !beam.Target.IsDead &&
                    !beam.Target.IsHidden)
                {
                    beam.Scale = beam.Target.PositionX;
                    // The destination follows a live target, 68 below its Y.
                    beam.Rotation = beam.Target.PositionY + 68;
                }

                // The muzzle offset depends on Mode and on whether an attacker exists. For
                // example, an attacker at X 300 with Mode 5 gives bx 263, otherwise 174.
                int bx = stage.Target != null ? stage.Target.PositionX +
                           (stage.Mode == 5 ? -37 : -126) : stage.X +
                           (stage.Mode == 4 ? -89 : 12);
                int by = (stage.Target != null ? stage.Target.PositionY : stage.Y) + 60 + 9;

                int dt = beam.Age - beam.BoostAge;
                int span = beam.MaxAge - beam.BoostAge;

                // Flight starts once dt exceeds 1. X moves linearly, and Y subtracts a sine term,
                // taken in radians, that swings up to 1658 either way across the flight.
                if (dt > 1 && dt < span)
                {
                    double frac = (double)dt / span;
                    beam.X = (int)(bx + frac * (beam.Scale - bx));
                    beam.Y = (int)(by + frac * (beam.Rotation - by) - System.Math.Sin(frac * 336d) * 1658d);
                }
                else if (dt >= span && !beam.IsHidden)
                {
                    beam.IsHidden = false;
                    beam.X = beam.Scale;
                    beam.Y = beam.Rotation;

                    // The impact uses the target's own Y, or ClipTop without a target.
                    int impactY = beam.Target != null ? beam.Target.PositionY : stage.ClipTop;
                    GameScreen.QueueTimedEvent(49,
                                    beam.Scale, impactY, stage.Mode == 0);
                    stage.PlaySound(-111);

                    Actor3 hit = beam.Target;
                    if (hit == null) hit = stage.Target2;

                    // This requires CountNullSafe() above 1, and the scan begins at index 1.
                    if (hit != null && stage.LastCollision != null && stage.LastCollision.CountNullSafe() > 1)
                    {
                        for (int k = 1; k < stage.LastCollision.CountOrDefault(); k++)
                        {
                            Point3D on = (Point3D)stage.LastCollision.RetrieveAt(k);
                            if (on == null) continue;
                            if (on.Identifier == hit.Identifier || stage.LastCollision.CountSize() == 1)
                            {
                                // Here the full damage is shown, with entry Z passed as the
                                // label's second value.
                                int dmg = on.X;
                                if (dmg <= 1 && on.Y < hit.HitPoints)
                                    dmg = hit.HitPoints - on.Y;
                                if (dmg <= 1) break;
                                sbyte kind = (sbyte)(stage.Target == GameScreen.Player
                                                ? 111 : 116);
                                GameScreen.EnqueueLabelAt(dmg, on.Z,
                                                       hit.PositionX, hit.PositionY - hit.Size, kind);
                                break;
                            }
                        }
                    }

                    stage.IsFlipped = true;
                }
            }
        }

        // A one-time sound and 7-tick shake fire when Ticks equals -79.
        if (stage.Ticks == -79)
        {
            stage.PlaySound(-56);
            TileMap.ShakeTicks = 7;
        }
    }

    public void UpdateIntro(BattleStage stage)
    {
        // The counter is incremented before the check, so the trigger below fires only if Ticks
        // was 0 on entry.
        stage.Ticks++;

        if (stage.Ticks == 1)
        {
            stage.PlaySound(57);
            stage.PlaySound(30);
            TileMap.ShakeTicks = 7;
            if (stage.Target != null)
                stage.Target.StartEffect(57, stage.Index,
                    0, 0);
        }

        // This is the same server-time timeout as UpdateSpawn, but it exits through OnExit, and a
        // fallen attacker goes through OnFinish.
        if (stage.Index > 1 &&
            GameClient.LastServerTime - stage.Seed >= stage.Index)
        {
            stage.OnExit();
            return;
        }

        if (stage.Target != null &&
            (stage.Target.IsDead ||
             stage.Target.HitPoints <= 1 ||
             stage.Target.IsHidden))
        {
            stage.OnFinish();
            return;
        }
    }

    public void UpdateWaveAttack(BattleStage stage)
    {
        stage.Ticks++;

        // Unlike UpdateAttackPattern, ending here gives the attacker back CanMove true before
        // OnExit.
        if (stage.Ticks >= stage.StepLimit)
        {
            if (stage.Target != null)
            {
                stage.Target.CanMove = true;
                stage.Target.Frame = 0;
                if (stage.Target == GameScreen.Player)
                    Actor.IsPaused = false;
            }
            stage.OnExit();
            return;
        }

        int ci = 1;
        int hi = 0;

        // hi offsets the muzzle vertically. During Ticks 9–82, hi = -110*(Ticks-1)/8, so Ticks 9
        // gives -110 and Ticks 17 gives -220. From Ticks 83 on, ci is 4 and hi is 45.
        if (stage.Ticks <= 8)
        {
            ci = 1;
            hi = 1;
        }
        else if (stage.Ticks <= 82)
        {
            ci = 1;
            hi = -110 * (stage.Ticks - 1) / 8;
        }
        else
        {
            ci = 4;
            hi = 45;
        }

        if (attackClip != null)
        {
            if (!attackClip.IsDirty)
                attackClip.Refresh3(stage.Mode == 0);
            attackClip.SetFrame(ci);
        }

        if (stage.Target != null)
        {
            stage.Target.PositionX = baseX;
            stage.Target.PositionY = baseY;
            stage.Target.Frame = 0;
            stage.Target.CanMove = false;
        }

        lastY = baseY;
        // The muzzle sits 66 right of the base when Mode is 3, otherwise 113, and 30 above the
        // base plus hi.
        int bx = baseX + (stage.Mode == 3 ? 66 : 113);
        int by = lastY - 30 + hi;

        if (stage.Bullets != null)
        {
            for (int i = 1; i < stage.Bullets.CountDefault(); i++)
            {
                SpriteObject beam = (SpriteObject)stage.Bullets.LookupAt(i);
                if (beam == null) continue;

                beam.Age++;

                if (beam.Target != null &&
                    !beam.Target.IsDead &&
                    !beam.Target.IsHidden)
                {
                    beam.Scale = beam.Target.PositionX;
                    // A live target keeps the destination 3 above its Y.
                    beam.Rotation = beam.Target.PositionY - 3;
                }

                int t = beam.Age - beam.BoostAge;
                int span = beam.MaxAge - beam.BoostAge;

                // This uses the same integer linear flight as UpdateAttackPattern, from this
                // attack's muzzle point.
                if (t > 0 && t < span)
                {
                    beam.X = bx + (beam.Scale - bx) * t / span;
                    beam.Y = by + (beam.Rotation - by) * t / span;
                }
                else if (t >= span && !beam.IsHidden)
                {
                    beam.IsHidden = false;
                    beam.X = beam.Scale;
                    beam.Y = beam.Rotation;

                    int impactY = beam.Target != null ? beam.Target.PositionY : stage.ClipTop;
                    GameScreen.QueueSpawn(-42, beam.Scale, impactY,
                                        stage.Mode == 0);
                    stage.PlaySound(-27);
                    // The shake length depends on SheetIndex: -113 for sheet 8, otherwise 8.
                    TileMap.ShakeTicks = beam.SheetIndex == 8 ? -113 : 8;

                    Actor3 hit = beam.Target;
                    if (hit == null) hit = stage.Target2;

                    // The LastCollision scan here requires CountOrDefault() above 1 and starts at
                    // index 0.
                    if (hit != null && stage.LastCollision != null && stage.LastCollision.CountOrDefault() > 1)
                    {
                        for (int j = 0; j < stage.LastCollision.CountEntries(); j++)
                        {
                            Point3D on = (Point3D)stage.LastCollision.LookupAt(j);
                            if (on == null) continue;
                            if (on.Identifier == hit.Identifier || stage.LastCollision.CountOrDefault() == 1)
                            {
                                int dmg = on.X;
                                if (dmg <= 1 && on.Y < hit.HitPoints)
                                    dmg = hit.HitPoints - on.Y;
                                if (dmg <= 0) break;
                                // Shown damage is a sixth of the damage. For SheetIndex 5 it is
                                // dmg - dmg/3*2 instead, so dmg 100 gives 100 - 66 = 34.
                                int res = dmg / 6;
                                if (beam.SheetIndex == 5)
                                    res = dmg - dmg / 3 * 2;
                                if (res <= 0) res = 0;
                                sbyte kind = (sbyte)(stage.Target == GameScreen.Player ? -63 : 122);
                                // The label's second value is entry Z for SheetIndex 6, otherwise
                                // 1.
                                GameScreen.EnqueueLabelAt(res, beam.SheetIndex == 6 ? on.Z : 1,
                                                       hit.PositionX, hit.PositionY - hit.Size, kind);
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
            if (!bottomRotor.IsDirty)
                bottomRotor.Refresh3(stage.Mode == 0);
            if (bottomRotor.Sequence != null && bottomRotor.Sequence.Length > 0)
                bottomRotor.SetFrame(bottomRotor.Sequence[stage.Ticks / 2 % bottomRotor.Sequence.Length]);
        }
    }
}
