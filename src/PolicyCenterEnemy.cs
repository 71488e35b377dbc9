/*
 * Runs the enemy side of a battle. It spawns each queued enemy group into formation boxes, watches
 * their deaths to decide whether another wave follows or the fight ends, and, once the timer is
 * running, raises enemy stats in timed stages. StartNextBattle calls InitCounter, which takes the
 * first remaining group from Dt.inst.enemyDUnitDic, places its units and re-applies team skills.
 * OnUnitDeath closes the wave and notifies the player's policy center. frontUnit and
 * GetFrontUnitForTarget pick the living unit with the largest x. CityBossAnim and BossShowTime
 * chain brightness tweens, delayed callbacks and camera moves for a boss intro, then restore the
 * UI.
 */
namespace mivitia.VeldeTor
{
  using UnityEngine;
  using System.Collections.Generic;
  
  /// <summary>
  /// Enemy-camp policy center. Init fixes the camp and team policy, and the enrage timer in Update
  /// works on whatever units unitList holds at each stage.
  /// </summary>
  public class PolicyCenterEnemy : PolicyCenter
  {
    /// <summary>
    /// Elapsed seconds at which the first boost fires. All three limits are compared with the same
    /// cumulative counter, so they must rise: 180, 210 and 240 put the stages 30 seconds apart.
    /// </summary>
    public float franticTimeLimitedLv1 = 180f;

    public float franticTimeLimitedLv2 = 210f;

    public float franticTimeLimitedLv3 = 240f;

    /// <summary>
    /// Seconds accumulated only while ticking. Init resets it, but InitCounter does not, so it
    /// keeps counting across waves.
    /// </summary>
    private float mFranticDeltaTime;

    private bool mFranticTicking;

    /// <summary>
    /// Enrage stage: 0 before the first limit, 1 and 2 after each boost, and 3 once all three have
    /// fired. At 3 the next Update stops the timer.
    /// </summary>
    private int mInFranticTimeLayer;

    private float mCountdownDeltaTime;

    /// <summary>
    /// Looked up lazily on the first ticking frame, and looked up again on later frames while it is
    /// still null.
    /// </summary>
    private UMenu mUMenu;

    /// <summary>
    /// Waves spawned so far. InitCounter increments it before choosing a spawn point, so the first
    /// wave uses point1; values above 5 leave the point string empty.
    /// </summary>
    public int currentCounter;

    /// <summary>
    /// Setting this true starts the enrage timer. Update sets it false by itself after the final
    /// stage.
    /// </summary>
    public bool franticTicking
    {
      get
      {
        return this.mFranticTicking;
      }
      set
      {
        this.mFranticTicking = value;
      }
    }

