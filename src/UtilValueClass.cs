/*
 * Holds the stage and arena entries picked before a battle in static fields, shared by every
 * caller, and hands them out later. The Get...Value methods wrap one map entry with tLevel in a
 * new Value, and the PvP getters return their field as it stands. GetNexByLevels reads tLevel and
 * tCity or tBlock, so those must be set before it is called.
 */
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//选关后要带进阵容与战斗结算的数据
	public class UtilValueClass
	{
		//阵容的类型, 与 UWinTeam.fightType 一致
		public enum ValueEnum { City = 1, Block = 2, PVPSys = 3, PVPUser = 4, PVPRevenge = 5, ShiLianTa = 6 }

		public class Value
		{
			public RDMap.Block vBlock;
			public RDMap.City vCity;
			public RDMap.Shilianta vShilianta;
			public RDMap.Levels vLevel;
		}

		public static RDMap.Block tBlock;
		public static RDMap.City tCity;
		public static RDMap.Shilianta tShilianta;
		public static RDMap.Levels tLevel;
		public static RDPVPSys.RDPVPSysItem tPVPSys;
		public static RDPVPUser.RDPVPUserItem tPVPUser;
		public static RDPVPRecord.RDPVPRecordItem tPVPRevenge;

		public static Value GetBlockValue()
		{
			return new Value { vBlock = tBlock, vLevel = tLevel };
		}

		public static Value GetCityValue()
		{
			return new Value { vCity = tCity, vLevel = tLevel };
		}

		public static Value GetShiliantaValue()
		{
			return new Value { vShilianta = tShilianta, vLevel = tLevel };
		}

		public static RDPVPSys.RDPVPSysItem GetPVPSys()
		{
			return tPVPSys;
		}

		public static RDPVPUser.RDPVPUserItem GetPVPUser()
		{
			return tPVPUser;
		}

		public static RDPVPRecord.RDPVPRecordItem GetPVPRevenge()
		{
			return tPVPRevenge;
		}

		//当前关卡的下一关id, 没有为0. _style: 1 城市, 2 世界地图的区块(同难度)
		public static int GetNexByLevels(int _style)
		{
			List<int> tIdList = null;
			// A _style other than 1 or 2 leaves the list null, so the result is 0.
			if (_style == (int)ValueEnum.City) {
				tIdList = tCity.levelsIDList;
			} else if (_style == (int)ValueEnum.Block) {
				// The block's list is picked by the current level's difficulty. Any other
				// difficulty leaves it null and gives 0.
				switch (tLevel.dregree) {
				case RDMap.LevelsDegress.Normal:
					tIdList = tBlock.levelsNorDic;
					break;
				case RDMap.LevelsDegress.Hard:
					tIdList = tBlock.levelsHardDic;
					break;
				case RDMap.LevelsDegress.Hell:
					tIdList = tBlock.levelsHellDic;
					break;
				}
			}
			if (tIdList == null) {
				return 0;
			}
			int tIdx = tIdList.IndexOf(tLevel.id);
			// Example: with the list [101, 102, 103], id 102 is at index 1 and gives 103. Id 103
			// is at index 2, and 3 >= 3 gives 0. An id not in the list gives -1 and also 0.
			if (tIdx < 0 || tIdx + 1 >= tIdList.Count) {
				return 0;
			}
			return tIdList[tIdx + 1];
		}
	}
}
