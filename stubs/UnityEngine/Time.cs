// Stand-in for the game engine's Time (headless; see README).
namespace UnityEngine
{
	// EngineLoop.RunFrame advances it by the host's frame time.
	public static class Time
	{
		static float s_TimeScale = 1f;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}

		internal static void BeginFrame(float hostDeltaTime)
		{
			if (hostDeltaTime < 0f) hostDeltaTime = 0f;
			frameCount++;
			deltaTime = hostDeltaTime * s_TimeScale;
			time += deltaTime;
		}
	}
}
