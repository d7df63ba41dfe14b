// Stand-in for the game engine's Debug (headless; see README).
using System;

namespace UnityEngine
{
	// Messages go to the console (errors to standard error) and to Application.logMessageReceived.
	public static class Debug
	{
		/// <summary>
		/// Always false in this stub, whereas Unity gives true in the editor and in development
		/// builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }

		public static void Log(object message) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }

		public static void LogException(Exception exception)
		{
			string text = exception.GetType().FullName + ": " + exception.Message;
			Console.Error.WriteLine(text + Environment.NewLine + exception.StackTrace);
			Application.ReportLog(text, exception.StackTrace ?? string.Empty, LogType.Exception);
		}

		static void Write(LogType type, object message)
		{
			string text = message != null ? message.ToString() : "Null";
			if (type == LogType.Log) Console.Out.WriteLine(text);
			else Console.Error.WriteLine((type == LogType.Warning ? "Warning: " : "Error: ") + text);
			Application.ReportLog(text, string.Empty, type);
		}
	}
}
