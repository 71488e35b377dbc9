/*
 * Shows the loading screen and drives every scene switch. BeginLoadScene stores the target in the
 * static destScene, then takes one of two paths. The home path loads the scene asynchronously and
 * polls it each update. The fight path first preloads two atlases one after another, then loads
 * the scene bundle and the scene, then requests every model, texture, animator controller, clip
 * and particle the battle units need. Per-kind counters count these requests down, and the last
 * one drives the progress display. When all counters reach zero, brightness tweens hand control to
 * UMain and World.
 */
using UnityEngine;

using System;
using System.Collections.Generic;


namespace mivitia.VeldeTor
{
    public class ULoading : RgContainer
    {
        public UMain mRt;

        public RgContainer mLoading;

        /// <summary>
        /// AddCont reads destScene.bg to choose the background, so this must already hold the new
        /// target when the screen is built; BeginLoadScene assigns it before calling UpdateLoading.
        /// </summary>
        public static RDScene destScene = RDScene.Home;

        private RgLabel mLoadingTxt;

        public bool ifError;

        /// <summary>
        /// The base screen is built at once, while the random unit showcase is deferred through
        /// RegisterFrameDelay with a value of 2.
        /// </summary>
        public void Init(UMain _uMain)
        {
            mRt = _uMain;
            AddCont();
            RegisterFrameDelay(AddExCont, 2);
        }

        AsyncOperation mAsync;
        List<RgAsset.PreLoadAsset> mPreLoadList = new List<RgAsset.PreLoadAsset>();

        /// <summary>
        /// The percent is truncated to an int. The fog moves from x = -370 at 0% to x = 400 at
        /// 100%; for example, 50% gives -370 + 0.5 * 770 = 15. The tf checks let this run after the
        /// widgets are gone.
        /// </summary>
        public void UpdateLoadingProgress(float _precent)
        {
            int showPrecent = (int)_precent;
            if (mLoadingTxt != null && mLoadingTxt.tf != null) {
                mLoadingTxt.Text = showPrecent + "%";
            }

            if (mFog != null && mFog.tf != null) {
                mFog.SetPos(new Vector3(-370 + showPrecent / 100f * 770, -158.4f, 0), false);
            }
        }

        void AddCont()
        {
            mLoading = RgCreator.CreateContainer(this, "mLoading", 0, 0, 0);
            // The panel depth and sortingOrder of 200 plus Z = -1000 place the loading layer in
            // front of the other UI.
            mLoading.SetPanel(false).depth = 200;
            mLoading.SetPanel(false).sortingOrder = 200;
            mLoading.Z = -1000;

            RgSprite tSprite = RgCreator.CreateSprite(mLoading, "internalNGUI/Atlas/Base/Base", "bg_42", 0, -210, 3, UIWidget.Pivot.Center);

            mLoadingTxt = RgCreator.CreateText(mLoading, "0%", 0, -170 - 40, 12, 22, UIWidget.Pivot.Center, 0, 4209818623u);

            string tTexPath = "internalNGUI/Textures/Bg/" + destScene.bg;
            if (destScene.bg == "Bg_Home") {
                tTexPath = "internalNGUI/Textures/Bg/Bg_Home";
            }
            RgTexture tTexture = RgCreator.CreateTexture(mLoading, tTexPath, tTexPath, 0, 0, 0);

            // The black bars are screen width plus 100 wide and 75 high, and RegulateAdapter pins
            // them to the top and bottom edges.
            RgSprite tBlackTop = RgCreator.CreateSprite(mLoading, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 330, 5, UIWidget.Pivot.Top);
            tBlackTop.SetColor(Color.black);
            tBlackTop.SetWH(Cf.screenToAppWidth + 100f, 75);
            tBlackTop.RegulateAdapter(UIWidget.Pivot.Top);

            RgSprite tBlackBottom = RgCreator.CreateSprite(mLoading, "internalNGUI/Atlas/Base/Base", "bg_white", 0, -330, 5, UIWidget.Pivot.Bottom);
            tBlackBottom.SetColor(Color.black);
            tBlackBottom.SetWH(Cf.screenToAppWidth + 100f, 75);
            tBlackBottom.RegulateAdapter(UIWidget.Pivot.Bottom);


            string tFinalStr = DbLoading.GetRandomDesc();
            RgLabel tDescTxt = RgCreator.CreateText(mLoading, tFinalStr, 0, -240, 12, 22, UIWidget.Pivot.Center, 0, 4209818623u);
            tDescTxt.SetSpacling(4, 6);
            tDescTxt.SetColor(uint.MaxValue);
            tDescTxt.SetOutline(573048575u, 1, 1);

            tDescTxt.SetMaxWidth(800);

            // Any earlier fog is destroyed before a new one is made. It is created at x = 400, and
            // the UpdateLoadingProgress(0) below moves it to the 0% position at -370.
            mFog = UtilG.Destory(mFog);
            mFog = RgCreator.CreateAnimation(mLoading, "internalNGUI/Atlas/Anim/Feiting/Feiting", 400, -158.4f, 10, UIWidget.Pivot.Right);

            mFog.Play(-1, 15);
            UpdateLoadingProgress(0);
        }
        RDUnit mRandomRDUnit;
        RgAnimation mFog;
        RgLabel mLoadingDescTxt;

