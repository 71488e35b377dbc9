/*
 * Builds and refreshes a window for browsing owned units. It shows a list of units as one
 * horizontal row or a four-column grid, a rotatable 3D model of the selected unit with particle
 * effects, and a tab strip for info, skills, awakening and runes. Control starts in Init, which
 * calls AddStatic and then ReloadData. ReloadData pulls petList from Dt.inst, rebuilds background,
 * title, footer and list, then calls ShowMiddleRegion for the selected unit. Clicks in the list go
 * through ShowCardClick and ShowCard, which turn the unit id into cardIndex before the card and
 * current tab are rebuilt. Server results come back through D1DataFinish, D2DataFinish and
 * DataFinish, and many handlers also advance the tutorial state held in Cf.GUIDE_STEP and
 * Cf.GUIDE_STEP_IDX.
 */
using UnityEngine;
using System.Collections.Generic;
namespace mivitia.VeldeTor
{
	/// <summary>
	/// Window subclass of UWin. Nearly every part of the window lives in its own RgContainer field,
	/// and each Load method destroys that container before creating it again, so calling a loader
	/// twice replaces its content instead of stacking copies.
	/// </summary>
	public class UWinPet: UWin
	{
		private const string CLICK_PET_NUM = "ClickWinPet";
		public UMain mRt;
		public RgContainer mWinPet;                  //窗口总容器

		private RgContainer titleContainer;          //标题容器
		private RgContainer bgContainer;             //背景容器
		private RgContainer tabContainer;            //选项卡容器
		private RgContainer footContainer;           //底部按钮容器
		private RgContainer cardContainer;           //卡牌容器
		private RgContainer cardListContainer;       //卡牌列表容器
		private RgContainer alertContainer;          //切换弹框容器
		private RgContainer mShowPetBtn;
		/// <summary>
		/// Tab number: 0 info, 1 skills, 2 awakening, 3 runes, 4 goes to LoadTabXQ. Starting at 3
		/// opens the window on the rune tab. ChangeTab ignores a click on the tab that already
		/// matches this value.
		/// </summary>
		private int tabIndex = 3;                    //选项卡标识
		/// <summary>
		/// Position of the selected unit inside petList, not its id. Every loader that indexes
		/// petList with it first checks CountList(petList) &gt; cardIndex, because petList can be
		/// replaced by a shorter list.
		/// </summary>
		private int cardIndex;                       //被选中得桂牌序列号
		/// <summary>
		/// Id of the selected unit. ShowMiddleRegion and GetTeamCard rewrite it from
		/// petList[cardIndex], and ShowCard and LoadCardList find cardIndex from it, so the two
		/// fields are kept pointing at the same unit.
		/// </summary>
		public int selectUnitID;
		private int skillIndex;                      //被选中得技能序列号

		private RgContainer infoContainer;           //角色信息容器
		private RgContainer skillContainer;           //角色技能容器
		private RgContainer btContainer;             //角色觉醒容器
		private RgContainer magicContainer;          //角色仙器容器
		private RgContainer mBigTex;
		private RgContainer essContainer;            //角色觉醒需求精华信息容器
		private RgContainer skillInfoContainer;       //角色技能信息容器
		/// <summary>
		/// Maps a unit id to the container its list slot was drawn in plus the slot position, with
		/// the draw depth stored in z. ShowCard uses it to move the selection frame without
		/// rebuilding the list. LoadCardList clears it before rebuilding, and GetTeamCard fills it
		/// with Add, which throws if one id is added twice.
		/// </summary>
		private Dictionary<int,KeyValuePair<RgContainer,Vector3>> mSplist=new Dictionary<int,KeyValuePair<RgContainer,Vector3>>();//玩家队伍列表
		private List<RDUnit> petList=new List<RDUnit>();//桂牌列表
		private List<RDEssence> essList=new List<RDEssence>(); //精华列表
		private RgSprite tBgSpriteTwo;
		private RgSprite tBgSpriteOne;
		private RgContainer mMoreLineCont;
		/// <summary>
		/// Maps each sort mode to the container of its checkbox in the grid layout.
		/// OneOrMoreLineShow(false) fills it, and CurPetSort indexes it to place the check mark, so
		/// the grid controls must exist before a sort is applied.
		/// </summary>
		private Dictionary<Cf.UnitSort,RgContainer> sortContDic=new Dictionary<Cf.UnitSort, RgContainer>();
		/// <summary>
		/// False until the first LoadCardList finishes. While true, LoadCardList saves the list
		/// scroll position before rebuilding and restores it afterwards, and LoadData leaves
		/// selectUnitID alone. The layout buttons set it back to false so a new layout starts at
		/// its default scroll position.
		/// </summary>
		private bool rememberPos;
		/// <summary>
		/// Saved world position of the list mask; LoadCardList treats Vector3.zero as "nothing
		/// saved" and skips the restore.
		/// </summary>
		private Vector3 pos1=Vector3.zero;
		private RgSprite mHook;
		private RgContainer mCardListMask;
		private RgContainer mCardListScrollBarCont;
		private UIScrollBar mCardListScrollBar;
		private RgContainer mUnitModelCont;
		private EPreFightUnit fUnit;
		/// <summary>
		/// Particle objects created by AddPetEffect for the shown unit; SetEffect shows or hides
		/// all of them together when overlays open or close.
		/// </summary>
		private List<GameObject> mEffectList=new List<GameObject>();
		/// <summary>
		/// Being static, the chosen layout survives closing and reopening the window; ReloadData,
		/// LoadCardList and ShowMiddleRegion branch on it.
		/// </summary>
		public static int PetShowStyle;//0=一行显示，1=多行显示
		private List<RgContainer> mPetShowContList=new List<RgContainer>();
		/// <summary>
		/// Gate for the click animation: ClickCardAnim clears it while a win animation plays and
		/// the animation's callback sets it again. LoadCard, ShowCard and LoadShowPetBtn also set
		/// it back to true.
		/// </summary>
		private bool isPlayWin=true;//播放动画开关
		private RgContainer mSkillInfo;
		private RgSprite mSelectSkillLight;
		private RgContainer mRuneInfo;
		public bool isRuneShow=true;
		private RgSprite mSelectedFlag;
		/// <summary>
		/// While true, the next model load in LoadCard is delayed by two frames; LoadCard clears it
		/// after the first load.
		/// </summary>
		private bool mFirstLoad=true;
		/// <summary>
		/// LoadTabRune defers its work by one frame while this is true.
		/// </summary>
		private bool mFirstRune=true;
		/// <summary>
		/// Result of the last awakening-material check in LoadTabBT; ShowSuperSkill reads it to
		/// decide between sending the awakening request and showing an alert.
		/// </summary>
		private bool haveEss=true;
		private RgLabel numLabel;
		/// <summary>
		/// Check mark in the settings popup; its active state is the pending lock value that
		/// ChangeSet sends as 1 or 0.
		/// </summary>
		private RgSprite lockhook;
		/// <summary>
		/// Check mark in the settings popup whose active state ChangeSet sends as the first 0/1
		/// flag of the settings request; ShowSet starts it on for leader units.
		/// </summary>
		private RgSprite mianhook;
		/// <summary>
		/// Static set of unit ids already seen, keyed and valued by the same id. It is built once
		/// from the full unit list, then GetTeamCard adds each unseen id and draws a "new_1" badge
		/// the first time that unit appears in a list.
		/// </summary>
		private static Dictionary<int,int> nUnitDict=null;

		/// <summary>
		/// Stores the root, builds the whole window through AddStatic and then applies the window's
		/// opening effect to mWinPet; mRt must be set before AddStatic because the footer and data
		/// handlers call through it.
		/// </summary>
		public override void Init (UMain _uMain)
		{
			mRt = _uMain;
			
			AddStatic ();
			UtilUI.SetWinNewEffect4 (mWinPet, null);
			
			isRuneShow = false;
		}

		/// <summary>
		/// Null-safe count: returns 0 for a null list, so index checks such as CountList(petList)
		/// &gt; cardIndex also fail safely when no data has loaded.
		/// </summary>
		private int CountList<T> (List<T> list)
		{
			int re = 0;
			if (list != null) {
				re = list.Count;
			}
			return re;
		}

		/// <summary>
		/// Rebuilds the static background layers in bgContainer. The last CreateSprite argument is
		/// the depth, so the order is: main texture 0, title background 1, large panel 2, role
		/// texture 3, inner frame and divider 4.
		/// </summary>
		private void LoadBG ()
		{
			if (bgContainer != null) {
				bgContainer = UtilG.Destory (bgContainer);
			}
			bgContainer = RgCreator.CreateContainer (mWinPet, "bgContainer", 0, 0, 1, 0);
			
			// The Vector4 gives the slice borders for the sliced texture, so the 956x630 size
			// stretches the centre and keeps the corners at their original size.
			RgTexture tMainBg = RgCreator.CreateTexture (bgContainer, "internalNGUI/Textures/panel_0", "panel_0", 0, -5, 0, UIWidget.Pivot.Center);
			tMainBg.SetStyle (UIBasicSprite.Type.Sliced, new Vector4 (53, 35, 53, 125));
			tMainBg.SetWH (956, 630);
			tMainBg.GetCollider ();
			//标题背景
			RgSprite tTitleBg = RgCreator.CreateSprite (bgContainer, Cf.ATLAS_BASE, Cf.PANEL_NAME_BG, 0, 293, 1, UIWidget.Pivot.Center);
			//背景大底
			RgSprite tBgSprite = RgCreator.CreateSprite (bgContainer, Cf.ATLAS_BASE, Cf.PANEL_BG_2, 0, 24, 2, UIWidget.Pivot.Center);
			tBgSprite.SetStyle (UIBasicSprite.Type.Sliced);
			tBgSprite.SetWH (915, 470);
			
			RgTexture tRoleTex = RgCreator.CreateTexture (bgContainer, "internalNGUI/Textures/panel_22", "panel_22", -212, 24, 3, UIWidget.Pivot.Center);
			tRoleTex.GetCollider ();
			//内边框
			RgSprite tPanelBox2 = RgCreator.CreateSprite (bgContainer, Cf.ATLAS_BASE, Cf.PANEL_BOX_2, 0, 24, 4, UIWidget.Pivot.Center);
			tPanelBox2.SetStyle (UIBasicSprite.Type.Sliced);
			tPanelBox2.SetWH (886, 450);
			
			RgSprite tPanelBar2 = RgCreator.CreateSprite (bgContainer, Cf.ATLAS_BASE, Cf.PANEL_BAR_2, 18, 24, 4, UIWidget.Pivot.Center);
			tPanelBar2.SetStyle (UIBasicSprite.Type.Sliced);
			tPanelBar2.SetWH (3, 450);
		}
		

		
		/// <summary>
		/// Rebuilds the title strip: title text, unit counter and close button. It reads petList,
		/// so it must run after LoadData, which ReloadData does.
		/// </summary>
		private void LoadTitle ()
		{
			if (titleContainer != null) {
				titleContainer = UtilG.Destory (titleContainer);
			}
			titleContainer = RgCreator.CreateContainer (mWinPet, "titleContainer", 0, 0, 4, 0);
			
			RgSprite tTitle = RgCreator.CreateSprite (titleContainer, Cf.ATLAS_TEXT, Cf.TEXT_shishen, 0, 296, 1, UIWidget.Pivot.Center);
			numLabel = RgCreator.CreateText (titleContainer, string.Empty, -329, 269, 21, 21, UIWidget.Pivot.Left);
			// Shows the number of units against the slot limit, for example 37 units with 50 slots
			// gives "式神: 37/50". CountList keeps this at 0 when petList is null.
			numLabel.Text = "式神: " + CountList (petList) + "/" + Dt.inst.dPetTest.slot;
			numLabel.SetColor (Color.white);
			numLabel.SetOutline (255, 1, 1);
			//关闭按钮
			RgSprite closeBtn = RgCreator.CreateSprite (titleContainer, Cf.ATLAS_BASE, Cf.CLOSE_BTN, 420, 290, 1, UIWidget.Pivot.Center);
			UIEventListener tCloseBtnLis = closeBtn.GetEventLis (true, true);
			tCloseBtnLis.onClick = CloseWin;
		}
		
		/// <summary>
		/// Tab button handler. It first refreshes petList from the friend's data or the player's
		/// own data, sorted through UWinTool.SortUnit, and only then checks whether the tab
		/// actually changed.
		/// </summary>
		public void ChangeTab (GameObject _go)
		{
			if (Dt.inst != null) {
				if(EHomeScene.friendHome){
					if(Dt.inst.dFriendHome!=null){
						petList=UWinTool.SortUnit(Dt.inst.dFriendHome.ts);
					}
				}else if (Dt.inst.dPetTest != null) {
					petList=UWinTool.SortUnit(Dt.inst.dPetTest.unitList);
				}
			}
			// The parameter is the string "0" to "3" that LoadTab put on each tab button;
			// int.Parse would throw on anything else.
			string tIndex1 = (string)RgView.GetListener (_go).parameter;
			if (tabIndex == int.Parse (tIndex1)) {
				return;
			}

			tabIndex = int.Parse (tIndex1);
			// LoadTab must run before the background flags below are set, because it creates new
			// tBgSpriteOne and tBgSpriteTwo sprites; DestoryTabContent then removes the rune
			// window and the old tab containers before the new tab loads.
			LoadTab ();
			DestoryTabContent ();
			if (tabIndex == 0) {
				LoadTabInfo ();
				tBgSpriteTwo.active=true;
				tBgSpriteOne.active=true;
			} else if (tabIndex == 1) {
				LoadTabSkill ();
				tBgSpriteTwo.active=true;
				tBgSpriteOne.active=true;
			} else if (tabIndex == 2) {
				LoadTabBT ();
				tBgSpriteTwo.active=true;
				tBgSpriteOne.active=true;
			}else if (tabIndex == 3) {
				// Tabs 3 and 4 hide the two right-hand background panels that the other tabs use.
				LoadTabRune ();
				tBgSpriteTwo.active=false;
				tBgSpriteOne.active=false;
			}else if (tabIndex == 4) {
				LoadTabXQ ();
				tBgSpriteTwo.active=false;
				tBgSpriteOne.active=false;
			}
		}

		/// <summary>
		/// Result handler: on success it rebuilds the whole window through ReloadData. In
		/// single-row mode it then rebuilds the model card and info tab again; in grid mode only
		/// ReloadData's work is shown. A failed result changes nothing on screen.
		/// </summary>
		public void D1DataFinish (RgModel _data)
		{
			UtilG.Log ("D1DataFinish=======================设置单个魔灵返回数据=========================>>>>>>" );
				
			if (Cf.DATA_CODE_SUCCESS.Equals (_data.rs)) {
				ReloadData ();
				if(PetShowStyle==0){
					Debug.Log("重新刷新LoadCard LoadTabInfo PetShowStyle = " + PetShowStyle);
					LoadCard();
					LoadTabInfo();
				}
			}
		}
		/// <summary>
		/// Same refresh as D1DataFinish on success; on failure it shows an alert built from the
		/// response's stat field.
		/// </summary>
		public void D2DataFinish (RgModel _data)
		{
			UtilG.Log ("D2DataFinish=======================解除魔灵返回数据=========================>>>>>>" );
			if (Cf.DATA_CODE_SUCCESS.Equals (_data.rs)) {
				ReloadData ();
				if(PetShowStyle==0){
					LoadCard();
					LoadTabInfo ();
				}
			} else {
				UWinTool.ShowSubmitAlert(mWinPet, _data.stat, 12, null);
			}
		}


		/// <summary>
		/// Rebuilds the vertical tab strip for the unit at cardIndex. Tab buttons sit 60 units
		/// apart starting at y 207, and each button's parameter string is what ChangeTab parses.
		/// </summary>
		private void LoadTab ()
		{
			RDUnit curRDUnit = null;
			if (CountList (petList) > cardIndex) {
				curRDUnit = petList [cardIndex] as RDUnit;
			}
			if (tabContainer != null) {
				tabContainer = UtilG.Destory (tabContainer);
			}
			tabContainer = RgCreator.CreateContainer (mWinPet, "tabContainer", 0, 0, 15, 0);
			int mSpaceTabInX = 60;
			
			RgSprite tBgspriteOne = RgCreator.CreateSprite (tabContainer, Cf.ATLAS_BASE, Cf.PANEL_BG_1, 230, 167, 1, UIWidget.Pivot.Center);
			tBgspriteOne.SetStyle (UIBasicSprite.Type.Sliced);
			tBgspriteOne.SetWH (406, 138);
			tBgSpriteOne = tBgspriteOne;
			
			RgSprite tBgSprite = RgCreator.CreateSprite (tabContainer, Cf.ATLAS_BASE, Cf.PANEL_BG_1, 230, -52, 1, UIWidget.Pivot.Center);
			tBgSpriteTwo = tBgSprite;
			tBgSprite.SetStyle (UIBasicSprite.Type.Sliced);
			tBgSprite.SetWH (406, 277);
			
			// The highlight frame follows the selected tab: y = 207 - 60 * tabIndex, so tab 0 sits
			// at 207 and tab 3 at 27.
			RgSprite selSprite = RgCreator.CreateSprite (tabContainer, Cf.ATLAS_BASE, Cf.PANEL_BG_5, -18, 207 - mSpaceTabInX * tabIndex, 2, UIWidget.Pivot.Center);
			selSprite.SetStyle (UIBasicSprite.Type.Sliced);
			selSprite.SetWH (74, 72);
			
			//info
			RgSprite tIconSpriteOne = null;
			// The selected tab uses the BG_75 sprite and every other tab uses BG_76; the same
			// pattern repeats for each of the four buttons.
			if (tabIndex == 0) {
				tIconSpriteOne = RgCreator.CreateSprite (tabContainer, Cf.ATLAS_BASE, Cf.BG_75, -17, 207, 3, UIWidget.Pivot.Center);
			} else {
				tIconSpriteOne = RgCreator.CreateSprite (tabContainer, Cf.ATLAS_BASE, Cf.BG_76, -17, 207, 3, UIWidget.Pivot.Center);
			}
			UIEventListener tIconLisOne = tIconSpriteOne.GetEventLis (false, true);
			tIconLisOne.parameter = "0";
			tIconLisOne.onClick = ChangeTab;
			RgSprite tTextOne = RgCreator.CreateSprite (tabContainer, Cf.ATLAS_TEXT, Cf.TEXT_xinxi, -17, 207, 4, UIWidget.Pivot.Center);
			
			//skill
			RgSprite tIconSpriteTwo = null;
			if (tabIndex == 1) {
				tIconSpriteTwo = RgCreator.CreateSprite (tabContainer, Cf.ATLAS_BASE, Cf.BG_75, -17, 207 - mSpaceTabInX * 1, 3, UIWidget.Pivot.Center);
			} else {
				tIconSpriteTwo = RgCreator.CreateSprite (tabContainer, Cf.ATLAS_BASE, Cf.BG_76, -17, 207 - mSpaceTabInX * 1, 3, UIWidget.Pivot.Center);
			}
			UIEventListener tIconLisTwo = tIconSpriteTwo.GetEventLis (false, true);
			tIconLisTwo.parameter = "1";
			tIconLisTwo.onClick = ChangeTab;
			RgSprite tTextTwo = RgCreator.CreateSprite (tabContainer, Cf.ATLAS_TEXT, Cf.TEXT_jineng, -17, 207 - mSpaceTabInX * 1, 4, UIWidget.Pivot.Center);
			
			//bt
			RgSprite tIconSpriteThr = null;
			if (tabIndex == 2) {
				tIconSpriteThr = RgCreator.CreateSprite (tabContainer, Cf.ATLAS_BASE, Cf.BG_75, -17, 207 - mSpaceTabInX * 2, 3, UIWidget.Pivot.Center);
			} else {
				tIconSpriteThr = RgCreator.CreateSprite (tabContainer, Cf.ATLAS_BASE, Cf.BG_76, -17, 207 - mSpaceTabInX * 2, 3, UIWidget.Pivot.Center);
			}
			UIEventListener tIconLisThr = tIconSpriteThr.GetEventLis (false, true);
			tIconLisThr.parameter = "2";
			tIconLisThr.onClick = ChangeTab;
			bool qxbtDelete=true;
			if(curRDUnit!=null){
				if((curRDUnit.wakeable&&(curRDUnit.wakeResultData!=null))){
				}else if (curRDUnit.wakeFromData != null) {
				}else{
					qxbtDelete=false;
				}
			}
			if(qxbtDelete){
				RgSprite tTextThrOne = RgCreator.CreateSprite (tabContainer, Cf.ATLAS_TEXT, Cf.TEXT_juexing_1, -17, 207 - mSpaceTabInX * 2, 4, UIWidget.Pivot.Center);
			}else{
				RgSprite tTextThrOne = RgCreator.CreateSprite (tabContainer, Cf.ATLAS_TEXT, Cf.TEXT_juexing_1, -17, 207 - mSpaceTabInX * 2, 4, UIWidget.Pivot.Center);
			}

			RgSprite tIconSpriteFour = null;
			// On the rune tab both right-hand background panels are hidden right here, matching
			// what ChangeTab does for tabs 3 and 4.
			if (tabIndex == 3) {
				tBgSprite.active = false;
				tBgspriteOne.active=false;
				tIconSpriteFour = RgCreator.CreateSprite (tabContainer, Cf.ATLAS_BASE, Cf.BG_75, -17, 207 - mSpaceTabInX * 3, 3, UIWidget.Pivot.Center);
			} else {
				tIconSpriteFour = RgCreator.CreateSprite (tabContainer, Cf.ATLAS_BASE, Cf.BG_76, -17, 207 - mSpaceTabInX * 3, 3, UIWidget.Pivot.Center);
			}
			UIEventListener tIconLisFour= tIconSpriteFour.GetEventLis (false, true);
			tIconLisFour.parameter = "3";
			tIconLisFour.onClick = ChangeTab;
			RgSprite tTextFour = RgCreator.CreateSprite (tabContainer, Cf.ATLAS_TEXT, Cf.TEXT_yushou, -17, 207 - mSpaceTabInX * 3, 4, UIWidget.Pivot.Center);
			
		}

		
		/// <summary>
		/// Opens or refreshes the separate rune window through mRt, deferred with
		/// RegisterFrameDelay. The delay is 1 frame while mFirstRune is true and 0 otherwise. If
		/// mRt.uWinRune is null the window is created, otherwise its pet rune view is updated.
		/// </summary>
		private void LoadTabRune ()
		{
			Debug.Log ("LoadTabRune = Time.timeframe = " + Time.frameCount);
			int delay = 0;
			if (mFirstRune) {
				delay = 1;
			}
			RegisterFrameDelay (() => {
				
				if (mRt.uWinRune == null) {
					mRt.UpdateWinRune ();
				}
				else{
					mRt.uWinRune.UpdatePetRune();
				}
			}, delay);
		}
		
