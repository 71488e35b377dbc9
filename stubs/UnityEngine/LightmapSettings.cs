// Stand-in for UnityEngine.LightmapSettings: holds the scene's lightmaps.
namespace UnityEngine
{
	public class LightmapSettings : Object
	{
		public static LightmapData[] lightmaps = new LightmapData[0];
	}
}
