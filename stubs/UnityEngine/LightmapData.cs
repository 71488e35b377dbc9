// Stand-in for UnityEngine.LightmapData.
namespace UnityEngine
{
	public class LightmapData
	{
		public Texture2D lightmapFar;
	}
}
