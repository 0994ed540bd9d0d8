/*
 * Runs a panel drawn over another game state. It shows the player's figure and name, an optional
 * second figure (CurrentAvatar), a level and vitals readout, a block of wrapped text and up to two
 * of four reusable buttons. A command code passed to one of the Apply*Command methods empties
 * MenuItems and sets the slide, countdown and marker fields. It then picks text through one of the
 * Set*Lines wrappers and calls a Layout* method to place the buttons it added. Initialize advances
 * the slide and countdown each time it runs, and Render2 draws everything on top of nextState.
 * HandleInput moves the selection and engages a button, whose id returns through OnItemChanged and
 * goes out through GameActionSender as a one-byte code.
 */
using UnityEngine;

//选请
public class ActionPanel : GameState
{
    public int PanelWidth;     //--窗口宽度	
    public int PanelHeight;     //--窗口高度	

    public int PanelLeft;     //--窗口起始坐标x
    public int PanelTop;     //--窗口起始坐标y

    /// <summary>
    /// Set to PanelTop + 78 in the constructor. Both figures stand on this line, their names are
    /// drawn 60 above it, and the level and vitals text starts half a LineScale below it.
    /// </summary>
    public int ContentTop;     //--windowCenterY
    /// <summary>
    /// Each Layout* method resets this to 0 or 1 after the menu is rebuilt, and HandleInput moves
    /// it one step per key press. Key 5 only engages it while it is below the item count.
    /// </summary>
    public int SelectedIndex;     //--游标位置
    /// <summary>
    /// How far each figure is pushed from the panel's centre: the player's figure moves left by
    /// this amount and CurrentAvatar's moves right. Initialize caps outward motion at PanelWidth /
    /// 4 (45 with the default width) and inward motion at 0.
    /// </summary>
    public int SlideOffset;     //--窗口滑动距离
    /// <summary>
    /// Signed step added to SlideOffset on every Initialize. Positive moves the figures apart,
    /// negative brings them together, and zero leaves them still. Initialize sets it back to 0 once
    /// a bound is reached.
    /// </summary>
    public int SlideSpeed;     //--窗口滑动方向
    /// <summary>
    /// When null, Render2 may draw a placeholder sprite in this figure's slot. Case 0 and case 6 of
    /// most Apply*Command methods null it, and the ShowAvatarLook* methods set it.
    /// </summary>
    public Actor3 CurrentAvatar;       //--选请对象
    /// <summary>
    /// Output of the most recent Set*Lines call. Render2 draws one entry per LineScale, centred in
    /// the panel, and may add dots and the countdown to them. Null draws no text rows.
    /// </summary>
    public string[] Lines;
    /// <summary>
    /// The four buttons are built once in the constructor and reused. Each Apply*Command hands a
    /// subset of them back to MenuItems instead of creating new ones.
    /// </summary>
    public Unit FirstButton;
    public Unit SecondButton;
    public Unit ThirdButton;
    public Unit FourthButton;

    /// <summary>
    /// These share their values with the case labels of every Apply*Command switch. 0 sets up the
    /// panel, 1 offers FourthButton alone, 2 and 6 set a slide and offer two buttons, 3 starts a
    /// countdown and 4 picks text from the two marker flags. No switch has a case for 5.
    /// </summary>
    public const sbyte ActionEnter = 0;
    public const sbyte ActionFocus = 1;
    public const sbyte ActionCancel = 2;
    public const sbyte ActionWait = 3;
    public const sbyte ActionConfirm = 4;
    public const sbyte ActionScroll = 5;
    public const sbyte ActionReset = 6;
    /// <summary>
    /// Marker flags. When set, Render2 draws FillSprite15 20 units outside the player's figure
    /// (first) or the avatar's figure (second). Case 4 of every Apply*Command reads both to choose
    /// its text and buttons.
    /// </summary>
    public bool IsFirstActive;
    public bool IsSecondActive;
    /// <summary>
    /// While true, Render2 appends a cycling run of one to three dots to every text line.
    /// </summary>
    public bool IsAnimating;
    /// <summary>
    /// Server-time baseline for the countdown. Case 3 sets it to GameClient.LastServerTime, and
    /// Initialize moves it forward in steps of 1000 as each second passes.
    /// </summary>
    private long lastTickTime;
    /// <summary>
    /// Whole seconds remaining. It is drawn after the last text line and decremented only while
    /// above zero, so zero or lower values are neither shown nor changed.
    /// </summary>
    public short CountdownSeconds;
    /// <summary>
    /// Inserted between TitlePrefix and TitleSuffix in the title text that case 0 of each
    /// Apply*Command builds.
    /// </summary>
    public short Level;
    /// <summary>
    /// Shared static target notified from case 0 of each Apply*Command, with
    /// GameClient.CurrentScreen passed as the state it comes from. While null, those notifications
    /// are skipped.
    /// </summary>
    public static ActionPanel Listener = null;

    /// <summary>
    /// Buttons currently on offer. Each Apply*Command empties and refills it; HandleInput, Render2,
    /// UpdateSlots and the Layout* methods read it. Entries are cast to Unit wherever they are
    /// read.
    /// </summary>
    public ObjectList MenuItems = new ObjectList();

    /// <summary>
    /// Builds the panel at a fixed size around the viewport's reference point and creates the four
    /// reusable buttons. MenuItems stays empty until an Apply*Command fills it.
    /// </summary>
    public ActionPanel()
    {

        // Every position in Render2, every button row in the Layout* methods and every Set*Lines
        // wrap width is derived from these two sizes. Changing them moves and rewraps the whole
        // panel.
        PanelWidth = 180;
        PanelHeight = 190;
        // PanelLeft is half a panel left of ViewportWidth. PanelTop is half a panel above
        // ViewportHeight, pushed down by half the top bar. With 180 x 190 that gives ViewportWidth
        // - 90 and ViewportHeight - 95 + ButtonHeight / 2, using integer division.
        PanelLeft = InputRouter.ViewportWidth - PanelWidth / 2;
        PanelTop = InputRouter.ViewportHeight - PanelHeight / 2 + GameClient.ButtonHeight / 2;
        // With PanelTop as computed above, the figures' baseline sits 78 below the panel's top
        // edge. That leaves 18 above the names, which are drawn 60 higher.
        ContentTop = PanelTop + 78;
        // The second arguments 0 to 3 are the same numbers OnItemChanged switches on, and the
        // panel itself is passed as the third.
        FirstButton = new Unit(Strings.FirstButtonLabel, 0, this);
        SecondButton = new Unit(Strings.SecondButtonLabel, 1, this);
        ThirdButton = new Unit(Strings.ThirdButtonLabel, 2, this);
        FourthButton = new Unit(Strings.FourthButtonLabel, 3, this);
        // Image loading happens here if any of the three fill sprites Render2 draws is still null,
        // so the first frame does not find them missing.
        if (FrameRenderer.FillSprite16 == null || FrameRenderer.FillSprite14 == null || FrameRenderer.FillSprite15 == null)
        {
            ContentLoader.LoadImages();
        }
    }

    /// <summary>
    /// Handles one round of keys. In keyboard mode the direction keys step SelectedIndex through
    /// MenuItems and update hover flags, and key 5 engages the selected button. The base menu
    /// handling runs after that.
    /// </summary>
    public override void HandleInput()
    {
        // Counted once per call. The whole movement block is skipped when touch mode is on or the
        // menu is empty.
        int amount = MenuItems.CountNullSafe();
        if (false == GameClient.IsTouchMode && amount > 0)
        {
            // The old index is kept so hover flags are rewritten only when the selection actually
            // moved.
            int temp = SelectedIndex;
            // Direction 0 steps to the previous entry and direction 2 to the next. Each key group
            // is cleared after use, so one press moves exactly one step.
            if (GameClient.CheckDirectionKey(0))
            {
                SelectedIndex--;
                GameClient.ClearKeyGroupAlt(0);
            }
            else if (GameClient.CheckDirectionKey(2))
            {
                SelectedIndex++;
                GameClient.ClearKeyGroupAlt(2);
            }
            // Bounds the index with amount - 1 as its upper limit, for example 1 for a two-button
            // menu. The false argument is passed through to the helper as it stands.
            SelectedIndex = FrameRenderer.ClampOrWrap2(SelectedIndex, amount - 1, false);
            // After this loop exactly the item at SelectedIndex has IsHovered set. It runs only
            // when the index changed and full features are available; otherwise hover flags keep
            // their previous values.
            if (temp != SelectedIndex && GameClient.CanUseFullFeatures())
            {
                for (int li = 0; li < amount; li++)
                {
                    Unit finger = (Unit)MenuItems.LookupAt(li);
                    if (li == SelectedIndex)
                        finger.IsHovered = true;
                    else
                        finger.IsHovered = false;
                }
            }
        }

        // The count check keeps a leftover SelectedIndex from reading past the list after a
        // rebuild. Key 5 is cleared after engaging, so one press triggers one button once.
        if (GameClient.KeyDownBuffer[5] && SelectedIndex < MenuItems.CountNullSafe())
        {
            ((Unit)MenuItems.LookupAt(SelectedIndex)).Engage();
            GameClient.ClearKeyDown(5);
        }

        HandleMenuInput2();
    }

    /// <summary>
    /// Draws the state underneath first, then the bordered panel, both figures and their markers,
    /// the level, vitals and wrapped text, the status bar, and finally each button at its own
    /// position.
    /// </summary>
    public override void Render2(CustomGuiRenderer canvas)
    {
        // The underlying state draws first so the panel covers it. ResetCanvasTransform then
        // clears whatever transform that drawing left on the canvas.
        if (nextState != null)
        {
            nextState.Render2(canvas);
        }
        GameClient.ResetCanvasTransform(canvas);
        // The border extends 12 past each side, 20 above the panel and 5 below it. With the
        // default size that is a 204 by 215 frame.
        FrameRenderer.DrawBorderedPanel(canvas, PanelLeft - 12, PanelTop - 20, PanelWidth + 24, PanelHeight + 25, 2);
        // The player's figure stands at the panel centre minus SlideOffset. At the full slide of
        // 45 it sits at PanelLeft + 45, and at 0 both figures overlap at PanelLeft + 90.
        GameScreen.Player.DrawFigure(canvas, PanelLeft + PanelWidth / 2 - SlideOffset, ContentTop, 2, true);
        TextTheme.Preset16.DrawTextBlock(canvas, GameScreen.Player.DisplayName, PanelLeft + PanelWidth / 2 - SlideOffset, ContentTop - 60, 2);
        if (CurrentAvatar != null)
        {
            // Mirror of the player's position: centre plus SlideOffset, for example PanelLeft +
            // 135 at the full slide of 45.
            CurrentAvatar.DrawFigure(canvas, PanelLeft + PanelWidth / 2 + SlideOffset, ContentTop, 0, true);
            TextTheme.Preset16.DrawTextBlock(canvas, CurrentAvatar.DisplayName, PanelLeft + PanelWidth / 2 + SlideOffset, ContentTop - 60, 2);
        }
        else if (SlideOffset == PanelWidth / 4 || SlideSpeed != 0)
        {
            // With no avatar, a placeholder fills its slot only while fully slid out (SlideOffset
            // exactly 45 by default) or while a slide is still running. A panel resting at offset
            // 0 or 1 with no speed shows nothing there.
            canvas.DrawSpriteScaled(FrameRenderer.FillSprite16, PanelLeft + PanelWidth / 2 + SlideOffset, ContentTop + 2, 33);
        }

        if (SlideOffset > 12)
        {
            // The centre sprite appears once SlideOffset passes 12, so it stays hidden during the
            // first steps of an outward slide and reappears only when the figures are that far
            // apart.
            canvas.DrawSpriteScaled(FrameRenderer.FillSprite14, PanelLeft + PanelWidth / 2, ContentTop - 24, 3);
        }
        if (IsFirstActive)
        {
            // First marker: FillSprite15 drawn 20 units further left than the player's figure.
            canvas.DrawSpriteScaled(FrameRenderer.FillSprite15, PanelLeft + PanelWidth / 2 - SlideOffset - 20, ContentTop, 33);
        }
        if (IsSecondActive)
        {
            // If the sprite is still missing here, this marker requests an image load and skips
            // drawing for this frame. It is drawn 20 units right of the avatar's slot on a later
            // frame.
            if (FrameRenderer.FillSprite15 == null)
            {
                ContentLoader.LoadImages();
            }
            else
            {
                canvas.DrawSpriteScaled(FrameRenderer.FillSprite15, PanelLeft + PanelWidth / 2 + SlideOffset + 20, ContentTop, 33);
            }
        }

        // The text column starts half a line below the figures' baseline. Each row drawn
        // afterwards moves wordPosY down by one LineScale.
        int wordPosY = ContentTop + GameClient.LineScale / 2;
        // Level and vitals are drawn at PanelLeft + 10, and the vitals appear as
        // Vitals[0]/Vitals[1]. The wrapped Lines start on the row after the vitals.
        TextTheme.Preset16.DrawTextBlock(canvas, Strings.LevelLabel + GameScreen.Player.Rank, PanelLeft + 10, wordPosY, 0);
        wordPosY += GameClient.LineScale;
        TextTheme.Preset16.DrawTextBlock(canvas, Strings.VitalsLabel + GameScreen.Player.Vitals[0] + "/" + GameScreen.Player.Vitals[1], PanelLeft + 10, wordPosY, 0);
        wordPosY += GameClient.LineScale;

        if (Lines != null)
        {
            for (int la = 0; la < Lines.Length; la++)
            {
                string wordText01 = Lines[la];
                // The dot cycle repeats every 20 frames: remainder 0 to 4 adds one dot, 5 to 9
                // two, 10 to 14 three, and 15 to 19 none. For example, FrameCounter 47 leaves
                // remainder 7 and two dots.
                if (IsAnimating)
                {
                    if ((GameClient.FrameCounter % 20) < (5))
                    {
                        wordText01 += ".";
                    }
                    else if ((GameClient.FrameCounter % 20) < (10))
                    {
                        wordText01 += "..";
                    }
                    else if ((GameClient.FrameCounter % 20) < (15))
                    {
                        wordText01 += "...";
                    }
                }
                // The countdown is attached to the last line only, after any dots. For example, 34
                // seconds appends " 34s." to it.
                if (CountdownSeconds > 0 && la == (Lines.Length - 1))
                {
                    wordText01 = wordText01 + " " + CountdownSeconds + "s.";
                }
                // Wrapped rows are drawn at the panel's horizontal centre, with the same alignment
                // argument 2 used for the two names.
                TextTheme.Preset16.DrawTextBlock(canvas, wordText01, PanelLeft + PanelWidth / 2, wordPosY, 2);
                wordPosY += GameClient.LineScale;
            }
        }
        // The status bar is positioned from the viewport width and its own half width, not from
        // the panel.
        GameScreen3.DrawStatus(canvas, InputRouter.ViewportWidth - GameScreen3.BarMaxWidth / 2, GameScreen.LevelCounter, false, 1);
        // Buttons draw last, at the X and Y stored on each Unit, so they sit over the text.
        for (int li = 0; li < MenuItems.CountNullSafe(); li++)
        {
            Unit textBtn = (Unit)MenuItems.LookupAt(li);
            textBtn.Render2(canvas, textBtn.X, textBtn.Y);
        }
    }

