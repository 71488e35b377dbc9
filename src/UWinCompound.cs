/*
 * Builds and runs an essence compounding window: a list of essences grouped by element kind, a
 * panel showing the chosen essence and what it turns into, and a button that spends gold and
 * essences. AddStatic lays out the frame, then runs AddData, which merges the full essence
 * catalogue with the player's owned counts into tDic. It then runs AddItem, which draws one row
 * per kind from tDic and wires the clicks. Clicking a level 1 or 2 essence calls ClickLv, which
 * rebuilds the compound panel through AddCompoundWin and marks the cell; the panel's button calls
 * ClickCompound, which checks gold and count, asks for confirmation, plays effects and sends the
 * request. UpdateEssenseNum re-reads the data and refreshes the labels for the last selected
 * essence and its target, while tutorial step twenty-three is handled inline throughout.
 */
using UnityEngine;
using System.Collections.Generic;
using mivitia.VeldeTor;


namespace mivitia.VeldeTor
{
    /// <summary>
    /// 精髓转换
    /// </summary>
    public class UWinCompound : UWin
    {

        /// <summary>
        /// Owner window manager, used for network requests and, on close, to remove this window and
        /// refresh.
        /// </summary>
        public UMain mRt;

        /// <summary>
        /// Root container for all window content; it receives the open and close effects and is the
        /// parent of every other container here.
        /// </summary>
        public RgContainer mCompoundMain;
        /// <summary>
        /// Rebuilt on every AddItem call; holds the scroll mask and one row per essence kind.
        /// </summary>
        public RgContainer mItemCont;//精髓Container
        /// <summary>
        /// Clipping area created inside mItemCont; rows are parented to it, and its parent's
        /// transform is the drag-scroll target.
        /// </summary>
        public RgContainer mMask;//遮罩
        /// <summary>
        /// Compound panel, passed to UtilG.Destory and rebuilt by each AddCompoundWin call so that
        /// only one panel is built at a time.
        /// </summary>
        public RgContainer mCompoudCont;//精髓合成Container

        /// <summary>
        /// Horizontal offset added to row-local x positions; with 240, an item at column 0 sits at
        /// -406 + 240 = -166.
        /// </summary>
        float mWinX = 240;
        float mCompoudWinX = -200;
        /// <summary>
        /// Sprite with a collider laid over the compound button while the effect plays; it is
        /// removed before the request is sent.
        /// </summary>
        private RgSprite mHechengMask;

        /// <summary>
        /// Maps essence id to its check-mark sprite; filled by AddItem and read by ClickLv and
        /// UpdateEssenseNum to show the mark on a cell.
        /// </summary>
        private Dictionary<int, RgSprite> mHookList = new Dictionary<int, RgSprite>();//精髓勾goList
        /// <summary>
        /// Maps essence id to its "x count" label; its keys are exactly the ids that AddItem drew,
        /// which IsHaveHookId relies on.
        /// </summary>
        private Dictionary<int, RgLabel> essenceTextDic = new Dictionary<int, RgLabel>();//精髓数量pair

        /// <summary>
        /// Essences grouped by element kind, rebuilt by AddData and drawn by AddItem in its
        /// enumeration order, one row per key.
        /// </summary>
        private Dictionary<Cf.EssenceEnum, List<RDEssence>> tDic = new Dictionary<Cf.EssenceEnum, List<RDEssence>>();
        /// <summary>
        /// Last essence the compound button was pressed for; UpdateEssenseNum refreshes only its
        /// count and its target's count.
        /// </summary>
        private RDEssence selectEssence = null;//点击的精髓data

        private RgLabel mGemText = null;//魔钻
        private RgLabel mGoldText = null;//金币
        /// <summary>
        /// Gold shown last time; AddMessage scrolls the gold label from this value to the current
        /// one, then stores the new value.
        /// </summary>
        int goldNum = 0;//持有金币

        /// <summary>
        /// Multiplies compMny for the displayed price; it is set to 1 in AddStatic and not changed
        /// anywhere else in this class.
        /// </summary>
        private float priceRatio = 1;//价格比例

        /// <summary>
        /// Side container from LoadHelp, which CloseWin slides out again.
        /// </summary>
        private RgContainer mBgCont;


        public UWinCompound()
            : base()
        {
        }

        /// <summary>
        /// 初始化 
        /// </summary>
        public override void Init(UMain _uMain)
        {
            // Stored before AddStatic because AddStatic sends a request through mRt.
            this.mRt = _uMain;

            AddStatic();

            // The opening effect is applied only when AddStatic actually produced the root
            // container and its transform.
            if (mCompoundMain != null && mCompoundMain.tf != null)
                UtilUI.SetWinNewEffect2(mCompoundMain);
        }

        /// <summary>
        /// 新手教学文本
        /// </summary>
        private void LoadHelp()
        {
             // Creates the container off screen at x -1000, then slides it to x -323 over 0.35
             // seconds; mBgCont is kept so CloseWin can slide it back out.
             mBgCont = UWinTool.CreatPetPainted(this, -1000f, -86f,5 ,1,2);
             UtilUI.ContLeftShowEffect(mBgCont,-323, .35f, -800, 35);
        }

