/*
 * Counts down whole seconds against GameClient.LastServerTime, which is read as milliseconds, as
 * the 1000-per-second steps show. A ResetTimer call stores the seconds and stamps StartTick with
 * the current server time. TryTickN then brings the count up to date through CatchUpTicksE. The
 * draw methods render the count either through FormatClock or through their own hour and minute
 * layout.
 */
using UnityEngine;
public class CountdownTimer{
	public int RemainingSeconds;
	public long StartTick;
	public sbyte Mode;
	public int Counter;
	public int Level;
	/// <summary>
	/// Every ResetTimer method in this class does the same thing: it restarts the count at seconds
	/// from the current server time, so any time that passed before the call is dropped.
	/// </summary>
	public void ResetTimerA (int seconds) {
		RemainingSeconds = seconds;
		StartTick = GameClient.LastServerTime;
	}
	public void ResetTimerB (int seconds) {
		RemainingSeconds = seconds;
		StartTick = GameClient.LastServerTime;
	}

	public void ResetTimerC (int seconds) {
		RemainingSeconds = seconds;
		StartTick = GameClient.LastServerTime;
	}

	public void DrawClockText (CustomGuiRenderer canvas, TextTheme theme, int PositionX, int PositionY, int anchor) {
		// At an hour or more, this draws hours and minutes as separate blocks. The colon is shown
		// only on 20 of every 25 frames, so it blinks. For example, 3725 s gives 62 min, which
		// draws "01", ":" and "02".
		if (RemainingSeconds >= 3600) {
			string hoursText = "";
			string minutesText = "";
			int totalMinutes = RemainingSeconds / 60;
			int hours = totalMinutes / 60;
			int minutes = totalMinutes % 60;
			hoursText = ((hours < 10) ? ("0" + hours) : (hours.ToString ())) ?? "";
			theme.DrawTextBlock (canvas, hoursText, PositionX, PositionY, anchor);
			int width = theme.MeasureTextWidthWrap (hoursText);
			if (GameClient.FrameCounter % 25 < 20) {
				theme.DrawTextBlock (canvas, ":", PositionX + width + 1, PositionY, anchor);
			}
			minutesText = ((minutes >= 10) ? (minutesText + minutes) : (minutesText + "0" + minutes));
			theme.DrawTextBlock (canvas, minutesText, PositionX + width + 4, PositionY, anchor);


		} else {
			theme.DrawTextBlock (canvas, FormatClock (RemainingSeconds), PositionX, PositionY, anchor);
		}
	}

	public void ResetTimerD (int seconds) {
		RemainingSeconds = seconds;
		StartTick = GameClient.LastServerTime;
	}
	public void ResetTimerE (int seconds) {
		RemainingSeconds = seconds;
		StartTick = GameClient.LastServerTime;
	}
	public void ResetTimerF (int seconds) {
		RemainingSeconds = seconds;
		StartTick = GameClient.LastServerTime;
	}
	/// <summary>
	/// Past 2000 ms, all whole elapsed seconds are removed at once, and StartTick keeps the
	/// leftover fraction. For example, 3500 ms behind takes 3 seconds and leaves 500 ms. A further
	/// single second is taken only when strictly more than 1000 ms remain. The count can pass below
	/// zero when much time has elapsed.
	/// </summary>
	public void CatchUpTicksE () {
		if (RemainingSeconds > 0) {
			if (GameClient.LastServerTime - StartTick > 2000L) {
				int elapsedSeconds = (int)((GameClient.LastServerTime - StartTick) / 1000L);
				RemainingSeconds -= elapsedSeconds;
				StartTick += elapsedSeconds * 1000L;
			}
			if (GameClient.LastServerTime - StartTick > 1000L) {
				RemainingSeconds--;
				StartTick += 1000L;
			}
		}
	}
	public void ResetTimerG (int seconds) {
		RemainingSeconds = seconds;
		StartTick = GameClient.LastServerTime;
	}
	public void ResetTimerH (int seconds) {
		RemainingSeconds = seconds;
		StartTick = GameClient.LastServerTime;
	}
	public void ResetTimerI (int seconds) {
		RemainingSeconds = seconds;
		StartTick = GameClient.LastServerTime;
	}
	public void ResetTimerJ (int seconds) {
		RemainingSeconds = seconds;
		StartTick = GameClient.LastServerTime;
	}
	/// <summary>
	/// Returns -1 if the count was already at or below zero before the call, 0 if this call's
	/// catch-up ran it out, and 1 while time is left.
	/// </summary>
	public int TryTickN () {
		if (RemainingSeconds > 0) {
			CatchUpTicksE ();
			if (RemainingSeconds > 0) {
				return 1;
			}
			return 0;
		}
		return -1;
	}
	public void ResetTimerK (int seconds) {
		RemainingSeconds = seconds;
		StartTick = GameClient.LastServerTime;
	}
	public void ResetTimerL (int seconds) {
		RemainingSeconds = seconds;
		StartTick = GameClient.LastServerTime;
	}

