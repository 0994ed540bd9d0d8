/// <summary>
/// Runs a sky-and-sea stage entirely through static state. Create sets the world size, loads the
/// sheets, seeds every sprite list, places the player and resets the camera, timers and counters,
/// so it must run before Update or DrawScene. Each frame, Update raises the difficulty counter and
/// moves, recycles and spawns the sprites. It then steps the player through its checkpoint route
/// according to Player.MoveMode and moves the player and the camera. DrawScene paints the layers
/// back to front in world coordinates, then resets the transform for the timer bar, the chunk row
/// and the touch controls. SetMoveMode switches between movement phases and swaps in the end route.
/// </summary>
public class SkyGame
{
    /// <summary>
    /// Width and height of the vertical play column above the spawn point; Create sets them to 170
    /// and 504, so the column spans Y from SpawnY - PlayHeight up to SpawnY.
    /// </summary>
    public static int PlayWidth;
    public static int PlayHeight;
    /// <summary>
    /// World size for this stage, set in Create to 480 by 700; the sea band and the camera bounds
    /// are both derived from it.
    /// </summary>
    public static int ScreenHeight;
    public static int ScreenWidth;

    /// <summary>
    /// Sheets drawn with DrawTop by column index; LoadImages must run before the sprite loops in
    /// Create, which read their Columns to randomise animation offsets.
    /// </summary>
    public static TileSheet SkyEffect0;
    public static TileSheet SkyEffect1;
    public static TileSheet SkyEffect2;
    public static TileSheet SkyEffect3;
    public static TileSheet SkyEffect4;
    public static TileSheet SeaWave1;
    public static TileSheet SeaWave2;
    public static TileSheet RedLineSprite;

    /// <summary>
    /// Current route for the player, each row an [x, y] world point; Create fills it from
    /// StartPositions and SetMoveMode(3) replaces it with EndPositions.
    /// </summary>
    public static int[][] Checkpoints;
    /// <summary>
    /// Bias for cloud spawning, raised to 10, 15 and 20 at fixed frame counts in Update and cleared
    /// by Create; it is subtracted from the bound of the cloud draw, so at 20 that bound falls from
    /// 30 to 10.
    /// </summary>
    public static int DifficultyBonus;

    /// <summary>
    /// Anchor of the play column: its left edge and the Y of its bottom row; Create resets both and
    /// overrides these initialisers, so SpawnY becomes 700 - 120 = 580.
    /// </summary>
    public static int SpawnX = 140;
    public static int SpawnY = InputRouter.ScaledHeight - 100;
    /// <summary>
    /// Index into Checkpoints of the point the player is heading for; moving past the last one ends
    /// that part of the route.
    /// </summary>
    public static int CheckpointIndex = 0;

    /// <summary>
    /// One list per animated layer, each emptied and reseeded in Create; the constructor string is
    /// passed to ObjectList unchanged.
    /// </summary>
    public static ObjectList RiaSongs = new ObjectList("MapGotoSky.Song_Ria");
    public static ObjectList MidSongs = new ObjectList("MapGotoSky.Song_Giua");
    public static ObjectList NearSongs = new ObjectList("MapGotoSky.Song_Nho");
    public static ObjectList KeoSongs = new ObjectList("MapGotoSky.Song_Keo");
    public static ObjectList BienSongs = new ObjectList("MapGotoSky.Song_Bien");
    public static ObjectList BienNhoSongs = new ObjectList("MapGotoSky.Song_Bien_Nho");
    public static ObjectList Clouds = new ObjectList("MapGotoSky.May");
    public static ObjectList Deaths = new ObjectList("MapGotoSky.Die");
    public static ObjectList GotoClouds = new ObjectList("MapGotoSky.May_Goto");

    /// <summary>
    /// Cloud and goto images are indexed by a sprite's Phase, so Phase must stay within 0..2 for
    /// both lists.
    /// </summary>
    public static LoadedImage[] CloudImages = new LoadedImage[3];
    public static LoadedImage[] GotoImages = new LoadedImage[3];

    /// <summary>
    /// Per-tile column indices for the seven-tile rows of the column, giving the first and last
    /// tile their own frames while the five middle tiles share one; after the two-frame flicker is
    /// added, WaveFrameSteps puts the ends on columns 0/1 and 4/5 and the middle on 2/3.
    /// </summary>
    public static int[] WaveFrames = new int[] { 0, 1, 1, 1, 1, 1, 2 };
    public static int[] WaveFrameSteps = new int[] { 0, 2, 2, 2, 2, 2, 4 };
    /// <summary>
    /// Route points stored as [x, height above ScreenHeight - 30]; Y is flipped when copied into
    /// Checkpoints, so {180, 90} becomes the world point (180, 580).
    /// </summary>
    public static int[][] StartPositions = { new int[] { 180, 90 }, new int[] { 220, 120 }, new int[] { 200, 190 }, new int[] { 244, 270 }, new int[] { 184, 320 } };
    /// <summary>
    /// End route used once MoveMode is 3; with ScreenHeight 700 these become (244, 250) and (184,
    /// 70).
    /// </summary>
    public static int[][] EndPositions = { new int[] { 244, 420 }, new int[] { 184, 600 } };

    /// <summary>
    /// HasCheckpoint is set when the player reaches the first start point; StageFinished is set by
    /// SetMoveMode(2) or when the camera reaches its top limit in mode 3.
    /// </summary>
    public static bool HasCheckpoint = false;
    public static bool StageFinished = false;
    /// <summary>
    /// Frames since Create; it drives the difficulty steps and holds cloud spawning off until it
    /// passes 1000.
    /// </summary>
    public static int FrameCount = 0;

