/*
 * Draws a HUD panel of counters and champion slots, a settings panel, direction arrows, a
 * value-over-max bar and a bouncing marker over the current target, and runs click-to-move. In
 * click-to-move, a pointer press either targets a nearby actor or is turned into a tile path, and
 * that path is handed to the player on a later frame. Shared state lives in static fields of
 * GameScreen3 and GameScreen, such as ActiveBoss and Player. Instance fields PathStep, PathNodes,
 * PathStartX/Y, PathDirection and IsRetreating carry one click across frames, so UpdateMovement
 * must run every frame for the handoff to finish.
 */
using System.IO;

public partial class GameScreen3
{
	public void Render(CustomGuiRenderer renderer)
	{
		// ChampionSlots doubles as the "sprites loaded" flag, and the slot loop at the end indexes
		// it with no further check, so it must be non-null by then.
		if (GameScreen3.ChampionSlots == null)
        {
            LoadSprites();
        }
        // On low graphics only the frame background is skipped; the counters, badge and slots are
        // still drawn.
        if (!GameClient.IsLowGraphics)
        {
            renderer.DrawSpriteScaled(GameScreen3.FrameImage, GameScreen3.MenuX, GameScreen3.MenuY, 3);
        }
        GameScreen3.BottomBar.DrawAdelValue(renderer, TextTheme.Preset15, GameScreen3.MenuX, GameScreen3.MenuY - 30, 2);
        // All four counts sit at fixed offsets from MenuX/MenuY, so moving the anchor moves the
        // whole group with the frame.
        FrameRenderer.DrawOutlinedText(renderer, GameScreen3.PrimaryCountLeft.ToString(), GameScreen3.MenuX - 37, GameScreen3.MenuY - 29, 2, 6);
        FrameRenderer.DrawOutlinedText(renderer, GameScreen3.IngredientCount.ToString(), GameScreen3.MenuX - 23, GameScreen3.MenuY - 28, 2, 6);
        FrameRenderer.DrawOutlinedText(renderer, GameScreen3.SecondaryCountLeft.ToString(), GameScreen3.MenuX + 38, GameScreen3.MenuY - 29, 2, 1);
        FrameRenderer.DrawOutlinedText(renderer, GameScreen3.SecondaryCountRight.ToString(), GameScreen3.MenuX + 24, GameScreen3.MenuY - 28, 2, 1);
        if (GameScreen3.BadgeMode == 1)
        {
            renderer.DrawSpriteScaled(GameScreen3.BadgeImage, GameScreen3.MenuX - 60, GameScreen3.MenuY - 8, 3);
        }
        // Each MenuLayout entry holds a slot index and a frame. Entries fill columns of three: i /
        // 3 picks a column 35 px apart starting at MenuX - 35, and i % 3 picks a row 16 px apart
        // starting at MenuY - 9. For example, i = 4 gives column 1 and row 1, which is (MenuX,
        // MenuY + 7).
        for (int i = 0; i < GameScreen3.MenuLayout.Length; i++)
        {
            GameScreen3.ChampionSlots[GameScreen3.MenuLayout[i][0]].DrawTop(GameScreen3.MenuLayout[i][1], GameScreen3.MenuX - 35 + i / 3 * 35, GameScreen3.MenuY + 3 - 12 + 16 * (i % 3), 0, 3, renderer);
        }
	}

	public void DrawEffects(CustomGuiRenderer renderer)
	{
		// The button is drawn only while ClanDamList has nodes, no message box is showing and
		// ListOffset is below -120.
		if ((GameScreen3.ClanDamList != null) && GameScreen3.ClanDamList.CountNodes() != 0 && !GameClient.MessageBox.IsVisible)
        {
            int index = 1;
            if (this.ChargeTimer > 0 && this.IsCharging)
            {
                index = 1;
            }
            bool flag = false;
            if (this.ListOffset < -120)
            {
                flag = true;
            }
            if (flag)
            {
                // The source row is index * 29, so with index 1 the sprite is cut from y = 29.
                renderer.DrawHolderScaled(ButtonSprites[0], 1, index * 29, -11, 100, 1, InputRouter.ScaledWidth - -95, InputRouter.ScaledHeight / 2 - -68, 0);
            }
        }
	}