        private void AddStatic()
        {
            // The cover layer is added before the window root is created on the next lines.
            UtilUI.CreateColorCoverLayer(this, 1);
            priceRatio = 1;
           
            mCompoundMain = RgCreator.CreateContainer(this, "mCompoundMain");
            mCompoundMain.SetPanel(false).depth = 3;

            //添加新手补助
            LoadHelp();

            RgContainer tClipCont0 = UtilUI.CreateMask(mCompoundMain, new Vector3(0, 0, 0), new Vector4(0, 0, 960, 640), 4, 0);
            UtilG.Log("打开了精髓合成！！！！");

            RgSprite tBg_1 = RgCreator.CreateSprite(mCompoundMain, "internalNGUI/Atlas/Base/Base", "panel_bg_7", 240f, -5 , 1, UIWidget.Pivot.Center, 0);
            tBg_1.SetStyle(UIBasicSprite.Type.Sliced);
            tBg_1.SetWH(464f, 626f);
            // Gives the main background a collider, so it catches touches over its area.
            tBg_1.GetCollider();

            RgSprite tBgName = RgCreator.CreateSprite(mCompoundMain, "internalNGUI/Atlas/Base/Base", "panel_name_bg", 240f, 320 - 25, 4, UIWidget.Pivot.Center, 0);

            //分割线
            RgSprite tLine = RgCreator.CreateSprite(mCompoundMain, "internalNGUI/Atlas/Base/Base", "panel_bar_2", 240f, 131f, 2, UIWidget.Pivot.Center, 0);
            tLine.SetStyle(UIBasicSprite.Type.Sliced);
            tLine.SetWH(3f, 452f);
            // Rotated by 90 degrees so the 3 by 452 bar becomes a horizontal divider.
            tLine.tf.localEulerAngles = new Vector3(0, 0, 90);

            RgSprite tLine_2 = RgCreator.CreateSprite(mCompoundMain, "internalNGUI/Atlas/Base/Base", "panel_bar_2", 240f, 200, 2, UIWidget.Pivot.Center, 0);
            tLine_2.SetStyle(UIBasicSprite.Type.Sliced);
            tLine_2.SetWH(3f, 452f);
            tLine_2.tf.localEulerAngles = new Vector3(0, 0, 90);

            //关闭按钮
            RgSprite closeSprite = RgCreator.CreateSprite(mCompoundMain, "internalNGUI/Atlas/Base/Base", "close_btn", 425, 288, 5, UIWidget.Pivot.Center, 0f);
            UIEventListener closEvent = closeSprite.GetEventLis();
            // The close button routes to the overridden CloseWin, which plays the exit effects
            // before the window is removed.
            closEvent.onClick += CloseWin;

            //标题
            RgSprite mThisTiele = RgCreator.CreateSprite(mCompoundMain, "internalNGUI/Atlas/Text/Text", "gouyuqianghua", 240f, 298, 7, UIWidget.Pivot.Center, 0);

            // Requests essence data from the server; the list below is still built right away from
            // whatever Dt.inst currently holds.
            RgNetwork.SendHttp(mRt, "essence");
 
            // Builds an empty compound panel; with a null object it shows frames and a price of 0,
            // but no icons and no button handler.
            AddCompoundWin(null);

            // Seeded before AddMessage so that later number scrolls start from the gold held when
            // the window opened.
            goldNum = Dt.inst.dCub.s;
            AddMessage();
            // AddData must run before AddItem, because AddItem draws only what is in tDic.
            AddData();
            AddItem();
        }

        /// <summary>
        /// 添加信息框
        /// </summary>
        public void AddMessage()
        {
            // The first call creates the gold and gem icons; later calls update their text instead
            // of creating more.
            if (mGoldText == null)
            {
                mGoldText = UtilIcon.GetResourceIcon(mCompoundMain, -75, 273, 3, Cf.ItemKindEnum.Gold);
            }
            else
            {
                mGoldText.Text = Dt.inst.dCub.s + "";
                // Scrolls from the previous value to the current one, for example from 500 down to
                // 300 after a compound that cost 200 gold.
                UtilUI.NumScroll(mGoldText, goldNum, Dt.inst.dCub.s, Cf.ItemKindEnum.Gold);
            }

            if (mGemText == null)
            {
                mGemText = UtilIcon.GetResourceIcon(mCompoundMain, -75, 273 - 42, 3, Cf.ItemKindEnum.Gem);
            }
            else
            {
                mGemText.Text = Dt.inst.dCub.g + "";
            }


            // Stored last so the next call scrolls from the value now shown.
            goldNum = Dt.inst.dCub.s;
        }