    /// <summary>
    /// Rebuilds the stage from scratch. Each list is reset before its loop so that a second call
    /// does not double the sprites.
    /// </summary>
    public static void Create()
    {
        ScreenHeight = 700;
        ScreenWidth = 480;
        SpawnX = 140;
        SpawnY = ScreenHeight - 120;
        PlayWidth = 170;
        PlayHeight = 504;
        LoadImages();

        // Two stacks of edge sprites, one just inside each side of the column (x 141 and 309),
        // spaced 24 pixels upward from 556; 504 / 24 = 21 with an inclusive bound gives 22 pairs.
        // A random Age staggers their frames, and Size is passed as the draw transform.
        RiaSongs.DropAll();
        for (int i = 0; i <= PlayHeight / 24; i++)
        {
            SpriteObject left = new SpriteObject(SpawnX + 1, SpawnY - 24 - i * 24);
            left.Size = 2;
            left.Age = TrigLookup.RandomWithSign(SkyEffect0.Columns * 2);
            left.VelocityY = -8;
            RiaSongs.PushBack(left);
            SpriteObject right = new SpriteObject(SpawnX - 1 + PlayWidth, SpawnY - 24 - i * 24);
            right.Size = 0;
            right.Age = TrigLookup.RandomWithSign(SkyEffect0.Columns * 2);
            right.VelocityY = -8;
            RiaSongs.PushBack(right);
        }
        // Phase-0 rows that recycle forever. The first starts at the column bottom (152, 565), and
        // each later one is lifted by 80 per index plus a random amount so they don't scroll in
        // step.
        MidSongs.DropAll();
        for (int j = 0; j < InputRouter.ScaledHeight / 60; j++)
        {
            SpriteObject mid = new SpriteObject(SpawnX + 12, SpawnY - 15);
            if (j > 0)
            {
                mid.Y -= 80 * j + TrigLookup.RandomWithSign(40);
            }
            mid.Phase = 0;
            mid.VelocityY = -8;
            MidSongs.PushBack(mid);
        }
        // Seeds rising sprites at random points across the column and up to 24 pixels past each
        // side, each with its own upward speed so they spread out.
        NearSongs.DropAll();
        for (int k = 0; k < InputRouter.ScaledHeight / 60; k++)
        {
            SpriteObject near = new SpriteObject(SpawnX - 24 + TrigLookup.RandomWithSign(PlayWidth + 48), SpawnY - 15 - TrigLookup.RandomWithSign(PlayHeight));
            near.Phase = 0;
            near.VelocityY = -TrigLookup.RandomWithSign(7, 12);
            NearSongs.PushBack(near);
        }
        // Twelve short-lived sprites start 40 pixels below SpawnY. Their offset from SpawnX,
        // compared with thirds of PlayWidth + 36 (68 and 136), picks phase, transform and drift; X
        // = 180 gives offset 40, the first third, so Phase 1, Size 0, VelocityX 2.
        KeoSongs.DropAll();
        for (int l = 0; l < 12; l++)
        {
            SpriteObject drop = new SpriteObject(SpawnX - 24 + TrigLookup.RandomWithSign(PlayWidth + 48), SpawnY + 40);
            if (drop.X - SpawnX < (PlayWidth + 36) / 3)
            {
                drop.Phase = 1;
                drop.Size = 0;
                drop.VelocityX = 2;
            }
            else if (drop.X - SpawnX > (PlayWidth + 36) / 3 * 2)
            {
                drop.Phase = 1;
                drop.Size = 2;
                drop.VelocityX = TrigLookup.RandomPositiveNonZeroB(2);
            }
            else
            {
                drop.Phase = 0;
                drop.Size = 0;
                drop.VelocityX = -2;
            }
            drop.VelocityY = -7;
            KeoSongs.PushBack(drop);
        }
        // Sea tiles under the column on a 24-pixel grid starting at x 72, two tiles left of
        // SpawnX, and at row 576. There are two full rows, a third row that skips the first and
        // last columns, and a row above only at the outer columns. Random Phase and Size start
        // each tile at a different frame and transform.
        BienSongs.DropAll();
        for (int m = 0; m < PlayWidth / TileMap.TileSize + 5; m++)
        {
            SpriteObject sea0 = new SpriteObject((SpawnX / 24 - 2) * 24 + m * 24, SpawnY / 24 * 24);
            sea0.Phase = TrigLookup.RandomWithSign((SeaWave1.Columns + 1) * 2);
            sea0.Size = TrigLookup.RandomWithSign(5) != 0 ? 2 : 0;
            BienSongs.PushBack(sea0);
            SpriteObject sea1 = new SpriteObject((SpawnX / 24 - 2) * 24 + m * 24, (SpawnY / 24 + 1) * 24);
            sea1.Phase = TrigLookup.RandomWithSign((SeaWave1.Columns + 1) * 2);
            sea1.Size = TrigLookup.RandomWithSign(5) != 0 ? 2 : 0;
            BienSongs.PushBack(sea1);
            if (m != 0 && m != PlayWidth / TileMap.TileSize + 4)
            {
                SpriteObject sea2 = new SpriteObject((SpawnX / 24 - 2) * 24 + m * 24, (SpawnY / 24 + 2) * 24);
                sea2.Phase = TrigLookup.RandomWithSign((SeaWave1.Columns + 1) * 2);
                sea2.Size = TrigLookup.RandomWithSign(5) != 0 ? 2 : 0;
                BienSongs.PushBack(sea2);
                if (m <= 2 || m >= PlayWidth / TileMap.TileSize)
                {
                    SpriteObject sea3 = new SpriteObject((SpawnX / 24 - 2) * 24 + m * 24, (SpawnY / 24 - 1) * 24);
                    sea3.Phase = TrigLookup.RandomWithSign((SeaWave1.Columns + 1) * 2);
                    sea3.Size = TrigLookup.RandomWithSign(5) != 0 ? 2 : 0;
                    BienSongs.PushBack(sea3);
                }
            }
        }
        // Grid of small waves across the full width and the bottom 160 pixels; BoostAge picks the
        // sheet at draw time, 0 for SeaWave1 and any other value for SeaWave2.
        BienNhoSongs.DropAll();
        for (int n = 0; n <= ScreenWidth / TileMap.TileSize; n++)
        {
            for (int i1 = 0; i1 <= 160 / TileMap.TileSize; i1++)
            {
                SpriteObject wave = new SpriteObject(n * TileMap.TileSize, ScreenHeight - 160 + i1 * TileMap.TileSize);
                wave.Phase = TrigLookup.RandomWithSign(14);
                wave.BoostAge = TrigLookup.RandomWithSign(6);
                wave.Size = TrigLookup.RandomWithSign(5);
                wave.VelocityX = 0;
                wave.VelocityY = 0;
                BienNhoSongs.PushBack(wave);
            }
        }
        Clouds.DropAll();
        Deaths.DropAll();
        // Start route: X is copied and Y is converted from height above ScreenHeight - 30 into a
        // world Y.
        Checkpoints = RuntimeUtils.CreateJaggedInt(StartPositions.Length, 2);
        for (int i2 = 0; i2 < StartPositions.Length; i2++)
        {
            Checkpoints[i2] = new int[2];
            Checkpoints[i2][0] = StartPositions[i2][0];
            Checkpoints[i2][1] = ScreenHeight - 30 - StartPositions[i2][1];
        }
        // Three staggered cloud rows for the end phase, at Y 100, 89 and 80 with spacings of 45,
        // 86 and 70. Phase picks the goto image and also whether DrawScene paints the row behind
        // the player (0) or in front (1, 2).
        GotoClouds.DropAll();
        for (int i4 = 0; i4 <= 10; i4++)
        {
            SpriteObject cloud0 = new SpriteObject(i4 * 45, ScreenHeight - 30 - 550 - 20);
            cloud0.Phase = 0;
            GotoClouds.PushBack(cloud0);
        }
        for (int i5 = 0; i5 <= 5; i5++)
        {
            SpriteObject cloud1 = new SpriteObject(i5 * 86, ScreenHeight - 30 - 550 - 6 - 25);
            cloud1.Phase = 1;
            GotoClouds.PushBack(cloud1);
        }
        for (int i6 = 0; i6 <= 6; i6++)
        {
            SpriteObject cloud2 = new SpriteObject(i6 * 70, ScreenHeight - 30 - 550 - 20 - 20);
            cloud2.Phase = 2;
            GotoClouds.PushBack(cloud2);
        }
        GameClient.ServerSelectScreen.PendingPayload = null;
        CheckpointIndex = 0;
        // The player starts at (50, 670) with speed 2, heading for the first checkpoint (180, 580)
        // with IsMovingToTarget set. It gets a fresh wake renderer built from that position and
        // its direction.
        GameScreen.Player.SetSpeeds(2, 2);
        GameScreen.Player.PositionX = 50;
        GameScreen.Player.PositionY = ScreenHeight - 30;
        GameScreen.Player.Frame = 2;
        GameScreen.Player.Direction = 2;
        GameScreen.Player.Renderer = new BoatWakeEffect(GameScreen.Player.WakeSprite, GameScreen.Player.PositionX, GameScreen.Player.PositionY, 0, GameScreen.Player.Direction);
        GameScreen.Player.Renderer.SetFrameIndicesFifth(GameScreen.Player.FrameIndices, GameScreen.Player.WakeFrameStep);
        GameScreen.Player.TargetX = Checkpoints[CheckpointIndex][0];
        GameScreen.Player.TargetY = Checkpoints[CheckpointIndex][1];
        GameScreen.Player.IsMovingToTarget = true;
        // Camera reset to 0,0. Bounds come from the world size less the scaled view size and from
        // the player's position less the viewport size, so this must follow the player placement.
        GameState.enterSignal.X = 0;
        GameState.enterSignal.Y = 0;
        GameState.enterSignal.ConfigureBoundsLoose(ScreenWidth - InputRouter.ScaledWidth, ScreenHeight - InputRouter.ScaledHeight, GameScreen.Player.PositionX - InputRouter.ViewportWidth, GameScreen.Player.PositionY - InputRouter.ViewportHeight);
        // Clears stage flags, counters and the battle timer so that a repeated Create starts a
        // clean run.
        HasCheckpoint = false;
        StageFinished = false;
        FrameCount = 0;
        DifficultyBonus = 0;
        BattleScene.TimeLimit = 0;
        BattleScene.StartTime = 0L;
    }