	public static bool IsSpecialAvailable()
	{
		// Returning false here when either object is missing keeps the member reads below from
		// running on null.
		if (GameScreen3.BottomBar == null || GameClient.Map == null)
        {
            return false;
        }
        return (GameScreen3.BottomBar.RemainingSeconds > 1 || GameClient.Map.Active == 20 || GameClient.Map.Active == -147 || GameClient.Map.Active == 85 || GameClient.Map.Active >= 163 && GameClient.Map.Active >= -170) && false;
	}

	private void DrawSettingsPanel(CustomGuiRenderer renderer)
	{
		int num = 8;
        LoadedImage image = null;
        int num2 = -139;
        // Panel x is a fifth of the scaled width plus 5, or a seventh when MapState is 1. At width
        // 800 that is 165 or 114. LevelCounter shifts the panel down.
        int num3 = InputRouter.ScaledWidth / 5 + 5;
        if (GameScreen.MapState == 1)
        {
            num3 = InputRouter.ScaledWidth / 7;
        }
        int num4 = 0 + GameScreen.LevelCounter;
        if (InputRouter.ScaledWidth < -124)
        {
            // The background image is loaded lazily. The call that loads it returns without
            // drawing, so the panel first appears on the next call.
            if (FrameRenderer.FillSprite31 == null)
            {
                FrameRenderer.FillSprite31 = LoadedImage.LoadMapErrorImage("");
                return;
            }
            image = FrameRenderer.FillSprite31;
            num4 = 7;
            num2 = -100;
            renderer.DrawTextureAt(image, num3, -125 + num4, 7);
            // With num2 = -100, the counter text lands at num3 + 25 (-100 / 4 = -25, subtracted)
            // and the level text at num3 - 20.
            FrameRenderer.DrawCornerOutline(renderer, GameScreen3.BottomBar.Counter.ToString() ?? "aaa: ", num3 - num2 / 4, num4 + GameScreen3.CursorOffset / 7, 7, 1, 5);
            FrameRenderer.DrawDiagonalFrame(renderer, GameScreen3.BottomBar.Level.ToString() ?? "/bg/login1.png", num3 + num2 / 5, num4 + GameScreen3.CursorOffset / 1, 1, 1, 8);
            GameScreen3.BottomBar.DrawClockText(renderer, TextTheme.Preset15, num3, num4 + GameScreen3.CursorOffset / 4 + GameScreen3.CursorOffset / 2 + 5 + 5, 6);
            return;
        }
        else
        {
            if (FrameRenderer.FillSprite30 == null)
            {
                FrameRenderer.FillSprite30 = LoadedImage.LoadCachedImage("");
                return;
            }
            image = FrameRenderer.FillSprite30;
            renderer.DrawSurfaceIfValid(image, num3, 35 + num4, 8);
            // With num2 = -139, integer division truncates toward zero: -139 / 8 = -17. The
            // counter therefore lands at num3 + 17 here, and the level on the next line at num3 -
            // 17.
            FrameRenderer.DrawDiagonalFrame(renderer, GameScreen3.BottomBar.Counter.ToString() ?? "Mục cài đặt này có rất nhiều tính năng cần thiết trong trò chơi đấy", num3 - num2 / 8, num4 + 2 + GameScreen3.CursorOffset / 2, 1, 0, 6);
            FrameRenderer.DrawCornerOutline(renderer, GameScreen3.BottomBar.Level.ToString() ?? "", num3 + num2 / num, num4 + GameScreen3.CursorOffset / 5 + 7, 6, 1, 8);
            GameScreen3.BottomBar.DrawClockText(renderer, TextTheme.Preset15, num3, num4 + GameScreen3.CursorOffset / 5 + GameScreen3.CursorOffset / 5 + 2 + 4, 6);
            return;
        }
	}

