/*
 * Builds, animates and draws a popup window in several kinds, such as plain messages, animated
 * waits, countdowns, quest details, a scrolling skill description, an item grid and a clan stats
 * sheet, chosen by the kind code held in Value7. Each open method first calls ResetState, then
 * fills Children with button Units, wraps the text into Items and works out the width, height,
 * left and top into Value1 to Value4, usually placing buttons through LayoutButtonRow. Every frame
 * the parameterless Initialize runs the kind's timer, slides the window open through AnimateScroll
 * or shut through AnimateClose, and routes keys to the buttons, after which Render2 draws the
 * branch for the current kind. Buttons report back through OnItemChanged with the action code they
 * were built with, which sends a request, opens a link or starts the closing slide. The static
 * Effects list and anchor point are shared by every instance.
 */
using System;
using UnityEngine;

/// <summary>
/// The inherited Value1 to Value4 hold the window's width, height, left edge and top as every open
/// method computes them, and Value7 holds the kind code that Render2 and the tick switch on.
/// </summary>
public class MessageWindow : HookableComponent
{
    /// <summary>
    /// Action codes given to each button Unit and dispatched by OnItemChanged; only -1, 0, 1, 2, 5,
    /// 10, 11, 14 and 15 have a case there, and any other code only resets the input state.
    /// </summary>
    public const sbyte ActionClose = -1;
    public const sbyte ActionOpenLink = 0;
    public const sbyte ActionAcceptQuest = 1;
    public const sbyte ActionDismiss = 2;
    public const sbyte ActionCode3 = 3;
    public const sbyte ActionCode4 = 4;
    public const sbyte ActionUseSkill = 5;
    public const sbyte ActionCode6 = 6;
    public const sbyte ActionCode7 = 7;
    public const sbyte ActionCode8 = 8;
    public const sbyte ActionCode9 = 9;
    public const sbyte ActionQuestOption = 10;
    public const sbyte ActionSelectOption = 11;
    public const sbyte ActionCode12 = 12;
    public const sbyte ActionCode13 = 13;
    public const sbyte ActionSendIndex = 14;
    public const sbyte ActionShowNotice = 15;
    public const sbyte ActionCode16 = 16;
    /// <summary>
    /// Index into Children of the button that arrow keys move between and key 5 engages;
    /// LayoutButtonRow sets it to 0, or to the last index when asked to select the last button.
    /// </summary>
    public int SelectedIndex = 0;
    /// <summary>
    /// Buttons in layout order. The open methods that take a button list adopt the caller's list as
    /// this field and append Close to it, so the caller's list itself gains the Close button.
    /// </summary>
    public ObjectList Children = new ObjectList();
    public ObjectList GiftEffectList = new ObjectList("MsgShowGift.vecEffUni");
    /// <summary>
    /// Style used both to wrap body text into Items and to draw it. ResetState does not restore it,
    /// so a later OpenMessage wraps with whichever style an earlier quest, skill or item window
    /// set.
    /// </summary>
    public TextTheme TextRenderer = TextTheme.Preset16;
    /// <summary>
    /// Scroll state used only by kind 4: HandleInput moves its level by one line, UpdateSlots ticks
    /// it, the tick glides it, and Render2 shifts the skill lines by its TargetLevel.
    /// </summary>
    public LevelTracker Scrollbar = new LevelTracker();
    public string Heading = "";
    public string Tooltip = "";
    /// <summary>
    /// Set only by OpenNotice and read by action 0; ResetState does not clear it.
    /// </summary>
    private string linkUrl = "";
    /// <summary>
    /// Full width the window slides out to; the open methods copy their capped Value1 here.
    /// </summary>
    public int MaxWidth = 160;
    /// <summary>
    /// Pixels added to or taken from CurrentWidth per tick. AnimateScroll and AnimateClose raise it
    /// by 15 per tick up to 100 and set it back to 15 when a slide ends; the open methods leave it
    /// as it is.
    /// </summary>
    public int SlideSpeed = 6;
    /// <summary>
    /// Margin added above and below Value2 when the frame is drawn, in every kind that Render2
    /// draws except 2 and 4.
    /// </summary>
    public int Padding = 5;
    /// <summary>
    /// Window kinds stored in Value7; Render2, the tick and the open methods match them as literal
    /// numbers, and kind 3 has neither a constant nor a drawing branch.
    /// </summary>
    public const sbyte TypeMessage = 0;
    public const sbyte TypeWaiting = 1;
    public const sbyte TypeQuest = 2;
    public const sbyte TypeScroll = 4;
    public const sbyte TypeItemInfo = 5;
    public const sbyte TypeCountdown = 6;
    public const sbyte TypeItemGrid = 7;
    public const sbyte TypeReconnect = 8;
    public const sbyte TypeAutoConfirm = 9;
    public const sbyte TypeClanStats = 10;
    /// <summary>
    /// The Close button. Every open method except OpenQuestDialog builds it with action 2, so it
    /// starts the closing slide, while OpenQuestDialog uses action -1, which clears the overlay at
    /// once.
    /// </summary>
    public Unit DefaultItem = null;
    public Unit ConfirmItem = null;
    /// <summary>
    /// Animation strip drawn under the text of kinds 1 and 8, with the column picked from
    /// AnimationTick.
    /// </summary>
    public static TileSheet IconSheet;
    public static TileSheet TextFont;
    /// <summary>
    /// Tick counter for kinds 1, 8 and 9; it picks the icon frame and drives the 200, 1200 and 500
    /// tick thresholds in the tick.
    /// </summary>
    public int AnimationTick = 0;
    /// <summary>
    /// Height of one entry row: 22 in kind 7, and LineScale plus 4 in kind 10.
    /// </summary>
    public int RowHeight = 0;
    public int MarkedIndex = 0;
    /// <summary>
    /// Static extra height added to most computed window heights, shared by every instance.
    /// </summary>
    public static int ExtraHeight;
    /// <summary>
    /// Quest shown by kind 2; action 1 sends its Id.
    /// </summary>
    public QuestNode Target = null;
    /// <summary>
    /// Set by action 2. While it is true the tick runs only AnimateClose, and HandleInput and
    /// UpdateSlots return at once.
    /// </summary>
    public bool IsClosing = false;
    /// <summary>
    /// In kinds 0, 9 and 7 it grows the frame upward and draws the heading band; ResetState clears
    /// it.
    /// </summary>
    public bool ShowHeader = false;
    /// <summary>
    /// Effect anchor set by SetupWindow and OpenStatsPanel to the window's horizontal center, three
    /// button heights above its bottom edge; PlaceAtAnchor puts effects there.
    /// </summary>
    public static int AnchorX;
    public static int AnchorY;
    /// <summary>
    /// Pixel width of the tooltip bar, and the number of TickTooltip calls left before the tooltip
    /// text is cleared.
    /// </summary>
    public int TooltipWidth = 0;
    public int TooltipTimer = 0;
    /// <summary>
    /// Created only when Initialize gets a positive number of seconds; the kind-6 tick runs it and
    /// closes the window when it reaches zero.
    /// </summary>
    private CountdownTimer countdown = null;
    /// <summary>
    /// Rows for kind 7. Entry 0 is the header drawn in the heading band when ShowHeader is set, and
    /// entries from index 1 on are listed under the text.
    /// </summary>
    public ObjectList Entries = null;
    private ClanProfile clanProfile;
    /// <summary>
    /// Width actually drawn this frame. Most open methods start it at 5 so the window slides out,
    /// or at MaxWidth when an overlay dialog is already up, and Render2 clips the content to it.
    /// </summary>
    public int CurrentWidth = 0;
    private SkillInfo skill = null;
    /// <summary>
    /// Measured pixel width of each clan stat label, used as the x offset of the value drawn after
    /// it.
    /// </summary>
    private int[] labelWidths;
    /// <summary>
    /// X passed to Place for the left button column in LayoutButtonRow; ButtonGap is the space
    /// between the two columns.
    /// </summary>
    public int ButtonStartX = 0;
    public int ButtonGap = 0;
    /// <summary>
    /// Frame-counter value at the last frame change and the current frame of the animated clan icon
    /// in kind 10.
    /// </summary>
    private int lastFrameTick = 0;
    private int iconFrame = 0;

    /// <summary>
    /// Clears the ornaments, the header flag, the current buttons and the shared effects, and
    /// resets the player. Every open method calls it before assigning Children, because DropAll
    /// empties whatever list Children points at, which may be a list a caller passed in earlier.
    /// </summary>
    public void ResetState()
    {
        LeftOrnament = null;
        RightOrnament = null;
        BottomOrnament = null;
        this.ShowHeader = false;
        this.Children.DropAll();
        Effects.DropAll();
        if (GameScreen.Player != null)
        {
            GameScreen.Player.Reset();
        }
    }

