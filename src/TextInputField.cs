/*
 * A single editable text box takes input from three sources: keypad codes through HandleKeyEvent,
 * desktop key and mouse events through ProcessKeyboardEventsV2, and a native touch keyboard held
 * in the static NativeKeyboard. Each path edits the shared text and caretPosition, then refreshes
 * maskedText (asterisks in password mode) and displayText, and recomputes the horizontal scroll.
 * UpdateFrameAlt runs per frame: it expires the multi-tap and tone-mark windows, counts down the
 * delete throttle and copies text back from the native keyboard. The draw methods then paint the
 * frame, the text or placeholder, and a blinking caret. Statics such as ActiveField, CaseMode and
 * lastKey are shared, so focus changes on one field reset state every field sees.
 */
using System;
public class TextInputField {

	public bool SingleLine;

	private bool isFocused;

	/// <summary>
	/// ProcessKeyboardEventsV2 handles events only while this is set and at most 300 ms have passed
	/// since KeyRepeatStart (Unix milliseconds); after that it clears the flag itself.
	/// </summary>
	public bool KeyRepeatArmed;

	public long KeyRepeatStart;

	public int Left;

	public int Top;

	public int Width;

	public int Height;

	public bool Locked;

	public bool IsPasswordField;

	public const sbyte KeyLeft = 14, KeyRight = 15, KeyDelete = 19;

	/// <summary>
	/// caretPosition is an index into text from 0 to text.Length; scrollOffset is a horizontal
	/// pixel shift that both UpdateScroll overloads keep at or below zero.
	/// </summary>
	private int caretPosition, frameCounter, scrollOffset;

	/// <summary>
	/// Frames left in the multi-tap window, set from multiTapDelays and counted down in
	/// UpdateFrameAlt. While it is above zero, pressing the same key again replaces the last
	/// letter, and password masking shows the character before the caret.
	/// </summary>
	private int multiTapTimer;

	/// <summary>
	/// Position within the current key's letter group; it wraps modulo the group length.
	/// </summary>
	private int multiTapIndex;

	public bool IsDirty;

	public bool IsFocusRequested;

	public static int TextPadding;

	public static long LastInputTime;

	public static TextInputField ActiveField;

	public bool Initialized;

	public string Caption;

	public bool RefreshPending;

	public Unit Style;

	public Unit Dropdown;

	private GameState gameState;

	/// <summary>
	/// keyRepeatDelay throttles the delete handlers: they set it to 1 and UpdateFrameAlt lowers it
	/// by one per frame while GameLauncher.PageReady holds. spaceOffset adds 3 px to the drawn
	/// caret for each consecutive space typed through InsertCharacter.
	/// </summary>
	private int keyRepeatDelay, spaceOffset;

	public static int ResetKey;

	/// <summary>
	/// Tone cycling state: toneBaseIndex is the match position in vowelTones, toneStep the offset 0
	/// to 5 from it, and toneTime the last press in tenths of a second from Environment.TickCount.
	/// </summary>
	private int toneBaseIndex, toneStep;

	private long toneTime;

	/// <summary>
	/// -1 means no selection; otherwise the selection runs between this index and caretPosition, in
	/// either order.
	/// </summary>
	private int selectionAnchor = -1;

	/// <summary>
	/// Snapshots of text taken on each key press, with undoIndex pointing at the current one. Both
	/// are cleared whenever focus is removed.
	/// </summary>
	private System.Collections.Generic.List<string> undoHistory = new System.Collections.Generic.List<string>();

	private int undoIndex = -1;

	public bool AcceptsInput = true;

	public static AudioHub Theme;

	public int AnimationTick, ViewOffset;

	private string text = string.Empty;

	private string maskedText = string.Empty;

	private string displayText = string.Empty;

	/// <summary>
	/// Checked by InsertCharacter, AppendMultiTapChar and typed characters in
	/// ProcessKeyboardEventsV2; pasting, SetTextAndCaret and InsertTextWithCaret do not check it.
	/// </summary>
	private int maxLength = 500;

	/// <summary>
	/// Frames to hold the caret after a left or right move; reset to caretHoldFrames and counted
	/// down in UpdateFrameAlt.
	/// </summary>
	private int caretHoldTimer = caretHoldFrames;

	private int inputMode = ModeText;

	public int RenderOffset;

	public bool ShowCursor = true;

	public string KeyboardPrompt = "";

	public string Description = "";

	public string Placeholder = "";

	public int BaselineOffset;

	private int toneCharIndex = -1;

	public bool NeedsRelayout;

	/// <summary>
	/// One native keyboard shared by all fields; SetKeyboardState creates it on Android and iOS,
	/// and UpdateFrameAlt reads it back into ActiveField.
	/// </summary>
	public static TextInputRequest NativeKeyboard;

	public bool IsLocked, KeyboardAutoHide = true;

	public static int TimerSpeedIndex = 2;

	/// <summary>
	/// Multi-tap window lengths in frames, indexed by TimerSpeedIndex: the default index 2 gives 11
	/// frames, and index 0 gives the longest window, 30.
	/// </summary>
	private static readonly int[] multiTapDelays = {
		30, 14, 11, 9, 6, 4, 2
	};

	private static int layerIndex = 0;

	private static readonly int scrollMargin = 4;

	private static readonly int caretHoldFrames = 10;

	public static readonly int ModeText = 0;

	public static readonly int ModeNumeric = 1;

	public static readonly int ModePassword = 2;

	public static readonly int ModeMasked = 3;

	/// <summary>
	/// Letter groups indexed by code - 48: codes 48 to 57 select entries 0 to 9, and HandleKeyEvent
	/// turns codes 42 and 35 into 58 and 59, entries 10 and 11. Each group ends with the character
	/// CaseMode 3 picks. LoadNumericLabels rewrites entries 0, 10 and 11 at run time, and every
	/// instance shares the array.
	/// </summary>
	private static string[] keyLetters = {
		" 0",
		".,@?!_1\"/$-():*+<=>;%&~#%^&*{}[];\'/1",
		"abc2áàảãạâấầẩẫậăắằẳẵặ2",
		"def3đéèẻẽẹêếềểễệ3",
		"ghi4íìỉĩị4",
		"jkl5",
		"mno6óòỏõọôốồổỗộơớờởỡợ6",
		"pqrs7",
		"tuv8úùủũụưứừửữự8",
		"wxyz9ýỳỷỹỵ9",
		"*",
		"#"
	};

	/// <summary>
	/// Unaccented groups used in password and masked modes, so a press there cycles only through
	/// the plain letters and the digit.
	/// </summary>
	private static string[] keyLettersPlain = {
		"0",
		"1",
		"abc2",
		"def3",
		"ghi4",
		"jkl5",
		"mno6",
		"pqrs7",
		"tuv8",
		"wxyz9",
		"0",
		"0"
	};

	/// <summary>
	/// -1984 marks that no key is pending, so the next keypad press starts a new character instead
	/// of cycling the previous one.
	/// </summary>
	private static int lastKey = -1984;

	public static bool AcceptCharacters = true;

	/// <summary>
	/// 0 is lower case; 1 is upper case for the next letter, then back to 0; 2 is upper case; 3
	/// picks the last character of each group. InputModes holds labels in the same order.
	/// </summary>
	public static int CaseMode = 0;

	public static readonly string[] InputModes = {
		"abc",
		"Abc",
		"ABC",
		"123"
	};

	public static readonly int CaseLower = 0;

	public static readonly int CaseTitle = 1;

	public static readonly int CaseUpper = 2;

	public static readonly int CaseNumeric = 3;

	/// <summary>
	/// Key code whose presence in lastKey keeps title case when the multi-tap window ends;
	/// LoadNumericLabels changes it.
	/// </summary>
	public static int ModeResetKey = 11;

	public static readonly sbyte CaseNone = 0, CaseFirst = 1, CaseAll = 2, CaseDigits = 3;

	/// <summary>
	/// Each plain vowel followed by its accented forms; CycleToneMark indexes forward from a match
	/// by up to five positions.
	/// </summary>
	private static string vowelTones = "aáàảãạâấầẩẫậăắằẳẵặeéèẻẽẹêếềểễệiíìỉĩịoóòỏõọôốồổỗộơớờởỡợuúùủũụưứừửữựyýỳỷỹỵ";

