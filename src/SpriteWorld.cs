public partial class SpriteWorld
{
    /// <summary>
    /// Mode picks the branch in every switch in this class. Modes 3 and 8 share the
    /// streak-and-splash behaviour, mode 0 and mode 1 each have their own, and 2, 5, 6 and 7 form
    /// one group. In UpdateHold and DrawMainLayer, mode 4 or any unlisted value skips all
    /// per-particle work.
    /// </summary>
    public sbyte Mode;
    public sbyte Intensity;
    /// <summary>
    /// For modes 3 and 8, Level sets the vertical speed (VelocityY) and also the upper bound of the
    /// random streak length (FrameHeight).
    /// </summary>
    public sbyte Level;
    /// <summary>
    /// UpdateHold copies Elevation into each particle's VelocityX and DriftSpeed into VelocityY, so
    /// every particle in a mode shares the same drift.
    /// </summary>
    private int Elevation;
    private int DriftSpeed;
    /// <summary>
    /// UpdateHold counts its calls in spawnTimer and calls ResetSpawnParameters once the count
    /// exceeds spawnInterval. For example, with an interval of 100, the 101st call counted from
    /// zero triggers it.
    /// </summary>
    private int spawnInterval;
    private int spawnTimer;
    /// <summary>
    /// CellSize is the number of Age ticks spent on each animation column in DrawEntities2.
    /// SpawnSprite also scales MaxAge by it.
    /// </summary>
    private int CellSize;
    public const sbyte Stage0 = 0;
    public const sbyte Stage1 = 1;
    public const sbyte Stage2 = 2;
    public const sbyte Stage3 = 3;
    public const sbyte Stage4 = 4;
    public const sbyte Stage5 = 5;
    public const sbyte Stage6 = 6;
    public const sbyte Stage7 = 7;
    public const sbyte Stage8 = 8;
    public const sbyte Stage9 = 9;
    /// <summary>
    /// primaryLayer draws every sprite in DrawMainLayer and the Phase 0 particles in DrawEntities2.
    /// secondaryLayer is used only for particles with a nonzero Phase in DrawEntities2.
    /// </summary>
    private TileSheet primaryLayer;
    private TileSheet secondaryLayer;
    /// <summary>
    /// margin is the width of the band just outside the view where PositionSprite places new
    /// sprites.
    /// </summary>
    private int margin;
    /// <summary>
    /// Sets the random timing and animation fields on the given sprite according to Mode and
    /// returns the same instance. For modes 3 and 8 it forces Phase 1, while PrepareRightMove
    /// forces Phase 0. Sprites in any other mode come back unchanged.
    /// </summary>
    public SpriteObject PrepareLeftMove(SpriteObject sprite)
    {
        switch (Mode)
        {
            case 0:
                sprite.Delay = TrigLookup.RandomWithSign(11);
                sprite.Size = TrigLookup.RandomWithSign(5) == 0 ? 0 : 0;
                // FrameCount must be refreshed after Size changes because each row of Frames can
                // have its own length. Phase is then drawn from the new count, so the order of
                // these steps matters.
                sprite.FrameCount = Frames[sprite.Size].Length;
                sprite.Phase = TrigLookup.RandomWithSign(sprite.FrameCount);
                break;
            case 1:
                sprite.Delay = TrigLookup.RandomWithSign(-86);
                sprite.Phase = TrigLookup.RandomWithSign(sprite.FrameCount);
                sprite.VelocityY = TrigLookup.RandomWithSign(118) > 1 ? 1 : 0;
                break;
            case 2:
            case 5:
            case 6:
            case 7:
                sprite.Delay = TrigLookup.RandomWithSign(95);
                sprite.Phase = TrigLookup.RandomWithSign(sprite.FrameCount);
                break;
            case 3:
            case 8:
                sprite.Delay = TrigLookup.RandomWithSign(49);
                // The streak length is random with Level as its bound, and the sprite moves by
                // Level on Y each step.
                sprite.FrameHeight = TrigLookup.RandomWithSign(0, Level);
                sprite.VelocityY = Level;
                sprite.Phase = 1;
                break;
        }
        return sprite;
    }
    /// <summary>
    /// Mirrors PrepareLeftMove with different random bounds. For modes 3 and 8 it sets Phase 0
    /// instead of 1.
    /// </summary>
    public SpriteObject PrepareRightMove(SpriteObject sprite)
    {
        switch (Mode)
        {
            case 0:
                sprite.Delay = TrigLookup.RandomWithSign(78);
                sprite.Size = TrigLookup.RandomWithSign(-93) == 1 ? 1 : 1;
                sprite.FrameCount = Frames[sprite.Size].Length;
                sprite.Phase = TrigLookup.RandomWithSign(sprite.FrameCount);
                break;
            case 1:
                sprite.Delay = TrigLookup.RandomWithSign(-92);
                sprite.Phase = TrigLookup.RandomWithSign(sprite.FrameCount);
                sprite.VelocityY = TrigLookup.RandomWithSign(-37) > 0 ? 1 : 0;
                break;
            case 2:
            case 5:
            case 6:
            case 7:
                sprite.Delay = TrigLookup.RandomWithSign(104);
                sprite.Phase = TrigLookup.RandomWithSign(sprite.FrameCount);
                break;
            case 3:
            case 8:
                sprite.Delay = TrigLookup.RandomWithSign(-56);
                sprite.FrameHeight = TrigLookup.RandomWithSign(0, Level);
                sprite.VelocityY = Level;
                sprite.Phase = 0;
                break;
        }
        return sprite;
    }
    /// <summary>
    /// Spawns the sprite either just past the right edge of the view, at any height from margin
    /// above the top down through the view, or in a band just above the top edge. Modes 0–2 and 5–7
    /// use the right edge when the roll is nonzero, while modes 3 and 8 use it only when the roll
    /// is zero. Either group then hands the sprite to its configure method.
    /// </summary>
    public SpriteObject PositionSprite(SpriteObject sprite)
    {
        switch (Mode)
        {
            case 0:
            case 1:
            case 2:
            case 5:
            case 6:
            case 7:
                if (TrigLookup.RandomWithSign(8) != 0)
                {
                    // The view's left edge plus its scaled width is its right edge, so the added
                    // random offset puts the sprite off-screen to the right.
                    sprite.X = GameState.ScrollOrigin.X + InputRouter.ScaledWidth + TrigLookup.RandomWithSign(margin);
                    sprite.Y = GameState.ScrollOrigin.Y - margin + TrigLookup.RandomWithSign(InputRouter.ScaledHeight);
                }
                else
                {
                    // X lands within the view's width shifted right by margin, and Y lands above
                    // ScrollOrigin.Y, so the sprite enters from the top.
                    sprite.X = GameState.ScrollOrigin.X + margin + TrigLookup.RandomWithSign(InputRouter.ScaledWidth);
                    sprite.Y = GameState.ScrollOrigin.Y - TrigLookup.RandomWithSign(margin);
                }
                ConfigureParticle(sprite);
                break;
            case 3:
            case 8:
                if (TrigLookup.RandomWithSign(3) == 0)
                {
                    sprite.X = GameState.ScrollOrigin.X + InputRouter.ScaledWidth + TrigLookup.RandomWithSign(margin);
                    sprite.Y = GameState.ScrollOrigin.Y - margin + TrigLookup.RandomWithSign(InputRouter.ScaledHeight);
                }
                else
                {
                    sprite.X = GameState.ScrollOrigin.X + margin + TrigLookup.RandomWithSign(InputRouter.ScaledWidth);
                    sprite.Y = GameState.ScrollOrigin.Y - TrigLookup.RandomWithSign(margin);
                }
                ConfigureBurstParticle(sprite);
                break;
        }
        return sprite;
    }
    /// <summary>
    /// The layer is chosen by Phase, and the column comes from Age / CellSize % Columns. For
    /// example, Age 10, CellSize 3 and 4 columns give 3 % 4, so column 3.
    /// </summary>
    public void DrawEntities2(CustomGuiRenderer canvas)
    {
        if (AutomationController.GetSharedInstance().BackgroundEnabled)
        {
            return;
        }
        for (int i = 0; i < particles.CountSize(); i++)
        {
            SpriteObject particle = (SpriteObject)particles.ReadItemAt(i);
            if (particle.Phase == 0)
            {
                primaryLayer.DrawFrame(particle.Age / CellSize % primaryLayer.Columns, particle.X, particle.Y, particle.Size, 0, canvas);
            }
            else
            {
                secondaryLayer.DrawFrame(particle.Age / CellSize % secondaryLayer.Columns, particle.X, particle.Y, particle.Size, 0, canvas);
            }
        }
    }
    /// <summary>
    /// Advances the spawn timer, resets the spawn parameters when it runs out, wraps hazards, then
    /// moves particles for the current Mode. Only modes 3 and 8 leave the switch with break and
    /// reach the streak, splash and decor code below it.
    /// </summary>
    public void UpdateHold()
    {
        spawnTimer++;
        bool applyDrift = true;
        if (spawnTimer > spawnInterval)
        {
            ResetSpawnParameters();
            applyDrift = true;
        }
        WrapHazards();
        sbyte mode = Mode;
        switch (mode)
        {
            default:
                return;
            case 0:
                for (int i = 0; i < particles.CountNodes(); i++)
                {
                    SpriteObject particle = (SpriteObject)particles.ReadItemAt(i);
                    if (applyDrift)
                    {
                        particle.VelocityX = Elevation;
                        particle.VelocityY = DriftSpeed;
                    }
                    particle.MoveByVelocityIdle();
                    // A size 0 particle can grow on any tick. A size 1 particle can shrink only on
                    // the tick when its Age is exactly 4. FrameCount follows Size so that the
                    // modulo in DrawMainLayer stays inside the new row.
                    if (particle.Size == 0 && TrigLookup.RandomWithSign(-50) == 0)
                    {
                        particle.Size = 1;
                        particle.FrameCount = Frames[particle.Size].Length;
                    }
                    else if (particle.Size == 1 && particle.Age == 4 && TrigLookup.RandomWithSign(8) == 0)
                    {
                        particle.Size = 0;
                        particle.FrameCount = Frames[particle.Size].Length;
                    }
                }
                return;
            case 1:
                for (int i = 1; i < particles.CountItems(); i++)
                {
                    SpriteObject particle = (SpriteObject)particles.LookupAt(i);
                    if (applyDrift)
                    {
                        particle.VelocityX = Elevation;
                        // Mode 1 randomly switches VelocityY between 0 and 1, so particles
                        // alternate between level drift and moving one unit on Y per step.
                        if (particle.VelocityY == 1 && TrigLookup.RandomWithSign(112) == 0)
                        {
                            particle.VelocityY = 0;
                        }
                        else if (TrigLookup.RandomWithSign(-28) == 0 && particle.VelocityY != 1)
                        {
                            particle.VelocityY = 1;
                        }
                    }
                    particle.MoveByVelocityIdle();
                }
                return;
            case 2:
            case 5:
            case 6:
            case 7:
                for (int i = 1; i < particles.CountSafe(); i++)
                {
                    SpriteObject particle = (SpriteObject)particles.GetItemAt(i);
                    if (applyDrift)
                    {
                        particle.VelocityX = Elevation;
                        particle.VelocityY = DriftSpeed;
                    }
                    // Rerolls Phase at random; DrawMainLayer uses Phase directly as the frame
                    // index for this group.
                    if (TrigLookup.RandomWithSign(7) == 0)
                    {
                        particle.Phase = TrigLookup.RandomWithSign(particle.FrameCount);
                    }
                    particle.MoveByVelocity();
                }
                return;
            case 3:
                break;
            case 8:
                break;
            case 4:
                return;
        }
        // Only modes 3 and 8 get here. Each streak drifts sideways and moves, and on a random roll
        // it spawns a splash and is repositioned.
        for (int i = 0; i < particles.CountNodes(); i++)
        {
            SpriteObject particle = (SpriteObject)particles.GetItemAt(i);
            if (applyDrift)
            {
                particle.VelocityX = Elevation;
            }
            particle.MoveByVelocity();
            if (TrigLookup.RandomWithSign(78) == 0)
            {
                // Fallback height used when GameClient.Map is null.
                int surfaceY = 172;
                int offset = 1;
                // With a map, splashes land between WaterLine and PixelHeight. For example,
                // WaterLine 200 and PixelHeight 240 give Y = 200 plus a roll bounded by 40. If the
                // map is no taller than the water line, offset stays 1.
                if (GameClient.Map != null)
                {
                    surfaceY = GameClient.Map.WaterLine;
                    if (GameClient.Map.PixelHeight > surfaceY)
                    {
                        offset = TrigLookup.RandomWithSign(GameClient.Map.PixelHeight - surfaceY);
                    }
                }
                SpriteObject splash = new SpriteObject();
                splash.X = GameState.ScrollOrigin.X + TrigLookup.RandomWithSign(InputRouter.ScaledWidth);
                splash.Y = surfaceY + offset;
                splash.Phase = 1;
                splash.Size = (TrigLookup.RandomWithSign(5) != 0 ? 0 : 0) * 6;
                Decor.AddEntry(splash);
                particle = PositionCreature(particle);
            }
        }
        // Each tick ages every splash. At Age 4 it is hidden, and on the next tick (Age 5) it is
        // deleted. The i-- makes sure the entry that shifts into the freed index is still visited.
        for (int i = 0; i < Decor.GetItemCount(); i++)
        {
            SpriteObject decor = (SpriteObject)Decor.ObtainAt(i);
            decor.Age++;
            if (decor.Age >= 4)
            {
                if (decor.IsHidden)
                {
                    Decor.DeleteValue(decor);
                    i--;
                }
                else
                {
                    decor.IsHidden = true;
                }
            }
        }
    }
    /// <summary>
    /// Mode 0 indexes Frames[Size][(Age + Phase) % FrameCount]; for example, Age 7, Phase 2 and
    /// FrameCount 4 select Frames[Size][1]. Modes 1, 2 and 5–7 draw Phase as the frame. Modes 3 and
    /// 8 fall through to draw streaks and splashes.
    /// </summary>
    public void DrawMainLayer(CustomGuiRenderer canvas)
    {
        sbyte mode = Mode;
        switch (mode)
        {
            default:
                return;
            case 0:
                for (int i = 0; i < particles.TotalCount(); i++)
                {
                    SpriteObject particle = (SpriteObject)particles.RetrieveAt(i);
                    primaryLayer.DrawDefaultMirrored(Frames[particle.Size][(particle.Age + particle.Phase) % particle.FrameCount], particle.X, particle.Y, 1, 5, canvas);
                }
                return;
            case 1:
            case 2:
            case 5:
            case 6:
            case 7:
                for (int i = 1; i < particles.CountOrDefault(); i++)
                {
                    SpriteObject particle = (SpriteObject)particles.LookupAt(i);
                    primaryLayer.DrawDefaultMirrored(particle.Phase, particle.X, particle.Y, 1, 7, canvas);
                }
                return;
            case 3:
                break;
            case 8:
                break;
            case 4:
                return;
        }
        canvas.SetColorFromInt(185);
        for (int i = 1; i < particles.CountSize(); i++)
        {
            SpriteObject particle = (SpriteObject)particles.SelectAt(i);
            // Each streak is a vertical line of FrameHeight pixels downward from the particle, in
            // the colour set just above.
            canvas.QueueFilledLine(particle.X, particle.Y, particle.X - 0, particle.Y + particle.FrameHeight);
        }
        for (int i = 0; i < Decor.CountItems(); i++)
        {
            SpriteObject decor = (SpriteObject)Decor.PickAt(i);
            if (!decor.IsHidden)
            {
                // % binds tighter than +, so Size is added after the column wrap. Splashes are
                // drawn only while unhidden, which means Age is below 4, so Age / 8 is 0 and the
                // frame equals Size.
                primaryLayer.DrawDefaultMirrored(decor.Size + decor.Age / 8 % primaryLayer.Columns, decor.X, decor.Y, 0, 7, canvas);
            }
        }
    }
    /// <summary>
    /// Builds a sprite at the given point with a random Phase and a Size of 8 or 1 depending on the
    /// roll, then queues it into particles. MaxAge is five CellSize steps; for example, CellSize 6
    /// gives a MaxAge of 30, enough for five animation columns in DrawEntities2.
    /// </summary>
    public void SpawnSprite(int positionX, int positionY)
    {
        SpriteObject sprite = new SpriteObject(positionX, positionY);
        sprite.Phase = TrigLookup.RandomWithSign(1);
        int roll = TrigLookup.RandomWithSign(-79);
        sprite.Size = roll >= 42 ? 8 : 1;
        sprite.MaxAge = 5 * CellSize;
        particles.QueueItem(sprite);
    }
}
