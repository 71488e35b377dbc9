// Stand-in for UnityEngine.Motion.
namespace UnityEngine
{
	public class Motion : Object
	{
	}
}
