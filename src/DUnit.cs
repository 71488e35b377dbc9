/*
 * Holds one combat unit's numeric state (HP, attack, defence, hit, dodge, crit and resistance
 * rates, stacking counters, shields) and resolves damage and healing between units. Init copies
 * the base stats from rdunit. InitSkill and ResetSkillLib build the skill lists, and Update is
 * called with the elapsed time to tick the timed skill properties attached to the unit. Attacks go
 * through the static ProcessDamage, which rolls hit and crit, applies the modifier chain, routes
 * damage through sharing and shields, writes hpLeft, and then triggers vampire, reflect, curse and
 * passive-skill hooks. Healing follows a similar path in ProcessCure. The setters of hpLeft,
 * hpShield and the control counters push changes to mUnit visuals and raise skill conditions
 * through aUnit, so these values should be written through the properties.
 */
namespace mivitia.VeldeTor {
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class DUnit {
		/// <summary>
		/// Scene unit this data belongs to. The hpLeft setter uses its state machine and message
		/// manager to send the death message, and it is the key stored in other units'
		/// damage-sharing dictionaries.
		/// </summary>
		public Unit unit;
		/// <summary>
		/// Used for alive checks and to raise or dispose skill conditions. The hpLeft and hpShield
		/// setters and the damage path call it, so it must be assigned before HP, shields or timed
		/// properties change.
		/// </summary>
		public AUnit aUnit;
		/// <summary>
		/// Receives the visual side effects: floating text, blood bar updates, effect particles,
		/// and the on/off states toggled when the counters below cross zero.
		/// </summary>
		public MUnit mUnit;
		public DCamp.CampEnum campEnum;
		/// <summary>
		/// Static unit data read by Init and InitSkill. ProcessDamage and ProcessCure also use its
		/// hp as the upper clamp for hpLeft, and its element for matchups and heal particles.
		/// </summary>
		public RDUnit rdunit;
		public bool fromFriend = false;
		public UnitBox unitBox;							//单位的工具包

		/// <summary>
		/// Default range for non-boss units. Init multiplies it for bosses.
		/// </summary>
		public float contactRange = 1.5f;

		public Dictionary<int, int> cumulativeDamageDic = new Dictionary<int, int>();
		public Dictionary<int, float> cumulativeDamageValueDic = new Dictionary<int, float>();



		/// <summary>
		/// Only constructs the instance. The references above and rdunit still have to be assigned
		/// before Init and InitSkill are called.
		/// </summary>
		public static T Create<T>() where T : DUnit, new()
		{
			T dUnit = new T();
			return dUnit;
		}



		#region 属性
		private float mHpBase = 0;							//可能会用到的血量基数额,目前主要是用于怪物Boss的血量表现

		public float hpBase {
			get { return mHpBase; }
			set { mHpBase = value; }
		}




		private float mHpLeft = 0;							//存活的hp值		

		/// <summary>
		/// The setter ignores writes equal to the current value and any write while aUnit reports
		/// the unit dead, so a dead unit cannot be healed or damaged through this property.
		/// </summary>
		public float hpLeft {
			get { return mHpLeft; }
			set { 
				if(mHpLeft != value){ 
					if(aUnit.ChkAlive())
					{
						// The HpByAdded condition fires before the new value is stored, so
						// handlers reading hpLeft still see the old HP.
						if(aUnit != null && value > mHpLeft)
						{
							aUnit.CastPassivityAndLeaderSkill(RDSkillEvent.ConditionValid.HpByAdded, null);
						}
							
						mHpLeft = value;



						if(aUnit != null)
						{
							// These run after the store so they see the new HP. The
							// HpNotLessThanXXX dispose call lets conditional skill properties drop
							// when HP climbs back up.
							aUnit.CastPassivityAndLeaderSkill(RDSkillEvent.ConditionValid.HpChanged, null);
							aUnit.CastPassivityAndLeaderSkill(RDSkillEvent.ConditionValid.HpLowerThanXXX, null);
							aUnit.LeftSkillPropertyOfInUsing(RDSkillEvent.ConditionDispose.HpNotLessThanXXX);
						}


						// The state check keeps a second Death message from being sent while the
						// unit is already in its death state, for example after several hits land
						// in one tick.
						if(mHpLeft <= 0 && unit.stateMachine.currentState.stateEnum != StateEnum.STA_DEATH){
							unit.messageMgr.Create(MessageEnum.Death).Send();
						}
					}
				}
			}
		}







		private float mAtkBase = 0;							//攻击力基数

		public float atkBase {
			get { return mAtkBase; }
			set { mAtkBase = value; }
		}

		private float mAtk = 0;								//攻击值

		public float atk {
			get { return mAtk; }
			set { mAtk = value; }
		}




		private float mDefBase = 0;							//防御力基数

		public float defBase {
			get { return mDefBase; }
			set { mDefBase = value; }
		}

		private float mDef = 0;								//防御值

		public float def {
			get { return mDef; }
			set { mDef = value; }
		}

		private float mAtkSpdOffset = 0;					//攻速偏移值

		public float atkSpdOffset {
			get { return mAtkSpdOffset; }
			set { mAtkSpdOffset = value; }
		}

		/// <summary>
		/// Seconds between skill uses. rdunit.atkSpeed is in milliseconds, and atkSpdOffset is a
		/// percentage speed-up. Example: atkSpeed 1500 with offset 50 gives 1.5 / 1.5 = 1.0 s. The
		/// result is clamped to [0.2, 8]. Writes are discarded.
		/// </summary>
		public float skillInterval
		{
			get{
				float attackSpeedSec = unit.dUnit.rdunit.atkSpeed / 1000.0f;
				float atkSpd = (1.0f + atkSpdOffset/100.0f);
				float skillInterval = 0;
				
				// An offset of -100 or lower would make the divisor zero or negative, so the
				// slowest interval of 8 s is used instead.
				if(atkSpd <= 0)
				{
					skillInterval = 8f;
				}
				else
				{
					skillInterval = Mathf.Min(8f, attackSpeedSec / atkSpd);
					skillInterval = Mathf.Max(0.2f, skillInterval);
				}
				
				return skillInterval;
			}

			set{}
		}
		#endregion 



		//计算基本伤害
		public static float CalculateBaseDamage(Unit _atker, Unit _target)
		{
			DUnit dAtk = _atker.dUnit;

			float atk = dAtk.atk;					//攻击者
			float def = 0;							//受击者
			

			// Any positive armour-ignore counter on the attacker treats the target's defence as 0,
			// which makes the result exactly 2 × atk.
			if (dAtk.ignoreDefPoint > 0)
			{
				def = 0;
			}
			else
			{
				def = _target.dUnit.def;
			}

			float tmpBase = atk - def;
			float tmpBase2 = atk + def;

			// Only reachable when atk and def cancel out (both 0, or opposite signs). Using 1
			// avoids a division by zero.
			if (tmpBase2 == 0)
			{
				tmpBase2 = 1;
			}
			
			// baseDamage = atk × (1 + (atk − def) / (atk + def)). Example: atk 100, def 50 gives
			// 100 + 100 × 50 / 150 ≈ 133.3. Equal atk and def gives exactly atk, and a defence
			// much larger than atk pushes the result toward 0.
			float baseDamage = atk + atk * tmpBase / tmpBase2;
			
			return baseDamage;
		}



		#region buff部分
		private float mCrit = 0;							//暴击率			

		public float crit {
			get { return mCrit; }
			set { mCrit = value; }
		}

		private float mResistanceCrit = 0;					//暴击抵抗

		public float resistanceCrit {
			get { return mResistanceCrit; }
			set { mResistanceCrit = value; }
		}
		
		
		
		
		
		private float mCritBase = 0;						//暴击率基数

		public float critBase {
			get { return mCritBase; }
			set { mCritBase = value; }
		}




		private float mCritDamageRateBase = 0;				//暴击效果基本值

		public float critDamageRateBase {
			get { return mCritDamageRateBase; }
			set { mCritDamageRateBase = value; }
		}

		private float mCritDamageRate = 50f;	//暴击伤害/暴击效果(暴击时,伤害会按该数值体验) 默认为50%,即暴击时,伤害为原来的1.5倍

		public float critDamageRate {
			get { return mCritDamageRate; }
			set { mCritDamageRate = value; }
		}




		private float mHitBase = 0;							//命中率基数

		public float hitBase {
			get { return mHitBase; }
			set { mHitBase = value; }
		}

		private float mHit = 0;								//命中率

		public float hit {
			get { return mHit; }
			set { mHit = value; }
		}




		private float mDodgeBase = 0;						//闪避率基数

		public float dodgeBase {
			get { return mDodgeBase; }
			set { mDodgeBase = value; }
		}

		private float mDodge = 0;							//闪避率

		public float dodge {
			get { return mDodge; }
			set { mDodge = value; }
		}




		private float mAdditonDamageRate = 0;				//加成百分比 值将会是 100 or -100

		public float additionDamageRate {
			get { return mAdditonDamageRate; }
			set { mAdditonDamageRate = value; }
		}






		private float mAdditonDamageValue = 0;				//受到的附加伤害值 值(+-)将会是 50 or -50

		public float additionDamageValue {
			get { return mAdditonDamageValue; }
			set { mAdditonDamageValue = value; }
		}




		
		private float mAdditionInjuryRate = 0;				//追加伤害率 参考(加成百分比)

		public float additionInjuryRate {
			get { return mAdditionInjuryRate; }
			set { mAdditionInjuryRate = value; }
		}




		
		private float mAdditionInjuryValue = 0;				//追加伤害值 参考(受到的附加伤害值) 有可能为 - 伤害

		public float additionInjuryValue {
			get { return mAdditionInjuryValue; }
			set { mAdditionInjuryValue = value; }
		}
		




		private float mAgainstInjuryRate = 0;				//反伤率,受到伤害时,会对攻击者造成伤害(反伤率*实际伤害)

		public float againstInjuryRate {
			get { return mAgainstInjuryRate; }
			set { mAgainstInjuryRate = value; }
		}




		private float mAgainstInjuryValue = 0;				//反伤值,受到伤害时,会对攻击者造成伤害(反伤值)

		public float againstInjuryValue {
			get { return mAgainstInjuryValue; }
			// Clamped at 0, so a negative write cannot turn reflection into healing. The same
			// holds for againstInjuryRateByTargHPBase below.
			set { mAgainstInjuryValue = Mathf.Max(0, value); }
		}




		private float mAgainstInjuryRateByTargHPBase = 0;				//反伤率,受到伤害时,会对攻击者造成伤害(反伤率*攻击者血量基数)

		public float againstInjuryRateByTargHPBase {
			get { return mAgainstInjuryRateByTargHPBase; }
			set { mAgainstInjuryRateByTargHPBase = Mathf.Max(0, value); }
		}



		
		private float mBeenCuredRate = 0;					//受到的治疗率(治疗率)

		public float beenCuredRate {
			get { return mBeenCuredRate; }
			set { mBeenCuredRate = value; }
		}




		
		private float mAdditonAttackRate = 0;				//攻击加成

		public float additonAttackRate {
			get { return mAdditonAttackRate; }
			set { mAdditonAttackRate = value;
			}
		}



		
		private float mVampireRate = 0;						//造成伤害转化的吸血

		public float vampireRate {
			get { return mVampireRate; }
			set { mVampireRate = value; }
		}




		
		private float mResistanceBadRate = 0;				//异常状态抵抗

		public float resistanceBadRate {
			get { return mResistanceBadRate; }
			set { mResistanceBadRate = value; }
		}


		private float mResistanceFrozenRate = 0;			//冰冻抵抗

		public float resistanceFrozenRate {
			get { return mResistanceFrozenRate; }
			set { mResistanceFrozenRate = value; }
		}




		private float mResistanceBurnRate = 0;				//灼烧

		public float resistanceBurnRate {
			get { return mResistanceBurnRate; }
			set { mResistanceBurnRate = value; }
		}




		private float mResistanceSunderRate = 0;			//破甲	

		public float resistanceSunderRate {
			get { return mResistanceSunderRate; }
			set { mResistanceSunderRate = value; }
		}




		private float mResistanceBlindingRate = 0;			//致盲	

		public float resistanceBlindingRate {
			get { return mResistanceBlindingRate; }
			set { mResistanceBlindingRate = value; }
		}




		private float mResistanceDizzRate = 0;				//石化,眩晕晕厥	

		public float resistanceDizzRate {
			get { return mResistanceDizzRate; }
			set { mResistanceDizzRate = value; }
		}




		private int mBeenSilencedPoint = 0;					//被沉默的计数器

		/// <summary>
		/// Stacking counter. Several sources can add and remove their own count. The setter only
		/// logs and stores, with no clamping and no visual toggle.
		/// </summary>
		public int beenSilencedPoint {
			get { return mBeenSilencedPoint; }
			set {
				UtilG.Log(unit.name + "被控制类:被沉默(计数器) 原来数值为:" + mBeenSilencedPoint + ", 现在数值为 = " + value);
				mBeenSilencedPoint = value; 
			}
		}



		private int mBeenFrozenPoint = 0;					//被冰冻的计数器

		public int beenFrozenPoint {
			get { return mBeenFrozenPoint; }
			set {

				// Writes are clamped at 0. The frozen visual only changes when the counter crosses
				// zero: 0→1 turns it on, 1→2 and 2→1 do nothing, and 1→0 turns it off. This lets
				// overlapping freezes end independently.
				int tNew = Mathf.Max(0, value);
				int tOld = mBeenFrozenPoint;

				mBeenFrozenPoint = Mathf.Max(0, tNew);

				UtilG.Log("tNew = " + tNew + ", tOld = " + tOld + ", mBeenFrozenPoint = " + mBeenFrozenPoint + ", value = " + value);

				if (tOld > 0 && tNew == 0)
				{
					mUnit.SetEffectFrozen(false);
				}
				else if (tOld == 0 && tNew > 0)
				{
					mUnit.SetEffectFrozen(true);
				}
			}
		}



		private int mBeenVertigoPoint = 0;					//被眩晕的计数器

		public int beenVertigoPoint {
			get { return mBeenVertigoPoint; }
			set {
				UtilG.Log(unit.name + ": 被控制类:被眩晕(计数器) 原来数值为:" + mBeenVertigoPoint + ", 现在数值为 = " + value);
				mBeenVertigoPoint = value; 
			}
		}




		/// <summary>
		/// Slots for stacking effects, filled and cleared only by SetSkillEffectSub. Null means the
		/// effect is absent.
		/// </summary>
		public SkillEffect beenBurned = null;				//叠加型状态

		public SkillEffect beenSunder = null;				//叠加型状态

		public SkillEffect beenBlinding = null;				//叠加型状态

		private int mIgnoreDefPoint = 0;					//无视护甲的计数器

		/// <summary>
		/// Read by CalculateBaseDamage on the attacker. Any value above 0 zeroes the target's
		/// defence.
		/// </summary>
		public int ignoreDefPoint {
			get { return mIgnoreDefPoint; }
			set { mIgnoreDefPoint = value; }
		}




		private int mIgnoreDamagePoint = 0;					//无敌计数器

		/// <summary>
		/// While positive, UseShield cancels all incoming damage before the HP shield is touched.
		/// Zero crossings toggle the visual, the same way as beenFrozenPoint.
		/// </summary>
		public int ignoreDamagePoint {
			get { return mIgnoreDamagePoint; }
			set { 
				int tNew = Mathf.Max(0, value);
				int tOld = mIgnoreDamagePoint;

				mIgnoreDamagePoint = Mathf.Max(0, tNew);

				if (tOld > 0 && tNew == 0)
				{
					mUnit.SetIgnoreDamage(false);
				}
				else if (tOld == 0 && tNew > 0)
				{
					mUnit.SetIgnoreDamage(true);
				}
			}
		}




		private int mIgnoreExceptionPoint = 0;					//免疫异常状态的计数器

		public int ignoreExceptionPoint {
			get { return mIgnoreExceptionPoint; }
			set { mIgnoreExceptionPoint = value; }
		}




		private int mIgnoreDodgePoint = 0;					//无视闪避几率

		/// <summary>
		/// While positive, CaculateHit returns true without rolling, so the target's dodge is
		/// ignored.
		/// </summary>
		public int ignoreDodgePoint {
			get { return mIgnoreDodgePoint; }
			set { mIgnoreDodgePoint = value; }
		}




		private int mSureCritPoint = 0;						//必定暴击次数

		/// <summary>
		/// Consumed one per critical hit in ProcessDamage and clamped at 0.
		/// </summary>
		public int sureCritPoint {
			get { return mSureCritPoint; }
			set { mSureCritPoint = Mathf.Max(0, value); }
		}



		private float mHpShield = 0;						//护盾值

		/// <summary>
		/// Absorbs damage in UseShield. Gaining a shield from 0 raises the ShieldExist condition.
		/// Depleting it to 0 disposes the skill properties that need a shield to exist. Negative
		/// writes become 0.
		/// </summary>
		public float hpShield {
			get { return mHpShield; }
			set { 
				float tNew = Mathf.Max(0.0f, value);
				float tOld = mHpShield;
				
				mHpShield = Mathf.Max(0, tNew);

				if (tOld > 0 && tNew <= 0)
				{
					mUnit.SetHpShield(false);

					aUnit.LeftSkillPropertyOfInUsing(RDSkillEvent.ConditionDispose.NotShieldExist);
				}
				else if (tOld <= 0 && tNew > 0)
				{
					mUnit.SetHpShield(true);

					aUnit.CastPassivityAndLeaderSkill(RDSkillEvent.ConditionValid.ShieldExist, null);
				}
			}
		}



		private int mSingleDamageShieldPoint = 0;			//单次伤害护盾计数器

		/// <summary>
		/// While positive, ProcessDamage caps each hit at a limit derived from
		/// singleDamageShieldOwner. Zero crossings toggle the visual. ProcessDamage does not
		/// decrement this counter.
		/// </summary>
		public int singleDamageShiledPoint {
			get { return mSingleDamageShieldPoint; }
			set { 
				int tNew = Mathf.Max(0, value);
				int tOld = mSingleDamageShieldPoint;

				mSingleDamageShieldPoint = Mathf.Max(0, tNew);

				if (tOld > 0 && tNew == 0)
				{
					mUnit.SetSingleDamageShield(false);
				}
				else if (tOld == 0 && tNew > 0)
				{
					mUnit.SetSingleDamageShield(true);
				}
			}
		}



		/// <summary>
		/// Skill property whose value sets the per-hit cap. If it is null while the counter is
		/// positive, ProcessDamage logs a warning and applies no cap.
		/// </summary>
		private SkillProperty mSingleDamageShieldOwner = null;							//单次伤害护盾对应的技能

		public SkillProperty singleDamageShieldOwner {
			get { return mSingleDamageShieldOwner; }
			set { mSingleDamageShieldOwner = value; }
		}

		private int mAdditionAtkTarget = 0;					// 额外增加的攻击目标个数

		public int additionAtkTarget
		{
			get{return mAdditionAtkTarget;}
			set{ mAdditionAtkTarget = value; 
			}
		}


		public int nextAtkAdditionCount = 0;
		public float nextAtkAdditionDamageRate = 0;

		/// <summary>
		/// The getter always returns 0, so the value written is treated as a delta. For example,
		/// `additionalCommonSkillUseTime += 3` writes 3, which adds 3 to canUseTimes of the first
		/// Common skill in skillList. If there is no Common skill, nothing happens.
		/// </summary>
		public int additionalCommonSkillUseTime {
			get { return 0; }
			set { 
				Skill sp = null;
				foreach(Skill s in skillList)
				{
					if(s.rdSkill.kind == RDSkill.Kind.Common)
					{
						sp = s;
						break;
					}
				}
				if (sp != null)
					sp.canUseTimes += value;
			}
		}

		public SkillCurse skillCurseCrit = null;
		public SkillCurse skillCurseDeath = null;
		public SkillCurse skillCurseDamage = null;
		
		public SkillCurse commonSkillAdditionalDamage = null;
		public SkillCurse commonSkillCurseUseTime = null;
		
		/// <summary>
		/// Keyed by units that take a share of this unit's damage, with the percentage each one
		/// takes. UseBeenSharedDamage reads it.
		/// </summary>
		private Dictionary<Unit, float> mBeenSharedDic = new Dictionary<Unit, float>();//受到的来自各类伤害分担的伤害
		/// <summary>
		/// Mirror of beenSharedDic on the sharing side: the units this unit takes damage for, with
		/// the same percentage.
		/// </summary>
		public Dictionary<Unit, float> sharingList = new Dictionary<Unit, float>();

		public Dictionary<Unit, float> beenSharedDic {
			get { return mBeenSharedDic; }
			set { mBeenSharedDic = value; }
		}

		
		/// <summary>
		/// Each curse kind has a single slot. Activating creates the curse, or rebinds the existing
		/// one to the new skill property. Deactivating clears the slot only if the caller's
		/// property still owns it, so a stale deactivation from a replaced property cannot remove
		/// the newer curse.
		/// </summary>
		public void SetCurse(SkillCurse.Kind _kind, SkillProperty _skillProperty, bool _active)
		{
			switch (_kind)
			{
			case SkillCurse.Kind.Crit:
			
				if (_active)
				{
					if (skillCurseCrit == null)
					{
						skillCurseCrit = SkillCurse.Create(_kind, _skillProperty, unit);
					}
					else
					{
						skillCurseCrit.skillProperty = _skillProperty;
					}
				}
				else
				{
					if (skillCurseCrit != null && skillCurseCrit.skillProperty == _skillProperty)
					{
						skillCurseCrit = null;
					}
				}
			
				break;
				
			case SkillCurse.Kind.Death:
		
				if (_active)
				{
					if (skillCurseDeath == null)
					{
						skillCurseDeath = SkillCurse.Create(_kind, _skillProperty, unit);
					}
					else
					{
						skillCurseDeath.skillProperty = _skillProperty;
					}
				}
				else
				{
					if (skillCurseDeath != null && skillCurseDeath.skillProperty == _skillProperty)
					{
						skillCurseDeath = null;
					}
				}

				break;
			
			case SkillCurse.Kind.Damaged:
		
				if (_active)
				{
					if (skillCurseDamage == null)
					{
						skillCurseDamage = SkillCurse.Create(_kind, _skillProperty, unit);
					}
					else
					{
						skillCurseDamage.skillProperty = _skillProperty;
					}
				}
				else
				{
					if (skillCurseDamage != null && skillCurseDamage.skillProperty == _skillProperty)
					{
						skillCurseDamage = null;
					}
				}
				
				break;
				
			case SkillCurse.Kind.CommonSkillAdditional:
		
				if (_active)
				{
					if (commonSkillAdditionalDamage == null)
					{
						commonSkillAdditionalDamage = SkillCurse.Create(_kind, _skillProperty, unit);
					}
					else
					{
						commonSkillAdditionalDamage.skillProperty = _skillProperty;
					}
				}
				else
				{
					if (commonSkillAdditionalDamage != null && commonSkillAdditionalDamage.skillProperty == _skillProperty)
					{
						commonSkillAdditionalDamage = null;
					}
				}
				
				break;
				
			case SkillCurse.Kind.CommonSkillUseTime:
		
				if (_active)
				{
					if (commonSkillCurseUseTime == null)
					{
						commonSkillCurseUseTime = SkillCurse.Create(_kind, _skillProperty, unit);
					}
					else
					{
						commonSkillCurseUseTime.skillProperty = _skillProperty;
					}
				}
				else
				{
					if (commonSkillCurseUseTime != null && commonSkillCurseUseTime.skillProperty == _skillProperty)
					{
						commonSkillCurseUseTime = null;
					}
				}
				
				break;
				
			default : break;
			}
		}

		/// <summary>
		/// Moves up to _count active Buff-kind properties from the skill's targets onto this unit.
		/// Each stolen property leaves its holder, and a new property built from the same skill
		/// event enters on this unit.
		/// </summary>
		public void StealBuff(SkillProperty _skillProperty, int _count) {
			if (_count <= 0)
			{
				return;
			}
			
			// Targets are taken from the stealing skill's own sub-skill, not passed in.
			List<Unit> targs = _skillProperty.skillEvent.skill.sub.GetTargets(false);

			if (targs.Count == 0)
			{
				return;
			}

			List<SkillProperty> buffs = new List<SkillProperty>();
			
			foreach (Unit targ in targs)
			{
				// Targets are scanned in list order, and each target's buffs in the order they
				// were attached. The outer break stops the scan once _count buffs have been
				// collected.
				foreach (SkillProperty sp in targ.dUnit.timedSkillPropertyList)
				{
					if (sp.active &&
					    sp.rdSkillEvent.kindBuff == RDSkillEvent.KindBuff.Buff)
					{
						buffs.Add(sp);
						_count--;
						
						if (_count <= 0)
						{
							break;
						}
					}
				}
				
				if (_count <= 0)
				{
					break;
				}
			}
			
			foreach (SkillProperty sp in buffs)
			{
				// Leave runs on the original holder first, so the buff's effect is removed from
				// the target before the copy is applied here.
				sp.Leave();

				mUnit.ShowFloatWord(Lang.inst().Get(2, 911), true, 4258267391u, 3671982335u, 1060378367u, false);
				
				SkillEvent se = SkillEvent.Create(sp.skillEvent.skill, (RDSkillEvent)UtilG.Clone(sp.skillEvent.rdSkillEvent));
				se.unit = null;
				// The new property is bound to this unit, and Enter applies its effect to this
				// unit.
				SkillProperty spNew = SkillProperty.Create(sp.skillEvent, unit);
				spNew.Enter();
			}
		}

		//驱散buff
		public void ProcessDisperse(RDSkillEvent.KindBuff _kind, int _count)
		{
			// Walks the timed list in order and calls Leave on active properties of the requested
			// buff kind until _count of them have been removed.
			for (int i = 0; i < timedSkillPropertyList.Count; i++)
			{
				SkillProperty sp = timedSkillPropertyList[i];
				
				if (sp.active && sp.rdSkillEvent.kindBuff == _kind)
				{
					sp.Leave();
					
					_count--;
				}				
				
				if (_count <= 0)
				{
					break;
				}
			}
		}

		//处理执行状态效果,叠加属性类状态,如:灼烧
		public bool SetSkillEffectSub(SkillProperty _property, SkillEffect.Kind _kind, bool _add)
		{
			// Returns true only when a remove request clears a slot owned by _property. Add
			// requests and unknown kinds return false.
			bool success = false;
			
			switch (_kind)
			{
			case SkillEffect.Kind.Burning:
			
				if (_add)
				{
					if (beenBurned == null)
					{
						beenBurned = SkillEffect.Create(_property, _kind);
						mUnit.SetSkillEffectParticle(SkillProperty.Kind.Buring, true);
					}
					else 
					{
						// A later source stacks onto the existing effect by one layer instead of
						// replacing it, so the first property stays as owner.
						beenBurned.UpdateLayers(_property, 1);
					}
				}
				else 
				{
					// Only the owning property may clear the slot. A remove request from a
					// property that only stacked layers leaves the effect in place.
					if (beenBurned != null && beenBurned.owner == _property) 
					{
						success = true;
						
						beenBurned = null;
						mUnit.SetSkillEffectParticle(SkillProperty.Kind.Buring, false);
						UtilG.Log ("SetSkillEffectSub 叠加类 remove");
					}
					else 
					{
						success = false;
					}
				}
			
				break;

			case SkillEffect.Kind.Sunder:
			
				if (_add)
				{
					if (beenSunder == null)
					{
						beenSunder = SkillEffect.Create(_property, _kind);
						mUnit.SetSkillEffectParticle(SkillProperty.Kind.Sunder, true);
					}
					else 
					{
						beenSunder.UpdateLayers(_property, 1);
					}
				}
				else 
				{
					if (beenSunder != null && beenSunder.owner == _property) 
					{
						success = true;
						
						beenSunder = null;
						mUnit.SetSkillEffectParticle(SkillProperty.Kind.Sunder, false);
					}
					else 
					{
						success = false;
					}
				}
			
				break;

			case SkillEffect.Kind.Blinding:
			
				if (_add)
				{
					if (beenBlinding == null)
					{
						beenBlinding = SkillEffect.Create(_property, _kind);
						mUnit.SetSkillEffectParticle(SkillProperty.Kind.Blinding, true);
					}
					else 
					{
						beenBlinding.UpdateLayers(_property, 1);
					}
				}
				else 
				{
					if (beenBlinding != null && beenBlinding.owner == _property) 
					{
						success = true;
						
						beenBlinding = null;
						mUnit.SetSkillEffectParticle(SkillProperty.Kind.Blinding, false);
					}
					else 
					{
						success = false;
					}
				}
				
				break;
				
			default : break;
			}
	
			return success;
		}

		//伤害分担
		public void UpdateSharingDamage(SkillProperty _skillProperty, Unit _unit, bool _share, float _value)
		{
			// Registers this unit as taking a share of _unit's damage. The pair is written to both
			// dictionaries so UseBeenSharedDamage on _unit can find this unit. A repeated share
			// for the same unit keeps the first percentage.
			if (_share)
			{
				if (!sharingList.ContainsKey(_unit))
				{
					sharingList.Add(_unit, _value);

					// Mirror entry on the protected unit, keyed by this unit.
					if (_unit != null && !_unit.dUnit.mBeenSharedDic.ContainsKey(unit))
					{
						_unit.dUnit.mBeenSharedDic.Add(unit, _value);
					}
				}
			}
			else
			{
				if (sharingList.ContainsKey(_unit))
				{
					sharingList.Remove(_unit);
					
					if (_unit != null && _unit.dUnit.mBeenSharedDic.ContainsKey(unit))
					{
						_unit.dUnit.mBeenSharedDic.Remove(unit);
					}
				}
			}
		}
		
		//解除眩晕与冰冻
		public void FreeState()
		{
			// Calls Leave on every active Freeze or Dizziness timed property, whatever its source.
			for (int i = 0; i < timedSkillPropertyList.Count; i++)
			{
				SkillProperty sp = timedSkillPropertyList[i];
				
				if (sp.active)
				{
					switch(sp.rdSkillEvent.property)
					{
					case SkillProperty.Kind.Freeze:
					case SkillProperty.Kind.Dizziness:
						sp.Leave();
						break;
					}
				}
			}
		}

		#endregion
		#region 时间性技能属性部分
		/// <summary>
		/// Properties attached to this unit with a duration. Update ticks them and drops inactive
		/// ones.
		/// </summary>
		public List<SkillProperty> timedSkillPropertyList = new List<SkillProperty>();			//被附加的时间性效果参数

		public void AddTimedSkillProperty(SkillProperty _prop) {
			// Only properties whose event has a positive duration, or the duration value -1, are
			// tracked. Others are not added.
			if (_prop.skillEvent.timeTotal > 0 || _prop.skillEvent.timeTotal == -1)
			{
				timedSkillPropertyList.Add(_prop);

				// Only positive-duration debuffs raise EffectedByException. Properties with
				// duration -1 are tracked but do not raise it.
				if (_prop.skillEvent.timeTotal > 0 && 
				    _prop.rdSkillEvent.kindBuff == RDSkillEvent.KindBuff.Debuff &&
				    aUnit != null)
				{
					aUnit.CastPassivityAndLeaderSkill(RDSkillEvent.ConditionValid.EffectedByException, null);
				}
			}
		}


		/// <summary>
		/// Returns the first active entry with the same event id and the same originating unit, or
		/// null. The same effect from two different casters counts as different.
		/// </summary>
		public SkillProperty GetSameTimedSkillProperty(SkillProperty _prop) {
			SkillProperty target = null;

			foreach(SkillProperty sp in timedSkillPropertyList) {
				if(sp.rdSkillEvent.id == _prop.rdSkillEvent.id && sp.origUnit == _prop.origUnit && sp.active) {
					target = sp;
					break;
				}
			}

			return target;
		}

		public void RemoveTimedSkillProperty(SkillProperty _prop)
		{
			timedSkillPropertyList.Remove(_prop);

			// After removal, if no positive-duration debuff remains, the skill properties that
			// require the unit to be under a debuff are disposed.
			if (!ChkEffectedBySkillProperty() &&
					aUnit != null) 
			{
				aUnit.LeftSkillPropertyOfInUsing(RDSkillEvent.ConditionDispose.NotEffectedByException);
			}
		}

		/// <summary>
		/// Counts entries regardless of their active flag. Only positive durations and the Debuff
		/// kind count. ProcessDamage uses this check for additionDamageRateToWhichInException.
		/// </summary>
		public bool ChkEffectedBySkillProperty()
		{
			foreach (SkillProperty sp in timedSkillPropertyList)
			{
				if (sp.timeTotal > 0 && sp.rdSkillEvent.kindBuff == RDSkillEvent.KindBuff.Debuff)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Uses the same filter as ChkEffectedBySkillProperty but returns the count instead of
		/// stopping at the first match.
		/// </summary>
		public int GetExceptionCount()
		{
			int count = 0;
			
			foreach (SkillProperty sp in timedSkillPropertyList)
			{
				if (sp.timeTotal > 0 && sp.rdSkillEvent.kindBuff == RDSkillEvent.KindBuff.Debuff)
				{
					++count;
				}
			}
			
			return count;
		}

		private float mAdditionDamageRateToException = 0;    //对存在异常目标造成伤害增加的百分比，数值为，值为 30表示增加30%

		/// <summary>
		/// Applied in ProcessDamage only when the target currently has a timed debuff.
		/// </summary>
		public float additionDamageRateToWhichInException {
			get { return mAdditionDamageRateToException; }
			set { mAdditionDamageRateToException = value; }
		}

		private float mAdditionTimeRateToTargetException = 0;    //对目标的异常状态时间增加的百分比，数值为，值为 30表示增加30%

		public float additionTimeRateToTargetException {
			get { return mAdditionTimeRateToTargetException; }
			set { mAdditionTimeRateToTargetException = value; }
		}

		private float mAdditionTimeValueToSelfBuff = 0;    //自身Buff增加的时间，数值为，秒数

		public float additionTimeValueToSelfBuff {
			get { return mAdditionTimeValueToSelfBuff; }
			set { mAdditionTimeValueToSelfBuff = value; }
		}

		private float mAdditionDamageRateToSameElement = 0;    //对目标增加伤害相同属性百分比，数值为，值为 30表示增加30%

		/// <summary>
		/// Applied in ProcessDamage only when the attacker's and target's rdunit elements are
		/// equal.
		/// </summary>
		public float additionDamageRateToSameElement {
			get { return mAdditionDamageRateToSameElement; }
			set { mAdditionDamageRateToSameElement = value; }
		}

		private float mAdditionDamageRateToTargetException = 0;    //对目标增加伤害相对异常状态，数值为，值为 30表示增加30%

		/// <summary>
		/// Applied in ProcessDamage when the damaging skill property's own event is of the Debuff
		/// kind, regardless of the target's state.
		/// </summary>
		public float additionDamageRateToTargetException {
			get { return mAdditionDamageRateToTargetException; }
			set { mAdditionDamageRateToTargetException = value; }
		}
		#endregion

		#region 技能及技能效果部分
		/// <summary>
		/// Skills in use. InitSkill puts the common skill at index 0. CopySkillFromLibToUse inserts
		/// into this list, and additionalCommonSkillUseTime searches it for the first Common skill.
		/// </summary>
		public List<Skill> skillList = new List<Skill>();										//该领域所拥有的技能数据

		public List<Skill> libSkillList = new List<Skill>();									//主动技能备选技能库数据例表

		public List<Skill> passivitySkillList = new List<Skill>();							//被动技能数据例表


		/// <summary>
		/// 技能效果部分
		/// </summary>
		public List<RDUnitAnim> allUnitAnimList = new List<RDUnitAnim>();					// 所有动作列表, 用在编辑器状态下, 需要buildUnit

		public List<SkillProperty> attackFronzeRatePropList = new List<SkillProperty>();    //可以让对手冰冻的技能效果

		public List<SkillProperty> attackBurnRatePropList = new List<SkillProperty>();      //可以让对手灼烧的技能效果

		public List<SkillProperty> attackSunderPropList = new List<SkillProperty>();        //可以让对手破甲的技能效果

		public List<SkillProperty> attackBlindPropList = new List<SkillProperty>();         //可以让对手致盲的技能效果

		public List<SkillProperty> attackDizzPropList = new List<SkillProperty>();          //可以让对手石化,眩晕晕厥的技能效果

		#endregion




		//初始化
		public void Init()
		{
			mHpBase = rdunit.hp;
			// The field is assigned directly, so no HP conditions or death check fire during
			// initialisation.
			mHpLeft = hpBase;

			mAtkBase = rdunit.atk;
			mAtk = mAtkBase;

			mDefBase = rdunit.def;
			mDef = mDefBase;

			mHitBase = rdunit.hit;
			mHit = mHitBase;

			mDodgeBase = rdunit.dodge;
			mDodge = mDodgeBase;

			mCritBase = rdunit.crit;
			mCrit = mCritBase;		

			mCritDamageRateBase = rdunit.critDamageRate;
			mCritDamageRate = mCritDamageRateBase;
			
			mResistanceBadRate = rdunit.resistance;
			
			mVampireRate = rdunit.eatBlood;


			
			// Boss contact range is 1.5 × 5 = 7.5 when the mode is City, and 1.5 × 2 = 3.0
			// otherwise. The multiplication is in place, so a second Init call would scale the
			// range again.
			if (rdunit.boss)
			{
				if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.City)
				{
					contactRange = contactRange * 5;
				}
				else
				{
					contactRange = contactRange * 2;
				}

			}
		}




		/// <summary>
		/// Ticks every timed property with the elapsed time and removes those that are no longer
		/// active. When the unit is dead, each property is updated with the extra true flag.
		/// </summary>
		public void Update(float _deltaTime)
		{
			//更新 被附加的时间性效果参数
			if (timedSkillPropertyList != null)
			{
				for (int i = 0; i < timedSkillPropertyList.Count; i++)
				{
					SkillProperty sp = timedSkillPropertyList[i];

					// The index is stepped back after removal so the next element, which shifted
					// into slot i, is not skipped.
					if (!sp.active)
					{
						timedSkillPropertyList.Remove(sp);
						RemoveTimedSkillProperty(sp);
						
						--i;
					}
					else if (aUnit != null && !aUnit.ChkAlive())
					{
						sp.Update(_deltaTime, true);
					}
					else
					{
						sp.Update(_deltaTime);
					}
				}
			}
		}




		//备份技能进使用技能数据库
		public void CopySkillFromLibToUse(Skill _dSkill)
		{
			// Inserts the skill at the position of the first skill in skillList whose kind is not
			// Initiative, or appends it if all are Initiative. Example: [Initiative A, Passive B]
			// becomes [A, new, B].
			int index = -1;

			for (int i = 0; i < skillList.Count; i++)
			{
				if (skillList[i].rdSkill.kind != RDSkill.Kind.Initiative)
				{
					index = i;
					break;
				}
			}

			if (index == -1)
			{
				skillList.Add(_dSkill);
			}
			else 
			{
				skillList.Insert(index, _dSkill);
			}
		}

		//初始化技能
		public void InitSkill()
		{
			// Rebuilds skillList from scratch. The common skill goes first, and the initiative
			// library is refreshed. Unlocked passive skills and, for a leader, the leader skill
			// are added to passivitySkillList.
			skillList.Clear();

			if(rdunit.commonSkill != null) {
				Skill dSkillC = Skill.Create(rdunit.commonSkill, this);
				skillList.Insert(0, dSkillC);
			}
			
			ResetSkillLib();
			
			foreach (RDSkill _rdSkill in rdunit.skillList)
			{
				// Passives are inserted at index 0, so passivitySkillList ends up in reverse order
				// of rdunit.skillList.
				if (_rdSkill.kind == RDSkill.Kind.Passivity && ChkSkillActive(_rdSkill))
				{
					// When rdunit.passive is set, the passive bonuses are treated as already
					// applied and only a warning is logged.
					if (!rdunit.passive)
					{
						Skill dSkill = Skill.Create(_rdSkill, this);
						passivitySkillList.Insert(0, dSkill);
					}
					else
					{
						UtilG.LogWarning(_rdSkill.name + ", id = " + _rdSkill.id + ", 已经计算过被动技能加成.不需要重复计算.");
					}
				}
			}
			
			//添加队长技能
			if (rdunit.isUnitLeader && rdunit.leaderSkill != null && ChkSkillActive(rdunit.leaderSkill))
			{
				// The leader skill is inserted last at index 0, so it comes before every passive.
				Skill dSkill = Skill.Create(rdunit.leaderSkill, this);
				passivitySkillList.Insert(0, dSkill);
			}
		}



		//重新在技能库中备份当前技能
		public void ResetSkillLib()
		{
			if (Cf.IS_GUIDE)
			{

			}

			// Rebuilds the library from unlocked Initiative skills. Skills with no events are
			// skipped, and insertion at index 0 reverses the data order.
			libSkillList.Clear();

			foreach (RDSkill _rdSkill in rdunit.skillList)
			{
				if (_rdSkill.kind == RDSkill.Kind.Initiative && ChkSkillActive(_rdSkill))
				{
					Skill dSkill = Skill.Create(_rdSkill, this);
					
					if (dSkill.sub.skillEventList.Count > 0)
					{
						libSkillList.Insert(0, dSkill);
					}
				}
			}
		}





		/// <summary>
		/// A skill unlocks when its openCondition is at most the unit's star count. openCondition
		/// 99 also unlocks when wakeFromData is present. Without wake data, 99 falls through to the
		/// star comparison.
		/// </summary>
		private bool ChkSkillActive(RDSkill _rdSkill)
		{
			bool result = false;

			if (_rdSkill.openCondition == 99 && rdunit.wakeFromData != null)
			{
				result = true;
			}
			else if (_rdSkill.openCondition <= rdunit.star)
			{
				result = true;
			}

			return result;
		}
		


		/// <summary>
		/// Properties registered to be ended together by ProcessEnchantmentUtilCastSkill. Contains
		/// keeps each one listed once.
		/// </summary>
		private List<SkillProperty> mEnchantmentUtilList = new List<SkillProperty>();

		public void SetEnchatmentUtilCastSkill(SkillProperty _skillEvent)
		{
			if (!mEnchantmentUtilList.Contains(_skillEvent))
			{
				mEnchantmentUtilList.Add(_skillEvent);
			}
		}
		
		/// <summary>
		/// Calls Leave on every registered property that is still active, then empties the list, so
		/// each registration is processed once.
		/// </summary>
		public void ProcessEnchantmentUtilCastSkill()
		{
			foreach (SkillProperty sp in mEnchantmentUtilList)
			{
				if (sp != null && sp.active)
				{
					sp.Leave();
				}
			}
			
			mEnchantmentUtilList.Clear();
		}




		
		
		
		/*
		 *	下面为技能实际作用逻辑
		 */
		//判断是否攻击命中,并设置是否miss
		private bool CaculateHit(Unit _target)
		{
			if (ignoreDodgePoint > 0)	//无视闪避技能
			{
				return true;
			}

			// The chance is hit − dodge in percent, floored at 10. Example: hit 80, dodge 30 gives
			// 50, which hits on rolls 0–49 of the integer range 0–99. Very high dodge still leaves
			// a 10% chance to hit.
			float fate = Mathf.Max(10f, (hit - _target.dUnit.dodge));
			
			//判断是否miss
			if (fate > UnityEngine.Random.Range(0, 100))
			{
				return true;
			}
			else
			{
				// A miss raises the dodge condition on the target, not on the attacker.
				_target.aUnit.CastPassivityAndLeaderSkill(RDSkillEvent.ConditionValid.DodgeByBeenAttacked, null);
				
				return false;
			}
		}







		//使用血量护盾技能
		private float UseShield(float _damage)
		{
			// Runs on the target. Invulnerability wins over the HP shield and leaves the shield
			// untouched.
			float damage = _damage;
			
			if (ignoreDamagePoint > 0)
			{
				mUnit.ShowFloatWord(Lang.inst().Get(2, 912), true, 4258267391u, 3671982335u, 1060378367u, false);
				
				damage = 0;
			}
			else if(hpShield > 0)
			{
				// Example: shield 30 against 50 damage empties the shield (its setter then turns
				// the visual off) and lets 20 through. Shield 80 against 50 leaves 30 and lets 0
				// through.
				if (hpShield <= _damage)
				{
					float damageTmp = _damage - hpShield;
					hpShield = 0;
					damage = damageTmp;
				}
				else
				{
					float hpShieldTmp = hpShield - _damage;
					hpShield = hpShieldTmp;
					damage = 0;
				}
			}
			
			return damage;
		}

		//使用伤害分担(其他领域)
		public float UseBeenSharedDamage(float _damage)
		{
			// Runs on the protected unit and returns the damage it keeps. Each sharer takes its
			// percentage of _damage as a separate hit.
			float damage = _damage;

			if (mBeenSharedDic.Count == 0)
			{
				return damage;
			}
			
			//首先计算受伤害百分比总和
			float sumRate = 0;

			foreach (KeyValuePair<Unit, float> kvp in mBeenSharedDic)
			{
				if (kvp.Key == unit)
				{
					continue;
				}
				
				sumRate += kvp.Value;
			}
			
			// The sum is taken over entries other than this unit. If the percentages add up to
			// more than 100, each share is scaled down. Example: shares 60 and 80 on 100 damage
			// give sumRate 1.4, portions of about 42.9 and 57.1, and nothing left. Shares of 30
			// alone give sumRate 1, 30 passed on and 70 kept.
			if (sumRate > 100)
			{
				sumRate = sumRate / 100;
			}
			else
			{
				sumRate = 1;
			}

			//根据受伤害百分比总和,来分配伤害
			foreach (KeyValuePair<Unit, float> kvp in mBeenSharedDic)
			{
				float tempDamage = kvp.Value / 100 * _damage / sumRate;

				// The redirected hit has no attacker, so it skips the hit and crit rolls. Sharing
				// is disabled on it, so shared damage is not passed on again.
				ProcessDamage(null, null, kvp.Key, tempDamage, false, string.Empty, false);
				
				damage = damage - tempDamage;
			}

			damage = Mathf.Max(0, damage);

			return damage;
		}





		//造成伤害的吸血处理
		public void ProcessVampire(float _damage)
		{
			// Heals the attacker by vampireRate percent of the damage dealt. Example: 200 damage
			// at rate 10 heals 20 before crit and beenCuredRate. There is no attacker in the cure,
			// so it never crits.
			if (aUnit != null && aUnit.ChkAlive())
			{
				float cure = _damage * vampireRate / 100;

				if (cure > 0)
				{
					ProcessCure(null, null, unit, cure);
				}
			}
		}

		//受到伤害反噬
		public void ProcessAgainstInjury(Unit _atker, float _damage)
		{
			// Reflection needs both this unit and the attacker alive, and positive damage.
			if (aUnit != null && aUnit.ChkAlive() && 
			    _atker != null && _atker.aUnit.ChkAlive() && 
			    _damage > 0)
			{
				// The three sources add up. Example: 200 damage, rate 10, flat 5, and 2% of an
				// attacker hpBase of 1000 give 20 + 5 + 20 = 45.
				float againstInjury = 0;
				
				if (againstInjuryRate > 0)
				{
					againstInjury += _damage * againstInjuryRate / 100;
				}
				
				if (againstInjuryValue > 0)
				{
					againstInjury += againstInjuryValue;
				}

				if (againstInjuryRateByTargHPBase > 0)
				{
					againstInjury +=  againstInjuryRateByTargHPBase / 100 * _atker.dUnit.hpBase;
				}
				
				if (againstInjury > 0)
				{
					// The reflected hit is an effect, so it skips the hit and crit rolls. Passing
					// _fromAgainst true stops the attacker's own reflection from bouncing it back.
					// This unit counts as the attacker, so its damage bonuses and vampire apply.
					ProcessDamage(null, this, _atker, againstInjury, true, Lang.inst().Get(2, 873), true, true);
				}
			}
		}

		//施加伤害效果
		public static void ProcessDamage(SkillProperty _skillProperty, DUnit _atker, Unit _target, float _baseDamage, bool _effect = false, string _flag = "", bool _useShare = true, bool _fromAgainst = false)
		{
			// The steps run in order: hit roll, crit, attacker and target modifiers, conditional
			// bonuses, element matchup, sharing, shield, rounding, single-hit cap, HP write, then
			// the vampire, reflect, curse and condition hooks. _atker may be null for sourceless
			// damage, in which case no hit roll, crit or attacker bonus is applied.
			DUnit dAtk = _atker;
			
			Atk.Round.Result result = null;

			if (_skillProperty != null)
			{
				result = _skillProperty.result;
			}

			bool isHit = true;	//是否命中

			// Effects (_effect true) and sourceless damage always hit.
			if (!_effect && dAtk != null)
			{
				isHit = dAtk.CaculateHit(_target);	
			}

			if (result != null)
			{
				result.isHit = isHit;
			}
			
			if (!isHit)	// Miss!
			{
				uint fontColor = uint.MaxValue;
				uint outlineColor = 1515145983u;

				int tmpSec = 17;

				if (_skillProperty != null && _skillProperty.skillEvent.skill.rdSkill.kind != RDSkill.Kind.Initiative)
				{
					fontColor = uint.MaxValue;
					outlineColor = 1515145983u;

					tmpSec = 17;
				}
				
				// A miss shows the text and returns before crit, HP change or any trigger. The
				// result has already been marked as a miss.
				_target.mUnit.ShowFloatWord("Miss", false, uint.MaxValue, 1515145983u, 1515145983u, false);

				return;
			}

			float damage = _baseDamage;


			bool critical = false; //是否暴击

			
			if (!_effect)
			{
				// A sure-crit charge is spent before the random roll. The random chance is the
				// attacker's crit minus the target's crit resistance, compared with an integer
				// roll of 0–99.
				if (dAtk != null && dAtk.sureCritPoint > 0) //处理必然暴击技能计数器
				{
					dAtk.sureCritPoint--;
					critical = true;
				}
				else if (dAtk != null && (dAtk.crit - _target.dUnit.resistanceCrit) > UnityEngine.Random.Range(0, 100)) //正常暴击
				{
					critical = true;
				}
			}

			if (result != null)
			{
				result.isCrit = critical;
			}
			
			if (critical)
			{
				if (dAtk != null)
				{
					// Example: critDamageRate 50 multiplies by 1.5. Crits only happen with an
					// attacker, so the 1.5 fallback is not reached from the rolls above.
					damage *= (1 + dAtk.critDamageRate / 100);
				}
				else
				{
					damage *= 1.5f;
				}
			}
			
			// Worked through the chain: base 100 with a crit at rate 50 gives 150. With addRate 20
			// and addValue 10 that becomes 150 × 1.2 + 10 = 190. With the target's injury rate 10
			// and value 5 it becomes 190 × 1.1 + 5 = 214.
			float addRate = 0;  //加成百分比 参考 mAdditonDamageRate说明
			
			if (dAtk != null) 
			{
				addRate = dAtk.additionDamageRate;
			}
			
			
			float addValue = 0; //受到的附加伤害值 参考 mAdditonDamageValue说明
			
			if (dAtk != null)
			{
				addValue = dAtk.additionDamageValue;
			}
			
			//最终伤害值 = (伤害 * (1+加成%) + 附加值) * (1+受到的附加伤害百分比) + 受到的附加伤害值
			damage = (damage * (1 + addRate / 100) + addValue) *
				(1 + _target.dUnit.additionInjuryRate / 100) + _target.dUnit.additionInjuryValue;

			// The three conditional bonuses are multiplied, not added. Example: 20 and 10 give ×
			// 1.2 × 1.1 = × 1.32.
			if (dAtk != null && dAtk.additionDamageRateToWhichInException != 0 && _target.dUnit.ChkEffectedBySkillProperty())
			{
				damage *= (1f + dAtk.additionDamageRateToWhichInException / 100f);
			}

			if (dAtk != null && dAtk.additionDamageRateToSameElement != 0 && dAtk.rdunit.element == _target.dUnit.rdunit.element)
			{
				damage *= (1f + dAtk.additionDamageRateToSameElement / 100f);
			}

			if (dAtk != null && dAtk.additionDamageRateToTargetException != 0 && _skillProperty != null && _skillProperty.rdSkillEvent.kindBuff == RDSkillEvent.KindBuff.Debuff)
			{
				damage *= (1f + dAtk.additionDamageRateToTargetException / 100f);
			}
			
			//处理属性克制影响
			
			int addtvEff = 0;
			
			if (dAtk != null)
			{
				// 1 adds 30% and −1 removes 30%. Any other result leaves damage unchanged.
				// Continuing the example above, an advantage turns 214 into 278.2.
				addtvEff = Cf.CheckAdditiveEffect(dAtk.rdunit.element, _target.dUnit.rdunit.element);
			}
			
			if (addtvEff == 1)	 //利于攻击方发挥
			{
				damage += damage * 0.3f;
			}
			else if (addtvEff == -1) //受到伤害方自动增加
			{
				damage -= damage * 0.3f;
			}
			
			//优先处理伤害分担
			if (_useShare)
			{
				// Sharing runs before the shield, so sharers take their part of the full damage
				// and the shield only absorbs what the target keeps.
				damage = _target.dUnit.UseBeenSharedDamage(damage);
			}
			
			//处理护盾值
			damage = _target.dUnit.UseShield(damage);
			
			// Rounded up after the shield, so 278.2 becomes 279, and any fractional leftover costs
			// at least 1 HP.
			damage = Mathf.Ceil(damage);
			
			if (result != null)
			{
				// totalDamage is recorded before the single-hit cap below, so it can exceed the HP
				// actually lost.
				result.totalDamage = damage;
			}

			damage = Mathf.Max(0.0f, damage);
			
			if (damage >= 0) //有伤害
			{
				float hpLeft = _target.dUnit.hpLeft; //剩余hp变量
				
				// The per-hit cap comes from the owning property. A rate-based owner uses value
				// percent of an hpBase (the caster's when rateIsMe is set, otherwise the
				// holder's). Otherwise the flat value is the cap.
				if (_target.dUnit.singleDamageShiledPoint > 0)
				{
					SkillProperty spShield = _target.dUnit.singleDamageShieldOwner;
					
					if (spShield == null)
					{
						UtilG.LogWarning("tSp为空 _target.dUnit = " + _target.aUnit.name + ", _target.dUnit.singleDamageShiledPoint = " + _target.dUnit.singleDamageShiledPoint);
					}
					
					float tDamage = 0;
					float baseTmp = 0;
					
					if (spShield == null)
					{
						tDamage = damage;
					}
					else if (spShield.rdSkillEvent.isRate)
					{
						SkillProperty.Kind tkd = spShield.rdSkillEvent.rateBaseKind;

						if (spShield.rdSkillEvent.rateIsMe)
						{
							baseTmp = spShield.origUnit.dUnit.hpBase;
						}
						else
						{
							baseTmp = spShield.unit.dUnit.hpBase;
						}

						// Example: hpBase 2000 and value 10 cap every hit at 200, so a 279 hit
						// becomes 200.
						tDamage = baseTmp * spShield.value / 100;
					}
					else
					{
						tDamage = spShield.value;
					}
					
					damage = Mathf.Min(damage, tDamage);
				}



				// New HP is clamped to [0, rdunit.hp] and rounded up.
				hpLeft = _target.dUnit.hpLeft - damage;
				hpLeft = Mathf.Max(0, hpLeft);
				hpLeft = Mathf.Min(hpLeft, _target.dUnit.rdunit.hp);
				hpLeft = Mathf.Ceil(hpLeft);

				string tmpStr = damage + string.Empty;

				uint fontColor = 3983278335u;
				uint outlineColor = 3053486591u;
				uint critColor = 1108158463u;
				int tmpSec = 25;

				if (_skillProperty != null && _skillProperty.skillEvent.skill.rdSkill.kind != RDSkill.Kind.Initiative)
				{
					fontColor = 4258267391u;
					outlineColor = 3671982335u;
					critColor = 1060378367u;
					
					tmpSec = 17;
				}

				string str = tmpStr;

				// A non-empty flag, such as the reflect label, is prefixed to the number and
				// switches the second ShowFloatWord argument to true.
				str = _flag + str;

				if (string.IsNullOrEmpty(_flag))
				{
					_target.mUnit.ShowFloatWord(str, false, fontColor, outlineColor, critColor, critical);
				}
				else
				{
					_target.mUnit.ShowFloatWord(str, true, fontColor, outlineColor, critColor, critical);
				}
				
				//更新目标剩余血量值
				if (_target.aUnit.ChkAlive())
				{
					// HP is only written while the target is alive. The hpLeft setter then raises
					// the HP conditions and, at 0, the death message.
					_target.dUnit.hpLeft = hpLeft;
					_target.mUnit.UpdateBloodBar();
					
					// The kill is credited only when this hit moved the target from alive to dead.
					if (!_target.aUnit.ChkAlive() && result != null)
					{
						result.killed = true;
					}
				}

				//处理吸血
				if (_atker != null && _atker.aUnit.ChkAlive())
				{
					// Vampire uses the damage after the cap. Reflection is skipped for reflected
					// hits so two reflecting units cannot bounce damage back and forth.
					dAtk.ProcessVampire(damage);
					
					if (!_fromAgainst)
					{
						_target.dUnit.ProcessAgainstInjury(_atker.unit, damage);
					}
				}



				//加护命中回合后受击者回一定血
				if (critical && _target.dUnit.skillCurseCrit != null)
				{
					// The target's crit curse reacts to critical hits it receives, with the damage
					// that landed.
					_target.dUnit.skillCurseCrit.ProcessCrit(damage);
				}



				//如果存在受击反弹技能,则进行反弹
				if (_target.dUnit.skillCurseDamage != null)
				{
					// Runs on every hit that reaches this point, including 0-damage hits fully
					// absorbed by shields.
					_target.dUnit.skillCurseDamage.ProcessDamage();
				}



				//结合通用技能
				if (!_effect && _atker != null && _atker.commonSkillAdditionalDamage != null)
				{
					// Only direct (non-effect) hits from an attacker carrying the common-skill
					// curse trigger its extra damage on the target.
					_atker.commonSkillAdditionalDamage.ProcessCommonSkillAdditionalDamage(_target);
				}




				if (_target != null)
				{
					Atk.Round.Result rs = result;

					if(rs != null) {
						rs = Atk.Round.Result.Create();	//补丁
						rs.totalDamage = damage;
					}

					// The passive-skill conditions run last, after HP, vampire and reflect have
					// been applied. BeenAttacked is raised only when there is an attacker.
					_target.aUnit.CastPassivityAndLeaderSkill(RDSkillEvent.ConditionValid.BeenAttackedByDeadly, rs);

					if (_atker != null)
					{
						_target.aUnit.CastPassivityAndLeaderSkill(RDSkillEvent.ConditionValid.BeenAttacked, null);
					}
				}

				// Crit conditions fire on both sides: on the target as crit-received and on the
				// attacker as crit-dealt.
				if (critical)
				{
					if (_target != null)
					{
						_target.aUnit.CastPassivityAndLeaderSkill(RDSkillEvent.ConditionValid.CritByBeenAttacked, null);
					}

					if (_atker != null)
					{
						_atker.aUnit.CastPassivityAndLeaderSkill(RDSkillEvent.ConditionValid.CritByAttack, null);
					}
				}
			}
		}

		//施加治疗效果
		public static void ProcessCure(SkillProperty _skillProperty, DUnit _atker, Unit _target, float _baseCure, bool _effect = false, string _flag = "")
		{
			// Healing has no hit roll. It can crit from the healer's stats, is scaled by the
			// target's beenCuredRate, rounded up, and clamped to rdunit.hp.
			DUnit dAtk = _atker;
			
			Atk.Round.Result result = null;

			if (_skillProperty != null)
			{
				result = _skillProperty.result;
			}

			if (result != null)
			{
				result.isCure = true;
			}

			float cure = _baseCure;

			bool critical = false;   //是否暴击

			//处理必然暴击
			if (dAtk != null && dAtk.sureCritPoint > 0)
			{
				// The sure-crit counter is read but not decremented here. Only ProcessDamage
				// consumes it.
				critical = true;
			}
			//处理正常暴击
			else if (dAtk != null && dAtk.crit > UnityEngine.Random.Range(0, 100))
			{
				critical = true;
			}

			if (result != null)
			{
				result.isCrit = critical;
			}
			
			if (critical)
			{
				if (dAtk != null)
				{
					cure *= (1 + dAtk.critDamageRate / 100);
				}
				else
				{
					cure *= 1.5f;
				}
			}
			
			//被治疗方的治疗效果加成
			cure *= (1 + _target.dUnit.beenCuredRate / 100);

			// Example: 100 base with a crit at rate 50 gives 150. With beenCuredRate 20 it gives
			// 180, and Ceil keeps it whole.
			cure = Mathf.Ceil(cure);

			//最终血量 = 血量 + 治疗量
			float hpLeft = _target.dUnit.hpLeft + cure;
			hpLeft = Mathf.Max(0, hpLeft);
			hpLeft = Mathf.Min(hpLeft, _target.dUnit.rdunit.hp);
			hpLeft = Mathf.Ceil(hpLeft);

			// Zero or negative heals show nothing and leave HP unchanged. A negative beenCuredRate
			// of −100 or lower lands here.
			if (cure > 0)
			{
				uint fontColor = 2935947519u;
				uint outlineColor = 7035903u;
				uint critColor = 3159039u;

				int tmpSec = string.IsNullOrEmpty(_flag) ? 30 : 17;

				if (_skillProperty != null && _skillProperty.skillEvent.skill.rdSkill.kind != RDSkill.Kind.Initiative)
				{
					fontColor = 2935947519u;
					outlineColor = 7035903u;
					critColor = 3159039u;
				}

				string str = "+" + cure;

				str = _flag + str;

				_target.mUnit.ShowFloatWord(str, false, fontColor, outlineColor, critColor, critical);
				
				// Goes through the hpLeft setter, which ignores the write on a dead unit and fires
				// HpByAdded for a real increase. A heal at full HP is clamped to the same value
				// and fires nothing.
				_target.dUnit.hpLeft = hpLeft;
				_target.mUnit.UpdateBloodBar();


				//添加冒治疗绿色特效十字
				Vector3 blidingPos = _target.mUnit.GetPositionByBlindingPos(Cf.BlindingPosition.FootBetweenLR) - _target.tf.position;

				string parName = string.Empty;

				// The heal particle name is chosen by the target's element. Unknown elements, and
				// targets without unit data, use the plain name.
				if (_target.mUnit != null && _target.mUnit.dUnit != null && _target.mUnit.dUnit.rdunit != null)
				{
					switch (_target.mUnit.dUnit.rdunit.element)
					{
					case Cf.ElementEnum.Water:
						parName = "huifu_danti_water";
						break;

					case Cf.ElementEnum.Fire:
						parName = "huifu_danti_fire";
						break;

					case Cf.ElementEnum.Wind:
						parName = "huifu_danti_wind";
						break;

					case Cf.ElementEnum.Light:
						parName = "huifu_danti_light";
						break;

					case Cf.ElementEnum.Dark:
						parName = "huifu_danti_dark";
						break;

					default:
						parName = "huifu_danti";
						break;
					}
				}
				else
				{
					parName = "huifu_danti";
				}
					
 				// The particle is placed at the foot position relative to the target's transform.
 				Util3D.PlayParticleEffect(_target.tf, "Effect/Rg/Prefab/mingzhong/" + parName, blidingPos, 1, 3);
			}
		}
	}
}
