// Stands in for UnityEngine.Space: the frame a Transform rotates or moves in.
namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1,
	}
}