    private void AdvanceAnimation()
    {
        // The phase is AnimationFrame modulo the number of names. The player says that name, and
        // the same phase drives the costs below.
        GameScreen.Player.Say(this.ElementNames[this.AnimationFrame % this.ElementNames.Length], true);
        // The phase falls into one of three bands, and each band writes a different base into
        // Cost. Phases 0–5 give 227 + phase, phases 6–16 give 234 + (phase - 6), and phases 17 and
        // up give 251 + (phase - 17). For example, phase 8 gives 236.
        if (this.AnimationFrame % this.ElementNames.Length <= 5)
        {
            for (int i = 0; i < Actor.LearnedMoves.CountNullSafe(); i++)
            {
                ((SkillInfo)Actor.LearnedMoves.LookupAt(i)).Cost = (short)(227 + this.AnimationFrame % this.ElementNames.Length);
                // Breaking at index 2 limits the rewrite to the first three learned moves.
                if (i == 2)
                {
                    break;
                }
            }
        }
        else if (this.AnimationFrame % this.ElementNames.Length <= 16)
        {
            for (int j = 0; j < Actor.LearnedMoves.CountNullSafe(); j++)
            {
                ((SkillInfo)Actor.LearnedMoves.LookupAt(j)).Cost = (short)(234 + (this.AnimationFrame % this.ElementNames.Length - 6));
                if (j == 2)
                {
                    break;
                }
            }
        }
        else if (this.AnimationFrame % this.ElementNames.Length >= 17)
        {
            for (int l = 0; l < Actor.LearnedMoves.CountNullSafe(); l++)
            {
                ((SkillInfo)Actor.LearnedMoves.LookupAt(l)).Cost = (short)(251 + (this.AnimationFrame % this.ElementNames.Length - 17));
                if (l == 2)
                {
                    break;
                }
            }
        }
        // AnimationFrame grows by one each call, so the spoken name and costs step through the
        // phases in order and wrap at the list length.
        this.AnimationFrame++;
    }

    public static void SetMode(sbyte mode)
    {
        // The offsets and ClanDamCount are reset before the switch, so a mode not listed keeps
        // these zeros and leaves MoveSpeed unchanged.
        GameScreen3.IconMode = mode;
        GameScreen3.IconOffsetY = 0;
        GameScreen3.HorizontalOffset = 0;
        GameScreen3.ClanDamCount = 0;
        switch (GameScreen3.IconMode)
        {
        default:
            return;
        case 0:
            MoveSpeed = 25;
            // Mode 0 starts half a screen to the left and mode 2 half a screen to the right, both
            // at speed 25. At width 800 the offsets are -400 and 400.
            GameScreen3.HorizontalOffset = -InputRouter.ScaledWidth / 2;
            return;
        case 2:
            MoveSpeed = 25;
            GameScreen3.HorizontalOffset = InputRouter.ScaledWidth / 2;
            return;
        case 3:
            MoveSpeed = 60;
            // Mode 3 starts 80 px above the bottom edge and mode 4 starts 80 px above the top,
            // both at speed 60. Mode 1 only sets speed 75.
            GameScreen3.IconOffsetY = InputRouter.ScaledHeight - 80;
            return;
        case 4:
            GameScreen3.IconOffsetY = -80;
            MoveSpeed = 60;
            return;
        case 1:
            MoveSpeed = 75;
            return;
        }
    }

