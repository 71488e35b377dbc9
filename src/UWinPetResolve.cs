/*
 * Builds a two-mode window on one shared frame: an exchange pane where item 40005 is spent on
 * entries from Dt.inst.dConvert.ts, and a dismantle pane where up to four pets are queued to be
 * broken down into item 40005 for a gold fee. Init builds the frame through AddStatic and sends a
 * "convert" request; AddHuanXing and AddJieSan each build their pane inside mWinCont, so they need
 * AddStatic to have run first. Actions go out as HTTP "action" requests with keys r2 (exchange),
 * r3 (dismantle) and r4 (refresh), and UpdateHxForR2, UpdateHxItem and UpdateJsUIForR3 redraw the
 * panes from fresh data. The selection and totals are kept in fields between redraws:
 * mCurSelectItem, mCurStoneNum, mChouseJsPet, mJsNeedGoldCout and mHookDic.
 */
using System.Collections.Generic;
using UnityEngine;
namespace mivitia.VeldeTor {
    public class UWinPetResolve : UWin {
        public UMain mRt;
		
		/// <summary>
		/// Pets queued for dismantling, at most four (ChouseJsPet enforces the cap); their order
		/// sets which slot frame each icon fills in AddJsUi.
		/// </summary>
		private List<RDUnit> mChouseJsPet=new List<RDUnit>();
        private int[] mJsGemCount = new int[] { 0, 1, 3, 12, 60, 360, 2160, 12960 };
        /// <summary>
        /// Gold fee per pet, indexed by the pet's current star, so a 5-star pet adds 25000 and
        /// anything below 3 stars adds 0.
        /// </summary>
        private int[] mJsGoldCount = new int[] { 0, 0, 0, 5000, 10000, 25000, 50000, 100000 };

		private static MDele.MCallback sCallback;
		public RgContainer mWinCont;
		private RgContainer mHxCont;
		private RgContainer mHxPetCont;
		private RgContainer mJsCont;
		private RgContainer mJsPetCont;
		private RgContainer mJsPetListCont;
		private RgLabel mJsNeedGoldTxt;
		/// <summary>
		/// Running gold fee for the queue, kept up incrementally: ChouseJsPet and DeleteJsPet add
		/// or subtract one entry, and only UpdateJsUIForR3 resets it to 0.
		/// </summary>
		public int mJsNeedGoldCout=0;
		private int mJsAllNum;
		private RgLabel mJsLabel;
		/// <summary>
		/// Maps a unit id to the hidden hook sprite on that pet's list cell; AddJsPets clears it
		/// and refills it as the delayed cells are built.
		/// </summary>
		private Dictionary<int,RgSprite> mHookDic=new Dictionary<int, RgSprite>();
		
		//滚动时间
		private RgLabel mTxtTime;
		
		//宝石图标
		private RgSprite mGemBg;
		//宝石描述
		private RgLabel mTxtSx;
		
		//物品图片
		private RgSprite mStoneIcon;
		
		//宝石数量
		private RgLabel mGemCount;
		//当前宝石数量
		private int mCurStoneNum = 0;
		//选中兑换的宝石
		private RDYuShenTan.CTs mCurSelectItem=null;
		
		/// <summary>
		/// Single selection marker for the exchange grid; each new selection destroys the old
		/// sprite before creating one on the newly chosen cell.
		/// </summary>
		private RgSprite mHook = null;
		
		//刷新二级窗口
		private RgContainer mUpdateWinPanel;

		private string[] tGemPng = { "gem_water", "gem_fire", "gem_wind", "gem_light", "gem_dark" };
		//换星个数
		private int[] mHxNeedGem = { 0, 2, 9, 48, 300, 1800, 10800, 66600 };
		
		/// <summary>
		/// Order matters: mRt is stored before anything else uses it, and the frame is built before
		/// the "convert" request so the later redraws have mWinCont to attach to.
		/// </summary>
		public override void Init(UMain _uMain) {
			mRt=_uMain;
			AddStatic();
			// The open effect runs only once the container and its transform exist.
			if(mWinCont!=null && mWinCont.tf != null){
				UtilUI.SetWinNewEffect2(mWinCont, null);
			}
			//初始化转换界面宝石数量
            RgNetwork.SendHttp(mRt, "convert", string.Empty, 0);
			
            //新手任务:转换
            InitGuide();
		}
		
		//新手任务:转换
        private void InitGuide() {
            // Advances the tutorial only at one exact point, step Step_seventeen_one with index 2,
            // moving the index to 3 and refreshing the guide; at any other step opening the window
            // leaves the guide as it is.
            if (Cf.IS_GUIDE) {
				if (Cf.GUIDE_STEP == Cf.GuideStep.Step_seventeen_one && Cf.GUIDE_STEP_IDX == 2) {
	                Cf.GUIDE_STEP_IDX = 3;
	                UI.instance.uMain.UpdateGuide();
	            }
			}
        }
		
		void AddStatic() {
			// Rebuilds the shared frame; destroying any previous mWinCont first keeps a second
			// call from stacking two frames.
			UtilUI.CreateColorCoverLayer(this, 1.0f);
			mWinCont = UtilG.Destory(mWinCont);
			mWinCont = RgCreator.CreateContainer(this, "mWinCont");
			mWinCont.SetPanel(false).depth = 3;
			
			RgTexture tBg = RgCreator.CreateTexture(mWinCont, Path.COMMON_BG + "/panel_0", "panel_0", 0, -5, 0);
			tBg.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(53, 35, 53, 125));
			tBg.SetWH(952, 627);
			// Gives the background a collider so that clicks on the panel body are caught by it.
			tBg.GetCollider();
		
			UtilUI.WinScaleEffect(mWinCont, tBg);

