/*
 * Builds and runs the arena window: a fixed frame with five tabs on the left and a summary bar,
 * plus a content area that is torn down and rebuilt whenever a tab is chosen or new data arrives.
 * Init sends a "pvp" request and draws the static parts. UpdateData fills the summary from
 * Dt.inst.dPVP and redraws the tab named by the shared style field through OpenPVPPart. Each tab
 * draws its rows into a masked scroll area held in mPkMask, mostly one row per short delay, and
 * keeps the row containers in itemDic so FightPress can light up a row's button. Fight, revenge
 * and NPC clicks store the chosen entry in UtilValueClass and open the team window, or offer the
 * shop when the first segment of dCub.pp is below the required value.
 */
namespace mivitia.VeldeTor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	
	/// <summary>
	/// A window built on UWin. Most widgets are created in code, and many of them are held in
	/// fields so a later redraw can destroy and replace them.
	/// </summary>
	public class UWinPk : UWin
	{
		/// <summary>
		/// Root UI object handed to Init. It opens and closes the other windows, sends network
		/// requests and gives access to the world map.
		/// </summary>
		public UMain mRt;
		/// <summary>
		/// Root container of the whole window. Every other widget hangs under it, and the timed
		/// updates are registered on it.
		/// </summary>
		public RgContainer mWinPk;
		/// <summary>
		/// Holds the header widgets of the current tab, such as the win-streak box and the refresh
		/// button. It is destroyed each time the tab changes.
		/// </summary>
		private RgContainer mFightOtherBtn;
		/// <summary>
		/// Clipped area that holds the current tab's rows. RemovePKMask destroys it together with
		/// its parent, the scroll target that the rows drag.
		/// </summary>
		private RgContainer mPkMask;
		/// <summary>
		/// Badge showing canFightNum. It is only rebuilt when that count is above zero.
		/// </summary>
		private RgContainer mRemindNum;
		/// <summary>
		/// Marker placed on the weekly-reward row that the player currently qualifies for.
		/// </summary>
		private RgContainer mCurLv;
		/// <summary>
		/// Win-streak buff popup. ContinuationVictory opens it or closes it depending on whether
		/// this field is null.
		/// </summary>
		private RgContainer mContinuation;
		/// <summary>
		/// Popup that shows another player's defence units. It is placed over the row at mHerosIdx.
		/// </summary>
		private RgContainer mContPlayer;
		private RgSprite tFightBtnLightBg;
		//标签页背景
		private RgSprite tTagBg;
		private RgSprite tTagBg2;
		private RgSprite tUpdateMask;
		private RgContainer mUpdateData;
		/// <summary>
		/// Press highlight on a fight button. Only one can exist at a time because FightPress
		/// always destroys the old one first.
		/// </summary>
		private RgSprite tLightFight;
		//可以攻打玩家的数量
		private int canFightNum;
		//排名
		private RgLabel tRank;
		//积分
		private RgLabel tPointLabel;
		//战力
		private RgLabel tPVPPower;
		//用来记录查看的是哪个玩家的英雄
		private int mHerosIdx;
		/// <summary>
		/// Container made for the paid-refresh confirmation. The alert's cancel callback destroys
		/// it.
		/// </summary>
		public RgContainer mSubmitAlertCont;
		private RgLabel mTimeTxt ;
		private RgLabel mUpdateRankTime ;
		/// <summary>
		/// Holds the star or medal display drawn by StarCont.
		/// </summary>
		private RgContainer mStarCont;
		//当前页签
		public int style = 1;
		//计时器的回调方法
		private MDele.MCallback mTimeDown;
		//记录奖励所在的字典
		private Dictionary<int, RgContainer> weeklyDic = new Dictionary<int, RgContainer>();
		//记录列表所在的字典
		private Dictionary<int, RgContainer> itemDic = new Dictionary<int, RgContainer>();
		//记录列表所在的字典
		private Dictionary<int, RgSprite> itemBlackDic = new Dictionary<int, RgSprite>();
		//当前乱军列表所用的数据
		private List<RDPVPSys.RDPVPSysItem> mNpcList;
		public UWinPk () : base()
		{
		}
		
		public override void Init (UMain _uMain)
		{
			mRt = _uMain;
			// Asks the server for arena data. The summary and list are filled in later by
			// UpdateData, not here.
			RgNetwork.SendHttp(mRt, "pvp","", 0);
			// The window panel sits at depth 2. mWinPk goes at 3 and popups at 5 or 6, so each
			// layer draws over the one before it.
			SetPanel(false).depth = 2;
			SetPanel(false).sortingOrder = 2;
			AddStatic();
			if (mWinPk != null && mWinPk.tf != null) 
			{
				UtilUI.SetWinNewEffect2(mWinPk, null);
			}
			// The world map stays loaded but is hidden while this window is open. CloseWin shows
			// it again.
			if (mRt.uWorldMap != null)
			{
				mRt.uWorldMap.SetEffect(false);
				mRt.uWorldMap.HidePanel(false);
			}
			UtilG.Log("Cf.GUIDE_STEP===============UWinPk==============="+Cf.GUIDE_STEP);
			UtilG.Log("Cf.GUIDE_STEP_IDX===========UWinPk==================="+Cf.GUIDE_STEP_IDX);
			
			// The forced guide starts only at index 2 of guide step seventeen, and only while the
			// guide is active.
			if(Cf.IS_GUIDE  && Cf.GUIDE_STEP == Cf.GuideStep.Step_seventeen && Cf.GUIDE_STEP_IDX == 2)
			{
				GuideManager.DoCompulsionGuide(this,UI.instance.uMain);
			}
		}
		
		private void AddStatic ()
		{
			// Full-screen cover layer drawn under the window.
			UtilUI.CreateColorCoverLayer(this, 1f);
			
			//在打开PVP、PVE界面后，把建筑物上的提示消除
			//战斗后返回时主城场景尚未载入
			if (EHomeScene.instance != null) EHomeScene.instance.mBuildDic[Cf.BuildEnum.JingJiChang].JJCUpdateIcon(false);
			
			// Every static widget below is parented to this container, so the open and close
			// effects act on all of them together.
			mWinPk = RgCreator.CreateContainer(this, "mWinPk", 0, 0, 0, 0);
			mWinPk.SetPanel(false).depth = 3;
			mWinPk.SetPanel(false).sortingOrder = 3;
			
			RgTexture tBg = RgCreator.CreateTexture(mWinPk, "internalNGUI/Textures/panel_0", "panel_0", 0, -13f, 0, UIWidget.Pivot.Center);
			tBg.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(53 * 1, 35 * 1, 53 * 1, 47 + 78));
			tBg.SetWH(476 * 2, 310 * 2 + 1);
			tBg.GetCollider();
			UtilUI.WinScaleEffect(mWinPk, tBg);
			
			//标题
			RgCreator.CreateSprite(mWinPk, "internalNGUI/Atlas/Base/Base", "panel_name_bg",0,282.5f,9,UIWidget.Pivot.Center,0);
			RgCreator.CreateSprite(mWinPk, "internalNGUI/Atlas/Text/Text", "jingjichang",0,287.7f,10,UIWidget.Pivot.Center,0);
			//右上角叉叉
			RgSprite tClose = RgCreator.CreateSprite(mWinPk, "internalNGUI/Atlas/Base/Base", "close_btn", 208 * 2, 280 , 3, UIWidget.Pivot.Center, 0);
			
			{
				RgSprite spr9 = RgCreator.CreateSprite(mWinPk, "internalNGUI/Atlas/Base/Base", "panel_bg_2", 0, 7, 1, UIWidget.Pivot.Center, 0);
	            spr9.SetStyle(UIBasicSprite.Type.Sliced);
	            spr9.SetWH(910, 476);
				
				RgSprite spr1 = RgCreator.CreateSprite(mWinPk, "internalNGUI/Atlas/Base/Base", "panel_box_2",74f, 7, 1, UIWidget.Pivot.Center, 0);
                spr1.SetStyle(UIBasicSprite.Type.Sliced);
                spr1.SetWH(736 , 452); 
			}
			UIEventListener close=tClose.GetEventLis(true, true);
			close.onClick += CloseWin;
			
			{
			RgSprite spr1 = RgCreator.CreateSprite(mWinPk, "internalNGUI/Atlas/Base/Base", "panel_box_2",-75,-268.4f,1,UIWidget.Pivot.Center,0);
            spr1.SetStyle(UIBasicSprite.Type.Sliced);
            spr1.SetWH(760,61); 
			}
			//"排名" icon
			RgSprite spr2 = RgCreator.CreateSprite(mWinPk, "internalNGUI/Atlas/Base/Base", "flag_5",-415,-270,3,UIWidget.Pivot.Center,0);
			//红警浮分icon
			RgSprite spr7 = RgCreator.CreateSprite(mWinPk, "internalNGUI/Atlas/Base/Base", "jifen",11,-270,3,UIWidget.Pivot.Center,0);
			spr7.SetScale( 0.6f );
			//排名 icon
			RgSprite spr3 = RgCreator.CreateSprite(mWinPk, "internalNGUI/Atlas/Base/Base", "rank_2",173,-267,4,UIWidget.Pivot.Center,0);
			
			// 指挥官的等级
			RgLabel lvLabel=RgCreator.CreateText(mWinPk, "LV."+Dt.inst.dCub.l,-294,-270,7,24,UIWidget.Pivot.Right,0,4209818623u);
			lvLabel.SetOutline( 1093014271u, 1, 1);
			//指挥官名字
			RgLabel nameLabel=RgCreator.CreateText(mWinPk, Dt.inst.dCub.n+"",-190,-270,7,24,UIWidget.Pivot.Center,0,4209818623u);
			nameLabel.SetOutline( 1093014271u, 1, 1);
			
			// 排名值
			tRank = RgCreator.CreateText(mWinPk, "NGUI/Font/num", "", 230, -270, 7, 22, UIWidget.Pivot.Left, 0, 4209818623u);
			tRank.SetMaxWidthAndHeight(70, 24);
			tRank.SetOutline( 1093014271u, 1, 1);
			//红警浮分值
			tPointLabel = RgCreator.CreateText(mWinPk, "NGUI/Font/num", "", 77, -270, 7, 24, UIWidget.Pivot.Center, 0, 4209818623u);
			tPointLabel.SetOutline( 1093014271u, 1, 1);
			
			string spriteName=string.Empty;
			// Creates the five tab buttons, each 80 units below the one before it. Their y values
			// are 191, 111, 31, -49 and -129. The switch picks each tab's label sprite.
			for(int i=0;i<5;i++){
				switch(i){
				case 0:
					spriteName="wanjiaduizhan";
					break;
				case 1:
					spriteName="duishou";
					break;
				case 2:
					spriteName="zhandoujilu";
					break;
				case 3:	
					spriteName="shijiepaiming";
					break;
				case 4:
					spriteName="meizhoujiangli";
					break;
				default:
					break;
				}
				//左边的背景
				RgSprite spr4 = RgCreator.CreateSprite(mWinPk, "internalNGUI/Atlas/Base/Base", "bg_76",-369,191 -80*i,8,UIWidget.Pivot.Center,0);
				spr4.SetStyle(UIBasicSprite.Type.Sliced);
	            spr4.SetWH(144,47);
				// The expression "191- + 80*i" is 191 - (+80*i), so the label sits at the same y
				// as its background.
				RgSprite spr5 = RgCreator.CreateSprite(mWinPk, "internalNGUI/Atlas/Text/Text", spriteName,-369,191- + 80*i,10,UIWidget.Pivot.Center,0);
				//透明sprite
				RgSprite tTagClick = RgCreator.CreateSprite(mWinPk, "internalNGUI/Atlas/Base/Base", "bg_white",-369,191- + 80*i,3,UIWidget.Pivot.Center,0);
				tTagClick.SetWH(144,47);
				// Near-zero alpha keeps the hit area invisible while it still takes clicks.
				tTagClick.SetAlpha(0.01f);
				UIEventListener refresh = tTagClick.GetEventLis(false, false);
				// SelectTag reads this index back to work out which tab was clicked.
				refresh.parameter = i;
				refresh.onClick += SelectTag;
			}
			
			//提示文字
			RgSprite spr16 = RgCreator.CreateSprite(mWinPk, "internalNGUI/Atlas/Base/Base", "bg_3",380,-269,7,UIWidget.Pivot.Center,0);
			
			RgSprite spr17 = RgCreator.CreateSprite(mWinPk, "internalNGUI/Atlas/Text/Text",  "buzhifangyu_1",380,-269,8,UIWidget.Pivot.Center,0);
			//特别效果
			RgSprite tPress = UtilUI.AddPressEffect(mWinPk, "bg_3",380,-269,7);
			tPress.active = false;
			
			UIEventListener tFriend = spr16.GetEventLis(false, true);
			tFriend.onClick += GoFangyu;
			// Shows the highlight while the button is held down and hides it on release.
			tFriend.onPress += delegate(GameObject _go, bool _press){
				if (_press)
				{
					tPress.active = true;
				}
				else
				{
					tPress.active = false;
				}
			};
			
		}
		/// <summary>
		/// 打开布置防御
		/// </summary>
		/// <param name="obj">Object.</param>
		private void GoFangyu(GameObject obj)
		{
			// Leaves the world map hidden, closes this window, then opens the defence window. The
			// background is updated before that window opens and removed after it.
			if (mRt.uWorldMap != null)
			{
				mRt.uWorldMap.SetEffect(false);
				mRt.uWorldMap.HidePanel(false);
			}
			mRt.RemoveWinPk();	
			mRt.UpdateUBg();			
			mRt.UpdateWinDefense();
			mRt.RemoveUBg();
		}
		
		/// <summary>
		/// 更新数据
		/// </summary>
		public void UpdateData()
		{
			//清除容器
			mUpdateData =  UtilG.Destory<RgContainer>(mUpdateData);
			
			mUpdateData =  RgCreator.CreateContainer(mWinPk, "mUpdateData", 0, 0, 0, 0);
			
			
			RDPVP ps = Dt.inst.dPVP;
			
			// Stops any running refresh countdown before the tab is redrawn. FightOther finds the
			// field null and registers a new callback, so only one decrement runs each second.
			if(mTimeDown != null)
			{
				mWinPk.UnRegisterTimedUpdate(mTimeDown);
				mTimeDown = null;
			}
			
			tRank.Text = ""+ps.rank;
			tPointLabel.Text = ""+ps.point;
			// Passes the player's star value to StarCont, which draws the matching medal.
			StarCont(ps.star);
			
			canFightNum = 0;
			// Counts NPC entries with no time left on them. Dt.inst.dPVP.pvpsys and its list must
			// not be null here.
			for(int i=0;i<ps.pvpsys.list.Count;i++)
			{
				if(ps.pvpsys.list[i].time == 0)
				{
					canFightNum++;
				}
			}
			
			if(canFightNum > 0)
			{
				//清除容器
				mRemindNum =  UtilG.Destory<RgContainer>(mRemindNum);
				
				mRemindNum =  RgCreator.CreateContainer(mWinPk, "mRemindNum", -440, 130, 0, 0);
				
				RgSprite Rj = RgCreator.CreateSprite(mRemindNum,"internalNGUI/Atlas/Base/Base", "flag_7", 0, 0, 12, UIWidget.Pivot.Center, 0);
				// The badge sprite is turned 180 degrees around Y, which mirrors it horizontally.
				Rj.tf.localEulerAngles = new Vector3(0,180,0);
				RgLabel cn = RgCreator.CreateText(mRemindNum, "NGUI/Font/num", ""+canFightNum, 0, 0, 15, 20, UIWidget.Pivot.Center, 0, 4209818623u);
			}
			
			//刷新抢敌人界面
			UtilG.Log("style = "+style);
			// Redraws whichever tab is active with the data that just arrived.
			OpenPVPPart(style);
		}		
		
		
		//根据点击tag来跳转页面
		public void SelectTag(GameObject _obj) {
			// Clicking the tab that is already shown does nothing. The parameter is the 0-based
			// index, so it is compared with style minus one.
			int _index = (int)RgView.GetListener(_obj).parameter;
			if(style != _index+1)
			{
				UpdateWinPkTag(_index);
			}
		}		
		
		//刷新抢敌人界面
		public void UpdateWinPkTag(int _count)
		{
			// Clears the old tab's header and list before the new tab is drawn.
			mFightOtherBtn = UtilG.Destory<RgContainer>(mFightOtherBtn);

			RemovePKMask();
			 
			switch (_count) {			
			case 0:
				style = 1;
				OpenPVPPart(style);
				break;
			// The NPC tab draws nothing here. It only sends a "pvpsys" request.
			case 1:
				style = 2;
				RgNetwork.SendHttp(mRt, "pvpsys","", 0);
				break;
			case 2:
				style = 3;
				OpenPVPPart(style);
				break;
			case 3:
				style = 4;
				OpenPVPPart(style);
				break;
			case 4:
				style = 5;
				OpenPVPPart(style);
				break;
			}
			
			//标签页背景
			if(tTagBg == null)
			{
				//左边的背景大
				tTagBg =  RgCreator.CreateSprite(mWinPk, "internalNGUI/Atlas/Base/Base", "panel_bg_5",-367,191-80*_count,1,UIWidget.Pivot.Center,0);
				tTagBg.SetStyle(UIBasicSprite.Type.Sliced);
				tTagBg.SetWH(152,70);
				//左边的背景小
				tTagBg2 =  RgCreator.CreateSprite(mWinPk, "internalNGUI/Atlas/Base/Base", "bg_75",-369,191-80*_count,9,UIWidget.Pivot.Center,0);
				tTagBg2.SetStyle(UIBasicSprite.Type.Sliced);
				tTagBg2.SetWH(144,47);
			}
			else
			{
				tTagBg.SetTweenTowardPos ( -367f, 191-80*_count, .5f, UITweener.Style.Once);
				tTagBg2.Y = 191-80*_count;
			}
			
		}	
		
		//打开战斗对象表格
		public void FightOther()
		{
			// Both dictionaries are cleared so that this tab's rows can be added again with index
			// keys.
			itemDic.Clear();
			itemBlackDic.Clear();
			// The list rows are built from this snapshot of pvpuser. Later taps read the current
			// Dt.inst.dPVP.pvpuser.list instead.
			RDPVPUser pvpUser =  Dt.inst.dPVP.pvpuser;
			
			mFightOtherBtn = UtilG.Destory<RgContainer>(mFightOtherBtn);

			RemovePKMask();
			
			mFightOtherBtn = RgCreator.CreateContainer(mWinPk, "mFightBtn", 0, -9, 0, 0);
			
			//tab上的连胜次数
			RgSprite tCountBg = RgCreator.CreateSprite(mFightOtherBtn, "internalNGUI/Atlas/Base/Base", "panel_bg_4",-170,206,1,UIWidget.Pivot.Center,0);	
			tCountBg.SetStyle(UIBasicSprite.Type.Sliced);
			tCountBg.SetWH(226,48);			
			// Tapping the win-streak box opens or closes the buff popup.
			UIEventListener tCountBgClick = tCountBg.GetEventLis(true, true);
			tCountBgClick.onClick += ContinuationVictory;
			
			// A streak count above zero shows the count next to its text sprite. Zero shows a
			// different sprite and no number.
			if(pvpUser.cnt != 0)
			{
				RgSprite tCountLiansheng = RgCreator.CreateSprite(mFightOtherBtn, "internalNGUI/Atlas/Text/Text", "lianshengci",-170,206,10,UIWidget.Pivot.Center,0);
				RgLabel cn = RgCreator.CreateText(mFightOtherBtn, ""+pvpUser.cnt, -157.6f, 204, 7, 25, UIWidget.Pivot.Center, 0, 4209818623u);
				cn.SetColor( 4175544319u);
				cn.SetOutline( 1093014271u, 1, 1);
			}
			else
			{
				RgSprite tCountWuliansheng = RgCreator.CreateSprite(mFightOtherBtn, "internalNGUI/Atlas/Text/Text", "wulianshengbuff",-170,206,10,UIWidget.Pivot.Center,0);
			}
			
			//tab上的刷新时间
			
			RgSprite mUpdateClick = RgCreator.CreateSprite(mFightOtherBtn, "internalNGUI/Atlas/Base/Base", "panel_bg_4",269,206,1,UIWidget.Pivot.Center,0);	
			mUpdateClick.SetStyle(UIBasicSprite.Type.Sliced);
			mUpdateClick.SetWH(328,48);			
			// Tapping the refresh box starts UpdateTimeClick. That either asks to pay for a
			// refresh or requests one straight away.
			UIEventListener xLis = mUpdateClick.GetEventLis(true, true);
			xLis.onClick += UpdateTimeClick;
			
			
			RemovePKMask();
			 
			//装载容器的遮罩mask
			mPkMask = UtilUI.CreateMask(mWinPk, 	new Vector3( 74, -23, 0), new Vector4( 0, 0, 720, 370 ),  4, 4, true, new Vector2() );
			
			int count = pvpUser.list.Count;
			
			//滑动容器内容不足时添加占位图片
			if(count <= 4)
			{
				//占位图片
				RgSprite tPlacedImg = RgCreator.CreateSprite(mPkMask, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 184, 1, UIWidget.Pivot.Top, 0);
				tPlacedImg.SetStyle(UIBasicSprite.Type.Sliced);
				tPlacedImg.SetWH(720,370);
				tPlacedImg.SetColor(1u);
			}

			for(int i=0;i<count;i+=1)
			{
				//创建cell
				RgContainer mItem = RgCreator.CreateContainer(mPkMask, "mItem", 0, 137 - i*97, 0, 0);
				// Each row's contents are built after a delay of (i+1)*0.03 seconds, so rows
				// appear one after another, with row 4 at 0.15s. The index travels in the params
				// array, so each delayed call gets its own value instead of the shared loop
				// variable.
				mItem.RegisterDelay(delegate(object[] _params){
					//将数组转为具体的数据类型 
					int _index = (int)_params[0];
					RgContainer tItem = (RgContainer)_params[1];
					RDPVPUser.RDPVPUserItem tTarget = pvpUser.list[_index];
					//背景
					RgSprite tItemBg = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "panel_bg_1",0,0,1,UIWidget.Pivot.Center,0);
					tItemBg.SetStyle(UIBasicSprite.Type.Sliced);
					tItemBg.SetWH(718,92);					
					// Dragging a row scrolls the list through the mask's parent.
					tItemBg.SetDragScroll(mPkMask.parent.tf);					
					UIEventListener mBgClick = tItemBg.GetEventLis(false, true ,mItem);
					
					
					// Tapping the row background shows text 822 from table 2.
					UtilUI.SetBoredTips(this, mBgClick, Lang.inst().Get(2, 822) );
					
					tItemBg.SetOffsetBoxCollider( new Vector2(0,10));
					
					
					//玩家信息
					RgContainer tInfoCont = RgCreator.CreateContainer(mItem, "mPlayerInfo", 0, 0, 0, 0);
					
					//玩家头像
					if(tTarget.headid != 0)
					{
						RDUnit tHero = RDUnit.GetBaseByKindId( tTarget.headid );
						
						KeyValuePair<string, string> tInfo = UtilItem.GetUnitIconInfo ( tHero );
						
						RgSprite tIcon = RgCreator.CreateSprite(tInfoCont, tInfo.Value, tInfo.Key, -305, 0, 3, UIWidget.Pivot.Center, 0);
						
						//头像边框
						RgSprite tIconBg = RgCreator.CreateSprite(tInfoCont, "internalNGUI/Atlas/Base/Base", "head_frame",-305,0,4,UIWidget.Pivot.Center,0);
						
						UIEventListener tHeadClick = tIconBg.GetEventLis(true, true);
						// ClickHead reads this index to find the target in pvpuser.list.
						tHeadClick.parameter = _index;
						tHeadClick.onClick += ClickHead;
					}
					
					//玩家等级
					RgLabel cjLabel=RgCreator.CreateText(tInfoCont, "LV. "+tTarget.lv,-256.4f,13,7,24,UIWidget.Pivot.Left,0,4209818623u);
					cjLabel.SetOutline( 1093014271u, 1, 1);
					
					//玩家名字
					RgLabel nameLabel=RgCreator.CreateText(tInfoCont, tTarget.name+"",-256.4f,-24,7,24,UIWidget.Pivot.Left,0,4209818623u);
					nameLabel.SetOutline( 1093014271u, 1, 1);

					RgSprite tPointIcon = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "jifen", -56, -7, 2, UIWidget.Pivot.Center, 0);
					RgLabel tPointValue = RgCreator.CreateText(mItem, "NGUI/Font/num", ""+tTarget.point,45.6f,-7,7,22,UIWidget.Pivot.Right,0,4209818623u);
					tPointValue.SetOutline( 1093014271u, 1, 1);
					
					//战斗按钮
					RgContainer tFightCont = RgCreator.CreateContainer(mItem, "tFightCont", 0, 1, 2, 0);
					
					//战斗按钮背景图
					RgSprite tFightBg = RgCreator.CreateSprite(tFightCont, "internalNGUI/Atlas/Base/Base", "bg_4",300,0,2,UIWidget.Pivot.Center,0);
					
					//可以攻打，显示战斗的字样
					if(tTarget.atk != 0)
					{
						RgSprite start_Icon = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "start_icon",132,0,2,UIWidget.Pivot.Center,0);
						RgLabel start_txt = RgCreator.CreateText(mItem, "NGUI/Font/num", "+"+tTarget.honor, 185f,-4.8f,7,25,UIWidget.Pivot.Left,0,4209818623u);
						
						RgSprite tIconBattle = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", UtilUI.GetPngByIdSmall(2004),285,17.3f,6,UIWidget.Pivot.Center,0);
						tIconBattle.SetScale ( 0.5f );
						RgSprite tFightWord = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Text/Text", "zhandou",300.7f,-20.8f,6,UIWidget.Pivot.Center,0);
						
						RgLabel tFightPower =  RgCreator.CreateText(mItem, "NGUI/Font/num", tTarget.power+"", 315.2f, 15.4f, 7, 25, UIWidget.Pivot.Center, 0, 4209818623u);

						UIEventListener tFight = tFightBg.GetEventLis(false, true);
						tFight.parameter = _index;
						// A click starts the fight checks. Press and release show and hide the
						// highlight.
						tFight.onClick += FightOtherClick;
						tFight.onPress += FightPress;
					}
					else
					{
						//胜利的字样
						RgSprite tWin = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Text/Text", "shengli", 300.7f, 0,6,UIWidget.Pivot.Center, 0);
						
						
						RgTexture tHasArrive = RgCreator.CreateTexture(mItem, "internalNGUI/Textures/panel_6", "panel_6", 0, 0, 1, UIWidget.Pivot.Center);
						tHasArrive.SetColor( 64u  );
					}
					
				}, (i+1)*0.03f,new object[]{i,mItem});
				// The container is registered right away, even though its contents are drawn
				// later, so FightPress can find it by index.
				itemDic.Add(i,mItem);
			}
			
			//刷新时间按钮
			if(pvpUser.rftime>0){
				RgSprite tTimeIcon = RgCreator.CreateSprite(mFightOtherBtn, "internalNGUI/Atlas/Base/Base", "flag_17",136,206,9,UIWidget.Pivot.Center,0);
				mTimeTxt = RgCreator.CreateText(mFightOtherBtn, "NGUI/Font/num", "", 164, 204, 10, 30, UIWidget.Pivot.Left, 0, 4209818623u);
				RgSprite tGemIcon = RgCreator.CreateSprite(mFightOtherBtn, "internalNGUI/Atlas/Base/Base", "gem_icon",296.1f,206,9,UIWidget.Pivot.Center,0);
				tGemIcon.SetScale ( 0.6f );
				RgLabel tNum = RgCreator.CreateText(mFightOtherBtn, "NGUI/Font/num", ""+Dt.inst.dPVP.pvpuser.rfgold, 320.5f, 204, 10, 26, UIWidget.Pivot.Left, 0, 4209818623u);
				tNum.SetOutline( 255u, 1, 1);
				RgSprite tChongzhi = RgCreator.CreateSprite(mFightOtherBtn, "internalNGUI/Atlas/Text/Text", "shuaxin",396,206,10,UIWidget.Pivot.Center,0);
				UtilUI.CountDown(mFightOtherBtn,pvpUser.rftime,mTimeTxt,delegate(){
					tTimeIcon = UtilG.Destory<RgSprite>(tTimeIcon);
					mTimeTxt = UtilG.Destory<RgLabel>(mTimeTxt);
					tGemIcon = UtilG.Destory<RgSprite>(tGemIcon);
					tNum = UtilG.Destory<RgLabel>(tNum);
					tChongzhi.SetPos ( new Vector3( 269  ,206 ,0), false);
				}
				);
				
			
				// The first call creates the decrement callback. Later calls take the existing one
				// off before adding it back, so it never runs twice.
				if( mTimeDown == null )
				{
					mTimeDown = delegate() {
						
						// Lowers the shared rftime by one each second. At zero it unregisters
						// itself, so UpdateTimeClick later sees the refresh as free.
						if( Dt.inst.dPVP.pvpuser.rftime <= 0 )
						{
							mWinPk.UnRegisterTimedUpdate( mTimeDown );
						}
						else
						{
							Dt.inst.dPVP.pvpuser.rftime--;
						}
					};
					mWinPk.RegisterTimedUpdate( mTimeDown, 1.0f, false );
				}
				else
				{
					mWinPk.UnRegisterTimedUpdate( mTimeDown );
					mWinPk.RegisterTimedUpdate( mTimeDown, 1.0f, false );
					
				}
			}else{
				RgSprite tRefreshIcon = RgCreator.CreateSprite(mFightOtherBtn, "internalNGUI/Atlas/Text/Text", "shuaxin",269,206,10,UIWidget.Pivot.Center,0);
			}
		}
		
		private void ClickHead(GameObject _obj)
		{
			int _index = (int)RgView.GetListener( _obj ).parameter;
			mHerosIdx = _index;
			// Asks for the chosen player's defence data, sending that player's id as fid.
			// PlayerHeros, which reads mHerosIdx, draws the popup from the response in dFriendDef.
			RgNetwork.SendHttp(mRt, "fdefence","&fid="+Dt.inst.dPVP.pvpuser.list[_index].id, 2);
		}
		
		public void PlayerHeros()
		{
			mContPlayer = UtilG.Destory<RgContainer>(mContPlayer);
			// The popup is parented to the list mask, so RemovePKMask also removes it along with
			// the list.
			mContPlayer = RgCreator.CreateContainer(mPkMask, "mContPlayerMask", 0, 0, 0, 0);
			mContPlayer.SetPanel(false).depth = 6;
			mContPlayer.SetPanel(false).sortingOrder = 5;
			
			// The popup sits 12 units below the chosen row. For example, index 2 gives 125 - 194 =
			// -69.
			RgSprite tBg = RgCreator.CreateSprite(mContPlayer, "internalNGUI/Atlas/Base/Base", "panel_box_3", 80, 125 - mHerosIdx*97, 3, UIWidget.Pivot.Center, 0);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(448 ,105);
			
			//做个拦截用的白图
			RgSprite tWhiteBg = RgCreator.CreateSprite(mContPlayer, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 1, UIWidget.Pivot.Center, 0);
			tWhiteBg.SetStyle(UIBasicSprite.Type.Sliced);
			tWhiteBg.SetWH(1000 ,700);
			tWhiteBg.SetAlpha(0.01f);
			UIEventListener tWhiteBgClick = tWhiteBg.GetEventLis(false, false);
			tWhiteBgClick.onClick += ClickWhite;
			
			// An empty defence string shows text 823 instead of unit icons.
			if(String.IsNullOrEmpty(Dt.inst.dFriendDef.defence))
			{
				RgLabel tTips = RgCreator.CreateText(mContPlayer, Lang.inst().Get(2, 823), 80, 125 - mHerosIdx*97, 7, 26, UIWidget.Pivot.Center, 0, 4209818623u);
			}
			else
			{
				RDFriendDef tFriend = Dt.inst.dFriendDef;
				string[] units = null;
				// Defence is a comma-separated list of unit kind ids. Each item goes through
				// int.Parse, so every item must be numeric.
				units = Dt.inst.dFriendDef.defence.Split(new char[] { ',' });
				
				for(int i=0;i<units.Length;i++)
				{
					// Icons are 88 units apart starting at x = -95, so the fourth icon is at 169.
					RgContainer	tIconCont = RgCreator.CreateContainer(mContPlayer, "tIconCont", ( - 95)+i*88,125 - mHerosIdx*97, 6, 0);
					//背景框
					RgSprite tIconBg = RgCreator.CreateSprite(tIconCont, "internalNGUI/Atlas/Base/Base", "head_frame", 0, 0, 7, UIWidget.Pivot.Center, 0);
					RDUnit tItem = RDUnit.GetBaseByKindId(int.Parse(units[i]));
					//创建头像
					UtilIcon.GetUnitIconImage(tItem, tIconCont, 0, 0, 3);	
				}
			}
		}
		
		private void ClickWhite(GameObject _obj)
		{
			mContPlayer = UtilG.Destory<RgContainer>(mContPlayer);
		}
		
		
		//打开乱军叛军界面
		private void FightNPC()
		{
			itemDic.Clear();
				
				// Reads the NPC list from dPVP.pvpsys if it exists, otherwise from dPVPSys, and
				// otherwise from an empty RDPVPSys.
				List<RDPVPSys.RDPVPSysItem> pvpSysList = new List<RDPVPSys.RDPVPSysItem>();
				RDPVPSys pvpSys = new RDPVPSys();
				if(Dt.inst.dPVP != null && Dt.inst.dPVP.pvpsys != null)
				{
					pvpSys = Dt.inst.dPVP.pvpsys;
				}
				else if(Dt.inst.dPVPSys != null)
				{
					pvpSys = Dt.inst.dPVPSys;
				}
				pvpSysList = pvpSys.list;
				mNpcList = pvpSysList;
			
				// With no NPC entries it returns before touching the header or the mask.
				if(pvpSysList.Count <= 0)
				{
					return;
				}
			
				mFightOtherBtn = UtilG.Destory<RgContainer>(mFightOtherBtn);
			
				RemovePKMask();
				
					
				//装载容器的遮罩mask
				mPkMask = UtilUI.CreateMask(mWinPk,  new Vector3( 74, 11, 0), new Vector4( 0, 0, 720, 434 ),  4, 4, true, new Vector2() );
			
				for(int i=0;i<pvpSysList.Count;i+=1)
				{
					//创建cell
					RgContainer mItem = RgCreator.CreateContainer(mPkMask, "mItem",0, 170 - i*95, 0, 0);
					mItem.RegisterDelay(delegate(object[] _params){
						int _index = (int)_params[0];
						RgContainer tItem = (RgContainer)_params[1];
						RDPVPSys.RDPVPSysItem npc = pvpSysList[_index];
						//背景
						RgSprite tItemBg = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "panel_bg_1",0,0,1,UIWidget.Pivot.Center,0);
						tItemBg.SetStyle(UIBasicSprite.Type.Sliced);
						tItemBg.SetWH(718,90);
						tItemBg.SetDragScroll(mPkMask.parent.tf);
						UIEventListener mBgClick = tItemBg.GetEventLis(false, true ,mItem);
						UtilUI.SetBoredTips(this, mBgClick, Lang.inst().Get(2, 822) );
						tItemBg.SetOffsetBoxCollider( new Vector2(0,10));
						
						
						//玩家信息
						RgContainer tInfoCont = RgCreator.CreateContainer(mItem, "mPlayerInfo", 0, 0, 0, 0);
						
						//玩家头像
						
						RDUnit tHero = RDUnit.GetBaseByKindId( npc.bossId );
						
						KeyValuePair<string, string> tInfo = UtilItem.GetUnitIconInfo ( tHero );
						
						RgSprite tIcon = RgCreator.CreateSprite(tInfoCont, tInfo.Value, tInfo.Key, -305, 0, 3, UIWidget.Pivot.Center, 0);

						
						//头像边框
						RgSprite tIconBg = RgCreator.CreateSprite(tInfoCont, "internalNGUI/Atlas/Base/Base", "head_frame",-305,0,4,UIWidget.Pivot.Center,0);
						
						//玩家等级
						RgLabel cjLabel=RgCreator.CreateText(tInfoCont, "LV. "+npc.curLevel.lv,-256.4f,13,7,20,UIWidget.Pivot.Left,0,4209818623u);
						cjLabel.SetOutline( 1093014271u, 1, 1);
						
						//玩家名字
						RgLabel nameLabel=RgCreator.CreateText(tInfoCont, npc.bossName+"",-256.4f,-24,7,20,UIWidget.Pivot.Left,0,4209818623u);
						nameLabel.SetOutline( 1093014271u, 1, 1);
						
						// The stage record for the entry's pid. Its consumpPVP is the cost shown
						// on the fight button, and FightNPCClick checks against it.
						RDMap.Levels level = RDMap.GetLevelById(npc.pid);
						
						//挑战次数已经用完,添加遮罩表示战斗过了
						if(npc.time < 0)
						{
							RgSprite tBgCover = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "panel_bg_1",0,0,10,UIWidget.Pivot.Center,0);
							tBgCover.SetStyle(UIBasicSprite.Type.Sliced);
							tBgCover.SetColor(Color.black);
							tBgCover.SetWH(718,90);
							tBgCover.SetAlpha(0.3f);
							
							RgSprite tFightBg = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "bg_4",300,0,3,UIWidget.Pivot.Center,0);
							
							//左侧标签
							RgSprite tTag = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "lock_ed", 15, 0, 6, UIWidget.Pivot.Center, 0);
							
							RgSprite tLastComplete = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "lock_1", 300, 0, 6, UIWidget.Pivot.Center, 0);
						}
						//可以挑战
						else if(npc.time == 0)
						{
							RgContainer tFightCont = RgCreator.CreateContainer(mItem, "tFightCont", 0, 1, 2, 0);
							
							//战斗按钮背景图
							RgSprite tFightBg = RgCreator.CreateSprite(tFightCont, "internalNGUI/Atlas/Base/Base", "bg_4",300,0,3,UIWidget.Pivot.Center,0);
							
							RgSprite tStart_Icon = RgCreator.CreateSprite(tFightCont, "internalNGUI/Atlas/Base/Base", UtilUI.GetPngByIdSmall(2004),285,17.3f,5,UIWidget.Pivot.Center,0);
							tStart_Icon.SetScale( 0.55f );
							
							RgSprite tFightWord = RgCreator.CreateSprite(tFightCont, "internalNGUI/Atlas/Text/Text", "zhandou",300.7f,-20.8f,10,UIWidget.Pivot.Center,0);
							RgLabel tFightPower =  RgCreator.CreateText(tFightCont, "NGUI/Font/num", ""+level.consumpPVP, 315.2f, 15.4f, 7, 25, UIWidget.Pivot.Center, 0, 4209818623u);
							
							RgSprite tAwardBg = RgCreator.CreateSprite(tFightCont, "internalNGUI/Atlas/Base/Base", "panel_bg_9",115,0,3,UIWidget.Pivot.Center,0);
							tAwardBg.SetStyle(UIBasicSprite.Type.Sliced);
							tAwardBg.SetWH(250,70);
							
							//宝石
							RgSprite tGemIcon = RgCreator.CreateSprite(tFightCont, "internalNGUI/Atlas/Base/Base", "gem_icon",142,-1.5f,5,UIWidget.Pivot.Center,0);
							tGemIcon.SetScale ( 0.6f );
							RgLabel Icon_gem= RgCreator.CreateText(tFightCont, "NGUI/Font/num", "+"+npc.awardGem,172,-2,7,25,UIWidget.Pivot.Left,0,4209818623u);
							
							//ICON 图标
							RgSprite tStar_Icon1 = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "start_icon",24,-1.5f,5,UIWidget.Pivot.Center,0);
							tStar_Icon1.SetScale ( 0.6f );
							RgLabel icon_honour = RgCreator.CreateText(mItem, "NGUI/Font/num", "+"+npc.awardHonor, 56, -2, 7, 25, UIWidget.Pivot.Left, 0, 4209818623u);
							
							UIEventListener tFight = tFightBg.GetEventLis(false, true);
							tFight.parameter = _index;
							tFight.onClick += FightNPCClick;
							tFight.onPress += FightPress;
						}
						//倒计时
						else if(npc.time > 0)
						{
							RgSprite tFightBg = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "bg_60",300,0,3,UIWidget.Pivot.Center,0);
							
							//挑战图标
							RgSprite tFightIcon = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "flag_8",-153,0,4,UIWidget.Pivot.Center,0);

							
							//刷新次数
							RgLabel tLeftTime = RgCreator.CreateText(mItem, "NGUI/Font/num", npc.time+"", -72, 0, 7, 25, UIWidget.Pivot.Center, 0, 4209818623u);
							tLeftTime.SetColor( 1093807615u );
							tLeftTime.CancelOutline();
							RgSprite tFightTime = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Text/Text", "zhengzaizhunbei",300.7f,-1.9f,10,UIWidget.Pivot.Center,0);
							RgSprite tAwardBg = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "panel_bg_9",115,0,3,UIWidget.Pivot.Center,0);
							tAwardBg.SetStyle(UIBasicSprite.Type.Sliced);
							tAwardBg.SetWH(250,70);
							
							//宝石
							RgSprite tGemIcon = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "gem_icon",142,-1.5f,5,UIWidget.Pivot.Center,0);
							tGemIcon.SetScale ( 0.6f );
							RgLabel Icon_gem= RgCreator.CreateText(mItem, "NGUI/Font/num", "+"+npc.awardGem,185,-4.8f,7,25,UIWidget.Pivot.Left,0,4209818623u);			
							
							//ICON 图标
							RgSprite tStar_Icon1 = RgCreator.CreateSprite(mItem, "internalNGUI/Atlas/Base/Base", "start_icon",24,-1.5f,5,UIWidget.Pivot.Center,0);
							tStar_Icon1.SetScale ( 0.6f );
							RgLabel icon_honour = RgCreator.CreateText(mItem, "NGUI/Font/num", "+"+npc.awardHonor, 67, -4.8f, 7, 25, UIWidget.Pivot.Left, 0, 4209818623u);
							
							//计时器更新
							MDele.MCallback tUpdateItemFun=delegate()
							{
								UtilG.Log("时间到了！！！");
								RgNetwork.SendHttp(mRt, "pvpsys","", 0);
							};
							
							
							UtilUI.CountDown(mItem, npc.time, tLeftTime, tUpdateItemFun,true);
							
						}
						
					}, (i+1)*0.03f,new object[]{i,mItem});
					
					itemDic.Add(i,mItem);
				
			
			}
				

		}
		
		//打开战斗回顾
		public void FightRecord()
		{
			// The record tab clears itemDic so revenge buttons can be highlighted by their row
			// index.
			itemDic.Clear();
			mFightOtherBtn = UtilG.Destory<RgContainer>(mFightOtherBtn);
						
			mPkMask = UtilG.Destory<RgContainer>(mPkMask);
			// This tab builds its mask directly, without RemovePKMask, and draws all rows at once
			// rather than one after another.
			mPkMask = UtilUI.CreateMask(mWinPk, new Vector3(74, 13), new Vector4(0, 0, 720, 434), 4, 4);
			
			if(Dt.inst.dPVP.pvprecord.otherList != null)
			{
				List<RDPVPRecord.RDPVPRecordItem> tList = Dt.inst.dPVP.pvprecord.otherList;
				for(int i = 0;i < tList.Count;i++)
				{
					// Record rows are 95 units apart starting at y = 158.
					RgContainer tItemCont  = RgCreator.CreateContainer(mPkMask, "mItem", 0, 158 - i*95, 0, 0);
					RgSprite tItemBg = RgCreator.CreateSprite(tItemCont, "internalNGUI/Atlas/Base/Base", "panel_bg_1",0,0,1,UIWidget.Pivot.Center,0);
					tItemBg.SetStyle(UIBasicSprite.Type.Sliced);
					tItemBg.SetWH(718,90);
					tItemBg.SetDragScroll(mPkMask.parent.tf);
					UIEventListener mBgClick = tItemBg.GetEventLis(false, true ,tItemCont);
					
					UtilUI.SetBoredTips(this, mBgClick, Lang.inst().Get(2, 822) );
					tItemBg.SetOffsetBoxCollider( new Vector2(0,10));
					
					//玩家信息
					RgContainer tInfoCont = RgCreator.CreateContainer(tItemCont, "mPlayerInfo", 0, 0, 0, 0);
					
					//玩家头像
					RDUnit tHero = new RDUnit();
					tHero = RDUnit.GetBaseByKindId( Dt.inst.dPVP.pvprecord.otherList[i].headid );

			
					
					KeyValuePair<string, string> tInfo = UtilItem.GetUnitIconInfo ( tHero );
					
					RgSprite tIcon = RgCreator.CreateSprite(tInfoCont, tInfo.Value, tInfo.Key, -305, 0, 3, UIWidget.Pivot.Center, 0);
					

					
					//头像边框
					RgSprite tIconBg = RgCreator.CreateSprite(tInfoCont, "internalNGUI/Atlas/Base/Base", "head_frame",-305,0,4,UIWidget.Pivot.Center,0);
					
					//玩家等级
					RgLabel cjLabel=RgCreator.CreateText(tInfoCont, "LV. "+tList[i].lv,-256.4f,13,7,20,UIWidget.Pivot.Left,0,4209818623u);
					cjLabel.SetOutline( 1093014271u, 1, 1);
					//玩家名字
					RgLabel nameLabel=RgCreator.CreateText(tInfoCont,tList[i].name+"",-256.4f,-24,7,20,UIWidget.Pivot.Left,0,4209818623u);
					nameLabel.SetOutline( 1093014271u, 1, 1);
					itemDic.Add(i,tItemCont);
					//防守战斗
					if(tList[i].def == 0)
					{
						RgLabel tDefenceDesc = RgCreator.CreateText(tItemCont, Lang.inst().Get(2, 824), -20, 15, 7, 22, UIWidget.Pivot.Center, 0, 4209818623u);
						tDefenceDesc.SetOutline( 1093014271u, 1, 1);
					}
					//进攻战斗
					else if(tList[i].def == 1)
					{
						RgLabel tFightDesc = RgCreator.CreateText(tItemCont, Lang.inst().Get(2, 825), -20, 15, 7, 22, UIWidget.Pivot.Center, 0, 4209818623u);
						tFightDesc.SetOutline( 1093014271u, 1, 1);
					}
					//战斗回合
					RgLabel tDefenceDesc2 = RgCreator.CreateText(tItemCont, "("+tList[i].time+")", -20, -21, 7, 22, UIWidget.Pivot.Center, 0, 4209818623u);
					tDefenceDesc2.SetOutline( 1093014271u, 1, 1);
					
					RgSprite spr4 = RgCreator.CreateSprite(tItemCont, "internalNGUI/Atlas/Base/Base", "bg_4",300,0,3,UIWidget.Pivot.Center,0);
					
					//失败
					if(tList[i].rev == 0)
					{
						RgTexture tHasArrive = RgCreator.CreateTexture(tItemCont, "internalNGUI/Textures/panel_6", "panel_6", 0, 0, 1, UIWidget.Pivot.Center);
						tHasArrive.SetColor( 64u  );
						RgSprite tFail = RgCreator.CreateSprite(tItemCont, "internalNGUI/Atlas/Text/Text", "fuchoushibai",300.7f,0,6,UIWidget.Pivot.Center,0);
					}
					//胜利
					else if(tList[i].rev == 1)
					{
						RgTexture tHasArrive = RgCreator.CreateTexture(tItemCont, "internalNGUI/Textures/panel_6", "panel_6", 0, 0, 1, UIWidget.Pivot.Center);
						tHasArrive.SetColor( 64u  );
						RgSprite tSuccess = RgCreator.CreateSprite(tItemCont, "internalNGUI/Atlas/Text/Text", "fuchouchenggong",300.7f,0,6,UIWidget.Pivot.Center,0);
					}
					//报仇
					else if(tList[i].rev == -1)
					{
						RgSprite tPoint = RgCreator.CreateSprite(tItemCont, "internalNGUI/Atlas/Base/Base", "bg_61",154,0,3,UIWidget.Pivot.Center,0);
						//红警浮分图片
						RgSprite tPointIcon = RgCreator.CreateSprite(tItemCont, "internalNGUI/Atlas/Base/Base", "start_icon",132,0,4,UIWidget.Pivot.Center,0);
						//增加的红警词数
						RgLabel tPointAdd = RgCreator.CreateText(tItemCont, "NGUI/Font/num", "+"+tList[i].honor, 185f,-4.8f,7,25,UIWidget.Pivot.Left,0,4209818623u);
						
						RgSprite tIconBattle = RgCreator.CreateSprite(tItemCont, "internalNGUI/Atlas/Base/Base", UtilUI.GetPngByIdSmall(2004),285,17.3f,6,UIWidget.Pivot.Center,0);
						tIconBattle.SetScale ( 0.5f );
						RgSprite tFightWord = RgCreator.CreateSprite(tItemCont, "internalNGUI/Atlas/Text/Text", "fuchou",300.7f,-18.8f,10,UIWidget.Pivot.Center,0);
						RgLabel tFightPower =  RgCreator.CreateText(tItemCont, "NGUI/Font/num", tList[i].power+"", 315.2f, 15.4f, 7, 25, UIWidget.Pivot.Center, 0, 4209818623u);
						
						UIEventListener tFight = spr4.GetEventLis(false, true);
						// RevengeClick uses this index to read back the record from
						// pvprecord.otherList.
						tFight.parameter = i;
						tFight.onClick += RevengeClick;
						tFight.onPress += FightPress;
					}
				}
			}
			
			// A null or empty record list shows text 821 inside the mask.
			if(Dt.inst.dPVP.pvprecord.otherList == null || Dt.inst.dPVP.pvprecord.otherList.Count == 0)
			{
				RgLabel tTips = RgCreator.CreateText(mPkMask, Lang.inst().Get(2, 821), -79, -5, 9, 24, UIWidget.Pivot.Left, 0, 4209818623u);
			}
		}
		
		//查看世界排名
		private void WorldRank()
		{
			mFightOtherBtn = UtilG.Destory<RgContainer>(mFightOtherBtn);
			
			RemovePKMask();
			
			//装载容器的遮罩mask
			mPkMask = UtilUI.CreateMask(mWinPk, new Vector3(74, 11),  new Vector4(0, 0, 720, 434), 4, 4);
			
			// Copies the ranking list because CreateRankList removes items from the front as it
			// draws. Working on a copy leaves Dt.inst.dPVP.pvprank.list unchanged.
			List<RDPVPRank.RDPVPRankItem> tWolrdRankList = new List<RDPVPRank.RDPVPRankItem>();
			for(int i=0;i<Dt.inst.dPVP.pvprank.list.Count;i++)
			{
				tWolrdRankList.Add(Dt.inst.dPVP.pvprank.list[i]);
			}
			int tIndex = 0;
			// Starts at index 0 at y = 158, with depth 1.
			CreateRankList(mPkMask, tIndex, 0, 158,1,tWolrdRankList);
		}
		
		//创建想世界排名列表
		private void CreateRankList(RgContainer _parent,int _index,float _x,float _y,int _depth,List<RDPVPRank.RDPVPRankItem> _list)
		{
			// A null or empty list draws nothing and schedules nothing.
			if(_list == null)
			{
				return;
			}
			if(_list.Count <= 0)
			{
				return;
			}
			
			// Draws one item every 0.03 seconds. Each delayed call draws the first item, removes
			// it, then schedules itself again for the rest. The third item lands at 158 - 2*95 =
			// -32.
			_parent.RegisterDelay(delegate() {
				CreateRankItem(_parent,_list[0],_x,_y-_index*95,_depth);
				//Y坐标用的index控制，所以外面需要一个index给递归控制
				_index++;
				//delete当前index对应的元素
				_list.RemoveAt(0);
				
				if(_list.Count>0){
					CreateRankList(_parent,_index,_x,_y,_depth,_list);
				}
			},0.03f);
		}
		
		private void CreateRankItem(RgContainer _parent,RDPVPRank.RDPVPRankItem _data,float _x,float _y,int _depth)
		{
			// The row is parented to mPkMask, so RemovePKMask removes it.
			RgContainer tItemCont  = RgCreator.CreateContainer(mPkMask, "mItem", _x, _y, _depth, 0);
			RgSprite tItemBg = RgCreator.CreateSprite(tItemCont, "internalNGUI/Atlas/Base/Base", "panel_bg_1",0,0,1,UIWidget.Pivot.Center,0);
			tItemBg.SetStyle(UIBasicSprite.Type.Sliced);
			tItemBg.SetWH(718,90);
			tItemBg.SetDragScroll(mPkMask.parent.tf);
			UIEventListener mBgClick = tItemBg.GetEventLis(false, true ,tItemCont);
			
			UtilUI.SetBoredTips(this, mBgClick, Lang.inst().Get(2, 822) );
			tItemBg.SetOffsetBoxCollider( new Vector2(0,10));
			
			RgSprite tInfoBg = RgCreator.CreateSprite(tItemCont, "internalNGUI/Atlas/Base/Base", "panel_bg_9",221.3f,0,3,UIWidget.Pivot.Center,0);
			tInfoBg.SetStyle(UIBasicSprite.Type.Sliced);
			tInfoBg.SetWH(250,70);
			
			
			//玩家信息
			RgContainer tInfoCont = RgCreator.CreateContainer(tItemCont, "mPlayerInfo", 0, 0, 0, 0);
			// A headid of zero leaves out the portrait and its frame.
			if(_data.headid != 0){
				//玩家头像
				RDUnit tHero = RDUnit.GetBaseByKindId( _data.headid );
				
				KeyValuePair<string, string> tInfo = UtilItem.GetUnitIconInfo ( tHero );
				
				RgSprite tIcon = RgCreator.CreateSprite(tInfoCont, tInfo.Value, tInfo.Key, -305, 0, 4, UIWidget.Pivot.Center, 0);
				
				//头像边框
				RgSprite tIconBg = RgCreator.CreateSprite(tInfoCont, "internalNGUI/Atlas/Base/Base", "head_frame",-305,0,5,UIWidget.Pivot.Center,0);
			}
			//玩家等级
			RgLabel cjLabel=RgCreator.CreateText(tInfoCont, "LV. "+_data.lv,-256.4f,13,7,20,UIWidget.Pivot.Left,0,4209818623u);
			cjLabel.SetOutline( 1093014271u, 1, 1);
			//玩家名字
			RgLabel nameLabel=RgCreator.CreateText(tInfoCont,_data.name+"",-256.4f,-24,7,20,UIWidget.Pivot.Left,0,4209818623u);
			nameLabel.SetOutline( 1093014271u, 1, 1);
			RgSprite tPointIcon = RgCreator.CreateSprite(tItemCont, "internalNGUI/Atlas/Base/Base", "jifen", -56, -7, 3, UIWidget.Pivot.Center, 0);
			RgLabel tPointValue = RgCreator.CreateText(tItemCont, "NGUI/Font/num", ""+_data.point,45.6f,-7,7,22,UIWidget.Pivot.Right,0,4209818623u);
			tPointValue.SetOutline( 1093014271u, 1, 1);

			RgLabel jifen=RgCreator.CreateText(tItemCont, Lang.inst().Get(2, 826),178,0,7,24,UIWidget.Pivot.Center,0,4209818623u);
			jifen.SetOutline( 1093014271u, 1, 1);
			// Ranks 1 to 3 get their own medal and numeral sprites. Any other rank is printed as a
			// number.
			if(_data.rank == 1)
			{
				RgSprite tFirst = RgCreator.CreateSprite(tItemCont, "internalNGUI/Atlas/Base/Base", "medal_8", 252, 0, 4, UIWidget.Pivot.Center, 0);
				tFirst.SetScale(0.7f);
				RgSprite tMedal = RgCreator.CreateSprite(tItemCont, "internalNGUI/Atlas/Base/Base", "num1_1", 249, -2, 5, UIWidget.Pivot.Center, 0);
			}
			else if(_data.rank == 2)
			{
				RgSprite tFirst = RgCreator.CreateSprite(tItemCont, "internalNGUI/Atlas/Base/Base", "medal_9", 252, 0, 4, UIWidget.Pivot.Center, 0);
				tFirst.SetScale(0.7f);
				RgSprite tMedal = RgCreator.CreateSprite(tItemCont, "internalNGUI/Atlas/Base/Base", "num1_2", 250, -2, 5, UIWidget.Pivot.Center, 0);
			}
			else if(_data.rank == 3)
			{
				RgSprite tFirst = RgCreator.CreateSprite(tItemCont, "internalNGUI/Atlas/Base/Base", "medal_10", 252, 0, 4, UIWidget.Pivot.Center, 0);
				tFirst.SetScale(0.7f);
				RgSprite tMedal = RgCreator.CreateSprite(tItemCont, "internalNGUI/Atlas/Base/Base", "num1_3", 250, -2, 5, UIWidget.Pivot.Center, 0);
			}
			else
			{
				RgLabel tFirst = RgCreator.CreateText(tItemCont, "NGUI/Font/num", ""+_data.rank , 252, 0, 7, 24, UIWidget.Pivot.Center, 0, 4209818623u);
				tFirst.SetOutline( 1093014271u, 1, 1);
			}
			// Hides every child first, then fades each one to full opacity over 0.2 seconds.
			foreach(RgView tChild in tItemCont.mChidrenList){
				tChild.SetAlpha(0);
			}
			foreach(RgView tChild in tItemCont.mChidrenList){
				// Copying into a local gives each closure its own child, whatever foreach capture
				// rules apply.
				RgView tChildTmp = tChild;
				
				TweenColor tTween =  tChildTmp.SetTweenTowardAlpha(1,.2f,UITweener.Style.Once);
				EventDelegate.Add(tTween.onFinished, delegate() {
					//淡入记得恢复
					tChildTmp.SetAlpha(1);
					UnityEngine.Object.Destroy(tTween);
				});
			}
		}
		
		//一周回顾
		private void WeekReward()
		{
			// Clears the id-to-row map so this tab's rows can be added again.
			weeklyDic.Clear();
			mFightOtherBtn = UtilG.Destory<RgContainer>(mFightOtherBtn);
			
			RemovePKMask();
			
			//装载容器的遮罩mask
			mPkMask = UtilUI.CreateMask(mWinPk, new Vector3(74, 11),  new Vector4(0, 0, 720, 434), 4, 4);
			
			// Award entries keyed by id. Row positions come from these keys, not from the order of
			// the loop.
			Dictionary<int, RDPVPWeeklyAward.RDPVPWeeklyAwardItem> awardDic = RDPVPWeeklyAward.GetAll();
			
			int i = 0;
			foreach (int appIdx in awardDic.Keys){
				
				// The row's y comes from its award id: id 1 is at 165 and id 3 is at 165 - 210 =
				// -45. The loop counter only sets the draw delay.
				RgContainer tItem  = RgCreator.CreateContainer(mPkMask, "mItem", 0, 165 - (appIdx -1)*105, 0, 0);
				tItem.RegisterDelay(delegate(object[] _params) {
					RgContainer _tItem = (RgContainer)_params[0];
					int _index = (int)_params[1];
					// Looks up the entry again by the key passed in params. The key is the award
					// id, so the same id as the row.
					RDPVPWeeklyAward.RDPVPWeeklyAwardItem tData = awardDic[_index];	
					
					RgSprite Bg = RgCreator.CreateSprite(tItem, "internalNGUI/Atlas/Base/Base", "panel_bg_1",0,0,0,UIWidget.Pivot.Center,0);
					Bg.SetStyle(UIBasicSprite.Type.Sliced);
					Bg.SetWH(718,100);
					Bg.SetDragScroll(mPkMask.parent.tf);
					UIEventListener mBgClick = Bg.GetEventLis(false, true, tItem);
					
					UtilUI.SetBoredTips(this, mBgClick, Lang.inst().Get(2, 822) );
					
					Bg.SetOffsetBoxCollider( new Vector2(0,10));
					
					
					//粉色的头部
					RgSprite Spr5=RgCreator.CreateSprite(tItem,"internalNGUI/Atlas/Base/Base","flag_76",-298,0,3,UIWidget.Pivot.Center,0);
					//头像框
					RgSprite Spr80=RgCreator.CreateSprite(tItem,"internalNGUI/Atlas/Base/Base","panel_bg_9",-233,-18,3,UIWidget.Pivot.Left,0);
					Spr80.SetStyle(UIBasicSprite.Type.Sliced);
					Spr80.SetWH(338,48);
					//头像勋章
					RgContainer	mMedalCont = RgCreator.CreateContainer( tItem, "mMedal", -306, 0, 0, 0);
					
					
					string tMedalStr=string.Empty;
					
					string tStarStr=string.Empty;
					//勋章
					if(tData.titleId == 1)
					{
						tMedalStr="medal_1";
					}
					else if(tData.titleId == 2)
					{
						tMedalStr="medal_2";
						tStarStr = "star_3";		
					}
					else if(tData.titleId == 3)
					{
						tMedalStr="medal_3";
						tStarStr = "star_6";	
					}
					else if(tData.titleId == 4)
					{
						tMedalStr="medal_4";
						tStarStr = "star_4";		
					}
					else if(tData.titleId == 5)
					{
						tMedalStr="medal_6";
						tStarStr = "star_5";		
					}
					else if(tData.titleId == 6)
					{
						tMedalStr="medal_6";
					}
					RgSprite Medal = RgCreator.CreateSprite( mMedalCont, "internalNGUI/Atlas/Base/Base", tMedalStr,0,0,4,UIWidget.Pivot.Center,0); 
					//职称字样
					RgLabel Name= RgCreator.CreateText(tItem,  tData.name+"", -209, 27, 7, 22, UIWidget.Pivot.Left, 0, 4209818623u);
					Name.SetOutline( 1093014271u, 1, 1);
					
					RgSprite Star=null;
					RgSprite Star1=null;
					RgSprite Star2=null;
					
					
					//勋章的星级
					switch(tData.lv)
					{
					case 0:
						break;
					case 1:
						//stars
						Star = RgCreator.CreateSprite( mMedalCont, "internalNGUI/Atlas/Base/Base", tStarStr,59,3,4,UIWidget.Pivot.Center,0);
						Star1 = RgCreator.CreateSprite( mMedalCont, "internalNGUI/Atlas/Base/Base",  "star_7",49f,-13,4,UIWidget.Pivot.Center,0);
						Star2 = RgCreator.CreateSprite( mMedalCont, "internalNGUI/Atlas/Base/Base", "star_7",36,-29,4,UIWidget.Pivot.Center,0);
						
						break;
					case 2:
						Star = RgCreator.CreateSprite( mMedalCont, "internalNGUI/Atlas/Base/Base", tStarStr,59,3,4,UIWidget.Pivot.Center,0);
						Star1 = RgCreator.CreateSprite( mMedalCont, "internalNGUI/Atlas/Base/Base", tStarStr,49,-13,4,UIWidget.Pivot.Center,0);
						Star2 = RgCreator.CreateSprite( mMedalCont, "internalNGUI/Atlas/Base/Base",  "star_7",36,-29,4,UIWidget.Pivot.Center,0);
						break;
					case 3:
						Star = RgCreator.CreateSprite( mMedalCont, "internalNGUI/Atlas/Base/Base", tStarStr,59,3,4,UIWidget.Pivot.Center,0);
						Star1 = RgCreator.CreateSprite( mMedalCont, "internalNGUI/Atlas/Base/Base", tStarStr,49,-13,4,UIWidget.Pivot.Center,0);
						Star2 = RgCreator.CreateSprite( mMedalCont, "internalNGUI/Atlas/Base/Base", tStarStr,36,-29,4,UIWidget.Pivot.Center,0);
						break;
					}
					//勋章的item
					int index=0;
					float gridX = 62;
					float ItemX = 326 - index*gridX ;
					float ItemY = -12;
					RgContainer	mJiangliItem = RgCreator.CreateContainer( tItem, "mJiangliItem", 326 - index*gridX, ItemY, 0, 0);
					mJiangliItem.SetScale ( 0.7f );
					RgSprite Item = RgCreator.CreateSprite( mJiangliItem, "internalNGUI/Atlas/Base/Base", "item_1",0,0,3,UIWidget.Pivot.Center,0);
					RgSprite Item_Bg = RgCreator.CreateSprite( mJiangliItem, "internalNGUI/Atlas/Base/Base",  "head_frame",0,0,4,UIWidget.Pivot.Center,0);
					RgLabel Item_Num1 = RgCreator.CreateText(mJiangliItem,  "NGUI/Font/num", "x"+tData.awardMnyValue, 0, -23, 7, 20, UIWidget.Pivot.Center, 0, 4209818623u);	
					Item_Num1.SetOutline( 1093014271u, 1, 1);
					index++;
					//防止报错
					if(tData.awardItemList.Count != 0)
					{
						//添加卡牌信息
						for(int Item2=0;Item2<tData.awardItemList.Count;Item2++)
						{
							RgContainer	mCard2 = RgCreator.CreateContainer( tItem, "mCard", 326 - index*gridX, ItemY, 0, 0);
							mCard2.SetScale ( 0.7f );
							UtilIcon.GetItemIcon(mCard2, tData.awardItemList[Item2], 0, 0, 4, true);
							RgLabel Item_Num2 = RgCreator.CreateText(mCard2,  "NGUI/Font/num", "x"+tData.awardItemList[Item2].count, 20, -23, 7, 20, UIWidget.Pivot.Center, 0, 4209818623u);	
							Item_Num2.SetOutline( 1093014271u, 1, 1);
							index++;
						}
						
					}
					if(tData.awardUnitList.Count != 0)
					{
						//添加卡牌信息
						for(int Item2=0;Item2<tData.awardUnitList.Count;Item2++)
						{
							RgContainer	mCard2 = RgCreator.CreateContainer( tItem, "mCard", 326 - index*gridX, ItemY, 0, 0);
							mCard2.SetScale ( 0.7f );
							RDUnit tUnit= tData.awardUnitList[Item2];
							// Tapping a reward unit opens its card through
							// UWinTool.ShowMonsterCard.
							UtilIcon.GetUnitIcon( tData.awardUnitList[Item2], mCard2,0, 0, 1, 1f,0,delegate(){
								UWinTool.ShowMonsterCard(this,null,null,1,1,0.0f,0.0f,10,tUnit);
							},false);
							
							// Unit counts are looked up by kindId, and only counts above zero get
							// a label.
							if(tData.awardUnitCountList[tUnit.kindId]>0){
								RgLabel itemUnitLabel = RgCreator.CreateText(mCard2,  "NGUI/Font/num", "x"+tData.awardUnitCountList[tUnit.kindId], 20, -23, 7, 20, UIWidget.Pivot.Center, 0, 4209818623u);	
								itemUnitLabel.SetOutline( 1093014271u, 1, 1);
							}
								
							index++;
						}
					}
					//获奖条件
					RgLabel Prompt = RgCreator.CreateText(tItem,  Lang.inst().Get(2, 827), 112, 33f, 5, 20, UIWidget.Pivot.Left, 0,4209818623u);
					// Each condition, rank or points, is shown only when its string is set.
					if(!string.IsNullOrEmpty(tData.ranking))
					{
						RgSprite start=RgCreator.CreateSprite(tItem,"internalNGUI/Atlas/Base/Base","flag_5",-41.8f,-17.4f,4,UIWidget.Pivot.Center,0);
						start.SetScale(0.8f);
						RgLabel RANKING= RgCreator.CreateText(tItem,  Lang.inst().Get(2, 828), -16.5f, -18, 7, 20,  UIWidget.Pivot.Left, 0, 4209818623u);
						RgLabel RankingNum = RgCreator.CreateText(tItem,  "NGUI/Font/num", ""+tData.ranking, 30, -18, 7, 20, UIWidget.Pivot.Left, 0, 4209818623u);	
						
					}
					if(!string.IsNullOrEmpty(tData.point))
					{
						RgSprite start=RgCreator.CreateSprite(tItem,"internalNGUI/Atlas/Base/Base","jifen",-200f,-19.5f,4,UIWidget.Pivot.Center,0);
						start.SetScale(0.6f);
						RgLabel RANKING= RgCreator.CreateText(tItem,  Lang.inst().Get(2, 829), -170, -18, 7, 20,  UIWidget.Pivot.Left, 0, 4209818623u);
						RgLabel RankingNum = RgCreator.CreateText(tItem,  "NGUI/Font/num", ""+tData.point, -125, -18, 7, 20, UIWidget.Pivot.Left, 0, 4209818623u);
					}
					
				}, (i+1)*0.03f,new object[]{tItem,appIdx});
				weeklyDic.Add(appIdx,tItem);
				i++;
				
			}
			
			//积分
			int tPointId = 14;
			foreach (int _index in awardDic.Keys) {
				if(!string.IsNullOrEmpty(awardDic[_index].ranking)){
					if(Dt.inst.dPVP.rank <= int.Parse(awardDic[_index].ranking) && Dt.inst.dPVP.point >= int.Parse(awardDic[_index].point)){
						tPointId = _index;
						break;
					}
				}else if(Dt.inst.dPVP.point>=int.Parse(awardDic[_index].point)){
					tPointId = _index;
					break;
				}
			}
			
			//删除计时器容器以前的容器
			mCurLv = UtilG.Destory<RgContainer>(mCurLv);
			
			// weeklyDic must hold the chosen id. The marker is added to the row container at once,
			// even though the row's contents are drawn after a delay.
			mCurLv = RgCreator.CreateContainer( weeklyDic[tPointId],"mCurLv", -56.8f, -1.5f, 0, 0);
			//箭头上侧的背景
			RgSprite tTimeBg = RgCreator.CreateSprite(mCurLv, "internalNGUI/Atlas/Base/Base", "panel_bg_4",85,30,5,UIWidget.Pivot.Center,0);
			tTimeBg.SetStyle(UIBasicSprite.Type.Sliced);
			tTimeBg.SetWH(155,43);
			//下拉箭头
			RgSprite Line=RgCreator.CreateSprite( mCurLv, "internalNGUI/Atlas/Base/Base", "panel_btn_1",35,30,6,UIWidget.Pivot.Center,0);
			Line.tf.localEulerAngles = new Vector3(0,0,90);
			RgLabel Rob5= RgCreator.CreateText(mCurLv, Lang.inst().Get(2, 830), 99, 30, 7, 21, UIWidget.Pivot.Center, 0, 4209818623u);
			Rob5.SetColor ( 4207774207u  );
			
		}
		
		
		
		
		
		
		//根据星级系数显示星星
		private void StarCont(int id)
		{
			mStarCont = UtilG.Destory<RgContainer>(mStarCont);
			mStarCont = RgCreator.CreateContainer(mWinPk,"mStarCont",-60.2f,-270,0,0);
			
			// Looks up the weekly-award entry with id 15 minus the star value, so a star value of
			// 3 reads id 12.
			RDPVPWeeklyAward.RDPVPWeeklyAwardItem data = RDPVPWeeklyAward.GetById(15 - id);
			// Title 1 shows only its medal, with no stars.
			if(data.titleId == 1)
			{
				RgSprite tTitleSprite = RgCreator.CreateSprite(mStarCont, "internalNGUI/Atlas/Base/Base", "medal_1",0,0,1,UIWidget.Pivot.Center,0);
				tTitleSprite.SetScale(0.5f);
				
				return;
			}
			// The entry's star value sets how many stars are filled. Title 6 forces zero filled
			// stars, so all three are star_7.
			int tLevel = data.star;
			string tPathStr=string.Empty;
			if(data.titleId == 5){
				tPathStr="star_5";
			}else if(data.titleId == 4){
				tPathStr="star_4";
			}else if(data.titleId == 3){
				tPathStr="star_6";
			}else if(data.titleId == 2){
				tPathStr="star_3";					
			}else if(data.titleId == 6){
				tLevel = 0;
			}
			RgSprite star1 = null;
			RgSprite star2 = null;
			RgSprite star3 = null;
			// Stars go at x = -20, 0 and 20. The first tLevel of them use the title's sprite and
			// the rest use star_7.
			switch(tLevel)			
			{
			case 0:	
				star1=RgCreator.CreateSprite(mStarCont,"internalNGUI/Atlas/Base/Base","star_7",-20,0,4,UIWidget.Pivot.Center,0);
				star2=RgCreator.CreateSprite(mStarCont,"internalNGUI/Atlas/Base/Base","star_7",0,0,4,UIWidget.Pivot.Center,0);
				star3=RgCreator.CreateSprite(mStarCont,"internalNGUI/Atlas/Base/Base","star_7",20,0,4,UIWidget.Pivot.Center,0);
				break;
			case 1:								
				star1=RgCreator.CreateSprite(mStarCont,"internalNGUI/Atlas/Base/Base",tPathStr,-20,0,4,UIWidget.Pivot.Center,0);
				star2=RgCreator.CreateSprite(mStarCont,"internalNGUI/Atlas/Base/Base","star_7",0,0,4,UIWidget.Pivot.Center,0);
				star3=RgCreator.CreateSprite(mStarCont,"internalNGUI/Atlas/Base/Base","star_7",20,0,4,UIWidget.Pivot.Center,0);						
				break;
			case 2:								
				star1=RgCreator.CreateSprite(mStarCont,"internalNGUI/Atlas/Base/Base",tPathStr,-20,0,4,UIWidget.Pivot.Center,0);
				star2=RgCreator.CreateSprite(mStarCont,"internalNGUI/Atlas/Base/Base",tPathStr,0,0,4,UIWidget.Pivot.Center,0);
				star3=RgCreator.CreateSprite(mStarCont,"internalNGUI/Atlas/Base/Base","star_7",20,0,4,UIWidget.Pivot.Center,0);						
				break;
			case 3:								
				star1=RgCreator.CreateSprite(mStarCont,"internalNGUI/Atlas/Base/Base",tPathStr,-20,0,4,UIWidget.Pivot.Center,0);
				star2=RgCreator.CreateSprite(mStarCont,"internalNGUI/Atlas/Base/Base",tPathStr,0,0,4,UIWidget.Pivot.Center,0);
				star3=RgCreator.CreateSprite(mStarCont,"internalNGUI/Atlas/Base/Base",tPathStr,20,0,4,UIWidget.Pivot.Center,0);						
				break;
				
			}
		}
		
		//连续胜利奖励
		private void ContinuationVictory(GameObject _obj)
		{
			// A second tap on the streak box destroys the popup. The first tap builds it.
			if(mContinuation != null)
			{
				mContinuation = UtilG.Destory<RgContainer>(mContinuation);
			}
			else
			{
				// The popup is parented to the header container, so it is removed along with the
				// tab.
				mContinuation = RgCreator.CreateContainer( mFightOtherBtn, "mContinuation",0,-20,0,0);
				mContinuation.SetPanel(false).depth = 5;
				mContinuation.SetPanel(false).sortingOrder = 5;
				
				//挡住background的一个图片
				RgSprite tMaskTempBg = RgCreator.CreateSprite(mContinuation, "internalNGUI/Atlas/Base/Base", "bg_44",-130,97,3,UIWidget.Pivot.Center,0);
				// The backing image gets a collider so taps on the popup land on it.
				tMaskTempBg.GetCollider();
				
				//头部图片
				RgSprite tHeadBg = RgCreator.CreateSprite(mContinuation, "internalNGUI/Atlas/Base/Base", "bg_20",-128,160,4,UIWidget.Pivot.Center,0);
				tHeadBg.SetWH(227,30);
				
				RgLabel tNext =  null;
				RgLabel tCur = null;
				RgLabel tNone = null;
				RgLabel tTime = null;
				
				
				
				// A streak of 0 or 1 shows text 831 and the bonus for reaching a streak of 2.
				if(Dt.inst.dPVP.pvpuser.cnt <= 1)
				{
					tNone =  RgCreator.CreateText(mContinuation, Lang.inst().Get(2, 831), -130, 160, 5, 18, UIWidget.Pivot.Center, 0, 4209818623u);
					tNone.SetOutline (Color.black,  1,  1);
					
					
					tNext = RgCreator.CreateText(mContinuation, Lang.inst().Get(2, 832, 2, BuffNext(Dt.inst.dPVP.pvpuser.cnt)), -252, 26, 5, 15, UIWidget.Pivot.Left, 0, 4209818623u);
				}
				else
				{
					tNone =  UtilG.Destory<RgLabel>(tNext);
					// A streak of 2 or more shows the current buff from BuffStyle. It also shows
					// the next level unless that would go past 10.
					tCur=  RgCreator.CreateText(mContinuation, BuffStyle(Dt.inst.dPVP.pvpuser.cnt), -239, 100, 5, 18, UIWidget.Pivot.Left, 0, 4209818623u);	
					tCur.SetOutline ( Color.black,  1,  1);	
					if(Dt.inst.dPVP.pvpuser.cnt + 1 <= 10)
					{
						tNext =  RgCreator.CreateText(mContinuation, Lang.inst().Get(2, 832, Dt.inst.dPVP.pvpuser.cnt+1, BuffNext(Dt.inst.dPVP.pvpuser.cnt)), -252, 26, 5, 15, UIWidget.Pivot.Left, 0, 4209818623u);
					}
				}
				
				tTime = RgCreator.CreateText(mContinuation, Lang.inst().Get(2, 833), -239, 46, 5, 18, UIWidget.Pivot.Left, 0, 4209818623u);
				
				RgLabel tCountTime =  RgCreator.CreateText(mContinuation, "NGUI/Font/num", "", -155, 46, 5, 18, UIWidget.Pivot.Left, 0, 4209818623u);
				
				//刷新后的回调
				MDele.MCallback OnUpdate = delegate(){
					tNext = UtilG.Destory<RgLabel>(tNext);	
					tCur = UtilG.Destory<RgLabel>(tCur);
					tNone = UtilG.Destory<RgLabel>(tNone);
					tCountTime = UtilG.Destory<RgLabel>(tCountTime);
					tTime = UtilG.Destory<RgLabel>(tTime);
					tNone =  RgCreator.CreateText(mContinuation, Lang.inst().Get(2, 831), -130, 160, 5, 18, UIWidget.Pivot.Center, 0, 4209818623u);
					tNone.SetOutline (Color.black,  1,  1);
					if(Dt.inst.dPVP.pvpuser.cnt < 10)
					{
						tNext =  RgCreator.CreateText(mContinuation, Lang.inst().Get(2, 832, 2, BuffNext(Dt.inst.dPVP.pvpuser.cnt)), -252, 26, 5, 15, UIWidget.Pivot.Left, 0, 4209818623u);
					}
				};
				UtilUI.CountDown(mContinuation,Dt.inst.dPVP.pvpuser.bufftime,tCountTime,OnUpdate);
			}
		}
		
		/// <summary>
		/// Returns the bonus text for the next streak level from the current count. Counts 0 to 9
		/// each map to a stat name from table 1 and a percentage. Count 4 and count 8 add a second
		/// bonus. Count 10 and any count not listed return an empty string.
		/// </summary>
		public string BuffNext(int count)
		{
			string tStr = string.Empty;
			switch(count)
			{
			case 0:
				tStr = Lang.inst().Get(1, 11) + "+5%";
				break;
			case 1:
				tStr = Lang.inst().Get(1, 11) + "+5%";
				break;
			case 2:
				tStr = Lang.inst().Get(1, 12) + "+5%";
				break;
			case 3:
				tStr = Lang.inst().Get(1, 13) + "+5%";
				break;
			case 4:
				tStr = Lang.inst().Get(1, 14) + "+5%  " + Lang.inst().Get(1, 5) + "+1";
				break;
			case 5:
				tStr = Lang.inst().Get(1, 11) + "+5%";
				break;
			case 6:
				tStr = Lang.inst().Get(1, 12) + "+5%";
				break;
			case 7:
				tStr = Lang.inst().Get(1, 15) + "+5%";
				break;
			case 8:
				tStr = Lang.inst().Get(1, 16) + "+5%  " + Lang.inst().Get(1, 17) + "+5%";
				break;
			case 9:
				tStr = Lang.inst().Get(1, 18) + "+15%";
				break;
			case 10:
				break;
			}
			return tStr;
			
		}
		
		/// <summary>
		/// Builds the text for the buff at this streak count. Each non-zero rate is added as a stat
		/// name with its value, and a line break goes after every second entry. For example,
		/// non-zero hp and atk give "name +hp%   name +atk%   \n", with the third entry starting
		/// the next line.
		/// </summary>
		public string BuffStyle(int count)
		{
			string tStr = string.Empty;
			RDPVPUser.RDPVPBuff rData = RDPVPUser.GetById(count);
			int tNum = 0;
			if(rData.hpRate != 0)
			{
				tNum ++;
				tStr += Lang.inst().Get(1, 11) + " +"+rData.hpRate+"%   ";
				if(tNum % 2 == 0)
				{
					tStr += "\n";
				}
			}
			
			if(rData.atkRate != 0)
			{
				tNum ++;
				tStr += Lang.inst().Get(1, 12) + " +"+rData.atkRate+"%   ";
				if(tNum % 2 == 0)
				{
					tStr += "\n";
				}
			}
			if(rData.defRate != 0)
			{
				tNum ++;
				tStr += Lang.inst().Get(1, 13) + " +"+rData.defRate+"%   ";
				if(tNum % 2 == 0)
				{
					tStr += "\n";
				}
			}
			if(rData.spdRate != 0)
			{
				tNum ++;
				tStr += Lang.inst().Get(1, 14) + " +"+rData.spdRate+"%   ";
				if(tNum % 2 == 0)
				{
					tStr += "\n";
				}
			}
			if(rData.critRate != 0)
			{
				tNum ++;
				tStr += Lang.inst().Get(1, 15) + " +"+rData.critRate+"%   ";
				if(tNum % 2 == 0)
				{
					tStr += "\n";
				}
			}
			if(rData.critHurtRate != 0)
			{
				tNum ++;
				tStr += Lang.inst().Get(1, 16) + " +"+rData.critHurtRate+"%   ";
				if(tNum % 2 == 0)
				{
					tStr += "\n";
				}
			}
			if(rData.hitRate != 0)
			{
				tNum ++;
				tStr += Lang.inst().Get(1, 17) +" +"+rData.hitRate+"%   ";
				if(tNum % 2 == 0)
				{
					tStr += "\n";
				}
			}
			if(rData.hitOffsetRate != 0)
			{
				tNum ++;
				tStr += Lang.inst().Get(1, 18) +" +"+rData.hitOffsetRate+"%   ";
				if(tNum % 2 == 0)
				{
					tStr += "\n";
				}
			}
			if(rData.point != 0)
			{
				tNum ++;
				tStr += Lang.inst().Get(1, 5) +" +"+rData.point;
				if(tNum % 2 == 0)
				{
					tStr += "\n";
				}
			}
			
			return tStr;
		}
		
		private void UpdateTimeClick(GameObject _obj)
		{
			// While the free-refresh cooldown is running, a paid refresh must be confirmed. If the
			// cooldown is over, the refresh request is sent straight away.
			if(Dt.inst.dPVP.pvpuser.rftime>0){
				mSubmitAlertCont = RgCreator.CreateContainer( (RgContainer)this ,"mSubmitAlertCont", 0, 0, 5, 0);
				UWinTool.ShowSubmitAlert(mWinPk, Lang.inst().Get(2, 834), 20, delegate(){
					// Sends the refresh request only if dCub.g covers rfgold. Otherwise a second
					// alert offers to close this window and open the first-pay window.
					if(Dt.inst.dCub.g >= Dt.inst.dPVP.pvpuser.rfgold){
						RgNetwork.SendHttp(mRt, "action","&key=g2", 0);
					}else{
						UWinTool.ShowSubmitAlert(mWinPk, Lang.inst().Get(2, 103), 10, delegate(){
							//清掉资源绘制
							mRt.RemoveInitial();
							mRt.UpdateUBg();
							mRt.UpdateWinFirstPay();
							mRt.RemoveWinPk();
						}, null, 5, false, true);
					}
				},delegate(){
					mSubmitAlertCont = UtilG.Destory<RgContainer>(mSubmitAlertCont);
				},2, false, true);
			}else{
				RgNetwork.SendHttp(mRt, "action","&key=g2", 0);
			}
		}
		
		private void FightOtherClick(GameObject _obj)
		{
			//队伍上是否有守卫该区域的兵种
			bool isHasSecurity = false;
			//获取当前服务器防守兵种列表，看是否有兵种满足限制条件
			if(Dt.inst.dPetTest.unitList != null)
			{
				foreach(RDUnit tUnit in Dt.inst.dPetTest.unitList)
				{
					if(tUnit.defence)
					{
						isHasSecurity = true;						
						break;
					}
				}
			}
			
			if(isHasSecurity)
			{	
				int _index = (int)RgView.GetListener( _obj ).parameter;
				RDPVPUser.RDPVPUserItem data = Dt.inst.dPVP.pvpuser.list[_index];
				UtilValueClass.tPVPUser = data;
				// dCub.pp is split on '/', and its first segment must parse as an integer. For
				// example, "1200/1500" gives 1200, which must be at least the target's power.
				string[] commonHeros = Dt.inst.dCub.pp.Split(new char[] { '/' });
				
				// If the value is high enough, the team window opens set up for a player fight. If
				// it is too low, an alert offers to close this window and the world map and open
				// the shop.
				if(int.Parse(commonHeros[0]) >= data.power)
				{
					mRt.UpdateWinTeam();
					mRt.uWinTeam.SetLevel(UtilValueClass.ValueEnum.PVPUser);
				}
				else
				{
					UWinTool.ShowSubmitAlert(mWinPk, Lang.inst().Get(2, 835), 100, delegate(){
						CloseWin(null);
						if(mRt.uWorldMap != null)
						{
							mRt.RemoveWorldMap();
						}
						mRt.UpdateShop();
					},null,1, true, true);				
				}
			}
			else
			{
				//在战斗列表添加一个提示
				UtilUI.CreateInfo(mWinPk, Lang.inst().Get(2, 836),0,0,null);
			}
			
			
		}
		
		private void RevengeClick(GameObject _obj)
		{
			int _index = (int)RgView.GetListener( _obj ).parameter;
			RDPVPRecord.RDPVPRecordItem data =  Dt.inst.dPVP.pvprecord.otherList[_index];
			// Stores the record for the team window. It uses the same dCub.pp check as a player
			// fight, against the record's power.
			UtilValueClass.tPVPRevenge = data;
			string[] commonHeros = Dt.inst.dCub.pp.Split(new char[] { '/' });
			
			if(int.Parse(commonHeros[0]) >= data.power)
			{
				mRt.UpdateWinTeam();
				mRt.uWinTeam.SetLevel(UtilValueClass.ValueEnum.PVPRevenge);
			}
			else
			{
				UWinTool.ShowSubmitAlert(mWinPk, Lang.inst().Get(2, 835), 100, delegate(){
					CloseWin(null);
					if(mRt.uWorldMap != null)
					{
						mRt.RemoveWorldMap();
					}
					mRt.UpdateShop();
				},null,1, true, true);				
			}
		}
		
		private void FightNPCClick(GameObject _obj)
		{
			
			int _index = (int)RgView.GetListener( _obj ).parameter;
			// Reads from mNpcList, the list the rows were drawn from. The first segment of dCub.pp
			// is compared against the stage's consumpPVP, not against a power value.
			RDPVPSys.RDPVPSysItem data = mNpcList[_index];
			UtilValueClass.tPVPSys = data;
			string[] commonHeros = Dt.inst.dCub.pp.Split(new char[] { '/' });
			
			RDMap.Levels level = RDMap.GetLevelById(data.pid);
			if(int.Parse(commonHeros[0]) >= level.consumpPVP)
			{
				mRt.UpdateWinTeam();
				mRt.uWinTeam.SetLevel(UtilValueClass.ValueEnum.PVPSys);
			}
			else
			{
				UWinTool.ShowSubmitAlert(mWinPk, Lang.inst().Get(2, 835), 100, delegate(){
					CloseWin(null);
					if(mRt.uWorldMap != null)
					{
						mRt.RemoveWorldMap();
					}
					mRt.UpdateShop();
				},null,1, true, true);				
			}
		}

		private void FightPress(GameObject _obj, bool _press){
			// On press, any old highlight is removed and a new one is placed on the row with this
			// index, if itemDic has that row. On release the highlight is removed.
			int _index = (int)RgView.GetListener( _obj ).parameter;
			if (_press) {
				tLightFight = UtilG.Destory<RgSprite>(tLightFight);
				if (itemDic.ContainsKey(_index)) {
					tLightFight = RgCreator.CreateSprite(itemDic[_index], "internalNGUI/Atlas/Base/Base", "btn_2",300,0,5,UIWidget.Pivot.Center,0);
				}
				
			} else {
				tLightFight = UtilG.Destory<RgSprite>(tLightFight);
			}
		}
		
		//添加/更新判定页签
		public void OpenPVPPart(int style)
		{
			RemovePKMask();
			switch (style) {
			case 1:
				FightOther();
				break;
			case 2:
				FightNPC();
				break;
			case 3:
				FightRecord();
				break;
			case 4:
				WorldRank();
			    break;
			case 5:
				WeekReward();
			    break;
			}
			
			//标签页背景
			if(tTagBg == null)
			{
				//左边的背景大
				tTagBg =  RgCreator.CreateSprite(mWinPk, "internalNGUI/Atlas/Base/Base", "panel_bg_5",-367,191-80*(style-1),1,UIWidget.Pivot.Center,0);
				tTagBg.SetStyle(UIBasicSprite.Type.Sliced);
				tTagBg.SetWH(152,70);
				//左边的背景小
				tTagBg2 =  RgCreator.CreateSprite(mWinPk, "internalNGUI/Atlas/Base/Base", "bg_75",-369,191-80*(style-1),9,UIWidget.Pivot.Center,0);
				tTagBg2.SetStyle(UIBasicSprite.Type.Sliced);
				tTagBg2.SetWH(144,47);
			}
			else
			{
				// This move takes 0.1 seconds, shorter than the 0.5 seconds in UpdateWinPkTag.
				tTagBg.SetTweenTowardPos ( -367f, 191-80*(style-1), .1f, UITweener.Style.Once);
				tTagBg2.Y = 191-80*(style-1);
			}
			
		}
		
		
		
		
		
		//关闭win
		public override void CloseWin ( GameObject _go )
		{
			// Teardown waits until the close effect finishes. It then closes and removes the
			// window, and shows the world map again if there is one, or goes back to the initial
			// view if not.
			UtilUI.SetWinNewEffect3(mWinPk, delegate() {
				base.CloseWin ( _go );
				mRt.RemoveWinPk();
				mRt.RemoveUBg();
				
				if(mRt.uWorldMap != null)
				{
					mRt.uWorldMap.SetEffect(true);
					mRt.uWorldMap.HidePanel(true);
				}
				else
				{
					mRt.UpdateInitial(false);
				}
			});
		}
		
		//移除mask
		private void RemovePKMask()
		{
			//清除容器
			if(mPkMask != null && mPkMask.parent != null){
				UtilG.Destory<RgContainer>(mPkMask.parent);
			}
			mPkMask =  UtilG.Destory<RgContainer>(mPkMask);
		}
	}
}
