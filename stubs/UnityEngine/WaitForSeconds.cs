// Stands in for UnityEngine.WaitForSeconds: a coroutine waits this many seconds of scaled simulated time.
namespace UnityEngine
{
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;

		public WaitForSeconds(float _seconds) { mSeconds = _seconds; }
	}
}
