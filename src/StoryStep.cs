/*
 * Shows one tutorial hint on the HUD: a wrapped text box placed against an anchor point, plus an
 * optional sliding hand pointer, both chosen in the constructor from stepId and subStep. Each
 * Initialize call polls keys and pointer release only while no dialog or message box is up, and
 * both routes end in ShowStep. ShowStep lets the scrolling text finish first, then marks the step
 * completed and either pushes the next target event or saves a new GameScreen.LastSelectedIndex.
 * Render2 draws the box, text and pointer sprite. Static helpers search or prune
 * GameScreen.hudElements by step id and map the saved index back to a target event.
 */
using UnityEngine;

public class StoryStep : FrameRenderer
{
    /// <summary>
    /// Point the text box is placed against; anchorMode says which corner or edge of the box sits
    /// on it, as worked out in the placement block at the end of the constructor.
    /// </summary>
    private int anchorX;
    private int anchorY;

    /// <summary>
    /// Wrap width handed to WrapTextArrayG: 100 unless a step raises it to 140. boxHeight is always
    /// the wrapped line count times GameClient.LineScale, so 3 lines at a LineScale of 12 give 36.
    /// </summary>
    private int boxWidth;
    private int boxHeight;
    /// <summary>
    /// stepId picks the case in the constructor, ShowStep, HandleInput and UpdateSlots; subStep
    /// picks the branch within steps that have several screens, such as 2, 10, 11 and 12.
    /// </summary>
    private int stepId;
    private int subStep;

    /// <summary>
    /// Top-left of the text box, derived once at the end of the constructor from the anchor,
    /// anchorMode, boxWidth and boxHeight; the scrolling text is started 3 units inside it.
    /// </summary>
    private int boxX;
    private int boxY;
    private int anchorMode;

    /// <summary>
    /// Left null for steps that only open a dialog or complete at once (0, 17, 18 and the step 16
    /// branches that set IsCompleted); messageLines then stays null and Render2 draws no box.
    /// </summary>
    private string message;
    private string[] messageLines;
    /// <summary>
    /// Set true by the constructor and not changed anywhere in this class.
    /// </summary>
    public bool IsActive;

    /// <summary>
    /// Becomes true when ShowStep finishes a step, or straight away in the constructor for steps
    /// that show no hint. HasTarget is set only by step 8, when it found an actor of kind 3, 4 or 7
    /// to point at.
    /// </summary>
    public bool IsCompleted;
    public bool HasTarget;

    /// <summary>
    /// Values 0 to 21, the same range as the step ids the switches below handle.
    /// </summary>
    public const sbyte StateCode0 = 0;
    public const sbyte StateCode1 = 1;
    public const sbyte StateCode2 = 2;
    public const sbyte StateCode3 = 3;

    public const sbyte StateCode4 = 4;
    public const sbyte StateCode5 = 5;
    public const sbyte StateCode6 = 6;
    public const sbyte StateCode7 = 7;

    public const sbyte StateCode8 = 8;
    public const sbyte StateCode9 = 9;

    public const sbyte StateCode10 = 10;
    public const sbyte StateCode11 = 11;
    public const sbyte StateCode12 = 12;
    public const sbyte StateCode13 = 13;
    public const sbyte StateCode14 = 14;
    public const sbyte StateCode15 = 15;
    public const sbyte StateCode16 = 16;
    public const sbyte StateCode17 = 17;
    public const sbyte StateCode18 = 18;
    public const sbyte StateCode19 = 19;
    public const sbyte StateCode20 = 20;
    public const sbyte StateCode21 = 21;

    /// <summary>
    /// Continue command for the step 0 dialog. Its number 2, like the 1 with 1 or 0 on the Yes and
    /// No units, lines up with the action and index cases in OnItemChanged.
    /// </summary>
    private Unit continueCommand;
    private TextTheme textTheme;
    /// <summary>
    /// Hand pointer animation state; null when a step starts no tween, in which case Initialize
    /// skips the animation and Render2 draws no hand. scrollingText is always created by the
    /// constructor.
    /// </summary>
    private SteeringAgent pointer;
    private ScrollingText scrollingText;

    /// <summary>
    /// Unlinks every HUD element whose stepId equals id. Every element is cast to StoryStep, so the
    /// list must hold only StoryStep items or the cast throws InvalidCastException.
    /// </summary>
    public static void RemoveStepsById(int id)
    {
        if (GameScreen.hudElements == null)
        {
            return;
        }
        for (int i = 0; i < GameScreen.hudElements.CountNullSafe(); i++)
        {
            StoryStep step = (StoryStep)GameScreen.hudElements.LookupAt(i);
            if (step.stepId == id)
            {
                GameScreen.hudElements.UnlinkItem(step);
                // Stays at the same index after the unlink, and CountNullSafe is read again each
                // pass, so the element now at slot i is checked too and adjacent matches are all
                // removed.
                i--;
            }
        }
    }

