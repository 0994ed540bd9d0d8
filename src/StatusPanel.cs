/*
 * Shows a scrollable status panel for a ClanProfile hero, laid out as five stacked sections: info,
 * stats, point allocation, rebirth perks and description. It also turns key presses and clicks
 * into requests sent through GameActionSender. OnBoundsChanged must run before anything else,
 * because it builds the label widths, static themes, wrapped description, scroller and buttons
 * that Render2, HandleInput and UpdateSlots read. ScrollOffset holds the focused section (0 to 3).
 * HandleInput changes it, ScrollToSection moves the scroller to match, and UpdateFocusedButton
 * picks which button becomes BottomOrnament. The buttons carry ids 1 to 3 and the rename dialog's
 * OK carries 4, and these ids match the cases handled in OnItemChanged.
 */
using System;
using UnityEngine;

public class StatusPanel : ChatMessage
{
    /// <summary>
    /// Pixel width of each StatusInfoLabels entry in labelTheme, so a value can be drawn just after
    /// its label. It has one slot per label and is rebuilt on every bounds change.
    /// </summary>
    private int[] labelWidths;
    /// <summary>
    /// Static, so every StatusPanel shares these themes, and they stay unset until some instance's
    /// OnBoundsChanged assigns them.
    /// </summary>
    private static TextTheme labelTheme;
    private static TextTheme valueTheme;

    public ClanProfile Hero;
    public string[] DescriptionLines;
    /// <summary>
    /// Entry i is drawn highlighted once Hero.Facing reaches i + 7, so the four entries unlock at
    /// Facing 7, 8, 9 and 10.
    /// </summary>
    private static readonly string[] rebirthPerkLabels = new[] { "TS7: HP +5%", "TS8: Phòng thủ +5%", "TS9: ST chí mạng +10%", "TS10: ST PvP +15%" };

    public Unit ConfirmButton;
    public Unit PrimaryButton;
    public Unit CancelButton;

    /// <summary>
    /// Index into the point rows (PointStatNames) and Hero.Values.
    /// </summary>
    private int selectedPointRow;
    private SelectionPanel inputDialog;
    /// <summary>
    /// Holds the FrameCounter value at the last frame step of the animated item icon, so the icon
    /// advances by elapsed frames and not once per draw.
    /// </summary>
    private int lastIconFrame;
    private int iconFrame;

    /// <summary>
    /// Serves two purposes: it is added to the content row count and the scroll range, and
    /// ExtraRows - 2 = 3 is the highest ScrollOffset the keys can reach.
    /// </summary>
    private const int ExtraRows = 5;
    /// <summary>
    /// Holds the number of rows reserved for the description. It is never below 2, so the
    /// description bubble keeps a minimum height even when there is no text.
    /// </summary>
    private int descriptionRows = 2;
    /// <summary>
    /// Holds the content row where each section starts, indexed by ScrollOffset. ScrollToSection
    /// uses it, and it overrides offsets 0 and 3 to the scroll limits.
    /// </summary>
    private int[] sectionRows = { 0, 4, 8, 21, 25, 25 };
    public StatusPanel(string title, sbyte kind, ClanProfile hero) : base(title, kind)
    {
        Hero = hero;
    }

    public void SetWrappedLinesA(string text, int width)
    {
        // Replaces DescriptionLines with valueTheme's G-style wrap of text at the given pixel
        // width. valueTheme must already be assigned by OnBoundsChanged, or this call reads an
        // unset static.
        DescriptionLines = valueTheme.WrapTextArrayG(text, width);
    }

    public void SetWrappedLinesB(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayG(text, width);
    }

    public void SetWrappedLinesC(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayG(text, width);
    }

    public void SetWrappedLinesD(string text, int width)
    {
        // Same as the G-style setters, but wraps with WrapTextArrayD.
        DescriptionLines = valueTheme.WrapTextArrayD(text, width);
    }

    public void SetWrappedLinesF(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayG(text, width);
    }

    public void SetWrappedLinesI(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayG(text, width);
    }

    public void SetWrappedLinesE(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayG(text, width);
    }

    public void SetWrappedLinesAc(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayG(text, width);
    }

    public void SetWrappedLinesG(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayG(text, width);
    }

    public void SetWrappedLinesK(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayG(text, width);
    }

    public void SetWrappedLinesL(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayG(text, width);
    }

    public void SetWrappedLinesH(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayG(text, width);
    }

