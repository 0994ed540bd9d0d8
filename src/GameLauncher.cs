/*
 * Gathers the game client's platform-facing helpers in one place. They open external URLs after
 * logging them, format strings with fallbacks, pass byte storage and reset calls to DialogService,
 * and exit through Main. Building an instance runs InitializeStore, which registers the instance
 * as the shared Instance, creates the InputRouter and its zoom, fills the product tables and
 * creates the GameClient kept in State. GetNoticeUrl and GetActiveConfigUrl pick one of three
 * configured URLs from GameClient.ServerRegion and ServerIndex. FetchFromUrl and
 * ConnectHttpEndpoint start an asynchronous text load with a fresh StatusHandler, and every
 * callback on that handler stores the delivered string in GameClient.PendingServerAddress.
 */
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class GameLauncher
{
	public const byte Stage0 = 0;

	public const byte Stage1 = 1;

	public const byte Stage2 = 2;

	public const byte Stage3 = 3;

	public const byte Stage4 = 4;

	public const byte Stage5 = 5;

	public const byte Stage6 = 6;

	/// <summary>
	/// The host, port, mode and channel values are mutable statics, so other code can change the
	/// connection settings at run time.
	/// </summary>
	public static string ServerHost = "203.0.113.10";

	public static int ServerPort = 2239;

	public static sbyte ConnectionMode = 0;

	public static byte DefaultChannel = 2;

	public static byte FallbackChannel = 4;

	public static string NoticeUrl = "http://203.0.113.20/service/thongbao.txt";

	public static string PrimaryConfigUrl = "http://game-services.example/services/ht/t.txt";

	public static string SecondaryConfigUrl = "http://game-services.example/services/ht/t2.txt";

	/// <summary>
	/// InitializeStore assigns this, so building each new GameLauncher replaces the GameClient held
	/// here.
	/// </summary>
	public static GameClient State;

	/// <summary>
	/// The string array is passed as string.Format's object[] arguments, so element 0 fills {0},
	/// and so on. For example, "{0}-{1}" with ["a","b"] gives "a-b". If the format is bad or asks
	/// for a missing index, such as "{2}" with one element, the exception is caught. The status is
	/// reported and the same fixed text is returned in place of a result.
	/// </summary>
	public static string FormatTemplate(string format, string[] args)
	{
		string result;
		try
		{
			result = string.Format(format, args);
		}
		catch (Exception)
		{
			RuntimeUtils.ReportStatus("loi ghep chuoi");
			result = "loi ghep chuoi";
		}
		return result;
	}

	public static void ResetBridge()
	{
		DialogService.Reset();
	}

	/// <summary>
	/// Logs the URL first, then hands it to Application.OpenURL, which passes it to the platform's
	/// default handler. The other Open* methods follow the same log-then-open pattern with their
	/// own log text.
	/// </summary>
	public void OpenExternalLink(string url)
	{
		RuntimeUtils.LogMessage("\n " + url);
		Application.OpenURL(url);
	}

	/// <summary>
	/// Takes length - 1 characters from start. For example, ("abcdef", 1, 3) gives "bc". A length
	/// of 0 gives a count of -1, and any range past the end of text makes Substring throw
	/// ArgumentOutOfRangeException.
	/// </summary>
	public static string ExtractSubstring(string text, int start, int length)
	{
		return text.Substring(start, length - 1);
	}

	public static void SendSms(string content, string to, Unit onSuccess, Unit onFailure)
	{
		RuntimeUtils.LogEntry("SEND SMS");
	}

	public static void PlaceholderAction()
	{
	}

	public static void LogSmsEvent(string content, string to, Unit onSuccess, Unit onFailure)
	{
		RuntimeUtils.LogEntry("M");
	}

	public static string GetHeightError()
	{
		return "FAIL GET HEIGHT ";
	}

	public static void HandleEmptyMessage(string text)
	{
	}

	/// <summary>
	/// Runs InitializeStore, so every construction overwrites Instance, InputRouter.Instance, the
	/// product tables and State.
	/// </summary>
	public GameLauncher()
	{
		this.InitializeStore();
	}

	public static void ReleaseResources()
	{
	}

	/// <summary>
	/// Wraps the single value in a one-element array so it binds to {0}. For example, "Hi {0}" with
	/// "x" gives "Hi x". Unlike the array overload, a format exception is not caught here and
	/// reaches the caller.
	/// </summary>
	public static string FormatTemplate(string format, string value)
	{
		string[] array = new string[]
		{
			value
		};
		object[] args = array;
		return string.Format(format, args);
	}

	public static void OpenSkillLink(string url)
	{
		RuntimeUtils.LogMessage("Chiêu haki hổ trợ" + url);
		Application.OpenURL(url);
	}

	public static void StoreNativeBytes(string key, sbyte[] data)
	{
		DialogService.StoreNativeBytes(key, data);
	}

	public static sbyte[] LoadNativeBytes(string key)
	{
		return DialogService.LoadNativeBytes(key);
	}

	public static bool IsLegacyMode()
	{
		return false;
	}

	public void OpenPlatformRequest(string url)
	{
		RuntimeUtils.LogEntry("PLATFORM REQUEST: " + url);
		Application.OpenURL(url);
	}

	/// <summary>
	/// This method and SaveBridgeBytes both forward to DialogService.SaveBytes. StoreNativeBytes
	/// uses DialogService.StoreNativeBytes instead.
	/// </summary>
	public static void WriteBridgeBytes(string key, sbyte[] data)
	{
		DialogService.SaveBytes(key, data);
	}

	/// <summary>
	/// Any nonzero ServerRegion returns NoticeUrl. When the region is 0, ServerIndex 0 picks
	/// PrimaryConfigUrl and any other index, such as 1 or -1, picks SecondaryConfigUrl.
	/// GetActiveConfigUrl makes the same choice.
	/// </summary>
	public static string GetNoticeUrl()
	{
		if (GameClient.ServerRegion != 0)
		{
			return GameLauncher.NoticeUrl;
		}
		if (GameClient.ServerIndex == 0)
		{
			return GameLauncher.PrimaryConfigUrl;
		}
		return GameLauncher.SecondaryConfigUrl;
	}

	public void ResetScreen()
	{
	}

	public static string PassThrough(string value)
	{
		return value;
	}

	public static void OpenLoginPage(string url)
	{
		RuntimeUtils.LogMessage("/bg/login1.png" + url);
		Application.OpenURL(url);
	}

	public static void ClearOverlay()
	{
	}

	/// <summary>
	/// Memory is reclaimed before ExitApplication calls Main.exit, so that step runs while the app
	/// is still alive. CloseAndExit does the same.
	/// </summary>
	public void ShutdownAndExit()
	{
		RuntimeUtils.ReclaimMemoryOnPause();
		this.ExitApplication();
	}

	public static void OpenConcatenatedLink(string url)
	{
		RuntimeUtils.LogWarning(string.Concat(new string[]
		{
			"",
			url
		}));
		Application.OpenURL(url);
	}

	public static void OpenUrlLogged(string url)
	{
		RuntimeUtils.LogEntry("openUrl  url = " + url);
		Application.OpenURL(url);
	}

	public static void ReservedHook()
	{
	}

	public static void OpenStatusLink(string url)
	{
		RuntimeUtils.LogEntry("Trạng thái Đồ Sát đã bật" + url);
		Application.OpenURL(url);
	}

	/// <summary>
	/// Returns "" at once, because the fetched text arrives later through a StatusHandler callback
	/// and not as this method's result. Each call replaces activeHandler, so the field holds only
	/// the most recent handler.
	/// </summary>
	public static string FetchFromUrl(string url)
	{
		RuntimeUtils.LogEntry(" " + url);
		GameLauncher.activeHandler = new GameLauncher.StatusHandler();
		WebTextLoader.StartCollectLoad(url, GameLauncher.activeHandler);
		return "";
	}

	public static sbyte[] LoadRawNativeBytes(string key)
	{
		return DialogService.LoadBytes(key);
	}

	public static string GetIconPath()
	{
		return "/interface/iconmphp.png";
	}

	public static void ReleaseLegacyHook(string text)
	{
	}

	public static string GetActiveConfigUrl()
	{
		if (GameClient.ServerRegion != 0)
		{
			return GameLauncher.NoticeUrl;
		}
		if (GameClient.ServerIndex == 0)
		{
			return GameLauncher.PrimaryConfigUrl;
		}
		return GameLauncher.SecondaryConfigUrl;
	}

	/// <summary>
	/// Works like FetchFromUrl but starts the load with StartRequestLoad instead of
	/// StartCollectLoad. It also returns "" before any response exists.
	/// </summary>
	public static string ConnectHttpEndpoint(string url)
	{
		RuntimeUtils.LogEntry("connect HTTP URL = " + url);
		GameLauncher.activeHandler = new GameLauncher.StatusHandler();
		WebTextLoader.StartRequestLoad(url, GameLauncher.activeHandler);
		return "";
	}

	public static void ReleaseBridgeHandle(string handle)
	{
		DialogService.Delete(handle);
	}

	/// <summary>
	/// DialogService state is cleared first and Reset runs second.
	/// </summary>
	public static void ResetAllBridges()
	{
		DialogService.ClearState();
		DialogService.Reset();
	}

	public static void ReinitializeBridges()
	{
		DialogService.ClearState();
		DialogService.ClearState();
	}

	public void ExitApplication()
	{
		Main.exit();
	}

	public static void ReleaseTextHook(string text)
	{
	}

	public void QuitApplication()
	{
		Main.exit();
	}

	public static string ExtractSegment(string text, int start, int length)
	{
		return text.Substring(start, length - 1);
	}

	public void OpenRelativeLink(string url)
	{
		RuntimeUtils.LogError("/" + url);
		Application.OpenURL(url);
	}

	/// <summary>
	/// Instance is set again after the InputRouter is built, so it refers to this object whatever
	/// that construction does. The zoom is computed on the new router before the product tables and
	/// State are filled.
	/// </summary>
	public void InitializeStore()
	{
		GameLauncher.Instance = this;
		InputRouter.Instance = new InputRouter();
		GameLauncher.Instance = this;
		InputRouter.Instance.ComputeZoomFromScreen();
		// ProductCodes and ProductPaymentCodes each hold five entries while ProductDescriptions
		// holds seven. An index from 0 to 4 is therefore valid in all three tables, but indexes 5
		// and 6 exist only in the descriptions.
		GameLauncher.ProductCodes = new string[]
		{
			"htthgem25",
			"htthgem150",
			"htthgem350",
			"htthgem800",
			"htthgem2500"
		};
		GameLauncher.ProductDescriptions = new string[]
		{
			"0,99$ - 20k Extol + 4 Ruby",
			"2,99$ - 60k Extol + 20 Ruby",
			"100$ - 1M Extol + 5k Ruby",
			"650 Gems ($9.99)",
			"1400 Gems ($24.99)",
			"3750 Gems ($49.99)",
			"8000 Gems ($49.99)"
		};
		GameLauncher.ProductPaymentCodes = new string[]
		{
			"pwgem25",
			"pwgem150",
			"pwgem350",
			"pwgem800",
			"pwgem2500"
		};
		GameLauncher.State = new GameClient();
	}

	public static void LogEmptySms(string content, string to, Unit onSuccess, Unit onFailure)
	{
		RuntimeUtils.LogEntry("\n ");
	}

	public static string PassThroughText(string value)
	{
		return value;
	}

	public void CloseAndExit()
	{
		RuntimeUtils.ReclaimMemoryOnPause();
		this.ExitApplication();
	}

	public static sbyte[] LoadBridgeBytes(string key)
	{
		return DialogService.LoadBridgeBytes(key);
	}

	/// <summary>
	/// Uses the same formatting as the array overload of FormatTemplate. On any exception it
	/// reports a status and returns the empty string, so callers get no text instead of a fixed
	/// message.
	/// </summary>
	public static string FormatTemplateOrEmpty(string format, string[] args)
	{
		string result;
		try
		{
			result = string.Format(format, args);
		}
		catch (Exception)
		{
			RuntimeUtils.ReportStatus("/interface/waiting2.png");
			result = "";
		}
		return result;
	}

	/// <summary>
	/// Sends the login strings through the shared GameActionSender instance.
	/// </summary>
	public void RunServiceTask()
	{
		GameActionSender.GetInstance().SendLoginStrings();
	}

	public static bool IsOfflineMode()
	{
		return false;
	}

	public static void ResetStatusCache()
	{
	}

	public static void RestartBridges()
	{
		DialogService.ClearState();
		DialogService.ClearState();
	}

	public static string GetDefaultTitle()
	{
		return "";
	}

	public static void OpenRoomInterface(string content, string to, Unit onSuccess, Unit onFailure)
	{
		RuntimeUtils.LogError("/interface/roomw");
	}

	public static string GetBrowserObjectName()
	{
		return "Navigator";
	}

	/// <summary>
	/// Hands control to Main.ReturnToTitle.
	/// </summary>
	public void StartMainFlow()
	{
		Main.ReturnToTitle();
	}

	public static string PendingUrl = "";

	public static string LastUrl = "";

	/// <summary>
	/// The three product tables stay null until a GameLauncher is constructed, so reading them
	/// earlier gives null.
	/// </summary>
	public static string[] ProductCodes = null;

	public static string[] ProductDescriptions = null;

	public static string[] ProductPaymentCodes = null;

	public static bool ResourcesLoaded = false;

	public static int RetryAttempts = 0;

	public static GameLauncher Instance;

	public static bool PageReady;

	public static bool SkipIntro;

	/// <summary>
	/// Keeps the most recent StatusHandler referenced while its load is pending. FetchFromUrl and
	/// ConnectHttpEndpoint each overwrite it.
	/// </summary>
	private static GameLauncher.StatusHandler activeHandler;

	/// <summary>
	/// The path is appended to Main.res before the asset is opened. Any exception is passed to
	/// GameLogger and null is returned, so callers must check for null.
	/// </summary>
	public static AssetReader LoadResourceAsset(string path)
	{
		AssetReader result;
		try
		{
			result = AssetReader.OpenAssetByName(Main.res + path);
		}
		catch (Exception ex)
		{
			GameLogger.ReportException02(ex);
			result = null;
		}
		return result;
	}

	public static void OpenPlatformUrl(string url)
	{
		RuntimeUtils.LogEntry("PLATFORM: " + url);
		Application.OpenURL(url);
	}

	public static void SaveBridgeBytes(string key, sbyte[] data)
	{
		DialogService.SaveBytes(key, data);
	}

	/// <summary>
	/// Receives WebTextLoader results through ResponseCallback. Each of the 41 ApplyStatus
	/// callbacks writes its string to GameClient.PendingServerAddress, so whichever callback fires
	/// last sets the value.
	/// </summary>
	public class StatusHandler : ResponseCallback
	{
		public void ApplyStatus01(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus02(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus03(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus04(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus05(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus06(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus07(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus08(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus09(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus10(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus11(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus12(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus13(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public StatusHandler()
		{
		}

		public void ApplyStatus14(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus15(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus16(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus17(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus18(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus19(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus20(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus21(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus22(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus23(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus24(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus25(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus26(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus27(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus28(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus29(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus30(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus31(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus32(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus33(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus34(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus35(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus36(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus37(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus38(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus39(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus40(string address)
		{
			GameClient.PendingServerAddress = address;
		}

		public void ApplyStatus41(string address)
		{
			GameClient.PendingServerAddress = address;
		}
	}
}
