/*
 * Builds and runs a social window: a friend tab whose left column switches between a friend list,
 * incoming requests and a search-and-add page, plus builders for a second tab chosen through
 * _selectMenu. Init parses the menu data, draws the static frame and requests the current friend
 * sub-view from the server. Apart from DataFinishL7, which opens a confirm dialog, the public
 * DataFinish methods store each reply in friendlist, friendinvite or friendadd and redraw through
 * LoadView or LoadFriendDetail. Row buttons send "action" requests carrying a key and an id.
 * Before sending, they save the scroll mask's position and clip offset, so the redraw caused by
 * the reply keeps the list where the user left it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
	public class UWinFriend : UWin
	{
		/// <summary>
		/// Set by Init before anything else runs, because every SendHttp call and every window
		/// removal in CloseWin goes through it.
		/// </summary>
		public UMain mRt;

		/// <summary>
		/// Root of everything this window draws. The open and close effects act on it, and
		/// UpdateTip's container is placed under it.
		/// </summary>
		RgContainer bgContainer;

		/// <summary>
		/// Parent of the title, menu and detail containers, and the host that confirm alerts open
		/// on.
		/// </summary>
		RgContainer mFriendMain;

		RgContainer titleContainer;

		/// <summary>
		/// At most one of the two menu containers exists at a time, because each Load*Menu destroys
		/// both before building its own.
		/// </summary>
		RgContainer friendMenuContainer;
		RgContainer guildMenuContainer;

		/// <summary>
		/// 0 selects the friend tab and any other value the second tab. ChangeMenu sets it from the
		/// clicked tab's index string.
		/// </summary>
		int _selectMenu = 0;
		/// <summary>
		/// Sub-view of the friend tab: 0 for the list, 1 for requests, 2 for search and add. It
		/// indexes friendList and chooses the request in LoadDetailData and the layout in
		/// LoadFriendDetail.
		/// </summary>
		int mSelectFriendIndex = 0;
		
		int _selectGuildIndex = 0;

		//---极重要，静态数据
		public static RDFriend.Ts selectFriend = null;
		//---
		
		public RDFriend.RDFriendadd friendadd;
		/// <summary>
		/// Latest request reply. Its ts entries supply the ids for the accept, refuse and
		/// refuse-all buttons. DataFinishFriendinvite, DataFinishL2 and DataFinishL3 replace it,
		/// and friendadd above and friendlist below follow the same store-then-redraw pattern.
		/// </summary>
		public RDFriend.RDFriendinvite friendinvite;
		//好友详情
		public RDFriend.RDFriendlist friendlist;
		
		
		RgContainer friendDetailContainer;

		RgContainer guildDetailContainer;
		
		/// <summary>
		/// Text-atlas sprite names for the three left-column buttons. A button's position in this
		/// list is the value ChangeFriendMenu parses back into mSelectFriendIndex.
		/// </summary>
		List<string> friendList = new List<string>();

		List<string> guildList = new List<string>();

		List<FGift> giftList = new List<FGift>();

		/// <summary>
		/// One dictionary per tab, each with "icon" and "name" keys, filled by InitList. LoadMenu
		/// draws the "name" value as a text sprite.
		/// </summary>
		List<Dictionary<string, string>> menuList = new List<Dictionary<string, string>>();

		/// <summary>
		/// Recreated on every UpdateTip call so the corner count never stacks.
		/// </summary>
		RgContainer mTipCont;

		/// <summary>
		/// Toggled by DeleteFlagFriend. While it is true, GetFriendList gives each row a delete
		/// button and moves the row contents right to make room.
		/// </summary>
		bool deleteFlag = false;

		//对方的窗口，赠送、请求添加好友
		//1：排行、2：成就、3：crush
		public int fromType = 0;
		
		/// <summary>
		/// Friend rows keyed by id, filled by GetFriendList. Dictionary.Add throws on a repeated
		/// key, so LoadFriendDetail clears this before scheduling new rows.
		/// </summary>
		Dictionary<string, RgContainer> mFriendList = new Dictionary<string, RgContainer>();

		/// <summary>
		/// Request rows keyed by id, filled by GetFriendRequest under the same clear-before-fill
		/// rule.
		/// </summary>
		Dictionary<string, RgContainer> mFriendInviteList = new Dictionary<string, RgContainer>();

		/// <summary>
		/// Id of the entry last accepted, refused or confirmed for deletion. The handlers set it
		/// just before sending their request.
		/// </summary>
		string mSecletId = string.Empty;
		
		//好友列表,申请列表显示mask
		RgContainer mFriendMask;
		
		/// <summary>
		/// Placeholder shown in the search input. SerachPlayer treats input equal to it as no
		/// input.
		/// </summary>
		string SEARCH_DEFAULT_TXT = Lang.inst().Get(2, 261);
		/// <summary>
		/// float.MaxValue means no saved position, and LoadFriendDetail then uses its default (-85,
		/// or -97 on the search page). The action handlers store the live value here so the next
		/// redraw restores it, and ChangeFriendMenu resets it so a new sub-view starts at its
		/// default.
		/// </summary>
		float mMaskPosY = float.MaxValue;
		/// <summary>
		/// Saved clip offset y of the scroll panel. It is restored together with mMaskPosY and
		/// defaults to 0 whenever the sentinel is replaced.
		/// </summary>
		float mMaskOffsetPosY = float.MaxValue;
		
		/// <summary>
		/// Value of Dt.inst.dCub.frd captured by GiftFriend just before sending. DataFinishL6
		/// subtracts it from the new value to find the gain.
		/// </summary>
		int mCachedFrdPointWhenSend;

		/// <summary>
		/// Created only by the search page of LoadFriendDetail, then read by SerachPlayer and
		/// DataFinishL7.
		/// </summary>
		RgInput nameInput;
		
		/// <summary>
		/// Parses "k:v,k:v;k:v" into one dictionary per ';' group. For example, "a:1,b:2;c:3" gives
		/// {a:1,b:2} and {c:3}. Each pair needs a ':', otherwise strarray3[1] is out of range; an
		/// empty input yields one empty pair and fails the same way. A repeated key inside one
		/// group makes Add throw. Only the first ':' matters for the key, because the value is
		/// strarray3[1] and any further pieces are ignored.
		/// </summary>
		void InitList(List<Dictionary<string, string>> list, string str)
		{
			// The list is emptied first, so parsing again replaces the entries instead of
			// appending to them.
			list.Clear();
			string[] strarray = str.Split(';');
			for (int i = 0; i < strarray.Length; i++)
			{
				Dictionary<string, string> mDictionary = new Dictionary<string, string>();
				string[] strarray2 = strarray[i].Split(',');
				for (int j = 0; j < strarray2.Length; j++)
				{
					string[] strarray3 = strarray2[j].Split(':');
					mDictionary.Add(strarray3[0], strarray3[1]);
				}
				list.Add(mDictionary);
			}
		}

		/// <summary>
		/// Fills the menu and button lists that the Load* builders read. The three string lists are
		/// cleared before filling, so a repeat call does not duplicate buttons.
		/// </summary>
		void LoadData()
		{
			// Two ';' groups, so menuList ends up with two entries.
			string menustr = "icon:flag_66,name:haoyou;icon:flag_63,name:gonghui";
			InitList(menuList, menustr);
			guildList.Clear();
			guildList.Add(Lang.inst().Get(2, 262));
			guildList.Add(Lang.inst().Get(2, 263));
			friendList.Clear();
			friendList.Add("haoyoumulu");
			friendList.Add("haoyouqingqiu");
			friendList.Add("tianjiahaoyou");
			
			FGift g1 = new FGift();
			g1.num = 5;
			g1.money = "x10000";
			g1.iconname = "gold_icon";

			FGift g2 = new FGift();
			g2.num = 10;
			g2.money = "x50";
			g2.iconname = "gem_icon";

			FGift g3 = new FGift();
			g3.num = 30;
			g3.money = "x100";
			g3.iconname = "gem_icon";

			FGift g4 = new FGift();
			g4.num = 50;
			g4.money = "xiyouwushen";
			g4.iconname = "pub_pet_big";

			giftList.Add(g1);
			giftList.Add(g2);
			giftList.Add(g3);
			giftList.Add(g4);
		}
		
		/// <summary>
		/// Order matters: mRt must be set before AddStatic, because AddStatic ends by sending a
		/// request through it. The window effect needs bgContainer, which AddStatic creates.
		/// </summary>
		public override void Init(UMain _uMain)
		{
			mRt = _uMain;	
			LoadData();
			AddStatic();
			UtilUI.SetWinNewEffect2(bgContainer, null);
		}
		
		/// <summary>
		/// Builds the frame and the first view, assuming the friend tab and sub-view 0, the initial
		/// field values. LoadFriendDetail first draws with no data. LoadDetailData then requests
		/// the list, and the reply redraws the view.
		/// </summary>
		void AddStatic()
		{
			bgContainer = RgCreator.CreateContainer(this, "bgContainer");
			mFriendMain = RgCreator.CreateContainer(bgContainer, "mFriendMain");
			
			LoadBG();
			LoadTitle();
			LoadFriendMenu();
			
			LoadFriendDetail();
			LoadDetailData();
		}

		void LoadBG()
		{
			// Full-screen backing sprite, 50 units larger than the app-space screen in each
			// direction so its edges never show.
			RgSprite bg = RgCreator.CreateSprite( bgContainer, Cf.atlasBase, "bg_white", 0, 0, 1, UIWidget.Pivot.Center );
			bg.SetStyle(UIBasicSprite.Type.Sliced);
			bg.SetColor(0x00000001);
			bg.SetWH(Cf.screenToAppWidth+50, Cf.screenToAppHeight+50);
			UtilUI.CreateColorCoverLayer(this, 1);
			
			// Main panel texture. The sliced border Vector4(53,35,53,125) keeps those edge widths
			// unstretched while the panel is resized to 952x630.
			RgTexture panel_2 = RgCreator.CreateTexture( bgContainer, "internalNGUI/Textures/panel_0", "panel_0", 0, -5);
			panel_2.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(53,35,53,125));
			panel_2.SetWH(952,630);
			UtilUI.WinScaleEffect(bgContainer, panel_2);

			RgSprite barbg = RgCreator.CreateSprite(bgContainer, Cf.atlasBase, "panel_bg_2", 0, -47, 2, UIWidget.Pivot.Center );
			barbg.SetStyle(UIBasicSprite.Type.Sliced);
			barbg.SetWH(910, 508);
			
			RgSprite panel_box_1 = RgCreator.CreateSprite(bgContainer, Cf.atlasBase, "panel_box_2", 74, -47, 3, UIWidget.Pivot.Center );
			panel_box_1.SetStyle(UIBasicSprite.Type.Sliced);
			panel_box_1.SetWH(738,484);
			

			RgCreator.CreateSprite(bgContainer, Cf.atlasBase, "panel_name_bg", 0, 293);
			RgSprite panel_bg_1 = RgCreator.CreateSprite(bgContainer, Cf.atlasBase, "panel_bg_6", 0, 225);
			panel_bg_1.SetStyle(UIBasicSprite.Type.Sliced);
			panel_bg_1.SetWH(960,30);
			
			RgSprite panel_titlebtn_bg = RgCreator.CreateSprite(bgContainer, Cf.atlasBase, "panel_titlebtn_bg", -364, 242, 2);
			panel_titlebtn_bg.SetStyle(UIBasicSprite.Type.Sliced);
			panel_titlebtn_bg.SetWH(165, 47);
		}

		/// <summary>
		/// Rebuilds the left menu and the detail area for the current tab, then the corner tip. It
		/// does not rebuild the title tabs and sends no request.
		/// </summary>
		void LoadView()
		{
			if (_selectMenu == 0)
			{
				LoadFriendMenu();
				LoadFriendDetail();
			}
			else
			{
				LoadGuildMenu();
				LoadGuildDetail();
			}
			UpdateTip();
		}
		
		/// <summary>
		/// Destroys the previous tip container and assigns the result back before creating a fresh
		/// one, so the count from GetTipNum(9) is redrawn from current data each time.
		/// </summary>
		public void UpdateTip()
		{
			mTipCont = UtilG.Destory(mTipCont);
			mTipCont = RgCreator.CreateContainer(bgContainer, "mTipCont");
			UtilUI.CornerInfo(mTipCont, Dt.inst.dCub.GetTipNum(9),true,3,-300,60,8);
		}

		/// <summary>
		/// The listener parameter is the tab index string that LoadMenu stored, for example "0".
		/// LoadTitle redraws the tab highlight, LoadView the body, and LoadDetailData sends a
		/// request only when the friend tab is selected.
		/// </summary>
		public void ChangeMenu( UnityEngine.GameObject _go )
		{
			string mChangeIndex;
			mChangeIndex = (string)RgView.GetListener( _go ).parameter;
			_selectMenu = int.Parse(mChangeIndex);
			LoadTitle();
			LoadView();			
			LoadDetailData();
		}

		/// <summary>
		/// Maps the friend sub-view to a request name: 0 to "friendlist", 1 to "friendinvite", 2 to
		/// "friendadd". On the second tab nothing is sent. The DataFinishFriendlist,
		/// DataFinishFriendinvite and DataFinishFriendadd methods store such results and redraw.
		/// </summary>
		void LoadDetailData()
		{
			if (_selectMenu == 0)
			{
				if (mSelectFriendIndex == 0)
				{
					RgNetwork.SendHttp(mRt,"friendlist","",0);
				}
				else if (mSelectFriendIndex == 1)
				{
					RgNetwork.SendHttp(mRt,"friendinvite","",0);
				}
				else if (mSelectFriendIndex == 2)
				{
					RgNetwork.SendHttp(mRt,"friendadd","",0);
				}
			}
		}

		/// <summary>
		/// Clicking the already-selected button returns early, so no duplicate request is sent.
		/// Otherwise the index changes and a request goes out, but nothing is redrawn here: the
		/// highlight and detail update only when a DataFinish method calls LoadView.
		/// </summary>
		public void ChangeFriendMenu(UnityEngine.GameObject _go)
		{
			string mChangeIndex;
			mChangeIndex = (string)RgView.GetListener( _go ).parameter;
			if (mSelectFriendIndex == int.Parse(mChangeIndex))
			{
				return;
			}

			mSelectFriendIndex = int.Parse(mChangeIndex);
			
			// Forgets the saved scroll so the new sub-view opens at its default mask position
			// instead of the previous list's.
			mMaskPosY = float.MaxValue;
			
			LoadDetailData();
		}
		
		/// <summary>
		/// Redraws immediately, because the second tab's views need no server data. LoadDetailData
		/// sends nothing while _selectMenu is not 0.
		/// </summary>
		public void ChangeGuildMenu(UnityEngine.GameObject _go)
		{
			string mChangeIndex;
			mChangeIndex = (string)RgView.GetListener( _go ).parameter;
			_selectGuildIndex = int.Parse(mChangeIndex);
			LoadView();			
			LoadDetailData();
		}

		/// <summary>
		/// Places tabs at x = -364 + 172*i. The bound stops one short of menuList.Count, so the two
		/// entries from LoadData produce a single tab, at index 0. The selected tab uses the
		/// "bg_13" background and the others "bg_10".
		/// </summary>
		void LoadMenu()
		{
			int mCX = -364;
			int mCY = 240;
			//offset	
			int mOffsetLen = 172;

			for (int i = 0; i < menuList.Count - 1; i++)
			{
				Dictionary<string, string> mDic = menuList[i];
				RgContainer mItem1 = RgCreator.CreateContainer(titleContainer, "mItem", mCX + mOffsetLen * i, mCY, 1, 0f);
				string s1 = "bg_10";
				if (_selectMenu == i)
				{
					s1 = "bg_13";
				}
				RgSprite bg1 = RgCreator.CreateSprite(mItem1, Cf.atlasBase, s1,0,0,1,UIWidget.Pivot.Center, 0f);
				bg1.SetStyle(UIBasicSprite.Type.Sliced);
				bg1.SetWH(144,43);
				UIEventListener eventLisItem1 = bg1.GetEventLis(false, true);
				// The index is stored as a string because ChangeMenu casts the parameter to string
				// before int.Parse.
				eventLisItem1.parameter = string.Empty + i;
				eventLisItem1.onClick+=ChangeMenu;
				RgCreator.CreateSprite(mItem1, Cf.atlasText, (string)mDic["name"], 0, 0, 2);
			}
		}
		

		/// <summary>
		/// The container is destroyed and recreated so tab highlights reflect _selectMenu. LoadMenu
		/// must run after the container exists, because the tabs are its children.
		/// </summary>
		void LoadTitle()
		{
			if (titleContainer != null)
			{
				titleContainer = UtilG.Destory (titleContainer);
			}
			titleContainer = RgCreator.CreateContainer(mFriendMain, "titleContainer", 0, 0, 4);
			
			RgSprite title = RgCreator.CreateSprite( titleContainer, Cf.atlasText ,"shejiao",0,298);
			RgSprite mClose = RgCreator.CreateSprite( titleContainer, Cf.atlasBase, "close_btn",419,288 );
			UIEventListener mCloseEvent = mClose.GetEventLis( true, true);
			mCloseEvent.onClick += CloseWin;
			
			LoadMenu();
		}



		/// <summary>
		/// Destroys both menu containers so that switching tabs leaves only this menu. Buttons
		/// stack downward from y=118 in steps of 80, giving 118, 38 and -42 for the three entries.
		/// </summary>
		void LoadFriendMenu()
		{
			if (friendMenuContainer != null)
			{
				friendMenuContainer = UtilG.Destory(friendMenuContainer);
			}

			if (guildMenuContainer != null)
			{
				guildMenuContainer = UtilG.Destory(guildMenuContainer);
			}
			
			friendMenuContainer = RgCreator.CreateContainer(mFriendMain, "friendMenuContainer",-2, 0, 8);
			
			float mCX = -368;
			
			float mCY = 118;
			
			//左边菜单2
			float mOffset = 80;
			for (var i = 0; i < friendList.Count; i++)
			{
				RgContainer mItem1 = RgCreator.CreateContainer(friendMenuContainer, "mItem", mCX, mCY - mOffset * i, 1, 0f);
				RgSprite bg1 = null;
				// The selected button gets an extra 154x68 pressed backing at depth 0 and the
				// "bg_75" face. The others get "bg_76" at the same 146x47 size.
				if (i == mSelectFriendIndex)
				{
					RgSprite bg1_press = RgCreator.CreateSprite(mItem1, Cf.atlasBase, "panel_bg_5", 1, 0, 0);
					bg1_press.SetStyle(UIBasicSprite.Type.Sliced);
					bg1_press.SetWH(154,68);
					bg1 = RgCreator.CreateSprite(mItem1, Cf.atlasBase, "bg_75",0,0,1,UIWidget.Pivot.Center, 0f);
					bg1.SetStyle(UIBasicSprite.Type.Sliced);
					//更改高度
					bg1.SetWH(146,47);
				}
				else
				{
					bg1 = RgCreator.CreateSprite(mItem1, Cf.atlasBase, "bg_76",0,0,1,UIWidget.Pivot.Center, 0f);
					bg1.SetStyle(UIBasicSprite.Type.Sliced);
					bg1.SetWH(146,47);
				}

				RgSprite text1 = RgCreator.CreateSprite(mItem1, Cf.atlasText, (string)friendList[i], 0, 0, 2);


				// The index string is read back by ChangeFriendMenu.
				UIEventListener eventLisItem1 = bg1.GetEventLis(false, true);
				eventLisItem1.parameter = string.Empty + i;
				eventLisItem1.onClick+=ChangeFriendMenu;
			}
		}
		
		/// <summary>
		/// Same construction as LoadFriendMenu, but with 92-unit spacing and text labels instead of
		/// text sprites. For two entries the items sit at y=118 and 26.
		/// </summary>
		void LoadGuildMenu()
		{
			if (guildMenuContainer != null)
			{
				guildMenuContainer = UtilG.Destory(guildMenuContainer);
			}
			
			if (friendMenuContainer != null)
			{
				friendMenuContainer = UtilG.Destory(friendMenuContainer);
			}
			
			guildMenuContainer = RgCreator.CreateContainer(mFriendMain, "guildMenuContainer",0, 0, 8);
			
			float mCX = -368;
			
			float mCY = 118;
			
			//左边菜单2
			float mOffset = 92;
			for (var i = 0; i < guildList.Count; i++)
			{
				RgContainer mItem1 = RgCreator.CreateContainer(guildMenuContainer, "mItem", mCX, mCY - mOffset * i, 1, 0f);
				RgSprite bg1 = null;
				if (i == _selectGuildIndex)
				{
					RgSprite bg1_press = RgCreator.CreateSprite(mItem1, Cf.atlasBase, "panel_bg_5", 1, 0, 0);
					bg1_press.SetStyle(UIBasicSprite.Type.Sliced);
					bg1_press.SetWH(154,68);
					bg1 = RgCreator.CreateSprite(mItem1, Cf.atlasBase, "bg_75",0,0,1,UIWidget.Pivot.Center, 0f);
					bg1.SetStyle(UIBasicSprite.Type.Sliced);
					bg1.SetWH(146,47);
				}
				else
				{
					bg1 = RgCreator.CreateSprite(mItem1, Cf.atlasBase, "bg_76",0,0,1,UIWidget.Pivot.Center, 0f);
					bg1.SetStyle(UIBasicSprite.Type.Sliced);
					bg1.SetWH(146,47);
				}

				RgLabel text1 = RgCreator.CreateText(mItem1, string.Empty,-16,0, 22, 22,UIWidget.Pivot.Center);
				text1.Text = guildList[i];
				text1.SetColor(0xE3CCADFF);
				text1.SetOutline(0x442915FF, 1, 1);
				
				// A 182x92 overlay at depth 3, tinted 0x00000001 and above the face and label, is
				// what receives the click for the whole item.
				RgSprite bg2_press = RgCreator.CreateSprite(mItem1, Cf.atlasBase, "bg_white",0,0,3,UIWidget.Pivot.Center);
				bg2_press.SetStyle(UIBasicSprite.Type.Sliced);
				bg2_press.SetColor(0x00000001);
				bg2_press.SetWH(182,92);
				

				UIEventListener eventLisItem1 = bg2_press.GetEventLis(false, true);
				eventLisItem1.parameter = string.Empty + i;
				eventLisItem1.onClick+=ChangeGuildMenu;
			}
		}
		

		
		/// <summary>
		/// Builds one friend row inside the scroll mask. In delete mode the head box and icon move
		/// from -308 to -259 and the labels from -240 to -191, a shift of 49. The background
		/// narrows from 710 to 660 and centres at 25, so its right edge stays at 355 and the delete
		/// button fits at -330.
		/// </summary>
		void GetFriendList(RDFriend.Ts ts, RgContainer parent, float x = 0, float y = 0, int depth = 1)
		{
			RgContainer einMask = RgCreator.CreateContainer(parent, "mItem", x, y, depth);

			if (deleteFlag)
			{
				RgSprite delBtn = RgCreator.CreateSprite(einMask, Cf.atlasBase,"flag_65", -330, 0,3);
				UIEventListener eventLis = delBtn.GetEventLis();
				// Packs id and name as "id,name" for DelFriend, which needs exactly two
				// comma-separated parts to show its confirmation.
				eventLis.parameter = ts.id + "," + ts.name;
				eventLis.onClick += DelFriend;
			
				RgSprite bg1 = RgCreator.CreateSprite(einMask, Cf.atlasBase, "panel_bg_1", 25, 0);
				bg1.SetStyle(UIBasicSprite.Type.Sliced);
				bg1.SetWH(660,90);
				bg1.GetCollider();
				// parent is the mask, and its parent holds the UIScrollView, so dragging anywhere
				// on the row scrolls the list instead of being swallowed by the collider.
				bg1.SetDragScroll(parent.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);

				RgCreator.CreateSprite(einMask, Cf.atlasBase, "panel_box_1",-259, 0,2);
			
				// With no Dt.inst.dCub the pair stays default (null key and value). Key is used as
				// the sprite name and Value as the atlas.
				var headInfo = new KeyValuePair<string, string>();
				if (Dt.inst.dCub != null)
				{
					headInfo =  UtilItem.GetFriendHeadInfo(ts.headid);
				}

				RgSprite iconSprite = RgCreator.CreateSprite(einMask, headInfo.Value, headInfo.Key, -259, 0, 2, UIWidget.Pivot.Center);
				iconSprite.SetWH(80, 80);
				
				RgLabel levelLabel = RgCreator.CreateText(einMask, string.Empty, -191, 15,22,23,UIWidget.Pivot.Left);
				levelLabel.SetOutline(255, 1, 1);
				levelLabel.Text = "Lv." + ts.lv + " " + ts.name;
			
				RgLabel text2 = RgCreator.CreateText(einMask, string.Empty, -191, -15, 22, 23, UIWidget.Pivot.Left);
				text2.SetColor(0xD1C0A5FF);
				text2.Text = Lang.inst().Get(2, 264) + ts.ltime;
			}
			else
			{
				RgSprite bg1 = RgCreator.CreateSprite(einMask, Cf.atlasBase, "panel_bg_1");
				bg1.SetStyle(UIBasicSprite.Type.Sliced);
				bg1.SetWH(710,90);
				bg1.GetCollider();
				bg1.SetDragScroll(parent.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);

				RgCreator.CreateSprite(einMask, Cf.atlasBase, "panel_box_1",-308, 0);
			
				var headInfo = new KeyValuePair<string, string>();
				if (Dt.inst.dCub != null)
				{
					headInfo =  UtilItem.GetFriendHeadInfo(ts.headid);
				}

				RgSprite iconSprite = RgCreator.CreateSprite(einMask, headInfo.Value, headInfo.Key, -308, 0, 2, UIWidget.Pivot.Center);
				iconSprite.SetWH(80, 80);
				
				RgLabel levelLabel = RgCreator.CreateText(einMask, string.Empty, -240, 15,22,23,UIWidget.Pivot.Left);
				levelLabel.SetOutline(255, 1, 1);
				levelLabel.Text = "Lv." + ts.lv + " " + ts.name;
			
				RgLabel text2 = RgCreator.CreateText(einMask, string.Empty, -240, -15, 22, 23, UIWidget.Pivot.Left);
				text2.SetColor(0xD1C0A5FF);
				text2.Text = Lang.inst().Get(2, 264) + ts.ltime;
			}
			
			RgSprite isEot = RgCreator.CreateSprite(einMask, Cf.atlasBase, "icon_fight",64, -15,2);
			isEot.SetWH(36, 33);
			
			RgLabel showSum = RgCreator.CreateText( einMask,"NGUI/Font/num",string.Empty, 97, -15, 22, 25,UIWidget.Pivot.Left);
			showSum.SetOutline(255, 1, 1);
			// ts.point is drawn in the number font next to the icon_fight sprite.
			showSum.Text = ts.point + "";
			
			RgContainer btnItem1 = RgCreator.CreateContainer(einMask,"btnItem1", 305, 0, 2);
			RgSprite bg5 = RgCreator.CreateSprite(btnItem1, Cf.atlasBase, "bg_3", 0, 0, 2);
			bg5.SetStyle(UIBasicSprite.Type.Sliced);
			bg5.SetWH(78,68);
			bg5.SetDragScroll(parent.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);
			
			RgSprite icon15 = RgCreator.CreateSprite(btnItem1, Cf.atlasBase, "flag_21",-10,5,5,UIWidget.Pivot.Center, 0f);
			icon15.SetScale(0.6f);

			RgSprite text5 = RgCreator.CreateSprite(btnItem1, Cf.atlasText,"liwu",8, -12,6,UIWidget.Pivot.Center, 0f);

			// Only rows with flag 1 get a clickable gift button. Any other flag covers the button
			// with a tinted "bg_3" at depth 7 and attaches no click handler, though dragging still
			// scrolls.
			if(ts.flag == 1)
			{
				UIEventListener eventLis = bg5.GetEventLis(false, true);
				eventLis.parameter = string.Empty + ts.id;
				eventLis.onClick+=GiftFriend;
				
				var tPress1 = RgCreator.CreateSprite( btnItem1, Cf.atlasBase, "btn_3",0,0,3,UIWidget.Pivot.Center);
				tPress1.SetStyle(UIBasicSprite.Type.Sliced);
				tPress1.SetWH(78,66);
				tPress1.active = false;
				
				// Shows the pressed overlay while the finger or button is down and hides it on
				// release. The other buttons in this class use the same pattern.
				eventLis.onPress += (_obj, _press)=>{
					if (_press)
					{
						tPress1.active = true;
					}
					else
					{
						tPress1.active = false;
					}
				};
			}
			else
			{
				RgSprite bg9 = RgCreator.CreateSprite(btnItem1, Cf.atlasBase, "bg_3",0,0,7,UIWidget.Pivot.Center);
				bg9.SetStyle(UIBasicSprite.Type.Sliced);
				bg9.SetWH(78,68);
				bg9.SetColor(0x00000066);
				bg9.SetDragScroll(parent.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);
			}
			// Throws if the id is already present, which is why LoadFriendDetail clears
			// mFriendList before scheduling rows.
			mFriendList.Add(ts.id, einMask);
		}

		void GetFriendInvite(FGift gift, RgContainer parent, float x = 0, float y = 0, int depth = 1)
		{
			RgContainer mItem1 = RgCreator.CreateContainer(parent, "mItem", x, y, depth);

			RgSprite bg3 = RgCreator.CreateSprite(mItem1, Cf.atlasBase, "panel_bg_1");
			bg3.SetStyle(UIBasicSprite.Type.Sliced);
			bg3.SetWH(168,90);

			RgLabel showName = RgCreator.CreateText(mItem1,string.Empty,0,16,22,21,UIWidget.Pivot.Center);
            if(gift != null)
			{
				showName.Text = Lang.inst().Get(2, 265);
			}

			RgContainer mMoney = RgCreator.CreateContainer(mItem1, "mItemMoney", 0, -38, depth);
			RgCreator.CreateSprite(mMoney, Cf.atlasBase, "status_bg", 0, 15,1);
			RgSprite icon1 = RgCreator.CreateSprite(mMoney, Cf.atlasBase, gift.iconname,-59,16,2,UIWidget.Pivot.Center, 0f);
			
			float w = 40f/icon1.Width;
			icon1.SetScale(w);

			if ("xiyouwushen".Equals(gift.money))
			{
				RgCreator.CreateSprite(mMoney, Cf.atlasText, gift.money,15,15,3,UIWidget.Pivot.Center, 0f);
			}
			else
			{
				RgLabel label1 = RgCreator.CreateText(mMoney,"NGUI/Font/num",string.Empty, 57, 15,23,20,UIWidget.Pivot.Right);
				label1.SetMaxLines(1);
				label1.SetMaxWidth(105);
				label1.SetOutline(0x442915FF, 1, 1);
				if(gift != null)
				{
					label1.Text = gift.money;
				}
				
			}
		}
		
		/// <summary>
		/// Builds one request row: level and name, an accept button at x=210 wired to AllowFriend
		/// and a refuse button at x=300 wired to RefuseFriend, both carrying ts.id. The row is
		/// registered in mFriendInviteList under that id.
		/// </summary>
		void GetFriendRequest(RDFriend.Ts ts, RgContainer parent, float x = 0, float y = 0, int depth = 1)
		{
			RgContainer mItem1 = RgCreator.CreateContainer(parent, "mItem", x, y, depth);
			RgSprite bg1 = RgCreator.CreateSprite(mItem1, Cf.atlasBase, "panel_bg_1");
			bg1.SetStyle(UIBasicSprite.Type.Sliced);
			bg1.SetWH(710,90);
			bg1.GetCollider();
			bg1.SetDragScroll(parent.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);

			RgCreator.CreateSprite(mItem1, Cf.atlasBase, "panel_box_1",-308, 0);
			
			var headInfo = new KeyValuePair<string, string>();
			if (Dt.inst.dCub != null)
			{
				headInfo =  UtilItem.GetFriendHeadInfo(ts.headid);
			}

			RgSprite iconSprite = RgCreator.CreateSprite(mItem1, headInfo.Value, headInfo.Key, -308, 0, 2, UIWidget.Pivot.Center);
			iconSprite.SetWH(80, 80);
			
			RgLabel levelLabel = RgCreator.CreateText(mItem1, string.Empty, -240, 0,22,23,UIWidget.Pivot.Left);
			levelLabel.SetOutline(255, 1, 1);
			levelLabel.Text = "Lv." + ts.lv + " " + ts.name;
			
			RgContainer btnItem1 = RgCreator.CreateContainer(mItem1,"btnItem1", 210, 0, 2);
			RgSprite bg5 = RgCreator.CreateSprite(btnItem1, Cf.atlasBase, "bg_3", 0, 0, 2);
			bg5.SetStyle(UIBasicSprite.Type.Sliced);
			bg5.SetWH(78,68);
			bg5.SetDragScroll(parent.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);
			RgSprite icon5 = RgCreator.CreateSprite(btnItem1, Cf.atlasBase, "flag_64", 0, 0, 4);
			UIEventListener eventLis = bg5.GetEventLis(false, true);
			eventLis.parameter=string.Empty+ts.id;
			eventLis.onClick+=AllowFriend;
			
			var tPress1 = RgCreator.CreateSprite( btnItem1, Cf.atlasBase, "btn_3", 0, 0, 3);
			tPress1.SetStyle(UIBasicSprite.Type.Sliced);
			tPress1.SetWH(78,66);
			tPress1.active = false;
			
			eventLis.onPress += (_obj, _press)=>{
				if (_press)
				{
					tPress1.active = true;
				}
				else
				{
					tPress1.active = false;
				}
			};
			RgContainer btnItem2 = RgCreator.CreateContainer(mItem1,"btnItem2", 300, 0, 2);
			RgSprite bg6 = RgCreator.CreateSprite(btnItem2, Cf.atlasBase, "bg_3", 0, 0, 2);
			bg6.SetStyle(UIBasicSprite.Type.Sliced);
			bg6.SetWH(78,68);
			bg6.SetDragScroll(parent.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);
			RgSprite icon6 = RgCreator.CreateSprite(btnItem2, Cf.atlasBase, "flag_65",0,0,4);
			UIEventListener eventLis2 = bg6.GetEventLis(false, true);
			eventLis2.parameter =string.Empty+ts.id;
			eventLis2.onClick+=RefuseFriend;

			var tPress2 = RgCreator.CreateSprite( btnItem2, Cf.atlasBase, "btn_3", 0, 0, 3);
			tPress2.SetStyle(UIBasicSprite.Type.Sliced);
			tPress2.SetWH(78,66);
			tPress2.active = false;
			
			eventLis2.onPress += (_obj, _press)=>{
				if (_press)
				{
					tPress2.active = true;
				}
				else
				{
					tPress2.active = false;
				}
			};
			
			mFriendInviteList.Add(ts.id, mItem1);
		}

		/// <summary>
		/// Asks for confirmation with the friend's name formatted into the message. Only on confirm
		/// does it record mSecletId and send key l4 with fid. If the name itself contains a comma,
		/// the split gives more than two parts and no dialog opens.
		/// </summary>
		void DelFriend( UnityEngine.GameObject _go )
		{
			string v = (string)RgView.GetListener( _go ).parameter;
			
			if (v != null)
			{
				string[] ids = v.Split(',');
				if (ids != null && ids.Length == 2)
				{
					string sbt = Lang.inst().Get(2, 275, new []{ids[1]});
					
					UWinTool.ShowSubmitAlert(mFriendMain, sbt, 11, ()=>{
						
						mSecletId = ids[0];

						RgNetwork.SendHttp(mRt,"action","&key=l4&fid="+ids[0],0);
					},null, 2, false);
				}
			}
			
			// Runs whether or not the dialog is confirmed. It saves the mask container's Y and the
			// clip offset of the panel from SetPanel(false), which LoadFriendDetail restores on
			// its next build.
			if (mFriendMask != null && mFriendMask.parent != null && mFriendMask.parent.tf != null)
			{
				mMaskPosY = mFriendMask.parent.Y;
				var tPanel = mFriendMask.parent.SetPanel(false);
				mMaskOffsetPosY = tPanel.clipOffset.y;
			}
		}

		/// <summary>
		/// Caches the frd value before the request so DataFinishL6 can work out how much the gift
		/// returned.
		/// </summary>
		void GiftFriend( UnityEngine.GameObject _go )
		{
			string v = (string)RgView.GetListener( _go ).parameter;
			
			mCachedFrdPointWhenSend = Dt.inst.dCub.frd;

			RgNetwork.SendHttp(mRt,"action","&key=l6&fid="+v,0);
			
			if (mFriendMask != null && mFriendMask.parent != null && mFriendMask.parent.tf != null)
			{
				mMaskPosY = mFriendMask.parent.Y;
				var tPanel = mFriendMask.parent.SetPanel(false);
				mMaskOffsetPosY = tPanel.clipOffset.y;
			}
		}

		/// <summary>
		/// Sends key l3 with the id in parameter b. The refuse-all button uses the same key with a
		/// comma-joined list of ids.
		/// </summary>
		void RefuseFriend( UnityEngine.GameObject _go )
		{
			string v = (string)RgView.GetListener( _go ).parameter;
			mSecletId = v;
			RgNetwork.SendHttp(mRt,"action","&key=l3&b="+v,0);
			
			if (mFriendMask != null && mFriendMask.parent != null && mFriendMask.parent.tf != null)
			{
				mMaskPosY = mFriendMask.parent.Y;
				var tPanel = mFriendMask.parent.SetPanel(false);
				mMaskOffsetPosY = tPanel.clipOffset.y;
			}
		}

		/// <summary>
		/// Sends key l2 with fid set to the request's id and saves the scroll position for the
		/// redraw in DataFinishL2.
		/// </summary>
		void AllowFriend(UnityEngine.GameObject _go)
		{
			string v = (string)RgView.GetListener( _go ).parameter;
			mSecletId = v;
			RgNetwork.SendHttp(mRt,"action","&key=l2&fid="+v,0);
			
			if (mFriendMask != null && mFriendMask.parent != null && mFriendMask.parent.tf != null)
			{
				mMaskPosY = mFriendMask.parent.Y;
				var tPanel = mFriendMask.parent.SetPanel(false);
				mMaskOffsetPosY = tPanel.clipOffset.y;
			}
		}
		
		/// <summary>
		/// Bound to the cards built from friendadd.ts, the ones GetFriendAdd builds with recommed
		/// false. It sends key l5 with that id.
		/// </summary>
		void ResetFriend( UnityEngine.GameObject _go )
		{
			string v = (string)RgView.GetListener( _go ).parameter;
			
			RgNetwork.SendHttp(mRt,"action","&key=l5&fid="+v,0);

			if (mFriendMask != null && mFriendMask.parent != null && mFriendMask.parent.tf != null)
			{
				mMaskPosY = mFriendMask.parent.Y;
				var tPanel = mFriendMask.parent.SetPanel(false);
				mMaskOffsetPosY = tPanel.clipOffset.y;
			}
		}
		
		/// <summary>
		/// The parameter is the comma-joined id list assembled in LoadFriendDetail, for example
		/// "7,9". When it is empty, because there are no request rows, nothing is sent, but the
		/// scroll position is still saved.
		/// </summary>
		void RefuseAllFriend( UnityEngine.GameObject _go )
		{
			string v = (string)RgView.GetListener( _go ).parameter;
			
			if (v != null && !String.Empty.Equals(v))
			{
				RgNetwork.SendHttp(mRt,"action","&key=l3&b="+v,0);
			}
			
			if (mFriendMask != null && mFriendMask.parent != null && mFriendMask.parent.tf != null)
			{
				mMaskPosY = mFriendMask.parent.Y;
				var tPanel = mFriendMask.parent.SetPanel(false);
				mMaskOffsetPosY = tPanel.clipOffset.y;
			}
		}

		/// <summary>
		/// Bound to recommended cards from friendadd.fs, and also reached through DataFinishL7's
		/// confirm with the found id. It sends key l1.
		/// </summary>
		void AddFriend( UnityEngine.GameObject _go )
		{
			string v = (string)RgView.GetListener( _go ).parameter;
			RgNetwork.SendHttp(mRt,"action","&key=l1&fid="+v,0);
			
			if (mFriendMask != null && mFriendMask.parent != null && mFriendMask.parent.tf != null)
			{
				mMaskPosY = mFriendMask.parent.Y;
				var tPanel = mFriendMask.parent.SetPanel(false);
				mMaskOffsetPosY = tPanel.clipOffset.y;
			}
		}

		/// <summary>
		/// Builds a 161x110 card with a scaled head icon, a one-line level-and-name label capped at
		/// width 170, and one button. With recommed false the button shows flag_65 and calls
		/// ResetFriend; with the default true it shows flag_64 and calls AddFriend.
		/// </summary>
		void GetFriendAdd(RDFriend.Ts ts, RgContainer parent, float x = 0, float y = 0, int depth = 1, bool recommed = true)
		{
			RgContainer mItem1 = RgCreator.CreateContainer(parent, "mItem", x, y, depth);
			RgSprite bg1 = RgCreator.CreateSprite(mItem1, Cf.atlasBase, "panel_bg_10");
			bg1.SetStyle(UIBasicSprite.Type.Sliced);
			bg1.SetWH(161,110);
			bg1.SetDragScroll(parent.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);
			var headInfo = new KeyValuePair<string, string>();
			if (Dt.inst.dCub != null)
			{
				headInfo =  UtilItem.GetFriendHeadInfo(ts.headid);
			}
			
			RgContainer iconCon = RgCreator.CreateContainer(mItem1, "iconCon", -40, 10, 2);
			// The 0.78 scale is applied to the container, so the head sprite and its frame shrink
			// together.
			iconCon.SetScale(new Vector3(0.78f, 0.78f, 0.78f));
			RgSprite iconSprite = RgCreator.CreateSprite(iconCon, headInfo.Value, headInfo.Key, 0, 0, 3);
			RgSprite iconFrame = RgCreator.CreateSprite(iconCon, Cf.atlasBase, "head_frame", 0, 0, 4);
			RgLabel levelLabel = RgCreator.CreateText(mItem1, string.Empty, 0, -35,24,17, UIWidget.Pivot.Center);
            levelLabel.SetMaxWidth(170);
            levelLabel.SetMaxLines(1);
            levelLabel.SetOutline(255, 1, 1);
            levelLabel.Text = "Lv." + ts.lv + " " + ts.name;
			
			RgContainer btnItem1 = RgCreator.CreateContainer(mItem1,"btnItem1", 35, 11, 2);
			RgSprite bg5 = RgCreator.CreateSprite(btnItem1, Cf.atlasBase, "bg_3", 0, 0, 2);
			bg5.SetStyle(UIBasicSprite.Type.Sliced);
			bg5.SetWH(78,68);
			bg5.SetDragScroll(parent.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);
			if (!recommed)
			{
				RgSprite icon5 = RgCreator.CreateSprite(btnItem1, Cf.atlasBase, "flag_65",0,0,4,UIWidget.Pivot.Center, 0f);
				UIEventListener eventLis = bg5.GetEventLis(false, true);
				eventLis.parameter =string.Empty+ts.id;
				eventLis.onClick+=ResetFriend;
				var tPress1 = RgCreator.CreateSprite( btnItem1, Cf.atlasBase, "btn_3", 0, 0, 3);
				tPress1.SetStyle(UIBasicSprite.Type.Sliced);
				tPress1.SetWH(78,66);
				tPress1.active = false;
			
				eventLis.onPress += (_obj, _press)=>{
					if (_press)
					{
						tPress1.active = true;
					}
					else
					{
						tPress1.active = false;
					}
				};
			}
			else
			{
				RgSprite icon5 = RgCreator.CreateSprite(btnItem1, Cf.atlasBase, "flag_64",0,0,4,UIWidget.Pivot.Center, 0f);
				UIEventListener eventLis = bg5.GetEventLis(false, true);
				eventLis.parameter =string.Empty+ts.id;
				eventLis.onClick+=AddFriend;
				var tPress1 = RgCreator.CreateSprite( btnItem1, Cf.atlasBase, "btn_3", 0, 0, 3);
				tPress1.SetStyle(UIBasicSprite.Type.Sliced);
				tPress1.SetWH(78,66);
				tPress1.active = false;
			
				eventLis.onPress += (_obj, _press)=>{
					if (_press)
					{
						tPress1.active = true;
					}
					else
					{
						tPress1.active = false;
					}
				};
			}
		}
		
		void GetGuildList(RgContainer parent, float x = 0, float y = 0, int depth = 1)
		{
			RgContainer mItem1 = RgCreator.CreateContainer(parent, "mItem", x, y, depth);
			
			var headInfo = new KeyValuePair<string, string>();
			if (Dt.inst.dCub != null)
			{
				headInfo =  UtilItem.GetMailHeadInfo(Dt.inst.dCub.img);
			}

			RgSprite iconSprite = RgCreator.CreateSprite(mItem1, headInfo.Value, headInfo.Key, -304, 0, 2);

			RgLabel guildName = RgCreator.CreateText(mItem1, string.Empty, -240, 15,22,23,UIWidget.Pivot.Left);
            guildName.SetOutline(255, 1, 1);
            guildName.Text = Lang.inst().Get(2, 266);
			
			RgLabel leaderLabel = RgCreator.CreateText(mItem1, string.Empty, -230, -15,22,23,UIWidget.Pivot.Left);
			leaderLabel.SetColor(0x000000FF);
			leaderLabel.Text = Lang.inst().Get(2, 267);
			
			RgSprite icon2 = RgCreator.CreateSprite(mItem1, Cf.atlasBase, "icon_fight",160, -15,2);
			icon2.SetWH(36, 33);
			
			RgLabel showSum = RgCreator.CreateText(mItem1, string.Empty, 195, -15,22,25,UIWidget.Pivot.Left);
			showSum.SetOutline(255, 1, 1);
			showSum.Text = "1020";
			
			RgContainer btnItem1 = RgCreator.CreateContainer(mItem1,"btnItem2", 310, 0, 2);
			RgSprite bg5 = RgCreator.CreateSprite(btnItem1, Cf.atlasBase, "bg_70", 0, 0, 2);
			RgSprite icon5 = RgCreator.CreateSprite(btnItem1, Cf.atlasBase, "flag_67",-10,5,4,UIWidget.Pivot.Center, 0f);
			
			RgSprite text5 = RgCreator.CreateSprite(btnItem1, Cf.atlasText, "fangwen",8,-12,5,UIWidget.Pivot.Center, 0f);
			
			UIEventListener eventLis = bg5.GetEventLis(false, true);
			var tPress1 = RgCreator.CreateSprite( btnItem1, Cf.atlasBase, "btn_3", 0, 0, 3);
			tPress1.SetStyle(UIBasicSprite.Type.Sliced);
			tPress1.SetWH(78,66);
			tPress1.active = false;
			
			eventLis.onPress += (_obj, _press)=>{
				if (_press)
				{
					tPress1.active = true;
				}
				else
				{
					tPress1.active = false;
				}
			};
			
			int amount = 2;
			int offsetX = 30;
			RgContainer starItem = RgCreator.CreateContainer(mItem1, "starItem", 192, 21, 2, 0);
			for (int i = 0; i < 3; i++)
			{
				string s1 = "star_7";
				if (i < amount)
				{
					s1 = "star_5";
				}
				RgSprite s0 = RgCreator.CreateSprite(starItem, Cf.atlasBase, s1, offsetX * i , 0, 3, UIWidget.Pivot.Center, 0f);
			}
		}

		/// <summary>
		/// Trims the input and rejects both empty text and the untouched placeholder with a prompt.
		/// Otherwise it sends key l7 with the name URL-escaped, so characters such as '&amp;' or
		/// spaces do not break the query string.
		/// </summary>
		void SerachPlayer( UnityEngine.GameObject _go)
		{
			string strPlayer = nameInput.Text.Trim();
			
			if(!String.IsNullOrEmpty(strPlayer) && !SEARCH_DEFAULT_TXT.Equals(strPlayer))
			{
				RgNetwork.SendHttp(mRt,"action","&key=l7&b="+UnityEngine.WWW.EscapeURL(strPlayer),0); 
			}
			else
			{
				UWinTool.ShowTextPrompt( this, Lang.inst().Get(2, 268), 10 );
			}
		}
		
		/// <summary>
		/// Stores the reply and calls LoadView, which redraws the left menu as well as the detail.
		/// This is how a sub-view switch from ChangeFriendMenu becomes visible.
		/// </summary>
		public void DataFinishFriendadd(RDFriend.RDFriendadd friendadd)
		{
			this.friendadd = friendadd;
			LoadView();
		}

		public void DataFinishFriendlist(RDFriend.RDFriendlist friendlist)
		{
			this.friendlist = friendlist;
			LoadView();
		}
		public void DataFinishFriendinvite(RDFriend.RDFriendinvite friendinvite)
		{
			this.friendinvite = friendinvite;
			LoadView();
		}

		/// <summary>
		/// Refreshes the corner count, then stores the reply. All three paths end in
		/// LoadFriendDetail, so a null or empty request list just draws an empty page while the
		/// left menu stays as it is.
		/// </summary>
		public void DataFinishL2(string rs, RDFriend.RDFriendinvite friendinvite)
		{
			UpdateTip();
			this.friendinvite = friendinvite;
			if (this.friendinvite == null || this.friendinvite.ts == null)
			{
				//这里比NG的处理更妥当，避免了服务器可能出现的返回的数组为空
				LoadFriendDetail();
				return;	
			}

			if (this.friendinvite.ts.Count == 0)
			{
				LoadFriendDetail();
				return;	
			}
			
			LoadFriendDetail();
		}
		
		/// <summary>
		/// Same handling as DataFinishL2, used after a refuse or refuse-all request.
		/// </summary>
		public void DataFinishL3(string rs, RDFriend.RDFriendinvite friendinvite)
		{
			UpdateTip();
			this.friendinvite = friendinvite;
			if (this.friendinvite == null || this.friendinvite.ts == null)
			{
				//这里比NG的处理更妥当，避免了服务器可能出现的返回的数组为空
				LoadFriendDetail();
				return;	
			}

			if (this.friendinvite.ts.Count == 0)
			{
				LoadFriendDetail();
				return;	
			}
			LoadFriendDetail();
		}

		/// <summary>
		/// Same handling for the friend list after a deletion. A null or empty list draws the count
		/// as "0/" followed by the maximum, or "0/0" when the reply is null.
		/// </summary>
		public void DataFinishL4(string rs, RDFriend.RDFriendlist friendlist)
		{
			UpdateTip();
			this.friendlist = friendlist;
			if (this.friendlist == null || this.friendlist.ts == null)
			{
				LoadFriendDetail();
				return;	
			}

			if (this.friendlist.ts.Count == 0)
			{
				LoadFriendDetail();
				return;	
			}
			
			LoadFriendDetail();
		}

		public void DataFinishL5(string rs, RDFriend.RDFriendadd friendadd)
		{
			this.friendadd = friendadd;
			LoadView();
		}
		
		/// <summary>
		/// Redraws with the list from the model, then compares frd with the value cached in
		/// GiftFriend. For example, cached 120 and now 125 gives 5, which is shown as an award with
		/// num 5. A difference of zero or less shows the model's stat text instead.
		/// </summary>
		public void DataFinishL6( RgModel _data )
		{
			friendlist = _data.friendlist;
			LoadView();
			
			int len = Dt.inst.dCub.frd - mCachedFrdPointWhenSend;
			UtilG.Log(String.Format($"tOff = {len}, mCachedFrdPointWhenSend = {mCachedFrdPointWhenSend}, Dt.inst.dCub.frd = {Dt.inst.dCub.frd}"));
			if (len > 0)
			{
				UWinTool.GetSingleAward(new RDMail.Award() {flag = 1, num = len}, this);
			}
			else
			{
				UWinTool.ShowTextPrompt(this, _data.stat, 10); 
			}
		}

		public void DataFinishL1(string rs, RDFriend.RDFriendadd friendadd)
		{
			this.friendadd = friendadd;
			LoadView();
		}

		/// <summary>
		/// A non-empty rs is used as the fid for a follow-up l1 request once the user confirms. The
		/// message shows whatever nameInput holds when the reply arrives. Null or empty rs shows a
		/// one-button alert.
		/// </summary>
		public void DataFinishL7(string rs)
		{
			if (rs != null && !String.Empty.Equals(rs))
			{
				string sbt = Lang.inst().Get(2, 269, new []{nameInput.Text});
				
				UWinTool.ShowSubmitAlert(mFriendMain, sbt, 10, ()=>{
					RgNetwork.SendHttp(mRt,"action","&key=l1&fid="+rs,0);
				},null, 2,false);	
			}
			else
			{
				UWinTool.ShowSubmitAlert(mFriendMain, Lang.inst().Get(2, 271), 10,null,null,1);
			}
		}

		/// <summary>
		/// Flips delete mode only when the list has at least one entry, then redraws so the rows
		/// gain or lose their delete buttons. A null ts or an empty list shows a prompt, and a null
		/// friendlist does nothing.
		/// </summary>
		void DeleteFlagFriend(UnityEngine.GameObject _go)
		{
			if (friendlist != null)
			{
				if (friendlist.ts != null)
				{
					if (friendlist.ts.Count > 0)
					{
						if (deleteFlag)
						{
							deleteFlag = false;
						}
						else
						{
							deleteFlag = true;
						}
						LoadView();
					}
					else
					{
						UWinTool.ShowTextPrompt(this, Lang.inst().Get(2, 272), 20); 
					}
				}
				else
				{
					UWinTool.ShowTextPrompt(this, Lang.inst().Get(2, 272), 20); 
				}
			}
		}
		
		/// <summary>
		/// Main builder for the friend tab's right side. It destroys both detail containers and the
		/// old mask, then rebuilds the page for mSelectFriendIndex from the stored replies,
		/// restoring the saved scroll position where one exists.
		/// </summary>
		void LoadFriendDetail()
		{
			if (friendDetailContainer != null)
			{
				friendDetailContainer = UtilG.Destory(friendDetailContainer);
			}

			if (guildDetailContainer != null)
			{
				guildDetailContainer = UtilG.Destory(guildDetailContainer);
			}

			UtilG.Log("_selectFriendIndex====================LoadFriendDetail========================" + mSelectFriendIndex);
			//---
			if (mFriendMask != null)
			{
				mFriendMask = UtilG.Destory(mFriendMask);
			}

			friendDetailContainer = RgCreator.CreateContainer(mFriendMain, "friendDetailContainer", 0, 0, 12);
			
			
			if (mSelectFriendIndex == 0)
			{
				RgContainer mItem = RgCreator.CreateContainer(friendDetailContainer, "mItem", -174, 110, 1);

				RgCreator.CreateSprite(mItem, Cf.atlasBase, "status_bg", -30, 40);
				RgSprite icon1 = RgCreator.CreateSprite(mItem, Cf.atlasBase, "flag_21",-87,40,2,UIWidget.Pivot.Center, 0f);
				icon1.SetScale(0.6f);

				#region               好友大小计数

				RgLabel num = RgCreator.CreateText(mItem, "NGUI/Font/num", string.Empty, 27, 40, 23, 20, UIWidget.Pivot.Right);
				num.SetMaxLines(1);
				num.SetMaxWidth(105);
				num.SetOutline(0x442915FF, 1, 1);
				if (Dt.inst.dCub != null)
				{
					// Shows Dt.inst.dCub.frd, or "0" when dCub is missing.
					num.Text = Dt.inst.dCub.frd + "";
				}
				else
				{
					num.Text = "0";
				}
				
				RgLabel numF = RgCreator.CreateText(friendDetailContainer, "NGUI/Font/num", string.Empty, 324, 148, 21, 24, UIWidget.Pivot.Right);
				numF.SetMaxLines(1);
				numF.SetMaxWidth(105);
				numF.SetOutline(0x442915FF, 1, 1);
				string count = "0";
				string count1 = "0";
				if (friendlist != null)
				{
					count1 = friendlist.maxfri + "";
					if (friendlist.ts != null)
					{
						count = friendlist.ts.Count + "";
					}
				}
				
				// Entries held against the maximum. For example, 12 entries with maxfri 50 reads
				// "12/50".
				numF.Text = count + "/" + count1;
				#endregion

				RgContainer mSetItem = RgCreator.CreateContainer(friendDetailContainer, "mSetItem", 405, 120, 1);
				RgSprite btn1 = RgCreator.CreateSprite(mSetItem, Cf.atlasBase, "bg_3",-25,30);
				btn1.SetStyle(UIBasicSprite.Type.Sliced);
				btn1.SetWH(78,68);
				RgSprite reset = RgCreator.CreateSprite(mSetItem, Cf.atlasBase, "flag_32",-25,30,3,UIWidget.Pivot.Center);

				// The first build after a reset uses the default -85 and offset 0. Later builds
				// reuse the values saved by an action handler.
				if (mMaskPosY == float.MaxValue)
				{
					mMaskPosY = -85;
					mMaskOffsetPosY = 0;
				}
				

				// A 720x390 clip area at depth 6. Restoring clipOffset.y together with the
				// container's Y keeps the visible rows in the same place after the rebuild.
				mFriendMask = UtilUI.CreateMask(friendDetailContainer, new Vector3(75, mMaskPosY), new Vector4(0, 0, 720, 390), 6);
				var tPanel = mFriendMask.parent.SetPanel(false);
				tPanel.clipOffset = new Vector2(tPanel.clipOffset.x, mMaskOffsetPosY);
				
				UIEventListener eventLis = btn1.GetEventLis();
				eventLis.onClick+=DeleteFlagFriend;
				
				var tPress2 = RgCreator.CreateSprite( mSetItem, Cf.atlasBase, "btn_3", -25, 30, 2, UIWidget.Pivot.Center);
				tPress2.SetStyle(UIBasicSprite.Type.Sliced);
				tPress2.SetWH(78,66);
				tPress2.active = false;

				eventLis.onPress += (_obj, _press)=>{
					if (_press)
					{
						tPress2.active = true;
					}
					else
					{
						tPress2.active = false;
					}
				};
				
				if (friendlist != null)
				{
					if (friendlist.ts != null)
					{
						//有可能某种方式刷新界面时，没有动口图的更改，保留了刷新前的数据
						//所以F5刷新时，mFriendList内的关键字项会多出来
						//打开世界头像界面 >> 打开好友界面 >> F5刷新，此时mFriendList已有数据，当前好友界面5人（假设首次添加游戏的有5人）
						//再次删除列表时，超出范围的keyvalue的值为NULL
						mFriendList.Clear();
						// The count is read once. The rows themselves read friendlist.ts when
						// their delayed callbacks run.
						int mamount = friendlist.ts.Count;
						for (int i = 0; i < mamount; i++)
						{
							// The loop index is passed through RegisterFrameDelay and read back
							// from _params[0], so each callback gets its own value instead of the
							// shared loop variable. Rows sit at y = 146 - 96*idx: 146, 50, -46 and
							// so on.
							mFriendMask.RegisterFrameDelay((_params) =>
							{
								int idx = (int) _params[0];
								RDFriend.Ts it = friendlist.ts[idx];
								GetFriendList(it, mFriendMask, 0, 146 - 96 * idx, 1);
							}, i, i);
						}
					}
				}

				// Pulls the restored scroll back inside the content bounds, animated rather than
				// instant (false).
				var tScollView = mFriendMask.parent.go.GetComponent<UIScrollView>();
				if(tScollView != null)
				{
					tScollView.RestrictWithinBounds(false);
				}
			}
			else if (mSelectFriendIndex == 1)
			{
				// Shows the invi count from the reply, or "0" when there is none.
				string invi = "0";
				if (friendinvite != null)
				{
					invi = friendinvite.invi + "";
				}
				RgLabel text1 = RgCreator.CreateText(friendDetailContainer, string.Empty, -280, 150,21 ,20,UIWidget.Pivot.Left);
				text1.Text = Lang.inst().Get(2, 273) + invi;
				
				RgSprite btn1 = RgCreator.CreateSprite(friendDetailContainer, Cf.atlasBase, "bg_3",358,150);
				RgSprite icon1 = RgCreator.CreateSprite(friendDetailContainer, Cf.atlasText, "quanbushanchu",358,150,3,UIWidget.Pivot.Center, 0f);
				UIEventListener eventLis = btn1.GetEventLis(false);
				// Starts empty. Each delayed row appends its id, without a comma for the first and
				// with one for the rest, so the refuse-all parameter lists only rows already built
				// when it is clicked.
				eventLis.parameter = string.Empty;
				
				if (mMaskPosY == float.MaxValue)
				{
					mMaskPosY = -85;
					mMaskOffsetPosY = 0;
				}
				

				mFriendMask = UtilUI.CreateMask(friendDetailContainer, new Vector3(75, mMaskPosY), new Vector4(0, 0, 720, 390), 6);
				var tPanel = mFriendMask.parent.SetPanel(false);
				tPanel.clipOffset = new Vector2(tPanel.clipOffset.x, mMaskOffsetPosY);
				
				if (friendinvite != null)
				{
					if(friendinvite.ts != null)
					{
						// With fewer than five rows, a 720x390 backdrop is added so that dragging
						// on the empty part of the mask still reaches the scroll view.
						if (friendinvite.ts.Count < 5)
						{
							RgSprite mAddBg = RgCreator.CreateSprite(mFriendMask, Cf.atlasBase, "bg_white", 0, 0, 0);
							mAddBg.SetStyle(UIBasicSprite.Type.Sliced);
							mAddBg.SetWH(720, 390);
							mAddBg.SetColor(0x00000001);
							mAddBg.SetDragScroll(mFriendMask.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);
						}
					
						mFriendInviteList.Clear();
						for (int i = 0; i < friendinvite.ts.Count; i++)
						{
							mFriendMask.RegisterFrameDelay((_params) =>
							{
								int idx = (int) _params[0];
							
								if (idx == 0)
								{
									eventLis.parameter += friendinvite.ts[idx].id + "";
								}
								else
								{
									eventLis.parameter += "," + friendinvite.ts[idx].id;
								}

								// Request rows are spaced 94 units apart, starting at y=146.
								GetFriendRequest(friendinvite.ts[idx],mFriendMask, 0, 146 - 94 * idx, 1);
							}, i, i);
						}
					}
				}
				
				var tScollView = mFriendMask.parent.go.GetComponent<UIScrollView>();
				if(tScollView != null)
				{
					tScollView.RestrictWithinBounds(false);
				}
				
				eventLis.onClick += RefuseAllFriend;
				
				var tPress2 = RgCreator.CreateSprite( friendDetailContainer, Cf.atlasBase, "btn_3",358,150, 2, UIWidget.Pivot.Center);
				tPress2.active = false;

				eventLis.onPress += (_obj, _press)=>{
					if (_press)
					{
						tPress2.active = true;
					}
					else
					{
						tPress2.active = false;
					}
				};
			}
			
			else if (mSelectFriendIndex == 2)
			{
				// Search page: an input with a search button on top, then one scrolling area
				// holding requests from friendadd.ts, drawn at once, and recommendations from
				// friendadd.fs, drawn over later frames, both in four-column grids.
				RgContainer mItem = RgCreator.CreateContainer(friendDetailContainer, "mItem", -22, 22, 1);
				int x1 = 96;
				int y1 = 115;
				RgSprite bg1 = RgCreator.CreateSprite(mItem, Cf.atlasBase, "panel_bg_2",x1,y1,1,UIWidget.Pivot.Center, 0f);
				bg1.SetStyle(UIBasicSprite.Type.Sliced);
				bg1.SetWH(714,91);
				
				RgSprite bg2 = RgCreator.CreateSprite(mItem, Cf.atlasBase, "panel_bg_9",x1 - 78,y1,2,UIWidget.Pivot.Center, 0f);
				bg2.SetStyle(UIBasicSprite.Type.Sliced);
				bg2.SetWH(533,68);
				RgCreator.CreateSprite(mItem, Cf.atlasBase, "flag_62", -220, 115,3,UIWidget.Pivot.Center, 0f);
				RgSprite iconTip = RgCreator.CreateSprite(mItem, Cf.atlasBase, "bg_3", 365, 115,2,UIWidget.Pivot.Center, 0f);
				RgCreator.CreateSprite(mItem, Cf.atlasText, "yaoqing", 365, 115,4,UIWidget.Pivot.Center, 0f);
				UIEventListener eventLis = iconTip.GetEventLis(false, true);
				eventLis.onClick += SerachPlayer;
				
				var tPress1 = RgCreator.CreateSprite( mItem, Cf.atlasBase, "btn_3",365,115,3,UIWidget.Pivot.Center);
				tPress1.active = false;
				
				eventLis.onPress += (_obj, _press)=>{
					if (_press)
					{
						tPress1.active = true;
					}
					else
					{
						tPress1.active = false;
					}
				};
				
				// The input shows the placeholder until edited and is limited to 25 characters on
				// a single line.
				nameInput = RgCreator.CreateInput(mItem, SEARCH_DEFAULT_TXT, -190, 115,3,20, 20,UIWidget.Pivot.Left);
				nameInput.SetColor(0xD1C0A5FF);
				nameInput.SetHotRect(420, 25);
				nameInput.SetMaxLimit(25);
				nameInput.SetMaxLines(1);
				//---
				if (mMaskPosY == float.MaxValue)
				{
					// This page's default mask position and clip height (345) differ from the list
					// pages because the search bar takes space above it.
					mMaskPosY = -97;
					mMaskOffsetPosY = 0;
				}
				

				mFriendMask = UtilUI.CreateMask(friendDetailContainer, new Vector3(74, mMaskPosY), new Vector4(0, 0, 720, 345), 6);
				var tPanel = mFriendMask.parent.SetPanel(false);
				tPanel.clipOffset = new Vector2(tPanel.clipOffset.x, mMaskOffsetPosY);
				
				RgSprite bg3 = RgCreator.CreateSprite(friendDetailContainer, Cf.atlasBase, "panel_bg_1",74, -97);
				bg3.SetStyle(UIBasicSprite.Type.Sliced);
				bg3.SetWH(714,362);

				// Height of the drag backdrop: 345 plus 115 for each extra request row, plus
				// 115*(extra recommendation rows) - 10. With 6 requests and 9 recommendations:
				// (6-1)/4 = 1 gives +115, ceil(9/4) = 3 gives two extra rows and +220, for a total
				// of 680.
				float startHeight = 345;
				
				if (friendadd != null)
				{
					if (friendadd.ts != null)
					{
						if (friendadd.ts.Count < 5)
						{
							RgSprite mAddBg = RgCreator.CreateSprite(mFriendMask, Cf.atlasBase, "bg_white", 0, 0, 0);
							mAddBg.SetStyle(UIBasicSprite.Type.Sliced);
							mAddBg.SetWH(720, 390);
							mAddBg.SetColor(0x00000001);
							mAddBg.SetDragScroll(mFriendMask.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);
						}

						if (friendadd.ts.Count != 0)
						{
							// Integer division: counts 1 to 4 add nothing and 5 to 8 add one row.
							int mLine = (friendadd.ts.Count - 1)/4*115;
							
							startHeight += mLine;
						}
					}
				}
				
				var tScollView = mFriendMask.parent.go.GetComponent<UIScrollView>();
				if(tScollView != null)
				{
					tScollView.RestrictWithinBounds(false);
				}
				
				int height1 = 0;
				
				if (friendadd != null)
				{
					if (friendadd.fs != null)
					{
						height1 = UtilG.Int(System.Math.Ceiling(UtilG.Float(friendadd.fs.Count)/4f));
					
						height1 = height1 == 0 ? 0 : height1 - 1;
						if (height1 >= 1)
						{
							startHeight += height1*115 - 10;
						}
					}
				}
				
				// Anchored at its top (y=170) so the extra height grows downward, covering every
				// card for drag scrolling.
				RgSprite mBgBack = RgCreator.CreateSprite(mFriendMask, Cf.atlasBase, "bg_white", 0, 170, 1, UIWidget.Pivot.Top, 0);
				mBgBack.SetStyle(UIBasicSprite.Type.Sliced);
				mBgBack.SetColor(0x00000001);
				mBgBack.SetWH(716, startHeight);
				mBgBack.SetDragScroll(mFriendMask.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);
				
				RgSprite tBackE = RgCreator.CreateSprite(mFriendMask, Cf.atlasText,"haoyoushenqing",0,150,2,UIWidget.Pivot.Center);
				RgSprite tBarLiveE = RgCreator.CreateSprite( mFriendMask, Cf.atlasBase, "panel_bar_2",0,128,2);
				tBarLiveE.SetStyle(UIBasicSprite.Type.Sliced);
				tBarLiveE.SetWH(3, 690);
				// A 3x690 bar rotated 90 degrees becomes a horizontal divider under the section
				// header.
				tBarLiveE.tf.localEulerAngles = new Vector3(0, 0, 90);
				
				//--申请 start
				
				const int addXCount = 4;
				// Grid cells: x = -263 + 175*column, giving -263, -88, 87 and 262; y = 63 -
				// 115*row, since addY1 takes y1's 115.
				float beginX1 = -352 + 89;
				float beginY1 = 63 ;
				float addX1 = 175;
				float addY1 = y1;
				
				int height11 = 0;
				if (friendadd != null)
				{
					if (friendadd.ts != null)
					{
						int amount1 = friendadd.ts.Count;
						if (amount1 > 0)
						{
							// Number of request rows beyond the first, used to push the
							// recommendation section down.
							height11 = (amount1 - 1)/addXCount;
						}
						
						// Request cards are built immediately with recommed false, so their
						// buttons call ResetFriend.
						for (int i = 0; i < amount1; i++)
						{
							int rowTotal = i / addXCount;
							int columTotal = i % addXCount;
							
							GetFriendAdd(
								friendadd.ts[i],
								mFriendMask,
								beginX1 + columTotal * addX1,
								beginY1 - addY1 * rowTotal,
								2,
								false
							);
						}
					}
				}
				
				//--推荐 start
				float tHeight = -18;
				int height12 = height11;
				// The recommendation header moves down 115 per extra request row, with its divider
				// 25 units below it.
				RgSprite tJian = RgCreator.CreateSprite( mFriendMask, Cf.atlasText, "tuijianhaoyou", 0, tHeight - y1 * height12,2,UIWidget.Pivot.Center);
				RgSprite tBarLive = RgCreator.CreateSprite( mFriendMask, Cf.atlasBase, "panel_bar_2", 0, tHeight - y1 * height12 - 25,2);
				tBarLive.SetStyle(UIBasicSprite.Type.Sliced);
				tBarLive.SetWH(3, 690);
				tBarLive.tf.localEulerAngles = new Vector3(0, 0, 90);
				
				float beginX = -352 + 89;
				// First recommendation row. With a single request row, height12 is 0 and beginY =
				// 63 - 171 = -108, 90 below the header at -18.
				float beginY = beginY1 - height12 * 115 - 171 ;
				float addX = 175;
				float addY = 115;	
				
				if (friendadd != null)
				{
					if (friendadd.fs != null)
					{
						int amount = friendadd.fs.Count;
						for (int i = 0; i < amount; i++)
						{
							// Recommended cards are built across frames with the default recommed
							// true, so their buttons call AddFriend. The index is passed through
							// _params as in the list page.
							mFriendMask.RegisterFrameDelay((_params) =>
							{
								int idx = (int) _params[0];
								int rowTotal = idx / addXCount;
								int columTotal = idx % addXCount;
							
								GetFriendAdd(
									friendadd.fs[idx],
									mFriendMask,
									beginX + columTotal * addX,
									beginY - addY * rowTotal,
									2
								);
							}, i, i);
						}
					}
				}

				var tScollView2 = mFriendMask.parent.go.GetComponent<UIScrollView>();
				if(tScollView2 != null)
				{
					tScollView2.RestrictWithinBounds(false);
				}
				
				//--推荐 end
			}
		}

		void LoadGuildDetail()
		{
			if (friendDetailContainer != null)
			{
				UtilG.Destory(friendDetailContainer);
			}

			if (guildDetailContainer != null)
			{
				UtilG.Destory(guildDetailContainer);
			}
			
			guildDetailContainer = RgCreator.CreateContainer(mFriendMain, "guildDetailContainer", 0, 0, 12);
			if (_selectGuildIndex == 0)
			{
				RgContainer mItem = RgCreator.CreateContainer(guildDetailContainer, "mItem", 100,125, 1);

				RgSprite menutitle1 = RgCreator.CreateSprite(mItem, Cf.atlasBase, "bg_28",0,0,2,UIWidget.Pivot.Center, 0f);
				
				menutitle1.SetWH(660,38);
				
				RgSprite iconTitile1 = RgCreator.CreateSprite(mItem, Cf.atlasBase, "flag_78", -339,0,2,UIWidget.Pivot.Center, 0f);
				RgSprite iconTitile2 = RgCreator.CreateSprite(mItem, Cf.atlasBase, "flag_78", 330,0,2,UIWidget.Pivot.Center, 0f);
				RgLabel titleText1 = RgCreator.CreateText(mItem, string.Empty, 0, 0, 23, 24, UIWidget.Pivot.Center);

				
				titleText1.Text = "当吃饭时";
				
				titleText1.SetColor(0xFFFF00FF);
				
				RgContainer titleItem1 = RgCreator.CreateContainer(guildDetailContainer, "titleItem1", -191, 130, 1);
				RgSprite titleIcon11 = RgCreator.CreateSprite(titleItem1, Cf.atlasBase, "flag_30", -55, -50,2,UIWidget.Pivot.Center, 0f);
				RgLabel titleText2 = RgCreator.CreateText(titleItem1, string.Empty, 0  , -50, 23, 22, UIWidget.Pivot.Center);
				titleText2.Text = "公会介绍";
				titleText2.SetColor(0xF39800FF);
				
				RgSprite introduction = RgCreator.CreateSprite(guildDetailContainer, Cf.atlasBase, "bg_52",94,-15,1,UIWidget.Pivot.Center, 0f);
				introduction.SetStyle(UIBasicSprite.Type.Sliced);
				introduction.SetWH(714, 160);

				RgLabel introductionText = RgCreator.CreateText(guildDetailContainer, string.Empty, -235, 50,22,20,UIWidget.Pivot.TopLeft);
				introductionText.Text = "公会介绍公会介绍公会介绍公会介绍公会介绍公会介绍公会介绍公会介绍公会介绍公会介绍公会介绍公会介绍公会介绍公会介绍公会介绍公会介绍公会介绍";
				introductionText.SetMaxWidth(660);
				introductionText.SetMaxLines(5);
				//---------------
				RgSprite introductionIcon = RgCreator.CreateSprite(guildDetailContainer, Cf.atlasBase, "flag_24", 280,-75,3,UIWidget.Pivot.Center, 0f);
				RgLabel introductionName = RgCreator.CreateText(guildDetailContainer, string.Empty, 305 , -75,23,22,UIWidget.Pivot.Left);
				introductionName.SetOutline(255, 1, 1);
				introductionName.Text = "示例会长";
				
				RgContainer titleItem2 = RgCreator.CreateContainer(guildDetailContainer, "titleItem2", -191, -110, 1);
				RgSprite titleIcon21 = RgCreator.CreateSprite(titleItem2, Cf.atlasBase, "flag_30", -55, 0,2,UIWidget.Pivot.Center, 0f);
				RgLabel titleText3 = RgCreator.CreateText(titleItem2, string.Empty, 0, 0, 23, 22, UIWidget.Pivot.Center );
				titleText3.Text = "公会公告";
				titleText3.SetColor(0xF39800FF);
				
				RgSprite welcome = RgCreator.CreateSprite(guildDetailContainer, Cf.atlasBase, "bg_52",94,-205,1,UIWidget.Pivot.Center, 0f);
				welcome.SetStyle(UIBasicSprite.Type.Sliced);
				welcome.SetWH(714, 160);

				RgLabel welcomeText = RgCreator.CreateText(guildDetailContainer, string.Empty, -235 , -140,22,20,UIWidget.Pivot.TopLeft);
				welcomeText.Text = "公会公告公会公告公会公告公会公告公会公告公会公告公会公告公会公告公会公告公会公告公会公告公会公告公会公告公会公告公会公告公会公告公会公告公会公告";
				welcomeText.SetMaxWidth(660);
				welcomeText.SetMaxLines(6);
			}
			else if (_selectGuildIndex == 1)
			{
				RgLabel title1 = RgCreator.CreateText(guildDetailContainer, string.Empty, -260, 135,23,20,UIWidget.Pivot.Left);
				title1.Text = "公会成员30/30";
				
				
				RgContainer mMask = UtilUI.CreateMask(guildDetailContainer, new Vector3(92, -90), new Vector4(0, 0, 716, 402), 6);
				
				for (int i = 0; i < 10; i++)
				{
					GetGuildList(mMask, 0, 161 - 80 * i, 1);
				}
			}
		}
		void RemoveOneBarFriend(Dictionary<string, RgContainer> _friendDic, string _key, int _num, int _height, int _type)
		{
			int len = 0;
			List<RDFriend.Ts> tDic = null;
			if(_type == 1)
			{
				tDic = friendlist.ts;
			}
			else if(_type == 2)
			{
				tDic = friendinvite.ts;
			}
			len = tDic.Count;
            
			if (_friendDic.ContainsKey(_key))
			{
				_friendDic[_key] = UtilG.Destory(_friendDic[_key]);
				_friendDic.Remove(_key);
				tDic.Remove(tDic[GetFriendListIndx(_type, _key)]);
			}
		}

		int GetFriendListIndx(int _type, string _key)
		{
			int tNum = 0;
			List<RDFriend.Ts> tDic = null;
			if(_type == 1)
			{
				tDic = friendlist.ts;
			}
			else if(_type == 2)
			{
				tDic = friendinvite.ts;
			}

			for (int i = 0; i < tDic.Count; i++)
			{
				if (tDic[i].id.Equals(_key))
				{
					tNum = i;
					break;
				}
			}

			return tNum;
		}
		
		/// <summary>
		/// The base close runs first, then the exit effect on bgContainer. Its callback removes
		/// this window and the background in both cases, and calls UpdateInitial(false) only when
		/// EHomeScene.friendHome is false.
		/// </summary>
		public override void CloseWin( UnityEngine.GameObject _go )
		{
			base.CloseWin(_go);
			UtilUI.SetWinNewEffect3(bgContainer, (()=>{
				if (EHomeScene.friendHome)
				{
					mRt.RemoveUWinFriend();
					mRt.RemoveUBg();
				}
				else
				{
					mRt.RemoveUWinFriend();
					mRt.UpdateInitial(false);
					mRt.RemoveUBg();
				}
			}));
		}
		
		/// <summary>
		/// The four entries LoadData adds to giftList: a count, a display text and an icon sprite
		/// name.
		/// </summary>
		class FGift
		{
			public int num;
			public string money;
			public string iconname;
		}
	}
}
