// Stand-in for the Java class com.unity3d.player.UnityPlayer: gives the running activity.
namespace com.unity3d.player
{
	public class UnityPlayer
	{
		/// <summary>
		/// A new object here, not the running Android activity.
		/// </summary>
		public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();
	}
}
