/*
 * Builds PVP stage items by joining payload entries with config rows from config_pvp. CombineNet
 * reads each entry's id as a bossId, fetches the config item through GetById, copies its fields
 * into a new RDPVPSysItem, then checks the entry's pid against the stage's level list. GetById
 * reads config_pvp through DbAccessCommon once per bossId, parses its ';'-separated team and drop
 * columns into lists, and caches the finished item in a static dictionary shared by all instances.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class RDPVPSys : RD
    {
        /// <summary>
        /// Column name to ordinal position, used to index SELECT * rows, so these numbers must
        /// follow the column order of config_pvp; a shifted column loads values into the wrong
        /// fields.
        /// </summary>
        private static Dictionary<string, int> ModelPVPSys = new Dictionary<string, int>()
        {
            {"id", 0},
            {"name", 1},
            {"desc",2},
            {"bossId",3},
            {"bossName",4},
            {"lv",5},
            {"teamList",6},
            {"unlockedLv",7},
            {"pointCost",8},
            {"chatStart",9},
            {"chatWin",10},
            {"chatLose",11},
            {"scene",12},
            {"dropIdList",13},
            {"dropCntList",14},
            {"dropRateList",15},
            {"dropJudgeCntList",16},
            {"dropJudgeRateList",17},
            {"awardExp",18},
            {"awardGem",19},
            {"awardHonor",20},
        };
        /// <summary>
        /// Static cache keyed by bossId, not by the row's id; nothing here removes entries.
        /// </summary>
        private static Dictionary<int, RDPVPSysItem> dbDic = new Dictionary<int, RDPVPSysItem>();
        /// <summary>
        /// CombineNet appends here without clearing, so repeated payloads accumulate items.
        /// </summary>
        public List<RDPVPSysItem> list = new List<RDPVPSysItem>();

        public override void CombineNet(DNet _data)
        {
            if(_data == null)
            {
                return;
            }

            DNetPVPSys data = _data as DNetPVPSys;
            
            if (data.ts != null)
            {
                foreach (var item in data.ts)
                {
                    RDPVPSysItem dbItem = new RDPVPSysItem();
                    // The payload's id is treated as a bossId, which is the key GetById looks up.
                    dbItem.bossId = item.id;
                    dbItem.pid = item.pid;
                    dbItem.time = item.time;
                    
                    // On a miss GetById logs a warning and returns null; the item is then still
                    // added, with only bossId, pid and time set.
                    var tDbSys = GetById(dbItem.bossId);

                    if (tDbSys != null)
                    {
                        // The list fields are assigned by reference, so fightLevelList,
                        // fightTeamList, dropItemList and dropJudgeList are the same list objects
                        // as in the cached config item, and changing them through dbItem changes
                        // the cache too.
                        dbItem.name = tDbSys.name;
                        dbItem.scene = tDbSys.scene;
                        dbItem.unlockedLv = tDbSys.unlockedLv;
                        dbItem.fightTeamList = tDbSys.fightTeamList;
                        dbItem.fightLevelList = tDbSys.fightLevelList;
                        dbItem.desc = tDbSys.desc;
                        dbItem.chatWin = tDbSys.chatWin;
                        dbItem.chatStart = tDbSys.chatStart;
                        dbItem.chatLose = tDbSys.chatLose;
                        dbItem.bossName = tDbSys.bossName;
                        dbItem.awardGem = tDbSys.awardGem;
                        dbItem.awardHonor = tDbSys.awardHonor;
                        dbItem.bossLv = tDbSys.bossLv;
                        dbItem.pointCost = tDbSys.pointCost;
                        dbItem.awardExp = tDbSys.awardExp;
                        dbItem.dropItemList = tDbSys.dropItemList;
                        dbItem.dropJudgeList = tDbSys.dropJudgeList;

                        // pid must name one of the stage's configured levels, tested with
                        // List.Contains. If it does not, pid is reset to 0 and curLevel is left
                        // unset; otherwise curLevel holds that level.
                        if (!dbItem.fightLevelList.Contains(RDMap.GetLevelById(item.pid)))
                        {
                            UtilG.LogWarning("RDPVPSys 战斗组ID 有问题。 tDbSys = " + dbItem.pid + ", t.pid = " + item.pid);
                            dbItem.pid = 0;
                        }
                        else
                        {
                            dbItem.curLevel = RDMap.GetLevelById(item.pid);
                        }
                    }
                    else
                    {
                        UtilG.LogWarning("RDPVPSys 战斗组ID 有问题. tDbSys = " + dbItem.pid + ", t.pid = " + item.pid);
                    }
                    
                    list.Add(dbItem);
                }

            }
        }
        
        
        
        /// <summary>
        /// One PVP stage: GetById fills the config fields from config_pvp, while CombineNet takes
        /// time and pid from the payload.
        /// </summary>
        public class RDPVPSysItem
        {
            public int id;
            public string name;
            public string desc;
            public int bossId;
            public int bossLv;
            public string bossName;
            public int awardGem;
            public int awardHonor;
            public int unlockedLv;
            public int pointCost;
            public string chatStart;
            public string chatWin;
            public string chatLose;


            public RDScene scene;
            public int gold;
            public int time;
            public int pid;//关卡id
            
            public RDMap.Levels curLevel;//当前关卡的信息
            
            public List<RDMap.Levels> fightLevelList = new List<RDMap.Levels>();
            public List<LSTeam> fightTeamList = new List<LSTeam>();
            
            public int power;
            public int awardExp;
            public List<RDUnit.DropItem> dropItemList= new List<RDUnit.DropItem>();
            public List<RDUnit.DropJudge> dropJudgeList= new List<RDUnit.DropJudge>();
            
        }


        /// <summary>
        /// Returns the config item for bossId, or null. On a cache miss it runs one query; each row
        /// read with a nonzero id is parsed and cached under its bossId. If nothing gets cached,
        /// later calls for the same bossId query again, and each miss logs a warning.
        /// </summary>
        public static RDPVPSysItem GetById(int bossId)
        {
            if (!dbDic.ContainsKey(bossId))
            {
                String sql = "SELECT * FROM config_pvp WHERE bossId = " + bossId;
                SqliteDataReader tSqliteDataReader = DbAccessCommon.Instance().ExecuteQuery(sql);

                
                
                while (tSqliteDataReader.Read())
                {
                    
                    RDPVPSysItem tParticle = new RDPVPSysItem();

                    tParticle.id = UtilG.ConvertToInt32(tSqliteDataReader[ModelPVPSys["id"]]);
                    
                    // Rows whose id converts to 0 are skipped before any other column is read, and
                    // they are not cached.
                    if (tParticle.id == 0)
                    {
                        continue;
                    }
                    
                    tParticle.name = UtilG.ConvertToString(tSqliteDataReader[ModelPVPSys["name"]]);
                    tParticle.desc = UtilG.ConvertToString(tSqliteDataReader[ModelPVPSys["desc"]]);
                    tParticle.bossId = UtilG.ConvertToInt32(tSqliteDataReader[ModelPVPSys["bossId"]]);
                    tParticle.bossLv = UtilG.ConvertToInt32(tSqliteDataReader[ModelPVPSys["lv"]]);
                    tParticle.bossName = UtilG.ConvertToString(tSqliteDataReader[ModelPVPSys["bossName"]]);
                    tParticle.awardGem = UtilG.ConvertToInt32(tSqliteDataReader[ModelPVPSys["awardGem"]]);
                    tParticle.awardHonor = UtilG.ConvertToInt32(tSqliteDataReader[ModelPVPSys["awardHonor"]]);
                    
                    // teamList holds ';'-separated level ids, each resolved through
                    // RDMap.GetLevelById in order. Every piece, including the last, must parse
                    // with Convert.ToInt32, so a trailing ';' is not allowed.
                    string teamListStr = UtilG.ConvertToString(tSqliteDataReader[ModelPVPSys["teamList"]]);
                    if (!string.IsNullOrEmpty(teamListStr))
                    {
                        var teamArr = teamListStr.Split(';');
                        foreach (var t in teamArr)
                        {
                            int pid = Convert.ToInt32(t);
                            
                                                        
                            tParticle.fightLevelList.Add(RDMap.GetLevelById(pid));
                        }
                    }

                    // The scene column holds an id; the item keeps the object that RDScene.GetById
                    // returns for it.
                    int sceneId = UtilG.ConvertToInt32(tSqliteDataReader[ModelPVPSys["scene"]]);

                    tParticle.scene = RDScene.GetById(sceneId);
                    
                    tParticle.unlockedLv = UtilG.ConvertToInt32(tSqliteDataReader[ModelPVPSys["unlockedLv"]]);
                    tParticle.pointCost = UtilG.ConvertToInt32(tSqliteDataReader[ModelPVPSys["pointCost"]]);
                    tParticle.chatStart = UtilG.ConvertToString(tSqliteDataReader[ModelPVPSys["chatStart"]]);
                    tParticle.chatWin = UtilG.ConvertToString(tSqliteDataReader[ModelPVPSys["chatWin"]]);
                    tParticle.chatLose = UtilG.ConvertToString(tSqliteDataReader[ModelPVPSys["chatLose"]]);

                    tParticle.awardExp = UtilG.ConvertToInt32(tSqliteDataReader[ModelPVPSys["awardExp"]]);
                    
                    
                    // storeTimesList is the same object as tParticle.dropItemList, so the count
                    // and rate loops below fill the item's list directly.
                    List<RDUnit.DropItem> storeTimesList = new List<RDUnit.DropItem>();
                    tParticle.dropItemList = storeTimesList;

                    // dropIdList gives one DropItem per nonzero id. Zero ids are dropped, so the
                    // later columns are matched by position among the kept items, not among the
                    // ids.
                    string dropItemList = UtilG.ConvertToString(tSqliteDataReader[ModelPVPSys["dropIdList"]]);
                    if (!string.IsNullOrEmpty(dropItemList))
                    {
                        var dropItemArr = dropItemList.Split(';');
                        foreach (var t in dropItemArr)
                        {
                            int resId = System.Convert.ToInt32(t);
                            if( resId == 0)
                            {
                                continue;
                            }
                            RDUnit.DropItem dropItem = new RDUnit.DropItem();
                            dropItem.i = resId;
                            storeTimesList.Add(dropItem);
                        }
                    }
                    string dropCntList = UtilG.ConvertToString(tSqliteDataReader[ModelPVPSys["dropCntList"]]);
                    if (!string.IsNullOrEmpty(dropCntList))
                    {
                        var dropCntArr = dropCntList.Split(';');
                        // Counts go to items by index until the items run out; a zero count is
                        // skipped and leaves that item's cnt unchanged. Example: ids "5;0;7" with
                        // counts "1;2;3" keep items 5 and 7; 5 gets cnt 1, 7 gets cnt 2, and 3 is
                        // ignored.
                        for (int i = 0; i < dropCntArr.Length  ; i++)
                        {
                            if (i >= storeTimesList.Count)
                            {
                                break;
                            }

                            int resId = System.Convert.ToInt32(dropCntArr[i]);
                            if (resId == 0)
                            {
                                continue;
                            }
                            storeTimesList[i].cnt = resId;
                        }
                    }
                    string dropRateList = UtilG.ConvertToString(tSqliteDataReader[ModelPVPSys["dropRateList"]]);
                    if (!string.IsNullOrEmpty(dropRateList))
                    {
                        var dropRateArr = dropRateList.Split(';');
                        // Rates are matched by the same index rule as counts, but a zero rate is
                        // stored rather than skipped.
                        for (int i = 0; i < dropRateArr.Length ; i++)
                        {
                            if (i >= storeTimesList.Count ) {
                                break;
                            }
                            int resId = System.Convert.ToInt32(dropRateArr[i]);
                            storeTimesList[i].relativeRate = resId;
                        }
                    }
                    
                    
                    
                    
                    
                    // Judges are created from the rate column only: one judge per piece, zeros
                    // included.
                    List<RDUnit.DropJudge> storeJudgeList = new List<RDUnit.DropJudge>();
                    tParticle.dropJudgeList = storeJudgeList;

                    string judgeRateList = UtilG.ConvertToString(tSqliteDataReader[ModelPVPSys["dropJudgeRateList"]]);
                    if (!string.IsNullOrEmpty(judgeRateList))
                    {
                        var judgeRateListArr = judgeRateList.Split(';');
                        for (int i = 0; i < judgeRateListArr.Length; i++)
                        {
                            int resId = System.Convert.ToInt32(judgeRateListArr[i]);
                            RDUnit.DropJudge judge = new RDUnit.DropJudge();
                            judge.relativeRate = resId; //出现概率
                            storeJudgeList.Add(judge);
                        }
                    }
                    string judgeCntList = UtilG.ConvertToString(tSqliteDataReader[ModelPVPSys["dropJudgeCntList"]]);
                    if (!string.IsNullOrEmpty(judgeCntList))
                    {
                        var judgeCntListArr = judgeCntList.Split(';');
                        // Counts are assigned to existing judges by index and stop at the shorter
                        // list, so extra counts never add judges, and judges without a count keep
                        // cnt unset.
                        for (int i = 0; i < judgeCntListArr.Length  && i < storeJudgeList.Count; i++)
                        {
                            int resId = System.Convert.ToInt32(judgeCntListArr[i]);
                            storeJudgeList[i].cnt = resId;
                        }
                    }


                    



                    
                    // Keyed by the row's bossId; the query returns only rows with that bossId, so
                    // two nonzero-id rows for one boss would make Add throw.
                    dbDic.Add(tParticle.bossId, tParticle);
                    
                }
                tSqliteDataReader.Close();
            }

            // Checked after the query because the loop may have cached nothing.
            if (dbDic.ContainsKey(bossId))
            {
                return (RDPVPSysItem) dbDic[bossId];
            }
            else
            {
                UtilG.LogWarning("RDPVPSysItem 有问题 GetById id = " + bossId);
                return null;
                
            }
        }
    
        
        
    }



}