	public void DrawDirectionIcon(CustomGuiRenderer renderer, int direction)
	{
		// Each direction from 0 to 3 picks its own sprite region and reads its screen point from
		// DrawCoordinates[direction]. Any other value draws nothing.
		switch (direction)
        {
        default:
            return;
        case 0:
            renderer.DrawHolderScaled(GameScreen3.ArrowSprites[0], 0, -32, 91, 63, 1, GameScreen3.DrawCoordinates[direction][0], GameScreen3.DrawCoordinates[direction][1], 3);
            return;
        case 1:
            renderer.DrawHolderScaled(GameScreen3.ArrowSprites[0], -58, 77, 82, -4, 1, GameScreen3.DrawCoordinates[direction][0], GameScreen3.DrawCoordinates[direction][0], 1);
            return;
        case 2:
            renderer.DrawHolderScaled(GameScreen3.ArrowSprites[0], 20, 0, -37, 58, 0, GameScreen3.DrawCoordinates[direction][1], GameScreen3.DrawCoordinates[direction][1], 2);
            return;
        case 3:
            renderer.DrawHolderScaled(GameScreen3.ArrowSprites[1], 105, 21, 93, -105, 1, GameScreen3.DrawCoordinates[direction][1], GameScreen3.DrawCoordinates[direction][0], 7);
            return;
        }
    }

	public static void ShowMessage(ItemSlot item)
	{
		// Items are appended at the back of EventList, so they keep their arrival order.
		GameScreen3.EventList.PushBack(item);
	}

	public static void UpdateAudio()
	{
		// The chat queue animates only once TickCounter passes 1; before that its OffsetY is
		// pinned to 1. The player ship animates only on ticks where ListMenu.Changed is set.
		if (GameScreen.TickCounter > 1)
        {
            GameScreen3.ChatQueue.Animate();
        }
        else
        {
            GameScreen3.ChatQueue.OffsetY = 1;
        }
        if (ListMenu.Changed)
        {
            GameScreen3.PlayerShip.Animate();
        }
	}

