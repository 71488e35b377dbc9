/*
 * Builds popup windows from the shared Dt.inst data: a stage-reward list, a ranking table, a
 * match-reward list, a rules text and a result window with stars and reward icons. Each Add method
 * creates a container under the given parent with a cover layer, a sliced background and a close
 * button, then fills rows from the matching Dt.inst list. Reward rows and icons send clicks to
 * GetJDAward or GetTGAward, which post an "action" HTTP request through mRt. The static fields
 * carry state between calls. AddJieDuanJiangLi must run before UpdateGetJDAward, because the list
 * is built under mParCont, and AddTGJL keeps a single result window in mWinCont. SetOneMes draws
 * one reward slot for the list builders.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using UnityEngine;

namespace mivitia.VeldeTor
{
	public class UShiLianTaTool
	{
		#region ============ context data =============
		/// <summary>
		/// Tooltip shown while a reward icon in the result window is held down; ShowAward creates
		/// it on press and destroys it on release.
		/// </summary>
		public static RgContainer mInfoCont = null;
		/// <summary>
		/// Window container from AddJieDuanJiangLi; UpdateGetJDAward builds its list under it, so
		/// it has to be set before that method runs.
		/// </summary>
		public static RgContainer mParCont = null;
		/// <summary>
		/// Reward list built by UpdateGetJDAward; each call destroys the old one and creates a new
		/// one, so a refresh never stacks a second list.
		/// </summary>
		public static RgContainer mItemCont = null;
		/// <summary>
		/// UMain passed to every RgNetwork.SendHttp call here. It is filled from UI.instance.uMain
		/// when the class is first used, and AddTGJL overwrites it with the UMain it is given.
		/// </summary>
		public static UMain mRt = UI.instance.uMain;
		/// <summary>
		/// The single result window from AddTGJL; each call destroys the previous one before
		/// building, and the receive animation destroys it when it finishes.
		/// </summary>
		public static RgContainer mWinCont = null;

		#endregion
		#region ============ public =============
		/// <summary>
		/// Opens the stage-reward window: a 462x506 background, a title between two flags, two
		/// divider bars and the current progress at the bottom. It then fills the list through
		/// UpdateGetJDAward, after storing the window in mParCont, which that method builds under.
		/// </summary>
		public static void AddJieDuanJiangLi (RgContainer _cont)
		{
			RgContainer tCont = RgCreator.CreateContainer (_cont, "mWinCont",0, 0, 0, 0);
			UtilUI.CreateCoverLayer(tCont,101);
			mParCont = tCont;
			RgSprite tBg = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_bg_7", 0, 0, 1, UIWidget.Pivot.Center, 0);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(462, 506);
			tBg.GetCollider();
			UtilUI.WinScaleEffect(tCont,tBg);

			RgSprite tCloseBtn = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "close_btn", 172, 235, 5, UIWidget.Pivot.Center, 0);
			// The close handler destroys _cont, the container the caller passed in, which holds
			// this window.
			tCloseBtn.GetEventLis().onClick += delegate(GameObject _go)
			{
				_cont = UtilG.Destory(_cont);
			};
			RgSprite tflag_Lt = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "flag_30", -70, 207, 2, UIWidget.Pivot.Center, 0);
			RgLabel tshenqingjiangli = RgCreator.CreateText(tCont,Lang.inst().Get(2, 61),0,207,10,24,UIWidget.Pivot.Center,0,0xFAECBBFF);
			RgSprite tflag_Rt = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "flag_30", 70, 207, 2, UIWidget.Pivot.Center, 0);

			RgSprite tbg_Up = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_bg_bar_1", 0, 185, 2, UIWidget.Pivot.Center, 0);
			tbg_Up.SetStyle(UIBasicSprite.Type.Sliced);
			tbg_Up.SetWH(400,6);
			RgSprite tbg_Dw = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_bg_bar_1", 0, -200, 2, UIWidget.Pivot.Center, 0);
			tbg_Dw.SetStyle(UIBasicSprite.Type.Sliced);
			tbg_Dw.SetWH(400,6);


			string tTitle = string.Empty;
			// Integer division runs before the modulo. For c = 10305: 10305/100 = 103, 103%10 = 3,
			// 10305%10 = 5, giving "3-5".
			tTitle = Dt.inst.dTower.c / 100%10 +"-"+Dt.inst.dTower.c%10;

			// Right-pivoted at x 203 so the text ends near the panel's right side; its colour is
			// then replaced by uint.MaxValue, all channels full.
			RgLabel tdangqianjindu = RgCreator.CreateText(tCont,Lang.inst().Get(2, 62)+tTitle,203,-220,10,22,UIWidget.Pivot.Right,0,0xFAECBBFF);
			tdangqianjindu.SetColor(uint.MaxValue);

			UpdateGetJDAward ();
		}

		/// <summary>
		/// Click handler for a stage-reward row. The listener parameter holds the award id set in
		/// UpdateGetJDAward, and that id is sent as a in an "action" request with key q2. The cast
		/// throws if the parameter is not a boxed int.
		/// </summary>
		public static void GetJDAward(GameObject _go){
			int tNum = (int)RgView.GetListener (_go).parameter;
			UtilG.Log ("lingqul  di ================" + tNum + "jiang li ");
			RgNetwork.SendHttp(mRt,"action","&key=q2&a="+tNum,5);
		}
		/// <summary>
		/// Rebuilds one row per entry of Dt.inst.dStageAward.ts under mParCont, inside a 426x360
		/// scrolling mask placed 7 below centre. It can be called again after the data changes; an
		/// empty ts leaves only the mask.
		/// </summary>
		public static void UpdateGetJDAward ( )
		{
			mItemCont = UtilG.Destory (mItemCont);
			mItemCont = RgCreator.CreateContainer(mParCont, "mItemCont", 0, 0, 0, 0);
			RgContainer tMask = UtilUI.CreateMask(mItemCont, new Vector3(0,-7,0),new Vector4(0,0, 426,360),10, 0, false,default(Vector2));
			UtilG.Log ("进入刷新阶段降；里================================");
			for (int i = 0; i < Dt.inst.dStageAward.ts.Count; i++) {
				// Rows are 96 high and stacked downward from y 126: row 0 at 126, row 1 at 30, row
				// 2 at -66.
				RgContainer tCont = RgCreator.CreateContainer(tMask, "tCont",0, 126-i*96, 0, 0);
				RgSprite tBg = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 1, UIWidget.Pivot.Center, 0);
				tBg.SetStyle(UIBasicSprite.Type.Sliced);
				tBg.SetWH(408,96);
				// Nearly transparent but still the full row size, so the row can take the reward
				// click and drag-scroll the list.
				tBg.SetAlpha(0.01f);
				tBg.SetDragScroll(tMask.parent.tf,UIScrollView.Movement.Vertical,100,UIScrollView.DragEffect.MomentumAndSpring);
				UIEventListener tLis = tBg.GetEventLis();
				tLis.parameter = Dt.inst.dStageAward.ts[i].i;
				tLis.onClick += GetJDAward;

				// SetOneMes returns its slot at the row origin, so the slot is moved afterwards to
				// x -157 on the row's left.
				RgContainer tAwardCont = SetOneMes(tCont, Dt.inst.dStageAward.ts[i].t,Dt.inst.dStageAward.ts[i].g, Dt.inst.dStageAward.ts[i].n);
				tAwardCont.X = -157;
				tAwardCont.Y = 0;

				// For an id of 1020305: 1020305%100000 = 20305, then 20305/100 = 203 and 20305%100
				// = 5. These two numbers fill string 63 of group 2.
				int a  = Dt.inst.dStageAward.ts[i].i%100000/100;
				int b =  Dt.inst.dStageAward.ts[i].i%100000%100;
				RgLabel tTitle = RgCreator.CreateText(tCont,Lang.inst().Get(2, 63,new object[]{a,b}),-66,0,10,22,UIWidget.Pivot.Left,0,0xFAECBBFF);;
			}
		}

		/// <summary>
		/// Opens the ranking window. Four column headers sit at y 164 (x -177, -73, 45, 161), and
		/// each entry of Dt.inst.dTowerRank.ts gets a 32-high row. A footer at y -220 shows the
		/// player's own entry from dTowerRank's top-level fields. Unlike AddJieDuanJiangLi, it
		/// keeps no static reference to the window.
		/// </summary>
		public static void AddSJPM (RgContainer _cont)
		{
			RgContainer tCont = RgCreator.CreateContainer (_cont, "mWinCont",0, 0, 0, 0);
			UtilUI.CreateCoverLayer(tCont,101);
			RgSprite tBg = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_bg_7", 0, 0, 1, UIWidget.Pivot.Center, 0);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(462,506);
			tBg.GetCollider();
			UtilUI.WinScaleEffect(tCont,tBg);
			RgSprite tCloseBtn = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "close_btn", 172, 235, 5, UIWidget.Pivot.Center, 0);
			tCloseBtn.GetEventLis().onClick += delegate(GameObject _go)
			{
				_cont = UtilG.Destory(_cont);
			};
			RgSprite tflag_Lt = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "flag_30", -70, 207, 2, UIWidget.Pivot.Center, 0);
			RgLabel tChongzhijilu = RgCreator.CreateText(tCont,Lang.inst().Get(2, 65),0,207,10,24,UIWidget.Pivot.Center,0,0xFAECBBFF);
			RgSprite tflag_Rt = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "flag_30", 70, 207, 2, UIWidget.Pivot.Center, 0);

			RgSprite tbg_Up = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_bg_bar_1", 0, 185, 2, UIWidget.Pivot.Center, 0);
			tbg_Up.SetStyle(UIBasicSprite.Type.Sliced);
			tbg_Up.SetWH(400,6);


			RgLabel tpaihangbang = RgCreator.CreateText(tCont,Lang.inst().Get(2, 66),-177,164,10,22,UIWidget.Pivot.Center,0,0xFAECBBFF);
			tpaihangbang.SetColor(0xF8B551FF);
			RgLabel tname = RgCreator.CreateText(tCont,Lang.inst().Get(2, 67),-73,164,10,22,UIWidget.Pivot.Center,0,0xFAECBBFF);
			tname.SetColor(0xF8B551FF);
			RgLabel tguanka = RgCreator.CreateText(tCont,Lang.inst().Get(2, 68),45,164,10,22,UIWidget.Pivot.Center,0,0xFAECBBFF);
			tguanka.SetColor(0xF8B551FF);
			RgLabel jishuijian = RgCreator.CreateText(tCont,Lang.inst().Get(2, 69),161,164,10,22,UIWidget.Pivot.Center,0,0xFAECBBFF);
			jishuijian.SetColor(0xF8B551FF);
			RgSprite tbg_Dw = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_bg_bar_1", 0, -200, 2, UIWidget.Pivot.Center, 0);
			tbg_Dw.SetStyle(UIBasicSprite.Type.Sliced);
			tbg_Dw.SetWH(400,6);

			RgContainer tMask = UtilUI.CreateMask(tCont, new Vector3(0,-23,0), new Vector4(0,0, 426,330),10, 0, false,default(Vector2));
			for (int i = 0; i < Dt.inst.dTowerRank.ts.Count; i++) {
				// Rows start at y 146 and step down by 32, so entry 4 sits at 18; the x of -2
				// nudges them slightly left.
				RgContainer tCont2 = RgCreator.CreateContainer(tMask, "tCont", -2, 146-i*32, 0, 0);
				RgSprite bg = RgCreator.CreateSprite(tCont2, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 1, UIWidget.Pivot.Center, 0);
				bg.SetStyle(UIBasicSprite.Type.Sliced);
				bg.SetWH(408,32);
				bg.SetAlpha(0.01f);
				bg.SetDragScroll(tMask.parent.tf,UIScrollView.Movement.Vertical,100,UIScrollView.DragEffect.MomentumAndSpring);

				RgSprite tIcon = null;
				// Ranks 1 to 3 get a badge sprite. Any other value, including 0, is printed in
				// white as a number.
				if ( Dt.inst.dTowerRank.ts[i].r == 1) {
					tIcon = RgCreator.CreateSprite(tCont2, "internalNGUI/Atlas/Base/Base", "flag_108", -177, 0, 3, UIWidget.Pivot.Center, 0);
				} else if ( Dt.inst.dTowerRank.ts[i].r == 2) {
					tIcon = RgCreator.CreateSprite(tCont2, "internalNGUI/Atlas/Base/Base", "flag_109", -177, 0, 3, UIWidget.Pivot.Center, 0);
				} else if ( Dt.inst.dTowerRank.ts[i].r == 3) {
					tIcon = RgCreator.CreateSprite(tCont2, "internalNGUI/Atlas/Base/Base", "flag_110", -177, 0, 3, UIWidget.Pivot.Center, 0);
				} else {
					RgLabel tpaihangbang2 = RgCreator.CreateText(tCont2,string.Empty+Dt.inst.dTowerRank.ts[i].r,-177,0,10,22,UIWidget.Pivot.Center,0,0xFAECBBFF);
					tpaihangbang2.SetColor(Color.white);
				}
				RgLabel tname2 = RgCreator.CreateText(tCont2,Dt.inst.dTowerRank.ts[i].n,-73,0,10,22,UIWidget.Pivot.Center,0,0xFAECBBFF);
				tname2.SetColor(Color.white);

				// The stage is split the same way as in UpdateGetJDAward: l = 1010512 gives 10512,
				// so the label reads "105-12".
				int a  =Dt.inst.dTowerRank.ts[i].l%100000/100;
				int b =Dt.inst.dTowerRank.ts[i].l%100000%100;
				RgLabel tguanka2 = RgCreator.CreateText(tCont2,a +"-"+b,45,0,10,22,UIWidget.Pivot.Center,0,0xFAECBBFF);
				tguanka2.SetColor(Color.white);
				RgLabel jishuijian2 = RgCreator.CreateText(tCont2,Dt.inst.dTowerRank.ts[i].t,161,0,10,22,UIWidget.Pivot.Center,0,0xFAECBBFF);
				jishuijian2.SetColor(Color.white);
			}

			RgSprite tIcon3 =null;
			// The footer repeats the row layout for the player's own rank, name, stage and t,
			// using the same badge rule.
			if ( Dt.inst.dTowerRank.r == 1) {
				tIcon3 = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "flag_108", -177, -220, 3, UIWidget.Pivot.Center, 0);
			} else if ( Dt.inst.dTowerRank.r == 2) {
				tIcon3 = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "flag_109", -177, -220,3, UIWidget.Pivot.Center, 0);
			} else if ( Dt.inst.dTowerRank.r == 3) {
				tIcon3 = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "flag_110", -177, -220,3, UIWidget.Pivot.Center, 0);
			} else {
				RgLabel tpaihangbang2 = RgCreator.CreateText(tCont,string.Empty+Dt.inst.dTowerRank.r,-177,-220,10,22,UIWidget.Pivot.Center,0,0xFAECBBFF);
				tpaihangbang2.SetColor(Color.white);
			}
			RgLabel tname32 = RgCreator.CreateText(tCont,string.Empty+Dt.inst.dTowerRank.n,-73,-220,10,22,UIWidget.Pivot.Center,0,0xFAECBBFF);
			tname32.SetColor(Color.white);

			int a23  = Dt.inst.dTowerRank.l%100000/100;
			int b32 =Dt.inst.dTowerRank.l%100000%100;
			RgLabel tguanka23 = RgCreator.CreateText(tCont,a23+"-"+b32,45,-220,10,22,UIWidget.Pivot.Center,0,0xFAECBBFF);
			tguanka23.SetColor(Color.white);
			RgLabel jishuijian23 = RgCreator.CreateText(tCont,Dt.inst.dTowerRank.t,161,-220,10,22,UIWidget.Pivot.Center,0,0xFAECBBFF);
			jishuijian23.SetColor(Color.white);
		}
		/// <summary>
		/// Opens the match-reward window. The footer shows p and t from Dt.inst.dMatchaward. Each
		/// entry of its ts becomes a 96-high row, headed by the rank caption plus that entry's i
		/// and followed by its rewards from ms.
		/// </summary>
		public static void AddBSJJL (RgContainer _cont)
		{
			RgContainer tCont = RgCreator.CreateContainer (_cont, "mWinCont", 0, 0, 0, 0);
			UtilUI.CreateCoverLayer(tCont,101);
			RgSprite tBg = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_bg_7", 0, 0, 1, UIWidget.Pivot.Center, 0);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(462,506);
			tBg.GetCollider();
			UtilUI.WinScaleEffect(tCont,tBg);
			RgSprite tCloseBtn = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "close_btn", 172, 235, 5, UIWidget.Pivot.Center, 0);
			tCloseBtn.GetEventLis().onClick += delegate(GameObject _go)
			{
				_cont = UtilG.Destory(_cont);
			};
			RgSprite tflag_Lt = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "flag_30", -80, 207, 2, UIWidget.Pivot.Center, 0);
			RgLabel tbisaijianglijiangli = RgCreator.CreateText(tCont,Lang.inst().Get(2, 70),0,207,10,24,UIWidget.Pivot.Center,0,0xFAECBBFF);
			RgSprite tflag_Rt = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "flag_30", 80, 207, 2, UIWidget.Pivot.Center, 0);

			RgSprite tbg_Up = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_bg_bar_1", 0, 185, 2, UIWidget.Pivot.Center, 0);
			tbg_Up.SetStyle(UIBasicSprite.Type.Sliced);
			tbg_Up.SetWH(400,6);

			RgSprite tbg_Dw = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_bg_bar_1", 0, -200, 2, UIWidget.Pivot.Center, 0);
			tbg_Dw.SetStyle(UIBasicSprite.Type.Sliced);
			tbg_Dw.SetWH(400,6);

			RgLabel tguankajilu = RgCreator.CreateText(tCont,Lang.inst().Get(2, 71)+Dt.inst.dMatchaward.p,-190,-220,10,20,UIWidget.Pivot.Left,0,0xFAECBBFF);
			tguankajilu.SetColor(uint.MaxValue);
			RgLabel tmatchTime = RgCreator.CreateText(tCont,Lang.inst().Get(2, 88)+Dt.inst.dMatchaward.t,203,-220,10,20,UIWidget.Pivot.Right,0,0xFAECBBFF);
			tmatchTime.SetColor(uint.MaxValue);

			RgContainer tMask = UtilUI.CreateMask(tCont, new Vector3(0,-7,0), new Vector4(0,0, 430,360),10, 0, false,default(Vector2));

			DNetMatchaward tMs = Dt.inst.dMatchaward;
			for (int i = 0; i < tMs.ts.Count; i++) {
				RgContainer tCont2 = RgCreator.CreateContainer(tMask, "tCont", 0, 126-i*96, 0, 0);
				RgSprite tBg2 = RgCreator.CreateSprite(tCont2, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 1, UIWidget.Pivot.Center, 0);
				tBg2.SetStyle(UIBasicSprite.Type.Sliced);
				tBg2.SetWH(408,96);
				// The other lists use a 0.01 alpha; this row uses colour 0x01u instead and is
				// still the drag-scroll area for the list.
				tBg2.SetColor(0x01u);
				tBg2.SetDragScroll(tMask.parent.tf,UIScrollView.Movement.Vertical,100,UIScrollView.DragEffect.MomentumAndSpring);
				RgLabel tTitle = RgCreator.CreateText(tCont2,Lang.inst().Get(2, 66)+tMs.ts[i].i,-210,25,10,20,UIWidget.Pivot.Left,0,0xFAECBBFF);
				tTitle.SetColor(uint.MaxValue);
				// Rewards go left to right from x -20 in steps of 90 at 0.9 scale, so the third
				// one sits at -20 + 2*90 = 160. Nothing wraps to a new line.
				for (int j = 0; j < tMs.ts[i].ms.Count; j++) {
					RgContainer tCont3 = SetOneMes(tCont2,tMs.ts[i].ms[j].t,tMs.ts[i].ms[j].i,tMs.ts[i].ms[j].n);
					tCont3.X = -20 + j*90;
					tCont3.Y = 0;
					tCont3.SetScale(0.9f);
				}
			}
		}
		/// <summary>
		/// Opens the rules window. Strings 76 to 81 of group 2 are joined into one label, wrapped
		/// at 392 wide with line spacing 5, inside a 426x360 scrolling mask.
		/// </summary>
		public static void AddSLTGZ (RgContainer _cont)
		{
			RgContainer tCont = RgCreator.CreateContainer (_cont, "mWinCont",0, 0, 0, 0);
			UtilUI.CreateCoverLayer(tCont,101);
			RgSprite tBg = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_bg_7", 0, 0, 1, UIWidget.Pivot.Center, 0);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(462,506);
			tBg.GetCollider();
			UtilUI.WinScaleEffect(tCont,tBg);
			RgSprite tCloseBtn = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "close_btn", 172, 235, 5, UIWidget.Pivot.Center, 0);
			tCloseBtn.GetEventLis().onClick += delegate(GameObject _go)
			{
				_cont = UtilG.Destory(_cont);
			};
			RgSprite tflag_Lt = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "flag_30", -80, 207, 2, UIWidget.Pivot.Center, 0);
			RgLabel tshililianta = RgCreator.CreateText(tCont,Lang.inst().Get(2, 89),0,207,10,24,UIWidget.Pivot.Center,0,0xFAECBBFF);
			RgSprite tflag_Rt = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "flag_30", 80, 207, 2, UIWidget.Pivot.Center, 0);

			RgSprite tbg_Up = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_bg_bar_1", 0, 185, 2, UIWidget.Pivot.Center, 0);
			tbg_Up.SetStyle(UIBasicSprite.Type.Sliced);
			tbg_Up.SetWH(400,6);

			RgContainer tMask = UtilUI.CreateMask(tCont, new Vector3(0,-7,0), new Vector4(0,0, 426,360),10, 0, false,default(Vector2));
			float tHight = 0;

			RgContainer tContAA = RgCreator.CreateContainer(tMask, "tCont",0,0, 0, 0);
			RgLabel tShuoming = RgCreator.CreateText(tContAA,string.Empty,-188,0,10,22,UIWidget.Pivot.TopLeft,0,0xFAECBBFF);
			tShuoming.Text =Lang.inst().Get(2, 76);
			tShuoming.Text +=Lang.inst().Get(2, 77);
			tShuoming.Text +=Lang.inst().Get(2, 78);
			tShuoming.Text +=Lang.inst().Get(2, 79);
			tShuoming.Text +=Lang.inst().Get(2, 80);
			tShuoming.Text +=Lang.inst().Get(2, 81);
			tShuoming.SetColor(uint.MaxValue);
			tShuoming.SpacingY = 5;
			tShuoming.SetMaxWidth(392);
			tHight += tShuoming.Height + 40;
			UtilG.Log ("tHight =======================" + tHight);
			// The label is pivoted top-left, so raising its container to y 170 makes the text hang
			// down from near the top of the mask.
			tContAA.Y = 170;

			// A nearly transparent 408x360 sprite covers the mask area, so a drag anywhere in it
			// scrolls the text.
			RgSprite tbg = RgCreator.CreateSprite(tMask, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 1, UIWidget.Pivot.Center, 0);
			tbg.SetStyle(UIBasicSprite.Type.Sliced);
			tbg.SetWH(408,360);
			tbg.SetAlpha(0.01f);
			tbg.SetDragScroll(tMask.parent.tf,UIScrollView.Movement.Vertical,100,UIScrollView.DragEffect.MomentumAndSpring);

		}
		/// <summary>
		/// Builds the result window. When _rs is "0", no window is built and only an alert may
		/// appear. Otherwise _receive chooses the content. Without it, a shaking chest claims
		/// reward 1 when clicked. With it, an opening animation hands the current award to
		/// UWinTool.GetSpeacialAward and then closes the window. The stats, stars, rewards and
		/// optional extras are drawn in both cases.
		/// </summary>
		public static void AddTGJL (RgContainer _cont,UMain _um,bool _receive = false, string _rs = "", string _stat = "")
		{
			// Stored first because the alert callback, the chest click and both icon handlers send
			// their requests through mRt.
			mRt = _um;
			// Equals is called on _rs, so _rs must not be null. For "0", a non-empty _stat is
			// shown in an alert whose confirm sends a "tower" request.
			if (_rs.Equals("0")) {
				if(!string.IsNullOrEmpty(_stat))
				{
					UWinTool.ShowSubmitAlert (_cont,_stat,10,delegate {
						RgNetwork.SendHttp(mRt,"tower",string.Empty,0);
					});
				}
				return;
			}

			mWinCont = UtilG.Destory(mWinCont);
			mWinCont = RgCreator.CreateContainer(_cont, "mWinCont", 0, 0, 0, 0);
			mWinCont.SetPanel(false).depth = 4;
			mWinCont.SetPanel(false).sortingOrder = 4;
			UtilUI.CreateCoverLayer(mWinCont,101);


			if (!_receive) {
				// The chest gets its own container at z 50 with its own cover layer of depth 1, on
				// top of mWinCont's layer.
				RgContainer tContAdd = RgCreator.CreateContainer(mWinCont, "tBaoxiangCont", 0, 0, 50, 0);
				UtilUI.CreateCoverLayer(tContAdd,1);
				RgContainer tBaoxiangCont = RgCreator.CreateContainer (tContAdd, "tBaoxiangCont1",0, 0, 50, 0);
				RgTexture tTexBaoxiang = null;
				tTexBaoxiang = RgCreator.CreateTexture(tBaoxiangCont, "internalNGUI/Textures/victory_baoxiang_1", "victory_baoxiang_1", 0, 0, 1, UIWidget.Pivot.Center);
				tBaoxiangCont.RegisterTimedUpdate (delegate {
					UtilUI.SetShakeEffectWithAtten(tBaoxiangCont, 20f, 30f, 13f, 16f);
				}, 1f, true);
				tTexBaoxiang.GetEventLis().onClick += delegate(GameObject _obj)
				{
					// Asks for reward c=1 of stage Dt.inst.dTower.c. GetTGAward sends the same
					// request with c set to the icon index plus 1.
					RgNetwork.SendHttp(mRt,"action","&key=q1&a="+Dt.inst.dTower.c+"&c="+1,9);
				};
			}

			if(_receive)
			{
				RgContainer tContAdd = RgCreator.CreateContainer(mWinCont, "tBaoxiangCont", 0, 0, 50, 0);
				// The delays chain. After 0.1 s the particle effect and open chest appear. A 0.4 s
				// delay then runs, followed by another 0.1 s. So about 0.6 s in, the award popup
				// opens and both tContAdd and mWinCont are destroyed.
				tContAdd.RegisterDelay(
					delegate() {
						GameObject go_ = Util3D.PlayParticleEffect(tContAdd.tf, "Effect/Rg/Prefab/_Xinzengchangjingtexiao20150513/baoxiangtexiao", new Vector3(0f   , 0f, 0f), -1f, -1f, true);
						UtilG.SetTreeLayer(go_.transform, "Layer_UI");
						RgTexture tTexBaoxiang = RgCreator.CreateTexture(tContAdd, "internalNGUI/Textures/victory_baoxiang_3", "victory_baoxiang_3", 0, 0, 3, UIWidget.Pivot.Center);
						tContAdd.RegisterDelay(
							delegate() {
								tContAdd.RegisterDelay(
									delegate() {
										UWinTool.GetSpeacialAward(SpeacialAward.Tower,mRt.uWinShiLianTa.GetCurAward(),_cont);
										tContAdd = UtilG.Destory(tContAdd);
										mWinCont = UtilG.Destory(mWinCont);
									},0.1f);
							},0.4f);
					},0.1f);
			}

			// The rest of the window is built straight away in both branches, so in the receive
			// case it stays visible until the delayed cleanup removes mWinCont.
			RgSprite tIcon = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "icon_8", 0, -10, 2, UIWidget.Pivot.Center, 0);
			RgSprite bg=null;
			if (Dt.inst.dTower.t1 == Dt.inst.dTower.t1){
				bg = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "detail_bg1", 0, 127, 2, UIWidget.Pivot.Center, 0);
			}else{
				bg = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "detail_bg2", 0, 127, 2, UIWidget.Pivot.Center, 0);
			}
			RgLabel tEGameC = RgCreator.CreateText(mWinCont,Lang.inst().Get(2, 82),-49,130,10,22,UIWidget.Pivot.Left,0,0xFAECBBFF);
			tEGameC.SetColor(uint.MaxValue);
			RgLabel tScore = RgCreator.CreateText(mWinCont,string.Empty+Dt.inst.dTower.c,22,130,10,22,UIWidget.Pivot.Left,0,0xF79D9DFF);
			// Three star slots at x -120, 0 and 120 each get star_17 or star_16 according to sin.
			// For example, sin 4 gives 17, 17, 16. A sin outside 0 to 5 draws no stars.
			if(Dt.inst.dTower.sin == 5)
			{
				RgSprite tChengjiubuzu = RgCreator.CreateSprite(mWinCont,"internalNGUI/Atlas/Base/Base","star_17",-120,84,3,UIWidget.Pivot.Center,0);
				tChengjiubuzu.SetScale(0.8f);
				RgSprite tJiaodaipaibu = RgCreator.CreateSprite(mWinCont,"internalNGUI/Atlas/Base/Base","star_17",0,84,3,UIWidget.Pivot.Center,0);
				tJiaodaipaibu.SetScale(0.8f);
				RgSprite tdingwei = RgCreator.CreateSprite(mWinCont,"internalNGUI/Atlas/Base/Base","star_17",120,84,3,UIWidget.Pivot.Center,0);
				tdingwei.SetScale(0.8f);
			}else if(Dt.inst.dTower.sin == 4)
			{
				RgSprite tChengjiubuzu = RgCreator.CreateSprite(mWinCont,"internalNGUI/Atlas/Base/Base","star_17",-120,84,3,UIWidget.Pivot.Center,0);
				tChengjiubuzu.SetScale(0.8f);
				RgSprite tJiaodaipaibu = RgCreator.CreateSprite(mWinCont,"internalNGUI/Atlas/Base/Base","star_17",0,84,3,UIWidget.Pivot.Center,0);
				tJiaodaipaibu.SetScale(0.8f);
				RgSprite tdingwei = RgCreator.CreateSprite(mWinCont,"internalNGUI/Atlas/Base/Base","star_16",120,84,3,UIWidget.Pivot.Center,0);
				tdingwei.SetScale(0.8f);
			}else if(Dt.inst.dTower.sin == 3)
			{
				RgSprite tChengjiubuzu = RgCreator.CreateSprite(mWinCont,"internalNGUI/Atlas/Base/Base","star_17",-120,84,3,UIWidget.Pivot.Center,0);
				tChengjiubuzu.SetScale(0.8f);
				RgSprite tJiaodaipaibu = RgCreator.CreateSprite(mWinCont,"internalNGUI/Atlas/Base/Base","star_16",0,84,3,UIWidget.Pivot.Center,0);
				tJiaodaipaibu.SetScale(0.8f);
				RgSprite tdingwei = RgCreator.CreateSprite(mWinCont,"internalNGUI/Atlas/Base/Base","star_16",120,84,3,UIWidget.Pivot.Center,0);
				tdingwei.SetScale(0.8f);
			}else if(Dt.inst.dTower.sin == 2)
			{
				RgSprite tChengjiubuzu = RgCreator.CreateSprite(mWinCont,"internalNGUI/Atlas/Base/Base","star_16",-120,84,3,UIWidget.Pivot.Center,0);
				tChengjiubuzu.SetScale(0.8f);
				RgSprite tJiaodaipaibu = RgCreator.CreateSprite(mWinCont,"internalNGUI/Atlas/Base/Base","star_16",0,84,3,UIWidget.Pivot.Center,0);
				tJiaodaipaibu.SetScale(0.8f);
				RgSprite tdingwei = RgCreator.CreateSprite(mWinCont,"internalNGUI/Atlas/Base/Base","star_17",120,84,3,UIWidget.Pivot.Center,0);
				tdingwei.SetScale(0.8f);
			}else if(Dt.inst.dTower.sin == 1)
			{
				RgSprite tChengjiubuzu = RgCreator.CreateSprite(mWinCont,"internalNGUI/Atlas/Base/Base","star_17",-120,84,3,UIWidget.Pivot.Center,0);
				tChengjiubuzu.SetScale(0.8f);
				RgSprite tJiaodaipaibu = RgCreator.CreateSprite(mWinCont,"internalNGUI/Atlas/Base/Base","star_16",0,84,3,UIWidget.Pivot.Center,0);
				tJiaodaipaibu.SetScale(0.8f);
				RgSprite tdingwei = RgCreator.CreateSprite(mWinCont,"internalNGUI/Atlas/Base/Base","star_16",120,84,3,UIWidget.Pivot.Center,0);
				tdingwei.SetScale(0.8f);
			}else if(Dt.inst.dTower.sin == 0)
			{
				RgSprite tChengjiubuzu = RgCreator.CreateSprite(mWinCont,"internalNGUI/Atlas/Base/Base","star_16",-120,84,3,UIWidget.Pivot.Center,0);
				tChengjiubuzu.SetScale(0.8f);
				RgSprite tJiaodaipaibu = RgCreator.CreateSprite(mWinCont,"internalNGUI/Atlas/Base/Base","star_16",0,84,3,UIWidget.Pivot.Center,0);
				tJiaodaipaibu.SetScale(0.8f);
				RgSprite tdingwei = RgCreator.CreateSprite(mWinCont,"internalNGUI/Atlas/Base/Base","star_16",120,84,3,UIWidget.Pivot.Center,0);
				tdingwei.SetScale(0.8f);
			}
			RgLabel tChengjiubuzu2 = RgCreator.CreateText(mWinCont,Lang.inst().Get(2, 86),-121,67,10,19,UIWidget.Pivot.Center,0,0xFAECBBFF);
			tChengjiubuzu2.SetColor(uint.MaxValue);
			// The middle caption's string id is offset by t1, so a t1 of 1 reads string 73 of
			// group 2.
			RgLabel tChengjiubuzu3 = RgCreator.CreateText(mWinCont,Lang.inst().Get(2, 72+Dt.inst.dTower.t1),0,67,10,19,UIWidget.Pivot.Center,0,0xFAECBBFF);
			tChengjiubuzu3.SetColor(uint.MaxValue);
			RgLabel tChengjiubuzu4 = RgCreator.CreateText(mWinCont,Lang.inst().Get(2, 87),121,67,10,19,UIWidget.Pivot.Center,0,0xFAECBBFF);
			tChengjiubuzu4.SetColor(uint.MaxValue);



			RgLabel tArts = RgCreator.CreateText(mWinCont,Lang.inst().Get(2, 85),-50,105,10,22,UIWidget.Pivot.Left,0,0xFAECBBFF);
			tArts.SetColor(uint.MaxValue);
			// a is shown with string 23 of group 2 appended in the same label.
			RgLabel tScore2 = RgCreator.CreateText(mWinCont,Dt.inst.dTower.a+Lang.inst().Get(2, 23),22,105,10,22,UIWidget.Pivot.Left,0,0xF79D9DFF);


			List<DNetTower.TowerZReward> tTs = Dt.inst.dTower.ts;
			// Rewards go in a 358x130 mask placed 111 below centre.
			RgContainer tMask = UtilUI.CreateMask(mWinCont, new Vector3(0,-111,0), new Vector4(0,0, 358,130),10, 0, false,default(Vector2));
			float w = 100;
			// h is the gap between 100-wide icons: the clip region's w minus the icons' total
			// width, divided over count-1 gaps. If w were 400 with 3 rewards, h = (400 - 300)/2 =
			// 50.
			float h = (tMask.parent.GetComponent<UIPanel>().baseClipRegion.w - 100*tTs.Count)/(tTs.Count -1);
			for (int i = 0; i < tTs.Count; i++) {
				// x = -50 - (i-1)*(100+h). With h = 50, reward 0 sits at 100, reward 1 at -50 and
				// reward 2 at -200, so the row runs right to left.
				RgContainer tContBean = RgCreator.CreateContainer(tMask, "tContBean", -w/2-(i-1)*(w+h), 0, 0, 0);
				int mType = tTs[i].g;
				tIcon = UWinTool.SetOneMesJL(tContBean, mType,tTs[i].i,tTs[i].n);
				tIcon.SetScale(0.9f);
				UIEventListener tLis = tIcon.GetEventLis();
				// Pairs the index with the slot container; ShowAward and GetTGAward both read the
				// two values in this order.
				tLis.parameter = new object[]{i,tContBean};
				// Plain assignment replaces any handlers already on these events instead of adding
				// to them.
				tLis.onPress = ShowAward;
				tLis.onClick = GetTGAward;
			}

			// il and bl each add an icon with a caption: il shows w next to item_6 on the left,
			// and bl shows x next to pvp_icon on the right.
			if(Dt.inst.dTower.il == 1)
			{
				RgSprite tChengjiuBg = RgCreator.CreateSprite(mWinCont,"internalNGUI/Atlas/Base/Base","frame_6",-117,-78,2,UIWidget.Pivot.Center,0);
				RgSprite tChengjiuIcon = RgCreator.CreateSprite(mWinCont,"internalNGUI/Atlas/Base/Base","item_6",-117,-78,2,UIWidget.Pivot.Center,0);
				tChengjiuIcon.SetScale(0.5f);
				RgLabel tDesc = RgCreator.CreateText(mWinCont,Lang.inst().Get(2, 95)+Dt.inst.dTower.w,-182,-120,10,22,UIWidget.Pivot.Left,0,0xFAECBBFF);
				tDesc.SetColor(uint.MaxValue);
			}

			if(Dt.inst.dTower.bl == 1)
			{
				RgSprite tChengjiuBg = RgCreator.CreateSprite(mWinCont,"internalNGUI/Atlas/Base/Base","frame_6",117,-78,2,UIWidget.Pivot.Center,0);
				RgSprite tChengjiuIcon = RgCreator.CreateSprite(mWinCont,"internalNGUI/Atlas/Base/Base","pvp_icon",117,-78,2,UIWidget.Pivot.Center,0);
				tChengjiuIcon.SetScale(0.5f);
				RgLabel tDesc = RgCreator.CreateText(mWinCont,Lang.inst().Get(2, 96)+Dt.inst.dTower.x,-45,-120,10,22,UIWidget.Pivot.Left,0,0xFAECBBFF);
				tDesc.SetColor(uint.MaxValue);
			}
		}
		/// <summary>
		/// Click handler for a result-window reward. It removes that reward's slot at once, then
		/// requests reward index+1 of stage c. Reward 0 therefore sends c=1, the same as the chest
		/// click.
		/// </summary>
		public static void GetTGAward(GameObject _go){
			object[] parameters = (object[])RgView.GetListener (_go).parameter;
			int tNum = (int)parameters[0];
			RgContainer cont = (RgContainer)parameters[1];
			UtilG.Log ("lingqul  di ================" + tNum + "jiang li ");
			cont = UtilG.Destory(cont);
			RgNetwork.SendHttp(mRt,"action","&key=q1&a="+Dt.inst.dTower.c+"&c="+(tNum+1),9);
		}
		/// <summary>
		/// Press handler that shows string 75 of group 2 as a tooltip inside the reward's slot,
		/// shifted by its index: index 2 puts it at -250 + 2*150 = 50. Release destroys it.
		/// </summary>
		public static void ShowAward(GameObject _go , bool _isPress){
			object[] obj = (object[])RgView.GetListener (_go).parameter;
			RgContainer tCont = (RgContainer)obj [1];
			if (_isPress) {
				mInfoCont = RgCreator.CreateContainer (tCont, "mInfoCont", -250+(int)obj [0]*150, 50, 26, 0);
				RgLabel tMes = RgCreator.CreateText (mInfoCont, string.Empty, 25,9, 10, 20, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
				tMes.Text = Lang.inst ().Get(2, 75);
				RgSprite tBg = RgCreator.CreateSprite (mInfoCont, "internalNGUI/Atlas/Base/Base", "panel_bg_15", 0, 0, 0, UIWidget.Pivot.Left, 0);
				tBg.SetStyle (UIBasicSprite.Type.Sliced);
				// The background starts at x 0 and the label at x 25, so a width of label plus 50
				// leaves 25 of margin on each side.
				tBg.SetWH (tMes.Width + 50, 42);
			} else {
				if (mInfoCont != null) {
					mInfoCont = UtilG.Destory(mInfoCont);
				}
			}
		}

		/// <summary>
		/// Draws one reward slot in a new container at the parent's origin and returns it for the
		/// caller to place. _Type picks the icon, _id is used only for types 7 and 8, and a
		/// non-zero _num adds a count label.
		/// </summary>
		public static RgContainer SetOneMes (RgContainer _cont,int _Type,int _id,int _num = 0, int _starNum = 0)
		{
			UtilG.Log ("_Type=====================" + _Type);
			RgContainer mUp = RgCreator.CreateContainer (_cont, "tCont", 0, 0, 0, 0);
			RgSprite tFrameIcon = RgCreator.CreateSprite (mUp,"internalNGUI/Atlas/Base/Base","frame_3",0, 0, 0, UIWidget.Pivot.Center, 0);
			tFrameIcon.SetScale (1.15f);

			RgLabel tNumLabel = null;
			// Types 1 to 6 show the bare number centred under the icon. Any other type shows "x"
			// plus the number at the right edge, so 3 becomes "x3".
			if(_num != 0){
				if(_Type==1 || _Type ==2 || _Type==3 || _Type == 4 || _Type == 5 || _Type == 6){
					tNumLabel = RgCreator.CreateText (mUp, "NGUI/Font/num", string.Empty+_num, 0, -29, 12, 18, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
				}else{
					tNumLabel = RgCreator.CreateText (mUp, "NGUI/Font/num", "x" + _num, 37, -29, 12, 18, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
				}
			}

			// Type 9 always draws the same rune, built with a fixed set, zero stars, Good quality
			// and the Up slot, whatever _id is.
			if (_Type == 9) {
				RDRune.RuneSet tRuneset = RDRune.RuneSet.YongSheng ;
				RDRune tRune = new RDRune();
				tRune.runeSet = tRuneset;
				tRune.star = 0;
				tRune.quality = RDRune.RuneQuality.Good;
				tRune.runeIdx = RDRune.RuneIdx.Up;
				RgContainer tIcon = UtilIcon.GetRuneItem1(mUp ,tRune,0,0,2,false);
				tIcon.SetScale(0.7f);
			} else if (_Type == 7) {
				// Type 7 hides the frame, draws the unit found by kind id with its stars, and
				// moves any count label to x -5.
				tFrameIcon.active = false;
				RDUnit tUnit = RDUnit.GetBaseByKindId(_id);
				RgContainer tIcon = UtilIcon.GetUnitIconImage(tUnit,mUp,0,0,1);
				tIcon.SetScale(1.15f);
				UWinTool.GetUnitStar(tUnit,mUp,-25,30,3,0,12);
				if(tNumLabel != null)
				{
					tNumLabel.X = -5;
				}
			} else if (_Type == 4) {
				RgSprite tIcon = RgCreator.CreateSprite(mUp, "internalNGUI/Atlas/Base/Base", "physical_icon", 0, 5, 2, UIWidget.Pivot.Center, 0);
				tIcon.SetScale(0.8f);
			} else if(_Type == 6){
				RgSprite tIcon = RgCreator.CreateSprite(mUp, "internalNGUI/Atlas/Base/Base", "gold_icon", 0, 5, 2, UIWidget.Pivot.Center, 0);
				tIcon.SetScale(0.8f);
			} else if(_Type == 5){
				RgSprite tIcon = RgCreator.CreateSprite(mUp, "internalNGUI/Atlas/Base/Base", "gem_icon", 0, 5, 2, UIWidget.Pivot.Center, 0);
				tIcon.SetScale(0.8f);
			}else if(_Type == 2){
				RgSprite tIcon = RgCreator.CreateSprite(mUp, "internalNGUI/Atlas/Base/Base", "pvp_icon", 0, 5, 2, UIWidget.Pivot.Center, 0);
				tIcon.SetScale(0.8f);
			}else if(_Type == 3){
				RgSprite tIcon = RgCreator.CreateSprite(mUp, "internalNGUI/Atlas/Base/Base", "start_icon", 0, 5, 2, UIWidget.Pivot.Center, 0);
				tIcon.SetScale(0.8f);
			}else if (_Type == 1) {
				RgSprite tIcon = RgCreator.CreateSprite(mUp, "internalNGUI/Atlas/Base/Base", "item_6", 0, 0, 2, UIWidget.Pivot.Center, 0);
			} else if (_Type == 8) {
				// Type 8 loads the sprite named icon_award_ plus _id, so _id 12 gives
				// icon_award_12. It scales to 0.8 when either side is larger than 80.
				RgSprite tIcon = RgCreator.CreateSprite (mUp, "internalNGUI/Atlas/IconItem/IconItem", "icon_award_" + _id, 0, 0, 2, UIWidget.Pivot.Center, 0);
				if (tIcon.Width > 80 || tIcon.Height > 80) {
					tIcon.SetScale (0.8f);
				}
			}
			// Types not handled above return only the frame and any count label.
			return mUp;
		}
		#endregion
		#region ============ private =============
		#endregion
	}
}
