// The start: a stand-in for the Unity player. It does the host's part and no more: it creates the
// camera object with the game's Main behaviour, runs frames, and feeds the mouse and keyboard from
// commands read on standard input:
//   wait N        run N frames
//   click X Y     press, hold and release the left mouse button at screen pixel (X, Y), top left origin
//   key NAME      press and release a key (a KeyCode name, such as Return or LeftArrow)
//   type TEXT     type the text, one key per character, into whatever has the keyboard
//   screen        print the texts drawn with GUI.Label in the last frame, one a line as "X Y  text"
//                 (where the text starts, in screen pixels), then a line "--"
//   send OBJECT METHOD TEXT  call METHOD with TEXT on the named object, as a web page does through
//                 the engine (SendMessage)
//   quit          end (so does the end of the input)
// Options: --data DIR (the data folder, default ./data), --screen WIDTHxHEIGHT (default 1024x600),
// --resources DIR (the folder Resources.Load reads, default the current folder).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;

internal static class Player
{
	private static readonly List<UnityEngine.Event> frameEvents = new List<UnityEngine.Event>();

	private static int Main(string[] args)
	{
		string data = Path.Combine(Directory.GetCurrentDirectory(), "data");
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
			case "--data":
				data = Path.GetFullPath(args[i + 1]);
				break;
			case "--resources":
				Resources.folder = Path.GetFullPath(args[i + 1]);
				break;
			case "--screen":
				string[] size = args[i + 1].Split('x');
				Screen.width = int.Parse(size[0], CultureInfo.InvariantCulture);
				Screen.height = int.Parse(size[1], CultureInfo.InvariantCulture);
				break;
			default:
				Console.Error.WriteLine("unknown option " + args[i]);
				return 2;
			}
		}
		Directory.CreateDirectory(data);
		Application.persistentDataPath = data;

		// In the game's scene, Main sits on the main camera.
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<global::Main>();

		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0)
			{
				continue;
			}
			int space = line.IndexOf(' ');
			string command = space < 0 ? line : line.Substring(0, space);
			string rest = space < 0 ? "" : line.Substring(space + 1);
			if (command == "quit")
			{
				break;
			}
			try
			{
				Run(command, rest);
			}
			catch (FormatException)
			{
				Console.Error.WriteLine("bad command: " + line);
			}
		}
		PlayerLoop.Quit();
		Console.Out.Flush();
		// The game's network threads must not keep the process alive.
		Environment.Exit(0);
		return 0;
	}

	private static void Run(string command, string rest)
	{
		switch (command)
		{
		case "wait":
			Frames(int.Parse(rest, CultureInfo.InvariantCulture));
			break;
		case "click":
			string[] xy = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (xy.Length != 2)
			{
				throw new FormatException();
			}
			Click(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
			break;
		case "key":
			if (!Enum.TryParse(rest, true, out KeyCode key) || !Enum.IsDefined(typeof(KeyCode), key))
			{
				throw new FormatException();
			}
			Press(key, CharacterOf(key), false);
			break;
		case "type":
			foreach (char c in rest)
			{
				if (!KeyFor(c, out KeyCode k, out bool shift))
				{
					Console.Error.WriteLine("no key types '" + c + "'");
					continue;
				}
				Press(k, c, shift);
			}
			break;
		case "screen":
			foreach (GUI.DrawnLabel label in GUI.Labels)
			{
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,5} {1,5}  {2}", (int)Math.Round(label.x), (int)Math.Round(label.y), (label.text ?? "").Replace("\n", "\\n")));
			}
			Console.WriteLine("--");
			break;
		case "send":
			string[] message = rest.Split(' ', 3);
			MonoBehaviour target = GameObject.Find(message[0])?.GetComponent<MonoBehaviour>();
			MethodInfo method = message.Length < 2 || target == null ? null : target.GetType().GetMethod(message[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
			{
				Console.Error.WriteLine("no receiver: " + rest);
				break;
			}
			method.Invoke(target, new object[] { message.Length > 2 ? message[2] : "" });
			break;
		default:
			throw new FormatException();
		}
	}

	/// <summary>Runs frames at their own pace, so that the game's network threads get their time.</summary>
	private static void Frames(int count)
	{
		for (int i = 0; i < count && !Application.quitRequested; i++)
		{
			DateTime due = DateTime.UtcNow.AddSeconds(PlayerLoop.FrameSeconds);
			PlayerLoop.RunFrame(frameEvents);
			frameEvents.Clear();
			Console.Out.Flush();
			TimeSpan left = due - DateTime.UtcNow;
			if (left > TimeSpan.Zero)
			{
				Thread.Sleep(left);
			}
		}
	}

	private static void Click(float x, float y)
	{
		PlayerLoop.SetMouse(x, y);
		PlayerLoop.SetMouseButton(0, true);
		frameEvents.Add(new UnityEngine.Event { type = EventType.MouseDown, mousePosition = new Vector2(x, y) });
		Frames(1);
		Frames(2);
		PlayerLoop.SetMouseButton(0, false);
		frameEvents.Add(new UnityEngine.Event { type = EventType.MouseUp, mousePosition = new Vector2(x, y) });
		Frames(1);
	}

	/// <summary>Key down (with shift held if asked) for one frame, then key up the next.</summary>
	private static void Press(KeyCode key, char character, bool shift)
	{
		if (shift)
		{
			PlayerLoop.SetKey(KeyCode.LeftShift, true);
		}
		PlayerLoop.SetKey(key, true);
		frameEvents.Add(new UnityEngine.Event { type = EventType.KeyDown, keyCode = key, character = character, shift = shift });
		Frames(1);
		PlayerLoop.SetKey(key, false);
		if (shift)
		{
			PlayerLoop.SetKey(KeyCode.LeftShift, false);
		}
		frameEvents.Add(new UnityEngine.Event { type = EventType.KeyUp, keyCode = key, shift = shift });
		Frames(1);
	}

	/// <summary>The character a key types without shift, or 0 for a key that types none.</summary>
	private static char CharacterOf(KeyCode key)
	{
		if (key >= KeyCode.A && key <= KeyCode.Z)
		{
			return (char)('a' + (key - KeyCode.A));
		}
		if (key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9)
		{
			return (char)('0' + (key - KeyCode.Alpha0));
		}
		return key == KeyCode.Space ? ' ' : (char)0;
	}

	/// <summary>The key of a US keyboard that types the character, and whether shift is held.</summary>
	private static bool KeyFor(char c, out KeyCode key, out bool shift)
	{
		shift = false;
		if (c >= 'a' && c <= 'z')
		{
			key = KeyCode.A + (c - 'a');
		}
		else if (c >= 'A' && c <= 'Z')
		{
			key = KeyCode.A + (c - 'A');
			shift = true;
		}
		else if (c >= '0' && c <= '9')
		{
			key = KeyCode.Alpha0 + (c - '0');
		}
		else
		{
			switch (c)
			{
			case ' ': key = KeyCode.Space; break;
			case '-': key = KeyCode.Minus; break;
			case '_': key = KeyCode.Minus; shift = true; break;
			case '.': key = KeyCode.Period; break;
			case '=': key = KeyCode.Equals; break;
			case '@': key = KeyCode.Alpha2; shift = true; break;
			default: key = KeyCode.None; return false;
			}
		}
		return true;
	}
}
