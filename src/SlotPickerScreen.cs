/*
 * Shows a two-slot picker panel on top of another game state. The player picks one of the first
 * two entries of Actor.ShopStock, then readies, cancels or leaves. The constructor lays out the
 * panel from the InputRouter viewport and builds four Units, whose ids come back through
 * OnItemChanged and become GameActionSender messages. Each ApplyState method empties Controls and
 * rebuilds it, together with the AttackButton, DownButton, BottomOrnament and RightOrnament
 * fields, for phase 0 (select), 1 (waiting), 2 (done) or 3 (select again). Render2, UpdateSlots
 * and HandleInput then read state, selectedIndex and Controls. Touch mode hit-tests the slots and
 * draws Controls directly; keyboard mode moves selectedIndex with direction keys and leaves the
 * buttons to the base class.
 */
using UnityEngine;

public class SlotPickerScreen : GameState {
    //Fields
    public static SlotPickerScreen Instance;
    /// <summary>
    /// Text drawn centred near the panel's bottom edge. The ApplyState methods set it to the
    /// select, waiting or done string. In state 1, Render2 adds its animated dots to a local copy,
    /// so this field itself never gains dots.
    /// </summary>
    public string StatusText = "";
    /// <summary>
    /// Holds the buttons active in the current phase. Every ApplyState method empties it and then
    /// adds at most two Units. In touch mode, only these Units are updated by UpdateSlots and drawn
    /// by Render2.
    /// </summary>
    public ObjectList Controls = new ObjectList();
    /// <summary>
    /// Built once from GameScreen.Current2's TemplateId, and it also takes Current2's Target and
    /// uses Current2 as its Layout. Render2 draws it inside the menu panel, so its template is the
    /// one Current2 had when the screen was constructed.
    /// </summary>
    ItemSlot previewSlot;
    /// <summary>
    /// Top-left corner and size of the panel in screen pixels. Every drawn or hit-tested coordinate
    /// in this class is an offset from PositionX and PositionY.
    /// </summary>
    int PositionX, PositionY, panelWidth, panelHeight;
    /// <summary>
    /// Last phase passed to an ApplyState method. Render2 only checks for 1, which turns on the
    /// waiting dots.
    /// </summary>
    int state = 0;
    /// <summary>
    /// Edge length in pixels of one slot. UpdateSlots uses it for the square hit area, and
    /// DrawOverlay takes it as the item size, so the click area matches the drawn item.
    /// </summary>
    int slotSize = 56;
    /// <summary>
    /// Index into slotPositions and Actor.ShopStock of the highlighted slot, where -1 means none.
    /// Touch mode keeps the initial -1 until a slot is tapped, while the keyboard branch of the
    /// constructor sets 0.
    /// </summary>
    int selectedIndex = -1;
    /// <summary>
    /// Slot centres relative to the panel corner: both at x 190, at y 60 and 125, so the slots are
    /// stacked 65 pixels apart. Render2 draws its outline 27 pixels up and left of these points and
    /// UpdateSlots subtracts slotSize/2, which keeps drawing and clicking centred on the same spot.
    /// </summary>
    int[][] slotPositions = new int[][]{
        new int[]{190, 60},
        new int[]{190, 125}
    };
    /// <summary>
    /// readyButton and cancelButton take turns in Controls depending on the phase. TextLabel is
    /// added in phases 0, 1 and 3, and selectButton is laid out only in keyboard mode.
    /// </summary>
    Unit TextLabel, readyButton, cancelButton, selectButton;

    //Constructors
    public SlotPickerScreen() {
        // The fixed offsets used further down (190, 169, 22, 13) assume a 240 by 215 panel, so
        // changing these sizes means checking them too.
        panelWidth = 240;
        panelHeight = 215;
        // Worked example: with ViewportWidth 400 and ViewportHeight 300, PositionX = 400 - 120 =
        // 280 and PositionY = 300 - 107 = 193, since integer division of 215 by 2 gives 107.
        PositionX = InputRouter.ViewportWidth - panelWidth/2;
        PositionY = InputRouter.ViewportHeight - panelHeight/2;
        // Without touch the panel moves up 18 pixels, so the PositionY of 193 in the example above
        // becomes 175.
        if(!GameClient.IsTouchMode) PositionY -= 18;
        // Current2 must already be set when this constructor runs, because its TemplateId, Target
        // and the object itself are read here.
        previewSlot = new ItemSlot(GameScreen.Current2.TemplateId);
        previewSlot.Target = GameScreen.Current2.Target;
        previewSlot.Layout = GameScreen.Current2;
        // The numbers -1, 1, 2 and 3 given to these Units are the same values OnItemChanged
        // switches on. Changing one here means changing its case there.
        TextLabel = new Unit(Strings.CloseLabel, -1, this);
        readyButton = new Unit(Strings.ReadyLabel, 1, this);
        cancelButton = new Unit(Strings.CancelLabel, 2, this);
        selectButton = new Unit(Strings.SelectLabel, 3, this);
        // Touch mode gives the buttons absolute screen positions. readyButton and cancelButton
        // share the point 190,169 inside the panel, which works because no ApplyState phase puts
        // both into Controls at once.
        if(GameClient.IsTouchMode){
            readyButton.Place(
                    PositionX + 190,
                    PositionY + 169,
                    null, readyButton.Name);
            cancelButton.Place(
                    PositionX + 190,
                    PositionY + 169,
                    null, cancelButton.Name);
            // The close control sits 13 pixels in from the panel's top-right corner and is drawn
            // with TextStyle.SheetA and an empty label string.
            TextLabel.Place(
                    PositionX + panelWidth - 13,
                    PositionY + 13,
                    TextStyle.SheetA, "");
        } else {
            // Without touch, FrameRenderer.AlignPosition places the buttons instead. Ready and
            // cancel share alignment 0, the close label uses 2 and select uses 1.
            FrameRenderer.AlignPosition(readyButton, 0);
            FrameRenderer.AlignPosition(cancelButton, 0);
            FrameRenderer.AlignPosition(TextLabel, 2);
            FrameRenderer.AlignPosition(selectButton, 1);
            // Keyboard mode starts with the first slot highlighted, so Render2 draws the animated
            // selection frame around slot 0 before any key is pressed.
            selectedIndex = 0;
        }
    }

