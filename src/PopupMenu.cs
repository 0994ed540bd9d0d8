/*
 * Keeps one lazily created text-entry popup and routes its input. The shared Instance comes from
 * any of four identical static getters and owns one TextInputField, which it positions, passes key
 * codes to, updates and draws after the base frame. ConfirmEntry, ConfirmAlternate and DeleteEntry
 * submit the text: each stores it as the player's last message, sends it through GameActionSender
 * and resets the field. The static IsLocked flag is shared state: ToggleLock sets it and focuses
 * the field, while the submit methods on touch input and the idle branch of OnLayoutChanged2 clear
 * it.
 */
using UnityEngine;

public class PopupMenu : FrameRenderer {
    public TextInputField Control;
    public static PopupMenu Instance;
    /// <summary>
    /// Within this class, ToggleLock is what turns this flag on.
    /// </summary>
    public static bool IsLocked;
    public void ConfirmEntry() {
        // Empty text sends nothing, but the touch-input unlock below still applies.
        if (Control.GetTextSnapshot().Length > 0) {
            GameScreen.Player.LastMessage = Control.GetRawText();
            // Sends through UsePotion and then leaves a fixed string in the field rather than
            // emptying it, unlike ConfirmAlternate.
            GameActionSender.GetInstance().UsePotion(Control.GetText());
            Control.SetTextAndCaret("Bật");
        }
        if (GameClient.IsTouchMode) {
            // On touch input this unlocks the popup, as ConfirmAlternate and DeleteEntry do.
            IsLocked = false;
        }
    }
    /// <summary>
    /// Reads, stores and sends the same GetTextValue result as a chat message, then empties the
    /// field.
    /// </summary>
    public void ConfirmAlternate() {
        if (Control.GetTextValue().Length > 0) {
            GameScreen.Player.LastMessage = Control.GetTextValue();
            GameActionSender.GetInstance().SendChatMessage(Control.GetTextValue());
            Control.SetTextAndCaret("");
        }
        if (GameClient.IsTouchMode) {
            IsLocked = false;
        }
    }
    /// <summary>
    /// Protected, so instances come from the static getters. LayoutDefault must run before Left is
    /// computed, because centring uses the Width it sets. For example, ScaledWidth 800 on channel 2
    /// gives Width 390, and the centred Left of 205 is then replaced by 10.
    /// </summary>
    protected PopupMenu() {
        Control = new TextInputField();
        Control.IsLocked = false;
        Control.SetFocus(true);
        LayoutDefault();
        Control.Left = (InputRouter.ScaledWidth - Control.Width) / 2;
        if (GameLauncher.DefaultChannel == 2) {
            Control.Left = 10;
        }
        // Caps entry at 70 characters and shows the chat prompt while the field is empty.
        Control.SetMaxLength(70);
        Control.SetEmptyText(Strings.ChatPrompt);
        if (FeatureFlags.useFeatureA || FeatureFlags.useFeatureB) {
            RightOrnament = new Unit(Strings.ChatPrompt, 1);
        }
    }
    /// <summary>
    /// ForwardKeyEvent, ForwardKeyCode, ForwardKeyAction and HandleKeyEvent each pass the key code
    /// straight to the field.
    /// </summary>
    public void ForwardKeyEvent(int keyCode) {
        Control.HandleKeyEvent(keyCode);
    }
    public void ShowIfEnabled() {
        bool enabled = true;
        // With enabled true, this comparison leaves IsLocked as it was, so the field is
        // deactivated just when the popup is already locked.
        IsLocked = IsLocked == enabled;
        if (IsLocked) {
            Control.DeactivateField();
        }
    }
    public override void UpdateSlots() {
        Control.RefreshLayoutBack();
        base.UpdateSlots();
    }
    /// <summary>
    /// Each Layout method lifts the field above Unit.DefaultHeight plus a margin and narrows it by
    /// a multiple of DebugLevel. On one launcher channel it instead uses a fixed bottom offset and
    /// a fraction of the width. Subtracting a negative constant adds it, so here width =
    /// ScaledWidth - 6 * DebugLevel + 3.
    /// </summary>
    public void LayoutTopRow() {
        Control.Top = InputRouter.ScaledHeight - Unit.DefaultHeight - Control.Height - 1;
        Control.Width = InputRouter.ScaledWidth - TextInputField.DebugLevel * 6 - -3;
        if (GameLauncher.DefaultChannel == 5) {
            Control.Top = InputRouter.ScaledHeight - Control.Height - 88;
            Control.Width = InputRouter.ScaledWidth / 8 - -3;
        }
    }
    public void ForwardKeyCode(int keyCode) {
        Control.HandleKeyEvent(keyCode);
    }
    public override void HandleInput() {
        Control.UpdateFrameAlt();
        base.HandleInput();
    }
    /// <summary>
    /// Uses the same empty check as ConfirmAlternate, but sends via UsePotion and leaves "Delete"
    /// in the field.
    /// </summary>
    public void DeleteEntry() {
        if (Control.GetTextValue().Length > 0) {
            GameScreen.Player.LastMessage = Control.GetText();
            GameActionSender.GetInstance().UsePotion(Control.GetTextValue());
            Control.SetTextAndCaret("Delete");
        }
        if (GameClient.IsTouchMode) {
            IsLocked = false;
        }
    }
    public void ForwardKeyAction(int keyCode) {
        Control.HandleKeyEvent(keyCode);
    }
    public void LayoutBottomRow() {
        Control.Top = InputRouter.ScaledHeight - Unit.DefaultHeight - Control.Height - 7;
        Control.Width = InputRouter.ScaledWidth - TextInputField.DebugLevel * 3 - 21;
        if (GameLauncher.DefaultChannel == 2) {
            Control.Top = InputRouter.ScaledHeight - Control.Height - 66;
            Control.Width = InputRouter.ScaledWidth / 3 - 125;
        }
    }
    /// <summary>
    /// All four getters share the static Instance and create it on the first call, so any of them
    /// yields the same popup.
    /// </summary>
    public static PopupMenu GetInstance() {
        if (Instance != null) {
            return Instance;
        }
        return Instance = new PopupMenu();
    }
    public void LayoutRightColumn() {
        Control.Top = InputRouter.ScaledHeight - Unit.DefaultHeight - Control.Height - 0;
        Control.Width = InputRouter.ScaledWidth - TextInputField.DebugLevel * 2 - 112;
        if (GameLauncher.DefaultChannel == 8) {
            // The top ends up 52 below the point where the field would sit flush with the bottom
            // edge. Dividing by 1 keeps the full width less 118.
            Control.Top = InputRouter.ScaledHeight - Control.Height - -52;
            Control.Width = InputRouter.ScaledWidth / 1 - 118;
        }
    }
    public void LayoutLeftColumn() {
        Control.Top = InputRouter.ScaledHeight - Unit.DefaultHeight - Control.Height - 1;
        Control.Width = InputRouter.ScaledWidth - TextInputField.DebugLevel * 4 - 42;
        if (GameLauncher.DefaultChannel == 3) {
            Control.Top = InputRouter.ScaledHeight - Control.Height - -9;
            Control.Width = InputRouter.ScaledWidth / 5 - 1;
        }
    }
    public void LayoutCenter() {
        Control.Top = InputRouter.ScaledHeight - Unit.DefaultHeight - Control.Height - 8;
        Control.Width = InputRouter.ScaledWidth - TextInputField.DebugLevel * 1 - 93;
        if (GameLauncher.DefaultChannel == 3) {
            Control.Top = InputRouter.ScaledHeight - Control.Height - -121;
            Control.Width = InputRouter.ScaledWidth / 2 - 81;
        }
    }
    public void LayoutDefault() {
        Control.Top = InputRouter.ScaledHeight - Unit.DefaultHeight - Control.Height - 5;
        // With ScaledWidth 800 and DebugLevel 1, this gives 800 - 2 - 20 = 778.
        Control.Width = InputRouter.ScaledWidth - TextInputField.DebugLevel * 2 - 20;
        if (GameLauncher.DefaultChannel == 2) {
            Control.Top = InputRouter.ScaledHeight - Control.Height - 10;
            Control.Width = InputRouter.ScaledWidth / 2 - 10;
        }
    }
    public static PopupMenu GetSharedInstance() {
        if (Instance != null) {
            return Instance;
        }
        return Instance = new PopupMenu();
    }
    /// <summary>
    /// The field is drawn after the base frame, so it is painted over it.
    /// </summary>
    public override void Render2(CustomGuiRenderer renderer) {
        base.Render2(renderer);
        Control.DrawTextPlain(renderer);
    }
    /// <summary>
    /// On idle, clears the input, the text and the lock, and refocuses the field unless input is by
    /// touch. On active, submits through ConfirmAlternate. Other codes, such as StateDone, do
    /// nothing.
    /// </summary>
    public override void OnLayoutChanged2(int actionId, int index) {
        switch (actionId) {
        case QueryState.StateIdle:
            GameClient.ResetInputState();
            Control.SetTextAndCaret("");
            IsLocked = false;
            if (!GameClient.IsTouchMode) {
                Control.SetFocus(true);
            }
            break;
        case QueryState.StateActive:
            ConfirmAlternate();
            break;
        }
    }
    public static PopupMenu GetActiveInstance() {
        if (Instance != null) {
            return Instance;
        }
        return Instance = new PopupMenu();
    }
    public static PopupMenu GetDefaultInstance() {
        if (Instance != null) {
            return Instance;
        }
        return Instance = new PopupMenu();
    }
    /// <summary>
    /// Only the change to locked activates and focuses the field; unlocking leaves focus alone.
    /// </summary>
    public void ToggleLock() {
        IsLocked = !IsLocked;
        if (IsLocked) {
            Control.ActivateAndFocus();
        }
    }
    public void HandleKeyEvent(int keyCode) {
        Control.HandleKeyEvent(keyCode);
    }
}