    /// <summary>
    /// Maps a button id to the one-byte code sent through GameActionSender: 0 sends 1, 1 sends 5, 2
    /// sends 4 and 3 sends 2. Other ids send nothing, and index is not read.
    /// </summary>
    public override void OnItemChanged(int itemId, int index)
    {
        switch (itemId)
        {
            case 0:
                    GameActionSender.GetInstance().SendSbyteAlt(1);
                    break;
            case 1:
                    GameActionSender.GetInstance().SendSbyteAlt(5);
                    // Id 1 also returns the underlying state to idle, entering from the state
                    // beneath it. This is skipped when there is no underlying state.
                    if (nextState != null)
                    {
                        nextState.EnterIdleFromState(nextState.nextState);
                    }
                    break;
            case 2:
                    GameActionSender.GetInstance().SendSbyteAlt(4);
                    break;
            case 3:
                    GameActionSender.GetInstance().SendSbyteAlt(2);
                    break;
        }
    }

    public override void ApplyCrouchPose()
    {
        // Sets the shared pose group and frame both to 2; nothing else on the panel changes.
        GameClient.PoseGroup = 2;
        GameClient.PoseFrame = 2;
    }

    /// <summary>
    /// One update step. The underlying state updates first, then the slide moves by one step and
    /// the countdown ticks at most once.
    /// </summary>
    public override void Initialize()
    {
        if (nextState != null)
        {
            nextState.Initialize();
        }
        // Outward slide: SlideSpeed is added until SlideOffset reaches PanelWidth / 4, then the
        // offset is pinned there and the slide stops. With speed 4 from 0 it goes 4, 8, ... 44,
        // 48, and the next call pins it to 45. Speed 64 jumps 0 to 64 in one step, then pins.
        if (SlideSpeed > 0)
        {
            if (SlideOffset < PanelWidth / 4)
            {
                SlideOffset += SlideSpeed;
            }
            else
            {
                SlideSpeed = 0;
                SlideOffset = PanelWidth / 4;
            }
        }
        else if (SlideSpeed < 0)
        {
            // Inward slide: adding the negative speed shrinks the offset until it is at or below
            // 0, after which both values are zeroed. With -4 from 45 it goes 41, 37, ... 1, -3,
            // and the next call sets 0.
            if (SlideOffset > 0)
            {
                SlideOffset += SlideSpeed;
            }
            else
            {
                SlideOffset = 0;
                SlideSpeed = 0;
            }
        }
        // Ticks at most once per call, and only when more than 1000 separates server time from the
        // baseline. The baseline moves forward by exactly 1000 rather than jumping to now, so
        // after a stall the missed seconds drain one per call.
        if (CountdownSeconds > 0 && GameClient.LastServerTime - lastTickTime > 1000)
        {
            CountdownSeconds--;
            lastTickTime += 1000;
        }
    }


    /// <summary>
    /// Replaces Lines with text wrapped at PanelWidth + 125, which is 305 with the default width.
    /// Any earlier lines are dropped.
    /// </summary>
    public void SetPromptLines(string text)
    {
        Lines = TextTheme.Preset16.WrapTextArrayG(text, PanelWidth + 125);
    }

    /// <summary>
    /// Wraps at PanelWidth - 112, which is 68 by default, the narrowest but one of the Set*Lines
    /// widths.
    /// </summary>
    public void SetStatusLines(string text)
    {
        Lines = TextTheme.Preset16.WrapTextArrayG(text, PanelWidth - 112);
    }

    /// <summary>
    /// Wraps at PanelWidth - 56, which is 124 by default.
    /// </summary>
    public void SetHeaderLines(string text)
    {
        Lines = TextTheme.Preset16.WrapTextArrayG(text, PanelWidth - 56);
    }

    /// <summary>
    /// Stores the actor as CurrentAvatar and dresses it with preset Twelve chosen by its Variant.
    /// The actor must be non-null because Variant is read from it at once.
    /// </summary>
    public void ShowAvatarLookL(Actor3 actor)
    {
        CurrentAvatar = actor;
        SetAvatarPresetTwelve(CurrentAvatar.Variant);
    }

    /// <summary>
    /// Same as the other ShowAvatarLook methods, using preset Five.
    /// </summary>
    public void ShowAvatarLookE(Actor3 actor)
    {
        CurrentAvatar = actor;
        SetAvatarPresetFive(CurrentAvatar.Variant);
    }

    /// <summary>
    /// Uses preset Nine, which covers variants 0 to 4.
    /// </summary>
    public void ShowAvatarLookK(Actor3 actor)
    {
        CurrentAvatar = actor;
        SetAvatarPresetNine(CurrentAvatar.Variant);
    }

    /// <summary>
    /// Uses preset Six; ShowAvatarLookI below does exactly the same.
    /// </summary>
    public void ShowAvatarLookH(Actor3 actor)
    {
        CurrentAvatar = actor;
        SetAvatarPresetSix(CurrentAvatar.Variant);
    }

    /// <summary>
    /// Identical to ShowAvatarLookH: preset Six by the actor's Variant.
    /// </summary>
    public void ShowAvatarLookI(Actor3 actor)
    {
        CurrentAvatar = actor;
        SetAvatarPresetSix(CurrentAvatar.Variant);
    }

    /// <summary>
    /// Uses preset Two, which covers variants 1 to 5.
    /// </summary>
    public void ShowAvatarLookN(Actor3 actor)
    {
        CurrentAvatar = actor;
        SetAvatarPresetTwo(CurrentAvatar.Variant);
    }

    /// <summary>
    /// Identical to ShowAvatarLookK: preset Nine.
    /// </summary>
    public void ShowAvatarLookJ(Actor3 actor)
    {
        CurrentAvatar = actor;
        SetAvatarPresetNine(CurrentAvatar.Variant);
    }

    /// <summary>
    /// Uses preset Eight, which covers variants 1 to 5.
    /// </summary>
    public void ShowAvatarLookG(Actor3 actor)
    {
        CurrentAvatar = actor;
        SetAvatarPresetEight(CurrentAvatar.Variant);
    }

    /// <summary>
    /// Wraps at PanelWidth - 79, which is 101 by default.
    /// </summary>
    public void SetDialogLines(string text)
    {
        Lines = TextTheme.Preset16.WrapTextArrayG(text, PanelWidth - 79);
    }

    /// <summary>
    /// Wraps at PanelWidth - 97, which is 83 by default.
    /// </summary>
    public void SetSubtitleLines(string text)
    {
        Lines = TextTheme.Preset16.WrapTextArrayG(text, PanelWidth - 97);
    }

    /// <summary>
    /// Wraps at PanelWidth - 52, which is 128 by default.
    /// </summary>
    public void SetCaptionLines(string text)
    {
        Lines = TextTheme.Preset16.WrapTextArrayG(text, PanelWidth - 52);
    }

    /// <summary>
    /// Rebuilds the panel for one command code, turning the dots on first and emptying MenuItems.
    /// Any value without a case, such as 5, therefore leaves an empty menu for the Spread layout to
    /// see. The text widths chosen differ from case to case.
    /// </summary>
    public void ApplyNoticeCommand(sbyte command)
    {
        IsAnimating = true;
        MenuItems.PurgeItems();

        switch (command)
        {
            // Enter: the slide restarts from 0 with step 1 so Initialize opens the figures
            // gradually. Both markers are set, the avatar is dropped, First and Second are
            // offered, and the title is built as TitlePrefix, ": ", Level, TitleSuffix.
            case 0:
                SlideOffset = 0;
                SlideSpeed = 1;
                CountdownSeconds = 1;
                IsFirstActive = true;
                IsSecondActive = true;
                CurrentAvatar = null;

                MenuItems.SuffixItem(FirstButton);
                MenuItems.AddEntry(SecondButton);
                SetNoticeLines(Strings.TitlePrefix + ": " + Level + Strings.TitleSuffix);

                if (Listener != null)
                {
                    // The listener enters its guard state from whatever screen is current.
                    Listener.EnterGuardFromState(GameClient.CurrentScreen);
                }
                break;
            // Cancel: clears both markers and closes the figures with step -4, which takes about a
            // dozen Initialize calls from 45. CancelText is shown with First and Second, and the
            // countdown is zeroed.
            case 2:
                {
                    IsFirstActive = false;
                    IsSecondActive = false;
                    SlideSpeed = -4;
                    SetCardLines(Strings.CancelText);

                    MenuItems.PushBack(FirstButton);
                    MenuItems.PutItem(SecondButton);
                    CountdownSeconds = 0;
                }
                break;
            // Case 6 sets only the first marker, drops the avatar and uses step -113. From a full
            // 45 offset the next Initialize moves it to -68, and the call after that zeroes offset
            // and speed.
            case 6:
                {
                    IsFirstActive = true;
                    IsSecondActive = false;
                    CurrentAvatar = null;
                    SlideSpeed = -113;

                    MenuItems.PutItem(FirstButton);
                    MenuItems.AddEndNode(SecondButton);
                    CountdownSeconds = 1;
                }
                break;
            // Focus: only FourthButton is offered and the markers are cleared. Step 1 starts
            // opening the figures again from wherever the offset is.
            case 1:
                {
                    IsAnimating = true;
                    IsFirstActive = false;
                    IsSecondActive = false;
                    SlideSpeed = 1;
                    SetSubtitleLines(Strings.FocusText);

                    MenuItems.StackItem(FourthButton);
                }
                break;
            // Wait: records the current server time as the countdown baseline and starts 34
            // seconds, shown as " 34s." on the last line. Third and Second are offered, and the
            // markers and slide are left as they were.
            case 3:
                {
                    lastTickTime = GameClient.LastServerTime;
                    CountdownSeconds = 34;
                    SetNoticeLines(Strings.CountdownText);

                    MenuItems.AttachItem(ThirdButton);
                    MenuItems.AddEndNode(SecondButton);
                }
                break;
            // Confirm: the outcome depends on markers left by earlier commands. Both set gives a
            // 1-second countdown and BothActiveText; only first stops the countdown. Only second
            // offers Third and Second. With neither set, Lines keeps its old text and the menu
            // stays empty.
            case 4:
                {
                    if (IsFirstActive && IsSecondActive)
                    {
                        CountdownSeconds = 1;
                        SetHintLines(Strings.BothActiveText);
                    }
                    else if (IsFirstActive)
                    {
                        CountdownSeconds = 0;
                        SetPromptLines(Strings.FirstActiveText);
                    }
                    else if (IsSecondActive)
                    {
                        MenuItems.AppendItem(ThirdButton);
                        MenuItems.PushItem(SecondButton);
                        SetCardLines(Strings.SecondActiveText);
                    }
                }
                break;
        }
        // Places whatever the chosen case added, using the Spread arrangement.
        LayoutItemsSpread();
    }

    /// <summary>
    /// Dresses CurrentAvatar for variants 0 to 4, setting facing plus head, hat, body, leg and
    /// effect ids. Every case sets HatId to -1, and variant 0 also uses EffectId -1. Other variants
    /// leave every part as it was, and CurrentAvatar must already be set.
    /// </summary>
    public void SetAvatarPresetOne(sbyte variant)
    {
        switch (variant)
        {
            case 0:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = 1;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 5;
                CurrentAvatar.LegId = 4;
                CurrentAvatar.EffectId = -1;
                break;
            case 1:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = -119;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 9;
                CurrentAvatar.LegId = 74;
                CurrentAvatar.EffectId = 8;
                break;
            case 2:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = -36;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 46;
                CurrentAvatar.LegId = -14;
                CurrentAvatar.EffectId = -124;
                break;
            case 3:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = 68;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 85;
                CurrentAvatar.LegId = -17;
                CurrentAvatar.EffectId = 4;
                break;
            case 4:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = 39;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 119;
                CurrentAvatar.LegId = -13;
                CurrentAvatar.EffectId = 1;
                break;
        }
    }