	public static int[][] KeyToCharTable = {
		new int[] {
			32,
			48
		},
		new int[] {
			49,
			69
		},
		new int[] {
			50,
			84
		},
		new int[] {
			51,
			85
		},
		new int[] {
			52,
			68
		},
		new int[] {
			53,
			71
		},
		new int[] {
			54,
			74
		},
		new int[] {
			55,
			67
		},
		new int[] {
			56,
			66
		},
		new int[] {
			57,
			77
		},
		new int[] {
			42,
			128
		},
		new int[] {
			35,
			137
		},
		new int[] {
			33,
			113
		},
		new int[] {
			63,
			97
		},
		new int[] {
			64,
			121,
			122
		},
		new int[] {
			46,
			111
		},
		new int[] {
			44,
			108
		}
	};

	public static int DebugLevel = 0;

	/// <summary>
	/// Clears focus and the focus request, sets IsPointerClicked so RefreshLayoutCaret's click test
	/// runs again, and hides the touch keyboard in touch mode.
	/// </summary>
	public void DeactivateField() {
		SetFocused(false);
		IsFocusRequested = false;

		GameClient.IsPointerClicked = true;
		if (GameClient.IsTouchMode) {
			HideKeyboard();
		}
	}

	/// <summary>
	/// Clearing IsPointerClicked stops RefreshLayoutCaret's click handling until something sets the
	/// flag again.
	/// </summary>
	public void ActivateField() {
		Focused = true;
		IsFocusRequested = true;
		GameClient.IsPointerClicked = false;
		if (GameClient.IsTouchMode) {
			ActivateKeyboard();
		}
	}

	/// <summary>
	/// Only password mode rebuilds the mask, one asterisk per character. While the multi-tap window
	/// is open, the character just before the caret stays visible: text "abc" with the caret at 2
	/// gives "*b*". Other modes leave maskedText unchanged.
	/// </summary>
	private void UpdateMaskedText() {
		if (inputMode == ModePassword) {
			maskedText = "";
			for (int i = 0; i < text.Length; i++) {
				maskedText += "*";
			}
			if (multiTapTimer > 0 && caretPosition > 0) {
				maskedText =  maskedText.Substring(0, caretPosition - 1) + text[caretPosition - 1] + maskedText.Substring(caretPosition);
			}
		}
	}

	public bool GetFocusedValue() {
		return isFocused;
	}

	/// <summary>
	/// Ends unfocused with the default height; SetFocus(false) also resets the shared lastKey and
	/// LastInputTime.
	/// </summary>
	public TextInputField(GameState gameState) {
		text = "";
		this.gameState = gameState;
		InitDefaults();
		SetFocus(false);
		SetDefaultHeight();
	}

	public TextInputField() {
		text = "";
		InitDefaults();
		SetFocus(false);
		SetDefaultHeight();
	}

	/// <summary>
	/// Takes text, limit and mode as given but skips SetFocus and SetDefaultHeight, so Height stays
	/// 0 and the caret stays at 0 rather than at the end of the text.
	/// </summary>
	public TextInputField(string text, int maxLength, int inputMode) {
		this.text = text;
		this.maxLength = maxLength;
		this.inputMode = inputMode;
		InitDefaults();
		Initialized = true;
	}

	/// <summary>
	/// Keeps the caller's height and does not call SetFocus, so the shared focus statics are left
	/// alone.
	/// </summary>
	public TextInputField(int left, int top, int width, int height) {
		text = "";
		InitDefaults();

		Left = left;
		Top = top;
		Width = width;
		Height = height;
	}

	public TextInputField(int left, int top, int width) {
		text = "";

		Left = left;
		Top = top;
		Width = width;

		InitDefaults();

		SetFocus(false);
		SetDefaultHeight();
	}

	/// <summary>
	/// Each offset helper returns one of two constants, the first in touch mode.
	/// </summary>
	public static int PlatformOffsetLow() {
		if (GameClient.IsTouchMode) {
			return -3;
		}
		return 81;
	}

	public static int PlatformOffsetHigh() {
		if (GameClient.IsTouchMode) {
			return 117;
		}
		return -106;
	}

	public static int PlatformOffsetMid() {
		if (GameClient.IsTouchMode) {
			return 2;
		}
		return -53;
	}

	public static int PlatformOffsetWide() {
		if (GameClient.IsTouchMode) {
			return 92;
		}
		return 98;
	}

	public static int PlatformOffsetAlt() {
		if (GameClient.IsTouchMode) {
			return -62;
		}
		return 87;
	}

	public static int PlatformOffsetSmall() {
		if (GameClient.IsTouchMode) {
			return 28;
		}
		return 20;
	}

	public string GetText() {
		return text;
	}

	public string GetRawText() {
		return text;
	}

	public string GetTextValue() {
		return text;
	}

	public string GetTextSnapshot() {
		return text;
	}

	public Unit GetStyle() {
		return Style;
	}

	public Unit GetStyleCopy() {
		return Style;
	}

	public Unit GetStyleInstance() {
		return Style;
	}

	public void SetWidth(int width) {
		Width = width;
	}

	public void SetViewWidth(int width) {
		Width = width;
	}

	public void SetBoxWidth(int width) {
		Width = width;
	}

	public void SetInputMode(int mode) {
		inputMode = mode;
	}

	public void SetModeValue(int mode) {
		inputMode = mode;
	}

	public int GetInputMode() {
		return inputMode;
	}

	/// <summary>
	/// Each height setter picks a desktop value, then swaps in the touch-mode value when
	/// GameClient.IsTouchMode is set.
	/// </summary>
	public void SetHeightLarge() {
		Height = 77;
		if (GameClient.IsTouchMode) {
			Height = 126;
		}
	}

	public void SetDefaultHeight() {
		Height = 20;
		if (GameClient.IsTouchMode) {
			Height = 28;
		}
	}

	public void SetCompactHeight() {
		Height = -125;
		if (GameClient.IsTouchMode) {
			Height = 28;
		}
	}

	public void SetHeightSmall() {
		Height = -80;
		if (GameClient.IsTouchMode) {
			Height = 64;
		}
	}

	public void SetHeightMedium() {
		Height = -101;
		if (GameClient.IsTouchMode) {
			Height = -45;
		}
	}

	public void SetHeightDefault() {
		Height = -66;
		if (GameClient.IsTouchMode) {
			Height = 33;
		}
	}

	public void SetHeightCustom() {
		Height = 102;
		if (GameClient.IsTouchMode) {
			Height = -15;
		}
	}

	/// <summary>
	/// HandleClearKey and HandleDeleteKey each delete before the caret for one code, with no
	/// throttle.
	/// </summary>
	public void HandleClearKey(int keyCode) {
		if (keyCode == 1000) {
			DeleteBeforeCursorAlt();
		}
	}

	public void HandleDeleteKey(int keyCode) {
		if (keyCode == -167) {
			DeleteBeforeCursorAlt();
		}
	}

	/// <summary>
	/// Goes through DeleteBackwardStrict, which never removes the first character.
	/// </summary>
	public void HandleBackspaceEvent(int keyCode) {
		if (keyCode == -137) {
			DeleteBackwardStrict();
		}
	}

	/// <summary>
	/// The gate accepts a delay of 1, the value this handler stores itself, so repeated calls are
	/// not held back by UpdateFrameAlt's countdown.
	/// </summary>
	public void HandleSpecialKey(int keyCode) {
		if (keyCode == -87 && keyRepeatDelay <= 1) {
			if (keyRepeatDelay <= 1) {
				keyRepeatDelay = 1;
			}
			DeleteBackwardStrict();
		}
	}

	/// <summary>
	/// These three handlers allow one deletion per countdown: each sets keyRepeatDelay to 1, and
	/// UpdateFrameAlt must lower it to 0 before the next call deletes again. When
	/// GameLauncher.PageReady is false the countdown does not run, so after one deletion they stay
	/// blocked.
	/// </summary>
	public void HandleBackspaceRepeat(int keyCode) {
		if (keyCode == -111 && keyRepeatDelay <= 0) {
			if (keyRepeatDelay <= 0) {
				keyRepeatDelay = 1;
			}
			DeleteBeforeCursorAlt();
		}
	}

	public void HandleDeleteEvent(int keyCode) {
		if (keyCode == 22 && keyRepeatDelay <= 0) {
			if (keyRepeatDelay <= 0) {
				keyRepeatDelay = 1;
			}
			DeleteBeforeCursorAlt();
		}
	}

