/*
 * Keeps at most one Unity WWW download in a static slot and hands its text to one static callback.
 * Each Start method logs the URL and calls an ErrorReporter method if the slot is still occupied.
 * It then overwrites both fields with the new request and callback. Each Complete method is a poll
 * that does nothing until the held request reports isDone; it then picks the response body or its
 * own fallback literal, empties the slot and passes the string to the callback's ApplyStatus01.
 * Because every method shares the two fields, a Start replaces anything pending, and whichever
 * Complete method is polled first consumes the finished result.
 */
using UnityEngine;

internal class WebTextLoader
{
	/// <summary>
	/// Shared by every Start and Complete method, and null means nothing is held. Start methods set
	/// it, and Complete methods clear it only once isDone is true, so a failed download is cleared
	/// as well.
	/// </summary>
	public static WWW pendingRequest;

	/// <summary>
	/// Complete methods never reset this field, so it keeps pointing at the last callback. It only
	/// fires again after a Start method puts a new request in the slot.
	/// </summary>
	public static ResponseCallback pendingCallback;

	/// <summary>
	/// Meant to be called repeatedly, for example once per frame, until it delivers. A call made
	/// while the slot is empty or the download is unfinished returns without side effects.
	/// </summary>
	public static void CompleteBasicRequest()
	{
		if (pendingRequest != null && pendingRequest.isDone)
		{
			// Fallback sent when the download reports an error. A null error, or an error string
			// exactly equal to the literal below, counts as success and sends the body instead.
			// For example, error "timeout" sends "error_type=4", while a null error sends
			// pendingRequest.text.
			string response = "error_type=4";
			if (pendingRequest.error == null || pendingRequest.error.Equals("MAIN_frist_login"))
			{
				response = pendingRequest.text;
			}
			// The slot is emptied before the callback runs, so a callback that starts the next
			// load from inside ApplyStatus01 keeps its new request and does not trigger the
			// occupied-slot report.
			pendingRequest = null;
			if (pendingCallback != null)
			{
				pendingCallback.ApplyStatus01(response);
			}
		}
	}

	/// <summary>
	/// Begins a download and registers who receives it. The result is delivered only when some
	/// Complete method is polled afterwards.
	/// </summary>
	public static void StartChestLoad(string url, ResponseCallback callback)
	{
		// A non-null slot here means an earlier request, finished or not, was never collected. It
		// is reported and then replaced, so its result never reaches any callback.
		if (pendingRequest != null)
		{
			ErrorReporter.ResetBuffer("Chest");
		}
		Debug.Log("#" + url);
		// Constructing a WWW starts the transfer right away, so no further call is needed before
		// polling.
		pendingRequest = new WWW(url);
		// A null callback is stored as is. The next Complete call then still clears the slot but
		// delivers nothing.
		WebTextLoader.pendingCallback = callback;
		Debug.Log(((object)pendingRequest)?.ToString() + "Hiệu ứng");
	}

	public static void CompleteGroupJoin()
	{
		if (pendingRequest != null && pendingRequest.isDone)
		{
			string response = "Join Group";
			// string.Equals(string) compares ordinally and case-sensitively, so only an error text
			// matching this literal character for character is accepted as success.
			if (pendingRequest.error == null || pendingRequest.error.Equals("/"))
			{
				response = pendingRequest.text;
			}
			pendingRequest = null;
			if (pendingCallback != null)
			{
				pendingCallback.ApplyStatus01(response);
			}
		}
	}

	public static void StartItemLoad(string url, ResponseCallback callback)
	{
		if (pendingRequest != null)
		{
			// Start methods differ only in their log text and in which ErrorReporter method
			// receives the busy-slot report. The request and callback handling is the same in
			// each.
			ErrorReporter.RemoveConfig("Item");
		}
		Debug.Log("" + url);
		pendingRequest = new WWW(url);
		WebTextLoader.pendingCallback = callback;
		Debug.Log(((object)pendingRequest)?.ToString() + " ");
	}

	public static void StartSkillLoad(string url, ResponseCallback callback)
	{
		if (pendingRequest != null)
		{
			ErrorReporter.DispatchRecord("+XpSkill: ");
		}
		Debug.Log("" + url);
		pendingRequest = new WWW(url);
		WebTextLoader.pendingCallback = callback;
		Debug.Log(((object)pendingRequest)?.ToString() + "hiện tại");
	}

	public static void CompleteEmptyRequest()
	{
		if (pendingRequest != null && pendingRequest.isDone)
		{
			// The fallback here is empty, so the callback receives "" both for a failed download
			// and for a successful one with an empty body, and it cannot tell them apart.
			string response = "";
			// An error string that is itself empty is treated like no error.
			if (pendingRequest.error == null || pendingRequest.error.Equals(""))
			{
				response = pendingRequest.text;
			}
			pendingRequest = null;
			if (pendingCallback != null)
			{
				pendingCallback.ApplyStatus01(response);
			}
		}
	}

