/*
 * Runs the character-selection screen. Up to three characters stand in fixed slots. The player
 * picks a first character and, if there is more than one, a second; each pick is animated walking
 * and hopping onto a drifting boat, and the choice is then sent through GameActionSender.
 * StartIdle lays out the slots and buttons, Initialize advances animations and timers on each
 * call, HandleInput and UpdateSlots move selectedIndex from keys or the pointer, OnItemChanged
 * reacts to button action ids, and Render2 draws everything. The mode field and the static
 * IsConfirming deletion flag decide which input is accepted and which buttons RebuildButtons
 * builds, so RebuildButtons is called after either changes.
 */
using System;

/// <summary>
/// Instances come from GetPending, which keeps a single one on GameClient.CharacterSelect; the
/// static fields are shared regardless.
/// </summary>
public class CharacterSelectScreen : GameState {
    /// <summary>
    /// Cursor slot, 0 to 2. Any index past the last character names an empty slot, which
    /// OnItemChanged action 0 hands to SceneManager instead of selecting.
    /// </summary>
    private int selectedIndex;
    /// <summary>
    /// Slot centres as [slot][x, y], built in StartIdle. Slot 1 sits 60 left and slot 2 sits 60
    /// right of slot 0, both with y 10 larger, so index order is not left-to-right order.
    /// </summary>
    public int[][] ButtonPositions;
    private ObjectList deleteButtons = new ObjectList("ListChar_Screen.vecDelButton");
    private Unit mainButton;
    private Unit exitButton;
    private Unit deleteButton;
    private Unit skipButton;
    /// <summary>
    /// Frames of the pick animation (ActionState 2); its 15 entries set how many calls pass before
    /// the character starts walking.
    /// </summary>
    private int[] pickFrames = new int[]{8, 8, 8, 9, 9, 9, 10, 10, 10, 10, 10, 10, 10, 10, 10};
    public static ObjectList characters = new ObjectList("ListChar_Screen.vecListChar");
    public const sbyte StateSelecting = 1;
    public const sbyte StateLoading = 2;
    /// <summary>
    /// Slot of the first chosen character, or -1 before any choice; HandleInput uses it in mode 1
    /// to keep the cursor off that slot.
    /// </summary>
    public static sbyte SelectedSlot = -1;
    /// <summary>
    /// Identifier of the first chosen character, passed as the first argument of every
    /// SendWithCooldown call here.
    /// </summary>
    public static short SelectedCharId = 0;
    /// <summary>
    /// Boat the first chosen character boards; Initialize re-anchors it at four sevenths of the
    /// scaled width and 105 above the bottom on every call.
    /// </summary>
    private BoatWakeEffect boat = new BoatWakeEffect(0, InputRouter.ScaledWidth / 7 * 4, InputRouter.ScaledHeight - 105, 0, 2);
    private int tick;
    /// <summary>
    /// Deletion mode; static, so it outlives an instance until StartIdle or action 0 clears it.
    /// </summary>
    public static bool IsConfirming = false;
    /// <summary>
    /// One of ModeIdle (nothing chosen), ModeActive (first chosen) or ModeDone (second chosen); in
    /// ModeDone HandleInput and UpdateSlots ignore all input.
    /// </summary>
    private sbyte mode;
    public const sbyte ModeIdle = 0;
    public const sbyte ModeActive = 1;
    public const sbyte ModeDone = 2;
    /// <summary>
    /// Pointer hit box per slot, centred on the slot x and reaching from 70 above to 10 below the
    /// slot y.
    /// </summary>
    private int slotWidth = 40;
    private int slotHeight = 80;
    /// <summary>
    /// Ping-pong state of the animated cursor, shared by all instances.
    /// </summary>
    private static int cursorFrame = 0;
    private static bool cursorRising = true;
    private int bobStep = 4;
    /// <summary>
    /// Boat bob in tenths of a pixel; UpdateBob keeps it near -52 to 4, so divided by 10 it moves
    /// the boat by -5 to 0 pixels.
    /// </summary>
    private int bobOffset;
    public override void ApplyCrouchPose() {
        GameClient.PoseGroup = 2;
        GameClient.PoseFrame = 2;
    }
    /// <summary>
    /// Never lets a guard start. When the base refuses and the exit button exists, it is engaged
    /// instead, which routes action 1 back to the login screen.
    /// </summary>
    public override bool CanStartGuard() {
        if (!base.CanStartGuard() && exitButton != null) {
            exitButton.Engage();
        }
        return false;
    }
    /// <summary>
    /// A single-column cursor texture is drawn static, raised by FrameCounter % 5, that is 0 to 4
    /// pixels. Otherwise cursorFrame steps once every third frame count and reverses at 0 and
    /// Columns - 1; with 4 columns it runs 0,1,2,3,2,1,0.
    /// </summary>
    public void DrawCursorSlot(CustomGuiRenderer canvas, int x, int y) {
        if (FrameRenderer.TextureFrame12.Columns == 1) {
            canvas.DrawSpriteScaled(FrameRenderer.TextureFrame12.Image, x, y - GameClient.FrameCounter % 5, 3);
            return;
        }
        if (cursorRising) {
            if (GameClient.FrameCounter % 3 == 0) {
                cursorFrame++;
            }
            if (cursorFrame >= FrameRenderer.TextureFrame12.Columns - 1) {
                cursorRising = false;
            }
        } else {
            if (GameClient.FrameCounter % 3 == 0) {
                cursorFrame--;
            }
            if (cursorFrame <= 0) {
                cursorRising = true;
            }
        }
        FrameRenderer.TextureFrame12.DrawTop(cursorFrame, x, y - 3, 0, 3, canvas);
    }
    /// <summary>
    /// Advances the screen one step: it sorts the characters, moves the boat bob, refreshes status
    /// captions, runs each character's animation state machine and, in mode 1, moves the cursor off
    /// the first choice.
    /// </summary>
    public override void Initialize() {
        MainMenuScreen.AnimateAmountSlow(MainMenuScreen.DefaultScroll);
        // Sorted before any index lookup, so slot i and characters.LookupAt(i) stay consistent
        // within this call.
        if (characters.CountNullSafe() > 1) {
            TrigLookup.SortRankedAll(characters);
        }
        boat.ResetAsDrift(InputRouter.ScaledWidth / 7 * 4, InputRouter.ScaledHeight - 105, bobOffset / 10, boat.FacingDirection);
        UpdateBob();
        if (GameClient.PrimaryMenuState != null) {
            GameClient.PrimaryMenuState.Tick();
        }
        // Every 100 calls one slot, cycling 0, 1, 2, gets its caption refreshed with the remaining
        // minutes for status 1 or 2.
        if (tick % 100 == 0) {
            int slot = tick / 100 % 3;
            if (slot < characters.CountNullSafe()) {
                RemoteShip character = (RemoteShip)characters.LookupAt(slot);
                if (character.Status == 1) {
                    character.Caption = Strings.PendingDeletion + " " + TrigLookup.FormatMinutesText((int)character.StatusTime);
                } else if (character.Status == 2) {
                    character.Caption = Strings.RestrictedFor + " " + TrigLookup.FormatMinutesText((int)character.StatusTime);
                } else {
                    // Jumping ahead 90 makes the next check come 10 calls later instead of 100.
                    // For example, tick 100 on a normal slot 1 becomes 190, then 191 after the
                    // increment, and slot 2 is checked at 200.
                    tick += 90;
                }
            }
        }
        // ActionState 0 loops idle frames, 2 plays the pick animation, 1 walks toward the boat and
        // 5 hops aboard.
        for (int i = 0; i < characters.CountNullSafe(); i++) {
            RemoteShip ship = (RemoteShip)characters.LookupAt(i);
            ship.PreviousY = ship.PositionY;
            ship.UpdateEffects(14);
            ship.UpdateAttachments();
            // Incremented before the state is handled, so a state that resets FrameIndex to 0
            // shows index 1 on the next call.
            ship.FrameIndex++;
            if (ship.ActionState == 0) {
                if (ship.FrameIndex > ship.IdleFrames.Length - 1) {
                    ship.FrameIndex = 0;
                }
                ship.Frame = ship.IdleFrames[ship.FrameIndex];
            } else if (ship.ActionState == 2) {
                // After the pick animation the character walks toward a point 10 left of and 24
                // below the boat. In mode 2 the main button (action 0) is engaged so OnItemChanged
                // sends the pair; selectedIndex still names the second choice because input is
                // ignored in mode 2.
                if (ship.FrameIndex > pickFrames.Length - 1) {
                    ship.FrameIndex = 0;
                    ship.ActionState = 1;
                    ship.TargetX = boat.PositionX - 10;
                    ship.TargetY = boat.PositionY + 24;
                    if (mode == 2) {
                        mainButton.Engage();
                    }
                } else {
                    ship.Frame = pickFrames[ship.FrameIndex];
                }
            } else if (ship.ActionState == 1) {
                if (ship.FrameIndex > ship.WalkFrames.Length - 1) {
                    ship.FrameIndex = 0;
                }
                ship.Frame = ship.WalkFrames[ship.FrameIndex];
                ship.PositionX += ship.VelocityX;
                ship.PositionY += ship.VelocityY;
                // Within 12 units of the target the walk ends. The hop velocity is a sixth of the
                // remaining gap to the boat, aimed 2 units higher for the second character.
                if (Actor3.Distance(ship.PositionX, ship.PositionY, ship.TargetX, ship.TargetY) < 12) {
                    ship.VelocityX = 0;
                    ship.VelocityY = 0;
                    ship.ActionState = 5;
                    if (mode == 1) {
                        ship.VelocityX = (boat.PositionX - 10 - ship.PositionX) / 6;
                        ship.VelocityY = (boat.PositionY - ship.PositionY) / 6;
                    } else {
                        ship.VelocityX = (boat.PositionX - 10 - ship.PositionX) / 6;
                        ship.VelocityY = (boat.PositionY - 2 - ship.PositionY) / 6;
                    }
                    ship.FrameIndex = 0;
                    ship.Direction = 2;
                    ship.FacingDirection = 2;
                } else {
                    ship.ApplyVelocity();
                }
            } else if (ship.ActionState == 5) {
                ship.PositionX += ship.VelocityX;
                ship.PositionY += ship.VelocityY;
                ship.Frame = 60;
                // Hop height trace: FrameIndex 1 gives 10, 2 and 3 give 12, 4 gives 7, and at 5
                // the character lands with height 0.
                if (ship.FrameIndex < 2) {
                    ship.HopHeight = (ship.FrameIndex + 1) * 5;
                } else if (ship.FrameIndex == 2 || ship.FrameIndex == 3) {
                    ship.HopHeight = 12;
                } else if (ship.HopHeight > 3) {
                    ship.HopHeight = 12 - (ship.FrameIndex - 3) * 5;
                }
                if (ship.FrameIndex == 5) {
                    ship.HopHeight = 0;
                    ship.ActionState = 0;
                    ship.VelocityX = 0;
                    ship.VelocityY = 0;
                    // The first choice is snapped onto the boat. The shared boat is hidden and
                    // attached to the ship, so Render2 draws it with that ship at the bob offset.
                    if (mode == 1) {
                        ship.PositionX = boat.PositionX - 10;
                        ship.PositionY = boat.PositionY;
                        boat.IsActive = false;
                        ship.Boat = boat;
                        if (characters.CountNullSafe() > 1) {
                            ship.Caption = Strings.FirstChosen;
                        }
                    } else {
                        ship.PositionX = boat.PositionX - 30;
                        ship.PositionY = boat.PositionY - 2;
                    }
                    // With more than one character the loop stops here. With exactly one, the
                    // choice is sent at once with 0 as the second argument, since nothing else can
                    // be picked.
                    if (characters.CountNullSafe() != 1) {
                        break;
                    }
                    GameActionSender.GetInstance().SendWithCooldown(SelectedCharId, 0, ship.Identifier);
                    GameActionSender.GetInstance().GetData(3);
                    GameClient.ShowNotice(Strings.PleaseWait, false);
                    break;
                }
            }
        }
        tick++;
        // In mode 1 the cursor is pushed one slot on whenever it rests on the first choice or is
        // out of range.
        if (mode != 1 || characters.CountNullSafe() <= 1) {
            return;
        }
        if (selectedIndex >= 0 && selectedIndex < characters.CountNullSafe()) {
            if (selectedIndex == SelectedSlot) {
                selectedIndex++;
                return;
            }
        } else {
            selectedIndex++;
        }
    }
    /// <summary>
    /// Action ids come from the Unit buttons: 0 select/back, 1 exit, 2 delete, 3 confirm entering
    /// deletion mode, 4 delete the character at index, 5 skip the second choice.
    /// </summary>
    public override void OnItemChanged(int action, int index) {
        switch (action) {
        case 0:
            if (IsConfirming) {
                IsConfirming = false;
                RebuildButtons();
            } else if (selectedIndex > characters.CountNullSafe() - 1) {
                SceneManager.GetInstance().EnterIdleFromState(this);
            } else {
                RemoteShip selected = (RemoteShip)characters.LookupAt(selectedIndex);
                // A character with status 1 is not selected; SendSbyteShortL is sent with 1, where
                // action 4 sends 0.
                if (selected.Status == 1) {
                    GameActionSender.GetInstance().SendSbyteShortL(1, selected.Identifier);
                } else if (mode == 0) {
                    SelectedSlot = (sbyte)selectedIndex;
                    SelectedCharId = selected.Identifier;
                    selected.ActionState = 2;
                    selected.FrameIndex = 0;
                    mode = 1;
                    RebuildButtons();
                } else if (mode == 1) {
                    // Picking the first choice again is ignored, so mode stays 1.
                    if (selected.Identifier != SelectedCharId) {
                        selected.ActionState = 2;
                        selected.FrameIndex = 0;
                        mode = 2;
                        selected.Caption = Strings.SecondChosen;
                    }
                } else if (mode == 2) {
                    GameActionSender.GetInstance().SendWithCooldown(SelectedCharId, 1, selected.Identifier);
                    GameActionSender.GetInstance().GetData(3);
                    GameClient.ShowNotice(Strings.PleaseWait, false);
                    // The login texts are saved only once the choice is sent, here and in action
                    // 5.
                    GameClient.Session.SaveLogin(GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
                }
            }
            break;
        case 1:
            GameClient.LoginScreen.StartIdle();
            break;
        case 2:
            if (IsConfirming) {
                // In touch mode the per-character buttons from RebuildButtons carry the deletion,
                // so this button does nothing there.
                if (!GameClient.IsTouchMode) {
                    OnItemChanged(4, selectedIndex);
                }
            } else {
                // The dialog's Ok button carries action 3, which enters deletion mode.
                GameClient.ShowDialog(Strings.DeleteModePrompt, new Unit("Ok", 3, this), true);
            }
            break;
        case 3:
            IsConfirming = true;
            RebuildButtons();
            GameClient.ClearOverlayState();
            break;
        case 4:
            {
                selectedIndex = index;
                // An out-of-range index returns before base.OnItemChanged, which every other path
                // calls.
                if (selectedIndex < 0 || selectedIndex >= characters.CountNullSafe()) {
                    return;
                }
                RemoteShip target = (RemoteShip)characters.LookupAt(selectedIndex);
                GameActionSender.GetInstance().SendSbyteShortL(0, target.Identifier);
                GameClient.ShowNotice(Strings.PleaseWait, true);
                break;
            }
        case 5:
            // Skipping sends 0 as the third argument in place of a second identifier.
            GameActionSender.GetInstance().SendWithCooldown(SelectedCharId, 0, 0);
            GameActionSender.GetInstance().GetData(3);
            GameClient.Session.SaveLogin(GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
            break;
        }
        base.OnItemChanged(action, index);
    }
    public override void Render2(CustomGuiRenderer canvas) {
        // Exceptions from the background drawing are discarded so the rest of the frame still
        // draws.
        try {
            if (GameClient.PrimaryMenuState != null) {
                GameClient.PrimaryMenuState.DrawBackground(canvas);
                GameClient.PrimaryMenuState.DrawMiddle(canvas);
            }
        } catch (System.Exception) {
        }
        MainMenuScreen.DrawCursor(canvas, InputRouter.ViewportWidth);
        for (int i = 0; i < deleteButtons.CountNullSafe(); i++) {
            Unit button = (Unit)deleteButtons.LookupAt(i);
            button.Draw(canvas, button.X, button.Y);
        }
        if (boat.IsActive) {
            boat.DrawWaves(canvas);
            boat.DrawHull(canvas);
            boat.DrawFoamLayer(canvas, GameClient.TimeOfDay);
        }
        // Always three slots. Occupied ones draw their ship, and empty ones draw a placeholder
        // outside deletion mode.
        for (int i = 0; i < 3; i++) {
            if (i < characters.CountNullSafe()) {
                RemoteShip ship = (RemoteShip)characters.LookupAt(i);
                ship.DrawShadow(canvas, ship.PositionX);
                int drawY = ship.PositionY - ship.HopHeight;
                if (ship.Boat != null) {
                    ship.Boat.DrawWaves(canvas);
                    ship.Boat.DrawHull(canvas);
                    // A seated ship follows the boat bob instead of its hop height, and the foam
                    // is drawn over it.
                    drawY = ship.PositionY - bobOffset / 10;
                }
                ship.DrawFrame(canvas, ship.PositionX, drawY, ship.Direction, ship.Frame);
                if (ship.Boat != null) {
                    ship.Boat.DrawFoamLayer(canvas, GameClient.TimeOfDay);
                }
            } else if (!IsConfirming) {
                canvas.DrawSpriteScaled(Actor3.EmptySlotImage, ButtonPositions[i][0] + 1, ButtonPositions[i][1], 3);
                // Empty slot 2 only offers a new character once more than one character exists.
                if (i < 2 || characters.CountNullSafe() > 1) {
                    FrameRenderer.DrawPortrait(canvas, ButtonPositions[i][0] - 18, ButtonPositions[i][1] - 32, 36, 16, 1, 4);
                    TextTheme.Preset04.DrawTextBlock(canvas, Strings.NewCharacter, ButtonPositions[i][0], ButtonPositions[i][1] - 30, 2);
                }
            }
            // The selection marker is a static corner sprite in deletion mode and the animated
            // cursor otherwise.
            if (i == selectedIndex && GameClient.CanUseFullFeatures()) {
                if (IsConfirming) {
                    canvas.DrawSpriteScaled(FrameRenderer.CornerBottomLeftSprite, ButtonPositions[i][0], ButtonPositions[i][1] - 52, 3);
                } else {
                    DrawCursorSlot(canvas, ButtonPositions[i][0], ButtonPositions[i][1] - 52);
                }
            }
        }
        if (GameClient.PrimaryMenuState != null) {
            GameClient.PrimaryMenuState.DrawForeground(canvas);
        }
        // Names and captions are drawn after the foreground so they stay on top; status 1 uses
        // tint 6 and status 2 uses tint 3.
        for (int i = 0; i < characters.CountNullSafe(); i++) {
            if (i < characters.CountNullSafe()) {
                RemoteShip ship = (RemoteShip)characters.LookupAt(i);
                sbyte tint = 0;
                if (ship.Status == 1) {
                    tint = 6;
                } else if (ship.Status == 2) {
                    tint = 3;
                }
                ship.DrawName(canvas, tint, -1);
                ship.DrawCaption(canvas, tint);
                if (ship.Emote != null) {
                    ship.Emote.Draw(canvas);
                }
            }
        }
        if (RightOrnament != null) {
            RightOrnament.Draw(canvas, RightOrnament.X, RightOrnament.Y);
        }
    }
    /// <summary>
    /// Occasionally picks a random direction of ±4, then forces a turn past the bounds. Starting at
    /// 0 the offset goes to 4, then falls, and turns back up once it reaches -52.
    /// </summary>
    private void UpdateBob() {
        if (TrigLookup.RandomWithSign(40) == 0) {
            if (TrigLookup.RandomWithSign(2) == 0) {
                bobStep = 4;
            } else {
                bobStep = -4;
            }
        }
        if (bobOffset > 0 && bobStep > 0) {
            bobStep = -4;
        } else if (bobOffset < -50 && bobStep < 0) {
            bobStep = 4;
        }
        bobOffset += bobStep;
    }
    /// <summary>
    /// Resets the screen for a fresh visit: it clears the ornaments and modes, lays out the slots,
    /// creates the buttons and places each character on its slot.
    /// </summary>
    public override void StartIdle() {
        BottomOrnament = null;
        LeftOrnament = null;
        RightOrnament = null;
        AttackButton = null;
        mode = 0;
        IsConfirming = false;
        tick = 0;
        ButtonPositions = RuntimeUtils.CreateJaggedInt(3, 2);
        ButtonPositions[0][0] = InputRouter.ViewportWidth;
        ButtonPositions[0][1] = InputRouter.ScaledHeight - 50;
        ButtonPositions[1][0] = InputRouter.ViewportWidth - 60;
        ButtonPositions[1][1] = InputRouter.ScaledHeight - 40;
        ButtonPositions[2][0] = InputRouter.ViewportWidth + 60;
        ButtonPositions[2][1] = InputRouter.ScaledHeight - 40;
        mainButton = new Unit(Strings.Select, 0, this);
        exitButton = new Unit(Strings.Exit, 1, this);
        exitButton = FrameRenderer.AlignPosition(exitButton, 1);
        skipButton = new Unit(Strings.Skip, 5, this);
        skipButton = FrameRenderer.AlignPosition(skipButton, 0);
        if (!GameClient.IsTouchMode) {
            skipButton = FrameRenderer.AlignPosition(skipButton, 2);
        }
        deleteButton = new Unit(Strings.Delete, 2, this);
        deleteButton = FrameRenderer.AlignPosition(deleteButton, 2);
        RebuildButtons();
        // Assumes at most three characters, since ButtonPositions has three rows.
        for (int i = 0; i < characters.CountNullSafe(); i++) {
            RemoteShip ship = (RemoteShip)characters.LookupAt(i);
            ship.PositionX = ButtonPositions[i][0];
            ship.PositionY = ButtonPositions[i][1];
        }
        GameScreen.Player = null;
        if (GameClient.PrimaryMenuState == null) {
            GameClient.PrimaryMenuState = new MenuState();
        }
        // The menu background is reset unless the screen is entered from the login screen or
        // SceneManager.
        if (GameClient.CurrentScreen != GameClient.LoginScreen && GameClient.CurrentScreen != SceneManager.GetInstance()) {
            GameClient.PrimaryMenuState.Reset();
        }
        if (GameClient.CurrentScreen == GameClient.LoginScreen) {
            // The cursor starts at slot 0 only when coming from the login screen; otherwise the
            // previous index is kept.
            selectedIndex = 0;
        }
        boat.IsActive = true;
        if (AutoPlayBot.PreferredMode != 0) {
            AutoPlayBot.PreferredMode = 0;
            ContentLoader.LoadImages();
        }
        base.StartIdle();
        GameClient.ResetInputState();
    }
    public override void UpdateSlots() {
        if (mode == 2) {
            return;
        }
        // A press in a slot's hit box selects it and engages a button, then is consumed. For
        // example, slot 1 spans x from ViewportWidth - 80 to ViewportWidth - 40.
        if (GameClient.IsPointerPressed) {
            for (int i = 0; i < ButtonPositions.Length; i++) {
                if (GameClient.IsMouseInArea(ButtonPositions[i][0] - slotWidth / 2, ButtonPositions[i][1] - slotHeight + 10, slotWidth, slotHeight)) {
                    if (IsConfirming) {
                        if (i < characters.CountNullSafe()) {
                            selectedIndex = i;
                            deleteButton.Engage();
                        }
                    } else if (i <= characters.CountNullSafe()) {
                        selectedIndex = i;
                        mainButton.Engage();
                    }
                    GameClient.IsPointerPressed = false;
                    break;
                }
            }
        }
        for (int i = 0; i < deleteButtons.CountNullSafe(); i++) {
            ((Unit)deleteButtons.LookupAt(i)).HandleInput();
        }
        base.UpdateSlots();
    }
    /// <summary>
    /// Creates the shared instance on first use and returns the same one afterwards.
    /// </summary>
    public static CharacterSelectScreen GetPending() {
        if (GameClient.CharacterSelect == null) {
            GameClient.CharacterSelect = new CharacterSelectScreen();
        }
        return GameClient.CharacterSelect;
    }
    /// <summary>
    /// Rebuilds the ornaments from IsConfirming and mode, after first dropping any per-character
    /// delete buttons.
    /// </summary>
    public void RebuildButtons() {
        deleteButtons.DropAll();
        if (IsConfirming) {
            if (GameClient.CanUseFullFeatures()) {
                deleteButton = new Unit(Strings.Delete, 2, this);
                BottomOrnament = deleteButton;
            }
            mainButton = new Unit(Strings.Back, 0, this);
            mainButton = FrameRenderer.AlignPosition(mainButton, 2);
            RightOrnament = mainButton;
            LeftOrnament = exitButton;
            // In touch mode each character gets its own delete button 92 above it, carrying action
            // 4 and its index.
            if (GameClient.IsTouchMode) {
                for (int i = 0; i < characters.CountNullSafe(); i++) {
                    RemoteShip ship = (RemoteShip)characters.LookupAt(i);
                    Unit button = new Unit(Strings.DeleteCharacter, 4, i, this);
                    button.Place(ship.PositionX, ship.PositionY - 92, null, button.Name);
                    button.StackCount = 3;
                    deleteButtons.PushBack(button);
                }
                return;
            }
        } else if (mode == 0) {
            mainButton = new Unit(Strings.Select, 0, this);
            if (GameClient.CanUseFullFeatures()) {
                BottomOrnament = mainButton;
                return;
            }
        } else {
            if (mode == 1) {
                // With a single character the first choice is sent automatically on landing, so
                // all buttons are removed.
                if (characters.CountNullSafe() > 1) {
                    mainButton = new Unit(Strings.SelectSecond, 0, this);
                    if (GameClient.CanUseFullFeatures()) {
                        BottomOrnament = mainButton;
                    }
                    LeftOrnament = null;
                    RightOrnament = skipButton;
                    return;
                }
                BottomOrnament = null;
                LeftOrnament = null;
                RightOrnament = null;
                return;
            }
            if (mode == 2) {
                BottomOrnament = null;
                LeftOrnament = null;
                RightOrnament = null;
            }
        }
    }
    /// <summary>
    /// Moves the cursor with the two direction keys, skipping the first choice in mode 1, and
    /// ignores everything in mode 2.
    /// </summary>
    public override void HandleInput() {
        if (mode == 2) {
            return;
        }
        // Key 0 cycles 0→1→2→0, one slot leftward with wrap given the slot layout. In mode 1 with
        // slot 1 chosen, only 2→0 is allowed.
        if (GameClient.CheckDirectionKey(0)) {
            if (mode == 1 && SelectedSlot == 1) {
                if (selectedIndex == 2) {
                    selectedIndex = 0;
                }
            } else if (selectedIndex == 0 || characters.CountNullSafe() > 1) {
                if (selectedIndex == 0) {
                    selectedIndex = 1;
                } else if (selectedIndex == 1) {
                    selectedIndex = 2;
                } else if (selectedIndex == 2) {
                    selectedIndex = 0;
                }
            }
            GameClient.ClearKeyGroupAlt(0);
        } else if (GameClient.CheckDirectionKey(2)) {
            if (mode == 1 && SelectedSlot == 0) {
                if (selectedIndex == 1) {
                    selectedIndex = 2;
                }
            } else if (selectedIndex == 1 || characters.CountNullSafe() > 1) {
                if (selectedIndex == 0) {
                    selectedIndex = 2;
                } else if (selectedIndex == 1) {
                    selectedIndex = 0;
                } else if (selectedIndex == 2) {
                    selectedIndex = 1;
                }
            }
            GameClient.ClearKeyGroupAlt(2);
        }
        // Deletion mode limits the cursor to occupied slots; otherwise it passes ClampOrWrap2 with
        // 2 as the bound.
        if (IsConfirming) {
            selectedIndex = FrameRenderer.ClampOrWrap2(selectedIndex, characters.CountNullSafe() - 1, true);
        } else {
            selectedIndex = FrameRenderer.ClampOrWrap2(selectedIndex, 2, true);
        }
        base.HandleInput();
    }
}
