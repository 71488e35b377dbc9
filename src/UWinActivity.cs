/*
 * Builds and runs an activity window: a fixed frame, a column of tab buttons on the left, and one
 * content panel on the right that is rebuilt for whichever activity kind is selected. Init draws
 * the frame and the tabs, then calls SelectTag. SelectTag stores the kind in the static ActKind
 * and then either sends an HTTP request for that activity's data or, for the redeem-code tab,
 * draws at once. UpdateSelectAct dispatches on ActKind to one Add* builder, which reads the
 * Dt.inst data and replaces mActCont; it then moves the tab highlight and redraws the tip badges.
 * Claim buttons send "action" requests, and three lists keep their scroll position in fields
 * across rebuilds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class UWinActivity : UWin
    {
        /// <summary>
        /// The enum values are not in declaration order, but they equal each kind's 1-based
        /// position in the tab order built by AddTypeBtn (Signin 1, first charge 2, month card 3,
        /// fund 4, timed 5, level-up 6, code 7, share 8). UpdateSelectAct turns (int)ActKind - 1
        /// into a tab index, so a changed value or a changed tab order moves the highlight to the
        /// wrong tab.
        /// </summary>
        public enum Kind { 
            Signin = 1, //签到
            AwardTimed = 5, // 神秘召唤
            AwardLevelUp = 6, // 冲级奖励
            CDKEY = 7,  //兑换码
            CardMonth = 3, //月卡
            AwardFirstCharge = 2, // 首充礼包
            AwardChargeLevelUp = 4, // 成长基金
            Share = 8, //分享
        };

        //当前选择的种类
        public static Kind ActKind = Kind.Signin;

        /// <summary>
        /// Owning controller, passed to every RgNetwork.SendHttp call and used to open or remove
        /// other windows when this one closes or redirects.
        /// </summary>
        public UMain mRt;
        public RgContainer mWinCont;

        //左侧按钮区域收缩列表
        private RgContainer mTypeBtn;
        //显示活动区域
        private RgContainer mActCont;
        //标签高亮
        private RgContainer mTagLight;
        //小红点区域
        private RgContainer mTipCont;

        //获取奖励列表
        public List<object> mReceiveItemList = new List<object>();

        //分享弹出界面
        private RgContainer mShareWin;

        //当前签到数据
        public RDSignin.Ts mSignInData;
        //宝箱模型
        private GameObject mGoBox;
        /// <summary>
        /// Only CloseWin writes this field, setting it back to 1.
        /// </summary>
        public int mActIndex = 1;

        //列表滚动位置
        private float mMaskY = float.MaxValue;
        /// <summary>
        /// These six fields hold, for the level-up, fund and share lists, the mask container's
        /// local Y and the panel clip offset Y. float.MaxValue means nothing has been captured yet,
        /// and each builder swaps it for its defaults on first use (-75/0, -110/0, -100/0). A claim
        /// or share click stores the live values before the request, so the list that is rebuilt
        /// afterwards opens at the same scroll position instead of the top.
        /// </summary>
        private float mMaskOffsetY = float.MaxValue;
        private float mMaskY2 = float.MaxValue;
        private float mMaskOffsetY2 = float.MaxValue;
        private float mMaskY3 = float.MaxValue;
        private float mMaskOffsetY3 = float.MaxValue;

        /// <summary>
        /// The order matters. AddStatic must create mWinCont first, because the scale effect and
        /// every tab sprite are parented to it. SelectTag then reads the static ActKind, so a
        /// window opened again returns to the tab that was last selected, since nothing here resets
        /// ActKind.
        /// </summary>
        public override void Init(UMain _uMain)
        {
            mRt = _uMain;
            AddStatic();
            // The scale-in effect is only applied when the frame container and its transform
            // exist.
            if (mWinCont != null && mWinCont.tf != null)
            {
                UtilUI.SetWinScaleEffect(mWinCont, null);
            }
            AddTypeBtn();

            //初始化左侧砸的活动列表
            SelectTag(ActKind);
        }


        /// <summary>
        /// Builds the fixed frame: a cover layer, the background texture and the close button. The
        /// old mWinCont is handed to UtilG.Destory before a new one is created, so calling this
        /// again replaces the frame instead of adding a second one. The close button is wired to
        /// CloseWin.
        /// </summary>
        private void AddStatic() {
            mWinCont = UtilG.Destory<RgContainer>(mWinCont);
            mWinCont = RgCreator.CreateContainer(this, "mWinCont", 0, 0, 0);
            UtilUI.CreateCoverLayer(mWinCont, 0x241f19ff);
            RgTexture texBg1 = RgCreator.CreateTexture(mWinCont, "internalNGUI/Textures/Bg/Bg_Arena01", "Bg_Arena01", 0, 0, 1, UIWidget.Pivot.Center);
            RgSprite closeBtn = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "close_btn", 435, 280, 10, UIWidget.Pivot.Center, 0);
            UIEventListener closeBtnLis = closeBtn.GetEventLis(false, true);
            closeBtnLis.onClick += CloseWin;
        }

        //标签列表更新
        private void AddTypeBtn()
        {
            // The tab column is a clipping mask at x = -400, with a 200 x 510 area. Tabs are
            // created inside it, and each tab drags the mask's parent scroll view vertically, so
            // more tabs than fit can be scrolled. The decorative boxes and flags go on mWinCont,
            // not the mask, so they do not scroll.
            mTypeBtn = UtilG.Destory<RgContainer>(mTypeBtn);
            mTypeBtn = UtilUI.CreateMask(mWinCont, new Vector3(-400, 0, 0), new Vector4(0, 0, 200, 510), 4, 0);
            RgSprite texBg2 = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "panel_box_3", -400, 0, 3, UIWidget.Pivot.Center, 0);
            texBg2.SetStyle(UIBasicSprite.Type.Sliced);
            texBg2.SetWH(165, 550);
            RgSprite texBg3 = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "panel_box_2", -400, 0, 4, UIWidget.Pivot.Center, 0);
            texBg3.SetStyle(UIBasicSprite.Type.Sliced);
            texBg3.SetWH(145, 530);
            RgSprite texFlag1 = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "flag_130", -405, 270, 5, UIWidget.Pivot.Center, 0);
            texFlag1.tf.localEulerAngles = new Vector3(0, -180, -90);
            RgSprite texFlag2 = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "flag_130", -405, -270, 5, UIWidget.Pivot.Center, 0);
            texFlag2.tf.localEulerAngles = new Vector3(0, 0, 90);

            // tKindList, tWord and tBg are parallel arrays read with the same index i, so they
            // must keep the same length and order. Their order matches the Kind values 1 to 8,
            // which UpdateSelectAct and TagTipNum both depend on.
            Kind[] tKindList = {Kind.Signin, Kind.AwardFirstCharge, Kind.CardMonth, Kind.AwardChargeLevelUp, Kind.AwardTimed, Kind.AwardLevelUp, Kind.CDKEY, Kind.Share};
            string[] tWord = { Lang.inst().Get(2, 660), Lang.inst().Get(2, 665), Lang.inst().Get(2, 664), Lang.inst().Get(2, 666), Lang.inst().Get(2, 661), Lang.inst().Get(2, 662), Lang.inst().Get(2, 663), Lang.inst().Get(2, 682) };

            string[] tBg = { "activity_btn_6", "activity_btn_3", "activity_btn_7", "activity_btn_1", "activity_btn_4", "activity_btn_3", "activity_btn_3", "activity_btn_6" };
            int tSkipCount = 0;
            for (int i = 0; i < tKindList.Length; i++) {
                // When dCub.idfa is 1, positions 2 and 6 (month card and redeem code) are left
                // out. tSkipCount counts only the tabs that are drawn, so the rest stack with no
                // gap at y = 210 - k * 100. For example, with both skipped, the fund tab (i = 3)
                // is the third drawn and sits at y = 10.
                if (Dt.inst.dCub.idfa == 1 && (i == 2 || i == 6)) continue;
                RgContainer tTagCont = RgCreator.CreateContainer(mTypeBtn, "tTagCont", 0, 210 - tSkipCount * 100, 0);
                RgSprite tTagBg = RgCreator.CreateSprite(tTagCont, "internalNGUI/Atlas/Base/Base", tBg[i], 0, 0, 4, UIWidget.Pivot.Center, 0);
                tTagBg.SetStyle(UIBasicSprite.Type.Sliced);
                // Dragging a tab scrolls the scroll view that owns the mask, not the tab itself.
                tTagBg.SetDragScroll(mTypeBtn.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);
                RgLabel tTagName = RgCreator.CreateText(tTagCont, tWord[i], 0, 0, 12, 25, UIWidget.Pivot.Center, 0, 0xfaecbbff);
                tTagName.SetOutline(0x320503ff, 1.5f, 1.5f);
                tTagName.SetGradient(0xffff00ff, 0xeb8a00ff);
                UIEventListener tTagNameLis = tTagBg.GetEventLis(false, false);
                // The tab's Kind is stored boxed on the listener and cast back in the click
                // handler. This avoids capturing the loop variable i.
                tTagNameLis.parameter = tKindList[i];
                tTagNameLis.onClick += (GameObject _obj) =>
                {
                    Kind tKind = (Kind)RgView.GetListener(_obj).parameter;
                    // Clicking the tab that is already active does nothing, so no repeat request
                    // is sent.
                    if (tKind != ActKind)
                    {
                        SelectTag(tKind);
                    }
                };

                tTagBg.SetOffsetBoxCollider(new Vector2(0, 15));
                tSkipCount++;
            }
        }

        //选择一个活动
        public void SelectTag(Kind _kind)
        {
            // ActKind is set before any request, so the later UpdateSelectAct dispatch and the
            // highlight use the new kind.
            ActKind = _kind;
            switch (_kind)
            {
                // Every kind except CDKEY only sends a request for its data here; this method does
                // not draw those panels. The request name differs per kind, and an unknown kind
                // does nothing.
                case Kind.Signin:
                    RgNetwork.SendHttp(mRt, "signin", String.Empty);
                    break;
                case Kind.AwardTimed:
                    RgNetwork.SendHttp(mRt, "timing", String.Empty);//神秘召唤
                    break;
                case Kind.AwardLevelUp:
                    RgNetwork.SendHttp(mRt, "levelup", String.Empty);//等级奖励
                    break;
                // The redeem-code panel needs no server data, so it is drawn right away.
                case Kind.CDKEY:
                    UpdateSelectAct();
                    break;
                case Kind.CardMonth:
                    RgNetwork.SendHttp(mRt, "paycard", String.Empty); //月卡
                    break;
                case Kind.AwardFirstCharge:
                    RgNetwork.SendHttp(mRt, "firstpaybag", String.Empty); //首充礼包
                    break;
                case Kind.AwardChargeLevelUp:
                    RgNetwork.SendHttp(mRt, "growth", String.Empty); //成长基金
                    break;
                case Kind.Share:
                    RgNetwork.SendHttp(mRt, "share", String.Empty); //分享送好礼
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The optional _finish callback is passed only to the sign-in builder. It runs when the
        /// stamp animation on the day just signed ends; other kinds ignore it.
        /// </summary>
        public void  UpdateSelectAct(MDele.MCallback _finish=null) {
            string tKeyFinish = String.Empty;
            switch (ActKind)
            {
                case Kind.Signin:
                    AddActSignin(_finish);//签到
                    tKeyFinish = "qiandao";
                    break;
                case Kind.AwardTimed:
                    AddActAwardTimed();//神秘召唤
                    tKeyFinish = "shenzhizhaohuan";
                    break;
                case Kind.AwardLevelUp:
                    AddActAwardLevelUp();//等级奖励
                    tKeyFinish = "chongjijiangli";
                    break;
                case Kind.CDKEY:
                    AddActCDKEY();//兑换码兑换
                    tKeyFinish = "duihuanma";
                    break;
                case Kind.AwardFirstCharge:
                    AddFirstPay();
                    break;
                case Kind.CardMonth:
                    AddMonthCard();
                    break;
                case Kind.AwardChargeLevelUp:
                    AddFund();
                    break;
                case Kind.Share:
                    AddShareAward();
                    break;
                default:
                    break;
            }

            // The highlight position follows the same skip rule as AddTypeBtn. Without skipping,
            // index = Kind - 1. With idfa 1, kinds after the hidden month card move up one, and
            // Share moves up two. For example, Share: 8 - 1 = 7, minus 2 = 5, so y = 210 - 500 =
            // -290, which matches the sixth drawn tab.
            int tTypeBtnIndex = (int)ActKind - 1;
            if (Dt.inst.dCub.idfa == 1)
            {
                if (ActKind == Kind.AwardTimed || ActKind == Kind.AwardLevelUp || ActKind == Kind.AwardChargeLevelUp)
                {
                    tTypeBtnIndex--;
                }
                else if (ActKind == Kind.Share) {
                    tTypeBtnIndex -= 2;
                }
            }
            mTagLight = UtilG.Destory<RgContainer>(mTagLight);
            // The highlight is created inside mTypeBtn, so it scrolls with the tabs. Its depth of
            // 6 keeps it above the tab backgrounds at depth 4.
            mTagLight = RgCreator.CreateContainer(mTypeBtn, "mTagLight", 0, 210 - tTypeBtnIndex * 100, 0);
            RgTexture texLight = RgCreator.CreateTexture(mTagLight, "internalNGUI/Textures/panel_54", "panel_54", 0, 0, 6, UIWidget.Pivot.Center);

            // Badges are redrawn after each panel change so their counts reflect the latest data.
            TagTipNum();
        }
        //左侧标签小红点显示
        private void TagTipNum() {
            // The badges need the tab column, so nothing is drawn before AddTypeBtn has run.
            if (mTypeBtn != null) {
                mTipCont = UtilG.Destory<RgContainer>(mTipCont);
                mTipCont = RgCreator.CreateContainer(mTypeBtn, "mTipCont", 0, 0, 0);
                // Tip ids are listed in tab order, matching tKindList. The entries at 2 and 6 are
                // the positions skipped below when idfa is 1.
                int[] tKind = { 10, 12, 0, 14, 11, 13, 0, 22 };
                int tSkip = 0;
                for (int i = 0; i < tKind.Length; i++)
                {
                    if (Dt.inst.dCub.idfa == 1 && (i == 2 || i == 6)) continue;
                    int tNum = Dt.inst.dCub.GetTipNum(tKind[i]);
                    // Each badge sits at x = 60 and y = 230 - k * 100, which is 20 units above the
                    // centre of the k-th drawn tab. For example, k = 1 gives y = 130 against a tab
                    // at 110.
                    UtilUI.CornerInfo(mTipCont, tNum, true, 3, 60, 230 - tSkip * 100, 8);
                    tSkip++;
                }
            }
        }


        //更新活动
        public void AddActSignin(MDele.MCallback _finish=null)
        {
            // Rebuilds the sign-in panel: one cell per entry in Dt.inst.dSignin.ts, laid out in a
            // six-column grid inside a clipping mask, with a sign button under the last row.
            mActCont = UtilG.Destory<RgContainer>(mActCont);
            mActCont = RgCreator.CreateContainer(mWinCont, "mActCont", 0, 0, 5);

            // Cells and the button are parented to this 690 x 400 mask, so they clip to it and
            // scroll with its parent view.
            RgContainer mask = UtilUI.CreateMask(mActCont, new Vector3(80, -50, 0), new Vector4(0, 0, 690, 400), 4, 0);
            RgTexture texBg1 = RgCreator.CreateTexture(mActCont, "internalNGUI/Textures/panel_0", "panel_0", 80, -27, 3, UIWidget.Pivot.Center);
            texBg1.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(53, 35, 53, 125));
            texBg1.SetWH(765, 510);
            RgSprite texBg2 = RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Base/Base", "panel_name_bg", 80, 210, 4, UIWidget.Pivot.Center, 0);

            RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Text/Text", "qiandaofuli_2", 80, 213, 5, UIWidget.Pivot.Center, 0);

            RgSprite texBg3 = RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Base/Base", "panel_bg_2", 80, -55, 4, UIWidget.Pivot.Center, 0);
            texBg3.SetStyle(UIBasicSprite.Type.Sliced);
            texBg3.SetWH(720, 410);
            RgSprite texFlag1 = RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Base/Base", "flag_130", 80 - 377, -55 - 184, 5, UIWidget.Pivot.Center, 0);
            RgSprite texFlag2 = RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Base/Base", "flag_130", 80 + 375.6f, -55 - 184, 5, UIWidget.Pivot.Center, 0);
            texFlag2.tf.localEulerAngles = new Vector3(0, 180, 0);
            //签到详情
            RDSignin tSigninInfo = Dt.inst.dSignin;

            // The two labels fill localized templates with the sign-in record's e and m fields.
            RgLabel tSigninNum1 = RgCreator.CreateText(mActCont, Lang.inst().Get(2, 667, tSigninInfo.e), 355, 170, 9, 20, UIWidget.Pivot.Center, 0, 0xfaecbbff);
            tSigninNum1.SetColor(0xffff00ff);
            tSigninNum1.SetShadow(Color.black, 1, 1);
            RgLabel tSigninNum2 = RgCreator.CreateText(mActCont, Lang.inst().Get(2, 668, tSigninInfo.m), 80, 170, 9, 26, UIWidget.Pivot.Center, 0, 0xfaecbbff);
            // When flag is above 0, tIsNextFlag starts true, so the loop never picks a new
            // mSignInData. The day chosen before the refresh is kept, which is how the day that
            // was just signed is recognised and animated.
            int tAwardItemCellNum = tSigninInfo.ts.Count;
            bool tIsNextFlag = false;
            if (tSigninInfo.flag > 0) {
                tIsNextFlag = true;
            }
            for (int i = 0; i < tAwardItemCellNum; i++)
            {
                // Grid position: column i % 6 and row i / 6, giving x = -285 + col * 115 and y =
                // 150 - row * 80. For example, i = 7 is column 1, row 1, so it sits at (-170, 70).
                RgContainer tAwardCont = RgCreator.CreateContainer(mask, "tAwardCont", -285 + (i % 6) * 115, 150 - (i / 6) * 80, 2);
                RgSprite tAwardItemCell = RgCreator.CreateSprite(tAwardCont, "internalNGUI/Atlas/Base/Base", "bg_93", 0, 0, 2, UIWidget.Pivot.Center, 0);
                tAwardItemCell.SetStyle(UIBasicSprite.Type.Sliced);
                tAwardItemCell.SetWH(120, 85);
                RgLabel tAwardCell = RgCreator.CreateText(tAwardCont, "" + (i + 1), -48, 18, 5, 20, UIWidget.Pivot.Left, 0, 0xfaecbbff);
                tAwardCell.FontStyle = FontStyle.Bold;
                tAwardCell.SetColor(0x796a5aff);

                // Drag scrolling is only turned on when there are more than 24 cells (four full
                // rows). Smaller sets fit in the mask.
                if (tAwardItemCellNum > 24)
                {
                    tAwardCont.SetDragScroll(mask.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);
                }

                RDSignin.Ts tAwardItem = tSigninInfo.ts[i];
                RgSprite tAwardItemCountIcon = null;
                RgLabel tAwardItemCount = null;
                // Each cell's reward type t is parsed again in every independent branch. Types 6,
                // 5 and 4 show the gold, gem and physical icons with the count from c. Types 1, 2
                // and 3 show other atlas icons with the count placed higher. Type 7 shows a unit
                // icon from the first comma field of c. Type 8 reads c as "id,count", and type 9
                // reads c as "kind,star,quality".
                if (Int32.Parse(tSigninInfo.ts[i].t) == 6)
                {
                    tAwardItemCountIcon = RgCreator.CreateSprite(tAwardCont, "internalNGUI/Atlas/Base/Base", "gold_icon", 8f, 0, 4, UIWidget.Pivot.Center, 0);
                    tAwardItemCount = RgCreator.CreateText(tAwardCont, "NGUI/Font/num", tSigninInfo.ts[i].c, 48, -24, 10, 18, UIWidget.Pivot.Right, 0, 0xfaecbbff);
                    tAwardItemCount.SetOutline(0x000000ff, 1f, 1f);
                    tAwardItemCount.FontStyle = FontStyle.Bold;
                    tAwardItemCountIcon.SetScale(0.8f);
                }
                // Gem reward. Unlike the gold and physical branches, the count label here keeps
                // the default font style.
                if (Int32.Parse(tSigninInfo.ts[i].t) == 5)
                {
                    tAwardItemCountIcon = RgCreator.CreateSprite(tAwardCont, "internalNGUI/Atlas/Base/Base", "gem_icon", 8f, 0, 4, UIWidget.Pivot.Center, 0);
                    tAwardItemCountIcon.SetScale(0.8f);
                    tAwardItemCount = RgCreator.CreateText(tAwardCont, "NGUI/Font/num", tSigninInfo.ts[i].c, 48, -24, 10, 18, UIWidget.Pivot.Right, 0, 0xfaecbbff);
                    tAwardItemCount.SetOutline(0x000000ff, 1f, 1f);
                }
                if (Int32.Parse(tSigninInfo.ts[i].t) == 4)
                {
                    tAwardItemCountIcon = RgCreator.CreateSprite(tAwardCont, "internalNGUI/Atlas/Base/Base", "physical_icon", 8f, 0, 4, UIWidget.Pivot.Center, 0);
                    tAwardItemCountIcon.SetScale(0.8f);
                    tAwardItemCount = RgCreator.CreateText(tAwardCont, "NGUI/Font/num", tSigninInfo.ts[i].c, 48, -24, 10, 18, UIWidget.Pivot.Right, 0, 0xfaecbbff);
                    tAwardItemCount.SetOutline(0x000000ff, 1f, 1f);
                    tAwardItemCount.FontStyle = FontStyle.Bold;
                }
                // The unit is looked up by kind id through RDUnit.GetBaseByKindId, and its icon is
                // scaled to 0.6.
                if (Int32.Parse(tSigninInfo.ts[i].t) == 7)
                {
                    string[] tStempUnitArr = tSigninInfo.ts[i].c.Split(',');
                    UtilIcon.GetUnitIconImage(RDUnit.GetBaseByKindId(Int32.Parse(tStempUnitArr[0])) , tAwardCont, 8f, 0, 2, 1f).SetScale(0.6f);
                }
                // Only the id is set on a temporary RDItem so UtilIcon can pick the icon; the
                // count label uses the second comma field directly.
                if (Int32.Parse(tSigninInfo.ts[i].t) == 8)
                {
                    string[] tStempItemArr = tSigninInfo.ts[i].c.Split(',');
                    RDItem tStempRDItem = new RDItem();
                    tStempRDItem.id = Int32.Parse(tStempItemArr[0]);
                    UtilIcon.GetItemIcon(tAwardCont, tStempRDItem, 8f, 0, 4, false, 0.6f, false);
                    tAwardItemCount = RgCreator.CreateText(tAwardCont, "NGUI/Font/num", tStempItemArr[1] + String.Empty, 48, -24, 10, 18, UIWidget.Pivot.Right, 0, 0xfaecbbff);
                    tAwardItemCount.SetOutline(0x000000ff, 1f, 1f);
                    tAwardItemCount.FontStyle = FontStyle.Bold;
                }
                //符文
                if (Int32.Parse(tSigninInfo.ts[i].t) == 9) {
                    string[] tStempItemArr = tSigninInfo.ts[i].c.Split(',');
                    if (tStempItemArr.Length < 3) {
                        return;
                    }
                    RDRune tStempRune = new RDRune();
                    tStempRune.kindId = Int32.Parse(tStempItemArr[0]);
                    tStempRune.star = Int32.Parse(tStempItemArr[1]);
                    tStempRune.quality = (RDRune.RuneQuality)Int32.Parse(tStempItemArr[2]);
                    RgContainer tStempRuneCont = UtilIcon.GetRuneItem1(tAwardCont, tStempRune, 8f, 0, 2, false);
                    tStempRuneCont.SetScale(0.6f);
                }


                if (Int32.Parse(tSigninInfo.ts[i].t) == 1)
                {
                    tAwardItemCountIcon = RgCreator.CreateSprite(tAwardCont, "internalNGUI/Atlas/Base/Base", "flag_21", 8f, 0, 16, UIWidget.Pivot.Center, 0f);
                    tAwardItemCount = RgCreator.CreateText(tAwardCont, "NGUI/Font/num", tSigninInfo.ts[i].c, 48, -2, 10, 18, UIWidget.Pivot.Right, 0, 0xfaecbbff);
                    tAwardItemCount.SetOutline(0x000000ff, 1f, 1f);
                    tAwardItemCount.FontStyle = FontStyle.Bold;
                }
                if (Int32.Parse(tSigninInfo.ts[i].t) == 2)
                {
                    tAwardItemCountIcon = RgCreator.CreateSprite(tAwardCont, "internalNGUI/Atlas/Base/Base", "pvp_icon", 8f, 0, 16, UIWidget.Pivot.Center, 0f);
                    tAwardItemCountIcon.SetWHScale(0.6f);
                    tAwardItemCount = RgCreator.CreateText(tAwardCont, "NGUI/Font/num", tSigninInfo.ts[i].c, 48, -2, 10, 18, UIWidget.Pivot.Right, 0, 0xfaecbbff);
                    tAwardItemCount.SetOutline(0x000000ff, 1f, 1f);
                    tAwardItemCount.FontStyle = FontStyle.Bold;
                }
                if (Int32.Parse(tSigninInfo.ts[i].t) == 3)
                {
                    tAwardItemCountIcon = RgCreator.CreateSprite(tAwardCont, "internalNGUI/Atlas/Base/Base", "start_icon", 8f, 0, 16, UIWidget.Pivot.Center, 0f);
                    tAwardItemCountIcon.SetWHScale(0.6f);
                    tAwardItemCount = RgCreator.CreateText(tAwardCont, "NGUI/Font/num", tSigninInfo.ts[i].c, 48, -2, 10, 18, UIWidget.Pivot.Right, 0, 0xfaecbbff);
                    tAwardItemCount.SetOutline(0x000000ff, 1f, 1f);
                    tAwardItemCount.FontStyle = FontStyle.Bold;
                }

                // f == 1 marks a day already signed, which gets a stamp sprite. A day that is not
                // signed only matters as the first such day, and only when flag is 0.
                if (Int32.Parse(tSigninInfo.ts[i].f) == 1)
                {
                    if (mSignInData != null)
                    {
                        // When this signed day is the one stored in mSignInData, the stamp starts
                        // at scale 2 and tweens once down to 1. The tween's one-shot onFinished
                        // calls _finish, so the caller learns when the animation ends.
                        if (mSignInData.i.Equals(tAwardItem.i))
                        {//现在圈出来的是现在签到的那天
                            RgSprite texAwardTag1 = RgCreator.CreateSprite(tAwardCont, "internalNGUI/Atlas/Base/Base", "flag_74", 22, 10, 16, UIWidget.Pivot.Center, 0);
                            texAwardTag1.SetScale(2f);
                            TweenScale tTween = texAwardTag1.SetTweenTowardScale(1, 1, UITweener.Style.Once);
                            RgView.SetTweenMethod(tTween, UITweener.Method.EaseIn);
                            EventDelegate.Add(tTween.onFinished, () =>
                            {
                                if (_finish != null)
                                {
                                    _finish();
                                }
                            }, true);
                        }
                        else //今天之前的（领取过的）
                        {
                            RgSprite texAwardTag2 = RgCreator.CreateSprite(tAwardCont, "internalNGUI/Atlas/Base/Base", "flag_74", 22, 10, 16, UIWidget.Pivot.Center, 0);
                        }
                    }
                    else
                    {    //今天之前的（领取过的）
                        RgSprite texAwardTag3 = RgCreator.CreateSprite(tAwardCont, "internalNGUI/Atlas/Base/Base", "flag_74", 22, 10, 16, UIWidget.Pivot.Center, 0);
                    }
                } else if (!tIsNextFlag) {
                    mSignInData = tSigninInfo.ts[i];
                    tIsNextFlag = true;
                }
            }

            // The button is placed under the last row. Rows = ceil(count / 6), and y = 145 - rows
            // * 80. For example, 30 cells give 5 rows and y = -255. 25 cells also give 5 rows,
            // because the remainder adds one. The button container then adds 9.5.
            float tListPosY = 0;
            if (tAwardItemCellNum % 6 == 0)
            {
                tListPosY = 40 + 105 - (tAwardItemCellNum / 6) * 80;
            }
            else
            {
                tListPosY = 40 + 105 - ((tAwardItemCellNum / 6) + 1) * 80;
            }

            RgContainer tBtnCont = RgCreator.CreateContainer(mask, "tBtnCont", 0, tListPosY + 9.5f, 5);
            RgSprite tBtnBg = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Base/Base", "bg_5", 0, 0, 1, UIWidget.Pivot.Center, 0);
            tBtnBg.SetStyle(UIBasicSprite.Type.Sliced);
            tBtnBg.SetWH(220, 66);
            RgSprite tBtnName = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Text/Text", "qiandao", 0, 0, 2, UIWidget.Pivot.Center, 0);
            UIEventListener tBtnLis = tBtnBg.GetEventLis(true, true);
            // Sends sign-in key o8 with the id of the day chosen above.
            tBtnLis.onClick += (GameObject _obj) =>
            {
                RgNetwork.SendHttp(mRt, "action", "&key=o8&a=" + mSignInData.i);
            };
            // When flag is above 0, a tinted copy of the button with a collider is laid over it at
            // depth 5, above the button's own sprites.
            if (tSigninInfo.flag > 0) {
                RgSprite gray1 = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Base/Base", "bg_5", 0, 0, 5, UIWidget.Pivot.Center, 0);
                gray1.SetColor(0x00000060);
                BoxCollider boxC1 = gray1.GetCollider();
                gray1.SetStyle(UIBasicSprite.Type.Sliced);
                gray1.SetWH(220, 66);
            }
        }

        /// <summary>
        /// Turns the reward of the day that was just signed into a list for the reward popup. Plain
        /// types map to fixed item ids: 6 to 1002, 5 to 1003, 4 to 1001 and 1 to 1005, while 2 and
        /// 3 both map to 1004, with the count from c. Type 7 becomes a unit from the first field of
        /// c, and type 8 becomes an item from "id,count". Any other type adds nothing, and then no
        /// popup is shown.
        /// </summary>
        public void SigninSuccess() {
            if (mSignInData == null) { return; }
            List<object> tData = new List<object>();
            if (Int32.Parse(mSignInData.t) == 6)
            {
                RDItem tRDItem = new RDItem();
                tRDItem.id = 1002;
                tRDItem.count = Int32.Parse(mSignInData.c);
                tData.Add(tRDItem);
            }else if (Int32.Parse(mSignInData.t) == 5)
            {
                RDItem tRDItem = new RDItem();
                tRDItem.id =  1003;
                tRDItem.count = Int32.Parse(mSignInData.c);
                tData.Add(tRDItem);
            }else if (Int32.Parse(mSignInData.t) == 4)
            {
                RDItem tRDItem = new RDItem();
                tRDItem.id = 1001;
                tRDItem.count = Int32.Parse(mSignInData.c);
                tData.Add(tRDItem);
            }else if (Int32.Parse(mSignInData.t) == 7)
            {
                RDUnit tRDUnit = new RDUnit();
                tRDUnit.kindId = Int32.Parse(mSignInData.c.Split(',')[0]);
                tData.Add(tRDUnit);
            }
            else if (Int32.Parse(mSignInData.t) == 8)
            {
                RDItem tRDItem = new RDItem();
                tRDItem.id = Int32.Parse(mSignInData.c.Split(',')[0]);
                tRDItem.count = Int32.Parse(mSignInData.c.Split(',')[1]);
                tData.Add(tRDItem);
            }else if (Int32.Parse(mSignInData.t) == 1)
            {
                RDItem tRDItem = new RDItem();
                tRDItem.id = 1005;
                tRDItem.count = Int32.Parse(mSignInData.c);
                tData.Add(tRDItem);
            }else if (Int32.Parse(mSignInData.t) == 2)
            {
                RDItem tRDItem = new RDItem();
                tRDItem.id = 1004;
                tRDItem.count = Int32.Parse(mSignInData.c);
                tData.Add(tRDItem);
            }else if (Int32.Parse(mSignInData.t) == 3)
            {
                RDItem tRDItem = new RDItem();
                tRDItem.id = 1004;
                tRDItem.count = Int32.Parse(mSignInData.c);
                tData.Add(tRDItem);
            }

            // tData is always a new list, so the real test is whether any reward was added.
            if (tData != null && tData.Count > 0)
            {
                UWinTool.GetSpeacialAward(SpeacialAward.NewItem, tData, mWinCont, null, 0, 0, 20, 0);
            
            }
        }

        //神秘召唤
        public void AddActAwardTimed() {
            // Rebuilds the timed-reward panel. The chest model is created and placed before the
            // data check, so it shows even when Dt.inst.dTiming is missing.
            mActCont = UtilG.Destory<RgContainer>(mActCont);
            mActCont = RgCreator.CreateContainer(mWinCont, "mActCont", 0, 0, 0);
            
            RgTexture texBg1 = RgCreator.CreateTexture(mActCont, "internalNGUI/Textures/activity_summonbox_bg_1", "activity_summonbox_bg_1", 0, 0, 2, UIWidget.Pivot.Center);
            RgTexture tTexGold = RgCreator.CreateTexture(mActCont, "internalNGUI/Textures/activity_summonbox_bg_2", "activity_summonbox_bg_2", -140, 150, 3, UIWidget.Pivot.Center);
            tTexGold.SetScale(0.8f);
            // The prefab is loaded from Resources and instantiated. It is moved to the UI layer so
            // the UI camera renders it, and parented to mActCont so it is placed and scaled with
            // the panel.
            mGoBox = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Model/baoxiang/baoxiang", typeof(GameObject)));
            UtilG.SetTreeLayer(mGoBox.transform, "Layer_UI");
            mGoBox.transform.parent = mActCont.tf;
            mGoBox.transform.localPosition = new Vector3(31f, -134f, -234f);
            mGoBox.transform.localEulerAngles = new Vector3(21, -147, 12);
            mGoBox.transform.localScale = new Vector3(150, 150, 150);
            Animator tPlay = mGoBox.GetComponent<Animator>();

            if (Dt.inst.dTiming == null) { return; }
            DNetTiming tData = Dt.inst.dTiming;
            // A positive rtime means the reward is still locked. A countdown label is placed just
            // right of the header label, using its X plus its Width plus 5.
            if (tData.rtime > 0)
            {
                RgLabel tLabelHead = RgCreator.CreateText(mActCont, Lang.inst().Get(2, 669), -118, -213, 9, 26, UIWidget.Pivot.Left, 0, 0xfaecbbff);
                tLabelHead.SetOutline(0x412612ff, 1, 1);
                RgLabel tLabelTime = RgCreator.CreateText(mActCont, "NGUI/Font/num", String.Empty, tLabelHead.X + tLabelHead.Width + 5, -213, 9, 26, UIWidget.Pivot.Left, 0, 0xfaecbbff);
                tLabelTime.SetOutline(0x412612ff, 1, 1);
                // When the countdown ends, the timing data is requested again, so the panel can be
                // rebuilt in its claimable state.
                UtilUI.CountDown(mActCont, tData.rtime, tLabelTime, () =>
                {
                    UtilG.Log("倒计时结束，可以拿奖励了！");
                    RgNetwork.SendHttp(mRt, "timing", String.Empty, 9);
                }, true);
            }
            else
            {
                RgSprite tBg = RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Base/Base", "bg_3", 30, -230, 3, UIWidget.Pivot.Center, 0);
                tBg.SetStyle(UIBasicSprite.Type.Sliced);
                tBg.SetWH(250, 66);
                RgSprite tBtnName = RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Text/Text", "shouqu", 30, -230, 4, UIWidget.Pivot.Center, 0);
                UIEventListener tTimingLis = tBg.GetEventLis(true, true);
                // The claim click plays the chest's "Open" animation state and sends claim key o3
                // in the same handler.
                tTimingLis.onClick += (GameObject _go) =>
                {
                    UtilG.Log("领取甚至召唤奖励！");
                    tPlay.Play("Open");
                    RgNetwork.SendHttp(mRt, "action", "&key=o3", 9);
                };
            }
        }
        //冲级奖励
        public void AddActAwardLevelUp()
        {
            // Rebuilds the level-up list. Without Dt.inst.dLevelup the panel stays empty after
            // mActCont is replaced.
            mActCont = UtilG.Destory<RgContainer>(mActCont);
            mActCont = RgCreator.CreateContainer(mWinCont, "mActCont", 0, 0, 0);
            if (Dt.inst.dLevelup == null) { return; }
            DNetLevelup tData = Dt.inst.dLevelup;
            RgTexture tTexBg = RgCreator.CreateTexture(mActCont, "internalNGUI/Textures/activity_uplevel_bg", "activity_uplevel_bg", 80, 256, 1, UIWidget.Pivot.Center);
            RgTexture tTexBg2 = RgCreator.CreateTexture(mActCont, "internalNGUI/Textures/panel_57", "panel_57", 0, -257, 2, UIWidget.Pivot.Center);
            tTexBg2.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(6,0,6,0));
            tTexBg2.SetWH(1500,800);

            int tShowItemIndex = 0;
            for (int i = 0; i < tData.ts.Count; i++)
            {
                DNetLevelup.Ts tSingleInfo = tData.ts[i];
                if (tSingleInfo.f == 1)
                {
                    tShowItemIndex = i;
                    break;
                }
                else if (tSingleInfo.f == 0) {
                    tShowItemIndex = UnityEngine.Mathf.Max(0, i - 1);
                    break;
                }
            }


            // The first build uses the default mask position. Later builds restore the values
            // captured by the last claim click.
            if (mMaskY == float.MaxValue)
            {
                mMaskY = -75;
            }
            if (mMaskOffsetY == float.MaxValue)
            {
                mMaskOffsetY = 0;
            }
            // The stored Y and clip offset are passed to the mask, so the scroll view is restored
            // rather than reset.
            RgContainer tMask = UtilUI.CreateMask(mActCont, new Vector3(80, mMaskY, 0), new Vector4(0, 0, 790, 400), 4, 0, false, new Vector2(0, mMaskOffsetY));
            for (int i = 0; i < tData.ts.Count; i++)
            {
                DNetLevelup.Ts tSingleData = tData.ts[i];
                // Rows are 170 apart, starting at y = 116. For example, row 2 sits at 116 - 340 =
                // -224.
                RgContainer tCont = RgCreator.CreateContainer(tMask, "tContentCont", 0, 116 - i * 170, 5);
                RgSprite texBg = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_bg_7", 0, 0, 0, UIWidget.Pivot.Center, 0);
                texBg.SetStyle(UIBasicSprite.Type.Sliced);
                texBg.SetWH(760, 175);
                texBg.SetDragScroll(tMask.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);

                RgSprite tLeftFlag = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "flag_130", 380.3f, -44.4f, 2, UIWidget.Pivot.Center, 0);
                tLeftFlag.tf.localEulerAngles = new Vector3(0, 180, 0);
                RgSprite texBar = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_bar_2", 0, 25, 3, UIWidget.Pivot.Center, 0);
                texBar.tf.localEulerAngles = new Vector3(0, 0, 90);
                texBar.SetStyle(UIBasicSprite.Type.Sliced);
                texBar.SetWH(3, 744);
                RgLabel tLevel = RgCreator.CreateText(tCont, "Lv." + tSingleData.l, -350, 44, 3, 25, UIWidget.Pivot.Left, 0, 0xfaecbbff);
                tLevel.SetColor(Color.yellow);
                RgContainer tBtnCont = RgCreator.CreateContainer(tCont, "tBtnCont", 265, -25, 0);
                RgSprite tBtnBg = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Base/Base", "bg_3", 0, 0, 2, UIWidget.Pivot.Center, 0); 
                // Row state f: 0 means not reached (greyed button with an overlay collider), 1
                // means claimable, and 2 means claimed (button hidden, claimed text shown).
                if (tSingleData.f == 0)
                {//没达到条件，置灰button
                    RgSprite tBtnOk = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Text/Text", "lingqu_1", 0, 0, 4, UIWidget.Pivot.Center, 0);
                    RgSprite grayBtn = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Base/Base", "bg_3", 0, 0, 5, UIWidget.Pivot.Center, 0);
                    grayBtn.SetColor(0x00000060);
                    BoxCollider boxC1 = grayBtn.GetCollider();
                }
                else if (tSingleData.f == 1)
                {//能领取奖励
                    RgSprite tBtnBgPress = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Base/Base", "btn_3", 0, 0, 3, UIWidget.Pivot.Center, 0);
                    tBtnBgPress.active = false;
                    RgSprite tBtnOk = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Text/Text", "lingqu_1", 0, 0, 4, UIWidget.Pivot.Center, 0);
                    UIEventListener tBtnLis = tBtnBg.GetEventLis(false, false);
                    // The pressed sprite is shown only while the button is held down.
                    tBtnLis.onPress += (GameObject _obj, bool _press) =>
                    {
                        tBtnBgPress.active = _press;
                    };
                    tBtnLis.onClick += (GameObject _obj) =>
                    {
                        // The scroll state is captured before the request, so the rebuild after
                        // the claim reopens at this spot. Claim key o4 uses the row's i.
                        mMaskY = tMask.parent.Y;
                        if (tMask.parent.uiPanel != null)
                        {
                            mMaskOffsetY = tMask.parent.uiPanel.clipOffset.y;
                        }
                        RgNetwork.SendHttp(mRt, "action", "&key=o4&a=" + tSingleData.i, 9);
                    };
                }
                else if (tSingleData.f == 2) {
                    //已经领取
                    tBtnBg.active = false;
                    RgSprite texOkTag = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Text/Text", "yilingqu", 0, 0, 4, UIWidget.Pivot.Center, 0);
                }
                if (!String.IsNullOrEmpty(tSingleData.id))
                {
                    // Row rewards come as "id,count" pairs separated by ';'. They are drawn in a
                    // horizontal 540 x 100 mask inside the row.
                    string[] tItemsList = tSingleData.id.Split(';');
                    if (tItemsList.Length >= 1)
                    {
                        int tSkipNum = 0;
                        //物品列表
                        RgContainer tContMask = UtilUI.CreateMask(tCont, new Vector3(-90, -26, 0), new Vector4(0, 0, 540, 100), 5, 0);
                        RgSprite texItemListBg = RgCreator.CreateSprite(tContMask, "internalNGUI/Atlas/Base/Base", "bg_white", -265, 0, 10, UIWidget.Pivot.Left, 0);
                        texItemListBg.SetColor(0x00000001);
                        // The transparent backing strip sets the drag area: 90 per item, but at
                        // least 540. For example, 8 items give 720 and 3 items give 540.
                        int tWidth = tItemsList.Length * 90;
                        if (tWidth < 540) {
                            tWidth = 540;
                        }
                        texItemListBg.SetWH(tWidth, 100);

                        // Horizontal drag is turned on only for more than six items, since six fit
                        // in the 540-wide mask.
                        if (tItemsList.Length > 6)
                        {
                            texItemListBg.SetDragScroll(tContMask.parent.tf, UIScrollView.Movement.Horizontal, 100, UIScrollView.DragEffect.MomentumAndSpring);
                        }

                        for (int j = 0; j < tItemsList.Length; j++)
                        {
                            string[] tItemCellInfo = tItemsList[j].Split(',');

                            // Entries without a comma are skipped. tSkipNum counts only drawn
                            // icons, so they pack at x = -220 + 88 * k with no gaps.
                            if (tItemCellInfo.Length > 1)
                            {
                                int tId = UtilG.ConvertToInt32(tItemCellInfo[0]);
                                int tNum = UtilG.ConvertToInt32(tItemCellInfo[1]);
                                ItemIcon(tContMask, tId, tNum, -220 + 88 * tSkipNum, 0, 5);
                                tSkipNum++;
                            }
                        }
                    }
                }
            }
        }
        //显示物品
        private void ItemIcon(RgContainer _parent, int _id, int _num, float _x, float _y, int _depth, bool _name=false,bool _frame=true)
        {
            // Draws one reward icon, choosing by id range: 1000 to 9999 currencies, 10000 to 89999
            // consumables, 90000 to 99999 runes, 100000 to 999999 units. Any other id only logs a
            // warning and leaves the container empty. _frame switches between a framed cell with
            // the count below and a smaller icon with "x" and the count to its right. _name only
            // affects runes.
            RgContainer tCont = RgCreator.CreateContainer(_parent, "tCont", _x, _y, _depth);
   
            if (_id >= 1000 && _id <= 9999)
            {
                string tIconName = String.Empty;
                // Only ids 1001 to 1005 get an icon name. Other ids in this range keep an empty
                // sprite name.
                switch (_id)
                {
                    case 1001:
                        tIconName = "physical_icon";
                        break;
                    case 1002:
                        tIconName = "gold_icon";
                        break;
                    case 1003:
                        tIconName = "gem_icon";
                        break;
                    case 1004:
                        tIconName = "pvp_icon";
                        break;
                    case 1005:
                        tIconName = "flag_21";
                        break;
                }
            if (_frame)
            {
                    RgSprite tIconBottomFrame = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "head_frame", 0, 0, 1, UIWidget.Pivot.Center, 0);
                    RgSprite tIcon = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", tIconName, 0, 0, 2, UIWidget.Pivot.Center, 0);
                    tIcon.SetScale(0.8f);
                    RgLabel tCount = RgCreator.CreateText(tCont, "NGUI/Font/num", String.Empty + _num, 0, -25, 3, 18, UIWidget.Pivot.Center, 0, 0xfaecbbff);
                }
                else
                {
                    RgSprite tIcon = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", tIconName, 0, 0, 2, UIWidget.Pivot.Center, 0);
                    tIcon.SetScale(0.6f);
                    RgLabel tCount = RgCreator.CreateText(tCont, "NGUI/Font/num", "x" + _num, 30, -5, 3, 20, UIWidget.Pivot.Left, 0, 0xfaecbbff);
            }
            }
            else if (_id >= 10000 && _id <= 89999)
            {//消耗品
                if (_frame)
            {
                    RgSprite tIconBottomFrame = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "head_frame", 0, 0, 1, UIWidget.Pivot.Center, 0);
                    // Framed consumables use the icon_award_ sprite, and frameless ones use
                    // icon_shop_, both followed by the id.
                    RgSprite tIcon = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/IconItem/IconItem", "icon_award_" + _id, 0, 0, 2, UIWidget.Pivot.Center, 0);
                    tIcon.SetScale(0.9f);
                    RgLabel tCount = RgCreator.CreateText(tCont, "NGUI/Font/num", "x" + _num, 35, -25, 3, 22, UIWidget.Pivot.Right, 0, 0xfaecbbff);
                }
                else {
                    RgSprite tIcon = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/IconItem/IconItem", "icon_shop_" + _id, 0, 0, 2, UIWidget.Pivot.Center, 0);
                    tIcon.SetScale(0.7f);
                    RgLabel tCount = RgCreator.CreateText(tCont, "NGUI/Font/num", "x" + _num, 30, -5, 3, 20, UIWidget.Pivot.Left, 0, 0xfaecbbff);
            }
            }
            else if (_id >= 90000 && _id <= 99999)
            {
                RDRune tRune = new RDRune();
                // A rune id packs its fields in decimal. The last two digits are the index and the
                // two above them are the set. For example, 91507 gives index 7 and set 15. The
                // count argument is used as the rune's quality, not as a quantity.
                tRune.runeIdx = (RDRune.RuneIdx)(_id % 100);
                tRune.runeSet = (RDRune.RuneSet)((_id / 100) % 100);
                tRune.quality = (RDRune.RuneQuality)(_num);
                if (_frame)
                {
                    RgContainer tIconFatherCont = UtilIcon.GetRuneItem2(tCont, tRune, 0, 0, 1);
                    if (_name)
                    {
                        RgLabel tRuneNameLabel = RgCreator.CreateText(tIconFatherCont, UtilText.RuneName(tRune, true), 0, -60, 5, 15, UIWidget.Pivot.Center, 0, 0xfaecbbff);
                    }
                }
                else {
                    RgContainer tIconFatherCont = UtilIcon.GetRuneItem1(tCont, tRune, 0, 0, 1);
                    if (_name)
                    {
                        RgLabel tRuneNameLabel = RgCreator.CreateText(tIconFatherCont, UtilText.RuneName(tRune, true), 0, -60, 5, 15, UIWidget.Pivot.Center, 0, 0xfaecbbff);
                    }
            }
            }
            else if (_id >= 100000 && _id <= 999999)
            {
                // The unit comes from the six-digit kind id. With a frame it uses UtilIcon's unit
                // icon; without one it draws the head sprite at 79 x 79.
                RDUnit tUnit = RDUnit.GetBaseByKindId(_id);
                if (_frame)
                {
                    UtilIcon.GetUnitIcon(tUnit, tCont, 0, 0, 1);
                }
                else {
                    KeyValuePair<string, string> iconInfo = UtilItem.GetUnitIconInfo(tUnit);
                RgSprite texHead = RgCreator.CreateSprite(tCont, iconInfo.Value, iconInfo.Key, 0, 0, 3, UIWidget.Pivot.Center, 0);
                    texHead.SetWH(79, 79);
                }
            }
            else
            {
                UtilG.LogWarning("物品id错误！！");
            }
        }
        //领取冲级奖励
        private void GetLevelupAward(GameObject _obj)
        {
            // The listener parameter is a 1-based row index, hence ts[tClickIndex - 1].
            // mReceiveItemList is cleared and refilled from that row's reward string using the
            // same id ranges as ItemIcon, and then claim key o4 is sent with the same index.
            int tClickIndex = (int)RgView.GetListener(_obj).parameter;
            mReceiveItemList.Clear();

            string[] tItemsList = Dt.inst.dLevelup.ts[tClickIndex - 1].id.Split(';');
            if (tItemsList.Length >= 1)
            {
                int tSkipNum = 0;
                for (int j = 0; j < tItemsList.Length; j++)
                {
                    string[] tItemCellInfo = tItemsList[j].Split(',');
                    if (tItemCellInfo.Length > 1)
                    {
                        int tId = UtilG.ConvertToInt32(tItemCellInfo[0]);
                        int tNum = UtilG.ConvertToInt32(tItemCellInfo[1]);

                        if (tId >= 1000 && tId <= 9999)
                        {
                            RDItem tItem = new RDItem();
                            tItem.id = tId;
                            tItem.count = tNum;
                            mReceiveItemList.Add(tItem);
                        }
                        else if (tId >= 10000 && tId <= 89999)
                        {//消耗品
                            RDItem tItem = new RDItem();
                            tItem.id = tId;
                            tItem.count = tNum;
                            mReceiveItemList.Add(tItem);
                        }
                        else if (tId >= 90000 && tId <= 99999)
                        {
                            RDRune tRune = new RDRune();
                            tRune.runeIdx = (RDRune.RuneIdx)(tId % 100);
                            tRune.runeSet = (RDRune.RuneSet)((tId / 100) % 100);
                            tRune.quality = (RDRune.RuneQuality)(tNum);
                            mReceiveItemList.Add(tRune);
                        }
                        else if (tId >= 100000 && tId <= 999999)
                        {
                            RDUnit tUnit = RDUnit.GetBaseByKindId(tId);
                            mReceiveItemList.Add(tUnit);
                        }
                        else
                        {
                            UtilG.LogWarning("物品id错误！！");
                        }
                        tSkipNum++;
                    }
                }
            }

            RgNetwork.SendHttp(mRt, "action", "&key=o4&a=" + tClickIndex, 9);
        }

        //领取分享奖励
        public void ReceiveShareAward()
        {
            // Closes any open share popup and shows the mail view with mReceiveItemList. Closing
            // that view also removes the activity window.
            mShareWin = UtilG.Destory<RgContainer>(mShareWin);
            UtilUI.CreateLookMail(this, mReceiveItemList, 0, 0, () =>
            {
                mRt.RemoveWinActivity();
            });
        }

        public void GetAwardOkGoMail() {
            if (mReceiveItemList != null && mReceiveItemList.Count > 0)
            {
                // Shows the reward popup for mReceiveItemList on the frame container.
                UWinTool.GetSpeacialAward(SpeacialAward.NewItem, mReceiveItemList, mWinCont, null, 0, 0, 0, -800);
            }
            else {
                UWinTool.GetSpeacialAward(SpeacialAward.NewItem, mReceiveItemList, mWinCont, null, 0, 0, 0, -800);
            }
        }

        //关闭窗口
        public override void CloseWin(GameObject _go)
        {
            // The base close runs first. Then the cached sign-in data is cleared, the window is
            // removed, the controller refreshes its initial state and background, and mActIndex
            // returns to 1.
            base.CloseWin(_go);
            Dt.inst.dSignin = null;
            mRt.RemoveWinActivity();
            mRt.UpdateInitial(false);
            mRt.RemoveUBg();
            mActIndex = 1;
        }

        //兑换码兑换
        public void AddActCDKEY() {
            // Rebuilds the redeem-code panel: an input field over a framed box and a confirm
            // button. It needs no server data.
            mActCont = UtilG.Destory<RgContainer>(mActCont);
            mActCont = RgCreator.CreateContainer(mWinCont, "mActCont", 0, 0, 0);
            RgTexture tTexBg = RgCreator.CreateTexture(mActCont, "internalNGUI/Textures/activity_duihuan_bg", "activity_duihuan_bg", 80, 180, 2, UIWidget.Pivot.Center);
            RgTexture tTexBlueBg = RgCreator.CreateTexture(mActCont, "internalNGUI/Textures/panel_0", "panel_0", 80, -77, 3, UIWidget.Pivot.Center);
            tTexBlueBg.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(53,35,53,125));
            tTexBlueBg.SetWH(765, 390);
            RgSprite tTexInBg = RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Base/Base", "panel_bg_2", 80, -85, 4, UIWidget.Pivot.Center, 0);
            tTexInBg.SetStyle(UIBasicSprite.Type.Sliced);
            tTexInBg.SetWH(720, 330);
            RgSprite tTexInBg2 = RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Base/Base", "bg_93", 80, -85, 4, UIWidget.Pivot.Center, 0);
            tTexInBg2.SetStyle(UIBasicSprite.Type.Sliced);
            tTexInBg2.SetWH(700, 310);

            RgSprite tFlag1 = RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Base/Base", "flag_130", -300, -245, 4, UIWidget.Pivot.Center, 0);
            RgSprite tFlag2 = RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Base/Base", "flag_130", 455, -245, 4, UIWidget.Pivot.Center, 0);
            tFlag2.tf.localEulerAngles = new Vector3(0, 180, 0);

            RgSprite tInputBg = RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Base/Base", "panel_box_3", 80, -46, 7, UIWidget.Pivot.Center, 0);
            tInputBg.SetStyle(UIBasicSprite.Type.Sliced);
            tInputBg.SetWH(580, 66);
            RgLabel tLabel = RgCreator.CreateText(mActCont, Lang.inst().Get(2, 670), 80, 25, 7, 25, UIWidget.Pivot.Center, 0, 0xfaecbbff);
            // The input's touch area is set to the size of its background box, so tapping anywhere
            // on the box focuses it. It is limited to one line and shows the localized placeholder
            // while empty.
            RgInput mInput = RgCreator.CreateInput(mActCont, String.Empty, 80, -46, 9, 25, 25, UIWidget.Pivot.Center);
            mInput.SetDefalutInput(Lang.inst().Get(2, 671));
            mInput.SetColor(0xceb889ff);
            mInput.SetHotRect(tInputBg.Width, tInputBg.Height);
            mInput.SetMaxLines(1);

            RgSprite texBtnBg = RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Base/Base", "bg_3", 80, -173, 7, UIWidget.Pivot.Center, 0);
            RgSprite texBtn = RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Text/Text", "queren", 80, -173, 8, UIWidget.Pivot.Center, 0);
            UIEventListener tBtnLis = texBtnBg.GetEventLis(true, true);
            tBtnLis.onClick += (GameObject _go) =>
            {
                UtilG.Log("领取兑换码奖励！");
                String tInputContent = mInput.Value;

                if (!String.IsNullOrEmpty(tInputContent))
                {
                    // The code is URL-escaped before it is appended as parameter b of request key
                    // h6, so spaces or '&' in it cannot break the query string.
                    RgNetwork.SendHttp(mRt, "action", "&key=h6&b=" + UnityEngine.WWW.EscapeURL(tInputContent));
                }
                else {
                    // Empty input sends nothing; the placeholder text is shown as a prompt
                    // instead.
                    UWinTool.ShowTextPrompt(mRt, Lang.inst().Get(2, 671), 10);
                }
            };
        }
        //成长基金
        private void AddFund() {
            // Rebuilds the growth fund panel from Dt.inst.dActivityGrowth: a buy button gated by
            // VIP level and gem balance, and a list of level rows that can be claimed once the
            // fund is bought.
            mActCont = UtilG.Destory<RgContainer>(mActCont);
            mActCont = RgCreator.CreateContainer(mWinCont, "mActCont", 0, 0, 0);
            DNetActivityGrowth tData = Dt.inst.dActivityGrowth;
            RgTexture tTexBg1 = RgCreator.CreateTexture(mActCont, "internalNGUI/Textures/activity_fund_bg", "activity_fund_bg", 0, 250.2f, 1, UIWidget.Pivot.Center);
            RgTexture tTexBg2 = RgCreator.CreateTexture(mActCont, "internalNGUI/Textures/panel_57", "panel_57", 0, -310, 2, UIWidget.Pivot.Center);
            tTexBg2.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(6, 0, 6, 0));
            tTexBg2.SetWH(1500, 800);

            RgLabel tLabelBgHead = RgCreator.CreateText(mActCont, Lang.inst().Get(2, 675), -220, 219.2f, 8, 25, UIWidget.Pivot.Center, 0, 0xfaecbbff);
            tLabelBgHead.SetColor(Color.white);
            tLabelBgHead.tf.localEulerAngles = new Vector3(0, 0, 30);
            tLabelBgHead.SetShadow(Color.black, 1, 1);
            // The description fills its template with the fund's goldcost and goldsum. The VIP
            // label beside it shows the required vip next to the player's dCub.v.
            RgLabel tLabelNeedGem = RgCreator.CreateText(mActCont, Lang.inst().Get(2, 676, tData.goldcost + String.Empty, tData.goldsum + String.Empty), 0, 132, 8, 22, UIWidget.Pivot.Top, 0, 0xfaecbbff);
            tLabelNeedGem.SetColor(Color.white);
            tLabelNeedGem.SpacingX = 1;
            tLabelNeedGem.CancelOutline();
            RgLabel tLabelVipDes = RgCreator.CreateText(mActCont, Lang.inst().Get(2, 677, tData.vip + String.Empty, Dt.inst.dCub.v + String.Empty), 320, 205, 8, 22, UIWidget.Pivot.Top, 0, 0xfaecbbff);
            tLabelVipDes.SpacingY = 2;
            tLabelVipDes.SetColor(0xefe8daff);
            RgSprite texBgBlock = RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Base/Base", "bg_white", 320, 181.6f, 7, UIWidget.Pivot.Center, 0);
            texBgBlock.SetColor(Color.black);
            texBgBlock.SetStyle(UIBasicSprite.Type.Sliced);
            texBgBlock.SetWH(213, 58);

            RgContainer tContGoCharge = RgCreator.CreateContainer(mActCont, "tBtnCont", 320, 115, 0);
            RgSprite tBtnBg = RgCreator.CreateSprite(tContGoCharge, "internalNGUI/Atlas/Base/Base", "bg_3", 0, 0, 6, UIWidget.Pivot.Center, 0);
            tBtnBg.SetStyle(UIBasicSprite.Type.Sliced);
            tBtnBg.SetWH(210, 66);

            RgSprite tBtnFlag1 = RgCreator.CreateSprite(tContGoCharge, "internalNGUI/Atlas/Base/Base", "flag_130", -105.8f, 0, 9, UIWidget.Pivot.Center, 0);
            RgSprite tBtnFlag2 = RgCreator.CreateSprite(tContGoCharge, "internalNGUI/Atlas/Base/Base", "flag_130", 107.7f, 0, 9, UIWidget.Pivot.Center, 0);
            tBtnFlag2.tf.localEulerAngles = new Vector3(0, 180, 0);

            // flag == 0 means the fund is not bought yet. Any other value shows the bought state
            // with a tinted overlay.
            if (tData.flag == 0)
            {
                // The buy button only gets a listener when the player's VIP level meets tData.vip.
                // Below that level it shows the same text under a tinted overlay with no handler.
                if (Dt.inst.dCub.v >= tData.vip)
                {
                    RgSprite texBtnInit = RgCreator.CreateSprite(tContGoCharge, "internalNGUI/Atlas/Text/Text", "lijigoumai", 0, 0, 7, UIWidget.Pivot.Center, 0);
                    tBtnBg.GetEventLis(false, false).onClick += (GameObject _obj) =>
                    {
                        // With enough gems (dCub.g at least goldcost), a sale confirmation is
                        // shown, and confirming sends buy key o10. Otherwise an alert is shown
                        // whose confirm leaves this window for the first-pay window.
                        if (Dt.inst.dCub.g >= tData.goldcost)
                        {
                            UWinTool.SaleSurePanel(mActCont, tData.goldcost, Cf.ItemKindEnum.Gem, 2, 10, () =>
                            {
                                RgNetwork.SendHttp(mRt, "action", "&key=o10", 1);
                            });
                        }
                        else {
                            UWinTool.ShowSubmitAlert(mActCont, Lang.inst().Get(2, 103), 10, () =>
                            {
                                mRt.RemoveInitial();
                                mRt.UpdateUBg();
                                mRt.UpdateWinFirstPay();
                                mRt.RemoveWinActivity();
                            }, null, 5, false, true);
                        }
                    };
                }
                else {
                    RgSprite texBtnInit = RgCreator.CreateSprite(tContGoCharge, "internalNGUI/Atlas/Text/Text", "lijigoumai", 0, 0, 7, UIWidget.Pivot.Center, 0);
                    RgSprite tCancelBtnBg1 = RgCreator.CreateSprite(tContGoCharge, "internalNGUI/Atlas/Base/Base", "bg_3", 0, 0, 8, UIWidget.Pivot.Center, 0);
                    tCancelBtnBg1.SetStyle(UIBasicSprite.Type.Sliced);
                    tCancelBtnBg1.SetColor(0x00000060);
                    tCancelBtnBg1.SetWH(210, 66);
                }
            }
            else
            {
                RgSprite texOkBtnInit = RgCreator.CreateSprite(tContGoCharge, "internalNGUI/Atlas/Text/Text", "yigoumai", 0, 0, 7, UIWidget.Pivot.Center, 0);
                RgSprite tCancelBtnBg = RgCreator.CreateSprite(tContGoCharge, "internalNGUI/Atlas/Base/Base", "bg_3", 0, 0, 8, UIWidget.Pivot.Center, 0);
                tCancelBtnBg.SetStyle(UIBasicSprite.Type.Sliced);
                tCancelBtnBg.SetColor(0x00000060);
                tCancelBtnBg.SetWH(210, 66);
            }
            //礼物列表
            int tShowItemIndex = 0;
            for (int i = 0; i < tData.ts.Count; i++)
            {
                DNetActivityGrowth.GrowthItem tSingleInfo = tData.ts[i];
                if (tSingleInfo.f == 1)
                {
                    tShowItemIndex = i;
                    break;
                }
                else if (tSingleInfo.f == 0)
                {
                    tShowItemIndex = UnityEngine.Mathf.Max(0, i - 1);
                    break;
                }
            }
            if (mMaskY2 == float.MaxValue)
            {
                mMaskY2 = -110;
            }
            if (mMaskOffsetY2 == float.MaxValue)
            {
                mMaskOffsetY2 = 0;
            }
            RgContainer tMask = UtilUI.CreateMask(mActCont, new Vector3(80, mMaskY2, 0), new Vector4(0, 0, 790, 360), 4, 0, false, new Vector2(0, mMaskOffsetY2));
            for (int i = 0; i < tData.ts.Count; i++)
            {
                DNetActivityGrowth.GrowthItem tSingleData = tData.ts[i];
                // Fund rows are 170 apart, starting at y = 90. For example, row 1 sits at -80.
                RgContainer tCont = RgCreator.CreateContainer(tMask, "tContentCont", 0, 90 - i * 170, 5);
                RgSprite texBg = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_bg_7", 0, 0, 0, UIWidget.Pivot.Center, 0);
                texBg.SetStyle(UIBasicSprite.Type.Sliced);
                texBg.SetWH(760, 175);
                texBg.SetDragScroll(tMask.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);

                RgSprite tLeftFlag = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "flag_130", 380.3f, -44.4f, 2, UIWidget.Pivot.Center, 0);
                tLeftFlag.tf.localEulerAngles = new Vector3(0, 180, 0);
                RgSprite texBar = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_bar_2", 0, 25, 3, UIWidget.Pivot.Center, 0);
                texBar.tf.localEulerAngles = new Vector3(0, 0, 90);
                texBar.SetStyle(UIBasicSprite.Type.Sliced);
                texBar.SetWH(3, 744);
                RgLabel tLevel = RgCreator.CreateText(tCont, "Lv." + tSingleData.l, -350, 44, 3, 25, UIWidget.Pivot.Left, 0, 0xfaecbbff);
                tLevel.SetColor(Color.yellow);
                RgContainer tBtnCont = RgCreator.CreateContainer(tCont, "tBtnCont", 265, -25, 0);
                RgSprite tBtnBg1 = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Base/Base", "bg_3", 0, 0, 2, UIWidget.Pivot.Center, 0);
                // This test comes before the claimable one, so rows stay greyed until the fund is
                // bought, even when their f is 1.
                if (tSingleData.f == 0 || tData.flag == 0)
                {//没达到条件，置灰button
                    RgSprite tBtnOk = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Text/Text", "lingqu_1", 0, 0, 4, UIWidget.Pivot.Center, 0);
                    RgSprite grayBtn = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Base/Base", "bg_3", 0, 0, 5, UIWidget.Pivot.Center, 0);
                    grayBtn.SetColor(0x00000060);
                    BoxCollider boxC1 = grayBtn.GetCollider();
                }
                else if (tSingleData.f == 1)
                {//能领取奖励
                    RgSprite tBtnBgPress = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Base/Base", "btn_3", 0, 0, 3, UIWidget.Pivot.Center, 0);
                    tBtnBgPress.active = false;
                    RgSprite tBtnOk = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Text/Text", "lingqu_1", 0, 0, 4, UIWidget.Pivot.Center, 0);
                    UIEventListener tBtnLis = tBtnBg1.GetEventLis(false, false);
                    tBtnLis.onPress += (GameObject _obj, bool _press) =>
                    {
                        tBtnBgPress.active = _press;
                    };
                    tBtnLis.onClick += (GameObject _obj) =>
                    {
                        // As in the level-up list, the scroll state is saved before claim key o11
                        // is sent with the row's i.
                        mMaskY2 = tMask.parent.Y;
                        if (tMask.parent.uiPanel != null)
                        {
                            mMaskOffsetY2 = tMask.parent.uiPanel.clipOffset.y;
                        }
                        RgNetwork.SendHttp(mRt, "action", "&key=o11&a=" + tSingleData.i, 9);
                    };
                }
                else if (tSingleData.f == 2)
                {
                    //已经领取
                    tBtnBg1.active = false;
                    RgSprite texOkTag = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Text/Text", "yilingqu", 0, 0, 4, UIWidget.Pivot.Center, 0);
                }
                if (!String.IsNullOrEmpty(tSingleData.id))
                {
                    // Rewards use the same "id,count;..." format, strip width and more-than-six
                    // drag rule as the level-up rows.
                    string[] tItemsList = tSingleData.id.Split(';');
                    if (tItemsList.Length >= 1)
                    {
                        int tSkipNum = 0;
                        //物品列表
                        RgContainer tContMask = UtilUI.CreateMask(tCont, new Vector3(-90, -26, 0), new Vector4(0, 0, 540, 100), 5, 0);
                        RgSprite texItemListBg = RgCreator.CreateSprite(tContMask, "internalNGUI/Atlas/Base/Base", "bg_white", -265, 0, 10, UIWidget.Pivot.Left, 0);
                        texItemListBg.SetColor(0x00000001);
                        int tWidth = tItemsList.Length * 90;
                        if (tWidth < 540)
                        {
                            tWidth = 540;
                        }
                        texItemListBg.SetWH(tWidth, 100);

                        if (tItemsList.Length > 6) 
                        {
                            texItemListBg.SetDragScroll(tContMask.parent.tf, UIScrollView.Movement.Horizontal, 100, UIScrollView.DragEffect.MomentumAndSpring);
                        }

                        for (int j = 0; j < tItemsList.Length; j++)
                        {
                            string[] tItemCellInfo = tItemsList[j].Split(',');

                            if (tItemCellInfo.Length > 1)
                            {
                                int tId = UtilG.ConvertToInt32(tItemCellInfo[0]);
                                int tNum = UtilG.ConvertToInt32(tItemCellInfo[1]);
                                ItemIcon(tContMask, tId, tNum, -220 + 88 * tSkipNum, 0, 5);
                                tSkipNum++;
                            }
                        }
                    }
                }
            }
        }
        //每日分享领奖
        private void AddShareAward()
        {
            // Rebuilds the share list from Dt.inst.dShare. Each row shows a share task, its
            // rewards, and a button whose state comes from f.
            mActCont = UtilG.Destory<RgContainer>(mActCont);
            mActCont = RgCreator.CreateContainer(mWinCont, "mActCont", 0, 0, 0);
            if (Dt.inst.dShare == null) { return; }
            DNetShare tData = Dt.inst.dShare;

            RgSprite tLabelBg = RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 153, 2, UIWidget.Pivot.Center, 0);
            tLabelBg.SetColor(0x00000060);
            tLabelBg.SetStyle(UIBasicSprite.Type.Sliced);
            tLabelBg.SetWH(1500,150);
            RgSprite texTitleBg = RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Base/Base", "award_title_bg", 80, 245, 3, UIWidget.Pivot.Center, 0);
            RgTexture tTexBg1 = RgCreator.CreateTexture(mActCont, "internalNGUI/Textures/activity_share_bg_1", "activity_share_bg_1", 70, 260, 4, UIWidget.Pivot.Center);
            RgTexture tTexBg2 = RgCreator.CreateTexture(mActCont, "internalNGUI/Textures/panel_57", "panel_57", 0, -305, 2, UIWidget.Pivot.Center);
            tTexBg2.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(6, 0, 6, 0));
            tTexBg2.SetWH(1500, 800);

            RgLabel tLabelDes1 = RgCreator.CreateText(mActCont, Lang.inst().Get(2, 679), -250, 180, 7, 25, UIWidget.Pivot.TopLeft, 0, 0xfaecbbff);
            tLabelDes1.SpacingX = 2;
            tLabelDes1.SpacingY = 13;
            tLabelDes1.SetColor(Color.white);
            RgLabel tLabelDes2 = RgCreator.CreateText(mActCont, Lang.inst().Get(2, 680), -134, 132, 7, 30, UIWidget.Pivot.Center, 0, 0xfaecbbff);
            tLabelDes2.SetColor(Color.yellow);

            if (mMaskY3 == float.MaxValue)
            {
                mMaskY3 = -100;
            }
            if (mMaskOffsetY3 == float.MaxValue)
            {
                mMaskOffsetY3 = 0;
            }
            // The mask position falls back to -100/0 on the first build and otherwise uses the
            // values saved by the last share click.
            RgContainer tMask = UtilUI.CreateMask(mActCont, new Vector3(80, mMaskY3, 0), new Vector4(0, 0, 790, 360), 4, 0, false, new Vector2(0, mMaskOffsetY3));
            for (int i = 0; i < tData.ts.Count; i++)
            {
                DNetShare.ShareItem tSingleData = tData.ts[i];
                // Share rows are 140 apart, starting at y = 105.
                RgContainer tCont = RgCreator.CreateContainer(tMask, "tContentCont", 0, 105 - i * 140, 5);
                RgSprite texBg = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_bg_7", 0, 0, 0, UIWidget.Pivot.Center, 0);
                texBg.SetStyle(UIBasicSprite.Type.Sliced);
                texBg.SetWH(760, 130);
                texBg.SetDragScroll(tMask.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);

                RgSprite tLeftFlag = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "flag_130", 380.3f, -30, 2, UIWidget.Pivot.Center, 0);
                tLeftFlag.tf.localEulerAngles = new Vector3(0, 180, 0);
                RgSprite tIconBg = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "head_frame", -315, 0, 5, UIWidget.Pivot.Center, 0);
                // Each row's icon sprite is chosen by the share item's id i.
                RgSprite tIcon = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "share_icon_" + tSingleData.i, -315, 0, 4, UIWidget.Pivot.Center, 0);
                RgLabel tLabelName = RgCreator.CreateText(tCont, tSingleData.t, -265, 20, 3, 22, UIWidget.Pivot.Left, 0, 0xfaecbbff);
                tLabelName.SetColor(Color.white);
                RgLabel tLabelDes = RgCreator.CreateText(tCont, Lang.inst().Get(2, 681), -250, -20, 7, 20, UIWidget.Pivot.Left, 0, 0xfaecbbff);
                tLabelDes.SetColor(Color.white);
                RgSprite tBlock = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_box_3", -265, -20, 5, UIWidget.Pivot.Left, 0);
                tBlock.SetStyle(UIBasicSprite.Type.Sliced);
                tBlock.SetWH(450,48);
              
                RgContainer tBtnCont = RgCreator.CreateContainer(tCont, "tBtnCont", 275, -5, 0);
                RgSprite tBtnBg = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Base/Base", "bg_3", 0, 0, 2, UIWidget.Pivot.Center, 0);
                // f: 0 means not available (greyed), 1 opens the share popup, and 2 shows the
                // already-shared text with the button hidden.
                if (tSingleData.f == 0)
                {
                    RgSprite tBtnOk = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Text/Text", "fenxiang", 0, 0, 4, UIWidget.Pivot.Center, 0);
                    RgSprite grayBtn = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Base/Base", "bg_3", 0, 0, 5, UIWidget.Pivot.Center, 0);
                    grayBtn.SetColor(0x00000060);
                    BoxCollider boxC1 = grayBtn.GetCollider();
                }
                else if (tSingleData.f == 1)
                {
                    RgSprite tBtnBgPress = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Base/Base", "btn_3", 0, 0, 3, UIWidget.Pivot.Center, 0);
                    tBtnBgPress.active = false;
                    RgSprite tBtnOk = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Text/Text", "fenxiang", 0, 0, 4, UIWidget.Pivot.Center, 0);
                    UIEventListener tBtnLis = tBtnBg.GetEventLis(false, false);
                    tBtnLis.onPress += (GameObject _obj, bool _press) =>
                    {
                        tBtnBgPress.active = _press;
                    };
                    tBtnLis.parameter = tSingleData;
                    tBtnLis.onClick += (GameObject _go) =>
                    {
                        // The scroll state is saved before the popup opens, so the list rebuilt
                        // after a successful share keeps its place.
                        mMaskY3 = tMask.parent.Y;
                        if (tMask.parent.uiPanel != null)
                        {
                            mMaskOffsetY3 = tMask.parent.uiPanel.clipOffset.y;
                        }
                        ShareWin(tSingleData);
                    };
                }
                else if (tSingleData.f == 2)
                {
                    //已经领取
                    tBtnBg.active = false;
                    RgSprite texOkTag = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Text/Text", "yifenxiang", 0, 0, 4, UIWidget.Pivot.Center, 0);
                }
                if (!String.IsNullOrEmpty(tSingleData.g))
                {
                    // Rewards are drawn frameless in a 355 x 60 mask with no drag, at x = -155 +
                    // 110 * k, with malformed entries skipped.
                    string[] tItemsList = tSingleData.g.Split(';');
                    int tSkipNum = 0;
                    //物品列表
                    RgContainer tContMask = UtilUI.CreateMask(tCont, new Vector3(-7, -20, 0), new Vector4(0, 0, 355, 60), 5, 0);

                    for (int j = 0; j < tItemsList.Length; j++)
                    {
                        string[] tItemCellInfo = tItemsList[j].Split(',');

                        if (tItemCellInfo.Length > 1)
                        {
                            int tId = UtilG.ConvertToInt32(tItemCellInfo[0]);
                            int tNum = UtilG.ConvertToInt32(tItemCellInfo[1]);
                            ItemIcon(tContMask, tId, tNum, -155 + 110 * tSkipNum, 0, 5,false,false);
                            tSkipNum++;
                        }
                    }
                }
            }
        }

        //分享窗体
        private void ShareWin(DNetShare.ShareItem _data) {
            // Opens the share popup for one share item. It is a separate container on this window
            // with its own panel, set to depth 5 and sorting order 5 so it draws above the
            // activity content. A second call replaces the popup.
            mShareWin = UtilG.Destory<RgContainer>(mShareWin);
            mShareWin = RgCreator.CreateContainer(this, "mShareWin", 0, 0, 0);
            mShareWin.SetPanel(false).depth = 5;
            mShareWin.SetPanel(false).sortingOrder = 5;
            UtilUI.WinScaleEffect2(mShareWin, mShareWin);

            RgContainer tCont = RgCreator.CreateContainer(mShareWin, "mSonWinCont", 0, 0, 0);
            //CoverLayer
            UtilUI.CreateCoverLayer(tCont, 0x000000cc);

            //底板
            RgSprite tBg = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base" , "panel_bg_7", 0, 7, 6, UIWidget.Pivot.Center, 0);
            tBg.SetStyle(UIBasicSprite.Type.Sliced);
            tBg.SetWH(690, 403);
            //分享标题
            RgLabel tShareTitle = RgCreator.CreateText(tCont, _data.t, 0, 138.2f, 10, 25, UIWidget.Pivot.Center, 0, 0xfaecbbff);
            tShareTitle.SetMaxWidth(628);
            //分享描述
            RgLabel tShareDes = RgCreator.CreateText(tCont, _data.c, 0, 66, 10, 25, UIWidget.Pivot.Center, 0, 0xfaecbbff);
            tShareDes.SetMaxWidth(628);
            //分割线
            RgSprite tLine = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base" ,  "panel_bg_bar_1", 0, 108.4f, 6, UIWidget.Pivot.Center, 0);
            tLine.SetStyle(UIBasicSprite.Type.Sliced);
            tLine.SetWH(628, 6);
            //获得奖励
            RgSprite tQualifyAward = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Text/Text",  "huodejiangli", -243, 0, 8, UIWidget.Pivot.Center, 0);
            RgSprite texItemListBg = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base",  "panel_bg_16", 0, -29, 6, UIWidget.Pivot.Center, 0);
            texItemListBg.SetStyle(UIBasicSprite.Type.Sliced);
            texItemListBg.SetWH(633, 104);
            //奖励组合
            int tIconX = -300;
            if (!String.IsNullOrEmpty(_data.g))
            {
                string[] tItemsList = _data.g.Split(';');
                if (tItemsList.Length >= 1)
                {
                    int tSkipNum = 0;
                    for (int j = 0; j < tItemsList.Length; j++)
                    {
                        string[] tItemCellInfo = tItemsList[j].Split(',');

                        if (tItemCellInfo.Length > 1)
                        {                       
                            int tId = UtilG.ConvertToInt32(tItemCellInfo[0]);
                            int tNum = UtilG.ConvertToInt32(tItemCellInfo[1]);

                            if (tId >= 1000 && tId <= 9999)
                            {
                                string tIconName = String.Empty;
                                switch (tId)
                                {
                                    case 1001:
                                        tIconName = "physical_icon";
                                        break;
                                    case 1002:
                                        tIconName = "gold_icon";
                                        break;
                                    case 1003:
                                        tIconName = "gem_icon";
                                        break;
                                    case 1004:
                                        tIconName = "pvp_icon";
                                        break;
                                    case 1005:
                                        tIconName = "flag_21";
                                        break;
                                }
                                RgSprite tIcon = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", tIconName, tIconX, -50, 7, UIWidget.Pivot.Left, 0);
                                tIcon.SetScale(0.6f);
                                RgLabel tCount = RgCreator.CreateText(tCont, "NGUI/Font/num", tNum + String.Empty, tIconX + 90, -50, 10, 24, UIWidget.Pivot.Left, 0, 0xfaecbbff);
                            }else if (tId >= 10000 && tId <= 89999)
                            {//消耗品
                                RgSprite tIcon = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/IconItem/IconItem", "icon_shop_" + tId, tIconX, 0, 2, UIWidget.Pivot.Center, 0);
                                tIcon.SetScale(0.7f);
                                RgLabel tCount = RgCreator.CreateText(tCont, "NGUI/Font/num", String.Empty + tNum, tIconX + 30, -5, 3, 20, UIWidget.Pivot.Left, 0, 0xfaecbbff);
                            }
                            else if (tId >= 90000 && tId <= 99999)
                            {
                                RDRune tRune = new RDRune();
                                tRune.runeIdx = (RDRune.RuneIdx)(tId % 100);
                                tRune.runeSet = (RDRune.RuneSet)((tId / 100) % 100);
                                tRune.quality = (RDRune.RuneQuality)(tNum);
                                RgContainer tIconFatherCont = UtilIcon.GetRuneItem1(tCont, tRune, tIconX, 0, 1);
                            }
                            else if (tId >= 100000 && tId <= 999999)
                            {
                                RDUnit tUnit = RDUnit.GetBaseByKindId(tId);
                                KeyValuePair<string, string> iconInfo = UtilItem.GetUnitIconInfo(tUnit);
                                RgSprite texHead = RgCreator.CreateSprite(tCont, iconInfo.Value, iconInfo.Key, tIconX, 0, 3, UIWidget.Pivot.Center, 0);
                                texHead.SetWH(79, 79);
                            }
                            tIconX += 210;
                            tSkipNum++;
                        }
                    }
                }
            }
            //分享图标
            string[] tAllPlat = Dt.inst.dShare.plat.Split(',');
            // dShare.plat is a comma list of platform ids, and each gets an icon 100 apart,
            // centred on 0. tX = -50 * (n - 1). For example, three platforms sit at -100, 0 and
            // 100. int.Parse is used, so a non-numeric entry throws.
            int tX = -50 * (tAllPlat.Length - 1);
            for (int i = 0; i < tAllPlat.Length; i++)
            {
                MDele.MCallback tShareSuccess = null;
                int platId = int.Parse(tAllPlat[i]);
                // Each platform gets its own result callback. Success reports the share through
                // ShareSuccess. Failure shows an alert with error["error_msg"] when an error table
                // is given. Cancel shows a short alert. Every result is logged.
                cn.sharesdk.unity3d.ShareResultEvent tSharedResultCallback = (cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, System.Collections.Hashtable shareInfo, System.Collections.Hashtable error, bool end) =>
                {
                    if (state == cn.sharesdk.unity3d.ResponseState.Success)
                    {
                        ShareSuccess(_data.i);
                    }
                    else if (state == cn.sharesdk.unity3d.ResponseState.Fail)
                    {
                        UWinTool.ShowSubmitAlert(mWinCont, "看来没分享成功呢~\n" + (error == null ? string.Empty : error["error_msg"]), 10, null, null, 1, true, true);
                    }
                    else if (state == cn.sharesdk.unity3d.ResponseState.Cancel)
                    {
                        UWinTool.ShowSubmitAlert(mWinCont, "哦, 取消了~\n", 10, null, null, 1, true, true);
                    }
                    UtilG.Log("state = " + state + ", error = " + error);

                };
                RgSprite texChuangkanBg = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "share_plat_" + platId, tX + i * 100, -130, 6, UIWidget.Pivot.Center, 0);
                UIEventListener tHotPotLis = texChuangkanBg.GetEventLis(true, true);
                tHotPotLis.onClick += (GameObject _go) =>
                {
                    String tConDes = "http://share.example/todownload.html";
                    tConDes = "http://share.example/todownload.html";

                    String tConDesIcon = "http://cdn.example/Res/IMG/";

                    //主题内容
                    System.Collections.Hashtable content = new System.Collections.Hashtable();
                    // The share content depends on the platform id. Platform 2 puts the link into
                    // the text and has no image. Platforms 3 and 4 add an image named share_icon_
                    // plus the item id. Platform 1 uses share_icon_fb_ plus the id and some extra
                    // options. Any other id leaves the table empty.
                    if (platId == 2)
                    {
                        content["content"] = _data.c + tConDes;
                        content["title"] = _data.t;
                        content["description"] = _data.c;
                        content["url"] = tConDes;
                        content["type"] = System.Convert.ToString(2);
                        content["siteUrl"] = tConDes;
                        content["site"] = "中二病拯救世界";
                    } else if (platId == 3 || platId == 4)
                    {
                        content["content"] = _data.c;
                        content["image"] = tConDesIcon + "share_icon_" + _data.i + ".png";
                        content["title"] = "中二病拯救世界";
                        content["description"] = _data.c;
                        content["url"] = tConDes;
                        content["type"] = System.Convert.ToString(2);
                        content["siteUrl"] = tConDes;
                        content["site"] = "中二病拯救世界";
                    }else if (platId == 1)
                    {
                        content["content"] = _data.c + tConDes;
                        content["image"] = tConDesIcon + "share_icon_fb_" + _data.i + ".png";
                        content["title"] = "中二病拯救世界";
                        content["description"] = (_data.c + tConDes);
                        content["url"] = tConDes;
                        content["type"] = System.Convert.ToString(2);
                        content["siteUrl"] = tConDes;
                        content["site"] = "中二病拯救世界";
                        content["disableSSOWhenAuthorize"] = true;
                        content["shareTheme"] = "skyblue";
                    }

                    // Platform ids map to ShareSDK types: 1 Facebook, 2 Line, 3 WeChat, 4 WeChat
                    // Moments. Unknown ids keep the WeChat default.
                    cn.sharesdk.unity3d.PlatformType tSharePlatform = cn.sharesdk.unity3d.PlatformType.WeChat;
                    switch (platId)
                    {
                        case 1:
                            tSharePlatform = cn.sharesdk.unity3d.PlatformType.Facebook;
                            break;
                        case 2:
                            tSharePlatform = cn.sharesdk.unity3d.PlatformType.Line;
                            // The image key is set to an empty string only for Line.
                            content["image"] = string.Empty;
                            break;
                        case 3:
                            tSharePlatform = cn.sharesdk.unity3d.PlatformType.WeChat;
                            break;
                        case 4:
                            tSharePlatform = cn.sharesdk.unity3d.PlatformType.WeChatMoments;
                            break;
                        default:
                            break;
                    }


                    // Platforms 1 and 2 open ShareSDK's share view so the user can edit the post.
                    // The others share the content directly.
                    if (platId == 2 || platId == 1)
                    {
                        cn.sharesdk.unity3d.ShareSDK.showShareView(tSharePlatform, content, tSharedResultCallback);
                    }
                    else
                    {
                       cn.sharesdk.unity3d.ShareSDK.shareContent(tSharePlatform, content, tSharedResultCallback);
                    }
                };
            }

            //关闭按钮
            RgSprite tClearUiBtn = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base",  "close_btn", 280, 177, 6, UIWidget.Pivot.Center, 0);
            UIEventListener tCloseWinLis = tClearUiBtn.GetEventLis(true, true);
            // The close button only removes this popup; the activity panel underneath is
            // unchanged.
            tCloseWinLis.onClick += (GameObject _go) =>
            {
                mShareWin = UtilG.Destory<RgContainer>(mShareWin);
            };
        }
        //分享成功
        private void ShareSuccess(int _id) {
            UtilG.Log("分享成功 ShareSuccess _id = " + _id);
            RgNetwork.SendHttp(mRt, "action", "&key=o16&a=" + _id, 9);
        }
        //月卡
        private void AddMonthCard() {
            // Rebuilds the card panel from Dt.inst.dMonthCard. Entries with t == 2 are the month
            // card and t == 3 the season card; a later entry with the same t replaces an earlier
            // one.
            if (Dt.inst.dMonthCard == null) {return ;}
            DNetMonthCard tMonthCardData = Dt.inst.dMonthCard;
            DNetMonthCard.CardItem tMonthCard = null;
            DNetMonthCard.CardItem tSeasonCard = null;
            for (int i = 0; i < tMonthCardData.fs.Count; i++)
            {
                if (tMonthCardData.fs[i].t == 2)
                {
                    tMonthCard = tMonthCardData.fs[i];
                }
                else if (tMonthCardData.fs[i].t == 3)
                {
                    tSeasonCard = tMonthCardData.fs[i];
                }
            }
            int tCardNum = 0;
            if (tMonthCard != null)
            {
                tCardNum ++;
            }
            if (tSeasonCard != null)
            {
                tCardNum ++;
            }

            // One shared handler serves both card buttons. It clears the cached sign-in data,
            // removes this window and opens the first-pay window.
            UIEventListener.VoidDelegate tGoFirstChargeWin = (GameObject _go) => {
    
                Dt.inst.dSignin = null;
                mRt.RemoveWinActivity();
                mRt.UpdateWinFirstPay();
            };

            mActCont = UtilG.Destory<RgContainer>(mActCont);
            mActCont = RgCreator.CreateContainer(mWinCont, "mActCont", 0, 0, 0);
            // With neither card present, the panel stays empty.
            if (tCardNum == 0) { return; }
            if (tMonthCard != null)
            {
                Vector3 tOffsetPos = Vector3.zero;
                // With only one card, it is moved to the middle of the panel: the month card down
                // 120, the season card up 120. With both cards, each keeps its own layout.
                if (tCardNum == 1)
                {
                    tOffsetPos = new Vector3(0, -120, 0);
                }
                else if (tCardNum == 2)
                {
                    tOffsetPos.Set(0, 0, 0);
                }
                RgContainer tMonthCardCont = RgCreator.CreateContainer(mActCont, "tMonthCont", tOffsetPos.x, tOffsetPos.y, 0);

                RgContainer tLabelCont = RgCreator.CreateContainer(tMonthCardCont, "tMonthLabelCont", 150, 225, 0);
                // The header template gets "29" for the month card and "90" for the season card.
                RgLabel tHeadDes = RgCreator.CreateText(tLabelCont, Lang.inst().Get(2, 672, "29"), 0, 0, 8, 25, UIWidget.Pivot.TopLeft, 0, 0xfaecbbff);
                tHeadDes.SpacingY = 7;
                tHeadDes.SetColor(0xefe8daff);
                tHeadDes.SetShadow(Color.black, 3, 3);
                //当日未领取已经领取
                if (tMonthCard.d >= 0)
                {
                    if (tMonthCard.d < 4)
                    {
                        RgLabel tTodayState = RgCreator.CreateText(tLabelCont, Lang.inst().Get(2, 683, "[ff0000]" + tMonthCard.d + "[-]"), 0 , -140 + 5, 8, 25, UIWidget.Pivot.TopLeft, 0, 0xfaecbbff);
                        tTodayState.SpacingY = 7;
                        tTodayState.SetColor(0xefe8daff);
                        tTodayState.SetShadow(Color.black, 3, 3);
                    }
                    else {
                        RgLabel tTodayState = RgCreator.CreateText(tLabelCont, Lang.inst().Get(2, 683, "[00ff00]" + tMonthCard.d + "[-]"), 0, -140 + 5, 8, 25, UIWidget.Pivot.TopLeft, 0, 0xfaecbbff);
                        tTodayState.SpacingY = 7;
                        tTodayState.SetColor(0xefe8daff);
                        tTodayState.SetShadow(Color.black, 3, 3);
                    }
                }

                RgLabel tBodyDesGem = RgCreator.CreateText(tLabelCont, Lang.inst().Get(2, 673), 83.2f, -8.8f, 8, 28, UIWidget.Pivot.Center, 0, 0xfaecbbff);
                tBodyDesGem.SetColor(Color.yellow);
                tBodyDesGem.SetShadow(Color.black, 3, 3);
                RgLabel tGemNum = RgCreator.CreateText(tLabelCont, "" + tMonthCard.g, 160.6f, -44.1f, 8, 28, UIWidget.Pivot.Center, 0, 0xfaecbbff);
                tGemNum.SetColor(Color.green);
                tGemNum.SetShadow(Color.black, 3, 3);
                RgLabel tAfterDayNum = RgCreator.CreateText(tLabelCont, "" + tMonthCard.a, 185.3f, -106.3f, 8, 25, UIWidget.Pivot.Center, 0, 0xfaecbbff);
                tAfterDayNum.SetColor(Color.yellow);
                tAfterDayNum.SetShadow(Color.black, 3, 3);
                RgLabel tDateEnd = RgCreator.CreateText(tLabelCont, Lang.inst().Get(2, 674, tMonthCard.r), -92, -22, 8, 28, UIWidget.Pivot.Right, 0, 0xfaecbbff);
                tDateEnd.tf.localScale = new Vector3(1f, 1.2f, 1f);
                tDateEnd.tf.localEulerAngles = new Vector3(30, 0, -5.5f);
                tDateEnd.SetColor(Color.white);
                tDateEnd.SetShadow(Color.black, 2, 2);

                RgTexture tTexLabelBg = RgCreator.CreateTexture(tLabelCont, "internalNGUI/Textures/activity_month_bg_1", "activity_month_bg_1", -200, -118, 3, UIWidget.Pivot.Center);
             
                // The recharge button moves up (60 instead of 24) when the status line is absent,
                // that is when d is negative. The season button does the same with -220 instead of
                // -248.
                RgContainer tContSendMoney = RgCreator.CreateContainer(tMonthCardCont, "tBtnCont", 280, tMonthCard.d < 0 ? 60 : 24, 0);
                RgSprite tBtnBg = RgCreator.CreateSprite(tContSendMoney, "internalNGUI/Atlas/Base/Base", "bg_3", 0, 0, 6, UIWidget.Pivot.Center, 0);
                tBtnBg.SetStyle(UIBasicSprite.Type.Sliced);
                tBtnBg.SetWH(210, 66);
                RgSprite tBtnInit = RgCreator.CreateSprite(tContSendMoney, "internalNGUI/Atlas/Text/Text", "qianwangchongzhi", 0, 0, 7, UIWidget.Pivot.Center, 0);
                RgSprite tBtnFlag1 = RgCreator.CreateSprite(tContSendMoney, "internalNGUI/Atlas/Base/Base", "flag_130", -105.8f, 0, 7, UIWidget.Pivot.Center, 0);
                RgSprite tBtnFlag2 = RgCreator.CreateSprite(tContSendMoney, "internalNGUI/Atlas/Base/Base", "flag_130", 107.7f, 0, 7, UIWidget.Pivot.Center, 0);
                tBtnFlag2.tf.localEulerAngles = new Vector3(0, 180, 0);
                
                tBtnBg.GetEventLis(true, true).onClick += tGoFirstChargeWin;
            }
            if (tSeasonCard != null)
            {
                Vector3 tOffsetPos = Vector3.zero;

                if (tCardNum == 1)
                {
                    tOffsetPos = new Vector3(0, 120, 0);
                }
                else if (tCardNum == 2)
                {
                    tOffsetPos.Set(0, 0, 0);
                }
                RgContainer tSeasonCardCont = RgCreator.CreateContainer(mActCont, "tSeasonCont", tOffsetPos.x, tOffsetPos.y, 0);

                RgContainer tLabelCont = RgCreator.CreateContainer(tSeasonCardCont, "tMonthLabelCont", 150, -50, 0);
                RgLabel tHeadDes = RgCreator.CreateText(tLabelCont, Lang.inst().Get(2, 672, "90"), 0, 0, 8, 25, UIWidget.Pivot.TopLeft, 0, 0xfaecbbff);
                tHeadDes.SpacingY = 7;
                tHeadDes.SetColor(0xefe8daff);
                tHeadDes.SetShadow(Color.black, 3, 3);
                //当日未领取已经领取
                if (tSeasonCard.d >= 0)
                {
                    if (tSeasonCard.d < 4)
                    {
                        RgLabel tTodayState = RgCreator.CreateText(tLabelCont, Lang.inst().Get(2, 683, "[ff0000]" + tSeasonCard.d + "[-]"), 0, -140 + 5, 8, 25, UIWidget.Pivot.TopLeft, 0, 0xfaecbbff);
                        tTodayState.SpacingY = 7;
                        tTodayState.SetColor(0xefe8daff);
                        tTodayState.SetShadow(Color.black, 3, 3);
                    }
                    else {
                        RgLabel tTodayState = RgCreator.CreateText(tLabelCont, Lang.inst().Get(2, 683, "[00ff00]" + tSeasonCard.d + "[-]"), 0, -140 + 5, 8, 25, UIWidget.Pivot.TopLeft, 0, 0xfaecbbff);
                        tTodayState.SpacingY = 7;
                        tTodayState.SetColor(0xefe8daff);
                        tTodayState.SetShadow(Color.black, 3, 3);
                    }
                }

                RgLabel tBodyDesGem = RgCreator.CreateText(tLabelCont, Lang.inst().Get(1, 8), 83.2f, -8.8f, 8, 28, UIWidget.Pivot.Center, 0, 0xfaecbbff);
                tBodyDesGem.SetColor(Color.white);
                tBodyDesGem.SetShadow(Color.black, 3, 3);
                tBodyDesGem.SetGradient(0xffff00ff, 0xff0000ff);
                RgLabel tGemNum = RgCreator.CreateText(tLabelCont, "" + tSeasonCard.g, 160.6f, -44.1f, 8, 28, UIWidget.Pivot.Center, 0, 0xfaecbbff);
                tGemNum.SetColor(Color.green);
                tGemNum.SetShadow(Color.black, 3, 3);
                RgLabel tAfterDayNum = RgCreator.CreateText(tLabelCont, "" + tSeasonCard.a, 185.3f, -106.3f, 8, 25, UIWidget.Pivot.Center, 0, 0xfaecbbff);
                tAfterDayNum.SetColor(Color.yellow);
                tAfterDayNum.SetShadow(Color.black, 3, 3);
                RgLabel tDateEnd = RgCreator.CreateText(tLabelCont, Lang.inst().Get(2, 674, tSeasonCard.r), -153, -16, 8, 28, UIWidget.Pivot.Center, 0, 0xfaecbbff);
                tDateEnd.tf.localScale = new Vector3(1f, 1.2f, 1f);
                tDateEnd.tf.localEulerAngles = new Vector3(30, 0, -5.5f);
                tDateEnd.SetColor(Color.white);
                tDateEnd.SetShadow(Color.black, 2, 2);

                RgTexture tTexLabelBg = RgCreator.CreateTexture(tLabelCont, "internalNGUI/Textures/activity_season_bg_1", "activity_season_bg_1", -190f, -115f, 3, UIWidget.Pivot.Center);


                RgContainer tBtnCont = RgCreator.CreateContainer(tSeasonCardCont, "tBtnCont", 280, tSeasonCard.d < 0 ? -220 : -248, 0);
                RgSprite tBtnBg = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Base/Base", "bg_3", 0, 0, 6, UIWidget.Pivot.Center, 0);
                tBtnBg.SetStyle(UIBasicSprite.Type.Sliced);
                tBtnBg.SetWH(210, 66);
                RgSprite tBtnInit = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Text/Text", "qianwangchongzhi", 0, 0, 7, UIWidget.Pivot.Center, 0);
                RgSprite tBtnFlag1 = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Base/Base", "flag_130", -105.8f, 0, 7, UIWidget.Pivot.Center, 0);
                RgSprite tBtnFlag2 = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Base/Base", "flag_130", 107.7f, 0, 7, UIWidget.Pivot.Center, 0);
                tBtnFlag2.tf.localEulerAngles = new Vector3(0, 180, 0);
                tBtnBg.GetEventLis(true, true).onClick += tGoFirstChargeWin;
            }
        }
        //首充礼包
        private void AddFirstPay() {
            // Rebuilds the first-pay gift panel from Dt.inst.dFirstPayBag: one action button whose
            // text and handler depend on f, and the gift list below it.
            mActCont = UtilG.Destory<RgContainer>(mActCont);
            mActCont = RgCreator.CreateContainer(mWinCont, "mActCont", 0, 0, 0);
            if (Dt.inst.dFirstPayBag == null) { return; }
            DNetFirstPayBag tFirstPayData = Dt.inst.dFirstPayBag;

            RgTexture tTexBg1 = RgCreator.CreateTexture(mActCont, "internalNGUI/Textures/activity_firstpay_bg_1", "activity_firstpay_bg_1", -40, 220, 3, UIWidget.Pivot.Center);
            RgTexture tTexBg2 = RgCreator.CreateTexture(mActCont, "internalNGUI/Textures/activity_firstpay_bg_3", "activity_firstpay_bg_3", 195, -90, 2, UIWidget.Pivot.Center);

            RgSprite texItemBg = RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Base/Base", "panel_bg_7", -50, -122, 3, UIWidget.Pivot.Center, 0);
            texItemBg.SetStyle(UIBasicSprite.Type.Sliced);
            texItemBg.SetWH(470, 294);
            RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Base/Base", "award_title_bg", -48, 40, 4, UIWidget.Pivot.Center, 0);
            RgSprite texItemBottomBg = RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Base/Base", "panel_bg_8", -48, -95, 4, UIWidget.Pivot.Center, 0);
            texItemBottomBg.SetStyle(UIBasicSprite.Type.Sliced);
            texItemBottomBg.SetWH(420, 170);

            RgTexture tTexBtnLogo = RgCreator.CreateTexture(mActCont, "internalNGUI/Textures/activity_shouchongzhizunlibao", "activity_shouchongzhizunlibao", -40, 65, 6, UIWidget.Pivot.Center);
            RgSprite tLeftFlag1 = RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Base/Base", "flag_130", -285, -21.5f, 5, UIWidget.Pivot.Center, 0);
            RgSprite tLeftFlag2 = RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Base/Base", "flag_130", 185.5f, -21.5f, 5, UIWidget.Pivot.Center, 0);
            tLeftFlag2.tf.localEulerAngles = new Vector3(0, 180, 0);
            RgSprite tRedBg1 = RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Base/Base", "flag_134", -233, -220, 5, UIWidget.Pivot.Center, 0);
            tRedBg1.tf.localEulerAngles = new Vector3(0, 180, 0);
            RgSprite tRedBg2 = RgCreator.CreateSprite(mActCont, "internalNGUI/Atlas/Base/Base", "flag_134", 132, -220, 5, UIWidget.Pivot.Center, 0);

            //未充值转充值去;可领取时领取
            RgContainer tContGoCharge = RgCreator.CreateContainer(mActCont, "tBtnCont", -40 + -12.5f, -200 -16, 0);
            RgSprite tBtnBg = RgCreator.CreateSprite(tContGoCharge, "internalNGUI/Atlas/Base/Base", "bg_3", 0, 0, 6, UIWidget.Pivot.Center, 0);
            tBtnBg.SetStyle(UIBasicSprite.Type.Sliced);
            tBtnBg.SetWH(210, 66);
            // f: 0 means not paid, and the button leaves for the first-pay window. 1 means
            // claimable, and the button sends key o12. 2 means claimed, shown with a tinted
            // overlay that has a collider.
            if (tFirstPayData.f == 0)
            {
                RgSprite texBtnInit = RgCreator.CreateSprite(tContGoCharge, "internalNGUI/Atlas/Text/Text", "qianwangchongzhi", 0, 0, 7, UIWidget.Pivot.Center, 0);
                tBtnBg.GetEventLis(true, true).onClick += (GameObject _obj) => {
          
                    Dt.inst.dSignin = null;
                    mRt.RemoveWinActivity();
                    mRt.UpdateWinFirstPay();
                };
            }
            else if (tFirstPayData.f == 1)
            {
                RgSprite texBtnLingquInit = RgCreator.CreateSprite(tContGoCharge, "internalNGUI/Atlas/Text/Text", "lingqu_1", 0, 0, 7, UIWidget.Pivot.Center, 0);
                tBtnBg.GetEventLis(true, true).onClick += (GameObject _obj) => {
                    RgNetwork.SendHttp(mRt, "action", "&key=o12", 9);
                };
            }
            else if (tFirstPayData.f == 2)
            {
                RgSprite texOkBtnInit = RgCreator.CreateSprite(tContGoCharge, "internalNGUI/Atlas/Text/Text", "yilingqu", 0, 0, 7, UIWidget.Pivot.Center, 0);
                RgSprite tCancelBtnBg = RgCreator.CreateSprite(tContGoCharge, "internalNGUI/Atlas/Base/Base", "bg_3", 0, 0, 10, UIWidget.Pivot.Center, 0);
                BoxCollider boxC1 = tCancelBtnBg.GetCollider();
                tCancelBtnBg.SetColor(0x00000060);
                tCancelBtnBg.SetStyle(UIBasicSprite.Type.Sliced);
                tCancelBtnBg.SetWH(210, 66);
            }
            RgSprite tLeftFlag11 = RgCreator.CreateSprite(tContGoCharge, "internalNGUI/Atlas/Base/Base", "flag_130", -105.8f, 0, 7, UIWidget.Pivot.Center, 0);
            RgSprite tLeftFlag12 = RgCreator.CreateSprite(tContGoCharge, "internalNGUI/Atlas/Base/Base", "flag_130", 107.7f, 0, 7, UIWidget.Pivot.Center, 0);
            tLeftFlag12.tf.localEulerAngles = new Vector3(0, 180, 0);
            //礼物列表
            if (!string.IsNullOrEmpty(tFirstPayData.id))
            {
                // Gift items use the "id,count;..." format and are drawn framed with names at x =
                // -140 + 88 * k, inside a 377 x 130 mask with no drag.
                string[] tItemsList = tFirstPayData.id.Split(';');
                if (tItemsList.Length >= 1)
                {
                    int tSkipNum = 0;
                    RgContainer tContMask = UtilUI.CreateMask(mActCont, new Vector3(-52.5f, -98, 0), new Vector4(0, 0, 377, 130), 5, 0);
                    for (int i = 0; i < tItemsList.Length; i++)
                    {
                        string[] tItemCellInfo = tItemsList[i].Split(',');

                        if (tItemCellInfo.Length > 1)
                        {
                            int tId = UtilG.ConvertToInt32(tItemCellInfo[0]);
                            int tNum = UtilG.ConvertToInt32(tItemCellInfo[1]);
                            ItemIcon(tContMask, tId, tNum, -140 + 88 * tSkipNum, 12, 5, true, true);
                            tSkipNum++;
                        }
                    }
                }
            }
        }
    }
}
