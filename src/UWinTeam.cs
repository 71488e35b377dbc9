/*
 * Runs the pre-fight team setup window. The player fills numbered slots with their own pets and at
 * most one friend pet, sees the enemy lineup, picks a leader, and starts the fight. SetLevel reads
 * the chosen level or PVP target, sets the fight type, cost, slot limit and enemy team, and then
 * schedules LoadFightType. LoadFightType builds the window and restores the lineup last saved for
 * that mode. All slot edits go through fightlist, whose entries are indices into teamlist, or past
 * its end into friendpetList. AddRole and RemoveRole change fightlist and then redraw the slots,
 * the bottom icons, the friend strip, the leader text and the near/far numbering. FightClick saves
 * the lineup and sends the fight request through the SendHttp gate, and PreDataFinish plays the VS
 * animation and loads the battle scene.
 */
using UnityEngine;
using mivitia.VeldeTor;
using System;
using System.Collections.Generic;
namespace mivitia.VeldeTor
{
    /// <summary>
    /// SetLevel schedules LoadFightType, which builds into mTeamMain and the containers under it.
    /// AddStatic creates those containers during Init, so Init has to run before the delayed build
    /// fires.
    /// </summary>
    public class UWinTeam : UWin
    {
        /// <summary>
        /// Root UI object. Other windows are opened and closed through it, and it is passed as the
        /// target of every network request this window sends.
        /// </summary>
        public UMain mRt;

        /// <summary>
        /// Parent of the title, head and foot containers. Prompts, monster cards and info popups
        /// are also attached here, so they share this window's panel depth.
        /// </summary>
        private RgContainer mTeamMain;//点击布阵按钮的底部弹出
        private RgContainer mTitleContainer;
        private RgLabel bigTitleLabel;
        private RgLabel smallTitleLabel;

        private RgLabel bigLeaderLabel;
        private RgLabel smallLeaderLabel;

        private RgContainer bgContainer;
        /// <summary>
        /// Destroyed and recreated by LoadHead. It holds the VS layer and the enemy row. The team
        /// slot row mHeadMaskTeam is created under it lazily by TeamAn.
        /// </summary>
        private RgContainer mHeadContainer;
        private RgContainer mHeadMaskTeam; //队伍显示的布局遮罩
        private RgContainer mFootContainer;

        /// <summary>
        /// mFootMaskTeam is created once by LoadFootMaskTeam and then reused. mFootMaskFriend is
        /// rebuilt from scratch on each LoadFootMaskFriend call.
        /// </summary>
        private RgContainer mFootMaskTeam;
        private RgContainer mFootMaskFriend;
        private RgContainer mFootScrollCont;
        private UIScrollBar mFootScrollBar;

        private RgSprite vsSp;//vs
        private RgSprite mVsBg;//布阵背景

        /// <summary>
        /// Slot contents as decimal strings. An index below teamlist.Count is an own pet, and a
        /// larger one selects friendpetList[index - teamlist.Count]. An empty string marks a slot
        /// freed by a removal, which AddRole fills before appending. Example: with 10 own pets,
        /// ["2","","11"] means own pet 2, an empty slot, and friend pet 1.
        /// </summary>
        private List<string> fightlist = new List<string>();
        /// <summary>
        /// Default slot count. SetLevel overwrites it with the level's teamMax, or with 5 for the
        /// PVP user and revenge modes. AddRole and the lineup restore in LoadFightType both stop
        /// adding at this limit.
        /// </summary>
        private int maxFight = 3;

        /// <summary>
        /// Own pets sorted by UWinTool.SortUnit, with Material kinds filtered out. Positions in
        /// this list are the values stored in fightlist, so reordering it (GuideStore) changes
        /// which pet an existing fightlist entry points at.
        /// </summary>
        public List<RDUnit> teamlist = new List<RDUnit>();//队伍列表
        /// <summary>
        /// Middle part of the PlayerPrefs key that GetStoreTeamStr builds from the player id, this
        /// constant and a fightSid-style string.
        /// </summary>
        private const string kDataTeamList = "kDataTeamList";

        private Vector3 teamPos = Vector3.zero;
        /// <summary>
        /// World position of the friend mask, saved just before LoadFootMaskFriend destroys it and
        /// reapplied to the new mask. Vector3.zero means nothing has been saved yet.
        /// </summary>
        private Vector3 friendPos = Vector3.zero;

        /// <summary>
        /// Fight identifier joined with underscores. For level modes it is type, container id and
        /// level id, so container 3 and level 12 on the world map give "2_3_12". For PVP modes it
        /// is type and target id.
        /// </summary>
        private string fightSid = string.Empty;

        private string playerID = string.Empty;

        private string titleName = string.Empty; //标题

        private string smallName = string.Empty; //副标题

        /// <summary>
        /// Cost shown on the fight button. For Block and City levels the button multiplies it by
        /// level.doubleNum.
        /// </summary>
        private int power = 1; //体力消耗

        /// <summary>
        /// Enemy team drawn in the top-right row. Level modes take the last entry of monsterList,
        /// PVPSys takes the first, and the PVP user and revenge modes get a new team built in
        /// PvpTeamDataFinish.
        /// </summary>
        private LSTeam monsterTeam = null;//怪物队伍

        /// <summary>
        /// Slot index changed by the latest add or remove. GetTeamTexture resets it to -1 when it
        /// draws that slot, although both of its branches place the avatar at the same position.
        /// </summary>
        private int anIndex = -1; //右下角头像动画的索引

        private RDMap.Levels level; //关卡实体
        private UtilValueClass.ValueEnum mLevelType; //区分打开三种阵容不同类型

        /// <summary>
        /// Drives nearly every mode switch in this class: cost icon, friend strip, saved-lineup
        /// key, request key and scene loading.
        /// </summary>
        private int fightType = 0; //类型 1为城市，2世界地图关卡 3PVPSys 4PVPUser 5复仇 6为试炼塔
        /**提交战斗提交的战绩信息的字典*/
        private Dictionary<string, string> fightResultDict = new Dictionary<string, string>();
        /**右下角头像数据列表for好友宠物*/
        private List<RDFriend.RDFriendpet> friendpetList = new List<RDFriend.RDFriendpet>();

        private RDPVPSys.RDPVPSysItem pvpsysitem = null; //pvp循环关卡item
        private RDPVPUser.RDPVPUserItem pvpuseritem = null; //pvp玩家item
        private RDPVPRecord.RDPVPRecordItem pvprecorditem = null; //pvp复仇item

        /// <summary>
        /// TeamAn resets this to -1 and then records the first slot it finds without a unit.
        /// </summary>
        private int currentIndex = -1; //左上角当前下标添加的宠物

        /// <summary>
        /// Keyed by slot index from 0 to maxFight - 1. Each UnitShow remembers which unit its slot
        /// shows, so TeamAn redraws only the slots whose content changed.
        /// </summary>
        private Dictionary<int, UnitShow> mShowUnitShowDic = new Dictionary<int, UnitShow>();//上面显示list的数据模型
        /// <summary>
        /// Keyed by teamlist index. Each UnitCtrl remembers whether its icon was drawn with the
        /// selected hook, so LoadFootMaskTeam rebuilds only icons whose selection changed.
        /// </summary>
        private Dictionary<int, UnitCtrl> mShowUnitCtrlDic = new Dictionary<int, UnitCtrl>();//下面显示list的数据模型

        /// <summary>
        /// Current leader. It starts as an empty RDUnit with mIsLeader false. RemoveRole and
        /// AddRole set it to null when the leader leaves the team, and GetTeamTexture or TeamAn may
        /// then promote another unit.
        /// </summary>
        private RDUnit mLeaderUnit = new RDUnit(); //战术队长

        /// <summary>
        /// Unit id mapped to {leader flag, unit, yellow frame, green frame}. GetTeamTexture adds
        /// entries for units with a leader skill, and ExchangeLeader and TeamAn switch the two
        /// frame sprites through them.
        /// </summary>
        private Dictionary<int, object[]> mRecordLeader = new Dictionary<int, object[]>();

        /// <summary>
        /// Units whose slot avatar has been drawn, keyed by unit id. AddRole checks membership to
        /// tell a deselect, which clears leader data, from a fresh add, which plays the unit's
        /// voice.
        /// </summary>
        public Dictionary<int, RDUnit> mCurrTeamList = new Dictionary<int, RDUnit>();//已经上阵的对队员
        /// <summary>
        /// Cleared at the end of FightClick and set again 1.5 s later, so repeated taps within that
        /// time are ignored.
        /// </summary>
        private bool mIsFightClick = true;

        /// <summary>
        /// Unit id mapped to {id, unit, avatar container, index label}, filled by GetTeamTexture.
        /// UpdateAllWeTeamFormation writes the near/far number into the label at position 3.
        /// </summary>
        private Dictionary<int, object[]> mWeUnitFormationData = new Dictionary<int, object[]>();
        /// <summary>
        /// Own units in the team split by castRange. Both dictionaries are cleared and refilled on
        /// each UpdateAllWeTeamFormation call.
        /// </summary>
        public Dictionary<int, RDUnit> mWeNearUnitData = new Dictionary<int, RDUnit>();
        public Dictionary<int, RDUnit> mWeFarUnitData = new Dictionary<int, RDUnit>();

        /// <summary>
        /// Enemy units split by castRange as GetMonsterTexture draws them. The count before each
        /// insert gives that enemy's number.
        /// </summary>
        public Dictionary<int, RDUnit> mEnemyNearUnitData = new Dictionary<int, RDUnit>();
        public Dictionary<int, RDUnit> mEnemyFarUnitData = new Dictionary<int, RDUnit>();

        /// <summary>
        /// Set when a slot avatar with a leader skill claims leadership. While it is false, the
        /// next such avatar drawn becomes the leader.
        /// </summary>
        private bool mIsLeader = false; //已有队长标识
        private bool mIsFriendGuide = false; //是否存在友军引导

        /// <summary>
        /// Copied from Dt.inst.dPVP.pvpuser.cnt in PVP user mode. LoadFootMaskFriend uses it to
        /// choose which buff lines to show.
        /// </summary>
        private int successCount = 0; //pvp爬塔成功次数

        /// <summary>
        /// Prompt text looked up once, when the window object is constructed. SendHttp shows it
        /// when summon items exist and the pet count is below maxFight.
        /// </summary>
        private string mFightPromptTxt = Lang.inst().Get(2, 194); //宠物不足时的召唤提示

        /// <summary>
        /// Seconds the current press has lasted, accumulated by TimedLongPressed. At 0.4 s the pet
        /// card opens.
        /// </summary>
        private float mLongClickDelta = 0f;//长按计时
        private RDUnit mLongClickRDUnit = null;//长按的宠物
        /// <summary>
        /// Set by TimedLongPressed once the long press fires. AddRole and RemoveRole return at once
        /// while it is set.
        /// </summary>
        private bool mLongClickInvalid = false;//长按后单击无效
        /// <summary>
        /// Set by OnDragHandle on any non-zero drag delta. TimedLongPressed then skips the pet
        /// card, so scrolling the bottom list does not open one.
        /// </summary>
        private bool mLongClickDraged = false;//拖拽中

        public UWinTeam()
        {

        }

        /// <summary>
        /// Stores the root, builds the static frame, unlocks the fight button, plays the open
        /// effect when the frame exists, turns off the world map effect and then runs the guide
        /// checks.
        /// </summary>
        public override void Init(UMain _uMain)
        {

            mRt = _uMain;
            mIsFightClick = true;
            AddStatic();
            if ((bgContainer != null) && (bgContainer.tf != null))
            {
                UtilUI.SetWinNewEffect2(bgContainer);
            }
            if (mRt.uWorldMap != null)
            {
                mRt.uWorldMap.SetEffect(false);
            }
            InitGuide();

        }

        /// <summary>
        /// Runs only when Cf.IS_GUIDE is set. It chooses the guide sub-step from how many pets the
        /// guide reports as chosen for slot group 1, then starts the guide. At Step_four_one
        /// sub-step 2, a count of 0 keeps sub-step 2, 1 moves to 3 and anything higher to 4. At
        /// Step_four sub-step 2, more than one chosen pet moves to 3. A city level with id 100107
        /// switches to Step_eight_one sub-step 1.
        /// </summary>
        void InitGuide()
        {

            if (Cf.IS_GUIDE)
            {
                // Logs GuideManager.IsChoosePet for indices 0 through 7. This is diagnostic output
                // and does not change state.
                for (int i = 0; i <= 7; i++)
                {
                    UtilG.Log("GuideManager.IsChoosePet(" + i + ").Count=======" + GuideManager.IsChoosePet(i).Count);
                }
                UtilG.Log("Cf.GUIDE_STEP=======Init======小步骤=========" + Cf.GUIDE_STEP);
                UtilG.Log("Cf.GUIDE_STEP_IDX=======Init==小步骤=========" + Cf.GUIDE_STEP_IDX);
                RDMap.Levels m_Levels = UtilValueClass.GetCityValue().vLevel;
                if (Cf.IsHaveGuide(Cf.GuideStep.Step_four_one) && (Cf.GUIDE_STEP == Cf.GuideStep.Step_four_one))
                {
                    if (Cf.GUIDE_STEP_IDX == 2)
                    {
                        if (GuideManager.IsChoosePet(1).Count == 0)
                        {
                            GuideManager.DoCompulsionGuide(this, UI.instance.uMain);
                        }
                        else if (GuideManager.IsChoosePet(1).Count == 1)
                        {
                            Cf.GUIDE_STEP_IDX = 3;
                            GuideManager.DoCompulsionGuide(this, UI.instance.uMain);
                        }
                        else
                        {
                            Cf.GUIDE_STEP_IDX = 4;
                            GuideManager.DoCompulsionGuide(this, UI.instance.uMain);
                        }

                    }
                }
                else if (Cf.IsHaveGuide(Cf.GuideStep.Step_four) && Cf.GUIDE_STEP == Cf.GuideStep.Step_four && Cf.GUIDE_STEP_IDX == 2)
                {
                    //上一战的阵容已恢复: 直接引导出战
                    if (GuideManager.IsChoosePet(1).Count > 1)
                    {
                        Cf.GUIDE_STEP_IDX = 3;
                    }
                    GuideManager.DoGuide(this, UI.instance.uMain, Cf.GUIDE_STEP);
                }
                else if (Cf.IsHaveGuide(Cf.GuideStep.Step_eight_one) && (m_Levels != null) && (m_Levels.id == 100107))
                {
                    Cf.GUIDE_STEP = Cf.GuideStep.Step_eight_one;
                    Cf.GUIDE_STEP_IDX = 1;
                    UI.instance.uMain.UpdateGuide();

                }
            }
        }