		/// <summary>
		/// Rebuilds the footer button that opens the collection window through mRt. onPress shows
		/// the light overlay while the button is held and hides it on release.
		/// </summary>
		private void LoadFoot ()
		{
			if (footContainer != null) {
				footContainer = UtilG.Destory (footContainer);
			}
			footContainer = RgCreator.CreateContainer (mWinPet, "footContainer", 0, 0, 10, 0);
			
			RgSprite btn = RgCreator.CreateSprite (footContainer, Cf.ATLAS_BASE, Cf.BG_5, 380, -256, 1, UIWidget.Pivot.Center);
			RgSprite btnLightSp = RgCreator.CreateSprite (footContainer, Cf.ATLAS_BASE, Cf.BG_1, 380, -256, 2, UIWidget.Pivot.Center);
			btnLightSp.active = false;
			RgSprite jiachengSprite = RgCreator.CreateSprite (footContainer, Cf.ATLAS_TEXT, Cf.TEXT_tujian, 380, -256, 3, UIWidget.Pivot.Center);
			UIEventListener foodBtnLis = btn.GetEventLis (false, false);
			foodBtnLis.onClick = delegate (GameObject _obj) {
				mRt.UpdateWinPetCollection();
			};
			foodBtnLis.onPress = delegate (GameObject _obj, bool _press) {
				if (_press) {
					btnLightSp.active = true;
				} else {
					btnLightSp.active = false;
				}
			};
		}

		/// <summary>
		/// Rebuilds the model card for petList[cardIndex]. If there is no unit at that index it
		/// leaves an empty cardContainer and returns. Otherwise it disposes the previous model,
		/// loads a new EPreFightUnit, adds the touch area, element, name, stars, effects and, on
		/// the unit's birthday, a birthday flag.
		/// </summary>
		private void LoadCard ()
		{
			if (cardContainer != null) {
				cardContainer = UtilG.Destory (cardContainer);
			}
			cardContainer = RgCreator.CreateContainer (mWinPet, "cardContainer", 0, 0, 14, 0);
			
			RDUnit curUnitData = null;
			// Same check as CountList(petList) > cardIndex written another way; for 5 units,
			// cardIndex 4 passes and 5 fails.
			if (CountList (petList) >= cardIndex + 1) {
				curUnitData = petList [cardIndex] as RDUnit;
			}
			if (curUnitData == null) {
				return;
			}
			
			// Resets the scene light rotation while the card is shown; CloseWin sets it back to
			// (0,20,0).
			World.mLight.transform.localEulerAngles = Vector3.zero;
			
			// UtilG.Destory returns the value stored back into the field, so destroying and then
			// recreating keeps at most one model container per card.
			mUnitModelCont = UtilG.Destory<RgContainer>(mUnitModelCont);
			
			mUnitModelCont = RgCreator.CreateContainer(cardContainer, "mUnitModelCont", 0, 0, 0, 0);
			// The previous model is disposed before the new one is created so only one
			// EPreFightUnit stays alive for this window.
			if(fUnit!=null){
				fUnit.Dispose();
				fUnit = null;
			}
			UtilG.Log("LoadCard fUnit = " + fUnit);
			fUnit=EPreFightUnit.Get(new Vector3(0,-180,0),this,mUnitModelCont,curUnitData,true,-221.4f,-128.5f,-500,1,true,false);
			// Only the very first model load is delayed by two frames; later loads use the
			// default.
			if(mFirstLoad){
				fUnit.delayFrameLoad=2;
				mFirstLoad=false;
			}
			fUnit.Load();
			fUnit.tf.localEulerAngles=new Vector3(-10, 0, 0);
			// Plays the win animation once the model is ready: right away if Load already
			// finished, otherwise from initCallBack when loading completes.
			MDele.MCallback tModelInitComplete=delegate() {
				fUnit.SetWinAnim(null);
			};
			if(fUnit.loadCompleted){
				tModelInitComplete();
			}else{
				fUnit.initCallBack+=tModelInitComplete;
			}
			isPlayWin=true;
			//创建模型脚下投影
			RgSprite tShadowPlaneTex=RgCreator.CreateSprite(mUnitModelCont,Cf.ATLAS_BASE,Cf.SHADOW_PLAN_TEX,-221,-120,3,
			                                                 UIWidget.Pivot.Center,0);
			
			tShadowPlaneTex.SetWH(180,64);
			
			//创建模型点击响应平面		
			RgSprite tUnitBtn = RgCreator.CreateSprite(mUnitModelCont, Cf.ATLAS_BASE, Cf.BG_WHITE, -219, 11, 20, UIWidget.Pivot.Center,0);
			tUnitBtn.SetWH(300, 300);
			// A 300x300 white sprite at alpha 0.01 is nearly invisible and acts as the hit area
			// for drag-to-rotate, click-to-animate and drag-end guide handling over the model.
			tUnitBtn.SetAlpha(0.01f);
			KeyValuePair<string,string> tUnitOrigInfo = UtilItem.GetUnitOrigInfo(curUnitData);
			UIEventListener tUnitBtnLis = tUnitBtn.GetEventLis (false, false);
			tUnitBtnLis.parameter = tUnitOrigInfo;
			tUnitBtnLis.onDrag=UnitRoation;
			tUnitBtnLis.onClick=ClickCardAnim;
			tUnitBtnLis.onDragEnd=OnDragEndRoation;
			
			//alert
			if (curUnitData != null) {
				if (curUnitData.leader) {
					RgSprite tyaoshi = RgCreator.CreateSprite (cardContainer, Cf.ATLAS_BASE, "flag_24", -212, -144, 3, UIWidget.Pivot.Center);
				} 
			}
			
			RgSprite tElementFlag=RgCreator.CreateSprite(cardContainer,Cf.ATLAS_BASE,Cf.FLAG_62,-20.6f,-110.2f,3,UIWidget.Pivot.Center);
			// The framed slot under the element flag carries the unit as its parameter, and
			// clicking it opens the large detail view in ClickCard.
			RgSprite tStrongDefenceFlag=RgCreator.CreateSprite(cardContainer,Cf.ATLAS_BASE,Cf.BG_76,-20.6f,-110.2f,2,UIWidget.Pivot.Center);
			tStrongDefenceFlag.SetStyle(UIBasicSprite.Type.Sliced);
			tStrongDefenceFlag.SetWH(66, 66);
			UIEventListener tSFlagLis=tStrongDefenceFlag.GetEventLis(true,true);
			tSFlagLis.parameter=curUnitData;
			tSFlagLis.onClick=ClickCard;

			
			string tIconIndex = string.Empty;
			// The element picks the small icon sprite name; Common leaves the name empty.
			switch (curUnitData.element) {
			case Cf.ElementEnum.Common:
				break;
			case Cf.ElementEnum.Dark:
				tIconIndex = Cf.ELEMENT_DARK;
				break;
			case Cf.ElementEnum.Fire:
				tIconIndex = Cf.ELEMENT_FIRE;
				break;
			case Cf.ElementEnum.Light:
				tIconIndex = Cf.ELEMENT_LIGHT;
				break;
			case Cf.ElementEnum.Water:
				tIconIndex = Cf.ELEMENT_WATER;
				break;
			case Cf.ElementEnum.Wind:
				tIconIndex = Cf.ELEMENT_WIND;
				break;
			}
			//alert
			RgSprite textIconSprite = RgCreator.CreateSprite (cardContainer, Cf.ATLAS_BASE, tIconIndex, -312, -173, 3, UIWidget.Pivot.Center);
			RgLabel textLabel = RgCreator.CreateText (cardContainer, string.Empty, -282, -174, 23, 20, UIWidget.Pivot.Left);
			textLabel.Text = "lv." + (int)curUnitData.lv + " " + curUnitData.name;
			textLabel.SetColor (Color.white);
			// Stars start just right of the name label: label X plus its width plus 28, so a label
			// at -282 that is 120 wide puts the stars at -134.
			UWinTool.GetUnitStar (curUnitData, cardContainer, textLabel.X + textLabel.Width + 28, -173, 3, 0, 28,false);
			
			AddPetEffect (cardContainer, curUnitData);
			// The birthday flag appears only on the player's own units whose birthDay equals
			// Dt.inst.dCub.md. Its click hides the model and effects while the birthday message is
			// open and shows them again in the message's close callback.
			if (Dt.inst.dCub.md == curUnitData.birthDay && (!EHomeScene.friendHome)) {
				RgSprite mBirthdayFlag = RgCreator.CreateSprite (cardContainer, Cf.ATLAS_BASE, Cf.FLAG_106, -5, -173, 6, UIWidget.Pivot.Center);
				UIEventListener mBirthdayFlagLis = mBirthdayFlag.GetEventLis();
				mBirthdayFlagLis.onClick = delegate(GameObject _go) {
					SetModleActive(false);
					SetEffect(false);
					UtilUI.CreateBirthdayMes(cardContainer, delegate() {
						SetModleActive(true);
						SetEffect(true);
					}, curUnitData);
				};
			}
		}
		//魔灵大图位移操作
		private void UnitModelMove(bool _move){
			// Shifts the model container aside to (225,0,-1000) while the large detail view is
			// open and back to the origin when it closes; does nothing before a card exists.
			if(mUnitModelCont==null){
				return ;
			}
			if(_move){
				mUnitModelCont.SetPos(new Vector3(225,0,-1000),false);
			}else{
				mUnitModelCont.SetPos(new Vector3(0,0,0),false);
			}
		}
		//点击动画播放
		public void ClickCardAnim (GameObject _go)
		{
			//引导
			if (Cf.IS_GUIDE) {
				// During tutorial step nine_one, a click on the model at sub-step 3 removes the
				// guide overlay and advances to sub-step 4, which OnDragEndRoation then waits for.
				UtilG.Log ("Cf.GUIDE_STEP================播放式神动画========ClickCardAnim==========" + Cf.GUIDE_STEP);
				UtilG.Log ("Cf.GUIDE_STEP_IDX============播放式神动画========ClickCardAnim==============" + Cf.GUIDE_STEP_IDX);
				if (Cf.GUIDE_STEP == Cf.GuideStep.Step_nine_one && Cf.GUIDE_STEP_IDX == 3) {	
					GuideManager.RemoveGuideCont ();
					Cf.GUIDE_STEP_IDX = 4;
					UI.instance.uMain.UpdateGuide ();
				}	
			}
			// Restarting is blocked until the animation's callback sets isPlayWin again. The voice
			// clip name ends in "_0" plus a random 1 to 3, since Random.Range(int,int) excludes
			// the upper bound; a model name "abc" with roll 2 plays
			// "internalSound/UnitSound/abc_02". The clip comes from petList[cardIndex], not from
			// the listener parameter.
			if(isPlayWin){
				isPlayWin=false;
				fUnit.SetWinAnim(delegate() {
					isPlayWin=true; 
				});
				int tRandom = Random.Range (1, 4);
				//播放音效
				Sound.instance.Play ("internalSound/UnitSound/" + petList[cardIndex].model.modelName + "_0" + tRandom);
			}
		}
		//魔灵模型旋转
		private void UnitRoation(GameObject _obj,Vector2 delta){
			// Turns the model around the vertical axis by the negative horizontal drag distance; a
			// drag of 12 to the right turns it by -12 degrees.
			if(fUnit!=null){
				fUnit.tf.Rotate(Vector3.up,-delta.x);
			}
		}
		/// <summary>
		/// During step nine_one sub-step 4, a counter is stored in PlayerPrefs under the player id
		/// plus the step name. The first drag end stores "1", the second stores "2", and the third,
		/// finding a value of at least 2, removes the guide and moves to sub-step 5.
		/// </summary>
		private void OnDragEndRoation(GameObject _go){
			UtilG.Log("=====================旋转模型-----------------拖拽结束");
			//引导
			if (Cf.IS_GUIDE) {
				UtilG.Log("Cf.GUIDE_STEP==================================" + Cf.GUIDE_STEP);
				UtilG.Log("Cf.GUIDE_STEP_IDX==================================" + Cf.GUIDE_STEP_IDX);
				if (Cf.GUIDE_STEP == Cf.GuideStep.Step_nine_one && Cf.GUIDE_STEP_IDX == 4) {
					string tGuideNum=PlayerPrefs.GetString(Dt.inst.dCub.i+Cf.GuideStep.Step_nine_one.ToString());
					if(!string.IsNullOrEmpty(tGuideNum)){
						if(UtilG.Int(tGuideNum)>=2){
							GuideManager.RemoveGuideCont();	
							Cf.GUIDE_STEP_IDX = 5;
	 						UI.instance.uMain.UpdateGuide();
						}else{
							int tGuideInex=UtilG.Int(tGuideNum)+1;
							PlayerPrefs.SetString(Dt.inst.dCub.i+Cf.GuideStep.Step_nine_one.ToString(),tGuideInex.ToString());
						}
					}else{
						PlayerPrefs.SetString(Dt.inst.dCub.i+Cf.GuideStep.Step_nine_one.ToString(),"1");
					}
				}
			}
		}
		
