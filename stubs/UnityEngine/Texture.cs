// Stand-in for UnityEngine.Texture: an image with no pixels.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}
}
