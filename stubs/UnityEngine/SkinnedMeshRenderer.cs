// Stand-in for UnityEngine.SkinnedMeshRenderer: holds its mesh and bones.
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform[] bones = new Transform[0];
	}
}
