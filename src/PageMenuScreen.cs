/// <summary>
/// Builds and runs a small settings panel with four rows: an attack-mode choice, a grid of
/// qualifying learned skills that can each be switched on or off, an on/off toggle, and a confirm
/// button. OpenStagePage must run first, since it sizes the panel, fills the shared ItemRows table
/// and seeds the toggle from the actor. Each frame, Initialize routes keyboard input through
/// HandleInput and StepQuestCursor and pointer clicks through UpdateSlots. These all edit
/// optionIndex, itemCursor, the ItemRows flags and toggleState, and Render2 draws from those same
/// fields. When OnItemChanged receives event 9, the id the confirm button was built with, it writes
/// the choices to Actor, marks the panel closing and sends the item list.
/// </summary>
public class PageMenuScreen : MessageWindow
{
    /// <summary>
    /// Vertical step between rows, set to 28 in OpenStagePage; Render2 and UpdateSlots both derive
    /// row and icon positions from it, so changing it moves drawing and hit areas together.
    /// </summary>
    private int lineHeight;
    /// <summary>
    /// Index into Strings.AttackModeNames; keyboard stepping clamps it at both ends, while a click
    /// wraps it back to 0.
    /// </summary>
    private int optionIndex;
    /// <summary>
    /// Either 0 or 1, flipped by keyboard or click and written to Actor.LastRoutine on confirm.
    /// </summary>
    private int toggleState;
    /// <summary>
    /// One pair per listed skill: [0] is the skill id passed to FindSkillByKeyIndex, [1] is its
    /// on/off flag (1 means on). Being static, it is shared by all instances and rebuilt by each
    /// OpenStagePage.
    /// </summary>
    public static short[][] ItemRows;
    /// <summary>
    /// Pixel width of the attack-mode label, measured once so the mode name can be drawn right
    /// after it.
    /// </summary>
    private int firstLabelWidth;
    private int secondLabelWidth;
    /// <summary>
    /// Index of the highlighted skill in ItemRows, kept within its bounds when stepped.
    /// </summary>
    private int itemCursor;
    private Unit confirmButton;

    /// <summary>
    /// Resets the panel and lays it out for the actor's current skills; it must run before the
    /// panel is updated or drawn, because Render2 and the input handlers use the sizes and ItemRows
    /// set here.
    /// </summary>
    public void OpenStagePage()
    {
        TextRenderer = TextTheme.Preset06;
        ResetState();
        Children = new ObjectList();
        // Event id 9 given here is the one OnItemChanged acts on.
        confirmButton = new Unit(Strings.ConfirmButtonText, 9, this);
        Children.PushBack(confirmButton);
        panelWidth = InputRouter.ScaledWidth;
        // Width follows the scaled screen width but is capped, so a 300-wide screen still gives a
        // 180-wide panel.
        if (panelWidth > 180)
        {
            panelWidth = 180;
        }
        MaxWidth = panelWidth;
        frameDrawWidth = 5;
        lineHeight = 28;
        RowHeight = 24;
        panelHeight = 160;
        int count = 0;
        short[] skillIds = new short[10];
        // Collects ids of learned moves with RequiredLevel at least 0 and Level5 equal to 2 into a
        // ten-slot buffer; count ends as the number collected.
        for (int i = 0; i < Actor.LearnedMoves.CountNullSafe(); i++)
        {
            SkillInfo skill = (SkillInfo)Actor.LearnedMoves.LookupAt(i);
            if (skill.RequiredLevel >= 0 && skill.Level5 == 2)
            {
                skillIds[count] = skill.ItemId2;
                count++;
            }
        }
        ItemRows = null;
        if (count > 0)
        {
            // Every listed skill starts enabled (flag 1). The array is filled only when at least
            // one skill qualifies, and is left null otherwise.
            ItemRows = new short[count][];
            for (int i = 0; i < ItemRows.Length; i++)
            {
                ItemRows[i] = new short[2];
                ItemRows[i][0] = skillIds[i];
                ItemRows[i][1] = 1;
            }
        }
        // Four or more skills need a second icon row, so the panel grows by one lineHeight, from
        // 160 to 188; it grows by a single row for any count above 3.
        if (count > 3)
        {
            panelHeight += lineHeight;
        }
        // The left edge sits half the panel width left of ViewportWidth, and the top sits half the
        // height plus 5 above ViewportHeight.
        panelLeft = InputRouter.ViewportWidth - panelWidth / 2;
        panelTop = InputRouter.ViewportHeight - panelHeight / 2 - 5;
        itemCursor = 0;
        // Seeds the toggle from the value OnItemChanged last saved, so reopening shows the last
        // confirmed setting.
        toggleState = Actor.LastRoutine;
        firstLabelWidth = TextRenderer.MeasureTextWidthWrap(Strings.AttackModeLabel);
        secondLabelWidth = TextRenderer.MeasureTextWidthWrap(Strings.SkillsPrefix);
        LayoutButtonRow(-2, false);
    }

