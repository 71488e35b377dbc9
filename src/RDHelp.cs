/*
 * Reads every help entry with a positive id from config_help into the static list on the first
 * InitAll call. Later calls do nothing because isGet stays set.
 */
namespace mivitia.VeldeTor
{
	using System.Collections.Generic;
	using UnityEngine;
	using Mono.Data.Sqlite;
	public class RDHelp:RD
	{
		private static Dictionary<string,int> ModelHelp;
		private static Dictionary<int, RDHelpItem> dbDic;
		static RDHelp(){
			var dic = new Dictionary<string, int>();
			dic.Add("id",0);
			dic.Add("name",1);
			dic.Add("des",2);
			ModelHelp = dic;
			dbDic = new Dictionary<int, RDHelpItem> ();
		}

		public static List<RDHelpItem> list = new List<RDHelpItem>();
		private static bool isGet;
		
		public override void CombineNet (DNet _data)
		{
			
		}
		public static void InitAll ()
		{
			if (isGet == false) {
				string sql = "SELECT * FROM config_help where id > 0";
				SqliteDataReader reader = DbAccessCommon.Instance().ExecuteQuery(sql);
				while(reader.Read()) {
					RDHelpItem rd = new RDHelpItem ();
					// Columns are read by ordinal through ModelHelp, so they must come in id,
					// name, des order, and rows whose id converts to 0 are skipped.
					rd.id = UtilG.ConvertToInt32 (reader[ModelHelp["id"]]);
					if(rd.id == 0){
						continue;
					}
					rd.name = UtilG.ConvertToString(reader[ModelHelp["name"]]);
					rd.desc = UtilG.ConvertToString(reader[ModelHelp["des"]]);
					list.Add(rd);
				}
				reader.Close ();
				isGet = true;
			}
		}
		
	}
	
	public class RDHelpItem{
		public int id;
		public string name;
		public string desc;
	}
}