        void AddExCont()
        {
            mRandomRDUnit = DbLoading.GetRandomRDUnit();

            // The pair's Key is passed as the reference path and its Value as the second texture
            // path.
            KeyValuePair<string, string> keyPair = UtilItem.GetUnitOrigInfo(mRandomRDUnit);
            string tPath_NoRes = keyPair.Value;
            string tPath_Ref = keyPair.Key;

            RgTexture tTexture = RgCreator.CreateTexture(mLoading, tPath_NoRes, tPath_Ref, 240, 260, 2, UIWidget.Pivot.Top);
            tTexture.RegulateAdapter(UIWidget.Pivot.Right);

            RgContainer tLabelCont = RgCreator.CreateContainer(mLoading, "tLabelCont", -365 + 80, 120, 0);
            tLabelCont.RegulateAdapter(UIWidget.Pivot.Left);
            // The star row is shifted left 15 per star beyond the first in each group of five. For
            // example, star 3 gives -30, star 6 gives 0, and star 8 gives -30.
            UWinTool.GetUnitStar(mRandomRDUnit, tLabelCont, mRandomRDUnit.star < 6 ? (mRandomRDUnit.star - 1) * -15 : (mRandomRDUnit.star - 6) * -15, 17, 5, 0, 100, true).SetScale(0.3f);
            RgLabel tNameTxt = RgCreator.CreateText(tLabelCont, "" + mRandomRDUnit.name, 0, -38, 5, 30, UIWidget.Pivot.Center, 0, 4209818623u);
            RgLabel tDescTxt = RgCreator.CreateText(tLabelCont, "" + mRandomRDUnit.desc, 0, -75, 5, 18, UIWidget.Pivot.Top, 0, 4209818623u);
            tDescTxt.SetMaxWidth(350);
            tDescTxt.SetSpacling(2, 2);
        }

        //--------------------场景加载相关----------------

        public static void BeginLoadScene(RDScene _scene)
        {
            // The order matters here. destScene and the camera effect are set before
            // UpdateLoading, so the loading screen reads the new target. Any scene other than Home
            // runs UtilG.GC before loading, and World.inBattle is set to match the chosen path.
            UtilG.Log("BeginLoadScene _scene = " + _scene + ", Cam.instance = " + Cam.instance + ", UI.instance = " + UI.instance);

            string tSceneName = string.Empty;
            tSceneName = _scene.sceneName;

            destScene = _scene;
            Cam.instance.AddCameraEffect(destScene);

            UMain tUMain = UI.instance.uMain;
            tUMain.UpdateLoading();

            ULoading tULoading = tUMain.uLoading;
            if (_scene == RDScene.Home) {
                tULoading.LoadSceneHome();
                if (World.instance != null) { World.instance.inBattle = false; }
            } else {
                UtilG.GC();
                tULoading.LoadSceneFight();
                if (World.instance != null) { World.instance.inBattle = true; }
            }

        }

        //==============================主界面场景加载==============================