    private void Update()
    {
      // Time spent with the timer off never counts toward any stage.
      if(!this.mFranticTicking)
      {
        return;
      }
      this.mFranticDeltaTime += Time.deltaTime;
      if(this.mUMenu == null)
      {
        this.mUMenu = UI.instance.uMain.uMenu;
      }
      if(this.mInFranticTimeLayer == 0)
      {
        // The countdown shows only in the last 20 seconds. With a 180 limit the tip appears at 160
        // elapsed showing "20", and "f0" rounds the value to whole seconds.
        if(this.franticTimeLimitedLv1 - this.mFranticDeltaTime <= 20f &&
           this.mUMenu != null)
        {
          this.mUMenu.UpdateTimeOutTip((this.franticTimeLimitedLv1 - this.mFranticDeltaTime).ToString("f0")
            + "秒后敌人激怒");
        }
        // Below the limit the method returns before boosting, so each stage's boost runs once, on
        // the first frame the elapsed time reaches the limit.
        if(this.mFranticDeltaTime < this.franticTimeLimitedLv1)
        {
          return;
        }
        this.mInFranticTimeLayer = 1;
        // Only units in the current wave are boosted. Units spawned later by InitCounter are not
        // touched by a stage that has already passed.
        foreach(Unit u in this.unitList)
        {
          // Boosts stack across stages. A unit present for all three ends with atk multiplied by 3
          // × 5 × 5 = 75 and atkSpdOffset raised by 30.
          u.dUnit.atk *= 3f;
          u.dUnit.atkSpdOffset += 10f;
          u.mUnit.SetSkillEffectParticle(SkillProperty.Kind.Frantic
                                         , true,
                                         true);
          u.mUnit.ShowFloatWord(Lang.inst().Get(2,
                                                914),
                                true,
                                4258267391u,
                                3671982335u,
                                1060378367u);
        }
      }
      else if(this.mInFranticTimeLayer == 1)
      {
        // In stage 1 the tip is rewritten every frame: a countdown within 20 seconds of the second
        // limit, and a fixed localized text before that.
        if(this.franticTimeLimitedLv2 - this.mFranticDeltaTime <= 20f)
        {
          if(this.mUMenu != null)
          {
            this.mUMenu.UpdateTimeOutTip((this.franticTimeLimitedLv2 - this.mFranticDeltaTime)
              .ToString("f0")
              + Lang.inst().Get(2,
                                915));
          }
        }
        else if(this.mUMenu != null)
        {
          this.mUMenu.UpdateTimeOutTip(Lang.inst().Get(2,
                                                       916));
        }
        if(this.mFranticDeltaTime < this.franticTimeLimitedLv2)
        {
          return;
        }
        // The stage is advanced before the loop, so the boost is not repeated on the next frame.
        this.mInFranticTimeLayer = 2;
        foreach(Unit u in this.unitList)
        {
          u.dUnit.atk *= 5f;
          u.dUnit.atkSpdOffset += 10f;
          u.mUnit.SetSkillEffectParticle(SkillProperty.Kind.Frantic
                                         , true,
                                         true);
          u.mUnit.ShowFloatWord(Lang.inst().Get(2,
                                                917),
                                true,
                                4258267391u,
                                3671982335u,
                                1060378367u);
        }
      }
      else if(this.mInFranticTimeLayer == 2)
      {
        // Same tip pattern as stage 1, measured against the third limit.
        if(this.franticTimeLimitedLv3 - this.mFranticDeltaTime <= 20f)
        {
          if(this.mUMenu != null)
          {
            this.mUMenu.UpdateTimeOutTip((this.franticTimeLimitedLv3 - this.mFranticDeltaTime)
              .ToString("f0")
              + Lang.inst().Get(2,
                                918));
          }
        }
        else if(this.mUMenu != null)
        {
          this.mUMenu.UpdateTimeOutTip(Lang.inst().Get(2,
                                                       919));
        }
        if(this.mFranticDeltaTime < this.franticTimeLimitedLv3)
        {
          return;
        }
        // Reaching stage 3 leaves one more ticking frame, which falls through to the final branch.
        this.mInFranticTimeLayer = 3;
        foreach(Unit u in this.unitList)
        {
          u.dUnit.atk *= 5f;
          u.dUnit.atkSpdOffset += 10f;
          u.mUnit.SetSkillEffectParticle(SkillProperty.Kind.Frantic
                                         , true,
                                         true);
          u.mUnit.ShowFloatWord(Lang.inst().Get(2,
                                                920),
                                true,
                                4258267391u,
                                3671982335u,
                                1060378367u);
        }
      }
      else
      {
        // Final branch: clears the flag so later frames return early, and posts one last tip only
        // when the menu is known.
        this.mFranticTicking = false;
        if(this.mUMenu == null)
        {
          return;
        }
        this.mUMenu.UpdateTimeOutTip(Lang.inst().Get(2,
                                                     921));
      }
    }

    /// <summary>
    /// Camp and policy are set before base.Init so the base setup sees enemy values. Only the
    /// elapsed time restarts here; the stage and the ticking flag keep their values.
    /// </summary>
    public override void Init()
    {
      this.campEnum = DCamp.CampEnum.Enemy;
      this.teamPolicyEnum = PolicyCenter.PolicyEnum.AttackNearestToDeath;
      base.Init();
      this.mFranticDeltaTime = 0f;
    }

