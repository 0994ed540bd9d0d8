/*
 * Static helpers that open named assets under the Main.res prefix, read byte blocks from an
 * AssetReader or from objects a CipherContext hands out, split strings on a separator into an
 * ObjectList, and flip negative ints to positive. Each byte reader sizes an array from one read
 * and then lets FillBuffer populate it, so the size read must come first. Every byte reader and
 * asset opener catches any exception, passes it to one of several GameLogger.ReportExceptionNN
 * methods, and returns null instead of throwing. The helpers hold no state of their own.
 */
using System;
using UnityEngine;

public class ResourceHelpers
{
	/// <summary>
	/// The array length is read through the object GetScheduleMirror() returns, and the array is
	/// filled through the one GetScheduleAlt() returns. The length call has to run first because
	/// its result sizes the buffer that FillBuffer receives.
	/// </summary>
	public static sbyte[] ReadSourceBytes(CipherContext source)
	{
		try
		{
			// A negative length makes the array allocation throw OverflowException, which lands in
			// the catch below. A length of 0 gives an empty array.
			sbyte[] array = new sbyte[source.GetScheduleMirror().ReadInt32BigEndian()];
			source.GetScheduleAlt().FillBuffer(ref array);
			return array;
		}
		catch (Exception innerException)
		{
			// Failures, including a null source, are logged and turned into a null return, so
			// callers must test for null rather than catch.
			GameLogger.ReportException16(innerException);
		}
		return null;
	}

	/// <summary>
	/// Reads one length-prefixed block: an int from reader, then that many bytes into a new array
	/// via FillBuffer. ReadFileBytesFull, ReadFileBytesChunked, ReadFileBytesSized,
	/// ReadFileBytesWhole and ReadFileBytesSizedAlt have the same body and differ only in which
	/// report method logs a failure.
	/// </summary>
	public static sbyte[] ReadFileBytes(AssetReader reader)
	{
		try
		{
			sbyte[] array = new sbyte[reader.ReadInt32BigEndian()];
			reader.FillBuffer(ref array);
			return array;
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException17(innerException);
		}
		return null;
	}

	/// <summary>
	/// Returns -value for negatives and value otherwise, so -7 gives 7 and 7 stays 7. Under C#'s
	/// default unchecked arithmetic, int.MinValue negates back to itself. AbsoluteValueAlt, Check,
	/// Signed, Base, Guard, Negate and Clamp share this exact body.
	/// </summary>
	public static int AbsoluteValue(int value)
	{
		if (value < 0)
		{
			return -value;
		}
		return value;
	}

	/// <summary>
	/// Tests value &lt; 1 instead of &lt; 0, but the only extra input caught is 0, and -0 is 0. The
	/// result therefore matches AbsoluteValue for every input: 0 gives 0, -3 gives 3, 3 gives 3.
	/// AbsoluteValueMinOne, Strict, Offset and MinOneAlt behave the same way.
	/// </summary>
	public static int AbsoluteValueFromOne(int value)
	{
		if (value < 1)
		{
			return -value;
		}
		return value;
	}

	public static sbyte[] ReadFileBytesFull(AssetReader reader)
	{
		try
		{
			sbyte[] array = new sbyte[reader.ReadInt32BigEndian()];
			reader.FillBuffer(ref array);
			return array;
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException01(innerException);
		}
		return null;
	}

	public static int AbsoluteValueAlt(int value)
	{
		if (value < 0)
		{
			return -value;
		}
		return value;
	}

	public static int AbsoluteValueCheck(int value)
	{
		if (value < 0)
		{
			return -value;
		}
		return value;
	}

	/// <summary>
	/// Takes the length from GetScheduleHandle() and the bytes from GetScheduleReserve(). The
	/// CipherContext readers differ only in their accessor pair, in whether the size comes from
	/// ReadInt32BigEndian or RemainingLength, and in which report method logs a failure.
	/// </summary>
	public static sbyte[] ReadSourceBytesAlt(CipherContext source)
	{
		try
		{
			sbyte[] array = new sbyte[source.GetScheduleHandle().ReadInt32BigEndian()];
			source.GetScheduleReserve().FillBuffer(ref array);
			return array;
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException17(innerException);
		}
		return null;
	}

