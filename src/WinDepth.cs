/*
 * Holds window depth levels; the only level defined is 10.
 */
namespace mivitia.VeldeTor
{
	//窗口层级
	public enum WinDepth
	{
		v10 = 10,
	}
}