    public void SetWrappedLinesS(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayG(text, width);
    }

    public override void OnBoundsChanged(int x, int y, int width, int height, int padding, int frame)
    {
        PosX = x;
        PosY = y;
        LineWidth = width;
        Height = height;
        Padding = padding;
        Frame = frame;
        // Sets ColorIndex, which is used throughout as the height of one content row in pixels:
        // the client row height plus 4 of spacing.
        ColorIndex = GameClient.RowHeight + 4;

        labelTheme = TextTheme.Preset15;
        valueTheme = TextTheme.Preset04;

        // Widths are measured here, once per bounds change, so Render2 can offset values by
        // labelWidths[i] without measuring each frame.
        labelWidths = new int[Strings.StatusInfoLabels.Length];
        for (int i = 0; i < Strings.StatusInfoLabels.Length; i++) labelWidths[i] = labelTheme.MeasureTextWidthWrap(Strings.StatusInfoLabels[i]);

        // The description is wrapped 6 pixels narrower than the panel. With no Hero it stays null,
        // and Render2 then draws no description lines.
        DescriptionLines = null; if (Hero != null) SetWrappedLinesN(Hero.Payload, width - 6);
        // The total row count feeds the scroll range. For example, with 8 info labels, 5 point
        // names and 2 description rows, rows = 8 + 3 + 5 + 5 + 2 = 23.
        int rows = Strings.StatusInfoLabels.Length + 3 + Strings.PointStatNames.Length + ExtraRows; descriptionRows = 2;
        if (DescriptionLines != null) descriptionRows = DescriptionLines.Length; if (descriptionRows < 2) descriptionRows = 2; rows += descriptionRows;
        // The scroller's maximum is the content height minus the view height. With the rows above
        // and ColorIndex 20, that is 23 * 20 + 5 - height.
        Scroller = new LevelTracker(x, y, width, height, ColorIndex, 0, rows * ColorIndex + ExtraRows - height, true);
        ScrollOffset = 0;
        // The ids 1, 2 and 3 given here are the action codes OnItemChanged switches on: add a
        // point, open the rename dialog, and send request 13.
        PrimaryButton = new Unit(Strings.AddPointsButtonLabel, 1, this); ConfirmButton = new Unit(Strings.OkButtonText, 2, this); CancelButton = new Unit(Strings.CancelButtonText, 3, this);
    }

    public void SetWrappedLinesT(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayD(text, width);
    }

    public void SetWrappedLinesQ(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayG(text, width);
    }

    public void SetWrappedLinesR(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayG(text, width);
    }

    public void SetWrappedLinesM(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayG(text, width);
    }

    public void SetWrappedLinesN(string text, int width)
    {
        // OnBoundsChanged calls this setter with Hero.Payload, so it decides how the description
        // is wrapped on layout.
        DescriptionLines = valueTheme.WrapTextArrayG(text, width);
    }

    public void SetWrappedLinesO(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayD(text, width);
    }

    public void SetWrappedLinesP(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayG(text, width);
    }

    public void SetWrappedLinesV(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayD(text, width);
    }

    public void SetWrappedLinesW(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayD(text, width);
    }

    public void SetWrappedLinesU(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayG(text, width);
    }

    public void SetWrappedLinesX(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayG(text, width);
    }

    public void SetWrappedLinesY(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayG(text, width);
    }

    public void SetWrappedLinesZ(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayD(text, width);
    }

    public void SetWrappedLinesAa(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayG(text, width);
    }

    public void SetWrappedLinesAb(string text, int width)
    {
        DescriptionLines = valueTheme.WrapTextArrayG(text, width);
    }