    /// <summary>
    /// Lists one line per definition, described by GameItem.DescribeDefinition and not wrapped, in
    /// a kind-5 window with only a Close button. A null or empty list leaves the window unchanged.
    /// </summary>
    public void ShowItemMenu(ObjectList definitions)
    {
        if (definitions != null && definitions.CountNullSafe() != 0)
        {
            this.ResetState();
            this.TextRenderer = TextTheme.Preset15;
            this.Heading = Strings.ItemInfo;
            this.Value7 = 5;
            this.DefaultItem = new Unit(Strings.Close, 2, this);
            this.Children.PushBack(this.DefaultItem);
            this.DownButton = this.DefaultItem;
            // Width is the scaled screen less 30, capped at 160: a 200-wide screen gives 160 and a
            // 150-wide screen gives 120.
            this.Value1 = InputRouter.ScaledWidth - 30;
            if (this.Value1 > 160)
            {
                this.Value1 = 160;
            }
            this.MaxWidth = this.Value1;
            // With no overlay dialog up, the window starts 5 wide and AnimateScroll slides it out;
            // otherwise it appears at full width.
            if (GameClient.OverlayDialog == null)
            {
                this.CurrentWidth = 5;
            }
            else
            {
                this.CurrentWidth = this.MaxWidth;
            }
            int buttonCount = this.Children.CountNullSafe();
            this.Items = new string[definitions.CountNullSafe()];
            for (int i = 0; i < definitions.CountNullSafe(); i++)
            {
                ConfigEntry entry = (ConfigEntry)definitions.LookupAt(i);
                this.Items[i] = GameItem.DescribeDefinition(entry);
            }
            // Height is the lines plus one row per pair of buttons, each row taking DefaultHeight
            // + 15 here. One button gives (1 - 1) / 2 + 1 = 1 row, so 4 items at LineScale 12 with
            // DefaultHeight 20 make 48 + ExtraHeight + 35.
            this.Value2 = GameClient.LineScale * this.Items.Length + ExtraHeight + ((buttonCount - 1) / 2 + 1) * (Unit.DefaultHeight + 15);
            if (GameClient.IsTouchMode)
            {
                // In touch mode the Close button sits on the frame's top-right corner instead of
                // in a row, so only 20 is added below the lines.
                this.Value2 = GameClient.LineScale * this.Items.Length + ExtraHeight + 20;
            }
            // The window is centered on ViewportWidth and ViewportHeight: the left edge is half
            // the width to the left, and the top is half the height up.
            this.Value3 = InputRouter.ViewportWidth - this.Value1 / 2;
            this.Value4 = InputRouter.ViewportHeight - this.Value2 / 2;
            if (GameClient.IsTouchMode)
            {
                // Returns before LayoutButtonRow so that the corner position is kept.
                this.DefaultItem.Place(this.Value3 + this.Value1 - 25, this.Value4 + 4 + 8, TextStyle.SheetA, "");
                return;
            }
            LayoutButtonRow(0, false);
        }
    }