	public void HandleBackKey(int keyCode) {
		if (keyCode == -8 && keyRepeatDelay <= 0) {
			if (keyRepeatDelay <= 0) {
				keyRepeatDelay = 1;
			}
			DeleteBeforeCursorAlt();
		}
	}

	public void Deactivate() {
		SetFocusedInternal(false);
		IsFocusRequested = false;
		GameClient.IsPointerClicked = true;
		if (GameClient.IsTouchMode) {
			HideKeyboard();
		}
	}

	/// <summary>
	/// Drops focus but leaves IsFocusRequested set. In touch mode it shows the keyboard instead of
	/// hiding it.
	/// </summary>
	public void DeactivateAndFreeze() {
		SetFocusedInternal(false);
		IsFocusRequested = true;
		GameClient.IsPointerClicked = true;

		if (GameClient.IsTouchMode) {
			ActivateKeyboardAlt();
		}
	}

	public void ActivateAndFocus() {
		Focused = true;
		IsFocusRequested = true;

		GameClient.IsPointerClicked = false;
		if (GameClient.IsTouchMode) {
			ActivateKeyboardAlt();
		}
	}

	/// <summary>
	/// All six keyboard helpers go to SetKeyboardState; the first three open it and the last three
	/// close it.
	/// </summary>
	public void ShowKeyboard() {
		SetKeyboardState(true);
	}

	public void ActivateKeyboard() {
		SetKeyboardState(true);
	}

	public void ActivateKeyboardAlt() {
		SetKeyboardState(true);
	}

	public void HideKeyboard() {
		SetKeyboardState(false);
	}

	public void CloseKeyboard() {
		SetKeyboardState(false);
	}

	public void SyncKeyboard() {
		SetKeyboardState(false);
	}

	/// <summary>
	/// Works in two phases. The first call after the window expires only searches left from the
	/// caret for the nearest character in vowelTones and records it, without changing text. Each
	/// later call inside the window advances toneStep through 0 to 5 and swaps the recorded
	/// character for vowelTones[toneBaseIndex + toneStep]. For "ba" with the caret at 2, the first
	/// call records index 1 and base 0; the second writes vowelTones[1] there.
	/// </summary>
	private void CycleToneMark() {
		// This is set on every press, so UpdateFrameAlt drops toneCharIndex only after more than
		// five tenths of a second with no press.
		toneTime = System.Environment.TickCount / 100;
		if (toneCharIndex == -1) {
			for (int position = caretPosition; position > 0; position--) {
				char current = text[position - 1];
				for (int i = 0; i < vowelTones.Length; i++) {
					char candidate = vowelTones[i];
					if (current == candidate) {
						toneBaseIndex = i;
						toneStep = 0;
						toneCharIndex = position - 1;
						return;
					}
				}
			}
			// No vowel lies left of the caret, so the cycle stays idle and the next call searches
			// again.
			toneCharIndex = -1;
			return;
		}
		toneStep++;
		if (toneStep >= 6) {
			toneStep = 0;
		}
		string head = text.Substring(0, toneCharIndex);
		string tail = text.Substring(toneCharIndex + 1);
		string tone = vowelTones.Substring(toneBaseIndex + toneStep, 1);
		text = head + tone + tail;
	}

	/// <summary>
	/// Inserts at the caret and moves the caret past the inserted string without applying
	/// maxLength; the mask is rebuilt before the caret moves.
	/// </summary>
	public void InsertTextWithCaret(string text) {
		this.text =  this.text.Substring(0, caretPosition) + text + this.text.Substring(caretPosition);
		UpdateMaskedText();
		caretPosition += text.Length;
		UpdateScroll();
	}

	/// <summary>
	/// Losing focus discards the selection and the whole undo history; gaining focus makes this
	/// field the static ActiveField. Losing focus does not clear ActiveField; of the focus setters,
	/// only SetKeyboardState does that.
	/// </summary>
	public bool Focused {
		get {
			return isFocused;
		}

		set {
			if (!value) {
				selectionAnchor = -1;
				undoHistory.Clear();
				undoIndex = -1;
			} else {
				ActiveField = this;
			}
			isFocused = value;
		}
	}

	public void SetMaxLength(int maxLength) {
		this.maxLength = maxLength;
	}

	public void SetCharLimit(int maxLength) {
		this.maxLength = maxLength;
	}

	public void SetCharMax(int maxLength) {
		this.maxLength = maxLength;
	}

	public int GetCharLimit() {
		return maxLength;
	}

	public int GetCharCap() {
		return maxLength;
	}

	/// <summary>
	/// A null value changes nothing. Otherwise the method replaces the text, cancels any pending
	/// multi-tap cycle and puts the caret at the end. In single-line fields, CR and LF become tabs
	/// in displayText only, not in text.
	/// </summary>
	public void SetTextAndCaret(string text) {
		if (text != null) {
			lastKey = -1984;
			multiTapTimer = 0;
			multiTapIndex = 0;
			this.text = text;
			displayText = text;
			if (SingleLine) {
				displayText = displayText.Replace('\r', '\t').Replace('\n', '\t');
			}
			// An empty value also blanks the native keyboard, so UpdateFrameAlt does not copy the
			// old text back in.
			if (text == string.Empty && NativeKeyboard != null) {
				NativeKeyboard.Text = "";
			}
			UpdateMaskedText();
			caretPosition = text.Length;
			UpdateScroll();
		}
	}

	public void SetEmptyText(string placeholder) {
		Placeholder = placeholder;
	}

	public void ClearNativeText() {
		if (NativeKeyboard != null) {
			NativeKeyboard.Text = "";
		}
	}

	/// <summary>
	/// Empties the text, the native keyboard text and the caret, then snaps the scroll with
	/// UpdateScroll(0) before rebuilding the mask.
	/// </summary>
	public void ClearAll() {
		text = "";
		if (NativeKeyboard != null) {
			NativeKeyboard.Text = "";
		}
		caretPosition = 0;
		UpdateScroll(0);
		UpdateMaskedText();
	}

	/// <summary>
	/// These focus getters all return the same isFocused flag, directly or through Focused.
	/// </summary>
	public bool IsFocusedCheck() {
		return GetFocusedValue();
	}

	public bool IsFocusActive() {
		return Focused;
	}

	public bool GetFocused() {
		return Focused;
	}

	public bool IsFocusedView() {
		return GetFocusedValue();
	}

	public bool GetFocusedFlag() {
		return isFocused;
	}

	public bool IsFocusedFlag() {
		return isFocused;
	}

	public bool IsFocusedState() {
		return isFocused;
	}

	/// <summary>
	/// SetFocused, SetFocusedInternal, SetFocusedFlag and SetFocusedValue apply the same rules as
	/// the Focused setter.
	/// </summary>
	public void SetFocused(bool value) {
		if (!value) {
			selectionAnchor = -1;
			undoHistory.Clear();
			undoIndex = -1;
		} else {
			ActiveField = this;
		}
		isFocused = value;
	}

	public void SetFocusedInternal(bool value) {
		if (!value) {
			selectionAnchor = -1;
			undoHistory.Clear();
			undoIndex = -1;
		} else {
			ActiveField = this;
		}
		isFocused = value;
	}

	public void SetFocusedFlag(bool value) {
		if (!value) {
			selectionAnchor = -1;
			undoHistory.Clear();
			undoIndex = -1;
		} else {
			ActiveField = this;
		}
		isFocused = value;
	}

	public void SetFocusedValue(bool value) {
		if (!value) {
			selectionAnchor = -1;
			undoHistory.Clear();
			undoIndex = -1;
		} else {
			ActiveField = this;
		}
		isFocused = value;
	}

