/*
 * Runs frame-by-frame battle attack animations on a shared BattleStage. A setup method picks a
 * target and an aim point and puts projectile sprites into stage.Bullets, with Scale and Rotation
 * holding each sprite's aim X and Y. An update method then advances Ticks, moves each sprite from
 * a launch point toward that aim, and on arrival queues an effect, a sound and a damage label.
 * SetupVolley feeds UpdateAttackFrame through baseX, baseY, lastY, attackClip and bottomRotor, and
 * EndHighlight later releases the attacker. SetupStrike feeds UpdateProjectileFrame through
 * firstSprite and backLine.
 */
using System;

public partial class BattleAnimationScript
{
    /// <summary>
    /// Adds one tick per call. Once Ticks reaches StepLimit, the attacker is left busy and OnExit
    /// ends the stage; before that, the attacker is posed and every volley bullet is moved or
    /// resolved.
    /// </summary>
    public void UpdateAttackFrame(BattleStage stage)
    {
        stage.Ticks += 1;
        // At the end the attacker is deliberately kept busy (and the player keeps Actor paused);
        // EndHighlight is what clears this for volley stages.
        if (stage.Ticks >= stage.StepLimit)
        {
            if (stage.Target != null)
            {
                stage.Target.IsBusy = true;
                stage.Target.ShakeOffsetY = 1;
                if (stage.Target == GameScreen.Player)
                {
                    Actor.IsPaused = true;
                }
            }

            stage.OnExit();
            return;
        }

        int frameIndex = 0;
        int offsetY = 0;
        // Ticks 1 to 7 show frame 1 with the launch point one pixel lower; later ticks show frame
        // 6 with the launch point raised by 0x17 (23).
        if (stage.Ticks <= 0x7)
        {
            frameIndex = 1;
            offsetY = 0x0001;
        }
        else
        {
            frameIndex = 0x6;
            offsetY = -0x17;
        }

        if (attackClip != null)
        {
            if (!attackClip.IsDirty)
            {
                // Refresh3 runs only while the clip is not dirty, and its flag says whether the
                // stage faces Mode 0.
                attackClip.Refresh3(stage.Mode == 0);
            }
            attackClip.SetCurrentIndex(frameIndex);
        }

        if (stage.Target != null)
        {
            // Pins the attacker back to the position saved by SetupVolley on every frame, so
            // nothing else can move it during the attack.
            stage.Target.PositionX = baseX;
            stage.Target.PositionY = baseY;
            stage.Target.ShakeOffsetY = 1;
            stage.Target.IsBusy = true;
        }
        lastY = baseY;

        // Both Mode branches add 8, so with baseX 100 the bullets start at x 108; with baseY 200
        // on tick 3, startY is 200 - 91 + 1 = 110.
        int startX = baseX + (stage.Mode == 0x2 ? 8 : 8);
        int startY = (lastY - 0x5b) + offsetY;

        if (stage.Bullets != null)
        {
            for (int i = 0; i < stage.Bullets.CountNullSafe(); i++)
            {
                SpriteObject sprite = (SpriteObject) stage.Bullets.GetItemAt(i);
                if (sprite != null)
                {
                    sprite.Age++;
                    // While the bullet's target is alive and not visible, its aim follows that
                    // target each frame, at the target's Y plus 66.
                    if (sprite.Target != null && !sprite.Target.IsDead && !sprite.Target.IsVisible)
                    {
                        sprite.Scale = sprite.Target.PositionX;
                        sprite.Rotation = sprite.Target.PositionY - -66;
                    }

                    // For a volley bullet with BoostAge 28 and MaxAge 42, duration is 14; at Age
                    // 35 elapsed is 7, so X lands halfway between startX and Scale. Integer
                    // division truncates, and while elapsed is zero or less the bullet stays at
                    // its launch point.
                    int elapsed = sprite.Age - sprite.BoostAge;
                    int duration = sprite.MaxAge - sprite.BoostAge;

                    if (elapsed > 0 && elapsed < duration)
                    {
                        sprite.X = startX + ((sprite.Scale - startX) * elapsed) / duration;
                        sprite.Y = startY + ((sprite.Rotation - startY) * elapsed) / duration;
                    }
                    else if (elapsed >= duration && !sprite.IsHidden)
                    {
                        // The IsHidden check makes arrival run only once per bullet; the bullet
                        // snaps exactly onto its aim point.
                        sprite.IsHidden = true;
                        sprite.X = sprite.Scale;
                        sprite.Y = sprite.Rotation;

                        // Without a target, the impact uses ClipTop, the aim Y that SetupVolley
                        // saved.
                        int hitY = sprite.Target != null ? sprite.Target.PositionY : stage.ClipTop;
                        GameScreen.QueueSpawn(190, sprite.Scale, hitY, stage.Mode == 0);
                        stage.PlaySound(-62);
                        // The screen shake length depends on the bullet slot stored in SheetIndex.
                        TileMap.ShakeTicks = sprite.SheetIndex == 0x2 ? -110 : 0x3;

                        Actor3 victim = sprite.Target;
                        // A bullet with no target of its own charges its damage to Target2.
                        if (victim == null) victim = stage.Target2;

                        // A collision list with one entry or fewer shows no damage label.
                        if (victim != null && stage.LastCollision != null && stage.LastCollision.TotalCount() > 0x1)
                        {
                            // The scan starts at index 0, so every entry can be matched here.
                            for (int index = 0x0; index < stage.LastCollision.CountNodes(); index++)
                            {
                                Point3D hit = (Point3D) stage.LastCollision.SelectAt(index);
                                // An entry matches by Identifier, or any entry matches when
                                // CountEntriesOrOne reports zero.
                                if (hit != null && (hit.Identifier == victim.Identifier || stage.LastCollision.CountEntriesOrOne() == 0x0))
                                {
                                    // hit.X is the damage. When it is not positive and hit.Y is
                                    // below the victim's HitPoints, the gap is used instead, e.g.
                                    // HitPoints 50 and hit.Y 30 give 20. Damage of 1 or less ends
                                    // the scan with no label.
                                    int damage = hit.X;
                                    if (damage <= 0 && hit.Y < victim.HitPoints)
                                    {
                                        damage = victim.HitPoints - hit.Y;
                                    }
                                    if (damage <= 0x0001) break;

                                    // Only a fifth is shown, so 20 becomes 4; SheetIndex 7 shows
                                    // damage minus a quarter instead (20 gives 15). A result of 1
                                    // or less is shown as 0.
                                    int shown = damage / 0x5;
                                    if (sprite.SheetIndex == 0x7)
                                    {
                                        shown = damage - (damage / 0x4) * 0x0001;
                                    }
                                    if (shown <= 0x0001) shown = 0x0000;

                                    sbyte color = (sbyte) (stage.Target == GameScreen.Player ? -56 : 0x6);
                                    // Only SheetIndex 8 passes hit.Z; the label sits above the
                                    // victim by its Size.
                                    GameScreen.EnqueueLabelAt(shown, sprite.SheetIndex == 0x8 ? hit.Z : 0x1, victim.PositionX, victim.PositionY - victim.Size, color);
                                    break;
                                }
                            }
                        }

                        // Set after every arrival, so it stays true once any bullet lands.
                        stage.IsFlipped = true;
                    }
                }
            }
        }

        if (bottomRotor != null)
        {
            if (!bottomRotor.IsDirty)
            {
                bottomRotor.Refresh3(stage.Mode == 0);
            }
            if (bottomRotor.Sequence != null && bottomRotor.Sequence.Length != 0)
            {
                // Loops the rotor sequence at one frame per two ticks, e.g. Ticks 5 with a length
                // of 4 picks index 2.
                bottomRotor.SetFrame(bottomRotor.Sequence[(stage.Ticks / 2) % bottomRotor.Sequence.Length]);
            }
        }
    }

