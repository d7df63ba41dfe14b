// Stand-in for the game engine's SystemInfo (headless; see README).
using System;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel { get { return "Headless"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}
}
