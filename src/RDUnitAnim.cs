/*
 * Loads animation rows from the config_anim table on demand and caches them in a shared static
 * dictionary by id. GetInfoAnim first checks the cache. On a miss it queries one id, derives the
 * shake split from the rate string and stores every returned row. It then reads the cache again
 * and logs a warning when it finds nothing or an entry with no name.
 */
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
    /// <summary>
    /// 表示动作信息
    /// </summary>
    [System.Serializable]
    public class RDUnitAnim
    {
        /// <summary>
        /// Shared by all callers and never cleared, so an id that has a row is queried at most
        /// once; an id with no row is queried again on every call.
        /// </summary>
        public static Dictionary<int, RDUnitAnim> unitAnimDic = new Dictionary<int, RDUnitAnim>();

       
        /// <summary>
        /// Column ordinals for the reader; they assume SELECT * returns the columns in this order.
        /// </summary>
        private readonly static Dictionary<string, int> ModelUnitAnim = new Dictionary<string, int>()
        {
            {"id", 0},
            {"name", 1},
            {"length", 2},
            {"rate", 3},
        };

        public int id;
        public string name;
        public float length;
        public string rate;
        public RDParticle effect;
        public float timeShakeBefore;
        public float timeShakeAfter;
        /// <summary>
        /// 返回动画信息
        /// </summary>
        public static RDUnitAnim GetInfoAnim(int _id)
        {
            RDUnitAnim result = null;
            if (unitAnimDic.ContainsKey(_id))
            {
                result = unitAnimDic[_id];
            }
            else
            {
                string sql = "SELECT * FROM config_anim where id = " + _id;
                Mono.Data.Sqlite.SqliteDataReader dataReader = DbAccessUnit.Instance().ExecuteQuery(sql);
                while (dataReader.Read())
                {
                    RDUnitAnim _info = new RDUnitAnim();
                    _info.id = UtilG.ConvertToInt32(dataReader[ModelUnitAnim["id"]]);
                    _info.name = UtilG.ConvertToString(dataReader[ModelUnitAnim["name"]]);
                    _info.length = UtilG.ConvertToFloat(dataReader[ModelUnitAnim["length"]]);
                    _info.rate = UtilG.ConvertToString(dataReader[ModelUnitAnim["rate"]]);
                    float _shakefloat = 0;
                    string[] rate = _info.rate.Split(';');
                    if (!string.IsNullOrEmpty(rate[0]))
                    {
                        _shakefloat = float.Parse(rate[0]);
                    }
                    // The first ';' part of rate is a fraction of length: length 2.0 with rate
                    // "0.3" gives 0.6 before and 1.4 after, and an empty first part puts the whole
                    // length after.
                    _info.timeShakeBefore = _info.length * _shakefloat;
                    _info.timeShakeAfter = _info.length - _info.timeShakeBefore;
                    unitAnimDic.Add(_info.id, _info);
                }
                dataReader.Close();

                if (unitAnimDic.ContainsKey(_id))
                {
                    result = unitAnimDic[_id];
                }
                else
                {
                    result = null;
                }
            }

            if (result == null || string.IsNullOrEmpty(result.name))
            {
                UtilG.LogWarning("动画文件目前不存在, _id = " + _id);
            }
            return result;
        }

    }
}
