/*
 * Builds one skill cast. Create records the caster, skill, animation and attack-speed multiplier,
 * takes the caster's pending next-attack bonus, picks the targets once, and turns the animation's
 * rate list into Rounds, each with one Result per target. Result.Process then applies the
 * sub-skill's events to its target, scaling instant Hp damage by the Result's share. On a target's
 * first application it may also add chance-based status effects from the caster.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 一次攻击: 施放者, 技能, 动作时间; 每个命中时刻一个Round, 每个目标一个Result
	public class Atk
	{
		public Unit unit;//施放者
		public Skill skill;
		public Skill.Sub subSkill;
		public RDUnitAnim rdUnitAnim;
		public float animSpeed = 1f;
		public float estimateTime;
		public List<Round> subList = new List<Round>();
		public List<Unit> beenAttackedList = new List<Unit>();
		public bool effectedByPause = true;
		public GameObject casterEffectGo;
		public ESound casterSound;
		public MDele.MCallback casterAtkCallback;//攻击动作结束
		public bool canBeenInterrupted = true;
		public bool beenInterrupted;
		public float nextAtkAdditionDamageRate;//本次攻击消耗的"后续攻击加成"

		private Atk() { }

		public static Atk Create(Unit _caster, Skill _skill)
		{
			Atk t = new Atk();
			t.unit = _caster;
			t.skill = _skill;
			t.subSkill = _skill.sub;
			t.rdUnitAnim = _skill.NextAnim();
			DUnit tDUnit = _caster.dUnit;
			// Multiplies the two percentage offsets and floors the result at 0.1, so the animation
			// never stops or runs backwards.
			t.animSpeed = Mathf.Max(0.1f, (1 + tDUnit.rdunit.atkSpeedOffsetAnim / 100) * (1 + tDUnit.atkSpdOffset / 100));
			t.effectedByPause = _skill.rdSkill.kind != RDSkill.Kind.Initiative;//技能卡预览暂停时,施放者的攻击照常进行
			if (_skill.rdSkill.kindEffect == RDSkill.KindEffect.Damage)
			{
				// The pending bonus moves into this attack and is zeroed on the caster, so only
				// one damage attack consumes it.
				t.nextAtkAdditionDamageRate = tDUnit.nextAtkAdditionDamageRate;
				tDUnit.nextAtkAdditionDamageRate = 0;
			}
			// Targets are picked once here and shared with the sub-skill as lastTargets, so every
			// Round hits the same list.
			t.beenAttackedList = _skill.sub.GetTargets(true);
			_skill.sub.lastTargets = t.beenAttackedList;

			//命中时刻: 动作rate中的各个比例, 第一个即为timeShakeBefore
			List<float> tRates = new List<float>();
			if (t.rdUnitAnim != null && !string.IsNullOrEmpty(t.rdUnitAnim.rate))
			{
				foreach (string tItem in t.rdUnitAnim.rate.Split(';'))
				{
					if (!string.IsNullOrEmpty(tItem))
					{
						tRates.Add(UtilG.ConvertToFloat(tItem));
					}
				}
			}
			// With no rate string, one Round at time 0 is made, so each target still gets a
			// Result.
			if (tRates.Count == 0)
			{
				tRates.Add(0);
			}
			foreach (float tRate in tRates)
			{
				Round tRound = new Round();
				tRound.atk = t;
				tRound.subSkill = t.subSkill;
				tRound.timeRate = tRate;
				foreach (Unit tUnit in t.beenAttackedList)
				{
					Round.Result tResult = Round.Result.Create(tRound, tUnit);
					// Damage is split evenly over the Rounds: rate "0.3;0.6;0.9" gives three
					// Rounds whose Results each carry share 1/3.
					tResult.share = 1f / tRates.Count;
					// True only in the first Round, since subList is still empty while its Results
					// are made.
					tResult.first = t.subList.Count == 0;
					tRound.resultDic.Add(tUnit, tResult);
				}
				t.subList.Add(tRound);
			}
			return t;
		}

		public class Round
		{
			public Atk atk;
			public Skill.Sub subSkill;
			public float timeRate;//在整个动作中的时间比例
			public Dictionary<Unit, Result> resultDic = new Dictionary<Unit, Result>();

			// 一个目标在这一时刻受到的结果
			public class Result
			{
				public Skill skill;
				public Skill.Sub subSkill;
				public Unit unit;//目标
				public Round count;//所属的Round
				public bool isHit;
				public bool isCrit;
				public bool isCure;
				public bool killed;
				public bool isInterrupt;
				public float totalDamage;
				public int cntDamage = 1;//范围特效的伤害次数
				public int consumpPowerCnt;
				public ESkillPath eSkillPath;
				public float share = 1f;//占整个技能伤害的比例
				public bool first = true;//技能的第一个命中时刻

				private int mProcessCnt;

				private Result() { }

				public static Result Create()
				{
					return new Result();
				}

				public static Result Create(Round _round, Unit _unit)
				{
					Result t = new Result();
					t.count = _round;
					t.unit = _unit;
					if (_round != null)
					{
						t.subSkill = _round.subSkill;
						t.skill = _round.atk.skill;
					}
					return t;
				}

				//处理结果: 技能事件作用于目标, 修改生命
				public void Process()
				{
					// tFirst holds only on the first Process call of a first-Round Result; instant
					// Hp events pass on every call, other target events only then.
					bool tFirst = first && mProcessCnt == 0;//非即时伤害的效果只在第一次作用
					mProcessCnt++;
					isHit = true;
					Atk tAtk = count.atk;
					foreach (SkillEvent tSE in subSkill.skillEventList)
					{
						RDSkillEvent tRD = tSE.rdSkillEvent;
						bool tDamage = tRD.property == SkillProperty.Kind.Hp && tSE.timeTotal == 0;
						if (tRD.target != RDSkillEvent.Target.SkillTarget || (!tDamage && !tFirst))
						{
							continue;
						}
						SkillProperty tSP = SkillProperty.Create(tSE, unit);
						tSP.result = this;
						if (tDamage)
						{
							// For example, share 0.5 and cntDamage 2 leave a quarter of the value;
							// a zero cntDamage counts as 1.
							tSP.value *= share / Mathf.Max(1, cntDamage);
							if (!tRD.addValue)
							{
								// A nextAtkAdditionDamageRate of 50 raises the value by half,
								// except for addValue events.
								tSP.value *= 1 + tAtk.nextAtkAdditionDamageRate / 100;
							}
						}
						tSP.Enter();
					}
					isInterrupt = isHit && !isCure && totalDamage > 0;
					Unit tCaster = tAtk.unit;
					if (tFirst && isHit && !isCure && totalDamage > 0 && tCaster != null && tCaster.aUnit.ChkAlive() && unit.aUnit.ChkAlive())
					{//攻击附带的异常状态
						DUnit tDUnit = tCaster.dUnit;
						ProcessAttackProp(tDUnit.attackFronzeRatePropList, SkillProperty.Kind.Freeze);
						ProcessAttackProp(tDUnit.attackBurnRatePropList, SkillProperty.Kind.Buring);
						ProcessAttackProp(tDUnit.attackSunderPropList, SkillProperty.Kind.Sunder);
						ProcessAttackProp(tDUnit.attackBlindPropList, SkillProperty.Kind.Blinding);
						ProcessAttackProp(tDUnit.attackDizzPropList, SkillProperty.Kind.Dizziness);
					}
				}

				//value 为几率(%), leaveValue 为异常状态持续的秒数
				private void ProcessAttackProp(List<SkillProperty> _list, SkillProperty.Kind _kind)
				{
					foreach (SkillProperty tSP in _list.ToArray())
					{
						// Random.Range on ints returns 0 to 99, so a value of 30 procs on 30 of
						// 100 rolls; 0 never procs, and 100 or more always does.
						if (tSP.value <= UnityEngine.Random.Range(0, 100))
						{
							continue;
						}
						RDSkillEvent tRD = (RDSkillEvent)UtilG.Clone(tSP.rdSkillEvent);
						tRD.property = _kind;
						tRD.kindBuff = RDSkillEvent.KindBuff.Debuff;
						tRD.conditionValid = RDSkillEvent.ConditionValid.None;
						tRD.rollBack = true;
						SkillEvent tSE = SkillEvent.Create(tSP.skillEvent.skill, tRD);
						tSE.timeTotal = tSP.leaveValue;
						tSE.timeUpdateValue = 0;
						SkillProperty tNew = SkillProperty.Create(tSE, unit);
						tNew.result = this;
						tNew.Enter();
					}
				}
			}
		}
	}
}
