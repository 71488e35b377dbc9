/*
 * Builds one task category by joining the server's progress entries with static rows from
 * config_task. The table is loaded once into a static dictionary shared by every instance, and
 * each server entry becomes a new item that combines table text with server progress.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace mivitia.VeldeTor
{
	//一类任务 (日常/挑战/荣誉): 任务表 config_task 与服务器进度组合
	public class RDTask : RD
	{
		public List<RDTaskItem> list = new List<RDTaskItem>();

		/// <summary>
		/// Static rows keyed by task id, filled once by InitAll and never modified afterwards.
		/// </summary>
		private static Dictionary<int, RDTaskItem> dbDic = new Dictionary<int, RDTaskItem>();
		/// <summary>
		/// Set only after the whole table is read, so later calls skip the query.
		/// </summary>
		private static bool mHasAll = false;

		public override void CombineNet(DNet _data)
		{
			if (_data == null) return;
			DNetTask tData = (DNetTask)_data;
			if (tData.ts == null) return;
			// Loads the table lazily on the first payload that carries entries.
			InitAll();
			foreach (DNetTask.Item tNet in tData.ts)
			{
				RDTaskItem tDb;
				// Server ids missing from the table are logged and skipped, so list can be shorter
				// than ts.
				if (!dbDic.TryGetValue(tNet.id, out tDb))
				{
					UtilG.LogWarning("RDTask 任务表没有 id = " + tNet.id);
					continue;
				}
				// A new item per entry keeps per-player num and flag off the shared cached row.
				RDTaskItem tItem = new RDTaskItem();
				tItem.id = tDb.id;
				tItem.name = tDb.name;
				tItem.desc = tDb.desc;
				tItem.max = tDb.max;
				tItem.award = tDb.award;
				tItem.num = tNet.num;
				tItem.flag = tNet.flag;
				// Entries are appended to whatever list already holds.
				list.Add(tItem);
			}
		}

		public static void InitAll()
		{
			if (mHasAll) return;
			dbDic.Clear();
			SqliteDataReader tReader = DbAccessCommon.Instance().ExecuteQuery("SELECT * FROM config_task WHERE id > 0");
			while (tReader.Read())
			{
				RDTaskItem tItem = new RDTaskItem();
				tItem.id = UtilG.ConvertToInt32(tReader["id"]);
				tItem.name = UtilG.ConvertToString(tReader["name"]);
				tItem.desc = UtilG.ConvertToString(tReader["desc"]);
				tItem.max = UtilG.ConvertToInt32(tReader["max"]);
				tItem.award = UtilG.ConvertToString(tReader["award"]);
				// A repeated id in the table overwrites the earlier row.
				dbDic[tItem.id] = tItem;
			}
			tReader.Close();
			mHasAll = true;
		}

		public class RDTaskItem
		{
			public int id;
			public string name;
			public string desc;
			public int max;			//需要完成的数量
			public string award;	//奖励, 与 mcid 同格式 "id,num;id,num"
			public int num;
			public int flag;		//0 进行中, 1 可领取, 2 已领取
		}
	}
}
