/*
 * Loads character model rows from config_model and keeps them in the static dic by model id. On a
 * cache miss, GetUnitModel queries the table, skipping rows whose id is 0 or already cached. It
 * stores each action column as a raw string of ';'-separated animation ids. On its first read,
 * each action property turns its string into a list of RDUnitAnim through SpitAction and returns
 * that same list afterwards, so animation rows come from config_anim only when an action is first
 * used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
    /// <summary>
    /// 表示动作信息
    /// </summary>
    public class RDUnitModel
    {
        /// <summary>
        /// Column ordinals for config_model; the table's column order must match these indexes.
        /// </summary>
        private readonly static Dictionary<string, int> ModelUnitModel = new Dictionary<string, int>()
        {
            {"id", 0},
            {"name", 1},
            {"desc", 2},
            {"boneID", 3},
            {"actionGroupID", 4},
            {"idleID", 5},
            {"attackIdleID", 6},
            {"walkID", 7},
            {"runID", 8},
            {"winID", 9},
            {"attackID", 10},
            {"deathID", 11},
            {"houtuiID", 12},
            {"beenAttackedID", 13},
            {"dizzID", 14},
            {"showTimeID", 15},
            {"showTimeEffectID", 16},
        };
        /// <summary>
        /// Shared cache that is only added to; a missing model id is queried again and logged on
        /// each call.
        /// </summary>
        public static Dictionary<int, RDUnitModel> dic = new Dictionary<int, RDUnitModel>(); // key is 表中的modelId

        public int modelId;
        public string modelName = string.Empty;
        public string boneID;
        /// <summary>
        /// Read as an integer, unlike the action columns, and not resolved into animation data
        /// here.
        /// </summary>
        public int showTimeEffectID;
        /// <summary>
        /// Raw id string set by GetUnitModel; the property below parses it once and caches the
        /// list.
        /// </summary>
        private string mIdleAnimStr;
        private List<RDUnitAnim> mIdleAnim;
        /// <summary>
        /// Lazily parsed: the first read calls SpitAction and each later read returns the same
        /// list, so changes to it are seen by every holder of this model.
        /// </summary>
        public List<RDUnitAnim> idleAnim
        {
            get
            {
                if(mIdleAnim == null)
                {
                    mIdleAnim = SpitAction(mIdleAnimStr);
                }
                return mIdleAnim;
            }
        }

        private string mAttackIdleAnimStr;
        private List<RDUnitAnim> mAttackIdleAnim;
        public List<RDUnitAnim> attackIdleAnim
        {
            get
            {
                if(mAttackIdleAnim == null)
                {
                    mAttackIdleAnim = SpitAction(mAttackIdleAnimStr);
                }
                return mAttackIdleAnim;
            }
        }

        /// <summary>
        /// The walk list is cached in mWalkeAnim; the remaining actions follow the same lazy
        /// pattern as idleAnim.
        /// </summary>
        private string mWalkAnimStr;
        private List<RDUnitAnim> mWalkeAnim;
        public List<RDUnitAnim> walkAnim
        {
            get {
                if (mWalkeAnim == null)
                {
                    mWalkeAnim = SpitAction(mWalkAnimStr);
                }
                return mWalkeAnim;
            }
        }
        
        private string mRunAnimStr;
        private List<RDUnitAnim> mRunAnim;
        public List<RDUnitAnim> runAnim
        {
            get {
                if (mRunAnim == null)
                {
                    mRunAnim = SpitAction(mRunAnimStr);
                }
                return mRunAnim;
            }
        }

        private string mWinAnimStr;
        private List<RDUnitAnim> mWinAnim;
        public List<RDUnitAnim> winAnim
        {
            get {
                if (mWinAnim == null)
                {
                    mWinAnim = SpitAction(mWinAnimStr);
                }
                return mWinAnim;
            }
        }
        
        private string mAttackAnimStr;
        private List<RDUnitAnim> mAttackAnim;
        public List<RDUnitAnim> attackAnim
        {
            get
            {
                if(mAttackAnim == null)
                {
                    mAttackAnim = SpitAction(mAttackAnimStr);
                }
                return mAttackAnim;
            }
        }

        private string mDeathAnimStr;
        private List<RDUnitAnim> mDeathAnim;
        public List<RDUnitAnim> deathAnim
        {
            get {
                if (mDeathAnim == null)
                {
                    mDeathAnim = SpitAction(mDeathAnimStr);
                }
                return mDeathAnim;
            }
        }

        private string mBeenAttackedAnimStr;
        private List<RDUnitAnim> mBeenAttackedAnim;
        public List<RDUnitAnim> beenAttackedAnim
        {
            get {
                if (mBeenAttackedAnim == null)
                {
                    mBeenAttackedAnim = SpitAction(mBeenAttackedAnimStr);
                }
                return mBeenAttackedAnim;
            }
        }

        private string mDizzAnimStr;
        private List<RDUnitAnim> mDizzAnim;
        public List<RDUnitAnim> dizzAnim
        {
            get {
                if (mDizzAnim == null)
                {
                    mDizzAnim = SpitAction(mDizzAnimStr);
                }
                return mDizzAnim;
            }
        }

        /// <summary>
        /// Same lazy pattern; the related showTimeEffectID is stored separately as a number and is
        /// not parsed here.
        /// </summary>
        private string mShowTimeAnimStr;
        private List<RDUnitAnim> mShowTimeAnim;
        public List<RDUnitAnim> showTimeAnim
        {
            get {
                if (mShowTimeAnim == null)
                {
                    mShowTimeAnim = SpitAction(mShowTimeAnimStr);
                }
                return mShowTimeAnim;
            }
        }
        
        // 将config数据库中的动作字段解析为RDUnitAnim类
        private static List<RDUnitAnim> SpitAction(string _data)
        {
            // An empty input string or an empty segment, such as one left by a trailing ';', adds
            // nothing, so an action with no ids yields an empty list.
            List<RDUnitAnim> _list = new List<RDUnitAnim>();
            string[] temp = _data.Split(';');
            foreach (string item in temp)
			{
				if(!string.IsNullOrEmpty(item))
				{
                    // Each id goes through Convert.ToInt32, which throws on non-numeric text; an
                    // id with no config_anim row still adds a null entry to the list.
                    RDUnitAnim _animInfo = RDUnitAnim.GetInfoAnim(Convert.ToInt32(item));
					_list.Add(_animInfo);					
				}
			}

            return _list;
        }

        public static RDUnitModel GetUnitModel(int _modelId)
        {
            // A cached id returns without touching the database.
            if (!dic.ContainsKey(_modelId))
            {
                string sql = "SELECT * FROM config_model WHERE id = " + _modelId;
                Mono.Data.Sqlite.SqliteDataReader dataReader = DbAccessUnit.Instance().ExecuteQuery(sql);
                while (dataReader.Read())
                {
                    int modelId = UtilG.ConvertToInt32(dataReader[ModelUnitModel["id"]]);
                    // Skipped rows are never cached, so the requested id stays a miss and is
                    // warned about below.
                    if (modelId == 0)
                    {
                        continue;
                    }
                    // Guards Add against a duplicate key when the query returns the same id twice.
                    if (dic.ContainsKey(modelId))
                    {
                        continue;
                    }

                    RDUnitModel _item = new RDUnitModel();
                    _item.modelId = modelId;
                    _item.modelName = UtilG.ConvertToString(dataReader[ModelUnitModel["name"]]);
                    _item.boneID=UtilG.ConvertToString(dataReader[ModelUnitModel["boneID"]]);
                    _item.mIdleAnimStr = UtilG.ConvertToString(dataReader[ModelUnitModel["idleID"]]);
                    _item.mAttackIdleAnimStr = UtilG.ConvertToString(dataReader[ModelUnitModel["attackIdleID"]]);
                    _item.mWalkAnimStr = UtilG.ConvertToString(dataReader[ModelUnitModel["walkID"]]);
                    _item.mRunAnimStr = UtilG.ConvertToString(dataReader[ModelUnitModel["runID"]]);
                    _item.mWinAnimStr = UtilG.ConvertToString(dataReader[ModelUnitModel["winID"]]);
                    _item.mDeathAnimStr = UtilG.ConvertToString(dataReader[ModelUnitModel["deathID"]]);
                    _item.mBeenAttackedAnimStr = UtilG.ConvertToString(dataReader[ModelUnitModel["beenAttackedID"]]);
                    _item.mAttackAnimStr = UtilG.ConvertToString(dataReader[ModelUnitModel["attackID"]]);
                    _item.mDizzAnimStr = UtilG.ConvertToString(dataReader[ModelUnitModel["dizzID"]]);
                    _item.mShowTimeAnimStr = UtilG.ConvertToString(dataReader[ModelUnitModel["showTimeID"]]);
                    _item.showTimeEffectID = UtilG.ConvertToInt32(dataReader[ModelUnitModel["showTimeEffectID"]]);
                    // Keyed by the id from the row, which the lookup below compares with _modelId.
                    dic.Add(_item.modelId, _item);
                }
                dataReader.Close();
            }

            RDUnitModel result = null;

            if (dic.ContainsKey(_modelId))
            {
                result = dic[_modelId];
            }
            else
            {
                // Null is returned after the warning, so callers must handle a missing model.
                UtilG.LogWarning("模型信息未找到 _modelid = " + _modelId);
            }
            return result;
        }
    }
}