        /// <summary>
        /// 组织精髓数据
        /// </summary>
        public void AddData()
        {
            // Owned essences as held in Dt.inst; entries here carry the player's counts.
            RDNEssence tEssence_1 = Dt.inst.dEssenceTest;
            tDic.Clear();
            tDic = new Dictionary<Cf.EssenceEnum, List<RDEssence>>();

            // The catalogue supplies one entry per known essence, so kinds and essences the player
            // has none of still get a cell.
            Dictionary<int, RDEssence> allEssense = RDEssence.GetAll();
            foreach (KeyValuePair<int, RDEssence> item in allEssense)
            {
                RDEssence tE = item.Value;
                // Catalogue entries start at zero; if the player owns the essence, the owned entry
                // replaces it below, so unowned essences show x0.
                tE.num = 0;

                //与精髓数据同步
                foreach (RDEssence t in tEssence_1.essenceList)
                {
                    if (t.id == tE.id)
                    {
                        // The owned entry stands in for the catalogue entry, so later changes such
                        // as the tutorial top-up land on the owned record.
                        tE = t;
                        break;
                    }
                }


                // Adds to the existing list for the kind or starts a new one; the first essence
                // met of each kind decides where that kind falls in the enumeration order.
                if (tDic.ContainsKey(tE.kind))
                {
                    tDic[item.Value.kind].Add(tE);
                }
                else
                {
                    List<RDEssence> tNewLis = new List<RDEssence>();
                    tNewLis.Add(tE);
                    tDic.Add(tE.kind, tNewLis);
                }
            }
        }


