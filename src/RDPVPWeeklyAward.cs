/*
 * Loads every weekly award row once into a static dictionary keyed by id and serves later lookups
 * from it. Each row's item and unit award strings are split into id-count pairs. These become item
 * objects, unit objects and a per-kind count map.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace mivitia.VeldeTor
{
	//竞技场每周段位奖励 (表 config_pvp_weekly_award), id 1 为最高段位
	public class RDPVPWeeklyAward
	{
		private static Dictionary<int, RDPVPWeeklyAwardItem> dbDic;

		public static Dictionary<int, RDPVPWeeklyAwardItem> GetAll()
		{
			// The first call fills the cache; rows added to the table afterwards are not seen.
			if (dbDic != null) return dbDic;
			dbDic = new Dictionary<int, RDPVPWeeklyAwardItem>();
			SqliteDataReader tReader = DbAccessCommon.Instance().ExecuteQuery("SELECT * FROM config_pvp_weekly_award WHERE id > 0 ORDER BY id");
			while (tReader.Read())
			{
				RDPVPWeeklyAwardItem tItem = new RDPVPWeeklyAwardItem();
				tItem.id = UtilG.ConvertToInt32(tReader["id"]);
				tItem.name = UtilG.ConvertToString(tReader["name"]);
				tItem.titleId = UtilG.ConvertToInt32(tReader["titleId"]);
				tItem.lv = UtilG.ConvertToInt32(tReader["lv"]);
				tItem.star = UtilG.ConvertToInt32(tReader["star"]);
				tItem.ranking = UtilG.ConvertToString(tReader["ranking"]);
				tItem.point = UtilG.ConvertToString(tReader["point"]);
				tItem.awardMnyValue = UtilG.ConvertToInt32(tReader["awardMny"]);
				foreach (int[] tPair in SplitPairs(UtilG.ConvertToString(tReader["awardItem"])))
				{
					DNetItem tNet = new DNetItem();
					tNet.id = tPair[0];
					tNet.count = tPair[1];
					tItem.awardItemList.Add(RD.Create<RDItem>(tNet));
				}
				foreach (int[] tPair in SplitPairs(UtilG.ConvertToString(tReader["awardUnit"])))
				{
					// A kind id listed twice adds its unit twice, while the count map keeps the
					// last count.
					tItem.awardUnitList.Add(RDUnit.GetBaseByKindId(tPair[0]));
					tItem.awardUnitCountList[tPair[0]] = tPair[1];
				}
				dbDic.Add(tItem.id, tItem);
			}
			tReader.Close();
			return dbDic;
		}

		public static RDPVPWeeklyAwardItem GetById(int _id)
		{
			RDPVPWeeklyAwardItem tItem;
			// Returns null for an id with no row.
			GetAll().TryGetValue(_id, out tItem);
			return tItem;
		}

		//"id,num;id,num"
		private static List<int[]> SplitPairs(string _str)
		{
			List<int[]> tList = new List<int[]>();
			// Null or empty input gives an empty list. Otherwise each segment must hold an id and
			// a count separated by a comma: "101,2;205,1" gives [101,2] and [205,1].
			if (string.IsNullOrEmpty(_str)) return tList;
			foreach (string tOne in _str.Split(';'))
			{
				string[] tArr = tOne.Split(',');
				tList.Add(new int[] { UtilG.ConvertToInt32(tArr[0]), UtilG.ConvertToInt32(tArr[1]) });
			}
			return tList;
		}

		public class RDPVPWeeklyAwardItem
		{
			public int id;
			public string name;				//段位名
			public int titleId;				//勋章 1-6
			public int lv;
			public int star;
			public string ranking;			//需要的名次, 空为不限
			public string point;			//需要的积分
			public int awardMnyValue;
			public List<RDItem> awardItemList = new List<RDItem>();
			public List<RDUnit> awardUnitList = new List<RDUnit>();
			public Dictionary<int, int> awardUnitCountList = new Dictionary<int, int>();	//kindId -> 数量
		}
	}
}
