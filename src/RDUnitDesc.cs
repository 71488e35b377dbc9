/*
 * Provides character profile text from the config_base_desc table, keyed by kindId. On a cache
 * miss, GetUnitDesc loads the row from the database and copies every column named in
 * ModelUnitDescItem into an RDUnitDescItem. It returns the cached item, or null when the table has
 * no row. RDUnitDescItem simply holds those strings plus the kindId.
 */
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
    /// <summary>
    /// 人物介绍
    /// </summary>
    public class RDUnitDesc:RD
    {
        /// <summary>
        /// Static cache shared by all callers; entries are only added, never removed, and a kindId
        /// with no row is looked up again on each call.
        /// </summary>
        private static Dictionary<int, RDUnitDescItem> mUnitDescDic = new Dictionary<int, RDUnitDescItem>();
        /// <summary>
        /// Maps each column name to its ordinal in the reader, so the table's column order must
        /// match these indexes.
        /// </summary>
        private readonly static Dictionary<string, int> ModelUnitDescItem = new Dictionary<string, int>()
        {
            {"kindId", 0},
            {"name", 1},
            {"desc", 2},
            {"eName", 3},
            {"jName", 4},
            {"birth", 5},
            {"constellation", 6},
            {"blood", 7},
            {"eye", 8},
            {"hair", 9},
            {"height", 10},
            {"idol", 11},
            {"fear", 12},
            {"introduction", 13},
            {"resume1", 14},
            {"resume2", 15},
            {"resume3", 16},
        };

        #region 合并

        /// <summary>
        /// Empty: calling it with any DNet leaves this type unchanged.
        /// </summary>
        public override void CombineNet(DNet _obj)
        {
        } 
        #endregion

        /// <summary>
        /// 返回人物介绍信息
        /// </summary>
        /// <param name="kindId"></param>
        /// <returns></returns>
        public static RDUnitDescItem GetUnitDesc(int kindId)
        {
            // The query runs only on a cache miss; on a hit the database is not touched.
            if (!mUnitDescDic.ContainsKey(kindId))
            {
                string sql = "SELECT * FROM config_base_desc WHERE kindId =" + kindId;
                Mono.Data.Sqlite.SqliteDataReader dataReader = DbAccessUnit.Instance().ExecuteQuery(sql);
                while (dataReader.Read())
                {
                    RDUnitDescItem item = new RDUnitDescItem();
                    item.kindId = UtilG.ConvertToInt32(dataReader[ModelUnitDescItem["kindId"]]);
                    item.name = UtilG.ConvertToString(dataReader[ModelUnitDescItem["name"]]);
                    item.birth = UtilG.ConvertToString(dataReader[ModelUnitDescItem["birth"]]);
                    item.blood = UtilG.ConvertToString(dataReader[ModelUnitDescItem["blood"]]);
                    item.constellation = UtilG.ConvertToString(dataReader[ModelUnitDescItem["constellation"]]);
                    item.desc = UtilG.ConvertToString(dataReader[ModelUnitDescItem["desc"]]);
                    item.eName = UtilG.ConvertToString(dataReader[ModelUnitDescItem["eName"]]);
                    item.eye = UtilG.ConvertToString(dataReader[ModelUnitDescItem["eye"]]);
                    item.fear = UtilG.ConvertToString(dataReader[ModelUnitDescItem["fear"]]);
                    item.hair = UtilG.ConvertToString(dataReader[ModelUnitDescItem["hair"]]);
                    item.height = UtilG.ConvertToString(dataReader[ModelUnitDescItem["height"]]);
                    item.idol = UtilG.ConvertToString(dataReader[ModelUnitDescItem["idol"]]);
                    item.introduction = UtilG.ConvertToString(dataReader[ModelUnitDescItem["introduction"]]);
                    item.jName = UtilG.ConvertToString(dataReader[ModelUnitDescItem["jName"]]);
                    item.resume1 = UtilG.ConvertToString(dataReader[ModelUnitDescItem["resume1"]]);
                    item.resume2 = UtilG.ConvertToString(dataReader[ModelUnitDescItem["resume2"]]);
                    item.resume3 = UtilG.ConvertToString(dataReader[ModelUnitDescItem["resume3"]]);

                    // Stored under the requested kindId, not the kindId read from the row.
                    mUnitDescDic.Add(kindId, item);
                }
                dataReader.Close();
            }

            // Checked again because the query may return no row, in which case null is returned.
            if (mUnitDescDic.ContainsKey(kindId))
            {
                return mUnitDescDic[kindId];
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Plain data holder filled only by GetUnitDesc; each text field keeps whatever
    /// UtilG.ConvertToString returned for its column.
    /// </summary>
    public class RDUnitDescItem
    {
        public int kindId;
        public string name;
        public string desc;
        public string eName;
        public string jName;
        public string birth;
        public string constellation;
        public string blood;
        public string eye;
        public string hair;
        public string height;
        public string idol;
        public string fear;
        public string introduction;   //自我介绍
        public string resume1;     //履历1
        public string resume2;      //履历2
        public string resume3;      //履历3  
    }
}
