// Stand-in for UnityEngine.Handheld: there is no movie player, the movie ends at once.
namespace UnityEngine
{
	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string _path, Color _bgColor, FullScreenMovieControlMode _controlMode, FullScreenMovieScalingMode _scalingMode)
		{
			return true;
		}
	}
}
