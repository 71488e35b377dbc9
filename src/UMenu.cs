/*
 * Builds and drives the fight-screen overlay: containers anchored to the screen edges, card slots,
 * a row of power points, a boss health bar, pause and auto buttons, skill-description popups and
 * timed speech bubbles that slide in from either side. Init has to run first, because AddCont
 * creates every container the other methods draw into. InitCard then fetches policyCardUser from
 * World, and the empty-area click handler and the auto button both read it. Pausing works through
 * the global Time.timeScale. The speech bubbles share one running key, mIndex, across two
 * dictionaries, and UpdatePower keeps the last power value in lastLeftPointNum so it can tell when
 * points were gained.
 */
namespace mivitia.VeldeTor {
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Every widget is created as a child of this container or of one of the sub-containers that
    /// AddCont creates.
    /// </summary>
    public class UMenu : RgContainer {
        /// <summary>
        /// Set by Init. SetPauseNextState uses it to open and close the fight settings window.
        /// </summary>
        public UMain mRt;                       // 主角色

        public RgContainer cont;                // 背景

        public RgContainer mapCont;             // 地图体力背景
        /// <summary>
        /// Created on the first UpdateBossBlood call, together with its three sub-containers. Until
        /// then it stays null.
        /// </summary>
        public RgContainer bossBloodCont;       // boss Blood

        public RgContainer bossBloodSubCont;
        public RgContainer bossBloodBuffCont;
        public RgContainer bossBloodFloatCont;

        public RgContainer descCont;            // 介绍
        public RgContainer infoCont;
        public RgContainer tipCont;             // 指引
        public RgContainer subDescCont;         // 子卡牌介绍
        public RgContainer rightTopCont;        // 右上角skill info
        public RgContainer leftTopCont;         // 左上角 leader skill info
        /// <summary>
        /// Parents for the speech bubbles. Each bubble is its own child container that
        /// RemoveFightSayCont destroys later.
        /// </summary>
        private RgContainer mFightSayLeftCont;   //左侧战斗特别语言
        private RgContainer mFightSayRightCont;  //右侧战斗特别语言
        private RgLabel mSubDescTxt;            // 介绍说明
        private RgSprite mSubDescBg;

        /// <summary>
        /// These three are assigned from policyCardUser's members in InitCard. UMenu does not fill
        /// them itself.
        /// </summary>
        private List<UCard> mCardList;          // 所有卡牌
        public List<UCard> mCardInLibList;      // 可用卡牌
        public UCard[] mCardInUseArr;           // 使用中的卡牌
        public UCard selectedCard;              // 当前选中卡牌
        /// <summary>
        /// Holds one slot container per unit. InitCard clears the list and fills it again.
        /// </summary>
        public List<RgContainer> mCardInUseContArr = new List<RgContainer>(); // 使用中卡牌的容器

        private RgSprite mButtonPauseBg; // 暂停键
        private RgSprite mButtonPause;
        public RgContainer mPauseCont;

        private RgSprite mButtonAutoBg; // 自动按钮
        private RgSprite mButtonAuto;
        public RgContainer mAutoCont;

        private RgSprite mButtonHelpBg; // help帮助按钮
        private RgSprite mButtonHelp;

        /// <summary>
        /// Starts true, which matches the corner panels sitting at their rest x of 0.
        /// </summary>
        private bool mIsHelp = true; // 是否帮助按钮
        private bool mIsPaused = false; // 是否暂停

        private RgSprite mCoverByThrow;             // 用于覆盖卡牌所以节点空的情况
        /// <summary>
        /// Holds the speed to return to on resume. If the fight ran at timeScale 2 when paused,
        /// resume sets 2 again instead of 1.
        /// </summary>
        private float mCachedTimeScaleWhenPause = 1f;// 暂停前的时间缩放
        /// <summary>
        /// Cards currently asking for the cover overlay. SetCover keeps each card in it at most
        /// once.
        /// </summary>
        private List<UCard> mCachedListForCover = new List<UCard>();	//sum卡牌覆盖牌组

        /// <summary>
        /// Filled with 15 points by AddCont. UpdatePower indexes into it by position.
        /// </summary>
        public List<PowerPoint> mPointList = new List<PowerPoint>();

        private RgContainer mPowerCont;
        private RgLabel mProgress;  // 进度

        /// <summary>
        /// The _current value from the last UpdatePower call that changed its integer part. It
        /// starts at 0, so the first fill plays no effects.
        /// </summary>
        private float lastLeftPointNum = 0; // 开始时候的体力扣量情况
        /// <summary>
        /// Increases with every bubble on either side, so keys in the left and right dictionaries
        /// never repeat.
        /// </summary>
        private int mIndex = 1; //战斗许愿语id
        /// <summary>
        /// Row slot for the next left bubble. It wraps from 3 back to 0, so only rows 0 to 2 are
        /// used.
        /// </summary>
        private int mLeftId = 1; //战斗许愿语左边id
        private int mRightId = 1; //战斗许愿语右边id
        /// <summary>
        /// Each value is { Cont, Icon, BGSp, ScText } in that order. RemoveFightSayCont casts the
        /// entries back by position.
        /// </summary>
        private Dictionary<int, object[]> mFightSayLeftContList = new Dictionary<int, object[]>();
        private Dictionary<int, object[]> mFightSayRightContList = new Dictionary<int, object[]>();
        public PolicyCardUser policyCardUser;
        /// <summary>
        /// The solid bar jumps to the new width. The tween bar behind it eases to the same width,
        /// leaving a fading trail.
        /// </summary>
        private RgSprite mBossBloodBar;
        private RgSprite mBossBloodTweenBar;

        private RgSprite mHotRectBg;

        private RgLabel mTimeOutTip;


        public UMenu() {

        }