        /// <summary>
        /// 加载精髓
        /// </summary>
        public void AddItem()
        {
            // Both maps are cleared because Dictionary.Add below throws on a key already present;
            // the same id appearing twice within one build would still throw.
            mHookList.Clear();
            essenceTextDic.Clear();

            // Passes the old list container to UtilG.Destory and builds a new one, so repeated
            // calls replace the list rather than stacking copies.
            mItemCont = UtilG.Destory(mItemCont);
            mItemCont = RgCreator.CreateContainer(mCompoundMain, "mItemCont");

            // Rows are clipped to a 440 by 333 area centred at (240, -42).
            mMask = UtilUI.CreateMask(mItemCont, new Vector3(240, -42, 0), new Vector4(0, 0, 440, 333), 4, 0);


            // Row index; each kind is placed 120 units lower than the one before.
            int tCnt = 0;
            foreach (KeyValuePair<Cf.EssenceEnum, List<RDEssence>> item in tDic)
            {
                //种类名称
                string tKindName = string.Empty;
                //种类图片
                string tElementSprite = string.Empty;
                // Picks the row title and element icon per kind; a kind outside these six keeps
                // empty strings for both.
                switch (item.Key)
                {
                    case Cf.EssenceEnum.Water:
                        tKindName = Lang.inst().Get(1, 53);
                        tElementSprite = "element_water";
                        break;
                    case Cf.EssenceEnum.Fire:
                        tKindName = Lang.inst().Get(1, 52);
                        tElementSprite = "element_fire";
                        break;
                    case Cf.EssenceEnum.Wind:
                        tKindName = Lang.inst().Get(1, 54);
                        tElementSprite = "element_wind";
                        break;
                    case Cf.EssenceEnum.Light:
                        tKindName = Lang.inst().Get(1, 55);
                        tElementSprite = "element_light";
                        break;
                    case Cf.EssenceEnum.Dark:
                        tKindName = Lang.inst().Get(1, 56);
                        tElementSprite = "element_dark";
                        break;
                    case Cf.EssenceEnum.Magic:
                        tKindName = Lang.inst().Get(1, 51);
                        tElementSprite = "essence_magic_icon";
                        break;
                    default:
                        break;
                }

                // Row y is 110 - 120 * tCnt: the first row sits at 110, the second at -10 and the
                // third at -130.
                RgContainer sItemCont = RgCreator.CreateContainer(mMask, "tItemCont", 0, 110 - (tCnt * 120));

                //精髓栏背景
                RgSprite sBgSprite = RgCreator.CreateSprite(sItemCont, "internalNGUI/Atlas/Base/Base", "panel_bg_2", 0, 0, 0, UIWidget.Pivot.Center, 0);
                sBgSprite.SetStyle(UIBasicSprite.Type.Sliced);
                sBgSprite.SetWH(432, 118);

                // While tutorial step twenty-three is at index 4 or below, no drag-scroll is
                // attached, so dragging the background does not scroll the list; otherwise
                // dragging scrolls the mask's parent vertically.
                if (Cf.IS_GUIDE && Cf.IsHaveGuide(Cf.GuideStep.Step_twenty_three) && Cf.GUIDE_STEP == Cf.GuideStep.Step_twenty_three && Cf.GUIDE_STEP_IDX <= 4)
                {

                }
                else
                {
                    sBgSprite.SetDragScroll(mMask.parent.tf, UIScrollView.Movement.Vertical, 100);                  
                }
                
     
                //精髓栏名称背景
                RgSprite sNameBgSprite = RgCreator.CreateSprite(sItemCont, "internalNGUI/Atlas/Base/Base", "panel_bg_9", 0, 0 - 19, 0, UIWidget.Pivot.Center, 0);
                sNameBgSprite.SetStyle(UIBasicSprite.Type.Sliced);
                sNameBgSprite.SetWH(407, 64);


                //精髓类型icon
                RgSprite sElementSprite = RgCreator.CreateSprite(sItemCont, "internalNGUI/Atlas/Base/Base", tElementSprite, -425 + mWinX, 33, 4, UIWidget.Pivot.Center, 0);
                //精髓类型名
                RgLabel sNameLab = RgCreator.CreateText(sItemCont, tKindName, -406 + mWinX, 34, 7, 25, UIWidget.Pivot.Left, 0);
                sNameLab.SetShadow(new Color32(53, 16, 16, 255), 1, 1);

                //添加精髓
                RDEssence tPreEssence = null;

                // Sorts the kind's list by ascending id in place, swapping whenever an earlier
                // entry has a larger id; ids 3, 1, 2 become 1, 3, 2 after the first pass and 1, 2,
                // 3 after the second. This order also sets each cell's column.
                for (int y = 0; y < item.Value.Count; y++)
                {
                    for (int j = y + 1; j < item.Value.Count; j++)
                    {
                        if (item.Value[y].id > item.Value[j].id)
                        {
                            tPreEssence = item.Value[y];
                            item.Value[y] = item.Value[j];
                            item.Value[j] = tPreEssence;
                        }
                    }
                }

                RDEssence sEssence = null;
                // Cell i sits at x -166 + 140 * i; with four cells, the last one is at 254.
                for (int i = 0; i < item.Value.Count; i++)
                {
                    sEssence = item.Value[i];

                    //精髓底框
                    RgSprite sEssenceSprite1 = RgCreator.CreateSprite(sItemCont, "internalNGUI/Atlas/Base/Base", "frame_1", -406 + mWinX + (i * 140), 0 - 18, 4, UIWidget.Pivot.Center, 0);
                    sEssenceSprite1.SetWH(65, 65);
                    RgSprite sEssenceSprite4 = RgCreator.CreateSprite(sItemCont, "internalNGUI/Atlas/Base/Base", "frame_3", -406 + mWinX + (i * 140), 0 - 18, 5, UIWidget.Pivot.Center, 0);
                    sEssenceSprite4.SetWH(65, 65);

                    //精髓勾
                    RgSprite sEssenceSpriteCor = RgCreator.CreateSprite(sItemCont, "internalNGUI/Atlas/Base/Base", "hook_1", -390 + mWinX + (i * 140), 0 - 26, 7, UIWidget.Pivot.Center, 0);
                    // Marks start hidden; ClickLv or UpdateEssenseNum shows them.
                    sEssenceSpriteCor.active = false;

                    //精髓勾 id->Icon
                    mHookList.Add(sEssence.id, sEssenceSpriteCor);

                    //精髓底框
                    RgSprite sEssenceSprite = RgCreator.CreateSprite(sItemCont, "internalNGUI/Atlas/IconItem/IconItem", "icon_ess_" + ((int)sEssence.kind) + "_" + sEssence.lv, -406 + mWinX + (i * 140), 0 - 18, 6, UIWidget.Pivot.Center, 0);
                    // The icon sprite name is composed from the kind's integer value and the
                    // level, so it is null-checked; drag-scroll follows the same tutorial
                    // condition as the row background.
                    if (sEssenceSprite != null)
                    {
                        if (Cf.IS_GUIDE && Cf.IsHaveGuide(Cf.GuideStep.Step_twenty_three) && Cf.GUIDE_STEP == Cf.GuideStep.Step_twenty_three && Cf.GUIDE_STEP_IDX <= 4)
                        {

                        }
                        else
                        {
                            sEssenceSprite.SetDragScroll(mMask.parent.tf, UIScrollView.Movement.Vertical, 100);                            
                        }

                    }
               
                    #region guide
                    // Tutorial top-up: in step twenty-three up to index 4, the first essence of
                    // the water row is raised by 10 when it is below 10, so it shows at least 10.
                    // ClickCompound applies the same top-up to the essence it is given.
                    if (Cf.IS_GUIDE && Cf.IsHaveGuide(Cf.GuideStep.Step_twenty_three) && Cf.GUIDE_STEP == Cf.GuideStep.Step_twenty_three && Cf.GUIDE_STEP_IDX <= 4 && item.Key == Cf.EssenceEnum.Water && i == 0)
                    {
                        if (sEssence.num < 10)
                        {
                            sEssence.num += 10; 
                        }
                    }
                    #endregion                    

                    // The count label sits right of and below the icon centre, at x -135 + 140 * i
                    // and y -39.
                    RgLabel sCountLabel = RgCreator.CreateText(sItemCont, "NGUI/Font/num", "x" + sEssence.num, -375 + mWinX + (i * 140), 0 - 18 - 21, 7, 18, UIWidget.Pivot.Left, 0, new Color32(250, 250, 250, 255));
                    sEssenceSprite.SetWH(49, 49);                    

                    //精髓文本
                    essenceTextDic.Add(sEssence.id, sCountLabel);

                    //精髓点击
                    if (sEssenceSprite != null)
                    {
                        //添加按钮事件
                        if (sEssence.lv == 1 || sEssence.lv == 2)
                        {
                            //1阶精髓弹出 添加合成界面
                            UIEventListener sEvent = sEssenceSprite.GetEventLis(false);
                            // The essence record rides on the listener, so ClickLv and
                            // AddCompoundWin can read it back from the clicked object.
                            sEvent.parameter = sEssence;
                            sEvent.onClick += ClickLv;
                        }
                        else
                        {
                            //3阶精髓弹出 在线出售中已售磬
                            UIEventListener sEvent = sEssenceSprite.GetEventLis(false);
                            // Levels other than 1 and 2 get no parameter; their click only shows a
                            // message.
                            sEvent.onClick += ClickLv3;
                        }

                    }                   
                }

                tCnt++;
            }
        }

