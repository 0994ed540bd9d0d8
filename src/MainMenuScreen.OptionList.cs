public partial class MainMenuScreen : GameState
{
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    public void InitializeMenu()
    {
        // Fixed requests go out first, then LoadPersistedData runs, and only then are the flags
        // and tables below tested, so those tests see whatever that load has set.
        GameActionSender.GetInstance().GetData(7);
        GameActionSender.GetInstance().SendNameError(-12);
        GameActionSender.GetInstance().SendNameError(8);
        GameActionSender.GetInstance().SendNameError(-11);
        GameActionSender.GetInstance().SendNameError(-59);
        GameActionSender.GetInstance().SendSbyteO(0);
        GameActionSender.GetInstance().SendSbyteO(0);
        GameActionSender.GetInstance().SendPngLog(121);
        this.LoadPersistedData();
        // Each check sends its request only while its data is still absent; anything already
        // loaded or persisted is not asked for again.
        if ((GameActionSender.PrimaryDataLoaded == false))
        {
            GameActionSender.GetInstance().SendNameError(-122);
        }
        if ((GameActionSender.SecondaryDataLoaded == false))
        {
            GameActionSender.GetInstance().GetData(109);
        }
        if ((TileMap.MapIdTable == null))
        {
            GameActionSender.GetInstance().SendNameError(-5);
        }
        if ((AutoUpgradePanel.ItemSlots == null))
        {
            GameActionSender.GetInstance().GetData(-66);
        }
        if ((GameClient.LastSyncTime == 0L))
        {
            GameActionSender.GetInstance().GetData(24);
        }
    }
    
    public static void UpdateParticles()
    {
        // A sprite is unlinked once AdvanceTicks leaves its IsVisible flag set. Stepping i back makes the
        // loop revisit this index, so the item that now sits there after the unlink is not
        // skipped.
        for (int i = 0; (i < ActiveSprites.CountNullSafe()); i = (i + 1))
        {
            Actor3 sprite = ((Actor3)(MainMenuScreen.ActiveSprites.LookupAt(i)));
            sprite.AdvanceTicks();
            if (sprite.IsVisible)
            {
                MainMenuScreen.ActiveSprites.UnlinkItem(sprite);
                i = (i - 1);
            }
        }
        // Bullets follow the same advance-then-unlink pattern as the sprites, but removal is keyed
        // on IsActive instead of IsVisible.
        for (int j = 0; (j < MainMenuScreen.Bullets.CountNullSafe()); j = (j + 1))
        {
            ActorBase2 bullet = ((ActorBase2)(MainMenuScreen.Bullets.LookupAt(j)));
            bullet.AdvanceTicks();
            if (bullet.IsActive)
            {
                MainMenuScreen.Bullets.UnlinkItem(bullet);
                j = (j - 1);
            }
        }
        // Ambient spawns need a zero from RandomWithSign(20) and stay under a cap tied to screen
        // width: at a ScaledWidth of 480 the cap is 480 / 80 = 6, so no ambient spawn happens once
        // six sprites are active.
        if (((TrigLookup.RandomWithSign(20) == 0) 
                    && (ActiveSprites.CountNullSafe() < (InputRouter.ScaledWidth / 80))))
        {
            MainMenuScreen.SpawnEdgeParticle(false);
        }
        // The pending flag is cleared before the burst, so one request yields exactly three
        // particles placed anywhere across the screen.
        if ((MainMenuScreen.SpawnPending == true))
        {
            MainMenuScreen.SpawnPending = false;
            for (int i = 0; (i < 3); i = (i + 1))
            {
                MainMenuScreen.SpawnEdgeParticle(true);
            }
        }
    }
    
    public void SetSelectedOption(int index)
    {
        // An out-of-range index is ignored without error. ServerIndex later indexes the
        // current region's server array.
        if (((index >= 0) 
                    && (index < this.ItemCount)))
        {
            // An open session is dropped after the index changes, so it does not stay on the
            // previously chosen server.
            GameClient.ServerIndex = index;
            if (GameSession.GetSessionB().IsConnectedNow())
            {
                GameSession.GetSessionInstance().Disconnect();
            }
        }
    }
    
    public static void ReservedCallbackOne()
    {
    }
    
    public static void ReservedCallbackTwo()
    {
    }
    
    /// <summary>
    /// Nothing changes while input is locked. LeftMenuButton is tested first, so its Style wins
    /// when both could report focus, and RightOrnament is left untouched when neither does.
    /// </summary>
    public void SelectSourceItem()
    {
        if ((GameClient.IsInputLocked == false))
        {
            if (this.LeftMenuButton.IsFocusedView())
            {
                this.RightOrnament = this.LeftMenuButton.Style;
            }
            else
            {
                if (this.Bounds.IsFocusedCheck())
                {
                    this.RightOrnament = this.Bounds.Style;
                }
            }
        }
    }
    
    private void ShowTimeAgoLabel()
    {
        // GraphicsQuality is stored under the key " minute(s) ago" through DialogService.SaveInt.
        DialogService.SaveInt(" minute(s) ago", GameClient.GraphicsQuality);
    }
    
    /// <summary>
    /// kind is narrowed to sbyte, so values outside -128..127 wrap. The three FloatingText methods
    /// build the same BossAttack and differ only in the list call: AddLast, AttachItem or
    /// AddItemTail.
    /// </summary>
    public static void AddFloatingText(short id, int kind, int x, int y, sbyte direction, Actor3 target)
    {
        BossAttack attack = new BossAttack(id, ((sbyte)(kind)), x, y, direction, target);
        MainMenuScreen.Bullets.AddLast(attack);
    }
    
    public static void InsertFloatingText(short id, int kind, int x, int y, sbyte direction, Actor3 target)
    {
        BossAttack attack = new BossAttack(id, ((sbyte)(kind)), x, y, direction, target);
        MainMenuScreen.Bullets.AttachItem(attack);
    }
    
    /// <summary>
    /// Same rule as SetSelectedOption, but the connection is checked through GetSessionC and the
    /// disconnect goes through GetSession.
    /// </summary>
    public void ChangeSelectedOption(int index)
    {
        if (((index >= 0) 
                    && (index < this.ItemCount)))
        {
            GameClient.ServerIndex = index;
            if (GameSession.GetSessionC().IsConnectedNow())
            {
                GameSession.GetSession().Disconnect();
            }
        }
    }
    
    public static void QueueFloatingText(short id, int kind, int x, int y, sbyte direction, Actor3 target)
    {
        BossAttack attack = new BossAttack(id, ((sbyte)(kind)), x, y, direction, target);
        MainMenuScreen.Bullets.AddItemTail(attack);
    }
    
    /// <summary>
    /// CameraX moves toward target by 4 per call going down and by 8 going up, then is clamped so
    /// it never passes target. For example, 10 toward 15 becomes 18 and is clamped to 15. When
    /// CameraX already equals target, nothing changes.
    /// </summary>
    public static void AnimateAmountFast(int target)
    {
        if ((MainMenuScreen.CameraX > target))
        {
            MainMenuScreen.CameraX = (MainMenuScreen.CameraX - 4);
            if ((MainMenuScreen.CameraX < target))
            {
                MainMenuScreen.CameraX = target;
            }
        }
        else
        {
            if ((MainMenuScreen.CameraX < target))
            {
                MainMenuScreen.CameraX = (MainMenuScreen.CameraX + 8);
                if ((MainMenuScreen.CameraX > target))
                {
                    MainMenuScreen.CameraX = target;
                }
            }
        }
    }
    
    /// <summary>
    /// Same clamped approach as AnimateAmountFast with a step of 2 both ways. For example, 7 toward
    /// 6 becomes 5 and is clamped to 6.
    /// </summary>
    public static void AnimateAmountSlow(int target)
    {
        if ((MainMenuScreen.CameraX > target))
        {
            MainMenuScreen.CameraX = (MainMenuScreen.CameraX - 2);
            if ((MainMenuScreen.CameraX < target))
            {
                MainMenuScreen.CameraX = target;
            }
        }
        else
        {
            if ((MainMenuScreen.CameraX < target))
            {
                MainMenuScreen.CameraX = (MainMenuScreen.CameraX + 2);
                if ((MainMenuScreen.CameraX > target))
                {
                    MainMenuScreen.CameraX = target;
                }
            }
        }
    }
    
    public void HandleConnectionResult(bool saveFirst, sbyte loginType, string userName, string password)
    {
        // The connect attempt comes first, and the save commands are sent before IsConnected is
        // read, so they go out even when the connection then proves absent.
        GameClient.ConnectToServer();
        if ((saveFirst == true))
        {
            SendSaveCommands();
        }
        if ((MainMenuScreen.IsConnected == false))
        {
            GameActionSender.GetInstance().SendEmptyJ();
            GameClient.ShowErrorDialog(Strings.NotConnectedMessage, true);
        }
        else
        {
            GameActionSender.GetInstance().SendLogin(userName, password, loginType);
            GameClient.ShowErrorDialog(Strings.LoggingInMessage, false);
            // Any loginType of 1 or more sets ActiveLane to 2; it is only set on the connected
            // path.
            if ((loginType >= 1))
            {
                Actor.ActiveLane = 2;
            }
        }
        // This pruning runs whatever the connection outcome was.
        if ((GameLauncher.DefaultChannel == 7))
        {
            ImageResources.PruneExpiredQuestImages(ImageResources.CharPartSmallPath, 29, true);
        }
    }
    
    public void DrawCompactOptionList(CustomGuiRenderer renderer)
    {
        // BonusHeight is set only while it is still 0 and there are more than two items. Four
        // items give -60, which lifts the expanded list upward. With two or fewer items it stays
        // 0, and once set it is not recomputed when ItemCount changes.
        if (((this.ItemCount > 2) 
                    && (MainMenuScreen.BonusHeight == 0)))
        {
            MainMenuScreen.BonusHeight = (this.ItemCount * -15);
        }
        // Any mode other than 2 draws the collapsed box, which shows only the currently selected
        // server. Mode 2 draws every entry stacked at Bounds.Height per row.
        if ((this.CurrentMode != 2))
        {
            CustomGuiRenderer target = renderer;
            int left = this.Bounds.Left;
            int top = (this.Bounds.Top + ContentOffset);
            int width = this.Bounds.Width;
            int height = this.Bounds.Height;
            int colorIndex = 0;
            int frameStyle;
            // CurrentMode -2 picks frame style 0 and arrow row 0; every other collapsed mode uses
            // 1 for both.
            if ((this.CurrentMode == -2))
            {
                frameStyle = 0;
            }
            else
            {
                frameStyle = 1;
            }
            FrameRenderer.DrawPortrait(target, left, top, width, height, ((sbyte)(colorIndex)), frameStyle);
            TextTheme.Preset06.DrawTextBlock(renderer, (Strings.ServerPrefix + (" " + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex])), (this.Bounds.Left + 4), (((this.Bounds.Top + this.Bounds.Height) - 16) 
                            + (this.ContentOffset - this.ScrollOffset)), 0);
            CustomGuiRenderer arrowTarget = renderer;
            LoadedImage arrowImage = OBPOIAGOALC_FillSprite();
            int column = 0;
            int row;
            if ((this.CurrentMode == -2))
            {
                row = 0;
            }
            else
            {
                row = 1;
            }
            // row * 10 selects a 15x10 cell of the arrow sheet by its source y, so row 1 reads
            // from y = 10. The arrow sits 12 px in from the right edge, centred on the box height.
            arrowTarget.DrawHolderScaled(arrowImage, column, (row * 10), 15, 10, 0, (this.Bounds.Left + (this.Bounds.Width - 12)), (this.Bounds.Top + ((this.ContentOffset + (this.Bounds.Height / 2)))), 3);
        }
        else
        {
            // One frame spans all rows; its height is Height * ItemCount - 1, and it is shifted by
            // the same BonusHeight as the rows.
            FrameRenderer.DrawPortrait(renderer, this.Bounds.Left, (this.Bounds.Top + (this.ContentOffset + MainMenuScreen.BonusHeight)), this.Bounds.Width, ((this.Bounds.Height * this.ItemCount) - 1), 0, 0);
            for (int i = 0; (i < this.ItemCount); i = (i + 1))
            {
                // Separators are drawn above every row except the first, so n items get n - 1
                // lines.
                if ((i > 0))
                {
                    renderer.SetColorFromInt(12609544);
                    renderer.DrawBoxOutline((this.Bounds.Left + 6), ((((this.Bounds.Top + this.ContentOffset) 
                                + (i * this.Bounds.Height)) - 1) + MainMenuScreen.BonusHeight), (this.Bounds.Width - 12), 1);
                }
                // The selected row is highlighted only when CanUseFullFeatures holds; the
                // highlight is inset 3 px from the row's top and bottom.
                if ((GameClient.CanUseFullFeatures() 
                            && (i == GameClient.ServerIndex)))
                {
                    renderer.SetColorFromInt(14194752);
                    renderer.DrawRect((this.Bounds.Left + 3), ((this.Bounds.Top + this.ContentOffset) 
                                    + ((GameClient.ServerIndex * this.Bounds.Height) 
                                    + (3 + MainMenuScreen.BonusHeight))), (this.Bounds.Width - 4), 
                                    (this.Bounds.Height - 6));
                }
                string label = (Strings.ServerPrefix + (" " + GameClient.ServerGroups[GameClient.ServerRegion][i]));
                // The animated tile marks the last entry of the region's server array and is
                // skipped when that array has one entry. Its frame is (FrameCounter / 5) %
                // FrameCount, so a counter of 23 with 4 frames shows frame 0. It is drawn 16 px
                // past the measured label width.
                if (((i > 0) 
                            && (i == (GameClient.ServerGroups[GameClient.ServerRegion].Length - 1))))
                {
                    int labelWidth = TextTheme.Preset06.MeasureTextWidthWrap(label);
                    FrameRenderer.TextureFrame49.DrawTile(((GameClient.FrameCounter / 5) 
                                    % FrameRenderer.TextureFrame49.FrameCount), ((this.Bounds.Left + 4) 
                                    + (labelWidth + 16)), (((((this.Bounds.Top + this.Bounds.Height) - 16) 
                                    + this.ContentOffset) 
                                    + (i * this.Bounds.Height)) 
                                    - this.ScrollOffset + 4 + MainMenuScreen.BonusHeight), 0, 3, renderer);
                }
                TextTheme.Preset06.DrawTextBlock(renderer, label, (this.Bounds.Left + 4), (((((this.Bounds.Top + this.Bounds.Height) - 16) 
                                + this.ContentOffset) 
                                + (i * this.Bounds.Height)) 
                                - this.ScrollOffset + MainMenuScreen.BonusHeight), 0);
            }
        }
    }
    
    /// <summary>
    /// Supplies the arrow sprite sheet for the collapsed box in DrawCompactOptionList.
    /// </summary>
    private static LoadedImage OBPOIAGOALC_FillSprite()
    {
        return FrameRenderer.FillSprite41;
    }
    
    public static void SpawnEdgeParticle(bool anywhere)
    {
        // No particle is created unless AutoFightEnabled is on and low graphics is off.
        if (((MainMenuScreen.AutoFightEnabled && (GameClient.IsLowGraphics == false))))
        {
            // The id counter is a short, so incrementing past 32767 wraps to negative values.
            MainMenuScreen.NextItemId = ((short)((MainMenuScreen.NextItemId + 1)));
            RemoteShip ship = new RemoteShip(MainMenuScreen.NextItemId, 0, "", 0, 0);
            // A coin flip places the ship just off the left edge with Mode 2 or off the right edge
            // with Mode 0. In both cases the offset comes from RandomWithSign(10, 40).
            if ((TrigLookup.RandomWithSign(2) == 0))
            {
                ship.PositionX = (0 - TrigLookup.RandomWithSign(10, 40));
                ship.Mode = 2;
            }
            else
            {
                ship.PositionX = (InputRouter.ScaledWidth + TrigLookup.RandomWithSign(10, 40));
                ship.Mode = 0;
            }
            if ((anywhere == true))
            {
                // With anywhere set, X is replaced by a position inside the screen's 10 px
                // margins, but the Mode from the coin flip is kept.
                ship.PositionX = TrigLookup.RandomWithSign(10, (InputRouter.ScaledWidth - 10));
            }
            ship.SetSpeeds(7, 7);
            ship.PositionY = (InputRouter.ScaledHeight - TrigLookup.RandomWithSign(10, 50));
            // StartX, ClipLeft and ClipTop record the spawn point after X has been finally chosen.
            ship.StartX = ship.PositionX;
            ship.ClipLeft = ship.PositionX;
            ship.ClipTop = ship.PositionY;
            ship.Speed = (sbyte)(1 + TrigLookup.RandomWithSign(5));
            // PrepareShip's return value replaces the local, and IsBackground is set on that
            // returned object before it joins ActiveSprites.
            ship = SceneManager.PrepareShip(ship, true);
            ship.IsBackground = true;
            MainMenuScreen.ActiveSprites.PushBack(ship);
        }
    }
}
