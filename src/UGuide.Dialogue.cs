// UGuide 的对白部分: 按引导步骤取 Lang 的对白场景并逐场播放, 以及 Scene 的搭建、人物动作与特效
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public partial class UGuide : RgContainer
    {
        //引导步骤, 步骤序号, 起始场景, 结束场景, 对白完后的步骤序号(0 不改); 对白 id = 场景 * 10 + 行
        private static readonly int[,] SCENE_STEPS = {
            { (int)Cf.GuideStep.Step_one, 1, 10, 11, 0 },
            { (int)Cf.GuideStep.Step_one_one, 4, 12, 12, 5 },
            { (int)Cf.GuideStep.Step_one_two, 4, 13, 13, 5 },
            { (int)Cf.GuideStep.Step_two, 1, 14, 14, 0 },
            { (int)Cf.GuideStep.Step_four_one, 6, 15, 15, 0 },
            { (int)Cf.GuideStep.Step_three, 4, 16, 16, 5 },
            { (int)Cf.GuideStep.Step_four, 4, 17, 17, 0 },
            { (int)Cf.GuideStep.Step_five, 5, 18, 18, 0 },
            { (int)Cf.GuideStep.Step_nine, 5, 19, 19, 0 },
            { (int)Cf.GuideStep.Step_nine, 6, 20, 20, 7 },
            { (int)Cf.GuideStep.Step_six, 2, 21, 22, 0 },
            { (int)Cf.GuideStep.Step_seven, 1, 23, 23, 0 },
            { (int)Cf.GuideStep.Step_twelve_one, 6, 25, 26, 7 },
            { (int)Cf.GuideStep.Step_nine_one, 3, 27, 27, 0 },
            { (int)Cf.GuideStep.Step_eight, 1, 28, 28, 0 },
            { (int)Cf.GuideStep.Step_nine_one, 6, 29, 29, 0 },
            { (int)Cf.GuideStep.Step_eight_two, 1, 30, 30, 0 },
            { (int)Cf.GuideStep.Step_seventeen, 3, 31, 31, 0 },
            { (int)Cf.GuideStep.Step_twenty, 4, 32, 32, 0 },
            { (int)Cf.GuideStep.Step_seventeen_one, 3, 33, 33, 0 },
            { (int)Cf.GuideStep.Step_seventeen_one, 6, 34, 34, 0 },
            { (int)Cf.GuideStep.Step_seventeen_two, 4, 35, 35, 5 },
            { (int)Cf.GuideStep.Step_seventeen_three, 3, 36, 36, 0 },
            { (int)Cf.GuideStep.Step_seventeen_three, 6, 37, 37, 0 },
            { (int)Cf.GuideStep.Step_nineteen, 1, 38, 38, 3 },
            { (int)Cf.GuideStep.Step_nineteen, 3, 39, 39, 0 },
            //副本: 进入, 首领战前, 首领战后
            { (int)Cf.GuideStep.Step_twenty_seven, 1, 44, 45, 0 },
            { (int)Cf.GuideStep.Step_twenty_five, 1, 46, 46, 0 },
            { (int)Cf.GuideStep.Step_twenty_six, 1, 47, 49, 0 },
            { (int)Cf.GuideStep.Step_thirty_one, 1, 50, 51, 0 },
            { (int)Cf.GuideStep.Step_twenty_nine, 1, 52, 52, 0 },
            { (int)Cf.GuideStep.Step_thirty, 1, 53, 54, 0 },
            { (int)Cf.GuideStep.Step_thirty_five, 1, 55, 58, 0 },
            { (int)Cf.GuideStep.Step_thirty_three, 1, 59, 60, 0 },
            { (int)Cf.GuideStep.Step_thirty_four, 1, 61, 61, 0 },
            { (int)Cf.GuideStep.Step_thirty_nine, 1, 62, 65, 0 },
            { (int)Cf.GuideStep.Step_thirty_seven, 1, 66, 66, 0 },
            { (int)Cf.GuideStep.Step_thirty_eight, 1, 67, 67, 0 },
            { (int)Cf.GuideStep.Step_forty_three, 1, 68, 71, 0 },
            { (int)Cf.GuideStep.Step_forty_one, 1, 72, 72, 0 },
            { (int)Cf.GuideStep.Step_forty_two, 1, 73, 74, 0 },
            { (int)Cf.GuideStep.Step_forty_seven, 1, 75, 80, 0 },
            { (int)Cf.GuideStep.Step_forty_five, 1, 81, 81, 0 },
            { (int)Cf.GuideStep.Step_forty_six, 1, 82, 83, 0 },
            { (int)Cf.GuideStep.Step_forty_nine, 1, 85, 89, 0 },
            { (int)Cf.GuideStep.Step_fifty, 1, 90, 90, 0 },
        };

        /// <summary>
        /// Taken from column 4 of the matched SCENE_STEPS row, and written to Cf.GUIDE_STEP_IDX
        /// once all scenes are played; 0 leaves the index unchanged.
        /// </summary>
        private int mNextIdx;

        //取当前引导步骤的对白场景
        private void InitData()
        {
            sceneList.Clear();
            sceneFinList.Clear();
            for (int i = 0; i < SCENE_STEPS.GetLength(0); i++)
            {
                // A row is used only when both the guide step and the step index match. If several
                // rows matched, their scenes would be appended in table order and mNextIdx would
                // come from the last one.
                if (SCENE_STEPS[i, 0] != (int)Cf.GUIDE_STEP || SCENE_STEPS[i, 1] != Cf.GUIDE_STEP_IDX)
                {
                    continue;
                }
                mNextIdx = SCENE_STEPS[i, 4];
                // The scene range includes both ends: Step_one at index 1 builds scenes 10 and 11.
                for (int tId = SCENE_STEPS[i, 2]; tId <= SCENE_STEPS[i, 3]; tId++)
                {
                    Scene tScene = new Scene(tId);
                    // A scene with no lines in Lang is dropped, so a range can produce fewer
                    // scenes than it spans, or none at all.
                    if (tScene.sayList.Count > 0)
                    {
                        sceneList.Add(tScene);
                    }
                }
            }
        }

        //播下一场; 都播完了交给引导窗口
        private void NextScene()
        {
            // When nothing is left to play, control passes to the guide flow. The branches are
            // checked in order and only the first match runs, so the specific step and index tests
            // must stay above the general ones near the end.
            if (sceneList.Count == 0)
            {
                if (mNextIdx > 0)
                {
                    // mNextIdx is applied before the branches, so they see the new index. Example:
                    // the Step_nine row for index 6 sets it to 7, which reaches the Step_nine
                    // index 7 branch and completes the step. It is reset to 0 so it applies only
                    // once.
                    Cf.GUIDE_STEP_IDX = mNextIdx;
                    mNextIdx = 0;
                }
                if (Cf.GUIDE_STEP == Cf.GuideStep.Step_one && Cf.GUIDE_STEP_IDX == 1)
                {
                    //小黑屋对白完: 镜头到藏宝船(金矿), 强制点击收铜币
                    EHomeScene.instance.SetSceneBuildCamPos(Cf.BuildEnum.Mined, false, delegate ()
                    {
                        // The index moves to 2 only after the camera move finishes, right before
                        // the forced click guide starts.
                        Cf.GUIDE_STEP_IDX = 2;
                        GuideManager.DoCompulsionGuide(EHomeScene.instance, mRt);
                    }, true, false);
                }
                else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_one_one && Cf.GUIDE_STEP_IDX == 1)
                {
                    //召唤引导: 主城界面出来, 手指点召唤
                    Cf.GUIDE_STEP_IDX = 3;
                    mRt.UpdateInitial(true);
                }
                else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_two)
                {
                    //只有对白的一步: 说完即完成, 主城引导去传送门
                    StepDone(Cf.GuideStep.Step_two);
                    mRt.UpdateInitial(true);
                    EHomeScene.instance.ClickGuideHouse(Cf.BuildEnum.Transport, true);
                }
                else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_four_one && Cf.GUIDE_STEP_IDX == 7)
                {
                    //咒符讲完: 灵力恢复增长, 战斗开始
                    World.instance.policyCenterWe.policyCard.policyCardUser.enabledPowerGrow = true;
                    World.instance.policyCenterEnemy.franticTicking = true;
                    World.instance.policyCenterWe.CallGuidFunc();
                }
                else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_four_one && Cf.GUIDE_STEP_IDX == 8 && mRt.uFightResult != null)
                {
                    //第一场战斗打完: 完成, 回主城召唤
                    StepDone(Cf.GuideStep.Step_four_one);
                    // The guide moves straight to Step_three at index 1 before going home, so the
                    // home screen continues with the summon guide.
                    Cf.GUIDE_STEP = Cf.GuideStep.Step_three;
                    Cf.GUIDE_STEP_IDX = 1;
                    mRt.uFightResult.BcakHomeClick(null);
                }
                else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_four && Cf.GUIDE_STEP_IDX == 1)
                {
                    //五行相克看完: 去世界地图讨伐珊瑚
                    Cf.GUIDE_STEP_IDX = 2;
                    // UBg and the world map are refreshed first, then the home menu, home info,
                    // initial view and UBg are removed, leaving the world map for the index 2
                    // guide.
                    mRt.UpdateUBg();
                    mRt.UpdateWorldMap();
                    mRt.RemoveHomeMenu();
                    mRt.RemoveHomeInfo();
                    mRt.RemoveInitial();
                    mRt.RemoveUBg();
                }
                else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_four && Cf.GUIDE_STEP_IDX < 4)
                {
                    //已在去战斗的路上 (召唤引导的延时刷新): 由地图、选关与布阵窗口引导
                }
                else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_four && Cf.GUIDE_STEP_IDX == 4 && mRt.uFightResult != null)
                {
                    //打败珊瑚, 得了它掉的御守: 完成, 回主城
                    StepDone(Cf.GuideStep.Step_four);
                    mRt.uFightResult.BcakHomeClick(null);
                }
                else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_five && Cf.GUIDE_STEP_IDX == 5)
                {
                    //御守戴上了: 完成; 有强化御守的引导时接着在御守页强化
                    StepDone(Cf.GuideStep.Step_five);
                    // Step_nine continues only if it is still pending and the rune window is open;
                    // otherwise the flow stops after Step_five.
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_nine) && mRt.uWinRune != null)
                    {
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_nine;
                        Cf.GUIDE_STEP_IDX = 2;
                        GuideManager.DoCompulsionGuide(mRt.uWinRune, mRt);
                    }
                }
                else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_nine && Cf.GUIDE_STEP_IDX == 5 && mRt.uWinRune != null)
                {
                    //强化顺利: 手指指再强化
                    GuideManager.DoCompulsionGuide(mRt.uWinRune, mRt);
                }
                else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_nine && Cf.GUIDE_STEP_IDX == 7)
                {
                    //讲完强化三次的加成与套装: 完成
                    StepDone(Cf.GuideStep.Step_nine);
                }
                else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_six && Cf.GUIDE_STEP_IDX == 2)
                {
                    //到了聚灵塔: 完成, 接着引导强化式神 (手指点塔的菜单)
                    StepDone(Cf.GuideStep.Step_six);
                    // The jump to Step_eleven at index 4 happens only while that step is still
                    // pending.
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_eleven))
                    {
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_eleven;
                        Cf.GUIDE_STEP_IDX = 4;
                        GuideManager.DoCompulsionGuide(mRt.uHomeMenu, mRt);
                    }
                }
                else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_seven)
                {
                    //收尾的对白完: 完成, 出现任务提示
                    StepDone(Cf.GuideStep.Step_seven);
                    if (mRt.uHomeInfo != null)
                    {
                        // uHomeInfo may not exist at this point, hence the null check.
                        mRt.uHomeInfo.IsAddTaskIcon();
                    }
                }
                else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_seventeen && Cf.GUIDE_STEP_IDX == 5)
                {
                    //防守阵容保存了, 竞技场打开: 完成
                    StepDone(Cf.GuideStep.Step_seventeen);
                }
                else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_nineteen && Cf.GUIDE_STEP_IDX == 3 && mRt.uWinUnderCity != null)
                {
                    //进了幻之渊: 完成
                    StepDone(Cf.GuideStep.Step_nineteen);
                }
                else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_nineteen && Cf.GUIDE_STEP_IDX == 3 && mRt.uWorldMap != null)
                {
                    //地图上说完: 手指指幻之渊
                    GuideManager.DoCompulsionGuide(mRt.uWorldMap, mRt);
                }
                else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_seventeen_one && Cf.GUIDE_STEP_IDX == 6)
                {
                    //御神坛的转换讲完: 完成
                    StepDone(Cf.GuideStep.Step_seventeen_one);
                }
                else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_seventeen_three && Cf.GUIDE_STEP_IDX == 6)
                {
                    //试炼塔讲完: 完成
                    StepDone(Cf.GuideStep.Step_seventeen_three);
                }
                else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_eighteen && mRt.uWinMagicShop != null)
                {
                    //法术店打开了: 完成
                    StepDone(Cf.GuideStep.Step_eighteen);
                }
                else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_twenty && Cf.GUIDE_STEP_IDX == 4 && mRt.uWinTavern != null)
                {
                    //鹤子婶婶说完: 手指指免费抽取
                    GuideManager.DoCompulsionGuide(mRt.uWinTavern, mRt);
                }
                else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_twenty && Cf.GUIDE_STEP_IDX == 5)
                {
                    //免费抽到的奖励收下了: 完成
                    StepDone(Cf.GuideStep.Step_twenty);
                }
                else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_eleven && Cf.GUIDE_STEP_IDX == 9)
                {
                    //强化完式神, 确认后强化界面刷新: 完成
                    StepDone(Cf.GuideStep.Step_eleven);
                }
                else if (Cf.GUIDE_STEP_IDX == 1 && mRt.uFightResult != null)
                {
                    //战败引导的对白完: 手指指回城
                    GuideManager.DoCompulsionGuide(mRt.uFightResult, mRt);
                }
                else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_three)
                {
                    // Step_three is passed to DoGuide with the step itself, unlike the general
                    // fallback below.
                    GuideManager.DoGuide(this, mRt, Cf.GUIDE_STEP);
                }
                else
                {
                    // Everything not matched above goes to the forced-click guide for this window.
                    GuideManager.DoCompulsionGuide(this, mRt);
                }
                return;
            }
            Scene tScene = sceneList[0];
            sceneList.RemoveAt(0);
            // The scene about to play goes to the front of sceneFinList, so sceneFinList[0] is
            // always the current scene, which BackScene depends on.
            sceneFinList.Insert(0, tScene);
            tScene.Show(this, mCont);
        }

        //一步引导完成: 告诉服务器, 从列表去掉
        private void StepDone(Cf.GuideStep _step)
        {
            // The server is told first, then the step is removed from the local guide list.
            RgNetwork.SendHttp(mRt, "guide", "&a=" + (int)_step);
            Cf.RemoveGuideInfo(_step);
        }

        //回到上一场(当前场与上一场放回待播列表)
        private void BackScene()
        {
            // sceneFinList needs at least two scenes here. Example: fin [C, B, A] and pending [D]
            // become pending [B, C, D] and fin [A], then NextScene shows B again and fin becomes
            // [B, A].
            sceneList.Insert(0, sceneFinList[0]);
            sceneFinList.RemoveAt(0);
            sceneList.Insert(0, sceneFinList[0]);
            sceneFinList.RemoveAt(0);
            NextScene();
        }

        public partial class Scene
        {
            /// <summary>
            /// Portraits, name plates and the chat background are loaded from under this folder.
            /// </summary>
            const string TEX_PATH = "internalNGUI/Textures/Guide/";
            const string FACE_ATLAS = "internalNGUI/Atlas/Face/Face";
            static readonly Dictionary<int, string> SAY_ACTION = new Dictionary<int, string>() {
                { 152, "AnRunBegin" }, { 457, "AnRun" }, { 524, "AnPushBegin" }, { 525, "AnPush" },
                { 622, "AnAlpha" }, { 728, "AnRun" }, { 854, "AnGoAway" }, { 889, "AnPushBegin" }, { 891, "AnPush" },
                { 892, "AnGoAway" }, { 893, "AnPushEnd" },
            };
            /// <summary>
            /// Uses the same key as SAY_ACTION; a line can have both an action and an effect, as
            /// 524, 891 and 893 do.
            /// </summary>
            static readonly Dictionary<int, string> SAY_EFFECT = new Dictionary<int, string>() {
                { 524, "PushEffect" }, { 891, "PushEffect" }, { 893, "PushEffectBegin" },
            };

            /// <summary>
            /// sayList holds the lines still to be said and sayFinList the lines already said. Show
            /// moves the said lines back so the scene can be replayed.
            /// </summary>
            public List<Say> sayList = new List<Say>();
            public List<Say> sayFinList = new List<Say>();
            UGuide guide;
            int mId;
            /// <summary>
            /// Each id keeps the first speaker found for its side; 0 means that side has no
            /// portrait.
            /// </summary>
            int mLeftId;
            int mRightId;
            int mOtherId;
            int mSayTxtWidth;
            bool mIsSay;
            /// <summary>
            /// Stays true for the 1.2 seconds the chat background fades in.
            /// </summary>
            bool isTweenSayBg;
            /// <summary>
            /// True when neither side has a speaker, so every line is a Center or Other line.
            /// </summary>
            bool isMiddleTween;
            /// <summary>
            /// Raised while a left or right character animation runs and cleared by a delayed
            /// callback, or by AnPushEnd for the push sequence.
            /// </summary>
            bool showLeftAn;
            bool showRightAn;
            string currentEffect = string.Empty;
            ESound mGEsound;
            RgContainer mCont;
            RgContainer mParentCont;
            RgContainer mSubCont;
            RgContainer mChatCont;
            RgTexture mChatBg;
            RgLabel mChatLabel;
            RgContainer mLeftCont;
            RgContainer mRightCont;
            RgContainer mLeftTxtCont;
            RgContainer mRightTxtCont;
            RgTexture mLeftUnit;
            RgTexture mRightUnit;
            RgTexture mOtherUnit;
            RgSprite mLeftFace;
            RgSprite mRightFace;
            FaceInfo mLeftFaceInfo;
            FaceInfo mRightFaceInfo;
            RgContainer effectContainer;
            RgContainer tEffectContainer;
            GameObject effectGo;
            GameObject tEffectGo;

            //左边是救世主, 右边是第一个说话的人物, 右边再有别人说话时为 Other
            public Scene(int _id)
            {
                mId = _id;
                for (int i = 1; i <= 9; i++)
                {
                    GuideSayData tData = Lang.inst().GetGuideSayData(_id * 10 + i);
                    if (tData.sayStr == null)
                    {
                        continue;
                    }
                    Say tSay = new Say();
                    tSay.content = tData.sayStr;
                    tSay.sound = tData.soundName;
                    // Lines are sorted by side. Example: right-side ids 3, 3, 5 give Right, Right,
                    // then Other with mOtherId 5. A line with no usable id becomes Center.
                    if (!tData.whoSay && tData.leftId > 0)
                    {
                        mLeftId = mLeftId == 0 ? tData.leftId : mLeftId;
                        tSay.sayKind = SayKind.Left;
                        // The face string is the unit id plus the face sprite name: leftId 2 with
                        // face 3 gives "2,face_2_3". It is empty when the line has no face.
                        tSay.leftFace = tData.leftFaceId > 0 ? tData.leftId + "," + FaceName(tData.leftId, tData.leftFaceId) : string.Empty;
                    }
                    else if (tData.whoSay && tData.rightId > 0 && (mRightId == 0 || mRightId == tData.rightId))
                    {
                        mRightId = tData.rightId;
                        tSay.sayKind = SayKind.Right;
                        tSay.rightFace = tData.rightFaceId > 0 ? tData.rightId + "," + FaceName(tData.rightId, tData.rightFaceId) : string.Empty;
                    }
                    else if (tData.whoSay && tData.rightId > 0)
                    {
                        // Only the first Other id gets a portrait; a second different right-side
                        // speaker is still marked Other.
                        mOtherId = mOtherId == 0 ? tData.rightId : mOtherId;
                        tSay.sayKind = SayKind.Other;
                    }
                    else
                    {
                        tSay.sayKind = SayKind.Center;
                    }
                    string tStr;
                    // The same out variable serves both lookups, because each result is copied
                    // before the next TryGetValue runs.
                    tSay.action = SAY_ACTION.TryGetValue(_id * 10 + i, out tStr) ? tStr : string.Empty;
                    tSay.effect = SAY_EFFECT.TryGetValue(_id * 10 + i, out tStr) ? tStr : string.Empty;
                    sayList.Add(tSay);
                }
                isMiddleTween = mLeftId == 0 && mRightId == 0;
                mSayTxtWidth = SetSayTxtWidth(mRightId);
            }

            static string FaceName(int _unitId, int _faceId)
            {
                return "face_" + _unitId + "_" + _faceId;
            }

            //搭场景并从第一句说起
            public void Show(UGuide _guide, RgContainer _parent)
            {
                guide = _guide;
                mParentCont = _parent;
                while (sayFinList.Count > 0)
                {
                    sayList.Insert(0, sayFinList[0]);
                    sayFinList.RemoveAt(0);
                }
                // References from an earlier Show are cleared, so the face checks below create new
                // sprites for the new containers.
                mChatCont = null;
                mChatLabel = null;
                mLeftFace = null;
                mRightFace = null;

                mCont = RgCreator.CreateContainer(_parent, "Scene" + mId);
                // The scene panel takes the next free depth and sorting order 10, so it draws
                // above the UI already shown.
                mCont.SetPanel(false).depth = UIPanel.nextUnusedDepth;
                mCont.SetPanel(false).sortingOrder = 10;
                mSubCont = RgCreator.CreateContainer(mCont, "mSubCont");
                // Clicking anywhere on the cover layer advances the dialogue, in the same way as
                // the next button.
                UtilUI.CreateCoverLayer(mSubCont, 0x00000080).GetEventLis(false, false).onClick += ClickNextSay;

                mChatBg = RgCreator.CreateTexture(mSubCont, TEX_PATH + "scene_6_chat_bg", "scene_6_chat_bg", 0, -288f, 10, UIWidget.Pivot.Bottom);
                mChatBg.RegulateAdapter(UIWidget.Pivot.Bottom);
                mChatBg.SetAlpha(0f);
                mChatBg.SetTweenTowardAlpha(1f, 1.2f, UITweener.Style.Once);
                isTweenSayBg = true;
                mCont.RegisterDelay(() =>
                {
                    isTweenSayBg = false;
                }, 1.2f);

                mLeftCont = AddUnit(mLeftId, UIWidget.Pivot.BottomLeft, out mLeftUnit, out mLeftTxtCont);
                mRightCont = AddUnit(mRightId, UIWidget.Pivot.BottomRight, out mRightUnit, out mRightTxtCont);
                // The Other speaker gets only a tinted texture, with no container, name plate or
                // face.
                if (mOtherId > 0)
                {
                    Vector2 tPos = SetPeoplePos(1000);
                    mOtherUnit = RgCreator.CreateTexture(mSubCont, TEX_PATH + "scene_6_unit_" + mOtherId, "scene_6_unit_" + mOtherId, tPos.x, tPos.y, 7, UIWidget.Pivot.BottomLeft);
                    mOtherUnit.RegulateAdapter(UIWidget.Pivot.BottomLeft);
                    mOtherUnit.SetColor(0xAAAAAAFF);
                }
                // Each side gets one face sprite, built from the first line in the scene that has
                // a face for that side, and only if that side has a container.
                foreach (Say tSay in sayList)
                {
                    if (mLeftFace == null && mLeftCont != null && !string.IsNullOrEmpty(tSay.leftFace))
                    {
                        mLeftFaceInfo = SetFaceList(tSay.leftFace);
                        mLeftFace = RgCreator.CreateSprite(mLeftCont, FACE_ATLAS, mLeftFaceInfo.mTextureName, mLeftFaceInfo.mX, mLeftFaceInfo.mY, 8, UIWidget.Pivot.BottomLeft, 0f);
                    }
                    if (mRightFace == null && mRightCont != null && !string.IsNullOrEmpty(tSay.rightFace))
                    {
                        mRightFaceInfo = SetFaceList(tSay.rightFace);
                        mRightFace = RgCreator.CreateSprite(mRightCont, FACE_ATLAS, mRightFaceInfo.mTextureName, mRightFaceInfo.mX, mRightFaceInfo.mY, 8, UIWidget.Pivot.BottomRight, 0f);
                    }
                }

                RgSprite tBack = RgCreator.CreateSprite(mSubCont, "internalNGUI/Atlas/Base/Base", "flag_1", -444f, -280f, 14);
                tBack.SetScale(0.6f);
                tBack.RegulateAdapter(UIWidget.Pivot.BottomLeft);
                tBack.GetEventLis().onClick += GuideBack;
                // The same flag sprite as the back button is tinted and turned 180 degrees on Y so
                // it points the other way.
                RgSprite tNext = RgCreator.CreateSprite(mSubCont, "internalNGUI/Atlas/Base/Base", "flag_1", 444f, -280f, 14);
                tNext.SetScale(0.6f);
                tNext.SetColor(0xFFB900FF);
                tNext.tf.eulerAngles = new Vector3(0, 180, 0);
                tNext.RegulateAdapter(UIWidget.Pivot.BottomRight);
                tNext.GetEventLis(false, false).onClick += ClickNextSay;

                Next(null);
            }

            //人物立绘与名牌, 位置按人物类型
            RgContainer AddUnit(int _id, UIWidget.Pivot _pivot, out RgTexture _unit, out RgContainer _txtCont)
            {
                _unit = null;
                _txtCont = null;
                // A side without a speaker gets no objects at all, and the face checks and
                // animation methods test for the null container.
                if (_id <= 0)
                {
                    return null;
                }
                Vector2 tPos = SetPeoplePos(_id);
                string tName = "scene_6_unit_" + _id;
                RgContainer tCont = RgCreator.CreateContainer(mSubCont, "unit_" + _id, tPos.x, tPos.y, 8);
                tCont.RegulateAdapter(_pivot);
                _unit = RgCreator.CreateTexture(tCont, TEX_PATH + tName, tName, 0, 0, 0, _pivot);

                bool tLeft = _pivot == UIWidget.Pivot.BottomLeft;
                // The name plate sits on the speaker's side at x plus or minus 400, outside the
                // unit container, so it does not move with the character animations.
                _txtCont = RgCreator.CreateContainer(mSubCont, "txt_" + _id, tLeft ? -400f : 400f, -114f, 12);
                _txtCont.RegulateAdapter(UIWidget.Pivot.Bottom);
                RgCreator.CreateTexture(_txtCont, TEX_PATH + tName + "_name", tName + "_name", 0, 0, 0, tLeft ? UIWidget.Pivot.BottomLeft : UIWidget.Pivot.BottomRight);
                // The name plate is hidden when the scene is built.
                _txtCont.active = false;
                return tCont;
            }

            GameObject AddSayEffect(RgContainer _parent, float _x)
            {
                // The effect is moved to the UI layer so the UI camera renders it; z -350 places
                // it in front of the widgets.
                GameObject tGo = Util3D.PlayParticleEffect(_parent.tf, "Effect/Rg/Prefab/guide/guide_say", new Vector3(_x, -120f, -350f));
                if (tGo != null)
                {
                    UtilG.SetTreeLayer(tGo.transform, UtilG.LAYER_UI);
                }
                return tGo;
            }

            GameObject AddGuideEffect(RgContainer _parent, Cf.ElementEnum _element, int _depth)
            {
                // The sorting order is set on the parent panel before the particles are created
                // under it.
                _parent.SetPanel(false).sortingOrder = _depth;
                GameObject tGo = Util3D.PlayParticleEffect(_parent.tf, "Effect/Rg/Prefab/guide/guide_" + Cf.GetTexSuffixByElement(_element), new Vector3(0, 0, -350f));
                if (tGo != null)
                {
                    UtilG.SetTreeLayer(tGo.transform, UtilG.LAYER_UI);
                }
                return tGo;
            }

            #region 人物动作
            //说话人物: 移动用其容器, 渐显用其立绘
            RgView SayView(bool _unit, float _time)
            {
                // sayFinList[0] is the line being said now. The animation flag is set for that
                // side and cleared after _time.
                SayKind tKind = sayFinList[0].sayKind;
                if (tKind == SayKind.Left)
                {
                    showLeftAn = true;
                    mCont.RegisterDelay(() => { showLeftAn = false; }, _time);
                    // _unit true returns the portrait texture, which is used for alpha; false
                    // returns the container, which moves together with the face.
                    return _unit ? (RgView)mLeftUnit : mLeftCont;
                }
                if (tKind == SayKind.Right)
                {
                    showRightAn = true;
                    mCont.RegisterDelay(() => { showRightAn = false; }, _time);
                    return _unit ? (RgView)mRightUnit : mRightCont;
                }
                // An Other line always gets the texture, whatever _unit is; a Center line gets
                // null, and callers then skip the animation.
                return tKind == SayKind.Other ? mOtherUnit : null;
            }

            //从画面外跑进来
            void AnRunBegin()
            {
                RgView tView = SayView(false, 0.4f);
                if (tView == null)
                {
                    return;
                }
                // The view is moved 500 off-screen on the speaker's side and then tweened back by
                // the same amount, ending where it was placed.
                float tDis = sayFinList[0].sayKind == SayKind.Left ? -500f : 500f;
                tView.X += tDis;
                tView.SetTweenPos(-tDis, 0, 0.4f, UITweener.Style.Once);
            }

            //跑出画面
            void AnRun()
            {
                RgView tView = SayView(false, 0.4f);
                if (tView == null)
                {
                    return;
                }
                // The view tweens 700 toward its own side of the screen and stays there.
                tView.SetTweenPos(sayFinList[0].sayKind == SayKind.Left ? -700f : 700f, 0, 0.4f, UITweener.Style.Once);
            }

            //右边人物蓄势后退
            void AnPushBegin()
            {
                if (mRightCont == null)
                {
                    return;
                }
                // Only this start of the push sequence raises showRightAn without a timed reset;
                // AnPushEnd clears it.
                showRightAn = true;
                mRightCont.SetTweenPos(60f, 0, 0.3f, UITweener.Style.Once);
            }

            //右边人物冲出, 画面震动
            void AnPush()
            {
                if (mRightCont == null)
                {
                    return;
                }
                showRightAn = true;
                // The offsets of the three push steps, 60, -140 and 80, add up to zero, so the
                // right character ends where it started.
                mRightCont.SetTweenPos(-140f, 0, 0.15f, UITweener.Style.Once);
                UtilUI.SetShakeEffect(mSubCont.go);
            }

            //右边人物回到原位
            void AnPushEnd()
            {
                if (mRightCont == null)
                {
                    return;
                }
                mRightCont.SetTweenPos(80f, 0, 0.3f, UITweener.Style.Once);
                mCont.RegisterDelay(() => { showRightAn = false; }, 0.3f);
            }

            //渐显
            void AnAlpha()
            {
                RgView tView = SayView(true, 1f);
                if (tView == null)
                {
                    return;
                }
                // The alpha is reset to 0 so the fade always starts from invisible, even if the
                // view was already showing.
                tView.SetAlpha(0f);
                tView.SetTweenTowardAlpha(1f, 1f, UITweener.Style.Once);
            }

            //被吹飞, 向上淡出
            void AnGoAway()
            {
                RgView tView = SayView(false, 0.6f);
                if (tView == null)
                {
                    return;
                }
                tView.SetTweenPos(0, 600f, 0.6f, UITweener.Style.Once);
                // The second SayView call returns the portrait texture and sets the side's flag
                // again, so the move and the fade both run over the same 0.6 seconds.
                SayView(true, 0.6f).SetTweenTowardAlpha(0f, 0.6f, UITweener.Style.Once);
            }
            #endregion
        }
    }
}
