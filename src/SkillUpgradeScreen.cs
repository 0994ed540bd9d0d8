/// <summary>
/// Shows a scrollable list of the actor's learned moves that pass a level filter, each row drawn
/// with its icon, name and bonus, beside two item slots and a fixed success-rate line. The
/// constructor sizes and centres the panel, fills the list, builds the scroll camera, buttons and
/// slot positions, and only then sizes the shared slot array from those positions. Keyboard and
/// pointer input change SelectedIndex, and every change ends in StepBack, which bounds the index
/// and restarts the name marquee. The action button sends the selected skill's id, the second
/// button sends the item in slot 0, and ProcessUpgrades copies the bonus values for that slot's
/// item back into its list row.
/// </summary>
public class SkillUpgradeScreen : AutoUpgradePanel
{
    public static SkillUpgradeScreen Instance;

    public void DrawSelectionFrame(CustomGuiRenderer canvas)
    {
        // Drawn in the list's scrolled space set up by DrawLowerPanel, so row n's frame starts at
        // n * RowHeight + 2 and, with RowHeight 34, is 30 pixels tall; the second rect is a
        // one-pixel line on the right edge.
        canvas.SetColorFromInt(14729352);
        canvas.DrawRect(RowPadding + 2, SelectedIndex * RowHeight + 2, BorderWidth - 3, RowHeight - 4);
        canvas.DrawRect(RowPadding + BorderWidth - 1, SelectedIndex * RowHeight + 3, 1, RowHeight - 5);
    }

    public void ResetSlotsOnLayout()
    {
        // The array lives on AutoUpgradePanel and is shared, so it is replaced with a fresh, empty
        // array. Its length follows Waypoints, so this must run after Waypoints is built: two
        // slots here.
        AutoUpgradePanel.ItemSlots = new GameItem[Waypoints.Length];
    }

    public override void ProcessUpgrades()
    {
        // With nothing in slot 0 there is no item to look up.
        if (AutoUpgradePanel.ItemSlots[0] == null)
        {
            return;
        }
        SkillInfo learned = null;
        // Finds the first learned move whose ItemId2 matches slot 0; if none matches, nothing is
        // copied.
        for (int i = 0; i < Actor.LearnedMoves.CountNullSafe(); i++)
        {
            SkillInfo candidate = (SkillInfo)Actor.LearnedMoves.LookupAt(i);
            if (candidate.ItemId2 == AutoUpgradePanel.ItemSlots[0].ItemId2)
            {
                learned = candidate; break;
            }
        }
        if (learned == null)
        {
            return;
        }
        // Only the first list row with the same ItemId2 receives the learned Bonus and
        // BonusPercent.
        for (int i = 0; i < SkillList.CountNullSafe(); i++)
        {
            SkillInfo skill = (SkillInfo)SkillList.LookupAt(i);
            if (skill.ItemId2 == AutoUpgradePanel.ItemSlots[0].ItemId2)
            {
                skill.Bonus = learned.Bonus;
                skill.BonusPercent = learned.BonusPercent; return;
            }
        }
    }

    /// <summary>
    /// Rows are SkillInfo objects taken from Actor.LearnedMoves by the constructor's filter; its
    /// order sets row order and SelectedIndex meaning.
    /// </summary>
    private ObjectList SkillList = new ObjectList("ScreenUpgradeSkillDevil.vecSkill");
    /// <summary>
    /// Pixel height of one list row, used for drawing, hit testing, scrolling and the visible-row
    /// window.
    /// </summary>
    private int RowHeight = 34;
    private int RowPadding = 5;
    private MarqueeScroller NameScroller = new MarqueeScroller(0);