    /// <summary>
    /// Sets up step 2: subStep 0 uses tutorial text 3; subStep 1 uses text 5 on touch and text 4
    /// otherwise. The box is wrapped here because one pointer start below depends on boxHeight; the
    /// constructor wraps the same message again afterwards with the same inputs.
    /// </summary>
    private void SetupSlotHint()
    {
        if (subStep == 0)
        {
            message = Strings.TutorialTexts[3];
        }
        else
        if (subStep == 1)
        {
            if (GameClient.IsTouchMode)
            {
                message = Strings.TutorialTexts[5];
            }
            else
            {
                message = Strings.TutorialTexts[4];
            }
        }
        messageLines = textTheme.WrapTextArrayG(message, boxWidth);
        boxHeight = messageLines.Length * GameClient.LineScale;
        // On touch with LayoutMode 1, and without touch, the box sits with its bottom centre 30
        // above slot position 2 and the pointer uses direction 5. Other touch layouts use slot
        // position 1 with the box hanging to the left of the anchor.
        if (GameClient.IsTouchMode)
        {
            if (GameScreen3.LayoutMode == 1)
            {
                anchorX = GameScreen3.SlotPositions[2][0];
                anchorY = GameScreen3.SlotPositions[2][1] - 30;
                anchorMode = 33;
                StartSlideTween(anchorX, anchorY, 5);
            }
            else
            {
                anchorX = GameScreen3.SlotPositions[1][0];
                anchorY = GameScreen3.SlotPositions[1][1] - 30;
                anchorMode = 1;
                // Starting the pointer boxHeight further along y puts it past the box, which
                // extends from anchorY in mode 1. Example: slot 1 at y 200 and two lines with
                // LineScale 12 give anchorY 170, box rows 170 to 194 and a pointer start at y 194.
                StartSlideTween(anchorX, anchorY + boxHeight, 5);
            }
        }
        else
        {
            anchorX = GameScreen3.SlotPositions[2][0];
            anchorY = GameScreen3.SlotPositions[2][1] - 30;
            anchorMode = 33;
            StartSlideTween(anchorX, anchorY, 5);
        }
        // SetupSlotHint runs only for step 2, so this saves 2, which ProcessStepTransition turns
        // into target event (4, 0) plus removal of step 2 hints.
        GameScreen.LastSelectedIndex = stepId;
        GameClient.Session.SaveProgress();
    }

    /// <summary>
    /// Sets up step 3 with tutorial text 8 (touch, LayoutMode 1), 7 (other touch layouts) or 6 (no
    /// touch). Only the touch branch that is not LayoutMode 1 gets a pointer, at the grid centre
    /// offset by 15 and -45 and started boxHeight further along y, so only it needs the early wrap.
    /// </summary>
    private void SetupCenterHint()
    {
        if (GameClient.IsTouchMode)
        {
            if (GameScreen3.LayoutMode == 1)
            {
                message = Strings.TutorialTexts[8];
                anchorX = InputRouter.ViewportWidth;
                anchorY = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2;
                anchorMode = 33;
            }
            else
            {
                message = Strings.TutorialTexts[7];
                anchorX = GameScreen3.CenterX + 15;
                anchorY = GameScreen3.CenterY - 45;
                anchorMode = 0;
                messageLines = textTheme.WrapTextArrayG(message, boxWidth);
                boxHeight = messageLines.Length * GameClient.LineScale;
                StartSlideTween(anchorX, anchorY + boxHeight, 3);
            }
        }
        else
        {
            message = Strings.TutorialTexts[6];
            anchorX = InputRouter.ViewportWidth;
            anchorY = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2;
            anchorMode = 33;
        }
        // Saves 3, which ProcessStepTransition sends through its default case as target event (3,
        // 0).
        GameScreen.LastSelectedIndex = stepId;
        GameClient.Session.SaveProgress();
    }

    /// <summary>
    /// Dialog callback. Action 0 reopens the Yes/No question with tutorial text 1, as the step 18
    /// constructor does. Action 1 closes the overlay and, on index 1, saves 2 and pushes target
    /// event (1, 0); any other index saves -1, which makes ProcessStepTransition do nothing. Action
    /// 2 closes the overlay, saves 18 and resets the connection. The base handler runs after every
    /// action.
    /// </summary>
    public override void OnItemChanged(int action, int index)
    {
        switch (action)
        {
        case 0:
            ObjectList options = new ObjectList();
            options.PushBack(new Unit(Strings.YesLabel, 1, 1, this));
            options.PushBack(new Unit(Strings.NoLabel, 1, 0, this));
            GameClient.ShowDialog(Strings.TutorialTexts[1], options, false);
            break;
        case 1:
            GameClient.ClearOverlayState();
            if (index == 1)
            {
                GameScreen.LastSelectedIndex = 2;
                GameScreen.PushTargetEvent(1, 0);
            }
            else
            {
                GameScreen.LastSelectedIndex = -1;
            }
            GameClient.Session.SaveProgress();
            break;
        case 2:
            GameClient.ClearOverlayState();
            GameScreen.LastSelectedIndex = 18;
            GameClient.Session.SaveProgress();
            GameActionSender.GetInstance().ResetConnection();
            break;
        }
        base.OnItemChanged(action, index);
    }

    /// <summary>
    /// Creates a new pointer at (x, y), replacing any earlier one, and records that point as its
    /// target so Initialize can snap back to it. direction 0 moves at -5 in x, 1 at +5 in x, 2 at
    /// -5 in y, 3 and 5 at +5 in y, and 10 at -3 in x; Slot, the hand frame, is set only for 1, 2,
    /// 3 and 5.
    /// </summary>
    public void StartSlideTween(int x, int y, int direction)
    {
        pointer = new SteeringAgent(x, y);
        pointer.TargetX = pointer.PosX;
        pointer.TargetY = pointer.PosY;
        switch (direction)
        {
        case 0:
            pointer.VelocityX = -5;
            pointer.VelocityY = 0;
            break;
        case 1:
            pointer.VelocityX = 5;
            pointer.VelocityY = 0;
            pointer.Slot = 2;
            break;
        case 2:
            pointer.VelocityX = 0;
            pointer.VelocityY = -5;
            pointer.Slot = 5;
            break;
        case 3:
        case 5:
            pointer.VelocityX = 0;
            pointer.VelocityY = 5;
            if (direction == 3)
            {
                pointer.Slot = 6;
            }
            else
            {
                pointer.Slot = 7;
            }
            break;
        case 10:
            pointer.VelocityX = -3;
            pointer.VelocityY = 0;
            break;
        }
        // Budget and Limit keep the starting velocities, because Initialize decays VelocityX and
        // VelocityY to zero and restores them from these two each cycle.
        pointer.Budget = pointer.VelocityX;
        pointer.Limit = pointer.VelocityY;
    }