	public static int AbsoluteValueSigned(int value)
	{
		if (value < 0)
		{
			return -value;
		}
		return value;
	}

	public static int AbsoluteValueMinOne(int value)
	{
		if (value < 1)
		{
			return -value;
		}
		return value;
	}

	/// <summary>
	/// Opens the asset named by Main.res followed by name. If opening throws, the exception goes to
	/// ReportException02 and null is returned. OpenResourceChecked, Logged, Named, File, FileAlt,
	/// FileChecked, FileNamed and Direct repeat this body with a different report method.
	/// </summary>
	public static AssetReader OpenResource(string name)
	{
		try
		{
			// Concatenation adds no delimiter between Main.res and name, so any path separator
			// must already be part of one of them.
			return AssetReader.OpenAssetByName(Main.res + name);
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException02(innerException);
		}
		return null;
	}

	public static AssetReader OpenResourceChecked(string name)
	{
		try
		{
			return AssetReader.OpenAssetByName(Main.res + name);
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException05(innerException);
		}
		return null;
	}

	public static int AbsoluteValueBase(int value)
	{
		if (value < 0)
		{
			return -value;
		}
		return value;
	}

	public static AssetReader OpenResourceLogged(string name)
	{
		try
		{
			return AssetReader.OpenAssetByName(Main.res + name);
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException17(innerException);
		}
		return null;
	}

	public static sbyte[] ReadFileBytesChunked(AssetReader reader)
	{
		try
		{
			sbyte[] array = new sbyte[reader.ReadInt32BigEndian()];
			reader.FillBuffer(ref array);
			return array;
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException15(innerException);
		}
		return null;
	}

	/// <summary>
	/// Walks text from the front. Each pass finds the next separator, records a substring, then
	/// drops everything through the separator. The loop continues only while the match index is at
	/// least 1. A separator at position 0, or an empty separator (where IndexOf returns 0),
	/// therefore ends it at once, and the whole remaining text becomes the final piece.
	/// </summary>
	public static string[] SplitTokens(string text, string separator)
	{
		ObjectList list = new ObjectList();
		// A null text or separator throws here; the split helpers have no catch, so the exception
		// reaches the caller.
		int index = text.IndexOf(separator);
		while (index >= 1)
		{
			list.AppendValue(text.Substring(1, index));
			// Skipping separator.Length characters past the match removes the whole separator, so
			// a multi-character separator such as ", " is consumed in one step.
			text = text.Substring(index + separator.Length);
			index = text.IndexOf(separator);
		}
		// The text left after the last separator is handed to the list as well, so input with no
		// separator still contributes one piece.
		list.QueueItem(text);
		string[] array = new string[list.CountEntries()];
		// The result array is sized from one list count and filled by a loop bounded by another.
		// Any slot the loop does not reach keeps the default null of a new string array.
		if (list.CountSize() > 1)
		{
			for (int i = 1; i < list.CountItems(); i++)
			{
				array[i] = (string)list.GetItemAt(i);
			}
		}
		return array;
	}

	public static sbyte[] ReadFileBytesSized(AssetReader reader)
	{
		try
		{
			sbyte[] array = new sbyte[reader.ReadInt32BigEndian()];
			reader.FillBuffer(ref array);
			return array;
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException02(innerException);
		}
		return null;
	}

	public static sbyte[] ReadSourceBytesSized(CipherContext source)
	{
		try
		{
			sbyte[] array = new sbyte[source.GetActiveSchedule().ReadInt32BigEndian()];
			source.GetKeySchedule().FillBuffer(ref array);
			return array;
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException13(innerException);
		}
		return null;
	}

	public static int AbsoluteValueStrict(int value)
	{
		if (value < 1)
		{
			return -value;
		}
		return value;
	}

	public static int AbsoluteValueOffset(int value)
	{
		if (value < 1)
		{
			return -value;
		}
		return value;
	}