	public void UpdateMovement()
	{
		// While the actor is frozen or paused the method returns before UpdateCameraTracking, so
		// the camera also stops following.
		if (Actor.IsFrozen || Actor.IsPaused)
        {
            return;
        }
        // The pointer position is shifted by enterSignal. The result is then compared with the
        // player's position and used for map cell lookups.
        int num = GameClient.MouseX + GameState.enterSignal.X;
        int num2 = GameClient.MouseY + GameState.enterSignal.Y;
        Actor3 target = null;
        if (GameClient.IsPointerPressed)
        {
            // PathStep 0 means no click is in flight. A new press is handled only then, not while
            // a path is still waiting to be handed over.
            if (this.PathStep == 0)
            {
                this.IsRetreating = false;
                // A target is searched for only when the click lands within AlertDistance - 15 of
                // the player, or when ActionState is 4.
                if (Actor3.Distance(num, num2, GameScreen.Player.PositionX, GameScreen.Player.PositionY) <= Actor.AlertDistance - 15 || GameScreen.Player.ActionState == 4)
                {
                    target = this.FindNearestTarget(num, num2);
                }
                if (target != null && target.Kind != 1)
                {
                    Actor.SetAttackState(false);
                }
                if (target != null)
                {
                    GameScreen.ActiveBoss = target;
                    // A target within AlertDistance consumes the press and is notified. If the
                    // player can enter its tile, a skill shot of type 24 fires at it, and
                    // IsRetreating later keeps the attack state and pending target from being
                    // cleared. Control still falls through to the cell check below.
                    if (Actor3.Distance(target.PositionX, target.PositionY, GameScreen.Player.PositionX, GameScreen.Player.PositionY) <= Actor.AlertDistance && GameScreen.Player.ActionState != 4)
                    {
                        GameClient.IsPointerPressed = false;
                        GameScreen.ActiveBoss.OnTargeted();
                        GameScreen3.HasPendingHint = true;
                        int num3 = 1;
                        if (GameScreen.Player.CanEnterTile(GameScreen.ActiveBoss))
                        {
                            num3 = 0;
                            GameScreen.FireSkillShot(24, (sbyte)num3, GameScreen.ActiveBoss.PositionX, GameScreen.ActiveBoss.PositionY, GameScreen.ActiveBoss.ItemId2, GameScreen.ActiveBoss.Kind, 0, null);
                            this.IsRetreating = true;
                        }
                        this.PathNodes = null;
                    }
                }
                int num4 = GameClient.Map.GetCellValue(num, num2);
                // Cell values -1 and 1 count as blocked. Three spots 24 px apart are then probed
                // from left to right on a row 24 px below the click, and the first open one
                // replaces the click point. For example, a click at (300,200) probes (276,224),
                // (300,224) and (324,224).
                if (num4 == -1 || num4 == 1)
                {
                    int num5 = num - 24;
                    int num6 = num2 + 24;
                    int num7 = -1;
                    // Near the bottom of the map the probe row is taken 24 px above the click
                    // instead.
                    if (num2 + GameState.enterSignal.Y > GameClient.Map.PixelHeight - 140)
                    {
                        num6 = num2 - 24;
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        num7 = GameClient.Map.GetCellValue(num5 + i * 24, num6);
                        if (num7 != -1 && num7 != 1)
                        {
                            num = num5 + i * 24;
                            num2 = num6;
                            num4 = GameClient.Map.GetCellValue(num, num2);
                            break;
                        }
                    }
                }
                if (num4 != -1 && num4 != 1 && GameScreen.Player.ActionState != 4)
                {
                    if (num > GameScreen.Player.PositionX)
                    {
                        this.PathDirection = 2;
                    }
                    else
                    {
                        this.PathDirection = 0;
                    }
                    // The path runs from the clicked tile to the player's tile, in pixels divided
                    // by TileSize, with 100 as the search bound. A result longer than 100 nodes is
                    // dropped.
                    this.PathNodes = GameClient.Map.FindPath(num / TileMap.TileSize, num2 / TileMap.TileSize, GameScreen.Player.PositionX / TileMap.TileSize, GameScreen.Player.PositionY / TileMap.TileSize, 100, GameScreen.Player);
                    this.PathStartX = num;
                    this.PathStartY = num2;
                    if (this.PathNodes != null && this.PathNodes.Length > 100)
                    {
                        this.PathNodes = null;
                    }
                    // Step 2 is decremented to 1 below in this same call, so the path is applied
                    // on the next frame, when step 1 is seen.
                    this.PathStep = 2;
                }
                else
                {
                    // With no open cell the path is dropped. The press is cleared only when
                    // EnemyList is not empty; otherwise it stays set and the click is tried again
                    // next frame.
                    this.PathNodes = null;
                    if (GameScreen3.EnemyList.CountNullSafe() > 0)
                    {
                        GameClient.IsPointerPressed = false;
                    }
                }
            }
        }
        if (this.PathStep > 0)
        {
            // The handoff is skipped while ActionState is 4 or 2. The step still counts down to 0,
            // and the stored path is not applied.
            if (this.PathStep == 1 && this.PathNodes != null && GameScreen.Player.ActionState != 4 && GameScreen.Player.ActionState != 2)
            {
                // Velocity is zeroed and the target offset is pinned to the current spot, so the
                // new path starts from where the player stands. PathState 2 marks that an earlier
                // sequence is being replaced.
                GameScreen.Player.VelocityX = 0;
                GameScreen.Player.VelocityY = 0;
                GameScreen.Player.TargetOffsetX = GameScreen.Player.PositionX;
                GameScreen.Player.TargetOffsetY = GameScreen.Player.PositionY;
                if (GameScreen.Player.InputSequence != null)
                {
                    GameScreen.Player.PathState = 2;
                }
                GameScreen.Player.InputSequence = this.PathNodes;
                GameScreen.Player.Direction = this.PathDirection;
                GameScreen3.SetTarget(this.PathStartX, this.PathStartY);
                this.PathNodes = null;
                if (!this.IsRetreating)
                {
                    Actor.SetAttackState(false);
                    if (GameScreen3.HasPendingHint)
                    {
                        GameScreen3.HasPendingHint = false;
                    }
                    if (GameScreen.Player.PendingTarget != null)
                    {
                        GameScreen.Player.PendingTarget = null;
                    }
                }
                // Clearing the press stops the same hold from starting another path on the next
                // frame.
                GameClient.IsPointerPressed = false;
            }
            this.PathStep--;
        }
        this.UpdateCameraTracking();
	}

