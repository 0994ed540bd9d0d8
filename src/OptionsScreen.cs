/// <summary>
/// Sound options panel with two toggle rows, music and effects, plus one back button child. One of
/// the two setup methods sizes and places the panel and records whether music was on. Initialize
/// then drives HandleInput and UpdateSlots, which flip the audio flags from arrow keys or mouse
/// presses, while Render2 draws the rows and their check marks. When message 12 arrives,
/// OnItemChanged saves both flags under "MAIN_SOUND", then stops or reloads sound depending on the
/// old and new music state. The selectedIndex field is shared by key navigation, flipping and the
/// drawn highlight.
/// </summary>
public class OptionsScreen : MessageWindow {
    /// <summary>
    /// Music state captured at setup; ConfirmSpeedOption compares against it so sound settings
    /// reload only when music went from off to on.
    /// </summary>
    private bool musicWasEnabled;

    public override void UpdateSlots() {
        int y = panelTop;
        int x = panelLeft;
        // Hit area of the music row starts a quarter row above where Render2 draws it; with
        // RowHeight 28 that is panelTop + 15 + 28 - 7 = panelTop + 36, and the effects row is one
        // RowHeight lower.
        y += 15 + RowHeight - RowHeight / 4;
        if (GameClient.IsMouseDownInArea(x + 10, y, 80, RowHeight)) {
            AudioManager.MusicEnabled = !AudioManager.MusicEnabled;
        } else if (GameClient.IsMouseDownInArea(x + 10, y + RowHeight, 80, RowHeight)) {
            AudioManager.SfxEnabled = !AudioManager.SfxEnabled;
        }
        base.UpdateSlots();
    }

    public override void Render2(CustomGuiRenderer canvas) {
        GameClient.ResetCanvasTransform(canvas);
        int y = panelTop;
        int x = panelLeft + 20;
        DrawFrame(canvas, InputRouter.ViewportWidth - Value1 / 2, y, Value1, panelHeight, MaxWidth, FrameRenderer.DefaultFrame);
        canvas.SetClipRect(InputRouter.ViewportWidth - Value1 / 2, 0, Value1, InputRouter.ScaledHeight);
        canvas.EndFrame();
        canvas.PlaceholderPaint(InputRouter.ViewportWidth - Value1 / 2, 0, Value1, InputRouter.ScaledHeight);
        y += 12;
        canvas.SetColorFromInt(ColorPrimary);
        canvas.DrawPlainRect(panelLeft + 10, y, panelWidth - 20, 16, 4, 4);
        y += 3;
        FrameRenderer.DrawSurround(canvas, Strings.SoundTitle, panelLeft + panelWidth / 2, y, 2, 6, 5);
        y += RowHeight;
        // The highlight is drawn under the same condition that enables keyboard handling in
        // Initialize.
        if (GameClient.CanUseFullFeatures()) {
            DrawSeparator(canvas, x, y - RowHeight / 4 - 1, 58 + RowHeight);
        }
        canvas.DrawSpriteScaled(FrameRenderer.FillSprite12, x, y + 5, 3);
        TextTheme.TextRenderer.DrawTextBlock(canvas, Strings.MusicLabel, x + 12, y, 0);
        if (AudioManager.MusicEnabled) {
            FrameRenderer.TextureFrame09.DrawTile(2, x, y + 5, 0, 3, canvas);
        }
        y += RowHeight;
        canvas.DrawSpriteScaled(FrameRenderer.FillSprite12, x, y + 5, 3);
        if (AudioManager.SfxEnabled) {
            FrameRenderer.TextureFrame09.DrawTile(2, x, y + 5, 0, 3, canvas);
        }
        TextTheme.TextRenderer.DrawTextBlock(canvas, Strings.EffectsLabel, x + 12, y, 0);
        if (Children != null) {
            for (int i = 0; i < Children.CountNullSafe(); i++) {
                Unit unit = (Unit)Children.LookupAt(i);
                unit.Render2(canvas, unit.X, unit.Y);
            }
        }
        // Pairs with the EndFrame call above, so children and rows are drawn inside the clipped
        // span.
        canvas.BeginFrame();
    }

    public void DrawSeparator(CustomGuiRenderer canvas, int x, int y, int width) {
        canvas.SetColorFromInt(ColorSecondary);
        x -= RowHeight / 2;
        // Offsets down by selectedIndex rows, so the rectangle sits behind the row chosen with the
        // keys.
        canvas.DrawRect(x + Padding / 2, y + selectedIndex * RowHeight, width - Padding / 2, RowHeight);
    }

