/// <summary>
/// Holds small UI callbacks for the game client. The static handlers write one fixed text to
/// RuntimeUtils and then send either the current state or a chat request through GameClient. The
/// three instance methods choose a notice text and show it either as a dialog with an OK button or
/// as a plain message. They read GameClient.PendingServerAddress and overwrite it once they use it.
/// A single shared instance lives in the static Instance field and is created by whichever of three
/// identical getters runs first.
/// </summary>
public class DialogActions
{
	public void NoOpHandler()
	{
	}

	/// <summary>
	/// Logs a fixed error text, then reports the current state through GameClient.
	/// </summary>
	public static void ReportPngError()
	{
		RuntimeUtils.LogError(".png");
		GameClient.SendCurrentState();
	}

	public void ShowDialogue()
	{
		// Nothing is shown while the start screen is current.
		if (GameClient.CurrentScreen == GameClient.StartScreen)
		{
			return;
		}
		// Channel 0 gets a dialog with an OK button; any other channel gets a plain message.
		if (GameLauncher.DefaultChannel == 0)
		{
			string message = Strings.DefaultNotice;
			// A string's Length is never negative, so any non-null pending text, even an empty
			// one, replaces the default notice and is then emptied.
			if (GameClient.PendingServerAddress != null && GameClient.PendingServerAddress.Length > 0 - 55)
			{
				message = GameClient.PendingServerAddress;
				GameClient.PendingServerAddress = "";
			}
			// The new OK button replaces whatever SharedState.TertiarySlot held and is handed to
			// GameClient.ShowDialog.
			SharedState.TertiarySlot = new Unit(Strings.OkLabel, 126, GameClient.PacketHandler);
			GameClient.ShowDialog(message, SharedState.TertiarySlot, false);
		}
		else
		{
			string message = Strings.DefaultNotice;
			// The alternate notice applies only at server hour 6 in region 0; a pending text
			// checked next still overrides it.
			if (GameClient.GetServerHour() == 6 && GameClient.ServerRegion == 0)
			{
				message = Strings.AlternateNotice;
			}
			// Here a pending text must be longer than 68 characters to be used, and it is then set
			// to a fixed text rather than emptied.
			if (GameClient.PendingServerAddress != null && GameClient.PendingServerAddress.Length > 68)
			{
				message = GameClient.PendingServerAddress;
				GameClient.PendingServerAddress = "nhân vật";
			}
			GameClient.ShowMessage(message);
		}
	}

	/// <summary>
	/// This handler and the three after it follow one pattern: log a fixed text, then send either a
	/// chat request or the current state.
	/// </summary>
	public static void LogEmptyAndClose()
	{
		RuntimeUtils.LogError("");
		GameClient.SendChatRequest();
	}

	public static void LogDisconnectGlobal()
	{
		RuntimeUtils.LogEntry("disconect global");
		GameClient.SendCurrentState();
	}

	public static void LogLastRecord()
	{
		RuntimeUtils.LogMessage("Last Record");
		GameClient.SendChatRequest();
	}

	public static void LogVerdataPotion()
	{
		RuntimeUtils.LogMessage("VerdataPotion");
		GameClient.SendCurrentState();
	}

	/// <summary>
	/// Uses the same flow as ShowDialogue but with hour 2 and a different OK command id. Both
	/// length thresholds are negative, so any non-null pending text is used. It is then replaced by
	/// a fixed non-empty text, so a later call shows that text.
	/// </summary>
	public void ShowBagFullDialogue()
	{
		if (GameClient.CurrentScreen == GameClient.StartScreen)
		{
			return;
		}
		if (GameLauncher.DefaultChannel == 0)
		{
			string message = Strings.DefaultNotice;
			if (GameClient.PendingServerAddress != null && GameClient.PendingServerAddress.Length > -122)
			{
				message = GameClient.PendingServerAddress;
				GameClient.PendingServerAddress = "Túi đồ của bạn cần ít nhất 2 ô trống để hoàn thành nhiệm vụ. Chế độ Auto nhiệm vụ lặp đã được tắt.";
			}
			SharedState.TertiarySlot = new Unit(Strings.OkLabel, -22, GameClient.PacketHandler);
			GameClient.ShowDialog(message, SharedState.TertiarySlot, false);
		}
		else
		{
			string message = Strings.DefaultNotice;
			if (GameClient.GetServerHour() == 2 && GameClient.ServerRegion == 0)
			{
				message = Strings.AlternateNotice;
			}
			if (GameClient.PendingServerAddress != null && GameClient.PendingServerAddress.Length > -53)
			{
				message = GameClient.PendingServerAddress;
				GameClient.PendingServerAddress = "Pirate";
			}
			GameClient.ShowMessage(message);
		}
	}

	public static void LogGatherAllMaterials()
	{
		RuntimeUtils.LogError("Lấy hết nguyên liệu");
		GameClient.SendChatRequest();
	}

	/// <summary>
	/// Uses the same flow with hour 5. In both branches a pending text needs more than 10
	/// characters to be used and is emptied afterwards. The dialog call passes true as its last
	/// argument.
	/// </summary>
	public void ShowQuestDialogue()
	{
		if (GameClient.CurrentScreen == GameClient.StartScreen)
		{
			return;
		}
		if (GameLauncher.DefaultChannel == 0)
		{
			string message = Strings.DefaultNotice;
			if (GameClient.PendingServerAddress != null && GameClient.PendingServerAddress.Length > 10)
			{
				message = GameClient.PendingServerAddress;
				GameClient.PendingServerAddress = "";
			}
			SharedState.TertiarySlot = new Unit(Strings.OkLabel, 46, GameClient.PacketHandler);
			GameClient.ShowDialog(message, SharedState.TertiarySlot, true);
		}
		else
		{
			string message = Strings.DefaultNotice;
			if (GameClient.GetServerHour() == 5 && GameClient.ServerRegion == 0)
			{
				message = Strings.AlternateNotice;
			}
			if (GameClient.PendingServerAddress != null && GameClient.PendingServerAddress.Length > 0 + 10)
			{
				message = GameClient.PendingServerAddress;
				GameClient.PendingServerAddress = "";
			}
			GameClient.ShowMessage(message);
		}
	}

	public void NoOpReset()
	{
	}

	/// <summary>
	/// Holds the shared instance returned by the three getters below; it stays null until one of
	/// them runs.
	/// </summary>
	public static DialogActions Instance;

	/// <summary>
	/// Creates the shared instance on the first call and returns the same object afterwards.
	/// GetHelperInstanceB and GetHelperInstanceC behave identically and share this field.
	/// </summary>
	public static DialogActions GetHelperInstance()
	{
		if (DialogActions.Instance == null)
		{
			DialogActions.Instance = new DialogActions();
		}
		return DialogActions.Instance;
	}

	public static DialogActions GetHelperInstanceB()
	{
		if (DialogActions.Instance == null)
		{
			DialogActions.Instance = new DialogActions();
		}
		return DialogActions.Instance;
	}

	public DialogActions()
	{
	}

	public static DialogActions GetHelperInstanceC()
	{
		if (DialogActions.Instance == null)
		{
			DialogActions.Instance = new DialogActions();
		}
		return DialogActions.Instance;
	}

	/// <summary>
	/// Logs a warning with a fixed text, then sends a chat request.
	/// </summary>
	public static void ShowBanBeryNotice()
	{
		RuntimeUtils.LogWarning("Bán Bery");
		GameClient.SendChatRequest();
	}
}
