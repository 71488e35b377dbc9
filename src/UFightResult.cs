/*
 * Builds and drives the screen shown after a battle, reading battle state from Dt.inst and guide
 * flags from Cf. Init first calls AddStatic to create the shared mFightResult container and copy
 * the team. It then takes one of two paths. On a win or a sweep, UpdateData chains title tweens
 * and delays into AddWinCont, then UnitExpUp. UnitExpUp registers a timed counter callback and
 * then either ReceiveItem (reward texture, then ItemShow once per item) or the finishing step. The
 * finishing step sets isCanClose, then AddFriends, which ends in mFinish. On a loss, AddLoseCont
 * builds the panel and buttons at once; button handlers tear down the battle windows and reload
 * the home scene or reopen team, map or PK windows.
 */
using UnityEngine;
using System.Collections.Generic;

namespace mivitia.VeldeTor {
	/// <summary>
	/// A UI container whose widgets are almost all parented under mFightResult, so removing this
	/// screen takes the whole result display with it.
	/// </summary>
	public class UFightResult : RgContainer {

		/// <summary>
		/// Root UI object used to open and remove the other windows and to schedule frame delays;
		/// set in Init before anything else runs.
		/// </summary>
		public UMain mRt;
		/// <summary>
		/// Parent for the cover layer, panels, labels and buttons of both the win and lose layouts;
		/// created by AddStatic.
		/// </summary>
		public RgContainer mFightResult;

		private RgContainer mFigureItem;

		/// <summary>
		/// Created while a press is held in ShowInfo and destroyed when it is released.
		/// </summary>
		private RgContainer mInfoContainer;//点击信息框

		/// <summary>
		/// Holds the unit icons, level bars and exp labels; UnitExpUp destroys the old one and
		/// creates a fresh one at the start of each call.
		/// </summary>
		public RgContainer mFigureLevUp;

		/// <summary>
		/// One exp label per team slot, for slot indexes 0 to 4; a unit in a later slot gets no
		/// animated label.
		/// </summary>
		private RgLabel tLevelText_1;
		private RgLabel tLevelText_2;
		private RgLabel tLevelText_3;
		private RgLabel tLevelText_4;
		private RgLabel tLevelText_5;
		
		/// <summary>
		/// Tick callback registered by UnitExpUp every 0.05 seconds; it moves each displayed count
		/// one step toward its target.
		/// </summary>
		private MDele.MCallback _addBack;

		private MDele.MCallback mWinBack;

		/// <summary>
		/// Labels of the reward row built in AddWinCont, filled by NumScroll or direct text and
		/// later by _addBack.
		/// </summary>
		private RgLabel tGoldNum;
		private RgLabel tPowerNum;
		private RgLabel tGemNum;
		private RgLabel tPvpHNum;
		/// <summary>
		/// Targets for the _addBack counters; while a target is zero, _addBack leaves that label
		/// untouched.
		/// </summary>
		private int tGemCount = 0;
		private int tGoldCount = 0;
		private int tPowerCount = 0;
		private int tPvpHCount = 0;
		private RDReceive tRd;
		private int tItemCount;

		/// <summary>
		/// Sprites removed one after another, 0.1 seconds apart, by the RemoveBox1 to RemoveBox5
		/// chain.
		/// </summary>
		private RgSprite tBox1;
		private RgSprite tBox2;
		private RgSprite tBox3;
		private RgSprite tBox4;
		private RgSprite tBox5;
		private int tItemIdx = 0;

		/// <summary>
		/// Exp target per team slot, truncated to a whole number in UnitExpUp; zero for units
		/// already at max level.
		/// </summary>
		private float tGetExp1 = 0f;
		private float tGetExp2 = 0f;
		private float tGetExp3 = 0f;
		private float tGetExp4 = 0f;
		private float tGetExp5 = 0f;

		/// <summary>
		/// Running displayed values for gold, gem, power and the start_icon count, advanced by
		/// _addBack.
		/// </summary>
		private int tg;
		private int tm;
		private int tp;
		private int th;

		/// <summary>
		/// Running displayed exp per slot; each tick adds one tenth of the matching tGetExp value.
		/// </summary>
		private float tJingyan1 = 0f;
		private float tJingyan2 = 0f;
		private float tJingyan3 = 0f;
		private float tJingyan4 = 0f;
		private float tJingyan5 = 0f;
		private float level_num_1 = 0;
		private float level_num_2 = 0;

		private bool isLevel = true;

		private RgContainer mSubmitAlertCont;

		/// <summary>
		/// Snapshot of Dt.inst.chooseFightTeamer taken in AddStatic, before UnitExpUp can remove
		/// the friend's unit from that list.
		/// </summary>
		private List<RDUnit> mCachedRDUnitList = new List<RDUnit>();

		private RgContainer mAddFriendsCont;
		/// <summary>
		/// Set to true when the reward sequence ends (or at once on the lose screen); BackClick and
		/// XiangqianRune return early while it is false, except in the modes they exempt.
		/// </summary>
		private bool isCanClose;//是否可以点击右下角的三个按钮
		
		private float mShowInfoBgHight;//描述框的高度提示
		private RgLabel mClickPrompt;

		/// <summary>
		/// Queue of reward objects of mixed types (RDEssence, RDItem, RDUnit, RDRune); ItemShow
		/// always shows the head and removes it once it is confirmed.
		/// </summary>
		private List<object> mItemList = new List<object>();

		private RgContainer mAgainCont;

		private DNetCleanOut mSaodangDate;
		/// <summary>
		/// Copy of Dt.inst.dReceive built in AddWinCont; it stays null when there is no receive
		/// data, and then the reward texture sequence is skipped.
		/// </summary>
		private RDReceive mReceive;

		/// <summary>
		/// Closure stored by TaskBoxData; AddFriends, its ignore button and AddFriendSuccess invoke
		/// it as the last step of the screen.
		/// </summary>
		private MDele.MCallback mFinish;

		#region Init

		/// <summary>
		/// Must run once, right after the screen is created; AddStatic has to come first because
		/// every later builder parents its widgets to mFightResult.
		/// </summary>
		public void Init (UMain _uMain) {

			mRt = _uMain;

			AddStatic ();

			// A sweep always shows the win layout, without checking Dt.inst.isWinOrLoser.
			if (Cf.IS_CLEANOUT) {

				mSaodangDate = Dt.inst.dCleanOut;

				UpdateData ();

			} 
			else
			{
				
				if (Dt.inst.isWinOrLoser == World.Result.Win) {

					UtilG.LogWarning("Cf.GUIDE_STEP=============UFightResult============" + Cf.GUIDE_STEP);

					// Only the level with id 100107 tells the SDK object that the guide is
					// finished, and only when that object exists.
					if (Dt.inst.currentLevel != null && Dt.inst.currentLevel.id == 100107) {

						UtilG.Log ("Dt.inst.currentLevel.id================" + Dt.inst.currentLevel.id);

						if (VeldeTor.instance.theSDK != null) {
							VeldeTor.instance.theSDK.onGuideFinish ();
						}
						
					}

					UpdateData ();

				} 
				else 
				if (Dt.inst.isWinOrLoser == World.Result.Lose) {

					// Guide prompts after a loss are only offered for Map battles; City and PK
					// losses just show the panel.
					AddLoseCont ();

					if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.Map) {
						LoserGuide ();
					}

				} 
				else 
				{
					// With no result set, neither layout is built, so the screen has no buttons to
					// leave by.
					UtilG.LogWarning("UFightResult Init 尚未有战斗结果, 出现这个,会卡住, Dt.inst.isWinOrLoser = " + Dt.inst.isWinOrLoser);
				}

			}
			
		}

		/// <summary>
		/// Picks a guide step to start after a loss. UWinTool.LoserGuideCondition(0) returns an
		/// array whose element 0 is an int style; element 1 holds an RDUnit for style 2 and element
		/// 2 an RDRune for style 3. Each case only switches the guide when Cf.IsHaveGuide reports
		/// that step, and it resets GUIDE_STEP_IDX to 1 before UpdateGuide.
		/// </summary>
		private void LoserGuide () {

			if (Cf.IS_GUIDE) {
				
				// Once IsHaveGuide reports Step_twelve_one, none of the loss guides below are
				// started.
				if (Cf.IsHaveGuide (Cf.GuideStep.Step_twelve_one)) {
					return;
				}

				object[] loser = UWinTool.LoserGuideCondition (0);

				if (loser == null) {
					return;
				}

				// Element 0 must be a boxed int, or this cast throws; style values other than 1, 2
				// and 3 start nothing.
				int style = (int)loser[0];


				switch (style) {

				case 1:
					if (Cf.IsHaveGuide (Cf.GuideStep.Step_eight)) {
						Cf.GUIDE_STEP = Cf.GuideStep.Step_eight;
						Cf.GUIDE_STEP_IDX = 1;
						UI.instance.uMain.UpdateGuide ();
					}
					break;
				case 2:
					RDUnit _rdUnit = (RDUnit)loser[1];

					if (Cf.IsHaveGuide (Cf.GuideStep.Step_sixteen) && _rdUnit != null) {
						Cf.GUIDE_STEP = Cf.GuideStep.Step_sixteen;
						Cf.GUIDE_STEP_IDX = 1;
						UI.instance.uMain.UpdateGuide ();	
					}
					break;
				case 3:
					RDRune _rdRune = (RDRune)loser[2];

					if (Cf.IsHaveGuide (Cf.GuideStep.Step_eight_two) && _rdRune != null) {
						Cf.GUIDE_STEP = Cf.GuideStep.Step_eight_two;
						Cf.GUIDE_STEP_IDX = 1;
						UI.instance.uMain.UpdateGuide ();
					}
					break;

				}

			}
			
		}

		/// <summary>
		/// Creates mFightResult at y = -10 with a cover layer, copies the chosen team into
		/// mCachedRDUnitList, and hides the world map panel (false) when a world map exists.
		/// </summary>
		void AddStatic () {
			//灰色的底

			mFightResult = RgCreator.CreateContainer (this, "mFightResult", 0, -10);
			UtilUI.CreateCoverLayer (mFightResult, 1);

			foreach (RDUnit tUnit in Dt.inst.chooseFightTeamer) {
				mCachedRDUnitList.Add(tUnit);
			}

            if (mRt.uWorldMap != null)
            {
                mRt.uWorldMap.HidePanel(false);
            }

		}
		