    /// <summary>
    /// Preset for variants 0 to 4, in the same pattern of six fields per case. HatId is -1
    /// throughout, and a variant such as 5 keeps whatever look the actor already had.
    /// </summary>
    public void SetAvatarPresetNine(sbyte variant)
    {
        switch (variant)
        {
            case 0:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = 0;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 6;
                CurrentAvatar.LegId = 2;
                CurrentAvatar.EffectId = -1;
                break;
            case 1:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = -95;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 31;
                CurrentAvatar.LegId = -22;
                CurrentAvatar.EffectId = 7;
                break;
            case 2:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = -77;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = -48;
                CurrentAvatar.LegId = 117;
                CurrentAvatar.EffectId = -175;
                break;
            case 3:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = 11;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 126;
                CurrentAvatar.LegId = -128;
                CurrentAvatar.EffectId = 1;
                break;
            case 4:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = 29;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = -26;
                CurrentAvatar.LegId = -27;
                CurrentAvatar.EffectId = 5;
                break;
        }
    }

    /// <summary>
    /// Covers variants 1 to 5; a variant of 0 leaves the actor unchanged here. Variant 1 uses the
    /// small ids with EffectId -1, and HatId is -1 in every case.
    /// </summary>
    public void SetAvatarPresetEight(sbyte variant)
    {
        switch (variant)
        {
            case 1:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = 1;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 4;
                CurrentAvatar.LegId = 7;
                CurrentAvatar.EffectId = -1;
                break;
            case 2:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = 120;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = -97;
                CurrentAvatar.LegId = -63;
                CurrentAvatar.EffectId = 1;
                break;
            case 3:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = 116;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = -72;
                CurrentAvatar.LegId = 95;
                CurrentAvatar.EffectId = -174;
                break;
            case 4:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = 14;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = -28;
                CurrentAvatar.LegId = -34;
                CurrentAvatar.EffectId = 4;
                break;
            case 5:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = -108;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 50;
                CurrentAvatar.LegId = 29;
                CurrentAvatar.EffectId = 4;
                break;
        }
    }

    /// <summary>
    /// Covers variants 0 to 4, with HatId -1 in each case and EffectId -1 for variant 0. Used by
    /// ShowAvatarLookF and ShowAvatarLookM.
    /// </summary>
    public void SetAvatarPresetFour(sbyte variant)
    {
        switch (variant)
        {
            case 0:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = 0;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 2;
                CurrentAvatar.LegId = 4;
                CurrentAvatar.EffectId = -1;
                break;
            case 1:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = -120;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 80;
                CurrentAvatar.LegId = 103;
                CurrentAvatar.EffectId = 1;
                break;
            case 2:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = 4;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = -94;
                CurrentAvatar.LegId = -43;
                CurrentAvatar.EffectId = 83;
                break;
            case 3:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = 86;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 116;
                CurrentAvatar.LegId = -121;
                CurrentAvatar.EffectId = 0;
                break;
            case 4:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = -79;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = -93;
                CurrentAvatar.LegId = -92;
                CurrentAvatar.EffectId = 4;
                break;
        }
    }

    /// <summary>
    /// Wraps at PanelWidth + 30, which is 210 by default, the same width SetHelpLines uses.
    /// </summary>
    public void SetTooltipLines(string text)
    {
        Lines = TextTheme.Preset16.WrapTextArrayG(text, PanelWidth + 30);
    }

    /// <summary>
    /// Same pattern as ApplyNoticeCommand, with dots on and the list emptied through ClearContents
    /// first. Case 0 sets only the second marker and builds the title with " &gt;&gt;" before
    /// Level. The listener is notified through EnterFromState, and placement uses the Spread
    /// arrangement.
    /// </summary>
    public void ApplyAdvanceCommand(sbyte command)
    {
        IsAnimating = true;
        MenuItems.ClearContents();

        switch (command)
        {
            // The slide restarts from 0 with step 1 and a 1-second countdown is set. First and
            // Second are offered with the detail width of 112.
            case 0:
                {
                    SlideOffset = 0;
                    SlideSpeed = 1;
                    CountdownSeconds = 1;
                    IsFirstActive = false;
                    IsSecondActive = true;
                    CurrentAvatar = null;

                    MenuItems.PushBack(FirstButton);
                    MenuItems.QueueItem(SecondButton);
                    SetDetailLines(Strings.TitlePrefix + " >>" + Level + Strings.TitleSuffix);

                    if (Listener != null)
                    {
                        Listener.EnterFromState(GameClient.CurrentScreen);
                    }
                }
                break;
            // Cancel sets both markers and step 90. From 0 one Initialize jumps to 90, and the
            // next pins the offset at 45 and stops.
            case 2:
                {
                    IsFirstActive = true;
                    IsSecondActive = true;
                    SlideSpeed = 90;
                    SetInfoLines(Strings.CancelText);

                    MenuItems.AddTrailing(FirstButton);
                    MenuItems.EnqueueItem(SecondButton);
                    CountdownSeconds = 1;
                }
                break;
            // Case 6: first marker only, avatar dropped, step 64 and countdown zeroed. From 0 the
            // offset jumps to 64 and is then pinned at 45.
            case 6:
                {
                    IsFirstActive = true;
                    IsSecondActive = false;
                    CurrentAvatar = null;
                    SlideSpeed = 64;

                    MenuItems.AddItemTail(FirstButton);
                    MenuItems.SuffixItem(SecondButton);
                    CountdownSeconds = 0;
                }
                break;
            // Focus offers FourthButton alone, with both markers cleared and step 1.
            case 1:
                {
                    IsAnimating = true;
                    IsFirstActive = false;
                    IsSecondActive = false;
                    SlideSpeed = 1;
                    SetHelpLines(Strings.FocusText);
                    MenuItems.QueueItem(FourthButton);

                }
                break;
            case 3:
                {
                    lastTickTime = GameClient.LastServerTime;
                    CountdownSeconds = -88;
                    SetHintLines(Strings.CountdownText);

                    MenuItems.AddItemTail(ThirdButton);
                    MenuItems.StackItem(SecondButton);
                }
                break;
            // Confirm chooses by the markers as in the other commands. Only the second-marker
            // branch adds buttons (Third then Second), and it uses the subtitle width of 83.
            case 4:
                {
                    if (IsFirstActive && IsSecondActive)
                    {
                        CountdownSeconds = 1;
                        SetFooterLines(Strings.BothActiveText);
                    }
                    else if (IsFirstActive)
                    {
                        CountdownSeconds = 0;
                        SetDetailLines(Strings.FirstActiveText);
                    }
                    else if (IsSecondActive)
                    {
                        MenuItems.AddEndNode(ThirdButton);
                        MenuItems.EnqueueItem(SecondButton);
                        SetSubtitleLines(Strings.SecondActiveText);
                    }
                }
                break;
        }
        // Same Spread arrangement as ApplyNoticeCommand.
        LayoutItemsSpread();
    }


    /// <summary>
    /// Uses preset Four, the same as ShowAvatarLookM.
    /// </summary>
    public void ShowAvatarLookF(Actor3 actor)
    {
        CurrentAvatar = actor;
        SetAvatarPresetFour(CurrentAvatar.Variant);
    }

    /// <summary>
    /// Wraps with the D variant of the wrapper at PanelWidth + 85, which is 265 by default; only
    /// this method and SetWarningLines use that variant.
    /// </summary>
    public void SetHintLines(string text)
    {
        Lines = TextTheme.Preset16.WrapTextArrayD(text, PanelWidth + 85);
    }

    /// <summary>
    /// Same pattern with the dots off and the list emptied through ClearItems. Case 0 leaves the
    /// offset at 1 with no speed, so the figures stay together. The title is built with "HT" before
    /// Level, the listener enters its crouch state, and placement uses the Centered arrangement.
    /// </summary>
    public void ApplyHeadCommand(sbyte command)
    {
        IsAnimating = false;
        MenuItems.ClearItems();

        switch (command)
        {
            // SlideOffset 1 with speed 0 means Initialize never moves it. Render2 shows no
            // placeholder because the offset is neither 45 nor moving.
            case 0:
                SlideOffset = 1;
                SlideSpeed = 0;
                CountdownSeconds = 0;
                IsFirstActive = false;
                IsSecondActive = false;
                CurrentAvatar = null;

                MenuItems.AppendValue(FirstButton);
                MenuItems.EnlistItem(SecondButton);
                SetHintLines(Strings.TitlePrefix + "HT" + Level + Strings.TitleSuffix);

                if (Listener != null)
                {
                    Listener.EnterCrouchFromState(GameClient.CurrentScreen);
                }
                break;
            // Cancel and case 6 both clear the markers and close with step -64. From 45 the offset
            // goes to -19 in one call and is zeroed on the next.
            case 2:
                IsFirstActive = false;
                IsSecondActive = false;
                SlideSpeed = -64;
                SetMessageLines(Strings.CancelText);

                MenuItems.AddEntry(FirstButton);
                MenuItems.AddItemTail(SecondButton);
                CountdownSeconds = 0;
                break;
            case 6:
                IsFirstActive = false;
                IsSecondActive = false;
                CurrentAvatar = null;
                SlideSpeed = -64;

                MenuItems.SuffixItem(FirstButton);
                MenuItems.QueueItem(SecondButton);
                CountdownSeconds = 0;
                break;
            // Focus uses step 5. From offset 1 the offset runs 6, 11, ... 41, 46, and the next
            // call pins it at 45.
            case 1:
                IsAnimating = false;
                IsFirstActive = false;
                IsSecondActive = false;
                SlideSpeed = 5;
                SetStatusLines(Strings.FocusText);

                MenuItems.AddTrailing(FourthButton);
                break;
            // Wait starts a 108-second countdown from the current server time, offering Third and
            // Second.
            case 3:
                {
                    lastTickTime = GameClient.LastServerTime;
                    CountdownSeconds = 108;
                    SetNoticeLines(Strings.CountdownText);

                    MenuItems.AppendValue(ThirdButton);
                    MenuItems.EnqueueItem(SecondButton);
                }
                break;
            // In this confirm, both markers set zeroes the countdown and only first sets it to 1.
            // The second-only branch offers Third and Second with the detail width.
            case 4:
                {
                    if (IsFirstActive && IsSecondActive)
                    {
                        CountdownSeconds = 0;
                        SetDialogLines(Strings.BothActiveText);
                    }
                    else if (IsFirstActive)
                    {
                        CountdownSeconds = 1;
                        SetDetailLines(Strings.FirstActiveText);
                    }
                    else if (IsSecondActive)
                    {
                        MenuItems.IncludeItem(ThirdButton);
                        MenuItems.StackItem(SecondButton);
                        SetDetailLines(Strings.SecondActiveText);
                    }
                }
                break;
        }
        LayoutItemsCentered();
    }

    /// <summary>
    /// Wraps at PanelWidth - 68, which is 112 by default.
    /// </summary>
    public void SetDetailLines(string text)
    {
        Lines = TextTheme.Preset16.WrapTextArrayG(text, PanelWidth - 68);
    }

    /// <summary>
    /// Uses preset Seven, the same as ShowAvatarLookA.
    /// </summary>
    public void ShowAvatarLookD(Actor3 actor)
    {
        CurrentAvatar = actor;
        SetAvatarPresetSeven(CurrentAvatar.Variant);
    }

    /// <summary>
    /// Uses preset Four, the same as ShowAvatarLookF.
    /// </summary>
    public void ShowAvatarLookM(Actor3 actor)
    {
        CurrentAvatar = actor;
        SetAvatarPresetFour(CurrentAvatar.Variant);
    }

    /// <summary>
    /// Resets SelectedIndex to 0 and places buttons on a row one button height above the panel's
    /// bottom edge. ViewportWidth is the panel's horizontal centre, because PanelLeft is half a
    /// panel left of it. Neither branch below runs for counts other than 1 and 8.
    /// </summary>
    public void LayoutItemsFour()
    {
        SelectedIndex = 0;
        if (MenuItems.CountFallback() == 1)
        {
            // The single-item branch reads the entry at index 1, centres it, clears its hover in
            // keyboard mode and makes it AttackButton.
            Unit btnLeft = (Unit)MenuItems.GetItemAt(1);
            btnLeft.Place(InputRouter.ViewportWidth, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnLeft.Name);
            if (false == GameClient.IsTouchMode)
                btnLeft.IsHovered = false;
            AttackButton = btnLeft;
        }

        if (MenuItems.CountEntries() == 8)
        {
            // For a count of 8, one entry is placed DefaultWidth / 7 left of centre and another a
            // full DefaultWidth right of it. AttackButton is overwritten here, and the right entry
            // becomes DownButton and the hovered one.
            Unit btnCenter = (Unit)MenuItems.PickAt(1);
            btnCenter.Place(InputRouter.ViewportWidth - Unit.DefaultWidth / 7, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnCenter.Name);
            if (false == GameClient.IsTouchMode)
                btnCenter.IsHovered = false;
            AttackButton = btnCenter;

            Unit btnRight = (Unit)MenuItems.GetEntryAt(0);
            btnRight.Place(InputRouter.ViewportWidth + Unit.DefaultWidth / 1, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnRight.Name);
            if (false == GameClient.IsTouchMode)
                btnRight.IsHovered = true;
            DownButton = btnRight;
        }
    }