    /// <summary>
    /// Applies a left or right step (delta -1 or 1 from HandleInput) to the row selectedIndex
    /// marks: row 0 moves the attack mode, row 1 moves the skill cursor, row 2 flips the toggle
    /// regardless of delta, and row 3 ignores it.
    /// </summary>
    public void StepQuestCursor(int delta)
    {
        if (selectedIndex == 0)
        {
            optionIndex += delta;
            if (optionIndex < 0)
            {
                optionIndex = 0;
            }
            if (optionIndex >= Strings.AttackModeNames.Length)
            {
                optionIndex = Strings.AttackModeNames.Length - 1;
            }
            string tooltip = Strings.AttackModeTooltips[optionIndex];
            // Mode 1's tooltip gets the name of the actor's first learned move appended, when
            // there is one.
            if (optionIndex == 1)
            {
                SkillInfo skill = (SkillInfo)Actor.LearnedMoves.LookupAt(0);
                if (skill != null)
                {
                    tooltip += skill.ItemName;
                }
            }
            ShowTooltip(tooltip);
            return;
        }
        if (selectedIndex == 1)
        {
            // With no listed skills the cursor stays where it is.
            if (ItemRows != null)
            {
                itemCursor += delta;
                if (itemCursor < 0)
                {
                    itemCursor = 0;
                }
                if (itemCursor >= ItemRows.Length)
                {
                    itemCursor = ItemRows.Length - 1;
                }
            }
        }
        else if (selectedIndex == 2)
        {
            if (toggleState == 0)
            {
                toggleState = 1;
            }
            else
            {
                toggleState = 0;
            }
            ShowTooltip(Strings.SettingChangedNotice);
        }
    }

