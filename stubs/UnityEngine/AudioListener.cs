// Stand-in for UnityEngine.AudioListener: hears nothing.
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
	}
}