	/// <summary>
	/// Sets focus and keeps ActiveField in step: gaining focus claims it, and losing focus releases
	/// it only if this field holds it. A change of focus also resets CaseMode to lower case, and
	/// every call drops the pending multi-tap key.
	/// </summary>
	public void SetKeyboardState(bool focused) {
		if (Focused != focused) {
			CaseMode = 0;
		}
		lastKey = -1984;
		LastInputTime = (int) (System.DateTime.Now.Ticks / 1000L);
		Focused = focused;
		if (focused) {
			ActiveField = this;
		} else if (ActiveField == this) {
			ActiveField = null;
		}
		// Native keyboard work runs only on the thread named Main.mainThreadName. If this field
		// lost focus while another field stays active, the block reconfigures the keyboard for
		// that other field.
		if (System.Threading.Thread.CurrentThread.Name == Main.mainThreadName && ActiveField != null) {
			// With KeyboardAutoHide false, TextInputRequest input stays enabled. Numeric mode asks
			// for a numbers-and-punctuation layout, and password mode for secure entry.
			TextInputRequest.IsInputEnabled = !ActiveField.KeyboardAutoHide;
			UnityEngine.TouchScreenKeyboardType keyboardType = UnityEngine.TouchScreenKeyboardType.Default;
			if (ActiveField.inputMode == ModeNumeric) {
				keyboardType = UnityEngine.TouchScreenKeyboardType.NumbersAndPunctuation;
			}
			bool secure = false;
			if (ActiveField.inputMode == ModePassword) {
				secure = true;
			}
			if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer) {
				// Only Android and iOS create a new prompt; elsewhere an existing NativeKeyboard
				// is reused and refilled with the text.
				NativeKeyboard = TextInputRequest.CreatePromptInput(ActiveField.text, keyboardType, false, false, secure, false, ActiveField.KeyboardPrompt);
			}
			if (NativeKeyboard != null) {
				NativeKeyboard.Text = ActiveField.text;
			}
			// The log line leaves the text out in password mode.
			ErrorReporter.PublishBatch("SHOW KEYBOARD FOR " + (ActiveField.inputMode == ModePassword ? string.Empty : ActiveField.text));
		}
	}

	/// <summary>
	/// Differs from SetFocus only in the lastKey value and the LastInputTime scale it stores.
	/// </summary>
	public void SetFocusState(bool focused) {
		if (IsFocusedState() != focused) {
			CaseMode = 0;
		}
		lastKey = 60;
		LastInputTime = (int) (System.DateTime.Now.Ticks / 32L);
		SetFocusedInternal(focused);
		if (focused) {
			ActiveField = this;
			if (NativeKeyboard != null) {
				NativeKeyboard.Text = ActiveField.text;
			}
		}
	}

	/// <summary>
	/// Gaining focus pushes this field's text into the native keyboard. Unlike SetKeyboardState, it
	/// never creates, reconfigures or hides the keyboard, and never clears ActiveField.
	/// </summary>
	public void SetFocus(bool focused) {
		if (Focused != focused) {
			CaseMode = 0;
		}
		lastKey = -1984;
		LastInputTime = (int) (System.DateTime.Now.Ticks / 1000L);
		Focused = focused;

		if (focused) {
			ActiveField = this;
			if (NativeKeyboard != null) {
				NativeKeyboard.Text = ActiveField.text;
			}
		}
	}

	/// <summary>
	/// A focus change here switches CaseMode to title case rather than lower case.
	/// </summary>
	public void SetFocusSoft(bool focused) {
		if (IsFocusedState() != focused) {
			CaseMode = 1;
		}
		lastKey = -117;
		LastInputTime = (int) (System.DateTime.Now.Ticks / 91L);
		SetFocusedValue(focused);
		if (focused) {
			ActiveField = this;
			if (NativeKeyboard != null) {
				NativeKeyboard.Text = ActiveField.text;
			}
		}
	}

	/// <summary>
	/// These wrappers pass an offset that shifts RefreshLayoutCaret's hit rectangle upward by that
	/// many pixels while keeping its height.
	/// </summary>
	public void RefreshCaretSelection(int offset) {
		RefreshLayoutCaret(offset);
	}

	public void RefreshLayoutForward() {
		RefreshLayoutCaret(1);
	}

	public void RefreshLayoutBack() {
		RefreshLayoutCaret(0);
	}

	public void RefreshLayoutBack(int offset) {
		RefreshLayoutCaret(offset);
	}

	public void MoveCaretLeft() {
		RefreshLayoutCaret(0);
	}

	public void RefreshLayoutCaret(int offset) {
		// When GameClient.IsPointerClicked is set and the pointer is in the upper screen area, a click
		// inside the field, padded 6 px above and below, opens the keyboard. Any other click
		// removes focus.
		if (GameClient.IsPointerClicked && GameClient.IsMouseInArea(0, 0, InputRouter.ScaledWidth, InputRouter.ScaledHeight - GameClient.ButtonHeight / 2)) {
			if (GameClient.IsMouseInArea(Left, Top - 6 - offset, Width, Height + 12)) {
				ActivateKeyboardAlt();
				return;
			}
			SetFocus(false);
		}
	}

	/// <summary>
	/// Reads UnityEngine.Event.current, so it has to run where Unity sets that event, such as an
	/// OnGUI pass. Editing keys and typed characters go through selection-aware paths, and a mouse
	/// press or drag inside the field moves the caret. Handled events are marked used. Text changes
	/// end with UpdateMaskedText and UpdateScroll(0), while caret-only moves leave the scroll
	/// alone.
	/// </summary>
	internal void ProcessKeyboardEventsV2() {
		if (RuntimeUtils.UnixTimeMilliseconds() - KeyRepeatStart > 300L) {
			KeyRepeatArmed = false;
		}
		if (!KeyRepeatArmed) {
			return;
		}
		bool changed = false;
		if (UnityEngine.Event.current.type == UnityEngine.EventType.KeyDown) {
			// Stores the text as it was before this key acts, unless it equals the current
			// snapshot; redo entries above undoIndex are dropped first. With an empty history
			// undoIndex is -1, and RemoveRange removes nothing.
			if (undoHistory.Count == 0 || System.Linq.Enumerable.ElementAt(undoHistory, undoIndex) != text) {
				undoHistory.RemoveRange(undoIndex + 1, undoHistory.Count - undoIndex - 1);
				undoHistory.Add(text);
				undoIndex++;
			}
         
			switch (UnityEngine.Event.current.keyCode) {
				// Tab returns without Use, so other GUI code still receives it.
				case UnityEngine.KeyCode.Tab:
					return;
				case UnityEngine.KeyCode.LeftArrow:
					// Shift starts a selection at the current caret if none exists; without Shift
					// any selection is dropped. Right arrow, Home and End follow the same rule.
					if (UnityEngine.Event.current.shift) {
						if (selectionAnchor == -1) {
							selectionAnchor = caretPosition;
						}
					} else {
						selectionAnchor = -1;
					}
					// Ctrl jumps by words split on spaces (code 32). For "ab cd" with the caret at
					// 5 it stops at 3, the start of "cd"; a second press from 3 moves only past
					// the space, to 2.
					if (UnityEngine.Event.current.control) {
						while (caretPosition > 0) {
							if (text[caretPosition - 1] == 32) {
								caretPosition--;
								break;
							}
							caretPosition--;
							if (caretPosition > 0 && text[caretPosition - 1] == 32) {
								break;
							}
						}
					} else {
						if (caretPosition > 0) {
							caretPosition--;
						}
					}
					break;
				case UnityEngine.KeyCode.RightArrow:
					if (UnityEngine.Event.current.shift) {
						if (selectionAnchor == -1) {
							selectionAnchor = caretPosition;
						}
					} else {
						selectionAnchor = -1;
					}
					if (UnityEngine.Event.current.control) {
						while (caretPosition < text.Length) {
							if (text[caretPosition] == 32) {
								caretPosition++;
								break;
							}
							caretPosition++;
							if (caretPosition < text.Length && text[caretPosition] == 32) {
								break;
							}
						}
					} else {
						if (caretPosition < text.Length) {
							caretPosition++;
						}
					}
					break;
				// With a selection, the range between anchor and caret is removed and the caret
				// goes to its start: anchor 1 and caret 4 on "abcdef" leave "aef" with the caret
				// at 1.
				case UnityEngine.KeyCode.Backspace:
					if (selectionAnchor < 0) {
						if (text.Length > 0 && caretPosition > 0) {
							text = text.Substring(0, caretPosition - 1) + text.Substring(caretPosition);
							caretPosition--;
							changed = true;
						}
					} else {
						if (text.Length > 0) {
							int start = System.Math.Min(caretPosition, selectionAnchor);
							text = text.Substring(0, System.Math.Min(caretPosition, selectionAnchor)) + text.Substring(System.Math.Max(caretPosition, selectionAnchor));
							caretPosition = start;
							changed = true;
						}
					}
					selectionAnchor = -1;
					break;
				case UnityEngine.KeyCode.Delete:
					if (selectionAnchor < 0) {
						if (text.Length > 0 && caretPosition < text.Length) {
							text = text.Substring(0, caretPosition) + text.Substring(caretPosition + 1);
							changed = true;
						}
					} else {
						if (text.Length > 0) {
							int start = System.Math.Min(caretPosition, selectionAnchor);
							text = text.Substring(0, System.Math.Min(caretPosition, selectionAnchor)) + text.Substring(System.Math.Max(caretPosition, selectionAnchor));
							caretPosition = start;
							changed = true;
						}
					}
					selectionAnchor = -1;
					break;
				case UnityEngine.KeyCode.Home:
					if (UnityEngine.Event.current.shift) {
						if (selectionAnchor == -1) {
							selectionAnchor = caretPosition;
						}
					} else {
						selectionAnchor = -1;
					}
					caretPosition = 0;
					break;
				case UnityEngine.KeyCode.End:
					if (UnityEngine.Event.current.shift) {
						if (selectionAnchor == -1) {
							selectionAnchor = caretPosition;
						}
					} else {
						selectionAnchor = -1;
					}
					caretPosition = text.Length;
					break;
				default:
					if (UnityEngine.Event.current.control) {
						// Ctrl+A selects everything by anchoring at 0 and moving the caret to the
						// end.
						if (UnityEngine.Event.current.keyCode == UnityEngine.KeyCode.A) {
							caretPosition = text.Length;
							selectionAnchor = 0;
							break;
						}
						if (UnityEngine.Event.current.keyCode == UnityEngine.KeyCode.C || UnityEngine.Event.current.keyCode == UnityEngine.KeyCode.Insert) {
							// Copying is refused in password mode; with no selection, the whole
							// text is copied.
							if (inputMode != ModePassword) {
								if (selectionAnchor < 0) {
									UnityEngine.GUIUtility.systemCopyBuffer = text;
									break;
								}
								UnityEngine.GUIUtility.systemCopyBuffer = text.Substring(System.Math.Min(caretPosition, selectionAnchor), System.Math.Abs(caretPosition - selectionAnchor));
								break;
							}
						}
						// Paste replaces the selection, or inserts at the caret, and ignores
						// maxLength.
						if (UnityEngine.Event.current.keyCode == UnityEngine.KeyCode.V) {
							if (selectionAnchor < 0) {
								text = text.Substring(0, caretPosition) + UnityEngine.GUIUtility.systemCopyBuffer + text.Substring(caretPosition);
								caretPosition += UnityEngine.GUIUtility.systemCopyBuffer.Length;
							} else {
								int start = System.Math.Min(caretPosition, selectionAnchor);
								text = text.Substring(0, System.Math.Min(caretPosition, selectionAnchor)) + UnityEngine.GUIUtility.systemCopyBuffer + text.Substring(System.Math.Max(caretPosition, selectionAnchor));
								caretPosition = start + UnityEngine.GUIUtility.systemCopyBuffer.Length;
							}
							selectionAnchor = -1;
							changed = true;
							break;
						}
						// Undo and redo step undoIndex through the snapshots and put the caret at
						// the end. A snapshot of the current text is pushed at the start of this
						// press, so Ctrl+Z goes to the entry just below it.
						if (UnityEngine.Event.current.keyCode == UnityEngine.KeyCode.Z) {
							if (undoHistory.Count > 0) {
								int previous = undoIndex - 1;
								if (previous < undoHistory.Count && previous >= 0) {
									text = System.Linq.Enumerable.ElementAt(undoHistory, previous);
									undoIndex = previous;
								}
								caretPosition = text.Length;
								changed = true;
							}
						} else if (UnityEngine.Event.current.keyCode == UnityEngine.KeyCode.Y && undoHistory.Count > 0) {
							int next = undoIndex + 1;
							if (next < undoHistory.Count && next >= 0) {
								text = System.Linq.Enumerable.ElementAt(undoHistory, next);
								undoIndex = next;
							}
							caretPosition = text.Length;
							changed = true;
						}
					}
					if (UnityEngine.Event.current.shift && UnityEngine.Event.current.keyCode == UnityEngine.KeyCode.Insert) {
						if (selectionAnchor < 0) {
							text = text.Substring(0, caretPosition) + UnityEngine.GUIUtility.systemCopyBuffer + text.Substring(caretPosition);
							caretPosition += UnityEngine.GUIUtility.systemCopyBuffer.Length;
						} else {
							int start = System.Math.Min(caretPosition, selectionAnchor);
							text = text.Substring(0, System.Math.Min(caretPosition, selectionAnchor)) + UnityEngine.GUIUtility.systemCopyBuffer + text.Substring(System.Math.Max(caretPosition, selectionAnchor));
							caretPosition = start + UnityEngine.GUIUtility.systemCopyBuffer.Length;
						}
						selectionAnchor = -1;
						changed = true;
					} else {
						// Events without a character return early, without Use. In multi-line
						// fields a newline is accepted only with Alt held.
						char typed = UnityEngine.Event.current.character;
						if (typed == 0) {
							return;
						}
						if (typed == '\n' && !SingleLine && !UnityEngine.Event.current.alt) {
							return;
						}
						// Numeric mode admits digits plus '.', '-' and ','.
						if (inputMode == ModeNumeric && !char.IsNumber(typed) && typed != '.' && typed != '-' && typed != ',') {
							return;
						}
						if (text.Length >= maxLength) {
							return;
						}
						// Characters that the Preset16 font, or the GUI skin font as a fallback,
						// cannot draw are dropped; newline is exempt.
						UnityEngine.Font font = TextTheme.Preset16.FontAsset;
						if (!font) {
							font = UnityEngine.GUI.skin.font;
						}
						if (!font.HasCharacter(typed) && typed != '\n') {
							return;
						}
						if (selectionAnchor < 0) {
							text = text.Substring(0, caretPosition) + typed + text.Substring(caretPosition);
							caretPosition++;
						} else {
							int start = System.Math.Min(caretPosition, selectionAnchor);
							text = text.Substring(0, System.Math.Min(caretPosition, selectionAnchor)) + typed + text.Substring(System.Math.Max(caretPosition, selectionAnchor));
							caretPosition = start + 1;
						}
						selectionAnchor = -1;
						changed = true;
					}
					break;
			}
			UnityEngine.Event.current.Use();
		} else if (UnityEngine.Event.current.type == UnityEngine.EventType.MouseDown || UnityEngine.Event.current.type == UnityEngine.EventType.MouseDrag) {
			if (Focused) {
				float mouseX = UnityEngine.Input.mousePosition.x / CustomGuiRenderer.Scale;
				float mouseY = (UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y) / CustomGuiRenderer.Scale;
				if (mouseX >= Left && mouseX <= Left + Width && mouseY >= Top && mouseY <= Top + Height) {
					float localX = mouseX - Left;
					string prefix = displayText;
					int prefixWidth = TextTheme.Preset16.MeasureTextWidthWrap(prefix);
					// Trims displayText from the end until its Preset16 width fits the click's x
					// offset; the length left over is the new caret index.
					while (prefixWidth > localX) {
						prefixWidth = TextTheme.Preset16.MeasureTextWidthWrap(prefix = prefix.Substring(0, prefix.Length - 1));
					}
					// A drag or Shift keeps or starts a selection from the old caret; a plain
					// click clears it.
					if (UnityEngine.Event.current.shift || UnityEngine.Event.current.type == UnityEngine.EventType.MouseDrag) {
						if (selectionAnchor < 0) {
							selectionAnchor = caretPosition;
						}
					} else {
						selectionAnchor = -1;
					}
					caretPosition = prefix.Length;
					UnityEngine.Event.current.Use();
				}
			}
		}
		if (changed) {
			UpdateMaskedText();
			UpdateScroll(0);
		}
	}

	/// <summary>
	/// Needs at least two characters and the caret past index 1, so the first character is never
	/// removed here. The text is cut to the part before caret - 1, which also drops anything after
	/// the caret: "abcd" with the caret at 2 becomes "a", with the caret at 1.
	/// </summary>
	public void DeleteBackwardStrict() {
		if (caretPosition > 1 && text.Length > 1) {
			text = text.Substring(0, caretPosition - 1);
			caretPosition--;
			UpdateScroll(0);
			UpdateMaskedText();
			if (NativeKeyboard != null) {
				NativeKeyboard.Text = text;
			}
		}
	}

	/// <summary>
	/// Same cut as DeleteBackwardStrict, but it works down to an empty text; both write the result
	/// to the native keyboard.
	/// </summary>
	public void DeleteBeforeCursorAlt() {
		if (caretPosition > 0 && text.Length > 0) {
			text = text.Substring(0, caretPosition - 1);
			caretPosition--;
			UpdateScroll(0);
			UpdateMaskedText();
			if (NativeKeyboard != null) {
				NativeKeyboard.Text = text;
			}
		}
	}

	/// <summary>
	/// Removes the final character wherever the caret is, reopens the keyboard through
	/// SetKeyboardState, then blanks NativeKeyboard.Text, which SetKeyboardState has just filled.
	/// </summary>
	public void RemoveLastChar() {
		if (caretPosition > 0 && text.Length > 0) {
			text = text.Substring(0, text.Length - 1);
			caretPosition--;
			UpdateScroll();
			UpdateMaskedText();
			SetKeyboardState(true);
			if (NativeKeyboard != null) {
				NativeKeyboard.Text = "";
			}
		}
	}

	/// <summary>
	/// Returns the characters of source from start up to, but not including, end. An end at or past
	/// the last index returns everything from start, and out-of-range values return a fixed
	/// message. ("hello", 1, 3) gives "el"; ("hello", 2, 9) gives "llo".
	/// </summary>
	public string GetSubstringError(string source, int start, int end) {
		if (start >= 0 && end > source.Length - 1) {
			return source.Substring(start);
		}
		if (start < 0 || start > source.Length || end < 1 || end > source.Length) {
			return "Downloading data fail. Please try again";
		}
		string result = "";
		for (int i = start; i < end; i++) {
			result += source[i].ToString();
		}
		return result;
	}

	/// <summary>
	/// Same as GetSubstringError, but a bad range returns an empty string, and the range check also
	/// rejects a start equal to the length.
	/// </summary>
	public string GetSubstringSafe(string source, int start, int end) {
		if (start >= 0 && end > source.Length - 1) {
			return source.Substring(start);
		}
		if (start < 0 || start > source.Length - 1 || end < 0 || end > source.Length - 1) {
			return "";
		}
		string result = "";
		for (int i = start; i < end; i++) {
			result += source[i].ToString();
		}
		return result;
	}

	/// <summary>
	/// Does nothing while displayText or Preset04 is null. It rebuilds displayText, pulls the text
	/// back when a scrolled text no longer reaches the right edge, puts the caret 40 px in when it
	/// is at or left of the visible start, and moves the caret a further 2 * scrollMargin in when
	/// it reaches Width - 12 - TextPadding. With Width 100, TextPadding 0, offset 0 and the caret
	/// at 120 px, 120 &gt;= 88, so the offset becomes 100 - 10 - 120 - 8 = -38 and the caret draws
	/// at 82.
	/// </summary>
	public void UpdateScroll() {
		if (displayText != null && TextTheme.Preset04 != null) {
			if (inputMode == ModePassword) {
				displayText = maskedText;
			} else {
				displayText = text;
			}
			if (SingleLine) {
				displayText = displayText.Replace('\r', '\t').Replace('\n', '\t');
			}
			if (scrollOffset < 0 && TextTheme.Preset04.MeasureTextWidthWrap(displayText) + scrollOffset < Width - scrollMargin - 13 - TextPadding) {
				scrollOffset = Width - 10 - TextPadding - TextTheme.Preset04.MeasureTextWidthWrap(displayText);
			}
			if (scrollOffset + TextTheme.Preset04.MeasureTextWidthWrap(displayText.Substring(0, caretPosition)) <= 0) {
				scrollOffset = -TextTheme.Preset04.MeasureTextWidthWrap(displayText.Substring(0, caretPosition));
				scrollOffset += 40;
			} else if (scrollOffset + TextTheme.Preset04.MeasureTextWidthWrap(displayText.Substring(0, caretPosition)) >= Width - 12 - TextPadding) {
				scrollOffset = Width - 10 - TextPadding - TextTheme.Preset04.MeasureTextWidthWrap(displayText.Substring(0, caretPosition)) - 2 * scrollMargin;
			}
			if (scrollOffset > 0) {
				scrollOffset = 0;
			}
		}
	}

	/// <summary>
	/// A direction of -1 nudges the text right by one character when the caret is within 15 px of
	/// the left edge, and 1 nudges it left by one character when the caret passes Width - 25. Any
	/// other value pins the caret to the right edge. The result is clamped to between -(text width
	/// - (Width - 12)) and 0. With Width 100, the caret at 150 px and a 200 px text, the offset is
	/// -62, within the -112 limit.
	/// </summary>
	public void UpdateScroll(int direction) {
		if (inputMode == ModePassword) {
			displayText = maskedText;
		} else {
			displayText = text;
		}
		if (SingleLine) {
			displayText = displayText.Replace('\r', '\t').Replace('\n', '\t');
		}
		int caretWidth = TextTheme.Preset04.MeasureTextWidthWrap(displayText.Substring(0, caretPosition));
		if (direction == -1) {
			if (caretWidth + scrollOffset < 15 && caretPosition > 0 && caretPosition < displayText.Length) {
				scrollOffset += TextTheme.Preset04.MeasureTextWidthWrap(displayText.Substring(caretPosition, 1));
			}
		} else if (direction == 1) {
			if (caretWidth + scrollOffset > Width - 25 && caretPosition < displayText.Length && caretPosition > 0) {
				scrollOffset -= TextTheme.Preset04.MeasureTextWidthWrap(displayText.Substring(caretPosition - 1, 1));
			}
		} else {
			scrollOffset = -(caretWidth - (Width - 12));
		}
		if (scrollOffset > 0) {
			scrollOffset = 0;
			return;
		}
		if (scrollOffset < 0) {
			int overflow = TextTheme.Preset04.MeasureTextWidthWrap(displayText) - (Width - 12);
			if (scrollOffset < -overflow) {
				scrollOffset = -overflow;
			}
		}
	}

	/// <summary>
	/// Per-frame tick. Native keyboard text is copied in before the multi-tap timer runs, and
	/// RefreshPending is handled last, reopening the keyboard on every frame while it stays set.
	/// </summary>
	public void UpdateFrameAlt() {
		if (Focused) {
			string shown = inputMode != ModePassword ? text : maskedText;
			// Estimates the caret x at 5 px per character and centres it, clamped to 0 through
			// text width - Width + 8. With Width 100, the caret at 30 and a 200 px text, the
			// offset is -50 + 150 + 4 = 104, under the 108 limit. When the text is narrower than
			// the box, the lower clamp wins and the offset is 0.
			ViewOffset = -Width / 2 + caretPosition * 5 + 4;
			int maxOffset = TextTheme.Preset16.MeasureTextWidthWrap(shown) - Width + 8;
			if (ViewOffset > maxOffset) {
				ViewOffset = maxOffset;
			}
			if (ViewOffset < 0) {
				ViewOffset = 0;
			}
		} else {
			ViewOffset = 0;
		}
		NeedsRelayout = true;
		if (GameLauncher.PageReady) {
			if (keyRepeatDelay > 0) {
				keyRepeatDelay--;
			}
			if (keyRepeatDelay <= 0) {
				keyRepeatDelay = 0;
			}
		}
		if (NativeKeyboard != null && ActiveField == this) {
			// Native text is copied in only while it is shorter than 40 characters and this field
			// is focused; SetTextAndCaret also moves the caret to the end and cancels multi-tap.
			if (NativeKeyboard.Text.Length < 40 && Focused) {
				SetTextAndCaret(NativeKeyboard.Text);
			}
			if (NativeKeyboard.IsMultiline && Dropdown != null) {
				Dropdown.Engage();
			}
		}
		frameCounter++;
		if (multiTapTimer > 0) {
			multiTapTimer--;
			// When the window closes, the next press of the same key starts a new letter, title
			// case ends unless lastKey is ModeResetKey, and password masking hides the visible
			// character.
			if (multiTapTimer == 0) {
				multiTapIndex = 0;
				if (CaseMode == 1 && lastKey != ModeResetKey && Focused) {
					CaseMode = 0;
				}
				lastKey = -1984;
				UpdateMaskedText();
			}
		}
		if (caretHoldTimer > 0) {
			caretHoldTimer--;
		}
		if (toneCharIndex != -1 && System.Environment.TickCount / 100 - toneTime > 5L) {
			toneCharIndex = -1;
		}
		if (RefreshPending) {
			SetKeyboardState(true);
		}
	}

	/// <summary>
	/// Steps through the four InputModes, wrapping 3 to 0, and sets lastKey to ModeResetKey so the
	/// window expiry in UpdateFrameAlt keeps a title-case choice.
	/// </summary>
	public static void CycleCaseMode() {
		CaseMode++;
		if (CaseMode > 3) {
			CaseMode = 0;
		}
		lastKey = ModeResetKey;
		LastInputTime = System.Environment.TickCount / 1000;
	}

	/// <summary>
	/// Sets the shared layerIndex and gives the field a new Style. Once GameLauncher.PageReady
	/// holds, it selects the 30-frame multi-tap window for every field.
	/// </summary>
	public void InitDefaults() {
		layerIndex = GameClient.RowHeight + 1;
		Style = new Unit(Strings.OkButtonCaption, 1000);
		if (GameLauncher.PageReady) {
			TimerSpeedIndex = 0;
		}
	}

	/// <summary>
	/// Keypad multi-tap entry for codes 48 to 59, which index the letter groups as code - 48.
	/// Repeating lastKey inside the window cycles to the next letter of the group and overwrites
	/// the character before the caret. Any other key inserts the group's first letter at the caret
	/// if maxLength allows. Code 50 twice in lower case types "a", then replaces it with "b". Both
	/// paths restart the window from multiTapDelays.
	/// </summary>
	public void AppendMultiTapChar(int keyCode) {
		string[] letters = inputMode != ModePassword && inputMode != ModeMasked ? keyLetters : keyLettersPlain;
		if (keyCode == lastKey) {
			multiTapIndex = (multiTapIndex + 1) % letters[keyCode - 48].Length;
			char letter = letters[keyCode - 48][multiTapIndex];
			// Case 0 gives lower case, 1 and 2 give upper case, and 3 gives the last character of
			// the group.
			letter = CaseMode == 0 ? char.ToLower(letter) : CaseMode == 1 ? char.ToUpper(letter) : CaseMode != 2 ? letters[keyCode - 48][letters[keyCode - 48].Length - 1] : char.ToUpper(letter);
			string updated = string.Concat(text.Substring(0, caretPosition - 1), letter.ToString());
			if (caretPosition < text.Length) {
				updated += text.Substring(caretPosition);
			}
			text = updated;
			multiTapTimer = multiTapDelays[TimerSpeedIndex];
			UpdateMaskedText();
		} else if (text.Length < maxLength) {
			// Title case lasts for one letter: a new key pressed while another key is still
			// recorded drops back to lower case before the letter is chosen.
			if (CaseMode == 1 && lastKey != -1984) {
				CaseMode = 0;
			}
			multiTapIndex = 0;
			char letter = letters[keyCode - 48][multiTapIndex];
			letter = CaseMode == 0 ? char.ToLower(letter) : CaseMode == 1 ? char.ToUpper(letter) : CaseMode != 2 ? letters[keyCode - 48][letters[keyCode - 48].Length - 1] : char.ToUpper(letter);
			string updated = string.Concat(text.Substring(0, caretPosition), letter.ToString());
			if (caretPosition < text.Length) {
				updated += text.Substring(caretPosition);
			}
			text = updated;
			multiTapTimer = multiTapDelays[TimerSpeedIndex];
			caretPosition++;
			UpdateMaskedText();
			UpdateScroll();
		}
		lastKey = keyCode;
	}

	/// <summary>
	/// Inserts one character code at the caret and syncs the native keyboard even when the code is
	/// rejected. Password and masked modes take only ASCII letters and digits. Consecutive spaces
	/// push the drawn caret 3 px further each, through spaceOffset in the draw methods.
	/// </summary>
	public void InsertCharacter(int keyCode) {
		if (keyCode == 32) {
			spaceOffset += 3;
		} else {
			spaceOffset = 0;
		}
		if (inputMode == ModePassword || inputMode == ModeMasked) {
			if (keyCode < 48 || keyCode > 57) {
				if (keyCode < 65 || keyCode > 90) {
					if (keyCode < 97 || keyCode > 122) {
						return;
					}
				}
			}
		}
		if (text.Length < maxLength) {
			string updated = string.Concat(text.Substring(0, caretPosition), ((char) keyCode).ToString());
			if (caretPosition < text.Length) {
				updated += text.Substring(caretPosition, text.Length - caretPosition);
			}
			text = updated;
			caretPosition++;
			UpdateMaskedText();
			UpdateScroll(0);
		}
		if (NativeKeyboard != null) {
			NativeKeyboard.Text = text;
		}
	}

	/// <summary>
	/// Checks run in order. With AcceptCharacters set, every code from 32 upward, digits included,
	/// is inserted directly, so multi-tap and tone marks only see what is left. The method returns
	/// false after insertion, tone cycling and caret moves, and true after deletion, a handled
	/// Enter, keypad letters and codes it does not handle.
	/// </summary>
	public bool HandleKeyEvent(int keyCode) {
		if (GameLauncher.PageReady && keyCode == -8) {
			HandleBackKey(-8);
			return true;
		}
		if (keyCode == -8 || keyCode == 8 || keyCode == 204) {
			DeleteBeforeCursorAlt();
			return true;
		}
		if (keyCode == -5 && HandleEnterKey()) {
			return true;
		}
		if (AcceptCharacters && keyCode >= 32) {
			InsertCharacter(keyCode);
			return false;
		}
		if (keyCode == ResetKey && inputMode == ModeText) {
			CycleToneMark();
			return false;
		}
		// 42 and 35 become 58 and 59, the last two letter-group entries.
		if (keyCode == 42) {
			keyCode = 58;
		}
		if (keyCode == 35) {
			keyCode = 59;
		}
		if (keyCode >= 48 && keyCode <= 59) {
			if (inputMode == ModeText || inputMode == ModePassword || inputMode == ModeMasked) {
				AppendMultiTapChar(keyCode);
			} else if (inputMode == ModeNumeric) {
				InsertCharacter(keyCode);
				// A one-frame window: the next UpdateFrameAlt expires it and clears lastKey.
				multiTapTimer = 1;
			}
		} else {
			multiTapIndex = 0;
			lastKey = -1984;
			// Codes 14, 15 and 19 match KeyLeft, KeyRight and KeyDelete. The arrows move the caret
			// unless Locked and restart caretHoldTimer; at either end of the text they fall
			// through to return true.
			if (keyCode == 14 && !Locked) {
				if (caretPosition > 0) {
					caretPosition--;
					UpdateScroll(0);
					caretHoldTimer = caretHoldFrames;
					return false;
				}
			} else if (keyCode == 15 && !Locked) {
				if (caretPosition < text.Length) {
					caretPosition++;
					UpdateScroll(0);
					caretHoldTimer = caretHoldFrames;
					return false;
				}
			} else {
				if (keyCode == 19) {
					DeleteBeforeCursorAlt();
					return false;
				}
				// Any other key becomes lastKey, so a following keypad press counts as a new key.
				lastKey = keyCode;
			}
		}
		return true;
	}

	/// <summary>
	/// Enter goes, in order, to a locked popup (confirm if its text is not empty, then unfocus and
	/// unlock), to the chat screen (send from the selected tab), or to the list menu. Only the
	/// first two return true; after the list menu send it returns false, so HandleKeyEvent goes on
	/// with the code.
	/// </summary>
	public bool HandleEnterKey() {
		if (PopupMenu.IsLocked) {
			if (PopupMenu.GetActiveInstance().Control.GetTextValue().Length > 0) {
				PopupMenu.GetActiveInstance().ConfirmAlternate();
			}
			PopupMenu.GetActiveInstance().Control.SetFocus(false);
			PopupMenu.IsLocked = false;
			GameClient.PopupEnterHandled = true;
			return true;
		}
		if (GameClient.CurrentScreen == GameClient.ChatTabs) {
			if (GameClient.ChatTabs.SelectedTab.Input != null) {
				GameClient.ChatTabs.SelectedTab.SendChatMessage(GameScreen.Player.Name);
			}
			return true;
		}
		if (GameClient.ListMenuScreen != null && GameClient.CurrentScreen == GameClient.ListMenuScreen && GameClient.ListMenuScreen.SelectedTab.Input != null) {
			GameClient.ListMenuScreen.SelectedTab.SendPendingMessage();
		}
		return false;
	}

	/// <summary>
	/// Moves the space between key 0 and the two extra groups by rewriting shared keyLetters
	/// entries, and sets ModeResetKey to match. Values other than CaseTitle, CaseLower and
	/// CaseUpper change nothing.
	/// </summary>
	public static void LoadNumericLabels(int caseMode) {
		if (caseMode == CaseTitle) {
			keyLetters[0] = "0";
			keyLetters[10] = " *";
			keyLetters[11] = "#";
			ModeResetKey = 35;
			return;
		}
		if (caseMode == CaseLower) {
			keyLetters[0] = " 0";
			keyLetters[10] = "*";
			keyLetters[11] = "#";
			ModeResetKey = 35;
			return;
		}
		if (caseMode == CaseUpper) {
			keyLetters[0] = "0";
			keyLetters[10] = "*";
			keyLetters[11] = " #";
			ModeResetKey = 42;
		}
	}

	/// <summary>
	/// ASCII only; accented letters return false.
	/// </summary>
	public static bool IsAlphanumericChar(char value) {
		if (value < '0' || value > '9') {
			if (value < 'A' || value > 'Z') {
				if (value < 'a' || value > 'z') {
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Draws the frame, the text or placeholder, and the caret, clipped to the inner box and
	/// shifted left by ViewOffset. The caret blinks by draw count: it shows when AnimationTick % 16
	/// is 13, 14 or 15, three draws in every sixteen. Afterwards the clip and offset are reset to
	/// the full screen.
	/// </summary>
	public void DrawTextPlain(CustomGuiRenderer canvas) {
		bool focused = IsFocusActive();
		TextTheme theme = TextTheme.Preset16;
		int textOffsetY = 0;
		if (inputMode == ModePassword) {
			displayText = maskedText;
			// Masked text is drawn 3 px lower; the placeholder is not.
			textOffsetY = 3;
		} else {
			displayText = text;
		}
		if (SingleLine) {
			displayText = displayText.Replace('\r', '\t').Replace('\n', '\t');
		}
		int caretX = 0;
		canvas.SetColorFromInt(12621920);
		AnimationTick++;
		if (focused && displayText.Length > 0 && caretPosition > 0) {
			// The caret x uses Preset16, the drawing font, while the UpdateScroll overloads
			// measure with Preset04.
			caretX = theme.MeasureTextWidthWrap(displayText.Substring(0, caretPosition));
		}
		byte frameStyle = 0;
		// frameStyle 1 marks an unfocused field on desktop only.
		if (!GameClient.IsTouchMode && !focused) {
			frameStyle = 1;
		}
		FrameRenderer.DrawPortrait(canvas, Left, Top, Width, Height + 1, 0, frameStyle);
		canvas.SetClipRect(Left + 2, Top + 2, Width - 4, Height - 3);
		int savedX = canvas.GetOffsetIndex();
		int savedY = canvas.GetOffsetY();
		canvas.AddOffsetToggle(-ViewOffset, 0);
		if (displayText.Length == 0) {
			textOffsetY = 0;
			theme = TextTheme.Preset15;
		}
		theme.DrawTextBlock(canvas, displayText.Length == 0 ? Placeholder : displayText, Left + 4, Top + Height / 2 - 5 + textOffsetY, 0);
		if (focused && AnimationTick % 16 > 12) {
			canvas.SetColorFromInt(0);
			canvas.DrawRect(Left + 3 + caretX + spaceOffset, Top + Height / 2 - 7, 1, 14);
		}
		canvas.SetClipRect(0, 0, InputRouter.ScaledWidth, InputRouter.ScaledHeight);
		GameClient.ResetCanvasTransform(canvas);
		canvas.AddOffsetToggle(savedX, savedY);
	}

	/// <summary>
	/// Same as the one-argument overload, except that clipping is optional and CR and LF are not
	/// replaced in single-line fields.
	/// </summary>
	public void DrawTextPlain(CustomGuiRenderer canvas, bool clip) {
		bool focused = IsFocusActive();
		TextTheme theme = TextTheme.Preset16;
		int textOffsetY = 0;
		if (inputMode == ModePassword) {
			displayText = maskedText;
			textOffsetY = 3;
		} else {
			displayText = text;
		}
		int caretX = 0;
		canvas.SetColorFromInt(12621920);
		AnimationTick++;
		if (focused && displayText.Length > 0 && caretPosition > 0) {
			caretX = theme.MeasureTextWidthWrap(displayText.Substring(0, caretPosition));
		}
		byte frameStyle = 0;
		if (!GameClient.IsTouchMode && !focused) {
			frameStyle = 1;
		}
		FrameRenderer.DrawPortrait(canvas, Left, Top, Width, Height + 1, 0, frameStyle);
		if (clip) {
			canvas.SetClipRect(Left + 2, Top + 2, Width - 4, Height - 3);
		}
		int savedX = canvas.GetOffsetIndex();
		int savedY = canvas.GetOffsetY();
		canvas.AddOffsetToggle(-ViewOffset, 0);
		if (displayText.Length == 0) {
			textOffsetY = 0;
			theme = TextTheme.Preset15;
		}
		theme.DrawTextBlock(canvas, displayText.Length == 0 ? Placeholder : displayText, Left + 4, Top + Height / 2 - 5 + textOffsetY, 0);
		if (focused && AnimationTick % 16 > 12) {
			canvas.SetColorFromInt(0);
			canvas.DrawRect(Left + 3 + caretX + spaceOffset, Top + Height / 2 - 7, 1, 14);
		}
		canvas.SetClipRect(0, 0, InputRouter.ScaledWidth, InputRouter.ScaledHeight);
		GameClient.ResetCanvasTransform(canvas);
		canvas.AddOffsetToggle(savedX, savedY);
	}

	/// <summary>
	/// Like DrawTextPlain, but it sets no clip and does not undo the offset it adds, so the canvas
	/// stays shifted by -ViewOffset afterwards.
	/// </summary>
	public void DrawPlaceholder(CustomGuiRenderer canvas) {
		bool focused = IsFocusActive();
		TextTheme theme = TextTheme.Preset16;
		int textOffsetY = 0;
		if (inputMode == ModePassword) {
			displayText = maskedText;
			textOffsetY = 3;
		} else {
			displayText = text;
		}
		int caretX = 0;
		canvas.SetColorFromInt(12621920);
		AnimationTick++;
		if (focused && displayText.Length > 0 && caretPosition > 0) {
			caretX = theme.MeasureTextWidthWrap(displayText.Substring(0, caretPosition));
		}
		byte frameStyle = 0;
		if (!GameClient.IsTouchMode && !focused) {
			frameStyle = 1;
		}
		FrameRenderer.DrawPortrait(canvas, Left, Top, Width, Height + 1, 0, frameStyle);
		canvas.AddOffsetToggle(-ViewOffset, 0);
		if (displayText.Length == 0) {
			textOffsetY = 0;
			theme = TextTheme.Preset15;
		}
		theme.DrawTextBlock(canvas, displayText.Length == 0 ? Placeholder : displayText, Left + 4, Top + Height / 2 - 5 + textOffsetY, 0);
		if (focused && AnimationTick % 16 > 12) {
			canvas.SetColorFromInt(0);
			canvas.DrawRect(Left + 3 + caretX + spaceOffset, Top + Height / 2 - 7, 1, 14);
		}
	}

	public void RenderEmptyStub(CustomGuiRenderer canvas, bool highlighted, int left, int top, int width, int height, int paddingX, int paddingY, string text, string hint) {
	}

	public void RenderStubAlt(CustomGuiRenderer canvas, bool highlighted, int left, int top, int width, int height, int paddingX, int paddingY, string text, string hint) {
	}

	// Names the callers use for the members above.
	public void SetText(string text) { SetTextAndCaret(text); }
	public void Initialize() { InitDefaults(); }
	public void UpdateSlots() { UpdateFrameAlt(); }
	public void Render2(CustomGuiRenderer canvas) { DrawTextPlain(canvas); }
	public int BoxHeight { get { return Height; } }
}