		/// <summary>
		/// Adds up to two particle effects for the unit and records them in mEffectList so
		/// SetEffect can toggle them. Star values above 6 are clamped to 6 in the effect names, so
		/// a star-7 unit uses the LV06 assets.
		/// </summary>
		private void AddPetEffect(RgContainer _parent,RDUnit _unit){
			GameObject mEffectBase=null;
			string tEffNameBase=string.Empty;
			string tElefNameStr=Cf.GetTexSuffixByElement(_unit.element);
			tEffNameBase="juexingxiaoguo_"+tElefNameStr+"/juexingxiaoguo_"+tElefNameStr+"_LV0"+(_unit.star<=6?_unit.star:6)+"_jiaoxiaguang";
			// The glow under the feet appears only for units with 4 or more stars; for star 5 and
			// element suffix s the path ends in "juexingxiaoguo_s_LV05_jiaoxiaguang".
			if(_unit.star>=4){
				mEffectBase=Util3D.PlayParticleEffectAsync(_parent.tf, "Effect/Rg/Prefab/juexingxiaoguo_20150406/"+tEffNameBase,new Vector3(-217.2f,-114.5f,-350),-1,-1,true);
				mEffectBase.transform.localScale=new Vector3(57,57,57);
				UtilG.SetTreeLayer(mEffectBase.transform, UtilG.LAYER_UI);
			}

			GameObject mEffectFont=null;
			string tEffNameFont=string.Empty;
			tEffNameFont="juexingxiaoguo_"+tElefNameStr+"/juexingxiaoguo_"+tElefNameStr+"_LV0"+(_unit.star<=6?_unit.star:6)+"_beihouyan";
			// The effect behind the model needs both an awakened-from record and more than 4
			// stars, so a star-4 awakened unit gets the foot glow only.
			if(_unit.wakeFromData!=null&&_unit.star>4){
				mEffectFont=Util3D.PlayParticleEffectAsync(_parent.tf, "Effect/Rg/Prefab/juexingxiaoguo_20150406/"+tEffNameFont,new Vector3(-217.2f,-105,-350),-1,-1,true);
				mEffectFont.transform.localScale=new Vector3(57,57,57);
				UtilG.SetTreeLayer(mEffectFont.transform, UtilG.LAYER_UI);
			}
			
			if(mEffectBase!=null){
				mEffectList.Add(mEffectBase);
			}
			if(mEffectFont!=null){
				mEffectList.Add(mEffectFont);
			}

		}
		//点击魔灵卡片查看大图
		public void ClickCard (GameObject _obj)
		{
			// Opens the large detail view: moves the model aside, hides the effects, and advances
			// tutorial step nine_one from sub-step 5 to 6. It then builds mBigTex with its own
			// panel at depth 8 and z -800 so it draws above the card.
			UnitModelMove(true);
			SetEffect(false);
			//引导
			if (Cf.IS_GUIDE&&Cf.GUIDE_STEP == Cf.GuideStep.Step_nine_one && Cf.GUIDE_STEP_IDX == 5) {	
				GuideManager.RemoveGuideCont ();
				Cf.GUIDE_STEP_IDX = 6;
				UI.instance.uMain.UpdateGuide();
			}	
			// The unit comes from the listener parameter that LoadCard set, not from cardIndex;
			// the voice clip always uses the "_01" suffix here.
			RDUnit tUnitData = (RDUnit)RgView.GetListener (_obj).parameter;
			//播放音效
			Sound.instance.Play ("internalSound/UnitSound/" + tUnitData.model.modelName + "_01");
			KeyValuePair<string,string> tUnitOrigInfo = UtilItem.GetUnitOrigInfo(tUnitData);
			
			mBigTex = UtilG.Destory<RgContainer>(mBigTex);
			mBigTex = RgCreator.CreateContainer (cardContainer, "mBigTex", 0, 0, 0, -800);
			mBigTex.SetPanel (false).depth = 8;
			RgTexture tBg = RgCreator.CreateTexture (mBigTex, "internalNGUI/Textures/summon_bg_2", "summon_bg_2", 0, 0, 0, UIWidget.Pivot.Center);
			tBg.GetCollider ();
			RgSprite tMask = RgCreator.CreateSprite (mBigTex, Cf.ATLAS_BASE, Cf.BG_WHITE, 0, 0, 1, UIWidget.Pivot.Center);
			tMask.SetColor (128u);
			tMask.SetWH (1280, 960);
			RgSprite tRoleBtn = RgCreator.CreateSprite (mBigTex, Cf.ATLAS_BASE, Cf.BG_WHITE, 0, 0, 20, UIWidget.Pivot.Center);
			tRoleBtn.SetWH (300, 300);
			tRoleBtn.SetAlpha(0.01f);
			UIEventListener tRoleBtnLis = tRoleBtn.GetEventLis (false, false);
			tRoleBtnLis.parameter = tUnitOrigInfo;
			tRoleBtnLis.onDrag=UnitRoation;
			tRoleBtnLis.onClick=ClickCardAnim;
			
			// Order matters: ClipPanel moves the panel at index 1 when the panel at index 0
			// expands or collapses, so the basic-info panel must be added first and the
			// introduction panel second.
			mPetShowContList.Clear();
			mPetShowContList.Add (InfoPanel (mBigTex, tUnitData, 1, -336, 112, 1));
			mPetShowContList.Add (InfoPanel (mBigTex, tUnitData, 2, -336, -286, 1));
			mPetShowContList.Add (InfoPanel (mBigTex, tUnitData, 3, 334, 112, 1));
			
			#region 头像
			RgLabel tIndroLabel = RgCreator.CreateText (mBigTex, RDUnitDesc.GetUnitDesc (tUnitData.kindId).desc, -175, -173, 3, 20, UIWidget.Pivot.TopLeft);
			tIndroLabel.SetMaxWidth (350);
			tIndroLabel.SetMaxLines (3);
			tIndroLabel.SpacingY = 5;
			tIndroLabel.SetColor (Color.white);
			tIndroLabel.SetOutline (Color.black, 1, 1);
			//name
			RgContainer tNameCont = RgCreator.CreateContainer (mBigTex, "tNameCont", -60, 260, 0, 0);
			
			RgLabel tNameLabel = RgCreator.CreateText (tNameCont, "Lv." + (int)tUnitData.lv + " " + tUnitData.name, 15, -6, 5, 20, UIWidget.Pivot.Left);
			tNameLabel.SetColor (Color.white);
			tNameLabel.CancelOutline();
			RgSprite tElementSprite = RgCreator.CreateSprite (tNameCont, Cf.ATLAS_BASE, Cf.ELEMENT_ + Cf.GetTexSuffixByElement (tUnitData.element), -5, -4, 4, UIWidget.Pivot.Center);
			float offSet = 0;
			// Shifts the star row left by 10 per star from 1 to 5, then starts over at 6 and 7.
			// Star 4 gives -30, so the stars start at x 20; star 6 gives 0 and star 7 gives -10.
			// Other values keep 0.
			switch ((int)tUnitData.star) {
			case 1:
				offSet = 0;
				break;
			case 2:
				offSet = -10;
				break;
			case 3:
				offSet = -20;
				break;
			case 4:
				offSet = -30;
				break;
			case 5:
				offSet = -40;
				break;
			case 6:
				offSet = 0;
				break;
			case 7:
				offSet = -10;
				break;
			default:
				break;
			}
			UWinTool.GetUnitStar (tUnitData, tNameCont, offSet + 50, -35, 5, 0, 20,false);
			
			#endregion
			// The close button restores the card through CardClose; onPress shows the pressed
			// sprite only while held.
			RgContainer tCloseCont=RgCreator.CreateContainer(mBigTex,"tCloseBtn",0,0,0,0);
			RgSprite tCloseBtn = RgCreator.CreateSprite (tCloseCont, Cf.ATLAS_BASE, Cf.BG_3, 0f, -280, 1, UIWidget.Pivot.Center);
			RgSprite tBtnPress = RgCreator.CreateSprite (tCloseCont, Cf.ATLAS_BASE, Cf.BTN_3, 0, -280, 2, UIWidget.Pivot.Center);
			tBtnPress.active = false;
			RgSprite tCloseTextSprite = RgCreator.CreateSprite (tCloseCont, Cf.ATLAS_TEXT, Cf.TEXT_guanbi, 0, -280, 3, UIWidget.Pivot.Center);
			UIEventListener tCloseBtnLis = tCloseBtn.GetEventLis (false, true);
			tCloseBtnLis.onClick = CardClose;
			tCloseBtnLis.onPress=delegate(GameObject _obj3, bool _press) {
				tBtnPress.active=_press;
			};
		}
		
		//信息面板
		private RgContainer InfoPanel (RgContainer _parent, RDUnit _rdUnit, int _style, float _x, float _y, int _depth = 0)
		{
			// Builds one collapsible text panel. _style picks the title sprite, panel height and
			// positions: 1 basic info, 2 introduction, 3 background story. The background is the
			// panel height plus 84, and the clip mask is 12 shorter than the panel. Any other
			// style gets zero sizes and empty text.
			string tTitleName = string.Empty;
			float tPanelBgH = 0;
			float tMaskOffSetY = 0;
			float tComTextArrowPosY = 0;
			float tComTextLabelPosY = 0;
			switch (_style) {
			case 1:
				tTitleName = "jibenxinxi";
				tPanelBgH = 306;
				tMaskOffSetY = -28 + 8.7f;
				tComTextArrowPosY = 134.2f;
				tComTextLabelPosY = 140;
				break;
			case 2:
				tTitleName = "qianshi";
				tPanelBgH = 136;
				tMaskOffSetY = 28 + 34;
				tComTextArrowPosY = 132.8f;
				tComTextLabelPosY = 59.9f;
				break;
			case 3:
				tTitleName = "beijinggushi";
				tPanelBgH = 536;
				tMaskOffSetY = -135.3f;
				tComTextArrowPosY = 135;
				tComTextLabelPosY = 253.9f;
				break;
			default:
				break;
			}
			
			RgContainer tTextCont = RgCreator.CreateContainer (_parent, "tTextCont", _x, _y, _depth, 0);
			//基本信息
			
			RgSprite tTextBg =RgCreator.CreateSprite(tTextCont,Cf.ATLAS_BASE,Cf.PANEL_BG_7,0,190,2,UIWidget.Pivot.Top);
			tTextBg.SetStyle(UIBasicSprite.Type.Sliced);
			tTextBg.SetWH(280,tPanelBgH+84);
			
			RgSprite mComArrowSprite1 = RgCreator.CreateSprite (tTextCont, Cf.ATLAS_TEXT, tTitleName, 0, 150, 3, UIWidget.Pivot.Center);
			
			RgContainer mComMaskCont1 = UtilUI.CreateMask (tTextCont, new Vector3 (0, tMaskOffSetY, 0), new Vector4 (0f, 0, 250, tPanelBgH - 12), 9, 9);
			RgSprite mComArrowCont1 = RgCreator.CreateSprite (tTextCont, Cf.ATLAS_BASE, Cf.PANEL_BOX_2, 0, tComTextArrowPosY, 5, UIWidget.Pivot.Top);
			mComArrowCont1.SetStyle (UIBasicSprite.Type.Sliced);
			mComArrowCont1.SetWH (240, tPanelBgH + 4f);
			
			
			string tIntroStr = string.Empty;
			RgLabel tComTextLabel = RgCreator.CreateText (mComMaskCont1, string.Empty, -110, tComTextLabelPosY, 2, 20, UIWidget.Pivot.TopLeft);
			// Style 1 stacks the profile fields from the unit description, one per line with a
			// localized label in front. Styles 2 and 3 also make the label drag-scroll the mask's
			// parent vertically, because their text can be taller than the mask.
			if(_style==1){
				
				tIntroStr += Lang.inst().Get(2, 321) + RDUnitDesc.GetUnitDesc(_rdUnit.kindId).eName + "\n";
				tIntroStr += Lang.inst().Get(2, 322) + RDUnitDesc.GetUnitDesc(_rdUnit.kindId).jName + "\n";
				tIntroStr += Lang.inst().Get(2, 323) +  RDUnitDesc.GetUnitDesc(_rdUnit.kindId).birth + "\n";
				tIntroStr += Lang.inst().Get(2, 324) + RDUnitDesc.GetUnitDesc(_rdUnit.kindId).constellation + "\n";
				tIntroStr += Lang.inst().Get(2, 325) + RDUnitDesc.GetUnitDesc(_rdUnit.kindId).blood + "\n";
				tIntroStr += Lang.inst().Get(2, 327) + RDUnitDesc.GetUnitDesc(_rdUnit.kindId).height +"\n";
				tIntroStr += Lang.inst().Get(2, 329) + RDUnitDesc.GetUnitDesc(_rdUnit.kindId).idol +"\n";
				tIntroStr += Lang.inst().Get(2, 331) + RDUnitDesc.GetUnitDesc(_rdUnit.kindId).fear;
			} else if(_style==2){
				tIntroStr = "\t\t\t\t" + RDUnitDesc.GetUnitDesc (_rdUnit.kindId).introduction;
				tComTextLabel.SetDragScroll (mComMaskCont1.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);
			} else if(_style==3){
				tIntroStr += "    " + RDUnitDesc.GetUnitDesc (_rdUnit.kindId).resume1 + "\n";
				tIntroStr += "    " + RDUnitDesc.GetUnitDesc (_rdUnit.kindId).resume2 + "\n";
				tIntroStr += "    " + RDUnitDesc.GetUnitDesc (_rdUnit.kindId).resume3;
				tComTextLabel.SetDragScroll (mComMaskCont1.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);
			}
			tComTextLabel.SetMaxWidth (220);
			tComTextLabel.Text = tIntroStr;
			tComTextLabel.SpacingY = 6;
			tComTextLabel.SetColor (3351753727u);
			tComTextLabel.CancelOutline();
			RgSprite tComFlagSprite11 = RgCreator.CreateSprite (tTextCont, Cf.ATLAS_BASE, "flag_123", 93.8f, 174.8f, 3, UIWidget.Pivot.Center);
			RgSprite tComArrowSprite1 = RgCreator.CreateSprite (tTextCont, Cf.ATLAS_BASE, "flag_124", 92.6f, 174.8f, 4, UIWidget.Pivot.Center);
			RgSprite tComArrowBtnSprite1 = RgCreator.CreateSprite (tTextCont, Cf.ATLAS_BASE, "flag_123", 93.8f, 174.8f, 5, UIWidget.Pivot.Center);
			tComArrowBtnSprite1.SetAlpha (0.01f);
			tComArrowBtnSprite1.GetCollider ();
			tComArrowBtnSprite1.active = false;
			
			// The closure's spread variable carries the state between clicks. The first click
			// passes false, which collapses the panel; the next passes true, which expands it
			// again.
			bool spread = false;
			UIEventListener tComArrowBtnLis1 = tComFlagSprite11.GetEventLis (true, true);
			tComArrowBtnLis1.parameter = spread;
			tComArrowBtnLis1.onClick = delegate(GameObject _go) {
				bool mSpread=(bool)RgView.GetListener(_go).parameter;
				ClipPanel(mComMaskCont1, spread,tComArrowSprite1, tTextBg, mComArrowCont1,tComArrowBtnSprite1, tComTextLabel, 0.1f,_style);
				spread = !spread;
			};
			return tTextCont;
		}
		
		#region 控制裁剪功能
		//mComMaskCont1				遮罩
		//mComFlagSprite11			展开提示按钮
		//tComArrowSprite1          展开提示箭头
		//tTextBg                   文字背景
		//tTextBg                   文框
		//tComArrowBtnSprite1       点击展开按钮

		private void ClipPanel (RgContainer _cont, bool _spread, RgSprite _arrow, RgSprite _panelBg, RgSprite _panelFrame1, RgSprite _btnBlack, RgLabel _text, float duration = 1,int style=1)
		{
			// Animates the clip region of the mask's parent UIPanel in 0.01-second ticks counted
			// on a temporary timer container. _btnBlack is shown during the animation and hidden
			// at the end. When the basic-info panel (style 1) changes size, the panel at
			// mPetShowContList[1] tweens to a new y over 0.5 s.
			_btnBlack.active = true;
			UIPanel tMaskPanel = _cont.parent.go.GetComponent<UIPanel> ();
			Vector4 tPanelBaseRegion = tMaskPanel.baseClipRegion;
			float offsetY = tPanelBaseRegion.y;
			float heightSize = tPanelBaseRegion.w;
			//timer container
			RgContainer tTimerCont = RgCreator.CreateContainer (_cont, "tTimerCont", 0, 0, 0, 0);
			
			//sprite rotation
			_arrow.tf.localEulerAngles = new Vector3 (0, 0, _spread ? 0 : 180);
			//method variables
			float timer = 0;
			// Step size is the distance over the number of ticks. With duration 0.1 there are 10
			// ticks. Collapsing a region 294 high gives 29.4 per tick, and expanding uses the
			// current centre offset, so a centre of 147 gives 14.7 per tick.
			float speed = 0;
			int dir = 1;//1 for spread -1 for collapse	
			//set dictor and speed
			if (_spread) {
				dir = 1;
				speed = offsetY / (duration / 0.01f);
			} else {
				dir = -1;
				speed = heightSize / (duration / 0.01f);
			}
			
			_panelFrame1.active = false;
			_text.active = true;
			//delegate
			MDele.MCallback tClipCall = null;
			// Each tick adds 0.01 to the timer and rounds it to two decimals, so ten additions
			// reach exactly 0.1 and the duration check cannot miss by a floating-point step.
			tClipCall = delegate() {
				timer += 0.01f;
				timer = (float)System.Math.Round (timer, 2);
				if (timer >= duration) {
					if (_spread) {
						_panelFrame1.active = true;
						_text.active = true;
					} else {
						_panelFrame1.active = false;
						_text.active = false;
					}
					_btnBlack.active = false;
					tTimerCont.UnRegisterTimedUpdate (tClipCall);
					tTimerCont = UtilG.Destory<RgContainer> (tTimerCont);
				}
		
				//clip panel
				if (_spread) {
					// Expanding moves the centre down by one step and grows the height by two
					// steps. Collapsing moves the centre up half a step and shrinks the height by
					// one step, so the top edge stays put. With 29.4 per tick, 294 shrinks to 0
					// while the centre rises by 147.
					offsetY += -dir * speed;
					heightSize += dir * speed * 2;
				} else {
					offsetY += -dir * speed / 2;
					heightSize += dir * speed;
				}
				// Both values are clamped at 0 so a final tick cannot leave a negative offset or
				// height.
				if (offsetY < 0) {
					offsetY = 0;
				}
				if (heightSize < 0) {
					heightSize = 0;
				}
				// The text background follows the clip height: 84 + height + 13, so a 294-high
				// region gives a 391-high background.
				_panelBg.Height = 84 + heightSize + 13;
				tMaskPanel.baseClipRegion = new Vector4 (0, offsetY, tMaskPanel.baseClipRegion.z, heightSize);
			};
			tTimerCont.RegisterTimedUpdate (tClipCall, 0.01f, true);
			// Target y for the second panel: -286 after expanding, 12 after collapsing, so the
			// introduction panel moves up into the space the basic-info panel gives up.
			if(_spread){
				Vector3 _unitTweenPos=new Vector3(-336f,-286,0);
				if(style==1){
					mPetShowContList[1].SetTweenTowardPos(_unitTweenPos.x,_unitTweenPos.y,0.5f,UITweener.Style.Once);
				}
			}else{
				Vector3 _unitTweenPos=new Vector3(-336f,12,0);
				if(style==1){
					mPetShowContList[1].SetTweenTowardPos(_unitTweenPos.x,_unitTweenPos.y,0.5f,UITweener.Style.Once);
				}
			}
		}
		#endregion
		
		/// <summary>
		/// Closes the large detail view: the model returns, the effects show again, and mBigTex is
		/// destroyed. At tutorial step nine_one sub-step 6 this also jumps to step_six sub-step 1
		/// and starts the forced guide.
		/// </summary>
		public void CardClose (GameObject _obj)
		{
			UnitModelMove(false);
			SetEffect(true);
			mBigTex = UtilG.Destory (mBigTex);
			//引导
			if(Cf.IS_GUIDE){
				if(Cf.GUIDE_STEP == Cf.GuideStep.Step_nine_one && Cf.GUIDE_STEP_IDX==6) {	
					Cf.GUIDE_STEP=Cf.GuideStep.Step_six;
					Cf.GUIDE_STEP_IDX=1;
					GuideManager.DoCompulsionGuide(this,UI.instance.uMain);
				}
			}
		}
		
		/// <summary>
		/// Turning the model back on also resets it to its idle animation; turning it off leaves
		/// the current animation as it is.
		/// </summary>
		public void SetModleActive(bool _active){
			if(fUnit!=null){
				fUnit.active=_active;
				if(_active){
					fUnit.SetIdleAnim();
				}
			}	
		}
		//设置模型特效开启关闭
		public void SetModleEffectActive(bool _active){
			// Passes the flag straight to the model's own effect switch; does nothing if no model
			// is loaded.
			if(fUnit!=null){
				fUnit.SetModelEffect(_active);
			}	
		}

		/// <summary>
		/// Entries destroyed since they were added compare equal to null in Unity and are skipped.
		/// </summary>
		public void SetEffect (bool _show)
		{
			if (mEffectList != null) {
				if (mEffectList.Count > 0) {
					foreach (GameObject _tGame in mEffectList) {
						if (_tGame != null) {
							_tGame.SetActive (_show);
						}
					}
				}
			}
		}

		
		/// <summary>
		/// Selects a unit by its id passed as a string and rebuilds the middle area. Every call
		/// resets isPlayWin, because coming back to a card counts as the animation having ended.
		/// </summary>
		private void ShowCard (string sIndex)
		{
			//界面切换回来可以认为是动画执行完毕
			isPlayWin=true;
			//引导
			if (Cf.IS_GUIDE) {
				// At step nine_one sub-step 2 a card selection advances to sub-step 3 and removes
				// the guide overlay.
				UtilG.Log ("Cf.GUIDE_STEP================显示一个魔灵卡片========ShowCard==========" + Cf.GUIDE_STEP);
				UtilG.Log ("Cf.GUIDE_STEP_IDX============显示一个魔灵卡片========ShowCard==============" + Cf.GUIDE_STEP_IDX);
				if (Cf.GUIDE_STEP == Cf.GuideStep.Step_nine_one && Cf.GUIDE_STEP_IDX == 2) {		
					Cf.GUIDE_STEP_IDX = 3;
					GuideManager.RemoveGuideCont ();
 					UI.instance.uMain.UpdateGuide();
				}
			}
			// During tutorial step eight_two the same unit is reloaded even when already selected;
			// otherwise choosing the current unit again returns without work.
			if (Cf.IsHaveGuide (Cf.GuideStep.Step_eight_two) && Cf.GUIDE_STEP == Cf.GuideStep.Step_eight_two) {
			}else{
				if (selectUnitID == int.Parse (sIndex)) {
					return;
				}
			}
			selectUnitID = int.Parse (sIndex);
			// Moves the selection frame to the slot recorded for this id; the frame pulses between
			// scale 1.03 and 1 and sits two depth levels above the slot.
			if (mSplist.ContainsKey(selectUnitID)) {
				mSelectedFlag = UtilG.Destory<RgSprite>(mSelectedFlag);
				//选择框
				RgContainer tSelecdteParentCont=mSplist[selectUnitID].Key;
				Vector3 tPos=mSplist[selectUnitID].Value;
				mSelectedFlag= RgCreator.CreateSprite(tSelecdteParentCont, Cf.ATLAS_BASE, Cf.FRAME_4, tPos.x, tPos.y, (int)tPos.z+2, UIWidget.Pivot.Center);
				mSelectedFlag.SetWH(103,103);
				mSelectedFlag.SetTweenTowardScale(1.03f, 1f, UITweener.Style.PingPong);
			}
			//删除贴图
			cardIndex = GetPetListDex (selectUnitID);
			// The old rune board is removed before the middle region is rebuilt for the new unit.
			if (mRt != null && mRt.uWinRune != null) {
				mRt.uWinRune.RemoveBoard ();
			}
			
			ShowMiddleRegion (sIndex);
		}
		
