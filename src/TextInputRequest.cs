/// <summary>
/// Builds text-input request objects through static factories and keeps one shared, process-wide
/// capture flag beside them. Each factory creates a fresh instance and sets Text to the caller's
/// string, or to that factory's own fallback when the string is null. Each factory also hard-codes
/// IsSecure and IsMultiline and does not read the keyboardType, autocorrection, multiline, secure,
/// alert or placeholder arguments. Every factory writes IsCaptureActive, and so do the
/// parameterless capture methods, so whichever of these runs last decides the flag.
/// </summary>
public class TextInputRequest {
    public static bool IsInputEnabled;
    /// <summary>
    /// Static, so every instance and caller sees one value. Each write is unconditional and not
    /// counted: calling EnableInputCapture twice and then DisableInputCapture once leaves it false.
    /// </summary>
    public static bool IsCaptureActive;

    public bool IsMultiline;
    public bool IsSecure;
    public string Text;

    public static TextInputRequest CreateAnnouncementInput(string text, UnityEngine.TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder) {
        TextInputRequest instance = new TextInputRequest();
        // Only null falls back to the default. An empty string passed in stays empty, so
        // CreateAnnouncementInput("", ...) gives an empty Text while CreateAnnouncementInput(null,
        // ...) gives the fallback.
        instance.Text = text ?? "Enter new announcement";
        instance.IsSecure = false;
        instance.IsMultiline = false;
        // This request is single-line and not secure, and creating it turns the shared flag on.
        IsCaptureActive = true;
        return instance;
    }

    /// <summary>
    /// Clear, Release, Disconnect, Stop, Pause and End do the same as this: they all set the shared
    /// flag false.
    /// </summary>
    public static void DisableInputCapture() {
        IsCaptureActive = false;
    }

    public static void ClearInputCapture() {
        IsCaptureActive = false;
    }

    public static void EnableInputCapture() {
        IsCaptureActive = true;
    }

    public static void ReleaseInputCapture() {
        IsCaptureActive = false;
    }

    public static TextInputRequest CreateBlankInput(string text, UnityEngine.TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder) {
        TextInputRequest instance = new TextInputRequest();
        // A null text becomes a single space, not an empty string. This factory, CreateColonInput
        // and CreateImageExtensionInput are the three that mark a request both secure and
        // multiline.
        instance.Text = text ?? " ";
        instance.IsSecure = true;
        instance.IsMultiline = true;
        IsCaptureActive = true;
        return instance;
    }

    public static TextInputRequest CreateEmptyInput(string text, UnityEngine.TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder) {
        TextInputRequest instance = new TextInputRequest();
        // This factory and CreatePromptInput share the empty fallback and differ only in flags:
        // this one is multiline and not secure, while that one is secure and single-line.
        instance.Text = text ?? "";
        instance.IsSecure = false;
        instance.IsMultiline = true;
        IsCaptureActive = true;
        return instance;
    }

    /// <summary>
    /// Has the same effect as EnableInputCapture. Because the flag keeps no count, one resume
    /// undoes any number of earlier suspends.
    /// </summary>
    public static void ResumeInputCapture() {
        IsCaptureActive = true;
    }

    public static TextInputRequest CreateQuestionInput(string text, UnityEngine.TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder) {
        TextInputRequest instance = new TextInputRequest();
        instance.Text = text ?? "?";
        instance.IsSecure = false;
        instance.IsMultiline = false;
        // One of three factories that leave the flag false, with CreateColonInput and
        // CreateHeroQuoteInput. Creating this request after another factory therefore turns
        // capture off even if it was on.
        IsCaptureActive = false;
        return instance;
    }

    public static TextInputRequest CreateXpInput(string text, UnityEngine.TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder) {
        TextInputRequest instance = new TextInputRequest();
        instance.Text = text ?? "XP";
        instance.IsSecure = false;
        instance.IsMultiline = false;
        IsCaptureActive = true;
        return instance;
    }

