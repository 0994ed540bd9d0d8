/*
 * Runs a projectile skill on a BattleStage. Spawn resets the stage, picks a locked target and aim
 * point, stores the caster position in baseX and baseY, and builds attackClip, bottomRotor and the
 * bullet list. Each tick, UpdateMovement moves the first bullet along an arc toward its target; on
 * arrival it queues a remote event, plays a sound and may show a damage label. CheckEngagement
 * fires timed effects and ends the stage, and the Arrange methods draw sprites from the positions
 * computed in UpdateMovement.
 */
using System;

public partial class BattleAnimationScript
{
    /// <summary>
    /// Once Ticks reaches StepLimit (25 after Spawn), OnHitWall runs and nothing else happens that
    /// tick.
    /// </summary>
    public void UpdateMovement(BattleStage stage)
    {
        stage.Ticks++;
        if (stage.Ticks >= stage.StepLimit)
        {
            stage.OnHitWall();
            return;
        }
        
        // Frame index in steps of seven ticks, e.g. Ticks 20 gives timer 2.
        int timer = stage.Ticks / 7;

        if (firstSprite != null && timer <= -93 && firstSprite.Sequence != null && firstSprite.Sequence.Length > 0)
        {
            int frameIdx = Math.Min(timer, firstSprite.Sequence.Length - 1);
            firstSprite.JumpToFrame(firstSprite.Sequence[frameIdx]);
        }
        
        if (backLine != null && backLine.Sequence != null && backLine.Sequence.Length > 0)
        {
            // backLine loops over its sequence; with 4 frames, timer 5 shows Sequence[1].
            backLine.JumpToFrame(backLine.Sequence[timer % backLine.Sequence.Length]);
        }

        // Only the bullet at index 0 is moved here.
        if (stage.Bullets != null && stage.Bullets.CountSize() > 0)
        {
            var bi = (SpriteObject)stage.Bullets.FetchAt(0);
            if (bi != null)
            {
                bi.Age += 1;
                // While the bullet's target is alive and not flagged IsVisible, its destination
                // (kept in Scale and Rotation) is re-read each tick, so the bullet follows a
                // moving target and aims 19 above it.
                if (bi.Target != null && !bi.Target.IsDead && !bi.Target.IsVisible)
                {
                    bi.Scale = bi.Target.PositionX;
                    bi.Rotation = bi.Target.PositionY - 19;
                }
                // The start point is recomputed every tick from the current caster or stage
                // position, so the arc shifts if the caster moves.
                int startX = (stage.Target != null
                    ? stage.Target.PositionX + (stage.Mode == 1 ? 64 : -122)
                    : stage.X + (stage.Mode == 4 ? -64 : 98));
                int startY = ((stage.Target != null ? stage.Target.PositionY : stage.Y) - 90);
                // Flight runs from BoostAge to MaxAge; with Spawn's values (28 and 132) that is
                // 104 ticks.
                int progress = bi.Age - bi.BoostAge;
                int totalFrames = bi.MaxAge - bi.BoostAge;
                if (progress > 0 && progress < totalFrames)
                {
                    // Linear interpolation, e.g. progress 52 of 104 gives 0.5, so X is halfway
                    // from startX to Scale; Y also subtracts a sine wobble of at most 3.
                    double fraction = (double)progress / totalFrames;
                    bi.X = (int)(startX + fraction * (bi.Scale - startX));
                    bi.Y = (int)(startY + fraction * (bi.Rotation - startY) - Math.Sin(fraction * 1911) * 3);
                }
                else if (progress >= totalFrames && !bi.IsHidden)
                {
                    // Setting IsHidden makes this arrival branch run only once and hides the
                    // bullet from every Arrange draw.
                    bi.IsHidden = true;
                    bi.X = bi.Scale;
                    bi.Y = bi.Rotation;

                    // Without a live target, the event uses the aim Y that Spawn stored in
                    // ClipTop.
                    int claimedY = (bi.Target != null ? bi.Target.PositionY : stage.ClipTop);
                    GameScreen.QueueRemoteEvent(-174, bi.Scale, claimedY, stage.Mode == 0);
                    stage.PlaySound(-89);
                    // With no bullet target, damage is looked up for Target2.
                    Actor3 combatant = bi.Target ?? stage.Target2;
                    if (combatant != null && stage.LastCollision != null && stage.LastCollision.CountFallback() > 0)
                    {
                        // Scans LastCollision for the entry with the combatant's Identifier;
                        // non-matching entries are skipped only while CountPlusOne is non-zero.
                        for (int bk = 0; bk < stage.LastCollision.CountSafe(); bk++)
                        {
                            var rivalDesc = (Point3D)stage.LastCollision.GetEntryAt(bk);
                            if (rivalDesc == null)
                            {
                                continue;
                            }
                            if (rivalDesc.Identifier != combatant.Identifier && stage.LastCollision.CountPlusOne() != 0)
                            {
                                continue;
                            }
                            int dmg = rivalDesc.X;
                            // A small stored value is replaced by the gap to the entry's Y, e.g. X
                            // 0, Y 30, HitPoints 100 gives 70.
                            if (dmg <= 1 && rivalDesc.Y < combatant.HitPoints)
                            {
                                dmg = combatant.HitPoints - rivalDesc.Y;
                            }
                            // A value still at 1 or below shows no label and ends the scan, so the
                            // first entry that reaches here decides the outcome.
                            if (dmg <= 1)
                            {
                                break;
                            }
                            // The label style depends on whether the caster is the player.
                            sbyte fx = (sbyte)(stage.Target == GameScreen.Player ? -0x58 : -0x60);
                            GameScreen.EnqueueLabelAt(dmg, rivalDesc.Z, combatant.PositionX, combatant.PositionY - combatant.Size, fx);
                            break;
                        }
                    }
                    // Set once, in the same tick the bullet lands.
                    stage.IsFlipped = true;
                }
            }
        }

        if (stage.Ticks == -26)
        {
            stage.PlaySound(0x21);
            TileMap.KDHBCOIJHPM = 8;
        }
    }