	public void ResetTimerM (int seconds) {
		RemainingSeconds = seconds;
		StartTick = GameClient.LastServerTime;
	}

	public void DrawAdelValue (CustomGuiRenderer canvas, TextTheme theme, int PositionX, int PositionY, int anchor) {
		int seconds = 0;
		// Negative counts are drawn as zero, giving "00:00".
		if (RemainingSeconds > 0) {
			seconds = RemainingSeconds;
		}
		theme.DrawTextBlock (canvas, FormatClock (seconds), PositionX, PositionY, anchor);
	}
	public void ResetTimerN (int seconds) {
		RemainingSeconds = seconds;
		StartTick = GameClient.LastServerTime;
	}
	/// <summary>
	/// Under an hour, this gives MM:SS with minutes padded to two digits, so 75 gives "01:15" and
	/// 45 gives "00:45". At an hour or more, it gives hours (unpadded) and two-digit minutes. The
	/// separator is a space on 5 of every 25 frames, so 3725 gives "1:02" or "1 02".
	/// </summary>
	public static string FormatClock (int seconds) {
		string text = "";
		if (seconds >= 3600) {
			int minutes = seconds / 60;
			text = text + (minutes / 60).ToString ();
			text = GameClient.FrameCounter % 25 >= 20 ? text + " " : text + ":";
			if (minutes % 60 < 10) {
				return text + "0" + (minutes % 60).ToString ();
			}
			return text + (minutes % 60).ToString ();
		}
		if (seconds < 60) {
			text = text + "00";
		} else if (seconds >= 600) {
			text = text + (seconds / 60).ToString ();
		} else {
			text = text + "0" + (seconds / 60).ToString ();
		}
		if (seconds % 60 < 10) {
			return text + ":0" + (seconds % 60).ToString ();
		}
		return text + ":" + (seconds % 60).ToString ();
	}
	public void ResetTimerO (int seconds) {
		RemainingSeconds = seconds;
		StartTick = GameClient.LastServerTime;
	}
	public void ResetTimerP (int seconds) {
		RemainingSeconds = seconds;
		StartTick = GameClient.LastServerTime;
	}
	public void ResetTimerQ (int seconds) {
		RemainingSeconds = seconds;
		StartTick = GameClient.LastServerTime;
	}

	public string StatusText = "";
	public void ResetTimerR (int seconds) {
		RemainingSeconds = seconds;
		StartTick = GameClient.LastServerTime;
	}

	/// <summary>
	/// Two extra numbers shown beside the countdown (left and right), set by the packets.
	/// </summary>
	public int FirstExtra;
	public int SecondExtra;
	// Other names callers use for the members above.
	public void Draw(CustomGuiRenderer canvas, TextTheme theme, int PositionX, int PositionY, int anchor) { DrawClockText(canvas, theme, PositionX, PositionY, anchor); }
	/// <summary>
	/// The setter narrows the value to sbyte, so values outside -128..127 do not round-trip.
	/// </summary>
	public int DisplayMode { get { return Mode; } set { Mode = (sbyte)value; } }
	public int LeftValue { get { return FirstExtra; } }
	public int RightValue { get { return SecondExtra; } }
	/// <summary>
	/// Read as a number, a countdown is its remaining seconds (for example "Cooldown > 0").
	/// </summary>
	public static implicit operator int(CountdownTimer timer) { return timer.RemainingSeconds; }
}
