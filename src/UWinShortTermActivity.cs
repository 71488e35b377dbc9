/*
 * Builds and refreshes a short-term activity window with a side menu of up to three activities
 * (cumulative recharge, cumulative spending, daily pay) and one content panel for the chosen
 * activity. Init stores the main UI and the starting activity index. AddMainCont then rebuilds the
 * root, the background, the close button and the menu, and selects a tab through ClickMenuFunc.
 * Selecting a tab runs through UpdateActivity, which destroys every panel and then either rebuilds
 * one from Dt.inst data or sends an HTTP request when that data is still null. The recharge and
 * spending panels share the selected tier index mIdx: SetClickActivity resets it on each tab
 * switch, and tier clicks change it before rebuilding. Claim buttons send action requests, while
 * recharge buttons and the close button shut the window through the base class and notify UMain.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
    /// <summary>
    /// Every panel and the menu are parented, directly or indirectly, to mShortTermActivityCont,
    /// which AddMainCont creates.
    /// </summary>
    public class UWinShortTermActivity : UWin
    { //短期活动
        /// <summary>
        /// Main UI passed to Init; it is the target of the "saleact" and "dailypay" requests and is
        /// told to remove this window when it closes.
        /// </summary>
        public UMain mRt;

        /// <summary>
        /// Parent of the background, the menu and all three activity panels; AddMainCont replaces
        /// it.
        /// </summary>
        private RgContainer mShortTermActivityCont;         //主Cont
        private RgContainer mActivityMenuCont;              //菜单Cont
        /// <summary>
        /// Recreated under mMask by UpdateTipCont on every tab change; it holds only the red-dot
        /// corner markers.
        /// </summary>
        private RgContainer mTipCont;                       //红点Cont
        /// <summary>
        /// Destroyed and recreated on each UpdateActivityMenu; menu buttons and the red-dot
        /// container are both children of it.
        /// </summary>
        private RgContainer mMask;                          //菜单遮罩层
        /// <summary>
        /// UpdateActivity resizes this bar: 67 high for the recharge and spending tabs, 130 for the
        /// daily tab, whose header has two rows.
        /// </summary>
        private RgSprite tBgBar;                            //顶上面条
        /// <summary>
        /// Activity index of the current tab: 0 recharge, 1 spending, 2 daily; it starts as Init's
        /// action code.
        /// </summary>
        private int mClickIdx;                              //记录点击的活动

        private RgContainer mCumulativeRechargeCont;        //累计充值cont
        /// <summary>
        /// Selected tier position in the ps list of whichever saleact panel is open; both the
        /// recharge and spending panels read and write it.
        /// </summary>
        private int mIdx;                                   //奖励进度idx

        private RgContainer mTotalConsumptionCont;          //累计消费cont

        private RgContainer mDailyPayCont;                  //每日活动cont
        private RgContainer mDailyPayListCont;              //每日活动列表cont

        //记录菜单按钮的点亮图片（0-充值 1-消费 2-每日）
        private Dictionary<int, RgTexture> mClickSprite = new Dictionary<int, RgTexture>();
        /// <summary>
        /// _actionCode becomes the first selected tab; a value other than 0, 1 or 2 leaves the
        /// window with only background and menu.
        /// </summary>
        public void Init(UMain _uMain, int _actionCode)
        {
            mRt = _uMain;
            mClickIdx = _actionCode;

            AddMainCont();
        }

        public void AddMainCont()
        {
            // Destroying the old root first lets AddMainCont run again to rebuild the whole window
            // without duplicating it.
            if (mShortTermActivityCont != null)
            {
                mShortTermActivityCont = UtilG.Destory(mShortTermActivityCont);
            }
            mShortTermActivityCont = RgCreator.CreateContainer(this, "mShortTermActivityCont");

            //背景
            AddBg();
            //关闭按钮
            AddCloseBtn();

            // The menu must exist before ClickMenuFunc, because that method reads mClickSprite and
            // UpdateTipCont only draws red dots when mActivityMenuCont is set.
            UpdateActivityMenu();

            ClickMenuFunc(mClickIdx);
        }

        //背景
        private void AddBg()
        {
            //黑色
            UtilUI.CreateCoverLayer(mShortTermActivityCont, 0x241F19FF);
            //大背景
            RgTexture tBg = RgCreator.CreateTexture(mShortTermActivityCont, "internalNGUI/Textures/Bg/Bg_Arena01", "Bg_Arena01");

            float tBgBarY = 85;
            // Top bar at y 85; its height is overwritten per tab in UpdateActivity.
            tBgBar = RgCreator.CreateSprite(mShortTermActivityCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0, tBgBarY, 2);
            tBgBar.SetStyle(UIBasicSprite.Type.Sliced);
            // The width is 50 units beyond the app-space screen width so the bar spans the whole
            // width.
            tBgBar.SetWH(Cf.screenToAppWidth + 50, 67);
            tBgBar.SetColor(144);

            RgTexture tBgTitle = RgCreator.CreateTexture(mShortTermActivityCont, "internalNGUI/Textures/panel_57", "panel_57", 0, -204, 3);
            // With a sliced style and border (6,0,6,0), only the left and right 6-unit edges keep
            // their size when the texture is stretched to 552 high.
            tBgTitle.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(6, 0, 6, 0));
            tBgTitle.SetWH(Cf.screenToAppWidth + 50, 552);
        }

        private void AddCloseBtn()
        {
            // Close button at (435,280); its click goes to the overridden CloseWin at the end of
            // this class.
            RgSprite btn = RgCreator.CreateSprite(mShortTermActivityCont, "internalNGUI/Atlas/Base/Base", "close_btn", 435, 280, 10, UIWidget.Pivot.Center, 0);
            UIEventListener lis = btn.GetEventLis();
            lis.onClick += CloseWin;
        }

        //活动菜单
        private void UpdateActivityMenu()
        {
            if (mActivityMenuCont != null)
            {
                // The old menu is destroyed and mClickSprite cleared together, so the dictionary
                // never points at highlight textures of a destroyed menu.
                mActivityMenuCont = UtilG.Destory(mActivityMenuCont);
            }
            mClickSprite.Clear();
            mActivityMenuCont = RgCreator.CreateContainer(mShortTermActivityCont, "mActivityMenuCont", 0, 0, 5);

            //菜单背景
            RgSprite mBg = RgCreator.CreateSprite(mActivityMenuCont, "internalNGUI/Atlas/Base/Base", "panel_box_3", -395, 0, 0, UIWidget.Pivot.Center, 0);
            mBg.SetStyle(UIBasicSprite.Type.Sliced);
            mBg.SetWH(162, 604);

            RgSprite mBgCen = RgCreator.CreateSprite(mActivityMenuCont, "internalNGUI/Atlas/Base/Base", "panel_box_2", -395, 0, 1, UIWidget.Pivot.Center, 0);
            mBgCen.SetStyle(UIBasicSprite.Type.Sliced);
            mBgCen.SetWH(142, 586);

            RgSprite mTangLeft = RgCreator.CreateSprite(mActivityMenuCont, "internalNGUI/Atlas/Base/Base", "flag_130", -395, 304, 2, UIWidget.Pivot.Center, 0);
            mTangLeft.tf.eulerAngles = new Vector3(0, 0, 270);

            RgSprite mTangRight = RgCreator.CreateSprite(mActivityMenuCont, "internalNGUI/Atlas/Base/Base", "flag_130", -395, -304, 2, UIWidget.Pivot.Center, 0);
            mTangRight.tf.eulerAngles = new Vector3(0, 0, 90);

            // mMask is destroyed separately and recreated as a 200 by 576 clip area centred under
            // the menu background at x -395.
            mMask = UtilG.Destory(mMask);
            mMask = UtilUI.CreateMask(mActivityMenuCont, new Vector3(-395, 0, 0), new Vector4(0, 0, 200, 576), 1);

            //根据活动开启关闭情况初始化UI
            string[] tIsOpenIsRedDot_1 = Dt.inst.dCub.tips.tip15.Split(',');   //累计充值
            string[] tIsOpenIsRedDot_2 = Dt.inst.dCub.tips.tip16.Split(',');   //累计消费
            string[] tIsOpenIsRedDot_3 = Dt.inst.dCub.tips.tip24.Split(',');       //每日活动
            // Each tip string is comma separated, and a nonzero first field marks that activity as
            // open; int.Parse throws if that field is not an integer.
            int tBtnCount = 0;
            //页面开启的活动数据
            List<int> tActivityNums = new List<int>();
            // Open activities are collected in the fixed order 0, 1, 2. For example, with only
            // recharge and daily open, tActivityNums is [0,2] and the two buttons sit at y 240 and
            // 140.
            if (int.Parse(tIsOpenIsRedDot_1[0]) != 0)
            {
                tBtnCount++;
                tActivityNums.Add(0);
            }
            if (int.Parse(tIsOpenIsRedDot_2[0]) != 0)
            {
                tBtnCount++;
                tActivityNums.Add(1);
            }
            if (int.Parse(tIsOpenIsRedDot_3[0]) != 0)
            {
                tBtnCount++;
                tActivityNums.Add(2);
            }
            //所有活动未开启则不创建菜单按钮
            if (tBtnCount == 0)
                return;

            //菜单按钮
            for (int i = 0; i < tBtnCount; i++)
            {
                // This local container, named like the field, holds one button. It is placed 100
                // units lower for each earlier open activity.
                RgContainer mTipCont = RgCreator.CreateContainer(mMask, "tCont", 0, 240 - i * 100, 3);
                RgSprite mBtn = RgCreator.CreateSprite(mTipCont, "internalNGUI/Atlas/Base/Base", "activity_btn_7", 0, 0, 2, UIWidget.Pivot.Center, 0);
                // Drag on the button is forwarded vertically to the transform of mMask's parent,
                // so the menu can be dragged through its buttons.
                mBtn.SetDragScroll(mMask.parent.tf, UIScrollView.Movement.Vertical);
                UIEventListener lis = mBtn.GetEventLis();
                // The listener carries the activity index, not the button position, so
                // ClickMenuBtn gets 0, 1 or 2 even when some activities are hidden.
                lis.parameter = tActivityNums[i];
                lis.onClick += ClickMenuBtn;
                //点亮
                RgTexture mClickCape = RgCreator.CreateTexture(mTipCont, "internalNGUI/Textures/panel_54", "panel_54", 0, 0, 4);
                //显示记录当前激活的按钮
                if (mClickIdx == tActivityNums[i])
                {
                    mClickCape.active = true;      //显示
                }
                else
                {
                    mClickCape.active = false;     //隐藏
                }
                // Each activity index is added to tActivityNums at most once, so this guard only
                // keeps Add from throwing on a repeated key.
                if (!mClickSprite.ContainsKey(tActivityNums[i]))
                {
                    mClickSprite.Add(tActivityNums[i], mClickCape);
                }

                string tContStr = string.Empty;
                // Button captions come from Lang group 2 by activity index; any other index would
                // leave the caption empty.
                switch (tActivityNums[i])
                {
                    case 0: //累计充值
                        tContStr = Lang.inst().Get(2, 720);
                        break;
                    case 1: //累计消耗
                        tContStr = Lang.inst().Get(2, 721);
                        break;
                    case 2: //每日活动
                        tContStr = Lang.inst().Get(2, 7271);
                        break;
                }

                // Caption is centred on the button, with outline and vertical colour gradient
                // applied after creation.
                RgLabel mText = RgCreator.CreateText(mTipCont, tContStr, 0, 0, 20, 25, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
                mText.SetOutline(0x320503FF, 1.5f, 1.5f);
                mText.SetGradient(0xFFFF00FF, 0xEB8A00FF);
            }
        }

        private void ClickMenuBtn(GameObject _go)
        { //点击菜单按钮
            // A click on the tab already shown returns at once, so the open panel and its selected
            // tier are not rebuilt.
            int tIdx = (int)RgView.GetListener(_go).parameter;
            if (tIdx == mClickIdx)
                return;

            ClickMenuFunc(tIdx);
        }

        //菜单点击事件处理
        public void ClickMenuFunc(int _idx)
        {
            // Red dots are refreshed on every tab change, including the first selection made by
            // AddMainCont.
            UpdateTipCont();

            // If no activity is open, the dictionary is empty and the highlight step is skipped,
            // but the panel for _idx is still built below.
            if (mClickSprite.Count != 0)
            {
                // On the first call from AddMainCont, mClickIdx already equals _idx, so the same
                // highlight is switched off and then on again and ends visible.
                if (mClickSprite.ContainsKey(mClickIdx) && mClickSprite[mClickIdx] != null)
                {
                    mClickSprite[mClickIdx].active = false;
                }

                if (mClickSprite.ContainsKey(_idx) && mClickSprite[_idx] != null)
                {
                    mClickSprite[_idx].active = true;
                }
            }

            // The new index is stored before UpdateActivity so the panel and later ClickMenuBtn
            // checks use it.
            mClickIdx = _idx;

            //更新活动界面
            UpdateActivity(mClickIdx);
        }

        //刷新小红点容器
        public void UpdateTipCont()
        {
            //红点cont
            if (mActivityMenuCont != null)
            {
                // The red-dot container is replaced, not updated, so stale markers from the
                // previous tab change are gone.
                mTipCont = UtilG.Destory(mTipCont);
                mTipCont = RgCreator.CreateContainer(mMask, "mTipCont");
                // Open checks here read tip15, tip16 and tip25, and each open activity adds tip id
                // 15, 16 or 24 for GetTipNum.
                string[] tIsOpenIsRedDot_1 = Dt.inst.dCub.tips.tip15.Split(',');   //累计充值
                string[] tIsOpenIsRedDot_2 = Dt.inst.dCub.tips.tip16.Split(',');   //累计消费
                string[] tIsOpenIsRedDot_3 = Dt.inst.dCub.tips.tip25.Split(',');       //每日活动
                int tBtnCount = 0;
                //页面开启的活动数据
                List<int> tActivityNums = new List<int>();
                if (int.Parse(tIsOpenIsRedDot_1[0]) != 0)
                {
                    tActivityNums.Add(15);
                }
                if (int.Parse(tIsOpenIsRedDot_2[0]) != 0)
                {
                    tActivityNums.Add(16);
                }
                if (int.Parse(tIsOpenIsRedDot_3[0]) != 0)
                {
                    tActivityNums.Add(24);
                }

                for (int i = 0; i < tActivityNums.Count; i++)
                {
                    // Marker i sits at x 60 and y 260 - i*100, 20 units above the centre of menu
                    // button i (240 - i*100), at depth 18 so it draws over the button.
                    UtilUI.CornerInfo(mTipCont, Dt.inst.dCub.GetTipNum(tActivityNums[i]), true, 3, 60, 260 - i * 100, 18);
                }
            }
        }

        //修改活动数据
        private void UpdateActivity(int _idx)
        {
            // All three panels are removed first, so exactly one or none is on screen; an index
            // outside 0 to 2 leaves none.
            RemoveCumulativeRechargeCont();
            RemoveTotalConsumptionContCont();
            RemoveDailyPayCont();
            switch (_idx)
            {
                case 0: //累计充值
                    RDSaleact.STs dS = null;
                    // With no saleact data yet, a "saleact" request goes to mRt and nothing is
                    // built in this call.
                    if (Dt.inst.dSaleact == null)
                    {
                        RgNetwork.SendHttp(mRt, "saleact");
                        return;
                    }
                    else
                    {
                        // Bar height 67 before the panel is built; the daily tab sets 130.
                        tBgBar.SetWH(Cf.screenToAppWidth + 50, 67);
                        dS = Dt.inst.dSaleact.paycnt;
                        // SetClickActivity picks the default tier before building, so each tab
                        // switch discards any tier the user had clicked.
                        SetClickActivity(dS);
                        UpdateCumulativeRechargeCont(dS);
                    }
                    break;
                case 1: //累计消费
                    RDSaleact.STs dT = null;
                    if (Dt.inst.dSaleact == null)
                    {
                        RgNetwork.SendHttp(mRt, "saleact");
                        return;
                    }
                    else
                    {
                        tBgBar.SetWH(Cf.screenToAppWidth + 50, 67);

                        // Same flow as case 0, but with the spending data costcnt and the spending
                        // panel.
                        dT = Dt.inst.dSaleact.costcnt;
                        SetClickActivity(dT);
                        UpdateTotalConsumptionContCont(dT);
                    }
                    break;
                case 2: //每日活动
                    // The bar height is set before the data check, so it changes even when only a
                    // "dailypay" request is sent.
                    tBgBar.SetWH(Cf.screenToAppWidth + 50, 130);

                    if (Dt.inst.dDailypay == null)
                    {
                        RgNetwork.SendHttp(mRt, "dailypay");
                        return;
                    }
                    else
                    {
                        AddDailyPayCont();
                    }
                    break;
            }

        }



        //- 累计充值-----------------------------------------------------------------------------------------------------

        //刷新累计充值container
        public void UpdateCumulativeRechargeCont(RDSaleact.STs _Sts)
        {
            // Any existing recharge panel is destroyed first; a null _Sts therefore leaves the
            // panel area empty.
            if (mCumulativeRechargeCont != null)
            {
                mCumulativeRechargeCont = UtilG.Destory(mCumulativeRechargeCont);
            }
            if (_Sts == null)
            {
                return;
            }
            mCumulativeRechargeCont = RgCreator.CreateContainer(mShortTermActivityCont, "mCumulativeRechargeCont");

            RgCreator.CreateTexture(mCumulativeRechargeCont, "internalNGUI/Textures/activity_picture_1", "activity_picture_1", 91, 243, 1);
            RgContainer mTimCon = RgCreator.CreateContainer(mCumulativeRechargeCont, "tContTim");
            RgSprite mTimeBg = RgCreator.CreateSprite(mTimCon, "internalNGUI/Atlas/Base/Base", "panel_bg_11", -244, 92, 4, UIWidget.Pivot.Center, 0);
            mTimeBg.SetStyle(UIBasicSprite.Type.Sliced);
            mTimeBg.SetWH(106, 30);
            RgLabel mActivityText_1 = RgCreator.CreateText(mTimCon, Lang.inst().Get(2, 620), -244, 92, 20, 25, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
            mActivityText_1.SetColor(0xFFF799FF);
            // Activity period line: start time, a separator from Lang, then end time.
            RgLabel mActivityText_2 = RgCreator.CreateText(mTimCon, _Sts.btime + Lang.inst().Get(2, 722) + _Sts.etime, -182, 91, 20, 25, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
            mActivityText_2.SetColor(0xFFFFFFFF);

            int tLen = _Sts.ps.Count;
            bool tB = true;
            string tSts = string.Empty;
            float tMoon = 0;
            if (tLen != 0)
            {
                // Tiers are created from last to first, so the first reached tier met by the loop
                // is the highest reached index, which is stored in tMoon.
                for (int i = tLen - 1; i >= 0; i--) //反着放--添加Grid
                {
                    // Tier i is centred at x -210 + 75*i: tier 0 at -210, tier 1 at -135, and so
                    // on, matching the 75-unit steps of the progress bar.
                    RgContainer mCon = RgCreator.CreateContainer(mCumulativeRechargeCont, "tCont", -210 + 75 * i, 12, 5);

                    RgSprite mMoonGem = RgCreator.CreateSprite(mCon, "internalNGUI/Atlas/Base/Base", "gem_icon", 0, 14, 2, UIWidget.Pivot.Center, 0);
                    mMoonGem.SetScale(0.7f);

                    float tMoMoo = 0;
                    string tMoSts = string.Empty;
                    // Thresholds above 10000 are shown in units of ten thousand with a "W" suffix.
                    // For example, 25000 gives "2.5W", while exactly 10000 stays "10000".
                    if (_Sts.ps[i].n > 10000)
                    {
                        tMoMoo = _Sts.ps[i].n / 10000f;
                        tMoSts = tMoMoo + "W";
                    }
                    else
                    {
                        tMoSts = _Sts.ps[i].n + string.Empty;
                    }

                    RgLabel mGemNum = RgCreator.CreateText(mCon, "NGUI/Font/num", tMoSts, 0, -21, 20, 20);
                    mGemNum.SetColor(0xFFFFFFFF);

                    RgSprite mMoonLin = RgCreator.CreateSprite(mCon, "internalNGUI/Atlas/Base/Base", "flag_1", 0, -50, 2, UIWidget.Pivot.Center, 0);
                    mMoonLin.tf.eulerAngles = new Vector3(0, 0, 90f);

                    RgTexture mMoonSelCape = RgCreator.CreateTexture(mCon, "internalNGUI/Textures/Guide/guide_aperture", "guide_aperture", 0, 0, 1);
                    // The ring marks only the tier whose position equals mIdx.
                    if (i == mIdx)
                    {
                        mMoonSelCape.active = true;
                    }
                    else
                    {
                        mMoonSelCape.active = false;
                    }

                    // tB stays true only if no tier threshold n is at or below the current total
                    // cnt; otherwise tMoon is the highest such position.
                    if (_Sts.ps[i].n <= _Sts.cnt && tB)
                    {
                        tB = false;
                        tMoon = i;
                    }

                    // A claimable tier (f == 1) gets a small badge with "1" at its top right.
                    if (_Sts.ps[i].f == 1)
                    {
                        RgSprite mTipBg = RgCreator.CreateSprite(mCon, "internalNGUI/Atlas/Base/Base", "flag_7", 22, 32, 10, UIWidget.Pivot.Center, 0);
                        RgLabel mTipNum = RgCreator.CreateText(mCon, "NGUI/Font/num", "1", 21, 33, 11, 20);
                        mTipNum.SetColor(0xFFFFFFFF);
                    }

                    // Nearly transparent 90 by 140 sprite at depth 5, used only as the tier's
                    // click area.
                    RgSprite mBtn = RgCreator.CreateSprite(mCon, "internalNGUI/Atlas/Base/Base", "bg_white", 0, -12, 5, UIWidget.Pivot.Center, 0);
                    mBtn.SetStyle(UIBasicSprite.Type.Sliced);
                    mBtn.SetWH(90, 140);
                    mBtn.SetColor(0x00000001);
                    UIEventListener lis = mBtn.GetEventLis(false, false, null);
                    lis.parameter = i;
                    // The handler sets mIdx and rebuilds the whole panel from
                    // Dt.inst.dSaleact.paycnt rather than from the captured _Sts, so it shows the
                    // latest stored data.
                    lis.onClick += delegate (GameObject _go)
                    {
                        int tIds = (int)RgView.GetListener(_go).parameter;
                        mIdx = tIds;
                        UpdateCumulativeRechargeCont(Dt.inst.dSaleact.paycnt);
                    };

                    // Each tier gets one of two markers below it, depending on whether cnt has
                    // reached that tier's threshold.
                    if (_Sts.ps[i].n <= _Sts.cnt)
                    {
                        RgSprite mIsShowGemIcon = RgCreator.CreateSprite(mCon, "internalNGUI/Atlas/Base/Base", "flag_90", 0, -94, 10, UIWidget.Pivot.Center, 0);
                    }
                    else
                    {
                        RgSprite mIsShowGemIcon = RgCreator.CreateSprite(mCon, "internalNGUI/Atlas/Base/Base", "flag_91", 0, -94, 10, UIWidget.Pivot.Center, 0);
                    }
                }
            }

            //进度条cont
            RgContainer tContSchedule = RgCreator.CreateContainer(mCumulativeRechargeCont, "tContBar", 0, 0, 5);
            //最左边进度条
            RgCreator.CreateSprite(tContSchedule, "internalNGUI/Atlas/Base/Base", "flag_130", -283, -82, 3);

            // The right end cap is the same sprite as the left one, mirrored by a 180 degree Y
            // rotation.
            RgSprite mProRight = RgCreator.CreateSprite(tContSchedule, "internalNGUI/Atlas/Base/Base", "flag_130", 440, -82, 3, UIWidget.Pivot.Center, 0);
            mProRight.tf.localEulerAngles = new Vector3(0, 180, 0);
            //显示数额的进度条底
            RgSprite mProBarBg = RgCreator.CreateSprite(tContSchedule, "internalNGUI/Atlas/Base/Base", "flag_94", -268, -82, 3, UIWidget.Pivot.Left, 0);
            mProBarBg.SetStyle(UIBasicSprite.Type.Sliced);
            mProBarBg.SetWH(694, 25);
            //显示数额的进度条
            RgSprite mProBar = RgCreator.CreateSprite(tContSchedule, "internalNGUI/Atlas/Base/Base", "flag_92", -268, -82, 5, UIWidget.Pivot.Left, 0);
            mProBar.SetStyle(UIBasicSprite.Type.Sliced);
            mProBar.SetWH(692, 25);
            //分割线
            RgSprite mCutting = RgCreator.CreateSprite(tContSchedule, "internalNGUI/Atlas/Base/Base", "panel_box_3", 80, -82, 1, UIWidget.Pivot.Center, 0);
            mCutting.SetStyle(UIBasicSprite.Type.Sliced);
            mCutting.SetWH(719, 50);
            //显示进度紫光
            RgSprite mProBarPol = RgCreator.CreateSprite(tContSchedule, "internalNGUI/Atlas/Base/Base", "flag_129", -270, -82, 4, UIWidget.Pivot.Left, 0);
            mProBarPol.SetStyle(UIBasicSprite.Type.Sliced);
            //确定进度

            float tWidth = 0;
            // At or past the last threshold, the glow is set to the full 695 width.
            if (_Sts.cnt >= _Sts.ps[(_Sts.ps.Count) - 1].n)
            {
                tWidth = 695;
            }
            else
            {
                if (tB)
                {
                    // Below the first threshold, the glow fills the first 60 units in proportion.
                    // For example, thresholds 100, 300, 600 and cnt 50 give 60*50/100 = 30.
                    tWidth = 60 * (UtilG.Float(_Sts.cnt) / UtilG.Float(_Sts.ps[0].n));
                }
                else
                {
                    // Between tiers it is 60 + 75*tMoon plus the fraction of the next gap. With
                    // thresholds 100, 300, 600 and cnt 200, tMoon is 0 and the width is 60 +
                    // 75*(100/200) = 97.5. This branch runs only when cnt is below the last
                    // threshold, so tMoon is never the last position and tMoon + 1 stays in range.
                    tWidth = 60 + (tMoon * 75 + 75 * ((UtilG.Float(_Sts.cnt) - UtilG.Float(_Sts.ps[UtilG.Int(tMoon)].n)) / (UtilG.Float(_Sts.ps[UtilG.Int(tMoon + 1)].n) - UtilG.Float(_Sts.ps[UtilG.Int(tMoon)].n))));
                }
                
            }
            mProBarPol.SetWH(tWidth, 27);

            //累计充值商品container
            RgContainer mAccumulateCont = RgCreator.CreateContainer(mCumulativeRechargeCont, "tContConsumption", 0, 0, 5);
            RgSprite mGoodsBg = RgCreator.CreateSprite(mAccumulateCont, "internalNGUI/Atlas/Base/Base", "panel_bg_7", 80, -214, 0, UIWidget.Pivot.Center, 0);
            mGoodsBg.SetStyle(UIBasicSprite.Type.Sliced);
            mGoodsBg.SetWH(754, 190);
            //商品显示分割线
            RgSprite mGoodsBar = RgCreator.CreateSprite(mAccumulateCont, "internalNGUI/Atlas/Base/Base", "panel_bar_2", 80, -180, 2, UIWidget.Pivot.Center, 0);
            mGoodsBar.SetStyle(UIBasicSprite.Type.Sliced);
            mGoodsBar.SetWH(3, 737);
            mGoodsBar.tf.localEulerAngles = new Vector3(0, 0, 90);
            //累计充值
            RgLabel mGoGot = RgCreator.CreateText(mAccumulateCont, Lang.inst().Get(2, 723), -199, -157, 20, 23, UIWidget.Pivot.Center, 0, 0xFAECBBFF);  //已累计
            mGoGot.SetColor(0xFFFFFFFF);
            RgSprite mGemIcon = RgCreator.CreateSprite(mAccumulateCont, "internalNGUI/Atlas/Base/Base", "gem_icon", -97, -157, 2, UIWidget.Pivot.Center, 0);
            mGemIcon.SetScale(0.7f);
            // Running total cnt shown after an "x".
            RgLabel mGotNum = RgCreator.CreateText(mAccumulateCont, "NGUI/Font/num", "x" + _Sts.cnt, -72, -157, 20, 25, UIWidget.Pivot.Left, 0, 0xFAECBBFF);  //已累计额
            mGotNum.SetColor(0x8FC31FFF);

            //再充值文字
            if (_Sts.ps[mIdx].n > _Sts.cnt)
            {
                // Shown only while the selected tier is unreached; the amount is its threshold
                // minus cnt. For example, 600 - 200 gives "x400".
                RgLabel mGoLearn_1 = RgCreator.CreateText(mAccumulateCont, Lang.inst().Get(2, 724), 99, -157, 20, 25, UIWidget.Pivot.Center, 0, 0xFAECBBFF);    //再充值
                mGoLearn_1.SetColor(0xFFFFFFFF);
                RgSprite mLingIcon = RgCreator.CreateSprite(mAccumulateCont, "internalNGUI/Atlas/Base/Base", "gem_icon", 162, -157, 2, UIWidget.Pivot.Center, 0);
                mLingIcon.SetScale(0.7f);
                RgLabel mLearnNum = RgCreator.CreateText(mAccumulateCont, "NGUI/Font/num", "x" + (_Sts.ps[mIdx].n - _Sts.cnt), 189, -157, 20, 23, UIWidget.Pivot.Left, 0, 0xFAECBBFF);  //再充值额
                mLearnNum.SetColor(0x8FC31FFF);
                // Caps the remaining-amount label to 90 by 25 so large numbers do not run into the
                // text at x 352.
                mLearnNum.SetMaxWidthAndHeight(90, 25);

                RgLabel mGoLearn_2 = RgCreator.CreateText(mAccumulateCont, Lang.inst().Get(2, 725), 352, -157, 20, 25, UIWidget.Pivot.Center, 0, 0xFAECBBFF);    //得礼品
                mGoLearn_2.SetColor(0xFFFFFFFF);
            }

            //奖励物品
            int tIdx = 0;                              //物品个数
            // Rewards sit in a 548 by 100 clip area; icons beyond its width are reached by
            // horizontal drag.
            RgContainer mGoodsCont = UtilUI.CreateMask(mAccumulateCont, new Vector3(-10, -238, 0), new Vector4(0, 0, 548, 100), 2);
            // info holds reward entries separated by ';', each written as id,count.
            tSts = _Sts.ps[mIdx].info;
            string[] tMoond = tSts.Split(';');
            if (tMoond.Length >= 1)
            {
                for (int i = 0; i < tMoond.Length; i++)
                {
                    string[] tMoo = tMoond[i].Split(',');
                    // Entries with fewer than two fields are skipped, and tIdx counts only drawn
                    // icons, so the icons stay packed 88 units apart from x -220.
                    if (tMoo.Length > 1)
                    {
                        int tId = UtilG.ConvertToInt32(tMoo[0]);            //id
                        int tNum = UtilG.ConvertToInt32(tMoo[1]);           //num
                        RgContainer mIconCont = ItemIcon(mGoodsCont, tId, tNum, -220 + 88 * tIdx, 0, 5);       //Icon
                        mIconCont.SetDragScroll(mGoodsCont.parent.tf, UIScrollView.Movement.Horizontal);
                        tIdx++;
                    }
                }
            }
            //累计充值领取容器
            if (_Sts.ps[mIdx].n > _Sts.cnt)
            {
                // When the selected tier is unreached, the action button becomes a recharge button
                // and the method returns before the claim states below.
                RgSprite mGetItemBtn = RgCreator.CreateSprite(mCumulativeRechargeCont, "internalNGUI/Atlas/Base/Base", "bg_3", 350, -240, 7, UIWidget.Pivot.Center, 0);
                RgCreator.CreateSprite(mCumulativeRechargeCont, "internalNGUI/Atlas/Text/Text", "chongzhi_2", 350, -240, 8, UIWidget.Pivot.Center, 0);

                UIEventListener tlis = mGetItemBtn.GetEventLis();
                tlis.onClick += OnClicktRechargeBtn;
                return;
            }

            // Reaching here means the selected tier's threshold is met, and its f value picks the
            // button state.
            RgSprite mBg = RgCreator.CreateSprite(mCumulativeRechargeCont, "internalNGUI/Atlas/Base/Base", "bg_3", 350, -240, 7, UIWidget.Pivot.Center, 0);
            String tOlingqu = "lingqu";
            if (_Sts.ps[mIdx].f == 0)
            { //未领取
                // For f == 0, a dark overlay is drawn over the button and no click listener is
                // attached.
                RgSprite mBgColor = RgCreator.CreateSprite(mCumulativeRechargeCont, "internalNGUI/Atlas/Base/Base", "bg_3", 350, -240, 8, UIWidget.Pivot.Center, 0);
                mBgColor.SetColor(0x00000060);
            }
            else if (_Sts.ps[mIdx].f == 1)
            {
                UIEventListener tlis = mBg.GetEventLis();
                // The claimable tier object and its position travel together to OnClickReceiveBtn
                // through the listener parameter.
                object[] tO = new object[] { _Sts.ps[mIdx], mIdx };
                tlis.parameter = tO;
                tlis.onClick += OnClickReceiveBtn;
            }
            else if (_Sts.ps[mIdx].f == 2)
            {
                // For f == 2, the label switches to the claimed sprite and the button is darkened,
                // with no listener.
                tOlingqu = "yilingqu";
                mBg.SetColor(0x000000C4);
            }

            // Label sprite on top of the button; it defaults to "lingqu" for f values 0 and 1.
            RgCreator.CreateSprite(mCumulativeRechargeCont, "internalNGUI/Atlas/Text/Text", tOlingqu, 350, -240, 8, UIWidget.Pivot.Center, 0);
        }

        private void OnClicktRechargeBtn(GameObject _go)
        {
            // This calls the base CloseWin directly, which skips the override's UpdateInitial and
            // camera move, then asks mRt to open the first-pay window.
            base.CloseWin(_go);

            mRt.RemoveShortTermActivity();
            mRt.UpdateWinFirstPay();
        }

        private void OnClickReceiveBtn(GameObject _go)
        {
            // Parameter layout set in UpdateCumulativeRechargeCont: [0] is the tier object, [1]
            // its position.
            object[] tO = (object[])RgView.GetListener(_go).parameter;
            int tIdx = (int)tO[1];
            RDSaleact.PTs dPts = (RDSaleact.PTs)tO[0];

            UtilG.Log("tPts.i =======================" + dPts.i);
            UtilG.Log("tIdx =======================" + tIdx);

            // Sends an "action" request with key o14 and the tier's i field, passing the tier
            // position as the extra argument.
            RgNetwork.SendHttp(UI.instance.uMain, "action", "&key=o14&a=" + dPts.i, tIdx);
        }

        private void RemoveCumulativeRechargeCont()
        {
            // Guarded destroy so UpdateActivity can call it when no recharge panel exists.
            if (mCumulativeRechargeCont != null)
            {
                mCumulativeRechargeCont = UtilG.Destory(mCumulativeRechargeCont);
            }
        }

        //- 累计消费-----------------------------------------------------------------------------------------------------
        public void UpdateTotalConsumptionContCont(RDSaleact.STs _Sts)
        {
            // Builds the spending panel with the same layout, tier logic and progress math as
            // UpdateCumulativeRechargeCont, but with its own root, texts and claim key.
            if (mTotalConsumptionCont != null)
            {
                mTotalConsumptionCont = UtilG.Destory(mTotalConsumptionCont);
            }
            if (_Sts == null)
            {
                return;
            }
            mTotalConsumptionCont = RgCreator.CreateContainer(mShortTermActivityCont, "mTotalConsumptionCont");

            RgCreator.CreateTexture(mTotalConsumptionCont, "internalNGUI/Textures/activity_picture_5", "activity_picture_5", 91, 243, 1);
            RgContainer mTimCon = RgCreator.CreateContainer(mTotalConsumptionCont, "tContTim");
            RgSprite mTimeBg = RgCreator.CreateSprite(mTimCon, "internalNGUI/Atlas/Base/Base", "panel_bg_11", -244, 92, 4, UIWidget.Pivot.Center, 0);
            mTimeBg.SetStyle(UIBasicSprite.Type.Sliced);
            mTimeBg.SetWH(106, 30);
            RgLabel mActivityText_1 = RgCreator.CreateText(mTimCon, Lang.inst().Get(2, 620), -244, 92, 20, 25, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
            mActivityText_1.SetColor(0xFFF799FF);
            RgLabel mActivityText_2 = RgCreator.CreateText(mTimCon, _Sts.btime + Lang.inst().Get(2, 722) + _Sts.etime, -182, 91, 20, 25, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
            mActivityText_2.SetColor(0xFFFFFFFF);

            int tLen = _Sts.ps.Count;
            bool tB = true;
            string tSts = string.Empty;
            float tMoon = 0;
            if (tLen != 0)
            {
                // Descending loop for the same reason as the recharge panel: tMoon ends as the
                // highest reached tier.
                for (int i = tLen - 1; i >= 0; i--) //反着放--添加Grid
                {
                    RgContainer mCon = RgCreator.CreateContainer(mTotalConsumptionCont, "tCont", -210 + 75 * i, 12, 5);

                    RgSprite mMoonGem = RgCreator.CreateSprite(mCon, "internalNGUI/Atlas/Base/Base", "gem_icon", 0, 14, 2, UIWidget.Pivot.Center, 0);
                    mMoonGem.SetScale(0.7f);

                    float tMoMoo = 0;
                    string tMoSts = string.Empty;
                    if (_Sts.ps[i].n > 10000)
                    {
                        tMoMoo = _Sts.ps[i].n / 10000f;
                        tMoSts = tMoMoo + "W";
                    }
                    else
                    {
                        tMoSts = _Sts.ps[i].n + string.Empty;
                    }

                    RgLabel mGemNum = RgCreator.CreateText(mCon, "NGUI/Font/num", tMoSts, 0, -21, 20, 20);
                    mGemNum.SetColor(0xFFFFFFFF);

                    RgSprite mMoonLin = RgCreator.CreateSprite(mCon, "internalNGUI/Atlas/Base/Base", "flag_1", 0, -50, 2, UIWidget.Pivot.Center, 0);
                    mMoonLin.tf.eulerAngles = new Vector3(0, 0, 90f);

                    RgTexture mMoonSelCape = RgCreator.CreateTexture(mCon, "internalNGUI/Textures/Guide/guide_aperture", "guide_aperture", 0, 0, 1);
                    if (i == mIdx)
                    {
                        mMoonSelCape.active = true;
                    }
                    else
                    {
                        mMoonSelCape.active = false;
                    }

                    if (_Sts.ps[i].n <= _Sts.cnt && tB)
                    {
                        tB = false;
                        tMoon = i;
                    }

                    if (_Sts.ps[i].f == 1)
                    {
                        RgSprite mTipBg = RgCreator.CreateSprite(mCon, "internalNGUI/Atlas/Base/Base", "flag_7", 22, 32, 10, UIWidget.Pivot.Center, 0);
                        RgLabel mTipNum = RgCreator.CreateText(mCon, "NGUI/Font/num", "1", 21, 33, 11, 20);
                        mTipNum.SetColor(0xFFFFFFFF);
                    }

                    RgSprite mBtn = RgCreator.CreateSprite(mCon, "internalNGUI/Atlas/Base/Base", "bg_white", 0, -12, 5, UIWidget.Pivot.Center, 0);
                    mBtn.SetStyle(UIBasicSprite.Type.Sliced);
                    mBtn.SetWH(90, 140);
                    mBtn.SetColor(0x00000001);
                    UIEventListener lis = mBtn.GetEventLis(false, false, null);
                    lis.parameter = i;
                    // Rebuilds from Dt.inst.dSaleact.costcnt with the clicked tier as mIdx.
                    lis.onClick += delegate (GameObject _go)
                    {
                        int tIds = (int)RgView.GetListener(_go).parameter;
                        mIdx = tIds;
                        UpdateTotalConsumptionContCont(Dt.inst.dSaleact.costcnt);
                    };

                    if (_Sts.ps[i].n <= _Sts.cnt)
                    {
                        RgSprite mIsShowGemIcon = RgCreator.CreateSprite(mCon, "internalNGUI/Atlas/Base/Base", "flag_90", 0, -94, 10, UIWidget.Pivot.Center, 0);
                    }
                    else
                    {
                        RgSprite mIsShowGemIcon = RgCreator.CreateSprite(mCon, "internalNGUI/Atlas/Base/Base", "flag_91", 0, -94, 10, UIWidget.Pivot.Center, 0);
                    }
                }
            }

            //进度条cont
            RgContainer tContSchedule = RgCreator.CreateContainer(mTotalConsumptionCont, "tContBar", 0, 0, 5);
            //最左边进度条
            RgCreator.CreateSprite(tContSchedule, "internalNGUI/Atlas/Base/Base", "flag_130", -283, -82, 3);

            RgSprite mProRight = RgCreator.CreateSprite(tContSchedule, "internalNGUI/Atlas/Base/Base", "flag_130", 440, -82, 3, UIWidget.Pivot.Center, 0);
            mProRight.tf.localEulerAngles = new Vector3(0, 180, 0);
            //显示数额的进度条底
            RgSprite mProBarBg = RgCreator.CreateSprite(tContSchedule, "internalNGUI/Atlas/Base/Base", "flag_94", -268, -82, 3, UIWidget.Pivot.Left, 0);
            mProBarBg.SetStyle(UIBasicSprite.Type.Sliced);
            mProBarBg.SetWH(694, 25);
            //显示数额的进度条
            RgSprite mProBar = RgCreator.CreateSprite(tContSchedule, "internalNGUI/Atlas/Base/Base", "flag_92", -268, -82, 5, UIWidget.Pivot.Left, 0);
            mProBar.SetStyle(UIBasicSprite.Type.Sliced);
            mProBar.SetWH(692, 25);
            //分割线
            RgSprite mCutting = RgCreator.CreateSprite(tContSchedule, "internalNGUI/Atlas/Base/Base", "panel_box_3", 80, -82, 1, UIWidget.Pivot.Center, 0);
            mCutting.SetStyle(UIBasicSprite.Type.Sliced);
            mCutting.SetWH(719, 50);
            //显示进度紫光
            RgSprite mProBarPol = RgCreator.CreateSprite(tContSchedule, "internalNGUI/Atlas/Base/Base", "flag_129", -270, -82, 4, UIWidget.Pivot.Left, 0);
            mProBarPol.SetStyle(UIBasicSprite.Type.Sliced);
            //确定进度

            float tWidth = 0;
            // Same progress rules: full 695 at the last threshold, 60-unit lead-in below tier 0,
            // 75 units per tier gap otherwise.
            if (_Sts.cnt >= _Sts.ps[(_Sts.ps.Count) - 1].n)
            {
                tWidth = 695;
            }
            else
            {
                if (tB)
                {
                    tWidth = 60 * (UtilG.Float(_Sts.cnt) / UtilG.Float(_Sts.ps[0].n));
                }
                else
                {
                    tWidth = 60 + (tMoon * 75 + 75 * ((UtilG.Float(_Sts.cnt) - UtilG.Float(_Sts.ps[UtilG.Int(tMoon)].n)) / (UtilG.Float(_Sts.ps[UtilG.Int(tMoon + 1)].n) - UtilG.Float(_Sts.ps[UtilG.Int(tMoon)].n))));
                }

            }
            mProBarPol.SetWH(tWidth, 27);

            //累计消费商品container
            RgContainer mAccumulateCont = RgCreator.CreateContainer(mTotalConsumptionCont, "tContConsumption", 0, 0, 5);
            RgSprite mGoodsBg = RgCreator.CreateSprite(mAccumulateCont, "internalNGUI/Atlas/Base/Base", "panel_bg_7", 80, -214, 0, UIWidget.Pivot.Center, 0);
            mGoodsBg.SetStyle(UIBasicSprite.Type.Sliced);
            mGoodsBg.SetWH(754, 190);
            //商品显示分割线
            RgSprite mGoodsBar = RgCreator.CreateSprite(mAccumulateCont, "internalNGUI/Atlas/Base/Base", "panel_bar_2", 80, -180, 2, UIWidget.Pivot.Center, 0);
            mGoodsBar.SetStyle(UIBasicSprite.Type.Sliced);
            mGoodsBar.SetWH(3, 737);
            mGoodsBar.tf.localEulerAngles = new Vector3(0, 0, 90);
            //累计消费
            RgLabel mGoGot = RgCreator.CreateText(mAccumulateCont, Lang.inst().Get(2, 726), -199, -157, 20, 25, UIWidget.Pivot.Center, 0, 0xFAECBBFF);  //已累计
            mGoGot.SetColor(0xFFFFFFFF);
            RgSprite mGemIcon = RgCreator.CreateSprite(mAccumulateCont, "internalNGUI/Atlas/Base/Base", "gem_icon", -97, -157, 2, UIWidget.Pivot.Center, 0);
            mGemIcon.SetScale(0.7f);
            RgLabel mGotNum = RgCreator.CreateText(mAccumulateCont, "NGUI/Font/num", "x" + _Sts.cnt, -72, -157, 20, 23, UIWidget.Pivot.Left, 0, 0xFAECBBFF);  //已累计额
            mGotNum.SetColor(0x8FC31FFF);

            //再消费文字
            if (_Sts.ps[mIdx].n > _Sts.cnt)
            {
                RgLabel mGoLearn_1 = RgCreator.CreateText(mAccumulateCont, Lang.inst().Get(2, 727), 99, -157, 20, 25, UIWidget.Pivot.Center, 0, 0xFAECBBFF);    //再消费
                mGoLearn_1.SetColor(0xFFFFFFFF);
                RgSprite mLingIcon = RgCreator.CreateSprite(mAccumulateCont, "internalNGUI/Atlas/Base/Base", "gem_icon", 162, -157, 2, UIWidget.Pivot.Center, 0);
                mLingIcon.SetScale(0.7f);
                RgLabel mLearnNum = RgCreator.CreateText(mAccumulateCont, "NGUI/Font/num", "x" + (_Sts.ps[mIdx].n - _Sts.cnt), 189, -157, 20, 23, UIWidget.Pivot.Left, 0, 0xFAECBBFF);  //再消费额
                mLearnNum.SetColor(0x8FC31FFF);
                mLearnNum.SetMaxWidthAndHeight(90, 25);

                RgLabel mGoLearn_2 = RgCreator.CreateText(mAccumulateCont, Lang.inst().Get(2, 725), 352, -157, 20, 25, UIWidget.Pivot.Center, 0, 0xFAECBBFF);    //得礼品
                mGoLearn_2.SetColor(0xFFFFFFFF);
            }

            //奖励物品
            int tIdx = 0;                              //物品个数
            RgContainer mGoodsCont = UtilUI.CreateMask(mAccumulateCont, new Vector3(-10, -238, 0), new Vector4(0, 0, 548, 100), 2);

            tSts = _Sts.ps[mIdx].info;
            string[] tMoond = tSts.Split(';');
            if (tMoond.Length >= 1)
            {
                for (int i = 0; i < tMoond.Length; i++)
                {
                    string[] tMoo = tMoond[i].Split(',');
                    if (tMoo.Length > 1)
                    {
                        int tId = UtilG.ConvertToInt32(tMoo[0]);            //id
                        int tNum = UtilG.ConvertToInt32(tMoo[1]);           //num
                        RgContainer mIconCont = ItemIcon(mGoodsCont, tId, tNum, -220 + 88 * tIdx, 0, 5);       //Icon
                        mIconCont.SetDragScroll(mGoodsCont.parent.tf, UIScrollView.Movement.Horizontal);
                        tIdx++;
                    }
                }
            }
            //累计消费领取容器
            if (_Sts.ps[mIdx].n > _Sts.cnt)
            {
                RgSprite mGetItemBtn = RgCreator.CreateSprite(mTotalConsumptionCont, "internalNGUI/Atlas/Base/Base", "bg_3", 350, -240, 7, UIWidget.Pivot.Center, 0);
                RgCreator.CreateSprite(mTotalConsumptionCont, "internalNGUI/Atlas/Text/Text", "chongzhi_2", 350, -240, 8, UIWidget.Pivot.Center, 0);

                UIEventListener tlis = mGetItemBtn.GetEventLis();
                tlis.onClick += OnClicktRechargeBtnTwo;
                return;
            }

            RgSprite mBg = RgCreator.CreateSprite(mTotalConsumptionCont, "internalNGUI/Atlas/Base/Base", "bg_3", 350, -240, 7, UIWidget.Pivot.Center, 0);

            String tOlingqu = "lingqu";
            if (_Sts.ps[mIdx].f == 0)
            { //未领取
                RgSprite mBgColor = RgCreator.CreateSprite(mTotalConsumptionCont, "internalNGUI/Atlas/Base/Base", "bg_3", 350, -240, 8, UIWidget.Pivot.Center, 0);
                mBgColor.SetColor(0x00000060);
            }
            else if (_Sts.ps[mIdx].f == 1)
            {
                UIEventListener tlis = mBg.GetEventLis();
                object[] tO = new object[] { _Sts.ps[mIdx], mIdx };
                tlis.parameter = tO;
                // Claimable spending tiers go to OnClickReceiveBtnTwo, which uses key o15.
                tlis.onClick += OnClickReceiveBtnTwo;
            }
            else if (_Sts.ps[mIdx].f == 2)
            {
                tOlingqu = "yilingqu";
                mBg.SetColor(0x000000C4);
            }

            RgCreator.CreateSprite(mTotalConsumptionCont, "internalNGUI/Atlas/Text/Text", tOlingqu, 350, -240, 8, UIWidget.Pivot.Center, 0);
        }

        private void OnClicktRechargeBtnTwo(GameObject _go)
        {
            // Same close path as OnClicktRechargeBtn; the daily list's recharge buttons also use
            // this handler.
            base.CloseWin(_go);

            mRt.RemoveShortTermActivity();
            mRt.UpdateWinFirstPay();
        }

        private void OnClickReceiveBtnTwo(GameObject _go)
        {
            object[] tO = (object[])RgView.GetListener(_go).parameter;
            int tIdx = (int)tO[1];
            RDSaleact.PTs dPts = (RDSaleact.PTs)tO[0];

            UtilG.Log("tPts.i =======================" + dPts.i);
            UtilG.Log("tIdx =======================" + tIdx);

            // Spending claim request: key o15 with the tier's i field and the tier position.
            RgNetwork.SendHttp(UI.instance.uMain, "action", "&key=o15&a=" + dPts.i, tIdx);
        }

        private void RemoveTotalConsumptionContCont()
        {
            // Guarded destroy of the spending panel, used by UpdateActivity.
            if (mTotalConsumptionCont != null)
            {
                mTotalConsumptionCont = UtilG.Destory(mTotalConsumptionCont);
            }
        }

        //- 每日充值-----------------------------------------------------------------------------------------------------
        //初始化每日充值Cont
        public void AddDailyPayCont()
        {
            // Rebuilds the daily panel. UpdateActivity calls it only once Dt.inst.dDailypay is
            // set.
            if (mDailyPayCont != null)
            {
                mDailyPayCont = UtilG.Destory(mDailyPayCont);
            }
            mDailyPayCont = RgCreator.CreateContainer(mShortTermActivityCont, "mDailyPayCont", 0, 0, 0);
            RgCreator.CreateTexture(mDailyPayCont, "internalNGUI/Textures/activity_picture_2", "activity_picture_2", 91, 243, 1);

            RgContainer mTimCon = RgCreator.CreateContainer(mDailyPayCont, "tContTim");
            RgSprite mTimeBg = RgCreator.CreateSprite(mTimCon, "internalNGUI/Atlas/Base/Base", "panel_bg_11", -244, 127, 4, UIWidget.Pivot.Center, 0);
            mTimeBg.SetStyle(UIBasicSprite.Type.Sliced);
            mTimeBg.SetWH(106, 30);
            RgLabel mActivityText_1 = RgCreator.CreateText(mTimCon, Lang.inst().Get(2, 620), -244, 127, 20, 25, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
            mActivityText_1.SetColor(0xFFF799FF);
            // Period line built from dDailypay start and end times, as on the saleact panels.
            RgLabel mActivityText_2 = RgCreator.CreateText(mTimCon, Dt.inst.dDailypay.btime + Lang.inst().Get(2, 722) + Dt.inst.dDailypay.etime, -182, 126, 20, 25, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
            mActivityText_2.SetColor(0xFFFFFFFF);

            RgSprite mTimeBgTwo = RgCreator.CreateSprite(mTimCon, "internalNGUI/Atlas/Base/Base", "panel_bg_11", -244, 87, 4, UIWidget.Pivot.Center, 0);
            mTimeBgTwo.SetStyle(UIBasicSprite.Type.Sliced);
            mTimeBgTwo.SetWH(106, 30);
            RgLabel mActivityText_1_2 = RgCreator.CreateText(mTimCon, Lang.inst().Get(2, 620), -244, 87, 20, 25, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
            mActivityText_1_2.SetColor(0xF39800FF);
            // Second header row fills Lang entry 7273 with the m field of the first ts entry.
            RgLabel mActivityText_2_2 = RgCreator.CreateText(mTimCon, Lang.inst().Get(2, 7273, Dt.inst.dDailypay.ts[0].m + string.Empty), -182, 87, 20, 25, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
            mActivityText_2_2.SetColor(0xFFFFFFFF);

            // The reward list is built only when there is at least one daily entry.
            if (Dt.inst.dDailypay != null && Dt.inst.dDailypay.ts.Count > 0)
            {
                UpdateDailyPayList();
            }
        }
        public void UpdateDailyPayList()
        {
            // The list container is replaced on each call, so calling this again redraws all rows
            // from current data.
            mDailyPayListCont = UtilG.Destory(mDailyPayListCont);
            mDailyPayListCont = RgCreator.CreateContainer(mDailyPayCont, "mDailyPayListCont");
            // 800 by 360 clip area at (90,-120), with rows dragged vertically through their
            // backgrounds.
            RgContainer mDailyPayMask = UtilUI.CreateMask(mDailyPayListCont, new Vector3(90, -120), new Vector4(0, 0, 800, 360), 2, 0, false);
            for (int i = 0; i < Dt.inst.dDailypay.ts.Count; i++)
            {
                // Row i is at y 90 - i*170; each background is 168 high, which leaves a 2-unit gap
                // between rows.
                RgContainer tContCont = RgCreator.CreateContainer(mDailyPayMask, "tItemCont", -10, 90 - i * 170, 0);
                RgSprite mout = RgCreator.CreateSprite(tContCont, "internalNGUI/Atlas/Base/Base", "panel_bg_7", 0, 0, 0, UIWidget.Pivot.Center, 0);
                mout.SetStyle(UIBasicSprite.Type.Sliced);
                mout.SetWH(754, 168);
                mout.SetDragScroll(mDailyPayMask.parent.tf, UIScrollView.Movement.Vertical);

                // Row title shows the day number i + 1 through Lang entry 7272.
                RgLabel mGoGot = RgCreator.CreateText(tContCont, Lang.inst().Get(2, 7272, (i + 1) + string.Empty), -330, 50, 20, 25, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
                RgSprite mTime = RgCreator.CreateSprite(tContCont, "internalNGUI/Atlas/Base/Base", "panel_bar_2", 0, 30, 2, UIWidget.Pivot.Center, 0);
                mTime.SetStyle(UIBasicSprite.Type.Sliced);
                mTime.SetWH(3, 737);
                mTime.tf.localEulerAngles = new Vector3(0, 0, 90);


                // Field c uses the same id,count entries separated by ';' as the saleact info
                // field.
                string[] mMoonList = Dt.inst.dDailypay.ts[i].c.Split(';');
                if (mMoonList.Length >= 1)
                {
                    for (int j = 0; j < mMoonList.Length; j++)
                    {
                        string[] mMoo = mMoonList[j].Split(',');
                        if (mMoo.Length > 1)
                        {
                            int tId = UtilG.ConvertToInt32(mMoo[0]);            //id
                            int tNum = UtilG.ConvertToInt32(mMoo[1]);           //num
                            // Position uses the entry index j, so a skipped malformed entry leaves
                            // an empty 88-unit slot in the row.
                            RgContainer mIconCont = ItemIcon(tContCont, tId, tNum, -290 + 88 * j, -20, 5);       //Icon
                        }
                    }
                }

                // Row button by f: 0 recharge, 1 claim, 2 claimed and darkened; other values draw
                // no button.
                if (Dt.inst.dDailypay.ts[i].f == 0)
                {
                    RgSprite mBg = RgCreator.CreateSprite(tContCont, "internalNGUI/Atlas/Base/Base", "bg_3", 270, -20, 7, UIWidget.Pivot.Center, 0);
                    RgCreator.CreateSprite(tContCont, "internalNGUI/Atlas/Text/Text", "chongzhi_2", 270, -20, 8, UIWidget.Pivot.Center, 0);
                    UIEventListener tlis = mBg.GetEventLis();
                    tlis.onClick += OnClicktRechargeBtnTwo;
                }
                else if (Dt.inst.dDailypay.ts[i].f == 1)
                {
                    RgSprite mBg = RgCreator.CreateSprite(tContCont, "internalNGUI/Atlas/Base/Base", "bg_3", 270, -20, 7, UIWidget.Pivot.Center, 0);
                    RgCreator.CreateSprite(tContCont, "internalNGUI/Atlas/Text/Text", "lingqu", 270, -20, 8, UIWidget.Pivot.Center, 0);
                    UIEventListener tlis = mBg.GetEventLis();
                    // The row's d value is passed to GetDailyPayAward as the claim argument.
                    tlis.parameter = Dt.inst.dDailypay.ts[i].d;
                    tlis.onClick += GetDailyPayAward;
                }

                else if (Dt.inst.dDailypay.ts[i].f == 2)
                {
                    RgSprite mBg = RgCreator.CreateSprite(tContCont, "internalNGUI/Atlas/Base/Base", "bg_3", 270, -20, 7, UIWidget.Pivot.Center, 0);
                    RgCreator.CreateSprite(tContCont, "internalNGUI/Atlas/Text/Text", "yilingqu", 270, -20, 8, UIWidget.Pivot.Center, 0);
                    mBg.SetColor(0x000000C4);
                }
            }
        }

        private void GetDailyPayAward(GameObject _go)
        {

            int tID = (int)RgView.GetListener(_go).parameter;

            // Daily claim request: key o17 with the row's d value and a fixed extra argument of 1.
            RgNetwork.SendHttp(UI.instance.uMain, "action", "&key=o17&a=" + tID, 1);
        }
        //移除每日充值活动
        private void RemoveDailyPayCont()
        {
            if (mDailyPayCont != null)
            {
                // Logs to the Unity console whenever an existing daily panel is removed.
                UnityEngine.Debug.Log("ccccccccccccccccccccccccccc");
                mDailyPayCont = UtilG.Destory(mDailyPayCont);
            }
        }
        //选中默认高亮状态
        private void SetClickActivity(RDSaleact.STs _Sts)
        {
            // Chooses the default tier. If cnt meets the last threshold, mIdx is the last tier;
            // otherwise it is the first tier whose threshold is above cnt. For example, thresholds
            // 100, 300, 600 with cnt 200 give mIdx 1, and cnt 700 gives 2. The loop always finds a
            // tier, because cnt is below the last threshold there.
            int tLen = _Sts.ps.Count;
            string tSts = string.Empty;

            if (_Sts.cnt >= _Sts.ps[tLen - 1].n)
            {
                mIdx = tLen - 1;
            }
            else
            {
                for (int i = 0; i < tLen; i++)
                {
                    if (_Sts.ps[i].n > _Sts.cnt)
                    {
                        mIdx = i;
                        break;
                    }
                }
            }
        }
        //- 基础方法-----------------------------------------------------------------------------------------------------
        private RgContainer ItemIcon(RgContainer _parent, int _id, int _num, float _x, float _y, int _depth)
        { //物品Icon
            // Builds one reward icon under _parent at (_x,_y) with a frame; the id range decides
            // how the icon and count are drawn, and _depth is not used.
            RgContainer mItemCont = RgCreator.CreateContainer(_parent, "tItemIconCont", _x, _y, 0);
            RgSprite mBorder = RgCreator.CreateSprite(mItemCont, "internalNGUI/Atlas/Base/Base", "head_frame", 0, 0, 1, UIWidget.Pivot.Center, 0);
            RgSprite mIcon = null;
            RgLabel mNum = null;

            // Ids 1000 to 9999 are base currencies. Only 1001 to 1005 map to a sprite name; other
            // ids in this range get an empty sprite name.
            if (_id >= 1000 && _id <= 9999)
            {
                string tSts = string.Empty;
                switch (_id)
                {
                    case 1001:
                        tSts = "physical_icon";
                        break;
                    case 1002:
                        tSts = "gold_icon";
                        break;
                    case 1003:
                        tSts = "gem_icon";
                        break;
                    case 1004:
                        tSts = "pvp_icon";
                        break;
                    case 1005:
                        tSts = "flag_21";
                        break;
                }
                mIcon = RgCreator.CreateSprite(mItemCont, "internalNGUI/Atlas/Base/Base", tSts, 0, 0, 2, UIWidget.Pivot.Center, 0);
                mIcon.SetScale(0.8f);
                mNum = RgCreator.CreateText(mItemCont, "NGUI/Font/num", _num + string.Empty, 0, -25, 9, 18, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
            }
            else if (_id >= 10000 && _id <= 89999)
            {
                // Ids 10000 to 89999 load "icon_award_" plus the id from the item atlas, with the
                // count right-aligned as "x" plus the number.
                mIcon = RgCreator.CreateSprite(mItemCont, "internalNGUI/Atlas/IconItem/IconItem", "icon_award_" + _id, 0, 0, 2, UIWidget.Pivot.Center, 0);
                mIcon.SetScale(0.92f);
                mNum = RgCreator.CreateText(mItemCont, "NGUI/Font/num", "x" + _num, 30, -26, 9, 18, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
            }
            else if (_id >= 90000 && _id <= 99999)
            {
                RDRune tR = new RDRune();
                // Rune ids pack type and set: type is id % 100 and set is (id / 100) % 100. For
                // example, 90512 gives type 12 and set 5.
                tR.runeIdx = (RDRune.RuneIdx)(_id % 100);           //  类型
                tR.runeSet = (RDRune.RuneSet)((_id / 100) % 100);   //  套装
                // For runes, _num is the quality rather than a count, so no count label is drawn.
                tR.quality = (RDRune.RuneQuality)_num;              //  品质
                UtilIcon.GetRuneItem2(mItemCont, tR, 0, 0, 2, null, null, true);
            }
            else if (_id >= 100000 && _id <= 999999)
            {
                // Ids 100000 to 999999 are units, looked up by kind id and drawn with an "x"
                // count.
                RDUnit tU = RDUnit.GetBaseByKindId(_id);
                UtilIcon.GetUnitIcon(tU, mItemCont, 0, 0, 2);
                mNum = RgCreator.CreateText(mItemCont, "NGUI/Font/num", "x" + _num, 30, -26, 9, 18, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
            }

            // Ids outside all ranges return the frame alone; callers use the container for
            // placement and drag forwarding.
            return mItemCont;
        }

        public override void CloseWin(GameObject _go)
        {
            // Full close path: base close, removal from UMain, UMain.UpdateInitial(false), then
            // the camera moves out of the scene; the recharge handlers skip the last two steps.
            base.CloseWin(_go);

            mRt.RemoveShortTermActivity();
            mRt.UpdateInitial(false);
            Cam.instance.MoveOutCameraScene(true);
        }
    }
}