			//标题
			RgSprite tBnameBg = RgCreator.CreateSprite(mWinCont, Path.BASE_ATLAS + "/Base", "panel_name_bg", 0, 293, 2);
			RgCreator.CreateSprite(mWinCont, Path.TEXT_ATLAS + "/Text", "shishenduihuan", 0, 295, 5);
			//关闭按钮
			RgSprite tClose = RgCreator.CreateSprite(mWinCont, Path.BASE_ATLAS + "/Base", "close_btn", 419, 287, 2);
			UIEventListener tCloseLis = tClose.GetEventLis(true, true);
			tCloseLis.onClick += CloseWin;
			/** 界面左右*/
			//界面左
			RgSprite tBgMain01 = RgCreator.CreateSprite(mWinCont, Path.BASE_ATLAS + "/Base", "panel_bg_2", -233 , 19, 2);
        	tBgMain01.SetStyle(UIBasicSprite.Type.Sliced);
			tBgMain01.SetWH(440, 470);
			RgSprite tBgMain02 = RgCreator.CreateSprite(mWinCont, Path.BASE_ATLAS + "/Base", "panel_bg_1", -233 , 37, 3);
        	tBgMain02.SetStyle(UIBasicSprite.Type.Sliced);
			tBgMain02.SetWH(415, 414);
			RgSprite tBgMain03 = RgCreator.CreateSprite(mWinCont, Path.BASE_ATLAS + "/Base", "panel_bg_4", -233 , 214, 4);
        	tBgMain03.SetStyle(UIBasicSprite.Type.Sliced);
			tBgMain03.SetWH(380, 37);
			RgSprite tBgMain04 = RgCreator.CreateSprite(mWinCont, Path.BASE_ATLAS + "/Base", "panel_box_2", -233 , -260, 2);
        	tBgMain04.SetStyle(UIBasicSprite.Type.Sliced);
			tBgMain04.SetWH(440, 78);
			//界面右
			RgSprite tBgRight = RgCreator.CreateSprite(mWinCont, Path.BASE_ATLAS + "/Base", "panel_bg_2", 223 , 19, 2);
        	tBgRight.SetStyle(UIBasicSprite.Type.Sliced);
			tBgRight.SetWH(464, 470);
			RgSprite tBgSub01 = RgCreator.CreateSprite(mWinCont, Path.BASE_ATLAS + "/Base", "panel_bg_1", 223 , 19, 3);
        	tBgSub01.SetStyle(UIBasicSprite.Type.Sliced);
			tBgSub01.SetWH(438, 448);
			RgTexture tPanel33 = RgCreator.CreateTexture(mWinCont, Path.COMMON_BG + "/panel_33", "panel_33", 386, 196, 3);
			RgSprite tBgSub02 = RgCreator.CreateSprite(mWinCont, Path.BASE_ATLAS + "/Base", "panel_box_2", 223 , -260, 2);
        	tBgSub02.SetStyle(UIBasicSprite.Type.Sliced);
			tBgSub02.SetWH(464, 78);
			
			// Draws four empty slot frames at x 61, 143, 225 and 307, the same positions AddJsUi
			// fills with queued pets, which matches the four-pet cap.
			for(int i=0;i<4;i++) {
				RgSprite tbox = RgCreator.CreateSprite(mWinCont, Path.BASE_ATLAS + "/Base", "frame_3", 71 + i * 82 - 10, 196, 4);
				RgSprite tbox1 = RgCreator.CreateSprite(mWinCont, Path.BASE_ATLAS + "/Base", "flag_79", 71 + i * 82 -10, 196, 5);
			}
			
			RgSprite tBgSubName = RgCreator.CreateSprite(mWinCont, Path.BASE_ATLAS + "/Base", "panel_bg_9", 225 , 120, 3);
        	tBgSubName.SetStyle(UIBasicSprite.Type.Sliced);
			tBgSubName.SetWH(410, 60);
			//「拆解获得」
			RgLabel tJsLabel = RgCreator.CreateText(mWinCont, Lang.inst().Get(2, 421), 28, 120, 10, 22);
			//x0
			mJsLabel = RgCreator.CreateText(mWinCont, Path.NGUI_FONT_NUM, "x0", 265, 118, 5);
			//物品图标
			RgSprite tStoneIcon = RgCreator.CreateSprite(mWinCont, Path.ITEM_ICON, "icon_award_40005", 150, 120, 5);
			tStoneIcon.SetScale(0.8f);
			//物品名称
			RgLabel tName = RgCreator.CreateText(mWinCont, RDItem.GetById(40005).name, 185, 120, 6, 22);
			
			RgSprite tBgSubGoldBg = RgCreator.CreateSprite(mWinCont, Path.BASE_ATLAS + "/Base", "panel_bg_4", 225 , 65, 5);
        	tBgSubGoldBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBgSubGoldBg.SetWH(418, 41);
			
			//「 将会消耗以下宝石」
			RgLabel tLabel = RgCreator.CreateText(mWinCont, Lang.inst().Get(2, 422), 225, 65, 6, 22, UIWidget.Pivot.Center);
		}
		
