/*
 * Manages one camp's side of a fight as a component on the world's GameObject. It holds the living
 * and dead unit lists, the team state, a link to the opposing center and the PolicyCard that runs
 * card play. Create attaches it and Init builds the card logic, after which ProcessCommand passes
 * one Command object to every unit. Static helpers pause time and dim units outside any previewed
 * skill. GetUnitByNearest picks a target from the opponent's lowest-index column.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using mivitia.VeldeTor;

namespace mivitia.VeldeTor
{
	/// <summary>
	/// 策略中心
	/// 管理军队：兵力，状态等
	/// 并管理小兵动作状态
	/// 管理卡牌：卡牌使用权重
	/// </summary>
	public class PolicyCenter : MonoBehaviour 
	{
		public enum CommandEnum
		{
			Undefined,

			MoveTowardPos,			//朝目标移动
			MoveTowardPosWithCallback,//朝目标移动，带回调
			StopMove,				//停止移动
			EnterBattle,			//进入战斗
			LeaveBattle,			//离开战斗
			LeaveBattleCompletely,	//彻底脱离战斗
		}

		public enum TeamState
		{
			NotReady,			//未准备
			OutOfBattle,		//脱离战斗
			InBattle,			//战斗状态
			ToOutOfBattle,		//脱离战斗状态
			Moving,				//移动状态
			WinAnim,			//胜利的动画
			WinCam,				//切到摄像机胜利那一帧
		}

		public List<Unit> unitList = new List<Unit>();
		/// <summary>
		/// 死亡的棋子列表
		/// </summary>
		public List<Unit> deathList = new List<Unit>();


		public GameObject go;

		public Transform tf;

		public enum PolicyEnum
		{
			Undefined,
			
			AttackFront,
			AttackTargetUntilDeath,
			AttackNearestToDeath,
		}				
		
		
		/// <summary>
		/// 阵营
		/// </summary>
		public DCamp.CampEnum campEnum;


		public World world;		
		
		
		
		
		
		/// <summary>
		/// Read by PolicyCardUser: cards are enabled only while this is InBattle.
		/// </summary>
		public TeamState teamState;

		/// <summary>
		/// 计算获取DC中武将的相对位置参数.
		/// Key:士兵类型
		/// Value:相对位置参数
		/// </summary>
		public Dictionary<Cf.TeamIndex, Vector3> teamReltiveDic = new Dictionary<Cf.TeamIndex, Vector3>();
		
		/// <summary>
		/// 缓存每个武将的通用的被动、主将技能中在全局有作用的SkillEvent
		/// </summary>
		public List<SkillEvent> teamSkillEventList = new List<SkillEvent>();
		
		
		
		protected Unit mFrontUnit;
		
		public Camera camScene;
		
		public PolicyCenter opponentPolicyCenter;
		
		public PolicyEnum teamPolicyEnum;
		
		public PolicyCard policyCard;

		void Awake()
		{
			// Awake runs during AddComponent on an active GameObject, so go is set before Create
			// returns and before Init uses it.
			go = gameObject;

			tf = transform;
		}





		public static T Create<T>(World _world) where T:PolicyCenter
		{
			T r = _world.go.AddComponent<T>();

			r.world = _world;

			return r;
		}

		void OnDestroy()
		{
			// Disposes units in both the living and the dead lists, then empties them.
			if(unitList != null)
			{
				for(int i=0; i<unitList.Count; i++)
				{
					Unit v_unit = unitList[i];
					if(v_unit != null)
					{
						v_unit.Dispose();
					}
				}
				unitList.Clear();
			}


			if(deathList != null)
			{
				for(int i=0; i<deathList.Count; i++)
				{
					Unit v_unit = deathList[i];
					if(v_unit != null)
					{
						v_unit.Dispose();
					}
				}
				deathList.Clear();
			}
		}





		public virtual void Init()
		{
			// PolicyCard reads this center's camp and GameObject, so the camp must be set before
			// Init.
			this.policyCard = PolicyCard.Create(this);
		}
		
		
		/// <summary>
		/// 指挥官类发出的指令.
		/// 
		/// _commandEnum:指令枚举类型
		/// 
		/// _callback:（仅供判断返回是否有回调）回调函数.
		/// 
		/// _toParams:（仅供tolist使用）传入的参数.
		/// 
		/// _paramsWithCallback:调用回调函数传出的参数.
		/// 
		/// _paramsWithCommand:指令执行参数.
		/// </summary>
		public class Command
		{
			public MDele.MCallback callback;						//（仅供判断返回是否有回调）回调函数

			public MDele.MCallbackParams callbackWithParams;		//带返回参数的回调函数用于使用移动.

			public CommandEnum commandEnum;						//指令枚举类型
			
			public List<Unit> toParams = new List<Unit>();			//（仅供tolist使用）传入的参数

			public object[] paramsWithCallback;					//调用回调函数传出的参数
			
			public object[] paramsWithCommand;						//指令执行参数

			
			private Command() { }
			
			/// <summary>
			/// A call such as Create(EnterBattle, null, null) binds here rather than to the params
			/// form, which leaves toParams null instead of an empty list.
			/// </summary>
			public static Command Create(CommandEnum _enum, MDele.MCallback _callback, List<Unit> _toParams)
			{
				return new Command() { commandEnum = _enum, callback = _callback, toParams = _toParams };
			}
			
			/// <summary>
			/// Any other argument list lands in paramsWithCommand; with no arguments it is an empty
			/// array.
			/// </summary>
			public static Command Create(CommandEnum _enum, params object[] _params)
			{
				return new Command() { commandEnum = _enum, paramsWithCommand = _params };
			}
		}


		/// <summary>
		/// 指挥官发出指令.
		/// </summary>
		public void ProcessCommand(Command _command)
		{
			// All non-null units receive the same Command instance.
			for(int i=0,imax =unitList.Count; i<imax; i++)
			{
				Unit v_unit = unitList[i];
				if(v_unit != null)
				{
					v_unit.aUnit.ReceiveCommand(_command);
				}
			}
		}
		
		
		public void ProcessCommand(CommandEnum _enum, params object[] _params)
		{
			Command v_command = Command.Create(_enum, _params);
			
			ProcessCommand(v_command);
		}


		/// <summary>
		/// 没有目标时候处理.
		/// </summary>
		public void ProcessMissingTarget(Unit _unit)
		{
			_unit.aUnit.ReceiveCommand(Command.Create(PolicyCenter.CommandEnum.EnterBattle, null, null));
		}

		/// <summary>
		/// 被攻击处理.
		/// </summary>
		public void ProcessAttackedWhenNonTarget(Unit _unit, Unit _caster)
		{
            _unit.aUnit.ReceiveCommand(Command.Create(PolicyCenter.CommandEnum.EnterBattle, null, null));
			// After the unit is sent into battle, the overridable OnBeenAttacked hook runs; the
			// base version does nothing.
			OnBeenAttacked();
		}

		/// <summary>
		/// 队伍停止移动.
		/// </summary>
		public void TeamStop()
		{
			// Stop commands go out only while the team is Moving; in any other state the call has
			// no effect.
			if(teamState == TeamState.Moving)
			{
				for(int i=0,imax =unitList.Count; i<imax; i++)
				{
					Unit v_unit = unitList[i];
					if(v_unit != null)
					{
						Command v_command = Command.Create(CommandEnum.StopMove);
						v_unit.aUnit.ReceiveCommand(v_command);
					}
				}
			}
		}








		/// <summary>
		/// 预览效果
		/// </summary>
		public class Preview
		{
		    /// <summary>
		    /// Shared by all calls: each entry is one active preview, and the pause lasts while the
		    /// list is not empty.
		    /// </summary>
		    public static List<Preview> cachedPreviewList = new List<Preview>();

			public Unit caster;
			public List<Unit> effectedList;
			public Skill dSkill;

		    private Preview() { }

		    public static Preview Create(Unit _caster, List<Unit> _list, Skill _dSkill)
		    {
		        return new Preview() { caster = _caster, effectedList = _list, dSkill = _dSkill };
		    }
		}
		/// <summary>
		/// 预览技能效果
		/// </summary>
		public static void PreviewSkillEffectSelf(Unit _ower, bool _enabled, Skill _dSkill = null)
        {
		    Preview v_preview = null;

            List<Preview> v_previewList = Preview.cachedPreviewList;

            List<Unit> v_unitList = new List<Unit>();
            v_unitList.AddRange(World.instance.policyCenterWe.unitList);
            v_unitList.AddRange(World.instance.policyCenterEnemy.unitList);

			if(_enabled)
			{
				// Enabling needs a skill, whose current targets are stored, and it freezes time
				// with timeScale 0.
				v_preview = Preview.Create(_ower, _dSkill.sub.GetTargets(true), _dSkill);
			    v_previewList.Add(v_preview);

                Cam.instance.SetBrightnessTweenBySkill(true, null, 0.2f, 0.2f);
                Time.timeScale = 0;
			}
			else
			{
				// Disabling removes only the first preview of the same skill.
				for (int i = 0; i < v_previewList.Count; i++)
				{
					Preview v_prev = v_previewList[i];
					if (v_prev.dSkill == _dSkill)
					{
						v_previewList.Remove(v_prev);
						v_preview = v_prev;
					    break;
					}
				} 
			}

			List<Unit> v_showWithEffectList = new List<Unit>();
            
			for(int i=0; i<v_previewList.Count; i++)
			{
				Preview v_pre = v_previewList[i];
				if(v_pre.caster == null)
				{
					// Previews whose caster is gone are dropped, and the index steps back so the
					// next entry is not skipped.
					v_previewList.RemoveAt(i);
					i--;
					continue;
				}

				// Collects every caster and target of the remaining previews: with A cast by u1 on
				// u2 and B by u3 on u2 and u4, the set is u1, u2, u3 and u4.
				if(!v_showWithEffectList.Contains(v_pre.caster))
				{
					v_showWithEffectList.Add(v_pre.caster);
				}

				foreach(Unit v_unit in v_pre.effectedList)
				{
					if(!v_showWithEffectList.Contains(v_unit))
					{
						v_showWithEffectList.Add(v_unit);
					}
				}
			}
			
			// Time and brightness are restored only when no preview is left, so closing one of two
			// keeps the game paused.
			if(v_previewList.Count == 0)
			{
			    Cam.instance.SetBrightnessTweenBySkill(false, null, 0.2f, 0.2f);
			    Time.timeScale = 1;
			}

            foreach (Unit v_unit in v_unitList)
            {
                if (v_unit != null && v_unit.aUnit.ChkAlive())
                {
                    // While previews remain, involved units keep their HUD and the scene
                    // brightness, and the rest are hidden and dimmed to 0.1.
                    if (v_previewList.Count > 0)
                    {
						if(v_showWithEffectList.Contains(v_unit))
						{
							v_unit.mUnit.SetHUDShow(true);
                            v_unit.mUnit.SetEffectBrightness(ULoading.destScene.unitBrightness);
						}
						else
						{
                            v_unit.mUnit.SetHUDShow(false);
                            v_unit.mUnit.SetEffectBrightness(0.1f);
						}
					}
					else
					{
					    v_unit.mUnit.SetHUDShow(true);
					    v_unit.mUnit.SetEffectBrightness(ULoading.destScene.unitBrightness);
					}
				}
			}
		}

        public static void ShowHUDBySkillEffect(Unit _ower, List<Unit> _effectedList)
        {
            List<Unit> v_unitList = new List<Unit>();
            v_unitList.AddRange(World.instance.policyCenterWe.unitList);
            v_unitList.AddRange(World.instance.policyCenterEnemy.unitList);
			
            foreach (Unit v_unit in v_unitList)
            {
                // Only turns HUDs on, for affected living units other than the caster; it never
                // hides any.
                if (v_unit != null && v_unit.aUnit.ChkAlive())
                {
                    if (_effectedList.Contains(v_unit) && v_unit != _ower)
                    {
                        v_unit.mUnit.SetHUDShow(true);
                    }
				}
			}
		}


		/// <summary>
		/// 策略切换.
		/// </summary>
		public virtual Unit frontUnit
		{
			get { return mFrontUnit; }
		}

		/// <summary>
		/// 获取选择的目标位置.
		/// </summary>
		public virtual Unit GetFrontUnitForTarget(Unit _unit)
		{
            // The base version ignores the unit and returns the cached front unit.
            Unit v_target = frontUnit;
			return v_target;
		}

        /// <summary>
        /// 最近位置的目标
        /// </summary>
        /// <returns></returns>
        public Unit GetUnitByNearest(Unit _unit)
        {
            Unit v_target = null;
            float v_distance = float.MaxValue;

            // Two passes over the opponent's units: the first finds the lowest grid x index among
            // valid targets, and the second picks the closest of those by squared distance.
            List<Unit> v_opponentUnitList = opponentPolicyCenter.unitList;

            int v_maxIndexX = int.MaxValue; //不能为int.MinValue，因为要判断的unit的index.x值都会小于它然后v_maxIndexX将会是索引x值最小的unit
            foreach (Unit v_unit in v_opponentUnitList)
            {
                if(_unit.aUnit.ChkTarget(v_unit))
                {
                    v_maxIndexX = Mathf.Min((int)v_unit.dUnit.unitBox.index.x, v_maxIndexX);
                }
            }
            
            foreach (Unit v_unit in v_opponentUnitList)
            {
                // Targets in columns 2, 1 and 1 give column 1, and the nearer of its two units
                // wins, with the first found kept on a tie. With no valid target nothing matches
                // int.MaxValue, so null is returned.
                if (v_unit.dUnit.unitBox.index.x == v_maxIndexX && _unit.aUnit.ChkTarget(v_unit))
                {
                    float v_curDist = Vector3.SqrMagnitude(_unit.tf.position - v_unit.tf.position);
                    v_target = (v_curDist < v_distance) ? v_unit : v_target;
                    v_distance = (v_curDist < v_distance) ? v_curDist : v_distance;
                }
            }
            return v_target;
        }


		public void CastePassivityAndLeaderCommonSkill()
		{
			foreach(Unit v_unit in unitList)
			{
				// Each unit fires its passive and leader skills for the Common,
				// UnitCountLessThanXXX and GloballyForEnemy conditions, with no result object.
				v_unit.aUnit.CastPassivityAndLeaderSkill(RDSkillEvent.ConditionValid.Common, null);
				v_unit.aUnit.CastPassivityAndLeaderSkill(RDSkillEvent.ConditionValid.UnitCountLessThanXXX, null);
				v_unit.aUnit.CastPassivityAndLeaderSkill(RDSkillEvent.ConditionValid.GloballyForEnemy, null);

				List<Skill> v_list = v_unit.dUnit.passivitySkillList;
				foreach(Skill v_skill in v_list)
				{
					List<SkillEvent> v_eventList = v_skill.sub.skillEventList;
					foreach(SkillEvent v_event in v_eventList)
					{
						// Passive events marked GloballyForEnemy go to the opponent's list, so
						// opponentPolicyCenter must be set. A second call adds them again.
						if(v_event.rdSkillEvent.conditionValid == RDSkillEvent.ConditionValid.GloballyForEnemy)
						{
							opponentPolicyCenter.AddTeamSkillProperty(v_event);
						}
					}
				}

				/////////////////////UI
				if(campEnum == DCamp.CampEnum.We)
				{
					// For the We camp, each leader with a leader skill also gets an icon in the
					// menu when the menu exists.
					if(v_unit.dUnit.rdunit.isUnitLeader)
					{
						if(v_unit.dUnit.rdunit.leaderSkill != null)
						{
							UMain v_uMain = UI.instance.uMain;
							if(v_uMain != null && v_uMain.uMenu != null)
							{
								v_uMain.uMenu.AddLeaderSkillIcon(v_unit.dUnit.rdunit.leaderSkill);
							}
						}
					}
				}
			}
		}

		public void AddTeamSkillProperty(SkillEvent _skillEvent)
		{
			teamSkillEventList.Add(_skillEvent);
		}


		/// <summary>
		/// 处理目标对象死亡后的情况.
		/// </summary>
		protected virtual void OnUnitDeath(object _obj)
		{
		}
		
		/// <summary>
		/// 队伍结果行为.
		/// </summary>
		public virtual void OnWin(bool _result)
		{
		}
		
			
		/// <summary>
		/// 被攻击
		/// </summary>
		public virtual void OnBeenAttacked()
		{
		}


		public void StopFightImmediately()
		{
			// NotReady also disables every hand card, since PolicyCardUser enables cards only in
			// InBattle.
			this.teamState = TeamState.NotReady;
			
			foreach(Unit unit in this.unitList)
			{
				unit.aUnit.ReceiveCommand(
					PolicyCenter.Command.Create(
						PolicyCenter.CommandEnum.LeaveBattleCompletely));
			}
		}

		public void ProcessWhenCompleted()
		{
			// Requires Init to have run, since policyCard is created there.
			policyCard.Dispose();
		}




		public virtual void StartNextBattle()
		{
			teamState = TeamState.ToOutOfBattle;
		}
	}
}