        /// <summary>
        /// 刷新精髓数量
        /// </summary>
        public void UpdateEssenseNum()
        {
            // Refreshes gold and gem first, then rebuilds tDic from current data; the cells
            // themselves are not rebuilt except in the tutorial branch below.
            AddMessage();
            AddData();

            // With nothing selected, only the resource labels change.
            if (selectEssence != null)
            {
                // Both ids stay 0 when the selected essence is not found under its kind in the new
                // tDic; no label then matches an id, and none is updated.
                int tCurID = 0;
                int tToID = 0;

                foreach (Cf.EssenceEnum key in tDic.Keys)
                {
                    if (selectEssence.kind == key)
                    {
                        for (int i = 0; i < tDic[key].Count; i++)
                        {
                            if (selectEssence.id == tDic[key][i].id)
                            {
                                tCurID = selectEssence.id;
                                tToID = selectEssence.toId;                            
                                break;
                            }
                        }
                    }
                }

                // Fetches the fresh records for the selected id and its target, so the labels show
                // counts read from the rebuilt tDic rather than the counts stored in
                // selectEssence.
                RDEssence curEssense = null;
                RDEssence toEssense = null;

                //组装有关id的精髓数量信息
                foreach (Cf.EssenceEnum key in tDic.Keys)
                {
                    if (selectEssence.kind == key)
                    {
                        for (int i = 0; i < tDic[key].Count; i++)
                        {
                            if (tCurID == tDic[key][i].id)
                            {
                                curEssense = tDic[key][i];
                                UtilG.Log("curEssense.num========111111111111111111111========" + curEssense.num);

                            }

                            if (tToID == tDic[key][i].id)
                            {
                                toEssense = tDic[key][i];
                                UtilG.Log("toEssense.num========111111111111111111111========" + toEssense.num);

                            }

                            // Stops scanning once both records have been found.
                            if (curEssense != null && toEssense != null)
                            {
                                break;
                            }
                        }
                    }
                }


                UtilG.Log("curID===========" + tCurID);
                UtilG.Log("toID===========" + tToID);


                // Updates the count labels of the selected essence and its target and shows the
                // selected cell's mark; all other labels and marks keep their state.
                foreach (int id in essenceTextDic.Keys)
                {

                    if (tCurID == id)
                    {
                        UtilG.Log("curEssense.num================" + curEssense.num);

                        essenceTextDic[id].Text = "x" + curEssense.num;

                        //显示精髓frame对勾
                        mHookList[id].active = true;


                        UtilG.Log("id===========" + id);
                        UtilG.Log("mHookList[id]===========" + mHookList[id]);

                    }
                    else
                    {

                    }

                    if (tToID == id)
                    {
                        UtilG.Log("toEssense.num================" + toEssense.num);

                        essenceTextDic[id].Text = "x" + toEssense.num;

                    }

                }

                //新手指引中合成精髓
                if (Cf.IS_GUIDE && Cf.IsHaveGuide(Cf.GuideStep.Step_twenty_three) && Cf.GUIDE_STEP == Cf.GuideStep.Step_twenty_three)
                {
                    // In the tutorial, the whole list is rebuilt from the fresh tDic, which also
                    // hides every mark again because new marks start hidden.
                    AddItem();
                    return;
                }                
            }
        }


        #region 点击功能

        /// <summary>
        /// 判断是否拥有该类型的精髓
        /// </summary>
        /// <param name="_id"></param>
        /// <returns>bool</returns>
        public bool IsHaveHookId(int _id)
        {
            // True when AddItem drew a cell for the id, that is, when the id is a key of
            // essenceTextDic; an id missing from the catalogue gives false.
            bool isHave = false;
            foreach (int id in essenceTextDic.Keys)
            {
                if (_id == id)
                {
                    isHave = true;
                    break;
                }
            }
            return isHave;
        }

