/*
 * Holds the id constant of the first guide text entry.
 */
namespace mivitia.VeldeTor
{
	//引导文字(Lang 第4组)的id
	public class LangTypeG
	{
		public const int ID_GUIDE1 = 1;
	}
}
