/*
 * Decodes Base64 text as UTF-8 and puts it into the active text field, the native keyboard object
 * or the login screen's fields. Ensure creates one persistent receiver. OnWebInput and
 * OnWebInputCancel both end by clearing TextInputField.NativeKeyboard and
 * TextInputRequest.IsCaptureActive.
 */
using System;
using UnityEngine;

public sealed class HaiTacWebInputReceiver : MonoBehaviour
{
	private static HaiTacWebInputReceiver instance;

	private bool isLoginScreenActive;

	private static bool initialized;

	/// <summary>
	/// Creates the GameObject only when no instance exists. DontDestroyOnLoad keeps it across scene
	/// loads, so repeated calls reuse the same receiver.
	/// </summary>
	public static void Ensure()
	{
		if (instance == null)
		{
			GameObject gameObject = new GameObject("HaiTacWebInputReceiver");
			instance = gameObject.AddComponent<HaiTacWebInputReceiver>();
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
		}
		if (!initialized)
		{
			initialized = true;
		}
	}

	private void Update()
	{
		isLoginScreenActive = GameClient.CurrentScreen == GameClient.LoginScreen;
	}

	private static string DecodeBase64(string base64Text)
	{
		try
		{
			// A null input becomes an empty string, and malformed Base64 also returns an empty
			// string instead of throwing.
			return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(base64Text ?? ""));
		}
		catch
		{
			return "";
		}
	}

	public void OnWebInput(string base64Text)
	{
		TextInputField activeField = TextInputField.ActiveField;
		// With neither a focused field nor a keyboard there is nowhere to put the text, so the
		// input is dropped and the capture state is left unchanged.
		if (TextInputField.NativeKeyboard == null && activeField == null)
		{
			return;
		}
		string text = DecodeBase64(base64Text);
		if (activeField != null)
		{
			activeField.SetTextAndCaret(text);
		}
		if (TextInputField.NativeKeyboard != null)
		{
			TextInputField.NativeKeyboard.Text = text;
			TextInputField.NativeKeyboard.IsSecure = false;
			TextInputField.NativeKeyboard.IsMultiline = true;
		}
		// When the field does not handle Enter, its dropdown is engaged instead, if it has one.
		if (activeField != null && !activeField.HandleEnterKey() && activeField.Dropdown != null)
		{
			activeField.Dropdown.Engage();
		}
		TextInputField.NativeKeyboard = null;
		TextInputRequest.IsCaptureActive = false;
	}

	public void OnWebInputCancel(string message)
	{
		if (TextInputField.NativeKeyboard != null)
		{
			TextInputField.NativeKeyboard.IsSecure = false;
		}
		TextInputField.NativeKeyboard = null;
		TextInputRequest.IsCaptureActive = false;
	}

	public void OnWebLoginUser(string base64Text)
	{
		if (!(GameClient.LoginScreen == null))
		{
			GameClient.LoginScreen.LeftMenuButton.SetTextAndCaret(DecodeBase64(base64Text));
			GameClient.LoginScreen.LeftMenuButton.SetFocus(true);
		}
	}

	public void OnWebLoginPass(string base64Text)
	{
		if (!(GameClient.LoginScreen == null))
		{
			GameClient.LoginScreen.Bounds.SetTextAndCaret(DecodeBase64(base64Text));
			GameClient.LoginScreen.Bounds.SetFocus(true);
		}
	}
}