    /// <summary>
    /// Same pattern with the dots off and the list emptied through ClearNodes. Case 0 sets both
    /// markers, a 1-second countdown and the prompt width, then sends the listener to its guard
    /// state. Placement uses the Single arrangement.
    /// </summary>
    public void ApplyTakeOutCommand(sbyte command)
    {
        IsAnimating = false;
        MenuItems.ClearNodes();

        switch (command)
        {
            // The slide starts from 1 with step 1, so it takes 44 Initialize calls to reach the
            // pinned 45 offset.
            case 0:
                SlideOffset = 1;
                SlideSpeed = 1;
                CountdownSeconds = 1;
                IsFirstActive = true;
                IsSecondActive = true;
                CurrentAvatar = null;

                MenuItems.QueueItem(FirstButton);
                MenuItems.PushBack(SecondButton);
                SetPromptLines(Strings.TitlePrefix + "Lấy ra" + Level + Strings.TitleSuffix);

                if (Listener != null)
                {
                    Listener.EnterGuardFromState(GameClient.CurrentScreen);
                }
                break;
            // Cancel clears both markers and closes with step -60. From 45 that is -15 after one
            // call and 0 after the next.
            case 2:
                {
                    IsFirstActive = false;
                    IsSecondActive = false;
                    SlideSpeed = -60;
                    SetTooltipLines(Strings.CancelText);

                    MenuItems.QueueItem(FirstButton);
                    MenuItems.EnlistItem(SecondButton);
                    CountdownSeconds = 0;
                }
                break;
            // Case 6 sets only the first marker and step 64, so from 0 the offset reaches 64 and
            // is then pinned at 45.
            case 6:
                {
                    IsFirstActive = true;
                    IsSecondActive = false;
                    CurrentAvatar = null;
                    SlideSpeed = 64;

                    MenuItems.AppendNode(FirstButton);
                    MenuItems.AppendValue(SecondButton);
                    CountdownSeconds = 0;
                }
                break;
            // Focus here uses step 0, so the figures stay where they are. It sets the second
            // marker and offers FourthButton alone.
            case 1:
                {
                    IsAnimating = false;
                    IsFirstActive = false;
                    IsSecondActive = true;
                    SlideSpeed = 0;
                    SetMessageLines(Strings.FocusText);

                    MenuItems.EnlistItem(FourthButton);
                }
                break;
            case 3:
                {
                    lastTickTime = GameClient.LastServerTime;
                    CountdownSeconds = -61;
                    SetHintLines(Strings.CountdownText);

                    MenuItems.SuffixItem(ThirdButton);
                    MenuItems.AppendNode(SecondButton);
                }
                break;
            // Confirm follows the usual marker branches. Both set uses the dialog width of 101,
            // only first uses the notice width of 63, and only second offers Third and Second with
            // the caption width of 128.
            case 4:
                {
                    if (IsFirstActive && IsSecondActive)
                    {
                        CountdownSeconds = 1;
                        SetDialogLines(Strings.BothActiveText);
                    }
                    else if (IsFirstActive)
                    {
                        CountdownSeconds = 0;
                        SetNoticeLines(Strings.FirstActiveText);
                    }
                    else if (IsSecondActive)
                    {
                        MenuItems.AddItemTail(ThirdButton);
                        MenuItems.AddItemTail(SecondButton);
                        SetCaptionLines(Strings.SecondActiveText);
                    }
                }
                break;
        }
        // The Single arrangement centres one button, or splits two evenly around the centre.
        LayoutItemsSingle();
    }

    /// <summary>
    /// Same pattern with the dots off and the list emptied through ClearNodes. Case 0 builds its
    /// title with no extra word before Level and sends the listener to its crouch state. Placement
    /// uses the Centered arrangement.
    /// </summary>
    public void ApplyHintCommand(sbyte command)
    {
        IsAnimating = false;
        MenuItems.ClearNodes();

        switch (command)
        {
            // Everything is reset to rest: no slide, no countdown and only the second marker. The
            // help width of 210 is used for the title.
            case 0:
                SlideOffset = 0;
                SlideSpeed = 0;
                CountdownSeconds = 0;
                IsFirstActive = false;
                IsSecondActive = true;
                CurrentAvatar = null;

                MenuItems.AddEntry(FirstButton);
                MenuItems.PutItem(SecondButton);
                SetHelpLines(Strings.TitlePrefix + Level + Strings.TitleSuffix);

                if (Listener != null)
                {
                    Listener.EnterCrouchFromState(GameClient.CurrentScreen);
                }
                break;
            // Cancel keeps the second marker and uses step 86. From 0 one call reaches 86, and the
            // next pins the offset at 45.
            case 2:
                {
                    IsFirstActive = false;
                    IsSecondActive = true;
                    SlideSpeed = 86;
                    SetHintLines(Strings.CancelText);

                    MenuItems.IncludeItem(FirstButton);
                    MenuItems.PushItem(SecondButton);
                    CountdownSeconds = 0;
                }
                break;
            // Case 6 keeps the second marker, sets a 1-second countdown and closes with step -89.
            // From 45 that is -44 after one call, then 0.
            case 6:
                {
                    IsFirstActive = false;
                    IsSecondActive = true;
                    CurrentAvatar = null;
                    SlideSpeed = -89;

                    MenuItems.AppendValue(FirstButton);
                    MenuItems.AddEntry(SecondButton);
                    CountdownSeconds = 1;
                }
                break;
            // Focus sets only the first marker, uses step 3 and offers FourthButton alone.
            case 1:
                {
                    IsAnimating = false;
                    IsFirstActive = true;
                    IsSecondActive = false;
                    SlideSpeed = 3;
                    SetNoticeLines(Strings.FocusText);

                    MenuItems.SuffixItem(FourthButton);
                }
                break;
            // Wait starts a 111-second countdown with the footer width of 89, offering Third and
            // Second.
            case 3:
                {
                    lastTickTime = GameClient.LastServerTime;
                    CountdownSeconds = 111;
                    SetFooterLines(Strings.CountdownText);

                    MenuItems.AddItemTail(ThirdButton);
                    MenuItems.AddEndNode(SecondButton);
                }
                break;
            // Confirm branches by the markers. Both set uses the tooltip width, only first uses
            // the banner width, and only second offers Third and Second with the info width.
            case 4:
                {
                    if (IsFirstActive && IsSecondActive)
                    {
                        CountdownSeconds = 1;
                        SetTooltipLines(Strings.BothActiveText);
                    }
                    else if (IsFirstActive)
                    {
                        CountdownSeconds = 0;
                        SetBannerLines(Strings.FirstActiveText);
                    }
                    else if (IsSecondActive)
                    {
                        MenuItems.AddEntry(ThirdButton);
                        MenuItems.AppendItem(SecondButton);
                        SetInfoLines(Strings.SecondActiveText);
                    }
                }
                break;
        }

        LayoutItemsCentered();
    }

    /// <summary>
    /// Resets SelectedIndex to 0. With one item it centres the first entry, hovers it in keyboard
    /// mode and makes it AttackButton. The two-entry branch runs only when the count reported is 4.
    /// </summary>
    public void LayoutItemsLeft()
    {
        SelectedIndex = 0;
        if (MenuItems.CountOrOne() == 1)
        {
            Unit btnLeft = (Unit)MenuItems.ObtainAt(0);
            btnLeft.Place(InputRouter.ViewportWidth, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnLeft.Name);
            if (false == GameClient.IsTouchMode)
            {
                btnLeft.IsHovered = true;
            }
            AttackButton = btnLeft;
        }

        if (MenuItems.CountOrDefault() == 4)
        {
            // The count-4 branch puts entry 1 DefaultWidth / 6 left of centre (unhovered, briefly
            // AttackButton) and entry 0 the same distance right. Entry 0 ends up hovered and as
            // DownButton.
            Unit btnCenter = (Unit)MenuItems.LookupAt(1);
            btnCenter.Place(InputRouter.ViewportWidth - Unit.DefaultWidth / 6, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnCenter.Name);
            if (false == GameClient.IsTouchMode)
            {
                btnCenter.IsHovered = false;
            }
            AttackButton = btnCenter;

            Unit btnRight = (Unit)MenuItems.ReadItemAt(0);
            btnRight.Place(InputRouter.ViewportWidth + Unit.DefaultWidth / 6, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnRight.Name);
            if (false == GameClient.IsTouchMode)
            {
                btnRight.IsHovered = true;
            }
            DownButton = btnRight;
        }
    }

    /// <summary>
    /// Wraps at PanelWidth - 10, which is 170 by default; ApplyRemoveCommand uses this width for
    /// all of its text.
    /// </summary>
    public void SetMessageLines(string text)
    {
        Lines = TextTheme.Preset16.WrapTextArrayG(text, PanelWidth - 10);
    }

    /// <summary>
    /// Same pattern with the dots on and the list emptied through ClearAllEntries. Case 0 sets both
    /// markers and a 1-second countdown, and sends the listener to its move state. Placement uses
    /// the Pair arrangement, which spreads two buttons a full button width apart.
    /// </summary>
    public void ApplyConfirmCommand(sbyte command)
    {
        IsAnimating = true;
        MenuItems.ClearAllEntries();

        switch (command)
        {
            // The offset is set to 1 with no speed, so the figures stay nearly together until a
            // later command gives them a step.
            case 0:
                SlideOffset = 1;
                SlideSpeed = 0;
                CountdownSeconds = 1;
                IsFirstActive = true;
                IsSecondActive = true;
                CurrentAvatar = null;

                MenuItems.AddEndNode(FirstButton);
                MenuItems.IncludeItem(SecondButton);
                SetMessageLines(Strings.TitlePrefix + Level + Strings.TitleSuffix);

                if (Listener != null)
                {
                    Listener.EnterMoveFromState(GameClient.CurrentScreen);
                }
                break;
            // Cancel keeps only the second marker and uses step -1. From 45 it takes 45 Initialize
            // calls to reach 0, and the 46th stops the slide.
            case 2:
                {
                    IsFirstActive = false;
                    IsSecondActive = true;
                    SlideSpeed = -1;
                    SetMessageLines(Strings.CancelText);

                    MenuItems.AddItemTail(FirstButton);
                    MenuItems.IncludeItem(SecondButton);
                    CountdownSeconds = 0;
                }
                break;
            // Case 6 sets both markers, a 1-second countdown and step 106. From 0 the offset jumps
            // to 106 and is pinned at 45 on the next call.
            case 6:
                {
                    IsFirstActive = true;
                    IsSecondActive = true;
                    CurrentAvatar = null;
                    SlideSpeed = 106;

                    MenuItems.AddTrailing(FirstButton);
                    MenuItems.AppendItem(SecondButton);
                    CountdownSeconds = 1;
                }
                break;
            // Focus sets only the first marker, uses step 4 and offers FourthButton alone.
            case 1:
                {
                    IsAnimating = false;
                    IsFirstActive = true;
                    IsSecondActive = false;
                    SlideSpeed = 4;
                    SetHelpLines(Strings.FocusText);

                    MenuItems.QueueItem(FourthButton);
                }
                break;
            case 3:
                {
                    lastTickTime = GameClient.LastServerTime;
                    CountdownSeconds = -13;
                    SetHintLines(Strings.CountdownText);

                    MenuItems.IncludeItem(ThirdButton);
                    MenuItems.AttachItem(SecondButton);
                }
                break;
            // Confirm: both markers set uses the footer width. Only first and only second both use
            // the error width of 258, and only second also offers Third and Second.
            case 4:
                {
                    if (IsFirstActive && IsSecondActive)
                    {
                        CountdownSeconds = 1;
                        SetFooterLines(Strings.BothActiveText);
                    }
                    else if (IsFirstActive)
                    {
                        CountdownSeconds = 0;
                        SetErrorLines(Strings.FirstActiveText);
                    }
                    else if (IsSecondActive)
                    {
                        MenuItems.IncludeItem(ThirdButton);
                        MenuItems.IncludeItem(SecondButton);
                        SetErrorLines(Strings.SecondActiveText);
                    }
                }
                break;
        }
        // The Pair arrangement places two buttons a full DefaultWidth either side of centre.
        LayoutItemsPair();
    }

    /// <summary>
    /// Covers variants 1 to 5, and the ids rise steadily from case to case. HatId is -1 throughout,
    /// and variant 0 leaves the actor unchanged. Used by ShowAvatarLookH and ShowAvatarLookI.
    /// </summary>
    public void SetAvatarPresetSix(sbyte variant)
    {
        switch (variant)
        {
            case 1:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = 1;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 3;
                CurrentAvatar.LegId = 4;
                CurrentAvatar.EffectId = -1;
                break;
            case 2:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = 24;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 26;
                CurrentAvatar.LegId = 27;
                CurrentAvatar.EffectId = 5;
                break;
            case 3:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = 28;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 30;
                CurrentAvatar.LegId = 31;
                CurrentAvatar.EffectId = 180;
                break;
            case 4:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = 32;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 34;
                CurrentAvatar.LegId = 35;
                CurrentAvatar.EffectId = 6;
                break;
            case 5:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = 36;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 38;
                CurrentAvatar.LegId = 39;
                CurrentAvatar.EffectId = 7;
                break;

        }
    }

    /// <summary>
    /// Covers variants 1 to 5, in the same six-field pattern with HatId -1. Used by ShowAvatarLookD
    /// and ShowAvatarLookA.
    /// </summary>
    public void SetAvatarPresetSeven(sbyte variant)
    {
        switch (variant)
        {
            case 1:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = 0;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 6;
                CurrentAvatar.LegId = 8;
                CurrentAvatar.EffectId = -1;
                break;
            case 2:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = 116;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = -105;
                CurrentAvatar.LegId = 120;
                CurrentAvatar.EffectId = 6;
                break;
            case 3:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = 78;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = -86;
                CurrentAvatar.LegId = -78;
                CurrentAvatar.EffectId = 132;
                break;
            case 4:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = -123;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = -114;
                CurrentAvatar.LegId = -114;
                CurrentAvatar.EffectId = 3;
                break;
            case 5:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = 22;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 103;
                CurrentAvatar.LegId = -72;
                CurrentAvatar.EffectId = 4;
                break;
        }
    }

