/*
 * Combines pub payload values with config rows from config_pub. CombineNet copies the four
 * integers and, for each award, appends the config item returned by GetById. GetById queries
 * config_pub the first time an id is asked for and caches the result in a static dictionary.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class RDPub : RD
    {
        public int i;
        
        public int cd;
        public int g;
        public int num;
        
        /// <summary>
        /// Appended to on each CombineNet call without clearing; an entry is null when its id has
        /// no config row, since GetById's result is added as is.
        /// </summary>
        public List<RDPubItem> list = new List<RDPubItem>();

        private static Dictionary<int, RDPubItem> dbDic = new Dictionary<int, RDPubItem>();

        public override void CombineNet(DNet _data)
        {
            if(_data == null)
            {
                return;
            }

            DNetPub data = _data as DNetPub;

            i = data.i;
            
            cd = data.cd;
            g = data.g;
            num = data.num;

            foreach (var item in data.ts)
            {
                RDPubItem dbItem = new RDPubItem();

                dbItem.id = item.i;
                
                list.Add(GetById(item.i));
            }

        }
        
        /// <summary>
        /// Returns the cached item for id, querying config_pub only on a cache miss. An id with no
        /// usable row is not cached and is queried again on each call.
        /// </summary>
        public static RDPubItem GetById(int id ){
            if (!dbDic.ContainsKey(id) ) {
                String sql = "SELECT * FROM config_pub WHERE id =" + id;
                SqliteDataReader tSqliteDataReader = DbAccessCommon.Instance().ExecuteQuery(sql);
                
                while (tSqliteDataReader.Read()) {
                    RDPubItem tItem = new RDPubItem();

                    tItem.id = UtilG.ConvertToInt32(tSqliteDataReader["id"]);

                    if (tItem.id == 0)
                    {
                        continue;//rd 兼容不能为空的情况
                    }
                    tItem.name = UtilG.ConvertToString(tSqliteDataReader["name"]);
                    tItem.desc = UtilG.ConvertToString(tSqliteDataReader["desc"]);
                    
                    tItem.iconName = UtilG.ConvertToString(tSqliteDataReader["iconName"]);
                    tItem.atlasName = UtilG.ConvertToString(tSqliteDataReader["atlasName"]);
                    tItem.cntStr = UtilG.ConvertToString(tSqliteDataReader["cntStr"]);
                    tItem.bigIconName = UtilG.ConvertToString(tSqliteDataReader["bigIconName"]);
                    tItem.bigAtlasName = UtilG.ConvertToString(tSqliteDataReader["bigAtlasName"]);

                    // Keyed by the row's id; a second row with the same id would make Add throw.
                    dbDic.Add (tItem.id, tItem);
                }
                tSqliteDataReader.Close ();

            }

            if (dbDic.ContainsKey(id) ) {
                return (RDPubItem)dbDic[id];

            }

            return null;
        }
    }
}
