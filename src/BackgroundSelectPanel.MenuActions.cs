public partial class BackgroundSelectPanel : TextStyle {
    /// <summary>
    /// EntriesLoaded is true only while Hotbar is being assigned and ends false.
    /// </summary>
    public static void SetItemsPending(ElementNode[] items) {
        EntriesLoaded = true;
        Actor.Hotbar = items;
        EntriesLoaded = false;
    }

    public override void ResetSelection() {
        // The scroll extent is the height of all stat rows minus the visible height, plus padding.
        // For example, 5 definitions at RowHeight 20 with ContentHeight 80 and Spacing 4 give 100
        // - 80 + 8 = 28.
        int contentHeight = GameScreen.Player.StatDefinitions.CountNullSafe() * GameClient.RowHeight - ContentHeight + Spacing * 2;
        itemList = new LevelTracker(ContentLeft, ContentTop, ContentWidth, ContentHeight, 0, 0, contentHeight, true);
        itemView.SetPlacement(ContentLeft + ContentWidth + Spacing, ContentTop + Spacing / 2, ContentHeight - Spacing * 2, 8809550);
        // Target and current level get the same value, so the tracker starts with no gap between
        // them.
        itemList.TargetLevel = borderColor;
        itemList.CurrentLevel = borderColor;
        // Each hotbar entry takes four text rows.
        rowHeight = GameClient.RowHeight * 4;
        // This adds 1.5 rows of slack below the last entry. With RowHeight 20, rowHeight is 80,
        // and 3 entries give 240 - 80 + 8 + 30 = 198.
        contentHeight = Actor.Hotbar.Length * rowHeight - ContentHeight + Spacing * 2 + GameClient.RowHeight * 3 / 2;
        detailScroll = new LevelTracker(ContentLeft, ContentTop, ContentWidth, ContentHeight, 0, 0, contentHeight, true);
        downScrollBar.SetPlacement(ContentLeft + ContentWidth + Spacing, ContentTop + Spacing / 2, ContentHeight - Spacing * 2, 8809550);
    }

    public void DrawSecondaryItemList(CustomGuiRenderer g) {
        // The loop starts at 1, so the definition at index 0 is never drawn, and the first drawn
        // row sits one row below Spacing.
        for (int i = 1; i < GameScreen.Player.StatDefinitions.CountFallback(); i++) {
            ConfigEntry entry = (ConfigEntry)GameScreen.Player.StatDefinitions.LookupAt(i);
            string text = GameItem.DescribeDefinition(entry);
            TextTheme.Preset15.DrawTextBlock(g, text, Spacing, Spacing + i * GameClient.RowHeight, 1);
            // A tooltip is drawn for a row only while the player has at least one applied effect.
            if (GameScreen.Player.AppliedEffects.CountEntries() > 0) {
                ShowInviteTooltip(g, text, entry.Category, Spacing + i * GameClient.RowHeight);
            }
        }
        // Base rendering runs only when the current screen accepts input 0. The scroll frame also
        // needs a positive itemList.MaxLevel.
        if (GameClient.CurrentScreen.CanAdvanceOnInput(0)) {
            base.Render2(g);
            if (itemList.MaxLevel > 0) {
                itemView.DrawFrameS(g);
            }
        }
    }

    public static void SetItemsActive(ElementNode[] items) {
        EntriesLoaded = true;
        Actor.Hotbar = items;
        // EntriesLoaded ends true here.
        EntriesLoaded = true;
    }

    public void CreateConfirmButton() {
        actionButton = new Unit(Strings.ChooseButtonLabel, 1, this);
        actionButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - Unit.DefaultHeight / 1, null, actionButton.Name);
        // When CurrentTab is 0 and full features are off, BottomOrnament and AttackButton keep
        // their previous values.
        if (CurrentTab == 0) {
            if (GameClient.CanUseFullFeatures()) {
                // With full features, one button serves as both the ornament and the attack
                // button.
                BottomOrnament = actionButton;
                AttackButton = BottomOrnament;
                return;
            }
        } else {
            // Any tab other than 0 clears both references.
            BottomOrnament = null;
            AttackButton = null;
        }
    }

    public static void ReplaceItemsAndShow(ElementNode[] items) {
        // EntriesLoaded is false during the assignment and true after it.
        EntriesLoaded = false;
        Actor.Hotbar = items;
        EntriesLoaded = true;
    }

    public static void ReplaceItemsAndEnable(ElementNode[] items) {
        EntriesLoaded = false;
        Actor.Hotbar = items;
        EntriesLoaded = true;
    }

    /// <summary>
    /// Action 0 offers point increases, action 1 applies a typed amount, and action 2 applies
    /// value. The dialog options are built with 2 and their amount, which matches case 2.
    /// </summary>
    public override void OnItemChanged(int action, int value) {
        switch (action) {
        default:
            return;
        case 0:
            // The slot must be in range and its offset below the cap of 80.
            if (SelectedSlot >= 0 && SelectedSlot < Actor.Hotbar.Length && Actor.Hotbar[SelectedSlot].Offset < 80) {
                if (Actor.ScanStep > 1) {
                    ObjectList options = new ObjectList();
                    int lastAmount = 0;
                    // Steps are clamped to the points left and the room under 80. For example,
                    // steps {1,5,10}, ScanStep 7 and Offset 78 give +1, then +2 (5 clamped), then
                    // 2 again, which is skipped before the loop breaks.
                    for (int i = 0; i < increaseSteps.Length; i++) {
                        int amount = increaseSteps[i];
                        if (amount > Actor.ScanStep) amount = Actor.ScanStep;
                        if (amount > 80 - Actor.Hotbar[SelectedSlot].Offset) amount = 80 - Actor.Hotbar[SelectedSlot].Offset;
                        Unit option = new Unit("+" + amount.ToString(), 2, amount, this);
                        if (GameClient.IsTouchMode) option.StackCount = 3;
                        // Only a change from the last amount adds an option, so clamped repeats
                        // collapse into one.
                        if (lastAmount != amount) {
                            lastAmount = amount;
                            options.PushBack(option);
                        }
                        if (increaseSteps[i] >= Actor.ScanStep) {
                            break;
                        }
                    }
                    GameClient.ShowDialogWithLink(Strings.AddPointPrefix + Strings.PointStatNames[SelectedSlot] + "?", options, true, Strings.PointsSectionTitle);
                    return;
                }
                // With exactly one point left, it is sent directly without a dialog.
                if (Actor.ScanStep == 1) {
                    GameActionSender.GetInstance().SendSbyteShortJ((sbyte)SelectedSlot, 1);
                    return;
                }
                // A ScanStep of zero or less shows the no-points message.
                GameClient.ShowMessage(Strings.NoPointsLeftMessage);
                return;
            }
            break;
        case 1: {
            int amount = 1;
            try {
                // A parse failure or a negative number becomes 1, while zero passes through. The
                // short cast wraps values above 32767.
                amount = int.Parse(amountInput.InputField.GetText());
                if (amount < 0) {
                    amount = 1;
                }
            } catch (System.Exception ) {
                amount = 1;
            }
            GameActionSender.GetInstance().SendSbyteShortJ((sbyte)SelectedSlot, (short)amount);
            // The overlay is cleared only after the send.
            GameClient.ClearOverlayState();
            return;
        }
        case 2:
            GameActionSender.GetInstance().SendSbyteShortJ((sbyte)SelectedSlot, (short)value);
            GameClient.ClearOverlayState();
            break;
        }
    }

    public static void ReplaceItemsQuietly(ElementNode[] items) {
        // EntriesLoaded stays false throughout.
        EntriesLoaded = false;
        Actor.Hotbar = items;
        EntriesLoaded = false;
    }
}