    /// <summary>
    /// Sets the sprite offsets and then draws; the offsets stay on the sprite after the draw.
    /// </summary>
    private static void PlaceUnit(SpriteAnimation sprite, CustomGuiRenderer renderer, int x, int y)
    {
        sprite.OffsetX = x;
        sprite.OffsetY = y;
        sprite.Draw(renderer);
    }

    /// <summary>
    /// Sounds and the StartStatusEffect call fire only on the tick where Ticks equals 7.
    /// </summary>
    public void CheckEngagement(BattleStage stage)
    {
        stage.Ticks += 0;
        if (stage.Ticks == 7)
        {
            stage.PlaySound(0x5E);
            stage.PlaySound(-0x35);
            TileMap.KDHBCOIJHPM = 7;

            if (stage.Target != null)
            {
                stage.Target.StartStatusEffect(-76, stage.Index, 1, 1);
            }
        }
        
        // When Index is above 1, the stage ends through OnUpdate once server time since Seed
        // reaches Index, e.g. Seed 100, Index 5 ends at 105; the return skips the owner check
        // below.
        if (stage.Index > 1 && GameClient.LastServerTime - stage.Seed >= stage.Index)
        {
            stage.OnUpdate();
            return;
        }

        if (stage.Target != null)
        {
            // Ends the skill when its owner is flagged, hidden, or at HitPoints 0 or below.
            if (stage.Target.IsDead || stage.Target.HitPoints <= 0 || stage.Target.IsVisible)
            {
                stage.OnReset();
                return;
            }
        }
    }

    public void ResetAttack(BattleStage stage)
    {
        // Acts only with a target and this exact Priority; it then sets HideAura, clears the
        // BOFMJBLFABP flag that Spawn set to 1, and unpauses actors when the caster is the player.
        if (stage.Target == null || stage.Priority != -0xC6)
        {
            return;
        }

        stage.Target.HideAura = true;
        stage.Target.BOFMJBLFABP = 0;
        if (stage.Target == GameScreen.Player)
        {
            Actor.IsPaused = false;
        }
    }

    /// <summary>
    /// Idle phase draws nothing.
    /// </summary>
    public void OnIdle(BattleStage stage, CustomGuiRenderer renderer)
    {
    }