    /// <summary>
    /// Loads each sheet with its tile size (24x24 for most, 36x32 and 48x48 for two) and fills the
    /// cloud and goto arrays from files numbered 0..2 to match the arrays' length.
    /// </summary>
    public static void LoadImages()
    {
        SkyEffect0 = new TileSheet(LoadedImage.LoadImageFromText("/bg/eff_sky0.png"), 24, 24);
        SkyEffect1 = new TileSheet(LoadedImage.LoadImageFromText("/bg/eff_sky1.png"), 24, 24);
        SkyEffect2 = new TileSheet(LoadedImage.LoadImageFromText("/bg/eff_sky2.png"), 36, 32);
        SkyEffect3 = new TileSheet(LoadedImage.LoadImageFromText("/bg/eff_sky3.png"), 24, 24);
        SkyEffect4 = new TileSheet(LoadedImage.LoadImageFromText("/bg/eff_sky4.png"), 24, 24);
        SeaWave1 = new TileSheet(LoadedImage.LoadImageFromText("/bg/sea1.png"), 24, 24);
        SeaWave2 = new TileSheet(LoadedImage.LoadImageFromText("/bg/sea2.png"), 24, 24);
        RedLineSprite = new TileSheet(LoadedImage.LoadImageFromText("/bg/redline6.png"), 48, 48);
        for (int i = 0; i < CloudImages.Length; i++)
        {
            CloudImages[i] = LoadedImage.LoadImageFromText("/bg/cloud" + i.ToString() + ".png");
        }
        for (int i = 0; i < GotoImages.Length; i++)
        {
            GotoImages[i] = LoadedImage.LoadImageFromText("/bg/goto" + i.ToString() + ".png");
        }
    }

