/*
 * Fixed display names for game terms shared by UI text. NAME_COIN and NAME_GALLEON_COINS hold the
 * same string.
 */
namespace mivitia.VeldeTor
{
	//文本中通用的名词
	public class CommonDefine
	{
		public const string NAME_PARTNER = "式神";
		public const string NAME_GUARDIAN = "守护者";
		public const string NAME_LEADER = "领袖";
		public const string NAME_COIN = "铜币";
		public const string NAME_GOD_STONE = "幻神石";
		public const string NAME_GALLEON_COINS = "铜币";
		public const string NAME_ACT_FUND = "成长基金";
		public const string NAME_CALL_BLEMSSED = "召唤";
		public const string NAME_BUILDING_OPERATION_MONEY = "招财猫";
		public const string NAME_BUILDING_TREASURESHIP = "藏宝船";
		public const string NAME_BUILDING_REDORE = "红石矿脉";
		public const string NAME_BUILDING_DUNGEON = "地下城";
	}
}
