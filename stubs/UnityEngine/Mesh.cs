// Stand-in for UnityEngine.Mesh: keeps its sub-mesh count and bind poses (there is no geometry).
namespace UnityEngine
{
	public class Mesh : Object
	{
		public int subMeshCount = 1;
		public Matrix4x4[] bindposes = new Matrix4x4[0];

		public void CombineMeshes(CombineInstance[] _combine, bool _mergeSubMeshes, bool _useMatrices)
		{
			subMeshCount = _mergeSubMeshes || _combine.Length == 0 ? 1 : _combine.Length;
		}
	}
}