    /// <summary>
    /// Draw entry point; it only forwards to DrawScene.
    /// </summary>
    public static void Render2(CustomGuiRenderer g)
    {
        DrawScene(g);
    }

    /// <summary>
    /// Paints from back to front: sea, the secondary menu, waves, background clouds, the end-phase
    /// sky, the column and its sprites, the player, then the foreground clouds. HUD parts follow
    /// after the transform reset.
    /// </summary>
    public static void DrawScene(CustomGuiRenderer g)
    {
        // Paints the bottom 200 world pixels (Y 500 to 700) in one color behind the wave tiles.
        g.SetColorFromInt(4367095);
        g.DrawRect(0, ScreenHeight - 200, ScreenWidth, 200);
        if (GameClient.SecondaryMenuState != null)
        {
            GameClient.SecondaryMenuState.Render2(g);
        }
        // Small waves show while Phase / 2 is below 7. A zero BoostAge draws from SeaWave1;
        // otherwise SeaWave2 draws at a column shifted by 3 and wrapped by its column count. Size
        // 0 maps to transform 2 and any other Size to 0.
        for (int i = 0; i < BienNhoSongs.CountNullSafe(); i++)
        {
            SpriteObject v = (SpriteObject)BienNhoSongs.LookupAt(i);
            if (v.Phase / 2 < 7)
            {
                if (v.BoostAge == 0)
                {
                    SeaWave1.DrawTop(v.Phase / 2, v.X, v.Y, v.Size == 0 ? 2 : 0, 0, g);
                }
                else
                {
                    SeaWave2.DrawTop((3 + v.Phase / 2) % SeaWave2.Columns, v.X, v.Y, v.Size == 0 ? 2 : 0, 0, g);
                }
            }
        }
        // Sea tiles draw only while Phase / 2 is within the sheet; past the last column they stay
        // hidden until UpdateObjects restarts them.
        for (int i = 0; i < BienSongs.CountNullSafe(); i++)
        {
            SpriteObject v = (SpriteObject)BienSongs.LookupAt(i);
            if (v.Phase / 2 < SeaWave1.Columns)
            {
                SeaWave1.DrawTop(v.Phase / 2, v.X, v.Y, v.Size, 0, g);
            }
        }
        // Clouds with a nonzero Size are drawn here, behind the column and the player; Size 0
        // clouds are drawn later, in front.
        for (int i = 0; i < Clouds.CountNullSafe(); i++)
        {
            SpriteObject v = (SpriteObject)Clouds.LookupAt(i);
            if (v.Size != 0)
            {
                g.DrawSpriteScaled(CloudImages[v.Phase], v.X, v.Y, 3);
            }
        }
        // End phase only: a 40-pixel band at Y 60 spans the scaled view from the camera X, then
        // the phase-0 goto row is drawn behind everything that follows.
        if (GameScreen.Player.MoveMode == 3)
        {
            g.SetColorFromInt(14284799);
            g.DrawRect(GameState.enterSignal.X, ScreenHeight - 30 - 550 - 60, InputRouter.ScaledWidth, 40);
            for (int i = 0; i < GotoClouds.CountNullSafe(); i++)
            {
                SpriteObject v = (SpriteObject)GotoClouds.LookupAt(i);
                if (v.Phase == 0)
                {
                    if (v.X + 25 > GameState.enterSignal.X || v.X - 25 < GameState.enterSignal.X + InputRouter.ScaledWidth)
                    {
                        g.DrawSpriteScaled(GotoImages[0], v.X, v.Y, 0);
                    }
                }
            }
        }

        // Column body from SpawnX + 3, 164 pixels wide, from Y 76 down 480 pixels. It is capped by
        // a seven-tile row at SpawnY - 24 whose frames alternate every two client frames.
        g.SetColorFromInt(5555965);
        g.DrawRect(SpawnX + 3, SpawnY - PlayHeight, PlayWidth - 6, PlayHeight - 24);
        for (int i = 0; i < 7; i++)
        {
            SkyEffect3.DrawTop(WaveFrameSteps[i] + GameClient.FrameCounter / 2 % 2, SpawnX + 1 + i * 24, SpawnY - 24, 0, 0, g);
        }

        // Edge sprites advance one frame every two Ages and wrap by the sheet's column count, so a
        // random start Age only offsets the cycle.
        for (int i = 0; i < RiaSongs.CountNullSafe(); i++)
        {
            SpriteObject v = (SpriteObject)RiaSongs.LookupAt(i);
            SkyEffect0.DrawTop(v.Age / 2 % SkyEffect0.Columns, v.X, v.Y, v.Size, 3, g);
        }
        // Each MidSongs entry is drawn as a row of seven 24-pixel tiles from its X, using
        // WaveFrames for the end and middle tiles.
        for (int i = 0; i < MidSongs.CountNullSafe(); i++)
        {
            SpriteObject v = (SpriteObject)MidSongs.LookupAt(i);
            for (int j = 0; j < 7; j++)
            {
                SkyEffect1.DrawTop(WaveFrames[j], v.X + j * 24, v.Y, 0, 3, g);
            }
        }
        for (int i = 0; i < NearSongs.CountNullSafe(); i++)
        {
            SpriteObject v = (SpriteObject)NearSongs.LookupAt(i);
            SkyEffect2.DrawTop(v.Age / 2 % SkyEffect2.Columns, v.X, v.Y, 0, 3, g);
        }
        // The frame is Phase * 4 + BoostAge: Phase selects a four-column block and BoostAge the
        // step within it, so Phase 1 with BoostAge 3 draws column 7.
        for (int i = 0; i < KeoSongs.CountNullSafe(); i++)
        {
            SpriteObject v = (SpriteObject)KeoSongs.LookupAt(i);
            SkyEffect4.DrawTop(v.Phase * 4 + v.BoostAge, v.X, v.Y, v.Size, 3, g);
        }
        // The player is drawn above the column sprites; Deaths and Size 0 clouds are drawn over
        // it.
        GameScreen.Player.DrawUnit(g);
        for (int i = 0; i < Deaths.CountNullSafe(); i++)
        {
            SpriteObject v = (SpriteObject)Deaths.LookupAt(i);
            SkyEffect4.DrawTop(v.Phase * 4 + v.BoostAge, v.X, v.Y, v.Size, 3, g);
        }
        for (int i = 0; i < Clouds.CountNullSafe(); i++)
        {
            SpriteObject v = (SpriteObject)Clouds.LookupAt(i);
            if (v.Size == 0)
            {
                g.DrawSpriteScaled(CloudImages[v.Phase], v.X, v.Y, 3);
            }
        }
        // End phase: goto rows with Phase 1 and 2 are drawn in front of the player.
        if (GameScreen.Player.MoveMode == 3)
        {
            for (int i = 0; i < GotoClouds.CountNullSafe(); i++)
            {
                SpriteObject v = (SpriteObject)GotoClouds.LookupAt(i);
                if (v.Phase != 0)
                {
                    if (v.X + 45 > GameState.enterSignal.X || v.X - 45 < GameState.enterSignal.X + InputRouter.ScaledWidth)
                    {
                        g.DrawSpriteScaled(GotoImages[v.Phase], v.X, v.Y, 0);
                    }
                }
            }
        }
        // From here on drawing uses screen coordinates, so the HUD stays fixed while the camera
        // moves.
        GameClient.ResetCanvasTransform(g);
        // The timer bar and the chunk row appear only once MapChunks is set.
        if (GamePacketHandler.MapChunks != null)
        {
            g.SetColorFromInt(0);
            g.DrawBoxOutline(InputRouter.ViewportWidth - 40 - 1, BattleScene.BarY - 20 - 1, 81, 8);
            // Remaining time is TimeLimit less the server time elapsed since StartTime; a limit of
            // 30000 with 12000 elapsed leaves 18000. In MoveMode 1, any value at or below zero is
            // drawn as 0.
            int width = (int)(BattleScene.TimeLimit - (GameClient.LastServerTime - BattleScene.StartTime));
            if (width <= 0 && GameScreen.Player.MoveMode == 1)
            {
                width = 0;
            }
            GameScreen3.DrawItemSlot(
                g,
                1,
                width,
                BattleScene.TimeLimit,
                InputRouter.ViewportWidth - 40,
                BattleScene.BarY - 20,
                0,
                7,
                80,
                4,
                false,
                0,
                false,
                0,
                1L
            );
            DrawHealthBar(g);
        }
        // Touch-only controls follow: the arrow pad and, while the action cooldown runs, the icons
        // of held slots that match the active slot.
        if (!GameClient.IsTouchMode)
        {
            return;
        }

        g.DrawSpriteScaled(GameScreen3.ArrowSprites[0], GameScreen3.CenterX, GameScreen3.CenterY, 3);

        for (int i = 0; i < 4; i++)
        {
            if (GameScreen3.ActionCooldown > 0 && GameScreen.ActionQueueRef.HeldSlots[i] == GameScreen3.ActiveSlot)
            {
                GameScreen.ActionQueueRef.DrawIcon(g, i);
            }
        }
    }

