// Stand-in for the game engine's Application (headless; see README).
using System;
using System.IO;

namespace UnityEngine
{
	// The host sets the folders and the platform before the first frame; the platform defaults to a
	// desktop player.
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		static string s_DataPath = Environment.CurrentDirectory;
		static string s_PersistentDataPath;

		// Every Debug.Log* message, as the engine reports it.
		public static event LogCallback logMessageReceived;

		internal static void ReportLog(string condition, string stackTrace, LogType type)
		{
			LogCallback handler = logMessageReceived;
			if (handler != null) handler(condition, stackTrace, type);
		}

		public static string dataPath
		{
			get { return s_DataPath; }
			set { s_DataPath = value; }
		}

		// Defaults to <dataPath>/PersistentData.
		public static string persistentDataPath
		{
			get { return s_PersistentDataPath ?? Path.Combine(s_DataPath, "PersistentData"); }
			set { s_PersistentDataPath = value; }
		}

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;

		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		// Scenes are engine assets that are not here: the level is only noted.
		public static void LoadLevel(string name)
		{
			Debug.Log("LoadLevel: " + name);
		}

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		// OnApplicationQuit goes to the live behaviours; EngineLoop.QuitRequested tells the host to stop.
		public static void Quit()
		{
			if (EngineLoop.QuitRequested) return;
			EngineLoop.QuitRequested = true;
			foreach (GameObject go in EngineLoop.AllSceneObjects())
			{
				EngineLoop.SendMessageTo(go, "OnApplicationQuit", null);
			}
		}
	}
}