    public override void Render2(CustomGuiRenderer canvas)
    {
        GameClient.ResetCanvasTransform(canvas);
        int y = panelTop;
        int textX = panelLeft + 15;
        DrawFrame(canvas, InputRouter.ViewportWidth - frameDrawWidth / 2, y, frameDrawWidth, panelHeight, MaxWidth, FrameRenderer.DefaultFrame);
        canvas.SetClipRect(InputRouter.ViewportWidth - frameDrawWidth / 2, 0, frameDrawWidth, InputRouter.ScaledHeight);
        canvas.EndFrame();
        canvas.PlaceholderPaint(InputRouter.ViewportWidth - frameDrawWidth / 2, 0, frameDrawWidth, InputRouter.ScaledHeight);
        y += 12;
        canvas.SetColorFromInt(ColorPrimary);
        canvas.DrawPlainRect(panelLeft + 10, y, panelWidth - 20, 16, 4, 4);
        y += 3;
        FrameRenderer.DrawSurround(canvas, Strings.MainMenuTitle, panelLeft + panelWidth / 2, y, 2, 6, 5);
        int extraRows = 0;
        // Number of icon rows beyond the first, three icons per row: 1–3 skills give 0, 4–6 give
        // 1, 7 gives 2.
        extraRows = ItemRows != null ? (ItemRows.Length - 1) / 3 : 0;
        y += lineHeight;
        if (GameClient.CanUseFullFeatures() && selectedIndex < 3)
        {
            int highlightHeight = lineHeight;
            // Band starts lineHeight / 4 + 1 = 8 pixels above the text line, so row 1's band
            // begins at y - 8 + 28.
            int highlightY = y - lineHeight / 4 - 1 + selectedIndex * lineHeight;
            if (selectedIndex == 1)
            {
                highlightHeight = lineHeight * (extraRows + 1);
            }
            // The toggle row is pushed down by the extra icon rows; with 5 skills its band starts
            // at y - 8 + (2 + 1) * 28 = y + 76.
            if (selectedIndex == 2)
            {
                highlightY = y - lineHeight / 4 - 1 + (selectedIndex + extraRows) * lineHeight;
            }
            DrawBackground(canvas, panelLeft, highlightY, panelWidth, highlightHeight);
        }
        TextTheme.Preset10.DrawTextBlock(canvas, Strings.AttackModeLabel, textX, y, 0);
        FrameRenderer.DrawDoubleTile(canvas, " " + Strings.AttackModeNames[optionIndex], textX + firstLabelWidth, y, 0, 0, 7);
        y += lineHeight;
        TextTheme.Preset10.DrawTextBlock(canvas, Strings.SkillsPrefix, textX, y, 0);
        if (ItemRows == null)
        {
            TextTheme.Preset16.DrawTextBlock(canvas, " " + Strings.NoneValueText, textX + secondLabelWidth, y, 0);
        }
        else
        {
            for (int i = 0; i < ItemRows.Length; i++)
            {
                SkillInfo skill = SkillInfo.FindSkillByKeyIndex(ItemRows[i][0]);
                // Icons sit in columns 32 pixels apart (RowHeight + 8), with i % 3 picking the
                // column and i / 3 the row; i = 4 lands in column 1 of the second row.
                int iconX = textX + secondLabelWidth + RowHeight / 2 + (RowHeight + 8) * (i % 3);
                int iconY = y + RowHeight / 4 + i / 3 * lineHeight;
                // The skill under the cursor gets a white outline with a black one just inside it.
                if (selectedIndex == 1 && itemCursor == i)
                {
                    canvas.SetColorFromInt(16777215);
                    canvas.DrawBoxOutline(iconX - lineHeight / 2 - 1, iconY - lineHeight / 2 - 1, lineHeight + 1, lineHeight);
                    canvas.SetColorFromInt(0);
                    canvas.DrawBoxOutline(iconX - lineHeight / 2, iconY - lineHeight / 2, lineHeight - 2 + 1, lineHeight - 2);
                }
                SkillInfo.ShowHitEffect(canvas, iconX, iconY, skill.ImageId, skill.Bonus);
                // Skills switched off get an extra tile drawn over their icon.
                if (ItemRows[i][1] == 0)
                {
                    FrameRenderer.TextureFrame20.DrawTile(0, iconX, iconY, 0, 3, canvas);
                }
            }
        }
        // Skips every icon row so the toggle line matches the highlight position computed above.
        y += lineHeight * (extraRows + 1);
        canvas.DrawSpriteScaled(FrameRenderer.FillSprite12, textX + 5, y + 5, 3);
        if (toggleState == 1)
        {
            FrameRenderer.TextureFrame09.DrawTile(2, textX + 5, y + 5, 0, 3, canvas);
        }
        TextTheme.Preset10.DrawTextBlock(canvas, Strings.AutoConfirmLabel, textX + 15, y, 0);
        DrawTooltip(canvas);
        // Children, including the confirm button, are drawn after the panel so they sit on top.
        if (Children != null)
        {
            for (int i = 0; i < Children.CountNullSafe(); i++)
            {
                Unit child = (Unit)Children.LookupAt(i);
                child.Render(canvas, child.X, child.Y);
            }
        }
        canvas.BeginFrame();
    }

    public PageMenuScreen()
    {
    }

