/*
 * Looks up level-up rewards in config_lv_up by id and caches each row it finds in a static
 * dictionary. Unknown ids return null and are queried again on every call.
 */
using System.Collections.Generic;
using UnityEngine;
using Mono.Data.Sqlite;

namespace mivitia.VeldeTor{
	public class RDLvUp : RD {
		private static Dictionary<string,int> ModelLvUp;
		private static Dictionary<int, RDLvUp> dbDic ;

		public int id;
		/// <summary>
		/// 升级增加的体力
		/// </summary>
		public int powerAdd;

		/// <summary>
		/// 升级增加金钱
		/// </summary>
		public int goldAdd;
		/// <summary>
		/// 满体力
		/// </summary>
		public bool fullPower;

		static RDLvUp(){
			var dic = new Dictionary<string, int>();
			dic.Add("id",0);
			dic.Add("powerAdd",1);
			dic.Add("goldAdd",2);
			// The column named powerFull fills the fullPower field.
			dic.Add("powerFull",3);
			ModelLvUp = dic;
			dbDic = new Dictionary<int, RDLvUp> ();
		}

		/// <summary>
		/// Only checks for null, and no server data is merged into this record.
		/// </summary>
		public override void CombineNet (DNet _data){
			if (_data == null) {
				return;
			}
		}
		public static RDLvUp GetById(int id){
			if (!RDLvUp.dbDic.ContainsKey(id)) {
				string sql = "SELECT * FROM config_lv_up WHERE id =" + id;
				SqliteDataReader reader = DbAccessCommon.Instance().ExecuteQuery(sql);
				while(reader.Read()) {
					RDLvUp tRDLvUp = new RDLvUp();
					tRDLvUp.id = UtilG.ConvertToInt32(reader[RDLvUp.ModelLvUp["id"]]);
					// Rows with id 0 are skipped and never cached.
					if(tRDLvUp.id == 0 ){
						continue;
					}
					tRDLvUp.powerAdd = UtilG.ConvertToInt32(reader[RDLvUp.ModelLvUp["powerAdd"]]);
					tRDLvUp.goldAdd = UtilG.ConvertToInt32(reader[RDLvUp.ModelLvUp["goldAdd"]]);
					tRDLvUp.fullPower = UtilG.ConvertToBool(reader[RDLvUp.ModelLvUp["powerFull"]]);
					RDLvUp.dbDic.Add(tRDLvUp.id,tRDLvUp);
				}
				reader.Close ();
			}
			
			if (RDLvUp.dbDic.ContainsKey(id)) {
				return RDLvUp.dbDic[id];
			}
			return null;
		}
	}
}
