/*
 * Loads dungeon configuration from a SQLite database on demand and keeps it in static caches
 * shared by the whole process. Maps refer to blocks and cities, blocks refer to levels for three
 * difficulties, and City and Shilianta records hold level id lists. Each Get...ById method answers
 * from its cache; on a miss it runs a SELECT by id, parses ';'-separated id lists and caches every
 * row read. The bulk loaders enumerate ids and send each one through the matching single loader.
 * Level rows also take a fight count from RDNMap.mLevelsFightNum, so they match server data only
 * if RDNMap has merged it first.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace mivitia.VeldeTor
{

    /// <summary>
    /// An instance stands for one map: blockDic and cityDic map ids to the cached Block and City
    /// objects. RDNMap also builds instances to hold server progress.
    /// </summary>
    public class RDMap : RD
    {
        #region 地下城
        /// <summary>
        /// Each Model... table maps a column name to its ordinal, and every loader reads a SELECT *
        /// row by that position. The column order of config_map, config_block, config_levels,
        /// config_city and config_shilianta must therefore match these numbers; for example,
        /// ModelLevels["lv"] = 12 reads the thirteenth column.
        /// </summary>
        private static Dictionary<string, int> ModelMap;
        private static Dictionary<string, int> ModelBlock;
        private static Dictionary<string, int> ModelLevels;
        private static Dictionary<string, int> ModelCity;
        private static Dictionary<string, int> ModelShiLianTa;

        public int id;
        public string name = string.Empty;
        public string desc = string.Empty;
        public string dropNorStr = string.Empty;
        public string dropHardStr = string.Empty;
        public string dropHellStr = string.Empty;
        /// <summary>
        /// Keyed by the ids listed in the row. A value is null when GetBlockById found no row for
        /// that id, and a repeated id in the list throws on Add.
        /// </summary>
        public Dictionary<int, RDMap.Block> blockDic = new Dictionary<int, RDMap.Block>();
        public Dictionary<int, RDMap.City> cityDic = new Dictionary<int, RDMap.City>();

        /// <summary>
        /// The static constructor runs before the first access to any static member, so the column
        /// tables exist before any loader reads them.
        /// </summary>
        static RDMap()
        {
            ModelMap = new Dictionary<string, int>
            {
                { "id", 0 },
                { "name", 1 },
                { "desc", 2 },
                { "blockList", 3 },
                { "cityList", 4 }
            };

            ModelBlock = new Dictionary<string, int>
            {
                { "id", 0 },
                { "name", 1 },
                { "desc", 2 },
                { "levelsListNormal", 3 },
                { "levelsListHard", 4 },
                { "levelsListHell", 5 },
                { "dropListNormal", 6 },
                { "dropListHard", 7 },
                { "dropListHell", 8 }
            };
            ModelLevels = new Dictionary<string, int>
            {
                { "id", 0 },
                { "name", 1 },
                { "desc", 2 },
                { "monster", 3 },
                { "power", 4 },
                { "consumpPVP", 5 },
                { "degree", 6 },
                { "teamMax", 7 },
                { "awardExp", 8 },
                { "scene", 9 },
                { "item", 10 },
                { "supportPetTeamId", 11 },
                { "lv", 12 }
            };
            ModelCity = new Dictionary<string, int>
            {
                { "id", 0 },
                { "name", 1 },
                { "desc", 2 },
                { "levelsList", 3 },
                { "needLv", 4 },
                { "dropList", 5 }
            };
            ModelShiLianTa = new Dictionary<string, int>
            {
                { "id", 0 },
                { "name", 1 },
                { "desc", 2 },
                { "levelsList", 3 },
                { "needLv", 4 },
                { "dropList", 5 }
            };
        }

        /// <summary>
        /// Caches keyed by id, filled only by the loaders below and never cleared, so later
        /// database changes to an id already loaded are not seen. Block and City objects in them
        /// are also changed by AddPkList and AddCityF, and through lists that RDNMap shares with
        /// its own copies.
        /// </summary>
        private static Dictionary<int, RDMap> dbDic = new Dictionary<int, RDMap>();
        private static Dictionary<int, RDMap.Block> dbBlockDic = new Dictionary<int, RDMap.Block>();
        private static Dictionary<int, RDMap.City> dbCityDic = new Dictionary<int, RDMap.City>();
        private static Dictionary<int, RDMap.Shilianta> dbShiliantaDic = new Dictionary<int, RDMap.Shilianta>();
        private static Dictionary<int, RDMap.Levels> dbLevelsDic = new Dictionary<int, RDMap.Levels>();
        /// <summary>
        /// Set once the whole table has been enumerated; after that, GetAllCitys and GetShiliantas
        /// skip the database.
        /// </summary>
        private static bool mHasLoadCitys = false;
        private static bool mHasLoadShiliantas = false;

        /// <summary>
        /// The degree column is cast straight to this enum, so a value outside 1 to 3 is kept as an
        /// unnamed enum value rather than rejected.
        /// </summary>
        public enum LevelsDegress
        {
            Normal = 1,
            Hard = 2,
            Hell = 3
        }

        /// <summary>
        /// Returns the cached level, loading it on a miss. The fight count comes from
        /// RDNMap.mLevelsFightNum: it is -1 when that table has no entry at load time. On later
        /// cache hits it is overwritten only when an entry exists, so a count dropped from the
        /// server table keeps its last value. Returns null and logs a warning when no row has that
        /// id.
        /// </summary>
        public static RDMap.Levels GetLevelById(int levelId)
        {
            if (!dbLevelsDic.ContainsKey(levelId))
            {
                string sql = "SELECT * FROM config_levels WHERE id =" + levelId;
                SqliteDataReader reader = DbAccessCommon.Instance().ExecuteQuery(sql);
                while (reader.Read())
                {
                    RDMap.Levels level = new RDMap.Levels();
                    level.id = UtilG.ConvertToInt32(reader[(int) RDMap.ModelLevels["id"]]);
                    // Rows with id 0 are skipped and not cached, so GetLevelById(0) queries again
                    // on every call and ends in the null-and-warning path.
                    if (level.id == 0)
                        continue;
                    level.name = UtilG.ConvertToString(reader[(int) RDMap.ModelLevels["name"]]);
                    level.desc = UtilG.ConvertToString(reader[(int) RDMap.ModelLevels["desc"]]);
                    string str1 = UtilG.ConvertToString(reader[(int) RDMap.ModelLevels["monster"]]);
                    // The monster column holds team ids separated by ';'; for example,
                    // "3001;3002;" gives [3001, 3002]. Empty pieces from a trailing ';' are
                    // skipped, while a non-numeric piece makes int.Parse throw.
                    if (!string.IsNullOrEmpty(str1))
                    {
                        char[] chArray = new char[1] {';'};
                        foreach (string str2 in str1.Split(chArray))
                        {
                            if (!string.IsNullOrEmpty(str2))
                            {
                                int num = int.Parse(str2);
                                level.monsterIDList.Add(num);
                            }
                        }
                    }
                    level.consumpPVP = UtilG.ConvertToInt32(reader[(int) RDMap.ModelLevels["consumpPVP"]]);
                    level.sceneID = UtilG.ConvertToInt32(reader[(int) RDMap.ModelLevels["scene"]]);
                    level.power = UtilG.ConvertToInt32(reader[(int) RDMap.ModelLevels["power"]]);
                    level.dregree = (RDMap.LevelsDegress) UtilG.ConvertToInt32(reader[(int) RDMap.ModelLevels["degree"]]);
                    level.teamMax = UtilG.ConvertToInt32(reader[(int) RDMap.ModelLevels["teamMax"]]);
                    level.supportPetTeamId = UtilG.ConvertToInt32(reader[(int) RDMap.ModelLevels["supportPetTeamId"]]);
                    level.awardExp = UtilG.ConvertToInt32(reader[(int) RDMap.ModelLevels["awardExp"]]);
                    level.item = UtilG.ConvertToString(reader[(int) RDMap.ModelLevels["item"]]);
                    level.lv = UtilG.ConvertToInt32(reader[(int) RDMap.ModelLevels["lv"]]);
                    if (RDNMap.mLevelsFightNum.ContainsKey(level.id))
                    {
                        level.fightNum = RDNMap.mLevelsFightNum[level.id];
                    }
                    else
                    {
                        level.fightNum = -1;
                    }
                    // Add throws if the id is already cached, which can only happen here if the
                    // query returns more than one row with that id.
                    RDMap.dbLevelsDic.Add(level.id, level);
                }
                reader.Close();
                reader = (SqliteDataReader) null;
            }
            else if (RDNMap.mLevelsFightNum.ContainsKey(levelId))
            {
                // On a cache hit the stored count is refreshed when the server table has an entry;
                // otherwise the earlier value, possibly -1, stays.
                RDMap.dbLevelsDic[levelId].fightNum = RDNMap.mLevelsFightNum[levelId];
            }

            if (dbLevelsDic.ContainsKey(levelId))
            {
                return dbLevelsDic[levelId];
            }

            UtilG.LogWarning("GetLevelById 获取关卡异常 关卡不存在 levelId = " + levelId);
            return null;
        }

        /// <summary>
        /// Returns the cached block, loading it on a miss. Each level id in the three difficulty
        /// lists is also passed through GetLevelById, so those levels are cached before the block
        /// is used. Level ids are stored even when GetLevelById finds no row. Returns null with a
        /// warning when no block row exists.
        /// </summary>
        public static RDMap.Block GetBlockById(int bolckId)
        {
            if (!dbBlockDic.ContainsKey(bolckId))
            {
                string sql = "SELECT * FROM config_block WHERE id = " + bolckId;
                SqliteDataReader reader = DbAccessCommon.Instance().ExecuteQuery(sql);
                while (reader.Read())
                {
                    RDMap.Block block = new RDMap.Block();
                    block.id = UtilG.ConvertToInt32(reader[(int) RDMap.ModelBlock["id"]]);
                    block.name = UtilG.ConvertToString(reader[(int) RDMap.ModelBlock["name"]]);
                    block.desc = UtilG.ConvertToString(reader[(int) RDMap.ModelBlock["desc"]]);
                    block.dropNorStr = UtilG.ConvertToString(reader[(int) RDMap.ModelBlock["dropListNormal"]]);
                    // Level lists are ';'-separated ids; for example, "101;102" gives [101, 102].
                    // Unlike the monster list, empty pieces are not skipped, so a trailing ';'
                    // makes Convert.ToInt32 throw FormatException. The same parsing repeats for
                    // the hard and hell columns.
                    string str1 = UtilG.ConvertToString(reader[(int) RDMap.ModelBlock["levelsListNormal"]]);
                    if (!string.IsNullOrEmpty(str1))
                    {
                        char[] chArray = new char[] { ';' };
                        foreach (string str2 in str1.Split(chArray))
                        {
                            int int32 = System.Convert.ToInt32(str2);
                            RDMap.GetLevelById(int32);
                            block.levelsNorDic.Add(int32);
                        }
                    }
                    string str3 = UtilG.ConvertToString(reader[(int) RDMap.ModelBlock["levelsListHard"]]);
                    if (!string.IsNullOrEmpty(str3))
                    {
                        char[] chArray = new char[] { ';' };
                        foreach (string str2 in str3.Split(chArray))
                        {
                            int int32 = System.Convert.ToInt32(str2);
                            RDMap.GetLevelById(int32);
                            block.levelsHardDic.Add(int32);
                        }
                    }
                    string str4 = UtilG.ConvertToString(reader[(int) RDMap.ModelBlock["levelsListHell"]]);
                    if (!string.IsNullOrEmpty(str4))
                    {
                        char[] chArray = new char[] { ';' };
                        foreach (string str2 in str4.Split(chArray))
                        {
                            int int32 = System.Convert.ToInt32(str2);
                            RDMap.GetLevelById(int32);
                            block.levelsHellDic.Add(int32);
                        }
                    }
                    // Drop columns are stored as raw strings; no parsing happens here.
                    block.dropHardStr = UtilG.ConvertToString(reader[(int) RDMap.ModelBlock["dropListHard"]]);
                    block.dropHellStr = UtilG.ConvertToString(reader[(int) RDMap.ModelBlock["dropListHell"]]);

                    RDMap.dbBlockDic.Add(block.id, block);
                }
                reader.Close();
                reader = (SqliteDataReader) null;
            }

            if (RDMap.dbBlockDic.ContainsKey(bolckId))
            {
                return RDMap.dbBlockDic[bolckId];
            }

            UtilG.LogWarning("RDMap.Block GetBlockById 获取区域块信息异常 bolckId = " + bolckId);
            return null;
        }

        /// <summary>
        /// Returns the cached city, loading it on a miss. Unlike GetBlockById, it stores the level
        /// ids without loading the levels. pkLevelsIDList and f are left empty here and are filled
        /// later through AddPkList and AddCityF. Returns null with a warning when no row exists.
        /// </summary>
        public static RDMap.City GetCityById(int cityId)
        {
            if (!dbCityDic.ContainsKey(cityId))
            {
                string sql = "SELECT * FROM config_city WHERE id =" + cityId;
                SqliteDataReader reader = DbAccessCommon.Instance().ExecuteQuery(sql);
                while (reader.Read())
                {
                    RDMap.City city = new RDMap.City();
                    city.id = UtilG.ConvertToInt32(reader[(int) RDMap.ModelCity["id"]]);
                    city.name = UtilG.ConvertToString(reader[(int) RDMap.ModelCity["name"]]);
                    city.desc = UtilG.ConvertToString(reader[(int) RDMap.ModelCity["desc"]]);
                    city.dropList = UtilG.ConvertToString(reader[(int) RDMap.ModelCity["dropList"]]);
                    string str1 = UtilG.ConvertToString(reader[(int) RDMap.ModelCity["levelsList"]]);
                    if (!string.IsNullOrEmpty(str1))
                    {
                        char[] chArray = new char[] { ';' };
                        foreach (string str2 in str1.Split(chArray))
                        {
                            int int32 = System.Convert.ToInt32(str2);
                            city.levelsIDList.Add(int32);
                        }
                    }
                    city.needLv = UtilG.ConvertToInt32(reader[(int) RDMap.ModelCity["needLv"]]);
                    RDMap.dbCityDic.Add(city.id, city);
                }
                reader.Close();
                reader = (SqliteDataReader) null;
            }

            if (RDMap.dbCityDic.ContainsKey(cityId))
            {
                return RDMap.dbCityDic[cityId];
            }

            UtilG.LogWarning("获取地下城信息异常  RDMap.City GetCityById cityId = " + cityId);
            return null;
        }


        /// <summary>
        /// Appends each id in _pkList to the cached city's pkLevelsIDList. That list is never
        /// cleared, so calling this again with the same ids adds them again. Does nothing for a
        /// null or empty list, or when the city is not cached yet, since only GetCityById fills the
        /// cache.
        /// </summary>
        public static void AddPkList(int _id, List<int> _pkList)
        {
            if (_pkList == null || _pkList.Count == 0)
            {
                return;
            }
            for (int i = 0; i < _pkList.Count; i++)
            {
                if (dbCityDic.ContainsKey(_id))
                {
                    dbCityDic[_id].pkLevelsIDList.Add(_pkList[i]);
                }
            }
        }
        /// <summary>
        /// Overwrites f on the cached city with _f. A city not yet loaded through GetCityById is
        /// skipped without notice.
        /// </summary>
        public static void AddCityF(int _id, string _f)
        {
            if (dbCityDic.ContainsKey(_id))
            {
                dbCityDic[_id].f = _f;
            }
        }

        /// <summary>
        /// Follows the same load-on-miss pattern as GetCityById, over config_shilianta. Level ids
        /// are stored as parsed without loading the levels, and a missing row returns null with a
        /// warning.
        /// </summary>
        public static RDMap.Shilianta GetShiliantaById(int shiliantaId)
        {
            if (!dbShiliantaDic.ContainsKey(shiliantaId))
            {
                string sql = "SELECT * FROM config_shilianta WHERE id =" + shiliantaId;
                SqliteDataReader reader = DbAccessCommon.Instance().ExecuteQuery(sql);
                while (reader.Read())
                {
                    RDMap.Shilianta shilianta = new RDMap.Shilianta();
                    shilianta.id = UtilG.ConvertToInt32(reader[(int) RDMap.ModelShiLianTa["id"]]);
                    shilianta.name = UtilG.ConvertToString(reader[(int) RDMap.ModelShiLianTa["name"]]);
                    shilianta.desc = UtilG.ConvertToString(reader[(int) RDMap.ModelShiLianTa["desc"]]);
                    shilianta.dropList = UtilG.ConvertToString(reader[(int) RDMap.ModelShiLianTa["dropList"]]);
                    string str1 = UtilG.ConvertToString(reader[(int) RDMap.ModelShiLianTa["levelsList"]]);
                    if (!string.IsNullOrEmpty(str1))
                    {
                        char[] chArray = new char[] { ';' };
                        foreach (string str2 in str1.Split(chArray))
                        {
                            int int32 = System.Convert.ToInt32(str2);
                            shilianta.levelsIDList.Add(int32);
                        }
                    }
                    shilianta.needLv = UtilG.ConvertToInt32(reader[(int) RDMap.ModelShiLianTa["needLv"]]);
                    RDMap.dbShiliantaDic.Add(shilianta.id, shilianta);
                }
                reader.Close();
                reader = (SqliteDataReader) null;
            }

            if (RDMap.dbShiliantaDic.ContainsKey(shiliantaId))
            {
                return RDMap.dbShiliantaDic[shiliantaId];
            }

            UtilG.LogWarning("获取地下城信息异常  RDMap.Shilianta GetShiliantaById shiliantaId = " + shiliantaId);
            return null;
        }

        /// <summary>
        /// Caches every city with a positive id by calling GetCityById for each; callers reach the
        /// results afterwards through GetCityById. The flag is set before the query, so every later
        /// call returns at once.
        /// </summary>
        public static void GetAllCitys()
        {
            if (mHasLoadCitys)
            {
                return;
            }

            mHasLoadCitys = true;

            string sql = "SELECT id FROM config_city WHERE id > 0 ";
            SqliteDataReader reader = DbAccessCommon.Instance().ExecuteQuery(sql);
            while (reader.Read())
            {
                int id = UtilG.ConvertToInt32(reader[0]);
                GetCityById(id);
            }
            reader.Close();
            reader = null;
        }

        /// <summary>
        /// Loads every positive-id row once, then returns the cache dictionary itself. It therefore
        /// also holds entries loaded earlier by id, and changes callers make to it change the
        /// cache.
        /// </summary>
        public static Dictionary<int, RDMap.Shilianta> GetShiliantas()
        {
            if (!RDMap.mHasLoadShiliantas)
            {
                RDMap.mHasLoadShiliantas = true;
                string sql = "SELECT id FROM config_shilianta WHERE id > 0 ";
                SqliteDataReader reader = DbAccessCommon.Instance().ExecuteQuery(sql);
                while (reader.Read())
                {
                    int int32 = UtilG.ConvertToInt32(reader["id"]);
                    RDMap.GetShiliantaById(int32);
                }
                reader.Close();
                reader = (SqliteDataReader) null;
            }
            return RDMap.dbShiliantaDic;
        }

        private static bool mHasLoadAllMap = false;
        /// <summary>
        /// Loads every map with a positive id through GetMapById and returns the cache dictionary
        /// itself. The flag is set only after the reader finishes, so if loading throws, the next
        /// call tries again; maps already cached are not reloaded.
        /// </summary>
        public static Dictionary<int, RDMap> GetAllMaps()
        {
            if (!mHasLoadAllMap)
            {
                string sql = "SELECT id FROM config_map WHERE id > 0";
                SqliteDataReader reader = DbAccessCommon.Instance().ExecuteQuery(sql);
                while (reader.Read())
                {
                    GetMapById(UtilG.ConvertToInt32(reader[0]));
                }

                reader.Close();
                reader = (SqliteDataReader) null;

                mHasLoadAllMap = true;
            }

            return dbDic;
        }

        /// <summary>
        /// Returns the cached map, loading it on a miss. Loading a map also loads and caches every
        /// block and city it lists, and through the blocks, their levels. Unlike the other loaders,
        /// a missing row returns null without a warning.
        /// </summary>
        public static RDMap GetMapById(int mapId)
        {
            if (!dbDic.ContainsKey(mapId))
            {
                string sql = "SELECT * FROM config_map WHERE id =" + mapId;
                SqliteDataReader reader = DbAccessCommon.Instance().ExecuteQuery(sql);
                while (reader.Read())
                {
                    RDMap map = new RDMap();
                    map.id = UtilG.ConvertToInt32(reader[(int) RDMap.ModelMap["id"]]);
                    map.name = UtilG.ConvertToString(reader[(int) RDMap.ModelMap["name"]]);
                    map.desc = UtilG.ConvertToString(reader[(int) RDMap.ModelMap["desc"]]);
                    string str1 = UtilG.ConvertToString(reader[(int) RDMap.ModelMap["blockList"]]);
                    if (!string.IsNullOrEmpty(str1))
                    {
                        char[] chArray = new char[] { ';' };
                        foreach (string str2 in str1.Split(chArray))
                        {
                            // The listed id is used as the key rather than the loaded block's id,
                            // so a missing block still gets an entry with a null value.
                            int key = System.Convert.ToInt32(str2);
                            RDMap.Block block = RDMap.GetBlockById(key);
                            map.blockDic.Add(key, block);
                        }
                    }
                    string str3 = UtilG.ConvertToString(reader[(int) RDMap.ModelMap["cityList"]]);
                    if (!string.IsNullOrEmpty(str3))
                    {
                        char[] chArray = new char[] { ';' };
                        foreach (string str2 in str3.Split(chArray))
                        {
                            int int32 = System.Convert.ToInt32(str2);
                            RDMap.City cityById = RDMap.GetCityById(int32);
                            map.cityDic.Add(int32, cityById);
                        }
                    }
                    RDMap.dbDic.Add(map.id, map);
                }
                reader.Close();
                reader = (SqliteDataReader) null;
            }

            if (RDMap.dbDic.ContainsKey(mapId))
            {
                return RDMap.dbDic[mapId];
            }

            return null;
        }


        public override void CombineNet(DNet _data)
        {
        }


        /// <summary>
        /// Configuration for one block; the three level id lists keep ids per difficulty in table
        /// order. progress and f are not read from the database: RDNMap sets them from server data
        /// on its own Block copies.
        /// </summary>
        public class Block
        {
            public int id = 0;
            public int progress = 0;
            public string name = string.Empty;
            public string desc = string.Empty;
            public System.Collections.Generic.List<int> levelsNorDic = new System.Collections.Generic.List<int>();

            public System.Collections.Generic.List<int> levelsHardDic = new System.Collections.Generic.List<int>();

            public System.Collections.Generic.List<int> levelsHellDic = new System.Collections.Generic.List<int>();
            public System.Collections.Generic.List<int> dropNorList = new System.Collections.Generic.List<int>();
            public System.Collections.Generic.List<int> dropHardList = new System.Collections.Generic.List<int>();
            public System.Collections.Generic.List<int> dropHellList = new System.Collections.Generic.List<int>();
            public string dropNorStr = string.Empty;
            public string dropHardStr = string.Empty;
            public string dropHellStr = string.Empty;

            public string f = string.Empty;


            public Block()
            {
            }
        }

        /// <summary>
        /// Configuration for one city with server state merged in. progress and t are set only on
        /// copies RDNMap builds, while AddCityF and AddPkList also write f and pkLevelsIDList onto
        /// the cached instance.
        /// </summary>
        public class City
        {
            public int id = 0;
            public int progress = 0;
            public int needLv = 0;
            public string f;
            public int t = 0;
            public string name = string.Empty;
            public string desc = string.Empty;
            public string dropList = string.Empty;
            public System.Collections.Generic.List<int> levelsIDList = new System.Collections.Generic.List<int>();
            public System.Collections.Generic.List<int> pkLevelsIDList = new System.Collections.Generic.List<int>();

            public City()
            {
            }
        }

        /// <summary>
        /// Same shape as City without pk ids; filled from config_shilianta by GetShiliantaById.
        /// </summary>
        public class Shilianta
        {
            public int id = 0;
            public int progress = 0;
            public int needLv = 0;
            public string f;
            public int t = 0;
            public string name = string.Empty;
            public string desc = string.Empty;
            public string dropList = string.Empty;
            public System.Collections.Generic.List<int> levelsIDList = new System.Collections.Generic.List<int>();

            public Shilianta()
            {
            }
        }

        /// <summary>
        /// Configuration for one level, filled by GetLevelById. Team and scene objects are resolved
        /// on first access and then cached in the private fields.
        /// </summary>
        public class Levels
        {
            public RDMap.LevelsDegress dregree = RDMap.LevelsDegress.Normal;
            public int id;
            public int consumpPVP;
            public int lv;

            /// <summary>
            /// -1 means the server fight-count table had no entry when the level was loaded.
            /// </summary>
            public int fightNum = 0;

            public string name = string.Empty;
            public string desc = string.Empty;
            public System.Collections.Generic.List<int> monsterIDList = new System.Collections.Generic.List<int>();
            private System.Collections.Generic.List<LSTeam> mMonsterList;

            public int supportPetTeamId;

            private LSTeam mSupportPetTeam;

            public int power;
            public int teamMax;
            public int sceneID;

            private RDScene mScene;

            public int awardExp;
            public string item;

            public int doubleNum = 1;

            /// <summary>
            /// Built on first read by resolving each monster team id through
            /// RDUnit.GetTeamUnitByTeamId and dropping ids that resolve to null, so it can be
            /// shorter than monsterIDList. The result is kept, so later edits to monsterIDList are
            /// ignored until the setter assigns null.
            /// </summary>
            public System.Collections.Generic.List<LSTeam> monsterList
            {
                get
                {
                    if (mMonsterList == null)
                    {
                        mMonsterList = new System.Collections.Generic.List<LSTeam>();
                        foreach (int teamId in monsterIDList)
                        {
                            LSTeam t = RDUnit.GetTeamUnitByTeamId(teamId);
                            if (t != null)
                            {
                                mMonsterList.Add(t);
                            }
                        }
                    }
                    return mMonsterList;
                }
                set { if (mMonsterList != value) { mMonsterList = value; } }
            }


            /// <summary>
            /// On first read, looks up supportPetTeamId; when the lookup gives null, an empty new
            /// LSTeam is kept instead. The getter therefore never returns null, and assigning null
            /// through the setter only forces a fresh lookup on the next read.
            /// </summary>
            public LSTeam supportPetTeam
            {
                get
                {
                    if (mSupportPetTeam == null)
                    {
                        mSupportPetTeam = new LSTeam();
                        LSTeam team = RDUnit.GetTeamUnitByTeamId(supportPetTeamId);
                        if (team != null)
                        {
                            mSupportPetTeam = team;
                        }
                    }
                    return mSupportPetTeam;
                }
                set { if (mSupportPetTeam != value) { mSupportPetTeam = value; } }

            }

            /// <summary>
            /// Calls RDScene.GetById(sceneID) on first read. Only a non-null result is kept, so a
            /// failed lookup is retried on every read.
            /// </summary>
            public RDScene scene
            {
                get
                {
                    if (mScene == null)
                    {
                        mScene = RDScene.GetById(sceneID);
                    }
                    return mScene;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Server payload for map progress, merged by RDNMap.CombineNet with RDMap's cached
    /// configuration.
    /// </summary>
    public class DNetMap : DNet
    {
        public List<DNetMap.DNetLevelsInfo> blocks;
        public List<DNetMap.DNetCity> city;
        /// <summary>
        /// bnum and cnum are ';'-separated 'levelId,count' pairs that RDNMap parses into
        /// RDNMap.mLevelsFightNum.
        /// </summary>
        public string bnum;
        public string cnum;

        /// <summary>
        /// One city group: RDNMap uses i as the group's RDMap id and turns each entry of ts into a
        /// City.
        /// </summary>
        public class DNetCity : DNet
        {
            public int i;
            public List<DNetMap.DNetLevelsInfo> ts;
            public string f;
        }

        /// <summary>
        /// Per-entry state: RDNMap copies i to the entry's id, c to progress, and f, plus t for
        /// cities, and reads pkstr as comma-separated level ids.
        /// </summary>
        public class DNetLevelsInfo : DNet
        {
            public int i;
            public int c;
            public string f;
            public int t;
            public string pkstr;
            public int fightNum;
        }
    }
}