    public static void DrawHealthBar(CustomGuiRenderer g)
    {
        // Lays out one cell per MapChunks entry, ElementCount pixels apart, starting at
        // ViewportWidth less half the count times ElementCount; 6 chunks of 16 start at
        // ViewportWidth - 48.
        int width = InputRouter.ViewportWidth - GamePacketHandler.MapChunks.Length / 2 * GameScreen3.ElementCount;
        int length = GamePacketHandler.MapChunks.Length;
        for (int i = 0; i < length; i++)
        {
            int start = i;
            // Source X into FillSprite11: the first cell takes the left segment (0), the last
            // takes the right (2 * ElementCount) and the rest take the middle, so the frame reads
            // as one bar.
            int num3 = GameScreen3.ElementCount;
            if (start == 0)
            {
                num3 = 0;
            }
            else if (start == length - 1)
            {
                num3 = GameScreen3.ElementCount * 2;
            }

            g.DrawHolderScaled(FrameRenderer.FillSprite11, num3, 0, GameScreen3.ElementCount, GameScreen3.ElementCount, 0, width + i * GameScreen3.ElementCount - GameScreen3.ElementCount / 2, BattleScene.BarY - GameScreen3.ElementCount / 2, 0);
            g.DrawSpriteScaled(GamePacketHandler.MapChunks[i], width + (i * GameScreen3.ElementCount), BattleScene.BarY, 3);

            // Cells up to Actor.LastSkillIndex get an overlay; HandleSkillKeys raises that index
            // on each sent key, so the overlay grows one cell per press.
            if (start <= Actor.LastSkillIndex)
            {
                g.DrawHolderScaled(FrameRenderer.EdgeTopSprite, 0, 0, GameScreen3.ElementCount, GameScreen3.ElementCount, 0, width + i * GameScreen3.ElementCount - GameScreen3.ElementCount / 2, BattleScene.BarY - GameScreen3.ElementCount / 2, 0);
            }
        }
    }