        void LoadSceneHome()
        {
            // The fight is disposed and the light is turned before loading starts. Activation is
            // held off so that UpdateSceneHomeProgress controls when the scene switches.
            World.instance.DisposeFight();
            World.mLight.transform.localEulerAngles = new Vector3(0f, 20f, 0f);
            UtilG.Log("LoadSceneHome destScene.sceneName = " + destScene.sceneName);
            mAsync = Application.LoadLevelAsync(destScene.sceneName);
            mAsync.allowSceneActivation = false;
            RegisterUpdate(UpdateSceneHomeProgress);
        }

        /// <summary>
        /// With activation held off, async progress stops at 0.9, so it is switched on there. The
        /// display therefore shows up to 90% until isDone. The update is unregistered before
        /// EnterSceneHome so that EnterSceneHome runs once.
        /// </summary>
        void UpdateSceneHomeProgress()
        {
            if (mAsync != null) {
                UpdateLoadingProgress(mAsync.progress * 100);

                if (mAsync.progress >= 0.9f && !mAsync.allowSceneActivation) {
                    mAsync.allowSceneActivation = true;
                }

                if (mAsync.isDone) {
                    mAsync = null;
                    UnRegisterUpdate(UpdateSceneHomeProgress);
                    EnterSceneHome();
                }
            }
        }

        /// <summary>
        /// The UI and scene brightness tweens both start with true over 0.5. When the scene tween
        /// completes, UMain enters home, UpdateInitial is skipped if ifError is set, and both
        /// brightnesses are reset to 0 and tweened with false over 1.
        /// </summary>
        void EnterSceneHome()
        {
            Cam.instance.SetUIBrightnessTween(true, 0.5f);
            Cam.instance.SetSceneBrightnessTween(true, 0.5f, () =>
            {
                mRt.EnterSceneHome();
                if (!ifError) {
                    mRt.UpdateInitial(); //新手引导开启
                }
                Cam.instance.SetUIBrightness(0);
                Cam.instance.SetUIBrightnessTween(false, 1f);
                Cam.instance.SetSceneBrightness(0);
                Cam.instance.SetSceneBrightnessTween(false, 1f);
            });
        }

        /// <summary>
        /// The two atlases are queued and consumed by StartPreLoadAsset, which chains into the
        /// scene bundle load.
        /// </summary>
        void LoadSceneFight()
        {
            Cam.instance.SetSceneCamToFightScene(destScene);
            World.mLight.transform.localEulerAngles = new Vector3(60f, 157f, 0f);

            mPreLoadList.Clear();
            mPreLoadList.Add(RgAsset.PreLoadAsset.Create("internalNGUI/Atlas/Fight/Fight", typeof(GameObject), AssetType.UIAtlas, false, true));
            mPreLoadList.Add(RgAsset.PreLoadAsset.Create("internalNGUI/Atlas/IconFightSkill/IconFightSkill", typeof(GameObject), AssetType.UIAtlas, false, true));

            mPreLoadAssetListCount = mPreLoadList.Count;
            StartPreLoadAsset();
        }

        int mPreLoadAssetListCount;

        /// <summary>
        /// Each call removes the head of mPreLoadList and starts it. Its End listener calls this
        /// method again, so the atlases load strictly one after another.
        /// </summary>
        void StartPreLoadAsset()
        {
            if (mPreLoadList.Count > 0) {
                RgAsset.PreLoadAsset tPreLoadAsset = mPreLoadList[0];
                mPreLoadList.Remove(tPreLoadAsset);
                RgAsset.Ref tRef = RgAsset.instance.GetRef(tPreLoadAsset.mPath, tPreLoadAsset.mType, tPreLoadAsset.group);
                tRef.autoRgDispose = tPreLoadAsset.mAutoRg;
                tRef.autoSysDispose = tPreLoadAsset.mAutoSys;
                tRef.RegisterListener(RgAsset.ListenerType.End, delegate (RgAsset.Ref _ref)
                {
                    StartPreLoadAsset();
                });
                tRef.BeginLoad();
            } else {
                // Once the queue is empty, the first RES_SCENE config item whose path contains
                // sceneName as a substring is chosen. LoadScene then continues with LoadSceneFile.
                mPreLoadList.Clear();

                List<AssetConfig.Item> tItemList = RgAsset.instance.assetConfig.dic[AssetConfig.RES_SCENE];
                AssetConfig.Item tItem = null;
                foreach (AssetConfig.Item tTempItem in tItemList) {
                    if (tTempItem.p.IndexOf(destScene.sceneName) != -1) {
                        tItem = tTempItem;
                        break;
                    }
                }
                if (tItem == null) {
                    UtilG.LogWarning("战场文件未找到.... destScene.sceneName = " + destScene.sceneName + ", destScene.GetHashCode = " + destScene.GetHashCode());
                }
                RgAsset.instance.LoadScene(tItem, LoadSceneFile);
            }
        }