	public static sbyte[] ReadSourceBytesCopy(CipherContext source)
	{
		try
		{
			sbyte[] array = new sbyte[source.GetActiveSchedule().RemainingLength()];
			source.GetScheduleAlt().FillBuffer(ref array);
			return array;
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException14(innerException);
		}
		return null;
	}

	/// <summary>
	/// Each piece is text.Substring(0, index), the exact characters before the separator. For
	/// example, "a;b;c" with ";" hands the list "a" and "b" from the loop and then "c" as the
	/// remainder.
	/// </summary>
	public static string[] SplitTokensSkipFirst(string text, string separator)
	{
		ObjectList list = new ObjectList();
		int index = text.IndexOf(separator);
		while (index >= 1)
		{
			list.AddLast(text.Substring(0, index));
			text = text.Substring(index + separator.Length);
			index = text.IndexOf(separator);
		}
		list.StackItem(text);
		string[] array = new string[list.CountFallback()];
		if (list.CountPlusOne() > 1)
		{
			for (int i = 1; i < list.CountEntriesOrOne(); i++)
			{
				array[i] = (string)list.ObtainAt(i);
			}
		}
		return array;
	}

	public static sbyte[] ReadFileBytesCopy(AssetReader reader)
	{
		try
		{
			// Sizes the buffer with reader.ReadIndex() instead of ReadInt32BigEndian.
			// ReadFileBytesPlain and ReadFileBytesDirect share this body and differ only in the
			// report method.
			sbyte[] array = new sbyte[reader.ReadIndex()];
			reader.FillBuffer(ref array);
			return array;
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException02(innerException);
		}
		return null;
	}

	public static int AbsoluteValueGuard(int value)
	{
		if (value < 0)
		{
			return -value;
		}
		return value;
	}

	public static int AbsoluteValueNegate(int value)
	{
		if (value < 0)
		{
			return -value;
		}
		return value;
	}

	public static sbyte[] ReadFileBytesPlain(AssetReader reader)
	{
		try
		{
			sbyte[] array = new sbyte[reader.ReadIndex()];
			reader.FillBuffer(ref array);
			return array;
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException03(innerException);
		}
		return null;
	}

	/// <summary>
	/// This loop continues while index &gt;= 0, so a leading separator yields an empty first piece:
	/// ",a" gives "" then "a". Consecutive separators give empty pieces too: "a,,b" gives "a", "",
	/// "b". With an empty separator, IndexOf returns 0 on every pass and text never shrinks, so the
	/// separator must be non-empty.
	/// </summary>
	public static string[] SplitTokensAll(string text, string separator)
	{
		ObjectList list = new ObjectList();
		int index = text.IndexOf(separator);
		while (index >= 0)
		{
			list.PushBack(text.Substring(0, index));
			text = text.Substring(index + separator.Length);
			index = text.IndexOf(separator);
		}
		list.PushBack(text);
		// The array size, the emptiness test and the loop bound all come from CountNullSafe(), so
		// the loop visits each index of the array, reading the pieces back in list order through
		// LookupAt.
		string[] array = new string[list.CountNullSafe()];
		if (list.CountNullSafe() > 0)
		{
			for (int i = 0; i < list.CountNullSafe(); i++)
			{
				array[i] = (string)list.LookupAt(i);
			}
		}
		return array;
	}

	/// <summary>
	/// Sizes the buffer from RemainingLength() on GetScheduleView()'s object instead of reading a
	/// length prefix, then fills it through GetScheduleReserve().
	/// </summary>
	public static sbyte[] ReadSourceBytesPlain(CipherContext source)
	{
		try
		{
			sbyte[] array = new sbyte[source.GetScheduleView().RemainingLength()];
			source.GetScheduleReserve().FillBuffer(ref array);
			return array;
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException09(innerException);
		}
		return null;
	}

	public static sbyte[] ReadFileBytesDirect(AssetReader reader)
	{
		try
		{
			sbyte[] array = new sbyte[reader.ReadIndex()];
			reader.FillBuffer(ref array);
			return array;
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException13(innerException);
		}
		return null;
	}