    public SkillUpgradeScreen()
    {
        Mode = 9;
        TitleText = Strings.SkillUpgradeTitle;
        Phase = 0;
        Spacing = 10;
        Width = 290;
        Height = 180;
        // BorderWidth and PanelHeight are taken from the default 290 by 180 size, before the
        // clamps below: list width 145 and visible list height 150.
        BorderWidth = Width / 2;
        PanelHeight = Height - Spacing * 3;
        CellSize = 24;
        if (GameClient.IsTouchMode)
        {
            CellSize = 28;
        }
        if (Width > InputRouter.ScaledWidth)
        {
            Width = InputRouter.ScaledWidth;
        }
        if (Height > InputRouter.ScaledHeight - GameClient.ButtonHeight * 2)
        {
            Height = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2;
        }
        OriginX = InputRouter.ViewportWidth - Width / 2;
        OriginY = InputRouter.ViewportHeight - Height / 2 + 5;
        PanelX = OriginX + 5;
        PanelY = OriginY + 20;
        InfoTextX = PanelX + BorderWidth + 4;
        SkillList.DropAll();
        for (int i = 0; i < Actor.LearnedMoves.CountNullSafe(); i++)
        {
            SkillInfo skill = (SkillInfo)Actor.LearnedMoves.LookupAt(i);
            // Only learned moves with RequiredLevel of at least 0 and Level5 equal to 1 are offered.
            if (skill.RequiredLevel >= 0 && skill.Level5 == 1)
            {
                SkillList.PushBack(skill);
            }
        }
        // The camera's scroll limit: with five skills, 5 * 34 - 150 + 10 = 30 pixels of scroll.
        int scrollLimit = SkillList.CountNullSafe() * RowHeight - PanelHeight + 10;
        Camera = new LevelTracker(OriginX, OriginY + 30, Width, PanelHeight, 0, 0, scrollLimit, true);
        CancelButton2 = new Unit(Strings.CloseButtonText, -1, this);
        ActionButton = new Unit(Strings.UseActionLabel, 0, this);
        BackButton = new Unit(Strings.MoreButtonCaption, 1, this);
        if (GameClient.IsTouchMode)
        {
            // In touch mode the buttons are placed by hand and kept in ButtonGroup, which Render2
            // draws and UpdateSlots feeds input to; otherwise they are attached as ornaments.
            BackButton.Place(OriginX + BorderWidth + (Width - Spacing * 3 - BorderWidth) / 2 + CellSize / 2, OriginY + Height - Unit.DefaultHeight / 2 - 5, null, BackButton.Name);
            CancelButton2.Place(OriginX + Width - 15, OriginY - 15 + 10 + 8, TextStyle.SheetA, "");
            ActionButton = FrameRenderer.AlignPosition(ActionButton, 1);
            ButtonGroup.PushBack(CancelButton2);
            ButtonGroup.PushBack(BackButton);
            ButtonGroup.PushBack(ActionButton);
            if (GameClient.CanUseFullFeatures())
            {
                DownButton = CancelButton2;
                CancelCommand = ActionButton;
                AttackButton = BackButton;
            }
        }
        else
        {
            RightOrnament = CancelButton2;
            LeftOrnament = ActionButton;
            BottomOrnament = BackButton;
        }
        // With the default width, (290 - 30 - 145) / 6 is 19, so slot 0 sits 164 pixels right of
        // OriginX and slot 1 another 76 pixels further, both at the same height.
        int slotX = OriginX + BorderWidth + (Width - Spacing * 3 - BorderWidth) / 6;
        int slotY = OriginY + Height / 2 - CellSize / 2;
        Waypoints = RuntimeUtils.CreateJaggedInt(2, 2);
        Waypoints[0][0] = slotX;
        Waypoints[0][1] = slotY;
        Waypoints[1][0] = slotX + (Width - Spacing * 3 - BorderWidth) / 6 * 4;
        Waypoints[1][1] = slotY;
        // The marquee's view width is the list width less the icon column and padding: 145 - 34 -
        // 10 = 101 pixels.
        NameScroller = new MarqueeScroller(BorderWidth - RowHeight - 10);
        ResetSlotsOnLayout();
    }

    public override void OnItemChanged(int actionId, int index)
    {
        switch (actionId)
        {
            // Closing returns to the stacked state if there is one, otherwise to the main screen's
            // idle state.
            case -1: if (nextState != null)
                {
                    nextState.EnterIdleFromState(nextState.nextState); return;
                }
                GameClient.MainGameScreen.StartIdle(); return;
            case 0:
                // Sends nothing when no row is selected (SelectedIndex -1) or the index is past
                // the end.
                if (SelectedIndex >= 0 && SelectedIndex < SkillList.CountNullSafe())
                {
                    SkillInfo skill = (SkillInfo)SkillList.LookupAt(SelectedIndex);
                    GameActionSender.GetInstance().SendSbyteShortK(9, skill.ItemId2, 104, 0);
                }
                break;
            case 1: if (AutoUpgradePanel.ItemSlots[0] != null)
                {
                    // Sends slot 0's ItemId2 and Kind, and only when slot 0 holds an item.
                    GameActionSender.GetInstance().SendSbyteShortK(12, AutoUpgradePanel.ItemSlots[0].ItemId2, AutoUpgradePanel.ItemSlots[0].Kind, 0);
                }
                break;
        }
    }

