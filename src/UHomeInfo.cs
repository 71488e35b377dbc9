/*
 * Builds and refreshes the lobby overlay. It has a head panel with avatar, name, level and
 * experience, a column of four resource bars with countdowns, a grid of feature buttons on the
 * right and a column of task and unlock prompts on the left. Init stores the UMain root and calls
 * AddStatic, which creates the top-level containers off screen, fills them, then slides them in.
 * Values are read from Dt.inst.dCub strings, split on '/' or ',', parsed into cached counters, and
 * re-read by the public Update methods. Each left-column icon takes its row from
 * mLeftMenuContList.Count at creation, so the order of the Add calls fixes the layout. Prompt bars
 * opened from those icons fade out after about three and a half seconds and release their owning
 * field so they can be opened again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static mivitia.VeldeTor.MDele;
using UI = mivitia.VeldeTor.UI;

namespace mivitia.VeldeTor
{
    /// <summary>
    /// Derives from RgContainer, so RegisterDelay and UnRegisterTimedUpdate called without a
    /// receiver act on this object itself. Everything the class draws hangs under mHomeInfo, its
    /// single direct child container.
    /// </summary>
    public class UHomeInfo : RgContainer
    {
        /// <summary>
        /// Set only by Init. The click handlers open and close windows through it, so Init must
        /// have run before any button here can be used.
        /// </summary>
        public UMain mRt;                          //返回游戏总框架
        public RgContainer mHomeInfo;              //大厅相关的UI内容 
        /// <summary>
        /// Copied from dCub.t in ReceiveData and UpdateRightData and passed to UtilIcon.CountDown
        /// as the starting value. The class never decrements it itself.
        /// </summary>
        private int powerTime;                     //体力倒计时
        /// <summary>
        /// Copied from dCub.pt the same way as powerTime and handed to the PK countdown.
        /// </summary>
        private int pkTime;                      //PK倒计时

        /// <summary>
        /// Parsed from the second half of the '/'-separated dCub.p string. Both power values are 0
        /// until ReceiveData runs, so the bar first drawn by ResourceCont reads "0/0".
        /// </summary>
        private int powerMax;                      //体力上限
        /// <summary>
        /// The first half of dCub.p. For example "35/60" gives powerCur 35 and powerMax 60, and the
        /// label shows "35/60".
        /// </summary>
        private int powerCur;                      //体力当前值
        /// <summary>
        /// Second half of the '/'-separated dCub.pp string, parsed the same way as powerMax.
        /// </summary>
        private int pkMax;                      //PK上限
        /// <summary>
        /// First half of dCub.pp. It is shown as "cur/max" in mPkNum and passed to the PK
        /// countdown.
        /// </summary>
        private int pkCur;                      //PK当前值
        //左侧玩家信息，结构如下，后面如需添加控件请按照如下格式添加
        private RgContainer mHead;                 //头像框父节点
        //头像框字段s
        private RgContainer mResource;             //资源容器

        /// <summary>
        /// Anchored top-left. ShowEffect moves it between x -1000 (hidden) and 0. It holds
        /// mLeftIconMask, which carries every left-column icon.
        /// </summary>
        private RgContainer mLeftMenuCont;         //左侧菜单按钮
        //左 菜单按钮 控件s
        private RgContainer mRightMenuCont;        //右侧菜单按钮
        //右 菜单按钮 控件s

        private RgSprite lightIcon = null;        //头像昵称框 高亮
        //头像昵称框 控件s
        private RgLabel mCharName;                 //角色名
        /// <summary>
        /// Created in ReceiveData from dCub.l, using the numeric font with a black outline.
        /// </summary>
        private RgLabel mLevelNum;                 //角色等级
        /// <summary>
        /// Shows the experience ratio as a truncated whole percentage computed in ReceiveData.
        /// </summary>
        private RgLabel mExpNum;                   //经验值
        /// <summary>
        /// Horizontally filled sprite whose fill amount is the same current/max experience ratio
        /// that mExpNum prints.
        /// </summary>
        private RgSprite mExpBar;                  //经验进度条
        /// <summary>
        /// Rebuilt by ReceiveData and UpdateHead from the RDUnit found for dCub.img.
        /// </summary>
        private RgTexture mHeadIcon;               //角色头像
        //右侧各个按钮的字段s
        private RgLabel mGoldNum;                  //金币数量

        /// <summary>
        /// The last gold value this class displayed. UtilUI.NumScroll animates from this cached
        /// value to the new one, so it must be overwritten after every scroll. Otherwise the next
        /// animation starts from a stale number.
        /// </summary>
        private int goldNum = 0;

        private RgContainer mGoldCont;              //金币父节点
        private RgSprite mGoldIcon;               //金币图标

        /// <summary>
        /// Cached gem value, handled the same way as goldNum: it is the start point for the next
        /// NumScroll and is refreshed right after each scroll.
        /// </summary>
        private int gemNum = 0;        //宝石数量

        private RgContainer mGemCont;               //宝石父节点
        //右侧按钮控件s
        private RgLabel mGemNum;                   //宝石数量
        private RgSprite mGemIcon;                 //宝石图标

        //左侧按钮控件s
        private RgContainer mTimeCont;             //时间显示父节点

        //左侧按钮各种控件名字与其他控件s
        private RgLabel mPowerNum;                 //体力数量
        /// <summary>
        /// Right-pivot text that starts as "--:--". UtilIcon.CountDown receives it to display the
        /// power timer.
        /// </summary>
        private RgLabel mPowerTime;                //体力倒计时

        private RgLabel mPkNum;                    //PK次数
        /// <summary>
        /// Starts as "--:--" and is written by the PK countdown started in UpdateTime.
        /// </summary>
        private RgLabel mPkTime;                   //PK倒计时

        /// <summary>
        /// Created by UWinChat.CreateChat. ShowEffect and SetChatContPos move it only vertically.
        /// </summary>
        private RgContainer mChatCont;              //聊天内容
        private RgSprite mDisappear;  //隐藏图标
        private RgContainer mRunHorseCont;          //走马灯内容
        //定时器标识符
        private MCallback powerTimeCall;           //体力时间
        /// <summary>
        /// Same role as powerTimeCall, for the PK countdown.
        /// </summary>
        private MCallback pkTimeCall;           //PK时间

        /// <summary>
        /// Left-column task button built by AddTaskIcon. It is the parent of the type-1 prompt bar,
        /// and ShowTaskInfoBar type 1 refuses to draw when it is null.
        /// </summary>
        private RgContainer mTaskInfoParentCont;
        /// <summary>
        /// Non-null while a type-1 prompt bar is on screen. The task button's click returns early
        /// while it is set, and ClickTask uses it as an on/off toggle.
        /// </summary>
        private RgContainer mTaskInfoCont;
        /// <summary>
        /// Left-column unlock button built by AddOpenBuildTaskIcon. It is the parent for type-2
        /// prompt bars.
        /// </summary>
        private RgContainer mOpenBuildParentCont;
        /// <summary>
        /// The type-2 prompt bar. While it is non-null, the unlock button's click does nothing.
        /// </summary>
        private RgContainer mOpenBuildTaskIconCont;
        /// <summary>
        /// Left-column rune button built by AddRuneTaskPrompt. It is the parent for type-5 bars.
        /// </summary>
        private RgContainer mRuneTaskCont;
        /// <summary>
        /// The type-5 bar. The rune button shows a new one only while this is null.
        /// </summary>
        private RgContainer mRuneTaskIconCont;
        /// <summary>
        /// Left-column summon button built by AddSummonTaskPrompt. It is the parent for type-6
        /// bars.
        /// </summary>
        private RgContainer mSummonTaskCont;
        /// <summary>
        /// The type-6 bar. While it is non-null, the summon button's click does not show another.
        /// </summary>
        private RgContainer mSummonTaskBarCont;
        /// <summary>
        /// PvP entry button added by AddPvpPrompt once its unlock condition holds.
        /// </summary>
        private RgContainer mPvpPromptCont;
        /// <summary>
        /// Container under mLeftMenuCont at (-260, -10) that every left-column icon is parented to.
        /// UpdateLeftIconMask rebuilds it so the whole column can be redrawn in one call.
        /// </summary>
        private RgContainer mLeftIconMask;

        /// <summary>
        /// Filled once by AllResource in the order power, PK, gold, gem.
        /// </summary>
        private List<RgContainer> mResourceContList = new List<RgContainer>();
        /// <summary>
        /// Its Count is the next free row in the left column. Each new icon is placed at y = 160 +
        /// Count * -75 and then appended. For example, with two icons already placed, the next one
        /// lands at y 10.
        /// </summary>
        private List<RgContainer> mLeftMenuContList = new List<RgContainer>();
        /// <summary>
        /// Its Count drives both column and row of the next right-hand button in UpdateInfoBtn.
        /// </summary>
        private List<RgContainer> mRightMenuContList = new List<RgContainer>();
        private bool isFengce = true;

        /// <summary>
        /// Builds nothing. Init must be called before any other member, because the rest
        /// dereference mRt and the containers that AddStatic creates.
        /// </summary>
        public UHomeInfo() { }

        /// <summary>
        /// Entry point. It stores the UMain root first because AddStatic's click handlers and later
        /// calls use mRt.
        /// </summary>
        public void Init(UMain _uMain)
        {
            mRt = _uMain;
            AddStatic();
        }

        /// <summary>
        /// Builds the entire overlay in a fixed order: top-level containers, head panel, optional
        /// badge row, chat, resource click area, resource bars, buttons, data, left icons, then the
        /// slide-in.
        /// </summary>
        private void AddStatic()
        {
            // Root container at the origin that every other element hangs under.
            mHomeInfo = RgCreator.CreateContainer(this, "mHomeInfo", 0, 0);

            //头像框--左
            mHead = RgCreator.CreateContainer(mHomeInfo, "mHead", -360, 1000);
            // The head panel starts at y 1000, off screen. ShowEffect(true) tweens it to 260.
            mHead.RegulateAdapter(UIWidget.Pivot.TopLeft);

            //资源框--右
            mResource = RgCreator.CreateContainer(mHomeInfo, "mResource", +1000, 60);
            // The resource column is drawn at 80% scale and starts at x 1000. ShowEffect(true)
            // tweens it to 88.
            mResource.SetScale(0.8f);

            // Starts at x -1000, hidden to the left, until ShowEffect brings it to 0.
            mLeftMenuCont = RgCreator.CreateContainer(mHomeInfo, "mLeftMenuCont", -1000, 0);
            mLeftMenuCont.RegulateAdapter(UIWidget.Pivot.TopLeft);

            // Starts at x 1000. ShowEffect(true) tweens it to 0.
            mRightMenuCont = RgCreator.CreateContainer(mHomeInfo, "mRightMenuCont", +1000, 0);

            /********* 头像框 *********/
            RgTexture tHeadIconBg = RgCreator.CreateTexture(mHead, "internalNGUI/Textures/BaseBig/char_head_bg", "char_head_bg", 0, 0, 1);
            // Background for the experience bar. It uses the same (41, -34) position that
            // ReceiveData gives mExpBar, so the fill sits on top of it.
            RgSprite tExpBg = RgCreator.CreateSprite(mHead, "internalNGUI/Atlas/Base/Base", "exp_bg", 41, -34, -1);
            RgSprite tLevelIcon = RgCreator.CreateSprite(mHead, "internalNGUI/Atlas/Base/Base", "level_flag", -61, -42, 12);

            // A sliced 120x100 sprite over the avatar area acts as the click target that opens the
            // settings window through CharHeadClick.
            RgSprite tHeadNameBg = RgCreator.CreateSprite(mHead, "internalNGUI/Atlas/Base/Base", "bg_white", -60, 0, 20).SetStyle(UIBasicSprite.Type.Sliced).SetWH(120, 100).SetColor(1);
            UIEventListener tlis = tHeadNameBg.GetEventLis();
            tlis.onClick += CharHeadClick;

            // The badge row and its clickable strip are built only when dCub.idfa is not 1.
            // UpdateInfoBtn makes the same check to leave out three of its buttons.
            if (Dt.inst.dCub.idfa != 1)
            {
                //头像框左侧的图标VIP和月卡和赛季卡（理论上可以摆放多个图标）
                RgSprite tHeadNameBg1 = RgCreator.CreateSprite(mHead, "internalNGUI/Atlas/Base/Base", "bg_white", 105, 20, 20).SetStyle(UIBasicSprite.Type.Sliced).SetWH(200, 70).SetColor(1);
                // A 200x70 strip to the right of the avatar receives clicks for the badge row.
                UIEventListener tlis1 = tHeadNameBg1.GetEventLis();
                tlis1.onClick += delegate(GameObject _go)
                {
                    // Clicking the badge strip sends the "payratio" HTTP request through mRt, with
                    // 4 as its last argument.
                    RgNetwork.SendHttp(mRt, "payratio", string.Empty, 4);
                };
                // Running x offset so the badges sit side by side from x 32. Each badge adds half
                // its Width because it is drawn at half scale. For example, a month card of Width
                // 80 adds 40, so the next badge starts at x 72.
                float xnum = 0;
                // Each card badge is added only when dCub.GetTipShow returns true for its own
                // number.
                if (Dt.inst.dCub.GetTipShow(20))
                {
                    RgSprite tMonthCard = RgCreator.CreateSprite(mHead, "internalNGUI/Atlas/Base/Base", "month_icon", 32 + xnum, 32, 3); tMonthCard.SetScale(0.5f);
                    xnum += tMonthCard.Width * 0.5f;
                }
                if (Dt.inst.dCub.GetTipShow(21))
                {
                    RgSprite tSeasonCard = RgCreator.CreateSprite(mHead, "internalNGUI/Atlas/Base/Base", "season_icon", 32 + xnum, 32, 3); tSeasonCard.SetScale(0.5f);
                    xnum += tSeasonCard.Width * 0.5f;
                }
                // The VIP sprite name is built from the value, so v = 3 loads "vip_3" from the
                // Text atlas. A 5 px gap is added only when a card badge was already drawn before
                // it.
                if (Dt.inst.dCub.v >= 0)
                {
                    if (xnum != 0)
                    {
                        xnum += 5;
                    }
                    RgCreator.CreateSprite(mHead, "internalNGUI/Atlas/Text/Text", "vip_" + Dt.inst.dCub.v, 32 + xnum, 32, 3);
                }
            }

            /****** 聊天信息 ******/
            mChatCont = UWinChat.CreateChat(mHomeInfo, -58, 1000, 1, mRt);
            // Anchored top-left like the head panel. It starts at y 1000 and is moved into place
            // by ShowEffect or SetChatContPos.
            mChatCont.RegulateAdapter(UIWidget.Pivot.TopLeft);

            // A 154x170 sprite at alpha 0.01 laid over the resource column. It works as a nearly
            // invisible hit area for opening the shop.
            RgSprite tClickResource = RgCreator.CreateSprite(mResource, "internalNGUI/Atlas/Base/Base", "bg_white", 400, 230, 2).SetWH(154, 170).SetAlpha(0.01f);
            tlis = tClickResource.GetEventLis();
            tlis.onClick += delegate(GameObject _obj)
            {
                // The shop window is updated first so uWinShop exists when ChangeIndex(2) selects
                // its page. The initial view is removed afterwards.
                mRt.UpdateShop();
                mRt.uWinShop.ChangeIndex(2);
                mRt.RemoveInitial();
            };
            // AllResource must run before ReceiveData, because it creates mGoldNum, mGemNum,
            // mPowerNum and mPkNum, which ReceiveData writes into.
            AllResource();
            UpdateInfoBtn();
            // Fills the head panel and resource labels from dCub and schedules the first countdown
            // start.
            ReceiveData();
            // Builds the left column after the right buttons. Its icons take rows only from
            // mLeftMenuContList.
            UpdateLeftIconMask();
            // All containers were created at off-screen positions, so this tween is what brings
            // the overlay into view.
            ShowEffect(true);
        }
        //左侧图标容器
        public void UpdateLeftIconMask()
        {
            // Destroying the old mask removes every left icon with it, including the task, unlock,
            // PvP, rune and summon buttons.
            if (mLeftIconMask != null)
            {
                mLeftIconMask = UtilG.Destory<RgContainer>(mLeftIconMask);
            }
            // The left column is always rebuilt from a fresh mask at (-260, -10).
            mLeftIconMask = RgCreator.CreateContainer(mLeftMenuCont, "mLeftIconMask", -260, -10);
            // The list is cleared so row counting restarts at 0. Otherwise the rebuilt icons would
            // be placed below the positions of the destroyed ones.
            mLeftMenuContList.Clear();
            // Re-adds the mail icon and then every conditional prompt in order.
            UpdateLeftIcon();
        }
        //左侧图标
        private void UpdateLeftIcon()
        {
            // The loop runs only for i = 0, the mail button, which lands at y = 160 + 0 * -75 =
            // 160.
            for (int i = 0; i < 1; i++)
            {
                float tXBase = -145;
                float tYBase = 160;
                float tYSub = -75;
                string btnNamr = string.Empty;
                MCallback bFunc = null;
                int tip = 0;
                bool effect = true;
                switch (i)
                {
                    case 0:
                        // The corner badge count comes from dCub.GetTipNum(4). With effect false,
                        // no particle is added even when the count is positive.
                        tip = Dt.inst.dCub.GetTipNum(4);
                        btnNamr = "home_icon_email";
                        // Opening mail also removes the initial view and the UBg layer through
                        // mRt.
                        bFunc = delegate()
                        {
                            mRt.UpdateWinMail();
                            mRt.RemoveInitial();
                            mRt.RemoveUBg();
                        };
                        effect = false;
                        break;
                    default:
                        break;
                }
                // Passes the mask as parent and forwards the tip, effect and right flags to
                // MenuIconBtn, which draws the icon and badge.
                RgContainer tMenuIconBtn = MenuIconBtn(mLeftIconMask, btnNamr, bFunc, tXBase, tYBase + i * tYSub, 1, tip, effect, true);
                tMenuIconBtn.SetScale(0.8f);
                // Appending here claims row 0, so the conditional prompts below start at row 1.
                mLeftMenuContList.Add(tMenuIconBtn);
            }
            // The call order fixes the vertical order of the left prompts, because each reads
            // mLeftMenuContList.Count when placed: task, unlock, PvP, rune, summon. A method that
            // adds nothing leaves no gap.
            IsAddTaskIcon();
            IsAddOpenBuildTaskIcon(true);
            IsAddPvpPrompt();
            IsAddRuneTaskPrompt();
            IsAddSummonTaskPrompt();
        }
        //资源条
        private void AllResource()
        {
            // Bars are stacked 45 px apart from y 290: power at 290, PK at 245, gold at 200 and
            // gem at 155, all at x 400 and anchored top-right.
            float tXBase = 400;
            float tY = 290;
            float tYSub = -45;
            int count = 0;

            // Each ResourceCont call also assigns the matching label fields, so the order of these
            // calls has no effect on which label field is set.
            mResourceContList.Add(ResourceCont(Cf.ItemKindEnum.Power, mResource, tXBase, tY + count * tYSub, 1, UIWidget.Pivot.TopRight));
            count++;
            mResourceContList.Add(ResourceCont(Cf.ItemKindEnum.PVPPower, mResource, tXBase, tY + count * tYSub, 1, UIWidget.Pivot.TopRight));
            count++;
            mResourceContList.Add(ResourceCont(Cf.ItemKindEnum.Gold, mResource, tXBase, tY + count * tYSub, 1, UIWidget.Pivot.TopRight));

            count++;
            mResourceContList.Add(ResourceCont(Cf.ItemKindEnum.Gem, mResource, tXBase, tY + count * tYSub, 1, UIWidget.Pivot.TopRight));

            // Runs after the four bars exist, because mPowerNum and mPkNum are created inside
            // ResourceCont. UtilIcon.disappear decides whether the power and PK count labels are
            // active.
            if (UtilIcon.disappear)
            {
                mPowerNum.active = true;
                mPkNum.active = true;
                UtilIcon.disappear = true;
            }
            else
            {
                mPowerNum.active = false;
                mPkNum.active = false;
                UtilIcon.disappear = false;
            }
        }
        #region 加介面  宝石 体力 金币条s
        /// <summary>
        /// Builds one status bar: a container anchored by _align, the labels for the given kind,
        /// then a background and a half-scale icon. The switch also sets iconDepth, which is the id
        /// passed to UtilUI.GetPngByIdSmall for the icon. Kinds outside the four cases get the bar
        /// with id 0 and no labels.
        /// </summary>
        private RgContainer ResourceCont(Cf.ItemKindEnum _style, RgContainer _parent, float _x, float _y, int _depth = 0, UIWidget.Pivot _align = UIWidget.Pivot.Center)
        {
            RgContainer tCont = RgCreator.CreateContainer(_parent, "tResourceCont", _x, _y, _depth);
            tCont.RegulateAdapter(_align);
            int iconDepth = 0;

            switch (_style)
            {
                case Cf.ItemKindEnum.Power://体力
                    // The ids chosen here (2003, 2004, 2002, 2001) are the same values
                    // UpdateCollectTween passes for gem and gold, so bar icons and fly-in icons
                    // match.
                    iconDepth = 2003;
                    // Right-pivot count label at x 65, written as "cur/max" from the cached values
                    // at creation time.
                    mPowerNum = RgCreator.CreateText(tCont, "NGUI/Font/num", powerCur + "/" + powerMax, 65, 0, 22, 22, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
                    mPowerNum.SetOutline(Color.black, 1, 1);

                    // Timer label at x -90, left of the icon. It stays "--:--" until the countdown
                    // started by UpdateTime writes to it.
                    mPowerTime = RgCreator.CreateText(tCont, "NGUI/Font/num", "--:--", -90, 0, 22, 22, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
                    mPowerTime.SetColor(0xFFEF03FF);
                    mPowerTime.SetOutline(0x333333FF, 1, 1);
                    break;
                case Cf.ItemKindEnum.PVPPower://PK次数
                    iconDepth = 2004;
                    mPkNum = RgCreator.CreateText(tCont, "NGUI/Font/num", pkCur + "/" + pkMax, 65, 0, 22, 22, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
                    mPkNum.SetOutline(Color.black, 1, 1);

                    mPkTime = RgCreator.CreateText(tCont, "NGUI/Font/num", "--:--", -90, 0, 22, 22, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
                    mPkTime.SetColor(0xFFEF03FF);
                    mPkTime.SetOutline(0x333333FF, 1, 1);
                    break;
                case Cf.ItemKindEnum.Gold://铜币
                    iconDepth = 2002;
                    // The gold label is passed through UtilG.Destory before being recreated, so a
                    // second Gold bar replaces the label field rather than keeping the first one.
                    mGoldNum = UtilG.Destory<RgLabel>(mGoldNum);
                    mGoldNum = RgCreator.CreateText(tCont, "NGUI/Font/num", goldNum + Cf.EMPTY, 65, 0, 22, 22, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
                    mGoldNum.SetOutline(Color.black, 1, 1);
                    // A 98 px maximum width with NGUI's ShrinkContent overflow makes large numbers
                    // scale down to fit the bar instead of spilling past it.
                    mGoldNum.SetMaxWidth(98);
                    mGoldNum.Overflow = UILabel.Overflow.ShrinkContent;
                    break;
                case Cf.ItemKindEnum.Gem://水晶
                    iconDepth = 2001;
                    mGemNum = RgCreator.CreateText(tCont, "NGUI/Font/num", gemNum + Cf.EMPTY, 65, 0, 22, 22, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
                    mGemNum.SetOutline(Color.black, 1, 1);
                    // Same 98 px limit and shrink behaviour as the gold label.
                    mGemNum.SetMaxWidth(98);
                    mGemNum.Overflow = UILabel.Overflow.ShrinkContent;
                    break;
                default:
                    break;
            }

            // The background and icon are created after the labels, and each call passes its own
            // depth argument (1 and 2).
            RgSprite tStatusBg = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "status_bg", 0, 0, 1);
            // The icon is drawn at half scale at x -60.
            RgSprite tStatusIcon = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", UtilUI.GetPngByIdSmall(iconDepth), -60, 2, 2); tStatusIcon.SetScale(0.5f);

            return tCont;
        }

        #endregion
        #region 加图标按钮，邮件，排行

        //右侧第一列控件
        public void UpdateInfoBtn()
        {
            // Number of buttons per column in the right-hand grid.
            int maxInfoBtnCount = 5;
            // Eight candidate slots are tried in index order. A slot creates a button only if it
            // ends with a non-empty btnNamr, so the visible buttons pack together without gaps.
            for (int i = 0; i < 8; i++)
            {
                float tXBase = 380;
                float tYBase = 120;
                float tXSub = -90;
                float tYSub = -85;
                string btnNamr = string.Empty;
                MCallback bFunc = null;
                int tip = 0;
                bool effect = true;
                bool right = true;
                // When dCub.idfa is 1, slots 2, 3 and 5 are skipped outright, matching the check
                // that leaves out the head badge row.
                if (Dt.inst.dCub.idfa == 1)
                {
                    if (i == 2 || i == 3 || i == 5) continue; 
                }
                // The first comma-separated field of tips.tip25 must parse as an integer.
                // int.Parse throws on anything else, which would stop the rest of the buttons from
                // being built.
                string[] tStrArr = Dt.inst.dCub.tips.tip25.Split(',');
                if (int.Parse(tStrArr[0]) == 0 && i == 3) continue;//如果没有特价礼包则暂时不显示活动按钮
                switch (i)
                {
                    case 0:
                        tip = 0;
                        btnNamr = "home_btn_pay";
                        // Slot 0 has no condition and becomes the first grid cell whenever it is
                        // built.
                        bFunc = delegate() { ClickPay(null); };
                        break;
                    case 1:
                        tip = 0;
                        btnNamr = "home_btn_notice";
                        bFunc = delegate() 
                        {
                            mRt.UpdateWinActivityNotice();
                        };
                        break;
                    case 2:
                        // The badge count is GetTipNum(17). The button always appears unless the
                        // idfa check skipped the slot.
                        tip = Dt.inst.dCub.GetTipNum(17);
                        right = false;
                        btnNamr = "home_btn_fuli";
                        bFunc = delegate()
                        {
                            UWinActivity.ActKind = UWinActivity.Kind.Signin;
                            mRt.UpdateWinActivity();
                            mRt.RemoveInitial();
                            mRt.RemoveUBg();
                        };
                        right = false;
                        effect = false;
                        break;
                    case 3:
                        // The badge shows the sum of three tip counts. The button itself exists
                        // only when tip25's first field is non-zero (checked above).
                        tip = Dt.inst.dCub.GetTipNum(15) + Dt.inst.dCub.GetTipNum(16) + Dt.inst.dCub.GetTipNum(24); ;
                        btnNamr = "home_icon_event";
                        bFunc = delegate()
                        {
                            // The tip strings are re-split at click time, so the request follows
                            // the current values rather than those seen when the button was built.
                            string[] tStrArr1 = Dt.inst.dCub.tips.tip15.Split(',');
                            string[] tStrArr2 = Dt.inst.dCub.tips.tip16.Split(',');
                            string[] tStrArr3 = Dt.inst.dCub.tips.tip25.Split(',');
                            // "saleact" is sent when tip15 or tip16 has a non-zero first field.
                            // "dailypay" is sent only when neither does and tip25 does. If none is
                            // non-zero, the click sends nothing.
                            if (int.Parse(tStrArr1[0]) != 0 || int.Parse(tStrArr2[0]) != 0)
                            {
                                RgNetwork.SendHttp(mRt, "saleact", string.Empty);//请求节日活动大礼包数据
                            }
                            else if (int.Parse(tStrArr3[0]) != 0)
                            {
                                RgNetwork.SendHttp(mRt, "dailypay", string.Empty);//请求每日特价大礼包数据
                            }
                        };
                        right = false;
                        effect = false;
                        break;
                    case 4:
                        // The tip count is read even when the button is hidden. When GetTipShow(7)
                        // is false, btnNamr stays empty and no button is made.
                        tip = Dt.inst.dCub.GetTipNum(7);
                        if (Dt.inst.dCub.GetTipShow(7))
                        {
                            btnNamr = "home_btn_zhaocaimao";
                            bFunc = delegate()
                            {
                                mRt.UpdateWinZhaocaimao();
                                mRt.RemoveInitial();
                                mRt.RemoveUBg();
                            };
                        }
                        right = false;
                        effect = false;
                        break;
                    case 5:
                        // Same pattern: the button appears only when GetTipShow(12) is true. This
                        // slot keeps right = true.
                        tip = Dt.inst.dCub.GetTipNum(12);
                        if (Dt.inst.dCub.GetTipShow(12))
                        {
                            btnNamr = "home_btn_firstpay";
                            bFunc = delegate()
                            {
                                UWinActivity.ActKind = UWinActivity.Kind.AwardFirstCharge;
                                mRt.UpdateWinActivity();
                                mRt.RemoveInitial();
                            };
                        }
                        effect = false;
                        break;
                    case 6:
                        tip = Dt.inst.dCub.GetTipNum(19);
                        // Here right and effect are changed only inside the visible branch. When
                        // the button is hidden, those values are never used.
                        if (Dt.inst.dCub.GetTipShow(19))
                        {
                            btnNamr = "home_btn_online";
                            bFunc = delegate()
                            {
                                mRt.UpdateWinOnlineAward();
                                mRt.RemoveInitial();
                                mRt.RemoveUBg();
                            };
                            right = false;
                            effect = false;
                        }
                        break;
                    case 7:
                        // Shown only when GetTipShow(18) is true, with the badge count from
                        // GetTipNum(18).
                        tip = Dt.inst.dCub.GetTipNum(18);
                        if (Dt.inst.dCub.GetTipShow(18))
                        {
                            btnNamr = "home_btn_award";
                            bFunc = delegate()
                            {
                                mRt.UpdateWinServerAward();
                                mRt.RemoveInitial();
                                mRt.RemoveUBg();
                            };
                        }
                        right = false;
                        effect = false;
                        break;
                    default:
                        break;
                }
                // An empty name means this slot takes no grid cell, so later buttons move up into
                // its place.
                if (!string.IsNullOrEmpty(btnNamr))
                {
                    // Column is Count / 5 and row is Count % 5, giving x = 380 + column * -90 and
                    // y = 120 + row * -85. For example, the sixth button (Count 5) goes to column
                    // 1, row 0, at (290, 120).
                    RgContainer tMenuIconBtn = MenuIconBtn(mRightMenuCont, btnNamr, bFunc, tXBase + (mRightMenuContList.Count / maxInfoBtnCount) * tXSub, tYBase + ((mRightMenuContList.Count % maxInfoBtnCount)) * tYSub, 1, tip, effect, right);
                    tMenuIconBtn.SetScale(0.8f);
                    // Each button is anchored top-right, and the scale is applied before the
                    // button is added to the list.
                    tMenuIconBtn.RegulateAdapter(UIWidget.Pivot.TopRight);
                    mRightMenuContList.Add(tMenuIconBtn);
                }
            }
            // Once a second column exists, every button moves 30 px right. With six buttons,
            // column 0 ends at x 410 and column 1 at x 320.
            if (mRightMenuContList.Count > maxInfoBtnCount)
            {
                for (int i = mRightMenuContList.Count, j = 0; j < i; j++)
                {
                    mRightMenuContList[j].X += 30;
                }
            }
        }

        /// <summary>
        /// 构造图标按钮
        /// </summary>
        /// <param name="_parent"></param>
        /// <param name="_btnName"></param>
        /// <param name="_func"></param>
        /// <param name="_x"></param>
        /// <param name="_y"></param>
        /// <param name="_depth"></param>
        /// <param name="tip"></param>
        /// <param name="_effect">是否做图标的动画特效</param>
        /// <returns></returns>
        private RgContainer MenuIconBtn(RgContainer _parent, string _btnName, MCallback _func, float _x, float _y, int _depth = 0, int tip = 0, bool _effect = true, bool _right = true)
        {
            // Builds a left- or right-column icon: a container at the given spot, the atlas sprite
            // named _btnName as the click target, an optional particle and a corner count.
            RgContainer tMenuIconBtn = RgCreator.CreateContainer(_parent, "mMenuIconCont", _x, _y, _depth);
            RgSprite tbtn = RgCreator.CreateSprite(tMenuIconBtn, "internalNGUI/Atlas/Base/Base", _btnName, 0, 0, 3);
            UIEventListener tbtnlis = tbtn.GetEventLis(true, true);
            // The handler null-checks _func, so a button built with a null callback ignores clicks
            // instead of throwing.
            tbtnlis.onClick += delegate(GameObject _obj)
            {
                if (_func != null) { _func(); }
            };
            // The particle is added only when _effect is true and tip is positive. The corner
            // count is drawn in both branches with the same arguments.
            if (_effect)
            {
                if (tip > 0)
                {
                    // The particle is parented to the button's transform, scaled to 450, turned
                    // 180 degrees about y, and moved to the Layer_UI layer together with its
                    // children.
                    GameObject tEffect = Util3D.PlayParticleEffectRg(tMenuIconBtn.tf, "Effect/Rg/Prefab/Icon_effects/Icon_effects", new Vector3(0, 0, 0), -1, -1, true);
                    tEffect.transform.localScale = new Vector3(450, 450, 450);
                    tEffect.transform.localEulerAngles = new Vector3(0, 180f, 0);
                    UtilG.SetTreeLayer(tEffect.transform, "Layer_UI");
                }
                //数量提示
                UtilUI.CornerInfo(tMenuIconBtn, tip, _right, 2, 0, 0, 0);
            }
            else
            {
                // Without the effect, the badge is still drawn, so the count stays visible on
                // buttons that pass effect false.
                UtilUI.CornerInfo(tMenuIconBtn, tip, _right, 2, 0, 0, 0);
            }
            return tMenuIconBtn;
        }
        #endregion
        //显示或隐藏大厅各部分，带动画
        public void ShowEffect(bool _show)
        {
            // Target positions for shown and hidden states. For example, show puts the resources
            // at x 88, the head at y 260 and chat at y 220. Hide sends them to ±1000.
            float tXResource = _show ? 88 : 1000;
            float tXRightMenu = _show ? 0 : 1000;
            float tXLeftMenu = _show ? 0 : -1000;
            float tHChat = _show ? 220 : 1000;
            float tHHead = _show ? 260 : 1000;
            // Showing tweens every part over 0.5 s. Hiding sets positions directly, so the overlay
            // disappears at once with no animation.
            if (_show)
            {
                UtilUI.ContHorizontalTweenEffect(mResource, tXResource, 0.5f);
                UtilUI.ContHorizontalTweenEffect(mRightMenuCont, tXRightMenu, 0.5f);
                // The left menu tween passes two extra arguments (null and true) that the other
                // four calls leave at their defaults.
                UtilUI.ContHorizontalTweenEffect(mLeftMenuCont, tXLeftMenu, 0.5f, null, true);
                UtilUI.ContVerticalTweenEffect(mChatCont, tHChat, 0.5f);
                UtilUI.ContVerticalTweenEffect(mHead, tHHead, 0.5f);
            }
            else
            {
                mResource.X = tXResource;
                mRightMenuCont.X= tXRightMenu;
                mLeftMenuCont.X = tXLeftMenu;
                mChatCont.Y = tHChat;
                mHead.Y = tHHead;
            }
        }
        //聊天公告设置位置
        public void SetChatContPos()
        {
            // Chat is tweened to y 220 when uRunHorse.mCont exists and to y 290 when it does not.
            // The 220 value matches the one ShowEffect(true) uses.
            if (mRt.uRunHorse.mCont != null)
            {
                UtilUI.ContVerticalTweenEffect(mChatCont, 220, .5f);
            }
            else
            {
                UtilUI.ContVerticalTweenEffect(mChatCont, 290, .5f);
            }
        }
        //图标依次下落动画
        private void LoopDown(List<RgContainer> _list, int index, float _startY, float _offsetY, float _duration)
        {
            //顺序
            float tbase = _startY + index * _offsetY;
            UtilUI.ContDownShowEffect(_list[index], tbase, _duration, 600, -35);
            index++;
            if (index < _list.Count)
            {
                LoopDown(_list, index, _startY, _offsetY, _duration + 0.05f);
            }
        }
        /// <summary>
        /// Opens the pay window in this order: remove the initial view, update UBg, then
        /// UpdateWinFirstPay. Slot 0 of the right grid calls it with a null argument.
        /// </summary>
        private void ClickPay(GameObject _obj)
        {
            UtilG.Log("打开了  充值返利");
            mRt.RemoveInitial();
            mRt.UpdateUBg();
            mRt.UpdateWinFirstPay();

        }
        /// <summary>
        /// Handles a click on the task entry. If a type-1 bar is showing, the click closes it.
        /// Otherwise the click either shows a bar or, during a guide, starts the guide step for the
        /// current stage.
        /// </summary>
        public void ClickTask(GameObject _obj)
        {
            // dCub.taskguide is read as "stage,checkpoint". For example, "3,7" gives dupIndex 3
            // and chkIdx 7. A value with no comma makes tStrArr[1] throw.
            string tTaskGuide = Dt.inst.dCub.taskguide;
            string[] tStrArr = tTaskGuide.Split(',');
            int dupIndex = UtilG.Int(tStrArr[0]);
            int chkIdx = UtilG.Int(tStrArr[1]);
            // A bar already on screen is only removed, so clicking twice toggles it.
            if (mTaskInfoCont != null)
            {
                mTaskInfoCont = UtilG.Destory<RgContainer>(mTaskInfoCont);
            }
            else if( chkIdx >= 7 )
            {
                // From stage 8 onward with the checkpoint reached, the click only shows the
                // stage's bar and sends no request.
                if( dupIndex >= 8 )
                {
                    ShowTaskInfoBar(dupIndex);
                    return;
                }
                // The "action" request with key h5 is sent before any guide decision, whether or
                // not Cf.IS_GUIDE is set.
                RgNetwork.SendHttp(mRt, "action", "&key=h5");
                if( Cf.IS_GUIDE )
                {
                    // Stages 1 to 7 each map to one guide step. If that step is still pending, it
                    // becomes the current step at index 1 and the guide refreshes. Otherwise the
                    // bar for the next stage is shown, so "2,7" with its step done shows the bar
                    // for 3.
                    switch (dupIndex)
                    {
                        case 1:
                            if( Cf.IsHaveGuide( Cf.GuideStep.Step_sixteen ) )
                            {
                                Cf.GUIDE_STEP = Cf.GuideStep.Step_sixteen;
                                Cf.GUIDE_STEP_IDX = 1;
                                UI.instance.uMain.UpdateGuide();
                            }
                            else
                            {
                                dupIndex = dupIndex + 1;
                                chkIdx = 1;
                                ShowTaskInfoBar(dupIndex);
                            }
                            break;
                        case 2:
                            if( Cf.IsHaveGuide( Cf.GuideStep.Step_twenty_seven ) )
                            {
                                Cf.GUIDE_STEP = Cf.GuideStep.Step_twenty_seven;
                                Cf.GUIDE_STEP_IDX = 1;
                                UI.instance.uMain.UpdateGuide();
                            }
                            else
                            {
                                dupIndex = dupIndex + 1;
                                chkIdx = 1;
                                ShowTaskInfoBar(dupIndex);
                            }
                            break;
                        case 3:
                            if( Cf.IsHaveGuide( Cf.GuideStep.Step_thirty_one ) )
                            {
                                Cf.GUIDE_STEP = Cf.GuideStep.Step_thirty_one;
                                Cf.GUIDE_STEP_IDX = 1;
                                UI.instance.uMain.UpdateGuide();
                            }
                            else
                            {
                                dupIndex = dupIndex + 1;
                                chkIdx = 1;
                                ShowTaskInfoBar(dupIndex);
                            }
                            break;
                        case 4:
                            if( Cf.IsHaveGuide( Cf.GuideStep.Step_thirty_five ) )
                            {
                                Cf.GUIDE_STEP = Cf.GuideStep.Step_thirty_five;
                                Cf.GUIDE_STEP_IDX = 1;
                                UI.instance.uMain.UpdateGuide();
                            }
                            else
                            {
                                dupIndex = dupIndex + 1;
                                chkIdx = 1;
                                ShowTaskInfoBar(dupIndex);
                            }
                            break;
                        case 5:
                            if( Cf.IsHaveGuide( Cf.GuideStep.Step_thirty_nine ) )
                            {
                                Cf.GUIDE_STEP = Cf.GuideStep.Step_thirty_nine;
                                Cf.GUIDE_STEP_IDX = 1;
                                UI.instance.uMain.UpdateGuide();
                            }
                            else
                            {
                                dupIndex = dupIndex + 1;
                                chkIdx = 1;
                                ShowTaskInfoBar(dupIndex);
                            }
                            break;
                        case 6:
                            if( Cf.IsHaveGuide( Cf.GuideStep.Step_forty_three ) )
                            {
                                Cf.GUIDE_STEP = Cf.GuideStep.Step_forty_three;
                                Cf.GUIDE_STEP_IDX = 1;
                                UI.instance.uMain.UpdateGuide();
                            }
                            else
                            {
                                dupIndex = dupIndex + 1;
                                chkIdx = 1;
                                ShowTaskInfoBar(dupIndex);
                            }
                            break;
                        case 7:
                            if( Cf.IsHaveGuide( Cf.GuideStep.Step_forty_seven ) )
                            {
                                Cf.GUIDE_STEP = Cf.GuideStep.Step_forty_seven;
                                Cf.GUIDE_STEP_IDX = 1;
                                UI.instance.uMain.UpdateGuide();
                            }
                            else
                            {
                                dupIndex = dupIndex + 1;
                                chkIdx = 1;
                                ShowTaskInfoBar(dupIndex);
                            }
                            break;
                    }
                }
            }
            else
            {
                // When the checkpoint is below 7, the current stage's bar is shown directly.
                ShowTaskInfoBar(dupIndex);
            }
        }
        #region 角色头像部分
        #endregion
        #region 右侧资源de数据
        //资源条
        public void ReceiveData()
        {
            // dCub.e holds experience as "cur/max". For example, "450/1000" gives a fill of 0.45
            // and a label of "45%". The int cast truncates, so "999/1000" shows "99%".
            string[] tStrArr = Dt.inst.dCub.e.Split('/');
            string[] powerArr = Dt.inst.dCub.p.Split('/');
            // int.Parse throws if dCub.p is not two integers separated by '/', and the same holds
            // for dCub.pp below.
            powerCur = int.Parse(powerArr[0]);
            powerMax = int.Parse(powerArr[1]);
            string[] powerArr1 = Dt.inst.dCub.pp.Split('/');
            pkCur = int.Parse(powerArr1[0]);
            pkMax = int.Parse(powerArr1[1]);
            RDUnit tRDUnit = RDUnit.GetBaseByKindId(Dt.inst.dCub.img);
            KeyValuePair<string, string> tHeadInfo = UtilItem.GetUIHeadInfo(tRDUnit);
            // The old avatar texture is released and rebuilt. The pair from UtilItem.GetUIHeadInfo
            // supplies the texture path (Value) and the name (Key).
            mHeadIcon = UtilG.Destory<RgTexture>(mHeadIcon);
            mHeadIcon = RgCreator.CreateTexture(mHead, tHeadInfo.Value, tHeadInfo.Key, -47, -55, 2, UIWidget.Pivot.Bottom);

            // Name, level, percentage and fill bar are created fresh on each call, all parented to
            // mHead.
            mCharName = RgCreator.CreateText(mHead, Dt.inst.dCub.n, 8, -1, 22, 23, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
            mCharName.SetColor(0xFFEF03FF);
            mLevelNum = RgCreator.CreateText(mHead, "NGUI/Font/num", Dt.inst.dCub.l + Cf.EMPTY, -38, -42.1f, 22, 25, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
            mLevelNum.SetOutline(Color.black, 1, 1);
            mExpNum = RgCreator.CreateText(mHead, "NGUI/Font/num", (int)(float.Parse(tStrArr[0]) / float.Parse(tStrArr[1]) * 100) + Cf.EMPTY + "%", 39, -33.5f, 22, 18, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
            mExpNum.SetOutline(Color.black, 1, 1);
            mExpBar = RgCreator.CreateSprite(mHead, "internalNGUI/Atlas/Base/Base", "exp_bar", 41, -34, 0).SetFillAmount(0, UIBasicSprite.FillDirection.Horizontal, 0, float.Parse(tStrArr[0]) / float.Parse(tStrArr[1]));

            // Caches are set before the labels so the next NumScroll in UpdateRightData starts
            // from these values.
            goldNum = Dt.inst.dCub.s;
            gemNum = Dt.inst.dCub.g;
            powerTime = Dt.inst.dCub.t;
            pkTime = Dt.inst.dCub.pt;
            // The first load writes the numbers straight into the labels, without the scroll
            // animation that later refreshes use.
            mGoldNum.Text = Dt.inst.dCub.s + Cf.EMPTY;
            mGemNum.Text = Dt.inst.dCub.g + Cf.EMPTY;
            mPowerNum.Text = powerCur + "/" + powerMax;
            mPkNum.Text = pkCur + "/" + pkMax;
            // The countdowns start one second later through RegisterDelay on this container, not
            // during this call.
            RegisterDelay(delegate() { UpdateTime(); }, 1);
        }
        /// <summary>
        /// 军团名修改后所需函数
        /// </summary>
        public void UpdateName()
        {
            // Only rewrites the name label's text, so ReceiveData must have created mCharName
            // first.
            mCharName.Text = Dt.inst.dCub.n;
        }
        //属性变动 
        private void UpdateTime()
        {
            //体力倒计时
            if (powerTimeCall != null)
            {
                // Any earlier timed update is removed from mResource before a new one is
                // registered, so only one power countdown runs at a time.
                mResource.UnRegisterTimedUpdate(powerTimeCall);
            }
            // CountDown gets the start time, a numeric argument (5 here, 30 for PK), current and
            // max values, and both labels. It returns the handle kept for the next refresh.
            powerTimeCall = UtilIcon.CountDown(mResource, powerTime, 5, powerCur, powerMax, mPowerTime, mPowerNum, Cf.ItemKindEnum.Power);
            if (pkTimeCall != null)
            {
                mResource.UnRegisterTimedUpdate(pkTimeCall);
            }
            pkTimeCall = UtilIcon.CountDown(mResource, pkTime, 30, pkCur, pkMax, mPkTime, mPkNum, Cf.ItemKindEnum.PVPPower);
        }
        //换装备的时候换玩家头像
        public void UpdateHead()
        {
            // Rebuilds only the avatar in the same way as ReceiveData, but with depth 10 instead
            // of 2. Name, level and experience are left alone.
            RDUnit tRDUnit = RDUnit.GetBaseByKindId(Dt.inst.dCub.img);
            KeyValuePair<string, string> tHeadInfo = UtilItem.GetUIHeadInfo(tRDUnit);
            mHeadIcon = UtilG.Destory<RgTexture>(mHeadIcon);
            mHeadIcon = RgCreator.CreateTexture(mHead, tHeadInfo.Value, tHeadInfo.Key, -47, -55, 10, UIWidget.Pivot.Bottom);
        }
        /// <summary>
        /// 右侧资源刷新函数
        /// </summary>
        public void UpdateRightData()
        {
            // Each scroll runs from the cached value to the current dCub value, and the cache is
            // updated afterwards. For example, goldNum 100 with dCub.s 250 animates 100 to 250,
            // then goldNum becomes 250.
            UtilUI.NumScroll(mGoldNum, goldNum, Dt.inst.dCub.s, Cf.ItemKindEnum.Gold);
            UtilUI.NumScroll(mGemNum, gemNum, Dt.inst.dCub.g, Cf.ItemKindEnum.Gem);
            string[] powerArr = Dt.inst.dCub.p.Split('/');
            powerCur = int.Parse(powerArr[0]);
            powerMax = int.Parse(powerArr[1]);
            string[] powerArr1 = Dt.inst.dCub.pp.Split('/');
            pkCur = int.Parse(powerArr1[0]);
            pkMax = int.Parse(powerArr1[1]);
            // Power and PK counts are set directly with no animation, then the countdowns restart
            // from the freshly cached times.
            mPowerNum.Text = powerCur + "/" + powerMax;
            mPkNum.Text = pkCur + "/" + pkMax;
            goldNum = Dt.inst.dCub.s;
            gemNum = Dt.inst.dCub.g;
            powerTime = Dt.inst.dCub.t;
            pkTime = Dt.inst.dCub.pt;
            UpdateTime();
        }
        #endregion

        #region 头像昵称框 的相关逻辑
        private void IconPress(GameObject _obj, bool _pressed)
        {
            RgContainer tCont = (RgContainer)RgView.GetListener(_obj).parameter;
            if (!_pressed)
            {
                lightIcon = UtilG.Destory<RgSprite>(lightIcon);
            }
            else
            {
                lightIcon = UtilG.Destory<RgSprite>(lightIcon);
                lightIcon = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "icon_bg_2", 0, 0, 2);
            }
        }
        /// <summary>
        /// 大厅图标背景发光
        /// </summary>
        /// <param name="_obj"></param>
        private void IconClick(GameObject _obj)
        {
            RgContainer tCont = (RgContainer)RgView.GetListener(_obj).parameter;
            lightIcon = UtilG.Destory<RgSprite>(lightIcon);
            lightIcon = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "icon_bg_2", 0, 0, 2);
        }
        //打开玩家昵称详情界面
        private void CharHeadClick(GameObject _obj)
        {
            // Opens the settings window. It is reached through the head panel's click sprite.
            mRt.UpdateWinSetting();
        }
        #endregion

        #region 开启部分
        #region 替换资源--水晶，银币
        /// <summary>
        /// Writes the current gem and gold values straight into the labels. The caches are left as
        /// they are, so a later NumScroll still animates from the older cached numbers.
        /// </summary>
        public void UpdateGoldAndGem()
        {
            mGemNum.Text = Dt.inst.dCub.g + Cf.EMPTY;
            mGoldNum.Text = Dt.inst.dCub.s + Cf.EMPTY;
        }
        //开启资源条数字滚动效果
        //需传入样式和世界坐标
        public void UpdateCollectTween(Cf.ItemKindEnum _kind, Vector3 _worldPos, int _addNum = 0)
        {
            // Only Gem and Gold show a popup. Other kinds return without effect. Each case passes
            // the same icon id its resource bar uses, so the popup icon matches the bar.
            switch (_kind)
            {
                case Cf.ItemKindEnum.Gem:
                    ShowAddDropTwo(mHomeInfo, mGemNum, _worldPos, UtilUI.GetPngByIdSmall(2001), _addNum, Cf.ItemKindEnum.Gem);
                    break;
                case Cf.ItemKindEnum.Gold:
                    ShowAddDropTwo(mHomeInfo, mGoldNum, _worldPos, UtilUI.GetPngByIdSmall(2002), _addNum, Cf.ItemKindEnum.Gold);
                    break;
                default:
                    break;
            }
            
        }
        //抖动弹出金币水晶
        public void ShowAddDropTwo(RgContainer _parent, RgLabel _numLabel,
            Vector3 _worldPos, string dropIconName, int addNum, Cf.ItemKindEnum type = Cf.ItemKindEnum.Gem)
        {
            // The sound is chosen by type. Kinds other than Gem and Gold play nothing but still
            // get the popup.
            if (type == Cf.ItemKindEnum.Gem)
            {
                Sound.instance.Play("internalSound/Effect/main_shuijing_collect");
            }
            else if (type == Cf.ItemKindEnum.Gold)
            {
                Sound.instance.Play("internalSound/Effect/main_golden_collect");
            }
            Vector2 tPos = new Vector2();
            Vector2 tTargetPos = new Vector2();
            // When Cf.IS_GET_GEM_OR_GOLD_CLICK_MENU is set, the popup starts at a fixed (-100,
            // -200) in _parent. Otherwise _worldPos is projected by the scene camera to screen
            // space and converted by NGUIMath.ScreenToPixels into _parent's local coordinates.
            if (Cf.IS_GET_GEM_OR_GOLD_CLICK_MENU)
            {
                tTargetPos = new Vector2(-100, -200);
            }
            else
            {
                tPos = Cam.instance.cameraScene.WorldToScreenPoint(_worldPos);
                tTargetPos = NGUIMath.ScreenToPixels(tPos, _parent.tf);
            }
            
            // The popup container holds the drop icon at x -20 and a "+n" style number label to
            // its right, built from addNum.
            RgContainer tShowCont = RgCreator.CreateContainer(_parent, "tShowCont", tTargetPos.x, tTargetPos.y, 0);
            RgSprite tIcon = RgCreator.CreateSprite(tShowCont, "internalNGUI/Atlas/Base/Base", dropIconName, -20, 3);
            tIcon.SetScale(1);
            RgLabel tLabel = RgCreator.CreateText(tShowCont, "NGUI/Font/num", addNum + Cf.EMPTY, 22, 0, 22, 44, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
            tLabel.SetOutline(Color.black, 2, 2);
            // One-second position tween, set to play once. Its onFinished callback drives the
            // cleanup and the label update.
            TweenPosition tween = tShowCont.SetTweenPos(0, 100, 1, UITweener.Style.Once);

            // One second in, the popup starts a 0.5 s fade to alpha 0.
            tShowCont.RegisterDelay(delegate()
            {
                tShowCont.SetTweenTowardAlpha(0, 0.5f, UITweener.Style.Once);
            }, 1f);
            // Added as a one-shot NGUI EventDelegate. When the tween ends, the popup is destroyed,
            // the matching bar label scrolls from the cached value to the current one, and the
            // cache is updated.
            EventDelegate.Add(tween.onFinished, delegate()
            {
                tShowCont = UtilG.Destory<RgContainer>(tShowCont);
                if (_numLabel != null)
                {
                    if (type == Cf.ItemKindEnum.Gem)
                    {
                        UtilUI.NumScroll(_numLabel, gemNum, Dt.inst.dCub.g, Cf.ItemKindEnum.Gem);
                        gemNum = Dt.inst.dCub.g;
                    }
                    else if (type == Cf.ItemKindEnum.Gold)
                    {
                        UtilUI.NumScroll(_numLabel, goldNum, Dt.inst.dCub.s, Cf.ItemKindEnum.Gold);
                        goldNum = Dt.inst.dCub.s;
                    }
                }
            }, true);
        }
        //抖动弹出金币水晶
        public void ShowAddDrop(RgContainer _parent, RgContainer _cont, RgSprite _toSprite, RgLabel _numLabel,
            Vector3 _worldPos, string dropIconName, int addNum, Cf.ItemKindEnum type = Cf.ItemKindEnum.Gem)
        {
            // Same screen projection as ShowAddDropTwo's else-branch. Here a 32x32 icon flies from
            // that point to _cont's position plus 30 px in x.
            Vector2 tPos = Cam.instance.cameraScene.WorldToScreenPoint(_worldPos);
            Vector2 tTargetPos = NGUIMath.ScreenToPixels(tPos, _parent.tf);

            RgSprite dropIcon = RgCreator.CreateSprite(_parent, "internalNGUI/Atlas/Base/Base",
                dropIconName, tTargetPos.x, tTargetPos.y, 0);
            dropIcon.SetWH(32, 32);

            // Half-second move to the target with EaseIn, so the icon speeds up as it approaches
            // the bar.
            TweenPosition tween = dropIcon.SetTweenTowardPos(_cont.X + 30, _cont.Y, 0.5f, UITweener.Style.Once);
            RgView.SetTweenMethod(tween, UITweener.Method.EaseIn);
            EventDelegate.Add(tween.onFinished, delegate()
            {
                // On arrival the icon is removed, _toSprite pulses to 1.4x, the label text jumps
                // straight to the current value and then pulses to 1.8x. goldNum and gemNum are
                // not touched here.
                dropIcon = UtilG.Destory<RgSprite>(dropIcon);
                UtilUI.ScalePingPangOnce(_toSprite, 1.4f, 0.1f, 0.2f);
                if (type == Cf.ItemKindEnum.Gem)
                {
                    _numLabel.Text = Dt.inst.dCub.g + Cf.EMPTY;
                }
                else if (type == Cf.ItemKindEnum.Gold)
                {
                    _numLabel.Text = Dt.inst.dCub.s + Cf.EMPTY;
                }
                UtilUI.ScalePingPangOnce(_numLabel, 1.8f, 0.1f, 0.2f);
            }, true);
        }
        #endregion
        #endregion

        #region 逻辑接口
        #region 任务引导
        public void IsAddTaskIcon()
        {
            // Decides which task icon, if any, goes in the left column from the "stage,checkpoint"
            // pair in dCub.taskguide.
            string tTaskGuide = Dt.inst.dCub.taskguide;

            string[] tStrArr = tTaskGuide.Split(',');
            int dupIndex = UtilG.Int(tStrArr[0]);
            int chkIdx = UtilG.Int(tStrArr[1]);

            // While guiding with Step_seven still pending, no task icon is shown.
            if( Cf.IS_GUIDE && Cf.IsHaveGuide( Cf.GuideStep.Step_seven ) )
            {
                return;
            }
            // Stage 8 and checkpoint 8 or more together mean no icon.
            if( dupIndex >= 8 && chkIdx >= 8 )
            {
                return;
            }
            // For stages 1 to 7, a checkpoint of 7 or more shows a guide-type icon (type 3) for
            // this stage if its guide step is pending, else a normal icon for the next stage. A
            // checkpoint of 0 checks the previous stage's step instead. For example, "3,0" with
            // Step_twenty_seven pending gives AddTaskIcon(3, 3). Stages outside 1 to 8 add
            // nothing.
            switch( dupIndex )
            {
                case 1:
                    if( chkIdx >= 7 )
                    {
                        if( Cf.IsHaveGuide( Cf.GuideStep.Step_thirteen ) )
                        {
                            AddTaskIcon( dupIndex, 3 );
                        }
                        else
                        {
                            AddTaskIcon( dupIndex + 1, 1 );
                        }
                    }
                    else
                    {
                        AddTaskIcon( dupIndex, 1 );
                    }
                    break;
                case 2:
                    if( chkIdx >= 7 )
                    {
                        if( Cf.IsHaveGuide( Cf.GuideStep.Step_twenty_seven ) )
                        {
                            AddTaskIcon( dupIndex, 3 );
                        }
                        else
                        {
                            AddTaskIcon( dupIndex + 1, 1 );
                        }
                    }
                    else if( chkIdx == 0 )
                    {
                        if( Cf.IsHaveGuide( Cf.GuideStep.Step_thirteen ) )
                        {
                            AddTaskIcon( dupIndex, 3 );
                        }
                        else
                        {
                            AddTaskIcon( dupIndex, 1 );
                        }
                    }
                    else
                    {
                        AddTaskIcon( dupIndex, 1 );
                    }
                    break;
                case 3:
                    if( chkIdx >= 7 )
                    {
                        if( Cf.IsHaveGuide( Cf.GuideStep.Step_thirty_one ) )
                        {
                            AddTaskIcon( dupIndex, 3 );
                        }
                        else
                        {
                            AddTaskIcon( dupIndex + 1, 1 );
                        }
                    }
                    else if( chkIdx == 0 )
                    {
                        if( Cf.IsHaveGuide( Cf.GuideStep.Step_twenty_seven ) )
                        {
                            AddTaskIcon( dupIndex, 3 );
                        }
                        else
                        {
                            AddTaskIcon( dupIndex, 1 );
                        }
                    }
                    else
                    {
                        AddTaskIcon( dupIndex, 1 );
                    }
                    break;
                case 4:
                    if( chkIdx >= 7 )
                    {
                        if( Cf.IsHaveGuide( Cf.GuideStep.Step_thirty_five ) )
                        {
                            AddTaskIcon( dupIndex, 3 );
                        }
                        else
                        {
                            AddTaskIcon( dupIndex + 1, 1 );
                        }
                    }
                    else if( chkIdx == 0 )
                    {
                        if( Cf.IsHaveGuide( Cf.GuideStep.Step_thirty_one ) )
                        {
                            AddTaskIcon( dupIndex, 3 );
                        }
                        else
                        {
                            AddTaskIcon( dupIndex, 1 );
                        }
                    }
                    else
                    {
                        AddTaskIcon( dupIndex, 1 );
                    }
                    break;
                case 5:
                    if( chkIdx >= 7 )
                    {
                        if( Cf.IsHaveGuide( Cf.GuideStep.Step_thirty_nine ) )
                        {
                            AddTaskIcon( dupIndex, 3 );
                        }
                        else
                        {
                            AddTaskIcon( dupIndex + 1, 1 );
                        }
                    }
                    else if( chkIdx == 0 )
                    {
                        if( Cf.IsHaveGuide( Cf.GuideStep.Step_thirty_five ) )
                        {
                            AddTaskIcon( dupIndex, 3 );
                        }
                        else
                        {
                            AddTaskIcon( dupIndex, 1 );
                        }
                    }
                    else
                    {
                        AddTaskIcon( dupIndex, 1 );
                    }
                    break;
                case 6:
                    if( chkIdx >= 7 )
                    {
                        if( Cf.IsHaveGuide( Cf.GuideStep.Step_forty_three ) )
                        {
                            AddTaskIcon( dupIndex, 3 );
                        }
                        else
                        {
                            AddTaskIcon( dupIndex + 1, 1 );
                        }
                    }
                    else if( chkIdx == 0 )
                    {
                        if( Cf.IsHaveGuide( Cf.GuideStep.Step_thirty_nine ) )
                        {
                            AddTaskIcon( dupIndex, 3 );
                        }
                        else
                        {
                            AddTaskIcon( dupIndex, 1 );
                        }
                    }
                    else
                    {
                        AddTaskIcon( dupIndex, 1 );
                    }
                    break;
                case 7:
                    if( chkIdx >= 7 )
                    {
                        if( Cf.IsHaveGuide( Cf.GuideStep.Step_forty_seven ) )
                        {
                            AddTaskIcon( dupIndex, 3 );
                        }
                        else
                        {
                            AddTaskIcon( dupIndex + 1, 1 );
                        }
                    }
                    else if( chkIdx == 0 )
                    {
                        if( Cf.IsHaveGuide( Cf.GuideStep.Step_forty_three ) )
                        {
                            AddTaskIcon( dupIndex, 3 );
                        }
                        else
                        {
                            AddTaskIcon( dupIndex, 1 );
                        }
                    }
                    else
                    {
                        AddTaskIcon( dupIndex, 1 );
                    }
                    break;
                case 8:
                    if( chkIdx >= 7 )
                    {
                        // At stage 8 with the checkpoint reached, the task bar and task button are
                        // removed and nothing replaces them.
                        if( mTaskInfoCont != null )
                        {
                            mTaskInfoCont = UtilG.Destory<RgContainer>( mTaskInfoCont );
                        }
                        if( mTaskInfoParentCont != null )
                        {
                            mTaskInfoParentCont = UtilG.Destory<RgContainer>( mTaskInfoParentCont );
                        }
                    }
                    else if( chkIdx == 0 )
                    {
                        if( Cf.IsHaveGuide( Cf.GuideStep.Step_forty_seven ) )
                        {
                            AddTaskIcon( dupIndex, 3 );
                        }
                        else
                        {
                            AddTaskIcon( dupIndex, 1 );
                        }
                    }
                    else
                    {
                        AddTaskIcon( dupIndex, 1 );
                    }
                    break;
            }
        }
        /// <summary>
        /// 添加任务条指引
        /// </summary>
        /// <param name="_id">任务副本Id</param>
        public void AddTaskIcon(int _id, int _type = 1)
        {
            // The row is taken before this icon is appended. If the mail button is the only icon,
            // the task icon lands at y = 160 + 1 * -75 = 85.
            int tIconCount = mLeftMenuContList.Count;
            float tXBase = -145;
            float tYBase = 160;
            float tYSub = -75;
          
            // An earlier task button is destroyed, so calling this again replaces it instead of
            // adding a second one.
            if (mTaskInfoParentCont != null)
            {
                mTaskInfoParentCont = UtilG.Destory<RgContainer>(mTaskInfoParentCont);
            }
            // Types other than 3 show the bar unless one is already up. Type 3 sends the h5
            // "action" request, sets the guide step for stages 1 to 7 at index 1 and refreshes the
            // guide. Stage 8 only sends the request.
            mTaskInfoParentCont = MenuIconBtn(mLeftIconMask, "home_btn_task", delegate()
                {
                    if (_type != 3)
                    {
                        if (mTaskInfoCont != null)
                        {
                            return;
                        }
                        ShowTaskInfoBar(_id, _type);
                    }
                    else
                    {
                        RgNetwork.SendHttp(UI.instance.uMain, "action", "&key=h5");
                        switch (_id)
                        {
                            case 1: 
                                Cf.GUIDE_STEP = Cf.GuideStep.Step_thirteen;
                                Cf.GUIDE_STEP_IDX = 1;
                                UI.instance.uMain.UpdateGuide();
                                break;
                            case 2:
                                Cf.GUIDE_STEP = Cf.GuideStep.Step_twenty_seven;
                                Cf.GUIDE_STEP_IDX = 1;
                                UI.instance.uMain.UpdateGuide();
                                break;
                            case 3: 
                                Cf.GUIDE_STEP = Cf.GuideStep.Step_thirty_one;
                                Cf.GUIDE_STEP_IDX = 1;
                                UI.instance.uMain.UpdateGuide();
                                break;
                            case 4:
                                Cf.GUIDE_STEP = Cf.GuideStep.Step_thirty_five;
                                Cf.GUIDE_STEP_IDX = 1;
                                UI.instance.uMain.UpdateGuide();
                                break;
                            case 5: 
                                Cf.GUIDE_STEP = Cf.GuideStep.Step_thirty_nine;
                                Cf.GUIDE_STEP_IDX = 1;
                                UI.instance.uMain.UpdateGuide();
                                break;
                            case 6:
                                Cf.GUIDE_STEP = Cf.GuideStep.Step_forty_three;
                                Cf.GUIDE_STEP_IDX = 1;
                                UI.instance.uMain.UpdateGuide();
                                break;
                            case 7: 
                                Cf.GUIDE_STEP = Cf.GuideStep.Step_forty_seven;
                                Cf.GUIDE_STEP_IDX = 1;
                                UI.instance.uMain.UpdateGuide();
                                break;
                            case 8:
                                break;
                        }
                    }
                }, tXBase, tYBase + (tIconCount) * tYSub);
            mTaskInfoParentCont.SetScale(0.8f);
            // Non-guide icons show their bar at once when created, always with bar type 1.
            if (_type != 3)
            {
                ShowTaskInfoBar(_id, 1);
            }
            else
            {
                // Guide icons get a pulsing question mark, a click animation and a bobbing finger.
                RgSprite tquestion_mark = RgCreator.CreateSprite(mTaskInfoParentCont, "internalNGUI/Atlas/Base/Base", "question_mark", 26, 35, 5, UIWidget.Pivot.Center);
                tquestion_mark.SetTweenScale(0.7f, 0.5f, UITweener.Style.PingPong);
                RgAnimation tClickAnim = RgCreator.CreateAnimation(mTaskInfoParentCont, "internalNGUI/Atlas/Anim/guide/guide", 0, 0, 25);
                tClickAnim.Play(1, 30);
                tClickAnim.SetScale(1.5f);
                tClickAnim.SetColor(0xFFF462FF);
                // The click animation is destroyed and recreated every second through a timed
                // update on the task button, so it keeps replaying. It stops when the button is
                // destroyed.
                mTaskInfoParentCont.RegisterTimedUpdate(delegate()
                {
                    tClickAnim = UtilG.Destory<RgAnimation>(tClickAnim);
                    tClickAnim = RgCreator.CreateAnimation(mTaskInfoParentCont, "internalNGUI/Atlas/Anim/guide/guide", 0, 0, 25);
                    tClickAnim.Play(1, 30);
                    tClickAnim.SetScale(1.5f);
                    tClickAnim.SetColor(0xFFF462FF);
                }, 1f, false);
                RgTexture tfinger = RgCreator.CreateTexture(mTaskInfoParentCont, "internalNGUI/Textures/Guide/finger", "finger", 0, 0, 26, UIWidget.Pivot.TopLeft);
                tfinger.SetTweenPos(-10, 10, 0.5f, UITweener.Style.PingPong);
            }
            // Appended last, so the next conditional icon goes one row lower.
            mLeftMenuContList.Add(mTaskInfoParentCont);
        }
        /// <summary>
        /// 任务 到达点时的 提示信息
        /// </summary>
        /// <param name="id"></param>
        /// <param name="type"></param>
        public void ShowTaskInfoBar(int id, int type = 1)
        {
            // Draws a temporary prompt bar beside one of the left icons. The type chooses both the
            // parent button and the field that owns the bar.
            UtilG.Log("显示任务条===============ShowTaskInfoBar=========================>>>>");
            RgContainer tCont = null;
           
            if (tCont != null)
            {
                tCont = UtilG.Destory<RgContainer>(tCont);
            }

            // For types 1, 2, 5 and 6, the previous bar of that type is removed first, and the
            // method returns without drawing if the parent button does not exist.
            if (type == 1)
            {
                //任务引导处
                if (mTaskInfoCont != null)
                {
                    mTaskInfoCont = UtilG.Destory<RgContainer>(mTaskInfoCont);
                }
                if (mTaskInfoParentCont == null)
                {
                    return;
                }
                mTaskInfoCont = RgCreator.CreateContainer(mTaskInfoParentCont, "mTaskInfoCont", 0, 0, 1);
                // The bar content sits 70 px right of the button centre.
                tCont = RgCreator.CreateContainer(mTaskInfoCont, "tCont", 70, 0, 1);
            }
            else if (type == 2)
            {
                //开启Icon条
                if (mOpenBuildTaskIconCont != null)
                {
                    mOpenBuildTaskIconCont = UtilG.Destory<RgContainer>(mOpenBuildTaskIconCont);
                }
                if (mOpenBuildParentCont == null)
                {
                    return;
                }
                mOpenBuildTaskIconCont = RgCreator.CreateContainer(mOpenBuildParentCont, "mOpenBuildTaskIconCont", 0, 0, 1);
                tCont = RgCreator.CreateContainer(mOpenBuildTaskIconCont, "tCont", 70, 0, 1);
            }
            else if (type == 4)
            {
                //排位赛条
            }
            else if (type == 5)
            {
                if (mRuneTaskIconCont != null)
                {
                    mRuneTaskIconCont = UtilG.Destory<RgContainer>(mRuneTaskIconCont);
                }
                if (mRuneTaskCont == null)
                {
                    return;
                }
                mRuneTaskIconCont = RgCreator.CreateContainer(mRuneTaskCont, "mRuneTaskIconCont", 0, 0, 1);
                tCont = RgCreator.CreateContainer(mRuneTaskIconCont, "tCont", 70, 0, 1);
            }
            else if (type == 6)
            {
                if (mSummonTaskBarCont != null)
                {
                    mSummonTaskBarCont = UtilG.Destory<RgContainer>(mSummonTaskBarCont);
                }
                if (mSummonTaskCont == null)
                {
                    return;
                }
                mSummonTaskBarCont = RgCreator.CreateContainer(mSummonTaskCont, "mSummonTaskBarCont", 0, 0, 1);
                tCont = RgCreator.CreateContainer(mSummonTaskBarCont, "tCont", 70, 0, 1);
            }

            
            // Left-pivot sliced background. Its width is set only after the text is measured
            // further down.
            RgSprite tTaskTxtBg = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_bg_18", 0, 0, 3, UIWidget.Pivot.Left);
            tTaskTxtBg.SetStyle(UIBasicSprite.Type.Sliced);

            // The click action depends on type and id, both captured from this call.
            UIEventListener lis = tTaskTxtBg.GetEventLis(false, false);
            lis.onClick += delegate(GameObject _obj)
            {
                if (type == 1)
                {
                    // Type 1 clears the ad, the initial view and UBg, opens the world map, selects
                    // stage id, and slides to the block for ids 1 to 8. This happens only if
                    // uWorldMap exists after UpdateWorldMap.
                    mRt.RemoveWinAd();
                    mRt.RemoveInitial();
                    mRt.RemoveUBg();
                    UI.instance.uMain.UpdateWorldMap();
                    if (UI.instance.uMain.uWorldMap != null)
                    {
                        UI.instance.uMain.uWorldMap.SelectClick(id);
                        switch (id)
                        {
                            case 1:
                                UI.instance.uMain.uWorldMap.SlideMap(UWorldMap.MapPart.Block1, true);
                                break;
                            case 2:
                                UI.instance.uMain.uWorldMap.SlideMap(UWorldMap.MapPart.Block2, true);
                                break;
                            case 3:
                                UI.instance.uMain.uWorldMap.SlideMap(UWorldMap.MapPart.Block3, true);
                                break;
                            case 4:
                                UI.instance.uMain.uWorldMap.SlideMap(UWorldMap.MapPart.Block4, true);
                                break;
                            case 5:
                                UI.instance.uMain.uWorldMap.SlideMap(UWorldMap.MapPart.Block5, true);
                                break;
                            case 6:
                                UI.instance.uMain.uWorldMap.SlideMap(UWorldMap.MapPart.Block6, true);
                                break;
                            case 7:
                                UI.instance.uMain.uWorldMap.SlideMap(UWorldMap.MapPart.Block7, true);
                                break;
                            case 8:
                                UI.instance.uMain.uWorldMap.SlideMap(UWorldMap.MapPart.Block8, true);
                                break;
                        }
                    }
                }
                else if (type == 3)
                {
                }
                else if (type == 2)
                {
                    //开启条
                    switch (id)
                    {
                        case 80: //竞技场
                            // Each unlock entry acts only if dCub.l has reached
                            // RDBuild.GetFunctionUnlockLv for its number. Below that, the click
                            // does nothing.
                            if (Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(2))
                            {
                                UtilG.Log("开启竞技场===============================》》》》》");
                                // The camera moves to the building first. The guide step is set
                                // and GuideBuildingTweenEnd called only in the completion
                                // callback, after the move ends.
                                GuideManager.ShelterGuide();
                                EHomeScene.instance.SetSceneBuildCamPos(Cf.BuildEnum.JingJiChang, false,
                                                                        () =>
                                                                        {
                                                                            UtilG.Log("移动完成===============================》》》》》");
                                                                            Cf.GUIDE_STEP = Cf.GuideStep.Step_eighty;
                                                                            Cf.GUIDE_STEP_IDX = 1;
                                                                            EHomeScene.instance.GuideBuildingTweenEnd();
                                                                        },true,true, true);
                            }
                            break;
                        case 81: //魔能商店
                            if (Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(6))
                            {
                                GuideManager.ShelterGuide();
                                EHomeScene.instance.SetSceneBuildCamPos(Cf.BuildEnum.MagicShop, false,
                                                                        () =>
                                                                        {
                                                                            UtilG.Log("移动完成===============================》》》》》");
                                                                            Cf.GUIDE_STEP = Cf.GuideStep.Step_eighty_one;
                                                                            Cf.GUIDE_STEP_IDX = 1;
                                                                            EHomeScene.instance.GuideBuildingTweenEnd();
                                                                        },true, true, true);
                            }
                            break;
                        case 82: //酒馆
                            if (Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(7))
                            {
                                GuideManager.ShelterGuide();
                                EHomeScene.instance.SetSceneBuildCamPos(Cf.BuildEnum.Pubs, false,
                                                                        () =>
                                                                        {
                                                                            UtilG.Log("移动完成===============================》》》》》");
                                                                            Cf.GUIDE_STEP = Cf.GuideStep.Step_eighty_two;
                                                                            Cf.GUIDE_STEP_IDX = 1;
                                                                            EHomeScene.instance.GuideBuildingTweenEnd();
                                                                        }, true , true, true);
                            }
                            break;
                        case 83: //副本
                            if (Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(1))
                            {
                                 // This entry skips the camera move. It reports the step to the
                                 // server as an int, removes the step from the local guide list,
                                 // switches the guide to Step_nineteen and opens the world map.
                                 RgNetwork.SendHttp(mRt, "guide", "&a=" + UtilG.Int(Cf.GuideStep.Step_eighty_three));
                                 Cf.RemoveGuideInfo(Cf.GuideStep.Step_eighty_three);
                                 GuideManager.ShelterGuide();
                                 Cf.GUIDE_STEP = Cf.GuideStep.Step_nineteen;
                                 Cf.GUIDE_STEP_IDX = 1;
                                 mRt.UpdateWorldMap();
                                 mRt.RemoveInitial();
                            }
                            break;
                        case 84: //魔塔
                            if (Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(8))
                            {
                                GuideManager.ShelterGuide();
                                EHomeScene.instance.SetSceneBuildCamPos(Cf.BuildEnum.YuShenTan, true,
                                                                        () =>
                                                                        {
                                                                            UtilG.Log("移动完成===============================》》》》》");
                                                                            Cf.GUIDE_STEP = Cf.GuideStep.Step_eighty_four;
                                                                            Cf.GUIDE_STEP_IDX = 1;
                                                                            EHomeScene.instance.GuideBuildingTweenEnd();
                                                                        },true,true,true);
                            }
                            break;
                        case 85: //试炼场
                            if (Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(9))
                            {
                                GuideManager.ShelterGuide();
                                EHomeScene.instance.SetSceneBuildCamPos(Cf.BuildEnum.ShiLianTa, true,
                                                                        () =>
                                                                        {
                                                                            UtilG.Log("移动完成===============================》》》》》");
                                                                            Cf.GUIDE_STEP = Cf.GuideStep.Step_eighty_five;
                                                                            Cf.GUIDE_STEP_IDX = 1;
                                                                            EHomeScene.instance.GuideBuildingTweenEnd();
                                                                        },true,true,true);
                            }
                            break;
                        case 86: //神秘商店
                            if (Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(10))
                            {
                                GuideManager.ShelterGuide();
                                EHomeScene.instance.SetSceneBuildCamPos(Cf.BuildEnum.Pool, true,
                                                                        () =>
                                                                        {
                                                                            UtilG.Log("移动完成===============================》》》》》");
                                                                            Cf.GUIDE_STEP = Cf.GuideStep.Step_eighty_six;
                                                                            Cf.GUIDE_STEP_IDX = 1;
                                                                            EHomeScene.instance.GuideBuildingTweenEnd();
                                                                        },true,true,true);
                            }
                            break;
                    }
                }
                else if (type == 4)
                {
                    //排位赛提示条
                }
                else if (type == 5)
                {
                    //进入符文界面
                    UtilG.Log("打开符文面板====================》》》");
                    // Type 5 opens the pet window through mRt.
                    mRt.UpdateWinPet();
                }
                else if (type == 6)
                {
                    //前去召唤
                    UtilG.Log("前去召唤========================》》》");
                    // Type 6 triggers the summon building click in the home scene and then opens
                    // the summon window.
                    EHomeScene.instance.ClickGuideHouse(Cf.BuildEnum.Summon, true);
                    mRt.UpdateWinSummon();
                }
            };

            RgSprite tShenzhuHead = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "shenzhu_head", 0, 20, 4, UIWidget.Pivot.Left);
            // The text comes from SetDupkucateStr(id, type) and is measured to size the rest of
            // the bar.
            RgLabel tTaskInfoTxt = RgCreator.CreateText(tCont, SetDupkucateStr(id, type), 40, 0, 22, 22, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
            tTaskInfoTxt.SetOutline(Color.black, 1, 1);
            // The background is 155 px wider than the text and the head icon sits just past the
            // text. For example, 200 px of text gives a 355 px background with the head at x 239.
            tTaskTxtBg.SetWH(tTaskInfoTxt.Width + 155, 82);
            tShenzhuHead.X = 39 + tTaskInfoTxt.Width;

            RgAnimation tClickAnim = null;
            RgTexture tftn = null;
            // The click animation and finger are added only when IsAddClickAnim returns true for
            // this id. The animation is recreated every second at x 138.
            if (IsAddClickAnim(id))
            {
                tClickAnim = RgCreator.CreateAnimation(tCont, "internalNGUI/Atlas/Anim/guide/guide", 138, 0, 25);
                tClickAnim.Play(1, 30);
                tClickAnim.SetScale(1.5f);
                tClickAnim.SetColor(0xFFF462FF);
                tCont.RegisterTimedUpdate(delegate()
                {
                    tClickAnim = UtilG.Destory<RgAnimation>(tClickAnim);
                    tClickAnim = RgCreator.CreateAnimation(tCont, "internalNGUI/Atlas/Anim/guide/guide", 138, 0, 25);
                    tClickAnim.Play(1, 30);
                    tClickAnim.SetScale(1.5f);
                    tClickAnim.SetColor(0xFFF462FF);
                }, 1f, false);
                tftn = RgCreator.CreateTexture(tCont, "internalNGUI/Textures/Guide/finger", "finger", 138, 0, 26, UIWidget.Pivot.TopLeft);
                tftn.SetTweenPos(-10, 10, 0.5f, UITweener.Style.PingPong);
            }
            
            // Three seconds after creation, every part fades over 0.5 s. The pointer parts are
            // faded only if they were created.
            tCont.RegisterDelay(delegate()
            {
                float tDuration = 0.5f;
                tTaskTxtBg.SetTweenTowardAlpha(0, tDuration, UITweener.Style.Once);
                tShenzhuHead.SetTweenTowardAlpha(0, tDuration, UITweener.Style.Once);
                tTaskInfoTxt.SetTweenTowardAlpha(0, tDuration, UITweener.Style.Once);

                if (tClickAnim != null)
                {
                    tClickAnim.SetTweenTowardAlpha(0, tDuration, UITweener.Style.Once);
                }
                if (tftn != null)
                {
                    tftn.SetTweenTowardAlpha(0, tDuration, UITweener.Style.Once);
                }
                tCont.RegisterDelay(delegate()
                {
                    //移除
                    Cf.IS_SHOW_TASKBAR = false;
                    // Half a second after the fade starts, the bar for this type is destroyed and
                    // Cf.IS_SHOW_TASKBAR cleared. The whole bar lasts about 3.5 s, and its owner
                    // field is released so the button can open it again.
                    if (type == 1)
                    {
                        mTaskInfoCont = UtilG.Destory<RgContainer>(mTaskInfoCont);
                    }
                    else if (type == 2)
                    {
                        mOpenBuildTaskIconCont = UtilG.Destory<RgContainer>(mOpenBuildTaskIconCont);
                    }
                    else if (type == 5)
                    {
                        mRuneTaskIconCont = UtilG.Destory<RgContainer>(mRuneTaskIconCont);
                    }
                    else if (type == 6)
                    {
                        mSummonTaskBarCont = UtilG.Destory<RgContainer>(mSummonTaskBarCont);
                    }
                }, tDuration);
            }, 3.0f);
        }

        /// <summary>
        /// Returns true only while the guide step tied to the id is still pending. Ids 1 to 8 map
        /// to Step_sixty through Step_sixty_seven. Ids 80 to 86 also require dCub.l to reach the
        /// unlock level. Any other id returns false.
        /// </summary>
        private bool IsAddClickAnim(int _id)
        {
            bool tBool = false;
            switch (_id)
            {
                case 1:
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_sixty))
                    {
                        tBool = true;
                    }
                    break;
                case 2:
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_sixty_one))
                    {
                        tBool = true;
                    }
                    break;
                case 3:
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_sixty_two))
                    {
                        tBool = true;
                    }
                    break;
                case 4:
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_sixty_three))
                    {
                        tBool = true;
                    }
                    break;
                case 5:
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_sixty_four))
                    {
                        tBool = true;
                    }
                    break;
                case 6:
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_sixty_five))
                    {
                        tBool = true;
                    }
                    break;
                case 7:
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_sixty_six))
                    {
                        tBool = true;
                    }
                    break;
                case 8:
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_sixty_seven))
                    {
                        tBool = true;
                    }
                    break;
                case 80://竞技场
                    // Each unlock case uses the same GetFunctionUnlockLv argument as the matching
                    // entries in SetDupkucateStr and the type-2 click handler, so text, pointer
                    // and click agree.
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_eighty) && Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(2))
                    {
                        tBool = true;
                    }
                    break;
                case 81://魔能商店
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_eighty_one) && Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(6))
                    {
                        tBool = true;
                    }
                    break;
                case 82://酒馆
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_eighty_two) && Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(7))
                    {
                        tBool = true;
                    }
                    break;
                case 83://副本
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_eighty_three) && Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(1))
                    {
                        tBool = true;
                    }
                    break;
                case 84://魔塔--我的高塔
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_eighty_four) && Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(8))
                    {
                        tBool = true;
                    }
                    break;
                case 85://试炼场
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_eighty_five) && Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(9))
                    {
                        tBool = true;
                    }
                    break;
                case 86://神秘商店
                    if (Cf.IsHaveGuide(Cf.GuideStep.Step_eighty_six) && Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(10))
                    {
                        tBool = true;
                    }
                    break;
            }
            return tBool;
        }

        /// <summary>
        /// Picks the bar text. Ids 1 to 8 get a fixed Lang entry. Ids 80 to 86 get one entry when
        /// unlocked, or otherwise the unlock level followed by another entry. Any other id gets the
        /// default entry.
        /// </summary>
        private string SetDupkucateStr(int _id, int _type)
        {
            string tstr = String.Empty;
            switch (_id)
            {
                case 1:
                    tstr = Lang.inst().Get(2, 582);
                    break;
                case 2:
                    tstr = Lang.inst().Get(2, 583);
                    break;
                case 3:
                    tstr = Lang.inst().Get(2, 584);
                    break;
                case 4:
                    tstr = Lang.inst().Get(2, 585);
                    break;
                case 5:
                    tstr = Lang.inst().Get(2, 586);
                    break;
                case 6:
                    tstr = Lang.inst().Get(2, 587);
                    break;
                case 7:
                    tstr = Lang.inst().Get(2, 588);
                    break;
                case 8:
                    tstr = Lang.inst().Get(2, 589);
                    break;
                case 80://竞技场
                     if (Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(2))
                     {
                        tstr = Lang.inst().Get(2, 591);
                     }
                     else
                     {
                         // Locked text starts with the level number itself. If the level is 15,
                         // the string is "15" followed by the Lang text.
                         tstr = RDBuild.GetFunctionUnlockLv(2) + Lang.inst().Get(2, 592);
                     }
                    break;
                case 81://魔能商店
                    if (Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(6))
                     {
                        tstr = Lang.inst().Get(2, 593);
                     }
                     else
                     {
                         tstr = RDBuild.GetFunctionUnlockLv(6) + Lang.inst().Get(2, 594);
                     }
                    break;
                case 82://酒馆
                    if (Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(7))
                     {
                        tstr = Lang.inst().Get(2, 595);
                     }
                     else
                     {
                         tstr = RDBuild.GetFunctionUnlockLv(7) + Lang.inst().Get(2, 596);
                     }
                    break;
                case 83://副本
                    if (Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(1))
                     {
                        tstr = Lang.inst().Get(2, 597);
                     }
                     else
                     {
                         tstr = RDBuild.GetFunctionUnlockLv(1) + Lang.inst().Get(2, 598);
                     }
                    break;
                case 84://魔塔--我的高塔
                    if (Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(8))
                     {
                        tstr = Lang.inst().Get(2, 599);
                     }
                     else
                     {
                         tstr = RDBuild.GetFunctionUnlockLv(8) + Lang.inst().Get(2, 601);
                     }
                    break;
                case 85://试炼场
                    if (Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(9))
                     {
                        tstr = Lang.inst().Get(2, 602);
                     }
                     else
                     {
                         tstr = RDBuild.GetFunctionUnlockLv(9) + Lang.inst().Get(2, 603);
                     }
                    break;
                case 86://神秘商店
                    if (Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(10))
                     {
                        tstr = Lang.inst().Get(2, 604);
                     }
                     else
                     {
                         tstr = RDBuild.GetFunctionUnlockLv(10) + Lang.inst().Get(2, 605);
                     }
                    break;
                default:
                    tstr = Lang.inst().Get(2, 606);
                    break;
            }
            // Rune (type 5) and summon (type 6) bars replace whatever the switch produced with
            // RDBuild.GetRuneTaskInfo(_id).desc.
            if (_type == 5)
            {
                tstr = RDBuild.GetRuneTaskInfo(_id).desc;
            }
            else if (_type == 6)
            {
                tstr = RDBuild.GetRuneTaskInfo(_id).desc;
            }
            return tstr;
        }

        private bool GetIsTaskEf(int _dupId, int _checkPoint)
        {
            if (_checkPoint >= 7 && Cf.IS_GUIDE)
            {
                switch (_dupId)
                {
                    case 1:
                        //通天塔的引导做完---开启的时候再显示引导
                        if (Cf.IsHaveGuide(Cf.GuideStep.Step_sixteen))
                        {
                            return true;
                        }
                        return false;
                    case 2:
                        if (Cf.IsHaveGuide(Cf.GuideStep.Step_twenty_seven))
                        {
                            return true;
                        }
                        return false;
                    case 3:
                        if (Cf.IsHaveGuide(Cf.GuideStep.Step_thirty_one))
                        {
                            return true;
                        }
                        return false;
                    case 4:
                        if (Cf.IsHaveGuide(Cf.GuideStep.Step_thirty_five))
                        {
                            return true;
                        }
                        return false;
                    case 5:
                        if (Cf.IsHaveGuide(Cf.GuideStep.Step_thirty_nine))
                        {
                            return true;
                        }
                        return false;
                    case 6:
                        if (Cf.IsHaveGuide(Cf.GuideStep.Step_forty_three))
                        {
                            return true;
                        }
                        return false;
                    case 7:
                        if (Cf.IsHaveGuide(Cf.GuideStep.Step_forty_seven))
                        {
                            return true;
                        }
                        return false;
                    case 8:
                        return false;
                }
            }
            return false;
        }

        private void TaskCallBack()
        {
            if (mTaskInfoCont != null)
            {
                UtilG.Destory<RgContainer>(mTaskInfoCont);
                mTaskInfoCont = null;
            }
            UnRegisterTimedUpdate(TaskCallBack);
        }
        #endregion

        #region 每隔两天开启高塔，试炼
        public void IsAddOpenBuildTaskIcon(bool _bool = true)
        {
            // Both the old bar and the old button are removed before any check, so a call that
            // finds nothing to show still clears the unlock icon.
            if (mOpenBuildTaskIconCont != null)
            {
                mOpenBuildTaskIconCont = UtilG.Destory<RgContainer>(mOpenBuildTaskIconCont);
            }
            if (mOpenBuildParentCont != null)
            {
                mOpenBuildParentCont = UtilG.Destory<RgContainer>(mOpenBuildParentCont);
            }
            
            // While Step_ten is pending, no unlock icon is shown.
            if (Cf.IsHaveGuide( Cf.GuideStep.Step_ten ))
            {
                return;
            }
            // Only the first pending step in this order produces an icon: 80, 81, 82, 83, 86, 84,
            // 85. Step_eighty_six is checked before 84 and 85. The step's int value becomes the
            // bar id, and _IsOpen is whether dCub.l has reached the unlock level.
            if (Cf.IsHaveGuide(Cf.GuideStep.Step_eighty))
            {
                if (Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(2))
                {
                    AddOpenBuildTaskIcon(UtilG.Int(Cf.GuideStep.Step_eighty), _bool, true);
                }
                else
                {
                    AddOpenBuildTaskIcon(UtilG.Int(Cf.GuideStep.Step_eighty), _bool, false);
                }
            }
            else if (Cf.IsHaveGuide(Cf.GuideStep.Step_eighty_one))
            {
                if (Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(6))
                {
                    AddOpenBuildTaskIcon(UtilG.Int(Cf.GuideStep.Step_eighty_one), _bool, true);
                }
                else
                {
                    AddOpenBuildTaskIcon(UtilG.Int(Cf.GuideStep.Step_eighty_one), _bool, false);
                }
            }
            else if (Cf.IsHaveGuide(Cf.GuideStep.Step_eighty_two))
            {
                if (Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(7))
                {
                    AddOpenBuildTaskIcon(UtilG.Int(Cf.GuideStep.Step_eighty_two), _bool, true);
                }
                else
                {
                    AddOpenBuildTaskIcon(UtilG.Int(Cf.GuideStep.Step_eighty_two), _bool, false);
                }
            }
            else if (Cf.IsHaveGuide(Cf.GuideStep.Step_eighty_three))
            {
                if (Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(1))
                {
                    AddOpenBuildTaskIcon(UtilG.Int(Cf.GuideStep.Step_eighty_three), _bool, true);
                }
                else
                {
                    AddOpenBuildTaskIcon(UtilG.Int(Cf.GuideStep.Step_eighty_three), _bool, false);
                }
            }
            else if (Cf.IsHaveGuide(Cf.GuideStep.Step_eighty_six))
            {
                if (Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(10))
                {
                    AddOpenBuildTaskIcon(UtilG.Int(Cf.GuideStep.Step_eighty_six), _bool, true);
                }
                else
                {
                    AddOpenBuildTaskIcon(UtilG.Int(Cf.GuideStep.Step_eighty_six), _bool, false);
                }
            }
            else if (Cf.IsHaveGuide(Cf.GuideStep.Step_eighty_four))
            {
                if (Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(8))
                {
                    AddOpenBuildTaskIcon(UtilG.Int(Cf.GuideStep.Step_eighty_four), _bool, true);
                }
                else
                {
                    AddOpenBuildTaskIcon(UtilG.Int(Cf.GuideStep.Step_eighty_four), _bool, false);
                }
            }
            else if (Cf.IsHaveGuide(Cf.GuideStep.Step_eighty_five))
            {
                if (Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv(9))
                {
                    AddOpenBuildTaskIcon(UtilG.Int(Cf.GuideStep.Step_eighty_five), _bool, true);
                }
                else
                {
                    AddOpenBuildTaskIcon(UtilG.Int(Cf.GuideStep.Step_eighty_five), _bool, false);
                }
            }
        }
        /// <summary>
        /// 添加开启建筑时的 任务条指引
        /// </summary>
        /// <param name="_id">任务副本Id</param>
        private void AddOpenBuildTaskIcon(int _id, bool _bool = true, bool _IsOpen = false)
        {
            // The row comes from mLeftMenuContList.Count, the same as for the other left icons.
            int tIconCount = mLeftMenuContList.Count;
            float tXBase = -145;
            float tYBase = 160;
            float tYSub = -75;
             if (mOpenBuildParentCont != null)
            {
                mOpenBuildParentCont = UtilG.Destory<RgContainer>(mOpenBuildParentCont);
            }   
             // A click shows the type-2 bar for this step id unless one is already showing.
             mOpenBuildParentCont = MenuIconBtn(mLeftIconMask, "home_btn_open", delegate()
                {
                    if (mOpenBuildTaskIconCont != null)
                    {
                        return;
                    }
                    ShowTaskInfoBar(_id, 2);
                }, tXBase, tYBase + tIconCount * tYSub);
            mOpenBuildParentCont.SetScale(0.8f);
            // An unlocked entry gets a pulsing question mark. A locked one gets a static grey
            // mark.
            if (_IsOpen)
            {
                RgSprite tquestion_mark = RgCreator.CreateSprite(mOpenBuildParentCont, "internalNGUI/Atlas/Base/Base", "question_mark", 26, 35, 5, UIWidget.Pivot.Center);
                tquestion_mark.SetTweenScale(0.7f, 0.5f, UITweener.Style.PingPong);
            }
            else
            {
                RgSprite tquestion_mark_grey = RgCreator.CreateSprite(mOpenBuildParentCont, "internalNGUI/Atlas/Base/Base", "question_mark_grey", 26, 35, 5, UIWidget.Pivot.Center);
            }
            // Appended so later prompts take the following rows.
            mLeftMenuContList.Add(mOpenBuildParentCont);
        }


        #endregion


        #region 排位赛竞技场 开启提示
        private void IsAddPvpPrompt()
        {
            // Removes any earlier PvP button before deciding again.
            if (mPvpPromptCont != null)
            {
                mPvpPromptCont = UtilG.Destory<RgContainer>(mPvpPromptCont);
            }
            // The button appears only once Step_eighty is no longer pending and dCub.l has reached
            // unlock level 2. These are the same values that decide the open or locked state of
            // the Step_eighty unlock icon.
            if (!Cf.IsHaveGuide(Cf.GuideStep.Step_eighty) && Dt.inst.dCub.l >=RDBuild.GetFunctionUnlockLv(2))
            {
                AddPvpPrompt(1000);
            }
        }
        /// <summary>
        /// 添加竞技场入口图标
        /// </summary>
        /// <param name="_id">任务副本Id</param>
        private void AddPvpPrompt(int _id, bool _bool = true)
        {
            int tIconCount = mLeftMenuContList.Count;
            float tXBase = -145;
            float tYBase = 160;
            float tYSub = -75;

            if (mPvpPromptCont != null)
            {
                mPvpPromptCont = UtilG.Destory<RgContainer>(mPvpPromptCont);
            }
                  // The badge shows dCub.pnum with effect false, so there is a count but no
                  // particle. The click opens the PK window first so uWinPk exists before its
                  // style is set to 2.
                  mPvpPromptCont = MenuIconBtn(mLeftIconMask, "home_btn_pvp", delegate()
                {
                    UI.instance.uMain.UpdateWinPk();
                    UI.instance.uMain.uWinPk.style = 2;

                }, tXBase, tYBase + tIconCount * tYSub, 1, Dt.inst.dCub.pnum, false);
            mPvpPromptCont.SetScale(0.8f);
            mLeftMenuContList.Add(mPvpPromptCont);
        }


        #endregion

        #region 符文开启 引导
        private void IsAddRuneTaskPrompt()
        {
            // Removes the previous rune button before deciding again.
            if (mRuneTaskCont != null)
            {
                mRuneTaskCont = UtilG.Destory<RgContainer>(mRuneTaskCont);
            }
            
            string tTaskGuide = Dt.inst.dCub.taskguide;
            string[] tStrArr = tTaskGuide.Split(',');
            int dupIndex = UtilG.Int(tStrArr[0]);
            int chkIdx = UtilG.Int(tStrArr[1]);
            bool tBool = false; 
            // Rune prompts become eligible from stage 2, or within stage 1 once the checkpoint
            // reaches 7. For example, "1,7" qualifies and "1,3" does not.
            if (dupIndex >= 2)
            {
                tBool = true;
            }
            else if( chkIdx >= 7 )
            {
                tBool = true;
            }

            // Cf.RuneTaskListData needs at least two entries. Entry 0 is the task id, and no icon
            // is shown for 0 or for 10000 and above. Entry 1 equal to 1 marks the task as open.
            if (tBool && Cf.RuneTaskListData != null && Cf.RuneTaskListData.Count >= 2)
            {
                if (Cf.RuneTaskListData[0] >= 10000)
                {
                    return;
                }
                if (Cf.RuneTaskListData[0] == 0)
                {
                    return;
                }
                if (Cf.RuneTaskListData[1] == 1)
                {
                    AddRuneTaskPrompt(Cf.RuneTaskListData[0], true, true);
                }
                else
                {
                    AddRuneTaskPrompt(Cf.RuneTaskListData[0], true, false);
                }
            }
            
           
        }
        private void AddRuneTaskPrompt(int _id, bool _bool = true, bool _IsOpen = false)
        {
            int tIconCount = mLeftMenuContList.Count;
            float tXBase = -145;
            float tYBase = 160;
            float tYSub = -75;

            if (mRuneTaskCont != null)
            {
                mRuneTaskCont = UtilG.Destory<RgContainer>(mRuneTaskCont);
            }

            string tbtnNamr = string.Empty;
            string tRune = string.Empty;
            // Ids 1001 and 1002 use "home_btn_rune". Every other id uses "home_btn_rune_2".
            switch (_id)
            {
                case 1001:
                    tbtnNamr = "home_btn_rune";
                    break;
                case 1002:
                    tbtnNamr = "home_btn_rune";
                    break;
                default:
                    tbtnNamr = "home_btn_rune_2";
                    break;
            }
            // An open task sends the h8 "action" request with a=1 and c set to the id, and also
            // passes the id as the final argument. Otherwise the click shows the type-5 bar if
            // none is showing.
            mRuneTaskCont = MenuIconBtn(mLeftIconMask, tbtnNamr, delegate()
            {
                if (_IsOpen)
                {
                    RgNetwork.SendHttp(mRt, "action", "&key=h8&a=1&c=" + _id, _id);
                }
                else if (mRuneTaskIconCont == null)
                {
                    ShowTaskInfoBar(_id, 5);
                }
            }, tXBase, tYBase + tIconCount * tYSub);
            mRuneTaskCont.SetScale(0.8f);
            mLeftMenuContList.Add(mRuneTaskCont);


            // The marker follows the open flag: a pulsing question mark when open, a static grey
            // one otherwise.
            if (_IsOpen)
            {
                RgSprite tquestion_mark = RgCreator.CreateSprite(mRuneTaskCont, "internalNGUI/Atlas/Base/Base", "question_mark", 26, 35, 5, UIWidget.Pivot.Center);
                tquestion_mark.SetTweenScale(0.7f, 0.5f, UITweener.Style.PingPong);
            }
            else
            {
                RgSprite tquestion_mark_grey = RgCreator.CreateSprite(mRuneTaskCont, "internalNGUI/Atlas/Base/Base", "question_mark_grey", 26, 35, 5, UIWidget.Pivot.Center);
            }
        }
        #endregion

        #region 任务召唤获得 开启条
        private void IsAddSummonTaskPrompt()
        {
            // Removes the previous summon button before deciding again.
            if (mSummonTaskCont != null)
            {
                mSummonTaskCont = UtilG.Destory<RgContainer>(mSummonTaskCont);
            }
            // No summon prompt appears while Step_three is still pending.
            if (Cf.IsHaveGuide(Cf.GuideStep.Step_three))
            {
                return;
            }

            // Same rules as the rune prompt, applied to Cf.SummonTaskListData: at least two
            // entries, an id that is not 0 and below 10000, and entry 1 equal to 1 for the open
            // state.
            if (Cf.SummonTaskListData != null && Cf.SummonTaskListData.Count >= 2)
            {
                if (Cf.SummonTaskListData[0] >= 10000)
                {
                    return;
                }
                if (Cf.SummonTaskListData[0] == 0)
                {
                    return;
                }
                if (Cf.SummonTaskListData[1] == 1)
                {
                    AddSummonTaskPrompt(Cf.SummonTaskListData[0], true, true);
                }
                else
                {
                    AddSummonTaskPrompt(Cf.SummonTaskListData[0], true, false);
                }
            }
        }
        private void AddSummonTaskPrompt(int _id, bool _bool = true, bool _IsOpen = false)
        {
            // Placed on the next free left row. This is normally the last conditional icon,
            // because UpdateLeftIcon calls it after the others.
            int tIconCount = mLeftMenuContList.Count;
            float tXBase = -145;
            float tYBase = 160;
            float tYSub = -75;

            if (mSummonTaskCont != null)
            {
                mSummonTaskCont = UtilG.Destory<RgContainer>(mSummonTaskCont);
            }

            string tbtnNamr = "home_btn_summon"; ;
            // An open task sends the h8 "action" request with a=2 and the id. Otherwise a type-6
            // bar is shown unless one is already up.
            mSummonTaskCont = MenuIconBtn(mLeftIconMask, tbtnNamr, delegate()
            {
                if (_IsOpen)
                {
                    RgNetwork.SendHttp(mRt, "action", "&key=h8&a=2&c=" + _id, _id);
                }
                else if (mSummonTaskBarCont == null)
                {
                    ShowTaskInfoBar(_id, 6);
                }
            }, tXBase, tYBase + tIconCount * tYSub);
            mSummonTaskCont.SetScale(0.8f);
            mLeftMenuContList.Add(mSummonTaskCont);

            // Same open and locked markers as the rune and unlock buttons.
            if (_IsOpen)
            {
                RgSprite tquestion_mark = RgCreator.CreateSprite(mSummonTaskCont, "internalNGUI/Atlas/Base/Base", "question_mark", 26, 35, 5, UIWidget.Pivot.Center);
                tquestion_mark.SetTweenScale(0.7f, 0.5f, UITweener.Style.PingPong);
            }
            else
            {
                RgSprite tquestion_mark_grey = RgCreator.CreateSprite(mSummonTaskCont, "internalNGUI/Atlas/Base/Base", "question_mark_grey", 26, 35, 5, UIWidget.Pivot.Center);
            }
        }
        #endregion
        #endregion
    }
}
