/*
 * Builds and refreshes a VIP window. On Init it picks a level to view from the player's pay data,
 * then lays out the fixed frame, a top panel showing progress toward the next real VIP level, and
 * the contents for the viewed level. The viewed level is kept in mVipLv and shared by the
 * description, package and page-button sections. The arrow buttons or a horizontal swipe on the
 * content board change it and rebuild those three sections through UpadateVipContents. The package
 * section reads the purchase flag string to grey the buy button and to choose between a prompt and
 * a confirmation that sends a purchase request for the viewed level.
 */
using System;
using UnityEngine;

namespace mivitia.VeldeTor
{
	public class UWinVip: UWin
	{
		public UMain mRt;
		
		public RgContainer mWinCont;
		/// <summary>
		/// 钻石数量
		/// </summary>
		private RgLabel mGemLabel;
		/// <summary>
		/// VIP等级cont
		/// </summary>
		private RgContainer mVipCont;
		/// <summary>
		/// VIP详情cont
		/// </summary>
		private RgContainer mVipDescCont;
		/// <summary>
		/// VIP礼包
		/// </summary>
		private RgContainer mVipPackageCont;
		/// <summary>
		/// VIP切换按钮cont
		/// </summary>
		private RgContainer mVipNextPageBtn;
		/// <summary>
		/// vip等级
		/// </summary>
		private int mVipLv = 1;
		
		/// <summary>
		/// isTouch latches the direction from the first drag event of a press. isLeft and isRight
		/// hold that direction until release, when OnPress acts on it and clears all three.
		/// </summary>
		private bool isTouch = false;
		private bool isRight = false;
		private bool isLeft = false;
		
		public UWinVip ()
		{
		}
		
		/// <summary>
		/// mRt must be set before any building, because the button handlers created below call back
		/// into it. AddStatic must run before the other builders because it creates mWinCont, the
		/// parent of every later container.
		/// </summary>
		public override void Init (UMain _uMain)
		{
			base.Init (_uMain);
			
			mRt = _uMain;
			
			// A player at VIP 0 is shown the level 1 page. Level pages start at 1, and the package
			// flag lookup indexes entry mVipLv-1.
			if(Dt.inst.dPayradio.vip==0)
			{
				mVipLv = 1;
			}
			else
			{
				mVipLv = Dt.inst.dPayradio.vip;
			}
			
			AddStatic();
			UpdateVipCont();
			UpadateVipContents();
		}
		
		/// <summary>
		/// 静态添加
		/// </summary>
		private void AddStatic()
		{
			// Any earlier root is destroyed before a new one is created, so calling AddStatic
			// again does not stack a second window.
			mWinCont = UtilG.Destory(mWinCont);
			mWinCont = RgCreator.CreateContainer(this, "mWinCont", 0, 0 , 0);
			
			UtilUI.CreateCoverLayerBg(mWinCont, 1f);
			
			// On the first call mGemLabel is null, so this creates the gem icon; later calls only
			// refresh its text.
			UpdateGemLabel();
			
			//背景
			RgTexture t = RgCreator.CreateTexture(mWinCont, "internalNGUI/Textures/panel_0", "panel_0", 0, -34, 1, UIWidget.Pivot.Center);
			t.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(53, 35, 53, 125));
			t.SetWH(905, 564);
			
			t.GetCollider();
			UtilUI.WinScaleEffect(mWinCont, t);
			
			//亚丝娜人物
			RgCreator.CreateTexture(mWinCont, "internalNGUI/Textures/lihui_1", "lihui_1", 394, -193, 4, UIWidget.Pivot.Center);
			
			//内容底板
			RgSprite sBg = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "panel_bg_2", 0, -89, 2, UIWidget.Pivot.Center, 0);
			sBg.SetStyle(UIBasicSprite.Type.Sliced);
			sBg.SetWH(860, 410);
			// Drag events on the board go to OnDragBg and press/release events go to OnPress;
			// together they turn a swipe into a page change. onPress is assigned rather than
			// added, so it replaces any handler already set.
			UIEventListener sBgLis = sBg.GetEventLis(false, false, null);
			sBgLis.onDrag += OnDragBg;
			sBgLis.onPress = OnPress;
			