        /// <summary>
        /// Both row counters are reset to 0 here, even though their field initializers are 1.
        /// AddCont must run before the guide check because that check touches infoCont.
        /// </summary>
        public void Init(UMain _uMain) {
            mRt = _uMain;

            mIndex = 1;
            mLeftId = 0;
            mRightId = 0;
            AddCont();
            RunGuide();
            // infoCont holds the pause and auto buttons, so when the guide reports Step_four_one
            // both buttons are hidden together.
            if (Cf.IS_GUIDE) {
                if (Cf.IsHaveGuide(Cf.GuideStep.Step_four_one)) {
                    infoCont.active = false;
                }
            }
        }


        // 刚开始比较突兀，加渐变背景
        private void AddBgTween() {
            // Covers the screen with a sprite 10 units larger than the app size so no edge shows.
            // After a delay of 2 it fades toward alpha 0.1 over one unit of time.
            float time = 1;
            RgSprite mVsBg = RgCreator.CreateSprite(this, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 18, UIWidget.Pivot.Center);
            mVsBg.SetStyle(UIBasicSprite.Type.Sliced);
            mVsBg.SetColor(0x000000FF);
            mVsBg.SetWH(Cf.screenToAppWidth + 10, Cf.screenToAppHeight + 10);
            RegisterDelay(() => {
                TweenColor tc = mVsBg.SetTweenTowardAlpha(0.1f, time);
                // The trailing true registers the NGUI callback as one-shot, so the sprite is
                // destroyed once when the fade finishes.
                EventDelegate.Add(tc.onFinished, delegate () {
                    UtilG.Destory(mVsBg);
                }, true);
            }, 2);
        }

        // 按条件执行指引
        private void RunGuide() {
            if (Cf.IS_GUIDE) {
            }
        }

        /// <summary>
        /// Order matters here: infoCont must exist before SetPauseBtn and SetGameAuto parent their
        /// buttons under it. SetBtnShow(false) then hides whatever buttons were created.
        /// </summary>
        private void AddCont() {
            cont = UtilG.Destory(cont);
            cont = RgCreator.CreateContainer(this, "mCont", 0, -6.7f);
            cont.RegulateAdapter(UIWidget.Pivot.Bottom);

            // The map and progress panel sits at depth -10. UpdateBossBlood hides it once a boss
            // bar is shown.
            mapCont = RgCreator.CreateContainer(this, "mMap", 0, 0, -10);//快速层
            mapCont.RegulateAdapter(UIWidget.Pivot.Top);

            infoCont = RgCreator.CreateContainer(this, "infoCont");
            infoCont.RegulateAdapter(UIWidget.Pivot.BottomLeft);
            descCont = RgCreator.CreateContainer(this, "descCont");
            descCont.RegulateAdapter(UIWidget.Pivot.BottomLeft);
            tipCont = RgCreator.CreateContainer(this, "tipCont");
            tipCont.RegulateAdapter(UIWidget.Pivot.Center);
            leftTopCont = RgCreator.CreateContainer(this, "leftTopCont");
            leftTopCont.RegulateAdapter(UIWidget.Pivot.TopLeft);
            mFightSayLeftCont = RgCreator.CreateContainer(this, "mFightSayLeftCont");
            mFightSayLeftCont.RegulateAdapter(UIWidget.Pivot.Left);
            mFightSayRightCont = RgCreator.CreateContainer(this, "mFightSayRightCont");
            mFightSayRightCont.RegulateAdapter(UIWidget.Pivot.Right);
            AddrightTopCont();

            RgSprite cardBg = RgCreator.CreateSprite(cont, "internalNGUI/Atlas/Fight/Fight", "card_all_bg", 23, -294, 0);
            cardBg.Width = 516;

            // 右下角按钮们
            SetPauseBtn();

            // In some guide states SetGameAuto returns before creating the auto button. This is
            // why SetBtnShow checks each button for null.
            SetGameAuto();

            // The buttons stay hidden until SetBtnShow(true) is called.
            SetBtnShow(false);

            // 地图的信息
            RgSprite consPowerBg = RgCreator.CreateSprite(mapCont, "internalNGUI/Atlas/Fight/Fight", "card_info_bg", 0, 292, 1);
            mProgress = RgCreator.CreateText(mapCont, Lang.inst().Get(2, 731), 0, 290, 10, 30);

            mTimeOutTip = RgCreator.CreateText(mapCont, Lang.inst().Get(2, 732), 0, 256, 10, 20);
            mTimeOutTip.SetColor(0xFF9933FF);
            mTimeOutTip.SetTweenTowardScale(1.05f, 0.3f, UITweener.Style.PingPong);
            mTimeOutTip.active = false;
            mTimeOutTip.SetShadow();


            // 体力消耗的光点初始化
            mPowerCont = RgCreator.CreateContainer(cont, "mPowerCont", 0, 9);
            // Makes 15 slots spaced 30 apart. Slot 0 sits at x -232 and slot 14 at x 188, all at y
            // -302.
            for (int i = 0; i < 15; i++) {
                PowerPoint point = new PowerPoint(mPowerCont, new Vector2(-232 + i * 30, -302), i);
                mPointList.Add(point);
            }

            // 基础热区： 卡牌
            mHotRectBg = RgCreator.CreateSprite(cont, "internalNGUI/Atlas/Fight/Fight", "bg_white", 0, 0, 0);
            mHotRectBg.SetColor(0x00000001);
            mHotRectBg.SetWH(Cf.screenToAppWidth * 2, Cf.screenToAppHeight * 2);
            mHotRectBg.GetEventLis().onClick += delegate (GameObject go) {
                if (policyCardUser.usable && selectedCard != null) {
                    selectedCard.SetSelectedState(false);
                }
            };
        }


