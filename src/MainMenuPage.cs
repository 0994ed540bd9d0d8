/// <summary>
/// Shows a vertical strip of icon entries that slides in from the left, scrolls, and closes by
/// sliding back out. BuildTabPage fills Items from menuTable, creates the scroller and resets the
/// slide state, so it must run before UpdateMenu or DrawMenu2. UpdateMenu moves slideOffset
/// according to the closing flag. UpdateSlots and HandleNavigation take pointer and key input and
/// engage the chosen entry. OnItemChanged maps an entry id to an action on
/// GameClient.MainGameScreen, or to a two-entry submenu for ids 0 and 3.
/// </summary>
public class MainMenuPage : MenuPanel {
    /// <summary>
    /// Singleton cache filled lazily by GetEvasionInstance.
    /// </summary>
    public static MainMenuPage instance;
    public static TileSheet[] itemTextures;
    public static LoadedImage slotTexture;
    public static LoadedImage selectorTexture;
    /// <summary>
    /// Created in BuildTabPage; until then it is null, and DrawMenu2 or UpdateMenu would throw when
    /// they read it.
    /// </summary>
    private LevelTracker scroller;
    /// <summary>
    /// Set by id -1 (BackItem) or by a click outside the strip; it makes UpdateMenu slide the strip
    /// out instead of in.
    /// </summary>
    private bool closing;
    /// <summary>
    /// Starts at -40 and rises by slideSpeed on each update until it is no longer negative (-40,
    /// -30, -20, -10, 0). While closing it falls until it passes -Width.
    /// </summary>
    private int slideOffset;

    /// <summary>
    /// idx is an entry id from menuTable's first column, or -1 for BackItem; ids with no case do
    /// nothing.
    /// </summary>
    public override void OnItemChanged(int idx, int subIndex) {
        switch (idx) {
            default:
                return;
            case -1:
                closing = true;
                return;
            case 0: {
                ObjectList y = new ObjectList();
                y.PushBack(GameClient.MainGameScreen.Chat);
                y.PushBack(GameClient.MainGameScreen.Notice);
                GameClient.DefaultMessageBox.OpenStandardMenu(y, 2, Strings.ChatMenuTitle);
                break;
            }
            case 1:
                GameClient.MainGameScreen.Notice.Engage();
                break;
            case 2:
                GameClient.MainGameScreen.Slot13.Engage();
                break;
            case 3: {
                ObjectList z = new ObjectList();
                z.PushBack(GameClient.MainGameScreen.LeftOption);
                z.PushBack(GameClient.MainGameScreen.RightOption);
                GameClient.DefaultMessageBox.OpenStandardMenu(z, 2, Strings.ChooseOptionCaption);
                break;
            }
            case 4:
                GameClient.MainGameScreen.RightOption.Engage();
                break;
            case 5:
                GameClient.MainGameScreen.Help.Engage();
                break;
            case 6:
                GameClient.MainGameScreen.Score.Engage();
                break;
            case 7:
                GameClient.MainGameScreen.Checkbox.Engage();
                break;
            case 8:
                GameClient.MainGameScreen.ReportOption.Engage();
                break;
            case 9:
                GameClient.MainGameScreen.Ranking.Engage();
                break;
            case 10:
                GameClient.MainGameScreen.Popup.Engage();
                break;
            case 11:
                // In special mode id 11 does nothing.
                if (!GameClient.IsSpecialMode())
                    GameClient.MainGameScreen.Footer.Engage();
                break;
            case 12:
                GameClient.MainGameScreen.Slider.Engage();
                break;
            case 13:
                GameClient.MainGameScreen.Crest.Engage();
                break;
            case 14:
                GameClient.MainGameScreen.Seal.Engage();
                break;
            case 15:
                GameClient.MainGameScreen.Slot54.Engage();
                break;
        }
    }

