public partial class BattleStage : ActorBase2
{
    /// <summary>
    /// Prepares this stage for its effect kind and reports whether it stays in play. It first
    /// requires a living Target, and for most kinds a living Target2. It sets the shared fields
    /// Leader, Score and SoundEnabled that the setup cases read. It then runs the setup chosen by
    /// Priority. Afterwards, when the player is the target, it marks or pushes the actors listed in
    /// LastCollision, and it resolves hits unless IsFlipped is set. It returns false when the
    /// targets are invalid, or when hit resolution leaves LastCollision empty; every other path
    /// returns true.
    /// </summary>
    public override bool CanLeave()
    {
        // Priorities 4017 to 4020 are the four single-handler cases near the end of the switch.
        // Unlike the other kinds, this group and the next one are allowed to run without a second
        // target.
        bool isSuper = (this.Priority >= 4017 && this.Priority <= 4020);
        // Priorities 4024 to 4029 are the three paired cases dispatched to Setup2, Initialize9 and
        // ResetState2.
        bool isCombo = (this.Priority >= 4024 && this.Priority <= 4029);
        // No kind can proceed without a living primary target. The check runs before any field is
        // written, so a rejected call leaves the stage unchanged.
        if (this.Target == null || this.Target.IsDead)
        {
            return(false);
        }
        // Every kind outside the two ranges above also needs a living Target2, because many cases
        // read Target2's position directly.
        if (!isSuper && !isCombo && (this.Target2 == null || this.Target2.IsDead))
        {
            return(false);
        }
        // For the two exempt ranges, a null Target2 is replaced by Target, so later code that
        // reads Target2 gets the primary target instead. A Target2 that is present but dead is
        // kept as it is.
        if ((isSuper || isCombo) && this.Target2 == null)
        {
            this.Target2 = this.Target;
        }
        // SoundEnabled is only ever switched on here, never off, so a value set on an earlier call
        // remains. It is set whenever the player is the target, and otherwise only when
        // TrigLookup.RandomWithSign(3) returns 0.
        if (object.ReferenceEquals(this.Target, GameScreen.Player) || TrigLookup.RandomWithSign(3) == 0)
        {
            this.SoundEnabled = true;
        }
        // Leader always equals Target from here on. Cases that read Leader.PositionY, or that pass
        // Leader to FireAimedShot, therefore use the primary target.
        this.Leader = this.Target;
        // Score works as a horizontal sign: -1 by default and 1 when Mode is 2. Cases multiply
        // offsets by it. For example, X += Score * 30 moves 30 to the left at Score -1 and 30 to
        // the right at Score 1.
        this.Score = -1;
        // On low graphics, effects aimed at anyone other than the player can be dropped before any
        // setup runs.
        if (GameClient.IsLowGraphics && !object.ReferenceEquals(this.Target, GameScreen.Player))
        {
            // A target more than 120 units from the player is too far away. The stage resets and
            // reports true, which skips the switch, the push pass and ResolveHits.
            if (Actor3.Distance(GameScreen.Player.PositionX, GameScreen.Player.PositionY, this.Target.PositionX, this.Target.PositionY) > 120)
            {
                this.OnReset();
                return(true);
            }
            // On channel 0 the effect is also dropped when GameScreen.CommandQueue holds more than
            // 30 entries, with the same reset and early true.
            if (GameLauncher.DefaultChannel == 0 && GameScreen.CommandQueue.CountNullSafe() > 30)
            {
                this.OnReset();
                return(true);
            }
        }
        // Score is derived from Mode as it stands here. Cases that later change Mode, such as 83
        // or 180, do not recompute Score. Case 200 does recompute it itself.
        if (this.Mode == 2)
        {
            this.Score = 1;
        }
        // Each Priority value picks one setup. Most cases call a dedicated initializer. Others set
        // StepLimit, sprites (Sprite, Shadow, Icon, Overlay, Glyph), Tolerance and position
        // inline. Cases that end with break continue into the player push pass and ResolveHits
        // below; cases 46, 165, 17 and 166 return true and skip both.
        switch (this.Priority)
        {
            // Values that share a case label get identical setup. Where a shared case needs a
            // difference, it tests Priority inside the case, as 180/212 and 134/135 do.
            case 1998:
            case 1999:
                this.ConfigureHitboxes();
                break;
            case 0:
                this.InitializeFinalStage();
                break;
            case 1:
            case 37:
                this.ConfigurePhase();
                break;
            case 47:
            case 48:
                this.ResetToPlayer();
                break;
            case 154:
                this.ConfigureChargeAttack();
                break;
            case 155:
                this.StartRound();
                break;
            case 7:
                this.EnterStage();
                break;
            case 141:
                this.ShiftToSide();
                break;
            case 142:
                this.InitTargetedVolley();
                break;
            case 57:
            case 64:
            case 66:
            case 206:
            case 207:
                this.SetupFinalPhase();
                break;
            case 127:
            case 193:
            case 225:
            case 302:
                this.InitializeByStage();
                break;
            case 502:
                this.InitLevelOne();
                break;
            case 58:
                this.InitializeStageOne();
                break;
            case 159:
                this.FireProjectile();
                break;
            case 126:
            case 192:
                this.StartDescent();
                break;
            case 224:
            case 301:
                this.InitializeStage4();
                break;
            case 501:
                this.InitializeFormation();
                break;
            case 9:
            case 53:
            case 163:
                this.FireAimedShot();
                break;
            case 63:
            case 190:
            case 222:
            case 312:
                this.StartTransition();
                break;
            case 512:
                this.Initialize();
                break;
            // StepLimit is assigned before PrepareLanding is called, so any use of StepLimit
            // inside that call sees 15. Case 139 uses the same call with 20.
            case 11:
                this.StepLimit = 15;
                this.PrepareLanding();
                break;
            case 139:
                this.StepLimit = 20;
                this.PrepareLanding();
                break;
            // Same pattern with BeginSpecial, which is called with StepLimit already set to 40.
            case 140:
                this.StepLimit = 40;
                this.BeginSpecial();
                break;
            case 12:
            case 49:
            case 50:
            case 188:
            case 220:
            case 293:
                this.FireBurst();
                break;
            case 493:
                this.FireWeapon();
                break;
            case 266:
                this.SpawnTripleShot();
                break;
            case 276:
            case 277:
                this.Initialize3();
                break;
            case 278:
            case 279:
                this.SpawnWave2();
                break;
            case 267:
                this.StartStage();
                break;
            case 268:
            case 269:
                this.EnterSecondPhase();
                break;
            // These values need no setup beyond a step count of 9.
            case 14:
            case 44:
                this.StepLimit = 9;
                break;
            case 15:
            case 38:
                this.SetStageLength();
                break;
            case 16:
            case 51:
                this.StartChargeUp();
                break;
            case 52:
            case 189:
            case 221:
            case 311:
                this.InitBurst();
                break;
            case 511:
                this.EnterStage2();
                break;
            case 19:
                this.InitializeOpeningPhase();
                break;
            // As with 11 and 139, StepLimit is set before FollowTarget runs: 15 here and 20 for
            // case 43.
            case 42:
                this.StepLimit = 15;
                this.FollowTarget();
                break;
            case 43:
                this.StepLimit = 20;
                this.FollowTarget();
                break;
            // Four kinds that only need a step count of 8.
            case 21:
            case 33:
            case 79:
            case 176:
                this.StepLimit = 8;
                break;
            case 34:
            case 35:
                this.ResetForRespawn();
                break;
            case 41:
                this.SetDeadline();
                break;
            case 29:
                this.InitializeChase();
                break;
            case 31:
            case 55:
            case 56:
            case 191:
            case 223:
            case 313:
                this.InitializeStage();
                break;
            case 513:
                this.EnterPhaseTwo();
                break;
            // This case runs its setup and then returns true at once. That bypasses the player
            // push pass and ResolveHits even though IsFlipped is also set.
            case 46:
                this.StartAttackByLevel();
                // The target's destination is pinned to its current position, which stops any
                // pending move toward an earlier destination.
                this.Target.TargetX = this.Target.PositionX;
                this.Target.TargetY = this.Target.PositionY;
                // PendingAction is overwritten with -1 only when it already holds a value; a null
                // PendingAction stays null.
                if (this.Target.PendingAction != null)
                {
                    this.Target.PendingAction = -1;
                }
                // FireAimedShot here takes an extra argument (500) compared with the six-argument
                // calls in cases such as 23 or 401, so two overloads are in use across this
                // switch.
                GameScreen.FireAimedShot(85, 0, this.X, this.Y, 500, this.Mode, this.Leader);
                this.IsFlipped = true;
                this.StepLimit = 1;
                return(true);
            case 67:
            case 68:
            case 69:
            case 194:
            case 226:
                this.ConfigureBigAttack();
                break;
            case 303:
                this.StartFinalStage();
                break;
            case 503:
                this.SetupIntro();
                break;
            case 164:
            case 227:
                this.BeginStage();
                break;
            case 30:
                this.SetupDodgeMove();
                break;
            case 71:
            case 145:
            case 146:
            case 147:
            case 148:
                this.ChooseFrames();
                break;
            case 72:
            case 92:
                this.ShiftAside();
                break;
            case 73:
            case 74:
                this.SetupLaunch();
                break;
            case 75:
                this.ResetPosition();
                break;
            case 76:
                this.Retreat();
                break;
            case 77:
                this.BeginEncounter();
                break;
            case 81:
            case 143:
            case 149:
                this.ConfigureLaunch();
                break;
            case 82:
            case 144:
                this.InitMove();
                break;
            case 156:
                this.StepLimit = 33;
                break;
            // Mode follows the target's facing: facing 0 gives Mode 0, any other facing gives Mode
            // 2. Score keeps the sign computed before the switch from the old Mode.
            case 83:
                this.StepLimit = 16;
                if (this.Target.FacingDirection == 0)
                {
                    this.Mode = 0;
                }
                else {
                    this.Mode = 2;
                }
                break;
            // Shares the facing-to-Mode rule with 83, using 20 steps. Only 212 also swaps in a
            // different Sprite.
            case 180:
            case 212:
                this.StepLimit = 20;
                if (this.Target.FacingDirection == 0)
                {
                    this.Mode = 0;
                }
                else {
                    this.Mode = 2;
                }
                // Priority is tested again inside the case because 180 and 212 share one label but
                // differ in sprite.
                if (this.Priority == 212)
                {
                    this.Sprite = new TileSheet(61, 24, 30);
                }
                break;
            // Facing-to-Mode rule with 15 steps and the same replacement sprite as 212.
            case 271:
                this.StepLimit = 15;
                if (this.Target.FacingDirection == 0)
                {
                    this.Mode = 0;
                }
                else {
                    this.Mode = 2;
                }
                this.Sprite = new TileSheet(61, 24, 30);
                break;
            // Same as 271 but with 21 steps.
            case 471:
                this.StepLimit = 21;
                if (this.Target.FacingDirection == 0)
                {
                    this.Mode = 0;
                }
                else {
                    this.Mode = 2;
                }
                this.Sprite = new TileSheet(61, 24, 30);
                break;
            // Step count and a two-argument TileSheet only; position and Mode are left as they
            // are.
            case 274:
            case 275:
                this.StepLimit = 15;
                this.Sprite = new TileSheet(431, 2);
                break;
            case 160:
                this.ResetToTarget();
                break;
            case 84:
            case 181:
            case 213:
            case 272:
                this.InitializeAttackPhase();
                break;
            case 472:
                this.SetupPhaseTwo();
                break;
            case 85:
            case 182:
            case 214:
            case 273:
                this.Initialize7();
                break;
            case 473:
                this.ResetAnimations();
                break;
            case 157:
                this.ConfigureStage();
                break;
            case 86:
            case 183:
            case 215:
                this.Initialize6();
                break;
            case 281:
                this.InitializeStage2();
                break;
            case 481:
                this.StartBossPhase();
                break;
            case 87:
            case 184:
            case 216:
                this.InitializeBossPhase();
                break;
            // The sound effect plays only when SoundEnabled was set above, that is for the
            // player's target or the random pick. The aimed shot fires either way.
            case 282:
                this.StepLimit = 34;
                this.Tolerance = 12;
                this.Sprite = new TileSheet(413, 91, 73);
                if (this.SoundEnabled)
                {
                    AudioManager.PlayEffectSlotShifted(8, AudioManager.MusicVolume);
                }
                GameScreen.FireAimedShot(30, 0, this.X, this.Y, 300, this.Mode, this.Leader);
                this.Shadow = new TileSheet(415, 3);
                break;
            // Extends the 282 setup with a 42-step scripted path and two mirrored side effects.
            case 482:
            {
                this.StepLimit = 42;
                this.Tolerance = 12;
                this.Sprite = new TileSheet(413, 91, 73);
                // Path and Waypoints both have 42 entries, the same as StepLimit.
                this.Path = new int[] {-2, -2, -2, -2, -2, -2, 0, 1, 2, -1, -1, -2, -2, -2, -2, 0, 1, 2, -1, -1, -2, -2, -2, -2, 0, 1, 2, -1, -1, -2, -2, -2, -2, 0, 1, 2, -1, -1, -2, -2, -2, -2};
                this.Shadow = new TileSheet(440, 12);
                this.Waypoints = new int[] {0, 0, 1, 1, 2, 2, -1, -1, -1, 3, 3, 4, 4, 5, 5, -1, -1, -1, 6, -1, 7, -1, 8, 8, -1, -1, -1, 9, -1, 10, -1, 11, 11, -1, -1, -1, 9, -1, 10, -1, 11, 11};
                // anchorX sits 30 units to the side chosen by Score, so offsetX is 30 * Score.
                // With Score -1, anchorX = X - 30 and offsetX = -30.
                this.anchorX = this.X + 30 * this.Score;
                int offsetX = this.anchorX - this.X;
                int offsetY = 0;
                // Two effects start at the same point, one third of the target's Size above Y. One
                // gets offsetX and the other -offsetX, so with Score 1 they head +30 and -30 and
                // mirror each other.
                this.Effects.PushBack(this.ComputeFractionF(offsetX, offsetY, new SteeringAgent(), this.X, this.Y - this.Target.Size / 3, this.ClipLeft, this.ClipTop));
                this.Effects.PushBack(this.ComputeFractionF( - offsetX, offsetY, new SteeringAgent(), this.X, this.Y - this.Target.Size / 3, this.ClipLeft, this.ClipTop));
                if (this.SoundEnabled)
                {
                    AudioManager.PlayEffectSlotShifted(8, AudioManager.MusicVolume);
                }
                GameScreen.FireAimedShot(30, 0, this.X, this.Y, 300, this.Mode, this.Leader);
                break;
            }
            case 161:
                this.InitializeStage3();
                break;
            case 88:
                // The shot starts 30 above the stage's own Y instead of being aligned to the
                // target's size.
                GameScreen.FireAimedShot(30, 0, this.X, this.Y - 30, 300, this.Mode, this.Leader);
                this.StepLimit = 8;
                this.PlaySound(3);
                break;
            case 89:
                this.FireOpeningVolley();
                break;
            case 90:
            case 91:
                this.StepLimit = 1;
                break;
            case 93:
                // ClipTop takes Target2's Y. For most kinds the check at the top guarantees
                // Target2 is non-null here.
                this.ClipTop = this.Target2.PositionY;
                this.StepLimit = 32;
                this.Sprite = new TileSheet(8, 40, 47, 40, 47);
                break;
            case 94:
                this.EnterStage3();
                break;
            case 95:
                this.StartMoveOut();
                break;
            case 96:
                this.InitializeForLevel();
                break;
            case 97:
                this.ShiftLane();
                break;
            case 22:
            case 98:
                this.InitSecondaryStage();
                break;
            case 248:
            case 255:
                this.ConfigureRetreatPhase();
                break;
            case 99:
                this.ConfigureShortAttack();
                break;
            case 100:
                this.EnterRetreat();
                break;
            case 101:
                this.InitSweepStage();
                break;
            case 102:
                this.Prepare();
                break;
            case 103:
                this.InitializeStageThree();
                break;
            case 104:
                this.Initialize8();
                break;
            case 105:
                this.StartSlideIn();
                break;
            case 106:
                this.SpawnTwinPods();
                break;
            case 65:
            case 70:
            case 107:
                this.InitializeStage5();
                break;
            case 108:
                this.SpawnSideRaiders();
                break;
            case 109:
                this.ConfigureSidestep();
                break;
            case 110:
                this.InitializeStageFour();
                break;
            case 111:
                this.SetupShotOffsets();
                break;
            case 112:
                // Direction 2 and a 20-unit shift toward the side given by Mode: Mode 0 moves left
                // by 20, any other Mode moves right by 20.
                this.Direction = 2;
                this.Sprite = new TileSheet(140, 70, 70);
                if (this.Mode == 0)
                {
                    this.X -= 20;
                }
                else {
                    this.X += 20;
                }
                this.StepLimit = 15;
                break;
            // Same shift as 112 with a different sprite sheet.
            case 270:
                this.Direction = 2;
                this.Sprite = new TileSheet(427, 4);
                if (this.Mode == 0)
                {
                    this.X -= 20;
                }
                else {
                    this.X += 20;
                }
                this.StepLimit = 15;
                break;
            case 113:
            case 150:
            case 151:
            case 152:
            case 153:
                this.ConfigureAttack();
                break;
            case 114:
                this.ApplyDash();
                break;
            case 115:
                this.InitializeTurret();
                break;
            case 116:
                this.EnterPhaseOne();
                break;
            case 117:
                this.InitializeTransitionPhase();
                break;
            case 118:
                this.ResetOrSpawnTargets();
                break;
            case 119:
                this.LoadSprites();
                break;
            case 120:
                this.InitializeSerpentBoss();
                break;
            case 121:
                this.FireBeam();
                break;
            case 122:
                this.Setup();
                break;
            case 123:
            case 185:
            case 217:
            case 283:
                this.ConfigureUnit();
                break;
            case 483:
                this.InitializeStage6();
                break;
            case 158:
            case 177:
                this.ShowTitleCard();
                break;
            case 124:
            case 186:
            case 218:
                this.InitializeStageTwo();
                break;
            case 162:
                this.ShowHitFlash();
                break;
            case 125:
            case 187:
                this.StartLevel();
                break;
            case 78:
            case 131:
                this.StepLimit = 6;
                break;
            case 128:
            case 132:
                this.StepLimit = 10;
                break;
            // Fixed sprite and shadow with a wider Tolerance of 18 and 15 steps.
            case 133:
                this.Sprite = new TileSheet(193, 25, 15);
                this.Shadow = new TileSheet(68, 28, 44);
                this.StepLimit = 15;
                this.Tolerance = 18;
                break;
            // 134 and 135 share Sprite, Shadow and Icon. Only 135 adds an Overlay, so 134 keeps
            // whatever Overlay it already had.
            case 134:
            case 135:
                this.Sprite = new TileSheet(193, 25, 15);
                this.Shadow = new TileSheet(68, 28, 44);
                this.Icon = new TileSheet(194, 48, 34, 1);
                if (this.Priority == 135)
                {
                    this.Overlay = new TileSheet(30, 38, 38);
                }
                this.StepLimit = 20;
                this.Tolerance = 18;
                break;
            // Both 136 and 137/138 snap Y to the target's Y; they differ only in step count.
            case 136:
                this.Sprite = new TileSheet(183, 20, 54);
                this.Shadow = new TileSheet(8, 40, 47, 40, 47);
                this.StepLimit = 15;
                this.Y = this.Target.PositionY;
                break;
            case 137:
            case 138:
                this.Sprite = new TileSheet(183, 20, 54);
                this.Shadow = new TileSheet(8, 40, 47, 40, 47);
                this.StepLimit = 20;
                this.Y = this.Target.PositionY;
                break;
            case 2:
            case 228:
            case 259:
            case 260:
            case 261:
                this.ConfigureAnimations();
                break;
            case 3:
            case 229:
            case 262:
            case 263:
            case 264:
                this.SetupStage();
                break;
            case 4:
            case 230:
                this.InitStage();
                break;
            case 5:
            case 231:
                this.InitializeBossStage();
                break;
            case 6:
            case 232:
                this.LoadLevelData();
                break;
            case 10:
            case 234:
                this.LoadPhaseSprites();
                break;
            case 13:
            case 258:
                this.InitLevelTwo();
                break;
            // Starts at the target's position and aims at a point 200 to the right and 30 above,
            // with a random vertical spread.
            case 280:
            {
                this.Sprite = new TileSheet(LoadedImage.LoadImageFromText("/eff/khungthanh.png"), 1);
                this.Shadow = new TileSheet(LoadedImage.LoadImageFromText("/eff/ball.png"), 4);
                this.X = this.Target.PositionX;
                this.Y = this.Target.PositionY;
                // ClipLeft and ClipTop store the destination, so distanceX is always 200.
                this.ClipLeft = this.X + 200;
                this.ClipTop = this.Y - 30;
                this.DeltaX = 5;
                this.DeltaY = -1;
                this.Tolerance = 10;
                int distanceX = this.ClipLeft - this.X;
                // distanceY is -30 minus TrigLookup.RandomWithSign(20). A draw of 5, for example,
                // gives -35.
                int distanceY = this.ClipTop - this.Y - TrigLookup.RandomWithSign(20);
                // ComputeFractionK receives the two distances and null in place of the
                // SteeringAgent that case 482 passes to ComputeFractionF.
                this.ComputeFractionK(distanceX, distanceY, null);
                this.StepLimit = 40;
                // This case also changes the target's own Mode, setting it to 2.
                this.Target.Mode = 2;
                break;
            }
            case 18:
                this.Initialize4();
                break;
            case 24:
            case 80:
                this.StepLimit = 14;
                break;
            case 129:
            case 130:
                this.StepLimit = 16;
                break;
            // StartAttackByLevel runs twice: once with the Mode left from before, and again after
            // Mode is taken from the target's facing. Two identical aimed shots with value 900
            // follow.
            case 165:
                this.StartAttackByLevel();
                this.IsFlipped = true;
                this.Mode = Target.FacingDirection;
                this.StartAttackByLevel();
                GameScreen.FireAimedShot(85, 0, this.X, this.Y, 900, this.Mode, this.Leader);
                GameScreen.FireAimedShot(85, 0, this.X, this.Y, 900, this.Mode, this.Leader);
                // Y snaps to the target and the target's destination is pinned to where it stands,
                // as in case 46.
                this.Y = this.Target.PositionY;
                this.Target.TargetX = this.Target.PositionX;
                this.Target.TargetY = this.Target.PositionY;
                this.Sprite = new TileSheet(101, 40, 47);
                this.StepLimit = 40;
                // Like 46, this returns before the push pass and ResolveHits.
                return(true);
            // A single-call version of 165. Mode is set from facing before StartAttackByLevel,
            // with 20 steps, and it also returns early.
            case 17:
            case 166:
                this.IsFlipped = true;
                this.Mode = Target.FacingDirection;
                this.StartAttackByLevel();
                this.Y = this.Target.PositionY;
                this.Target.TargetX = this.Target.PositionX;
                this.Target.TargetY = this.Target.PositionY;
                this.Sprite = new TileSheet(101, 40, 47);
                this.StepLimit = 20;
                return(true);
            // The shot is aimed half the target's Size above its feet, and the stage itself then
            // sits 20 below the target's Y.
            case 20:
                this.StepLimit = 24;
                this.Delay = -1;
                this.Sprite = new TileSheet(171, 153, 84, 100, 54);
                GameScreen.FireAimedShot(30, 0, this.X, this.Target.PositionY - this.Target.Size / 2, 600, this.Mode, this.Leader);
                this.Y = this.Target.PositionY + 20;
                break;
            // A short projectile launched 5 above and 10 to the Mode side of its spawn point,
            // toward the ClipLeft/ClipTop point.
            case 23:
            {
                this.StepLimit = 3;
                this.Sprite = new TileSheet(20, 10, 10);
                this.Tolerance = 18;
                this.Y -= 5;
                // Mode 0 moves X left by 10, any other Mode moves it right by 10, matching the
                // 20-unit rule in 112.
                if (this.Mode == 0)
                {
                    this.X -= 10;
                }
                else {
                    this.X += 10;
                }
                // The distances are measured after the offset is applied, so the path starts from
                // the shifted point.
                int distanceX = this.ClipLeft - this.X;
                int distanceY = this.ClipTop - this.Y;
                this.ComputeFractionK(distanceX, distanceY, null);
                GameScreen.FireAimedShot(3, 0, this.X, this.Y, this.Mode, this.Leader);
                // SavedDuration records StepLimit before the floor below is applied. If StepLimit
                // is still 3 here, SavedDuration keeps 3 while StepLimit rises to 5.
                this.SavedDuration = this.StepLimit;
                // StepLimit never ends this case below 5.
                if (this.StepLimit < 5)
                {
                    this.StepLimit = 5;
                }
                break;
            }
            case 25:
            case 235:
                this.StartStage2();
                break;
            // StartAttackByLevel is called only when SoundEnabled is set, so for non-player
            // targets it depends on the random pick at the top.
            case 26:
            case 236:
                this.SetRandomFlag(10, 5, 10, true);
                this.StepLimit = 20;
                this.Sprite = new TileSheet(99, 32, 32);
                this.Y = this.Target.PositionY;
                if (this.SoundEnabled)
                {
                    this.StartAttackByLevel();
                }
                break;
            case 27:
                this.FireAimedShot2();
                break;
            case 28:
                this.AimAtPlayerAttack();
                break;
            case 32:
                this.Initialize2();
                break;
            case 36:
                this.ResetForSpawn();
                break;
            case 39:
                this.ConfigureSideRush();
                break;
            case 40:
                this.ResetPosition2();
                break;
            case 45:
                this.InitIntro();
                break;
            case 54:
                this.InitializeFrames();
                break;
            case 59:
            case 60:
                this.InitializeSprites();
                break;
            case 61:
                this.PrepareFireAnimation();
                break;
            case 62:
                this.InitializeBoss();
                break;
            case 167:
                // Loads five sheets and records the starting point in anchorX/anchorY, 10 below
                // the target's Y.
                this.Sprite = new TileSheet(152, 25, 21);
                this.Shadow = new TileSheet(201, 64, 50, 45, 35);
                this.Icon = new TileSheet(217, 39, 18);
                this.Overlay = new TileSheet(92, 64, 126, 45, 89, 1);
                this.Glyph = new TileSheet(218, 64, 64);
                this.X = this.Target.PositionX;
                this.Y = this.Target.PositionY + 10;
                this.StepLimit = 30;
                this.anchorX = this.X;
                this.anchorY = this.Y;
                this.Delay = -1;
                break;
            // Uses the same image for Sprite and Shadow, with a very large Tolerance of 16000.
            case -1:
                this.StepLimit = 60;
                this.Sprite = new TileSheet(LoadedImage.LoadImageFromText("/eff/n1.png"), 14, 15);
                this.Shadow = new TileSheet(LoadedImage.LoadImageFromText("/eff/n1.png"), 14, 15);
                this.Tolerance = 16000;
                // InitVelocity runs first, so Friction is looked up from whatever Angle holds
                // after that call.
                this.InitVelocity();
                this.Friction = this.LookupSpriteIndexB(this.Angle);
                break;
            // Placed on Target2 with an effect, two aimed shots and a screen shake. OnReset is
            // called, but the case still breaks, so the push pass and ResolveHits below still run.
            case 401:
                this.Delay = 1;
                this.X = this.Target2.PositionX;
                this.Y = this.Target2.PositionY;
                GameScreen.AddEffect(4, this.X, this.Y);
                GameScreen.FireAimedShot(63, 0, this.X, this.Y, this.Mode, this.Leader);
                GameScreen.FireAimedShot(110, 0, this.X, this.Y, this.Mode, this.Leader);
                // ShakeTicks is overwritten rather than added to, so the most recent shake request
                // wins.
                TileMap.ShakeTicks = TrigLookup.RandomWithSign(1, 5);
                this.OnReset();
                break;
            // Identical to 401 except that it adds effect 8 instead of effect 4.
            case 403:
                this.Delay = 1;
                this.X = this.Target2.PositionX;
                this.Y = this.Target2.PositionY;
                GameScreen.AddEffect(8, this.X, this.Y);
                GameScreen.FireAimedShot(63, 0, this.X, this.Y, this.Mode, this.Leader);
                GameScreen.FireAimedShot(110, 0, this.X, this.Y, this.Mode, this.Leader);
                TileMap.ShakeTicks = TrigLookup.RandomWithSign(1, 5);
                this.OnReset();
                break;
            case 810:
                this.InitializeBoss2();
                break;
            case 811:
                this.HandlePlayerDeath();
                break;
            // For each collision point that resolves to a live actor: add an effect at it, shake
            // the screen, fire a shot and append a marker sprite to Effects. Null points and
            // unknown actors are skipped.
            case 400:
                for (int i = 0; i < this.LastCollision.CountNullSafe(); i = i + 1)
                {
                    Point3D point = (Point3D)this.LastCollision.LookupAt(i);
                    if (point != null)
                    {
                        // Actors are looked up by the point's Identifier and Level, and either
                        // lookup can return null.
                        Actor3 actor = Actor3.Find(point.Identifier, point.Level);
                        if (actor != null)
                        {
                            GameScreen.AddEffect(2, actor.PositionX, actor.PositionY);
                            // Each hit actor resets ShakeTicks to a new random value, so only the
                            // last draw remains.
                            TileMap.ShakeTicks = TrigLookup.RandomWithSign(6, 20);
                            GameScreen.FireAimedShot(112, 0, actor.PositionX, actor.PositionY, this.Mode, this.Leader);
                            // Markers are appended to the existing Effects list, so entries from
                            // earlier setup are kept alongside them.
                            this.Effects.PushBack(new SpriteObject(actor.PositionX, actor.PositionY));
                        }
                    }
                }
                break;
            // Same per-actor pass as 400, but Effects is emptied first so it holds only this
            // call's markers. Phase 4, a sprite and timings follow.
            case 402:
                this.Effects = new ObjectList();
                for (int i = 0; i < this.LastCollision.CountNullSafe(); i = i + 1)
                {
                    Point3D point = (Point3D)this.LastCollision.LookupAt(i);
                    if (point != null)
                    {
                        Actor3 actor = Actor3.Find(point.Identifier, point.Level);
                        if (actor != null)
                        {
                            GameScreen.AddEffect(2, actor.PositionX, actor.PositionY);
                            TileMap.ShakeTicks = TrigLookup.RandomWithSign(6, 20);
                            GameScreen.FireAimedShot(112, 0, actor.PositionX, actor.PositionY, this.Mode, this.Leader);
                            this.Effects.PushBack(new SpriteObject(actor.PositionX, actor.PositionY));
                        }
                    }
                }
                this.Phase = 4;
                // Phase is set to 4 before the TileSheet is built, because the sheet takes Phase
                // as its last argument.
                this.Sprite = new TileSheet(32, 45, 45, (sbyte)5, this.Phase);
                this.StepLimit = 30;
                this.Tolerance = 12;
                this.Y = this.Target.PositionY;
                break;
            // Loads five sheets, starts on Target2, and fixes anchorY at the absolute value 240
            // rather than relative to any actor.
            case 169:
            case 237:
                this.Sprite = new TileSheet(240, 30, 73, 1);
                this.Shadow = new TileSheet(241, 40, 27, 2);
                this.Icon = new TileSheet(104, 30, 30);
                this.Overlay = new TileSheet(242, 49, 28, 2);
                this.Glyph = new TileSheet(243, 36, 39);
                this.StepLimit = 33;
                this.X = this.Target2.PositionX;
                this.Y = this.Target2.PositionY;
                this.anchorY = 240;
                break;
            case 170:
            case 238:
                this.Sprite = new TileSheet(244, 20, 37, 3);
                this.Shadow = new TileSheet(152, 25, 21);
                this.Glyph = new TileSheet(243, 36, 39);
                this.Icon = new TileSheet(240, 30, 73, 1);
                this.Overlay = new TileSheet(241, 40, 27, 2);
                this.StepLimit = 43;
                this.Tolerance = 30;
                // HandleMenuChoice runs only when SoundEnabled is set. Cases 249/252 call it
                // unconditionally.
                if (this.SoundEnabled)
                {
                    this.HandleMenuChoice();
                }
                break;
            // Starts on Target2 with four sheets and Tolerance 16.
            case 171:
            case 239:
                this.Y = this.Target2.PositionY;
                this.X = this.Target2.PositionX;
                this.Sprite = new TileSheet(118, 62, 64, 47, 48);
                this.Shadow = new TileSheet(174, 40, 40);
                this.Icon = new TileSheet(247, 49, 28);
                this.Overlay = new TileSheet(254, 30, 40);
                this.Tolerance = 16;
                this.StepLimit = 24;
                break;
            case 172:
            case 240:
                this.StepLimit = 24;
                this.Sprite = new TileSheet(254, 30, 40);
                if (this.SoundEnabled)
                {
                    this.HandleMenuChoice();
                }
                break;
            case 168:
                this.StepLimit = 10;
                this.Sprite = new TileSheet(255, 42, 50, 3);
                this.Y = this.Target.PositionY;
                break;
            case 173:
                this.StepLimit = 8;
                this.Sprite = new TileSheet(257, 15, 51);
                this.Shadow = new TileSheet(3, 30, 50);
                this.Tolerance = 12;
                this.X += this.Score * 30;
                break;
            case 174:
                this.StepLimit = 12;
                this.Sprite = new TileSheet(219, 47, 7);
                this.Tolerance = 7;
                break;
            case 175:
                this.Delay = -1;
                this.StepLimit = 8;
                this.Sprite = new TileSheet(258, 35, 28);
                break;
            case 178:
                this.Sprite = new TileSheet(266, 80, 100, 64, 80, 2);
                this.Shadow = new TileSheet(201, 64, 50, 45, 35);
                this.StepLimit = 35;
                GameScreen.FireAimedShot(30, 0, this.X, this.Target.PositionY - this.Target.Size, 200, this.Mode, this.Leader);
                this.X -= this.Score * 15;
                this.Y = this.Target.PositionY;
                this.Tolerance = 10;
                this.Friction = -1;
                break;
            // The sheet set depends on whether the target currently carries a skill effect with
            // SkillId 2037.
            case 179:
            case 241:
                this.StepLimit = 26;
                // Every entry of ActiveEffects is cast to SkillEffect, so the list is expected to
                // hold only that type.
                if (this.Target.ActiveEffects != null)
                {
                    for (int i = 0; i < this.Target.ActiveEffects.CountNullSafe(); i = i + 1)
                    {
                        if (((SkillEffect)this.Target.ActiveEffects.LookupAt(i)).SkillId == 2037)
                        {
                            this.Sprite = new TileSheet(267, 46, 53);
                            this.Shadow = new TileSheet(270, 80, 47);
                            this.Icon = new TileSheet(271, 130, 80, 3);
                            this.Overlay = new TileSheet(272, 50, 24);
                            if (this.Priority == 241)
                            {
                                this.Glyph = new TileSheet(224, 22, 28);
                            }
                            this.Friction = 1;
                            // This break leaves only the for loop, not the switch, so the Sprite
                            // check and the Priority 241 step below still run.
                            break;
                        }
                    }
                }
                // The fallback sheets apply only when Sprite is still null at this point. A Sprite
                // already set before this call suppresses the fallback even when no 2037 effect
                // was found.
                if (this.Sprite == null)
                {
                    this.Sprite = new TileSheet(10, 40, 47);
                    this.Shadow = new TileSheet(260, 54, 54, 1);
                    this.Friction = 0;
                }
                // Only 241 also sets Lives to 1.
                if (this.Priority == 241)
                {
                    this.Lives = 1;
                }
                break;
            case 195:
                this.Sprite = new TileSheet(238, 30, 73);
                this.Shadow = new TileSheet(195, 40, 27);
                this.StepLimit = 20;
                // The shot starts 20 units opposite the Score side and 5 above the target's
                // mid-height.
                GameScreen.FireAimedShot(30, 0, this.X - this.Score * 20, this.Target.PositionY - this.Target.Size / 2 - 5, 300, this.Mode, this.Leader);
                break;
            case 196:
                this.Sprite = new TileSheet(225, 24, 32);
                this.Shadow = new TileSheet(286, 50, 100);
                this.Icon = new TileSheet(98, 78, 70);
                GameScreen.FireAimedShot(30, 0, this.X, this.Target.PositionY - this.Target.Size / 2, 800, this.Mode, this.Leader);
                this.StepLimit = 25;
                break;
            case 197:
                this.Sprite = new TileSheet(287, 76, 27);
                this.StepLimit = 8;
                this.X += this.Score * 20;
                this.Y -= 10;
                break;
            case 198:
                this.Sprite = new TileSheet(288, 30, 30);
                this.StepLimit = 20;
                this.Tolerance = 12;
                this.X += this.Score * 25;
                break;
            case 199:
                this.Sprite = new TileSheet(291, 47, 48);
                this.StepLimit = 16;
                // Leader was set equal to Target at the top, so this is the target's Y.
                this.Y = this.Leader.PositionY;
                break;
            // Mode is taken from the target's facing. Score is therefore recomputed here, because
            // the value set before the switch came from the old Mode.
            case 200:
                this.Mode = Target.FacingDirection;
                this.Score = -1;
                if (this.Mode == 2)
                {
                    this.Score = 1;
                }
                this.Sprite = new TileSheet(292, 78, 24);
                this.Shadow = new TileSheet(293, 50, 14);
                this.StepLimit = 16;
                this.Tolerance = 10;
                // The target is frozen via CanMove = false. Nothing in this method clears that
                // flag again.
                this.Target.CanMove = false;
                // With facing 2 (Score 1), X moves 30 to the right; otherwise it moves 30 to the
                // left.
                this.X += this.Score * 30;
                this.Y -= 5;
                GameScreen.FireAimedShot(30, 0, this.X, this.Y, 800, this.Mode, this.Leader);
                break;
            case 201:
                this.StepLimit = 16;
                this.Tolerance = 10;
                GameScreen.FireAimedShot(30, 0, this.X, this.Y, 400, this.Mode, this.Leader);
                this.Y = this.Target.PositionY;
                break;
            case 202:
                this.Sprite = new TileSheet(295, 34, 24);
                this.Tolerance = 12;
                GameScreen.FireAimedShot(30, 0, this.X, this.Target.PositionY - this.Target.Size - 10, 400, this.Mode, this.Leader);
                this.StepLimit = 16;
                break;
            case 203:
                this.Sprite = new TileSheet(296, 36, 63);
                this.StepLimit = 16;
                this.Y = this.Leader.PositionY;
                break;
            case 204:
                this.StepLimit = 26;
                this.Shadow = new TileSheet(297, 83, 47);
                this.Icon = new TileSheet(272, 50, 24);
                break;
            case 205:
                this.Sprite = new TileSheet(224, 22, 28);
                this.Shadow = new TileSheet(32, 45, 45);
                this.StepLimit = 60;
                break;
            case 208:
                this.SpawnAimedProjectile();
                break;
            case 250:
                this.SetupIntro2();
                break;
            case 209:
            case 242:
                this.SetUpStageLayout();
                break;
            case 210:
            case 243:
                this.InitBossFight();
                break;
            case 211:
            case 244:
                this.ConfigureSpecialAttack();
                break;
            case 219:
                this.Sprite = new TileSheet(323, 92, 64);
                this.Shadow = new TileSheet(183, 20, 54);
                this.StepLimit = 26;
                GameScreen.FireAimedShot(30, 0, this.X + this.Score * 15, this.Y, 200, this.Mode, this.Leader);
                // The four case groups 219, 292, 492 and 291/491 share sheets, a shot 15 toward
                // the Score side and an anchor at the target. They differ in Path and step count.
                this.Path = new int[] {-1, -1, -1, -1, -1, 0, 0, 1, 1, -1, 2, 2, 2, 4, 4, 5, 5, -1, 6, 6, 7, -1};
                this.anchorX = this.Target.PositionX;
                this.anchorY = this.Target.PositionY;
                break;
            case 292:
                this.Sprite = new TileSheet(323, 92, 64);
                this.Shadow = new TileSheet(183, 20, 54);
                this.StepLimit = 26;
                GameScreen.FireAimedShot(30, 0, this.X + this.Score * 15, this.Y, 200, this.Mode, this.Leader);
                // This Path has 26 entries, equal to StepLimit.
                this.Path = new int[] {4, 4, 5, 5, 4, 4, 5, 5, 4, 4, 5, 5, 6, 6, 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1};
                this.anchorX = this.Target.PositionX;
                this.anchorY = this.Target.PositionY;
                break;
            case 492:
                this.Sprite = new TileSheet(323, 92, 64);
                this.Shadow = new TileSheet(183, 20, 54);
                this.Icon = new TileSheet(468, 6);
                this.StepLimit = 26;
                GameScreen.FireAimedShot(30, 0, this.X + this.Score * 15, this.Y, 200, this.Mode, this.Leader);
                this.Path = new int[] {4, 4, 5, 5, 4, 4, 5, 5, 4, 4, 5, 5, 6, 6, 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1};
                this.anchorX = this.Target.PositionX;
                this.anchorY = this.Target.PositionY;
                break;
            case 291:
                this.Sprite = new TileSheet(323, 92, 64);
                this.Shadow = new TileSheet(183, 20, 54);
                this.StepLimit = 18;
                GameScreen.FireAimedShot(30, 0, this.X + this.Score * 15, this.Y, 200, this.Mode, this.Leader);
                this.Path = new int[] {4, 4, 5, 5, 4, 4, 5, 5, 4, 4, 5, 5, 4, 4, 5, 5, 6, 6, 6, -1};
                this.anchorX = this.Target.PositionX;
                this.anchorY = this.Target.PositionY;
                break;
            case 491:
                this.Sprite = new TileSheet(323, 92, 64);
                this.Icon = new TileSheet(460, 13);
                this.Shadow = new TileSheet(183, 20, 54);
                this.StepLimit = 29;
                GameScreen.FireAimedShot(30, 0, this.X + this.Score * 15, this.Y, 200, this.Mode, this.Leader);
                this.Path = new int[] {4, 4, 5, 5, 4, 4, 5, 5, 4, 4, 5, 5, 4, 4, 5, 5, 6, 6, 6, -1};
                this.anchorX = this.Target.PositionX;
                this.anchorY = this.Target.PositionY;
                break;
            case 233:
                this.Sprite = new TileSheet(107, 50, 54);
                this.StepLimit = 20;
                break;
            case 245:
            case 251:
                this.Sprite = new TileSheet(357, 100, 100, 2);
                this.Shadow = new TileSheet(358, 51, 22);
                this.StepLimit = 22;
                this.X += this.Score * 30;
                // Twelve rows of three values, in four groups keyed by the first value 0 to 3,
                // three rows each. The first row, new int[3], is all zeros.
                this.Offsets = new int[][] {new int[3], new int[] {0, 10, 0}, new int[] {0, 25, 0}, new int[] {1, 0, -15}, new int[] {1, 10, -5}, new int[] {1, 20, 5}, new int[] {2, 10, 0}, new int[] {2, 15, 5}, new int[] {2, 30, 15}, new int[] {3, 0, 0}, new int[] {3, 10, 0}, new int[] {3, 30, 0}};
                break;
            case 249:
            case 252:
                this.Sprite = new TileSheet(357, 100, 100, 2);
                this.Shadow = new TileSheet(359, 64, 64);
                this.Icon = new TileSheet(183, 20, 54);
                this.StepLimit = 22;
                this.X += this.Score * 30;
                this.HandleMenuChoice();
                // Same twelve-row layout as 245/251 but with larger second values, 35, 30 and 40
                // where that table has 25, 20 and 30.
                this.Offsets = new int[][] {new int[3], new int[] {0, 10, 0}, new int[] {0, 35, 0}, new int[] {1, 0, -15}, new int[] {1, 10, -5}, new int[] {1, 30, 5}, new int[] {2, 10, 0}, new int[] {2, 15, 5}, new int[] {2, 40, 15}, new int[] {3, 0, 0}, new int[] {3, 10, 0}, new int[] {3, 40, 0}};
                break;
            case 246:
            case 253:
                this.Sprite = new TileSheet(351, 35, 62);
                this.Shadow = new TileSheet(354, 40, 47);
                this.StepLimit = 26;
                if (this.SoundEnabled)
                {
                    this.HandleMenuChoice();
                }
                GameScreen.FireAimedShot(30, 0, this.X, this.Y, 400, this.Mode, this.Leader);
                break;
            case 247:
            case 254:
                // Placed just above the target's head, Size - 8 units above its Y.
                this.Y = this.Target.PositionY - this.Target.Size + 8;
                this.Sprite = new TileSheet(352, 52, 15);
                this.Shadow = new TileSheet(353, 9, 7);
                this.Icon = new TileSheet(355, 9, 10);
                this.Overlay = new TileSheet(224, 22, 28);
                this.StepLimit = 24;
                GameScreen.FireAimedShot(30, 0, this.X, this.Y, 400, this.Mode, this.Leader);
                this.Tolerance = 140;
                // When the two targets are less than 32 apart horizontally, the primary target is
                // shoved 32 units against the Score side. With Score 1 its X drops by 32.
                if (TrigLookup.AbsoluteValueC(this.Target.PositionX - this.Target2.PositionX) < 32)
                {
                    this.Target.PositionX -= this.Score * 32;
                }
                break;
            // StepLimit becomes the length of sequence 16, and Path[0] the number of steps left
            // once sequence 17 is taken off. Lengths of 20 and 8 give StepLimit 20 and Path[0] 12.
            case 404:
            {
                SpriteAnimation animation = new SpriteAnimation(16, 0);
                this.StepLimit = animation.Sequence.Length;
                animation = new SpriteAnimation(17, 0);
                this.Path = new int[1];
                this.Path[0] = this.StepLimit - animation.Sequence.Length;
                // The leader starts four animations. The first two are given 2000 as their second
                // argument, the others 0.
                this.Leader.StartAnimation(14, 2000);
                this.Leader.StartAnimation(15, 2000);
                this.Leader.StartAnimation(16, 0);
                this.Leader.StartAnimation(13, 0);
                TileMap.ShakeTicks = TrigLookup.RandomWithSign(6, 20);
                GameScreen.FireAimedShot(112, 0, this.Leader.PositionX, this.Leader.PositionY, this.Mode, this.Leader);
                break;
            }
            // Friction doubles as the number of Path entries, 5 here, and Path holds cumulative
            // start steps.
            case 405:
                this.Friction = 5;
                this.Path = new int[this.Friction];
                this.Path[0] = 0;
                for (short index = 1; index < 5; index = (short)(index + 1))
                {
                    SpriteAnimation animation = new SpriteAnimation((short)(index + 18), 0);
                    // Each entry adds the length of sequence index+18 plus one to the previous
                    // entry. Lengths 4, 6, 3 and 5 for sequences 19 to 22 give Path = 0, 5, 12,
                    // 16, 22.
                    this.Path[index] = animation.Sequence.Length + this.Path[index - 1] + 1;
                }
                // One bullet is created for each collision point that resolves to an actor.
                for (int i = 0; i < this.LastCollision.CountNullSafe(); i = i + 1)
                {
                    Point3D point = (Point3D)this.LastCollision.LookupAt(i);
                    if (point != null)
                    {
                        Actor3 actor = Actor3.Find(point.Identifier, point.Level);
                        if (actor != null)
                        {
                            SpriteObject bullet = new SpriteObject();
                            bullet.Target = actor;
                            // Phase and Age use the loop index i, which counts skipped null
                            // entries too. Age -(i * 5) staggers start times: 0, -5, -10 and so
                            // on.
                            bullet.Phase = i;
                            bullet.Age = -(i * 5);
                            // Every bullet lives until the last cumulative Path entry, Path[4],
                            // for example 22.
                            bullet.MaxAge = this.Path[this.Friction - 1];
                            this.Bullets.PushBack(bullet);
                        }
                    }
                }
                break;
            // One bullet per collision entry, each flying from the leader. Its travel is counted
            // in steps of 20 units toward the hit actor.
            case 406:
            {
                SpriteAnimation animation = new SpriteAnimation(26, 0);
                // Friction takes half the length of sequence 26, truncated: a length of 11 gives
                // 5.
                this.Friction = animation.Sequence.Length / 2;
                // Bullets left from any earlier setup are dropped first.
                this.Bullets.DropAll();
                int stepSize = 20;
                int travel = 0;
                animation = new SpriteAnimation(35, 0);
                for (int i = 0; i < this.LastCollision.CountNullSafe(); i = i + 1)
                {
                    Point3D point = (Point3D)this.LastCollision.LookupAt(i);
                    if (point != null)
                    {
                        Actor3 actor = Actor3.Find(point.Identifier, point.Level);
                        if (actor != null)
                        {
                            // For a leader not in Mode 2, the travel is (leader X - actor X) / 20
                            // + 3. For a Mode 2 leader, it is measured from the leader's right
                            // edge: (actor X - leader X - Width) / 20 + 3. A leader at 200 and an
                            // actor at 100 in Mode 0 give 100 / 20 + 3 = 8.
                            travel = this.Leader.Mode != 2 ? (this.Leader.PositionX - actor.PositionX) / stepSize + 3 : (actor.PositionX - this.Leader.PositionX - this.Leader.Width) / stepSize + 3;
                        }
                    }
                    // A bullet is pushed for every entry, including null points and unknown
                    // actors. Those reuse the travel from the previous found actor, or 0 if none
                    // has been found yet.
                    SpriteObject bullet = new SpriteObject(this.Leader.PositionX, this.Leader.PositionY);
                    bullet.MaxAge = travel;
                    bullet.Speed = this.Leader.Mode;
                    this.Bullets.PushBack(bullet);
                }
                animation = new SpriteAnimation(28, 0);
                // StepLimit adds Friction, the travel of the last entry, 3, and the length of
                // sequence 28. Friction 5, travel 8 and a length of 10 give 26.
                this.StepLimit = this.Friction + travel + 3 + animation.Sequence.Length;
                this.Leader.StartAnimation(25, 0);
                this.Leader.StartAnimation(26, 0);
                this.Leader.StartAnimation(27, 0);
                TileMap.ShakeTicks = TrigLookup.RandomWithSign(6, 20);
                GameScreen.FireAimedShot(112, 0, this.Leader.PositionX, this.Leader.PositionY, this.Mode, this.Leader);
                break;
            }
            // Path holds the cumulative end steps of sequences 29 and 30, and StepLimit also adds
            // sequence 33.
            case 407:
            {
                this.Friction = 2;
                this.StepLimit = 1;
                this.Path = new int[this.Friction];
                for (short index = 0; index < this.Friction; index = (short)(index + 1))
                {
                    SpriteAnimation animation = new SpriteAnimation((short)(index + 29), 0);
                    // StepLimit starts at 1 and carries each running total. Lengths 10 and 6 give
                    // Path[0] = 12 and Path[1] = 19, and a closing length of 4 then makes
                    // StepLimit 23.
                    this.Path[index] = animation.Sequence.Length + this.StepLimit + 1;
                    this.StepLimit = this.Path[index];
                }
                SpriteAnimation closing = new SpriteAnimation(33, 0);
                this.StepLimit += closing.Sequence.Length;
                this.Leader.StartAnimation(29, 0);
                break;
            }
            // These pairs are the range 4024 to 4029 that the checks at the top exempt from
            // needing a Target2.
            case 4024:
            case 4027:
                this.Setup2();
                break;
            case 4025:
            case 4028:
                this.Initialize9();
                break;
            case 4026:
            case 4029:
                this.ResetState2();
                break;
            // The four single-handler cases that make up the range 4017 to 4020 exempted above.
            case 4017:
                this.AcquireTarget();
                break;
            case 4018:
                this.BuildStage();
                break;
            case 4019:
                this.Activate();
                break;
            case 4020:
                // BindOwner receives the stage itself.
                this.BindOwner(this);
                break;
            // Each of these kinds builds a fresh BattleAnimationScript and hands it this stage
            // through a different setup call, replacing any script already held.
            case 3231:
                this.AnimationScript = new BattleAnimationScript();
                this.AnimationScript.InitializeSequence(this);
                break;
            case 3232:
                this.AnimationScript = new BattleAnimationScript();
                this.AnimationScript.SetupVolley(this);
                break;
            case 3233:
                this.AnimationScript = new BattleAnimationScript();
                this.AnimationScript.SetupIntro(this);
                break;
            case 2000:
                this.InitializeSkillEffect();
                break;
            case 10030:
                this.DrawSprites();
                break;
            // Many kinds from 10001 upward place the stage on the target at a fraction of its Size
            // above its feet: /2 for mid-height, /4 for lower. A Delay of -1 appears in several of
            // them.
            case 10001:
                this.Sprite = new TileSheet(173, 70, 42, 50, 30);
                this.Shadow = new TileSheet(172, 60, 43);
                this.X = this.Target.PositionX;
                this.Y = this.Target.PositionY - this.Target.Size / 2;
                this.Delay = -1;
                break;
            case 10002:
                this.Sprite = new TileSheet(76, 32, 70);
                this.Shadow = new TileSheet(129, 40, 80);
                this.X = this.Target.PositionX;
                this.Y = this.Target.PositionY;
                this.StepLimit = 22;
                break;
            case 10003:
                this.Sprite = new TileSheet(77, 64, 75, 43, 50);
                this.X = this.Target.PositionX;
                this.Y = this.Target.PositionY - this.Target.Size / 4;
                break;
            case 10004:
                this.Sprite = new TileSheet(174, 40, 40);
                this.Shadow = new TileSheet(26, 40, 40);
                this.X = this.Target.PositionX;
                this.Y = this.Target.PositionY;
                this.StepLimit = 30;
                break;
            // Several kinds here copy the stage's Mode onto the target, so the target faces the
            // same way as the effect.
            case 10005:
                this.Target.Mode = this.Mode;
                this.X = this.Target.PositionX;
                this.Y = this.Target.PositionY - this.Target.Size / 2;
                break;
            case 10006:
            case 10011:
                this.Shadow = new TileSheet(172, 60, 43);
                this.Delay = -1;
                break;
            case 10007:
                this.Sprite = new TileSheet(118, 62, 64, 47, 48);
                this.Shadow = new TileSheet(173, 70, 42, 50, 30);
                break;
            case 10008:
                this.Delay = -1;
                this.Sprite = new TileSheet(175, 13, 11);
                this.Target.Mode = this.Mode;
                this.X = this.Target.PositionX;
                this.Y = this.Target.PositionY - this.Target.Size / 2;
                break;
            case 10009:
                this.Target.Mode = this.Mode;
                this.StepLimit = 30;
                break;
            case 10010:
            case 10013:
                this.X = this.Target.PositionX;
                this.Y = this.Target.PositionY - this.Target.Size / 2;
                this.Sprite = new TileSheet(178, 70, 65);
                this.Direction = 2;
                break;
            case 10012:
                this.InitializeArcMovement();
                break;
            case 10015:
                this.SpawnParticles();
                break;
            case 10017:
                this.Target.Mode = this.Mode;
                this.X = this.Target.PositionX;
                this.Y = this.Target.PositionY - this.Target.Size / 4;
                this.Sprite = new TileSheet(180, 32, 63);
                this.Direction = 3;
                break;
            case 10018:
                this.Target.Mode = this.Mode;
                this.X = this.Target.PositionX;
                this.Y = this.Target.PositionY;
                this.Sprite = new TileSheet(8, 40, 47, 40, 47);
                break;
            case 10019:
                this.Target.Mode = this.Mode;
                this.X = this.Target.PositionX;
                this.Y = this.Target.PositionY;
                this.StepLimit = 8;
                break;
            case 10020:
                this.Target.Mode = this.Mode;
                this.X = this.Target.PositionX;
                this.Y = this.Target.PositionY - this.Target.Size / 2;
                this.Sprite = new TileSheet(189, 37, 62);
                this.Direction = 3;
                this.Delay = -1;
                break;
            case 10021:
            case 10022:
                this.Target.Mode = this.Mode;
                this.X = this.Target.PositionX;
                this.Y = this.Target.PositionY - this.Target.Size / 2;
                this.Sprite = new TileSheet(181, 47, 63, 38, 51);
                this.Direction = 3;
                this.Delay = -1;
                break;
            case 10023:
                this.StepLimit = 4;
                break;
            case 10024:
                this.SetSideStateRight();
                this.Target.Mode = this.Mode;
                this.X = this.Target.PositionX;
                this.Y = this.Target.PositionY - this.Target.Size / 2;
                this.Sprite = new TileSheet(181, 47, 63, 38, 51);
                this.Shadow = new TileSheet(172, 60, 43);
                this.Direction = 3;
                this.Delay = -1;
                break;
            case 10025:
                this.SetSideStateRight();
                this.Target.Mode = this.Mode;
                this.AimAtTarget();
                break;
            case 10026:
                this.X = this.Target.PositionX;
                this.Y = this.Target.PositionY - this.Target.Size / 2;
                this.Sprite = new TileSheet(182, 56, 80, 40, 57);
                this.Direction = 2;
                this.Delay = -1;
                break;
            // Fires a skill shot from 30 above each entry in Debris2, cast to SteeringAgent,
            // carrying the target's Identifier, Team and Mode.
            case 10027:
                for (int i = 0; i < this.Debris2.CountNullSafe(); i = i + 1)
                {
                    SteeringAgent agent = (SteeringAgent)this.Debris2.LookupAt(i);
                    GameScreen.FireSkillShot(22, 0, agent.PosX, agent.PosY - 30, this.Target.Identifier, this.Target.Team, Target.Mode, this.Leader);
                }
                this.StepLimit = 10;
                break;
            case 2107:
                this.ResetCounters();
                break;
            // For each collision point, three sequence effects spawn at X plus a FrameIndices
            // entry picked by TrigLookup.RandomWithSign(Length - 1), and 200 above Y with a random
            // shift from RandomSignedInRangeC(-10, 10).
            case 10028:
                this.Overlay = new TileSheet(242, 49, 28, 2);
                this.StepLimit = 33;
                this.X = this.Target2.PositionX;
                this.Y = this.Target2.PositionY;
                this.anchorY = 240;
                for (int i = 0; i < this.LastCollision.CountNullSafe(); i = i + 1)
                {
                    Point3D point = (Point3D)this.LastCollision.LookupAt(i);
                    if (point != null)
                    {
                        GameScreen.SpawnSequenceEffect(-1, this.Target, point, this.X + this.FrameIndices[TrigLookup.RandomWithSign(this.FrameIndices.Length - 1)], this.Y - 200 + TrigLookup.RandomSignedInRangeC(-10, 10));
                        GameScreen.SpawnSequenceEffect(-1, this.Target, point, this.X + this.FrameIndices[TrigLookup.RandomWithSign(this.FrameIndices.Length - 1)], this.Y - 200 + TrigLookup.RandomSignedInRangeC(-10, 10));
                        GameScreen.SpawnSequenceEffect(-1, this.Target, point, this.X + this.FrameIndices[TrigLookup.RandomWithSign(this.FrameIndices.Length - 1)], this.Y - 200 + TrigLookup.RandomSignedInRangeC(-10, 10));
                    }
                }
                // One closing shot is fired 10 below the stage's Y after all the sequence effects.
                GameScreen.FireAimedShot(112, 0, this.X, this.Y + 10, this.Mode, this.Leader);
                break;
            default:
                break;
        }
        // This pass runs only when the player is the target, and only for cases that broke out of
        // the switch rather than returning early.
        if (object.ReferenceEquals(this.Target, GameScreen.Player))
        {
            for (int i = 0; i < this.LastCollision.CountNullSafe(); i = i + 1)
            {
                Point3D point = (Point3D)this.LastCollision.LookupAt(i);
                if (point != null)
                {
                    // In battle mode 1, each collided actor is simply marked WasHit. In any other
                    // mode, team 1 actors close to the target are shoved and may be knocked back.
                    if (GameScreen.BattleMode == 1)
                    {
                        Actor3 struck = Actor3.Find(point.Identifier, point.Level);
                        if (struck != null)
                        {
                            struck.WasHit = true;
                        }
                    }
                    else {
                        Actor3 nearby = Actor3.Find(point.Identifier, point.Level);
                        if (nearby != null && nearby.Team == 1)
                        {
                            // Only team 1 actors less than 32 units from the target horizontally
                            // are moved.
                            int distance = TrigLookup.AbsoluteValueC(this.Target.PositionX - nearby.PositionX);
                            if (distance < 32)
                            {
                                // The shift is Score * (distance - 22) and the push is (54 -
                                // distance) / 2 * Score. At distance 10 with Score 1, X changes by
                                // -12 and PushX becomes 22.
                                nearby.PositionX += this.Score * (distance - 32 + 10);
                                nearby.PushX = (54 - distance) / 2 * this.Score;
                                // Actors not in state 4 or 2 and with hit points left enter state
                                // 3, with Ticks reset to 0, and ApplyKnockback runs.
                                if (nearby.State != 4 && nearby.State != 2 && nearby.HitPoints > 0)
                                {
                                    nearby.State = 3;
                                    nearby.Ticks = 0;
                                    nearby.ApplyKnockback();
                                }
                                else {
                                    // Otherwise the push just set is cancelled, but the PositionX
                                    // shift made above remains.
                                    nearby.PushX = 0;
                                    nearby.PushY = 0;
                                }
                            }
                        }
                    }
                }
            }
        }
        // ResolveHits runs only when IsFlipped is not already set.
        if (!this.IsFlipped)
        {
            ResolveHits(this.LastCollision, this.Target, false);
            // If LastCollision is empty after ResolveHits, the stage marks itself active and
            // reports false. Any other outcome falls through to true.
            if (this.LastCollision.CountNullSafe() == 0)
            {
                this.IsActive = true;
                return(false);
            }
        }
        // Reached when IsFlipped is set, or when hit resolution leaves collisions in
        // LastCollision.
        return(true);
    }
}