        private void AddrightTopCont() {
            rightTopCont = RgCreator.CreateContainer(this, "rightTopCont");
            rightTopCont.RegulateAdapter(UIWidget.Pivot.TopRight);

            // 右上角tips
            RgSprite bg = RgCreator.CreateSprite(rightTopCont, "internalNGUI/Atlas/Fight/Fight", "fight_btn_bg", 427.5f, 258.7f, 0);
            bg.SetStyle(UIBasicSprite.Type.Sliced);
            bg.SetWH(95f, 117f);
            RgSprite icon = RgCreator.CreateSprite(rightTopCont, "internalNGUI/Atlas/Fight/Fight", "element_help", 427.5f, 258.7f, 0);
        }

        /// <summary>
        /// Adds a leader-skill icon in the top-left. Pressing it shows a tooltip and releasing it
        /// destroys the tooltip. mTipCont is a local captured by the handler, so each icon manages
        /// its own tooltip.
        /// </summary>
        public void AddLeaderSkillIcon(RDSkill _rdSkill) {
            RgSprite bg = RgCreator.CreateSprite(leftTopCont, "internalNGUI/Atlas/Fight/Fight", "fight_btn_bg", -433, 276, 1);
            bg.SetStyle(UIBasicSprite.Type.Sliced);
            bg.SetWH(80f, 80f);
            RgContainer mTipCont = null;
            bg.GetEventLis(true, true).onPress += delegate (GameObject _go, bool _pressed) {
                if (_pressed) {
                    // Places the tooltip 138 right of and 47 below the icon's point, giving (-295,
                    // 229).
                    float mTipX = -433 + 138;
                    float mTipY = 276 - 47;
                    // Destroys any earlier tooltip first, so repeated presses never stack popups.
                    mTipCont = UtilG.Destory(mTipCont);
                    mTipCont = RgCreator.CreateContainer(leftTopCont, "tTipCont", mTipX, mTipY, 2);
                    ShowSkillDesc(_rdSkill, mTipCont);
                } else {
                    mTipCont = UtilG.Destory(mTipCont);
                }
            };
            // The texture path and name are built from the skill id, so each skill needs an
            // icon_<id> texture.
            RgTexture icon = RgCreator.CreateTexture(leftTopCont, "internalNGUI/Textures/Skill/icon_" + _rdSkill.id, "icon_" + _rdSkill.id, -433, 276, 2);
            icon.SetWH(65, 65);
        }

        // 初始化卡牌
        public void InitCard() {
            // Needs World.instance.policyCenterWe to be ready. The hot-area click and the auto
            // button rely on policyCardUser being set here.
            policyCardUser = World.instance.policyCenterWe.policyCard.policyCardUser;
            mCardList = policyCardUser.cardList;
            mCardInLibList = policyCardUser.cardInLibList;
            mCardInUseArr = policyCardUser.cardInUseArr;

            //mCardInUseArr 始终公用
            int len = Mathf.Max(1, World.instance.policyCenterWe.unitList.Count);
            mCardInUseContArr.Clear();
            float wpad = 111;
            // Centers the row by shifting half a slot per missing unit out of 5. With len 5 the
            // start is 246 and the slots run 246, 135, 24, -87, -198. With len 3 the start is 135,
            // giving 135, 24, -87.
            float XSatrt = 246 - (5 - len) * wpad * 0.5f;
            for (int i = 0; i < len; i++) {
                RgContainer tCont = RgCreator.CreateContainer(cont, "CardCont", XSatrt - wpad * i, -210, 0);
                mCardInUseContArr.Add(tCont);
            }
        }

        // 卡牌信息
        public void UpdateCardDesc(UCard _uCard, bool _show) {
            // Shows the description of a card's skill above the card, or removes it. Only one
            // popup exists at a time in subDescCont.
            if (_show) {
                subDescCont = UtilG.Destory(subDescCont);
                float tX = _uCard.parentView.X + 129;
                float tY = _uCard.parentView.Y + 168;
                // Pulls popups back in from the right edge. With idxInMenu 2, an x of 300 becomes
                // 160. With idxInMenu 0 it becomes 220.
                if (tX > 160) {
                    tX = 160 + (2 - _uCard.idxInMenu) * 30;
                }
                subDescCont = RgCreator.CreateContainer(cont, "SubDescCont", tX, tY, 2);
                ShowSkillDesc(_uCard.dSkill.rdSkill, subDescCont);
            } else {
                subDescCont = UtilG.Destory(subDescCont);
            }
        }