    public OptionsScreen() {
    }

    public void InitializeVolumeOption() {
        TextRenderer = TextTheme.IconRenderer;
        ResetState();
        Children = new ObjectList();
        Unit unit = new Unit(Strings.BackLabel, 19, this);
        Children.AttachItem(unit);
        AttackButton = unit;
        panelWidth = 106;
        MaxWidth = panelWidth;
        Value1 = 3;
        RowHeight = 57;
        panelHeight = 168;
        // This layout places the panel a fifth of its size from the viewport edge; the difficulty
        // setup uses half.
        panelLeft = InputRouter.ViewportWidth - panelWidth / 5;
        panelTop = InputRouter.ViewportHeight - panelHeight / 5 - 5;
        musicWasEnabled = AudioManager.MusicEnabled;
        LayoutButtonRow(-109, false);
    }

    public override void Initialize() {
        TickTooltip();
        // While closing, the method returns early, so no input or toggling happens during the
        // close animation.
        if (IsClosing) {
            AnimateClose();
            return;
        }
        AnimateScroll();
        if (GameClient.CanUseFullFeatures()) {
            HandleInput();
        }
        UpdateSlots();
    }

    public void InitializeDifficultyOption() {
        TextRenderer = TextTheme.IconRenderer;
        ResetState();
        Children = new ObjectList();
        // The 12 here matches the only message OnItemChanged acts on; the volume setup passes 19
        // instead.
        Unit unit = new Unit(Strings.BackLabel, 12, this);
        Children.PushBack(unit);
        AttackButton = unit;
        panelWidth = 100;
        MaxWidth = panelWidth;
        Value1 = 5;
        RowHeight = 28;
        panelHeight = 130;
        panelLeft = InputRouter.ViewportWidth - panelWidth / 2;
        panelTop = InputRouter.ViewportHeight - panelHeight / 2 - 5;
        musicWasEnabled = AudioManager.MusicEnabled;
        LayoutButtonRow(-2, false);
    }

    public void FlipSelectedOption() {
        // Only indices 0 and 1 map to a flag; any other value changes nothing.
        if (selectedIndex == 0) {
            AudioManager.MusicEnabled = !AudioManager.MusicEnabled;
            return;
        }
        if (selectedIndex == 1) {
            AudioManager.SfxEnabled = !AudioManager.SfxEnabled;
        }
    }

    public override void OnItemChanged(int message, int index) {
        if (message == 12) {
            // Music is stored first and effects second, each as 1 or 0, before ConfirmSpeedOption
            // applies them.
            TrigLookup.WriteFileSafeG("MAIN_SOUND", new sbyte[]{(sbyte)(AudioManager.MusicEnabled ? 1 : 0), (sbyte)(AudioManager.SfxEnabled ? 1 : 0)});
            ConfirmSpeedOption();
            ClearSelection();
        }
    }

    public void ConfirmSpeedOption() {
        // Music off always stops playback; music on after being off resets LastLoopIndex to -1 and
        // reloads settings; music already on does nothing.
        if (!AudioManager.MusicEnabled) {
            AudioManager.StopAllRelayB();
            return;
        }
        if (!musicWasEnabled) {
            AudioManager.LastLoopIndex = -1;
            AutoPlayBot.LoadSoundSettings();
        }
    }

    public override void HandleInput() {
        if (GameClient.CheckDirectionKey(1)) {
            // Up and down clamp selectedIndex to the range 0 to 1.
            if (selectedIndex > 0) {
                selectedIndex--;
            }
            GameClient.ClearKeyGroupAlt(1);
        } else if (GameClient.CheckDirectionKey(3)) {
            if (selectedIndex < 1) {
                selectedIndex++;
            }
            GameClient.ClearKeyGroupAlt(3);
        } else if (GameClient.CheckDirectionKey(0) || GameClient.CheckDirectionKey(2)) {
            FlipSelectedOption();
            GameClient.ClearKeyGroupAlt(0);
            GameClient.ClearKeyGroupAlt(2);
        } else if (GameClient.KeyDownBuffer[5]) {
            GameClient.ClearKeyDown(5);
            // Uses the SelectedIndex property, not the selectedIndex field, and engages a child
            // only if that index is below the child count.
            if (Children != null && SelectedIndex < Children.CountNullSafe()) {
                ((Unit)Children.LookupAt(SelectedIndex)).Engage();
            }
        }
        // Runs after whichever branch above was taken, or none.
        HandleMenuInput2();
    }
}