    /// <summary>
    /// Spawns the next wave from the first queued group, places each unit relative to the scene
    /// spawn point, hooks its death event, then re-applies team skills and re-initializes the card
    /// deck.
    /// </summary>
    private void InitCounter()
    {
      if(UI.instance.uMain.uMenu != null)
      {
        // This runs before the group is removed, so the numerator is the number of the wave about
        // to spawn. With enemyGroupNum 3 and 3 groups queued, it shows 1 of 3.
        UI.instance.uMain.uMenu.UpdateMapProgressFlag(Dt.inst.enemyGroupNum - Dt.inst.enemyDUnitDic.
                                                        Count
                                                      + 1,
                                                      Dt.inst.enemyGroupNum);
      }
      // Boxes are reset before the count check, so they are cleared even when no group remains.
      UnitBox.ResetByEnum(DCamp.CampEnum.Enemy);
      if(Dt.inst.enemyDUnitDic.Count > 0)
      {
        this.currentCounter++;
        // Clearing the list stops tracking the previous wave. OnUnitDeath then ignores any death
        // of those units.
        this.unitList.Clear();
        string v_str = string.Empty;
        switch(this.currentCounter)
        {
          case 1:
            v_str = ULoading.destScene.point1;
            break;
          case 2:
            v_str = ULoading.destScene.point2;
            break;
          case 3:
            v_str = ULoading.destScene.point3;
            break;
          case 4:
            v_str = ULoading.destScene.point4;
            break;
          case 5:
            v_str = ULoading.destScene.point5;
            break;
          default:
            break;
        }
        Vector3 v_vector3 = UtilG.GetVector3FromString(v_str);
        // Groups are always taken from the front and removed, so they are used in order and the
        // count drops by one per wave.
        List<DUnit> v_dunitList = Dt.inst.enemyDUnitDic[0];
        Dt.inst.enemyDUnitDic.Remove(v_dunitList);
        // Grid index of the group's first unit. Every other unit is placed relative to its box.
        Vector2 mainUnitTeamIndexNewp = Vector2.zero;
        for(int k = 0;k < v_dunitList.Count;k++)
        {
          DUnit dunit = v_dunitList[k];
          Vector2 tUnitTeamIndexNewV2 = new Vector2(dunit.rdunit.teamIndexNewX,
                                                    dunit.rdunit.teamIndexNewY);
          // Each unit's new team index must be a key of enemyUnitBoxDic, or this lookup throws.
          UnitBox tUnitBox = UnitBox.enemyUnitBoxDic[tUnitTeamIndexNewV2];
          Unit v_unit = Unit.Create<Unit,MUnit,AUnit>(this.world,
                                                      dunit);
          v_unit.dUnit = dunit;
          v_unit.Init(tUnitBox);
          v_unit.RY = 90f;
          // Every spawn starts at the full hp from the unit's data.
          v_unit.dUnit.hpLeft = v_unit.dUnit.rdunit.hp;
          v_unit.name = "敌人:"
            + v_unit.dUnit.rdunit.name;
          dunit.unitBox = tUnitBox;
          Vector3 vGap = Vector3.zero;
          Vector2 tWeUnitTeamIndexNewV2 = Vector2.zero;
          // The first unit stands on the spawn point. Each later unit is offset by its box center
          // minus the anchor box center, jittered in x by up to 0.3, scaled by UnitBox.scaleFactor
          // and subtracted in x-z. For example, a difference of (2,1) with no jitter and a scale
          // of (1.5,2) places the unit at spawn minus (3,0,2).
          if(k == 0)
          {
            vGap = v_vector3;
            mainUnitTeamIndexNewp = tUnitTeamIndexNewV2;
          }
          else
          {
            tWeUnitTeamIndexNewV2 = tUnitBox.center - UnitBox.enemyUnitBoxDic[mainUnitTeamIndexNewp].center;
            tWeUnitTeamIndexNewV2.x += Random.Range(-0.3f,
                                                    0.3f);
            tWeUnitTeamIndexNewV2.x *= UnitBox.scaleFactor.x;
            tWeUnitTeamIndexNewV2.y *= UnitBox.scaleFactor.y;
            vGap = v_vector3 - new Vector3(tWeUnitTeamIndexNewV2.x,
                                           0f,
                                           tWeUnitTeamIndexNewV2.y);
          }
          v_unit.mUnit.SetPosition(vGap);
          // Each spawned unit reports its death to OnUnitDeath, which decides when the wave ends.
          v_unit.aUnit.eventDeath += OnUnitDeath;
          this.unitList.Add(v_unit);
        }
      }
      // Team skills are entered again after spawning, so the new wave's targets receive them.
      if(this.teamSkillEventList != null &&
         this.teamSkillEventList.Count > 0)
      {
        foreach(SkillEvent _teamSkillEvent in this.teamSkillEventList)
        {
          List<Unit> v_unitlist = _teamSkillEvent.GetTargetList(false,
                                                                true);
          foreach(Unit _unit in v_unitlist)
          {
            SkillProperty v_skillProperty = SkillProperty.Create(_teamSkillEvent,
                                                                 _unit);
            v_skillProperty.Enter();
          }
        }
      }
      this.policyCard.InitCard();
    }

