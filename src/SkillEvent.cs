/*
 * Takes a per-level snapshot of a skill event's configured values and chooses its targets in
 * battle. Create copies the record and grows value linearly with the skill level. The unit
 * property gives the caster and falls back to the skill's owner until a caster is assigned. Team
 * target lookups start from that caster's policy center and its opponent.
 */
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	// 战斗中的技能事件: 按技能等级取值的RDSkillEvent, 以及它的作用对象
	public class SkillEvent
	{
		public Skill skill;
		public RDSkillEvent rdSkillEvent;
		public float value;
		public float leaveValue;
		public float timeTotal;
		public float timeUpdateValue;
		public float enterValue;
		public float enterProbabilityRate;

		private Unit mUnit;
		/// <summary>
		/// A separate flag makes an assigned null still count as a choice, which stops the fallback
		/// to skill.unit.
		/// </summary>
		private bool mUnitSet;

		private SkillEvent() { }

		public static SkillEvent Create(Skill _skill, RDSkillEvent _rdSkillEvent)
		{
			SkillEvent t = new SkillEvent();
			t.skill = _skill;
			t.rdSkillEvent = _rdSkillEvent;
			// A missing skill or a level below 1 counts as level 1, so the growth term is never
			// negative. Example: value 10, valueGrow 2 and level 4 give 10 + 2*3 = 16.
			int tLv = _skill == null ? 1 : System.Math.Max(1, _skill.rdSkill.lv);
			t.value = _rdSkillEvent.value + _rdSkillEvent.valueGrow * (tLv - 1);
			t.leaveValue = _rdSkillEvent.leaveValue;
			t.timeTotal = _rdSkillEvent.timeTotal;
			t.timeUpdateValue = _rdSkillEvent.timeUpdateValue;
			t.enterValue = _rdSkillEvent.enterValue;
			t.enterProbabilityRate = _rdSkillEvent.enterProbabilityRate;
			return t;
		}

		//施放者: 没有指定时就是技能的拥有者
		public Unit unit
		{
			get { return mUnitSet ? mUnit : (skill == null ? null : skill.unit); }
			set
			{
				mUnit = value;
				mUnitSet = true;
			}
		}

		public List<Unit> GetTargetList()
		{
			switch (rdSkillEvent.target)
			{
				case RDSkillEvent.Target.Self:
					List<Unit> tList = new List<Unit>();
					if (unit != null && unit.aUnit.ChkAlive())
					{
						tList.Add(unit);
					}
					return tList;
				case RDSkillEvent.Target.WeTeam:
					return GetTargetList(true, false);
				case RDSkillEvent.Target.EnemyTeam:
					return GetTargetList(false, true);
				default:
					// Any other target type asks the skill's sub for targets, so it needs a
					// non-null skill.
					return skill.sub.GetTargets(false);
			}
		}

		//施放者一方(_we)和(或)对方(_enemy)活着的单位
		public List<Unit> GetTargetList(bool _we, bool _enemy)
		{
			List<Unit> tList = new List<Unit>();
			Unit tOwner = unit;
			if (tOwner == null || tOwner.policyCenter == null)
			{
				// With no caster or no policy center, the result is an empty list rather than
				// null.
				return tList;
			}
			if (_we)
			{
				AddAlive(tList, tOwner.policyCenter.unitList);
			}
			// With no opponent side, only the caster's own side is gathered.
			if (_enemy && tOwner.policyCenter.opponentPolicyCenter != null)
			{
				AddAlive(tList, tOwner.policyCenter.opponentPolicyCenter.unitList);
			}
			return tList;
		}

		private static void AddAlive(List<Unit> _to, List<Unit> _from)
		{
			foreach (Unit tUnit in _from)
			{
				if (tUnit != null && tUnit.aUnit.ChkAlive())
				{
					_to.Add(tUnit);
				}
			}
		}
	}
}
