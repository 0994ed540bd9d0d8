/*
 * Static helpers for logging through Debug.Log, freeing memory, reading the clock and converting
 * between signed and unsigned byte arrays. The memory hooks for start, exit, pause and save all go
 * through ReleaseMemory. Many methods have empty bodies, so calls to them have no effect.
 */
using System;
using System.Text;
using UnityEngine;

public class RuntimeUtils
{
	public static string ReportPrefix;

	public static bool IsReportingEnabled;

	public static string SavePath;

	public static string UserName;

	public const int StageOne = 1;

	public const int StageTwo = 2;

	public const int StageThree = 3;

	public const int StageFour = 4;

	public const int StageFive = 5;

	public const int StageSix = 6;

	public const int StageSeven = 7;

	public static void ReclaimMemoryOnStart()
	{
		ReleaseMemory();
	}

	public static void ReclaimMemoryOnExit()
	{
		ReleaseMemory();
	}

	public static void LogMessage(object message)
	{
		Debug.Log(message);
	}

	public static void NoOpTick()
	{
	}

	public static int DefaultPhase = (int)PlatformFlags.Platform;

	private static readonly long UnixEpochTicks = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;

	/// <summary>
	/// Non-positive values get 256 added before the cast, so -1 becomes 255, while 0 becomes 256
	/// and wraps to 0.
	/// </summary>
	public static byte[] ToByteArray(sbyte[] source)
	{
		byte[] array = new byte[source.Length];
		for (int i = 0; i < source.Length; i++)
		{
			if (source[i] > 0)
			{
				array[i] = (byte)source[i];
			}
			else
			{
				array[i] = (byte)(source[i] + 256);
			}
		}
		return array;
	}

	public static void NotifyChange(object message)
	{
	}

	public static void ReportStatus(object message)
	{
	}

	public static void PulseWait()
	{
	}

	public static void ReclaimMemoryOnPause()
	{
		ReleaseMemory();
	}

	public static void FlushQueue()
	{
	}

	/// <summary>
	/// Returns a new array one count longer through target: the prefix before targetIndex, then
	/// count elements from source, then the rest of target shifted right. Example: target [a,b,c],
	/// targetIndex 1, count 2, source [x,y] gives [a,x,y,b,c]. If the guard fails, target is left
	/// unchanged. targetIndex must lie in 0..target.Length, or the copy loops go out of bounds.
	/// </summary>
	public static void InsertBytes(sbyte[] source, int sourceIndex, ref sbyte[] target, int targetIndex, int count)
	{
		if (source != null && target != null && sourceIndex + count <= source.Length)
		{
			sbyte[] array = new sbyte[target.Length + count];
			for (int i = 0; i < targetIndex; i++)
			{
				array[i] = target[i];
			}
			for (int j = targetIndex; j < targetIndex + count; j++)
			{
				array[j] = source[sourceIndex + j - targetIndex];
			}
			for (int k = targetIndex + count; k < array.Length; k++)
			{
				array[k] = target[k - count];
			}
			target = array;
		}
	}

	public static void ResetCounters()
	{
	}

	public static void SyncState()
	{
	}

	public static void LogNotice(object message)
	{
	}

	public static void ClearBuffers()
	{
	}

	public static void StartTimer()
	{
	}

	public static void ReclaimMemoryOnSave()
	{
		ReleaseMemory();
	}

	/// <summary>
	/// The cast wraps values above 127, for example 200 becomes -56.
	/// </summary>
	public static sbyte[] ToSByteArray(byte[] source)
	{
		sbyte[] array = new sbyte[source.Length];
		for (int i = 0; i < source.Length; i++)
		{
			array[i] = (sbyte)source[i];
		}
		return array;
	}