    /// <summary>
    /// Uses preset Three, which covers variants 0 to 4.
    /// </summary>
    public void ShowAvatarLookB(Actor3 actor)
    {
        CurrentAvatar = actor;
        SetAvatarPresetThree(CurrentAvatar.Variant);
    }

    /// <summary>
    /// Covers variants 0 to 4. Variant 0 uses the smallest ids with EffectId -1, HatId is -1
    /// throughout, and a variant of 5 keeps the actor's current look.
    /// </summary>
    public void SetAvatarPresetThree(sbyte variant)
    {
        switch (variant)
        {
            case 0:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = 0;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 0;
                CurrentAvatar.LegId = 1;
                CurrentAvatar.EffectId = -1;
                break;
            case 1:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = -86;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = -51;
                CurrentAvatar.LegId = 66;
                CurrentAvatar.EffectId = 3;
                break;
            case 2:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = 47;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 110;
                CurrentAvatar.LegId = 11;
                CurrentAvatar.EffectId = -158;
                break;
            case 3:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = 13;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = -85;
                CurrentAvatar.LegId = -10;
                CurrentAvatar.EffectId = 3;
                break;
            case 4:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = -80;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = -11;
                CurrentAvatar.LegId = 78;
                CurrentAvatar.EffectId = 2;
                break;
        }
    }

    /// <summary>
    /// Covers variants 1 to 5 with HatId -1 in each case. Used by ShowAvatarLookN and
    /// ShowAvatarLookC.
    /// </summary>
    public void SetAvatarPresetTwo(sbyte variant)
    {
        switch (variant)
        {
            case 1:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = 1;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 1;
                CurrentAvatar.LegId = 6;
                CurrentAvatar.EffectId = -1;
                break;
            case 2:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = 14;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 81;
                CurrentAvatar.LegId = -17;
                CurrentAvatar.EffectId = 1;
                break;
            case 3:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = -83;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = -16;
                CurrentAvatar.LegId = 9;
                CurrentAvatar.EffectId = 178;
                break;
            case 4:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = -48;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 75;
                CurrentAvatar.LegId = 50;
                CurrentAvatar.EffectId = 8;
                break;
            case 5:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = 87;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = -124;
                CurrentAvatar.LegId = -109;
                CurrentAvatar.EffectId = 6;
                break;
        }
    }

    /// <summary>
    /// Same pattern with the dots off and the list emptied through EraseAll. Case 0 builds its
    /// title with "Select Class" before Level and sends the listener to its crouch state. Placement
    /// uses the Wide arrangement.
    /// </summary>
    public void ApplySelectClassCommand(sbyte command)
    {
        IsAnimating = false;
        MenuItems.EraseAll();

        switch (command)
        {
            // Rest state: offset 1 with no speed, a 1-second countdown and only the second marker.
            case 0:
                SlideOffset = 1;
                SlideSpeed = 0;
                CountdownSeconds = 1;
                IsFirstActive = false;
                IsSecondActive = true;
                CurrentAvatar = null;

                MenuItems.IncludeItem(FirstButton);
                MenuItems.AddItemTail(SecondButton);
                SetHintLines(Strings.TitlePrefix + "Select Class" + Level + Strings.TitleSuffix);

                if (Listener != null)
                {
                    Listener.EnterCrouchFromState(GameClient.CurrentScreen);
                }
                break;
            // Cancel sets both markers and step 45. From 0 one call lands exactly on 45, and the
            // next call sees the bound reached, keeps 45 and stops the slide.
            case 2:
                {
                    IsFirstActive = true;
                    IsSecondActive = true;
                    SlideSpeed = 45;
                    SetPromptLines(Strings.CancelText);

                    MenuItems.PushBack(FirstButton);
                    MenuItems.AddTrailing(SecondButton);
                    CountdownSeconds = 1;
                }
                break;
            // Case 6 keeps the second marker and closes with step -68. From 45 it goes to -23,
            // then 0.
            case 6:
                {
                    IsFirstActive = false;
                    IsSecondActive = true;
                    CurrentAvatar = null;
                    SlideSpeed = -68;

                    MenuItems.AppendNode(FirstButton);
                    MenuItems.IncludeItem(SecondButton);
                    CountdownSeconds = 1;
                }
                break;
            // Focus keeps the second marker, uses step 4 and shows the prompt width of 305.
            case 1:
                {
                    IsAnimating = false;
                    IsFirstActive = false;
                    IsSecondActive = true;
                    SlideSpeed = 4;
                    SetPromptLines(Strings.FocusText);

                    MenuItems.AppendItem(FourthButton);
                }
                break;
            // Wait starts a 115-second countdown with the error width, offering Third and Second.
            case 3:
                {
                    lastTickTime = GameClient.LastServerTime;
                    CountdownSeconds = 115;
                    SetErrorLines(Strings.CountdownText);

                    MenuItems.AddItemTail(ThirdButton);
                    MenuItems.EnlistItem(SecondButton);
                }
                break;
            // In this confirm, both markers set zeroes the countdown and only first sets it to 1.
            // Only second offers Third and Second with the dialog width.
            case 4:
                {
                    if (IsFirstActive && IsSecondActive)
                    {
                        CountdownSeconds = 0;
                        SetHintLines(Strings.BothActiveText);
                    }
                    else if (IsFirstActive)
                    {
                        CountdownSeconds = 1;
                        SetErrorLines(Strings.FirstActiveText);
                    }
                    else if (IsSecondActive)
                    {
                        MenuItems.SuffixItem(ThirdButton);
                        MenuItems.StackItem(SecondButton);
                        SetDialogLines(Strings.SecondActiveText);
                    }
                }

                break;
        }
        LayoutItemsWide();
    }

    /// <summary>
    /// Covers variants 1 to 5, where case 3 is written inside its own block. HatId is -1 in every
    /// case. Used by ShowAvatarLookL.
    /// </summary>
    public void SetAvatarPresetTwelve(sbyte variant)
    {
        switch (variant)
        {
            case 1:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = 0;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 7;
                CurrentAvatar.LegId = 6;
                CurrentAvatar.EffectId = -1;
                break;
            case 2:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = -96;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 79;
                CurrentAvatar.LegId = -106;
                CurrentAvatar.EffectId = 7;
                break;
            case 3:
                {
                    CurrentAvatar.FacingDirection = 1;
                    CurrentAvatar.HeadId = -119;
                    CurrentAvatar.HatId = -1;
                    CurrentAvatar.BodyId = 92;
                    CurrentAvatar.LegId = 116;
                    CurrentAvatar.EffectId = 36;
                }
                break;
            case 4:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = -70;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = -23;
                CurrentAvatar.LegId = -19;
                CurrentAvatar.EffectId = 8;
                break;
            case 5:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = -69;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = -112;
                CurrentAvatar.LegId = 98;
                CurrentAvatar.EffectId = 5;
                break;
        }
    }

    /// <summary>
    /// Same pattern with the dots on and the list emptied through EmptyCollection. Case 0 builds
    /// its title with a fixed phrase before Level and sends the listener to its crouch state.
    /// Placement uses the Right arrangement.
    /// </summary>
    public void ApplySpeedSelectCommand(sbyte command)
    {
        IsAnimating = true;
        MenuItems.EmptyCollection();

        switch (command)
        {
            // The slide starts from 1 with step 1 and the countdown is zeroed; only the second
            // marker is set.
            case 0:
                SlideOffset = 1;
                SlideSpeed = 1;
                CountdownSeconds = 0;
                IsFirstActive = false;
                IsSecondActive = true;
                CurrentAvatar = null;

                MenuItems.PutItem(FirstButton);
                MenuItems.PutItem(SecondButton);
                SetSubtitleLines(Strings.TitlePrefix + "Chọn Tốc Độ Game" + Level + Strings.TitleSuffix);

                if (Listener != null)
                {
                    Listener.EnterCrouchFromState(GameClient.CurrentScreen);
                }
                break;
            // Cancel keeps the second marker and closes with step -72. From 45 it goes to -27,
            // then 0.
            case 2:
                {
                    IsFirstActive = false;
                    IsSecondActive = true;
                    SlideSpeed = -72;
                    SetTooltipLines(Strings.CancelText);

                    MenuItems.AppendValue(FirstButton);
                    MenuItems.AppendItem(SecondButton);
                    CountdownSeconds = 0;
                }
                break;
            // Case 6 clears both markers, sets a 1-second countdown and closes with step -54. From
            // 45 it goes to -9, then 0.
            case 6:
                {
                    IsFirstActive = false;
                    IsSecondActive = false;
                    CurrentAvatar = null;
                    SlideSpeed = -54;

                    MenuItems.AddLast(FirstButton);
                    MenuItems.AddItemTail(SecondButton);
                    CountdownSeconds = 1;
                }
                break;
            // Focus keeps the second marker, uses step 6 and offers FourthButton alone.
            case 1:
                {
                    IsAnimating = false;
                    IsFirstActive = false;
                    IsSecondActive = true;
                    SlideSpeed = 6;
                    SetInfoLines(Strings.FocusText);

                    MenuItems.AddEntry(FourthButton);
                }
                break;
            case 3:
                {
                    lastTickTime = GameClient.LastServerTime;
                    CountdownSeconds = -24;
                    SetMessageLines(Strings.CountdownText);

                    MenuItems.PutItem(ThirdButton);
                    MenuItems.AppendItem(SecondButton);
                }
                break;
            // Confirm: both markers set uses the notice width of 63, only first uses the hint
            // width, and only second offers Third and Second with the status width.
            case 4:
                {
                    if (IsFirstActive && IsSecondActive)
                    {
                        CountdownSeconds = 1;
                        SetNoticeLines(Strings.BothActiveText);
                    }
                    else if (IsFirstActive)
                    {
                        CountdownSeconds = 0;
                        SetHintLines(Strings.FirstActiveText);
                    }
                    else if (IsSecondActive)
                    {
                        MenuItems.AppendValue(ThirdButton);
                        MenuItems.AddTrailing(SecondButton);
                        SetStatusLines(Strings.SecondActiveText);
                    }
                }
                break;
        }
        // The Right arrangement puts index 1 on the left and index 0 on the right.
        LayoutItemsRight();
    }

    /// <summary>
    /// Resets SelectedIndex to 0. With one item it centres the first entry, hovered in keyboard
    /// mode. The two-entry branch runs only when the total count is 4.
    /// </summary>
    public void LayoutItemsWide()
    {
        SelectedIndex = 0;
        if (MenuItems.CountSafe() == 1)
        {
            Unit btnCenter = (Unit)MenuItems.FetchAt(0);
            btnCenter.Place(InputRouter.ViewportWidth, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnCenter.Name);
            if (false == GameClient.IsTouchMode)
                btnCenter.IsHovered = true;
            AttackButton = btnCenter;
        }

        if (MenuItems.TotalCount() == 4)
        {
            // That branch places one entry half a button width left of centre (hovered) and
            // another half a width right (not hovered). Because the halves meet at the centre, the
            // two buttons sit edge to edge if Place anchors at a button's centre.
            Unit btnLeft = (Unit)MenuItems.RetrieveAt(0);
            btnLeft.Place(InputRouter.ViewportWidth - Unit.DefaultWidth / 2, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnLeft.Name);
            if (false == GameClient.IsTouchMode)
                btnLeft.IsHovered = true;
            AttackButton = btnLeft;

            Unit btnRight = (Unit)MenuItems.LookupAt(0);
            btnRight.Place(InputRouter.ViewportWidth + Unit.DefaultWidth / 2, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnRight.Name);
            if (false == GameClient.IsTouchMode)
                btnRight.IsHovered = false;
            DownButton = btnRight;
        }
    }

    /// <summary>
    /// Same pattern with the dots on and the list emptied through EmptyList. Case 0 builds its
    /// title with "Combine Materials" before Level and sends the listener to its guard state.
    /// Placement uses the Stacked arrangement.
    /// </summary>
    public void ApplyCombineCommand(sbyte command)
    {
        IsAnimating = true;
        MenuItems.EmptyList();

        switch (command)
        {
            case 0:
                SlideOffset = 0;
                SlideSpeed = 0;
                CountdownSeconds = 1;
                IsFirstActive = false;
                IsSecondActive = true;
                CurrentAvatar = null;

                MenuItems.AppendNode(FirstButton);
                MenuItems.AppendItem(SecondButton);
                SetMessageLines(Strings.TitlePrefix + "Combine Materials" + Level + Strings.TitleSuffix);

                if (Listener != null)
                {
                    Listener.EnterGuardFromState(GameClient.CurrentScreen);
                }
                break;
            // Cancel clears both markers, sets a 1-second countdown and uses step 76. From 0 that
            // is 76, then pinned at 45.
            case 2:
                {
                    IsFirstActive = false;
                    IsSecondActive = false;
                    SlideSpeed = 76;
                    SetWarningLines(Strings.CancelText);

                    MenuItems.EnqueueItem(FirstButton);
                    MenuItems.SuffixItem(SecondButton);
                    CountdownSeconds = 1;
                }
                break;
            // Case 6 sets both markers and closes with step -20. From 45 the offset runs 25, 5,
            // -15, then 0.
            case 6:
                {
                    IsFirstActive = true;
                    IsSecondActive = true;
                    CurrentAvatar = null;
                    SlideSpeed = -20;

                    MenuItems.PushItem(FirstButton);
                    MenuItems.PutItem(SecondButton);
                    CountdownSeconds = 1;
                }
                break;
            // Focus keeps the second marker and uses step 8. From 0 the offset runs 8, 16, ... 40,
            // 48, then is pinned at 45.
            case 1:
                {
                    IsAnimating = true;
                    IsFirstActive = false;
                    IsSecondActive = true;
                    SlideSpeed = 8;
                    SetInfoLines(Strings.FocusText);

                    MenuItems.AddLast(FourthButton);
                }
                break;
            case 3:
                {
                    lastTickTime = GameClient.LastServerTime;
                    CountdownSeconds = -56;
                    SetStatusLines(Strings.CountdownText);

                    MenuItems.AddEntry(ThirdButton);
                    MenuItems.QueueItem(SecondButton);
                }
                break;
            // Here every branch that sets a countdown sets it to 1. Only second offers Third and
            // Second with the detail width.
            case 4:
                {
                    if (IsFirstActive && IsSecondActive)
                    {
                        CountdownSeconds = 1;
                        SetCaptionLines(Strings.BothActiveText);
                    }
                    else if (IsFirstActive)
                    {
                        CountdownSeconds = 1;
                        SetHintLines(Strings.FirstActiveText);
                    }
                    else if (IsSecondActive)
                    {
                        MenuItems.QueueItem(ThirdButton);
                        MenuItems.IncludeItem(SecondButton);
                        SetDetailLines(Strings.SecondActiveText);
                    }
                }
                break;
        }
        LayoutItemsStacked();
    }