        // 卡牌信息
        private void ShowSkillDesc(RDSkill _rdSkill, RgContainer _cont) {
            // Draws a skill card into _cont: background, name, wrapped description, then a badge
            // for each description key that has a style. Callers create and destroy _cont
            // themselves.
            RgSprite tSubDescBg = RgCreator.CreateSprite(_cont, "internalNGUI/Atlas/Fight/Fight", "skill_desc_bg", -83f, 42f, 51, UIWidget.Pivot.TopLeft);
            tSubDescBg.SetStyle(UIBasicSprite.Type.Sliced);
            RgLabel tSubDescNameTxt = RgCreator.CreateText(_cont, _rdSkill.name, -23.3f, 19, 53, 25);
            tSubDescNameTxt.FontSize = 21;
            tSubDescNameTxt.SetColor(0xF39700FF);
            tSubDescNameTxt.SetShadow();
            tSubDescNameTxt.FontStyle = FontStyle.Bold;
            RgLabel tSubDescTxt = RgCreator.CreateText(_cont, "", -57, -13f, 53, 20, UIWidget.Pivot.TopLeft);
            tSubDescTxt.FontSize = 20;
            tSubDescTxt.SetMaxWidth(230);
            tSubDescTxt.SpacingX = 1;
            tSubDescTxt.Text = _rdSkill.desc.Trim();
            tSubDescTxt.SetShadow();
        

            // Must come after the text is set, so the label's Height reflects wrapping at width
            // 230. The background is 65 units taller than the text.
            tSubDescBg.SetWH(270, 65 + tSubDescTxt.Height);


            List<int> _li = new List<int>();
            // The list only acts as a gate. Badges are drawn only when it is non-null and
            // non-empty.
            _li = _rdSkill.SkillBuffStyle();
          
            // Maps a style number from 1 to 4 to the badge text colour. Only styles in that range
            // reach the lookup.
            Dictionary<int, uint> _hash = new Dictionary<int, uint>() { { 1, 0x7ECEF4FF }, { 2, 0x94F4A4FF }, { 3, 0xD8D8D8FF }, { 4, 0xFF63FFFF } };
            if (_li != null&&_li.Count>0) {
                int j = 0;
                // j counts badges actually drawn, so they pack left to right from x 96 in steps of
                // 94 (96, then 190). Keys whose style is 0 or outside 1 to 4 are skipped and leave
                // no gap.
                for (int i = 0; i <_rdSkill.descKeys.Length; i++) {
               
                    int _desc=_rdSkill.BuffStyleStr(_rdSkill.descKeys[i]);
                    if (_desc==0)
                        continue;
                    else if (_desc>=1&&_desc<=4) {
                        float QX = 96+j*94;
                        float QY = 51;
                        RgSprite _QJBG = RgCreator.CreateSprite(_cont, "internalNGUI/Atlas/Fight/Fight", "skill_desc_key", QX, QY, 51, UIWidget.Pivot.Center);
                        // The sprite name is built from the style number, so each style needs a
                        // matching atlas sprite.
                        RgSprite _ST = RgCreator.CreateSprite(_cont, "internalNGUI/Atlas/Fight/Fight", "skill _style_"+ _desc, QX-41, QY, 52, UIWidget.Pivot.Center);
                        RgLabel _QJText = RgCreator.CreateText(_cont, _rdSkill.descKeys[i] + "", QX, QY, 53, 25);
                        _QJText.FontSize = 21;
                        _QJText.SetColor(_hash[_desc]);
                        _QJText.SetShadow();
                        j++;
                    }
                }
            }
        }

        // 刷新地图进度标记
        public void UpdateMapProgressFlag(int _current, int _total) {
            // Writes the text as current/total; for example 3 and 10 give "3/10".
            if (mProgress != null && mProgress.Text != null) {
                mProgress.Text = "" + _current + "/" + _total;
            }
        }


        //更新战斗timeout文字
        public void UpdateTimeOutTip(string _str) {
            // A null or empty string hides the tip. Any other string shows it with that text.
            if (!string.IsNullOrEmpty(_str)) {
                mTimeOutTip.active = true;
                mTimeOutTip.Text = _str;
            } else {
                mTimeOutTip.Text = _str;
                mTimeOutTip.active = false;
            }
        }

        // 更新BOSS血量
        public void UpdateBossBlood(Unit _unit, float _rate) {
            // On the first call this hides the map panel, builds the bar and hides both corner
            // panels. Later calls only resize the bars and shake them.
            if (mapCont != null && mapCont.tf != null) {
                mapCont.active = false;
            }
            float maxWidth = Cf.screenToAppWidth - 50;
            if (bossBloodCont == null) {
                bossBloodCont = RgCreator.CreateContainer(this, "BossBloodCont", 0, 0, -10);
                bossBloodSubCont = RgCreator.CreateContainer(bossBloodCont, "bossBloodSubCont", 0, 0);
                bossBloodBuffCont = RgCreator.CreateContainer(bossBloodCont, "bossBloodBuffCont", -420, 240);
                bossBloodFloatCont = RgCreator.CreateContainer(bossBloodCont, "bossBloodFloatCont", 0, 200);
                RgSprite bossSp = RgCreator.CreateSprite(bossBloodSubCont, "internalNGUI/Atlas/Fight/Fight", "boss_flag", -473.7f, 311, 4, UIWidget.Pivot.TopLeft);
                bossSp.RegulateAdapter(UIWidget.Pivot.TopLeft);
                RgSprite bloodSp = RgCreator.CreateSprite(bossBloodSubCont, "internalNGUI/Atlas/Fight/Fight", "boss_bar_mask", -470, 311, 1, UIWidget.Pivot.TopLeft);
                bloodSp.SetStyle(UIBasicSprite.Type.Sliced);
                bloodSp.SetWH(Cf.screenToAppWidth-10, 37);
                bloodSp.RegulateAdapter(UIWidget.Pivot.TopLeft);

                KeyValuePair<string, string> elementNew = UtilItem.GetElementIconSmallNew(_unit.dUnit.rdunit.element, true);
                RgSprite monsterElementSp = RgCreator.CreateSprite(bossBloodSubCont, elementNew.Value, elementNew.Key, 438.5f, 312, 4, UIWidget.Pivot.TopLeft);
                monsterElementSp.SetWH(40, 36);
                monsterElementSp.RegulateAdapter(UIWidget.Pivot.TopRight);

                mBossBloodTweenBar = RgCreator.CreateSprite(bossBloodSubCont, "internalNGUI/Atlas/Fight/Fight", "boss_bar_red", -450, 301, 2, UIWidget.Pivot.TopLeft);
                mBossBloodTweenBar.SetStyle(UIBasicSprite.Type.Sliced);
                mBossBloodTweenBar.SetWH(maxWidth, 15);
                mBossBloodTweenBar.SetAlpha(0.4f);
                mBossBloodTweenBar.RegulateAdapter(UIWidget.Pivot.TopLeft);
                mBossBloodBar = RgCreator.CreateSprite(bossBloodSubCont, "internalNGUI/Atlas/Fight/Fight", "boss_bar_red", -450, 301, 3, UIWidget.Pivot.TopLeft);
                mBossBloodBar.SetStyle(UIBasicSprite.Type.Sliced);
                // The initial width is replaced right away by the width computed from _rate below.
                mBossBloodBar.SetWH(maxWidth - 50, 15);
                mBossBloodBar.RegulateAdapter(UIWidget.Pivot.TopLeft);
                leftTopCont.active = false;
                rightTopCont.active = false;
            }
            // Width scales linearly with _rate. For an app width of 1136, maxWidth is 1086, so a
            // rate of 0.5 gives 543. Values outside 0 to 1 are not clamped here.
            float tWidth = maxWidth * _rate;
            mBossBloodBar.Width = tWidth;

            TweenWidth tw = mBossBloodTweenBar.SetTweenTowardWidth((int)tWidth, 0.5f);
            tw.method = UITweener.Method.EaseOut;

            // The bar container shakes on every health update.
            UtilUI.SetShakeEffectWithAtten2(bossBloodSubCont, 10, 16, 5.2f, 8);
        }