    public override void Render2(CustomGuiRenderer canvas)
    {
        // Clips drawing to the panel plus its padding, so content shifted by the scroll offset
        // does not draw outside the panel.
        canvas.SetClipRect(PosX - Padding, PosY - 2, LineWidth + Padding * 2, Height + 2);
        canvas.EndFrame();
        canvas.PlaceholderPaint(PosX - Padding, PosY - 2, LineWidth + Padding * 2, Height + 2);
        // Shifts all following drawing up by the scroller's target level. Every y below is
        // therefore in content coordinates, starting at PosY.
        canvas.AddOffsetToggle(0, -Scroller.TargetLevel);
        int y = PosY; int x = PosX + 2;
        // Each DrawBubble call frames one section and is highlighted only when ScrollOffset equals
        // that section's index (0 to 3). The perk bubble at the end always passes false.
        DrawBubble(canvas, 3, -1, 0, ColorIndex * 4, y, ScrollOffset == 0);
        canvas.DrawHolderScaled(FrameRenderer.FillSprite28, 0, 0, 51, 20, 0, PosX + LineWidth / 2 - 51, y + 1, 0); canvas.DrawHolderScaled(FrameRenderer.FillSprite28, 0, 0, 51, 20, 2, PosX + LineWidth / 2, y + 1, 0);
        TextTheme.Preset06.DrawTextBlock(canvas, Strings.InfoSectionTitle, x + LineWidth / 2, y + 3, 2); y += ColorIndex + 2;
        for (int i = 0; i < 3; i++, y += ColorIndex)
        {
            // The first three info rows draw the hero's Title, then its Text, then, in row 2 only,
            // the item icon after the label.
            labelTheme.DrawTextBlock(canvas, Strings.StatusInfoLabels[i], x, y, 0); if (i == 0) valueTheme.DrawTextBlock(canvas, Hero.Title, x + labelWidths[i], y, 0); if (i == 1) valueTheme.DrawTextBlock(canvas, Hero.Text, x + labelWidths[i], y, 0); if (i != 2) continue;
            SeriesAverager icon = PotionItem.LoadIconById(Hero.ItemId);
            // The icon's Average is computed on first use and taken as a frame count. With 1 or
            // fewer frames the icon is drawn still. Otherwise it waits more than 3 frames between
            // steps, or more than 15 on the last frame, so the loop pauses at its end before
            // wrapping to frame 0. Frames are square tiles of size Count stacked vertically in
            // Series.
            if (icon != null && icon.Series != null) { if (icon.Average == -1) icon.ExamineAverage(); if (icon.Average <= 1) { canvas.DrawSpriteScaled(icon.Series, x + labelWidths[i] + 11, y + 4, 3); } else { int delay = (iconFrame < icon.Average - 1) ? 3 : 15; if (TrigLookup.AbsoluteValueC(GameClient.FrameCounter - lastIconFrame) > delay) { iconFrame++; if (iconFrame >= icon.Average) { iconFrame = 0; } lastIconFrame = GameClient.FrameCounter; } canvas.DrawHolderScaled(icon.Series, 0, iconFrame * icon.Count, icon.Count, icon.Count, 0, x + labelWidths[i] + 11, y + 4, 3); } } }
        DrawBubble(canvas, 0, -1, 0, ColorIndex * 5, y, ScrollOffset == 1);
        canvas.DrawHolderScaled(FrameRenderer.FillSprite28, 0, 20, 51, 20, 0, PosX + LineWidth / 2 - 51, y + 1, 0); canvas.DrawHolderScaled(FrameRenderer.FillSprite28, 0, 20, 51, 20, 2, PosX + LineWidth / 2, y + 1, 0);
        TextTheme.Preset06.DrawTextBlock(canvas, Strings.StatsSectionHeader, x + LineWidth / 2, y + 3, 2); y += ColorIndex + 2;
        // The level-up animation only shows when Flags is positive and TradeLimit is 0. Its frame
        // set loads lazily once, and the frame is FrameCounter / 3 modulo the column count.
        if (Hero.Flags > 0 && Actor.TradeLimit == 0) { if (FrameRenderer.TextureFrame31 == null) FrameRenderer.TextureFrame31 = ContentLoader.LoadFrameSet("/interface/clanlevelup.png", 12, 12); FrameRenderer.TextureFrame31.DrawTile(GameClient.FrameCounter / 3 % FrameRenderer.TextureFrame31.Columns, x + LineWidth / 5 * 2 - 8, y + 5, 0, 3, canvas); }
        for (int i = 3; i < 7; i++, y += ColorIndex)
        {
            // Rows 3 to 6 each pair a left value at the label width with a right column at two
            // fifths of the width. Row 3 shows the ready-to-level-up text in place of Power/Range
            // only when Flags == 2 and TradeLimit is 0.
            labelTheme.DrawTextBlock(canvas, Strings.StatusInfoLabels[i], x, y, 0); switch (i) { case 3: if (Hero.Flags == 2 && Actor.TradeLimit == 0) { valueTheme.DrawTextBlock(canvas, Strings.ReadyToLevelUpText, x + LineWidth / 5 * 2, y, 0); } else { labelTheme.DrawTextBlock(canvas, Strings.PowerPrefix, x + LineWidth / 5 * 2, y, 0); int powerLabelWidth = labelTheme.MeasureTextWidthWrap(Strings.PowerPrefix); valueTheme.DrawTextBlock(canvas, Hero.Power.ToString() + "/" + Hero.Range.ToString(), x + LineWidth / 5 * 2 + powerLabelWidth, y, 0); } valueTheme.DrawTextBlock(canvas, Hero.Rank.ToString() ?? "", x + labelWidths[i], y, 0); break; case 4: valueTheme.DrawTextBlock(canvas, Hero.Slot.ToString() + "/" + Hero.Tier.ToString(), x + labelWidths[i], y, 0); labelTheme.DrawTextBlock(canvas, Strings.HealthPrefix, x + LineWidth / 5 * 2, y, 0); int healthLabelWidth = labelTheme.MeasureTextWidthWrap(Strings.HealthPrefix); valueTheme.DrawTextBlock(canvas, Hero.Health.ToString() ?? "", x + LineWidth / 5 * 2 + healthLabelWidth, y, 0); break; case 5: labelTheme.DrawTextBlock(canvas, Strings.RebirthsPrefix, x + LineWidth / 5 * 2, y, 0); int facingLabelWidth = labelTheme.MeasureTextWidthWrap(Strings.RebirthsPrefix); valueTheme.DrawTextBlock(canvas, Hero.Facing.ToString() ?? "", x + LineWidth / 5 * 2 + facingLabelWidth, y, 0); valueTheme.DrawTextBlock(canvas, Hero.Cooldown.ToString() ?? "", x + labelWidths[i], y, 0); break; case 6: valueTheme.DrawTextBlock(canvas, Hero.Durability.ToString() ?? "", x + labelWidths[i], y, 0); labelTheme.DrawTextBlock(canvas, Strings.SpeedLabel + ": ", x + LineWidth / 5 * 2, y, 0); int speedLabelWidth = labelTheme.MeasureTextWidthWrap(Strings.SpeedLabel + ": "); valueTheme.DrawTextBlock(canvas, Hero.Speed.ToString() ?? "", x + LineWidth / 5 * 2 + speedLabelWidth, y, 0); break; } }
        DrawBubble(canvas, 0, -1, 0, ColorIndex * (Strings.PointStatNames.Length + 1), y, ScrollOffset == 2);
        canvas.DrawHolderScaled(FrameRenderer.FillSprite28, 0, 20, 51, 20, 0, PosX + LineWidth / 2 - 51, y + 1, 0); canvas.DrawHolderScaled(FrameRenderer.FillSprite28, 0, 20, 51, 20, 2, PosX + LineWidth / 2, y + 1, 0);
        TextTheme.Preset06.DrawTextBlock(canvas, Strings.PointsSectionTitle, x + LineWidth / 2, y + 3, 2);
        // pointsIcon selects the second 12-pixel tile of FillSprite29 for the row markers whenever
        // unspent points (Ammo) exist.
        int pointsIcon = 0; if (Hero.Ammo > 0) { TextTheme.Preset11.DrawTextBlock(canvas, "+" + Hero.Ammo.ToString(), x + LineWidth - 2, y + 3, 1); pointsIcon = 1; }
        y += ColorIndex + 2;
        for (int i = 0; i < Strings.PointStatNames.Length; i++, y += ColorIndex)
        {
            labelTheme.DrawTextBlock(canvas, Strings.PointStatNames[i], x + 55, y, 1); GameScreen3.DrawItemSlot(canvas, 103, Hero.Values[i], Hero.Capacity, x + 59, y + 1, 0, 10, LineWidth - 80, 0, false, 0, false, 0, 1L);
            // The selected row's marker blinks by drawing tile 0 over it on 3 of every 10 frames
            // (FrameCounter % 10 of 7, 8 or 9), and only while the points section has focus.
            if (Actor.TradeLimit == 0) { canvas.DrawHolderScaled(FrameRenderer.FillSprite29, 0, pointsIcon * 12, 12, 12, 0, x + LineWidth - 10, y + 6, 3); if (ScrollOffset == 2 && GameClient.FrameCounter % 10 > 6 && i == selectedPointRow) { canvas.DrawHolderScaled(FrameRenderer.FillSprite29, 0, 0, 12, 12, 0, x + LineWidth - 10, y + 6, 3); } }
        }
        DrawBubble(canvas, 0, -1, 0, ColorIndex * 5, y, false); canvas.DrawHolderScaled(FrameRenderer.FillSprite28, 0, 20, 51, 20, 0, PosX + LineWidth / 2 - 51, y + 1, 0); canvas.DrawHolderScaled(FrameRenderer.FillSprite28, 0, 20, 51, 20, 2, PosX + LineWidth / 2, y + 1, 0);
        TextTheme.Preset06.DrawTextBlock(canvas, "Đặc quyền Trùng Sinh", x + LineWidth / 2, y + 3, 2); y += ColorIndex + 2;
        // Each perk label is drawn in Preset14 when unlocked and in Preset12 otherwise.
        for (int i = 0; i < rebirthPerkLabels.Length; i++, y += ColorIndex) { (Hero.Facing >= i + 7 ? TextTheme.Preset14 : TextTheme.Preset12).DrawTextBlock(canvas, rebirthPerkLabels[i], x + 6, y, 0); }
        DrawBubble(canvas, 1, -1, 0, ColorIndex * (descriptionRows + 1), y, ScrollOffset == 3);
        canvas.DrawHolderScaled(FrameRenderer.FillSprite28, 0, 40, 51, 20, 0, PosX + LineWidth / 2 - 51, y + 1, 0); canvas.DrawHolderScaled(FrameRenderer.FillSprite28, 0, 40, 51, 20, 2, PosX + LineWidth / 2, y + 1, 0);
        // Index 7 is read here, so StatusInfoLabels needs at least 8 entries.
        TextTheme.Preset06.DrawTextBlock(canvas, Strings.StatusInfoLabels[7], x + LineWidth / 2, y + 3, 2); y += ColorIndex + 3;
        if (DescriptionLines != null) { for (int i = 0; i < DescriptionLines.Length; i++, y += ColorIndex) { valueTheme.DrawTextBlock(canvas, DescriptionLines[i], x + 2, y, 0); } }
        // Releases the clip and offset before base.Render2 runs, so the base drawing is neither
        // scrolled nor clipped.
        CustomGuiRenderer.Release(canvas);
        canvas.BeginFrame();
        base.Render2(canvas);
    }

