/*
 * Drives one combat unit's behaviour each frame: it picks a target from its team's policy, keeps
 * that target's direction and gap up to date, chooses and casts skills, and ticks down each skill
 * cooldown and a shared cooldown. A cast runs in stages, each set up by the previous one through
 * delayed listeners on MUnit: ProcessAttack plays the animation, ProcessBetween delivers each
 * round, and ProcessBeenAttacked and ProcessDeath run on the receiving units. Skill cards and
 * passive skills feed into this flow, and so does the policy center's commands. Awake must run
 * before Init, and Init before the unit enters battle, because casting reads the shared cooldown
 * that Init creates.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using mivitia.VeldeTor;

namespace mivitia.VeldeTor
{
    /// <summary>
    /// 单位行为层
    /// </summary>
    public class AUnit : MonoBehaviour
    {
        /// <summary>
        /// Cached in Awake so per-frame code avoids repeated GetComponent and property lookups.
        /// </summary>
        public GameObject go;
        public Transform tf;
        /// <summary>
        /// Sibling components on the same GameObject, fetched in Awake; dUnit is read from unit, so
        /// Unit must already hold its data by then.
        /// </summary>
        public Unit unit;
        public AUnit aUnit;
        public MUnit mUnit;
        public DUnit dUnit;

        /// <summary>
        /// After Init this refers to the same List object as dUnit.skillList, so skills removed in
        /// Update are removed from dUnit's list too.
        /// </summary>
        private List<Skill> mSkillList = new List<Skill>();//技能列表.在使用时动态改改变
        /// <summary>
        /// Cards waiting to be cast; while any remain, skill selection in Update forces the shared
        /// cooldown to Reset, and SetSkillCardAfterUse removes a card once its skill has a cast
        /// result.
        /// </summary>
        public List<UCard> skillCardList = new List<UCard>();//当前接收到技能卡的列表
        public List<Skill> passivitySkillList = new List<Skill>();//被动技能

        /// <summary>
        /// Starts Out, so targeting and casting in Update stay idle until an EnterBattle command
        /// arrives; cooldown ticking runs in either state.
        /// </summary>
        private StateBattleEnum mStateBattleEnum = StateBattleEnum.Out;//当前状态.战斗状态
        public PolicyCenter.Command mLastestCommand;//最近的策略指令
        public CdPublic mCdPublic;//公共CD

        /// <summary>
        /// Skill chosen but not yet resolved; it stays set across frames until
        /// ProcessSkillCastResult clears it, and while set no other skill is selected.
        /// </summary>
        public Skill mCurrentSkill;
        public Atk mCurrentAttack;

        /// <summary>
        /// Properties applied by passive skills, kept so CastPassivityAndLeaderSkill can detect
        /// repeats and LeftSkillPropertyOfInUsing can remove them.
        /// </summary>
        List<SkillProperty> mInUsingSkillPropertyList = new List<SkillProperty>();//使用中的被动技能

        /// <summary>
        /// Raised once from ProcessDeath with this unit as the argument.
        /// </summary>
        public event MDele.MCallbackObj eventDeath;//单位死亡时发出的事件
        #region 行为
        /// <summary>
        /// Must run after Awake, because it reads dUnit; it also sets the state machine to standing
        /// and gives the unit a fresh shared cooldown in the Reset state.
        /// </summary>
        public void Init()
        {
            mSkillList = dUnit.skillList;
            passivitySkillList = dUnit.passivitySkillList;
            unit.stateMachine.SwitchState(StateEnum.STA_STAND);
            mCdPublic = CdPublic.Create(unit);
        }

        /// <summary>
        /// Collects the sibling components; unit must exist here or reading unit.dUnit throws.
        /// </summary>
        void Awake()
        {
            tf = transform;
            go = gameObject;
            unit = GetComponent<Unit>();
            aUnit = GetComponent<AUnit>();
            mUnit = GetComponent<MUnit>();
            dUnit = unit.dUnit;
        }

        /// <summary>
        /// Each frame runs in a fixed order: retarget by team policy, refresh target geometry, face
        /// the target and drive skill selection and casting, tick skill cooldowns, tick the shared
        /// cooldown, then update dUnit's passive timers.
        /// </summary>
        void Update()
        {
            //自身相对于目标
            Unit.Target tTarget = unit.target;
            // Retargeting happens only in battle, and each policy replaces the target under
            // different conditions.
            if (mStateBattleEnum == StateBattleEnum.In)
            {
                // AttackFront follows the opponent's front unit every frame, switching even when
                // the current target is still valid.
                if (unit.policyCenter.teamPolicyEnum == PolicyCenter.PolicyEnum.AttackFront)
                {
                    Unit tUnit = unit.policyCenter.opponentPolicyCenter.GetFrontUnitForTarget(unit);
                    if (tTarget == null || tTarget.unit == null || tTarget.unit.dUnit == null)
                    {
                        mUnit.SetTarget(tUnit);
                    }
                    else
                    {
                        // Comparing with the current target avoids calling SetTarget again when
                        // the front unit has not changed.
                        if (tUnit != tTarget.unit)
                        {
                            mUnit.SetTarget(tUnit);
                        }
                    }
                }
                else if (unit.policyCenter.teamPolicyEnum == PolicyCenter.PolicyEnum.AttackTargetUntilDeath)
                {
                    if (tTarget == null || tTarget.unit == null || tTarget.unit.dUnit == null)
                    {
                        Unit u = unit.policyCenter.opponentPolicyCenter.GetFrontUnitForTarget(unit);
                        mUnit.SetTarget(u);
                    }
                }
                else if (unit.policyCenter.teamPolicyEnum == PolicyCenter.PolicyEnum.AttackNearestToDeath)
                {
                    if (tTarget == null || tTarget.unit == null || tTarget.unit.dUnit == null)
                    {
                        // Unlike the other policies, this asks the unit's own policy center for
                        // the nearest unit.
                        Unit u = unit.policyCenter.GetUnitByNearest(unit);
                        mUnit.SetTarget(u);
                    }

                }

            }

            // tTarget was read before retargeting, so a target set just above is first measured
            // next frame.
            if (tTarget != null && tTarget.unit != null && tTarget.unit.dUnit != null)
            {
                // Losing a target only clears it while in battle; out of battle a dead target
                // still has its geometry refreshed.
                if (!ChkTarget(tTarget.unit) && mStateBattleEnum == StateBattleEnum.In)
                {//目标已经丢失
                    mUnit.SetTarget(null);
                    unit.policyCenter.ProcessMissingTarget(unit);
                }
                else
                {
                    // The distance is edge to edge: both contact ranges are taken off the centre
                    // distance, so centres 5 apart with ranges 0.5 and 0.7 give 3.8.
                    Vector3 tV3 = (tTarget.unit.tf.position - tf.position);
                    tTarget.normalized = tV3.normalized;
                    tTarget.targetPos = tTarget.unit.tf.position;
                    tTarget.distance = tV3.magnitude - tTarget.unit.dUnit.contactRange - dUnit.contactRange;
                }
            }

            // Casting needs both the In state and a latest command of EnterBattle; a later
            // MoveTowardPos or StopMove command replaces it and pauses casting while the unit
            // stays In.
            if (mStateBattleEnum == StateBattleEnum.In && mLastestCommand != null)
            {
                PolicyCenter.CommandEnum t1 = mLastestCommand.commandEnum;
                if (t1 == PolicyCenter.CommandEnum.EnterBattle)
                {
                    // The unit does not turn to face its target while in the move state, so
                    // turning does not fight movement.
                    if (unit.target != null && unit.target.unit != null && ChkAlive() && unit.stateMachine.currentState.stateEnum != StateEnum.STA_MOVE)
                    {    //面向目标                                                                                                                                                
                        tf.LookAt(unit.target.unit.tf);
                    }
                    if (ChkCanDriveAttack())
                    {
                        //驱动技能.选技能卡
                        if (mCurrentSkill == null)
                        {
                            // A new skill is chosen only when the shared cooldown is CD or Reset,
                            // so the Locked state blocks selection completely.
                            if (mCdPublic.stateEnum == CdPublic.StateEnum.CD || mCdPublic.stateEnum == CdPublic.StateEnum.Reset)
                            {
                                if (skillCardList.Count > 0)
                                {//如果有技能卡存在，则临时中断非主动技能
                                    // Setting Reset through the property also sets remainingTime
                                    // to 0, so a queued card cuts short the wait between normal
                                    // attacks.
                                    mCdPublic.stateEnum = CdPublic.StateEnum.Reset;
                                }
                                if (mCdPublic.stateEnum == CdPublic.StateEnum.Reset)
                                {
                                    // The first skill in list order that passes CheckCanSelected
                                    // wins, so the list order sets priority.
                                    foreach (Skill tSkill in mSkillList)
                                    {
                                        if (tSkill.CheckCanSelected(unit))
                                        {
                                            tSkill.unit = unit;
                                            mCurrentSkill = tSkill;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        //驱动技能.释放技能
                        if (mCurrentSkill != null && mCdPublic.stateEnum == CdPublic.StateEnum.Reset)
                        {
                            Skill.CastCheckResult tCheckResult = mCurrentSkill.CheckCanCast();
                            switch (tCheckResult)
                            {
                                case Skill.CastCheckResult.Yes:
                                    // Both cooldowns start before the attack is built; the CD
                                    // setter loads remainingTime from dUnit.skillInterval.
                                    mCurrentSkill.stateEnum = Skill.StateEnum.CD;
                                    mCdPublic.stateEnum = CdPublic.StateEnum.CD;

                                    Atk tAttack = Atk.Create(unit, mCurrentSkill);//创建攻击
                                    mCurrentAttack = tAttack;
                                    // Card handling runs before the AttackSkill message, so an
                                    // active card's preview and animation pause are set up before
                                    // the attack is dispatched.
                                    ApplySkillCard(tAttack);
                                    unit.messageMgr.Create(MessageEnum.AttackSkill, 0, tAttack).Send();//发出攻击信号
                                    break;
                                case Skill.CastCheckResult.No:
                                    break;
                                case Skill.CastCheckResult.Disabled:
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }

            //---------处理技能CD
            List<Skill> tSkillNotUsable = new List<Skill>();
            // Each skill with no uses left is marked Disposed and collected here, then removed
            // after the loop, because removing from a List during foreach throws
            // InvalidOperationException.
            foreach (Skill tSkill in mSkillList)
            {
                if (tSkill == null) continue;
                // Only an exact zero counts as used up; any other value leaves the skill in the
                // list.
                if (tSkill.canUseTimes == 0)
                {
                    tSkill.stateEnum = Skill.StateEnum.Disposed;

                    tSkillNotUsable.Add(tSkill);
                }
                else
                {
                    if (tSkill.stateEnum == Skill.StateEnum.CD)
                    {
                        if (tSkill.remindingCd > 0)
                        {
                            // Units affected by pause count down with scaled time; all other units
                            // count down with unscaled time, so the game's pause does not hold
                            // their cooldowns.
                            tSkill.remindingCd -= mUnit.effectedByPaused ? Time.deltaTime : Time.unscaledDeltaTime;/*因为游戏中存在暂停功能,
                                                                                                                      所以不能用Unity的内置变量Time.deltaTime;
                                                                                                                        应该用Time.unscaledDeltaTime*/
                        }
                        // A cooldown that goes below zero, such as 0.1 minus a 0.15 frame, still
                        // moves the skill to Reset on this frame.
                        if (tSkill.remindingCd <= 0)
                        {
                            tSkill.stateEnum = Skill.StateEnum.Reset;
                        }
                    }
                }
            }
            //---------
            foreach (Skill tSk in tSkillNotUsable)
            {
                mSkillList.Remove(tSk);
            }
            tSkillNotUsable.Clear();
            ///----------公共CD
            if (mCdPublic != null && mCdPublic.stateEnum == CdPublic.StateEnum.CD)
            {
                // The remaining time is clamped at 0 so it never goes negative, and uses the same
                // scaled or unscaled time choice as the skill cooldowns.
                mCdPublic.remindingTime = Mathf.Max(0, mCdPublic.remindingTime - (mUnit.effectedByPaused ? Time.deltaTime : Time.unscaledDeltaTime));
                if (mCdPublic.remindingTime <= 0)
                {
                    mCdPublic.stateEnum = CdPublic.StateEnum.Reset;
                }
            }
            //被动技能
            if (dUnit != null)
            {
                // Passive timers always use scaled time, whatever effectedByPaused says.
                dUnit.Update(Time.deltaTime);
            }
        }

        /// <summary>
        /// Applies a policy command: battle commands switch the In/Out state, and movement commands
        /// become movement messages to this unit.
        /// </summary>
        public void ReceiveCommand(PolicyCenter.Command _command)
        {
            // After LeaveBattleCompletely every later command is ignored, including EnterBattle;
            // only SetLastestCommand can replace it.
            if (mLastestCommand != null && mLastestCommand.commandEnum == PolicyCenter.CommandEnum.LeaveBattleCompletely) return;
            switch (_command.commandEnum)
            {
                case PolicyCenter.CommandEnum.EnterBattle:
                    mStateBattleEnum = StateBattleEnum.In;
                    mLastestCommand = _command;
                    break;
                case PolicyCenter.CommandEnum.LeaveBattle:
                    mStateBattleEnum = StateBattleEnum.Out;
                    mLastestCommand = _command;
                    break;
                case PolicyCenter.CommandEnum.LeaveBattleCompletely:
                    mStateBattleEnum = StateBattleEnum.Out;
                    mLastestCommand = _command;
                    // The unit stops moving as it leaves battle for good.
                    unit.messageMgr.Create(MessageEnum.StopMove).Send();
                    UtilG.LogWarning("彻底脱离战斗状态");
                    break;
                case PolicyCenter.CommandEnum.MoveTowardPos:
                    // The command must carry a boxed Vector3 first; an unboxing cast of any other
                    // type throws InvalidCastException.
                    Vector3 t2 = (Vector3)_command.paramsWithCommand[0];
                    // Neither MoveTowardPos nor StopMove changes the In/Out state, but each
                    // replaces the latest command, which pauses casting in Update.
                    mLastestCommand = _command;//会刷新该指令的时间
                    StateMove.Move tMove = StateMove.Move.Create(unit, StateMove.MoveKindEnum.MoveTowardPos, t2);
                    unit.messageMgr.Create(MessageEnum.MoveTowardPos, 0, tMove).Send();
                    break;
                case PolicyCenter.CommandEnum.StopMove:
                    mLastestCommand = _command;
                    unit.messageMgr.Create(MessageEnum.StopMove).Send();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets the latest command directly, without the LeaveBattleCompletely check or any state
        /// change or message.
        /// </summary>
        public void SetLastestCommand(PolicyCenter.Command _command)
        {
            mLastestCommand = _command;
        }

        /// <summary>
        /// 处理攻击
        /// </summary>
        public void ProcessAttack(Atk _attack)
        {
            Skill tSkill = _attack.skill;
            RDUnitAnim tRDUnitAnim = _attack.rdUnitAnim;
            float tAnimSpeed = _attack.animSpeed;

            // Windup and recovery are scaled by animation speed, so a 0.6 s windup at speed 2
            // takes 0.3 s.
            float tTimeShakeBefore = tRDUnitAnim.timeShakeBefore / tAnimSpeed;//进入真正动作的间隔
            float tTimeShakeAfter = tRDUnitAnim.timeShakeAfter / tAnimSpeed;//脱离真正动作开始间隔

            float tTotalTime = tTimeShakeBefore + tTimeShakeAfter;//播放该动作总共消耗的时间
            // The sum is stored on the attack and also used to space its rounds.
            _attack.estimateTime = tTotalTime;
            if (tSkill.rdSkill.kind == RDSkill.Kind.Initiative)
            {
                // Only active skills update the policy card's lock for this unit.
                unit.policyCenter.policyCard.UpdateLockedBySameUnit(unit, _attack);
            }
            if (tSkill.rdSkill.effectCaster != null)
            {//播放释放者身上所带的特效
                RDParticle tP = tSkill.rdSkill.effectCaster;
                // Only the Mouth position attaches the caster effect to a separate bone object;
                // every other position attaches it to the unit's root.
                if (tP.blindingPosition == Cf.BlindingPosition.Mouth)
                {
                    GameObject tGoBP = mUnit.GetGameObjectByBlindingPos(tP.blindingPosition);
                    _attack.casterEffectGo = Util3D.PlayParticleEffectRg(tGoBP.transform, "internal" + tP.path, Vector3.zero, 4, tAnimSpeed, _attack.effectedByPause);
                }
                else
                {
                    _attack.casterEffectGo = Util3D.PlayParticleEffectRg(tf, "internal" + tP.path, Vector3.zero, 4, tAnimSpeed, _attack.effectedByPause);
                    // For enemy units the effect's local Y rotation is zeroed and X and Z are
                    // kept.
                    if (dUnit.campEnum == DCamp.CampEnum.Enemy)
                    {
                        Quaternion rot = _attack.casterEffectGo.transform.localRotation;
                        Vector3 t4 = rot.eulerAngles;
                        t4.y = 0;
                        _attack.casterEffectGo.transform.localRotation = Quaternion.Euler(t4);
                    }
                }

            }
            if (tSkill.rdSkill.soundCaster != null)
            {//播放释放时的声音
                _attack.casterSound = ESound.Create(go, "internalSound/" + tSkill.rdSkill.soundCaster.path);
            }

            // Active skills also update the battle speech line in the menu, marked as the player's
            // side or not by camp, and play the model's "_02" voice.
            if (tSkill.rdSkill.kind == RDSkill.Kind.Initiative)
            {
                if (UI.instance.uMain.uMenu != null) {
                    if (dUnit.campEnum == DCamp.CampEnum.Enemy) {
                        UI.instance.uMain.uMenu.UpdateFightSay(mUnit.dUnit.rdunit, 1, false);
                    } else {
                        UI.instance.uMain.uMenu.UpdateFightSay(mUnit.dUnit.rdunit, 1, true);
                    }
                }              
                ESound tSoundEmotion = Sound.instance.Play("internalSound/UnitSound/" + dUnit.rdunit.model.modelName + "_02");

                // Play may return null, for example when the sound cannot be played, so the volume
                // is set only on a real instance.
                if (tSoundEmotion != null) tSoundEmotion.audioSource.volume = 0.8f;
            }

            mUnit.PlayAnim(Cf.Anim.ATTACK, tRDUnitAnim.name, tAnimSpeed, -1, 0);

            // This listener marks the end of the windup; an interrupt before it fires stops
            // delivery, but the recovery delay below is still scheduled.
            mUnit.RegisterDeltaListener(tTimeShakeBefore, _attack.effectedByPause, (_objs) =>
            {
                if (!_attack.beenInterrupted)
                {
                    // From here on InterruptAtk cannot report an Interrupted result for this
                    // attack.
                    _attack.canBeenInterrupted = false; //_attack 不能再被中断
                    // Success is reported before any round is delivered, so the card is used up
                    // and mCurrentSkill is cleared even if the rounds land later.
                    ProcessSkillCastResult(Skill.CastResult.Success, _attack);

                    List<Atk.Round> tSubList = _attack.subList;
                    // Round times are relative to the first round, which lands right at the end of
                    // the windup; subList must have at least one round or this index throws.
                    float tTimeRate1 = tSubList[0].timeRate;
                    for (int i = 0; i < tSubList.Count; i++)
                    {
                        Atk.Round tSub = tSubList[i];
                        // With rates 0.3, 0.5 and 0.8 and a total time of 1.2 s, the rounds fire
                        // 0, 0.24 and 0.6 s after the windup.
                        float tTimeBtwn = (tSub.timeRate - tTimeRate1) * tTotalTime;
                        mUnit.RegisterDeltaListener(tTimeBtwn, _attack.effectedByPause, (_objs2) =>
                        {
                            // The index comes in as a listener argument instead of being captured,
                            // because a for loop shares one variable i across all iterations and a
                            // closure would see its final value.
                            int tIndex = (int)_objs2[0];
                            ProcessBetween(_attack, tSubList[tIndex]);//处理攻击中间
                            return;
                        }, i);
                    }
                }

                // The recovery timer starts after the windup, not at the start of the attack;
                // casterAtkCallback is checked for null because InterruptAtk calls it and then
                // clears it.
                mUnit.RegisterDelay(tTimeShakeAfter, _attack.effectedByPause, (_subObjs) =>
                {//整个攻击与动作结束
                    if (_attack.casterAtkCallback != null)
                    {
                        _attack.casterAtkCallback();
                    }
                    return;
                });
                return;
            });
        }

        /// <summary>
        /// 处理攻击中间.（本方攻击范围内的所有对方..或自身）
        /// </summary>
        void ProcessBetween(Atk _attack, Atk.Round _subInfo)
        {
            Skill tSkill = _attack.skill;
            //-------远程攻击
            if (tSkill.rdSkill.effectBarrage != null && tSkill.dUnit.rdunit.castRange > 1)
            {
                foreach (KeyValuePair<Unit, Atk.Round.Result> item in _subInfo.resultDic)
                {
                    Unit tUnitByAtk = item.Key; Atk.Round.Result tAtkInfo = item.Value;
                    RDParticle tRDP = tSkill.rdSkill.effectBarrage;

                    Vector3 tZero = new Vector3(tf.position.x, tf.position.y + 1, tf.position.z);//该特效释放起点,默认为自身在地上的投影
                    Cf.BlindingPosition tBP = tRDP.blindingPosition;
                    // The skill's own barrage blind point, if set, overrides the one stored on the
                    // particle data.
                    if (tSkill.rdSkill.effectBarrageBlindPoint != Cf.BlindingPosition.None)
                    {
                        tBP = tSkill.rdSkill.effectBarrageBlindPoint;//更换释放起点
                    }
                    tZero = mUnit.GetPositionByBlindingPos(tBP);
                    // The projectile is parented to the unit's parent, not the unit, so it does
                    // not follow the caster's later movement.
                    GameObject tEffect = Util3D.PlayParticleEffectRg(tf.parent, "internal" + tRDP.path, tZero, 5, -1, _attack.effectedByPause);
                    if (tUnitByAtk != null)
                    {
                        tEffect.transform.LookAt(tUnitByAtk.tf);
                    }
                    tEffect.transform.Rotate(tEffect.transform.localRotation.x, tEffect.transform.localRotation.y - 190, tEffect.transform.localRotation.z);

                    // When the projectile arrives it sends BeenAttacked to its target; a
                    // projectile with no target destroys itself, because no result handler will.
                    ESkillPath tESP = ESkillPath.Create(tEffect, unit, tUnitByAtk, tSkill.rdSkill.effectBarrageMoveSpd, _attack.effectedByPause, _param => {
                        ESkillPath tESPLocal = _param as ESkillPath;
                        if (tESPLocal.mTargetUnit != null)
                        {
                            tESPLocal.mTargetUnit.messageMgr.Create(MessageEnum.BeenAttacked, 0, tESPLocal.beenAttackedInfo).Send();
                        }
                        else
                        {
                            UnityEngine.Object.Destroy(tESPLocal.gameObject);
                        }
                        return;
                    });

                    // Linking result and projectile both ways lets ProcessBeenAttacked destroy the
                    // projectile on impact.
                    tAtkInfo.eSkillPath = tESP;
                    tESP.beenAttackedInfo = tAtkInfo;
                }
            }
            else
            {
                RDParticle tEnv = tSkill.rdSkill.effectEnv;
                if (tEnv != null)
                {
                    // With an area effect the hits go through its timed keys, so each target may
                    // be hit several times; without one, every target is hit at once.
                    ProcessEnoviron(_attack, _subInfo, () =>
                    {//处于环境中的人.一次致死damage
                        foreach (KeyValuePair<Unit, Atk.Round.Result> item in _subInfo.resultDic)
                        {
                            Unit tUnitByAtk = item.Key; Atk.Round.Result tAtkInfo = item.Value;
                            if (tUnitByAtk != null)
                            {
                                tUnitByAtk.messageMgr.Create(MessageEnum.BeenAttacked, 0, tAtkInfo).Send();
                            }
                        }
                        return;
                    });//处理环境
                }
                else
                {
                    foreach (KeyValuePair<Unit, Atk.Round.Result> item in _subInfo.resultDic)
                    {
                        Unit tUnitByAtk = item.Key; Atk.Round.Result tAtkInfo = item.Value;
                        if (tUnitByAtk != null)
                        {
                            tUnitByAtk.messageMgr.Create(MessageEnum.BeenAttacked, 0, tAtkInfo).Send();
                        }
                    }
                }
            }
            return;
        }

        /// <summary>
        /// 处理中间环境效果
        /// </summary>
        void ProcessEnoviron(Atk _attack, Atk.Round _infoList, MDele.MCallback _callback)
        {
            RDParticle rdp = _attack.skill.rdSkill.effectEnv;
            float tLength = rdp.length;
            List<float> tKeys = rdp.keys;
            List<float> tTimeList = new List<float>();
            foreach (float item in tKeys)
            {
                // Keys are fractions of the effect length: keys 0 and 0.5 on a 2 s effect give
                // hits at 0 s and 1 s.
                tTimeList.Add(item * tLength);
            }

            // An effect with no keys still hits once, right away.
            if (tTimeList.Count == 0)
            {
                tTimeList.Add(0);
            }

            foreach (KeyValuePair<Unit, Atk.Round.Result> item in _infoList.resultDic)
            {
                // Each result records how many hits it will get; ProcessBeenAttacked divides the
                // camera shake by this count.
                item.Value.cntDamage = tTimeList.Count;
            }

            foreach (float num in tTimeList)
            {
                // These delays ignore pause (false), unlike the attack's other timers, which use
                // the attack's own pause flag.
                mUnit.RegisterDelay(num, false, (_params) =>
                {
                    if (_callback != null) _callback();
                    return;
                });
            }

            //在中心生成特效
            List<Unit> list = _infoList.subSkill.GetTargets(false);
            if (list != null && list.Count > 0)
            {
                // Each vector holds the minimum and maximum on one axis, starting inverted so that
                // the first unit sets both.
                Vector2 x = new Vector2(float.MaxValue, float.MinValue);
                Vector2 y= new Vector2(float.MaxValue, float.MinValue);
                Vector2 z = new Vector2(float.MaxValue, float.MinValue);
                foreach (Unit item in list)
                {
                    Vector3 pos = item.tf.position;
                    x.x = Mathf.Min(x.x, pos.x);
                    x.y = Mathf.Max(x.y, pos.x);
                    y.x= Mathf.Min(y.x, pos.y);
                    y.y= Mathf.Max(y.y, pos.y);
                    z.x = Mathf.Min(z.x, pos.z);
                    z.y = Mathf.Max(z.y, pos.z);
                }
                // The effect is placed at the centre of the targets' bounding box and lasts 3 s
                // longer than the effect.
                Vector3 r1 = new Vector3((x.x + x.y)/2, (y.x + y.y)/2, (z.x + z.y) / 2);
                GameObject r = Util3D.PlayParticleEffectRg(mUnit.tf.parent,"internal"+ rdp.path, r1, tLength + 3, -1, false);
            }

        }

        /// <summary>
        /// 处理被技能命中的结果
        /// </summary>
        public void ProcessBeenAttacked(Atk.Round.Result _info)
        {
            Atk.Round.Result tAttackInfo = _info;
            Skill tSkill = tAttackInfo.skill;
            bool r = ChkAlive();
            // A dead unit takes no result, but its projectile is still destroyed so it does not
            // stay in the scene.
            if (!r)
            {//这个单位已经不活了
                if (tAttackInfo.eSkillPath != null)
                {
                    Destroy(tAttackInfo.eSkillPath.gameObject);
                }
                return;
            }

            // Processed before any feedback, so the later health and alive checks see the new
            // health.
            tAttackInfo.Process();//处理结果..修改生命

            if (tAttackInfo.eSkillPath != null)
            {
                Destroy(tAttackInfo.eSkillPath.gameObject);
            }

            if (_info.isHit)
            {
                ESound tS;
                if (tSkill.rdSkill.soundTaker != null)
                {
                    tS = ESound.Create(go, "internalSound/" + tSkill.rdSkill.soundTaker.path);
                }
                else
                {
                    tS = ESound.Create(go, "internalSound/Sound/J040_Skill");
                }

                DUnit tDUnit = tAttackInfo.unit.dUnit;//相当于 该单位本身的dUnit
                // Camera shake is limited to hits on own-camp units and on enemy bosses when
                // attacking a city.
                if ((tDUnit.campEnum == DCamp.CampEnum.Enemy && Dt.inst.mapOrCity == Cf.MapOrCityEnum.City && tDUnit.rdunit.boss) || tDUnit.campEnum == DCamp.CampEnum.We)
                {//是boss&&进攻城池  ||  我方单位
                    if (tSkill.rdSkill.kind == RDSkill.Kind.Initiative && tSkill.rdSkill.kindEffect == RDSkill.KindEffect.Damage)
                    {//攻击使出的是技能卡，并且有damage
                        // The shake is shared across all hits in a round, e.g. 2 area hits on 5
                        // targets give 0.5 / 10 = 0.05 s each.
                        float tTime = 0.5f / (_info.cntDamage * _info.count.resultDic.Count);
                        Cam.instance.SetShakeEffectPanel(Cam.instance.cameraSceneParentGo, tTime, tTime);
                    }
                }

                RDParticle t7 = tSkill.rdSkill.effectTaker;
                if (t7 != null)
                {//播放效果在自己身上
                    Vector3 t8 = tf.position;
                    Vector3 t9 = mUnit.GetPositionByBlindingPos(t7.blindingPosition);
                    // ChestPoint effects get an extra camp-dependent sideways offset; every other
                    // position uses only the offset from the unit's root.
                    if (t7.blindingPosition == Cf.BlindingPosition.ChestPoint)
                    {
                        t8 = t9 - t8;
                        if (dUnit.campEnum == DCamp.CampEnum.We)
                        {
                            t8.x += 1F;
                        }
                        else
                        {
                            t8.x -= 1F;
                        }
                        if (dUnit.campEnum == DCamp.CampEnum.We)
                        {
                            t8.z += 0.5f;
                        }
                        else
                        {
                            t8.z += 0.5f;
                        }
                    }
                    else
                    {
                        t8 = t9 - t8;//相对于tf
                    }

                    Util3D.PlayParticleEffectRg(tf, "internal" + t7.path, t8, 3, -1, false);
                }

                mUnit.SetEffectColor(0xdd0000ff);//闪红
                // The colour factor goes up over 0.2 s and then a second tween brings it back to
                // 0, giving a short flash.
                mUnit.SetEffectColorFactorTween(0.5f, 0.2f, UITweener.Style.Once, () =>
                {
                    mUnit.SetEffectColorFactorTween(0.0f, 0.2f, UITweener.Style.Once);
                });
            }
            else
            {
                ESound.Create(go, "internalSound/Fight/sound_hit_miss/miss_06");
            }

            float tTime1 = 0;
            bool tBeenAtk = false;//是否播放被攻击动作
            // A hit reaction plays only for hits that interrupt, and is suppressed while this unit
            // is casting an active skill or when the hit is a cure.
            if (_info.isInterrupt)
            {//被强制打断
                tBeenAtk = true;
            }
            if (mCurrentSkill != null && mCurrentSkill.rdSkill.kind == RDSkill.Kind.Initiative)
            {//主动技能不打断
                tBeenAtk = false;
            }
            if (_info.isCure)
            {//治疗不播放动作
                tBeenAtk = false;
            }
            if (tBeenAtk && ChkAlive())
            {
                if (tSkill.rdSkill.kind == RDSkill.Kind.Initiative)
                {
                    // Active skills pause other animation, so the reaction is switched to unscaled
                    // time to keep it playing.
                    mUnit.SetAnimatorUpdateMode(AnimatorUpdateMode.UnscaledTime);//动画不受时间影响
                }
                tTime1 = mUnit.PlayAnimAndAfter(Cf.Anim.BEENATTACKED, Cf.Anim.ATTACK_IDLE, 0, 1);
            }

            // The sub skill is told the effect is over 1 s after the reaction ends, or after 1 s
            // with no reaction; this is scheduled even for a killing hit.
            mUnit.RegisterDeltaListener(tTime1 + 1, false, (_subParams) =>
            {
                tAttackInfo.subSkill.SetCallbackWhenEffectedOver(unit);
                return;
            });
            if (unit.dUnit.hpLeft <= 0)
            {
                return;
            }
            // A living unit hit while it has no target lets the policy center choose a response to
            // the attacker.
            if (ChkAlive() && unit.target == null)
            {
                //反击或呆若木鸡
                unit.policyCenter.ProcessAttackedWhenNonTarget(unit, tSkill.unit);
            }
        }

        /// <summary>
        /// 处理死亡
        /// </summary>
        public void ProcessDeath(Atk.Round.Result _info, MDele.MCallback _callback)
        {
            mUnit.RemoveEffectWhenDead();
            if (dUnit.skillCurseDeath != null)
            {
                dUnit.skillCurseDeath.ProcessDeath();
            }

            ESound tSoundEmotion = Sound.instance.Play("internalSound/UnitSound/" + dUnit.rdunit.model.modelName + "_03");
            if (UI.instance.uMain.uMenu != null) {
                if (dUnit.campEnum == DCamp.CampEnum.Enemy) {
                    UI.instance.uMain.uMenu.UpdateFightSay(mUnit.dUnit.rdunit, 2, false);
                } else {
                    UI.instance.uMain.uMenu.UpdateFightSay(mUnit.dUnit.rdunit, 2, true);
                }
            }
        
            if (tSoundEmotion != null) tSoundEmotion.audioSource.volume = 0.8f;

            // Death, like other key moments, uses unscaled time so the animation plays even during
            // a pause.
            mUnit.SetAnimatorUpdateMode(AnimatorUpdateMode.UnscaledTime);//动画不受时间影响
            float tTime2 = mUnit.PlayAnim(Cf.Anim.DEATH);
            // Drops and the callback wait for the animation length that PlayAnim returns.
            mUnit.RegisterDeltaListener(tTime2, false, (_objs) =>
            {
                DropSomething();//死亡掉落
                _callback();
                return;
            });
            if (mUnit.mBloodCont != null)
            {
                mUnit.mBloodCont.active = false;
            }
            mUnit.SetDeathWarning(false);

            if (eventDeath != null)
                eventDeath(unit);
            List<Unit> tUnitList = unit.policyCenter.unitList;
            List<Unit> tUnitList2 = unit.policyCenter.opponentPolicyCenter.unitList;
            // Teammates get three triggers and opponents get two; the dying unit is skipped only
            // in its own team's list.
            for (int i = 0, iLen = tUnitList.Count; i < iLen; i++)
            {
                Unit u = tUnitList[i];
                if (u != unit && u != null)
                {
                    u.aUnit.CastPassivityAndLeaderSkill(RDSkillEvent.ConditionValid.DeathByWeTeam);
                    u.aUnit.CastPassivityAndLeaderSkill(RDSkillEvent.ConditionValid.DeathByAnyOne);
                    u.aUnit.CastPassivityAndLeaderSkill(RDSkillEvent.ConditionValid.UnitCountLessThanXXX);
                }
            }
            for (int i = 0, iLen = tUnitList2.Count; i < iLen; i++)
            {
                Unit u = tUnitList2[i];
                if (u != null)
                {
                    u.aUnit.CastPassivityAndLeaderSkill(RDSkillEvent.ConditionValid.DeathByEnemyTeam);
                    u.aUnit.CastPassivityAndLeaderSkill(RDSkillEvent.ConditionValid.DeathByAnyOne);
                }
            }
        }

        /// <summary>
        /// 攻击结果:当攻击结果产生时
        /// </summary>
        void ProcessSkillCastResult(Skill.CastResult _castResult, Atk _attack)
        {
            _attack.skill.ProcessWhenCastHasResult(unit, _castResult);
            SetSkillCardAfterUse(_castResult, _attack);

            if (_attack.skill == mCurrentSkill)
            {
                mCurrentSkill = null;
            }
        }

        /// <summary>
        /// 释放被动技能和主公技能
        /// </summary>
        /// <param name="_condition">触发条件</param>
        /// <param name="_result">要传递的参数</param>
        public void CastPassivityAndLeaderSkill(RDSkillEvent.ConditionValid _condition, Atk.Round.Result _result = null)
        {
            for (int i = 0; i < passivitySkillList.Count; i++)
            {
                Skill tSkill = passivitySkillList[i];
                List<SkillEvent> tSEList = tSkill.sub.skillEventList;
                foreach (SkillEvent tSE in tSEList)
                {
                    if (tSE.rdSkillEvent.conditionValid == _condition)
                    {//受到知道的影响的属性
                        List<Unit> tTargetList = tSE.GetTargetList();
                        if (tTargetList != null && tTargetList.Count > 0)
                        {
                            foreach (Unit tUnit in tTargetList)
                            {
                                SkillProperty tSP = null;
                                bool tNewSP = true;
                                foreach (SkillProperty tSP2 in mInUsingSkillPropertyList)
                                {
                                    if (tSP2.unit == tUnit && tSP2.rdSkillEvent.property == tSE.rdSkillEvent.property && tSP2.skillEvent == tSE)
                                    {
                                        tSP = tSP2;

                                        if (tSP2.rdSkillEvent.updateType == RDSkillEvent.UpdateType.Unique)
                                        {
                                            tNewSP = false;
                                        }
                                        break;
                                    }
                                }
                                if (tNewSP)
                                {
                                    SkillProperty tSkillProperty = SkillProperty.Create(tSE, tUnit);
                                    tSkillProperty.result = _result;
                                    // ChkEnter can refuse the new property, in which case any
                                    // existing one stays.
                                    if (tSkillProperty.ChkEnter())
                                    {
                                        if (tSkillProperty.rdSkillEvent.updateType == RDSkillEvent.UpdateType.Cover && tSP != null)
                                        {//原有的技能属性被清理掉
                                            tSP.Leave();
                                            mInUsingSkillPropertyList.Remove(tSP);
                                        }
                                        mInUsingSkillPropertyList.Add(tSkillProperty);
                                        tSkillProperty.Enter();
                                    }
                                }
                            }
                        }
                        else
                        {
                            UtilG.LogWarning("CastPassivityAndLeaderSkill 该事件没有目标. se.id = " + tSE.rdSkillEvent.id);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// 离开使用中的技能属性:当满足符合条件
        /// </summary>
        public void LeftSkillPropertyOfInUsing(RDSkillEvent.ConditionDispose _condition)
        {
            // After RemoveAt the index is stepped back so the next element, which has moved into
            // slot i, is not skipped; the property is removed from the list before its Leave runs.
            for (int i = 0; i < mInUsingSkillPropertyList.Count; i++)
            {
                SkillProperty tSP = mInUsingSkillPropertyList[i];
                if (tSP.rdSkillEvent.conditionDispose == _condition)
                {
                    bool tResult = tSP.ChkLeave();
                    if (tResult)
                    {
                        mInUsingSkillPropertyList.RemoveAt(i);
                        i--;
                        tSP.Leave();
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// 死亡掉落
        /// </summary>
        public void DropSomething()
        {
            if (dUnit.campEnum == DCamp.CampEnum.Enemy)
            {
                int dropTimes = 1;
                int total = 0;
                foreach (RDUnit.DropJudge judge in dUnit.rdunit.dropJudgeList)
                {
                    // Each judge gets a half-open band [min, max) of width relativeRate; rates 3
                    // and 1 give bands [0,3) and [3,4) with a total of 4.
                    judge.minValue = total;
                    total += judge.relativeRate;
                    judge.maxValue = total;
                }

                // The integer Range excludes its upper bound, so the roll runs from 0 to total; a
                // roll equal to total is in no band and leaves dropTimes at 1.
                int roll = UnityEngine.Random.Range(0, total + 1);
                foreach (RDUnit.DropJudge judge in dUnit.rdunit.dropJudgeList)
                {
                    if (judge.minValue <= roll && judge.maxValue > roll)
                    {
                        dropTimes = judge.cnt;
                        break;
                    }
                }
                // Bands are rebuilt for every drop, with the same results each time, since the
                // rates do not change.
                for (int n = 0; n < dropTimes * Dt.inst.currentLevel.doubleNum; n++)
                {
                    total = 0;
                    foreach (RDUnit.DropItem item in dUnit.rdunit.dropItemList)
                    {
                        item.minValue = total;
                        total += item.relativeRate;
                        item.maxValue = total;
                    }
                    roll = UnityEngine.Random.Range(0, total + 1);
                    foreach (RDUnit.DropItem item in dUnit.rdunit.dropItemList)
                    {
                        // Items with a non-positive id or count are never dropped, and a roll in
                        // their band drops nothing.
                        if (item.minValue <= roll && item.maxValue > roll && item.i > 0 && item.cnt > 0)
                        {
                            RgContainer dropCont = RgCreator.CreateContainer(World.instance.sceneUMain, "mDropInfoCont");
                            dropCont.tf.position = tf.position;
                            dropCont.SetRot(Cam.instance.cameraSceneTf.rotation, false);
                            RDUnit.DropItem dropItem = item;
                            // Each drop is handed to the player-side policy center for pickup and
                            // also added to the level's running drop totals, keyed by item id.
                            World.instance.policyCenterWe.PickUpDropInfo(dropCont, dropItem);
                            if (Dt.inst.dropInfoMap.ContainsKey(dropItem.i))
                            {
                                Dt.inst.dropInfoMap[dropItem.i] += dropItem.cnt;
                            }
                            else
                            {
                                Dt.inst.dropInfoMap.Add(dropItem.i, dropItem.cnt);
                            }
                            break;
                        }
                    }

                }

                // The second table works the same way but spawns a different container.
                dropTimes = 1;
                total = 0;
                foreach (RDUnit.DropJudge judge in dUnit.rdunit.dropJudgeList2)
                {
                    judge.minValue = total;
                    total += judge.relativeRate;
                    judge.maxValue = total;
                }

                roll = UnityEngine.Random.Range(0, total + 1);
                foreach (RDUnit.DropJudge judge in dUnit.rdunit.dropJudgeList2)
                {
                    if (judge.minValue <= roll && judge.maxValue > roll)
                    {
                        dropTimes = judge.cnt;
                        break;
                    }
                }
                for (int n = 0; n < dropTimes * Dt.inst.currentLevel.doubleNum; n++)
                {
                    total = 0;
                    foreach (RDUnit.DropItem item in dUnit.rdunit.dropItemList2)
                    {
                        item.minValue = total;
                        total += item.relativeRate;
                        item.maxValue = total;
                    }
                    roll = UnityEngine.Random.Range(0, total + 1);
                    foreach (RDUnit.DropItem item in dUnit.rdunit.dropItemList2)
                    {
                        if (item.minValue <= roll && item.maxValue > roll && item.i > 0 && item.cnt > 0)
                        {
                            RgContainer dropCont2 = RgCreator.CreateContainer(World.instance.sceneUMain, "mDropInfoContTwo");
                            dropCont2.tf.position = tf.position;
                            dropCont2.SetRot(Cam.instance.cameraSceneTf.rotation, false);
                            RDUnit.DropItem dropItem2 = item;
                            World.instance.policyCenterWe.PickUpDropInfo(dropCont2, dropItem2);
                            if (Dt.inst.dropInfoMap.ContainsKey(dropItem2.i))
                            {
                                Dt.inst.dropInfoMap[dropItem2.i] += dropItem2.cnt;
                            }
                            else
                            {
                                Dt.inst.dropInfoMap.Add(dropItem2.i, dropItem2.cnt);
                            }
                            break;
                        }
                    }

                }

            }

        }
        #region 行为判断
        /// <summary>
        /// A unit counts as alive only with its data present, health above 0 and not in the death
        /// state; a missing state machine is not treated as death.
        /// </summary>
        public bool ChkAlive()
        {//判断本单位存活
            if (unit == null || unit.dUnit == null) return false;
            if (unit.dUnit.hpLeft <= 0) return false;
            if (unit.stateMachine != null && unit.stateMachine.currentState != null && unit.stateMachine.currentState.stateEnum == StateEnum.STA_DEATH) return false;
            return true;
        }

        /// <summary>
        /// 检查是否可以驱动技能.技能攻击中不能驱动另一个技能
        /// 即以此来判断是否中断该技能
        /// </summary>
        public bool ChkCanDriveAttack()
        {
            if (unit.stateMachine.currentState.stateEnum == StateEnum.STA_ATTACK) return false;
            if (!ChkAlive()) return false;
            if (dUnit.beenFrozenPoint > 0) return false;
            if (dUnit.beenVertigoPoint > 0) return false;
            return true;
        }

        /// <summary>
        /// 检查目标
        /// </summary>
        public bool ChkTarget(Unit _unit)
        {
            if (_unit == null) return false;
            if (_unit.dUnit.hpLeft <= 0) return false;
            if (_unit.stateMachine == null) return false;
            if (_unit.stateMachine.currentState.stateEnum == StateEnum.STA_DEATH) return false;
            return true;
        }
        #endregion
        #region 技能卡
        /// <summary>
        /// 开始接受
        /// </summary>
        public void StartReciveSkillCard(UCard _ucard)
        {
            // The card's skill is copied into the usable skills before the card is listed, so
            // selection in Update can find it.
            dUnit.CopySkillFromLibToUse(_ucard.dSkill);
            skillCardList.Add(_ucard);
            mUnit.SetCachedCardCont(_ucard, true);
            if (mCurrentSkill == null && mCdPublic.stateEnum == CdPublic.StateEnum.CD)
            { //技能中的时候，需要一段时间播放动作..
                mCdPublic.stateEnum = CdPublic.StateEnum.Reset;
            }
            else
            {
                if (mCurrentAttack != null && mCurrentAttack.skill.rdSkill.kind == RDSkill.Kind.Normal)
                {
                    InterruptAtk(mCurrentAttack);
                }
            }
        }

        /// <summary>
        /// Only the first interrupt while interruptible reports Interrupted; the caster effect,
        /// sound and callback are cleaned up on every call.
        /// </summary>
        void InterruptAtk(Atk _atk)
        {
            if (_atk.canBeenInterrupted && !_atk.beenInterrupted)
            {
                _atk.canBeenInterrupted = false;
                _atk.beenInterrupted = true;
                if (_atk.skill.rdSkill.kind == RDSkill.Kind.Initiative)
                {
                    mUnit.ShowFloatWord(Lang.inst().Get(Cf.CN_EnumerateType.pop_ups, 913) + ":" + _atk.skill.rdSkill.name, true, 0xfdd000ff, 0xdade00ff, 0x3f3416ff, false,false);
                }
                ProcessSkillCastResult(Skill.CastResult.Interrupted, _atk);
            }

            if (_atk.casterEffectGo != null)
            {
                Destroy(_atk.casterEffectGo);
            }
            if (_atk.casterSound != null)
            {
                _atk.casterSound.Dispose(0, true);
            }
            if (_atk.casterAtkCallback != null)
            {
                _atk.casterAtkCallback();
                // The callback is cleared after it runs, so the recovery delay in ProcessAttack
                // does not call it again.
                _atk.casterAtkCallback = null;
            }
        }

        /// <summary>
        /// 施放技能卡
        /// </summary>
        public void ApplySkillCard(Atk _atk)
        {
            Skill tSkill = _atk.skill;
            if (tSkill.rdSkill.kind == RDSkill.Kind.Initiative)//主动技能卡
            {
                UCard tUCard = null;
                foreach (UCard t1 in unit.aUnit.skillCardList)
                {
                    if (t1.dSkill == tSkill)
                    {
                        tUCard = t1;
                        break;
                    }
                }
                unit.mUnit.ShowFloatWord(tSkill.rdSkill.name, true, 0xed6c00ff, 0xb60081ff, 0x420d27ff, false, true);

                UMain tUMain = UI.instance.uMain;
                PolicyCenter.PreviewSkillEffectSelf(unit, true, tSkill);//只是技能释放者自己看到技能卡的名字

                mUnit.SetAnimByPause(false);//继续允许此角色播放动画
                // The preview ends at 93% of the animation and the pause comes back at 100%, e.g.
                // a 1.5 s animation at speed 1 gives 1.395 s and 1.5 s.
                float ttd = tSkill.rdUnitAnim.length / _atk.animSpeed;
                tUMain.uMenu.RegisterDelay(() => { //预览结束..
                    PolicyCenter.PreviewSkillEffectSelf(unit, false, tSkill);
                }, ttd * 0.93f);
                tUMain.uMenu.RegisterDelay(() => {
                    unit.mUnit.SetAnimByPause(true);/// 进入时间暂停状态

                }, ttd);

                if (tUCard != null)
                {
                    unit.mUnit.SetCachedCardCont(tUCard, false);
                }
            }
        }


        /// <summary>
        /// 当攻击技能命中，才消除技能卡
        /// </summary>
        void SetSkillCardAfterUse(Skill.CastResult _castResult, Atk _attack)
        {
            //施放了一个技能卡
            Skill tSkill = _attack.skill;
            // With no cards queued this does nothing, so normal skills pass through.
            if (skillCardList.Count > 0)
            { //使用了技能卡就要删掉它
                UCard tUCard = null;
                for (int i = 0; i < skillCardList.Count; i++)
                {
                    UCard t = skillCardList[i];
                    if (t.dSkill == tSkill)
                    {
                        tUCard = t;
                        skillCardList.Remove(t);
                        break;
                    }
                }
                if (tUCard != null)
                {
                    if (_castResult == Skill.CastResult.Success)
                    {
                        SetSkillCardCallback(_attack);
                        PolicyCenter.ShowHUDBySkillEffect(unit, _attack.beenAttackedList);
                    }
                    else
                    {
                        SetTryRemoveSkillCardLockState(true, tSkill);
                    }
                }
            }
        }

        void SetSkillCardCallback(Atk _attack)
        {
            // Hands the affected units to the sub skill with a callback for when their effect
            // ends.
            _attack.subSkill.SetCacheEffectedList(_attack.beenAttackedList, SetTryRemoveSkillCardLockState);
        }

        void SetTryRemoveSkillCardLockState(bool _result, Skill _dSkill)
        {
        }
        #endregion

        #region 被动技能中的反击
        /// <summary>
        /// Resetting the shared cooldown sets its time to 0, so the next Update can select a skill
        /// against the new target right away.
        /// </summary>
        public void counterattackImmediately(Unit target)
        {
            mCdPublic.stateEnum = CdPublic.StateEnum.Reset;
            mUnit.SetTarget(target);
        }
        #endregion

        #region 变量
        /// <summary>
        /// 团队CD(范畴:同一队内,释放另一个技能的CD,也有可能只有A技能释放后需要CD)
        /// </summary>
        public class CdPublic
        {
            Unit unit;
            public float remindingTime;
            StateEnum mStateEnum;
            public enum StateEnum
            {
                Reset,//空
                CD,
                Locked//没有CD事件,把时间设为一个大于0的数
            }
            /// <summary>
            /// Private so that instances come only from Create, which binds the unit that the CD
            /// setter reads.
            /// </summary>
            private CdPublic() { }

            public StateEnum stateEnum
            {
                get { return mStateEnum; }
                set
                {
                    switch (value)
                    {
                        case StateEnum.Reset:
                            remindingTime = 0;
                            break;
                        case StateEnum.CD:
                            remindingTime = unit.dUnit.skillInterval;
                            break;
                        default:
                            break;
                    }
                    mStateEnum = value;
                }
            }

            /// <summary>
            /// Writes the backing field directly, so remainingTime starts at 0 without running the
            /// setter.
            /// </summary>
            public static CdPublic Create(Unit mUnit)
            {
                CdPublic rSkillCD = new CdPublic();
                rSkillCD.unit = mUnit;
                rSkillCD.mStateEnum = StateEnum.Reset;

                return rSkillCD;
            }
        }

        /// <summary>
        /// Whether the unit is in battle; only In enables targeting and casting in Update.
        /// </summary>
        public enum StateBattleEnum : int
        {
            Out,
            In
        }
        #endregion
    }
}