		//点击桂牌响应
		private void ShowCardClick (GameObject _go)
		{
			// The parameter is the unit id string set by GetTeamCard, not a list position.
			string sIndex = (string)RgView.GetListener (_go).parameter;
			ShowCard (sIndex);
		}
		//返回当前选择的魔灵的编号
		private int GetPetListDex (int _id)
		{
			// Linear search for the id in petList; when it is missing the result is 0, so an
			// unknown id selects the first unit.
			int tIdex = 0;
			int length = CountList (petList);
			for (int i = 0 ; i < length; i = i + 1) {
				RDUnit rdu = petList [i];
				if (rdu.id == _id) {
					tIdex = i;
					break;
				}
			}
			return tIdex;
		}

		//选中人物卡展示
		//点击人物卡之后信息显示
		private void ShowMiddleRegion (string sIndex)
		{
			// cardIndex is the source of truth here: selectUnitID is re-read from it and the
			// selected skill resets to 0. The model card is rebuilt only in single-row mode
			// because the grid layout takes its place. No container is destroyed up front; each
			// tab loader destroys its own before rebuilding.
			selectUnitID = petList [cardIndex].id;
			skillIndex = 0;
			//重新装载卡牌
			if(PetShowStyle==0){
				LoadCard ();
			}
			//重新装载tab
			LoadTab ();
			if (tabIndex == 0) {
				LoadTabInfo ();
			} else if (tabIndex == 1) {
				LoadTabSkill ();
			} 
			else if (tabIndex == 2) {
				LoadTabBT ();
			} else if(tabIndex==3){
				LoadTabRune();
			}else if(tabIndex==4){
				LoadTabXQ();
			}
		}
		
		//选项卡
		//统御圈
		private void GetTeamCard (RDUnit unit, RgContainer parent, UIScrollView.Movement _dir, float x = 0, float y = 0, int depth = 1, int index = 0)
		{
			// Draws one list slot at (x, y): icon, frame, role icon, level or MAX, evolve hint,
			// leader or lock mark, new badge and stars. Depth offsets from +1 to +25 keep these
			// layers in order. The slot is recorded in mSplist and clicking it calls ShowCardClick
			// with the unit id.
			float ax = x;
			float ay = y;
			float ad = depth;
			RgSprite tIconSprite = null;
			if (unit != null) {
				KeyValuePair<string, string> tIconInfo = UtilItem.GetUnitIconInfo (unit);
				RgSprite tBgItemSprite = RgCreator.CreateSprite (parent, tIconInfo.Value, tIconInfo.Key, ax, ay, depth + 1, UIWidget.Pivot.Center);
				// Material units use a white frame tinted with a fixed color; others use the
				// normal head frame. LoadTabInfo, CreateUnitItem and LoadTabBT repeat this choice.
				tIconSprite = RgCreator.CreateSprite (parent, Cf.ATLAS_BASE, (unit.kindFunc == Cf.AtkOrDef.Material ? Cf.FRAME_WHITE : Cf.HEAD_FRAME), ax, ay, depth + 4, UIWidget.Pivot.Center);
				if (unit.kindFunc == Cf.AtkOrDef.Material) {
					tIconSprite.SetColor (2111189759u);
				}
				string tFuncIconStr = Cf.PET_TYPE_ + (int)unit.kindFunc;
				RgSprite tFuncIconSprite = RgCreator.CreateSprite (parent, Cf.ATLAS_BASE, tFuncIconStr, ax + 31, ay + 27.5f, depth + 12, UIWidget.Pivot.Center);
				tFuncIconSprite.SetScale (0.9f);
				
				// When this slot matches the selected id or sits at cardIndex, selectUnitID is set
				// again from petList[cardIndex], so the frame ends up on the unit at cardIndex.
				if (selectUnitID == unit.id || cardIndex == index) {
					selectUnitID = petList [cardIndex].id;
				}	
				mSplist.Add (unit.id, new KeyValuePair<RgContainer, Vector3> (parent, new Vector3 (ax, ay, ad)));
				if (selectUnitID == unit.id) {
					mSelectedFlag = UtilG.Destory<RgSprite> (mSelectedFlag);
					//选择框
					mSelectedFlag = RgCreator.CreateSprite (parent, Cf.ATLAS_BASE, Cf.FRAME_4, ax, ay, (int)ad + 2, UIWidget.Pivot.Center);
					mSelectedFlag.SetWH (103, 103);
					mSelectedFlag.SetTweenTowardScale (1.03f, 1f, UITweener.Style.PingPong);
				}
				
				// Units at their level cap show a shrunk MAX sprite, 80% width; the rest show the
				// level number.
				if (unit.lv == unit.lvMax) {
					RgSprite tLvMaxSprite = RgCreator.CreateSprite (parent, Cf.ATLAS_BASE, Cf.MAX, ax + 37.3f, ay - 22, depth + 12, UIWidget.Pivot.Right);
					tLvMaxSprite.Width *= 0.8f;
				}else{
					RgLabel tLvLabel2 = RgCreator.CreateText(parent, Cf.NUM_NUM, string.Empty, ax + 32, ay - 22, depth + 23, 25, UIWidget.Pivot.Right, 0, 4209818623);
					tLvLabel2.Overflow = UILabel.Overflow.ResizeFreely;
					tLvLabel2.Text = unit.lv + "";
					tLvLabel2.SetOutline(255, 1, 1);
				}
				// The pulsing evolve hint needs a capped level, fewer than 6 stars and a
				// non-material unit.
				if(unit.lv>=unit.lvMax&&unit.star<6&&unit.kindFunc!=Cf.AtkOrDef.Material){
					RgSprite tUpgradeFlag=RgCreator.CreateSprite(parent,Cf.ATLAS_BASE,Cf.FLAG_EVOL,ax,ay+52,depth+20,UIWidget.Pivot.Center );
					tUpgradeFlag.SetTweenTowardAlpha(0,0.3f,UITweener.Style.PingPong);
				}
				
				// Leader takes precedence: a locked leader shows only the leader mark.
				if (unit.leader) {
					RgCreator.CreateSprite (parent, Cf.ATLAS_BASE, Cf.LEADER_FRAME, ax + 34, ay + 31, depth + 13, UIWidget.Pivot.Center);
				} else if (unit.locked) {
					RgCreator.CreateSprite (parent, Cf.ATLAS_BASE, Cf.LOCK_3, ax + 27, ay + 27, depth + 13, UIWidget.Pivot.Center);
				}
			
				//是否新魔灵
				if (!EHomeScene.friendHome) {
					// Skipped for friend visits and while nUnitDict is still null; each id gets
					// the badge once, because it is added to the set at that moment.
					if (nUnitDict!=null && !nUnitDict.ContainsKey (unit.id)) {
						nUnitDict.Add (unit.id, unit.id);
						RgCreator.CreateSprite (parent, Cf.ATLAS_BASE, "new_1", ax + 14, ay - 30, depth + 25, UIWidget.Pivot.Center);
					}
				}
				UWinTool.GetUnitStarWhole(unit, parent, ax - 27, ay + 29, depth + 5, 0, 22);
			} else {
				tIconSprite = RgCreator.CreateSprite (parent, Cf.ATLAS_BASE, Cf.HEAD_BG, ax, ay, depth, UIWidget.Pivot.Center);
			}
			// Drag input on the slot scrolls the list through the mask's parent, linked to the
			// shared scrollbar, which is only shown while dragging.
			UIDragScrollView tDragSCriptA = tIconSprite.SetDragScroll (parent.parent.tf, _dir, 100, UIScrollView.DragEffect.MomentumAndSpring, mCardListScrollBar);
			if (tDragSCriptA != null && tDragSCriptA.scrollView != null) {
				tDragSCriptA.scrollView.showScrollBars = UIScrollView.ShowCondition.WhenDragging;
			}
			UIEventListener tUnitItemLis = tIconSprite.GetEventLis (false, true);
			tUnitItemLis.parameter = unit.id + string.Empty;
			tUnitItemLis.onClick = ShowCardClick;
		}

		/// <summary>
		/// Rebuilds the unit list. It finds cardIndex from selectUnitID, keeps the scroll position
		/// when rememberPos is set, and picks the row or grid layout. Then it schedules one slot
		/// per frame through GetTeamCard, and tutorial steps can auto-select or act on the unit
		/// they need.
		/// </summary>
		public void LoadCardList ()
		{
			//引导时自己的桂牌放在第一位
			if (Cf.IsHaveGuide (Cf.GuideStep.Step_five)) {
				
				// During tutorial step five, any unit whose kindId equals 500049 is swapped into
				// index 0, trading places with whatever was first; LoadData does the same swap.
				int tci = petList.Count;
				RDUnit rdTemp = new RDUnit ();
				for (int t = 0; t < tci; t++) {
					if (petList [t].kindId == 500049) {
						rdTemp = petList [t];
						petList [t] = petList [0];
						petList [0] = rdTemp;
					}
				}
			}
			//根据桂牌ID查出桂牌在list中的列数
			int length = CountList (petList);
			for (int i = 0; i < length; i = i + 1) {
				if (petList [i].id == selectUnitID) {
					cardIndex = i;
					UtilG.Log("selectUnitID=" + selectUnitID + ",cardInex=" + i);
					break;
				}
			}
			//创建容器以及一些内部的容器
			if (cardListContainer != null) {
				cardListContainer = UtilG.Destory (cardListContainer);
			}
			if(rememberPos && mCardListMask!=null){
				pos1=mCardListMask.tf.position;
			}
			cardListContainer = RgCreator.CreateContainer (mWinPet, "cardListContainer", 0, 0, 18, 0);
			//创建遮罩容器
			
			Vector4 tRect=new Vector4(0, 0, 755 , 130 );
			// Row layout: a 755x130 horizontal strip at (-76,-255) starting at x -335. The grid
			// layout is used only for the player's own units outside friend visits: a 380x430
			// vertical area at (-244,25) starting at (-138,163.5).
			Vector3 tPos=new Vector3(-76f,-255,0);
			UIScrollView.Movement tDirection=UIScrollView.Movement.Horizontal;
			float tItemX=-335;
			float tItemY=0;
			if(PetShowStyle!=0&&!EHomeScene.friendHome){
				tRect=new Vector4(0, 0, 380 , 430 );
				tPos=new Vector3(-244f,25,0);
				tDirection=UIScrollView.Movement.Vertical;
				tItemX=-138;
				tItemY=163.5f;
			}
			mCardListMask = UtilUI.CreateMask (cardListContainer,tPos, tRect, 3, 0);
			
			//创建滚动条 添加拖拽反馈
			if (tDirection == UIScrollView.Movement.Horizontal) {
				mCardListScrollBarCont = UtilUI.SetScrollBar (cardListContainer, 750, 10);
				mCardListScrollBarCont.X = -72;
				mCardListScrollBarCont.Y = -308;
				mCardListScrollBarCont.RZ = 90;
			} else {
				mCardListScrollBarCont = UtilUI.SetScrollBar (cardListContainer, 430, 10);
				mCardListScrollBarCont.X = -444;
				mCardListScrollBarCont.Y = 24;
			}
			mCardListScrollBar = mCardListScrollBarCont.go.GetComponent<UIScrollBar> ();
			// The saved position is restored after the new mask exists, so the rebuilt list opens
			// where the player left it.
			if(rememberPos&&!pos1.Equals(Vector3.zero)){
				mCardListMask.tf.position=pos1;
			}
			mSplist.Clear ();
			int local_num = CountList (petList);
			int row = 0;
			int col = 0;
			object[] guideParams =null;
			// Tutorial steps sixteen and eight_two fetch their target data from
			// UWinTool.LoserGuideCondition. The slot callbacks read index 1 as the target unit
			// and, for eight_two, index 2 as the rune.
			if (Cf.IS_GUIDE) {
				if (Cf.IsHaveGuide (Cf.GuideStep.Step_sixteen) && Cf.GUIDE_STEP == Cf.GuideStep.Step_sixteen) {
					guideParams = UWinTool.LoserGuideCondition (2);
				}
				if (Cf.IsHaveGuide (Cf.GuideStep.Step_eight_two) && Cf.GUIDE_STEP == Cf.GuideStep.Step_eight_two) {
					guideParams = UWinTool.LoserGuideCondition (3);
				}
			}
			int gride_num=local_num;
			// Slot i is created i+1 frames later, so a long list fills in over several frames
			// instead of all at once.
			for (int i = 0; i < gride_num; i++) {
				if(i+1<=petList.Count){
					if(petList[i]!=null){
						RDUnit rdunit=petList[i];
						// The unit, position values and guide data go through the params array
						// rather than being captured, because the for-loop variables keep changing
						// after scheduling; tDirection, tItemX and tItemY are fixed by then and
						// are captured directly.
						cardListContainer.RegisterFrameDelay(delegate(object[] _params) {
							RDUnit idParams=(RDUnit)_params[0];
							RgContainer ParentcontPrams=(RgContainer)_params[1];
							int index=(int)_params[2];
							int col_num=(int)_params[3];
							int row_num=(int)_params[4];
							object[] gardGuideParams = (object[])_params[5];
							RDUnit resultUnit=null;
							if(gardGuideParams!=null){
								resultUnit=(RDUnit)gardGuideParams[1];
							}
							// Grid position: x = start + 90 * column, y = start - 90 * row. In the
							// grid, slot 5 is column 1 row 1, giving (-48, 73.5); in the row, slot
							// 8 gives x = -335 + 720 = 385.
							GetTeamCard(idParams,ParentcontPrams, tDirection,tItemX+90*col_num,tItemY-row_num*90, 1,index);
							// During tutorial step twelve_one the slot for kindId 500049 selects
							// itself as soon as it is drawn.
							if(Cf.IsHaveGuide(Cf.GuideStep.Step_twelve_one)&&Cf.GUIDE_STEP == Cf.GuideStep.Step_twelve_one
							   &&idParams.kindId==500049){
								ShowCard(""+idParams.id);
							}
							//引导
							if (Cf.IS_GUIDE) {
								// When the target unit's slot appears during step sixteen, the
								// guide overlay is removed, the server is told the step is done,
								// the local step record is dropped and the unit is selected.
								if (Cf.IsHaveGuide (Cf.GuideStep.Step_sixteen) && Cf.GUIDE_STEP == Cf.GuideStep.Step_sixteen) {
									if(resultUnit!=null&&resultUnit.id==idParams.id){
										GuideManager.RemoveGuideCont ();
										RgNetwork.SendHttp (mRt, Cf.SERVER_KEY_GUIDE, Cf.SERVER_PARAM_NEW_A + UtilG.Int(Cf.GuideStep.Step_sixteen));
										Cf.RemoveGuideInfo (Cf.GuideStep.Step_sixteen);
										ShowCard (resultUnit.id + "");
									}
								}
								if (Cf.IsHaveGuide (Cf.GuideStep.Step_eight_two) && Cf.GUIDE_STEP == Cf.GuideStep.Step_eight_two) {
									if(resultUnit!=null&&resultUnit.id==idParams.id){
										RgNetwork.SendHttp (mRt, Cf.SERVER_KEY_GUIDE, Cf.SERVER_PARAM_NEW_A + UtilG.Int(Cf.GuideStep.Step_eight_two));
										Cf.RemoveGuideInfo (Cf.GuideStep.Step_eight_two);
										RDRune tRune=(RDRune)gardGuideParams[2];
										ShowCard (resultUnit.id + "");
										GuideManager.RemoveGuideCont ();
										//御守页还没打开 (它在下一帧才建): 先打开, 好在上面强化
										if (mRt != null && mRt.uWinRune == null) mRt.UpdateWinRune ();
										if (mRt != null && mRt.uWinRune != null&&tRune!=null) {
											mRt.uWinRune.RuneStrength (tRune);
										}
									}
								}
							}
						}, i + 1, rdunit, mCardListMask, i, col, row,guideParams);
					}
				}
				col += 1;
				// The column wraps every 4 slots only in grid mode: slots 0 to 3 are row 0 and
				// slot 4 starts row 1. In the row layout the column just keeps growing.
				if ((i + 1) % 4 == 0 && PetShowStyle != 0) {
					col = 0;
					row += 1;
				}
			}
			// Draws the selection frame on the selected unit's recorded slot if mSplist already
			// has it; GetTeamCard also draws the frame when it builds that slot.
			if (mSplist.ContainsKey(selectUnitID)) {
				mSelectedFlag = UtilG.Destory<RgSprite> (mSelectedFlag);
				//选择框
				RgContainer tSelecdteParentCont=mSplist[selectUnitID].Key;
				Vector3 tPos1=mSplist[selectUnitID].Value;
				mSelectedFlag= RgCreator.CreateSprite(tSelecdteParentCont, Cf.ATLAS_BASE, Cf.FRAME_4, tPos1.x, tPos1.y, (int)tPos1.z+2, UIWidget.Pivot.Center);
				mSelectedFlag.SetWH(103,103);
				mSelectedFlag.SetTweenTowardScale(1.03f, 1f, UITweener.Style.PingPong);
			}
			// From now on LoadCardList keeps the scroll position across rebuilds and LoadData
			// keeps the current selection.
			rememberPos=true;
		}
		