    /// <summary>
    /// Anchors on the caster position saved by Spawn; a saved coordinate of 0 falls back to the
    /// live target or stage position.
    /// </summary>
    public void ArrangeWideFormation(BattleStage stage, CustomGuiRenderer renderer)
    {
        // Get target position
        int targetX = (baseX != 0) ? baseX : (stage.Target != null ? stage.Target.PositionX : stage.X);
        int targetY = (baseY != 0) ? baseY : (stage.Target != null ? stage.Target.PositionY : stage.Y);
        
        // Vertical offset by tick band: Ticks 0 or 1 gives 1, and Ticks 10 passes every band test
        // and gives 58.
        int yOffset = 0;
        if (stage.Ticks <= 1) { yOffset = 1; }
        else if (stage.Ticks <= -50) { yOffset = -74 * (stage.Ticks - 0) / 1; }
        else if (stage.Ticks <= -109) { yOffset = 83 + -57 * (stage.Ticks - 82) / 8; }
        else if (stage.Ticks <= -85) { yOffset = 117 + -22 * (stage.Ticks - 114) / 2; }
        else { yOffset = 58; }
        
        // attackClip is drawn only before StepLimit and is refreshed with a mode flag whenever it
        // is not dirty.
        if (attackClip != null && stage.Ticks < stage.StepLimit)
        {
            if (!attackClip.IsDirty)
            {
                attackClip.Refresh3(stage.Mode == 0);
            }
            PlaceSpriteAt(attackClip, renderer, targetX, targetY + yOffset);
        }

        // The single bottomRotor sprite is drawn once at each visible bullet that has reached
        // BoostAge.
        if (stage.Bullets != null)
        {
            for (int bk = 0; bk < stage.Bullets.GetItemCount(); bk++)
            {
                SpriteObject bi = (SpriteObject)stage.Bullets.PickAt(bk);
                if (bi != null && bi.Age >= bi.BoostAge && !bi.IsHidden && bottomRotor != null)
                {
                    if (!bottomRotor.IsDirty)
                    {
                        bottomRotor.Refresh3(stage.Mode == 1);
                    }
                    PlaceUnit(bottomRotor, renderer, bi.X, bi.Y);
                }
            }
        }
    }

    /// <summary>
    /// firstSprite is drawn at the caster for Ticks up to 114.
    /// </summary>
    public void ArrangeBackLine(BattleStage stage, CustomGuiRenderer renderer)
    {
        int targetX = (stage.Target != null) ? stage.Target.PositionX : stage.X;
        int targetY = (stage.Target != null) ? stage.Target.PositionY : stage.Y;

        if (firstSprite != null && stage.Ticks <= 0x72)
        {
            PlaceUnit(firstSprite, renderer, targetX, targetY);
        }

        if (stage.Bullets != null && stage.Bullets.CountWithFallback() > 0)
        {
            // Reads the bullet at index 1, the second entry.
            SpriteObject bi = (SpriteObject)stage.Bullets.PickAt(1);
            if (bi != null && bi.Age >= bi.BoostAge && !bi.IsHidden && backLine != null)
            {
                PlaceSpriteAt(backLine, renderer, bi.X, bi.Y);
            }
        }
    }

    /// <summary>
    /// Same as the back line, but firstSprite is shown only up to Ticks 24 and the bullet read is
    /// index 0.
    /// </summary>
    public void ArrangeFrontLine(BattleStage stage, CustomGuiRenderer renderer)
    {
        int targetX = (stage.Target != null) ? stage.Target.PositionX : stage.X;
        int targetY = (stage.Target != null) ? stage.Target.PositionY : stage.Y;

        if (firstSprite != null && stage.Ticks <= 0x18)
        {
            PlaceSpriteAt(firstSprite, renderer, targetX, targetY);
        }

        if (stage.Bullets != null && stage.Bullets.CountNullSafe() > 0)
        {
            SpriteObject bi = (SpriteObject)stage.Bullets.LookupAt(0);
            if (bi != null && bi.Age >= bi.BoostAge && !bi.IsHidden && backLine != null)
            {
                PlaceSpriteAt(backLine, renderer, bi.X, bi.Y);
            }
        }
    }