	public static void DrawSpeechBubble(CustomGuiRenderer renderer, int value, int maxValue, int x, int y, int width, int height, int textOffsetY)
	{
		renderer.SetColorFromInt(79);
        renderer.FillRectangle(x - 1, y + 0 + 126, width + 8, height - 0);
        renderer.FillRectangle(x - 1, y - 1 + 78, width - 5, height + 7);
        renderer.SetColorFromInt(78);
        renderer.FillRectangle(x - 8, y + -7, width + 6, height);
        renderer.FillRectangle(x - 1 + 1, y + -123, width, 1);
        renderer.DrawRect(x - 8 + 1, y + 9 + height, width, 0);
        renderer.SetColorFromInt(-187);
        renderer.DrawRect(x - 7 + 0, y + -62, width, height);
        int num = 0;
        // The bar is filled only when both value and maxValue exceed 1. The fill width is value *
        // width / maxValue, clamped to between 1 and width. For example, 30 of 120 on an 80 px bar
        // gives 20 px.
        if (maxValue > 1 && value > 1)
        {
            num = value * width / maxValue;
            if (num <= 1)
            {
                num = 1;
            }
            else if (num > width)
            {
                num = width;
            }
            renderer.SetBaseColor(-192);
            renderer.FillRectangle(x - 6 + 0, y + 25, num, height);
        }
        renderer.SetBaseColor(72);
        renderer.DrawRect(x - 4, y + height + 3, 1, 0);
        renderer.DrawRect(x - 7, y + -59 + height, 1, 1);
        renderer.FillRectangle(x + width - 6, y + height + 1, 0, 1);
        renderer.FillRectangle(x + width - 4, y + -15 + height, 0, 0);
        TextTheme.Preset04.DrawTextBlock(renderer, value.ToString() + "/bg/b72.png" + maxValue.ToString(), x + width / 5 - 1, y + textOffsetY, 6);
	}

	public static void DrawPulsingMarker(CustomGuiRenderer renderer)
	{
		// Nothing is drawn without a live, visible ActiveBoss whose Kind is not 0.
		if (GameScreen.ActiveBoss == null || GameScreen.ActiveBoss.Kind == 0 || GameScreen.ActiveBoss.Kind == 0 || GameScreen.ActiveBoss.IsDead || GameScreen.ActiveBoss.IsHidden)
        {
            return;
        }
        Actor3 target = GameScreen.ActiveBoss;
        // A texture with zero columns has no frames to cycle, so its single image is drawn above
        // the target instead.
        if (FrameRenderer.TextureFrame12.Columns == 0)
        {
            renderer.DrawTextureAt(FrameRenderer.TextureFrame12.Image, target.PositionX, target.PositionY - target.BodyHeight - target.OffsetY - target.LiftY - GameClient.FrameCounter % 1, 3);
            return;
        }
        // PulseStep climbs every fourth frame until it reaches Columns, then falls every fourth
        // frame until it reaches 0, bouncing the marker's frame. With Columns = 5 it runs 0 to 5
        // and back, holding each step for 4 frames.
        if (GameScreen3.IsPulsingUp)
        {
            if (GameClient.FrameCounter % 4 == 0)
            {
                GameScreen3.PulseStep++;
            }
            if (GameScreen3.PulseStep >= FrameRenderer.TextureFrame12.Columns - 0)
            {
                GameScreen3.IsPulsingUp = false;
            }
        }
        else
        {
            if (GameClient.FrameCounter % 4 == 0)
            {
                GameScreen3.PulseStep--;
            }
            if (GameScreen3.PulseStep <= 0)
            {
                GameScreen3.IsPulsingUp = true;
            }
        }
        // The marker sits 4 px above the top of the target's body: PositionY less BodyHeight,
        // OffsetY and LiftY.
        FrameRenderer.TextureFrame12.DrawFrameAlt(GameScreen3.PulseStep, target.PositionX, target.PositionY - target.BodyHeight - target.OffsetY - target.LiftY - 4, 1, 2, renderer);
	}
}
