/*
 * Applies one configured skill effect from a SkillEvent to one target unit and manages it over its
 * lifetime. Create copies the event's numbers and adjusts the duration from the caster's and
 * target's duration modifiers. Enter runs ChkEnter's resistance, condition and chance rolls, then
 * either extends a matching timed property already on the target or runs Valid through PreCast,
 * PreProcess and Valid and registers timed instances with the target's DUnit. Update counts the
 * time down, refreshes icons, reapplies Valid on a period when timeUpdateValue is positive, and
 * calls Leave at expiry. Valid is one switch on property kind and step: the Valid step adds a
 * signed amount to a stat and sums it in mOffset, and the Leave step subtracts that sum when
 * rollBack is set.
 */
using UnityEngine;
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	/// <summary>
	/// One instance exists per application of a SkillEvent to one target. Stat changes made by
	/// repeated Valid calls are summed in mOffset so the Leave step can undo all of them.
	/// </summary>
	public class SkillProperty
	{
		/// <summary>
		/// Leave clears this flag, so later Update and Leave calls return at once. Enter sets it
		/// back to true before the PreProcess step.
		/// </summary>
		public bool active = true;
		/// <summary>
		/// Selects the branch in Valid through rdSkillEvent.property and the base a percentage is
		/// taken from through rdSkillEvent.rateBaseKind. Members without an explicit number count
		/// up from the previous member, so inserting one before BaseDamage would also get 39; C#
		/// accepts the duplicate without an error.
		/// </summary>
		public enum Kind
		{
			// 战斗向
			Undefined,
			Hp, // 生命
			Atk, // 攻击（围绕 ATK 的技能属性）
			Def, // 防御
			AtkSpd, // 攻速
			Hit, // 命中
			Dodge, // 闪避
			Crit, // 暴击
			AdditionInjury, // 增伤
			AgainstInjury, // 减免伤害
			ShareDamage, // 分担伤害
			// 战斗向 内功效果
			BeenCuredRate, // 被治疗效果
			AdditonAttackRate, // 连击出现概率
			VampireRate, // 吸血率（治疗）
			ResistanceBadRate, // 负面效果抵抗率

			// 资源向
			CampPowerValue, // 灵力恢复值(小于0是消耗值)
			CampPowerSpeed, // 灵力恢复量(小于0是消耗值)

			// 爆炸向
			CritDamageRate, // 暴击伤害比
			CritDamageAdditionValue, // 附加暴击伤害值(一般是由Buff产生)

			//控制向
			Silence, // 沉默
			Disperse, // 驱散
			Freeze, // 冰冻
			Dizziness, // 眩晕

			// 穿透向
			IgnoreDef, // 无视护甲（穿透）
			RunOutCampPower, // 燃尽灵力
			SureCrit, // 必定暴击
			IgnoreDamagePoint, // 绝对闪避
			IgnoreCampPower, // 免费灵气
			CurseDeath,  // 询咒-致命
			HpShield, // 护盾（生命护盾）
			AdditionAtkTarget, // 额外攻击目标数
			SingleDamageShiledPoint, // 单次伤害减免
			NextCountAtk, // 后续攻击加成
			IgnoreDodgePoint, // 无视闪避概率
			CurseCrit, // 询咒-暴击
			StealBuff, // 偷取增益
			Buring, // 灼烧
			Sunder, // 破甲
			Blinding, // 致盲
			/// <summary>
			/// The explicit 39 is the same number its position already gives: counting from
			/// Undefined as 0, Blinding is 38.
			/// </summary>
			BaseDamage = 39, // 基础伤害

			/// <summary>
			/// Jumping to 45 leaves 40 to 44 unused. HpLeft and every member after it count up from
			/// 46.
			/// </summary>
			HpReduced = 45, // 已损失的血量

			HpLeft, // 剩余血量

			BeenVampired, // 已被吸血（治疗）
			TotalDamage, // 指标签伤害总计值
			CumulativeDamage, // 累计伤害

			AgainstInjuryRate, // 减免伤害比例

			// 询咒围绕CurseDamage分类。
			CurseDamage, // 询咒-通用技能伤害
			CurseDamageAdditionDamage, // 询咒-通用技能附加伤害（不作为攻击，）
			AdditonAttackCount, // 询咒-增加自己通用技能攻击单位
			CurseUseTime, // 询咒-限制自己通用技能使用次数

			HpTopLimited, // 血量上限

			HpReducedRate, // 损血百分比

			AdditionDamageRateToWhichInException, // 指定异常状态目标增伤（分为 减伤 或者 增伤）。
			AdditionTimeRateToTargetException, // 指定异常状态目标增加指定效果（分为 减少时间 或者 增加时间）。
			AdditionTimeValueToSelfBuff, // 自己获得的BUFF增加时长（分为 减少时间 或者 增加时间）。
			AdditionDamageRateToSameElement, // 同系伤害（分为 减少 或者 增加）。
			AdditionDamageRateToTargetException, // 针对异常状态敌人伤害增加（分为 减少 或者 增加）。

			ResistanceFrozenate, // 抗冻度
			ResistanceBurnRate, // 抗灼烧
			ResistanceSunderRate, // 抗破甲
			ResistanceBlindingRate, // 抗致盲
			ResistanceDizzRate, // 抗眩晕

			AttackFrozenate, // 攻击附带冻结
			AttackBurnRate, // 攻击附带灼烧
			AttackSunderRate, // 攻击附带破甲
			AttackBlindingRate, // 攻击附带致盲
			AttackDizzRate, // 攻击附带眩晕

			ResistanceCrit, // 暴击抵抗

			ExceptionCnt, // 异常状态的个数

			CampPowerLimitedValue, // 灵力上限

			IgnoreException, // 免疫异常状态

			Frantic, // 狂暴
			AdditionDamageRate, // 增伤,伤减
			AdditionDamageValue, // 增伤,伤减

			DefBase, // 防御基准值
			AtkBase, // 攻击力基础值
			HitBase, // 命中基础值
			CritBase, // 暴击基础值

			ConsumeCampPower // 消耗灵力
		}

		/// <summary>
		/// Raw amount copied from the SkillEvent. When rdSkillEvent.isRate is set, Valid reads it
		/// as a percentage and divides it by 100. Inside Valid a local named value hides this
		/// field, so the field is reached there as this.value.
		/// </summary>
		public float value;
		/// <summary>
		/// Duration after Init's adjustments. A positive value is timed. -1 is kept open until a
		/// forced leave. Any other value is applied once by Enter and is not registered with the
		/// target.
		/// </summary>
		public float timeTotal;
		/// <summary>
		/// Remaining time, decremented by Update. When it starts at -1 it is never decremented.
		/// </summary>
		public float timeLeft;
		/// <summary>
		/// Time accumulated since the last periodic Valid call when skillEvent.timeUpdateValue is
		/// positive.
		/// </summary>
		private float mDeltaTime;
		/// <summary>
		/// Percentage threshold that ChkLeave compares the target's remaining health against.
		/// </summary>
		public float leaveValue;

		/// <summary>
		/// Source event. Init copies its numbers, Valid reads its skill id, and the Leave icon
		/// removal reads its unadjusted timeTotal.
		/// </summary>
		public SkillEvent skillEvent;
		/// <summary>
		/// Configuration read throughout: property kind, buff or debuff, entry condition, rate
		/// base, sign (addValue) and rollBack.
		/// </summary>
		public RDSkillEvent rdSkillEvent;
		/// <summary>
		/// Receives the effect. Every step reads it without a null check except Init's buff-time
		/// adjustment.
		/// </summary>
		public Unit unit; // 目标
		/// <summary>
		/// Caster. It can be null, and several branches pass null on to DUnit in that case. Rate
		/// bases selected with rateIsMe read it, some of them without a null check.
		/// </summary>
		public Unit origUnit; // 施放者

		/// <summary>
		/// Enter calls PreCast, then PreProcess, then Valid; Update may call Valid again; Leave
		/// calls Leave once. PreCast and PreProcess only choose the float word, icon and particles,
		/// and most stat changes happen in Valid.
		/// </summary>
		public enum Step
		{
			Undefined,
			PreCast,
			PreProcess, // 预处理
			Valid,
			Leave
		}
		/// <summary>
		/// Signed sum of every amount applied by the Valid step. Leave subtracts it to undo all the
		/// ticks at once. Example: an Atk buff of +50 that ticks three times gives 150, and Leave
		/// removes 150 from atk. Sunder and Blinding recompute it in their Leave steps.
		/// </summary>
		private float mOffset;

		/// <summary>
		/// Attack-round outcome. The Crit, Dead and BeenAttackedByDeadly conditions and the
		/// TotalDamage rate bases read it without a null check, so for those configurations it must
		/// be set before Enter.
		/// </summary>
		public Atk.Round.Result result;
		/// <summary>
		/// Allies that take part in ShareDamage. It is created on first use, holds each unit once,
		/// and is read by Update and the Leave step to keep their icons in line with this instance.
		/// </summary>
		private List<Unit> mSharedDamageList;

		/// <summary>
		/// Private so that every instance goes through Create and therefore through Init.
		/// </summary>
		private SkillProperty ()
		{
		}
		/// <summary>
		/// Sets skillEvent and unit first because Init reads both of them.
		/// </summary>
		public static SkillProperty Create (SkillEvent _skillEvent, Unit _target)
		{
			SkillProperty instance = new SkillProperty ();

			instance.skillEvent = _skillEvent;
			instance.unit = _target;

			instance.Init ();

			return instance;
		}

		/// <summary>
		/// Copies the event's numbers and then lengthens or shortens the duration. A timed debuff
		/// is scaled by the caster's percentage modifier as timeTotal × (1 + modifier / 100). A
		/// timed buff gets the target's flat bonus added, so 5 plus a bonus of 2 gives 7. Durations
		/// of 0 or -1 are left unchanged because both checks need a positive timeTotal.
		/// </summary>
		private void Init ()
		{
			rdSkillEvent = skillEvent.rdSkillEvent;

			origUnit = skillEvent.unit;
			value = skillEvent.value;
			leaveValue = skillEvent.leaveValue;
			timeTotal = skillEvent.timeTotal;

			// The caster is optional, so the debuff scaling is skipped when there is none.
			if (origUnit != null) {
				if (timeTotal > 0 && rdSkillEvent.kindBuff == RDSkillEvent.KindBuff.Debuff
					&& origUnit.dUnit.additionTimeRateToTargetException != 0) {
					timeTotal = timeTotal * (1 + origUnit.dUnit.additionTimeRateToTargetException / 100);
				}
			}
			if (unit != null && timeTotal > 0 && rdSkillEvent.kindBuff == RDSkillEvent.KindBuff.Buff
				&& unit.dUnit.additionTimeValueToSelfBuff != 0) {
				timeTotal = timeTotal + unit.dUnit.additionTimeValueToSelfBuff;
			}

			// The countdown starts from the adjusted total. A -1 total stays -1 and marks an
			// open-ended effect.
			timeLeft = timeTotal;
		}

		/// <summary>
		/// Runs the property's lifecycle start. Failed checks do nothing. A timed property can be
		/// merged into an existing one. Otherwise it is applied and, if timed, handed to the
		/// target's DUnit, whose registration lets Update drive it later.
		/// </summary>
		public void Enter ()
		{
			// A failed resistance, condition or chance roll leaves the target untouched, with no
			// float word and no icon.
			bool chk = ChkEnter ();
			if (!chk) {
				return;
			}
			// Merging applies only to timed, non-cumulative properties other than Burning, Sunder
			// and Blinding. Those three keep their own layered sub-effects through
			// SetSkillEffectSub in PreCast, so every application has to go through the full path.
			if (timeTotal > 0 && rdSkillEvent.updateType != RDSkillEvent.UpdateType.cumluative 
				&& rdSkillEvent.property != SkillProperty.Kind.Buring 
				&& rdSkillEvent.property != SkillProperty.Kind.Sunder 
				&& rdSkillEvent.property != SkillProperty.Kind.Blinding
			) {			
				// When the target's DUnit returns a matching property, that one gets this
				// property's whole duration added: 3 left plus a new 5 gives 8. Only PreCast runs
				// here, so the float word and particle appear but the stat is not applied a second
				// time, and this instance is never registered.
				SkillProperty temp = unit.dUnit.GetSameTimedSkillProperty (this);
				if (temp != null) {
					temp.ExtendTime (timeTotal);
					Valid (SkillProperty.Step.PreCast);
					return;
				}
			}

			// PreCast may also change the configuration before the next checks run. For example,
			// Burning sets timeUpdateValue to 1 and forces rollBack.
			Valid (SkillProperty.Step.PreCast);

			// Set before PreProcess so that a reused instance that was left earlier becomes live
			// again.
			active = true;
			Valid (SkillProperty.Step.PreProcess);//预处理

			// Timed and open-ended properties are registered so that Update and Leave can reach
			// them. With no update period the effect is applied once now and held until Leave.
			// With a period, the first application waits for Update's first tick.
			if (timeTotal > 0 || timeTotal == -1) {
				unit.dUnit.AddTimedSkillProperty (this);
				if (skillEvent.timeUpdateValue <= 0) {
					Valid (SkillProperty.Step.Valid);
				}
			} else {
				// Instant effect: it is applied once and not registered, so no Leave step follows
				// unless the caller calls Leave.
				Valid (SkillProperty.Step.Valid);
			}
		}

		/// <summary>
		/// Decides whether the property may enter, in three stages in this order: general debuff
		/// resistance, the configured entry condition, and a status-specific chance against the
		/// matching resistance. Each stage can end the check early with false.
		/// </summary>
		public bool ChkEnter ()
		{
			bool chk = true;

			// 一致属性抵抗（如冻结抗性）
			if (timeTotal > 0 && rdSkillEvent.kindBuff == RDSkillEvent.KindBuff.Debuff
				&& origUnit != unit && unit.dUnit.resistanceBadRate >= UnityEngine.Random.Range (0, 101)) {
				// Shows the localized resist text over the target.
				unit.mUnit.ShowFloatWord (Lang.inst ().Get (1, 16), true, uint.MaxValue, 1515145983u, 1515145983u);
				chk = false;
			}

			if (!chk) {
				return false;
			}

			// Conditions not listed here leave chk true, so they do not block entry.
			switch (rdSkillEvent.conditionValid) {
			case RDSkillEvent.ConditionValid.Crit:
				if (result.isCrit) {
					chk = true;
				} else {
					chk = false;
				}
				break;
			case RDSkillEvent.ConditionValid.HpLowerThanOrig:
				if (unit.dUnit.hpLeft < origUnit.dUnit.hpLeft) {
					chk = true;
				} else {
					chk = false;
				}
				break;
			case RDSkillEvent.ConditionValid.HpLowerThanXXX:
				// Compares remaining health as a percentage of hpBase. Example: 300 of 1000 is 30,
				// which is below an enterValue of 40, so the property enters.
				if (100 * unit.dUnit.hpLeft / unit.dUnit.hpBase < skillEvent.enterValue) {
					chk = true;
				} else {
					chk = false;
				}
				break;
			case RDSkillEvent.ConditionValid.ExceptionTarget:
				List<SkillProperty> exceptionAsTargetList = unit.target.unit.dUnit.timedSkillPropertyList;
				foreach (SkillProperty skillProperty in exceptionAsTargetList) {
					if (skillProperty.rdSkillEvent.kindBuff == RDSkillEvent.KindBuff.Debuff) {
						chk = true;
					}
				}
				return false;
			case RDSkillEvent.ConditionValid.ExceptionSelf:
				// Passes when any timed property on the target itself is a debuff. An empty list
				// fails.
				List<SkillProperty> exceptionSelfList = unit.dUnit.timedSkillPropertyList;
				chk = false;
				foreach (SkillProperty skillProperty in exceptionSelfList) {
					if (skillProperty.rdSkillEvent.kindBuff == RDSkillEvent.KindBuff.Debuff) {
						chk = true;
					}
				}
				break;
			// The five status kinds pass here because their chance is rolled further down against
			// their own resistance. Other kinds roll Random.Range(0, 100), which gives 0 to 99, so
			// an enterProbabilityRate of 30 passes on 30 of 100 outcomes.
			case RDSkillEvent.ConditionValid.ThisProbability:
				if ( rdSkillEvent.property == SkillProperty.Kind.Freeze
				  || rdSkillEvent.property == SkillProperty.Kind.Buring 
					|| rdSkillEvent.property == SkillProperty.Kind.Sunder
					|| rdSkillEvent.property == SkillProperty.Kind.Blinding
					|| rdSkillEvent.property == SkillProperty.Kind.Dizziness) {
					chk = true;
				} else if (skillEvent.enterProbabilityRate > UnityEngine.Random.Range (0, 100)) {
					chk = true;
				} else {
					chk = false;
				}
				break;
			case RDSkillEvent.ConditionValid.Dead:
				// Needs result to say the hit killed its target.
				if (result.killed) {
					chk = true;
				} else {
					chk = false;
				}
				break;
			case RDSkillEvent.ConditionValid.BeenAttackedByDeadly:
				UtilG.LogError ("RDSkillEvent.ConditionValid.BeenAttackedByDeadly a = " + (100 * result.totalDamage / unit.dUnit.hpBase) + ", skillEvent.enterValue = " + skillEvent.enterValue);
				// Total round damage as a percentage of the target's hpBase. Example: 600 against
				// 1000 is 60, which exceeds an enterValue of 50.
				if (100 * result.totalDamage / unit.dUnit.hpBase > skillEvent.enterValue) {
					chk = true;
				} else {
					chk = false;
				}
				break;
			case RDSkillEvent.ConditionValid.UnitCountLessThanXXX:
				// Counts units in the target's own policyCenter list that exist and are alive.
				// Example: 2 alive is fewer than an enterValue of 3, so the property enters.
				int tLeftCnt = 0;
				List<Unit> unitList = unit.policyCenter.unitList;
				foreach (Unit thePolicy in unitList) {
					if ((thePolicy != null) && thePolicy.aUnit.ChkAlive ()) {
						tLeftCnt++;
					}
				}
				UtilG.Log ("剩余角色不少于 tLeftCnt = " + tLeftCnt + ", skillEvent.enterValue = " + skillEvent.enterValue);
				if (tLeftCnt < skillEvent.enterValue) {
					chk = true;
				} else {
					chk = false;
				}
				break;
			case RDSkillEvent.ConditionValid.ConsumeCampPowerMoreThanXXX:
				UtilG.Log ("消耗灵力多余XXX tLeftCnt skillEvent.enterValue = " + skillEvent.enterValue + ", result.consumpPowerCnt = " + (result != null ? result.consumpPowerCnt.ToString () : "null"));
				// A missing result fails this condition instead of throwing.
				if (result != null && result.consumpPowerCnt > skillEvent.enterValue) {
					chk = true;
				} else {
					chk = false;
				}
				break;
			default:
				break;
			}

			if (!chk) {
				return false;
			}
			// Chance used for the status kinds: the configured rate under ThisProbability,
			// otherwise 100, so only resistance can stop them.
			float probabilityv = rdSkillEvent.conditionValid == RDSkillEvent.ConditionValid.ThisProbability ? skillEvent.enterProbabilityRate : 100;
			// 特殊处理

			if (rdSkillEvent.property == SkillProperty.Kind.Freeze) {
				// Random.Range(1, 101) returns 1 to 100. Example: a chance of 60 and a resistance
				// of 20 leave 40, which passes on 40 of 100 rolls. A resistance at or above the
				// chance blocks the status on every roll.
				if (probabilityv - unit.dUnit.resistanceFrozenRate >= UnityEngine.Random.Range (1, 101)) {
					chk = true;
				} else {
					chk = false;
				}
				
			} else if (rdSkillEvent.property == SkillProperty.Kind.Buring) {
				if (probabilityv - unit.dUnit.resistanceBurnRate >= UnityEngine.Random.Range (1, 101)) {
					chk = true;
				} else {
					chk = false;
				}

			} else if (rdSkillEvent.property == SkillProperty.Kind.Sunder) {
				if (probabilityv - unit.dUnit.resistanceSunderRate >= UnityEngine.Random.Range (1, 101)) {
					chk = true;
				} else {
					chk = false;
				}

			} else if (rdSkillEvent.property == SkillProperty.Kind.Blinding) {
				if (probabilityv - unit.dUnit.resistanceBlindingRate >= UnityEngine.Random.Range (1, 101)) {
					chk = true;
				} else {
					chk = false;
				}

			} else if (rdSkillEvent.property == SkillProperty.Kind.Dizziness) {
				if (probabilityv - unit.dUnit.resistanceDizzRate >= UnityEngine.Random.Range (1, 101)) {
					chk = true;
				} else {
					chk = false;
				}
			}
			return chk;
		}

		/// <summary>
		/// Advances the countdown by _deltaTime, refreshes the progress icons, and runs periodic
		/// Valid ticks. Inactive instances are skipped. With _leave set, it ends the property at
		/// once, whether it is timed or open-ended.
		/// </summary>
		public void Update (float _deltaTime, bool _leave = false)
		{
			if (!active) {
				return;
			}

			if (timeLeft > 0 || timeLeft == -1) {
				
				if (_leave) {
					// Pushes any positive timeLeft to zero or below, so the check below calls
					// Leave in this same call.
					_deltaTime = float.MaxValue;
				}

				if(timeLeft > 0) {
					timeLeft -= _deltaTime;

					// Fraction of the duration left, for the icon's progress. Example: 3 left of
					// 12 gives 0.25.
					float rateTime = timeLeft / timeTotal;

					unit.mUnit.UpdateSkillPropertyIcon (this, MUnit.Icon.State.Update, rateTime, string.Empty, SkillEffect.Kind.Undefined);
					// Allies sharing damage show the same icon, so their progress is updated
					// together with the target's.
					if (mSharedDamageList != null) {
						foreach (Unit targetUnit in mSharedDamageList) {
							targetUnit.mUnit.UpdateSkillPropertyIcon (this, MUnit.Icon.State.Update, rateTime, string.Empty, SkillEffect.Kind.Undefined);
						}
					}

					if (timeLeft <= 0) {
						Leave ();
					}
				}
				else if (_leave) {
					// Open-ended (-1) properties never count down. They end only when a caller
					// forces _leave.
					Leave();
				}

				// Periodic reapplication, skipped on a forced leave. Example: a period of 1 with
				// frames of 0.6 gives 0.6, then 1.2, which exceeds 1, so Valid runs and 0.2
				// carries over. Because of the strict comparison, an exact 1.0 waits for the next
				// frame.
				if (skillEvent.timeUpdateValue > 0 && !_leave) {
					mDeltaTime += _deltaTime;
					if (mDeltaTime > skillEvent.timeUpdateValue) {
						mDeltaTime = mDeltaTime - skillEvent.timeUpdateValue;
						Valid (SkillProperty.Step.Valid);
					}
				}
			}

		}

		/// <summary>
		/// Carries out one lifecycle step for the configured property kind. The kind switch sets
		/// the stats and may pick an icon, a float word and an effect kind. The final switch on the
		/// step shows or removes those on the target and on any sharing allies.
		/// </summary>
		public void Valid (Step _step)
		{
			Step step = _step;

			SkillEffect.Kind skillEffectKind = SkillEffect.Kind.Undefined;
			// Only timed properties get float words, icons and particles in most branches. Instant
			// ones change the stats silently.
			bool hasFloatWord = timeTotal > 0;
			string sIcon = string.Empty;
			string sFloatWord = string.Empty;
			bool isRate = rdSkillEvent.isRate;
			// Local amount for this call. It hides the field of the same name, which is why the
			// field is written as this.value below.
			float value = 0;
			float rateBaseValue = 0;
			switch (rdSkillEvent.property) {
			// Health changes once per Valid call, as a cure when addValue is set and as damage
			// otherwise. There is nothing to restore at Leave.
			case SkillProperty.Kind.Hp:
				// 生命
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						if (rdSkillEvent.addValue) {
							sIcon = "icon_0030";
						} else {
							sIcon = "icon_0014";
						}
					}
					break;
				case SkillProperty.Step.Valid:
					// Turns the percentage in this.value into an amount from the chosen base.
					// Example: 20 against an hpBase of 5000 gives 1000.
					if (isRate) {
						switch (rdSkillEvent.rateBaseKind) {
						// The base is filled in only when rateIsMe is set. Otherwise it stays 0
						// and the amount becomes 0.
						case SkillProperty.Kind.BaseDamage:
							if (rdSkillEvent.rateIsMe) {
								rateBaseValue = DUnit.CalculateBaseDamage (origUnit == null ? null : origUnit, unit);
							} 
							break;
						case SkillProperty.Kind.TotalDamage:
							rateBaseValue = result.totalDamage;
							break;
						case SkillProperty.Kind.Hp:
						case SkillProperty.Kind.HpTopLimited:
							if (rdSkillEvent.rateIsMe && origUnit != null) {
								rateBaseValue = origUnit.dUnit.hpBase;
							} else {
								rateBaseValue = unit.dUnit.hpBase;
							}
							break;
						case SkillProperty.Kind.HpReduced:
							if (rdSkillEvent.rateIsMe && origUnit != null) {
								rateBaseValue = origUnit.dUnit.hpBase - origUnit.dUnit.hpLeft;
							} else {
								rateBaseValue = unit.dUnit.hpBase - unit.dUnit.hpLeft;
							}
							break;
						case SkillProperty.Kind.HpLeft:
							if (rdSkillEvent.rateIsMe && origUnit != null) {
								rateBaseValue = origUnit.dUnit.hpLeft;
							} else {
								rateBaseValue = unit.dUnit.hpLeft;
							}
							break;
						case SkillProperty.Kind.Atk:
							rateBaseValue = DUnit.CalculateBaseDamage (origUnit, unit);
							break;
						case SkillProperty.Kind.Def:
							if (rdSkillEvent.rateIsMe) {
								rateBaseValue = origUnit.dUnit.def;
							} else {
								rateBaseValue = unit.dUnit.def;
							}
							break;
						
						// Scales hpBase by the target's count of exception states. Example: 10
						// percent of 2000 with 3 exceptions gives 600.
						case SkillProperty.Kind.ExceptionCnt:
							if (rdSkillEvent.rateIsMe && origUnit != null) {
								rateBaseValue = origUnit.dUnit.hpBase * unit.dUnit.GetExceptionCount ();
							} else {
								rateBaseValue = unit.dUnit.hpBase * unit.dUnit.GetExceptionCount ();
							}
							break;
						// hpBase multiplied by the power consumed in the round. With no result the
						// base stays 0.
						case SkillProperty.Kind.ConsumeCampPower:
							if (result != null) {
								if (rdSkillEvent.rateIsMe && origUnit != null) {
									rateBaseValue = origUnit.dUnit.hpBase;
								} else {
									rateBaseValue = unit.dUnit.hpBase;
								}
								rateBaseValue *= result.consumpPowerCnt;
							}
							break;
						default:
							if (rdSkillEvent.rateIsMe && origUnit != null) {
								rateBaseValue = origUnit.dUnit.hpBase;
							} else {
								rateBaseValue = unit.dUnit.hpBase;
							}
							break;
						}
						value = this.value / 100 * rateBaseValue;
					} else {						
						value = this.value;
					}
					
					// 连续技伤害增加
					if (origUnit != null && origUnit.dUnit.cumulativeDamageDic.ContainsKey (skillEvent.skill.rdSkill.id)) {
						int _skillID = skillEvent.skill.rdSkill.id;
						int tLayers = origUnit.dUnit.cumulativeDamageDic [_skillID];
						float tValue = origUnit.dUnit.cumulativeDamageValueDic [_skillID];
						value *= (1 + tLayers * tValue / 100);
					}
					mOffset += value;

					if (rdSkillEvent.addValue) {						
						DUnit.ProcessCure (this, origUnit == null ? null : origUnit.dUnit, unit, value);
					} else {		
						DUnit.ProcessDamage (this, origUnit == null ? null : origUnit.dUnit, unit, value);
					}

					break;
				case SkillProperty.Step.Leave:
					break;
				default:
					break;
				}
				break;
			// Raises or lowers hpBase and then cures or damages by the same amount, so current
			// health follows the new maximum. Example: 10 percent of 4000 adds 400 to hpBase and
			// heals 400. Leave does not restore it.
			case SkillProperty.Kind.HpTopLimited:
				// 生命上限
				switch (step) {
				case SkillProperty.Step.PreCast:

					if (hasFloatWord) {
						if (rdSkillEvent.addValue) {
							sFloatWord = Lang.inst().Get(2, 890);
						} else {
							sFloatWord = Lang.inst().Get(2, 891);
						}
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						if (rdSkillEvent.addValue) {
							sIcon = "icon_0030";
						} else {
							sIcon = "icon_0014";
						}
					}
					break;
				case SkillProperty.Step.Valid:
					if (isRate) {
						switch (rdSkillEvent.rateBaseKind) {

						case SkillProperty.Kind.Hp:
							if (rdSkillEvent.rateIsMe && origUnit != null) {
								rateBaseValue = origUnit.dUnit.hpBase;
							} else {
								rateBaseValue = unit.dUnit.hpBase;
							}
							break;
						default:
							rateBaseValue = unit.dUnit.hpBase;
							break;
						}
						value = this.value / 100 * rateBaseValue;
					} else {
						value = this.value;
					}
					
					mOffset += value;
					// Applies the sign from addValue here, because value itself stays positive for
					// the cure or damage call below.
					unit.dUnit.hpBase += rdSkillEvent.addValue ? value : -value;
					if (rdSkillEvent.addValue) {
						DUnit.ProcessCure (this, origUnit == null ? null : origUnit.dUnit, unit, value, false, "上限");
					} else {
						DUnit.ProcessDamage (this, origUnit == null ? null : origUnit.dUnit, unit, value, false, "上限");
					}
					break;
				case SkillProperty.Step.Leave:
					break;
				default:
					break;
				}
				break;
			// Adds the signed amount to atk on each Valid call. With rollBack set, Leave takes off
			// the whole sum. Example: 20 percent of an atkBase of 500 gives +100 per tick, and two
			// ticks are undone by subtracting 200.
			case SkillProperty.Kind.Atk:
				// 攻击力
				switch (step) {
				case SkillProperty.Step.PreCast:

					if (hasFloatWord) {
						unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.Atk, true, rdSkillEvent.addValue);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						if (rdSkillEvent.addValue) {
							sIcon = "icon_0023";
						} else {
							sIcon = "icon_0008";
						}
					}
					break;
				case SkillProperty.Step.Valid:
					if (isRate) {
						switch (rdSkillEvent.rateBaseKind) {
						case SkillProperty.Kind.Atk:
							if (rdSkillEvent.rateIsMe) {
								rateBaseValue = origUnit.dUnit.atkBase;
							} else {
								rateBaseValue = unit.dUnit.atkBase;
							}
							break;
						case SkillProperty.Kind.HpReduced:
							if (rdSkillEvent.rateIsMe && origUnit != null) {
								rateBaseValue = origUnit.dUnit.hpBase - origUnit.dUnit.hpLeft;
							} else {
								rateBaseValue = unit.dUnit.hpBase - unit.dUnit.hpLeft;
							}
							break;
						default:
							if (rdSkillEvent.rateIsMe) {
								rateBaseValue = origUnit.dUnit.atkBase;
							} else {
								rateBaseValue = unit.dUnit.atkBase;
							}
							break;
						}
						value = this.value / 100 * rateBaseValue;
					} else {
						value = this.value;
					}
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.atk += value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.atk -= mOffset;
					}
					break;
				default:
					break;
				}
				break;
			// Moves atk and atkBase together by the same amount so they stay in step. The
			// percentage is taken from current atk, not atkBase.
			case SkillProperty.Kind.AtkBase:
				// 攻击力基础值
				switch (step) {
				case SkillProperty.Step.PreCast:

					if (hasFloatWord) {
						unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.Atk, true, rdSkillEvent.addValue);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						if (rdSkillEvent.addValue) {
							sIcon = "icon_0023";
						} else {
							sIcon = "icon_0008";
						}
					}
					break;
				case SkillProperty.Step.Valid:
					if (isRate) {
						switch (rdSkillEvent.rateBaseKind) {

						default:
							if (rdSkillEvent.rateIsMe) {
								rateBaseValue = origUnit.dUnit.atk;
							} else {
								rateBaseValue = unit.dUnit.atk;
							}
							break;
						}
						value = this.value / 100 * rateBaseValue;
					} else {
						value = this.value;
					}
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.atk += value;
					unit.dUnit.atkBase += value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.atk -= mOffset;
						unit.dUnit.atkBase -= mOffset;
					}
					break;
				default:
					break;
				}
				break;
			// Same pattern as Atk, applied to def.
			case SkillProperty.Kind.Def:
				// 防御力
				switch (step) {
				case SkillProperty.Step.PreCast:

					if (hasFloatWord) {
						unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.Def, true, rdSkillEvent.addValue);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						if (rdSkillEvent.addValue) {
							sIcon = "icon_0022";
						} else {
							sIcon = "icon_0009";
						}
					}
					break;
				case SkillProperty.Step.Valid:
					if (isRate) {
						switch (rdSkillEvent.rateBaseKind) {
						case SkillProperty.Kind.Def:
							if (rdSkillEvent.rateIsMe) {
								rateBaseValue = origUnit.dUnit.def;
							} else {
								rateBaseValue = unit.dUnit.def;
							}
							break;
						
						// defBase multiplied by the target's exception count. Example: 5 percent
						// of 300 with 2 exceptions gives 30.
						case SkillProperty.Kind.ExceptionCnt:
							if (rdSkillEvent.rateIsMe) {
								rateBaseValue = origUnit.dUnit.defBase * unit.dUnit.GetExceptionCount ();
							} else {
								rateBaseValue = unit.dUnit.defBase * unit.dUnit.GetExceptionCount ();
							}
							break;
						default:
							if (rdSkillEvent.rateIsMe) {
								rateBaseValue = origUnit.dUnit.def;
							} else {
								rateBaseValue = unit.dUnit.def;
							}
							break;
						}
						value = this.value / 100 * rateBaseValue;
					} else {
						value = this.value;
					}
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.def += value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.def -= mOffset;
					}
					break;
				default:
					break;
				}
				break;
			// Moves def and defBase together. Leave undoes both.
			case SkillProperty.Kind.DefBase:
				// 防御力基础值
				switch (step) {
				case SkillProperty.Step.PreCast:

					if (hasFloatWord) {
						unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.Def, true, rdSkillEvent.addValue);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						if (rdSkillEvent.addValue) {
							sIcon = "icon_0022";
						} else {
							sIcon = "icon_0009";
						}
					}
					break;
				case SkillProperty.Step.Valid:
					if (isRate) {
						switch (rdSkillEvent.rateBaseKind) {
						
						default:
							if (rdSkillEvent.rateIsMe) {
								rateBaseValue = origUnit.dUnit.def;
							} else {
								rateBaseValue = unit.dUnit.def;
							}
							break;
						}
						value = this.value / 100 * rateBaseValue;
					} else {
						value = this.value;
					}
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.def += value;
					unit.dUnit.defBase += value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.def -= mOffset;
						unit.dUnit.defBase -= mOffset;
					}
					break;
				default:
					break;
				}
				break;
			// Flat change to the attack speed offset. isRate is not used for this kind.
			case SkillProperty.Kind.AtkSpd:

				// 攻击速度
				switch (step) {
				case SkillProperty.Step.PreCast:

					if (hasFloatWord) {
						unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.AtkSpd, true, rdSkillEvent.addValue);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						if (rdSkillEvent.addValue) {
							sIcon = "icon_0032";
						} else {
							sIcon = "icon_0033";
						}
					}
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.atkSpdOffset += value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.atkSpdOffset -= mOffset;
					}
					break;
				default:
					break;
				}
				break;
			case SkillProperty.Kind.Crit:
				// 暴击率
				switch (step) {
				case SkillProperty.Step.PreCast:

					if (hasFloatWord) {
						unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.Crit, true, rdSkillEvent.addValue);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						if (rdSkillEvent.addValue) {
							sIcon = "icon_0021";
						} else {
							sIcon = "icon_0005";
						}
					}
					break;
				case SkillProperty.Step.Valid:
					// The HpReducedRate base scales the amount by the share of health already
					// lost. Example: 250 of 1000 left gives (1 - 0.25) × 20 = 15. The ExceptionCnt
					// base multiplies the amount by the exception count.
					switch (rdSkillEvent.rateBaseKind) {
					case SkillProperty.Kind.HpReducedRate:
						value = (1 - unit.dUnit.hpLeft / unit.dUnit.hpBase) * this.value;
						break;
					case SkillProperty.Kind.ExceptionCnt:
						value = this.value * unit.dUnit.GetExceptionCount ();
						break;
					default:
						value = this.value;
						break;
					}
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.crit += value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.crit -= mOffset;
					}
					break;
				default:
					break;
				}
				break;
			
			// Changes crit and critBase together. The amount is this.value because the inner
			// switch has only its default case.
			case SkillProperty.Kind.CritBase:
				// 暴击率基础值
				switch (step) {
				case SkillProperty.Step.PreCast:

					if (hasFloatWord) {
						unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.Crit, true, rdSkillEvent.addValue);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						if (rdSkillEvent.addValue) {
							sIcon = "icon_0021";
						} else {
							sIcon = "icon_0005";
						}
					}
					break;
				case SkillProperty.Step.Valid:
					switch (rdSkillEvent.rateBaseKind) {
					
					default:
						value = this.value;
						break;
					}
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.crit += value;
					unit.dUnit.critBase += value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.crit -= mOffset;
						unit.dUnit.critBase -= mOffset;
					}
					break;
				default:
					break;
				}
				break;
			
			// A percentage is taken from hitBase of the caster or the target. The named Hit case
			// and the default case give the same result.
			case SkillProperty.Kind.Hit:
				//命中
				switch (step) {
				case SkillProperty.Step.PreCast:

					if (hasFloatWord) {
						unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.Hit, true, rdSkillEvent.addValue);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						if (rdSkillEvent.addValue) {
							sIcon = "icon_0020";
						} else {
							sIcon = "icon_0007";
						}
					}
					break;
				case SkillProperty.Step.Valid:
					if (isRate) {
						switch (rdSkillEvent.rateBaseKind) {
						case SkillProperty.Kind.Hit:
							if (rdSkillEvent.rateIsMe) {
								rateBaseValue = origUnit.dUnit.hitBase;
							} else {
								rateBaseValue = unit.dUnit.hitBase;
							}
							break;
						default:
							if (rdSkillEvent.rateIsMe) {
								rateBaseValue = origUnit.dUnit.hitBase;
							} else {
								rateBaseValue = unit.dUnit.hitBase;
							}
							break;
						}
						value = this.value / 100 * rateBaseValue;
					} else {
						value = this.value;
					}
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.hit += value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.hit -= mOffset;
					}
					break;
				default:
					break;
				}
				break;
			// Moves hit and hitBase together and undoes both at Leave.
			case SkillProperty.Kind.HitBase:
				//命中基础值
				switch (step) {
				case SkillProperty.Step.PreCast:

					if (hasFloatWord) {
						unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.Hit, true, rdSkillEvent.addValue);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						if (rdSkillEvent.addValue) {
							sIcon = "icon_0020";
						} else {
							sIcon = "icon_0007";
						}
					}
					break;
				case SkillProperty.Step.Valid:
					if (isRate) {
						switch (rdSkillEvent.rateBaseKind) {
						case SkillProperty.Kind.Hit:
							if (rdSkillEvent.rateIsMe) {
								rateBaseValue = origUnit.dUnit.hitBase;
							} else {
								rateBaseValue = unit.dUnit.hitBase;
							}
							break;
						default:
							if (rdSkillEvent.rateIsMe) {
								rateBaseValue = origUnit.dUnit.hitBase;
							} else {
								rateBaseValue = unit.dUnit.hitBase;
							}
							break;
						}
						value = this.value / 100 * rateBaseValue;
					} else {
						value = this.value;
					}
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.hit += value;
					unit.dUnit.hitBase += value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.hit -= mOffset;
						unit.dUnit.hitBase -= mOffset;
					}
					break;
				default:
					break;
				}
				break;
			// Flat dodge change, optionally multiplied by the target's exception count.
			case SkillProperty.Kind.Dodge:
				// 闪避
				switch (step) {
				case SkillProperty.Step.PreCast:

					if (hasFloatWord) {
						unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.Dodge, true, rdSkillEvent.addValue);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						if (rdSkillEvent.addValue) {
							sIcon = "icon_0016";
						} else {
							sIcon = "icon_0004";
						}
					}
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					if (rdSkillEvent.rateBaseKind == SkillProperty.Kind.ExceptionCnt) {
						value *= unit.dUnit.GetExceptionCount ();
					}
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.dodge += value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.dodge -= mOffset;
					}
					break;
				default:
					break;
				}
				break;
			// A Def rate base turns the percentage into a flat amount stored in
			// additionInjuryValue. Every other case stores points in additionInjuryRate. The Leave
			// step works out the same branch again, so the sum comes off the field it was added
			// to.
			case SkillProperty.Kind.AdditionInjury:
				// 增伤
				switch (step) {
				case SkillProperty.Step.PreCast:

					if (hasFloatWord) {
						unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.AdditionInjury, true, rdSkillEvent.addValue);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						if (rdSkillEvent.addValue) {
							sIcon = "icon_0006";
						} else {
							sIcon = "icon_0022";
						}
					}
					break;
				case SkillProperty.Step.Valid:
					bool isRateTemp = false;
					if (isRate) {
						switch (rdSkillEvent.rateBaseKind) {
						case SkillProperty.Kind.Def:
							if (rdSkillEvent.rateIsMe) {
								rateBaseValue = origUnit.dUnit.def;
							} else {
								rateBaseValue = unit.dUnit.def;
							}
							value = this.value / 100 * rateBaseValue;
							isRateTemp = false;
							break;
						default:
							value = this.value;
							isRateTemp = true;
							break;
						}
					} else {
						value = this.value;
						isRateTemp = true;
					}
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					if (isRateTemp) {
						unit.dUnit.additionInjuryRate += value;
					} else {
						unit.dUnit.additionInjuryValue += value;
					}
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						bool isRateTemp2 = false;
						if (isRate) {
							switch (rdSkillEvent.rateBaseKind) {
							case SkillProperty.Kind.Def:
								isRateTemp2 = false;
								break;
							default:
								isRateTemp2 = true;
								break;
							}
						} else {
							isRateTemp2 = true;
						}

						if (isRateTemp2) {
							unit.dUnit.additionInjuryRate -= mOffset;
						} else {
							unit.dUnit.additionInjuryValue -= mOffset;
						}
						unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.AdditionInjury, false, true);
					}
					break;
				default:
					break;
				}
				break;
			
			// Three destinations. A flat amount (non-rate, a Def base, or an Hp base with
			// rateIsMe) goes to againstInjuryValue. A raw rate with an Hp base and no rateIsMe
			// goes to againstInjuryRateByTargHPBase. Any other rate base goes to
			// againstInjuryRate. The Def and rateIsMe Hp branches read the target's own def and
			// hpBase.
			case SkillProperty.Kind.AgainstInjury:
				// 减伤
				switch (step) {
				case SkillProperty.Step.PreCast:
					if (hasFloatWord) {
						sFloatWord = Lang.inst ().Get (2, 873);
						unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.AgainstInjury, true, rdSkillEvent.addValue);
					}
					break;
				case SkillProperty.Step.PreProcess:
					// 支持预处理
					if (hasFloatWord) {
						sIcon  = "icon_0029";
					}
					break;
				case SkillProperty.Step.Valid:
					bool isRateTemp = false;
					bool isAByRateHPBase = false;

					if (isRate) {
						switch (rdSkillEvent.rateBaseKind) {
						case SkillProperty.Kind.Def://rateIsMe 無意味かもしれない
							value = this.value / 100 * unit.dUnit.def;
							isRateTemp = false;
							break;
						case SkillProperty.Kind.Hp:
							if (rdSkillEvent.rateIsMe) {
								value = this.value / 100 * unit.dUnit.hpBase;
								isRateTemp = false;
							} else {
								isRateTemp = true;
								isAByRateHPBase = true;
								value = this.value;
							}
							break;

						default:
							isRateTemp = true;
							value = this.value;
							break;
						}
					} else {
						isRateTemp = false;
						value = this.value;
					}
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					if (isRateTemp) {
						if (isAByRateHPBase) {
							unit.dUnit.againstInjuryRateByTargHPBase += value;
						} else {
							unit.dUnit.againstInjuryRate += value;
						}
					} else {
						unit.dUnit.againstInjuryValue += value;
					}
					break;
				case SkillProperty.Step.Leave:
					// Repeats the Valid step's branch choice so that mOffset is removed from the
					// same field it was added to.
					if (rdSkillEvent.rollBack) {
						bool isRateTemp2 = false;
						bool isAByRateHPBase2 = false;
						if (isRate) {
							switch (rdSkillEvent.rateBaseKind) {
							case SkillProperty.Kind.Def://rateIsMe 無意味かもしれない
								isRateTemp2 = false;
								break;
							case SkillProperty.Kind.Hp:
								if (rdSkillEvent.rateIsMe) {
									isRateTemp2 = false;
								} else {
									isRateTemp2 = true;
									isAByRateHPBase2 = true;
									value = this.value;
								}
								break;
							default:
								isRateTemp2 = true;
								break;
							}
						} else {
							isRateTemp2 = false;
						}
						
						if (isRateTemp2) {
							if (isAByRateHPBase2) {
								unit.dUnit.againstInjuryRateByTargHPBase -= mOffset;
							} else {
								unit.dUnit.againstInjuryRate -= mOffset;
							}
						} else {
							unit.dUnit.againstInjuryValue -= mOffset;
						}
						unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.AgainstInjury, false, true);

					}
					break;
				default:
					break;
				}
				break;
			// Unsigned: addValue is ignored, so a negative configured value is the only way to
			// lower the rate. The particle is switched on by the Valid step itself, not by
			// PreCast.
			case SkillProperty.Kind.AgainstInjuryRate:
				// 减伤
				switch (step) {
				case SkillProperty.Step.PreCast:
					if (hasFloatWord) {
						sFloatWord = Lang.inst ().Get (2, 873);
					}
					break;
				case SkillProperty.Step.PreProcess:
					// 支持预处理
					if (hasFloatWord) {
						sIcon  = "icon_0029";
					}
					break;
				case SkillProperty.Step.Valid:
					
					value = this.value;
					
					mOffset += value;
					unit.dUnit.againstInjuryRate += value;
					
					unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.AgainstInjuryRate, true, true);
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.againstInjuryRate -= mOffset;
						unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.AgainstInjuryRate, false, true);
					}
					break;
				default:
					break;
				}
				break;

			// Signed flat change to the crit damage ratio, undone at Leave with rollBack.
			case SkillProperty.Kind.CritDamageRate:
				// 暴击伤害比
				switch (step) {
				case SkillProperty.Step.PreCast:

					if (hasFloatWord) {
						unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.CritDamageRate, true, rdSkillEvent.addValue);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						if (rdSkillEvent.addValue) {
							sIcon = "icon_0017";
						} else {
							sIcon = "icon_0006";
						}
					}
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.critDamageRate += value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.critDamageRate -= mOffset;
					}
					break;
				default:
					break;
				}
				break;
					
			// On each Valid call, every other unit in the target's policyCenter list gets the
			// share icon and is linked through UpdateSharingDamage with this tick's amount. Each
			// ally is recorded once in mSharedDamageList so that Update and Leave can reach it.
			// Leave unlinks each ally with the summed mOffset.
			case SkillProperty.Kind.ShareDamage:
				// 分担伤害
				switch (step) {
				case SkillProperty.Step.PreCast:
					if (hasFloatWord) {
						sFloatWord = Lang.inst ().Get (2, 892);
						unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.ShareDamage, true, true);
					}
					break;
				case SkillProperty.Step.PreProcess:
					sIcon = "icon_0031";
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					mOffset += value;

					List<Unit> tList = unit.policyCenter.unitList;
					foreach (Unit tUnit in tList) {
						if (tUnit == unit) {
							continue;
						}
						if (mSharedDamageList == null) {
							mSharedDamageList = new List<Unit> ();
						}
						if (!mSharedDamageList.Contains (tUnit)) {
							mSharedDamageList.Add (tUnit);
						}
						tUnit.mUnit.UpdateSkillPropertyIcon (this, MUnit.Icon.State.Add, 1, "icon_0031", skillEffectKind);

						if (hasFloatWord) {
							tUnit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.ShareDamage, true, true);
						}
						unit.dUnit.UpdateSharingDamage (this, tUnit, true, value);
					}
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						if (mSharedDamageList != null) {
							foreach (Unit tUnit in mSharedDamageList) {
								unit.dUnit.UpdateSharingDamage (this, tUnit, false, mOffset);
								unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.ShareDamage, false, true);
							}
						}
					}
					break;
				default:
					break;
				}
				break;

			// Signed change to how strongly the target is healed, undone at Leave with rollBack.
			case SkillProperty.Kind.BeenCuredRate:
				// 被治疗效果
				switch (step) {
				case SkillProperty.Step.PreCast:
					if (hasFloatWord) {
						unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.BeenCuredRate, true, rdSkillEvent.addValue);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						if (rdSkillEvent.addValue) {
							sIcon = "icon_0028";
						} else {
							sIcon = "icon_0001";
						}
					}
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.beenCuredRate += value;

					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.beenCuredRate -= mOffset;
					}
					break;
				default:
					break;
				}
				break;
			
			// Unsigned change to the follow-up attack chance. PreCast picks the float word from
			// addValue, but Valid adds this.value without a sign.
			case SkillProperty.Kind.AdditonAttackRate:
				// 连击技能
				switch (step) {
				case SkillProperty.Step.PreCast:
					if (hasFloatWord) {
						if (rdSkillEvent.addValue) {
							sFloatWord = Lang.inst ().Get (2, 893);
						} else {
							sFloatWord = Lang.inst ().Get (2, 894);
						}
						unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.AdditonAttackRate, true, rdSkillEvent.addValue);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord && rdSkillEvent.addValue) {
						sIcon = "icon_0027";
					}
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					mOffset += value;
					unit.dUnit.additonAttackRate += value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.additonAttackRate -= mOffset;
					}
					break;
				default:
					break;
				}
				break;

			// Unsigned change to the target's vampire rate, undone at Leave with rollBack.
			case SkillProperty.Kind.VampireRate:
				// 吸血率
				switch (step) {
				case SkillProperty.Step.PreCast:
					if (hasFloatWord) {
						sFloatWord = Lang.inst ().Get (2, 895);
						unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.VampireRate, true, rdSkillEvent.addValue);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						sIcon = "icon_0025";//吸血率图标
					}
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					mOffset += value;
					unit.dUnit.vampireRate += value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.vampireRate -= mOffset;
					}
					break;
				default:
					break;
				}
				break;
			
			// Heals the caster, not the target, by a share of the round's total damage. Example:
			// 10 percent of 800 heals 80. Rate bases other than TotalDamage leave the base at 0,
			// so nothing is healed.
			case SkillProperty.Kind.BeenVampired:
				// 因吸血吸的那部分血
				switch (step) {
				case SkillProperty.Step.PreCast:
					if (hasFloatWord) {
						if (rdSkillEvent.addValue) {
							sFloatWord = Lang.inst ().Get (2, 896);
						} else {
							sFloatWord = Lang.inst ().Get (2, 897);
						}
					}
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					if (isRate) {
						switch (rdSkillEvent.rateBaseKind) {
						case SkillProperty.Kind.TotalDamage:
							rateBaseValue = result.totalDamage;
							break;
						default:
							break;
						}
						value = this.value / 100 * rateBaseValue;
					} else {						
						value = this.value;
					}
					mOffset += value;
					DUnit.ProcessCure (null, null, origUnit, value, false, Lang.inst ().Get (2, 895));
					break;
				case SkillProperty.Step.Leave:
					break;
				default:
					break;
				}
				break;
			
			// Raises or lowers the general debuff resistance that ChkEnter rolls against,
			// optionally scaled by the exception count.
			case SkillProperty.Kind.ResistanceBadRate:
				// 负面效果抵抗
				switch (step) {
				case SkillProperty.Step.PreCast:

					if (hasFloatWord) {
						unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.ResistanceBadRate, true, rdSkillEvent.addValue);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						if (rdSkillEvent.addValue) {
							sIcon = "icon_0019";
						} else {
							sIcon = "icon_0003";
						}
					}
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					if (rdSkillEvent.rateBaseKind == SkillProperty.Kind.ExceptionCnt) {
						value *= unit.dUnit.GetExceptionCount ();
					}
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.resistanceBadRate += value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.resistanceBadRate -= mOffset;
					}
					break;
				default:
					break;
				}
				break;
			
			// Instant change to the target side's power. The number passed on is this.value
			// truncated toward zero, so 2.7 becomes 2. addValue only chooses the sign shown in the
			// text.
			case SkillProperty.Kind.CampPowerValue:
				// 灵力恢复值
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					mOffset += value;
					if (rdSkillEvent.addValue) {
						unit.mUnit.ShowFloatWord (Lang.inst ().Get (2, 898) + "+" + value, true, 2935947519u, 7035903u, 3159039u);
					} else {
						unit.mUnit.ShowFloatWord (Lang.inst ().Get (2, 898) + "-" + value, true, 2935947519u, 7035903u, 3159039u);
					}
					unit.policyCenter.policyCard.UpdatePowerOffset ((int)value);
					break;
				case SkillProperty.Step.Leave:
					break;
				default:
					break;
				}
				break;
			
			// Signed change to the power regeneration speed of the target's side, undone with
			// -mOffset at Leave. PreCast sets its float word even for instant properties.
			case SkillProperty.Kind.CampPowerSpeed:
				switch (step) {
				case SkillProperty.Step.PreCast:
					if (rdSkillEvent.addValue) {
						sFloatWord = Lang.inst ().Get (2, 899);
					} else {
						sFloatWord = Lang.inst ().Get (2, 900);
					}
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					if (rdSkillEvent.rateBaseKind == SkillProperty.Kind.ExceptionCnt) {
						value *= unit.dUnit.GetExceptionCount ();
					}
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.policyCenter.policyCard.UpdatePowerSpeed (value);
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.policyCenter.policyCard.UpdatePowerSpeed (-mOffset);
					}
					break;
				default:
					break;
				}
				break;
			
			// Records the amount in mOffset only. No unit field is changed in this class.
			case SkillProperty.Kind.CritDamageAdditionValue:
				// 暴击伤害附加值
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						if (rdSkillEvent.addValue) {
							sIcon = "icon_0017";
						} else {
							sIcon = "icon_0006";
						}
					}
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					mOffset += value;
					break;
				case SkillProperty.Step.Leave:
					break;
				default:
					break;
				}
				break;
			
			// Adds one to a counter per application rather than setting a flag. Leave removes only
			// this instance's own count, so overlapping silences undo only their own share.
			case SkillProperty.Kind.Silence:
				// 沉默
				switch (step) {
				case SkillProperty.Step.PreCast:

					if (hasFloatWord) {
						sFloatWord = Lang.inst ().Get (2, 901);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						sIcon = "icon_0000";
					}
					break;
				case SkillProperty.Step.Valid:
					value = 1;
					mOffset += value;
					unit.dUnit.beenSilencedPoint += (int)value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.beenSilencedPoint -= (int)mOffset;
					}
					break;
				default:
					break;
				}
				break;
			
			// addValue set removes Buff entries, otherwise Debuff entries. (int)value is the count
			// passed to ProcessDisperse. PreCast always shows the dispel text and particle.
			case SkillProperty.Kind.Disperse:
				// 驱散
				switch (step) {
				
				case SkillProperty.Step.PreCast:
					sFloatWord = Lang.inst ().Get (2, 871);
					unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.Disperse, true, true);
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					mOffset += value;
					RDSkillEvent.KindBuff tKindBuff = rdSkillEvent.addValue ? RDSkillEvent.KindBuff.Buff : RDSkillEvent.KindBuff.Debuff;
					unit.dUnit.ProcessDisperse (tKindBuff, (int)value);
					break;
				case SkillProperty.Step.Leave:
					break;
				default:
					break;
				}
				break;
			
			// Counter-based like Silence. For timed freezes, PreCast forces rollBack on, so the
			// frozen count is always removed at Leave whatever the configuration says.
			case SkillProperty.Kind.Freeze:
				// 冰冻
				switch (step) {
				case SkillProperty.Step.PreCast:
					// 冰冻效果结束方式(动画)
					if (hasFloatWord) {
						rdSkillEvent.rollBack = true;
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						skillEffectKind = SkillEffect.Kind.Frozen;
						sIcon = "icon_0013";
					}
					break;
				case SkillProperty.Step.Valid:
					value = 1;
					mOffset += value;
					unit.dUnit.beenFrozenPoint += (int)value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.beenFrozenPoint -= (int)mOffset;
					}
					break;
				default:
					break;
				}
				break;

			// The particle switches on at PreCast for timed stuns and off at Leave. The vertigo
			// counter goes up by one per application.
			case SkillProperty.Kind.Dizziness:
				// 眩晕
				switch (step) {
				case SkillProperty.Step.PreCast:
					// 眩晕效果结束方式(动画)
					if (hasFloatWord) {
						skillEffectKind = SkillEffect.Kind.Dizzing;
						unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.Dizziness, true, rdSkillEvent.addValue);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						sIcon = "icon_0012";
					}
					break;
				case SkillProperty.Step.Valid:
					value = 1;
					mOffset += value;
					unit.dUnit.beenVertigoPoint += (int)value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.beenVertigoPoint -= (int)mOffset;
						unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.Dizziness, false, true);
					}
					break;
				default:
					break;
				}
				break;
			
			// Counter on the target. No float word is set in any step.
			case SkillProperty.Kind.IgnoreDef:
				// 穿透 : 无视护甲
				switch (step) {
				case SkillProperty.Step.PreCast:
					// 没有飘字（只是改变伤害效果的逻辑，目前没法有飘字。）
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = 1;
					mOffset += value;
					unit.dUnit.ignoreDefPoint += (int)value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.ignoreDefPoint -= (int)mOffset;
					}
					break;
				default:
					break;
				}
				break;
			
			// Present only so this kind does not reach the default warning. Every step is empty.
			case SkillProperty.Kind.RunOutCampPower:
				// 穿透 : 燃尽灵力
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					break;
				case SkillProperty.Step.Leave:
					break;
				default:
					break;
				}
				break;
			
			// Adds this.value to the sure-crit counter and shows the count in a float word. The
			// Leave step does not remove it.
			case SkillProperty.Kind.SureCrit:
				// 穿透 : 必定暴击
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					mOffset += value;
					unit.dUnit.sureCritPoint += (int)value;
					unit.mUnit.ShowFloatWord (Lang.inst ().Get (2, 924, value), true, 4258267391u, 3671982335u, 1060378367u);
					break;
				case SkillProperty.Step.Leave:
					break;
				default:
					break;
				}
				break;
			// Counter of hits the target ignores, one per application, removed at Leave with
			// rollBack.
			case SkillProperty.Kind.IgnoreDamagePoint:
				// 穿透 : 绝对闪避次数
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						sIcon = "icon_0018";
					}
					break;
				case SkillProperty.Step.Valid:
					value = 1;
					mOffset += value;
					unit.dUnit.ignoreDamagePoint += (int)value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.ignoreDamagePoint -= (int)mOffset;
					}
					break;
				default:
					break;
				}
				break;
			
			// Every Valid call gives the target side's power offset -1.
			case SkillProperty.Kind.IgnoreCampPower:
				// 穿透 : 免费灵力
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					unit.policyCenter.policyCard.UpdatePowerOffset (-1);
					break;
				case SkillProperty.Step.Leave:
					break;
				default:
					break;
				}
				break;
				
			// Registers this instance as the target's death curse. Leave takes it off with
			// rollBack. The final switch does not remove this kind's icon at Leave.
			case SkillProperty.Kind.CurseDeath:
				// 尝咒 : 致命
				switch (step) {
				case SkillProperty.Step.PreCast:
					if (hasFloatWord) {
						sFloatWord = Lang.inst ().Get (2, 906);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						sIcon = "icon_0002";
					}
					break;
				case SkillProperty.Step.Valid:
					unit.dUnit.SetCurse (SkillCurse.Kind.Death, this, true);
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.SetCurse (SkillCurse.Kind.Death, this, false);
					}
					break;
				default:
					break;
				}
				break;
			
			// Adds a signed amount to the health shield. The Def rate base uses defBase, and the
			// Hp and default bases use hpBase. Leave takes nothing off, and ChkLeave's
			// NotShieldExist reads the shield.
			case SkillProperty.Kind.HpShield:
				// 生命护盾
				switch (step) {
				case SkillProperty.Step.PreCast:
					if (hasFloatWord) {
						sFloatWord = Lang.inst ().Get (2, 902);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						sIcon = "icon_0024";
					}
					break;
				case SkillProperty.Step.Valid:
					if (isRate) {
						switch (rdSkillEvent.rateBaseKind) {
						case SkillProperty.Kind.Hp:
							if (rdSkillEvent.rateIsMe) {
								rateBaseValue = origUnit.dUnit.hpBase;
							} else {
								rateBaseValue = unit.dUnit.hpBase;
							}
							break;
						case SkillProperty.Kind.Def:
							if (rdSkillEvent.rateIsMe) {
								rateBaseValue = origUnit.dUnit.defBase;
							} else {
								rateBaseValue = unit.dUnit.defBase;
							}
							break;
						default:
							if (rdSkillEvent.rateIsMe) {
								rateBaseValue = origUnit.dUnit.hpBase;
							} else {
								rateBaseValue = unit.dUnit.hpBase;
							}
							break;
						}
						value = this.value / 100 * rateBaseValue;
					} else {
						value = this.value;
					}
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.hpShield += value;
					break;
				case SkillProperty.Step.Leave:
					break;
				default:
					break;
				}
				break;
			
			// Integer change to the number of extra targets, undone at Leave with rollBack.
			case SkillProperty.Kind.AdditionAtkTarget:
				// 增加攻击目标
				switch (step) {
				case SkillProperty.Step.PreCast:
					if (hasFloatWord && rdSkillEvent.addValue) {
						sFloatWord = Lang.inst ().Get (2, 903);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord && rdSkillEvent.addValue) {
						sIcon = "icon_0026";
					}
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					mOffset += value;
					unit.dUnit.additionAtkTarget += (int)value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.additionAtkTarget -= (int)mOffset;
					}
					break;
				default:
					break;
				}
				break;
			
			// A target holds one single-hit shield owner at a time. A new owner removes the point
			// the previous owner gave, then claims ownership and adds its own. Example: A gives 1;
			// B enters, giving 1 - 1 + 1 = 1 with B as owner; A's Leave changes nothing; B's Leave
			// brings it to 0.
			case SkillProperty.Kind.SingleDamageShiledPoint:
				// 单次伤害护盾
				switch (step) {
				case SkillProperty.Step.PreCast:
					if (hasFloatWord) {
						sFloatWord = Lang.inst ().Get (2, 904);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						sIcon = "icon_0024";
					}
					break;
				case SkillProperty.Step.Valid:
					value = 1;
					mOffset ++;
					if (unit.dUnit.singleDamageShieldOwner != null) {
						unit.dUnit.singleDamageShiledPoint--;
					}
					unit.dUnit.singleDamageShieldOwner = this;
					unit.dUnit.singleDamageShiledPoint += (int)value;

					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						if (unit.dUnit.singleDamageShieldOwner == this) {
							unit.dUnit.singleDamageShiledPoint -= (int)mOffset;
							unit.dUnit.singleDamageShieldOwner = null;
						}
					}
					break;
				default:
					break;
				}
				break;
			
			// Adds to the next-attack damage rate and shows the particle. Nothing is removed at
			// Leave.
			case SkillProperty.Kind.NextCountAtk:
				// 后续攻击加成
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					mOffset += value;
					unit.dUnit.nextAtkAdditionDamageRate += value;
					unit.mUnit.SetSkillEffectParticle (SkillProperty.Kind.NextCountAtk, true, rdSkillEvent.addValue);
					break;
				case SkillProperty.Step.Leave:
					break;
				default:
					break;
				}
				break;
			
			// Counter that lets the target's hits ignore dodge, one per application, removed at
			// Leave with rollBack.
			case SkillProperty.Kind.IgnoreDodgePoint:
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = 1;
					mOffset += value;
					unit.dUnit.ignoreDodgePoint += (int)value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.ignoreDodgePoint -= (int)mOffset;
					}
					break;
				default:
					break;
				}
				break;
				
			// Same registration pattern as CurseDeath, for the crit curse.
			case SkillProperty.Kind.CurseCrit:
				// 尝咒 : 暴击
				switch (step) {
				case SkillProperty.Step.PreCast:
					if (hasFloatWord) {
						sFloatWord = Lang.inst ().Get (2, 905);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						sIcon = "icon_0002";
					}
					break;
				case SkillProperty.Step.Valid:
					unit.dUnit.SetCurse (SkillCurse.Kind.Crit, this, true);
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.SetCurse (SkillCurse.Kind.Crit, this, false);
					}
					break;
				default:
					break;
				}
				break;

			// Registers the common-skill extra-damage curse, removed at Leave with rollBack.
			case SkillProperty.Kind.CurseDamageAdditionDamage:
				// 尝咒 : 通用技能附加伤害
				switch (step) {
				case SkillProperty.Step.PreCast:
					if (hasFloatWord) {
						sFloatWord = Lang.inst ().Get (2, 907);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						sIcon = "icon_0023";
					}
					break;
				case SkillProperty.Step.Valid:
					unit.dUnit.SetCurse (SkillCurse.Kind.CommonSkillAdditional, this, true);
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.SetCurse (SkillCurse.Kind.CommonSkillAdditional, this, false);
					}
					break;
				default:
					break;
				}
				break;

			// Registers the common-skill use-count curse, removed at Leave with rollBack.
			case SkillProperty.Kind.CurseUseTime:
				// 尝咒 : 通用技能使用次数
				switch (step) {
				case SkillProperty.Step.PreCast:
					if (hasFloatWord) {
						sFloatWord = Lang.inst ().Get (2, 909);
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						sIcon = "icon_0023";
					}
					break;
				case SkillProperty.Step.Valid:
					unit.dUnit.SetCurse (SkillCurse.Kind.CommonSkillUseTime, this, true);
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.SetCurse (SkillCurse.Kind.CommonSkillUseTime, this, false);
					}
					break;
				default:
					break;
				}
				break;
				
			// Passes this instance and the count (int)this.value to the target's StealBuff.
			case SkillProperty.Kind.StealBuff:
				// 偷取增益
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					mOffset += value;
					unit.dUnit.StealBuff (this, (int)value);
					break;
				case SkillProperty.Step.Leave:
					break;
				default:
					break;
				}
				break;
			
			// Burning keeps layers in a sub-effect on the target. PreCast adds a layer, forces
			// rollBack, and sets a one-unit tick period, so Enter skips the immediate Valid call
			// and Update deals the damage on each tick.
			case SkillProperty.Kind.Buring:
				// 灼烧
				switch (step) {
				case SkillProperty.Step.PreCast:
					// 异常效果结束方式(动画)
					if (hasFloatWord) {
						unit.dUnit.SetSkillEffectSub (this, SkillEffect.Kind.Burning, true);
						rdSkillEvent.rollBack = true;
						// 灼烧持续回合数
						skillEvent.timeUpdateValue = 1;
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						skillEffectKind = SkillEffect.Kind.Burning;
						sIcon = "icon_0015";
					}
					break;
				case SkillProperty.Step.Valid:
					if (unit.dUnit.beenBurned != null) {
						// Only the instance that owns the target's burn sub-effect deals damage,
						// so stacked burns do not tick twice. Each tick deals 3 percent of hpBase
						// per layer. Example: hpBase 2000 with 2 layers deals 120.
						if (unit.dUnit.beenBurned.owner == this) {
							value = unit.dUnit.hpBase * 0.03f * (unit.dUnit.beenBurned == null ? 0 : unit.dUnit.beenBurned.GetLayers ());
							mOffset += value;
							if (value > 0) {
								DUnit.ProcessDamage (this, origUnit == null ? null : origUnit.dUnit, unit, value);
							}
						}
					}
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						skillEffectKind = SkillEffect.Kind.Burning;
						unit.dUnit.SetSkillEffectSub (this, SkillEffect.Kind.Burning, false);
					}
					break;
				default:
					break;
				}
				break;
			
			// Like Burning, Sunder keeps layers in a sub-effect that PreCast adds to, and it
			// forces rollBack.
			case SkillProperty.Kind.Sunder:
				// 破甲
				switch (step) {
				case SkillProperty.Step.PreCast:
					if (hasFloatWord) {
						unit.dUnit.SetSkillEffectSub (this, SkillEffect.Kind.Sunder, true);
						rdSkillEvent.rollBack = true;
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						skillEffectKind = SkillEffect.Kind.Sunder;
						sIcon = "icon_0011";
					}
					break;
				case SkillProperty.Step.Valid:
					// Lowers def by 10 percent of defBase for each layer in layersOffset, or for
					// one layer when there is no sub-effect. Once unlimitedLayers passes 5 nothing
					// more is taken. The reduction does not go through mOffset.
					int unlimitedLayersSunder = unit.dUnit.beenSunder == null ? 0 : unit.dUnit.beenSunder.unlimitedLayers;
					if (unlimitedLayersSunder <= 5) {
						value = unit.dUnit.defBase * 0.1f * (unit.dUnit.beenSunder == null ? 1 : unit.dUnit.beenSunder.layersOffset);
						if (value != 0) {
							unit.dUnit.def -= value;
						}
					}
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						skillEffectKind = SkillEffect.Kind.Sunder;
						// The layer count is read before the sub-effect is changed. Defense is
						// given back only when SetSkillEffectSub reports a removal. Example:
						// defBase 400 with 3 layers gives back 120.
						int tLayers = unit.dUnit.beenSunder == null ? 0 : unit.dUnit.beenSunder.GetLayers ();
						bool removed = unit.dUnit.SetSkillEffectSub (this, SkillEffect.Kind.Sunder, false);
						if (removed) {
							mOffset = unit.dUnit.defBase * 0.1f * tLayers;
							if (mOffset != 0) {
								unit.dUnit.def += mOffset;
							}
						}
					}
					break;
				default:
					break;
				}
				break;
			
			// Hit reduction kept in layers, like Sunder, forced to roll back.
			case SkillProperty.Kind.Blinding:
				// 致盲（命中）
				switch (step) {
				case SkillProperty.Step.PreCast:
					if (hasFloatWord) {
						unit.dUnit.SetSkillEffectSub (this, SkillEffect.Kind.Blinding, true);
						rdSkillEvent.rollBack = true;
					}
					break;
				case SkillProperty.Step.PreProcess:
					if (hasFloatWord) {
						skillEffectKind = SkillEffect.Kind.Blinding;
						sIcon = "icon_0010";
					}
					break;
				case SkillProperty.Step.Valid:
					//累计五层之后不在有效
					int tLayersBlinding = unit.dUnit.beenBlinding == null ? 0 : unit.dUnit.beenBlinding.unlimitedLayers;
					if (tLayersBlinding <= 5) {
						// Takes 15 percent of the unit's rdunit.hit, not its current hit, per
						// layer in layersOffset. Example: 200 with an offset of 1 takes 30.
						// Nothing more is taken once unlimitedLayers passes 5.
						value = unit.dUnit.rdunit.hit * 0.15f * (unit.dUnit.beenBlinding == null ? 1 : unit.dUnit.beenBlinding.layersOffset);
						if (value != 0) {
							unit.dUnit.hit -= value;
						}

					}

					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						skillEffectKind = SkillEffect.Kind.Blinding;
						int tLayers = unit.dUnit.beenBlinding == null ? 0 : unit.dUnit.beenBlinding.GetLayers ();
						bool removed = unit.dUnit.SetSkillEffectSub (this, SkillEffect.Kind.Blinding, false);
						if (removed) {
							// Gives back 15 percent of rdunit.hit for each layer counted before
							// removal, and only when the sub-effect reports it was removed.
							mOffset = unit.dUnit.rdunit.hit * 0.15f * tLayers;
							if (mOffset != 0) {
								unit.dUnit.hit += mOffset;
							}

						}
					}
					break;
				default:
					break;
				}
				break;
			
			// Stores stacks per skill id on the target. The first call stores 1 stack and the
			// amount. Later calls add a stack and overwrite the amount. The Hp branch reads these
			// dictionaries on the caster to scale its damage.
			case SkillProperty.Kind.CumulativeDamage:
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					mOffset += value;
					Dictionary<int,int> tlayerDic = unit.dUnit.cumulativeDamageDic;
					Dictionary<int,float> tValueDic = unit.dUnit.cumulativeDamageValueDic;
					int tSkillID = skillEvent.skill.rdSkill.id;
					if (!tlayerDic.ContainsKey (tSkillID)) {

						tlayerDic.Add (tSkillID, 1);
						tValueDic.Add (tSkillID, value);
					} else {
						tlayerDic [tSkillID]++;
						tValueDic [tSkillID] = value;
					}
					break;
				case SkillProperty.Step.Leave:
					break;
				default:
					break;
				}
				break;
			// Adds to the extra common-skill use count and shows the number. Nothing is removed at
			// Leave.
			case SkillProperty.Kind.AdditonAttackCount:
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					mOffset += value;
					unit.dUnit.additionalCommonSkillUseTime += (int)value;
					unit.mUnit.ShowFloatWord (value + Lang.inst ().Get (2, 909), true, 4258267391u, 3671982335u, 1060378367u);
					break;
				case SkillProperty.Step.Leave:
					break;
				default:
					break;
				}
				break;
			// Each of these four adds the signed amount, truncated to int, to a unit modifier and
			// takes mOffset off at Leave with rollBack.
			case SkillProperty.Kind.AdditionDamageRateToWhichInException:
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.additionDamageRateToWhichInException += (int)value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.additionDamageRateToWhichInException -= (int)mOffset;
					}
					break;
				default:
					break;
				}
				break;
			// Init reads the caster's copy of this modifier when scaling debuff durations, so a
			// change affects properties created afterwards, not ones already running.
			case SkillProperty.Kind.AdditionTimeRateToTargetException:
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.additionTimeRateToTargetException += (int)value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {

						unit.dUnit.additionTimeRateToTargetException -= (int)mOffset;
					}
					break;
				default:
					break;
				}
				break;
			// Init adds the target's copy of this bonus to later timed buffs. Buffs already
			// running keep their duration.
			case SkillProperty.Kind.AdditionTimeValueToSelfBuff:
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.additionTimeValueToSelfBuff += (int)value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						
						unit.dUnit.additionTimeValueToSelfBuff -= (int)mOffset;
					}
					break;
				default:
					break;
				}
				break;
			case SkillProperty.Kind.AdditionDamageRateToSameElement:
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.additionDamageRateToSameElement += (int)value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						
						unit.dUnit.additionDamageRateToSameElement -= (int)mOffset;
					}
					break;
				default:
					break;
				}
				break;
			case SkillProperty.Kind.AdditionDamageRateToTargetException:
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.additionDamageRateToTargetException += (int)value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						
						unit.dUnit.additionDamageRateToTargetException -= (int)mOffset;
					}
					break;
				default:
					break;
				}
				break;

			// The five resistances below feed ChkEnter's status rolls. Example: a +20 resistance
			// turns a 60 percent freeze chance into 40.
			case SkillProperty.Kind.ResistanceFrozenate:
				// 抗冻度
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.resistanceFrozenRate += (int)value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.resistanceFrozenRate -= (int)mOffset;
					}
					break;
				default:
					break;
				}
				break;
			
			case SkillProperty.Kind.ResistanceBurnRate:
				// 抗灼烧度
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.resistanceBurnRate += (int)value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.resistanceBurnRate -= (int)mOffset;
					}
					break;
				default:
					break;
				}
				break;
			
			case SkillProperty.Kind.ResistanceSunderRate:
				// 抗破甲
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.resistanceSunderRate += (int)value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.resistanceSunderRate -= (int)mOffset;
					}
					break;
				default:
					break;
				}
				break;
			
			case SkillProperty.Kind.ResistanceBlindingRate:
				// 抗致盲
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.resistanceBlindingRate += (int)value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.resistanceBlindingRate -= (int)mOffset;
					}
					break;
				default:
					break;
				}
				break;
			
			case SkillProperty.Kind.ResistanceDizzRate:
				// 抗眩晕
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.resistanceDizzRate += (int)value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.resistanceDizzRate -= (int)mOffset;
					}
					break;
				default:
					break;
				}
				break;
			// Each of the five AttackX kinds below adds this instance to a list on the target
			// during Valid and takes it out at Leave with rollBack. The list's entries carry this
			// property's data.
			case SkillProperty.Kind.AttackFrozenate:
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					unit.dUnit.attackFronzeRatePropList.Add (this);
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.attackFronzeRatePropList.Remove (this);
					}
					break;
				default:
					break;
				}
				break;
			
			case SkillProperty.Kind.AttackBurnRate:
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					unit.dUnit.attackBurnRatePropList.Add (this);
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.attackBurnRatePropList.Remove (this);
					}
					break;
				default:
					break;
				}
				break;
			
			case SkillProperty.Kind.AttackSunderRate:
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					unit.dUnit.attackSunderPropList.Add (this);
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.attackSunderPropList.Remove (this);
					}
					break;
				default:
					break;
				}
				break;
			
			case SkillProperty.Kind.AttackBlindingRate:
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					unit.dUnit.attackBlindPropList.Add (this);
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.attackBlindPropList.Remove (this);
					}
					break;
				default:
					break;
				}
				break;
			
			case SkillProperty.Kind.AttackDizzRate:
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					unit.dUnit.attackDizzPropList.Add (this);
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.attackDizzPropList.Remove (this);
					}
					break;
				default:
					break;
				}
				break;
				
			// Integer change to crit resistance, undone at Leave with rollBack.
			case SkillProperty.Kind.ResistanceCrit:
				// 暴击抵抗率
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.resistanceCrit += (int)value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.resistanceCrit -= (int)mOffset;
					}
					break;
				default:
					break;
				}
				break;
			
			// Signed change to the side's power limit, truncated to int, undone with the negated
			// sum at Leave.
			case SkillProperty.Kind.CampPowerLimitedValue:
				// 灵力上限值
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					if (rdSkillEvent.addValue) {
						unit.mUnit.ShowFloatWord (Lang.inst ().Get (2, 910) + "+" + value, true, 2935947519u, 7035903u, 3159039u);
					} else {
						unit.mUnit.ShowFloatWord (Lang.inst ().Get (2, 910) + "-" + value, true, 2935947519u, 7035903u, 3159039u);
					}
					unit.policyCenter.policyCard.UpdatePowerLimited ((int)value);
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.policyCenter.policyCard.UpdatePowerLimited (-(int)mOffset);
					}
					break;
				default:
					break;
				}
				break;
			
			// Counter for exception immunity, one per application, removed at Leave with rollBack.
			case SkillProperty.Kind.IgnoreException:
				// 免疫异常状态BUFF/DEBUFF
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = 1;
					mOffset += value;
					unit.dUnit.ignoreExceptionPoint += (int)value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.ignoreExceptionPoint -= (int)mOffset;
					}
					break;
				default:
					break;
				}
				break;
				
			// Integer damage-rate modifier, signed by addValue, undone at Leave with rollBack.
			case SkillProperty.Kind.AdditionDamageRate:
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.additionDamageRate += (int)value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.additionDamageRate -= (int)mOffset;
					}
					break;
				default:
					break;
				}
				break;
			
			// Flat damage modifier, stored the same way as AdditionDamageRate.
			case SkillProperty.Kind.AdditionDamageValue:
				switch (step) {
				case SkillProperty.Step.PreCast:
					break;
				case SkillProperty.Step.PreProcess:
					break;
				case SkillProperty.Step.Valid:
					value = this.value;
					value *= rdSkillEvent.addValue ? 1 : -1;
					mOffset += value;
					unit.dUnit.additionDamageValue += (int)value;
					break;
				case SkillProperty.Step.Leave:
					if (rdSkillEvent.rollBack) {
						unit.dUnit.additionDamageValue -= (int)mOffset;
					}
					break;
				default:
					break;
				}
				break;

			// Kinds with no case, such as BaseDamage or HpLeft, which serve as rate bases, end
			// here with a warning and change nothing.
			default:
				UtilG.LogWarning ("SkillEvent Enter 无效的属性 rdSkillEvent.property = " + rdSkillEvent.property);
				break;

			}
			// Shows or removes what the kind branch chose. PreCast and PreProcess add the icon at
			// full progress and show the float word. Camp-power kinds use their own colour
			// arguments.
			switch(step) {
			case SkillProperty.Step.PreCast:
			case SkillProperty.Step.PreProcess:
				if (!string.IsNullOrEmpty (sIcon)) {
					unit.mUnit.UpdateSkillPropertyIcon (this, MUnit.Icon.State.Add, 1, sIcon, skillEffectKind);
				}
				if (!string.IsNullOrEmpty (sFloatWord)) {
					if (
						rdSkillEvent.property == SkillProperty.Kind.CampPowerLimitedValue
						   || rdSkillEvent.property == SkillProperty.Kind.CampPowerSpeed
						||	rdSkillEvent.property == SkillProperty.Kind.CampPowerValue) {
						unit.mUnit.ShowFloatWord (sFloatWord, true, 2935947519u, 7035903u, 3159039u);
					} else {
						unit.mUnit.ShowFloatWord (sFloatWord, true, 4258267391u, 3671982335u, 1060378367u);
					}
				}
				break;
			case SkillProperty.Step.Valid:
				// ShareDamage allies get the share icon again after each Valid call.
				if (rdSkillEvent.property == SkillProperty.Kind.ShareDamage) {
					if (mSharedDamageList != null) {
						foreach (Unit tUnit in mSharedDamageList) {
							tUnit.mUnit.UpdateSkillPropertyIcon (this, MUnit.Icon.State.Add, 1, "icon_0031", skillEffectKind);
						}
					}
				}
				break;
			case SkillProperty.Step.Leave:
				if (rdSkillEvent.property == SkillProperty.Kind.CurseDeath) {
					
				} else {
					// Reads the event's unadjusted timeTotal, not the adjusted field, to decide
					// whether an icon was placed that now needs removing.
					if (skillEvent.timeTotal > 0) {
						unit.mUnit.UpdateSkillPropertyIcon (this, MUnit.Icon.State.Remove, 1, string.Empty, skillEffectKind);
					}
				}
				// Removes the mirrored icon from every sharing ally except the target itself.
				if (mSharedDamageList != null) {
					foreach (Unit tUnit in mSharedDamageList) {
						if (tUnit == unit) {
							continue;
						}
						tUnit.mUnit.UpdateSkillPropertyIcon (this, MUnit.Icon.State.Remove, 1, string.Empty, skillEffectKind);
					}
				}
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Reports whether the configured disposal condition now holds. Conditions not listed
		/// return false. Example: HpNotLessThanXXX with 600 of 1000 health gives 60, which meets a
		/// leaveValue of 50.
		/// </summary>
		public bool ChkLeave ()
		{
			bool valid = false;
			switch (rdSkillEvent.conditionDispose) {
			case RDSkillEvent.ConditionDispose.HpNotLessThanXXX:
				if (100 * unit.dUnit.hpLeft / unit.dUnit.hpBase >= leaveValue) {
					valid = true;
				} else {
					valid = false;
				}
				break;
			case RDSkillEvent.ConditionDispose.NotEffectedByException:
				if (!unit.dUnit.ChkEffectedBySkillProperty ()) {
					valid = true;
				} else {
					valid = false;
				}
				break;
			case RDSkillEvent.ConditionDispose.NotShieldExist:
				if (unit.dUnit.hpShield <= 0) {
					valid = true;
				} else {
					valid = false;
				}
				break;
			case RDSkillEvent.ConditionDispose.NotUnitCountLessThanXXX:
				int tLeftCnt = 0;
				// Same live-unit count as ChkEnter's UnitCountLessThanXXX, on the target's own
				// side.
				List<Unit> unitList = unit.policyCenter.unitList;
				foreach (Unit thePolicy in unitList) {
					if ((thePolicy != null) && thePolicy.aUnit.ChkAlive ()) {
						tLeftCnt++;
					}
				}
				UtilG.LogError ("NotUnitCountLessThanXXX 我方不少于XXX人 tLeftCnt = " + tLeftCnt + ", skillEvent.enterValue = " + skillEvent.enterValue);
				if (tLeftCnt >= skillEvent.enterValue) {
					valid = true;
				} else {
					valid = false;
				}
				break;
			}
			return valid;
		}

		/// <summary>
		/// Runs the Leave step once. Clearing active first makes repeated calls do nothing,
		/// including calls from Update.
		/// </summary>
		public void Leave ()
		{
			if (!active) {
				return;
			}
			active = false;
			Valid (SkillProperty.Step.Leave);
		}

		/// <summary>
		/// Adds the same time to both the total and the remaining time, so the icon ratio changes
		/// too. Example: total 10 with 2 left, extended by 10, becomes 20 with 12 left.
		/// </summary>
		public void ExtendTime (float _time)
		{
			timeTotal += _time;
			timeLeft += _time;
		}
	}

}