    /// <summary>
    /// Spawns only while groups remain. The team state is set to ToOutOfBattle in both cases.
    /// </summary>
    public override void StartNextBattle()
    {
      if(Dt.inst.enemyDUnitDic.Count > 0)
      {
        this.InitCounter();
      }
      this.teamState = PolicyCenter.TeamState.ToOutOfBattle;
    }

    protected override void OnUnitDeath(object _obj)
    {
      Unit v_unit = (Unit)_obj;
      // The Contains check drops duplicate deaths and deaths of units outside the current wave.
      if(!this.unitList.Contains(v_unit))
      {
        return;
      }
      this.unitList.Remove(v_unit);
      this.deathList.Add(v_unit);
      // The wave ends only when the last tracked unit dies.
      if(this.unitList.Count != 0)
      {
        return;
      }
      this.teamState = PolicyCenter.TeamState.OutOfBattle;
      // While groups are still queued, the player's center gets OnWin(false). After the last group
      // it gets OnWin(true).
      if(Dt.inst.enemyDUnitDic.Count > 0)
      {
        this.world.policyCenterWe.OnWin(false);
        return;
      }
      // In PVC mode, the last unit to die is given the drop and judge lists from
      // Dt.inst.pvpsysitem before it drops.
      if(Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVC)
      {
        v_unit.dUnit.rdunit.dropItemList = Dt.inst.pvpsysitem.dropItemList;
        v_unit.dUnit.rdunit.dropJudgeList = Dt.inst.pvpsysitem.dropJudgeList;
        v_unit.aUnit.DropSomething();
      }
      this.world.policyCenterWe.OnWin(true);
    }

    /// <summary>
    /// Records a loss only if no result is stored yet. A second call only logs, so the first stored
    /// result stands.
    /// </summary>
    public override void OnWin(bool _result)
    {
      if(Dt.inst.isWinOrLoser != default(World.Result))
      {
        UtilG.LogError("已经有战斗结果,不需要重复计算.DealResult  _win = "
                       + World.Result.Win);
        return;
      }
      Dt.inst.isWinOrLoser = World.Result.Lose;
      this.world.SetBattleResult(Cf.FightResultEnum.FightFail);
    }

    /// <summary>
    /// Switches the team into battle: the command is processed first, then the state is set and
    /// cards are sent from the library.
    /// </summary>
    public override void OnBeenAttacked()
    {
      this.ProcessCommand(CommandEnum.EnterBattle);
      this.teamState = TeamState.InBattle;
      this.policyCard.SendCardFromLib();
    }

    /// <summary>
    /// Returns the living unit with the largest x, starting from the unreachable x. Ties keep the
    /// earlier unit because the test is strict. If no unit beats the start, the cached unit from an
    /// earlier call is kept, then cleared if it is dead. For example, living units at x=2 and x=5
    /// give the x=5 unit.
    /// </summary>
    public override Unit frontUnit
    {
      get
      {
        var v_vector3_unreachable = new Vector3(Cf.VECTOR3_UNREACHABLE.x,
                                                0f,
                                                0f);
        foreach(Unit _unit in this.unitList)
        {
          if(!_unit.aUnit.ChkAlive())
          {
            continue;
          }
          Vector3 v_unitPos = _unit.tf.position;
          if(v_unitPos.x <= v_vector3_unreachable.x)
          {
            continue;
          }
          v_vector3_unreachable = v_unitPos;
          this.mFrontUnit = _unit;
        }
        if(this.mFrontUnit != null &&
           !this.mFrontUnit.aUnit.ChkAlive())
        {
          this.mFrontUnit = null;
        }
        return this.mFrontUnit;
      }
    }