        /// <summary>
        /// Each button is null-checked, because SetGameAuto can return early and SetBtnHelp creates
        /// its sprites only when called.
        /// </summary>
        public void SetBtnShow(bool _show) {
            if (mButtonPauseBg != null)
                mButtonPauseBg.active = _show;
            if (mButtonPause != null)
                mButtonPause.active = _show;
            if (mButtonAutoBg != null)
                mButtonAutoBg.active = _show;
            if (mButtonAuto != null)
                mButtonAuto.active = _show;
            if (mButtonHelpBg != null)
                mButtonHelpBg.active = _show;
            if (mButtonHelp != null)
                mButtonHelp.active = _show;
        }

        //设置游戏中暂停按钮
        private void SetPauseBtn() {
            // Creates the button once and then refreshes its alpha on every call.
            // SetPauseNextState calls this again after each toggle.
            if (mPauseCont == null) {
                mPauseCont = RgCreator.CreateContainer(infoCont, "mPauseCont", -445, -284);
                mButtonPauseBg = RgCreator.CreateSprite(mPauseCont, "internalNGUI/Atlas/Fight/Fight", "fight_btn_bg_white", 0, 0, 1);
                mButtonPause = RgCreator.CreateSprite(mPauseCont, "internalNGUI/Atlas/Fight/Fight", "fight_btn_pause", 0, 0, 2);
                mButtonPauseBg.GetEventLis(true).onClick += delegate (GameObject go) {
                    // Any zero timeScale shows the busy prompt instead of toggling. That includes
                    // the zero this button sets itself, so resuming has to come through a direct
                    // SetPauseNextState call.
                    if (Time.timeScale == 0) {
                        UWinTool.ShowTextPrompt(this, "稍等,有點忙", 10);
                        return;
                    } else {
                        SetPauseNextState();
                    }
                };
            }
            // Full alpha marks the paused state and half alpha marks running.
            if (mIsPaused) {
                mButtonPause.SetAlpha(1f);
                mButtonPauseBg.SetAlpha(1f);
            } else {
                mButtonPause.SetAlpha(0.5f);
                mButtonPauseBg.SetAlpha(0.5f);
            }
        }

        //设置暂停按钮
        public void SetPauseNextState() {
            // The current timeScale must be cached before it is set to 0. Otherwise resume would
            // restore 0 and the fight would stay frozen.
            mIsPaused = !mIsPaused;
            if (mIsPaused) {
                mRt.UpdateWinFightSet();
                mCachedTimeScaleWhenPause = Time.timeScale;
                Time.timeScale = 0;
            } else {
                mRt.RemoveWinFightSet();
                Time.timeScale = mCachedTimeScaleWhenPause;
            }
            SetPauseBtn();
        }


        //设置新手引导战斗暂停和继续游戏
        public void SetGuideFightGamePause(bool _isbool) {
            // Sets timeScale directly without touching mIsPaused or the cached speed. Resuming
            // always goes to 1, whatever the speed was before.
            if (_isbool) {
                Time.timeScale = 0;
            } else {
                UtilG.Log("mIsPaused=========设置新手引导战斗暂停和继续游戏=========" + mIsPaused);
                Time.timeScale = 1;
            }
        }

        //设置帮助按钮
        private void SetBtnHelp() {
            // The handler flips mIsHelp and slides the corner panels. When off, the right panel
            // moves to x 200 and the left to -200. When on, both return to 0. It then calls this
            // method again only to refresh the alpha.
            if (mButtonHelp == null) {
                mButtonHelpBg = RgCreator.CreateSprite(infoCont, "internalNGUI/Atlas/Fight/Fight", "fight_btn_bg_white", -445, -214, 1);
                mButtonHelp = RgCreator.CreateSprite(infoCont, "internalNGUI/Atlas/Fight/Fight", "fight_btn_help", -445, -214, 2);
                mButtonHelpBg.GetEventLis(true).onClick += delegate (GameObject go) {
                    mIsHelp = !mIsHelp;
                    if (mIsHelp) {
                        rightTopCont.SetTweenTowardPos(0, rightTopCont.Y, 0.2f);
                        leftTopCont.SetTweenTowardPos(0, leftTopCont.Y, 0.2f);
                    } else {
                        rightTopCont.SetTweenTowardPos(200, rightTopCont.Y, 0.2f);
                        leftTopCont.SetTweenTowardPos(-200, leftTopCont.Y, 0.2f);
                    }
                    SetBtnHelp();
                };
            }
            if (mIsHelp) {
                mButtonHelp.SetAlpha(1f);
                mButtonHelpBg.SetAlpha(1f);
            } else {
                mButtonHelp.SetAlpha(0.5f);
                mButtonHelpBg.SetAlpha(0.5f);
            }
        }

