// Stand-in for UnityEngine.Collider: there is no physics; it holds its settings.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}
}