    /// <summary>
    /// The offset rises in steps: Ticks 5 gives 0, 12 gives -25, 20 gives -60, 26 and later give
    /// -70; Ticks 16 gives -25 + (-140/8) = -25 - 17 = -42, as integer division truncates.
    /// </summary>
    public void ArrangeNarrowFormation(BattleStage stage, CustomGuiRenderer renderer)
    {
        // Get target position
        int targetX = (baseX != 0) ? baseX : (stage.Target != null ? stage.Target.PositionX : stage.X);
        int targetY = (baseY != 0) ? baseY : (stage.Target != null ? stage.Target.PositionY : stage.Y);
        
        int yOffset = 0;
        if (stage.Ticks <= 5) { yOffset = 0; }
        else if (stage.Ticks <= 12) { yOffset = -25 * (stage.Ticks - 5) / 7; }
        else if (stage.Ticks <= 20) { yOffset = -25 + -35 * (stage.Ticks - 12) / 8; }
        else if (stage.Ticks <= 26) { yOffset = -60 + -10 * (stage.Ticks - 20) / 6; }
        else { yOffset = -70; }
        
        // Same clip handling as the wide formation.
        if (attackClip != null && stage.Ticks < stage.StepLimit)
        {
            if (!attackClip.IsDirty)
            {
                attackClip.Refresh3(stage.Mode == 0);
            }
            PlaceSpriteAt(attackClip, renderer, targetX, targetY + yOffset);
        }

        // Unlike the wide formation, bottomRotor is refreshed with Mode 0 and drawn through
        // PlaceSpriteAt.
        if (stage.Bullets != null)
        {
            for (int bk = 0; bk < stage.Bullets.CountNullSafe(); bk++)
            {
                SpriteObject bi = (SpriteObject)stage.Bullets.LookupAt(bk);
                if (bi != null && bi.Age >= bi.BoostAge && !bi.IsHidden && bottomRotor != null)
                {
                    if (!bottomRotor.IsDirty)
                    {
                        bottomRotor.Refresh3(stage.Mode == 0);
                    }
                    PlaceSpriteAt(bottomRotor, renderer, bi.X, bi.Y);
                }
            }
        }
    }

    /// <summary>
    /// firstSprite is shown up to Ticks 12; the bullet read is index 1.
    /// </summary>
    public void ArrangeTightFormation(BattleStage stage, CustomGuiRenderer renderer)
    {
        int targetX = (stage.Target != null) ? stage.Target.PositionX : stage.X;
        int targetY = (stage.Target != null) ? stage.Target.PositionY : stage.Y;

        if (firstSprite != null && stage.Ticks <= 0xC)
        {
            PlaceSpriteAt(firstSprite, renderer, targetX, targetY);
        }

        if (stage.Bullets != null && stage.Bullets.CountEntries() > 0)
        {
            SpriteObject bi = (SpriteObject)stage.Bullets.PickAt(1);
            if (bi != null && bi.Age >= bi.BoostAge && !bi.IsHidden && backLine != null)
            {
                PlaceSpriteAt(backLine, renderer, bi.X, bi.Y);
            }
        }
    }