        public void SetGameAuto() {
            // When the guide is on and reports Step_fifteen, only level 100104 continues. Every
            // other level returns before the button is created or refreshed.
            if (Cf.IS_GUIDE) {
                if (Cf.IsHaveGuide(Cf.GuideStep.Step_fifteen)) {
                    if (UtilValueClass.tLevel.id == 100104) {

                    } else {
                        return;
                    }
                }
            }

            if (mAutoCont == null) {
                mAutoCont = RgCreator.CreateContainer(infoCont, "mAtuoCont", -445, -214);
                mButtonAutoBg = RgCreator.CreateSprite(mAutoCont, "internalNGUI/Atlas/Fight/Fight", "fight_btn_bg_white", 0, 0, 1);
                mButtonAuto = RgCreator.CreateSprite(mAutoCont, "internalNGUI/Atlas/Fight/Fight", "fight_btn_zidong", 0, 0, 2);
                mButtonAutoBg.GetEventLis(true).onClick += delegate (GameObject go) {
                    // Flips manual control and shows a tip. It stores the inverse of usable, so
                    // cachedFightAutoState true means auto is on. It then calls itself again to
                    // refresh the alpha.
                    policyCardUser.usable = !policyCardUser.usable;
                    UWinTool.ShowTextTip(mAutoCont, policyCardUser.usable ? Lang.inst().Get(2, 733) : Lang.inst().Get(2, 734), 0, 119);
                    Dt.inst.cachedFightAutoState = !policyCardUser.usable;
                    SetGameAuto();
                };
            }
            // 战斗中并且设置为false， 那么可操作颜色白
            if (policyCardUser != null && !policyCardUser.usable) {
                mButtonAuto.SetAlpha(1f);
                mButtonAutoBg.SetAlpha(1f);
            }
            // 未战斗中， 且有权限。
            else if (policyCardUser == null) {
                bool isAutoForFight = Dt.inst.cachedFightAutoState;
                if (isAutoForFight) {
                    mButtonAuto.SetAlpha(1f);
                    mButtonAutoBg.SetAlpha(1f);
                } else {
                    mButtonAuto.SetAlpha(0.5f);
                    mButtonAutoBg.SetAlpha(0.5f);
                }
            }
            else {
                mButtonAuto.SetAlpha(0.5f);
                mButtonAutoBg.SetAlpha(0.5f);
            }
        }

        /// <summary>
        /// The overlay stays visible while any card is listed. For example: A on, B on, then A off
        /// still shows it; B off hides it. Removing a card that is not listed changes nothing.
        /// </summary>
        public void SetCover(UCard _ucard, bool _show) {
            if (_show) {
                if (!mCachedListForCover.Contains(_ucard)) {
                    mCachedListForCover.Add(_ucard);
                }
            } else {
                if (mCachedListForCover.Contains(_ucard)) {
                    mCachedListForCover.Remove(_ucard);
                }
            }

            if (mCachedListForCover.Count > 0) {
                if (mCoverByThrow == null) {
                    // Created lazily on first need and later only shown or hidden, never rebuilt.
                    mCoverByThrow = RgCreator.CreateSprite(this, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 0);
                    mCoverByThrow.SetStyle(UIBasicSprite.Type.Sliced);
                    mCoverByThrow.SetWH(Cf.screenToAppWidth + 20, Cf.screenToAppHeight + 20);
                    mCoverByThrow.SetColor(0x00000033);
                    mCoverByThrow.GetCollider();
                } else {
                    mCoverByThrow.active = true;
                }
            } else if (mCoverByThrow != null) {
                mCoverByThrow.active = false;
            }
        }

        /// <summary>
        /// Lights points below floor(_current), shows empty frames up to _total, and hides the
        /// rest. With current 3.7 and total 6, points 0 to 2 are lit, 3 to 5 are empty frames and 6
        /// to 14 are hidden.
        /// </summary>
        public void UpdatePower(float _current, float _total) {
            int currentNum = 0;
            int tempTotal = 0;
            for (int i = 0; i < mPointList.Count; i++) {
                if (i < Mathf.FloorToInt(_current)) {
                    if (mPointList != null) {
                        mPointList[i].cont.active = true;
                        mPointList[i].ShowPoint(true);
                        currentNum++;
                    }
                } else {
                    // _total is compared as a float, so a total of 5.5 still shows slot 5.
                    if (i < _total) {
                        if (mPointList != null) {
                            mPointList[i].cont.active = true;
                            mPointList[i].ShowPoint(false);
                            tempTotal++;
                        }
                    } else {
                        if (mPointList != null) {
                            mPointList[i].ShowPoint(false);
                            mPointList[i].cont.active = false;
                        }
                    }
                }
            }
            // Plays effects only when the integer part rises. Going from 2.x to 4.x flashes points
            // 2 and 3. Nothing plays when the previous value is 0 or below, and indices past the
            // list are skipped.
            if (Mathf.FloorToInt(lastLeftPointNum) != Mathf.FloorToInt(_current)) {
                if (Mathf.FloorToInt(lastLeftPointNum) < Mathf.FloorToInt(_current)) {
                    for (int i = Mathf.FloorToInt(lastLeftPointNum); i < Mathf.FloorToInt(_current); i++) {
                        if (lastLeftPointNum > 0) {
                            if (mPointList != null && mPointList.Count - 1 >= i) {
                                mPointList[i].PlayEffect();
                            }
                        }
                    }
                }
                // Stored only when the integer part changes. Going from 3.2 to 3.8 leaves 3.2
                // stored.
                lastLeftPointNum = _current;
            }
        }

        /// <summary>
        /// One power slot: a 36-unit grey frame with a 25-unit light sprite on top that starts
        /// hidden.
        /// </summary>
        public class PowerPoint {
            public int index;
            public RgContainer parent;
            public Vector2 pos;
            public RgContainer cont;
            private RgSprite frame;
            private RgSprite point;
            private GameObject effect;

            public PowerPoint(RgContainer _parent, Vector2 _pos, int _index) {
                index = _index;
                parent = _parent;
                pos = _pos;
                Init();
            }