    /// <summary>
    /// Per-frame update: while closing, only the close animation runs. Otherwise keyboard input is
    /// read only when CanUseFullFeatures is true, pointer clicks are always checked through
    /// UpdateSlots, and the confirm button shows hovered exactly when row 3 is selected.
    /// </summary>
    public override void Initialize()
    {
        TickTooltip();
        if (IsClosing)
        {
            AnimateClose();
            return;
        }
        AnimateScroll();
        if (GameClient.CanUseFullFeatures())
        {
            HandleInput();
        }
        UpdateSlots();
        if (GameClient.CanUseFullFeatures())
        {
            if (selectedIndex == 3)
            {
                confirmButton.IsHovered = true;
            }
            else
            {
                confirmButton.IsHovered = false;
            }
        }
    }

    /// <summary>
    /// Handles at most one direction key or key 5 per call, in a fixed order, clearing the key so
    /// it is not seen again. Keys 1 and 3 move selectedIndex within 0 to 3; keys 0 and 2 send -1
    /// and 1 to StepQuestCursor.
    /// </summary>
    public override void HandleInput()
    {
        if (GameClient.CheckDirectionKey(1))
        {
            if (selectedIndex > 0)
            {
                selectedIndex--;
            }
            GameClient.ClearKeyGroupAlt(1);
        }
        else if (GameClient.CheckDirectionKey(3))
        {
            if (selectedIndex < 3)
            {
                selectedIndex++;
            }
            GameClient.ClearKeyGroupAlt(3);
        }
        else if (GameClient.CheckDirectionKey(0))
        {
            StepQuestCursor(-1);
            GameClient.ClearKeyGroupAlt(0);
        }
        else if (GameClient.CheckDirectionKey(2))
        {
            StepQuestCursor(1);
            GameClient.ClearKeyGroupAlt(2);
        }
        else if (GameClient.KeyDownBuffer[5])
        {
            GameClient.ClearKeyDown(5);
            // Key 5 on the skill row flips the highlighted skill's flag.
            if (selectedIndex == 1)
            {
                if (ItemRows != null)
                {
                    if (ItemRows[itemCursor][1] == 0)
                    {
                        ItemRows[itemCursor][1] = 1;
                    }
                    else
                    {
                        ItemRows[itemCursor][1] = 0;
                    }
                    SkillInfo skill = SkillInfo.FindSkillByKeyIndex(ItemRows[itemCursor][0]);
                    if (skill != null)
                    {
                        // Tooltip index is 3 plus the new flag: 3 after switching off, 4 after
                        // switching on.
                        ShowTooltip(Strings.AttackModeTooltips[3 + ItemRows[itemCursor][1]] + skill.ItemName);
                    }
                }
            }
            else if (selectedIndex == 3 && Children != null && SelectedIndex < Children.CountNullSafe())
            {
                ((Unit)Children.LookupAt(SelectedIndex)).Engage();
            }
        }
        // Runs on every call, whichever key was handled above.
        HandleMenuInput2();
    }

