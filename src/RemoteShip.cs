/// <summary>
/// Represents another player's ship in the world, and moves and draws it each frame. UpdateMovement
/// runs pending commands, animation, physics and queued movement controllers. When the ship is off
/// screen and both its target area and its last valid area are blocked, it is put back on its last
/// valid position instead. SetState chooses the frame table and column count that DrawVariantF
/// later uses to cut frames out of the loaded image, and it zeroes frameHeight so the cell size is
/// measured again. DrawBody and DrawBodyAlt pick the name tint, draw either a death body or a
/// normal body, and then draw the name. TickSyncR asks the server for this ship's data while
/// IsInfoLoaded is false.
/// </summary>
public class RemoteShip : ActorBase {
    private void DrawShadow(CustomGuiRenderer canvas) {
        // The sprite is drawn 3 pixels above the ship's position for every animationKey except
        // 999.
        if (animationKey != 999) {
            canvas.DrawSpriteScaled(FrameRenderer.FillSprite09, PositionX, PositionY - 3, 3);
        }
    }
    public override void RunKindAction() {
        // Kind 2 always opens the interaction, whatever actionMode is. For other kinds, an
        // actionMode outside 0 to 2 does nothing.
        if (Kind == 2) {
            OpenInteraction();
            return;
        }
        if (actionMode == 0) {
            StartDefaultAction();
            return;
        }
        if (actionMode == 1) {
            Say(Strings.ActionPromptOne, true);
            return;
        }
        if (actionMode == 2) {
            Say(Strings.ActionPromptTwo, true);
        }
    }
    public void DrawVariantF(CustomGuiRenderer canvas) {
        // Until SetState has supplied a frame table, nothing is drawn, not even the shadow.
        if (frameTable == null) {
            return;
        }
        SeriesAverager image = ImageResources.LoadImageById(animationKey, ImageResources.MonsterPath, 1000);
        int row = variant;
        // In zone type 4, or while a command is pending, a ship in variant 1 that has a partner
        // uses row 0 of the frame table instead of row 1.
        if (TileMap.ZoneType == 4 || PendingCommand != 0) {
            if (partner != null && variant == 1) {
                row = 0;
            }
        }
        // Out-of-range row and frameIndex fall back to 0. frameIndex is stored back, so a state
        // change to a shorter table restarts the animation; for example, frameIndex 6 on a 4-frame
        // row becomes 0.
        if (row > frameTable.Length - 1) {
            row = 0;
        }
        if (frameIndex > frameTable[row].Length - 1) {
            frameIndex = 0;
        }
        // The shadow is drawn before the image check, so it still shows while the image is not yet
        // loaded.
        DrawShadow(canvas);
        if (image.Series == null) {
            return;
        }
        // frameWidth is the MeasureHeightInCells2 value divided by columns using integer division,
        // so 40 with 8 columns gives 5. frameHeight takes MeasureWidthInCells3 unchanged.
        if (frameHeight <= 0 || frameWidth <= 0) {
            frameWidth = LoadedImage.MeasureHeightInCells2(image.Series.Picture) / columns;
            frameHeight = LoadedImage.MeasureWidthInCells3(image.Series.Picture);
        }
        int drawY = PositionY - liftOffset;
        if (TileMap.ZoneType == 4 || PendingCommand != 0) {
            // When the partner has this ship's PlayerId, the partner's four layers are drawn in
            // place of this ship's image and effect tiles.
            if (partner != null && partner.PlayerId == PlayerId) {
                partner.DrawBase(canvas);
                if (liftOffset == 0) {
                    // With no lift, hoverTimer moves the value: hoverTimer 30 gives PositionY - 3
                    // + 5, which is PositionY + 2.
                    drawY = PositionY - hoverTimer / 10 + 5;
                }
                partner.DrawMiddle(canvas);
                partner.DrawTop(canvas);
                partner.OnAttach(canvas);
                return;
            }
        }
        // The source offset is the cell number from frameTable times frameWidth, so cell 3 at
        // width 52 starts at 156. The frame is anchored by its bottom centre at PositionX, drawY.
        canvas.DrawHolderScaled(image.Series, 0, frameTable[row][frameIndex] * frameWidth, frameHeight, frameWidth, FacingDirection, PositionX, drawY, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AlignHCenter);
        // EffectKind 1 draws tile 0 on the left, 2 draws tile 1 on the right, 3 draws both, and 4
        // draws tile 2 on the left, on the right and above. Tiles sit half a frame width plus 5
        // above drawY, which is 31 pixels for width 52. Other values draw nothing.
        if (EffectKind > 0) {
            if (EffectKind == 1 || EffectKind == 3) {
                FrameRenderer.TextureFrame56.DrawTile(0, PositionX - 20, drawY - frameWidth / 2 - 5, 0, 3, canvas);
            }
            if (EffectKind == 2 || EffectKind == 3) {
                FrameRenderer.TextureFrame56.DrawTile(1, PositionX + 20, drawY - frameWidth / 2 - 5, 0, 3, canvas);
            }
            if (EffectKind == 4) {
                FrameRenderer.TextureFrame56.DrawTile(2, PositionX - 20, drawY - frameWidth / 2 - 5, 0, 3, canvas);
                FrameRenderer.TextureFrame56.DrawTile(2, PositionX + 20, drawY - frameWidth / 2 - 5, 0, 3, canvas);
                FrameRenderer.TextureFrame56.DrawTile(2, PositionX, drawY - frameWidth / 2 - 20, 0, 3, canvas);
            }
        }
    }
    public override void DrawShadowLayers(CustomGuiRenderer canvas) {
        canvas.DrawSpriteScaled(Actor3.ShadowSprite, PositionX, PositionY, 3);
        canvas.DrawSpriteScaled(FrameRenderer.FillSprite38, PositionX, PositionY, 33);
    }
    public override void ReleaseHold() {
        // IsBusy is cleared on both paths. A slot is assigned only when the player can enter this
        // ship's tile.
        if (GameScreen.Player.CanEnterTile(this)) {
            GameClient.IsBusy = false;
            GameScreen.Player.TryAssignSlot();
            return;
        }
        GameClient.IsBusy = false;
    }
    public override void DrawBody(CustomGuiRenderer canvas) {
        // When IsInfoLoaded is false, nothing is drawn; only RenderBounds is read.
        if (!IsInfoLoaded) {
            _ = RenderBounds;
            return;
        }
        // The tint starts at DefaultPriority, which the constructor sets to 5. It becomes 4 when
        // an active item slot targets this ship's name, and 6 when PlayerId is in AllowedKinds.
        // The AllowedKinds loop runs second, so 6 wins over 4.
        sbyte priority = DefaultPriority;
        if (Actor.ActiveObjects.CountNullSafe() > 0) {
            for (int i = 0; i < Actor.ActiveObjects.CountNullSafe(); i++) {
                if (((ItemSlot)Actor.ActiveObjects.LookupAt(i)).Target.CompareTo(Name) == 0) {
                    priority = 4;
                    break;
                }
            }
        }
        if (Actor.AllowedKinds.Length != 0) {
            for (int j = 0; j < Actor.AllowedKinds.Length; j++) {
                if (PlayerId == Actor.AllowedKinds[j]) {
                    priority = 6;
                }
            }
        }
        // A dying ship in variant 4 shows a shadow and death marker until deathShown is set, and
        // after that the TextureFrame21 strip. Other variants are drawn by DrawDeath.
        if (IsDying) {
            if (variant == 4) {
                if (!deathShown) {
                    canvas.DrawSpriteScaled(Actor3.ShadowSprite, deathX + 1, deathY, 3);
                    DrawDeathMarker(canvas, deathX, deathY - deathRise);
                } else {
                    if (TileMap.ZoneType != 4) {
                        DrawGroundShadow(canvas, PositionX);
                    }
                    // The column advances once every 5 frameIndex steps; frameIndex 12 with 4
                    // columns picks column 12 / 5 % 4 = 2. The size argument TileWidth - 2 grows
                    // by hoverTimer / 10.
                    canvas.DrawHolderScaled(FrameRenderer.TextureFrame21.Image, 0, frameIndex / 5 % FrameRenderer.TextureFrame21.Columns * FrameRenderer.TextureFrame21.TileWidth, FrameRenderer.TextureFrame21.TileHeight, FrameRenderer.TextureFrame21.TileWidth - 2 + hoverTimer / 10, 0, PositionX - 4, PositionY - liftOffset, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AnchorRight);
                }
            } else {
                DrawDeath(canvas, 0);
            }
        } else {
            // In state 19 (DeathFrames from SetState), a variant-4 ship plays its death effect
            // while deathEffectFrame is not negative. It faces direction 2 only when NextState is
            // 2. liftOffset is zeroed on every such draw.
            if (StateId == 19) {
                if (variant == 4) {
                    if (deathEffectFrame >= 0) {
                        DrawDeathEffect(canvas, PositionX, 0, deathEffectFrame);
                    }
                    SeriesAverager deathImage = ImageResources.LoadImageById(animationKey, ImageResources.MonsterPath, 1000);
                    if (deathImage != null && deathImage.Series != null) {
                        canvas.DrawHolderScaled(deathImage.Series, 0, frameTable[variant][frameIndex] * frameWidth, frameHeight, frameWidth, NextState == 2 ? 2 : 0, PositionX, PositionY - liftOffset, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AlignHCenter);
                    }
                }
                liftOffset = 0;
            }
            // Variant 4 is drawn only through the state-19 branch above.
            if (variant != 4) {
                DrawVariantF(canvas);
            }
        }
        // The name is drawn last, so it sits on top of the body.
        DrawName(canvas, priority, 0);
    }
    public override void SetState(sbyte state) {
        // Zeroing frameHeight makes the next DrawVariantF call measure the new sheet. frameDelay
        // and frameStep are reset in every state.
        frameHeight = 0;
        frameDelay = 4;
        frameStep = 2;
        StateId = state;
        // States 3, 5 to 12, 14 to 16, 18 and anything above 19 or negative fall to the slow-walk
        // table. Only states 17 and 19 restart deathEffectFrame.
        switch (state) {
        case 0:
            columns = 5;
            frameTable = EnemyShooter.IdleFrames;
            break;
        case 1:
            columns = 7;
            frameTable = EnemyShooter.FastWalkFrames;
            break;
        case 2:
            columns = 8;
            frameTable = EnemyShooter.JumpFrames;
            break;
        case 4:
            columns = 7;
            frameTable = EnemyShooter.ClimbFrames;
            break;
        case 13:
            columns = 9;
            frameTable = AnimationData.SpecialFrames;
            break;
        case 19:
            columns = 2;
            frameTable = EnemyShooter.DeathFrames;
            deathEffectFrame = 0;
            break;
        case 17:
            columns = 4;
            frameTable = EnemyShooter.CelebrateFrames;
            deathEffectFrame = 0;
            break;
        default:
            columns = 5;
            frameTable = EnemyShooter.SlowWalkFrames;
            break;
        }
    }
    private ObjectList effectShips = new ObjectList("Other_Player.vecEffShip");
    /// <summary>A ship's player id is its actor id, the one Actor3.Find looks it up by.</summary>
    public new short PlayerId { get { return Identifier; } set { Identifier = value; } }
    /// <summary>
    /// Zone type 4 gets speeds 4 and 3 and frameHeight 100; other zones get 7 and 7 and 26.
    /// frameWidth starts at 52 in both cases. The target and the last valid position start at the
    /// spawn point, so the first update has nothing to move toward or fall back from.
    /// </summary>
    public RemoteShip(short playerId, sbyte kind, string playerName, int PositionX, int PositionY) {
        frameWidth = 52;
        if (TileMap.ZoneType == 4) {
            SetSpeeds(4, 3);
            frameHeight = 100;
        } else {
            SetSpeeds(7, 7);
            frameHeight = 26;
        }
        Kind = kind;
        Name = playerName;
        PlayerId = playerId;
        // The parameters hide the inherited properties of the same names, so this. is needed to
        // set the properties.
        this.PositionX = PositionX;
        this.PositionY = PositionY;
        TargetOffsetX = PositionX;
        TargetOffsetY = PositionY;
        lastValidX = PositionX;
        lastValidY = PositionY;
        idleTicks = 0;
        frameIndex = TrigLookup.RandomWithSign(frameSequence.Length);
        variant = 0;
        DefaultPriority = 5;
        InitAnimation();
    }
    public override void UpdateMovement() {
        // A variant-4 ship only advances its death here. It skips commands, animation, physics and
        // the queue, but still reaches the base update.
        if (variant == 4) {
            if (IsDying) {
                UpdateDeath();
            }
        } else {
            // Variant 5 processes the command but skips the command's motion.
            if (PendingCommand != 0) {
                ProcessCommand();
                if (variant != 5) {
                    ApplyCommandMotion();
                }
            }
            UpdateAnimation();
            if (TileMap.ZoneType == 3) {
                UpdateAi();
            }
            TickSyncR();
            if (IsDying) {
                UpdateDeath();
            } else {
                UpdatePhysics(false);
                UpdateFacing();
                // Variant 2 keeps its current frame.
                if (variant != 2) {
                    UpdateFrame();
                }
            }
            // A controller is taken from MoveQueue only when no child is active. It is removed
            // from the queue once it has started, so each queued controller runs once, in order.
            if (child == null && MoveQueue.CountNullSafe() > 0) {
                child = (UnitMovementController)MoveQueue.LookupAt(0);
                BeginBehavior();
                ResetMotion();
                MoveQueue.DeleteSlot(0);
            }
            if (child != null) {
                if (child.IsDone) {
                    child = null;
                } else if (TrigLookup.AbsoluteValueC(PositionX - TargetOffsetX) < arriveDistance && TrigLookup.AbsoluteValueC(PositionY - TargetOffsetY) < arriveDistance) {
                    SnapToTarget();
                    child.ReturnToPatrol();
                }
            }
            // This fallback returns early, which skips the velocity step and base.UpdateMovement
            // for this frame. Variant 4 is kept, and any other variant resets to 0.
            if (!Actor3.IsOnScreen(this) && !IsAreaFree(TargetOffsetX, TargetOffsetY, frameHeight, frameWidth) && !IsAreaFree(lastValidX, lastValidY, frameHeight, frameWidth)) {
                TargetOffsetX = lastValidX;
                TargetOffsetY = lastValidY;
                PositionX = TargetOffsetX;
                PositionY = TargetOffsetY;
                VelocityX = 0;
                VelocityY = 0;
                if (variant != 4) {
                    variant = 0;
                }
                return;
            }
            // After velocity is applied, the recorded tile is the cell one velocity step ahead of
            // the updated position.
            if (PendingCommand == 0 && variant != 2) {
                ApplyVelocity();
                int tile = GameClient.Map.GetCellValue(PositionX + VelocityX, PositionY + VelocityY);
                SetTileState(1, tile);
            }
        }
        base.UpdateMovement();
    }
    /// <summary>
    /// Mirrors DrawBody, except that before deathShown it draws no death marker, and non-4 dying
    /// variants use DrawDeathAlt.
    /// </summary>
    public override void DrawBodyAlt(CustomGuiRenderer canvas) {
        if (!IsInfoLoaded) {
            _ = RenderBounds;
            return;
        }
        sbyte priority = DefaultPriority;
        if (Actor.ActiveObjects.CountNullSafe() > 0) {
            for (int i = 0; i < Actor.ActiveObjects.CountNullSafe(); i++) {
                if (((ItemSlot)Actor.ActiveObjects.LookupAt(i)).Target.CompareTo(Name) == 0) {
                    priority = 4;
                    break;
                }
            }
        }
        if (Actor.AllowedKinds.Length != 0) {
            for (int j = 0; j < Actor.AllowedKinds.Length; j++) {
                if (PlayerId == Actor.AllowedKinds[j]) {
                    priority = 6;
                }
            }
        }
        if (IsDying) {
            if (variant == 4) {
                if (!deathShown) {
                    canvas.DrawSpriteScaled(Actor3.ShadowSprite, deathX + 1, deathY, 3);
                } else {
                    if (TileMap.ZoneType != 4) {
                        DrawGroundShadow(canvas, PositionX);
                    }
                    canvas.DrawHolderScaled(FrameRenderer.TextureFrame21.Image, 0, frameIndex / 5 % FrameRenderer.TextureFrame21.Columns * FrameRenderer.TextureFrame21.TileWidth, FrameRenderer.TextureFrame21.TileHeight, FrameRenderer.TextureFrame21.TileWidth - 2 + hoverTimer / 10, 0, PositionX - 4, PositionY - liftOffset, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AnchorRight);
                }
            } else {
                DrawDeathAlt(canvas, 0);
            }
        } else {
            if (StateId == 19) {
                if (variant == 4) {
                    if (deathEffectFrame >= 0) {
                        DrawDeathEffect(canvas, PositionX, 0, deathEffectFrame);
                    }
                    SeriesAverager deathImage = ImageResources.LoadImageById(animationKey, ImageResources.MonsterPath, 1000);
                    if (deathImage != null && deathImage.Series != null) {
                        canvas.DrawHolderScaled(deathImage.Series, 0, frameTable[variant][frameIndex] * frameWidth, frameHeight, frameWidth, NextState == 2 ? 2 : 0, PositionX, PositionY - liftOffset, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AlignHCenter);
                    }
                }
                liftOffset = 0;
            }
            if (variant != 4) {
                DrawVariantF(canvas);
            }
        }
        DrawName(canvas, priority, 0);
    }
    public void TickSyncR() {
        // Checked every 20th frame, and sent only when IsInfoLoaded is false. Integer seconds must
        // exceed 10, so at least 11,000 ms must pass: a gap of 10,999 ms gives 10 and sends
        // nothing.
        if (!IsInfoLoaded && GameClient.FrameCounter % 20 == 0 && (GameClient.LastServerTime - LastUpdateTime) / 1000L > 10L) {
            LastUpdateTime = GameClient.LastServerTime;
            // LastUpdateTime is set before sending, so the wait restarts from the current server
            // time whatever reply arrives.
            GameActionSender.GetInstance().SendShortI(PlayerId);
        }
    }
    public override void HandleCommand(int RemainingTime) {
        // While the player can enter this ship's tile and the map is not listed, RemainingTime
        // goes to the player's frame. Otherwise only RemainingTime 2 runs the kind action.
        if (GameScreen.Player.CanEnterTile(this) && !GameClient.Map.IsMapListed()) {
            GameScreen.Player.ApplyFrame(RemainingTime);
            return;
        }
        if (RemainingTime == 2) {
            RunKindAction();
        }
    }
    /// <summary>
    /// The name (and below it the status caption) under the ship, in the colour of its tint.
    /// </summary>
    public void DrawName(CustomGuiRenderer canvas, sbyte tint, int offsetY) {
        // The name is drawn 4 pixels below PositionY plus offsetY; DrawBody and DrawBodyAlt pass
        // 0.
        FrameRenderer.DrawTileWithShadow(canvas, Name, PositionX, PositionY + 4 + offsetY, 2, tint);
    }
    public override void DrawCaption(CustomGuiRenderer canvas, sbyte tint) {
        // The caption sits GameClient.LineScale below the name's line, in the tint it is given.
        FrameRenderer.DrawTileWithShadow(canvas, Caption, PositionX, PositionY + 4 + GameClient.LineScale, 2, tint);
    }
}
