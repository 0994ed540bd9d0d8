// Stand-in for Unity: application, screen, device, time, log, resources and web requests.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>The data folder; the start sets it.</summary>
		public static string persistentDataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "data");

		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

		public static int targetFrameRate { get; set; } = -1;

		public static bool runInBackground { get; set; }

		/// <summary>Set by Quit; the start ends its loop when it sees it.</summary>
		public static bool quitRequested { get; private set; }

		/// <summary>No browser here: the address is only printed.</summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("[OpenURL] " + url);
		}

		public static void Quit()
		{
			quitRequested = true;
		}
	}

	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum DeviceType
	{
		Unknown,
		PC
	}

	public enum ScreenOrientation
	{
		LandscapeLeft = 3
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum TouchScreenKeyboardType
	{
		Default = 0,
		ASCIICapable = 1,
		NumbersAndPunctuation = 2,
		NumberPad = 4,
		PhonePad = 5,
		NamePhonePad = 6,
		EmailAddress = 7,
		NintendoNetworkAccount = 8
	}

	public static class Screen
	{
		/// <summary>A fixed size in pixels, which the start sets.</summary>
		public static int width { get; set; } = 1024;

		public static int height { get; set; } = 600;

		public static float dpi => 96f;

		public static Rect safeArea => new Rect(0f, 0f, width, height);

		public static ScreenOrientation orientation => ScreenOrientation.LandscapeLeft;

		public static int sleepTimeout { get; set; } = SleepTimeout.NeverSleep;

		/// <summary>The size stays as the start set it.</summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel => "PC";

		public static string deviceUniqueIdentifier => "0123456789abcdef0123456789abcdef";

		public static int systemMemorySize => 8192;

		public static int graphicsMemorySize => 1024;

		public static int processorCount => 4;
	}

	/// <summary>Advances by a fixed step with each frame the start runs.</summary>
	public static class Time
	{
		internal static float time { get; private set; }

		private static float deltaTime = 0.02f;

		public static float unscaledTime { get; internal set; }

		public static float unscaledDeltaTime { get; internal set; } = 0.02f;

		public static float smoothDeltaTime => deltaTime;

		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float seconds)
		{
			unscaledDeltaTime = seconds;
			unscaledTime += seconds;
			deltaTime = seconds * timeScale;
			time += deltaTime;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		internal static void LogException(Exception exception)
		{
			Console.WriteLine("Exception: " + exception);
		}
	}

	public sealed class TextAsset : Object
	{
		public TextAsset(byte[] bytes)
		{
			this.bytes = bytes;
		}

		public byte[] bytes { get; }
	}

	/// <summary>
	/// Loads from the resources folder (the start sets it): a file whose name without its extension
	/// is the path. A text asset gets the file's bytes, a texture its PNG size with blank pixels.
	/// Missing art (a texture, sound or font) gives a blank placeholder; missing data (a text asset)
	/// gives null, as in Unity.
	/// </summary>
	public static class Resources
	{
		public static string folder { get; set; } = Directory.GetCurrentDirectory();

		/// <summary>Without a type, the file's extension tells the type; a missing file gives null.</summary>
		public static Object Load(string path)
		{
			string file = FindFile(path);
			if (file == null)
			{
				return null;
			}
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
			case ".png":
				return Load(path, typeof(Texture2D));
			case ".ttf":
			case ".otf":
				return Load(path, typeof(Font));
			case ".wav":
			case ".ogg":
			case ".mp3":
				return Load(path, typeof(AudioClip));
			default:
				return Load(path, typeof(TextAsset));
			}
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = FindFile(path);
			byte[] bytes = file != null ? File.ReadAllBytes(file) : null;
			Object result;
			if (systemTypeInstance == typeof(TextAsset))
			{
				if (bytes == null)
				{
					return null;
				}
				result = new TextAsset(bytes);
			}
			else if (systemTypeInstance == typeof(Texture2D) || systemTypeInstance == typeof(Texture))
			{
				Texture2D texture = new Texture2D(1, 1);
				if (bytes != null)
				{
					texture.LoadImage(bytes);
				}
				result = texture;
			}
			else if (systemTypeInstance == typeof(Font))
			{
				result = new Font();
			}
			else
			{
				result = new AudioClip();
			}
			result.name = Path.GetFileName(path);
			return result;
		}

		public static void UnloadUnusedAssets()
		{
		}

		private static string FindFile(string path)
		{
			string full = Path.Combine(folder, path.TrimStart('/'));
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir))
			{
				return null;
			}
			string[] found = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
			return found.Length > 0 ? found[0] : null;
		}
	}

	/// <summary>No network here: a request is done at once, with an error and no text.</summary>
	public sealed class WWW
	{
		public WWW(string url)
		{
		}

		public bool isDone => true;

		public string error => "no network in the stand-in";

		public string text => "";
	}
}