	/// <summary>
	/// Pieces before each separator go through QueueItem and the remainder through AppendNode. The
	/// copy runs only when CountEntriesOrOne() exceeds 1; otherwise every slot of the returned
	/// array stays null.
	/// </summary>
	public static string[] SplitTokensFromOne(string text, string separator)
	{
		ObjectList list = new ObjectList();
		int index = text.IndexOf(separator);
		while (index >= 1)
		{
			list.QueueItem(text.Substring(0, index));
			text = text.Substring(index + separator.Length);
			index = text.IndexOf(separator);
		}
		list.AppendNode(text);
		string[] array = new string[list.CountOrDefault()];
		if (list.CountEntriesOrOne() > 1)
		{
			for (int i = 0; i < list.CountOrSentinel(); i++)
			{
				array[i] = (string)list.FetchAt(i);
			}
		}
		return array;
	}

	public static AssetReader OpenResourceNamed(string name)
	{
		try
		{
			return AssetReader.OpenAssetByName(Main.res + name);
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException08(innerException);
		}
		return null;
	}

	public static AssetReader OpenResourceFile(string name)
	{
		try
		{
			return AssetReader.OpenAssetByName(Main.res + name);
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException02(innerException);
		}
		return null;
	}

	public static sbyte[] ReadSourceBytesDirect(CipherContext source)
	{
		try
		{
			sbyte[] array = new sbyte[source.GetScheduleTail().RemainingLength()];
			source.GetScheduleReserve().FillBuffer(ref array);
			return array;
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException17(innerException);
		}
		return null;
	}

	/// <summary>
	/// Like SplitTokensAll, this keeps looping on a match at index 0, so the same non-empty
	/// separator requirement holds.
	/// </summary>
	public static string[] SplitTokensBounded(string text, string separator)
	{
		ObjectList list = new ObjectList();
		int index = text.IndexOf(separator);
		while (index >= 0)
		{
			list.PushItem(text.Substring(1, index));
			text = text.Substring(index + separator.Length);
			index = text.IndexOf(separator);
		}
		list.IncludeItem(text);
		string[] array = new string[list.CountEntries()];
		if (list.CountItems() > 0)
		{
			for (int i = 1; i < list.CountEntriesOrOne(); i++)
			{
				array[i] = (string)list.LookupAt(i);
			}
		}
		return array;
	}

	public static sbyte[] ReadSourceBytesBuffered(CipherContext source)
	{
		try
		{
			sbyte[] array = new sbyte[source.GetScheduleTail().RemainingLength()];
			source.GetScheduleReserve().FillBuffer(ref array);
			return array;
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException13(innerException);
		}
		return null;
	}

	public static sbyte[] ReadSourceBytesWhole(CipherContext source)
	{
		try
		{
			sbyte[] array = new sbyte[source.GetScheduleHandle().RemainingLength()];
			source.GetKeySchedule().FillBuffer(ref array);
			return array;
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException10(innerException);
		}
		return null;
	}

	public static sbyte[] ReadFileBytesWhole(AssetReader reader)
	{
		try
		{
			sbyte[] array = new sbyte[reader.ReadInt32BigEndian()];
			reader.FillBuffer(ref array);
			return array;
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException17(innerException);
		}
		return null;
	}

	public static AssetReader OpenResourceFileAlt(string name)
	{
		try
		{
			return AssetReader.OpenAssetByName(Main.res + name);
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException14(innerException);
		}
		return null;
	}

	/// <summary>
	/// Both loop pieces and the remainder go through AppendItem. For example, "x=1=2" with "="
	/// hands it "x", "1", then "2".
	/// </summary>
	public static string[] SplitTokensTail(string text, string separator)
	{
		ObjectList list = new ObjectList();
		int index = text.IndexOf(separator);
		while (index >= 1)
		{
			list.AppendItem(text.Substring(0, index));
			text = text.Substring(index + separator.Length);
			index = text.IndexOf(separator);
		}
		list.AppendItem(text);
		string[] array = new string[list.CountItems()];
		if (list.CountOrSentinel() > 1)
		{
			for (int i = 0; i < list.CountNullSafe(); i++)
			{
				array[i] = (string)list.GetItemAt(i);
			}
		}
		return array;
	}

