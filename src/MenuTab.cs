/*
 * Drives a scrollable four-section panel: a header with portrait and name, a details block, an
 * option row range and a member list. The selected section is held in ScrollOffset, from 0 to 3.
 * OnBoundsChanged lays out the geometry, creates three action buttons and builds the scroller
 * through MeasureTenthLayout. Render2 draws the header, details and members from the shared Items
 * list. HandleInput and UpdateSlots move the selection or hit-test the same rows. Button actions
 * come back through OnItemChanged, which sends requests through GameActionSender or opens a
 * text-entry overlay.
 */
using UnityEngine;

public class MenuTab : ChatMessage
{
    /// <summary>
    /// Set by each constructor call, so it refers to the most recently created panel.
    /// </summary>
    public static MenuTab Instance;
    private int[] infoLabelWidths;
    private static TextTheme labelTheme;
    private static TextTheme wrapTheme;
    /// <summary>
    /// Its Priority gates option-row navigation in HandleInput.
    /// </summary>
    public ClanProfile2 Player;
    public string[] WrappedLines;
    public Unit BackButton;
    public Unit UpgradeButton;
    public Unit BuildButton;
    /// <summary>
    /// Option row picked by keys on section 2, kept from 0 to OptionLines.Length - 1, and sent as
    /// the argument of action 1.
    /// </summary>
    private int optionIndex;
    private SelectionPanel InputProvider = null;
    public short SpriteId;
    /// <summary>
    /// Rows reserved for members, never below 2; sizes both the member hit area and the member
    /// bubble.
    /// </summary>
    private int memberRows = 2;
    public override void OnBoundsChanged(int x, int y, int width, int height, int padding, int frame)
    {
        this.PosX = x;
        this.PosY = y;
        this.LineWidth = width;
        this.Height = height;
        this.Padding = padding;
        this.Frame = frame;
        // Row height in pixels, used for every vertical offset in the panel; for example,
        // LineScale 10 gives 14-pixel rows.
        this.ColorIndex = GameClient.LineScale + 4;
        MenuTab.labelTheme = TextTheme.Flat;
        MenuTab.wrapTheme = TextTheme.Preset04;
        this.infoLabelWidths = new int[Strings.InfoLines.Length];
        for (int i = 0; i < Strings.InfoLines.Length; i++)
        {
            this.infoLabelWidths[i] = MenuTab.labelTheme.MeasureTextWidthWrap(Strings.InfoLines[i]);
        }
        // WrappedLines is cleared before measuring, so the scroller built here always reserves the
        // minimum two member rows.
        this.WrappedLines = null;
        this.MeasureTenthLayout();
        this.ScrollOffset = 0;
        // The numbers passed match the action ids handled in OnItemChanged.
        this.UpgradeButton = new Unit(Strings.UpgradeLabel, 1, this);
        this.BackButton = new Unit(Strings.EditLabel, 2, this);
        this.BuildButton = new Unit(Strings.BuildLabel, 3, this);
    }
    /// <summary>
    /// Scrolls so the selected section's starting row sits a quarter of the panel height below the
    /// top: section 1 with 14-pixel rows and Height 100 gives 4*14 - 25 = 31. Section 0 is pinned
    /// to the top and section 3 to the scroller's maximum. An offset outside the table falls back
    /// to 0.
    /// </summary>
    private void ScrollToSelection()
    {
        int num = 0;
        if (this.ScrollOffset >= 0 && this.ScrollOffset < this.sectionRows.Length)
        {
            num = this.sectionRows[this.ScrollOffset] * this.ColorIndex - this.Height / 4;
        }
        if (this.ScrollOffset == 0)
        {
            num = 0;
        }
        if (this.ScrollOffset == 3)
        {
            num = this.Scroller.MaxLevel;
        }
        this.Scroller.SetLevelCeilingClamp(num);
    }
    /// <summary>
    /// Starting row of each section, indexed by ScrollOffset; HandleInput keeps the offset within 0
    /// to 3.
    /// </summary>
    private int[] sectionRows = new int[]
    {
           0,
           4,
           8,
           16,
           20,
           20
    };
    public MenuTab(string title, sbyte type, ClanProfile2 player) : base(title, type)
    {
        this.Player = player;
        MenuTab.Instance = this;
    }
    /// <summary>
    /// Advances the scroller each tick. On a pointer release inside the panel, hit-tests three row
    /// ranges in content space by subtracting the scroll level. Each hit clears IsPointerReleased
    /// to mark the release as handled.
    /// </summary>
    public override void UpdateSlots()
    {
        this.Scroller.TickPrimary();
        if (GameClient.IsPointerReleased && GameClient.IsMouseInArea(this.PosX, this.PosY, this.LineWidth, this.Height))
        {
            // The member area starts after the info lines and the option lines, plus one spacer
            // row for each.
            int num = (Strings.InfoLines.Length + 1 + Strings.OptionLines.Length + 1) * this.ColorIndex;
            if (GameClient.IsMouseHeldInArea(this.PosX, num - this.Scroller.TargetLevel + this.PosY, this.LineWidth, (this.memberRows + 1) * this.ColorIndex) && (Actor.TradeLimit == 0 || Actor.TradeLimit == 1))
            {
                this.BackButton.Engage();
                GameClient.IsPointerReleased = false;
            }
            // The build hit area covers rows 4 to 8, the details block.
            num = 4 * this.ColorIndex;
            if (GameClient.IsMouseHeldInArea(this.PosX, num - this.Scroller.TargetLevel + this.PosY, this.LineWidth, 5 * this.ColorIndex) && Actor.TradeLimit == 0 && GameScreen.Current2.Clan.Kind > 0)
            {
                this.BuildButton.Engage();
                GameClient.IsPointerReleased = false;
            }
            num = (Strings.InfoLines.Length + 2) * this.ColorIndex;
            if (GameClient.IsMouseHeldInArea(this.PosX, num - this.Scroller.TargetLevel + this.PosY, this.LineWidth, Strings.OptionLines.Length * this.ColorIndex) && GameScreen.Current2.Clan.Priority > 0 && Actor.TradeLimit == 0)
            {
                // Converts the pointer's y into an option row: 37 pixels below the area's top with
                // 14-pixel rows gives row 2. The bounds check drops any value outside the option
                // list.
                int num2 = (GameClient.MouseY - (num - this.Scroller.TargetLevel + this.PosY)) / this.ColorIndex;
                if (num2 >= 0 && num2 < Strings.OptionLines.Length)
                {
                    GameActionSender.GetInstance().SendTypedStringItemB(6, "", 1, (sbyte)num2);
                }
                GameClient.IsPointerReleased = false;
            }
        }
    }
    public override void Initialize()
    {
        this.Scroller.GlideTowardTargetFast();
    }
    /// <summary>
    /// Draws inside a clip rect widened by the padding on both sides and shifted by the scroll
    /// level, moving num down section by section. A bubble is highlighted when its section index
    /// equals ScrollOffset.
    /// </summary>
    public override void Render2(CustomGuiRenderer painter)
    {
        painter.SetClipRect(this.PosX - this.Padding, this.PosY - 2, this.LineWidth + this.Padding * 2, this.Height + 2);
        painter.EndFrame();
        painter.PlaceholderPaint(this.PosX - this.Padding, this.PosY - 2, this.LineWidth + this.Padding * 2, this.Height + 2);
        painter.AddOffsetToggle(0, -this.Scroller.TargetLevel);
        int num = this.PosY;
        int num2 = this.PosX + 2;
        this.DrawBubble(painter, 3, -1, 0, this.ColorIndex * 6, num, this.ScrollOffset == 0);
        // Each section header is a 51x20 piece of FillSprite28 drawn twice, the two copies meeting
        // at the horizontal center, the second with transform argument 2. The source y (0, 20 or
        // 40) picks the piece for each section.
        painter.DrawHolderScaled(FrameRenderer.FillSprite28, 0, 0, 51, 20, 0, this.PosX + this.LineWidth / 2 - 51, num + 1, 0);
        painter.DrawHolderScaled(FrameRenderer.FillSprite28, 0, 0, 51, 20, 2, this.PosX + this.LineWidth / 2, num + 1, 0);
        TextTheme.TextRenderer.DrawTextBlock(painter, Strings.OverviewTitle, num2 + this.LineWidth / 2, num + 3, 2);
        num += this.ColorIndex + 2;
        FrameRenderer.DrawPortrait(painter, num2 + this.LineWidth / 2 - 30, num, 60, 66, 0, 4);
        GameScreen.Current2.DrawFigure(painter, num2 + this.LineWidth / 2, num + 40 + GameScreen.Current2.SpriteHeight / 4 + 5, 0, true);
        TextTheme.TextRenderer.DrawTextBlock(painter, GameScreen.Current2.Name, num2 + this.LineWidth / 2, num + 72, 2);
        // Skips past the portrait block, five rows below the title row.
        num += this.ColorIndex * 5;
        this.DrawBubble(painter, 0, -1, 0, this.ColorIndex * 5, num, this.ScrollOffset == 1);
        painter.DrawHolderScaled(FrameRenderer.FillSprite28, 0, 20, 51, 20, 0, this.PosX + this.LineWidth / 2 - 51, num + 1, 0);
        painter.DrawHolderScaled(FrameRenderer.FillSprite28, 0, 20, 51, 20, 2, this.PosX + this.LineWidth / 2, num + 1, 0);
        TextTheme.TextRenderer.DrawTextBlock(painter, Strings.DetailsTitle, num2 + this.LineWidth / 2, num + 3, 2);
        num += this.ColorIndex + 2;
        // Items 0 to 3 fill the details block, each in its own style; entry 1 also shows its Id,
        // and entry 3 an item slot drawn with SpriteId.
        if (MenuTab.Items.CountNullSafe() > 0)
        {
            for (int i = 0; i < 4; i++)
            {
                ConfigEntry entry = (ConfigEntry)MenuTab.Items.LookupAt(i);
                switch (i)
                {
                    case 0:
                        TextTheme.Preset05.DrawTextBlock(painter, entry.Label, num2 + 5, num, 0);
                        break;
                    case 1:
                        TextTheme.Flat.DrawTextBlock(painter, entry.Label, num2 + 5, num, 0);
                        TextTheme.Preset04.DrawTextBlock(painter, entry.Id.ToString() ?? "", num2 + 80, num, 0);
                        break;
                    case 2:
                        TextTheme.Flat.DrawTextBlock(painter, entry.Label, num2 + 5, num, 0);
                        break;
                    case 3:
                        TextTheme.Preset04.DrawTextBlock(painter, entry.Label, num2 + 5, num, 0);
                        GameScreen3.DrawItemSlot(painter, 2, this.SpriteId, 100, this.PosX + this.LineWidth / 3, num, 0, this.Padding * 2 + 2, this.LineWidth / 5 * 3, 1, false, 0, false, 0, 1L);
                        break;
                }
                num += this.ColorIndex;
            }
        }
        
        // The member bubble grows with memberRows; for example, 3 rows give a height of 7 rows.
        this.DrawBubble(painter, 1, -1, 0, this.ColorIndex * (this.memberRows * 2 + 1), num, this.ScrollOffset == 3);
        painter.DrawHolderScaled(FrameRenderer.FillSprite28, 0, 40, 51, 20, 0, this.PosX + this.LineWidth / 2 - 51, num + 1, 0);
        painter.DrawHolderScaled(FrameRenderer.FillSprite28, 0, 40, 51, 20, 2, this.PosX + this.LineWidth / 2, num + 1, 0);
        TextTheme.TextRenderer.DrawTextBlock(painter, Strings.MembersTitle, num2 + this.LineWidth / 2, num + 3, 2);
        num += this.ColorIndex + 2;
        // Entries from index 4 on are members, listed one per row.
        if (MenuTab.Items.CountNullSafe() >= 4)
        {
            for (int j = 4; j < MenuTab.Items.CountNullSafe(); j++)
            {
                ConfigEntry entry2 = (ConfigEntry)MenuTab.Items.LookupAt(j);
                TextTheme.Preset05.DrawTextBlock(painter, "- " + entry2.Label, num2 + 5, num, 0);
                num += this.ColorIndex;
            }
        }
        // Releases the painter state and starts a new frame before the base class draws on top.
        CustomGuiRenderer.Release(painter);
        painter.BeginFrame();
        base.Render2(painter);
    }
    /// <summary>
    /// On section 2, when Actor.TradeLimit is 0 and Player.Priority is positive, key slots 2 and 8
    /// move optionIndex first and leave the section only past either end. Elsewhere they step
    /// ScrollOffset within 0 to 3. Any section change rescrolls, clears BottomOrnament and
    /// reselects the focused button.
    /// </summary>
    public override void HandleInput()
    {
        // Holds the previous section, compared after the key handling to detect a change.
        int num = this.ScrollOffset;
        if (this.ScrollOffset == 2 && Actor.TradeLimit == 0 && this.Player.Priority > 0)
        {
            if (GameClient.KeyDownBuffer[2])
            {
                GameClient.ClearKeyDown(2);
                if (this.optionIndex > 0)
                {
                    this.optionIndex--;
                }
                else
                {
                    this.ScrollOffset--;
                    this.ScrollToSelection();
                }
            }
            else if (GameClient.KeyDownBuffer[8])
            {
                GameClient.ClearKeyDown(8);
                if (this.optionIndex < Strings.OptionLines.Length - 1)
                {
                    this.optionIndex++;
                }
                else
                {
                    this.ScrollOffset++;
                    this.ScrollToSelection();
                }
            }
        }
        else
        {
            if (GameClient.KeyDownBuffer[2])
            {
                GameClient.ClearKeyDown(2);
                if (this.ScrollOffset > 0)
                {
                    this.ScrollOffset--;
                }
            }
            else if (GameClient.KeyDownBuffer[8])
            {
                GameClient.ClearKeyDown(8);
                if (this.ScrollOffset < 3)
                {
                    this.ScrollOffset++;
                }
            }
            if (num != this.ScrollOffset)
            {
                this.ScrollToSelection();
            }
        }

        if (num != this.ScrollOffset)
        {
            this.BottomOrnament = null;
            this.UpdateFocusedButton();
        }
        base.HandleInput();
    }
    /// <summary>
    /// Routes button action ids: 1 sends request 6 with the chosen option row, 3 sends request 13,
    /// 2 opens a text-entry overlay whose confirm button carries id 4, and 4 reads that overlay's
    /// text. Case 4 relies on the InputProvider created in case 2. Empty text sends nothing, but
    /// the overlay is cleared either way.
    /// </summary>
    public override void OnItemChanged(int actionId, int index)
    {
        switch (actionId)
        {
            case 1:
                GameActionSender.GetInstance().SendTypedStringItemB(6, "", 1, (sbyte)this.optionIndex);
                return;
            case 2:
                this.InputProvider = new SelectionPanel();
                this.InputProvider.ShowTextMessage(Strings.EditPrompt, new Unit(Strings.EditLabel, 4, this), false, Strings.EditHint);
                GameClient.SetOverlayDialog(this.InputProvider);
                return;
            case 3:
                GameActionSender.GetInstance().SendTypedStringItemB(13, "", 0, 0);
                return;
            case 4:
                {
                    string text = this.InputProvider.InputField.GetText();
                    if (text.Length > 0)
                    {
                        GameActionSender.GetInstance().SendTypedStringItemB(5, text, 0, 0);
                    }
                    GameClient.ClearOverlayState();
                    return;
                }
            default:
                return;
        }
    }
    /// <summary>
    /// Shared by all instances: indices 0 to 3 feed the details block and index 4 onward the member
    /// list. MeasureTenthLayout also sizes the member rows from its count.
    /// </summary>
    public static ObjectList Items = new ObjectList();
    /// <summary>
    /// Chooses BottomOrnament from the section: Upgrade on 2, Build on 1 and Back on 3, each with
    /// its own gate on Actor.TradeLimit and the clan's Priority or Kind. If no case matches, the
    /// value is left unchanged, which after HandleInput means null.
    /// </summary>
    private void UpdateFocusedButton()
    {
        if (this.ScrollOffset == 2 && GameScreen.Current2.Clan.Priority > 0 && Actor.TradeLimit == 0)
        {
            this.BottomOrnament = this.UpgradeButton;
        }
        else if (this.ScrollOffset == 1 && GameScreen.Current2.Clan.Kind > 0 && Actor.TradeLimit == 0)
        {
            this.BottomOrnament = this.BuildButton;
        }
        else
        {
            if (this.ScrollOffset == 3)
            {
                if (Actor.TradeLimit == 0 || Actor.TradeLimit == 1)
                {
                    this.BottomOrnament = this.BackButton;
                }
            }
        }
    }
    /// <summary>
    /// Counts content rows as the info lines, the option lines, three fixed rows and memberRows -
    /// 1. It then rebuilds the scroller with a maximum level of rows * row height + 5 - Height. For
    /// example, 4 info lines, 3 options, 2 member rows and 14-pixel rows give 11 * 14 + 5 = 159,
    /// minus Height.
    /// </summary>
    public void MeasureTenthLayout()
    {
        int num = Strings.InfoLines.Length + 3 + Strings.OptionLines.Length;
        this.memberRows = 2;
        if (this.WrappedLines != null)
        {
            // Once WrappedLines is set, member rows equal the item count minus 3; for example, 7
            // items give 4 rows.
            this.memberRows = MenuTab.Items.CountNullSafe() - 3;
        }
        if (this.memberRows < 2)
        {
            this.memberRows = 2;
        }
        num += this.memberRows - 1;
        this.Scroller = new LevelTracker(this.PosX, this.PosY, this.LineWidth, this.Height, this.ColorIndex, 0, num * this.ColorIndex + 5 - this.Height, true);
    }
}
