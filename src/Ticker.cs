using System;
using UnityEngine;

/// <summary>
/// Holds one pending on-screen keyboard request and the callback that receives its text. The
/// BeginInput methods open a request, and the Report methods close it. A callback fires only if a
/// BeginInput call came before the Report call.
/// </summary>
public class Ticker
{
	/// <summary>
	/// Set by the latest BeginInput call. A Report method sets it to null only when the request
	/// reports IsMultiline; otherwise the request stays pending.
	/// </summary>
	public static TextInputRequest ActiveKeyboardRequest;

	/// <summary>
	/// All BeginInput methods share this field, so a new BeginInput call replaces the callback of a
	/// request not yet reported. It may be null, which every Report method checks before calling
	/// it.
	/// </summary>
	private static ResponseCallback responseCallback;

	/// <summary>
	/// Mode 0 or 4 gives ASCIICapable and any other value gives PhonePad. The fifth factory
	/// argument is true only for mode 0, so mode 4 gets ASCIICapable with that flag false.
	/// </summary>
	public static void BeginInputPrimary(string caption, int mode, string text, ResponseCallback callback)
	{
		responseCallback = callback;
		TouchScreenKeyboardType touchScreenKeyboardType = (mode != 0 && mode != 4) ? TouchScreenKeyboardType.PhonePad : TouchScreenKeyboardType.ASCIICapable;
		// Set ahead of the factory call. Primary, Tertiary, Quaternary, Quinary, Senary and
		// Septenary set it true; Secondary, Octonary, Nonary and Denary set it false.
		TextInputRequest.IsInputEnabled = true;
		ActiveKeyboardRequest = TextInputRequest.CreateShaderNameInput(text, touchScreenKeyboardType, false, true, mode == 0, false, caption);
	}

	/// <summary>
	/// Mode 0 or 8 gives ASCIICapable, anything else EmailAddress. The flag is true only for mode
	/// 5, so mode 5 yields EmailAddress with the flag set.
	/// </summary>
	public static void BeginInputSecondary(string caption, int mode, string text, ResponseCallback callback)
	{
		responseCallback = callback;
		TouchScreenKeyboardType touchScreenKeyboardType = (mode != 0 && mode != 8) ? TouchScreenKeyboardType.EmailAddress : TouchScreenKeyboardType.ASCIICapable;
		TextInputRequest.IsInputEnabled = false;
		ActiveKeyboardRequest = TextInputRequest.CreateAnnouncementInput(text, touchScreenKeyboardType, true, true, mode == 5, true, caption);
	}