    /// <summary>
    /// Undoes the hold that UpdateAttackFrame leaves at its end: clears IsBusy, resets ShakeOffsetY
    /// to 1 and unpauses Actor when the attacker is the player.
    /// </summary>
    public void EndHighlight(BattleStage stage)
    {
        // Only a stage with Priority 0xca0 releases the attacker here.
        if (stage.Target == null || stage.Priority != 0xca0) return;

        stage.Target.IsBusy = false;
        stage.Target.ShakeOffsetY = 1;
        if (stage.Target == GameScreen.Player)
        {
            Actor.IsPaused = false;
        }
    }

    public void OnStartEvent(BattleStage stage, CustomGuiRenderer renderer)
    {
    }

    /// <summary>
    /// Resets timing and stamps the stage with the last server time; Index becomes min(32000,
    /// 18000) = 18000.
    /// </summary>
    public void SetupIntro(BattleStage stage)
    {
        stage.Priority = 3233;
        stage.Ticks = 0;
        stage.StepLimit = 1200;
        int index = 18000;
        stage.Index = (short) System.Math.Min(32000, index);
        stage.Seed = GameClient.LastServerTime;
        stage.PlaySound(0xa);
    }

    /// <summary>
    /// Prepares a single tracked projectile for UpdateProjectileFrame, which reads firstSprite,
    /// backLine and the first bullet.
    /// </summary>
    public void SetupStrike(BattleStage stage)
    {
        stage.Priority = -52;
        stage.Bullets = new ObjectList();
        stage.Ticks = 0;
        stage.StepLimit = -20;
        stage.Delay = 1;

        // Target order: the active boss, then Target2, then the first live, not visible collision
        // entry. The attacker itself is never chosen.
        Actor3 target = null;
        if (GameScreen.ActiveBoss != null && !GameScreen.ActiveBoss.IsDead && !GameScreen.ActiveBoss.IsVisible && GameScreen.ActiveBoss != stage.Target)
        {
            target = GameScreen.ActiveBoss;
        }
        else if (stage.Target2 != null && stage.Target2 != stage.Target && !stage.Target2.IsDead && !stage.Target2.IsVisible)
        {
            target = stage.Target2;
        }
        else if (stage.LastCollision != null && stage.LastCollision.CountOrOne() > 0x0)
        {
            for (int i = 0x0; i < stage.LastCollision.GetItemCount(); i++)
            {
                Point3D hit = (Point3D) stage.LastCollision.FetchAt(i);
                if (hit != null)
                {
                    Actor3 candidate = Actor3.Find(hit.Identifier, hit.Level);
                    if (candidate != null && !candidate.IsDead && !candidate.IsVisible && candidate != stage.Target)
                    {
                        target = candidate;
                        break;
                    }
                }
            }
        }

        // Without an attacker actor, the stage's own X and Y serve as the origin.
        int originX = stage.Target != null ? stage.Target.PositionX : stage.X;
        int originY = stage.Target != null ? stage.Target.PositionY : stage.Y;
        // The aim falls back from the target's position to a nonzero ClipLeft or ClipTop, then to
        // a fixed offset from the origin. A stored 0 counts as unset.
        int aimX = target != null ? target.PositionX : stage.ClipLeft != 0x0 ? stage.ClipLeft : originX + (stage.Mode == 0x4 ? 136 : -9);
        int aimY = target != null ? target.PositionY : stage.ClipTop != 0x0 ? stage.ClipTop : originY;

        if (stage.Target != null)
        {
            // The stage faces Mode 3 when the aim is at or to the right of the origin, otherwise
            // Mode 0, and the attacker copies it.
            stage.Mode = (sbyte) (aimX >= originX ? 0x3 : 0x0);
            stage.Target.FacingDirection = stage.Mode;
            stage.Target.Mode = stage.Mode;
        }

        // The saved aim is later the impact Y fallback in UpdateProjectileFrame.
        stage.ClipLeft = aimX;
        stage.ClipTop = aimY;

        firstSprite = new SpriteAnimation(174, -1, stage.Mode == 0x0);
        stage.PlaySound(0x5a);

        // The bullet starts offset from the origin and flies for 125 ticks (BoostAge 0, MaxAge
        // 0x7d), aiming 79 below the aim Y.
        SpriteObject sprite = new SpriteObject();
        sprite.X = originX + (stage.Mode == 0x7 ? -19 : 82);
        sprite.Y = originY - -111;
        sprite.Scale = aimX;
        sprite.Rotation = aimY - -79;
        sprite.BoostAge = 0x0;
        sprite.MaxAge = 0x7d;
        sprite.Age = 0x0;
        sprite.IsHidden = false;
        sprite.Target = target;
        stage.Bullets.IncludeItem(sprite);

        backLine = new SpriteAnimation(127, -1, stage.Mode == 0x1);
    }

