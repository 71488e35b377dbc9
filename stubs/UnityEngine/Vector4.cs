// Stand-in for UnityEngine.Vector4: a plain 4D vector.
namespace UnityEngine
{
	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float _x, float _y, float _z, float _w) { x = _x; y = _y; z = _z; w = _w; }

		/// <summary>
		/// Components are compared exactly here, while Unity's == allows a tiny difference.
		/// </summary>
		public static bool operator ==(Vector4 _a, Vector4 _b) { return _a.x == _b.x && _a.y == _b.y && _a.z == _b.z && _a.w == _b.w; }
		public static bool operator !=(Vector4 _a, Vector4 _b) { return !(_a == _b); }

		public override bool Equals(object _other) { return _other is Vector4 && this == (Vector4)_other; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}
}