		/// <summary>
		/// Handles the settings popup buttons by parameter: "1" closes, "2" sends the settings, "3"
		/// and "4" toggle the two check marks, "5" starts a sale. Closing and sending also show the
		/// model effects again, since ShowSet hid them.
		/// </summary>
		private void ChangeSet (GameObject _go)
		{
			string tTempStr = (string)RgView.GetListener (_go).parameter;
			if ("1".Equals (tTempStr)) {
				if (alertContainer != null) {
					UtilG.Destory (alertContainer);
				}
				SetEffect(true);
			} else if ("2".Equals (tTempStr)) {
				if (alertContainer != null) {
					UtilG.Destory (alertContainer);
				}
				SetEffect(true);
				// The request carries the unit id, then the first check mark and then the lock
				// check mark, each as 1 when shown and 0 when hidden.
				int _tempInt = petList [cardIndex].id;
				int mian = 0;
				if (mianhook.active) {
					mian = 1;
				} else {
					mian = 0;
				}
				int lock2 = 0;
				if (lockhook.active) {
					lock2 = 1;
				} else {
					lock2 = 0;
				}
				
				RgNetwork.SendHttp (mRt, Cf.SERVER_KEY_ACTION, Cf.SERVER_ACTION_KEY_D1 + Cf.SERVER_PARAM_NEW_A + _tempInt + Cf.SERVER_PARAM_NEW_C + mian + Cf.SERVER_PARAM_NEW_E + lock2);
			} else if ("3".Equals (tTempStr)) {
				mianhook.active = !mianhook.active;
			} else if ("4".Equals (tTempStr)) {
				lockhook.active = !lockhook.active;
			} else if ("5".Equals (tTempStr)) {
				// Sale checks run in order leader, locked, defence, and the first that matches
				// shows its alert. Only a unit with none of the three reaches the price
				// confirmation, which shows tUnitData.sell in gold.
				RDUnit tUnitData = petList[cardIndex];
				if(tUnitData.leader){
					UWinTool.ShowSubmitAlert(mWinPet,Lang.inst().Get(2, 332),10);
				}else if(tUnitData.locked){
					UWinTool.ShowSubmitAlert(mWinPet,Lang.inst().Get(2, 333),10);
				}else if(tUnitData.defence){
					UWinTool.ShowSubmitAlert(mWinPet,Lang.inst().Get(2, 334),10);
				}else{
					if (alertContainer != null) {
						UtilG.Destory (alertContainer);
					}
					int _tempInt = tUnitData.sell;
					// The sale request is sent only from the confirmation callback; the unit's
					// sell value goes both into the panel and as an extra argument of SendHttp.
					UWinTool.SaleSurePanel(mWinPet,_tempInt,Cf.ItemKindEnum.Gold,6,10,delegate() {
						SetEffect(true);
						RgNetwork.SendHttp (mRt, Cf.SERVER_KEY_ACTION, Cf.SERVER_ACTION_KEY_D2 + Cf.SERVER_PARAM_NEW_A + tUnitData.id,_tempInt);
					});
				}
			}
		}
		/// <summary>
		/// Builds the settings popup for petList[cardIndex] on a full-screen dimmed mask at z -1000
		/// and hides the model effects while it is open. Both check marks start from the unit's
		/// current leader and locked flags.
		/// </summary>
		public void ShowSet(GameObject _go){
			if (alertContainer != null) {
				UtilG.Destory (alertContainer);
			}
			SetEffect (false);
			alertContainer = RgCreator.CreateContainer (mWinPet, "alertContainer", 0, 0, 10, -1000);
			RDUnit mrdUnit = petList [cardIndex];
		
			RgContainer maskCont = UtilUI.CreateMask (alertContainer, new Vector3 (0, 0, 0), new Vector4 (0, 0, 1280, 800), 5, 5);
			

			RgSprite mCloseSprite = RgCreator.CreateSprite (maskCont, Cf.ATLAS_BASE, Cf.BG_WHITE, 0, 0, 1, UIWidget.Pivot.Center);
			mCloseSprite.GetCollider ();
			mCloseSprite.SetStyle (UIBasicSprite.Type.Sliced);
			mCloseSprite.SetColor (255u);
			mCloseSprite.SetAlpha (0.5f);
			// The dimmer is the app size plus a margin (350 wide, 100 tall) so it covers the
			// screen edges for any aspect ratio.
			mCloseSprite.SetWH (Cf.screenToAppWidth+350, Cf.screenToAppHeight+100);
			RgContainer tAlertCont=RgCreator.CreateContainer(maskCont,"submitAlertContent",0,-10,2,0);

			RgSprite mAlertBg = RgCreator.CreateSprite (tAlertCont, Cf.ATLAS_BASE, Cf.PANEL_BG_7, 0f, 0f, 0, UIWidget.Pivot.Center);
			mAlertBg.SetStyle (UIBasicSprite.Type.Sliced);
			mAlertBg.SetWH (460, 280);
			mAlertBg.GetCollider ();
			RgSprite mAlertBgSprite = RgCreator.CreateSprite (tAlertCont, Cf.ATLAS_BASE, Cf.PANEL_BG_1, 0, 20f, 2, UIWidget.Pivot.Center);
			mAlertBgSprite.SetStyle (UIBasicSprite.Type.Sliced);
			mAlertBgSprite.SetWH (400, 110);
			
			RgSprite mAlertBgSprite2 = RgCreator.CreateSprite (tAlertCont, Cf.ATLAS_BASE, Cf.PANEL_BG_2, 0, 20f, 1, UIWidget.Pivot.Center);
			mAlertBgSprite2.SetStyle (UIBasicSprite.Type.Sliced);
			mAlertBgSprite2.SetWH (428, 130);
			
			RgSprite mTitleStr = RgCreator.CreateSprite (tAlertCont, Cf.ATLAS_TEXT, Cf.TEXT_shezhishishen, 0f, 129, 3, UIWidget.Pivot.Center);
			RgSprite mAlertBgSprite1 = RgCreator.CreateSprite (tAlertCont, Cf.ATLAS_BASE, Cf.PANEL_NAME_BG, 0, 127, 2, UIWidget.Pivot.Center);
			
			RgLabel mAlertXiebanLabel = RgCreator.CreateText (tAlertCont, string.Empty, -160, 40, 23, 26, UIWidget.Pivot.Left);
			mAlertXiebanLabel.Text = Lang.inst().Get(2, 336);
			mAlertXiebanLabel.SetShadow (255, 1, 1);
			RgSprite mAlertXiebanBtn = RgCreator.CreateSprite (tAlertCont, Cf.ATLAS_BASE, Cf.FLAG_53, 150, 40, 3, UIWidget.Pivot.Center);
			RgSprite mAlertBgSpriteMain = RgCreator.CreateSprite (tAlertCont, Cf.ATLAS_BASE, Cf.BG_WHITE, -0f, 0f, 3, UIWidget.Pivot.Center);
			mAlertBgSpriteMain.SetStyle (UIBasicSprite.Type.Sliced);
			mAlertBgSpriteMain.SetColor (1u);
			mAlertBgSpriteMain.SetWH (150, 80);
			
			mianhook = RgCreator.CreateSprite (tAlertCont, Cf.ATLAS_BASE, "hook_1", 150, 40, 4, UIWidget.Pivot.Center);
			mianhook.SetWH (34, 34);
			// For a leader the first check mark starts shown and its button gets no listener, so
			// the leader flag cannot be switched off from this popup; for other units the button
			// toggles it through ChangeSet "3".
			if (mrdUnit.leader) {
				mianhook.active = true;
			} else {
				mianhook.active = false;
				UIEventListener mAlertXiebanBtnBtnLis = mAlertXiebanBtn.GetEventLis (true, true);
				mAlertXiebanBtnBtnLis.parameter = "3";
				mAlertXiebanBtnBtnLis.onClick = ChangeSet;
			}

		
			RgLabel mAlertJiesuo = RgCreator.CreateText (tAlertCont, string.Empty, -160, -5, 23, 26, UIWidget.Pivot.Left);
			mAlertJiesuo.Text = Lang.inst().Get(2, 337);
			mAlertJiesuo.SetShadow (255, 1, 1);
			RgSprite mAlertJiesuoBtn = RgCreator.CreateSprite (tAlertCont, Cf.ATLAS_BASE, Cf.FLAG_53, 150, -5, 3, UIWidget.Pivot.Center);
			// The lock toggle is wired for every unit, whatever its current state.
			UIEventListener mAlertJiesuoBtnLis = mAlertJiesuoBtn.GetEventLis (true, true);
			mAlertJiesuoBtnLis.parameter = "4";
			mAlertJiesuoBtnLis.onClick = ChangeSet;
			
			lockhook = RgCreator.CreateSprite (tAlertCont, Cf.ATLAS_BASE, "hook_1", 150, -5, 4, UIWidget.Pivot.Center);
			lockhook.SetWH (34, 34);
			if (mrdUnit.locked) {
				lockhook.active = true;
			} else {
				lockhook.active = false;
			}

			RgSprite mAlertBcBg = RgCreator.CreateSprite (tAlertCont, Cf.ATLAS_BASE, Cf.BG_3, -142, -84, 3, UIWidget.Pivot.Center);
			mAlertBcBg.SetStyle (UIBasicSprite.Type.Sliced);
			mAlertBcBg.SetWH (144, 66);
			RgSprite mAlertBcStr = RgCreator.CreateSprite (tAlertCont, Cf.ATLAS_TEXT, Cf.TEXT_chushou, -142, -84, 6, UIWidget.Pivot.Center);
			
			UIEventListener mAlertBcBtnLis = mAlertBcBg.GetEventLis (false, true);
			mAlertBcBtnLis.parameter = "5";
			mAlertBcBtnLis.onClick = ChangeSet;
			RgSprite tSaleBtnBcPress = RgCreator.CreateSprite (tAlertCont, Cf.ATLAS_BASE, Cf.BTN_3, -142, -84, 5, UIWidget.Pivot.Center);
			tSaleBtnBcPress.active = false;
			mAlertBcBtnLis.onPress = delegate(GameObject _obj, bool _press) {
				if (_press) {
					tSaleBtnBcPress.active = true;
				} else {
					tSaleBtnBcPress.active = false;
				}
			};
			
			RgSprite mAlertCloseBtn = RgCreator.CreateSprite (tAlertCont, Cf.ATLAS_BASE, Cf.CLOSE_BTN, 174, 118, 3, UIWidget.Pivot.Center);
			UIEventListener mAlertCloseBtnLis = mAlertCloseBtn.GetEventLis (true, true);
			mAlertCloseBtnLis.parameter = "1";
			mAlertCloseBtnLis.onClick = ChangeSet;
			
			RgSprite mAlertChangeBg = RgCreator.CreateSprite (tAlertCont, Cf.ATLAS_BASE, Cf.BG_3, 142f, -84, 4, UIWidget.Pivot.Center);
			RgSprite mAlertChangeStr = RgCreator.CreateSprite (tAlertCont, Cf.ATLAS_TEXT, Cf.TEXT_biangeng, 142, -84, 6, UIWidget.Pivot.Center);
			UIEventListener mAlertChangeBtnLis = mAlertChangeBg.GetEventLis (false, true);
			mAlertChangeBtnLis.parameter = "2";
			mAlertChangeBtnLis.onClick = ChangeSet;
			RgSprite tSaleBtnPress = RgCreator.CreateSprite (tAlertCont, Cf.ATLAS_BASE, Cf.BTN_3, 142, -84, 5, UIWidget.Pivot.Center);
			tSaleBtnPress.active = false;
			mAlertChangeBtnLis.onPress = delegate(GameObject _obj, bool _press) {
				if (_press) {
					tSaleBtnPress.active = true;
				} else {
					tSaleBtnPress.active = false;
				}
			};
			
		}

		/*
		 * 更新魔灵信息数据
		 */
		//属性
		private void LoadTabInfo ()
		{
			// Rebuilds the info tab for petList[cardIndex]: icon, experience bar and percentage,
			// element text, level, role text and nine attribute rows, plus a settings button for
			// the player's own units. Returns with an empty container when no unit is at
			// cardIndex.
			if (infoContainer != null) {
				UtilG.Destory (infoContainer);
			}
			infoContainer = RgCreator.CreateContainer (mWinPet, "infoContainer", 0, 0, 23, 0);
			RDUnit tCurUnitData = null;
			if (CountList (petList) > cardIndex) {
				tCurUnitData = petList [cardIndex] as RDUnit;
			}
			if (tCurUnitData == null) {
				return;
			}
			//角色头像
			RgContainer tCurRoleCont = RgCreator.CreateContainer (infoContainer, "tRoleContainer", -17, 15, 1, 0);
			
			KeyValuePair<string, string> tIconInfo = UtilItem.GetUnitIconInfo (tCurUnitData);
			RgSprite mImageNumSprite = RgCreator.CreateSprite (tCurRoleCont, tIconInfo.Value, tIconInfo.Key, 112, 150, 2, UIWidget.Pivot.Center);
			mImageNumSprite.SetWH (79, 79);
			string tIconStr = Cf.HEAD_FRAME;
			if (tCurUnitData.kindFunc == Cf.AtkOrDef.Material) {
				tIconStr = Cf.FRAME_WHITE;
			}
			RgSprite mImageNumBgSprite = RgCreator.CreateSprite (tCurRoleCont, Cf.ATLAS_BASE, tIconStr, 112, 150, 3, UIWidget.Pivot.Center);
			if (tCurUnitData.kindFunc == Cf.AtkOrDef.Material) {
				mImageNumBgSprite.SetColor (2111189759u);
			}
			
			RgSprite mExpBarBackSprite = RgCreator.CreateSprite (tCurRoleCont, Cf.ATLAS_BASE, Cf.EXP_BG_3, 358, 176, 2, UIWidget.Pivot.Center);
			RgSprite mExpBarSprite = RgCreator.CreateSprite (tCurRoleCont, Cf.ATLAS_BASE, Cf.EXP_BAR_3, 358, 176, 3, UIWidget.Pivot.Center);
			
			float mExpPre = 0;
			if (tCurUnitData != null && tCurUnitData.exp != null) {
				// Experience is a "current/needed" string split on the first character of
				// Cf.SLASH. "30/120" gives 0.25, a 25% fill and the label "25%". Fewer than two
				// parts or a needed value of 0 leave 0. A null string fills nothing and skips the
				// percentage value.
				string[] tExpTemp = tCurUnitData.exp.Split (Cf.SLASH [0]);
				if (tExpTemp.Length >= 2 && int.Parse (tExpTemp [1]) != 0) {
					mExpPre = float.Parse (tExpTemp [0]) / float.Parse (tExpTemp [1]);
				}
				mExpBarSprite.SetFillAmount (0, UIBasicSprite.FillDirection.Horizontal, 0, mExpPre);
			} else {
				mExpBarSprite.SetFillAmount (0, UIBasicSprite.FillDirection.Horizontal, 0, 0);
			}
			
			RgLabel mExpPreLabel = RgCreator.CreateText (tCurRoleCont, Cf.NUM_NUM, string.Empty, 382, 175, 24, 22, UIWidget.Pivot.Right, 0, 4209818623);
			mExpPreLabel.Overflow = UILabel.Overflow.ResizeFreely;
			mExpPreLabel.Text = (int)(mExpPre * 100) + "%";
			mExpPreLabel.SetOutline (255, 1, 1);
			
			RgSprite mExpPreText = RgCreator.CreateSprite (tCurRoleCont, Cf.ATLAS_TEXT, "jingyanzhi", 217, 176, 2, UIWidget.Pivot.Center);
			mExpPreText.SetScale (0.9f);
			
			RgLabel mElementText = RgCreator.CreateText (tCurRoleCont, "11111", 190, 124, 2, 25, UIWidget.Pivot.Center);
			switch (tCurUnitData.element) {
			case Cf.ElementEnum.Water:
				mElementText.Text = Lang.inst().Get(2, 341);
				mElementText.SetColor (1943205375u);
				break;
			case Cf.ElementEnum.Fire:
				mElementText.Text = Lang.inst().Get(2, 342);
				mElementText.SetColor (4264768511u);
				break;
			case Cf.ElementEnum.Wind:
				mElementText.Text = Lang.inst().Get(2, 343);
				mElementText.SetColor (720527103u);
				break;
			case Cf.ElementEnum.Light:
				mElementText.Text = Lang.inst().Get(2, 344);
				mElementText.SetColor (4193726975u);
				break;
			case Cf.ElementEnum.Dark:
				mElementText.Text = Lang.inst().Get(2, 345);
				mElementText.SetColor (4180797951u);
				break;
			default:
				break;
			}
			
			if (tCurUnitData != null && tCurUnitData.exp != null) {
				RgLabel mExpLabel = RgCreator.CreateText (tCurRoleCont, Cf.NUM_NUM, string.Empty, 420, 122, 22, 22, UIWidget.Pivot.Right, 0, 4209818623);
				mExpLabel.Overflow = UILabel.Overflow.ResizeFreely;
				mExpLabel.Text = tCurUnitData.exp;
				mExpLabel.SetColor (4226001407u);
				mExpLabel.SetOutline (255, 1, 1);
			}
			
			//角色属性
			RgContainer tRoleAttContainer = RgCreator.CreateContainer (infoContainer, "tRoleAttContainer", -40, -9, 1, 0);
			
			RgLabel mTextLabel = RgCreator.CreateText (tRoleAttContainer, string.Empty, 74, 77, 22, 20, UIWidget.Pivot.Left);
			mTextLabel.Text = Lang.inst().Get(1, 10);
			mTextLabel.SetColor (3519063551u);
			if (tCurUnitData != null) {
				RgLabel mlvLabel = RgCreator.CreateText (tRoleAttContainer, Cf.NUM_NUM, string.Empty, 240, 77, 22, 19, UIWidget.Pivot.Right);
				mlvLabel.Text = tCurUnitData.lv + "/" + tCurUnitData.lvMax;
			}
			RgLabel mCareerLabel = RgCreator.CreateText (tRoleAttContainer, string.Empty, 454.1f, 72.7f, 22, 20, UIWidget.Pivot.Right);
			string _jobStr = string.Empty;
			// Material units get no role prefix. Other units use text 346 when castRange is above
			// 1 and text 347 otherwise, followed by UWinTool.FunType for the unit's kindFunc.
			if (tCurUnitData.kindFunc == Cf.AtkOrDef.Material) {
			} else if (tCurUnitData.castRange > 1) {
				_jobStr = Lang.inst().Get(2, 346);
			} else {
				_jobStr = Lang.inst().Get(2, 347);
			}
			
			string deffStr = UWinTool.FunType(tCurUnitData.kindFunc);
			mCareerLabel.Text = _jobStr + deffStr;
			mCareerLabel.SetColor (3519063551u);
			
			// The nine localized labels must stay in the same order as tBaseNums and tExNums
			// below, because row i pairs label i with base value i and bonus i.
			string tAttTempStr1 = Lang.inst().Get(1, 11) + "," + Lang.inst().Get(1, 12) + "," 
				+ Lang.inst().Get(1, 13) + "," + Lang.inst().Get(1, 14) + ","
				+ Lang.inst().Get(1, 15) + "," + Lang.inst().Get(1, 18) + "," 
				+ Lang.inst().Get(1, 19) + "," + Lang.inst().Get(1, 17) +","
				+ Lang.inst().Get(1, 16);
			
			string[] tAttTemp1 = tAttTempStr1.Split (',');
			float[] tBaseNums = new float[]{ tCurUnitData.hpBase, tCurUnitData.atkBase, tCurUnitData.defBase, tCurUnitData.atkSpeedBase,
				tCurUnitData.critBase, tCurUnitData.critHertBase, tCurUnitData.hitOffsetBase, tCurUnitData.hitBase,
				tCurUnitData.resistanceBase
			};
			float[] tExNums = new float[]{tCurUnitData.hpExt,tCurUnitData.atkExt,tCurUnitData.defExt,tCurUnitData.atkSpeedExt,
				tCurUnitData.critExt,tCurUnitData.critHertExt,tCurUnitData.hitOffsetExt,tCurUnitData.hitExt,
				tCurUnitData.resistanceExt
			};
			
			for (int i = 0; i < tAttTemp1.Length; i++) {
				// The fourth row (atkSpeedBase) is shown as base / 1000 divided by (1 + bonus /
				// 100), rounded to two decimals with banker's rounding. Base 1500 with bonus 20
				// gives 1.5 / 1.2 = 1.25. Any nonzero bonus tints the value and its unit text
				// instead of adding a "+" column.
				if (i == 3) {
					RgLabel mTextLabel2 = RgCreator.CreateText (tRoleAttContainer, tAttTemp1 [i], 74, 50 - i * 27, 22, 20, UIWidget.Pivot.Left);
					mTextLabel2.SetColor (3519063551u);
					RgLabel mAttLabel2 = RgCreator.CreateText (tRoleAttContainer, Cf.NUM_NUM, tBaseNums [i] + string.Empty, 240, 50 - i * 27, 22, 19, UIWidget.Pivot.Right);
					float _temp2=tBaseNums[i]/1000f;
					float _temp1=1+tExNums[i]/100;
					mAttLabel2.Text =System.Math.Round(_temp2/_temp1,2,System.MidpointRounding.ToEven)+string.Empty;
					RgLabel mCareerLabel2 =RgCreator.CreateText (tRoleAttContainer,Lang.inst().Get(2, 348),260,50 - i * 27, 22, 19, UIWidget.Pivot.Left);
					if(tExNums[i]!=0){
						mAttLabel2.SetColor (2411929599u);
						mCareerLabel2.SetColor (2411929599u);
					}
				} else {
					RgLabel mTextLabel3 = RgCreator.CreateText (tRoleAttContainer, tAttTemp1 [i], 74, 50 - i * 27, 22, 20, UIWidget.Pivot.Left);
					mTextLabel3.SetColor (3519063551u);
					RgLabel mAttLabel3 = RgCreator.CreateText (tRoleAttContainer, Cf.NUM_NUM, tBaseNums [i] + string.Empty, 240, 50 - i * 27, 22, 19, UIWidget.Pivot.Right);
					// Other rows show the raw base value and, only for a positive bonus, a tinted
					// "+ bonus" column next to it.
					if (tExNums[i]>0) {
						RgLabel mCareerLabel3 = RgCreator.CreateText (tRoleAttContainer, Cf.NUM_NUM, "+ "+tExNums[i] + string.Empty, 260, 50 - i * 27, 22, 19, UIWidget.Pivot.Left);
						mCareerLabel3.SetColor (2411929599u);
					}
					
				}
				
			}
			//configure and upgrade bottom
			if (!EHomeScene.friendHome) {
				RgSprite mSetBg = RgCreator.CreateSprite (tRoleAttContainer, Cf.ATLAS_BASE, Cf.BG_74, 400, -120, 2, UIWidget.Pivot.Center);
				RgSprite mSetBtnPress = RgCreator.CreateSprite (tRoleAttContainer, Cf.ATLAS_BASE, Cf.BTN_12, 400, -120, 3, UIWidget.Pivot.Center);
				mSetBtnPress.active = false;
				RgSprite mUpgradeFlag = RgCreator.CreateSprite (tRoleAttContainer, Cf.ATLAS_BASE, Cf.FLAG_32, 400, -120, 4, UIWidget.Pivot.Center);
				UIEventListener mSetBgLis = mSetBg.GetEventLis (false, true);
				mSetBgLis.onClick = ShowSet;
				mSetBgLis.onPress = delegate(GameObject _obj, bool _press) {
					if (_press) {
						mSetBtnPress.active = true;
					} else {
						mSetBtnPress.active = false;
					}
				};
			}
			
		}
		
