// Stand-in for the game engine's Input (headless; see README).
using System.Collections.Generic;

namespace UnityEngine
{
	// The host feeds it (PressKey); a change fed between two frames is what the next EngineLoop.RunFrame sees.
	public static class Input
	{
		const int kMouseBase = 1000;

		static readonly HashSet<int> s_Held = new HashSet<int>();
		static readonly HashSet<int> s_Down = new HashSet<int>();
		static readonly HashSet<int> s_Up = new HashSet<int>();
		static readonly List<KeyValuePair<int, bool>> s_Pending = new List<KeyValuePair<int, bool>>();
		static readonly List<int> s_ReleaseNext = new List<int>();
		static Touch[] s_Touches = new Touch[0];

		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains((int)key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains((int)key); }

		// By the engine's key name: "a", "4", "escape", "return", "space", ...
		public static bool GetKeyDown(string name) { return s_Down.Contains(CodeOf(name)); }

		public static bool GetMouseButton(int button) { return s_Held.Contains(kMouseBase + button); }
		public static bool GetMouseButtonDown(int button) { return s_Down.Contains(kMouseBase + button); }
		public static bool GetMouseButtonUp(int button) { return s_Up.Contains(kMouseBase + button); }

		public static bool anyKey { get { return s_Held.Count > 0; } }

		/// <summary>
		/// Nothing in the class ever sets this, so it always stays at the origin, unlike Unity,
		/// where it follows the mouse pointer.
		/// </summary>
		public static Vector3 mousePosition { get; private set; }

		public static IMECompositionMode imeCompositionMode { get; set; }

		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }

		// ---- host feed ----

		public static void PressKey(string name) { Press(CodeOf(name)); }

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
				// An unknown key name gives -1, which no held or pressed set ever holds, so
				// GetKeyDown(string) just returns false for it, unlike Unity, which throws an
				// ArgumentException.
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
		}
	}
}
