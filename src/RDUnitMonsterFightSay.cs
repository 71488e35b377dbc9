/*
 * Reads per-character battle lines from config_fight_say and caches them by kindId in a static
 * dictionary. On a cache miss, GetUnitFightSayData queries the table and copies the three skill
 * lines and three death lines into a FightSayItem. It returns that item, or null when no row
 * exists.
 */
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
    public class RDUnitFightSay: RD
    {
        /// <summary>
        /// Column ordinals for config_fight_say, matched by position against SELECT *.
        /// </summary>
        private readonly static Dictionary<string, int> ModelPVPSys = new Dictionary<string, int>()
        {
            {"id", 0},
            {"name", 1},
            {"skillSay1", 2},
            {"skillSay2", 3},
            {"skillSay3", 4},
            {"deathSay1", 5},
            {"deathSay2", 6},
            {"deathSay3", 7},
        };

        /// <summary>
        /// Empty: merging a DNet leaves this type unchanged.
        /// </summary>
        public override void CombineNet(DNet _obj)
        {

        }

        private static Dictionary<int, FightSayItem> mUnitFightSayData = new Dictionary<int, FightSayItem>();

        public static FightSayItem GetUnitFightSayData(int kindId)
        {
            if (!mUnitFightSayData.ContainsKey(kindId))
            {
                // The kindId is matched against the table's id column.
                string sql = "SELECT * FROM config_fight_say WHERE id =" + kindId;
                Mono.Data.Sqlite.SqliteDataReader dataReader = DbAccessUnit.Instance().ExecuteQuery(sql);

                while (dataReader.Read())
                {
                    FightSayItem item = new FightSayItem();
                    item.kindId = UtilG.ConvertToInt32(dataReader[ModelPVPSys["id"]]);
                    item.skillSay1 = UtilG.ConvertToString(dataReader[ModelPVPSys["skillSay1"]]);
                    item.skillSay2 = UtilG.ConvertToString(dataReader[ModelPVPSys["skillSay2"]]);
                    item.skillSay3 = UtilG.ConvertToString(dataReader[ModelPVPSys["skillSay3"]]);

                    item.deathSay1 = UtilG.ConvertToString(dataReader[ModelPVPSys["deathSay1"]]);
                    item.deathSay2 = UtilG.ConvertToString(dataReader[ModelPVPSys["deathSay2"]]);
                    item.deathSay3 = UtilG.ConvertToString(dataReader[ModelPVPSys["deathSay3"]]);

                    // Stored under the requested kindId rather than the id read from the row.
                    mUnitFightSayData.Add(kindId, item);
                }
                dataReader.Close();
            }

            // A kindId with no row is not cached, so it is queried again on each call.
            if (mUnitFightSayData.ContainsKey(kindId))
            {
                return mUnitFightSayData[kindId];
            }
            else
            {
                return null;
            }
        }
    }


    /// <summary>
    /// Plain holder of one row's lines, filled only by GetUnitFightSayData.
    /// </summary>
    public class FightSayItem
    {
        public int kindId;
        public string name;
        public string skillSay1;
        public string skillSay2;
        public string skillSay3;

        public string deathSay1;
        public string deathSay2;
        public string deathSay3;
    }
}
