/// <summary>
/// Shows a modal panel with one result slot on the right and the other items stacked on the left,
/// and drives a three-phase flow through `phase`. `BuildBuyMenu` lays out the slots and the
/// quantity, confirm and close buttons in phase 0. Button presses come back through `OnItemChanged`
/// as action ids, which open the amount prompt, store the amount in `itemScale`, send the request,
/// or close. `ReplaceFirstItem` switches to phase 1, where the per-frame `Initialize` runs
/// `UpdateCombineAnimation` to fly effects from each left slot into the result slot. In phase 2
/// only collect and close buttons remain.
/// </summary>
public class ChoiceDialog : GameState {
    /// <summary>
    /// Index 0 is the result slot drawn on the right; indices from 1 up are the inputs stacked in
    /// the left column.
    /// </summary>
    private GameItem[] items;

    private int rowSpacing;

    /// <summary>
    /// One [x, y] pair per item giving the slot's top-left corner; slot centers are found by adding
    /// ScreenHeight / 2 to both.
    /// </summary>
    private int[][] slotPositions;

    /// <summary>
    /// Amount prompt created by action 3 and read back by action 2.
    /// </summary>
    private SelectionPanel InputProvider;

    /// <summary>
    /// Buttons currently active; navigation, rendering and updates all iterate it, and its contents
    /// change from quantity/confirm/close to collect/close when the animation ends.
    /// </summary>
    private ObjectList ControlList;

    /// <summary>
    /// Close button (action 0), kept in both phases and also engaged from CanStartGuard.
    /// </summary>
    private Unit TextLabel;

    private Unit confirmButton;

    private Unit quantityButton;

    private Unit collectButton;

    private int panelWidth;

    /// <summary>
    /// Used as the side length of each square slot, 28 or 20 pixels.
    /// </summary>
    private int ScreenHeight;

    private int panelHeight;

    private int panelLeft;

    private int panelTop;

    private int selectedIndex;

    private string[] messageLines;

    public static ChoiceDialog Instance;

    /// <summary>
    /// 0 while choosing, 1 while the combine animation runs (input and button updates are skipped),
    /// 2 once the result is shown.
    /// </summary>
    private int phase;

    private int tick;

    /// <summary>
    /// Stays 0 until the effects are launched in phase 1, then holds the tick at which phase 2
    /// begins.
    /// </summary>
    private int animationEndTick;

    /// <summary>
    /// Effect actors that Render2 draws and Initialize advances and removes.
    /// </summary>
    private ObjectList BetServer = new ObjectList("ScreenJoinItem.vecEff");

    /// <summary>
    /// Amount entered by the user and sent with the request; it also multiplies star counts in
    /// Render2 and ReplaceFirstItem.
    /// </summary>
    public short itemScale = 1;

    public override void HandleInput() {
        // All input, including the activate key, is ignored during the phase-1 animation.
        if (phase == 1) {
            return;
        }
        if (ControlList != null) {
            int cnt = ControlList.CountNullSafe();
            if (GameClient.CanUseFullFeatures() && cnt > 0) {
                int preOptionIndex = selectedIndex;
                // Direction 0 moves up and 2 moves down; the key is cleared so one press moves one
                // step.
                if (GameClient.CheckDirectionKey(0)) {
                    selectedIndex--;
                    GameClient.ClearKeyGroupAlt(0);
                } else if (GameClient.CheckDirectionKey(2)) {
                    selectedIndex++;
                    GameClient.ClearKeyGroupAlt(2);
                }
                selectedIndex = FrameRenderer.ClampOrWrap2(selectedIndex, cnt - 1, false);
                // An option with an empty name is not selectable, so landing on it sends the
                // selection back to the first option.
                if (((Unit)ControlList.LookupAt(selectedIndex)).Name.Length == 0) {
                    selectedIndex = 0;
                }
                // Hover flags are rewritten only when the selection moved, leaving exactly the
                // selected option hovered.
                if (preOptionIndex != selectedIndex && GameClient.CanUseFullFeatures()) {
                    for (int i = 0; i < cnt; i++) {
                        Unit tmpOption = (Unit)ControlList.LookupAt(i);
                        if (i == selectedIndex) {
                            tmpOption.IsHovered = true;
                        } else {
                            tmpOption.IsHovered = false;
                        }
                    }
                }
            }
        }
        if (GameClient.KeyDownBuffer[5]) {
            GameClient.ClearKeyDown(5);
            // The index is checked against the current count because the list can be replaced
            // between frames.
            if (ControlList != null && selectedIndex < ControlList.CountNullSafe()) {
                ((Unit)ControlList.LookupAt(selectedIndex)).Engage();
            }
        }
        HandleMenuInput2();
    }

