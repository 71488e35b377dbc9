/*
 * Reads scene rows from config_scene on demand and caches each found row by id in a static
 * dictionary, so later lookups skip the database. Home and JJC are shortcuts for two fixed ids.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace mivitia.VeldeTor
{
	//场景 (表 config_scene): 场景文件, 加载底图, 背景音乐, 战斗镜头与站位点
	public class RDScene
	{
		public const int HOME_ID = 1;
		public const int JJC_ID = 2;

		public int id;
		public string sceneName;
		public string bg;
		public List<string> musicList;		//internalSound/Map/ 下的音乐名, 无则为 null
		public string camRotation;			//"x,y,z"
		public string camRelative;
		public string point0;				//我方站位
		public string point1;				//敌方第 1-5 波站位
		public string point2;
		public string point3;
		public string point4;
		public string point5;
		public float unitBrightness;

		/// <summary>
		/// Filled only by GetById, and holds found scenes only.
		/// </summary>
		private static Dictionary<int, RDScene> dbDic = new Dictionary<int, RDScene>();

		public static RDScene Home
		{
			get { return GetById(HOME_ID); }
		}

		public static RDScene JJC
		{
			get { return GetById(JJC_ID); }
		}

		public static RDScene GetById(int _id)
		{
			RDScene tScene;
			if (dbDic.TryGetValue(_id, out tScene)) return tScene;
			SqliteDataReader tReader = DbAccessCommon.Instance().ExecuteQuery("SELECT * FROM config_scene WHERE id = " + _id);
			// If several rows match, the last one read wins.
			while (tReader.Read())
			{
				tScene = new RDScene();
				tScene.id = UtilG.ConvertToInt32(tReader["id"]);
				tScene.sceneName = UtilG.ConvertToString(tReader["sceneName"]);
				tScene.bg = UtilG.ConvertToString(tReader["bg"]);
				string tMusic = UtilG.ConvertToString(tReader["musicList"]);
				// An empty cell leaves musicList null. Empty entries are dropped, so "a;;b" gives
				// a and b.
				if (tMusic != string.Empty)
				{
					tScene.musicList = new List<string>(tMusic.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
				}
				tScene.camRotation = UtilG.ConvertToString(tReader["camRotation"]);
				tScene.camRelative = UtilG.ConvertToString(tReader["camRelative"]);
				tScene.point0 = UtilG.ConvertToString(tReader["point0"]);
				tScene.point1 = UtilG.ConvertToString(tReader["point1"]);
				tScene.point2 = UtilG.ConvertToString(tReader["point2"]);
				tScene.point3 = UtilG.ConvertToString(tReader["point3"]);
				tScene.point4 = UtilG.ConvertToString(tReader["point4"]);
				tScene.point5 = UtilG.ConvertToString(tReader["point5"]);
				tScene.unitBrightness = UtilG.ConvertToFloat(tReader["unitBrightness"]);
			}
			tReader.Close();
			// A missing id logs a warning and is not cached, so each later request for it queries
			// again.
			if (tScene == null)
			{
				UtilG.LogWarning("RDScene GetById 场景不存在 id = " + _id);
				return null;
			}
			dbDic.Add(_id, tScene);
			return tScene;
		}
	}
}