		/// <summary>
		/// Removes the rune window and the four tab content containers before ChangeTab loads the
		/// next tab.
		/// </summary>
		private void DestoryTabContent ()
		{
			mRt.RemoveWinRune();
			if (infoContainer != null) {
				UtilG.Destory (infoContainer);
			}
			if (skillContainer != null) {
				UtilG.Destory (skillContainer);
			}
			if (btContainer != null) {
				UtilG.Destory (btContainer);
			}
			if (magicContainer != null) {
				UtilG.Destory (magicContainer);
			}
		}
		
		//技能
		private void LoadTabSkill ()
		{
			// Rebuilds the skills tab: an icon strip on top, a detail area below, with the first
			// skill selected. During the Pet_two tutorial it first switches the guide to that
			// step's sub-step 1.
			if (skillContainer != null) {
				skillContainer = UtilG.Destory (skillContainer);
			}
			skillContainer = RgCreator.CreateContainer (mWinPet, "skillContainer", 0, 0, 23, 0);
			if (Cf.IS_GUIDE&&Cf.IsHaveGuide(Cf.GuideStep.Step_Pet_two)
			    && Cf.GUIDE_STEP!= Cf.GuideStep.Step_Pet_two) {
				Cf.GUIDE_STEP = Cf.GuideStep.Step_Pet_two;
				Cf.GUIDE_STEP_IDX = 1;
				UI.instance.uMain.UpdateGuide ();
			}
			RDUnit tCurUnitData = null;
			if (CountList (petList) > cardIndex) {
				tCurUnitData = petList [cardIndex] as RDUnit;
			}
			if (tCurUnitData == null) {
				return;
			}
			RgContainer tSkillListContainer = RgCreator.CreateContainer (skillContainer, "skillListContainer", 0, 0, 3, 0);
			RgContainer tSkillIconMask = UtilUI.CreateMask (tSkillListContainer, new Vector3 (230, 164, 0), new Vector4 (0, 0, 386, 140), 2, 0);
			
			RgContainer tSkillInfoMask=UtilUI.CreateMask(tSkillListContainer,new Vector3(230,-28-24.8f,0),new Vector4(0, 0, 386, 260 ), 2, 0);
			//技能列表
			RDUnit rdUnit = RDUnit.GetBaseByKindId (tCurUnitData.kindId);
			List<RDSkill> _tdRDSkillList = new List<RDSkill> ();
			List<RDSkill> tOrigSkillList = new List<RDSkill> ();
			
			// The unit's current skills plus its leader skill are compared against the full
			// template list from RDUnit.GetBaseByKindId, so skills not yet gained still appear,
			// greyed out.
			for (int i = 0; i < tCurUnitData.skillList.Count; i++) {
				_tdRDSkillList.Add (tCurUnitData.skillList [i] as RDSkill);
			}
			if (tCurUnitData.leaderSkill != null) {
				_tdRDSkillList.Add (tCurUnitData.leaderSkill as RDSkill);
			}
			for (int i = 0; i < rdUnit.skillList.Count; i++) {
				tOrigSkillList.Add (rdUnit.skillList [i] as RDSkill);
			}
			if (rdUnit.leaderSkill != null) {
				tOrigSkillList.Add (rdUnit.leaderSkill as RDSkill);
			}
			
			
			// Template skills sit 90 apart from x -140, so the fourth icon is at 130; each icon
			// gets a 100x100 near-transparent touch area.
			for (int i = 0; i < tOrigSkillList.Count; i++) {
				RDSkill tSkill = tOrigSkillList [i] as RDSkill;
				RgContainer tSkillItem = UtilIcon.SkillCont (tSkillIconMask, tSkill, -140 + i * 90, 15, 2);	
				RgSprite tSpriteTouch = RgCreator.CreateSprite (tSkillItem, Cf.ATLAS_BASE, Cf.BG_WHITE, 0, 0, 6, UIWidget.Pivot.Center);
				tSpriteTouch.SetWH (100, 100);
				tSpriteTouch.SetAlpha (0.01f);
				bool skillGet = false;
				// A skill counts as owned when the unit has the same id at level above 0, and its
				// level is printed on the icon.
				for (int j = 0; j < _tdRDSkillList.Count; j++) {
					if (tSkill.id == _tdRDSkillList [j].id &&
					    _tdRDSkillList [j].lv > 0 ) {
						RgLabel mSkillLevelLabel = RgCreator.CreateText (tSkillItem, Cf.NUM_NUM, string.Empty + _tdRDSkillList [j].lv, 31, -27, 3, 20, UIWidget.Pivot.Right, 0, 4209818623);
						mSkillLevelLabel.SetOutline (Color.black, 1, 1);
						skillGet = true;
						break;
					}
				}
				// A leader-kind skill whose template level is at least 1 also counts as owned.
				if(tSkill.kind==RDSkill.Kind.Leader&&tSkill.lv>=1){
					skillGet=true;
				}
				if (!skillGet) {
					RgLabel mSkillLevelLabelS = RgCreator.CreateText (tSkillItem, string.Empty, 31, -27, 3, 20, UIWidget.Pivot.Right, 0, 4209818623);
					mSkillLevelLabelS.SetOutline (Color.black, 1, 1);
					RgSprite tGrayBgSprite = RgCreator.CreateSprite (tSkillItem, Cf.ATLAS_BASE, "panel_bg_10", 0, 0, 2, UIWidget.Pivot.Center);
					tGrayBgSprite.SetColor (96u);
					RgSprite mJieSuoSprite = RgCreator.CreateSprite (tSkillItem, Cf.ATLAS_BASE, Cf.FLAG_118, 0, 0, 5, UIWidget.Pivot.Center);
					RgLabel mJieSuoLabel= RgCreator.CreateText (tSkillItem, string.Empty, 0, 0, 6, 20, UIWidget.Pivot.Center,0,4209818623);
					mJieSuoLabel.SetColor(Color.white);
				}
				// The first icon gets the highlight and its details are shown right away, so the
				// detail area is never empty after loading.
				if (i == 0) {
					mSelectSkillLight = UtilG.Destory<RgSprite> (mSelectSkillLight);
					mSelectSkillLight = RgCreator.CreateSprite (tSkillItem, Cf.ATLAS_BASE, Cf.EFFECT_3, 0, 0, 5, UIWidget.Pivot.Center);
					SelectSkill (tSkill, tSkillInfoMask,skillGet);
				}
				UIEventListener tSkillItemBgLis = tSpriteTouch.GetEventLis ();
				// tSkill, tSkillItem and skillGet are declared inside the loop, so each click
				// handler keeps its own skill and icon.
				tSkillItemBgLis.onClick = delegate(GameObject _obj) {
					mSelectSkillLight = UtilG.Destory<RgSprite> (mSelectSkillLight);
					mSelectSkillLight = RgCreator.CreateSprite (tSkillItem, Cf.ATLAS_BASE, Cf.EFFECT_3, 0, 0, 5, UIWidget.Pivot.Center);
					SelectSkill (tSkill, tSkillInfoMask,skillGet);
				};
			}
		}
		
		/// <summary>
		/// Rebuilds the detail area for one skill. A locked skill gets an unlock line first and the
		/// text moves down 20. After that come the description, the next-level text, a bottom bar
		/// and the name header.
		/// </summary>
		private void SelectSkill (RDSkill _skill, RgContainer _parent, bool _open)
		{
			mSkillInfo = UtilG.Destory<RgContainer> (mSkillInfo);
			mSkillInfo = RgCreator.CreateContainer (_parent, "mSkillInfo", 0, 0, 0, 0);
			
			
			float tStartYPos = 70;
			if (!_open) {
				RgLabel mSkillLabelOpen = RgCreator.CreateText (mSkillInfo, string.Empty, -183, tStartYPos, 3, 22, UIWidget.Pivot.Left,0,4209818623);
				mSkillLabelOpen.SetColor (4288938239u);
				// Unlock text: 99 uses text 349; a positive value is printed before text 351; 0
				// leaves the line empty.
				if (_skill.openCondition == 99) {
					mSkillLabelOpen.Text = Lang.inst().Get(2, 349);
				} else if (_skill.openCondition > 0) {
					mSkillLabelOpen.Text = _skill.openCondition + Lang.inst().Get(2, 351);
				}
				tStartYPos -= 20;
			}	
			RgLabel mSkillLabel = RgCreator.CreateText (mSkillInfo, string.Empty, -183, tStartYPos, 1, 22, UIWidget.Pivot.TopLeft,0,4209818623);
			mSkillLabel.SpacingY = 5;
			mSkillLabel.SetMaxWidth (366);
			mSkillLabel.Text = _skill.desc;
			
			// The second text starts below the first one's rendered height plus 5, so it follows
			// however many lines the description wraps to.
			RgLabel mSkillNextLevelLabel = RgCreator.CreateText (mSkillInfo, _skill.desc3, -183, tStartYPos - mSkillLabel.Height - 5, 1, 22, UIWidget.Pivot.TopLeft,0,4209818623);
			mSkillNextLevelLabel.SpacingY = 5;
			mSkillNextLevelLabel.SetMaxWidth (366);
			mSkillNextLevelLabel.SetColor (Color.white);
			
			RgSprite tLvSpriteBg = RgCreator.CreateSprite (mSkillInfo, Cf.ATLAS_BASE, "panel_bg_4", 0, -113, 1, UIWidget.Pivot.Center);
			tLvSpriteBg.SetStyle (UIBasicSprite.Type.Sliced);
			tLvSpriteBg.SetWH (377, 28);
			RgLabel mSkillLevelLabelTwo = RgCreator.CreateText (mSkillInfo, string.Empty, 0, -115, 2, 20, UIWidget.Pivot.Center,0,4209818623);
			mSkillLevelLabelTwo.SpacingY = 5;
			mSkillLevelLabelTwo.SetMaxWidth (366);
			mSkillLevelLabelTwo.SetColor (Color.white);
			
			if(_skill.openCondition==99){
				//封顶=3,封印=99,无条件=0
				mSkillLevelLabelTwo.Text=Lang.inst().Get(2, 352);
			}else if(_skill.openCondition==4){
				mSkillLevelLabelTwo.Text=Lang.inst().Get(2, 353);
			}else{
				mSkillLevelLabelTwo=UtilG.Destory<RgLabel>(mSkillLevelLabelTwo);
				string tTempStr = Lang.inst().Get(2, 354);
				mSkillLevelLabelTwo = RgCreator.CreateText (mSkillInfo, tTempStr, -17, -115, 2, 20, UIWidget.Pivot.Right,0,4209818623);
				mSkillLevelLabelTwo.SpacingY = 5;
				mSkillLevelLabelTwo.SetColor (Color.white);
				// One gem icon per point of consumption, 30 apart from x 0, shown at 90% size; a
				// cost of 3 puts gems at 0, 30 and 60.
				for(int i=0;i<_skill.consumption;i++){
					RgSprite tBarSprite = RgCreator.CreateSprite (mSkillInfo, Cf.ATLAS_BASE, "gem_blue_icon", i * 30, -113, 2, UIWidget.Pivot.Center);
					tBarSprite.SetWHScale(0.9f);
				}
				
				//消耗点
				RgContainer tTipCont=null;
				UIEventListener tTipLis=tLvSpriteBg.GetEventLis(false,true);
				// Holding the bar shows a tip naming the consumption value and releasing it
				// removes the tip; any old tip is destroyed first so only one exists.
				tTipLis.onPress=delegate(GameObject _go, bool _pressed) {
					if(_pressed){
						tTipCont=UtilG.Destory<RgContainer>(tTipCont);
						tTipCont=UWinTool.ShowTextInfo(Lang.inst().Get(2, 371, _skill.consumption),mSkillInfo, 0, -18, 10,Lang.inst().Get(2, 370));
					}else{
						tTipCont=UtilG.Destory<RgContainer>(tTipCont);
					}
				};
			}
			RgLabel mSkillNameLabel = RgCreator.CreateText (mSkillInfo, _skill.name, 0, 108, 5, 22, UIWidget.Pivot.Center,0,4209818623);
			RgSprite tLvSprite = RgCreator.CreateSprite (mSkillInfo, Cf.ATLAS_BASE, "panel_bg_9", 0, 108, 2, UIWidget.Pivot.Center);
			tLvSprite.SetStyle (UIBasicSprite.Type.Sliced);
			tLvSprite.SetWH (377, 38);
		}

		/// <summary>
		/// Shows the essence detail while pressed and removes it on release; the parameter is the
		/// essence id as a string, set by GetBTSkillItem.
		/// </summary>
		private void ShowEssInfo (GameObject _go, bool _isPress)
		{
			if (_isPress) {
				string mIndex = (string)RgView.GetListener (_go).parameter;
				//根据Id获取精华的数据，根据精华的id生产小图标   
				RDEssence _tRDEssence = RDEssence.GetById (int.Parse (mIndex));
				if (essContainer != null) {
					UtilG.Destory (essContainer);
				}
				essContainer = RgCreator.CreateContainer (mWinPet, "essContainer", 0, 0, 20, 0);
				UWinTool.ShowEssInfo (_tRDEssence, essContainer, 215 , -14, 30);
			} else {
				if (essContainer != null) {
					UtilG.Destory (essContainer);
				}
			}
		}
		
		//魔灵技能界限突破
		private bool GetBTSkillItem (KeyValuePair<int, int> ele, RgContainer parent, float x, float y, int depth)
		{
			// Draws one awakening material with an "owned/needed" count: ele.Key is the essence id
			// and ele.Value the amount needed. Owned comes from the first matching entry in
			// essList, or 0. It returns whether the owned amount covers the need, and LoadTabBT
			// combines these results into haveEss.
			RgContainer _itemCont=RgCreator.CreateContainer(parent,"mSkillItem",x,y,depth,0);
			RDEssence _tRDEssence = RDEssence.GetById (ele.Key);
			KeyValuePair<string,string> _tEssenceIcon=UWinTool.EssIcon(_tRDEssence);
			RgSprite itemSprite = RgCreator.CreateSprite (_itemCont, _tEssenceIcon.Value, _tEssenceIcon.Key, 0, 0, 2, UIWidget.Pivot.Center);
			itemSprite.SetWH (50, 50);
			itemSprite.SetDragScroll (parent.parent.tf, UIScrollView.Movement.Horizontal, 100, UIScrollView.DragEffect.MomentumAndSpring);
			UIEventListener itemEvent=itemSprite.GetEventLis (false, true);
			itemEvent.parameter=ele.Key+string.Empty;
			itemEvent.onPress=ShowEssInfo;
			RgSprite spriteKuang = RgCreator.CreateSprite (_itemCont, Cf.ATLAS_BASE, Cf.HEAD_FRAME, 0, 0, 3, UIWidget.Pivot.Center);
			spriteKuang.SetWH (60, 60);
			RgLabel itemNum = RgCreator.CreateText (_itemCont, Cf.NUM_NUM, string.Empty, 0, -42.8f, 24, 16, UIWidget.Pivot.Center);
			itemNum.Overflow = UILabel.Overflow.ResizeFreely;
			
			int length = CountList (essList);
			int _tempInt = 0;
			if (length > 0) {
				
				for (int i = 0; i < length; i = i + 1) {
					if (ele.Key == essList [i].id) {
						_tempInt = essList [i].num;
						break;
					}
				}
			}
			// With 3 owned and 5 needed the label reads "3/5" in the shortage color; at 5 or more
			// it uses the other color.
			itemNum.Text = _tempInt + Cf.SLASH + ele.Value;
			if (_tempInt >= ele.Value) {
				itemNum.SetColor (16777215u);
			} else {
				itemNum.SetColor (4086825215u);
			}
			return _tempInt >= ele.Value;
		}
		
		/// <summary>
		/// Sends the awakening request for petList[cardIndex] only when the last LoadTabBT found
		/// every material sufficient; otherwise it shows an alert.
		/// </summary>
		private void ShowSuperSkill (GameObject _go)
		{
			RDUnit _tRDUnit = petList [cardIndex];
			if (haveEss) {
				RgNetwork.SendHttp (mRt, Cf.SERVER_KEY_ACTION, Cf.SERVER_ACTION_KEY_D3 + Cf.SERVER_PARAM_NEW_A + _tRDUnit.id);
			
			} else {
				UWinTool.ShowSubmitAlert(mWinPet,Lang.inst().Get(2, 355),10);
			}
		}

		/// <summary>
		/// Handles the awakening result. On success it takes the spent materials out of the local
		/// essence list and closes this window. It then opens the result window with the unit
		/// before and after awakening. Any other result shows an alert.
		/// </summary>
		public void DataFinish (string rs)
		{
			UtilG.Log ("rs:" + rs);
			if (Cf.DATA_CODE_SUCCESS.Equals (rs)) {
				RDUnit _tRDUnit = null;
				if (CountList (petList) > cardIndex) {
					_tRDUnit = petList [cardIndex] as RDUnit;
				}
				//更改精华列表里面的数量
                            
				if (_tRDUnit.wakeNeed != null) {
					UtilG.Log ("rdunit.wakeNeed.Count:" + _tRDUnit.wakeNeed.Count);
					foreach (KeyValuePair<int, int> ele in _tRDUnit.wakeNeed) {
						if (Dt.inst.dEssenceTest != null && Dt.inst.dEssenceTest.essenceList != null) {
							List<RDEssence> mTempEssenceList = Dt.inst.dEssenceTest.essenceList;
							for (int i = 0; i < mTempEssenceList.Count; i++) {
								RDEssence rsess = mTempEssenceList [i] as RDEssence;

								if (rsess.id == ele.Key) {
									UtilG.Log("rsess.id:" + rsess.id);
									UtilG.Log("rsess.num:" + rsess.num);
									UtilG.Log("ele.Value:" + ele.Value);
									// Each matching essence loses the needed amount, clamped at 0:
									// 7 owned and 5 needed leaves 2, while 3 owned and 5 needed
									// leaves 0.
									int tNumTemp = rsess.num - ele.Value;
									if (tNumTemp >= 0) {
										rsess.num = tNumTemp;
									} else {
										rsess.num = 0;
									}
									UtilG.Log("rsess:" + rsess.num);
								}
							
							}
							
						}
					}
				}

				mRt.RemoveWinPet ();
				mRt.UpdateWinWakeResult ();
				RDUnit _tResultRDUnit = null;
				// The "after" unit is the first unit in petList with the awakened kindId; if none
				// is found, the wakeResultData template is used.
				for (int i = 0; i < petList.Count; i++) {
					if (_tRDUnit.wakeResultData.kindId == petList [i].kindId) {
						_tResultRDUnit = petList [i] as RDUnit;
						break;
					}
				}
				if (_tResultRDUnit == null) {
					_tResultRDUnit = _tRDUnit.wakeResultData as RDUnit;
					UtilG.Log ("1resultunit:" + _tResultRDUnit.kindId);
				} else {
					UtilG.Log ("2resultunit:" + _tResultRDUnit.kindId);
				}
				mRt.uWinWakeResult.UpdateCont (_tRDUnit, _tResultRDUnit);
			} else {
				UWinTool.ShowSubmitAlert(mWinPet,Lang.inst().Get(2, 356),10);
			}
		}
		
