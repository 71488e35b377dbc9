/*
 * Describes a particle effect loaded from config_particle through DbAccessUnit and kept in a
 * static per-id cache. Get returns a cached entry, or runs one query, builds an RDParticle from
 * each row, caches it under its own id and then looks the requested id up again.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;

namespace mivitia.VeldeTor
{
    [System.Serializable]
    public class RDParticle
    {
        public int id;
        public String desc;
        public string path;
        /// <summary>
        /// Entries built by Get always overwrite this default from the blindPoint column.
        /// </summary>
        public Cf.BlindingPosition blindingPosition = Cf.BlindingPosition.FootBetweenLR;
        public List<float> keys = new List<float>();
        public float length;

        /// <summary>
        /// Column name to ordinal position for SELECT * rows; the numbers must follow the column
        /// order of config_particle.
        /// </summary>
        private static Dictionary<string, int> ModelParticle = new Dictionary<string, int>()
        {
            {"id", 0},
            {"kind", 1},
            {"path",2},
            {"desc", 3},
            {"blindPoint", 4},
            {"length", 5},
            {"keys", 6}
        };
        private static Dictionary<int, RDParticle> particleDic = new Dictionary<int, RDParticle>();

        /// <summary>
        /// Misses are not cached, so an unknown id queries the table and logs a warning on every
        /// call.
        /// </summary>
        public static RDParticle Get(int _id)
        {
            if (particleDic.ContainsKey(_id))
            {
                return particleDic[_id];
            }

            String sql = "SELECT * FROM config_particle where id = " + _id;
            SqliteDataReader tSqliteDataReader = DbAccessUnit.Instance().ExecuteQuery(sql);

            while (tSqliteDataReader.Read())
            {
                RDParticle tParticle = new RDParticle();
                tParticle.id = UtilG.ConvertToInt32(tSqliteDataReader[ModelParticle["id"]]);

                tParticle.desc = UtilG.ConvertToString(tSqliteDataReader[ModelParticle["desc"]]);
                // The stored path is the column value with the prefix added, so a value x becomes
                // "Effect/Rg/Prefab/x".
                tParticle.path = "Effect/Rg/Prefab/" + UtilG.ConvertToString(tSqliteDataReader[ModelParticle["path"]]);

                int tvalue = UtilG.ConvertToInt32(tSqliteDataReader[ModelParticle["blindPoint"]]);
                // 0 maps to ChestPoint; any other integer is cast straight to the enum, and C#
                // accepts values that have no named member.
                if (tvalue == 0)
                {
                    tParticle.blindingPosition = Cf.BlindingPosition.ChestPoint;
                }
                else
                {
                    tParticle.blindingPosition = (Cf.BlindingPosition) tvalue;
                }

                tParticle.length = UtilG.ConvertToFloat(tSqliteDataReader[ModelParticle["length"]]);
                string keysDatas = UtilG.ConvertToString(tSqliteDataReader[ModelParticle["keys"]]);
                if (!string.IsNullOrEmpty(keysDatas))
                {
                    // Empty pieces are skipped, so "0.2;0.5;" gives keys [0.2, 0.5]; float.Parse
                    // uses the current culture and throws on text it cannot parse.
                    var datas = keysDatas.Split(';');
                    foreach (var data in datas)
                    {
                        if (!string.IsNullOrEmpty(data))
                        {
                            float resId = float.Parse(data);
                            tParticle.keys.Add(resId);
                        }
                    }
                }

                // Keyed by the row's id; a repeated id would make Add throw.
                particleDic.Add(tParticle.id, tParticle);
            }
            tSqliteDataReader.Close();



            if (particleDic.ContainsKey(_id))
            {
                return particleDic[_id];
            }
            else
            {
                UtilG.LogWarning("粒子文件目前不存在, _id = " + _id);
                return null;
                
            }
        }
    }
}
