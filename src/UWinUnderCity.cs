/*
 * Builds a city window with a scrollable city menu on the left, a scrollable list of level rows
 * for the chosen city on the right, and a pop-up that lists the chosen city's drops. Init calls
 * AddStatic, which draws the frame, fills the menu through UpdateCityMenu and CreateCityRegion,
 * and then calls ShowCity, which rebuilds the level rows through UpdateCityCont and
 * CreateCityItem. Four fields are shared across these calls: mThisCity holds the selected city,
 * mRegionDic maps city ids to menu rows, mItemCont maps levels to their row containers, and
 * mPlayed is read by the delayed row callbacks. A fight click stores the level and city in
 * UtilValueClass before the team window opens.
 */
namespace mivitia.VeldeTor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using static mivitia.VeldeTor.MDele;

	/// <summary>
	/// 城市界面
	/// </summary>
	public class UWinUnderCity : UWin
	{
		/// <summary>
		/// Main UI object that owns this window; used to open and remove sibling windows and to
		/// reach the world map.
		/// </summary>
		public UMain mRt;
		/// <summary>
		/// Root container of the window; every other widget is placed under it, directly or through
		/// child containers.
		/// </summary>
		public RgContainer mWinUnderCity;

		/// <summary>
		/// Parent of both scroll masks and of the welcome label, so all three share one offset.
		/// </summary>
		private RgContainer mDragContainer; //整体容器
		/// <summary>
		/// Clip container holding the level rows; its parent is the scroll target for dragging, and
		/// delayed row builders are registered on it.
		/// </summary>
		private RgContainer mCityMask; //中间城市遮罩层容器
		/// <summary>
		/// Clip container holding the city menu rows; rebuilt from scratch by UpdateCityMenu.
		/// </summary>
		private RgContainer mSelectCity; //左侧城市菜单容器
		/// <summary>
		/// Drop-info pop-up; it is non-null only while the pop-up is shown.
		/// </summary>
		private RgContainer mDiaoluo; //掉落物品容器

		private RgContainer mAwardBoxCont; //城市宝箱容器

		/// <summary>
		/// Highlight frame drawn on the selected menu row; destroyed and recreated on every
		/// ShowCity.
		/// </summary>
		private RgSprite mLightCity; //高亮城市菜单
		/// <summary>
		/// Label reading the welcome text plus the city name; replaced on every ShowCity.
		/// </summary>
		private RgLabel mWelcomeCity; //欢迎城市
		
		//选中状态按钮，各项关卡
		private Dictionary<RDMap.Levels, RgContainer> mItemCont = new Dictionary<RDMap.Levels, RgContainer>();
		//挑战按钮高亮
		private RgSprite mLightFight;
		private int mCounter;
		/// <summary>
		/// Lets exactly one delayed row callback claim state 2 when the city's progress is 0;
		/// UpdateCityCont resets it to true before queuing the rows.
		/// </summary>
		private bool mPlayed = true;
		//记录当前城市菜单
		private Dictionary<int, RgContainer> mRegionDic = new Dictionary<int, RgContainer>();

		//记录当前高亮的菜单城市
		private RDMap.City mThisCity = UtilValueClass.tCity;

		/// <summary>
		/// Sound currently playing from a boss head click; the previous one is disposed before a
		/// new one starts, so only one plays at a time.
		/// </summary>
		private ESound mBossSound;

		public UWinUnderCity()
		{
		}

		/// <summary>
		/// Stores the main UI and builds the window; the tutorial step is checked only after
		/// AddStatic, so the window's widgets already exist at that point.
		/// </summary>
		public override void Init(UMain _uMain)
		{
			base.Init(_uMain);

			mRt = _uMain;

			AddStatic();

			// Advances the tutorial only while the guide is on step nineteen at index 3; any other
			// guide state leaves it alone.
			if (Cf.IS_GUIDE && Cf.IsHaveGuide(Cf.GuideStep.Step_nineteen)
			    && Cf.GUIDE_STEP == Cf.GuideStep.Step_nineteen && Cf.GUIDE_STEP_IDX == 3) {
				UI.instance.uMain.UpdateGuide();
			}

			// The opening effect runs only when the root container and its transform both exist.
			if (mWinUnderCity != null && mWinUnderCity.tf != null) {
				UtilUI.SetWinNewEffect2(mWinUnderCity);
			}
		}

		//创建不变的内容
		private void AddStatic()
		{
			// Switches the world map effect off while this window is open; CloseWin switches it
			// back on.
			if (mRt.uWorldMap != null) {
				mRt.uWorldMap.SetEffect(false);
			}

			mWinUnderCity = RgCreator.CreateContainer(this, "mWinUnderCity", 0, 0);
			// The root panel uses depth 3 and sorting order 3, while the drop pop-up uses 6 and 5,
			// so the pop-up draws above this window.
			mWinUnderCity.SetPanel(false).depth = 3;
			mWinUnderCity.SetPanel(false).sortingOrder = 3;
			UtilUI.CreateCoverLayer(this, 0xFFFFFF01);

			RgTexture t_bg = RgCreator.CreateTexture(mWinUnderCity, "internalNGUI/Textures/panel_0", "panel_0", 0, -5);
			// A sliced style lets the frame stretch to 950x627 without stretching its borders.
			t_bg.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(53, 35, 53, 125));
			t_bg.SetWH(950, 627);
			t_bg.GetCollider();

			RgCreator.CreateSprite(mWinUnderCity, "internalNGUI/Atlas/Base/Base",
			                       "panel_name_bg", 0, 293, 1, UIWidget.Pivot.Center);
			RgCreator.CreateSprite(mWinUnderCity, "internalNGUI/Atlas/Text/Text",
			                       "huanzhiyuan", 0, 296, 2, UIWidget.Pivot.Center);

			RgSprite t_close = RgCreator.CreateSprite(mWinUnderCity,
			                                          "internalNGUI/Atlas/Base/Base",
			                                          "close_btn",
			                                          417,
			                                          288,
			                                          1,
			                                          UIWidget.Pivot.Center);

			UIEventListener t_result_lsnr = t_close.GetEventLis(true, true, null);
			// The close button runs CloseWin, which removes the window once the exit effect
			// finishes.
			t_result_lsnr.onClick += CloseWin;

			//掉落信息
			RgSprite t_frame1 = RgCreator.CreateSprite(mWinUnderCity, 
			                                           "internalNGUI/Atlas/Base/Base", 
			                    "panel_bg_4", 300, 247, 3, UIWidget.Pivot.Center);
			t_frame1.SetStyle(UIBasicSprite.Type.Sliced);
			t_frame1.SetWH(148,42);
			RgSprite t_text1 = RgCreator.CreateSprite(mWinUnderCity, 
			                                          "internalNGUI/Atlas/Text/Text", 
			                    "diaoluoxinxi_1", 300, 247, 6, UIWidget.Pivot.Center);
			UIEventListener t_lsnr = t_frame1.GetEventLis(false, false, null);
			// Clicking the drop-info tab opens the pop-up for whichever city mThisCity holds at
			// that moment.
			t_lsnr.onClick += DropMes;

			// 白色底框
			RgSprite t_frame = RgCreator.CreateSprite(mWinUnderCity, 
			                                          "internalNGUI/Atlas/Base/Base", 
			                    "panel_bg_2", 0, -33, 1, UIWidget.Pivot.Center);
			t_frame.SetStyle(UIBasicSprite.Type.Sliced);
			t_frame.SetWH(908,500);

			RgSprite t_boxx = RgCreator.CreateSprite(mWinUnderCity, 
			                                         "internalNGUI/Atlas/Base/Base", 
			                    "panel_box_2", 162, -33, 2, UIWidget.Pivot.Center);
			t_boxx.SetStyle(UIBasicSprite.Type.Sliced);
			t_boxx.SetWH(564,480);

			// Offset 18 units down; the two scroll masks and the welcome label are positioned
			// relative to this container.
			mDragContainer = RgCreator.CreateContainer(mWinUnderCity, "mDragContainer", 0, -18);

			// The menu has to be built first, because ShowCity looks the city up in mRegionDic,
			// and CreateCityRegion fills that dictionary.
			UpdateCityMenu(UtilValueClass.tCity);
			ShowCity(UtilValueClass.tCity);

			//领取箱子
			AddAwardBox();
		}
		
		//创建城市菜单遮罩
		private void UpdateCityMenu(RDMap.City _city)
		{
			// Destroys the old menu first so that a rebuild does not stack new rows on old ones.
			mSelectCity = UtilG.Destory(mSelectCity);
			//加个遮罩
			mSelectCity = UtilUI.CreateMask(mDragContainer, 
                                    new Vector3(-288, -45), 
                                    new Vector4(0, 33, 360, 465), 
                                    4, 4);

			//菜单相关
			Dictionary<int, RDMap.City> aCityDict = Dt.inst.dMapTest.cityList[0].cityDic;
			//菜单自上而下排列
			int aCount = 0;
			// Cleared together with the menu so the dictionary only holds rows that exist now.
			mRegionDic.Clear();
			
			// Rows follow the dictionary's enumeration order, and aCount is the row index. The
			// matching city gets _city passed as the clicked city, so it ends up as mThisCity.
			foreach (int a_key in aCityDict.Keys) {
				int aValue = aCount;
				int a_i = a_key;

				if (_city != null) {
					if (aCityDict[a_i].id == _city.id) {
						CreateCityRegion(aValue, aCityDict[a_i], _city);
					} else {
						CreateCityRegion(aValue, aCityDict[a_i]);
					}
				} else {
					CreateCityRegion(aValue, aCityDict[a_i]);
				}
				
				aCount++;
			}
		}

		//显示城市背景
		public void ShowCity(RDMap.City _city)
		{
			// Removes the old highlight before any new one is drawn; if mRegionDic is empty, no
			// highlight or level list is created.
			mLightCity = UtilG.Destory(mLightCity);
			
			// When the requested city has a menu row, that city is shown; otherwise the loop below
			// shows the first row in mRegionDic and stops after it.
			if (mRegionDic.ContainsKey(_city.id)) {
				//右侧城市关卡
				UpdateCityCont(RDMap.GetCityById(_city.id));
				//高亮当前菜单城市
				mLightCity = RgCreator.CreateSprite(mRegionDic[_city.id], 
				                                    "internalNGUI/Atlas/Base/Base", "frame_15", 21, 3, 5, 
				                                    UIWidget.Pivot.Center);
				//欢迎来到某城市
				mWelcomeCity = UtilG.Destory(mWelcomeCity);
				// Text from language table entry (2, 231), followed by the city name and a full
				// stop.
				mWelcomeCity = RgCreator.CreateText(mDragContainer, Lang.inst().Get(2, 231) + RDMap.GetCityById(_city.id).name + "。", 
				                                    -439, 263, 1, 20, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
				mWelcomeCity.SpacingX = 1;
			} else {
				foreach (KeyValuePair<int, RgContainer> a_item in mRegionDic) {
					//右侧城市关卡
					UpdateCityCont(RDMap.GetCityById(a_item.Key));
					//高亮当前菜单城市
					mLightCity = RgCreator.CreateSprite(mRegionDic[a_item.Key], 
					                                    "internalNGUI/Atlas/Base/Base", "frame_15", 21, 3, 5, 
				                                    UIWidget.Pivot.Center);
					//欢迎来到某城市
					mWelcomeCity = UtilG.Destory(mWelcomeCity);
					mWelcomeCity = RgCreator.CreateText(mDragContainer, Lang.inst().Get(2, 231) + RDMap.GetCityById(a_item.Key).name + "。", 
					                                    -439, 263, 1, 20, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
					mWelcomeCity.SpacingX = 1;
					break;
				}
			}
		}
		
		//选择城市
		private void SelectClick(GameObject _obj)
		{
			// Each menu head carries its city as the listener parameter, which CreateCityRegion
			// sets.
			RDMap.City aCity = (RDMap.City)RgView.GetListener(_obj).parameter;

			// Clicking the city that is already selected changes nothing, so its level rows are
			// not rebuilt.
			if (mThisCity.id == aCity.id) {
				return;
			}
			
			mThisCity = (RDMap.City)RgView.GetListener(_obj).parameter;
			// Only the highlight, welcome text and level rows are redrawn here; the menu rows stay
			// as they are.
			ShowCity(aCity);
			
			AddAwardBox();
		}

		//创建左侧菜单
		private void CreateCityRegion(int i, RDMap.City _city, RDMap.City _clickCity = null)
		{
			// Key is used as the sprite name and Value as the atlas path for the menu head icon.
			var ahead = UtilItem.GetCityHeadInfo(_city.id, 0);
			//默认选中第一个城市，有已选城市时选中已选城市
			if (i == 0 || _clickCity != null) {
				// Row 0 sets mThisCity first, and a later row that matches the clicked city
				// overwrites it. Example: a clicked city in row 2 leaves mThisCity on that city
				// after the loop, and with no match it stays on row 0's city.
				mThisCity = _city;
			}
			
			//点击背景
			RgContainer aSelectCityRegionCont = 
				RgCreator.CreateContainer(mSelectCity, "mCityItem", -17, 200 - i * 110, 3); //生成菜单
			//难度
			RgLabel aLabelDifficulty = RgCreator.CreateText(aSelectCityRegionCont, string.Empty, 
			                                                160, 30, 7, 18, UIWidget.Pivot.Right,
			                                                0, 0xFAECBBFF);
			// Each row sits 110 units below the previous one: row 0 at y 200, row 1 at 90, row 2
			// at -20.
			RgLabel aText2 = RgCreator.CreateText(aSelectCityRegionCont, string.Empty + _city.desc,
			                           160, -23, 7, 15, UIWidget.Pivot.Right,
			                           0, 0xFAECBBFF);
			aText2.SetColor(0xFA8700FF);
			RgSprite aSelectCityRegionHead = RgCreator.CreateSprite(aSelectCityRegionCont, ahead.Value, ahead.Key,
			                                                        20, 3, 3, UIWidget.Pivot.Center);

			//城市名称
			RgLabel aSelectCityName = RgCreator.CreateText(aSelectCityRegionCont, RDMap.GetCityById(_city.id).name,
			                           160, 0, 9, 22, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
			aSelectCityName.SetColor(0xF8E1BFFF);
			aSelectCityName.SetOutline(0x41322DFF, 1, 1);
			// Dragging a head scrolls the menu mask's parent vertically, so rows can be scrolled
			// as well as clicked.
			aSelectCityRegionHead.SetDragScroll(mSelectCity.parent.tf,
			                                    UIScrollView.Movement.Vertical, 100,
			                                    UIScrollView.DragEffect.MomentumAndSpring, null);
			UIEventListener aSelectCityRegionLsnr = aSelectCityRegionHead.GetEventLis(false, false, null);
			aSelectCityRegionLsnr.parameter = _city;
			aSelectCityRegionLsnr.onClick += SelectClick;

			// A city with t above 0 gets a flag, its name moved up to y 7, and a countdown shown
			// in the difficulty label; when the countdown ends, a "map" HTTP request is sent.
			if (_city.t > 0) {
				aSelectCityName.Y = 7;
				RgSprite t_flag1 = RgCreator.CreateSprite(aSelectCityRegionCont, "internalNGUI/Atlas/Base/Base", 
			                                          "flag_8", 65, 32, 6, UIWidget.Pivot.Center);
				t_flag1.SetScale(0.6f);
				UtilUI.CountDown(aSelectCityRegionCont, _city.t, aLabelDifficulty, () => {
						//刷新城市领取按钮状态
						RgNetwork.SendHttp(mRt, "map");
					}, true);
			}
			
			// The guard keeps the first row seen for a city id and skips duplicates instead of
			// letting Add throw.
			if (!mRegionDic.ContainsKey(_city.id)) {
				mRegionDic.Add(_city.id, aSelectCityRegionCont);
			}
		}
		
		//移除关卡蒙版
		private void RemoveCityMask()
		{
			// The mask's parent is the scroll container created with it, so it is destroyed as
			// well; destroying only the mask would leave the old scroll view behind.
			if (mCityMask != null && mCityMask.parent != null) {
				UtilG.Destory(mCityMask.parent);
			}
			mCityMask = UtilG.Destory(mCityMask);
		}
		
		//刷新右边关卡
		private void UpdateCityCont(RDMap.City _city)
		{
			// Resetting here makes the progress-0 rule below apply again for each newly shown
			// city.
			mPlayed = true;
			RemoveCityMask();
			
			//加个遮罩
			mCityMask = UtilUI.CreateMask(mDragContainer, 
			                              new Vector3(161, -47), 
			                              new Vector4(0, 33, 570, 460),
                                          4, 4, true);

			//关卡数据
			RDMap aMapData = Dt.inst.dMapTest.cityList[0];
			Dictionary<int, RDMap.City> aMapCityData = aMapData.cityDic;

			Debug.Log("_city.levelsIDList.Count = " + _city.levelsIDList.Count);

			//循环显示该城市所有关卡
			for (int t_i = 0; t_i < _city.levelsIDList.Count; t_i++) {
				// Each row is built in its own delayed callback, (t_i + 1) * 0.03 apart: row 0
				// after 0.03, row 4 after 0.15. The index and level id are passed as parameters
				// rather than captured from the loop.
				mCityMask.RegisterDelay((_params) => {
					int t_levelIndex = (int)_params[0];
					int t_levelsId = (int)_params[1];

					RDMap.Levels t_level = null;
					int aState = 0;
					//关卡是否已经打过，获取状态码
					if (aMapCityData.ContainsKey(_city.id)) {
						// State codes: 1 is cleared, 2 is playable, 3 is locked. Progress is
						// compared directly with level ids. Example: with progress 100003, level
						// 100003 is 1, 100004 is 2, and 100005 is 3.
						if (aMapCityData[_city.id].progress == 0 && mPlayed) {
							aState = 2;
							// Only the first callback that runs can take this branch; the rows
							// after it fall through to the comparisons below.
							mPlayed = false;
						} else if (t_levelsId <= aMapCityData[_city.id].progress) {
							aState = 1;
						} else if (t_levelsId == aMapCityData[_city.id].progress + 1) {
							aState = 2;
						} else {
							aState = 3;
						}
					} else {
						// A city missing from the first map's city data unlocks only its first
						// level, and only if the city's needLv does not exceed Dt.inst.dCub.l.
						if (t_levelIndex == 0 && _city.needLv <= Dt.inst.dCub.l) {
							aState = 2;
						} else {
							aState = 3;
						}
					}
					
					//查找城市所对应的关卡
					t_level = RDMap.GetLevelById(t_levelsId);

					// A level id with no data only logs a warning, which leaves an empty gap at
					// that row's index.
					if (t_level == null) {
						UtilG.LogWarning("此关卡数据有误 levelsId = " + t_levelsId);
					} else {
						CreateCityItem(_city, t_level, t_levelIndex, aState);
					}
				
				}, (t_i + 1) * 0.03f, t_i, _city.levelsIDList[t_i]);
			}
		}

		//创建关卡按钮
		private void CreateCityItem(RDMap.City _city, RDMap.Levels _level, int i, int state)
		{
			//先移除字典，防止重名报错
			if (mItemCont.ContainsKey(_level)) {
				mItemCont.Remove(_level);
			}

			// The portrait unit is the middle monster of the level's last team, at index Count/2:
			// a team of 3 uses index 1 and a team of 4 uses index 2.
			int tid = _level.monsterIDList[_level.monsterIDList.Count - 1];
			LSTeam tlist = RDUnit.GetTeamUnitByTeamId(tid);
			RDUnit theadUnit = tlist.monsterList[tlist.monsterList.Count/2];

			//头容器
			RgContainer aCityItemCont = RgCreator.CreateContainer(mCityMask, "mCityItem", 0, 206 - i * 114);//生成关卡
			RgSprite t_frame = RgCreator.CreateSprite(aCityItemCont, 
			                                          "internalNGUI/Atlas/Base/Base", "panel_bg_1", 0, 0, 0, UIWidget.Pivot.Center);
			t_frame.SetStyle(UIBasicSprite.Type.Sliced);
			t_frame.SetWH(536,104);
			// Dragging the frame scrolls the level mask's parent vertically.
			t_frame.SetDragScroll(mCityMask.parent.tf,
			                      UIScrollView.Movement.Vertical,100,
			                      UIScrollView.DragEffect.MomentumAndSpring,null);
			//判断关卡是不是首次到达套套
			if (i%5 == 0) {
				mCounter = 1;
			}

			int nineName = 0;
			// Chooses the head variant. Cities 1 and 2 add 5 to the element when the unit has more
			// than 5 stars (element 2 with 6 stars gives 7), city 3 always uses 9, and later
			// cities use the element unchanged.
			if (_city.id <= 2) {
				if (theadUnit.star > 5) {
					nineName = (int)theadUnit.element + 5;
				} else {
					nineName = (int)theadUnit.element;
				}
			} else if (_city.id == 3) {
				nineName = 9;
			} else if (_city.id > 3) {
				nineName = (int)theadUnit.element;
			}
			
			var ahead2 = UtilItem.GetCityHeadInfo(_city.id, nineName);
			RgSprite t_head = RgCreator.CreateSprite(aCityItemCont, ahead2.Value, ahead2.Key, 
			                                         -155, 0, 2, UIWidget.Pivot.Center);
			t_head.SetDragScroll(mCityMask.parent.tf, UIScrollView.Movement.Vertical, 100, 
			                    UIScrollView.DragEffect.MomentumAndSpring, null);

			UIEventListener text_lsnr2 = t_head.GetEventLis(false, true, null);
			text_lsnr2.parameter = theadUnit;
			// Clicking the head plays that unit's model sound, with "_01" appended to the model
			// name.
			text_lsnr2.onClick += (GameObject _go) => {
				RDUnit _unit = (RDUnit)RgView.GetListener(_go).parameter;
				if (mBossSound != null) {
					mBossSound.Dispose();
				}
				mBossSound = Sound.instance.Play("internalSound/UnitSound/" + 
				                            _unit.model.modelName + "_01");
			};
			
			mCounter++;
			
			//是不是个pk关卡
			bool isPk = false;
			// A level counts as PK when its id appears in the city's pkLevelsIDList; a null or
			// empty list means no PK levels.
			if (_city.pkLevelsIDList != null && _city.pkLevelsIDList.Count > 0) {
				for (int i3 = 0; i3 < _city.pkLevelsIDList.Count; i3 ++) {
					if (_city.pkLevelsIDList[i3] == _level.id) {
						isPk = true;
						break;
					}
				}
			}
			
			// Safe to Add because any earlier entry for this level was removed at the top of the
			// method.
			mItemCont.Add(_level, aCityItemCont);

			// 生成星星
			for (int i2 = 0; i2 < theadUnit.star; i2++) {
				RgCreator.CreateSprite(aCityItemCont, "internalNGUI/Atlas/Base/Base", "star_1",
				                       -249 + i2 * 10, 37, 3, UIWidget.Pivot.Center);
			}

			//等级
			RgLabel aLevelText = RgCreator.CreateText(aCityItemCont, "NGUI/Font/num", string.Empty + theadUnit.lv,
			                          -116, -36, 3, 22, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
			aLevelText.SetOutline(0x80796CFF, 1, 1);
			
			//生成副本信息
			RgLabel aLabelName = RgCreator.CreateText(aCityItemCont, _level.name, 
			                          160, 32, 3, 23, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
			aLabelName.SpacingX = 3;
			aLabelName.SetShadow(Color.black, 1, 1);
			
			RgSprite aCityItemBg = RgCreator.CreateSprite(aCityItemCont, "internalNGUI/Atlas/Base/Base",
			                   "bg_4", 214, 0, 3, UIWidget.Pivot.Center);
			
			// After the loop, aBoxEnd holds the city's last level id, so the box appears only on
			// the last row. An f value of 2 shows the open box with prompt 481; any other value
			// shows the closed box with prompt 482. int.Parse throws if f is not numeric.
			int aBoxType = int.Parse(_city.f);
			int aBoxLevel = _level.id;
			int aBoxCity = aBoxLevel / 100000;
			int aBoxEnd = aBoxLevel%10;

			for (int aBoxIndex = 0; aBoxIndex < _city.levelsIDList.Count; aBoxIndex++) {
				aBoxEnd = _city.levelsIDList[aBoxIndex];
			}
			
			if (aBoxEnd == aBoxLevel) {
				if (aBoxType == 2) {
					RgSprite aBox = RgCreator.CreateSprite(aCityItemCont,
					                   "internalNGUI/Atlas/Base/Base", "baoxiang_open", -48, -52, 
					                   5, UIWidget.Pivot.Bottom);
					aBox.SetScale(0.65f);
					aBox.GetEventLis(false, false, null).onClick += (GameObject _obj) => {
						UWinTool.ShowTextPrompt(mWinUnderCity, Lang.inst().Get(2, 481));
					};
				} else {
					RgSprite aBox = RgCreator.CreateSprite(aCityItemCont,
					                   "internalNGUI/Atlas/Base/Base", "baoxiang_close",-48, -52, 
					                   5 , UIWidget.Pivot.Bottom);
					aBox.SetScale(0.65f);
					aBox.GetEventLis(false, false, null).onClick += (GameObject _obj) => {
						UWinTool.ShowTextPrompt(mWinUnderCity, Lang.inst().Get(2, 482));
					};
				}
			}

			// States 1 and 2 get a fight area; state 3 is drawn greyed out and locked in the else
			// branch.
			if (state < 3) {
				//挑战按钮是否为可用状态，判断是否有挑战次数
				bool isEnableFight = true;
				// A positive fightNum shows the remaining count in green. Zero shows it in red and
				// disables fighting. A negative value shows no count and leaves fighting enabled.
				if (_level.fightNum > 0) {
					isEnableFight = true;
					RgLabel aFightLabel = RgCreator.CreateText(aCityItemCont, 
					                                           Lang.inst().Get(2, 238) + "[00ff00]" + _level.fightNum + "[-]",
					                                           160, -34, 3, 20, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
					aFightLabel.SetColor(Color.white);
					aFightLabel.CancelOutline();
				} else if (_level.fightNum == 0) {
					isEnableFight = false;
					RgLabel aFightLabel = RgCreator.CreateText(aCityItemCont, 
					                          Lang.inst().Get(2, 238) + "[ff0000]" + _level.fightNum + "[-]",
					                          160, -34, 3, 20, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
					aFightLabel.SetColor(Color.white);
					aFightLabel.CancelOutline();
				} else if (_level.fightNum < 0) {
					isEnableFight = true;
				}

				// States 1 and 2 differ only in the status sprite (cleared_1 or ready_1); the PK,
				// mask, power and fight widgets are the same in both.
				if (state == 1) {
					//已完成
					RgCreator.CreateSprite(aCityItemCont, "internalNGUI/Atlas/Base/Base",
					                                     "cleared_1", 160, 0, 3, UIWidget.Pivot.Right);
					if (isPk) { //是pk
						RgSprite aMask = RgCreator.CreateSprite(aCityItemCont, 
						                    "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 5, UIWidget.Pivot.Center);
						aMask.SetWH(536, 104);
						aMask.SetColor(255-160);
						
						RgCreator.CreateSprite(aCityItemCont, 
						                    "internalNGUI/Atlas/Text/Text", "wancheng_2", 214, 0, 4, UIWidget.Pivot.Center);
					} else {
						//挑战高亮
						if (!isEnableFight) {
							RgSprite aMask = RgCreator.CreateSprite(aCityItemCont, 
						                    "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 5, UIWidget.Pivot.Center);
							aMask.SetWH(536, 104);
							aMask.SetColor(255-160);
						}
						
						// Power icon and the level's power value, drawn above the fight label.
						RgSprite aBtnText = RgCreator.CreateSprite(aCityItemCont,
						                                           "internalNGUI/Atlas/Base/Base", 
						                UtilUI.GetPngByIdSmall(2003), 199, 16, 4, UIWidget.Pivot.Center);
						aBtnText.SetWHScale(0.65f);
						RgCreator.CreateText(aCityItemCont, "NGUI/Font/num", _level.power + string.Empty,
						                     230, 16, 4, 28, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
						
						RgCreator.CreateSprite(aCityItemCont, "internalNGUI/Atlas/Text/Text", 
						                                           "zhandou", 215, -20, 4, UIWidget.Pivot.Center);
					}
				} else if (state == 2) {
					//可以打关卡
					RgCreator.CreateSprite(aCityItemCont, "internalNGUI/Atlas/Base/Base",
					                                     "ready_1", 160, 0, 3, UIWidget.Pivot.Right);
					if (isPk) { //是pk
						RgSprite aMask = RgCreator.CreateSprite(aCityItemCont, 
						                    "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 5, UIWidget.Pivot.Center);
						aMask.SetWH(536, 104);
						aMask.SetColor(255-160);
						
						RgCreator.CreateSprite(aCityItemCont, 
						                    "internalNGUI/Atlas/Text/Text", "wancheng_2", 214, 0, 4, UIWidget.Pivot.Center);
					} else {
						//挑战高亮
						if (!isEnableFight) {
							RgSprite aMask = RgCreator.CreateSprite(aCityItemCont, 
						                    "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 5, UIWidget.Pivot.Center);
							aMask.SetWH(536, 104);
							aMask.SetColor(255-160);
						}
						
						RgSprite aBtnText = RgCreator.CreateSprite(aCityItemCont,
						                                           "internalNGUI/Atlas/Base/Base", 
						                UtilUI.GetPngByIdSmall(2003), 199, 16, 4, UIWidget.Pivot.Center);
						aBtnText.SetWHScale(0.65f);
						RgCreator.CreateText(aCityItemCont, "NGUI/Font/num", _level.power + string.Empty,
						                     230, 16, 4, 28, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
						
						RgCreator.CreateSprite(aCityItemCont, "internalNGUI/Atlas/Text/Text", 
						                                           "zhandou", 215, -20, 4, UIWidget.Pivot.Center);
					}
				}

				//为底部Sprite绑定事件，PK关卡不绑定事件
				if (!isPk) {
					
					// Non-PK rows highlight while pressed. They start the fight only when fighting
					// is enabled; otherwise they show prompt 53.
					UIEventListener aFightLsnr = aCityItemBg.GetEventLis(false, true, null);
					aFightLsnr.parameter = _level;
					aFightLsnr.onPress += FightPress;
					if (isEnableFight) {
						aFightLsnr.onClick += FightClick;
					} else {
						// Plain assignment replaces any existing click handlers on this listener
						// instead of adding one.
						aFightLsnr.onClick = (_obj) => {
							UWinTool.ShowTextPrompt(this, Lang.inst().Get(2, 53));
						};
					}
				} else {
					// PK rows never start a fight from here; a click only shows prompt 232.
					UIEventListener pkLsnr = aCityItemBg.GetEventLis(false, true, null);
					pkLsnr.onClick += (_obj) => {
						UWinTool.ShowTextPrompt(this, Lang.inst().Get(2, 232));
					};
				}
			} else {
				// Locked rows get a grey overlay and lock sprites, and no listener is bound, so
				// clicking them does nothing.
				RgSprite aMask = RgCreator.CreateSprite(aCityItemCont, 
				                                        "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 5, UIWidget.Pivot.Center);
				aMask.SetWH(536, 104);
				aMask.SetColor(255-160);
				//锁
				RgCreator.CreateSprite(aCityItemCont, "internalNGUI/Atlas/Base/Base",
				                                     "lock_1", 214, 0, 4, UIWidget.Pivot.Center);
				RgCreator.CreateSprite(aCityItemCont, "internalNGUI/Atlas/Base/Base",
				                                     "lock_ed", 160, 0, 3, UIWidget.Pivot.Right);
			}
		}

		//挑战按钮Press
		private void FightPress(GameObject _obj, bool _pressed)
		{		
			// The pressed level's row is looked up in mItemCont, so the level must have been added
			// by CreateCityItem.
			RDMap.Levels aLevel = (RDMap.Levels)RgView.GetListener(_obj).parameter;
			
			// Release removes the highlight. Press first removes any leftover highlight, then
			// draws a new one on this level's row.
			if (!_pressed) {
				mLightFight = UtilG.Destory(mLightFight);
			} else {
				mLightFight = UtilG.Destory(mLightFight);
				mLightFight = RgCreator.CreateSprite(mItemCont[aLevel], "internalNGUI/Atlas/Base/Base",
				                                     "btn_2", 214, 0, 3, UIWidget.Pivot.Center);
			}
		}
		
		//挑战按钮
		private void FightClick(GameObject _obj)
		{
			// The level is read and the shared values are set only after the window's exit effect
			// completes.
			UtilUI.SetWinNewEffect3(mWinUnderCity, () => {
				RDMap.Levels aLevel = (RDMap.Levels)RgView.GetListener(_obj).parameter;
				UtilValueClass.tLevel = aLevel;
				// mThisCity is passed along with the level so the team window knows which city to
				// return to.
				UtilValueClass.tCity = mThisCity;

				UtilG.Log("UtilValueClass.tCity = "+UtilValueClass.tCity.id);
				//直接上阵
				mRt.UpdateWinTeam();
				mRt.uWinTeam.SetLevel(UtilValueClass.ValueEnum.City);
			});
		}
		
		//掉落物品浏览详情
		private void DropMes(GameObject _go)
		{
			string aDropStr = string.Empty;
			// Uses the currently selected city's drop list, so the pop-up changes as the city
			// selection changes.
			aDropStr = mThisCity.dropList;

			// Destroys any open pop-up so that a second click does not stack two of them.
			mDiaoluo = UtilG.Destory(mDiaoluo);

			//掉落物品容器
			mDiaoluo = RgCreator.CreateContainer(mWinUnderCity, "DiaoluoCont", 6, 0);
			mDiaoluo.GetCollider();
			mDiaoluo.SetPanel(false).depth = 6;
			mDiaoluo.SetPanel(false).sortingOrder = 5;
			// A cover layer under the pop-up; the pop-up panel uses depth 6 and sorting order 5,
			// above the window.
			UtilUI.CreateCoverLayer(mDiaoluo, 101);
			
			//背景
			RgSprite aFrame = RgCreator.CreateSprite(mDiaoluo, "internalNGUI/Atlas/Base/Base", "panel_bg_7", 
			                                         0, 1, 0, UIWidget.Pivot.Center);
			aFrame.SetStyle(UIBasicSprite.Type.Sliced);
			aFrame.SetWH(484,510);
			
			//掉落奖励界面关闭按钮
			RgSprite aFrameBtn = RgCreator.CreateSprite(mDiaoluo, "internalNGUI/Atlas/Base/Base",
			                                            "close_btn", 190, 235, 2, UIWidget.Pivot.Center);
			UIEventListener aFrameBtnLsnr = aFrameBtn.GetEventLis(true, true, null);
			// The close button destroys only the pop-up; the city window stays open.
			aFrameBtnLsnr.onClick += CloseDiaoluo;

			//遮罩
			float aX = 190;
			float aY2 = 0;
			float aHeight = 430;
			RgContainer aMask = UtilUI.CreateMask(mDiaoluo, 
			                              new Vector3(0, -10, 0), 
			                              new Vector4(0, 0, 
			                                          450, aHeight), 7, 6, true);
			
			RgSprite aFlag2 = RgCreator.CreateSprite(aMask, "internalNGUI/Atlas/Base/Base", "flag_30", 
			                                         aY2 - aX, aX, 3, UIWidget.Pivot.Center);
			RgLabel aFlag2Text = RgCreator.CreateText(aMask, 
			                                          Lang.inst().Get(2, 233), aY2 - 174, 
			                                          aX, 12, 26, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
			aFlag2Text.SetColor(0xF9E6A2FF);
			aX -= 20;
			
			RgSprite aCutLine = RgCreator.CreateSprite(aMask, "internalNGUI/Atlas/Base/Base", "flag_61", aY2, aX,
				                       3, UIWidget.Pivot.Center);
			aCutLine.SetStyle(UIBasicSprite.Type.Sliced);
			aCutLine.SetWH(420,6);

			aX -= 60;
			//固定奖励物品
			RgSprite boxx = RgCreator.CreateSprite(aMask, "internalNGUI/Atlas/Base/Base", "gem_icon", -150, aX,
				                       4, UIWidget.Pivot.Center);
			boxx.SetScale(0.6f);
			RgSprite boxx2 = RgCreator.CreateSprite(aMask, "internalNGUI/Atlas/Base/Base", "frame_3", -150, aX,
				                       3, UIWidget.Pivot.Center);
			// The fixed reward section always shows the gem icon with the label "20", whatever the
			// city's drop list holds.
			RgLabel aFlag2Text4 = RgCreator.CreateText(aMask, 
			                                          "NGUI/Font/num", "20", -150, aX - 25, 5, 20, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
			aX -= 90;
			
			//解析掉落规则
			if (!string.IsNullOrEmpty(aDropStr) && aDropStr.Contains("#")) {
				string[] aTotalDrop = aDropStr.Split('#');
				int aFixed = 0;
				int aPinZhi = 1;
				for (int m = 0; m < aTotalDrop.Length; m++) {
					string aTitle = string.Empty;
					string aTip = string.Empty;
					if (m == 0) {
						aTitle = Lang.inst().Get(2, 234);
						aFixed = 5;
						aPinZhi = 4;
					} else {
						aTitle = Lang.inst().Get(2, 235);
						aFixed = 0;
						aPinZhi = 1;
					}				

					RgSprite aFlag22 = RgCreator.CreateSprite(aMask, "internalNGUI/Atlas/Base/Base", "flag_30", aY2 - 190, aX, 3, UIWidget.Pivot.Center);
					RgLabel aFlag2Text22 = RgCreator.CreateText(aMask, 
					                                          aTitle, aY2 - 174, aX, 12, 26, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
					aFlag2Text22.SetColor(0xF9E6A2FF);
					aX -= 20;
					
					RgSprite aCutLine2 = RgCreator.CreateSprite(aMask, "internalNGUI/Atlas/Base/Base", "flag_61", aY2, aX,
						                       3, UIWidget.Pivot.Center);
					aCutLine2.SetStyle(UIBasicSprite.Type.Sliced);
					aCutLine2.SetWH(420,6);
					
					aX -= 60;

					// Items in a section are separated by ";". Each item is "id,type" or
					// "id{count,type": "7{3,11" gives id 7, count 3 and type 11. Each item must
					// contain a comma, since its container's position is set right after parsing.
					if (aTotalDrop[m].Contains(";")) {
						string[] aDrop = aTotalDrop[m].Split(';');
						for (int n = 0; n < aDrop.Length; n++) {
							RgContainer aDropItem = null;
							if (aDrop[n].Contains(",")) {//单独物品规则
								string[] aDrop2 = aDrop[n].Split(',');
								if (aDrop2[0].Contains("{")) {//一次多个同物品数量规则
									string[] aDrop3 = aDrop2[0].Split('{');
									aDropItem = SetOneDropMes(aMask, aDrop2[1], aDrop3[0], aDrop3[1], aFixed, aPinZhi);
								} else {
									aDropItem = SetOneDropMes(aMask, aDrop2[1], aDrop2[0], string.Empty, aFixed, aPinZhi);
								}
							}

							aDropItem.X = aY2 - 150;
							aDropItem.Y = aX;
							
							// Each item takes 90 units, each section header 20 plus 60. Example:
							// for "a,1#b,2", the first header sits at 20 and its item at -60; the
							// second header sits at -150 and its item at -230; aX ends at -320.
							aX -= 90;
						}
					} else {
						RgContainer aDropItem = null;
						if (aTotalDrop[m].Contains(",")) {
							string[] aDrop = aTotalDrop[m].Split(',');
							if (aDrop[0].Contains("{")) {//一次多个同物品数量规则
								string[] aDrop3 = aDrop[0].Split('{');
								aDropItem = SetOneDropMes(aMask, aDrop[1], aDrop3[0], aDrop3[1], aFixed, aPinZhi);
							} else {
								aDropItem = SetOneDropMes(aMask, aDrop[1], aDrop[0], string.Empty, aFixed, aPinZhi);
							}
						}

						aDropItem.X = aY2 - 150;
						aDropItem.Y = aX;
						
						aX -= 90;
					}
				}
			}
			
			// An almost fully transparent panel used as the drag surface that scrolls the pop-up.
			RgSprite aFrame2 = RgCreator.CreateSprite(aMask, "internalNGUI/Atlas/Base/Base", "panel_bg_7", 
			                                          0, 210, 8, UIWidget.Pivot.Top);
			aFrame2.SetStyle(UIBasicSprite.Type.Sliced);
			
			// Extends the drag surface when content runs past -310. Example: an aX of -320 gives
			// 430 + 90 = 520, while -310 or higher keeps 430.
			if (aX < -310) {
				aHeight = 430 + (-230 - aX);
			}
			aFrame2.SetWH(420, aHeight);
			aFrame2.SetAlpha(0.01f);
			aFrame2.SetDragScroll(aMask.parent.tf,
			                      UIScrollView.Movement.Vertical,100,
			                      UIScrollView.DragEffect.MomentumAndSpring,null);
		}
		
		//设置掉落物品图片
		private RgContainer SetOneDropMes(RgContainer _cont, string _Type, string _id, string _num = "", int _starNum = 0, int _pinzhi = 1)
		{
			// Builds one drop entry at (0,0), and the caller positions it afterwards. int.Parse is
			// run on _Type each time it is checked, so a non-numeric type throws.
			RgContainer aTCont = RgCreator.CreateContainer(_cont, "tCont", 0, 0);

			// Runes (type 6) use their own icon, so they get no frame_3 background.
			if (int.Parse(_Type) != 6) {
				RgSprite aFrame = RgCreator.CreateSprite(aTCont,
				                                         "internalNGUI/Atlas/Base/Base",
				                                         "frame_3",
				                                         0,
				                                         0,
				                                         0,
				                                         UIWidget.Pivot.Center);	
			}
			
			//数量
			if (_num != string.Empty) {
				// For types 1 to 5 the count is centred under the icon; for other types it is
				// drawn right-aligned as "x" plus the count. Both labels are limited to 70x22.
				if (int.Parse(_Type) == 1 || int.Parse(_Type) == 2 || 
					int.Parse(_Type) == 3 || int.Parse(_Type) == 4 || int.Parse(_Type) == 5) {
					RgLabel aNum = RgCreator.CreateText(aTCont, "NGUI/Font/num", string.Empty + _num,
					                     0, -29, 12, 18,
					                     UIWidget.Pivot.Center, 0, 0xFAECBBFF);
					aNum.SetMaxWidthAndHeight(70, 22);
				} else {
					RgLabel aNum = RgCreator.CreateText(aTCont, "NGUI/Font/num", "x" + _num,
					                     33, -29, 12, 22,
					                     UIWidget.Pivot.Right, 0, 0xFAECBBFF);
					aNum.SetMaxWidthAndHeight(70, 22);
				}
			}

			//道具物品
			if (int.Parse(_Type) == 6) { //符文
				RDRune.RuneSet aRuneSet = RDRune.RuneSet.YongSheng;
				// The rune set comes from the two characters at index 1 of _id, so "31203" gives
				// set 12; _id needs at least three characters.
				aRuneSet = (RDRune.RuneSet)int.Parse(_id.Substring(1,2));

				RDRune aRDRune = new RDRune();
				aRDRune.runeSet = aRuneSet;
				aRDRune.star = 0;
				// Quality comes from _pinzhi, so runes show quality 4 in the first section and 1
				// in later ones; star is always 0.
				aRDRune.quality = (RDRune.RuneQuality)_pinzhi;
				aRDRune.runeIdx = RDRune.RuneIdx.Up;

				RgContainer aRuneCont = UtilIcon.GetRuneItem2(aTCont, aRDRune, 0, 0, 2);

				RgLabel name = RgCreator.CreateText(aTCont, UtilText.RuneSetEnum(aRuneSet), 
				                             56, 20, 12, 22, UIWidget.Pivot.Left,
				                             0, 0xFAECBBFF);
				RgLabel aRuneEffect = RgCreator.CreateText(aTCont, 
				                                           UtilText.RuneSetNum(aRuneSet) + 
				                                           	Lang.inst().Get(2, 236) + "：" + 
				                                             UtilText.RuneSetEffect(aRuneSet),
				                                           56, -20, 12, 18, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
				aRuneEffect.SetColor(0xF9E6A2FF);
			} else if (int.Parse(_Type) == 11) {//伙伴
				RDUnit aUnit = RDUnit.GetBaseByKindId(int.Parse(_id));
				
				UtilIcon.GetUnitIconImage(aUnit, aTCont, 0, 0,
					                       1, 1, 0);
				RgLabel name = RgCreator.CreateText(aTCont, aUnit.name, 
				                             56, 0, 12, 22, UIWidget.Pivot.Left, 
				                             0, 0xFAECBBFF);

				// Stars start 76 units plus the name label's width to the right, so they follow
				// the name whatever its length.
				UWinTool.GetUnitStar(aUnit, aTCont, 76 + name.Width, 0, 3);
			} else if (int.Parse(_Type) == 10) {//精灵
				RDNEssence aDicEssence = Dt.inst.dEssenceTest;
				
				string aEssencePath = string.Empty;
				string aEssenceName = string.Empty;

				RDEssence aEssence = RDEssence.GetById(int.Parse(_id));

				// The icon name is built as "icon_ess_", then the essence kind as a number, "_",
				// and its lv.
				aEssencePath = "icon_ess_" + (int)aEssence.kind + "_" + aEssence.lv;

				aEssenceName = aEssence.name;
				
				RgSprite aSprite = RgCreator.CreateSprite(aTCont, 
				                     "internalNGUI/Atlas/IconItem/IconItem",
				                     aEssencePath,
				                     0,
				                     0,
				                     7,
				                     UIWidget.Pivot.Center);
				RgLabel name = RgCreator.CreateText(aTCont, aEssenceName, 
					                         56, 0, 12, 22, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
			} else if (int.Parse(_Type) == 1) {//体力
				RgSprite aSprite = RgCreator.CreateSprite(aTCont, 
				                     "internalNGUI/Atlas/Base/Base",
				                     "physical_icon",
				                     0,
				                     0,
				                     2,
				                     UIWidget.Pivot.Center);
				RgLabel name = RgCreator.CreateText(aTCont, Lang.inst().Get(1, 11),
				                                    56, 0, 12, 22, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
			} else if (int.Parse(_Type) == 2) {//金币
				RgSprite aSprite = RgCreator.CreateSprite(aTCont, 
				                     "internalNGUI/Atlas/Base/Base",
				                     "gold_icon",
				                     0,
				                     0,
				                     2,
				                     UIWidget.Pivot.Center);
				aSprite.SetScale(0.8f);
				RgLabel name = RgCreator.CreateText(aTCont, Lang.inst().Get(1, 2),
				                                    56, 0, 12, 22, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
			} else if (int.Parse(_Type) == 3) {//钻石
				RgSprite aSprite = RgCreator.CreateSprite(aTCont, 
				                     "internalNGUI/Atlas/Base/Base",
				                     "gem_icon",
				                     0,
				                     0,
				                     2,
				                     UIWidget.Pivot.Center);
				aSprite.SetScale(0.8f);
				RgLabel name = RgCreator.CreateText(aTCont, Lang.inst().Get(1, 1),
				                                    56, 0, 12, 22, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
			} else if (int.Parse(_Type) == 4) {//讨伐令
				RgSprite aSprite = RgCreator.CreateSprite(aTCont, 
				                     "internalNGUI/Atlas/Base/Base",
				                     "pk_icon",
				                     0,
				                     0,
				                     2,
				                     UIWidget.Pivot.Center);
				RgLabel name = RgCreator.CreateText(aTCont, Lang.inst().Get(1, 6),
				                                    56, 0, 12, 22, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
			} else if (int.Parse(_Type) == 5) {//阶级点数
				RgSprite aSprite = RgCreator.CreateSprite(aTCont, 
				                     "internalNGUI/Atlas/Base/Base",
				                     "item_6",
				                     0,
				                     0,
				                     2,
				                     UIWidget.Pivot.Center);
				RgLabel name = RgCreator.CreateText(aTCont, Lang.inst().Get(1, 3),
				                                    56, 0, 12, 22, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
			} else if (int.Parse(_Type) == 7) {//物品
				// The shop icon name is "icon_shop_" followed by the raw id string.
				RgSprite aSprite = RgCreator.CreateSprite(aTCont, 
				                     "internalNGUI/Atlas/IconItem/IconItem",
				                     "icon_shop_" + _id,
				                     0,
				                     0,
				                     2,
				                     UIWidget.Pivot.Center);
				aSprite.SetScale(0.7f);

				RDItem aItem = RDItem.GetById(int.Parse(_id));

				RgLabel name = RgCreator.CreateText(aTCont, aItem.name, 
					                         56, 0, 12, 22, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
			} else if (int.Parse(_Type) == 9) {//道具
				RgSprite aSprite = RgCreator.CreateSprite(aTCont, 
				                     "internalNGUI/Atlas/Base/Base",
				                     "rune_stone",
				                     0,
				                     0,
				                     2,
				                     UIWidget.Pivot.Center);
				aSprite.SetScale(1.5f);
				RgLabel name = RgCreator.CreateText(aTCont, Lang.inst().Get(1, 4),
					                                56, 0, 12, 22, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
			}

			// Types not matched above (for example 8) come back with only the frame and, if given,
			// the count label.
			return aTCont;
		}
		
		//关闭掉落物品
		private void CloseDiaoluo(GameObject _obj)
		{
			// Destroys the pop-up along with its children.
			mDiaoluo = UtilG.Destory(mDiaoluo);
		}
		
		//附加掉落物品
		private void DiaoluoClick(GameObject _obj)
		{
		}

		public void AddAwardBox()
		{
		}
		
		public void GetAwardOkGoMail()
		{
			// Shows a mail prompt with text 237. Confirming clears the home menu type, removes the
			// PK, city, level-select and world map windows, rebuilds the initial screen, and opens
			// the mail window, in that order.
			UtilUI.CreateLookMail(mWinUnderCity, Lang.inst().Get(2, 237), 0, 0, () => {
				Cf.HOMEMENU_TYPE = Cf.BuildEnum.Undefined;
				mRt.RemoveWinPk();
				mRt.RemoveWinUnderCity();
				mRt.RemoveWinSelectLevels();
				mRt.RemoveWorldMap();
				mRt.UpdateInitial(false);
				mRt.UpdateWinMail();
			});
		}
		
		//关闭按钮
		public override void CloseWin(GameObject _go)
		{
			// After the exit effect, the base class closes the window, the main UI removes it, and
			// the world map effect is switched back on, undoing the step in AddStatic.
			UtilUI.SetWinNewEffect3(mWinUnderCity, () => {
					base.CloseWin(_go);
					mRt.RemoveWinUnderCity();

					if (mRt.uWorldMap != null) {
						mRt.uWorldMap.SetEffect(true);
					}
				});
		}
	}
}