		//换星
		public void AddHuanXing(){
			// Reads the owned count of item 40005 into mCurStoneNum, treating a missing bag entry
			// as 0; DuihuanClick later compares prices against this cached value.
			RDItem tStone = RDBag.GetBagItem(40005);
			if(tStone != null) {
				mCurStoneNum = RDBag.GetBagItem(40005).count;
			} else {
				mCurStoneNum = 0;
			}
			
			mHxCont = UtilG.Destory(mHxCont);
			mHxCont = RgCreator.CreateContainer(mWinCont, "mHxCont");
			//文字、兑换;
			RgLabel tText = RgCreator.CreateText(mHxCont, Lang.inst().Get(2, 423), -233, 214, 10, 26, UIWidget.Pivot.Center);
			//获取宝石数量
			mGemCount = RgCreator.CreateText(mHxCont, Lang.inst().Get(2, 424) + mCurStoneNum, -26, -192, 10, 22, UIWidget.Pivot.Right);
			
			string tText1 = mGemCount.Text;
			// Shifts the icon left by 14 units for each character beyond ten, plus 30. If X reads
			// -26 as passed at creation, a 12-character text gives -26 - 28 - 30 = -84.
			int tPos = UtilG.Int(mGemCount.X) - (tText1.Length - 10) * 14 - 30;
			mStoneIcon = UtilG.Destory(mStoneIcon);
			mStoneIcon = RgCreator.CreateSprite(mHxCont, Path.ITEM_ICON, "icon_award_40005", tPos, -190, 3);
			mStoneIcon.SetScale(0.5f);
			//时间倒计时
            RgLabel tLabel = RgCreator.CreateText(mHxCont, Lang.inst().Get(2, 82), -434, -266, 10, 22);
            tLabel.SetColor(Color.white);
			RgAnimation tTime = RgCreator.CreateAnimation(mHxCont, Path.TIME_ATLAS + "/Time", -320, -266, 7);
			tTime.Play();
			mTxtTime = RgCreator.CreateText(mHxCont, Path.NGUI_FONT_NUM, string.Empty , -305, -266, 10, 24);
			mTxtTime.SetColor(Color.white);
			//兑换按钮
			RgSprite tDuihuanBtnBg = RgCreator.CreateSprite(mHxCont, Path.BASE_ATLAS + "/Base", "bg_3", -68, -261, 2);
			tDuihuanBtnBg.SetWH(100, 66);
			
			RgSprite tDuihuanBtnBgPress = RgCreator.CreateSprite(mHxCont, Path.BASE_ATLAS + "/Base", "btn_3", -68, -261, 3);
			tDuihuanBtnBgPress.SetWH(100, 66);
			// The pressed-state sprite stays hidden and is shown only while the onPress handler
			// reports the button held down.
			tDuihuanBtnBgPress.active = false;
			
			RgSprite tDuihuan = RgCreator.CreateSprite(mHxCont, Path.TEXT_ATLAS + "/Text", "duihuan_1", -68, -261, 9);
			
			UIEventListener tDuihuanLis = tDuihuanBtnBg.GetEventLis();
			tDuihuanLis.onPress += (_obj, _press)=>{
				tDuihuanBtnBgPress.active = _press;
			};
			tDuihuanLis.onClick += DuihuanClick;
			//刷新按钮
			RgSprite tShuaxinBtnBg = RgCreator.CreateSprite(mHxCont, Path.BASE_ATLAS + "/Base", "bg_3", -172, -261, 2);
			tShuaxinBtnBg.SetWH(100, 66);
			
			RgSprite tShuaxinBtnBgPress = RgCreator.CreateSprite(mHxCont, Path.BASE_ATLAS + "/Base", "btn_3", -172, -261, 3);
			tShuaxinBtnBgPress.SetWH(100, 66);
			tShuaxinBtnBgPress.active = false;
			
			RgSprite tShuaxin = RgCreator.CreateSprite(mHxCont, Path.TEXT_ATLAS + "/Text", "shuaxin_2", -172, -261, 9);
			
			UIEventListener tShuaxinLis = tShuaxinBtnBg.GetEventLis();
			tShuaxinLis.onPress += (_obj, _press)=>{
				tShuaxinBtnBgPress.active = _press;
			};
			tShuaxinLis.onClick += ShuaxinClick;
			
			// Fills the item grid and the countdown; mTxtTime must already exist at this point,
			// because UpdateHxItem writes to it.
			UpdateHxItem();
			
		}
		
		//兑换
		private void DuihuanClick(GameObject _obj){
			// Nothing selected, so only a prompt is shown and no request is sent.
			if(mCurSelectItem == null) {
				UWinTool.ShowTextPrompt(mWinCont, Lang.inst().Get(2, 425), 10);
				return;
			}
			
			UWinTool.ShowSubmitAlert(mWinCont, Lang.inst().Get(2, 426), 10, delegate() {
				UtilG.Log("mCurSelectItem.nnum = " + mCurSelectItem.nnum + ", mCurStoneNum = " + mCurStoneNum);
				// Checks the price against the cached stone count only after confirmation; if the
				// price is higher a prompt is shown instead of the r2 request carrying the entry
				// id.
				if(mCurSelectItem.nnum <= mCurStoneNum) {
					RgNetwork.SendHttp(mRt, "action", "&key=r2&a=" + mCurSelectItem.id, 2);
				} else {
					UWinTool.ShowTextPrompt(mWinCont, Lang.inst().Get(2, 427), 10);
				}
			}, null, (int)TiShiType.DuiHuan);
		}
		
