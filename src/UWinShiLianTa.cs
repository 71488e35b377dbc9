/*
 * Builds and runs the trial-tower window: a static frame, a progress summary, a grid of ten levels
 * for the floor being viewed, that level's monsters and rewards, and a reset countdown. Progress
 * comes from Dt.inst.dTower, where h and c hold level ids of the form 800000 + floor*100 + level.
 * AddMes decodes them into the mNow* and mNowShow* fields that the later builders read. Init must
 * run AddStatic first, because every other builder hangs its container on mWinCont. Clicking a
 * level or a floor only changes mNowShowCeng/mNowShowLeves and rebuilds the level, unit and award
 * containers, and each builder destroys its old container before making a new one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class UWinShiLianTa : UWin
    {
        /// <summary>
        /// Main UI root passed to Init. It is the target of network requests and the object that
        /// removes or restores sibling windows on close and at battle start.
        /// </summary>
        public UMain mRt;

        /// <summary>
        /// Root of every other container in the window; AddStatic replaces it.
        /// </summary>
        public RgContainer mWinCont;

        public RgContainer mLevelCont;   //位置到时候会动态生成

        public RgContainer mUnitCont;

        public RgContainer mAwardCont;

        public RgContainer mMesCont;

        /// <summary>
        /// Pop-up layer shared by ClickBtn3 and AddSamllWin. Each opening destroys the previous
        /// pop-up before creating the new one.
        /// </summary>
        public RgContainer mWinSmall;

        //塔层的
        public RgContainer mTaCont;

        //几层
        public int mMaxCeng = 0;

        //几层几关
        public int mMaxLeves = 0;

        //那个界面的当前位置
        public int mNowCeng = 0;

        /// <summary>
        /// Level within the progress floor, decoded from dTower.c. Levels below it draw as cleared
        /// and levels above it as locked. It is pinned to 10 when c exceeds 801510.
        /// </summary>
        public int mNowLeves = 0;

        //当前是哪层那个
        public int mNowShowCeng = 0;

        /// <summary>
        /// Level selected on the viewed floor. It places the highlight ring in AddLevels and picks
        /// the level whose monsters and rewards AddUnit and AddAward show.
        /// </summary>
        public int mNowShowLeves = 0;

        /// <summary>
        /// Recomputed by AddUnit and AddAward before each lookup. For example, floor 3 level 7
        /// gives 800000 + 300 + 7 = 800307.
        /// </summary>
        public int mNowShowLevesId = 0;

        public int mLastShowLevesId = 0;

        private RDMap.Shilianta mThisShiliana = UtilValueClass.tShilianta;

        //薪资关卡的坐标
        private float[] mLevesX = new float[] { 75f, -25f, -125f, -225f, -355f, -225f, -125f, -25f, -25f, -175f };
        /// <summary>
        /// Index i-1 of mLevesX and mLevesY places level button i. For example, level 5 sits at
        /// (-355, -128) and level 10 at (-175, 110). There are ten entries, one for each pass of
        /// the loop in AddLevels.
        /// </summary>
        private float[] mLevesY = new float[] { -140f, -140f, -140f, -140f, -128f, -30f, -30f, -30f, 80f, 110f };

        private UnityEngine.GameObject mGo;

        /// <summary>
        /// Held so that ClickLevels can dispose the previous boss voice before playing the next, so
        /// only one plays at a time.
        /// </summary>
        private ESound mBossSound;

        /// <summary>
        /// Record label. It is kept as a field so UpdateMes can rewrite its text without rebuilding
        /// the window.
        /// </summary>
        private RgLabel mTxt1;

        private RgLabel mTxt2;

        private RgLabel mTxt3;

        private RgLabel mTxt4;

        private RgLabel mTxt5;

        private RgLabel mTxt6;

        private RgLabel mTxt7;

        /// <summary>
        /// Order matters here. AddStatic creates mWinCont, which every later container hangs on.
        /// AddMes fills the floor and level fields before AddLevels, AddUnit and AddAward read
        /// them.
        /// </summary>
        public override void Init(UMain _uMain)
        {
            this.mRt = _uMain;
            UtilG.Log("打开试炼塔！！！！！！！！！！！！！！！！");

            this.AddStatic();

            // The opening effect needs the container and its transform, so it runs only after
            // AddStatic has built them.
            if (mWinCont != null && mWinCont.tf != null)
            {
                UtilUI.SetWinNewEffect2(mWinCont, null);
            }
            AddMes();
            AddLevels();
            AddUnit();
            AddAward();

            //引导
            InitGuide();

            Sound.instance.Play("internalSound/Effect/main_building_open_shilianta");
        }

        //引导
        private void InitGuide()
        {
            // Advances the tutorial only when it is waiting at index 2 of Step_seventeen_three.
            // Once the index becomes 3 the condition fails, so reopening the window does not
            // advance the guide again.
            if (Cf.IS_GUIDE && Cf.GUIDE_STEP == Cf.GuideStep.Step_seventeen_three && Cf.GUIDE_STEP_IDX == 2)
            {
                Cf.GUIDE_STEP_IDX = 3;
                UI.instance.uMain.UpdateGuide();
            }
        }
        //背景
        private void AddStatic()
        {
            UtilUI.CreateColorCoverLayer(this, 1f);

            // Any earlier window container goes to UtilG.Destory first, so calling AddStatic again
            // replaces the frame instead of stacking a second one.
            mWinCont = UtilG.Destory(mWinCont);
            mWinCont = RgCreator.CreateContainer(this, "mWinCont", 0, 0);
            // The window gets its own panel at depth 3. The pop-ups in mWinSmall use depth 9, so
            // they draw above it.
            mWinCont.SetPanel(false).depth = 3;


            //背景
            RgTexture _cT = RgCreator.CreateTexture(mWinCont,
                                                    "internalNGUI/Textures/panel_0",
                                                    "panel_0", 0, -5f,
                                                    0);
            _cT.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(53, 35f, 53, 125f));
            _cT.SetWH(952f, 627f);
            _cT.GetCollider();

            RgSprite _cDel = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "close_btn", 419, 287, 2);
            // The close button routes to the overridden CloseWin, which plays the closing effect
            // before the teardown.
            UIEventListener _erDel = _cDel.GetEventLis(true, true);
            _erDel.onClick += this.CloseWin;

            //标题框
            RgSprite _cT1 = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "panel_name_bg", 0, 293, 2);
            RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Text/Text", "shilianta", 0, 295, 5);

            //左侧
            RgSprite _cLeft = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "panel_bg_2", -148, 19f, 2);
            _cLeft.SetStyle(UIBasicSprite.Type.Sliced);
            _cLeft.SetWH(608, 470);
            RgCreator.CreateTexture(mWinCont, "externalNGUI/Textures/panel_tx_10", "panel_tx_10", -148f, 19f, 3);

            RgSprite _cLeftBot = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "panel_box_2", -148, -259f, 4);
            _cLeftBot.SetStyle(UIBasicSprite.Type.Sliced);
            _cLeftBot.SetWH(606, 78);

            RgSprite _cLeftTit = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "panel_bg_4", -148, 244f, 5);
            _cLeftTit.SetStyle(UIBasicSprite.Type.Sliced);
            _cLeftTit.SetWH(175, 48);


            //右侧
            RgSprite _cRight = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "panel_bg_2", 308f, -22f, 2);
            _cRight.SetStyle(UIBasicSprite.Type.Sliced);
            _cRight.SetWH(292, 554);

            //右侧 层数框
            RgSprite _cR1 = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "panel_box_2", 308f, -22f, 4);
            _cR1.SetStyle(UIBasicSprite.Type.Sliced);
            _cR1.SetWH(268, 534);

            //右侧分割线
            RgSprite _cL = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "panel_bar_2", 173, -22f, 5);
            _cL.SetStyle(UIBasicSprite.Type.Sliced);
            _cL.SetWH(3, 534);

            RgSprite _cRl = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "panel_bg_1", 308f, 220, 2);
            _cRl.SetStyle(UIBasicSprite.Type.Sliced);
            _cRl.SetWH(250, 38);

            RgSprite _cRrT = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "panel_bg_1", 308f, 93, 2);
            _cRrT.SetStyle(UIBasicSprite.Type.Sliced);
            _cRrT.SetWH(250, 132);

            RgSprite _cRrB = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "panel_bg_1", 308f, -100f, 2);
            _cRrB.SetStyle(UIBasicSprite.Type.Sliced);
            _cRrB.SetWH(250, 246);

            //塔背景
            RgSprite _cTaBg = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "panel_bg_9", 308f, -107f, 2);
            _cTaBg.SetStyle(UIBasicSprite.Type.Sliced);
            _cTaBg.SetWH(226, 193);

            //计时器
            RgAnimation _mcTime = RgCreator.CreateAnimation(mWinCont, "internalNGUI/Atlas/Time/Time", -330f, -259f, 7);
            _mcTime.Play();
            // Caption left of the animated timer icon. mTxt7, created in AddMes at x -308, shows
            // the remaining time to its right.
            RgLabel _tTime = RgCreator.CreateText(mWinCont, Lang.inst().Get(ELang.UI, 82), -438f, -259f, 10, 22, UIWidget.Pivot.Left, 0);
            _tTime.SetColor(0xFFFFFFFF);

            //阶段奖励
            RgSprite _cB1 = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "bg_80", 242f, -255f, 8);
            _cB1.SetStyle(UIBasicSprite.Type.Sliced);
            _cB1.SetWH(120, 47);
            RgSprite _cB1x = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Text/Text", "jieduanjiangli", 242f, -255f, 10);
            // The stage-reward button only sends a request. AddSamllWin(1) is the local method
            // that builds the stage-reward panel.
            UIEventListener _erB1 = _cB1.GetEventLis();
            _erB1.onClick += this.ClickBtn1;

            //规则图标
            RgSprite _cB2 = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "bg_80", 371f, -255f, 8);
            _cB2.SetStyle(UIBasicSprite.Type.Sliced);
            _cB2.SetWH(120, 47);
            RgSprite _cB2x = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Text/Text", "guize", 371f, -255f, 10);
            // The rules button builds its panel locally through ClickBtn3, with no network call.
            UIEventListener _erB2 = _cB2.GetEventLis();
            _erB2.onClick += this.ClickBtn3;
        }

        #region 重要按钮点击

        //阶段奖励
        public void ClickBtn1(UnityEngine.GameObject _obj)
        {
            // Sends the request with an empty parameter string and the STAGE_AWARD command, using
            // mRt as the sender context.
            RgNetwork.SendHttp(mRt, "stageaward", string.Empty, HttpCommand.STAGE_AWARD);
        }

        //世界排名
        public void ClickBtn2(UnityEngine.GameObject _obj)
        {
            // World-rank request, sent the same way as ClickBtn1 but with the TOWER_RANK command.
            RgNetwork.SendHttp(mRt, "towerank", string.Empty, HttpCommand.TOWER_RANK);
        }

        //规则
        public void ClickBtn3(UnityEngine.GameObject _obj)
        {
            // Destroys any open pop-up first, so repeated clicks replace it instead of layering
            // copies.
            this.mWinSmall = UtilG.Destory(mWinSmall);
            this.mWinSmall = RgCreator.CreateContainer(this.mWinCont, "mWinSmall", 0, 0);
            this.mWinSmall.SetPanel(false).depth = 9;
            UShiLianTaTool.AddSLTGZ(mWinSmall);
        }

        public void ClickBtn4(UnityEngine.GameObject _obj)
        {
            // Match-award request with an empty parameter string, following the same pattern as
            // the other request buttons.
            RgNetwork.SendHttp(mRt, "matchaward", string.Empty, HttpCommand.MATCH_AWARD);
        }

        //打开小界面
        public void AddSamllWin(int _idx)
        {
            // Uses the same replace-then-create step as ClickBtn3, and the index selects the
            // content. Any index other than 1, 2, 3 or 7 leaves an empty pop-up container open.
            this.mWinSmall = UtilG.Destory(mWinSmall);
            this.mWinSmall = RgCreator.CreateContainer(this.mWinCont, "mWinSmall", 0, 0);
            this.mWinSmall.SetPanel(false).depth = 9;
            if (_idx == 1)
            {
                UShiLianTaTool.AddJieDuanJiangLi(mWinSmall);
            }
            else if (_idx == 2)
            {
                UShiLianTaTool.AddSJPM(mWinSmall);
            }
            else if (_idx == 3)
            {
                UShiLianTaTool.AddBSJJL(mWinSmall);
            }
            else if (_idx == 7)
            {
                UShiLianTaTool.AddTGJL(mWinSmall, mRt, false, string.Empty, string.Empty);
            }
        }
        #endregion

        //左上角139-2
        public void AddMes()
        {
            // Decodes the record level id. For example, h = 800307 gives 307 after % 100000, so
            // the floor is 307 / 100 = 3 and the level is 307 % 100 = 7.
            mMaxCeng = Dt.inst.dTower.h % 100000 / 100;
            mMaxLeves = Dt.inst.dTower.h % 100000 % 100;

            // Under the 800000 + floor*100 + level scheme, 801510 is floor 15 level 10. A larger c
            // pins both progress and view to floor 15 level 10, and AddLevels then draws every
            // button as cleared.
            if (Dt.inst.dTower.c > 801510)
            {
                this.mNowShowCeng = 15;
                this.mNowShowLeves = 10;
                this.mNowCeng = 15;
                this.mNowLeves = 10;
            }
            else
            {
                // Decodes progress the same way as h. The view starts on the progress floor and
                // level.
                this.mNowCeng = Dt.inst.dTower.c % 100000 / 100;
                this.mNowLeves = Dt.inst.dTower.c % 100000 % 100;
                this.mNowShowCeng = this.mNowCeng;
                this.mNowShowLeves = this.mNowLeves;
            }

            // Record text: a localized prefix followed by floor-level, for example 3-7.
            this.mTxt1 = RgCreator.CreateText(this.mWinCont, Lang.inst().Get(ELang.UI, 83) + this.mMaxCeng + "-" + this.mMaxLeves, 192f, 220f, 10, 22, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
            this.mTxt1.SetColor(0xFFFFFFFF);

            this.mTxt3 = RgCreator.CreateText(this.mWinCont, Lang.inst().Get(ELang.UI, 84), 192f, 178f, 10, 22, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
            this.mTxt4 = RgCreator.CreateText(this.mWinCont, Lang.inst().Get(ELang.UI, 85), 192f, 3, 10, 22, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
            this.mTxt4.SetColor(0xFFFFFFFF);
            // Floor heading, built by Lang from the viewed floor number. ChouseCeng and UpdateMes
            // later rewrite it in place.
            this.mTxt6 = RgCreator.CreateText(this.mWinCont, Lang.inst().Get(ELang.UI, 86, this.mNowShowCeng), -148f, 244f, 10, 24, UIWidget.Pivot.Center, 0);
            this.mTxt6.SetColor(0xFFFFFFFF);
            this.mTxt6.SetOutline();

            //倒计时重置
            mTxt7 = RgCreator.CreateText(this.mWinCont, string.Empty, -308f, -259f, 10, 24, UIWidget.Pivot.Left, 0);
            // This label is filled either with a whole-day count or by the live countdown below.
            mTxt7.SetColor(0xFFFFFFFF);

            //倒计时
            int aTime = Dt.inst.dTower.t / 3600;
            UtilG.Log("tDay================" + aTime);
            // t is read as seconds, so aTime is whole hours. Above 24 hours only whole days are
            // shown: t = 100000 gives 27 hours and 100000 / 3600 / 24 = 1 day. At 24 hours or
            // fewer, the countdown runs instead.
            if (aTime > 24)
            {
                mTxt7.Text = Dt.inst.dTower.t / 3600 / 24 + Lang.inst().Get(ELang.UI, 87);
            }
            else
            {
                // UtilUI.CountDown drives mTxt7 from t under mWinCont. Its completion callback
                // only logs.
                UtilUI.CountDown(this.mWinCont, Dt.inst.dTower.t, mTxt7, new MDele.MCallback(() =>
                {
                    UtilG.Log("倒计时结束，可以重置了！");
                }));
            }
        }

        /// <summary>
        /// Re-reads dTower with the same decoding as AddMes and rewrites mTxt1 and mTxt6 in place.
        /// It also resets the view to the progress position. It does not rebuild the level, unit or
        /// award containers, so those still show the old selection until rebuilt.
        /// </summary>
        public void UpdateMes()
        {
            this.mMaxCeng = Dt.inst.dTower.h % 100000 / 100;
            this.mMaxLeves = Dt.inst.dTower.h % 100000 % 100;

            if (Dt.inst.dTower.c > 801510)
            {
                this.mNowShowCeng = 15;
                this.mNowShowLeves = 10;

                this.mNowCeng = 15;
                this.mNowLeves = 10;
            }
            else
            {
                this.mNowCeng = Dt.inst.dTower.c % 100000 / 100;
                this.mNowLeves = Dt.inst.dTower.c % 100000 % 100;

                this.mNowShowCeng = this.mNowCeng;
                this.mNowShowLeves = this.mNowLeves;
            }

            this.mTxt1.Text = Lang.inst().Get(ELang.UI, 62) + this.mMaxCeng + "-" + this.mMaxLeves;
            this.mTxt6.Text = Lang.inst().Get(ELang.UI, 86, this.mNowShowCeng);
        }

        //第二层
        public void AddLevels()
        {
            // The grid container is destroyed and recreated on every call, so each click redraws
            // all ten buttons from scratch.
            this.mLevelCont = UtilG.Destory(this.mLevelCont);
            this.mLevelCont = RgCreator.CreateContainer(this.mWinCont, "mLevelCont", 0f, 0f, 8);

            // Counts cleared levels for AddLine: one per cleared button on the viewed floor, or a
            // fixed 12 once c exceeds 801510.
            int _nowOkLv = 0;

            // Walks levels 1 to 10 of the viewed floor. For example, floor 3 with i = 7 gives
            // level id 800307.
            for (int i = 1; i < 11; i++)
            {
                //生成
                int _levId = 800000 + this.mNowShowCeng * 100 + i;

                // The first monster team of the level provides the boss on its button. The level
                // must exist and list at least one team id.
                RDMap.Levels _lvD = RDMap.GetLevelById(_levId);
                List<RDUnit> _uL = RDUnit.GetTeamUnitByTeamId(_lvD.monsterIDList[0]).monsterList;
                RDUnit _bossR = GetBossUnit(_uL);

                //头像
                RgContainer _btn = RgCreator.CreateContainer(mLevelCont, "tCont", this.mLevesX[i - 1], this.mLevesY[i - 1], 8);

                //相框
                RgSprite _cF = null;

                //旗子
                RgSprite _cQzNo = null;

                RgTexture _cHead = null;

                // Past the last level, every button is drawn cleared with frame, cleared flag and
                // boss head, whatever floor is viewed.
                if (Dt.inst.dTower.c > 801510)
                {
                    _cF = RgCreator.CreateSprite(_btn, "internalNGUI/Atlas/Base/Base", "frame_14", 0, 0, 3);
                    _cQzNo = RgCreator.CreateSprite(_btn, "internalNGUI/Atlas/Base/Base", "cleared_1", 0, -30f, 4);

                    if (_bossR != null)
                    {
                        // The pair's value is passed as the texture path and its key as the name,
                        // matching the argument order of the other CreateTexture calls.
                        KeyValuePair<string, string> _kv = UtilItem.GetUIHeadInfo(_bossR);
                        _cHead = RgCreator.CreateTexture(_btn, _kv.Value, _kv.Key, 0, 0, 6);
                    }

                    // Size tiers: level 5 at 0.74, level 10 at 1.0 and the rest at 0.56. On the
                    // two larger buttons the flag moves down to -42 or -55 from its default -30.
                    if (i == 5)
                    {
                        _cQzNo.SetScale(0.74f);
                        _cF.SetScale(0.74f);

                        _cQzNo.SetPos(0, -42f);
                        if (_cHead != null)
                        {
                            _cHead.SetScale(0.74f);
                            _cHead.SetPos(new Vector3(0, 18f, 0));
                        }
                    }
                    else if (i == 10)
                    {
                        _cQzNo.SetScale(1);
                        _cF.SetScale(1);
                        _cQzNo.SetPos(0, -55f);
                    }
                    else
                    {
                        _cQzNo.SetScale(0.56f);
                        _cF.SetScale(0.56f);
                        if (_cHead != null)
                        {
                            _cHead.SetScale(0.56f);
                        }
                    }

                    // The selected level gets an effect_13 ring at depth 2, under the frame,
                    // scaled to the same tier.
                    if (i == this.mNowShowLeves)
                    {
                        RgSprite _cXX = RgCreator.CreateSprite(_btn, "internalNGUI/Atlas/Base/Base", "effect_13", 0, 0, 2);
                        if (i == 5)
                        {
                            _cXX.SetScale(0.74f);
                        }
                        else if (i == 10)
                        {

                        }
                        else
                        {
                            _cXX.SetScale(0.56f);
                        }
                    }
                    // Fixed count passed to AddLine. The switch there has no case for 12, so no
                    // path segments are drawn in this state.
                    _nowOkLv = 12;
                }
                else
                {
                    //层数相同 ，且以前打通过的 
                    if (this.mNowShowCeng < this.mNowCeng)
                    {
                        // The viewed floor is below the progress floor, so all ten levels draw as
                        // cleared and each adds one to _nowOkLv, which reaches 10.
                        _cF = RgCreator.CreateSprite(_btn, "internalNGUI/Atlas/Base/Base", "frame_14", 0, 0, 3);
                        _cQzNo = RgCreator.CreateSprite(_btn, "internalNGUI/Atlas/Base/Base", "cleared_1", 0, -30f, 4);

                        if (_bossR != null)
                        {
                            KeyValuePair<string, string> _kv = UtilItem.GetUIHeadInfo(_bossR);
                            _cHead = RgCreator.CreateTexture(_btn, _kv.Value, _kv.Key, 0, 0, 6);
                        }

                        if (i == 5)
                        {
                            _cQzNo.SetScale(0.74f);
                            _cQzNo.SetPos(0, -42f);
                            if (_cHead != null)
                            {
                                _cHead.SetScale(0.74f);
                            }
                        }
                        else if (i == 10)
                        {
                            _cQzNo.SetScale(1);
                            _cQzNo.SetPos(0, -55f);
                        }
                        else
                        {
                            _cQzNo.SetScale(0.56f);
                            if (_cHead != null)
                            {
                                _cHead.SetScale(0.56f);
                            }
                        }

                        if (i == this.mNowShowLeves)
                        {
                            RgSprite _cXX = RgCreator.CreateSprite(_btn, "internalNGUI/Atlas/Base/Base", "effect_13", 0, 0, 2);
                            if (i == 5)
                            {
                                _cXX.SetScale(0.74f);
                            }
                            else if (i == 10)
                            {
                            }
                            else
                            {
                                _cXX.SetScale(0.56f);
                            }
                        }

                        _nowOkLv += 1;
                    }
                    //大于 已经打完得 大于
                    else if (this.mNowShowCeng > this.mNowCeng)
                    {
                        // The viewed floor is above the progress floor. Every level draws locked,
                        // with frame_11 (frame_12 for level 10) and lock_9, and no boss head is
                        // created.
                        if (i == 10)
                        {
                            _cF = RgCreator.CreateSprite(_btn, "internalNGUI/Atlas/Base/Base", "frame_12", 0, 0, 3);
                        }
                        else
                        {
                            _cF = RgCreator.CreateSprite(_btn, "internalNGUI/Atlas/Base/Base", "frame_11", 0, 0, 3);
                        }
                        RgSprite _cSuo = RgCreator.CreateSprite(_btn, "internalNGUI/Atlas/Base/Base", "lock_9", 0, 0, 5);
                        if (i == 5)
                        {
                            _cSuo.SetScale(0.74f);
                        }
                        else if (i == 10)
                        {
                        }
                        else
                        {
                            _cSuo.SetScale(0.56f);
                        }

                        if (i == this.mNowShowLeves)
                        {
                            RgSprite _cXX = RgCreator.CreateSprite(_btn, "internalNGUI/Atlas/Base/Base", "effect_13", 0, 0, 2);
                            if (i == 5)
                            {
                                _cXX.SetScale(0.74f);
                            }
                            else if (i == 10)
                            {
                            }
                            else
                            {
                                _cXX.SetScale(0.56f);
                            }
                        }
                    }
                    //pass  以前打过
                    else if (i < this.mNowLeves)
                    {
                        // Same floor as progress, and i is below the current level. The button is
                        // cleared and adds one to _nowOkLv, so current level 6 yields a count of
                        // 5.
                        _cF = RgCreator.CreateSprite(_btn, "internalNGUI/Atlas/Base/Base", "frame_14", 0, 0, 3);
                        _cQzNo = RgCreator.CreateSprite(_btn, "internalNGUI/Atlas/Base/Base", "cleared_1", 0, -30f, 4);

                        if (_bossR != null)
                        {
                            KeyValuePair<string, string> _kv = UtilItem.GetUIHeadInfo(_bossR);
                            _cHead = RgCreator.CreateTexture(_btn, _kv.Value, _kv.Key, 0, 0, 6);
                        }

                        if (i == 5)
                        {
                            _cQzNo.SetScale(0.74f);
                            _cQzNo.SetPos(0, -42f);
                            if (_cHead != null)
                            {
                                _cHead.SetScale(0.74f);
                            }
                        }
                        else if (i == 10)
                        {
                            _cQzNo.SetScale(1);
                            _cQzNo.SetPos(0, -55f);
                        }
                        else
                        {
                            _cQzNo.SetScale(0.56f);
                            if (_cHead != null)
                            {
                                _cHead.SetScale(0.56f);
                            }
                        }

                        _nowOkLv += 1;
                    }
                    //pass  没打过
                    else if (i > this.mNowLeves)
                    {
                        // Same floor, and i is above the current level. The button is locked and
                        // drawn like those on a higher floor.
                        if (i == 10)
                        {
                            _cF = RgCreator.CreateSprite(_btn, "internalNGUI/Atlas/Base/Base", "frame_12", 0, 0, 3);
                        }
                        else
                        {
                            _cF = RgCreator.CreateSprite(_btn, "internalNGUI/Atlas/Base/Base", "frame_11", 0, 0, 3);
                        }
                        RgSprite _cSuo = RgCreator.CreateSprite(_btn, "internalNGUI/Atlas/Base/Base", "lock_9", 0, 0, 5);
                        if (i == 5)
                        {
                            _cSuo.SetScale(0.74f);
                        }
                        else if (i == 10)
                        {
                        }
                        else
                        {
                            _cSuo.SetScale(0.56f);
                        }
                    }
                    //pass  当前打的
                    else
                    {
                        // i equals the current level. frame_13 with the ready_1 flag marks the
                        // level to be fought next.
                        _cF = RgCreator.CreateSprite(_btn, "internalNGUI/Atlas/Base/Base", "frame_13", 0, 0, 3);
                        _cQzNo = RgCreator.CreateSprite(_btn, "internalNGUI/Atlas/Base/Base", "ready_1", 0, -30f, 4);

                        if (_bossR != null)
                        {
                            KeyValuePair<string, string> _kv = UtilItem.GetUIHeadInfo(_bossR);
                            _cHead = RgCreator.CreateTexture(_btn, _kv.Value, _kv.Key, 0, 0, 6);
                        }

                        if (i == 5)
                        {
                            _cQzNo.SetScale(0.74f);
                            _cQzNo.SetPos(0, -42f);
                            if (_cHead != null)
                            {
                                _cHead.SetScale(0.74f);
                            }
                        }
                        else if (i == 10)
                        {
                            _cQzNo.SetScale(1);
                            _cQzNo.SetPos(0, -55f);
                        }
                        else
                        {
                            _cQzNo.SetScale(0.56f);
                            if (_cHead != null)
                            {
                                _cHead.SetScale(0.56f);
                            }
                        }
                    }

                    //是否亮显示
                    if (i == this.mNowShowLeves)
                    {
                        // Highlight ring for the selected level in every state other than the top
                        // floor, scaled by the same tiers as the branches above.
                        RgSprite _cXX = RgCreator.CreateSprite(_btn, "internalNGUI/Atlas/Base/Base", "effect_13", 0, 0, 2);
                        if (i == 5)
                        {
                            _cXX.SetScale(0.74f);
                        }
                        else if (i == 10)
                        {

                        }
                        else
                        {
                            _cXX.SetScale(0.56f);
                        }
                    }

                    //大关还是小关
                    if (i == 5)
                    {
                        // Outside the top-floor state, frames are scaled here, and levels 5 and 10
                        // also get the flag_126 mark. The level-10 frame keeps scale 1.
                        if (_cF != null)
                        {
                            _cF.SetScale(0.74f);
                        }
                        RgSprite _cGF = RgCreator.CreateSprite(_btn, "internalNGUI/Atlas/Base/Base", "flag_126", 0, 0, 3);
                        _cGF.SetScale(0.74f);
                    }
                    else if (i == 10)
                    {
                        // Level 10 also gets a kulou sprite tinted 0xFF0000FF and enlarged to 1.1.
                        RgSprite _cGG = RgCreator.CreateSprite(_btn, "internalNGUI/Atlas/Base/Base", "kulou", 0, -17f, 5);
                        _cGG.SetColor(0xFF0000FF);
                        _cGG.SetScale(1.1f);
                        RgSprite _cGF = RgCreator.CreateSprite(_btn, "internalNGUI/Atlas/Base/Base", "flag_126", 0, 0, 3);
                    }
                    else
                    {
                        if (_cF != null)
                        {
                            _cF.SetScale(0.56f);
                        }
                    }
                }

                //触摸事件
                UIEventListener _btnToub = _cF.GetEventLis();
                // The click data is the level number paired with its boss unit. ClickLevels casts
                // it back to KeyValuePair<int, RDUnit>, so both sides must keep this type. The
                // listener sits on the frame, which every branch creates.
                _btnToub.parameter = new KeyValuePair<int, RDUnit>(i, _bossR);
                _btnToub.onClick += this.ClickLevels;
            }

            // Draws as many path segments as the cleared count maps to in AddLine.
            AddLine(this.mLevelCont, _nowOkLv);
            // The start-battle button exists only while c is at or below the last level id.
            if (Dt.inst.dTower.c <= 801510)
            {
                RgSprite _cCBg = RgCreator.CreateSprite(this.mLevelCont, "internalNGUI/Atlas/Base/Base", "bg_4", 76, -259f, 5);
                _cCBg.SetStyle(UIBasicSprite.Type.Sliced);
                _cCBg.SetWH(144, 70);
                RgSprite _cCTelx = RgCreator.CreateSprite(this.mLevelCont, "internalNGUI/Atlas/Text/Text", "kaishizhandou", 76, -259f, 6);

                _cCBg.GetEventLis(false, true).onClick += new UIEventListener.VoidDelegate((GameObject _go) =>
                 {
                     UtilG.Log("进入战斗了......直接领奖 请求 胜利结果");
                     // Flags a tower battle and removes this window and its neighbours. It then
                     // sets the tower data from mNowCeng and the level from dTower.c, so the
                     // battle uses the progress position rather than the level being viewed.
                     Cf.IS_SHILIANTA = true;
                     mRt.RemoveWinAd();
                     mRt.RemoveInitial();
                     mRt.RemoveUBg();
                     mRt.RemoveWinShiLianTa();
                     UtilValueClass.tShilianta = RDMap.GetShiliantaById(mNowCeng);

                     UtilValueClass.tLevel = RDMap.GetLevelById(Dt.inst.dTower.c);
                     // Both globals are assigned before the team window is refreshed and switched
                     // to ShiLianTa mode.
                     mRt.UpdateWinTeam();
                     mRt.uWinTeam.SetLevel(UtilValueClass.ValueEnum.ShiLianTa);
                 });
            }
        }

        //找到大boss 不是小兵
        private RDUnit GetBossUnit(List<RDUnit> _unitList)
        {
            // A null or empty list returns null. AddLevels checks _bossR for null before drawing a
            // head.
            if (_unitList == null || _unitList.Count == 0)
            {
                return null;
            }
            else
            {
                RDUnit _base = _unitList[0];
                // Scans every unit from index 0 to Count-1 and keeps the one with the largest id;
                // on a tie the earlier unit stays. For example, ids 1003, 1010 and 1005 give 1010.
                for (int i = _unitList.Count - 1, max = 0; max <= i; max++)
                {
                    if (_unitList[max].id > _base.id)
                    {
                        _base = _unitList[max];
                    }
                }
                return _base;
            }
        }

        private void AddLine(RgContainer _cont, int _idx = 0)
        {
            // Centre points of the twelve path segments, in the order they are revealed. Entries 4
            // and 9 are turned vertical by RZ = 90.
            float[,] _cLevPos = new float[,] 
            {
                {25f,-140f},
                {-75,-140f},
                {-175f,-140f},
                {-295f,-140f},
                {-355f,-75f},
                {-295f,-30},
                {-175f,-30f},
                {-75f,-30f},
                {10f,-30f},
                {63f,25f},
                {10f,80f},
                {-95f,80f}
            };
            int _nDex = 3;
            RgContainer _cLCont = RgCreator.CreateContainer(_cont, "tContLine", 0, 0, _nDex);
            int _max = 0;
            // Maps the cleared-level count to a segment count. Counts 1 to 4 map one to one, so
            // the vertical piece at index 4 first appears with the fifth cleared level (6
            // segments). The eighth cleared level adds indices 8 to 10 at once (11 segments), and
            // 9 or 10 give all 12. Any other value, including 0, leaves _max at 0 and draws
            // nothing.
            switch (_idx)
            {
                case 1:
                    _max = 1;
                    break;
                case 2:
                    _max = 2;
                    break;
                case 3:
                    _max = 3;
                    break;
                case 4:
                    _max = 4;
                    break;
                case 5:
                    _max = 6;
                    break;
                case 6:
                    _max = 7;
                    break;
                case 7:
                    _max = 8;
                    break;
                case 8:
                    _max = 11;
                    break;
                case 9:
                    _max = 12;
                    break;
                case 10:
                    _max = 12;
                    break;
            }
            // Segments are drawn in table order up to _max.
            for (int i = 0; i < _max; i++)
            {
                // Widths by index: 96 for 4, 114 for 5, 116 for 9, 140 for 11 and 100 for the
                // rest. All segments are 6 tall at alpha 0.6.
                if (i == 4)
                {
                    RgSprite _tSpX = RgCreator.CreateSprite(_cLCont, "internalNGUI/Atlas/Base/Base", "flag_125", _cLevPos[i, 0], _cLevPos[i, 1], _nDex);
                    _tSpX.SetStyle(UIBasicSprite.Type.Sliced);
                    _tSpX.SetWH(96, 6);
                    _tSpX.RZ = 90f;
                    _tSpX.SetAlpha(0.6f);
                }
                else if (i == 5)
                {
                    RgSprite _tSpX = RgCreator.CreateSprite(_cLCont, "internalNGUI/Atlas/Base/Base", "flag_125", _cLevPos[i, 0], _cLevPos[i, 1], _nDex);
                    _tSpX.SetStyle(UIBasicSprite.Type.Sliced);
                    _tSpX.SetWH(114, 6);
                    _tSpX.SetAlpha(0.6f);
                }
                else if (i == 9)
                {
                    RgSprite _tSpX = RgCreator.CreateSprite(_cLCont, "internalNGUI/Atlas/Base/Base", "flag_125", _cLevPos[i, 0], _cLevPos[i, 1], _nDex);
                    _tSpX.SetStyle(UIBasicSprite.Type.Sliced);
                    _tSpX.SetWH(116, 6);
                    _tSpX.RZ = 90f;
                    _tSpX.SetAlpha(0.6f);
                }
                else if (i == 11)
                {
                    RgSprite _tSpX = RgCreator.CreateSprite(_cLCont, "internalNGUI/Atlas/Base/Base", "flag_125", _cLevPos[i, 0], _cLevPos[i, 1], _nDex);
                    _tSpX.SetStyle(UIBasicSprite.Type.Sliced);
                    _tSpX.SetWH(140, 6);
                    _tSpX.SetAlpha(0.6f);
                }
                else
                {
                    RgSprite _tSpX = RgCreator.CreateSprite(_cLCont, "internalNGUI/Atlas/Base/Base", "flag_125", _cLevPos[i, 0], _cLevPos[i, 1], _nDex);
                    _tSpX.SetStyle(UIBasicSprite.Type.Sliced);
                    _tSpX.SetWH(100, 6);
                    _tSpX.SetAlpha(0.6f);
                }
            }
        }

        public void ClickLevels(UnityEngine.GameObject _go)
        {
            // Unpacks the (level, boss) pair set in AddLevels. The boss is the highest-id unit of
            // the level's first team.
            KeyValuePair<int, RDUnit> _kv = (KeyValuePair<int, RDUnit>)RgView.GetListener(_go).parameter;

            if (mBossSound != null)
            {
                mBossSound.Dispose();
            }
            // The sound path is the boss model name plus "_01" under internalSound/UnitSound.
            mBossSound = Sound.instance.Play("internalSound/UnitSound/" + _kv.Value.model.modelName + "_01");

            int _curLev = _kv.Key;
            UtilG.Log("点击了  di ================" + _curLev + "==个关卡 ");
            // Must be set before AddUnit and AddAward, which derive the level id from it.
            // AddLevels then redraws, so the highlight follows the click.
            this.mNowShowLeves = _curLev;
            this.AddUnit();
            this.AddAward();
            this.AddLevels();
        }

        //第一层
        public void AddTaCeng()
        {
            // Floor-selection strip: fifteen floor rows in a masked column that drags vertically,
            // each row clickable through ChouseCeng.
            this.mTaCont = UtilG.Destory(this.mTaCont);
            this.mTaCont = RgCreator.CreateContainer(this.mWinCont, "mTaCont", 0f, 0f, 8);
            //框
            RgSprite _cF = RgCreator.CreateSprite(this.mTaCont, "internalNGUI/Atlas/Base/Base", "frame_10", 98f, -213f, 5, UIWidget.Pivot.Center, 0f);
            _cF.SetStyle(UIBasicSprite.Type.Sliced);
            _cF.SetWH(146, 146);
            //背景
            RgSprite _cB = RgCreator.CreateSprite(this.mTaCont, "internalNGUI/Atlas/Base/Base", "bg_white", 98f, -213f, 4, UIWidget.Pivot.Center, 0f);
            _cB.SetColor(Color.black);
            _cB.SetAlpha(0.4f);
            _cB.SetStyle(UIBasicSprite.Type.Sliced);
            _cB.SetWH(144, 144);


            // A 144 by 136 mask at the frame's centre clips the rows to the visible window.
            RgContainer _cMask = UtilUI.CreateMask(
                                        this.mTaCont,
                                        new Vector3(98f, -213f, 0),
                                        new Vector4(0, 0, 144, 136),
                                        8);

            // Rows stack upward 36 apart starting at -46: floor 1 at -46 and floor 15 at -46 +
            // 14*36 = 458.
            for (int i = 1; i < 16; i++)
            {
                RgContainer _cTaCeng = RgCreator.CreateContainer(_cMask, "tCont", 0f, -46f + (i - 1) * 36, 0);

                // Shifts the column so the progress floor is in view; floors 1 to 3 need no
                // offset. For floor 5 the offset is 40 - 4*36 = -104, and above floor 12 it is
                // fixed at -396. The same value is written to the shared parent on every pass.
                if (this.mNowCeng > 3)
                {
                    if (this.mNowCeng > 12)
                    {
                        _cTaCeng.parent.Y = -396f;
                    }
                    else
                    {
                        _cTaCeng.parent.Y = 40f - (this.mNowCeng - 1) * 36;
                    }

                }
                //框
                //背景
                RgSprite _cHtB = null;
                // The top floor shows the kulou icon instead of a number. Its background is at
                // alpha 0.01 and still carries the drag and click handlers set below.
                if (i == 15)
                {
                    RgSprite _cHF = RgCreator.CreateSprite(_cTaCeng, "internalNGUI/Atlas/Base/Base", "kulou", 0f, 0f, 5, UIWidget.Pivot.Center, 0f);
                    _cHtB = RgCreator.CreateSprite(_cTaCeng, "internalNGUI/Atlas/Base/Base", "bg_white", 0f, 0f, 4, UIWidget.Pivot.Center, 0f);
                    _cHtB.SetAlpha(0.01f);
                    _cHtB.SetStyle(UIBasicSprite.Type.Sliced);
                    _cHtB.SetWH(80, 36);
                }
                else
                {
                    RgSprite _cHF = RgCreator.CreateSprite(_cTaCeng, "internalNGUI/Atlas/Base/Base", "frame_10", 0f, 0f, 5, UIWidget.Pivot.Center, 0f);

                    // Row colour by progress: the current floor is dark with the flag_90 marker,
                    // lower floors are yellow and higher floors red.
                    if (i == this.mNowCeng)
                    {
                        //黑色  箭头
                        _cHtB = RgCreator.CreateSprite(_cTaCeng, "internalNGUI/Atlas/Base/Base", "bg_white", 0f, 0f, 4, UIWidget.Pivot.Center, 0f);
                        _cHtB.SetColor(Color.black);
                        _cHtB.SetAlpha(0.3f);
                        _cHtB.SetStyle(UIBasicSprite.Type.Sliced);
                        _cHtB.SetWH(80, 36);

                        RgSprite _clefJ = RgCreator.CreateSprite(_cTaCeng, "internalNGUI/Atlas/Base/Base", "flag_90", 0f, 0f, 8, UIWidget.Pivot.Center, 0f);
                    }
                    else if (i < this.mNowCeng)
                    {
                        //黄色
                        _cHtB = RgCreator.CreateSprite(_cTaCeng, "internalNGUI/Atlas/Base/Base", "bg_white", 0f, 0f, 4, UIWidget.Pivot.Center, 0f);
                        _cHtB.SetColor(Color.yellow);
                        _cHtB.SetAlpha(0.2f);
                        _cHtB.SetStyle(UIBasicSprite.Type.Sliced);
                        _cHtB.SetWH(80, 36);
                    }
                    else
                    {
                        //红色
                        _cHtB = RgCreator.CreateSprite(_cTaCeng, "internalNGUI/Atlas/Base/Base", "bg_white", 0f, 0f, 4, UIWidget.Pivot.Center, 0f);
                        _cHtB.SetColor(Color.red);
                        _cHtB.SetAlpha(0.2f);
                        _cHtB.SetStyle(UIBasicSprite.Type.Sliced);
                        _cHtB.SetWH(80, 36);
                    }

                    RgLabel _cHtTx = RgCreator.CreateText(_cTaCeng, string.Empty + i, 0f, 0f, 6, 22, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
                    _cHtTx.SetColor(0xFFFFFFFF);
                }
                // Every row background both drags the scroll view vertically and carries the
                // click, so _cHtB must be assigned in each branch.
                _cHtB.SetDragScroll(_cMask.parent.tf, UIScrollView.Movement.Vertical, 100f, UIScrollView.DragEffect.MomentumAndSpring);

                UIEventListener _btna = _cHtB.GetEventLis();
                _btna.parameter = i;
                _btna.onClick += this.ChouseCeng;
            }
        }

        private void ChouseCeng(UnityEngine.GameObject _go)
        {
            // The parameter is the floor number, 1 to 15, set in AddTaCeng.
            int _now = (int)RgView.GetListener(_go).parameter;
            UtilG.Log("选择了第==============" + _now + "=================层！");
            // Returning to the progress floor restores the progress level as the selection; any
            // other floor starts at level 1.
            if (_now == this.mNowCeng)
            {
                this.mNowShowCeng = _now;
                this.mNowShowLeves = this.mNowLeves;
            }
            else
            {
                this.mNowShowCeng = _now;
                this.mNowShowLeves = 1;
            }

            // AddLevels runs before AddUnit and AddAward here, the reverse of ClickLevels. None of
            // the three changes the mNowShow fields, so the order does not alter what is shown.
            this.AddLevels();
            this.AddUnit();
            this.AddAward();
            //刷新一样内容
            mTxt6.Text = "试炼塔第 " + this.mNowShowCeng + " 层";
        }

        //怪物
        public void AddUnit()
        {
            this.mUnitCont = UtilG.Destory(this.mUnitCont);
            this.mUnitCont = RgCreator.CreateContainer(this.mWinCont, "mUnitCont", 0f, 0f, 6);

            RDMap.Levels _lData;
            // Slots for up to five monsters: four in a row at y 120 and a fifth below at (224,
            // 58). A team larger than five has no slot in these arrays.
            float[] xx = new float[] { 224, 282, 340, 398, 224 };
            float[] yy = new float[] { 120f, 120f, 120f, 120f, 58f };

            this.mNowShowLevesId = 800000 + this.mNowShowCeng * 100 + this.mNowShowLeves;
            _lData = RDMap.GetLevelById(this.mNowShowLevesId);

            UtilG.Log("tData.monsterIDList.Count===========" + _lData.monsterIDList.Count);
            //这个关
            List<RDUnit> _uList = RDUnit.GetTeamUnitByTeamId(_lData.monsterIDList[0]).monsterList;
            // One icon per monster of the level's first team, each scaled to 0.65.
            for (int i = 0; i < _uList.Count; i++)
            {
                RgContainer _itemC = RgCreator.CreateContainer(this.mUnitCont, "tItemC", xx[i], yy[i], 2);
                RgContainer _cIcon = UtilIcon.GetUnitIconImage(_uList[i], _itemC);
                _cIcon.SetScale(0.65f);
            }
        }

        //奖励
        public void AddAward()
        {
            this.mAwardCont = UtilG.Destory(this.mAwardCont);
            this.mAwardCont = RgCreator.CreateContainer(this.mWinCont, "mAwardCont", 0f, 0f, 6);

            RDMap.Levels _lData;

            // Five reward slots: three at y -52 and two at y -118. Each placed reward gets 5 added
            // to its y.
            float[] xx = new float[] { 230f, 309f, 388f, 230f, 384f };
            float[] yy = new float[] { -52f, -52f, -52f, -118f, -118f };

            this.mNowShowLevesId = 800000 + this.mNowShowCeng * 100 + this.mNowShowLeves;
            _lData = RDMap.GetLevelById(this.mNowShowLevesId);

            // The item string splits on ';' into entries of "id,count,type"; for example,
            // "1001,5,2" is id 1001, count 5, type 2. An empty or malformed entry makes int.Parse
            // throw.
            string[] _itemArrStr = _lData.item.Split(new char[] { ';' });

            for (int i = 0; i < _itemArrStr.Length; i++)
            {
                string[] _vItem = (string[])_itemArrStr[i].Split(new char[] { ',' });

                // SetOneMes receives type, id and count in that order, taken from fields 2, 0 and
                // 1.
                RgContainer _cAw = UShiLianTaTool.SetOneMes(mAwardCont, int.Parse(_vItem[2]), int.Parse(_vItem[0]), int.Parse(_vItem[1]), 0);

                _cAw.X = xx[i];
                _cAw.Y = yy[i] + 5;
                _cAw.SetScale(0.65f);
            }
        }

        //获取里长的奖励
        public List<object> GetCurAward()
        {
            // Builds reward objects for the level held by UtilValueClass.GetShiliantaValue(), not
            // the viewed level. It uses the same "id,count,type" format as AddAward.
            List<object> _retOb = new List<object>();
            RDMap.Levels _nlL = UtilValueClass.GetShiliantaValue().vLevel;
            string[] _aItem = _nlL.item.Split(new char[] { ';' });
            for (int j = 0; j < _aItem.Length; j++)
            {
                string[] _vItem = _aItem[j].Split(new char[] { ',' });
                int _tID = int.Parse(_vItem[0]);
                int _iNum = int.Parse(_vItem[1]);
                int _tType = int.Parse(_vItem[2]);
                // Type 9 adds a blank RDRune with no id or count copied. Type 7 looks up a unit
                // base by id. Types 1 to 6 and 8 add an RDItem with id and count. Any other type
                // is skipped.
                if (_tType == 9)
                {
                    RDRune e = new RDRune();
                    _retOb.Add(e);
                }
                else if (_tType == 7)
                {
                    RDUnit e = new RDUnit();
                    // The freshly created RDUnit is replaced by the lookup result.
                    e = RDUnit.GetBaseByKindId(_tID);
                    _retOb.Add(e);
                }
                else if (_tType == 4 || _tType == 6 || _tType == 5 || _tType == 2 || _tType == 3 || _tType == 1 || _tType == 8)
                {
                    RDItem e = new RDItem();
                    e.id = _tID;
                    e.count = _iNum;
                    _retOb.Add(e);
                }
            }
            return _retOb;
        }

        //返回底层界面， 为底层指导调用
        public void GoBackShiLianTa()
        {

        }

        /// <summary>
        /// Plays the closing effect, and the teardown waits for its callback.
        /// </summary>
        public override void CloseWin(GameObject _go)
        {
            UtilUI.SetWinNewEffect3(mWinCont, new MDele.MCallback(() =>
            {
                // Inside the callback the steps run in this order: base close, remove this window
                // from the main UI, rebuild the initial view, then remove the background.
                base.CloseWin(_go);
                this.mRt.RemoveWinShiLianTa();
                this.mRt.UpdateInitial();
                this.mRt.RemoveUBg();
            }));
        }

        //获取招财猫说的话
        public void GetNotice()
        {
            // Requests the tip text; CreateSingleChatCont later displays Dt.inst.dTowertips.
            RgNetwork.SendHttp(mRt, "towertips", string.Empty, HttpCommand.TOWERTIPS);
        }

        //创建招财猫说的话
        public void CreateSingleChatCont()
        {
            // Shows Dt.inst.dTowertips in a strip that flips in, stays, flips again and is then
            // destroyed. Replacing mMesCont first keeps a single strip on screen.
            this.mMesCont = UtilG.Destory(this.mMesCont);
            this.mMesCont = RgCreator.CreateContainer(this.mWinCont, "mMesCont", -330f, 264f, 8);


            RgContainer _cNotice = RgCreator.CreateContainer(mMesCont, "tCont", 0, 0);
            _cNotice.SetPanel(false).depth = 3;


            RgSprite _cBg = RgCreator.CreateSprite(_cNotice, "internalNGUI/Atlas/Base/Base", "flag_3", -123f, 0, 2,
                UIWidget.Pivot.Left, 0f);
            _cBg.SetStyle(UIBasicSprite.Type.Sliced);
            int _nw = 410;
            _cBg.SetWH(_nw, 28);

            // The mask is 10 narrower than the 410-wide bar. Its x is 84 + (410 - 400) / 2 - 5 =
            // 84, and the text starts at -195 - 5 = -200.
            RgContainer _cCrMask = UtilUI.CreateMask(_cNotice, new Vector3(84 + (_nw - 400) / 2 - 5, 0, 0), new Vector4(0, 0, _nw - 10, 40), 2, 2);

            RgLabel _cWord = RgCreator.CreateText(_cCrMask, string.Empty + Dt.inst.dTowertips + string.Empty, -195 - (_nw - 400) / 2, 0, 3, 16, UIWidget.Pivot.Left);


            // The strip starts turned -90 degrees about x before the first rotation tween runs.
            _cNotice.tf.localEulerAngles = new Vector3(-90f, 0, 0);

            RgTweenRotation _tTween = _cNotice.SetTweenRot(90, 0, 0, 1f, UITweener.Style.Once);

            // Timeline: first tween for 1 s, then a 2 s delay, a second tween for 1 s, and another
            // 2 s delay before the destroy. Each onFinished callback is added with true, a
            // one-shot in NGUI's EventDelegate.Add.
            EventDelegate.Add(_tTween.onFinished, new EventDelegate.Callback(() =>
            {
                RegisterDelay(new MDele.MCallback(() =>
                {
                    RgTweenRotation _tweenRA = _cNotice.SetTweenRot(90, 0, 0, 1f, UITweener.Style.Once);

                    EventDelegate.Add(_tweenRA.onFinished, new EventDelegate.Callback(() =>
                    {
                        RegisterDelay(new MDele.MCallback(() =>
                        {
                            // Destroys the notice container captured by the closures; mMesCont
                            // remains as its parent.
                            _cNotice = UtilG.Destory(_cNotice);
                        }), 2f);
                    }), true);
                }), 2f);
            }), true);
        }
    }
}
