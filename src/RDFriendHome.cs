/*
 * Turns a friend's home data from the server into local records. Each DNetUnit becomes an RDUnit,
 * each build entry becomes an RDBuildItem, and exp is copied unchanged. Unit stats arrive as
 * two-part strings that SplitString cuts apart before int.Parse. Name, model and wake fields come
 * from the base unit looked up by kind id, and skills are rebuilt from config_skill through
 * NetChangeDBSkill. NetChangeDBRune does the same for a rune id against config_rune, reading
 * columns by name in RuneDataReader.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Mono.Data.Sqlite;

namespace mivitia.VeldeTor{
	/// <summary>
	/// 好友资料结构 
	/// </summary>
	public class RDFriendHome:RD
	{
		/// <summary>
		/// 好友资料信息单位
		/// </summary>
		public List<RDUnit> ts;
		/// <summary>
		/// 好友道具ID
		/// </summary>
		public	List<RDBuild.RDBuildItem> buildList;
		/// <summary>
		/// 好友龙玉:开关标志,食材,防御怪兽,龙玉值
		/// </summary>
		public	string exp;
		
		/// <summary>
		/// 合并网络数据到DR
		/// </summary>
		/// <param name="_data">_data.</param>
		public override void CombineNet (DNet _data)
		{
			if (_data == null) {
				return;
			}
			DNetFriendHome  tFriendHome = (DNetFriendHome)_data;
			// The list is replaced rather than appended to, so calling CombineNet again drops the
			// units from the earlier call.
			this.ts = new List<RDUnit>();
			for(int i = 0; i < tFriendHome.ts.Count; i ++){
				RDUnit tSelfUnit = new RDUnit();
				tSelfUnit.id = tFriendHome.ts[i].i;
				tSelfUnit.kindId = tFriendHome.ts[i].ki;
				tSelfUnit.star = tFriendHome.ts[i].star;
				tSelfUnit.spoint = tFriendHome.ts[i].spoint;
				tSelfUnit.modelId = RDUnit.GetBaseByKindId(tFriendHome.ts[i].ki).modelId;
				tSelfUnit.name = RDUnit.GetBaseByKindId(tFriendHome.ts[i].ki).name;
				// Level and experience arrive as "current/max"; for example, lv "12/40" gives lv
				// 12 and lvMax 40. A missing part yields an empty string, and int.Parse then
				// throws FormatException, so both parts must be present.
				tSelfUnit.lv = int.Parse(SplitString(tFriendHome.ts[i].lv,'/',0));
				tSelfUnit.lvMax = int.Parse(SplitString(tFriendHome.ts[i].lv,'/',1));
				// The raw exp string is kept alongside its two parsed halves.
				tSelfUnit.exp = tFriendHome.ts[i].exp;
				tSelfUnit.nowExp = int.Parse(SplitString(tFriendHome.ts[i].exp,'/',0));
				tSelfUnit.upLvExp = int.Parse(SplitString(tFriendHome.ts[i].exp,'/',1));
				// Each stat arrives as "base,extra" separated by a comma; for example, hp
				// "1200,300" gives hpBase 1200 and hpExt 300.
				tSelfUnit.hpBase = int.Parse(SplitString(tFriendHome.ts[i].hp,',',0));
				tSelfUnit.hpExt = int.Parse(SplitString(tFriendHome.ts[i].hp,',',1));
				tSelfUnit.atkBase = int.Parse(SplitString(tFriendHome.ts[i].atk,',',0));
				tSelfUnit.atkExt = int.Parse(SplitString(tFriendHome.ts[i].atk,',',1));
				tSelfUnit.defBase = int.Parse(SplitString(tFriendHome.ts[i].def,',',0));
				tSelfUnit.defExt = int.Parse(SplitString(tFriendHome.ts[i].def,',',1));
				tSelfUnit.atkSpeedBase = int.Parse(SplitString(tFriendHome.ts[i].spd,',',0));
				tSelfUnit.atkSpeedExt = int.Parse(SplitString(tFriendHome.ts[i].spd,',',1));
				tSelfUnit.critBase = int.Parse(SplitString(tFriendHome.ts[i].crt,',',0));
				tSelfUnit.critExt = int.Parse(SplitString(tFriendHome.ts[i].crt,',',1));
				tSelfUnit.critHertBase = int.Parse(SplitString(tFriendHome.ts[i].dmg,',',0));
				tSelfUnit.critHertExt = int.Parse(SplitString(tFriendHome.ts[i].dmg,',',1));
				tSelfUnit.hitBase = int.Parse(SplitString(tFriendHome.ts[i].hit,',',0));
				tSelfUnit.hitExt = int.Parse(SplitString(tFriendHome.ts[i].hit,',',1));
				tSelfUnit.hitOffsetBase = int.Parse(SplitString(tFriendHome.ts[i].evd,',',0));
				tSelfUnit.hitOffsetExt = int.Parse(SplitString(tFriendHome.ts[i].evd,',',1));
				tSelfUnit.resistance = UtilG.ConvertToFloat(tFriendHome.ts[i].res);
				tSelfUnit.eatBlood = UtilG.ConvertToFloat (tFriendHome.ts[i].blood);
				// These flags are ints on the wire, and any non-zero value counts as true.
				tSelfUnit.leader = tFriendHome.ts[i].leader == 0?false:true;
				tSelfUnit.locked = tFriendHome.ts[i].locked == 0?false:true;
				tSelfUnit.defence = tFriendHome.ts[i].defence == 0?false:true;
				tSelfUnit.defenceSort = tFriendHome.ts[i].defenceSort;
                // skills is read without a null check, so the server unit must carry a list, which
                // may be empty. Each entry costs one config_skill query.
                for (int j = 0; j < tFriendHome.ts[i].skills.Count; j++)
                {
                    tSelfUnit.skillList.Add(NetChangeDBSkill(tFriendHome.ts[i].skills[j]));
                }

                // Rune data is optional. When it is present, each rune is built straight from the
                // server fields rather than looked up in config_rune.
                if (tFriendHome.ts[i].rune != null && tFriendHome.ts[i].rune.ts != null)
				{
					for(int t = 0; t < tFriendHome.ts[i].rune.ts.Count; t ++)
					{
						RDRune tRune = new RDRune();
						tRune.kindId = tFriendHome.ts[i].rune.ts[t].setid;
						tRune.runeIdx =  (RDRune.RuneIdx)tFriendHome.ts[i].rune.ts[t].idx;
						tRune.quality = (RDRune.RuneQuality)tFriendHome.ts[i].rune.ts[t].quality;
						tRune.strenLv = tFriendHome.ts[i].rune.ts[t].strenlv;
						tRune.star    = tFriendHome.ts[i].rune.ts[t].star;
						RDRuneProp mainProp = new RDRuneProp();
						// mainProp is dereferenced without a check, so every server rune must
						// carry it, while prefProp and extProp below may be null.
						mainProp.propValue = tFriendHome.ts[i].rune.ts[t].mainProp.value;
						mainProp.propEnum = (Cf.PropEnum)tFriendHome.ts[i].rune.ts[t].mainProp.id;
						tRune.mainProp = mainProp;
						if(tFriendHome.ts[i].rune.ts[t].prefProp != null)
						{
							RDRuneProp prefProp = new RDRuneProp();
							prefProp.propValue = tFriendHome.ts[i].rune.ts[t].prefProp.value;
							prefProp.propEnum = (Cf.PropEnum)tFriendHome.ts[i].rune.ts[t].prefProp.id;
							tRune.prefProp = prefProp;
						}
						if(tFriendHome.ts[i].rune.ts[t].extProp != null){
							for(int y = 0; y < tFriendHome.ts[i].rune.ts[t].extProp.Count; y ++){
								RDRuneProp extProp = new RDRuneProp();
								extProp.propEnum = (Cf.PropEnum)tFriendHome.ts[i].rune.ts[t].extProp[y].id;
								extProp.propValue = tFriendHome.ts[i].rune.ts[t].extProp[y].value;
								tRune.extProp.Add(extProp);
							}
						}
						
						tSelfUnit.runeList.Add(tRune);
					}
				}
				// The wake fields are not sent with the unit, so they are copied from the base
				// record for its kind id.
				tSelfUnit.wakeable = RDUnit.GetBaseByKindId(tFriendHome.ts[i].ki).wakeable;
				tSelfUnit.wakeResultID = RDUnit.GetBaseByKindId(tFriendHome.ts[i].ki).wakeResultID;
				tSelfUnit.mWakeFromData = RDUnit.GetBaseByKindId(tFriendHome.ts[i].ki).mWakeFromData;
				tSelfUnit.mWakeResultData = RDUnit.GetBaseByKindId(tFriendHome.ts[i].ki).mWakeResultData;
				tSelfUnit.wakeFromID = RDUnit.GetBaseByKindId(tFriendHome.ts[i].ki).wakeFromID;
				tSelfUnit.wakeResultData = RDUnit.GetBaseByKindId(tFriendHome.ts[i].ki).wakeResultData;
				tSelfUnit.wakeFromData = RDUnit.GetBaseByKindId(tFriendHome.ts[i].ki).wakeFromData;
                this.ts.Add(tSelfUnit);
			}
			this.buildList = new List<RDBuild.RDBuildItem>();
			// build.ts is an array, so Length is used here, and both build and its ts must be
			// non-null.
			for (int i = 0; i< tFriendHome.build.ts.Length; i++) {
				RDBuild.RDBuildItem tFriendBuildItem = new RDBuild.RDBuildItem();
				tFriendBuildItem.idEnum = (Cf.BuildEnum)tFriendHome.build.ts[i].id;
				tFriendBuildItem.lv = tFriendHome.build.ts[i].lv;
                this.buildList.Add(tFriendBuildItem); 
			}
			this.exp = tFriendHome.exp;
		}

		/// <summary>
		/// Splits _str on _sign and returns the part at _index, or an empty string when there are
		/// fewer parts. A null _str throws on Split.
		/// </summary>
		private string SplitString(string _str,char _sign,int _index){
			string value = string.Empty;
			string[] ts = _str.Split(_sign);
			if(_index < ts.Length)
			{
				value = ts[_index];
			}
			return value;
		}
        /// <summary>
        /// 网络技能转为本地技能
        /// </summary>
        /// <param name="_skill"></param>
        public RDSkill NetChangeDBSkill(DNetSkill _skill)
        {
            // Each row for the id overwrites tSkill, so the last row wins, and with no row the
            // default RDSkill created here is returned. Results are not cached, so every call runs
            // a query.
            RDSkill tSkill = new RDSkill();
            string sql = "SELECT * FROM config_skill WHERE id =" + _skill.id;
            SqliteDataReader reader = DbAccessSkill.Instance().ExecuteQuery(sql);
            while (reader.Read())
            {
                tSkill = SkillDataReader(reader);
            }
            reader.Close();

            return tSkill;
        }

        private RDSkill SkillDataReader(SqliteDataReader tSkillReader)
        {
            // Row mapping is delegated to RDSkill.Read, with the reader positioned on the row just
            // read.
            return RDSkill.Read(tSkillReader);
        }
        /// <summary>
        /// 网络符文转为本地符文
        /// </summary>
        /// <param name="_rune"></param>
        public RDRune NetChangeDBRune(DNetRune _rune)
        {
            // Follows the same pattern as NetChangeDBSkill but reads config_rune through
            // DbAccessCommon: the last row wins, and an unknown id yields a fresh RDRune.
            RDRune tRune = new RDRune();
            string sql = "SELECT * FROM config_rune WHERE id =" + _rune.id;
            SqliteDataReader reader = DbAccessCommon.Instance ().ExecuteQuery(sql);
            while (reader.Read())
            {
                tRune = RuneDataReader(reader);
            }
            reader.Close();
            return tRune;
        }
        private RDRune RuneDataReader(SqliteDataReader tRuneReader)
        {
            // Columns are read by name here, so their order in config_rune does not matter, unlike
            // the ordinal maps used by the other config classes.
            RDRune nRune = new RDRune();
            nRune.id = UtilG.ConvertToInt32(tRuneReader["id"]);
            nRune.name = UtilG.ConvertToString(tRuneReader["name"]);
            nRune.desc = UtilG.ConvertToString(tRuneReader["desc"]);
            nRune.kindId = UtilG.ConvertToInt32(tRuneReader["kindId"]);
            nRune.runeSet = (RDRune.RuneSet)UtilG.ConvertToInt32(tRuneReader["setId"]);
            nRune.runeIdx = (RDRune.RuneIdx)UtilG.ConvertToInt32(tRuneReader["idx"]);
            nRune.strenLv = UtilG.ConvertToInt32(tRuneReader["strenLv"]);
            nRune.star = UtilG.ConvertToInt32(tRuneReader["star"]);
            nRune.quality = (RDRune.RuneQuality)UtilG.ConvertToInt32(tRuneReader["quality"]);
            nRune.removePrice = UtilG.ConvertToInt32(tRuneReader["removePrice"]);
            nRune.salePrice = UtilG.ConvertToInt32(tRuneReader["salePrice"]);
            nRune.mainProp = RDRuneProp.Create(UtilG.ConvertToString(tRuneReader["mainProp"]));
            nRune.prefProp = RDRuneProp.Create(UtilG.ConvertToString(tRuneReader["prefProp"]));
            // All four extra property slots are added in order whatever their columns hold, so
            // extProp grows by four on each call.
            RDRuneProp rp1 = RDRuneProp.Create(UtilG.ConvertToString(tRuneReader["extProp1"]));
            nRune.extProp.Add(rp1);
            RDRuneProp rp2 = RDRuneProp.Create(UtilG.ConvertToString(tRuneReader["extProp2"]));
            nRune.extProp.Add(rp2);
            RDRuneProp rp3 = RDRuneProp.Create(UtilG.ConvertToString(tRuneReader["extProp3"]));
            nRune.extProp.Add(rp3);
            RDRuneProp rp4 = RDRuneProp.Create(UtilG.ConvertToString(tRuneReader["extProp4"]));
            nRune.extProp.Add(rp4);
            return nRune;
        }
	}

	/// <summary>
	/// Server payload for a friend's home: ts holds the units, build holds the build entries, and
	/// exp is passed through as a string.
	/// </summary>
	public class DNetFriendHome:DNet
	{
		public List<DNetUnit>  ts;
		public	DNetBuild  build;
		public	string	exp;
	}
}