            /// <summary>
            /// Each part is created only if it is missing, so calling Init again adds no
            /// duplicates.
            /// </summary>
            private void Init() {
                if (cont == null) {
                    cont = RgCreator.CreateContainer(parent, "cont", pos.x, pos.y);
                }
                if (frame == null) {
                    frame = RgCreator.CreateSprite(cont, "internalNGUI/Atlas/Fight/Fight", "power_point_grey", 0, 0, 1);
                    frame.SetWH(36, 36);
                }
                if (point == null) {
                    point = RgCreator.CreateSprite(cont, "internalNGUI/Atlas/Fight/Fight", "power_point_light", 0, 0, 2);
                    point.active = false;
                    point.SetWH(25, 25);
                }
            }

            public void ShowPoint(bool _show) {
                if (point != null && point.tf != null) {
                    point.active = _show;
                }

            }

            /// <summary>
            /// Destroys the previous effect before spawning a new one, so each point keeps at most
            /// one. The new effect is put on Layer_UI across its whole hierarchy.
            /// </summary>
            public void PlayEffect() {
                GameObject.Destroy(effect);
                effect = Util3D.PlayParticleEffect(cont.tf, "Effect/Rg/Prefab/tilicaobaodian/tilicaobaodian", new Vector3(0f, 0f, 0f));
                UtilG.SetTreeLayer(effect.transform, "Layer_UI");
            }

            /// <summary>
            /// Moves the slot horizontally and keeps its y and a z of 0.
            /// </summary>
            public void ChangePos(float _x) {
                pos = new Vector2(_x, pos.y);
                cont.tf.localPosition = new Vector3(pos.x, pos.y, 0f);
            }
        }

