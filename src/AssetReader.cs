using System;
using System.Threading;
using UnityEngine;

/// <summary>
/// Big-endian data reader over a BytePayload or a bundled resource. The readings come from
/// ByteStreamReader. Unity may only load resources on the main thread, so an open from another
/// thread hands its path to RetryStreamLoad, which Main runs every tick, and waits for the result.
/// </summary>
public class AssetReader : ByteStreamReader
{
	private static string pendingPath;
	private static AssetReader pendingResult;
	/// <summary>
	/// 0 idle, 2 a path waits for the main thread, 1 the main thread is loading it.
	/// </summary>
	private static int pendingState;

	public AssetReader(BytePayload payload) : base(payload.Bytes)
	{
	}

	/// <summary>
	/// Loads the TextAsset at the path (Resources.Load, no extension). Throws when it is missing.
	/// </summary>
	public static AssetReader OpenAssetByName(string path)
	{
		if (Thread.CurrentThread.Name == Main.mainThreadName)
		{
			return LoadNow(path);
		}
		if (pendingState != 0)
		{
			throw new Exception("asset " + path + " waits for " + pendingPath);
		}
		pendingPath = path;
		pendingResult = null;
		pendingState = 2;
		for (int i = 0; i < 500 && pendingState != 0; i++)
		{
			Thread.Sleep(5);
		}
		AssetReader result = pendingResult;
		pendingState = 0;
		if (result == null)
		{
			throw new Exception("asset not loaded: " + path);
		}
		return result;
	}

	private static AssetReader LoadNow(string path)
	{
		if (path.StartsWith("/"))
		{
			path = path.Substring(1);
		}
		int dot = path.LastIndexOf('.');
		if (dot > path.LastIndexOf('/'))
		{
			path = path.Substring(0, dot);
		}
		TextAsset asset = (TextAsset)Resources.Load(path, typeof(TextAsset));
		if (asset == null)
		{
			throw new Exception("asset not found: " + path);
		}
		return new AssetReader(new BytePayload(RuntimeUtils.ToSByteArray(asset.bytes)));
	}

	/// <summary>
	/// Serves the open that another thread left for the main thread.
	/// </summary>
	public static void RetryStreamLoad()
	{
		if (pendingState != 2)
		{
			return;
		}
		pendingState = 1;
		try
		{
			pendingResult = LoadNow(pendingPath);
		}
		catch (Exception)
		{
			pendingResult = null;
		}
		pendingState = 0;
	}

	/// <summary>
	/// Another name callers use for ByteStreamReader's signed-byte reading.
	/// </summary>
	public sbyte ReadIndex() { return ReadSByte(); }
}