        void LoadSceneFile()
        {
            mAsync = null;
            // A missing scene is only logged; the async load is still started.
            bool tScene = Application.CanStreamedLevelBeLoaded(destScene.sceneName);
            if (!tScene) {
                UtilG.LogWarning("LoadSceneFile 场景不存在. destScene.sceneName = " + destScene.sceneName + ", 不能加载");
            }
            mAsync = Application.LoadLevelAsync(destScene.sceneName);
            mAsync.allowSceneActivation = false;
            RegisterUpdate(UpdateSceneFightProgress);
        }

        /// <summary>
        /// Unlike the home path, progress is not shown here, because the asset countdown reuses the
        /// bar later. EnterSceneFight runs before the scene asset bundle is released.
        /// </summary>
        void UpdateSceneFightProgress()
        {
            if (mAsync != null) {
                if (mAsync.progress >= 0.9f && !mAsync.allowSceneActivation) {
                    mAsync.allowSceneActivation = true;
                }

                if (mAsync.isDone) {
                    mAsync = null;

                    UnRegisterUpdate(UpdateSceneFightProgress);
                    EnterSceneFight();
                    RgAsset.instance.ReleaseSceneAssetBundle();
                }
            }
        }

        void EnterSceneFight()
        {
            World tWorld = World.instance;
            // World data is initialised before RepairDB, whose callback gathers the battle assets.
            tWorld.InitData();

            RgAsset.instance.RepairDB(ProcessFightAsset);
        }


        /// <summary>
        /// These are deduplicated asset paths, one list per kind, rebuilt by each ProcessFightAsset
        /// call.
        /// </summary>
        List<string> mModelList = new List<string>();
        List<string> mTexList = new List<string>();
        List<string> mAnimList = new List<string>();
        List<string> mAnimCtrlList = new List<string>();
        List<string> mParticleList = new List<string>();

        /// <summary>
        /// Sum of the five list sizes at request time; it is the denominator of the progress
        /// percentage.
        /// </summary>
        int mTotalCounter;

        int mUnzipModelCounter;

        int mUnzipTexCounter;

        int mUnzipAnimCounter;

        int mUnzipAnimCtrlCounter;

        int mUnzipParticleCounter;

        /// <summary>
        /// Every reference requested for the fight; it is handed to World.InitPreLoadRes once
        /// loading finishes.
        /// </summary>
        List<RgAsset.Ref> mPreRefList = new List<RgAsset.Ref>();