    /// <summary>
    /// Hit-tests a pointer click against the rows using the same lineHeight steps as Render2, and
    /// consumes the click by clearing IsPointerClicked when it lands on a row.
    /// </summary>
    public override void UpdateSlots()
    {
        int y = panelTop;
        int textX = panelLeft + 15;
        // Click area starts at panelTop + 15 + 24 - 6 = panelTop + 33 with the values from
        // OpenStagePage.
        y += 15 + RowHeight - RowHeight / 4;
        if (GameClient.IsPointerClicked)
        {
            int itemsHeight;
            if (GameClient.IsMouseInArea(textX + 10, y, panelWidth, lineHeight))
            {
                // A click on the attack-mode row cycles forward and wraps to 0 after the last
                // mode.
                optionIndex++;
                if (optionIndex >= Strings.AttackModeNames.Length)
                {
                    optionIndex = 0;
                }
                string tooltip = Strings.AttackModeTooltips[optionIndex];
                GameClient.IsPointerClicked = false;
                if (optionIndex == 1)
                {
                    SkillInfo skill = (SkillInfo)Actor.LearnedMoves.LookupAt(0);
                    if (skill != null)
                    {
                        tooltip += skill.ItemName;
                    }
                }
                ShowTooltip(tooltip);
            }
            // Height of the skill area: with 5 skills, ((5 - 1) / 3 + 1) * 28 = 56.
            itemsHeight = ((ItemRows != null ? (ItemRows.Length - 1) / 3 : 0) + 1) * lineHeight;
            if (GameClient.IsMouseInArea(textX + 10, y + lineHeight, panelWidth, itemsHeight) && ItemRows != null)
            {
                for (int i = 0; i < ItemRows.Length; i++)
                {
                    // Each icon's hit box is lineHeight + 8 wide and one row tall, on the same
                    // 32-pixel column grid.
                    int iconX = textX + secondLabelWidth + (RowHeight + 8) * (i % 3);
                    int iconY = y + lineHeight - RowHeight / 4 + i / 3 * lineHeight;
                    if (GameClient.IsMouseInArea(iconX - 4, iconY, lineHeight + 8, lineHeight))
                    {
                        if (ItemRows[i][1] == 0)
                        {
                            ItemRows[i][1] = 1;
                        }
                        else
                        {
                            ItemRows[i][1] = 0;
                        }
                        SkillInfo skill = SkillInfo.FindSkillByKeyIndex(ItemRows[i][0]);
                        if (skill != null)
                        {
                            ShowTooltip(Strings.AttackModeTooltips[3 + ItemRows[i][1]] + skill.ItemName);
                        }
                    }
                }
                // The click is consumed whenever it falls in the skill area, even between icons.
                GameClient.IsPointerClicked = false;
            }
            // The toggle row's hit area lies directly below the skill area.
            if (GameClient.IsMouseInArea(textX, y + lineHeight + itemsHeight, panelWidth, lineHeight))
            {
                if (toggleState == 0)
                {
                    toggleState = 1;
                }
                else
                {
                    toggleState = 0;
                }
                ShowTooltip(Strings.SettingChangedNotice);
                GameClient.IsPointerClicked = false;
            }
        }
        base.UpdateSlots();
    }

    /// <summary>
    /// Fills the highlight band in ColorSecondary, inset by Padding on both sides.
    /// </summary>
    public override void DrawBackground(CustomGuiRenderer canvas, int x, int y, int width, int height)
    {
        canvas.SetColorFromInt(ColorSecondary);
        canvas.DrawRect(x + Padding, y, width - Padding * 2, height);
    }

    /// <summary>
    /// Commits the panel's choices to Actor when event 9 arrives; other event ids are ignored.
    /// </summary>
    public override void OnItemChanged(int eventId, int index)
    {
        if (eventId != 9)
        {
            return;
        }
        IsClosing = true;
        // Mode 0 sets attack state 1 and mode 1 sets state 2. Attempts is switched between 1 and 2
        // only when it holds the other value, so any other value is kept. Any other mode sets both
        // fields to -1.
        if (optionIndex == 0)
        {
            Actor.AttackStateOn = 1;
            if (Actor.Attempts == 2)
            {
                Actor.Attempts = 1;
            }
        }
        else if (optionIndex == 1)
        {
            Actor.AttackStateOn = 2;
            if (Actor.Attempts == 1)
            {
                Actor.Attempts = 2;
            }
        }
        else
        {
            Actor.AttackStateOn = -1;
            Actor.Attempts = -1;
        }
        // RoutineState becomes 1 if any skill is switched on, else 0; with no listed skills it is
        // left unchanged.
        if (ItemRows != null)
        {
            Actor.RoutineState = 0;
            for (int i = 0; i < ItemRows.Length; i++)
            {
                if (ItemRows[i][1] == 1)
                {
                    Actor.RoutineState = 1;
                }
            }
        }
        Actor.LastRoutine = (sbyte)toggleState;
        // Sent only after every Actor field above has been updated.
        GameClient.Session.SendItemList();
    }
}