    public static TextInputRequest CreateShaderNameInput(string text, UnityEngine.TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder) {
        TextInputRequest instance = new TextInputRequest();
        instance.Text = text ?? "Lines/Colored Blended";
        instance.IsSecure = false;
        instance.IsMultiline = true;
        IsCaptureActive = true;
        return instance;
    }

    public static void ArmInputCapture() {
        IsCaptureActive = true;
    }

    public static void ActivateInputCapture() {
        IsCaptureActive = true;
    }

    public static TextInputRequest CreatePromptInput(string text, UnityEngine.TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder) {
        TextInputRequest instance = new TextInputRequest();
        instance.Text = text ?? "";
        instance.IsSecure = true;
        instance.IsMultiline = false;
        IsCaptureActive = true;
        return instance;
    }

    public static TextInputRequest CreateSuperRankInput(string text, UnityEngine.TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder) {
        TextInputRequest instance = new TextInputRequest();
        instance.Text = text ?? "Siêu hạng";
        instance.IsSecure = false;
        instance.IsMultiline = false;
        IsCaptureActive = true;
        return instance;
    }

    public static void RestoreInputCapture() {
        IsCaptureActive = true;
    }

    /// <summary>
    /// Sets the flag false without remembering its prior value, so a later RestoreInputCapture sets
    /// it true even if capture was already off before the suspend.
    /// </summary>
    public static void SuspendInputCapture() {
        IsCaptureActive = false;
    }

    public static TextInputRequest CreateColonInput(string text, UnityEngine.TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder) {
        TextInputRequest instance = new TextInputRequest();
        instance.Text = text ?? ": ";
        instance.IsSecure = true;
        instance.IsMultiline = true;
        // Clears the shared flag even though this request is secure and multiline. A caller that
        // needs capture must call an enabling method after this factory, not before it.
        IsCaptureActive = false;
        return instance;
    }

    public static void OpenInputCapture() {
        IsCaptureActive = true;
    }

    public static void StopInputCapture() {
        IsCaptureActive = false;
    }

    public static void PauseInputCapture() {
        IsCaptureActive = false;
    }

    public static void BeginInputCapture() {
        IsCaptureActive = true;
    }

    public static void StartInputCapture() {
        IsCaptureActive = true;
    }
    public static TextInputRequest CreateImageExtensionInput(string text, UnityEngine.TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder) {
        TextInputRequest instance = new TextInputRequest();
        // The fallback becomes the whole Text. A non-null text is used as given, with no extension
        // added or checked.
        instance.Text = text ?? ".png";
        instance.IsSecure = true;
        instance.IsMultiline = true;
        IsCaptureActive = true;
        return instance;
    }

    /// <summary>
    /// Like every capture method it writes only the flag; requests created earlier keep their Text
    /// and flags.
    /// </summary>
    public static void EndInputCapture() {
        IsCaptureActive = false;
    }

    public static TextInputRequest CreateTrueDamageInput(string text, UnityEngine.TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder) {
        TextInputRequest instance = new TextInputRequest();
        // The leading spaces of the fallback stay part of Text, since nothing here trims it.
        instance.Text = text ?? "    True damage 12%";
        instance.IsSecure = false;
        instance.IsMultiline = true;
        IsCaptureActive = true;
        return instance;
    }

    public static TextInputRequest CreateHeroQuoteInput(string text, UnityEngine.TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder) {
        TextInputRequest instance = new TextInputRequest();
        instance.Text = text ?? "Xạ Thủ người anh hùng của biển cả chính là ta, khẩu súng này chính là niềm tự hào của ta.";
        instance.IsSecure = false;
        instance.IsMultiline = true;
        // Sets the flag false, the last of the three factories that do so.
        IsCaptureActive = false;
        return instance;
    }

    public static void ReopenInputCapture() {
        IsCaptureActive = true;
    }

    public static TextInputRequest CreateBattleListInput(string text, UnityEngine.TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder) {
        TextInputRequest instance = new TextInputRequest();
        instance.Text = text ?? "Danh sách đấu";
        instance.IsSecure = false;
        instance.IsMultiline = true;
        // Sets the flag true, so this call reverses any earlier disabling method such as
        // EndInputCapture.
        IsCaptureActive = true;
        return instance;
    }
}
