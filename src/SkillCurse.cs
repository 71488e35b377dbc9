/*
 * Holds one curse on one unit, made by Create and then driven by callers that run the Process
 * method for its kind. Every amount comes from GetValue, which reads the held skill property. A
 * rate property gives a percentage of a base that the caller passes in: crit damage, the cursed
 * unit's base HP, or a computed base hit. Otherwise it gives the flat value. For the use-time
 * kind, assigning the property at once caps the use count of the unit's common skills.
 */
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	// 诅咒: 挂在单位上, 在被暴击, 死亡, 受伤, 普通攻击命中时起作用; 数值取自它的技能属性
	public class SkillCurse
	{
		public enum Kind
		{
			Crit,//被暴击后回血
			Death,//死亡时伤害队友
			Damaged,//受伤时再受诅咒伤害
			CommonSkillAdditional,//攻击命中时附加伤害
			CommonSkillUseTime,//限制普通攻击次数
		}

		public Kind kind;
		public Unit unit;//被诅咒的单位
		private SkillProperty mSkillProperty;
		private bool mProcessing;

		private SkillCurse() { }

		public static SkillCurse Create(Kind _kind, SkillProperty _skillProperty, Unit _unit)
		{
			SkillCurse t = new SkillCurse();
			t.kind = _kind;
			t.unit = _unit;
			// Set after unit because the use-time setter walks unit.dUnit.skillList, so unit must
			// already be assigned.
			t.skillProperty = _skillProperty;
			return t;
		}

		public SkillProperty skillProperty
		{
			get { return mSkillProperty; }
			set
			{
				mSkillProperty = value;
				if (kind == Kind.CommonSkillUseTime && value != null)
				{
					foreach (Skill tSkill in unit.dUnit.skillList)
					{
						if (tSkill.rdSkill.kind == RDSkill.Kind.Common)
						{
							// The cast drops the fraction, so a value of 3.7 allows 3 uses.
							tSkill.LimitUseTimes((int)value.value);
						}
					}
				}
			}
		}

		//比例值以_base为基数
		private float GetValue(float _base)
		{
			// Example: a rate property with value 20 and base 500 gives 100, while a non-rate
			// property gives its value whatever the base.
			return mSkillProperty.rdSkillEvent.isRate ? _base * mSkillProperty.value / 100 : mSkillProperty.value;
		}

		private DUnit caster
		{
			// Null when the property has no originating unit, and the damage then carries no
			// source.
			get { return mSkillProperty.origUnit == null ? null : mSkillProperty.origUnit.dUnit; }
		}

		public void ProcessCrit(float _damage)
		{
			if (unit.aUnit.ChkAlive())
			{
				DUnit.ProcessCure(null, null, unit, GetValue(_damage), true);
			}
		}

		public void ProcessDeath()
		{
			// The loop runs over a copy, so changes to the team list made during the damage calls
			// cannot disturb it.
			List<Unit> tList = new List<Unit>(unit.policyCenter.unitList);
			foreach (Unit tUnit in tList)
			{
				if (tUnit != unit && tUnit != null && tUnit.aUnit.ChkAlive())
				{
					DUnit.ProcessDamage(null, caster, tUnit, GetValue(unit.dUnit.hpBase), true);
				}
			}
		}

		public void ProcessDamage()
		{
			// mProcessing blocks re-entry: if the damage below fires this same curse again, the
			// nested call returns instead of recursing.
			if (mProcessing || !unit.aUnit.ChkAlive())
			{
				return;
			}
			mProcessing = true;
			DUnit.ProcessDamage(null, null, unit, GetValue(unit.dUnit.hpBase), true, string.Empty, false);
			mProcessing = false;
		}

		public void ProcessCommonSkillAdditionalDamage(Unit _target)
		{
			if (_target != null && _target.aUnit.ChkAlive())
			{
				// The extra hit is scaled from the base damage this cursed unit would deal to the
				// target.
				DUnit.ProcessDamage(null, unit.dUnit, _target, GetValue(DUnit.CalculateBaseDamage(unit, _target)), true);
			}
		}
	}
}