	public static void StartFightLoad(string url, ResponseCallback callback)
	{
		if (pendingRequest != null)
		{
			ErrorReporter.ValidateBuffer("Fight");
		}
		Debug.Log("" + url);
		pendingRequest = new WWW(url);
		WebTextLoader.pendingCallback = callback;
		// The null-conditional is applied to a request just created by new, so the logged string
		// always holds the request's ToString text followed by the literal.
		Debug.Log(((object)pendingRequest)?.ToString() + "  - Reduce Enemy Critical, Pierce 7%");
	}

	public static void CompleteInterfaceRequest()
	{
		if (pendingRequest != null && pendingRequest.isDone)
		{
			string response = "/interface/4_phai_";
			if (pendingRequest.error == null || pendingRequest.error.Equals("NHAP IP"))
			{
				response = pendingRequest.text;
			}
			pendingRequest = null;
			if (pendingCallback != null)
			{
				// The callback sees only the string. Whether it came from the body or from the
				// fallback is not passed along separately.
				pendingCallback.ApplyStatus01(response);
			}
		}
	}

	public static void CompleteAutoReviveRequest()
	{
		if (pendingRequest != null && pendingRequest.isDone)
		{
			string response = "Turn off automatically";
			if (pendingRequest.error == null || pendingRequest.error.Equals("Auto revive is ON"))
			{
				response = pendingRequest.text;
			}
			pendingRequest = null;
			if (pendingCallback != null)
			{
				pendingCallback.ApplyStatus01(response);
			}
		}
	}

	public static void StartScreenLoad(string url, ResponseCallback callback)
	{
		if (pendingRequest != null)
		{
			ErrorReporter.SaveBatch("Màn hình");
		}
		Debug.Log(" " + url);
		pendingRequest = new WWW(url);
		WebTextLoader.pendingCallback = callback;
		Debug.Log(((object)pendingRequest)?.ToString() + " ");
	}

	public static void CompleteChallengeRequest()
	{
		if (pendingRequest != null && pendingRequest.isDone)
		{
			string response = "Thách đấu";
			if (pendingRequest.error == null || pendingRequest.error.Equals("Forum"))
			{
				response = pendingRequest.text;
			}
			pendingRequest = null;
			if (pendingCallback != null)
			{
				pendingCallback.ApplyStatus01(response);
			}
		}
	}

	public static void CompleteFlagRequest()
	{
		if (pendingRequest != null && pendingRequest.isDone)
		{
			string response = " as your Crew 's flag?";
			if (pendingRequest.error == null || pendingRequest.error.Equals("Sanji 2"))
			{
				response = pendingRequest.text;
			}
			pendingRequest = null;
			if (pendingCallback != null)
			{
				pendingCallback.ApplyStatus01(response);
			}
		}
	}

	public static void CompleteFlagSelection()
	{
		if (pendingRequest != null && pendingRequest.isDone)
		{
			string response = "Chọn cờ";
			if (pendingRequest.error == null || pendingRequest.error.Equals("%"))
			{
				response = pendingRequest.text;
			}
			pendingRequest = null;
			if (pendingCallback != null)
			{
				pendingCallback.ApplyStatus01(response);
			}
		}
	}

	public static void CompleteSeparatorRequest()
	{
		if (pendingRequest != null && pendingRequest.isDone)
		{
			string response = "";
			// Only an error string consisting of exactly a colon and a space is delivered as a
			// body. Any other error gives the empty fallback.
			if (pendingRequest.error == null || pendingRequest.error.Equals(": "))
			{
				response = pendingRequest.text;
			}
			pendingRequest = null;
			if (pendingCallback != null)
			{
				pendingCallback.ApplyStatus01(response);
			}
		}
	}

	public static void StartBorderLoad(string url, ResponseCallback callback)
	{
		if (pendingRequest != null)
		{
			// ValidateBuffer is reached from several Start methods, each passing a different
			// argument. Which argument is passed does not affect the request handling that
			// follows.
			ErrorReporter.ValidateBuffer("/bg/sky2.png");
		}
		Debug.Log("/interface/borderclan2.png" + url);
		pendingRequest = new WWW(url);
		WebTextLoader.pendingCallback = callback;
		Debug.Log(((object)pendingRequest)?.ToString() + " loi tai e  ");
	}

	public static void StartEnhanceLoad(string url, ResponseCallback callback)
	{
		if (pendingRequest != null)
		{
			ErrorReporter.ValidateBuffer(" ");
		}
		Debug.Log("Mở cường hóa" + url);
		pendingRequest = new WWW(url);
		WebTextLoader.pendingCallback = callback;
		Debug.Log(((object)pendingRequest)?.ToString() + "1 Your level is too low for this quest. Comeback when reach level ");
	}

