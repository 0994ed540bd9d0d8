using System;
using System.IO;
using System.Threading;
using UnityEngine;

/// <summary>
/// The local storage (despite the name) for settings and cached data: one file per key in
/// Application.persistentDataPath, so values survive a restart. Unity paths may only be read on the
/// main thread, so a call from another thread hands its work to Update, which Main runs every
/// tick, and waits for it.
/// </summary>
public class DialogService
{
	private static string folder;
	private static Action pendingWork;

	private static string PathOf(string key)
	{
		if (folder == null)
		{
			folder = Application.persistentDataPath;
			Directory.CreateDirectory(folder);
		}
		return Path.Combine(folder, "rms_" + key.Replace('/', '_').Replace('\\', '_'));
	}

	public static void SaveBytes(string key, sbyte[] data)
	{
		OnMainThread(delegate
		{
			byte[] bytes = new byte[data.Length];
			Buffer.BlockCopy(data, 0, bytes, 0, data.Length);
			File.WriteAllBytes(PathOf(key), bytes);
		});
	}

	/// <summary>
	/// Null when nothing is stored under the key.
	/// </summary>
	public static sbyte[] LoadBytes(string key)
	{
		sbyte[] data = null;
		OnMainThread(delegate
		{
			string path = PathOf(key);
			if (File.Exists(path))
			{
				data = RuntimeUtils.ToSByteArray(File.ReadAllBytes(path));
			}
		});
		return data;
	}

	public static void SaveInt(string key, int value)
	{
		SaveBytes(key, new sbyte[] { (sbyte)(value >> 24), (sbyte)(value >> 16), (sbyte)(value >> 8), (sbyte)value });
	}

	/// <summary>
	/// -1 when nothing is stored under the key.
	/// </summary>
	public static int LoadInt(string key)
	{
		sbyte[] data = LoadBytes(key);
		if (data == null || data.Length != 4)
		{
			return -1;
		}
		return (data[0] & 255) << 24 | (data[1] & 255) << 16 | (data[2] & 255) << 8 | (data[3] & 255);
	}

	public static void Delete(string key)
	{
		OnMainThread(delegate
		{
			File.Delete(PathOf(key));
		});
	}

	/// <summary>
	/// Drops the cached pictures ("Main_Image…" and "…SUB_image…" keys), for example when the server
	/// announces a new image data version. Settings stay.
	/// </summary>
	public static void Reset()
	{
		OnMainThread(delegate
		{
			PathOf("");
			foreach (string path in Directory.GetFiles(folder))
			{
				string name = Path.GetFileName(path);
				if (name.StartsWith("rms_Main_Image") || name.Contains("SUB_image"))
				{
					File.Delete(path);
				}
			}
		});
	}

	/// <summary>
	/// Forgets the folder and any work still waiting for the main thread.
	/// </summary>
	public static void ClearState()
	{
		folder = null;
		pendingWork = null;
	}

	private static void OnMainThread(Action work)
	{
		if (Thread.CurrentThread.Name == Main.mainThreadName)
		{
			work();
			return;
		}
		lock (typeof(DialogService))
		{
			pendingWork = work;
			for (int i = 0; i < 500 && pendingWork != null; i++)
			{
				Thread.Sleep(5);
			}
			pendingWork = null;
		}
	}

	/// <summary>
	/// Runs on the main thread: does the storage work another thread waits for.
	/// </summary>
	public static void Update()
	{
		Action work = pendingWork;
		if (work == null)
		{
			return;
		}
		try
		{
			work();
		}
		catch (Exception)
		{
		}
		pendingWork = null;
	}

	// Other names callers use for the members above.
	public static sbyte[] LoadBridgeBytes(string key) { return LoadBytes(key); }
	public static sbyte[] LoadNativeBytes(string key) { return LoadBytes(key); }
	public static void StoreNativeBytes(string key, sbyte[] data) { SaveBytes(key, data); }
}