        /**布阵页面布置 根据打开的类型设置关卡数据*/
        public void SetLevel(UtilValueClass.ValueEnum vEnum)
        {
            if (((Dt.inst.dPetTest != null) && (Dt.inst.dPetTest.unitList != null)))
            {
                List<RDUnit> tSortUnitList = UWinTool.SortUnit(Dt.inst.dPetTest.unitList);
                // Cleared before refilling, so calling SetLevel again does not duplicate pets.
                teamlist.Clear();
                for (int i = 0, imax = tSortUnitList.Count; i < imax; i++)
                {
                    // Material pets are left out of the selectable list. AddRole also rejects them
                    // with an error sound and a shake.
                    if (tSortUnitList[i].kindFunc == Cf.AtkOrDef.Material)
                    {
                        continue;
                    }
                    teamlist.Add(tSortUnitList[i]);
                }
                // Guide reordering runs right after the list is built, before any fightlist entry
                // refers to these positions.
                if (Cf.IS_GUIDE && IsGuideStore(Cf.GUIDE_STEP)) GuideStore();
            }
            else
            {
                UtilG.Log("error team");
            }
            // Saved before the switch. LoadFootBtn, MonsterAn, AddSupportPet and FightClick read
            // it later.
            mLevelType = vEnum;
            switch (vEnum)
            {
                case UtilValueClass.ValueEnum.Block:
                    Dt.inst.mapOrCity = Cf.MapOrCityEnum.Map;
                    RDMap.Block m_Block = UtilValueClass.GetBlockValue().vBlock;
                    RDMap.Levels m_Levels = UtilValueClass.GetBlockValue().vLevel;
                    int m_fightType = 2;
                    // The numeric fight type is the first field. Container id 3 and level id 12
                    // give "2_3_12".
                    fightSid = m_fightType + "_" + m_Block.id + "_" + m_Levels.id;
                    fightType = m_fightType;
                    titleName = m_Block.name + " - ";
                    // Comma-joined with Cf.MAP_ID_DEFAULT in front for world map levels. The city
                    // and trial tower cases below use only container id and level id.
                    Dt.inst.fightTeamSid = Cf.MAP_ID_DEFAULT + "," + m_Block.id + "," + m_Levels.id;
                    if (m_Levels != null)
                    {
                        level = m_Levels;
                        power = m_Levels.power;
                        smallName = m_Levels.name;
                        maxFight = m_Levels.teamMax;
                        string tLevelId = m_Levels.id.ToString();


                        if ((m_Levels.monsterList != null) && (m_Levels.monsterList.Count > 0))
                        {
                            // The last entry of monsterList is the team shown. With three enemy
                            // teams, index 2 is drawn.
                            monsterTeam = m_Levels.monsterList[m_Levels.monsterList.Count - 1];
                        }
                    }
                    // Builds the window one frame after this call rather than inside it.
                    RegisterFrameDelay(LoadFightType, 1);
                    UtilG.Log("UtilValueClass.ValueEnum.Block");
                    break;
                case UtilValueClass.ValueEnum.City:
                    Dt.inst.mapOrCity = Cf.MapOrCityEnum.City;
                    RDMap.City m_City = UtilValueClass.GetCityValue().vCity;
                    RDMap.Levels m_City_Levels = UtilValueClass.GetCityValue().vLevel;
                    int city_fightType = 1;
                    Dt.inst.fightTeamSid = m_City.id + "," + m_City_Levels.id;
                    fightSid = city_fightType + "_" + m_City.id + "_" + m_City_Levels.id;
                    fightType = city_fightType;
                    titleName = m_City.name + "-";
                    if (m_City_Levels != null)
                    {
                        level = m_City_Levels;
                        power = m_City_Levels.power;
                        smallName = m_City_Levels.name;
                        maxFight = m_City_Levels.teamMax;
                        //这里给怪物赋值
                        if ((m_City_Levels.monsterList != null) && (m_City_Levels.monsterList.Count > 0))
                        {
                            monsterTeam = m_City_Levels.monsterList[m_City_Levels.monsterList.Count - 1];
                        }
                    }
                    RegisterFrameDelay(LoadFightType, 1);
                    break;
                case UtilValueClass.ValueEnum.ShiLianTa:
                    Dt.inst.mapOrCity = Cf.MapOrCityEnum.SLT;
                    RDMap.Shilianta m_SLT = UtilValueClass.GetShiliantaValue().vShilianta;
                    RDMap.Levels m_SLT_Levels = UtilValueClass.GetShiliantaValue().vLevel;
                    int slt_fightType = 6;
                    Dt.inst.fightTeamSid = m_SLT.id + "," + m_SLT_Levels.id;
                    fightSid = slt_fightType + "_" + m_SLT.id + "_" + m_SLT_Levels.id;
                    fightType = slt_fightType;
                    titleName = m_SLT.name + "-";
                    if (m_SLT_Levels != null)
                    {
                        level = m_SLT_Levels;
                        power = m_SLT_Levels.power;
                        smallName = m_SLT_Levels.name;
                        maxFight = m_SLT_Levels.teamMax;
                        if ((m_SLT_Levels.monsterList != null) && (m_SLT_Levels.monsterList.Count > 0))
                        {
                            monsterTeam = m_SLT_Levels.monsterList[m_SLT_Levels.monsterList.Count - 1];
                        }
                    }
                    RegisterFrameDelay(LoadFightType, 1);
                    break;
                case UtilValueClass.ValueEnum.PVPSys:
                    Dt.inst.mapOrCity = Cf.MapOrCityEnum.PVC;
                    int pvpsys_fightTyppe = 3;
                    RDPVPSys.RDPVPSysItem pvpsyitem = UtilValueClass.GetPVPSys();
                    pvpsysitem = pvpsyitem;
                    Dt.inst.fightTeamSid = pvpsyitem.pid + "";
                    fightSid = pvpsys_fightTyppe + "_" + pvpsyitem.id;
                    fightType = pvpsys_fightTyppe;
                    titleName = Lang.inst().Get(2, 171);//"挑战";
                    // PVPSys cost and slot limit come from the item's current level (consumpPVP
                    // and teamMax), not from a map level.
                    power = pvpsysitem.curLevel.consumpPVP;
                    maxFight = pvpsysitem.curLevel.teamMax;
                    if (pvpsyitem.curLevel != null)
                    {
                        // Unlike the level modes, PVPSys shows the first enemy team of its current
                        // level.
                        monsterTeam = pvpsyitem.curLevel.monsterList[0];
                    }
                    RegisterFrameDelay(LoadFightType, 1);
                    UtilG.Log("UtilValueClass.ValueEnum.PVPSys");
                    break;
                case UtilValueClass.ValueEnum.PVPUser:
                    Dt.inst.mapOrCity = Cf.MapOrCityEnum.PVP;
                    int pvpsuser_fightTyppe = 4;
                    RDPVPUser.RDPVPUserItem pvpuser = UtilValueClass.GetPVPUser();
                    playerID = pvpuser.id;
                    Dt.inst.fightTeamSid = pvpuser.id;
                    fightSid = pvpsuser_fightTyppe + "_" + pvpuser.id;
                    fightType = pvpsuser_fightTyppe;
                    pvpuseritem = pvpuser;
                    titleName = Lang.inst().Get(2, 171);//"挑战";
                    // Fixed cost of 1 and five slots for the player-versus-player challenge,
                    // whatever the opponent.
                    power = 1;
                    maxFight = 5;
                    // The stored win count is read here. LoadFootMaskFriend uses it to pick the
                    // buff text.
                    successCount = Dt.inst.dPVP.pvpuser.cnt;
                    // Sends the "g7" action with the opponent id. No LoadFightType is scheduled in
                    // this branch; PvpTeamDataFinish is what builds the window for this mode.
                    RgNetwork.SendHttp(mRt, "action", "&key=g7&fid=" + pvpuseritem.id);
                    UtilG.Log("UtilValueClass.ValueEnum.PVPUser");
                    break;
                case UtilValueClass.ValueEnum.PVPRevenge:
                    Dt.inst.mapOrCity = Cf.MapOrCityEnum.PVPB;
                    int pvpbk_fightTyppe = 5;
                    RDPVPRecord.RDPVPRecordItem pvprecorditemm = UtilValueClass.GetPVPRevenge();
                    playerID = pvprecorditemm.id;
                    Dt.inst.fightTeamSid = pvprecorditemm.rid + "";
                    fightSid = pvpbk_fightTyppe + "_" + pvprecorditemm.id;
                    fightType = pvpbk_fightTyppe;
                    pvprecorditem = pvprecorditemm;
                    titleName = Lang.inst().Get(2, 171);//"挑战";
                    power = 1;
                    maxFight = 5;
                    // Same "g7" request as the PVP user case, but with the revenge record's id as
                    // fid.
                    RgNetwork.SendHttp(mRt, "action", "&key=g7&fid=" + pvprecorditem.id);
                    UtilG.Log("UtilValueClass.ValueEnum.PVPRevenge");
                    break;
            }
            // Runs after the switch for all six modes, so currentMapName holds the title chosen
            // above.
            Dt.inst.currentMapName = titleName;
        }

        /**PVP 对手队伍数据返回后加载*/
        public void PvpTeamDataFinish(RDPvpPet pet)
        {
            if (pet != null)
            {
                UtilG.Log("pet.unitList:" + pet.unitList);
                if (pet.unitList != null)
                {
                    UWinTool.SortDefenceUnit(pet.unitList);
                    monsterTeam = new LSTeam();
                    monsterTeam.monsterList = pet.unitList;
                    LoadFightType();
                }
            }
        }

        /// <summary>
        /// The listener parameter is the enemy's position as a string, set in GetMonsterTexture,
        /// and it indexes monsterTeam.monsterList. Z -2000 moves the card in front of the window
        /// content.
        /// </summary>
        public void ShowMonster(GameObject _go)
        {
            string sIdx = (string)RgView.GetListener(_go).parameter;
            int idx = int.Parse(sIdx);
            RDUnit _unit = monsterTeam.monsterList[idx];

            RgContainer _container = UWinTool.ShowMonsterCard(mTeamMain, null, null, 1, 1, 0, 0, 10, _unit);
            _container.Z = -2000f;
        }

        /// <summary>
        /// Opened by TimedLongPressed after a long press. It shows the same card as ShowMonster,
        /// but raised 46 units.
        /// </summary>
        public void ShowPet(RDUnit _rdUnit)
        {

            RgContainer _container = UWinTool.ShowMonsterCard(mTeamMain, null, null, 1, 1, 0, 46f, 10, _rdUnit);
            _container.Z = -2000f;
        }

        /**加载队长技能提示框*/
        public void LoadLeaderLabel()
        {
            if (mIsLeader && mLeaderUnit != null)
            {
                if (IsHaveLeaderSkill(mLeaderUnit))
                {
                    if (!string.IsNullOrEmpty(mLeaderUnit.leaderSkill.desc))
                    {
                        smallLeaderLabel.Text = mLeaderUnit.leaderSkill.desc;
                    }
                    else
                    {
                        smallLeaderLabel.Text = Lang.inst().Get(2, 172);
                    }
                }
                else
                {
                    smallLeaderLabel.Text = Lang.inst().Get(2, 172);//"选中队伍成员，或者长按查看更多。";
                }
            }
            else
            {
                smallLeaderLabel.Text = Lang.inst().Get(2, 172);//"选中队伍成员，或者长按查看更多。";
            }
        }

        /**下阵 上面的*/
        public void RemoveRole(GameObject _go)
        {
            // Ignores the tap while a long press has fired.
            if (mLongClickInvalid)
            {
                return;
            }
            // Position 0 is the slot index, not a teamlist index. Slot 2 holding pet "7" gives
            // "2".
            object[] _params = (object[])RgView.GetListener(_go).parameter;
            string _index = (string)_params[0];
            int tIndex = int.Parse(_index);
            RDUnit _rdUnit = (RDUnit)_params[1];
            if (mCurrTeamList.ContainsKey(_rdUnit.id))
            {
                mCurrTeamList.Remove(_rdUnit.id);
            }
            if (mWeUnitFormationData.ContainsKey(_rdUnit.id))
            {
                mWeUnitFormationData.Remove(_rdUnit.id);
            }
            // Removing the leader leaves no leader. The following TeamAn can promote another drawn
            // unit with a leader skill through its mRecordLeader branch.
            if (mIsLeader && mLeaderUnit.id == _rdUnit.id)
            {
                mLeaderUnit = null;
                mIsLeader = false;
            }
            if (mRecordLeader != null && mRecordLeader.Count != 0 && mRecordLeader.ContainsKey(_rdUnit.id))
            {
                mRecordLeader.Remove(_rdUnit.id);
            }
            // The slot index must be inside fightlist. With two entries, slot 1 passes and slot 2
            // is skipped.
            if (fightlist.Count >= (tIndex + 1))
            {
                if (!string.Empty.Equals(fightlist[tIndex]))
                {
                    fightlist[tIndex] = string.Empty;
                    anIndex = tIndex;
                }
            }
            // TeamAn runs first so GetTeamTexture can re-register labels in mWeUnitFormationData
            // before UpdateAllWeTeamFormation numbers them.
            TeamAn();
            LoadFootMaskTeam();//刷新自己宠物队伍
            LoadFootMaskFriend();//刷新友军
            LoadLeaderLabel();
            UpdateAllWeTeamFormation();
        }

        /**切换队长*/
        void ExchangeLeader(GameObject _go)
        {
            object[] _params = (object[])RgView.GetListener(_go).parameter;
            // Position 0 is the unit id, so comparing it with mLeaderUnit.id detects a tap on the
            // current leader.
            int tIndex = (int)_params[0];
            RDUnit _rdUnit = (RDUnit)_params[1];
            if (!IsHaveLeaderSkill(_rdUnit))
            {
                return;
            }
            if (mLeaderUnit != null)
            {
                if (tIndex == mLeaderUnit.id)
                {
                    return;
                }
                if (mRecordLeader.ContainsKey(mLeaderUnit.id))
                {
                    object[] _paramsCont = mRecordLeader[mLeaderUnit.id];
                    RgSprite redCont = (RgSprite)_paramsCont[2];
                    redCont.active = false;
                    RgSprite greenCont = (RgSprite)_paramsCont[3];
                    greenCont.active = true;
                    bool isLeaderC = (bool)_paramsCont[0];
                    isLeaderC = false;
                }
                if (mRecordLeader.ContainsKey(_rdUnit.id))
                {
                    object[] _paramsCont = mRecordLeader[_rdUnit.id];
                    bool isLeaderC = (bool)_paramsCont[0];
                    isLeaderC = false;
                }
                RgSprite yellowCont = (RgSprite)_params[3];
                yellowCont.active = true;
                RgSprite gCont = (RgSprite)_params[4];
                gCont.active = false;
                mLeaderUnit = _rdUnit;
                mIsLeader = true;
            }
            LoadLeaderLabel();
        }

        /**上阵 下面的*/
        public void AddRole(GameObject _go)
        {
            if (mLongClickInvalid)
            {
                return;
            }
            object[] _params = (object[])RgView.GetListener(_go).parameter;
            string _index = (string)_params[0];
            RgContainer _selectRed = null;
            if (_params[2] != null)
            {
                _selectRed = (RgContainer)_params[2];
            }
            RDUnit _rdUnit = (RDUnit)_params[1];
            int _indexInt =int.Parse(_index) ;
            // Material pets are refused with the error sound, prompt 173 and a shake.
            if (_rdUnit.kindFunc == Cf.AtkOrDef.Material)
            {
                Sound.instance.Play("internalSound/Sound/UIError");
                UWinTool.ShowTextPrompt(this, Lang.inst().Get(2, 173), 10);
                UtilUI.SetShakeEffectWithAtten(_selectRed, 20f, 30f, 13f, 16f);
                return;
            }
            // The index is already in a slot, so this tap deselects it and that slot becomes
            // empty.
            int idx = fightlist.IndexOf(_index);
            if (idx != -1) //已经存在在队伍列表里
            {
                fightlist[idx] = string.Empty;
                anIndex = idx;
            }
            else
            {
                // Indices at or past teamlist.Count are friend pets. If any filled slot already
                // holds a friend, the new one is refused. With 10 own pets, adding "12" while "10"
                // is in a slot is rejected.
                if (_indexInt >= teamlist.Count)
                {
                    for (int f = 0; f < fightlist.Count; f++)
                    {
                        if (!string.Empty.Equals(fightlist[f]))
                        {
                            int _idxF = int.Parse(fightlist[f]);
                            if (_idxF >= teamlist.Count)
                            {
                                Sound.instance.Play("internalSound/Sound/UIError");
                                UWinTool.ShowTextPrompt(this, Lang.inst().Get(2, 174), 10);
                                UtilUI.SetShakeEffectWithAtten(_selectRed, 20f, 30f, 13f, 16f);
                                return;
                            }
                        }
                    }
                }
                // Reusing an emptied slot first keeps the others in place. ["3","","5"] plus "7"
                // becomes ["3","7","5"].
                idx = fightlist.IndexOf(string.Empty);
                if (idx != -1) //队伍列表里有空位
                {
                    fightlist[idx] = _index;
                    anIndex = idx;
                }
                else if (fightlist.Count < maxFight)
                {
                    anIndex = fightlist.Count;
                    fightlist.Add(_index);
                }
                else
                {
                    Sound.instance.Play("internalSound/Sound/UIError");
                    UWinTool.ShowTextPrompt(this, Lang.inst().Get(2, 174), 10);
                    UtilUI.SetShakeEffectWithAtten(_selectRed, 20f, 30f, 13f, 16f);
                    return;
                }
            }
            // The formation record is dropped so that the next drawing of this unit registers its
            // new label.
            if (mWeUnitFormationData.ContainsKey(_rdUnit.id))
            {
                mWeUnitFormationData.Remove(_rdUnit.id);
            }
            // Membership in mCurrTeamList means the unit was on the team, so this tap was a
            // deselect and any leader data for it is cleared.
            if (mCurrTeamList.ContainsKey(_rdUnit.id))
            {
                mCurrTeamList.Remove(_rdUnit.id);
                if (mLeaderUnit != null && mLeaderUnit.id == _rdUnit.id)
                {
                    mLeaderUnit = null;
                    mIsLeader = false;
                }
                if (mRecordLeader != null && mRecordLeader.Count != 0 && mRecordLeader.ContainsKey(_rdUnit.id))
                {
                    mRecordLeader.Remove(_rdUnit.id);
                }
            }
            else  //加音效
            {
                // A newly added unit plays its model's "_01" voice clip at volume 0.8 when the
                // clip loads.
                ESound aSound = Sound.instance.Play("internalSound/UnitSound/" + _rdUnit.model.modelName + "_01");
                if (aSound != null)
                {
                    aSound.audioSource.volume = 0.8f;
                }
            }
            TeamAn();
            LoadFootMaskTeam();//刷新自己宠物队伍
            LoadFootMaskFriend();//刷新友军
            LoadLeaderLabel();
            UpdateAllWeTeamFormation();
        }

