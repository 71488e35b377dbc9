/*
 * Loads the effect rows of one skill from config_skill_event and turns each row into a typed
 * object whose enums give meaning to the integer columns. GetBySkillId runs one query filtered on
 * the skill id and ordered by id, then copies each column into a field. It reads columns by
 * position through a fixed name-to-ordinal map, so the map must stay in step with the table. A
 * skill with no rows yields an empty list.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace mivitia.VeldeTor
{
	// 技能事件数据(config_skill_event, DB_Skill): 触发条件, 作用属性, 数值, 持续时间
	[Serializable]
	public class RDSkillEvent
	{
		public enum KindBuff
		{
			None = 0,
			Buff = 1,
			Debuff = 2,
		}

		public enum UpdateType
		{
			Unique = 0,//已有同一效果时不再添加
			Cover = 1,//替换已有的效果
			cumluative = 2,//叠加
		}

		//生效条件
		public enum ConditionValid
		{
			None = 0,//无条件(主动技能命中时)
			Common = 1,//战斗开始
			Crit = 2,
			HpLowerThanOrig = 3,
			HpLowerThanXXX = 4,
			HpByAdded = 5,
			HpChanged = 6,
			ShieldExist = 7,
			EffectedByException = 8,
			ExceptionTarget = 9,
			ExceptionSelf = 10,
			ThisProbability = 11,
			Dead = 12,
			BeenAttacked = 13,
			BeenAttackedByDeadly = 14,
			DodgeByBeenAttacked = 15,
			CritByAttack = 16,
			CritByBeenAttacked = 17,
			DeathByWeTeam = 18,
			DeathByEnemyTeam = 19,
			DeathByAnyOne = 20,
			UnitCountLessThanXXX = 21,
			GloballyForEnemy = 22,
			ConsumeCampPower = 23,
			ConsumeCampPowerMoreThanXXX = 24,
		}

		//失效条件
		public enum ConditionDispose
		{
			None = 0,
			HpNotLessThanXXX = 1,
			NotEffectedByException = 2,
			NotShieldExist = 3,
			NotUnitCountLessThanXXX = 4,
		}

		//作用对象
		public enum Target
		{
			SkillTarget = 0,//技能命中的单位
			Self = 1,
			WeTeam = 2,
			EnemyTeam = 3,
		}

		/// <summary>
		/// Column name to position in a SELECT * row. The reader is indexed by these numbers, not
		/// by name, so if a column is added or reordered in the table, values land in the wrong
		/// fields without any error. skillId sits at 1 but is not copied into the object.
		/// </summary>
		private readonly static Dictionary<string, int> ModelSkillEvent = new Dictionary<string, int>()
		{
			{"id", 0},
			{"skillId", 1},
			{"property", 2},
			{"kindBuff", 3},
			{"conditionValid", 4},
			{"conditionDispose", 5},
			{"updateType", 6},
			{"target", 7},
			{"isRate", 8},
			{"rateBaseKind", 9},
			{"rateIsMe", 10},
			{"addValue", 11},
			{"rollBack", 12},
			{"value", 13},
			{"valueGrow", 14},
			{"leaveValue", 15},
			{"timeTotal", 16},
			{"timeUpdateValue", 17},
			{"enterValue", 18},
			{"enterProbabilityRate", 19},
		};

		public int id;
		public SkillProperty.Kind property;
		public KindBuff kindBuff;
		public ConditionValid conditionValid;
		public ConditionDispose conditionDispose;
		public UpdateType updateType;
		public Target target;
		public bool isRate;
		public SkillProperty.Kind rateBaseKind;
		public bool rateIsMe;
		public bool addValue;//true:增加(治疗,增益) false:减少(伤害,减益)
		public bool rollBack;//离开时是否还原
		public float value;
		public float valueGrow;//每升一级技能增加的数值
		public float leaveValue;
		/// <summary>
		/// Together with timeUpdateValue this sets the lifetime: for example timeTotal 5 and
		/// timeUpdateValue 1 describe an effect lasting five seconds that applies once per second.
		/// </summary>
		public float timeTotal;//>0 持续秒数, -1 永久, 0 立即
		public float timeUpdateValue;//>0 每隔多少秒生效一次
		public float enterValue;
		public float enterProbabilityRate;

		//一个技能的全部事件, 按id排序
		public static List<RDSkillEvent> GetBySkillId(int _skillId)
		{
			// A fresh list on every call; nothing is cached between calls.
			List<RDSkillEvent> tList = new List<RDSkillEvent>();
			// ORDER BY id keeps the events in table order, which is the order the runtime builds
			// them in.
			SqliteDataReader tReader = DbAccessSkill.Instance().ExecuteQuery("SELECT * FROM config_skill_event WHERE skillId = " + _skillId + " ORDER BY id");
			while (tReader.Read())
			{
				RDSkillEvent t = new RDSkillEvent();
				t.id = UtilG.ConvertToInt32(tReader[ModelSkillEvent["id"]]);
				// Integers are cast to enums without a range check, so an unknown number becomes
				// an enum value with no named member rather than an error.
				t.property = (SkillProperty.Kind)UtilG.ConvertToInt32(tReader[ModelSkillEvent["property"]]);
				t.kindBuff = (KindBuff)UtilG.ConvertToInt32(tReader[ModelSkillEvent["kindBuff"]]);
				t.conditionValid = (ConditionValid)UtilG.ConvertToInt32(tReader[ModelSkillEvent["conditionValid"]]);
				t.conditionDispose = (ConditionDispose)UtilG.ConvertToInt32(tReader[ModelSkillEvent["conditionDispose"]]);
				t.updateType = (UpdateType)UtilG.ConvertToInt32(tReader[ModelSkillEvent["updateType"]]);
				t.target = (Target)UtilG.ConvertToInt32(tReader[ModelSkillEvent["target"]]);
				// Flags come through ConvertToBool, so the stored form of true and false is
				// whatever that helper accepts.
				t.isRate = UtilG.ConvertToBool(tReader[ModelSkillEvent["isRate"]]);
				t.rateBaseKind = (SkillProperty.Kind)UtilG.ConvertToInt32(tReader[ModelSkillEvent["rateBaseKind"]]);
				t.rateIsMe = UtilG.ConvertToBool(tReader[ModelSkillEvent["rateIsMe"]]);
				t.addValue = UtilG.ConvertToBool(tReader[ModelSkillEvent["addValue"]]);
				t.rollBack = UtilG.ConvertToBool(tReader[ModelSkillEvent["rollBack"]]);
				t.value = UtilG.ConvertToFloat(tReader[ModelSkillEvent["value"]]);
				t.valueGrow = UtilG.ConvertToFloat(tReader[ModelSkillEvent["valueGrow"]]);
				t.leaveValue = UtilG.ConvertToFloat(tReader[ModelSkillEvent["leaveValue"]]);
				t.timeTotal = UtilG.ConvertToFloat(tReader[ModelSkillEvent["timeTotal"]]);
				t.timeUpdateValue = UtilG.ConvertToFloat(tReader[ModelSkillEvent["timeUpdateValue"]]);
				t.enterValue = UtilG.ConvertToFloat(tReader[ModelSkillEvent["enterValue"]]);
				t.enterProbabilityRate = UtilG.ConvertToFloat(tReader[ModelSkillEvent["enterProbabilityRate"]]);
				// One object per row; duplicate ids in the table give duplicate entries.
				tList.Add(t);
			}
			// The reader is closed only after every row has been read.
			tReader.Close();
			return tList;
		}
	}
}
