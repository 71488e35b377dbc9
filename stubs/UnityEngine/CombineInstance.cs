// Stand-in for UnityEngine.CombineInstance.
namespace UnityEngine
{
	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public int subMeshIndex { get; set; }
	}
}