        /// <summary>
        /// Shows a speech bubble. _type 1 uses skill lines and 2 uses death lines; any other type
        /// draws nothing. _bool true puts the bubble on the left. Random.Range with ints excludes
        /// the upper bound, so _random is 1, 2 or 3.
        /// </summary>
        public void UpdateFightSay(RDUnit _unit, int _type, bool _bool) {
            RgContainer Cont = null;
            RgSprite BGSp = null;
            RgTexture Icon = null;

            KeyValuePair<string, string> headInfo = UtilItem.GetUIHeadInfo(_unit);//bg_fd 头像底板
            string _desc = string.Empty;
            int _random = UnityEngine.Random.Range(1, 4);
          
            FightSayItem _fightSayData = RDUnitFightSay.GetUnitFightSayData(_unit.kindId);
            float _time = 1.7f;
            float tBGValue = 0.2f;
            if (_type == 1) {
                if (_random==1) {
                    _desc=_fightSayData.skillSay1;
                }else if (_random == 2) {
                    _desc = _fightSayData.skillSay2;
                }
                else if (_random == 3) {
                    _desc = _fightSayData.skillSay3;
                }
                if (_bool) {
                    // Wraps the row index, giving three rows. Left rows sit at y 180, 90 and 0.
                    // Right rows use 155, 65 and -25.
                    if (mLeftId > 2) {
                        mLeftId = 0;
                    }

                 

                    // The bubble starts at x -725 and slides 300 units inward over 0.2.
                    Cont = RgCreator.CreateContainer(mFightSayLeftCont, "tCont", -725, 180 - 90 * mLeftId);
                    Icon = RgCreator.CreateTexture(Cont, headInfo.Value, headInfo.Key, 0f , -42f,4, UIWidget.Pivot.Bottom);//内部有头像宽高比例
                    Icon.SetScale(0.8f);
                   BGSp = RgCreator.CreateSprite(Cont, "internalNGUI/Atlas/Base/Base", "panel_box_3", -9, 0f, 1, UIWidget.Pivot.Left);
                    BGSp.SetStyle(UIBasicSprite.Type.Sliced);
                    BGSp.SetWH(200, 76);

                    RgLabel ScText = RgCreator.CreateText(Cont, _desc, 39f, 0f, 7, 20, UIWidget.Pivot.Left);
                    ScText.SetMaxWidth(145);

                    object[] _arr = new object[] { Cont, Icon, BGSp, ScText };
                    // mIndex keys the entry and is passed as the delay argument, so the removal
                    // after 1.7 finds this exact bubble.
                    mFightSayLeftContList.Add(mIndex, _arr);
                    mFightSayLeftCont.RegisterDelay((object[] _obj) => {
                        int _tID = (int)_obj[0];
                      RemoveFightSayCont(true, _tID);
                    }, _time, mIndex);
                    mIndex++;
                    Cont.SetTweenPos(_disX: 300, _disY: 0, duration: tBGValue);
                    mLeftId++;
                } else {
                    if (mRightId > 2) {
                        mRightId = 0;
                    }
                    // The mirror of the left case: the bubble starts at x 585 and slides 300 units
                    // the other way.
                    Cont = RgCreator.CreateContainer(mFightSayRightCont, "tCont",585, 155-90 * mRightId);
                    Icon = RgCreator.CreateTexture(Cont, headInfo.Value,headInfo.Key, 0f, -42,4, UIWidget.Pivot.Bottom);
                    Icon.SetScale(0.8f);
                    BGSp = RgCreator.CreateSprite(Cont, "internalNGUI/Atlas/Base/Base", "panel_box_3", -9, 0f, 1, UIWidget.Pivot.Left);
                    BGSp.SetStyle(UIBasicSprite.Type.Sliced);
                    BGSp.SetWH(200, 76);
                    RgLabel ScText = RgCreator.CreateText(Cont, _desc, 39f, 0f, 7, 20, UIWidget.Pivot.Left);
                    ScText.SetMaxWidth(145);

                    object[] _arr = new object[] { Cont, Icon, BGSp, ScText};
                    mFightSayRightContList.Add(mIndex, _arr);
                    mFightSayLeftCont.RegisterDelay((object[] _obj) => {
                        int _tID = (int)_obj[0];
                       RemoveFightSayCont(false, _tID);
                    }, _time, mIndex);
                    mIndex++;
                    Cont.SetTweenPos(_disX: -300, _disY: 0, duration: tBGValue);
                    mRightId++;
                }
            } else if (_type == 2) {
                // The death branch repeats the skill branch's layout and timing and differs only
                // in which three lines it picks from.
                if (_random == 1) {
                    _desc = _fightSayData.deathSay1;
                } else if (_random == 2) {
                    _desc = _fightSayData.deathSay2;
                } else if (_random == 3) {
                    _desc = _fightSayData.deathSay3;
                }
                if (_bool) {
                    if (mLeftId > 2) {
                        mLeftId = 0;
                    }
              
                    Cont = RgCreator.CreateContainer(mFightSayLeftCont, "tCont", -725, 180 - 90 * mLeftId);
                    Icon = RgCreator.CreateTexture(Cont, headInfo.Value, headInfo.Key, 0f, -42f, 4, UIWidget.Pivot.Bottom);
                    Icon.SetScale(0.8f);
                    BGSp = RgCreator.CreateSprite(Cont, "internalNGUI/Atlas/Base/Base", "panel_box_3", -9, 0f, 1, UIWidget.Pivot.Left);
                    BGSp.SetStyle(UIBasicSprite.Type.Sliced);
                    BGSp.SetWH(200, 76);

                    RgLabel ScText = RgCreator.CreateText(Cont, _desc, 39f, 0f, 7, 20, UIWidget.Pivot.Left);
                    ScText.SetMaxWidth(145);

                    object[] _arr = new object[] { Cont, Icon, BGSp, ScText };
               
                    mFightSayLeftContList.Add(mIndex,_arr);
                    mFightSayLeftCont.RegisterDelay((object[] _obj) => {
                        int _tID = (int)_obj[0];
                       RemoveFightSayCont(true, _tID);
                    }, _time, mIndex);
                    mIndex++;
                    Cont.SetTweenPos(_disX: 300, _disY: 0, duration: tBGValue);
                    mLeftId++;
                } else {
                    if (mRightId > 2) {
                        mRightId = 0;
                    }
                   
                    Cont = RgCreator.CreateContainer(mFightSayRightCont, "tCont", 585, 155 - 90 * mRightId);
                    Icon = RgCreator.CreateTexture(Cont, headInfo.Value, headInfo.Key, 0f, -42, 4, UIWidget.Pivot.Bottom);
                    Icon.SetScale(0.8f);
                    BGSp = RgCreator.CreateSprite(Cont, "internalNGUI/Atlas/Base/Base", "panel_box_3", -9, 0f, 1, UIWidget.Pivot.Left);
                    BGSp.SetStyle(UIBasicSprite.Type.Sliced);
                    BGSp.SetWH(200, 76);
                    RgLabel ScText = RgCreator.CreateText(Cont, _desc, 39f, 0f, 7, 20, UIWidget.Pivot.Left);
                    ScText.SetMaxWidth(145);

                    object[] _arr = new object[] { Cont, Icon, BGSp,ScText };
             
                    mFightSayRightContList.Add(mIndex, _arr);
                    mFightSayRightCont.RegisterDelay((object[] _obj) => {
                        int _tID = (int)_obj[0];
                        RemoveFightSayCont(false, _tID);
                    }, _time, mIndex);
                    mIndex++;
                    Cont.SetTweenPos(_disX: -300, _disY: 0, duration: tBGValue);
                    mRightId++;
                }
            }
         
              
        }
        /// <summary>
        /// Fades the icon, background and text over 0.5, then after another 0.5 destroys the
        /// container and drops its dictionary entry. An id that is not present does nothing.
        /// </summary>
        private void RemoveFightSayCont(bool _bool, int _id) {
          

          
            float _time =0.5f;
            RgContainer Cont=null;
            RgTexture Icon=null;
            RgSprite BGSp=null;
            RgLabel ScText=null;
            object[] _obj = null;
            if (_bool) {
                if (mFightSayLeftContList != null && mFightSayLeftContList.Count != 0 && mFightSayLeftContList.ContainsKey(_id)) {
                    _obj =mFightSayLeftContList[_id];
                    Cont = (RgContainer)_obj[0];
                    Icon = (RgTexture)_obj[1];
                     BGSp = (RgSprite)_obj[2];
                    ScText = (RgLabel)_obj[3];
                 
                 
                    Icon.SetTweenTowardAlpha(0f, _time);
                    BGSp.SetTweenTowardAlpha(0f, _time);
                 
                    ScText.SetTweenTowardAlpha(0f, _time);
                  
                    // The delay argument carries { Cont, _id }, and the id read from it is the key
                    // removed.
                    mFightSayLeftCont.RegisterDelay((object[] _objs) => {
                        object[] _tarr = _objs;
                        RgContainer _tCont = (RgContainer)_obj[0];
                        int _tID = (int)_tarr[1];
                        UtilG.Destory(_tCont);
                        mFightSayLeftContList.Remove(_tID);
                    }, _time, new object[] { Cont,_id});
                  
                }
            } else {
                if (mFightSayRightContList != null && mFightSayRightContList.Count != 0&&mFightSayRightContList.ContainsKey(_id)) {
                    _obj = mFightSayRightContList[_id];
                    Cont = (RgContainer)_obj[0];
                    Icon = (RgTexture)_obj[1];
                    BGSp = (RgSprite)_obj[2];
                    ScText = (RgLabel)_obj[3];
                 
                   
                    Icon.SetTweenTowardAlpha(0f, _time);
                    BGSp.SetTweenTowardAlpha(0f, _time);
                 
                    ScText.SetTweenTowardAlpha(0f, _time);
                  
                    mFightSayRightCont.RegisterDelay((object[] _objs) => {
                        object[] _tarr = _objs;
                        RgContainer _tCont = (RgContainer)_obj[0];
                        int _tID = (int)_tarr[1];
                        UtilG.Destory(_tCont);
                        mFightSayRightContList.Remove(_tID);
                    }, _time, new object[] { Cont, _id });
                  
                }
            }
        }
    }

   



}