    //Methods
    public void AdjustSelectedSlot01(int amount) {
        // The amount test runs before the null check, and both must pass. With the threshold above
        // 1, amount 2 reaches HandleInput(2) while amount 1, 0 or below is dropped.
        if(amount > 1 && readyButton != null)
            readyButton.HandleInput(amount);
    }

    /// <summary>
    /// Same forwarding with the stricter threshold: only amounts of 2 or more reach
    /// readyButton.HandleInput.
    /// </summary>
    public void AdjustSelectedSlot02(int amount) {
        if(amount > 1 && readyButton != null)
            readyButton.HandleInput(amount);
    }

    /// <summary>
    /// Again the threshold is above 1, so a single-step amount of 1 does nothing here.
    /// </summary>
    public void AdjustSelectedSlot03(int amount) {
        if(amount > 1 && readyButton != null)
            readyButton.HandleInput(amount);
    }

    /// <summary>
    /// Switches the picker to a phase: empties Controls, records the phase in state, then fills
    /// Controls and the four navigation fields. Any value other than 0 to 3 leaves Controls empty
    /// and StatusText unchanged.
    /// </summary>
    public void ApplyState01(sbyte newState) {
        // Controls is emptied before anything is added, so the list ends up holding only this
        // phase's buttons.
        Controls.ClearItems();
        // state is written before the switch, so even an unknown phase value is stored and Render2
        // reads it.
        state = newState;
        switch(newState) {
            case 0:
                // Only case 0 calls an Enter method on Instance, passing GameClient.CurrentScreen;
                // this method uses EnterGuardFromState. Case 3 builds the same controls without
                // that call.
                Instance.EnterGuardFromState(GameClient.CurrentScreen);
                // StatusText is written through the static Instance rather than through this
                // object, and Render2 reads the field of the object it is drawn on.
                Instance.StatusText = Strings.SelectPrompt;
                Controls.EnqueueItem(readyButton);
                Controls.EnqueueItem(TextLabel);
                // readyButton takes AttackButton and BottomOrnament, and TextLabel takes
                // DownButton and RightOrnament; every select phase in this class uses this same
                // pairing.
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 0 here sets Cooldown 0 with no hover. If Initialize runs later while
                // Cooldown is still 0, it keeps IsHovered false.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = false;
                break;
            // The waiting phase swaps cancelButton in for readyButton in both Controls and
            // navigation, and leaves readyButton's Cooldown and IsHovered unchanged.
            case 1:
                Instance.StatusText = Strings.WaitingText;
                Controls.AppendItem(cancelButton);
                Controls.PutItem(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            // The done phase adds nothing and nulls all four navigation fields, so Controls stays
            // empty after the clear above.
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            // Phase 3 shows the select prompt again with the phase 0 controls but skips the Enter
            // call on Instance.
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.AppendValue(readyButton);
                Controls.AddEntry(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 1 with IsHovered true survives Initialize, because Initialize only
                // clears the hover when Cooldown is 0.
                readyButton.Cooldown = 1;
                readyButton.IsHovered = true;
                break;
        }
    }

    /// <summary>
    /// Forwards only amounts above 1; amount 1 is ignored.
    /// </summary>
    public void AdjustSelectedSlot04(int amount) {
        if(amount > 1 && readyButton != null)
            readyButton.HandleInput(amount);
    }

    /// <summary>
    /// Follows the same four-phase layout as ApplyState01, but enters phase 0 through
    /// EnterIdleFromState and empties Controls with EmptyList.
    /// </summary>
    public void ApplyState02(sbyte newState) {
        Controls.EmptyList();
        state = newState;
        switch(newState) {
            case 0:
                // Idle entry here, instead of the guard entry used by ApplyState01.
                Instance.EnterIdleFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.PushBack(readyButton);
                Controls.AddEndNode(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 0 here uses Cooldown 1 with no hover, while phase 3 below uses Cooldown 0.
                readyButton.Cooldown = 1;
                readyButton.IsHovered = false;
                break;
            case 1:
                // The waiting text is set before cancelButton and TextLabel are added; navigation
                // then points at cancelButton.
                Instance.StatusText = Strings.WaitingText;
                Controls.AppendItem(cancelButton);
                Controls.PushBack(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.AddEndNode(readyButton);
                Controls.AddItemTail(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 0 with hover off, which is already the state Initialize would leave.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = false;
                break;
        }
    }

    /// <summary>
    /// Threshold above 0, so any positive amount, including 1, reaches readyButton; zero and
    /// negative amounts are dropped.
    /// </summary>
    public void AdjustSelectedSlot05(int amount) {
        if(amount > 0 && readyButton != null)
            readyButton.HandleInput(amount);
    }

    /// <summary>
    /// Same phase layout; phase 0 goes through EnterMoveFromState, and Controls is emptied with
    /// ClearNodes.
    /// </summary>
    public void ApplyState03(sbyte newState) {
        Controls.ClearNodes();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterMoveFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.AppendItem(readyButton);
                Controls.IncludeItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 0 with hover on: a later Initialize call would switch the hover off
                // while Cooldown is still 0.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = true;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // cancelButton and TextLabel become the only two controls while waiting.
                Controls.IncludeItem(cancelButton);
                Controls.AddEntry(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                // All navigation is cleared, so no button is reachable in the done phase.
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.AddItemTail(readyButton);
                Controls.SuffixItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 3 here sets Cooldown 1 with no hover, the opposite Cooldown from phase 0
                // in this method.
                readyButton.Cooldown = 1;
                readyButton.IsHovered = false;
                break;
        }
    }

    /// <summary>
    /// Any positive amount is forwarded, with the same null guard on readyButton.
    /// </summary>
    public void AdjustSelectedSlot06(int amount) {
        if(amount > 0 && readyButton != null)
            readyButton.HandleInput(amount);
    }

    /// <summary>
    /// Needs an amount of at least 2 before forwarding.
    /// </summary>
    public void AdjustSelectedSlot07(int amount) {
        if(amount > 1 && readyButton != null)
            readyButton.HandleInput(amount);
    }

    /// <summary>
    /// Four-phase layout with EnterCrouchFromState on phase 0 and DropAll as the clear.
    /// </summary>
    public void ApplyState04(sbyte newState) {
        Controls.DropAll();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterCrouchFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.AppendNode(readyButton);
                Controls.AppendItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 1 without hover in phase 0.
                readyButton.Cooldown = 1;
                readyButton.IsHovered = false;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // The waiting phase again pairs cancelButton with TextLabel in Controls and
                // navigation.
                Controls.IncludeItem(cancelButton);
                Controls.SuffixItem(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.PushItem(readyButton);
                Controls.AddEntry(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 3 resets Cooldown to 0 and hover off, unlike phase 0 of this method.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = false;
                break;
        }
    }

    /// <summary>
    /// Four-phase layout using EnterGuardFromState and ClearAllEntries.
    /// </summary>
    public void ApplyState05(sbyte newState) {
        Controls.ClearAllEntries();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterGuardFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.AppendValue(readyButton);
                Controls.EnqueueItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 0 leaves readyButton at Cooldown 0 and hovered.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = true;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // Waiting controls are cancelButton then TextLabel.
                Controls.PutItem(cancelButton);
                Controls.EnqueueItem(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.AddEndNode(readyButton);
                Controls.AppendItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 1 and hovered, which Initialize leaves alone.
                readyButton.Cooldown = 1;
                readyButton.IsHovered = true;
                break;
        }
    }

    /// <summary>
    /// Four-phase layout with EnterIdleFromState, emptying Controls through EmptyAll.
    /// </summary>
    public void ApplyState06(sbyte newState) {
        Controls.EmptyAll();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterIdleFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.AppendValue(readyButton);
                Controls.QueueItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 0, no hover, for the first select phase.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = false;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                Controls.PutItem(cancelButton);
                // TextLabel stays in Controls while waiting, so the close command is still
                // available.
                Controls.AppendNode(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.AppendNode(readyButton);
                Controls.AddTrailing(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 3 uses Cooldown 1 with hover on, unlike phase 0 here.
                readyButton.Cooldown = 1;
                readyButton.IsHovered = true;
                break;
        }
    }

    /// <summary>
    /// Four-phase layout with EnterGuardFromState and EmptyCollection as the clear.
    /// </summary>
    public void ApplyState07(sbyte newState) {
        Controls.EmptyCollection();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterGuardFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.PushBack(readyButton);
                Controls.StackItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 1, no hover in phase 0; phase 3 below sets the same pair.
                readyButton.Cooldown = 1;
                readyButton.IsHovered = false;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                Controls.AppendValue(cancelButton);
                Controls.AttachItem(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                // The done phase leaves nothing selectable.
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.IncludeItem(readyButton);
                Controls.AppendNode(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Same Cooldown and hover as phase 0, so phases 0 and 3 differ only in the Enter
                // call and the add methods used.
                readyButton.Cooldown = 1;
                readyButton.IsHovered = false;
                break;
        }
    }

    /// <summary>
    /// Positive amounts, including 1, are forwarded to readyButton.
    /// </summary>
    public void AdjustSelectedSlot10(int amount) {
        if(amount > 0 && readyButton != null)
            readyButton.HandleInput(amount);
    }

    /// <summary>
    /// Four-phase layout; phase 0 calls the plain EnterFromState and Controls is emptied with
    /// PurgeItems.
    /// </summary>
    public void ApplyState08(sbyte newState) {
        Controls.PurgeItems();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.AppendNode(readyButton);
                Controls.AddLast(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 0, no hover.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = false;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // The waiting phase adds cancelButton before TextLabel.
                Controls.EnlistItem(cancelButton);
                Controls.PutItem(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.AddItemTail(readyButton);
                Controls.AttachItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 3 repeats the Cooldown 0 and no-hover pair from phase 0.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = false;
                break;
        }
    }

    /// <summary>
    /// Threshold above 1, so single steps are ignored.
    /// </summary>
    public void AdjustSelectedSlot08(int amount) {
        if(amount > 1 && readyButton != null)
            readyButton.HandleInput(amount);
    }

    /// <summary>
    /// Also requires an amount of at least 2.
    /// </summary>
    public void AdjustSelectedSlot09(int amount) {
        if(amount > 1 && readyButton != null)
            readyButton.HandleInput(amount);
    }

    /// <summary>
    /// Four-phase layout with EnterIdleFromState, DropAll, and PushBack for every addition.
    /// </summary>
    public void ApplyState09(sbyte newState) {
        Controls.DropAll();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterIdleFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.PushBack(readyButton);
                Controls.PushBack(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 0, no hover, in both phase 0 and phase 3 of this method.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = false;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // cancelButton and TextLabel are both added with PushBack.
                Controls.PushBack(cancelButton);
                Controls.PushBack(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.PushBack(readyButton);
                Controls.PushBack(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Matches phase 0 apart from skipping the Enter call.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = false;
                break;
        }
    }

    /// <summary>
    /// Accepts any positive amount.
    /// </summary>
    public void AdjustSelectedSlot11(int amount) {
        if(amount > 0 && readyButton != null)
            readyButton.HandleInput(amount);
    }

    /// <summary>
    /// Four-phase layout with EnterCrouchFromState and DropAll.
    /// </summary>
    public void ApplyState10(sbyte newState) {
        Controls.DropAll();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterCrouchFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.AppendItem(readyButton);
                Controls.EnqueueItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 0 with no hover here; phase 3 sets the same pair.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = false;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // Waiting controls: cancelButton, then TextLabel.
                Controls.IncludeItem(cancelButton);
                Controls.AttachItem(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.AppendNode(readyButton);
                Controls.AppendValue(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 3 settings equal phase 0's.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = false;
                break;
        }
    }

    /// <summary>
    /// Positive amounts are forwarded.
    /// </summary>
    public void AdjustSelectedSlot12(int amount) {
        if(amount > 0 && readyButton != null)
            readyButton.HandleInput(amount);
    }

    /// <summary>
    /// Only amounts of 2 or more are forwarded.
    /// </summary>
    public void AdjustSelectedSlot13(int amount) {
        if(amount > 1 && readyButton != null)
            readyButton.HandleInput(amount);
    }

    //Draw
    public override void Render2(CustomGuiRenderer canvas) {
        // The state behind this panel is drawn first, so the picker appears on top of it.
        if(nextState != null)
            nextState.Render2(canvas);
        // The canvas transform is reset before the panel is drawn, so the transform nextState left
        // behind does not carry into the panel's pixel coordinates.
        GameClient.ResetCanvasTransform(canvas);
        // Only the board background is skipped when HideBoard is set; the menu panel, slots and
        // text still draw.
        if(!GameClient.HideBoard)
            FrameRenderer.DrawBoard2(canvas, PositionX, PositionY,
                        panelWidth, panelHeight);

        // The menu panel sits at 22,30 inside the board. In low-graphics mode it is drawn 6 pixels
        // wider than FrameRenderer.MenuWidth.
        if(GameClient.IsLowGraphics)
            FrameRenderer.DrawPanel(canvas, PositionX + 22,
                        PositionY + 30,
                        FrameRenderer.MenuWidth + 6, FrameRenderer.MenuHeight, 3);
        else FrameRenderer.DrawPanel(canvas, PositionX + 22,
                    PositionY + 30,
                    FrameRenderer.MenuWidth, FrameRenderer.MenuHeight, 3);

        // The preview slot is drawn over the menu panel's rectangle, using the unwidened MenuWidth
        // in both graphics modes.
        SelectionMenu.DrawEntryFrame26(canvas, previewSlot,
                PositionX + 22, PositionY + 30,
                FrameRenderer.MenuWidth, FrameRenderer.MenuHeight);

        // Bar along the bottom: with panelHeight 215 its top is PositionY + 188, and it is
        // panelWidth - 44 = 196 pixels wide starting 22 in.
        FrameRenderer.DrawPortrait(canvas, PositionX + 22,
                PositionY + panelHeight - 22 - 5, panelWidth - (2*22),
                20, 1, 1);

        // The dots are added to a local copy. Example: FrameCounter 25 gives 25/6 = 4 and 4 % 3 =
        // 1, so one dot; the count cycles 0, 1, 2, changing every 6 frames.
        string strSelGam = StatusText;
        if(state == 1)
            for(int i=0; i<GameClient.FrameCounter/6%3; i++)
                strSelGam +=".";

        // Text is centred on the panel's middle x at PositionY + 192 (215 - 12 - 6 - 5).
        TextTheme.Preset04.DrawTextBlock(canvas, strSelGam,
                PositionX + panelWidth / 2,
                PositionY + panelHeight - 12 - 6 - 5, 2);

        // Each stock entry is drawn at the slotPositions centre with the same index.
        for(int n=0; n<Actor.ShopStock.Length; n++){
            if(GameClient.IsLowGraphics){
                // Low graphics: a 54-pixel outline starts 27 up and left of the centre (190 + 3 -
                // 30 = 163 on x), so it is centred on the slot.
                canvas.SetColorFromInt(8336436);
                canvas.DrawBoxOutline(PositionX + slotPositions[n][0] + 3 - 30, PositionY + slotPositions[n][1] + 3 - 30,
                        54, 54);
                // The selected slot gets a second 56-pixel outline starting 28 off the centre, one
                // pixel outside the first on every side.
                if(n == selectedIndex){
                    canvas.SetColorFromInt(16770418);
                    canvas.DrawBoxOutline(PositionX + slotPositions[n][0] + 2 - 30, PositionY + slotPositions[n][1] + 2 - 30,
                            56, 56);
                }

                // An empty entry gets only its outline. An item is drawn one pixel right of the
                // centre at slotSize.
                if(Actor.ShopStock[n] != null)
                    Actor.ShopStock[n].DrawOverlay(canvas, PositionX + slotPositions[n][0] + 1, PositionY + slotPositions[n][1], slotSize);
            } else {
                // Full graphics: sprite 0 of DefaultSpriteSet08 is the slot background, drawn at
                // scale 3 for every slot.
                canvas.DrawSpriteScaled(FrameRenderer.DefaultSpriteSet08[0], PositionX + slotPositions[n][0], PositionY + slotPositions[n][1], 3);
                // Sprite 1 is drawn in the slot when the stock entry is null.
                if(Actor.ShopStock[n] != null)
                    Actor.ShopStock[n].DrawOverlay(canvas, PositionX + slotPositions[n][0] + 1, PositionY + slotPositions[n][1], slotSize);
                else
                    canvas.DrawSpriteScaled(FrameRenderer.DefaultSpriteSet08[1], PositionX + slotPositions[n][0], PositionY + slotPositions[n][1], 3);

                // The selection frame is drawn only without touch. Its 72 by 70 source rectangle
                // sits at y 0 or y 70, switching every 4 frames: frames 0 to 3 use y 0, frames 4
                // to 7 use y 70.
                if(!GameClient.IsTouchMode && n == selectedIndex)
                    canvas.DrawHolderScaled(FrameRenderer.DefaultSpriteSet08[4], 0,
                            70*(GameClient.FrameCounter/4%2), 72, 70, 0,
                            PositionX + slotPositions[n][0],
                            PositionY + slotPositions[n][1], 3);
            }
        }
        // In touch mode each Unit in Controls is drawn at its own X and Y; otherwise base.Render2
        // does the button drawing.
        if(GameClient.IsTouchMode){
            for (int n = 0; n < Controls.CountNullSafe (); n++) {
                Unit r = (Unit) Controls.LookupAt (n);
                r.Render2 (canvas, r.X, r.Y);
            }
        } else base.Render2(canvas);
    }
    //Draw End

    public void ApplyState11(sbyte newState) {
        // Four-phase layout with EnterCrouchFromState and PurgeItems as the clear.
        Controls.PurgeItems();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterCrouchFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.QueueItem(readyButton);
                Controls.AppendItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 0 sets Cooldown 0 and hovered; Initialize would later drop that hover.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = true;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // While waiting, cancelButton is added before TextLabel.
                Controls.SuffixItem(cancelButton);
                Controls.QueueItem(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.IncludeItem(readyButton);
                Controls.StackItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 3 uses Cooldown 1 with hover, a pair Initialize does not change.
                readyButton.Cooldown = 1;
                readyButton.IsHovered = true;
                break;
        }
    }

    //Update key
    public override void OnItemChanged (int command, int index){
        // Commands arrive with the Unit ids set in the constructor, and after every case the base
        // handler still runs.
        switch(command){
            // Close sends -1 and then shows the leaving text through ShowErrorDialog with true.
            case -1:
                GameActionSender.GetInstance().SendSbyteD(-1);
                GameClient.ShowErrorDialog(Strings.LeavingText, true);
                break;

            // Ready sends 1.
            case 1:
                GameActionSender.GetInstance().SendSbyteD(1);
                break;

            // Cancel arrives as id 2 but sends 3, so the id and the sent value differ here.
            case 2:
                GameActionSender.GetInstance().SendSbyteD(3);
                break;
            // Confirm sends quantity 0 with the selected entry's TemplateId, and sends nothing
            // when that entry is null.
            case 3:
                if(Actor.ShopStock[selectedIndex] != null)
                    GameActionSender.GetInstance().SendItemQuantity(0,
                            Actor.ShopStock[selectedIndex].TemplateId);
                break;
        }
        // Runs for every command value, including ones not listed above.
        base.OnItemChanged(command, index);
    }
    //Update key End

    public void AdjustSelectedSlot14(int amount) {
        // Ignores amounts of 1 or less.
        if(amount > 1 && readyButton != null)
            readyButton.HandleInput(amount);
    }

    /// <summary>
    /// Four-phase layout with EnterIdleFromState, emptying Controls through EraseAll.
    /// </summary>
    public void ApplyState12(sbyte newState) {
        Controls.EraseAll();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterIdleFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.StackItem(readyButton);
                Controls.PutItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 0 and hovered in both phase 0 and phase 3 of this method.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = true;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // The waiting phase adds cancelButton then TextLabel.
                Controls.AppendNode(cancelButton);
                Controls.EnqueueItem(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.StackItem(readyButton);
                Controls.PushItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Same pair as phase 0, so Initialize would clear the hover in either.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = true;
                break;
        }
    }

    /// <summary>
    /// Four-phase layout that enters phase 0 through EnterAttackFromState and clears with
    /// ClearAllEntries.
    /// </summary>
    public void ApplyState13(sbyte newState) {
        Controls.ClearAllEntries();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterAttackFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.EnqueueItem(readyButton);
                Controls.AttachItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 0, no hover, on the first entry.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = false;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // cancelButton and TextLabel are the waiting controls.
                Controls.EnlistItem(cancelButton);
                Controls.AddLast(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.AddItemTail(readyButton);
                Controls.AttachItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 3 sets Cooldown 1 without hover.
                readyButton.Cooldown = 1;
                readyButton.IsHovered = false;
                break;
        }
    }

    /// <summary>
    /// Four-phase layout with the plain EnterFromState and DropAll as the clear.
    /// </summary>
    public void ApplyState14(sbyte newState) {
        Controls.DropAll();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.PushBack(readyButton);
                Controls.AddLast(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 0 and phase 3 both add with PushBack and AddLast and set Cooldown 0
                // without hover; only the Enter call differs.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = false;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // cancelButton is added before TextLabel for the waiting phase.
                Controls.AppendItem(cancelButton);
                Controls.AddItemTail(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.PushBack(readyButton);
                Controls.AddLast(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                readyButton.Cooldown = 0;
                readyButton.IsHovered = false;
                break;
        }
    }

    /// <summary>
    /// Four-phase layout with EnterCrouchFromState and ResetItems.
    /// </summary>
    public void ApplyState15(sbyte newState) {
        Controls.ResetItems();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterCrouchFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.EnlistItem(readyButton);
                Controls.EnqueueItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 1 and hovered in phase 0.
                readyButton.Cooldown = 1;
                readyButton.IsHovered = true;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // Waiting phase: cancelButton, then TextLabel.
                Controls.StackItem(cancelButton);
                Controls.AppendItem(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.AddEndNode(readyButton);
                Controls.AppendItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 3 drops back to Cooldown 0 and no hover.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = false;
                break;
        }
    }

    /// <summary>
    /// Four-phase layout with EnterCrouchFromState and EraseAll.
    /// </summary>
    public void ApplyState16(sbyte newState) {
        Controls.EraseAll();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterCrouchFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.EnqueueItem(readyButton);
                Controls.QueueItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 1, no hover; phase 3 below repeats it.
                readyButton.Cooldown = 1;
                readyButton.IsHovered = false;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // cancelButton and TextLabel are added for waiting.
                Controls.AttachItem(cancelButton);
                Controls.AddLast(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.IncludeItem(readyButton);
                Controls.AddEntry(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Identical Cooldown and hover to phase 0.
                readyButton.Cooldown = 1;
                readyButton.IsHovered = false;
                break;
        }
    }

    /// <summary>
    /// Four-phase layout with the plain EnterFromState and WipeAll.
    /// </summary>
    public void ApplyState17(sbyte newState) {
        Controls.WipeAll();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.AddLast(readyButton);
                Controls.StackItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 1 and hovered for the first select phase.
                readyButton.Cooldown = 1;
                readyButton.IsHovered = true;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // Both waiting controls are added with AppendValue.
                Controls.AppendValue(cancelButton);
                Controls.AppendValue(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.PushItem(readyButton);
                Controls.AddLast(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 3 uses Cooldown 0 without hover.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = false;
                break;
        }
    }

    /// <summary>
    /// Four-phase layout with EnterGuardFromState, clearing with ClearItems.
    /// </summary>
    public void ApplyState18(sbyte newState) {
        Controls.ClearItems();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterGuardFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.PushBack(readyButton);
                Controls.EnlistItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 0, no hover.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = false;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // cancelButton is added before TextLabel.
                Controls.PushBack(cancelButton);
                Controls.StackItem(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.AppendNode(readyButton);
                Controls.AppendItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 3 sets Cooldown 0 with hover, which a later Initialize would clear.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = true;
                break;
        }
    }

    /// <summary>
    /// Four-phase layout with EnterCrouchFromState and EmptyCollection.
    /// </summary>
    public void ApplyState19(sbyte newState) {
        Controls.EmptyCollection();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterCrouchFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.PushBack(readyButton);
                Controls.PushBack(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 1 and hovered; both PushBack calls add readyButton and TextLabel.
                readyButton.Cooldown = 1;
                readyButton.IsHovered = true;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // The waiting phase pairs cancelButton with TextLabel.
                Controls.AttachItem(cancelButton);
                Controls.AddLast(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.EnlistItem(readyButton);
                Controls.QueueItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 3 keeps Cooldown 1 but turns the hover off.
                readyButton.Cooldown = 1;
                readyButton.IsHovered = false;
                break;
        }
    }

    /// <summary>
    /// Forwards only amounts above 1.
    /// </summary>
    public void AdjustSelectedSlot15(int amount) {
        if(amount > 1 && readyButton != null)
            readyButton.HandleInput(amount);
    }

    /// <summary>
    /// Forwards any positive amount.
    /// </summary>
    public void AdjustSelectedSlot16(int amount) {
        if(amount > 0 && readyButton != null)
            readyButton.HandleInput(amount);
    }

    /// <summary>
    /// Four-phase layout with EnterGuardFromState and ClearItems.
    /// </summary>
    public void ApplyState20(sbyte newState) {
        Controls.ClearItems();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterGuardFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.AddLast(readyButton);
                Controls.PushItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 0 and hovered in phase 0.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = true;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // cancelButton and TextLabel for the waiting phase.
                Controls.AppendItem(cancelButton);
                Controls.PutItem(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.PushItem(readyButton);
                Controls.IncludeItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 3 ends with Cooldown 0 and no hover.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = false;
                break;
        }
    }

    /// <summary>
    /// Any positive amount reaches readyButton.
    /// </summary>
    public void AdjustSelectedSlot17(int amount) {
        if(amount > 0 && readyButton != null)
            readyButton.HandleInput(amount);
    }

    /// <summary>
    /// Four-phase layout entering through EnterAttackFromState, clearing with EraseAll.
    /// </summary>
    public void ApplyState21(sbyte newState) {
        Controls.EraseAll();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterAttackFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.PushBack(readyButton);
                Controls.IncludeItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 1 and hovered.
                readyButton.Cooldown = 1;
                readyButton.IsHovered = true;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // While waiting, cancelButton is added first, then TextLabel.
                Controls.AddItemTail(cancelButton);
                Controls.AttachItem(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.SuffixItem(readyButton);
                Controls.PushItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 3 uses Cooldown 0 without hover.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = false;
                break;
        }
    }

    /// <summary>
    /// Four-phase layout with EnterCrouchFromState and ClearContents.
    /// </summary>
    public void ApplyState22(sbyte newState) {
        Controls.ClearContents();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterCrouchFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.StackItem(readyButton);
                Controls.AttachItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 0 and hovered in phase 0; phase 3 uses Cooldown 1 and hovered.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = true;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // cancelButton and TextLabel form the waiting controls.
                Controls.AddEntry(cancelButton);
                Controls.AddTrailing(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.AttachItem(readyButton);
                Controls.IncludeItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                readyButton.Cooldown = 1;
                readyButton.IsHovered = true;
                break;
        }
    }

    /// <summary>
    /// Positive amounts are forwarded.
    /// </summary>
    public void AdjustSelectedSlot18(int amount) {
        if(amount > 0 && readyButton != null)
            readyButton.HandleInput(amount);
    }

    /// <summary>
    /// Hit-tests both slots with a slotSize square centred on each slotPositions point. Example:
    /// slot 1 spans PositionX + 162 to 218 across and PositionY + 97 to 153 down.
    /// </summary>
    public override void UpdateSlots() {
        for(int n=0; n<slotPositions.Length; n++){
            if(GameClient.IsPointerClicked && GameClient.IsMouseInArea(PositionX + slotPositions[n][0] - slotSize/2,
                        PositionY + slotPositions[n][1] - slotSize/2, slotSize, slotSize)){
                // The click is consumed, so the Units and base.UpdateSlots below do not act on the
                // same click.
                GameClient.IsPointerClicked = false;
                // The selection moves even to an empty slot; selectButton is engaged only when the
                // slot holds an item.
                selectedIndex = n;
                if(Actor.ShopStock[n] != null)
                    selectButton.Engage();
            }
        }

        // Every Unit in Controls is updated, in touch and keyboard mode alike.
        for (int n = 0; n < Controls.CountNullSafe(); n++)
            ((Unit) Controls.LookupAt(n)).UpdateSlots();

        // The base update runs last, after the slot hit tests and the button updates.
        base.UpdateSlots();
    }

    /// <summary>
    /// Needs an amount of 2 or more.
    /// </summary>
    public void AdjustSelectedSlot19(int amount) {
        if(amount > 1 && readyButton != null)
            readyButton.HandleInput(amount);
    }

    /// <summary>
    /// Four-phase layout with EnterMoveFromState and FlushItems.
    /// </summary>
    public void ApplyState23(sbyte newState) {
        Controls.FlushItems();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterMoveFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.AddLast(readyButton);
                Controls.AddEndNode(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 0 and hovered in phase 0.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = true;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // The waiting phase adds cancelButton before TextLabel.
                Controls.AddTrailing(cancelButton);
                Controls.PushItem(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.AddEntry(readyButton);
                Controls.AppendValue(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 3 ends with Cooldown 0 and no hover.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = false;
                break;
        }
    }

    /// <summary>
    /// Resets per-entry state: clears readyButton's hover when its Cooldown is 0, initializes the
    /// state underneath, then zeroes spent stock amounts.
    /// </summary>
    public override void Initialize() {
        if(readyButton != null && readyButton.Cooldown == 0)
            readyButton.IsHovered = false;
        // nextState is initialized before the stock cleanup below.
        if(nextState != null)
            nextState.Initialize();
        // Null entries are skipped. An entry with Amount above 0 and Cooldown.RemainingSeconds of
        // 0 has its Amount set to 0; for example, Amount 3 with 0 seconds left becomes 0, while
        // Amount 3 with 5 seconds left stays 3.
        for(int n=0; n<Actor.ShopStock.Length; n++)
            if(Actor.ShopStock[n] != null && Actor.ShopStock[n].Amount > 0 && Actor.ShopStock[n].Cooldown.RemainingSeconds == 0)
                Actor.ShopStock[n].Amount = 0;
    }

    /// <summary>
    /// Four-phase layout with EnterMoveFromState and DropAll.
    /// </summary>
    public void ApplyState24(sbyte newState) {
        Controls.DropAll();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterMoveFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.AddEntry(readyButton);
                Controls.AppendItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 0 and hovered.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = true;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // The waiting controls are cancelButton then TextLabel.
                Controls.AppendNode(cancelButton);
                Controls.PutItem(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.PushBack(readyButton);
                Controls.PushBack(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 3 sets Cooldown 1 and hovered, so Initialize keeps the hover.
                readyButton.Cooldown = 1;
                readyButton.IsHovered = true;
                break;
        }
    }

    /// <summary>
    /// Four-phase layout with EnterMoveFromState and ResetItems.
    /// </summary>
    public void ApplyState25(sbyte newState) {
        Controls.ResetItems();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterMoveFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.AddLast(readyButton);
                Controls.AddTrailing(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 0, no hover.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = false;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // cancelButton and TextLabel are added while waiting.
                Controls.StackItem(cancelButton);
                Controls.PutItem(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.PushBack(readyButton);
                Controls.AppendValue(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 3 uses Cooldown 0 with hover.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = true;
                break;
        }
    }

    /// <summary>
    /// Direction 1 lowers selectedIndex and direction 3 raises it, only one per call, and the base
    /// handler always runs afterwards.
    /// </summary>
    public override void HandleInput() {
        bool moveCol = false;
        if(GameClient.CheckDirectionKey(1)){
            // Stops at 0: pressing direction 1 on slot 0 leaves it at 0 but still counts as a
            // move.
            if(selectedIndex > 0)
                selectedIndex --;
            // The key group is cleared after it is read, so this press is not handled again.
            GameClient.ClearKeyGroupAlt(1);
            moveCol = true;
        } else if(GameClient.CheckDirectionKey(3)){
            // Stops at 1, the last of the two slots: from 1, direction 3 leaves it unchanged.
            if(selectedIndex < 1)
                selectedIndex ++;
            GameClient.ClearKeyGroupAlt(3);
            moveCol = true;
        }

        // LeftOrnament and CancelCommand change only after a direction key. They point at
        // selectButton when the highlighted slot holds an item, and are nulled when it is empty.
        if(moveCol){
            if(Actor.ShopStock[selectedIndex] != null){
                LeftOrnament = CancelCommand = selectButton;
            }else{
                LeftOrnament = CancelCommand = null;
            }
        }
        // Called whether or not a direction key was read.
        base.HandleInput();
    }

    /// <summary>
    /// Four-phase layout with EnterCrouchFromState and ClearContents.
    /// </summary>
    public void ApplyState26(sbyte newState) {
        Controls.ClearContents();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterCrouchFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.PutItem(readyButton);
                Controls.PutItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Both phase 0 controls are added with PutItem, with Cooldown 0 and no hover.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = false;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // cancelButton, then TextLabel, while waiting.
                Controls.AppendNode(cancelButton);
                Controls.PutItem(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.SuffixItem(readyButton);
                Controls.AddEndNode(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 3 sets Cooldown 1 without hover.
                readyButton.Cooldown = 1;
                readyButton.IsHovered = false;
                break;
        }
    }

    /// <summary>
    /// Four-phase layout with EnterIdleFromState and FlushItems.
    /// </summary>
    public void ApplyState27(sbyte newState) {
        Controls.FlushItems();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterIdleFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.StackItem(readyButton);
                Controls.IncludeItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 0, no hover.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = false;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // The waiting controls are cancelButton and TextLabel.
                Controls.EnlistItem(cancelButton);
                Controls.AddEntry(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.QueueItem(readyButton);
                Controls.QueueItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 3 uses Cooldown 1 with hover, both controls added by QueueItem.
                readyButton.Cooldown = 1;
                readyButton.IsHovered = true;
                break;
        }
    }

    /// <summary>
    /// Any positive amount is forwarded.
    /// </summary>
    public void AdjustSelectedSlot20(int amount) {
        if(amount > 0 && readyButton != null)
            readyButton.HandleInput(amount);
    }

    /// <summary>
    /// Ignores amounts of 1 or less.
    /// </summary>
    public void AdjustSelectedSlot21(int amount) {
        if(amount > 1 && readyButton != null)
            readyButton.HandleInput(amount);
    }

    /// <summary>
    /// Four-phase layout with EnterIdleFromState and ResetItems.
    /// </summary>
    public void ApplyState28(sbyte newState) {
        Controls.ResetItems();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterIdleFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.EnlistItem(readyButton);
                Controls.AddLast(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 1 and hovered in phase 0.
                readyButton.Cooldown = 1;
                readyButton.IsHovered = true;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // cancelButton goes in before TextLabel.
                Controls.PushBack(cancelButton);
                Controls.AddEntry(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.QueueItem(readyButton);
                Controls.AttachItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 3 keeps the hover but drops Cooldown to 0, so a later Initialize would
                // clear it.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = true;
                break;
        }
    }

    /// <summary>
    /// Requires at least 2 before forwarding.
    /// </summary>
    public void AdjustSelectedSlot22(int amount) {
        if(amount > 1 && readyButton != null)
            readyButton.HandleInput(amount);
    }

    /// <summary>
    /// Four-phase layout with EnterGuardFromState and FlushItems.
    /// </summary>
    public void ApplyState29(sbyte newState) {
        Controls.FlushItems();
        state = newState;
        switch(newState) {
            case 0:
                Instance.EnterGuardFromState(GameClient.CurrentScreen);
                Instance.StatusText = Strings.SelectPrompt;
                Controls.EnlistItem(readyButton);
                Controls.EnqueueItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Cooldown 1 without hover in phase 0.
                readyButton.Cooldown = 1;
                readyButton.IsHovered = false;
                break;
            case 1:
                Instance.StatusText = Strings.WaitingText;
                // The waiting phase adds cancelButton then TextLabel.
                Controls.AddItemTail(cancelButton);
                Controls.AppendNode(TextLabel);
                AttackButton = cancelButton;
                DownButton = TextLabel;
                BottomOrnament = cancelButton;
                RightOrnament = TextLabel;
                break;
            case 2:
                Instance.StatusText = Strings.DoneText;
                AttackButton = DownButton = BottomOrnament = RightOrnament = null;
                break;
            case 3:
                Instance.StatusText = Strings.SelectPrompt;
                Controls.SuffixItem(readyButton);
                Controls.SuffixItem(TextLabel);
                AttackButton = readyButton;
                DownButton = TextLabel;
                BottomOrnament = readyButton;
                RightOrnament = TextLabel;
                // Phase 3 sets Cooldown 0 and hovered, with both controls added by SuffixItem.
                readyButton.Cooldown = 0;
                readyButton.IsHovered = true;
                break;
        }
    }
}
