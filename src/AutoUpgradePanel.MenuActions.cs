public partial class AutoUpgradePanel : GameState {
    /// <summary>
    /// Runs one menu or dialog command. `command` picks the action and `option` is the sub-choice
    /// from the menu; several branches send `option` as a signed byte. Commands 6, 7 and 8 are the
    /// confirm callbacks of the quantity dialogs opened by commands 4 and 11, because the index
    /// given to each dialog's `Unit` comes back here as `command`. Any value not listed falls to
    /// default and does nothing.
    /// </summary>
    public override void OnItemChanged(int command, int option) {
        RuntimeUtils.LogEntry("Vào commandPointer trong ScreenUp:" + command.ToString());
        switch (command) {
        default:
            break;
        // Level-up request whose code depends on the selected item. Kind 3 sends code 4 with
        // option 0. Kind 7 in special state two or four sends code 5. Kind 7 with SubKind 3 sends
        // code 6. Any other item, or no selection, sends nothing.
        case 0:
            if (SelectedItem != null) {
                if (SelectedItem.Kind == 3) {
                    GameActionSender.GetInstance().SendItemLevelUp(4, SelectedItem.ItemId2, 0);
                    break;
                } else if (SelectedItem.Kind == 7 && SelectedItem.IsSpecialStateTwoOrFour()) {
                    GameActionSender.GetInstance().SendItemLevelUp(5, SelectedItem.ItemId2, (sbyte)option);
                    break;
                } else {
                    if (SelectedItem.Kind == 7 && SelectedItem.SubKind == 3) {
                        GameActionSender.GetInstance().SendItemLevelUp(6, SelectedItem.ItemId2, (sbyte)option);
                    }
                    break;
                }
            } else {
                break;
            }
        // Commands 1, 5 and 12 act on slot 0 and send request code 1, each through a different
        // sender method. When slot 0 is empty they show `NoItemChosen` instead.
        case 1:
            if (ItemSlots[0] == null) {
                GameClient.ShowMessage(Strings.NoItemChosen);
            } else {
                GameActionSender.GetInstance().SendItemLevelUp(1, ItemSlots[0].ItemId2, 0);
            }
            break;
        case 2:
            // Needs no selection: code 8 is sent with a zero id and zero option.
            GameActionSender.GetInstance().SendItemLevelUp(8, 0, 0);
            break;
        case 3:
            ShowOkCancel();
            break;
        // Works like command 0 but goes through `SendFourFieldsB`. For a Kind 7 SubKind 3 item,
        // option 0 sends at once. A nonzero option opens a quantity dialog instead, and the
        // request is only sent when its confirm button fires command 6.
        case 4:
            if (SelectedItem != null) {
                if (SelectedItem.Kind == 3) {
                    GameActionSender.GetInstance().SendFourFieldsB(4, SelectedItem.ItemId2, 0, 0);
                    break;
                } else if (SelectedItem.Kind == 7 && SelectedItem.IsSpecialStateTwoOrFour()) {
                    GameActionSender.GetInstance().SendFourFieldsB(5, SelectedItem.ItemId2, (sbyte)option, 1);
                    break;
                } else if (SelectedItem.Kind == 7 && SelectedItem.SubKind == 3) {
                    if (option == 0) {
                        GameActionSender.GetInstance().SendFourFieldsB(6, SelectedItem.ItemId2, 0, 0);
                        break;
                    } else {
                        // `InputReader` is replaced here and read back by case 6. The field is
                        // prefilled with the item's `QuantityText`.
                        InputReader = new SelectionPanel();
                        Unit confirm = new Unit(Strings.ChooseLabel, 6, this);
                        InputReader.ShowTextMessage(Strings.EnterQuantity, confirm, false, SelectedItem.QuantityText);
                        GameClient.SetOverlayDialog(InputReader);
                        break;
                    }
                } else {
                    // SubKind 7 items use request code 14 with the menu option and a count of 1.
                    if (SelectedItem.Kind == 7 && SelectedItem.SubKind == 7) {
                        GameActionSender.GetInstance().SendFourFieldsB(14, SelectedItem.ItemId2, (sbyte)option, 1);
                    }
                    break;
                }
            } else {
                break;
            }
        case 5:
            if (ItemSlots[0] == null) {
                GameClient.ShowMessage(Strings.NoItemChosen);
            } else {
                GameActionSender.GetInstance().SendFourFieldsB(1, ItemSlots[0].ItemId2, 0, 0);
            }
            break;
        // Confirm step for the dialog opened by command 4. Any parse failure (empty, non-numeric
        // or out of int range) gives 1, and so does a negative number; zero is kept as typed. The
        // value is cast to sbyte for the request. The overlay closes even when no item is
        // selected.
        case 6:
            if (SelectedItem != null) {
                int quantity = 1;
                try {
                    quantity = int.Parse(InputReader.InputField.GetText());
                    if (quantity < 0) {
                        quantity = 1;
                    }
                } catch (System.Exception) {
                    quantity = 1;
                }
                GameActionSender.GetInstance().SendFourFieldsB(6, SelectedItem.ItemId2, 1, (sbyte)quantity);
            }
            GameClient.CloseOverlay();
            break;
        // Confirm step for the dialog opened by command 11 for special-state Kind 7 items. It uses
        // the same parsing fallback as case 6, but sends code 5 through `SendFourFields`.
        case 7:
            if (SelectedItem != null) {
                int quantity2 = 1;
                try {
                    quantity2 = int.Parse(InputReader.InputField.GetText());
                    if (quantity2 < 0) {
                        quantity2 = 1;
                    }
                } catch (System.Exception) {
                    quantity2 = 1;
                }
                GameActionSender.GetInstance().SendFourFields(5, SelectedItem.ItemId2, 1, (sbyte)quantity2);
            }
            GameClient.CloseOverlay();
            break;
        // Confirm step for the dialog opened by command 11 for SubKind 3 items. It uses the same
        // parsing fallback and sends code 6 through `SendFourFields`.
        case 8:
            if (SelectedItem != null) {
                int quantity3 = 1;
                try {
                    quantity3 = int.Parse(InputReader.InputField.GetText());
                    if (quantity3 < 0) {
                        quantity3 = 1;
                    }
                } catch (System.Exception) {
                    quantity3 = 1;
                }
                GameActionSender.GetInstance().SendFourFields(6, SelectedItem.ItemId2, 1, (sbyte)quantity3);
            }
            GameClient.CloseOverlay();
            break;
        // Leaves the panel. The skin screen is reset only when effects are on. Control then passes
        // to `nextState`, which is handed its own successor, or to the main screen's idle when
        // there is none.
        case -1:
            if (EffectsEnabled) {
                SkinUpgradeScreen.ResetToSixSlotsEmpty();
            }
            if (nextState != null) {
                nextState.EnterIdleFromState(nextState.nextState);
            } else {
                GameClient.MainGameScreen.StartIdle();
            }
            break;
        case 10:
            // Reads the last entry of `ItemSlots` without a null check, so that slot must hold an
            // item when command 10 arrives. Code 20 carries both its id and its Kind.
            GameActionSender.GetInstance().SendFourFieldsC(20, ItemSlots[ItemSlots.Length - 1].ItemId2, ItemSlots[ItemSlots.Length - 1].Kind, 0);
            break;
        // Works like command 4 but goes through `SendFourFields`. A nonzero option opens a
        // quantity dialog bound to command 7 for special-state items, or to command 8 for SubKind
        // 3 items.
        case 11:
            if (SelectedItem != null) {
                if (SelectedItem.Kind == 3) {
                    GameActionSender.GetInstance().SendFourFields(4, SelectedItem.ItemId2, 0, 0);
                    break;
                } else if (SelectedItem.Kind == 7 && SelectedItem.IsSpecialStateTwoOrFour()) {
                    if (option == 0) {
                        GameActionSender.GetInstance().SendFourFields(5, SelectedItem.ItemId2, 0, 0);
                        break;
                    } else {
                        InputReader = new SelectionPanel();
                        Unit confirm2 = new Unit(Strings.ChooseLabel, 7, this);
                        InputReader.ShowTextMessage(Strings.EnterQuantity, confirm2, false, SelectedItem.QuantityText);
                        GameClient.SetOverlayDialog(InputReader);
                        break;
                    }
                } else if (SelectedItem.Kind == 7 && SelectedItem.SubKind == 3) {
                    if (option == 0) {
                        GameActionSender.GetInstance().SendFourFields(6, SelectedItem.ItemId2, 0, 0);
                        break;
                    } else {
                        InputReader = new SelectionPanel();
                        Unit confirm3 = new Unit(Strings.ChooseLabel, 8, this);
                        InputReader.ShowTextMessage(Strings.EnterQuantity, confirm3, false, SelectedItem.QuantityText);
                        GameClient.SetOverlayDialog(InputReader);
                        break;
                    }
                } else {
                    if (SelectedItem.Kind == 7 && SelectedItem.SubKind == 7) {
                        GameActionSender.GetInstance().SendFourFields(14, SelectedItem.ItemId2, (sbyte)option, 1);
                    }
                    break;
                }
            } else {
                break;
            }
        case 12:
            if (ItemSlots[0] == null) {
                GameClient.ShowMessage(Strings.NoItemChosen);
            } else {
                GameActionSender.GetInstance().SendFourFields(1, ItemSlots[0].ItemId2, 0, 0);
            }
            break;
        }
    }
    /// <summary>
    /// Writes static fields, so the values are shared by every `AutoUpgradePanel`. The width
    /// argument is stored in `Gold`. `SetLayoutArea` below does the same.
    /// </summary>
    public void SetLayout(int left, int top, int width, int height) {
        AutoUpgradePanel.LayoutLeft = left;
        AutoUpgradePanel.LayoutTop = top;
        AutoUpgradePanel.Gold = width;
        AutoUpgradePanel.LayoutHeight = height;
    }
    public virtual Unit GetDefaultButton() {
        return DefaultButton;
    }
    /// <summary>
    /// Engages `CancelButton2`, when it exists, only if the base check refuses. The method itself
    /// returns false in every case.
    /// </summary>
    public override bool CanStartGuard() {
        if (!base.CanStartGuard() && CancelButton2 != null) {
            CancelButton2.Engage();
        }
        return false;
    }
    /// <summary>
    /// `ClampOrWrap` bounds the new index by the last tile index. With full features the camera
    /// moves to the selected row: index 7, 3 columns and `CellSize` 40 give row 2, so 80 minus
    /// `Height`. Index 0 leaves the menu unchanged.
    /// </summary>
    public virtual void SelectPrevious() {
        IsAnimating = true;
        SelectedIndex = FrameRenderer.ClampOrWrap(SelectedIndex, TileList.CountNullSafe() - 1, false);
        if (GameClient.CanUseFullFeatures()) {
            Camera.SetCurrentLevel((SelectedIndex / Columns + 0) * CellSize - Height / 1);
        }
        if (SelectedIndex >= 1) {
            SetMenu(SelectPiece());
        }
    }
    /// <summary>
    /// Effects with Delay above -1 are drawn only on layer 0. Effects with Delay -1 are drawn on
    /// every layer passed in, and lower delays are never drawn. Every queue entry is cast to
    /// `ActorBase2`.
    /// </summary>
    public void DrawEffects(CustomGuiRenderer canvas, int layer) {
        for (int i = 0; i < EffectQueue.CountNullSafe(); i++) {
            ActorBase2 effect = (ActorBase2)EffectQueue.LookupAt(i);
            if (layer == 0 && effect.Delay > -1) {
                effect.DrawEffect(canvas);
            } else if (effect.Delay == -1) {
                effect.DrawEffect(canvas);
            }
        }
    }
    /// <summary>
    /// Same selection step as `SelectPrevious`, but the row is offset by an eighth of `Height`.
    /// Index 7, 3 columns, `CellSize` 40 and `Height` 160 give 80 - 20 = 60. For index 1 and above,
    /// the menu is rebuilt through `BuildSelectionMenu`.
    /// </summary>
    public virtual void SelectNext() {
        IsAnimating = true;
        SelectedIndex = FrameRenderer.ClampOrWrap(SelectedIndex, TileList.CountItems() - 1, false);
        if (GameClient.CanUseFullFeatures()) {
            Camera.SetCurrentLevel((SelectedIndex / Columns + 0) * CellSize - Height / 8);
        }
        if (SelectedIndex >= 1) {
            RefreshItems(BuildSelectionMenu());
        }
    }
    /// <summary>
    /// Starts at index 1, so slot 0 never counts. A match needs both the id and the Kind.
    /// </summary>
    public virtual bool IsBlocked(short itemId, sbyte kind) {
        for (int i = 1; i < ItemSlots.Length; i++) {
            if (ItemSlots[i] != null && ItemSlots[i].ItemId2 == itemId && ItemSlots[i].Kind == kind) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Makes the tile at `SelectedIndex` the selected item. When that tile is null, the previous
    /// `SelectedItem` stays and its list is returned. Mode 109 returns null right after selecting,
    /// which skips the button relabel and the view offset. The action button becomes Remove (index
    /// 1) when the item already sits in slot 1 or later, and Choose (index 0) otherwise.
    /// </summary>
    public virtual ObjectList BuildSelectionMenu() {
        ObjectList result = null;
        GameItem item = (GameItem)TileList.GetItemAt(SelectedIndex);
        if (item != null) {
            if (Mode == 109) {
                SelectedItem = item;
                return null;
            }
            SelectedItem = item;
            ActionButton.Name = Strings.ChooseLabel;
            ActionButton.Index = 0;
            if (IsBlocked(SelectedItem.ItemId2, SelectedItem.Kind)) {
                ActionButton.Name = Strings.RemoveLabel;
                ActionButton.Index = 1;
            }
        }
        if (SelectedItem != null) {
            result = SelectedItem.CreateBlankList();
        }
        if (Mode == 20 || Mode == -52) {
            ComputeViewOffsetB();
        }
        return result;
    }
    /// <summary>
    /// Frame-driven state machine for the upgrade animation. Phases 1 and 3 animate, phases 2 and 4
    /// wait for the result, and any other phase does nothing. On the first animating frame,
    /// `NextActionFrame` is 0: sounds play, an effect travels from waypoint 1 to waypoint 0 and
    /// slot 1 is emptied.
    /// </summary>
    public void UpdateUpgradeEffect() {
        if (Phase == 1 || Phase == 3) {
            FrameCounter++;
            if (NextActionFrame == 0) {
                AudioManager.PlayEffectSlotShifted(26, AudioManager.MusicVolume);
                AudioManager.PlayEffectSlotShifted(27, AudioManager.MusicVolume);
                QueueDrawCommandAlt(30, 0, Waypoints[0][0] + CellSize / 2, Waypoints[0][1] + CellSize / 2, 1000);
                QueueDrawCommand(75, 0, Waypoints[1][0] + CellSize / 2, Waypoints[1][1] + CellSize / 2, Waypoints[0][0] + CellSize / 2, Waypoints[0][1] + CellSize / 2);
                ItemSlots[1] = null;
                // Integer steps run left to right. With Width 240, Spacing 10 and BorderWidth 0:
                // 210 / 6 = 35, times 4 is 140, divided by 5 is 28. The FrameCounter of 1 plus 11
                // plus 28 gives 40.
                NextActionFrame = FrameCounter + 11 + (Width - Spacing * 3 - BorderWidth) / 6 * 4 / 5;
                return;
            }
            if (FrameCounter < NextActionFrame) {
                return;
            }
            // Modes 8, 9 and 13 queue one effect set for phase 1 and another for phase 3.
            // ServerRegion 1 raises the effect 79 variant from 0 or 1 to 2 or 3. Other modes get a
            // single effect.
            if (Mode == 8 || Mode == 9 || Mode == 13) {
                if (Phase == 1) {
                    AudioManager.PlayEffectSlotShifted(28, AudioManager.MusicVolume);
                    int variant = 0;
                    if (GameClient.ServerRegion == 1) {
                        variant = 2;
                    }
                    QueueDrawCommand(79, variant, Waypoints[0][0] + CellSize / 2, Waypoints[0][1] + CellSize / 2, Waypoints[0][0] + CellSize / 2, Waypoints[0][1] + CellSize / 2);
                    QueueDrawCommand(76, 0, Waypoints[0][0] + CellSize / 2, Waypoints[0][1] + CellSize / 2, Waypoints[0][0] + CellSize / 2, Waypoints[0][1] + CellSize / 2);
                    QueueDrawCommand(53, 0, Waypoints[0][0] + CellSize / 2, Waypoints[0][1] + CellSize / 2, Waypoints[0][0] + CellSize / 2, Waypoints[0][1] + CellSize / 2);
                } else if (Phase == 3) {
                    AudioManager.PlayEffectSlotShifted(29, AudioManager.MusicVolume);
                    int variant2 = 1;
                    if (GameClient.ServerRegion == 1) {
                        variant2 = 3;
                    }
                    QueueDrawCommand(79, variant2, Waypoints[0][0] + CellSize / 2, Waypoints[0][1] + CellSize / 2, Waypoints[0][0] + CellSize / 2, Waypoints[0][1] + CellSize / 2);
                    QueueDrawCommand(77, 0, Waypoints[0][0] + CellSize / 2, Waypoints[0][1] + CellSize / 2, Waypoints[0][0] + CellSize / 2, Waypoints[0][1] + CellSize / 2);
                }
            } else {
                AudioManager.PlayEffectSlotShifted(26, AudioManager.MusicVolume);
                QueueDrawCommand(53, 0, Waypoints[0][0] + CellSize / 2, Waypoints[0][1] + CellSize / 2, Waypoints[0][0] + CellSize / 2, Waypoints[0][1] + CellSize / 2);
            }
            // Phase 1 and phase 3 both move to waiting phase 2. The counters reset so the 20-frame
            // wait below starts from zero.
            Phase = 2;
            FrameCounter = 0;
            NextActionFrame = 0;
            return;
        }
        if (Phase != 2 && Phase != 4) {
            return;
        }
        // The result message appears after 20 waiting frames.
        FrameCounter++;
        if (FrameCounter < 20) {
            return;
        }
        // The finished phase is saved before the reset, because modes 10 and 11 repeat only when
        // it was 4.
        int endedPhase = Phase;
        Phase = 0;
        FrameCounter = 0;
        NextActionFrame = 0;
        GameClient.ShowMessage(MessageText);
        if (Mode == 8 || Mode == 13) {
            ItemSlots[0] = null;
            ItemSlots[1] = null;
            return;
        }
        // Mode 9 processes upgrades and reports the slot 0 item with code 9 before both slots are
        // cleared.
        if (Mode == 9) {
            ProcessUpgrades();
            if (ItemSlots[0] != null) {
                GameActionSender.GetInstance().SendFourFieldsC(9, ItemSlots[0].ItemId2, ItemSlots[0].Kind, 1);
            }
            ItemSlots[0] = null;
            ItemSlots[1] = null;
            return;
        }
        if (ItemSlots[0] == null) {
            return;
        }
        // Looks up the current copy of the slot 0 item in `TileList` by Kind and id. A null result
        // means it is gone, and the chain stops.
        GameItem item = GameItem.FindItemByKindE(ItemSlots[0].Kind, ItemSlots[0].ItemId2, TileList);
        if (Mode == 10 || Mode == 11) {
            if (item != null && endedPhase == 4) {
                GameActionSender.GetInstance().SendFiveFields(Mode, 1, ItemSlots[0].ItemId2, ItemSlots[0].Kind, 1);
                return;
            }
            ItemSlots[0] = null;
            return;
        } else {
            // The request is sent again only while the item is still in TileList and has a free
            // socket. With SocketCapacity 3 and two sockets filled it repeats; with three filled,
            // slot 0 is emptied and the chain stops.
            if (item != null && item.SocketIds != null && item.SocketCapacity > item.SocketIds.Length) {
                GameActionSender.GetInstance().SendFiveFields(Mode, 1, ItemSlots[0].ItemId2, ItemSlots[0].Kind, 1);
                return;
            }
            ItemSlots[0] = null;
            return;
        }
    }
    public void SetLayoutArea(int left, int top, int width, int height) {
        AutoUpgradePanel.LayoutLeft = left;
        AutoUpgradePanel.LayoutTop = top;
        AutoUpgradePanel.Gold = width;
        AutoUpgradePanel.LayoutHeight = height;
    }
    /// <summary>
    /// The wait shrinks as `ScrollOffset` grows. Offset 0 gives 800 ms, 100 gives 400 ms, and 50
    /// gives 533.33, truncated to 533. Once the wait has passed, ActiveSlot 1 or 2 sends one code 2
    /// request and turns auto upgrade off; any other slot resets input. `LastActionTime` is not
    /// updated here.
    /// </summary>
    public void TryAutoUpgrade() {
        long now = RuntimeUtils.UnixTimeMilliseconds();
        int interval = (int)(800.0 / (1.0 + GameClient.ScrollOffset / 100.0));
        if (now - LastActionTime >= interval) {
            if (ActiveSlot == 1 || ActiveSlot == 2) {
                GameActionSender.GetInstance().SendItemLevelUp(2, GamePacketHandler.ActiveEventId, ActiveSlot);
                AutoUpgradeEnabled = false;
                return;
            }
            ResetInput();
        }
    }
    /// <summary>
    /// Uses the same layer filter as `DrawEffects`. Layer-0 effects draw their back part and Delay
    /// -1 effects draw their front part.
    /// </summary>
    public void DrawEffectLayers(CustomGuiRenderer canvas, int layer) {
        for (int i = 0; i < EffectQueue.CountNullSafe(); i++) {
            ActorBase2 effect = (ActorBase2)EffectQueue.FetchAt(i);
            if (layer == 0 && effect.Delay > -1) {
                effect.DrawBack(canvas);
            } else if (effect.Delay == -1) {
                effect.DrawFront(canvas);
            }
        }
    }
    /// <summary>
    /// Checks every slot, including slot 0, and returns the inverse of a match.
    /// </summary>
    public virtual bool IsNotInSlots(short itemId, sbyte kind) {
        for (int i = 0; i < ItemSlots.Length; i++) {
            if (ItemSlots[i] != null && ItemSlots[i].ItemId2 == itemId && ItemSlots[i].Kind == kind) {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Returns true unless `Actor.EventList` holds an entry with this id, Kind 5 and at least
    /// `minStars` stars.
    /// </summary>
    public bool LacksItem(short itemId, int minStars) {
        for (int i = 0; i < Actor.EventList.CountDefault(); i++) {
            GameItem item = (GameItem)Actor.EventList.GetItemAt(i);
            if (item != null && item.ItemId2 == itemId && item.Kind == 5 && item.Stars >= minStars) {
                return false;
            }
        }
        return true;
    }
    public virtual void DrawBackground(CustomGuiRenderer canvas) {
    }
    /// <summary>
    /// Centres the tooltip on x and clamps it to the screen. Without equipment, a width of -1 and a
    /// height of 106 are used. With screen width 320, width 100 and x 300: CursorX starts at 250,
    /// 350 passes 315, so it becomes 320 - 100 - 8 = 212. Vertically the box is lifted above the
    /// button bar. A top below 3 snaps to 0.
    /// </summary>
    public void PositionTooltip(GameItem equipment, int x, int y) {
        int width = -1;
        int height = 106;
        if (equipment != null) {
            width = equipment.MaxWidth;
            height = equipment.ContentHeight;
        }
        CursorX = x - width / 2;
        if (CursorX + width > InputRouter.ScaledWidth - 5) {
            CursorX = InputRouter.ScaledWidth - width - 8;
        }
        if (CursorX < 5) {
            CursorX = 5;
        }
        CursorY = y;
        if (CursorY + height > InputRouter.ScaledHeight - GameClient.ButtonHeight - 8) {
            CursorY = InputRouter.ScaledHeight - GameClient.ButtonHeight - height - 6;
        }
        if (CursorY < 3) {
            CursorY = 0;
        }
    }
    public virtual void DrawForeground(CustomGuiRenderer canvas) {
    }
    /// <summary>
    /// Calls the base class `HandleInput` directly, bypassing any override in this class.
    /// </summary>
    public void HandleBaseInput() {
        base.HandleInput();
    }
    public void AddBossAttack(short effectId, int variant, int x, int y, int targetX, int targetY) {
        Actor3 target = null;
        // The attack gets a null target and a variant cast to sbyte. It is drawn later through
        // `EffectQueue` by the draw methods.
        EffectQueue.AppendItem(new BossAttack(effectId, (sbyte)variant, x, y, targetX, targetY, 0, target));
    }
    public virtual Unit GetDefaultCommand() {
        return DefaultButton;
    }
    /// <summary>
    /// Returns three requirement flags; an entry is -1 when the tile it checks is empty. Entry 0 is
    /// 1 when no event-list item matches tile 0's id with at least one star, and 0 otherwise.
    /// </summary>
    public int[] GetRequirementStates() {
        int[] states = new int[3];
        if (ActiveTiles[0] != null) {
            states[0] = (LacksItem(ActiveTiles[0].ItemId2, 1) ? 1 : 0);
        } else {
            states[0] = -1;
        }
        if (ActiveTiles[1] != null) {
            states[1] = (CanPlaceUnit(ActiveTiles[3].ItemId2, ActiveTiles[4].Stars) ? 0 : 1);
        } else {
            states[1] = -1;
        }
        if (ActiveTiles[0] != null) {
            states[2] = ((!HasMatchingTile(ActiveTiles[4].ItemId2, 0)) ? 1 : 1);
        } else {
            states[2] = -1;
        }
        return states;
    }
    /// <summary>
    /// Clears the ornaments and drops the current buttons, then lays out the given menu. In touch
    /// mode the menu becomes `ButtonGroup`. Its first entry is aligned to position 1 and kept as
    /// `CancelCommand`; its second is aligned to position 2 and kept as `DownButton`. Otherwise the
    /// first two entries become the bottom and left ornaments.
    /// </summary>
    public virtual void SetMenu(ObjectList menu) {
        LeftOrnament = null;
        BottomOrnament = null;
        ButtonGroup.DropAll();
        if (menu != null) {
            if (GameClient.IsTouchMode) {
                ButtonGroup = menu;
                for (int i = 0; i < ButtonGroup.CountNullSafe(); i++) {
                    Unit button = (Unit)ButtonGroup.LookupAt(i);
                    if (i == 0) {
                        button = (CancelCommand = FrameRenderer.AlignPosition(button, 1));
                    }
                    if (i == 1) {
                        button = FrameRenderer.AlignPosition(button, 2);
                        DownButton = button;
                    }
                }
            } else {
                for (int j = 0; j < menu.CountNullSafe(); j++) {
                    Unit button2 = (Unit)menu.LookupAt(j);
                    if (j == 0) {
                        BottomOrnament = button2;
                    }
                    if (j == 1) {
                        LeftOrnament = button2;
                    }
                }
            }
        }
        // The standard buttons come next. In touch mode they are pushed even when menu is null.
        // With full features, `DownButton` and `AttackButton` are overwritten with `CancelButton2`
        // and `BackButton`, replacing the `DownButton` taken from the menu.
        if (GameClient.IsTouchMode) {
            if (Mode == 20) {
                ButtonGroup.PushBack(CancelButton2);
                LeftOrnament = BackButton;
                if (GameClient.CanUseFullFeatures()) {
                    DownButton = CancelButton2;
                    AttackButton = BackButton;
                    return;
                }
            } else {
                // Modes 18 and 22 put Back on the right ornament and skip the focused button.
                if (Mode == 18 || Mode == 22) {
                    ButtonGroup.PushBack(CancelButton2);
                    RightOrnament = BackButton;
                    if (GameClient.CanUseFullFeatures()) {
                        DownButton = CancelButton2;
                        AttackButton = BackButton;
                    }
                    return;
                }
                ButtonGroup.PushBack(CancelButton2);
                ButtonGroup.PushBack(BackButton);
                Unit focused = GetFocusedButton();
                if (focused != null) {
                    ButtonGroup.PushBack(focused);
                }
                if (GameClient.CanUseFullFeatures()) {
                    DownButton = CancelButton2;
                    AttackButton = BackButton;
                    return;
                }
            }
        } else {
            // Outside touch mode, Mode 20 shows only Back on the left. Every other mode adds
            // `CancelButton3` on the right.
            if (Mode == 20) {
                LeftOrnament = BackButton;
                return;
            }
            RightOrnament = CancelButton3;
            LeftOrnament = BackButton;
        }
    }
    /// <summary>
    /// Uses the same wait formula as `TryAutoUpgrade`, measured from `CooldownTicks`. An empty rank
    /// text from the slot states means every requirement is met. Tiles 1 to 3 are then sent with
    /// codes 5, 6 and 14, and tile 2 sends its Stars as the count. After that, tile 0 is upgraded
    /// with code 2. `IsLocked` is cleared on both paths, but not when returning early.
    /// </summary>
    public void RunAutoUpgrade() {
        long now = RuntimeUtils.UnixTimeMilliseconds();
        int interval = (int)(800.0 / (1.0 + GameClient.ScrollOffset / 100.0));
        if (now - CooldownTicks < interval) {
            return;
        }
        string text = BuildRankText(GetSlotStates());
        if (text.Equals("")) {
            // Only indices 1, 2 and 3 send anything; the switch ignores any higher tile.
            for (int i = 1; i < ActiveTiles.Length; i++) {
                if (ActiveTiles[i] != null) {
                    switch (i) {
                    case 1:
                        GameActionSender.GetInstance().SendFourFieldsB(5, ActiveTiles[i].ItemId2, 1, 1);
                        break;
                    case 2:
                        GameActionSender.GetInstance().SendFourFieldsB(6, ActiveTiles[i].ItemId2, 1, (sbyte)ActiveTiles[i].Stars);
                        break;
                    case 3:
                        GameActionSender.GetInstance().SendFourFieldsB(14, ActiveTiles[i].ItemId2, 1, 1);
                        break;
                    }
                }
            }
            // The upgrade needs both a tile 0 item and an `ActiveSlot` other than -1. Otherwise
            // the statics are reset without sending.
            if (ActiveTiles[0] != null && ActiveSlot != -1) {
                GameActionSender.GetInstance().SendFourFieldsB(2, ActiveTiles[0].ItemId2, ActiveSlot, 0);
            } else {
                ResetStatics2();
            }
        } else {
            ResetStatics2();
            GameClient.ShowMessage(text + Strings.MissingRequirementSuffix);
        }
        IsLocked = false;
    }
}
