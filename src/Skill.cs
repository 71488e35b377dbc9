/*
 * Runtime state of one RDSkill on a battle unit: its state, remaining cooldown and remaining uses.
 * The nested Sub creates a SkillEvent for each event row and picks targets. CheckCanSelected,
 * CheckCanCast and CheckCanThrow each end by requiring at least one preview target. After a hit,
 * ProcessWhenCastHasResult spends a use and applies the events aimed at the caster's or a whole
 * team. SetCacheEffectedList and SetCallbackWhenEffectedOver then count down the hit units and
 * fire the callback once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 战斗中的技能: 冷却, 可用次数, 施放检查; sub 为当前等级的子技能(事件与目标)
	public class Skill
	{
		public enum StateEnum
		{
			Reset,//可以施放
			CD,
			Disposed,
		}

		public enum CastCheckResult
		{
			Yes,
			No,//没有目标
			Disabled,//被沉默
		}

		public enum CastResult
		{
			Success,
			Interrupted,
		}

		public RDSkill rdSkill;
		public DUnit dUnit;
		public Sub sub;
		/// <summary>
		/// Set to rdSkill.cd when the state becomes CD and zeroed on Reset.
		/// </summary>
		public float remindingCd;
		public RDUnitAnim rdUnitAnim;//本次施放的动作

		private Unit mUnit;
		private StateEnum mStateEnum = StateEnum.Reset;
		/// <summary>
		/// Negative means unlimited and 0 means used up.
		/// </summary>
		private int mCanUseTimes;

		private Skill() { }

		public static Skill Create(RDSkill _rdSkill, DUnit _dUnit)
		{
			Skill t = new Skill();
			t.rdSkill = _rdSkill;
			t.dUnit = _dUnit;
			// Initiative skills start with exactly one use; other kinds take the table's useTimes,
			// where a negative value means unlimited.
			t.mCanUseTimes = _rdSkill.kind == RDSkill.Kind.Initiative ? 1 : _rdSkill.useTimes;//技能卡用一次
			t.sub = new Sub(t);
			return t;
		}

		//施放者: 战斗数据创建时单位还不存在
		public Unit unit
		{
			// Falls back to dUnit.unit until a unit is assigned.
			get { return mUnit != null ? mUnit : dUnit.unit; }
			set { mUnit = value; }
		}

		public StateEnum stateEnum
		{
			get { return mStateEnum; }
			set
			{
				// Entering CD reloads the full cooldown; Disposed leaves remindingCd unchanged.
				if (value == StateEnum.CD)
				{
					remindingCd = rdSkill.cd;
				}
				else if (value == StateEnum.Reset)
				{
					remindingCd = 0;
				}
				mStateEnum = value;
			}
		}

		//剩余次数, 小于0为不限; 不限次数时增加次数不改变
		public int canUseTimes
		{
			get { return mCanUseTimes; }
			set
			{
				// The guard tests the current value, so once the count is negative every
				// assignment is ignored: -1 stays -1.
				if (mCanUseTimes >= 0)
				{
					mCanUseTimes = value;
				}
			}
		}

		//限制可用次数(诅咒)
		public void LimitUseTimes(int _times)
		{
			// Bypasses the setter's guard, so it can turn an unlimited skill into a limited one.
			mCanUseTimes = _times;
		}

		public bool CheckCanSelected(Unit _unit)
		{
			// Only a count of exactly 0 blocks; a negative (unlimited) count passes.
			if (mStateEnum != StateEnum.Reset || mCanUseTimes == 0)
			{
				return false;
			}
			return sub.GetTargets(true).Count > 0;
		}

		public CastCheckResult CheckCanCast()
		{
			// Common skills ignore silence, and silence is checked before targets.
			if (rdSkill.kind != RDSkill.Kind.Common && dUnit.beenSilencedPoint > 0)
			{
				return CastCheckResult.Disabled;
			}
			return sub.GetTargets(true).Count > 0 ? CastCheckResult.Yes : CastCheckResult.No;
		}

		//技能卡能否打出
		public bool CheckCanThrow(Unit _owner)
		{
			// Ignores state and cooldown; only the owner's life, the uses left and the targets
			// decide.
			if (_owner == null || !_owner.aUnit.ChkAlive() || mCanUseTimes == 0)
			{
				return false;
			}
			return sub.GetTargets(true).Count > 0;
		}

		//攻击到达命中时刻(或被打断)
		public void ProcessWhenCastHasResult(Unit _unit, CastResult _result)
		{
			if (_result == CastResult.Interrupted)
			{
				// An interrupted cast returns to Reset without spending a use.
				stateEnum = StateEnum.Reset;
				return;
			}
			// Only positive counts drop: 1 becomes 0, which blocks CheckCanSelected; unlimited
			// counts stay negative.
			if (mCanUseTimes > 0)
			{
				mCanUseTimes--;
			}
			//作用于自身或整队的事件, 每次施放一次
			foreach (SkillEvent tSE in sub.skillEventList)
			{
				// Events aimed at the skill's hit target are skipped here; the rest enter once per
				// cast on every unit in their own target list.
				if (tSE.rdSkillEvent.target == RDSkillEvent.Target.SkillTarget)
				{
					continue;
				}
				foreach (Unit tUnit in tSE.GetTargetList())
				{
					SkillProperty.Create(tSE, tUnit).Enter();
				}
			}
			//连击
			if (_unit != null && dUnit.additonAttackRate > UnityEngine.Random.Range(0, 100))
			{
				_unit.aUnit.mCdPublic.stateEnum = AUnit.CdPublic.StateEnum.Reset;
			}
		}

		//换一个施放动作: 技能的动作, 没有时用单位的攻击动作
		public RDUnitAnim NextAnim()
		{
			List<RDUnitAnim> tList = rdSkill.animList;
			// With no skill animations, the model's attack animations are used, minus null
			// entries.
			if (tList.Count == 0 && dUnit.rdunit.model != null)
			{
				tList = dUnit.rdunit.model.attackAnim.FindAll(_anim => _anim != null);
			}
			if (tList.Count > 0)
			{
				// When both lists are empty, rdUnitAnim keeps its previous value, which may be
				// null.
				rdUnitAnim = tList[UnityEngine.Random.Range(0, tList.Count)];
			}
			return rdUnitAnim;
		}

		// 子技能: 事件列表与目标选择
		public class Sub
		{
			public Skill skill;
			public List<SkillEvent> skillEventList = new List<SkillEvent>();
			/// <summary>
			/// While this is null, GetTargets(false) falls back to a fresh selection.
			/// </summary>
			public List<Unit> lastTargets;//最近一次施放的目标

			private List<Unit> mEffectedList;
			private Action<bool, Skill> mEffectedOver;

			public Sub(Skill _skill)
			{
				skill = _skill;
				foreach (RDSkillEvent tRD in _skill.rdSkill.eventList)
				{
					skillEventList.Add(SkillEvent.Create(_skill, tRD));
				}
			}

			//_preview: 下次施放会命中的目标; 否则为最近一次施放的目标(还活着的)
			public List<Unit> GetTargets(bool _preview)
			{
				// Returns a new list of the last targets that are still alive, not the stored
				// list.
				if (!_preview && lastTargets != null)
				{
					return lastTargets.FindAll(_unit => _unit != null && _unit.aUnit.ChkAlive());
				}
				Unit tOwner = skill.unit;
				List<Unit> tList = new List<Unit>();
				// No owner, no policy center or a dead owner gives an empty list.
				if (tOwner == null || tOwner.policyCenter == null || !tOwner.aUnit.ChkAlive())
				{
					return tList;
				}
				RDSkill tRD = skill.rdSkill;
				if (tRD.targetSide == RDSkill.Side.Self)
				{
					tList.Add(tOwner);
					return tList;
				}
				// Any side other than Self or We picks from the opponent's policy center.
				PolicyCenter tPC = tRD.targetSide == RDSkill.Side.We ? tOwner.policyCenter : tOwner.policyCenter.opponentPolicyCenter;
				if (tPC == null)
				{
					return tList;
				}
				foreach (Unit tUnit in tPC.unitList)
				{
					if (tOwner.aUnit.ChkTarget(tUnit))
					{
						tList.Add(tUnit);
					}
				}
				int tCount = tRD.targetCount;
				// Zero or negative targetCount, or too few candidates, returns every candidate
				// without sorting.
				if (tCount <= 0 || tCount >= tList.Count)
				{
					return tList;
				}
				if (tRD.targetSide == RDSkill.Side.We)
				{//友方: 血量比例低的优先
					// Lowest remaining health ratio first: 30/100 comes before 80/100.
					tList.Sort((_a, _b) => (_a.dUnit.hpLeft / _a.dUnit.hpBase).CompareTo(_b.dUnit.hpLeft / _b.dUnit.hpBase));
				}
				else
				{//敌方: 当前目标优先, 其次由近及远
					Unit tTarget = tOwner.target == null ? null : tOwner.target.unit;
					Vector3 tPos = tOwner.tf.position;
					// The current target gets key -1, below any squared distance, so it sorts
					// first; the rest follow nearest first.
					Func<Unit, float> tKey = _u => _u == tTarget ? -1f : (_u.tf.position - tPos).sqrMagnitude;
					tList.Sort((_a, _b) => tKey(_a).CompareTo(tKey(_b)));
					// Only enemy selection gets extra targets: targetCount 2 and additionAtkTarget
					// 1 with 5 candidates picks 3.
					tCount += skill.dUnit.additionAtkTarget;
				}
				// Min keeps the range inside the list after the extra targets are added.
				return tList.GetRange(0, Mathf.Min(tCount, tList.Count));
			}

			//被命中的单位都处理完后回调
			public void SetCacheEffectedList(List<Unit> _list, Action<bool, Skill> _callback)
			{
				// Copies the list so the caller can reuse its own; an empty list fires the
				// callback at once.
				mEffectedList = new List<Unit>(_list);
				mEffectedOver = _callback;
				if (mEffectedList.Count == 0)
				{
					SetCallbackWhenEffectedOver(null);
				}
			}

			public void SetCallbackWhenEffectedOver(Unit _unit)
			{
				// Null means nothing is pending, so extra calls after completion do nothing.
				if (mEffectedList == null)
				{
					return;
				}
				// Removing a unit that is not in the list changes nothing.
				mEffectedList.Remove(_unit);
				if (mEffectedList.Count == 0)
				{
					// The fields are cleared before the call so the callback can start a new batch
					// without it being wiped; the callback always receives true.
					Action<bool, Skill> tCallback = mEffectedOver;
					mEffectedList = null;
					mEffectedOver = null;
					if (tCallback != null)
					{
						tCallback(true, skill);
					}
				}
			}
		}
	}
}