    /// <summary>
    /// Per-frame order: difficulty counter, sprite motion, route, key input in mode 1, player and
    /// camera movement, and finally the action cooldown.
    /// </summary>
    public static void Update()
    {
        FrameCount++;
        // These are exact-equality checks, so each step fires on a single frame and the bonus then
        // holds until Create resets it.
        if (FrameCount == 2000)
        {
            DifficultyBonus = 10;
        }
        else if (FrameCount == 2500)
        {
            DifficultyBonus = 15;
        }
        else if (FrameCount == 3500)
        {
            DifficultyBonus = 20;
        }

        // Checkpoints are advanced before Player.UpdateRiding, so a newly set target is already used
        // in this frame's movement. The camera then updates after the player has moved.
        UpdateObjects();
        UpdateCheckpoints();

        if (GameScreen.Player.MoveMode == 1)
        {
            HandleSkillKeys();
        }

        GameScreen.Player.UpdateRiding();

        // camera
        GameState.enterSignal.Update();

        // The cooldown counts down by one per frame and stops at 0; DrawScene shows slot icons
        // only while it is above 0.
        if (GameScreen3.ActionCooldown > 0)
        {
            GameScreen3.ActionCooldown--;
        }
    }

    /// <summary>
    /// Stores the player's MoveMode and runs the entry work for modes 2 and 3; any other mode only
    /// stores the value.
    /// </summary>
    public static void SetMoveMode(sbyte mode)
    {
        GameScreen.Player.MoveMode = mode;
        switch (mode)
        {
            // Mode 2 launches the player up and left at (-8, -12), clears its wake particles and
            // marks the stage finished.
            case 2:
                GameScreen.Player.VelocityY = -12;
                GameScreen.Player.VelocityX = -8;
                GameScreen.Player.Renderer.Particles.DropAll();
                StageFinished = true;
                return;
            // Mode 3 restarts the route at index 0 with EndPositions converted like the start
            // route, then aims the player at (244, 250); it leaves IsMovingToTarget as it is.
            case 3:
                CheckpointIndex = 0;
                Checkpoints = RuntimeUtils.CreateJaggedInt(EndPositions.Length, 2);
                for (int i = 0; i < EndPositions.Length; i++)
                {
                    Checkpoints[i] = new int[2];
                    Checkpoints[i][0] = EndPositions[i][0];
                    Checkpoints[i][1] = ScreenHeight - 30 - EndPositions[i][1];
                }
                GameScreen.Player.TargetX = Checkpoints[CheckpointIndex][0];
                GameScreen.Player.TargetY = Checkpoints[CheckpointIndex][1];
                return;
        }
    }

    /// <summary>
    /// Aims the player at Checkpoints[CheckpointIndex]; callers must keep the index within the
    /// array.
    /// </summary>
    public static void SetPlayerTarget()
    {
        GameScreen.Player.TargetX = Checkpoints[CheckpointIndex][0];
        GameScreen.Player.TargetY = Checkpoints[CheckpointIndex][1];
        GameScreen.Player.IsMovingToTarget = true;
    }