    /// <summary>
    /// If _unit cannot target the front unit, the list is rescanned for the largest-x living unit
    /// that _unit can target. If none qualifies, the original front unit is returned.
    /// </summary>
    public override Unit GetFrontUnitForTarget(Unit _unit)
    {
      var v_backfrontUnit = this.frontUnit;
      if(!_unit.aUnit.ChkTarget(v_backfrontUnit))
      {
        var v_vector3_unreachable = new Vector3(Cf.VECTOR3_UNREACHABLE.x,
                                                0f,
                                                0f);
        foreach(Unit _unit2 in this.unitList)
        {
          if(!_unit2.aUnit.ChkAlive())
          {
            continue;
          }
          var v_unitPos = _unit2.tf.position;
          if(v_unitPos.x <= v_vector3_unreachable.x ||
             !_unit.aUnit.ChkTarget(_unit2))
          {
            continue;
          }
          v_vector3_unreachable = v_unitPos;
          v_backfrontUnit = _unit2;
        }
      }
      return v_backfrontUnit;
    }

    /// <summary>
    /// City boss intro. It hides the menu and fight UI, runs the 0.5 tween, and in its callback
    /// starts the 4 tween and a delayed camera animation, which is chosen by _style 1 to 3; other
    /// values leave the names empty.
    /// </summary>
    public void CityBossAnim(int _style,
                             Unit _bossUnit,
                             MDele.MCallback _finish = null)
    {
      var tBoss = _bossUnit;
      var tUMenu = UI.instance.uMain.uMenu;
      tUMenu.active = false;
      var tUFight = UI.instance.uMain.uFight;
      tUFight.active = false;
      Cam.instance.SetSceneBrightnessTween(true,
                                           0.5f,
                                           () =>
        {
          Cam.instance.SetSceneBrightnessTween(false,
                                               4f);
          UI.instance.uMain.RegisterDelay(() =>
            {
              var tCameraTf = Cam.instance.cameraSceneTf;
              var v_str = string.Empty;
              var v_str2 = string.Empty;
              switch(_style)
              {
                case 1:
                  v_str = "CameraEGuiBoss";
                  v_str2 = "eguijingtou";
                  break;
                case 2:
                  v_str = "CameraNihuBoss";
                  v_str2 = "nihujingtou";
                  break;
                case 3:
                  v_str = "CameraXiaoguaiBoss";
                  v_str2 = "sanxiaoguaijingtou";
                  break;
                default:
                  break;
              }
              // The Animator added to the scene camera drives the shot. It is destroyed in the
              // later delayed callback.
              var tAnimator = tCameraTf.gameObject.AddComponent<Animator>();
              tAnimator.runtimeAnimatorController = Resources.Load("Effect/Cam/Anim/"
                                                                   + v_str,
                                                                   typeof(RuntimeAnimatorController)) as
                RuntimeAnimatorController;
              var tCameraAnim = Resources.Load("Effect/Cam/Anim/"
                                               + v_str2,
                                               typeof(AnimationClip)) as
                AnimationClip;
              // The clip is loaded only for its length, which is the delay before the camera is
              // handed back.
              var v_currtCameraAnimLenth = tCameraAnim.length;
              var v_eSound = Sound.instance.Play("internalSound/UnitSound/"
                                                 + tBoss.dUnit.rdunit.model.modelName
                                                 + "_01");
              if(v_eSound != null)
              {
                v_eSound.audioSource.volume = 0.8f;
              }
              tBoss.mUnit.PlayAnimAndAfter(Cf.Anim.SHOWTIME,
                                           Cf.Anim.ATTACK_IDLE,
                                           -1f,
                                           1f,
                                           true,
                                           0f);
              RDParticle v_particle = RDParticle.Get(tBoss.dUnit.rdunit.model.showTimeEffectID);
              // Effects bound to the mouth attach to that object; any other effect attaches to the
              // boss root.
              if(v_particle != null &&
                 v_particle.blindingPosition == Cf.BlindingPosition.Mouth)
              {
                GameObject v_handGo = tBoss.mUnit.GetGameObjectByBlindingPos(v_particle.blindingPosition);
                Util3D.PlayParticleEffect(v_handGo.transform,
                                          v_particle.path,
                                          Vector3.zero,
                                          10f);
              }
              else if(v_particle != null)
              {
                Util3D.PlayParticleEffect(tBoss.tf,
                                          v_particle.path,
                                          Vector3.zero,
                                          10f);
              }
              // Style 1 also activates the scene object effect_luoshi, or logs a warning when it
              // is absent.
              if(_style == 1)
              {
                var tLuoShiGo = GameObject.Find("effect_luoshi");
                if(tLuoShiGo != null)
                {
                  tLuoShiGo.SetActive(true);
                }
                else
                {
                  UtilG.LogWarning("播放场景特效 落石动画 tLuoShiGo 不存在");
                }
              }
              UI.instance.uMain.RegisterDelay(() =>
                {
                  Object.Destroy(tAnimator);
                  Cam.instance.SetSceneBrightnessTween(true,
                                                       0.5f,
                                                       () =>
                    {
                      // The stored camera offset is rotated by Euler (10,90,0), lengthened 1.5
                      // times and written back, so repeated calls keep growing it. For example, a
                      // magnitude of 10 becomes 15, then 22.5.
                      var v_sceneCamPosByUnit = Cam.Camera_Scene_Pos;
                      float v_angleX = 10f;
                      float v_angleY = 90f;
                      v_sceneCamPosByUnit = Quaternion.Euler(new Vector3(v_angleX,
                                                                 v_angleY,
                                                                 0f))
                        * v_sceneCamPosByUnit;
                      v_sceneCamPosByUnit = v_sceneCamPosByUnit.normalized
                        * (v_sceneCamPosByUnit.magnitude
                          * 1.5f);
                      Cam.Camera_Scene_Pos = v_sceneCamPosByUnit;
                      var v_lookPos = tBoss.tf.position
                        + v_sceneCamPosByUnit;
                      tCameraTf.position = v_lookPos;
                      var v_rotation = tCameraTf.eulerAngles;
                      v_rotation.x = v_angleX
                        + 5f;
                      v_rotation.y = -v_angleY;
                      tCameraTf.eulerAngles = v_rotation;
                      // The UI restore and _finish run only in the camera tween's completion,
                      // which is registered only when the player side has a front unit.
                      var tFrontUnit = world.policyCenterWe.frontUnit;
                      if(tFrontUnit != null)
                      {
                        var v_weFrontUnitPos = tFrontUnit.tf.position;
                        // The camera centers 8 units lower in x than the player's front unit, with
                        // z 5 past the boss.
                        v_weFrontUnitPos.x -= 8f;
                        v_weFrontUnitPos.z = tBoss.Z
                          + 5f;
                        World.instance.camWithPointAsCenter = v_weFrontUnitPos;
                        var tPos = Cam.instance.SetJustWithPointAsCenter(0.1f);
                        EventDelegate.Add(tPos.onFinished,
                                          () =>
                        {
                          var v_uMain = UI.instance.uMain;
                          tUMenu.active = true;
                          tUFight.active = true;
                          v_uMain.uFight.GoGoGoMotion(false,
                                                      true);
                          if(_finish != null)
                          {
                            _finish();
                          }
                        },
                                          true);
                      }
                      Cam.instance.SetSceneBrightnessTween(false,
                                                           4f);
                    });
                },
                                                 v_currtCameraAnimLenth);
            });
        });
    }