	/// <summary>
	/// Does nothing unless a request is pending and multiline. In that case it passes the request's
	/// current text to the callback, writes a fixed label back into the request and drops it.
	/// </summary>
	public static void ReportIdlePlayers()
	{
		try
		{
			if (ActiveKeyboardRequest != null && ActiveKeyboardRequest.IsMultiline)
			{
				if (responseCallback != null)
				{
					// The callback gets the text before the next line overwrites it. Swapping the
					// two lines would deliver the label instead of the typed text.
					responseCallback.ApplyStatus01(ActiveKeyboardRequest.Text);
				}
				ActiveKeyboardRequest.Text = "Danh sach nguoi choi le: ";
				// Clearing the request makes any further Report call a no-op until the next
				// BeginInput call.
				ActiveKeyboardRequest = null;
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Same sequence as ReportIdlePlayers, with a different fixed string written back after the
	/// callback runs.
	/// </summary>
	public static void ReportReconnected()
	{
		try
		{
			if (ActiveKeyboardRequest != null && ActiveKeyboardRequest.IsMultiline)
			{
				if (responseCallback != null)
				{
					responseCallback.ApplyStatus01(ActiveKeyboardRequest.Text);
				}
				ActiveKeyboardRequest.Text = "You were disconnected from the server and auto re-logged in at: ";
				ActiveKeyboardRequest = null;
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Mode 0 or 6 gives ASCIICapable, anything else EmailAddress. The flag is true only for mode
	/// 6, so that mode gets ASCIICapable with the flag set.
	/// </summary>
	public static void BeginInputTertiary(string caption, int mode, string text, ResponseCallback callback)
	{
		responseCallback = callback;
		TouchScreenKeyboardType touchScreenKeyboardType = (mode != 0 && mode != 6) ? TouchScreenKeyboardType.EmailAddress : TouchScreenKeyboardType.ASCIICapable;
		TextInputRequest.IsInputEnabled = true;
		ActiveKeyboardRequest = TextInputRequest.CreatePromptInput(text, touchScreenKeyboardType, false, false, mode == 6, true, caption);
	}

	/// <summary>
	/// Static but not const, so these values can be reassigned at runtime. Default keeps the int
	/// default of 0.
	/// </summary>
	public static int KeyboardModeDefault;

	public static int KeyboardModeSecure = 1;

	public static int KeyboardModeNumeric = 2;

	/// <summary>
	/// Same close-and-report sequence, writing its own fixed label back into the request.
	/// </summary>
	public static void ReportAutoSuperBossOn()
	{
		try
		{
			if (ActiveKeyboardRequest != null && ActiveKeyboardRequest.IsMultiline)
			{
				if (responseCallback != null)
				{
					responseCallback.ApplyStatus01(ActiveKeyboardRequest.Text);
				}
				ActiveKeyboardRequest.Text = "- AUTO SUPER BOSS: ON";
				ActiveKeyboardRequest = null;
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// The test is inverted compared with the other methods. Mode 0 or 1 gives Default and any
	/// other value ASCIICapable; the flag is true only for mode 2.
	/// </summary>
	public static void BeginInputQuaternary(string caption, int mode, string text, ResponseCallback callback)
	{
		responseCallback = callback;
		TouchScreenKeyboardType touchScreenKeyboardType = (mode == 0 || mode == 1) ? TouchScreenKeyboardType.Default : TouchScreenKeyboardType.ASCIICapable;
		TextInputRequest.IsInputEnabled = true;
		ActiveKeyboardRequest = TextInputRequest.CreateImageExtensionInput(text, touchScreenKeyboardType, true, true, mode == 2, false, caption);
	}

	/// <summary>
	/// Same close-and-report sequence with its own fixed label.
	/// </summary>
	public static void ReportBuffSkill()
	{
		try
		{
			if (ActiveKeyboardRequest != null && ActiveKeyboardRequest.IsMultiline)
			{
				if (responseCallback != null)
				{
					responseCallback.ApplyStatus01(ActiveKeyboardRequest.Text);
				}
				ActiveKeyboardRequest.Text = "Buff Skill";
				ActiveKeyboardRequest = null;
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Same close-and-report sequence with its own fixed label.
	/// </summary>
	public static void ReportIndex()
	{
		try
		{
			if (ActiveKeyboardRequest != null && ActiveKeyboardRequest.IsMultiline)
			{
				if (responseCallback != null)
				{
					responseCallback.ApplyStatus01(ActiveKeyboardRequest.Text);
				}
				ActiveKeyboardRequest.Text = "Index";
				ActiveKeyboardRequest = null;
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Same sequence, but the text written back is an empty string.
	/// </summary>
	public static void ReportEmpty()
	{
		try
		{
			if (ActiveKeyboardRequest != null && ActiveKeyboardRequest.IsMultiline)
			{
				if (responseCallback != null)
				{
					responseCallback.ApplyStatus01(ActiveKeyboardRequest.Text);
				}
				ActiveKeyboardRequest.Text = "";
				ActiveKeyboardRequest = null;
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Same close-and-report sequence with its own fixed label.
	/// </summary>
	public static void ReportOwned()
	{
		try
		{
			if (ActiveKeyboardRequest != null && ActiveKeyboardRequest.IsMultiline)
			{
				if (responseCallback != null)
				{
					responseCallback.ApplyStatus01(ActiveKeyboardRequest.Text);
				}
				ActiveKeyboardRequest.Text = "owned";
				ActiveKeyboardRequest = null;
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Same sequence, writing a fixed path-like string into the request after the callback runs.
	/// </summary>
	public static void ReportBackgroundImage()
	{
		try
		{
			if (ActiveKeyboardRequest != null && ActiveKeyboardRequest.IsMultiline)
			{
				if (responseCallback != null)
				{
					responseCallback.ApplyStatus01(ActiveKeyboardRequest.Text);
				}
				ActiveKeyboardRequest.Text = "/bg/b131.png";
				ActiveKeyboardRequest = null;
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Mode 0 or 3 gives ASCIICapable and any other mode the alternate keyboard type. The flag is
	/// true only for mode 3, so that mode is ASCIICapable and flagged.
	/// </summary>
	public static void BeginInputQuinary(string caption, int mode, string text, ResponseCallback callback)
	{
		responseCallback = callback;
		TouchScreenKeyboardType touchScreenKeyboardType = (mode != 0 && mode != 3) ? TouchScreenKeyboardType.NintendoNetworkAccount : TouchScreenKeyboardType.ASCIICapable;
		TextInputRequest.IsInputEnabled = true;
		ActiveKeyboardRequest = TextInputRequest.CreateXpInput(text, touchScreenKeyboardType, true, true, mode == 3, false, caption);
	}

	/// <summary>
	/// Only mode 0 gives Default; every other mode gets PhonePad. The flag is true for mode 6,
	/// which therefore gets PhonePad flagged.
	/// </summary>
	public static void BeginInputSenary(string caption, int mode, string text, ResponseCallback callback)
	{
		responseCallback = callback;
		TouchScreenKeyboardType touchScreenKeyboardType = (mode == 0) ? TouchScreenKeyboardType.Default : TouchScreenKeyboardType.PhonePad;
		TextInputRequest.IsInputEnabled = true;
		ActiveKeyboardRequest = TextInputRequest.CreateImageExtensionInput(text, touchScreenKeyboardType, true, true, mode == 6, true, caption);
	}

	/// <summary>
	/// Mode 0 gives ASCIICapable and any other mode PhonePad. The flag is true only for mode 8.
	/// </summary>
	public static void BeginInputSeptenary(string caption, int mode, string text, ResponseCallback callback)
	{
		responseCallback = callback;
		TouchScreenKeyboardType touchScreenKeyboardType = (mode == 0) ? TouchScreenKeyboardType.ASCIICapable : TouchScreenKeyboardType.PhonePad;
		TextInputRequest.IsInputEnabled = true;
		ActiveKeyboardRequest = TextInputRequest.CreatePromptInput(text, touchScreenKeyboardType, true, true, mode == 8, false, caption);
	}

	/// <summary>
	/// Mode 0 or 8 gives ASCIICapable, anything else NumbersAndPunctuation. The flag is true for
	/// mode 4, which gets NumbersAndPunctuation.
	/// </summary>
	public static void BeginInputOctonary(string caption, int mode, string text, ResponseCallback callback)
	{
		responseCallback = callback;
		TouchScreenKeyboardType touchScreenKeyboardType = (mode != 0 && mode != 8) ? TouchScreenKeyboardType.NumbersAndPunctuation : TouchScreenKeyboardType.ASCIICapable;
		TextInputRequest.IsInputEnabled = false;
		ActiveKeyboardRequest = TextInputRequest.CreateShaderNameInput(text, touchScreenKeyboardType, true, false, mode == 4, true, caption);
	}

	/// <summary>
	/// Mode 0 or 4 gives ASCIICapable, anything else NamePhonePad. The flag is true only for mode
	/// 1, giving NamePhonePad flagged.
	/// </summary>
	public static void BeginInputNonary(string caption, int mode, string text, ResponseCallback callback)
	{
		responseCallback = callback;
		TouchScreenKeyboardType touchScreenKeyboardType = (mode != 0 && mode != 4) ? TouchScreenKeyboardType.NamePhonePad : TouchScreenKeyboardType.ASCIICapable;
		TextInputRequest.IsInputEnabled = false;
		ActiveKeyboardRequest = TextInputRequest.CreateBattleListInput(text, touchScreenKeyboardType, false, false, mode == 1, true, caption);
	}

	/// <summary>
	/// Mode 0 or 2 gives ASCIICapable, anything else NumberPad. The flag is true only for mode 2,
	/// so that mode is ASCIICapable and flagged.
	/// </summary>
	public static void BeginInputDenary(string caption, int mode, string text, ResponseCallback callback)
	{
		responseCallback = callback;
		TouchScreenKeyboardType touchScreenKeyboardType = (mode != 0 && mode != 2) ? TouchScreenKeyboardType.NumberPad : TouchScreenKeyboardType.ASCIICapable;
		TextInputRequest.IsInputEnabled = false;
		ActiveKeyboardRequest = TextInputRequest.CreatePromptInput(text, touchScreenKeyboardType, false, false, mode == 2, false, caption);
	}

	/// <summary>
	/// Same close-and-report sequence, writing a fixed string back into the request after the
	/// callback has the typed text.
	/// </summary>
	public static void ReportDate()
	{
		try
		{
			if (ActiveKeyboardRequest != null && ActiveKeyboardRequest.IsMultiline)
			{
				if (responseCallback != null)
				{
					responseCallback.ApplyStatus01(ActiveKeyboardRequest.Text);
				}
				ActiveKeyboardRequest.Text = "10.10.2010";
				ActiveKeyboardRequest = null;
			}
		}
		catch (Exception)
		{
		}
	}
}