        /// <summary>
        /// 1阶精髓弹出 添加合成界面
        /// </summary>
        private void ClickLv(GameObject _obj)
        {
            // 添加合成界面
            AddCompoundWin(_obj);


            // 选中id出勾
            if (_obj != null)
            {
                // Reads back the essence that AddItem set as the listener parameter; only level 1
                // and 2 cells reach this method.
                RDEssence tData = (RDEssence)RgView.GetListener(_obj).parameter;
                int tCurID = tData.id;

                UtilG.Log("tCurID===========" + tCurID);

                // Shows the mark on the clicked cell and hides it on every other cell, so only the
                // clicked cell keeps its mark.
                foreach (int id in essenceTextDic.Keys)
                {
                    if (tCurID == id)
                    {
                        //显示精髓frame对勾
                        mHookList[id].active = true;
                        UtilG.Log("id===========" + id);


                    }
                    else
                    {
                        mHookList[id].active = false;

                    }
                }
            }

            #region guide
            // Tutorial step twenty-three advances from index 3 to 4 when an essence is picked, and
            // the next forced guide step is started.
            if (Cf.IS_GUIDE && Cf.GUIDE_STEP == Cf.GuideStep.Step_twenty_three && Cf.GUIDE_STEP_IDX == 3)
            {
                Cf.GUIDE_STEP_IDX = 4;
                GuideManager.DoCompulsionGuide(this, UI.instance.uMain);
            }
            #endregion

        }

        /// <summary>
        /// 3阶精髓弹出 在线出售中已售磬
        /// </summary>
        private void ClickLv3(GameObject _obj)
        {
            UtilG.Log("高级精髓");

            // Level 3 and higher cells only show a message; nothing is selected or rebuilt.
            UtilUI.CreateInfo(mCompoundMain, Lang.inst().Get(1, 301), 0, 0, null);
        }

        #endregion

        #region 添加合成界面UI