        void ProcessFightAsset()
        {
            mModelList.Clear();
            mTexList.Clear();
            mAnimList.Clear();
            mParticleList.Clear();
            mAnimCtrlList.Clear();
            mPreRefList.Clear();

            UpdateLoadingProgress(0);

            List<DUnit> tempList = new List<DUnit>();
            tempList.AddRange(Dt.inst.weDUnitList);
            // The units come from our side plus every enemy group.
            foreach (List<DUnit> tList in Dt.inst.enemyDUnitDic) { tempList.AddRange(tList); }

            foreach (DUnit tDUnit in tempList) {
                RDUnitModel tMod = tDUnit.rdunit.model;

                string tModelName = tMod.modelName;

                // For a model named M, the path is "externalModel/M/M".
                string tModelFileList = "externalModel/" + tModelName + '/' + tModelName;
                if (!mModelList.Contains(tModelFileList)) {
                    mModelList.Add(tModelFileList);
                }

                // The texture name is the model-name prefix before the first '_' plus '_' and the
                // id. For example, model "hero_01" with id "03" gives
                // ".../hero_01/Textures/hero_03". If ChkExist fails, the prefix with "_001" is
                // used instead.
                string tTexId = tDUnit.rdunit.modelTexId; //若有预制替换贴图(模型贴图库中有Id=1-9,若只有一个"_01",则,该字段为空)
                string[] tModelSrc = tModelName.Split('_');
                if (!string.IsNullOrEmpty(tTexId)) {
                    string tTexPath = tModelSrc[0] + '_' + tTexId;
                    tTexPath = "externalModel/" + tModelName + "/Textures/" + tTexPath;
                    if (!mTexList.Contains(tTexPath)) {
                        if (RgAsset.instance.ChkExist(tTexPath, AssetType.ModelTex, typeof(Texture2D))) {
                            mTexList.Add(tTexPath);
                        } else {
                            string tTexPath2 = "externalModel/" + tModelName + "/Textures/" + tModelSrc[0] + "_001";
                            UtilG.LogWarning("不存在 = " + tTexPath + "\n将使用后面名字:" + tTexPath2);
                            tTexPath = tTexPath2;
                            mTexList.Add(tTexPath);
                        }
                    }
                }

                string tAnimCtrlName = tDUnit.rdunit.model.boneID;
                // boneID appears both in the folder and the file name; for example, boneID 7 gives
                // "externalModel/Anim/Bone_7/ControlOverride_7".
                string tAnimCtrlPath = "externalModel/Anim/Bone_" + tDUnit.rdunit.model.boneID + "/ControlOverride_" + tAnimCtrlName;
                if (!mAnimCtrlList.Contains(tAnimCtrlPath)) {
                    mAnimCtrlList.Add(tAnimCtrlPath);
                }

                // Clips come from six model lists plus the animList of every skill in skillList
                // and libSkillList. The combined list is stored on the unit, and null entries are
                // skipped only when paths are built.
                List<RDUnitAnim> tUnitAnimList = new List<RDUnitAnim>();
                List<RDParticle> tParticleList = new List<RDParticle>();

                tUnitAnimList.AddRange(tMod.runAnim);
                tUnitAnimList.AddRange(tMod.attackIdleAnim);


                tUnitAnimList.AddRange(tMod.deathAnim);
                tUnitAnimList.AddRange(tMod.winAnim);
                tUnitAnimList.AddRange(tMod.dizzAnim);
                tUnitAnimList.AddRange(tMod.showTimeAnim);

                foreach (Skill tSkill in tDUnit.skillList) {
                    List<RDUnitAnim> tDSkillAnimList = tSkill.rdSkill.animList;
                    tUnitAnimList.AddRange(tDSkillAnimList);

                    // Each skill contributes four effects, and any that are null are dropped in
                    // the path loop below.
                    tParticleList.Add(tSkill.rdSkill.effectCaster);
                    tParticleList.Add(tSkill.rdSkill.effectBarrage);
                    tParticleList.Add(tSkill.rdSkill.effectTaker);
                    tParticleList.Add(tSkill.rdSkill.effectEnv);
                }

                foreach (Skill tSkill in tDUnit.libSkillList) {
                    List<RDUnitAnim> tDSkillAnimList = tSkill.rdSkill.animList;
                    tUnitAnimList.AddRange(tDSkillAnimList);

                    tParticleList.Add(tSkill.rdSkill.effectCaster);
                    tParticleList.Add(tSkill.rdSkill.effectBarrage);
                    tParticleList.Add(tSkill.rdSkill.effectTaker);
                    tParticleList.Add(tSkill.rdSkill.effectEnv);
                }

                tDUnit.allUnitAnimList = tUnitAnimList;
                foreach (RDUnitAnim tUnitAnim in tUnitAnimList) {
                    if (tUnitAnim == null) {
                        continue;
                    }
                    string tAnimPath = "externalModel/Anim/Bone_" + tMod.boneID + '/' + tUnitAnim.name;

                    if (!mAnimList.Contains(tAnimPath)) {
                        mAnimList.Add(tAnimPath);
                    }
                }

                // These fixed particles are added for every unit; deduplication below keeps one
                // path each.
                tParticleList.Add(RDParticle.Get(100003));
                tParticleList.Add(RDParticle.Get(100012));
                tParticleList.Add(RDParticle.Get(100040));
                tParticleList.Add(RDParticle.Get(100041));
                tParticleList.Add(RDParticle.Get(100042));
                tParticleList.Add(RDParticle.Get(100043));
                tParticleList.Add(RDParticle.Get(100044));
                tParticleList.Add(RDParticle.Get(100045));
                tParticleList.Add(RDParticle.Get(100046));
                tParticleList.Add(RDParticle.Get(100047));
                tParticleList.Add(RDParticle.Get(100048));
                tParticleList.Add(RDParticle.Get(100049));
                tParticleList.Add(RDParticle.Get(100050));
                tParticleList.Add(RDParticle.Get(100052));
                tParticleList.Add(RDParticle.Get(100054));
                tParticleList.Add(RDParticle.Get(100056));
                tParticleList.Add(RDParticle.Get(100058));
                tParticleList.Add(RDParticle.Get(100060));
                tParticleList.Add(RDParticle.Get(100061));
                tParticleList.Add(RDParticle.Get(100062));
                tParticleList.Add(RDParticle.Get(100063));
                tParticleList.Add(RDParticle.Get(100067));
                tParticleList.Add(RDParticle.Get(100068));


                tParticleList.Add(RDParticle.Get(100107));

                foreach (RDParticle tParticle in tParticleList) {
                    if (tParticle == null) {
                        continue;
                    }
                    // Particle paths are the particle's path prefixed with "internal".
                    string tParticlePath = "internal" + tParticle.path;

                    if (!mParticleList.Contains(tParticlePath)) {
                        mParticleList.Add(tParticlePath);
                    }
                }
            }

            // Each counter starts at its list size and is decremented once per End callback.
            mUnzipModelCounter = mModelList.Count;
            mUnzipTexCounter = mTexList.Count;
            mUnzipAnimCtrlCounter = mAnimCtrlList.Count;
            mUnzipAnimCounter = mAnimList.Count;
            mUnzipParticleCounter = mParticleList.Count;
            mTotalCounter = mUnzipModelCounter + mUnzipTexCounter + mUnzipAnimCtrlCounter + mUnzipAnimCounter + mUnzipParticleCounter;

            foreach (string tModelFileList in mModelList) {
                RgAsset.Ref tModelRef = RgAsset.instance.GetRef(tModelFileList, typeof(GameObject), AssetType.ModelGo);
                mPreRefList.Add(tModelRef);
                // Models, textures and animator controllers use autoRgDispose false; clips and
                // particles use true. All of them set autoSysDispose true.
                tModelRef.autoRgDispose = false;
                tModelRef.autoSysDispose = true;
                // The counter is decremented even when the asset is null; null is only logged, so
                // the countdown still reaches zero.
                tModelRef.RegisterListener(RgAsset.ListenerType.End, delegate (RgAsset.Ref tRef)
                {
                    mUnzipModelCounter--;
                    UnityEngine.Object tCtrlObj = tRef.GetAsset();
                    if (tCtrlObj == null) {
                        UtilG.LogWarning(tRef.path + ", 加载模型文件为空 tCtrlObj, 返回");
                    }
                    CheckUnZipComplete();
                });
                tModelRef.BeginLoad();
            }

            foreach (string tTexPath in mTexList) {
                RgAsset.Ref tTexRef = RgAsset.instance.GetRef(tTexPath, typeof(Texture2D), AssetType.ModelTex);
                mPreRefList.Add(tTexRef);
                tTexRef.autoRgDispose = false;
                tTexRef.autoSysDispose = true;
                tTexRef.RegisterListener(RgAsset.ListenerType.End, delegate (RgAsset.Ref tRef)
                {
                    mUnzipTexCounter--;
                    UnityEngine.Object tCtrlObj = tRef.GetAsset();
                    if (tCtrlObj == null) {
                        UtilG.LogWarning(tRef.path + ", 加载贴图文件为空 tCtrlObj, 返回");
                    }
                    CheckUnZipComplete();
                });
                tTexRef.BeginLoad();
            }

            foreach (string tAnimCtrl in mAnimCtrlList) {
                RgAsset.Ref tAnimCtrlRef = RgAsset.instance.GetRef(tAnimCtrl, typeof(RuntimeAnimatorController), AssetType.ModelAnim);
                mPreRefList.Add(tAnimCtrlRef);
                tAnimCtrlRef.autoRgDispose = false;
                tAnimCtrlRef.autoSysDispose = true;
                tAnimCtrlRef.RegisterListener(RgAsset.ListenerType.End, delegate (RgAsset.Ref tRef)
                {
                    mUnzipAnimCtrlCounter--;
                    UnityEngine.Object tCtrlObj = tRef.GetAsset();
                    if (tCtrlObj == null) {
                        UtilG.LogWarning(tRef.path + ", 加载动画控制器文件为空 tCtrlObj, 返回");
                    }
                    CheckUnZipComplete();
                });
                tAnimCtrlRef.BeginLoad();
            }

            foreach (string tAnimPath in mAnimList) {
                RgAsset.Ref tAnimRef = RgAsset.instance.GetRef(tAnimPath, typeof(AnimationClip), AssetType.ModelAnim);
                mPreRefList.Add(tAnimRef);
                tAnimRef.autoRgDispose = true;
                tAnimRef.autoSysDispose = true;
                tAnimRef.RegisterListener(RgAsset.ListenerType.End, delegate (RgAsset.Ref tRef)
                {
                    mUnzipAnimCounter--;
                    UnityEngine.Object tCtrlObj = tRef.GetAsset();
                    if (tCtrlObj == null) {
                        UtilG.LogWarning(tRef.path + ", 加载动画文件为空 tCtrlObj, 返回");
                    }
                    CheckUnZipComplete();
                });
                tAnimRef.BeginLoad();
            }


            // Each particle request is deferred through RegisterFrameDelay with its index i, so
            // the requests are spread out rather than issued together. The path travels in
            // _params. Particle refs join mPreRefList only when their delayed callback runs.
            int tParticleLen = mParticleList.Count;
            for (int tI = 0; tI < tParticleLen; tI++) {
                string tParticlePath = mParticleList[tI];
                RegisterFrameDelay(delegate (object[] _params)
                {
                    string tCurPath = (string)_params[0];
                    RgAsset.Ref tParticleRef = RgAsset.instance.GetRef(tCurPath, typeof(GameObject), AssetType.Particle);
                    mPreRefList.Add(tParticleRef);
                    tParticleRef.autoRgDispose = true;
                    tParticleRef.autoSysDispose = true;
                    tParticleRef.RegisterListener(RgAsset.ListenerType.End, delegate (RgAsset.Ref tRef)
                    {
                        mUnzipParticleCounter--;

                        UnityEngine.Object tCtrlObj = tRef.GetAsset();
                        if (tCtrlObj == null) {
                            UtilG.LogWarning(tRef.path + ", 加载特效文件为空 tCtrlObj, 返回");
                        }
                        CheckUnZipComplete();
                    });
                    tParticleRef.BeginLoad();
                }, tI, new object[] { tParticlePath });
            }

        }

