/*
 * Answers level, feeding and evolution questions from four config tables, each cached in its own
 * static dictionary on first lookup. GetByLv loads one row per level with a value for each star
 * from 1 to 7, and GetUnitExp picks one of those values by star. EatCost and EatExp give the cost
 * and the experience of consuming a unit. UnitEvolveInfo and GetMaxEvolvePoint read the evolution
 * row for a star. Each loader follows the same pattern: check the cache, query on a miss, add each
 * returned row, then read the cache.
 */
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
    /// <summary>
    /// 处理与经验相关的信息
    /// </summary>
    public class RDUnitExp : RD
    {
        /// <summary>
        /// Ordinals for config_unit_exp: the level first, then one column for each star from 1 to
        /// 7.
        /// </summary>
        private readonly static Dictionary<string, int> ModelUnitExp = new Dictionary<string, int>()
        {
            {"lv", 0},
            {"star1", 1},
            {"star2", 2},
            {"star3", 3},
            {"star4", 4},
            {"star5", 5},
            {"star6", 6},
            {"star7", 7},
        };

        // 吃掉组件会提供固定经验，这是经验公式
        private readonly static Dictionary<string, int> ModelEatExp = new Dictionary<string, int>()
        {
            {"star", 0},  // 被吃的单位星级
            {"baseExp", 1},
            {"addExp", 2},
            {"lvMax", 3},  // 吃掉时能达到的最大等级是多少
        };

        /// <summary>
        /// Ordinals for config_eat_cost: the eater's star, then the cost of eating a unit of each
        /// star from 1 to 7.
        /// </summary>
        private readonly static Dictionary<string, int> ModelEatCost = new Dictionary<string, int>()
        {
            {"star", 0},
            {"star1", 1},
            {"star2", 2},
            {"star3", 3},
            {"star4", 4},
            {"star5", 5},
            {"star6", 6},
            {"star7", 7},
        };

        /// <summary>
        /// Ordinals for config_unit_evolve; needItemNum is kept as text because GetMaxEvolvePoint
        /// splits it on ';'.
        /// </summary>
        private readonly static Dictionary<string, int> ModelEvolve = new Dictionary<string, int> () 
        {
            {"star", 0},
            {"eatAddPoint", 1},
            {"needPoint", 2},
            {"needItemNum", 3},
        };

        /// <summary>
        /// One config_eat_exp row; EatExp turns it into experience as baseExp + lv * addExp.
        /// </summary>
        public class EatExpItem
        {
            public int star;
            public int baseExp;
            public int addExp;
            public int lvMax;
        }

        /// <summary>
        /// One config_unit_evolve row, shared by UnitEvolveInfo and GetMaxEvolvePoint through
        /// evolveDic.
        /// </summary>
        public class UnitEvolveExpItem
        {
            public int star;
            public int eatAddPoint;
            public int needPoint;
            public string needItemNum;
        }

        /// <summary>
        /// Instance fields hold one config_unit_exp row: the level and the value for each star.
        /// </summary>
        public int lv;
        public int star1;
        public int star2;
        public int star3;
        public int star4;
        public int star5;
        public int star6;
        public int star7;

        private static Dictionary<int, RDUnitExp> unitExpdbDic = new Dictionary<int, RDUnitExp>();
        /// <summary>
        /// Keyed by the eater's star; each list holds seven costs, with index 0 for a star 1 target
        /// up to index 6 for star 7.
        /// </summary>
        private static Dictionary<int, List<int>> eatCostdbDic = new Dictionary<int, List<int>>();  
        private static Dictionary<int, EatExpItem> eatExpDic = new Dictionary<int, EatExpItem>();

        
        /// <summary>
        /// Filled by both UnitEvolveInfo and GetMaxEvolvePoint, so whichever runs first loads the
        /// row for a star and the other reuses it.
        /// </summary>
        private static Dictionary<int, UnitEvolveExpItem> evolveDic = new Dictionary<int, UnitEvolveExpItem>();

        
        //得到当前等级能提供的经验
        public static int GetUnitExp(int _lv, int _star)
        {
            // Stays 0 for any star outside 1 to 7.
            int result = 0;
            // Loads and caches the row for _lv; for _lv 10 and _star 3 the result is the star3
            // value of the level 10 row.
            RDUnitExp data = GetByLv(_lv);
            switch (_star)
            {
                case 1:
                    result = data.star1;
                    break;
                case 2:
                    result = data.star2;
                    break;
                case 3:
                    result = data.star3;
                    break;
                case 4:
                    result = data.star4;
                    break;
                case 5:
                    result = data.star5;
                    break;
                case 6:
                    result = data.star6;
                    break;
                case 7:
                    result = data.star7;
                    break;
                default:
                    break;
            }

            return result;
        }


        /// <summary>
        /// Empty: merging a DNet has no effect on this type.
        /// </summary>
        public override void CombineNet(DNet _data)
        {

        }
        /// <summary>
        /// 返回对应等级的数据    
        /// </summary>
        /// <param name="lv"></param>
        /// <returns></returns>
        public static RDUnitExp GetByLv(int lv)
        {
            // Only a level missing from the cache triggers a query, and a level with no row is
            // queried again on every call.
            if (unitExpdbDic.ContainsKey(lv) == false)
            {

                string sql = "SELECT * FROM config_unit_exp WHERE lv = " + lv;
                Mono.Data.Sqlite.SqliteDataReader dataReader = DbAccessUnit.Instance().ExecuteQuery(sql);
                while (dataReader.Read())
                {
                    RDUnitExp item = new RDUnitExp();
                    item.lv = UtilG.ConvertToInt32(dataReader[ModelUnitExp["lv"]]);
                    item.star1 = UtilG.ConvertToInt32(dataReader[ModelUnitExp["star1"]]);
                    item.star2 = UtilG.ConvertToInt32(dataReader[ModelUnitExp["star2"]]);
                    item.star3 = UtilG.ConvertToInt32(dataReader[ModelUnitExp["star3"]]);
                    item.star4 = UtilG.ConvertToInt32(dataReader[ModelUnitExp["star4"]]);
                    item.star5 = UtilG.ConvertToInt32(dataReader[ModelUnitExp["star5"]]);
                    item.star6 = UtilG.ConvertToInt32(dataReader[ModelUnitExp["star6"]]);
                    item.star7 = UtilG.ConvertToInt32(dataReader[ModelUnitExp["star7"]]);
                    // Keyed by the lv read from the row, so the later lookup by lv finds it only
                    // when the two match.
                    unitExpdbDic.Add(item.lv, item);
                }
                dataReader.Close();
            }

            if (unitExpdbDic.ContainsKey(lv))
            {
                return unitExpdbDic[lv];
            }
            else
            {
                return null;
            }
        }

        // 吃掉角色的花费 _eatStar 吃的星级  _beenEatStar  被吃掉的星级
        public static int EatCost(int _eatStar, int _beenEatStar)
        {
            // Costs come from DbAccessRes here, while the other loaders in this class use
            // DbAccessUnit.
            if (eatCostdbDic.ContainsKey(_eatStar) == false)
            {
                string sql = "SELECT * FROM config_eat_cost WHERE star =" + _eatStar;
                Mono.Data.Sqlite.SqliteDataReader dataReader = DbAccessRes.Instance().ExecuteQuery(sql);
                while (dataReader.Read())
                {
                    int _star = UtilG.ConvertToInt32(dataReader[ModelEatCost["star"]]);
                    List<int> costList = new List<int>();
                    costList.Add(UtilG.ConvertToInt32(dataReader[ModelEatCost["star1"]]));
                    costList.Add(UtilG.ConvertToInt32(dataReader[ModelEatCost["star2"]]));
                    costList.Add(UtilG.ConvertToInt32(dataReader[ModelEatCost["star3"]]));
                    costList.Add(UtilG.ConvertToInt32(dataReader[ModelEatCost["star4"]]));
                    costList.Add(UtilG.ConvertToInt32(dataReader[ModelEatCost["star5"]]));
                    costList.Add(UtilG.ConvertToInt32(dataReader[ModelEatCost["star6"]]));
                    costList.Add(UtilG.ConvertToInt32(dataReader[ModelEatCost["star7"]]));
                    // Stored under the requested _eatStar, whatever star value the row held.
                    eatCostdbDic.Add(_eatStar, costList);
                }
                dataReader.Close();
            }
            // A zero on either side means no cost and skips the cache lookup.
            if (_beenEatStar == 0 || _eatStar == 0)
            {
                return 0;
            }
            else
            {
                if (eatCostdbDic != null)
                {
                    // Star 1 to 7 of the eaten unit maps to index 0 to 6, so EatCost(3, 2) returns
                    // the star2 column of the star 3 row.
                    return eatCostdbDic[_eatStar][_beenEatStar - 1];
                }
                else
                {
                    return 0;
                }
            }
        }

        //extraExp
        public static int EatExp(RDUnit _unit)
        {
            int _result = 0;
            // Cached per star of the eaten unit; the unit's level only enters the formula below.
            if (eatExpDic.ContainsKey(_unit.star) == false)
            {
                string sql = "SELECT * FROM config_eat_exp WHERE star =" + _unit.star;
                Mono.Data.Sqlite.SqliteDataReader dataReader = DbAccessUnit.Instance().ExecuteQuery(sql);
                while (dataReader.Read())
                {
                    EatExpItem item = new EatExpItem();
                    item.star = UtilG.ConvertToInt32(dataReader[ModelEatExp["star"]]);
                    item.baseExp = UtilG.ConvertToInt32(dataReader[ModelEatExp["baseExp"]]);
                    item.addExp = UtilG.ConvertToInt32(dataReader[ModelEatExp["addExp"]]);
                    item.lvMax = UtilG.ConvertToInt32(dataReader[ModelEatExp["lvMax"]]);
                    eatExpDic.Add(_unit.star, item);
                }
                dataReader.Close();
            }

            //返回当前被吃掉的角色能提供的经验 根据角色星级 和 人物自身等级
            if (eatExpDic.ContainsKey(_unit.star))
            {
                // Example: baseExp 100, addExp 20 and lv 5 give 100 + 5 * 20 = 200; a star with no
                // row leaves the result at 0.
                _result = eatExpDic[_unit.star].baseExp + _unit.lv * eatExpDic[_unit.star].addExp;
            }

            return _result;
        }

        public static UnitEvolveExpItem UnitEvolveInfo(RDUnit _unit)
        {
            // Returns the cached row for the unit's star, or null when config_unit_evolve has
            // none.
            if (evolveDic.ContainsKey(_unit.star) == false)
            {
                string sql = "SELECT * FROM config_unit_evolve WHERE star =" + _unit.star;
                Mono.Data.Sqlite.SqliteDataReader dataReader = DbAccessUnit.Instance().ExecuteQuery(sql);
                while (dataReader.Read())
                {
                    UnitEvolveExpItem item = new UnitEvolveExpItem();
                    item.star = UtilG.ConvertToInt32(dataReader[ModelEvolve["star"]]);
                    item.eatAddPoint = UtilG.ConvertToInt32(dataReader[ModelEvolve["eatAddPoint"]]);
                    item.needPoint = UtilG.ConvertToInt32(dataReader[ModelEvolve["needPoint"]]);
                    item.needItemNum = UtilG.ConvertToString(dataReader[ModelEvolve["needItemNum"]]);
                    evolveDic.Add(_unit.star,item);
                }
                dataReader.Close();
            }
            if (evolveDic.ContainsKey(_unit.star))
            {
                return evolveDic[_unit.star];
            }else
            {
                return null;
            }
        }


        /// <summary>
        /// 获得进化星级进化所需的点数
        /// </summary>
        /// <param name="_star"></param>
        /// <returns></returns>
        public static string GetMaxEvolvePoint(int _star)
        {
            if (evolveDic.ContainsKey(_star) == false)
            {
                string sql = "SELECT * FROM config_unit_evolve WHERE star =" + _star;
                Mono.Data.Sqlite.SqliteDataReader dataReader = DbAccessUnit.Instance().ExecuteQuery(sql);
                while (dataReader.Read())
                {
                    UnitEvolveExpItem item = new UnitEvolveExpItem();
                    item.star = UtilG.ConvertToInt32(dataReader[ModelEvolve["star"]]);
                    item.eatAddPoint = UtilG.ConvertToInt32(dataReader[ModelEvolve["eatAddPoint"]]);
                    item.needPoint = UtilG.ConvertToInt32(dataReader[ModelEvolve["needPoint"]]);
                    item.needItemNum = UtilG.ConvertToString(dataReader[ModelEvolve["needItemNum"]]);
                    evolveDic.Add(_star, item);
                }
                dataReader.Close();
            }
            // Star 7 and above returns null, after the row has already been loaded into the cache.
            if (_star >= 7)
            {
                return null;
            }
            // The result starts with needPoint, followed by the needItemNum parts, all joined with
            // ';'.
            string _result = string.Empty + evolveDic[_star].needPoint;
            string[] normal = evolveDic[_star].needItemNum.Split(';');

            // Both branches give the same shape: needPoint 30 with needItemNum "5;2" gives
            // "30;5;2", and with "5" gives "30;5".
            if (normal.Length > 1)
            {
                for (int i = 0; i < normal.Length; i++)
                {
                    _result = _result + ";" + normal[i];

                }
            }
            else
            {
                _result = evolveDic[_star].needPoint + ";" + evolveDic[_star].needItemNum;
            }

            return _result;
        }
    }
}