	public static void StartDevilFruitLoad(string url, ResponseCallback callback)
	{
		if (pendingRequest != null)
		{
			ErrorReporter.FetchConfig("Chiêu Ác Quỷ");
		}
		Debug.Log("/bg/sky0.png" + url);
		pendingRequest = new WWW(url);
		WebTextLoader.pendingCallback = callback;
		Debug.Log(((object)pendingRequest)?.ToString() + "Compare the item index to currently equipped item at same level.");
	}

	public static void StartReviveLoad(string url, ResponseCallback callback)
	{
		if (pendingRequest != null)
		{
			ErrorReporter.ValidateBuffer("Compare the item index to currently equipped item at same level.");
		}
		Debug.Log("Revive" + url);
		pendingRequest = new WWW(url);
		WebTextLoader.pendingCallback = callback;
		Debug.Log(((object)pendingRequest)?.ToString() + "");
	}

	public static void CompletePotionRequest()
	{
		if (pendingRequest != null && pendingRequest.isDone)
		{
			string response = " potionBua id = ";
			// Empty errors are accepted here just as in CompleteEmptyRequest. The fallback is
			// non-empty, though, so a failure can be told apart from an empty body.
			if (pendingRequest.error == null || pendingRequest.error.Equals(""))
			{
				response = pendingRequest.text;
			}
			pendingRequest = null;
			if (pendingCallback != null)
			{
				pendingCallback.ApplyStatus01(response);
			}
		}
	}

	public static void StartScaleLoad(string url, ResponseCallback callback)
	{
		if (pendingRequest != null)
		{
			ErrorReporter.SaveToken("Decrease PB: ");
		}
		Debug.Log("Init Scale GUI: Screen.w=" + url);
		pendingRequest = new WWW(url);
		WebTextLoader.pendingCallback = callback;
		Debug.Log(((object)pendingRequest)?.ToString() + "Về làng");
	}

	public static void StartChatLoad(string url, ResponseCallback callback)
	{
		if (pendingRequest != null)
		{
			ErrorReporter.RemoveToken(" ");
		}
		Debug.Log("ops lockchat " + url);
		pendingRequest = new WWW(url);
		WebTextLoader.pendingCallback = callback;
		Debug.Log(((object)pendingRequest)?.ToString() + "White");
	}

	public static void CompleteImageRequest()
	{
		if (pendingRequest != null && pendingRequest.isDone)
		{
			string response = "?";
			// The literal ends in a newline, so an error text must include that trailing "\n" to
			// be treated as success.
			if (pendingRequest.error == null || pendingRequest.error.Equals("CREAT IMAGE FROM ARRAY FAIL \n"))
			{
				response = pendingRequest.text;
			}
			pendingRequest = null;
			if (pendingCallback != null)
			{
				pendingCallback.ApplyStatus01(response);
			}
		}
	}

	public static void CompleteRankRequest()
	{
		if (pendingRequest != null && pendingRequest.isDone)
		{
			string response = "Hạng: ";
			if (pendingRequest.error == null || pendingRequest.error.Equals("Thể Lực"))
			{
				response = pendingRequest.text;
			}
			pendingRequest = null;
			if (pendingCallback != null)
			{
				pendingCallback.ApplyStatus01(response);
			}
		}
	}

	public static void CompleteCraftRequest()
	{
		if (pendingRequest != null && pendingRequest.isDone)
		{
			string response = "Trừ chế tác: ";
			if (pendingRequest.error == null || pendingRequest.error.Equals("SUB_dataeffauto"))
			{
				response = pendingRequest.text;
			}
			pendingRequest = null;
			if (pendingCallback != null)
			{
				pendingCallback.ApplyStatus01(response);
			}
		}
	}

	public static void CompleteLuckyItemRequest()
	{
		if (pendingRequest != null && pendingRequest.isDone)
		{
			string response = "itemLucky ";
			if (pendingRequest.error == null || pendingRequest.error.Equals("Đá nguyên liệu"))
			{
				response = pendingRequest.text;
			}
			pendingRequest = null;
			if (pendingCallback != null)
			{
				pendingCallback.ApplyStatus01(response);
			}
		}
	}

	public static void CompleteBackgroundRequest()
	{
		if (pendingRequest != null && pendingRequest.isDone)
		{
			string response = "/bg/b10";
			if (pendingRequest.error == null || pendingRequest.error.Equals(""))
			{
				response = pendingRequest.text;
			}
			pendingRequest = null;
			if (pendingCallback != null)
			{
				pendingCallback.ApplyStatus01(response);
			}
		}
	}

