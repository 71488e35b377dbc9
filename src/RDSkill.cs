/*
 * Loads one skill from config_skill and converts each cell into a typed field. Animation ids,
 * particle ids and sound paths are resolved through their own lookups, and the skill's events are
 * loaded by its id. Columns are read by position through the ModelSkill map. Each load queries the
 * database again and returns a new object; GetCombineNet then applies the level from network data.
 * The remaining methods report area, effect kind and description key styles.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace mivitia.VeldeTor
{
	// 技能数据(config_skill, DB_Skill): 种类, 目标, 冷却, 动作, 特效, 声音, 事件列表
	[Serializable]
	public class RDSkill
	{
		public enum Kind
		{
			Common = 1,//普通攻击
			Initiative = 2,//主动技能(技能卡)
			Passivity = 3,//被动技能
			Leader = 4,//队长技能
			Normal = 5,//可被技能卡打断的自动技能
		}

		public enum KindEffect
		{
			Damage = 1,
			Cure = 2,
			Assist = 3,//增益或减益
		}

		//技能的目标方
		public enum Side
		{
			Enemy = 0,
			We = 1,
			Self = 2,
		}

		[Serializable]
		public class Sound
		{
			public string path;
		}

		/// <summary>
		/// Maps field names to column positions in SELECT * results, so the table's column order
		/// must match these indexes.
		/// </summary>
		private readonly static Dictionary<string, int> ModelSkill = new Dictionary<string, int>()
		{
			{"id", 0},
			{"name", 1},
			{"desc", 2},
			{"desc3", 3},
			{"descKeys", 4},
			{"buffStyles", 5},
			{"kind", 6},
			{"kindEffect", 7},
			{"element", 8},
			{"openCondition", 9},
			{"consumption", 10},
			{"cd", 11},
			{"useTimes", 12},
			{"targetSide", 13},
			{"targetCount", 14},
			{"anims", 15},
			{"effectCaster", 16},
			{"effectBarrage", 17},
			{"effectBarrageBlindPoint", 18},
			{"effectBarrageMoveSpd", 19},
			{"effectTaker", 20},
			{"effectEnv", 21},
			{"soundCaster", 22},
			{"soundTaker", 23},
		};

		public int id;
		public string name = string.Empty;
		public string desc = string.Empty;
		public string desc3 = string.Empty;//下一级的描述
		public string[] descKeys = new string[0];
		public List<int> buffStyleList = new List<int>();//与descKeys一一对应的类型(1~4)
		public Kind kind = Kind.Common;
		public KindEffect kindEffect = KindEffect.Damage;
		public Cf.ElementEnum element = Cf.ElementEnum.Water;
		public int lv = 1;
		public int openCondition;//开启需要的星级, 99 觉醒后开启
		public int consumption;//技能卡消耗的灵力
		public float cd;//自身冷却秒数
		public int useTimes = -1;//每场可用次数, -1 不限 (技能卡总是一次)
		public Side targetSide = Side.Enemy;
		public int targetCount = 1;//0 全体
		public List<RDUnitAnim> animList = new List<RDUnitAnim>();
		public RDParticle effectCaster;
		public RDParticle effectBarrage;//弹道
		public Cf.BlindingPosition effectBarrageBlindPoint = Cf.BlindingPosition.None;
		public float effectBarrageMoveSpd;
		public RDParticle effectTaker;
		public RDParticle effectEnv;//环境(范围)
		public Sound soundCaster;
		public Sound soundTaker;
		public List<RDSkillEvent> eventList = new List<RDSkillEvent>();

		public static RDSkill GetByIdFromDb(int _id)
		{
			RDSkill tSkill = null;
			// No cache: each call runs a query and builds a new object. If several rows match, the
			// last read wins; if none match, it logs a warning and returns null.
			SqliteDataReader tReader = DbAccessSkill.Instance().ExecuteQuery("SELECT * FROM config_skill WHERE id = " + _id);
			while (tReader.Read())
			{
				tSkill = Read(tReader);
			}
			tReader.Close();
			if (tSkill == null)
			{
				UtilG.LogWarning("技能不存在, _id = " + _id);
			}
			return tSkill;
		}

		public static RDSkill GetCombineNet(DNetSkill _net)
		{
			RDSkill tSkill = GetByIdFromDb(_net.id);
			if (tSkill != null)
			{
				// Only the level comes from the network; every other field is config data.
				tSkill.lv = _net.lv;
			}
			return tSkill;
		}

		//读config_skill的一行
		public static RDSkill Read(SqliteDataReader _reader)
		{
			RDSkill t = new RDSkill();
			t.id = UtilG.ConvertToInt32(_reader[ModelSkill["id"]]);
			t.name = UtilG.ConvertToString(_reader[ModelSkill["name"]]);
			t.desc = UtilG.ConvertToString(_reader[ModelSkill["desc"]]);
			t.desc3 = UtilG.ConvertToString(_reader[ModelSkill["desc3"]]);
			// Empty entries are dropped. buffStyleList is read from a parallel cell, so the nth
			// key pairs with the nth style.
			t.descKeys = UtilG.ConvertToString(_reader[ModelSkill["descKeys"]]).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (int tId in SplitInt(UtilG.ConvertToString(_reader[ModelSkill["buffStyles"]])))
			{
				t.buffStyleList.Add(tId);
			}
			t.kind = (Kind)UtilG.ConvertToInt32(_reader[ModelSkill["kind"]]);
			t.kindEffect = (KindEffect)UtilG.ConvertToInt32(_reader[ModelSkill["kindEffect"]]);
			t.element = (Cf.ElementEnum)UtilG.ConvertToInt32(_reader[ModelSkill["element"]]);
			t.openCondition = UtilG.ConvertToInt32(_reader[ModelSkill["openCondition"]]);
			t.consumption = UtilG.ConvertToInt32(_reader[ModelSkill["consumption"]]);
			t.cd = UtilG.ConvertToFloat(_reader[ModelSkill["cd"]]);
			t.useTimes = UtilG.ConvertToInt32(_reader[ModelSkill["useTimes"]]);
			t.targetSide = (Side)UtilG.ConvertToInt32(_reader[ModelSkill["targetSide"]]);
			t.targetCount = UtilG.ConvertToInt32(_reader[ModelSkill["targetCount"]]);
			// Ids with no animation info are skipped, so animList can be shorter than the id list.
			foreach (int tId in SplitInt(UtilG.ConvertToString(_reader[ModelSkill["anims"]])))
			{
				RDUnitAnim tAnim = RDUnitAnim.GetInfoAnim(tId);
				if (tAnim != null)
				{
					t.animList.Add(tAnim);
				}
			}
			// Particle ids of 0 or less give null, as do empty sound paths.
			t.effectCaster = GetParticle(_reader[ModelSkill["effectCaster"]]);
			t.effectBarrage = GetParticle(_reader[ModelSkill["effectBarrage"]]);
			t.effectBarrageBlindPoint = (Cf.BlindingPosition)UtilG.ConvertToInt32(_reader[ModelSkill["effectBarrageBlindPoint"]]);
			t.effectBarrageMoveSpd = UtilG.ConvertToFloat(_reader[ModelSkill["effectBarrageMoveSpd"]]);
			t.effectTaker = GetParticle(_reader[ModelSkill["effectTaker"]]);
			t.effectEnv = GetParticle(_reader[ModelSkill["effectEnv"]]);
			t.soundCaster = GetSound(_reader[ModelSkill["soundCaster"]]);
			t.soundTaker = GetSound(_reader[ModelSkill["soundTaker"]]);
			// Events come from a separate lookup by skill id, one more query per loaded skill.
			t.eventList = RDSkillEvent.GetBySkillId(t.id);
			return t;
		}

		private static List<int> SplitInt(string _str)
		{
			List<int> tList = new List<int>();
			// Splits on ';' and drops empty entries: "1;;2" gives 1 and 2, and an empty string
			// gives an empty list.
			foreach (string tItem in _str.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				tList.Add(UtilG.ConvertToInt32(tItem));
			}
			return tList;
		}

		private static RDParticle GetParticle(object _id)
		{
			int tId = UtilG.ConvertToInt32(_id);
			return tId > 0 ? RDParticle.Get(tId) : null;
		}

		private static Sound GetSound(object _path)
		{
			string tPath = UtilG.ConvertToString(_path);
			return string.IsNullOrEmpty(tPath) ? null : new Sound() { path = tPath };
		}

		public object Clone()
		{
			return UtilG.Clone(this);
		}

		//群体技能
		public bool AttackRange()
		{
			// True for any non-self skill whose targetCount is not 1, so both 0 (all targets) and
			// 3 count.
			return targetSide != Side.Self && targetCount != 1;
		}

		//1 攻击, 2 治疗, 0 其他
		public int AttackStyle()
		{
			// Assist and any unlisted value map to 0.
			switch (kindEffect)
			{
				case KindEffect.Damage:
					return 1;
				case KindEffect.Cure:
					return 2;
				default:
					return 0;
			}
		}

		public List<int> SkillBuffStyle()
		{
			// Returns the stored list itself, so changes made by the caller change this skill.
			return buffStyleList;
		}

		//关键字的类型, 不是关键字时为0
		public int BuffStyleStr(string _key)
		{
			// Finds the key's position in descKeys and returns the style at the same index. Keys
			// [a, b] with styles [2] give 2 for a but 0 for b, because b's index is past the style
			// list. An unknown key also gives 0.
			int tIndex = Array.IndexOf(descKeys, _key);
			return (tIndex >= 0 && tIndex < buffStyleList.Count) ? buffStyleList[tIndex] : 0;
		}
	}
}
