/*
 * Loads essence definitions from the config_essence SQLite table into a static cache keyed by id,
 * and merges server essence records with them. GetById queries a single id when it is not cached
 * and stores the rows it reads. GetAll sends every positive id through GetById once, guarded by
 * hasLoad, and then returns the shared cache. CombineNet takes id and num from a DNetEssence and
 * copies the remaining fields from the cached definition.
 */
using System.Collections.Generic;
using UnityEngine;
using Mono.Data.Sqlite;

namespace mivitia.VeldeTor{
	[System.Serializable]
	public class RDEssence : RD {
		/// <summary>
		/// Maps field names to column ordinals. GetById reads the SELECT * result by position, so
		/// these numbers must match the table's column order.
		/// </summary>
		private static Dictionary<string,int> ModelEssence;
		private static Dictionary<int, RDEssence> dbDic ;
		static RDEssence(){
			var dic = new Dictionary<string, int>();
			dic.Add("id",0);
			dic.Add("name",1);
			dic.Add("desc",2);
			dic.Add("kind",3);
			dic.Add("lv",4);
			dic.Add("compCnt",5);
			dic.Add("compMny",6);
			dic.Add("toId",7);
			dic.Add("output",8);
			ModelEssence = dic;
			dbDic = new Dictionary<int, RDEssence> ();
		}
		public int id;
		public string name;
		public string desc;
		public Cf.EssenceEnum kind;
		public int lv;
		public int compCnt;
		public int compMny;
		public int toId;
		public int num;
		public string output;
		public override void CombineNet (DNet _data){
			if (_data == null) {
				return;
			}
			DNetEssence tEssence = (DNetEssence)_data;
			this.id = tEssence.id;
			this.num = tEssence.num;
			RDEssence tDBEssence = RDEssence.GetById(this.id);
			// If the id has no config row, the method returns having set only id and num, and the
			// other fields keep whatever values they had.
			if (tDBEssence == null) {
				return;
			}
			this.name = tDBEssence.name;
			this.desc = tDBEssence.desc;
			this.kind = tDBEssence.kind;
			this.lv = tDBEssence.lv;
			this.compCnt = tDBEssence.compCnt;
			this.compMny = tDBEssence.compMny;
			this.toId = tDBEssence.toId;
			this.output = tDBEssence.output;
		}
		public static bool hasLoad = false;

		public static Dictionary<int, RDEssence> GetAll ()
		{
			// Once hasLoad is true, later calls return the cache without querying, so rows added
			// to the table afterwards can only be reached through GetById.
			if (RDEssence.hasLoad == false) {
				string sql = "SELECT id FROM config_essence WHERE id  > 0";
				SqliteDataReader reader = DbAccessCommon.Instance().ExecuteQuery(sql);
				while(reader.Read()) {
					int _id=UtilG.ConvertToInt32(reader["id"]);
					RDEssence.GetById(_id);
				}
				reader.Close ();
				RDEssence.hasLoad = true;
			}
			return RDEssence.dbDic;
		}

		public static RDEssence GetById(int id){
			// A query that finds no row caches nothing, so every later call for that id queries
			// again and logs the warning again.
			if (!RDEssence.dbDic.ContainsKey(id)) {
				string sql = "SELECT * FROM config_essence WHERE id =" + id;
				SqliteDataReader reader = DbAccessCommon.Instance().ExecuteQuery(sql);
				while(reader.Read()) {
					RDEssence tRDEssence = new RDEssence();
					tRDEssence.id = UtilG.ConvertToInt32(reader[RDEssence.ModelEssence["id"]]);
					tRDEssence.name = UtilG.ConvertToString(reader[RDEssence.ModelEssence["name"]]);
					tRDEssence.desc = UtilG.ConvertToString(reader[RDEssence.ModelEssence["desc"]]);
					tRDEssence.kind = (Cf.EssenceEnum)UtilG.ConvertToInt32(reader[RDEssence.ModelEssence["kind"]]);
					tRDEssence.lv = UtilG.ConvertToInt32(reader[RDEssence.ModelEssence["lv"]]);
					tRDEssence.compCnt = UtilG.ConvertToInt32(reader[RDEssence.ModelEssence["compCnt"]]);
					tRDEssence.compMny = UtilG.ConvertToInt32(reader[RDEssence.ModelEssence["compMny"]]);
					tRDEssence.toId = UtilG.ConvertToInt32(reader[RDEssence.ModelEssence["toId"]]);
					tRDEssence.output = UtilG.ConvertToString(reader[RDEssence.ModelEssence["output"]]);
					RDEssence.dbDic.Add(tRDEssence.id,tRDEssence);
				}
				reader.Close ();
			}

			if (RDEssence.dbDic.ContainsKey(id)) {
				return RDEssence.dbDic[id];
			}

			UtilG.LogWarning("RDEssence GetById 勾玉数据异常 id = " + id);
			return null;
		}
	}
	
	public class DNetEssence: DNet
	{
		public int id;
		public int num;
	}
}
