/*
 * Builds a prize-spin window with prize slots on a ring around a square grid, a button that spends
 * a free draw or a gem price, and a highlight that circles the ring and stops on the prize whose
 * id is Dt.inst.dPub.i. AddStatic draws the frame and sends the "pub" request, and the public
 * AddMessage, AddAwardItems and AddIGoBtn draw the balances, slots and button from Dt.inst data.
 * ClickGoBtn sends the "action" request, and TavernFinish registers BeginRound to run every frame.
 * When the spin stops, AddAwardDelay, AddAwardEffen and AddAwardDelayItem run in turn to show the
 * prize.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class UWinTavern : UWin
    {
        public UMain mRt;

        public RgContainer mTavernMain;
        public RgContainer mAwardItems;
        public RgContainer mGoBtnCont;
        public RgContainer mSubmitAlertCont;
        public RgContainer mAwardEffeCont;

        RgContainer mAwardContainer;


        /// <summary>
        /// Slot x positions, paired by index with mAwardY. Indices 0-3 run along the top row, 4-6
        /// down the right column, 7-9 back along the bottom and 10-11 up the left. Stepping the
        /// index therefore moves clockwise round the edge of a 4x4 grid, and slot 11 sits next to
        /// slot 0.
        /// </summary>
        float[] mAwardX = new float[] { -150, -53, 45, 146, 146, 146, 146, 45, -53, -150, -150, -150 };
        /// <summary>
        /// Slot y positions for the same twelve indices. Both arrays must keep the same length,
        /// since BeginRound wraps on mAwardX.Length and AddAwardItems indexes both by prize
        /// position.
        /// </summary>
        float[] mAwardY = new float[] { 92, 92, 92, 92, -1, -98, -198, -198, -198, -198, -98, -1 };


        RgLabel mGemText;
        RgLabel mGoldText;

        /// <summary>
        /// Highlight frame that BeginRound moves from slot to slot. It is created in AddAwardItems,
        /// so that method must run before a spin starts.
        /// </summary>
        RgSprite mThisAward;

        
        /// <summary>
        /// Screen-covering collider on the button container that blocks input while a spin runs. It
        /// is created for each paid or free spin and destroyed when the prize panel closes.
        /// </summary>
        RgSprite mGoBtnMask;

        /// <summary>
        /// Price or free-draw label under the button, rebuilt together with mPayIcon1 by four
        /// identical blocks. The icon exists only when no free draws remain.
        /// </summary>
        RgLabel mPayTxt1;
        RgSprite mPayIcon1;

        RgLabel mTimeTxt;

        MDele.MCallback _addBack;
        MDele.MCallback mEffeBack;


        /// <summary>
        /// Horizontal offset added to the button and slot containers and to the gem label made in
        /// TavernFinish, lining them up with the 240 x of the main panel.
        /// </summary>
        float mWinX = 240;

        /// <summary>
        /// Seconds accumulated since the highlight last moved.
        /// </summary>
        float mRoundCounter = 0;
        /// <summary>
        /// Seconds between highlight moves; starts at 0.1 and grows by 0.05 per move during the
        /// slow-down.
        /// </summary>
        float mRoundDeltaTime = 0.1f;
        /// <summary>
        /// Number of moves in the current spin, used both for the slow-down start and for the stop
        /// test.
        /// </summary>
        int mRoundTotal = 0;
        /// <summary>
        /// Slot the highlight is on, -1 before the first move so that the first increment lands on
        /// slot 0.
        /// </summary>
        int mRoundIdx = -1;
        /// <summary>
        /// Position in Dt.inst.dPub.list of the winning prize, found anew by BeginRound on each
        /// frame.
        /// </summary>
        int mAwardIdx = 0;
        int mAwardId = 0;

        RgContainer mAwardInfoCont;

        /// <summary>
        /// Stores the main UI, builds the static frame and plays the opening effect. When the
        /// tutorial is at step twenty, sub-step 4, it also advances the tutorial.
        /// </summary>
        public override void Init(UMain _uMain)
        {
            mRt = _uMain;

            AddStatic();

            if (mTavernMain != null && mTavernMain.tf != null)
            {

                UtilUI.SetWinNewEffect2(mTavernMain, null);
            }
                
           

            if(Cf.IS_GUIDE == true)
            {
                if (Cf.GUIDE_STEP == Cf.GuideStep.Step_twenty)
                {
                    if (Cf.GUIDE_STEP_IDX == 4)
                    {

                        UI.instance.uMain.UpdateGuide();

                    }

                }
             
            }



        }

        RgContainer mBgCont;

        /// <summary>
        /// Draws the frame: cover layer, main container, a side painting that slides in from the
        /// left, backgrounds, dividers, title and close button. It then sends the "pub" request;
        /// none of the data-driven parts are drawn here.
        /// </summary>
        private void AddStatic()
        {

          


            UtilUI.CreateColorCoverLayer(this);

            mTavernMain = (RgContainer)RgCreator.CreateContainer(this, "mTavernMain", 0, 0, 0, 0);
            // Depth 3 sets this panel's order; the effect container (depth 20) and the award panel
            // (depth 25) stack above it.
            mTavernMain.SetPanel().depth = 3;


            mBgCont = UWinTool.CreatPetPainted(this, -1000, -86, 5, 11, 2, true, 2, false);

            UtilUI.ContLeftShowEffect(mBgCont, -323, 0.35f, -800, 35);



            RgSprite tBg = (RgSprite)RgCreator.CreateSprite(mTavernMain, "internalNGUI/Atlas/Base/Base", "panel_bg_7", 240, -5, 1);
            tBg.SetStyle(UIBasicSprite.Type.Sliced);
            tBg.SetWH(464, 620);
            tBg.GetCollider();

            RgCreator.CreateSprite(mTavernMain, "internalNGUI/Atlas/Base/Base", "panel_name_bg", 240, 292, 4);




            RgSprite tBg1 = (RgSprite)RgCreator.CreateSprite(mTavernMain, "internalNGUI/Atlas/Base/Base", "panel_bg_2", 240, -42, 2);
            tBg1.SetStyle(UIBasicSprite.Type.Sliced);
            tBg1.SetWH(442, 424);

            RgSprite tBg2 = (RgSprite)RgCreator.CreateSprite(mTavernMain, "internalNGUI/Atlas/Base/Base", "panel_bar_2", 240, -267, 3);
            tBg2.SetStyle(UIBasicSprite.Type.Sliced);
            tBg2.SetWH(3, 452);
            // The bar is 3 wide by 452 high, so rotating it 90 degrees turns it into a horizontal
            // divider; the two bars below do the same.
            tBg2.tf.localEulerAngles = new Vector3(0, 0, 90);

            //分割线
            RgSprite tBg4 = (RgSprite)RgCreator.CreateSprite(mTavernMain, "internalNGUI/Atlas/Base/Base", "panel_bar_2", 240, 182, 3);
            tBg4.SetStyle(UIBasicSprite.Type.Sliced);
            tBg4.SetWH(3, 452);
            tBg4.tf.localEulerAngles = new Vector3(0, 0, 90);


            //分割线
            RgSprite tBg5 = (RgSprite)RgCreator.CreateSprite(mTavernMain, "internalNGUI/Atlas/Base/Base", "panel_bar_2", 240, 241, 3);
            tBg5.SetStyle(UIBasicSprite.Type.Sliced);
            tBg5.SetWH(3, 452);
            tBg5.tf.localEulerAngles = new Vector3(0, 0, 90);

            //物品展示背景
            RgSprite tBg6 = (RgSprite)RgCreator.CreateSprite(mTavernMain, "internalNGUI/Atlas/Base/Base", "panel_bg_1", 240, -42, 4);
            tBg6.SetStyle(UIBasicSprite.Type.Sliced);
            tBg6.SetWH(416, 400);
            tBg6.SetColor(0x907E4DFF);

            RgCreator.CreateSprite(mTavernMain, "internalNGUI/Atlas/Text/Text", "xuyuanchi", 240, 296, 7);



            //关闭按钮
            RgSprite tBg3 = (RgSprite)RgCreator.CreateSprite(mTavernMain, "internalNGUI/Atlas/Base/Base", "close_btn", 425, 288, 5);
            UIEventListener tBg3Lis = tBg3.GetEventLis(false, true);
            tBg3Lis.onClick += CloseWin;



            // Sends the "pub" request with an empty parameter string; the same request is sent
            // again when the countdown in AddAwardItems ends.
            RgNetwork.SendHttp(mRt, "pub", "", 0);



        }

        /// <summary>
        /// 进入按钮
        /// </summary>
        public void AddIGoBtn()
        {



            // Creates the button container at x 240, wires the button to ClickGoBtn and shows a
            // placeholder label. The delayed block below replaces that label after reading
            // Dt.inst.dPub.
            mGoBtnCont = (RgContainer)RgCreator.CreateContainer(mTavernMain, "mGoBtnCont", 0 + mWinX, 11, 5, 0);
            RgSprite tIGoBtn = (RgSprite)RgCreator.CreateSprite(mGoBtnCont, "internalNGUI/Atlas/Base/Base", "btn_4", 0, -54, 2);
            UIEventListener tIGoBtnLis = tIGoBtn.GetEventLis(true, true);
            tIGoBtnLis.onClick += ClickGoBtn;

            mPayTxt1 = (RgLabel)RgCreator.CreateText(mGoBtnCont, Lang.inst().Get(2, 161), 0, -95, 10, 25, UIWidget.Pivot.Center, 0f, 0xFAECBBFF);
            mPayTxt1.SetColor(0xFFFFFFFF);

            mGoBtnCont.RegisterDelay(() =>
            {


                mPayTxt1 = UtilG.Destory(mPayTxt1);
                mPayIcon1 = UtilG.Destory(mPayIcon1);


                // With free draws left, the label shows the remaining count. Otherwise it shows
                // the gem price wrapped in NGUI colour markup so the price renders yellow,
                // right-pivoted at x 20, with a half-size gem icon at x 40 beside it.
                if (Dt.inst.dPub.num > 0)
                {
                    mPayTxt1 = (RgLabel)RgCreator.CreateText(mGoBtnCont, Lang.inst().Get(2, 162, Dt.inst.dPub.num), 0, -95, 10, 25, UIWidget.Pivot.Center, 0f, 0xFAECBBFF);
                    mPayTxt1.SetColor(0xFFFFFFFF);

                }
                else
                {

                    mPayTxt1 = (RgLabel)RgCreator.CreateText(mGoBtnCont, Lang.inst().Get(2, 166) + "[ffff00]" + Dt.inst.dPub.g + "[-]", 20, -95, 10, 22, UIWidget.Pivot.Right, 0f, 0xFAECBBFF);
                    mPayTxt1.SetColor(0xFFFFFFFF);
                    mPayIcon1 = (RgSprite)RgCreator.CreateSprite(mGoBtnCont, "internalNGUI/Atlas/Base/Base", "gem_icon", 40, -95, 5);
                    mPayIcon1.SetWHScale(0.5f);

                }



            }, 1);


        }
        /// <summary>
        /// Gem balance that the gem label scrolls from on the next prize reveal. TavernFinish sets
        /// it to the balance after paying, and AddMessage and AddAwardDelayItem set it to
        /// Dt.inst.dCub.g.
        /// </summary>
        int mCacheGemNum = 0;


        /// <summary>
        /// Gold and gem balances captured before a spin; they are the start values for the scroll
        /// animations.
        /// </summary>
        int goldNum = 0;
        int gemNum = 0;

        /// <summary>
        /// Whether the current spin used a free draw; TavernFinish deducts the price from the
        /// cached gems only when this is false.
        /// </summary>
        bool Is_Free = false;
        /// <summary>
        /// Starts a spin. With free draws left it goes straight to the "action" request. Otherwise
        /// it checks the gem balance and either shows a shortage alert or asks the player to
        /// confirm the price.
        /// </summary>
        public void ClickGoBtn(GameObject _obj)
        {

            // The alert container is recreated on every click, so only one confirm or alert box
            // exists at a time.
            mSubmitAlertCont = UtilG.Destory(mSubmitAlertCont);
            mSubmitAlertCont = (RgContainer)RgCreator.CreateContainer(this, "mSubmitAlertCont", 0, 0, 5, 0);
            if (Dt.inst.dPub.num > 0)
            {
                Is_Free = true;
                    // Resetting the spin state before the request makes BeginRound start from slot
                    // 0 with the 0.1 s step; mRoundIdx -1 makes the first increment land on index
                    // 0.
                    mRoundCounter = 0;
                    mRoundDeltaTime = 0.1f;
                    mRoundTotal = 0;
                    mRoundIdx = -1;



                    RgNetwork.SendHttp(mRt, "action", "&key=h2", 2);

                    mGoBtnMask = (RgSprite)RgCreator.CreateSprite(mGoBtnCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0, -54, 15);
                    mGoBtnMask.SetStyle(UIBasicSprite.Type.Sliced);
                    // The size is three times the screen in app units, so the collider covers the
                    // whole screen wherever the button sits.
                    mGoBtnMask.SetWH(Cf.screenToAppWidth * 3, Cf.screenToAppHeight * 3);
                    mGoBtnMask.SetColor(0x08);
                    mGoBtnMask.GetCollider();


            }
            else
            {
                Is_Free = false;

               

                // Not enough gems for the price, for example 80 held against a price of 100. The
                // alert's confirm calls UpdateWinFirstPay and removes this window instead of
                // spinning.
                if (Dt.inst.dCub.g < Dt.inst.dPub.g)
                {

                    UWinTool.ShowSubmitAlert(mSubmitAlertCont, Lang.inst().Get(2, 103), 10, () =>
                    {
                        mRt.RemoveInitial();
                        mRt.UpdateUBg();
                        mRt.UpdateWinFirstPay();
                        mRt.RemoveWinTavern();

                        

                    }, null, 5, false, true);




                }
                else
                {
                    // Enough gems, so the confirm panel shows the price. Its confirm repeats the
                    // free path's steps and also resets mAwardIdx; its cancel only removes the
                    // panel.
                    UWinTool.SaleSurePanel(mSubmitAlertCont, Dt.inst.dPub.g, Cf.ItemKindEnum.Gem, 5, 10, () =>
                    {

                        UtilG.Log("开始摇奖了啊    ");

                        mAwardIdx = 0;

                        mSubmitAlertCont = UtilG.Destory(mSubmitAlertCont);

                        mGoBtnMask = (RgSprite)RgCreator.CreateSprite(mGoBtnCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0, -54, 15);
                        mGoBtnMask.SetStyle(UIBasicSprite.Type.Sliced);
                        mGoBtnMask.SetWH(Cf.screenToAppWidth * 3, Cf.screenToAppHeight * 3);
                        mGoBtnMask.SetColor(0x08);
                        mGoBtnMask.GetCollider();


                        mRoundCounter = 0;
                        mRoundDeltaTime = 0.1f;
                        mRoundTotal = 0;
                        mRoundIdx = -1;



                        RgNetwork.SendHttp(mRt, "action", "&key=h2", 2);



                    }, () =>
                    {

                        mSubmitAlertCont = UtilG.Destory(mSubmitAlertCont);

                    });
                    
                }

            }



        }

        /// <summary>
        /// Runs once the spin result is in: it updates the gem display, refreshes the price label
        /// for the new draw count and registers BeginRound to animate the highlight every frame.
        /// </summary>
        public void TavernFinish()
        {
            RDPub tTavernData = Dt.inst.dPub;

            if(Is_Free == false)
            {

                // On a paid spin the cached balance becomes the pre-spin gems minus the price,
                // e.g. 500 - 100 = 400, and the label scrolls from 500 to 400. On a free spin the
                // cached value is left as it was.
                mCacheGemNum = gemNum - Dt.inst.dPub.g;
            }

            if (mGemText == null)
            {


                // If AddMessage has not created the gem label yet, one is created here at x 369
                // instead of being scrolled.
                mGemText = UtilIcon.GetResourceIcon(mTavernMain, 129 + mWinX, 179, 3, Cf.ItemKindEnum.Gem);


            }
            else
            {
                UtilUI.NumScroll(mGemText, gemNum, mCacheGemNum, Cf.ItemKindEnum.Gem, 1);
            }



            mPayTxt1 = UtilG.Destory(mPayTxt1);
            mPayIcon1 = UtilG.Destory(mPayIcon1);




            if (tTavernData.num > 0)
            {
                mPayTxt1 = (RgLabel)RgCreator.CreateText(mGoBtnCont, Lang.inst().Get(2, 162, tTavernData.num), 0, -95, 10, 25, UIWidget.Pivot.Center, 0f, 0xFAECBBFF);
                mPayTxt1.SetColor(0xFFFFFFFF);

            }
            else
            {

                mPayTxt1 = (RgLabel)RgCreator.CreateText(mGoBtnCont, Lang.inst().Get(2, 166) + "[ffff00]" + Dt.inst.dPub.g + "[-]", 20, -95, 10, 22, UIWidget.Pivot.Right, 0f, 0xFAECBBFF);
                mPayTxt1.SetColor(0xFFFFFFFF);
                mPayIcon1 = (RgSprite)RgCreator.CreateSprite(mGoBtnCont, "internalNGUI/Atlas/Base/Base", "gem_icon", 40, -95, 5);
                mPayIcon1.SetWHScale(0.5f);

            }



            // BeginRound keeps running every frame until it unregisters itself at the stop count.
            RegisterUpdate(BeginRound);
        }



        /// <summary>
        /// Per-frame spin step. It moves the highlight one slot each time the accumulated frame
        /// time passes mRoundDeltaTime, slows down after a threshold count and stops on the winning
        /// slot.
        /// </summary>
        public void BeginRound()
        {
            // Move count after which the slow-down begins: 24 by default, and 18 when the prize
            // sits in the first six positions.
            int tHeightIdx = 24;

            RDPub tTavern = Dt.inst.dPub;

            // Finds the winning position by matching item ids against Dt.inst.dPub.i. If no id
            // matches, mAwardIdx keeps its earlier value and the threshold stays at 24.
            for (int i = 0; i < tTavern.list.Count; i++)
            {
                if (tTavern.list[i].id == tTavern.i)
                {



                    
                    UtilG.Log("tPub.list[i].id ==========" + tTavern.list[i].id + "========" + tTavern.i);
                    mAwardIdx = i;
                   
                        // With these thresholds the slow tail always lasts 7 to 12 moves. Position
                        // 3 slows from move 19 to move 28 (10 moves); position 8 slows from move
                        // 25 to move 33 (9 moves).
                        if(i < 6)
                        {
                            tHeightIdx = 18;

                    }
                }
            }

            mRoundCounter += Time.deltaTime;
            if (mRoundCounter > mRoundDeltaTime)
            {
                // Subtracting rather than zeroing keeps the leftover time, so a long frame does
                // not lose part of the interval; at most one move happens per frame.
                mRoundCounter -= mRoundDeltaTime;

                mRoundIdx++;
                mRoundTotal++;


                mThisAward.X = mAwardX[mRoundIdx];
                mThisAward.Y = mAwardY[mRoundIdx];

                // After slot 11 the index returns to -1, so the next move lands on slot 0 and the
                // highlight keeps circling.
                if (mRoundIdx >= mAwardX.Length - 1)
                {
                    mRoundIdx = -1;
                }


                if (mRoundTotal > tHeightIdx)
                {

                    // Each slowed move adds 0.05 s; for example, ten slowed moves end at 0.1 + 10
                    // × 0.05 = 0.6 s between moves.
                    mRoundDeltaTime += 0.05f;

                }

                Sound.instance.Play("internalSound/Effect/xuyuanchi_zhuan_danyin");


                // Stops on move 25 + mAwardIdx. Move n shows slot (n - 1) mod 12, and 24 is two
                // full laps, so the stop is on slot mAwardIdx. For example, index 3 stops on move
                // 28, which shows slot 27 mod 12 = 3.
                if (mRoundTotal > 24 + mAwardIdx)
                {

                    // The 1.1 s pause leaves the highlight on the prize before the reveal sequence
                    // starts.
                    RegisterDelay(AddAwardDelay, 1.1f);
                    UnRegisterUpdate(BeginRound);
                }
            }
        }


        /// <summary>
        /// Plays the reveal sound, starts the effect sequence and then removes itself from the
        /// timed updates.
        /// </summary>
        void AddAwardDelay()
        {
            Sound.instance.Play("internalSound/Effect/xuyuanchi_tanban");
            AddAwardEffen();
           
            UnRegisterTimedUpdate(AddAwardDelay);


        }


        /// <summary>
        /// Shows the gem and gold balances, creating the labels on first use and rewriting their
        /// text afterwards. It also adds the countdown heading and its empty mTimeTxt label, and
        /// snapshots the balances as start values for later scroll animations.
        /// </summary>
        public void AddMessage()
        {


            if (mGemText == null)
            {


                mGemText = UtilIcon.GetResourceIcon(mTavernMain, -75, 251, 4, Cf.ItemKindEnum.Gem);


            }
            else
            {

                mGemText.Text = Dt.inst.dCub.g + "";


            }

            if (mGoldText == null)
            {

                mGoldText = UtilIcon.GetResourceIcon(mTavernMain, -75, 293, 4, Cf.ItemKindEnum.Gold);


            }
            else
            {

                mGoldText.Text = Dt.inst.dCub.s + "";


            }




            RgSprite mNameSpr = (RgSprite)RgCreator.CreateSprite(mTavernMain, "internalNGUI/Atlas/Base/Base", "flag_17", -192 + mWinX, 210, 3);


            RgLabel mLabel = (RgLabel)RgCreator.CreateText(mTavernMain, Lang.inst().Get(2, 165), 74, 210, 3, 25, UIWidget.Pivot.Left, 0f, 0xFAECBBFF);

            // mTimeTxt stays null until this runs, and AddAwardItems hands it to the countdown.
            mTimeTxt = (RgLabel)RgCreator.CreateText(mTavernMain, "NGUI/Font/num", "", 322, 210, 10, 25, UIWidget.Pivot.Left, 0f, 0xFAECBBFF);


            mCacheGemNum = Dt.inst.dCub.g;

            goldNum = Dt.inst.dCub.s;
            gemNum = Dt.inst.dCub.g;

        }

        /// <summary>
        /// Unit awarded when the prize id is 16; AddAwardDelayItem reads it and adds no award when
        /// it is null.
        /// </summary>
        public RDUnit mReceiveUnit;
        

        /// <summary>
        /// Rebuilds the slot grid from Dt.inst.dPub.list: a highlight on slot 0, the price label
        /// and the refresh countdown. Each prize gets a background, an icon, a count label and a
        /// press-and-hold info popup.
        /// </summary>
        public void AddAwardItems()
        {

            mAwardItems = UtilG.Destory(mAwardItems);

            mAwardItems = (RgContainer)RgCreator.CreateContainer(mTavernMain, "mAwardItems", 0 + mWinX, 11, 5, 0);

            // The highlight starts on slot 0, the same slot BeginRound's first move puts it on.
            mThisAward = (RgSprite)RgCreator.CreateSprite(mAwardItems, "internalNGUI/Atlas/Base/Base", "effect_1",
            mAwardX[0], mAwardY[0], 2);
            mThisAward.SetStyle(UIBasicSprite.Type.Sliced);
            mThisAward.SetWH(104, 106);


            RDPub tTavern = Dt.inst.dPub;



            mPayTxt1 = UtilG.Destory(mPayTxt1);
            mPayIcon1 = UtilG.Destory(mPayIcon1);




            if (tTavern.num > 0)
            {
                mPayTxt1 = (RgLabel)RgCreator.CreateText(mGoBtnCont, Lang.inst().Get(2, 162, Dt.inst.dPub.num), 0, -95, 10, 25, UIWidget.Pivot.Center, 0f, 0xFAECBBFF);
                mPayTxt1.SetColor(0xFFFFFFFF);

            }
            else
            {

                mPayTxt1 = (RgLabel)RgCreator.CreateText(mGoBtnCont, Lang.inst().Get(2, 166) + "[ffff00]" + Dt.inst.dPub.g + "[-]", 20, -95, 10, 22, UIWidget.Pivot.Right, 0f, 0xFAECBBFF);
                mPayTxt1.SetColor(0xFFFFFFFF);
                mPayIcon1 = (RgSprite)RgCreator.CreateSprite(mGoBtnCont, "internalNGUI/Atlas/Base/Base", "gem_icon", 40, -95, 5);
                mPayIcon1.SetWHScale(0.5f);

            }

            // When the countdown from Dt.inst.dPub.cd ends, the "pub" request is sent again.
            UtilUI.CountDown(mTavernMain, tTavern.cd, mTimeTxt, () => {

                //发送更新消息
                RgNetwork.SendHttp(mRt, "pub", "", 0);


            }, true);

            

            // Prize i takes slot i, so the list order sets both the layout and the stop position
            // in BeginRound. The list needs at most twelve items, one for each position in the
            // arrays.
            for (int i = 0; i < tTavern.list.Count; i++)
            {
                int l = i;
                RgSprite tGoodesIcon = (RgSprite)RgCreator.CreateSprite(mAwardItems, "internalNGUI/Atlas/Base/Base", "bg_4",
                mAwardX[l], mAwardY[l], 3);

                // Values the press handler needs are copied into locals declared inside the loop,
                // so each handler keeps its own prize and position.
                RDPubItem tAwardItem = tTavern.list[l];

                float tAwardX = mAwardX[l];
                float tAwardY = mAwardY[l];

                var tSpr = (RgSprite)RgCreator.CreateSprite(mAwardItems, "internalNGUI/Atlas/" + tTavern.list[l].atlasName + "/" + tTavern.list[l].atlasName , tTavern.list[l].iconName ,
                    mAwardX[l], mAwardY[l], 6);

                // Icon scale by prize id: 0.6 for id 15, full size for id 16 and 0.7 for every
                // other id.
                if (tTavern.list[l].id == 15)
                {
                    tSpr.SetScale(0.6f);
                }
                else if (tTavern.list[l].id == 16)
                {

                    tSpr.SetScale(1);
                }else
                {

                    tSpr.SetScale(0.7f);
                }


                // Pressing shows a popup with the prize name and description, 70 above and 20 left
                // of the slot; releasing removes it. Only one popup exists at a time because the
                // previous one is destroyed first.
                tSpr.GetEventLis(false, false).onPress += (GameObject _obj, bool _press) =>
                {


                    if (_press)
                    {

                        mAwardInfoCont = UtilG.Destory(mAwardInfoCont);
                        mAwardInfoCont = (RgContainer)RgCreator.CreateContainer(mTavernMain, "mStoneInfoCont", tAwardX - 20, tAwardY + 70f, 10, 0);

                        RgSprite tSpr1 = (RgSprite)RgCreator.CreateSprite(mAwardInfoCont, "internalNGUI/Atlas/Base/Base", "bg_36", 0, 0, 20);

                        RgLabel tLab = (RgLabel)RgCreator.CreateText(mAwardInfoCont, tAwardItem.name, 0, 38, 30, 20, UIWidget.Pivot.Center, 0f, 0xFAECBBFF);
                        RgLabel tDesc = (RgLabel)RgCreator.CreateText(mAwardInfoCont, tAwardItem.desc, 0, -22.2f, 30, 20, UIWidget.Pivot.Center, 0f, 0xFAECBBFF);
                        tDesc.SpacingY = 5;



                    }
                    else
                    {
                        mAwardInfoCont = UtilG.Destory(mAwardInfoCont);
                    }
                };



                // The count text sits 28 below the slot centre in the number font, white with a
                // black outline.
                RgLabel mLabel = (RgLabel)RgCreator.CreateText(mAwardItems, "NGUI/Font/num",  tTavern.list[l].cntStr,
                    mAwardX[l], mAwardY[l] - 28 , 15, 18, UIWidget.Pivot.Center, 0f, 0xFAECBBFF);


                mLabel.SetOutline(0x000000FF, 1, 1);
                mLabel.SetColor(0xFFFFFFFF);

            }

        }

        /// <summary>
        /// Slides the side painting out, then after the closing effect closes the base window,
        /// removes this window and the background, and calls UpdateInitial(false).
        /// </summary>
        public override void CloseWin(GameObject _go)
        {


            UtilUI.ContLeftOutEffect(mBgCont, -1000, 0.35f, 35);

            UtilUI.SetWinNewEffect3(mTavernMain, () =>
            {

                base.CloseWin(_go);

                mRt.RemoveWinTavern();
                mRt.RemoveUBg();
                mRt.UpdateInitial(false);

            });

        }

        
        /// <summary>
        /// First stage of the reveal. It calls FreePub(false) on the Pubs building when
        /// GetTipNum(8) is zero or less, and opens the effect container. After 1.5 s it plays a
        /// light effect and shows the prize.
        /// </summary>
        private void AddAwardEffen()
        {

            if(Dt.inst.dCub.GetTipNum(8) <= 0)
            {


                EHomeScene.instance.mBuildDic[Cf.BuildEnum.Pubs].FreePub(false);
            }

            mAwardEffeCont = UtilG.Destory(mAwardEffeCont);
            mAwardEffeCont = (RgContainer)RgCreator.CreateContainer(this, "mAwardEffeCont", 0, 0, 5, 0);
            mAwardEffeCont.SetPanel().depth = 20;


            // The total wait from the stopped highlight to the prize panel is 1.1 s plus this 1.5
            // s, which makes 2.6 s.
            RegisterDelay(()=> {

                
                //特效

                GameObject tEffect1 = Util3D.PlayParticleEffect(mAwardEffeCont.tf, "Effect/Rg/Prefab/ui_effcts_title_light", new Vector3(24.2f, 158, 0), -1, -1, true);
                // The effect tree is put on Layer_UI so it sits on the same layer as the rest of
                // the UI.
                UtilG.SetTreeLayer(tEffect1.transform, "Layer_UI");

                AddAwardDelayItem();
        

         }, 1.5f);


            

        }

        /// <summary>
        /// Scrolls the gold and gem labels from the cached pre-spin values to the current balances,
        /// turns the winning prize into an award object, caches the new balances and shows the
        /// award panel. Closing that panel clears the input mask and the effects.
        /// </summary>
        private void AddAwardDelayItem()
        {


            mAwardContainer = UtilG.Destory(mAwardContainer);

            


            UtilUI.NumScroll(mGoldText, goldNum, Dt.inst.dCub.s, Cf.ItemKindEnum.Gold, 1);
            // Gems scroll from mCacheGemNum, which after a paid spin already equals the pre-spin
            // balance minus the price.
            UtilUI.NumScroll(mGemText, mCacheGemNum, Dt.inst.dCub.g, Cf.ItemKindEnum.Gem, 1);

            RDPub tTavernData = Dt.inst.dPub;

            mAwardContainer = (RgContainer)RgCreator.CreateContainer(this, "tItemContainer", 0, 0, 0, 0);
            // Depth 25 and sorting order 1 put the award panel above the effect container at depth
            // 20.
            mAwardContainer.SetPanel().depth = 25;
            mAwardContainer.SetPanel().sortingOrder = 1;


            List<object> items = new List<object>();



            for (int i = 0; i < tTavernData.list.Count; i++)
            {
                if (tTavernData.list[i].id == tTavernData.i)
                {
                    // Prize ids map to award objects: 1-5 to item 1002, 6-8 to 1001, 9-11 to 1003,
                    // 12 to 20001, 13 to 1004 and 14 to 20002, each with the parsed cntStr as
                    // count. Id 15 builds a fixed rune and 16 copies mReceiveUnit; any other id
                    // adds nothing.
                    switch (tTavernData.list[i].id)
                    {
                        //暗银
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:

                            RDItem tGolds = new RDItem();
                            tGolds.id = 1002;
                            // int.Parse throws if cntStr is not a plain integer.
                            tGolds.count = int.Parse(tTavernData.list[i].cntStr);

                            items.Add(tGolds);

                            break;
                        //暗金
                        case 9:
                        case 10:
                        case 11:
                            RDItem tGolds1 = new RDItem();
                            tGolds1.id = 1003;
                            tGolds1.count = int.Parse(tTavernData.list[i].cntStr);

                            items.Add(tGolds1);

                            break;
                        //暗元素
                        case 13:

                            RDItem tGolds3 = new RDItem();
                            tGolds3.id = 1004;
                            tGolds3.count = int.Parse(tTavernData.list[i].cntStr);

                            items.Add(tGolds3);

                            break;

                            //普通便签
                        case 6:
                        case 7:
                        case 8:

                            RDItem tNomalTicket = new RDItem();
                            tNomalTicket.id = 1001;
                            tNomalTicket.count = int.Parse(tTavernData.list[i].cntStr);

                            items.Add(tNomalTicket);

                            break;

                        case 12:
                            RDItem tcrystal = new RDItem();
                            tcrystal.id = 20001;
                            tcrystal.count = int.Parse(tTavernData.list[i].cntStr);

                            items.Add(tcrystal);

                            break;
                        case 14:
                           

                            RDItem tcrystal1 = new RDItem();
                            tcrystal1.id = 20002;
                            tcrystal1.count = int.Parse(tTavernData.list[i].cntStr);

                            items.Add(tcrystal1);

                            break;
                        case 15:


                            RDRune tRDRune = new RDRune();
                            tRDRune.quality = RDRune.RuneQuality.EXACTING;
                            tRDRune.runeSet = RDRune.RuneSet.BLOCK;

                            items.Add(tRDRune);

                            break;
                        case 16:

                            if (mReceiveUnit != null)
                            {

                            RDUnit tRDUnit = new RDUnit();

                                tRDUnit.kindId = mReceiveUnit.kindId;
                                tRDUnit.star = mReceiveUnit.star;


                               var tBase = RDUnit.GetBaseByKindId(mReceiveUnit.kindId);


                                // A unit whose base data has wakeFromData takes its model id from
                                // the base data; otherwise it keeps the received unit's own model
                                // id.
                                if(tBase.wakeFromData != null)
                                {

                                    tRDUnit.modelId = tBase.modelId;
                                    
                                }else
                                {
                                    tRDUnit.modelId = mReceiveUnit.modelId;
                                }


                               tRDUnit.element = mReceiveUnit.element;
                           

                            items.Add(tRDUnit);
                            }


                            break;

                        default:
                            break;
                    }
                    // Only the first matching prize is used.
                    break;
                }
            }



          
           

            // The new balances become the start values for the next spin's scrolls.
            mCacheGemNum = Dt.inst.dCub.g;

            goldNum = Dt.inst.dCub.s;

            gemNum = Dt.inst.dCub.g;


            // The panel opens only when an award object was built. With no match, or with id 16
            // and no mReceiveUnit, the method ends without opening it or running the cleanup
            // below.
            if (items != null && items.Count > 0)
            {

                UWinTool.GetSpeacialAward(SpeacialAward.NewItem, items, mAwardContainer, () =>
                {

                    // Closing the panel removes the input mask, which re-enables the button, along
                    // with the effect and award containers.
                    mGoBtnMask = UtilG.Destory(mGoBtnMask);

                    mAwardEffeCont = UtilG.Destory(mAwardEffeCont);
                    mAwardContainer = UtilG.Destory(mAwardContainer);


                    // At tutorial step twenty, sub-step 5, the tutorial advances once the prize is
                    // collected.
                    if (Cf.IS_GUIDE == true)
                    {

                        if (Cf.GUIDE_STEP == Cf.GuideStep.Step_twenty)
                        {

                            if (Cf.GUIDE_STEP_IDX == 5)
                            {
                                UI.instance.uMain.UpdateGuide();

                            }

                        }
                       
                    }

                });

                return;

            }

        }




    }
}
