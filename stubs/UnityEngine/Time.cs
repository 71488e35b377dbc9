// Stands in for UnityEngine.Time: a simulated clock advanced by Engine.Frame.
namespace UnityEngine
{
	public sealed class Time
	{
		internal static float sTime, sDeltaTime, sUnscaledDeltaTime, sRealtime;
		internal static int sFrameCount;
		static float sTimeScale = 1f;

		public static float time { get { return sTime; } }
		public static float deltaTime { get { return sDeltaTime; } }
		public static float unscaledDeltaTime { get { return sUnscaledDeltaTime; } }
		public static float realtimeSinceStartup { get { return sRealtime; } }
		public static int frameCount { get { return sFrameCount; } }
		public static float timeScale { get { return sTimeScale; } set { sTimeScale = value < 0f ? 0f : value; } }

		internal static void Advance(float _seconds)
		{
			sFrameCount++;
			sUnscaledDeltaTime = _seconds;
			sRealtime += _seconds;
			// deltaTime is not capped here, while Unity limits it to Time.maximumDeltaTime.
			sDeltaTime = _seconds * sTimeScale;
			sTime += sDeltaTime;
		}

		internal static void Reset()
		{
			sTime = sDeltaTime = sUnscaledDeltaTime = sRealtime = 0f;
			sFrameCount = 0;
			sTimeScale = 1f;
		}
	}
}
