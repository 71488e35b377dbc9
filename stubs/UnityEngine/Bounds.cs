// Stand-in for UnityEngine.Bounds: an axis-aligned box.
namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 _center, Vector3 _size) { center = _center; extents = _size * 0.5f; }

		public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public void SetMinMax(Vector3 _min, Vector3 _max)
		{
			extents = (_max - _min) * 0.5f;
			center = _min + extents;
		}

		public void Encapsulate(Vector3 _point)
		{
			Vector3 tMin = min, tMax = max;
			SetMinMax(new Vector3(Mathf.Min(tMin.x, _point.x), Mathf.Min(tMin.y, _point.y), Mathf.Min(tMin.z, _point.z)),
				new Vector3(Mathf.Max(tMax.x, _point.x), Mathf.Max(tMax.y, _point.y), Mathf.Max(tMax.z, _point.z)));
		}

		public void Encapsulate(Bounds _bounds)
		{
			Encapsulate(_bounds.min);
			Encapsulate(_bounds.max);
		}
	}
}
