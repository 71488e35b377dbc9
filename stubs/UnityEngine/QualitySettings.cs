// Stand-in for UnityEngine.QualitySettings.
namespace UnityEngine
{
	public class QualitySettings : Object
	{
		public static int antiAliasing;
	}
}