        private void AddCompoundWin(GameObject _obj)
        {
            // Replaces any earlier panel, so each click shows only the newly chosen essence.
            mCompoudCont = UtilG.Destory(mCompoudCont);
            mCompoudCont = RgCreator.CreateContainer(mCompoundMain, "mCompoudCont", 0, 0, 9);
            mCompoudCont.SetPanel(false).depth = 6;

            //精髓底框
            RgSprite sEssenceSprite1 = RgCreator.CreateSprite(mCompoudCont, "internalNGUI/Atlas/Base/Base", "panel_box_2", 130, 220, 3, UIWidget.Pivot.Center, 0);
            sEssenceSprite1.SetStyle(UIBasicSprite.Type.Sliced);
            sEssenceSprite1.SetWH(80, 80);

            RgSprite sEssenceSprite4 = RgCreator.CreateSprite(mCompoudCont, "internalNGUI/Atlas/Base/Base", "frame_3", 130, 220, 4, UIWidget.Pivot.Center, 0);
            sEssenceSprite4.SetWH(65 + 17, 65 + 17);


            //精髓底框
            RgSprite sEssenceSprite5 = RgCreator.CreateSprite(mCompoudCont, "internalNGUI/Atlas/Base/Base", "panel_bg_11", 130, 156, 3, UIWidget.Pivot.Center, 0);
            sEssenceSprite5.SetStyle(UIBasicSprite.Type.Sliced);
            sEssenceSprite5.SetWH(150, 32);

            // Sprite placed between the source slot at x 130 and the target slot at x 360.
            RgSprite sEssenceSprite2 = RgCreator.CreateSprite(mCompoudCont, "internalNGUI/Atlas/Base/Base", "flag_22", 240f, 225, 4, UIWidget.Pivot.Center, 0);


            RgSprite sEssenceSprite6 = RgCreator.CreateSprite(mCompoudCont, "internalNGUI/Atlas/Base/Base", "panel_box_2", 360, 220, 3, UIWidget.Pivot.Center, 0);
            sEssenceSprite6.SetStyle(UIBasicSprite.Type.Sliced);
            sEssenceSprite6.SetWH(80, 80);

            RgSprite sEssenceSprite3 = RgCreator.CreateSprite(mCompoudCont, "internalNGUI/Atlas/Base/Base", "frame_3", 360, 220, 4, UIWidget.Pivot.Center, 0);
            sEssenceSprite3.SetWH(65 + 17, 65 + 17);

            RgSprite sEssenceSprite7 = RgCreator.CreateSprite(mCompoudCont, "internalNGUI/Atlas/Base/Base", "panel_bg_11", 360, 156, 3, UIWidget.Pivot.Center, 0);
            sEssenceSprite7.SetStyle(UIBasicSprite.Type.Sliced);
            sEssenceSprite7.SetWH(150, 32);

            //钻石
            RgSprite sallGemBgSprite = RgCreator.CreateSprite(mCompoudCont, "internalNGUI/Atlas/Base/Base", "bg_5", 240, 0 - 615 + 360, 4, UIWidget.Pivot.Center, 0f);
            // Highlight copy of the button background, hidden until the button is pressed.
            RgSprite tPress = RgCreator.CreateSprite(mCompoudCont, "internalNGUI/Atlas/Base/Base", "bg_1", 240, 0 - 615 + 360, 5, UIWidget.Pivot.Center, 0);
            tPress.active = false;
            //转换
            RgSprite sGemSprite = RgCreator.CreateSprite(mCompoudCont, "internalNGUI/Atlas/Text/Text", "qianghua",  240, 0 - 615 + 360 + 15 , 10, UIWidget.Pivot.Center, 0);
            // Price label; it stays 0 when no essence is given.
            RgLabel sGemLabel = RgCreator.CreateText(mCompoudCont, "NGUI/Font/num", "0", 230, -278, 7, 20, UIWidget.Pivot.Left, 0, new Color32(250, 250, 250, 255));
            sGemLabel.SetOutline(new Color32(0, 0, 0, 255));
            RgSprite sGemSprite1 = RgCreator.CreateSprite(mCompoudCont, "internalNGUI/Atlas/Base/Base", "gold_icon", 205, -275, 6, UIWidget.Pivot.Center, 0);
            sGemSprite1.SetWHScale(0.6f);

            // Without an essence, the panel is left empty and the button gets no handlers.
            if (_obj != null)
            {
                RDEssence tData = (RDEssence)RgView.GetListener(_obj).parameter;

                RgSprite sIcon_1;
                RgLabel sNum_1;
                RgLabel sName_1;
                RgSprite sIcon_2;
                RgLabel sNum_2;
                RgLabel sName_2;

                // The source icon uses the essence's own level and the target icon the next level
                // of the same kind; level 1 gives suffixes _1 and _2.
                string sNameSprite_1 = "icon_ess_" + ((int)tData.kind) + "_" + tData.lv;
                string sNameSprite_2 = "icon_ess_" + ((int)tData.kind) + "_" + (tData.lv + 1);

                // The target name comes from the toId record, while its icon comes from kind and
                // level + 1; the two match only when toId names the next level of the same kind.
                RDEssence tToEssence = RDEssence.GetById(tData.toId);


                sIcon_1 = RgCreator.CreateSprite(mCompoudCont, "internalNGUI/Atlas/IconItem/IconItem", sNameSprite_1, 130, 220, 6, UIWidget.Pivot.Center, 0);
                sIcon_1.SetWH(65, 65);
                // Shows compCnt, the number of source essences one compound consumes, which
                // ClickCompound checks against num.
                sNum_1 = RgCreator.CreateText(mCompoudCont, "NGUI/Font/num", (string.Empty + tData.compCnt), 130 + 30, 220 - 32, 7, 18, UIWidget.Pivot.BottomRight, 0, new Color32(250, 250, 250, 255));
                sNum_1.SetOutline(new Color32(0, 0, 0, 255));
                sName_1 = RgCreator.CreateText(mCompoudCont, tData.name, 130, 220 - 64, 7, 18, UIWidget.Pivot.Center, 0, new Color32(250, 250, 250, 255));

                sIcon_2 = RgCreator.CreateSprite(mCompoudCont, "internalNGUI/Atlas/IconItem/IconItem", sNameSprite_2, 360, 220 - 0, 6, UIWidget.Pivot.Center, 0);
                sIcon_2.SetWH(65, 65);
                // One target essence is produced per compound.
                sNum_2 = RgCreator.CreateText(mCompoudCont, "NGUI/Font/num", (string.Empty + 1), 360 + 30, 220 - 32, 7, 18, UIWidget.Pivot.BottomRight, 0, new Color32(250, 250, 250, 255));
                sNum_2.SetOutline(new Color32(0, 0, 0, 255));
                sName_2 = RgCreator.CreateText(mCompoudCont, tToEssence.name, 360, 220 - 64, 7, 18, UIWidget.Pivot.Center, 0, new Color32(250, 250, 250, 255));
                // The price is compMny scaled by priceRatio and rounded; with the ratio of 1 set
                // in AddStatic, a compMny of 1500 shows 1500, and a ratio of 0.85 would show 1275.
                sGemLabel.Text = Mathf.RoundToInt(priceRatio * tData.compMny) + "";

                UIEventListener sEven = sallGemBgSprite.GetEventLis(false);

                // Press and release toggle the highlight sprite.
                sEven.onPress += delegate (GameObject _go, bool _press)
                {
                    if (_press)
                    {
                        tPress.active = true;
                    }
                    else
                    {
                        tPress.active = false;
                    }
                };
                // The clicked essence is passed on so ClickCompound can read it back.
                sEven.parameter = tData;
                sEven.onClick += ClickCompound;
            }
        }