    /// <summary>
    /// Draws the box only when messageLines exists, at boxX and boxY with width boxWidth + 3 and
    /// height boxHeight, then the scrolling text, then the hand frame chosen by pointer.Slot at the
    /// pointer's position.
    /// </summary>
    public override void Render2(CustomGuiRenderer g)
    {
        if (messageLines != null)
        {
            FrameRenderer.DrawPortrait(g, boxX, boxY, boxWidth + 3, boxHeight, 1, 4);
            if (scrollingText != null)
            {
                scrollingText.DrawAligned(g, 0);
            }
        }
        if (pointer != null)
        {
            // The hand image is loaded lazily into a static field of FrameRenderer; the call that
            // loads it returns without drawing, so the hand appears from the next call.
            if (FrameRenderer.FillSprite13 == null)
            {
                FrameRenderer.FillSprite13 = LoadedImage.LoadImageFromText("/interface/hand.png");
                return;
            }
            g.DrawHolderScaled(FrameRenderer.FillSprite13, 0, 0, 14, 16, pointer.Slot, pointer.PosX, pointer.PosY, 3);
        }
    }

    /// <summary>
    /// Pointer-release route into ShowStep. Step ids 8, 17, 18 and any unlisted id return at once,
    /// so those steps are never advanced by a release here; the list matches HandleInput.
    /// </summary>
    public override void UpdateSlots()
    {
        switch (stepId)
        {
        case 1:
        case 2:
        case 3:
        case 4:
        case 5:
        case 6:
        case 7:
        case 9:
        case 10:
        case 11:
        case 12:
        case 13:
        case 14:
        case 15:
        case 16:
        case 19:
        case 20:
        case 21:
            break;
        case 8:
        case 17:
        case 18:
            return;
        default:
            return;
        }
        if (GameClient.IsPointerReleased)
        {
            ShowStep();
        }
    }

