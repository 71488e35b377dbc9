/*
 * Builds a pay window out of NGUI sprites, textures and labels, and handles the steps of buying an
 * entry through the platform SDK. Init builds the static frame and sends a "payratio" HTTP
 * request. UpdateFirstPayCont rebuilds the grid of entries from Dt.inst.dPayradio.fs and, when
 * mIsboolVip is true, a VIP progress panel. Clicking an entry stores it in mChousePay, shows a
 * confirm alert and, on confirm, sends an "action" request; PayStart later hands mChousePay's
 * fields to the SDK. Layout heights and button counts all depend on one flag taken from dCub.idfa
 * in Init.
 */
using UnityEngine;
using mivitia.VeldeTor;
using System;

namespace mivitia.VeldeTor{
	/// <summary>
	/// Pay popup built on UWin; the close button goes through the CloseWin override, so closing
	/// also tears down the root's state and moves the camera.
	/// </summary>
	public class UWinFirstPay : UWin{

		/// <summary>
		/// Root passed to Init; it sends the payratio request and removes this window or opens
		/// other windows.
		/// </summary>
		public UMain 				mRt;
		public RgContainer			mWinCont;
		public RgContainer			mAwardCont;
		public RgContainer			mItemCont;
		public RgContainer			mMask;
		public RgContainer			mBtnCont;
		/// <summary>
		/// These two highlight sprites exist only after AddTypeBtn has run, and ClickTypeBtn moves
		/// them, so the buttons must be built before a click.
		/// </summary>
		private RgSprite			mBtnSelectBg;
		private RgSprite			mBtnSelectBtn;
		public RgContainer			mInfoContainer;
		/// <summary>
		/// Input-blocking overlay that exists only while a payment is pending under the ElmeroIOS
		/// SDK; it is null otherwise.
		/// </summary>
		private RgContainer			mPayMaskCont;
		/// <summary>
		/// Index of the selected type button (0 or 1), set by ClickTypeBtn and used to place the
		/// highlight.
		/// </summary>
		private int					mType;
		private RgLabel				mGemLabel;
		private RgContainer			mVipCont;
		/// <summary>
		/// Last gem value shown, kept so UpdateGemLabel can scroll from the old number to the new
		/// one.
		/// </summary>
		private int					gemNum				= 0;
		/// <summary>
		/// True unless dCub.idfa is 1; it decides whether the VIP panel is shown and how tall the
		/// list area is.
		/// </summary>
		private bool				mIsboolVip;
		/// <summary>
		/// Entry picked in PayFunc; PayStart reads it, so a PayFunc must come before any PayStart.
		/// </summary>
		private  DNetPayradio.Fs 	mChousePay;
		public UWinFirstPay (){}

		/// <summary>
		/// Builds only the frame and requests data; the purchase entries appear later, when
		/// UpdateFirstPayCont runs.
		/// </summary>
		public override void Init (UMain _uMain){
			base.Init(_uMain);

			mRt = _uMain;

			UtilG.Log("打开了首冲===============");
			// The flag must be set before AddStatic, because the background height there depends
			// on it.
			if(Dt.inst.dCub.idfa == 1)
			{
				mIsboolVip = false;
			}else{
				mIsboolVip = true;
			}

			AddStatic();
			RgNetwork.SendHttp(mRt,"payratio",string.Empty);

		}

		/// <summary>
		/// Destroys any earlier mWinCont first, so calling it again rebuilds the frame instead of
		/// stacking a second one.
		/// </summary>
		private void AddStatic(){

			mWinCont = UtilG.Destory(mWinCont);
			mWinCont = RgCreator.CreateContainer(this, "mWinCont", 0f, 0f);

			UtilUI.CreateCoverLayerBg(mWinCont, 1f);

			// gemNum is seeded first, so the first UpdateGemLabel only creates the label and
			// gemNum already holds the current value.
			gemNum = Dt.inst.dCub.g;
			UpdateGemLabel();
			

			RgTexture _panel_0 = RgCreator.CreateTexture(mWinCont, "internalNGUI/Textures/panel_0", "panel_0", 0, -34, 1);
			_panel_0.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(53, 35, 53, 125));
			_panel_0.SetWH(905, 564);
			_panel_0.GetCollider();
			UtilUI.WinScaleEffect(mWinCont, _panel_0);

