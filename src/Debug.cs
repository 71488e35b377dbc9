// The game's logging helper mivitia.t.Debug: log lines by channel.
namespace mivitia.t
{
	public class Debug
	{
		public enum Channel { Fight }

		public static void D(string _msg, bool _show, Channel _channel)
		{
			if (_show) {
				UnityEngine.Debug.Log("[" + _channel + "] " + _msg);
			}
		}
	}
}
