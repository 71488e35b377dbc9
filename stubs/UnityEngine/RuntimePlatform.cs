// Stand-in for UnityEngine.RuntimePlatform: the platforms the game tells apart.
namespace UnityEngine
{
	/// <summary>
	/// Values differ from Unity's, where Android is 11.
	/// </summary>
	public enum RuntimePlatform { Android, WP8Player }
}
