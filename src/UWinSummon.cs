/*
 * Builds and runs the summoning window: a scrolling list of summon kinds on the right, a detail
 * panel with prices and single and ten-summon buttons on the left, and a full-screen reveal of the
 * results. Init calls AddStatic to draw the fixed frame and send the "summon" request. UpdateData
 * then rebuilds the list rows from Dt.inst.dSummon and calls SelectSummon, which owns the
 * mUpdateCont detail panel. A button click goes to SummonClick, which checks the balances in
 * Dt.inst.dCub and sends the summon action. SummonSuccess plays either a one-unit reveal or a
 * ten-card layout built by TenSummonOneUnit and browsed with ClickHead, with Change3DSence
 * switching the home scene into the summon view and back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace mivitia.VeldeTor
{
    /// <summary>
    /// Keeps the list, the current selection and at most one reveal at a time. The fields below
    /// link these phases, for example the saved scroll state and the slot maps of a multi-unit
    /// reveal.
    /// </summary>
    public class UWinSummon : UWin
    {
        /// <summary>
        /// Main UI passed to Init. Every network request, ticker toggle and window removal in this
        /// class goes through it.
        /// </summary>
        public UMain mRt;
        /// <summary>
        /// Root of the list window. AddStatic recreates it. It is hidden while a reveal runs and
        /// shown again by Change3DSence(false).
        /// </summary>
        public RgContainer mWinSummon;
        /// <summary>
        /// Snapshot of the summon data taken in UpdateData. The row builders, SelectSummon and
        /// SummonClick read prices and level strings from it.
        /// </summary>
        private RDSummon mRDSummon;
        /// <summary>
        /// Depth-6 container holding one reveal. It is replaced on each SummonSuccess and destroyed
        /// when the player confirms the result.
        /// </summary>
        private RgContainer mSummonScene;
        /// <summary>
        /// Detail panel for the selected row. SelectSummon destroys and rebuilds it on every call,
        /// so anything drawn into it lasts only until the next selection.
        /// </summary>
        private RgContainer mUpdateCont;
        /// <summary>
        /// Rows built so far in the current list. Each row builder places itself at y = 162 -
        /// itemCount * 110 and then increments it, so rows sit at 162, 52, -58 and so on.
        /// </summary>
        private int itemCount;
        /// <summary>
        /// Scrolling mask that parents every list row. Destroying it in UpdateData removes all rows
        /// at once.
        /// </summary>
        private RgContainer mMask;
        /// <summary>
        /// Pulsing highlight frame on the selected row. SelectSummon destroys the old one first, so
        /// only one exists.
        /// </summary>
        private RgSprite mLightItem;
        /// <summary>
        /// Detail layer for the card currently shown in a multi-unit reveal. ClickHead replaces it
        /// on each call.
        /// </summary>
        private RgContainer mPetCont;
        /// <summary>
        /// Bottom-row slot, 0 to 9, whose unit ClickHead last showed. Swipes move it by one.
        /// </summary>
        private int curIndex;
        /// <summary>
        /// Selection frame drawn on the chosen card's icon. Its alpha is driven by the timer
        /// registered in ClickHead.
        /// </summary>
        private RgSprite mSelectUnitLight;
        /// <summary>
        /// 3D summon view created by Change3DSence(true). Its isSkip flag is polled during the
        /// reveal to shorten it.
        /// </summary>
        private ESummon mESummon;
        /// <summary>
        /// Input blocker present only while the summon view is active.
        /// </summary>
        private RgSprite mMaskCollider;
        /// <summary>
        /// Allows ClickHead to swap the 3D model. It is false during the automatic first selection
        /// of a multi-unit reveal, because Change3DSence has already loaded that unit.
        /// </summary>
        private bool isShowModel;
        /// <summary>
        /// Colour cover created in AddStatic. It is hidden during a reveal and shown again when
        /// leaving the summon view.
        /// </summary>
        private RgTexture mBg;
        /// <summary>
        /// Full-screen backdrop of a reveal. It fades in, then fades out and is destroyed after the
        /// 3D view starts.
        /// </summary>
        public RgTexture mSummonBg1;
        /// <summary>
        /// Clip offset of the list panel, saved in SummonClick. UpdateData passes it to the new
        /// mask so the list reopens where the player had scrolled.
        /// </summary>
        private float mMaskOffsetPos;
        /// <summary>
        /// Style of the selected row. It persists across UpdateData, so the same row is selected
        /// again after a refresh.
        /// </summary>
        public SummonStyle selectStyle = SummonStyle.Jiushizhu;
        /// <summary>
        /// List row container by style. It is filled by the row builders and read by SelectSummon
        /// to place the highlight.
        /// </summary>
        private Dictionary<SummonStyle, RgContainer> itemDic = new Dictionary<SummonStyle, RgContainer>();
        /// <summary>
        /// Vertical position of the mask, saved in SummonClick and reused by UpdateData. It starts
        /// at 22 for the first build.
        /// </summary>
        private float mMaskPos = 22f;
        /// <summary>
        /// Books needed per summon. A ten-summon needs ten times this.
        /// </summary>
        private int mNeedBookCount = 1;
        /// <summary>
        /// Book scroll data by style, built from the scroll ids in UpdateData. SelectSummon and
        /// SummonClick read cost, num and count from it.
        /// </summary>
        private Dictionary<SummonStyle, SummonBookScroll> mBookDic = new Dictionary<SummonStyle, SummonBookScroll>();
        /// <summary>
        /// Ten points a card first flies to. They are indexed by the card's position in the result
        /// list.
        /// </summary>
        private Vector2[] mTenForPosArray = new Vector2[] { new Vector2(0, 55), new Vector2(-100, 25), new Vector2(-200, -15), new Vector2(-225, -100), new Vector2(-120, -185), new Vector2(0, -200), new Vector2(125, -185), new Vector2(225, -100), new Vector2(200, -15), new Vector2(100, 25)};
        /// <summary>
        /// Bottom-row slots: five on the left at x -415 to -115 and five on the right at 115 to
        /// 415, 75 apart. Each card ends in the slot picked by TenSummonOneUnit.
        /// </summary>
        private Vector2[] mTenBackPosArray = new Vector2[] { new Vector2(-415, -277), new Vector2(-340, -277), new Vector2(-265, -277), new Vector2(-190, -277), new Vector2(-115, -277), new Vector2(115, -277), new Vector2(190, -277), new Vector2(265, -277), new Vector2(340, -277), new Vector2(415, -277) };
        /// <summary>
        /// Icon container of each card by slot. ClickHead puts the selection frame on the entry for
        /// its index.
        /// </summary>
        private Dictionary<int, RgContainer> tenContDic = new Dictionary<int, RgContainer>();
        /// <summary>
        /// Slots already taken in the current multi-unit reveal. It is cleared in SummonClick
        /// before each summon.
        /// </summary>
        private List<int> tempList = new List<int>();
        /// <summary>
        /// Unit in each slot. It is used to find the slot of the highest-star unit and to move
        /// between slots on a swipe.
        /// </summary>
        private Dictionary<int, RDUnit> tenUnitDic = new Dictionary<int, RDUnit>();
        /// <summary>
        /// Seconds left on the Jiushizhu wait. It is reset from timejesu in UpdateData and
        /// decremented once a second by the mask's timer. Both on-screen clocks only read it.
        /// </summary>
        private int mSecond;
        private Vector3 tPanelPos = Vector3.zero;
        /// <summary>
        /// Sets up the window. When a guide runs, it moves the guide on by one index only if the
        /// guide is at the exact step and index that leads here. For example, Step_one_one at index
        /// 3 becomes index 4 before the forced guide starts.
        /// </summary>
        public override void Init(UMain _uMain)
        {
            mRt = _uMain;
            AddStatic();
            if (mWinSummon != null && mWinSummon.tf != null)
            {
                UtilUI.SetWinNewEffect2(mWinSummon, null);
            }
            if (Cf.IS_GUIDE)
            {
                UtilG.Log("Cf.GUIDE_STEP=============================" + Cf.GUIDE_STEP);
                UtilG.Log("Cf.GUIDE_STEP_IDX=============================" + Cf.GUIDE_STEP_IDX);
                if (Cf.IsHaveGuide(Cf.GuideStep.Step_one_one) && Cf.GUIDE_STEP == Cf.GuideStep.Step_one_one)
                {
                    if (Cf.GUIDE_STEP_IDX == 3)
                    {
                        Cf.GUIDE_STEP_IDX = 4;
                        GuideManager.DoCompulsionGuide(this, UI.instance.uMain);
                    }
                }
                else if (Cf.IsHaveGuide(Cf.GuideStep.Step_one_two) && Cf.GUIDE_STEP == Cf.GuideStep.Step_one_two)
                {
                    if (Cf.GUIDE_STEP_IDX == 2)
                    {
                        Cf.GUIDE_STEP_IDX = 3;
                        GuideManager.DoCompulsionGuide(this, UI.instance.uMain);
                    }
                }
                else if (Cf.IsHaveGuide(Cf.GuideStep.Step_three))
                {
                    if (Cf.GUIDE_STEP == Cf.GuideStep.Step_three)
                    {
                        if (Cf.GUIDE_STEP_IDX == 2)
                        {
                            Cf.GUIDE_STEP_IDX = 3;
                            GuideManager.DoCompulsionGuide(this, UI.instance.uMain);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Draws the parts of the window that do not change with the selection and sends the
        /// summon-data request. The list rows are built later by UpdateData, which reads
        /// Dt.inst.dSummon.
        /// </summary>
        private void AddStatic()
        {
            mBg = UtilUI.CreateColorCoverLayer(this, 1f);
            // The world light is turned to zero angles while the window is open. CloseWin sets it
            // back to (0, 20, 0).
            World.mLight.transform.localEulerAngles = new Vector3(0, 0, 0);
            // Any previous root is destroyed first, so calling this again does not stack a second
            // window.
            mWinSummon = UtilG.Destory(mWinSummon);
            mWinSummon = RgCreator.CreateContainer(this, "mWinSummon", 0, 0f, 0, 0);
            mWinSummon.SetPanel(false).depth = 3;
            RgSprite frame_4 = RgCreator.CreateSprite(mWinSummon, "internalNGUI/Atlas/Base/Base", "panel_bg_7", 242, -6, 1);
            frame_4.SetStyle(UIBasicSprite.Type.Sliced);
            frame_4.SetWH(458, 626);
            RgSprite closeSp = RgCreator.CreateSprite(mWinSummon, "internalNGUI/Atlas/Base/Base", "close_btn", 418, 284, 2);
            UIEventListener tEvent_7 = closeSp.GetEventLis();
            tEvent_7.onClick += CloseWin;
            RgSprite summonCountBg = RgCreator.CreateSprite(mWinSummon, "internalNGUI/Atlas/Base/Base", "panel_name_bg", 248, 290, 2);
            RgSprite creatText = RgCreator.CreateSprite(mWinSummon, "internalNGUI/Atlas/Text/Text", "shishenzhaohuan", 248, 292, 3);
            RgSprite frame_5 = RgCreator.CreateSprite(mWinSummon, "internalNGUI/Atlas/Base/Base", "panel_box_2", 241, 21, 2);
            frame_5.SetStyle(UIBasicSprite.Type.Sliced);
            frame_5.SetWH(424, 454);
            RgSprite summonSp = RgCreator.CreateSprite(mWinSummon, "internalNGUI/Atlas/Base/Base", "bg_5", 104, -255, 3);
            RgSprite summonText = RgCreator.CreateSprite(mWinSummon, "internalNGUI/Atlas/Text/Text", "zhaohuan", 104, -240, 5);
            // Pressed-state sprite, shown only while the button is held through the onPress
            // handler below.
            RgSprite tPress = RgCreator.CreateSprite(mWinSummon, "internalNGUI/Atlas/Base/Base", "bg_1", 104, -255, 4);
            tPress.active = false;
            UIEventListener summonTouch = summonSp.GetEventLis();
            // The listener parameter carries the summon count. SummonClick reads it back as 1 here
            // and 10 on the ten button, and uses it to scale prices and choose the request form.
            summonTouch.parameter = 1;
            summonTouch.onClick += SummonClick;
            summonTouch.onPress += delegate (GameObject _obj, bool _press)
            {
                tPress.active = _press;
            };
            RgSprite summonSpTen = RgCreator.CreateSprite(mWinSummon, "internalNGUI/Atlas/Base/Base", "bg_5", 317, -255, 3);
            summonSpTen.SetStyle(UIBasicSprite.Type.Sliced);
            summonSpTen.SetWH(270, 85);
            RgSprite summonTextTen = RgCreator.CreateSprite(mWinSummon, "internalNGUI/Atlas/Text/Text", "shilianzhaohuan", 323, -240, 5);
            // Small badge drawn over the ten-summon button at a high depth.
            RgSprite creatTextTen = RgCreator.CreateSprite(mWinSummon, "internalNGUI/Atlas/Base/Base", "jiuzhe", 215.8f, -237.8f, 10);
            RgSprite tPressTen = RgCreator.CreateSprite(mWinSummon, "internalNGUI/Atlas/Base/Base", "btn_3", 317, -255, 4);
            tPressTen.SetStyle(UIBasicSprite.Type.Sliced);
            tPressTen.SetWH(270, 90);
            tPressTen.active = false;
            UIEventListener summonTouchTen = summonSpTen.GetEventLis();
            summonTouchTen.parameter = 10;
            summonTouchTen.onClick += SummonClick;
            summonTouchTen.onPress += delegate (GameObject _obj, bool _press)
            {
                tPressTen.active = _press;
            };
            // Only the request is sent here. Rows appear when UpdateData runs with the loaded
            // data.
            RgNetwork.SendHttp(mRt, "summon", string.Empty);
        }
        /// <summary>
        /// Rebuilds the whole list from Dt.inst.dSummon. The mask is destroyed with all its rows,
        /// and the dictionaries and row counter are reset. Rows are then added in a fixed order:
        /// Jiushizhu first, one row per book scroll in server order, then Gem and Friend. The
        /// reveal's confirm buttons call it again to refresh counts and prices.
        /// </summary>
        public void UpdateData()
        {
            mRDSummon = Dt.inst.dSummon;
            mMask = UtilG.Destory(mMask);
            // Recreated at the saved position mMaskPos and clip offset mMaskOffsetPos. After a
            // summon, the list therefore keeps the place where the player had scrolled.
            mMask = UtilUI.CreateMask(mWinSummon, new Vector3(242, mMaskPos, 0), new Vector4(0, 0, 420, 436), 4, 0, true, new Vector2(0, mMaskOffsetPos));
            itemDic.Clear();
            mBookDic.Clear();
            tenContDic.Clear();
            itemCount = 0;
            // mSecond must be set before JiuShiZhuSummon, which reads it to decide whether the row
            // shows a countdown.
            mSecond = Dt.inst.dSummon.timejesu;
            MDele.MCallback tDealSecond = delegate ()
            {
                mSecond--;
            };
            // This single ticker is the only place mSecond is changed. The row clock and the
            // detail clock format whatever value it holds.
            mMask.RegisterTimedUpdate(tDealSecond, 1f);
            JiuShiZhuSummon();
            if (mRDSummon != null)
            {
                if (mRDSummon.scroll != null && mRDSummon.scroll.Count > 0)
                {
                    for (int i = 0; i < mRDSummon.scroll.Count; i++)
                    {
                        SummonBookScroll book = mRDSummon.scroll[i];
                        // Keyed by the scroll id cast to SummonStyle. A repeated id keeps the
                        // first entry.
                        if (!mBookDic.ContainsKey((SummonStyle)book.id))
                        {
                            mBookDic.Add((SummonStyle)book.id, book);
                        }
                        BookSummon(book);
                    }
                }
                // Gem and Friend rows are added only when the summon data exists. Jiushizhu is
                // always added, so SelectSummon always has a row to fall back on.
                GemSummon();
                FriendSummon();
            }
            // Reapplies the previous selection, or Jiushizhu if that row was not rebuilt.
            SelectSummon(selectStyle);
            // Two guide steps at index 8 jump to a new step at index 1 here, once the list exists
            // for the forced guide to point at.
            if (Cf.IS_GUIDE)
            {
                if (Cf.GUIDE_STEP == Cf.GuideStep.Step_nine)
                {
                    if (Cf.GUIDE_STEP_IDX == 8)
                    {
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_nine_one;
                        Cf.GUIDE_STEP_IDX = 1;
                        GuideManager.DoCompulsionGuide(this, UI.instance.uMain);
                    }
                }
                else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_eight)
                {
                    if (Cf.GUIDE_STEP_IDX == 8)
                    {
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_fifty_two;
                        Cf.GUIDE_STEP_IDX = 1;
                        GuideManager.DoCompulsionGuide(this, UI.instance.uMain);
                    }
                }
            }
        }
        /// <summary>
        /// Adds the Jiushizhu row. It has no price line; instead it shows a dark overlay and a
        /// countdown while mSecond is positive.
        /// </summary>
        private void JiuShiZhuSummon()
        {
            RgContainer item = RgCreator.CreateContainer(mMask, "item", 0, 162 - itemCount * 110);
            RgSprite frame_15 = RgCreator.CreateSprite(item, "internalNGUI/Atlas/Base/Base", "panel_bg_10", 0, 0, 0);
            frame_15.SetStyle(UIBasicSprite.Type.Sliced);
            frame_15.SetWH(400, 100);
            frame_15.SetDragScroll(mMask.parent.tf);
            UIEventListener contTouch = frame_15.GetEventLis(true, true, item);
            UtilUI.SetBoredTips(this, contTouch, Lang.inst().Get(2, 141));
            RgCreator.CreateSprite(item, "internalNGUI/Atlas/IconItem/IconItem", "icon_pub_lottery", -151, 0, 1);
            RgCreator.CreateSprite(item, "internalNGUI/Atlas/Base/Base", "head_frame", -151f, 0f, 2);
            RgLabel tName = RgCreator.CreateText(item, Lang.inst().Get(2, 142), -100, 18.6f, 2, 28, UIWidget.Pivot.Left, 0, 4209818623u);
            tName.SetOutline(2272548607u);
            RgLabel tNote = RgCreator.CreateText(item, Lang.inst().Get(2, 143), -100, -20, 2, 22, UIWidget.Pivot.Left, 0, 4209818623u);
            tNote.SetColor(Color.yellow);
            tNote.SetOutline(1967798015u);
            RgSprite tBgBlack = RgCreator.CreateSprite(item, "internalNGUI/Atlas/Base/Base", "panel_bg_10", 0, 0, 3);
            tBgBlack.SetStyle(UIBasicSprite.Type.Sliced);
            tBgBlack.SetWH(400, 100);
            tBgBlack.SetColor(Color.black);
            tBgBlack.SetAlpha(0.4f);
            tBgBlack.active = false;
            // The overlay is only shown while a wait is running.
            if (mSecond > 0) tBgBlack.active = true;
            RgLabel tTimeText = RgCreator.CreateText(item, string.Empty, 182, 20, 6, 25, UIWidget.Pivot.Right, 0, 4209818623u);
            RgSprite tIcon = RgCreator.CreateSprite(item, "internalNGUI/Atlas/Base/Base", "flag_46", 64, 20, 6);
            MDele.MCallback tDealSecond = delegate ()
            {
                // Formats mSecond as zero-padded hours, minutes and seconds. For 3725 seconds this
                // is 1 h 2 min 5 s, shown as 01:02:05. TimeSpan.Hours is only the hour part within
                // a day.
                TimeSpan t = new TimeSpan(0, 0, mSecond);
                string tHour = t.Hours + string.Empty;
                string tMin = t.Minutes + string.Empty;
                string tSecond = t.Seconds + string.Empty;
                if (t.Hours < 10) tHour = tHour.Insert(0, "0");
                if (t.Minutes < 10) tMin = tMin.Insert(0, "0");
                if (t.Seconds < 10) tSecond = tSecond.Insert(0, "0");
                tTimeText.Text = tHour + ":" + tMin + ":" + tSecond;
            };
            item.RegisterTimedUpdate(tDealSecond, 1f);
            // With no wait left, the ticker is removed at once and the overlay, clock and icon are
            // hidden. The row then looks like the other rows.
            if (mSecond <= 0)
            {
                item.UnRegisterTimedUpdate(tDealSecond);
                tBgBlack.active = false;
                tTimeText.active = false;
                tIcon.active = false;
            }
            itemCount++;
            itemDic.Add(SummonStyle.Jiushizhu, item);
            UIEventListener tTouch = frame_15.GetEventLis();
            // Clicking the row that is already selected does nothing, so the detail panel is not
            // rebuilt needlessly.
            tTouch.onClick += delegate (GameObject _obj)
            {
                if (selectStyle != SummonStyle.Jiushizhu)
                {
                    SelectSummon(SummonStyle.Jiushizhu);
                }
            };
        }
        /// <summary>
        /// Adds one row for a book scroll. The style comes from the scroll id and the background is
        /// tinted by BookColor. The labels show the level range from the lv string and the number
        /// of books owned.
        /// </summary>
        private void BookSummon(SummonBookScroll _book)
        {
            SummonStyle tStyle = (SummonStyle)_book.id;
            RgContainer item = RgCreator.CreateContainer(mMask, "item", 0, 162 - itemCount * 110);
            RgSprite tBookBg = RgCreator.CreateSprite(item, "internalNGUI/Atlas/Base/Base", "panel_bg_17", 0, 0, 0);
            tBookBg.SetStyle(UIBasicSprite.Type.Sliced);
            tBookBg.SetWH(400, 100);
            tBookBg.SetColor(BookColor(tStyle));
            tBookBg.SetDragScroll(mMask.parent.tf);
            UIEventListener tTouch = tBookBg.GetEventLis(true, true, item);
            UtilUI.SetBoredTips(this, tTouch, Lang.inst().Get(2, 141));
            RgSprite tIcon = RgCreator.CreateSprite(item, "internalNGUI/Atlas/IconItem/IconItem", "icon_award_" + _book.id, -151, 0, 1);
            RgSprite tFrame = RgCreator.CreateSprite(item, "internalNGUI/Atlas/Base/Base", "head_frame", -151f, 0f, 2);
            RgLabel tName = RgCreator.CreateText(item, RDItem.GetNameById(_book.id) + string.Empty, -100, 18.6f, 2, 28, UIWidget.Pivot.Left, 0, 4209818623u);
            tName.SetOutline(2272548607u);
            // lv must hold at least two comma-separated parts. For "3,5" the label reads "(3~5",
            // then the localized suffix and ")".
            string[] tSplit = _book.lv.Split(',');
            // Placed after the name using the name label's measured width, so it follows names of
            // any length.
            RgLabel tLv = RgCreator.CreateText(item, "(" + tSplit[0] + "~" + tSplit[1] + Lang.inst().Get(2, 144) + ")", -94 + tName.Width, 16f, 2, 20, UIWidget.Pivot.Left, 0, 723195391u);
            tLv.CancelOutline();
            RgLabel tTip = RgCreator.CreateText(item, Lang.inst().Get(2, 145) + ":", -100, -15, 2, 18, UIWidget.Pivot.Left, 0, 723195391u);
            tTip.CancelOutline();
            RgSprite tIconCost = RgCreator.CreateSprite(item, "internalNGUI/Atlas/IconItem/IconItem", "icon_award_" + _book.id, -34, -15, 1);
            tIconCost.SetWHScale(0.45f);
            // count is the number of books held. SummonClick compares it against mNeedBookCount
            // times the summon count.
            RgLabel tCostCount = RgCreator.CreateText(item, string.Empty + _book.count, -14, -15, 2, 20, UIWidget.Pivot.Left, 0, 723195391u);
            tCostCount.CancelOutline();
            itemCount++;
            // A second scroll with the same id would meet an existing key here.
            itemDic.Add(tStyle, item);
            UIEventListener tSelectTouch = tBookBg.GetEventLis();
            tSelectTouch.onClick += delegate (GameObject _obj)
            {
                if (selectStyle != tStyle)
                {
                    SelectSummon(tStyle);
                }
            };
        }
        /// <summary>
        /// Adds the Gem row. Its price line shows the gem balance Dt.inst.dCub.g over the
        /// single-summon price costgold, for example 120/30.
        /// </summary>
        private void GemSummon()
        {
            RgContainer item = RgCreator.CreateContainer(mMask, "item", 0, 162 - itemCount * 110);
            RgSprite frame_15 = RgCreator.CreateSprite(item, "internalNGUI/Atlas/Base/Base", "panel_bg_10", 0, 0, 0);
            frame_15.SetStyle(UIBasicSprite.Type.Sliced);
            frame_15.SetWH(400, 100);
            frame_15.SetDragScroll(mMask.parent.tf);
            UIEventListener contTouch = frame_15.GetEventLis(true, true, item);
            UtilUI.SetBoredTips(this, contTouch, Lang.inst().Get(2, 141));
            RgCreator.CreateSprite(item, "internalNGUI/Atlas/Base/Base", "item_1", -151, 0, 1);
            RgCreator.CreateSprite(item, "internalNGUI/Atlas/Base/Base", "head_frame", -151f, 0f, 2);
            RgLabel tName = RgCreator.CreateText(item, Lang.inst().Get(2, 146), -100, 18.6f, 2, 28, UIWidget.Pivot.Left, 0, 4209818623u);
            tName.SetOutline(2272548607u);
            // lvgold needs the same two-part comma form as a book's lv string.
            string[] tSplit = mRDSummon.lvgold.Split(',');
            RgLabel tLv = RgCreator.CreateText(item, "(" + tSplit[0] + "~" + tSplit[1] + Lang.inst().Get(2, 144) + ")", -94 + tName.Width, 16f, 2, 20, UIWidget.Pivot.Left, 0, 4209818623u);
            tLv.SetColor(723195391u);
            tLv.CancelOutline();
            RgLabel tTip = RgCreator.CreateText(item, Lang.inst().Get(2, 145) + ":", -100, -15, 2, 18, UIWidget.Pivot.Left, 0, 4209818623u);
            tTip.SetColor(723195391u);
            tTip.CancelOutline();
            RgSprite tIconCost = RgCreator.CreateSprite(item, "internalNGUI/Atlas/Base/Base", "gem_icon", -34, -15, 1);
            tIconCost.SetWHScale(0.45f);
            // The balance is read once when the row is built. It only changes on screen when
            // UpdateData rebuilds the list.
            RgLabel tCostCount = RgCreator.CreateText(item, string.Empty + Dt.inst.dCub.g + "/" + mRDSummon.costgold + string.Empty, -14, -15, 2, 20, UIWidget.Pivot.Left, 0, 4209818623u);
            tCostCount.SetColor(723195391u);
            tCostCount.CancelOutline();
            itemCount++;
            itemDic.Add(SummonStyle.Gem, item);
            UIEventListener tSelect = frame_15.GetEventLis();
            tSelect.onClick += delegate (GameObject _obj)
            {
                if (selectStyle != SummonStyle.Gem)
                {
                    SelectSummon(SummonStyle.Gem);
                }
            };
        }
        /// <summary>
        /// Adds the Friend row. It is laid out like the Gem row, but uses lvfrd, the friend balance
        /// Dt.inst.dCub.frd and the price costfrd.
        /// </summary>
        private void FriendSummon()
        {
            RgContainer item = RgCreator.CreateContainer(mMask, "item", 0, 162 - itemCount * 110);
            RgSprite frame_15 = RgCreator.CreateSprite(item, "internalNGUI/Atlas/Base/Base", "panel_bg_10", 0, 0, 0);
            frame_15.SetStyle(UIBasicSprite.Type.Sliced);
            frame_15.SetWH(400, 100);
            frame_15.SetDragScroll(mMask.parent.tf);
            UIEventListener contTouch = frame_15.GetEventLis(true, true, item);
            UtilUI.SetBoredTips(this, contTouch, Lang.inst().Get(2, 141));
            RgCreator.CreateSprite(item, "internalNGUI/Atlas/Base/Base", "item_6", -151, 0, 1);
            RgCreator.CreateSprite(item, "internalNGUI/Atlas/Base/Base", "head_frame", -151f, 0f, 2);
            RgLabel tName = RgCreator.CreateText(item, Lang.inst().Get(2, 147), -100, 18.6f, 2, 28, UIWidget.Pivot.Left, 0, 4209818623u);
            tName.SetOutline(2272548607u);
            string[] tSplit = mRDSummon.lvfrd.Split(',');
            RgLabel tLv = RgCreator.CreateText(item, "(" + tSplit[0] + "~" + tSplit[1] + Lang.inst().Get(2, 144) + ")", -94 + tName.Width, 16f, 2, 20, UIWidget.Pivot.Left, 0, 4209818623u);
            tLv.SetColor(723195391u);
            tLv.CancelOutline();
            RgLabel tTip = RgCreator.CreateText(item, Lang.inst().Get(2, 145) + ":", -100, -15, 2, 18, UIWidget.Pivot.Left, 0, 4209818623u);
            tTip.SetColor(723195391u);
            tTip.CancelOutline();
            RgSprite tIconCost = RgCreator.CreateSprite(item, "internalNGUI/Atlas/Base/Base", "flag_21", -34, -15, 1);
            tIconCost.SetWHScale(0.45f);
            RgLabel tCostCount = RgCreator.CreateText(item, string.Empty + Dt.inst.dCub.frd + "/" + mRDSummon.costfrd, -14, -15, 2, 20, UIWidget.Pivot.Left, 0, 4209818623u);
            tCostCount.SetColor(723195391u);
            tCostCount.CancelOutline();
            itemCount++;
            itemDic.Add(SummonStyle.Friend, item);
            UIEventListener tSelect = frame_15.GetEventLis();
            tSelect.onClick += delegate (GameObject _obj)
            {
                if (selectStyle != SummonStyle.Friend)
                {
                    SelectSummon(SummonStyle.Friend);
                }
            };
        }
        /// <summary>
        /// Marks a row as selected and rebuilds the left detail panel for it: the prices over the
        /// two buttons, the summon texture and, for two styles, a level banner. An unknown style
        /// falls back to Jiushizhu, whose row UpdateData always builds.
        /// </summary>
        public void SelectSummon(SummonStyle _style)
        {
            selectStyle = _style;
            if (!itemDic.ContainsKey(selectStyle))
            {
                selectStyle = SummonStyle.Jiushizhu;
                _style = SummonStyle.Jiushizhu;
            }
            // The old highlight is destroyed first, so only one row pulses at a time.
            mLightItem = UtilG.Destory(mLightItem);
            mLightItem = RgCreator.CreateSprite(itemDic[_style], "internalNGUI/Atlas/Base/Base", "frame_15", 0, 0, 8);
            mLightItem.SetStyle(UIBasicSprite.Type.Sliced);
            mLightItem.SetWH(420, 120);
            mLightItem.SetTweenTowardScale(1.02f, 1, UITweener.Style.PingPong);
            mUpdateCont = UtilG.Destory(mUpdateCont);
            mUpdateCont = RgCreator.CreateContainer(mWinSummon, "mUpdateCont", 0, 0);
            // Jiushizhu costs nothing, so its price shows 0 and the panel gets a countdown bar
            // instead. Both buttons get dark covers at depth 8. The ten-button cover always stays;
            // the single-button cover stays only while Dt.inst.dSummon.timejesu is positive.
            if (_style == SummonStyle.Jiushizhu)
            {
                RgLabel tSummonText = RgCreator.CreateText(mUpdateCont, Lang.inst().Get(2, 148), 80f, -276f, 6, 25, UIWidget.Pivot.Left, 0, 4209818623u);
                tSummonText.SetShadow(Color.black, 1f, 1f);
                RgLabel tGoldCount = RgCreator.CreateText(mUpdateCont, "NGUI/Font/num", string.Empty + 0, 312f, -276f, 6, 25, UIWidget.Pivot.Left, 0, 4209818623u);
                RgSprite tGoldIcon = RgCreator.CreateSprite(mUpdateCont, "internalNGUI/Atlas/Base/Base", "gold_icon", 305f, -276f, 5, UIWidget.Pivot.Right, 0);
                tGoldIcon.SetScale(0.45f);
                RgSprite tClockBg = RgCreator.CreateSprite(mUpdateCont, "internalNGUI/Atlas/Base/Base", "bg_5", 104, -255f, 8);
                tClockBg.SetColor(Color.black);
                tClockBg.SetAlpha(0.6f);
                tClockBg.GetCollider();
                tClockBg.active = true;
                if (Dt.inst.dSummon.timejesu > 0) tClockBg.active = true;
                else tClockBg.active = false;
                RgSprite tSummonBg = RgCreator.CreateSprite(mUpdateCont, "internalNGUI/Atlas/Base/Base", "bg_5", 317, -255, 8);
                tSummonBg.SetStyle(UIBasicSprite.Type.Sliced);
                tSummonBg.SetWH(270, 85);
                tSummonBg.SetColor(Color.black);
                tSummonBg.SetAlpha(0.6f);
                tSummonBg.GetCollider();
                RgSprite frame_16 = RgCreator.CreateSprite(mUpdateCont, "internalNGUI/Atlas/Base/Base", "panel_box_3", -235f, -258f, 2);
                frame_16.SetStyle(UIBasicSprite.Type.Sliced);
                frame_16.SetWH(450, 80);
                frame_16.SetAlpha(0.8f);
                RgSprite tClockBox = RgCreator.CreateSprite(mUpdateCont, "internalNGUI/Atlas/Base/Base", "flag_94", -235f, -276f, 3);
                tClockBox.SetStyle(UIBasicSprite.Type.Sliced);
                tClockBox.SetWH(426, 26);
                RgSprite tClockBar1 = RgCreator.CreateSprite(mUpdateCont, "internalNGUI/Atlas/Base/Base", "flag_92", -235f, -276f, 5);
                tClockBar1.SetStyle(UIBasicSprite.Type.Sliced);
                tClockBar1.SetWH(426, 26);
                // Left-pivoted at -235 - 213 = -448, the left edge of the 426-wide box centred at
                // -235. Changing its width therefore fills the bar from the left.
                RgSprite tClockBar2 = RgCreator.CreateSprite(mUpdateCont, "internalNGUI/Atlas/Base/Base", "flag_93", -235 - 213f, -276f, 4, UIWidget.Pivot.Left, 0);
                tClockBar2.SetStyle(UIBasicSprite.Type.Sliced);
                tClockBar2.SetWH(426, 26);
                RgLabel tTimeText = RgCreator.CreateText(mUpdateCont, Lang.inst().Get(2, 149), -235 - 212f, -245f, 3, 25, UIWidget.Pivot.Left, 0, 4209818623u);
                tTimeText.SetColor(Color.yellow);
                RgLabel tTimeClock = RgCreator.CreateText(mUpdateCont, string.Empty, -235f, -276f, 6, 25, UIWidget.Pivot.Center, 0, 4209818623u);
                MDele.MCallback tDealSecond = delegate ()
                {
                    TimeSpan t = new TimeSpan(0, 0, mSecond);
                    tTimeClock.Text = t.Hours + Lang.inst().Get(2, 157) + t.Minutes + Lang.inst().Get(2, 158) + t.Seconds + Lang.inst().Get(2, 159);
                    // The bar grows as the wait shrinks, measured against 22 hours (79200 s). With
                    // 19800 s left, the width is 426 * 59400 / 79200 = 319.5.
                    tClockBar2.Width = 426f * (22 * 60 * 60 - mSecond) / (22 * 60 * 60f);
                };
                mUpdateCont.RegisterTimedUpdate(tDealSecond, 1f);
                // With no wait left, the clock stops, shows a fixed localized text and the
                // single-button cover is hidden.
                if (mSecond <= 0)
                {
                    mUpdateCont.UnRegisterTimedUpdate(tDealSecond);
                    tTimeClock.Text = Lang.inst().Get(2, 151);
                    tClockBg.active = false;
                }
            }
            else
            {
                string tIconName = string.Empty;
                float tCost = 0;
                // Picks the price icon and the single-summon price. The book styles read the price
                // from mBookDic, so the selected book must have a scroll entry. Any other style
                // leaves an empty icon name and a price of 0.
                switch (_style)
                {
                    case SummonStyle.Weizhi:
                    case SummonStyle.Shenmi:
                    case SummonStyle.Water:
                    case SummonStyle.Fire:
                    case SummonStyle.Wind:
                    case SummonStyle.Light:
                    case SummonStyle.Dark:
                    case SummonStyle.LightOrDark:
                        tIconName = "gold_icon";
                        tCost = mBookDic[_style].cost;
                        break;
                    case SummonStyle.Gem:
                        tIconName = "gem_icon";
                        tCost = mRDSummon.costgold;
                        break;
                    case SummonStyle.Friend:
                        tIconName = "flag_21";
                        tCost = mRDSummon.costfrd;
                        break;
                    default:
                        break;
                }
                RgLabel tCountTen1 = RgCreator.CreateText(mUpdateCont, "NGUI/Font/num", string.Empty + tCost, 125f, -276f, 6, 25, UIWidget.Pivot.Center, 0, 4209818623u);
                // The icon sits just left of the centred price label, moved by half the label's
                // width.
                RgSprite tIconTen1 = RgCreator.CreateSprite(mUpdateCont, "internalNGUI/Atlas/Base/Base", tIconName, 125 - tCountTen1.Width / 2, -276f, 5, UIWidget.Pivot.Right, 0);
                tIconTen1.SetScale(0.45f);
                // The ten-summon price is ten single prices less 10 percent. A price of 100 shows
                // 900, which matches the check in SummonClick.
                RgLabel tCountTen2 = RgCreator.CreateText(mUpdateCont, "NGUI/Font/num", string.Empty + tCost * 10 * 0.9f, 294f, -276f, 6, 25, UIWidget.Pivot.Left, 0, 4209818623u);
                RgSprite tIconTen2 = RgCreator.CreateSprite(mUpdateCont, "internalNGUI/Atlas/Base/Base", tIconName, 289f, -276f, 5, UIWidget.Pivot.Right, 0);
                tIconTen2.SetScale(0.45f);
            }
            // The texture name uses the style's numeric value, so Gem loads summon_texture_2 and
            // Weizhi loads summon_texture_20001.
            RgTexture tSummonTexture = RgCreator.CreateTexture(mUpdateCont, "externalNGUI/Textures/summon_texture_" + (int)_style, "summon_texture_" + (int)_style, -235, 0, 1);
            tSummonTexture.SetWH(472, 622);
            // Weizhi looks up the scroll whose id is 20001, its own enum value. It prints that
            // scroll's level range with the comma turned into a dash. No banner is drawn if no
            // such scroll exists.
            if (_style == SummonStyle.Weizhi)
            {
                SummonBookScroll book = null;
                for (int i = 0; i < mRDSummon.scroll.Count; i++)
                {
                    if (mRDSummon.scroll[i].id == 20001)
                    {
                        book = mRDSummon.scroll[i];
                        break;
                    }
                }
                if (book != null)
                {
                    RgLabel tLv = RgCreator.CreateText(mUpdateCont, "NGUI/Font/num", book.lv.Replace(',', '-'), -310, -197, 10, 48, UIWidget.Pivot.Center, 0, 4209818623u);
                    tLv.CancelOutline();
                    tLv.SetColor(488503039u);
                }
            }
            else if (_style == SummonStyle.Jiushizhu)
            {
                // The Jiushizhu banner is fixed text, not taken from server data.
                RgLabel tLv = RgCreator.CreateText(mUpdateCont, "NGUI/Font/num", "3-5", -244, -189, 10, 50, UIWidget.Pivot.Center, 0, 4209818623u);
                tLv.SetOutline(1478495104u, 3f, 3f);
                tLv.SetGradient(4294967295u, 1761542399u);
            }
        }
        /// <summary>
        /// Handles both summon buttons. It hides the ticker, saves the list's scroll state for the
        /// next UpdateData, and clears the slot records of any earlier reveal. It then either sends
        /// a free Jiushizhu request at once, or checks books and balance for the selected style
        /// before sending. Only Gem asks for confirmation first.
        /// </summary>
        public void SummonClick(GameObject _obj)
        {
            // The flag and ticker are turned back on by the cancel paths below and by the reveal's
            // confirm buttons.
            Cf.IS_SHOWRUNHORSE_FORSUMMON = false;
            if (mRt.uRunHorse != null && mRt.uRunHorse.mCont != null)
            {
                mRt.uRunHorse.mCont.active = false;
            }
            // 1 or 10, from the parameter set in AddStatic.
            int tValue = (int)RgView.GetListener(_obj).parameter;
            UIPanel mPanel = mMask.parent.tf.GetComponent<UIPanel>();
            // Saved here because the reveal ends with UpdateData, which rebuilds the mask from
            // these values.
            mMaskPos = mMask.tf.parent.localPosition.y;
            mMaskOffsetPos = mPanel.clipOffset.y;
            // Cleared before each summon so TenSummonOneUnit starts with all ten slots free.
            // tenContDic is cleared separately in UpdateData.
            tempList.Clear();
            tenUnitDic.Clear();
            if (Cf.IS_GUIDE)
            {
                if (Cf.GUIDE_STEP == Cf.GuideStep.Step_one_two)
                {
                    if (Cf.GUIDE_STEP_IDX == 4)
                    {
                        GuideManager.DoCompulsionGuide(this, UI.instance.uMain);
                    }
                }
            }
            // Jiushizhu sends a=11 with no balance check and no count flag, so both buttons send
            // the same request. SelectSummon covers its buttons while the wait runs.
            if (selectStyle == SummonStyle.Jiushizhu)
            {
                RgNetwork.SendHttp(mRt, "action", "&key=c1&a=" + 11);
            }
            else
            {
                // Both conditions start as met, so a style outside the switch sends type 0 with
                // the default label.
                int tSummonType = 0;
                string summonText = Lang.inst().Get(1, 2);
                bool summonCondition = true;
                bool tCost = true;
                switch (selectStyle)
                {
                    case SummonStyle.Gem:
                        // Gem and Friend send request types 1 and 2, which differ from their enum
                        // values 2 and 3.
                        tSummonType = 1;
                        summonText = Lang.inst().Get(1, 1);
                        // One summon needs costgold gems; ten need costgold * 10 * 0.9. With
                        // costgold 30, that is 270.
                        if (Dt.inst.dCub.g >= (tValue == 1 ? mRDSummon.costgold : mRDSummon.costgold * tValue * 0.9f))
                        {
                            tCost = true;
                        }
                        else
                        {
                            tCost = false;
                        }
                        break;
                    case SummonStyle.Friend:
                        tSummonType = 2;
                        summonText = Lang.inst().Get(1, 3);
                        // The same rule as Gem, applied to the friend balance and costfrd.
                        if (Dt.inst.dCub.frd >= (tValue == 1 ? mRDSummon.costfrd * tValue : mRDSummon.costfrd * tValue * 0.9f))
                        {
                            tCost = true;
                        }
                        else
                        {
                            tCost = false;
                        }
                        break;
                    case SummonStyle.Weizhi:
                    case SummonStyle.Shenmi:
                    case SummonStyle.Water:
                    case SummonStyle.Fire:
                    case SummonStyle.Wind:
                    case SummonStyle.Light:
                    case SummonStyle.Dark:
                    case SummonStyle.LightOrDark:
                        // A book sends its own num as the request type. It needs both enough books
                        // (mNeedBookCount * count, so 10 for a ten-summon) and enough
                        // Dt.inst.dCub.s to pay the book's cost. The cost uses the same ten-summon
                        // discount.
                        tSummonType = mBookDic[selectStyle].num;
                        if (mBookDic[selectStyle].count >= mNeedBookCount * tValue)
                        {
                            summonCondition = true;
                        }
                        else
                        {
                            summonCondition = false;
                        }
                        if (Dt.inst.dCub.s >= (tValue == 1 ? mBookDic[selectStyle].cost : mBookDic[selectStyle].cost * tValue * 0.9f))
                        {
                            tCost = true;
                        }
                        else
                        {
                            tCost = false;
                        }
                        break;
                    default:
                        break;
                }
                if (summonCondition == true)
                {
                    if (tCost == true)
                    {
                        // Sends the request: a=type for one summon, plus &c=1 for ten. Any other
                        // count sends nothing. In the Step_one_two guide, the guide overlay is
                        // dropped before sending.
                        MDele.MCallback tSummonCall = delegate ()
                        {
                            if (Cf.IS_GUIDE)
                            {
                                if (Cf.GUIDE_STEP == Cf.GuideStep.Step_one_two)
                                {
                                    GuideManager.ShelterGuide();
                                }
                            }
                            if (tValue == 1)
                            {
                                RgNetwork.SendHttp(mRt, "action", "&key=c1&a=" + tSummonType);
                            }
                            else if (tValue == 10)
                            {
                                RgNetwork.SendHttp(mRt, "action", "&key=c1&a=" + tSummonType + "&c=1");
                            }
                            if (mRt.uRunHorse != null && mRt.uRunHorse.mCont != null)
                            {
                                mRt.uRunHorse.mCont.active = false;
                            }
                        };
                        // Only Gem asks for confirmation, showing the price and level range.
                        // Cancelling brings the ticker back; other styles send straight away.
                        if (selectStyle == SummonStyle.Gem)
                        {
                            string[] tSplit = mRDSummon.lvgold.Split(',');
                            UWinTool.ShowSubmitAlert(mWinSummon, Lang.inst().Get(2, 153, tValue == 1 ? Dt.inst.dSummon.costgold : Dt.inst.dSummon.costgold * tValue * 0.9f, summonText, tSplit[0], tSplit[1]), 10, tSummonCall, delegate ()
                            {
                                if (mRt.uRunHorse != null && mRt.uRunHorse.mCont != null)
                                {
                                    mRt.uRunHorse.mCont.active = true;
                                    Cf.IS_SHOWRUNHORSE_FORSUMMON = true;
                                }
                            }, 2);
                        }
                        else
                        {
                            tSummonCall();
                        }
                    }
                    else if (summonText.Equals(Lang.inst().Get(1, 1)))
                    {
                        UWinTool.ShowSubmitAlert(mWinSummon, Lang.inst().Get(2, 103), 10, delegate ()
                        {
                            mRt.RemoveInitial();
                            mRt.UpdateUBg();
                            mRt.UpdateWinFirstPay();
                            mRt.RemoveWinSummon();
                        }, delegate ()
                        {
                            if (mRt.uRunHorse != null && mRt.uRunHorse.mCont != null)
                            {
                                mRt.uRunHorse.mCont.active = true;
                                Cf.IS_SHOWRUNHORSE_FORSUMMON = true;
                            }
                        }, 5);
                    }
                    else
                    {
                        UWinTool.ShowSubmitAlert(mWinSummon, Lang.inst().Get(2, 154, summonText), 10, delegate ()
                        {
                            if (mRt.uRunHorse != null && mRt.uRunHorse.mCont != null)
                            {
                                mRt.uRunHorse.mCont.active = true;
                                Cf.IS_SHOWRUNHORSE_FORSUMMON = true;
                            }
                        });
                    }
                }
                else
                {
                    UWinTool.ShowSubmitAlert(mWinSummon, Lang.inst().Get(2, 155), 10, delegate ()
                    {
                    });
                }
            }
        }
        /// <summary>
        /// Receives the units of a summon and plays the reveal. Units come from _list and from
        /// _mcid, a comma-separated list of kind ids resolved with RDUnit.GetBaseByKindId:
        /// "101,205" adds two units and "101" adds one. Exactly one unit gives the one-unit reveal;
        /// more give the card layout. Nothing happens if both inputs are empty.
        /// </summary>
        public void SummonSuccess(List<RDUnit> _list, string _mcid)
        {
            if (_list == null && string.IsNullOrEmpty(_mcid)) return;
            Cam.instance.MoveOutCameraScene(true);
            if (selectStyle == SummonStyle.Jiushizhu)
            {
                // A Jiushizhu result also calls FreeSummon(false) on the summon building.
                EHomeScene.instance.mBuildDic[Cf.BuildEnum.Summon].FreeSummon(false);
            }
            List<RDUnit> tList = new List<RDUnit>();
            if (_list != null)
            {
                for (int i = 0; i < _list.Count; i++)
                {
                    tList.Add(_list[i]);
                }
            }
            if (!string.IsNullOrEmpty(_mcid))
            {
                string[] tSplit = _mcid.Split(',');
                if (tSplit.Length > 1)
                {
                    for (int i = 0; i < tSplit.Length; i++)
                    {
                        RDUnit tUnit = RDUnit.GetBaseByKindId(UtilG.ConvertToInt32(tSplit[i]));
                        tList.Add(tUnit);
                    }
                }
                else
                {
                    RDUnit tUnit = RDUnit.GetBaseByKindId(UtilG.ConvertToInt32(_mcid));
                    tList.Add(tUnit);
                }
            }

            // A single result takes the one-unit path; any larger total uses the card layout.
            bool isOne = true;
            int tCountGod = tList.Count;
            if (tCountGod > 1)
            {
                isOne = false;
            }
            // A fresh depth-6 scene above the list. Any previous one is destroyed first.
            mSummonScene = UtilG.Destory(mSummonScene);
            mSummonScene = RgCreator.CreateContainer(this, "mSummonScene", 0, 0);
            mSummonScene.SetPanel(false).depth = 6;
            float delayTime = 0.01f;
            mSummonBg1 = UtilG.Destory(mSummonBg1);
            // Full-screen backdrop that starts transparent and has a collider. It fades in, the 3D
            // view is entered under it, then it fades down and is destroyed.
            mSummonBg1 = RgCreator.CreateTexture(mSummonScene, "internalNGUI/Textures/summon_bg_1", "summon_bg_1");
            mSummonBg1.GetCollider();
            mSummonBg1.SetAlpha(0);
            RgContainer tShowCont = RgCreator.CreateContainer(mSummonScene, "tShowCont", 0, 0);
            tShowCont.RegisterDelay(delegate ()
            {
                Sound.instance.Play("internalSound/Effect/music_shishenzhaohuan");
            }, 0.5f);
            // Starts the 2D part of the reveal. One unit waits 0.01 s and several wait 4 s before
            // tShowCall, unless the 3D view reports a skip.
            MDele.MCallback loadModel = delegate ()
            {
                if (isOne)
                {
                    delayTime = 0.01f;
                }
                else
                {
                    delayTime = 4f;
                }
                MDele.MCallback tShowCall = delegate ()
                {
                    // Near-black input blocker that fades to alpha 0.1 over 0.5 s. The rest of the
                    // reveal starts only when that fade ends.
                    RgSprite tBlack = RgCreator.CreateSprite(tShowCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0f, 0f, 1);
                    tBlack.SetStyle(UIBasicSprite.Type.Sliced);
                    tBlack.SetColor(Color.black);
                    tBlack.SetWH(1280f, 800f);
                    tBlack.SetAlpha(0);
                    tBlack.GetCollider();
                    TweenColor tAlphaTwo = tBlack.SetTweenTowardAlpha(0.1f, 0.5f, UITweener.Style.Once);
                    EventDelegate.Add(tAlphaTwo.onFinished, delegate ()
                    {
                        if (isOne)
                        {
                            // One-unit layout: shadow, invisible touch cover, name with element
                            // icon, star row and confirm button.
                            RgSprite tShadow = RgCreator.CreateSprite(tShowCont, "internalNGUI/Atlas/Base/Base", "ShadowPlanTex", 0f, -182f, 5, UIWidget.Pivot.Center);
                            tShadow.SetWH(180, 64);
                            RgSprite tIconCover = RgCreator.CreateSprite(tShowCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0f, 0f, 10);
                            tIconCover.SetWH(400, 400);
                            tIconCover.SetAlpha(0.01f);
                            RgLabel tUnitName = RgCreator.CreateText(tShowCont, tList[0].name, 9.7f, -215, 2, 25, UIWidget.Pivot.Center, 0, 4209818623u);
                            RgSprite tUnitType = RgCreator.CreateSprite(tShowCont, "internalNGUI/Atlas/Base/Base", "element_" + Cf.GetTexSuffixByElement(tList[0].element), 9.7f - tUnitName.Width / 2, -215f, 2, UIWidget.Pivot.Right, 0);
                            // Star-row offset chosen by star count. Counts 6 and 7 reuse the
                            // values for 1 and 2, because UnitStar draws star - 5 diamonds above
                            // five.
                            float tStepX = 0;
                            switch (tList[0].star)
                            {
                                case 1:
                                    tStepX = 0;
                                    break;
                                case 2:
                                    tStepX = -22.5f;
                                    break;
                                case 3:
                                    tStepX = -36.25f;
                                    break;
                                case 4:
                                    tStepX = -63.75f;
                                    break;
                                case 5:
                                    tStepX = -77.5f;
                                    break;
                                case 6:
                                    tStepX = 0;
                                    break;
                                case 7:
                                    tStepX = -22.5f;
                                    break;
                                default:
                                    break;
                            }
                            RgContainer tUnitStar = UnitStar(tShowCont, tList[0], tStepX, 198f, 12);
                            tUnitStar.SetScale(0.4f);
                            // In the first guide steps, the guide overlay is removed when the unit
                            // appears, and the guide is refreshed at index 4.
                            if (Cf.IS_GUIDE)
                            {
                                if (Cf.IsHaveGuide(Cf.GuideStep.Step_one_one) && Cf.GUIDE_STEP == Cf.GuideStep.Step_one_one)
                                {
                                    GuideManager.RemoveGuideCont();
                                    if (Cf.GUIDE_STEP_IDX == 4)
                                    {
                                        UI.instance.uMain.UpdateGuide();
                                    }
                                }
                                else if (Cf.IsHaveGuide(Cf.GuideStep.Step_one_two) && Cf.GUIDE_STEP == Cf.GuideStep.Step_one_two)
                                {
                                    GuideManager.RemoveGuideCont();
                                    if (Cf.GUIDE_STEP_IDX == 4)
                                    {
                                        UI.instance.uMain.UpdateGuide();
                                    }
                                }
                                else if (Cf.IsHaveGuide(Cf.GuideStep.Step_three))
                                {
                                    if (Cf.GUIDE_STEP == Cf.GuideStep.Step_three)
                                    {
                                        GuideManager.RemoveGuideCont();
                                        if (Cf.GUIDE_STEP_IDX == 4)
                                        {
                                            UI.instance.uMain.UpdateGuide();
                                        }
                                    }
                                }
                            }
                            RgSprite tBtnTen1 = RgCreator.CreateSprite(tShowCont, "internalNGUI/Atlas/Base/Base", "bg_3", 0f, -277, 2);
                            RgSprite tBtnTen2 = RgCreator.CreateSprite(tShowCont, "internalNGUI/Atlas/Text/Text", "shouqu", 0f, -277, 4);
                            RgSprite tBtnPress = RgCreator.CreateSprite(tShowCont, "internalNGUI/Atlas/Base/Base", "btn_3", 0f, -277, 3);
                            tBtnPress.active = false;
                            UIEventListener _listenTen1 = tBtnTen1.GetEventLis();
                            _listenTen1.onPress += delegate (GameObject _obj, bool _press)
                            {
                                tBtnPress.active = _press;
                            };
                            // Leaves the reveal in reverse order of entry: ticker back, camera
                            // out, 3D view off, list rebuilt, scene destroyed. Guide steps sitting
                            // at index 5 are then reported to the server, removed and moved to
                            // their next step.
                            _listenTen1.onClick += delegate (GameObject _obj)
                            {
                                if (mRt.uRunHorse != null && mRt.uRunHorse.mCont != null)
                                {
                                    mRt.uRunHorse.mCont.active = true;
                                    Cf.IS_SHOWRUNHORSE_FORSUMMON = true;
                                }
                                Cam.instance.MoveOutCameraScene(false);
                                Change3DSence(false);
                                UpdateData();
                                mSummonScene = UtilG.Destory(mSummonScene);
                                UtilG.Log("Cf.GUIDE_STEP========召唤后点击确定=========" + Cf.GUIDE_STEP);
                                UtilG.Log("Cf.GUIDE_STEP_IDX=====召唤后点击确定============" + Cf.GUIDE_STEP_IDX);
                                if (Cf.IsHaveGuide(Cf.GuideStep.Step_one_one) && Cf.GUIDE_STEP == Cf.GuideStep.Step_one_one)
                                {
                                    if (Cf.GUIDE_STEP_IDX == 5)
                                    {
                                        RgNetwork.SendHttp(mRt, "guide", "&a=" + UtilG.Int(Cf.GuideStep.Step_one_one));
                                        Cf.RemoveGuideInfo(Cf.GuideStep.Step_one_one);
                                        Cf.GUIDE_STEP = Cf.GuideStep.Step_one_two;
                                        Cf.GUIDE_STEP_IDX = 2;
                                        UI.instance.uMain.UpdateInitial(true);
                                        UI.instance.uMain.RemoveWinSummon();
                                    }
                                }
                                else if (Cf.IsHaveGuide(Cf.GuideStep.Step_one_two) && Cf.GUIDE_STEP == Cf.GuideStep.Step_one_two)
                                {
                                    if (Cf.GUIDE_STEP_IDX == 5)
                                    {
                                        RgNetwork.SendHttp(mRt, "guide", "&a=" + UtilG.Int(Cf.GuideStep.Step_one_two));
                                        Cf.RemoveGuideInfo(Cf.GuideStep.Step_one_two);
                                        Cf.GUIDE_STEP = Cf.GuideStep.Step_two;
                                        Cf.GUIDE_STEP_IDX = 1;
                                        UI.instance.uMain.RemoveInitial();
                                        Cam.instance.MoveOutCameraScene(true);
                                        UI.instance.uMain.RemoveWinSummon();
                                        UI.instance.uMain.UpdateGuide();
                                    }
                                }
                                else if (Cf.IsHaveGuide(Cf.GuideStep.Step_three))
                                {
                                    if (Cf.GUIDE_STEP == Cf.GuideStep.Step_three)
                                    {
                                        if (Cf.GUIDE_STEP_IDX == 5)
                                        {
                                            RgNetwork.SendHttp(mRt, "guide", "&a=" + UtilG.Int(Cf.GuideStep.Step_three));
                                            Cf.RemoveGuideInfo(Cf.GuideStep.Step_three);
                                            Cam.instance.MoveOutCameraScene(true);
                                            UI.instance.uMain.RemoveWinSummon();
                                            Cf.GUIDE_STEP = Cf.GuideStep.Step_four;
                                            Cf.GUIDE_STEP_IDX = 1;
                                            UWinTool.ShowElementRestraint(delegate ()
                                            {
                                                UI.instance.uMain.UpdateGuide();
                                            });
                                        }
                                    }
                                }
                            };
                            // The near-invisible 400x400 cover over the model opens the unit card
                            // when tapped.
                            UIEventListener _listnercil = tIconCover.GetEventLis(false, false);
                            _listnercil.onClick += delegate (GameObject _obj)
                            {
                                UWinTool.ShowMonsterCard(mSummonScene, null, null, 1, 1, 0, 65, 10, tList[0], false, -1000);
                            };
                        }
                        else
                        {
                            // Multi-unit layout. The skip button is removed and each unit gets a
                            // card, placed at once instead of tweened if the 3D view was skipped.
                            if (mESummon != null)
                            {
                                mESummon.RemoveSkipCont();
                            }
                            for (int i = 0; i < tList.Count; i++)
                            {
                                RDUnit tUnit = tList[i];
                                int index = i;
                                bool tSkip = true;
                                if (mESummon.isSkip) tSkip = false;
                                TenSummonOneUnit(tUnit, mSummonScene, index, tSkip);
                            }
                            // Skipping shrinks the following waits to a thousandth, so 2 s becomes
                            // 0.002 s.
                            float tDouble = 1f;
                            if (mESummon.isSkip)
                            {
                                tDouble = 0.001f;
                            }
                            mSummonScene.RegisterDelay(delegate ()
                            {
                                // Highest-star unit, keeping the earliest on ties. This is the
                                // same rule used for tShowUnit below, so the first card selected
                                // matches the model already loaded.
                                RDUnit maxUnit = tList[0];
                                for (int i = 0; i < tList.Count; i++)
                                {
                                    if (tList[i].star > maxUnit.star)
                                    {
                                        maxUnit = tList[i];
                                    }
                                }
                                GameObject tTouchEff = Util3D.PlayParticleEffect(mSummonScene.tf, "Effect/Rg/Prefab/zhaohuanshishen_UI_biankaung/Anniupeng001", new Vector3(0, -277, 0));
                                UtilG.SetTreeLayer(tTouchEff.transform, "Layer_UI");
                                mSummonScene.RegisterDelay(delegate ()
                                {
                                    // Finds the slot that unit landed in, since TenSummonOneUnit
                                    // assigns slots at random.
                                    foreach (KeyValuePair<int, RDUnit> item in tenUnitDic)
                                    {
                                        if (item.Value == maxUnit)
                                        {
                                            curIndex = item.Key;
                                            break;
                                        }
                                    }
                                    ClickHead(maxUnit, mSummonScene, curIndex);
                                    // Only after this automatic first selection may ClickHead
                                    // change the 3D model.
                                    isShowModel = true;
                                }, 0.5f * tDouble);
                            }, 2f * tDouble);
                        }
                    }, true);
                };
                tShowCont.RegisterDelay(tShowCall, delayTime);
                // Polled every frame. Once the 3D view sets isSkip, the container is replaced and
                // tShowCall runs at once instead of after the delay.
                tShowCont.RegisterUpdate(delegate ()
                {
                    if (mESummon.isSkip)
                    {
                        tShowCont = UtilG.Destory(tShowCont);
                        tShowCont = RgCreator.CreateContainer(mSummonScene, "tShowCont", 0, 0);
                        tShowCall.Invoke();
                    }
                });
            };
            // For a multi-unit result, the 3D view starts with the highest-star unit.
            RDUnit tShowUnit = tList[0];
            if (!isOne)
            {
                isShowModel = false;
                for (int i = 0; i < tList.Count; i++)
                {
                    if (tList[i].star > tShowUnit.star)
                    {
                        tShowUnit = tList[i];
                    }
                }
            }
            if (mSummonBg1 != null)
            {
                float tAlpha = 1;
                float tAlphaTwo = 0.1f;
                // In the Step_one_one and Step_one_two guides, the backdrop stays invisible (both
                // alphas 0) and the voice line is not played.
                if (Cf.IS_GUIDE)
                {
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_one_one) || Cf.IsHaveGuide(Cf.GuideStep.Step_one_two))
                    {
                        tAlpha = 0;
                        tAlphaTwo = 0;
                    }
                    else
                    {
                        Sound.instance.PlayGuide("c013");
                    }
                }
                else
                {
                    Sound.instance.PlayGuide("c013");
                }
                // After the 0.5 s fade-in, one unit enters the 3D view with loadModel as its
                // finish callback, so the 2D reveal waits for the view. Several units use view
                // style 2 and start loadModel at once.
                TweenColor tAlphaTween = mSummonBg1.SetTweenTowardAlpha(tAlpha, 0.5f, UITweener.Style.Once);
                EventDelegate.Add(tAlphaTween.onFinished, delegate ()
                {
                    UnityEngine.Object.Destroy(tAlphaTween);

                    if (isOne)
                    {
                        Change3DSence(true, loadModel, tShowUnit);
                    }
                    else
                    {
                        Change3DSence(true, null, tShowUnit, 2);
                        loadModel();
                    }
                    if (mRt.uHomeInfo != null)
                    {
                        mRt.uHomeInfo.active = false;
                    }
                    if (mRt.uHomeMenu != null)
                    {
                        mRt.uHomeMenu.active = false;
                    }
                    // The list window and its cover are hidden under the reveal.
                    // Change3DSence(false) shows them again.
                    if (mWinSummon != null)
                    {
                        mBg.active = false;
                        mWinSummon.active = false;
                    }
                    GameObject tEff = Util3D.PlayParticleEffect(mSummonScene.tf, "Effect/Rg/Prefab/2015-02-12/zhaohuanjiemian", new Vector3(0, 0, 0), 2.5f);
                    UtilG.SetTreeLayer(tEff.transform, "Layer_UI");
                    // Two seconds later, the backdrop fades to tAlphaTwo and is destroyed. The
                    // rest of the scene stays.
                    mSummonScene.RegisterDelay(delegate ()
                    {
                        if (mSummonBg1 != null)
                        {
                            TweenColor tAlphaTweenBack = mSummonBg1.SetTweenTowardAlpha(tAlphaTwo, 0.5f, UITweener.Style.Once);
                            EventDelegate.Add(tAlphaTweenBack.onFinished, delegate ()
                            {
                                UnityEngine.Object.Destroy(tAlphaTweenBack);
                                mSummonBg1 = UtilG.Destory(mSummonBg1);
                            }, true);
                        }
                    }, 2);
                }, true);
            }
        }
        /// <summary>
        /// Switches the home scene into the summon view (true) or back (false). Entering adds a
        /// near-transparent 1280x800 blocker, saves the scene camera, and creates a new ESummon
        /// with the given unit, finish callback and style. It also moves the summon building model
        /// to Layer_Unit. Leaving reverses each step and shows the home UI and the list window
        /// again.
        /// </summary>
        private void Change3DSence(bool _change, MDele.MCallback _finish = null, RDUnit _unit = null, int style = 1)
        {
            if (_change)
            {
                mMaskCollider = UtilG.Destory(mMaskCollider);
                mMaskCollider = RgCreator.CreateSprite(this, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 1);
                mMaskCollider.SetColor(Color.black);
                mMaskCollider.SetAlpha(0.01f);
                mMaskCollider.GetCollider();
                mMaskCollider.SetWH(1280, 800);
            }
            else
            {
                mMaskCollider = UtilG.Destory(mMaskCollider);
            }
            string tLayer = "Default";
            if (_change)
            {
                // Saved only on entry. Leaving restores whatever the last entry saved, which is
                // Vector3.zero before any entry.
                mCurCamPos = Cam.instance.cameraSceneTf.position;
                mCurCamRot = Cam.instance.cameraSceneTf.eulerAngles;
                if (mESummon != null)
                {
                    // An existing view is destroyed first, so at most one ESummon exists.
                    mESummon.Destory();
                }
                mESummon = ESummon.Create(mSummonScene, mRt, _unit, _finish, Cf.BuildEnum.Summon, style);
                tLayer = "Layer_Unit";
            }
            else
            {
                if (mRt.uHomeInfo != null)
                {
                    mRt.uHomeInfo.active = true;
                }
                if (mRt.uHomeMenu != null)
                {
                    mRt.uHomeMenu.active = true;
                }
                if (mWinSummon != null)
                {
                    mBg.active = true;
                    mWinSummon.active = true;
                }
                if (mESummon != null)
                {
                    mESummon.Destory();
                }
                Cam.instance.cameraSceneTf.position = mCurCamPos;
                Cam.instance.cameraSceneTf.eulerAngles = mCurCamRot;
                tLayer = "Default";
            }
            // Pets, the halo and every building container are hidden while in the summon view and
            // shown again on leaving.
            EHomeScene.instance.AIPetsActive(!_change);
            if (EHomeScene.instance.buildHaloEffect != null)
            {
                EHomeScene.instance.buildHaloEffect.active = !_change;
            }
            UtilG.SetTreeLayer(EHomeScene.instance.mBuildDic[Cf.BuildEnum.Summon].mModelGo.transform, tLayer);
            foreach (KeyValuePair<Cf.BuildEnum, EHomeAIHouse> item in EHomeScene.instance.mBuildDic)
            {
                item.Value.cont.active = !_change;
            }
            Cam.instance.SetBrightnessTweenBySkill(_change, null, 0.8f, 0.2f);
        }
        /// <summary>
        /// Scene camera position and rotation saved by Change3DSence on entry and restored on
        /// leaving.
        /// </summary>
        Vector3 mCurCamPos = Vector3.zero;
        Vector3 mCurCamRot = Vector3.zero;

        /// <summary>
        /// Places one result card of a multi-unit reveal. The card starts above the screen at y
        /// 800, optionally flies to its point in mTenForPosArray, and ends in a bottom-row slot.
        /// That slot is random but unique within one summon. _index must be 0 to 9, since it
        /// indexes the ten-entry arrays.
        /// </summary>
        private void TenSummonOneUnit(RDUnit _unit, RgContainer _parent, int _index, bool _tween = true)
        {
            RgContainer oneUnitCont = RgCreator.CreateContainer(_parent, "oneUnitCont", mTenForPosArray[_index].x, 800);
            oneUnitCont.SetScale(0.8f);
            // Random.Range with int arguments excludes the upper bound. tDelayOne is 1 to 4 and
            // tDelayTwo is 5 to 9, so the start delay tDelayOne / tDelayTwo lies between 1/9 and
            // 0.8 s.
            float tDelayOne = UnityEngine.Random.Range(1, 5);
            float tDelayTwo = UnityEngine.Random.Range(5, 10);
            int posIndex = UnityEngine.Random.Range(0, 5);
            // Cards 0 to 4 take a free slot among 0 to 4, the left half. For later cards, the
            // first draw from 0 to 4 is already taken once the first five have run. The loop then
            // redraws from 5 to 9, the right half, until it finds a free slot.
            if (_index < 5)
            {
                while (tempList.Contains(posIndex))
                {
                    posIndex = UnityEngine.Random.Range(0, 5);
                }
                tempList.Add(posIndex);
            }
            else
            {
                while (tempList.Contains(posIndex))
                {
                    posIndex = UnityEngine.Random.Range(5, 10);
                }
                tempList.Add(posIndex);
            }
            // Both maps are keyed by slot, which is the index ClickHead and the swipe handlers
            // use.
            tenUnitDic.Add(posIndex, _unit);
            // Tapping the card's icon shows that card through ClickHead with its slot.
            tenContDic.Add(posIndex, UtilIcon.GetUnitIcon(_unit, oneUnitCont, 0, 0f, 10, 1, 0, delegate ()
            {
                ClickHead(_unit, mSummonScene, posIndex);
            }, false, true, false));
            // Depth and sorting order 7 put the icon above the depth-6 reveal scene.
            tenContDic[posIndex].SetPanel(false).depth = 7;
            tenContDic[posIndex].SetPanel(false).sortingOrder = 7;
            if (_tween)
            {
                GameObject tEffect = Util3D.PlayParticleEffect(oneUnitCont.tf, "Effect/Rg/Prefab/zhaohuanshishen_UI_biankaung/zhaohuanshishen_choukapai_gensuixiaoguo", new Vector3(0, 0, 0));
                UtilG.SetTreeLayer(tEffect.transform, "Layer_UI");
                // After the random delay, a 1 s tween moves the card to its fly-in point. 1.5 s
                // later, a 0.1 s tween moves it into its slot, and the trail effect is destroyed
                // on landing.
                oneUnitCont.RegisterDelay(delegate ()
                {
                    TweenPosition tPosTween = oneUnitCont.SetTweenTowardPos(mTenForPosArray[_index].x, mTenForPosArray[_index].y, 1f, UITweener.Style.Once);
                    oneUnitCont.RegisterDelay(delegate ()
                    {
                        TweenPosition tPosTweenTwo = oneUnitCont.SetTweenTowardPos(mTenBackPosArray[posIndex].x, mTenBackPosArray[posIndex].y, 0.1f, UITweener.Style.Once);
                        EventDelegate.Add(tPosTweenTwo.onFinished, delegate ()
                        {
                            UnityEngine.Object.Destroy(tEffect);
                        });
                    }, 1.5f);
                }, tDelayOne / tDelayTwo);
            }
            else
            {
                // Without tweening, the card is set straight into its slot.
                oneUnitCont.SetPos(new Vector3(mTenBackPosArray[posIndex].x, mTenBackPosArray[posIndex].y, 0));
            }
        }
        /// <summary>
        /// Shows the detail layer for one card of a multi-unit reveal and lets the player swipe
        /// between slots. Each call replaces mPetCont and the selection frame, so only one detail
        /// layer exists. It also changes the 3D model once isShowModel is set.
        /// </summary>
        private void ClickHead(RDUnit _unit, RgContainer _parent, int _index)
        {
            mPetCont = UtilG.Destory(mPetCont);
            mPetCont = RgCreator.CreateContainer(_parent, "tPetCont", 0, 0);
            UtilUI.CreateCoverLayer(mPetCont, 1);
            mSelectUnitLight = UtilG.Destory(mSelectUnitLight);
            // Placed on tenContDic[_index], so _index must be a filled slot.
            mSelectUnitLight = RgCreator.CreateSprite(tenContDic[_index], "internalNGUI/Atlas/Base/Base", "frame_4", 0, 0, 12, UIWidget.Pivot.Center, 0);
            float lightTimer = 1.0f;
            int dir = 1;
            // Every 0.01 s the frame's alpha moves by 0.08, turning down at 1.0 and up at 0.2, so
            // it pulses between about 0.2 and 1.
            mPetCont.RegisterTimedUpdate(delegate ()
            {
                if (lightTimer <= 0.2f)
                {
                    dir = 1;
                }
                else if (lightTimer >= 1.0f)
                {
                    dir = -1;
                }
                lightTimer += dir * .08f;
                mSelectUnitLight.SetAlpha(lightTimer);
            }, 0.01f, false);
            if (mESummon != null && isShowModel)
            {
                mESummon.ChangeModel(_unit);
            }
            RgSprite tShadow = RgCreator.CreateSprite(mPetCont, "internalNGUI/Atlas/Base/Base", "ShadowPlanTex", 0f, -182f, 5, UIWidget.Pivot.Center);
            tShadow.SetWH(180, 64);
            RgSprite tIconCover = RgCreator.CreateSprite(mPetCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0f, 0f, 10);
            tIconCover.SetWH(400, 400);
            tIconCover.SetAlpha(0.01f);
            RgLabel tUnitName = RgCreator.CreateText(mPetCont, _unit.name, 22.6f, -215, 2, 25, UIWidget.Pivot.Center, 0, 4209818623u);
            RgSprite tUnitType = RgCreator.CreateSprite(mPetCont, "internalNGUI/Atlas/Base/Base", "element_" + Cf.GetTexSuffixByElement(_unit.element), 22.6f - tUnitName.Width / 2, -215f, 2, UIWidget.Pivot.Right, 0);
            // Star-row offset by star count, in the same form as the one-unit reveal.
            float tStepX = 0;
            switch (_unit.star)
            {
                case 1:
                    tStepX = 0;
                    break;
                case 2:
                    tStepX = -22.5f;
                    break;
                case 3:
                    tStepX = -36.25f;
                    break;
                case 4:
                    tStepX = -55f;
                    break;
                case 5:
                    tStepX = -77.5f;
                    break;
                case 6:
                    tStepX = 0;
                    break;
                case 7:
                    tStepX = -22.5f;
                    break;
                default:
                    break;
            }
            RgContainer tUnitStar = UnitStar(mPetCont, _unit, tStepX, 198f, 12);
            tUnitStar.SetScale(0.4f);
            RgSprite tBtnTen = RgCreator.CreateSprite(mPetCont, "internalNGUI/Atlas/Base/Base", "bg_3", 0f, -277, 2);
            RgSprite tBtnSure = RgCreator.CreateSprite(mPetCont, "internalNGUI/Atlas/Text/Text", "shouqu", 0f, -277, 4);
            RgSprite tBtnPress = RgCreator.CreateSprite(mPetCont, "internalNGUI/Atlas/Base/Base", "btn_3", 0f, -277, 3);
            tBtnPress.active = false;
            UIEventListener _listenTen = tBtnTen.GetEventLis();
            _listenTen.onPress += delegate (GameObject _obj, bool _press)
            {
                tBtnPress.active = _press;
            };
            // Ends the reveal like the one-unit confirm, but also re-adds and refreshes the ticker
            // messages. No guide steps are handled here.
            _listenTen.onClick += delegate (GameObject _obj)
            {
                if (mRt.uRunHorse != null && mRt.uRunHorse.mCont != null)
                {
                    Cf.IS_SHOWRUNHORSE_FORSUMMON = true;
                    mRt.uRunHorse.AddRunHorse();
                    mRt.uRunHorse.UpdateRunMess();
                }
                Cam.instance.MoveOutCameraScene(false);
                Change3DSence(false);
                UpdateData();
                mSummonScene = UtilG.Destory(mSummonScene);
            };
            UIEventListener _listnercil = tIconCover.GetEventLis(false, false);
            _listnercil.onClick += delegate (GameObject _obj)
            {
                UWinTool.ShowMonsterCard(mSummonScene, null, null, 1, 1, 0, 65, 10, _unit, false, -1000);
            };
            // Last horizontal drag delta, shared by both covers' handlers. It starts at 0 with
            // each new detail layer, so a tap without dragging does nothing.
            float tDeltaX = 0;
            curIndex = _index;
            _listnercil.onDrag += delegate (GameObject _obj, Vector2 delta)
            {
                tDeltaX = delta.x;
            };
            // On release, a rightward drag moves to the next slot and a leftward one to the
            // previous, within 0 to 9. Each move calls ClickHead again, which rebuilds this layer.
            _listnercil.onPress += delegate (GameObject _obj, bool _press)
            {
                if (!_press)
                {
                    if (tDeltaX > 0)
                    {
                        if (curIndex < 9)
                        {
                            curIndex++;
                            ClickHead(tenUnitDic[curIndex], mSummonScene, curIndex);
                        }
                    }
                    else if (tDeltaX < 0)
                    {
                        if (curIndex > 0)
                        {
                            curIndex--;
                            ClickHead(tenUnitDic[curIndex], mSummonScene, curIndex);
                        }
                    }
                }
            };
            // A wider 960x640 cover behind everything else, so a swipe anywhere on screen works.
            // It uses the same handlers as the model cover.
            RgSprite tBgCover = RgCreator.CreateSprite(mPetCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0f, 0f, 1);
            tBgCover.SetWH(960, 640);
            tBgCover.SetAlpha(0.01f);
            tBgCover.GetEventLis(false, false).onDrag += delegate (GameObject _obj, Vector2 delta)
            {
                tDeltaX = delta.x;
            };
            tBgCover.GetEventLis(false, false).onPress += delegate (GameObject _obj, bool _press)
            {
                if (!_press)
                {
                    if (tDeltaX > 0)
                    {
                        if (curIndex < 9)
                        {
                            curIndex++;
                            ClickHead(tenUnitDic[curIndex], mSummonScene, curIndex);
                        }
                    }
                    else if (tDeltaX < 0)
                    {
                        if (curIndex > 0)
                        {
                            curIndex--;
                            ClickHead(tenUnitDic[curIndex], mSummonScene, curIndex);
                        }
                    }
                }
            };
        }
        /// <summary>
        /// Draws a row of icons for a unit's stars. Up to five stars are drawn as stars; above
        /// five, star - 5 diamonds are drawn, so 7 stars give diamonds at x -3 and 107. Each icon
        /// is a tinted white shape with a mask on top, 110 apart, with depth rising per icon.
        /// </summary>
        private RgContainer UnitStar(RgContainer _parent, RDUnit _unit, float _x, float _y, int _detpth)
        {
            RgContainer mStar = RgCreator.CreateContainer(_parent, "mStar", _x, _y, _detpth);
            int level = 0;
            Color starColor = Color.white;
            string starIcon = "star";
            // A null unit draws nothing, because level stays 0.
            if (_unit != null)
            {
                if (_unit.star > 5)
                {
                    level = _unit.star - 5;
                    starIcon = "diamond";
                }
                else
                {
                    level = _unit.star;
                }
                // Tint rule: yellow when the unit is wakeable and has wake result data, the given
                // colour when it has wakeFromData, and grey otherwise.
                if (_unit.wakeable && _unit.wakeResultData != null)
                {
                    if (_unit.star > 5)
                    {
                        starColor = Color.yellow;
                    }
                    else
                    {
                        starColor = Color.yellow;
                    }
                }
                else if (_unit.wakeFromData != null)
                {
                    starColor = new Color(255, 0, 255);
                }
                else
                {
                    starColor = Color.grey;
                }
            }
            for (int i = 0; i < level; i++)
            {
                RgSprite starShadow = RgCreator.CreateSprite(mStar, "internalNGUI/Atlas/Base/Base", starIcon + "_white_big", -3 + 110 * i, 0f, 0 + i);
                starShadow.SetColor(starColor);
                RgSprite star = RgCreator.CreateSprite(mStar, "internalNGUI/Atlas/Base/Base", starIcon + "_mask_big", -3 + 110 * i, 0f, 1 + i);
            }
            return mStar;
        }
        /// <summary>
        /// Row tint for book rows by element style. Styles not listed, such as Weizhi and Shenmi,
        /// keep the default colour set first.
        /// </summary>
        private Color BookColor(SummonStyle _style)
        {
            Color tColor = new Color(0.8f, 0.72f, 0.54f);
            switch (_style)
            {
                case SummonStyle.Water:
                    tColor = new Color(0.36f, 0.63f, 1);
                    break;
                case SummonStyle.Fire:
                    tColor = new Color(1, 0.34f, 0.34f);
                    break;
                case SummonStyle.Wind:
                    tColor = new Color(0.36f, 0.64f, 0.63f);
                    break;
                case SummonStyle.Light:
                    tColor = new Color(0.98f, 1f, 0.2f);
                    break;
                case SummonStyle.Dark:
                    tColor = new Color(0.92f, 0.28f, 1f);
                    break;
                case SummonStyle.LightOrDark:
                    tColor = new Color(1, 0.64f, 0f);
                    break;
                default:
                    break;
            }
            return tColor;
        }
        /// <summary>
        /// Plays the window's closing effect. Only when it finishes does it reset the light to (0,
        /// 20, 0), close the base window, remove the summon window from mRt and refresh the initial
        /// view.
        /// </summary>
        public override void CloseWin(GameObject _go)
        {
            UtilUI.SetWinNewEffect3(mWinSummon, delegate ()
            {
                World.mLight.transform.localEulerAngles = new Vector3(0, 20, 0);
                base.CloseWin(_go);
                mRt.RemoveWinSummon();
                mRt.UpdateInitial(false);
            });
        }
        /// <summary>
        /// The values also act as ids. Jiushizhu's 11 is the action sent in SummonClick, the book
        /// values match the scroll ids cast in UpdateData, and every value names a texture in
        /// SelectSummon. Gem and Friend send request types 1 and 2, not these values.
        /// </summary>
        public enum SummonStyle
        {
            Undefined,
            Jiushizhu = 11,
            Weizhi = 20001,
            Shenmi = 20002,
            Water = 20003,
            Fire = 20004,
            Wind = 20005,
            Light = 20006,
            Dark = 20007,
            LightOrDark = 20008,
            Gem = 2,
            Friend = 3
        }
    }
}