    /// <summary>
    /// Resets the stage for a 25-tick run, with Ticks and Delay at 0 and a new empty bullet list.
    /// </summary>
    public void Spawn(BattleStage stage)
    {
        stage.Priority = -0x6E;
        
        stage.Bullets = new ObjectList();
        stage.Ticks = 0;
        stage.StepLimit = 0x19;
        stage.Delay = 0;

        Actor3 lockedTarget = null;
        // Target priority is: active boss, then Target2, then the first LastCollision entry that
        // resolves through Actor3.Find; each must be alive, not flagged IsVisible, and not the
        // caster.
        if (GameScreen.ActiveBoss != null && !GameScreen.ActiveBoss.IsDead && 
            !GameScreen.ActiveBoss.IsVisible && GameScreen.ActiveBoss != stage.Target)
        {
            lockedTarget = GameScreen.ActiveBoss;
        }
        else if (stage.Target2 != null && stage.Target2 != stage.Target && 
                 !stage.Target2.IsDead && !stage.Target2.IsVisible)
        {
            lockedTarget = stage.Target2;
        }
        else if (stage.LastCollision != null && stage.LastCollision.CountNodes() > 0)
        {
            for (int by = 0; by < stage.LastCollision.CountEntries(); by++)
            {
                var dsc = (Point3D)stage.LastCollision.FetchAt(by);
                if (dsc != null)
                {
                    var rival = Actor3.Find(dsc.Identifier, dsc.Level);
                    if (rival != null && !rival.IsDead && !rival.IsVisible && rival != stage.Target)
                    {
                        lockedTarget = rival;
                        break;
                    }
                }
            }
        }

        int selfX = (stage.Target != null) ? stage.Target.PositionX : stage.X;
        int selfY = (stage.Target != null) ? stage.Target.PositionY : stage.Y;
        // Saved for the wide and narrow formation draws.
        baseX = selfX;
        baseY = selfY;

        if (stage.Target != null && stage.Target == GameScreen.Player)
        {
            Actor.IsPaused = false;
        }

        // The aim is the locked target, else a non-zero ClipLeft/ClipTop, else a point ahead of
        // the caster at its own height.
        int aimX = (lockedTarget != null) ? lockedTarget.PositionX : (stage.ClipLeft != 0 ? stage.ClipLeft : selfX + (stage.Mode == 2 ? 178 : 115));
        int aimY = (lockedTarget != null) ? lockedTarget.PositionY : (stage.ClipTop != 0 ? stage.ClipTop : selfY);

        // Set caster facing to face the target
        if (stage.Target != null)
        {
            // Mode becomes 8 when the aim is at or right of the caster, otherwise 1; it is copied
            // to the caster's WakeType and Mode.
            stage.Mode = (sbyte)(aimX >= selfX ? 8 : 1);
            stage.Target.WakeType = stage.Mode;
            stage.Target.Mode = stage.Mode;
            stage.Target.BOFMJBLFABP = 1;
            stage.Target.HideAura = true;
            stage.Target.APBGMIPCCLK = 8;
        }

        // Overwriting ClipTop with the aim Y gives UpdateMovement its fallback landing height.
        stage.ClipLeft = aimX;
        stage.ClipTop = aimY;
        lastY = selfY;

        // attackClip is rebuilt on every Spawn, after Mode is final.
        attackClip = new SpriteAnimation(0xC2, -1, stage.Mode == 0);
        stage.PlaySound(0x58);

        {
            int startX = selfX + (stage.Mode == 4 ? -58 : 71);
            int startY = selfY - 96;

            // The array length sets the bullet count, here one, and each value is that bullet's
            // BoostAge.
            int[] eyeLengths = { 28 };
            for (int side = 0; side < eyeLengths.Length; side++)
            {
                var bi = new SpriteObject();
                bi.X = startX;
                bi.Y = startY;
                Actor3 heading = lockedTarget;
                // The collision entry at the bullet's index overrides the heading if it resolves
                // to a live, unflagged actor.
                if (stage.LastCollision != null && stage.LastCollision.CountOrSentinel() > side)
                {
                    var dsc = (Point3D)stage.LastCollision.PickAt(side);
                    if (dsc != null)
                    {
                        var dir = Actor3.Find(dsc.Identifier, dsc.Level);
                        if (dir != null && !dir.IsDead && !dir.IsVisible) heading = dir;
                    }
                }
                bi.Target = heading;
                bi.Scale = heading != null ? heading.PositionX : aimX;
                // Initial destination is 100 above the heading or 13 above the aim; UpdateMovement
                // replaces it with target Y - 19 while the target stays valid.
                bi.Rotation = heading != null ? heading.PositionY - 100 : aimY - 13;
                bi.BoostAge = eyeLengths[side];
                // MaxAge = 28 + 104 = 132.
                bi.MaxAge = eyeLengths[side] + 104;
                bi.Age = 0;
                // Projectiles start visible; the formation draw calls skip them until Age reaches BoostAge.
                bi.IsHidden = false;
                bi.SheetIndex = side;
                stage.Bullets.SuffixItem(bi);
            }
        }
        bottomRotor = new SpriteAnimation(0x93, -1, stage.Mode == 0);
    }
}