			RgTexture _lihui_1 = RgCreator.CreateTexture(mWinCont, "internalNGUI/Textures/lihui_1", "lihui_1", 394, -193, 4);
			// Both backgrounds share a bottom edge: -89 - 410/2 = -294 and -44 - 500/2 = -294, so
			// the VIP layout only frees space at the top for the VIP bar.
			if(mIsboolVip){
				RgSprite _panel_bg_2 = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "panel_bg_2", 0, -89, 2);
				_panel_bg_2.SetStyle(UIBasicSprite.Type.Sliced);
				_panel_bg_2.SetWH(860, 410);
			}else{
				RgSprite _panel_bg_2 = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "panel_bg_2", 0, -44, 2);
				_panel_bg_2.SetStyle(UIBasicSprite.Type.Sliced);
				_panel_bg_2.SetWH(860, 500);
			}

			RgSprite _award_title_bg_2 = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base", "award_title_bg", 0, 251, 2);

			RgTexture activity_chongzhi = RgCreator.CreateTexture(mWinCont, "internalNGUI/Textures/activity_chongzhi", "activity_chongzhi",0f, 268, 3);

			RgSprite btn_close = RgCreator.CreateSprite(mWinCont, "internalNGUI/Atlas/Base/Base","close_btn", 400, 280, 10);
			UIEventListener listener = btn_close.GetEventLis(false, true);
			listener.onClick += CloseWin;

		}

		//刷新内容
		public void UpdateFirstPayCont(){
			RemovePayMask();
			AddItem();
			if(mIsboolVip){
				UpdateVipCont();
			}

		}


		//公共-------资源信息
		public void UpdateVipCont(){
			if(mVipCont!=null){
				mVipCont = UtilG.Destory(mVipCont);
			}
			mVipCont = RgCreator.CreateContainer(mWinCont, "mVipCont", 0f, 0f,5);
			//vip
			RgSprite _vip_0 = RgCreator.CreateSprite(mVipCont, "internalNGUI/Atlas/Text/Text", "vip_" + Dt.inst.dPayradio.vip, -385, 196, 3);
			//钻石
			//缺钻石
			string _text = string.Empty;
			int _long = 0;
			Vector2 _ratioScale = Vector2.zero;
			// Three cases: with dPayradio.gold 0 and dCub.l below 20, text 614 shows the VIP 1
			// openGold; at or above vipmax no text is built; otherwise text 613 shows the
			// remainder to the next level.
			if(Dt.inst.dPayradio.gold == 0 && Dt.inst.dCub.l < 20){
				_text = Lang.inst().Get(2, 614, RDVIP.GetVIPInfo(1).openGold);
				_long = RDVIP.GetVIPInfo(1).openGold.ToString().Length;
				// The gem icon moves right 8 units for each extra digit; e.g. a 3-digit amount
				// gives -234 + 16 = -218.
				_ratioScale = new Vector2(-234 + (_long - 1) * 8, 196);
			}else{
				if(Dt.inst.dPayradio.vip >= Dt.inst.dPayradio.vipmax){
					_long = RDVIP.GetVIPInfo(Dt.inst.dPayradio.vipmax).openGold.ToString().Length;
				}else{
					// Example: vip 2, level 3 openGold 500, gold 320 gives a remainder of 180, so
					// _long is 3 and the icon x is -164.2 + 16 = -148.2.
					_text = Lang.inst().Get(2, 613, RDVIP.GetVIPInfo(Dt.inst.dPayradio.vip + 1).openGold - Dt.inst.dPayradio.gold);
					_long = (RDVIP.GetVIPInfo(Dt.inst.dPayradio.vip + 1).openGold - Dt.inst.dPayradio.gold).ToString().Length;
				}
				_ratioScale = new Vector2(-164.2f + (_long - 1) * 8, 196);
			}
			
			RgSprite _gem_icon = RgCreator.CreateSprite(mVipCont, "internalNGUI/Atlas/Base/Base", "gem_icon", _ratioScale.x, _ratioScale.y,5);
			_gem_icon.SetScale(.5f);
			// The hint text and the next-level VIP sprite are drawn only below vipmax.
			if(Dt.inst.dPayradio.vip < Dt.inst.dPayradio.vipmax){
				RgLabel Lab = RgCreator.CreateText(mVipCont, _text, -150, 196, 20, 22, UIWidget.Pivot.Center, 0f, 0xFAECBBFF);
				Lab.SetColor(Color.white.uintValue);
				RgCreator.CreateSprite(mVipCont, "internalNGUI/Atlas/Text/Text", "vip_" + (Dt.inst.dPayradio.vip + 1), 93, 196, 3);
			}
			
			//经验条
			RgContainer tContBar = RgCreator.CreateContainer(mVipCont, "tContBar",0f,0f,5);
			RgSprite _bg_0 = RgCreator.CreateSprite(tContBar, "internalNGUI/Atlas/Base/Base", "panel_box_3", -150, 148);
			_bg_0.SetStyle(UIBasicSprite.Type.Sliced);
			_bg_0.SetWH(516, 50);
			
			RgSprite _tn_b = RgCreator.CreateSprite(tContBar, "internalNGUI/Atlas/Base/Base", "flag_130", -404, 148, 3);
			RgSprite _tn_e = RgCreator.CreateSprite(tContBar, "internalNGUI/Atlas/Base/Base", "flag_130", 108, 148, 3);
			// Turning the right cap 180 degrees on Y mirrors it so it faces the left one.
			_tn_e.tf.localEulerAngles = new Vector3(0, 180, 0);

			RgSprite _progress_bg = RgCreator.CreateSprite(tContBar, "internalNGUI/Atlas/Base/Base", "flag_94", -388, 148,3, UIWidget.Pivot.Left);
			_progress_bg.SetStyle(UIBasicSprite.Type.Sliced);
			_progress_bg.SetWH(480, 25);
			
			RgSprite _progress = RgCreator.CreateSprite(tContBar, "internalNGUI/Atlas/Base/Base", "flag_92", -388, 148, 7, UIWidget.Pivot.Left);
			_progress.SetStyle(UIBasicSprite.Type.Sliced);
			_progress.SetWH(480, 25);
			
			RgLabel _pro_num = RgCreator.CreateText(mVipCont, "NGUI/Font/num", "0/0", -150, 148, 20, 20, UIWidget.Pivot.Center, 0f, 0xFAECBBFF);
			_pro_num.SetColor(Color.white.uintValue);
			_pro_num.SetOutline(Color.black.uintValue);

			RgSprite _tGd = RgCreator.CreateSprite(tContBar, "internalNGUI/Atlas/Base/Base", "flag_129", -391, 148, 4, UIWidget.Pivot.Left);
			_tGd.SetStyle(UIBasicSprite.Type.Sliced);
			float proSize = 0; 
		  
			// At or above vipmax the bar is full and the label shows openGold/openGold for the
			// current level.
			if(Dt.inst.dPayradio.vip >= Dt.inst.dPayradio.vipmax){
				proSize = 1;
				_pro_num.Text = RDVIP.GetVIPInfo(Dt.inst.dPayradio.vip).openGold.ToString() + "/" + RDVIP.GetVIPInfo(Dt.inst.dPayradio.vip).openGold.ToString();
			}else{
				_pro_num.Text = Dt.inst.dPayradio.gold + "/" + RDVIP.GetVIPInfo(Dt.inst.dPayradio.vip + 1).openGold;
				// The float casts avoid integer division; e.g. 320/500 gives 0.64.
				proSize = (float)Dt.inst.dPayradio.gold/(float)RDVIP.GetVIPInfo(Dt.inst.dPayradio.vip + 1).openGold;
			}
			
			// 485 is the full fill width, so 0.64 gives a width of 310.4.
			float  proSlide = proSize * 485;
			_tGd.SetWH(proSlide, 27);

			//买钻石按钮
			RgSprite btnBuyGem = RgCreator.CreateSprite(mVipCont, "internalNGUI/Atlas/Base/Base", "home_btn_firstpay", 195, 163, 7, UIWidget.Pivot.Center);
			UIEventListener btnBuyGem_listener = btnBuyGem.GetEventLis(false, true);
			// Uses base.CloseWin, not the override, so UpdateInitial, RemoveUBg and the camera
			// move are skipped before the activity window opens with kind AwardFirstCharge.
			btnBuyGem_listener.onClick += delegate(GameObject _go) {
				base.CloseWin(_go);
				mRt.RemoveWinFirstPay();


				UWinActivity.ActKind = UWinActivity.Kind.AwardFirstCharge;
				mRt.UpdateWinActivity();
			};
			
			RgSprite ict_bg = RgCreator.CreateSprite(mVipCont, "internalNGUI/Atlas/Base/Base", "bg_3", 340, 160, 7, UIWidget.Pivot.Center);
			RgSprite text_Vip = RgCreator.CreateSprite(mVipCont, "internalNGUI/Atlas/Text/Text", "vip", 340, 160, 8, UIWidget.Pivot.Center);
			UIEventListener btns_listenerVip = ict_bg.GetEventLis(false, true);
			// Same close path as the buy button, but it opens the VIP window instead.
			btns_listenerVip.onClick += delegate(GameObject _go) {
				base.CloseWin(_go);
				mRt.RemoveWinFirstPay();
				mRt.UpdateWinVip();
			};
		}

		//钻石信息显示
		public void UpdateGemLabel(){
			if(mGemLabel == null){
				mGemLabel = UtilIcon.GetResourceIcon(mWinCont, -383, 280, 1, Cf.ItemKindEnum.Gem,Vector3.zero,false);
			}else{
				UtilUI.NumScroll(mGemLabel, gemNum, Dt.inst.dCub.g, Cf.ItemKindEnum.Gem);
			}
			gemNum = Dt.inst.dCub.g;
		}
		

		//奖励购买界面
		public void AddAwrd(){

			// Recreates mAwardCont as an empty container at depth 8 over the frame.
			mAwardCont = UtilG.Destory(mAwardCont);

			mAwardCont = RgCreator.CreateContainer(mWinCont, "mAwardCont", 0f, 0f, 8);
			DNetPayradio _sPayRadio = Dt.inst.dPayradio;
			float _top   	=	0;
		}

		//新手大礼包特价
		public void GetAward(GameObject _go){

		}

		//显示信息
		public void ShowInfo(GameObject _go, bool _isPress){
			
		}

		//购买按钮类型
		public void AddTypeBtn(){

			// Rebuilt on each call; one button when dCub.idfa is 1, two otherwise.
			mBtnCont = UtilG.Destory(mBtnCont);
			mBtnCont = RgCreator.CreateContainer(mWinCont, "mBtnCont", 0f, 0f,3);

			// Placed at 165 + mType*60; with mType 0 this lines up with the first button at y 165.
			mBtnSelectBg = RgCreator.CreateSprite(mBtnCont, "internalNGUI/Atlas/Base/Base", "panel_bg_5", 348, 165 + mType * 60);
			mBtnSelectBg.RY = 180;
			mBtnSelectBtn = RgCreator.CreateSprite(mBtnCont, "internalNGUI/Atlas/Base/Base", "bg_75", 350,165+mType*60, 3);

			int mBtnLength = 0;
			if(Dt.inst.dCub.idfa == 1)
			{
				mBtnLength = 1;
			}else{
				mBtnLength = 2;
			}
			for(int i = 0; i < mBtnLength; i++){
				string str = string.Empty;
				if(i == 0){
					str = "chongzhi_2";
				}else{
					str = "yueka";
				}
				// Buttons stack downward 60 units apart: index 0 at y 165, index 1 at y 105.
				RgSprite _text = RgCreator.CreateSprite(mBtnCont, "internalNGUI/Atlas/Text/Text", str, 348, 165 - i * 60, 5);
				RgSprite _btn= RgCreator.CreateSprite(mBtnCont, "internalNGUI/Atlas/Base/Base", "bg_76", 350,165-i*60, 2);
				UIEventListener listener = _btn.GetEventLis();
				// The index stored here is read back by ClickTypeBtn through the listener.
				listener.parameter = i;
				listener.onClick += ClickTypeBtn;
			}
		}

		/// <summary>
		/// Example: clicking button 1 rebuilds the grid, tweens the background to y 105 over 0.5 s
		/// and moves the button sprite there at once.
		/// </summary>
		private void ClickTypeBtn(GameObject _go){
			int _type = (int)RgView.GetListener(_go).parameter;
			mType = _type;
			AddItem();
			mBtnSelectBg.SetTweenTowardPos(348, 165 - 60 * mType, 0.5f, UITweener.Style.Once);
			mBtnSelectBtn.Y = 165 - 60 * mType;
		}

		//选择购买档位
		public void AddItem(){
			// The clip area matches the background: 730x390 centred at y -89 in the VIP layout,
			// 730x480 at y -44 otherwise.
			mItemCont = UtilG.Destory(mItemCont);
			mItemCont = RgCreator.CreateContainer(mWinCont, "mItemCont", 0f, 0f,3);
			
			if(mIsboolVip){
		
				mMask = UtilUI.CreateMask(mItemCont, new Vector3(-55, -89, 0), new Vector4(0, 0, 730, 390), 4);
			}else{
				mMask = UtilUI.CreateMask(mItemCont, new Vector3(-55, -44, 0), new Vector4(0, 0, 730, 480), 4);
			}
			
			DNetPayradio _sPayRadio = Dt.inst.dPayradio;
			int _data_count = _sPayRadio.fs.Count;
		
			// With no entries the mask is left empty.
			if(_data_count == 0) {
				return;
			}
			int _top = mIsboolVip ? 82 : 128;
			for(int i =0;i < _data_count; i++){
				// Three columns at x -238, 6 and 250, with rows 230 apart; e.g. i = 4 sits at x 6,
				// y 82 - 230 = -148 in the VIP layout.
				RgContainer _item_cont = RgCreator.CreateContainer(mMask, "tItemCont", -238 + i % 3 * 244, _top - i / 3 * 230);
				RgTexture _item_bg = RgCreator.CreateTexture(_item_cont, "internalNGUI/Textures/panel_item_bg_4", "panel_item_bg_4");
				// Forwards drags to the scroll view, so dragging a card scrolls the list
				// vertically while a click still reaches PayFunc.
				_item_bg.SetDragScroll(mMask.parent.tf, UIScrollView.Movement.Vertical, 100f, UIScrollView.DragEffect.MomentumAndSpring);
				UIEventListener bg_listener = _item_bg.GetEventLis(false, true);
				// The entry object itself is stored; PayFunc casts it back to DNetPayradio.Fs.
				bg_listener.parameter = _sPayRadio.fs[i];
				bg_listener.onClick += PayFunc;

				string _icon = string.Empty;
				string _text = string.Empty;
				if(_sPayRadio.fs[i].t == 1) {
		            // The g value picks the icon tier (30, 200, 400, 800 and 1500 are the upper
		            // bounds); e.g. g = 250 gives gem_icon_3.
		            if (_sPayRadio.fs[i].g <= 30) {
						_icon = "gem_icon";
		            } else if (_sPayRadio.fs[i].g > 30 && _sPayRadio.fs[i].g <= 200) { 
						_icon = "gem_icon_2";
		            } else if (_sPayRadio.fs[i].g > 200 && _sPayRadio.fs[i].g <= 400) { 
						_icon = "gem_icon_3";
		            } else if (_sPayRadio.fs[i].g > 400 && _sPayRadio.fs[i].g <= 800) { 
						_icon = "gem_icon_4";
		            } else if (_sPayRadio.fs[i].g > 800 && _sPayRadio.fs[i].g <= 1500) { 
						_icon = "gem_icon_5";
		            } else if (_sPayRadio.fs[i].g > 1500) { 
						_icon = "gem_icon_6";
		            }
					_text = _sPayRadio.fs[i].g.ToString();
		        }else if(_sPayRadio.fs[i].t ==  2){
					// For type 2 the icon depends on the same idfa test used for the layout flag.
					if(Dt.inst.dCub.idfa == 1){
						_icon = "flag_136";
					}else{
						_icon = "month_icon";
					}
					_text = _sPayRadio.fs[i].title;
		        }else if(_sPayRadio.fs[i].t ==  3){
					_icon = "season_icon";
					_text = _sPayRadio.fs[i].title;
		        }

				RgCreator.CreateSprite(_item_cont, "internalNGUI/Atlas/Base/Base", _icon, 0, 10, 2);

				RgSprite _gem_icon = RgCreator.CreateSprite(_item_cont, "internalNGUI/Atlas/Base/Base", "gem_icon" , 0, 88, 4, UIWidget.Pivot.Left);
				_gem_icon.SetScale(0.5f);

				RgLabel tGm = null;
				tGm = RgCreator.CreateText(_item_cont, _text, 0, 88, 20, 20, UIWidget.Pivot.Right, 0f, 0xFAECBBFF);
				tGm.SetOutline(0x320503BB); 
				if (_sPayRadio.fs[i].t ==  1) {
					// Centres half-scaled icon + label + 4-unit gap around x 0; e.g. icon width 60
					// and label width 40 give _newGem 37, icon at 7 (left pivot) and label at 3
					// (right pivot), so the span runs from -37 to 37.
					float _newGem = (_gem_icon.Width / 2 + tGm.Width + 4) / 2;
					_gem_icon.SetPos(_newGem - _gem_icon.Width / 2, 88, 0);
					tGm.SetPos(tGm.Width - _newGem, 88, 0);
				}else{
					// Other types hide the icon; a right-pivoted label at width/2 is centred.
					_gem_icon.active = false;
					tGm.SetPos(tGm.Width / 2, 88, 0);
				}

				RgSprite _highlight = null;
				RgLabel tName = null;

				// When both f and b are 1, both flag sprites are created at the same spot.
				if(_sPayRadio.fs[i].f ==  1) {
					_highlight = RgCreator.CreateSprite(_item_cont, "internalNGUI/Atlas/Base/Base", "flag_102", -120, 88, 4, UIWidget.Pivot.Left);
				}
				
				if(_sPayRadio.fs[i].b ==  1) {
					_highlight = RgCreator.CreateSprite(_item_cont, "internalNGUI/Atlas/Base/Base", "flag_135", -120, 88, 4, UIWidget.Pivot.Left);
				}
				
				tName = RgCreator.CreateText(_item_cont, _sPayRadio.fs[i].des, 0, -25, 20, 20, UIWidget.Pivot.Center, 0f, 0xFAECBBFF);
				tName.SetMaxWidth(170);
				tName.SetOutline(0x320503BB);
				tName.SetColor(Color.white.uintValue);
			
				RgLabel tPirce = null;

				// The prefix uses NGUI colour markup, so only "US $" is yellow and the r value
				// after it stays in the label colour.
				tPirce = RgCreator.CreateText(_item_cont, "NGUI/Font/num", "[ffff00]US $ [-]" + _sPayRadio.fs[i].r, 0, -78, 20, 25, UIWidget.Pivot.Center, 0f, 0xFAECBBFF);
				tPirce.SetOutline(0x320503BB, 1.5f, 1.5f);
				tPirce.SetColor(Color.white.uintValue);
			}
		}
		
		/// <summary>
		/// Sequence: the overlay goes up first (iOS SDK only), the entry is stored for PayStart,
		/// then a confirm alert with text 610 appears; type 2 shows its title, others show g.
		/// </summary>
		public void PayFunc(GameObject _go){
			DNetPayradio.Fs tIdx = (DNetPayradio.Fs) RgView.GetListener(_go).parameter;
			string _name = string.Empty;
			string _desc = string.Empty;
			AddPayMask();
			
			mChousePay = tIdx;
	
			if(tIdx.t ==  1) {
				_name = Lang.inst().Get(1, 1);
				_desc = Lang.inst().Get(1, 1);
			}else {
				_name = Lang.inst().Get(1, 7);
				_desc = Lang.inst().Get(1, 7);
			}
	
			string _text = string.Empty;
			if(tIdx.t ==  2){
				_text = Lang.inst().Get(2, 610, tIdx.title , string.Empty);
			}else{
				_text = Lang.inst().Get(2, 610, tIdx.g , Lang.inst().Get(1, 1));
			}
	
			UWinTool.ShowSubmitAlert(mWinCont, _text , 30, delegate() {
				if(VeldeTor.instance.theSDK != null){
					// The request goes out only when an SDK instance exists; the entry's i value
					// is sent as parameter a.
					RgNetwork.SendHttp(UI.instance.uMain, "action", "&key=p3&a=" + tIdx.i, 7);
				}
			}, delegate() { 
				// Cancelling removes the overlay; confirming leaves it up until it is removed or
				// its own delay ends.
				RemovePayMask();
			}); 
		}
		
		/// <summary>
		/// Depends on mChousePay from PayFunc; _ordid becomes the product identifier, and the
		/// arguments are positional, so their order must match the SDK's PayStart.
		/// </summary>
		public void PayStart(string _ordid =""){
			string _type = string.Empty;
			string _description = string.Empty;
			if(mChousePay.t ==  1) {
				_type = Lang.inst().Get(1, 1);
				_description = Lang.inst().Get(1, 1);
			}else {
				_type = Lang.inst().Get(1, 7);
				_description = Lang.inst().Get(1, 7);
			}
			
			var _serverID = Dt.inst.dUid;
			var _roleID = Dt.inst.dPlayerName;
			// The value passed as vip is dCub.l, and the one passed as level is dCub.s.
			var _vip = Dt.inst.dCub.l + "";
			var _level = Dt.inst.dCub.s + "";
			var _paymoney = "0";
			var _order = string.Empty;
			var _serverName = Dt.inst.dServerName;
			var _name = _description;
			var _productIdentifier = _ordid;
			var _price = mChousePay.s;
			var _currency = mChousePay.r + "";
			var _reserved = _type;
			var _server = Dt.inst.dServerID + "";
			var _gem = mChousePay.g;

			VeldeTor.instance.theSDK.PayStart(_serverID, _roleID, _vip, _level, _paymoney, _order, _serverName, _name, _productIdentifier, _price, _currency, _reserved, _server, _gem);
		}

		/// <summary>
		/// Confirm alert that calls the SDK directly, passing s as both the product identifier and
		/// the price; cancelling removes the overlay.
		/// </summary>
		private void PayStartForIOS(DNetPayradio.Fs _data, string _name, string _desc){
			
			string _text = string.Empty;
			if(_data.t ==  2){
				_text = Lang.inst().Get(2, 610, _data.title , string.Empty);
			}else{
				_text = Lang.inst().Get(2, 610, _data.g , Lang.inst().Get(1, 1));
			}
			
			UWinTool.ShowSubmitAlert(mWinCont, _text , 30, delegate() {
				VeldeTor.instance.theSDK.PayStart(Dt.inst.dUid, Dt.inst.dPlayerName, Dt.inst.dCub.l + "", Dt.inst.dCub.s + "", "0", string.Empty, Dt.inst.dServerName, _desc, _data.s.ToString(), _data.s.ToString(), _data.r + "", _name, Dt.inst.dServerID + "", _data.g);
							}, RemovePayMask);

		}

		//支付效果
		public void AddPayMask(){
			// Only the ElmeroIOS SDK gets an overlay; any other SDK leaves mPayMaskCont as it is.
			if(VeldeTor.instance.theSDK is ElmeroIOS){
				mPayMaskCont = UtilG.Destory(mPayMaskCont);
				mPayMaskCont = RgCreator.CreateContainer(this, "mPayMaskCont", 0f, 0f);
				// Its own panel at depth 5 keeps the overlay above the window content.
				mPayMaskCont.SetPanel(false).depth = 5;
				mPayMaskCont.SetTweenTowardAlpha(0.01f, 20f, UITweener.Style.Once);
				// Fallback: even if nothing removes the overlay, it fades over 20 s and is
				// destroyed after 20 s.
				RegisterDelay(delegate(){
					mPayMaskCont = UtilG.Destory(mPayMaskCont);
				}, 20.0f);
				RgSprite maskBg = UtilUI.CreateCoverLayer(mPayMaskCont);
				maskBg.SetAlpha(0.7f);
				// The collider on the 70% dark cover catches clicks, so the window cannot be used
				// while the payment is pending.
				maskBg.GetCollider();
			}
		}

		//移除遮罩
		public void RemovePayMask(){
			UtilG.Log("去掉支付遮罩层=====================");
			// Safe to call with no overlay; otherwise it fades over 4 s and is destroyed after 5
			// s, so the fade finishes first.
			if(mPayMaskCont != null){
				mPayMaskCont.SetTweenTowardAlpha(0.01f, 4f, UITweener.Style.Once);
				RegisterDelay(delegate(){
					mPayMaskCont = UtilG.Destory(mPayMaskCont);
				}, 5.0f);
			}
		}
		
		/// <summary>
		/// Runs the base close and then the root cleanup: window removal, UpdateInitial(false),
		/// background removal and the camera move.
		/// </summary>
		public override void CloseWin(GameObject _go){
			base.CloseWin(_go);
			mRt.RemoveWinFirstPay();
			mRt.UpdateInitial(false);
			mRt.RemoveUBg();
			Cam.instance.MoveOutCameraScene(true);
		}

	}
}
