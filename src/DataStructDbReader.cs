/*
 * Opens SQLite database files through one lazily created object per database, and reads their rows
 * into cached record objects. The abstract base builds a connection string from the
 * persistent-data folder, a platform flag and the file name that a subclass sets in InitData
 * before calling the base. It opens the connection during construction and offers query and
 * non-query helpers. The buff and loading readers query the skill and common databases once and
 * keep the results in static collections, so later calls skip SQL. The camp and key-value classes
 * only hold data.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Mono.Data.Sqlite;

namespace mivitia.VeldeTor
{
    /// <summary>
    /// DRG表见名知义
    /// Data RGL
    /// Data Read
    /// 数据结构的表中读取
    /// </summary>
    [ExecuteInEditMode]
    public abstract class DbAccess
    {
        public abstract string GetPassword();
        /// <summary>
        /// Set by InitDB and cleared by CloseSqlConnection; ExecuteQuery rebuilds it from
        /// mConnectionString whenever it is null.
        /// </summary>
        private SqliteConnection mDbConnection;
        /// <summary>
        /// Holds the command from the latest ExecuteNonQuery so CloseSqlConnection can dispose it;
        /// each ExecuteNonQuery call replaces it.
        /// </summary>
        private SqliteCommand mDbCommand;
        /// <summary>
        /// Subclasses must assign this in their InitData override before calling base.InitData,
        /// because the base appends it to the folder path to name the file.
        /// </summary>
        protected string mDbName = string.Empty;
        /// <summary>
        /// Kept after the connection is closed so ExecuteQuery can reopen the same file later.
        /// </summary>
        private string mConnectionString = string.Empty;


        /// <summary>
        /// Describes one database file by name, an archive-style path inside the application data
        /// and a version number.
        /// </summary>
        public class Info
        {
            public string fileName = string.Empty;
            public string path = string.Empty;
            public int version;


            /// <summary>
            /// Private so instances can only come from Create, which fills every field.
            /// </summary>
            private Info()
            {

            }

            public static Info Create(string _dbName, int _version)
            {

                Info _info = new Info();
                _info.fileName = _dbName;
                // Uses the jar URL form, where "!/" separates the archive from the entry inside
                // it; for "DB.bytes" the path ends in "!/assets/DB.bytes".
                string _path = "jar:file://" + Cf.APP_DATAPath + "!/assets/";
                _info.path = _path + _dbName;
                _info.version = _version;

                return _info;
            }
        }

        /// <summary>
        /// InitData is virtual and is called here, so a subclass override runs before the subclass
        /// constructor body; the subclasses therefore read only static data there.
        /// </summary>
        public DbAccess()
        {
            InitData();
        }

        protected virtual void InitData()
        {
            string _appDBPath = string.Empty;

            // For example, with mDbName "DB_Skill.bytes" this yields "URI=file:" + persistent path
            // + "/RgAssets/" + platform flag + "/DB/DB_Skill.bytes".
            _appDBPath = "URI=file:" + Cf.APP_PERSIST + "/RgAssets/" + Cf.GetPlatFlag() + "/DB/" + mDbName;

            InitDB(_appDBPath);
        }

        private void InitDB(string _appDBPath)
        {
            mConnectionString = _appDBPath;

            // An open failure is only logged, not rethrown, so the object is still built and the
            // error shows up on the first command instead.
            try
            {
                mDbConnection = new SqliteConnection(_appDBPath);
                mDbConnection.Open();
            }
            catch (Exception e)
            {
                UtilG.Log("打开异常:" + e.ToString());
            }
        }
        #region public function
        /// <summary>
        /// Fields are nulled after closing so that a later ExecuteQuery reopens through InitDB;
        /// calling this twice does nothing the second time.
        /// </summary>
        public void CloseSqlConnection()
        {
            if (mDbCommand != null) mDbCommand.Dispose();
            mDbCommand = null;
            if (mDbConnection != null) mDbConnection.Close();
            mDbConnection = null;
        }

        /// <summary>
        /// 插入、删除、修改数据专用
        /// </summary>
        /// <param name="sqlQuery"></param>
        /// <param name="_paraArr"></param>
        /// <returns></returns>
        public int ExecuteNonQuery(string sqlQuery, SqliteParameter[] _paraArr)
        {
            // The connection must already exist here; unlike ExecuteQuery, this method does not
            // reopen it after CloseSqlConnection.
            mDbCommand = mDbConnection.CreateCommand();
            mDbCommand.CommandText = sqlQuery;

            // A null array means the statement runs without bound parameters.
            if (_paraArr != null)
            {
                mDbCommand.Parameters.AddRange(_paraArr);
            }

            // Returns the number of rows the statement changed, as ADO.NET commands report it.
            return mDbCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// The caller owns the returned reader and must Close it, as GetById and GetData do after
        /// reading all rows.
        /// </summary>
        public SqliteDataReader ExecuteQuery(string sqlQuery)
        {
            // Reconnects with the stored string after CloseSqlConnection, so Close followed by a
            // query works without a new instance.
            if (mDbConnection == null)
            {
                InitDB(mConnectionString);
            }

            SqliteCommand _dbCommandReader = mDbConnection.CreateCommand();
            _dbCommandReader.CommandText = sqlQuery;
            SqliteDataReader _reader = _dbCommandReader.ExecuteReader();
            _dbCommandReader.Dispose();

            return _reader;
        }
        #endregion 

    }

    /// <summary>
    /// DB1 主数据库(放在Resource/res里，供程序访问，不可丢弃)
    /// </summary>
    [ExecuteInEditMode]
    public class DbAccessCommon : DbAccess
    {
        /// <summary>
        /// Created on the first Instance call; the subclasses each keep their own field, so each
        /// database has its own connection.
        /// </summary>
        private static DbAccess mInstance = null;
        /// <summary>
        /// Static, so it is set before Instance first builds the object, and InitData can copy its
        /// file name into mDbName.
        /// </summary>
        public static DbAccess.Info info = DbAccess.Info.Create("DB.bytes", 2);

        /// <summary>
        /// Runs from the base constructor; the file name must be in place before base.InitData
        /// builds the path.
        /// </summary>
        protected override void InitData()
        {
            mDbName = info.fileName;
            base.InitData();
        }

        public override string GetPassword()
        {
            return "<DB_PASSWORD_COMMON>";
        }

        #region 单例实现
        /// <summary>
        /// Reports whether Instance has been called, without opening a connection.
        /// </summary>
        public static bool Exist()
        {
            return mInstance != null;
        }
        public static DbAccess Instance()
        {
            if (mInstance == null)
            {
                mInstance = new DbAccessCommon();
            }
            return mInstance;
        }
        /// <summary>
        /// Closes the connection but keeps the instance, so Exist stays true and the next
        /// ExecuteQuery reopens the file.
        /// </summary>
        public static void Close()
        {
            if (mInstance != null) mInstance.CloseSqlConnection();
        }
        #endregion
    }

    /// <summary>
    /// DB2 资源数据库(放在Application.PersistentDataPath里，供检查更新，可丢弃)
    /// </summary>
    [ExecuteInEditMode]
    public class DbAccessRes : DbAccess
    {
        private static DbAccess mInstance = null;
        public static DbAccess.Info info = DbAccess.Info.Create("DB_Res.bytes", 2);

        /// <summary>
        /// Same order as the common database: set the file name first, then let the base build and
        /// open the path.
        /// </summary>
        protected override void InitData()
        {
            mDbName = info.fileName;
            base.InitData();
        }

        public override string GetPassword()
        {
            return "<DB_PASSWORD_RES>";
        }


        #region 单例实现
        public static bool Exist()
        {
            return mInstance != null;
        }
        public static DbAccess Instance()
        {
            if (mInstance == null)
            {
                mInstance = new DbAccessRes();
            }
            return mInstance;
        }
        public static void Close()
        {
            if (mInstance != null) mInstance.CloseSqlConnection();
        }
        #endregion
    }

    [ExecuteInEditMode]
    public class DbAccessSkill : DbAccess
    {
        private static DbAccess mInstance = null;
        public static DbAccess.Info info = DbAccess.Info.Create("DB_Skill.bytes", 2);

        /// <summary>
        /// Sets the skill file name before the base opens it; DbBuf reads its buff rows through
        /// this instance.
        /// </summary>
        protected override void InitData()
        {
            mDbName = info.fileName;
            base.InitData();
        }

        public override string GetPassword()
        {
            return "<DB_PASSWORD_SKILL>";
        }


        #region 单例实现
        public static bool Exist()
        {
            return mInstance != null;
        }
        public static DbAccess Instance()
        {
            if (mInstance == null)
            {
                mInstance = new DbAccessSkill();
            }
            return mInstance;
        }
        public static void Close()
        {
            if (mInstance != null) mInstance.CloseSqlConnection();
        }
        #endregion
    }


    [ExecuteInEditMode]
    public class DbAccessUnit : DbAccess
    {
        private static DbAccess mInstance = null;
        public static DbAccess.Info info = DbAccess.Info.Create("DB_Unit.bytes", 2);

        /// <summary>
        /// Sets the unit file name before the base opens it.
        /// </summary>
        protected override void InitData()
        {
            mDbName = info.fileName;
            base.InitData();
        }

        public override string GetPassword()
        {
            return "<DB_PASSWORD_UNIT>";
        }


        #region 单例实现
        public static bool Exist()
        {
            return mInstance != null;
        }
        public static DbAccess Instance()
        {
            if (mInstance == null)
            {
                mInstance = new DbAccessUnit();
            }
            return mInstance;
        }
        public static void Close()
        {
            if (mInstance != null) mInstance.CloseSqlConnection();
        }
        #endregion
    }

}//~ #Namepsace


public class DCamp
{
    /// <summary>
    /// Undefined is 0, We is 1 and Enemy is 2, in declaration order.
    /// </summary>
    public enum CampEnum
    {
        Undefined = 0,//
        We,//            =1 我方
        Enemy,//         =2 敌方
    }
    //parameter/////////////////////////////////////////////////////////////////////////////////////    
    public CampEnum campEnum;

    //function/////////////////////////////////////////////////////////////////////////////////////  

    public static DCamp Create(CampEnum _enum)
    {
        // Factory that sets the camp in one call; a plain new DCamp leaves campEnum at Undefined.
        DCamp _ls = new DCamp();
        _ls.campEnum = _enum;
        return _ls;
    }
}

namespace mivitia.VeldeTor
{
    public class DbBuf
    {
        /// <summary>
        /// One row of config_buff; the ing fields hold effects that last while the buff is active.
        /// </summary>
        public class LS
        {
            public int id;
            public string name = string.Empty;
            public string desc = string.Empty;
            public string iconName;
            public string effectID;//施加Buff时播放的特效
            public bool ingImmuneDebuff;//是否免疫减益BUFF

            public float ingHpChange;//产生持续生命影响(负为持续扣血)
            public float ingHpChangeByAttackerMaxHpRate;//根据攻击者最大血量，产生的持续影响比
            public float ingHpChangeByTargetMaxHpRate;//根据被攻击者最大血量，产生的持续影响比
            public bool ingSilence;//沉默（无法行动，不停止攻击。与其他施法者无关）
            public float ingAtkChange;//攻击力变化持续量
            public float ingAtkChangeRate;//攻击力变化持续比
            public float ingDefenseChange;//防守力持续量(负为降低)
            public float ingDefenseChangeRate;//防守力变化持续率
            public float ingAtkSpeedChangeRate;//攻击速度变化速率
            public float ingMoveSpeedChangeRate;//移动速度变化速率
            public float ingDodgeChangeRate;//闪避变化持续率，负为降低闪避
            public float ingHitChangeRate;//命中变化持续率，负为降低命中
            public float ingCureChangeRate;//治疗强度变化率
            public float ingCritChangeRate;//暴击强度变化持续比
            public float ingCritDamageChangeRate;//暴击伤害减免持续比
            public bool ingHypnosis;//催眠（无法行动，强制停止攻击。）
            public bool ingVertigo;//眩晕（无法行动，强制停止攻击。与其他施法者无关）
            public bool ingPetrifaction;//石化（无法行动，强制停止攻击。）
            public bool ingFreeze;
            public bool ingFear;//是否是惊吓
            public float ingReflectRate;//换算成Reflect技能 施放者最大攻击力比
            public float ingDamageRate;//受击伤害系数，负为降低受到伤害

            public bool ingCounterattackByHit;//是否可反击，受到普通攻击时
            public bool ingCounterattackByCrit;//是否可反击, 受到暴击时
            public bool ingImmuneDamage;//是否免疫一切伤害

            public float buffTime;
            public Cf.BuffTypeEnum buffType;

            public int ingAddMaxHpRate;//出场入战加生命比
        }

        /// <summary>
        /// Cache of every buff loaded so far, keyed by id; entries are never removed, so each id
        /// hits the database at most once when found.
        /// </summary>
        private static Dictionary<int, LS> dbDic = new Dictionary<int, LS>();
        public static LS GetById(int id)
        {
            // An id that has no row is not cached, so every lookup for it queries again and logs
            // the warning again.
            if (!dbDic.ContainsKey(id))
            {
                String sql = "SELECT * FROM config_buff WHERE id =" + id;
                SqliteDataReader dr = DbAccessSkill.Instance().ExecuteQuery(sql);
                while (dr.Read())
                {
                    LS _ls = new LS();
                    _ls.id = UtilG.ConvertToInt32(dr["id"]);
                    _ls.name = UtilG.ConvertToString(dr["name"]);
                    _ls.desc = UtilG.ConvertToString(dr["desc"]);
                    _ls.iconName = UtilG.ConvertToString(dr["iconName"]);
                    // Read through the integer converter and then stored in the float field.
                    _ls.buffTime = UtilG.ConvertToInt32(dr["buffTime"]);
                    // The stored integer is cast straight to the enum; values with no named member
                    // are kept as they are.
                    _ls.buffType = (Cf.BuffTypeEnum)UtilG.ConvertToInt32(dr["buffType"]);
                    // The effect id comes from the column named effectName, not effectID.
                    _ls.effectID = UtilG.ConvertToString(dr["effectName"]);
                    _ls.ingImmuneDebuff = UtilG.ConvertToBoolFromEmun(dr["ingImmuneDebuff"]);
                    _ls.ingHpChange = UtilG.ConvertToFloat(dr["ingHpChange"]);
                    _ls.ingHpChangeByAttackerMaxHpRate = UtilG.ConvertToFloat(dr["ingHpChangeByAttackerMaxHpRate"]);
                    _ls.ingHpChangeByTargetMaxHpRate = UtilG.ConvertToFloat(dr["ingHpChangeByTargetMaxHpRate"]);
                    _ls.ingSilence = UtilG.ConvertToBoolFromEmun(dr["ingSilence"]);
                    _ls.ingAtkChange = UtilG.ConvertToFloat(dr["ingAtkChange"]);
                    _ls.ingAtkChangeRate = UtilG.ConvertToFloat(dr["ingAtkChangeRate"]);
                    _ls.ingDefenseChange = UtilG.ConvertToFloat(dr["ingDefenseChange"]);
                    _ls.ingDefenseChangeRate = UtilG.ConvertToFloat(dr["ingDefenseChangeRate"]);
                    _ls.ingAtkSpeedChangeRate = UtilG.ConvertToFloat(dr["ingAtkSpeedChangeRate"]);
                    _ls.ingMoveSpeedChangeRate = UtilG.ConvertToFloat(dr["ingMoveSpeedChangeRate"]);
                    _ls.ingDodgeChangeRate = UtilG.ConvertToFloat(dr["ingDodgeChangeRate"]);
                    _ls.ingHitChangeRate = UtilG.ConvertToFloat(dr["ingHitChangeRate"]);
                    _ls.ingCureChangeRate = UtilG.ConvertToFloat(dr["ingCureChangeRate"]);
                    _ls.ingCritChangeRate = UtilG.ConvertToFloat(dr["ingCritChangeRate"]);
                    _ls.ingCritDamageChangeRate = UtilG.ConvertToFloat(dr["ingCritDamageChangeRate"]);
                    _ls.ingHypnosis = UtilG.ConvertToBoolFromEmun(dr["ingHypnosis"]);
                    _ls.ingVertigo = UtilG.ConvertToBoolFromEmun(dr["ingVertigo"]);
                    _ls.ingPetrifaction = UtilG.ConvertToBoolFromEmun(dr["ingPetrifaction"]);
                    _ls.ingFear = UtilG.ConvertToBoolFromEmun(dr["ingFear"]);
                    _ls.ingReflectRate = UtilG.ConvertToFloat(dr["ingReflectRate"]);
                    _ls.ingDamageRate = UtilG.ConvertToFloat(dr["ingDamageRate"]);
                    _ls.ingFreeze = UtilG.ConvertToBoolFromEmun(dr["ingFreeze"]);
                    _ls.ingCounterattackByHit = UtilG.ConvertToBoolFromEmun(dr["ingCounterattackByHit"]);
                    _ls.ingCounterattackByCrit = UtilG.ConvertToBoolFromEmun(dr["ingCounterattackByCrit"]);
                    _ls.ingImmuneDamage = UtilG.ConvertToBoolFromEmun(dr["ingImmuneDamage"]);
                    _ls.ingAddMaxHpRate = UtilG.ConvertToInt32(dr["ingAddMaxHpRate"]);
                    // Dictionary.Add throws if two rows returned share the same id.
                    dbDic.Add(_ls.id, _ls);
                }
                dr.Close();
            }

            // Returns null, after a warning, when the table has no row for the id.
            if (dbDic.ContainsKey(id))
            {
                return dbDic[id];
            }
            else
            {
                UtilG.LogWarning("警告: BUFF不存在."
                    + "DbBuf.LS GetById id = " + id);
            }
            return null;
        }
    }
}


namespace mivitia.VeldeTor
{
    public class DbLoading
    {
        public class LS
        {
            public int id = 0;
            public int imgId = 0;
            public string name;
            public string desc;
        }
        /// <summary>
        /// Maps column names to the positions in GetData's SELECT list; if that column order
        /// changes, this map must change with it.
        /// </summary>
        static Dictionary<string, int> ModelLoading = new Dictionary<string, int>()
        {
            {"id", 0},
            {"name", 1},            
            {"desc", 2},
            {"imgId", 3},
        };

        /// <summary>
        /// Built once on the first GetData call and then returned as is; an empty result stays
        /// cached as an empty list.
        /// </summary>
        static List<LS> mData = null;
        public static List<LS> GetData()
        {
            if (mData != null)
            {
                return mData;
            }
            mData = new List<LS>();

            string sql = "SELECT id, name, desc, imgId FROM config_loading WHERE id > 0";
            SqliteDataReader dr = DbAccessCommon.Instance().ExecuteQuery(sql);
            while (dr.Read())
            {
                LS _ls = new LS();
                _ls.id = UtilG.ConvertToInt32(dr[ModelLoading["id"]]);
                // Rows whose id converts to 0 are skipped, in addition to the id > 0 filter in the
                // query.
                if (_ls.id == 0)
                {
                    continue;
                }
                _ls.name = UtilG.ConvertToString(dr[ModelLoading["name"]]);
                _ls.desc = UtilG.ConvertToString(dr[ModelLoading["desc"]]);
                _ls.imgId = UtilG.ConvertToInt32(dr[ModelLoading["imgId"]]);
                mData.Add(_ls);
            }
            dr.Close();

            return mData;
        }


        public static string GetRandomDesc()
        {
            List<LS> _list = GetData();
            // Random.Range with int arguments excludes the upper bound, so the index runs from 0
            // to Count-1; an empty list makes the index 0 invalid.
            LS _ls = _list[UnityEngine.Random.Range(0, _list.Count)];
            return _ls.desc;
        }
        /////////////////////////////////////////////////////////////////////////////////////////////
        /// RDunit
        /// //////////////////////////////////////////////////////////////////////////////////////////
        static List<int> tKindIDList = new List<int>();
        /// <summary>
        /// Returns a unit for the loading screen, fixed once the guide step is reached and
        /// otherwise drawn at random from a cached list of kind ids.
        /// </summary>
        public static RDUnit GetRandomRDUnit()
        {
            RDUnit _unitBase = null;
            if (Cf.IsHaveGuide(Cf.GuideStep.Step_nine))
            {
                _unitBase = RDUnit.GetBaseByKindId(500049);//海岚亚
            }
            else
            {
                // The list is filled only while empty; if the query returns no rows it stays
                // empty, the query runs again next time and the indexing below fails.
                if (tKindIDList.Count == 0)//只取一次
                {
                    // Selects kind ids of units with more than three stars, a positive kindId and
                    // a sell value above zero.
                    tKindIDList = RDUnit.GetFromBaseDb("SELECT kindId FROM config_base"
                        + " where star > " + 3
                        + " AND kindId>0"//机器人(小于0)不在里面抽
                        + " AND sell > 0");
                }
                // Picks a uniform index from 0 to Count-1 and loads that unit.
                int _rdUintKindID = tKindIDList[UnityEngine.Random.Range(0, tKindIDList.Count)];
                _unitBase = RDUnit.GetBaseByKindId(_rdUintKindID);
            }

            return _unitBase;
        }

        /// //////////////////////////////////////////////////////////////////////////////////////////
        /// End RDunit
        ///////////////////////////////////////////////////////////////////////////////////////////// 

    }

	
}//~ #Namepsace


namespace mivitia.VeldeTor
{
    public class DDS
    {
        /// <summary>
        /// An untyped pair; value types stored in key or value are boxed to object.
        /// </summary>
        public class KV
        {
            public object key;
            public object value;

            public KV(object _key, object _value)
            {
                key = _key;
                value = _value;
            }
        }
    }
}//~ #Namepsace
