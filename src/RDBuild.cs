/*
 * Builds the player's building list by joining server id and level pairs with template rows from
 * the config_build SQLite table, and answers level-dependent questions from those templates.
 * Template rows, config_build_update_effect rows and config_function rows are each fetched on
 * first request and cached in static dictionaries. Per-level data is a string with one
 * ';'-separated entry per level, read at index lv-1, and effect entries list ','-separated effect
 * ids. The text, cost and value helpers read only the cache, so they return 0 or empty until
 * GetById has loaded that building, for example through CombineNet.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
namespace mivitia.VeldeTor{
	public class RDBuild : RD{
		public List<RDBuildItem> buildList=new List<RDBuildItem>();
		
		/// <summary>
		/// Column positions of config_build, used when GetById reads by ordinal; they must match
		/// the table's column order.
		/// </summary>
		private static Dictionary<string,int> ModelBuild = new Dictionary<string, int>(){{"id",0},{"name",1},{"desc",2},
			{"info",3},{"unlockLv",4},{"maxLv",5},{"goldCost",6},{"gemCost",7},{"changeValue",8}};
		/// <summary>
		/// Column positions of config_function, used by GetFunctionUnlockLv.
		/// </summary>
		private static Dictionary<string,int> ModelFunction = new Dictionary<string, int>(){{"id",0},{"desc",1},{"unlockLv",2}};
		
		/// <summary>
		/// A null payload or a null ts keeps the current list. Otherwise the list is rebuilt: each
		/// entry takes id and lv from the server and every other field from the GetById template,
		/// so each server id needs a config_build row.
		/// </summary>
		override public void CombineNet(DNet _data){
			if(_data == null)
			{
				return;
			}
			DNetBuild netBuildDate = (DNetBuild)_data;
			if(netBuildDate.ts != null){
				buildList.Clear();
				foreach (DNetBuild.DNetBuildItem netBuildItem in netBuildDate.ts) {
					RDBuildItem buildItem = new RDBuildItem();
					buildList.Add(buildItem);
					
					buildItem.idEnum = (Cf.BuildEnum)netBuildItem.id;
					buildItem.lv = netBuildItem.lv;
					
					RDBuildItem buildItemTemplate = GetById(buildItem.idEnum);
					buildItem.name = buildItemTemplate.name;
					buildItem.desc = buildItemTemplate.desc;
					buildItem.info = buildItemTemplate.info;
					buildItem.unlockLv = buildItemTemplate.unlockLv;
					buildItem.maxLv = buildItemTemplate.maxLv;
					buildItem.goldCost = buildItemTemplate.goldCost;
					buildItem.gemCost = buildItemTemplate.gemCost;
					buildItem.changeValue = buildItemTemplate.changeValue;
					
				}
			}
		}
		
		/// <summary>
		/// Template cache keyed by building id, filled by GetById and read directly by the level
		/// helpers below.
		/// </summary>
		static private Dictionary<Cf.BuildEnum,RDBuildItem> dbDic = new Dictionary<Cf.BuildEnum, RDBuildItem>();
		public class RDBuildItem{
			public Cf.BuildEnum idEnum;
			public int lv;
			
			public string name;
			public string desc;
			public string info;
			public int unlockLv;
			public int maxLv;
			public string goldCost;
			public string gemCost;
			public string changeValue;
		}
		
		/// <summary>
		/// Queries only on a cache miss and adds each returned row. With no row it logs and returns
		/// null, and nothing is cached, so the next call queries again.
		/// </summary>
		static public RDBuildItem GetById(Cf.BuildEnum id){
			if(!dbDic.ContainsKey(id)){
				string sql="SELECT * FROM config_build WHERE id ="+(int)id;
				SqliteDataReader reader = DbAccessCommon.Instance().ExecuteQuery(sql);
				while(reader.Read()){
					RDBuildItem buildItem = new RDBuildItem();
					buildItem.idEnum = (Cf.BuildEnum)UtilG.ConvertToInt32(reader[ModelBuild["id"]]);
					buildItem.name = UtilG.ConvertToString(reader[ModelBuild["name"]]);
					buildItem.desc = UtilG.ConvertToString(reader[ModelBuild["desc"]]);
					buildItem.info = UtilG.ConvertToString(reader[ModelBuild["info"]]);
					buildItem.unlockLv = UtilG.ConvertToInt32(reader[ModelBuild["unlockLv"]]);
					buildItem.maxLv = UtilG.ConvertToInt32(reader[ModelBuild["maxLv"]]);
					buildItem.goldCost = UtilG.ConvertToString(reader[ModelBuild["goldCost"]]);
					buildItem.gemCost = UtilG.ConvertToString(reader[ModelBuild["gemCost"]]);
					buildItem.changeValue = UtilG.ConvertToString(reader[ModelBuild["changeValue"]]);
					dbDic.Add(buildItem.idEnum,buildItem);
				}
				reader.Close();
			}
			if(dbDic.ContainsKey(id)){
				return dbDic[id];
			}
			UtilG.Log("数据库 建筑数据异常 RDBuildItem GetById id = "+id);
			return null;
		}
		
		/// <summary>
		/// Reads only the id column of each row with id above 0 and collects the templates through
		/// GetById, which also fills dbDic; an empty result gives null, not an empty list.
		/// </summary>
		static public List<RDBuildItem> GetAllBuildData(){
			List<RDBuildItem> buildList = new List<RDBuildItem>();
			string sql = "SELECT * FROM config_build where id > 0";
			SqliteDataReader reader = DbAccessCommon.Instance().ExecuteQuery(sql);
			while(reader.Read()){
				RDBuildItem buildItem = new RDBuildItem();
				buildItem.idEnum = (Cf.BuildEnum)UtilG.ConvertToInt32(reader["id"]);
				buildList.Add(GetById(buildItem.idEnum));
			}
			reader.Close();
			if(buildList == null || buildList.Count == 0){
				return null;
			}
			return buildList;
		}
		
		static private Dictionary<int,RDBuildValue> dbValueDic = new Dictionary<int, RDBuildValue>();
		public class RDBuildValue{
			public int id;
			public string desc;
			public string buildName;
			public int buildLv;
			public int buildId;
			public float changeValue;
		}
		
		/// <summary>
		/// Same lazy cache as GetById, for config_build_update_effect rows read by column name;
		/// returns null when the id has no row.
		/// </summary>
		static public RDBuildValue GetLvValue(int _id){
			if(!dbValueDic.ContainsKey(_id)){
				string sql = "SELECT * FROM config_build_update_effect WHERE id ="+_id;
				SqliteDataReader reader = DbAccessCommon.Instance().ExecuteQuery(sql);
				while(reader.Read()){
					RDBuildValue buildValue = new RDBuildValue();
					buildValue.id = UtilG.ConvertToInt32(reader["id"]);
					buildValue.desc = UtilG.ConvertToString(reader["desc"]);
					buildValue.buildName = UtilG.ConvertToString(reader["buildName"]);
					buildValue.buildLv = UtilG.ConvertToInt32(reader["buildLv"]);
					buildValue.buildId = UtilG.ConvertToInt32(reader["buildId"]);
					buildValue.changeValue = UtilG.ConvertToFloat(reader["changeValue"]);
					dbValueDic.Add(buildValue.id,buildValue);
				}
				reader.Close();
			}
			if(dbValueDic.ContainsKey(_id)){
				return dbValueDic[_id];
			}
			return null;
		}
		
		/// <summary>
		/// Example: changeValue "3,4;5,6" with lv 2 picks "5,6" and returns, for effects 5 and 6,
		/// its changeValue, a space and its desc. lv 0 returns an empty list. GetLvValue runs first
		/// so the dbValueDic lookups that follow find the row.
		/// </summary>
		static public List<string> GetUpdateText(RDBuildItem _build){
			List<string> updateTextList = new List<string>();
			if(dbDic.ContainsKey(_build.idEnum) && !string.IsNullOrEmpty(dbDic[_build.idEnum].changeValue) && _build.lv != 0){
				string[] changeValueSz = dbDic[_build.idEnum].changeValue.Split(new char[]{';'});
				string[] valueSz = changeValueSz[_build.lv - 1].Split(new char[]{','});
				for(int i = 0;i < valueSz.Length;i++){
					GetLvValue(int.Parse(valueSz[i]));
					string value = dbValueDic[int.Parse(valueSz[i])].changeValue + " " + dbValueDic[int.Parse(valueSz[i])].desc;
					updateTextList.Add(value);
				}
			}
			return updateTextList;
		}
		
		/// <summary>
		/// goldCost holds one ';'-separated cost per level and the entry at lv-1 is returned:
		/// "100;250;600" with lv 2 gives 250. Returns 0 when the template is not cached or the
		/// string is empty.
		/// </summary>
		static public int GetBuildUpdateGoldCost(RDBuildItem _build){
			int goldCost = 0;
			if(dbDic.ContainsKey(_build.idEnum) && !string.IsNullOrEmpty(dbDic[_build.idEnum].goldCost)){
				string[] goldCostSz = dbDic[_build.idEnum].goldCost.Split(new char[]{';'});
				goldCost = int.Parse(goldCostSz[_build.lv - 1]);
			}
			return goldCost;
		}
		
		/// <summary>
		/// Same as GetBuildUpdateGoldCost, reading gemCost.
		/// </summary>
		static public int GetBuildUpdateGemCost(RDBuildItem _build){
			int gemCost = 0;
			if(dbDic.ContainsKey(_build.idEnum) && !string.IsNullOrEmpty(dbDic[_build.idEnum].gemCost)){
				string[] gemCostSz = dbDic[_build.idEnum].gemCost.Split(new char[]{';'});
				gemCost = int.Parse(gemCostSz[_build.lv - 1]);
			}
			return gemCost;
		}
		
		/// <summary>
		/// Like GetUpdateText but returns each effect's changeValue as a float: "3,4;5,6" with lv 1
		/// gives the values of effects 3 and 4.
		/// </summary>
		static public List<float> GetBuildValue(RDBuildItem _build){
			List<float> valueList = new List<float>();
			if(dbDic.ContainsKey(_build.idEnum) && !string.IsNullOrEmpty(dbDic[_build.idEnum].changeValue)){
				string[] changeValueSz = dbDic[_build.idEnum].changeValue.Split(new char[]{';'});
				if(_build.lv != 0){
					string[] valueSz = changeValueSz[_build.lv - 1].Split(new char[]{','});
					for(int i = 0;i < valueSz.Length;i++){
						valueList.Add(GetLvValue(int.Parse(valueSz[i])).changeValue);
					}
				}
			}
			return valueList;
		}
		public class FunctionUnlockItem{
			public int id;
			public string desc;
			public int unlockLv;
		}
		
		/// <summary>
		/// Shared by GetFunctionUnlockLv and GetRuneTaskInfo and keyed by the requested id, so
		/// whichever runs first caches the row for both.
		/// </summary>
		static private Dictionary<int,FunctionUnlockItem> dbFunctionUnlockDic = new Dictionary<int, FunctionUnlockItem>();
		/// <summary>
		/// Queries DbAccessRes, not DbAccessCommon, reading by ordinal through ModelFunction;
		/// returns 0 when no row matches.
		/// </summary>
		static public int GetFunctionUnlockLv(int _id){
			if(!dbFunctionUnlockDic.ContainsKey(_id)){
				string sql="SELECT * FROM config_function WHERE id ="+_id;
				SqliteDataReader reader=DbAccessRes.Instance().ExecuteQuery(sql);
				while(reader.Read()){
					FunctionUnlockItem item = new FunctionUnlockItem();
					item.id=UtilG.ConvertToInt32(reader[ModelFunction["id"]]);
					item.desc=UtilG.ConvertToString(reader[ModelFunction["desc"]]);
					item.unlockLv=UtilG.ConvertToInt32(reader[ModelFunction["unlockLv"]]);
					dbFunctionUnlockDic.Add(_id,item);
				}
				reader.Close();
			}
			if(dbFunctionUnlockDic.ContainsKey(_id)){
				return dbFunctionUnlockDic[_id].unlockLv;
			}
			return 0;
		}
		
		/// <summary>
		/// Same query and cache as GetFunctionUnlockLv, but reads columns by name and returns the
		/// whole item, or null when no row matches.
		/// </summary>
		static public FunctionUnlockItem GetRuneTaskInfo(int _id){
			if(!dbFunctionUnlockDic.ContainsKey(_id)){
				string sql="SELECT * FROM config_function WHERE id ="+_id;
				SqliteDataReader reader=DbAccessRes.Instance().ExecuteQuery(sql);
				while(reader.Read()){
					FunctionUnlockItem item = new FunctionUnlockItem();
					item.id=UtilG.ConvertToInt32(reader["id"]);
					item.desc=UtilG.ConvertToString(reader["desc"]);
					item.unlockLv=UtilG.ConvertToInt32(reader["unlockLv"]);
					dbFunctionUnlockDic.Add(_id,item);
				}
				reader.Close();
			}
			if(dbFunctionUnlockDic.ContainsKey(_id)){
				return dbFunctionUnlockDic[_id];
			}
			return null;
		}
		
	}
	
	public class DNetBuild : DNet
	{
		
		 /// <summary>
		 /// One id and level per building; CombineNet casts the id to Cf.BuildEnum.
		 /// </summary>
		 public DNetBuildItem[]  ts;
		 
		 public class DNetBuildItem{
		 
		 	public int id;
		 	public int lv;
		 }
	}
}