    /// <summary>
    /// Advances the route according to MoveMode; a checkpoint counts as reached when the player is
    /// under 10 pixels off on both axes.
    /// </summary>
    public static void UpdateCheckpoints()
    {
        if (GameScreen.Player.MoveMode == 0)
        {
            // Start route: returns early when the route is done or the player is still 10 or more
            // pixels off on either axis.
            if (CheckpointIndex >= Checkpoints.Length || TrigLookup.AbsoluteValueC(GameScreen.Player.PositionX - Checkpoints[CheckpointIndex][0]) >= 10 || TrigLookup.AbsoluteValueC(GameScreen.Player.PositionY - Checkpoints[CheckpointIndex][1]) >= 10)
            {
                return;
            }
            CheckpointIndex++;
            // Past the last start point, the player stops and switches to mode 1, where it wanders
            // instead of following checkpoints.
            if (CheckpointIndex >= Checkpoints.Length)
            {
                GameScreen.Player.VelocityX = 0;
                GameScreen.Player.VelocityY = 0;
                GameScreen.Player.MoveMode = 1;
                return;
            }
            SetPlayerTarget();
            // Reaching the first point doubles the speed set in Create, from 2 to 4, and marks
            // HasCheckpoint.
            if (CheckpointIndex == 1)
            {
                HasCheckpoint = true;
                GameScreen.Player.SetSpeeds(4, 4);
                return;
            }
        }
        else if (GameScreen.Player.MoveMode == 1)
        {
            // Mode 1: once within 4 pixels of its target, and only when a random draw is 0, the
            // player picks a new X of SpawnX + 20 (160) plus a draw on PlayWidth - 76 (94). Y is
            // left unchanged.
            if (TrigLookup.AbsoluteValueC(GameScreen.Player.PositionX - GameScreen.Player.TargetX) < 4 && TrigLookup.AbsoluteValueC(GameScreen.Player.PositionY - GameScreen.Player.TargetY) < 4 && TrigLookup.RandomWithSign(25) == 0)
            {
                GameScreen.Player.TargetX = SpawnX + 20 + TrigLookup.RandomWithSign(PlayWidth - 76);
                return;
            }
        }
        else
        {
            // Modes other than 0, 1 and 3 do nothing here.
            if (GameScreen.Player.MoveMode != 3)
            {
                return;
            }
            // End route: advances like the start route, but after the last point the index stays
            // past the end and the target is left unchanged.
            if (CheckpointIndex < Checkpoints.Length && TrigLookup.AbsoluteValueC(GameScreen.Player.PositionX - Checkpoints[CheckpointIndex][0]) < 10 && TrigLookup.AbsoluteValueC(GameScreen.Player.PositionY - Checkpoints[CheckpointIndex][1]) < 10)
            {
                CheckpointIndex++;
                if (CheckpointIndex < Checkpoints.Length)
                {
                    SetPlayerTarget();
                }
            }
            // Once the camera target reaches Y 85 (700 - 30 - 540 - 45) or above, it is clamped
            // there and the stage is marked finished, on every frame this holds.
            if (GameState.enterSignal.TargetY <= ScreenHeight - 30 - 540 - 45)
            {
                GameState.enterSignal.TargetY = ScreenHeight - 30 - 540 - 45;
                StageFinished = true;
            }
        }
    }

