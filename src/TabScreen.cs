/// <summary>
/// A tabbed panel screen state: TabsList holds the tabs, and SelectedIndex and SelectedTab track
/// the chosen one. ActiveState is either tab selection or content. In tab selection, Up/Down move
/// between tabs and Fire/Right enter the content; in content, input goes to the selected tab. In
/// touch mode, presses on the tab column pick a tab directly. Initialize and Render2 handle
/// nextState first, then the selected tab, then the static EffectsList of timed effects that
/// SendTabPing fills.
/// </summary>
public class TabScreen : GameState
{
    /// <summary>
    /// HandleInput moves between tabs while ActiveState is StateTabSelect and hands input to
    /// SelectedTab while it is StateContentActive.
    /// </summary>
    public const sbyte StateTabSelect = 0;
    public const sbyte StateContentActive = 1;
    /// <summary>
    /// Key codes passed to CheckDirectionKey and ClearKeyGroupAlt; Fire and Right both enter the
    /// content.
    /// </summary>
    private const int KeyFire = 0;
    private const int KeyUp = 1;
    private const int KeyRight = 2;
    private const int KeyDown = 3;

    /// <summary>
    /// Does nothing without a selected tab; Initialize makes the same SyncSelection call when the
    /// static RefreshPending flag is set.
    /// </summary>
    public void RefreshCurrentTab()
    {
        if (SelectedTab != null)
            SelectedTab.SyncSelection();
    }
    public void ActivateCurrentTab()
    {
        if (SelectedTab != null)
            SelectedTab.Activate();
    }
    /// <summary>
    /// Has no range check of its own; HandleInput clamps and UpdateSlots bounds-checks
    /// SelectedIndex before calling it, and the cast expects every entry of TabsList to be a
    /// TextStyle.
    /// </summary>
    public void SelectTabAtCurrentIndex()
    {
        SelectedTab = (TextStyle)TabsList.LookupAt(SelectedIndex);
    }
    /// <summary>
    /// Resets the ornaments after each tab change: RightOrnament points back at ButtonRow, and
    /// LeftOrnament takes the selected tab's bonus stat when there is one.
    /// </summary>
    public void ClearTabPreviewSlot()
    {
        LeftOrnament = (null);
        BottomOrnament = (null);
        RightOrnament = ButtonRow;
        if (SelectedTab != null)
            LeftOrnament = SelectedTab.GetBonusStat();
    }
    /// <summary>
    /// Selects the first tab only when nothing is selected yet, so an existing SelectedTab and
    /// SelectedIndex stay as they were; an empty list leaves SelectedTab null.
    /// </summary>
    public void BindTabListFirstAlt(ObjectList tabs)
    {
        TabsList = tabs;
        if ((SelectedTab == null) && (TabsList.CountNullSafe() > 0))
        {
            SelectedTab = (TextStyle)TabsList.LookupAt(0);
            SelectedIndex = 0;
        }
    }
    public void ApplyToTabIdAll(sbyte tabId, ObjectList items)
    {
        // The range check compares tabId with the tab count, although tabs are matched by TabKind,
        // so IDs at or above the count are ignored.
        if (((tabId < 0) || (tabId >= TabsList.CountNullSafe())))
            return;
        // Linear scan where only the first tab whose TabKind matches gets the items; with kinds 0,
        // 2, 2 and tabId 2, only index 1 is updated.
        int i = 0;
        while (i < TabsList.CountNullSafe())
        {
            TextStyle tab = (TextStyle)TabsList.LookupAt(i);
            if (tab.TabKind == tabId)
            {
                tab.SetItems(items);
                return;
            }
            i++;
        }
    }
    /// <summary>
    /// Reuses the first empty effect slot, or appends when FindFirstEmptySlot returns the count;
    /// with three effects and slot 1 empty, the new effect replaces slot 1.
    /// </summary>
    public static void SendTabPing(string text, int x, int y, sbyte color, TileSheet sheet, int duration)
    {
        TimedEffect effect = new TimedEffect(text, x, y, color, sheet, duration);
        int slot = GameScreen.FindFirstEmptySlot(EffectsList);
        if (slot == EffectsList.CountNullSafe())
        {
            EffectsList.PushBack(effect);
        }
        else
        {
            EffectsList.ModifyAt(effect, slot);
        }
    }
    /// <summary>
    /// Key mode starts on the tab column, while touch mode goes straight to the content and needs a
    /// selected tab, because ResetSelection is called without a null check.
    /// </summary>
    public override void EnterIdleFromState(GameState state)
    {
        if (!GameClient.IsTouchMode)
        {
            ActiveState = StateTabSelect;
            SelectTabAtCurrentIndex();
            ClearTabPreviewSlot();
        }
        else
        {
            ActiveState = StateContentActive;
            SelectTabAtCurrentIndex();
            SelectedTab.ResetSelection();
        }
        base.EnterIdleFromState(state);
    }
    /// <summary>
    /// Only command 0 is handled. In key mode it steps back one level: from the content it returns
    /// to the tab column, and from the tab column it hands control to nextState.
    /// </summary>
    public override void OnItemChanged(int command, int index)
    {
        if (command != 0)
            return;
        if (GameClient.IsTouchMode)
        {
            nextState.EnterIdleFromState(nextState.nextState);
            // In touch mode the screen always hands back, and a last selection of 16 also pushes a
            // target event.
            if (GameScreen.LastSelectedIndex == 16)
                GameScreen.PushTargetEvent(16, 1);
        }
        else if (ActiveState == StateTabSelect)
        {
            nextState.EnterIdleFromState(nextState.nextState);
            return;
        }
        else if (ActiveState == StateContentActive)
        {
            ActiveState = StateTabSelect;
        }
    }
    public override void ApplyCrouchPose()
    {
        GameClient.PoseGroup = 2;
        GameClient.PoseFrame = 2;
    }
    public override void UpdateSlots()
    {
        // The tab column starts 22 px into the panel, and each tab is centred on its anchor by
        // subtracting half a TabSpacing.
        int tabX = OriginX + 22 - TextStyle.TabSpacing / 2 + 0;
        int tabY = TextStyle.PanelTop + 36 - TextStyle.TabSpacing / 2 + 0;
        // If the stacked tabs would run past the panel bottom, the whole column is centred
        // vertically instead. With PanelTop 0, ScreenWidth 100, TabSpacing 30 and 5 tabs, tabY 21 would
        // end at 171, so it becomes 50 - 75 = -25.
        if ((tabY + TabsList.CountNullSafe() * TextStyle.TabSpacing > TextStyle.PanelTop + TextStyle.ScreenWidth))
        {
            tabY = TextStyle.PanelTop + TextStyle.ScreenWidth / 2 - TabsList.CountNullSafe() * TextStyle.TabSpacing / 2;
        }
        // The hit area is one TabSpacing wide and covers every tab stacked in the column.
        if (GameClient.IsMouseDownInArea(tabX, tabY, TextStyle.TabSpacing, TextStyle.TabSpacing * TabsList.CountNullSafe()))
        {
            // Integer division maps the press to a tab row. With tabY 21, TabSpacing 30 and MouseY
            // 80, this gives row 1. The bounds check keeps LookupAt inside the list.
            int hitIndex = (GameClient.MouseY - tabY) / TextStyle.TabSpacing;
            int tabCount = TabsList.CountNullSafe();
            if ((hitIndex >= 0) && (hitIndex < tabCount))
            {
                GameClient.IsDragging = false;
                // A press on the tab that is already selected keeps its selection instead of
                // resetting it.
                if (hitIndex != SelectedIndex)
                {
                    SelectedIndex = hitIndex;
                    SelectTabAtCurrentIndex();
                    SelectedTab.ResetSelection();
                }
                if (!GameClient.CurrentScreen.CanHoldOnInput(1))
                {
                    GameClient.CurrentScreen.SetContextValueAlt(1);
                }
            }
        }
        // The selected tab updates its own slots only after the tab column has been checked, so a
        // press that switches tabs reaches the new tab in the same call.
        if (SelectedTab != null)
            SelectedTab.UpdateSlots();
        base.UpdateSlots();
    }
    public override void Initialize()
    {
        // Counts up on every call; HandleInput sets it back to 0 whenever the selected tab
        // changes.
        TextStyle.BlinkCounter++;
        if (nextState != null)
        {
            nextState.Initialize();
        }
        // Only key mode shows the caption, and it is written only when it differs from the current
        // one.
        if (!GameClient.IsTouchMode)
        {
            if (ActiveState == StateTabSelect)
            {
                if (ButtonRow.Name != Strings.TabSelectCaption)
                {
                    ButtonRow.Name = Strings.TabSelectCaption;
                }
            }
            else
            {
                if (ActiveState == StateContentActive)
                {
                    if (ButtonRow.Name != Strings.TabContentCaption)
                    {
                        ButtonRow.Name = Strings.TabContentCaption;
                    }
                }
            }
        }
        if (SelectedTab != null)
        {
            SelectedTab.Initialize();
            // RefreshPending is static, so a single pending refresh is used up by the first screen
            // that initialises with a tab selected.
            if (RefreshPending)
            {
                RefreshPending = false;
                SelectedTab.SyncSelection();
            }
        }
        // Null slots are skipped; only effects that are neither visible nor active advance, which
        // is the same test Render2 uses to draw them.
        int i = 0;
        while (i < EffectsList.CountNullSafe())
        {
            ActorBase2 effect = (ActorBase2)EffectsList.LookupAt(i);
            if (effect != null)
            {
                if (!effect.IsVisible && !effect.IsActive)
                {
                    effect.AdvanceTicks();
                }
            }
            i++;
        }
    }
    public override void HandleInput()
    {
        if (ActiveState == StateTabSelect)
        {
            // The previous index is kept so that the tab is reloaded and BlinkCounter reset only when
            // Up or Down actually changed the selection.
            int previousIndex = SelectedIndex;
            // Up wins when Up and Down are both held, so one call moves the selection by at most
            // one.
            if (GameClient.CheckDirectionKey(KeyUp))
            {
                SelectedIndex--;
                GameClient.ClearKeyGroupAlt(KeyUp);
            }
            else
            {
                if (GameClient.CheckDirectionKey(KeyDown))
                {
                    SelectedIndex++;
                    GameClient.ClearKeyGroupAlt(KeyDown);
                }
            }
            // This check runs after the index change, so when both happen, ResetSelection here
            // reaches the old tab and the new tab is reset below.
            if (GameClient.CheckDirectionKey(KeyFire) || GameClient.CheckDirectionKey(KeyRight))
            {
                ActiveState = StateContentActive;
                SelectedTab.ResetSelection();
                GameClient.ClearKeyGroupAlt(KeyFire);
                GameClient.ClearKeyGroupAlt(KeyRight);
            }
            if (previousIndex != SelectedIndex)
            {
                TextStyle.BlinkCounter = 0;
                // ClampOrWrap2 gets the last index, count - 1, as its limit before the new tab is
                // looked up.
                SelectedIndex = FrameRenderer.ClampOrWrap2(SelectedIndex, TabsList.CountNullSafe() - 1, true);
                SelectTabAtCurrentIndex();
                ClearTabPreviewSlot();
                SelectedTab.ResetSelection();
            }
        }
        else
        {
            if (SelectedTab != null)
            {
                SelectedTab.HandleInput();
            }
            // ActiveState is read again after the tab's input, so the preview slot is reset only
            // if it is StateTabSelect by then.
            if (ActiveState == StateTabSelect)
            {
                ClearTabPreviewSlot();
            }
        }
        base.HandleInput();
        HandleMenuInput2();
    }
    /// <summary>
    /// Always returns false; when the base refuses, the button row is engaged instead.
    /// </summary>
    public override bool CanStartGuard()
    {
        if (!base.CanStartGuard())
        {
            if (ButtonRow != null)
            {
                ButtonRow.Engage();
            }
        }
        return false;
    }
    public override void Render2(CustomGuiRenderer canvas)
    {
        // The state underneath is drawn first so that this panel, its tabs and its effects are
        // drawn over it.
        if (nextState != null)
        {
            nextState.Render2(canvas);
        }
        GameClient.ResetCanvasTransform(canvas);
        TextStyle.DrawWindow(canvas, OriginX, IsFocused, Layer);
        TextStyle.DrawTabs(canvas, OriginX, TabsList, SelectedIndex);
        GameScreen3.DrawSkillSlot(canvas, -GameScreen3.ButtonX + 8, 0 + 0);
        base.Render2(canvas);
        if (SelectedTab != null)
        {
            SelectedTab.Render2(canvas);
            // ButtonRow is drawn here only in touch mode and only when the selected tab's
            // DisplayMode is 2.
            if (SelectedTab.DisplayMode == 2)
            {
                if (GameClient.IsTouchMode)
                {
                    ButtonRow.Render(canvas, ButtonRow.X, ButtonRow.Y);
                }
            }
        }
        int i = 0;
        while (i < EffectsList.CountNullSafe())
        {
            ActorBase2 effect = (ActorBase2)EffectsList.LookupAt(i);
            if (effect != null)
            {
                if (!effect.IsVisible && !effect.IsActive)
                {
                    effect.DrawEffect(canvas);
                }
            }
            i++;
        }
    }
    /// <summary>
    /// Holds TextStyle tabs, and a tab's position in this list is its SelectedIndex.
    /// </summary>
    public ObjectList TabsList = new ObjectList("TabScreen.vecTabs");
    public TabScreen(int originX, sbyte layer)
    {
        OriginX = originX;
        Layer = layer;
        // ButtonRow is placed on screen only in touch mode, yet it always serves as RightOrnament
        // and DownButton.
        ButtonRow = new Unit(Strings.TabSelectCaption, 0, this);
        // With PanelWidth 100: 22 + 39 - 37 + 75 gives OriginX + 99.
        int buttonX = OriginX + 22 + (TextStyle.PanelWidth - 22) / 2 - TextStyle.PanelWidth / 4 * 3 / 2 + TextStyle.PanelWidth / 4 * 3;
        if (GameClient.IsTouchMode)
        {
            ButtonRow.Place(buttonX, TextStyle.PanelTop + 7 + 8, TextStyle.SheetA, "");
        }
        RightOrnament = ButtonRow;
        DownButton = ButtonRow;
    }
    public TextStyle SelectedTab;
    public Unit ButtonRow;
    public sbyte ActiveState;
    public sbyte Layer;
    public int SelectedIndex;
    public bool IsFocused;
    public bool IsDirty;
    public int OriginX;
    /// <summary>
    /// Static, so the flag is shared by every TabScreen.
    /// </summary>
    public static bool RefreshPending = false;
    /// <summary>
    /// Shared by every TabScreen; null entries are empty slots that SendTabPing fills before it
    /// appends.
    /// </summary>
    public static ObjectList EffectsList = new ObjectList("TabScreen.vecEff");

    // Names the callers use for the members above.
    public void ApplyToTabIdFromOneEnd(int tabId, ObjectList items) { ApplyToTabIdAll((sbyte)tabId, items); }
    /// <summary>
    /// Like the wrapper above, this one narrows tabId to sbyte before the range check, so 300
    /// arrives as 44.
    /// </summary>
    public void ApplyToTabIdFromCount(int tabId, ObjectList items) { ApplyToTabIdAll((sbyte)tabId, items); }
    public void ApplyToTabIdBeforeSelected(int tabId, ObjectList items) { ApplyToTabIdAll((sbyte)tabId, items); }
    /// <summary>
    /// Returns this screen itself.
    /// </summary>
    public TabScreen TabBar { get { return this; } }
    /// <summary>
    /// Closes the screen as its back button does.
    /// </summary>
    public void PressBackButton() { OnItemChanged(0, 0); }
}
