// Stand-in for UnityEngine.Mesh: keeps its sub-mesh count (there is no geometry).
namespace UnityEngine
{
	public class Mesh : Object
	{
		public int subMeshCount = 1;

		public void CombineMeshes(CombineInstance[] _combine, bool _mergeSubMeshes, bool _useMatrices)
		{
			subMeshCount = _mergeSubMeshes || _combine.Length == 0 ? 1 : _combine.Length;
		}
	}
}
