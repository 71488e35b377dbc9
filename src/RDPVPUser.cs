/*
 * Holds PVP user data from the network and a lazily filled cache of PVP buff config rows.
 * CombineNet overwrites the four counters and appends one RDPVPUserItem per incoming entry, tagged
 * with RDScene.JJC. GetById is static and does not touch instance state: it reads config_pvp_buff
 * through DbAccessCommon the first time an id is asked for and keeps the result in dbDic for later
 * calls.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class RDPVPUser : RD
    {
        
        /// <summary>
        /// Maps column names to ordinal positions used to index SELECT * rows, so these numbers
        /// must match the column order of config_pvp_buff; a shifted column would load values into
        /// the wrong fields.
        /// </summary>
        private static Dictionary<string, int> ModelPVPSys = new Dictionary<string, int>()
        {
            {"id", 0},
            {"name", 1},
            {"desc",2},
            {"hpRate",3},
            {"atkRate",4},
            {"defRate",5},
            {"spdRate",6},
            {"critRate",7},
            {"critHurtRate",8},
            {"hitRate",9},
            {"hitOffsetRate",10},
            {"point",11},
        };
        /// <summary>
        /// Static cache shared by all instances, keyed by buff id; GetById adds entries and nothing
        /// here removes them.
        /// </summary>
        private static Dictionary<int, RDPVPBuff> dbDic = new Dictionary<int, RDPVPBuff>();
        
        public int cnt;
        public int bufftime;
        public int rftime;
        public int rfgold;
        /// <summary>
        /// Appended to by CombineNet without clearing, so repeated payloads accumulate entries.
        /// </summary>
        public List<RDPVPUserItem> list = new List<RDPVPUserItem>();
        
        public override void CombineNet(DNet _data)
        {
            if(_data == null)
            {
                return;
            }

            DNetPVPUser data = _data as DNetPVPUser;

            // The counters are overwritten, unlike list, so after two calls they reflect only the
            // latest payload.
            cnt = data.cnt;
            rftime = data.rftime ;
            bufftime = data.bufftime;
            rfgold = data.rfgold;
            
            
            if (data.ts != null)
            {
                foreach (var item in data.ts)
                {
                    RDPVPUserItem dbItem = new RDPVPUserItem();
                    
                    dbItem.id = item.id;
                    dbItem.lv = item.lv;
                    dbItem.name = item.name;
                    dbItem.point = item.point;
                    dbItem.headid = item.headid;
                    dbItem.honor = item.honor;
                    dbItem.power = item.power;
                    dbItem.atk = item.atk;
                    dbItem.scene = RDScene.JJC;
                    
                    list.Add(dbItem);
                }

            }
        }
        
        
        public class RDPVPUserItem
        {
            public string id;
            public string name;
            public int lv;
            public int point;
            public int headid;
            public int honor;
            public int power;
            public int atk;
            public RDScene scene;
            
        }
        
        
        /// <summary>
        /// One row of config_pvp_buff; GetById fills each field from the column that ModelPVPSys
        /// gives for it.
        /// </summary>
        public class RDPVPBuff {
            
            public int id;
            public string name;
            public string desc;
            public int hpRate;
            public int atkRate;
            public int defRate;
            public int spdRate;
            public int critRate;
            public int critHurtRate;
            public int hitRate;
            public int hitOffsetRate;
            public int point;
        }

        /// <summary>
        /// Returns the buff with this id, or null. A cache miss runs one query, and each row read
        /// is cached under the id it contains. When no row matches, nothing is cached, so each
        /// later call for that id queries again. Two rows with the same id would make dbDic.Add
        /// throw.
        /// </summary>
        public static RDPVPBuff GetById(int id)
        {
            if (!dbDic.ContainsKey(id))
            {
                String sql = "SELECT * FROM config_pvp_buff WHERE id  = " + id;
                SqliteDataReader tSqliteDataReader = DbAccessCommon.Instance().ExecuteQuery(sql);

                while (tSqliteDataReader.Read())
                {
                    
                    RDPVPBuff info = new RDPVPBuff();

                    info.id = UtilG.ConvertToInt32(tSqliteDataReader[ModelPVPSys["id"]]);
                    info.name = UtilG.ConvertToString(tSqliteDataReader[ModelPVPSys["name"]]);
                    info.desc = UtilG.ConvertToString(tSqliteDataReader[ModelPVPSys["desc"]]);
                    info.hpRate = UtilG.ConvertToInt32(tSqliteDataReader[ModelPVPSys["hpRate"]]);
                    info.atkRate = UtilG.ConvertToInt32(tSqliteDataReader[ModelPVPSys["atkRate"]]);
                    info.defRate = UtilG.ConvertToInt32(tSqliteDataReader[ModelPVPSys["defRate"]]);
                    info.spdRate = UtilG.ConvertToInt32(tSqliteDataReader[ModelPVPSys["spdRate"]]);
                    info.critRate = UtilG.ConvertToInt32(tSqliteDataReader[ModelPVPSys["critRate"]]);
                    info.critHurtRate = UtilG.ConvertToInt32(tSqliteDataReader[ModelPVPSys["critHurtRate"]]);
                    info.hitRate = UtilG.ConvertToInt32(tSqliteDataReader[ModelPVPSys["hitRate"]]);
                    info.hitOffsetRate = UtilG.ConvertToInt32(tSqliteDataReader[ModelPVPSys["hitOffsetRate"]]);
                    info.point = UtilG.ConvertToInt32(tSqliteDataReader[ModelPVPSys["point"]]);

                    
                    dbDic.Add(info.id, info);
                }
                tSqliteDataReader.Close();
            }

            // Checked again rather than assumed, because the query may have returned no row.
            if (dbDic.ContainsKey(id) )
            {
                return (RDPVPBuff) dbDic[id];
            }

            return null;
        }
        
        
        
    }



}
