/*
 * Holds one unit's stats, skills, wake (evolution) links and drop tables, and fills them from two
 * sources: a network payload through CombineNet, and the SQLite tables config_base, config_unit
 * and config_team through the static loaders. Rows are cached in static dictionaries: full base
 * rows by kindId, partial base rows, instance rows by id, and teams by team id, so repeated
 * lookups skip the database. Skills, the leader skill, wake targets, the model and the drop lists
 * are built lazily on first property read and kept in private backing fields. Clone deep-copies
 * through binary serialization, so the NonSerialized wake and model references come back null and
 * reload on demand. Instance rows and network data both depend on a matching config_base row,
 * because the code dereferences that row without a null check.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace mivitia.VeldeTor
{
	// 单位数据；可以是怪物，英雄，道具。
	[Serializable]
	public class RDUnit : RD
	{
		/// <summary>
		/// Instance id: the config_unit id in ReadInstFromDB, the network "i" in CombineNet, and
		/// the key of the instance cache.
		/// </summary>
		public int id;
		/// <summary>
		/// Key of the base cache; for config_unit rows it is set equal to baseId.
		/// </summary>
		public int kindId;
		public int star;
		public string spoint;
		public string skpoint;
		public string sklvl;
		public int skspend;
		/// <summary>
		/// Raw "now/max" experience text; CombineNet splits it into nowExp and upLvExp, e.g.
		/// "120/300" gives 120 and 300.
		/// </summary>
		public string exp;
		public int nowExp;
		public int upLvExp;
		/// <summary>
		/// CombineNet reads lv and lvMax from "level/max" text; ReadBaseFromDB sets lv to 1.
		/// </summary>
		public int lv;
		public int lvMax;
		/// <summary>
		/// CombineNet sets hp to hpBase + hpExt; the database loaders put the "power" column
		/// straight into hp and leave Base and Ext at 0. The same split holds for atk, def, crit,
		/// critHert and hit.
		/// </summary>
		public float hp;
		public float hpBase;
		public float hpExt;
		public float hpGrow;
		public float atk;
		public float atkBase;
		public float atkExt;
		public float atkGrow;
		public float def;
		public float defBase;
		public float defExt;
		public float defGrow;
		/// <summary>
		/// Not summed from atkSpeedBase and atkSpeedExt: CombineNet copies atkSpeed from the base
		/// row, while the database loaders read the atkSpeed column.
		/// </summary>
		public float atkSpeed;
		public float atkSpeedBase;
		public float atkSpeedExt;
		public float atkSpeedOffsetAnim;
		public float crit;
		public float critBase;
		public float critExt;
		public float critGrow;
		public float critHert;
		public float critHertBase;
		public float critHertExt;
		public float critHertGrow;
		public float hit;
		public float hitBase;
		public float hitExt;
		public float hitGrow;
		/// <summary>
		/// CombineNet sums hitOffsetBase and hitOffsetExt into dodge; the database loaders read the
		/// hitOffset column into it.
		/// </summary>
		public float dodge;
		public float hitOffsetBase;
		public float hitOffsetExt;
		public float hitOffsetGrow;
		public float resistance;
		public float resistanceBase;
		public float resistanceExt;
		public float eatBlood;
		public float exAtkCnt;
		public float vertigo;
		public float vampire;
		/// <summary>
		/// leader, locked and defence come from network integers, true when greater than 0; boss
		/// comes from the config_unit boss column and is copied from the base row in CombineNet.
		/// </summary>
		public bool leader;
		public bool isUnitLeader;
		public bool locked;
		public bool defence;
		public bool boss;
		public string name = string.Empty;
		public string desc = string.Empty;
		/// <summary>
		/// Stays Water until a loader or CombineNet writes the element column.
		/// </summary>
		public Cf.ElementEnum element = Cf.ElementEnum.Water;
		/// <summary>
		/// Filled from the config_unit modelBig column.
		/// </summary>
		public float modelScale;
		public bool wakeable;
		public int wakeResultID;
		/// <summary>
		/// NonSerialized: after Clone these references are null, and the wakeResultData and
		/// wakeFromData getters reload them by id.
		/// </summary>
		[System.NonSerialized]
		public RDUnit mWakeResultData;
		public int wakeFromID;
		[System.NonSerialized]
		public RDUnit mWakeFromData;
		public float critDamageRate = 50.0f;
		/// <summary>
		/// Maps wake material id to required count, filled from the wakeneed1..5 columns.
		/// CombineNet assigns the base row's dictionary itself, so the unit and the cached base row
		/// share one instance.
		/// </summary>
		public Dictionary<int, int> wakeNeed = new Dictionary<int, int> ();
		public int wakeCnt;
        /// <summary>
        /// summonScrollNum, summonCost and sell are read from config_base and copied into network
        /// units by CombineNet.
        /// </summary>
        public int summonScrollNum;
        public int summonCost;              // 召唤石
        public int sell;
		public int modelId;
		public int teamIndexNewX;
		public int teamIndexNewY;
		public bool passive;
		// ====

		public RDUnit ()
		{

		}
		// ====

		private int[] mSkillIDArr = new int[3];
		/// <summary>
		/// Parallel to mSkillIDArr: index i holds the level for the skill at index i. The config
		/// columns skill1..skill3 fill indexes 0..2, and every loader sets the level to 1.
		/// </summary>
		private int[] mSkillLvArr = new int[]{ 1, 1, 1 };
		/// <summary>
		/// Null until skillList is read or assigned; a null value makes the next read rebuild the
		/// list from the id array.
		/// </summary>
		private List<RDSkill> mSkillList;
		/// <summary>
		/// Filled from the skill0 column; commonSkill loads only when the id is greater than 0.
		/// </summary>
		private int mCommonSkillID = 0;
		private int mCommonSkillLV = 1;
		private RDSkill mCommonSkill;
		/// <summary>
		/// Filled from the skill4 column with level 0.
		/// </summary>
		private int mLeaderSkillID;
		private int mLeaderSkillLV;
		private RDSkill mLeaderSkill;
		// 确保mLeaderSkillID是无效信息的情况下，是否继续从DB访问数据的一个标志.
		private bool mValidLeaderSkillInDb;

		/// <summary>
		/// True only when the unit is marked wakeable and has a nonzero wake target id.
		/// </summary>
		public bool isCanWakeResult {
			get { return wakeable && wakeResultID != 0; }
		}

		/// <summary>
		/// Lazily loads the base row of the wake target, but only when wakeable is true; otherwise
		/// it returns whatever was assigned, null by default.
		/// </summary>
		public RDUnit wakeResultData {
			get {
				if (mWakeResultData == null && wakeResultID != 0 && wakeable == true) {
					mWakeResultData = GetBaseByKindId (wakeResultID);
				}
				return mWakeResultData;
			}
			set {
				mWakeResultData = value;
			}
		}

		/// <summary>
		/// Unlike wakeResultData, this loads the source row whenever wakeFromID is nonzero,
		/// regardless of wakeable.
		/// </summary>
		public RDUnit wakeFromData {
			get {
				if (mWakeFromData == null && wakeFromID != 0) {
					mWakeFromData = GetBaseByKindId (wakeFromID);
				}
				return mWakeFromData;
			}
			set {
				mWakeFromData = value;
			}
		}

		/// <summary>
		/// Builds the list once: ids of 0 and ids that RDSkill.GetByIdFromDb cannot find are
		/// skipped. Each found skill is cloned and given the level at the same index, e.g. ids
		/// {101,0,103} with levels {1,1,1} give two skills at level 1. CombineNet replaces this
		/// list with network skills.
		/// </summary>
		public List<RDSkill> skillList {
			get {
				if (mSkillList == null) {
					mSkillList = new List<RDSkill> ();
					for (int i = 0; i < mSkillIDArr.Length; i++) {
						if (mSkillIDArr [i] == 0) {
							continue;
						}
						RDSkill tData = RDSkill.GetByIdFromDb (mSkillIDArr [i]);
						if (tData == null) {
							continue;
						}
						RDSkill cloneData = (RDSkill)tData.Clone ();
						if (cloneData != null) {
							cloneData.lv = mSkillLvArr [i];
							mSkillList.Add (cloneData);
						}
					}

				}
				return mSkillList;
			}
			set {
				// Assigning null clears the list, so the next read rebuilds it from mSkillIDArr.
				if (mSkillList != value) {
					mSkillList = value;
				}
			}
		}

		/// <summary>
		/// Loads on first read when the id is positive and sets lv on the returned object itself,
		/// not on a clone. A missing skill leaves the field null, so each later read queries again.
		/// </summary>
		public RDSkill commonSkill {
			get {
				if (mCommonSkill == null) {
					if (mCommonSkillID > 0) {
						mCommonSkill = RDSkill.GetByIdFromDb (mCommonSkillID);
						if (mCommonSkill != null) {
							mCommonSkill.lv = mCommonSkillLV;
						}
					}
				}
				return mCommonSkill;
			}
			set {
				mCommonSkill = value;
			}
		}

		/// <summary>
		/// Loads by id without applying mLeaderSkillLV; CombineNet may assign a network leader
		/// skill first, which this getter then returns.
		/// </summary>
		public RDSkill leaderSkill {
			get {
				if (mLeaderSkill == null) {
					if (mLeaderSkillID != 0) {
						mLeaderSkill = RDSkill.GetByIdFromDb (mLeaderSkillID);
					}
				}
				return mLeaderSkill;
			}
			set {
				mLeaderSkill = value;
			}
		}

		/// <summary>
		/// Once true, the result stays true. If a leader skill is already set, the result is its lv
		/// &gt; 0. Otherwise a nonzero id loads the skill (which also fills mLeaderSkill) and tests
		/// its lv. An id of 0 with no skill gives false.
		/// </summary>
		public bool validLeaderSkillInDb {
			get {
				if (mValidLeaderSkillInDb == true) {
					return true;
				} else {
					if (mLeaderSkill != null) {
						mValidLeaderSkillInDb = mLeaderSkill.lv > 0;
						return mValidLeaderSkillInDb;
					} else {
						if (mLeaderSkill == null && mLeaderSkillID != 0) {
							mLeaderSkill = RDSkill.GetByIdFromDb (mLeaderSkillID);
							if (mLeaderSkill != null) {
								if (mLeaderSkill.lv > 0) {
									mValidLeaderSkillInDb = true;
								}
							}
							return mValidLeaderSkillInDb;
						}
					}
				}
				return mValidLeaderSkillInDb;
			}
		}

		/// <summary>
		/// Copied from the network payload in CombineNet.
		/// </summary>
		public int defenceSort;
		public bool isFrd;

		// ==== ====
		private List<DropItem> mDropItemList;
		/// <summary>
		/// Split on ';' and skip ids of 0. Counts and rates are then matched by position to the
		/// kept items, so a skipped id shifts the later entries: ids "5;0;7" with counts "2;3;4"
		/// give item 5 cnt 2 and item 7 cnt 3. A count of 0 leaves cnt at 0, and extra counts or
		/// rates are ignored. An empty segment, such as one from a trailing ';', makes
		/// Convert.ToInt32 throw.
		/// </summary>
		public List<DropItem> dropItemList {
			get {
				if (mDropItemList == null) {
					mDropItemList = new List<DropItem> ();

					if (!string.IsNullOrEmpty (dropIdListStr)) {
						string[] aIdArr = dropIdListStr.Split (new char[]{ ';' });
						for (int i0 = 0; i0 < aIdArr.Length; i0++) {
							string line = aIdArr [i0];
							int id = System.Convert.ToInt32 (line);
							if (id == 0) {
								continue;
							}
							DropItem di = new DropItem ();
							di.i = id;
							mDropItemList.Add (di);
						}
					}

					if (!string.IsNullOrEmpty (dropCntListStr)) {
						string[] aCntArr = dropCntListStr.Split (new char[]{ ';' });
						// The loop stops at the shorter of the two lengths, so surplus counts
						// never index past the item list.
						for (int i0 = 0; i0 < aCntArr.Length && i0 < mDropItemList.Count; i0++) {
							string line = aCntArr [i0];
							int cnt = System.Convert.ToInt32 (line);
							if (cnt == 0) {
								continue;
							}
							mDropItemList [i0].cnt = cnt;
						}
					}

					if (!string.IsNullOrEmpty (dropRateListStr)) {
						string[] aRateArr = dropRateListStr.Split (new char[]{ ';' });
						for (int i0 = 0; i0 < aRateArr.Length && i0 < mDropItemList.Count; i0++) {
							string line = aRateArr [i0];
							int rate = System.Convert.ToInt32 (line);
							// Unlike counts, a rate of 0 is still written.
							mDropItemList [i0].relativeRate = rate;
						}
					}
				}
				return mDropItemList;
			}
			set {
				mDropItemList = value;
			}
		}

		private List<DropJudge> mDropJudgeList;
		/// <summary>
		/// One DropJudge per rate entry, zeros included. Counts fill by position up to the number
		/// of rates, and a count of 0 is written as is. The list is parsed once, like the drop item
		/// list.
		/// </summary>
		public List<DropJudge> dropJudgeList {
			get {
				if (mDropJudgeList == null) {
					mDropJudgeList = new List<DropJudge> ();
					if (!string.IsNullOrEmpty (dropJudgeRateListStr)) {
						string[] aRateArr = dropJudgeRateListStr.Split (new char[]{ ';' });
						for (int i0 = 0; i0 < aRateArr.Length; i0++) {
							int rate = System.Convert.ToInt32 (aRateArr [i0]);
							DropJudge dj = new DropJudge ();
							dj.relativeRate = rate;
							mDropJudgeList.Add (dj);
						}
					}
					if (!string.IsNullOrEmpty (dropJudgeCntListStr)) {
						string[] aCntArr = dropJudgeCntListStr.Split (new char[]{ ';' });
						for (int i0 = 0; i0 < aCntArr.Length && i0 < mDropJudgeList.Count; i0++) {
							int cnt = System.Convert.ToInt32 (aCntArr [i0]);
							mDropJudgeList [i0].cnt = cnt;
						}
					}
				}
				return mDropJudgeList;
			}
			set {
				mDropJudgeList = value;
			}
		}

		private List<DropItem> mDropItemList2;
		/// <summary>
		/// Same parsing rules as dropItemList, applied to the second set of drop strings.
		/// </summary>
		public List<DropItem> dropItemList2 {
			get {
				if (mDropItemList2 == null) {
					mDropItemList2 = new List<DropItem> ();

					if (!string.IsNullOrEmpty (dropIdListStr2)) {
						string[] aIdArr = dropIdListStr2.Split (new char[]{ ';' });
						for (int i0 = 0; i0 < aIdArr.Length; i0++) {
							string line = aIdArr [i0];
							int id = System.Convert.ToInt32 (line);
							if (id == 0) {
								continue;
							}
							DropItem di = new DropItem ();
							di.i = id;
							mDropItemList2.Add (di);
						}
					}

					if (!string.IsNullOrEmpty (dropCntListStr2)) {
						string[] aCntArr = dropCntListStr2.Split (new char[]{ ';' });
						for (int i0 = 0; i0 < aCntArr.Length && i0 < mDropItemList2.Count; i0++) {
							string line = aCntArr [i0];
							int cnt = System.Convert.ToInt32 (line);
							if (cnt == 0) {
								continue;
							}
							mDropItemList2 [i0].cnt = cnt;
						}
					}

					if (!string.IsNullOrEmpty (dropRateListStr2)) {
						string[] aRateArr = dropRateListStr2.Split (new char[]{ ';' });
						for (int i0 = 0; i0 < aRateArr.Length && i0 < mDropItemList2.Count; i0++) {
							string line = aRateArr [i0];
							int rate = System.Convert.ToInt32 (line);
							mDropItemList2 [i0].relativeRate = rate;
						}
					}
				}
				return mDropItemList2;
			}
			set {
				mDropItemList2 = value;
			}
		}

		private List<DropJudge> mDropJudgeList2;
		/// <summary>
		/// Same parsing rules as dropJudgeList, applied to the second set of judge strings.
		/// </summary>
		public List<DropJudge> dropJudgeList2 {
			get {
				if (mDropJudgeList2 == null) {
					mDropJudgeList2 = new List<DropJudge> ();
					if (!string.IsNullOrEmpty (dropJudgeRateListStr2)) {
						string[] aRateArr = dropJudgeRateListStr2.Split (new char[]{ ';' });
						for (int i0 = 0; i0 < aRateArr.Length; i0++) {
							int rate = System.Convert.ToInt32 (aRateArr [i0]);
							DropJudge dj = new DropJudge ();
							dj.relativeRate = rate;
							mDropJudgeList2.Add (dj);
						}
					}
					if (!string.IsNullOrEmpty (dropJudgeCntListStr2)) {
						string[] aCntArr = dropJudgeCntListStr2.Split (new char[]{ ';' });
						for (int i0 = 0; i0 < aCntArr.Length && i0 < mDropJudgeList2.Count; i0++) {
							int cnt = System.Convert.ToInt32 (aCntArr [i0]);
							mDropJudgeList2 [i0].cnt = cnt;
						}
					}
				}
				return mDropJudgeList2;
			}
			set {
				mDropJudgeList2 = value;
			}
		}

		// 具备品质读取的逻辑.
		public bool fromBase;
		/// <summary>
		/// CombineNet sets fromBase to true.
		/// </summary>
		public List<RDEssence> essenceList = new List<RDEssence> ();
		public List<RDRune> runeList = new List<RDRune> ();
		// 配置角色克隆的数据.
		private static Dictionary<int, RDUnit> dbInstDic = new Dictionary<int, RDUnit> ();
		/// <summary>
		/// Teams keyed by team id. Only GetTeamUnitByTeamId adds entries; GetTeamBossByTeamId reads
		/// the cache but does not fill it.
		/// </summary>
		private static Dictionary<int, LSTeam> dbTeamDic = new Dictionary<int, LSTeam> ();

		/// <summary>
		/// Full config_base rows keyed by kindId, filled by GetBaseByKindId and GetBaseByKindIds.
		/// The cached objects are returned directly, not copied.
		/// </summary>
		public static Dictionary<int, RDUnit> dbBaseDic = new Dictionary<int, RDUnit> ();
		/// <summary>
		/// Base rows loaded with only the eleven columns that GetBasePartByKindId selects;
		/// consulted only after dbBaseDic.
		/// </summary>
		public static Dictionary<int, RDUnit> dbBasePartDic = new Dictionary<int, RDUnit> ();
		private static bool mIsBaseDbComplte = false;

		//  枚举偏移量
		// ModelInst
		private static Dictionary<string,int> ModelInst = new Dictionary<string,int>()
		{
			{ "id", 00 },
			{ "name", 01 },
			{ "desc", 02 },
			{ "element", 03 }, 
			{ "star", 04 }, 
			//
			{ "falseLv", 05 }, 
			{ "power", 06 }, 
			{ "atk", 07 }, 
			{ "def", 8 }, 
			{ "atkSpeed", 9 },
			{ "crit", 10 }, 
			{ "critHert", 11 }, 
			{ "hit", 12 }, 
			{ "hitOffset", 13 }, 
			{ "resist", 14 }, 
			//
			{ "boss", 15 },
			{ "modelBig", 16 },
			{ "teamIdx", 17 },
			{ "exAtkCnt", 18}, 
			{ "vertigo", 19 }, 
			{ "vampire", 20 },
			//
			{ "dropIdList", 21 },
			{ "dropCntList", 22 },
			{ "dropRateList", 23 },
			{ "dropJudgeCntList", 24 },
			{ "dropJudgeRateList", 25 },
			{ "dropIdList2", 26 },
			{ "dropCntList2", 27 },
			{ "dropRateList2", 28 },
			{ "dropJudgeCntList2", 29 },
			{ "dropJudgeRateList2", 30 },
			{ "baseId", 31 },
			//
			{ "skillLv0", 32 },
			{ "skillLv1", 33},
			{ "skillLv2", 34 },
			{ "skillLv3", 35 },
			{ "skillLv4", 36 },

		};

		/// <summary>
		/// Column ordinals for "SELECT *" on config_base; ReadBaseFromDB reads every column but
		/// kindId by these positions, so they must match the table's column order.
		/// </summary>
		private static Dictionary<string,int> ModelBase = new Dictionary<string,int>()
		{
			{ "kindId", 0},
			{ "name", 01 },
			{ "desc", 02 },
			{ "element", 03 }, 
			{ "star", 04 }, 
			{ "wakeable", 05 },
			{ "wakeneed1", 06 },
			{ "wakeneed2", 07 },
			{ "wakeneed3", 08 },
			{ "wakeneed4", 09 },
			{ "wakeneed5", 10 },
			{ "wakekindId", 11 }, 
			{ "wakeFromId", 12 }, 
			{ "power", 13 }, 
			{ "powerGrow", 14 }, 
			{ "atk", 15 }, 
			{ "atkGrow", 16 }, 
			{ "def", 17 }, 
			{ "defGrow", 18 },
			{ "atkSpeed", 19 }, 
			{ "atkSpeedOffsetAnim", 20 },
			{ "crit", 21 }, 
			{ "critGrow", 22 }, 
			{ "critHert", 23 }, 
			{ "critHertGrow", 24 }, 
			{ "hit", 25 }, 
			{ "hitGrow", 26 }, 
			{ "hitOffset", 27 }, 
			{ "hitOffsetGrow", 28 }, 
			{ "resist", 29 }, 
			{ "resistGrow", 30 }, 
			{ "skill0", 31 }, 
			{ "skill1", 32 }, 
			{ "skill2", 33 }, 
			{ "skill3", 34 }, 
			{ "skill4", 35 }, 
			{ "sell", 36 }, 
			{ "summonScrollNum", 37 }, 
			{ "summonCost", 38 }, 
			//
			{ "kind", 39 }, 
			{ "kindFunc", 40 }, 
			{ "castRange", 41 }, 
			{ "modelId", 42 }, 
			{ "modelTexId", 43 }, 
			{ "birthDay", 44 }, 
		};

		public string modelTexId = string.Empty; 

		// 关于动画效果的一些属性
		public float moveSpeed = 14.0f;
		/// <summary>
		/// Overwritten from the castRange column by every loader and by CombineNet.
		/// </summary>
		public int castRange = 1;
		public Cf.AtkOrDef kindFunc = Cf.AtkOrDef.Attack;
		public Cf.PetKindEnum kindPet = Cf.PetKindEnum.Common;
		public string birthDay;
		// ==== ==== ==== ==== ==== 成员变量 完毕 ==== ==== ==== ==== ==== 
		[System.NonSerialized]
		private RDUnitModel mModel;
		/// <summary>
		/// Resolved once from modelId through RDUnitModel.GetUnitModel; NonSerialized, so a clone
		/// reloads it on first read.
		/// </summary>
		public RDUnitModel model {
			get {
				if (mModel == null) {
					mModel = RDUnitModel.GetUnitModel (modelId);
				}
				return mModel;
			}
			set {
				mModel = value;
			}
		}

		/// <summary>
		/// Deep copy by serializing to memory and deserializing: nested lists, arrays and
		/// dictionaries become new objects, NonSerialized fields come back null, and static caches
		/// are not part of the copy. Every serialized field type must itself be serializable, or
		/// Serialize throws.
		/// </summary>
		public object Clone()
		{
			BinaryFormatter bFormatter = new BinaryFormatter ();  
			MemoryStream stream = new MemoryStream ();  
			bFormatter.Serialize (stream, this);  
			stream.Position = 0;  
			return bFormatter.Deserialize (stream);
		}
		//
		private string dropIdListStr = string.Empty;
		/// <summary>
		/// These semicolon-separated strings come from config_unit columns, or from the base row in
		/// CombineNet. The drop list getters parse them only once, so a later change here has no
		/// effect until the matching list is set to null.
		/// </summary>
		private string dropCntListStr = string.Empty;
		private string dropRateListStr = string.Empty;
		/// <summary>
		/// The config_base kindId referenced by a config_unit row; ReadInstFromDB copies it into
		/// kindId.
		/// </summary>
		public int baseId;
		private string dropJudgeRateListStr = string.Empty;
		private string dropJudgeCntListStr = string.Empty;
		private string dropIdListStr2 = string.Empty;
		private string dropCntListStr2 = string.Empty;
		private string dropRateListStr2 = string.Empty;
		private string dropJudgeRateListStr2 = string.Empty;
		private string dropJudgeCntListStr2 = string.Empty;

		// 普通网络组装方式。由于还没髟期 进行模板方式的合并操作.
		public override void CombineNet (DNet _data)
		{
			// A null payload leaves the unit unchanged.
			if (_data == null) {
				return;
			}

			// The payload must be a DNetUnit; any other DNet subtype throws InvalidCastException.
			DNetUnit mathcUnit = (DNetUnit)_data;
			this.id = mathcUnit.i;
			this.kindId = mathcUnit.ki;
			this.star = mathcUnit.star;
			this.spoint = mathcUnit.spoint;
			this.skpoint = mathcUnit.skpoint;
			this.sklvl = mathcUnit.sklvl;
			this.skspend = mathcUnit.skspend;
			this.exp = mathcUnit.exp;
			// When exp is empty, nowExp and upLvExp keep their earlier values; a value without '/'
			// sets only nowExp.
			if (!string.IsNullOrEmpty (mathcUnit.exp)) {
				string[] nowMaxArr = mathcUnit.exp.Split (new char[]{ '/' });
				if (nowMaxArr.Length > 0) {
					nowExp = System.Convert.ToInt32 (nowMaxArr [0]);
				}
				if (nowMaxArr.Length > 1) {
					upLvExp = System.Convert.ToInt32 (nowMaxArr [1]);
				}
			}
			wakeCnt = mathcUnit.wake;
			fromBase = true;


			// "5/30" gives lv 5 and lvMax 30; the values parse as integers, so non-numeric text
			// throws.
			string lvStr = mathcUnit.lv;
			if (!string.IsNullOrEmpty (lvStr)) {
				string[] lvArr = lvStr.Split (new char[]{ '/' });
				if (lvArr.Length > 0) {
					this.lv = System.Convert.ToInt32 (lvArr [0]);
				}
				if (lvArr.Length > 1) {
					this.lvMax = System.Convert.ToInt32 (lvArr [1]);
				}
			}
			//
			string hpStr = mathcUnit.hp;
			// hp arrives as "base,ext", e.g. "1200,300" gives hp 1500. An empty or missing ext
			// part keeps the previous hpExt. The base part parses as an integer, so "1200.5"
			// throws FormatException.
			if (!string.IsNullOrEmpty (hpStr)) {
				string[] hpArr = hpStr.Split (new char[]{ ',' });
				if (hpArr.Length > 0) {
					this.hpBase = System.Convert.ToInt32 (hpArr [0]);
				}
				if (hpArr.Length > 1 && !string.IsNullOrEmpty(hpArr[1])) {
					this.hpExt = System.Convert.ToInt32 (hpArr [1]);
				}
			}
			this.hp = this.hpBase + this.hpExt;
			// --------
			string atkStr = mathcUnit.atk;
			if (!string.IsNullOrEmpty (atkStr)) {
				string[] atkArr = atkStr.Split (new char[]{ ',' });
				if (atkArr.Length > 0) {
					this.atkBase = System.Convert.ToInt32 (atkArr [0]);
				}
				if (atkArr.Length > 1 && !string.IsNullOrEmpty(atkArr[1])) {
					this.atkExt = System.Convert.ToInt32 (atkArr [1]);
				}
			}
			// atk uses the same "base,ext" integer rules as hp.
			this.atk = this.atkBase + this.atkExt;
			// ----
			string defStr = mathcUnit.def;
			if (!string.IsNullOrEmpty (defStr)) {
				string[] defArr = defStr.Split (new char[]{ ',' });
				if (defArr.Length > 0) {
					this.defBase = System.Convert.ToInt32 (defArr [0]);
				}
				if (defArr.Length > 1 && !string.IsNullOrEmpty(defArr[1])) {
					// Here only the def ext part parses as float; the base part is still an
					// integer.
					this.defExt = UtilG.ConvertToFloat (defArr [1]);
				}
			}
			this.def = this.defBase + this.defExt;
			// -----
			string spdStr = mathcUnit.spd;
			// Only atkSpeedBase and atkSpeedExt are filled here; atkSpeed itself is taken from the
			// base row further down.
			if (!string.IsNullOrEmpty (spdStr)) {
				string[] spdArr = spdStr.Split (new char[]{ ',' });
				if (spdArr.Length > 0) {
					this.atkSpeedBase = System.Convert.ToInt32 (spdArr [0]);
				}
				if (spdArr.Length > 1 && !string.IsNullOrEmpty(spdArr[1])) {
					this.atkSpeedExt = System.Convert.ToSingle (spdArr [1]);
				}
			}
			// ----
			string crtStr = mathcUnit.crt;
			if (!string.IsNullOrEmpty (crtStr)) {
				string[] crtArr = crtStr.Split (new char[]{ ',' });
				if (crtArr.Length > 0) {
					this.critBase = System.Convert.ToInt32 (crtArr [0]);
				}
				if (crtArr.Length > 1 && !string.IsNullOrEmpty(crtArr[1])) {
					this.critExt = System.Convert.ToInt32 (crtArr [1]);
				}
			}
			// crit and critHert follow the "base,ext" integer rules, e.g. "10,5" gives 15.
			this.crit = critBase + critExt;
			// ----
			string dmgStr = mathcUnit.dmg;
			if (!string.IsNullOrEmpty (dmgStr)) {
				string[] dmgArr = dmgStr.Split (new char[]{ ',' });
				if (dmgArr.Length > 0) {
					this.critHertBase = System.Convert.ToInt32 (dmgArr [0]);
				}
				if (dmgArr.Length > 1 && !string.IsNullOrEmpty(dmgArr[1])) {
					this.critHertExt = System.Convert.ToInt32 (dmgArr [1]);
				}
			}
			this.critHert = critHertBase + critHertExt;
			// ----
			string hitStr = mathcUnit.hit;
			if (!string.IsNullOrEmpty (hitStr)) {
				string[] hitArr = hitStr.Split (new char[]{ ',' });
				if (hitArr.Length > 0) {
					this.hitBase = System.Convert.ToInt32 (hitArr [0]);
				}
				if (hitArr.Length > 1 && !string.IsNullOrEmpty(hitArr[1])) {
					this.hitExt = System.Convert.ToInt32 (hitArr [1]);
				}
			}
			this.hit = this.hitBase + this.hitExt;
			// ----
			string evdStr = mathcUnit.evd;
			// evd carries the hit offset pair, and its sum becomes dodge.
			if (!string.IsNullOrEmpty (mathcUnit.evd)) {
				string[] evdArr = evdStr.Split (new char[]{ ',' });
				if (evdArr.Length > 0) {
					this.hitOffsetBase = System.Convert.ToInt32 (evdArr [0]);
				}
				if (evdArr.Length > 1 && !string.IsNullOrEmpty(evdArr[1])) {
					this.hitOffsetExt = System.Convert.ToInt32 (evdArr [1]);
				}	
			}
			this.dodge = this.hitOffsetBase + this.hitOffsetExt;
			// ----
			this.leader = mathcUnit.leader > 0;
			this.locked = mathcUnit.locked > 0;
			this.defence = mathcUnit.defence > 0;
			this.defenceSort = mathcUnit.defenceSort;
			// 技能信息.
			if (mathcUnit.skills != null) {
				List<RDSkill> tmpSkill = new List<RDSkill> ();
				foreach (DNetSkill item in mathcUnit.skills) {
					RDSkill tData = RDSkill.GetCombineNet (item);
					if (tData != null && tData.kind == RDSkill.Kind.Leader) {
						leaderSkill = tData;
					} else if (tData != null) {
						tmpSkill.Add (tData);
					}
				}
				this.skillList = tmpSkill;
			}
			//
			string resStr = mathcUnit.res;
			// Precondition: res is non-null and contains at least two comma-separated parts;
			// otherwise these lines throw. Unlike the stats above, an empty value is not skipped.
			this.resistanceBase = UtilG.ConvertToFloat (resStr.Split (new char[]{ ',' }) [0]);
			this.resistanceExt = UtilG.ConvertToFloat (resStr.Split (new char[]{ ',' }) [1]);
			this.resistance = this.resistanceBase + this.resistanceExt;
			//
			string bloodStr = mathcUnit.blood;
			this.eatBlood = UtilG.ConvertToFloat (bloodStr);
			//
			{
				// When the wake material list is present it replaces essenceList; when it is
				// absent the previous list stays.
				if (mathcUnit.wakemat != null) {
					List<RDEssence> essenceList = new List<RDEssence> ();

					foreach (DNetEssence item in mathcUnit.wakemat) {
						essenceList.Add (RD.Create<RDEssence> (item));
					}
					this.essenceList = essenceList;
				}
			}
			// 符文
			{
				// When the rune payload is present, the runes are built through RDNRune and its
				// list is taken over.
				if (mathcUnit.rune != null) {
					RDNRune runeList = RD.Create<RDNRune> (mathcUnit.rune);
					this.runeList = runeList.runeList;
				}

			}
			this.passive = mathcUnit.passive > 0 ? true : false;

			//
			// 访问DB ====
			{
				// Precondition: config_base has a row for kindId. GetBaseByKindId returns null
				// otherwise, and the next line then throws NullReferenceException.
				RDUnit basePart = RDUnit.GetBaseByKindId (kindId);
				this.name = basePart.name;
				this.desc = basePart.desc;
				this.element = basePart.element;
				this.hpGrow = basePart.hpGrow;
				this.atkGrow = basePart.atkGrow;
				this.defGrow = basePart.defGrow;
				this.critGrow = basePart.critGrow;
				this.critHertGrow = basePart.critHertGrow;
				this.hitGrow = basePart.hitGrow;
				this.hitOffsetGrow = basePart.hitOffsetGrow;
				//
				this.wakeable = basePart.wakeable;
				this.wakeResultID = basePart.wakeResultID;
				// Reading basePart.wakeResultData may load the wake target's base row as a side
				// effect before the reference is shared.
				this.wakeResultData = basePart.wakeResultData;
				this.wakeNeed = basePart.wakeNeed;
				this.wakeFromID = basePart.wakeFromID;
				this.wakeFromData = basePart.wakeFromData;

				// Only the common skill id and level are copied; commonSkill loads on the next
				// read if it is still null.
				this.mCommonSkillID = basePart.mCommonSkillID;
				this.mCommonSkillLV = basePart.mCommonSkillLV;
				this.boss = basePart.boss;
				this.modelScale = basePart.modelScale;
				this.summonScrollNum = basePart.summonScrollNum;
				this.summonCost = basePart.summonCost;
                this.sell = basePart.sell;
				this.kindPet = basePart.kindPet;
				this.kindFunc = basePart.kindFunc;
				this.castRange = basePart.castRange;
				this.baseId = basePart.baseId;
				this.modelId = basePart.modelId;
				this.modelTexId = basePart.modelTexId;
				this.birthDay = basePart.birthDay;
				// atkSpeed comes from the base row, not from the network pair parsed above.
				this.atkSpeed = basePart.atkSpeed;
				this.dropIdListStr = basePart.dropIdListStr;
				this.dropCntListStr = basePart.dropCntListStr;
				this.dropRateListStr = basePart.dropRateListStr;
				this.dropJudgeRateListStr = basePart.dropJudgeRateListStr;
				this.dropJudgeCntListStr = basePart.dropJudgeCntListStr;
				this.dropIdListStr2 = basePart.dropIdListStr2;
				this.dropCntListStr2 = basePart.dropCntListStr2;
				this.dropRateListStr2 = basePart.dropRateListStr2;
				this.dropJudgeRateListStr2 = basePart.dropJudgeRateListStr2;
				this.dropJudgeCntListStr2 = basePart.dropJudgeCntListStr2;

				// A leader skill from the network wins; otherwise the base row's leader skill is
				// used, which may trigger its database load.
				if (this.leaderSkill == null) {
					this.leaderSkill = basePart.leaderSkill;
				}
			}
		}

		// 获取BOSS的信息.
		public static List<RDUnit> GetTeamBossByTeamId (int _teamId)
		{
			// On a cache miss this queries the team, loads only its boss instances and applies
			// levels, without storing the team. On a cache hit it filters the cached monsters by
			// boss.
			List<RDUnit> retList = new List<RDUnit> ();
			if (!dbTeamDic.ContainsKey (_teamId)) {
				string tryQuery = "SELECT monsIdList, monsLvList FROM config_team WHERE id =" + _teamId;
				SqliteDataReader teamReader = DbAccessUnit.Instance ().ExecuteQuery (tryQuery);
				while (teamReader.Read ()) {
					string monsIdList = UtilG.ConvertToString (teamReader ["monsIdList"]);
					if (!string.IsNullOrEmpty (monsIdList)) {
						List<int> tIDs = new List<int> ();
						string[] strArr = monsIdList.Split (new char[]{ ';' });
						foreach (string _onStr in strArr) {
							if (!string.IsNullOrEmpty (_onStr)) {
								int _on = int.Parse (_onStr);
								tIDs.Add (_on);
							}
						}
						// Returns cached bosses first, then newly queried ones, so list order can
						// differ from tIDs.
						retList = GetUnitByIDBOSS (tIDs);
						// ----
						string monsLvList = UtilG.ConvertToString (teamReader ["monsLvList"]);
						if (!string.IsNullOrEmpty (monsLvList)) {
							string[] monsLvStrArr = monsLvList.Split (new char[]{ ';' });
							// Levels pair with tIDs by position, so monsLvList must not be longer
							// than monsIdList or tIDs[i] throws. Each level is applied to the
							// first boss whose id equals that monster id.
							for (int i = 0; i < monsLvStrArr.Length; i++) {
								int monsLv = System.Convert.ToInt32 (monsLvStrArr [i]);
								int monsKindId = tIDs [i];
								for (int j = 0; j < retList.Count; j++) {
									RDUnit tData = retList [j];
									if (tData.id == monsKindId) {
										// The cached instance is cloned before its level changes,
										// so the entry in dbInstDic keeps its own level.
										tData = (RDUnit)tData.Clone ();
										tData.lv = monsLv;
										retList [j] = tData;
										break;
									}
								}
							}
						}
					}
				}
				teamReader.Close ();
			} else {
				// 从缓存获取.
				List<RDUnit> monsterList = dbTeamDic [_teamId].monsterList;
				// Returns the cached team's monster objects themselves, with the levels they were
				// given when the team was cached.
				for (int i = 0; i < monsterList.Count; i++) {
					if (monsterList [i].boss) {
						retList.Add (monsterList [i]);
					}
				}

			}
			return retList;
		}

		public static LSTeam GetTeamUnitByTeamId (int teamId)
		{

			// Loads and caches the team on a miss, then answers from the cache; a team with no
			// row, or with id 0, logs a warning and returns null.
			if (!dbTeamDic.ContainsKey (teamId)) {
				string tryQuery = "SELECT * FROM config_team WHERE id =" + teamId;
				SqliteDataReader teamReader = DbAccessUnit.Instance ().ExecuteQuery (tryQuery);

				while (teamReader.Read ()) {
					int _id = UtilG.ConvertToInt32 (teamReader ["id"]);
					if(_id == 0){
						continue;
					}
					LSTeam tData = new LSTeam ();
					tData.id = _id;

					List<RDUnit> unitList = new List<RDUnit>();
					// -------------------
					string monsIdList = UtilG.ConvertToString (teamReader ["monsIdList"]);
					if (!string.IsNullOrEmpty (monsIdList)) {
						List<int> tIDs = new List<int>();
						string[] strArr = monsIdList.Split (new char[]{ ';' });
						foreach (string _onStr in strArr) {
							if (!string.IsNullOrEmpty (_onStr)) {
								int _on = int.Parse (_onStr);
								tIDs.Add (_on);
							}
						}
						// GetUnitByIds keeps input order but drops ids it cannot find, so levels
						// below shift: ids "11;12;13" with 12 missing and levels "5;6;7" give 11
						// level 5 and 13 level 6.
						unitList = GetUnitByIds (tIDs);
					}
					//

					string monsLvList = UtilG.ConvertToString (teamReader ["monsLvList"]);
					if (!string.IsNullOrEmpty (monsLvList)) {
						
						string[] monsLvStrArr = monsLvList.Split (new char[]{ ';' });
						for (int i = 0; i < monsLvStrArr.Length; i++) {
							// Stops when there are more levels than loaded units.
							if(i > unitList.Count - 1){
								break;
							}
							string lvStr = monsLvStrArr [i];
							int lvValue = System.Convert.ToInt32 (lvStr);
							// Clone before setting lv, so the shared instance in dbInstDic is left
							// unchanged.
							RDUnit tData1 = (RDUnit)unitList [i].Clone ();
							tData1.lv = lvValue;
							unitList [i] = tData1;
						}
					}

					// ----
					foreach (RDUnit item in unitList) {
						tData.monsterList.Add (item);
					}

					// A duplicate team id from the query is logged and ignored; the first row read
					// stays cached.
					if (!dbTeamDic.ContainsKey(tData.id)) {
						dbTeamDic.Add (tData.id, tData);
					} else {
						UtilG.LogWarning ("警告. GetTeamUnitByTeamId 出现了相同的KEY tData.id = " + tData.id);
					}
				}
				teamReader.Close ();
			}

			// 从缓存获取.

			if (dbTeamDic.ContainsKey (teamId)) {
				return dbTeamDic [teamId];
			} else {
				UtilG.LogWarning ("GetTeamUnitByTeamId 获取宠物战斗组数据异常 teamId = " + teamId);
			}
			return null;
		}

		// 获取base 组件中的一部分数据.
		public static RDUnit GetBasePartByKindId (int _kindId)
		{
			// Checks the full base cache first, then the partial cache, and only then queries the
			// database. It returns null when no row with a positive kindId exists.
			RDUnit retData = null;
			if (dbBaseDic.ContainsKey (_kindId)) {
				retData = dbBaseDic [_kindId];
			} else if (dbBasePartDic.ContainsKey (_kindId)) {
				retData = dbBasePartDic [_kindId];
			} else {
				// 从DB读取数据.
				Dictionary<string,int> ModelBasePart = new Dictionary<string,int>()
				{
					{ "kindId", 0}, 
					{ "wakekindId", 1 }, 
					{ "wakeFromId", 2 }, 
					{ "modelId", 3 }, 
					{ "modelTexId", 4 }, 
					{ "skill0", 5}, 
					{ "skill1", 6 }, 
					{ "skill2", 7 }, 
					{ "skill3", 8 }, 
					{ "skill4", 9 },
					{ "castRange",10 },
				};
				// The selected columns must stay in the same order as the ordinals in
				// ModelBasePart.
				string tryQuery = "SELECT "
					+ "kindId, "
					+ "wakekindId, "
					+ "wakeFromId, "
					+ "modelId,"
					+ "modelTexId,"
					+ "skill0,"
					+ "skill1,"
					+ "skill2,"
					+ "skill3,"
					+ "skill4, "
					+ "castRange "
					+ "FROM config_base WHERE kindId =" + _kindId;
				SqliteDataReader tWildBaseReader = DbAccessUnit.Instance ().ExecuteQuery (tryQuery);

				while (tWildBaseReader.Read ()) {
					RDUnit tData = new RDUnit ();
					// 基础属性.
					tData.kindId = UtilG.ConvertToInt32 (tWildBaseReader [ModelBasePart ["kindId"]]);
					// Rows with kindId 0 or below are skipped and never cached.
					if (tData.kindId <= 0) {
						continue;
					}

					tData.wakeResultID = UtilG.ConvertToInt32 (tWildBaseReader [ModelBasePart ["wakekindId"]]);
					tData.wakeFromID = UtilG.ConvertToInt32 (tWildBaseReader [ModelBasePart ["wakeFromId"]]);
					tData.modelId = UtilG.ConvertToInt32 (tWildBaseReader [ModelBasePart ["modelId"]]);
					tData.modelTexId = UtilG.ConvertToString (tWildBaseReader [ModelBasePart ["modelTexId"]]);
					{
						int _skillId = UtilG.ConvertToInt32 (tWildBaseReader [ModelBasePart ["skill0"]]);
						tData.mCommonSkillID = _skillId;
						tData.mCommonSkillLV = 1;
					}
					{
						// -----1
						tData.mSkillIDArr [0] = UtilG.ConvertToInt32 (tWildBaseReader [ModelBasePart ["skill1"]]);
						tData.mSkillLvArr [0] = 1;
						// ------2
						tData.mSkillIDArr [1] = UtilG.ConvertToInt32 (tWildBaseReader [ModelBasePart ["skill2"]]);
						tData.mSkillLvArr [1] = 1;
						// -------3
						tData.mSkillIDArr [2] = UtilG.ConvertToInt32 (tWildBaseReader [ModelBasePart ["skill3"]]);
						tData.mSkillLvArr [2] = 1;
					}
					{
						int _skillId = UtilG.ConvertToInt32 (tWildBaseReader [ModelBasePart ["skill4"]]);
						// The leader skill level starts at 0, as it does in ReadBaseFromDB.
						tData.mLeaderSkillID = _skillId;
						tData.mLeaderSkillLV = 0;
					}
					// If the query returned two rows with the same kindId, the Add on the next
					// line would throw ArgumentException.
					tData.castRange = UtilG.ConvertToInt32 (tWildBaseReader [ModelBasePart ["castRange"]]);

					// ====
					dbBasePartDic.Add (tData.kindId, tData);
				}
				tWildBaseReader.Close ();

				// ----
				if (dbBasePartDic.ContainsKey (_kindId)) {
					retData = dbBasePartDic [_kindId];
				}
			}

			return retData;
		}

		public static List<RDUnit> GetBaseByKindIds (List<int> _list)
		{
			// Builds a comma list of only the uncached ids for one IN query, e.g. [3,5,7] with 5
			// cached gives "3,7"; when all are cached, no query runs.
			string queryText = string.Empty;
			foreach (var item in _list) {
				if (!dbBaseDic.ContainsKey (item)) {
					if (string.IsNullOrEmpty (queryText)) {
						queryText = item.ToString ();
					} else {
						queryText = queryText + "," + item;
					}
				}
			}
			if (!string.IsNullOrEmpty (queryText)) {
				// 缺乏的数据从DB读取.
				// 从DB读取数据.
				string tryQuery = "SELECT * FROM config_base WHERE kindId in ( " + queryText + ")";
				SqliteDataReader tWildBaseReader = DbAccessUnit.Instance ().ExecuteQuery (tryQuery);


				while (tWildBaseReader.Read ()) {
					RDUnit tData = ReadBaseFromDB (tWildBaseReader);
					if (tData == null) {
						continue;
					}

					// A kindId already cached is logged and the earlier object is kept.
					if (!dbBaseDic.ContainsKey (tData.kindId)) {
						dbBaseDic.Add (tData.kindId, tData);
					} else {
						UtilG.LogWarning ("警告. ...出现了相同的KEY GetUnitById = " + tData.kindId);
					}
				}

				tWildBaseReader.Close ();
			}

			// ---- 从缓冲读取.
			List<RDUnit> matchRetList = new List<RDUnit> ();
			// Answers in input order from the cache: duplicates repeat the same object, and
			// missing ids are logged and left out.
			foreach (var item in _list) {
				if (dbBaseDic.ContainsKey (item)) {
					matchRetList.Add (dbBaseDic [item]);
				} else {
					UtilG.LogWarning ("RDUnit 获取单位信息 有问题. GetUnitById (int id) id = " + item);
				}
			}
			return matchRetList;
		}

		public static RDUnit GetBaseByKindId (int kindId)
		{
			// Loads the row into the cache on a miss, then returns the cached object, or null with
			// a warning when no valid row exists.
			if (!dbBaseDic.ContainsKey (kindId)) {
				// 从DB读取数据.
				string tryQuery = "SELECT * FROM config_base WHERE kindId =" + kindId;
				SqliteDataReader tWildBaseReader = DbAccessUnit.Instance ().ExecuteQuery (tryQuery);

				while (tWildBaseReader.Read ()) {
					RDUnit tData = ReadBaseFromDB (tWildBaseReader);
					if (tData == null) {
						continue;
					}
					if (!dbBaseDic.ContainsKey (tData.kindId)) {
						dbBaseDic.Add (tData.kindId, tData);
					} else {
						UtilG.LogWarning ("警告!!!! GetBaseByKindId 出现了相同的KEY tData.kindId = " + tData.kindId);
					}
				}
				tWildBaseReader.Close ();
			}

			if (dbBaseDic.ContainsKey (kindId)) {
				return dbBaseDic [kindId];
			} else {
				UtilG.LogWarning ("信息不存在 dbBaseDic kindId = " + kindId);
			}
			return null;
		}

		// 将配置表中的单位数据，全部记载到缓存中.
		public static void InitAllBaseByElement (Cf.ElementEnum _elementEnum)
		{
			// 从DB读取数据.
			List<int> kindIdList = new List<int> ();
			// Collects the ids of one element that are not yet cached, then loads them together
			// through GetBaseByKindIds; the returned list is not used here.
			string tryQuery = "SELECT kindId FROM config_base where kindId > 0 and element = " + (int)_elementEnum;
			SqliteDataReader tWildBaseReader = DbAccessUnit.Instance ().ExecuteQuery (tryQuery);
			while (tWildBaseReader.Read ()) {
				int kindId = UtilG.ConvertToInt32 (tWildBaseReader [0]);
				if (!dbBaseDic.ContainsKey (kindId)) {
					kindIdList.Add (kindId);
				}
			}
			tWildBaseReader.Close ();
			GetBaseByKindIds (kindIdList);
		}

		// 从数据库读取 cmd 的SQL 的row
		public static List<int> GetFromBaseDb (string _query)
		{
			// Runs the caller's SQL as given and returns column 0 of each row as an int; the query
			// must put an integer-compatible column first.
			List<int> retIdList = new List<int> ();
			// 从DB读取数据.
			string tryQuery = _query;
			SqliteDataReader tWildBaseReader = DbAccessUnit.Instance ().ExecuteQuery (tryQuery);
			while (tWildBaseReader.Read ()) {
				int kindId = UtilG.ConvertToInt32 (tWildBaseReader [0]);
				retIdList.Add (kindId);
			}
			tWildBaseReader.Close ();
			return retIdList;
		}

		private static RDUnit ReadBaseFromDB (SqliteDataReader tUnitBaseReader)
		{
			// kindId is read by column name, and all other columns by ModelBase ordinals; a kindId
			// of 0 or below yields null.
			int mId = UtilG.ConvertToInt32 (tUnitBaseReader ["kindId"]);
			if (mId <= 0) {
				return null;
			}

			// ----
			RDUnit tData = new RDUnit ();
			//
			//初始
			tData.kindId = mId;
			tData.name = UtilG.ConvertToString (tUnitBaseReader [ModelBase ["name"]]);
			tData.desc = UtilG.ConvertToString (tUnitBaseReader [ModelBase ["desc"]]);
			tData.element = (Cf.ElementEnum)UtilG.ConvertToInt32 (tUnitBaseReader [ModelBase ["element"]]);
			tData.star = UtilG.ConvertToInt32 (tUnitBaseReader [ModelBase ["star"]]);
			// 高星进化
			{
				tData.wakeable = UtilG.ConvertToBool (tUnitBaseReader [ModelBase ["wakeable"]]);
				tData.wakeResultID = UtilG.ConvertToInt32 (tUnitBaseReader [ModelBase ["wakekindId"]]);
				tData.wakeFromID = UtilG.ConvertToInt32 (tUnitBaseReader [ModelBase ["wakeFromId"]]);
				{
					// Each wakeneed column holds "materialId,count". "2001,3" sets wakeNeed[2001]
					// = 3; a count of 0 or a value without a comma adds nothing, and a repeated id
					// keeps the first count with a warning.
					string wakeneed1 = UtilG.ConvertToString (tUnitBaseReader [ModelBase ["wakeneed1"]]);
					if (!string.IsNullOrEmpty (wakeneed1)) {
						string[] tWakeneed1 = wakeneed1.Split (new char[]{ ',' });
						if (tWakeneed1.Length > 1) {
							int _num = System.Convert.ToInt32 (tWakeneed1 [1]);
							if (_num > 0) {
								int _id = System.Convert.ToInt32 (tWakeneed1 [0]);
								if (!tData.wakeNeed.ContainsKey (_id)) {
									tData.wakeNeed.Add (_id, _num);
								} else {
									UtilG.LogWarning ("警告!!!tWakeNeed1 出现相同的ID." + _id);
								}

							}
						}
					}
				}
				{
					string wakeneed2 = UtilG.ConvertToString (tUnitBaseReader [ModelBase ["wakeneed2"]]);
					if (!string.IsNullOrEmpty (wakeneed2)) {
						string[] tWakeneed2 = wakeneed2.Split (new char[]{ ',' });
						if (tWakeneed2.Length > 1) {
							int _num = System.Convert.ToInt32 (tWakeneed2 [1]);
							if (_num > 0) {
								int _id = System.Convert.ToInt32 (tWakeneed2 [0]);
								if (!tData.wakeNeed.ContainsKey (_id)) {
									tData.wakeNeed.Add (_id, _num);
								} else {
									UtilG.LogWarning ("警告!!!tWakeNeed1 出现相同的ID." + _id);
								}
							}
						}
					}
				}
				{
					string wakeneed3 = UtilG.ConvertToString (tUnitBaseReader [ModelBase ["wakeneed3"]]);
					if (!string.IsNullOrEmpty (wakeneed3)) {
						string[] tWakeneed3 = wakeneed3.Split (new char[]{ ',' });
						if (tWakeneed3.Length > 1) {
							int _num = System.Convert.ToInt32 (tWakeneed3 [1]);
							if (_num > 0) {
								int _id = System.Convert.ToInt32 (tWakeneed3 [0]);
								if (!tData.wakeNeed.ContainsKey (_id)) {
									tData.wakeNeed.Add (_id, _num);
								} else {
									UtilG.LogWarning ("警告!!!tWakeNeed1 出现相同的ID." + _id);
								}
							}
						}
					}
				}

				{
					string wakeneed4 = UtilG.ConvertToString (tUnitBaseReader [ModelBase ["wakeneed4"]]);
					if (!string.IsNullOrEmpty (wakeneed4)) {
						string[] tWakeneed4 = wakeneed4.Split (new char[]{ ',' });
						if (tWakeneed4.Length > 1) {
							int _num = System.Convert.ToInt32 (tWakeneed4 [1]);
							if (_num > 0) {
								int _id = System.Convert.ToInt32 (tWakeneed4 [0]);
								if (!tData.wakeNeed.ContainsKey (_id)) {
									tData.wakeNeed.Add (_id, _num);
								} else {
									UtilG.LogWarning ("警告!!!tWakeNeed1 出现相同的ID." + _id);
								}
							}
						}
					}
				}

				{
					string wakeneed5 = UtilG.ConvertToString (tUnitBaseReader [ModelBase ["wakeneed5"]]);
					if (!string.IsNullOrEmpty (wakeneed5)) {
						string[] tWakeneed5 = wakeneed5.Split (new char[]{ ',' });
						if (tWakeneed5.Length > 1) {
							int _num = System.Convert.ToInt32 (tWakeneed5 [1]);
							if (_num > 0) {
								int _id = System.Convert.ToInt32 (tWakeneed5 [0]);
								if (!tData.wakeNeed.ContainsKey (_id)) {
									tData.wakeNeed.Add (_id, _num);
								} else {
									UtilG.LogWarning ("警告!!!tWakeNeed1 出现相同的ID." + _id);
								}
							}
						}
					}
				}
			}
			// Base stats go into the plain fields (hp from the power column); Base and Ext stay 0
			// for base rows.
			tData.hp = UtilG.ConvertToFloat (tUnitBaseReader [ModelBase ["power"]]);
			tData.hpGrow = UtilG.ConvertToFloat (tUnitBaseReader [ModelBase ["powerGrow"]]);
			tData.atk = UtilG.ConvertToFloat (tUnitBaseReader [ModelBase ["atk"]]);
			tData.atkGrow = UtilG.ConvertToFloat (tUnitBaseReader [ModelBase ["atkGrow"]]);
			tData.def = UtilG.ConvertToFloat (tUnitBaseReader [ModelBase ["def"]]);
			tData.defGrow = UtilG.ConvertToFloat (tUnitBaseReader [ModelBase ["defGrow"]]);
			tData.atkSpeed = UtilG.ConvertToFloat (tUnitBaseReader [ModelBase ["atkSpeed"]]);
			tData.atkSpeedOffsetAnim = UtilG.ConvertToFloat (tUnitBaseReader [ModelBase ["atkSpeedOffsetAnim"]]);
			tData.crit = UtilG.ConvertToFloat (tUnitBaseReader [ModelBase ["crit"]]);
			tData.critGrow = UtilG.ConvertToFloat (tUnitBaseReader [ModelBase ["critGrow"]]);
			tData.critHert = UtilG.ConvertToFloat (tUnitBaseReader [ModelBase ["critHert"]]);
			tData.critHertGrow = UtilG.ConvertToFloat (tUnitBaseReader [ModelBase ["critHertGrow"]]);
			tData.hit = UtilG.ConvertToFloat (tUnitBaseReader [ModelBase ["hit"]]);
			tData.hitGrow = UtilG.ConvertToFloat (tUnitBaseReader [ModelBase ["hitGrow"]]);
			tData.dodge = UtilG.ConvertToFloat (tUnitBaseReader [ModelBase ["hitOffset"]]);
			tData.hitOffsetGrow = UtilG.ConvertToFloat (tUnitBaseReader [ModelBase ["hitOffsetGrow"]]);
			tData.resistance = UtilG.ConvertToFloat (tUnitBaseReader [ModelBase ["resist"]]);
			//
			{
				// skill0 is the common skill at level 1, skill1..skill3 fill the three-slot skill
				// arrays at level 1, and skill4 is the leader skill at level 0.
				int _skillId = UtilG.ConvertToInt32 (tUnitBaseReader [ModelBase ["skill0"]]);
				tData.mCommonSkillID = _skillId;
				tData.mCommonSkillLV = 1;
			}
			{
				// 技能组.
				tData.mSkillIDArr [0] = UtilG.ConvertToInt32 (tUnitBaseReader [ModelBase ["skill1"]]);
				tData.mSkillLvArr [0] = 1;
				tData.mSkillIDArr [1] = UtilG.ConvertToInt32 (tUnitBaseReader [ModelBase ["skill2"]]);
				tData.mSkillLvArr [1] = 1;
				tData.mSkillIDArr [2] = UtilG.ConvertToInt32 (tUnitBaseReader [ModelBase ["skill3"]]);
				tData.mSkillLvArr [2] = 1;
			}
			{
				int _skillId = UtilG.ConvertToInt32 (tUnitBaseReader [ModelBase ["skill4"]]);
				tData.mLeaderSkillID = _skillId;
				tData.mLeaderSkillLV = 0;
			}
			tData.sell = UtilG.ConvertToInt32 (tUnitBaseReader [ModelBase ["sell"]]);
			tData.summonScrollNum = UtilG.ConvertToInt32 (tUnitBaseReader [ModelBase ["summonScrollNum"]]);
			tData.summonCost = UtilG.ConvertToInt32 (tUnitBaseReader [ModelBase ["summonCost"]]);
			//
			tData.kindPet = (Cf.PetKindEnum)UtilG.ConvertToInt32 (tUnitBaseReader [ModelBase ["kind"]]);
			// Enum columns are cast straight from integers, so values with no named member pass
			// through unchanged.
			tData.kindFunc = (Cf.AtkOrDef)UtilG.ConvertToInt32 (tUnitBaseReader [ModelBase ["kindFunc"]]);
			tData.castRange = UtilG.ConvertToInt32 (tUnitBaseReader [ModelBase ["castRange"]]);
			tData.birthDay = UtilG.ConvertToString (tUnitBaseReader [ModelBase ["birthDay"]]);
			tData.modelId = UtilG.ConvertToInt32 (tUnitBaseReader [ModelBase ["modelId"]]);
			tData.modelTexId = UtilG.ConvertToString (tUnitBaseReader [ModelBase ["modelTexId"]]);
			//
			tData.lv = 1;

			//
			return tData;
		}


		/// <summary>
		/// Parses "id,level" into a pair. Both parts are needed: "12,3" gives (12,3), while "12" or
		/// an empty string gives (0,0). Non-numeric parts make int.Parse throw.
		/// </summary>
		private static KeyValuePair<int, int> GetSkillFromStr (string _str)
		{
			int _id = 0;
			int _lv = 0;
			if (!string.IsNullOrEmpty (_str)) {
				string[] _arr = _str.Split (new char[]{ ',' });
				if (_arr.Length > 0 && !string.IsNullOrEmpty (_arr [0])) {
					int _t1 = int.Parse (_arr [0]);
					if (_arr.Length > 1 && !string.IsNullOrEmpty (_arr [1])) {
						int _t2 = int.Parse (_arr [1]);
						_id = _t1;
						_lv = _t2;
					}
				}
			}
			return new KeyValuePair<int, int> (_id, _lv);
		}

		// 从数据库结构中读取单位信息.
		// 拷贝一个派生类的最大原因是不会与数据库直接产生关联. 防止对数据库内容产生修改.
		// 如果有了缓冲的数据 就不会再访问数据库
		public static List<RDUnit> GetUnitByIDBOSS (List<int> _ids)
		{
			// Cached ids contribute only when their instance is a boss, and uncached ids are
			// queried with boss = 1. Cached results come first, followed by database results in
			// query order.
			List<RDUnit> retList = new List<RDUnit> ();
			string queryText = string.Empty;
			for (int i1 = 0; i1 < _ids.Count; i1++) {
				if (dbInstDic.ContainsKey (_ids [i1])) {
					if (dbInstDic [_ids [i1]].boss) {
						retList.Add (dbInstDic [_ids [i1]]);
					}
				} else {
					if (string.IsNullOrEmpty (queryText)) {
						queryText = _ids [i1].ToString ();
					} else {
						queryText = queryText + "," + _ids [i1];
					}
				}
			}


			string tryQuery = "select * from config_unit where id in ( " + queryText + " ) and boss = 1";
			retList.AddRange (GetUnitByQuery (tryQuery));

			//
			return retList;
		}



		// 获取一个sqlite 的查询列表.
		public static List<RDUnit> GetUnitByQuery (string _query)
		{
			// Every valid row is returned, and its id is cached unless already present. A row
			// whose id is already cached is still returned as a new object while the cache keeps
			// the older one.
			List<RDUnit> retList = new List<RDUnit> ();
			SqliteDataReader tWildReader = DbAccessUnit.Instance ().ExecuteQuery (_query);
			while (tWildReader.Read ()) {
				RDUnit tData = ReadInstFromDB (tWildReader);
				if (tData == null) {
					continue;
				}
				if (!dbInstDic.ContainsKey (tData.id)) {
					dbInstDic.Add (tData.id, tData);
				} else {
					UtilG.LogWarning ("警告. ...出现了相同的KEY GetUnitById = " + tData.id);
				}
				retList.Add (tData);
			}

			//
			tWildReader.Close ();
			return retList;
		}

		// 读取单位数据.
		public static List<RDUnit> GetUnitByIds (List<int> _list)
		{
			// Same two-step scheme as GetBaseByKindIds, against config_unit: one IN query for
			// uncached ids, then answers from dbInstDic in input order, dropping and logging
			// missing ids.
			string queryText = string.Empty;
			foreach (var item in _list) {
				if (!dbInstDic.ContainsKey (item)) {
					if (string.IsNullOrEmpty (queryText)) {
						queryText = item.ToString ();
					} else {
						queryText = queryText + "," + item;
					}
				}
			}
			if (!string.IsNullOrEmpty (queryText)) {
				// 缺乏的数据从DB读取.
				// 从DB读取数据.
				string tryQuery = "SELECT * FROM config_unit WHERE id in ( " + queryText + ")";
				SqliteDataReader tWildBaseReader = DbAccessUnit.Instance ().ExecuteQuery (tryQuery);

				while (tWildBaseReader.Read ()) {
					RDUnit tData = ReadInstFromDB (tWildBaseReader);
					if (tData == null) {
						continue;
					}
					if (!dbInstDic.ContainsKey (tData.id)) {
						dbInstDic.Add (tData.id, tData);
					} else {
						UtilG.LogWarning ("警告. ...出现了相同的KEY GetUnitById = " + tData.id);
					}
					//
				}
				tWildBaseReader.Close ();
			}

			// ----
			List<RDUnit> matchRetList = new List<RDUnit> ();
			foreach (var item in _list) {
				if (dbInstDic.ContainsKey (item)) {
					matchRetList.Add (dbInstDic [item]);
				} else {
					UtilG.LogWarning ("RDUnit 获取单位信息 有问题. GetUnitById (int id) id = " + item);
				}
			}
			return matchRetList;
		}

		// 读取一个实例的RD 信息.
		private static RDUnit ReadInstFromDB (SqliteDataReader tUnitReader)
		{
			// Reads by ModelInst ordinals, so config_unit's column order must match that map; an
			// id of 0 or below logs and returns null.
			int mId = UtilG.ConvertToInt32 (tUnitReader [ModelInst ["id"]]);
			if (mId <= 0) {
				UtilG.LogWarning ("ID异常 tData.id = " + mId);
				return null;
			}

			// ----
			RDUnit tData = new RDUnit ();
			//
			//初始
			tData.id = mId;
			tData.name = UtilG.ConvertToString (tUnitReader [ModelInst ["name"]]);
			tData.desc = UtilG.ConvertToString (tUnitReader [ModelInst ["desc"]]);
			tData.element = (Cf.ElementEnum)UtilG.ConvertToInt32 (tUnitReader [ModelInst ["element"]]);
			tData.star = UtilG.ConvertToInt32 (tUnitReader [ModelInst ["star"]]);
			//
			tData.hp = UtilG.ConvertToInt32 (tUnitReader [ModelInst ["power"]]);	
			// hp, atk and def are read as integers here, and the other stats as floats.
			tData.atk = UtilG.ConvertToInt32 (tUnitReader [ModelInst ["atk"]]);
			tData.def = UtilG.ConvertToInt32 (tUnitReader [ModelInst ["def"]]);
			tData.atkSpeed = UtilG.ConvertToFloat (tUnitReader [ModelInst ["atkSpeed"]]);
			tData.crit = UtilG.ConvertToFloat (tUnitReader [ModelInst ["crit"]]);
			tData.critHert = UtilG.ConvertToFloat (tUnitReader [ModelInst ["critHert"]]);
			tData.hit = UtilG.ConvertToFloat (tUnitReader [ModelInst ["hit"]]);
			tData.dodge = UtilG.ConvertToFloat (tUnitReader [ModelInst ["hitOffset"]]);
			tData.resistance = UtilG.ConvertToFloat (tUnitReader [ModelInst ["resist"]]);
			//
			tData.exAtkCnt = UtilG.ConvertToFloat (tUnitReader [ModelInst ["exAtkCnt"]]);
			tData.vertigo = UtilG.ConvertToFloat (tUnitReader [ModelInst ["vertigo"]]);
			tData.vampire = UtilG.ConvertToFloat (tUnitReader [ModelInst ["vampire"]]);

			// baseId 注意:  这个数据需要优先复制 因为 接下来的数据.....
			tData.baseId = UtilG.ConvertToInt32 (tUnitReader [ModelInst ["baseId"]]);
			// baseId has to be set before the base-part lookup below, since the shared model, wake
			// and skill fields come from that row.
			tData.kindId = tData.baseId;
			//
			RDUnit basePart = RDUnit.GetBasePartByKindId( tData.baseId );
			// Precondition: config_base has the row for baseId; a null basePart throws on this
			// line.
			tData.modelId = basePart.modelId;
			tData.wakeFromID = basePart.wakeFromID;
			tData.wakeResultID = basePart.wakeResultID;
			tData.modelTexId = basePart.modelTexId;
			tData.castRange = basePart.castRange;
			tData.kindFunc = basePart.kindFunc;
			// ========
			{
				// The skill id and level arrays are assigned by reference, so every instance built
				// from the same base part shares one pair of arrays with the cached base-part row.
				tData.mSkillIDArr = basePart.mSkillIDArr;
				tData.mSkillLvArr = basePart.mSkillLvArr;
			}
			{
				// 能力技能.
				tData.mCommonSkillID = basePart.mCommonSkillID;
				tData.mCommonSkillLV = basePart.mCommonSkillLV;
			}
			{
				tData.mLeaderSkillID = basePart.mLeaderSkillID;
				tData.mLeaderSkillLV = basePart.mLeaderSkillLV;
			}

			// <<<<
			tData.boss = UtilG.ConvertToBool (tUnitReader [ModelInst ["boss"]]);
			// The boss flag and model scale come from the instance row, not the base row.
			tData.modelScale = UtilG.ConvertToFloat (tUnitReader [ModelInst ["modelBig"]]);
			//
			tData.dropIdListStr = UtilG.ConvertToString (tUnitReader [ModelInst ["dropIdList"]]);
			// The drop strings are stored raw here and parsed later by the drop list getters.
			tData.dropCntListStr = UtilG.ConvertToString (tUnitReader [ModelInst ["dropCntList"]]);
			tData.dropRateListStr = UtilG.ConvertToString (tUnitReader [ModelInst ["dropRateList"]]);
			tData.dropJudgeRateListStr = UtilG.ConvertToString (tUnitReader [ModelInst ["dropJudgeRateList"]]);
			tData.dropJudgeCntListStr = UtilG.ConvertToString (tUnitReader [ModelInst ["dropJudgeCntList"]]);
			//
			tData.dropIdListStr2 = UtilG.ConvertToString (tUnitReader [ModelInst ["dropIdList2"]]);
			tData.dropCntListStr2 = UtilG.ConvertToString (tUnitReader [ModelInst ["dropCntList2"]]);
			tData.dropRateListStr2 = UtilG.ConvertToString (tUnitReader [ModelInst ["dropRateList2"]]);
			tData.dropJudgeRateListStr2 = UtilG.ConvertToString (tUnitReader [ModelInst ["dropJudgeRateList2"]]);
			tData.dropJudgeCntListStr2 = UtilG.ConvertToString (tUnitReader [ModelInst ["dropJudgeCntList2"]]);
			//
			//
			return tData;
		}

		public List<DropItem> CalculateDrop ()
		{
			return null;
		}
		// ==== ==== ==== ==== ==== 成员函数 完毕 ==== ==== ==== ==== ==== 

		[Serializable]
		public class DropItem
		{
			/// <summary>
			/// i is the item id from the id list, cnt comes from the count list, and relativeRate
			/// comes from the rate list, all matched by position.
			/// </summary>
			public int i;			// 维度  物品 有限选择.
			public int cnt;			// 次数
			public int relativeRate;
			// automatic方式
			public int minValue;
			public int maxValue;
		}

		[Serializable]
		public class DropJudge
		{
			/// <summary>
			/// cnt and relativeRate are filled by position from the judge count and judge rate
			/// strings.
			/// </summary>
			public int cnt;			// 次数
			public int relativeRate;
			// automatic模式.
			public int minValue;
			public int maxValue;
		}	

	}
}