    public override void HandleInput()
    {
        int previous = ScrollOffset;
        // While the points section has focus and points can be spent, up and down (key buffer
        // slots 2 and 8) move the selected point row first. Only at the first or last row do they
        // leave the section, calling ScrollToSection directly.
        if (ScrollOffset == 2 && Actor.TradeLimit == 0 && Hero.Ammo > 0)
        { if (GameClient.KeyDownBuffer[2]) { GameClient.ClearKeyDown(2); if (selectedPointRow > 0) selectedPointRow--; else { ScrollOffset--; ScrollToSection(); } } else if (GameClient.KeyDownBuffer[8]) { GameClient.ClearKeyDown(8); if (selectedPointRow < Strings.PointStatNames.Length - 1) selectedPointRow++; else { ScrollOffset++; ScrollToSection(); } } }
        else
        {
            // Outside the points section, the keys step ScrollOffset between 0 and ExtraRows - 2 =
            // 3 and clear the key so it is handled once.
            if (GameClient.KeyDownBuffer[2]) { GameClient.ClearKeyDown(2); if (ScrollOffset > 0) ScrollOffset--; }
            else if (GameClient.KeyDownBuffer[8]) { GameClient.ClearKeyDown(8); if (ScrollOffset < ExtraRows - 2) { ScrollOffset++; } }
            if (previous != ScrollOffset)
            {
                ScrollToSection();
            }
        }
        if (previous != ScrollOffset)
        {
            // The focused button is cleared first, so a section with no qualifying button ends up
            // showing none.
            BottomOrnament = null; UpdateFocusedButton();
        }
        base.HandleInput();
    }

