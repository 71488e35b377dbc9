/*
 * Runs the chat window: it builds the layout, renders public and guild message rows from
 * Dt.inst.dScroll, sends new messages, and shows a small popup for the player behind a row. Init
 * must run first, because it stores the UMain that the network calls and screen toggles use. The
 * static half drives a one-line chat ticker for other screens. CreateChat starts timed "scroll"
 * polling, and CheckChat compares the newest entry id with lastChat to decide whether to refresh
 * the open window through UpdateData and whether to flip in a ticker row. Static state (lastChat,
 * showChat, pingbiList, contList, chatParent) is shared between the ticker and any window
 * instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using LitJson;


namespace mivitia.VeldeTor
{
    public class UWinChat : UWin
    {
		#region //对象属性
		/// <summary>
		/// Root UI object, set in Init; used for every SendHttp call and for showing or hiding the
		/// world map, background and other windows.
		/// </summary>
		public UMain mRt;
		/// <summary>
		/// Parent of every element of this window; CloseWin plays its closing effect on this
		/// container.
		/// </summary>
		public RgContainer mWinChat;
		/// <summary>
		/// Clipping mask that holds tInput; UpdateData replaces both while a send is pending, so
		/// the typed text is cleared after sending.
		/// </summary>
		RgContainer tInputMask;
		RgInput tInput;
		RgSprite tTagLight;

		/// <summary>
		/// Scroll mask that holds the rows of the current tab; ChatCommon and ChatSociaty destroy
		/// it and rebuild it on every render.
		/// </summary>
		RgContainer mShowChat;
		RgContainer mSystemNotice;  
		RgContainer mSociatyNotice;
        /// <summary>
        /// Chat entries whose type t is 2, rebuilt from scratch each time UpdateData runs with chat
        /// entries; ChatSociaty renders from it.
        /// </summary>
        List<RDScroll.Ts> sociatyList = new List<RDScroll.Ts>();
		/// <summary>
		/// Y position of the last row created, reset to 0 at the end of each tab render.
		/// </summary>
		public float lastY = 0;
        public bool oneShow = true;
        /// <summary>
        /// System notice count from the last UpdateData that had notices; it shifts and shrinks the
        /// chat mask, e.g. 3 notices give a y offset of -(3-1)*20 = -40.
        /// </summary>
        int noticeNum = 0;
        /// <summary>
        /// Row count of the guild tab, set before its rows are built so CreateSociatyChatItem can
        /// place them in reverse order.
        /// </summary>
        int sociatyNum = 0;

		/// <summary>
		/// Popup for a clicked player; ClickUser, UserClose and a confirmed mute each destroy it.
		/// </summary>
		RgContainer mUserBlock;
		public UserInfo curUser;

		/// <summary>
		/// Tab currently shown; its integer value is sent as channel c with each message, and
		/// UpdateData re-renders this tab.
		/// </summary>
		public ChatTagEnum curTag = ChatTagEnum.Common;

		/// <summary>
		/// Dark overlay on the send button; SendClick shows it, and UpdateData hides it once a
		/// response that has chat entries arrives.
		/// </summary>
		public RgSprite mSendBtnMask;

		#endregion

		/// <summary>
		/// Player snapshots keyed by uid, filled from the first row seen for each uid and never
		/// overwritten, so the popup shows data from that first row.
		/// </summary>
		Dictionary<string, UWinChat.UserInfo> userInfoDic = new Dictionary<string, UWinChat.UserInfo>();

		#region //方法集合
		/// <summary>
		/// The window is built before the first "scroll" request goes out, so any response finds
		/// mWinChat and the input already in place.
		/// </summary>
		public override void Init(UMain _uMain)
		{
			mRt = _uMain;

			AddStatic();

            if (mWinChat != null && mWinChat.tf != null)
            {
                UtilUI.SetWinNewEffect2(mWinChat);
            }

			RgNetwork.SendHttp(mRt, "scroll", "");
		}

		void AddStatic()
		{
			// Full-screen colour cover placed behind the window content.
			UtilUI.CreateColorCoverLayer(this, 1f);

            // The world map is hidden while chat is open; CloseWin turns it back on, or shows the
            // initial screen when there is no map.
            if (mRt.uWorldMap != null)
            {
                mRt.uWorldMap.active = false;
            }
			
			mWinChat = RgCreator.CreateContainer(this, "mWinChat", 0, 0, 0);
			mWinChat.SetPanel(false).depth = 3;

			RgTexture tBg = RgCreator.CreateTexture(mWinChat, "internalNGUI/Textures/chat_bg", "chat_bg", 0, 0, 0);

			//登录界面的容器
			RgContainer tLogoPanelCont = RgCreator.CreateContainer(mWinChat, "tLogoPanelCont",0,0, 0);
			RgTexture tBgAnim = RgCreator.CreateTexture(tLogoPanelCont, "internalNGUI/Textures/login_pic_1", "login_pic_1", -300, 270, 5);
			tBgAnim.SetScale(0.5f);
			
			tLogoPanelCont.SetPanel(false).depth = 3;
			tLogoPanelCont.SetPanel(false).sortingOrder = 3;
			
			
			
			
			// Highlight behind the tab buttons; OpenChatPart recreates it with the same size and
			// position after every render.
			tTagLight = RgCreator.CreateSprite(mWinChat, "internalNGUI/Atlas/Base/Base", "bg_38", -309.8f, 276, 1);
			tTagLight.SetStyle(UIBasicSprite.Type.Sliced);
			tTagLight.SetWH(266, 54);
			
			// Tab hit areas with alpha 0.01, so they stay invisible but still receive clicks; the
			// enum stored as parameter is read back in TagClick.
			RgSprite tBtn1 = RgCreator.CreateSprite(mWinChat, "internalNGUI/Atlas/Base/Base", "bg_white", -375.5f, 275, 3);
			tBtn1.SetWH(134, 52);
			tBtn1.SetAlpha (0.01f);
			UIEventListener tLis1 = tBtn1.GetEventLis(false, false);
			tLis1.parameter = ChatTagEnum.Common;
			tLis1.onClick += TagClick;
			
			RgSprite tBtn2 = RgCreator.CreateSprite(mWinChat, "internalNGUI/Atlas/Base/Base", "bg_white", -242, 275, 3);
			tBtn2.SetWH(134, 52);
			tBtn2.SetAlpha (0.01f);
			UIEventListener tLis2 = tBtn2.GetEventLis(false, false);
			tLis2.parameter = ChatTagEnum.Sociaty;
			tLis2.onClick += TagClick;
			
			RgSprite mBtnCloseSprite=RgCreator.CreateSprite (mWinChat, "internalNGUI/Atlas/Base/Base", "close_btn", 429, 288, 1);
			UIEventListener tLis = mBtnCloseSprite.GetEventLis(true);
			tLis.onClick += CloseWin;
			
			//输入框
			
			RgSprite tInputBG = RgCreator.CreateSprite(mWinChat, "internalNGUI/Atlas/Base/Base", "panel_bg_2", 0, -254, 1);
			tInputBG.SetStyle(UIBasicSprite.Type.Sliced);
			tInputBG.SetWH(885, 88);
			
			RgSprite tHideInput = RgCreator.CreateSprite(mWinChat, "internalNGUI/Atlas/Base/Base", "panel_bg_9", -77, -254, 2);
			tHideInput.SetStyle(UIBasicSprite.Type.Sliced);
			tHideInput.SetWH(708, 66);
			
			RgSprite tSend = RgCreator.CreateSprite(mWinChat, "internalNGUI/Atlas/Base/Base", "bg_3", 356, -254, 2);
			RgCreator.CreateSprite(mWinChat, "internalNGUI/Atlas/Text/Text", "fasong", 356, -254, 4);
			
			// The old input mask is passed to UtilG.Destory and the result stored before a new one
			// is built, the pattern used for every rebuilt container here.
			tInputMask = UtilG.Destory(tInputMask);
			// The mask's 700x45 clip region holds the input, which is pivoted bottom-left at
			// (-343,-22) inside it; SetMaxWidth(630) keeps one line of text within the clip.
			tInputMask = UtilUI.CreateMask(mWinChat, new Vector3(-78, -257, 0), new Vector4(0, 0, 700, 45), 4, 0);
			tInput = RgCreator.CreateInput(tInputMask, "", -343, -22, 1, 25, 25, UIWidget.Pivot.BottomLeft);
			tInput.SetDefalutInput(Lang.inst().Get(2, 281));
			tInput.SetHotRect(680, 40);
			tInput.SetMaxLines (1);
			tInput.SetMaxWidth(630);
			tInput.SpacingY = 9;

            // Sits at depth 6, above the send button (2) and its label (4), and gets a collider
            // through GetCollider; it starts hidden.
            mSendBtnMask = RgCreator.CreateSprite(mWinChat, "internalNGUI/Atlas/Base/Base", "bg_3", 356, -254, 6);
            mSendBtnMask.SetColor(Color.black);
            mSendBtnMask.SetAlpha(0.6f);
            mSendBtnMask.GetCollider();
            mSendBtnMask.active = false;
			
			UIEventListener tMLis = tSend.GetEventLis(true);
			tMLis.onClick += SendClick;
		}

		/// <summary>
		/// Only the Common tab switches content; choosing the guild tab shows the info text Lang
		/// 2/282 and leaves the current view as it is.
		/// </summary>
		void TagClick(GameObject _obj)
		{
			ChatTagEnum tStyle = (ChatTagEnum)RgView.GetListener(_obj).parameter;

			if(tStyle == ChatTagEnum.Sociaty)
			{
				UtilUI.CreateInfo(mWinChat, Lang.inst().Get(2, 282));
			}
			else
			{
				OpenChatPart(tStyle);
			}
		}
		
		/// <summary>
		/// Empty input shows the same Lang 2/281 text used as the input placeholder. Otherwise the
		/// text is cut by CheckString, URL-escaped and sent as action h4 with c set to the tab
		/// number (Common gives c=1).
		/// </summary>
		void SendClick(GameObject _obj)
		{
			if(!string.IsNullOrEmpty(tInput.Value))
			{
                string url = WWW.EscapeURL(CheckString(tInput.Value, 50));
				RgNetwork.SendHttp(mRt, "action", "&key=h4&c=" + (int)curTag + "&b=" + url);
                UtilG.Log("发送了！！！    频道" + (int)curTag);
                mSendBtnMask.active = true;
			}
			else
			{
				UtilUI.CreateInfo(mWinChat, Lang.inst().Get(2, 281));
			}
		}

        /// <summary>
        /// Counts characters above 127 as 2 units and all others as 1, and stops before the
        /// character that brings the total to _max. For "abc" with _max 3, a=1, b=2, c reaches 3
        /// and breaks, so "ab" is returned. At most _max-1 units are kept: 25 wide characters with
        /// _max 50 return 24. An empty string returns empty.
        /// </summary>
        string CheckString(string _str, int _max)
        {
            string tStr = string.Empty;
            int tLength = 0;

            for (int i = 0; i < _str.Length; i++)
            {
                if (_str[i] > 127)
                {
                    tLength += 2;
                }
                else
                {
                    tLength += 1;
                }

                if (tLength >= _max)
                {
                    break;
                }

                tStr += _str[i];
            }


            return tStr;
        }

		/// <summary>
		/// Work is delayed 0.5 s with RegisterDelay. Notices are rebuilt whenever cs has entries.
		/// The chat part runs only when ts has entries: it refreshes sociatyList, rebuilds the
		/// input if a send is pending, records ts[0].i in lastChat, re-renders the current tab and
		/// hides the send overlay. If ts is empty, the overlay stays up.
		/// </summary>
		public void UpdateData()
		{
            RegisterDelay(() =>
                {
                    //系统公告
                    mSystemNotice = UtilG.Destory(mSystemNotice);
                    mSystemNotice = RgCreator.CreateContainer(mWinChat, "mSystem", 0, 0, 0);

                    if (Dt.inst.dScroll.cs != null && Dt.inst.dScroll.cs.Count > 0)
                    {
                        noticeNum = Dt.inst.dScroll.cs.Count;
                        for (int i = 0; i < noticeNum; i++)
                        {
                            // Each notice is laid out from (-451,230) by its index; see
                            // CreateSystemNotice for the spacing.
                            CreateSystemNotice(mSystemNotice, Dt.inst.dScroll.cs[i], -451, 230, i);
                        }
                    }

                    if (Dt.inst.dScroll.ts != null && Dt.inst.dScroll.ts.Count > 0)
                    {
                        List<RDScroll.Ts> tSociatyList = new List<RDScroll.Ts>();
                        for (int i = 0; i < Dt.inst.dScroll.ts.Count; i++)
                        {
                            // Type 2 matches ChatItemEnum.SociatyTalk.
                            if (Dt.inst.dScroll.ts[i].t == 2)
                            {
                                tSociatyList.Add(Dt.inst.dScroll.ts[i]);
                            }
                        }
                        sociatyList = tSociatyList;




                        if (mSendBtnMask.active)
                        {
                            tInputMask = UtilG.Destory(tInputMask);
                            tInputMask = UtilUI.CreateMask(mWinChat, new Vector3(-78, -257, 0), new Vector4(0, 0, 700, 45), 4, 0);
                            tInput = RgCreator.CreateInput(tInputMask, "", -343, -22, 1, 25, 25, UIWidget.Pivot.BottomLeft);
                            tInput.SetDefalutInput(Lang.inst().Get(2, 281));
                            tInput.SetHotRect(680, 40);
                            tInput.SetMaxLines(1);
                            tInput.SetMaxWidth(630);
                            tInput.SpacingY = 9;
                        }

                        // ts[0] is read as the newest entry, the same id CheckChat compares
                        // against.
                        lastChat = Dt.inst.dScroll.ts[0].i;
                        OpenChatPart(curTag);

                        mSendBtnMask.active = false;
                    }
                }, 0.5f);
		}

		/// <summary>
		/// The mask y offset -(noticeNum-1)*20 is 0 for one notice and +20 for none. Rows use y =
		/// -194 + index*36, so index 0 is the bottom row and ts[0] sits at the bottom.
		/// </summary>
		void ChatCommon()
		{
			curTag = ChatTagEnum.Common;
			
			mSociatyNotice = UtilG.Destory(mSociatyNotice);
			
			mShowChat = UtilG.Destory(mShowChat);
			mShowChat = UtilUI.CreateMask(mWinChat, new Vector3(0, 0, 0), new Vector4(0, -(noticeNum - 1) * 20, 890, 450), 4, 0);

            // Near-invisible backdrop sized like the mask; SetDragScroll on the mask's parent lets
            // drags on empty space scroll the list.
            RgSprite tTransparent = RgCreator.CreateSprite(mShowChat, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 20, 0);
            tTransparent.SetWH(890, 450);
            tTransparent.SetColor(0x00000001);
            tTransparent.SetDragScroll(mShowChat.parent.tf);


			// tIndex counts muted entries so the remaining rows stay contiguous. If ts has 4
			// entries and the second is muted, entries 0, 2 and 3 get indices 0, 1 and 2.
			int tIndex = 0;
			for (int i = 0; i < Dt.inst.dScroll.ts.Count; i++)
			{
			    bool tIsContain = true;
                for (int j = 0; j < pingbiList.Count; j++)
                {
                    if (Dt.inst.dScroll.ts[i].u.Equals(pingbiList[j]))
                    {
                        tIndex ++;
                        tIsContain = false;
                        break;
                    }
                }
                if (tIsContain)
                {
                    CreateChatItem(mShowChat, Dt.inst.dScroll.ts[i], -440, -194, i - tIndex, ChatTagEnum.Common);
			    }
			}
			lastY = 0;
		}

		/// <summary>
		/// Here the mask height shrinks by 30 per notice (450 - noticeNum*30), and rows are not
		/// filtered by pingbiList.
		/// </summary>
		void ChatSociaty()
		{
			curTag = ChatTagEnum.Sociaty;

			mShowChat = UtilG.Destory(mShowChat);
			mShowChat = UtilUI.CreateMask(mWinChat, new Vector3(0, 0, 0), new Vector4(0, -(noticeNum - 1) * 20, 890, 450 - noticeNum * 30), 4, 0);
			
			mSociatyNotice = UtilG.Destory(mSociatyNotice);

			if(sociatyList != null)
			{
			    // sociatyNum must be set before the loop, because CreateSociatyChatItem reads it
			    // to reverse positions.
			    sociatyNum = sociatyList.Count;

				for(int i = 0; i < sociatyNum; i ++)
				{
					CreateChatItem(mShowChat, sociatyList[i], -440, -194, i, curTag);
				}
			}
			lastY = 0;
		}

		/// <summary>
		/// Values other than the two tabs render no rows, but the tab highlight is still rebuilt.
		/// </summary>
		void OpenChatPart(ChatTagEnum _style)
		{
			switch(_style)
			{
				case ChatTagEnum.Common :
				ChatCommon();
				break;
				case ChatTagEnum.Sociaty :
				ChatSociaty();
				break;
				default :
				break;
			}
			
			tTagLight = UtilG.Destory(tTagLight);
			tTagLight = RgCreator.CreateSprite(mWinChat, "internalNGUI/Atlas/Base/Base", "bg_38", -309.8f, 276, 1);
			tTagLight.SetStyle(UIBasicSprite.Type.Sliced);
			tTagLight.SetWH(266, 54);
		}

		/// <summary>
		/// The user is cached before dispatch because CreateCommonChatItem reads
		/// userInfoDic[_chat.u] for its click handler. Entries of type 1 or 2 create rows; other
		/// types are only cached.
		/// </summary>
		void CreateChatItem(RgContainer _parent, RDScroll.Ts _chat, float _x, float _y, int _index, ChatTagEnum _tag = ChatTagEnum.Common)
		{
			//将发言的用户的信息存起来
			if(!userInfoDic.ContainsKey(_chat.u))
			{
				UserInfo tUserInfo = new UserInfo();
				tUserInfo.uid = _chat.u;
				tUserInfo.name = _chat.n;
				tUserInfo.lv = _chat.l;
				tUserInfo.img = _chat.m;
				tUserInfo.mystar = _chat.mystar;
				tUserInfo.leader = _chat.leader;
				tUserInfo.lstar = _chat.lstar;
				tUserInfo.wake = _chat.wake;
				tUserInfo.chg = _chat.chg;
				tUserInfo.exp = _chat.e;

				userInfoDic.Add(_chat.u, tUserInfo);
			}

			switch((ChatItemEnum)_chat.t)
			{
				case ChatItemEnum.CommonTalk :
				CreateCommonChatItem(_parent, _chat, _x, _y, _index);
				break;
				case ChatItemEnum.SociatyTalk :
				CreateSociatyChatItem(_parent, _chat, _x, _y, _index, _tag);
				break;
				default :
				break;
			}
		}

		/// <summary>
		/// The name is drawn in 【】 brackets. A clickable transparent strip as wide as the name is
		/// added only when the speaker uid differs from Dt.inst.dCub.i. The message starts 10 px
		/// after the name and wraps within 865 minus the name width.
		/// </summary>
		void CreateCommonChatItem(RgContainer _parent, RDScroll.Ts _chat, float _x, float _y, int _index)
		{
			int tLine = 0;

			RgContainer tContainer = RgCreator.CreateContainer(_parent, "mChatItem", _x, _y + _index * 36, 0);

			RgLabel tNameLabel = RgCreator.CreateText(tContainer, "【" + _chat.n + "】", 0, 10, 1, 20, UIWidget.Pivot.TopLeft, 0, 0xFAECBBFF);
			if(!_chat.u.Equals(Dt.inst.dCub.i))
			{
				RgSprite tBtnName = RgCreator.CreateSprite(tContainer, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 20, UIWidget.Pivot.Left);
				tBtnName.SetWH(tNameLabel.Width, 32);
				tBtnName.SetColor(0x00000001);
				UIEventListener tLis = tBtnName.GetEventLis(false, false);
				tLis.parameter = userInfoDic[_chat.u];
				tLis.onClick += ClickUser;
			}
			
			RgLabel tChatLabel = RgCreator.CreateText(tContainer, "", tNameLabel.Width + 10, 10, 1, 20, UIWidget.Pivot.TopLeft, 0, 0xFAECBBFF);
            tChatLabel.SetMaxWidth(865 - (int)tNameLabel.Width);
			tChatLabel.Text = _chat.c;
			tLine = (int)tChatLabel.Height / 20;

			lastY = tContainer.Y;
		}

		/// <summary>
		/// Guild rows are green and have no click handler. Under the guild tab, index i is placed
		/// at (sociatyNum-1-i)*36 above -194, so with 3 rows index 0 sits at y -122, the top.
		/// </summary>
		void CreateSociatyChatItem(RgContainer _parent, RDScroll.Ts _chat, float _x, float _y, int _index, ChatTagEnum _tag = ChatTagEnum.Common)
		{
			RgContainer tContainer = null;
			if (_tag == ChatTagEnum.Common)
            {
                tContainer = RgCreator.CreateContainer(_parent, "mChatItem", _x, _y + _index * 36, 0);
            }
            else if (_tag == ChatTagEnum.Sociaty)
            {
                tContainer = RgCreator.CreateContainer(_parent, "mChatItem", _x, _y + (sociatyNum - 1 - _index) * 36, 0);
            }
			
			int tLine = 0;
			
			RgLabel tNameLabel = RgCreator.CreateText(tContainer, "[" + _chat.n + "] ", 0, 10, 1, 20, UIWidget.Pivot.TopLeft, 0, 0xFAECBBFF);
			tNameLabel.SetColor(0x00FF00FF);
			
			RgLabel tChatLabel = RgCreator.CreateText(tContainer, "", tNameLabel.Width + 10, 10, 1, 20, UIWidget.Pivot.TopLeft, 0, 0xFAECBBFF);
			tChatLabel.SetColor(0x00FF00FF);
            tChatLabel.SetMaxWidth(865 - (int)tNameLabel.Width);
			tChatLabel.Text = _chat.c;
			tLine = (int)tChatLabel.Height / 20;
			lastY = tContainer.Y;
		}

        /// <summary>
        /// With tLine still 0, the first position is _y - _index*22 - 20. After the label is
        /// measured, y becomes _y - _index*(32+(tLine-1)*10) + (tLine-1)*20; for _y 230 and index
        /// 2, one line gives 166 and two lines give 230-84+20 = 166.
        /// </summary>
        void CreateSystemNotice(RgContainer _parent, RDScroll.As _notice, float _x, float _y, int _index)
		{
            int tLine = 0;
            RgContainer tContainer = RgCreator.CreateContainer(_parent, "mChatItem", _x, _y - _index * (32 + (tLine - 1) * 10) + (tLine - 1) * 20, 0);
            RgLabel lblNoticeText = RgCreator.CreateText(tContainer, Lang.inst().Get(2, 283) + " " + _notice.c, 0, 0, 1, 25, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
			tLine = (int)lblNoticeText.Height / 25;
			lblNoticeText.SetColor(0xFF00FFFF);
			lblNoticeText.SetMaxWidth (880);
            tContainer.Y = _y - _index * (32 + (tLine - 1) * 10) + (tLine - 1) * 20;
		}

		/// <summary>
		/// Builds a small unit card. Evolution shows a yellow name and "x" plus the star count,
		/// City shows a cyan name and an element icon, and other styles show only the background. A
		/// background click opens the unit in ClickPet.
		/// </summary>
		void ChatItemPet(RgContainer _parent, float _x, float _y, RDUnit _unit, ChatItemEnum _style)
		{
			RgContainer tContainer = RgCreator.CreateContainer(_parent, "mPetItem", _x, _y, 0);
			
			RgSprite Item_Bg = RgCreator.CreateSprite(tContainer, "internalNGUI/Atlas/Base/Base", "flag_73", 0, 0, 1);

			RgLabel tNameLabel = null;
			
			switch(_style)
			{
			case ChatItemEnum.Evolution :
				tNameLabel = RgCreator.CreateText(tContainer, _unit.name, -30, 0, 2, 20, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
				tNameLabel.SetColor(0xFFFF00FF);

                tNameLabel.Overflow = UILabel.Overflow.ShrinkContent;
                tNameLabel.Width = 90;
				
				RgSprite tStarIcon = RgCreator.CreateSprite(tContainer, "internalNGUI/Atlas/Base/Base", "star_1", 25, 0, 2);
				RgLabel tStarLabel = RgCreator.CreateText(tContainer, "x" + _unit.star, 53, 0, 2, 20, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
                tStarLabel.SetColor(0xFFFF00FF);
				break;
			case ChatItemEnum.City :
				tNameLabel = RgCreator.CreateText(tContainer, _unit.name, 20, 0, 2, 20, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
                tNameLabel.SetColor(0x00FFFFFF);
                tNameLabel.Overflow = UILabel.Overflow.ShrinkContent;
                tNameLabel.Width = 90;
				
				RgSprite tEleIcon = RgCreator.CreateSprite(tContainer, "internalNGUI/Atlas/Base/Base", "element_" +  Cf.GetTexSuffixByElement(_unit.element), -46, 0, 2, UIWidget.Pivot.Center);

				break;
			default :
				break;
			}
			
			UIEventListener tLis = Item_Bg.GetEventLis(false, true);
			tLis.parameter = _unit;
			tLis.onClick += ClickPet;
		}
		
		void ClickPet(GameObject _obj)
		{
			RDUnit tUnit = (RDUnit)RgView.GetListener(_obj).parameter;
            UWinTool.ShowMonsterCard(mWinChat, null, null, 1, 1, 0, 0, 10, tUnit, false);
		}

		/// <summary>
		/// Rebuilds the popup at depth 6 and stores the player in curUser. The add-friend, mute and
		/// view-defence buttons each carry the same UserInfo as their listener parameter.
		/// </summary>
		void ClickUser(GameObject _obj)
		{
			UserInfo tUser = (UserInfo)RgView.GetListener(_obj).parameter;
			curUser = tUser;

			mUserBlock = UtilG.Destory(mUserBlock);
			mUserBlock = RgCreator.CreateContainer(mWinChat, "mUserBlock", 0, 0, 0);
			mUserBlock.SetPanel(false).depth = 6;

			RgSprite tBg1 = RgCreator.CreateSprite(mUserBlock, "internalNGUI/Atlas/Base/Base", "panel_bg_7", 0, -9, 0);
			tBg1.SetStyle(UIBasicSprite.Type.Sliced);
			tBg1.SetWH(409, 308);
			
			RgSprite tBg2 = RgCreator.CreateSprite(mUserBlock, "internalNGUI/Atlas/Base/Base", "panel_bg_9", 49, 62, 0);
			tBg2.SetStyle(UIBasicSprite.Type.Sliced);
			tBg2.SetWH(245, 77);
			
			UtilUI.CreateCoverLayer(mUserBlock, 32);

			RgContainer tUHead = UtilIcon.GetUserIconImage(RDUnit.GetBaseByKindId(tUser.img), mUserBlock, -30.7f,62.6f, 2, 1f, 0);
			tUHead.SetScale(0.75f);
			
			RgLabel tLevelL = RgCreator.CreateText(mUserBlock,"LV. " + tUser.lv, 15.6f, 77.8f, 7, 18, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
			RgLabel tNameL = RgCreator.CreateText(mUserBlock, tUser.name, 12.1f, 46.4f, 7, 18, UIWidget.Pivot.Left, 0, 0xFAECBBFF);

			RgContainer tPetIcon = UtilIcon.GetUnitIconImage(RDUnit.GetBaseByKindId(tUser.leader), mUserBlock, -125, 65, 1, 1.0f,0, null, null, true);
			
			RDUnit tUnit = new RDUnit();
			tUnit.kindId = tUser.leader;
			tUnit.star = tUser.lstar;

            // Star style 3 is used when the leader's base data is not wakeable and has no wake
            // result. Otherwise the style is 1 when wake is 0 and 2 when it is not.
            if (!RDUnit.GetBaseByKindId(tUser.leader).wakeable && RDUnit.GetBaseByKindId(tUser.leader).wakeResultData == null)
            {
                UWinTool.GetUnitStar(tUnit, mUserBlock, -155, 95, 10, 3, 22);
            }
            else
            {
                UWinTool.GetUnitStar(tUnit, mUserBlock, -155, 95, 10, tUser.wake == 0 ? 1 : 2, 22);
            }

			StarCont(mUserBlock, tUser.mystar, 117, 82.6f, 10);
			
			ClickBtnMethod(mUserBlock, 0, -25, 1, "haoyoushenqing_2", AddFriendMethod, tUser);
			
			ClickBtnMethod(mUserBlock, -90, -103, 1, "pingbi", PingbiMethod,tUser);
			
			ClickBtnMethod(mUserBlock, 90, -103, 1, "chakan", SeeDefMethod, tUser);
			
            RgSprite tBtnCloseSprite = RgCreator.CreateSprite(mUserBlock, "internalNGUI/Atlas/Base/Base", "close_btn", 147.5f, 135.3f, 1);
			UIEventListener tLis = tBtnCloseSprite.GetEventLis(_obj, true);
			tLis.onClick += UserClose;
			
		}

        /// <summary>
        /// Looks up the weekly award entry 15 - id (mystar 3 reads entry 12). titleId 1 shows only
        /// a half-size medal and returns early. titleIds 2 to 5 pick the filled star sprite, and
        /// titleId 6 forces zero filled stars. Among three slots, award.star are filled and the
        /// rest use star_7; counts outside 0 to 3 draw nothing.
        /// </summary>
        void StarCont(RgContainer _parent, int id, float _x, float _y, int _depth = 0)
        {
            RgContainer tStarCont = RgCreator.CreateContainer(_parent, "mStarCont", _x, _y, _depth);

            RDPVPWeeklyAward.RDPVPWeeklyAwardItem tAwardData = RDPVPWeeklyAward.GetById(15 - id);

            if (tAwardData.titleId == 1)
            {
                RgSprite tMedalIcon = RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "medal_1", 0, 0, 1);
                tMedalIcon.SetScale(0.5f);
                return;
            }

            int tIndex = tAwardData.star;
            string tStarString = string.Empty;

            if (tAwardData.titleId == 5)
            {
                tStarString = "star_5";
            }
            else if (tAwardData.titleId == 4)
            {
                tStarString = "star_4";
            }
            else if (tAwardData.titleId == 3)
            {
                tStarString = "star_6";
            }
            else if (tAwardData.titleId == 2)
            {
                tStarString = "star_3";
            }
            else if (tAwardData.titleId == 6)
            {
                tIndex = 0;
            }

            RgSprite tStar1 = null;
            RgSprite tStar2 = null;
            RgSprite tStar3 = null;

            switch (tIndex)
            {
                case 0:
                    tStar1 = RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "star_7", -20, 0, 4);
                    tStar2 = RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "star_7", 0, 0, 4);
                    tStar3 = RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "star_7", 20, 0, 4);
                    break;
                case 1:
                    tStar1 = RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", tStarString, -20, 0, 4);
                    tStar2 = RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "star_7", 0, 0, 4);
                    tStar3 = RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "star_7", 20, 0, 4);
                    break;
                case 2:
                    tStar1 = RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", tStarString, -20, 0, 4);
                    tStar2 = RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", tStarString, 0, 0, 4);
                    tStar3 = RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", "star_7", 20, 0, 4);
                    break;
                case 3:
                    tStar1 = RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", tStarString, -20, 0, 4);
                    tStar2 = RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", tStarString, 0, 0, 4);
                    tStar3 = RgCreator.CreateSprite(tStarCont, "internalNGUI/Atlas/Base/Base", tStarString, 20, 0, 4);
                    break;
                default :
                    break;
            }
            
        }

		/// <summary>
		/// Requests the player's home with fid, then sets Cf.RETURN_TYPE to
		/// Cf.ReturnEntranceType.WinChart.
		/// </summary>
		void VisitMethod(GameObject _obj)
		{
			UserInfo tUser = (UserInfo)RgView.GetListener(_obj).parameter;

			RgNetwork.SendHttp(mRt, "fhome", "&fid=" + tUser.uid);

			Cf.RETURN_TYPE = Cf.ReturnEntranceType.WinChart;

		}

		/// <summary>
		/// Hides the other screens first, sets EHomeScene.friendHome, starts loading the Home
		/// scene, sets uLoading.ifError, then calls UpdateFriendVisit.
		/// </summary>
		public static void FriendVisit(UMain _mRt)
		{
			OtherUIActive(false, _mRt);

			EHomeScene.friendHome = true;
			
			ULoading.BeginLoadScene(RDScene.Home);

			_mRt.uLoading.ifError = true;

            _mRt.UpdateFriendVisit();
		}

		/// <summary>
		/// Each of the four panels is toggled only if it exists; the friend window and background
		/// are removed whatever _active is.
		/// </summary>
		public static void OtherUIActive(bool _active, UMain _mRt)
		{
			if(_mRt.uHomeInfo != null)
			{
				_mRt.uHomeInfo.active = _active;
			}

			if(_mRt.uHomeMenu != null)
			{
				_mRt.uHomeMenu.active = _active;
			}

			if(_mRt.uWorldMap != null)
			{
				_mRt.uWorldMap.active = _active;
			}

			if(_mRt.uWinChat != null)
			{
				_mRt.uWinChat.active = _active;
			}

            _mRt.RemoveUWinFriend();

		    _mRt.RemoveUBg ();
		}

		/// <summary>
		/// On confirm, the uid is added to the static list once and the popup closes. The chat is
		/// not re-rendered here; the mute applies at the next ChatCommon render and to later ticker
		/// rows.
		/// </summary>
		void PingbiMethod(GameObject _obj)
		{
			UserInfo usersInfo = (UserInfo)RgView.GetListener(_obj).parameter;
			
			RgContainer tCont = UWinTool.ShowSubmitAlert(mUserBlock, "要暂时屏蔽此玩家吗？\n（重新登录游戏时，自动解除）", 10, () =>
			{
				if(!pingbiList.Contains(usersInfo.uid))
				{
					pingbiList.Add(usersInfo.uid);
				}
				UtilUI.CreateInfo(mWinChat, "已屏蔽成功。");
                mUserBlock = UtilG.Destory(mUserBlock);
			});
		}
		
		void SeeDefMethod(GameObject _obj)
		{
			UserInfo tUser = (UserInfo)RgView.GetListener(_obj).parameter;
			
			RgNetwork.SendHttp(mRt, "fdefence", "&fid=" + tUser.uid);
		}
		
		/// <summary>
		/// Splits dFriendDef.defence on commas into kind ids; an empty string yields an empty list,
		/// and int.Parse throws on a non-numeric part. The defence window is created by
		/// UpdateWinFriendDef before LoadData is called on it.
		/// </summary>
		public void SeeDefSuccess()
		{
			string[] tIds = null;
			List<RDUnit> tList = new List<RDUnit>();
			if(!string.IsNullOrEmpty(Dt.inst.dFriendDef.defence))
			{
				tIds = Dt.inst.dFriendDef.defence.Split(',');
				
				for(int i = 0; i < tIds.Length; i++)
				{
					tList.Add(RDUnit.GetBaseByKindId(int.Parse(tIds[i])));
				}
			}
			
			mRt.UpdateWinFriendDef();
			
			mRt.uWinFriendDef.LoadData(tList);
		}
		
		void AddFriendMethod(GameObject _obj)
		{
			UserInfo tUser = (UserInfo)RgView.GetListener(_obj).parameter;
			// Sends action l1 with the player's uid as fid.
			RgNetwork.SendHttp(mRt, "action", "&key=l1&fid=" + tUser.uid);
		}

		/// <summary>
		/// Builds a 160x66 button whose pressed overlay is shown while onPress reports true. The
		/// parameter is set only when _param is non-null.
		/// </summary>
		void ClickBtnMethod(RgContainer _parent, float _x, float _y, int _depth = 0, string _name = null, UIEventListener.VoidDelegate _fun = null, object _param = null)
		{
			RgContainer tBtnCont = RgCreator.CreateContainer(_parent,  "tBtnCont", _x, _y, _depth);
			RgSprite tBtn = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Base/Base", "bg_3", 0, 0, 1);
			tBtn.SetStyle(UIBasicSprite.Type.Sliced);
			tBtn.SetWH(160, 66);
			
			RgSprite tPress = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Base/Base", "btn_3", 0, 0, 2);
			tPress.SetStyle(UIBasicSprite.Type.Sliced);
			
			tPress.SetWH(160, 66);
			
			tPress.active = false;
			
			RgSprite tTitle = RgCreator.CreateSprite(tBtnCont, "internalNGUI/Atlas/Text/Text", _name, 0,0, 3);
			
			//按钮响应
			UIEventListener tLis = tBtn.GetEventLis();
			tLis.onClick += _fun;
			if(_param != null)
			{
				tLis.parameter = _param;
			}
			tLis.onPress += delegate(GameObject _go, bool _press) {
				if(_press)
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
		/// Draws lstar stars 12 px apart with rising depth. The tint is grey when chg is 0, yellow
		/// when wake is 0, and the third colour otherwise.
		/// </summary>
		void UnitStar(UserInfo _userInfo, RgContainer _parent, float _x = 0, float _y = 0, int _depth = 0)
		{
			RgContainer tStarContainer = RgCreator.CreateContainer(_parent, "tStar", _x, _y, _depth);
			
			Color tColor = Color.white;
			if(_userInfo.chg == 0)
				tColor = Color.grey;
			else if(_userInfo.wake == 0)
				tColor = Color.yellow;
			else
				tColor = new Color(255,0,255);
			
			//星星底面
			for(int i = 0; i < _userInfo.lstar; i ++)
			{
				RgSprite tStarSelect = RgCreator.CreateSprite(tStarContainer, "internalNGUI/Atlas/Base/Base", "star_white", -26+i*12, 26, 4+i);
				tStarSelect.SetColor(tColor);

				RgSprite tStarBase = RgCreator.CreateSprite(tStarContainer, "internalNGUI/Atlas/Base/Base", "star_mask", -26+12*i, 26, 5+i);
			}
		}

		void UserClose(GameObject _obj)
		{
            mUserBlock = UtilG.Destory(mUserBlock);
		}
		#endregion

		#region //静态方法 创建聊天界面

		/// <summary>
		/// Read once when static fields are initialised: st values of 30 or more are used as given
		/// (45 gives 45), and smaller ones fall back to 60 (10 gives 60).
		/// </summary>
		static float updateSecond = Dt.inst.dVersion.st >= 30 ? Dt.inst.dVersion.st : 60;

        /// <summary>
        /// True when the newest entry id differed from lastChat at the last CheckChat; UpdateData
        /// also writes lastChat.
        /// </summary>
        public static bool addChat = true;
        public static int lastChat = 0;

        /// <summary>
        /// Ticker rows still alive; DestoryDelay removes a row as it destroys it, and only rows
        /// still listed are passed to it.
        /// </summary>
        public static List<RgContainer> contList = new List<RgContainer>();

        /// <summary>
        /// Set once a window has received UpdateData and cleared in CloseWin; it selects plain
        /// polling or polling with e=1.
        /// </summary>
        public static bool showChat = false;

        public static MDele.MCallback chatCall = null;

		/// <summary>
		/// Muted uids, static so they apply to every window and to the ticker.
		/// </summary>
		public static List<string> pingbiList = new List<string>();

        /// <summary>
        /// Last ticker container and its settings from CreateChat, which CheckChat uses to add new
        /// rows.
        /// </summary>
        public static RgContainer chatParent = null;
        public static float chatX = 0;
        public static float chatY = 0;
        public static int chatWidth = 0;

		/// <summary>
		/// Polling starts on _parent before the ticker is built. The chat button's listener carries
		/// _mRt so the static ChatClick can reach the root.
		/// </summary>
		public static RgContainer CreateChat(RgContainer _parent, float _x, float _y, int _depth, UMain _mRt, int _width = 410,bool _order = false)
		{
			PerSecondUpdateAllChat(_parent, _mRt);

			RgContainer tChat = RgCreator.CreateContainer(_parent, "mChat", _x, _y, _depth);
			
			RgSprite tChatFlag = RgCreator.CreateSprite(tChat, "internalNGUI/Atlas/Base/Base", "chat_btn", -169, 0, 2);

            chatParent = tChat;
            chatX = _x;
            chatY = _y;
            chatWidth = _width;

			UIEventListener tLis = tChatFlag.GetEventLis();
			tLis.parameter = _mRt;
			tLis.onClick += ChatClick;

			return tChat;
		}

        /// <summary>
        /// Returns early without chat data. While no window has been refreshed, an open window is
        /// updated whether or not there is new chat; after that, only new chat triggers UpdateData.
        /// For example, lastChat 0 and ts[0].i 57 set addChat, refresh the window, add a ticker row
        /// and store 57.
        /// </summary>
        public static void CheckChat(UMain _mRt)
        {
            if (Dt.inst.dScroll == null || Dt.inst.dScroll.ts == null || Dt.inst.dScroll.ts.Count <= 0)
                return;

            int tLastChat = Dt.inst.dScroll.ts[0].i;
            //最新聊天的id是否和最后一聊天id相同
            if (tLastChat == lastChat)
            {
                addChat = false;
            }
            else
            {
                addChat = true;
            }

            if (!showChat)
            {
                if (_mRt.uWinChat != null)
                {
                    _mRt.uWinChat.UpdateData();
                    showChat = true;
                }
            }
            else if (addChat)
            {
                _mRt.uWinChat.UpdateData();
            }
            if (addChat)
            {
                UtilG.Log("有新的聊天内容哦~");
                if (chatParent != null && chatParent.tf != null && Dt.inst.dScroll != null)
                {
                    CreateSingleChatCont(chatParent, chatWidth, false);
                }
            }

            //将最后一聊天id更新
            lastChat = Dt.inst.dScroll.ts[0].i;
        }

        /// <summary>
        /// Nothing is shown when the newest speaker is muted. With _order, the panel sortingOrder
        /// is 1 and the mask order index is 2.
        /// </summary>
        public static void CreateSingleChatCont(RgContainer _parent, int width = 410, bool _order = false)
        {
            bool tIsContain = true;
            for (int i = 0; i < pingbiList.Count; i++)
            {
                if (Dt.inst.dScroll.ts[0].u.Equals(pingbiList[i]))
                {
                    tIsContain = false;
                    break;
                }
            }

            if (tIsContain)
            {
                RgContainer tCont = RgCreator.CreateContainer(_parent, "tCont", 0, 0, 0);
                tCont.SetPanel(false).depth = 1;
                int tOrderIndex = 0;
                if (_order == true)
                {
                    tCont.SetPanel(false).sortingOrder = 1;
                    tOrderIndex = 2;
                }

                RgSprite tBg = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "flag_3", -123, 0, 2, UIWidget.Pivot.Left);
                tBg.SetStyle(UIBasicSprite.Type.Sliced);
                tBg.SetWH(width, 40);

                // With width 410, (410-400)/2 = 5 in integer division, giving the mask x 84+5-5 =
                // 84, a clip width of 400 and a label x of -200.
                RgContainer tMask = UtilUI.CreateMask(tCont, new Vector3(84 + (width - 400) / 2 - 5, 0, 0), new Vector4(0, 0, width - 10, 40), 2, tOrderIndex);

                if (Dt.inst.dScroll.ts != null && Dt.inst.dScroll.ts.Count > 0)
                {
                    RgLabel tChatLabel = RgCreator.CreateText(tMask, "[" + Dt.inst.dScroll.ts[0].n + "]" + Dt.inst.dScroll.ts[0].c, -195 - (width - 400) / 2, 0, 3, 20, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
                }

                // The row starts at -90° around X. The first rotation tween runs, then after 2 s a
                // second tween runs, and when that ends the row goes to DestoryDelay if contList
                // still holds it.
                tCont.tf.localEulerAngles = new Vector3(-90, 0, 0);

                contList.Add(tCont);
                
                RgTweenRotation tQuickMove = tCont.SetTweenRot(90, 0, 0, 1, UITweener.Style.Once, false);
                EventDelegate.Add(tQuickMove.onFinished, delegate()
                {
                    _parent.RegisterDelay(() =>
                    {
                        RgTweenRotation tQuickBack = tCont.SetTweenRot(90, 0, 0, 1, UITweener.Style.Once, false);
                        EventDelegate.Add(tQuickBack.onFinished, delegate()
                        {
                            if (contList.Contains(tCont))
                            {
                                DestoryDelay(_parent, tCont);
                            }
                        });
                    }, 2);
                });
            }
        }

        /// <summary>
        /// Hides the row at once, then destroys it and drops it from contList 3 s later.
        /// </summary>
        public static void DestoryDelay(RgContainer _parent, RgContainer rgcontainer)
        {
            if (rgcontainer != null)
            {
                rgcontainer.active = false;
                _parent.RegisterDelay(() =>
                    {
                        if (rgcontainer != null)
                        {
                            UtilG.Destory(rgcontainer);
                            contList.Remove(rgcontainer);
                        }
                    }, 3);
            }

        }

        /// <summary>
        /// While a window is shown, "scroll" is sent plain; otherwise it carries e=1. Each tick
        /// unregisters chatCall and registers it again with updateSecond. The static field keeps
        /// only the delegate of the latest call.
        /// </summary>
        public static void PerSecondUpdateAllChat(RgContainer _parent, UMain _mRt)
        {
            chatCall = () =>
            {
                if (showChat == true)
                {
                    RgNetwork.SendHttp(_mRt, "scroll", "");                  
                }
                    //没有聊天窗户时 发送e = 1 服务器检测是否有新的聊天信息
                else
                {
                    RgNetwork.SendHttp(_mRt, "scroll", "&e=1");
                }
                _parent.UnRegisterTimedUpdate(chatCall);
                _parent.RegisterTimedUpdate(chatCall, updateSecond);
            };

            _parent.RegisterTimedUpdate(chatCall, updateSecond);

        }

        /// <summary>
        /// Opens the background and chat window, and removes the level select, PK, under-city and
        /// initial screens, in that order.
        /// </summary>
        public static void ChatClick(GameObject _obj)
        {
            UMain tMain = (UMain)RgView.GetListener(_obj).parameter;
            //都关闭所有界面
            tMain.UpdateUBg();
            tMain.RemoveWinSelectLevels();
            tMain.RemoveWinPk();
            tMain.RemoveWinUnderCity();
            tMain.UpdateWinChat();
            tMain.RemoveInitial();
        }
		#endregion

		/// <summary>
		/// Player snapshot copied from a chat entry in CreateChatItem; the popup and UnitStar read
		/// it.
		/// </summary>
		public class UserInfo
		{
			public string uid;
			public string name;
			public int lv;
			public int img;
			public string exp;
			public int leader;
			public int lstar;
			public int wake;
			public int chg;
            public int mystar;
		}

		#region //聊天类型
		/// <summary>
		/// The integer values are sent as channel c and compared with the tab listener parameters.
		/// </summary>
		public enum ChatTagEnum
		{
			Common = 1,
			Sociaty = 2,
		}
		
		/// <summary>
		/// Values match RDScroll.Ts.t. CreateChatItem handles 1 and 2, and ChatItemPet handles 3
		/// and 4.
		/// </summary>
		public enum ChatItemEnum
		{
			CommonTalk = 1,
			SociatyTalk = 2,
			Evolution = 3,
			City = 4,
			SystemNotice = 5,
			SociatyNotice = 6,
		}
		#endregion

		/// <summary>
		/// Teardown waits for the closing effect. Its callback restores the map or the initial
		/// screen, closes the base window, clears showChat so polling switches to e=1, and removes
		/// the background and this window.
		/// </summary>
		public override void CloseWin(GameObject _go)
		{
            UtilUI.SetWinNewEffect3(mWinChat, () =>
                {
                    if(mRt.uWorldMap != null)
                    {
                        mRt.uWorldMap.active = true;
                    }
                    else
                    {
                        mRt.UpdateInitial(false); 
                    }
                    base.CloseWin(_go);
                    showChat = false;
                    mRt.RemoveUBg();
                    mRt.RemoveWinChat();
                });
		}
	}
}
