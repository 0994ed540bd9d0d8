public partial class SpriteWorld
{
    /// <summary>
    /// Two frame tables, selected by a sprite's Size in Update. Row 0 has 20 entries and row 1 has
    /// 16, so a sprite's FrameCount becomes 20 or 16. Row 0 steps 0,1,2,1 with five entries each,
    /// and row 1 counts 0 to 7 with two entries each.
    /// </summary>
    public static sbyte[][] Frames = new sbyte[][]
    {
        new sbyte[]
        {
             0,
             0,
             0,
             0,
             0,
             1,
             1,
             1,
             1,
             1,
             2,
             2,
             2,
             2,
             2,
             1,
             1,
             1,
             1,
             1
        },
        new sbyte[]
        {
             0,
             0,
             1,
             1,
             2,
             2,
             3,
             3,
             4,
             4,
             5,
             5,
             6,
             6,
             7,
             7
        }
    };

    /// <summary>
    /// Draws every entry in particles onto the canvas. A sprite's Phase chooses the layer, and its
    /// Age chooses the column within that layer.
    /// </summary>
    public void DrawSprites(CustomGuiRenderer canvas)
    {
        // While background mode is on, nothing is drawn.
        if (AutomationController.GetSharedInstance().BackgroundEnabled)
        {
            return;
        }

        for (int i = 0; i < particles.CountNullSafe(); i++)
        {
            SpriteObject sprite = (SpriteObject) particles.LookupAt(i);
            if (sprite.Phase == 0)
            {
                // Age is divided by CellSize to hold each column for several ticks, then wrapped
                // by the layer's column count. For example, with a CellSize of 4, Age 10 and 3
                // columns, 10 / 4 = 2 and 2 % 3 = 2.
                primaryLayer.DrawTop(sprite.Age / CellSize % primaryLayer.Columns, sprite.X, sprite.Y,
                     sprite.Size, 0, canvas);
            }
            else
            {
                // Any non-zero Phase uses the secondary layer. This includes the Phase values
                // picked at random in Update.
                secondaryLayer.DrawTop(sprite.Age / CellSize % secondaryLayer.Columns, sprite.X,
                    sprite.Y, sprite.Size, 0, canvas);
            }
        }
    }

    /// <summary>
    /// Advances all particles by one tick, using the rules for the current Mode. Wind and velocity
    /// values are applied again only on a tick where the spawn timer has passed its interval.
    /// </summary>
    public void Update()
    {
        spawnTimer++;
        bool windChanged = false;
        // windChanged stays true only for this call. Sprites therefore keep their old velocities
        // until the next time the interval is passed.
        if (spawnTimer > spawnInterval)
        {
            ResetSpawnParameters();
            windChanged = true;
        }

        // Wrapping runs before the per-mode movement, so each mode moves sprites that have already
        // been wrapped.
        WrapParticles();
        sbyte mode = Mode;
        switch (mode)
        {
            default:
                {
                    // Unlisted modes skip all per-sprite work. Wrapping and the timer still
                    // advance.
                    return;
                }

            case 0:
                {
                    for (int i = 0; i < particles.CountNullSafe(); i++)
                    {
                        SpriteObject sprite = (SpriteObject) particles.LookupAt(i);
                        if (windChanged)
                        {
                            sprite.VelocityX = Elevation;
                            sprite.VelocityY = DriftSpeed;
                        }

                        sprite.MoveByVelocity();
                        // A Size 0 sprite switches to Size 1 when RandomWithSign(80) returns zero.
                        // FrameCount is then reset so it matches the length of the new Frames row.
                        if (sprite.Size == 0 && TrigLookup.RandomWithSign(80) == 0)
                        {
                            sprite.Size = 1;
                            sprite.FrameCount = SpriteWorld.Frames[sprite.Size].Length;
                        }
                        else if (sprite.Size == 1 && sprite.Age == 7 && TrigLookup.RandomWithSign(3) == 0)
                        {
                            sprite.Size = 0;
                            sprite.FrameCount = SpriteWorld.Frames[sprite.Size].Length;
                        }
                    }

                    return;
                }

            case 1:
                {
                    for (int i = 0; i < particles.CountNullSafe(); i++)
                    {
                        SpriteObject sprite = (SpriteObject) particles.LookupAt(i);
                        if (windChanged)
                        {
                            sprite.VelocityX = Elevation;
                            // VelocityY flips between 1 and 0 only on wind-change ticks. It never
                            // takes DriftSpeed in this mode.
                            if (sprite.VelocityY == 1 && TrigLookup.RandomWithSign(30) == 0)
                            {
                                sprite.VelocityY = 0;
                            }
                            else if (TrigLookup.RandomWithSign(10) == 0 && sprite.VelocityY != 1)
                            {
                                sprite.VelocityY = 1;
                            }
                        }

                        sprite.MoveByVelocity();
                    }

                    return;
                }

            case 2:
            case 5:
            case 6:
            case 7:
                {
                    for (int i = 0; i < particles.CountNullSafe(); i++)
                    {
                        SpriteObject sprite = (SpriteObject) particles.LookupAt(i);
                        if (windChanged)
                        {
                            sprite.VelocityX = Elevation;
                            sprite.VelocityY = DriftSpeed;
                        }

                        // On a zero roll, Phase is re-picked within FrameCount. Because Phase
                        // chooses the layer when drawing, this can move the sprite between layers.
                        if (TrigLookup.RandomWithSign(5) == 0)
                        {
                            sprite.Phase = TrigLookup.RandomWithSign(sprite.FrameCount);
                        }

                        sprite.MoveByVelocity();
                    }

                    return;
                }

            case 3:
            case 8:
                {
                    for (int i = 0; i < particles.CountNullSafe(); i++)
                    {
                        SpriteObject creature = (SpriteObject) particles.LookupAt(i);
                        if (windChanged)
                        {
                            creature.VelocityX = Elevation;
                        }

                        creature.MoveByVelocity();
                        if (TrigLookup.RandomWithSign(40) == 0)
                        {
                            // When there is no map, the splash falls back to a top of 200 with an
                            // offset of 1.
                            int top = 200;
                            int offset = 1;
                            if (GameClient.Map != null)
                            {
                                top = GameClient.Map.WaterLine;
                                // The random offset is used only when BottomY lies below the water
                                // line. For example, with WaterLine 150 and BottomY 190, the
                                // offset is RandomWithSign(40).
                                if (GameClient.Map.BottomY > top)
                                {
                                    offset = TrigLookup.RandomWithSign(GameClient.Map.BottomY - top);
                                }
                            }

                            SpriteObject splash = new SpriteObject();
                            // The horizontal position is random within one scaled screen width
                            // from the scroll origin.
                            splash.X = GameState.ScrollOrigin.X +
                            TrigLookup.RandomWithSign(InputRouter.ScaledWidth);
                            splash.Y = top + offset;
                            splash.Phase = 1;
                            SpriteObject created = splash;
                            int sizeIndex;
                            if (TrigLookup.RandomWithSign(4) == 0)
                            {
                                sizeIndex = 0;
                            }
                            else
                            {
                                sizeIndex = 1;
                            }

                            // The sizeIndex is doubled, so Size becomes 0 when RandomWithSign(4)
                            // returns zero and 2 otherwise.
                            created.Size = (sbyte) (sizeIndex * 2);
                            Decor.PushBack(splash);
                            creature = PlaceEntity(creature);
                        }
                    }

                    // Ages every decor entry by one tick. An entry whose Age reaches 6 is hidden
                    // on that tick and unlinked on the next tick that finds it hidden.
                    for (int i = 0; i < Decor.CountNullSafe(); i++)
                    {
                        SpriteObject decor = (SpriteObject) Decor.LookupAt(i);
                        decor.Age++;
                        if (decor.Age >= 6)
                        {
                            if (decor.IsHidden)
                            {
                                Decor.UnlinkItem(decor);
                                // The index is stepped back after unlinking so the loop reads this
                                // position again rather than moving past it.
                                i--;
                            }
                            else
                            {
                                decor.IsHidden = true;
                            }
                        }
                    }

                    break;
                }

            case 4:
                {
                    // Mode 4 does no per-sprite work beyond the wrapping already done.
                    break;
                }
        }
    }
}
