/*
 * Static lookup of per-level VIP privileges and gift boxes from config_vip. Each row fills both a
 * VIPInfo and a VIPBox in one pass, and both are keyed by the row's lv. The table is read on the
 * first GetVIPInfo or GetVIPBox call. A level with no row is logged and returns null, so callers
 * must check for null.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace mivitia.VeldeTor
{
	//VIP 各级特权与礼包, 读 config_vip (一行一级, 从0级起)
	public class RDVIP
	{
		public class VIPInfo
		{
			public int openGold;			//达到该级需累计充值
			public int powerNum;
			public int zhaocaimaoNum;
			public int blockNum;
			public int activityCityNum;
			public int pubNum;
			public float gemAddSpeed;		//比例, 0.1 = 10%
			public int gemMax;
			public float goldAddSpeed;
			public int goldMax;
			public int yushentanUpdateNum;
			public int yushoubaoxiangBuyNum;
			public int waterBuyNum;
		}

		public class VIPBox
		{
			public string content;			//"id,数量;id,数量"
			public int originalPrice;
			public int price;
		}

		/// <summary>
		/// Null until the first lookup; its being non-null is what marks the table as loaded.
		/// </summary>
		private static Dictionary<int, VIPInfo> mInfoDic;
		/// <summary>
		/// Always created and filled together with mInfoDic, so it holds the same set of levels.
		/// </summary>
		private static Dictionary<int, VIPBox> mBoxDic;

		public static VIPInfo GetVIPInfo(int _lv)
		{
			InitAll();
			// Levels outside the table, such as one above the highest row, get null rather than
			// the nearest level.
			if (mInfoDic.ContainsKey(_lv)) return mInfoDic[_lv];
			UtilG.Log("数据库 VIP数据异常 GetVIPInfo lv = " + _lv);
			return null;
		}

		public static VIPBox GetVIPBox(int _lv)
		{
			InitAll();
			if (mBoxDic.ContainsKey(_lv)) return mBoxDic[_lv];
			UtilG.Log("数据库 VIP数据异常 GetVIPBox lv = " + _lv);
			return null;
		}

		private static void InitAll()
		{
			// mInfoDic is assigned before any row is read, so later calls never query again.
			if (mInfoDic != null) return;
			mInfoDic = new Dictionary<int, VIPInfo>();
			mBoxDic = new Dictionary<int, VIPBox>();
			SqliteDataReader tReader = DbAccessCommon.Instance().ExecuteQuery("SELECT * FROM config_vip");
			while (tReader.Read())
			{
				int tLv = UtilG.ConvertToInt32(tReader["lv"]);
				VIPInfo tInfo = new VIPInfo();
				tInfo.openGold = UtilG.ConvertToInt32(tReader["openGold"]);
				tInfo.powerNum = UtilG.ConvertToInt32(tReader["powerNum"]);
				tInfo.zhaocaimaoNum = UtilG.ConvertToInt32(tReader["zhaocaimaoNum"]);
				tInfo.blockNum = UtilG.ConvertToInt32(tReader["blockNum"]);
				tInfo.activityCityNum = UtilG.ConvertToInt32(tReader["activityCityNum"]);
				tInfo.pubNum = UtilG.ConvertToInt32(tReader["pubNum"]);
				tInfo.gemAddSpeed = UtilG.ConvertToFloat(tReader["gemAddSpeed"]);
				tInfo.gemMax = UtilG.ConvertToInt32(tReader["gemMax"]);
				tInfo.goldAddSpeed = UtilG.ConvertToFloat(tReader["goldAddSpeed"]);
				tInfo.goldMax = UtilG.ConvertToInt32(tReader["goldMax"]);
				tInfo.yushentanUpdateNum = UtilG.ConvertToInt32(tReader["yushentanUpdateNum"]);
				tInfo.yushoubaoxiangBuyNum = UtilG.ConvertToInt32(tReader["yushoubaoxiangBuyNum"]);
				tInfo.waterBuyNum = UtilG.ConvertToInt32(tReader["waterBuyNum"]);
				// Keyed by lv, not by row order; a repeated lv keeps the last row.
				mInfoDic[tLv] = tInfo;
				VIPBox tBox = new VIPBox();
				tBox.content = UtilG.ConvertToString(tReader["content"]);
				tBox.originalPrice = UtilG.ConvertToInt32(tReader["originalPrice"]);
				tBox.price = UtilG.ConvertToInt32(tReader["price"]);
				// The box shares the row's lv key, so each level has at most one box.
				mBoxDic[tLv] = tBox;
			}
			tReader.Close();
		}
	}
}