        /// <summary>
        /// Draws one enemy avatar at (x, y) in the monster row, with a slot background behind it.
        /// Tapping it opens the enemy's card by its position in the team. A boss gets an extra
        /// sprite. The near or far label uses the count already recorded plus one, so an enemy
        /// after two recorded far units gets number 3.
        /// </summary>
        private void GetMonsterTexture(RDUnit _unit, RgContainer parent, float x = 0, float y = 0, int depth = 1, int index = 0)
        {
            RgContainer mItem = RgCreator.CreateContainer(parent, "mItem", x, y, depth, 0f);
            // The container is first placed at y 300 and moved to its final y later in the same
            // call, so it is drawn at (x, y).
            mItem.SetPos(x, 300);
            RgCreator.CreateTexture(parent, "async_internalNGUI/Textures/BaseBig/card_cao", "card_cao", x - 2f, y - 15.5f);
            KeyValuePair<string, string> keyValuePair = UtilItem.GetUnitTeamImgInfo(_unit);
            RgTexture texture = RgCreator.CreateTexture(mItem, keyValuePair.Value, keyValuePair.Key, 0f, -131f, 2, UIWidget.Pivot.Bottom);
            UIEventListener lis = texture.GetEventLis(false, true, null);
            lis.parameter = index + "";
            lis.onClick += ShowMonster;
            if (_unit != null && _unit.boss)
            {
                RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "kulou", 0f, -107f, 4, UIWidget.Pivot.Center);
            }
            mItem.SetPos(x, y);
            RgSprite mStarBg = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "head_bg_2", 0f, -74f, 4, UIWidget.Pivot.Center);
            mStarBg.SetStyle(UIBasicSprite.Type.Sliced);
            mStarBg.SetWH(54, 30);
            RgSprite mHeadTitleBg = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "head_frame", 0f, -74f, 5, UIWidget.Pivot.Center);
            mHeadTitleBg.SetStyle(UIBasicSprite.Type.Sliced);
            mHeadTitleBg.SetWH(70, 46);
            string content = string.Empty;
            // A castRange above 1 counts as far, anything else as near. The same test decides
            // which dictionary the unit joins below.
            if (_unit.castRange > 1)
            {
                if (mEnemyFarUnitData != null)
                {
                    content = Lang.inst().Get(2, 175) + (mEnemyFarUnitData.Count + 1);
                }
            }
            else
            {
                if (mEnemyNearUnitData != null)
                {
                    content = Lang.inst().Get(2, 176) + (mEnemyNearUnitData.Count + 1);
                }
            }
            RgLabel mIndexLabel = RgCreator.CreateText(mItem, content, 0f, -74f, 20, 20, UIWidget.Pivot.Center, 0f, uint.MaxValue);
            if (_unit.castRange > 1)
            {
                if (!mEnemyFarUnitData.ContainsKey(_unit.id))
                {
                    mEnemyFarUnitData.Add(_unit.id, _unit);
                }
            }
            else
            {
                if (!mEnemyNearUnitData.ContainsKey(_unit.id))
                {
                    mEnemyNearUnitData.Add(_unit.id, _unit);
                }
            }
        }

        /**左上角的队员头像*/
        private RgContainer GetTeamTexture(RDUnit _unit, RgContainer parent, float x = 0, float y = 0, int depth = 1, int index = 0, bool an = false, bool _isbool = true)
        {
            RgContainer mItem = RgCreator.CreateContainer(parent, "mItem", x, y, depth, 0f);
            mItem.SetPos(x, 300);
            if (_unit != null)
            {
                KeyValuePair<string, string> keyValuePair = UtilItem.GetUnitTeamImgInfo(_unit);
                RgTexture texture = RgCreator.CreateTexture(mItem, keyValuePair.Value, keyValuePair.Key, 0f, -131f, 2, UIWidget.Pivot.Bottom);
                UIEventListener lis = texture.GetEventLis(false, true, null);
                // Order matters. RemoveRole reads positions 0 and 1, and OnLongPressed reads 1 and
                // tints the texture at 3.
                object[] _params = new object[] { index + "", _unit, mItem, texture };
                lis.parameter = _params;
                if (_isbool)
                {
                    lis.onClick += RemoveRole;
                    lis.onDrag += OnDragHandle;
                }
                lis.onPress += OnLongPressed;
                RgSprite mBlood = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "panel_bg_19", 0f, -107f, 3, UIWidget.Pivot.Center);
                mBlood.SetStyle(UIBasicSprite.Type.Sliced);
                mBlood.SetWH(83, 49);
                RgSprite mLeaderYellowSp = null;
                RgSprite mLeaderGreenSp = null;
                // Only removable units with a leader skill get the yellow and green frames. With
                // no leader yet, this unit becomes the leader; the current leader stays yellow;
                // others show green.
                if (IsHaveLeaderSkill(_unit) && _isbool)
                {
                    bool _cIsLeader = false;
                    mLeaderYellowSp = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "leader_frame", 0f, -107f, 5, UIWidget.Pivot.Center);
                    mLeaderYellowSp.active = false;
                    mLeaderGreenSp = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "leader_frame_2", 0f, -107f, 4, UIWidget.Pivot.Center);
                    mLeaderGreenSp.active = false;
                    if (!mIsLeader)
                    {
                        mLeaderYellowSp.active = true;
                        mLeaderGreenSp.active = false;
                        mLeaderUnit = _unit;
                        mIsLeader = true;
                        _cIsLeader = true;

                    }
                    else if (mLeaderUnit != null && mLeaderUnit.id == _unit.id)
                    {
                        mLeaderYellowSp.active = true;
                        mLeaderGreenSp.active = false;
                        mLeaderUnit = _unit;
                        mIsLeader = true;
                        _cIsLeader = true;
                    }
                    else
                    {
                        mLeaderGreenSp.active = true;
                        mLeaderYellowSp.active = false;
                        _cIsLeader = false;
                    }
                    // An existing record is kept as is. TeamAn checks the stored sprites for null
                    // and destroyed objects before it uses them.
                    if (!mRecordLeader.ContainsKey(_unit.id))
                    {
                        object[] _params2 = new object[] { _cIsLeader, _unit, mLeaderYellowSp, mLeaderGreenSp };
                        mRecordLeader.Add(_unit.id, _params2);
                    }
                }
                RgSprite mStarBg = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "head_bg_2", 0f, -74f, 4, UIWidget.Pivot.Center);
                mStarBg.SetStyle(UIBasicSprite.Type.Sliced);
                mStarBg.SetWH(54, 30);
                RgSprite mHeadTitleBg = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "head_frame", 0f, -74f, 5, UIWidget.Pivot.Center);
                mHeadTitleBg.SetStyle(UIBasicSprite.Type.Sliced);
                mHeadTitleBg.SetWH(70, 46);
                string content = string.Empty;
                RgLabel mIndexLabel = RgCreator.CreateText(mItem, content, 0f, -74f, 20, 20, UIWidget.Pivot.Center, 0f, uint.MaxValue);
                // Added only when absent. AddRole and RemoveRole delete the entry beforehand, so a
                // redraw stores the fresh label.
                if (!mWeUnitFormationData.ContainsKey(_unit.id))
                {
                    object[] _params2 = new object[] { _unit.id, _unit, mItem, mIndexLabel };
                    mWeUnitFormationData.Add(_unit.id, _params2);
                }
                UIEventListener lis2 = mBlood.GetEventLis(false, false, null);
                // Position 0 is the unit id, which ExchangeLeader compares with the leader's id.
                object[] _parmas3 = new object[] { _unit.id, _unit, mItem, mLeaderYellowSp, mLeaderGreenSp };
                lis2.parameter = _parmas3;
                if (_isbool)
                {
                    lis2.onClick += ExchangeLeader;
                }
                else
                {
                    RgCreator.CreateText(mItem, Lang.inst().Get(2, 177), 0f, -107f, 14, 18, UIWidget.Pivot.Center, 0f, 4209818623u);
                    mStarBg.active = false;
                    mHeadTitleBg.active = false;
                    mIndexLabel.active = false;
                }
                // Registering here is how drawn units count as on the team for AddRole's deselect
                // test.
                if (!mCurrTeamList.ContainsKey(_unit.id)) //上阵的队员
                {
                    mCurrTeamList.Add(_unit.id, _unit);
                    SetLeaderSkillGuide();
                }
            }
            // Clears anIndex when this slot is the one just changed. Both branches set the same
            // final position.
            if ((anIndex == index) || an)
            {
                mItem.SetPos(x, y);
                anIndex = -1;
            }
            else
            {
                mItem.SetPos(x, y);
            }
            UtilUI.ContRotYShowEffect(mItem);
            return mItem;
        }

        private void SetLeaderSkillGuide()
        {
            if (mCurrTeamList == null || mCurrTeamList.Count <= 1)
            {
                return;
            }
        }

        /**右上角的怪物头像*/
        private void MonsterAn()
        {
            RgContainer tHeadMaskMonster = RgCreator.CreateContainer(mHeadContainer, "tHeadMaskMonster", 238f, 100f, 7, 0f);
            float startFloat = -162f;
            if (mLevelType == UtilValueClass.ValueEnum.City)
            {
                startFloat = -182f;
            }
            if (monsterTeam != null && monsterTeam.monsterList != null)
            {
                List<RDUnit> tMonsList = monsterTeam.monsterList;
                int count = tMonsList.Count;
                if (count < 5)
                {
                    startFloat += 81 * (5 - count);
                }
                for (int i = 0; i < count; i++)
                {
                    // The index travels in the params array and is read back inside the delegate,
                    // which looks the unit up in tMonsList.
                    tHeadMaskMonster.RegisterFrameDelay(delegate (object[] _params)
                    {
                        int idx = (int)_params[0];
                        RDUnit _unit = tMonsList[idx];
                        GetMonsterTexture(_unit, tHeadMaskMonster, startFloat + 81 * idx, 0f, 1, idx);
                    }, i, new object[] { i });
                }
            }
        }

        /**左上角的队伍头像*/
        private void TeamAn(bool an = false)
        {
            currentIndex = -1;
            // Created once under the head container and reused on later calls.
            if (mHeadMaskTeam == null)
            {
                mHeadMaskTeam = RgCreator.CreateContainer(mHeadContainer, "mHeadMaskTeam", -238, 100, 7);
            }
            float startFloat = -162f;
            for (int i = 0; i < maxFight; i++)
            {
                RDUnit _unit = null;
                if (fightlist.Count > i && !string.Empty.Equals(fightlist[i]))
                {
                    int idx = int.Parse(fightlist[i]);
                    if (teamlist.Count > idx)
                    {
                        _unit = teamlist[idx];
                    }
                    else
                    {
                        // Indices past the own list point into the friend list. With 10 own pets,
                        // "11" gives friendpetList[1].
                        _unit = friendpetList[idx - teamlist.Count].unit;
                    }
                }
                else
                {
                    //左上角的框
                    if (currentIndex == -1)
                    {
                        //左上角的第几个格子
                        currentIndex = i;
                    }
                }
                UnitShow _unitShow = null;
                float x = startFloat + 81f * i;
                float y = 0f;
                // The first time a slot index is seen, its UnitShow is created and its background
                // card is drawn; later calls reuse both.
                if (!mShowUnitShowDic.ContainsKey(i))//Dictionary 是否包含指定的键
                {
                    _unitShow = UnitShow.Create(i);
                    mShowUnitShowDic.Add(i, _unitShow);
                    RgCreator.CreateTexture(mHeadMaskTeam, "async_internalNGUI/Textures/BaseBig/card_cao", "card_cao", x - 2f, y - 15.5f);
                }
                else
                {
                    _unitShow = mShowUnitShowDic[i];
                }

                if (_unit == null)
                {
                    if (_unitShow.rdUnit == null)
                    {

                    }
                    else
                    {
                        RgContainer textureContainer = GetTeamTexture(null, mHeadMaskTeam, x, y, 1, i, false);
                        _unitShow.cont = textureContainer;
                        _unitShow.rdUnit = null;
                    }
                }
                else if (_unitShow.rdUnit == null)
                {
                    RgContainer textureContainer = GetTeamTexture(_unit, mHeadMaskTeam, x, y, 1, i, an);
                    _unitShow.cont = textureContainer;
                    _unitShow.rdUnit = _unit;
                }
                else if (_unitShow.rdUnit.id == _unit.id)
                {
                    // Same unit as before. If there is no leader and this unit has a leader skill
                    // and a recorded frame pair, it is promoted and its frame turns yellow. This
                    // restores a leader after RemoveRole cleared the old one.
                    if (IsHaveLeaderSkill(_unit) && !mIsLeader)
                    {
                        if (mRecordLeader != null && mRecordLeader.Count != 0 && mRecordLeader.ContainsKey(_unit.id))
                        {
                            object[] _paramsCont = mRecordLeader[_unit.id];
                            RgSprite yellowCont = (RgSprite)_paramsCont[2];
                            if (yellowCont != null && yellowCont.go != null)
                            {
                                yellowCont.active = true;
                            }
                            RgSprite gCont = (RgSprite)_paramsCont[3];
                            if (gCont != null && gCont.go != null)
                            {
                                gCont.active = false;
                            }
                            mLeaderUnit = _unit;
                            mIsLeader = true;
                        }
                    }
                }
                else
                {
                    RgContainer textureContainer = GetTeamTexture(_unit, mHeadMaskTeam, x, y, 1, i, an);
                    _unitShow.cont = textureContainer;
                    _unitShow.rdUnit = _unit;
                }

            }
        }

        /**底部自己宠物的头像*/
        private RgContainer GetTeamRole(RDUnit _unit, RgContainer parent, float x = 0, float y = 0, int depth = 1, int index = 0, int type = 0, int _offset = 0)
        {
            RgContainer mItem = RgCreator.CreateContainer(parent, "mItem", x, y, depth, 0f);
            MDele.MCallback tCreate = delegate
            {
                // The delayed build returns if the container was destroyed in the meantime, which
                // happens when LoadFootMaskTeam replaces the icon first.
                if (mItem == null || mItem.tf == null)
                {
                    return;
                }
                KeyValuePair<string, string> keyValuePair = UtilItem.GetUnitIconInfo(_unit);
                RgSprite mHead = RgCreator.CreateSprite(mItem, keyValuePair.Value, keyValuePair.Key, 0f, 0f, 1, UIWidget.Pivot.Center);
                mHead.SetWH(79f, 79f);
                RgSprite mHeadBg = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "head_frame", 0f, 0f, 3, UIWidget.Pivot.Center);
                UWinTool.GetUnitStarWhole(_unit, mItem, -27f, 29f, 4, 0, 22, false);
                if (_unit.lv != _unit.lvMax)
                {
                    RgLabel mlv = RgCreator.CreateText(mItem, "NGUI/Font/num", _unit.lv + "", 32f, -22f, 4, 25, UIWidget.Pivot.Right, 0f, 4209818623u);
                    mlv.SetOutline(255u, 1, 1);
                }
                else
                {
                    RgSprite mMax = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "max", 37.3f, -22f, 12, UIWidget.Pivot.Right);
                    mMax.Width *= 0.8f;
                }
                string tmStr = string.Empty;
                tmStr = "pet_type_" + (int)_unit.kindFunc;
                RgSprite mAtkOrDef = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", tmStr, 31f, 27.5f, 12, UIWidget.Pivot.Center);
                mAtkOrDef.SetScale(0.9f);
                if (_unit.kindFunc == Cf.AtkOrDef.Material)
                {
                    RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "lock_1", 17f, -17f, 15);
                }
                if (type == 1)
                {
                    RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "hook_1", -18f, 22f, 11);
                }
                UIEventListener lis = mHeadBg.GetEventLis(false, false, null);
                object[] _parms = new object[] { index + "", _unit, mItem, mHead };
                lis.parameter = _parms;
                lis.onClick += AddRole;
                lis.onPress += OnLongPressed;
                lis.onDrag += OnDragHandle;
                UIDragScrollView dragScrollView = mHeadBg.SetDragScroll(parent.parent.tf, UIScrollView.Movement.Horizontal, 100f, UIScrollView.DragEffect.MomentumAndSpring, mFootScrollBar);
                if (dragScrollView != null && dragScrollView.scrollView != null)
                {
                    dragScrollView.scrollView.showScrollBars = UIScrollView.ShowCondition.WhenDragging;

                }
            };
            // An offset of zero or less builds immediately instead of registering a frame delay.
            if (_offset <= 0)
            {
                tCreate();
            }
            else
            {
                mItem.RegisterFrameDelay(tCreate, _offset);
            }
            return mItem;
        }
        /**底部好友宠物的头像*/
        private RgContainer GetFriendRole(RDFriend.RDFriendpet _fp, RgContainer parent, float x = 0, float y = 0, int depth = 1, int index = 0, int type = 0)
        {
            RgContainer mItem = RgCreator.CreateContainer(parent, "mItem", x, y, depth, 0f);
            RgSprite mBg = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "head_bg", 0f, 0f, 0, UIWidget.Pivot.Center);
            mBg.SetDragScroll(parent.parent.tf, UIScrollView.Movement.Horizontal, 100f, UIScrollView.DragEffect.MomentumAndSpring, null);
            mBg.SetWH(93, 93);
            RDUnit _u = _fp.unit;
            KeyValuePair<string, string> _kp = UtilItem.GetUnitIconInfo(_u);
            RgSprite mHead = RgCreator.CreateSprite(mItem, _kp.Value, _kp.Key, 0f, 0f, 1, UIWidget.Pivot.Center);
            mHead.SetWH(79, 79);
            RgSprite mHeadBg = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "head_frame", 0f, 0f, 3, UIWidget.Pivot.Center);
            RgContainer mStar = UWinTool.GetUnitStar(_u, mItem, -27f, 29f, 4, 0, 22, false);
            RgLabel mlv = RgCreator.CreateText(mItem, "NGUI/Font/num", string.Empty, 32f, -22f, 14, 20, UIWidget.Pivot.Right, 0f, 4209818623u);
            mlv.Overflow = UILabel.Overflow.ResizeFreely;
            mlv.Text = _u.lv + "";
            mlv.SetOutline(255u, 1f, 1f);
            RgLabel mName = RgCreator.CreateText(mItem, string.Empty, 0f, -52f, 15, 18, UIWidget.Pivot.Center, 0f, 4209818623u);
            mName.Text = _fp.name;
            if (mName.Width > 89)
            {
                mName.Text = mName.Text.Substring(0, 3) + "...";
            }
            mName.SetMaxLines(1);
            mName.SetMaxWidth(89);
            RgSprite mFlagBg = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "flag_21", -21f, -71f, 11);
            mFlagBg.SetScale(0.3f);
            RgLabel mFlag = RgCreator.CreateText(mItem, "NGUI/Font/num", string.Empty, -7, -74f, 15, 18, UIWidget.Pivot.Left, 0f, 4209818623u);
            if (_fp.flag == 0)
            {
                mFlag.Text = "15";
            }
            else
            {
                mFlag.Text = "10";
            }
            mFlag.SetMaxLines(1);
            string tmStr = string.Empty;
            tmStr = "pet_type_" + (int)_u.kindFunc;
            RgSprite mAtkOrDef = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", tmStr, 31f, 27.5f, 12, UIWidget.Pivot.Center);
            mAtkOrDef.SetScale(0.9f);
            if (type == 1)
            {
                RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "hook_1", -18f, 22f, 11);
            }
            UIEventListener lis = mBg.GetEventLis(false, false, null);
            object[] _parms = new object[] { index + "", _u, mItem, mHead };
            lis.parameter = _parms;
            lis.onClick += AddRole;
            lis.onPress += OnLongPressed;
            lis.onDrag += OnDragHandle;
            return mItem;
        }

        /// <summary>
        /// A unit has a leader skill when leaderSkill exists and its level is at least 1. A level-0
        /// skill does not count.
        /// </summary>
        private bool IsHaveLeaderSkill(RDUnit _unit)
        {
            if (_unit.leaderSkill == null)
            {
                return false;
            }
            if (_unit.leaderSkill.lv >= 1)
            {
                return true;
            }
            return false;
        }

        /**队长技能提示和VS动画*/
        private void LoadHeadVS()
        {
            RgContainer tHeadVSContainer = RgCreator.CreateContainer(mHeadContainer, "tHeadVSContainer", 0f, 0f, 1, 0f);
            tHeadVSContainer.SetPanel(false).depth = 8;
            tHeadVSContainer.SetPanel(false).sortingOrder = 8;
            bigLeaderLabel = RgCreator.CreateText(tHeadVSContainer, string.Empty, -439f, 195f, 11, 29, UIWidget.Pivot.Left, 0f, 4209818623u);
            bigLeaderLabel.Text = Lang.inst().Get(2, 178);
            bigLeaderLabel.SetColor(Color.yellow);
            bigLeaderLabel.SetOutline(255u, 2f, 2f);
            smallLeaderLabel = RgCreator.CreateText(tHeadVSContainer, string.Empty, -313f, 191f, 11, 20, UIWidget.Pivot.Left, 0f, 4209818623u);
            smallLeaderLabel.Text = Lang.inst().Get(2, 172);
            smallLeaderLabel.SetMaxWidth(550);
            smallLeaderLabel.SetColor(Color.yellow);
            smallLeaderLabel.SetOutline(255u, 2f, 2f);
            vsSp = RgCreator.CreateSprite(tHeadVSContainer, "internalNGUI/Atlas/Base/Base", "vs_1", 0f, 100f, 20, UIWidget.Pivot.Center, 0f);
            mVsBg = RgCreator.CreateSprite(tHeadVSContainer, "internalNGUI/Atlas/Base/Base", "bg_white", 0f, 0f, 18, UIWidget.Pivot.Center, 0f);
            mVsBg.SetStyle(UIBasicSprite.Type.Sliced);
            mVsBg.SetColor(1u);
            // Twice the screen-to-app size, so the cover fills the screen around its centred
            // position.
            mVsBg.SetWH(Cf.screenToAppWidth * 2f, Cf.screenToAppHeight * 2f);
            mVsBg.active = false;
        }

        /**标题栏*/
        private void LoadTitle()
        {
            if (mTitleContainer != null)
            {
                mTitleContainer = UtilG.Destory(mTitleContainer);
            }
            mTitleContainer = RgCreator.CreateContainer(mTeamMain, "mTitleContainer", 0f, 0f, 3, 0f);
            if (Cf.IS_CLEANOUT)
            {
                RgCreator.CreateSprite(mTitleContainer, "internalNGUI/Atlas/Text/Text", "saodangzhunbei", 0f, 297f, 1, UIWidget.Pivot.Center, 0f);
            }
            else
            {
                RgCreator.CreateSprite(mTitleContainer, "internalNGUI/Atlas/Text/Text", "zhandouzhunbei", 0f, 297f, 1, UIWidget.Pivot.Center, 0f);
            }
            bigTitleLabel = RgCreator.CreateText(mTitleContainer, string.Empty, -448f, 274f, 11, 29, UIWidget.Pivot.Left, 0f, 4209818623u);
            bigTitleLabel.SetMaxLines(1);
            bigTitleLabel.Overflow = UILabel.Overflow.ResizeFreely;
            bigTitleLabel.Text = titleName;
            bigTitleLabel.SetColor(4226001407u);
            bigTitleLabel.SetOutline(255u, 1f, 1f);
            float tBigWidth = bigTitleLabel.Width;
            if (tBigWidth > 500f)
            {
                tBigWidth = 500f;
                bigTitleLabel.SetMaxWidth(500);
            }
            if (smallName != null)
            {
                smallTitleLabel = RgCreator.CreateText(mTitleContainer, string.Empty, -448f + tBigWidth, 274f, 11, 21, UIWidget.Pivot.Left, 0f, 4209818623u);
                smallTitleLabel.SetMaxLines(1);
                smallTitleLabel.Overflow = UILabel.Overflow.ResizeFreely;
                smallTitleLabel.Text = smallName;
                smallTitleLabel.SetColor(uint.MaxValue);
                smallTitleLabel.SetOutline(255u, 1f, 1f);
                if (tBigWidth + smallTitleLabel.Width > 330f)
                {
                    float tSmallWidth = 330f - tBigWidth;
                    smallTitleLabel.SetMaxWidth((int)tSmallWidth);
                }
            }
            RgSprite tCloseBtn = RgCreator.CreateSprite(mTitleContainer, "internalNGUI/Atlas/Base/Base", "close_btn", 419f, 288f, 1, UIWidget.Pivot.Center, 0f);
            UIEventListener lis = tCloseBtn.GetEventLis(true, true, null);
            lis.onClick += CloseWin;
        }

        /**窗口背景等静态内容*/
        private void AddStatic()
        {
            SetPanel(false).depth = 4;
            SetPanel(false).sortingOrder = 4;
            UtilUI.CreateColorCoverLayer(this, 1f);
            bgContainer = RgCreator.CreateContainer((RgContainer)this, "mTeamMain", 0f, 0f, 0, 0f);
            bgContainer.SetPanel(false).depth = 6;
            bgContainer.SetPanel(false).sortingOrder = 6;
            bgContainer.Z = -601f;
            mTeamMain = RgCreator.CreateContainer(bgContainer, "mTeamMain", 0f, 0f, 0, 0f);
            RgTexture tPanel = RgCreator.CreateTexture(bgContainer, "internalNGUI/Textures/panel_0", "panel_0", 0f, -5f, 0, UIWidget.Pivot.Center);
            tPanel.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(53f, 35f, 53f, 125f));
            tPanel.SetWH(955f, 627f);
            tPanel.GetCollider();
            UtilUI.WinScaleEffect(bgContainer, tPanel);
            RgCreator.CreateSprite(bgContainer, "internalNGUI/Atlas/Base/Base", "panel_name_bg", 0f, 293f, 1, UIWidget.Pivot.Center, 0f);
            RgSprite tPanelBg = RgCreator.CreateSprite(bgContainer, "internalNGUI/Atlas/Base/Base", "panel_bg_2", 0f, 58f, 1, UIWidget.Pivot.Center, 0f);
            tPanelBg.SetStyle(UIBasicSprite.Type.Sliced);
            tPanelBg.SetWH(910f, 394f);
            RgSprite tHeadBox = RgCreator.CreateSprite(bgContainer, "internalNGUI/Atlas/Base/Base", "panel_box_3", 0f, 104f, 2, UIWidget.Pivot.Center, 0f);
            tHeadBox.SetStyle(UIBasicSprite.Type.Sliced);
            tHeadBox.SetWH(890f, 287f);
            RgSprite tFriendBox = RgCreator.CreateSprite(bgContainer, "internalNGUI/Atlas/Base/Base", "panel_box_2", -74f, -230f, 2, UIWidget.Pivot.Center, 0f);
            tFriendBox.SetStyle(UIBasicSprite.Type.Sliced);
            tFriendBox.SetWH(758f, 137f);
            RgLabel tTeamLabel = RgCreator.CreateText(bgContainer, string.Empty, -430.8f, -91f, 11, 25, UIWidget.Pivot.Left, 0f, 4209818623u);
            tTeamLabel.SetSpacling(2, 2);
            tTeamLabel.SetMaxWidth(70);
            tTeamLabel.SetOutline(858993663u, 1.5f, 1.5f);
            tTeamLabel.Text = Lang.inst().Get(2, 193);
            RgCreator.CreateSprite(bgContainer, "internalNGUI/Atlas/Base/Base", "flag_22", -344f, -90f, 2, UIWidget.Pivot.Center, 0f);
            RgSprite tFriendFlag = RgCreator.CreateSprite(bgContainer, "internalNGUI/Atlas/Base/Base", "flag_22", -434f, -150f, 1, UIWidget.Pivot.Center, 0f);
            tFriendFlag.tf.localEulerAngles = new Vector3(0f, 0f, -90f);
            tFriendFlag.SetScale(0.5f);
            RgLabel tFriendLabel = RgCreator.CreateText(bgContainer, string.Empty, -415f, -150f, 11, 18, UIWidget.Pivot.Left, 0f, 4209818623u);
            tFriendLabel.SetOutline(255u, 1f, 1f);
            tFriendLabel.Text = Lang.inst().Get(2, 179);
            RgSprite tPointFlag = RgCreator.CreateSprite(bgContainer, "internalNGUI/Atlas/Base/Base", "flag_21", -200f, -150f, 11, UIWidget.Pivot.Center, 0f);
            tPointFlag.SetScale(0.3f);
            RgSprite tFormationBtn = RgCreator.CreateSprite(bgContainer, "internalNGUI/Atlas/Base/Base", "bg_76", 0f, 5f, 2, UIWidget.Pivot.Center, 0f);
            tFormationBtn.SetStyle(UIBasicSprite.Type.Sliced);
            tFormationBtn.SetWH(68f, 68f);
            UIEventListener lis = tFormationBtn.GetEventLis(true, true, null);
            lis.onClick += ClickFormation;
            RgCreator.CreateSprite(bgContainer, "internalNGUI/Atlas/Text/Text", "zhenxing_2", 0f, 5f, 5, UIWidget.Pivot.Center, 0f);
        }

        /// <summary>
        /// Opens the formation window through the root object.
        /// </summary>
        private void ClickFormation(GameObject _go)
        {
            UtilG.Log("阵型按钮点击=========================>>>>>>>>");
            mRt.UpdateWinFormation();
        }

        /// <summary>
        /// Destroys any existing head container and builds a new one with its VS layer. MonsterAn
        /// and TeamAn attach their rows under this container, so this must run before them.
        /// </summary>
        private void LoadHead()
        {
            if (mHeadContainer != null)
            {
                mHeadContainer = UtilG.Destory(mHeadContainer);
            }
            mHeadContainer = RgCreator.CreateContainer(mTeamMain, "mHeadContainer", 0f, 0f, 3, 0f);
            LoadHeadVS();
        }

        private void FightPress(GameObject _obj, bool _pressed)
        {
        }

        /**战斗的按钮*/
        private void LoadFootBtn()
        {
            RgContainer btnCont = RgCreator.CreateContainer(mFootContainer, "mFootBtnContainer", 0f, 0f, 1, 0f);
            RgContainer mZhanContainer = RgCreator.CreateContainer(btnCont, "startContainer", 0f, 0f, 1, 0f);
            RgSprite mBg = RgCreator.CreateSprite(mZhanContainer, "internalNGUI/Atlas/Base/Base", "bg_5", 383.3f, -229f, 1);
            mBg.SetStyle(UIBasicSprite.Type.Sliced);
            mBg.SetWH(144, 135);
            RgSprite mTitleBg = RgCreator.CreateSprite(mZhanContainer, "internalNGUI/Atlas/Base/Base", "btn_1", 383.3f, -229f, 2);
            mTitleBg.SetStyle(UIBasicSprite.Type.Sliced);
            mTitleBg.SetWH(144, 135);
            mTitleBg.active = false;
            string smallCost = UtilUI.GetPngByIdSmall(2003);
            if (fightType == 1)
            {
                smallCost = UtilUI.GetPngByIdSmall(2003);
            }
            else if (fightType == 2)
            {
                smallCost = UtilUI.GetPngByIdSmall(2003);
            }
            else if (fightType == 3)
            {
                smallCost = UtilUI.GetPngByIdSmall(2004);
            }
            else if (fightType == 4)
            {
                smallCost = UtilUI.GetPngByIdSmall(2004);
            }
            else if (fightType == 5)
            {
                smallCost = UtilUI.GetPngByIdSmall(2004);
            }
            RgSprite mMoneySprite = RgCreator.CreateSprite(mZhanContainer, "internalNGUI/Atlas/Base/Base", smallCost, 372f, -199.3f, 3, UIWidget.Pivot.Center);
            mMoneySprite.SetWHScale(0.8f);
            RgLabel mMoneyLabel = RgCreator.CreateText(mZhanContainer, "NGUI/Font/num", string.Empty, 402.6f, -210.2f, 13, 30, UIWidget.Pivot.Left, 0f, 4209818623u);
            if ((mLevelType == UtilValueClass.ValueEnum.Block) || (mLevelType == UtilValueClass.ValueEnum.City))
            {
                mMoneyLabel.Text = power * level.doubleNum + "";
            }
            else
            {
                mMoneyLabel.Text = power + "";
            }
            mMoneyLabel.SetOutline(858993612u, 1.3f, 1.3f);
            if (Cf.IS_CLEANOUT)//扫荡的话直接显示扫荡
            {
                RgCreator.CreateSprite(mZhanContainer, "internalNGUI/Atlas/Text/Text", "kaishisaodang", 383f, -253.7f, 3, UIWidget.Pivot.Center);
            }
            else
            {
                RgCreator.CreateSprite(mZhanContainer, "internalNGUI/Atlas/Text/Text", "kaishizhandou", 383f, -253.7f, 3, UIWidget.Pivot.Center);
            }
            UIEventListener lis = mBg.GetEventLis(false, true, null);
            lis.onClick += FightClick;
            lis.parameter = mTitleBg;
            lis.onPress += FightPress;
        }
        /**底部自己的宠物列表*/
        private void LoadFootMaskTeam()
        {
            if (mFootMaskTeam == null)
            {
                mFootMaskTeam = UtilUI.CreateMask(mFootContainer, new Vector3(64f, -87f, 0f), new Vector4(0f, 0f, 760f, 102f), 7, 7, false);
            }
            if (mFootScrollCont == null)
            {
                mFootScrollCont = UtilUI.SetScrollBar(mFootContainer, 730f, 10);
                mFootScrollCont.X = 70f;
                mFootScrollCont.Y = -134f;
                mFootScrollCont.RZ = 90f;
                mFootScrollCont.SX = 0.5f;
                mFootScrollBar = mFootScrollCont.go.GetComponent<UIScrollBar>();
            }

            int aOrder = 0;
            int nOrder = 5;
            float xPosSum = -333.5f;
            if (Cf.IS_GUIDE && IsGuideStore(Cf.GUIDE_STEP))
            {
                GuideStore();
            }
            int count = teamlist.Count;
            for (int i = 0; i < count; i++)
            {
                RDUnit _unit = (RDUnit)teamlist[i];

                //队伍列表数据模型
                bool _selected = false;
                // Membership is tested by the pet's teamlist index as a string, the same form
                // AddRole stores.
                if (fightlist.Contains(i + ""))
                {
                    _selected = true;
                }
                UnitCtrl _unitCtrl = null;
                if (!mShowUnitCtrlDic.ContainsKey(i))//上阵模型的数据
                {
                    _unitCtrl = UnitCtrl.Create(_unit, i);
                    mShowUnitCtrlDic.Add(i, _unitCtrl);
                    _unitCtrl.rdUnit = _unit;
                    int _tAO = aOrder - nOrder;
                    _unitCtrl.cont = GetTeamRole(_unit, mFootMaskTeam, xPosSum + (89f * i), 0f, 1, i, 0, Mathf.Max(0, _tAO));
                    _unitCtrl.selected = false;
                    aOrder++;
                }
                else
                {
                    _unitCtrl = mShowUnitCtrlDic[i];
                }
                // A pet already in fightlist on first load is built twice in one pass, first plain
                // and then with the hook. The setter destroys the first container.
                if (_selected != _unitCtrl.selected) //选中状态发生改变
                {
                    int tAO = aOrder - nOrder;
                    _unitCtrl.cont = GetTeamRole(_unit, mFootMaskTeam, xPosSum + (89f * i), 0f, 1, i, (_selected) ? 1 : 0, Mathf.Max(0, tAO));
                    _unitCtrl.selected = _selected;
                    aOrder++;
                }
            }
        }

        private bool IsGuideStore(Cf.GuideStep _step)
        {
            bool tIsStore = false;
            return tIsStore;
        }

        /**引导时按等级排序，并把指定宠物放到第一位*/
        private void GuideStore()
        {
            int count = teamlist.Count;
            RDUnit tTemp = null;
            for (int i = 0; i < count; i++)
            {
                for (int j = 0; j < count; j++)
                {
                    if (teamlist[j].lv < teamlist[i].lv)
                    {
                        tTemp = teamlist[i];
                        teamlist[i] = teamlist[j];
                        teamlist[j] = tTemp;
                    }
                }
            }
            for (int i = 0; i < count; i++)
            {
                RDUnit _unit = teamlist[i];
                if (_unit.kindId == 500049)
                {
                    tTemp = teamlist[0];
                    teamlist[0] = _unit;
                    teamlist[i] = tTemp;
                    break;
                }
            }
        }

        /// <summary>
        /// Checks whether a level can be entered. It compares level ids with the block's progress
        /// from the first map in Dt.inst.dMapTest. num1 to num3 become the last ids of the normal,
        /// hard and hell lists, and num4 to num6 the first ids. The first normal level is open. The
        /// first hard level opens when progress equals the last normal id, and the first hell level
        /// when it equals the last hard id. Any other listed level is open when its id is at most
        /// progress + 1, so progress 104 opens 105 but not 106.
        /// </summary>
        private bool UnlockLevel(RDMap.Block _block, RDMap.Levels _level, RDMap.LevelsDegress _nandu)
        {
            int num1 = 0;
            int num2 = 0;
            int num3 = 0;
            for (int i = 0; i < _block.levelsNorDic.Count; i++)
            {
                num1 = _block.levelsNorDic[i];
            }
            for (int j = 0; j < _block.levelsHardDic.Count; j++)
            {
                num2 = _block.levelsHardDic[j];
            }
            for (int k = 0; k < _block.levelsHellDic.Count; k++)
            {
                num3 = _block.levelsHellDic[k];
            }
            int num4 = 0;
            int num5 = 0;
            int num6 = 0;
            for (int index1 = 0; index1 < _block.levelsNorDic.Count; ++index1)
            {
                num4 = _block.levelsNorDic[index1];
                break;
            }
            for (int index2 = 0; index2 < _block.levelsHardDic.Count; ++index2)
            {
                num5 = _block.levelsHardDic[index2];
                break;
            }
            for (int index3 = 0; index3 < _block.levelsHellDic.Count; ++index3)
            {
                num6 = _block.levelsHellDic[index3];
                break;
            }
            switch (_nandu)
            {
                case RDMap.LevelsDegress.Normal:
                    if (_level.id == num4)
                    {
                        return true;
                    }
                    if (_level.id == num5)
                    {
                        if (num1 == Dt.inst.dMapTest.mapList[0].blockDic[_block.id].progress)
                        {
                            return true;
                        }
                    }
                    else if (_level.id == num6 && num2 == Dt.inst.dMapTest.mapList[0].blockDic[_block.id].progress)
                    {
                        return true;
                    }
                    for (int index = 0; index < _block.levelsNorDic.Count; ++index)
                    {
                        if (_level.id == _block.levelsNorDic[index])
                        {
                            if (_block.levelsNorDic[index] <= Dt.inst.dMapTest.mapList[0].blockDic[_block.id].progress + 1)
                            {
                                return true;
                            }
                            return false;
                        }
                    }
                    break;
                case RDMap.LevelsDegress.Hard:
                    if (_level.id == num5)
                    {
                        if (num1 == Dt.inst.dMapTest.mapList[0].blockDic[_block.id].progress)
                        {
                            return true;
                        }
                    }
                    else if (_level.id == num6 && num2 == Dt.inst.dMapTest.mapList[0].blockDic[_block.id].progress)
                    {
                        return true;
                    }
                    for (int index = 0; index < _block.levelsHardDic.Count; ++index)
                    {
                        if (_level.id == _block.levelsHardDic[index])
                        {
                            if (_block.levelsHardDic[index] <= Dt.inst.dMapTest.mapList[0].blockDic[_block.id].progress + 1)
                            {
                                return true;
                            }
                            return false;
                        }
                    }
                    break;
                case RDMap.LevelsDegress.Hell:
                    // The hell case repeats the hard-level shortcut before scanning the hell list.
                    if (_level.id == num5)
                    {
                        if (num1 == Dt.inst.dMapTest.mapList[0].blockDic[_block.id].progress)
                        {
                            return true;
                        }
                    }
                    else if (_level.id == num6 && num2 == Dt.inst.dMapTest.mapList[0].blockDic[_block.id].progress)
                    {
                        return true;
                    }
                    for (int index = 0; index < _block.levelsHellDic.Count; ++index)
                    {
                        if (_level.id == _block.levelsHellDic[index])
                        {
                            if (_block.levelsHellDic[index] <= Dt.inst.dMapTest.mapList[0].blockDic[_block.id].progress + 1)
                            {
                                return true;
                            }
                            return false;
                        }
                    }
                    break;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Same scan as UnlockLevel, but a listed level passes only when its id is at most progress
        /// itself, so progress 104 passes 104 and fails 105. The Normal case keeps the first-level
        /// and first-hard/hell shortcuts; Hard and Hell check list membership alone.
        /// </summary>
        private bool CurrentLevelLock(RDMap.Block _block, RDMap.Levels _level, RDMap.LevelsDegress _nandu)
        {
            int num1 = 0;
            int num2 = 0;
            int num3 = 0;
            for (int i = 0; i < _block.levelsNorDic.Count; i++)
            {
                num1 = _block.levelsNorDic[i];
            }
            for (int j = 0; j < _block.levelsHardDic.Count; j++)
            {
                num2 = _block.levelsHardDic[j];
            }
            for (int k = 0; k < _block.levelsHellDic.Count; k++)
            {
                num3 = _block.levelsHellDic[k];
            }
            int num4 = 0;
            int num5 = 0;
            int num6 = 0;
            for (int index1 = 0; index1 < _block.levelsNorDic.Count; ++index1)
            {
                num4 = _block.levelsNorDic[index1];
                break;
            }
            for (int index2 = 0; index2 < _block.levelsHardDic.Count; ++index2)
            {
                num5 = _block.levelsHardDic[index2];
                break;
            }
            for (int index3 = 0; index3 < _block.levelsHellDic.Count; ++index3)
            {
                num6 = _block.levelsHellDic[index3];
                break;
            }
            switch (_nandu)
            {
                case RDMap.LevelsDegress.Normal:
                    if (_level.id == num4)
                    {
                        return true;
                    }
                    if (_level.id == num5)
                    {
                        if (num1 == Dt.inst.dMapTest.mapList[0].blockDic[_block.id].progress)
                        {
                            return true;
                        }
                    }
                    else if (_level.id == num6 && num2 == Dt.inst.dMapTest.mapList[0].blockDic[_block.id].progress)
                    {
                        return true;
                    }
                    for (int index = 0; index < _block.levelsNorDic.Count; ++index)
                    {
                        if (_level.id == _block.levelsNorDic[index])
                        {
                            if (_block.levelsNorDic[index] <= Dt.inst.dMapTest.mapList[0].blockDic[_block.id].progress)
                            {
                                return true;
                            }
                            return false;
                        }
                    }
                    break;
                case RDMap.LevelsDegress.Hard:
                    for (int index = 0; index < _block.levelsHardDic.Count; ++index)
                    {
                        if (_level.id == _block.levelsHardDic[index])
                        {
                            if (_block.levelsHardDic[index] <= Dt.inst.dMapTest.mapList[0].blockDic[_block.id].progress)
                            {
                                return true;
                            }
                            return false;
                        }
                    }
                    break;
                case RDMap.LevelsDegress.Hell:
                    for (int index = 0; index < _block.levelsHellDic.Count; ++index)
                    {
                        if (_level.id == _block.levelsHellDic[index])
                        {
                            if (_block.levelsHellDic[index] <= Dt.inst.dMapTest.mapList[0].blockDic[_block.id].progress)
                            {
                                return true;
                            }
                            return false;
                        }
                    }
                    break;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Looks for the most recent saved lineup on the world map. It walks blocks backwards, from
        /// the current block or, with _bool, from the last one. In each block it walks levels
        /// backwards, from the current level or the block's last one. The first level that passes
        /// CurrentLevelLock and has a non-empty PlayerPrefs value under player id + kDataTeamList +
        /// "2_block_level" supplies the returned string. It returns empty when the world map has no
        /// blocks, when the current level id is 100101, or when nothing is found.
        /// </summary>
        private string GetStoreTeamStr(RDMap.LevelsDegress _degress, bool _bool = false)
        {
            RDMap.Block m_Block = UtilValueClass.GetBlockValue().vBlock;
            RDMap.Levels m_Levels = UtilValueClass.GetBlockValue().vLevel;
            string tRs = string.Empty;
            int tLId = 0;
            int m_fightType = 2;
            string tFSid = string.Empty;
            bool tIsFSid = false;
            if (UI.instance.uMain.uWorldMap == null || UI.instance.uMain.uWorldMap.blockList == null || UI.instance.uMain.uWorldMap.blockList.Count == 0)
            {
                return string.Empty;
            }
            int index = 0;
            if (_bool)
            {
                index = UI.instance.uMain.uWorldMap.blockList.Count - 1;
            }
            else
            {
                // Block ids are used as one-based positions in blockList, so block 3 starts the
                // search at index 2.
                index = m_Block.id - 1;
            }
            if (m_Levels.id == 100101)
            {
                return string.Empty;
            }

            for (int i = index; i >= 0; i--)
            {
                RDMap.Block tBlock = UI.instance.uMain.uWorldMap.blockList[i];
                if (_degress == RDMap.LevelsDegress.Normal)
                {
                    if (tIsFSid)
                    {
                        break;
                    }
                    // In the starting block the scan begins at the current level's position. If
                    // the current level is the third normal level, y starts at 2. Other blocks
                    // start from their last level.
                    int tIndex = 0;
                    if (i == index && !_bool)
                    {
                        for (int y = 0, ymax = tBlock.levelsNorDic.Count; y < ymax; y++)
                        {
                            if (m_Levels.id == RDMap.GetLevelById(tBlock.levelsNorDic[y]).id)
                            {
                                tIndex = y;
                                break;
                            }
                        }
                    }
                    else
                    {
                        tIndex = tBlock.levelsNorDic.Count - 1;
                    }
                    for (int y = tIndex; y >= 0; y--)
                    {
                        RDMap.Levels levels = RDMap.GetLevelById(tBlock.levelsNorDic[y]);
                        if (CurrentLevelLock(tBlock, levels, RDMap.LevelsDegress.Normal))
                        {
                            tLId = levels.id;
                            tFSid = m_fightType + "_" + tBlock.id + "_" + tLId;
                            tRs = PlayerPrefs.GetString(Dt.inst.dCub.i + kDataTeamList + tFSid);
                            if (!string.IsNullOrEmpty(tRs))
                            {
                                tIsFSid = true;
                                break;
                            }
                        }
                    }
                }
                else if (_degress == RDMap.LevelsDegress.Hard)
                {
                    if (tIsFSid)
                    {
                        break;
                    }
                    int tIndex = 0;
                    if (i == index && !_bool)
                    {
                        for (int y = 0, ymax = tBlock.levelsHardDic.Count; y < ymax; y++)
                        {
                            if (m_Levels.id == RDMap.GetLevelById(tBlock.levelsHardDic[y]).id)
                            {
                                tIndex = y;
                                break;
                            }
                        }
                    }
                    else
                    {
                        tIndex = tBlock.levelsNorDic.Count - 1;
                    }
                    for (int y = tIndex; y >= 0; y--)
                    {
                        RDMap.Levels levels = RDMap.GetLevelById(tBlock.levelsHardDic[y]);
                        if (CurrentLevelLock(tBlock, levels, RDMap.LevelsDegress.Hard))
                        {
                            tLId = levels.id;
                            tFSid = m_fightType + "_" + tBlock.id + "_" + tLId;
                            tRs = PlayerPrefs.GetString(Dt.inst.dCub.i + kDataTeamList + tFSid);
                            if (!string.IsNullOrEmpty(tRs))
                            {
                                tIsFSid = true;
                                break;
                            }
                        }
                    }
                }
                else if (_degress == RDMap.LevelsDegress.Hell)
                {
                    if (tIsFSid)
                    {
                        break;
                    }
                    int tIndex = 0;
                    if (i == index && !_bool)
                    {
                        for (int y = 0, ymax = tBlock.levelsHellDic.Count; y < ymax; y++)
                        {
                            if (m_Levels.id == RDMap.GetLevelById(tBlock.levelsHellDic[y]).id)
                            {
                                tIndex = y;
                                break;
                            }
                        }
                    }
                    else
                    {
                        tIndex = tBlock.levelsNorDic.Count - 1;
                    }
                    for (int y = tIndex; y >= 0; y--)
                    {
                        RDMap.Levels levels = RDMap.GetLevelById(tBlock.levelsHellDic[y]);
                        if (CurrentLevelLock(tBlock, levels, RDMap.LevelsDegress.Hell))
                        {
                            tLId = levels.id;
                            tFSid = m_fightType + "_" + tBlock.id + "_" + tLId;
                            tRs = PlayerPrefs.GetString(Dt.inst.dCub.i + kDataTeamList + tFSid);
                            if (!string.IsNullOrEmpty(tRs))
                            {
                                tIsFSid = true;
                                break;
                            }
                        }
                    }
                }
            }
            return tRs;
        }
        /**好友宠物数据返回后刷新友军*/
        public void ReloadFriend(List<RDFriend.RDFriendpet> list)
        {
            bool aFriendBool = true;
            if (aFriendBool)
            {
                if (list != null)
                {
                    friendpetList = list;
                    LoadFootMaskFriend();
                }
            }
        }
        /**底部友军列表*/
        private void LoadFootMaskFriend()
        {
            bool aFriendBool = true;
            if (aFriendBool)
            {
                if ((!Cf.IS_CLEANOUT) && Dt.inst.mapOrCity != Cf.MapOrCityEnum.City && (!Cf.IS_SHILIANTA) && Dt.inst.mapOrCity != Cf.MapOrCityEnum.SLT)
                {
                    if (mFootMaskFriend != null)
                    {
                        friendPos = mFootMaskFriend.tf.position;
                        // The mask's parent is destroyed so the whole old strip, not only the
                        // mask, goes away before a new one is made.
                        UtilG.Destory(mFootMaskFriend.parent);
                    }
                    mFootMaskFriend = UtilUI.CreateMask(mFootContainer, new Vector3(-74f, -230f, 0f), new Vector4(0f, 0f, 747f, 131f), 7, 7);
                    if (!friendPos.Equals(Vector3.zero))
                    {
                        mFootMaskFriend.tf.position = friendPos;
                    }

                    if (fightType == 1 || fightType == 2)
                    {
                        float xPosSum = -333.5f;
                        int fCount = friendpetList.Count;
                        int fTCount = teamlist.Count;
                        for (int i = 0; i < fCount; i++)
                        {
                            RDFriend.RDFriendpet _fp = (RDFriend.RDFriendpet)friendpetList[i];
                            int isSelected = 0;
                            // Friend i is stored in fightlist as i + teamlist.Count. With 10 own
                            // pets, friend 0 is "10".
                            if (fightlist.Contains((i + fTCount) + ""))
                            {
                                isSelected = 1;
                            }
                            RgContainer textureContainer = GetFriendRole(_fp, mFootMaskFriend, xPosSum + (89 * i), 20, 1, i + fTCount, isSelected);
                            if (i == (fCount - 1))
                            {
                                // After the last friend, an "add" entry is placed one 89-unit step
                                // further right. With three friends it sits at -333.5 + 267.
                                RgContainer p_container = RgCreator.CreateContainer(mFootMaskFriend, "mAddItem", xPosSum + (89 * (i + 1)), 20, 1);
                                RgSprite add = RgCreator.CreateSprite(p_container, "internalNGUI/Atlas/Base/Base", "flag_1", -15f, 0f, 1, UIWidget.Pivot.Center);
                                add.SetDragScroll(mFootMaskFriend.parent.tf, UIScrollView.Movement.Horizontal, 100f, UIScrollView.DragEffect.MomentumAndSpring, null);
                                add.SetWH(28, 32);
                                RgLabel mIndex = RgCreator.CreateText(p_container, string.Empty, 10, 0, 11, 22, UIWidget.Pivot.Left);
                                mIndex.Overflow = UILabel.Overflow.ResizeFreely;
                                mIndex.Text = Lang.inst().Get(2, 183);
                            }
                        }
                        // With no friends, the "add" entry takes the first position and is
                        // vertically centred.
                        if (fCount == 0)
                        {
                            RgContainer p_container = RgCreator.CreateContainer(mFootMaskFriend, "mAddItem", xPosSum, 0, 1);
                            RgSprite add = RgCreator.CreateSprite(p_container, "internalNGUI/Atlas/Base/Base", "flag_1", -15f, 0f, 1, UIWidget.Pivot.Center);
                            add.SetDragScroll(mFootMaskFriend.parent.tf, UIScrollView.Movement.Horizontal, 100f, UIScrollView.DragEffect.MomentumAndSpring, null);
                            add.SetWH(28, 32);
                            RgLabel mIndex = RgCreator.CreateText(p_container, string.Empty, 10, 0, 11, 22, UIWidget.Pivot.Left);
                            mIndex.Overflow = UILabel.Overflow.ResizeFreely;
                            mIndex.Text = Lang.inst().Get(2, 183);
                        }
                    }
                    else if (fightType == 3)
                    {
                        RgLabel lable = RgCreator.CreateText(mFootMaskFriend, string.Empty, -370, 0, 11, 22, UIWidget.Pivot.Left);
                        lable.Overflow = UILabel.Overflow.ResizeFreely;
                        lable.Text = Lang.inst().Get(2, 184);
                    }
                    else if (fightType == 4)
                    {
                        // With at most one win, the strip shows text 172 and the next buff from
                        // FightBuff.BuffNext. With more wins it shows the current buff style, and
                        // the next buff while successCount + 1 is at most 10.
                        if (successCount <= 1)
                        {
                            RgLabel goodLuckLable = RgCreator.CreateText(mFootMaskFriend, Lang.inst().Get(2, 172), -370, 20, 15, 20, UIWidget.Pivot.Left);
                            goodLuckLable.SetOutline(Color.black, 1, 1);
                            goodLuckLable.SetMaxWidth(750);
                            goodLuckLable.SetMaxLines(1);
                            RgLabel nextLable = RgCreator.CreateText(mFootMaskFriend, Lang.inst().Get(2, 185, FightBuff.BuffNext(Dt.inst.dPVP.pvpuser.cnt)), -370, -20, 15, 20, UIWidget.Pivot.Left);
                            nextLable.SetMaxWidth(750);
                            nextLable.SetMaxLines(1);
                        }
                        else
                        {
                            RgLabel mBuff = RgCreator.CreateText(mFootMaskFriend, FightBuff.BuffStyle(Dt.inst.dPVP.pvpuser.cnt), -370, 20, 15, 20, UIWidget.Pivot.Left);
                            mBuff.SetOutline(Color.black, 1, 1);
                            mBuff.SetMaxWidth(750);
                            mBuff.SetMaxLines(1);

                            if (successCount + 1 <= 10)
                            {
                                //还可以加
                                RgLabel nextLabel = RgCreator.CreateText(mFootMaskFriend, Lang.inst().Get(2, 186, Dt.inst.dPVP.pvpuser.cnt + 1, FightBuff.BuffNext(Dt.inst.dPVP.pvpuser.cnt)), -370, -20, 15, 20, UIWidget.Pivot.Left);
                                nextLabel.SetMaxWidth(750);
                                nextLabel.SetMaxLines(1);
                            }
                        }
                    }
                    else if (fightType == 5)
                    {
                        RgLabel lable = RgCreator.CreateText(mFootMaskFriend, string.Empty, -370, 0, 11, 22, UIWidget.Pivot.Left);
                        lable.Overflow = UILabel.Overflow.ResizeFreely;
                        lable.Text = Lang.inst().Get(2, 184);
                    }
                }
                else
                {
                    if (mFootMaskFriend != null)
                    {
                        friendPos = mFootMaskFriend.tf.position;
                        if (mFootMaskFriend.parent != null)
                        {
                            UtilG.Destory(mFootMaskFriend.parent);
                        }
                    }
                    mFootMaskFriend = UtilUI.CreateMask(mFootContainer, new Vector3(-74f, -230f, 0f), new Vector4(0f, 0f, 747f, 131f), 7, 7);
                    if (!friendPos.Equals(Vector3.zero))
                    {
                        mFootMaskFriend.tf.position = friendPos;
                    }
                    RgLabel lable = RgCreator.CreateText(mFootMaskFriend, string.Empty, -370, 0, 11, 22, UIWidget.Pivot.Left);
                    lable.Overflow = UILabel.Overflow.ResizeFreely;
                    lable.Text = Lang.inst().Get(2, 184);
                }
            }
        }

        /// <summary>
        /// Destroys and recreates the foot container, then adds the fight button, the own-pet list
        /// and the friend strip, in that order.
        /// </summary>
        private void LoadFoot()
        {
            if (mFootContainer != null)
            {
                mFootContainer = UtilG.Destory(mFootContainer);
            }
            mFootContainer = RgCreator.CreateContainer(mTeamMain, "mFootContainer", 0f, 0f, 3, 0f);
            LoadFootBtn();
            LoadFootMaskTeam();
            LoadFootMaskFriend();
        }

        /**特定关卡显示支援宠物*/
        private void AddSupportPet()
        {
            if (mLevelType != UtilValueClass.ValueEnum.Block)
            {
                return;
            }
            bool tNoSupport = true;
            RDMap.Block _block = UtilValueClass.GetBlockValue().vBlock;
            string _lvId = level.id.ToString();
            if (level.dregree == RDMap.LevelsDegress.Normal && "7".Equals(_lvId.Substring(_lvId.Length - 1, 1)) && UnlockLevel(_block, level, level.dregree))
            {
                if (!(CurrentLevelLock(_block, level, level.dregree) && Dt.inst.dMapTest.mapList[0].blockDic[_block.id].progress != 0))
                {
                    tNoSupport = false;
                }
            }
            if (tNoSupport)
            {
                return;
            }
            float startFloat = -162f;
            float x = startFloat + 324f;
            float y = 0f;
            if (level.supportPetTeam.monsterList.Count == 0)
            {
                return;
            }
            RDUnit mUnit = level.supportPetTeam.monsterList[0];
            GetTeamTexture(mUnit, mHeadMaskTeam, x, y, 1, 4, false, false);
        }

        /**加载布阵界面并恢复上次的阵容*/
        private void LoadFightType()
        {
            if (IsGuideStore(Cf.GUIDE_STEP))
            {
                GuideStore();
            }
            LoadTitle();
            LoadHead();
            LoadFoot();
            MonsterAn();
            TeamAn();
            AddSupportPet();
            UpdateAllWeTeamFormation();
            string tTeamStr = PlayerPrefs.GetString(Dt.inst.dCub.i + "kDataTeamList_block");
            if (fightType == 1)
            {
                tTeamStr = PlayerPrefs.GetString(Dt.inst.dCub.i + "kDataTeamList_city");
            }
            else if (fightType == 3 || fightType == 4 || fightType == 5)
            {
                tTeamStr = PlayerPrefs.GetString(Dt.inst.dCub.i + "kDataTeamList_pvp");
            }
            else if (fightType == 6)
            {
                tTeamStr = PlayerPrefs.GetString(Dt.inst.dCub.i + "kDataTeamList_slt");
            }
            else
            {
                tTeamStr = PlayerPrefs.GetString(Dt.inst.dCub.i + "kDataTeamList_block");
            }
            // Example: with teamlist[4].id 15 and teamlist[0].id 22, the value "15,1;22,0" gives
            // fightlist ["4","0"] with teamlist[4] as leader.
            if (!string.IsNullOrEmpty(tTeamStr))
            {
                string[] tUnits = tTeamStr.Split(';');
                int tLeaderIdx = -1;
                if (tUnits != null && tUnits.Length > 0)
                {
                    for (int i = 0; i < tUnits.Length; i++)
                    {
                        string[] tPair = tUnits[i].Split(',');
                        int tUnitId = int.Parse(tPair[0]);
                        int tIsLeader = int.Parse(tPair[1]);
                        for (int j = 0; j < teamlist.Count; j++)
                        {
                            if (tUnitId == teamlist[j].id)
                            {
                                if (tIsLeader == 1)
                                {
                                    tLeaderIdx = j;
                                }
                                if (fightlist.Count < maxFight)
                                {
                                    fightlist.Add(j + "");
                                }
                            }
                        }
                    }
                    if (tLeaderIdx != -1)
                    {
                        mLeaderUnit = teamlist[tLeaderIdx];
                        mIsLeader = true;
                    }
                    // TeamAn(true) redraws the restored slots, and the refreshes after it mark the
                    // restored pets as selected, redraw the friend strip and renumber near/far.
                    TeamAn(true);
                    LoadFootMaskTeam();
                    LoadFootMaskFriend();
                    LoadLeaderLabel();
                    UpdateAllWeTeamFormation();
                }
            }
            if (fightType == 1 || fightType == 2)
            {
                RgNetwork.SendHttp(mRt, "friendpet", string.Empty, 0);
            }
        }

        /**开战前的VS动画，结束后回调*/
        public void vsAn(MDele.MCallback _call)
        {
            RegisterDelay(delegate()
            {
                float tflt = 0.7f;
                TweenScale ts = vsSp.SetTweenTowardScale(5f, tflt, UITweener.Style.Once);
                RgView.SetTweenMethod(ts, UITweener.Method.EaseIn);
                RegisterDelay(delegate()
                {
                    vsSp.SetTweenTowardAlpha(0.01f, tflt, UITweener.Style.Once);
                    mVsBg.active = true;
                    mVsBg.SetTweenTowardAlpha(1f, tflt, UITweener.Style.Once);
                    RegisterDelay(delegate()
                    {
                        _call();
                    }, tflt);
                }, 0.1f);
            }, 0.3f);
        }
        /**战斗请求返回后进入战斗场景*/
        public void PreDataFinish(string _rs, string _stat)
        {
            if ("1".Equals(_rs))
            {
                UtilG.Log("PreDataFinish _rs:" + _rs);
                if (fightType == 1)
                {
                    if (level != null && level.monsterList != null && level.monsterList.Count > 0)
                    {
                        vsAn(delegate
                        {
                            RemoveBeforeFight();
                            Dt.inst.currentLevel = level;
                            Dt.inst.mapOrCity = Cf.MapOrCityEnum.City;
                            Dt.inst.fightResultDict = fightResultDict;
                            mRt.RemoveWinTeam();
                            ULoading.BeginLoadScene(level.scene);
                            UtilG.Log("PreDataFinish:" + fightType);
                        });
                    }
                    else
                    {
                        UWinTool.ShowSubmitAlert(mTeamMain, Lang.inst().Get(2, 187), 10);
                    }
                }
                else if (fightType == 2)
                {
                    if (level != null && level.monsterList != null && level.monsterList.Count > 0)
                    {
                        vsAn(delegate
                        {
                            RemoveBeforeFight();
                            Dt.inst.currentLevel = level;
                            Dt.inst.mapOrCity = Cf.MapOrCityEnum.Map;
                            Dt.inst.fightResultDict = fightResultDict;
                            mRt.RemoveWinTeam();
                            ULoading.BeginLoadScene(level.scene);
                            UtilG.Log("PreDataFinish:" + fightType);
                        });
                    }
                    else
                    {
                        UWinTool.ShowSubmitAlert(mTeamMain, Lang.inst().Get(2, 187), 10);
                    }
                }
                else if (fightType == 3)
                {
                    if (pvpsysitem != null && pvpsysitem.curLevel != null)
                    {
                        vsAn(delegate
                        {
                            RemoveBeforeFight();
                            List<LSTeam> aList = pvpsysitem.fightTeamList;
                            // PVPSys loads the level stored in pvpsysitem.curLevel and its scene.
                            RDMap.Levels tLevel = new RDMap.Levels();
                            tLevel.monsterList = aList;
                            level = pvpsysitem.curLevel;
                            monsterTeam = level.monsterList[0];
                            Dt.inst.currentLevel = pvpsysitem.curLevel;
                            Dt.inst.mapOrCity = Cf.MapOrCityEnum.PVC;
                            Dt.inst.fightResultDict = fightResultDict;
                            Dt.inst.pvpsysitem = pvpsysitem;
                            mRt.RemoveWinTeam();
                            ULoading.BeginLoadScene(pvpsysitem.scene);
                            UtilG.Log("PreDataFinish:" + fightType);
                        });
                    }
                    else
                    {
                        UWinTool.ShowSubmitAlert(mTeamMain, Lang.inst().Get(2, 188), 10);
                    }
                }
                else if (fightType == 4)
                {
                    if (pvpuseritem != null && monsterTeam != null && monsterTeam.monsterList != null && monsterTeam.monsterList.Count > 0)
                    {
                        vsAn(delegate
                        {
                            RemoveBeforeFight();
                            // PVP user and revenge have no map level, so a new Levels object
                            // holding the opponent team as its only entry is passed on as the
                            // current level.
                            List<LSTeam> aList = new List<LSTeam>();
                            aList.Add(monsterTeam);
                            RDMap.Levels tLevel = new RDMap.Levels();
                            tLevel.monsterList = aList;
                            Dt.inst.currentLevel = tLevel;
                            Dt.inst.mapOrCity = Cf.MapOrCityEnum.PVP;
                            Dt.inst.fightResultDict = fightResultDict;
                            mRt.RemoveWinTeam();
                            ULoading.BeginLoadScene(pvpuseritem.scene);
                            UtilG.Log("PreDataFinish:" + fightType);
                        });
                    }
                    else
                    {
                        UWinTool.ShowSubmitAlert(mTeamMain, Lang.inst().Get(2, 187), 10);
                    }
                }
                else if (fightType == 5)
                {
                    if (pvprecorditem != null && monsterTeam != null && monsterTeam.monsterList != null && monsterTeam.monsterList.Count > 0)
                    {
                        vsAn(delegate
                        {
                            RemoveBeforeFight();
                            List<LSTeam> aList = new List<LSTeam>();
                            aList.Add(monsterTeam);
                            RDMap.Levels tLevel = new RDMap.Levels();
                            tLevel.monsterList = aList;
                            Dt.inst.currentLevel = tLevel;
                            Dt.inst.mapOrCity = Cf.MapOrCityEnum.PVPB;
                            Dt.inst.fightResultDict = fightResultDict;
                            mRt.RemoveWinTeam();
                            ULoading.BeginLoadScene(pvprecorditem.scene);
                            UtilG.Log("PreDataFinish:" + fightType);
                        });
                    }
                    else
                    {
                        UWinTool.ShowSubmitAlert(mTeamMain, Lang.inst().Get(2, 187), 10);
                    }
                }
                else if (fightType == 6)
                {
                    if (level != null && monsterTeam != null && monsterTeam.monsterList != null && monsterTeam.monsterList.Count > 0)
                    {
                        vsAn(delegate
                        {
                            RemoveBeforeFight();
                            List<LSTeam> aList = new List<LSTeam>();
                            aList.Add(monsterTeam);
                            Dt.inst.currentLevel = level;
                            Dt.inst.mapOrCity = Cf.MapOrCityEnum.SLT;
                            Dt.inst.fightResultDict = fightResultDict;
                            mRt.RemoveWinTeam();
                            UtilG.Log("this.level.name=========" + level.name);
                            UtilG.Log("this.level.scene=========" + level.sceneID);
                            UtilG.Log("this.level.scene=========" + level.scene);
                            // World.instance.fightingWithBoss is set from the scene id test before
                            // the scene starts loading.
                            if (level.scene.id == 18)//这里判断是否是boss关，如果是的话去掉退出机制，否则执行退出机制
                            {
                                World.instance.fightingWithBoss = true;
                            }
                            else
                            {
                                World.instance.fightingWithBoss = false;
                            }
                            ULoading.BeginLoadScene(level.scene);
                            UtilG.Log("PreDataFinish:" + fightType);
                        });
                    }
                    else
                    {
                        UWinTool.ShowSubmitAlert(mTeamMain, Lang.inst().Get(2, 189), 10);
                    }
                }
            }
            else
            {
                UWinTool.ShowSubmitAlert(mTeamMain, string.Empty + _stat, 10);
            }
        }
        /**战斗按钮触发事件*/
        public void FightClick(GameObject _obj)
        {
            if (!mIsFightClick)
            {
                return;
            }
            if (Cf.IS_GUIDE && IsGuideStore(Cf.GUIDE_STEP))
            {
                GuideStore();
            }
            Dt.inst.chooseFightTeamer = new List<RDUnit>();
            Dt.inst.chooseFightResultTeamer = new List<RDUnit>();
            string unitids = string.Empty;
            string saveunitids = string.Empty;
            string fid = string.Empty;
            int tAFlag = 0;
            for (int i = 0; i < fightlist.Count; i++)
            {
                if (!string.Empty.Equals(fightlist[i]))
                {
                    RDUnit _unit = null;
                    int idx = int.Parse(fightlist[i]);
                    // A friend is flagged isFrd, and its uid and flag are kept for the request's
                    // fid and e parameters.
                    if (idx >= teamlist.Count)
                    {
                        _unit = friendpetList[idx - teamlist.Count].unit;
                        _unit.isFrd = true;
                        fid = friendpetList[idx - teamlist.Count].uid;
                        tAFlag = friendpetList[idx - teamlist.Count].flag;
                    }
                    else
                    {
                        _unit = teamlist[idx];
                        // Example: with own pets 31 (leader) and 40 and a friend, saveunitids is
                        // "31,1;40,0" and unitids is "31,40,<friend id>".
                        if (mLeaderUnit != null)
                        {
                            if (string.Empty.Equals(saveunitids))
                            {
                                if (_unit.id == mLeaderUnit.id)
                                {
                                    saveunitids = saveunitids + _unit.id + ",1";
                                }
                                else
                                {
                                    saveunitids = saveunitids + _unit.id + ",0";
                                }
                            }
                            else
                            {
                                if (_unit.id == mLeaderUnit.id)
                                {
                                    saveunitids = saveunitids + ";" + _unit.id + ",1";
                                }
                                else
                                {
                                    saveunitids = saveunitids + ";" + _unit.id + ",0";
                                }
                            }
                        }
                        else
                        {
                            if (string.Empty.Equals(saveunitids))
                            {
                                saveunitids = saveunitids + _unit.id + ",0";
                            }
                            else
                            {
                                saveunitids = saveunitids + ";" + _unit.id + ",0";
                            }
                        }
                    }
                    if (string.Empty.Equals(unitids))
                    {
                        unitids += _unit.id;
                    }
                    else
                    {
                        unitids = unitids + "," + _unit.id;
                    }
                    // Slot 0 sets Dt.inst.leaderUnit and each later filled slot sets it to null,
                    // so it ends non-null only when no slot after 0 is filled.
                    if (i == 0)
                    {
                        Dt.inst.leaderUnit = _unit;
                    }
                    else
                    {
                        Dt.inst.leaderUnit = null;
                    }
                    if (mLeaderUnit != null)
                    {
                        if (_unit.id == mLeaderUnit.id)
                        {
                            _unit.isUnitLeader = true;
                        }
                        else
                        {
                            _unit.isUnitLeader = false;
                        }
                    }
                    Dt.inst.chooseFightTeamer.Add(_unit);
                    Dt.inst.chooseFightResultTeamer.Add(_unit);
                }
            }
            RDMap.Block _block = UtilValueClass.GetBlockValue().vBlock;
            // Same support-pet test as AddSupportPet. When it passes, the support unit goes into
            // chooseFightTeamer but not into unitids or chooseFightResultTeamer.
            if (level != null && mLevelType == UtilValueClass.ValueEnum.Block)
            {
                string _lvId = level.id.ToString();
                if (level.dregree == RDMap.LevelsDegress.Normal)
                {
                    if ("7".Equals(_lvId.Substring(_lvId.Length - 1, 1)))
                    {
                        if (UnlockLevel(_block, level, level.dregree))
                        {
                            if (!(CurrentLevelLock(_block, level, level.dregree) && Dt.inst.dMapTest.mapList[0].blockDic[_block.id].progress != 0))
                            {
                                if (level.supportPetTeam.monsterList.Count != 0)
                                {
                                    RDUnit mUnit;
                                    mUnit = level.supportPetTeam.monsterList[0];
                                    Dt.inst.chooseFightTeamer.Add(mUnit);
                                }
                            }
                        }
                    }
                }
            }
            if (!string.IsNullOrEmpty(unitids))
            {
                //保存teamid
                PlayerPrefs.DeleteKey("UnitTeam");
                PlayerPrefs.SetString("UnitTeam", unitids);
            }
            // Refuses to start with nothing chosen, or with no own pets (a friend alone), using
            // prompt 191.
            if (Dt.inst.chooseFightTeamer.Count == 0)
            {
                //提示至少选择一个
                RgContainer mContainer = UtilUI.CreateInfo(mTeamMain, Lang.inst().Get(2, 191));
                mContainer.Z = -2000f;
            }
            else if (string.Empty.Equals(saveunitids))
            {
                RgContainer mContainer = UtilUI.CreateInfo(mTeamMain, Lang.inst().Get(2, 191));
                mContainer.Z = -2000f;
            }
            else
            {
                //保存本次布阵
                if (fightType == 1)
                {
                    PlayerPrefs.SetString(Dt.inst.dCub.i + "kDataTeamList_city", saveunitids);
                }
                else if (fightType == 3 || fightType == 4 || fightType == 5)
                {
                    PlayerPrefs.SetString(Dt.inst.dCub.i + "kDataTeamList_pvp", saveunitids);
                }
                else if (fightType == 6)
                {
                    PlayerPrefs.SetString(Dt.inst.dCub.i + "kDataTeamList_slt", saveunitids);
                }
                else
                {
                    PlayerPrefs.SetString(Dt.inst.dCub.i + "kDataTeamList_block", saveunitids);
                }
                UtilG.Log("fightSid===============开始战斗======FightClick======================" + fightSid);
                UtilG.Log("saveunitids===============开始战斗======FightClick======================" + saveunitids);
                UtilG.Log("unitids===============开始战斗======FightClick======================" + unitids);
                if (fightType == 1)
                {
                    int lid = 0;
                    if (level != null)
                    {
                        lid = level.id;
                    }
                    /**HTTP发送战斗信息*/
                    string param = "&key=f4&a=" + lid + "&b=" + unitids + "&c=" + UtilValueClass.GetCityValue().vCity.id;
                    if (!string.Empty.Equals(fid))
                    {
                        param += "&fid=" + fid;
                    }
                    SendHttp(delegate
                    {
                        Cf.IS_SHILIANTA = false;
                        Dt.inst.mapOrCity = Cf.MapOrCityEnum.City;
                        RgNetwork.SendHttp(mRt, "action", param, 0);
                        fightResultDict.Clear();
                        fightResultDict.Add("a", lid + "");
                        fightResultDict.Add("d", saveunitids);
                        //记录好友
                        if (!string.IsNullOrEmpty(fid))
                        {
                            fightResultDict.Add("firenduid", fid);
                        }
                    });
                }
                else if (fightType == 2)
                {
                    // Clean-out mode fills fightResultDict and the current level before the
                    // checks. It marks the result as a win and sends "f6" with the level's
                    // doubleNum.
                    if (Cf.IS_CLEANOUT)
                    {
                        Dt.inst.currentLevel = level;
                        fightResultDict.Clear();
                        fightResultDict.Add("a", level.id + "");
                        fightResultDict.Add("d", saveunitids);
                        Dt.inst.fightResultDict = fightResultDict;
                        SendHttp(delegate
                        {
                            Cf.IS_SHILIANTA = false;
                            Dt.inst.mapOrCity = Cf.MapOrCityEnum.Map;
                            Dt.inst.isWinOrLoser = World.Result.Win;
                            RgNetwork.SendHttp(mRt, "action", "&key=f6&a=" + level.id + "&b=" + unitids + "&c=" + level.doubleNum, 7);
                        });
                    }
                    else
                    {
                        int lid = 0;
                        int _int = 1;
                        if (level != null)
                        {
                            lid = level.id;
                            if ((mLevelType == UtilValueClass.ValueEnum.Block) || (mLevelType == UtilValueClass.ValueEnum.City))
                            {
                                _int = level.doubleNum;
                            }
                        }
                        /**HTTP发送战斗信息*/
                        string param = "&key=f3&a=" + lid + "&b=" + unitids + "&c=" + _int;
                        if (!string.Empty.Equals(fid))
                        {
                            param += "&fid=" + fid + "&e=" + tAFlag;
                        }
                        SendHttp(delegate
                        {
                            Cf.IS_SHILIANTA = false;
                            Dt.inst.mapOrCity = Cf.MapOrCityEnum.Map;
                            RgNetwork.SendHttp(mRt, "action", param);
                            fightResultDict.Clear();
                            fightResultDict.Add("a", lid + "");
                            fightResultDict.Add("d", saveunitids);
                            //记录好友
                            if (!string.IsNullOrEmpty(fid))
                            {
                                fightResultDict.Add("firenduid", fid);
                            }
                        });
                    }

                }
                else if (fightType == 3) //Pvp爬塔
                {
                    Cf.IS_SHILIANTA = false;
                    Cf.IS_CLEANOUT = false;
                    Dt.inst.mapOrCity = Cf.MapOrCityEnum.PVC;
                    int pid = 0;
                    if (pvpsysitem != null)
                    {
                        pid = pvpsysitem.pid;
                    }
                    int bossid = 0;
                    if (pvpsysitem != null)
                    {
                        bossid = pvpsysitem.bossId;
                    }
                    // PVPSys request "g8" with boss id, item pid and unit ids. The same values,
                    // plus the item id, go into fightResultDict.
                    SendHttp(delegate
                    {
                        RgNetwork.SendHttp(mRt, "action", "&key=g8&a=" + bossid + "&c=" + pid + "&b=" + unitids);
                        fightResultDict.Clear();
                        fightResultDict.Add("a", bossid + "");
                        fightResultDict.Add("c", pid + "");
                        fightResultDict.Add("b", unitids);
                        fightResultDict.Add("id", pvpsysitem.id + "");
                    });
                }
                else if (fightType == 4) //pvp玩家
                {
                    SendHttp(delegate
                    {
                        Cf.IS_CLEANOUT = false;
                        Cf.IS_SHILIANTA = false;
                        Dt.inst.mapOrCity = Cf.MapOrCityEnum.PVP;
                        UtilG.Log("dasdasdasdada");
                        fightResultDict.Clear();
                        fightResultDict.Add("fid", playerID);
                        RgNetwork.SendHttp(mRt, "action", "&key=g9&fid=" + UtilValueClass.GetPVPUser().id);
                    });
                }
                else if (fightType == 5) //pvp复仇
                {
                    SendHttp(delegate
                    {
                        Cf.IS_SHILIANTA = false;
                        Cf.IS_CLEANOUT = false;
                        Dt.inst.mapOrCity = Cf.MapOrCityEnum.PVPB;
                        fightResultDict.Clear();
                        fightResultDict.Add("fid", playerID);
                        if (pvprecorditem != null)
                        {
                            fightResultDict.Add("c", pvprecorditem.rid + "");
                            UtilG.Log(" this.pvprecorditem.rid:" + pvprecorditem.rid);
                        }
                        else
                        {
                            fightResultDict.Add("c", "0");
                        }
                        RgNetwork.SendHttp(mRt, "action", "&key=g10&fid=" + UtilValueClass.GetPVPRevenge().id + "&a=" + UtilValueClass.GetPVPRevenge().rid);
                    });
                }
                else if (fightType == 6) //试炼塔战斗
                {
                    // The power string has the form "current/max", so "35/120" gives 35. When it
                    // is enough, the trial tower skips the network and calls PreDataFinish("1",
                    // "") directly inside the SendHttp callback.
                    int tLPower = int.Parse(Dt.inst.dCub.p.Split('/')[0]);
                    if (tLPower >= level.power)
                    {
                        SendHttp(delegate
                        {
                            Cf.IS_SHILIANTA = true;
                            Cf.IS_CLEANOUT = false;
                            Dt.inst.mapOrCity = Cf.MapOrCityEnum.SLT;
                            PreDataFinish("1", string.Empty);
                            fightResultDict.Clear();
                        });
                    }
                    else
                    {
                        // Not enough power: confirming the alert opens the shop and closes this
                        // window and the others.
                        UWinTool.ShowSubmitAlert(this, Lang.inst().Get(2, 192), 10, delegate
                        {
                            mRt.UpdateShop();
                            mRt.RemoveWinTeam();
                            mRt.RemoveWorldMap();
                            mRt.RemoveWinSelectLevels();
                            mRt.RemoveWinUnderCity();
                            mRt.RemoveWinPk();
                            mRt.RemoveWinShiLianTa();
                            mRt.RemoveHomeInfo();
                            mRt.RemoveHomeMenu();
                        }, null, 2);
                    }
                }
            }
            mIsFightClick = false;
            RegisterDelay(delegate()
            {
                mIsFightClick = true;
            }, 1.5f);
        }

        /**扫荡动画*/
        public void SaodangAnim(MDele.MCallback _finish = null)
        {
            // Shows a full-screen animated overlay with a sound. After 1 s it runs _finish, when
            // one is given, and destroys the overlay.
            RgContainer tAnimCont = RgCreator.CreateContainer((RgContainer)this, "tAnim", 0f, 0f, 0, 0f);
            UtilUI.CreateCoverLayer(tAnimCont, 1u);
            tAnimCont.SetPanel(false).depth = 10;
            tAnimCont.SetPanel(false).sortingOrder = 10;
            RgAnimation tAnim = RgCreator.CreateAnimation(tAnimCont, "internalNGUI/Atlas/Anim/Saodang/Saodang", 0f, 0f, 10, UIWidget.Pivot.Center);
            tAnim.Play(RgAnimation.WrapMode.Loop, 30);
            Sound.instance.Play("internalSound/Effect/saodang");
            tAnimCont.RegisterDelay(delegate()
            {
                if (_finish != null)
                {
                    _finish();
                }
                tAnimCont = UtilG.Destory(tAnimCont);
            }, 1f);
        }

        /**测试战斗按钮*/
        private void FightTestClick(GameObject _obj)
        {
            int tTestType = (int)RgView.GetListener(_obj).parameter;
            Dt.inst.chooseFightTeamer = new List<RDUnit>();
            Dt.inst.chooseFightResultTeamer = new List<RDUnit>();
            string unitids = string.Empty;
            string ownunitids = string.Empty;
            string fid = string.Empty;
            for (int i = 0; i < fightlist.Count; i++)
            {
                if (!string.Empty.Equals(fightlist[i]))
                {
                    RDUnit _unit = null;
                    int idx = int.Parse(fightlist[i]);
                    if (idx >= teamlist.Count)
                    {
                        _unit = friendpetList[idx - teamlist.Count].unit;
                        _unit.isFrd = true;
                        fid = friendpetList[idx - teamlist.Count].uid;
                    }
                    else
                    {
                        _unit = teamlist[idx];
                        if (string.Empty.Equals(ownunitids))
                        {
                            ownunitids += _unit.id;
                        }
                        else
                        {
                            ownunitids = ownunitids + "," + _unit.id;
                        }
                    }
                    if (string.Empty.Equals(unitids))
                    {
                        unitids += _unit.id;
                    }
                    else
                    {
                        unitids = unitids + "," + _unit.id;
                    }
                    if (i == 0)
                    {
                        Dt.inst.leaderUnit = _unit;
                    }
                    else
                    {
                        Dt.inst.leaderUnit = null;
                    }
                    Dt.inst.chooseFightTeamer.Add(_unit);
                    Dt.inst.chooseFightResultTeamer.Add(_unit);
                }
            }
            if (!string.IsNullOrEmpty(unitids))
            {
                PlayerPrefs.DeleteKey("UnitTeam");
                PlayerPrefs.SetString("UnitTeam", unitids);
            }
            if (Dt.inst.chooseFightTeamer.Count == 0)
            {
                RgContainer mContainer = UtilUI.CreateInfo(mTeamMain, "至少选择一个式神");
                mContainer.Z = -2000f;
            }
            else if (string.Empty.Equals(ownunitids))
            {
                RgContainer mContainer = UtilUI.CreateInfo(mTeamMain, "至少选择一个式神");
                mContainer.Z = -2000f;
            }
            else if (fightType == 2)
            {
                if (!Cf.IS_CLEANOUT)
                {
                    int lid = 0;
                    int _int = 1;
                    if (level != null)
                    {
                        lid = tTestType == 10 ? 999991 : 999990;
                        if ((mLevelType == UtilValueClass.ValueEnum.Block) || (mLevelType == UtilValueClass.ValueEnum.City))
                        {
                            _int = level.doubleNum;
                        }
                    }
                    string param = "&key=f3&a=" + lid + "&b=" + ownunitids + "&c=" + _int;
                    SendHttp(delegate
                    {
                        RgNetwork.SendHttp(mRt, "action", param, lid);
                    });
                }
            }
        }

        /**检查体力、次数和挑战券，满足后执行回调*/
        private void SendHttp(MDele.MCallback _finish = null)
        {
            bool tIsPrompt = false;
            if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.Map || Dt.inst.mapOrCity == Cf.MapOrCityEnum.City || Dt.inst.mapOrCity == Cf.MapOrCityEnum.SLT)
            {
                string[] tPowerStr = Dt.inst.dCub.p.Split('/');
                int tCurPower = UtilG.Int(tPowerStr[0]);
                int tNeedPower = 0;
                int tFightNum = 0;
                RDMap.Levels tLevel = null;
                if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.Map)
                {
                    tLevel = UtilValueClass.GetBlockValue().vLevel;
                    tNeedPower = tLevel.power;
                    tFightNum = tLevel.fightNum;
                }
                else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.City)
                {
                    tLevel = UtilValueClass.GetCityValue().vLevel;
                    tNeedPower = tLevel.power;
                    tFightNum = tLevel.fightNum;
                }
                else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.SLT)
                {
                    tLevel = UtilValueClass.GetShiliantaValue().vLevel;
                    tNeedPower = tLevel.power;
                    tFightNum = tLevel.fightNum;
                }
                // Example: power "5/120" with a level cost of 6 fails and shows the shop alert;
                // with 6 or more, Map and City go on to the fightNum check.
                if (tCurPower >= tNeedPower)
                {
                    //地图和城市关卡没有剩余次数时提示
                    if ((Dt.inst.mapOrCity == Cf.MapOrCityEnum.Map || Dt.inst.mapOrCity == Cf.MapOrCityEnum.City) && tFightNum == 0)
                    {
                        UWinTool.ShowTextPrompt(mTeamMain, Lang.inst().Get(2, 53), 10, 0f);
                        return;
                    }
                }
                else
                {
                    UWinTool.ShowSubmitAlert(this, Lang.inst().Get(2, 192), 10, delegate
                    {
                        mRt.UpdateShop();
                        mRt.RemoveWinTeam();
                        mRt.RemoveWorldMap();
                        mRt.RemoveWinSelectLevels();
                        mRt.RemoveWinUnderCity();
                        mRt.RemoveWinPk();
                        mRt.RemoveWinShiLianTa();
                        mRt.RemoveHomeInfo();
                        mRt.RemoveHomeMenu();
                    }, null, 2, true, true);
                    return;
                }
            }
            else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.JJC || Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVC || Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVP || Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVPB)
            {
                string[] tTicketStr = Dt.inst.dCub.pp.Split('/');
                int tCurTicket = UtilG.Int(tTicketStr[0]);
                int tNeedTicket = 0;
                if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVC)
                {
                    tNeedTicket = UtilValueClass.GetPVPSys().power;
                }
                else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVP)
                {
                    tNeedTicket = UtilValueClass.GetPVPUser().power;
                }
                else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVPB)
                {
                    tNeedTicket = UtilValueClass.GetPVPRevenge().power;
                }
                if (tCurTicket < tNeedTicket)
                {
                    UWinTool.ShowTextPrompt(mTeamMain, "挑战券不足", 10, 0f);
                    return;
                }
            }
            //背包里有召唤道具且宠物不足时提示去召唤
            bool tHasSummonItem = false;
            // Checks item ids 20001 to 20008 and stops at the first one with a count of at least
            // 1.
            for (int i = 0; i < 8; i++)
            {
                int tItemId = 20001 + i;
                if (RDBag.GetBagItem(tItemId).count >= 1)
                {
                    tHasSummonItem = true;
                    break;
                }
            }
            UtilG.Log("tIsboolSum-======SendHttp====检测条件是否满足===========" + tHasSummonItem);
            // Compares the total pet count in Dt.inst.dPetTest, Material included, with maxFight.
            // Two pets and three slots trigger the prompt when a summon item exists.
            if (tHasSummonItem && Dt.inst.dPetTest.unitList.Count < maxFight)
            {
                tIsPrompt = true;
                UWinTool.ShowSubmitAlert(bgContainer, mFightPromptTxt, 20, delegate
                {
                    Cf.HOMEMENU_TYPE = Cf.BuildEnum.Summon;
                    mRt.RemoveWinPk();
                    mRt.RemoveWinTeam();
                    mRt.RemoveWinUnderCity();
                    mRt.RemoveWinShiLianTa();
                    mRt.RemoveWinSelectLevels();
                    mRt.RemoveWorldMap();
                    mRt.UpdateInitial(false);
                    mRt.UpdateWinSummon();
                    if (EHomeScene.instance != null)
                    {
                        EHomeScene.instance.ClickGuideHouse(Cf.BuildEnum.Summon, false, true, null);
                    }
                }, delegate
                {
                    _finish();
                }, 4, false, true);
            }
            if (!tIsPrompt)
            {
                _finish();
            }
        }

        /// <summary>
        /// Closes the windows that would stay behind the battle scene. PreDataFinish calls it
        /// inside the vsAn callback, just before loading.
        /// </summary>
        private void RemoveBeforeFight()
        {
            mRt.RemoveWorldMap();
            mRt.RemoveWinSelectLevels();
            mRt.RemoveWinUnderCity();
            mRt.RemoveInitial();
            mRt.RemoveWinPk();
        }

        /// <summary>
        /// Removes this window, then reopens level selection when neither the PK nor the under-city
        /// window is open and no trial tower is active. When neither window is open but a trial
        /// tower is, it clears the flags and returns to the trial tower window.
        /// </summary>
        private void BcakClick(GameObject _obj)
        {
            mRt.RemoveWinTeam();
            if (UI.instance.uMain.uWinPk == null && UI.instance.uMain.uWinUnderCity == null && !Cf.IS_SHILIANTA)
            {
                mRt.UpdateWinSelectLevels();
            }
            else if (UI.instance.uMain.uWinUnderCity == null && UI.instance.uMain.uWinPk == null)
            {
                Cf.IS_SHILIANTA = false;
                Cf.HOMEMENU_TYPE = Cf.BuildEnum.Undefined;
                mRt.RemoveWinPk();
                mRt.RemoveWinUnderCity();
                mRt.RemoveWinSelectLevels();
                mRt.RemoveWorldMap();
                mRt.UpdateInitial(false);
                mRt.UpdateWinShiLianTa();
            }
        }

        /// <summary>
        /// Plays the closing effect, then closes and removes the window and reopens the screen it
        /// came from, based on Dt.inst.mapOrCity: the trial tower window, level selection with the
        /// world map panel, or the under-city window. PVP modes reopen nothing here.
        /// </summary>
        public override void CloseWin(GameObject _go)
        {
            UtilUI.SetWinNewEffect3(bgContainer, delegate
            {
                base.CloseWin(_go);
                mRt.RemoveWinTeam();
                UtilG.Log("Cf.IS_SHILIANTA======================" + Cf.IS_SHILIANTA);
                if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.SLT)
                {
                    Cf.HOMEMENU_TYPE = Cf.BuildEnum.Undefined;
                    mRt.RemoveWinPk();
                    mRt.RemoveWinUnderCity();
                    mRt.RemoveWinSelectLevels();
                    mRt.RemoveWorldMap();
                    mRt.UpdateInitial(false);
                    mRt.UpdateWinShiLianTa();
                }
                else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.Map)
                {
                    mRt.UpdateWinSelectLevels();
                    if (mRt.uWorldMap != null)
                    {
                        mRt.uWorldMap.HidePanel(true);
                    }
                }
                else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.City)
                {
                    mRt.UpdateWinUnderCity();
                    if (mRt.uWorldMap != null)
                    {
                        mRt.uWorldMap.HidePanel(true);
                    }
                }
            });
        }

        /// <summary>
        /// A non-zero delta during a press marks it as a drag, so TimedLongPressed will not open
        /// the pet card.
        /// </summary>
        private void OnDragHandle(GameObject _go, Vector2 _delta)
        {
            if (_delta != Vector2.zero)
            {
                mLongClickDraged = true;
            }
        }

        /**长按查看宠物详情*/
        private void OnLongPressed(GameObject _go, bool _pressed)
        {
            object[] _params = (object[])RgView.GetListener(_go).parameter;
            mLongClickRDUnit = (RDUnit)_params[1];
            RgView tView = null;
            if (_params.Length > 3 && _params[3] is RgView)
            {
                tView = (RgView)_params[3];
            }
            mLongClickInvalid = false;
            mLongClickDraged = false;
            mLongClickDelta = 0f;
            if (_pressed)
            {
                if (tView != null)
                {
                    tView.SetColor(3435973887u);
                }
                UnRegisterUpdate(TimedLongPressed);
                RegisterUpdate(TimedLongPressed);
            }
            else
            {
                if (tView != null)
                {
                    tView.SetColor(uint.MaxValue);
                }
                UnRegisterUpdate(TimedLongPressed);
            }
        }

        /// <summary>
        /// Adds frame time until 0.4 s have passed, about 12 frames at 30 fps. Then it sets
        /// mLongClickInvalid, shows the pet card unless the press became a drag, clears the press
        /// state and unregisters itself.
        /// </summary>
        private void TimedLongPressed()
        {
            mLongClickDelta += Time.deltaTime;
            if (mLongClickDelta >= 0.4f && !mLongClickInvalid)
            {
                mLongClickInvalid = true;
                if (mLongClickRDUnit != null && !mLongClickDraged)
                {
                    ShowPet(mLongClickRDUnit);
                }
                mLongClickRDUnit = null;
                mLongClickDelta = 0f;
                UnRegisterUpdate(TimedLongPressed);
            }
        }

        /**刷新己方队员的近战/远程编号*/
        private void UpdateAllWeTeamFormation()
        {
            mWeNearUnitData.Clear();
            mWeFarUnitData.Clear();
            for (int i = 0, imax = fightlist.Count; i < imax; i++)
            {
                if (!string.IsNullOrEmpty(fightlist[i]))
                {
                    int idx = UtilG.Int(fightlist[i]);
                    RDUnit _unit = null;
                    if (teamlist.Count > idx)
                    {
                        _unit = teamlist[idx];
                    }
                    else
                    {
                        _unit = friendpetList[idx - teamlist.Count].unit;
                    }
                    if (_unit.castRange > 1)
                    {
                        if (!mWeFarUnitData.ContainsKey(_unit.id))
                        {
                            mWeFarUnitData.Add(_unit.id, _unit);
                        }
                    }
                    else if (!mWeNearUnitData.ContainsKey(_unit.id))
                    {
                        mWeNearUnitData.Add(_unit.id, _unit);
                    }
                }
            }
            if (mWeNearUnitData != null && mWeNearUnitData.Count != 0)
            {
                int tNearIdx = 1;
                foreach (KeyValuePair<int, RDUnit> item in mWeNearUnitData)
                {
                    RDUnit _unit = item.Value;
                    if (mWeUnitFormationData.ContainsKey(_unit.id))
                    {
                        object[] _params = mWeUnitFormationData[_unit.id];
                        RgLabel tIndexLabel = (RgLabel)_params[3];
                        tIndexLabel.Text = "近" + tNearIdx;
                        tNearIdx++;
                    }
                }
            }
            if (mWeFarUnitData != null && mWeFarUnitData.Count != 0)
            {
                int tFarIdx = 1;
                foreach (KeyValuePair<int, RDUnit> item in mWeFarUnitData)
                {
                    RDUnit _unit = item.Value;
                    if (mWeUnitFormationData.ContainsKey(_unit.id))
                    {
                        object[] _params = mWeUnitFormationData[_unit.id];
                        RgLabel tIndexLabel = (RgLabel)_params[3];
                        tIndexLabel.Text = "遠" + tFarIdx;
                        tFarIdx++;
                    }
                }
            }
        }

        /// <summary>
        /// Record for one head-row slot: the unit it shows and that slot's avatar container. The
        /// constructor is private, so instances come from Create.
        /// </summary>
        public class UnitShow
        {
            /**左上角显示头像的容器（随着上阵的队员而改变）*/
            private RgContainer mCont;
            public int index;

            public RDUnit rdUnit;

            private UnitShow()
            {

            }

            public RgContainer cont
            {
                get
                {
                    return mCont;
                }
                // Assigning destroys the previous container before storing the new one, so TeamAn
                // replaces a slot's visual just by assigning.
                set
                {
                    mCont = UtilG.Destory(mCont);
                    mCont = value;
                }
            }

            public static UnitShow Create(int _index)
            {
                UnitShow unitShow = new UnitShow();
                return unitShow;
            }
        }

        /**底部头像的数据*/
        public class UnitCtrl
        {
            private RgContainer mCont;
            public RDUnit rdUnit;
            public int index;
            public DCamp.CampEnum campEnum;
            public bool selected;

            private UnitCtrl()
            {

            }

            public RgContainer cont
            {
                get
                {
                    return mCont;
                }
                // As in UnitShow, assigning destroys the previous icon container first, so a
                // rebuilt icon replaces the old one instead of stacking on it.
                set
                {
                    mCont = UtilG.Destory(mCont);
                    mCont = value;
                }
            }

            public static UnitCtrl Create(RDUnit _rdUnit, int _idx)
            {
                UnitCtrl rt = new UnitCtrl();
                rt.rdUnit = _rdUnit;
                rt.index = _idx;
                return rt;
            }
        }

    }
}
