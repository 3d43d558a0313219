// Stand-in for the Unity engine's Input, KeyCode, Touch and TouchPhase: plain working code, not Unity's; the host sets the keys, mouse, axes, pad names and touches.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Return = 13,
		Space = 32,
		A = 97,
		B = 98,
		D = 100,
		F = 102,
		J = 106,
		N = 110,
		S = 115,
		W = 119,
		RightArrow = 275,
		LeftArrow = 276,
		Mouse0 = 323,
		JoystickButton0 = 330,
		JoystickButton1 = 331,
		JoystickButton2 = 332,
		JoystickButton3 = 333,
		JoystickButton6 = 336,
		JoystickButton7 = 337,
		JoystickButton8 = 338,
		JoystickButton9 = 339,
		JoystickButton10 = 340,
		JoystickButton11 = 341,
		JoystickButton12 = 342,
		JoystickButton13 = 343,
		JoystickButton14 = 344,
		JoystickButton15 = 345,
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static List<Touch> touchList = new List<Touch>();
		static string[] joystickNames = new string[0];
		static readonly HashSet<string> buttonsHeld = new HashSet<string>();
		static readonly HashSet<string> buttonsDown = new HashSet<string>();

		public static Vector3 mousePosition { get; private set; }

		public static Vector3 acceleration { get; private set; }

		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		/// <summary>
		/// A button name that was never set gives false here, and an axis never set gives 0 below;
		/// Unity throws ArgumentException for a button or axis name that is not set up in the Input
		/// Manager.
		/// </summary>
		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }

		public static float GetAxis(string axisName)
		{
			return axes.TryGetValue(axisName, out float v) ? v : 0f;
		}

		public static string[] GetJoystickNames()
		{
			return (string[])joystickNames.Clone();
		}

		public static Touch[] touches { get { return touchList.ToArray(); } }

		public static int touchCount { get { return touchList.Count; } }

		public static void SetKey(KeyCode key, bool down)
		{
			if (down && keysHeld.Add(key))
				keysDown.Add(key);
			else if (!down && keysHeld.Remove(key))
				keysUp.Add(key);
		}

		public static void SetMouseButton(int button, bool down)
		{
			SetKey(KeyCode.Mouse0 + button, down);
		}

		public static void SetMousePosition(Vector3 position)
		{
			mousePosition = position;
		}

		public static void SetButton(string buttonName, bool down)
		{
			if (down && buttonsHeld.Add(buttonName))
				buttonsDown.Add(buttonName);
			else if (!down)
				buttonsHeld.Remove(buttonName);
		}

		public static void SetAcceleration(Vector3 value)
		{
			acceleration = value;
		}

		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		public static void SetJoystickNames(params string[] names)
		{
			joystickNames = (string[])names.Clone();
		}

		public static void SetTouches(params Touch[] value)
		{
			touchList = new List<Touch>(value);
		}

		// Called by Engine.Frame at the end of every frame: "down" and "up" last one frame, ended
		// touches go and the others stand still until the host moves them.
		internal static void EndFrame()
		{
			keysDown.Clear();
			keysUp.Clear();
			buttonsDown.Clear();
			touchList.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < touchList.Count; i++)
			{
				Touch t = touchList[i];
				t.phase = TouchPhase.Stationary;
				touchList[i] = t;
			}
		}

		internal static void Reset()
		{
			keysHeld.Clear();
			buttonsHeld.Clear();
			axes.Clear();
			acceleration = Vector3.zero;
			touchList.Clear();
			joystickNames = new string[0];
			mousePosition = Vector3.zero;
			EndFrame();
		}
	}
}
