// Stand-in for the Unity engine: Time and Screen, advanced and sized by EngineHost.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			deltaTime = dt;
			time += dt;
		}

		internal static void Reset()
		{
			time = deltaTime = 0f;
			frameCount = 0;
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;

		/// <summary>
		/// The full flag is ignored here, unlike Unity, which sets full-screen mode from it.
		/// </summary>
		public static void SetResolution(int w, int h, bool full)
		{
			width = w;
			height = h;
		}
	}
}