    public override void Render2(CustomGuiRenderer canvas) {
        // The state underneath is drawn first so this panel appears on top of it.
        if (nextState != null) {
            nextState.Render2(canvas);
        }
        GameClient.ResetCanvasTransform(canvas);
        // nY walks down the panel: header bar at +12, title 3 below it, then one RowHeight per
        // wrapped message line.
        int nY = panelTop;
        DrawFrame(canvas, InputRouter.ViewportWidth - panelWidth / 2, nY, panelWidth, panelHeight, panelWidth, FrameRenderer.DefaultFrame);
        GameScreen3.DrawSkillSlot(canvas, -GameScreen3.ButtonX + 8, -GameScreen3.ButtonRowY + 3);
        canvas.SetClipRect(InputRouter.ViewportWidth - panelWidth / 2, 0, panelWidth, InputRouter.ScaledHeight);
        canvas.EndFrame();
        canvas.PlaceholderPaint(InputRouter.ViewportWidth - panelWidth / 2, 0, panelWidth, InputRouter.ScaledHeight);
        nY += 12;
        canvas.SetColorFromInt(14203529);
        canvas.DrawPlainRect(panelLeft + 10, nY, panelWidth - 20, 16, 4, 4);
        nY += 3;
        TextTheme.Preset02.DrawTextBlock(canvas, Strings.AmountLabel, panelLeft + panelWidth / 2, nY, 2);
        nY += GameClient.RowHeight;
        for (int i = 0; i < messageLines.Length; i++) {
            TextTheme.Preset16.DrawTextBlock(canvas, messageLines[i], InputRouter.ScaledWidth / 2, nY + 10, 2);
            nY += GameClient.RowHeight;
        }
        if (phase == 0) {
            // The arrow sprite is loaded on the first phase-0 frame and only drawn from the next
            // frame on.
            if (FrameRenderer.FillSprite05 == null) {
                FrameRenderer.FillSprite05 = LoadedImage.LoadImageFromText("/interface/muiten.png");
            } else {
                canvas.DrawSpriteScaled(FrameRenderer.FillSprite05, panelLeft + panelWidth / 2, slotPositions[0][1] + ScreenHeight / 2, 3);
            }
        }
        for (int i = 0; i < slotPositions.Length; i++) {
            FrameRenderer.DrawPortrait(canvas, slotPositions[i][0], slotPositions[i][1], ScreenHeight, ScreenHeight, 1, 3);
            // Items are drawn only while Enabled is false; the animation sets the inputs true to
            // hide them and turns the result back to false at its end.
            if (items[i] != null && items[i].Enabled == false) {
                items[i].DrawWithLevel(canvas, slotPositions[i][0] + ScreenHeight / 2, slotPositions[i][1] + ScreenHeight / 2, ScreenHeight - 1);
                // The star count shown is scaled by itemScale, so 3 stars with amount 4 show as
                // 12.
                items[i].DrawItemHighlighted(canvas, slotPositions[i][0] + ScreenHeight / 2, slotPositions[i][1] + ScreenHeight / 2, ScreenHeight, 0, items[i].Level, (short)(items[i].Stars * itemScale));
            }
        }
        if (ControlList != null) {
            for (int i = 0; i < ControlList.CountNullSafe(); i++) {
                Unit tmpOption = (Unit)ControlList.LookupAt(i);
                tmpOption.Render(canvas, tmpOption.X, tmpOption.Y);
            }
        }
        canvas.BeginFrame();
        GameClient.ResetCanvasTransform(canvas);
        for (int n = 0; n < BetServer.CountNullSafe(); n++) {
            ActorBase2 tmpEff = (ActorBase2)BetServer.LookupAt(n);
            if (tmpEff.Delay > -1) {
                tmpEff.DrawEffect(canvas);
            }
        }
    }

