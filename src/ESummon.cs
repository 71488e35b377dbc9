/*
 * Drives the camera, model and effects for the home-scene cutscenes played at the summon and
 * strengthen buildings, and restores the scene afterwards. Create builds a GameObject, fills the
 * fields and calls Init, which takes one of several paths by build type and strengthType. Init
 * starts animator clips, delayed callbacks and a skip button. Update runs a small camera state
 * machine keyed on mStep. Teardown goes through CloseSummon, SkipAfter, SkillFinish, EvoloveFinish
 * or Destory, which restore the camera pose saved in Init and re-show the home UI and buildings.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
    /// <summary>
    /// 主场景召唤,特殊处理
    /// </summary>
    public class ESummon : MonoBehaviour
    {
        /// <summary>
        /// Update branches on the current value each frame; Step_Undefined and Step_StopRot have no
        /// branch, so the machine idles in them until outside code sets another step.
        /// </summary>
        public enum Step
        {
            Step_Undefined = 0, // 未定义
            Step_CamJust_1,     // Close1第一步，
            Step_CamJust_2,     // Close1第二步，生成传送门
            Step_CamJust_3,     // Close1第三步，镜头俯冲
            Step_Move_Far,      // open
            Step_Move_Near,     // summon第一步 远离
            Step_SummonStart,   // summon第二步，
            Step_SummonComplete,// summon第三步，
            Step_Finished,          //完成 
            Step_StopRot, // 停顿一步
            Step_CamReset,  //镜头归位     
        }

        /// <summary>
        /// go and tf are cached in Awake, which runs inside AddComponent before Create assigns any
        /// other field.
        /// </summary>
        private GameObject go;
        private Transform tf;
        private RgContainer mParentCont; // 父容器
        private RgContainer mCont;      // 容器
        /// <summary>
        /// Set to the first instance created; later instances remove their own component in Awake.
        /// </summary>
        public static ESummon instance = null;
        private Cf.BuildEnum buildType = Cf.BuildEnum.Summon;
        private RgSprite mBg; //黑色遮罩，用作点击无效
        private Transform mCameraTf;
        private Transform mHouseTf;
        /// <summary>
        /// Saved in Init before any camera move, then written back by CloseSummon, SkipAfter,
        /// SkillFinish and EvoloveFinish.
        /// </summary>
        private Vector3 lastCamPos = Vector3.zero; //记录镜头位置
        private Quaternion lastCamRot = Quaternion.identity; // 记录镜头角度
        private float mDeltaTime = 0f;
        private RDUnit mRDUnit = null;
        private EPreFightUnit mPet = null;
        private UMain mRt;
        /// <summary>
        /// A field initializer runs once when the component is constructed, so this holds the frame
        /// time of that moment scaled by -100, and it stays fixed per frame afterwards: at 0.016 s
        /// it is -1.6 degrees per frame.
        /// </summary>
        private float rotSpeed = -100f * Time.deltaTime;
        /// <summary>
        /// Accumulated orbit angle shared by several Update steps; StrengthSucess also reads it to
        /// extend rotFinish.
        /// </summary>
        private float rotAngle = 0f;
        private RgTweenShader mBodyShaderTween;
        private GameObject mModelGo;    // 模型

        private float rotReturn1 = 180f;        // close阶段1：镜头俯冲360度
        private float rotTime = 0f;
        /// <summary>
        /// Length in seconds of the color tweens that Update starts in Step_CamJust_2 and
        /// Step_Move_Far.
        /// </summary>
        private float rotReturn2Time = 1f;
        /// <summary>
        /// Step_CamJust_2 sets this after starting its tween, so the tween and effect start once
        /// and later frames just orbit; Step_Move_Far clears it when it reverses the tween.
        /// </summary>
        private bool around = false;

        /// <summary>
        /// Defaults to Step_Undefined, so Update does nothing until a delayed callback, a skip
        /// click or the close button sets a step.
        /// </summary>
        private Step mStep;

        private EHomeScene mEHomeScene;
        /// <summary>
        /// Camera target for Step_CamReset; the step ends only when both position and angles reach
        /// these values.
        /// </summary>
        private Vector3 returnPoint = new Vector3(-467.6f, 165f, -199.9f);
        private Vector3 returnAngle = new Vector3(20.0f, 110f, 0f);
        /// <summary>
        /// Step_CamJust_3 ends once rotAngle passes this value; StrengthSucess can raise it.
        /// </summary>
        private float rotFinish = 500f; // 要转动到的角度
        private GameObject mHouseEffectGo; //建筑基础特性
        private MDele.MCallback mCompleteCallback; // 召唤完成后的回调
        private Vector3 summonPos1 = new Vector3(-620f, 25f, 361f);
        private Vector3 summonRot1 = new Vector3(2.0f, 125f, 0f);
        private Vector3 summonPos2 = new Vector3(-619.4f, 175.4f, 48.4f);
        private Vector3 summonRot2 = new Vector3(22.7f, 92.9f, 0f);
        private RgContainer mSkipCont; // 跳过容器
        /// <summary>
        /// Filled by InitBuildData, which leaves out the last two entries of the build data list.
        /// </summary>
        private List<RDBuild.RDBuildItem> mBuildList = new List<RDBuild.RDBuildItem>();

        public int strengthType = 0; //0 强化 ， 1强化成功  2进化成功
        private float summonAroundAngle = 360f;
        private bool sendHttp = true; // 是否能发送http
        /// <summary>
        /// One-shot guard so the Step_Finished work in Update runs on a single frame even though
        /// the step stays set.
        /// </summary>
        private bool finish = true;
        private GameObject tEffect;//章鱼的特效
        private GameObject mEffect;
        private GameObject mEffect2; //鲨鱼的特效
        private Animator mAnimator; // 猫猫的动画
        /// <summary>
        /// Set by ClickSkip; the delayed callback in SummonCamera checks it so the completion
        /// callback does not run a second time after a skip.
        /// </summary>
        public bool isSkip = false;
        /// <summary>
        /// The child named "other" under the strengthen building, hidden by BuildEffect(true) and
        /// shown again by BuildEffect(false).
        /// </summary>
        private GameObject mStrengthOtherObj = null;

        /// <summary>
        /// Builds the host GameObject and component. AddComponent runs Awake at once, so tf and
        /// instance are set before these fields. Init comes last so it sees the container, unit,
        /// callback, build type and strengthType.
        /// </summary>
        public static ESummon Create(RgContainer _cont, UMain _rt, RDUnit _rdUnit, MDele.MCallback _callback, Cf.BuildEnum _build, int _strengthType = 0)
        {
            UtilG.Log("Create================ESummon===================>>>>>>>>>>>>>>>");
            GameObject tGo = new GameObject("ESummon");
            ESummon mWS = tGo.AddComponent<ESummon>();
            mWS.mRDUnit = _rdUnit;
            mWS.mParentCont = _cont;
            mWS.mCompleteCallback = _callback;

            mWS.buildType = _build;
            mWS.mRt = _rt;
            mWS.strengthType = _strengthType;
            mWS.Init();
            return mWS;
        }

        /// <summary>
        /// Picks the cutscene path from buildType and strengthType. Build types other than Strength
        /// and Summon return right after the container is made. Summon with strengthType 0 hands
        /// off to the guide flow. Summon otherwise plays the summon camera clip with a skip button.
        /// Strength hides the windows for the matching result type, dims the scene and plays the
        /// strengthen camera.
        /// </summary>
        private void Init()
        {
            World.mLight.transform.localEulerAngles = new Vector3(0, 85, 0);
            if (mParentCont != null)
            {
                this.mCont = RgCreator.CreateContainer(mParentCont, "Cont");
                // Puts the container panel 10 above the next free NGUI depth, so it draws over the
                // panels that already exist.
                this.mCont.SetPanel(false).depth = UIPanel.nextUnusedDepth + 10;
            }
            mEHomeScene = EHomeScene.instance;
            mCameraTf = Cam.instance.cameraSceneTf;
            if (this.buildType != Cf.BuildEnum.Strength && this.buildType != Cf.BuildEnum.Summon) //只对主场景中心有效
            {
                UtilG.Log("没有这个建筑的需求。");
                return;
            }
            if (mEHomeScene != null)
            {
                // Indexes the building dictionary directly, so EHomeScene must already hold an
                // entry for this build type.
                this.mHouseTf = mEHomeScene.mBuildDic[this.buildType].mModelTf;
            }
            UtilG.Log("mHouseTf=" + mHouseTf);
            Vector3 tTargetPos = Vector3.zero;
            // Pose saved before any branch below moves the camera, so the restore paths bring back
            // the view the player had.
            this.lastCamPos = this.mCameraTf.position;
            this.lastCamRot = this.mCameraTf.rotation;
            if (this.buildType == Cf.BuildEnum.Summon)//召唤
            {
                if (strengthType == 0)
                {
                    // The guide path returns here, before the skip button, effect and
                    // SummonCamera; ESenceGuide receives this component and the completion
                    // callback.
                    EHomeScene.Create(mRt);

                    ESenceGuide.Create(this,RDUnit.GetBaseByKindId(100049),this.mCompleteCallback);
                    return;
                }
                World.mLight.transform.localEulerAngles = new Vector3(0, 48f, 0);

                mCameraTf.localPosition = new Vector3(-296.5f, 24.4f, -11.2f);
                mCameraTf.localEulerAngles = new Vector3(26.7f, 35f, 0f);

                // Uses tf, which Awake already assigned during Create.
                mEffect = Util3D.PlayParticleEffect(tf, "Effect/Rg/Prefab/zhaohuantongban", new Vector3(-276.7f, -7.8f, 16.5f), -1, -1, true);

                this.mSkipCont = RgCreator.CreateContainer(mCont, "mSkipCont");

                // Two sprites share one spot: this one, sliced to 158 by 42 and left at 0.01
                // alpha, carries the click listener, while tSwitch2 shows the skip image on top.
                RgSprite tSwitch1 = RgCreator.CreateSprite(mSkipCont, "internalNGUI/Atlas/Base/Base", "panel_bg_12", 380, -269, 1005, UIWidget.Pivot.Center);
                tSwitch1.RegulateAdapter(UIWidget.Pivot.BottomRight);
                tSwitch1.SetAlpha(0.01f);
                RgSprite tSwitch2 = RgCreator.CreateSprite(mSkipCont, "internalNGUI/Atlas/Base/Base", "skip", 380, -269, 1005, UIWidget.Pivot.Center);
                tSwitch2.RegulateAdapter(UIWidget.Pivot.BottomRight);

                tSwitch1.SetStyle(UIBasicSprite.Type.Sliced);
                tSwitch1.SetWH(158, 42);

                #region 跳过按钮，若开启新手且是Summon副本，则不跳过；
                // This local, not the isSkip field, decides whether the button is wired; the field
                // is only changed by ClickSkip.
                bool isSkip = true;
                if (Cf.IS_GUIDE)
                {
                    // While either of the first two guide steps is still pending, both sprites are
                    // made fully transparent and no click handler is attached, so the cutscene
                    // cannot be skipped.
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_one_one) || Cf.IsHaveGuide(Cf.GuideStep.Step_one_two))
                    {
                        isSkip = false;
                    }
                }
                if (isSkip)
                {
                    UIEventListener tTouchLis = tSwitch1.GetEventLis();
                    tTouchLis.onClick += ClickSkip;
                }
                else
                {
                    tSwitch2.SetAlpha(0);
                    tSwitch1.SetAlpha(0);
                }
                #endregion

                #region 特效，角色全部为白色发光
                this.UnitEffect(0f, 1f, 1.5f, () =>
                {
                    mPet.SetWinAnim(null);
                });
                #endregion
                SummonCamera();
            }
            else if (this.buildType == Cf.BuildEnum.Strength)//强化
            {
                // The strengthen path builds the skip button only for a non-zero strengthType, and
                // StrengthCamera runs only for types 1 to 3, so mSkipCont exists whenever
                // StrengthCamera registers its delays on it.
                Cam.instance.MoveOutCameraScene(true);
                if (strengthType != 0)
                {
                    this.mSkipCont = RgCreator.CreateContainer(mCont, "mSkipCont");
                    RgSprite tSwitch1 = RgCreator.CreateSprite(mSkipCont, "internalNGUI/Atlas/Base/Base", "panel_bg_12", 380, -269, 1005, UIWidget.Pivot.Center);
                    tSwitch1.RegulateAdapter(UIWidget.Pivot.BottomRight);
                    tSwitch1.SetAlpha(0.01f);
                    RgSprite tSwitch2 = RgCreator.CreateSprite(mSkipCont, "internalNGUI/Atlas/Base/Base", "skip", 380, -269, 1005, UIWidget.Pivot.Center);
                    tSwitch2.RegulateAdapter(UIWidget.Pivot.BottomRight);
                    tSwitch1.SetStyle(UIBasicSprite.Type.Sliced);
                    tSwitch1.SetWH(158, 42);

                    UIEventListener tTouchLis = tSwitch1.GetEventLis();
                    tTouchLis.onClick += ClickSkip;
                }
                // 1 is strengthen success, 2 evolution success and 3 skill success; each hides its
                // own result window and the shared background before the camera starts.
                if (strengthType == 1) //强化成功
                {
                    if (mRt.uWinStrength != null)
                    {
                        mRt.uWinStrength.mWinStrength.active = false;
                        mRt.uWinStrength.mBg.active = false;
                        mRt.uWinStrength.mBgCont.active = false;
                    }
                    if (mRt.uBg != null)
                    {
                        mRt.uBg.active = false;
                    }
                    this.StrengthCamera();
                }
                else if (strengthType == 2) //进化成功
                {
                    if (mRt.uWinPetEvolution != null)
                    {
                        mRt.uWinPetEvolution.mWinPetEvolution.active = false;
                        mRt.uWinPetEvolution.mBg.active = false;
                        mRt.uWinPetEvolution.mBgCont.active = false;
                    }
                    if (mRt.uBg != null)
                    {
                        mRt.uBg.active = false;
                    }
                    this.StrengthCamera();
                }
                else if (strengthType == 3)//技能成功
                {
                    if (mRt.uBg != null)
                    {
                        mRt.uBg.active = false;
                    }
                    this.StrengthCamera();
                }
                if (mRt.uBg != null)
                {
                    mRt.uBg.active = false;
                }
                SetEnvironment(false);
                if (buildType != Cf.BuildEnum.Summon)
                {
                    // Places the unit at a fixed spot in front of the strengthen building at scale
                    // 20.
                    this.LoadModel(this.mRDUnit, new Vector3(-281.9f, 5.2f, -147.5f), new Vector3(0f, -100f, 0f), 20f);
                }
                this.UnitEffect(0f, 1f, 1.5f, () =>
                {
                    mPet.SetWinAnim(null);
                });
                // Hides the building's "other" child; the effect itself is played here only for
                // strengthType 3.
                this.BuildEffect(true);
                this.DrakEnvironment(true);
                if (this.mCont != null)
                {
                    // Full-screen cover layer with a collider at 0.01 alpha and depth 1000, so
                    // clicks on the UI beneath it do nothing during the cutscene.
                    this.mBg = UtilUI.CreateCoverLayer(this.mCont, 255);
                    mBg.GetCollider();
                    mBg.SetAlpha(0.01f);
                    this.mBg.Depth = 1000;
                }
            }
        }

        /// <summary>
        /// 当前关卡摧毁指令
        /// </summary>
        public void DestoryMessage()
        {
            // Removes the animator from the camera object and this host object; the loaded model
            // is not destroyed here.
            GameObject.Destroy(this.mAnimator);
            GameObject.Destroy(this.gameObject);
        }
        /// <summary>
        /// 初始化每个建筑，在建筑上的摄像机挂animator
        /// </summary>
        private void InitBuildData()
        {
            List<RDBuild.RDBuildItem> tList = RDBuild.GetAllBuildData();
            // The bound stops two short of Count, so the last two entries are left out: 10 entries
            // add indices 0 to 7.
            for (int i = 0; i < tList.Count - 2; i++)
            {
                mBuildList.Add(tList[i]);
            }
            if (mBuildList != null && mBuildList.Count > 0)
            {
                foreach (RDBuild.RDBuildItem _item in mBuildList)
                {
                    // Each house is created for its build item; the summon entry's model transform
                    // becomes mHouseTf, replacing the one Init took from EHomeScene.
                    EHomeAIHouse tAIHouse = EHomeAIHouse.Create(null, _item, this);
                    if (_item.idEnum == Cf.BuildEnum.Summon)
                    {
                        mHouseTf = tAIHouse.mModelTf;
                    }
                }
            }
        }

        /// <summary>
        /// 召唤镜头需要特殊处理
        /// </summary>
        private void SummonCamera()
        {
            // Runs 5 seconds later; by then mAnimator has been set a few lines below, so the model
            // loads unless the animator has been destroyed in the meantime.
            mParentCont.RegisterDelay(() =>
            {
                if (mAnimator != null)
                {
                    LoadModel(mRDUnit, new Vector3(-276.7f, 2.7f, 15f), new Vector3(-20f, -145f, 0f), 15f);
                }
            }, 5f); //此处延迟解决体力换取未激活完期间有其他怪物的bug.

            // The summon clip animates the camera object itself; StrengthCamera puts its animator
            // on the camera's parent instead.
            mAnimator = mCameraTf.gameObject.AddComponent<Animator>();
            mAnimator.runtimeAnimatorController = Resources.Load("Effect/Cam/Anim/CameraSummon", typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
            // The clip is loaded only to read its length, which times the completion callback
            // below.
            AnimationClip tClip = (AnimationClip)Resources.Load("Effect/Cam/Anim/zhaohuanjingtou1", typeof(AnimationClip));
            float tDuration = tClip.length;

            mParentCont.RegisterDelay(() =>
            {
                // ClickSkip sets isSkip and calls the callback itself, so this check prevents the
                // callback from running twice.
                if (!this.isSkip && this.mCompleteCallback != null)
                {
                    this.mCompleteCallback();
                }
                if (this.mSkipCont != null)
                {
                    this.mSkipCont = UtilG.Destory(this.mSkipCont);
                }
            }, tDuration);
        }

        /// <summary>
        /// Sets a fixed start pose, animates the camera's parent with the strengthen controller and
        /// schedules three timed steps on mSkipCont: at 2.2 s a black overlay fades in over 0.8 s,
        /// at 3.2 s the strengthen effect plays and the overlay is removed, and after the clip
        /// length mStep becomes Step_Finished, so Update does the result handling.
        /// </summary>
        private void StrengthCamera()
        {
            if (mAnimator != null)
            {
                LoadModel(mRDUnit, new Vector3(-281.9f, 5.2f, -147.5f), new Vector3(0f, -100f, 0f), 15f);
            }

            mCameraTf.localPosition = new Vector3(-17.2f, 82.7f, -202.65f);
            mCameraTf.localEulerAngles = new Vector3(10.7f, 4.5f, 0f);

            // The parent is animated here, which is why ClickSkip and EvoloveFinish reset
            // mCameraTf.parent rather than only the camera.
            mAnimator = mCameraTf.parent.gameObject.AddComponent<Animator>();
            mAnimator.runtimeAnimatorController = Resources.Load("Effect/Cam/Anim/CameraStrength", typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
            AnimationClip tClip = (AnimationClip)Resources.Load("Effect/Cam/Anim/qianghuajingtou3", typeof(AnimationClip));
            float tDuration = tClip.length;

            mSkipCont.RegisterDelay(() =>
            {
                mStep = Step.Step_Finished;
                if (this.mSkipCont != null)
                {
                    this.mSkipCont = UtilG.Destory(this.mSkipCont);
                }
            }, tDuration);

            mSkipCont.RegisterDelay(() =>
            {
                // Sized 10 units over the app's screen size so that no edge shows while it covers
                // the view.
                RgSprite tBlack = RgCreator.CreateSprite(mSkipCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0f, 0f, 10, UIWidget.Pivot.Center, 0f);
                tBlack.SetStyle(UIBasicSprite.Type.Sliced);
                tBlack.SetColor(Color.black);
                tBlack.SetWH(Cf.screenToAppWidth + 10, Cf.screenToAppHeight + 10);
                tBlack.SetAlpha(0);
                TweenColor tTween = tBlack.SetTweenTowardAlpha(1, 0.8f); //黑屏渐显

                mSkipCont.RegisterDelay(() =>
                {
                    Util3D.PlayParticleEffect(EHomeScene.instance.mBuildDic[Cf.BuildEnum.Strength].transform, "Effect/Rg/Prefab/_NewScenesEffects_20150520/New_qianghuaxiaoguo", new Vector3(-288.7f, 0f, -148f));
                    tBlack = UtilG.Destory(tBlack);
                }, 1f);//强化变暗成功
            }, 2.2f);
        }

        /// <summary>
        /// With true, hides the first transform named "other" in the strengthen building and keeps
        /// it for later; the search includes the root. For strengthType 3 it also plays the skill
        /// effect at the building model's local position. With false, shows the kept object again
        /// if one was found.
        /// </summary>
        private void BuildEffect(bool _play)
        {
            GameObject tBuildModelGo = EHomeScene.instance.mBuildDic[Cf.BuildEnum.Strength].mModelGo;
            if (_play)
            {
                Transform[] tBuildTf = tBuildModelGo.GetComponentsInChildren<Transform>();
                for (int i = 0; i < tBuildTf.Length; i++)
                {
                    // Only the first match is hidden, because the loop breaks after it.
                    if (tBuildTf[i].name.Equals("other"))
                    {
                        this.mStrengthOtherObj = tBuildTf[i].gameObject;
                        this.mStrengthOtherObj.active = false;
                        break;
                    }
                }
                string tEffectName = string.Empty;
                if (buildType == Cf.BuildEnum.Strength)
                {
                    if (strengthType == 1) //强化
                    {
                        tEffectName = "_NewScenesEffects_20150520/New_qianghuaxiaoguo";
                    }
                    else if (strengthType == 2) //进化
                    {
                        tEffectName = "_Xinzengchangjingtexiao20150513/juesejinhuatexiao";
                    }
                    else if (strengthType == 3) //技能
                    {
                        tEffectName = "_Xinzengchangjingtexiao20150513/juesejinengshengji";
                    }
                }
                if (strengthType == 3)
                {
                    Util3D.PlayParticleEffect(EHomeScene.instance.mBuildDic[Cf.BuildEnum.Strength].transform, "Effect/Rg/Prefab/" + tEffectName, tBuildModelGo.transform.localPosition);
                }
            }
            else
            {
                Transform[] tBuildTf = tBuildModelGo.GetComponentsInChildren<Transform>();
                if (mStrengthOtherObj != null)
                {
                     mStrengthOtherObj.active = true;
                }
            }
        }
        /// <summary>
        /// Dark mode hides the building halo, moves the strengthen building to Layer_Unit and
        /// deactivates the AI pets; the other mode reverses all three and puts the building back on
        /// Default.
        /// </summary>
        private void DrakEnvironment(bool _dark)
        {
            if (_dark)
            {
                if (EHomeScene.instance.buildHaloEffect != null)
                {
                    EHomeScene.instance.buildHaloEffect.active = false;
                }
                UtilG.SetTreeLayer(EHomeScene.instance.mBuildDic[Cf.BuildEnum.Strength].mModelGo.transform, "Layer_Unit");
                EHomeScene.instance.AIPetsActive(false);
            }
            else //激活关卡场景上所有怪物
            {
                if (EHomeScene.instance.buildHaloEffect != null)
                {
                    EHomeScene.instance.buildHaloEffect.active = true;
                }
                UtilG.SetTreeLayer(EHomeScene.instance.mBuildDic[Cf.BuildEnum.Strength].mModelGo.transform, "Default");
                EHomeScene.instance.AIPetsActive(true);
            }
        }
        /// <summary>
        /// Gathers every material on renderers whose tag is not one of the five wake-after tags,
        /// raises each _CutOut by 0.1 and sets _Brightness from the destination scene. The raise
        /// adds to the current value, so calling it twice on one model turns 0.3 into 0.5.
        /// </summary>
        private void SetEffectForScene(GameObject _modelGo)//场景下的阴影
        {
            List<Material> tMats = new List<Material>();
            Renderer[] tRenderers = _modelGo.GetComponentsInChildren<Renderer>();
            List<string> listName = new List<string>() { "Tag_WakeAfter_Water", "Tag_WakeAfter_Fire", "Tag_WakeAfter_Wind", "Tag_WakeAfter_Light", "Tag_WakeAfter_Dark" };
            for (int i = 0; i < tRenderers.Length; i++)
            {
                if (!listName.Contains(tRenderers[i].gameObject.tag))
                {
                    // Renderer.materials returns per-renderer instances, so the changes below
                    // touch only this model and not the shared assets.
                    Material[] materials = tRenderers[i].materials;
                    foreach (Material _material in materials)
                    {
                        tMats.Add(_material);
                    }
                }
            }
            foreach (var item in tMats)
            {
                float tmp = item.GetFloat("_CutOut");
                tmp += 0.1f;
                item.SetFloat("_CutOut", tmp);
                item.SetFloat("_Brightness", ULoading.destScene.unitBrightness);
            }
        }
        /// <summary>
        /// 体力换取技能
        /// </summary>
        private void SkipAfter()
        {
            Object.Destroy(tEffect);
            SetEffect(0f, 0f, 0f, 1);
            this.mRt.uWinStrength.StrengthBoard(mRDUnit, () =>
            {
                mCameraTf.position = this.lastCamPos;
                mCameraTf.localRotation = this.lastCamRot;
                mCameraTf.parent.position = Vector3.zero;
                mCameraTf.parent.localEulerAngles = Vector3.zero;
                Cam.instance.MoveOutCameraScene(false);
                CloseSummon();
            });
        }
        /// <summary>
        /// 关闭召唤NGUI,和镜头
        /// </summary>
        private void CloseSummon()
        {
            GameObject.Destroy(mAnimator);
            GameObject.Destroy(mEffect);
            this.DrakEnvironment(false);
            this.BuildEffect(false);
            World.mLight.transform.localEulerAngles = new Vector3(0, 20, 0);
            SetEnvironment(true);
            GameObject.Destroy(mModelGo);
            mCameraTf.position = this.lastCamPos;
            mCameraTf.rotation = this.lastCamRot;
            GameObject.Destroy(this.go);
            Destory();
        }
        /// <summary>
        /// 加载模型
        /// </summary>
        private void LoadModel(RDUnit _unit, Vector3 _pos, Vector3 _rot, float _scale)
        {
            if (_unit == null)
            {
                return;
            }
            if (mPet != null)
            {
                // Destroying the component leaves its GameObject, which is removed through
                // mModelGo just below.
                GameObject.Destroy(mPet);
            }
            if (this.mModelGo != null)
            {
                GameObject.Destroy(this.mModelGo);
            }

            // The unit is created with a hundredth of _scale; the callback below later sets
            // localScale to the full _scale.
            mPet = EPreFightUnit.Create(new Vector3(0f, 0f, 0f), null, null, _unit, true, _pos.x, _pos.y, _pos.z, (_scale / 100f), false, true, false);

            // Sets layer, pose, scale and win animation once the model is ready; on the summon
            // path it also removes the skip button, since skipping is no longer needed once the
            // unit is shown.
            MDele.MCallback tCallback = () =>
            {
                UtilG.SetTreeLayer(mPet.tf, "Layer_Unit");
                mPet.tf.position = _pos;
                mPet.tf.localScale = new Vector3(_scale, _scale, _scale);
                mPet.tf.localEulerAngles = _rot;
                mPet.SetWinAnim();
                if (buildType == Cf.BuildEnum.Summon && this.mSkipCont != null)
                {
                    mSkipCont = UtilG.Destory(mSkipCont);
                }
            };
            // Runs at once if the unit loaded synchronously; otherwise it waits on initCallBack.
            if (mPet.loadCompleted)
            {
                tCallback();
            }
            else
            {
                mPet.initCallBack += tCallback;
            }
            // Assigned before loading finishes, so a later LoadModel, ChangeModel or teardown can
            // still remove the model.
            this.mModelGo = mPet.go;
        }
        /// <summary>
        /// 关闭按钮回调
        /// </summary>
        /// <param name="_go"></param>
        private void OnCloseBtnHandle(GameObject _go)
        {
            mStep = Step.Step_CamReset;
            if (mHouseEffectGo != null)
            {
                Util3D.SetParticleEffectUnLoop(mHouseEffectGo);
            }
        }
        /// <summary>
        /// 跳过按钮回调
        /// </summary>
        /// <param name="_go"></param>
        private void ClickSkip(GameObject _go)
        {
            isSkip = true;
            if (buildType == Cf.BuildEnum.Summon)
            {
                if (strengthType != 0) //从背包返回
                {
                    if (mAnimator != null)
                    {
                        Object.Destroy(mAnimator);
                    }
                    Vector3 tPos = new Vector3(-357.9f, 86.1f, -100f);
                    mCameraTf.position = tPos;
                    mCameraTf.localEulerAngles = new Vector3(21.9f, 35.2f, 0f);
                    if (mModelGo != null)
                    {
                        Object.Destroy(mModelGo);
                    }
                    LoadModel(mRDUnit, new Vector3(-276.7f, 2.7f, 15f), new Vector3(-20f, -145f, 0f), 15f);
                    if (this.mSkipCont != null)
                    {
                        this.mSkipCont = UtilG.Destory(this.mSkipCont);
                    }
                    if (this.mRt.uWinSummon != null)
                    {
                        this.mRt.uWinSummon.mSummonBg1 = UtilG.Destory(this.mRt.uWinSummon.mSummonBg1);
                    }
                    Object.Destroy(mEffect);

                    if (mCompleteCallback != null)
                    {
                        this.mCompleteCallback();
                    }
                }
            }
            else if (buildType == Cf.BuildEnum.Strength)
            {
                Object.Destroy(mAnimator);
                // The strengthen animator drives the camera's parent, so the end pose is written
                // to the parent as well.
                this.mCameraTf.parent.position = new Vector3(-287.2f, -26.3f, -148.5f);
                this.mCameraTf.parent.localEulerAngles = new Vector3(7.0f, 68.2f, 0f);
                this.mStep = Step.Step_Finished;
            }
        }
        /// <summary>
        /// 显示或隐藏主场景界面和建筑
        /// </summary>
        private void SetEnvironment(bool _show)
        {
            UMain tMain = UI.instance.uMain;
            if (tMain != null)
            {
                if (tMain.uHomeInfo != null)
                {
                    tMain.uHomeInfo.active = _show;
                }
                if (tMain.uHomeMenu != null)
                {
                    tMain.uHomeMenu.active = _show;
                }
            }
            if (!_show)
            {
                mCameraTf.camera.farClipPlane = 6000f;
            }
            foreach (KeyValuePair<Cf.BuildEnum, EHomeAIHouse> _pair in EHomeScene.instance.mBuildDic)
            {
                _pair.Value.cont.active = _show;
            }
        }

        /// <summary>
        /// Caches go and tf and puts the host at the world origin before the duplicate check, so
        /// later calls can rely on them.
        /// </summary>
        private void Awake()
        {
            go = this.gameObject;
            tf = this.transform;
            tf.position = Vector3.zero;
            if (instance != null)
            {
                // Only this component is removed; its GameObject remains.
                Object.Destroy(this);
                return;
            }
            instance = this;
        }

        private void Update()
        {
            if (mStep == Step.Step_CamJust_1)
            {
                // Orbits the house around the world up axis by the fixed rotSpeed and stops after
                // 180 counted degrees: at -1.6 degrees per frame that takes about 113 frames.
                mCameraTf.RotateAround(mHouseTf.position, Vector3.up, rotSpeed);
                rotAngle += Mathf.Abs(rotSpeed);
                if (rotAngle >= rotReturn1)
                {
                    rotAngle = 0f;
                    mStep = Step.Step_CamJust_3;
                }
            }
            else if (mStep == Step.Step_CamJust_2)
            {
                if (around)
                {
                    mCameraTf.RotateAround(mHouseTf.position, Vector3.up, rotSpeed);
                }
                else
                {
                    // Starts a one-second color tween on the model; its finish callback, not a
                    // frame count, moves the step on, and until then the around branch keeps
                    // orbiting.
                    SetEffect(0f, 1f, rotReturn2Time, 1, () =>
                    {
                        mStep = Step.Step_CamJust_3;
                    });
                    Object.Destroy(tEffect);
                    tEffect = Util3D.PlayParticleEffect(tf, "Effect/Rg/Prefab/zhaohuantongban", new Vector3(-125.9f, -12.5f, -266.4f), 5f, -1f, true);
                    UtilG.SetTreeLayer(tEffect.transform, "Default");
                    around = true;
                }
            }
            else if (mStep == Step.Step_CamJust_3)
            {
                // The centre takes the camera's own height, so the outward push below stays
                // horizontal.
                Vector3 tCenter = new Vector3(mHouseTf.position.x, mCameraTf.localPosition.y, mHouseTf.position.z);
                Vector3 tDir = (mCameraTf.localPosition - tCenter).normalized;
                mCameraTf.localPosition += tDir * Time.deltaTime * 35f;
                mCameraTf.Translate(0f, Time.deltaTime * 20f, 0f);
                // The orbit uses two thirds of rotSpeed while rotAngle still adds the full value,
                // so with rotFinish at 500 the camera actually turns about 333 degrees before the
                // step ends.
                mCameraTf.RotateAround(mHouseTf.position, Vector3.up, rotSpeed / 1.5f);
                mCameraTf.Rotate(Time.deltaTime * 0.2f, 0f, 0f);
                rotAngle += Mathf.Abs(rotSpeed);
                if (rotAngle > rotFinish)
                {
                    mStep = Step.Step_Finished;
                }
            }
            else if (mStep == Step.Step_Move_Far)
            {
                if (around)
                {
                    // Reverses the Step_CamJust_2 color tween once, on the first frame of this
                    // step.
                    SetEffect(1f, 0f, rotReturn2Time, 1, null);
                    around = false;
                }
                rotTime += Time.deltaTime;
                // Backs away 200 units per second for 0.5 seconds, about 100 units, before the
                // reset glide.
                mCameraTf.Translate(Vector3.back * Time.deltaTime * 200f);
                if (rotTime >= 0.5f)
                {
                    rotTime = 0f;
                    rotAngle = 0f;
                    mStep = Step.Step_CamReset;
                }
            }
            else if (mStep == Step.Step_CamReset)
            {
                rotTime += Time.deltaTime;
                rotAngle += Time.deltaTime * 10f;
                // Moves position at 200 units per second and angles at 30 degrees per second; the
                // step ends only when both match exactly, which Unity's Vector3 equality treats as
                // within a tiny tolerance.
                mCameraTf.position = Vector3.MoveTowards(mCameraTf.position, returnPoint, Time.deltaTime * 200f);
                mCameraTf.localEulerAngles = Vector3.MoveTowards(mCameraTf.localEulerAngles, returnAngle, Time.deltaTime * 30f);
                if (mCameraTf.localEulerAngles == returnAngle && mCameraTf.position == returnPoint)
                {
                    mStep = Step.Step_Finished;
                }
            }
            else if (mStep == Step.Step_Finished)
            {
                if (finish)
                {
                    if (mSkipCont != null)
                    {
                        mSkipCont = UtilG.Destory(mSkipCont);
                    }
                    // Type 1 goes to the strength board through SkipAfter; types 2 and 3 remove
                    // the UI container and run the completion callback right away.
                    if (strengthType == 1)
                    {
                        SkipAfter();
                    }
                    else if (strengthType == 3 || strengthType == 2)
                    {
                        if (mCompleteCallback != null)
                        {
                            mCont = UtilG.Destory(mCont);
                            mCompleteCallback();
                        }
                        Object.Destroy(tEffect);
                        SetEffect(0f, 0f, 0f, 1);
                    }
                    // Cleared after the work above, so later frames in Step_Finished do nothing.
                    finish = false;
                }
            }
            else if (mStep == Step.Step_Move_Near)
            {
                mCameraTf.position = Vector3.MoveTowards(mCameraTf.position, new Vector3(-325f, 25f, 143f), Time.deltaTime * 200f);
                // Moves on once EHomeScene.Precision reports the camera at the point; the next
                // step starts with rotAngle at zero.
                if (EHomeScene.Precision(mCameraTf.position, new Vector3(-325f, 25f, 143f)))
                {
                    rotAngle = 0f;
                    mStep = Step.Step_SummonStart;
                }
            }
            else if (mStep == Step.Step_SummonStart)
            {
                Vector3 tTarget = new Vector3(-344.1f, 81.4f, -79.4f);
                Vector3 tDir = (tTarget - mCameraTf.localPosition).normalized;
                // Approaches at 25 units per second in local space until Precision reports the
                // target reached.
                mCameraTf.localPosition += tDir * Time.deltaTime * 25f;
                if (EHomeScene.Precision(mCameraTf.localPosition, tTarget))
                {
                    mStep = Step.Step_SummonComplete;
                }
            }
            else if (mStep == Step.Step_SummonComplete)
            {
                if (mSkipCont != null)
                {
                    mSkipCont = UtilG.Destory(mSkipCont);
                }
                if (mCompleteCallback != null)
                {
                    // Switched to Step_StopRot before the callback, so the callback fires only
                    // once; with no callback the step repeats each frame.
                    mStep = Step.Step_StopRot;
                    mCompleteCallback();
                }
            }
        }
        /// <summary>
        /// 当前物体移除后，进入关卡是否还会出现
        /// </summary>
        public void RemoveSkipCont()
        {
            if (mSkipCont != null)
            {
                mSkipCont = UtilG.Destory(mSkipCont);
            }
        }
        /// <summary>
        /// 对于技能跳过
        /// </summary>
        public void SkillFinish()
        {
            mCameraTf.position = lastCamPos;
            mCameraTf.rotation = lastCamRot;
            Cam.instance.MoveOutCameraScene(false);
            CloseSummon();
        }

        /// <summary>
        /// 对于进化跳过
        /// </summary>
        public void EvoloveFinish()
        {
            mCameraTf.position = lastCamPos;
            mCameraTf.rotation = lastCamRot;
            mCameraTf.parent.position = Vector3.zero;
            mCameraTf.parent.localEulerAngles = Vector3.zero;
            GameObject.Destroy(mEffect);
            GameObject.Destroy(mAnimator);
            this.mRt.UpdateWinPetEvolution();
            Cam.instance.MoveOutCameraScene(false);
            CloseSummon();
        }

        /// <summary>
        /// Turns the camera about _target as an axis by one frame's share of _speed: the default 10
        /// at 60 fps is about 0.17 degrees.
        /// </summary>
        private void RotCam(Vector3 _target, float _speed = 10, MDele.MCallback _finish = null)
        {
            mCameraTf.Rotate(_target, Time.deltaTime * _speed);
        }
        private void TranslateCam(Vector3 _target)
        {

        }
        /// <summary>
        /// Fades the model in or out by setting _AlphaTweenFactor on every non-wake-tagged material
        /// to _from, then tweening to _to over the duration. With no model it returns at once and
        /// the callback never runs. The tween component is destroyed after the callback.
        /// </summary>
        private void UnitEffect(float _from, float _to, float __duration, MDele.MCallback _finish = null)
        {
            if (this.mModelGo == null)
            {
                return;
            }
            List<Material> tMats = new List<Material>();
            Renderer[] tRenderers = this.mModelGo.GetComponentsInChildren<Renderer>();
            List<string> listName = new List<string>() { "Tag_WakeAfter_Water", "Tag_WakeAfter_Fire", "Tag_WakeAfter_Wind", "Tag_WakeAfter_Light", "Tag_WakeAfter_Dark" };

            for (int i = 0; i < tRenderers.Length; i++)
            {
                if (!listName.Contains(tRenderers[i].gameObject.tag))
                {
                    Material[] materials = tRenderers[i].materials;
                    foreach (Material _material in materials)
                    {
                        tMats.Add(_material);
                    }
                }                
            }

            foreach (var item in tMats)
            {
                item.SetFloat("_AlphaTweenFactor", _from);
            }
            RgTweenShader tTweenShader = RgTweenShader.Begin(this.mModelGo, __duration, tMats, "_AlphaTweenFactor", _to);
            EventDelegate.Add(tTweenShader.onFinished, () =>
            {
                if (_finish != null)
                {
                    _finish();
                }
                GameObject.Destroy(tTweenShader);
            });
        }

        /// <summary>
        /// Plays three building effects 2.5 seconds apart, at 0, 2.5 and 5 seconds, timed through a
        /// delay container created under this object.
        /// </summary>
        private void SummonBuildShow()
        {
            RgContainer tDelay = RgCreator.CreateContainer(this.tf, "tDelay");

            GameObject tEffect1 = Util3D.PlayParticleEffect(this.mHouseTf.parent, "Effect/Rg/Prefab/zhaohuanshihun_20150205/zhaohuanshihun_yixing_scene", new Vector3(-277.8f, -2.3f, 10.7f));
            tEffect1.transform.localEulerAngles = new Vector3(11f, 0f, 0f);

            tDelay.RegisterDelay(() =>
            {
                GameObject tEffect2 = Util3D.PlayParticleEffect(this.mHouseTf.parent, "Effect/Rg/Prefab/zhaohuanshihun_20150205/changjing_shengjixiaoguo_scene", new Vector3(-294f, -418f, 5f));
                tEffect2.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);

                tDelay.RegisterDelay(() =>
                {
                    GameObject tEffect3 = Util3D.PlayParticleEffect(this.mHouseTf.parent, "Effect/Rg/Prefab/zhaohuanshihun_20150205/zhaohuanshihun_chuxianxiaoguo_scene", new Vector3(-281.3f, 16.2f, 12.7f));
                }, 2.5f);

            }, 2.5f);
        }
        /// <summary>
        /// 强化升级成功
        /// </summary>
        /// <param name="_unit"></param>
        public void StrengthSucess(RDUnit _unit)
        {
            // Rounds the counted angle up to a whole turn and adds 150: rotAngle 400 gives
            // ceil(1.11) = 2, so 720 + 150 = 870; rotAngle 0 gives 150.
            this.rotFinish = UnityEngine.Mathf.Ceil(this.rotAngle / 360f) * 360f + 150f;
            UtilG.Log("rotAngle = " + this.rotAngle + ",rotFinish = " + this.rotFinish + ">>>>>>>>>>>>>>>>>>>>>>>>>>");
            this.mRDUnit = _unit;
        }
        /// <summary>
        /// 开启或者取消特效
        /// </summary>
        public void SetEffect(float _from, float _to, float _duration, int _style = 0, MDele.MCallback _callback = null)
        {
            List<Material> tMats = new List<Material>();
            if (this.mModelGo != null)
            {
                Renderer[] tRenders = this.mModelGo.GetComponentsInChildren<Renderer>();
                foreach (Renderer _r in tRenders)
                {
                    Material[] tMts = _r.materials;
                    foreach (Material _m in tMts)
                    {
                        if (_m.shader.name == "Rg/Toon/Base")
                        {
                            if (!tMats.Contains(_m))
                            {
                                tMats.Add(_m);
                            }
                        }
                    }
                }
            }

            string tShaderFactor = string.Empty;
            if (_style == 0)
            {
                tShaderFactor = "_AlphaTweenFactor";
            }
            else //颜色特效召唤
            {
                tShaderFactor = "_ColorFactor";
            }
            foreach (Material _m in tMats)
            {
                _m.SetFloat(tShaderFactor, _from);
            }

            // Removes any running body tween first so two tweens never drive the same materials at
            // once.
            Object.Destroy(this.mBodyShaderTween);
            this.mBodyShaderTween = RgTweenShader.Begin(this.go, _duration, tMats, tShaderFactor, _to);
            this.mBodyShaderTween.tweenGroup = 1;

            // The true argument adds the callback as one-shot, so it runs only once.
            EventDelegate.Add(this.mBodyShaderTween.onFinished, () =>
            {
                if (_callback != null)
                {
                    _callback.Invoke();
                }
            }, true);
        }
        /// <summary>
        /// Swaps in a new unit at the summon spot and fades it in over 0.2 seconds before playing
        /// its win animation.
        /// </summary>
        public void ChangeModel(RDUnit _unit)
        {
            if (mModelGo != null)
            {
                Object.Destroy(mModelGo);
            }
            LoadModel(_unit, new Vector3(-276.7f, -2.7f, 15f), new Vector3(-20f, -145f, 0f), 15f);

            this.UnitEffect(0f, 1f, 0.2f, () =>
            {
                mPet.SetWinAnim();
            });
        }
        /// <summary>
        /// 销毁
        /// </summary>
        public void Destory()
        {
            Object.Destroy(this.mAnimator);
            Object.Destroy(this.mModelGo);
            Object.Destroy(this.gameObject);
            UtilG.Log("执行了，啊");
        }
    }
}