    public override void StepBack()
    {
        // Every selection change ends here: the index is bounded against the last row by
        // ClampOrWrap2, and the marquee is restarted with the newly selected name.
        SelectedIndex = FrameRenderer.ClampOrWrap2(SelectedIndex, SkillList.CountNullSafe() - 1, false);
        if (SelectedIndex >= 0 && SelectedIndex < SkillList.CountNullSafe())
        {
            SkillInfo skill = (SkillInfo)SkillList.LookupAt(SelectedIndex);
            NameScroller.StartScroll12(skill.ItemName, TextTheme.Preset06);
        }
    }

    public void DrawLowerPanel(CustomGuiRenderer canvas)
    {
        GameClient.ResetCanvasTransform(canvas);
        // Clips drawing to the list column, then moves the origin to the list's top-left and up by
        // the camera's scroll, so row i can be drawn at y = i * RowHeight. Because the transform
        // is reset first, calling this again restores the list clip after a narrower one.
        canvas.SetClipRect(OriginX + 2, OriginY + 20 + 2, BorderWidth + 4, PanelHeight - 1 - RowPadding - 1 + 5);
        canvas.AddOffsetToggle(OriginX, OriginY + 25);
        canvas.AddOffsetToggle(0, -Camera.TargetLevel);
    }

    public override void Render2(CustomGuiRenderer canvas)
    {
        // The stacked state is drawn first, so this panel appears over it.
        if (nextState != null)
        {
            nextState.Render2(canvas);
        }
        GameClient.ResetCanvasTransform(canvas);
        DrawHeader(canvas);
        DrawLowerPanel(canvas);
        DrawSkillList(canvas);
        // The transform is reset after the list so the slot, board, status and buttons are neither
        // clipped nor scrolled.
        GameClient.ResetCanvasTransform(canvas);
        GameScreen3.DrawSkillSlot(canvas, -GameScreen3.ButtonX + 8, -GameScreen3.ButtonRowY + 3);
        DrawEffectLayers(canvas, -1);
        DrawBoard(canvas);
        DrawStatus(canvas);
        if (ButtonGroup != null && GameClient.IsIdle())
        {
            for (int i = 0; i < ButtonGroup.CountNullSafe(); i++)
            {
                Unit button = (Unit)ButtonGroup.LookupAt(i);
                button.Render(canvas, button.X, button.Y);
            }
        }
        DrawScreen(canvas);
        GameScreen3.DrawStatus(canvas, InputRouter.ViewportWidth - GameScreen3.BarMaxWidth / 2, GameScreen.LevelCounter, true, 0);
        DrawEffectLayers(canvas, 0);
    }

    public override void UpdateSlots()
    {
        // Pointer and button input are handled only in phase 0.
        if (Phase != 0)
        {
            return;
        }
        Camera.TickPrimary();
        if (GameClient.IsMouseDownInArea(OriginX, OriginY, BorderWidth, PanelHeight))
        {
            // Converts the press to a row in scrolled list space: with MouseY 50 pixels below
            // PanelY and a scroll of 40, (50 + 40) / 34 gives row 2.
            int row = (GameClient.MouseY - PanelY + Camera.TargetLevel) / RowHeight;
            int count = SkillList.CountNullSafe();
            if (row >= 0 && row < count)
            {
                GameClient.IsPointerClicked = false;
                // Pressing the already-selected row triggers the action button, the same as
                // pressing it directly.
                if (row == SelectedIndex)
                {
                    ActionButton.Engage();
                }
                else
                {
                    IsAnimating = false;
                    SelectedIndex = row;
                    StepBack();
                }
            }
            else
            {
                // A press inside the panel but below the last row clears the selection.
                IsAnimating = false;
                SelectedIndex = -1;
            }
        }
        if (ButtonGroup != null)
        {
            for (int i = 0; i < ButtonGroup.CountNullSafe(); i++)
            {
                ((Unit)ButtonGroup.LookupAt(i)).HandleInput();
            }
        }
        ResetScene();
    }

    public override void UpdateWave()
    {
        SpawnRandomEffects();
    }

    public override void DrawStatus(CustomGuiRenderer canvas)
    {
        TextTheme.Preset06.DrawTextBlock(canvas, Strings.SuccessRatePrefix + "50%", InfoTextX, PanelY, 0);
    }

