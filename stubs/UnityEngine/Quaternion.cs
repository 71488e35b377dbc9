// Stand-in for UnityEngine.Quaternion: rotations with Unity's Euler order (Z, then X, then Y).
using System;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float _x, float _y, float _z, float _w) { x = _x; y = _y; z = _z; w = _w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion AngleAxis(float _angle, Vector3 _axis)
		{
			Vector3 tN = _axis.normalized;
			double tHalf = _angle * Mathf.Deg2Rad * 0.5;
			float tS = (float)Math.Sin(tHalf);
			return new Quaternion(tN.x * tS, tN.y * tS, tN.z * tS, (float)Math.Cos(tHalf));
		}

		public static Quaternion Euler(float _x, float _y, float _z)
		{
			return AngleAxis(_y, Vector3.up) * AngleAxis(_x, Vector3.right) * AngleAxis(_z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 _euler) { return Euler(_euler.x, _euler.y, _euler.z); }

		public Vector3 eulerAngles
		{
			get
			{
				float m02 = 2f * (x * z + w * y), m22 = 1f - 2f * (x * x + y * y);
				float m10 = 2f * (x * y + w * z), m11 = 1f - 2f * (x * x + z * z);
				float m12 = 2f * (y * z - w * x);
				float tSx = Mathf.Clamp(-m12, -1f, 1f);
				float tX = (float)Math.Asin(tSx), tY, tZ;
				if (Math.Abs(tSx) < 0.99999f)
				{
					tY = (float)Math.Atan2(m02, m22);
					tZ = (float)Math.Atan2(m10, m11);
				}
				else
				{
					float m00 = 1f - 2f * (y * y + z * z), m20 = 2f * (x * z - w * y);
					tY = (float)Math.Atan2(-m20, m00);
					tZ = 0f;
				}
				return new Vector3(Wrap(tX * Mathf.Rad2Deg), Wrap(tY * Mathf.Rad2Deg), Wrap(tZ * Mathf.Rad2Deg));
			}
			set { this = Euler(value); }
		}

		static float Wrap(float _deg)
		{
			_deg %= 360f;
			return _deg < 0f ? _deg + 360f : _deg;
		}

		public static Quaternion Inverse(Quaternion _q) { return new Quaternion(-_q.x, -_q.y, -_q.z, _q.w); }

		public static float Dot(Quaternion _a, Quaternion _b) { return _a.x * _b.x + _a.y * _b.y + _a.z * _b.z + _a.w * _b.w; }

		public static Quaternion LookRotation(Vector3 _forward) { return LookRotation(_forward, Vector3.up); }

		public static Quaternion LookRotation(Vector3 _forward, Vector3 _up)
		{
			Vector3 tZ = _forward.normalized;
			// A zero forward gives identity, as in Unity, but without the message Unity logs.
			if (tZ == Vector3.zero) return identity;
			Vector3 tX = Vector3.Cross(_up, tZ).normalized;
			if (tX == Vector3.zero) tX = Vector3.Cross(Vector3.right, tZ).normalized;
			Vector3 tY = Vector3.Cross(tZ, tX);
			// 列为 tX, tY, tZ 的旋转矩阵转四元数
			float tTrace = tX.x + tY.y + tZ.z;
			if (tTrace > 0f)
			{
				float s = (float)Math.Sqrt(tTrace + 1f) * 2f;
				return new Quaternion((tY.z - tZ.y) / s, (tZ.x - tX.z) / s, (tX.y - tY.x) / s, 0.25f * s);
			}
			if (tX.x > tY.y && tX.x > tZ.z)
			{
				float s = (float)Math.Sqrt(1f + tX.x - tY.y - tZ.z) * 2f;
				return new Quaternion(0.25f * s, (tY.x + tX.y) / s, (tZ.x + tX.z) / s, (tY.z - tZ.y) / s);
			}
			if (tY.y > tZ.z)
			{
				float s = (float)Math.Sqrt(1f + tY.y - tX.x - tZ.z) * 2f;
				return new Quaternion((tY.x + tX.y) / s, 0.25f * s, (tZ.y + tY.z) / s, (tZ.x - tX.z) / s);
			}
			float s2 = (float)Math.Sqrt(1f + tZ.z - tX.x - tY.y) * 2f;
			return new Quaternion((tZ.x + tX.z) / s2, (tZ.y + tY.z) / s2, 0.25f * s2, (tX.y - tY.x) / s2);
		}

		public static Quaternion Slerp(Quaternion _a, Quaternion _b, float _t)
		{
			_t = Mathf.Clamp01(_t);
			float tDot = Dot(_a, _b);
			if (tDot < 0f) { _b = new Quaternion(-_b.x, -_b.y, -_b.z, -_b.w); tDot = -tDot; }
			float tA = 1f - _t, tB = _t;
			if (tDot < 0.9995f)
			{
				double tTheta = Math.Acos(tDot), tSin = Math.Sin(tTheta);
				tA = (float)(Math.Sin((1f - _t) * tTheta) / tSin);
				tB = (float)(Math.Sin(_t * tTheta) / tSin);
			}
			Quaternion q = new Quaternion(_a.x * tA + _b.x * tB, _a.y * tA + _b.y * tB, _a.z * tA + _b.z * tB, _a.w * tA + _b.w * tB);
			float tLen = (float)Math.Sqrt(Dot(q, q));
			return new Quaternion(q.x / tLen, q.y / tLen, q.z / tLen, q.w / tLen);
		}

		public static Quaternion operator *(Quaternion _a, Quaternion _b)
		{
			return new Quaternion(
				_a.w * _b.x + _a.x * _b.w + _a.y * _b.z - _a.z * _b.y,
				_a.w * _b.y + _a.y * _b.w + _a.z * _b.x - _a.x * _b.z,
				_a.w * _b.z + _a.z * _b.w + _a.x * _b.y - _a.y * _b.x,
				_a.w * _b.w - _a.x * _b.x - _a.y * _b.y - _a.z * _b.z);
		}

		public static Vector3 operator *(Quaternion _q, Vector3 _v)
		{
			// v' = v + 2w(q×v) + 2q×(q×v)
			Vector3 tQ = new Vector3(_q.x, _q.y, _q.z);
			Vector3 tT = Vector3.Cross(tQ, _v) * 2f;
			return _v + tT * _q.w + Vector3.Cross(tQ, tT);
		}

		public static bool operator ==(Quaternion _a, Quaternion _b) { return Dot(_a, _b) > 0.999999f; }
		public static bool operator !=(Quaternion _a, Quaternion _b) { return !(_a == _b); }

		/// <summary>
		/// Equals uses the approximate ==, so two nearly equal rotations are Equal here yet can
		/// have different hash codes; Unity's Equals compares the four components exactly.
		/// </summary>
		public override bool Equals(object _other) { return _other is Quaternion && this == (Quaternion)_other; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}
}