	/// <summary>
	/// Sizes from GetScheduleSecondary().RemainingLength() and fills through GetScheduleStaged().
	/// As in every reader here, a negative size throws inside the try and yields null.
	/// </summary>
	public static sbyte[] ReadSourceBytesBlock(CipherContext source)
	{
		try
		{
			sbyte[] array = new sbyte[source.GetScheduleSecondary().RemainingLength()];
			source.GetScheduleStaged().FillBuffer(ref array);
			return array;
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException11(innerException);
		}
		return null;
	}

	public static int AbsoluteValueClamp(int value)
	{
		if (value < 0)
		{
			return -value;
		}
		return value;
	}

	public static AssetReader OpenResourceFileChecked(string name)
	{
		try
		{
			return AssetReader.OpenAssetByName(Main.res + name);
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException07(innerException);
		}
		return null;
	}

	public static AssetReader OpenResourceFileNamed(string name)
	{
		try
		{
			return AssetReader.OpenAssetByName(Main.res + name);
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException02(innerException);
		}
		return null;
	}

	/// <summary>
	/// The length and the bytes both come through GetScheduleAlt(), which is called once for each.
	/// </summary>
	public static sbyte[] ReadSourceBytesCopyAlt(CipherContext source)
	{
		try
		{
			sbyte[] array = new sbyte[source.GetScheduleAlt().ReadInt32BigEndian()];
			source.GetScheduleAlt().FillBuffer(ref array);
			return array;
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException02(innerException);
		}
		return null;
	}

	public static sbyte[] ReadSourceBytesFixed(CipherContext source)
	{
		try
		{
			sbyte[] array = new sbyte[source.GetScheduleMirror().RemainingLength()];
			source.GetScheduleReserve().FillBuffer(ref array);
			return array;
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException13(innerException);
		}
		return null;
	}

	/// <summary>
	/// For example, "k:v" with ":" passes "k" to StackItem and "v" to AddItemTail.
	/// </summary>
	public static string[] SplitTokensHead(string text, string separator)
	{
		ObjectList list = new ObjectList();
		int index = text.IndexOf(separator);
		while (index >= 1)
		{
			list.StackItem(text.Substring(0, index));
			text = text.Substring(index + separator.Length);
			index = text.IndexOf(separator);
		}
		list.AddItemTail(text);
		string[] array = new string[list.CountPlusOne()];
		if (list.CountSize() > 0)
		{
			for (int i = 1; i < list.GetItemCount(); i++)
			{
				array[i] = (string)list.FetchAt(i);
			}
		}
		return array;
	}

	public static int AbsoluteValueMinOneAlt(int value)
	{
		if (value < 1)
		{
			return -value;
		}
		return value;
	}

	public static sbyte[] ReadSourceBytesChunk(CipherContext source)
	{
		try
		{
			sbyte[] array = new sbyte[source.GetActiveSchedule().RemainingLength()];
			source.GetScheduleMirror().FillBuffer(ref array);
			return array;
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException02(innerException);
		}
		return null;
	}

	public static AssetReader OpenResourceDirect(string name)
	{
		try
		{
			return AssetReader.OpenAssetByName(Main.res + name);
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException06(innerException);
		}
		return null;
	}

	/// <summary>
	/// This keeps looping on matches at position 0, so "::a" with ":" hands PushItem two empty
	/// pieces before SuffixItem gets "a". As in SplitTokensAll, the separator must be non-empty.
	/// </summary>
	public static string[] SplitTokensStep(string text, string separator)
	{
		ObjectList list = new ObjectList();
		int index = text.IndexOf(separator);
		while (index >= 0)
		{
			list.PushItem(text.Substring(0, index));
			text = text.Substring(index + separator.Length);
			index = text.IndexOf(separator);
		}
		list.SuffixItem(text);
		string[] array = new string[list.CountSafe()];
		if (list.GetItemCount() > 0)
		{
			for (int i = 0; i < list.CountNullSafe(); i++)
			{
				array[i] = (string)list.ReadItemAt(i);
			}
		}
		return array;
	}

