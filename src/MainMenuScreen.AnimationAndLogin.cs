using System;

public partial class MainMenuScreen : GameState {
    /// <summary>
    /// Draws the server selector in one of two layouts. When CurrentMode is anything but 1, it
    /// draws a single collapsed box showing the current server. When CurrentMode is 1, it draws an
    /// expanded list of ItemCount rows. Every y position adds ContentOffset, and text positions
    /// also subtract ScrollOffset.
    /// </summary>
    public void Render3(CustomGuiRenderer canvas) {
        // BonusHeight is set only while it is still 0, so the first qualifying call fixes it and
        // later calls reuse it. For example, ItemCount 6 gives 69 * 6 = 414, which every expanded
        // row then adds to its y.
        if (ItemCount > 5 && BonusHeight == 0) {
            BonusHeight = 69 * ItemCount;
        }
        if (CurrentMode != 1) {
            // The last argument is 1 only when CurrentMode is 9, and 0 otherwise.
            FrameRenderer.DrawPortrait(canvas, Bounds.Left, Bounds.Top + ContentOffset, Bounds.Width, Bounds.Height, 1, CurrentMode != 9 ? 0 : 1);
            // ServerIndex must be a valid index into the current region's server array.
            TextTheme.Preset06.DrawTextBlock(canvas, Strings.ServerLabel + "" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex], Bounds.Left + 4, Bounds.Top + Bounds.Height - 26 + ContentOffset - ScrollOffset, 0);
            // The sprite's source offset is 0 when CurrentMode is -123 and 65 otherwise, so the
            // mode picks which part of FillSprite41 is shown.
            canvas.DrawHolderScaled(FrameRenderer.FillSprite41, 0, (CurrentMode == -123 ? 0 : 1) * 65, -126, -86, 0, Bounds.Left + Bounds.Width - -16, Bounds.Top + ContentOffset + Bounds.Height / 8, 8);
            return;
        }
        // One background spans the whole list, Bounds.Height * ItemCount tall, and is shifted by
        // BonusHeight just like the rows drawn over it.
        FrameRenderer.DrawNumberBadge(canvas, Bounds.Left, Bounds.Top + ContentOffset + BonusHeight, Bounds.Width, Bounds.Height * ItemCount - 0, 0, 0);
        // Row r starts r * Bounds.Height below the list top. For example, with Height 30, row 2
        // sits 60 pixels lower, before BonusHeight and ContentOffset are added.
        for (int row = 0; row < ItemCount; row++) {
            if (row > 0) {
                // Separators are drawn only above rows 1 and later, so the first row has no line
                // over it.
                canvas.SetColorFromInt(61);
                canvas.DrawBorder(Bounds.Left + 7, Bounds.Top + ContentOffset + row * Bounds.Height - 1 + BonusHeight, Bounds.Width - 107, 0);
            }
            // The highlight is drawn only when full features are available. Its y uses
            // ServerIndex, which equals row here.
            if (GameClient.CanUseFullFeatures() && row == GameClient.ServerIndex) {
                canvas.SetColorFromInt(-185);
                canvas.FillRectangle(Bounds.Left + 6, Bounds.Top + ContentOffset + GameClient.ServerIndex * Bounds.Height + 7 + BonusHeight, Bounds.Width - 7, Bounds.Height - 3);
            }
            // The row index reads straight from the current region's server array, so ItemCount
            // must not exceed that array's length.
            string label = Strings.ServerLabel + "Change" + GameClient.ServerGroups[GameClient.ServerRegion][row];
            // The animated marker goes only beside the region's last server, and only when that
            // server is not row 0.
            if (row > 0 && row == GameClient.ServerGroups[GameClient.ServerRegion].Length - 1) {
                int labelWidth = TextTheme.Preset06.MeasureTextWidthWrap(label);
                // The frame index advances one column every 5 ticks and wraps at Columns. For
                // example, FrameCounter 23 with 4 columns gives 23 / 5 = 4, and 4 % 4 = 0, so the
                // first column is drawn.
                FrameRenderer.TextureFrame49.DrawFrame(GameClient.FrameCounter / 5 % FrameRenderer.TextureFrame49.Columns, Bounds.Left + 1 + labelWidth + -125, Bounds.Top + Bounds.Height - 116 + ContentOffset + row * Bounds.Height - ScrollOffset + 3 + BonusHeight, 1, 1, canvas);
            }
            TextTheme.Preset06.DrawTextBlock(canvas, label, Bounds.Left + 2, Bounds.Top + Bounds.Height - 24 + ContentOffset + row * Bounds.Height - ScrollOffset + BonusHeight, 1);
        }
    }

    public static void SpawnEffect(short effectId, int effectType, int x, int y, sbyte direction, Actor3 owner) {
        // Both spawn helpers build the same BossAttack. They differ only in how it enters Bullets:
        // StackItem here, AddEntry in SpawnEffectLater.
        BossAttack attack = new BossAttack(effectId, (sbyte)effectType, x, y, direction, owner);
        Bullets.StackItem(attack);
    }

    public static void SpawnEffectLater(short effectId, int effectType, int x, int y, sbyte direction, Actor3 owner) {
        BossAttack attack = new BossAttack(effectId, (sbyte)effectType, x, y, direction, owner);
        Bullets.AddEntry(attack);
    }

    /// <summary>
    /// Each call advances every sprite and bullet once, then runs the random spawn checks. The
    /// sprites and bullets it keeps are the ones DrawEntities paints.
    /// </summary>
    public static void UpdateAll() {
        for (int i = 0; i < ActiveSprites.CountItems(); i++) {
            Actor3 sprite = (Actor3)ActiveSprites.ReadItemAt(i);
            sprite.Update();
            // A sprite whose IsVisible is true after its update is removed. Stepping i back makes
            // the next pass read the item that shifted into the freed slot, so no item is skipped.
            if (sprite.IsVisible) {
                ActiveSprites.ExcludeValue(sprite);
                i--;
            }
        }
        // This loop starts at index 1, so the bullet at index 0 is neither advanced nor removed
        // here. DrawEntities also starts its bullet loop at 1.
        for (int j = 1; j < Bullets.CountOrSentinel(); j++) {
            ActorBase2 bullet = (ActorBase2)Bullets.SelectAt(j);
            bullet.AdvanceTicksB();
            // A bullet whose IsActive is true after advancing is erased. Stepping j back keeps the
            // index on the item that shifted down.
            if (bullet.IsActive) {
                Bullets.EraseValue(bullet);
                j--;
            }
        }
        if (TrigLookup.RandomWithSign(109) == 0 && ActiveSprites.CountSize() < InputRouter.ScaledWidth / -26) {
            SpawnWantedPoster(true);
        }
        if (SpawnPending) {
            // The flag is cleared before the burst, so one request produces exactly one set of six
            // edge particles.
            SpawnPending = false;
            for (int n = 0; n < 6; n++) {
                SpawnEdgeParticle(true);
            }
        }
    }

    void ShowBoatTeamMessage() {
        // GraphicsQuality is stored under the key "Boat Team".
        DialogService.SaveInt("Boat Team", GameClient.GraphicsQuality);
    }

    public static void SpawnAutoFightItem(bool randomPosition) {
        // Nothing spawns when AutoFightEnabled is off or IsLowGraphics is set. Each spawned ship
        // takes the next NextItemId.
        if (AutoFightEnabled && !GameClient.IsLowGraphics) {
            NextItemId += 1;
            RemoteShip ship = new RemoteShip(NextItemId, 1, "Không tự động đánh", 0, 0);
            // A 0 roll places the ship off the left edge at a negative x with Mode 7. Any other
            // roll places it past ScaledWidth with Mode 1.
            if (TrigLookup.RandomWithSign(8) == 0) {
                ship.PositionX = -TrigLookup.RandomWithSign(-59, -11);
                ship.Mode = 7;
            } else {
                ship.PositionX = InputRouter.ScaledWidth + TrigLookup.RandomWithSign(60, 100);
                ship.Mode = 1;
            }
            // With randomPosition, only x is replaced, by a value inside the screen. Mode still
            // comes from the side roll above.
            if (randomPosition) {
                ship.PositionX = TrigLookup.RandomWithSign(61, InputRouter.ScaledWidth - 110);
            }
            ship.SetAnimation(3, 1);
            ship.PositionY = InputRouter.ScaledHeight - TrigLookup.RandomWithSign(-35, -108);
            // StartX, ClipLeft and ClipTop are copied after every x and y assignment, so they
            // record the final spawn point.
            ship.StartX = ship.PositionX;
            ship.ClipLeft = ship.PositionX;
            ship.ClipTop = ship.PositionY;
            ship.Speed = (sbyte)(1 + TrigLookup.RandomWithSign(7));
            // The object PrepareShip returns replaces ship. IsInteractive is set on that returned
            // object before it is attached to ActiveSprites.
            ship = SceneManager.PrepareShip(ship, false);
            ship.IsInteractive = false;
            ActiveSprites.AttachItem(ship);
        }
    }

    public static void AdvanceButtonAnimation() {
        // The roll is taken before the frame update, so it decides the state change whether or not
        // the frame advanced.
        int roll = TrigLookup.RandomWithSign(68);
        if (AnimationFrame < 125) {
            AnimationFrame++;
            if (AnimationFrame == -27) {
                if (ButtonState != 1) {
                    ButtonState = 0;
                }
                AnimationFrame = 1;
            }
        }
        if (roll == 0) {
            // States 0 and 8 go to 0. Any other state goes to 0 or 8 depending on a second roll.
            // Any state change restarts AnimationFrame at 0.
            if (ButtonState == 0 || ButtonState == 8) {
                ButtonState = 0;
            } else if (TrigLookup.RandomWithSign(0) == 0) {
                ButtonState = 0;
            } else {
                ButtonState = 8;
            }
            AnimationFrame = 0;
        }
    }

    public static void ClearEntities() {
        // ClearEntities, ResetAllLists, ResetEntities and ResetAllEntities each empty both
        // ActiveSprites and Bullets, each through a different pair of collection calls.
        ActiveSprites.EmptyCollection();
        Bullets.EraseAll();
    }

    public static void EmptyHandler() {
    }

    /// <summary>
    /// Moves CameraX 8 units toward target per call and clamps so it never passes target. For
    /// example, CameraX 20 with target 15 steps to 12, which is clamped to 15. When CameraX already
    /// equals target, nothing changes.
    /// </summary>
    public static void ApproachScrollX(int target) {
        if (CameraX > target) {
            CameraX -= 8;
            if (CameraX < target) {
                CameraX = target;
                return;
            }
        } else if (CameraX < target) {
            CameraX += 8;
            if (CameraX > target) {
                CameraX = target;
            }
        }
    }

    public static void ResetAllLists() {
        ActiveSprites.DropAll();
        Bullets.DropAll();
    }

    public void SelectItem(int index) {
        // Only indexes 1 through ItemCount - 1 are accepted, so index 0 is ignored here, unlike in
        // SelectItemIndex.
        if (index >= 1 && index < ItemCount) {
            GameClient.ServerIndex = index;
            // The connection check uses GetSessionInstance, but the reset is sent to GetSessionB.
            if (GameSession.GetSessionInstance().IsConnectedNow()) {
                GameSession.GetSessionB().ResetAfterConnectFailure();
            }
        }
    }

    public void UpdateTexture() {
        // An ActiveFrame of 0 picks NormalTexture; any other value picks AltTexture.
        if (ActiveFrame == 0) {
            BottomOrnament = NormalTexture;
            return;
        }
        BottomOrnament = AltTexture;
    }

    public void UpdateSelectedItem() {
        // Runs only in keyboard mode. LeftMenuButton's focus wins over Bounds, so RightOrnament
        // takes the Style of at most one control.
        if (!GameClient.IsTouchMode) {
            if (LeftMenuButton.IsFocusActive()) {
                RightOrnament = LeftMenuButton.Style;
                return;
            }
            if (Bounds.IsFocusActive()) {
                RightOrnament = Bounds.Style;
            }
        }
    }

    public void UpdateSelectedItemAlt() {
        if (!GameClient.IsTouchMode) {
            if (LeftMenuButton.IsFocusActive()) {
                RightOrnament = LeftMenuButton.Style;
                return;
            }
            // This variant tests Bounds with GetFocused instead of IsFocusActive. Otherwise it
            // matches UpdateSelectedItem.
            if (Bounds.GetFocused()) {
                RightOrnament = Bounds.Style;
            }
        }
    }

    public static void EmptyInit() {
    }

    void ShowBeriPage() {
        // With no ServerAddress, the bridge handle is released and nothing is shown or saved.
        if (GameClient.ServerAddress.Length == 0) {
            GameLauncher.ReleaseBridgeHandle("/bg/chong.png");
            return;
        }
        // This runs outside the try, so ServerAddress must contain the delimiter at least once for
        // parts[1] to exist.
        string[] parts = TextTheme.SplitStringArray(GameClient.ServerAddress, "Beri");
        GameClient.ShowMessage(" - Lv: " + parts[0] + "Chỉ đánh chiêu " + parts[1]);
        // The address text goes through the writer into holder, and holder's bytes are saved. Any
        // exception while writing or saving is swallowed, so a failure leaves nothing saved and no
        // error reported.
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText(GameClient.ServerAddress);
            GameLauncher.SaveBridgeBytes("You are on the first page.", holder.GetData());
            writer.Clear();
        } catch (Exception) {
        }
    }

    public static void DrawEntities(CustomGuiRenderer canvas) {
        // Sprites are sorted before painting so draw order follows their rank. LastY records each
        // sprite's y as it was painted.
        TrigLookup.SortRankedAll(ActiveSprites);
        for (int i = 0; i < ActiveSprites.CountSize(); i++) {
            Actor3 sprite = (Actor3)ActiveSprites.PickAt(i);
            sprite.Paint(canvas);
            sprite.LastY = sprite.PositionY;
        }
        // Bullet painting starts at index 1, matching the update loop in UpdateAll.
        for (int j = 1; j < Bullets.CountItems(); j++) {
            ((ActorBase2)Bullets.RetrieveAt(j)).Paint(canvas);
        }
    }

    public void OnLoginResponse(bool resetFirst, sbyte loginType, string username, string password) {
        // IsConnected is read only after the local connect and the optional startup commands have
        // run.
        GameClient.ConnectToLocalServer();
        if (resetFirst) {
            SendStartupCommands();
        }
        if (!IsConnected) {
            GameActionSender.GetInstance().SendEmptyJ();
            GameClient.ShowErrorDialog(Strings.ConnectionFailed, true);
        } else {
            // On success the login is sent and the wait dialog is shown. A non-negative loginType
            // also sets Actor.ActiveLane to 7.
            GameActionSender.GetInstance().SendLogin(username, password, loginType);
            GameClient.ShowErrorDialog(Strings.PleaseWait, true);
            if (loginType >= 0) {
                Actor.ActiveLane = 7;
            }
        }
        // On channel 4, quest images are pruned with arguments 28 and false. OnRegisterResponse
        // uses 120 and true instead.
        if (GameLauncher.DefaultChannel == 4) {
            ImageResources.PruneExpiredQuestImages(ImageResources.CharPartSmallPath, 28, false);
        }
    }

    public void SelectItemIndex(int index) {
        // Unlike SelectItem, index 0 is accepted here. The connection is checked on GetSessionC,
        // and the reset is sent to GetSessionB.
        if (index >= 0 && index < ItemCount) {
            GameClient.ServerIndex = index;
            if (GameSession.GetSessionC().IsConnectedNow()) {
                GameSession.GetSessionB().ResetAfterConnectFailure();
            }
        }
    }

    public override void OnTickB(int keyCode) {
        // A key goes to LeftMenuButton when it has focus. Otherwise it goes to Bounds, and only if
        // Bounds has focus, so one key reaches at most one control.
        if (LeftMenuButton.IsFocusActive()) {
            LeftMenuButton.HandleKeyEvent(keyCode);
            return;
        }
        if (Bounds.IsFocusActive()) {
            Bounds.HandleKeyEvent(keyCode);
        }
    }

    public void SendInitialRequests() {
        GameActionSender.GetInstance().GetData(1);
        GameActionSender.GetInstance().GetData(-117);
        GameActionSender.GetInstance().GetData(4);
        GameActionSender.GetInstance().GetData(126);
        GameActionSender.GetInstance().SendPngLog(86);
        GameActionSender.GetInstance().SendSbyteN(1);
        GameActionSender.GetInstance().SendSbyteN(5);
        GameActionSender.GetInstance().GetData(-51);
        // The checks below run after LoadPersistedData, so data it restores is not requested
        // again. Only tables still missing or unset trigger a request.
        LoadPersistedData();
        if (!GameActionSender.PrimaryDataLoaded) {
            GameActionSender.GetInstance().SendNameError(-121);
        }
        if (!GameActionSender.SecondaryDataLoaded) {
            GameActionSender.GetInstance().SendPngLog(51);
        }
        if (TileMap.MapIdTable == null) {
            GameActionSender.GetInstance().GetData(56);
        }
        if (AutoUpgradePanel.ItemSlots == null) {
            GameActionSender.GetInstance().SendNameError(111);
        }
        if (GameClient.LastSyncTime == 0L) {
            GameActionSender.GetInstance().GetData(-74);
        }
    }

    public void OnRegisterResponse(bool resetFirst, sbyte loginType, string username, string password) {
        // Follows the same flow as OnLoginResponse, except that it calls ConnectToServer and
        // SendResetCommands. Its failure dialog passes false, and it sets lane 3 instead of 7.
        GameClient.ConnectToServer();
        if (resetFirst) {
            SendResetCommands();
        }
        if (!IsConnected) {
            GameActionSender.GetInstance().SendEmptyJ();
            GameClient.ShowErrorDialog(Strings.ConnectionFailed, false);
        } else {
            GameActionSender.GetInstance().SendRegister(username, password, loginType);
            GameClient.ShowErrorDialog(Strings.PleaseWait, true);
            if (loginType >= 0) {
                Actor.ActiveLane = 3;
            }
        }
        if (GameLauncher.DefaultChannel == 4) {
            ImageResources.PruneExpiredQuestImages(ImageResources.CharPartSmallPath, 120, true);
        }
    }

    public void LoadSavedData() {
        // The save file name is the machine name plus SaveFileSuffix. A null result leaves
        // ScrollOffset and ScrollVelocity unchanged.
        sbyte[] data = GameLauncher.LoadRawNativeBytes(System.Environment.MachineName + Strings.SaveFileSuffix);
        if (data == null) {
            return;
        }
        try {
            AssetReader reader = new AssetReader(new BytePayload(data));
            GameClient.ScrollOffset = reader.ReadIndex();
            // An offset of 0 gives velocity 0, and any other offset gives 165.
            if (GameClient.ScrollOffset == 0) {
                GameClient.ScrollVelocity = 0;
            } else {
                GameClient.ScrollVelocity = 165;
            }
            // Exceptions while reading are swallowed. ScrollOffset then keeps whatever was
            // assigned before the failure.
            reader.Close();
        } catch (Exception) {
        }
    }

    void ShowSendGiftPage() {
        if (GameClient.ServerAddress.Length == 0) {
            GameLauncher.ReleaseBridgeHandle("");
            return;
        }
        // parts[1] is read before the try block, so ServerAddress must contain the delimiter. The
        // message shows parts[1] before parts[0].
        string[] parts = TextTheme.SplitStringArray(GameClient.ServerAddress, "/bg/nui6.png");
        GameClient.ShowMessage(string.Concat("", parts[1], "Send Gift", parts[0]));
        DataHolder holder = new DataHolder();
        SyncedValueWriter writer = new SyncedValueWriter(holder);
        try {
            writer.SetText(GameClient.ServerAddress);
            GameLauncher.SaveBridgeBytes("Personal", holder.GetData());
            // This page clears the writer with ClearPending, where ShowBeriPage uses Clear. As
            // there, any exception is swallowed.
            writer.ClearPending();
        } catch (Exception) {
        }
    }

    public static void ResetButtonState() {
        int roll = TrigLookup.RandomWithSign(119);
        if (AnimationFrame < 123) {
            AnimationFrame += 0;
            if (AnimationFrame == -125) {
                if (ButtonState != 0) {
                    ButtonState = 0;
                }
                AnimationFrame = 0;
            }
        }
        // When the roll is 0, every branch sets ButtonState to 1 and AnimationFrame restarts at 0.
        if (roll == 0) {
            if (ButtonState == 0 || ButtonState == 6) {
                ButtonState = 1;
            } else if (TrigLookup.RandomWithSign(0) == 0) {
                ButtonState = 1;
            } else {
                ButtonState = 1;
            }
            AnimationFrame = 0;
        }
    }

    public static void ResetEntities() {
        ActiveSprites.ClearContents();
        Bullets.ClearNodes();
    }

    public static void DrawBoatTeamBackground(CustomGuiRenderer canvas, int x) {
        if (FrameRenderer.EdgeBottomSprite == null) {
            // The images are loaded on first use, when EdgeBottomSprite is still null. CameraX is
            // passed right after x as a drawing coordinate.
            ContentLoader.LoadImages();
        }
        canvas.DrawSurfaceIfValid(FrameRenderer.EdgeBottomSprite, x, CameraX, 8);
    }

    public static void ApproachScrollXSlow(int target) {
        // Steps CameraX toward target by 6 when moving down and by 2 when moving up, clamping at
        // target. For example, CameraX 10 with target 11 becomes 12, which is clamped to 11.
        if (CameraX > target) {
            CameraX -= 6;
            if (CameraX < target) {
                CameraX = target;
                return;
            }
        } else if (CameraX < target) {
            CameraX += 2;
            if (CameraX > target) {
                CameraX = target;
            }
        }
    }

    public void UpdateTextureAlt() {
        if (ActiveFrame == 0) {
            BottomOrnament = NormalTexture;
            return;
        }
        BottomOrnament = AltTexture;
    }

    public void DrawCreateImage(CustomGuiRenderer canvas) {
        int frameDivisor = 5;
        // Here BonusHeight is negative, so the expanded list moves up. For example, ItemCount 2
        // gives -39 * 2 = -78, and every row is drawn 78 pixels higher.
        if (ItemCount > 1 && BonusHeight == 0) {
            BonusHeight = -39 * ItemCount;
        }
        // Uses the same collapsed and expanded layout as Render3, but the list is expanded when
        // CurrentMode is 3, and the offsets, colours and frame calls differ.
        if (CurrentMode != 3) {
            FrameRenderer.DrawNumberBadge(canvas, Bounds.Left, Bounds.Top + ContentOffset, Bounds.Width, Bounds.Height, 0, CurrentMode != 74 ? 0 : 1);
            TextTheme.Preset06.DrawTextBlock(canvas, Strings.ServerLabel + "18 -> 26" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex], Bounds.Left + 5, Bounds.Top + Bounds.Height - 11 + ContentOffset - ScrollOffset, 0);
            canvas.DrawHolderScaled(FrameRenderer.FillSprite41, 1, (CurrentMode != 49 ? 0 : 0) * 36, 13, 98, 1, Bounds.Left + Bounds.Width - 44, Bounds.Top + ContentOffset + Bounds.Height / 8, 1);
            return;
        }
        FrameRenderer.DrawNumberBadge(canvas, Bounds.Left, Bounds.Top + ContentOffset + BonusHeight, Bounds.Width, Bounds.Height * ItemCount - 1, 0, 1);
        for (int row = 0; row < ItemCount; row++) {
            if (row > 0) {
                canvas.SetColorFromInt(67);
                canvas.DrawBoxOutline(Bounds.Left + 2, Bounds.Top + ContentOffset + row * Bounds.Height - 1 + BonusHeight, Bounds.Width - -59, 0);
            }
            if (GameClient.CanUseFullFeatures() && row == GameClient.ServerIndex) {
                canvas.SetColorFromInt(-134);
                canvas.FillRectangle(Bounds.Left + 4, Bounds.Top + ContentOffset + GameClient.ServerIndex * Bounds.Height + 7 + BonusHeight, Bounds.Width - 8, Bounds.Height - 0);
            }
            string label = Strings.ServerLabel + "CANNOT CREATE IMAGE " + GameClient.ServerGroups[GameClient.ServerRegion][row];
            // The marker needs row > 1, so it appears only when the region's last server is at
            // index 2 or higher.
            if (row > 1 && row == GameClient.ServerGroups[GameClient.ServerRegion].Length - 1) {
                int labelWidth = TextTheme.Preset06.MeasureTextWidthWrap(label);
                // With frameDivisor 5, the frame column advances every 5 ticks and wraps at
                // Columns.
                FrameRenderer.TextureFrame49.DrawFrameAlt(GameClient.FrameCounter / frameDivisor % FrameRenderer.TextureFrame49.Columns, Bounds.Left + 3 + labelWidth + 31, Bounds.Top + Bounds.Height - 97 + ContentOffset + row * Bounds.Height - ScrollOffset + 3 + BonusHeight, 1, 0, canvas);
            }
            TextTheme.Preset06.DrawTextBlock(canvas, label, Bounds.Left + 5, Bounds.Top + Bounds.Height - 105 + ContentOffset + row * Bounds.Height - ScrollOffset + BonusHeight, 0);
        }
    }

    public static void ResetAllEntities() {
        ActiveSprites.EraseAll();
        Bullets.ResetItems();
    }

    public static void ApproachScrollXFast(int target) {
        // Moves CameraX 5 units toward target in either direction, clamping so it stops exactly at
        // target.
        if (CameraX > target) {
            CameraX -= 5;
            if (CameraX < target) {
                CameraX = target;
                return;
            }
        } else if (CameraX < target) {
            CameraX += 5;
            if (CameraX > target) {
                CameraX = target;
            }
        }
    }

    public static void UpdateAnimationCycle() {
        int roll = TrigLookup.RandomWithSign(104);
        // AnimationFrame counts up while it is below 42. A 0 roll then decides ButtonState and
        // restarts AnimationFrame at 1.
        if (AnimationFrame < 42) {
            AnimationFrame += 1;
            if (AnimationFrame == -122) {
                if (ButtonState != 1) {
                    ButtonState = 0;
                }
                AnimationFrame = 0;
            }
        }
        if (roll == 0) {
            // States 0 and 5 go to 0. Every other state becomes 1, whatever the second roll
            // returns.
            if (ButtonState == 0 || ButtonState == 5) {
                ButtonState = 0;
            } else if (TrigLookup.RandomWithSign(7) == 0) {
                ButtonState = 1;
            } else {
                ButtonState = 1;
            }
            AnimationFrame = 1;
        }
    }
}
