// Stand-in for UnityEngine.Mathf: float math helpers.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public const float Epsilon = 1.401298E-45f;

		public static float Abs(float _f) { return Math.Abs(_f); }
		public static int Abs(int _v) { return Math.Abs(_v); }
		public static float Max(float _a, float _b) { return _a > _b ? _a : _b; }
		public static int Max(int _a, int _b) { return _a > _b ? _a : _b; }
		public static float Min(float _a, float _b) { return _a < _b ? _a : _b; }
		public static int Min(int _a, int _b) { return _a < _b ? _a : _b; }
		public static float Pow(float _f, float _p) { return (float)Math.Pow(_f, _p); }
		public static float Sin(float _f) { return (float)Math.Sin(_f); }
		public static float Cos(float _f) { return (float)Math.Cos(_f); }
		public static float Ceil(float _f) { return (float)Math.Ceiling(_f); }
		public static float Floor(float _f) { return (float)Math.Floor(_f); }
		public static float Round(float _f) { return (float)Math.Round(_f); }
		public static int CeilToInt(float _f) { return (int)Math.Ceiling(_f); }
		public static int FloorToInt(float _f) { return (int)Math.Floor(_f); }
		// Unity 与 Math.Round 一样取最近偶数
		public static int RoundToInt(float _f) { return (int)Math.Round(_f); }

		public static float Clamp(float _v, float _min, float _max) { return _v < _min ? _min : (_v > _max ? _max : _v); }
		public static int Clamp(int _v, int _min, int _max) { return _v < _min ? _min : (_v > _max ? _max : _v); }
		public static float Clamp01(float _v) { return Clamp(_v, 0f, 1f); }

		public static float Lerp(float _a, float _b, float _t) { return _a + (_b - _a) * Clamp01(_t); }

		public static bool Approximately(float _a, float _b)
		{
			return Math.Abs(_b - _a) < Math.Max(1E-06f * Math.Max(Math.Abs(_a), Math.Abs(_b)), Epsilon * 8f);
		}
	}
}
