/*
 * Runs the pet evolution window. Init builds the static panels and a scrollable grid of the
 * player's pets. The player picks a main pet, then as many same-star material pets as the main pet
 * has stars. Each grid icon's widgets sit in mPetEvolutionData under the unit id, and CreateHook,
 * ClickState and UpdatePetItemIcon read those six-item arrays by index. EvolveClick checks the
 * choice and gold, then sends the evolve request. The public UpdateEvolutionSuccess then chains
 * the summon, star and skill-level animations through callbacks before the panels are redrawn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace mivitia.VeldeTor
{
    /// <summary>
    /// 进化界面
    /// </summary>
    public class UWinPetEvolution : UWin
    {
        /// <summary>
        /// Highest star a pet can reach. ClickPetIcon refuses pets at or above it, the button shows
        /// no cost for them, and the preview keeps their star unchanged.
        /// </summary>
        public const int MaxStar = 6;//最大星级
        /// <summary>
        /// Owning main UI. It sends the network request, parents the skill overlay, and removes
        /// this window when it closes.
        /// </summary>
        public UMain mRt;
        /// <summary>
        /// Root container of the window. Every panel is created under it, and the open and close
        /// effects run on it.
        /// </summary>
        public RgContainer mWinPetEvolution;
        RgContainer mPetEvolutionInfo;//进化界面
        RgContainer mPetEvolutionProInfo;//进化条件界面
        RgContainer mPetEvolutionBtnCont;//进化button界面
        RgContainer mPetTeamCont;//出站宠物列表
        RgLabel mGoldLabel;//金币
        RgLabel mGemLabel;//钻石
        RgContainer mSelectIconCont;//选中的宠物icon
        /// <summary>
        /// Pets shown in the grid, in display order. InitDate builds it; AddPetTeam and
        /// AddBlackMask read it by index.
        /// </summary>
        List<RDUnit> mPetList = new List<RDUnit>();//宠物列表
        /// <summary>
        /// Gold cost shown on the button, indexed by the main pet's current star: a 2-star pet
        /// shows 2000. Only indexes 0 to 5 exist, which matches the star &lt; MaxStar guard where
        /// it is read.
        /// </summary>
        int[] mCostArray = new int[] { 0, 1000, 2000, 6000, 24000, 120000 };
        /// <summary>
        /// Chosen material pets keyed by unit id. ClickPetIcon caps the count at the main pet's
        /// star, and EvolveClick requires the count to equal it.
        /// </summary>
        Dictionary<int, RDUnit> mPetMaterialDic = new Dictionary<int, RDUnit>();//强化宠物
        /// <summary>
        /// Maps each material's unit id to the slot key (1 to 5) its icon occupies in
        /// mStrengthContDic, so removing a material frees the right slot.
        /// </summary>
        Dictionary<int, int> mPetPosDic = new Dictionary<int, int>();//强化宠物pos
        RgContainer mEvolutionCover;
        /// <summary>
        /// Maps material slot keys 1 to 5 to the icon shown there, or null while the slot is free.
        /// AddUnitFrame and a main-pet deselect both reset it to five null entries.
        /// </summary>
        Dictionary<int, RgContainer> mStrengthContDic = new Dictionary<int, RgContainer>();
        /// <summary>
        /// Main pet being evolved, or null while none is chosen. Most redraw methods branch on it.
        /// </summary>
        RDUnit mSeletPetUnit = null;
        /// <summary>
        /// Required counts of the two evolve items, parsed by UpdatePetEvolutionInfo for the main
        /// pet's star.
        /// </summary>
        int evolutionOneNum = 0;
        int evolutionTwoNum = 0;
        RgContainer mEvolveEffectCont;
        /// <summary>
        /// Grid icon data per unit id, each an array {id, unit, hook sprite list (white, red), icon
        /// container, mask parent, black cover sprite}. Readers cast by these fixed indexes, so the
        /// order must stay the same wherever an entry is built.
        /// </summary>
        Dictionary<int, object[]> mPetEvolutionData = new Dictionary<int, object[]>();
        RgContainer mStoneCont;
        public RgTexture mBg;
        public RgContainer mBgCont;
        RgContainer mEvolutionStarCont;
        RgContainer mSkillUpdateCont;
        RgContainer mSkillUpdateIconCont;
        RgContainer mSkillUpdateNameCont;
        RgSprite tSkillBg;
        /// <summary>
        /// Queue of skill level-up steps still to animate. CheckSkillUpdate appends to it, and
        /// SkillUpdateEffect removes the head once that step has played.
        /// </summary>
        List<RDSkill> skillUpdateList = new List<RDSkill>();

        public override void Init(UMain _uMain)
        {
            // The main UI is stored before AddStatic builds the panels. The open effect is
            // attached only when the root container and its transform exist, and the tutorial is
            // checked last.
            mRt = _uMain;
            AddStatic();

            //设置窗口动画
            if (mWinPetEvolution != null && mWinPetEvolution.tf != null)
            {
                UtilUI.SetWinNewEffect2(mWinPetEvolution, null);
            }

            InitGuide();
        }
        void AddStatic()
        {
            // Builds the window once: a colour cover, then the root on its own panel at depth 3.
            // InitDate runs before AddPetTeam so the grid gets the ordered list. With no main pet
            // yet, the info and button panels start in their empty state, with cost 0.
            mBg = UtilUI.CreateColorCoverLayer(this);
            mWinPetEvolution = RgCreator.CreateContainer(this, "mWinSkillLvUP");
            mWinPetEvolution.SetPanel(false).depth = 3;
            InitDate();
            AddBg();
            UpdateStrengthPetInfo();//进化选中界面
            UpdatePetEvolutionBtnCont();//底部button
            AddPetTeam();//宠物列表
            AddUnitFrame();//宠物未选中icon框
        }
        void AddUnitFrame()
        {
            // Draws six empty frames. Index 0 is the main-pet frame at (75, 190) and gets an extra
            // marker sprite. Indexes 1 to 5 are material frames at x = 76 + (i - 1) * 82, which
            // gives 76, 158, 240, 322 and 404, all at y 104. Material icons and star markers reuse
            // these x positions.
            for (int i = 0; i < 6; i++)
            {
                string tSpriteName = string.Empty;
                Vector2 tVector;
                if (i == 0)
                {
                    tSpriteName = "frame_3";
                    tVector = new Vector2(75, 190);
                    RgSprite tNotUnitSelectIcon = RgCreator.CreateSprite(mWinPetEvolution, "internalNGUI/Atlas/Base/Base", "flag_79", tVector.x, tVector.y, 4);
                }
                else
                {
                    tSpriteName = "frame_3";
                    tVector = new Vector2(76 + (i - 1) * 82, 104);
                }

                RgSprite tEmpty = RgCreator.CreateSprite(mWinPetEvolution, "internalNGUI/Atlas/Base/Base", "frame_3", tVector.x, tVector.y, 3);
            }

            for (int i = 1; i < 6; i++)
            {
                // Seeds the five material slots as free. ClickPetIcon fills a null slot whose key
                // does not exceed the main pet's star.
                mStrengthContDic.Add(i, null);
            }

        }
        /// <summary>
        /// 指引一
        /// </summary>
        void InitGuide()
        {
            // Opening this window moves the tutorial forward only in step fifteen at sub-step 5 or
            // 10. Any other tutorial state is left alone.
            if (Cf.IS_GUIDE)
            {
                if (Cf.GUIDE_STEP == Cf.GuideStep.Step_fifteen)
                {
                    if (Cf.GUIDE_STEP_IDX == 5)
                    {
                        UI.instance.uMain.UpdateGuide();
                    }
                    else if (Cf.GUIDE_STEP_IDX == 10)
                    {
                        UI.instance.uMain.UpdateGuide();
                    }
                }
            }
        }
        public void InitDate()
        {
            // Splits the pets into two groups. Pets ready to evolve (at max level and under 6
            // stars) keep their list order; the rest go through UWinTool.SortUnit. The ready group
            // is then put in front. Example: ready A, C and others B, D give A, C followed by the
            // sorted B, D. With a null unit list the grid stays empty.
            mPetList.Clear();
            if (Dt.inst.dPetTest.unitList != null)
            {
                List<RDUnit> mOldStarPetList = new List<RDUnit>();

                for (int i = 0, j = Dt.inst.dPetTest.unitList.Count; i < j; i++)
                {
                    RDUnit unit = Dt.inst.dPetTest.unitList[i];

                    if (unit.lv >= unit.lvMax && unit.star < 6)
                    {
                        mOldStarPetList.Add(unit);
                    }
                    else
                    {
                        mPetList.Add(unit);
                    }
                }
                // The sorted list replaces the field, so the insert below goes into the sorted
                // result.
                mPetList = UWinTool.SortUnit(mPetList);

                if (mOldStarPetList != null && mOldStarPetList.Count > 0)
                {
                    mPetList.InsertRange(0, mOldStarPetList);
                }
            }
        }

        void AddBg()
        {
            // Layers the static frames, title, close button and currency labels from back to front
            // by their depth arguments.
            RgSprite tBg = RgCreator.CreateSprite(mWinPetEvolution, "internalNGUI/Atlas/Base/Base", "panel_bg_7", 240, -6, 0);
            tBg.SetStyle(UIBasicSprite.Type.Sliced);
            tBg.SetWH(480, 626);
            RgSprite tCent = RgCreator.CreateSprite(mWinPetEvolution, "internalNGUI/Atlas/Base/Base", "panel_bg_2", 240, 15);
            tCent.SetStyle(UIBasicSprite.Type.Sliced);
            tCent.SetWH(450, 470);
            RgSprite tCenBg = RgCreator.CreateSprite(mWinPetEvolution, "internalNGUI/Atlas/Base/Base", "panel_bg_1", 240, 15);
            tCenBg.SetStyle(UIBasicSprite.Type.Sliced);
            tCenBg.SetWH(425, 450);
            RgSprite tShift = RgCreator.CreateSprite(mWinPetEvolution, "internalNGUI/Atlas/Base/Base", "panel_box_2", 240, -260);
            tShift.SetStyle(UIBasicSprite.Type.Sliced);
            tShift.SetWH(450, 75);

            RgSprite tBgName = RgCreator.CreateSprite(mWinPetEvolution, "internalNGUI/Atlas/Base/Base", "panel_name_bg", 248, 290, 0);
            RgSprite tName = RgCreator.CreateSprite(mWinPetEvolution, "internalNGUI/Atlas/Text/Text", "shishenjinhua_1", 248, 292, 10);
            RgSprite tCloseBtn = RgCreator.CreateSprite(mWinPetEvolution, "internalNGUI/Atlas/Base/Base", "close_btn", 430, 284);
            UIEventListener tBtnListener = tCloseBtn.GetEventLis(true, true);
            // A click on the close button runs CloseWin, which animates out before removing the
            // window.
            tBtnListener.onClick += CloseWin;//关闭按钮事件监听

            //箭头
            RgSprite tThanIcon = RgCreator.CreateSprite(mWinPetEvolution, "internalNGUI/Atlas/Base/Base", "flag_127", 231, -75, 3);
            //猫头
            RgSprite tCatTou = RgCreator.CreateSprite(mWinPetEvolution, "internalNGUI/Atlas/Base/Base", "panel_bg_9", 239, 104, 3);
            tCatTou.SetStyle(UIBasicSprite.Type.Sliced);
            tCatTou.SetWH(413, 87);
            //标题背景
            mBgCont = UWinTool.CreatPetPainted(this, -1000f, -86f, 5, 13, 2);
            // The painting container is created off-screen at x -1000 and slides to -323. CloseWin
            // slides it back to -1000.
            UtilUI.ContLeftShowEffect(mBgCont, -323f, 0.35f, -800);


            // Gold and gem counters at the top left of the window.
            mGoldLabel = UtilIcon.GetResourceIcon(mWinPetEvolution, -77, 273, 1, Cf.ItemKindEnum.Gold, Vector3.zero, false);
            mGemLabel = UtilIcon.GetResourceIcon(mWinPetEvolution, -77, 233, 1, Cf.ItemKindEnum.Gem, Vector3.zero, false);
        }
        /// <summary>
        /// 进化界面
        /// </summary>
        void UpdateStrengthPetInfo()
        {
            // Rebuilds the main-pet panel from scratch on each call. With no main pet, only two
            // hint texts show. Otherwise it draws a table: the left values are the pet's current
            // max level, level, star, attack, HP and defence, and the right values preview the pet
            // after evolving.
            mPetEvolutionInfo = UtilG.Destory(mPetEvolutionInfo);
            mPetEvolutionInfo = RgCreator.CreateContainer(mWinPetEvolution, tfn: "mPetEvolutionInfo", x: 237, y: 196, depth: 10);
            if (mSeletPetUnit == null)
            {
                RgLabel tStoneLabel = RgCreator.CreateText(mPetEvolutionInfo, Lang.inst().Get(2, 407), -110f, 19f, 3, (int)20, UIWidget.Pivot.Left, 0, 0xfaecbbff);
                tStoneLabel.SetColor(0xf39700ff);
                tStoneLabel.SetShadow(Color.black, 1, 1);
                RgLabel tStone = RgCreator.CreateText(mPetEvolutionInfo, Lang.inst().Get(2, 408), -110f, 3f, 3, (int)20, UIWidget.Pivot.TopLeft, 0, 0xfaecbbff);
                tStone.SetMaxWidth(320);
                tStone.SetColor(Color.white);
                tStone.SetShadow(Color.black, 1, 1);
            }
            else
            {
                // The main pet's icon also routes to ClickPetIcon, so clicking it clears the main
                // pet and its materials.
                mSelectIconCont = UtilIcon.GetUnitIconTwo(mSeletPetUnit, mPetEvolutionInfo, -163, -5, 6, 1f, 0, ClickPetIcon, true, true, false);

                // Max level per star, indexed by star. A 3-star pet shows 25 now and 30 after
                // evolving; a pet already at MaxStar shows 40 on both sides.
                int[] N_STAR = { 0, 15, 20, 25, 30, 35, 40, 50 };
                int tFontSize = 22;
                int tDistanceY = 25;
                int tDistanceX = 168;
                //UI左边文本
                RgLabel tFirstInfoMLv = RgCreator.CreateText(mPetEvolutionInfo, "MaxLv", tDistanceX - 119, -3 + tDistanceY, 2, tFontSize, UIWidget.Pivot.Left, 0, 0xfaecbbff);
                RgLabel tFirstInfoLv = RgCreator.CreateText(mPetEvolutionInfo, Lang.inst().Get(2, 391), -119, -3 + tDistanceY, 2, tFontSize, UIWidget.Pivot.Left, 0, 0xfaecbbff);
                RgLabel tFirstInfoStar = RgCreator.CreateText(mPetEvolutionInfo, Lang.inst().Get(2, 392), -119, -3, 2, tFontSize, UIWidget.Pivot.Left, 0, 0xfaecbbff);
                RgLabel tFirstInfoAtk = RgCreator.CreateText(mPetEvolutionInfo, Lang.inst().Get(2, 393), -119, -3 - tDistanceY, 2, tFontSize, UIWidget.Pivot.Left, 0, 0xfaecbbff);
                RgLabel tFirstInfoHp = RgCreator.CreateText(mPetEvolutionInfo, Lang.inst().Get(2, 394), -119 + tDistanceX, -3, 2, tFontSize, UIWidget.Pivot.Left, 0, 0xfaecbbff);
                RgLabel tFirstInfoDef = RgCreator.CreateText(mPetEvolutionInfo, Lang.inst().Get(2, 395), -119 + tDistanceX, -3 - tDistanceY, 2, tFontSize, UIWidget.Pivot.Left, 0, 0xfaecbbff);

                tFirstInfoMLv.SetColor(0xfff799ff);
                tFirstInfoLv.SetColor(0xfff799ff);
                tFirstInfoStar.SetColor(0xfff799ff);
                tFirstInfoHp.SetColor(0xfff799ff);
                tFirstInfoAtk.SetColor(0xfff799ff);
                tFirstInfoDef.SetColor(0xfff799ff);
                //数值箭头
                for (int i = 0; i < 6; i++)
                {
                    // One arrow per row between the current and next values. i / 3 picks the
                    // column, and the last y term lifts rows 3 to 5 back to the top. i = 0 gives
                    // (-9, 23) and i = 4 gives (159, -2).
                    RgSprite tArrow = RgCreator.CreateSprite(mPetEvolutionInfo, "internalNGUI/Atlas/Base/Base", "flag_22", -9 + (i / 3) * tDistanceX, 22 - tDistanceY * i - 1 + (i / 3) * tDistanceY * 3 + 2, 3);
                    tArrow.SetScale(0.5f);
                }

                // Current values are right-aligned just left of the arrows, capped at 50 x 18, and
                // drawn without outline.
                RgLabel tFirstInfoMLv1 = RgCreator.CreateText(mPetEvolutionInfo, "" + N_STAR[mSeletPetUnit.star], -17 + tDistanceX, -3 + tDistanceY, 2, tFontSize, UIWidget.Pivot.Right, 0, 0xfaecbbff);
                RgLabel tFirstInfoLv1 = RgCreator.CreateText(mPetEvolutionInfo, "" + mSeletPetUnit.lv, -17, -3 + tDistanceY, 2, tFontSize, UIWidget.Pivot.Right, 0, 0xfaecbbff);
                RgLabel tFirstInfoStar1 = RgCreator.CreateText(mPetEvolutionInfo, "" + mSeletPetUnit.star, -17, -3, 2, tFontSize, UIWidget.Pivot.Right, 0, 0xfaecbbff);
                RgLabel tFirstInfoAtk1 = RgCreator.CreateText(mPetEvolutionInfo, "" + mSeletPetUnit.atkBase, -17, -3 - tDistanceY, 2, tFontSize, UIWidget.Pivot.Right, 0, 0xfaecbbff);
                RgLabel tFirstInfoHp1 = RgCreator.CreateText(mPetEvolutionInfo, "" + mSeletPetUnit.hpBase, -17 + tDistanceX, -3, 2, tFontSize, UIWidget.Pivot.Right, 0, 0xfaecbbff);
                RgLabel tFirstInfoDef1 = RgCreator.CreateText(mPetEvolutionInfo, "" + mSeletPetUnit.defBase, -17 + tDistanceX, -3 - tDistanceY, 2, tFontSize, UIWidget.Pivot.Right, 0, 0xfaecbbff);

                tFirstInfoMLv1.CancelOutline();
                tFirstInfoLv1.CancelOutline();
                tFirstInfoStar1.CancelOutline();
                tFirstInfoAtk1.CancelOutline();
                tFirstInfoHp1.CancelOutline();
                tFirstInfoDef1.CancelOutline();

                tFirstInfoMLv1.SetMaxWidthAndHeight(50, 18);
                tFirstInfoLv1.SetMaxWidthAndHeight(50, 18);
                tFirstInfoStar1.SetMaxWidthAndHeight(50, 18);
                tFirstInfoAtk1.SetMaxWidthAndHeight(50, 18);
                tFirstInfoHp1.SetMaxWidthAndHeight(50, 18);
                tFirstInfoDef1.SetMaxWidthAndHeight(50, 18);

                // Preview unit built from a partial copy of the main pet, so the right column
                // never changes the selected unit. Only the fields needed for the stat calculation
                // and star are copied.
                RDUnit mPetUnit = new RDUnit();
                mPetUnit.kindId = mSeletPetUnit.kindId;
                mPetUnit.hp = mSeletPetUnit.hp;
                mPetUnit.atk = mSeletPetUnit.atk;
                mPetUnit.def = mSeletPetUnit.def;
                mPetUnit.atkSpeed = mSeletPetUnit.atkSpeed;
                //如果等于6星，显示为6星
                if (mSeletPetUnit.star >= MaxStar)
                {
                    // At or above MaxStar the preview repeats the current star instead of going
                    // past it.
                    mPetUnit.star = mSeletPetUnit.star;
                }
                else
                {
                    mPetUnit.star = mSeletPetUnit.star + 1;
                }
                mPetUnit.kindFunc = mSeletPetUnit.kindFunc;
                mPetUnit.element = mSeletPetUnit.element;
                RgLabel tSecondInfoMLv1 = RgCreator.CreateText(mPetEvolutionInfo, "" + N_STAR[mPetUnit.star], -2 + tDistanceX, -3 + tDistanceY, 2, tFontSize, UIWidget.Pivot.Left, 0, 0xfaecbbff);
                // After evolving, the level shows as 1. The stats come from
                // UWinStrength.CurrentProperty on the preview unit with argument 1, truncated to
                // int.
                RgLabel tSecondInfoLv1 = RgCreator.CreateText(mPetEvolutionInfo, "" + 1, -2, -3 + tDistanceY, 2, tFontSize, UIWidget.Pivot.Left, 0, 0xfaecbbff);
                RgLabel tSecondInfoStar1 = RgCreator.CreateText(mPetEvolutionInfo, "" + mPetUnit.star, -2, -3, 2, tFontSize, UIWidget.Pivot.Left, 0, 0xfaecbbff);
                RgLabel tSecondInfoAtk1 = RgCreator.CreateText(mPetEvolutionInfo, "" + (int)(UWinStrength.CurrentProperty(mPetUnit, 1).atk), -2, -3 - tDistanceY, 2, tFontSize, UIWidget.Pivot.Left, 0, 0xfaecbbff);
                RgLabel tSecondInfoHp1 = RgCreator.CreateText(mPetEvolutionInfo, "" + (int)(UWinStrength.CurrentProperty(mPetUnit, 1).hp), -2 + tDistanceX, -3, 2, tFontSize, UIWidget.Pivot.Left, 0, 0xfaecbbff);
                RgLabel tSecondInfoDef1 = RgCreator.CreateText(mPetEvolutionInfo, "" + (int)(UWinStrength.CurrentProperty(mPetUnit, 1).def), -2 + tDistanceX, -3 - tDistanceY, 2, tFontSize, UIWidget.Pivot.Left, 0, 0xfaecbbff);
                // Preview values are green and left-aligned just right of the arrows.
                tSecondInfoMLv1.SetColor(0x6fba2cff);
                tSecondInfoLv1.SetColor(0x6fba2cff);
                tSecondInfoStar1.SetColor(0x6fba2cff);
                tSecondInfoAtk1.SetColor(0x6fba2cff);
                tSecondInfoHp1.SetColor(0x6fba2cff);
                tSecondInfoDef1.SetColor(0x6fba2cff);

                tSecondInfoMLv1.CancelOutline();
                tSecondInfoLv1.CancelOutline();
                tSecondInfoStar1.CancelOutline();
                tSecondInfoAtk1.CancelOutline();
                tSecondInfoHp1.CancelOutline();
                tSecondInfoDef1.CancelOutline();

                tSecondInfoMLv1.SetMaxWidthAndHeight(50, 18);
                tSecondInfoLv1.SetMaxWidthAndHeight(50, 18);
                tSecondInfoStar1.SetMaxWidthAndHeight(50, 18);
                tSecondInfoAtk1.SetMaxWidthAndHeight(50, 18);
                tSecondInfoHp1.SetMaxWidthAndHeight(50, 18);
                tSecondInfoDef1.SetMaxWidthAndHeight(50, 18);

            }
        }
        void ClickPetInfoIcon(GameObject _go)//点击卡牌icon
        {
            // The icon listener's parameter is a list; item 2 is the unit, and ClickPetIcon also
            // reads item 4 as the icon container.
            List<object> tLisDate = (List<object>)RgView.GetListener(_go).parameter;
            RDUnit tUnit = (RDUnit)tLisDate[2];
            if (tUnit == null) return;
            // Clears only the main pet: its hook goes and the info and button panels redraw empty.
            // Materials, slots and covers are left as they are.
            CreateHook(tUnit.id);
            mSeletPetUnit = null;
            UpdateStrengthPetInfo();
            UpdatePetEvolutionBtnCont();
        }
        void UpdatePetEvolutionInfo()//进化条件
        {
            // Shows owned and required counts for the two evolve items, in green when enough are
            // owned and in red when short. The requirement string for the main pet's star is split
            // on ';', and each segment after the first on ','. Segment 1 sets evolutionOneNum and
            // segment 2 sets evolutionTwoNum, both from their second field. Example: "x;a,3;b,5"
            // gives 3 and 5. An empty string or fewer than three segments sets both to 0.
            mPetEvolutionProInfo = UtilG.Destory(mPetEvolutionProInfo);
            mPetEvolutionProInfo = RgCreator.CreateContainer(mWinPetEvolution, tfn: "mPetEvolutionProInfo", depth: 2);
            int tFontSize = 20;
            RDUnit tUnit = mSeletPetUnit;
            // With no main pet the counts keep their last parsed values.
            if (tUnit != null)
            {
                if (!string.IsNullOrEmpty(RDUnitExp.GetMaxEvolvePoint(tUnit.star)))
                {
                    string tStr = RDUnitExp.GetMaxEvolvePoint(tUnit.star);
                    string[] tKillTemp1 = tStr.Split(';');
                    if (tKillTemp1.Length > 2)
                    {
                        for (int i = 1; i < tKillTemp1.Length; i++)
                        {
                            string[] tKillTemp2 = tKillTemp1[i].Split(',');
                            if (i == 1)
                            {
                                evolutionOneNum = int.Parse(tKillTemp2[1]);
                            }
                            else if (i == 2)
                            {
                                evolutionTwoNum = int.Parse(tKillTemp2[1]);
                            }
                        }
                        UtilG.Log("evolveItemNum = " + evolutionOneNum + "evolveItemNum2 = " + evolutionTwoNum);
                    }
                    else
                    {
                        evolutionOneNum = 0;
                        evolutionTwoNum = 0;
                    }
                }
                else
                {
                    evolutionOneNum = 0;
                    evolutionTwoNum = 0;
                }
            }
            string mItemColor1 = string.Empty;
            string mItemColor2 = string.Empty;
            // Text uses NGUI colour tags: the owned count in colour, then '/' and the required
            // count. With 4 owned and 3 needed the text is [00ff00]4[-]/3. dan2 is paired with the
            // second requirement and dan with the first.
            if (evolutionTwoNum <= Dt.inst.dCub.dan2)
            {
                mItemColor1 = "[00ff00]" + Dt.inst.dCub.dan2 + "[-]" + "/" + evolutionTwoNum;
            }
            else
            {
                mItemColor1 = "[ff0000]" + Dt.inst.dCub.dan2 + "[-]" + "/" + evolutionTwoNum;
            }
            if (evolutionOneNum <= Dt.inst.dCub.dan)
            {
                mItemColor2 = "[00ff00]" + Dt.inst.dCub.dan + "[-]" + "/" + evolutionOneNum;
            }
            else
            {
                mItemColor2 = "[ff0000]" + Dt.inst.dCub.dan + "[-]" + "/" + evolutionOneNum;
            }
            RgLabel tPetProCaChat = RgCreator.CreateText(mPetEvolutionProInfo, mItemColor1, 226, 78, 10, tFontSize);
            tPetProCaChat.SetMaxWidth(tFontSize * 5);
            RgLabel tPetProName = RgCreator.CreateText(mPetEvolutionProInfo, mItemColor2, 395, 78, 10, tFontSize);
            tPetProName.SetMaxWidth(tFontSize * 5);
        }
        void UpdatePetEvolutionBtnCont()//进化button
        {
            // Rebuilds the cost label and the evolve button. The cost is mCostArray at the main
            // pet's star; it stays 0 with no main pet or at MaxStar.
            mPetEvolutionBtnCont = UtilG.Destory(mPetEvolutionBtnCont);
            mPetEvolutionBtnCont = RgCreator.CreateContainer(mWinPetEvolution, tfn: "mPetEvolutionBtnCont", depth: 5);
            int tGoldNum = 0;
            if (mSeletPetUnit != null)
            {
                if (mSeletPetUnit.star < MaxStar)
                {
                    tGoldNum = mCostArray[mSeletPetUnit.star];
                }
            }

            //花费
            RgCreator.CreateText(mPetEvolutionBtnCont, Lang.inst().Get(2, 396), 77, -260 - 3, 5, 22);
            // Cost is drawn with the number font, left of the gold icon at x 144.
            RgCreator.CreateText(mPetEvolutionBtnCont, "NGUI/Font/num", "" + Mathf.RoundToInt(tGoldNum), 168, -260 - 3, 5, (int)22, UIWidget.Pivot.Left, 0, 0xfaecbbff);
            RgSprite tMoney = RgCreator.CreateSprite(mPetEvolutionBtnCont, "internalNGUI/Atlas/Base/Base", "gold_icon", 144, -260, 5);
            tMoney.SetScale(0.5f);
            RgSprite tBg = RgCreator.CreateSprite(mPetEvolutionBtnCont, "internalNGUI/Atlas/Base/Base", "bg_3", 385.5f, -260, 1);
            RgSprite tPressBg = RgCreator.CreateSprite(mPetEvolutionBtnCont, "internalNGUI/Atlas/Base/Base", "btn_3", 385.5f, -260, 2);
            tPressBg.SetStyle(UIBasicSprite.Type.Sliced);
            // The pressed background starts hidden and only shows while the button is held.
            tPressBg.active = false;
            RgSprite tBtnName = RgCreator.CreateSprite(mPetEvolutionBtnCont, "internalNGUI/Atlas/Text/Text", "jinhua", 385.5f, -260, 10);

            // The press handler swaps the pressed background in and out, and the click runs
            // EvolveClick.
            UIEventListener tBtnListener = tBg.GetEventLis(false, true);
            tBtnListener.onPress += (_obj, _press) =>
            {
                if (_press)
                {
                    tPressBg.active = true;
                }
                else
                {
                    tPressBg.active = false;
                }
            };
            tBtnListener.onClick += EvolveClick;
        }
        void EvolveClick(GameObject _obj)
        {
            // Checks run in order, and each failure shows an alert and returns: a main pet must be
            // chosen, the materials must match its star in count and star, and the gold stock
            // Dt.inst.dCub.s must cover the price.
            if (mSeletPetUnit == null)
            {
                UWinTool.ShowSubmitAlert(mWinPetEvolution, Lang.inst().Get(2, 397));
                return;
            }
            bool tDele = false;
            if (mPetMaterialDic.Count == mSeletPetUnit.star)
            {
                foreach (int key in mPetMaterialDic.Keys)
                {
                    if (mPetMaterialDic[key].star == mSeletPetUnit.star)
                    {
                        tDele = true;
                    }
                    else
                    {
                        tDele = false;
                    }
                }
            }
            else
            {
                tDele = false;
            }
            if (!tDele)
            {
                UWinTool.ShowSubmitAlert(mWinPetEvolution, Lang.inst().Get(2, 398));
                return;
            }
            // The price is RDPetMoney.GetPetMoney(1) at index star - 1, converted with UtilG.Int.
            // A 1-star pet reads entry 0.
            int tCount = UtilG.Int(RDPetMoney.GetPetMoney(1)[mSeletPetUnit.star - 1]);
            if (Dt.inst.dCub.s < tCount)
            {
                UWinTool.ShowSubmitAlert(mWinPetEvolution, Lang.inst().Get(2, 116));
                return;
            }
            // In tutorial step fifteen, sub-step 6 becomes 7 and the forced guide opens before the
            // confirm dialog.
            if (Cf.IS_GUIDE)
            {
                if (Cf.GUIDE_STEP == Cf.GuideStep.Step_fifteen)
                {
                    if (Cf.GUIDE_STEP_IDX == 6)
                    {
                        Cf.GUIDE_STEP_IDX = 7;
                        GuideManager.DoCompulsionGuide(this, UI.instance.uMain);

                    }
                }
            }
            // Nothing is sent until the confirm dialog is accepted.
            UWinTool.ShowSubmitAlert(mWinPetEvolution, Lang.inst().Get(2, 401), 100, delegate
            {
                // Material ids are joined with commas, such as "12,15" for two materials. They go
                // in field b, with the main pet id in field a, under key e2.
                string tCardStr = string.Empty;
                foreach (int key in mPetMaterialDic.Keys)
                {
                    if (string.IsNullOrEmpty(tCardStr))
                    {
                        tCardStr += "" + mPetMaterialDic[key].id;
                    }
                    else
                    {
                        tCardStr += "," + mPetMaterialDic[key].id;
                    }
                }
                RgNetwork.SendHttp(mRt, "action", string.Concat("&key=e2&a=", mSeletPetUnit.id, "&b=", tCardStr));
                // At sub-step 7 the tutorial shelter guide shows right after the request is sent.
                if (Cf.IS_GUIDE)
                {
                    if (Cf.GUIDE_STEP == Cf.GuideStep.Step_fifteen)
                    {
                        if (Cf.GUIDE_STEP_IDX == 7)
                        {
                            GuideManager.ShelterGuide();
                        }
                    }
                }
            }, null, 2, false);

            return;
        }
        public void AddPetTeam()//宠物列表
        {
            // Rebuilds the scrollable pet grid inside a 394 x 250 mask, with four columns 99 apart
            // and rows 90 apart. mPetEvolutionData is cleared first because every icon registers
            // its entry again.
            mPetEvolutionData.Clear();
            mPetTeamCont = UtilG.Destory(mPetTeamCont);
            mPetTeamCont = RgCreator.CreateContainer(mWinPetEvolution, tfn: "mPetTeamCont", depth: 5);
            // Scroll bar 250 long, placed at the right edge of the mask.
            RgContainer tScrollBar = UtilUI.SetScrollBar(mPetTeamCont, 250, 10);
            tScrollBar.X = 441;
            tScrollBar.Y = -75;
            UIScrollBar tScrollbar = tScrollBar.go.GetComponent<UIScrollBar>();
            RgContainer tMask = UtilUI.CreateMask(mPetTeamCont, new Vector3(224, -73, 0), new Vector4(0, 0, 394, 250), 4);
            int tLeng = 4;
            int tDistance = 99;
            if (mPetList != null)
            {
                int tPetLeng = mPetList.Count;
                RgSprite tAbilityBg = RgCreator.CreateSprite(tMask, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 225 - 92, 1, UIWidget.Pivot.Top);
                tAbilityBg.SetStyle(UIBasicSprite.Type.Sliced);
                tAbilityBg.SetColor(1u);
                // Drag-area height uses count / 4 + 1 rows. Above three rows it becomes rows * 90,
                // so 14 pets give 4 rows and 360. Otherwise it stays 250, the mask height.
                if ((tPetLeng / tLeng + 1) > 3)
                {
                    tAbilityBg.SetWH(394, (tPetLeng / tLeng + 1) * 90);
                }
                else
                {
                    tAbilityBg.SetWH(394, 250);
                }
                // The background is the drag surface for vertical scrolling, linked to the scroll
                // bar.
                tAbilityBg.SetDragScroll(tMask.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring, tScrollbar);
                //添加卡牌
                for (int i = 0; i < tPetLeng; i++)
                {
                    // Each icon is built after (i + 1) * 0.03 seconds, so entries appear in
                    // mPetEvolutionData one by one. Until an entry exists, CreateHook ignores that
                    // id and ClickState waits before applying its change.
                    tMask.RegisterDelay(delegate (object[] _params)
                    {
                        int j = (int)_params[0];
                        RDUnit tUnit = mPetList[j];
                        // Grid position from the index: j = 5 is column 1, row 1, placed at (-150
                        // + 99, 85 - 90) = (-51, -5).
                        Vector2 tPos = new Vector2(-150 + (j % tLeng) * tDistance, 85 - (j / tLeng) * 90);
                        RgContainer cont = UtilIcon.GetUnitIconTwo(tUnit, tMask, tPos.x, tPos.y, 4, 1f, 2, ClickPetIcon);
                        // Two hook sprites stacked on the corner, white for the main pet and red
                        // for a material, both hidden at first. CreateHook switches them by list
                        // index 0 and 1.
                        RgSprite tWhiteHookSprite = RgCreator.CreateSprite(cont, "internalNGUI/Atlas/Base/Base", "hook_1", -20, 20, 40);
                        tWhiteHookSprite.active = false;
                        RgSprite tRedHookSprite = RgCreator.CreateSprite(cont, "internalNGUI/Atlas/Base/Base", "hook_2", -20, 20, 40);
                        tRedHookSprite.active = false;
                        List<RgSprite> tHookSprite = new List<RgSprite>();
                        tHookSprite.Add(tWhiteHookSprite);
                        tHookSprite.Add(tRedHookSprite);

                        // Locked or defending pets get a lock badge. ClickPetIcon and AddBlackMask
                        // also keep them out of the materials.
                        if (tUnit.locked || tUnit.defence)
                        {
                            RgSprite tLock = RgCreator.CreateSprite(cont, "internalNGUI/Atlas/Base/Base", "lock_3", 22.2f, 21.3f, 8);
                        }
                        RgSprite tBlackCover = RgCreator.CreateSprite(cont, "internalNGUI/Atlas/Base/Base", "panel_bg_10", 0f, 0f, 10);
                        tBlackCover.SetColor(0x60u);
                        tBlackCover.active = false;
                        // Covers pets that cannot be the main pet: below max level, at 6 stars or
                        // more, or of material kind. AddBlackMask later resets the covers by its
                        // own rules.
                        if (tUnit.lv < tUnit.lvMax || tUnit.star >= 6 || tUnit.kindFunc == Cf.AtkOrDef.Material)
                        {
                            tBlackCover.active = true;
                        }
                        // Entry order matches the layout documented on mPetEvolutionData.
                        // Dictionary.Add throws on a key already present, which is why the map is
                        // cleared at the start of the method.
                        object[] tParams = new object[] { tUnit.id, tUnit, tHookSprite, cont, tMask, tBlackCover };
                        mPetEvolutionData.Add(tUnit.id, tParams);
                    }, (i + 1) * 0.03f, new object[] { i });
                }
            }
        }
        void ClickState(int id, bool _click)//点击状态 传兽id 和true or false 是否变为A面or B面进行过滤
        {
            // Shows or hides one pet's black cover. true uncovers the pet as choosable, false
            // covers it. The icon container is read from the entry but not changed.
            object[] tParams = null;
            if (mPetEvolutionData.ContainsKey(id))
            {
                tParams = mPetEvolutionData[id];
                RgSprite tBg = (RgSprite)tParams[5];
                RgContainer cont = (RgContainer)tParams[3];
                if (_click) //把参数变成B面 做过滤处理
                {
                    tBg.active = false;
                }
                else //把参数变成A面 放开过滤
                {
                    tBg.active = true;
                }
            }
            else
            {
                // If the icon is not built yet, the same change is registered to run after a delay
                // of 3, by which time the staggered icons have had time to appear.
                RegisterDelay(delegate ()
                {
                    tParams = mPetEvolutionData[id];
                    RgSprite tBg = (RgSprite)tParams[5];
                    RgContainer cont = (RgContainer)tParams[3];
                    if (_click) //把参数变成B面 做过滤处理
                    {
                        tBg.active = false;
                    }
                    else //把参数变成A面 放开过滤
                    {
                        tBg.active = true;
                    }
                }, 3);
            }
        }
        void ClickPetIcon(GameObject _go)//点击卡牌icon
        {
            // Single click handler for grid icons, the main-pet icon and material slot icons. Pets
            // at MaxStar, pets below max level while no main pet is chosen, and material-kind pets
            // are rejected with a prompt, an error sound and a shake. Otherwise the click selects
            // the main pet, clears it, removes a chosen material, or adds a new material, and then
            // every panel redraws.
            List<object> tLisDate = (List<object>)RgView.GetListener(_go).parameter;
            RDUnit tUnit = (RDUnit)tLisDate[2];
            RgContainer tClick = (RgContainer)tLisDate[4];

            if (tUnit == null) return;
            if (tUnit.star >= MaxStar)
            {
                UWinTool.ShowTextPrompt(mWinPetEvolution, Lang.inst().Get(2, 402, MaxStar));
                Sound.instance.Play("internalSound/Sound/UIError");
                if (tClick != null)
                {
                    UtilUI.SetShakeEffectWithAtten(tClick, 20, 30, 13, 16);
                }
                return;
            }
            // The level check runs only while picking the main pet, so pets below max level can
            // still be added as materials.
            if (tUnit.lv < tUnit.lvMax && mSeletPetUnit == null)
            {
                UWinTool.ShowTextPrompt(mWinPetEvolution, Lang.inst().Get(2, 403, tUnit.lv, tUnit.lvMax));
                Sound.instance.Play("internalSound/Sound/UIError");
                if (tClick != null)
                {
                    UtilUI.SetShakeEffectWithAtten(tClick, 20, 30, 13, 16);
                }
                return;
            }
            if (tUnit.kindFunc == Cf.AtkOrDef.Material)
            {
                UWinTool.ShowTextPrompt(mWinPetEvolution, Lang.inst().Get(2, 404));
                Sound.instance.Play("internalSound/Sound/UIError");
                if (tClick != null)
                {
                    UtilUI.SetShakeEffectWithAtten(tClick, 20, 30, 13, 16);
                }
                return;
            }
            if (mSeletPetUnit == null)
            {
                UtilG.Log("11111");
                // With no main pet, the clicked pet becomes it and gets the white hook (type 1).
                mSeletPetUnit = tUnit;
                CreateHook(tUnit.id, 1);
            }
            else
            {
                UtilG.Log("222222");
                if (tUnit.id == mSeletPetUnit.id)
                {
                    UtilG.Log("333333");
                    // Clearing the main pet removes every hook and destroys every material slot
                    // icon. The five free slots are seeded again and both material maps are
                    // emptied, so a new main pet starts with no materials.
                    mSeletPetUnit = null;
                    CreateHook(tUnit.id, 0);
                    for (int i = 0; i < mPetList.Count; i++)
                    {
                        CreateHook(mPetList[i].id, 0);
                    }
                    if (mStrengthContDic != null)
                    {
                        UtilG.Log("9999999999");
                        foreach (int key in mStrengthContDic.Keys)
                        {
                            UtilG.Destory(mStrengthContDic[key]);
                        }
                        mStrengthContDic.Clear();
                        for (int i = 1; i < 6; i++)
                        {
                            mStrengthContDic.Add(i, null);
                        }
                    }

                    mPetMaterialDic.Clear();
                    mPetPosDic.Clear();
                }
                else
                {
                    UtilG.Log("444444");
                    // A material that is already chosen is removed: its hook is cleared, the slot
                    // found through mPetPosDic is destroyed and set back to null, and both maps
                    // drop the id.
                    if (mPetMaterialDic.ContainsKey(tUnit.id))
                    {
                        UtilG.Log("55555");
                        CreateHook(tUnit.id, 0);
                        mStrengthContDic[mPetPosDic[tUnit.id]] = UtilG.Destory(mStrengthContDic[mPetPosDic[tUnit.id]]);
                        mPetMaterialDic.Remove(tUnit.id);
                        mPetPosDic.Remove(tUnit.id);
                    }
                    else
                    {
                        // Once the material count reaches the main pet's star all slots are used,
                        // and the click only redraws.
                        if (mPetMaterialDic.Count >= mSeletPetUnit.star)
                        {
                            UtilG.Log("77777777");
                        }
                        else if (mSeletPetUnit.star == tUnit.star && !tUnit.defence && !tUnit.locked)
                        {
                            // A new material must have the main pet's star and be neither
                            // defending nor locked. It gets the red hook (type 2).
                            UtilG.Log("666666");
                            CreateHook(tUnit.id, 2);
                            mPetMaterialDic.Add(tUnit.id, tUnit);
                            // Places the icon in the first free slot the loop reaches among keys
                            // up to the main pet's star, then breaks so only one slot is used. The
                            // icon sits at the same x as that slot's frame, so slot 2 is at x 158.
                            foreach (int key in mStrengthContDic.Keys)
                            {
                                if (key <= mSeletPetUnit.star)
                                {
                                    if (mStrengthContDic[key] == null)
                                    {
                                        mStrengthContDic[key] = UtilIcon.GetUnitIconTwo(_unit: tUnit, _parent: mWinPetEvolution, _x: 76 + (key - 1) * 82, _y: 104, _depth: 5, _scale: 1, drag: 0, _func: ClickPetIcon);
                                        mPetPosDic.Add(tUnit.id, key);
                                        break;
                                    }
                                }

                            }
                        }
                        else
                        {
                            UtilG.Log("888888888");
                        }

                    }
                }
            }
            // Redraws in this order: info panel, cost button, star markers in the slots, then the
            // covers.
            UpdateStrengthPetInfo();
            UpdatePetEvolutionBtnCont();
            AddEvolutionStar();
            AddBlackMask();
            if (tUnit.lv < tUnit.lvMax || tUnit.star >= 6 || tUnit.kindFunc == Cf.AtkOrDef.Material)
            {
                object[] paramss = mPetEvolutionData[tUnit.id];
                RgContainer tIconCont = (RgContainer)paramss[3];
            }
        }
        void CreateHook(int id, int hook = 0)
        {
            // Sets the hook on a grid icon. 0 hides both hooks, 1 shows the white main-pet hook,
            // and 2 shows the red material hook; any other value changes nothing. Ids without a
            // built icon are ignored.
            if (!mPetEvolutionData.ContainsKey(id))
            {
                return;
            }
            object[] tParams = mPetEvolutionData[id];
            List<RgSprite> tHookSprite = (List<RgSprite>)tParams[2];
            if (hook == 0)
            {
                tHookSprite[0].active = false;
                tHookSprite[1].active = false;
            }
            else if (hook == 1)
            {
                tHookSprite[0].active = true;
                tHookSprite[1].active = false;
            }
            else if (hook == 2)
            {
                tHookSprite[0].active = false;
                tHookSprite[1].active = true;
            }
        }
        void AddEvolutionStar()//进化概率
        {
            // Marks each slot a material must fill with the main pet's star count. For a 3-star
            // pet, slots 1 to 3 each get three star sprites in a triangle. With no main pet the
            // markers are only removed. Covers are refreshed at the end.
            mEvolutionStarCont = UtilG.Destory(mEvolutionStarCont);
            if (mSeletPetUnit != null)
            {
                mEvolutionStarCont = RgCreator.CreateContainer(mWinPetEvolution, tfn: "mEvolutionStarCont");
                for (int j = 0; j < mSeletPetUnit.star; j++)
                {
                    RgContainer tStarCont = RgCreator.CreateContainer(mEvolutionStarCont, "tStarCont", 76 + j * 82, 104);
                    // Each slot's layout depends on the star count. Counts outside 1 to 5 leave
                    // empty slot containers.
                    switch (mSeletPetUnit.star)
                    {
                        case 1:
                            RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "star_8", 0, 0, 3);
                            break;
                        case 2:
                            RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "star_8", -15, 0, 3);
                            RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "star_8", 15, 0, 3);
                            break;
                        case 3:
                            RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "star_8", 0, 10, 3);
                            RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "star_8", -12, -10, 3);
                            RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "star_8", +12, -10, 3);
                            break;
                        case 4:
                            RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "star_8", 12, 10, 3);
                            RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "star_8", 12, -10, 3);
                            RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "star_8", -12, 10, 3);
                            RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "star_8", -12, -10, 3);
                            break;
                        case 5:
                            RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "star_8", 10, 10, 3);
                            RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "star_8", -10, 10, 3);
                            RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "star_8", -20, -10, 3);
                            RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "star_8", 0, -10, 3);
                            RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "star_8", 20, -10, 3);
                            break;
                    }
                }
            }
            AddBlackMask();
        }
        void AddBlackMask()
        {
            // Recomputes every grid cover. With a main pet, the main pet itself and same-star pets
            // that are neither defending nor locked are uncovered, and all others are covered.
            // Without one, pets at max level and under 6 stars are uncovered and the rest covered,
            // the same group InitDate puts first.
            if (mSeletPetUnit != null)
            {
                for (int i = 0; i < mPetList.Count; i++)
                {
                    if (mSeletPetUnit.id != mPetList[i].id)
                    {
                        if (mSeletPetUnit.star == mPetList[i].star)
                        {
                            if (mPetList[i].defence || mPetList[i].locked)
                            {
                                ClickState(mPetList[i].id, false);
                            }
                            else
                            {
                                ClickState(mPetList[i].id, true);
                            }
                        }
                        else
                        {
                            ClickState(mPetList[i].id, false);
                        }
                    }
                    else
                    {
                        ClickState(mPetList[i].id, true);
                    }
                }
            }
            else
            {
                for (int i = 0; i < mPetList.Count; i++)
                {
                    if (mPetList[i].lv >= mPetList[i].lvMax && mPetList[i].star < 6)
                    {
                        ClickState(mPetList[i].id, true);
                    }
                    else
                    {
                        ClickState(mPetList[i].id, false);
                    }
                }
            }
        }
        public void UpdateEvolutionSuccess()//进化success
        {
            // Success sequence. A sound plays, then a full cover on its own panel (depth 30,
            // sorting order 10) blocks the window, and a particle plays at (72, 196). After a
            // delay of 1 the summon screen opens for the main pet, and its callback starts
            // EvloveEffect.
            Sound.instance.Play("internalSound/Effect/shishenjinhua");
            //遮罩
            mEvolutionCover = UtilG.Destory(mEvolutionCover);
            mEvolutionCover = RgCreator.CreateContainer(mWinPetEvolution, tfn: "mEvolutionCover", depth: 30);
            mEvolutionCover.SetPanel(false).depth = 30;
            mEvolutionCover.SetPanel(false).sortingOrder = 10;
            UtilUI.CreateCoverLayer(mEvolutionCover, 1	);
            GameObject tPar = Util3D.PlayParticleEffect(mWinPetEvolution.tf, "Effect/Rg/Prefab/hecheng", new Vector3(72, 196, 0));
            // The particle is moved to the UI layer so it draws with the UI.
            UtilG.SetTreeLayer(tPar.transform, "Layer_UI");
            mWinPetEvolution.RegisterDelay(delegate()
            {
                ESummon.Create(this, mRt, mSeletPetUnit, delegate//召唤界面
                {
                    EvloveEffect();
                }, Cf.BuildEnum.Strength, 2);

            }, 1);

        }
        public void EvloveEffect()//星阶特效
        {
            // Covers the screen and plays StarEffect for the main pet. When that finishes, the pet
            // is looked up by id in Dt.inst.dPetTest.unitList, and CheckSkillUpdate compares that
            // unit's skills with mSeletPetUnit's. The card is shown last, and closing it redraws
            // the panels and the main pet's grid icon.
            mEvolveEffectCont = UtilG.Destory(mEvolveEffectCont);
            mEvolveEffectCont = RgCreator.CreateContainer(this, tfn: "mEvolveEffectCont");
            RgSprite mEvolveBG = UtilUI.CreateCoverLayer(mEvolveEffectCont, 1	);
            StarEffect(mEvolveEffectCont, mSeletPetUnit, delegate
            {
                if (Cf.IS_GUIDE && Cf.GUIDE_STEP == Cf.GuideStep.Step_fifteen && Cf.GUIDE_STEP_IDX == 7)
                {
                    GuideManager.RemoveGuideCont();
                }
                RDUnit mCardUnit = new RDUnit();
                for (int i = 0; i < Dt.inst.dPetTest.unitList.Count; i++)
                {
                    if (mSeletPetUnit.id == Dt.inst.dPetTest.unitList[i].id)
                        mCardUnit = Dt.inst.dPetTest.unitList[i];
                }
                if (mCardUnit != null)
                {
                    CheckSkillUpdate(mCardUnit);
                }

                // The same callback handles both close paths of the card. It moves the tutorial
                // from sub-step 7 to 8 and calls ESummon's finish last.
                MDele.MCallback tCloseCall = delegate
                {
                    UpdateStrengthPetInfo();
                    UpdatePetEvolutionBtnCont();
                    UpdatePetItemIcon();
                    if (Cf.IS_GUIDE)
                    {
                        if (Cf.GUIDE_STEP == Cf.GuideStep.Step_fifteen)
                        {
                            if (Cf.GUIDE_STEP_IDX == 7)
                            {
                                Cf.GUIDE_STEP_IDX = 8;
                                UI.instance.uMain.UpdateGuide();
                            }
                        }
                    }
                    ESummon.instance.EvoloveFinish();
                };
                UWinTool.ShowMonsterCard(this, tCloseCall, tCloseCall, 1, 1, 0, 0, 5, mCardUnit);

            });
        }
        void StarEffect(RgContainer _parent, RDUnit _unit, MDele.MCallback _finish = null)//进化界面
        {
            // Pops in the new star row above the centre, with star + 1 icons. From 6 icons upward
            // the count drops by 5 and diamond sprites replace stars. So a 2-star unit shows 3
            // stars, a 5-star unit 1 diamond and a 6-star unit 2 diamonds. Above 7 it logs a
            // warning and returns without calling _finish.
            RgContainer tStarCont = RgCreator.CreateContainer(_parent, "mEvolveEffectCont", 0, 200);
            int tStarLeng = _unit.star + 1;
            if (tStarLeng > 7)
            {
                UtilG.LogWarning("已经不能进化了");
                return;
            }
            Color iconColor = Color.white;
            string tSufix = "star";
            if (_unit != null)
            {
                if (tStarLeng > 5)
                {
                    tStarLeng -= 5;
                    tSufix = "diamond";
                }
                // Tint: yellow when the unit can wake and has a wake result, a Color built from
                // 255, 0, 255 when it came from a wake, and grey otherwise.
                if (_unit.wakeable && _unit.wakeResultData != null)
                {
                    iconColor = Color.yellow;
                }
                else if (_unit.wakeFromData != null)
                {
                    iconColor = new Color(255, 0, 255);
                }
                else
                {
                    iconColor = Color.grey;
                }
            }
            for (int i = 0; i < tStarLeng; i++)
            {

                RgContainer _star = RgCreator.CreateContainer(tStarCont, "tStar");

                RgSprite _starback = RgCreator.CreateSprite(_star, "internalNGUI/Atlas/Base/Base", tSufix + "_mask_big", 0, 0, 2);
                RgSprite _starfront = RgCreator.CreateSprite(_star, "internalNGUI/Atlas/Base/Base", tSufix + "_white_big");
                _starfront.SetColor(iconColor);
                // Fixed layout per count. 1 sits slightly right of centre, 2 and 3 are spread on
                // one row 120 apart, 4 form an arch, and 5 add one more below the centre.
                switch (tStarLeng)
                {
                    case 1:
                        if (i == 0)
                        {
                            _star.X = 15f;
                            _star.Y = 20f;
                        }
                        break;
                    case 2:
                        if (i == 0)
                        {
                            _star.X = -60f;
                            _star.Y = 20f;
                        }
                        else if (i == 1)
                        {
                            _star.X = 60f;
                            _star.Y = 20f;
                        }
                        break;
                    case 3:
                        if (i == 0)
                        {
                            _star.X = -120f;
                            _star.Y = 20f;
                        }
                        else if (i == 1)
                        {
                            _star.X = 0f;
                            _star.Y = 20f;
                        }
                        else if (i == 2)
                        {
                            _star.X = 120f;
                            _star.Y = 20f;
                        }
                        break;
                    case 4:
                        if (i == 0)
                        {
                            _star.X = -150;
                            _star.Y = 0;
                        }
                        else if (i == 1)
                        {
                            _star.X = -55;
                            _star.Y = 50;
                        }
                        else if (i == 2)
                        {
                            _star.X = 55;
                            _star.Y = 50;
                        }
                        else if (i == 3)
                        {
                            _star.X = 150;
                            _star.Y = 0;
                        }
                        break;
                    case 5:
                        if (i == 0)
                        {
                            _star.X = -150;
                            _star.Y = 0;
                        }
                        else if (i == 1)
                        {
                            _star.X = -55;
                            _star.Y = 50;
                        }
                        else if (i == 2)
                        {
                            _star.X = 55;
                            _star.Y = 50;
                        }
                        else if (i == 3)
                        {
                            _star.X = 150;
                            _star.Y = 0;
                        }
                        else if (i == 4)
                        {
                            _star.X = 0;
                            _star.Y = -30;
                        }
                        break;
                }
            }
            // The burst plays on the window's own transform. The row starts at scale 0 and, after
            // a delay of 1, grows to 1 over 0.2 seconds; _finish runs when that tween ends.
            GameObject spxGo = Util3D.PlayParticleEffect(tf, "Effect/Rg/Prefab/_Xinzengchangjingtexiao20150513/shengxingtexiao", new Vector3(0, 180, 0));
            UtilG.SetTreeLayer(spxGo.transform, "Layer_UI");
            tStarCont.SetScale(0f);
            tStarCont.RegisterDelay(delegate()
            {
                TweenScale tTween = tStarCont.SetTweenTowardScale(1, 0.2f, UITweener.Style.Once);
                tTween.method = UITweener.Method.EaseIn;
                EventDelegate.Add(tTween.onFinished, delegate
                {
                    if (_finish != null)
                    {
                        _finish();
                    }
                });
            }, 1);
        }
        void CheckSkillUpdate(RDUnit _unit)
        {
            // Finds skills whose level rose, comparing the non-leader skills of _unit with those
            // of mSeletPetUnit by id. Each rise queues one step per level, so lv 2 to lv 4 adds
            // copies at lv 2 and lv 3, each later shown as lv to lv + 1. If anything was queued, a
            // cover with a rotating flash is built on mRt at depth 11 and the first step plays.
            UtilG.Log("这里");
            List<RDSkill> tNewSkillList = new List<RDSkill>();
            for (int i = 0; i < _unit.skillList.Count; i++)
            {
                if (_unit.skillList[i].kind == RDSkill.Kind.Leader)
                {
                    continue;
                }
                tNewSkillList.Add(_unit.skillList[i]);
            }
            List<RDSkill> tOldSkillList = new List<RDSkill>();
            RDUnit tBaseUnit = new RDUnit();
            tBaseUnit = RDUnit.GetBaseByKindId(_unit.kindId);
            List<RDSkill> tStageSkillList = new List<RDSkill>();
            for (int i = 0; i < mSeletPetUnit.skillList.Count; i++)
            {
                tStageSkillList.Add(mSeletPetUnit.skillList[i]);
            }

            // The leader skill is added to the old list but dropped again by the leader filter
            // below, matching the new list.
            if (mSeletPetUnit.leaderSkill != null)
            {
                tStageSkillList.Add(mSeletPetUnit.leaderSkill);
            }

            for (int i = 0; i < tStageSkillList.Count; i++)
            {
                if (tStageSkillList[i].kind == RDSkill.Kind.Leader)
                {
                    continue;
                }
                tOldSkillList.Add(tStageSkillList[i]);
            }
            // Pairs skills by id across the two lists. A skill missing from the old list, or one
            // whose level did not rise, queues nothing.
            for (int i = 0; i < tNewSkillList.Count; i++)
            {
                for (int j = 0; j < tOldSkillList.Count; j++)
                {
                    if (tOldSkillList[j].id == tNewSkillList[i].id)
                    {
                        int tLevelDiffer = 0;
                        UtilG.Log("tNewSkillList[i].lv========检测是否有技能升级======CheckSkillUpdate===============" + tNewSkillList[i].id + " , lv = " + tNewSkillList[i].lv);
                        UtilG.Log("tOldSkillList[j].lv========检测是否有技能升级======CheckSkillUpdate===============" + tOldSkillList[j].id + " , lv = " + tOldSkillList[j].lv);
                        tLevelDiffer = tNewSkillList[i].lv - tOldSkillList[j].lv;
                        if (tLevelDiffer > 0)
                        {
                            for (int k = tOldSkillList[j].lv; k < tNewSkillList[i].lv; k++)
                            {
                                // Each step starts from the database entry for the skill, cloned
                                // before its lv is set to that step.
                                RDSkill tempSkill = (RDSkill)RDSkill.GetByIdFromDb(tNewSkillList[i].id).Clone();
                                tempSkill.lv = k;
                                if (tempSkill.kind != RDSkill.Kind.Leader)
                                {
                                    skillUpdateList.Add(tempSkill);
                                }
                            }
                        }
                    }
                }
            }
            UtilG.Log("skillUpdateList.Count = " + skillUpdateList.Count);
            //开始技能升级表现
            if (skillUpdateList.Count > 0)
            {
                // The overlay is rebuilt on the main UI rather than on this window, at panel depth
                // 11.
                mSkillUpdateCont = UtilG.Destory(mSkillUpdateCont);
                mSkillUpdateCont = RgCreator.CreateContainer(mRt, "mSkillUpdateCont");
                mSkillUpdateCont.SetPanel(false).depth = 11;
                tSkillBg = UtilG.Destory(tSkillBg);
                tSkillBg = UtilUI.CreateCoverLayer(mSkillUpdateCont, 32);
                RgTexture tFlash = RgCreator.CreateTexture(mSkillUpdateCont, "internalNGUI/Textures/light_flash", "light_flash", 0f, 0f);
                tFlash.SetTweenRot(0f, 0f, 360f, 10, UITweener.Style.Loop, false);
                SkillUpdateEffect(skillUpdateList[0]);
            }
        }
        void SkillUpdateEffect(RDSkill _skill)
        {
            // Animates one queued level-up and then chains to the next. The icon and name scale in
            // over 0.3 seconds. A delay of 0.5 after the icon tween ends, the level label is
            // replaced by lv + 1, which grows from 0.1 to 2 and back to 1, taking 0.5 seconds for
            // each half. The step then leaves the queue, and after a delay of 1 the next step
            // plays.
            if (skillUpdateList.Count == 0)
            {
                return;
            }
            mSkillUpdateIconCont = UtilG.Destory(mSkillUpdateIconCont);
            mSkillUpdateIconCont = RgCreator.CreateContainer(mSkillUpdateCont, tfn: "mSkillUpdateIconCont", depth: 1);
            mSkillUpdateNameCont = UtilG.Destory(mSkillUpdateNameCont);
            mSkillUpdateNameCont = RgCreator.CreateContainer(mSkillUpdateCont, tfn: "mSkillUpdateNameCont", y: -100, depth: 1);

            UtilIcon.SkillCont(mSkillUpdateIconCont, _skill);
            GameObject spxGo = Util3D.PlayParticleEffect(mSkillUpdateIconCont.tf, "Effect/Rg/Prefab/hecheng", new Vector3(0f, 0f, 0f));
            UtilG.SetTreeLayer(spxGo.transform, "Layer_UI");
            RgSprite tLabelBGSprite = RgCreator.CreateSprite(mSkillUpdateNameCont, "internalNGUI/Atlas/Base/Base", "bg_16");
            RgLabel tSkillNameFor = RgCreator.CreateText(mSkillUpdateNameCont, "Lv." + "    " + _skill.name, 0, 0, 2, 25, UIWidget.Pivot.Center, 0, 0xfaecbbff);
            RgLabel tSkillLvBack;
            // The level number sits left of the name, shifted 12.5 per extra character, so a
            // 4-character name puts it at x -37.5. The replacement label below reuses this
            // position.
            RgLabel tSkillLvFor = RgCreator.CreateText(mSkillUpdateNameCont, "[fff000]" + _skill.lv + "[-]", -(12.5f) * (_skill.name.Length - 1), 0, 2, 25, UIWidget.Pivot.Center, 0, 0xfaecbbff);
            RgSprite tLabelBGSprite2 = RgCreator.CreateSprite(mSkillUpdateNameCont, "internalNGUI/Atlas/Text/Text", "skilllevelup", 0, -50, 2);

            mSkillUpdateNameCont.SetScale(0.01f);
            mSkillUpdateIconCont.SetScale(0.01f);
            TweenScale tNameScale = mSkillUpdateNameCont.SetTweenTowardScale(1f, 0.3f, UITweener.Style.Once);
            TweenScale tIconScale = mSkillUpdateIconCont.SetTweenTowardScale(1f, 0.3f, UITweener.Style.Once);
            EventDelegate.Add(tIconScale.onFinished, delegate
            {
                mSkillUpdateIconCont.RegisterDelay(delegate()
                {
                    tSkillLvFor = UtilG.Destory(tSkillLvFor);
                    tSkillLvBack = RgCreator.CreateText(mSkillUpdateNameCont, "[fff000]" + (_skill.lv + 1) + "[-]", -(12.5f) * (_skill.name.Length - 1), 0, 2, 25, UIWidget.Pivot.Center, 0, 0xfaecbbff);
                    tSkillLvBack.SetScale(0.1f);
                    TweenScale tTweenScale1 = tSkillLvBack.SetTweenTowardScale(2, 0.5f, UITweener.Style.Once);
                    EventDelegate.Add(tTweenScale1.onFinished, delegate
                    {
                        TweenScale tTweenScale2 = tSkillLvBack.SetTweenTowardScale(1f, 0.5f, UITweener.Style.Once);
                        EventDelegate.Add(tTweenScale2.onFinished, delegate
                        {
                            // The step is removed by reference, so the head of the queue is always
                            // the next step to play.
                            skillUpdateList.Remove(_skill);
                            mSkillUpdateIconCont.RegisterDelay(delegate()
                            {
                                if (skillUpdateList.Count > 0)
                                {
                                    SkillUpdateEffect(skillUpdateList[0]);
                                }
                                else
                                {
                                    // When the queue is empty, the cover gets a click handler that
                                    // destroys the whole overlay.
                                    tSkillBg.GetEventLis(false, false, null).onClick += delegate (GameObject _obj)
                                    {
                                        mSkillUpdateCont = UtilG.Destory(mSkillUpdateCont);
                                    };
                                }
                            }, 1);
                        });

                    });
                }, 0.5f);
            });
        }
        void UpdatePetItemIcon()//更新进化宠物头像(突兀的出现黑色底板)
        {
            //先判断是否时显示进化界面
            if (mSeletPetUnit == null)
            {
                return;
            }
            if (mPetEvolutionData.ContainsKey(mSeletPetUnit.id))
            {
                object[] tParams = mPetEvolutionData[mSeletPetUnit.id];
                RgContainer tCont = (RgContainer)tParams[3];
                RgContainer tSonCont = (RgContainer)tParams[4];
                // Position is saved before the old container is destroyed, since it is read from
                // that container.
                Vector2 tPos = new Vector2(tCont.X, tCont.Y);
                //刪除cont
                tCont = UtilG.Destory(tCont);
                //重建cont
                tCont = UtilIcon.GetUnitIconTwo(mSeletPetUnit, tSonCont, tPos.x, tPos.y, 4, 1f, 2, ClickPetIcon);
                RgSprite tRedHookSprite = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "hook_2", -20, 20, 40);
                tRedHookSprite.active = true;
                RgSprite tWhiteHookSprite = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "hook_1", -20, 20, 40);
                tWhiteHookSprite.active = false;
                List<RgSprite> tHookSprite = new List<RgSprite>();
                tHookSprite.Add(tWhiteHookSprite);
                tHookSprite.Add(tRedHookSprite);
                RgSprite tBlackCover = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_bg_10", 0f, 0f, 10);
                tBlackCover.SetColor(0x60u);
                tBlackCover.active = false;

                // Removed before Add, because Add throws on a key already present.
                mPetEvolutionData.Remove(mSeletPetUnit.id);
                object[] paramss = new object[] { mSeletPetUnit.id, mSeletPetUnit, tHookSprite, tCont, tSonCont, tBlackCover };

                mPetEvolutionData.Add(mSeletPetUnit.id, paramss);
            }
        }
        void AddStarEffect(RDUnit _unit, RgContainer _parent)//星级特效
        {
            // Animates one star gain on an icon under _parent. When the next star is 6, the
            // current stars slide up and are swapped for a diamond that slides down. Otherwise one
            // new star or diamond slides down into place. Both paths then clear the marker and the
            // cover, raise mSeletPetUnit.star by one and redraw.
            RgContainer mStar = RgCreator.CreateContainer(_parent, tfn: "mStar", x: -28, y: 28, depth: 10);

            int tStarLeng = 0;
            int tIdx = 0;
            int starW = 12;
            bool _isBig = false;
            Color iconColor = Color.white;
            string tSufix = "star";
            if (_unit != null)
            {
                if (_unit.star > 5)
                {
                    // Above 5 stars the count restarts with diamond sprites: 6 stars draw one
                    // diamond.
                    tStarLeng = _unit.star - 5;//创建的星级数量  满5星创建新图标
                    tSufix = "diamond";
                }
                else
                {
                    tStarLeng = _unit.star;
                }
                if (_unit.wakeable && _unit.wakeResultData != null)
                {
                    iconColor = Color.yellow;
                }
                else if (_unit.wakeFromData != null)
                {
                    iconColor = new Color(255f, 0, 255f);
                }
                else
                {
                    iconColor = Color.grey;
                }
            }

            if (tIdx == 1)
            {
                iconColor = Color.yellow;
            }
            else if (tIdx == 2)
            {
                iconColor = new Color(255f, 0, 255f);
            }
            else if (tIdx == 3)
            {
                iconColor = Color.grey;
            }
            string tSufixTemp = string.Empty;
            if (_isBig)
            {
                tSufixTemp = "_big";
            }
            int tTemStar = _unit.star + 1;
            int tTweenX = 21;
            int tTweenY = 50;
            if (tTemStar == 6)
            {
                RgContainer tItemCont = RgCreator.CreateContainer(mStar, tfn: "tItemCont", x: 28, y: -28);
                var tSprite = UtilItem.GetUnitIconInfo(_unit);
                RgSprite mItemIcon = RgCreator.CreateSprite(tItemCont, tSprite.Value, tSprite.Key);
                mItemIcon.SetWH(79, 79);
                RgCreator.CreateSprite(tItemCont, "internalNGUI/Atlas/Base/Base", "head_frame", 0f, 0f, 2);
                RgContainer tStarCont = RgCreator.CreateContainer(mStar, tfn: "tStarCont");
                List<RgContainer> mStarListCont = new List<RgContainer>();
                for (int k = 0; k < tStarLeng; k++)
                {
                    RgContainer tStartCont = RgCreator.CreateContainer(tStarCont, tfn: "tCont", depth: 3);

                    RgSprite tStarWhite = RgCreator.CreateSprite(tStartCont, "internalNGUI/Atlas/Base/Base", tSufix + "_white" + tSufixTemp, -3 + starW * k, 0, 0 + k);
                    tStarWhite.SetColor(iconColor);
                    RgSprite tStarBlack = RgCreator.CreateSprite(tStartCont, "internalNGUI/Atlas/Base/Base", tSufix + "_mask" + tSufixTemp, -3 + starW * k, 0, 1 + k);

                    mStarListCont.Add(tStartCont);
                }
                for (int i = 0; i < tStarLeng; i++)
                {
                    mStarListCont[i].SetTweenPos(-3 + (2 - i) * starW, tTweenY, 1f, UITweener.Style.Once);
                }
                mStar.RegisterDelay(delegate()
                {
                    tStarCont = UtilG.Destory(tStarCont);
                    tStarCont = RgCreator.CreateContainer(mStar, tfn: "tStarCont");
                    RgSprite tStarWhite = RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "diamond_white" + tSufixTemp, -3 + starW * 2, tTweenY, 10);
                    tStarWhite.SetColor(iconColor);

                    RgSprite tStarBlack = RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "diamond_mask" + tSufixTemp, -3 + starW * 2, tTweenY, 11);


                    tStarCont.SetTweenPos(-3 - tTweenX, -tTweenY, 1f, UITweener.Style.Once);

                    mStar.RegisterDelay(
                        delegate()
                        {
                            mStar = UtilG.Destory(mStar);
                            mEvolutionCover = UtilG.Destory(mEvolutionCover);
                            // The star is raised on the in-memory unit here, so the info panel and
                            // grid icon show the new value at once.
                            mSeletPetUnit.star = mSeletPetUnit.star + 1;
                            UpdateStrengthPetInfo();
                            UpdatePetEvolutionBtnCont();
                            UpdatePetItemIcon();
                        }, 1);
                }, 1);
            }
            else
            {
                RgContainer mStarTemCont = RgCreator.CreateContainer(mStar, tfn: "tCont");
                RgSprite tStarWhite = RgCreator.CreateSprite(mStarTemCont, "internalNGUI/Atlas/Base/Base", tSufix + "_white" + tSufixTemp, -3 + starW * tStarLeng, tTweenY, 0 + tStarLeng);
                tStarWhite.SetColor(iconColor);
                RgSprite tStarBlack = RgCreator.CreateSprite(mStarTemCont, "internalNGUI/Atlas/Base/Base", tSufix + "_mask" + tSufixTemp, -3 + starW * tStarLeng, tTweenY, 1 + tStarLeng);

                mStarTemCont.SetTweenPos(0, -tTweenY, 1f, UITweener.Style.Once);

                mStar.RegisterDelay(delegate()
                {
                    mStar = UtilG.Destory(mStar);
                    mEvolutionCover = UtilG.Destory(mEvolutionCover);
                    mSeletPetUnit.star = mSeletPetUnit.star + 1;
                    UpdateStrengthPetInfo();
                    UpdatePetEvolutionBtnCont();
                    UpdatePetItemIcon();
                    //新手引导
                    if (Cf.IS_GUIDE)
                    {
                        if (Cf.GUIDE_STEP == Cf.GuideStep.Step_fifteen)
                        {
                            if (Cf.GUIDE_STEP_IDX == 7)
                            {
                                Cf.GUIDE_STEP_IDX = 8;
                                UI.instance.uMain.UpdateGuide();
                            }
                        }
                    }
                }, 1);
            }
        }

        public override void CloseWin(GameObject _go)
        {

            // Slides the painting out and runs the window close effect. Only after it finishes
            // does the base close run, followed by UMain removing this window and its background
            // and refreshing its initial view with false.
            UtilUI.ContLeftOutEffect(mBgCont, -1000f, 0.35f, 35f);
            UtilUI.SetWinNewEffect3(mWinPetEvolution, delegate
            {
                base.CloseWin(_go);
                mRt.RemoveWinPetEvolution();//进化界面
                mRt.RemoveUBg();
                mRt.UpdateInitial(false);
            });
        }
    }
}
