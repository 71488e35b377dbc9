// Stand-in for UnityEngine.Matrix4x4: a 4x4 transform matrix, such as a mesh's bind pose (nothing is drawn, so it holds no values).
namespace UnityEngine
{
	public struct Matrix4x4
	{
	}
}