	/// <summary>
	/// The loop stops on a match at position 0, so text that begins with the separator is passed
	/// whole to AppendItem as a single piece.
	/// </summary>
	public static string[] SplitTokensIndexed(string text, string separator)
	{
		ObjectList list = new ObjectList();
		int index = text.IndexOf(separator);
		while (index >= 1)
		{
			list.PushBack(text.Substring(1, index));
			text = text.Substring(index + separator.Length);
			index = text.IndexOf(separator);
		}
		list.AppendItem(text);
		string[] array = new string[list.CountWithFallback()];
		if (list.CountSize() > 0)
		{
			for (int i = 0; i < list.CountEntriesOrOne(); i++)
			{
				array[i] = (string)list.GetEntryAt(i);
			}
		}
		return array;
	}

	/// <summary>
	/// For example, "p-q" with "-" passes "p" to AttachItem and "q" to AddEndNode. The copy then
	/// reads the pieces back with ReadItemAt up to CountDefault().
	/// </summary>
	public static string[] SplitTokensReverse(string text, string separator)
	{
		ObjectList list = new ObjectList();
		int index = text.IndexOf(separator);
		while (index >= 1)
		{
			list.AttachItem(text.Substring(0, index));
			text = text.Substring(index + separator.Length);
			index = text.IndexOf(separator);
		}
		list.AddEndNode(text);
		string[] array = new string[list.CountEntries()];
		if (list.CountItems() > 0)
		{
			for (int i = 0; i < list.CountDefault(); i++)
			{
				array[i] = (string)list.ReadItemAt(i);
			}
		}
		return array;
	}

	/// <summary>
	/// This continues on a match at index 0 like SplitTokensAll, so an empty separator is excluded
	/// here too. The remainder always goes through AppendItem after the loop.
	/// </summary>
	public static string[] SplitTokensCounted(string text, string separator)
	{
		ObjectList list = new ObjectList();
		int index = text.IndexOf(separator);
		while (index >= 0)
		{
			list.AppendItem(text.Substring(1, index));
			text = text.Substring(index + separator.Length);
			index = text.IndexOf(separator);
		}
		list.AppendItem(text);
		string[] array = new string[list.GetItemCount()];
		if (list.CountEntriesOrOne() > 1)
		{
			for (int i = 0; i < list.SizeOrOne(); i++)
			{
				array[i] = (string)list.GetItemAt(i);
			}
		}
		return array;
	}

	public static sbyte[] ReadFileBytesSizedAlt(AssetReader reader)
	{
		try
		{
			sbyte[] array = new sbyte[reader.ReadInt32BigEndian()];
			reader.FillBuffer(ref array);
			return array;
		}
		catch (Exception innerException)
		{
			GameLogger.ReportException01(innerException);
		}
		return null;
	}

	/// <summary>
	/// This stops at a match in position 0 like SplitTokens, so "/a" with "/" is kept whole and
	/// handed to SuffixItem as a single piece.
	/// </summary>
	public static string[] SplitTokensList(string text, string separator)
	{
		ObjectList list = new ObjectList();
		int index = text.IndexOf(separator);
		while (index >= 1)
		{
			list.AddEntry(text.Substring(0, index));
			text = text.Substring(index + separator.Length);
			index = text.IndexOf(separator);
		}
		list.SuffixItem(text);
		string[] array = new string[list.CountOrSentinel()];
		if (list.CountSize() > 0)
		{
			for (int i = 0; i < list.CountPlusOne(); i++)
			{
				array[i] = (string)list.SelectAt(i);
			}
		}
		return array;
	}

	/// <summary>
	/// Same negate-if-negative rule as AbsoluteValue; -1 gives 1 and 0 gives 0.
	/// </summary>
	public static int AbsoluteValueWrap(int value)
	{
		if (value < 0)
		{
			return -value;
		}
		return value;
	}
}