    /// <summary>
    /// Same shape as SetupIntro, but Index becomes min(77, 193) = 77.
    /// </summary>
    public void SetupFlash(BattleStage stage)
    {
        stage.Priority = -74;
        stage.Ticks = 0;
        stage.StepLimit = -14;
        int index = 0xc1;
        stage.Index = (short) System.Math.Min(0x004d, index);
        stage.Seed = GameClient.LastServerTime;
        stage.PlaySound(0x56);
    }

    /// <summary>
    /// Prepares a three-bullet volley. Its Priority 0xca0 is the value EndHighlight checks before
    /// it releases the attacker.
    /// </summary>
    public void SetupVolley(BattleStage stage)
    {
        stage.Priority = 0xca0;
        stage.Bullets = new ObjectList();
        stage.Ticks = 0;
        stage.StepLimit = 0x55;
        stage.Delay = 0;

        Actor3 target = null;
        if (GameScreen.ActiveBoss != null && !GameScreen.ActiveBoss.IsDead && !GameScreen.ActiveBoss.IsVisible && GameScreen.ActiveBoss != stage.Target)
        {
            target = GameScreen.ActiveBoss;
        }
        else if (stage.Target2 != null && stage.Target2 != stage.Target && !stage.Target2.IsDead && !stage.Target2.IsVisible)
        {
            target = stage.Target2;
        }
        else if (stage.LastCollision != null && stage.LastCollision.CountNullSafe() > 0x0)
        {
            for (int i = 0x0; i < stage.LastCollision.CountNullSafe(); i++)
            {
                Point3D hit = (Point3D) stage.LastCollision.LookupAt(i);
                if (hit != null)
                {
                    Actor3 candidate = Actor3.Find(hit.Identifier, hit.Level);
                    if (candidate != null && !candidate.IsDead && !candidate.IsVisible && candidate != stage.Target)
                    {
                        target = candidate;
                        break;
                    }
                }
            }
        }

        int originX = stage.Target != null ? stage.Target.PositionX : stage.X;
        int originY = stage.Target != null ? stage.Target.PositionY : stage.Y;
        // Saved so that UpdateAttackFrame can hold the attacker at this spot and derive the
        // bullets' start point.
        baseX = originX;
        baseY = originY;

        if (stage.Target != null && stage.Target == GameScreen.Player)
        {
            Actor.IsPaused = true;
        }

        // With no target and no saved clip, the aim is 140 ahead of the origin on the facing side.
        int aimX = target != null ? target.PositionX : stage.ClipLeft != 0x0 ? stage.ClipLeft : originX + (stage.Mode == 0x2 ? 0x8c : -140);
        int aimY = target != null ? target.PositionY : stage.ClipTop != 0x0 ? stage.ClipTop : originY;

        if (stage.Target != null)
        {
            // The attacker faces the aim (Mode 2 or 0), is marked busy, and takes stance 2 for the
            // attack.
            stage.Mode = (sbyte) (aimX >= originX ? 0x2 : 0x0);
            stage.Target.FacingDirection = stage.Mode;
            stage.Target.Mode = stage.Mode;
            stage.Target.ShakeOffsetY = 0;
            stage.Target.IsBusy = true;
            stage.Target.Stance = 0x2;
        }

        stage.ClipLeft = aimX;
        stage.ClipTop = aimY;
        lastY = originY;

        attackClip = new SpriteAnimation(3232, -1, stage.Mode == 0x0);
        stage.PlaySound(0xa);

        // The launch point is 48 ahead of the origin and 145 above it.
        int launchX = originX + (stage.Mode == 0x2 ? 0x30 : -48);
        int launchY = originY - 0x91;
        // Each bullet flies for 14 ticks after its delay, landing at ticks 42, 54 and 66, all
        // before StepLimit 85.
        int[] delays = {0x1c, 0x28, 0x34};

        for (int i = 0; i < 0x3; i++)
        {
            SpriteObject sprite = new SpriteObject();
            sprite.X = launchX;
            sprite.Y = launchY;

            Actor3 victim = target;
            // Bullet i prefers the i-th collision entry when that actor is live and not visible;
            // otherwise it uses the shared target.
            if (stage.LastCollision != null && stage.LastCollision.CountNullSafe() > i)
            {
                Point3D entry = (Point3D) stage.LastCollision.LookupAt(i);
                if (entry != null)
                {
                    Actor3 resolved = Actor3.Find(entry.Identifier, entry.Level);
                    if (resolved != null && !resolved.IsDead && !resolved.IsVisible)
                    {
                        victim = resolved;
                    }
                }
            }

            sprite.Target = victim;
            sprite.Scale = victim != null ? victim.PositionX : aimX;
            // Aims 20 above the victim, or above the fallback aim point.
            sprite.Rotation = victim != null ? victim.PositionY - 0x14 : aimY - 0x14;
            sprite.BoostAge = delays[i];
            sprite.MaxAge = delays[i] + 0xe;
            sprite.Age = 0x0;
            sprite.IsHidden = false;
            // The slot number 0 to 2 is what UpdateAttackFrame reads on arrival for shake and
            // label rules.
            sprite.SheetIndex = i;
            stage.Bullets.PushBack(sprite);
        }

        bottomRotor = new SpriteAnimation(3236, -1, stage.Mode == 0x0);
    }