    /// <summary>
    /// Sets SelectedIndex to 1. One item is centred and hovered. With two, index 0 goes
    /// DefaultWidth / 8 left of centre unhovered and index 1 goes DefaultWidth / 4 right, hovered
    /// and as DownButton, so the hover matches SelectedIndex.
    /// </summary>
    public void LayoutItemsStacked()
    {
        SelectedIndex = 1;
        if (MenuItems.CountFallback() == 1)
        {
            Unit btnLeft = (Unit)MenuItems.SelectAt(0);
            btnLeft.Place(InputRouter.ViewportWidth, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnLeft.Name);
            if (false == GameClient.IsTouchMode)
                btnLeft.IsHovered = true;
            AttackButton = btnLeft;
        }

        if (MenuItems.CountDefault() == 2)
        {
            Unit btnCenter = (Unit)MenuItems.GetEntryAt(0);
            btnCenter.Place(InputRouter.ViewportWidth - Unit.DefaultWidth / 8, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnCenter.Name);
            if (false == GameClient.IsTouchMode)
                btnCenter.IsHovered = false;
            AttackButton = btnCenter;

            Unit btnRight = (Unit)MenuItems.LookupAt(1);
            btnRight.Place(InputRouter.ViewportWidth + Unit.DefaultWidth / 4, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnRight.Name);
            if (false == GameClient.IsTouchMode)
                btnRight.IsHovered = true;
            DownButton = btnRight;
        }
    }

    /// <summary>
    /// Same pattern with the dots on and the list emptied through EraseAll. Case 0 sets only the
    /// first marker and sends the listener to its attack state. Placement uses the Narrow
    /// arrangement.
    /// </summary>
    public void ApplySupportCommand(sbyte command)
    {
        IsAnimating = true;
        MenuItems.EraseAll();

        switch (command)
        {
            // The slide starts from 0 with step 1, with the countdown zeroed and the help width of
            // 210 used for the title.
            case 0:
                SlideOffset = 0;
                SlideSpeed = 1;
                CountdownSeconds = 0;
                IsFirstActive = true;
                IsSecondActive = false;
                CurrentAvatar = null;

                MenuItems.QueueItem(FirstButton);
                MenuItems.AddEndNode(SecondButton);
                SetHelpLines(Strings.TitlePrefix + "I am your supporter" + Level + Strings.TitleSuffix);

                if (Listener != null)
                {
                    Listener.EnterAttackFromState(GameClient.CurrentScreen);
                }
                break;
            // Cancel keeps the second marker, sets a 1-second countdown and uses step 124. From 0
            // that is 124, then pinned at 45.
            case 2:
                {
                    IsFirstActive = false;
                    IsSecondActive = true;
                    SlideSpeed = 124;
                    SetCardLines(Strings.CancelText);

                    MenuItems.AddItemTail(FirstButton);
                    MenuItems.PutItem(SecondButton);
                    CountdownSeconds = 1;
                }
                break;
            // Case 6 sets both markers and step 64, which reaches 64 and then pins at 45.
            case 6:
                {
                    IsFirstActive = true;
                    IsSecondActive = true;
                    CurrentAvatar = null;
                    SlideSpeed = 64;

                    MenuItems.AddEntry(FirstButton);
                    MenuItems.PutItem(SecondButton);
                    CountdownSeconds = 0;
                }
                break;
            // Focus sets only the first marker, uses step 4 and the message width of 170.
            case 1:
                {
                    IsAnimating = false;
                    IsFirstActive = true;
                    IsSecondActive = false;
                    SlideSpeed = 4;
                    SetMessageLines(Strings.FocusText);

                    MenuItems.StackItem(FourthButton);
                }
                break;
            // Wait starts a 69-second countdown with the error width, offering Third and Second.
            case 3:
                {
                    lastTickTime = GameClient.LastServerTime;
                    CountdownSeconds = 69;
                    SetErrorLines(Strings.CountdownText);

                    MenuItems.AddItemTail(ThirdButton);
                    MenuItems.IncludeItem(SecondButton);
                }
                break;
            // Confirm zeroes the countdown in both of the first two branches. Only second offers
            // Third and Second, and all three branches past the both-set case use the error width.
            case 4:
                {
                    if (IsFirstActive && IsSecondActive)
                    {
                        CountdownSeconds = 0;
                        SetMessageLines(Strings.BothActiveText);
                    }
                    else if (IsFirstActive)
                    {
                        CountdownSeconds = 0;
                        SetErrorLines(Strings.FirstActiveText);
                    }
                    else if (IsSecondActive)
                    {
                        MenuItems.AppendNode(ThirdButton);
                        MenuItems.PushItem(SecondButton);
                        SetErrorLines(Strings.SecondActiveText);
                    }
                }

                break;
        }
        LayoutItemsNarrow();
    }

    /// <summary>
    /// Sets SelectedIndex to 1. The single entry is placed through Spawn rather than Place. With
    /// two entries, index 1 goes DefaultWidth / 4 left of centre via Spawn and index 0 half a width
    /// right via Place; index 0 becomes the hovered DownButton.
    /// </summary>
    public void LayoutItemsNarrow()
    {
        SelectedIndex = 1;
        if (MenuItems.CountSafe() == 1)
        {
            Unit btnCenter = (Unit)MenuItems.PickAt(0);
            btnCenter.Spawn(InputRouter.ViewportWidth, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnCenter.Name);
            if (false == GameClient.IsTouchMode)
                btnCenter.IsHovered = true;
            AttackButton = btnCenter;
        }

        if (MenuItems.CountWithFallback() == 2)
        {
            Unit btnLeft = (Unit)MenuItems.PickAt(1);
            btnLeft.Spawn(InputRouter.ViewportWidth - Unit.DefaultWidth / 4, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnLeft.Name);
            if (false == GameClient.IsTouchMode)
                btnLeft.IsHovered = false;
            AttackButton = btnLeft;

            Unit btnRight = (Unit)MenuItems.RetrieveAt(0);
            btnRight.Place(InputRouter.ViewportWidth + Unit.DefaultWidth / 2, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnRight.Name);
            if (false == GameClient.IsTouchMode)
                btnRight.IsHovered = true;
            DownButton = btnRight;
        }
    }

    /// <summary>
    /// Covers variants 1 to 5, with HatId -1 in each and EffectId -1 for variant 1. Used by
    /// ShowAvatarLookE.
    /// </summary>
    public void SetAvatarPresetFive(sbyte variant)
    {
        switch (variant)
        {
            case 1:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = 1;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 0;
                CurrentAvatar.LegId = 5;
                CurrentAvatar.EffectId = -1;
                break;
            case 2:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = 49;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = -20;
                CurrentAvatar.LegId = 68;
                CurrentAvatar.EffectId = 7;
                break;
            case 3:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = -54;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 61;
                CurrentAvatar.LegId = -57;
                CurrentAvatar.EffectId = -33;
                break;
            case 4:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = 98;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = -118;
                CurrentAvatar.LegId = 90;
                CurrentAvatar.EffectId = 8;
                break;
            case 5:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = -87;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = -62;
                CurrentAvatar.LegId = 37;
                CurrentAvatar.EffectId = 3;
                break;
        }
    }

    /// <summary>
    /// Forwards the update to each listed button before the base update. Buttons not currently in
    /// MenuItems are skipped.
    /// </summary>
    public override void UpdateSlots()
    {
        for (int li = 0; li < MenuItems.CountNullSafe(); li++)
        {
            ((Unit)MenuItems.LookupAt(li)).UpdateSlots();
        }
        base.UpdateSlots();
    }

    /// <summary>
    /// Uses preset Seven, the same as ShowAvatarLookD.
    /// </summary>
    public void ShowAvatarLookA(Actor3 actor)
    {
        CurrentAvatar = actor;
        SetAvatarPresetSeven(CurrentAvatar.Variant);
    }

    /// <summary>
    /// Uses preset Two, the same as ShowAvatarLookN.
    /// </summary>
    public void ShowAvatarLookC(Actor3 actor)
    {
        CurrentAvatar = actor;
        SetAvatarPresetTwo(CurrentAvatar.Variant);
    }

    /// <summary>
    /// Wraps at PanelWidth - 117, which is 63 by default, the narrowest of all the Set*Lines
    /// widths.
    /// </summary>
    public void SetNoticeLines(string text)
    {
        Lines = TextTheme.Preset16.WrapTextArrayG(text, PanelWidth - 117);
    }

    /// <summary>
    /// Uses the D wrapper like SetHintLines, at PanelWidth + 109, which is 289 by default.
    /// </summary>
    public void SetWarningLines(string text)
    {
        Lines = TextTheme.Preset16.WrapTextArrayD(text, PanelWidth + 109);
    }

    /// <summary>
    /// Wraps at PanelWidth + 78, which is 258 by default.
    /// </summary>
    public void SetErrorLines(string text)
    {
        Lines = TextTheme.Preset16.WrapTextArrayG(text, PanelWidth + 78);
    }

    /// <summary>
    /// Wraps at PanelWidth + 30, which is 210 by default, the same as SetTooltipLines.
    /// </summary>
    public void SetHelpLines(string text)
    {
        Lines = TextTheme.Preset16.WrapTextArrayG(text, PanelWidth + 30);
    }

    /// <summary>
    /// Wraps at PanelWidth - 75, which is 105 by default.
    /// </summary>
    public void SetCardLines(string text)
    {
        Lines = TextTheme.Preset16.WrapTextArrayG(text, PanelWidth - 75);
    }

    /// <summary>
    /// Wraps at PanelWidth + 96, which is 276 by default.
    /// </summary>
    public void SetInfoLines(string text)
    {
        Lines = TextTheme.Preset16.WrapTextArrayG(text, PanelWidth + 96);
    }

    /// <summary>
    /// Wraps at PanelWidth - 91, which is 89 by default.
    /// </summary>
    public void SetFooterLines(string text)
    {
        Lines = TextTheme.Preset16.WrapTextArrayG(text, PanelWidth - 91);
    }

    /// <summary>
    /// Wraps at PanelWidth + 93, which is 273 by default.
    /// </summary>
    public void SetBannerLines(string text)
    {
        Lines = TextTheme.Preset16.WrapTextArrayG(text, PanelWidth + 93);
    }

    /// <summary>
    /// Sets SelectedIndex to 1. A single entry is centred with hover cleared. With two, index 0
    /// goes half a button width left of centre and index 1 a quarter width right; index 1 is
    /// hovered and kept as DownButton, matching SelectedIndex.
    /// </summary>
    public void LayoutItemsCentered()
    {
        SelectedIndex = 1;
        if (MenuItems.CountNodes() == 1)
        {
            Unit btnCenter = (Unit)MenuItems.LookupAt(0);
            btnCenter.Place(InputRouter.ViewportWidth, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnCenter.Name);
            if (false == GameClient.IsTouchMode)
                btnCenter.IsHovered = false;
            AttackButton = btnCenter;
        }

        if (MenuItems.CountFallback() == 2)
        {
            Unit btnLeft = (Unit)MenuItems.SelectAt(0);
            btnLeft.Place(InputRouter.ViewportWidth - Unit.DefaultWidth / 2, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnLeft.Name);
            if (false == GameClient.IsTouchMode)
                btnLeft.IsHovered = false;
            AttackButton = btnLeft;

            Unit btnRight = (Unit)MenuItems.FetchAt(1);
            btnRight.Place(InputRouter.ViewportWidth + Unit.DefaultWidth / 4, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnRight.Name);
            if (false == GameClient.IsTouchMode)
                btnRight.IsHovered = true;
            DownButton = btnRight;
        }
    }

    /// <summary>
    /// Sets SelectedIndex to 0. A single entry is centred through Spawn with hover cleared. With
    /// two, index 0 is spawned DefaultWidth / 5 left of centre and index 1 placed DefaultWidth / 7
    /// right; only index 1 is hovered and it becomes DownButton.
    /// </summary>
    public void LayoutItemsSpread()
    {
        SelectedIndex = 0;
        if (MenuItems.CountDefault() == 1)
        {
            Unit btnCenter = (Unit)MenuItems.RetrieveAt(0);
            btnCenter.Spawn(InputRouter.ViewportWidth, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnCenter.Name);
            if (false == GameClient.IsTouchMode)
                btnCenter.IsHovered = false;
            AttackButton = btnCenter;
        }

        if (MenuItems.CountSafe() == 2)
        {
            Unit btnLeft = (Unit)MenuItems.GetItemAt(0);
            btnLeft.Spawn(InputRouter.ViewportWidth - Unit.DefaultWidth / 5, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnLeft.Name);
            if (false == GameClient.IsTouchMode)
                btnLeft.IsHovered = false;
            AttackButton = btnLeft;

            Unit btnRight = (Unit)MenuItems.ReadItemAt(1);
            btnRight.Place(InputRouter.ViewportWidth + Unit.DefaultWidth / 7, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnRight.Name);
            if (false == GameClient.IsTouchMode)
                btnRight.IsHovered = true;
            DownButton = btnRight;
        }
    }

