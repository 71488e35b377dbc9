namespace mivitia.VeldeTor
{
	//Lang.Get 的分组
	public class ELang
	{
		public const int UI = 2;
	}
}
