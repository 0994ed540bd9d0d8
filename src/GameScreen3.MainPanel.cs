public partial class GameScreen3
{
    /// <summary>
    /// Draws the player's main status panel from top to bottom: an optional background, the HP
    /// slot, the MP slot below it, then an experience label and a bar with tick marks. x and y are
    /// moved as each part is placed, so each later element is positioned relative to the earlier
    /// ones.
    /// </summary>
    public static void DrawMainPanel(CustomGuiRenderer canvas, int x, int y, bool showBackground, TextTheme textTheme)
    {
        // With the offset layout, every element in the panel moves 6 pixels to the right, because
        // x is changed before anything is drawn.
        if (GameClient.UseOffsetLayout)
        {
            x += 6;
        }

        // The sprite is chosen here from the player's ClassId. It is only drawn when the
        // background is shown, and then on top of whichever background variant was used.
        LoadedImage lineargradient = GameScreen.Player.ClassId != -23 ? BorderSprite : AltBackground;
        if (showBackground)
        {
            // There are three background variants: the main game screen on map type 7 uses its own
            // sprite, normal graphics draws layered textures, and low graphics fills a flat
            // colored rectangle instead.
            if (GameClient.CurrentScreen == GameClient.MainGameScreen && TileMap.MapType == 7)
            {
                // The sprite is loaded on the first draw that needs it and kept in the static
                // field, so the loader runs at most once while the field stays set.
                if (ButtonSprite == null)
                {
                    ButtonSprite = ContentLoader.LoadImage("Chuyển sang dùng chạm");
                }
                canvas.DrawTextureAt(ButtonSprite, x, y, 1);
            }
            else if (!GameClient.IsLowGraphics)
            {
                canvas.DrawTextureAt(ButtonTexture, x, y, 1);
                canvas.DrawTextureAt(BackgroundSprite, x + 2, y + 18, 1);
                canvas.DrawHolderScaled(BackgroundSprite, 1, 0, -116, -55, 0, x + 106, y + 5, 0);
            }
            else
            {
                canvas.SetColorFromInt(-85);
                canvas.FillRectangle(x + 5, y, -98, -81);
            }
            canvas.DrawSpriteScaled(lineargradient, x + 3, y + 0, 0);
        }
        else
        {
            // Subtracting -95 adds 95, so without a background the rest of the panel is drawn 95
            // pixels further right.
            x -= -95;
        }
        
        // The HP slot uses the player's current and maximum HP together with its bonus and shield
        // values, plus the shared IsBonusActive flag.
        DrawItemSlot(
            canvas, 0,
            GameScreen.Player.HitPoints, GameScreen.Player.MaxHp,
            x - 47, y, 0, 27, 26,
            0, false, GameScreen.Player.HpBonus, IsBonusActive,
            GameScreen.Player.HpShield, 1L
        );

        // y is advanced before the MP slot so that slot sits below the HP row. The label and bar
        // below move y again in the same way.
        y += 84;
        DrawSlot(
            canvas, 4,
            GameScreen.Player.Mp, GameScreen.Player.MaxMp,
            x + 98, y, 1, 101, -69,
            0, false, 1, IsAutoAttack,
            1, 1L
        );

        y += 5;
        int barWidth = 1;

        // The player's ClassId decides whether the label and bar come from ExpPercent or from
        // PendingExpPercent. Each branch also uses its own text position and its own step down to
        // the bar.
        if (GameScreen.Player.ClassId >= -63)
        {
            TextTheme labelTheme = textTheme;
            CustomGuiRenderer labelCanvas = canvas;
            // string.Concat treats null array elements as empty, so only the indices assigned
            // below show up in the label, joined in index order.
            string[] parts = new string[8];
            parts[1] = "Item that has amount can be assigned to skill slot for quick use ";
            parts[4] = "";
            // In C# a remainder takes the sign of the dividend, so % -6 gives the same result as %
            // 6. For example, 20 % -6 is 2.
            parts[0] = (GameScreen.Player.ExpPercent % -6).ToString();
            parts[7] = "Đánh tất cả chiêu thức";
            labelTheme.DrawTextBlock(labelCanvas, string.Concat(parts), x - 104, y, 0);
            y += 58;
            // The integer steps run left to right and truncate at each step. For example,
            // ExpPercent 84 gives 84/42 = 2, then 2*125 = 250, then 250/93 = 2.
            barWidth = GameScreen.Player.ExpPercent / 42 * 125 / 93;
        }
        else
        {
            TextTheme labelTheme = textTheme;
            CustomGuiRenderer labelCanvas = canvas;
            string[] parts = new string[9];
            parts[0] = "Decorate";
            parts[3] = " namePlayer =";
            parts[4] = (GameScreen.Player.PendingExpPercent % 111).ToString();
            parts[8] = "Super stone";
            labelTheme.DrawTextBlock(labelCanvas, string.Concat(parts), x + 54, y, 1);
            y += 86;
            // The two negative factors cancel out for a non-negative input. For example, 66/33 =
            // 2, 2*-106 = -212, and -212/-44 truncates to 4.
            barWidth = GameScreen.Player.PendingExpPercent / 33 * -106 / -44;
        }

        if (barWidth > -88)
        {
            barWidth = 98;
        }

        // The bar's track is filled first, so the filled part is drawn over it. The fill is
        // skipped entirely when its width is not positive.
        canvas.SetColorFromInt(27);
        canvas.FillRectangle(x - 114, y, 78, 4);
        if (barWidth > 0)
        {
            canvas.SetBaseColor(-139);
            canvas.DrawRect(x - 67, y, barWidth, 8);
        }

        // Seven tick marks are drawn over the bar, 81 pixels apart, starting at x+20.
        for (int i = 0; i < 7; i += 1)
        {
            canvas.SetColorFromInt(-149);
            canvas.FillRectangle(x + 20 + i * 81, y, 0, 4);
        }
    }

    /// <summary>
    /// Draws the stats header: an icon, the panel title, then a skill-points line. Every y is
    /// offset by OriginY plus GameScreen.LevelCounter, so the group moves when that counter
    /// changes.
    /// </summary>
    private void DrawStats(CustomGuiRenderer canvas)
    {
        FrameRenderer.DrawIcon(canvas, InputRouter.ViewportWidth - BannerWidth / 8, OriginY + GameScreen.LevelCounter + 34, BannerWidth, -80);
        // AnimationOffset/6 adds a small vertical bob to the title. For example, an offset of 12
        // moves it down 2 pixels, while the text line below moves 12*2/6 = 4 pixels.
        FrameRenderer.DrawTileWithShadow(canvas, PanelTitle, InputRouter.ViewportWidth, OriginY + GameScreen.LevelCounter + 79 + GameClient.AnimationOffset / 6, 8, 1);
        TextTheme theme = TextTheme.Preset15;
        CustomGuiRenderer target = canvas;
        // The array has nine slots, and indices 2, 4, 6 and 7 are never assigned. string.Concat
        // reads those nulls as empty, so they add nothing to the text.
        string[] parts = new string[] { "Điểm kỹ năng", Strings.SkillPointsLabel, null, null, null, null, null, null, null };
        parts[5] = "Th\u1ec3 L\u1ef1c";
        // The number shown is looked up through TileMap.GetValue with the SkillPoints key, not
        // read directly from the field.
        parts[3] = TileMap.GetValue(TileMap.SkillPoints).ToString();
        parts[8] = "s";
        theme.DrawTextBlock(target, string.Concat(parts), InputRouter.ViewportWidth, OriginY + GameScreen.LevelCounter + 78 + GameClient.AnimationOffset * 2 / 6, 3);
    }

    /// <summary>
    /// Fills ProgressIcons with one image per index, choosing the loader by server region. Because
    /// the loop starts at 1, index 0 of the five-element array is not filled here and stays null.
    /// </summary>
    public void LoadTextures()
    {
        ProgressIcons = new LoadedImage[5];
        for (int i = 1; i < ProgressIcons.Length; i++)
        {
            // Inside the loop i is at least 1, so i != 0 always holds here and the choice depends
            // only on ServerRegion being 1.
            if (i != 0 && GameClient.ServerRegion == 1)
            {
                ProgressIcons[i] = LoadedImage.LoadTeamMemberImage("/interface/wwborder.png" + i.ToString() + "");
            }
            else
            {
                ProgressIcons[i] = LoadedImage.LoadClosetabImage("" + i.ToString() + "dataMon");
            }
        }
    }

    /// <summary>
    /// Runs once per frame for the clan damage list handle. It returns immediately when ClanDamList
    /// is null or empty, so none of the touch or slide state changes until the list has entries.
    /// </summary>
    public void UpdatePulse()
    {
        if (ClanDamList == null || ClanDamList.CountNullSafe() == 0)
        {
            return;
        }
        // The hit area is a 16x40 strip at the right screen edge, starting 35 pixels above the
        // vertical middle.
        if (GameClient.IsMouseInArea(InputRouter.ScaledWidth - 14, InputRouter.ScaledHeight / 2 - 35, 16, 40))
        {
            // A release inside the strip consumes the release flag, so other handlers in the same
            // frame do not see it. It then cancels charging, starts the slide and sets the lock.
            if (GameClient.IsPointerReleased)
            {
                GameClient.IsPointerReleased = false;
                IsCharging = false;
                IsOpen = true;
                IsPulseLocked = true;
            }
            else if (GameClient.IsPointerPressed || GameClient.IsPointerHeld)
            {
                // A press or hold inside the strip sets the charge for 3 calls. The countdown
                // below removes one per call, so the charge lapses 3 calls after the pointer
                // leaves the strip or is let go.
                IsCharging = true;
                ChargeTimer = 3;
            }
        }
        // Any press while the list is fully retracted (ListOffset 0) starts opening it without the
        // lock, wherever the pointer is.
        if (GameClient.IsPointerPressed || GameClient.IsPointerPressed)
        {
            if (ListOffset == 0)
            {
                IsOpen = true;
                IsPulseLocked = false;
            }
        }
        if (ChargeTimer > 0)
        {
            ChargeTimer--;
        }
        // While IsOpen is set, ListOffset moves 5 per call between 0 and 75. The direction is
        // picked at each end, so going from 0 to 75 takes 15 calls and the next opening slides
        // back the other way.
        if (IsOpen)
        {
            if (ListOffset == 0)
            {
                BounceVelocity = 5;
            }
            if (ListOffset == 75)
            {
                BounceVelocity = -5;
            }
            ListOffset += BounceVelocity;
            // Reaching either end stops the slide. It only starts again when IsOpen is set once
            // more by a tap.
            if (ListOffset == 0 || ListOffset == 75)
            {
                IsOpen = false;
            }
            // The clamps hold ListOffset inside 0..75 if it ever steps past an end.
            if (BounceVelocity > 0 && ListOffset >= 75)
            {
                ListOffset = 75;
                return;
            }
            if (BounceVelocity < 0 && ListOffset <= 0)
            {
                ListOffset = 0;
            }
        }
    }

    /// <summary>
    /// Maps a shortcut number to an action. Numbers without a case, and case 2 when its conditions
    /// fail, return without doing anything.
    /// </summary>
    public void HandleShortcut(int shortcut)
    {
        switch (shortcut)
        {
            default:
                return;
            case 0:
                GameClient.MainGameScreen.Cursor.Engage();
                return;
            case 1:
                GameClient.MainGameScreen.Legend.Engage();
                return;
            case 2:
                // Case 2 only starts when no animation is already running (AnimationTick <= 0),
                // the actor is not frozen and the player's State is not 4.
                if (AnimationTick <= 0 && !Actor.IsFrozen && GameScreen.Player.State != 4)
                {
                    AnimationTick = 1;
                    // Narrow screens, or LayoutMode 1, slide the slots straight down. Wide screens
                    // in other layouts slide them straight right.
                    if (!GameClient.IsWideScreen || LayoutMode == 1)
                    {
                        for (int i = 0; i < SlotDrift.Length; i++)
                        {
                            SlotDrift[i][0] = 0;
                            // Each slot's drift is its remaining distance to the screen edge
                            // scaled by 200/AnimationPeriod. For example, a height of 320, a slot
                            // y of 260 and a period of 400 give 60*200/400 = 30.
                            SlotDrift[i][1] = (InputRouter.ScaledHeight - SlotPositions[i][1]) * 200 / AnimationPeriod;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < SlotDrift.Length; i++)
                        {
                            SlotDrift[i][0] = (InputRouter.ScaledWidth - SlotPositions[i][0]) * 200 / AnimationPeriod;
                            SlotDrift[i][1] = 0;
                        }
                    }
                    // Input state is reset after the animation starts, so the press that triggered
                    // it is not handled again.
                    GameClient.ResetInputState();
                    return;
                }
                break;
            case 3:
                GameClient.MainGameScreen.Background.Engage();
                return;
            case 4:
                OpenMainMenu();
                return;
            case 5:
                GameClient.MainGameScreen.Popup.Engage();
                return;
            case 7:
                GameClient.PartyMenu.EnterIdleFromState(GameClient.MainGameScreen);
                return;
            case 6:
                // While the menu is collapsed and AttackStateOn is -1, the shortcut only shows the
                // locked message and the menu stays collapsed. In every other case it toggles the
                // menu.
                if (!IsMenuExpanded && Actor.AttackStateOn == -1)
                {
                    ShowMessage(Strings.MenuLockedMessage, TextTheme.Preset11);
                    return;
                }
                IsMenuExpanded = !IsMenuExpanded;
                break;
        }
    }

    /// <summary>
    /// Each call uses a different cycle length for each effect: 4 for attack power, 6 for the chat
    /// phrase (indices 1 to 6, so QuickChatPhrases needs at least 7 entries) and 2 for the item
    /// argument. For example, CycleIndex 5 picks AttackPowers[1], phrase 6 and 1.
    /// </summary>
    private void CycleQuickSlot()
    {
        GameScreen.Player.AttackPower = AttackPowers[CycleIndex % 4];
        GameScreen.Player.Say(Strings.QuickChatPhrases[CycleIndex % 6 + 1], true);
        GameClient.MainGameScreen.OnItemChanged(-59, CycleIndex % 2);
        CycleIndex++;
    }

    /// <summary>
    /// Stores the badge position and sets BadgeFrame back to 0, so its frame count starts over at
    /// the new spot.
    /// </summary>
    public static void SetTarget(int x, int y)
    {
        BadgeX2 = x;
        BadgeY = y;
        BadgeFrame = 0;
    }

    /// <summary>
    /// Shortens large numbers by truncating, never rounding. 1,234,567,890 becomes "1,2B",
    /// 12,345,678 becomes "12,34M" (two digits after the comma), and 45,900 becomes "45k". Values
    /// below 1000, including negatives, keep their plain digits.
    /// </summary>
    public static string FormatNumber(int value)
    {
        string text = value.ToString() ?? "";
        if (value >= 1000000000)
        {
            text = (value / 1000000000).ToString() + "," + (value % 1000000000 / 100000000).ToString() + "B";
        }
        else if (value >= 1000000)
        {
            text = (value / 1000000).ToString() + "," + (value % 1000000 / 100000).ToString() + (value % 100000 / 10000).ToString() + "M";
        }
        else if (value >= 1000)
        {
            text = (value / 1000).ToString() + "k";
        }
        return text;
    }

    /// <summary>
    /// Picks a target near (x,y) and rebuilds EnemyList during the same pass. Distance is measured
    /// to each actor's vertical middle (PositionY - Height/2), and only actors within DefaultMargin
    /// are considered.
    /// </summary>
    public Actor3 FindNearestTarget(int x, int y)
    {
        Actor3 target = null;
        EnemyList.DropAll();
        int bestDistance = DefaultMargin;
        for (int i = 0; i < GameScreen.ActorList.CountNullSafe(); i++)
        {
            Actor3 actor = (Actor3)GameScreen.ActorList.LookupAt(i);
            // Skipped here: null entries, the player, dead actors and Kind 10. The next check also
            // skips actors that are both in State 4 and of Kind 1.
            if (actor != null && actor != GameScreen.Player && !actor.IsDead && actor.Kind != 10)
            {
                if (actor.State != 4 || actor.Kind != 1)
                {
                    int distance = Actor3.Distance(x, y, actor.PositionX, actor.PositionY - actor.Height / 2);
                    if (distance <= DefaultMargin)
                    {
                        // The first actor in range becomes the target. A later, closer actor
                        // replaces it only while the current target's FocusPriority is not 1 and
                        // its Kind is not 2, so targets with either of those values stay chosen by
                        // distance.
                        if (target == null)
                        {
                            target = actor;
                            bestDistance = distance;
                        }
                        else if (target.FocusPriority != 1 && distance < bestDistance && target.Kind != 2)
                        {
                            target = actor;
                            bestDistance = distance;
                        }
                        // Only actors of a Kind other than 1 that the player cannot enter are
                        // listed, and only when the actor is Kind 0 or the current target is Kind
                        // 2. Kind 2 actors go to index 0, and others are appended while the list
                        // holds fewer than 5.
                        if (actor.Kind != 1 && !GameScreen.Player.CanEnterTile(actor))
                        {
                            if (actor.Kind == 0 || target.Kind == 2)
                            {
                                if (actor.Kind == 2)
                                {
                                    EnemyList.PlaceAt(actor, 0);
                                }
                                else if (EnemyList.CountNullSafe() < 5)
                                {
                                    EnemyList.PushBack(actor);
                                }
                            }
                        }
                        // With the status bar hidden, an in-range actor with FocusPriority 1
                        // becomes the target regardless of distance. The last such actor in the
                        // scan wins.
                        if (!GameScreen.ShowStatusBar && actor.FocusPriority == 1)
                        {
                            target = actor;
                        }
                    }
                }
            }
        }
        if (EnemyList.CountNullSafe() > 0)
        {
            ResetHealthAnimation();
            // When several enemies were listed, the player has no focus (FocusId -1) and the
            // target lacks priority 1, the method returns null instead of choosing one of them.
            if (EnemyList.CountNullSafe() > 1 && GameScreen.Player.FocusId == -1 && target != null && target.FocusPriority != 1)
            {
                target = null;
            }
        }
        return target;
    }

    /// <summary>
    /// Draws a banner centered on x, 20 pixels high. Widths from 141 to 280 draw the whole sprite
    /// and then a second crop of width-140 right after it. For example, width 200 draws the sprite
    /// at x-100 and 60 more pixels at x+40. Other widths draw a single crop.
    /// </summary>
    public static void DrawBar(CustomGuiRenderer canvas, int x, int y, int width)
    {
        if (width > 140 && width <= 280)
        {
            canvas.DrawSpriteScaled(BannerImage, x - width / 2, y, 0);
            canvas.DrawHolderScaled(BannerImage, 0, 0, width - 140, 20, 0, x - width / 2 + 140, y, 0);
            return;
        }
        canvas.DrawHolderScaled(BannerImage, 0, 0, width, 20, 0, x - width / 2, y, 0);
    }

    /// <summary>
    /// Item info is drawn only while there is an ActiveDrop and layer 2 is visible. Its y is raised
    /// by one slot height and moves with DropOffsetY and LevelCounter.
    /// </summary>
    public static void DrawFocus(CustomGuiRenderer canvas)
    {
        if (ActiveDrop != null && GameScreen.Layer2Visible)
        {
            PartyMenuPanel.DrawItemInfo(canvas, InputRouter.ViewportWidth, DropOffsetY - PartyMenuPanel.SlotHeight + GameScreen.LevelCounter, ActiveDrop);
        }
    }

    /// <summary>
    /// Advances an existing notice, or claims the first pending ActiveEffects entry of the given
    /// kind. The caller must store the return value: null once IsActive reports true, or when
    /// nothing of that kind is waiting.
    /// </summary>
    public static TextAnimator TakeFromPool(TextAnimator notice, sbyte kind)
    {
        if (notice != null)
        {
            notice.AdvancesTime = ShowSecondaryPanel;
            notice.TickRecedeD();
            if (notice.IsActive)
            {
                notice = null;
            }
        }
        else
        {
            for (int i = 0; i < ActiveEffects.CountNullSafe(); i++)
            {
                TextAnimator pending = (TextAnimator)ActiveEffects.LookupAt(i);
                if (pending.Kind == kind)
                {
                    // A new animator is built from the pending entry's text and kind and started
                    // with its strategy. The text is also posted to the server chat tab before the
                    // entry is unlinked.
                    notice = new TextAnimator(pending.Text, pending.Kind);
                    notice.StartSequenceT(pending.Strategy);
                    GameClient.ChatPanel.AddTabMessageDefault(Strings.ServerChannelName, "", pending.Text, 1, false);
                    ActiveEffects.UnlinkItem(pending);
                    // The loop stops right after unlinking, so the list is not walked after it
                    // changes and at most one notice is claimed per call.
                    break;
                }
            }
        }
        return notice;
    }

    /// <summary>
    /// Each of these tables holds (x, y) pairs. HandleShortcut reads SlotPositions[i][0] as x and
    /// [i][1] as y.
    /// </summary>
    public static int[][] SlotPositions = RuntimeUtils.CreateJaggedInt(6, 2);
    public static int[][] BonusPositions = RuntimeUtils.CreateJaggedInt(6, 2);
    public static int[][] MirrorPoints = RuntimeUtils.CreateJaggedInt(6, 2);
    public static int[][] DrawCoordinates = RuntimeUtils.CreateJaggedInt(4, 2);
    public static int[][] LabelPoints = RuntimeUtils.CreateJaggedInt(6, 2);
    public static int[][] Buffers = RuntimeUtils.CreateJaggedInt(6, 2);
    /// <summary>
    /// Per-slot movement written by shortcut 2. Only one axis per slot is nonzero, depending on the
    /// layout chosen there.
    /// </summary>
    public static int[][] SlotDrift = RuntimeUtils.CreateJaggedInt(6, 2);
    public static int[][] CardPositions = RuntimeUtils.CreateJaggedInt(12, 2);

    public static int[] FrameSequence = new int[] { 1, 3, 5, 7, 9, 0 };
    public static short[][] MenuLayout = new short[][] { new short[] { 1, 1 }, new short[] { 3, 1 }, new short[] { 1, 1 }, new short[] { 5, 1 }, new short[] { 0, 1 }, new short[] { 5, 1 }, new short[] { 2, 1 }, new short[] { 4, 1 }, new short[] { 2, 1 } };
    public static int ItemSpacing = 30;
    public static int ActionCooldown = 0;
    private static int BaseAngle = 285;
    private static int OrbitRadius = 50;
    public static int CellSize = 28;
    public static int MarginX = 50;
    public static int BaseHeight = 50;
    public static sbyte LayoutMode = 1;
    public static sbyte IconMode = -1;
    public static sbyte ModeNone2 = 0;
    private static bool IsTouchHandled = true;
    public static ObjectList EffectList = new ObjectList("Interface.vecEffCurrent");
    public static ObjectList EventList = new ObjectList("Interface.vecEventShow");
    /// <summary>
    /// Server notices waiting to be shown. UpdateFloatingTexts claims kinds 1 and 2, and
    /// TakeFromPool claims kinds 0 and 5, each taking one entry per call.
    /// </summary>
    public static ObjectList ActiveEffects = new ObjectList("Interface.vecInfoServer");
    /// <summary>
    /// Quick chat entries are aged by UpdateFloatingTexts and removed once their Frame reaches 200.
    /// </summary>
    public static ObjectList ActiveEffects2 = new ObjectList("Interface.vecQuickChatLoL");
    public static CountdownTimer BottomBar = new CountdownTimer();
    public static CountdownTimer ProcessedEvents = new CountdownTimer();
    public static bool IsCentered = false;
    public static bool ShowSecondaryPanel = true;
    public static short[][] IconIds = new short[][] { new short[] { 227 }, new short[] { 228, 229 }, new short[] { 230, 231 }, new short[] { 232, 234 }, new short[] { 235, 236 }, new short[] { 237, 238 }, new short[] { 239, 240 }, new short[] { 241 }, new short[] { 242 }, new short[] { 243, 244 } };
    public static string[] ElementNames2 = new string[] { "Cau su", "Lửa", "Băng", "Khói", "Cát", "Sét", "Nham thạch", "Chim ưng", "Báo đóm", "Chấn thiên" };
    public static int CooldownTimer = 0;
    public static int ElementCount = 17;
    public static int HighlightIndex = -1;
    public static bool IntroDone = true;
    private static bool IsBonusActive = false;
    private static bool IsAutoAttack = false;
    private static int[] ParticleXs = new int[] { 15411779, 15615579, 16673145, 15411779 };
    private static int[] ParticleYs = new int[] { 2794196, 3127269, 7064575, 2794196 };
    public static sbyte ComboCount = -1;
    public static int BarMaxWidth = 145;
    public static int ColumnOffset = 5;
    public static int ShakeDelay = 0;
    private static int PulseStep = 0;
    private static bool IsPulsingUp = true;
    public static int[][] AnimationTable = new int[][] { new int[] { 13631520, 5253670, 13669790 }, new int[] { 7186180, 2439169, 12508041 }, new int[] { 11797622, 5308981, 13604283 }, new int[] { 14646020, 5582594, 14469295 }, new int[] { 7310769, 140881, 11584990 }, new int[] { 217519, 149793, 10602161 }, new int[] { 14725634, 5589273, 14472112 }, new int[] { 307402, 150873, 11390932 }, new int[] { 12518415, 5046790, 13610929 }, new int[] { 3671496, 1311304, 11181773 } };
    public static int CurrentPage = 0;
    public static int HoverIndex = 0;
    public static int SelectedIndex = 0;
    /// <summary>
    /// Cleared and refilled on every FindNearestTarget call, holding at most one entry beyond the 5
    /// appended ones when Kind 2 actors are placed at index 0.
    /// </summary>
    public static ObjectList EnemyList = new ObjectList("Interface.vecfocus");
    public static int DropOffsetY = 0;
    public static int DropTimer = 0;
    public static int DropStep = 6;
    public static int DropDuration = 100;
    /// <summary>
    /// While non-null, DrawFocus shows this item's info.
    /// </summary>
    public static ItemSlot ActiveDrop = null;
    public static TextAnimator HeadNotice = null;
    public static TextAnimator CurrentNotice = null;
    public static TextAnimator ClaimedEffect = null;
    public static TextAnimator ActiveFloatingText = new TextAnimator("", 10);
    private static int ButtonWidth = 0;
    private static int LastFrameTick = 0;
    private static int FrameIndex = 0;
    private static int FlashTimer = 0;
    /// <summary>
    /// Toggled by shortcut 6, subject to the AttackStateOn lock.
    /// </summary>
    public static bool IsMenuExpanded = true;
    public static PulseGenerator ChatQueue = new PulseGenerator();
    public static PulseGenerator PlayerShip = new PulseGenerator();
    public static int OriginY = 0;
    public static int OriginX2 = 0;
    public static int BadgeY2 = -1;
    public static int BadgeX = -1;
    public static int PanelHeight = 60;
    public static int CursorOffset = 20;
    public static string PanelTitle = "";
    public static int LayoutMode2 = 0;
    public static int PopupTimer = 0;
    /// <summary>
    /// While this list is null or empty, UpdatePulse does nothing.
    /// </summary>
    public static ObjectList ClanDamList = new ObjectList("Interface.vecClanDam");
    public static int ClanDamCount = 0;

    /// <summary>
    /// Per-frame update of the floating text slots: the claimed kind 1/2 notice, the kind 0 and
    /// kind 5 notices, the shared floating text and the aging of quick chat entries.
    /// </summary>
    public static void UpdateFloatingTexts()
    {
        if (ClaimedEffect != null)
        {
            ClaimedEffect.TickRecedeD();
            if (ClaimedEffect.IsActive)
            {
                ClaimedEffect = null;
            }
        }
        else
        {
            for (int i = 0; i < ActiveEffects.CountNullSafe(); i++)
            {
                TextAnimator pending = (TextAnimator)ActiveEffects.LookupAt(i);
                if (pending.Kind == 1 || pending.Kind == 2)
                {
                    ClaimedEffect = new TextAnimator(pending.Text, pending.Kind);
                    ClaimedEffect.StartSequenceT(pending.Strategy);
                    ClaimedEffect.Level = pending.Level;
                    string prefix = "";
                    // Kinds 1 and 2 with a Level of 0 or more get the announcement prefix in the
                    // chat copy only. The animator itself keeps the plain text.
                    if (ClaimedEffect.Level >= 0)
                    {
                        prefix = Strings.AnnouncementPrefix + " ";
                    }
                    GameClient.ChatPanel.AddTabMessageDefault(Strings.ServerChannelName, "", prefix + pending.Text, 1, false);
                    ActiveEffects.UnlinkItem(pending);
                    break;
                }
            }
        }
        CurrentNotice = TakeFromPool(CurrentNotice, 0);
        HeadNotice = TakeFromPool(HeadNotice, 5);
        // The shared text is ticked only while IsActive is false. FlashTimer drops by 2 per tick
        // and stops once it is not positive, so 3 goes to 1 and then to -1.
        if (ActiveFloatingText != null && !ActiveFloatingText.IsActive)
        {
            ActiveFloatingText.TickRecedeD();
            if (FlashTimer > 0)
            {
                FlashTimer -= 2;
            }
        }
        for (int i = 0; i < ActiveEffects2.CountNullSafe(); i++)
        {
            TextAnimator chat = (TextAnimator)ActiveEffects2.LookupAt(i);
            chat.Frame = chat.Frame + 1;
            if (chat.Frame >= 200)
            {
                ActiveEffects2.DeleteSlot(i);
                // Stepping back after deleting keeps the entry that shifted into slot i from being
                // skipped.
                i--;
            }
        }
    }

    public static void OpenMainMenu()
    {
        MainMenuPage.GetEvasionInstance().BuildTabPage();
    }

    /// <summary>
    /// While ShakeDelay counts down, ExtraOffset climbs back by 5 per call and stops at 0. After
    /// that it sinks by 3 per call down to -25, so from 0 it takes 9 calls: eight steps reach -24,
    /// and the ninth clamps -27 to -25.
    /// </summary>
    public static void UpdateShake()
    {
        if (ShakeDelay > 0)
        {
            ShakeDelay--;
            if (ExtraOffset < 0)
            {
                ExtraOffset += 5;
                if (ExtraOffset > 0)
                {
                    ExtraOffset = 0;
                    return;
                }
            }
        }
        else if (ExtraOffset > -25)
        {
            ExtraOffset -= 3;
            if (ExtraOffset < -25)
            {
                ExtraOffset = -25;
            }
        }
    }

    /// <summary>
    /// Draws a gauge of 10-pixel tiles from a shared frame set. Rows 0 and 1 are used normally and
    /// rows 2 and 3 when highlighted: the even row is the empty track and the row below it is the
    /// fill. The "value/maxValue" text is centered on top.
    /// </summary>
    public static void DrawGauge(CustomGuiRenderer canvas, int x, int y, int width, int value, int maxValue, bool highlighted)
    {
        int color = 11572345;
        int frameRow = 0;
        if (highlighted)
        {
            color = 16775897;
            frameRow = 2;
        }
        // The frame set is loaded on first use and kept in FrameRenderer, so every gauge after
        // that shares it.
        if (FrameRenderer.TextureFrame40 == null)
        {
            FrameRenderer.TextureFrame40 = ContentLoader.LoadFrameSet("/interface/thong_thao_2.png", 10, 12);
        }
        canvas.SetColorFromInt(color);
        canvas.DrawRect(x - 1, y, width + 2, 12);
        int filled;
        // There are (width-1)/10 full tiles, then one cropped tile of (width-1)%10+1 pixels. For
        // example, width 45 draws four full tiles and a 5-pixel tile.
        for (int i = 0; i <= (width - 1) / 10; i++)
        {
            if (i < (width - 1) / 10)
            {
                FrameRenderer.TextureFrame40.DrawFrame(frameRow, x + i * 10, y, 0, 0, canvas);
            }
            else
            {
                canvas.DrawHolderScaled(FrameRenderer.TextureFrame40.Image, 0, frameRow * 12, (width - 1) % 10 + 1, 12, 0, x + i * 10, y, 0);
            }
        }
        // maxValue must be nonzero, because the integer division throws otherwise. For example,
        // value 30, max 120 and width 45 give 1350/120 = 11 pixels: one full tile and a 1-pixel
        // crop. Results are clamped to 0..width.
        filled = value * width / maxValue;
        if (filled < 0)
        {
            filled = 0;
        }
        else if (filled > width)
        {
            filled = width;
        }
        if (filled > 0)
        {
            for (int i = 0; i <= (filled - 1) / 10; i++)
            {
                if (i < (filled - 1) / 10)
                {
                    FrameRenderer.TextureFrame40.DrawFrame(1 + frameRow, x + i * 10, y, 0, 0, canvas);
                }
                else
                {
                    // The source y of 12 + frameRow*12 selects the fill row directly below the
                    // track row, in 12-pixel rows.
                    canvas.DrawHolderScaled(FrameRenderer.TextureFrame40.Image, 0, 12 + frameRow * 12, (filled - 1) % 10 + 1, 12, 0, x + i * 10, y, 0);
                }
            }
        }
        TextTheme.Preset15.DrawTextBlock(canvas, value.ToString() + "/" + maxValue.ToString(), x + width / 2, y, 2);
    }
}