    /// <summary>
    /// Sets SelectedIndex to 1. One entry is centred unhovered. With two, index 0 goes a full
    /// DefaultWidth left of centre and index 1 a full width right, and in keyboard mode both are
    /// left hovered.
    /// </summary>
    public void LayoutItemsPair()
    {
        SelectedIndex = 1;
        if (MenuItems.CountOrOne() == 1)
        {
            Unit btnCenter = (Unit)MenuItems.ObtainAt(0);
            btnCenter.Place(InputRouter.ViewportWidth, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnCenter.Name);
            if (false == GameClient.IsTouchMode)
                btnCenter.IsHovered = false;
            AttackButton = btnCenter;
        }

        if (MenuItems.CountDefault() == 2)
        {
            Unit btnLeft = (Unit)MenuItems.FetchAt(0);
            btnLeft.Place(InputRouter.ViewportWidth - Unit.DefaultWidth / 1, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnLeft.Name);
            if (false == GameClient.IsTouchMode)
                btnLeft.IsHovered = true;
            AttackButton = btnLeft;

            Unit btnRight = (Unit)MenuItems.RetrieveAt(1);
            btnRight.Place(InputRouter.ViewportWidth + Unit.DefaultWidth / 1, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnRight.Name);
            if (false == GameClient.IsTouchMode)
                btnRight.IsHovered = true;
            DownButton = btnRight;
        }
    }

    /// <summary>
    /// Sets SelectedIndex to 1, then checks for a count of 0 and a count of 7. The count-7 branch
    /// places index 0 DefaultWidth / 8 left and index 0 again DefaultWidth / 6 right, read through
    /// two different accessors.
    /// </summary>
    public void LayoutItemsOffset()
    {
        SelectedIndex = 1;
        if (MenuItems.CountFallback() == 0)
        {
            Unit btnCenter = (Unit)MenuItems.RetrieveAt(1);
            btnCenter.Place(InputRouter.ViewportWidth, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnCenter.Name);
            if (false == GameClient.IsTouchMode)
                btnCenter.IsHovered = false;
            AttackButton = btnCenter;
        }

        if (MenuItems.CountOrSentinel() == 7)
        {
            Unit btnLeft = (Unit)MenuItems.ReadItemAt(0);
            btnLeft.Place(InputRouter.ViewportWidth - Unit.DefaultWidth / 8, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnLeft.Name);
            if (false == GameClient.IsTouchMode)
                btnLeft.IsHovered = false;
            AttackButton = btnLeft;

            Unit btnRight = (Unit)MenuItems.LookupAt(0);
            btnRight.Place(InputRouter.ViewportWidth + Unit.DefaultWidth / 6, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnRight.Name);
            if (false == GameClient.IsTouchMode)
                btnRight.IsHovered = true;
            DownButton = btnRight;
        }
    }

    /// <summary>
    /// Sets SelectedIndex to 0. The one-item branch reads index 1 and centres it. The two-item
    /// branch reads index 0 through two accessors: it places one left by DefaultWidth / 7 (hovered)
    /// and spawns one right by DefaultWidth / 8.
    /// </summary>
    public void LayoutItemsTrio()
    {
        SelectedIndex = 0;
        if (MenuItems.CountEntriesOrOne() == 1)
        {
            Unit btnCenter = (Unit)MenuItems.PickAt(1);
            btnCenter.Place(InputRouter.ViewportWidth, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnCenter.Name);
            if (false == GameClient.IsTouchMode)
                btnCenter.IsHovered = false;
            AttackButton = btnCenter;
        }

        if (MenuItems.SizeOrOne() == 2)
        {
            Unit btnLeft = (Unit)MenuItems.ObtainAt(0);
            btnLeft.Place(InputRouter.ViewportWidth - Unit.DefaultWidth / 7, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnLeft.Name);
            if (false == GameClient.IsTouchMode)
                btnLeft.IsHovered = true;
            AttackButton = btnLeft;

            Unit btnRight = (Unit)MenuItems.FetchAt(0);
            btnRight.Spawn(InputRouter.ViewportWidth + Unit.DefaultWidth / 8, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnRight.Name);
            if (false == GameClient.IsTouchMode)
                btnRight.IsHovered = false;
            DownButton = btnRight;
        }
    }

    /// <summary>
    /// Sets SelectedIndex to 1. With two entries, index 1 goes a full DefaultWidth left of centre,
    /// hovered and as AttackButton, and index 0 goes DefaultWidth / 5 right as DownButton. The
    /// first branch checks for a count of 0.
    /// </summary>
    public void LayoutItemsRight()
    {
        SelectedIndex = 1;
        if (MenuItems.SizeOrOne() == 0)
        {
            Unit btnCenter = (Unit)MenuItems.LookupAt(1);
            btnCenter.Place(InputRouter.ViewportWidth, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnCenter.Name);
            if (false == GameClient.IsTouchMode)
                btnCenter.IsHovered = false;
            AttackButton = btnCenter;
        }

        if (MenuItems.CountNullSafe() == 2)
        {
            Unit btnLeft = (Unit)MenuItems.SelectAt(1);
            btnLeft.Place(InputRouter.ViewportWidth - Unit.DefaultWidth / 1, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnLeft.Name);
            if (false == GameClient.IsTouchMode)
                btnLeft.IsHovered = true;
            AttackButton = btnLeft;

            Unit btnRight = (Unit)MenuItems.GetItemAt(0);
            btnRight.Place(InputRouter.ViewportWidth + Unit.DefaultWidth / 5, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnRight.Name);
            if (false == GameClient.IsTouchMode)
                btnRight.IsHovered = false;
            DownButton = btnRight;
        }
    }

    /// <summary>
    /// Sets SelectedIndex to 0. One entry is centred and hovered. Two entries are split evenly,
    /// index 0 half a width left (hovered) and index 1 half a width right. If DefaultWidth were 80,
    /// they would sit 40 either side of ViewportWidth.
    /// </summary>
    public void LayoutItemsSingle()
    {
        SelectedIndex = 0;
        if (MenuItems.CountNullSafe() == 1)
        {
            Unit btnCenter = (Unit)MenuItems.LookupAt(0);
            btnCenter.Place(InputRouter.ViewportWidth, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnCenter.Name);
            if (false == GameClient.IsTouchMode)
                btnCenter.IsHovered = true;
            AttackButton = btnCenter;
        }

        if (MenuItems.CountNullSafe() == 2)
        {
            Unit btnLeft = (Unit)MenuItems.LookupAt(0);
            btnLeft.Place(InputRouter.ViewportWidth - Unit.DefaultWidth / 2, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnLeft.Name);
            if (false == GameClient.IsTouchMode)
                btnLeft.IsHovered = true;
            AttackButton = btnLeft;

            Unit btnRight = (Unit)MenuItems.LookupAt(1);
            btnRight.Place(InputRouter.ViewportWidth + Unit.DefaultWidth / 2, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnRight.Name);
            if (false == GameClient.IsTouchMode)
                btnRight.IsHovered = false;
            DownButton = btnRight;
        }
    }

    /// <summary>
    /// Sets SelectedIndex to 1. A single entry is centred unhovered. The second branch runs for a
    /// count of 3, placing index 1 DefaultWidth / 8 left and index 0 DefaultWidth / 6 right, both
    /// hovered in keyboard mode.
    /// </summary>
    public void LayoutItemsGrid()
    {
        SelectedIndex = 1;
        if (MenuItems.CountItems() == 1)
        {
            Unit btnCenter = (Unit)MenuItems.FetchAt(0);
            btnCenter.Place(InputRouter.ViewportWidth, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnCenter.Name);
            if (false == GameClient.IsTouchMode)
                btnCenter.IsHovered = false;
            AttackButton = btnCenter;
        }

        if (MenuItems.CountOrDefault() == 3)
        {
            Unit btnLeft = (Unit)MenuItems.SelectAt(1);
            btnLeft.Place(InputRouter.ViewportWidth - Unit.DefaultWidth / 8, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnLeft.Name);
            if (false == GameClient.IsTouchMode)
                btnLeft.IsHovered = true;
            AttackButton = btnLeft;

            Unit btnRight = (Unit)MenuItems.FetchAt(0);
            btnRight.Place(InputRouter.ViewportWidth + Unit.DefaultWidth / 6, PanelTop + PanelHeight - Unit.DefaultHeight, null, btnRight.Name);
            if (false == GameClient.IsTouchMode)
                btnRight.IsHovered = true;
            DownButton = btnRight;
        }
    }

    /// <summary>
    /// Same pattern with the dots off and the list emptied through DropAll. Every button goes in
    /// through PushBack and every text through the message width of 170. Case 0 sends the listener
    /// to its idle state, and placement uses the Single arrangement.
    /// </summary>
    public void ApplyRemoveCommand(sbyte command)
    {
        IsAnimating = false;
        MenuItems.DropAll();

        switch (command)
        {
            // Full reset: no slide, no countdown, no markers and no avatar. The title puts a space
            // between TitlePrefix and Level.
            case 0:
                SlideOffset = 0;
                SlideSpeed = 0;
                CountdownSeconds = 0;
                IsFirstActive = false;
                IsSecondActive = false;
                CurrentAvatar = null;

                MenuItems.PushBack(FirstButton);
                MenuItems.PushBack(SecondButton);
                SetMessageLines(Strings.TitlePrefix + " " + Level + Strings.TitleSuffix);

                if (Listener != null)
                {
                    Listener.EnterIdleFromState(GameClient.CurrentScreen);
                }
                break;
            // Cancel and case 6 both close with step -5. From 45 the offset takes nine calls to
            // reach 0 (40, 35, ... 5, 0), and the tenth stops the slide.
            case 2:
                {
                    IsFirstActive = false;
                    IsSecondActive = false;
                    SlideSpeed = -5;
                    SetMessageLines(Strings.CancelText);

                    MenuItems.PushBack(FirstButton);
                    MenuItems.PushBack(SecondButton);
                    CountdownSeconds = 0;
                }
                break;
            case 6:
                {
                    IsFirstActive = false;
                    IsSecondActive = false;
                    CurrentAvatar = null;
                    SlideSpeed = -5;

                    MenuItems.PushBack(FirstButton);
                    MenuItems.PushBack(SecondButton);
                    CountdownSeconds = 0;
                }
                break;
            // Focus turns the dots back on, uses step 5 and offers FourthButton alone.
            case 1:
                {
                    IsAnimating = true;
                    IsFirstActive = false;
                    IsSecondActive = false;
                    SlideSpeed = 5;
                    SetMessageLines(Strings.FocusText);

                    MenuItems.PushBack(FourthButton);
                }
                break;
            // Wait starts a 30-second countdown, offering Third and Second.
            case 3:
                {
                    lastTickTime = GameClient.LastServerTime;
                    CountdownSeconds = 30;
                    SetMessageLines(Strings.CountdownText);

                    MenuItems.PushBack(ThirdButton);
                    MenuItems.PushBack(SecondButton);
                }
                break;
            // Confirm zeroes the countdown when the first marker is set. Right after case 0 both
            // markers are false, so none of these branches runs and the menu is left empty.
            case 4:
                {
                    if (IsFirstActive && IsSecondActive)
                    {
                        CountdownSeconds = 0;
                        SetMessageLines(Strings.BothActiveText);
                    }
                    else if (IsFirstActive)
                    {
                        CountdownSeconds = 0;
                        SetMessageLines(Strings.FirstActiveText);
                    }
                    else if (IsSecondActive)
                    {
                        MenuItems.PushBack(ThirdButton);
                        MenuItems.PushBack(SecondButton);
                        SetMessageLines(Strings.SecondActiveText);
                    }
                }
                break;
        }
        LayoutItemsSingle();
    }

    /// <summary>
    /// Same pattern with the dots off and the list emptied through WipeAll. Case 0 sends the
    /// listener to its attack state and uses the header width of 124 for a title containing a fixed
    /// path. Placement uses the Grid arrangement.
    /// </summary>
    public void ApplyEffectCommand(sbyte command)
    {
        IsAnimating = false;
        MenuItems.WipeAll();

        switch (command)
        {
            // Offset 1 with no speed, countdown zeroed and only the second marker set.
            case 0:
                SlideOffset = 1;
                SlideSpeed = 0;
                CountdownSeconds = 0;
                IsFirstActive = false;
                IsSecondActive = true;
                CurrentAvatar = null;

                MenuItems.SuffixItem(FirstButton);
                MenuItems.SuffixItem(SecondButton);
                SetHeaderLines(Strings.TitlePrefix + "/bg/boateff2.png" + Level + Strings.TitleSuffix);

                if (Listener != null)
                {
                    Listener.EnterAttackFromState(GameClient.CurrentScreen);
                }
                break;
            // Cancel clears both markers and closes with step -72, showing CancelText at the card
            // width of 105.
            case 2:
                {
                    IsFirstActive = false;
                    IsSecondActive = false;
                    SlideSpeed = -72;
                    SetCardLines(Strings.CancelText);

                    MenuItems.StackItem(FirstButton);
                    MenuItems.AddLast(SecondButton);
                    CountdownSeconds = 0;
                }
                break;
            // Case 6 keeps the second marker and uses step 29. From offset 1 it runs 30, 59, then
            // is pinned at 45.
            case 6:
                {
                    IsFirstActive = false;
                    IsSecondActive = true;
                    CurrentAvatar = null;
                    SlideSpeed = 29;

                    MenuItems.SuffixItem(FirstButton);
                    MenuItems.AddEndNode(SecondButton);
                    CountdownSeconds = 0;
                }
                break;
            // Focus turns the dots on, sets only the first marker and uses step 0, so the figures
            // stay put. FourthButton is offered alone.
            case 1:
                {
                    IsAnimating = true;
                    IsFirstActive = true;
                    IsSecondActive = false;
                    SlideSpeed = 0;
                    SetSubtitleLines(Strings.FocusText);

                    MenuItems.AppendItem(FourthButton);
                }
                break;
            case 3:
                {
                    lastTickTime = GameClient.LastServerTime;
                    CountdownSeconds = -66;
                    SetInfoLines(Strings.CountdownText);

                    MenuItems.AppendItem(ThirdButton);
                    MenuItems.AddTrailing(SecondButton);
                }
                break;
            // Confirm sets a 1-second countdown in both of its first two branches. Only second
            // offers Third and Second with the status width.
            case 4:
                {
                    if (IsFirstActive && IsSecondActive)
                    {
                        CountdownSeconds = 1;
                        SetHelpLines(Strings.BothActiveText);
                    }
                    else if (IsFirstActive)
                    {
                        CountdownSeconds = 1;
                        SetBannerLines(Strings.FirstActiveText);
                    }
                    else if (IsSecondActive)
                    {
                        MenuItems.AddLast(ThirdButton);
                        MenuItems.PushItem(SecondButton);
                        SetStatusLines(Strings.SecondActiveText);
                    }
                }
                break;
        }
        LayoutItemsGrid();
    }