    /// <summary>
    /// Puts the returned item in slot 0 and enters phase 1 so the next Initialize starts the
    /// animation; mode 0 multiplies each input's stars by the new item's stars, any other mode by
    /// itemScale (2 stars, amount 3 gives 6).
    /// </summary>
    public void ReplaceFirstItem(GameItem item, sbyte mode) {
        if (items != null && items.Length != 0) {
            items[0] = item;
            items[0].Enabled = true;
            for (int i = 1; i < items.Length; i++) {
                if (mode == 0) {
                    items[i].Stars = (short)(items[i].Stars * items[0].Stars);
                } else {
                    items[i].Stars = (short)(items[i].Stars * itemScale);
                }
            }
        }
        phase = 1;
    }

    public override void UpdateSlots() {
        // Each button gets its own per-frame update except during the animation.
        if (phase != 1 && ControlList != null) {
            for (int i = 0; i < ControlList.CountNullSafe(); i++) {
                ((Unit)ControlList.LookupAt(i)).HandleInput();
            }
        }
    }

    public override void Initialize() {
        if (nextState != null) {
            nextState.Initialize();
        }
        // Input and button updates run only when no overlay, such as the amount prompt, is open.
        if (GameClient.OverlayDialog == null) {
            HandleInput();
            UpdateSlots();
        }
        UpdateCombineAnimation();
        for (int n = 0; n < BetServer.CountNullSafe(); n++) {
            ActorBase2 tmpEff = (ActorBase2)BetServer.LookupAt(n);
            tmpEff.AdvanceTicks();
            if (tmpEff.IsActive) {
                // Effects are removed once IsActive reports true; n-- keeps the loop from skipping
                // the effect shifted into the freed index.
                BetServer.UnlinkItem(tmpEff);
                n--;
            }
        }
    }

    private void UpdateCombineAnimation() {
        if (phase != 1) {
            return;
        }
        tick++;
        // First stage: buttons are dropped and on each tenth tick (first at tick 10) sounds play,
        // one effect is launched per input slot from its center to the result slot's center, and
        // the inputs are hidden.
        if (animationEndTick == 0) {
            ControlList.DropAll();
            itemScale = 1;
            if (tick % 10 == 0) {
                AudioManager.PlayEffectSlotShifted(26, AudioManager.MusicVolume);
                AudioManager.PlayEffectSlotShifted(27, AudioManager.MusicVolume);
                for (int i = 1; i < slotPositions.Length; i++) {
                    BetServer.PushBack(GameScreen.CreateBulletNoOwner(78, 0, slotPositions[i][0] + ScreenHeight / 2, slotPositions[i][1] + ScreenHeight / 2, slotPositions[0][0] + ScreenHeight / 2, slotPositions[0][1] + ScreenHeight / 2));
                    items[i].Enabled = true;
                }
                // Gives the effects time to travel; with panelWidth 210 this is tick + 11 + 13,
                // with 190 it is tick + 11 + 11.
                animationEndTick = tick + 11 + panelWidth / 2 / 8;
                return;
            }
        } else if (tick >= animationEndTick) {
            // Second stage: a burst at the result slot, counters reset, the result item shown
            // again, and the list becomes collect plus close.
            AudioManager.PlayEffectSlotShifted(26, AudioManager.MusicVolume);
            BetServer.PushBack(GameScreen.CreateBulletNoOwner(53, 0, slotPositions[0][0] + ScreenHeight / 2, slotPositions[0][1] + ScreenHeight / 2, slotPositions[0][0] + ScreenHeight / 2, slotPositions[0][1] + ScreenHeight / 2));
            phase = 2;
            tick = 0;
            animationEndTick = 0;
            itemScale = 1;
            if (items != null && items.Length != 0) {
                items[0].Enabled = false;
            }
            ControlList.DropAll();
            ControlList.PushBack(collectButton);
            ControlList.PushBack(TextLabel);
            selectedIndex = 0;
            if (GameClient.CanUseFullFeatures() == false) {
                // Without full features only collect is centered at the bottom and the close label
                // keeps its earlier position; otherwise collect sits left and hovered with close
                // on the same row to its right.
                collectButton.Place(panelLeft + panelWidth / 2, panelTop + panelHeight - Unit.DefaultHeight / 2 - 5, null, collectButton.Name);
                return;
            }
            collectButton.Place(panelLeft + panelWidth / 2 - Unit.DefaultWidth / 2 - 10, panelTop + panelHeight - 10 - Unit.DefaultHeight, null, collectButton.Name);
            collectButton.IsHovered = true;
            TextLabel.Place(panelLeft + panelWidth / 2 + Unit.DefaultWidth / 2 + 10, panelTop + panelHeight - 10 - Unit.DefaultHeight, null, TextLabel.Name);
        }
    }