		//刷新
		private void ShuaxinClick(GameObject _obj){
			// Rebuilds the refresh sub-panel at depth 5 on every click, so reopening it redraws it
			// from the current cd, gold and item counts.
			mUpdateWinPanel = UtilG.Destory(mUpdateWinPanel);
			mUpdateWinPanel = RgCreator.CreateContainer(mWinCont, "mUpdateWinPanel");
			mUpdateWinPanel.SetPanel(false).depth = 5;
			//背景
			UtilUI.CreateCoverLayer(mUpdateWinPanel, 96u);
			RgSprite tBg = RgCreator.CreateSprite(mUpdateWinPanel, Path.BASE_ATLAS + "/Base", "panel_bg_7", 0, 0, 0, UIWidget.Pivot.Center);
        	tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(460, 280);
			tBg.GetCollider();
			
			RgSprite tBg2 = RgCreator.CreateSprite(mUpdateWinPanel, Path.BASE_ATLAS + "/Base", "panel_bg_1", 0, 0, 2, UIWidget.Pivot.Center);
        	tBg2.SetStyle(UIBasicSprite.Type.Sliced);
			tBg2.SetWH(400, 170);
			RgSprite tBg1 = RgCreator.CreateSprite(mUpdateWinPanel, Path.BASE_ATLAS + "/Base", "panel_bg_2", 0, 0, 1, UIWidget.Pivot.Center);
        	tBg1.SetStyle(UIBasicSprite.Type.Sliced);
			tBg1.SetWH(428, 190);
			//红色框
			RgSprite tRed = RgCreator.CreateSprite(mUpdateWinPanel, Path.BASE_ATLAS + "/Base", "bg_3", 120, 20, 10, UIWidget.Pivot.Center);
			tRed.SetColor(96u);
			tRed.GetCollider();
			tRed.active = false;
			
			RgSprite tRed1 = RgCreator.CreateSprite(mUpdateWinPanel, Path.BASE_ATLAS + "/Base", "bg_3", 120, -48, 10, UIWidget.Pivot.Center);
			tRed1.SetColor(96u);
			tRed1.GetCollider();
			tRed1.active = false;
			
			RgLabel tLabel = RgCreator.CreateText(mUpdateWinPanel, string.Empty, -186, 67, 23);
			// A cd above zero shows in green. Zero or below shows in red and uncovers both red
			// covers, which disables both refresh options at once.
			if(Dt.inst.dConvert.cd > 0) {
				tLabel.Text = Lang.inst().Get(2, 428) + "[00ff00]" + Dt.inst.dConvert.cd + "[-]"; 
			} else {
				tRed.active = true;
				tRed1.active = true;
				tLabel.Text = Lang.inst().Get(2, 428) + "[ff0000]" + Dt.inst.dConvert.cd + "[-]"; 
			}
			tLabel.SetShadow(255u, 1, 1);
			RgSprite tGemIcon = RgCreator.CreateSprite(mUpdateWinPanel, Path.BASE_ATLAS + "/Base", "gem_icon", -155, 20, 5);
			tGemIcon.SetScale(0.8f);
			//当前宝石数量
			RgLabel tGemCount = RgCreator.CreateText(mUpdateWinPanel, Path.NGUI_FONT_NUM, string.Empty, -108, 20, 23, 22, UIWidget.Pivot.Left);
			// Too little dCub.g for fgold shows the count in red and covers only the first button.
			if(Dt.inst.dCub.g >= Dt.inst.dConvert.fgold) {
				tGemCount.Text = "[00ff00]" + Dt.inst.dCub.g + "[-]" + "/" + Dt.inst.dConvert.fgold; 
			} else {
				tRed.active = true;
				tGemCount.Text = "[ff0000]" + Dt.inst.dCub.g + "[-]" + "/" + Dt.inst.dConvert.fgold; 
			}
			tGemCount.SetShadow(255u, 1, 1);
			//物品图标
			RgSprite tItemIcon = RgCreator.CreateSprite(mUpdateWinPanel, Path.ITEM_ICON, "icon_award_40011", -155, -48, 5);
			tItemIcon.SetScale(0.8f);
			//拥有记忆物品数量
			RgLabel tItemCount = RgCreator.CreateText(mUpdateWinPanel, Path.NGUI_FONT_NUM, string.Empty, -108, -48, 23, 26);
			// Too few of item 40011 for fnum covers only the second button, so each option depends
			// on its own resource.
			if(RDBag.GetBagItem(40011).count >= Dt.inst.dConvert.fnum) {
				tItemCount.Text = "[00ff00]" + RDBag.GetBagItem(40011).count + "[-]" + "/" + Dt.inst.dConvert.fnum; 
			} else {
				tRed1.active = true;
				tItemCount.Text = "[ff0000]" + RDBag.GetBagItem(40011).count + "[-]" + "/" + Dt.inst.dConvert.fnum; 
			}
			tItemCount.SetShadow(255u, 1, 1);
			//立即刷新按钮
			RgSprite tBgButton01 = RgCreator.CreateSprite(mUpdateWinPanel, Path.BASE_ATLAS + "/Base", "bg_3", 120, 20, 4);
			RgSprite tLf  = RgCreator.CreateSprite(mUpdateWinPanel, Path.TEXT_ATLAS + "/Text", "shuaxin_2", 120, 20, 6);
			RgSprite tPress1 = RgCreator.CreateSprite(mUpdateWinPanel, Path.BASE_ATLAS + "/Base", "btn_3", 120, 20, 5);
			tPress1.active = false;
			
			UIEventListener tLis = tBgButton01.GetEventLis();
			tLis.onClick += (_obj1) => {
				// First option sends r4 with a=1, second option sends r4 with a=2; both use
				// request code 4.
				RgNetwork.SendHttp(mRt, "action", "&key=r4&a=" + 1, 4);
			};
			tLis.onPress += (_obj1, _press) => {
				tPress1.active = _press;
			};
			
			RgSprite tBgButton02 = RgCreator.CreateSprite(mUpdateWinPanel, Path.BASE_ATLAS + "/Base", "bg_3", 120, -48, 4);
			RgSprite tRf = RgCreator.CreateSprite(mUpdateWinPanel, Path.TEXT_ATLAS + "/Text", "shuaxin_2", 120, -48, 6);
			RgSprite tPress2 = RgCreator.CreateSprite(mUpdateWinPanel, Path.BASE_ATLAS + "/Base", "btn_3", 120, -48, 5);
			tPress2.active = false;
			
			UIEventListener tLis1 = tBgButton02.GetEventLis();
			tLis1.onClick += (_obj1) => {
				RgNetwork.SendHttp(mRt, "action", "&key=r4&a=" + 2, 4);
			};
			tLis1.onPress += (_obj1, _press) => {
				tPress2.active = _press;
			};
			//关闭按钮
			RgSprite tClose = RgCreator.CreateSprite(mUpdateWinPanel, Path.BASE_ATLAS + "/Base", "close_btn", 180, 130, 3);
			UIEventListener tCloseLis = tClose.GetEventLis();
			tCloseLis.onClick += (_obj1) => {
				CloseUpdateWinPanel();
			};
		}
		
		//关闭二级窗口
		public void CloseUpdateWinPanel() {
			mUpdateWinPanel = UtilG.Destory(mUpdateWinPanel);
		}
		