    /// <summary>
    /// Handles a button press by the action code the button was built with. The input state is
    /// reset first for every code, and then the code picks the reaction; codes with no case get
    /// only that reset.
    /// </summary>
    public override void OnItemChanged(int action, int index)
    {
        GameClient.ResetInputState();
        switch (action)
        {
            // Closes at once, with no slide.
            case -1:
                GameClient.ClearOverlayState();
                return;
            case 0:
                // Does nothing unless OpenNotice stored a link.
                if (this.linkUrl.Length > 0)
                {
                    GameLauncher.OpenUrlLogged(this.linkUrl);
                    return;
                }
                return;
            case 1:
                // Sends the quest Id with sub-code 2 and closes the window; with no Target nothing
                // is sent and the window stays open.
                if (this.Target != null)
                {
                    GameActionSender.GetInstance().SendSbyteShortE(2, this.Target.Id);
                    GameClient.ClearOverlayState();
                    return;
                }
                return;
            case 2:
                // Starts the closing slide; AnimateClose removes the window once its width is down
                // to 5.
                this.IsClosing = true;
                // The story transition runs at once, while the window is still sliding shut.
                if (this.Value7 == 2 && GameScreen.LastSelectedIndex == 18)
                {
                    StoryStep.ProcessStepTransition(false);
                    return;
                }
                return;
            case 5:
                if (this.skill != null)
                {
                    GameActionSender.GetInstance().SendSbyteShortR(0, this.skill.SkillId);
                    GameClient.ClearOverlayState();
                    return;
                }
                return;
            case 10:
                GameClient.ClearDialogs();
                // Acts only when the current selection is the active party's target: it stops the
                // message box, drops its pending action, chooses the party's third option and
                // clears the selection.
                if (Actor.ActiveParty != null && Actor.CurrentSelection == Actor.ActiveParty.TargetId)
                {
                    GameClient.MessageBox.IsRunning = false;
                    GameClient.MessageBox.PendingAction = null;
                    Actor.ActiveParty.ChooseThirdOption((short)Actor.ActiveParty.TargetId);
                    Actor.CurrentSelection = -1;
                    return;
                }
                return;
            case 11:
                // Sends the selected option's Identifier when there is one, and closes the window
                // in either case.
                if (OptionDialog.Selected != null)
                {
                    GameActionSender.GetInstance().SendShortOnlyC(OptionDialog.Selected.Identifier);
                }
                GameClient.ClearOverlayState();
                return;
            case 14:
                // The window stays open. The index is cast to sbyte, so values above 127 wrap
                // around: 200 is sent as -56.
                GameActionSender.GetInstance().SendSbyte((sbyte)index);
                return;
            case 15:
                GameClient.ClearOverlayState();
                ActionMenuPanel2.ShowNotice43();
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Draws the tooltip centered under the window, with its bar 5 below the bottom edge and the
    /// text 10 below it; nothing is drawn once TickTooltip has emptied the text.
    /// </summary>
    public void DrawTooltip(CustomGuiRenderer canvas)
    {
        if (this.Tooltip.Length > 0)
        {
            GameScreen3.DrawBar(canvas, this.Value3 + this.Value1 / 2, this.Value4 + this.Value2 + 5, this.TooltipWidth);
            TextTheme.Preset15.DrawTextBlock(canvas, this.Tooltip, this.Value3 + this.Value1 / 2, this.Value4 + this.Value2 + 10, 2);
        }
    }

    /// <summary>
    /// Shows a quest title as a kind-2 window. Children holds only the given button, and the Close
    /// Unit is used as DownButton.
    /// </summary>
    public void OpenPlayerMenu(QuestNode target, Unit button)
    {
        this.Target = target;
        this.TextRenderer = TextTheme.Preset16;
        this.ResetState();
        this.Value7 = 2;
        this.Children = new ObjectList();
        this.DefaultItem = new Unit(Strings.Close, 2, this);
        this.DefaultItem.StackCount = 1;
        button.StackCount = 1;
        this.Children.PushBack(button);
        this.DownButton = this.DefaultItem;
        this.Value1 = InputRouter.ScaledWidth - 30;
        if (this.Value1 > 160)
        {
            this.Value1 = 160;
        }
        this.MaxWidth = this.Value1;
        if (GameClient.OverlayDialog == null)
        {
            this.CurrentWidth = 5;
        }
        else
        {
            this.CurrentWidth = this.MaxWidth;
        }
        int buttonCount = this.Children.CountNullSafe();
        this.Heading = Strings.Quest + " " + Strings.QuestMain;
        // Ranks 1 and 2 have their own label; every other rank keeps the main label.
        if (this.Target.Rank == 1)
        {
            this.Heading = Strings.Quest + " " + Strings.QuestSide;
        }
        else if (this.Target.Rank == 2)
        {
            this.Heading = Strings.Quest + " " + Strings.QuestDaily;
        }
        string title = this.Target.Title;
        // Wrapping to the width less 20 leaves 10 pixels on each side, matching the 10 pixel inset
        // Render2 uses for kind 2.
        this.Items = this.TextRenderer.WrapTextArrayG(title, this.Value1 - 20);
        // One button gives one row: 3 wrapped lines at LineScale 12 with DefaultHeight 20 give 36
        // + ExtraHeight + 25.
        this.Value2 = GameClient.LineScale * this.Items.Length + ExtraHeight + ((buttonCount - 1) / 2 + 1) * (Unit.DefaultHeight + 5);
        // Extra ButtonHeight makes room for the heading band drawn by kind 2.
        this.Value2 += GameClient.ButtonHeight;
        this.Value3 = InputRouter.ViewportWidth - this.Value1 / 2;
        // Centered vertically on ViewportHeight, unlike the message kinds, which sit at the
        // bottom.
        this.Value4 = InputRouter.ViewportHeight - this.Value2 / 2;
        this.LayoutButtonRow(0, false);
    }

    /// <summary>
    /// Counts the tooltip down by one per call. ShowTooltip sets the count to 100, so the text is
    /// cleared on the 100th call; with no text nothing happens.
    /// </summary>
    public void TickTooltip()
    {
        if (this.Tooltip.Length > 0)
        {
            this.TooltipTimer--;
            if (this.TooltipTimer == 0)
            {
                this.Tooltip = "";
            }
        }
    }

    /// <summary>
    /// Adds an effect to the shared Effects list at the static anchor, and ignores a null effect.
    /// Every window's tick advances the effect, but only kinds 0 and 9 draw it.
    /// </summary>
    public static void PlaceAtAnchor(ActorBase2 effect)
    {
        if (effect != null)
        {
            effect.X = MessageWindow.AnchorX;
            effect.Y = MessageWindow.AnchorY;
            MessageWindow.Effects.PushBack(effect);
        }
    }

    /// <summary>
    /// Sets up a message of the given kind at full width with no slide, plus an optional countdown
    /// line. With 2 lines at LineScale 12, a Close button of DefaultHeight 20 and a positive
    /// countdown, Value2 is 24 + 20 + 28 + ExtraHeight + 24.
    /// </summary>
    public void Initialize(string text, ObjectList buttons, bool withClose, sbyte kind, int countdownSeconds)
    {
        this.ResetState();
        this.Value7 = kind;
        if (buttons != null)
        {
            // The caller's list becomes Children, and Close is appended to it below.
            this.Children = buttons;
        }
        else
        {
            this.Children = new ObjectList();
        }
        if (withClose)
        {
            this.DefaultItem = new Unit(Strings.Close, 2, this);
            this.Children.PushBack(this.DefaultItem);
            this.DownButton = this.DefaultItem;
        }
        else
        {
            this.IsEnabled = false;
        }
        this.Value1 = InputRouter.ScaledWidth - 30;
        // The width cap is 200 here, wider than the quest and item windows.
        if (this.Value1 > 200)
        {
            this.Value1 = 200;
        }
        this.MaxWidth = this.Value1;
        this.CurrentWidth = this.MaxWidth;
        this.Items = this.TextRenderer.WrapTextArrayG(text, this.Value1 - 20);
        this.Value2 = GameClient.LineScale * this.Items.Length + (withClose ? Unit.DefaultHeight : 0) + 28 + ExtraHeight;
        if (countdownSeconds > 0)
        {
            this.Value2 += 24;
            this.countdown = new CountdownTimer();
            this.countdown.ResetTimerR(countdownSeconds);
        }
        this.Value3 = InputRouter.ViewportWidth - this.Value1 / 2;
        // The bottom edge sits 5 above two button heights from the bottom of the screen: Value4 +
        // Value2 = ScaledHeight - 2 * ButtonHeight - 5.
        this.Value4 = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2 - this.Value2 - 5;
        int count = this.Children.CountNullSafe();
        int buttonWidth = Unit.DefaultWidth;
        int halfOffset = 0;
        if (count % 2 == 0)
        {
            halfOffset = buttonWidth / 2;
        }
        for (int i = 0; i < count; i++)
        {
            Unit button = (Unit)this.Children.LookupAt(i);
            button.IsHovered = false;
            button.Place(InputRouter.ViewportWidth - this.Children.CountNullSafe() / 2 * buttonWidth + i * buttonWidth + halfOffset, this.Value4 + this.Value2 - GameClient.ButtonHeight, null, button.Name);
            if (i == 0 && GameClient.CanUseFullFeatures())
            {
                button.IsHovered = true;
            }
        }
        this.LayoutButtonRow(0, false);
    }

    /// <summary>
    /// Shows the text with an Open Link button (action 0) and Close as a kind-0 message; the url is
    /// kept for OnItemChanged.
    /// </summary>
    public void OpenNotice(string text, string url)
    {
        this.linkUrl = url;
        ObjectList buttons = new ObjectList();
        buttons.PushBack(new Unit(Strings.OpenLink, 0, this));
        this.OpenMessage(text, buttons, true, 0);
    }

    /// <summary>
    /// Draws the window for the kind in Value7 after resetting the canvas transform; kinds with no
    /// case, such as 3, draw nothing. Most branches draw the frame at CurrentWidth, clip to that
    /// width over the full screen height, draw the content and the buttons at their stored
    /// positions, and call BeginFrame before returning.
    /// </summary>
    public override void Render2(CustomGuiRenderer canvas)
    {
        GameClient.ResetCanvasTransform(canvas);
        // Stays 0 except in kinds 0, 9 and 7 with ShowHeader set.
        int headerOffset = 0;
        switch (this.Value7)
        {
            case 0:
            case 9:
                if (this.ShowHeader)
                {
                    // With a header, the frame grows upward by ButtonHeight to hold the heading band.
                    headerOffset = GameClient.ButtonHeight;
                }
                // The frame reaches Padding above and below the content: with Value4 100, Value2
                // 80, Padding 5 and no header, it is drawn from y 95 with a height of 90.
                this.DrawFrame(canvas, InputRouter.ViewportWidth - this.CurrentWidth / 2, this.Value4 - this.Padding - headerOffset, this.CurrentWidth, this.Value2 + this.Padding * 2 + headerOffset, this.MaxWidth, FrameRenderer.DefaultFrame);
                // The full-height strip of the current width hides any text and buttons outside
                // the frame while it is still sliding open or shut.
                canvas.SetClipRect(InputRouter.ViewportWidth - this.CurrentWidth / 2, 0, this.CurrentWidth, InputRouter.ScaledHeight);
                canvas.EndFrame();
                canvas.PlaceholderPaint(InputRouter.ViewportWidth - this.CurrentWidth / 2, 0, this.CurrentWidth, InputRouter.ScaledHeight);
                if (this.ShowHeader)
                {
                    canvas.SetColorFromInt(ColorPrimary);
                    canvas.DrawPlainRect(this.Value3 + 25, this.Value4 - headerOffset + 12, this.Value1 - 50, 16, 4, 4);
                    FrameRenderer.DrawSurround(canvas, this.Heading, this.Value3 + this.Value1 / 2, this.Value4 + 15 - headerOffset, 2, 6, 5);
                }
                for (int i = 0; i < this.Items.Length; i++)
                {
                    // Lines are centered on ScaledWidth / 2, one LineScale apart, starting 10
                    // below the top.
                    this.TextRenderer.DrawTextBlock(canvas, this.Items[i], InputRouter.ScaledWidth / 2, this.Value4 + 10 + i * GameClient.LineScale, 2);
                }
                // This is the only branch that draws the shared effects, and it does so inside the
                // clip.
                for (int i = 0; i < MessageWindow.Effects.CountNullSafe(); i++)
                {
                    ((ActorBase2)MessageWindow.Effects.LookupAt(i)).DrawEffect(canvas);
                }
                if (this.Children != null)
                {
                    for (int i = 0; i < this.Children.CountNullSafe(); i++)
                    {
                        Unit button = (Unit)this.Children.LookupAt(i);
                        button.Draw(canvas, button.X, button.Y);
                    }
                }
                canvas.BeginFrame();
                return;
            case 5:
                // Kind 5 uses a portrait frame 5 shorter and always draws the heading band;
                // headerOffset is always 0 here.
                FrameRenderer.DrawPortrait(canvas, InputRouter.ViewportWidth - this.CurrentWidth / 2, this.Value4 - this.Padding - headerOffset, this.CurrentWidth, this.Value2 + this.Padding * 2 + headerOffset - 5, 1, 4);
                canvas.SetClipRect(InputRouter.ViewportWidth - this.CurrentWidth / 2, 0, this.CurrentWidth, InputRouter.ScaledHeight);
                canvas.EndFrame();
                canvas.PlaceholderPaint(InputRouter.ViewportWidth - this.CurrentWidth / 2, 0, this.CurrentWidth, InputRouter.ScaledHeight);
                canvas.SetColorFromInt(ColorPrimary);
                canvas.DrawPlainRect(this.Value3 + 25, this.Value4 - headerOffset + 4, this.Value1 - 50, 16, 4, 4);
                FrameRenderer.DrawSurround(canvas, this.Heading, this.Value3 + this.Value1 / 2, this.Value4 + 7 - headerOffset, 2, 6, 5);
                for (int i = 0; i < this.Items.Length; i++)
                {
                    // Lines are left-aligned 4 in from the left edge and start 27 down, below the
                    // band.
                    this.TextRenderer.DrawTextBlock(canvas, this.Items[i], this.Value3 + 4, this.Value4 + 27 + i * GameClient.LineScale, 0);
                }
                if (this.Children != null)
                {
                    for (int i = 0; i < this.Children.CountNullSafe(); i++)
                    {
                        Unit button = (Unit)this.Children.LookupAt(i);
                        button.Draw(canvas, button.X, button.Y);
                    }
                }
                canvas.BeginFrame();
                return;
            case 1:
            case 6:
            case 8:
                // Kinds 1, 6 and 8 have no heading: just the frame, the centered lines and, below
                // them, either the animated icon or the countdown.
                this.DrawFrame(canvas, InputRouter.ViewportWidth - this.CurrentWidth / 2, this.Value4 - this.Padding, this.CurrentWidth, this.Value2 + this.Padding * 2, this.MaxWidth, FrameRenderer.DefaultFrame);
                canvas.SetClipRect(InputRouter.ViewportWidth - this.CurrentWidth / 2, 0, this.CurrentWidth, InputRouter.ScaledHeight);
                canvas.EndFrame();
                canvas.PlaceholderPaint(InputRouter.ViewportWidth - this.CurrentWidth / 2, 0, this.CurrentWidth, InputRouter.ScaledHeight);
                for (int i = 0; i < this.Items.Length; i++)
                {
                    this.TextRenderer.DrawTextBlock(canvas, this.Items[i], InputRouter.ScaledWidth / 2, this.Value4 + 10 + i * GameClient.LineScale, 2);
                }
                if (this.Value7 == 1 || this.Value7 == 8)
                {
                    // The icon sits 22 below the top plus the lines. AnimationTick / 2 % Columns
                    // holds each frame for two ticks, so with 8 columns tick 17 shows frame 0.
                    MessageWindow.IconSheet.DrawTop(this.AnimationTick / 2 % MessageWindow.IconSheet.Columns, InputRouter.ViewportWidth, this.Value4 + 22 + this.Items.Length * GameClient.LineScale, 0, CustomGuiRenderer.AlignVCenter | CustomGuiRenderer.AlignHCenter, canvas);
                }
                else if (this.Value7 == 6 && this.countdown != null)
                {
                    // The countdown value is drawn centered, 12 below the top plus the lines.
                    this.countdown.DrawAdelValue(canvas, TextTheme.Preset06, InputRouter.ViewportWidth, this.Value4 + 12 + this.Items.Length * GameClient.LineScale, 2);
                }
                if (this.Children != null)
                {
                    for (int i = 0; i < this.Children.CountNullSafe(); i++)
                    {
                        Unit button = (Unit)this.Children.LookupAt(i);
                        button.Draw(canvas, button.X, button.Y);
                    }
                }
                canvas.BeginFrame();
                return;
            case 2:
                // Kind 2 draws the frame without padding; its content starts ButtonHeight + 10
                // down, below the band.
                this.DrawFrame(canvas, InputRouter.ViewportWidth - this.CurrentWidth / 2, this.Value4, this.CurrentWidth, this.Value2, this.MaxWidth, FrameRenderer.DefaultFrame);
                GameClient.ResetCanvasTransform(canvas);
                canvas.SetClipRect(InputRouter.ViewportWidth - this.CurrentWidth / 2, 0, this.CurrentWidth, InputRouter.ScaledHeight);
                canvas.EndFrame();
                canvas.PlaceholderPaint(InputRouter.ViewportWidth - this.CurrentWidth / 2, 0, this.CurrentWidth, InputRouter.ScaledHeight);
                canvas.SetColorFromInt(ColorPrimary);
                canvas.DrawPlainRect(this.Value3 + 10, this.Value4 + 12, this.Value1 - 20, 16, 4, 4);
                if (this.Target != null)
                {
                    FrameRenderer.DrawSurround(canvas, this.Heading, this.Value3 + this.Value1 / 2, this.Value4 + 15, 2, 6, 5);
                }
                for (int i = 0; i < this.Items.Length; i++)
                {
                    // When the quest's Kind is not 0, the first line is drawn centered in
                    // Preset06; every other line is left-aligned 10 pixels in.
                    if (i == 0 && this.Target.Kind != 0)
                    {
                        TextTheme.Preset06.DrawTextBlock(canvas, this.Items[i], InputRouter.ScaledWidth / 2, this.Value4 + GameClient.ButtonHeight + 10 + i * GameClient.LineScale, 2);
                    }
                    else
                    {
                        this.TextRenderer.DrawTextBlock(canvas, this.Items[i], this.Value3 + 10, this.Value4 + GameClient.ButtonHeight + 10 + i * GameClient.LineScale, 0);
                    }
                }
                if (this.Children != null)
                {
                    for (int i = 0; i < this.Children.CountNullSafe(); i++)
                    {
                        Unit button = (Unit)this.Children.LookupAt(i);
                        button.Draw(canvas, button.X, button.Y);
                    }
                }
                canvas.BeginFrame();
                return;
            case 4:
                // Kind 4 draws the skill icon and title in the band, then the scrollable lines of
                // skill.Lines inside a clip, then the buttons outside it.
                this.DrawFrame(canvas, InputRouter.ViewportWidth - this.CurrentWidth / 2, this.Value4, this.CurrentWidth, this.Value2, this.MaxWidth, FrameRenderer.DefaultFrame);
                canvas.SetColorFromInt(14203529);
                canvas.DrawPlainRect(this.Value3 + 10, this.Value4 + 12, this.Value1 - 20, 16, 4, 4);
                if (this.skill != null)
                {
                    FrameRenderer.DrawLabeledIcon(canvas, (short)this.skill.IconId, this.skill.Title, this.Value3 + this.Value1 / 2, this.Value4 + 15, 2, 3, 5);
                    // The clip runs from just below the band to above the button row, so its
                    // height is Value2 minus ButtonHeight, DefaultHeight and 20; lines scrolled
                    // past it are hidden.
                    canvas.SetClipRect(this.Value3, this.Value4 + GameClient.ButtonHeight + 10, this.Value1, this.Value2 - (GameClient.ButtonHeight + Unit.DefaultHeight + 20));
                    canvas.EndFrame();
                    canvas.PlaceholderPaint(this.Value3, this.Value4 + GameClient.ButtonHeight + 10, this.Value1, this.Value2 - (GameClient.ButtonHeight + Unit.DefaultHeight + 20));
                    if (this.Scrollbar != null)
                    {
                        // Shifting by -TargetLevel moves the lines up as the scroll level grows.
                        canvas.AddOffsetToggle(0, -this.Scrollbar.TargetLevel);
                    }
                    for (int i = 0; i < this.skill.Lines.CountNullSafe(); i++)
                    {
                        ItemDescriptor line = (ItemDescriptor)this.skill.Lines.LookupAt(i);
                        this.TextRenderer.DrawTextBlock(canvas, line.DefaultText, this.Value3 + 12, this.Value4 + GameClient.ButtonHeight + 10 + i * GameClient.LineScale, 0);
                    }
                    CustomGuiRenderer.Release(canvas);
                    canvas.BeginFrame();
                }
                // Buttons are drawn after the transform reset, so the scroll offset does not move
                // them.
                GameClient.ResetCanvasTransform(canvas);
                if (this.Children != null)
                {
                    for (int i = 0; i < this.Children.CountNullSafe(); i++)
                    {
                        Unit button = (Unit)this.Children.LookupAt(i);
                        button.Draw(canvas, button.X, button.Y);
                    }
                    return;
                }
                return;
            case 7:
                if (this.ShowHeader)
                {
                    headerOffset = GameClient.ButtonHeight;
                }
                // Kind 7 sizes its frame the same way as kind 0, including the header growth.
                this.DrawFrame(canvas, InputRouter.ViewportWidth - this.CurrentWidth / 2, this.Value4 - this.Padding - headerOffset, this.CurrentWidth, this.Value2 + this.Padding * 2 + headerOffset, this.MaxWidth, FrameRenderer.DefaultFrame);
                canvas.SetClipRect(InputRouter.ViewportWidth - this.CurrentWidth / 2, 0, this.CurrentWidth, InputRouter.ScaledHeight);
                canvas.EndFrame();
                canvas.PlaceholderPaint(InputRouter.ViewportWidth - this.CurrentWidth / 2, 0, this.CurrentWidth, InputRouter.ScaledHeight);
                if (this.Entries != null)
                {
                    if (this.ShowHeader)
                    {
                        canvas.SetColorFromInt(ColorPrimary);
                        canvas.DrawPlainRect(this.Value3 + 25, this.Value4 - headerOffset + 10, this.Value1 - 50, 20, 4, 4);
                        // Entry 0 is the header. Its icon sits left of the centered name, and the
                        // name is drawn RowHeight / 2 right of center to make room for the icon.
                        GameItem header = (GameItem)this.Entries.LookupAt(0);
                        int nameWidth = TextTheme.Preset06.MeasureTextWidthWrap(header.ItemName);
                        header.DrawItemWithFlag(canvas, this.Value3 + this.Value1 / 2 - nameWidth / 2, this.Value4 + 9 + this.RowHeight / 2 - headerOffset, this.RowHeight, 0, 0);
                        FrameRenderer.DrawSurround(canvas, header.ItemName, this.Value3 + this.Value1 / 2 + this.RowHeight / 2, this.Value4 + 15 - headerOffset, 2, 6, 5);
                    }
                    // lineY ends just below the wrapped text, where the entry rows begin.
                    int lineY = this.Value4 + 10;
                    for (int i = 0; i < this.Items.Length; i++)
                    {
                        this.TextRenderer.DrawTextBlock(canvas, this.Items[i], InputRouter.ScaledWidth / 2, lineY, 2);
                        lineY += GameClient.LineScale;
                    }
                    // Entries from index 1 are listed one RowHeight apart, with entry 1 at lineY
                    // and entry 2 at lineY + RowHeight, and each icon is drawn left of its name.
                    for (int i = 1; i < this.Entries.CountNullSafe(); i++)
                    {
                        GameItem entry = (GameItem)this.Entries.LookupAt(i);
                        entry.DrawItemWithFlag(canvas, this.Value3 + 10 + this.RowHeight / 2, lineY + 5 + (i - 1) * this.RowHeight, this.RowHeight, 0, 0);
                        TextTheme.Preset06.DrawTextBlock(canvas, entry.ItemName, this.Value3 + 11 + this.RowHeight, lineY + (i - 1) * this.RowHeight, 0);
                    }
                }
                if (this.Children != null)
                {
                    for (int i = 0; i < this.Children.CountNullSafe(); i++)
                    {
                        Unit button = (Unit)this.Children.LookupAt(i);
                        button.Draw(canvas, button.X, button.Y);
                    }
                }
                canvas.BeginFrame();
                return;
            case 10:
                // Kind 10 never sets headerOffset, so it stays 0 and the heading band is drawn
                // inside the top of the frame.
                this.DrawFrame(canvas, InputRouter.ViewportWidth - this.CurrentWidth / 2, this.Value4 - this.Padding - headerOffset, this.CurrentWidth, this.Value2 + this.Padding * 2 + headerOffset, this.MaxWidth, FrameRenderer.DefaultFrame);
                canvas.SetClipRect(InputRouter.ViewportWidth - this.CurrentWidth / 2, 0, this.CurrentWidth, InputRouter.ScaledHeight);
                canvas.EndFrame();
                canvas.PlaceholderPaint(InputRouter.ViewportWidth - this.CurrentWidth / 2, 0, this.CurrentWidth, InputRouter.ScaledHeight);
                canvas.SetColorFromInt(ColorPrimary);
                canvas.DrawPlainRect(this.Value3 + 25, this.Value4 - headerOffset + 4, this.Value1 - 50, 16, 4, 4);
                FrameRenderer.DrawSurround(canvas, this.Heading, this.Value3 + this.Value1 / 2, this.Value4 + 7 - headerOffset, 2, 6, 5);
                // Rows start one LineScale below the band and move down by RowHeight, which is
                // LineScale + 4, after each label.
                int rowY = this.Value4 + 10 - headerOffset + GameClient.LineScale;
                int rowX = this.Value3 + 10;
                // Labels 1 to 5 are drawn and label 0 is measured but never shown, so
                // ClanStatLabels needs at least six entries.
                for (int i = 1; i < 6; i++)
                {
                    TextTheme.Preset16.DrawTextBlock(canvas, Strings.ClanStatLabels[i], rowX, rowY, 0);
                    switch (i)
                    {
                        case 1:
                            TextTheme.Preset10.DrawTextBlock(canvas, this.clanProfile.Text, rowX + this.labelWidths[i], rowY, 0);
                            break;
                        case 2:
                        {
                            // The icon's frame count, Average, is worked out on first use while it
                            // is still -1.
                            SeriesAverager icon = PotionItem.LoadIconById(this.clanProfile.ItemId);
                            if (icon != null && icon.Series != null)
                            {
                                if (icon.Average == -1)
                                {
                                    icon.ExamineAverage();
                                }
                                // With one frame or none, the whole image is drawn as a still
                                // sprite.
                                if (icon.Average <= 1)
                                {
                                    canvas.DrawSpriteScaled(icon.Series, rowX + this.labelWidths[i] + 14, rowY + 4, 3);
                                }
                                else
                                {
                                    // Each frame is held for more than 3 ticks and the last frame
                                    // for more than 15. With Average 4, frames 0 to 2 pass quickly
                                    // and frame 3 pauses before wrapping back to 0. The absolute
                                    // difference also lets a counter that moved backwards trigger
                                    // a change.
                                    int frameDelay = (this.iconFrame < icon.Average - 1) ? 3 : 15;
                                    if (TrigLookup.AbsoluteValueC(GameClient.FrameCounter - this.lastFrameTick) > frameDelay)
                                    {
                                        this.iconFrame++;
                                        if (this.iconFrame >= icon.Average)
                                        {
                                            this.iconFrame = 0;
                                        }
                                        this.lastFrameTick = GameClient.FrameCounter;
                                    }
                                    // Frames are stacked vertically in Series, each Count by Count
                                    // pixels; frame 2 with Count 16 starts at y 32.
                                    canvas.DrawHolderScaled(icon.Series, 0, this.iconFrame * icon.Count, icon.Count, icon.Count, 0, rowX + this.labelWidths[i] + 14, rowY + 4, 3);
                                }
                            }
                            break;
                        }
                        case 3:
                            TextTheme.Preset10.DrawTextBlock(canvas, this.clanProfile.Rank.ToString() ?? "", rowX + this.labelWidths[3], rowY, 0);
                            break;
                        case 4:
                            // Shown as Slot/Tier, for example 3/10.
                            TextTheme.Preset10.DrawTextBlock(canvas, this.clanProfile.Slot.ToString() + "/" + this.clanProfile.Tier.ToString(), rowX + this.labelWidths[4], rowY, 0);
                            break;
                        case 5:
                            TextTheme.Preset10.DrawTextBlock(canvas, this.clanProfile.Facing.ToString() ?? "", rowX + this.labelWidths[5], rowY, 0);
                            break;
                    }
                    rowY += this.RowHeight;
                }
                if (this.Children != null)
                {
                    for (int i = 0; i < this.Children.CountNullSafe(); i++)
                    {
                        Unit button = (Unit)this.Children.LookupAt(i);
                        button.Draw(canvas, button.X, button.Y);
                    }
                }
                canvas.BeginFrame();
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// In touch mode, builds a kind-0 message with a heading and a Close button on the frame's
    /// corner. Otherwise it falls back to OpenMessage without the heading. In both cases it then
    /// records the effect anchor from the resulting geometry.
    /// </summary>
    public void SetupWindow(string text, ObjectList buttons, bool withClose, string heading)
    {
        if (GameClient.IsTouchMode)
        {
            this.ResetState();
            this.ShowHeader = true;
            this.Heading = heading;
            this.Value7 = 0;
            if (buttons != null)
            {
                this.Children = buttons;
            }
            else
            {
                this.Children = new ObjectList();
            }
            this.Value1 = InputRouter.ScaledWidth - 30;
            if (this.Value1 > 200)
            {
                this.Value1 = 200;
            }
            this.MaxWidth = this.Value1;
            if (GameClient.OverlayDialog == null)
            {
                this.CurrentWidth = 5;
            }
            else
            {
                this.CurrentWidth = this.MaxWidth;
            }
            int buttonCount = this.Children.CountNullSafe();
            this.Items = this.TextRenderer.WrapTextArrayG(text, this.Value1 - 20);
            // Only one button row is reserved, whatever the button count, because the buttons are
            // placed in a single line here.
            this.Value2 = GameClient.LineScale * this.Items.Length + ExtraHeight + (Unit.DefaultHeight + 5);
            this.Value3 = InputRouter.ViewportWidth - this.Value1 / 2;
            this.Value4 = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2 - this.Value2 - 5;
            int buttonWidth = Unit.DefaultWidth;
            int halfOffset = 0;
            if (buttonCount % 2 == 0)
            {
                halfOffset = buttonWidth / 2;
            }
            for (int i = 0; i < buttonCount; i++)
            {
                Unit button = (Unit)this.Children.LookupAt(i);
                button.IsHovered = false;
                // Buttons are spaced one DefaultWidth apart and are symmetric about ViewportWidth.
                // With DefaultWidth 60, two buttons sit at -30 and +30 (halfOffset 30), and three
                // sit at -60, 0 and +60.
                button.Place(InputRouter.ViewportWidth - this.Children.CountNullSafe() / 2 * buttonWidth + i * buttonWidth + halfOffset, this.Value4 + this.Value2 - GameClient.ButtonHeight, null, button.Name);
                if (i == 0 && GameClient.CanUseFullFeatures())
                {
                    button.IsHovered = true;
                }
            }
            // Close is added after the row is placed, so it keeps its spot on the frame's top edge
            // and is not part of the row.
            if (withClose)
            {
                (this.DefaultItem = new Unit(Strings.Close, 2, this)).Place(InputRouter.ViewportWidth + (this.Value1 - 50) / 2, this.Value4 - GameClient.ButtonHeight / 2 + 7, TextStyle.SheetA, "");
                this.Children.PushBack(this.DefaultItem);
                this.DownButton = this.DefaultItem;
            }
            else
            {
                this.IsEnabled = false;
            }
        }
        else
        {
            this.OpenMessage(text, buttons, withClose, 0);
        }
        // Horizontal center, three button heights above the bottom edge: with Value3 40, Value1
        // 200, Value4 50, Value2 120 and ButtonHeight 20, the anchor is (140, 110).
        MessageWindow.AnchorX = this.Value3 + this.Value1 / 2;
        MessageWindow.AnchorY = this.Value4 + this.Value2 - GameClient.ButtonHeight * 3;
    }

    /// <summary>
    /// Shows a clan profile as kind 10 in a fixed window 120 high with only a Close button. The
    /// label widths are measured first so Render2 can place each value right after its label.
    /// </summary>
    public void OpenStatsPanel(ClanProfile profile)
    {
        this.clanProfile = profile;
        this.labelWidths = new int[Strings.ClanStatLabels.Length];
        this.RowHeight = GameClient.LineScale + 4;
        for (int i = 0; i < Strings.ClanStatLabels.Length; i++)
        {
            this.labelWidths[i] = TextTheme.Preset15.MeasureTextWidthWrap(Strings.ClanStatLabels[i]);
        }
        this.ResetState();
        this.ShowHeader = true;
        this.Heading = Strings.Clan + " " + this.clanProfile.Title;
        this.Value7 = 10;
        this.Children = new ObjectList();
        this.Value1 = InputRouter.ScaledWidth - 30;
        if (this.Value1 > 180)
        {
            this.Value1 = 180;
        }
        this.MaxWidth = this.Value1;
        if (GameClient.OverlayDialog == null)
        {
            this.CurrentWidth = 5;
        }
        else
        {
            this.CurrentWidth = this.MaxWidth;
        }
        this.Value2 = 120;
        this.Value3 = InputRouter.ViewportWidth - this.Value1 / 2;
        // Value4 = ScaledHeight / 2 - 65, so the window sits 5 above the true vertical center;
        // with ScaledHeight 240 the top is at 55.
        this.Value4 = InputRouter.ScaledHeight / 2 - this.Value2 / 2 - 5;
        this.DefaultItem = new Unit(Strings.Close, 2, this);
        if (GameClient.IsTouchMode)
        {
            // In touch mode Close sits on the frame's top-right corner.
            this.DefaultItem.Place(InputRouter.ViewportWidth + (this.Value1 - 50) / 2, this.Value4 + 4 + 7, TextStyle.SheetA, "");
        }
        else
        {
            // Otherwise FrameRenderer.AlignPosition places the button, and the Unit it returns is
            // the one kept.
            this.DefaultItem = FrameRenderer.AlignPosition(this.DefaultItem, 2);
        }
        this.Children.PushBack(this.DefaultItem);
        this.DownButton = this.DefaultItem;
        MessageWindow.AnchorX = this.Value3 + this.Value1 / 2;
        MessageWindow.AnchorY = this.Value4 + this.Value2 - GameClient.ButtonHeight * 3;
    }

    /// <summary>
    /// Per-frame update. A closing window runs only AnimateClose. Otherwise the kind's timer
    /// advances, the width or the scroll animates, keys and buttons are handled, and the shared
    /// effects are advanced.
    /// </summary>
    public override void Initialize()
    {
        if (this.IsClosing)
        {
            this.AnimateClose();
            return;
        }
        if (this.Value7 == 1 || this.Value7 == 8)
        {
            this.AnimationTick++;
            // Kind 8, at exactly tick 200 and only when DefaultChannel is not 0, tries once to
            // fetch a server address; any exception is ignored and the window keeps waiting.
            if (this.Value7 == 8 && this.AnimationTick == 200 && GameLauncher.DefaultChannel != 0)
            {
                try
                {
                    GameClient.PendingServerAddress = GameLauncher.ConnectHttpEndpoint(GameLauncher.GetActiveConfigUrl());
                }
                catch (Exception)
                {
                }
            }
            else if (this.AnimationTick > 1200)
            {
                // After 1200 ticks the window is removed. A connection-lost message is then shown
                // if the session still reports a connection outside the login and server screens;
                // otherwise the current state is sent.
                this.ClearSelection();
                if (GameSession.GetSessionInstance().IsConnectedNow() && GameClient.CurrentScreen != GameClient.LoginScreen && GameClient.CurrentScreen != GameClient.ServerSelectScreen)
                {
                    GameClient.ShowMessage(Strings.ConnectionLost);
                }
                else
                {
                    RuntimeUtils.LogEntry("disconect MsgDialog");
                    GameClient.SendCurrentState();
                }
            }
        }
        else if (this.Value7 == 6)
        {
            if (this.countdown != null)
            {
                // Kind 6 catches the timer up and closes once no seconds remain; with no countdown
                // object it closes on its first tick.
                this.countdown.CatchUpTicksE();
                if (this.countdown.RemainingSeconds <= 0)
                {
                    this.ClearSelection();
                }
            }
            else
            {
                this.ClearSelection();
            }
        }
        else if (this.Value7 == 9)
        {
            this.AnimationTick++;
            // Kind 9 engages QuaternarySlot every 500 ticks while DialogOpen is set, restarting
            // the count each time.
            if (this.AnimationTick >= 500 && MessageWindow.DialogOpen)
            {
                SharedState.QuaternarySlot.Engage();
                this.AnimationTick = 0;
            }
        }
        // Kind 4 opens at full width, so it only glides its scroll. Every other kind runs the
        // width slide, which returns at once when the window is already full width.
        if (this.Value7 == 4)
        {
            if (this.Scrollbar != null)
            {
                this.Scrollbar.GlideTowardTargetFast();
            }
        }
        else
        {
            this.AnimateScroll();
        }
        this.HandleInput();
        this.UpdateSlots();
        // An effect is removed once IsActive reports true; i-- keeps the effect that moves into
        // slot i from being skipped.
        for (int i = 0; i < MessageWindow.Effects.CountNullSafe(); i++)
        {
            ActorBase2 effect = (ActorBase2)MessageWindow.Effects.LookupAt(i);
            effect.AdvanceTicks();
            if (effect.IsActive)
            {
                MessageWindow.Effects.UnlinkItem(effect);
                i--;
            }
        }
    }

    /// <summary>
    /// Shared by all instances: PlaceAtAnchor fills it, ResetState empties it, each window's tick
    /// advances it, and kinds 0 and 9 draw it.
    /// </summary>
    public static ObjectList Effects = new ObjectList("MsgDialog.vecEff");
    /// <summary>
    /// Set by OpenMessage for kind 9 unless ActiveLane is 6, and read by the kind-9 tick.
    /// </summary>
    public static bool DialogOpen = false;

    /// <summary>
    /// Places Children in a two-column grid centered on the window, with the last row against the
    /// bottom edge, and hovers the first button, or the last one with selectLast, when full
    /// features are on. offsetY moves the whole grid down. With no children only SelectedIndex is
    /// reset.
    /// </summary>
    public void LayoutButtonRow(int offsetY, bool selectLast)
    {
        this.SelectedIndex = 0;
        if (this.Children.CountNullSafe() <= 0)
        {
            return;
        }
        int count = this.Children.CountNullSafe();
        if (count == 1)
        {
            // A single button is centered on the window.
            this.ButtonStartX = this.Value3 + this.Value1 / 2;
            this.ButtonGap = 0;
        }
        else
        {
            this.ButtonGap = 10;
            // The two columns are symmetric about the center: the left column at center - 5 -
            // DefaultWidth / 2, and the right one DefaultWidth + 10 further along.
            this.ButtonStartX = this.Value3 + this.Value1 / 2 - this.ButtonGap / 2 - Unit.DefaultWidth / 2;
        }
        for (int i = 0; i < count; i++)
        {
            Unit button = (Unit)this.Children.LookupAt(i);
            button.IsHovered = false;
            // rowShift lifts the grid by every row but the last, and rowOffset lowers each pair by
            // its own row, so the last row always lands at the bottom. With 4 buttons and
            // DefaultHeight 20, buttons 0 and 1 sit 25 above buttons 2 and 3.
            int rowShift = (count - 1) / 2 * (Unit.DefaultHeight + 5);
            int rowOffset = i / 2 * (Unit.DefaultHeight + 5);
            if (count == 3 && i == 2)
            {
                // The third of three buttons is centered under the first two; its y works out to
                // the same value as the other branch's formula.
                button.Place(this.Value3 + this.Value1 / 2, this.Value4 + this.Value2 - Unit.DefaultHeight - rowShift + Unit.DefaultHeight / 2 + 2 + rowOffset + offsetY - 8, null, button.Name);
            }
            else
            {
                button.Place(this.ButtonStartX + i % 2 * (Unit.DefaultWidth + this.ButtonGap), this.Value4 + this.Value2 - Unit.DefaultHeight / 2 - rowShift + 2 + rowOffset + offsetY - 8, null, button.Name);
            }
            // Hover goes to the last button when selectLast is set and to the first otherwise, and
            // only when full features are on.
            if (selectLast)
            {
                if (i == count - 1 && GameClient.CanUseFullFeatures())
                {
                    button.IsHovered = true;
                    this.SelectedIndex = i;
                }
            }
            else if (i == 0 && GameClient.CanUseFullFeatures())
            {
                button.IsHovered = true;
                this.SelectedIndex = 0;
            }
        }
    }

    public void ShowTooltip(string text)
    {
        this.Tooltip = text;
        // The bar is 6 pixels wider than the measured text, and the tooltip lasts 100 calls of
        // TickTooltip.
        this.TooltipWidth = TextTheme.Preset15.MeasureTextWidthWrap(text) + 6;
        this.TooltipTimer = 100;
    }

    /// <summary>
    /// Shrinks the drawn width by SlideSpeed per tick, raising the speed by 15 up to 100. The width
    /// stops at 5, and any tick that starts at 5 or less calls ClearSelection. From 160 at speed 30
    /// the width goes 130, 85, 25, then 5, and the next tick clears the dialog.
    /// </summary>
    public void AnimateClose()
    {
        if (this.CurrentWidth <= 0)
        {
            return;
        }
        if (this.CurrentWidth <= 5)
        {
            this.ClearSelection();
        }
        this.CurrentWidth -= this.SlideSpeed;
        if (this.CurrentWidth < 5)
        {
            this.CurrentWidth = 5;
            this.SlideSpeed = 15;
        }
        if (this.SlideSpeed < 100)
        {
            this.SlideSpeed += 15;
            if (this.SlideSpeed > 100)
            {
                this.SlideSpeed = 100;
            }
        }
    }

    /// <summary>
    /// Removes the window by clearing one slot: the overlay dialog if one is set, otherwise the
    /// pending dialog.
    /// </summary>
    public void ClearSelection()
    {
        if (GameClient.OverlayDialog != null)
        {
            GameClient.OverlayDialog = null;
            return;
        }
        GameClient.PendingDialog = null;
    }

    /// <summary>
    /// General message builder, also used by OpenNotice and by SetupWindow outside touch mode. Kind
    /// 9 also raises DialogOpen for the periodic engage in the tick.
    /// </summary>
    public void OpenMessage(string text, ObjectList buttons, bool withClose, sbyte kind)
    {
        this.ResetState();
        this.Value7 = kind;
        if (kind == 9 && Actor.ActiveLane != 6)
        {
            MessageWindow.DialogOpen = true;
        }
        if (buttons != null)
        {
            this.Children = buttons;
        }
        else
        {
            this.Children = new ObjectList();
        }
        if (withClose)
        {
            this.DefaultItem = new Unit(Strings.Close, 2, this);
            this.Children.PushBack(this.DefaultItem);
            this.DownButton = this.DefaultItem;
        }
        else
        {
            this.IsEnabled = false;
        }
        // When there are neither buttons nor Close, the overlay is cleared and nothing is laid
        // out.
        if (this.Children.CountNullSafe() == 0)
        {
            GameClient.ClearOverlayState();
            return;
        }
        this.Value1 = InputRouter.ScaledWidth - 30;
        if (this.Value1 > 200)
        {
            this.Value1 = 200;
        }
        this.MaxWidth = this.Value1;
        if (GameClient.OverlayDialog == null)
        {
            this.CurrentWidth = 5;
        }
        else
        {
            this.CurrentWidth = this.MaxWidth;
        }
        int buttonCount = this.Children.CountNullSafe();
        this.Items = this.TextRenderer.WrapTextArrayG(text, this.Value1 - 20);
        // With 3 lines at LineScale 12, 3 buttons (two rows) and DefaultHeight 20, the height is
        // 36 + ExtraHeight + 50.
        this.Value2 = GameClient.LineScale * this.Items.Length + ExtraHeight + ((buttonCount - 1) / 2 + 1) * (Unit.DefaultHeight + 5);
        this.Value3 = InputRouter.ViewportWidth - this.Value1 / 2;
        this.Value4 = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2 - this.Value2 - 5;
        this.LayoutButtonRow(0, false);
    }

    /// <summary>
    /// Builds the kind-2 detail view of a quest. An Accept button comes first only for a quest
    /// whose Rank and Kind are both nonzero when readOnly is false. Close is pushed last and
    /// LayoutButtonRow is told to hover the last button, so Close is the default choice.
    /// </summary>
    public void OpenPlayerDetail(QuestNode target, bool readOnly)
    {
        this.Target = target;
        this.TextRenderer = TextTheme.Preset16;
        this.ResetState();
        this.Value7 = 2;
        this.Children = new ObjectList();
        this.DefaultItem = new Unit(Strings.Close, 2, this);
        this.DefaultItem.StackCount = 1;
        if (target.Rank != 0 && target.Kind != 0 && !readOnly)
        {
            Unit acceptButton = new Unit(Strings.AcceptQuest, 1, this);
            acceptButton.StackCount = 1;
            this.Children.PushBack(acceptButton);
        }
        this.Children.PushBack(this.DefaultItem);
        this.DownButton = this.DefaultItem;
        this.Value1 = InputRouter.ScaledWidth - 30;
        if (this.Value1 > 160)
        {
            this.Value1 = 160;
        }
        this.MaxWidth = this.Value1;
        if (GameClient.OverlayDialog == null)
        {
            this.CurrentWidth = 5;
        }
        else
        {
            this.CurrentWidth = this.MaxWidth;
        }
        int buttonCount = this.Children.CountNullSafe();
        this.Heading = Strings.QuestInfo;
        string text = "";
        if (target.Kind == 0)
        {
            // The faction label is appended only for rank 0, and the note is put into the
            // template.
            this.Heading = Strings.QuestOffer + ((target.Rank == 0) ? target.GetFactionLabel() : "");
            text = GameLauncher.FormatTemplate(Strings.QuestNoteTemplate, target.Note);
        }
        else if (target.Kind == 2)
        {
            // Kind 2 adds one completed line and one return line naming the Note as soon as any
            // condition is in mode 1 or 2.
            text = target.Title + "\n" + target.Label;
            bool found = false;
            for (int i = 0; i < target.Conditions.CountNullSafe(); i++)
            {
                ValueDisplay condition = (ValueDisplay)target.Conditions.LookupAt(i);
                if (condition.Mode == 2 || condition.Mode == 1)
                {
                    text = text + "\n " + Strings.QuestCompleted;
                    found = true;
                    break;
                }
            }
            if (found)
            {
                text = text + "\n " + Strings.ReturnTo + target.Note;
            }
        }
        else
        {
            // Other kinds list every condition in mode 1 or 2 as "text: value/max" under a
            // requirements line written once. Unless the rank is 2 or 3, the map name for MaxCount
            // is first appended to the label, so a mode-2 condition with ClampedValue 3 and
            // Maximum 10 ends in 3/10.
            text = target.Title + "\n" + target.Label;
            bool found = false;
            for (int i = 0; i < target.Conditions.CountNullSafe(); i++)
            {
                ValueDisplay condition = (ValueDisplay)target.Conditions.LookupAt(i);
                if (condition.Mode == 2 || condition.Mode == 1)
                {
                    if (!found)
                    {
                        if (target.Rank != 2 && target.Rank != 3)
                        {
                            text = text + "(" + TileMap.GetMapNameOrEmpty(target.MaxCount) + ")";
                        }
                        text = text + "\n " + Strings.QuestRequirements;
                        found = true;
                    }
                    if (condition.Mode == 2)
                    {
                        text = string.Concat(new string[]
                        {
                            text,
                            "\n  ",
                            condition.Text,
                            ": ",
                            condition.ClampedValue.ToString(),
                            "/",
                            condition.Maximum.ToString()
                        });
                    }
                    if (condition.Mode == 1)
                    {
                        // A mode-1 condition whose text is empty but not null refreshes its lookup
                        // text before it is listed.
                        if (condition.Text != null && condition.Text.Length == 0)
                        {
                            condition.RefreshLookupTextMode1N();
                        }
                        text = string.Concat(new string[]
                        {
                            text,
                            "\n  ",
                            condition.Text,
                            ": ",
                            condition.ClampedValue.ToString(),
                            "/",
                            condition.Maximum.ToString()
                        });
                    }
                }
            }
        }
        this.Items = this.TextRenderer.WrapTextArrayG(text, this.Value1 - 20);
        this.Value2 = GameClient.LineScale * this.Items.Length + ExtraHeight + ((buttonCount - 1) / 2 + 1) * (Unit.DefaultHeight + 5);
        this.Value2 += GameClient.ButtonHeight;
        this.Value3 = InputRouter.ViewportWidth - this.Value1 / 2;
        // Centered vertically on the screen.
        this.Value4 = InputRouter.ScaledHeight / 2 - this.Value2 / 2;
        this.LayoutButtonRow(0, true);
    }

    /// <summary>
    /// Does nothing while closing. Otherwise it ticks the kind-4 scroll and lets each child button
    /// handle its own input.
    /// </summary>
    public override void UpdateSlots()
    {
        if (this.IsClosing)
        {
            return;
        }
        if (this.Value7 == 4)
        {
            this.Scrollbar.TickPrimary();
        }
        if (this.Children != null)
        {
            for (int i = 0; i < this.Children.CountNullSafe(); i++)
            {
                ((Unit)this.Children.LookupAt(i)).HandleInput();
            }
        }
    }

    /// <summary>
    /// Shows a kind-7 list of item entries under the text, with entry 0 as the header; an empty
    /// button list without Close clears the overlay instead.
    /// </summary>
    public void OpenItemGrid(string text, ObjectList entries, ObjectList buttons, bool withClose)
    {
        this.ResetState();
        this.Value7 = 7;
        this.ShowHeader = true;
        this.Entries = entries;
        if (buttons != null)
        {
            this.Children = buttons;
        }
        else
        {
            this.Children = new ObjectList();
        }
        if (withClose)
        {
            this.DefaultItem = new Unit(Strings.Close, 2, this);
            this.Children.PushBack(this.DefaultItem);
            this.DownButton = this.DefaultItem;
        }
        else
        {
            this.IsEnabled = false;
        }
        if (this.Children.CountNullSafe() == 0)
        {
            GameClient.ClearOverlayState();
            return;
        }
        // Each entry row is a fixed 22 pixels high.
        this.RowHeight = 22;
        this.Value1 = InputRouter.ScaledWidth - 30;
        // The width cap is 180 here.
        if (this.Value1 > 180)
        {
            this.Value1 = 180;
        }
        this.MaxWidth = this.Value1;
        if (GameClient.OverlayDialog == null)
        {
            this.CurrentWidth = 5;
        }
        else
        {
            this.CurrentWidth = this.MaxWidth;
        }
        int buttonCount = this.Children.CountNullSafe();
        this.Items = this.TextRenderer.WrapTextArrayG(text, this.Value1 - 20);
        // For example, with 2 lines at LineScale 12, 4 entries at 22, 2 buttons and DefaultHeight
        // 20: 24 + 66 + 25 + 5 = 120.
        this.Value2 = GameClient.LineScale * this.Items.Length + (this.Entries.CountNullSafe() - 1) * this.RowHeight + ((buttonCount - 1) / 2 + 1) * (Unit.DefaultHeight + 5) + 5;
        this.Value3 = InputRouter.ViewportWidth - this.Value1 / 2;
        this.Value4 = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2 - this.Value2 - 5;
        this.LayoutButtonRow(0, false);
    }

    /// <summary>
    /// Grows the drawn width toward MaxWidth, raising the speed by 15 per tick up to 100, and snaps
    /// to MaxWidth with speed 15 when it overshoots. From 5 with speed 6 and MaxWidth 160, the
    /// width goes 11, 32, 68, 119, then 160.
    /// </summary>
    public void AnimateScroll()
    {
        if (this.CurrentWidth >= this.MaxWidth)
        {
            return;
        }
        this.CurrentWidth += this.SlideSpeed;
        if (this.CurrentWidth > this.MaxWidth)
        {
            this.CurrentWidth = this.MaxWidth;
            this.SlideSpeed = 15;
        }
        if (this.SlideSpeed < 100)
        {
            this.SlideSpeed += 15;
            if (this.SlideSpeed > 100)
            {
                this.SlideSpeed = 100;
            }
        }
    }

    /// <summary>
    /// Handles keys for a window that is not closing: scroll keys for kind 4, arrow selection
    /// between buttons, and key 5 to press the selected button, then the base and menu input.
    /// </summary>
    public override void HandleInput()
    {
        if (this.IsClosing)
        {
            return;
        }
        // In kind 4, key 1 lowers the scroll level by one line and key 3 raises it, through
        // SetLevelCeilingClamp.
        if (this.Value7 == 4 && this.Scrollbar != null)
        {
            if (GameClient.CheckDirectionKey(1))
            {
                GameClient.ClearKeyGroupAlt(1);
                this.Scrollbar.SetLevelCeilingClamp(this.Scrollbar.CurrentLevel - GameClient.LineScale);
            }
            else if (GameClient.CheckDirectionKey(3))
            {
                GameClient.ClearKeyGroupAlt(3);
                this.Scrollbar.SetLevelCeilingClamp(this.Scrollbar.CurrentLevel + GameClient.LineScale);
            }
        }
        if (this.Children != null)
        {
            int count = this.Children.CountNullSafe();
            // Selection moves only with full features on and at least one button.
            if (GameClient.CanUseFullFeatures() && count > 0)
            {
                int previousIndex = this.SelectedIndex;
                if (GameClient.CheckDirectionKey(0))
                {
                    this.SelectedIndex--;
                    GameClient.ClearKeyGroupAlt(0);
                }
                else if (GameClient.CheckDirectionKey(2))
                {
                    this.SelectedIndex++;
                    GameClient.ClearKeyGroupAlt(2);
                }
                // Keys 1 and 3 step by two, one row in LayoutButtonRow's two-column grid, but only
                // when the Scrollbar has no positive MaxLevel; otherwise those keys only scroll.
                if (this.Scrollbar == null || this.Scrollbar.MaxLevel <= 0)
                {
                    if (GameClient.CheckDirectionKey(1))
                    {
                        GameClient.ClearKeyGroupAlt(1);
                        this.SelectedIndex -= 2;
                    }
                    else if (GameClient.CheckDirectionKey(3))
                    {
                        GameClient.ClearKeyGroupAlt(3);
                        this.SelectedIndex += 2;
                    }
                }
                this.SelectedIndex = FrameRenderer.ClampOrWrap2(this.SelectedIndex, count - 1, false);
                if (previousIndex != this.SelectedIndex && GameClient.CanUseFullFeatures())
                {
                    // If the newly selected button has an empty Name, the selection falls back to
                    // the first button; the loop then leaves exactly that button hovered.
                    if (((Unit)this.Children.LookupAt(this.SelectedIndex)).Name.Length == 0)
                    {
                        this.SelectedIndex = 0;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        Unit button = (Unit)this.Children.LookupAt(i);
                        if (i == this.SelectedIndex)
                        {
                            button.IsHovered = true;
                        }
                        else
                        {
                            button.IsHovered = false;
                        }
                    }
                }
            }
        }
        if (GameClient.KeyDownBuffer[5])
        {
            Console.WriteLine("nhấn key 5");
            // Key 5 is consumed only when it engages a button; an index out of range leaves the
            // key set.
            if (this.Children != null && this.SelectedIndex < this.Children.CountNullSafe())
            {
                ((Unit)this.Children.LookupAt(this.SelectedIndex)).Engage();
                GameClient.ClearKeyDown(5);
            }
        }
        // Base input and HandleMenuInput2 run after the window's own keys on every tick that is
        // not closing.
        base.HandleInput();
        this.HandleMenuInput2();
    }

    /// <summary>
    /// Shows a skill's description lines in a kind-4 window with a Use button (action 5) and a
    /// Close button (action -1), scrolling when the lines do not fit.
    /// </summary>
    public void OpenQuestDialog(SkillInfo skill)
    {
        this.skill = skill;
        this.TextRenderer = TextTheme.Preset16;
        this.ResetState();
        this.Value7 = 4;
        this.Children = new ObjectList();
        Unit useButton = new Unit(Strings.Use, 5, this);
        useButton.StackCount = 1;
        this.Children.PushBack(useButton);
        this.DefaultItem = new Unit(Strings.Close, -1, this);
        this.DefaultItem.StackCount = 1;
        this.Children.PushBack(this.DefaultItem);
        this.DownButton = this.DefaultItem;
        this.Value1 = InputRouter.ScaledWidth - 30;
        if (this.Value1 > 160)
        {
            this.Value1 = 160;
        }
        this.MaxWidth = this.Value1;
        int buttonCount = this.Children.CountNullSafe();
        // BuildTooltipLines fills skill.Lines for the window width, and the height follows its
        // line count.
        skill.BuildTooltipLines(this.Value1);
        this.Value2 = GameClient.LineScale * skill.Lines.CountNullSafe() + ExtraHeight + ((buttonCount - 1) / 2 + 1) * (Unit.DefaultHeight + 5);
        this.Value2 += GameClient.ButtonHeight;
        int overflow = 0;
        // The height is capped at the screen less two bars, and the excess becomes the scroll
        // range. With ScaledHeight 240 and ButtonHeight 20 the cap is 200, so a computed 260 gives an
        // overflow of 60.
        if (this.Value2 > InputRouter.ScaledHeight - GameClient.ButtonHeight * 2)
        {
            overflow = this.Value2 - (InputRouter.ScaledHeight - GameClient.ButtonHeight * 2);
            this.Value2 = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2;
        }
        this.Value3 = InputRouter.ViewportWidth - this.Value1 / 2;
        // Centered on ViewportWidth and ViewportHeight, after the height has been capped.
        this.Value4 = InputRouter.ViewportHeight - this.Value2 / 2;
        if (overflow > 0)
        {
            // A tracker with a scroll range is created only when the text overflows. Otherwise a
            // plain tracker with no range replaces the previous one.
            this.Scrollbar = new LevelTracker(this.Value3, this.Value4, this.Value1, this.Value2, 0, 0, overflow, true);
        }
        else
        {
            this.Scrollbar = new LevelTracker();
        }
        // Kind 4 opens at full width and never slides.
        this.CurrentWidth = this.MaxWidth;
        this.LayoutButtonRow(0, false);
        this.AttackButton = this.DefaultItem;
    }

    // Names the subclasses use for the window geometry (see the class summary).
    public int selectedIndex { get { return SelectedIndex; } set { SelectedIndex = value; } }
    /// <summary>
    /// These read and write Value1 to Value4 directly, so setting one changes the same geometry
    /// that Render2 and LayoutButtonRow use.
    /// </summary>
    public int panelWidth { get { return Value1; } set { Value1 = value; } }
    public int panelHeight { get { return Value2; } set { Value2 = value; } }
    public int panelLeft { get { return Value3; } set { Value3 = value; } }
    public int panelTop { get { return Value4; } set { Value4 = value; } }
    public int frameDrawWidth;
    /// <summary>
    /// The input of the plain component, without the window's own keys.
    /// </summary>
    public void HandleInputBase() { base.HandleInput(); }
}