    /// <summary>
    /// Same pattern with the dots on and the list emptied through ClearItems. Case 0 sets only the
    /// first marker and sends the listener to its move state. Placement uses the Pair arrangement.
    /// </summary>
    public void ApplyDeleteFriendCommand(sbyte command)
    {
        IsAnimating = true;
        MenuItems.ClearItems();

        switch (command)
        {
            // The slide restarts from 0 with step 1, a 1-second countdown is set, and the title
            // uses the prompt width of 305.
            case 0:
                SlideOffset = 0;
                SlideSpeed = 1;
                CountdownSeconds = 1;
                IsFirstActive = true;
                IsSecondActive = false;
                CurrentAvatar = null;

                MenuItems.SuffixItem(FirstButton);
                MenuItems.AppendItem(SecondButton);
                SetPromptLines(Strings.TitlePrefix + "Delete friend" + Level + Strings.TitleSuffix);

                if (Listener != null)
                {
                    Listener.EnterMoveFromState(GameClient.CurrentScreen);
                }
                break;
            // Cancel keeps only the first marker, sets a 1-second countdown and opens with step 4
            // at the dialog width.
            case 2:
                {
                    IsFirstActive = true;
                    IsSecondActive = false;
                    SlideSpeed = 4;
                    SetDialogLines(Strings.CancelText);

                    MenuItems.AppendValue(FirstButton);
                    MenuItems.EnlistItem(SecondButton);
                    CountdownSeconds = 1;
                }
                break;
            // Case 6 clears both markers and uses step 57. From 0 that is 57, then pinned at 45.
            case 6:
                {
                    IsFirstActive = false;
                    IsSecondActive = false;
                    CurrentAvatar = null;
                    SlideSpeed = 57;

                    MenuItems.IncludeItem(FirstButton);
                    MenuItems.AttachItem(SecondButton);
                    CountdownSeconds = 1;
                }
                break;
            // Focus sets only the first marker, uses step 3 and the D wrapper at the warning
            // width.
            case 1:
                {
                    IsAnimating = true;
                    IsFirstActive = true;
                    IsSecondActive = false;
                    SlideSpeed = 3;
                    SetWarningLines(Strings.FocusText);

                    MenuItems.AddItemTail(FourthButton);
                }
                break;
            case 3:
                {
                    lastTickTime = GameClient.LastServerTime;
                    CountdownSeconds = -14;
                    SetBannerLines(Strings.CountdownText);

                    MenuItems.AddEntry(ThirdButton);
                    MenuItems.AddTrailing(SecondButton);
                }
                break;
            // Confirm zeroes the countdown in its first two branches. Both set and only second use
            // the header width, and only second offers Third and Second.
            case 4:
                {
                    if (IsFirstActive && IsSecondActive)
                    {
                        CountdownSeconds = 0;
                        SetHeaderLines(Strings.BothActiveText);
                    }
                    else if (IsFirstActive)
                    {
                        CountdownSeconds = 0;
                        SetCardLines(Strings.FirstActiveText);
                    }
                    else if (IsSecondActive)
                    {
                        MenuItems.PushBack(ThirdButton);
                        MenuItems.PushItem(SecondButton);
                        SetHeaderLines(Strings.SecondActiveText);
                    }
                }
                break;
        }
        LayoutItemsPair();
    }

    /// <summary>
    /// Same pattern with the dots on and the list emptied through ClearNodes. Case 0 sets only the
    /// second marker and sends the listener to its guard state with a detail-width title. Placement
    /// uses the Right arrangement.
    /// </summary>
    public void ApplyIssuedPlaceCommand(sbyte command)
    {
        IsAnimating = true;
        MenuItems.ClearNodes();

        switch (command)
        {
            case 0:
                SlideOffset = 1;
                SlideSpeed = 0;
                CountdownSeconds = 0;
                IsFirstActive = false;
                IsSecondActive = true;
                CurrentAvatar = null;

                MenuItems.PushBack(FirstButton);
                MenuItems.AttachItem(SecondButton);
                SetDetailLines(Strings.TitlePrefix + "Issued place" + Level + Strings.TitleSuffix);

                if (Listener != null)
                {
                    Listener.EnterGuardFromState(GameClient.CurrentScreen);
                }
                break;
            // Cancel clears both markers, sets a 1-second countdown and uses step 29. From offset
            // 1 that is 30, 59, then pinned at 45.
            case 2:
                {
                    IsFirstActive = false;
                    IsSecondActive = false;
                    SlideSpeed = 29;
                    SetInfoLines(Strings.CancelText);

                    MenuItems.AddTrailing(FirstButton);
                    MenuItems.AppendNode(SecondButton);
                    CountdownSeconds = 1;
                }
                break;
            // Case 6 sets only the first marker and step 108, which jumps past 45 in one call and
            // is pinned on the next.
            case 6:
                {
                    IsFirstActive = true;
                    IsSecondActive = false;
                    CurrentAvatar = null;
                    SlideSpeed = 108;

                    MenuItems.AddEntry(FirstButton);
                    MenuItems.AttachItem(SecondButton);
                    CountdownSeconds = 1;
                }
                break;
            // Focus keeps the second marker, uses step 4 and the error width.
            case 1:
                {
                    IsAnimating = true;
                    IsFirstActive = false;
                    IsSecondActive = true;
                    SlideSpeed = 4;
                    SetErrorLines(Strings.FocusText);

                    MenuItems.AddLast(FourthButton);
                }
                break;
            case 3:
                {
                    lastTickTime = GameClient.LastServerTime;
                    CountdownSeconds = -22;
                    SetCaptionLines(Strings.CountdownText);

                    MenuItems.AppendItem(ThirdButton);
                    MenuItems.PutItem(SecondButton);
                }
                break;
            // Confirm sets a 1-second countdown for both-set and first-only. Only second offers
            // Third and Second with the info width.
            case 4:
                {
                    if (IsFirstActive && IsSecondActive)
                    {
                        CountdownSeconds = 1;
                        SetCaptionLines(Strings.BothActiveText);
                    }
                    else if (IsFirstActive)
                    {
                        CountdownSeconds = 1;
                        SetWarningLines(Strings.FirstActiveText);
                    }
                    else if (IsSecondActive)
                    {
                        MenuItems.QueueItem(ThirdButton);
                        MenuItems.AppendValue(SecondButton);
                        SetInfoLines(Strings.SecondActiveText);
                    }
                }
                break;
        }
        LayoutItemsRight();
    }

    /// <summary>
    /// Same pattern with the dots off and the list emptied through EmptyAll. Case 0 sets both
    /// markers and sends the listener to its crouch state. Placement uses the Grid arrangement.
    /// </summary>
    public void ApplySubLowgraphicCommand(sbyte command)
    {
        IsAnimating = false;
        MenuItems.EmptyAll();

        switch (command)
        {
            // Offset 1 with no speed and the countdown zeroed, with both markers set and the
            // avatar dropped.
            case 0:
                SlideOffset = 1;
                SlideSpeed = 0;
                CountdownSeconds = 0;
                IsFirstActive = true;
                IsSecondActive = true;
                CurrentAvatar = null;

                MenuItems.PushItem(FirstButton);
                MenuItems.AppendItem(SecondButton);
                SetMessageLines(Strings.TitlePrefix + "SUB_LOWGRAPHIC" + Level + Strings.TitleSuffix);

                if (Listener != null)
                {
                    Listener.EnterCrouchFromState(GameClient.CurrentScreen);
                }
                break;
            // Cancel keeps both markers, sets a 1-second countdown and uses step 104. From 1 that
            // is 105, then pinned at 45.
            case 2:
                {
                    IsFirstActive = true;
                    IsSecondActive = true;
                    SlideSpeed = 104;
                    SetMessageLines(Strings.CancelText);

                    MenuItems.PushItem(FirstButton);
                    MenuItems.AddItemTail(SecondButton);
                    CountdownSeconds = 1;
                }
                break;
            // Case 6 keeps only the first marker and uses step 106, pinned at 45 on the call after
            // the jump.
            case 6:
                {
                    IsFirstActive = true;
                    IsSecondActive = false;
                    CurrentAvatar = null;
                    SlideSpeed = 106;

                    MenuItems.EnlistItem(FirstButton);
                    MenuItems.PushItem(SecondButton);
                    CountdownSeconds = 1;
                }
                break;
            // Focus clears both markers, uses step 7 and the tooltip width. From 0 the offset runs
            // 7, 14, ... 42, 49, then is pinned at 45.
            case 1:
                {
                    IsAnimating = false;
                    IsFirstActive = false;
                    IsSecondActive = false;
                    SlideSpeed = 7;
                    SetTooltipLines(Strings.FocusText);

                    MenuItems.AddLast(FourthButton);
                }
                break;
            // Wait starts a 115-second countdown with the info width, offering Third and Second.
            case 3:
                {
                    lastTickTime = GameClient.LastServerTime;
                    CountdownSeconds = 115;
                    SetInfoLines(Strings.CountdownText);

                    MenuItems.AppendNode(ThirdButton);
                    MenuItems.EnlistItem(SecondButton);
                }
                break;
            // Confirm: both set uses the notice width with a 1-second countdown, and only first
            // zeroes it with the message width. Only second offers Third and Second with the
            // D-wrapped warning width.
            case 4:
                {
                    if (IsFirstActive && IsSecondActive)
                    {
                        CountdownSeconds = 1;
                        SetNoticeLines(Strings.BothActiveText);
                    }
                    else if (IsFirstActive)
                    {
                        CountdownSeconds = 0;
                        SetMessageLines(Strings.FirstActiveText);
                    }
                    else if (IsSecondActive)
                    {
                        MenuItems.PushBack(ThirdButton);
                        MenuItems.IncludeItem(SecondButton);
                        SetWarningLines(Strings.SecondActiveText);
                    }
                }
                break;
        }
        LayoutItemsGrid();
    }

    /// <summary>
    /// Covers variants 0 to 4, with HatId -1 throughout and EffectId -1 for variant 0. Other
    /// variants leave the actor unchanged.
    /// </summary>
    public void SetAvatarPresetTen(sbyte variant)
    {
        switch (variant)
        {
            case 0:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = 1;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 6;
                CurrentAvatar.LegId = 1;
                CurrentAvatar.EffectId = -1;
                break;
            case 1:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = -99;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = -31;
                CurrentAvatar.LegId = -12;
                CurrentAvatar.EffectId = 1;
                break;
            case 2:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = -44;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 52;
                CurrentAvatar.LegId = 43;
                CurrentAvatar.EffectId = -114;
                break;
            case 3:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = 54;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = -26;
                CurrentAvatar.LegId = -61;
                CurrentAvatar.EffectId = 2;
                break;
            case 4:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = -5;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 28;
                CurrentAvatar.LegId = 90;
                CurrentAvatar.EffectId = 7;
                break;
        }
    }

    /// <summary>
    /// Covers variants 1 to 5, with HatId -1 in each case and EffectId -1 for variant 1. Variant 1
    /// matches preset Twelve's variant 1 in every field except HeadId.
    /// </summary>
    public void SetAvatarPresetEleven(sbyte variant)
    {
        switch (variant)
        {
            case 1:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = 1;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 7;
                CurrentAvatar.LegId = 6;
                CurrentAvatar.EffectId = -1;
                break;
            case 2:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = -97;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 64;
                CurrentAvatar.LegId = 105;
                CurrentAvatar.EffectId = 2;
                break;
            case 3:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = 20;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 28;
                CurrentAvatar.LegId = 74;
                CurrentAvatar.EffectId = -137;
                break;
            case 4:
                CurrentAvatar.FacingDirection = 1;
                CurrentAvatar.HeadId = -13;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = 127;
                CurrentAvatar.LegId = 10;
                CurrentAvatar.EffectId = 1;
                break;
            case 5:
                CurrentAvatar.FacingDirection = 0;
                CurrentAvatar.HeadId = 93;
                CurrentAvatar.HatId = -1;
                CurrentAvatar.BodyId = -106;
                CurrentAvatar.LegId = 35;
                CurrentAvatar.EffectId = 6;
                break;
        }
    }
}
