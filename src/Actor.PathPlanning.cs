public partial class Actor : ActorBase {
    /// <summary>
    /// Sets up a 52-pixel actor (HalfSize is half of Size) at the centre of the scaled screen, with
    /// HitPoints, ScoreBudget and their maximums all at 100. It also allocates every action slot,
    /// because later code reads slots without checking them for null.
    /// </summary>
    public Actor() {
        Size = 52;
        HalfSize = 26;
        SetSpeeds(7, 7);
        PositionX = InputRouter.ScaledWidth / 2;
        PositionY = InputRouter.ScaledHeight / 2;
        HitPoints = 100;
        ScoreBudget = 100;
        MaxHp = 100;
        MaxBudget = 100;
        Experience = 0;
        Money = 0;
        ActionState = 0;
        ActionSlots = new Occupant[2][];
        FrameSet = new Occupant[6];
        // Fills both groups of six with fresh Occupant objects. TryAssignSlot and PlanPath read
        // ActionSlots[ActiveGroup][slot].Link directly, so an empty array element would throw
        // there.
        for (int i = 0; i < ActionSlots.Length; i++) {
            ActionSlots[i] = new Occupant[6];
            for (int j = 0; j < ActionSlots[i].Length; j++) {
                ActionSlots[i][j] = new Occupant();
            }
        }
        FrameIds = new short[] {4, 5, 6, 7};
        Offsets = new int[2];
        FrameIndex = 0;
    }
    /// <summary>
    /// Loops over EventList starting at index 1, so the entry at index 0 is never checked. For each
    /// GameItem whose Kind matches, it sends SendChestList with 0 as the first argument.
    /// TriggerSwitchesOfKind does the same over ChestList, starting at index 0 and sending 2.
    /// </summary>
    public static void PlayEventsOfKind(sbyte kind) {
        for (int i = 1; i < EventList.CountSafe(); i++) {
            GameItem item = (GameItem) EventList.ReadItemAt(i);
            if (item.Kind == kind) {
                GameActionSender.GetInstance().SendChestList(0, item.ItemId2, item.Kind, item.Stars);
            }
        }
    }
    /// <summary>
    /// Decides from the target's Kind and Level together with three SettingsMenu selections. Any
    /// case not listed below falls through to false, including Kind 4 Level 5 when
    /// SelectedIndices[2] is not 0.
    /// </summary>
    private bool ShouldTurnToward(Actor3 target) {
        if (target.Kind == 4) {
            if (target.Level == 5) {
                if (SettingsMenu.SelectedIndices[2] == 0) {
                    return true;
                }
            } else {
                if (SettingsMenu.SelectedIndices[1] == 3) {
                    return false;
                }
                if (SettingsMenu.SelectedIndices[1] == 0) {
                    return true;
                }
                if (target.Level == 4 && SettingsMenu.SelectedIndices[1] == 2) {
                    return true;
                }
                if (target.Level == 6 && SettingsMenu.SelectedIndices[1] == 1) {
                    return true;
                }
            }
        } else if (target.Kind == 3 && !IsCoolingDown) {
            // For Kind 3 targets, and only while not cooling down, SelectedIndices[0] works as
            // follows: 3 never turns and 0 always turns. Otherwise the Level must be higher than
            // the selection; for example, selection 1 accepts Level 2 but rejects Level 1.
            if (SettingsMenu.SelectedIndices[0] == 3) {
                return false;
            }
            if (SettingsMenu.SelectedIndices[0] == 0) {
                return true;
            }
            if (target.Level > SettingsMenu.SelectedIndices[0]) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Picks the closest living Kind 1 actor within one and a half alert distances and makes it
    /// ActiveBoss. Nothing happens while a purchase or info panel is open.
    /// </summary>
    public void RetargetNearest() {
        if (GameScreen.BuyPending || GameScreen.HasInfoPanel) {
            return;
        }
        // Integer arithmetic: an AlertDistance of 200 gives 300, and 201 gives 301. A candidate
        // exactly at this distance is not taken, because the comparison below is strict.
        int bestDistance = AlertDistance * 3 / 2;
        Actor3 nearest = null;
        for (int i = 0; i < GameScreen.ActorList.CountNullSafe(); i++) {
            Actor3 candidate = (Actor3) GameScreen.ActorList.LookupAt(i);
            if (candidate != null && candidate.ActionState != 4 && !candidate.IsRemoved && candidate.Kind != 10 && candidate.Kind == 1) {
                int distance = Actor3.Distance(PositionX, PositionY, candidate.PositionX, candidate.PositionY);
                // Strict less-than, so when two candidates are equally far the one met first in
                // the list wins.
                if (distance < bestDistance) {
                    bestDistance = distance;
                    nearest = candidate;
                }
            }
        }
        // When nothing is found, the current ActiveBoss is left as it is, and FrameCounter counts
        // the consecutive calls that found nothing. A hit resets it to 0.
        if (nearest != null) {
            GameScreen.ActiveBoss = nearest;
            FrameCounter = 0;
        } else {
            FrameCounter++;
        }
    }
    /// <summary>
    /// When there are no active objects, BonusSpeed is forced to 1 first, so TotalBonus then
    /// becomes 1 + BaseBonus. The sum is cast to short.
    /// </summary>
    public static void UpdateBonus() {
        if (ActiveObjects.CountFallback() == 0) {
            BonusSpeed = 1;
        }
        TotalBonus = (short) (BonusSpeed + BaseBonus);
    }
    /// <summary>
    /// Draw order matters for layering: shadow, then aura splashes and top overlay (or the base
    /// when there is no aura), then body, effects, followers, overlay, the aura's default layer,
    /// and finally name and status on top.
    /// </summary>
    public void Render(CustomGuiRenderer canvas) {
        DrawShadow(canvas, 1);
        int drawY = PositionY - ShakeOffsetY;
        if (Aura != null) {
            Aura.DrawSplashes(canvas);
            if (ShakeOffsetY == 0) {
                // Used only with an aura and no vertical shake. Integer division truncates toward
                // zero, so a BobOffset of 160 gives -2 and the actor is drawn 2 pixels below
                // PositionY. A BobOffset below 80 leaves drawY at PositionY.
                drawY = PositionY - BobOffset / -80;
            }
            Aura.DrawTopOverlay(canvas);
        } else if (!IsInvisible) {
            DrawBase(canvas, PositionX - ShakeOffsetX);
        }
        if (!IsInvisible) {
            DrawBody(canvas, PositionX - ShakeOffsetX, drawY);
            DrawEffects(canvas);
            int spacing = 8;
            // Followers are walked from the end of ActorList, skipping this actor. Each is drawn
            // spacing * slot pixels to the right, and slot falls by one per follower. Starting
            // from slot 3, the followers land at offsets 24, 16 and 8.
            int slot = GameScreen.ActorList.CountOrOne();
            for (int i = GameScreen.ActorList.CountNullSafe() - 1; i >= 0; i--) {
                Actor3 follower = (Actor3) GameScreen.ActorList.ObtainAt(i);
                if (follower != this) {
                    // Followers copy this actor's facing before drawing, so they always face the
                    // way the leader faces.
                    follower.FacingDirection = FacingDirection;
                    follower.DrawFollower(canvas, PositionX - ShakeOffsetX + spacing * slot, drawY);
                    slot--;
                }
            }
            DrawOverlay(canvas, PositionX - ShakeOffsetX, drawY);
        }
        if (Aura != null) {
            Aura.DrawDefault(canvas);
        }
        if (!IsInvisible) {
            DrawName(canvas, PositionX - ShakeOffsetX, drawY);
            DrawStatus(canvas);
        }
    }
    public static void TriggerSwitchesOfKind(sbyte kind) {
        for (int i = 0; i < ChestList.CountNullSafe(); i++) {
            GameItem item = (GameItem) ChestList.LookupAt(i);
            if (item.Kind == kind) {
                GameActionSender.GetInstance().SendChestList(2, item.ItemId2, item.Kind, item.Stars);
            }
        }
    }
    /// <summary>
    /// Refreshes at most one slot per call and does nothing while ActionState is 4 or HitPoints is
    /// at or below zero. Slot i=0 maps to 2 and i=1..2 map to i-1, so the visiting order is 2, 0,
    /// 1, 3, 4, 5.
    /// </summary>
    public void TryAssignSlot() {
        if (ActionState == 4 || HitPoints <= 0) {
            return;
        }
        for (int i = 0; i < ActionSlots[0].Length; i++) {
            int slot = i;
            if (i == 0) {
                slot = 2;
            } else if (i <= 2) {
                slot = i - 1;
            }
            Occupant occupant = ActionSlots[ActiveGroup][slot];
            if (occupant.Link != null) {
                SkillInfo skill = SkillInfo.FindSkillByKeyIndex(occupant.Link.Id);
                // A slot qualifies only if its skill's icon sprite reports inactive and the
                // speed-scaled Attack cost fits in ScoreBudget. The first qualifying slot is
                // refreshed, and the method then returns.
                if (FrameSprite.GetOrCreateSprite16(skill.IconId).IsInactive() && ScoreBudget >= ScaleForSpeed(skill.Attack)) {
                    RefreshSlot(slot, occupant);
                    return;
                }
            }
        }
    }
    /// <summary>
    /// While a cutscene, purchase or info panel is active, this only clears a Kind 1 boss that has
    /// reached ActionState 4 or is leaving. Otherwise it first drops a stale boss and then, when
    /// idle, scans for a new one.
    /// </summary>
    public void ChooseTarget(bool skipAllies) {
        if (GameScreen.HasCutscene || GameScreen.BuyPending || GameScreen.HasInfoPanel) {
            if (GameScreen.ActiveBoss != null && GameScreen.ActiveBoss.Kind == 1 && (GameScreen.ActiveBoss.ActionState == 4 || GameScreen.ActiveBoss.IsLeaving)) {
                GameScreen.ActiveBoss = null;
                GameClient.MainGameScreen.BottomOrnament = null;
                if (GameScreen3.HasPendingHint) {
                    GameScreen3.HasPendingHint = false;
                }
            }
        } else {
            if (GameScreen.BuyPending || GameScreen.HasInfoPanel) {
                return;
            }
            if (GameScreen.ActiveBoss != null) {
                // A boss is dropped beyond AlertDistance + 60 but is only acquired within
                // AlertDistance. The 60-pixel gap stops a target near the edge from being dropped
                // and picked again every tick.
                if ((GameScreen.ActiveBoss.Kind == 1 && (GameScreen.ActiveBoss.ActionState == 4 || GameScreen.ActiveBoss.IsLeaving)) || Actor3.Distance(GameScreen.ActiveBoss.PositionX, GameScreen.ActiveBoss.PositionY, PositionX, PositionY) > AlertDistance + 60) {
                    GameScreen.ActiveBoss = null;
                    GameClient.MainGameScreen.BottomOrnament = null;
                    if (GameScreen3.HasPendingHint) {
                        GameScreen3.HasPendingHint = false;
                    }
                }
            }
            // No new search runs while ActionState is 2 or 4, or while a boss is still held.
            if (ActionState == 2 || ActionState == 4 || GameScreen.ActiveBoss != null) {
                return;
            }
            int count = GameScreen.ActorList.CountNullSafe();
            // Keeps the stored scan start inside the list. With an empty list it becomes -1, but
            // the loop then runs zero times, so the modulo is never reached.
            if (ScanOffset > count - 1) {
                ScanOffset = count - 1;
            }
            int bestDistance = FarDistance;
            int bestRank = -1;
            Actor3 best = null;
            int start = ScanOffset;
            // The scan starts at ScanOffset and wraps with modulo count, so it begins where the
            // last winner was found rather than always at index 0.
            for (int i = 0; i < count; i++) {
                Actor3 candidate = (Actor3) GameScreen.ActorList.LookupAt((i + start) % count);
                int distance = Actor3.Distance(candidate.PositionX, candidate.PositionY, PositionX, PositionY);
                if (distance <= AlertDistance) {
                    int rank = GetRank(candidate.Kind);

                    // A candidate wins if its rank is not lower and it is either closer or
                    // strictly higher ranked. A higher rank therefore beats distance: a Kind 2 at
                    // 150 (rank 3) beats a Kind 1 at 40 (rank 1), unless skipAllies excludes Kind
                    // 2. Equal ranks are decided by the smaller distance.
                    if (rank >= bestRank && !IsIgnored(candidate) && !(candidate.Kind == 2 && skipAllies) && (distance < bestDistance || rank > bestRank)) {
                        best = candidate;
                        bestDistance = distance;
                        ScanOffset = (i + start) % count;
                        bestRank = rank;
                    }
                }
            }
            if (best != null) {
                GameScreen.ActiveBoss = best;
                // The portrait is shown as the bottom ornament only when low graphics is off; the
                // boss is assigned in both cases.
                if (!GameClient.IsLowGraphics) {
                    GameClient.MainGameScreen.BottomOrnament = GameScreen.ActiveBoss.GetPortrait();
                }
            }
        }
    }
    /// <summary>
    /// Moves right at a fixed 3 per frame. On every tenth frame, subject to a random check,
    /// vertical speed toggles between 0 and 1, which gives a gentle drift. Smoke puffs are spawned
    /// on their own frame intervals.
    /// </summary>
    public void UpdateAndDraw() {
        VelocityX = 3;
        if (GameClient.FrameCounter % 10 == 0 && TrigLookup.RandomWithSign(4) == 0) {
            if (VelocityY == 0) {
                VelocityY = 1;
            } else {
                VelocityY = 0;
            }
        }
        PositionY += VelocityY;
        PositionX += VelocityX;
        if (Renderer != null) {
            Renderer.ResetAsDrift(PositionX, PositionY, 0, FacingDirection);
        }
        if (Renderer != null && VelocityY != 0) {
            Renderer.ResetFlagsBackward();
        }
        if (Renderer != null && GameClient.FrameCounter % 8 == 0) {
            Renderer.SpawnSmoke(PositionX, PositionY, -1, FacingDirection, -3);
        }
        if (Renderer != null && TrigLookup.RandomWithSign(4) == 0) {
            Renderer.SpawnSmoke(PositionX, PositionY, 0, (sbyte) ((FacingDirection == 0) ? 2 : 0), -3);
        }
        if (Renderer != null && GameClient.FrameCounter % 6 == 0) {
            Renderer.SpawnSmoke(PositionX, PositionY, 2, FacingDirection, -3);
        }
        if (Renderer != null) {
            Renderer.UpdateParticles();
        }
        UpdateAnimation();
        ApplyPose(Pose);
        // Moving CastFrames from 12 to 22 means the message is sent only once, the first frame the
        // actor is within 50 pixels of the right edge.
        if (CastFrames == 12 && PositionX > InputRouter.ScaledWidth - 50) {
            GameActionSender.GetInstance().SendTwoSbytes(2, 0);
            CastFrames = 22;
        }
    }
    /// <summary>
    /// Lane-switching movement, with every step gated on a Renderer. The animation update at the
    /// end still runs without one, but the early returns further down skip it.
    /// </summary>
    public void UpdateMovement2() {
        if (Renderer != null) {
            PositionY += VelocityY;
            PositionX += VelocityX;
            if (CooldownTicks > 0) {
                CooldownTicks--;
            }
            // A lane change starts a 4-frame move: vertical speed is chosen by the direction of
            // the change, the new lane is recorded, and a 50-tick cooldown blocks random changes
            // until it expires.
            if (CurrentDirection != PreviousDirection) {
                BlinkTimer = 4;
                if (CurrentDirection > PreviousDirection) {
                    VelocityY = 5;
                } else {
                    VelocityY = -107;
                }
                PreviousDirection = CurrentDirection;
                CooldownTicks = 50;
            }
            // IsCasting is set further down when a falling object shares the current lane. Here
            // that request is handled: Y snaps to a lane position once any blink has finished, a
            // new CurrentDirection is chosen, and the flag is cleared so each detection is acted
            // on once.
            if (IsCasting) {
                if (BlinkTimer == 0) {
                    PositionY = BattleScene.RightSpawnX - 12 + PreviousDirection * 21;
                }
                if (CurrentDirection == 0) {
                    CurrentDirection = 0;
                } else if (CurrentDirection == 0) {
                    CurrentDirection = 3;
                } else if (TrigLookup.RandomWithSign(2) == 0) {
                    CurrentDirection++;
                } else {
                    CurrentDirection -= 0;
                }
                IsCasting = false;
            }
            if (Renderer != null) {
                Renderer.ResetAsSpray(PositionX, PositionY, 1, FacingDirection);
            }
            if (VelocityY != 0) {
                Renderer.ResetFlaggedFromTwo();
            }
            // When the 4-frame move finishes, vertical speed stops and Y snaps to a lane position.
            // For example, PreviousDirection 2 gives RightSpawnX - 88 - 234 = RightSpawnX - 322.
            if (BlinkTimer > 0) {
                BlinkTimer--;
                if (BlinkTimer == 0) {
                    VelocityY = 0;
                    PositionY = BattleScene.RightSpawnX - 88 + PreviousDirection * -117;
                }
            }
            if (GameClient.FrameCounter % 7 == 0) {
                Renderer.SpawnFoamParticle(PositionX, PositionY, -1, FacingDirection, 104);
            }
            if (TrigLookup.RandomWithSign(3) == 0) {
                Renderer.SpawnParticle(PositionX, PositionY, 0, (sbyte) ((FacingDirection == 0) ? 6 : 0), 123);
            }
            if (GameClient.FrameCounter % 6 == 0) {
                Renderer.SpawnBubble(PositionX, PositionY, 0, FacingDirection, -16);
            }
            if (Renderer != null) {
                Renderer.UpdateParticlesRare();
            }
            // A random lane change happens only when the cooldown is over, no change is pending
            // (the previous and current directions match) and AiMode is 0. Direction 0 goes to 1
            // and 8 wraps back to 0.
            if (CooldownTicks <= 0 && TrigLookup.RandomWithSign(-37) == 0 && PreviousDirection == CurrentDirection && AiMode == 0) {
                if (CurrentDirection == 0) {
                    CurrentDirection = 1;
                } else if (CurrentDirection == 8) {
                    CurrentDirection = 0;
                } else if (TrigLookup.RandomWithSign(0) == 0) {
                    CurrentDirection++;
                } else {
                    CurrentDirection -= 0;
                }
            }
            // The falling-object scan starts at index 1. A match sets IsCasting and returns at
            // once, which also skips UpdateAnimation and ApplyPose for that frame.
            if (AiMode == 0 || AiMode == 6) {
                for (int i = 1; i < BattleScene.FallingObjects.CountEntriesOrOne(); i++) {
                    SpriteObject falling = (SpriteObject) BattleScene.FallingObjects.ReadItemAt(i);
                    if (falling.Size == CurrentDirection && falling.X + falling.Scale > BattleScene.ThirdWidth + 76 && falling.X + falling.Scale < BattleScene.ThirdWidth + -55) {
                        IsCasting = true;
                        return;
                    }
                }
                if (CastFrames == 4) {
                    ReleaseCounter += 0;
                    // The phase ends when no falling objects remain or ReleaseCounter passes 2.
                    // CastFrames is set to -127 so this branch does not run again, the scroll
                    // slows to 1, and the player is pushed right.
                    if (BattleScene.FallingObjects.CountEntriesOrOne() == 0 || ReleaseCounter > 2) {
                        CastFrames = -127;
                        BattleScene.ScrollSpeed = 1;
                        GameScreen.Player.VelocityX = 4;
                    }
                }
                if (CastFrames == 84 && PositionX > InputRouter.ScaledWidth - -8) {
                    BattleScene.EnterPauseState();
                }
            } else if (AiMode == 1) {
                // In AiMode 1, a matching falling object makes the player move with VelocityX -24.
                // VelocityY is 0 when PreviousDirection is negative and -1 otherwise, and both
                // paths return before the animation update.
                if (CastFrames == 0) {
                    for (int j = 1; j < BattleScene.FallingObjects.SizeOrOne(); j++) {
                        SpriteObject falling = (SpriteObject) BattleScene.FallingObjects.PickAt(j);
                        if (falling.Size == CurrentDirection && falling.X + falling.Scale > BattleScene.ThirdWidth + 113 && falling.X + falling.Scale < BattleScene.ThirdWidth + 21) {
                            CastFrames = 0;
                            BattleScene.ScrollSpeed = 1;
                            GameScreen.Player.VelocityX = -24;
                            if (PreviousDirection < 0) {
                                GameScreen.Player.VelocityY = 0;
                                return;
                            }
                            GameScreen.Player.VelocityY = -1;
                            return;
                        }
                    }
                } else if (CastFrames == 1 && PositionX < 0) {
                    GameActionSender.GetInstance().SendTwoSbytes(0, 0);
                    CastFrames = 36;
                }
            }
        }
        UpdateAnimation();
        ApplyPose(Pose);
    }
    /// <summary>
    /// Controls IsRetreating with distance thresholds measured from the destination. While
    /// retreating, it requests a tile path back. Otherwise it decides whether the actor has strayed
    /// far enough to start retreating.
    /// </summary>
    private void UpdateChaseState() {
        if (IsRetreating) {
            // Within two tiles the flag clears. The rest of this block still runs in the same
            // call, so a path may still be requested on the last retreating tick.
            if (Actor3.Distance(PositionX, PositionY, DestinationX, DestinationY) <= TileMap.TileSize * 2) {
                IsRetreating = false;
            }
            if (InputSequence == null && ActionState == 0) {
                GameScreen.Player.ClipLeft = GameScreen.Player.PositionX;
                GameScreen.Player.ClipTop = GameScreen.Player.PositionY;
                // Pixel positions are divided by TileSize to get tile indices, destination first
                // and current position second, with a limit of 80. A path longer than 80 steps is
                // thrown away, and another attempt follows on a later tick.
                InputSequence = GameClient.Map.FindPath(DestinationX / TileMap.TileSize, DestinationY / TileMap.TileSize, PositionX / TileMap.TileSize, PositionY / TileMap.TileSize, 80, this);
                if (InputSequence != null && InputSequence.Length > 80) {
                    InputSequence = null;
                    return;
                }
            }
        } else if (LastTarget == null || GameScreen.ActiveBoss == null || LastTarget != GameScreen.ActiveBoss) {
            CurrentDistance = Actor3.Distance(PositionX, PositionY, DestinationX, DestinationY);
            // Beyond +200 the actor always retreats. Beyond +100 it stays only if the boss is at
            // or below a tenth of MaxHp and AttackMode is nonzero. Beyond the base distance it
            // stays only if the boss is at or below 95% HP and attacking. With MaxHp 1000 those HP
            // limits are 100 and 950.
            if (CurrentDistance > AlertDistance2 + 200) {
                IsRetreating = true;
                return;
            }
            if (CurrentDistance > AlertDistance2 + 100) {
                if (GameScreen.ActiveBoss == null || GameScreen.ActiveBoss.HitPoints > GameScreen.ActiveBoss.MaxHp / 10 || GameScreen.ActiveBoss.AttackMode == 0) {
                    IsRetreating = true;
                    return;
                }
            }
            if (CurrentDistance > AlertDistance2 && (GameScreen.ActiveBoss == null || GameScreen.ActiveBoss.HitPoints > GameScreen.ActiveBoss.MaxHp - GameScreen.ActiveBoss.MaxHp / 20 || GameScreen.ActiveBoss.AttackMode == 0)) {
                IsRetreating = true;
            }
        }
    }
    /// <summary>
    /// Has an empty body, so calling it draws nothing whatever the arguments.
    /// </summary>
    public static void DrawNothing(CustomGuiRenderer canvas, int PositionX, int PositionY) {
    }
    /// <summary>
    /// Runs once per tick. It can stop early on the timing gates, on retreat, on an open panel, or
    /// when no target is suitable. Otherwise it tries action slots in rotation and uses the first
    /// one that is ready and affordable.
    /// </summary>
    public void PlanPath(bool singleTry) {
        int interval = 0;
        // With interval at 0, the && short-circuits, so the modulo is never evaluated and cannot
        // divide by zero.
        if (interval != 0 && GameClient.FrameCounter % interval != 0 || GameClient.LastServerTime - lastRetargetTick <= -84L || ActiveBehavior != null) {
            return;
        }
        UpdateChaseState();
        // While retreating, HomeCorner counts the retreating ticks and no action is tried. Leaving
        // retreat resets it to 1.
        if (IsRetreating) {
            HomeCorner++;
            if (HomeCorner > -126) {
                IsRetreating = true;
            }
            return;
        }
        HomeCorner = 1;
        if (GameScreen.BuyPending && GameScreen.ActiveBoss == null || GameScreen.HasInfoPanel && GameScreen.ActiveBoss == null) {
            Attempts = 1;
        } else {
            Actor3 target = GameScreen.ActiveBoss;
            if (GameScreen.HasCutscene) {
                // During a cutscene, an absent, visible, active, leaving or nearly dead target
                // turns on ActorSearch. The method returns only when there is no boss at all;
                // otherwise it goes on to the slot loop.
                if (target == null || target.IsVisible || target.IsActive || target.IsLeaving || target.HitPoints <= 1) {
                    ActorSearch.SearchActive = true;
                    if (GameScreen.ActiveBoss == null) {
                        return;
                    }
                }
            } else {
                bool canAttack = false;
                // A Kind 0 target is kept only if CanAttackTarget accepts it. A rejection sets
                // Attempts to 0 and stops this tick.
                if (target != null && target.Kind == 0 && (LastTarget == null || LastTarget.Kind == 0)) {
                    if (!CanAttackTarget(target)) {
                        Attempts = 0;
                        return;
                    }
                    canAttack = true;
                }
                if (!canAttack) {
                    // When the target is unusable, RetargetNearest looks for a Kind 1 actor. A
                    // boss that is not Kind 0 ends the tick. A Kind 0 boss gets a skill shot and a
                    // pending hint, after which the Kind 1 check below returns as well.
                    if (target == null || target.IsOutOfRange() || target.Kind != 1 || target.IsLeaving || target.HitPoints <= 1) {
                        RetargetNearest();
                        if (GameScreen.ActiveBoss != null) {
                            if (GameScreen.ActiveBoss.Kind != 0) {
                                return;
                            }
                            GameScreen.FireSkillShot(-116, 0, GameScreen.ActiveBoss.PositionX, GameScreen.ActiveBoss.PositionY, GameScreen.ActiveBoss.Identifier, GameScreen.ActiveBoss.Kind, 0, null);
                            GameScreen3.HasPendingHint = true;
                        }
                    }
                    target = GameScreen.ActiveBoss;
                    if (target == null || target.Kind != 1) {
                        return;
                    }
                }
            }
            // i runs from 1 to count-1, so slot = (i + LastAttemptIndex) % 6 starts just after the
            // last slot used and skips that slot. For example, with LastAttemptIndex 4 the order
            // is 5, 0, 1, 2, 3.
            for (int count = ActionSlots[1].Length, i = 1; i < count; i++) {
                int slot = (i + LastAttemptIndex) % count;
                // With singleTry, only slot LastAttemptIndex % count is tried and LastAttemptIndex
                // is set to 7. The loop breaks after that single attempt whether or not it
                // succeeds.
                if (singleTry) {
                    slot = LastAttemptIndex % count;
                    LastAttemptIndex = 7;
                }
                Occupant occupant = ActionSlots[ActiveGroup][slot];
                if (occupant.Link != null && FrameSprite.GetOrCreateSprite02(occupant.Link.IconId).IsNotVisible()) {
                    SkillInfo skill = SkillInfo.FindSkillById(occupant.Link.Id);
                    // A slot is used only if its skill exists, its Level5 is not 7 and the
                    // speed-scaled Attack fits in ScoreBudget. The use is timestamped in
                    // lastRetargetTick, which the entry gate reads.
                    if (skill != null && skill.Level5 != 7 && ScaleForSpeed(skill.Attack) <= ScoreBudget) {
                        GameScreen.ActiveBoss.UseSlot(slot);
                        lastRetargetTick = GameClient.LastServerTime;
                        if (singleTry) {
                            break;
                        }
                        LastAttemptIndex = slot + 0;
                        return;
                    }
                }
                if (singleTry) {
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Cancels any running behavior first so it cannot overlap the hit. It then builds a one-entry
    /// target list pointing at this actor, with HitPoints in the middle position component, and
    /// applies the status through ApplyMove.
    /// </summary>
    public override void SpawnHitEffect(sbyte effectKind, short effectId, short duration) {
        if (ActiveBehavior != null) {
            ActiveBehavior.Cancel();
        }
        ObjectList targets = new ObjectList();
        Point3D point = new Point3D(Identifier, Kind);
        point.CopyPosition(0, HitPoints, 0);
        targets.PushBack(point);
        SpawnInfo info = new SpawnInfo(-1, effectId);
        info.ApplyStatus(effectKind, effectId, duration);
        ApplyMove(info, targets);
    }
    /// <summary>
    /// Returns true as soon as any effect has priority 1 or 8, or any non-null animation is Kind 1.
    /// It returns false only after both lists are fully checked.
    /// </summary>
    public bool AnyPowerActive() {
        for (int i = 0; i < Effects.CountNullSafe(); i++) {
            BattleEffect effect = (BattleEffect) Effects.LookupAt(i);
            if (effect.Priority == 1 || effect.Priority == 8) {
                return true;
            }
        }
        for (int j = 0; j < Animations.CountNullSafe(); j++) {
            SpriteAnimation animation = (SpriteAnimation) Animations.LookupAt(j);
            if (animation != null && animation.Kind == 1) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Gives ChooseTarget's ordering, where higher wins regardless of distance: Kind 2 ranks 3,
    /// Kinds 3 and 4 rank 2, Kind 1 ranks 1, Kind 0 ranks 0, and any other Kind ranks -1.
    /// </summary>
    private int GetRank(int kind) {
        int rank = -1;
        switch (kind) {
        case 0:
            rank = 0;
            break;
        case 1:
            rank = 1;
            break;
        case 2:
            rank = 3;
            break;
        case 3:
        case 4:
            rank = 2;
            break;
        }
        return rank;
    }
    /// <summary>
    /// While ElapsedTicks2 is above TargetTicks, this sets the shake and header values. The first
    /// call computes a per-call step from the excess, and later calls apply that step until the
    /// value is clamped back to TargetTicks.
    /// </summary>
    public void UpdateModeClock() {
        if (ElapsedTicks2 > TargetTicks) {
            GameScreen3.ShakeDelay = -13;
            GameScreen3.HeaderY = 1;
            if (ChaseBaseTime == 0L) {
                CarryTime = 1L;
                // Integer division truncates toward zero: an excess of 470 gives -10, and an
                // excess of 6000 gives -127, which is below -126 and is replaced by 95 before
                // returning.
                ChaseBaseTime = (ElapsedTicks2 - TargetTicks) / -47L;
                if (ChaseBaseTime < -126L) {
                    ChaseBaseTime = 95L;
                    return;
                }
            } else {
                ElapsedTicks2 -= ChaseBaseTime;
                // Once the value reaches or passes the target, it is pinned to TargetTicks and the
                // step becomes 1, so the next call takes the branch that resets everything.
                if (ElapsedTicks2 <= TargetTicks) {
                    ElapsedTicks2 = TargetTicks;
                    ChaseBaseTime = 1L;
                    CarryTime = 1L;
                }
            }
        } else {
            ElapsedTicks2 = TargetTicks;
            ChaseBaseTime = 0L;
            CarryTime = 1L;
        }
    }
    /// <summary>
    /// Drops one charge per call once more than FarDistance has passed since LastChargeTick. The
    /// tick then moves forward by 1000 rather than to the current time, so a long gap is worked off
    /// over several calls. With FarDistance 500 and a gap of 3200, the calls drop charges at gaps
    /// of 3200, 2200 and 1200, then stop at 200.
    /// </summary>
    public override void DecayCharges() {
        if (Charges > 0 && GameClient.LastServerTime - LastChargeTick > FarDistance) {
            Charges--;
            LastChargeTick += 1000L;
        }
    }
    /// <summary>
    /// Both directions start at 2, so UpdateMovement2 sees no lane change on its first frame.
    /// </summary>
    public int CurrentDirection = 2;
    public int PreviousDirection = 2;
    private int[] CooldownTicks2 = new int[] {-1, -1, -1, -1};
}