	/// <summary>
	/// Each of the rows inner arrays is a separate, zero-filled array of length columns.
	/// </summary>
	public static int[][] CreateJaggedInt(int rows, int columns)
	{
		int[][] array = new int[rows][];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = new int[columns];
		}
		return array;
	}

	/// <summary>
	/// Casting a negative sbyte to char sign-extends it, so -1 becomes U+FFFF, not 255.
	/// </summary>
	public static char[] ToCharArray(sbyte[] source)
	{
		char[] array = new char[source.Length];
		for (int i = 0; i < source.Length; i++)
		{
			array[i] = (char)source[i];
		}
		return array;
	}

	/// <summary>
	/// Has the same steps and guard as InsertBytes.
	/// </summary>
	public static void InsertBytesChecked(sbyte[] source, int sourceIndex, ref sbyte[] target, int targetIndex, int count)
	{
		if (source != null && target != null && sourceIndex + count <= source.Length)
		{
			sbyte[] array = new sbyte[target.Length + count];
			for (int i = 0; i < targetIndex; i++)
			{
				array[i] = target[i];
			}
			for (int j = targetIndex; j < targetIndex + count; j++)
			{
				array[j] = source[sourceIndex + j - targetIndex];
			}
			for (int k = targetIndex + count; k < array.Length; k++)
			{
				array[k] = target[k - count];
			}
			target = array;
		}
	}

	public static int CurrentHour()
	{
		return DateTime.Now.Hour;
	}

	public static void PauseTimer()
	{
	}

	public static sbyte[] ToSByteArrayPartial(byte[] source)
	{
		sbyte[] array = new sbyte[source.Length];
		for (int i = 0; i < source.Length; i++)
		{
			array[i] = (sbyte)source[i];
		}
		return array;
	}

	public static int CurrentHourOfDay()
	{
		return DateTime.Now.Hour;
	}

	public static void StopTimer()
	{
	}

	public static void LogTrace(object message)
	{
	}

	public static void FlushLog()
	{
	}

	/// <summary>
	/// Encodes the string as ASCII, then reinterprets each byte as signed.
	/// </summary>
	public static sbyte[] ToSByteArray(string source)
	{
		return ToSByteArray(new ASCIIEncoding().GetBytes(source));
	}

	public static void DrawHudRow(CustomGuiRenderer renderer, int PositionX, int PositionY, int width, int height)
	{
		renderer.DrawTintedRect(PositionX, PositionY, width + 10, height, 0, 90);
	}

	public static void NoOpFrame()
	{
	}

	public static void NoOpLayout()
	{
	}

	public static void LogEntry(object message)
	{
		Debug.Log(message);
	}

	public static void CollectGarbageGeneration0()
	{
		GC.Collect(0, GCCollectionMode.Optimized);
	}

	public static int GetHourNow()
	{
		return DateTime.Now.Hour;
	}

	/// <summary>
	/// Order matters: unloading unused assets first lets the full collection and the finalizer wait
	/// reclaim what those assets held.
	/// </summary>
	public static void ReleaseMemory()
	{
		Resources.UnloadUnusedAssets();
		GC.Collect();
		GC.WaitForPendingFinalizers();
	}

	public static sbyte[] ToSByteArrayStep(byte[] source)
	{
		sbyte[] array = new sbyte[source.Length];
		for (int i = 0; i < source.Length; i++)
		{
			array[i] = (sbyte)source[i];
		}
		return array;
	}

	/// <summary>
	/// DateTime ticks are 100 ns, so dividing the tick span since the Unix epoch by 10000 gives
	/// milliseconds.
	/// </summary>
	public static long UnixTimeMilliseconds()
	{
		return (DateTime.UtcNow.Ticks - UnixEpochTicks) / 10000;
	}

	public static void LogWarning(object message)
	{
		Debug.Log(message);
	}

	public static void NoOpUpdate()
	{
	}

	public static void LogError(object message)
	{
		Debug.Log(message);
	}

	public RuntimeUtils()
	{
	}

	public static void NoOpRender()
	{
	}

	/// <summary>
	/// Array.Copy throws on null arrays or out-of-range indices. This differs from InsertBytes,
	/// which silently skips bad input.
	/// </summary>
	public static void CopyArray(sbyte[] source, int sourceIndex, sbyte[] target, int targetIndex, int count)
	{
		Array.Copy(source, sourceIndex, target, targetIndex, count);
	}
}