		/** 刷新数数据发送*/
		public void UpdateHxItem(){
			//当前重置后先把选择的清空
			mCurSelectItem = null;
			
			// Drops the selection before rebuilding, because the old cell and its hook are
			// destroyed with mHxPetCont.
			RDItem tStone = RDBag.GetBagItem(40005);
			if(tStone != null) {
				mCurStoneNum = RDBag.GetBagItem(40005).count;
			} else {
				mCurStoneNum = 0;
			}
			UtilG.Log("tStone ========== " + mCurStoneNum);
			mHxPetCont = UtilG.Destory(mHxPetCont);
			mHxPetCont = RgCreator.CreateContainer(mWinCont, "mHxPetCont");
			//物品队列上容器
			RgContainer tMask = UtilUI.CreateMask(mHxPetCont, new Vector3(-233, 15, 0), new Vector4(0, 0, 400, 346));
			
			//不会占位置
			List<RDYuShenTan.CTs> tTs = Dt.inst.dConvert.ts;
			// Lays entries out four per row: x = -142 + (i % 4) * 95, y = 127 - (i / 4) * 126, so
			// entry 5 lands at (-47, 1).
			for(int i=0;i<tTs.Count;i++){
				RgContainer tCont = RgCreator.CreateContainer(tMask, "tCont", -142 + i % 4 * 95, 127 - i / 4 * 126);
				RDYuShenTan.CTs tData = tTs[i];
				if(tData.kind == EType.T_Items){
					RDItem tPet = RDItem.GetById(tData.iid);
					// Sets the count on the item returned by GetById to the entry's gnum so the
					// icon and the "x" label show that amount.
					tPet.count=tData.gnum;
					RgContainer tItemCont =UtilIcon.GetItemIcon(tCont, tPet);
					RgLabel tCountTxt=RgCreator.CreateText(tItemCont, Path.NGUI_FONT_NUM, "x" + tPet.count, 23+10, -26, 10, 22, UIWidget.Pivot.Right);
					tCountTxt.SetMaxWidthAndHeight(65, 22);
					
				}
				else if(tData.kind == EType.T_Units){
					RDUnit tPet = RDUnit.GetBaseByKindId(tData.iid);
					tPet.lv = 1;
					UtilIcon.GetUnitIconTwo(tPet, tCont, 0, 0, 5, 1f, 3);
				}
				//显示私有点
				RgSprite tPointIcon = RgCreator.CreateSprite(tCont, Path.ITEM_ICON, "icon_award_40005", -25 , -62, 3);
				tPointIcon.SetScale(0.5f);
				RgLabel tPointCount = RgCreator.CreateText(tCont, Path.NGUI_FONT_NUM, string.Empty + tData.nnum, -5 , -62, 10);
				tPointCount.SetColor(Color.white);
				
				RgSprite tBg = RgCreator.CreateSprite(tCont, Path.BASE_ATLAS + "/Base", "bg_white", 0, 0, depth:10);
				tBg.SetWH(90, 90);
				tBg.SetColor(1u);
				tBg.SetDragScroll(tMask.parent.tf, UIScrollView.Movement.Vertical, 100f);
				// Entries with flag 1 get a cover and no press handler, so they cannot be
				// selected.
				if(tData.flag == 1) {
					RgSprite tHot = RgCreator.CreateSprite(tCont, Path.BASE_ATLAS + "/Base", "head_bg_2", 0, 0, 12);
					tHot.SetWH(82, 82);
					tHot.SetColor(96u);
					tHot.GetCollider();
					
					RgSprite tYigoumai = RgCreator.CreateSprite(tCont, Path.TEXT_ATLAS + "/Text", "yigoumai", 0, 0, depth:13);
					tYigoumai.SetScale(0.8f);
					
				}else{
					List<object> tParams=new List<object>();
					tParams.Add(tData);
					tParams.Add(tCont);
					UIEventListener tLis = tBg.GetEventLis();
					tLis.parameter=tParams;
					//声明一个物品描述窗口
					RgContainer tDescCont=null;
					// Runs on press and again on release. The first call moves the hook to this
					// cell and selects it; the release sees the same id and changes nothing. For
					// units a card opens on press; for items the description opens on press and is
					// destroyed on release.
					tLis.onPress+=(_obj, _press)=>{
						if(mCurSelectItem != null) {
							if(tData.id != mCurSelectItem.id) {
								List<object> tParams1 = (List<object>)RgView.GetListener(_obj).parameter;
								RDYuShenTan.CTs tData1 = (RDYuShenTan.CTs)tParams1[0];
								RgContainer tCont1 = (RgContainer)tParams1[1];
								
								mHook = UtilG.Destory(mHook);
								mHook = RgCreator.CreateSprite(tCont, Path.BASE_ATLAS + "/Base", "hook_1", 16,-16, 23);
								
								mCurSelectItem = tData;
							}
						} else {
							List<object> tParams1 = (List<object>)RgView.GetListener(_obj).parameter;
								RDYuShenTan.CTs tData1 = (RDYuShenTan.CTs)tParams1[0];
								RgContainer tCont1 = (RgContainer)tParams1[1];
							
							mHook = UtilG.Destory(mHook);
							mHook = RgCreator.CreateSprite(tCont, Path.BASE_ATLAS + "/Base", "hook_1", 16,-16, 23);
							mCurSelectItem = tData;
						}
						
						if(tData.kind==EType.T_Units){
							if(_press)
								UWinTool.ShowMonsterCard(mWinCont, null, null, 1, 1, 0, 0, (int)WinDepth.v10, RDUnit.GetBaseByKindId(tData.iid));
						}else if(tData.kind==EType.T_Items){
							if(_press){
								tDescCont=UtilG.Destory(tDescCont);
								tDescCont=UWinTool.ItemDesc(mWinCont, RDItem.GetById(tData.iid), -175, -100);
								tDescCont.SetPanel(false).depth=5;
							}
							else{
								tDescCont=UtilG.Destory(tDescCont);
							}
						}
					};
				}
			}
			// tDay holds whole hours. More than 24 shows whole days instead of a countdown: 100000
			// seconds is 27 hours, shown as 1 day. 90000 seconds is 25 hours and also shows as 1
			// day, but 89999 seconds is 24 hours and counts down.
			int tDay=Dt.inst.dConvert.time/3600;
			UtilG.Log("tDay================"+tDay);
			if(tDay>24)
                mTxtTime.Text=Dt.inst.dConvert.time/86400+Lang.inst().Get(2, 87);
			else
			    UtilUI.CountDown(mHxCont, Dt.inst.dConvert.time, mTxtTime, delegate(){
			    	UtilG.Log("倒计时结束，可以重置了！");
			    }, false);
		}
		
