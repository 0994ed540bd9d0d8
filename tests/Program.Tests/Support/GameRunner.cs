// Starts the game as the start (stubs/Player) does: a camera GameObject with the game's Main, frames
// run through the Unity stand-in's PlayerLoop, and Application.persistentDataPath on an empty
// folder. It feeds clicks, keys and text, and reads the texts drawn with GUI.Label.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

public sealed class GameRunner
{
	// The game's storage keeps the folder it first sees, so each start empties that one folder.
	private static readonly string DataPath = Path.Combine(Path.GetTempPath(), "program-tests-" + Guid.NewGuid().ToString("N"));
	private static GameObject camera;
	private readonly List<UnityEngine.Event> events = new List<UnityEngine.Event>();

	/// <summary>
	/// A fresh start (the previous one is destroyed). Without a TestPeer the client is still pointed
	/// at 127.0.0.1, at a port where nothing listens.
	/// </summary>
	public GameRunner()
	{
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_HOST")))
		{
			Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
			Environment.SetEnvironmentVariable("GAME_SERVER_PORT", "9");
		}
		if (camera != null)
		{
			UnityEngine.Object.Destroy(camera);
			PlayerLoop.RunFrame(events);
		}
		// A fresh process has no connection of an earlier start, nothing waiting to be sent and no flags set.
		GameSession.ConnectThread?.Join();
		Thread reader = GameSession.ReadThread;
		GameSession.GetSessionInstance().Disconnect();
		reader?.Join();
		GameSession.GetSessionInstance().ClearPacketOutbox();
		GameClient.IsRequestDeferred = false;
		AutoPlayBot.IsAutoModeActive = false;
		if (Directory.Exists(DataPath))
		{
			Directory.Delete(DataPath, true);
		}
		Directory.CreateDirectory(DataPath);
		// As Main.Start does once per process: the game hands work from other threads to this one.
		Thread.CurrentThread.Name = "Main";
		global::Main.mainThreadName = "Main";
		Application.persistentDataPath = DataPath;
		camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		Main = camera.AddComponent<global::Main>();
	}

	public global::Main Main { get; }

	/// <summary>Runs frames back to back.</summary>
	public void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			PlayerLoop.RunFrame(events);
			events.Clear();
		}
	}

	/// <summary>Runs frames, giving the network threads time, until the condition holds; false if it never did.</summary>
	public bool RunUntil(Func<bool> condition, int maxFrames = 500)
	{
		for (int i = 0; i < maxFrames; i++)
		{
			if (condition())
			{
				return true;
			}
			Frames(1);
			Thread.Sleep(2);
		}
		return condition();
	}

	/// <summary>The texts drawn with GUI.Label in the last frame.</summary>
	public List<string> Texts => GUI.Labels.Select(l => l.text).ToList();

	public bool Shows(string text) => GUI.Labels.Any(l => l.text != null && l.text.Contains(text));

	/// <summary>Where a text was drawn in the last frame (its first label), or null.</summary>
	public Vector2? Where(string text)
	{
		foreach (GUI.DrawnLabel l in GUI.Labels)
		{
			if (l.text != null && l.text.Contains(text))
			{
				return new Vector2(l.x, l.y);
			}
		}
		return null;
	}

	/// <summary>Press, hold and release the left button at screen pixel (x, y), top left origin, then one more frame.</summary>
	public void Click(float x, float y)
	{
		PlayerLoop.SetMouse(x, y);
		PlayerLoop.SetMouseButton(0, true);
		events.Add(new UnityEngine.Event { type = EventType.MouseDown, mousePosition = new Vector2(x, y) });
		Frames(3);
		PlayerLoop.SetMouseButton(0, false);
		events.Add(new UnityEngine.Event { type = EventType.MouseUp, mousePosition = new Vector2(x, y) });
		// The release is seen in OnGUI; the game acts on it in the next frame's FixedUpdate.
		Frames(2);
	}

	/// <summary>Clicks a point given in the game's canvas units (as Unit.X/Y and TextInputField.Left/Top are).</summary>
	public void ClickCanvas(int x, int y)
	{
		Click(x * CustomGuiRenderer.Scale, (y - CustomGuiRenderer.BaseLine) * CustomGuiRenderer.Scale);
	}

	/// <summary>Key down (with shift if asked) for one frame, then key up the next.</summary>
	public void Key(KeyCode key, char character = (char)0, bool shift = false)
	{
		if (shift)
		{
			PlayerLoop.SetKey(KeyCode.LeftShift, true);
		}
		PlayerLoop.SetKey(key, true);
		events.Add(new UnityEngine.Event { type = EventType.KeyDown, keyCode = key, character = character, shift = shift });
		Frames(1);
		PlayerLoop.SetKey(key, false);
		PlayerLoop.SetKey(KeyCode.LeftShift, false);
		events.Add(new UnityEngine.Event { type = EventType.KeyUp, keyCode = key, shift = shift });
		Frames(1);
	}

	/// <summary>Types letters, digits, space, '-', '_', '.' and '@' on a US keyboard.</summary>
	public void Type(string text)
	{
		foreach (char c in text)
		{
			if (char.IsLetter(c))
			{
				Key(KeyCode.A + (char.ToLower(c) - 'a'), c, char.IsUpper(c));
			}
			else if (char.IsDigit(c))
			{
				Key(KeyCode.Alpha0 + (c - '0'), c);
			}
			else
			{
				switch (c)
				{
				case ' ': Key(KeyCode.Space, c); break;
				case '-': Key(KeyCode.Minus, c); break;
				case '_': Key(KeyCode.Minus, c, true); break;
				case '.': Key(KeyCode.Period, c); break;
				case '@': Key(KeyCode.Alpha2, c, true); break;
				default: throw new ArgumentException("no key types '" + c + "'");
				}
			}
		}
		Frames(1);
	}
}