    public override void DrawMenu2(CustomGuiRenderer canvas) {
        GameClient.ResetCanvasTransform(canvas);
        // a is the strip's current left edge with the slide applied.
        int a = OriginX + slideOffset;
        // Tiles fill the height with one extra tile for the remainder: a height of 320 with Width
        // 60 gives 320/60 = 5, so f runs 0..5 and six tiles reach 360.
        for (int f = 0; f <= InputRouter.ScaledHeight / Width; f++)
            canvas.DrawSpriteScaled(slotTexture, a, f * Width, 0);
        if (GameClient.ClearScreenEachFrame) {
            for (int b = 0; b <= InputRouter.ScaledHeight / Width; b++)
                canvas.DrawSpriteScaled(slotTexture, a - 60, b * Width, 0);
        }
        // h is 1 while the strip is sliding. It selects the selector's second 24-pixel row and the
        // second pair of borderColors.
        int h = 0;
        if (slideOffset != 0)
            h = 1;
        // The 13x24 selector sits centred vertically on the strip's right edge. The border lines
        // below stop 11 or 12 pixels short of the centre to leave room for it.
        canvas.DrawHolderScaled(selectorTexture, 0, h * 24, 13, 24, 0, a + Width, InputRouter.ScaledHeight / 2 - 12, 0);
        canvas.SetColorFromInt(borderColors[h * 2]);
        canvas.DrawRect(a + Width + 1, 0, 1, InputRouter.ScaledHeight / 2 - 12);
        canvas.DrawRect(a + Width + 1, InputRouter.ScaledHeight / 2 + 12, 1, InputRouter.ScaledHeight / 2 - 12);
        canvas.SetColorFromInt(borderColors[h * 2 + 1]);
        canvas.DrawRect(a + Width, 0, 1, InputRouter.ScaledHeight / 2 - 11);
        canvas.DrawRect(a + Width, InputRouter.ScaledHeight / 2 + 11, 1, InputRouter.ScaledHeight / 2 - 11);
        // Shifts the items up by the scroll position, so that rows past the screen can be reached.
        canvas.AddOffsetToggle(0, -scroller.TargetLevel);
        for (int r = 0; r < Items.CountNullSafe(); r++) {
            Unit x = (Unit)Items.LookupAt(r);
            sbyte y = 0;
            if (SelectedIndex == r)
                y = 1;
            // Row r's centre is OriginY + ItemHeight/2 + r*ItemHeight. With ItemHeight 50, row 2
            // is centred at 125, its icon 5 above that and its label 7 below.
            x.DrawFrame(canvas, a + Width / 2, OriginY + ItemHeight / 2 + r * ItemHeight - 5, y);
            TextTheme.Preset15.DrawTextBlock(canvas, x.Name, a + Width / 2, OriginY + ItemHeight / 2 + 7 + r * ItemHeight, 2);
        }
    }
    public override void UpdateMenu() {
        if (!closing) {
            if (slideOffset < 0)
                slideOffset += slideSpeed;
            scroller.GlideTowardTargetFast();
            UpdateSlots();
        } else {
            slideOffset -= slideSpeed;
            if (slideOffset < -Width)
                IsRunning = false;
        }
    }
    public override void UpdateSlots() {
        if (GameClient.IsPointerClicked) {
            // The hit area is ItemHeight wide and the full screen tall, starting at the origin.
            if (!GameClient.IsMouseInArea(OriginX, OriginY, ItemHeight, InputRouter.ScaledHeight)) {
                closing = true;
            } else {
                // The row comes from the scrolled Y position: TargetLevel 30 and MouseY 80 give
                // 110/50 = row 2. Indexes out of range are ignored.
                int a = (scroller.TargetLevel + GameClient.MouseY) / ItemHeight;
                if (a >= 0 && a < Items.CountNullSafe()) {
                    ((Unit)Items.LookupAt(a)).Engage();
                    IsRunning = false;
                }
            }
        }
        scroller.TickPrimary();
        base.UpdateSlots();
    }
    /// <summary>
    /// Each row is {entry id, itemTextures index}; row order is display order. Rows 10 and 12 swap
    /// their ids and textures.
    /// </summary>
    public static int[][] menuTable = new int[][] { new int[2], new int[] { 12, 12 }, new int[] { 7, 7 }, new int[] { 2, 2 }, new int[] { 14, 14 }, new int[] { 15, 15 }, new int[] { 13, 13 }, new int[] { 3, 3 }, new int[] { 5, 5 }, new int[] { 6, 6 }, new int[] { 9, 8 }, new int[] { 11, 11 }, new int[] { 8, 9 } };

    private int slideSpeed = 10;
    /// <summary>
    /// Two pairs of colours, indexed by h*2 and h*2+1 in DrawMenu2.
    /// </summary>
    private int[] borderColors = new int[] { 9389312, 16777215, 16777215, 16771856 };
    public MainMenuPage() {
    }