    /// <summary>
    /// Returns true on the first HUD element whose stepId equals id, false when the list is null or
    /// has no match. The same StoryStep cast rule as RemoveStepsById applies.
    /// </summary>
    public static bool ContainsStepId(int id)
    {
        if (GameScreen.hudElements == null)
        {
            return false;
        }
        for (int i = 0; i < GameScreen.hudElements.CountNullSafe(); i++)
        {
            if (((StoryStep)GameScreen.hudElements.LookupAt(i)).stepId == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Input is polled only while there is no overlay dialog, no pending dialog and no running
    /// default message box, so a press taken by a dialog does not also advance the hint.
    /// HandleInput runs before UpdateSlots, so one call can reach ShowStep twice when a key press
    /// and a pointer release coincide.
    /// </summary>
    public override void Initialize()
    {
        if (GameClient.OverlayDialog == null && GameClient.PendingDialog == null && !GameClient.DefaultMessageBox.IsRunning)
        {
            HandleInput();
            UpdateSlots();
        }
        // The scrolling text advances on every call, whether or not a dialog is open.
        if (scrollingText != null)
        {
            scrollingText.AdvanceShortStep();
        }
        if (pointer == null)
        {
            return;
        }
        // Pointer cycle of 15 calls after a reset: calls 1 to 9 move by the velocity and then
        // decay each axis by 1 toward 0, 10 to 14 hold still, and at 15 it snaps back to the
        // target and velocities are restored from Budget and Limit. Example for direction 0: x
        // moves -5, -4, -3, -2, -1, a total of -15, then waits and repeats.
        pointer.StepCount++;
        if (pointer.StepCount < 10)
        {
            pointer.PosX += pointer.VelocityX;
            pointer.PosY += pointer.VelocityY;
            if (pointer.VelocityX > 0)
            {
                pointer.VelocityX--;
            }
            if (pointer.VelocityX < 0)
            {
                pointer.VelocityX++;
            }
            if (pointer.VelocityY > 0)
            {
                pointer.VelocityY--;
            }
            if (pointer.VelocityY < 0)
            {
                pointer.VelocityY++;
                return;
            }
        }
        else
        if (pointer.StepCount == 15)
        {
            pointer.PosX = pointer.TargetX;
            pointer.PosY = pointer.TargetY;
            pointer.VelocityX = pointer.Budget;
            pointer.VelocityY = pointer.Limit;
            pointer.StepCount = 0;
        }
    }

    /// <summary>
    /// Each case picks a message, anchor and anchorMode, may start a pointer and may save
    /// GameScreen.LastSelectedIndex; after the switch the message is wrapped, the box placed and
    /// the scrolling text started. Ids without a case and unmatched subSteps leave message null, so
    /// no box is shown.
    /// </summary>
    public StoryStep(int stepId, int subStep)
    {
        scrollingText = new ScrollingText();
        this.stepId = stepId;
        this.subStep = subStep;
        IsActive = true;
        boxWidth = 100;
        textTheme = TextTheme.Preset15;
        switch (stepId)
        {
        // Steps 0 and 18 only open a dialog and count as completed at once; with no message they
        // draw no box.
        case 0:
            continueCommand = new Unit(Strings.ContinueLabel, 2, this);
            GameClient.ShowDialog(Strings.TutorialTexts[0], continueCommand, false);
            IsCompleted = true;
            break;
        case 18:
            ObjectList options = new ObjectList();
            options.PushBack(new Unit(Strings.YesLabel, 1, 1, this));
            options.PushBack(new Unit(Strings.NoLabel, 1, 0, this));
            GameClient.ShowDialog(Strings.TutorialTexts[1], options, false);
            IsCompleted = true;
            break;
        // Step 1 points at the top-left: box corner at (100, 5) and a pointer starting 20 further
        // along y at (100, 25), moving in -x.
        case 1:
            message = Strings.TutorialTexts[2];
            anchorX = 100;
            anchorY = 5;
            anchorMode = 0;
            StartSlideTween(anchorX, anchorY + 20, 0);
            GameScreen.LastSelectedIndex = stepId;
            GameClient.Session.SaveProgress();
            break;
        case 2:
            SetupSlotHint();
            break;
        case 3:
            SetupCenterHint();
            break;
        // Step 4: without touch, and on touch with LayoutMode 1, a bottom-centred box at
        // (ViewportWidth, ScaledHeight - 2 * ButtonHeight) with no pointer; on other touch
        // layouts, text 10 beside label point 3 with the box to the left of the anchor and a
        // pointer moving in +x.
        case 4:
            if (GameClient.IsTouchMode)
            {
                if (GameScreen3.LayoutMode == 1)
                {
                    message = Strings.TutorialTexts[8];
                    anchorX = InputRouter.ViewportWidth;
                    anchorY = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2;
                    anchorMode = 33;
                }
                else
                {
                    message = Strings.TutorialTexts[10];
                    anchorX = GameScreen3.LabelPoints[3][0] - 15;
                    anchorY = GameScreen3.LabelPoints[3][1];
                    anchorMode = 1;
                    StartSlideTween(anchorX, anchorY + 20, 1);
                }
            }
            else
            {
                message = Strings.TutorialTexts[9];
                anchorX = InputRouter.ViewportWidth;
                anchorY = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2;
                anchorMode = 33;
            }
            GameScreen.LastSelectedIndex = stepId;
            GameClient.Session.SaveProgress();
            break;
        // Step 5 on touch: mode -1 puts the box's bottom-right corner 15 left of and 20 past label
        // point 2 in y, and the pointer starts 5 back from that corner in y.
        case 5:
            if (GameClient.IsTouchMode)
            {
                message = Strings.TutorialTexts[18];
                anchorX = GameScreen3.LabelPoints[2][0] - 15;
                anchorY = GameScreen3.LabelPoints[2][1] + 20;
                anchorMode = -1;
                StartSlideTween(anchorX, anchorY - 5, 1);
            }
            else
            {
                message = Strings.TutorialTexts[17];
                anchorX = InputRouter.ViewportWidth;
                anchorY = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2;
                anchorMode = 33;
            }
            GameScreen.LastSelectedIndex = stepId;
            GameClient.Session.SaveProgress();
            break;
        // Step 6 on touch: box top-left 35 right of label point 1, pointer starting 15 further
        // along y and moving in -x.
        case 6:
            if (GameClient.IsTouchMode)
            {
                message = Strings.TutorialTexts[13];
                anchorX = GameScreen3.LabelPoints[1][0] + 35;
                anchorY = GameScreen3.LabelPoints[1][1];
                anchorMode = 0;
                StartSlideTween(anchorX, anchorY + 15, 0);
            }
            else
            {
                message = Strings.TutorialTexts[12];
                anchorX = InputRouter.ViewportWidth;
                anchorY = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2;
                anchorMode = 33;
            }
            GameScreen.LastSelectedIndex = stepId;
            GameClient.Session.SaveProgress();
            break;
        // Step 7 places the box and pointer the same way on both input types; only the text
        // differs, 15 on touch and 14 otherwise.
        case 7:
            if (GameClient.IsTouchMode)
            {
                message = Strings.TutorialTexts[15];
                anchorX = GameScreen3.ButtonX + 35;
                anchorY = GameScreen3.ButtonRowY;
                anchorMode = 0;
                StartSlideTween(anchorX, anchorY + 15, 0);
            }
            else
            {
                message = Strings.TutorialTexts[14];
                anchorX = GameScreen3.ButtonX + 35;
                anchorY = GameScreen3.ButtonRowY;
                anchorMode = 0;
                StartSlideTween(anchorX, anchorY + 15, 0);
            }
            GameScreen.LastSelectedIndex = stepId;
            GameClient.Session.SaveProgress();
            break;
        // Step 8 targets the first actor of kind 3, 4 or 7: box bottom-centred 40 above it in y,
        // pointer moving in +y from that point, HasTarget set. With no such actor the anchor stays
        // at 0, 0 in mode 0, so the box sits at the origin and no pointer runs. It saves 9, not
        // its own id, so ProcessStepTransition pushes (9, 0).
        case 8:
            if (GameClient.IsTouchMode)
            {
                message = Strings.TutorialTexts[20];
            }
            else
            {
                message = Strings.TutorialTexts[19];
            }
            for (int i = 0; i < GameScreen.ActorList.CountNullSafe(); i++)
            {
                Actor3 actor = (Actor3)GameScreen.ActorList.LookupAt(i);
                if (actor.Kind == 3 || actor.Kind == 4 || actor.Kind == 7)
                {
                    anchorX = actor.PositionX;
                    anchorY = actor.PositionY - 40;
                    anchorMode = 33;
                    StartSlideTween(anchorX, anchorY, 3);
                    HasTarget = true;
                    break;
                }
            }
            GameScreen.LastSelectedIndex = 9;
            GameClient.Session.SaveProgress();
            break;
        // Step 9 saves 10, which ProcessStepTransition turns into target event (10, 0) only when
        // confirmed.
        case 9:
            if (GameClient.IsTouchMode)
            {
                message = Strings.TutorialTexts[22];
                anchorX = 100;
                anchorY = 5;
                anchorMode = 0;
                StartSlideTween(anchorX, anchorY + 20, 0);
            }
            else
            {
                message = Strings.TutorialTexts[21];
                anchorX = 20;
                anchorY = InputRouter.ScaledHeight - 30;
                anchorMode = 2;
                StartSlideTween(anchorX, anchorY, 3);
            }
            GameScreen.LastSelectedIndex = 10;
            GameClient.Session.SaveProgress();
            break;
        // From step 10 on, most boxes are bottom-centred on the same lower reference point, and
        // any pointer runs over a menu panel laid out from TextStyle values.
        case 10:
            anchorX = InputRouter.ViewportWidth;
            anchorY = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2;
            anchorMode = 33;
            switch (subStep)
            {
            case 0:
                boxWidth = 140;
                message = Strings.TutorialTexts[23];
                GameScreen.LastSelectedIndex = 10;
                GameClient.Session.SaveProgress();
                // Pointer at the first panel row: x = PanelLeft + 42, y = PanelTop + 36. Later
                // steps add ScreenHeight per row: 1 for step 11, 2 for 12, 3 for 15, 4 for 14
                // subStep 2 and 5 for 16, and steps 11, 12, 15 and 16 also select MainMenuTabs tab
                // 1, 2, 3 and 5 to match.
                StartSlideTween(TextStyle.PanelLeft + 22 + 20, TextStyle.PanelTop + 36, 0);
                break;
            case 1:
                message = Strings.TutorialTexts[24];
                // Grid origin: panel centre minus half the width of ColumnCount cells of size
                // ScreenHeight, plus 10. Slot s sits at column s % ColumnCount and row s /
                // ColumnCount, aimed at the cell centre plus 14 in x. Example with 4 columns and
                // cell 30: slot 5 is column 1, row 1, so x = startX + 59 and y = startY + 45. No
                // kind 4 item means no pointer.
                int startX = TextStyle.PanelLeft + TextStyle.PanelWidth / 2 - TextStyle.ScreenHeight * ShopInventoryPanel.ColumnCount / 2 + 10;
                int startY = TextStyle.PanelTop + 32;
                for (int slot = 0; slot < Actor.EventList.CountNullSafe(); slot++)
                {
                    if (((GameItem)Actor.EventList.LookupAt(slot)).Kind == 4)
                    {
                        StartSlideTween(startX + slot % ShopInventoryPanel.ColumnCount * TextStyle.ScreenHeight + TextStyle.ScreenHeight / 2 + 14, startY + slot / ShopInventoryPanel.ColumnCount * TextStyle.ScreenHeight + TextStyle.ScreenHeight / 2, 10);
                        break;
                    }
                }
                break;
            }
            break;
        case 11:
            anchorX = InputRouter.ViewportWidth;
            anchorY = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2;
            anchorMode = 33;
            boxWidth = 140;
            switch (subStep)
            {
            case 0:
                // Tabs are switched only when the tab menu is the current screen; otherwise only
                // the text and pointer change.
                if (GameClient.CurrentScreen == GameClient.MainMenuTabs)
                {
                    GameClient.MainMenuTabs.SelectedIndex = 1;
                    GameClient.MainMenuTabs.RefreshCurrentTab();
                    GameClient.MainMenuTabs.SelectedTab.ResetSelection();
                }
                message = Strings.TutorialTexts[25];
                StartSlideTween(TextStyle.PanelLeft + 22 + 20, TextStyle.PanelTop + 36 + TextStyle.ScreenHeight, 0);
                break;
            case 1:
                message = Strings.TutorialTexts[26];
                // The pointer ends up 32 right of and 12 further along y than ItemGridMenu button
                // position 1, moving at speed 3 in -x.
                int buttonX = ItemGridMenu.buttonPositions[1][0] + 20;
                int buttonY = ItemGridMenu.buttonPositions[1][1];
                StartSlideTween(buttonX + 12, buttonY + 12, 10);
                break;
            case 2:
                message = Strings.TutorialTexts[27];
                break;
            }
            break;
        // Step 14: subStep 0 saves 14 with no pointer, 1 points at the top-left like step 1, 2
        // points at the fifth panel row, and 3 shows text only.
        case 14:
            anchorX = InputRouter.ViewportWidth;
            anchorY = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2;
            anchorMode = 33;
            switch (subStep)
            {
            case 0:
                boxWidth = 140;
                message = Strings.TutorialTexts[28];
                GameScreen.LastSelectedIndex = 14;
                GameClient.Session.SaveProgress();
                break;
            case 1:
                message = Strings.TutorialTexts[29];
                anchorX = 100;
                anchorY = 5;
                anchorMode = 0;
                StartSlideTween(anchorX, anchorY + 20, 0);
                break;
            case 2:
                message = Strings.TutorialTexts[30];
                StartSlideTween(TextStyle.PanelLeft + 22 + 20, TextStyle.PanelTop + 36 + TextStyle.ScreenHeight * 4, 0);
                break;
            case 3:
                message = Strings.TutorialTexts[31];
                break;
            }
            break;
        // Step 13 shows text 32 only, with no pointer and no saved index.
        case 13:
            anchorX = InputRouter.ViewportWidth;
            anchorY = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2;
            anchorMode = 33;
            boxWidth = 140;
            message = Strings.TutorialTexts[32];
            break;
        case 15:
            anchorX = InputRouter.ViewportWidth;
            anchorY = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2;
            anchorMode = 33;
            switch (subStep)
            {
            case 0:
                boxWidth = 140;
                message = Strings.TutorialTexts[33];
                StartSlideTween(TextStyle.PanelLeft + 22 + 20, TextStyle.PanelTop + 36 + TextStyle.ScreenHeight * 3, 0);
                if (GameClient.CurrentScreen == GameClient.MainMenuTabs)
                {
                    GameClient.MainMenuTabs.SelectedIndex = 3;
                    GameClient.MainMenuTabs.RefreshCurrentTab();
                    GameClient.MainMenuTabs.SelectedTab.ResetSelection();
                }
                break;
            case 1:
                boxWidth = 140;
                message = Strings.TutorialTexts[34];
                // x works out to the panel centre minus half of (PanelWidth - 70), plus 70; y is
                // PanelTop + 56.
                StartSlideTween(TextStyle.PanelLeft + TextStyle.PanelWidth / 2 - (TextStyle.PanelWidth - 70) / 2 + 10 + 40 + 20, TextStyle.PanelTop + 32 + 24, 0);
                break;
            }
            break;
        case 12:
            anchorX = InputRouter.ViewportWidth;
            anchorY = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2;
            anchorMode = 33;
            switch (subStep)
            {
            case 0:
                boxWidth = 140;
                message = Strings.TutorialTexts[36];
                StartSlideTween(TextStyle.PanelLeft + 22 + 20, TextStyle.PanelTop + 36 + TextStyle.ScreenHeight * 2, 0);
                if (GameClient.CurrentScreen == GameClient.MainMenuTabs)
                {
                    GameClient.MainMenuTabs.SelectedIndex = 2;
                    GameClient.MainMenuTabs.RefreshCurrentTab();
                    GameClient.MainMenuTabs.SelectedTab.ResetSelection();
                }
                break;
            case 1:
                boxWidth = 140;
                message = Strings.TutorialTexts[37];
                // Pointers for subSteps 1 and 2 sit a quarter and three quarters of (PanelWidth -
                // 22) right of the same left edge, at PanelTop + 20; with PanelWidth 222 that is
                // 50 and 150. subStep 2 also toggles the selected tab's state when the tab menu is
                // showing.
                StartSlideTween(TextStyle.PanelLeft + TextStyle.PanelWidth / 2 - (TextStyle.PanelWidth - 70) / 2 + 10 + (TextStyle.PanelWidth - 22) / 4, TextStyle.PanelTop + 20, 0);
                break;
            case 2:
                boxWidth = 140;
                message = Strings.TutorialTexts[38];
                StartSlideTween(TextStyle.PanelLeft + TextStyle.PanelWidth / 2 - (TextStyle.PanelWidth - 70) / 2 + 10 + (TextStyle.PanelWidth - 22) / 4 * 3, TextStyle.PanelTop + 20, 0);
                if (GameClient.CurrentScreen == GameClient.MainMenuTabs)
                {
                    GameClient.MainMenuTabs.SelectedTab.ToggleState();
                }
                break;
            case 3:
                boxWidth = 140;
                message = Strings.TutorialTexts[39];
                break;
            }
            break;
        // Step 16 always saves 17, which ProcessStepTransition's default case sends as (17, 0).
        // Its subStep 0 applies only without touch and subStep 1 only on touch; in the other case
        // the step completes at once with no message.
        case 16:
            anchorX = InputRouter.ViewportWidth;
            anchorY = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2;
            anchorMode = 33;
            GameScreen.LastSelectedIndex = 17;
            GameClient.Session.SaveProgress();
            switch (subStep)
            {
            case 0:
                if (!GameClient.IsTouchMode)
                {
                    boxWidth = 140;
                    message = Strings.TutorialTexts[40];
                    StartSlideTween(TextStyle.PanelLeft + 22 + 20, TextStyle.PanelTop + 36 + TextStyle.ScreenHeight * 5, 0);
                    if (GameClient.CurrentScreen == GameClient.MainMenuTabs)
                    {
                        GameClient.MainMenuTabs.SelectedIndex = 5;
                        GameClient.MainMenuTabs.RefreshCurrentTab();
                        GameClient.MainMenuTabs.SelectedTab.ResetSelection();
                    }
                }
                else
                {
                    IsCompleted = true;
                }
                break;
            case 1:
                if (GameClient.IsTouchMode)
                {
                    boxWidth = 140;
                    message = Strings.TutorialTexts[41];
                    anchorMode = 0;
                    anchorX = GameScreen3.LabelPoints[4][0] + 35;
                    anchorY = GameScreen3.LabelPoints[4][1] + 35;
                    StartSlideTween(anchorX, anchorY, 0);
                }
                else
                {
                    IsCompleted = true;
                }
                break;
            }
            break;
        // Step 17 completes immediately; steps 19 to 21 show texts 42 to 44 in a 140-wide
        // bottom-centred box with no pointer.
        case 17:
            IsCompleted = true;
            break;
        case 19:
            boxWidth = 140;
            anchorX = InputRouter.ViewportWidth;
            anchorY = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2;
            anchorMode = 33;
            message = Strings.TutorialTexts[42];
            break;
        case 20:
            boxWidth = 140;
            anchorX = InputRouter.ViewportWidth;
            anchorY = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2;
            anchorMode = 33;
            message = Strings.TutorialTexts[43];
            break;
        case 21:
            boxWidth = 140;
            anchorX = InputRouter.ViewportWidth;
            anchorY = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2;
            anchorMode = 33;
            message = Strings.TutorialTexts[44];
            break;
        }
        // Final wrap with the boxWidth the case left, so the box height follows the real line
        // count.
        if (message != null)
        {
            messageLines = textTheme.WrapTextArrayG(message, boxWidth);
            boxHeight = messageLines.Length * GameClient.LineScale;
        }
        // Places the text box relative to the anchor. 0 puts the top-left corner there, 1 the
        // top-right, 33 the bottom centre, 3 the centre, -1 the bottom-right and 2 the
        // bottom-left. Any other mode leaves boxX and boxY at 0. Example: mode 33 with boxWidth
        // 140 and 3 lines gives boxX = anchorX - 70 and boxY = anchorY - 3 * LineScale.
        if (anchorMode == 0)
        {
            boxX = anchorX;
            boxY = anchorY;
        }
        else
        if (anchorMode == 1)
        {
            boxX = anchorX - boxWidth;
            boxY = anchorY;
        }
        else
        if (anchorMode == 33)
        {
            boxX = anchorX - boxWidth / 2;
            boxY = anchorY - boxHeight;
        }
        else
        if (anchorMode == 3)
        {
            boxX = anchorX - boxWidth / 2;
            boxY = anchorY - boxHeight / 2;
        }
        else
        if (anchorMode == -1)
        {
            boxX = anchorX - boxWidth;
            boxY = anchorY - boxHeight;
        }
        else
        if (anchorMode == 2)
        {
            boxX = anchorX;
            boxY = anchorY - boxHeight;
        }
        // The text starts 3 in from the box's top-left, with the same width and theme used for
        // wrapping.
        if (message != null)
        {
            scrollingText.ShowScrolling(message, 0, boxX + 3, boxY + 3, boxWidth, textTheme);
        }
        // Input state is cleared after setup, so Initialize's first poll starts from cleared
        // input.
        GameClient.ResetInputState();
    }

    /// <summary>
    /// Maps the saved GameScreen.LastSelectedIndex to a target event. A negative index, saved by
    /// OnItemChanged for a reply other than index 1, does nothing.
    /// </summary>
    public static void ProcessStepTransition(bool confirmed)
    {
        if (GameScreen.LastSelectedIndex < 0)
        {
            return;
        }
        switch (GameScreen.LastSelectedIndex)
        {
        // Index 2 pushes (4, 0) and then removes every step 2 hint from the HUD.
        case 2:
            GameScreen.PushTargetEvent(4, 0);
            RemoveStepsById(2);
            return;
        case 8:
            GameScreen.PushTargetEvent(8, 0);
            return;
        case 9:
            GameScreen.PushTargetEvent(9, 0);
            return;
        // For 10, 15 and 16 nothing is pushed unless confirmed is true, and 16 also needs
        // non-touch input; the break then leaves without reaching the default case.
        case 10:
            if (confirmed)
            {
                GameScreen.PushTargetEvent(10, 0);
                return;
            }
            break;
        // Index 14 needs confirmation and at least one quest; it then pushes (14, 2) and, when the
        // tab menu is current, opens tab 4.
        case 14:
            if (confirmed && Actor.QuestList.CountNullSafe() > 0)
            {
                GameScreen.PushTargetEvent(14, 2);
                if (GameClient.CurrentScreen == GameClient.MainMenuTabs)
                {
                    GameClient.MainMenuTabs.SelectedIndex = 4;
                    GameClient.MainMenuTabs.RefreshCurrentTab();
                    GameClient.MainMenuTabs.SelectedTab.ResetSelection();
                    return;
                }
            }
            break;
        case 15:
            if (confirmed)
            {
                GameScreen.PushTargetEvent(15, 0);
                return;
            }
            break;
        case 16:
            if (confirmed && !GameClient.IsTouchMode)
            {
                GameScreen.PushTargetEvent(16, 0);
                return;
            }
            break;
        // Other indexes, such as 1, 3 to 7, 11 to 13 and 17 and above, push (index, 0). Example:
        // after step 3 saves 3, this pushes (3, 0).
        default:
            GameScreen.PushTargetEvent(GameScreen.LastSelectedIndex, 0);
            break;
        }
    }

    /// <summary>
    /// Key route into ShowStep, with the same step filter as UpdateSlots: ids 8, 17, 18 and
    /// unlisted ids ignore keys.
    /// </summary>
    public override void HandleInput()
    {
        switch (stepId)
        {
        case 1:
        case 2:
        case 3:
        case 4:
        case 5:
        case 6:
        case 7:
        case 9:
        case 10:
        case 11:
        case 12:
        case 13:
        case 14:
        case 15:
        case 16:
        case 19:
        case 20:
        case 21:
            break;
        case 8:
        case 17:
        case 18:
            return;
        default:
            return;
        }
        if (GameClient.HasAnyKeyPressed())
        {
            ShowStep();
        }
    }

    /// <summary>
    /// While the scrolling text's TryAdvanceOrRestart returns false, only input is reset; once it
    /// returns true the step's case runs. Each completing case sets IsCompleted and either pushes
    /// the next target event or saves a new LastSelectedIndex; unmatched subSteps return with
    /// nothing changed.
    /// </summary>
    public void ShowStep()
    {
        if (scrollingText != null && !scrollingText.TryAdvanceOrRestart())
        {
            GameClient.ResetInputState();
            return;
        }
        switch(stepId)
        {
        // Id 0 and unlisted ids do nothing here; step 0 was already marked completed in the
        // constructor.
        default:
            return;
        // Step order by pushed events: 1 pushes (3, 0), 3 pushes (2, 0), 2 with subStep 0 pushes
        // (2, 1), and 4, 5 and 6 push 5, 6 and 7 in turn.
        case 1:
            GameScreen.PushTargetEvent(3, 0);
            IsCompleted = true;
            return;
        case 2:
            if (subStep == 0)
            {
                GameScreen.PushTargetEvent(2, 1);
                IsCompleted = true;
                return;
            }
            if (subStep != 1)
            {
                return;
            }
            IsCompleted = true;
            return;
        case 3:
            GameScreen.PushTargetEvent(2, 0);
            IsCompleted = true;
            return;
        case 4:
            GameScreen.PushTargetEvent(5, 0);
            IsCompleted = true;
            return;
        case 5:
            GameScreen.PushTargetEvent(6, 0);
            IsCompleted = true;
            return;
        case 6:
            GameScreen.PushTargetEvent(7, 0);
            // Step 6 also posts a tutorial message to the chat tabs.
            GameClient.ChatTabs.AddTabMessageDefault(Strings.TutorialTitle, "", Strings.TutorialHint, 0, false);
            IsCompleted = true;
            return;
        // Step 7 pushes nothing; it saves 8, which ProcessStepTransition turns into (8, 0).
        case 7:
            IsCompleted = true;
            GameScreen.LastSelectedIndex = 8;
            GameClient.Session.SaveProgress();
            return;
        case 9:
            IsCompleted = true;
            return;
        case 10:
            if (subStep == 0)
            {
                GameScreen.PushTargetEvent(10, 1);
                IsCompleted = true;
                return;
            }
            if (subStep != 1)
            {
                return;
            }
            GameScreen.PushTargetEvent(11, 0);
            IsCompleted = true;
            return;
        // Steps 11 and 12 walk their subSteps by pushing (id, subStep + 1); their last subStep
        // saves 14 and 16 respectively instead.
        case 11:
            if (subStep == 0)
            {
                GameScreen.PushTargetEvent(11, 1);
                IsCompleted = true;
                return;
            }
            if (subStep == 1)
            {
                GameScreen.PushTargetEvent(11, 2);
                IsCompleted = true;
                return;
            }
            if (subStep != 2)
            {
                return;
            }
            GameScreen.LastSelectedIndex = 14;
            GameClient.Session.SaveProgress();
            IsCompleted = true;
            return;
        case 14:
            if (subStep == 0)
            {
                IsCompleted = true;
                return;
            }
            if (subStep == 1)
            {
                IsCompleted = true;
                return;
            }
            if (subStep == 2)
            {
                GameScreen.PushTargetEvent(14, 3);
                IsCompleted = true;
                return;
            }
            if (subStep != 3)
            {
                return;
            }
            // After step 14 the saved order is 13, then 15 from step 13, then 16 from step 12
            // subStep 3; step 15 subStep 1 hands over by pushing (12, 0).
            GameScreen.LastSelectedIndex = 13;
            GameClient.Session.SaveProgress();
            IsCompleted = true;
            return;
        case 13:
            if (subStep != 0)
            {
                return;
            }
            GameScreen.LastSelectedIndex = 15;
            GameClient.Session.SaveProgress();
            IsCompleted = true;
            return;
        case 15:
            if (subStep == 0)
            {
                GameScreen.PushTargetEvent(15, 1);
                IsCompleted = true;
                return;
            }
            if (subStep != 1)
            {
                return;
            }
            GameScreen.PushTargetEvent(12, 0);
            IsCompleted = true;
            return;
        case 12:
            if (subStep == 0)
            {
                GameScreen.PushTargetEvent(12, 1);
                IsCompleted = true;
                return;
            }
            if (subStep == 1)
            {
                GameScreen.PushTargetEvent(12, 2);
                IsCompleted = true;
                return;
            }
            if (subStep == 2)
            {
                GameScreen.PushTargetEvent(12, 3);
                IsCompleted = true;
                return;
            }
            if (subStep != 3)
            {
                return;
            }
            GameScreen.LastSelectedIndex = 16;
            GameClient.Session.SaveProgress();
            IsCompleted = true;
            return;
        case 16:
            if (subStep == 0)
            {
                IsCompleted = true;
                return;
            }
            if (subStep != 1)
            {
                return;
            }
            IsCompleted = true;
            return;
        case 19:
        case 20:
        case 21:
            IsCompleted = true;
            return;
        // HandleInput and UpdateSlots never call ShowStep for these ids.
        case 8:
        case 17:
        case 18:
            return;
        }
    }
    /// <summary>
    /// Draws the same output as Render2.
    /// </summary>
    public void RenderOverlay(CustomGuiRenderer g) { Render2(g); }
}
