// Stands in for UnityEngine.Input: the key pressed down in this frame (a key pressed through Engine.PressKey is down for one frame).
namespace UnityEngine
{
	public sealed class Input
	{
		internal static KeyCode? sPending, sDown;

		public static bool GetKeyDown(KeyCode _key) { return sDown == _key; }
	}
}
