// Stand-in for the game engine's Input (headless; see README).
using System.Collections.Generic;

namespace UnityEngine
{
	// The host feeds it (SetKey, PressKey, SetMouseButton, ClickMouseButton, SetMousePosition, SetTouches,
	// TypeText); a change fed between two frames is what the next EngineLoop.RunFrame sees.
	public static class Input
	{
		const int kMouseBase = 1000;

		static readonly HashSet<int> s_Held = new HashSet<int>();
		static readonly HashSet<int> s_Down = new HashSet<int>();
		static readonly HashSet<int> s_Up = new HashSet<int>();
		static readonly List<KeyValuePair<int, bool>> s_Pending = new List<KeyValuePair<int, bool>>();
		static readonly List<int> s_ReleaseNext = new List<int>();
		static string s_PendingText = string.Empty;
		static string s_InputString = string.Empty;
		static Touch[] s_Touches = new Touch[0];

		public static bool GetKey(KeyCode key) { return s_Held.Contains((int)key); }
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains((int)key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains((int)key); }

		// By the engine's key name: "a", "4", "escape", "return", "space", ...
		public static bool GetKey(string name) { return s_Held.Contains(CodeOf(name)); }
		public static bool GetKeyDown(string name) { return s_Down.Contains(CodeOf(name)); }
		public static bool GetKeyUp(string name) { return s_Up.Contains(CodeOf(name)); }

		public static bool GetMouseButton(int button) { return s_Held.Contains(kMouseBase + button); }
		public static bool GetMouseButtonDown(int button) { return s_Down.Contains(kMouseBase + button); }
		public static bool GetMouseButtonUp(int button) { return s_Up.Contains(kMouseBase + button); }

		public static bool anyKey { get { return s_Held.Count > 0; } }
		public static bool anyKeyDown { get { return s_Down.Count > 0; } }

		public static Vector3 mousePosition { get; private set; }

		// The text typed during this frame.
		public static string inputString { get { return s_InputString; } }

		public static IMECompositionMode imeCompositionMode { get; set; }

		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }

		// ---- host feed ----

		// Holds (down) or releases a key from the next frame on.
		public static void SetKey(KeyCode key, bool down) { s_Pending.Add(new KeyValuePair<int, bool>((int)key, down)); }

		// The key goes down in the next frame and up in the frame after.
		public static void PressKey(KeyCode key) { Press((int)key); }

		public static void SetKey(string name, bool down) { s_Pending.Add(new KeyValuePair<int, bool>(CodeOf(name), down)); }
		public static void PressKey(string name) { Press(CodeOf(name)); }

		public static void SetMouseButton(int button, bool down) { s_Pending.Add(new KeyValuePair<int, bool>(kMouseBase + button, down)); }

		// The button goes down in the next frame and up in the frame after.
		public static void ClickMouseButton(int button) { Press(kMouseBase + button); }

		public static void SetMousePosition(Vector3 position) { mousePosition = position; }

		// The touches the next frames report, until set again.
		public static void SetTouches(params Touch[] touches) { s_Touches = touches != null ? (Touch[])touches.Clone() : new Touch[0]; }

		// Text that inputString reports in the next frame.
		public static void TypeText(string text) { s_PendingText += text; }

		// The engine's key codes are the characters' codes for letters, digits and the keys below.
		static int CodeOf(string name)
		{
			string n = (name ?? string.Empty).ToLowerInvariant();
			if (n.Length == 1) return n[0];
			switch (n)
			{
				case "backspace": return 8;
				case "tab": return 9;
				case "return": return 13;
				case "escape": return 27;
				case "space": return 32;
				default: return -1;
			}
		}

		static void Press(int code)
		{
			s_Pending.Add(new KeyValuePair<int, bool>(code, true));
			s_ReleaseNext.Add(code);
		}

		internal static void BeginFrame()
		{
			s_Down.Clear();
			s_Up.Clear();
			foreach (int code in s_ReleaseNext.ToArray())
			{
				bool pressedNow = s_Pending.Exists(p => p.Key == code && p.Value);
				if (pressedNow) continue;
				s_ReleaseNext.Remove(code);
				if (s_Held.Remove(code)) s_Up.Add(code);
			}
			foreach (KeyValuePair<int, bool> p in s_Pending)
			{
				if (p.Value)
				{
					if (s_Held.Add(p.Key)) s_Down.Add(p.Key);
				}
				else if (s_Held.Remove(p.Key))
				{
					s_Up.Add(p.Key);
				}
			}
			s_Pending.Clear();
			s_InputString = s_PendingText;
			s_PendingText = string.Empty;
		}
	}
}