    /// <summary>
    /// Boss intro for non-SLT battles. It finds the first enemy flagged boss and frames it with the
    /// camera; after a 2 delay it plays the sound, animation and effect, then returns the UI and
    /// eases the camera to the player's front unit before calling _callback.
    /// </summary>
    public void BossShowTime(MDele.MCallback _callback)
    {
      UtilG.Log("BossShowTime _callback = "
                + _callback);
      var tEnemyUnitList = World.instance.policyCenterEnemy.unitList;
      Unit tBoss = null;
      foreach(Unit enemyUnit in tEnemyUnitList)
      {
        if(enemyUnit.dUnit.rdunit.boss)
        {
          tBoss = enemyUnit;
          break;
        }
      }
      // In SLT mode the intro is skipped and the callback runs at once.
      if(Dt.inst.mapOrCity == Cf.MapOrCityEnum.SLT)
      {
        if(_callback != null)
        {
          _callback();
        }
        return;
      }
      var tUMenu = UI.instance.uMain.uMenu;
      tUMenu.active = false;
      var tUFight = UI.instance.uMain.uFight;
      tUFight.active = false;
      Cam.instance.SetSceneBrightnessTween(true,
                                           0.5f,
                                           () =>
        {
          var v_sceneCamPosByUnit = Cam.Camera_Scene_Pos;
          var tCameraTf = Cam.instance.cameraSceneTf;
          float v_angleX = 10f;
          float v_angleY = 90f;
          v_sceneCamPosByUnit = Quaternion.Euler(new Vector3(v_angleX,
                                                     v_angleY,
                                                     0f))
            * v_sceneCamPosByUnit;
          v_sceneCamPosByUnit = v_sceneCamPosByUnit.normalized
            * (v_sceneCamPosByUnit.magnitude
              * 1.5f);
          Cam.Camera_Scene_Pos = v_sceneCamPosByUnit;
          UtilG.Log("tBoss.tf.position = "
                    + tBoss.tf.position
                    + ", Camera_Scene_Pos = "
                    + v_sceneCamPosByUnit);
          var v_lookPos = tBoss.tf.position
            + v_sceneCamPosByUnit;
          tCameraTf.position = v_lookPos;
          var v_rotation = tCameraTf.eulerAngles;
          // Lowers the x angle by 10 + 2 - 3 = 9 degrees and turns y by 90.
          v_rotation.x -= v_angleX
            + 2f
            - 3;
          v_rotation.y += v_angleY;
          tCameraTf.eulerAngles = v_rotation;
          Cam.instance.SetSceneBrightnessTween(false,
                                               4f);
        });
      // The showtime starts on the boss's own 2 delay and does not wait for the brightness tween.
      tBoss.mUnit.RegisterDeltaListener(2f,
                                        false,
                                        delegate(object[] _params)
        {
          var v_eSound = Sound.instance.Play("internalSound/UnitSound/"
                                             + tBoss.dUnit.rdunit.model.modelName
                                             + "_01");
          if(v_eSound != null)
          {
            v_eSound.audioSource.volume = 0.8f;
          }
          // The returned animation length plus 0.2 sets when the UI comes back.
          var v_currunitHurtTakeLenth = tBoss.mUnit.PlayAnimAndAfter(Cf.Anim.SHOWTIME,
                                                                     Cf.Anim.ATTACK_IDLE,
                                                                     -1f,
                                                                     1f,
                                                                     true,
                                                                     -1f);
          RDParticle v_particle = RDParticle.Get(tBoss.dUnit.rdunit.model.showTimeEffectID);
          if(v_particle != null &&
             v_particle.blindingPosition == Cf.BlindingPosition.Mouth)
          {
            GameObject v_handGo = tBoss.mUnit.GetGameObjectByBlindingPos(v_particle.blindingPosition);
            Util3D.PlayParticleEffect(v_handGo.transform,
                                      v_particle.path,
                                      Vector3.zero,
                                      10f);
          }
          else if(v_particle != null)
          {
            Util3D.PlayParticleEffect(tBoss.tf,
                                      v_particle.path,
                                      Vector3.zero,
                                      10f);
          }
          tBoss.mUnit.RegisterDeltaListener(v_currunitHurtTakeLenth
                                            + 0.2f,
                                            true,
                                            delegate(object[] _params2)
            {
              // The UI is always restored here, but _callback runs only after the 0.5 camera move,
              // which needs a player front unit.
              tUMenu.active = true;
              tUFight.active = true;
              UtilG.Log("BOSS特写完毕.镜头缓动到角色栏");
              var tFrontUnit = this.world.policyCenterWe.frontUnit;
              if(tFrontUnit != null)
              {
                var v_weFrontUnitPos = tFrontUnit.tf.position;
                v_weFrontUnitPos.x -= 8f;
                v_weFrontUnitPos.z = tBoss.Z
                  + 5f;
                UtilG.Log("tWeFrontUnitPos = "
                          + v_weFrontUnitPos);
                var v_vweFrontUnitPos = v_weFrontUnitPos;
                World.instance.camWithPointAsCenter = v_vweFrontUnitPos;
                var tPos = Cam.instance.SetJustWithPointAsCenter(0.5f);
                EventDelegate.Add(tPos.onFinished,
                                  () =>
                  {
                    if(_callback != null)
                    {
                      _callback();
                    }
                  },
                                  true);
              }
            });
          UtilG.Log("BOSS特写了！！！！！！！！！！！！！！！！！！！！！！！！ ");
          // GoGoGoMotion starts right after scheduling, while the showtime is still playing.
          var v_uMain = UI.instance.uMain;
          v_uMain.uFight.GoGoGoMotion(false,
                                      true);
        });
    }
  }
}