		/** 点击物品*/
		private void ClickItem(GameObject _obj){
			// Selects without the same-id check: it moves the hook to the cell stored in the
			// listener parameter and records its entry.
			List<object> tParams = (List<object>)RgView.GetListener(_obj).parameter;
			RDYuShenTan.CTs tData = (RDYuShenTan.CTs)tParams[0];
			RgContainer tCont = (RgContainer)tParams[1];
			mHook = UtilG.Destory(mHook);
			mHook = RgCreator.CreateSprite(tCont, Path.BASE_ATLAS + "/Base", "hook_1", 16, -16, 23);
			mCurSelectItem = tData;
			
		}
		
		/// <summary>
		/// Refreshes only the stone count label and its icon position after an r2 exchange, using
		/// the same offset formula as AddHuanXing; the grid itself is redrawn separately.
		/// </summary>
		public void UpdateHxForR2() {
			RDItem tStone = RDBag.GetBagItem(40005);
			if(tStone != null) {
				mCurStoneNum = RDBag.GetBagItem(40005).count;
			} else {
				mCurStoneNum = 0;
			}
			mGemCount.Text = Lang.inst().Get(2, 424) + mCurStoneNum;
			string tText = mGemCount.Text;
			int tPos = UtilG.Int(mGemCount.X) - (tText.Length - 10) * 14 - 30;
			mStoneIcon = UtilG.Destory(mStoneIcon);
			mStoneIcon = RgCreator.CreateSprite(mHxCont, Path.ITEM_ICON, "icon_award_40005", tPos, -190, 3);
			mStoneIcon.SetScale(0.5f);
		}
		
		
		
		
		/** 获取宝石拥有数量*/
		private int GetTypeProNum(int _type){
			// Maps types 0 to 4 onto items 40005 to 40009. An unknown type or a missing bag entry
			// yields 0.
			int tGemNum = 0;
			switch(_type){
				case 0:
					if(RDBag.GetBagItem(40005) != null)
						tGemNum = RDBag.GetBagItem(40005).count;
					break;
				case 1:
					if(RDBag.GetBagItem(40006) != null)
						tGemNum = RDBag.GetBagItem(40006).count;
					break;
				case 2:
					if(RDBag.GetBagItem(40007) != null)
						tGemNum = RDBag.GetBagItem(40007).count;
					break;
				case 3:
					if(RDBag.GetBagItem(40008) != null)
						tGemNum = RDBag.GetBagItem(40008).count;
					break;
				case 4:
					if(RDBag.GetBagItem(40009) != null)
						tGemNum = RDBag.GetBagItem(40009).count;
					break;
			}
			return tGemNum;
		}
		
		
//——————————————————————————————拆解界面	
		
		/** 拆解界面*/
		public void AddJieSan(){
			// Builds the dismantle footer, then AddJsUi and AddJsPets. The gold label has to exist
			// before AddJsUi writes to it.
			mJsCont=UtilG.Destory(mJsCont);
			mJsCont=RgCreator.CreateContainer(mWinCont, "mJsCont");

			//需要金币数（default value:0）
			mJsNeedGoldTxt=RgCreator.CreateText(mJsCont, Lang.inst().Get(2, 429)+0, 5, -261 ,10, 22, UIWidget.Pivot.Left);
			mJsNeedGoldTxt.SetColor(Color.white);
			RgSprite tGoldIcon = RgCreator.CreateSprite(mJsCont, Path.BASE_ATLAS + "/Base", "gold_icon", 115f, -261f, 4, UIWidget.Pivot.Center);
			tGoldIcon.SetScale(0.5f);
			
			RgSprite tBg = RgCreator.CreateSprite(mJsCont, Path.BASE_ATLAS + "/Base", "bg_3", 370 , -261 ,2);
			RgSprite tTxt = RgCreator.CreateSprite(mJsCont, Path.TEXT_ATLAS + "/Text", "chaijie_1" , 370 , -261 ,9);
			
			UIEventListener tLis=tBg.GetEventLis(true, true);
			tLis.onClick+=(_go)=>{
				// The gold check (against dCub.s) runs before the empty-queue check, so with a
				// nonzero fee and too little gold the gold prompt wins.
				if(mJsNeedGoldCout>Dt.inst.dCub.s){
					UWinTool.ShowTextPrompt(mWinCont, Lang.inst().Get(2, 212));
					return;
				}
				if(mChouseJsPet != null) {
					if(mChouseJsPet.Count <= 0) {
						UWinTool.ShowTextPrompt(mWinCont, Lang.inst().Get(2, 431));
						return;
					}
					
					UWinTool.ShowSubmitAlert(mWinCont, Lang.inst().Get(2, 432), 10, delegate(){
						string tkids = string.Empty;
						// Joins the queued ids with commas and no trailing comma; ids 11, 12 and
						// 13 become "11,12,13" for the r3 request.
						for(int i=0;i<mChouseJsPet.Count;i++){
							if(i + 1 == mChouseJsPet.Count)
								tkids += mChouseJsPet[i].id;
							else 
								tkids += mChouseJsPet[i].id + ",";
						}
					
						RgNetwork.SendHttp(mRt, "action", "&key=r3&b=" + tkids, 3);
					},null, (int)TiShiType.JieSan);
				}
			};
			AddJsUi();
			AddJsPets();
		}
		