    /// <summary>
    /// Ticks the stacked state first, then the camera, effects, random spawns and the marquee.
    /// </summary>
    public override void Initialize()
    {
        if (nextState != null)
        {
            nextState.Initialize();
        }
        Camera.GlideTowardTargetFast();
        for (int i = 0; i < EffectQueue.CountNullSafe(); i++)
        {
            ActorBase2 effect = (ActorBase2)EffectQueue.LookupAt(i);
            effect.AdvanceTicks();
            if (effect.IsActive)
            {
                // Effects whose IsActive is true after advancing are removed; i is stepped back so
                // the item that moves into this index is not skipped.
                EffectQueue.UnlinkItem(effect);
                i--;
            }
        }
        UpdateWave();
        NameScroller.StepBounce07();
    }

    private void DrawSkillList(CustomGuiRenderer canvas)
    {
        int left = RowPadding;
        int top = 0;
        int firstRow = 0;
        int lastRow = 0;
        // Only rows near the visible window are drawn: a scroll of 100 gives rows 1 to 7, since
        // 150 / 34 is 4. One extra row is drawn on each side.
        firstRow = Camera.TargetLevel / RowHeight - 1;
        lastRow = PanelHeight / RowHeight + 2 + firstRow;
        if (SelectedIndex >= 0 && SelectedIndex < SkillList.CountNullSafe())
        {
            DrawSelectionFrame(canvas);
        }
        for (int i = 0; i < SkillList.CountNullSafe(); i++)
        {
            // Skipped rows still advance top below, so each drawn row keeps its position in list
            // space.
            if (i >= firstRow && i <= lastRow)
            {
                SkillInfo skill = (SkillInfo)SkillList.LookupAt(i);
                string name = skill.ItemName;
                skill.DrawSkillIcon(canvas, left + RowHeight / 2, top + RowHeight / 2);
                // Only the first row gets a top separator; every row gets one along its bottom
                // edge, which serves as the top edge of the next.
                if (i == 0)
                {
                    canvas.SetColorFromInt(14533533);
                    canvas.DrawRect(left + 1, top - 1, BorderWidth - 1, 2);
                    canvas.DrawRect(left + 1 + BorderWidth - 1, top, 1, 2);
                }
                canvas.SetColorFromInt(14533533);
                canvas.DrawRect(left + 1, top + RowHeight - 1, BorderWidth - 1, 2);
                canvas.DrawRect(left + 1 + BorderWidth - 1, top + RowHeight, 1, 2);
                if (SelectedIndex == i && NameScroller.IsActive)
                {
                    // While the marquee runs on the selected row, its name is clipped to the
                    // marquee width and shifted left by the scroll offset. DrawLowerPanel then
                    // restores the list clip and offset for the rows that follow.
                    canvas.SetClipRect(left + RowHeight + RowPadding, top, NameScroller.ViewWidth, RowHeight);
                    TextTheme.Preset04.DrawTextBlock(canvas, name, left + RowHeight + RowPadding - NameScroller.Offset, top + RowPadding / 2 + 1, 0);
                    DrawLowerPanel(canvas);
                }
                else
                {
                    TextTheme.Preset04.DrawTextBlock(canvas, name, left + RowHeight + RowPadding, top + RowPadding / 2 + 1, 0);
                }
                // The second text line shows Bonus and BonusPercent, placed one
                // GameClient.RowHeight below the name.
                TextTheme.Preset16.DrawTextBlock(canvas, Strings.EffectPrefix + skill.Bonus.ToString() + " + " + skill.BonusPercent.ToString() + "%", left + RowHeight + RowPadding, top + RowPadding / 2 + GameClient.RowHeight + 1, 0);
            }
            top += RowHeight;
        }
    }

    public override void HandleInput()
    {
        if (Phase != 0)
        {
            return;
        }
        bool moved = false;
        // Direction 1 moves the selection up and 3 moves it down; the key is cleared once the move
        // is taken.
        if (GameClient.CheckDirectionKey(1))
        {
            SelectedIndex--;
            GameClient.ClearKeyGroupAlt(1);
            moved = true;
        }
        else if (GameClient.CheckDirectionKey(3))
        {
            SelectedIndex++;
            GameClient.ClearKeyGroupAlt(3);
            moved = true;
        }
        if (moved)
        {
            // The scroll target is worked out from the index before StepBack bounds it, and aims
            // to centre the row. Index 4 gives 136 - 75 + 17 = 78; index 0 gives -75, which is
            // passed to SetLevelCeilingClamp as it is.
            int scrollTarget = SelectedIndex * RowHeight - PanelHeight / 2;
            if (SelectedIndex > 0)
            {
                scrollTarget += RowHeight / 2;
            }
            Camera.SetLevelCeilingClamp(scrollTarget);
            StepBack();
        }
        HandleActionKeys();
        HandleMenuInput2();
    }
}