			//分割线
			RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "award_title_bg", 0, 251, 2, UIWidget.Pivot.Center, 0);
			//vip文字
			RgCreator.CreateTexture(mWinCont, "internalNGUI/Textures/activity_vip", "activity_vip", 0, 268, 3, UIWidget.Pivot.Center);
			
			//关闭按钮
			RgSprite sClose = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "close_btn", 400, 280, 10, UIWidget.Pivot.Center, 0);
			// Clicking the close sprite goes through this class's CloseWin override, which also
			// restores the main view.
			UIEventListener sCloseLis = sClose.GetEventLis(false, true, null);
			sCloseLis.onClick += CloseWin;
		}
		
		#region VIP信息
		
		/// <summary>
		/// 上方VIP等级信息
		/// </summary>
		public void UpdateVipCont()
		{
			// Rebuilds the top panel from the player's real VIP level and recharge total, not from
			// the viewed mVipLv, so paging through levels does not change it.
			if(mVipCont!=null)
			{
				mVipCont = UtilG.Destory(mVipCont);
			}
			mVipCont = RgCreator.CreateContainer(mWinCont, "mVipCont", 0, 0, 5);
			
			RgCreator.CreateSprite(mVipCont, "internalNGUI/Atlas/Text/Text", "vip_"+Dt.inst.dPayradio.vip, -385, 196, 3, UIWidget.Pivot.Center, 0);
			
			string rStr = string.Empty;
			int tNum = 0;
			Vector2 tPos = Vector2.zero;
			
			// A player with no recharge and dCub.l below 20 sees string 614 with the level 1
			// threshold, and the gem icon starts from base x -234. Other players see string 613
			// with the amount still needed for the next level, and the icon starts from -164.2.
			if(Dt.inst.dPayradio.gold==0 && Dt.inst.dCub.l<20)
			{
				rStr = Lang.inst().Get(2, 614, RDVIP.GetVIPInfo(1).openGold);
				tNum = RDVIP.GetVIPInfo(1).openGold.ToString().Length;
				// The icon moves 8 units right per extra digit of the shown amount. For example, a
				// remaining 150 has 3 digits, which gives x = -164.2 + 2*8 = -148.2 in the other
				// branch.
				tPos = new Vector2(-234+((tNum-1)*8), 196);
			}
			else
			{
				// At or above vipmax, rStr stays empty and only the max threshold's digit count
				// places the icon. The text and next-level badge below are skipped for this case.
				if(Dt.inst.dPayradio.vip>=Dt.inst.dPayradio.vipmax)
				{
					tNum = RDVIP.GetVIPInfo(Dt.inst.dPayradio.vipmax).openGold.ToString().Length;
				}
				else
				{
					rStr = Lang.inst().Get(2, 613, RDVIP.GetVIPInfo(Dt.inst.dPayradio.vip+1).openGold-Dt.inst.dPayradio.gold);
					tNum = (RDVIP.GetVIPInfo(Dt.inst.dPayradio.vip+1).openGold-Dt.inst.dPayradio.gold).ToString().Length;
				}
				tPos = new Vector2(-164.2f+((tNum-1)*8), 196);
			}
			//再充
			RgSprite sGem = RgCreator.CreateSprite(mVipCont, "internalNGUI/Atlas/Base/Base", "gem_icon", tPos.x, tPos.y, 5, UIWidget.Pivot.Center, 0);
			sGem.SetScale(0.5f);
			
			//充值xx即可达到vipXX
			if(Dt.inst.dPayradio.vip<Dt.inst.dPayradio.vipmax)
			{
				RgLabel rl = RgCreator.CreateText(mVipCont, rStr, -150f, 196f, 20, 22, UIWidget.Pivot.Center);
				rl.SetColor(0xFFFFFFFF);
				
				RgCreator.CreateSprite(mVipCont, "internalNGUI/Atlas/Text/Text", "vip_"+(Dt.inst.dPayradio.vip+1), 93, 196, 3, UIWidget.Pivot.Center, 0);
			}
			
			RgContainer tContBar = RgCreator.CreateContainer(mVipCont, "tContBar", 0, 0, 5);
			
			//修饰条底条
			RgSprite bBg = RgCreator.CreateSprite(tContBar, "internalNGUI/Atlas/Base/Base", "panel_box_3", -150, 148, 0, UIWidget.Pivot.Center, 0);
			bBg.SetStyle(UIBasicSprite.Type.Sliced);
			bBg.SetWH(516, 50);
			
			//左侧
			RgCreator.CreateSprite(tContBar, "internalNGUI/Atlas/Base/Base", "flag_130", -404, 148, 3, UIWidget.Pivot.Center, 0);
			//右侧
			RgSprite sTCRight = RgCreator.CreateSprite(tContBar, "internalNGUI/Atlas/Base/Base", "flag_130", 108, 148, 3, UIWidget.Pivot.Center, 0);
			// A 180-degree turn about Y mirrors the right flag against the left one.
			sTCRight.tf.localEulerAngles = new Vector3(0, 180, 0);
			
			//状态条底
			RgSprite sSt = RgCreator.CreateSprite(tContBar, "internalNGUI/Atlas/Base/Base", "flag_94", -388, 148, 3, UIWidget.Pivot.Left, 0);
			sSt.SetStyle(UIBasicSprite.Type.Sliced);
			sSt.SetWH(480, 25);
			
			//状态条
			RgSprite sSState = RgCreator.CreateSprite(tContBar, "internalNGUI/Atlas/Base/Base", "flag_92", -388, 148, 7, UIWidget.Pivot.Left, 0);
			sSState.SetStyle(UIBasicSprite.Type.Sliced);
			sSState.SetWH(480, 25);
			
			//状态文字
			RgLabel rS = RgCreator.CreateText(mVipCont, "NGUI/Font/num", "0/0", -150, 148, 20, 20, UIWidget.Pivot.Center, 0);
			rS.SetColor(0xFFFFFFFF);
			rS.SetOutline(0x000000FF, 1f, 1f);
			
			//状态条蒙版
			RgSprite sSstmask = RgCreator.CreateSprite(tContBar, "internalNGUI/Atlas/Base/Base", "flag_129", -391, 148, 4, UIWidget.Pivot.Left, 0);
			sSstmask.SetStyle(UIBasicSprite.Type.Sliced);
			
			float tPoint = 0f;
			RDVIP.VIPInfo tVi;
			if(Dt.inst.dPayradio.vip>=Dt.inst.dPayradio.vipmax)
			{
				tPoint = 1f;
				tVi = RDVIP.GetVIPInfo(Dt.inst.dPayradio.vip);
				rS.Text = tVi.openGold+"/"+tVi.openGold;
			}
			else
			{
				rS.Text = Dt.inst.dPayradio.gold+"/"+RDVIP.GetVIPInfo(Dt.inst.dPayradio.vip+1).openGold;
				// The ratio is recharge over the next level's threshold. For example, gold 300
				// toward a threshold of 1000 gives 0.3, so the mask width below is 0.3*485 =
				// 145.5. At max level the ratio is 1, which gives the full 485, and the label
				// shows threshold/threshold.
				tPoint = (UtilG.Float(Dt.inst.dPayradio.gold)/UtilG.Float(RDVIP.GetVIPInfo(Dt.inst.dPayradio.vip+1).openGold));
			}
			
			float tWidth = tPoint*485f;
			sSstmask.SetWH(tWidth, 27);
				
			
			//前往首充
			RgSprite sGoFirstPay = RgCreator.CreateSprite(mVipCont, "internalNGUI/Atlas/Base/Base", "home_btn_firstpay", 195, 163, 7, UIWidget.Pivot.Center, 0);
			UIEventListener lGoFirstPay = sGoFirstPay.GetEventLis(false, true, null);
			// base.CloseWin is used instead of the override, so the main view is not restored
			// before the activity window is opened. The activity kind is set before
			// UpdateWinActivity so that call sees the first-charge kind.
			lGoFirstPay.onClick += delegate(GameObject _go) {
				base.CloseWin(_go);
				
				mRt.RemoveWinVip();
				
				UWinActivity.ActKind = UWinActivity.Kind.AwardFirstCharge;
		    	mRt.UpdateWinActivity();
			};
			
			RgSprite sRecharge = RgCreator.CreateSprite(mVipCont, "internalNGUI/Atlas/Base/Base", "bg_3", 340, 160, 7, UIWidget.Pivot.Center, 0);
			RgCreator.CreateSprite(mVipCont, "internalNGUI/Atlas/Text/Text", "chongzhi_2", 340, 160, 8, UIWidget.Pivot.Center, 0);
			UIEventListener lRecharge = sRecharge.GetEventLis(false, true, null);
			lRecharge.onClick += delegate(GameObject _go) {
				// Closes this window through the base class, opens the first-pay window, then
				// removes the VIP window from the main UI.
				base.CloseWin(_go);
				
				mRt.UpdateWinFirstPay();
				mRt.RemoveWinVip();
			};
		}
		
		/// <summary>
		/// 钻石数量
		/// </summary>
		public void UpdateGemLabel()
		{
			// The icon helper builds the label with its own value on creation, so text is only
			// written here on later refreshes, from dCub.g.
			if(mGemLabel==null)
			{
				mGemLabel = UtilIcon.GetResourceIcon(mWinCont, -383, 280, 1, Cf.ItemKindEnum.Gem, Vector3.zero, false);
			}
			else
			{
				mGemLabel.Text = Dt.inst.dCub.g.ToString();
			}
		}
		#endregion
		/// <summary>
		/// 根据vip加载内容
		/// </summary>
		public void UpadateVipContents()
		{
			// All three sections read mVipLv, so they are rebuilt together every time the viewed
			// level changes.
			UpdateVipDesc();
			UpdateVipPackage();
			UpdateNextPageBtn();
		}
		
		/// <summary>
		/// vip说明
		/// </summary>
		private void UpdateVipDesc()
		{
			// Same destroy-then-create pattern as the other sections, so a page change replaces
			// the old description instead of layering over it.
			if(mVipDescCont!=null)
			{
				mVipDescCont = UtilG.Destory(mVipDescCont);
			}
			mVipDescCont = RgCreator.CreateContainer(mWinCont, "mVipDescCont", 0, 0, 4);
			
			RgSprite sBg = RgCreator.CreateSprite(mVipDescCont, "internalNGUI/Atlas/Base/Base", "bg_93", -50, 0, 0, UIWidget.Pivot.Center, 0);
			sBg.SetStyle(UIBasicSprite.Type.Sliced);
			sBg.SetWH(744, 220);
			
			//左侧星星
			RgCreator.CreateSprite(mVipDescCont, "internalNGUI/Atlas/Base/Base", "star_1", -340, 74, 0, UIWidget.Pivot.Center, 0);
			//右侧星星
			RgCreator.CreateSprite(mVipDescCont, "internalNGUI/Atlas/Base/Base", "star_1", 240, 74, 0, UIWidget.Pivot.Center, 0);
			
			RgLabel rl = RgCreator.CreateText(mVipDescCont, Lang.inst().Get(2, 630, RDVIP.GetVIPInfo(mVipLv).openGold), -50, 73, 20, 24, UIWidget.Pivot.Center, 0);
			//描边
			rl.SetOutline(0x320503FF, 1.5f, 1.5f);
			//颜色
			rl.SetGradient(0xFFFF00FF, 0xEB8A00FF);
			
			
			// Each nonzero stat takes the next slot in a two-column grid: x = -325 + (idx%2)*315
			// and y = 40 - (idx/2)*25. For example, the fourth shown stat (idx 3) lands at x -10,
			// y 15. Zero stats are skipped, so the grid has no gaps.
			int tIdx = 0;
			
			RDVIP.VIPInfo vi = RDVIP.GetVIPInfo(mVipLv);
			//内容起点
			int tStartPoint = -325;
			int tStartPos = 40;
			
			//两行图间距
			int tXSpc = 315;
			int tYSpc = 25;
			
			//体力回复速度
			if(vi.powerNum!=0)
			{
				RgLabel rl1 = RgCreator.CreateText(mVipDescCont, Lang.inst().Get(2, 631, vi.powerNum), tStartPoint+(tIdx%2)*tXSpc, tStartPos-((tIdx/2)*tYSpc), 20, 18, UIWidget.Pivot.Left);
				tIdx++;
			}
			
			//完成一个个纸币招财猫增加产量
			if(vi.zhaocaimaoNum!=0)
			{
				RgLabel rl1 = RgCreator.CreateText(mVipDescCont, Lang.inst().Get(2, 632, vi.zhaocaimaoNum), tStartPoint+(tIdx%2)*tXSpc, tStartPos-((tIdx/2)*tYSpc), 20, 18, UIWidget.Pivot.Left);
				tIdx++;
			}
			
			//砖块购买次数
			if(vi.blockNum!=0)
			{
				RgLabel rl1 = RgCreator.CreateText(mVipDescCont, Lang.inst().Get(2, 633, vi.blockNum), tStartPoint+(tIdx%2)*tXSpc, tStartPos-((tIdx/2)*tYSpc), 20, 18, UIWidget.Pivot.Left);
				tIdx++;
			}
			
			//额外活动城市
			if(vi.activityCityNum!=0)
			{
				RgLabel rl1 = RgCreator.CreateText(mVipDescCont, Lang.inst().Get(2, 635, vi.activityCityNum), tStartPoint+(tIdx%2)*tXSpc, tStartPos-((tIdx/2)*tYSpc), 20, 18, UIWidget.Pivot.Left);
				tIdx++;
			}
			
			//招财猫额外生产总次数
			if(vi.pubNum!=0)
			{
				RgLabel rl1 = RgCreator.CreateText(mVipDescCont, Lang.inst().Get(2, 636, vi.pubNum), tStartPoint+(tIdx%2)*tXSpc, tStartPos-((tIdx/2)*tYSpc), 20, 18, UIWidget.Pivot.Left);
				tIdx++;
			}
			
			//钻石回复速度
			if(vi.gemAddSpeed!=0)
			{
				// The speed value is multiplied by 100 before it is passed to the string; the gold
				// speed below is treated the same way.
				RgLabel rl1 = RgCreator.CreateText(mVipDescCont, Lang.inst().Get(2, 637, vi.gemAddSpeed*100f), tStartPoint+(tIdx%2)*tXSpc, tStartPos-((tIdx/2)*tYSpc), 20, 18, UIWidget.Pivot.Left);
				tIdx++;
			}
			
			//钻石上限
			if(vi.gemMax!=0)
			{
				RgLabel rl1 = RgCreator.CreateText(mVipDescCont, Lang.inst().Get(2, 638, vi.gemMax), tStartPoint+(tIdx%2)*tXSpc, tStartPos-((tIdx/2)*tYSpc), 20, 18, UIWidget.Pivot.Left);
				tIdx++;
			}
			
			//金币回复速度
			if(vi.goldAddSpeed!=0f)
			{
				RgLabel rl1 = RgCreator.CreateText(mVipDescCont, Lang.inst().Get(2, 639, vi.goldAddSpeed*100), tStartPoint+(tIdx%2)*tXSpc, tStartPos-((tIdx/2)*tYSpc), 20, 18, UIWidget.Pivot.Left);
				tIdx++;
			}
			
			//金币上限
			if(vi.goldMax!=0)
			{
				RgLabel rl1 = RgCreator.CreateText(mVipDescCont, Lang.inst().Get(2, 640, vi.goldMax), tStartPoint+(tIdx%2)*tXSpc, tStartPos-((tIdx/2)*tYSpc), 20, 18, UIWidget.Pivot.Left);
				tIdx++;
			}
			
			//预审可免费更新
			if(vi.yushentanUpdateNum!=0)
			{
				RgLabel rl1 = RgCreator.CreateText(mVipDescCont, Lang.inst().Get(2, 641, vi.yushentanUpdateNum), tStartPoint+(tIdx%2)*tXSpc, tStartPos-((tIdx/2)*tYSpc), 20, 18, UIWidget.Pivot.Left);
				tIdx++;
			}
			
			//预售宝箱更新
			if(vi.yushoubaoxiangBuyNum!=0)
			{
				RgLabel rl1 = RgCreator.CreateText(mVipDescCont, Lang.inst().Get(2, 642, vi.yushoubaoxiangBuyNum), tStartPoint+(tIdx%2)*tXSpc, tStartPos-((tIdx/2)*tYSpc), 20, 18, UIWidget.Pivot.Left);
				tIdx++;
			}
			
			//充满饮用水包购买次数
			if(vi.waterBuyNum!=0)
			{
				RgLabel rl1 = RgCreator.CreateText(mVipDescCont, Lang.inst().Get(2, 649, vi.waterBuyNum), tStartPoint+(tIdx%2)*tXSpc, tStartPos-((tIdx/2)*tYSpc), 20, 18, UIWidget.Pivot.Left);
				tIdx++;
			}
		}
		
		/// <summary>
		/// vip礼包设置
		/// </summary>
		private void UpdateVipPackage()
		{
			if(mVipPackageCont!=null)
			{
				mVipPackageCont = UtilG.Destory(mVipPackageCont);
			}
			mVipPackageCont = RgCreator.CreateContainer(mWinCont, "mVipPackageCont", 0, 0, 4);
			
			RgSprite sPBg = RgCreator.CreateSprite(mVipPackageCont, "internalNGUI/Atlas/Base/Base", "panel_bg_7", -51, -198, 0, UIWidget.Pivot.Center, 0);
			sPBg.SetStyle(UIBasicSprite.Type.Sliced);
			sPBg.SetWH(730, 176);
			
			RgSprite sShelf = RgCreator.CreateSprite(mVipPackageCont, "internalNGUI/Atlas/Base/Base", "panel_bar_2", -51, -168, 2, UIWidget.Pivot.Center, 0);
			sShelf.SetStyle(UIBasicSprite.Type.Sliced);
			sShelf.SetWH(3, 714);
			// The 3-by-714 sliced sprite is turned 90 degrees about Z so that it lies as a
			// horizontal shelf line.
			sShelf.tf.localEulerAngles = new Vector3(0, 0, 90);
			
			RgCreator.CreateSprite(mVipPackageCont, "internalNGUI/Atlas/Base/Base", "flag_30", -315, -147, 2, UIWidget.Pivot.Center, 0);
			RgCreator.CreateSprite(mVipPackageCont, "internalNGUI/Atlas/Base/Base", "flag_30", 215, -147, 2, UIWidget.Pivot.Center, 0);
			
			RgSprite sV = RgCreator.CreateSprite(mVipPackageCont, "internalNGUI/Atlas/Text/Text", "vip_"+mVipLv, -106, -147, 3, UIWidget.Pivot.Center, 0);
			// The title is placed to the right of the level badge, at the badge's X plus half its
			// width plus 50.
			RgLabel rTV = RgCreator.CreateText(mVipPackageCont, Lang.inst().Get(2, 643), sV.X+sV.Width/2f+50f, -147, 20, 25, UIWidget.Pivot.Center, 0);
			rTV.SetColor(0xFFFFFFFF);
			
			RDVIP.VIPBox vb = RDVIP.GetVIPBox(mVipLv);
			
			int tIdx = 0;
			
			int tMaxView = 2;
			bool tIsCenter = false;
			int tDepth = 0;
			// The reward icons are parented to this mask, which clips the row. Each icon forwards
			// its drag to iMask's parent, so the row scrolls horizontally.
			RgContainer iMask = UtilUI.CreateMask(mVipPackageCont, new Vector3(-215, -220f, 0f), new Vector4(0, 0f, 364, 100f), 2, tDepth, tIsCenter);
			
			// The box content is a list of "id,count" entries separated by semicolons. An entry
			// with fewer than two comma fields, such as the empty piece after a trailing ';', is
			// skipped and does not take a slot.
			string[] tSet = vb.content.Split(';');
			if(tSet.Length>=1)
			{
				for(int i=0; i<tSet.Length; i++)
				{
					string[] tTmp = tSet[i].Split(',');
					if(tTmp.Length>1)
					{
						int tFKID = UtilG.ConvertToInt32(tTmp[0]);
						int tNum = UtilG.ConvertToInt32(tTmp[1]);
						
						// Icons start at x -135 and are spaced 88 apart; for example, the third
						// icon (idx 2) sits at 41.
						RgContainer tIcon = ItemIcon(iMask, tFKID, tNum, -135+88*tIdx, 0, 5);
						//移动
						tIcon.SetDragScroll(iMask.parent.tf, UIScrollView.Movement.Horizontal, 100, UIScrollView.DragEffect.MomentumAndSpring);
						tIdx++;
					}
				}
			}
			

			
			//底板
			RgSprite sDBg = RgCreator.CreateSprite(mVipPackageCont, "internalNGUI/Atlas/Base/Base", "panel_box_3", 54, -198, 2, UIWidget.Pivot.Center, 0);
			sDBg.SetStyle(UIBasicSprite.Type.Sliced);
			sDBg.SetWH(158, 40);
			
			//vip原价
			RgLabel r1 = RgCreator.CreateText(mVipPackageCont, Lang.inst().Get(2, 644), 9, -198, 20, 20, UIWidget.Pivot.Center, 0);
			r1.SetColor(0xFFFFFFFF);
			
			RgSprite s1Gem = RgCreator.CreateSprite(mVipPackageCont, "internalNGUI/Atlas/Base/Base", "gem_icon", 48, -198, 3, UIWidget.Pivot.Center, 0);
			s1Gem.SetScale(0.5f);
			
			RgLabel r1Num = RgCreator.CreateText(mVipPackageCont, "NGUI/Font/num", vb.originalPrice.ToString(), 120, -198, 20, 20, UIWidget.Pivot.Right, 0);
			r1Num.SetColor(0xFFFFFFFF);
			
			//左红线高亮
			RgSprite sHLLine = RgCreator.CreateSprite(mVipPackageCont, "internalNGUI/Atlas/Base/Base", "flag_125", 54, -198, 25, UIWidget.Pivot.Center, 0);
			sHLLine.SetStyle(UIBasicSprite.Type.Sliced);
			sHLLine.SetWH(3, 150);
			sHLLine.tf.localEulerAngles = new Vector3(0, 0, 90);
			sHLLine.SetColor(0xFF0000FF);
			
			//底板
			RgSprite sGDBg = RgCreator.CreateSprite(mVipPackageCont, "internalNGUI/Atlas/Base/Base", "panel_box_3", 54, -242, 2, UIWidget.Pivot.Center, 0);
			sGDBg.SetStyle(UIBasicSprite.Type.Sliced);
			sGDBg.SetWH(158, 40);
			
			//礼包金额
			RgLabel r2 = RgCreator.CreateText(mVipPackageCont, Lang.inst().Get(2, 645), 9, -242, 20, 20, UIWidget.Pivot.Center, 0);
			r2.SetColor(0xFFFF00FF);
			
			RgSprite s2Gem = RgCreator.CreateSprite(mVipPackageCont, "internalNGUI/Atlas/Base/Base", "gem_icon", 48, -242, 3, UIWidget.Pivot.Center, 0);
			s2Gem.SetScale(0.5f);
			
			RgLabel r2Num = RgCreator.CreateText(mVipPackageCont, "NGUI/Font/num", vb.price.ToString(), 120, -242, 20, 20, UIWidget.Pivot.Right, 0);
			r2Num.SetColor(0xFFFF00FF);
			
			//购买按钮
			RgSprite sBuy = RgCreator.CreateSprite(mVipPackageCont, "internalNGUI/Atlas/Base/Base", "bg_3", 220, -233, 7, UIWidget.Pivot.Center, 0);
			RgCreator.CreateSprite(mVipPackageCont, "internalNGUI/Atlas/Text/Text", "goumai", 220, -233, 8, UIWidget.Pivot.Center, 0);
			
			string rStr = string.Empty;
			
			//灰色蒙版
			UtilG.Log("Dt.inst.dPayradio.vflag================="+Dt.inst.dPayradio.vflag);
			// vflag holds one comma-separated entry per level starting at level 1. The viewed
			// level therefore reads index mVipLv-1; for example, level 3 reads the third entry.
			string[] tStrArr = Dt.inst.dPayradio.vflag.Split(',');					//已购vip列表
			UtilG.Log("tStrArr.length================="+tStrArr.Length);
			UtilG.Log("mVipLv=================="+mVipLv);
			int tFlag = UtilG.Int(tStrArr[(mVipLv-1)]);						//当前vip状态
			
			// Only flag 1 leaves the buy button bright. Any other value covers it with a
			// translucent black copy at depth 9.
			if(tFlag!=1)
			{
				RgSprite sBuyFlag = RgCreator.CreateSprite(mVipPackageCont, "internalNGUI/Atlas/Base/Base", "bg_3", 220, -233, 9, UIWidget.Pivot.Center, 0);
				sBuyFlag.SetColor(0x00000060);
			}
			
			UIEventListener lBuy = sBuy.GetEventLis(false, true, null);
			lBuy.onClick += delegate(GameObject _go) {
				// Flag 0 shows the level with string 646, and flag 2 shows string 647. Any other
				// value asks for confirmation and then sends the o13 action for the level. The
				// handler reads the field mVipLv when it is clicked, which matches the page
				// because this button is rebuilt on every level change.
				if(tFlag==0)
				{
					UWinTool.ShowTextPrompt(UI.instance.uMain, "VIP"+mVipLv+Lang.inst().Get(2, 646), 30);
				}
				else if(tFlag==2)
				{
					UWinTool.ShowTextPrompt(UI.instance.uMain, Lang.inst().Get(2, 647), 30);
				}
				else
				{
					UWinTool.ShowSubmitAlert(UI.instance.uMain, Lang.inst().Get(2, 648, "VIP"+mVipLv+Lang.inst().Get(2, 643)), 300, delegate() {
						
						RgNetwork.SendHttp(UI.instance.uMain, "action", "&key=o13&a="+mVipLv, mVipLv);
					});
				}
			};
			
			// The status text mirrors the click prompts. For other flags rStr stays empty, so the
			// label is blank.
			if(tFlag==0)
			{
				rStr = "vip"+mVipLv + Lang.inst().Get(2, 646);
			}
			else if(tFlag==2)
			{
				rStr = Lang.inst().Get(2, 647);
			}
			
			RgLabel tState = RgCreator.CreateText(mVipPackageCont, rStr, 219, -186, 20, 20, UIWidget.Pivot.Center, 0);
			tState.SetColor(0xF39800FF);
		}
		
		/// <summary>
		/// 上一个vip和下一个vip按钮
		/// </summary>
		private void UpdateNextPageBtn()
		{
			// Rebuilt on each page change so that arrow visibility follows the new mVipLv.
			if(mVipNextPageBtn!=null)
			{
				mVipNextPageBtn = UtilG.Destory(mVipNextPageBtn);
			}
			mVipNextPageBtn = RgCreator.CreateContainer(mWinCont, "mVipNextPageBtn", 0, 0, 8);
			
			//左 箭头
			RgSprite sl1 = RgCreator.CreateSprite(mVipNextPageBtn, "internalNGUI/Atlas/Base/Base", "flag_1", -409, -54, 2, UIWidget.Pivot.Center, 0);
			// sl1 is only the arrow image. The 100-by-100 sprite over it, with alpha 1 out of 255,
			// is nearly invisible and is the actual click area.
			RgSprite sl2 = RgCreator.CreateSprite(mVipNextPageBtn, "internalNGUI/Atlas/Base/Base", "bg_white", -409, -54, 3, UIWidget.Pivot.Center, 0);
			sl2.SetStyle(UIBasicSprite.Type.Sliced);
			sl2.SetWH(100, 100);
			sl2.SetColor(0x00000001);
			UIEventListener lsl2 = sl2.GetEventLis(false, false, null);
			lsl2.onClick += delegate(GameObject _go) {
				mVipLv--;
				UpadateVipContents();	
			};
			
			//右 箭头
			RgSprite sr1 = RgCreator.CreateSprite(mVipNextPageBtn, "internalNGUI/Atlas/Base/Base", "flag_1", 309, -54, 2, UIWidget.Pivot.Center, 0);
			// The right arrow is the same sprite turned 180 degrees.
			sr1.tf.eulerAngles = new Vector3(0, 0, 180);
			RgSprite sr2 = RgCreator.CreateSprite(mVipNextPageBtn, "internalNGUI/Atlas/Base/Base", "bg_white", 309, -54, 3, UIWidget.Pivot.Center, 0);
			sr2.SetStyle(UIBasicSprite.Type.Sliced);
			sr2.SetWH(100, 100);
			sr2.SetColor(0x00000001);
			UIEventListener lsr2 = sr2.GetEventLis(false, false, null);
			lsr2.onClick += delegate(GameObject _go) {
				mVipLv++;
				UpadateVipContents();	
			};
			
			// The left arrow is hidden on level 1 and the right arrow on vipmax, so the click
			// handlers cannot step past either end.
			if(mVipLv==1)
			{
				sl1.active = false;
				sl2.active = false;
			}
			else if(mVipLv==Dt.inst.dPayradio.vipmax)
			{
				sr1.active = false;
				sr2.active = false;
			}
			else
			{
				sl1.active = true;
				sr1.active = true;
			}
		}
		
		/// <summary>
		/// Only the first drag event after a press decides the direction. A rightward delta above
		/// 0.5 sets isLeft, which means the previous level, and a leftward delta below -0.5 sets
		/// isRight. A first delta within ±0.5 still latches isTouch, so that press changes no page.
		/// </summary>
		private void OnDragBg(GameObject _go, Vector2 _delta)
		{
			if(!isTouch)
			{
				if(_delta.x>0.5)
				{
					isLeft = true;
				}
				else if(_delta.x<-0.5)
				{
					isRight = true;
				}
				
				isTouch = true;
			}
		}
		
		/// <summary>
		/// Acts only on release. Because OnDragBg sets at most one direction flag, a swipe changes
		/// the page by at most one level. It steps down only when not on level 1 and up only when
		/// not on vipmax. The flags are cleared afterwards so the next press starts fresh.
		/// </summary>
		private void OnPress(GameObject _go, bool _isPressed)
		{
			UtilG.Log("_isPressed==================="+_isPressed);
			
			if(_isPressed)
			{
				return;
			}
			
			if(mVipLv!=1)
			{
				if(isLeft)
				{
					mVipLv--;
					UpadateVipContents();
				}
			}
			
			if(mVipLv!=Dt.inst.dPayradio.vipmax)
			{
				if(isRight)
				{
					mVipLv++;
					UpadateVipContents();
				}
			}
			
			isTouch = false;
			isLeft = false;
			isRight = false;
		}
		
		/// <summary>
		/// Picks the icon by id range. Ids 1000-9999 use a fixed resource sprite with the count
		/// centred below. Ids 10000-89999 use an award sprite named by the id, with an "x" count.
		/// Ids 90000-99999 build a rune with no count label. Ids 100000-999999 use a unit icon with
		/// an "x" count. Any other id gets only the frame.
		/// </summary>
		private RgContainer ItemIcon(RgContainer _parent, int _id, int _num, float _x, float _y, int _depth)
		{
			RgContainer rCont = RgCreator.CreateContainer(_parent, "tItemIconCont", _x, _y, 0);
			
			RgSprite sFBg = RgCreator.CreateSprite (rCont, "internalNGUI/Atlas/Base/Base", "head_frame", 0, 0, 1, UIWidget.Pivot.Center, 0);
			
			RgSprite s = null;
			RgLabel rl = null;
			
			if(_id>=1000 && _id<=9999)
			{
				string tIconName = string.Empty;
				switch(_id)
			    {
			    case 1001:
					   tIconName = "physical_icon";
					   break;
			    case 1002:
					   tIconName = "gold_icon";
					   break;
			    case 1003:
					   tIconName = "gem_icon";
					   break;
			    case 1004:
					   tIconName = "pvp_icon";
					   break;
			    case 1005:
					   tIconName = "flag_21";
					   break;
			    }
				s = RgCreator.CreateSprite (rCont, "internalNGUI/Atlas/Base/Base", tIconName, 0, 0, 2, UIWidget.Pivot.Center, 0);
				s.SetScale(0.8f);
				
				rl = RgCreator.CreateText (rCont, "NGUI/Font/num", _num+string.Empty, 0, -25, 9, 18, UIWidget.Pivot.Center);
			}
			else if(_id>=10000 && _id<=89999)
			{
				s = RgCreator.CreateSprite (rCont, "internalNGUI/Atlas/IconItem/IconItem", "icon_award_"+_id, 0, 0, 2, UIWidget.Pivot.Center, 0);
				s.SetScale(0.92f);
				
				rl = RgCreator.CreateText (rCont, "NGUI/Font/num", "x"+_num, 30, -26, 9, 18, UIWidget.Pivot.Right, 0);
			}
			else if(_id>=90000 && _id<=99999)
			{
				RDRune tRDR = new RDRune();
			    // The last two digits give the rune index and the two before them the set, while
			    // the count is used as quality. For example, id 90512 gives index 12 and set
			    // 905%100 = 5.
			    tRDR.runeIdx = (RDRune.RuneIdx)(_id%100);
			    tRDR.runeSet =(RDRune.RuneSet)(_id/100%100);
			    tRDR.quality = (RDRune.RuneQuality)_num;
				
				
				UtilIcon.GetRuneItem2(rCont, tRDR, 0, 0, 2, null, null, true, 0, null);
			}
			else if(_id>=100000 && _id<=999999)
			{
				RDUnit tRu = RDUnit.GetBaseByKindId(_id);
				
				UtilIcon.GetUnitIcon(tRu, rCont, 0, 0, 2, 1f, 0, null, false, true, false);
				
				rl = RgCreator.CreateText (rCont, "NGUI/Font/num", "x"+_num, 30, -26, 9, 18, UIWidget.Pivot.Right, 0);
			}
			return rCont;
		}
		
		/// <summary>
		/// Besides the base close, this removes the window from the main UI, restores the main
		/// view, removes the background and moves the camera out. The purchase and recharge buttons
		/// skip these restoring steps by calling base.CloseWin directly.
		/// </summary>
		public override void CloseWin (GameObject _go)
		{
			base.CloseWin (_go);
			
			mRt.RemoveWinVip ();
			
			mRt.UpdateInitial(false);
			mRt.RemoveUBg();
			
			Cam.instance.MoveOutCameraScene(true);
		}
	}
}
