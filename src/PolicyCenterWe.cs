/*
 * Runs the player's side of a battle. It builds the team from the loaded unit data, walks it
 * toward the enemy, starts each fight, and reacts to deaths and wins. Control is driven by
 * teamState in Update: a team that is out of battle while enemies are present falls into the
 * default branch. That branch plans a destination for each unit and polls until all have arrived,
 * then sets InBattle and calls StartFight. A win arrives through OnWin, which stores the result in
 * the static isLastWin and, unless a tutorial step takes over, schedules DealWin. A stage win
 * heals the team and leads through StartNextBattle back to ToOutOfBattle; a final win plays the
 * win animation and reports the result from the WinAnim state. Delayed steps use Invoke with
 * method names as strings, so renaming those methods breaks the chain without a compile error.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

namespace mivitia.VeldeTor
{
    public class PolicyCenterWe : PolicyCenter
    {
        /// <summary>
        /// Destination for each unit in the current approach, filled by
        /// CaculateTowardPosWhenGoFight. It is cleared at the start of each approach, so Add does
        /// not throw on units carried over from the previous wave.
        /// </summary>
        Dictionary<Unit, Vector3> mCachedTowardPosWhenTeamMoving = new Dictionary<Unit, Vector3>();
        /// <summary>
        /// Units still on their way to their destination. Each unit's move-complete callback
        /// removes it, and CheckAllLifeMoveComplete drops null or dead ones; when the list reaches
        /// zero the fight starts.
        /// </summary>
        List<Unit> mCachedTowardPosWhenTeamMovingList = new List<Unit>();
        Vector3 camPosOffset = new Vector3(-11.2f, -10f, 0f);
        Vector3 camRotOffset = new Vector3(-13f, -19f, 0f);
        bool lockPosZ = true;

        TweenPosition mCamTweenPos;

        /// <summary>
        /// When true, the InBattle branch of Update leaves the camera alone even if the fight
        /// midpoint drifts off centre. It is reset to false once the team has arrived.
        /// </summary>
        public bool inFightAdjusting = false;
        /// <summary>
        /// Static; OnWin writes it and DealWin, invoked a second later, reads it. True takes the
        /// final-win path in DealWin (result music, win animation, battle result). False takes the
        /// stage-win path (heal, then the next battle).
        /// </summary>
        public static bool isLastWin = false;
        /// <summary>
        /// Seconds spent in the WinAnim state; reset to zero when the result is handled after 0.5
        /// s.
        /// </summary>
        float mWinAnimTimer = 0f;

        /// <summary>
        /// World z that the camera keeps during the approach and the battle, taken from the
        /// leader's destination and raised by 5 when fighting a boss.
        /// </summary>
        float camPosZ;
        /// <summary>
        /// Spawns one hidden unit for each entry of Dt.inst.weDUnitList, at the scene's point0.
        /// Each entry's (teamIndexNewX, teamIndexNewY) must be a key in UnitBox.weUnitBoxDic or the
        /// lookup throws. The first unit stands exactly on point0, and every other unit is placed
        /// by its box's offset from the first unit's box, with 2D y mapped to world z. Example:
        /// first box centre (2,1), this box (3,2), jitter +0.2 and scaleFactor (sx,sy) give point0
        /// + (1.2·sx, 0, 1·sy).
        /// </summary>
        public override void Init()
        {
            campEnum = DCamp.CampEnum.We;
            teamPolicyEnum = PolicyEnum.AttackNearestToDeath; //默认我方的攻击策略，从最近死亡距离的怪开始攻击
            base.Init();

            Vector3 newTeamInitPoint = UtilG.GetVector3FromString(ULoading.destScene.point0);
            Vector2 firstPoint = Vector2.zero;
            for (int i = 0; i < Dt.inst.weDUnitList.Count; i++)
            {
                DUnit _DUnit = Dt.inst.weDUnitList[i];
                Vector2 newPoint = new Vector2(_DUnit.rdunit.teamIndexNewX, _DUnit.rdunit.teamIndexNewY);
                UnitBox _UnitBox = UnitBox.weUnitBoxDic[newPoint];
                Unit tUnit = Unit.Create<Unit, MUnit, AUnit>(world, _DUnit);
                tUnit.Init(_UnitBox);
                tUnit.RY = -90f;
                // Every spawned unit starts at its full configured hp.
                tUnit.dUnit.hpLeft = tUnit.dUnit.rdunit.hp;
                tUnit.name = "我方:" + tUnit.dUnit.rdunit.name;
                _DUnit.unitBox = _UnitBox;

                Vector3 addOn = Vector3.zero;
                if (i == 0)
                {
                    addOn = newTeamInitPoint;
                    firstPoint = newPoint;
                }
                else
                {
                    // The x jitter of up to half a cell is added before scaling, so its size in
                    // the world also depends on scaleFactor.x.
                    Vector2 delta = _UnitBox.center - UnitBox.weUnitBoxDic[firstPoint].center;
                    delta.x += UnityEngine.Random.Range(-0.5f, 0.5f);
                    delta.x *= UnitBox.scaleFactor.x;
                    delta.y *= UnitBox.scaleFactor.y;
                    addOn = newTeamInitPoint + new Vector3(delta.x, 0, delta.y);
                }
                tUnit.mUnit.SetPosition(addOn);
                // Deaths report back to OnUnitDeath, which keeps unitList limited to the living
                // units.
                tUnit.aUnit.eventDeath += OnUnitDeath;

                //生成出来的时候先隐藏
                tUnit.mUnit.SetVisible(false);

                unitList.Add(tUnit);
            }
            UnitBox.ResetByEnum(DCamp.CampEnum.We);
            policyCard.InitCard();
        }

        /// <summary>
        /// Stops all movement, then decides whether to enter battle now. Outside guide mode, and in
        /// guide mode when no listed step applies, tIsbool ends up true and CallGuidFunc runs 0.2 s
        /// later. When a tutorial step is triggered instead, power growth and the enemy's frantic
        /// ticking are switched off and the guide UI is advanced. On that path the battle is not
        /// entered from here; entry then depends on a call to the public CallGuidFunc.
        /// </summary>
        void StartFight()
        {
            UtilG.Log("StartFight");
            ProcessCommand(CommandEnum.StopMove);

            bool tIsbool = false;
            if (Cf.IS_GUIDE)
            {
                // This is enemyGroupNum minus the number of entries in enemyDUnitDic. The level
                // checks below compare it with enemyGroupNum, which matches only when
                // enemyDUnitDic is empty. Example: 3 groups and 0 entries give 3, equal; 3 groups
                // and 1 entry give 2, not equal, so the step is skipped and the fight starts
                // normally.
                int tFirstEnemyNum = (Dt.inst.enemyGroupNum - Dt.inst.enemyDUnitDic.Count);
                UtilG.Log("Cf.GUIDE_STEP==============开始战斗==============" + Cf.GUIDE_STEP);
                UtilG.Log("Cf.GUIDE_STEP_IDX===========开始战斗=================" + Cf.GUIDE_STEP_IDX);
                if (Cf.IsHaveGuide(Cf.GuideStep.Step_four_one) && Cf.GUIDE_STEP == Cf.GuideStep.Step_four_one)
                {
                    // Only at index 5 of Step_four_one does this branch pause the fight and move
                    // the guide to index 6; any other index gives a normal start.
                    if (Cf.GUIDE_STEP_IDX == 5)
                    {
                        if (World.instance != null)
                        {
                            if (World.instance.policyCenterWe != null && World.instance.policyCenterWe.policyCard != null && World.instance.policyCenterWe.policyCard.policyCardUser != null)
                            {
                                World.instance.policyCenterWe.policyCard.policyCardUser.enabledPowerGrow = false;
                            }
                            if (World.instance.policyCenterEnemy != null)
                            {
                                World.instance.policyCenterEnemy.franticTicking = false;
                            }
                        }
                        Cf.GUIDE_STEP_IDX = 6;
                        UI.instance.uMain.UpdateGuide();
                    }
                    else
                    {
                        tIsbool = true;
                    }
                }
                else if (Dt.inst.currentLevel.id == 100102)
                {
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_ten) && Dt.inst.enemyGroupNum == tFirstEnemyNum)
                    {
                        if (World.instance != null)
                        {
                            if (World.instance.policyCenterWe != null && World.instance.policyCenterWe.policyCard != null && World.instance.policyCenterWe.policyCard.policyCardUser != null)
                            {
                                World.instance.policyCenterWe.policyCard.policyCardUser.enabledPowerGrow = false;
                            }
                            if (World.instance.policyCenterEnemy != null)
                            {
                                World.instance.policyCenterEnemy.franticTicking = false;
                            }
                        }

                        Cf.GUIDE_STEP = Cf.GuideStep.Step_ten;
                        Cf.GUIDE_STEP_IDX = 1;
                        UI.instance.uMain.UpdateGuide();

                    }
                    else
                    {
                        tIsbool = true;
                    }
                }
                else if (Dt.inst.currentLevel.id == 100104)
                {
                    // Unlike the other levels, this step does not check the enemy count, and it
                    // hands over to GuideManager.DoCompulsionGuide rather than UpdateGuide.
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_fifteen))
                    {
                        if (World.instance != null)
                        {
                            if (World.instance.policyCenterWe != null && World.instance.policyCenterWe.policyCard != null && World.instance.policyCenterWe.policyCard.policyCardUser != null)
                            {
                                World.instance.policyCenterWe.policyCard.policyCardUser.enabledPowerGrow = false;
                            }
                            if (World.instance.policyCenterEnemy != null)
                            {
                                World.instance.policyCenterEnemy.franticTicking = false;
                            }
                        }
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_fifteen;
                        Cf.GUIDE_STEP_IDX = 1;
                        GuideManager.DoCompulsionGuide(this, UI.instance.uMain);



                    }
                    else
                    {
                        tIsbool = true;
                    }
                }
                else if (Dt.inst.currentLevel.id == 100207)
                {
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_twenty_five) && Dt.inst.enemyGroupNum == tFirstEnemyNum)
                    {
                        if (World.instance != null)
                        {
                            if (World.instance.policyCenterWe != null && World.instance.policyCenterWe.policyCard != null && World.instance.policyCenterWe.policyCard.policyCardUser != null)
                            {
                                World.instance.policyCenterWe.policyCard.policyCardUser.enabledPowerGrow = false;
                            }
                            if (World.instance.policyCenterEnemy != null)
                            {
                                World.instance.policyCenterEnemy.franticTicking = false;
                            }
                        }
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_twenty_five;
                        Cf.GUIDE_STEP_IDX = 1;
                        UI.instance.uMain.UpdateGuide();
                    }
                    else
                    {
                        tIsbool = true;
                    }
                }
                else if (Dt.inst.currentLevel.id == 100307)
                {
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_twenty_nine) && Dt.inst.enemyGroupNum == tFirstEnemyNum)
                    {
                        if (World.instance != null)
                        {
                            if (World.instance.policyCenterWe != null && World.instance.policyCenterWe.policyCard != null && World.instance.policyCenterWe.policyCard.policyCardUser != null)
                            {
                                World.instance.policyCenterWe.policyCard.policyCardUser.enabledPowerGrow = false;
                            }
                            if (World.instance.policyCenterEnemy != null)
                            {
                                World.instance.policyCenterEnemy.franticTicking = false;
                            }
                        }
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_twenty_nine;
                        Cf.GUIDE_STEP_IDX = 1;
                        UI.instance.uMain.UpdateGuide();
                    }
                    else
                    {
                        tIsbool = true;
                    }
                }
                else if (Dt.inst.currentLevel.id == 100407)
                {
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_thirty_three) && Dt.inst.enemyGroupNum == tFirstEnemyNum)
                    {
                        if (World.instance != null)
                        {
                            if (World.instance.policyCenterWe != null && World.instance.policyCenterWe.policyCard != null && World.instance.policyCenterWe.policyCard.policyCardUser != null)
                            {
                                World.instance.policyCenterWe.policyCard.policyCardUser.enabledPowerGrow = false;
                            }
                            if (World.instance.policyCenterEnemy != null)
                            {
                                World.instance.policyCenterEnemy.franticTicking = false;
                            }
                        }
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_thirty_three;
                        Cf.GUIDE_STEP_IDX = 1;
                        UI.instance.uMain.UpdateGuide();
                    }
                    else
                    {
                        tIsbool = true;
                    }
                }

                else if (Dt.inst.currentLevel.id == 100507)
                {
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_thirty_seven) && Dt.inst.enemyGroupNum == tFirstEnemyNum)
                    {
                        if (World.instance != null)
                        {
                            if (World.instance.policyCenterWe != null && World.instance.policyCenterWe.policyCard != null && World.instance.policyCenterWe.policyCard.policyCardUser != null)
                            {
                                World.instance.policyCenterWe.policyCard.policyCardUser.enabledPowerGrow = false;
                            }
                            if (World.instance.policyCenterEnemy != null)
                            {
                                World.instance.policyCenterEnemy.franticTicking = false;
                            }
                        }
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_thirty_seven;
                        Cf.GUIDE_STEP_IDX = 1;
                        UI.instance.uMain.UpdateGuide();
                    }
                    else
                    {
                        tIsbool = true;
                    }
                }
                else if (Dt.inst.currentLevel.id == 100607)
                {
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_forty_one) && Dt.inst.enemyGroupNum == tFirstEnemyNum)
                    {
                        if (World.instance != null)
                        {
                            if (World.instance.policyCenterWe != null && World.instance.policyCenterWe.policyCard != null && World.instance.policyCenterWe.policyCard.policyCardUser != null)
                            {
                                World.instance.policyCenterWe.policyCard.policyCardUser.enabledPowerGrow = false;
                            }
                            if (World.instance.policyCenterEnemy != null)
                            {
                                World.instance.policyCenterEnemy.franticTicking = false;
                            }
                        }
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_forty_one;
                        Cf.GUIDE_STEP_IDX = 1;
                        UI.instance.uMain.UpdateGuide();
                    }
                    else
                    {
                        tIsbool = true;
                    }
                }
                else if (Dt.inst.currentLevel.id == 100707)
                {
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_forty_five) && Dt.inst.enemyGroupNum == tFirstEnemyNum)
                    {
                        if (World.instance != null)
                        {
                            if (World.instance.policyCenterWe != null && World.instance.policyCenterWe.policyCard != null && World.instance.policyCenterWe.policyCard.policyCardUser != null)
                            {
                                World.instance.policyCenterWe.policyCard.policyCardUser.enabledPowerGrow = false;
                            }
                            if (World.instance.policyCenterEnemy != null)
                            {
                                World.instance.policyCenterEnemy.franticTicking = false;
                            }
                        }
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_forty_five;
                        Cf.GUIDE_STEP_IDX = 1;
                        UI.instance.uMain.UpdateGuide();
                    }
                    else
                    {
                        tIsbool = true;
                    }
                }
                else if (Dt.inst.currentLevel.id == 100807)
                {
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_forty_nine) && Dt.inst.enemyGroupNum == tFirstEnemyNum)
                    {
                        if (World.instance != null)
                        {
                            if (World.instance.policyCenterWe != null && World.instance.policyCenterWe.policyCard != null && World.instance.policyCenterWe.policyCard.policyCardUser != null)
                            {
                                World.instance.policyCenterWe.policyCard.policyCardUser.enabledPowerGrow = false;
                            }
                            if (World.instance.policyCenterEnemy != null)
                            {
                                World.instance.policyCenterEnemy.franticTicking = false;
                            }
                        }
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_forty_nine;
                        Cf.GUIDE_STEP_IDX = 1;
                        UI.instance.uMain.UpdateGuide();
                    }
                    else
                    {
                        tIsbool = true;
                    }
                }
                else
                {
                    tIsbool = true;
                }
            }
            else
            {

                tIsbool = true;
            }
            UtilG.Log("StartFight=========开始战斗【是否】=========tIsbool==========" + tIsbool + "=====================>>>>>>>>>>");
            if (tIsbool)
            {
                // Invoked by name: the string must match the method name exactly, or nothing runs
                // and the team does not enter battle.
                Invoke("CallGuidFunc", 0.2f);
            }
        }

        void DelayRunGuide()
        {
            UI.instance.uMain.UpdateGuide();
        }

        /// <summary>
        /// Sends EnterBattle through this team's command processing, then calls OnBeenAttacked on
        /// the opposing centre. This is the step that actually begins combat after StartFight.
        /// </summary>
        public void CallGuidFunc()
        {
            ProcessCommand(CommandEnum.EnterBattle);
            opponentPolicyCenter.OnBeenAttacked();
        }
        /// <summary>
        /// Plans the approach to the enemy. The leader is unitList[0], so both this list and the
        /// opponent's must be non-empty; Update's default branch checks only the opponent's. The
        /// target point takes x and y from the first enemy and z halfway between the smallest and
        /// largest enemy z; for example, z values 2, 6 and 4 give 4. The leader's destination lies
        /// on the line from that point toward the leader, at the sum of both contact ranges plus
        /// the cast extension, and each other unit keeps its formation offset from the leader's
        /// box.
        /// </summary>
        void CaculateTowardPosWhenGoFight()
        {
            mCachedTowardPosWhenTeamMoving.Clear();
            mCachedTowardPosWhenTeamMovingList.Clear();

            Unit tOpponent = opponentPolicyCenter.unitList[0];

            Unit tTemp = unitList[0];
            Vector3 tOpponentPos = tOpponent.tf.position;

            //tOpponentPos.z方向取平均值
            float tMax = float.MinValue;
            float tMin = float.MaxValue;
            foreach (Unit tUnit in opponentPolicyCenter.unitList)
            {
                Vector3 _tPos = tUnit.tf.position;
                tMax = Mathf.Max(_tPos.z, tMax);
                tMin = Mathf.Min(_tPos.z, tMin);
            }
            tOpponentPos.z = (tMax + tMin) / 2f;

            Vector3 tDir = tTemp.tf.position - tOpponentPos;
            int needMoveDist = UnitBox.GetNeedMoveDist(tTemp, tOpponent);
            // Extension in box cells, scaled to world units: needMoveDist plus the leader box's
            // castRangeX, times scaleFactor.x. Example: opponent at x=10 and leader at x=0 on the
            // same z, contact ranges 1 and 1, extension 3: the direction is (-1,0,0), so the
            // centre x is 10 − 5 = 5.
            float tExt = (needMoveDist + tTemp.dUnit.unitBox.castRangeX) * UnitBox.scaleFactor.x;
            Vector3 center = tOpponentPos + tDir.normalized * (tTemp.dUnit.contactRange + tOpponent.dUnit.contactRange + tExt);
            camPosZ = center.z;
            if (World.instance.fightingWithBoss)
            {
                camPosZ = center.z + 5;
            }

            Vector2 point = new Vector2(tTemp.dUnit.rdunit.teamIndexNewX, tTemp.dUnit.rdunit.teamIndexNewY);
            UnitBox unitBox = UnitBox.weUnitBoxDic[point];

            foreach (Unit tUnit in unitList)
            {
                Vector2 _point = new Vector2(tUnit.dUnit.rdunit.teamIndexNewX, tUnit.dUnit.rdunit.teamIndexNewY);
                UnitBox _unitBox = UnitBox.weUnitBoxDic[_point];

                Vector2 delta = _unitBox.center - unitBox.center;
                // A unit whose box is at least one cell away in x from the leader's box gets its
                // random x nudge from a higher pair of bounds than a unit in the leader's column.
                if (Mathf.Abs(_unitBox.center.x - unitBox.center.x) >= 1)
                {
                    delta.x += UnityEngine.Random.Range(0.3f, 0.2f);
                }
                else
                {
                    delta.x += UnityEngine.Random.Range(0.2f, 0.1f);
                }
                delta.x *= UnitBox.scaleFactor.x;
                delta.y *= UnitBox.scaleFactor.y;

                Vector3 towardPos = center + new Vector3(delta.x, 0, delta.y);
                // Dictionary.Add throws if unitList holds the same unit twice.
                mCachedTowardPosWhenTeamMoving.Add(tUnit, towardPos);
            }

            foreach (KeyValuePair<Unit, Vector3> tKV in mCachedTowardPosWhenTeamMoving)
            {
                mCachedTowardPosWhenTeamMovingList.Add(tKV.Key);
                // Each unit is first given the MoveTowardPos command, then sent a move message
                // whose completion callback removes it from the pending list. The Contains check
                // makes a repeated callback harmless.
                tKV.Key.aUnit.SetLastestCommand(Command.Create(CommandEnum.MoveTowardPos));

                Vector3 tTowardPos = tKV.Value;
                StateMove.Move tMoveDesc = StateMove.Move.Create(tKV.Key, StateMove.MoveKindEnum.MoveTowardPos, tTowardPos, delegate (object[] _params)
                {
                    StateMove.Move _move = (StateMove.Move)_params[0];
                    if (mCachedTowardPosWhenTeamMovingList.Contains(_move.unit))
                    {
                        mCachedTowardPosWhenTeamMovingList.Remove(_move.unit);
                    }
                });

                tKV.Key.messageMgr.Create(MessageEnum.MoveTowardPos, 0f, tMoveDesc).Send();
            }
            // Polls every 0.1 s, starting after 0.1 s, until CheckAllLifeMoveComplete cancels it.
            InvokeRepeating("CheckAllLifeMoveComplete", 0.1f, 0.1f);
        }
        /// <summary>
        /// Drops units that are null or no longer alive, because a dead unit does not report
        /// arrival and would hold the team in place. Once the pending list is empty, it switches to
        /// InBattle, restores normal move speed, hides the go motion, calls StartFight and cancels
        /// this repeating call. Without the CancelInvoke, StartFight would run again every 0.1 s.
        /// </summary>
        void CheckAllLifeMoveComplete()
        {
            for (int i = 0; i < mCachedTowardPosWhenTeamMovingList.Count; i++)
            {
                Unit _unit = mCachedTowardPosWhenTeamMovingList[i];
                if (_unit == null || !_unit.aUnit.ChkAlive())
                {
                    mCachedTowardPosWhenTeamMovingList.RemoveAt(i);
                    // Steps back after RemoveAt so that the element shifted into index i is
                    // checked too.
                    i--;
                    UtilG.LogWarning("我擦,果然中间死掉一个啊");
                }
            }
            if (mCachedTowardPosWhenTeamMovingList.Count == 0)
            {
                teamState = TeamState.InBattle;
                inFightAdjusting = false;
                foreach (Unit tUnit in unitList)
                {
                    tUnit.mUnit.SetMoveSpeedScale(1);
                }
                UI.instance.uMain.uFight.GoGoGoMotion(false, false);
                StartFight();
                CancelInvoke("CheckAllLifeMoveComplete");
            }
        }

        /// <summary>
        /// Moves a dead unit from unitList to deathList. A unit not in unitList is ignored, which
        /// covers a second death event for the same unit. When the last unit is removed, the enemy
        /// centre is told it won through OnWin(true).
        /// </summary>
        protected override void OnUnitDeath(object _obj)
        {
            Unit _unit = (Unit)_obj;
            if (unitList.Contains(_unit))
            {
                unitList.Remove(_unit);
                deathList.Add(_unit);
                if (unitList.Count == 0)
                {
                    world.policyCenterEnemy.OnWin(true);
                }
            }
        }
        /// <summary>
        /// Records the result and hides the cover, then normally runs DealWin after 1 s. In guide
        /// mode, on a true result in one of the listed levels whose guide step is still available,
        /// the guide moves to that step at index 1 and DealWin is not scheduled from here.
        /// </summary>
        public override void OnWin(bool _result)
        {
            isLastWin = _result;
            UMain _main = UI.instance.uMain;
            if (_main != null && _main.uCover != null)
            {
                _main.uCover.ShowCover(false);
            }
            bool tIsInvoke = true;
            if (Cf.IS_GUIDE && isLastWin)
            {
                if (Dt.inst.currentLevel.id == 100207)
                {
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_twenty_six))
                    {
                        tIsInvoke = false;
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_twenty_six;
                        Cf.GUIDE_STEP_IDX = 1;
                        UI.instance.uMain.UpdateGuide();
                    }
                }
                else if (Dt.inst.currentLevel.id == 100307)
                {
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_thirty))
                    {
                        tIsInvoke = false;
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_thirty;
                        Cf.GUIDE_STEP_IDX = 1;
                        UI.instance.uMain.UpdateGuide();
                    }
                }
                else if (Dt.inst.currentLevel.id == 100407)
                {
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_thirty_four))
                    {
                        tIsInvoke = false;
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_thirty_four;
                        Cf.GUIDE_STEP_IDX = 1;
                        UI.instance.uMain.UpdateGuide();
                    }
                }
                else if (Dt.inst.currentLevel.id == 100507)
                {
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_thirty_eight))
                    {
                        tIsInvoke = false;
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_thirty_eight;
                        Cf.GUIDE_STEP_IDX = 1;
                        UI.instance.uMain.UpdateGuide();
                    }
                }
                else if (Dt.inst.currentLevel.id == 100607)
                {
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_forty_two))
                    {
                        tIsInvoke = false;
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_forty_two;
                        Cf.GUIDE_STEP_IDX = 1;
                        UI.instance.uMain.UpdateGuide();
                    }
                }
                else if (Dt.inst.currentLevel.id == 100707)
                {
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_forty_six))
                    {
                        tIsInvoke = false;
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_forty_six;
                        Cf.GUIDE_STEP_IDX = 1;
                        UI.instance.uMain.UpdateGuide();
                    }
                }
                else if (Dt.inst.currentLevel.id == 100807)
                {
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_fifty))
                    {
                        tIsInvoke = false;
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_fifty;
                        Cf.GUIDE_STEP_IDX = 1;
                        UI.instance.uMain.UpdateGuide();
                    }
                }
            }
            if (tIsInvoke)
            {
                Invoke("DealWin", 1f);
            }
        }
        /// <summary>
        /// Removes the guide container, refreshes the guide, and unregisters itself from the timed
        /// updates so that it acts once.
        /// </summary>
        void DelayGuideStep()
        {
            GuideManager.RemoveGuideCont();
            UI.instance.uMain.UpdateGuide();
            UI.instance.uMain.UnRegisterTimedUpdate(DelayGuideStep);
        }
        /// <summary>
        /// 捡取物理掉落物捡起来的时候
        /// </summary>
        public void PickUpDropInfo(RgContainer box, RDUnit.DropItem dropInfo)
        {
            // Shows a picked-up drop in stages. After 1 s an icon and a shadow appear on the drop
            // box, and after another 0.5 s both fade out over 0.7 s. When the icon fade ends, a
            // smaller icon with the count rises 100 units over 0.8 s, after which the box, the
            // first icon and the rising container are destroyed. mTimeCont only hosts the 0.5 s
            // delay and is destroyed as soon as the fades start. A count of zero or less leaves
            // the icon name null.
            Sound.instance.Play("internalSound/SoundFromDXZ/dropmoney");
            RgContainer mTimeCont = RgCreator.CreateContainer(UI.instance.uMain, "mTimeCont");
            string dropIconName = null;
            int tCnt = dropInfo.cnt;
            // The drop kind is the integer field i cast to DropInfoTypeEnum; any value other than
            // gold, power or crystal uses the chest icon.
            switch ((Cf.DropInfoTypeEnum)dropInfo.i)
            {
                case Cf.DropInfoTypeEnum.gold:
                    if (tCnt > 0)
                        dropIconName = UtilUI.GetPngByIdSmall(2002);
                    break;
                case Cf.DropInfoTypeEnum.power:
                    if (tCnt > 0)
                        dropIconName = UtilUI.GetPngByIdSmall(2003);
                    break;
                case Cf.DropInfoTypeEnum.crystal:
                    if (tCnt > 0)
                        dropIconName = UtilUI.GetPngByIdSmall(2001);
                    break;
                default:
                    if (tCnt > 0)
                        dropIconName = "chest_icon_3";
                    break;
            }
            RgContainer tSpriteCont = UI.instance.uMain.uMenu;
            Vector2 mScreenPos = (Vector2)Cam.instance.cameraScene.WorldToScreenPoint(box.tf.position);
            // The whole display is scheduled on uMenu, so if uMenu is null nothing is shown.
            if (tSpriteCont != null)
            {
                Vector2 mTowardPos = NGUIMath.ScreenToPixels(mScreenPos, tSpriteCont.tf);
                tSpriteCont.RegisterDelay(() =>
                {
                    RgSprite dropIcon = RgCreator.CreateSprite(box, "internalNGUI/Atlas/Base/Base", dropIconName);
                    // Scales the icon to 30 units wide while keeping its aspect ratio: a 60×40
                    // sprite becomes 30×20.
                    float tScale = 30f / dropIcon.Width;
                    dropIcon.SetWH(dropIcon.Width * tScale, dropIcon.Height * tScale);
                    dropIcon.tf.localPosition = new Vector3(0, 13, -4);

                    RgSprite tBg = RgCreator.CreateSprite(box, "internalNGUI/Atlas/Fight/Fight", "ShadowPlanTex", 0f, 0f, 0, UIWidget.Pivot.Center, 0f);
                    // Rotates the shadow so that its X rotation plus the parent's X rotation adds
                    // up to 90.
                    tBg.RX = 90 - tBg.parent.RX;
                    tBg.SetWH(20, 20);

                    mTimeCont.RegisterDelay(() =>
                    {
                        TweenColor tween = dropIcon.SetTweenTowardAlpha(0, 0.7f);
                        tBg.SetTweenTowardAlpha(0, 0.7f);
                        // Registered as one-shot (last argument true), so the callback is removed
                        // after it first fires.
                        EventDelegate.Add(tween.onFinished, () =>
                        {
                            RgContainer tContTween = RgCreator.CreateContainer(box, "tContTween");
                            RgSprite tSpriteDropIcon = RgCreator.CreateSprite(tContTween, "internalNGUI/Atlas/Base/Base", dropIconName);
                            // Same aspect-keeping scale as the first icon, but to 24 units wide.
                            float tScale2 = 24f / tSpriteDropIcon.Width;
                            tSpriteDropIcon.SetWH(tSpriteDropIcon.Width * tScale2, tSpriteDropIcon.Height * tScale2);

                            RgCreator.CreateText(tContTween, dropInfo.cnt.ToString(), 13, 0, 10, 23, UIWidget.Pivot.Left, 0f, 0xfaecbbff);
                            TweenPosition tPos = tContTween.SetTweenPos(0, 100, 0.8f);
                            EventDelegate.Add(tPos.onFinished, () =>
                            {
                                UtilG.Destory<RgContainer>(box);
                                UtilG.Destory<RgSprite>(dropIcon);
                                UtilG.Destory<RgContainer>(tContTween);
                            }, true);
                        }, true);
                        UtilG.Destory<RgContainer>(mTimeCont);
                    }, 0.5f);

                }, 1f);

            }
        }
        /// <summary>
        /// Expects the listener parameter on _go to be an object array holding the sprite, an
        /// optional container and the box container, in that order; any other shape throws on the
        /// casts. Destroys the optional container at once, fades the sprite after 0.1 s, and moves
        /// it up 100 with ease-out after 0.2 s. Sprite and box are destroyed when the move ends.
        /// </summary>
        void ClickGoldIcon(GameObject _go)
        {
            object[] tParameter = (object[])RgView.GetListener(_go).parameter;
            RgSprite tObj = (RgSprite)tParameter[0];
            RgContainer tCont = (RgContainer)tParameter[1];
            RgContainer tBoxCont = (RgContainer)tParameter[2];
            if (tCont != null)
            {
                UtilG.Destory<RgContainer>(tCont);
            }
            TweenColor tween = tObj.SetTweenTowardAlpha(0, 0.7f);
            tween.delay = 0.1f;

            TweenPosition tPos = tObj.SetTweenPos(0, 100, 0.8f);
            RgView.SetTweenMethod(tPos, UITweener.Method.EaseOut);
            tPos.delay = 0.2f;
            EventDelegate.Add(tPos.onFinished, () =>
            {
                tObj = UtilG.Destory<RgSprite>(tObj);
                tBoxCont = UtilG.Destory<RgContainer>(tBoxCont);
            }, true);
        }


        /// <summary>
        /// Resets the team's boxes and parks the team in NotReady, then branches on isLastWin. A
        /// final win plays the result music and starts the win animation 0.2 s later. A stage win
        /// heals each living unit by 10% of hpBase (hpBase 500 gives 50), plays the win pose back
        /// into ATTACK_IDLE, sends LeaveBattle, adds 2 to the power extension, frees unit states
        /// and schedules StartNextBattle after 1 s.
        /// </summary>
        public void DealWin()
        {
            UnitBox.ResetByEnum(DCamp.CampEnum.We);
            teamState = TeamState.NotReady;
            if (isLastWin)
            {
                Sound.instance.PlayFightResult(true); //最后胜利播激动人心的胜利音乐;  
                Invoke("PlayWinAnim", 0.2f);
            }
            else
            {
                UtilG.Log("阶段战斗胜利后角色们需要摆出胜利姿势");
                foreach (Unit tUnit in unitList)
                {
                    if (tUnit.aUnit.ChkAlive())
                    {
                        float tCureHp = 0.1f * tUnit.dUnit.hpBase;
                        DUnit.ProcessCure(null, tUnit.dUnit, tUnit, tCureHp);// 战斗胜利回复自身最大生命10%的血量
                        ESound.Create(go, "internalSound/Unit/yunv/2001_01", null, false);
                        tUnit.mUnit.PlayAnimAndAfter(Cf.Anim.WIN, Cf.Anim.ATTACK_IDLE);
                        Command _CommandLeft = Command.Create(CommandEnum.LeaveBattle);
                        tUnit.aUnit.ReceiveCommand(_CommandLeft);
                    }
                }
                policyCard.policyCardUser.ChangePowerExt(2f);
                UI.instance.uMain.uFight.GoGoGoMotion(true, false);
                UtilG.Log("teamState = " + teamState);
                foreach (Unit tUnit in unitList)
                {
                    if (tUnit.aUnit.ChkAlive())
                    {
                        // Runs as a second pass, after LeaveBattle has been sent to every living
                        // unit and the power and motion updates are done.
                        tUnit.dUnit.FreeState();
                    }
                }
                Invoke("StartNextBattle", 1.0f);
                // Only at guide step eleven, index 2, does a stage win close the guide container.
                if (Cf.IS_GUIDE && Cf.GUIDE_STEP == Cf.GuideStep.Step_eleven && Cf.GUIDE_STEP_IDX == 2)
                {
                    GuideManager.RemoveGuideCont();
                    UI.instance.uMain.UpdateGuide();
                }
            }
        }

        /// <summary>
        /// Starts the win animation on every living unit and enters WinAnim, where Update waits 0.5
        /// s before reporting the battle result.
        /// </summary>
        void PlayWinAnim()
        {
            foreach (Unit tUnit in unitList)
            {
                PlayWinAnim(tUnit);
            }
            teamState = TeamState.WinAnim;
        }

        void PlayWinAnim(Unit _unit)
        {
            if (_unit.aUnit.ChkAlive())
            {
                // The listener variable is declared first so that the delegate can capture it and
                // read its roundCount. The callback returns the unit to ATTACK_IDLE when
                // roundCount is 0 and otherwise replays WIN; roundCount is set to 1 right after
                // registration.
                MUnit.DeltaListener tListener = null;
                tListener = _unit.mUnit.RegisterDeltaListener(_unit.mUnit.PlayAnim(Cf.Anim.WIN), true, delegate (object[] _objs)
                {
                    MUnit _mUnit = (MUnit)_objs[0];
                    if (tListener.roundCount == 0)
                    {
                        _mUnit.PlayAnim(Cf.Anim.ATTACK_IDLE);
                    }
                    else
                    {
                        _mUnit.PlayAnim(Cf.Anim.WIN, 1, -1, 0);
                    }
                }, _unit.mUnit);
                tListener.roundCount = 1;
            }
        }

        /// <summary>
        /// Advances the enemy centre to its next battle first, so the boss scan below reads the
        /// opponent list as it stands afterwards. Only City and SLT maps look for a boss, taking
        /// the first enemy flagged as boss. With a boss, boxes switch to SCALE_2 and the team stays
        /// in its current state until the boss intro callback sets ToOutOfBattle. Without a boss,
        /// boxes use SCALE_1 and ToOutOfBattle is set at once.
        /// </summary>
        public override void StartNextBattle()
        {
            World.instance.policyCenterEnemy.StartNextBattle();
            World.instance.fightingWithBoss = false;
            Unit tBossUnit = null;
            if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.City || Dt.inst.mapOrCity == Cf.MapOrCityEnum.SLT)
            {
                List<Unit> tListEnemyUnit = opponentPolicyCenter.unitList;
                foreach (Unit tUnit in tListEnemyUnit)
                {
                    if (tUnit.dUnit.rdunit.boss)
                    {
                        tBossUnit = tUnit;
                        break;
                    }
                }
            }
            if (tBossUnit != null)
            {
                World.instance.fightingWithBoss = true;
                UnitBox.scaleFactor = UnitBox.SCALE_2;
                UI.instance.uMain.uMenu.UpdateBossBlood(tBossUnit, 1f);
                tBossUnit.mUnit.SetBossBloodBarShow(false);
                UtilG.Log("tBossUnit.mUnit = " + tBossUnit.mUnit.dUnit.rdunit.name);
                if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.City)
                {
                    // Kind 1 for boss kindIds 100097 to 500097 in steps of 100000, kind 2 for the
                    // matching ids ending in 098, and 3 for any other boss.
                    int tCamAnimKind = 1;
                    if (tBossUnit.dUnit.rdunit.kindId == 100097 || tBossUnit.dUnit.rdunit.kindId == 200097 || tBossUnit.dUnit.rdunit.kindId == 300097 || tBossUnit.dUnit.rdunit.kindId == 400097 || tBossUnit.dUnit.rdunit.kindId == 500097)
                    {
                        tCamAnimKind = 1;
                    }
                    else if (tBossUnit.dUnit.rdunit.kindId == 100098 || tBossUnit.dUnit.rdunit.kindId == 200098 || tBossUnit.dUnit.rdunit.kindId == 300098 || tBossUnit.dUnit.rdunit.kindId == 400098 || tBossUnit.dUnit.rdunit.kindId == 500098)
                    {
                        tCamAnimKind = 2;
                    }
                    else
                    {
                        tCamAnimKind = 3;
                    }
                    UtilG.Log("tCamAnimKind = " + tCamAnimKind);
                    world.policyCenterEnemy.CityBossAnim(tCamAnimKind, tBossUnit, () =>
                   {
                       teamState = TeamState.ToOutOfBattle;
                   });
                }
                else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.SLT)
                {
                    world.policyCenterEnemy.BossShowTime(() =>
                    {
                        teamState = TeamState.ToOutOfBattle;
                    });
                }
            }
            else
            {
                World.instance.fightingWithBoss = false;
                UnitBox.scaleFactor = UnitBox.SCALE_1;
                teamState = TeamState.ToOutOfBattle;
            }
        }
        /// <summary>
        /// 获取最前面的一个单位
        /// </summary>
        public override Unit frontUnit
        {
            // Returns the living unit with the smallest world x, counting only units below the
            // starting bound taken from Cf.VECTOR3_UNREACHABLE. The result is stored in
            // mFrontUnit. If no living unit beats the bound on a call, the previous front unit is
            // kept, unless it has since died, in which case null is returned.
            get
            {
                Vector3 _farestBornPos = new Vector3(-Cf.VECTOR3_UNREACHABLE.x, 0, 0);
                foreach (Unit _unit in unitList)
                {
                    if (!_unit.aUnit.ChkAlive())
                    {
                        continue;
                    }
                    Vector3 pos = _unit.tf.position;
                    if (pos.x < _farestBornPos.x)
                    {
                        _farestBornPos = pos;
                        mFrontUnit = _unit;
                    }
                }
                if (mFrontUnit != null)
                {
                    if (!mFrontUnit.aUnit.ChkAlive())
                    {
                        mFrontUnit = null;
                    }
                }
                return mFrontUnit;
            }
        }

        public override Unit GetFrontUnitForTarget(Unit _unit)
        {
            // Uses frontUnit when _unit can target it. Otherwise it repeats the smallest-x scan
            // over living units, keeping only those _unit can target; if none qualifies, the
            // frontUnit result is returned unchanged. Reading frontUnit here also refreshes
            // mFrontUnit.
            Unit retUnit = frontUnit;
            if (!_unit.aUnit.ChkTarget(retUnit))
            {
                Vector3 _farestBornPos = new Vector3(-Cf.VECTOR3_UNREACHABLE.x, 0, 0);
                foreach (Unit _target in unitList)
                {
                    if (!_target.aUnit.ChkAlive())
                    {
                        continue;
                    }
                    Vector3 pos = _target.tf.position;
                    if (pos.x < _farestBornPos.x)
                    {
                        if (_unit.aUnit.ChkTarget(_target))
                        {
                            _farestBornPos = pos;
                            retUnit = _target;
                        }
                    }
                }
            }
            return retUnit;
        }

        void Update()
        {
            if (camScene == null && Cam.instance != null) //可能会因为初始化顺序出错
            {
                camScene = Cam.instance.cameraScene;
            }

            // Per-frame state machine for the team and the scene camera; any state not listed
            // here, including OutOfBattle, reaches the default branch.
            switch (teamState)
            {
                case TeamState.NotReady:
                    break;
                case TeamState.Moving:
                    {
                        //以我右边的一个排最前面的单位，让摄像机走到这个单位的位置前面3个左右的位置
                        Unit tFrontUnit = frontUnit;
                        if (tFrontUnit != null && teamState == TeamState.Moving) //如果它还在动呢，那么还是应该移动
                        {
                            // The camera target is 3 units past the front unit in -x, at the
                            // planned camPosZ. It is applied only when the camera's offset from
                            // Camera_Scene_Pos has a larger x than the target, so in this state
                            // the camera follows forward and does not pull back. Example: offset x
                            // 10 and front unit at x 11 give target 8, so the camera moves.
                            Vector3 _towardPos = tFrontUnit.tf.position;
                            _towardPos.x -= 3f;
                            _towardPos.z = camPosZ;
                            Vector3 _pos = _towardPos;
                            Vector3 offset = Cam.instance.cameraSceneTf.position - Cam.Camera_Scene_Pos;
                            if (offset.x > _pos.x)
                            {
                                World.instance.camWithPointAsCenter = _pos;
                                Cam.instance.SetJustWithPointAsCenter();
                            }
                        }
                    }
                    break;
                case TeamState.InBattle:
                    {
                        Unit tWeUnit = frontUnit;
                        Unit tEnemyUnit = world.policyCenterEnemy.frontUnit;
                        if (tWeUnit != null && tEnemyUnit != null && (teamState == TeamState.InBattle || teamState == TeamState.WinCam))
                        {

                            // Centres on the midpoint between our front unit's x and the enemy
                            // front unit's x shifted by -2 (-5 with a boss), at camPosZ. Example:
                            // ours at x 0 and the enemy at x 8 with no boss give 8 − 2 = 6 and a
                            // midpoint of 3. The camera moves only when that point leaves the
                            // 0.46–0.54 band of viewport x, which stops it nudging every frame,
                            // and not while inFightAdjusting is true.
                            float tExtLeft = World.instance.fightingWithBoss ? -5 : -2;
                            Vector3 tWeUnitPos = new Vector3(tEnemyUnit.tf.position.x + tExtLeft, tEnemyUnit.tf.position.y, camPosZ);
                            Vector3 tEnemyUnitPos = new Vector3(tWeUnit.tf.position.x, tWeUnit.tf.position.y, camPosZ);
                            Vector3 tCalcPos = Vector3.Lerp(tEnemyUnitPos, tWeUnitPos, 0.5f);
                            Vector2 tViewportPos = camScene.WorldToViewportPoint(tCalcPos);
                            if (tViewportPos.x <= 0.46f || tViewportPos.x >= 0.54f)
                            {
                                if (!inFightAdjusting)
                                {
                                    World.instance.camWithPointAsCenter = new Vector3(tCalcPos.x, tCalcPos.y, tCalcPos.z);
                                    Cam.instance.SetJustWithPointAsCenter();
                                }
                            }
                        }
                    }
                    break;
                case TeamState.ToOutOfBattle:
                    {
                        // One-frame hand-off: on the next frame OutOfBattle falls into the default
                        // branch, which starts the approach.
                        teamState = TeamState.OutOfBattle;
                    }
                    break;
                case TeamState.WinCam:
                    break;
                case TeamState.WinAnim:
                    {
                        mWinAnimTimer += Time.deltaTime;

                        // After 0.5 s the result is written only if none exists yet; otherwise it
                        // is just logged. Both paths reset the timer and return to NotReady, so
                        // this happens once per win.
                        if (mWinAnimTimer >= 0.5f)
                        {
                            if (Dt.inst.isWinOrLoser == World.Result.none)
                            {
                                Dt.inst.isWinOrLoser = World.Result.Win;
                                world.SetBattleResult(Cf.FightResultEnum.FightWin);
                                teamState = TeamState.NotReady;
                                mWinAnimTimer = 0;
                            }
                            else
                            {
                                teamState = TeamState.NotReady;
                                mWinAnimTimer = 0;
                                UtilG.LogWarning("已经有战斗结果,不需要重复计算.DealResult  _win = " + World.Result.Win);
                            }
                        }
                    }
                    break;
                default:
                    // With enemies present, the state switches to Moving before the route is
                    // planned, so this branch is not entered again on the next frame. With no
                    // enemies, the check repeats every frame.
                    if (opponentPolicyCenter.unitList.Count > 0)
                    {
                        teamState = TeamState.Moving;
                        CaculateTowardPosWhenGoFight();
                    }
                    break;
            }

        }
    }
}
