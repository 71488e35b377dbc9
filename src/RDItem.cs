/*
 * Caches item definitions from config_item in a static dictionary keyed by id, and merges server
 * item records with them. GetById fills the cache one id at a time, and GetAll runs it once for
 * every positive id. GetNameById reads from the cache when it can. CombineNet keeps id and count
 * from the DNetItem and copies the other fields from the cached definition.
 */
using System.Collections.Generic;
using UnityEngine;
using Mono.Data.Sqlite;

namespace mivitia.VeldeTor{
	public class RDItem:RD
	{
		private static Dictionary<string,int> ModelItem;
		private static Dictionary<int, RDItem> dbDic ;
		static RDItem(){
			var dic = new Dictionary<string, int>();
			dic.Add("id",0);
			dic.Add("kind",1);
			dic.Add("kindName",2);
			dic.Add("name",3);
			dic.Add("desc",4);
			dic.Add("canSell",5);
			dic.Add("sellPrice",6);
			dic.Add("canUpdate",7);
			dic.Add("buyPrice",8);
			ModelItem = dic;
			dbDic = new Dictionary<int, RDItem> ();
		}
		public int id;
		public Cf.ItemKindEnum kind;
		public string kindName;
		public string name;
		public string desc;
		public int canSell;
		public int sellPrice;
		public int canUpdate;
		public int buyPrice;
		public int count;
		
		public override void CombineNet (DNet _data){
			if (_data == null) {
				return;
			}
			DNetItem tItem = (DNetItem)_data;
			this.id = tItem.id;
			this.count = tItem.count;
			UtilG.Log("this.id========实现-组合网络数据========" + this.id);
			// tDBItem is used without a null check, so the id must exist in config_item before
			// CombineNet is called.
			RDItem tDBItem = RDItem.GetById(this.id);
			this.kind = tDBItem.kind;
			this.kindName = tDBItem.kindName;
			this.name = tDBItem.name;
			this.desc = tDBItem.desc;
			this.canSell = tDBItem.canSell;
			this.sellPrice = tDBItem.sellPrice;
			this.canUpdate = tDBItem.canUpdate;
			this.buyPrice = tDBItem.buyPrice;
		}

		public static bool hasLoad = false;
		/// <summary>
		/// hasLoad guards the full scan, and once it is true only GetById can add entries.
		/// </summary>
		public static Dictionary<int,RDItem> GetAll(){
			if (RDItem.hasLoad == false) {
				string sql = "SELECT id  FROM config_item WHERE id > 0";
				SqliteDataReader reader = DbAccessCommon.Instance().ExecuteQuery(sql);
				while(reader.Read()) {
					RDItem.GetById(UtilG.ConvertToInt32(reader["id"]));
				}
				reader.Close ();
				RDItem.hasLoad = true;
			}
			return RDItem.dbDic;
		}

		public static string GetNameById(int _id){
			string name = string.Empty;
			// On a cache miss this reads just the name column and caches nothing, so repeated
			// calls for an uncached id each run a query. An id with no row returns an empty
			// string.
			if (!RDItem.dbDic.ContainsKey(_id)) {
				string sql = "SELECT name FROM config_item WHERE id  = " + _id;
				SqliteDataReader reader = DbAccessCommon.Instance().ExecuteQuery(sql);
				while(reader.Read()) {
					name = UtilG.ConvertToString(reader[0]);
					break;
				}
				reader.Close ();
			} else {
				name = dbDic [_id].name;
			}
			return name;
		}
				

		public static RDItem GetById(int id){
			if (!RDItem.dbDic.ContainsKey(id)) {
				string sql = "SELECT * FROM config_item WHERE id  = " + id;
				SqliteDataReader reader = DbAccessCommon.Instance().ExecuteQuery(sql);
				while(reader.Read()) {
					RDItem tItem = new RDItem();
					// The SELECT * result is read by ordinal through ModelItem, so the table's
					// columns must follow that order.
					tItem.id = UtilG.ConvertToInt32(reader[RDItem.ModelItem["id"]]);
					// Rows whose id converts to 0 are skipped. An id with no usable row returns
					// null without a warning and is queried again on the next call.
					if(tItem.id == 0 ){
						continue;
					}
					tItem.kind = (Cf.ItemKindEnum)UtilG.ConvertToInt32(reader[RDItem.ModelItem["kind"]]);
					tItem.kindName = UtilG.ConvertToString(reader[RDItem.ModelItem["kindName"]]);
					tItem.name = UtilG.ConvertToString(reader[RDItem.ModelItem["name"]]);
					tItem.desc = UtilG.ConvertToString(reader[RDItem.ModelItem["desc"]]);
					tItem.canSell = UtilG.ConvertToInt32(reader[RDItem.ModelItem["canSell"]]);
					tItem.sellPrice = UtilG.ConvertToInt32(reader[RDItem.ModelItem["sellPrice"]]);
					tItem.canUpdate = UtilG.ConvertToInt32(reader[RDItem.ModelItem["canUpdate"]]);
					tItem.buyPrice = UtilG.ConvertToInt32(reader[RDItem.ModelItem["buyPrice"]]);
					RDItem.dbDic.Add(tItem.id,tItem);
				}
				reader.Close ();
			}
			
			if (RDItem.dbDic.ContainsKey(id)) {
				return RDItem.dbDic[id];
			}
			
			return null;
		}
	}
	
	public class DNetItem: DNet
	{
		public int id;
		public int count;
	}
		
}
