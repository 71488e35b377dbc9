namespace mivitia.VeldeTor
{
	//请求的 actionCode, 由 RgDataGet.SetShilianta 按它分派
	public class HttpCommand
	{
		public const int STAGE_AWARD = 1;
		public const int TOWER_RANK = 2;
		public const int MATCH_AWARD = 3;
		public const int TOWERTIPS = 11;
	}
}
