// Stand-in for UnityEngine.AnimationClip: holds its length (there are no curves).
namespace UnityEngine
{
	public class AnimationClip : Motion
	{
		/// <summary>
		/// Writable here; Unity's is read-only.
		/// </summary>
		public float length;
	}
}