    public void BuildBuyMenu(string text, GameItem[] items) {
        // Null or empty items leave the dialog's previous state untouched.
        if (items != null && items.Length != 0) {
            this.items = items;
            ControlList = new ObjectList();
            quantityButton = new Unit(Strings.QuantityButtonLabel, 3, this);
            ControlList.PushBack(quantityButton);
            confirmButton = new Unit(Strings.DialogConfirmLabel, 1, this);
            ControlList.PushBack(confirmButton);
            TextLabel = new Unit(Strings.CloseButtonText, 0, this);
            ControlList.PushBack(TextLabel);
            collectButton = new Unit(Strings.CollectLabel, 4, this);
            panelWidth = InputRouter.ScaledWidth;
            // Width is clamped to 190..210, and slots are 28 pixels only at the full 210 width.
            if (panelWidth > 210) {
                panelWidth = 210;
            }
            if (panelWidth < 190) {
                panelWidth = 190;
            }
            rowSpacing = 40;
            ScreenHeight = 28;
            if (panelWidth < 210) {
                ScreenHeight = 20;
            }
            messageLines = TextTheme.Preset16.WrapTextArrayG(text, panelWidth - 20);
            // Title row plus message lines, the gaps between left slots, one button row and a 40
            // margin; full features add a second button row.
            panelHeight = (messageLines.Length + 1) * GameClient.RowHeight + (items.Length - 1) * rowSpacing + Unit.DefaultHeight + 40;
            if (GameClient.CanUseFullFeatures()) {
                panelHeight += Unit.DefaultHeight;
            }
            // The panel is placed so ViewportWidth is its horizontal middle, with the top shifted
            // 5 up from centering on ViewportHeight.
            panelLeft = InputRouter.ViewportWidth - panelWidth / 2;
            panelTop = InputRouter.ViewportHeight - panelHeight / 2 - 5;
            int startX = panelLeft + panelWidth / 2;
            int startY = panelTop + (messageLines.Length + 1) * GameClient.RowHeight + 15;
            slotPositions = RuntimeUtils.CreateJaggedInt(items.Length, 2);
            slotPositions[0][0] = startX + panelWidth / 4 - ScreenHeight / 2;
            // The result slot is centered on the left column: with 3 items and spacing 40 it sits
            // at startY + 40, while the left slots sit at startY + 20 and startY + 60.
            slotPositions[0][1] = startY + (items.Length - 1) * rowSpacing / 2;
            for (int i = 1; i < items.Length; i++) {
                slotPositions[i][0] = startX - panelWidth / 4 - ScreenHeight / 2;
                slotPositions[i][1] = startY + (i - 1) * rowSpacing + rowSpacing / 2;
            }
            selectedIndex = 0;
            // Without full features quantity and confirm share the bottom row and close moves to
            // the top-right corner with its own style and label; otherwise buttons sit one row
            // higher, close is centered below them and becomes DownButton.
            if (GameClient.CanUseFullFeatures() == false) {
                quantityButton.Place(panelLeft + panelWidth / 2 - Unit.DefaultWidth / 2 - 10, panelTop + panelHeight - Unit.DefaultHeight / 2 - 5, null, quantityButton.Name);
                confirmButton.Place(panelLeft + panelWidth / 2 + Unit.DefaultWidth / 2 + 10, panelTop + panelHeight - Unit.DefaultHeight / 2 - 5, null, confirmButton.Name);
                TextLabel.Place(panelLeft + panelWidth - 10, panelTop + 20, TextStyle.SheetA, Strings.DialogCloseLabel);
            } else {
                quantityButton.Place(panelLeft + panelWidth / 2 - Unit.DefaultWidth / 2 - 10, panelTop + panelHeight - Unit.DefaultHeight / 2 - 10 - Unit.DefaultHeight, null, quantityButton.Name);
                quantityButton.IsHovered = true;
                confirmButton.Place(panelLeft + panelWidth / 2 + Unit.DefaultWidth / 2 + 10, panelTop + panelHeight - Unit.DefaultHeight / 2 - 10 - Unit.DefaultHeight, null, confirmButton.Name);
                TextLabel.Place(panelLeft + panelWidth / 2, panelTop + panelHeight + Unit.DefaultHeight / 2 - 10 - Unit.DefaultHeight, null, TextLabel.Name);
                quantityButton.IsHovered = true;
                DownButton = TextLabel;
            }
            phase = 0;
            itemScale = 1;
        }
    }