    public override void Initialize()
    {
        Scroller.GlideTowardTargetFast();
    }

    public override void UpdateSlots()
    {
        Scroller.TickPrimary();
        // Click handling only runs for a click inside the panel. The scroller still ticks every
        // call.
        if (!GameClient.IsPointerClicked || !GameClient.IsMouseInArea(PosX, PosY, LineWidth, Height)) return;
        // The description hit area starts this many rows down. For example, with 8 labels and 5
        // point names that is 8 + 1 + 5 + 1 + 5 = 20 rows.
        int top = (Strings.StatusInfoLabels.Length + 1 + Strings.PointStatNames.Length + 1 + 5) * ColorIndex;
        // Each hit test converts a content row to screen y by subtracting the scroll level and
        // adding PosY. A handled click clears IsPointerClicked so it is not handled again.
        if (GameClient.IsMouseHeldInArea(PosX, top - Scroller.TargetLevel + PosY, LineWidth, (descriptionRows + 1) * ColorIndex)) { if (Actor.TradeLimit == 0 || Actor.TradeLimit == 1) { ConfirmButton.Engage(); GameClient.IsPointerClicked = false; } }
        top = 4 * ColorIndex;
        // The stats area starts at row 4 and spans 5 rows. Here the check reads the player's own
        // hero flags, not Hero.
        if (GameClient.IsMouseHeldInArea(PosX, top - Scroller.TargetLevel + PosY, LineWidth, 5 * ColorIndex) && Actor.TradeLimit == 0 && GameScreen.Player.Hero.Flags > 0) { CancelButton.Engage(); GameClient.IsPointerClicked = false; }
        top = (Strings.StatusInfoLabels.Length + 2) * ColorIndex;
        if (GameClient.IsMouseHeldInArea(PosX, top - Scroller.TargetLevel + PosY, LineWidth, Strings.PointStatNames.Length * ColorIndex) && GameScreen.Player.Hero.Ammo > 0 && Actor.TradeLimit == 0)
        {
            // The clicked row comes from the pointer's distance below the area top, divided by the
            // row height. With ColorIndex 20, a click 45 pixels below the top gives row 2.
            // Out-of-range rows send nothing.
            int row = (GameClient.MouseY - (top - Scroller.TargetLevel + PosY)) / ColorIndex; if (row >= 0 && row < Strings.PointStatNames.Length) { GameActionSender.GetInstance().SendTypedStringItemB(6, "", 1, (sbyte)row); }
            GameClient.IsPointerClicked = false;
        }
    }