        /// <summary>
        /// Progress is (total minus remaining) / total * 100; for example, with 40 total and 10
        /// remaining it is 75%. Completion requires all five counters to be at or below zero.
        /// </summary>
        void CheckUnZipComplete()
        {
            float tForeLeftNum = mUnzipModelCounter + mUnzipTexCounter + mUnzipAnimCtrlCounter + mUnzipAnimCounter + mUnzipParticleCounter;
            float tActualDonePercent = (mTotalCounter - tForeLeftNum) * 1.0f / mTotalCounter * 100;
            UpdateLoadingProgress(tActualDonePercent);

            if (mUnzipModelCounter <= 0 && mUnzipTexCounter <= 0 && mUnzipAnimCtrlCounter <= 0 && mUnzipAnimCounter <= 0 && mUnzipParticleCounter <= 0) {

                UtilG.Log("资源全部加载完毕");

                // On the UI tween's completion, the loading screen is removed and the scene UI is
                // built. World receives the preloaded refs, and the list is then dropped. The
                // scene is initialised, and both brightnesses are reset to 0 and tweened with
                // false over 1.
                Cam.instance.SetUIBrightnessTween(true, 0.5f, () =>
                {
                    mRt.RemoveLoading();
                    mRt.InitSceneUI();
                    World.instance.InitPreLoadRes(mPreRefList);
                    mPreRefList = null;
                    World.instance.InitScene();
                    Cam.instance.SetUIBrightness(0);
                    Cam.instance.SetUIBrightnessTween(false, 1f);
                    Cam.instance.SetSceneBrightness(0);
                    Cam.instance.SetSceneBrightnessTween(false, 1f);
                });
                Cam.instance.SetSceneBrightnessTween(true, 0.5f);
            }
        }
    }
}