        /// <summary>
        /// 合成
        /// </summary>
        /// <param name="_obj">Object.</param>
        private void ClickCompound(GameObject _obj)
        {
            // Reads back the essence record that AddCompoundWin attached to the button.
            RDEssence tData = (RDEssence)RgView.GetListener(_obj).parameter;

            #region guide
            // The same tutorial top-up as in AddItem, so the tutorial essence passes the count
            // check below.
            if (Cf.IS_GUIDE && Cf.IsHaveGuide(Cf.GuideStep.Step_twenty_three) && Cf.GUIDE_STEP == Cf.GuideStep.Step_twenty_three && Cf.GUIDE_STEP_IDX <= 4)
            {
                if (tData.num < 10)
                {
                    tData.num += 10;
                }
                
            }
            #endregion

            // Stored before the checks, so UpdateEssenseNum uses this essence even when the
            // attempt stops at a message.
            selectEssence = tData;
            

            // The checks run in order: not enough gold, then not enough source essences, and only
            // then the confirmation prompt.
            if (tData.compMny > Dt.inst.dCub.s)
            {
                UWinTool.ShowSubmitAlert(mCompoudCont, Lang.inst().Get(2, 116), 16);
            }
            else if (tData.compCnt > tData.num)
            {
                UWinTool.ShowSubmitAlert(mCompoudCont, Lang.inst().Get(2, 302), 10);//你没有足够的一阶精髓！
            }
            else
            {
                UWinTool.ShowSubmitAlert(mCompoudCont, Lang.inst().Get(2, 303), 10, delegate
                {
                    UtilG.Log("确定合成");

                  // Tutorial index 5 means the guide was advanced when the button was pressed.
                  if (Cf.IS_GUIDE && Cf.GUIDE_STEP == Cf.GuideStep.Step_twenty_three && Cf.GUIDE_STEP_IDX == 5)
                  {
                        GuideManager.ShelterGuide();


                    }

                    // The first effect plays over the source slot at (126, 217).
                    GameObject go = Util3D.PlayParticleEffect(mCompoudCont.tf, "Effect/Rg/Prefab/hecheng", new Vector3(126, 217, 0));
                    UtilG.SetTreeLayer(go.transform, "Layer_UI");
                    mHechengMask = UtilG.Destory(mHechengMask);
                    // Any previous mask is discarded first, then a new sprite with a collider is
                    // placed over the button area while the effects run.
                    mHechengMask = RgCreator.CreateSprite(mCompoudCont, "internalNGUI/Atlas/Base/Base", "bg_19", 239, 0 - 615 + 360, 10, UIWidget.Pivot.Center, 0);
                    mHechengMask.GetCollider();

                   
                   
                    // After 1.3 seconds the second effect plays on the target slot; 1.3 seconds
                    // after that the mask is removed and the request is sent, 2.6 seconds after
                    // confirmation.
                    RegisterDelay(delegate ()
                    {
                        GameObject go2 = Util3D.PlayParticleEffect(mCompoudCont.tf, "Effect/Rg/Prefab/hecheng", new Vector3(361, 216, 0));
                        UtilG.SetTreeLayer(go2.transform, "Layer_UI");
                        RegisterDelay(delegate ()
                        {
                         
                            mHechengMask = UtilG.Destory(mHechengMask);
                            // The compound request carries the target id, not the source id.
                            RgNetwork.SendHttp(mRt, "action", "&key=h1&a=" + tData.toId);

                            if (Cf.IS_GUIDE && Cf.GUIDE_STEP == Cf.GuideStep.Step_twenty_three && Cf.GUIDE_STEP_IDX == 5)
                            {
                                // Tutorial teardown runs only after the request has been sent.
                                GuideManager.RemoveGuideCont();

                                UI.instance.uMain.UpdateGuide();
                            }

                        }, 1.3f);

                    }, 1.3f);
                }, delegate
                {
                    UtilG.Log("取消合成");
                },2);


                UtilG.Log("Cf.GUIDE_STEP_IDX========点击合成======" + Cf.GUIDE_STEP_IDX);

                #region guide
                // Advances the tutorial from index 4 to 5 once the confirmation is shown, which is
                // the index that the confirm callback and the delayed step check.
                if (Cf.IS_GUIDE && Cf.GUIDE_STEP == Cf.GuideStep.Step_twenty_three && Cf.GUIDE_STEP_IDX == 4)
                {
                    Cf.GUIDE_STEP_IDX = 5;
                    GuideManager.DoCompulsionGuide(this, UI.instance.uMain);
                }
                #endregion
            }
        }



        #endregion

        #region 关闭
        public override void CloseWin(GameObject _go)
        {

            // Slides the side container back off screen to x -1000 over 0.35 seconds.
            UtilUI.ContLeftOutEffect(mBgCont, -1000, .35f, 35);

            // The base close, the removal from mRt and UpdateInitial(false) run, in that order,
            // inside the callback given to the closing effect.
            UtilUI.SetWinNewEffect3(mCompoundMain, () =>
            {
                base.CloseWin(_go);
                mRt.RemoveWinCompound();

                mRt.UpdateInitial(false);

            }
            );
        }
        #endregion



    }
}