    public override void OnItemChanged(int action, int index)
    {
        switch (action)
        {
            // Sends request 6 with the row chosen by the keyboard, whereas a click in UpdateSlots
            // sends the clicked row.
            case 1: GameActionSender.GetInstance().SendTypedStringItemB(6, "", 1, (sbyte)selectedPointRow); break;
            // Keeps the dialog in inputDialog because case 4, fired by its OK unit, reads the
            // typed text from it. Case 4 therefore needs case 2 to have run first.
            case 2: inputDialog = new SelectionPanel(); inputDialog.ShowTextMessage(Strings.EnterNewNamePrompt, new Unit(Strings.OkButtonText, 4, this), false, Strings.TypeHereHint); GameClient.SetOverlayDialog(inputDialog); break;
            case 3: GameActionSender.GetInstance().SendTypedStringItemB(13, "", 0, 0); break;
            case 4:
                string text = inputDialog.InputField.GetText();
                // Empty text sends nothing, but the overlay is closed either way.
                if (text.Length > 0) { GameActionSender.GetInstance().SendTypedStringItemB(5, text, 0, 0); }
                GameClient.ClearOverlayState();
                break;
        }
    }

    private void ScrollToSection()
    {
        // Puts a section's first row a quarter of the view below the top. For example, offset 2
        // with ColorIndex 20 and Height 200 gives 8 * 20 - 50 = 110. Offsets outside the table
        // fall back to 0.
        int target = 0; if (ScrollOffset >= 0 && ScrollOffset < sectionRows.Length) target = sectionRows[ScrollOffset] * ColorIndex - Height / 4;
        // The first section always scrolls fully to the top, and the last (the description) to the
        // scroller's maximum.
        if (ScrollOffset == 0) target = 0; if (ScrollOffset == 3) target = Scroller.MaxLevel; Scroller.SetLevelCeilingClamp(target);
    }

    private void UpdateFocusedButton()
    {
        // These conditions match those that enable the same actions in HandleInput and
        // UpdateSlots. Any other section, or a failed condition, leaves BottomOrnament null.
        if (ScrollOffset == 2 && GameScreen.Player.Hero.Ammo > 0 && Actor.TradeLimit == 0)
        { BottomOrnament = PrimaryButton; return; }
        if (ScrollOffset == 1 && GameScreen.Player.Hero.Flags > 0 && Actor.TradeLimit == 0)
        { BottomOrnament = CancelButton; return; }
        if (ScrollOffset == 3) if (Actor.TradeLimit == 0 || Actor.TradeLimit == 1)
            { BottomOrnament = ConfirmButton; }
    }
}