		/// <summary>
		/// Stores the award step in mFinish instead of running it, so it fires only after items and
		/// the friend dialog are done. For Map battles whose level id ends in 7 (for example 100107
		/// % 10 == 7), a confirm alert comes first and the award is granted from its callback.
		/// Otherwise GetSpeacialAward runs directly. The closure captures _list, so the caller's
		/// list is read when mFinish runs, not when this is called.
		/// </summary>
		public void TaskBoxData(List<object> _list){
			mFinish = delegate(){
				if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.Map) {

					int levelId = UtilValueClass.GetBlockValue ().vLevel.id;

					if (levelId % 10 == 7) {
						UWinTool.ShowSubmitAlert (mFightResult, Lang.inst ().Get (2, 56), 20, delegate() {
							UWinTool.GetSpeacialAward (SpeacialAward.Map, _list, UI.instance.uMain);
						});
					} 
					else 
					{
						UWinTool.GetSpeacialAward (SpeacialAward.Map, _list, UI.instance.uMain);
					}
						
				} 
				else 
				{
					UWinTool.GetSpeacialAward (SpeacialAward.Map, _list, UI.instance.uMain);
				}
			};
			
		}

		#region 战斗结果按钮
		/// <summary>
		/// Lays out the result buttons. The retry button is added for Map and City battles unless
		/// the Step_four_one guide is pending. On a win, the right-hand slot is either the
		/// next-level button or, when no next level exists, the home button. The three small icon
		/// buttons sit higher on a win (y -145/-135) than on a loss (y -260/-250), where the rune
		/// button also pulses.
		/// </summary>
		private void ResultBtn(RgContainer _parent) {

			bool isChongxin = true;

			if (Cf.IS_GUIDE) {
				UtilG.Log ("Cf.GUIDE_STEP============ResultBtn===三个按钮==============" + Cf.GUIDE_STEP);
				UtilG.Log ("Cf.GUIDE_STEP_IDX============ResultBtn===三个按钮==============" + Cf.GUIDE_STEP_IDX);
				UtilG.Log ("Cf.GUIDE_STEP============ResultBtn===三个按钮==============" + UtilG.Int (Cf.GUIDE_STEP));
				if (Cf.IsHaveGuide (Cf.GuideStep.Step_four_one)) {
					isChongxin = false;
					//不显示重新挑战
				} 

			}

			if (isChongxin) {

				if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.Map || Dt.inst.mapOrCity == Cf.MapOrCityEnum.City) {
					//再次挑战按钮
					BtnCont (_parent, "chongxintiaozhan_1", -396, -260, 10, AgainClick);

					if (Dt.inst.isWinOrLoser == World.Result.Win) {

						// GetNexByLevels takes 2 for Map and 1 for City; NextLevelClick uses the
						// same pairing. A result above 0 means a next level exists.
						int style = 0;

						if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.Map) {
							style = 2;
						} else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.City) {
							style = 1;
						}
						
						if(UtilValueClass.GetNexByLevels(style) > 0)
						{
							UtilG.Log("style  = " + style + ", UtilValueClass.GetNexByLevels(style) = " + UtilValueClass.GetNexByLevels(style));
							BtnCont (_parent, "xiayiguan_1", 394, -260, 10, NextLevelClick);
						}
						else
						{
							BtnCont (_parent, "huidaozhucheng", 394, -260, 10, BcakHomeClick);
						}
						
					}

				}

			}

			// A draw or unset result adds none of these buttons, so the screen cannot be left.
			if (Dt.inst.isWinOrLoser == World.Result.Win) {
				BtnCont (_parent, "home_btn_map", 178.6f, -145, 10, BackClick, null, true);
				BtnCont (_parent, "home_btn_huicheng", 289.8f, -135, 10, BcakHomeClick, null, true);
				BtnCont (_parent, "home_btn_xiangqian", 404.2f, -135, 10, XiangqianRune, null, true);
				
			} else if (Dt.inst.isWinOrLoser == World.Result.Lose) {
				BtnCont (_parent, "home_btn_map", 178.6f, -260, 10, BackClick, null, true);
				BtnCont (_parent, "home_btn_huicheng", 289.8f, -250, 10, BcakHomeClick, null, true);
				
				BtnCont (_parent, "home_btn_xiangqian", 404.2f, -250, 10, XiangqianRune, null, true, true);
			} else {
				UtilG.LogWarning("UFightResult ResultBtn()尚未决出战斗结果, 此处会卡住 Dt.inst.isWinOrLoser = " + Dt.inst.isWinOrLoser);
			}
			
		}

		//返回主城
		public void BcakHomeClick (GameObject _go) {

			mivitia.t.Debug.D ("返回主城", true, mivitia.t.Debug.Channel.Fight);
			Cf.IS_SHOW_TASKBAR = true;
			Cf.IS_CLEANOUT = false;
			Sound.instance.RemoveFightResult ();

			mRt.RemoveFightResult ();
			ULoading.BeginLoadScene (RDScene.Home);
			mRt.uLoading.ifError = true;

			World.instance.Reset ();

			mRt.RemoveUFight ();
			mRt.RemoveUMenu ();
			mRt.RemoveHomeMenu ();
			Cf.HOMEMENU_TYPE = Cf.BuildEnum.Undefined;
			mRt.RemoveWinPk ();
			mRt.RemoveWinUnderCity ();
			mRt.RemoveWinSelectLevels ();
			mRt.RemoveWorldMap ();
			
			mRt.RegisterFrameDelay (() => mRt.UpdateInitial (), 1);
			
		}

		/// <summary>
		/// Creates a button in its own container at (_x, _y) and returns that container. With
		/// _small, a single Base atlas sprite is the hit target; with _tween it fades in a loop
		/// between alpha 0 and 1 and passes false as GetEventLis's second argument. Otherwise a
		/// text sprite (depth 3) sits over the bg_3 background (depth 1), and a btn_3 sprite (depth
		/// 2) shows only while the background is pressed. _parm and _func are only attached when
		/// non-null.
		/// </summary>
		private RgContainer BtnCont (RgContainer _parent, string _btnName, float _x, float _y, int _depth = 0, UIEventListener.VoidDelegate _func = null, object _parm = null, bool _small = false, bool _tween = false) {

			RgContainer tBtnCont = RgCreator.CreateContainer (_parent, "tBtnCont", _x, _y, _depth);


			RgSprite tResultBtn = null;

			if (_small) {
				tResultBtn = RgCreator.CreateSprite (tBtnCont, "internalNGUI/Atlas/Base/Base", _btnName, 0, 0, 1, UIWidget.Pivot.Center);
				UIEventListener tResultBtnL = tResultBtn.GetEventLis (false, !_tween);
				if (_parm != null) {
					tResultBtnL.parameter = _parm;
				}
				if (_func != null) {
					tResultBtnL.onClick += _func;
				}

				if (_tween) {
					tResultBtn.SetTweenTowardAlpha (0f, 1f, UITweener.Style.Loop);
				}

			} else {
				RgSprite tResultBtnText = RgCreator.CreateSprite (tBtnCont, "internalNGUI/Atlas/Text/Text", _btnName, 0, 0, 3, UIWidget.Pivot.Center);
				RgSprite tBtnPress = RgCreator.CreateSprite (tBtnCont, "internalNGUI/Atlas/Base/Base", "btn_3", 0, 0, 2, UIWidget.Pivot.Center);
				// Hidden until onPress reports a press; the handler below then mirrors the press
				// state onto it.
				tBtnPress.active = false;
				tResultBtn = RgCreator.CreateSprite (tBtnCont, "internalNGUI/Atlas/Base/Base", "bg_3", 0, 0, 1, UIWidget.Pivot.Center);


				UIEventListener tResultBtnL = tResultBtn.GetEventLis (false, true);
				if (_parm != null) {
					tResultBtnL.parameter = _parm;
				}
				if (_func != null) {
					tResultBtnL.onClick += _func;
				}
				tResultBtnL.onPress += delegate(GameObject _obj, bool _press) {
					tBtnPress.active = _press;
				};
			}

			return tBtnCont;
		}

		#endregion

		#endregion

		#region 胜利战斗界面

		#region 宠物信息

		/// <summary>
		/// Plays the win intro as a chain of tween-finished handlers and delays. The title sprite
		/// grows from 0.01 to scale 3 in 0.2 s. It is then replaced by a new sprite at scale 3 that
		/// shrinks to 1, and after 0.2 s it slides to y 266 in 0.5 s. After another 0.3 s the dCub
		/// header and the panels are built. AddWinCont follows 0.3 s later and the buttons 1.5 s
		/// later, so the buttons appear after the reward row has started.
		/// </summary>
		void UpdateData () {

			//网络传回的宠物数组
			List<RDUnit> tMList = Dt.inst.chooseFightResultTeamer;
			RgSprite tNameTxt;

			#region 小纸片

			RgContainer tTitleCont = RgCreator.CreateContainer (this, "tTitleCont", 0, -10);
			tTitleCont.SetPanel (false).depth = 1;

			tNameTxt = RgCreator.CreateSprite (tTitleCont, "internalNGUI/Atlas/Text/Text", "shengli_2", 19, 0, 4);
			tNameTxt.SetScale (0.01f);

			// The third argument of each EventDelegate.Add below is true, so each handler is
			// removed after firing once and every stage runs only once.
			TweenScale tTween_1 = tNameTxt.SetTweenTowardScale (3, 0.2f, UITweener.Style.Once);
			EventDelegate.Add (tTween_1.onFinished, delegate () {
				tNameTxt = UtilG.Destory (tNameTxt);
				RgSprite tNameTxt2 = RgCreator.CreateSprite (tTitleCont, "internalNGUI/Atlas/Text/Text", "shengli_2", 19, 0, 4);
				tNameTxt2.SetScale (3);

				TweenScale tTween_2 = tNameTxt2.SetTweenTowardScale (1, 0.2f, UITweener.Style.Once);
				EventDelegate.Add (tTween_2.onFinished, delegate () {
					RegisterDelay (delegate () {
						
						TweenPosition tTween_3 = tNameTxt2.SetTweenTowardPos (19, 266, 0.5f, UITweener.Style.Once);
						EventDelegate.Add (tTween_3.onFinished, delegate () {
							RegisterDelay (delegate () {

								#region 角色信息
								RgContainer tHeadCont = RgCreator.CreateContainer (mFightResult, "tHeadCont", 30, -130, 4);
								RgTexture tMybg = RgCreator.CreateTexture (tHeadCont, "internalNGUI/Textures/BaseBig/char_head_bg", "char_head_bg", -363, 258, 1, UIWidget.Pivot.Center);
								RgCreator.CreateSprite (tHeadCont, "internalNGUI/Atlas/Base/Base", "exp_bg", -323.7f, 226, -1, UIWidget.Pivot.Center);
								RgCreator.CreateSprite (tHeadCont, "internalNGUI/Atlas/Base/Base", "level_flag", -425.2f, 218, 12, UIWidget.Pivot.Center);
								// Header for the dCub data: portrait from its img kind id, name,
								// level, exp percentage and power.
								RDUnit tDUnit = RDUnit.GetBaseByKindId (Dt.inst.dCub.img);
								KeyValuePair<string, string> tInfo = UtilItem.GetUIHeadInfo (tDUnit);
								RgTexture tHeadImg = RgCreator.CreateTexture (tHeadCont, tInfo.Value, tInfo.Key, -411, 205, 2, UIWidget.Pivot.Bottom);
								RgLabel tName = RgCreator.CreateText (tHeadCont, Dt.inst.dCub.n, -356, 259.4f, 5, 23, UIWidget.Pivot.Left, 0, 4209818623u);
								tName.SetColor (4293854207u);
								RgLabel tLevel = RgCreator.CreateText (tHeadCont, "NGUI/Font/num", Dt.inst.dCub.l + string.Empty, -402, 215.5f, 22, 25, UIWidget.Pivot.Left, 0, 4209818623u);
								tLevel.SetOutline (UnityEngine.Color.black, 1f, 1f);

								// dCub.e must be a "current/needed" string; for "30/120" the label
								// shows (int)(30 / 120 * 100) = "25%", and the bar below fills to
								// 0.25.
								string[] tLevelNum = Dt.inst.dCub.e.Split ('/');

								RgLabel tExpText_1 = RgCreator.CreateText (tHeadCont, "NGUI/Font/num", (int)((float.Parse (tLevelNum [0])) / (float.Parse (tLevelNum [1])) * 100) + "%", -325, 223.9f, 22, 18, UIWidget.Pivot.Center, 0, 4209818623u);
								tExpText_1.SetOutline (UnityEngine.Color.black, 1f, 1f);

								RgSprite tExpBar_1 = RgCreator.CreateSprite (tHeadCont, "internalNGUI/Atlas/Base/Base", "exp_bar", -323.7f, 226, 0, UIWidget.Pivot.Center);
								tExpBar_1.SetFillAmount (0, UIBasicSprite.FillDirection.Horizontal, 0f, (float.Parse (tLevelNum [0])) / (float.Parse (tLevelNum [1])));

								#region 体力
								RgSprite tPowerIcon = RgCreator.CreateSprite (tHeadCont, "internalNGUI/Atlas/Base/Base", "physical_icon", -248, 227f, 4, UIWidget.Pivot.Center);
								tPowerIcon.SetScale (0.5f);

								// Only the part before '/' of dCub.p is shown, so "45/100" shows
								// 45.
								RgLabel tPowerText = RgCreator.CreateText (tHeadCont, "NGUI/Font/num", Dt.inst.dCub.p.Split ('/') [0], -236+3, 223f, 5, 20, UIWidget.Pivot.Left, 0, 4209818623u);
								
								tPowerText.SetColor (Color.white);
								tPowerText.SetMaxWidthAndHeight (60, 20);
								#endregion

								#endregion

								// The cover goes to depth 255 when a world map window exists, else
								// to 51.
								uint tDepth = 51;
								if (mRt.uWorldMap != null) {
									tDepth = 255;
								}

								RgSprite tBackSprite = UtilUI.CreateCoverLayer (mFightResult, tDepth);

								RgTexture tBattleBg = RgCreator.CreateTexture (mFightResult, "internalNGUI/Textures/panel_0", "panel_0", 0, 22, 1, UIWidget.Pivot.Center);
								tBattleBg.SetStyle (UIBasicSprite.Type.Sliced, new Vector4 (53, 35, 53, 125));
								tBattleBg.SetWH (1400, 470);

								RgSprite tNameBg = RgCreator.CreateSprite (mFightResult, "internalNGUI/Atlas/Base/Base", "panel_name_bg", 0f, 187+46, 2, UIWidget.Pivot.Center);
								RgSprite tNameBg1 = RgCreator.CreateSprite (mFightResult, "internalNGUI/Atlas/Base/Base", "panel_name_bg_1", 0f, 205+46, 3, UIWidget.Pivot.Center);
								RgSprite tCircle = RgCreator.CreateSprite (mFightResult, "internalNGUI/Atlas/Base/Base", "light_circle", 7, 221+46, 4, UIWidget.Pivot.Center);
								RgTexture tLightFlash = RgCreator.CreateTexture (mFightResult, "internalNGUI/Textures/light_flash", "light_flash", 7, 221+46, 0, UIWidget.Pivot.Center);
								tLightFlash.SetAlpha (0.5f);
								tLightFlash.SetTweenRot (0, 0, 360, 10f, UITweener.Style.Loop, false);
								RgSprite tTxtBg = RgCreator.CreateSprite (mFightResult, "internalNGUI/Atlas/Base/Base", "panel_bg_2", 0, 120, 2, UIWidget.Pivot.Center);
								tTxtBg.SetStyle (UIBasicSprite.Type.Sliced);
								tTxtBg.SetWH (1400, 130);

								RgSprite tHorizonTxtline = RgCreator.CreateSprite (mFightResult, "internalNGUI/Atlas/Base/Base", "panel_box_3", 150, 120, 3, UIWidget.Pivot.Center);
								tHorizonTxtline.SetStyle (UIBasicSprite.Type.Sliced);
								tHorizonTxtline.SetWH (590, 83);

								RegisterDelay (delegate () {
									AddWinCont ();
								}, 0.3f);

								RegisterDelay (delegate () {
									ResultBtn (mFightResult);
								}, 1.5f);

								UtilUI.SetWinScaleEffect (mFightResult);
							
							}, 0.3f);
						}, true);

					}, 0.2f);

				}, true);

			}, true);

			#endregion
		}
		#endregion

		#region 奖励信息
		/// <summary>
		/// Copies the server reward data into mReceive, lays out the reward row, and starts the
		/// count-up text for gold and gem; it always ends by calling UnitExpUp. When
		/// Dt.inst.dReceive is null, mReceive stays null, the labels keep showing 0, and UnitExpUp
		/// later skips the item sequence.
		/// </summary>
		void AddWinCont () {
			//服务器传回来的RDReceiveAwardList
			bool _adlevel = false;

			#region 领的东西
			if(Dt.inst.dReceive != null){
				// New lists are built and filled element by element, so mItemList later draws from
				// mReceive and not from the lists inside Dt.inst.dReceive. A null source list
				// leaves its copy empty.
				mReceive = new RDReceive ();
				mReceive.essence = new List<RDEssence> ();
				mReceive.item = new List<RDItem> ();

				mReceive.runeList = new List<RDRune> ();
				mReceive.unitList = new List<RDUnit> ();

				// Zeroed and then incremented, so each count ends equal to the source value.
				mReceive.g = 0;
				mReceive.h = 0;
				mReceive.p = 0;
				mReceive.s = 0;
				mReceive.pvp = 0;
				
				if(Dt.inst.dReceive.essence != null){
					for(int temp = 0; temp < Dt.inst.dReceive.essence.Count; temp ++){
						mReceive.essence.Add(Dt.inst.dReceive.essence[temp]);
					}
				}

				if(Dt.inst.dReceive.item != null){
					for(int temp = 0; temp < Dt.inst.dReceive.item.Count; temp ++){
						mReceive.item.Add(Dt.inst.dReceive.item[temp]);
					}
				}
				
				if(Dt.inst.dReceive.unitList != null){
					for(int temp = 0; temp < Dt.inst.dReceive.unitList.Count; temp ++){
						mReceive.unitList.Add(Dt.inst.dReceive.unitList[temp]);
					}
				}
				
				if(Dt.inst.dReceive.runeList != null){
					for(int temp = 0; temp < Dt.inst.dReceive.runeList.Count; temp ++){
						mReceive.runeList.Add(Dt.inst.dReceive.runeList[temp]);
					}
				}
				
				mReceive.g += Dt.inst.dReceive.g;
				mReceive.h += Dt.inst.dReceive.h;
				mReceive.p += Dt.inst.dReceive.p;
				mReceive.s += Dt.inst.dReceive.s;
				mReceive.pvp += Dt.inst.dReceive.pvp;
			}
			#endregion
			//获得的战利品
			
			float _poxY = 120;
			float _poxX = -95;
			RgSprite tSpriteGold = RgCreator.CreateSprite (mFightResult, "internalNGUI/Atlas/Base/Base", "gold_icon", _poxX, _poxY, 6, UIWidget.Pivot.Center);
			tSpriteGold.SetScale (0.7f);

			_poxX = _poxX + 30;
			tGoldNum = RgCreator.CreateText (mFightResult, "NGUI/Font/num", string.Empty + 0, _poxX, _poxY, 6, 25, UIWidget.Pivot.Left, 0, 4209818623u);
			_poxX = _poxX + 120;
			RgSprite tPowerIcon = RgCreator.CreateSprite (mFightResult, "internalNGUI/Atlas/Base/Base", "physical_icon", _poxX, _poxY, 6, UIWidget.Pivot.Center);
			tPowerIcon.SetScale (0.7f);

			_poxX = _poxX + 30;
			tPowerNum = RgCreator.CreateText (mFightResult, "NGUI/Font/num", string.Empty + 0, _poxX, _poxY, 6, 25, UIWidget.Pivot.Left, 0, 4209818623u);

			_poxX = _poxX + 120;

			RgSprite tGemIcon = RgCreator.CreateSprite (mFightResult, "internalNGUI/Atlas/Base/Base", "gem_icon", _poxX, _poxY, 6, UIWidget.Pivot.Center);
			tGemIcon.SetScale (0.7f);
			_poxX = _poxX + 30;
			tGemNum = RgCreator.CreateText (mFightResult, "NGUI/Font/num", string.Empty + 0, _poxX, _poxY, 6, 25, UIWidget.Pivot.Left, 0, 4209818623u);

			_poxX = _poxX + 120;

			RgSprite tHeartIcon = RgCreator.CreateSprite (mFightResult, "internalNGUI/Atlas/Base/Base", "start_icon", _poxX, _poxY, 6, UIWidget.Pivot.Center);
			tHeartIcon.SetScale (0.7f);

			_poxX = _poxX + 30;
			tPvpHNum = RgCreator.CreateText (mFightResult, "NGUI/Font/num", string.Empty + 0, _poxX, _poxY, 6, 25, UIWidget.Pivot.Left, 0, 4209818623u);

			_poxX = _poxX + 120;

			string tBuildName = string.Empty;

			// Map and City battles show the current level's name; PVC, PVP and PVPB show the
			// JingJiChang building's name; any other mode shows an empty string.
			if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.Map || Dt.inst.mapOrCity == Cf.MapOrCityEnum.City) {
				tBuildName = Dt.inst.currentLevel.name;
			} else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVC) {
				tBuildName = RDBuild.GetById (Cf.BuildEnum.JingJiChang).name;
			} else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVP || Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVPB) {
				tBuildName = RDBuild.GetById (Cf.BuildEnum.JingJiChang).name;
			}

			RgLabel mBuildName = RgCreator.CreateText (mFightResult, tBuildName, 440, 185+20, 24, 25, UIWidget.Pivot.Right, 0, 4209818623u);
			mBuildName.FontSize = 20;
			if (mReceive != null) {
				// The gold label scrolls to mReceive.s and the gem label to mReceive.g; power and
				// start_icon counts are set at once without scrolling.
				UtilUI.NumScroll(tGoldNum,0,mReceive.s,Cf.ItemKindEnum.Gold,1f);
				UtilUI.NumScroll (tGemNum, 0, mReceive.g,Cf.ItemKindEnum.Gem);
				tPowerNum.Text = string.Empty + mReceive.p;
				tPvpHNum.Text = string.Empty + mReceive.h;
			}
			
			UnitExpUp ();
			
		}

		/// <summary>
		/// Moves the guide forward at the points where the reward sequence finishes; ItemShow calls
		/// it after every confirmed item. Under Step_four_one, an index of 7 or more becomes 8 and
		/// the result screen closes. Under Step_ten, index 2 only refreshes the guide. Under
		/// Step_four, index 3 becomes 4 only once isCanClose is true.
		/// </summary>
		void InitGuide(){
			UtilG.Log("Cf.GUIDE_STEP=================="+Cf.GUIDE_STEP);
			UtilG.Log("Cf.GUIDE_STEP_IDX=================="+Cf.GUIDE_STEP_IDX);
			if (Cf.IS_GUIDE) {
				if (Cf.IsHaveGuide (Cf.GuideStep.Step_four_one) && Cf.GUIDE_STEP == Cf.GuideStep.Step_four_one) {

					if (Cf.GUIDE_STEP_IDX >= 7) {
						Cf.GUIDE_STEP_IDX = 8;

						UI.instance.uMain.UpdateGuide ();
						UI.instance.uMain.RemoveFightResult ();
					}
					
				} else if (Cf.IsHaveGuide (Cf.GuideStep.Step_ten) && Cf.GUIDE_STEP == Cf.GuideStep.Step_ten) {

					if (Cf.GUIDE_STEP_IDX == 2) {
						UI.instance.uMain.UpdateGuide ();
					}
					
				} else if (Cf.IsHaveGuide (Cf.GuideStep.Step_four) && Cf.GUIDE_STEP == Cf.GuideStep.Step_four && Cf.GUIDE_STEP_IDX == 3 && isCanClose) {
					//珊瑚打完, 掉的东西都看过了: 讲御守
					Cf.GUIDE_STEP_IDX = 4;
					UI.instance.uMain.UpdateGuide ();
				}
			}
		}
		
		/// <summary>
		/// Reports whether a rune reward should be shown without the sell prompt during a guide. It
		/// returns true for Step_four_one and Step_four, and for the Step_twelve_one guide at city
		/// level 100102 when an UpRight rune is owned. When _bool is true it also returns true when
		/// a listed guide step is pending and dCub.l equals the unlock level of the paired function
		/// id. ItemShow passes false, so only the first checks apply there.
		/// </summary>
		private bool IsGuideStore (Cf.GuideStep _step, bool _bool = true) {
			
			bool IsStore = false;
			
			switch (_step) {
			case Cf.GuideStep.Step_four_one:
			case Cf.GuideStep.Step_four:
				IsStore = true;
				break;
			}
			RDMap.Levels tCityLevels = UtilValueClass.GetCityValue().vLevel;
			// Null at either level of Dt.inst.dRune leaves tList null, and the scan below then
			// finds no rune.
			List<RDRune> tList = null;
			if(Dt.inst.dRune != null)
				if(Dt.inst.dRune.runeList != null)
					tList = Dt.inst.dRune.runeList;
						
            bool bHaveBuildHeroRune = false;
            if (tList != null)
            {
                int len = tList.Count;
                for(int i=0; i<len; ++i)
                {
                    if(tList[i].runeIdx == RDRune.RuneIdx.UpRight)
                    {
                        bHaveBuildHeroRune = true;
                        break;
                    }
                }
            }

			if (Cf.IsHaveGuide (Cf.GuideStep.Step_twelve_one) && tCityLevels != null && tCityLevels.id == 100102 && bHaveBuildHeroRune) {
				IsStore = true;
			}
			
			if(_bool){
				if (Cf.IsHaveGuide (Cf.GuideStep.Step_seventeen) && Dt.inst.dCub.l == RDBuild.GetFunctionUnlockLv (2)) {
					IsStore = true;
				}
				
				if (Cf.IsHaveGuide (Cf.GuideStep.Step_eighteen) && Dt.inst.dCub.l == RDBuild.GetFunctionUnlockLv (6)) {
					IsStore = true;
				}
				
				if (Cf.IsHaveGuide (Cf.GuideStep.Step_nineteen) && Dt.inst.dCub.l == RDBuild.GetFunctionUnlockLv (1)) {
					IsStore = true;
				}

				if (Cf.IsHaveGuide (Cf.GuideStep.Step_seventeen_one) && Dt.inst.dCub.l == RDBuild.GetFunctionUnlockLv (8)) {
					IsStore = true;
				} else if (Cf.IsHaveGuide (Cf.GuideStep.Step_seventeen_two) && Dt.inst.dCub.l == RDBuild.GetFunctionUnlockLv (8)) {
					IsStore = true;
				}
				
				if (Cf.IsHaveGuide (Cf.GuideStep.Step_twenty) && Dt.inst.dCub.l == RDBuild.GetFunctionUnlockLv (7)) {
					IsStore = true;
				}			    
				
				if (Cf.IsHaveGuide (Cf.GuideStep.Step_seventeen_three) && Dt.inst.dCub.l == RDBuild.GetFunctionUnlockLv (9)) {
					IsStore = true;
				}
			}
			
			return IsStore;
		}
		
		/// <summary>
		/// Shows each team unit's level change and exp gain, then starts the counters. The friend's
		/// unit is removed first, so only the player's own units are counted. tMList is
		/// Dt.inst.chooseFightTeamer itself, so the removal changes that list too. Each unit is
		/// matched by id against Dt.inst.dPetTest.unitList, the post-battle data, to compare old
		/// and new level. One second later the reward sequence or the finishing step runs.
		/// </summary>
		void UnitExpUp()
		{
			List<RDUnit> tMList = Dt.inst.chooseFightTeamer;
			List<RDUnit> listPet = Dt.inst.dPetTest.unitList;

			string seconduid = string.Empty;

			// The key is looked up as spelled, "firenduid"; AddFriends and the exp split below use
			// the same key.
			if (Dt.inst.fightResultDict.ContainsKey ("firenduid")) {
				seconduid = Dt.inst.fightResultDict ["firenduid"];
			}

			if (!string.IsNullOrEmpty (seconduid)) {

				RDFriend.RDFriendpet tRdFriendpet = null;
				for(int i = 0; i<Dt.inst.dFriendPet.Count;i++){
					if(seconduid.Equals(Dt.inst.dFriendPet[i].uid)){
						tRdFriendpet = Dt.inst.dFriendPet[i];
						break;
					}
				}
				if(tRdFriendpet != null){//取出好友宠物是不是在队伍中
					for(int i = 0; i< tMList.Count;i++){
						if(tMList[i].id == tRdFriendpet.fs.i){
							tMList.RemoveAt(i);
							break;
						}
					}
				}
			}

			// Destroying and recreating the container keeps a repeated call from stacking a second
			// grid on the first.
			mFigureLevUp = UtilG.Destory (mFigureLevUp);

			mFigureLevUp = RgCreator.CreateContainer (mFightResult, "mFigureLevUp", -170, 185);

			// Each tick moves the shown exp one tenth of the target. For a target of 50 the label
			// reads +0, +5, ... +45, and then +50 once the counter reaches 50, about 11 ticks or
			// 0.55 s at the 0.05 s interval. Gold steps by tGoldCount / 10 in integer division;
			// power, gem and the start_icon count step by 1 per tick. A slot whose label was never
			// created is skipped.
			_addBack = delegate () {//加经验
				if (tLevelText_1 != null) {
					if (tGetExp1 == 0) {
						tLevelText_1.Text = "+0";
					} else {
						if (tJingyan1 < tGetExp1) {
							tLevelText_1.Text = "+" + tJingyan1;
							tJingyan1 += tGetExp1 / 10;
						} else {
							tLevelText_1.Text = "+" + tGetExp1;
						}
					}

				}

				if (tLevelText_2 != null) {
					if (tGetExp2 == 0) {
						tLevelText_2.Text = "+0";
					} else {
						if (tJingyan2 < tGetExp2) {
							tLevelText_2.Text = "+" + tJingyan2;
							tJingyan2 += tGetExp2 / 10;
						} else {
							tLevelText_2.Text = "+" + tGetExp2;
						}
					}

				}

				if (tLevelText_3 != null) {
					if (tGetExp3 == 0) {
						tLevelText_3.Text = "+0";
					} else {
						if (tJingyan3 < tGetExp3) {
							tLevelText_3.Text = "+" + tJingyan3;
							tJingyan3 += tGetExp3 / 10;
						} else {
							tLevelText_3.Text = "+" + tGetExp3;
						}
					}

				}

				if (tLevelText_4 != null) {
					if (tGetExp4 == 0) {
						tLevelText_4.Text = "+0";
					} else {
						if (tJingyan4 < tGetExp4) {
							tLevelText_4.Text = "+" + tJingyan4;
							tJingyan4 += tGetExp4 / 10;
						} else {
							tLevelText_4.Text = "+" + tGetExp4;
						}
					}

				}

				if (tLevelText_5 != null) {
					if (tGetExp5 == 0) {
						tLevelText_5.Text = "+0";
					} else {
						if (tJingyan5 < tGetExp5) {
							tLevelText_5.Text = "+" + tJingyan5;
							tJingyan5 += tGetExp5 / 10;
						} else {
							tLevelText_5.Text = "+" + tGetExp5;
						}
					}

				}

				if (tGoldCount != 0) {
					if (tg < tGoldCount) {
						tGoldNum.Text = tg + string.Empty;
						tg += tGoldCount / 10;
					} else {
						tGoldNum.Text = tGoldCount + string.Empty;
					}
				}
				//---------------
				if (tPowerCount != 0) {
					if (tp < tPowerCount) {
						tPowerNum.Text = tp + string.Empty;
						tp++;
					} else {
						tPowerNum.Text = tPowerCount + string.Empty;
					}
				}
				//---------------
				if (tGemCount != 0) {
					if (tm < tGemCount) {
						tGemNum.Text = tm + string.Empty;
						tm++;
					} else {
						tGemNum.Text = tGemCount + string.Empty;
					}
				}
				//--------------
				if (tPvpHCount != 0) {
					if (th < tPvpHCount) {
						if (tPvpHNum != null) {
							tPvpHNum.Text = th + string.Empty;
						}

						th++;
					} else {
						if (tPvpHNum != null) {
							tPvpHNum.Text = tPvpHCount + string.Empty;
						}
					}
				}
			};
			
			
			// 检查宠物是否升级
			for (int j = 0; j < tMList.Count; j++) {
				KeyValuePair<string, string> tUnitIconInfo = UtilItem.GetUnitIconInfo (tMList [j]);//获得宠物的图片
				RgSprite tFigure = RgCreator.CreateSprite (mFigureLevUp, tUnitIconInfo.Value, tUnitIconInfo.Key + string.Empty, -210 +( j % 3 ) * 280, -189 - ( j / 3 ) * 90, 8);

				RgSprite tFigureFrame = RgCreator.CreateSprite (mFigureLevUp, "internalNGUI/Atlas/Base/Base", "head_frame", -210 + (j % 3) * 280, -189 - (j / 3) * 88, 9);
				RgLabel mHLevel = RgCreator.CreateText (mFigureLevUp, "NGUI/Font/num", tMList [j].lv + string.Empty, -177 + (j % 3) * 280, -214 - (j / 3) * 88, 12, 22, UIWidget.Pivot.Right, 0, 4209818623u);
				for (int k = 0; k < listPet.Count; k++) {
					RgSprite tLevel_bar_1 = null;
					int tK = 0;
					int tR = 0;
					// In listPet[k].lv the level is the new one, while tMList[j].lv still holds
					// the pre-battle level; the branches below compare the two.
					if (tMList [j].id == listPet [k].id) {
						mHLevel.Text = listPet [k].lv + string.Empty;
						// A unit now at max level gets a full bar and a max sprite and no tween.
						if (listPet [k].lv == listPet [k].lvMax) {
							tLevel_bar_1 = RgCreator.CreateSprite (mFigureLevUp, "internalNGUI/Atlas/Fight/Fight", "level_bar", -98 + (j % 3) * 280, -214 - (j / 3) * 88, 9);
							RgSprite tlve = RgCreator.CreateSprite (mFigureLevUp, "internalNGUI/Atlas/Base/Base", "max", -98 + (j % 3) * 280, -185 - (j / 3) * 88, 9);
						
						} else {
							// Same level: the bar tweens from the old ratio nowExp/upLvExp to the
							// new one, so 20/100 to 60/100 fills from 0.2 to 0.6 over 0.9 s.
							if(tMList [j].lv == listPet [k].lv){
								tLevel_bar_1 = RgCreator.CreateSprite (mFigureLevUp, "internalNGUI/Atlas/Fight/Fight", "level_bar", -98 + (j % 3) * 280, -214 - (j / 3) * 88, 9);
								tLevel_bar_1.SetStyle (UIBasicSprite.Type.Filled);
								tLevel_bar_1.SetFillAmount ((float)tMList [j].nowExp / (float)tMList [j].upLvExp, UIBasicSprite.FillDirection.Horizontal, 0.9f,
								    (float)listPet [k].nowExp / (float)listPet [k].upLvExp);
							}else{
								// Copies of k and j, declared inside the loop, are captured by the
								// closure below; j and k are single loop variables that a closure
								// would only see at their final values. The bar fills to 1, then a
								// new bar fills from 0 to the new ratio and a level_up sprite bobs
								// 10 units up and down.
								tK = k;
								tR = j;
								UtilG.Log(listPet [tK].name+"===升级了========");
								tLevel_bar_1 = RgCreator.CreateSprite (mFigureLevUp, "internalNGUI/Atlas/Fight/Fight", "level_bar", -98 + (tR % 3) * 280, -214 - (tR / 3) * 88, 9);
				
								tLevel_bar_1.SetStyle (UIBasicSprite.Type.Filled);
								RgTweenFillAmount temp = tLevel_bar_1.SetFillAmount ((float)tMList [tR].nowExp / (float)tMList [tR].upLvExp, UIBasicSprite.FillDirection.Horizontal, 0.9f, 1f);
								EventDelegate.Add (temp.onFinished, delegate() {
									tLevel_bar_1 = UtilG.Destory (tLevel_bar_1);
									tLevel_bar_1 = RgCreator.CreateSprite (mFigureLevUp, "internalNGUI/Atlas/Fight/Fight", "level_bar", -98 + (tR % 3) * 280, -214 - (tR / 3) * 88, 9);
									tLevel_bar_1.SetFillAmount (0f, UIBasicSprite.FillDirection.Horizontal, 0.9f, ((float)listPet [tK].nowExp / (float)listPet [tK].upLvExp));
									RgSprite tLevelUp = RgCreator.CreateSprite (mFigureLevUp, "internalNGUI/Atlas/Fight/Fight", "level_up", -98 + (tR % 3) * 280, -185 - (tR / 3) * 88, 9);
				
									tLevelUp.SetTweenPos (0, 10, 0.5f, UITweener.Style.PingPong);
								}, true);
							}
						}
					}
				}
				RgSprite tLevel_bg_1 = RgCreator.CreateSprite (mFigureLevUp, "internalNGUI/Atlas/Fight/Fight", "level_bg", -98 + (j % 3) * 280, -214 - (j / 3) * 88, 8);


				//检查获得的经验 
				float _DpExp = 0f;
				float[] _prec = new float[]{ 1.0f, 0.9f, 0.8f, 0.7f, 0.6f, 0f };
				if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.Map) {
					// The level id comes from fightResultDict["a"] for Map and City and from "c"
					// for PVC, and it must parse as an int.
					_DpExp = RDMap.GetLevelById (int.Parse (Dt.inst.fightResultDict ["a"])).awardExp*Dt.inst.currentLevel.doubleNum;
					int tAwExp = tMList.Count;
					for (int i = 0; i < tMList.Count; i++) {
						if (tMList[i].lv >= tMList[i].lvMax) {
							tAwExp--;
						}
					}
					int tLevelTeamMax = UtilValueClass.GetBlockValue ().vLevel.teamMax;
					// With a friend unit in the battle, one team slot is taken off teamMax,
					// matching the friend's unit removed from tMList above.
					if(Dt.inst.fightResultDict.ContainsKey("firenduid")){
						tLevelTeamMax -= 1;
					}
					_DpExp *= _prec [tLevelTeamMax - tAwExp];

                    // When every unit is at max, the share is 0 rather than a division by zero.
                    if (tAwExp == 0)
                    {
                        _DpExp = 0;
                    }
                    else
                    {
                        _DpExp /= tAwExp;
                    }
					
				} else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.City) {
					_DpExp = RDMap.GetLevelById (int.Parse (Dt.inst.fightResultDict ["a"])).awardExp;
					int tAwExp = tMList.Count;
					for (int i = 0; i < tMList.Count; i++) {
						if (tMList[i].lv >= tMList[i].lvMax) {
							tAwExp--;
						}
					}
					_DpExp *= _prec [UtilValueClass.GetCityValue ().vLevel.teamMax - tAwExp];

                    if (tAwExp == 0)
                    {
                        _DpExp = 0;
                    }
                    else
                    {
                        _DpExp /= tAwExp;
                    }
					
				} else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVC) {
					_DpExp = RDMap.GetLevelById (int.Parse (Dt.inst.fightResultDict ["c"])).awardExp;
					int tAwExp = tMList.Count;
					for (int i = 0; i < tMList.Count; i++) {
						if (tMList[i].lv >= tMList[i].lvMax) {
							tAwExp--;
						}
					}
					_DpExp *= _prec [UtilValueClass.GetPVPSys ().curLevel.teamMax - tAwExp];

                    if (tAwExp == 0)
                    {
                        _DpExp = 0;
                    }
                    else
                    {
                        _DpExp /= tAwExp;
                    }
					
				} else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVP || Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVPB) {
					// PVP and PVPB battles give no exp.
					_DpExp = 0f;
				}

				_DpExp *= (float)Dt.inst.dRate;
				
				// The target is truncated to an int: 26.67 becomes 26, and the counter ends at
				// +26. A unit at max level gets 0, even if the share above was non-zero.
				if (j == 0) {
					if (tMList[j].lv < tMList[j].lvMax) {
						tGetExp1 = (int)_DpExp;
					} else {
						_DpExp = 0;
						tGetExp1 = (int)_DpExp;
					}
					
					tLevelText_1 = RgCreator.CreateText (mFigureLevUp, "NGUI/Font/num", "+" + _DpExp, -98 + (j % 3) * 280, -214 - (j / 3) * 88, 15, 16, UIWidget.Pivot.Center, 0, 4209818623u);
					tLevelText_1.SetOutline (255u, 1f, 1f);
				} else if (j == 1) {
					if (tMList[j].lv < tMList[j].lvMax) {
						tGetExp2 = (int)_DpExp;
					} else {
						_DpExp = 0;
						tGetExp2 = (int)_DpExp;
					}
					
					tLevelText_2 = RgCreator.CreateText (mFigureLevUp, "NGUI/Font/num", "+" + _DpExp, -98 + (j % 3) * 280, -214 - (j / 3) * 88, 15, 16, UIWidget.Pivot.Center, 0, 4209818623u);
					tLevelText_2.SetOutline (255u, 1f, 1f);
				} else if (j == 2) {
					if (tMList[j].lv < tMList[j].lvMax) {
						tGetExp3 = (int)_DpExp;
					} else {
						_DpExp = 0;
						tGetExp3 = (int)_DpExp;
					}
					
					tLevelText_3 = RgCreator.CreateText (mFigureLevUp, "NGUI/Font/num", "+" + _DpExp, -98 + (j % 3) * 280, -214 - (j / 3) * 88, 15, 16, UIWidget.Pivot.Center, 0, 4209818623u);
					tLevelText_3.SetOutline (255u, 1f, 1f);
				} else if (j == 3) {
					if (tMList[j].lv < tMList[j].lvMax) {
						tGetExp4 = (int)_DpExp;
					} else {
						_DpExp = 0;
						tGetExp4 = (int)_DpExp;
					}
					
					tLevelText_4 = RgCreator.CreateText (mFigureLevUp, "NGUI/Font/num", "+" + _DpExp, -98 + (j % 3) * 280, -214 - (j / 3) * 88, 15, 16, UIWidget.Pivot.Center, 0, 4209818623u);
					tLevelText_4.SetOutline (255u, 1f, 1f);
				} else if (j == 4) {
					if (tMList[j].lv < tMList[j].lvMax) {
						tGetExp5 = (int)_DpExp;
					} else {
						_DpExp = 0;
						tGetExp5 = (int)_DpExp;
					}
					
					tLevelText_5 = RgCreator.CreateText (mFigureLevUp, "NGUI/Font/num", "+" + _DpExp, -98 + (j % 3) * 280, -214 - (j / 3) * 88, 15, 16, UIWidget.Pivot.Center, 0, 4209818623u);
					tLevelText_5.SetOutline (255u, 1f, 1f);
				}

			}
			// The same tick callback serves all exp labels and the reward counters.
			RegisterTimedUpdate(_addBack,0.05f,false);

			// After 1 second, either the reward item sequence starts, or, with no receive data,
			// the screen is marked closable and the friend step begins.
			RegisterDelay (delegate () {
				if (mReceive != null) {
					ReceiveItem();
				} else {
					isCanClose = true;
					AddFriends ();
					InitGuide ();
				}
			}, 1);

			
		}
		#region

		/// <summary>
		/// Builds mItemList from mReceive in this order: essences, items, units, runes. Units whose
		/// id matches a member of Dt.inst.chooseFightTeamer are skipped. With any items, a
		/// victory_baoxiang_1 texture pulses to scale 1.5 and back, then is replaced by one that
		/// shakes every second until tapped. The tap plays a particle effect and shows
		/// victory_baoxiang_3, and after 0.4 s plus 0.5 s ItemShow starts on the first item. With
		/// no items, it goes straight to the finishing step.
		/// </summary>
		void ReceiveItem () {

			// 添加数据 添加奖励数据
			if (mReceive.essence != null) {
				for (int temp = 0; temp < mReceive.essence.Count; temp ++) {
					UtilG.Log("essence" + mReceive.essence[temp].id);
					mItemList.Add (mReceive.essence[temp]);
				}
			}
			
			if (mReceive.item != null) {
				for (int temp = 0; temp < mReceive.item.Count; temp ++) {
					UtilG.Log("item" + mReceive.item[temp].id);
					mItemList.Add (mReceive.item[temp]);
				}
			}
			if (mReceive.unitList != null) {
				for (int temp = 0; temp < mReceive.unitList.Count; temp ++) {
					bool _isF = false;
					UtilG.Log("mReceive.unitList[i].id =  " + mReceive.unitList[temp].id);
					// The scan does not stop at the first match; any match marks the unit as
					// already in the team.
					for(int i=0; i<Dt.inst.chooseFightTeamer.Count; i++)
					{
						if(mReceive.unitList[temp].id == Dt.inst.chooseFightTeamer[i].id)
						{
							_isF = true;
						}
					}
					if(!_isF)
					{
						UtilG.Log("pet" + mReceive.unitList[temp].id);
						mItemList.Add (mReceive.unitList[temp]);
					}

				}
			}
			if (mReceive.runeList != null) {
				for (int temp = 0; temp < mReceive.runeList.Count; temp ++) {
					UtilG.Log("rune" + mReceive.runeList[temp].id);
					mItemList.Add (mReceive.runeList[temp]);
				}
			}
			
			UtilG.Log("mItemList.Count = " + mItemList.Count);

			if (mItemList.Count > 0) {
				RgContainer tBaoxiangCont = RgCreator.CreateContainer (mFightResult, "tBaoxiangCont", 0, 0, 50);
				UtilUI.CreateCoverLayer (tBaoxiangCont, 128);

				RgContainer tBaoxiangCont1 = RgCreator.CreateContainer (tBaoxiangCont, "tBaoxiangCont1", 0, 0, 50);
				RgTexture tBaoxiang1 = RgCreator.CreateTexture (tBaoxiangCont1, "internalNGUI/Textures/victory_baoxiang_1", "victory_baoxiang_1", 0, 0, 1, UIWidget.Pivot.Center);

				TweenScale tBaoxiangTween1 = tBaoxiang1.SetTweenTowardScale (1.5f, 0.2f, UITweener.Style.Once);
				EventDelegate.Add (tBaoxiangTween1.onFinished, delegate () {


					TweenScale tBaoxiangTween2 = tBaoxiang1.SetTweenTowardScale (1f, 0.2f, UITweener.Style.Once);
					EventDelegate.Add (tBaoxiangTween2.onFinished, delegate () {
						tBaoxiang1 = UtilG.Destory (tBaoxiang1);

						RgTexture tBaoxiang2 = RgCreator.CreateTexture (tBaoxiangCont1, "internalNGUI/Textures/victory_baoxiang_1", "victory_baoxiang_1", 0, 0, 1, UIWidget.Pivot.Center);

						tBaoxiangCont1.RegisterTimedUpdate (delegate () {
							UtilUI.SetShakeEffectWithAtten (tBaoxiangCont1, 20, 30, 13, 16);
						}, 1f);

						tBaoxiang2.GetEventLis (false, false).onClick += delegate (GameObject _obj) {
							
							tBaoxiangCont1 = UtilG.Destory (tBaoxiangCont1);

							GameObject tEffectObj = Util3D.PlayParticleEffect (tBaoxiangCont.tf, "Effect/Rg/Prefab/_Xinzengchangjingtexiao20150513/baoxiangtexiao", new Vector3 (0, 0, 0), -1, -1);
						
							UtilG.SetTreeLayer (tEffectObj.transform, "Layer_UI");

							RgTexture tBaoxiang3 = RgCreator.CreateTexture (tBaoxiangCont, "internalNGUI/Textures/victory_baoxiang_3", "victory_baoxiang_3", 0, 0, 3, UIWidget.Pivot.Center);

							tBaoxiangCont.RegisterDelay (delegate () {

								// The inner delay is registered on the screen itself, not on
								// tBaoxiangCont, which its body destroys.
								RegisterDelay (delegate () {

									tBaoxiangCont = UtilG.Destory (tBaoxiangCont);
									ItemShow (mItemList [0]);

								}, 0.5f);

							}, 0.4f);
						};
					}, true);
				}, true);
			} else {
				isCanClose = true;
				AddFriends ();
				InitGuide ();
			}
			
		}

		/// <summary>
		/// Shows one reward object with a dialog chosen by its runtime type, and passes the same
		/// confirm callback tSureCall to every dialog. tSureCall drops the head of mItemList and
		/// shows the next one. On the last item it marks the screen closable and opens the friend
		/// step, and in every case it then calls InitGuide. An object of any other type shows
		/// nothing, and the queue stops there.
		/// </summary>
		void ItemShow (object _obj) {
			UtilG.Log("ItemShow============mItemList.Count============单个物品========" + mItemList.Count + "======>>>>>>>>>>>>>");

			if (mItemList.Count == 0) {
				isCanClose = true;
                AddFriends();
			}

			MDele.MCallback tSureCall = delegate () {
				if (mItemList.Count > 1) {
					mItemList.RemoveAt (0);
					ItemShow (mItemList [0]);
				} else {
                
					isCanClose = true;
                    AddFriends();
				}
				InitGuide ();
			};

			// Compared by full type name, so only objects of exactly these four classes match.
			if (_obj.GetType ().FullName.Equals ("mivitia.VeldeTor.RDEssence")) {
                RDEssence _rdEssence = (RDEssence)_obj;
			    UWinTool.ShowEssence(mFightResult, tSureCall, null, 1, 1, 0, 0, 2, _rdEssence);
			} else if (_obj.GetType ().FullName.Equals ("mivitia.VeldeTor.RDItem")) {
			    RDItem _rdItem = (RDItem)_obj;
                UWinTool.ShowItem(mFightResult, tSureCall, null, 1, 1, 0, 0, 2, _rdItem);
			} else if (_obj.GetType ().FullName.Equals ("mivitia.VeldeTor.RDUnit")) {
				RDUnit tUnit = (RDUnit)_obj;
                bool _bool = true;
                int _style = 2;
				// Confirming a unit card asks whether to sell it, except for model ids 109, 110
				// and 111, which go straight on. A sale sends the d2 action with the unit id and
				// its sell value, then continues. Declining or closing the card continues without
				// a request.
				UWinTool.ShowMonsterCard (mFightResult, delegate () {
					if (_bool) {
						if (tUnit.model.modelId != 109 && tUnit.model.modelId != 111 && tUnit.model.modelId != 110){
                            UWinTool.ShowSubmitAlert(mFightResult, Lang.inst().Get(2, 41, tUnit.name), 10, delegate() {
                                RgNetwork.SendHttp(mRt, "action", "&key=d2&a=" + tUnit.id, tUnit.sell);
                                tSureCall();
                            }, tSureCall, 2, true);
						}
						else
						{
							tSureCall();
						}
					} else {
						tSureCall ();
					}
				}, tSureCall, _style, 1, 0, 0, 2, tUnit, _bool);
			} else if (_obj.GetType ().FullName.Equals ("mivitia.VeldeTor.RDRune")) {
				RDRune tRune = (RDRune)_obj;

                bool _bool = true;
                int _style = 2;

				// During a guide where IsGuideStore (without the level checks) is true, the rune
				// is shown with style 1 and confirming skips the sale prompt.
				if(Cf.IS_GUIDE){
					if (IsGuideStore (Cf.GUIDE_STEP, false)) {
						_bool = false;
						_style = 1;
					}
				}

				UWinTool.ShowRune (mFightResult, delegate () {
					if (_bool) {
						// The sale sends the i4 action with the rune id and its salePrice, and the
						// queue then moves on whether the player sells or declines.
						UWinTool.ShowSubmitAlert (mFightResult, "确认出售" + UtilText.RuneName(tRune, true) + "?", 10, delegate () {

							RgNetwork.SendHttp (mRt, "action", "&key=i4&b=" + tRune.id, tRune.salePrice);

							tSureCall ();
						}, tSureCall, 2, true);
					} else {
						tSureCall ();
					}
				}, tSureCall, _style, 1, 0, 0, 2, tRune, _bool);
			}
		}

		/// <summary>
		/// Press handler for an info tooltip. The listener's parameter must be a "name/desc"
		/// string. On press a full-screen bg_white sprite with a collider is laid under a panel
		/// showing the two parts. On release the container is destroyed.
		/// </summary>
		void ShowInfo (GameObject _go, bool _bool) {
			
			string _content = (string)RgView.GetListener (_go).parameter;
			if (_bool == true) {
                
                mInfoContainer = RgCreator.CreateContainer(mFightResult, "mInfoContainer", 276, 186, 26);
                mInfoContainer.SetPanel(false).depth = 15;
                mInfoContainer.SetPanel(false).sortingOrder = 15;
				
                string[] _tStr = _content.Split ('/');
                UtilG.Log("name ============================ " + _tStr[0]);
                UtilG.Log("desc ============================ " + _tStr[1]);
				if (_tStr != null && _tStr.Length == 2) {

                    RgSprite tBgColpe = RgCreator.CreateSprite(mInfoContainer, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 7, UIWidget.Pivot.Center);
                    tBgColpe.GetCollider();
                    tBgColpe.SetStyle(UIBasicSprite.Type.Sliced);
                    tBgColpe.SetColor(1);
                    // Twice the screen size in app units, so the collider covers the whole view
                    // wherever the container sits.
                    tBgColpe.SetWH(Cf.screenToAppWidth * 2f, Cf.screenToAppHeight * 2f);
                    RgContainer mCityInfoCont = RgCreator.CreateContainer(mInfoContainer, "mItem", -73, 33, 8);
                    
                    
                    RgSprite tInfoBg = RgCreator.CreateSprite(mCityInfoCont, "internalNGUI/Atlas/Base/Base", "panel_bg_8", 0, 66, 1, UIWidget.Pivot.Top);
                    tInfoBg.SetStyle(UIBasicSprite.Type.Sliced);
                    
                    RgSprite tInfoLeftOrnament = RgCreator.CreateSprite(mCityInfoCont, "internalNGUI/Atlas/Base/Base", "flag_30", -130, 40, 1, UIWidget.Pivot.Center);
                    
                    RgSprite tInfoRightOrnament = RgCreator.CreateSprite(mCityInfoCont, "internalNGUI/Atlas/Base/Base", "flag_30", 130, 40, 1, UIWidget.Pivot.Center);
                    RgSprite tInfoOrnament = RgCreator.CreateSprite(mCityInfoCont, "internalNGUI/Atlas/Base/Base", "panel_bg_bar_1", 0, 20, 1, UIWidget.Pivot.Center);
                    tInfoOrnament.SetStyle(UIBasicSprite.Type.Sliced);
                    tInfoOrnament.SetWH(270, 6);
                    
                    RgLabel tInfoNameText = RgCreator.CreateText(mCityInfoCont, _tStr[0], 0, 40, 22, 21, UIWidget.Pivot.Center, 0, 4209818623u);
                    tInfoNameText.SetMaxWidth(240);
                    tInfoNameText.SetColor(4294902015u);

                    RgLabel tInfoNewsText = RgCreator.CreateText(mCityInfoCont, _tStr[1], -120, -5, 22, 16, UIWidget.Pivot.TopLeft, 0, 4209818623u);
                    tInfoNewsText.SetMaxWidth(300);

                    tInfoNewsText.SetSpacling(1, 10);

                    // The background height follows the text: a 21-high name and a 48-high
                    // description give 21 + 48 + 100 = 169 at width 308.
                    tInfoBg.SetWH(308, (tInfoNameText.Height + tInfoNewsText.Height) + 100);
				}
			} else {
				if(mInfoContainer != null){
                    UtilG.Destory(mInfoContainer);
				}
			}
		}

		/// <summary>
		/// Starts the staggered removal. Only when tBox1 existed and tBox2 is still present does
		/// the next step run, 0.1 s later. Each later step destroys its own box and schedules the
		/// next one only if that box is still present.
		/// </summary>
		void RemoveBox1 () {
			if (tBox1 != null) {
				tBox1 = UtilG.Destory (tBox1);
				if (tBox2 != null) {
					RegisterDelay (delegate() {
						RemoveBox2 ();
					}, 0.1f);
				}

			}
		}

		void RemoveBox2 () {
			if (tBox2 != null) {
				tBox2 = UtilG.Destory (tBox2);
			}
			if (tBox3 != null) {
				RegisterDelay (delegate() {
					RemoveBox3 ();
				}, 0.1f);
			}
		}

		void RemoveBox3 () {
			if (tBox3 != null) {
				tBox3 = UtilG.Destory (tBox3);
			}
			if (tBox4 != null) {
				RegisterDelay (delegate() {
					RemoveBox4 ();
				}, 0.1f);
			}
		}

		void RemoveBox4 () {
			if (tBox4 != null) {
				tBox4 = UtilG.Destory (tBox4);
			}
			if (tBox5 != null) {
				RegisterDelay (delegate() {
					RemoveBox5 ();
				}, 0.1f);
			}
		}

		void RemoveBox5 () {
			if (tBox5 != null) {
				tBox5 = UtilG.Destory (tBox5);
			}
		}

		#endregion

		#endregion

		#region 战斗失败界面
		/// <summary>
		/// Builds the loss panel in a single pass. It shows a background, title sprite, smoke
		/// effect, a half-black 1280x800 cover and three cards at x -57, 143 and 343. The middle
		/// card shows a rune built locally as Hero quality, UpRight, ShiXue. isCanClose is set
		/// before ResultBtn, so the loss buttons work at once.
		/// </summary>
		void AddLoseCont () {
			RgTexture tBattleBg = RgCreator.CreateTexture (mFightResult, "internalNGUI/Textures/panel_0", "panel_0", 0, 22, 0, UIWidget.Pivot.Center);
			tBattleBg.SetStyle (UIBasicSprite.Type.Sliced, new Vector4 (53, 35, 53, 125));
			tBattleBg.SetWH (1400, 470);
			
			RgSprite tNameBg = RgCreator.CreateSprite (mFightResult, "internalNGUI/Atlas/Base/Base", "panel_name_bg", 0f, 187+46, 1, UIWidget.Pivot.Center);
			RgSprite tNameBg1 = RgCreator.CreateSprite (mFightResult, "internalNGUI/Atlas/Base/Base", "panel_name_bg_1", 0f, 205+46, 2, UIWidget.Pivot.Center);
			
			RgContainer tNameCont = RgCreator.CreateContainer (mFightResult, "tNameCont", 0, 0);
			tNameCont.SetPanel (false).depth = 1;
            tNameCont.SetPanel(false).sortingOrder = 1;
            
			RgSprite tNameTxt = RgCreator.CreateSprite (tNameCont, "internalNGUI/Atlas/Text/Text", "shibai_2", 16, 252, 4, UIWidget.Pivot.Center);
			
			RgSprite tTxtBg = RgCreator.CreateSprite (mFightResult, "internalNGUI/Atlas/Base/Base", "panel_bg_2", 0, 38, 1, UIWidget.Pivot.Center);
			tTxtBg.SetStyle (UIBasicSprite.Type.Sliced);
			tTxtBg.SetWH (1400, 308);
			
			UWinTool.CreatPetPainted(mFightResult,-326.2f,-98.9f,5,15,2);
			
			RgSprite tContextBg = RgCreator.CreateSprite (mFightResult, "internalNGUI/Atlas/Base/Base", "bg_55", -400, 147, 10, UIWidget.Pivot.Center);
			tContextBg.SetStyle (UIBasicSprite.Type.Sliced);
			tContextBg.SetWH (104, 326);

			string _pTstr = Lang.inst ().Get (2, 42);

			RgLabel _pTtle = RgCreator.CreateText (mFightResult, _pTstr, -417, 144, 20, 22, UIWidget.Pivot.Center, 0, 4209818623u);
			_pTtle.SetMaxWidth (25);
			GameObject tEffectST = Util3D.PlayParticleEffect (mFightResult.tf, "Effect/Rg/Prefab/false_smoke", new Vector3 (3.6f, 255.6f, 0f), -1, -1);
			
			UtilG.SetTreeLayer (tEffectST.transform, "Layer_UI");
			
			RgSprite tCoverBg = RgCreator.CreateSprite (mFightResult, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 2, UIWidget.Pivot.Center);
			tCoverBg.SetColor (Color.black);
			tCoverBg.SetAlpha (0.5f);
			tCoverBg.SetWH (1280, 800);
			
			for (int i = 0; i < 3; i++) {
				RgContainer mCont = RgCreator.CreateContainer (mFightResult, "mCont", -57 + i * 200, 36, 5);
				RgTexture mFrame = RgCreator.CreateTexture (mCont, "internalNGUI/Textures/panel_item_bg", "panel_item_bg", 0, 0, 1,UIWidget.Pivot.Center);

				string _pStr = string.Empty;
				if (i == 0) {
					RgTexture tBgImage = RgCreator.CreateTexture (mCont, "internalNGUI/Textures/panel_item_role", "panel_item_role", 0, 34, 1, UIWidget.Pivot.Center);
					_pStr = Lang.inst ().Get (2, 43);
				} else if (i == 1) {
					
					RgSprite tImage = RgCreator.CreateSprite (mCont, "internalNGUI/Atlas/Base/Base", "effect_12", 0, 30, 2, UIWidget.Pivot.Center);
					tImage.SetColor (255);
					tImage.SetScale (0.7f);
					// A display-only RDRune created here, not one taken from the player's rune
					// data.
					RDRune tRune = new RDRune();
					tRune.quality = RDRune.RuneQuality.Hero;
					tRune.runeIdx = RDRune.RuneIdx.UpRight;
					tRune.runeSet = RDRune.RuneSet.ShiXue;
					UtilIcon.GetRuneItem2 (mCont, tRune, 0, 32, 8);
					_pStr = Lang.inst ().Get (2, 44);
				} else if (i == 2) {
					
					RgSprite tImage = RgCreator.CreateSprite (mCont, "internalNGUI/Atlas/Base/Base", "effect_12", 0, 30, 2, UIWidget.Pivot.Center);
					tImage.SetColor (255);
					tImage.SetScale (0.7f);
					RgSprite mHeadFrame1 = RgCreator.CreateSprite (mCont, "internalNGUI/Atlas/Base/Base", "head_bg", 0, 32, 3, UIWidget.Pivot.Center);
					RgTexture mHeadImg1 = RgCreator.CreateTexture (mCont, "internalNGUI/Textures/Skill/icon_5000262", "icon_5000262", 0, 32, 4, UIWidget.Pivot.Center);
					_pStr = Lang.inst ().Get (2, 45);
					RgSprite mHeadFrame = RgCreator.CreateSprite (mCont, "internalNGUI/Atlas/Base/Base", "frame_1", 0, 32, 5, UIWidget.Pivot.Center);
				}
				RgLabel tPTtle = RgCreator.CreateText (mCont, _pStr, 0, -92, 10, 18, UIWidget.Pivot.Center, 0, 4209818623u);
				tPTtle.SetMaxWidth (170);
			}

			isCanClose = true;
			ResultBtn (mFightResult);
		}

		#endregion

		#region 添加好友
		/// <summary>
		/// Ends the win flow. With no friend uid in the result, mFinish runs at once and nothing is
		/// shown. Otherwise a modal dialog shows the friend's unit, name, level and friend count,
		/// with accept and ignore buttons. Accept sends the l1 request with the friend uid and
		/// keeps the dialog open; ignore destroys it and runs mFinish.
		/// </summary>
		public void AddFriends () {

			string friendUid = string.Empty;
			if (Dt.inst.fightResultDict.ContainsKey ("firenduid")) {
				friendUid = Dt.inst.fightResultDict ["firenduid"];
				UtilG.Log("----------------------"+friendUid);
			} else {
				UtilG.Log("--------------------------------------------++++++++++++++");
				if(mFinish != null){
					mFinish();
				}
				return;
			}


            mAddFriendsCont = RgCreator.CreateContainer(this, "mAddFriendsCont", 0, 0, 50);
            UtilUI.CreateCoverLayer(mAddFriendsCont, 0xffffff01);
            mAddFriendsCont.SetPanel(false).depth = 5;

			// 添加新的背景框
			RgSprite tSprite = RgCreator.CreateSprite (mAddFriendsCont, "internalNGUI/Atlas/Base/Base",
				"panel_bg_7", 0, 0, 1, UIWidget.Pivot.Center);
			tSprite.SetStyle (UIBasicSprite.Type.Sliced);
			tSprite.SetWH (662, 244);

			// Starts as a new RDFriendpet and is only replaced when a matching uid is found in
			// Dt.inst.dFriendPet.
			RDFriend.RDFriendpet tUnit = new RDFriend.RDFriendpet();
			if (!string.IsNullOrEmpty (friendUid)) {
				for(int i = 0; i < Dt.inst.dFriendPet.Count;i++){
					if(friendUid.Equals(Dt.inst.dFriendPet[i].uid)){
						tUnit = Dt.inst.dFriendPet[i];
						break;
					}
				}
			}

			#region
			if (tUnit != null && tUnit.flag == 0) {

				RgLabel tLVLabel = RgCreator.CreateText (mAddFriendsCont, Lang.inst ().Get (2, 46), -200, 60, 10, 28, UIWidget.Pivot.Left, 0, 4209818623u);

				RgSprite bg = RgCreator.CreateSprite (mAddFriendsCont, "internalNGUI/Atlas/Base/Base", "head_frame", -32, 62, 1, UIWidget.Pivot.Center);

				UtilIcon.GetUnitIconImage (tUnit.unit, mAddFriendsCont, -32, 62, 1, 1f, 0);

				RgLabel UnitNum = RgCreator.CreateText (mAddFriendsCont, string.Empty + tUnit.name, 21, 36, 10, 20, UIWidget.Pivot.Left, 0, 4209818623u);
				RgLabel tLV = RgCreator.CreateText (mAddFriendsCont, "Lv." + tUnit.unit.lv, 21, 60, 10, 20, UIWidget.Pivot.Left, 0, 4209818623u);
				// Placed 10 units right of the wider of the name and level labels; at X 21 with
				// widths 80 and 40 it starts at x 111.
				RgLabel tLevel = RgCreator.CreateText (mAddFriendsCont, Lang.inst ().Get (2, 52), UnitNum.X + (UnitNum.Width > tLV.Width ? UnitNum.Width : tLV.Width) + 10, 72, 10, 28, UIWidget.Pivot.Left, 0, 4209818623u);

				RgLabel tGoodFriendL = RgCreator.CreateText (mAddFriendsCont, "NGUI/Font/num", string.Empty, -200, -2, 10, 28, UIWidget.Pivot.Left, 0, 4209818623u);
				// Shows the friend count as "text + count/maxfri", or "0" when the friend list
				// exists but its ts list is null.
				if (Dt.inst.dFriendList != null) {
					if (Dt.inst.dFriendList != null && Dt.inst.dFriendList.ts != null) {
						tGoodFriendL.Text = Lang.inst ().Get (2, 47) + Dt.inst.dFriendList.ts.Count + "/" + Dt.inst.dFriendList.maxfri;
					} else {
						tGoodFriendL.Text = "0";
					}

				} else {
					tGoodFriendL.Text = Lang.inst ().Get (2, 47) + "0";
				}

				RgSprite tSprite_1 = RgCreator.CreateSprite (mAddFriendsCont, "internalNGUI/Atlas/Base/Base", "bg_3", -114, -62, 1, UIWidget.Pivot.Center);
				
				RgSprite tAddBtnText = RgCreator.CreateSprite (mAddFriendsCont, "internalNGUI/Atlas/Text/Text", "jieshou", -114, -62, 5, UIWidget.Pivot.Center);
				
				tSprite_1.GetEventLis (false, false).onClick += delegate (GameObject _go) {
					RgNetwork.SendHttp (mRt, "action", "&key=l1&fid=" + friendUid, 0);
					UtilG.Log("添加这个人为好友");
				};
				
				RgSprite Shut = RgCreator.CreateSprite (mAddFriendsCont, "internalNGUI/Atlas/Base/Base", "bg_3", 137, -62, 1, UIWidget.Pivot.Center);
				
				RgSprite tShutBtnText = RgCreator.CreateSprite (mAddFriendsCont, "internalNGUI/Atlas/Text/Text", "hulue", 137, -62, 5, UIWidget.Pivot.Center);
				
				Shut.GetEventLis (false, false).onClick += delegate (GameObject _go) {
					mAddFriendsCont = UtilG.Destory (mAddFriendsCont);
					if(mFinish != null){
						mFinish();
					}
				};

			}
			#endregion
		}

		/// <summary>
		/// Opens a mail prompt built from Dt.inst.dTg. Cancel only clears dTg. Confirm clears dTg,
		/// removes this screen, starts loading the home scene and resets the world, then opens the
		/// windows for the battle mode. The removal calls below include the world map,
		/// level-select, under-city and PK windows that the mode branch may have opened. It ends
		/// with UpdateInitial(false) and UpdateWinMail.
		/// </summary>
		public void GetAwardOkGoMail () {
			UtilUI.CreateLookMail (mFightResult, Lang.inst ().Get (2, 48, Dt.inst.dTg), 0, 0, delegate () {
				Sound.instance.RemoveFightResult();
				Dt.inst.dTg = null;
				mRt.RemoveFightResult();
				ULoading.BeginLoadScene(RDScene.Home);
				mRt.uLoading.ifError = true;

				World.instance.Reset();

				if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.Map) {
					mRt.UpdateWorldMap();

					UtilG.Log("Cf.IS_GUIDE=============="+Cf.IS_GUIDE);
					UtilG.Log("Cf.GUIDE_STEP=============="+Cf.GUIDE_STEP);
					if(Cf.IS_GUIDE){
						// While the guide is on Step_two, the level-select window is not opened.
						if (Cf.GUIDE_STEP == Cf.GuideStep.Step_two) {
						} else {
							mRt.UpdateWinSelectLevels ();
						}
					}else{
						mRt.UpdateWinSelectLevels ();					
					}


				} else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.City) {

					mRt.UpdateWorldMap();

					mRt.UpdateWinUnderCity ();

				} else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVC) {

					mRt.UpdateWorldMap();

					mRt.UpdateWinPk ();
					mRt.uWinPk.style = 2;

				} else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVP) {

					mRt.UpdateWorldMap();

					mRt.UpdateWinPk ();
					mRt.uWinPk.style = 1;

				} else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVPB) {

					mRt.UpdateWorldMap();

					mRt.UpdateWinPk ();
					mRt.uWinPk.style = 3;

				}
				
				mRt.RemoveUFight();
				mRt.RemoveUMenu();
			
				mRt.RemoveHomeMenu();
				mRt.RemoveHomeInfo();
				mRt.RemoveInitial();
				Cf.HOMEMENU_TYPE = Cf.BuildEnum.Undefined;
				mRt.RemoveWinPk ();
				mRt.RemoveWinUnderCity ();
				mRt.RemoveWinSelectLevels ();
				mRt.RemoveWorldMap ();

				mRt.UpdateInitial (false);
				mRt.UpdateWinMail ();

			}, delegate () {
				UtilG.Log("11111111111");
				Dt.inst.dTg = null;
			}, 0, 0);
		}
		/// <summary>
		/// Shows a confirmation whose button runs mFinish, so the award step still happens after a
		/// successful add; the friend dialog is destroyed right after the alert is shown.
		/// </summary>
		public void AddFriendSuccess () {

			UWinTool.ShowSubmitAlert (mFightResult, Lang.inst ().Get (2, 50), 100, mFinish, null, 1, true, true);

			mAddFriendsCont = UtilG.Destory (mAddFriendsCont);

		}

		#endregion

		#endregion


		/// <summary>
		/// 下一关按钮
		/// </summary>
		/// <param name="_obj">Object.</param>
		private void NextLevelClick (GameObject _obj) {

			// Without a world map window, the battle is torn down and the home scene reloaded
			// before the next level is set up. For Map during a sweep, the next level must appear
			// in the block's list for its star tier (1 normal, 2 hard, 3 hell), or have an id
			// ending in 7; otherwise a prompt is shown and the method returns with this screen
			// still open. It ends by refreshing the world map, switching its effect off and
			// removing this screen.
			if (mRt.uWorldMap == null) {
				Sound.instance.RemoveFightResult();
				ULoading.BeginLoadScene(RDScene.Home);
				mRt.uLoading.ifError = true;

				World.instance.Reset();
			}

			if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.Map) {
				if (UtilValueClass.GetNexByLevels (2) > 0) {
					RDMap.Levels _tlevel = RDMap.GetLevelById (UtilValueClass.GetNexByLevels (2));

					if (Cf.IS_CLEANOUT) {

						bool _isLe = false;

						RDMap.Block _block = UtilValueClass.GetBlockValue ().vBlock;
						RDMap.Levels _level = _tlevel;
						// A tier of 0 matches no list, so only the id-ends-in-7 rule can allow the
						// level.
						int _fandition = UWorldMap.GetMapBlockStar (_block);
						if (_fandition == 0) {
						} else if (_fandition == 1) {
							if (_block.levelsNorDic.Contains (_level.id)) {
								_isLe = true;
							}
						} else if (_fandition == 2) {
							if (_block.levelsHardDic.Contains (_level.id)) {
								_isLe = true;
							}
						} else if (_fandition == 3) {
							if (_block.levelsHellDic.Contains (_level.id)) {
								_isLe = true;
							}
						}

						if(_level.id % 10 == 7){
							_isLe = true;
						}

						if (_isLe == false) {
							UWinTool.ShowTextPrompt (mFightResult, Lang.inst ().Get (2, 57), 18, 0);
							return;
						}
					}

					UtilValueClass.tLevel = RDMap.GetLevelById (UtilValueClass.GetNexByLevels (2));

					mRt.UpdateWinTeam ();
					mRt.uWinTeam.SetLevel (UtilValueClass.ValueEnum.Block);
				}
			} else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.City) {
				if (UtilValueClass.GetNexByLevels (1) > 0) {
					UtilValueClass.tLevel = RDMap.GetLevelById (UtilValueClass.GetNexByLevels (1));

					mRt.UpdateWinTeam ();
					mRt.uWinTeam.SetLevel (UtilValueClass.ValueEnum.City);
				}
			}

			mRt.UpdateWorldMap();
			mRt.uWorldMap.SetEffect (false);
			mRt.RemoveFightResult ();
		}

		//再次挑战按钮
		private void AgainClick (GameObject _obj) {

			// Retry handler for Map and City; any other mode returns without doing anything. Power
			// must cover tLevel.power: "12/60" gives 12, which passes a cost of 10. The level's
			// fightNum must also be non-zero. Each failure shows its own prompt and stops. A Map
			// level within block progress that passes the star-tier or id-ends-in-7 check is
			// retried as a sweep (IS_CLEANOUT true, doubleNum 1). Every other case clears the
			// sweep flag, reloads home and opens the team window.
			int tBlockId = 0;
			int tLeveleId = 0;
			int tLeveleMaxId = 0;

			if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.Map) {
				tBlockId = UtilValueClass.GetBlockValue ().vBlock.id;
				tLeveleId = UtilValueClass.GetBlockValue ().vLevel.id;
				// Block and city progress are read from the first map and city entries; the id
				// must be present in blockDic or cityDic.
				tLeveleMaxId = Dt.inst.dMapTest.mapList[0].blockDic[tBlockId].progress;

			} else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.City) {
				tBlockId = UtilValueClass.GetCityValue ().vCity.id;
				tLeveleId = UtilValueClass.GetCityValue ().vLevel.id;
				tLeveleMaxId = Dt.inst.dMapTest.cityList[0].cityDic [tBlockId].progress;
			}

			UtilG.Log("tLevleId = " + tLeveleId + ", progress = " + tLeveleMaxId);

			RDMap.Levels tLevel = null;

			if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.Map) {
				tLevel = UtilValueClass.GetBlockValue ().vLevel;
			} else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.City) {
				tLevel = UtilValueClass.GetCityValue ().vLevel;
			} else {
				return;
			}
			
			int tPowerNum = int.Parse (Dt.inst.dCub.p.Split ('/') [0]);

			int tNeedPower =tLevel.power;
			int tFightNum = tLevel.fightNum;

			bool isTiaoZhan = false;

			if (tPowerNum >= tNeedPower) {
				if (tFightNum != 0) {
					isTiaoZhan = true;
				} else {
					UWinTool.ShowTextPrompt (mFightResult, Lang.inst ().Get (2, 53), 10, 0);
					return;
				}
			} else {
				UWinTool.ShowTextPrompt (mFightResult, Lang.inst ().Get (2, 54), 10, 0);
				return;
			}


			// Progress is compared with the level id itself, so a level counts as reached when its
			// id is at most the stored progress value.
			if (tLeveleMaxId >= tLeveleId) {
				if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.Map) {
					
					bool _isLe = false;
					
					RDMap.Block _block = UtilValueClass.GetBlockValue ().vBlock;
					int _fandition = UWorldMap.GetMapBlockStar (_block);
					if (_fandition == 0) {
					} else if (_fandition == 1) {
						if (_block.levelsNorDic.Contains (tLevel.id)) {
							_isLe = true;
						}
					} else if (_fandition == 2) {
						if (_block.levelsHardDic.Contains (tLevel.id)) {
							_isLe = true;
						}
					} else if (_fandition == 3) {
						if (_block.levelsHellDic.Contains (tLevel.id)) {
							_isLe = true;
						}
					}
					
					if(tLevel.id % 10 == 7){
						_isLe = true;
					}
					
					if (_isLe) {
						
						if (isTiaoZhan) {
							mRt.RemoveFightResult ();
							if (mRt.uWorldMap == null) {
								Sound.instance.RemoveFightResult();
								ULoading.BeginLoadScene(RDScene.Home);
								mRt.uLoading.ifError = true;

								World.instance.Reset();
								mRt.UpdateWorldMap();
							}
							Cf.IS_CLEANOUT = true;
							UtilValueClass.GetBlockValue ().vLevel.doubleNum = 1;
							
							UtilG.Log(UtilValueClass.GetBlockValue ().vBlock.name +"     "+ UtilValueClass.GetBlockValue ().vLevel.name);
							
							mRt.UpdateWinTeam ();
							mRt.uWinTeam.SetLevel (UtilValueClass.ValueEnum.Block);
						}
					} else {

						if (isTiaoZhan) {
							Cf.IS_CLEANOUT = false;
							Sound.instance.RemoveFightResult();
							mRt.RemoveFightResult ();
							ULoading.BeginLoadScene(RDScene.Home);
							mRt.uLoading.ifError = true;

							World.instance.Reset();
							mRt.UpdateWorldMap ();

							if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.Map) {
								mRt.UpdateWinTeam ();
								mRt.uWinTeam.SetLevel (UtilValueClass.ValueEnum.Block);
							} else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.City) {
								mRt.UpdateWinTeam ();
								mRt.uWinTeam.SetLevel (UtilValueClass.ValueEnum.City);
							}

						}

					}
				} else {

					if (isTiaoZhan) {
						Cf.IS_CLEANOUT = false;
						Sound.instance.RemoveFightResult();
						mRt.RemoveFightResult ();
						ULoading.BeginLoadScene(RDScene.Home);
						mRt.uLoading.ifError = true;

						World.instance.Reset();
						mRt.UpdateWorldMap ();
						
						if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.Map) {
							mRt.UpdateWinTeam ();
							mRt.uWinTeam.SetLevel (UtilValueClass.ValueEnum.Block);
						} else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.City) {
							mRt.UpdateWinTeam ();
							mRt.uWinTeam.SetLevel (UtilValueClass.ValueEnum.City);
						}
						
					}
				}
			} else {
				if (isTiaoZhan) {
					Cf.IS_CLEANOUT = false;
					Sound.instance.RemoveFightResult();
					mRt.RemoveFightResult ();
					ULoading.BeginLoadScene(RDScene.Home);
					mRt.uLoading.ifError = true;

					World.instance.Reset();
					mRt.UpdateWorldMap ();
					
					if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.Map) {
						mRt.UpdateWinTeam ();
						mRt.uWinTeam.SetLevel (UtilValueClass.ValueEnum.Block);
					} else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.City) {
						mRt.UpdateWinTeam ();
						mRt.uWinTeam.SetLevel (UtilValueClass.ValueEnum.City);
					}
					
				}
			}
			
		}

		/// <summary>
		/// Lays out a challenge (style 1), sweep (style 2) or five-time sweep (style 3) button with
		/// a cost hint; style 3 needs five times the level's power, and any other style returns
		/// before anything is created. The hint uses NGUI color tags: enough power gives
		/// "[80c269]30[-]/10" and too little gives "[ff0000]5[-]/10". A black 0.6-alpha sprite with
		/// a collider covers the button when power or fight count is lacking, and always for sweep
		/// styles in City.
		/// </summary>
		private void BtnInfoCont (RgContainer _parent, int style, float _x, float _y, int _depth = 0, UIEventListener.VoidDelegate _func = null) {
			//确定体力
			string[] tMyPhy = Dt.inst.dCub.p.Split ('/');
			
			int tMyPhysical = UtilG.Int (tMyPhy [0]);
			int tNeedPhysical = 0;
			int tWuCiTimes = UtilValueClass.GetBlockValue ().vLevel.fightNum;
			string tBtnName = string.Empty;

			if (style == 1) {
				tNeedPhysical = UtilValueClass.GetBlockValue ().vLevel.power;

				tBtnName = "tiaozhan_3";
			} else if (style == 2) {
				tNeedPhysical = UtilValueClass.GetBlockValue ().vLevel.power;

				tBtnName = "saodang_3";
			} else if (style == 3) {
				tNeedPhysical = UtilValueClass.GetBlockValue ().vLevel.power * 5;

				tBtnName = "wucisaodang_1";
			} else {
				return;
			}

			RgContainer tBtnInfoCont = RgCreator.CreateContainer (_parent, "tTiaoZhan", _x, _y, _depth);
			BtnCont (tBtnInfoCont, tBtnName , 180, 0, 2, _func);

			RgLabel tPromptLabel = null;

			//体力提示
				
			if (style == 1) {
				RgLabel tPromptText = RgCreator.CreateText (tBtnInfoCont, Lang.inst ().Get (2, 51), -227, 0, 1, 22, UIWidget.Pivot.Left, 0, 4209818623u);

				RgSprite tPhysicalIcon = RgCreator.CreateSprite (tBtnInfoCont, "internalNGUI/Atlas/Base/Base", "physical_icon", -135, 0, 1, UIWidget.Pivot.Center);
				tPhysicalIcon.SetScale (0.6f);
				
				tPromptLabel = RgCreator.CreateText (tBtnInfoCont, "NGUI/Font/num", string.Empty, -45, 0, 1, 22, UIWidget.Pivot.Right, 0, 4209818623u);
			} else if (style == 2) {
				// Style 3 gets no prompt label, so only its dimming sprite reflects the checks
				// below.
				if (tWuCiTimes >= 0) {
					RgLabel tPromptText = RgCreator.CreateText (tBtnInfoCont, Lang.inst ().Get (2, 55), -227, 0, 1, 22, UIWidget.Pivot.Left, 0, 4209818623u);
					
					RgSprite tPhysicalIcon = RgCreator.CreateSprite (tBtnInfoCont, "internalNGUI/Atlas/Base/Base", "pvp_flag", -87f, 6, 1, UIWidget.Pivot.Center);
					tPhysicalIcon.SetScale (0.8f);
					
					tPromptLabel = RgCreator.CreateText (tBtnInfoCont, string.Empty, -50, 0, 1, 22, UIWidget.Pivot.Left, 0, 4209818623u);
				}
			}

			bool isWuci = false;
						
			// isWuci needs enough power and a non-zero fight count; enough power with zero count
			// also shows the count prompt right away.
			if (tMyPhysical >= tNeedPhysical) {
				if (tWuCiTimes != 0) {
					isWuci = true;
				} else {
					UWinTool.ShowTextPrompt (mFightResult, Lang.inst ().Get (2, 53), 10, 0);
				}
			}
			
			//城中按键没次数图片
			if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.City) {
				if (style == 2 || style == 3) {
					RgSprite tBg = RgCreator.CreateSprite (tBtnInfoCont, "internalNGUI/Atlas/Base/Base", "bg_3", 180, 0, 8, UIWidget.Pivot.Center);
					tBg.SetColor (Color.black);
					tBg.SetAlpha (0.6f);
					tBg.GetCollider ();
				}
			}
			
			if (isWuci) {
			} else {
				RgSprite tBg = RgCreator.CreateSprite (tBtnInfoCont, "internalNGUI/Atlas/Base/Base", "bg_3", 180, 0, 7, UIWidget.Pivot.Center);
				tBg.SetColor (Color.black);
				tBg.SetAlpha (0.6f);
				tBg.GetCollider ();
				
				if (style == 1) {
					if (tPromptLabel != null) {
						tPromptLabel.Text = "[ff0000]" + tMyPhysical + "[-]/" + tNeedPhysical;
					}
				} else if (style == 2) {
					if (tPromptLabel != null) {
						tPromptLabel.Text = "[ff0000]" + tWuCiTimes + "[-]";
					}
				}

			}
			
			// Runs after the dimmed branch and sets the label again, so the final text depends
			// only on the comparisons here.
			if (style == 1) {
				if (tPromptLabel != null) {
					if (tMyPhysical >= tNeedPhysical) {
						tPromptLabel.Text = "[80c269]" + tMyPhysical + "[-]/" + tNeedPhysical;
					} else {
						tPromptLabel.Text = "[ff0000]" + tMyPhysical + "[-]/" + tNeedPhysical;
					}
				}
			} else if (style == 2) {
				if (tPromptLabel != null) {
					if (tWuCiTimes > 0) {
						tPromptLabel.Text = "[80c269]" + tWuCiTimes + "[-]";
					} else {
						tPromptLabel.Text = "[ff0000]" + tWuCiTimes + "[-]";
					}
				}
			}
		}

		/// <summary>
		/// Opens the unit window from the result screen. PVP, PVC and PVPB battles force isCanClose
		/// to true; other modes wait for the reward sequence. It removes the fight, menu, result,
		/// world map and level-select windows, reloads home, resets the world, then calls
		/// UpdateWinPet.
		/// </summary>
		private void XiangqianRune (GameObject _obj) {
			UtilG.Log("isCanClose============="+isCanClose);
			if(Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVP || Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVC || Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVPB){
				isCanClose = true;
			}
			if(!isCanClose){
				return;
			}
			mRt.RemoveUFight ();
			mRt.RemoveUMenu ();
			mRt.RemoveFightResult ();
			
			mRt.RemoveWorldMap ();
			
			mRt.RemoveWinSelectLevels ();
			Cf.HOMEMENU_TYPE = Cf.BuildEnum.Undefined;

			ULoading.BeginLoadScene (RDScene.Home);

			mRt.uLoading.ifError = true;

			World.instance.Reset ();
			
			mRt.UpdateWinPet ();
			
		}


		//返回地图按钮
		private void BackClick (GameObject _go) {
			// PVP, PVC, PVPB, City, SLT and JJC battles may leave at any time; other modes, Map
			// included, wait for isCanClose. SLT returns to the ShiLianTa window, adding
			// AddSamllWin(7) on a win. A pending Step_one_two guide at index 5 shows a join alert
			// and returns with only this screen removed. Otherwise the mode's windows are reopened
			// and the battle windows removed. A Map battle with a world map still open skips the
			// scene reload.
			if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVP ||
			    Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVC ||
			    Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVPB ||
			    Dt.inst.mapOrCity == Cf.MapOrCityEnum.City ||
			    Dt.inst.mapOrCity == Cf.MapOrCityEnum.SLT ||
			    Dt.inst.mapOrCity == Cf.MapOrCityEnum.JJC) {

			} else if (!isCanClose) {
				return;
			}

            if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.SLT)
            {

				mRt.RemoveUFight ();
				mRt.RemoveUMenu ();
				Cf.HOMEMENU_TYPE = Cf.BuildEnum.Undefined;

				ULoading.BeginLoadScene (RDScene.Home);

				mRt.uLoading.ifError = true;

				World.instance.Reset ();
                mRt.RemoveFightResult();
				mRt.UpdateInitial (false);
				mRt.UpdateWinShiLianTa ();
				if (Dt.inst.isWinOrLoser == World.Result.Win) {
					mRt.uWinShiLianTa.AddSamllWin (7);
				}

            }
            else
            {
                
                // This path returns before IS_CLEANOUT is cleared at the end, and it loads no
                // scene.
                if (Cf.IS_GUIDE && Cf.GUIDE_STEP == Cf.GuideStep.Step_one_two && Cf.GUIDE_STEP_IDX == 5)
                {

                    UWinTool.ShowSubmitAlertPetItem(UI.instance.uMain, RDUnit.GetBaseByKindId(200019), "[fa3100]【琉璃】[-]加入队伍", 20, delegate()
                    {
                        UI.instance.uMain.UpdateGuide();
                    });
                    Sound.instance.RemoveFightResult();
                    mRt.RemoveFightResult();
                    return;
                }
                mRt.RemoveFightResult();

				if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.Map) {
					if(mRt.uWorldMap == null){
						UtilG.Log("返回地图");
						Sound.instance.RemoveFightResult();
						ULoading.BeginLoadScene (RDScene.Home);
						mRt.uLoading.ifError = true;

						World.instance.Reset ();
					}
				} else {
					UtilG.Log("返回地图");
					Sound.instance.RemoveFightResult();
					ULoading.BeginLoadScene (RDScene.Home);
					mRt.uLoading.ifError = true;
					
					World.instance.Reset ();
				}
				
				if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.Map) {
					mRt.UpdateWorldMap();

					
					UtilG.Log("Cf.IS_GUIDE=============="+Cf.IS_GUIDE);
					UtilG.Log("Cf.GUIDE_STEP=============="+Cf.GUIDE_STEP);

					bool isClk = true;

					// On a guided win, the level-select window is not opened when the newest
					// region is 3 or higher and its block progress is still 0; region 1 is never
					// checked.
					if(Cf.IS_GUIDE && Dt.inst.isWinOrLoser == World.Result.Win && UI.instance.uMain.uWorldMap != null){
						int tRegin = UI.instance.uMain.uWorldMap.NewsetRegion ();
						
						if (tRegin != 1) {
							int tProgress = Dt.inst.dMapTest.mapList[0].blockDic[UI.instance.uMain.uWorldMap.NewsetRegion ()].progress;
							
							if (tProgress == 0 && tRegin >= 3) {
								isClk = false;
							}
						}
					}

					if(isClk){
						mRt.UpdateWinSelectLevels ();	
					}
					
				} else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.City) {
					mRt.UpdateWorldMap();

					mRt.UpdateWinUnderCity ();
				} else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVC) {
					mRt.UpdateWorldMap();

					mRt.UpdateWinPk ();

					mRt.uWinPk.style = 2;
					
					// Only PVC opens a PK part straight away, with style 2; PVP and PVPB only set
					// the style.
					mRt.uWinPk.OpenPVPPart (mRt.uWinPk.style);
				} else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVP) {
					mRt.UpdateWorldMap();

					mRt.UpdateWinPk ();
					mRt.uWinPk.style = 1;
				} else if (Dt.inst.mapOrCity == Cf.MapOrCityEnum.PVPB) {
					mRt.UpdateWorldMap();

					mRt.UpdateWinPk ();
					mRt.uWinPk.style = 3;
				}
				
				mRt.RemoveUFight ();
				mRt.RemoveUMenu ();
				mRt.RemoveHomeMenu ();
				mRt.RemoveHomeInfo ();
				mRt.RemoveInitial ();

				if (mRt.uWorldMap != null) {
					mRt.uWorldMap.HidePanel (true);
				}
                
            }

			// Reached on every path past the guard except the guide early return, so any later
			// battle starts as a normal fight rather than a sweep.
			Cf.IS_CLEANOUT = false;
		}
	}
}
