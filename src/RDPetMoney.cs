/*
 * Loads the whole config_petMoney table from DbAccessRes once into a static dictionary and serves
 * its value column split on commas. InitAll must run before GetPetMoney can find anything.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class RDPetMoney : RD
    {
        public int id;
        public string desc;
        public string value;

        public static Dictionary<int, RDPetMoney> dbDic = new Dictionary<int, RDPetMoney>();
        
        /// <summary>
        /// Set after the first full load, so later InitAll calls do nothing.
        /// </summary>
        private static bool mHasAll = false;

        public override void CombineNet(DNet _data)
        {

        }


        /// <summary>
        /// Returns null for ids that are not loaded; otherwise the value split on ',', e.g. "3,5"
        /// gives ["3", "5"].
        /// </summary>
        public static string[] GetPetMoney(int _id) 
        {
            string[] list = null;
            if (dbDic.ContainsKey(_id))
            {
                list = dbDic[_id].value.Split(',');
            }
            
            return list;
        }
        public static void InitAll()
        {
            if (!mHasAll)
            {
                dbDic.Clear();
                // Rows with id 0 or lower are not loaded.
                string sql = "SELECT * FROM config_petMoney WHERE id > 0";
                SqliteDataReader sqliteDataReader = DbAccessRes.Instance().ExecuteQuery(sql);
                while (sqliteDataReader.Read()) 
                {
                    RDPetMoney tResMoney = new RDPetMoney();
                    tResMoney.id = UtilG.ConvertToInt32(sqliteDataReader["id"]);
                    tResMoney.desc = UtilG.ConvertToString(sqliteDataReader["desc"]);
                    tResMoney.value = UtilG.ConvertToString(sqliteDataReader["value"]);
                    // Ids are the keys, so a second row with the same id makes Add throw.
                    dbDic.Add(tResMoney.id, tResMoney);
                }

                sqliteDataReader.Close();

                mHasAll = true;
            }
        }
    }
}
