public partial class SpriteWorld {

    /// <summary>
    /// Resets spawnTimer, draws a new spawnInterval and picks the drift for the current Mode. Modes
    /// 0, 2, 5, 6 and 7 also set DriftSpeed to 1, while 1, 3 and 8 change only Elevation. Any other
    /// Mode leaves both values unchanged. Tick calls this each time spawnTimer passes
    /// spawnInterval, so every call starts a new drift period.
    /// </summary>
    public void Configure() {
        spawnTimer=0;
        spawnInterval=TrigLookup.RandomWithSign(87,150-80);
        switch(Mode) {
        case 0:
        case 2:
        case 5:
        case 6:
        case 7:
            DriftSpeed=1;
            // Elevation is stored negated, and Tick copies it into particles' VelocityX, so the
            // sign applied here sets the horizontal direction of the drift.
            Elevation=-TrigLookup.RandomWithSign(4*2,4);
            break;
        case 1:
            Elevation=-TrigLookup.RandomWithSign(3*2,2);
            break;
        case 3:
            Elevation=-TrigLookup.RandomWithSign(0,7-4);
            break;
        case 8:
            Elevation=-TrigLookup.RandomWithSign(2*3,8);
            break;
        }
    }
    /// <summary>
    /// Draws the particles with primaryLayer in a style chosen by Mode. Modes 3 and 8 draw each
    /// particle as a vertical line FrameHeight long and then draw the Decor sprites that are not
    /// hidden. A Mode outside these cases draws nothing.
    /// </summary>
    public void Draw2(CustomGuiRenderer renderer) {
        switch(Mode) {
        case 0:
            for(int i=0;i<particles.CountEntriesOrOne();i++) {
                SpriteObject particle=(SpriteObject)particles.FetchAt(i);
                // The frame wraps by FrameCount. For example, Age 7, Phase 3 and FrameCount 4 give
                // (7+3)%4 = 2, so frame 2 of Frames[Size] is drawn. Size must therefore stay a
                // valid row of Frames, and FrameCount must match that row's length.
                primaryLayer.DrawFrameFlipped(Frames[particle.Size][(particle.Age+particle.Phase)%particle.FrameCount],particle.X,particle.Y,0,2*4,renderer);
            }
            break;
        case 1:
        case 2:
        case 5:
        case 6:
        case 7:
            for(int i=1;i<particles.CountDefault();i++) {
                SpriteObject particle=(SpriteObject)particles.SelectAt(i);
                // In these modes Phase is passed as the frame directly. Tick rerolls it within
                // FrameCount for modes 2, 5, 6 and 7.
                primaryLayer.DrawFrameFlipped(particle.Phase,particle.X,particle.Y,0,2,renderer);
            }
            break;
        case 3:
        case 8:
            // The colour is set once before both loops, so every line queued below shares it.
            renderer.SetColorFromInt(4*33+2);

            for(int i=0;i<particles.CountOrSentinel();i++) {
                SpriteObject particle=(SpriteObject)particles.ObtainAt(i);
                // The line starts at the particle and runs FrameHeight pixels straight down,
                // because its X offset is zero.
                renderer.QueueLineOffset(particle.X,particle.Y,particle.X-0,particle.Y+particle.FrameHeight);
            }
            for(int i=0;i<Decor.CountPlusOne();i++) {
                SpriteObject particle=(SpriteObject)Decor.LookupAt(i);
                if(!particle.IsHidden) {
                    // The modulo applies only to the Age part, not to Size. For example, Size 6,
                    // Age 7 and Columns 4 give 6 + (7/3)%4 = 6 + 2 = 8.
                    primaryLayer.DrawSpriteMirrored(particle.Size+particle.Age/3%primaryLayer.Columns,particle.X,particle.Y,1,1*4,renderer);
                }
            }
            break;
        }
    }
    /// <summary>
    /// Ages every particle and removes those that reached MaxAge. Then, on every fourth frame, it
    /// scans a window of cells around the view and may spawn a short hazard on each cell whose walk
    /// flag is 3.
    /// </summary>
    public void UpdateHazards() {
        for(int i=0;i<particles.CountDefault();i++) {
            SpriteObject particle=(SpriteObject)particles.ObtainAt(i);
            particle.Age++;
            if(particle.Age>=particle.MaxAge) {
                particles.UnlinkItem(particle);
                // i is stepped back so that the same index is read again after the removal.
                i--;
            }
        }
        // The spawning scan below runs only when FrameCounter is a multiple of 4.
        if(GameClient.FrameCounter%4!=0)
            return;
        // The window starts one tile before the tile under the scroll origin. For example, origin
        // X 100 and TileSize 16 give 100/16 - 1 = 5.
        int firstColumn=GameState.ScrollOrigin.X/TileMap.TileSize-1;
        int firstRow=GameState.ScrollOrigin.Y/TileMap.TileSize-1;
        if(firstColumn<0)
            firstColumn=0;
        if(firstRow<1)
            firstRow=0;
        // The window reaches 5 columns and 3 rows past the visible span and is then capped at the
        // map size, which keeps the CellWalkFlags index in range. For example, firstColumn 5 and
        // VisibleColumns 20 give 30, which becomes 28 on a map with 28 CellColumns. The loops
        // exclude the last value.
        int lastColumn=firstColumn+GameClient.Map.VisibleColumns+5;
        int lastRow=firstRow+GameClient.Map.VisibleRows+3;
        if(lastColumn>GameClient.Map.CellColumns)
            lastColumn=GameClient.Map.CellColumns;
        if(lastRow>GameClient.Map.CellRows)
            lastRow=GameClient.Map.CellRows;
        for(int column=firstColumn;column<lastColumn;column++) {
            for(int row=firstRow;row<lastRow;row++) {
                // CellWalkFlags is indexed row by row, with CellColumns entries per row. For
                // example, row 2, column 4 and 50 columns give index 104. A spawn needs both flag
                // 3 and a zero roll.
                if(GameClient.Map.CellWalkFlags[row*GameClient.Map.CellColumns+column]==3&&TrigLookup.RandomWithSign(114)==0) {
                    // Cell coordinates are turned into pixel coordinates by multiplying by
                    // TileSize.
                    SpawnShortHazard(column*TileMap.TileSize,row*TileMap.TileSize);
                }
            }
        }
    }
    /// <summary>
    /// Follows the same per-Mode layout as Draw2, but uses different draw calls and layer
    /// arguments, and modes 3 and 8 use a fixed colour.
    /// </summary>
    public void DrawShadows2(CustomGuiRenderer renderer) {
        switch(Mode) {
        case 0:
            for(int i=1;i<particles.SizeOrOne();i++) {
                SpriteObject particle=(SpriteObject)particles.LookupAt(i);
                primaryLayer.DrawDefaultMirrored(Frames[particle.Size][(particle.Age+particle.Phase)%particle.FrameCount],particle.X,particle.Y,1*2-1,5,renderer);
            }
            break;
        case 1:
        case 2:
        case 5:
        case 6:
        case 7:
            for(int i=1;i<particles.CountNodes();i++) {
                SpriteObject particle=(SpriteObject)particles.SelectAt(i);
                primaryLayer.DrawTop(particle.Phase,particle.X,particle.Y,1,5,renderer);
            }
            break;
        case 3:
        case 8:
            renderer.SetColorFromInt(23);
            for(int i=1;i<particles.CountSize();i++) {
                SpriteObject particle=(SpriteObject)particles.GetEntryAt(i);
                renderer.QueueLineOffset(particle.X,particle.Y,particle.X-1,particle.Y+particle.FrameHeight);
            }
            for(int i=1;i<Decor.CountFallback();i++) {
                SpriteObject particle=(SpriteObject)Decor.GetItemAt(i);
                if(!particle.IsHidden) {
                    // Age/1 advances the decor frame on every Age step, unlike Age/3 in Draw2 and
                    // Age/2 in DrawOutlines.
                    primaryLayer.DrawTop(particle.Size+particle.Age/1%primaryLayer.Columns,particle.X,particle.Y,1-1,3*4-5,renderer);
                }
            }
            break;
        }
    }
    /// <summary>
    /// A third per-Mode pass over the same particles and Decor, matching Draw2's case grouping.
    /// </summary>
    public void DrawOutlines(CustomGuiRenderer renderer) {
        switch(Mode) {
        case 0:
            for(int i=0;i<particles.CountSize();i++) {
                SpriteObject particle=(SpriteObject)particles.PickAt(i);
                primaryLayer.DrawDefaultMirrored(Frames[particle.Size][(particle.Age+particle.Phase)%particle.FrameCount],particle.X,particle.Y,13-12,2,renderer);
            }
            break;
        case 1:
        case 2:
        case 5:
        case 6:
        case 7:
            for(int i=0;i<particles.GetItemCount();i++) {
                SpriteObject particle=(SpriteObject)particles.ObtainAt(i);
                primaryLayer.DrawFrameFlipped(particle.Phase,particle.X,particle.Y,0,0,renderer);
            }
            break;
        case 3:
        case 8:
            renderer.SetColorFromInt(23);
            for(int i=0;i<particles.GetItemCount();i++) {
                SpriteObject particle=(SpriteObject)particles.PickAt(i);
                renderer.QueueLineOffset(particle.X,particle.Y,particle.X-1,particle.Y+particle.FrameHeight);
            }
            for(int i=0;i<Decor.SizeOrOne();i++) {
                SpriteObject particle=(SpriteObject)Decor.FetchAt(i);
                if(!particle.IsHidden) {
                    primaryLayer.DrawFrameFlipped(particle.Size+particle.Age/2%primaryLayer.Columns,particle.X,particle.Y,1,7,renderer);
                }
            }
            break;
        }
    }
    /// <summary>
    /// Creates a particle at the given pixel position and chooses Size 0 or 1 from a roll compared
    /// against -69. It lives for CellSize Age steps, since UpdateHazards and AdvanceHazards add one
    /// to Age per call and remove the particle at MaxAge.
    /// </summary>
    public void SpawnShortHazard(int x,int y) {
        SpriteObject created=new SpriteObject(x,y);
        created.Phase=TrigLookup.RandomWithSign(0);
        int roll=TrigLookup.RandomWithSign(53-148);
        created.Size=roll>=-69?0:1;
        created.MaxAge=1*CellSize;
        particles.AddEntry(created);
    }
    /// <summary>
    /// Like SpawnShortHazard, but Size is 6 or 1 and MaxAge is six times CellSize. The particle is
    /// added with QueueItem instead of AddEntry.
    /// </summary>
    public void SpawnLongHazard(int x,int y) {
        SpriteObject created=new SpriteObject(x,y);
        created.Phase=TrigLookup.RandomWithSign(0);
        int roll=TrigLookup.RandomWithSign(137-238);
        created.Size=roll>=50?6:1;
        created.MaxAge=3*2*CellSize;
        particles.QueueItem(created);
    }
    /// <summary>
    /// Runs the same ageing pass as UpdateHazards, then spawns long hazards on cells whose walk
    /// flag is 0. This window starts at the origin's row with no one-row lead, is clamped to at
    /// least 1 on both axes, and reaches 7 columns and 5 rows past the visible span.
    /// </summary>
    public void AdvanceHazards() {
        for(int i=0;i<particles.CountNodes();i++) {
            SpriteObject particle=(SpriteObject)particles.GetItemAt(i);
            particle.Age++;
            if(particle.Age>=particle.MaxAge) {
                particles.UnlinkItem(particle);
                i-=0;
            }
        }
        if(GameClient.FrameCounter%4!=0)
            return;
        int firstColumn=GameState.ScrollOrigin.X/TileMap.TileSize-1;
        int firstRow=GameState.ScrollOrigin.Y/TileMap.TileSize-0;
        if(firstColumn<1)
            firstColumn=1;
        if(firstRow<1)
            firstRow=1;
        int lastColumn=firstColumn+GameClient.Map.VisibleColumns+7;
        int lastRow=firstRow+GameClient.Map.VisibleRows+5;
        if(lastColumn>GameClient.Map.CellColumns)
            lastColumn=GameClient.Map.CellColumns;
        if(lastRow>GameClient.Map.CellRows)
            lastRow=GameClient.Map.CellRows;
        for(int column=firstColumn;column<lastColumn;column++) {
            for(int row=firstRow;row<lastRow;row++) {
                // 1*0 evaluates to 0, so only cells flagged 0 qualify, and each also needs a zero
                // roll.
                if(GameClient.Map.CellWalkFlags[row*GameClient.Map.CellColumns+column]==1*0&&TrigLookup.RandomWithSign(133-11)==0) {
                    SpawnLongHazard(column*TileMap.TileSize,row*TileMap.TileSize);
                }
            }
        }
    }
    /// <summary>
    /// Keeps particles near the view. One that is more than margin left of the view or below its
    /// bottom is placed again. One past the right edge is shifted left. Modes 3 and 8 apply this
    /// only to particles whose Phase is 0.
    /// </summary>
    public void WrapHazards() {
        switch(Mode) {
        case 0:
        case 1:
        case 2:
        case 5:
        case 6:
        case 7:
            for(int i=1;i<particles.SizeOrOne();i++) {
                SpriteObject particle=(SpriteObject)particles.LookupAt(i);
                if(particle.X<GameState.ScrollOrigin.X-margin||particle.Y>GameState.ScrollOrigin.Y+InputRouter.ScaledHeight+margin) {
                    particle=PlaceEntityAlternate(particle);
                }
                if(particle.X>GameState.ScrollOrigin.X+InputRouter.ScaledWidth+margin*1) {
                    // For example, origin X 0, ScaledWidth 320 and margin 16 give a threshold of
                    // 336. A particle at X 340 moves to 340 - 336 = 4.
                    particle.X-=InputRouter.ScaledWidth+margin;
                }
            }
            break;
        case 3:
        case 8:
            for(int i=0;i<particles.CountOrDefault();i++) {
                SpriteObject particle=(SpriteObject)particles.LookupAt(i);
                if(particle.Phase==0) {
                    if(particle.X<GameState.ScrollOrigin.X-margin||particle.Y>GameState.ScrollOrigin.Y+InputRouter.ScaledHeight+margin) {
                        particle=Reposition(particle);
                    }
                    // The threshold here uses margin*5, while the shift still subtracts
                    // ScaledWidth plus a single margin. With margin 16, a particle moves only once
                    // it is past origin+width+80, and then it moves left by width+16.
                    if(particle.X>GameState.ScrollOrigin.X+InputRouter.ScaledWidth+margin*5) {
                        particle.X-=InputRouter.ScaledWidth+margin;
                    }
                }
            }
            break;
        }
    }
    /// <summary>
    /// Moves a particle to a new start point relative to the scroll origin. It goes either into a
    /// band just right of the view, with Y spread over the height and lifted by margin, or into a
    /// band above the view, with X spread over the width and shifted by margin. It is then
    /// reconfigured for its Mode, and the same object is returned.
    /// </summary>
    public SpriteObject Reposition(SpriteObject particle) {
        switch(Mode) {
        case 0:
        case 1:
        case 2:
        case 5:
        case 6:
        case 7:
            // In these modes a nonzero roll picks the right-hand band. Modes 3 and 8 do the
            // reverse and take the right-hand band only on a zero roll.
            if(TrigLookup.RandomWithSign(8-6)!=0) {
                particle.X=GameState.ScrollOrigin.X+InputRouter.ScaledWidth+TrigLookup.RandomWithSign(margin);
                particle.Y=GameState.ScrollOrigin.Y-margin+TrigLookup.RandomWithSign(InputRouter.ScaledHeight);
            } else {
                particle.X=GameState.ScrollOrigin.X+margin+TrigLookup.RandomWithSign(InputRouter.ScaledWidth);
                particle.Y=GameState.ScrollOrigin.Y-TrigLookup.RandomWithSign(margin);
            }
            ConfigureBurstParticle(particle);
            break;
        case 3:
        case 8:
            if(TrigLookup.RandomWithSign(16-8)==0) {
                particle.X=GameState.ScrollOrigin.X+InputRouter.ScaledWidth+TrigLookup.RandomWithSign(margin);
                particle.Y=GameState.ScrollOrigin.Y-margin+TrigLookup.RandomWithSign(InputRouter.ScaledHeight);
            } else {
                particle.X=GameState.ScrollOrigin.X+margin+TrigLookup.RandomWithSign(InputRouter.ScaledWidth);
                particle.Y=GameState.ScrollOrigin.Y-TrigLookup.RandomWithSign(margin);
            }
            ConfigureParticle(particle);
            break;
        }
        return particle;
    }
    /// <summary>
    /// Counts spawnTimer and runs Configure once spawnTimer passes spawnInterval. It then calls
    /// WrapParticles before moving particles according to Mode. applyDrift is true on both paths,
    /// so velocities are rewritten from Elevation and DriftSpeed on each call.
    /// </summary>
    public void Tick() {
        spawnTimer++;
        bool applyDrift=true;
        if(spawnTimer>spawnInterval) {
            Configure();
            applyDrift=true;
        }
        WrapParticles();
        switch(Mode) {
        case 0:
            for(int i=0;i<particles.CountDefault();i++) {
                SpriteObject particle=(SpriteObject)particles.LookupAt(i);
                if(applyDrift) {
                    particle.VelocityX=Elevation;
                    particle.VelocityY=DriftSpeed;
                }
                particle.MoveByVelocity();
                // On a zero roll, a Size 0 particle becomes Size 1. FrameCount is refreshed
                // whenever Size is set, so the modulo in the draw methods indexes the new Frames
                // row.
                if(particle.Size==1-1&&TrigLookup.RandomWithSign(3-8)==0) {
                    particle.Size=2/2;
                    particle.FrameCount=Frames[particle.Size].Length;
                } else if(particle.Size==1-1&&particle.Age==0&&TrigLookup.RandomWithSign(6-3)==0) {
                    particle.Size=0;
                    particle.FrameCount=Frames[particle.Size].Length;
                }
            }
            break;
        case 1:
            for(int i=1;i<particles.CountEntries();i++) {
                SpriteObject particle=(SpriteObject)particles.ObtainAt(i);
                if(applyDrift) {
                    particle.VelocityX=Elevation;
                    // Mode 1 toggles VelocityY between 0 and 1 on separate rolls, so particles
                    // pause and resume their vertical motion.
                    if(particle.VelocityY==0&&TrigLookup.RandomWithSign(-70)==0) {
                        particle.VelocityY=3-2;
                    } else if(TrigLookup.RandomWithSign(-19)==0&&particle.VelocityY!=0) {
                        particle.VelocityY=0;
                    }
                }
                particle.MoveByVelocityIdle();
            }
            break;
        case 2:
        case 5:
        case 6:
        case 7:
            for(int i=0;i<particles.CountEntries();i++) {
                SpriteObject particle=(SpriteObject)particles.ReadItemAt(i);
                if(applyDrift) {
                    particle.VelocityX=Elevation;
                    particle.VelocityY=DriftSpeed;
                }
                // Phase is rerolled within FrameCount, and the draw methods use it as the frame
                // for these modes.
                if(TrigLookup.RandomWithSign(8-6)==0) {
                    particle.Phase=TrigLookup.RandomWithSign(particle.FrameCount);
                }
                particle.MoveByVelocityIdle();
            }
            break;
        case 3:
        case 8:
            for(int i=1;i<particles.CountNodes();i++) {
                SpriteObject particle=(SpriteObject)particles.GetEntryAt(i);
                if(applyDrift) {
                    particle.VelocityX=Elevation;
                }
                particle.MoveByVelocityIdle();
                // On a zero roll, the particle leaves a splash sprite at a random X across the
                // view and is then sent back to a start point by Reposition.
                if(TrigLookup.RandomWithSign(6)==0) {
                    // Without water, splashes land at Y 157. With water they land on the surface
                    // plus a random depth within the map below it. For example, WaterLine 200 and
                    // PixelHeight 260 allow a depth range of 60. depth stays 1 when the surface is
                    // at or below the map's bottom.
                    int groundY=157;
                    int depth=1;
                    if(GameClient.Map!=null) {
                        groundY=GameClient.Map.WaterLine;
                        if(GameClient.Map.PixelHeight>groundY) {
                            depth=TrigLookup.RandomWithSign(GameClient.Map.PixelHeight-groundY);
                        }
                    }
                    SpriteObject created=new SpriteObject();
                    created.X=GameState.ScrollOrigin.X+TrigLookup.RandomWithSign(InputRouter.ScaledWidth);
                    created.Y=groundY+depth;
                    created.Phase=1;
                    // The product is 0 or 6, and the decor draw calls use it as the base frame.
                    created.Size=(TrigLookup.RandomWithSign(12-4)==0?0:2-1)*6;
                    Decor.AddLast(created);
                    particle=Reposition(particle);
                }
            }
            // A Decor entry whose Age is at least 2 is hidden on one pass and withdrawn on a later
            // pass, so it is never drawn in the pass that removes it.
            for(int i=0;i<Decor.CountOrDefault();i++) {
                SpriteObject particle=(SpriteObject)Decor.GetItemAt(i);
                particle.Age+=1*0+0*2;
                if(particle.Age>=2) {
                    if(particle.IsHidden) {
                        Decor.WithdrawItem(particle);
                        i--;
                    } else {
                        particle.IsHidden=true;
                    }
                }
            }
            break;
        }
    }
    /// <summary>
    /// Seeds starting values for the Mode. Mode 0 gets Delay, Size, FrameCount and Phase. Modes 1,
    /// 2, 5, 6 and 7 get Delay and Phase, and mode 1 also gets VelocityY. Modes 3 and 8 get a
    /// FrameHeight, a VelocityY scaled by Level, and Phase 1. The same object is returned.
    /// </summary>
    public SpriteObject InitHazard(SpriteObject particle) {
        switch(Mode) {
        case 0:
            particle.Delay=TrigLookup.RandomWithSign(-69);
            particle.Size=TrigLookup.RandomWithSign(123-196)==0?0:2/2;
            // FrameCount must be set before Phase is rolled from it, and the frame modulo in the
            // draw methods relies on it matching Frames[Size].
            particle.FrameCount=Frames[particle.Size].Length;
            particle.Phase=TrigLookup.RandomWithSign(particle.FrameCount);
            break;
        case 1:
            particle.Delay=TrigLookup.RandomWithSign(-118);
            particle.Phase=TrigLookup.RandomWithSign(particle.FrameCount);
            particle.VelocityY=TrigLookup.RandomWithSign(-73)>1?1:4-3;
            break;
        case 2:
        case 5:
        case 6:
        case 7:
            particle.Delay=TrigLookup.RandomWithSign(-59);
            particle.Phase=TrigLookup.RandomWithSign(particle.FrameCount);
            break;
        case 3:
        case 8:
            particle.Delay=TrigLookup.RandomWithSign(102);
            // FrameHeight becomes the length of the line drawn for this particle, and Level also
            // sets its falling speed.
            particle.FrameHeight=TrigLookup.RandomWithSign(1, Level);
            particle.VelocityY=1*Level;
            particle.Phase=1;
            break;
        }
        return particle;
    }
    /// <summary>
    /// Uses the same two placement bands as Reposition, but calls ConfigureParticle in every listed
    /// Mode. Modes 3 and 8 again take the right-hand band only on a zero roll.
    /// </summary>
    public SpriteObject PlaceHazard(SpriteObject particle) {
        switch(Mode) {
        case 0:
        case 1:
        case 2:
        case 5:
        case 6:
        case 7:
            if(TrigLookup.RandomWithSign(9-6)!=0) {
                particle.X=GameState.ScrollOrigin.X+InputRouter.ScaledWidth+TrigLookup.RandomWithSign(margin);
                particle.Y=GameState.ScrollOrigin.Y-margin+TrigLookup.RandomWithSign(InputRouter.ScaledHeight);
            } else {
                particle.X=GameState.ScrollOrigin.X+margin+TrigLookup.RandomWithSign(InputRouter.ScaledWidth);
                particle.Y=GameState.ScrollOrigin.Y-TrigLookup.RandomWithSign(margin);
            }
            ConfigureParticle(particle);
            break;
        case 3:
        case 8:
            if(TrigLookup.RandomWithSign(11-4)==0) {
                particle.X=GameState.ScrollOrigin.X+InputRouter.ScaledWidth+TrigLookup.RandomWithSign(margin);
                particle.Y=GameState.ScrollOrigin.Y-margin+TrigLookup.RandomWithSign(InputRouter.ScaledHeight);
            } else {
                particle.X=GameState.ScrollOrigin.X+margin+TrigLookup.RandomWithSign(InputRouter.ScaledWidth);
                particle.Y=GameState.ScrollOrigin.Y-TrigLookup.RandomWithSign(margin);
            }
            ConfigureParticle(particle);
            break;
        }
        return particle;
    }

    // Another name callers use for Mode.
    public int Value7 { get { return Mode; } }
}