		/** 添加拆解界面二级面板，选择的宠物头像部分，物品*/
		public void AddJsUi(){
			// Redraws the queued icons and recomputes the gain from scratch each time, while the
			// gold total comes from the field that ChouseJsPet and DeleteJsPet maintain.
			mJsPetCont=UtilG.Destory(mJsPetCont);
			mJsPetCont=RgCreator.CreateContainer(mWinCont, "mJsPetCont");

			// For a non-null list the Count test always holds, so the else branch runs only when
			// the list is null.
			if(mChouseJsPet != null && mChouseJsPet.Count >= 0) {
				for(int i=0;i<mChouseJsPet.Count;i++){
					// Clicking a queued icon calls DeleteJsPet, which removes that pet from the
					// queue.
					UtilIcon.GetUnitIconTwo(mChouseJsPet[i], mJsPetCont, 71 + i * 82 - 10, 198, 5, 1f, 0, DeleteJsPet) ;
				}
				
				
				mJsAllNum = 0;
				for(int i=0;i<mChouseJsPet.Count;i++) {
					mJsAllNum += ResolveNum(mChouseJsPet[i]);
				}
			} else {
				mJsAllNum = 0;
				mJsNeedGoldCout = 0;
			}
			mJsNeedGoldTxt.Text = Lang.inst().Get(2, 429)+mJsNeedGoldCout;
			mJsLabel.Text = "x" + mJsAllNum;
		}
		
		/** 拆解选择的宠物队列*/
		public void AddJsPets(){
			// Only fills the list once the dismantle pane exists (mJsCont); cells are built with a
			// delay, so mHookDic is empty until they appear.
			mJsPetListCont=UtilG.Destory(mJsPetListCont);
			mJsPetListCont=RgCreator.CreateContainer(mWinCont, "mJsPetListCont");

			mHookDic.Clear();
			
			if(mJsCont != null){
				List<RDUnit> tPetList = null;
				if(Dt.inst.dPetTest.unitList != null)
					tPetList = UWinTool.SortUnit(Dt.inst.dPetTest.unitList);//按石化值排序
				
				RgContainer tBar=UtilUI.SetScrollBar(mWinCont, 220, 10);
				tBar.X=425;
				tBar.Y=-75;
				UIScrollBar tScroll=tBar.go.GetComponent<UIScrollBar>();
				
				RgContainer tMask=UtilUI.CreateMask(mJsPetListCont, new Vector3(210, -75, 0), new Vector4(0, 0, 430, 225));
				int count = tPetList.Count;
				int maxCol=4;
				RgSprite tBgMask = RgCreator.CreateSprite(tMask, Path.BASE_ATLAS + "/Base", "bg_white", 0f, 105f, 4, UIWidget.Pivot.Top);
				tBgMask.SetStyle(UIBasicSprite.Type.Sliced);
				tBgMask.SetColor(1u);
				// Background height follows row count count / 4 + 1: 13 pets give 4 rows and 360,
				// and 8 pets give 3 rows, which keeps the 250 minimum.
				if(count / maxCol + 1 > 3)
					tBgMask.SetWH(394, (count / maxCol + 1) * 90);
				else
					tBgMask.SetWH(394, 250);
				tBgMask.SetDragScroll(tMask.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring, tScroll);
				for(int i=0;i<tPetList.Count;i++){
					// Each cell is built (i+1)*0.03 seconds later, so cell 9 appears at 0.3 s. The
					// index comes from the passed parameter rather than the shared loop variable,
					// which would hold its final value by the time the delegate runs.
					tMask.RegisterDelay(delegate(object[] _obj){
						int _index = (int) _obj[0];
						RDUnit tPet=RDUnit.GetBaseByKindId(tPetList[_index].kindId);
						RgContainer tHead = null;
						// Leader, locked or defence pets, and any pet whose base form has fewer
						// than 3 stars, get a lock icon and a dark frame with no click callback,
						// so they cannot be queued.
						if(tPetList[_index].leader || tPetList[_index].locked || tPetList[_index].defence || tPet.star < 3){
							
							// Grid position: x = -148 + (i % 4) * 100, y = 60 - (i / 4) * 100, so
							// index 6 sits at (52, -40).
							tHead = UtilIcon.GetUnitIconTwo(tPetList[_index], tMask, -148 + _index % maxCol * 100, 60 - _index / maxCol * 100, 5, 1f, 2);
							
							RgSprite tIconLv=RgCreator.CreateSprite(tHead, Path.BASE_ATLAS + "/Base", "lock_3", 26f, 22f, depth: 12);
							
							RgSprite tBg = RgCreator.CreateSprite(tHead, Path.BASE_ATLAS + "/Base", "frame_3", 0 , 0, 13);
							tBg.SetColor(Color.black);
							tBg.SetAlpha(0.5f);
						}else{
							tHead = UtilIcon.GetUnitIconTwo(tPetList[_index], tMask, -148 + _index % maxCol * 100, 60 - _index / maxCol * 100, 5, 1f, 2, ChouseJsPet);
						}
						RgSprite tHookIcon = RgCreator.CreateSprite(tHead, Path.BASE_ATLAS + "/Base", "hook_1", -18,22,10);
						tHookIcon.active=false;
						mHookDic.Add(tPetList[_index].id, tHookIcon);
					},(i+1)*0.03f, i);
				}
			}
		}
		
		
		//算出拆解某宠物能得到多少记忆
		private int ResolveNum(RDUnit _unit){
			// Base forms below 3 stars yield 0. Otherwise the result is the base value for the
			// base star (3 gives 20, 4 gives 50, 5 gives 200, 6 gives 600), plus one cost for each
			// star gained, plus 50 if the pet woke.
			RDUnit tBaseUnit = RDUnit.GetBaseByKindId(_unit.kindId);
			if(tBaseUnit.star < 3){
				UtilG.LogWarning("只有胎生3星以上才能拆解");
				return 0;
			}
			int tNum = 0;
			//每星级获得记忆基础值
			int[] tBaseResolveNum = { 0,0,20,50,200,600,0};
			//每次升星要拆解的记忆消耗
			Dictionary<int,int[]> tUpStarCost = new Dictionary<int, int[]>(){{3,new int[]{30,100,375,1575}},
																			 {4,new int[]{100,375,1575}},
																			 {5,new int[]{500,2100}},
																			 {6,new int[]{1800}}};
			 //换星记忆
			int tWakeNum = 50;
			
			tNum += tBaseResolveNum[tBaseUnit.star - 1];
			UtilG.Log(_unit.name + "baseNum = "+ tNum);
			// Example: a base 3-star pet now at 5 stars, with wake data, gives 20 + 30 + 100 + 50
			// = 200.
			for(int i = 0; i < _unit.star - tBaseUnit.star;i++){
				tNum += tUpStarCost[tBaseUnit.star][i];
			}
			UtilG.Log(_unit.name + "upStarNum = "+ (tNum - tBaseResolveNum[tBaseUnit.star - 1]));
			if(_unit.wakeFromData != null||_unit.wakeFromID!=0){
				tNum += tWakeNum;
				UtilG.Log(_unit.name + "wakeNum = " + tWakeNum);
			}
			return tNum;
		}
		