    public void BuildTabPage() {
        ResetMenu();
        closing = false;
        BackItem = new Unit("", -1, this);
        // -1 leaves no entry highlighted.
        if (GameClient.CanUseFullFeatures())
            SelectedIndex = 0;
        else
            SelectedIndex = -1;
        // Items is replaced rather than cleared, so entries from an earlier build are dropped.
        Items = new ObjectList();
        for (int a = 0; a < menuTable.Length; a++) {
            // Ids up to 5 are always listed. Id 6 is listed only while Actor.ActiveObjects is
            // non-empty, and id 10 only while Player.Clan is set. The other ids are always
            // listed.
            if (menuTable[a][0] <= 5 || (menuTable[a][0] == 6 && Actor.ActiveObjects.CountNullSafe() > 0 || (menuTable[a][0] == 7 || menuTable[a][0] == 8 ||
                menuTable[a][0] == 9 || menuTable[a][0] == 12 || menuTable[a][0] == 11 || (menuTable[a][0] == 10 && GameScreen.Player.Clan != null) ||
                (menuTable[a][0] == 13 || menuTable[a][0] == 14 || menuTable[a][0] == 15)))) {
                // The entry carries its id into the menu, and its label comes from GetSourceText.
                Unit x = new Unit(GetSourceText(menuTable[a][0]), menuTable[a][0], this);
                x.SetSprite(itemTextures[menuTable[a][1]]);
                Items.PushBack(x);
            }
        }
        Width = 60;
        slideOffset = -40;
        ItemHeight = 50;
        OriginX = 0;
        if (GameClient.ClearScreenEachFrame)
            OriginX = 30;
        OriginY = 0;
        // The last numeric argument is the content height minus the screen height: 13 entries with
        // a 320 height give 650 - 320 = 330. It goes negative when all the entries fit.
        scroller = new LevelTracker(OriginX, OriginY, ItemHeight, InputRouter.ScaledHeight, 0, 0, Items.CountNullSafe() * ItemHeight - InputRouter.ScaledHeight, true);
        ResetInput();
        IsRunning = true;
        GameClient.SetDefaultMessageBox(GetEvasionInstance());
        // Pressing down is bound to BackItem, which carries id -1.
        DownButton = BackItem;
    }
    public static MainMenuPage GetEvasionInstance() {
        if (instance != null)
            return instance;
        return instance = new MainMenuPage();
    }
    /// <summary>
    /// An id outside the names table gets the generic select label.
    /// </summary>
    public string GetSourceText(int idx) {
        if (idx >= 0 && idx < Strings.MainMenuEntryNames.Length)
            return Strings.MainMenuEntryNames[idx];
        return Strings.SelectButtonLabel;
    }
    public override void HandleNavigation() {
        int a = SelectedIndex;
        // Keys 0 and 1 move up, and 2 and 3 move down. Clearing the key groups stops one press
        // from moving the selection again on the next frame.
        if (GameClient.CheckDirectionKey(0) || GameClient.CheckDirectionKey(1)) {
            SelectedIndex--;
            GameClient.ClearKeyGroupAlt(0);
            GameClient.ClearKeyGroupAlt(1);
        } else if (GameClient.CheckDirectionKey(2) || GameClient.CheckDirectionKey(3)) {
            SelectedIndex++;
            GameClient.ClearKeyGroupAlt(2);
            GameClient.ClearKeyGroupAlt(3);
        }
        SelectedIndex = FrameRenderer.ClampOrWrap2(SelectedIndex, Items.CountNullSafe() - 1, false);
        // Key 5 confirms the entry. The range check skips the -1 "nothing selected" state.
        if (GameClient.KeyDownBuffer[5]) {
            GameClient.ClearKeyDown(5);
            if (SelectedIndex < Items.CountNullSafe() && SelectedIndex >= 0) {
                ((Unit)Items.LookupAt(SelectedIndex)).Engage();
                IsRunning = false;
            }
        }
        if (a != SelectedIndex && GameClient.CanUseFullFeatures())
            scroller.SetLevelCeilingClamp((SelectedIndex + 1) * ItemHeight - InputRouter.ScaledHeight / 2);
        HandleMenuInput2();
    }
};