		void ShowSkillInfo (GameObject _go, bool _isPress)
		{
			// The parameter is a slash-separated string and details appear only when it has
			// exactly 5 parts. The "10/0/42/name/desc" strings from LoadTabBT qualify only when
			// the name and description contain no slash.
			string[] _tSkillInfo = ((string)RgView.GetListener (_go).parameter).Split(Cf.SLASH  [0]);
						
			if (_isPress) {		
				if (_tSkillInfo.Length == 5) {
					if (skillInfoContainer != null) {
						skillInfoContainer = UtilG.Destory (skillInfoContainer);
					}
					skillInfoContainer = RgCreator.CreateContainer (mWinPet, "skillInfoContainer", -60, 0, 1, -1000);
					UWinTool.ShowSkillDesc ((string)RgView.GetListener (_go).parameter, skillInfoContainer);
				}
			} else {
				if (skillInfoContainer != null) {
					skillInfoContainer = UtilG.Destory (skillInfoContainer);
				}
			}
		}
		
		/// <summary>
		/// Draws the before-and-after pair for the awakening tab: unit on the left at x 90,
		/// resultUnit on the right at x 248, with an arrow between them and two fixed text lines
		/// below. Both star rows use resultUnit when _isWake is true and unit otherwise.
		/// </summary>
		private void CreateUnitItem (RDUnit unit, RDUnit resultUnit, bool _isWake)
		{
			RDUnit _tRDUnit = null;
			if (_isWake) {
				_tRDUnit = resultUnit;
			} else {
				_tRDUnit = unit;
			}
			RgContainer tItemHUnitCont1=RgCreator.CreateContainer(btContainer, "mItem", 90, 167, 2, 0);
			RgSprite tBgSprite1=RgCreator.CreateSprite (tItemHUnitCont1, Cf.ATLAS_BASE, Cf.HEAD_BG, 0, 0, 0, UIWidget.Pivot.Center);
			tBgSprite1.SetWH(93,93);
			KeyValuePair<string, string> tIconInfo = UtilItem.GetUnitIconInfo (unit);
			RgSprite itemIconSprite = RgCreator.CreateSprite (tItemHUnitCont1, tIconInfo.Value, tIconInfo.Key, 0, 0, 1, UIWidget.Pivot.Center);
			itemIconSprite.SetWH (79, 79);
			string tIconStr = Cf.HEAD_FRAME;
			if (unit.kindFunc == Cf.AtkOrDef.Material) {
				tIconStr = Cf.FRAME_WHITE;
			}
			RgSprite itemSprite = RgCreator.CreateSprite (tItemHUnitCont1, Cf.ATLAS_BASE, tIconStr, 0, 0, 2, UIWidget.Pivot.Center);
			if (unit.kindFunc == Cf.AtkOrDef.Material) {
				itemSprite.SetColor (2111189759u);
			}
			RgContainer tItemUnitStarCont=UWinTool.GetUnitStar (_tRDUnit, tItemHUnitCont1, -27, 29, 4, 1, 22,false);

			RgLabel itemLevelLabel = RgCreator.CreateText (tItemHUnitCont1, string.Empty, 32, -22, 24, 25, UIWidget.Pivot.Right);
			itemLevelLabel.Overflow = UILabel.Overflow.ResizeFreely;
			itemLevelLabel.SetOutline (255, 1, 1);
			
			RgSprite tArrowSprite = RgCreator.CreateSprite (btContainer, Cf.ATLAS_BASE, Cf.FLAG_22, 169, 167, 2, UIWidget.Pivot.Center);
			//item 1
			RgContainer tItemHUnitCont2=RgCreator.CreateContainer(btContainer, "mItem1", 248, 167, 2, 0);
			RgSprite tBgSprite2=RgCreator.CreateSprite (tItemHUnitCont2, Cf.ATLAS_BASE, Cf.HEAD_BG, 0, 0, 0, UIWidget.Pivot.Center);
			tBgSprite2.SetWH(93,93);
			KeyValuePair<string, string> tIconInfo2 = UtilItem.GetUnitIconInfo (resultUnit);
			RgSprite itemIconSprite2 = RgCreator.CreateSprite (tItemHUnitCont2, tIconInfo2.Value, tIconInfo2.Key, 0, 0, 1, UIWidget.Pivot.Center);
			itemIconSprite2.SetWH (79, 79);
			string tIconStr2 = Cf.HEAD_FRAME;
			// Both frames take their material color from unit, the left-hand one.
			if (unit.kindFunc == Cf.AtkOrDef.Material) {
				tIconStr2 = Cf.FRAME_WHITE;
			}
			RgSprite item1Sprite = RgCreator.CreateSprite (tItemHUnitCont2, Cf.ATLAS_BASE, tIconStr2, 0, 0, 2, UIWidget.Pivot.Center);
			if (unit.kindFunc == Cf.AtkOrDef.Material) {
				item1Sprite.SetColor (2111189759u);
			}
			RgContainer tItemUnitStarCont2=UWinTool.GetUnitStar (_tRDUnit, tItemHUnitCont2, -27, 29, 4, 2, 22,false);
			RgLabel item1LevelLabel = RgCreator.CreateText (tItemHUnitCont2, string.Empty, 32, -22, 24, 25, UIWidget.Pivot.Right);
			item1LevelLabel.Overflow = UILabel.Overflow.ResizeFreely;
			item1LevelLabel.SetOutline (255, 1, 1);
			
			
			//item alert 属性提升
			RgSprite tIconSprite3 = RgCreator.CreateSprite (btContainer, Cf.ATLAS_BASE, "flag_30", 56, -20, 3, UIWidget.Pivot.Center);
			RgSprite tIconSprite4 = RgCreator.CreateSprite (btContainer, Cf.ATLAS_BASE, "flag_30", 56, -20 - 43, 3, UIWidget.Pivot.Center);
			RgLabel tTextLabel3 = RgCreator.CreateText (btContainer, string.Empty, 74, -20, 24, 21, UIWidget.Pivot.Left);
			tTextLabel3.SetMaxWidth (320);
			tTextLabel3.Text = Lang.inst().Get(2, 357);
			RgLabel tTextLabel4 = RgCreator.CreateText (btContainer, string.Empty, 74, -20 - 43, 24, 21, UIWidget.Pivot.Left);
			tTextLabel4.SetMaxWidth (320);
			tTextLabel4.Text = Lang.inst().Get(2, 358);
			
		}
		
		//觉醒
		
		private void LoadTabBT ()
		{
			// Rebuilds the awakening tab in one of three layouts: a unit that can awaken, a unit
			// that came from awakening, or a unit with neither. During the Pet_three tutorial it
			// first switches the guide to that step's sub-step 1.
			if (btContainer != null) {
				UtilG.Destory (btContainer);
			}
			btContainer = RgCreator.CreateContainer (mWinPet, "btContainer", 0, 0, 23, 0);
			if (Cf.IS_GUIDE && Cf.IsHaveGuide (Cf.GuideStep.Step_Pet_three) && Cf.GUIDE_STEP != Cf.GuideStep.Step_Pet_three) {
				Cf.GUIDE_STEP = Cf.GuideStep.Step_Pet_three;
				Cf.GUIDE_STEP_IDX = 1;
				UI.instance.uMain.UpdateGuide ();
			}
			RDUnit tCurUnitData = null;
			if (CountList (petList) > cardIndex) {
				tCurUnitData = petList [cardIndex] as RDUnit;
			}
			if (tCurUnitData == null) {
				return;
			}
			if(tCurUnitData.wakeable&&(tCurUnitData.wakeResultData!=null)){
				CreateUnitItem (tCurUnitData, tCurUnitData.wakeResultData, false);
				//创建觉醒技能提升

				if (tCurUnitData.wakeResultData.skillList.Count > tCurUnitData.skillList.Count) {
					RDSkill _tSkill = null;
					// Finds the first skill in the awakened form whose id is not among the current
					// skills; this runs only when the awakened form has more skills. A matched id
					// is set to 0, so a skill with id 0 or below is never picked.
					for (int i = 0; i < tCurUnitData.wakeResultData.skillList.Count; i++) {
						int id = tCurUnitData.wakeResultData.skillList [i].id;
						for (int j = 0; j < tCurUnitData.skillList.Count; j++) {
							if (id == tCurUnitData.skillList [j].id) {
								id = 0;
								break;
							}
						}
						if (id > 0) {
							_tSkill = tCurUnitData.wakeResultData.skillList [i] as RDSkill;
							break;
						}
					}
					if (_tSkill != null) {
						//图标
						RgSprite tIconSprite = RgCreator.CreateSprite (btContainer, Cf.ATLAS_BASE, "flag_30", 56, 43, 3, UIWidget.Pivot.Center);
						RgLabel tTextLabel = RgCreator.CreateText (btContainer, string.Empty, 136, 43, 24, 21, UIWidget.Pivot.Left);
						tTextLabel.SetMaxWidth (258);
						tTextLabel.Text = Lang.inst().Get(2, 359);
						RgContainer tSkillCont = RgCreator.CreateContainer (btContainer, "mSkillItem", 100, 43, 2, 0);
						
						RgContainer tSkillGraveryCont = UtilIcon.SkillFightCont2 (_tSkill, tSkillCont, 0, 0, 3, ShowSkillInfo, 10 + "/" + 0 + "/" + 42 + "/" + _tSkill.name + "/" + _tSkill.desc, true);
						tSkillGraveryCont.SetScale (0.8f);
						
					}
					
				} else {
					RgSprite tIconSprite = RgCreator.CreateSprite (btContainer, Cf.ATLAS_BASE, "flag_30", 56, 43, 3, UIWidget.Pivot.Center);
					RgLabel tTextLabel = RgCreator.CreateText (btContainer, string.Empty, 74, 43, 24, 21, UIWidget.Pivot.Left);
					tTextLabel.SetMaxWidth (258);
					tTextLabel.Text = Lang.inst().Get(2, 361);
				}
				if (!EHomeScene.friendHome) {
					RgSprite mAlertBg = RgCreator.CreateSprite (btContainer, Cf.ATLAS_BASE, "panel_bg_9", 185, -135, 2, UIWidget.Pivot.Center);
					mAlertBg.SetStyle (UIBasicSprite.Type.Sliced);
					mAlertBg.SetWH (294, 90);
					RgSprite mAlertBgSprite = RgCreator.CreateSprite (btContainer, Cf.ATLAS_BASE, Cf.BG_74, 385, -135, 2, UIWidget.Pivot.Center);
					mAlertBgSprite.SetWH (85, 85);
					RgSprite _tSkillBtnPress = RgCreator.CreateSprite (btContainer, Cf.ATLAS_BASE, Cf.BTN_12, 385, -135, 3, UIWidget.Pivot.Center);
					_tSkillBtnPress.SetWH (85, 85);
					_tSkillBtnPress.active = false;
					UIEventListener mAlertBgBtnLis = mAlertBgSprite.GetEventLis (false, true);
					mAlertBgBtnLis.onClick = ShowSuperSkill;
					mAlertBgBtnLis.onPress = delegate(GameObject _obj, bool _press) {
						if (_press) {
							_tSkillBtnPress.active = true;
						} else {
							_tSkillBtnPress.active = false;
						}
					};
					RgSprite mAlertBgSprite1 = RgCreator.CreateSprite (btContainer, Cf.ATLAS_TEXT, Cf.TEXT_juexing, 385, -135, 4, UIWidget.Pivot.Center);
					
					//创建觉醒材料列表
					
					
					RgContainer tSkillListContainer = RgCreator.CreateContainer (btContainer, "skillListContainer", 0, 0, 3, 0);
					
					
					RgContainer tSkillIconMask = UtilUI.CreateMask (tSkillListContainer, new Vector3 (185, -135, 0), new Vector4 (0, 0, 256, 85), 2, 0);
					
					
					//图标
					float _ax = -96;
					// Material icons sit 65 apart from x -96 (-96, -31, 34 …) inside the 256-wide
					// mask. haveEss starts true and any shortage sets it false.
					float _ay = 65;
					haveEss = true;
					if (tCurUnitData.wakeNeed != null) {
						UtilG.Log ("rdunit.wakeNeed.Count:" + tCurUnitData.wakeNeed.Count);
						int v = 0;
						foreach (KeyValuePair<int, int> ele in tCurUnitData.wakeNeed) {
							bool rbool = GetBTSkillItem (ele, tSkillIconMask, _ax + _ay * v, 10, 1);
							if (!rbool) {
								haveEss = false;
							}
							v++;
						}
					}	
				}
			}else if(tCurUnitData.wakeFromData!=null){
				//被觉醒之前
				CreateUnitItem (tCurUnitData.wakeFromData, tCurUnitData, true);
				//创建觉醒技能提升
				
				if (tCurUnitData.skillList.Count > tCurUnitData.wakeFromData.skillList.Count) {
					RDSkill _tSkill = null;
					// Same new-skill search in reverse: the first current skill missing from the
					// pre-awakening form.
					for (int i = 0; i < tCurUnitData.skillList.Count; i++) {
						int id = tCurUnitData.skillList [i].id;
						for (int j = 0; j < tCurUnitData.wakeFromData.skillList.Count; j++) {
							if (id == tCurUnitData.wakeFromData.skillList [j].id) {
								id = 0;
								break;
							}
						}
						if (id > 0) {
							_tSkill = tCurUnitData.skillList [i] as RDSkill;
							break;
						}
					}
					if (_tSkill != null) {
						//图标
						RgSprite tIconSprite = RgCreator.CreateSprite (btContainer, Cf.ATLAS_BASE, "flag_30", 56, 43, 3, UIWidget.Pivot.Center);
						RgLabel tTextLabel = RgCreator.CreateText (btContainer, string.Empty, 136, 43, 24, 21, UIWidget.Pivot.Left);
						tTextLabel.SetMaxWidth (258);
						tTextLabel.Text = Lang.inst().Get(2, 359);
						RgContainer tSkillCont = RgCreator.CreateContainer (btContainer, "mSkillItem", 100, 43, 2, 0);
						
						RgContainer tSkillGraveryCont = UtilIcon.SkillFightCont2 (_tSkill, tSkillCont, 0, 0, 3, ShowSkillInfo, 10 + "/" + 0 + "/" + 42 + "/" + _tSkill.name + "/" + _tSkill.desc, true);
						tSkillGraveryCont.SetScale (0.8f);
						
					}
					
				} else {
					RgSprite tIconSprite = RgCreator.CreateSprite (btContainer, Cf.ATLAS_BASE, "flag_30", 56, 43, 3, UIWidget.Pivot.Center);
					RgLabel tTextLabel = RgCreator.CreateText (btContainer, string.Empty, 74, 43, 24, 21, UIWidget.Pivot.Left);
					tTextLabel.SetMaxWidth (258);
					tTextLabel.Text = Lang.inst().Get(2, 361);
				}
				//创建描述
				RgLabel _tTexLabel = RgCreator.CreateText (btContainer, string.Empty, 220, -132, 24, 30, UIWidget.Pivot.Center);
				_tTexLabel.SetMaxWidth (258);
				_tTexLabel.SetColor (4293067007u);
				_tTexLabel.SetShadow (Color.black, 1, 1);
				_tTexLabel.Text = Lang.inst().Get(2, 362);
			}
			else {
				RgContainer tItemHUnitCont1=RgCreator.CreateContainer(btContainer, "mItem", 220, 150, 2, 0);
				RgSprite tBgSprite1=RgCreator.CreateSprite (tItemHUnitCont1, Cf.ATLAS_BASE, Cf.HEAD_BG, 0, 0, 0, UIWidget.Pivot.Center);
				tBgSprite1.SetWH(93,93);
				KeyValuePair<string, string> tIconInfo = UtilItem.GetUnitIconInfo (tCurUnitData);
				RgSprite itemIconSprite = RgCreator.CreateSprite (tItemHUnitCont1, tIconInfo.Value, tIconInfo.Key, 0, 0, 1, UIWidget.Pivot.Center);
				itemIconSprite.SetWH (79, 79);
				string tIconStr = Cf.HEAD_FRAME;
				if (tCurUnitData.kindFunc == Cf.AtkOrDef.Material) {
					tIconStr = Cf.FRAME_WHITE;
				}
				RgSprite itemSprite = RgCreator.CreateSprite (tItemHUnitCont1, Cf.ATLAS_BASE, tIconStr, 0, 0, 2, UIWidget.Pivot.Center);
				if (tCurUnitData.kindFunc == Cf.AtkOrDef.Material) {
					itemSprite.SetColor (2111189759u);
				}
				RgContainer tItemUnitStarCont=UWinTool.GetUnitStar (tCurUnitData, tItemHUnitCont1, -27, 29, 4, 0, 22,false );
				RgLabel itemLevelLabel = RgCreator.CreateText (tItemHUnitCont1, string.Empty, 32, -22, 24, 25, UIWidget.Pivot.Right);
				itemLevelLabel.Overflow = UILabel.Overflow.ResizeFreely;
				itemLevelLabel.SetOutline (255, 1, 1);
				RgLabel _tTexLabel = RgCreator.CreateText (btContainer, string.Empty, 220, 20, 24, 30, UIWidget.Pivot.Center);
				_tTexLabel.SetMaxWidth (258);
				_tTexLabel.Text = Lang.inst().Get(2, 363);
			}
		}

		
		private void LoadTabXQ ()
		{
		}
		//魔灵 展示一排 多排 切换按钮
		private void LoadShowPetBtn () {
			// Builds the toggle between one-row and grid layouts. The container is created once
			// and reused, the lit sprite shows the current PetShowStyle, and the matching layout
			// is applied right away.
			if (mShowPetBtn == null) {
				mShowPetBtn = RgCreator.CreateContainer (mWinPet, "mShowPetBtn", -424, 286.5f,0,0);
			}
			isPlayWin=true;
			RgSprite tFirstHiahtSprite=RgCreator.CreateSprite(mShowPetBtn,Cf.ATLAS_BASE,Cf.PANEL_BTN_3,0,0,2,UIWidget.Pivot.Center);
			RgSprite tFirstLightSprite=RgCreator.CreateSprite(mShowPetBtn,Cf.ATLAS_BASE,Cf.PANEL_BTN_4,1,0,3,UIWidget.Pivot.Center);
			RgSprite tSecondHiahtSprite=RgCreator.CreateSprite(mShowPetBtn,Cf.ATLAS_BASE,Cf.PANEL_BTN_5,1+57,0,2,UIWidget.Pivot.Center);
			RgSprite tSecondLightSprite=RgCreator.CreateSprite(mShowPetBtn,Cf.ATLAS_BASE,Cf.PANEL_BTN_2,1+57,0,3,UIWidget.Pivot.Center);
			if(PetShowStyle==0){
				tFirstLightSprite.active=true;
				tSecondLightSprite.active=false;
				OneOrMoreLineShow();
			}else{
				tFirstLightSprite.active=false;
				tSecondLightSprite.active=true;
				OneOrMoreLineShow(false);
			}
			UIEventListener tLightCont1Lis=tFirstHiahtSprite.GetEventLis();
			// Switching to one row resets the scroll memory, rebuilds the list in row form,
			// removes the grid panel and brings the model card back.
			tLightCont1Lis.onClick=delegate(GameObject _obj) {
				if(PetShowStyle==1){
					rememberPos=false;
					PetShowStyle=0;
					tFirstLightSprite.active=true;
					tSecondLightSprite.active=false;
					LoadCardList();
					OneOrMoreLineShow();
					LoadCard();
				}
			};
			UIEventListener tLightCont2Lis=tSecondHiahtSprite.GetEventLis();
			// Switching to the grid builds the grid panel and sort checkboxes, then re-sorts and
			// rebuilds the list with the stored sort mode. During the Pet_six tutorial at sub-step
			// 1 it advances to sub-step 2.
			tLightCont2Lis.onClick=delegate(GameObject _obj) {
				if(PetShowStyle==0){
					rememberPos=false;
					PetShowStyle=1;
					tFirstLightSprite.active=false;
					tSecondLightSprite.active=true;
					OneOrMoreLineShow(false);
					CurPetSort(UWinTool.sortStyle);
					//引导
					if(Cf.IsHaveGuide(Cf.GuideStep.Step_Pet_six)&&Cf.GUIDE_STEP == Cf.GuideStep.Step_Pet_six && Cf.GUIDE_STEP_IDX == 1){
						GuideManager.RemoveGuideCont ();
						Cf.GUIDE_STEP_IDX = 2;
						UI.instance.uMain.UpdateGuide ();
					}
				}
			};
		}
		//魔灵 展示一排 多排
		private void OneOrMoreLineShow(bool one=true){
			// With one=true it only removes the grid panel. Otherwise it removes the model card
			// and builds the grid background plus four sort checkboxes. sortContDic is cleared
			// first so it points at the new checkbox containers.
			if (one) {
				mMoreLineCont = UtilG.Destory<RgContainer> (mMoreLineCont);
			} else {
				sortContDic.Clear();
				cardContainer = UtilG.Destory<RgContainer> (cardContainer);
				mMoreLineCont = UtilG.Destory<RgContainer> (mMoreLineCont);
				mMoreLineCont=RgCreator.CreateContainer(mWinPet,"mMoreLineCont",0, 0,0,0);
				RgTexture tMoreLineBg=RgCreator.CreateTexture(mMoreLineCont,"internalNGUI/Textures/tree_bg_1","tree_bg_1",-212, 25,6,UIWidget.Pivot.Center);
				tMoreLineBg.SetStyle (UIBasicSprite.Type.Sliced, new Vector4 (53, 35, 53, 125));
				tMoreLineBg.SetWH(457,431+10);
				
				for(int i=0;i<4;i++){
					// Checkboxes are 190 apart starting at x -408: -408, -218, -28 and 162, for
					// strength, evolve, element and recent-use sorting.
					RgContainer tSelectSortCont=RgCreator.CreateContainer(mMoreLineCont,"tSelectSortCont",(-440+32)+i*190, -257.3f,0,0);	
					RgSprite tBgHook= RgCreator.CreateSprite (tSelectSortCont, Cf.ATLAS_BASE, Cf.FLAG_53,0,0, 3, UIWidget.Pivot.Center);
					RgLabel tBgLabel=RgCreator.CreateText(tSelectSortCont,string.Empty,25,0,4,25,UIWidget.Pivot.Left);
					Cf.UnitSort tSortStyle=Cf.UnitSort.ElementSort;
					switch(i){
						case 0:
							tBgLabel.Text=Lang.inst().Get(2, 364);
							tSortStyle=Cf.UnitSort.StrengthSort;
							break;
						case 1:
							tBgLabel.Text=Lang.inst().Get(2, 365);
							tSortStyle=Cf.UnitSort.EvolveSort;
							break;
						case 2:
							tBgLabel.Text=Lang.inst().Get(2, 366);
							tSortStyle=Cf.UnitSort.ElementSort;
							break;
						case 3:
							tBgLabel.Text=Lang.inst().Get(2, 367);
							tSortStyle=Cf.UnitSort.RecentUseSort;
							break;
					default:
						break;
					}	
					if(!sortContDic.ContainsKey(tSortStyle)){
						sortContDic.Add(tSortStyle,tSelectSortCont);
					}
					UIEventListener tBgHookLis=tBgHook.GetEventLis();
					tBgHookLis.parameter=tSortStyle;
					tBgHookLis.onClick=ChangeSort;
				}
			}
		}
		/// <summary>
		/// The sort mode is the checkbox listener parameter set by OneOrMoreLineShow.
		/// </summary>
		private void ChangeSort(GameObject _obj){
			Cf.UnitSort tCurCardSortStyle=(Cf.UnitSort)RgView.GetListener(_obj).parameter;
			CurPetSort(tCurCardSortStyle);
		}
		/// <summary>
		/// Moves the check mark to the chosen sort and stores the mode in the static
		/// UWinTool.sortStyle, which the UWinTool.SortUnit calls in LoadData can use. Reloading the
		/// data and rebuilding the list then shows the new order.
		/// </summary>
		private void CurPetSort(Cf.UnitSort _sort){
			mHook=UtilG.Destory<RgSprite>(mHook);
			mHook = RgCreator.CreateSprite (sortContDic[_sort], Cf.ATLAS_BASE, "hook_1", 3.5f, 10, 5, UIWidget.Pivot.Center);
			UWinTool.sortStyle=_sort;
			LoadData ();
			LoadCardList();
		}