    public override void OnItemChanged(int actionId, int value) {
        switch (actionId) {
            // Confirm refuses a non-positive amount, otherwise clears the overlay, shows a notice
            // and sends the result item's ids with the amount.
            case 1:
                if (itemScale <= 0) {
                    GameClient.ShowMessage(Strings.AmountAboveZeroMessage);
                    break;
                }
                GameClient.ClearOverlayState();
                GameClient.ShowNotice(Strings.RequestSentNotice, true);
                GameActionSender.GetInstance().SendFiveFieldsB(1, 1, items[0].ItemId2, items[0].Kind, itemScale);
                break;
            case 2:
                if (items[0] != null) {
                    short nNum = 1;
                    try {
                        // The short cast keeps the low 16 bits, so 40000 becomes -25536 and is
                        // then replaced by 1, as is any unparsable text.
                        nNum = (short)int.Parse(InputProvider.InputField.GetText());
                        if (nNum <= 0) {
                            nNum = 1;
                        }
                    } catch (System.Exception) {
                        nNum = 1;
                    }
                    itemScale = nNum;
                    GameClient.ClearOverlayState();
                }
                break;
            case 0:
                // Close returns the underlying state to its own parent, or the main screen to idle
                // when there is none.
                if (nextState != null) {
                    nextState.EnterIdleFromState(nextState.nextState);
                } else {
                    GameClient.MainGameScreen.StartIdle();
                }
                break;
            case 3:
                // Opens the amount prompt whose OK button reports action 2; while it is the
                // overlay, Initialize skips this dialog's input.
                InputProvider = GameClient.CreateListItemAlt(Strings.EnterAmountPrompt, new Unit(Strings.InputOkLabel, 2, 0, this), true, Strings.AmountLabel);
                GameClient.OverlayDialog = InputProvider;
                break;
            case 4:
                GameClient.ClearOverlayState();
                // Collect sends action 4 with all other fields zero.
                GameActionSender.GetInstance().SendFiveFieldsB(1, 4, 0, 0, 0);
                break;
            default:
                base.OnItemChanged(actionId, value);
                break;
        }
    }

    public override bool CanStartGuard() {
        // When the base refuses, the close button is engaged; the method itself always returns
        // false.
        if (!base.CanStartGuard() && TextLabel != null) {
            TextLabel.Engage();
        }
        return false;
    }
}