		/** 选择要拆解的宠物*/
		private void ChouseJsPet(GameObject _go){
			// Reads the unit from the third slot of the listener parameter and toggles it: pets
			// not yet queued are added and pets already queued are removed. Membership is checked
			// by id.
			List<object> tParam = (List<object>)RgView.GetListener(_go).parameter;
			RDUnit tUnit = (RDUnit)tParam[2];
			UtilG.Log("选择了这个冲--------====================" + tUnit.name);
			
			bool tOrChouse = false;
			for(int i=0;i<mChouseJsPet.Count;i++) {
				if(mChouseJsPet[i].id == tUnit.id) {
					tOrChouse = true;
					break;
				}
			}
			
			if(!tOrChouse) {
				// Blocks a fifth pet before any state changes, so the queue and the gold fee stay
				// consistent.
				if(mChouseJsPet != null && mChouseJsPet.Count >= 4) {
					UWinTool.ShowTextPrompt(mWinCont, Lang.inst().Get(2, 433));
					return;
				}
				mChouseJsPet.Add(tUnit);
				// The fee uses the pet's current star, and the matching subtraction uses that same
				// star, so the total stays balanced.
				mJsNeedGoldCout += mJsGoldCount[tUnit.star];
				//刷新面板
				AddJsUi();
				//重新修改勾
				if(mHookDic.ContainsKey(tUnit.id)){
					mHookDic[tUnit.id].active = true;
				}
			} else {
				// AddJsUi is rerun after each change so the slots and gain match the queue, then
				// the hook on the list cell is shown or hidden.
				mChouseJsPet.Remove(tUnit);
				mJsNeedGoldCout -= mJsGoldCount[tUnit.star];
				//刷新面板
				AddJsUi();
				//重新修改勾
				if(mHookDic.ContainsKey(tUnit.id)){
					mHookDic[tUnit.id].active = false;
				}
			}
		}
		
		/** 删掉拆解队列中的某只宠物*/
		private void DeleteJsPet(GameObject _go){
			// Removes the pet by id, hides its list hook, subtracts its star fee and redraws the
			// queue.
			List<object> tParam = (List<object>)RgView.GetListener(_go).parameter;
			RDUnit tUnit = (RDUnit)tParam[2];
			UtilG.Log("删除了了这个冲--------====================" + tUnit.name);
			for(int i=0;i<mChouseJsPet.Count;i++) {
				if(mChouseJsPet[i].id == tUnit.id) {
					mChouseJsPet.Remove(mChouseJsPet[i]);
				}
			}
			
			if(mHookDic.ContainsKey(tUnit.id)){
				mHookDic[tUnit.id].active = false;
			}
			mJsNeedGoldCout -= mJsGoldCount[tUnit.star];
			//刷新面板
			AddJsUi();
		}
		
		
		/** 拆解数据发送*/
		public void UpdateJsUIForR3(){
			
			// The fee resets and the dismantled pets leave the local unit list before the queue is
			// cleared, because RemovePetData reads that queue; both panes are then rebuilt from
			// the trimmed data.
			mJsNeedGoldCout=0;
			RemovePetData(mChouseJsPet);
			mChouseJsPet.Clear();
			AddJsUi();
			AddJsPets();
		}
		
		/// <summary>
		/// Returns early when there is no unit data. For each queued pet it removes matching ids
		/// from unitList, and once k reaches the queue length the inner scan stops.
		/// </summary>
		private void RemovePetData(List<RDUnit> _list){
			if(Dt.inst.dPetTest == null || Dt.inst.dPetTest.unitList == null)
				return;
			int tNum = _list.Count;
			int k = 0;
			for(int i=0;i<tNum;i++){
				for(int j=0;j<Dt.inst.dPetTest.unitList.Count;j++){
					if(Dt.inst.dPetTest.unitList[j].id==_list[i].id){
						Dt.inst.dPetTest.unitList.Remove(Dt.inst.dPetTest.unitList[j]);
						k++;
						if(k >= tNum)
							break;
					}
				}
			}
		}
//———————————————————————————————以上拆解界面		

		public override void CloseWin(GameObject _go){
			// Teardown waits for the closing effect: the base close, removal from UMain, the
			// UpdateInitial(false) refresh and background removal all run in its callback.
			UtilUI.SetWinNewEffect3(mWinCont, delegate() {
				base.CloseWin(_go);
				mRt.RemoveWinPetResolve();
				mRt.UpdateInitial(false);
	            mRt.RemoveUBg();
			});
        }
    }
}
