// Stand-in for UnityEngine.AudioClip: a sound with no samples.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}
}