    /// <summary>
    /// Moves every layer, recycles or drops sprites that leave the column, advances the sea
    /// animations, then randomly spawns new sprites.
    /// </summary>
    public static void UpdateObjects()
    {
        for (int i = 0; i < RiaSongs.CountNullSafe(); i++)
        {
            SpriteObject b = (SpriteObject)RiaSongs.LookupAt(i);
            b.Y += b.VelocityY;
            b.Age++;
            // Edge sprites scroll up 8 per frame and wrap from above Y 76 back to 556, so the
            // stacks look endless.
            if (b.Y < SpawnY - PlayHeight)
            {
                b.Y = SpawnY - 24;
            }
        }

        for (int i = 0; i < MidSongs.CountNullSafe(); i++)
        {
            SpriteObject b = (SpriteObject)MidSongs.LookupAt(i);
            b.Y += b.VelocityY;
            b.Age++;
            if (b.Y < SpawnY - PlayHeight)
            {
                // Seeded rows (Phase 0) wrap back to the column bottom while spawned rows (Phase
                // 1) are removed; i is stepped back so the entry shifted into slot i is not
                // skipped.
                if (b.Phase == 0)
                {
                    b.Y = SpawnY - 15;
                }
                else
                {
                    MidSongs.DeleteSlot(i);
                    i--;
                }
            }
        }
        for (int i = 0; i < NearSongs.CountNullSafe(); i++)
        {
            SpriteObject b = (SpriteObject)NearSongs.LookupAt(i);
            b.Y += b.VelocityY;
            b.Age++;
            if (b.Y < SpawnY - PlayHeight)
            {
                NearSongs.DeleteSlot(i);
                i--;
            }
        }
        for (int i = 0; i < NearSongs.CountNullSafe(); i++)
        {
            SpriteObject b = (SpriteObject)NearSongs.LookupAt(i);
            b.Y += b.VelocityY;
            b.Age++;
            if (b.Y < SpawnY - PlayHeight)
            {
                NearSongs.DeleteSlot(i);
                i--;
            }
        }

        for (int i = 0; i < KeoSongs.CountNullSafe(); i++)
        {
            SpriteObject b = (SpriteObject)KeoSongs.LookupAt(i);
            b.Y += b.VelocityY;
            b.X += b.VelocityX;
            b.Age++;
            // BoostAge ramps 1, 2, 3 for Ages 1 to 3, holds 3 for Ages 4 to 6, falls 2, 1, 0 for
            // Ages 7 to 9 and is 0 after that. Rising 7 per frame from Y 620, a sprite is removed
            // once Y drops below 556, which takes 10 moves.
            if (b.Age < 4)
            {
                b.BoostAge = b.Age;
            }
            else if (b.Age <= 6)
            {
                b.BoostAge = 3;
            }
            else if (b.Age > 6 && b.Age < 10)
            {
                b.BoostAge = 9 - b.Age;
            }
            else
            {
                b.BoostAge = 0;
            }
            if (b.Y < SpawnY - 24)
            {
                KeoSongs.DeleteSlot(i);
                i--;
            }
        }
        for (int i = 0; i < BienSongs.CountNullSafe(); i++)
        {
            SpriteObject b = (SpriteObject)BienSongs.LookupAt(i);
            // Phase counts two frames per column. After the last column the tile stays hidden, and
            // each frame a draw on 4 may restart it with a new transform.
            b.Phase++;
            if (b.Phase / 2 >= SeaWave1.Columns && TrigLookup.RandomWithSign(4) == 0)
            {
                b.Phase = 0;
                b.Size = TrigLookup.RandomWithSign(5) != 0 ? 2 : 0;
            }
        }
        for (int i = 0; i < BienNhoSongs.CountNullSafe(); i++)
        {
            SpriteObject b = (SpriteObject)BienNhoSongs.LookupAt(i);
            // Small waves restart on a draw on 10 instead of 4 and re-roll both their sheet choice
            // and their transform.
            b.Phase++;
            if (b.Phase / 2 >= SeaWave1.Columns && TrigLookup.RandomWithSign(10) == 0)
            {
                b.Phase = 0;
                b.BoostAge = TrigLookup.RandomWithSign(6);
                b.Size = TrigLookup.RandomWithSign(5);
            }
        }
        for (int i = 0; i < Clouds.CountNullSafe(); i++)
        {
            SpriteObject b = (SpriteObject)Clouds.LookupAt(i);
            b.MoveByVelocity();
            // A cloud is dropped once it is 50 pixels left of the camera X or 15 pixels below the
            // bottom of the scaled view.
            if (b.X < GameState.enterSignal.X - 50 || b.Y > GameState.enterSignal.Y + InputRouter.ScaledHeight + 15)
            {
                Clouds.DeleteSlot(i);
                i--;
            }
        }
        // Random spawns: an extra Phase-1 row at the column bottom that is removed rather than
        // recycled, a rising sprite inside the column, and a burst sized by a draw with bounds 2
        // and 4. The burst's left and middle thirds drift by 1 instead of 2.
        if (TrigLookup.RandomWithSign(20) == 0)
        {
            SpriteObject v = new SpriteObject(SpawnX + 18, SpawnY - 15);
            v.Phase = 1;
            v.VelocityY = -TrigLookup.RandomWithSign(6, 10);
            MidSongs.PushBack(v);
        }
        if (TrigLookup.RandomWithSign(5) == 0)
        {
            SpriteObject v2 = new SpriteObject(SpawnX + 18 + TrigLookup.RandomWithSign(PlayWidth - 36), SpawnY - 15 - TrigLookup.RandomWithSign(10));
            v2.Phase = 0;
            v2.VelocityY = -TrigLookup.RandomWithSign(7, 12);
            NearSongs.PushBack(v2);
        }
        if (TrigLookup.RandomWithSign(3) == 0)
        {
            int i1 = TrigLookup.RandomWithSign(2, 4);
            for (int i = 0; i < i1; i++)
            {
                SpriteObject v3 = new SpriteObject(SpawnX - 24 + TrigLookup.RandomWithSign(PlayWidth + 48), SpawnY + 40);
                if (v3.X - SpawnX < (PlayWidth + 36) / 3)
                {
                    v3.Phase = 1;
                    v3.Size = 0;
                    v3.VelocityX = 1;
                }
                else if (v3.X - SpawnX > (PlayWidth + 36) / 3 * 2)
                {
                    v3.Phase = 1;
                    v3.Size = 2;
                    v3.VelocityX = TrigLookup.RandomPositiveNonZeroB(2);
                }
                else
                {
                    v3.Phase = 0;
                    v3.Size = 0;
                    v3.VelocityX = -1;
                }
                v3.VelocityY = -7;
                KeoSongs.PushBack(v3);
            }
        }

        // Clouds start only after frame 1000. Each enters just above the camera at a random X
        // across the view and sinks 2 per frame with a leftward drift; Phase picks the image, and
        // Size decides whether it is drawn behind or in front of the player.
        if (FrameCount > 1000 && TrigLookup.RandomWithSign(30 - DifficultyBonus) == 0)
        {
            SpriteObject v4 = new SpriteObject();
            v4.X = GameState.enterSignal.X + 10 + TrigLookup.RandomWithSign(InputRouter.ScaledWidth);
            v4.Y = GameState.enterSignal.Y - 10;
            v4.VelocityX = -TrigLookup.RandomWithSign(2);
            v4.VelocityY = 2;
            v4.Phase = TrigLookup.RandomWithSign(3);
            v4.Size = TrigLookup.RandomWithSign(4);
            Clouds.PushBack(v4);
        }
    }

    /// <summary>
    /// Mode 1 input: only the first pressed direction, checked in the order 1, 2, 3, 0, is handled
    /// per frame. It sends the pair (3, direction), clears that key and raises
    /// Actor.LastSkillIndex, which DrawHealthBar reads.
    /// </summary>
    private static void HandleSkillKeys()
    {
        if (GameClient.CheckDirectionKey(1))
        {
            GameActionSender.GetInstance().SendTwoSbytes(3, 1);
            GameClient.ClearKeyGroupAlt(1);
            Actor.LastSkillIndex++;
        }
        else if (GameClient.CheckDirectionKey(2))
        {
            GameActionSender.GetInstance().SendTwoSbytes(3, 2);
            GameClient.ClearKeyGroupAlt(2);
            Actor.LastSkillIndex++;
        }
        else if (GameClient.CheckDirectionKey(3))
        {
            GameActionSender.GetInstance().SendTwoSbytes(3, 3);
            GameClient.ClearKeyGroupAlt(3);
            Actor.LastSkillIndex++;
        }
        else if (GameClient.CheckDirectionKey(0))
        {
            GameActionSender.GetInstance().SendTwoSbytes(3, 0);
            GameClient.ClearKeyGroupAlt(0);
            Actor.LastSkillIndex++;
        }
    }

    // Names the map code uses for the members above.
    public static void ApplyMoveMode(int mode) { SetMoveMode((sbyte)mode); }
    /// <summary>
    /// Both packet-named entries only render the scene; they take a renderer, not packet data.
    /// </summary>
    public static void HandleStatePacket(CustomGuiRenderer g) { Render2(g); }
    public static void HandleReplyPacket(CustomGuiRenderer g) { Render2(g); }
}
