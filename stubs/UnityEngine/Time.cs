// Stand-in for the Unity engine: Time, on the host's simulated clock (never the wall clock).
namespace UnityEngine
{
	public static class Time
	{
		internal static double timeField;
		internal static float deltaTimeField;
		internal static bool inFixedStep;

		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;

		public static float time
		{
			get { return (float)timeField; }
		}

		// Inside FixedUpdate this is the fixed step, as in Unity.
		public static float deltaTime
		{
			get { return inFixedStep ? fixedDeltaTime : deltaTimeField; }
		}

		public static int frameCount { get; internal set; }
	}
}
