// Stand-in for Unity: the engine's frame loop, which the start (stubs/Player) drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs the behaviours' messages as Unity does: Awake when added, Start before their first frame,
	/// then each frame FixedUpdate, Update, the coroutines, and OnGUI once per GUI event.
	/// </summary>
	public static class PlayerLoop
	{
		internal sealed class Routine
		{
			public IEnumerator body;
			public float resumeAt;
			public bool done;
			public int startFrame = frame;
		}

		private static int frame;

		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

		internal static readonly List<Object> pendingDestroy = new List<Object>();

		private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Seconds that one frame advances Time by.</summary>
		public static float FrameSeconds { get; set; } = 0.02f;

		internal static MethodInfo FindMessage(Type type, string name)
		{
			if (!messages.TryGetValue((type, name), out MethodInfo info))
			{
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && info == null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name)
						{
							info = m;
							break;
						}
					}
				}
				messages[(type, name)] = info;
			}
			return info;
		}

		/// <summary>An exception in a message is printed and the frame goes on, as in Unity.</summary>
		private static void Send(MonoBehaviour behaviour, string method, params object[] args)
		{
			try
			{
				behaviour.SendMessageIfPresent(method, args.Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
		}

		internal static void Added(MonoBehaviour behaviour)
		{
			behaviours.Add(behaviour);
			Send(behaviour, "Awake");
		}

		private static bool Live(MonoBehaviour b) => !b.destroyed;

		/// <summary>Steps one coroutine of the behaviour if its wait is over.</summary>
		internal static void Step(MonoBehaviour behaviour, Routine routine)
		{
			if (routine.done || Time.time < routine.resumeAt)
			{
				return;
			}
			try
			{
				if (!routine.body.MoveNext())
				{
					routine.done = true;
				}
				else if (routine.body.Current is WaitForSeconds wait)
				{
					routine.resumeAt = Time.time + wait.seconds;
				}
			}
			catch (Exception e)
			{
				routine.done = true;
				Debug.LogException(e);
			}
		}

		/// <summary>
		/// Runs one frame. events are the input events of this frame (key and mouse); each is sent to
		/// OnGUI after a Layout event, and the frame's GUI ends with Layout and Repaint. GUI.Labels is
		/// cleared first, so afterwards it holds this frame's labels.
		/// </summary>
		public static void RunFrame(IList<Event> events)
		{
			frame++;
			Time.Advance(FrameSeconds);
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (Live(b) && !b.started)
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (Live(b) && b.started)
				{
					Send(b, "FixedUpdate");
				}
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (Live(b) && b.started)
				{
					Send(b, "Update");
				}
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (!b.destroyed)
				{
					foreach (Routine r in b.coroutines.ToArray())
					{
						// A routine started this frame already ran to its first yield.
						if (r.startFrame != frame)
						{
							Step(b, r);
						}
					}
					b.coroutines.RemoveAll(r => r.done);
				}
			}
			GUI.Labels.Clear();
			List<Event> guiEvents = new List<Event>();
			foreach (Event e in events)
			{
				guiEvents.Add(new Event { type = EventType.Layout });
				guiEvents.Add(e);
			}
			guiEvents.Add(new Event { type = EventType.Layout });
			guiEvents.Add(new Event { type = EventType.Repaint });
			foreach (Event e in guiEvents)
			{
				bool repaint = e.type == EventType.Repaint;
				if (repaint)
				{
					GUI.Labels.Clear();
				}
				Event.current = e;
				foreach (MonoBehaviour b in behaviours.ToArray())
				{
					// As in Unity, a behaviour with useGUILayout off gets no Layout events.
					if (Live(b) && b.started && (b.useGUILayout || e.type != EventType.Layout))
					{
						GUI.ResetFrameState();
						Send(b, "OnGUI");
					}
				}
			}
			Event.current = new Event { type = EventType.Layout };
			foreach (Object o in pendingDestroy.ToArray())
			{
				o.DestroyNow();
			}
			pendingDestroy.Clear();
			behaviours.RemoveAll(b => b.destroyed);
			Input.EndFrame();
		}

		/// <summary>Sends OnApplicationQuit to every behaviour, as Unity does when the player ends.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (!b.destroyed)
				{
					Send(b, "OnApplicationQuit");
				}
			}
		}

		/// <summary>Moves the mouse; x and y are screen pixels from the top left, as `click` gives them.</summary>
		public static void SetMouse(float x, float y)
		{
			Input.mousePosition = new Vector3(x, Screen.height - y, 0f);
		}

		public static void SetMouseButton(int button, bool down)
		{
			if (down && Input.buttonsHeld.Add(button))
			{
				Input.buttonsDown.Add(button);
			}
			else if (!down && Input.buttonsHeld.Remove(button))
			{
				Input.buttonsUp.Add(button);
			}
		}

		public static void SetKey(KeyCode key, bool down)
		{
			if (down && Input.keysHeld.Add(key))
			{
				Input.keyWentDown = true;
			}
			else if (!down)
			{
				Input.keysHeld.Remove(key);
			}
		}
	}
}