		/*
		*  reload data
		*/
		public void LoadData(){
			// Reloads petList (friend's units during a visit, otherwise the player's own) and the
			// essence list. It keeps cardIndex only when it is nonzero and still in range, applies
			// the tutorial swap, and picks the selected id from cardIndex while no scroll memory
			// exists.
			if (Dt.inst != null) {
				if(EHomeScene.friendHome){
					if(Dt.inst.dFriendHome!=null){
						petList=UWinTool.SortUnit(Dt.inst.dFriendHome.ts);
					}
				}else if (Dt.inst.dPetTest != null) {
					petList=UWinTool.SortUnit(Dt.inst.dPetTest.unitList);
				}
				if (Dt.inst.dEssenceTest != null) {
					essList = Dt.inst.dEssenceTest.essenceList;
				}
			}
			// A cardIndex of 0, or one past the end of a shorter list, is reset to 0: with 4
			// units, an index of 6 becomes 0.
			if (cardIndex != 0 && CountList (petList) > cardIndex) {
				
			} else {
				cardIndex = 0;
			}
			//引导时自己的桂牌放在第一位
			if (Cf.IsHaveGuide (Cf.GuideStep.Step_five)) {
				
				int tci = petList.Count;
				RDUnit rdTemp = new RDUnit ();
				for (int t = 0; t < tci; t++) {
					if (petList [t].kindId == 500049) {
						rdTemp = petList [t];
						petList [t] = petList [0];
						petList [0] = rdTemp;
					}
				}
			}
			
			// Once rememberPos is true the earlier selectUnitID is kept, and LoadCardList later
			// finds cardIndex from it.
			if(!rememberPos&&CountList(petList)>0){
				selectUnitID=petList[cardIndex].id;
			}
		}
		
		/// <summary>
		/// Full rebuild. The order matters: tutorial setup and data come first because every later
		/// part reads petList. A friend visit gets the model card directly, while own units get the
		/// layout toggle and, in grid mode, a sort pass. Title, footer and list follow, then the
		/// middle region for the selected unit.
		/// </summary>
		private void ReloadData(){
			InitGuide();
			LoadData ();
			LoadBG ();
			if(EHomeScene.friendHome){
				LoadCard();
			}else{
				LoadShowPetBtn();
				if(PetShowStyle!=0){
					CurPetSort(UWinTool.sortStyle);
				}
			}
			LoadTitle ();
			LoadFoot ();
			
			LoadCardList ();
			int length = CountList (petList);
			// Looks for the selected id in the rebuilt list; if it is not found, the middle region
			// is not rebuilt here.
			for (int i = 0; i < length; i = i + 1) {
				if (petList [i].id == selectUnitID) {
					UtilG.Log("selectUnitID=" + selectUnitID + ",index=" + i);
					ShowMiddleRegion(i+"");
					break;
				}
			}
		}

		private void InitGuide () {
			if (Cf.IS_GUIDE){
				// taskguide holds two comma-separated numbers. The later step twelve_one is
				// allowed when the first is above 1, or equal to 1 with the second at least 2:
				// "1,2" and "2,0" qualify, "1,1" does not.
				string[] tidAndIndex = Dt.inst.dCub.taskguide.Split (',');
				int mi = UtilG.Int (tidAndIndex [0]);
				int mj = UtilG.Int (tidAndIndex [1]);
				bool m = false;
				if (mi > 1) {
					m = true;
				} else if (mi == 1 && mj >= 2) {
					m = true;
				}
				// While step sixteen or eight_two is active, guideHave blocks twelve_one and
				// fourteen from taking over the tutorial.
				bool guideHave = true;
				if(Cf.IsHaveGuide(Cf.GuideStep.Step_sixteen)&& Cf.GUIDE_STEP == Cf.GuideStep.Step_sixteen){
					guideHave=false;
				}
				if(Cf.IsHaveGuide(Cf.GuideStep.Step_eight_two)&& Cf.GUIDE_STEP == Cf.GuideStep.Step_eight_two){
					guideHave=false;
				}
				// Only the first matching branch runs, so earlier steps take precedence; step
				// fourteen additionally needs Dt.inst.dCub.l of at least 3.
				if (Cf.IsHaveGuide (Cf.GuideStep.Step_five_one) && Cf.GUIDE_STEP == Cf.GuideStep.Step_five_one ) {
					if (Cf.GUIDE_STEP_IDX == 2) {
						GuideManager.DoCompulsionGuide (this, UI.instance.uMain);
					}
				} else if (Cf.IsHaveGuide (Cf.GuideStep.Step_six_one) && Cf.GUIDE_STEP == Cf.GuideStep.Step_six_one && Cf.GUIDE_STEP_IDX == 1) {
					GuideManager.DoCompulsionGuide (UI.instance.uMain.uWinPet, UI.instance.uMain);
				} else if (Cf.IsHaveGuide (Cf.GuideStep.Step_five) && Cf.GUIDE_STEP == Cf.GuideStep.Step_five && Cf.GUIDE_STEP_IDX == 1) {
					GuideManager.DoCompulsionGuide (UI.instance.uMain.uWinPet, UI.instance.uMain);
				} else if (Cf.IsHaveGuide (Cf.GuideStep.Step_nine) && Cf.GUIDE_STEP == Cf.GuideStep.Step_nine && Cf.GUIDE_STEP_IDX == 1) {
					GuideManager.DoCompulsionGuide (UI.instance.uMain.uWinPet, UI.instance.uMain);
				} else if (Cf.IsHaveGuide (Cf.GuideStep.Step_twelve_one) && m && guideHave) {
					Cf.GUIDE_STEP = Cf.GuideStep.Step_twelve_one;
					Cf.GUIDE_STEP_IDX = 2;
					UI.instance.uMain.UpdateGuide ();
				} else if (Cf.IsHaveGuide (Cf.GuideStep.Step_fourteen) && Dt.inst.dCub.l >= 3 && guideHave) {
					Cf.GUIDE_STEP = Cf.GuideStep.Step_fourteen;
					Cf.GUIDE_STEP_IDX = 1;
					GuideManager.DoCompulsionGuide (UI.instance.uMain.uWinPet, UI.instance.uMain);
				}
			}
		}
		/// <summary>
		/// Shows a rune explanation popup at z -1000 on its own panel with depth and sortingOrder
		/// 9. A timer cycles through six rune positions each second, and the close button runs
		/// _delegate, when given, before destroying the popup.
		/// </summary>
		public void RuneInfo(MDele.MCallback _delegate=null){
			mRuneInfo=UtilG.Destory<RgContainer>(mRuneInfo);
			mRuneInfo=RgCreator.CreateContainer(mWinPet,"mRuneInfo",0,0,1,-1000);
			UtilUI.CreateCoverLayer(mRuneInfo,1);
			mRuneInfo.SetPanel (false).depth = 9;
			mRuneInfo.SetPanel (false).sortingOrder = 9;
			RgSprite tRuneBg=RgCreator.CreateSprite(mRuneInfo,Cf.ATLAS_BASE,Cf.PANEL_BG_7,0,0,0,UIWidget.Pivot.Center);
			tRuneBg.SetStyle(UIBasicSprite.Type.Sliced);
			tRuneBg.SetWH(470+80,350+60);
			RgSprite mhdzBg=RgCreator.CreateSprite(mRuneInfo,Cf.ATLAS_BASE,Cf.FLAG_2,0,130,1,UIWidget.Pivot.Center);
			mhdzBg.SetStyle(UIBasicSprite.Type.Sliced);
			mhdzBg.SetWH(470+14+14,6);
			RgLabel tTaskLabel=RgCreator.CreateText(mRuneInfo,Lang.inst().Get(2, 368), -240,152,1,22,UIWidget.Pivot.Left);
			#region 关闭按钮
			RgSprite tCloseSprite = RgCreator.CreateSprite(mRuneInfo,Cf.ATLAS_BASE,Cf.BG_3,0,-155,2,UIWidget.Pivot.Center);
			RgSprite tBtnPress = RgCreator.CreateSprite (mRuneInfo, Cf.ATLAS_BASE, Cf.BTN_3, 0, -155, 3, UIWidget.Pivot.Center);
			tBtnPress.active = false;
			RgSprite tCloseStr = RgCreator.CreateSprite(mRuneInfo,Cf.ATLAS_TEXT,Cf.TEXT_guanbi,0,-155,4,UIWidget.Pivot.Center);
			UIEventListener tCloseBtnLis=tCloseSprite.GetEventLis();
			tCloseBtnLis.onClick=delegate(GameObject _obj) {
				if(_delegate!=null){
					_delegate();
				}
				mRuneInfo=UtilG.Destory<RgContainer>(mRuneInfo);
			};
			tCloseBtnLis.onPress = delegate(GameObject _obj, bool _press) {
				
				tBtnPress.active = _press;
			};
			#endregion
			
			RgTexture tRuneTex=RgCreator.CreateTexture(mRuneInfo,"internalNGUI/Textures/BaseBig/fuwen_bg","fuwen_bg",110+30,0,1,UIWidget.Pivot.Center);
			List<RgLabel> tLabelList=new List<RgLabel>();
			string tBlockName=RDMap.GetBlockById(1).name;
			// Six lines read "n.<block name>>n" plus text 369 for n from 1 to 6, spaced 40 apart
			// from y 95; the name comes from RDMap block 1.
			for(int i=0;i<6;i++){
				RgLabel tRuneText=RgCreator.CreateText(mRuneInfo,(1+i)+"."+tBlockName+">"+(1+i)+Lang.inst().Get(2, 369),-240,95-i*40,1,22,UIWidget.Pivot.Left);
				tRuneText.SetColor(Color.white);
				tLabelList.Add(tRuneText);
			}
			// Index i of the three arrays describes rune slot i: its position, the light sprite's
			// offset from it and the light's rotation.
			Vector2[] tRunePosArray=new Vector2[]{new Vector2(140,70),new Vector2(205,36),new Vector2(200,-34),new Vector2(144,-71),new Vector2(73,-41),new Vector2(72,34)};
			Vector2[] tRuneLightPosArray=new Vector2[]{new Vector2(6,0),new Vector2(0,-6),new Vector2(-6,-4),new Vector2(-10,0),new Vector2(0,10),new Vector2(8,4)};
			float[] tRuneRotArray=new float[]{180,120,60,0,-60,-120};
			int index=0;
			RgContainer tRuneItem=null;
			// Every second the previous rune item is replaced by the one for the current index,
			// shrinking from 1.2 to 1 in 0.1 s. A light then grows over 0.5 s, and only when that
			// finishes is the light removed and index advanced, wrapping from 6 to 0.
			mRuneInfo.RegisterTimedUpdate(delegate() {
				RDRune tRune=new RDRune();
				tRune.runeIdx=(RDRune.RuneIdx)(index+1);
				tRune.runeSet=RDRune.RuneSet.YongSheng;
				tRune.quality=RDRune.RuneQuality.Common;
				tRuneItem=UtilG.Destory(tRuneItem);
				tRuneItem=UtilIcon.GetRuneItem1(mRuneInfo,tRune,tRunePosArray[index].x,tRunePosArray[index].y,2,false);
				tRuneItem.SetScale(1.2f);
				TweenScale tTweenScale=tRuneItem.SetTweenTowardScale(1f,0.1f,UITweener.Style.Once);
				RgView.SetTweenMethod(tTweenScale,UITweener.Method.EaseIn);
				EventDelegate.Add(tTweenScale.onFinished,new EventDelegate.Callback(delegate() {
					RgSprite tRuneLight=RgCreator.CreateSprite(tRuneItem,"internalNGUI/Atlas/IconRune/IconRune","rune_light",tRuneLightPosArray[index].x,tRuneLightPosArray[index].y,3,UIWidget.Pivot.Center);
					tRuneLight.tf.localEulerAngles=new Vector3(0,0,tRuneRotArray[index]);
					TweenScale tTweenScale1=tRuneLight.SetTweenScale(1.1f,0.5f);
					RgView.SetTweenMethod(tTweenScale1,UITweener.Method.EaseOut);
					EventDelegate.Add(tTweenScale1.onFinished,new EventDelegate.Callback(delegate() {
						tRuneLight=UtilG.Destory(tRuneLight);
						index++;
						if(index==6){
							index=0;
						}
					}));
				}));
				// The current line turns yellow and the previous one white again; at index 0 the
				// previous line is the sixth.
				if((index-1)>=0){
					tLabelList[(index-1)].SetColor(Color.white);
				}else if(index==0){
					tLabelList[5].SetColor(Color.white);
				}
				tLabelList[index].SetColor(Color.yellow);
			},1f,false);
		}
		/// <summary>
		/// Creates the cover layer and the mWinPet root, then builds everything through ReloadData.
		/// The new-unit set is filled only after that, on the first visit to the player's own
		/// units.
		/// </summary>
		private void AddStatic() {
			UtilUI.CreateColorCoverLayer(this,1);
			mWinPet=RgCreator.CreateContainer((RgContainer)this,"mWinPet",0,0,1,0);
			ReloadData ();
			
			// Seeding the set with every current unit id means only units gained later get the
			// "new_1" badge; being static, the set lasts for the rest of the run.
			if(!EHomeScene.friendHome&&nUnitDict==null){
				nUnitDict=new Dictionary<int, int>();
				if (Dt.inst.dPetTest.unitList != null) {
					for (int i = 0; i < Dt.inst.dPetTest.unitList.Count; i++) {
						RDUnit rdUnit=Dt.inst.dPetTest.unitList[i] as RDUnit;
						nUnitDict.Add(rdUnit.id, rdUnit.id);
					}
				}
			}
		}
		
		public void setUiForBuyPetBox () {
			// Refreshes the counter after buying more slots (this text has no prefix, unlike
			// LoadTitle), rebuilds the list and shows the model effects again.
			numLabel.Text = CountList (petList) + "/" + Dt.inst.dPetTest.slot;
			LoadCardList ();
		
			SetEffect (true);
		}

		public override void CloseWin (GameObject _go)
		{
			// After the base close, the window is removed and the friend visit or the initial view
			// is shown again, along with removing the background and rune windows. The light gets
			// back the rotation that LoadCard set to zero.
			base.CloseWin (_go);
			if (EHomeScene.friendHome) {
				mRt.RemoveWinPet ();
				mRt.UpdateFriendVisit ();
				mRt.RemoveUBg ();
				mRt.RemoveWinRune();
			} else {
				mRt.RemoveWinPet ();
				mRt.UpdateInitial (false);
				mRt.RemoveUBg ();
				mRt.RemoveWinRune();
			}
			World.mLight.transform.localEulerAngles=new Vector3(0,20,0);
		}
		
	}
}
