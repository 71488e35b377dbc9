// Stand-in for UnityEngine.Random: pseudo-random numbers with Unity's bounds.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random sRandom = new System.Random();

		// int: max 不含
		public static int Range(int _min, int _max) { return _max <= _min ? _min : sRandom.Next(_min, _max); }

		// float: min 与 max 都含
		public static float Range(float _min, float _max)
		{
			double tT = sRandom.Next(0, int.MaxValue) / (double)(int.MaxValue - 1);
			return (float)(_min + (_max - _min) * tT);
		}
	}
}
