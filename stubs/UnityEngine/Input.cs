// Stand-in for Unity: mouse, keys, location and the current GUI event, all fed by the start.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static readonly HashSet<int> buttonsHeld = new HashSet<int>();
		internal static readonly HashSet<int> buttonsDown = new HashSet<int>();
		internal static readonly HashSet<int> buttonsUp = new HashSet<int>();
		internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		internal static bool keyWentDown;

		/// <summary>In screen pixels with the origin at the bottom left, as Unity gives it.</summary>
		public static Vector3 mousePosition { get; internal set; }

		public static bool anyKeyDown => keyWentDown || buttonsDown.Count > 0;

		public static LocationService location { get; } = new LocationService();

		public static bool GetMouseButton(int button) => buttonsHeld.Contains(button);

		public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);

		public static bool GetMouseButtonUp(int button) => buttonsUp.Contains(button);

		public static bool GetKey(KeyCode key) => keysHeld.Contains(key);

		/// <summary>Forgets this frame's presses and releases; the held state stays.</summary>
		internal static void EndFrame()
		{
			buttonsDown.Clear();
			buttonsUp.Clear();
			keyWentDown = false;
		}
	}

	/// <summary>No location hardware: the service is off and never runs.</summary>
	public sealed class LocationService
	{
		public bool isEnabledByUser => false;

		public LocationServiceStatus status => LocationServiceStatus.Stopped;

		public LocationInfo lastData => default(LocationInfo);

		public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters)
		{
		}
	}

	public struct LocationInfo
	{
		public float latitude => 0f;

		public float longitude => 0f;
	}

	public enum LocationServiceStatus
	{
		Stopped,
		Initializing,
		Running,
		Failed
	}

	public sealed class Event
	{
		/// <summary>
		/// Outside a GUI call this stub still gives an event (a Layout one at first), whereas Unity
		/// gives null there.
		/// </summary>
		public static Event current { get; internal set; } = new Event { type = EventType.Layout };

		public EventType type { get; set; }

		public KeyCode keyCode { get; set; }

		public char character { get; set; }

		public Vector2 mousePosition { get; set; }

		public bool shift { get; set; }

		public bool control { get; set; }

		public bool alt { get; set; }

		public void Use()
		{
			type = EventType.Used;
		}
	}

	public enum EventType
	{
		MouseDown = 0,
		MouseUp = 1,
		MouseDrag = 3,
		KeyDown = 4,
		KeyUp = 5,
		Repaint = 7,
		Layout = 8,
		Used = 12
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Minus = 45,
		Period = 46,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		Alpha8 = 56,
		Alpha9 = 57,
		Equals = 61,
		At = 64,
		A = 97,
		B = 98,
		C = 99,
		D = 100,
		E = 101,
		F = 102,
		G = 103,
		H = 104,
		I = 105,
		J = 106,
		K = 107,
		L = 108,
		M = 109,
		N = 110,
		O = 111,
		P = 112,
		Q = 113,
		R = 114,
		S = 115,
		T = 116,
		U = 117,
		V = 118,
		W = 119,
		X = 120,
		Y = 121,
		Z = 122,
		Delete = 127,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Insert = 277,
		Home = 278,
		End = 279,
		F1 = 282,
		F2 = 283,
		F3 = 284,
		RightShift = 303,
		LeftShift = 304
	}
}