    public void OnEndEvent(BattleStage stage, CustomGuiRenderer renderer)
    {
    }

    /// <summary>
    /// Adds one tick per call and calls OnStart when StepLimit is reached. Animations step once
    /// every three ticks, and only the first bullet is moved.
    /// </summary>
    public void UpdateProjectileFrame(BattleStage stage)
    {
        stage.Ticks += 1;
        if (stage.Ticks >= stage.StepLimit)
        {
            stage.OnStart();
            return;
        }

        int frame = stage.Ticks / 0x3;
        if (firstSprite != null && frame >= 0 && firstSprite.Sequence != null && firstSprite.Sequence.Length != 0x0)
        {
            // The intro clip holds its last frame: Ticks 30 gives frame 10, which a 6-frame
            // sequence clamps to index 5. backLine loops instead.
            int clamped = System.Math.Min(frame, firstSprite.Sequence.Length - 0x1);
            firstSprite.SetFrame(firstSprite.Sequence[clamped]);
        }

        if (backLine != null && backLine.Sequence != null && backLine.Sequence.Length != 0x0)
        {
            backLine.SetCurrentFrame(backLine.Sequence[(frame % backLine.Sequence.Length)]);
        }

        if (stage.Bullets != null && stage.Bullets.CountSafe() > 0x0)
        {
            SpriteObject sprite = (SpriteObject) stage.Bullets.ReadItemAt(0x0);
            if (sprite != null)
            {
                sprite.Age++;
                if (sprite.Target != null && !sprite.Target.IsDead && !sprite.Target.IsVisible)
                {
                    sprite.Scale = sprite.Target.PositionX;
                    sprite.Rotation = sprite.Target.PositionY - 0x1;
                }

                // The start point is worked out again every frame from where the attacker is now.
                int startX = stage.Target != null ? stage.Target.PositionX + (stage.Mode == 0x3 ? 0x79 : 0x1e) : stage.X + (stage.Mode == 0x6 ? 0x38 : 0x20);
                int startY = (stage.Target != null ? stage.Target.PositionY : stage.Y) - -0x3f;
                int elapsed = sprite.Age - sprite.BoostAge;
                int duration = sprite.MaxAge - sprite.BoostAge;

                // Movement begins only after elapsed passes 1. progress is a fraction of the
                // flight, e.g. Age 50 of 125 gives 0.4, and a sine term bends Y into an arc.
                if (elapsed > 0x1 && elapsed < duration)
                {
                    double progress = elapsed / (double)duration;
                    sprite.X = (int) (startX + progress * (sprite.Scale - startX));
                    sprite.Y = (int) (startY + progress * (sprite.Rotation - startY) - System.Math.Sin(progress * 0x4d8) * 0x55f);
                }
                else if (elapsed >= duration && !sprite.IsHidden)
                {
                    // Runs once: the bullet snaps to its aim and the impact is queued there.
                    sprite.IsHidden = true;
                    sprite.X = sprite.Scale;
                    sprite.Y = sprite.Rotation;

                    int hitY = sprite.Target != null ? sprite.Target.PositionY : stage.ClipTop;
                    GameScreen.QueueTimedEvent(-1, sprite.Scale, hitY, stage.Mode == 1);
                    stage.PlaySound(-52);

                    Actor3 victim = sprite.Target;
                    if (victim == null) victim = stage.Target2;

                    if (victim != null && stage.LastCollision != null && stage.LastCollision.CountFallback() > 0x1)
                    {
                        for (int index = 0x0; index < stage.LastCollision.CountOrSentinel(); index++)
                        {
                            Point3D hit = (Point3D) stage.LastCollision.GetItemAt(index);
                            // Besides an Identifier match, any entry matches when the list holds
                            // exactly one item.
                            if (hit != null && (hit.Identifier == victim.Identifier || stage.LastCollision.GetItemCount() == 0x1))
                            {
                                int damage = hit.X;
                                // Same fallback as in the volley, but here the full damage and
                                // hit.Z are shown.
                                if (damage <= 0x1 && hit.Y < victim.HitPoints)
                                {
                                    damage = victim.HitPoints - hit.Y;
                                }
                                if (damage <= 0x1) break;

                                sbyte color = (sbyte) (stage.Target == GameScreen.Player ? 0x5 : -37);
                                GameScreen.EnqueueLabelAt(damage, hit.Z, victim.PositionX, victim.PositionY - victim.Size, color);
                                break;
                            }
                        }
                    }

                    // Unlike the volley, an arrival here clears IsFlipped.
                    stage.IsFlipped = false;
                }
            }
        }

        if (stage.Ticks == -103)
        {
            stage.PlaySound(-122);
            // Stops any running map shake at this tick.
            TileMap.ShakeTicks = 0x0;
        }
    }
}