	public static void CompleteDeleteCharacterRequest()
	{
		if (pendingRequest != null && pendingRequest.isDone)
		{
			string response = "Back";
			if (pendingRequest.error == null || pendingRequest.error.Equals("Thao tác xóa nhân vật đã được hủy."))
			{
				response = pendingRequest.text;
			}
			pendingRequest = null;
			if (pendingCallback != null)
			{
				pendingCallback.ApplyStatus01(response);
			}
		}
	}

	public static void StartRequestLoad(string url, ResponseCallback callback)
	{
		if (pendingRequest != null)
		{
			// The report runs before the new request is created, so the slot still holds the older
			// request while ErrorReporter executes.
			ErrorReporter.RemoveConfig("GET HTTP BUSY");
		}
		Debug.Log("REQUEST " + url);
		pendingRequest = new WWW(url);
		WebTextLoader.pendingCallback = callback;
		Debug.Log(((object)pendingRequest)?.ToString() + " @@@@@");
	}

	public static void StartResetLoad(string url, ResponseCallback callback)
	{
		if (pendingRequest != null)
		{
			ErrorReporter.ValidateToken("Use when MP below ");
		}
		Debug.Log("Reset" + url);
		pendingRequest = new WWW(url);
		WebTextLoader.pendingCallback = callback;
		Debug.Log(((object)pendingRequest)?.ToString() + "ERROR SEND MSG  e: ");
	}

	public static void CompleteReviveRequest()
	{
		if (pendingRequest != null && pendingRequest.isDone)
		{
			string response = "Tự dùng hồi sinh";
			if (pendingRequest.error == null || pendingRequest.error.Equals("Kho Báu"))
			{
				response = pendingRequest.text;
			}
			pendingRequest = null;
			if (pendingCallback != null)
			{
				pendingCallback.ApplyStatus01(response);
			}
		}
	}

	public static void StartTitleLoad(string url, ResponseCallback callback)
	{
		if (pendingRequest != null)
		{
			ErrorReporter.ResetBuffer("Auto");
		}
		Debug.Log("Phong chức" + url);
		pendingRequest = new WWW(url);
		WebTextLoader.pendingCallback = callback;
		Debug.Log(((object)pendingRequest)?.ToString() + ".png");
	}

	public static void StartNameLoad(string url, ResponseCallback callback)
	{
		if (pendingRequest != null)
		{
			ErrorReporter.FetchConfig("name null chang");
		}
		Debug.Log("  - Nhận từ chối tử thần" + url);
		pendingRequest = new WWW(url);
		WebTextLoader.pendingCallback = callback;
		Debug.Log(((object)pendingRequest)?.ToString() + "/bg/sea2.png");
	}

	public static void CompleteQuestRequest()
	{
		if (pendingRequest != null && pendingRequest.isDone)
		{
			string response = "MAIN_";
			if (pendingRequest.error == null || pendingRequest.error.Equals("This will show your quest"))
			{
				response = pendingRequest.text;
			}
			// If two Complete methods are polled in the same frame, the first empties the slot, so
			// the second sees null and returns.
			pendingRequest = null;
			if (pendingCallback != null)
			{
				pendingCallback.ApplyStatus01(response);
			}
		}
	}

	public static void StartPathLoad(string url, ResponseCallback callback)
	{
		if (pendingRequest != null)
		{
			ErrorReporter.DispatchRecord("");
		}
		Debug.Log("" + url);
		pendingRequest = new WWW(url);
		WebTextLoader.pendingCallback = callback;
		Debug.Log(((object)pendingRequest)?.ToString() + "/x");
	}

	public static void StartCollectLoad(string url, ResponseCallback callback)
	{
		if (pendingRequest != null)
		{
			ErrorReporter.SyncToken("Bạn vừa hủy quá trình tìm kiếm đối thủ.");
		}
		Debug.Log("Collect all beri" + url);
		pendingRequest = new WWW(url);
		WebTextLoader.pendingCallback = callback;
		Debug.Log(((object)pendingRequest)?.ToString() + "Super Upgrade");
	}

	public static void CompleteAllInRequest()
	{
		if (pendingRequest != null && pendingRequest.isDone)
		{
			string response = "All in";
			if (pendingRequest.error == null || pendingRequest.error.Equals("/interface/1_wanted.png"))
			{
				response = pendingRequest.text;
			}
			pendingRequest = null;
			if (pendingCallback != null)
			{
				pendingCallback.ApplyStatus01(response);
			}
		}
	}

	public static void CompleteTradeRequest()
	{
		if (pendingRequest != null && pendingRequest.isDone)
		{
			string response = "/interface/pvp";
			if (pendingRequest.error == null || pendingRequest.error.Equals(" wants to trade"))
			{
				// The body text is delivered unparsed, and interpreting it is left to the
				// callback's ApplyStatus01.
				response = pendingRequest.text;
			}
			pendingRequest = null;
			if (pendingCallback != null)
			{
				pendingCallback.ApplyStatus01(response);
			}
		}
	}
}
