/*
 * Runs the account flow that comes before the home screen: a cover layer, a login or register
 * form, a server list, and a start panel that sends the nickname login. Init builds the form
 * itself when theSDK is RgSelf, and otherwise hands login to theSDK. The success callback
 * ProcessLoginOrReg(bool, string) picks a server entry with GetLastServer and, after an app-update
 * check, opens LoginGame. Every screen destroys and rebuilds mLoginCont under mStartCont, so the
 * chosen entry is carried between screens by mSelectedServerData and copied into Dt.inst.
 * ProcessData registers ProcessDBListener, which does nothing until RgAsset.dbLoadComplete is set,
 * then removes the account UI and builds the home UI.
 */
namespace mivitia.VeldeTor {
	using System;
	using System.Threading;
	using UnityEngine;

	/// <summary>
	/// Every account screen is parented under mStartCont, and mStartCont is created as a child of
	/// this container in Init.
	/// </summary>
	public class UAccount : RgContainer {
		////////////////////////////////////////界面属性//////////////////////////////////////////
		int severNum = -1;

		/// <summary>
		/// UpdateLoginCont reads this flag to choose a layout. The register and back buttons flip
		/// it and then rebuild the whole panel, and the click handler reads it again to choose
		/// between the login and register requests.
		/// </summary>
		bool mShowLoginOrReg = true;	//TRUE登录, FALSE注册

		/// <summary>
		/// This input is recreated only when the selected entry has no name. Whether it is null or
		/// not decides where the start button gets the nickname from.
		/// </summary>
		RgInput mReNameInput;

		/// <summary>
		/// This label is set only when the selected entry has a name. The start button reads its
		/// text when mReNameInput is null.
		/// </summary>
		RgLabel mPlayerName;
		RgLabel mPlayerLv;

		//账户
		string mNameStr = string.Empty;
		//密码
		string mPwdStr = string.Empty;
		//应该保存的服务器名字
		string mSerName = string.Empty;

		//输入框
		RgInput mNameInput;
		RgInput mPwdInput;
		RgInput mMailInput;
		//服务器名字
		RgLabel mServTxt;
		RgContainer mSeverList;
		RgContainer mSeverMask;
		RgLabel mLastSeverLabel;
		RgLabel tSeverState;
		//是否新机器
		bool mIsNewMachine;

		/// <summary>
		/// This is the owner passed to Init. It is the target of every RgNetwork.SendHttp call here
		/// and the source of uAsset and the teardown calls.
		/// </summary>
		UMain mRt;
		/// <summary>
		/// This is the root of every account screen. Each screen method recreates mLoginCont as its
		/// child, so it must exist before any of them runs.
		/// </summary>
		public RgContainer mStartCont;

		/// <summary>
		/// This holds the single current panel. Each screen method passes it through UtilG.Destory
		/// before creating a new one, so panels do not stack up.
		/// </summary>
		public RgContainer mLoginCont;

		/// <summary>
		/// Each screen recreates this label. Validation messages from ProcessLoginOrReg and failure
		/// tips from the login callback are written into it.
		/// </summary>
		RgLabel mTip;

		//自动注册的名称
		string NAME_DEFAULT = Lang.inst ().Get (2, 34) + string.Empty;
		//当前选中服务器的数据
		public MVersion.Ts mSelectedServerData;
		//数据库相关
		RgModel mRgModel;
		/// <summary>
		/// This is set only on the threaded branch of ProcessData. ProcessDBListener interrupts the
		/// thread and clears the field once loading completes.
		/// </summary>
		Thread mDbThread;
		/// <summary>
		/// This is created in Init. When an SDK login succeeds, its UIEventListener is disabled so
		/// taps on the background stop reaching the logging handler.
		/// </summary>
		RgSprite mCoveredSprite;
		ELoadDB mELoadDB;
		// 可以向网络发送请求
		bool IsSendRequest = true;

		// 账号保存
		const string ACCOUNT_NAME = "account_name";
		/// <summary>
		/// These are the PlayerPrefs keys for the saved credentials. Values are written URL-escaped
		/// by the login callback and unescaped when the form is filled in.
		/// </summary>
		const string ACCOUNT_PWD = "account_pwd";

		/////////////////////////////////////////// 初始化相关////////////////////////////////////////

		public UAccount () {
		}

		// 初始化
		public void Init (UMain _rt) {
			mRt = _rt;
			// The start container must be created before UpdateLoginCont or the SDK path runs,
			// because all later panels use it as their parent.
			mStartCont = RgCreator.CreateContainer (this, "mStart", 0f, 0f, 0, -500f);

			//cover一背景图片
			mCoveredSprite = UtilUI.CreateCoverLayer (mStartCont, 1u);

			// play acc sound
			Sound.instance.PlayAccount ();

			// With RgSelf the built-in form is drawn at once. With any other SDK, a tap on the
			// cover only writes a log line, and login is started through theSDK.Login.
			if (VeldeTor.instance.theSDK is RgSelf) {
				UpdateLoginCont (null);
			} else {
				UIEventListener lis = mCoveredSprite.GetEventLis (false, false);
				lis.onClick += (GameObject _go) => {
					UtilG.Log ("TW版本, 不能通过点击背景图, 唤出登陆");
				};

				VeldeTor.instance.theSDK.Login ();
			}
		}

		// 隐藏登陆界面
		public void HiddenLoginForm () {
			// Both fields are reassigned from the helper's return value, so later checks see
			// whatever UtilG.Destory hands back.
			mLoginCont = UtilG.Destory (mLoginCont);
			mStartCont = UtilG.Destory (mStartCont);
		}

		/// <summary>
		/// 创建账号登录和注册界面
		/// </summary>
		void UpdateLoginCont (GameObject _obj) {
			// The old panel is cleared first, so switching between login and register replaces the
			// panel instead of adding another.
			mLoginCont = UtilG.Destory (mLoginCont);
			mLoginCont = RgCreator.CreateContainer (mStartCont, "mCont", 0f, 0f, 0, 0f);

			float yOff = 0f;
			// In login mode the password row moves down by 50, from -39 to -89. In register mode
			// it stays at -39, which leaves room for the mail row at -122.
			if (mShowLoginOrReg) {
				yOff = -50;
			}

			// 账号界面背景
			RgTexture account_bg = RgCreator.CreateTexture (mLoginCont, "internalNGUI/Textures/panel_1", "panel_1", 0, -30, 1, UIWidget.Pivot.Center);
			account_bg.GetCollider ();
			account_bg.SetStyle (UIBasicSprite.Type.Sliced, new Vector4 (53f, 35f, 53f, 125f));
			account_bg.SetWH (760, 470);

			// 内嵌背景
			RgSprite inner_white = RgCreator.CreateSprite (mLoginCont, "internalNGUI/Atlas/Base/Base", "panel_box_3", 0f, -30f, 0, UIWidget.Pivot.Center, 0f);
			inner_white.SetStyle (UIBasicSprite.Type.Sliced);
			inner_white.SetWH (745, 448);
			inner_white.SetAlpha (0.9f);

			// 顶部LOGO
			RgCreator.CreateTexture (mLoginCont, "internalNGUI/Textures/login_pic_1", "login_pic_1", 0f, 185, 4, UIWidget.Pivot.Center);

			RgSprite props = RgCreator.CreateSprite (mLoginCont, "internalNGUI/Atlas/Base/Base", "panel_bg_16", 0, 46, 6, UIWidget.Pivot.Center, 0);
			props.SetStyle (UIBasicSprite.Type.Sliced);
			props.SetWH (540, 60);
			props.SetAlpha (0.5f);

			mNameInput = RgCreator.CreateInput (mLoginCont, string.Empty, 0, 46, 23, 25, 25);
			mNameInput.SetDefalutInput ("名字");
			mNameInput.SetColor (0xFADCA6FF);
			// The clickable area matches the 540x60 props box behind the input, not the input's
			// own size.
			mNameInput.SetHotRect (props.Width, props.Height);


			mTip = RgCreator.CreateText (mLoginCont, string.Empty, 0f - 270f, -203f, 3, 25, UIWidget.Pivot.Left, 0f, 0xFAECBBFF);
			mTip.SetMaxWidth (156);
			mTip.SetColor (0xFF9933FF);

			RgSprite name_bg = RgCreator.CreateSprite (mLoginCont, "internalNGUI/Atlas/Base/Base", "panel_bg_16", 0, -39 + yOff, 6, UIWidget.Pivot.Center, 0);
			name_bg.SetStyle (UIBasicSprite.Type.Sliced);
			name_bg.SetWH (540, 60);
			name_bg.SetAlpha (0.5f);

			mPwdInput = RgCreator.CreateInput (mLoginCont, string.Empty, 0, -39 + yOff, 23, 25, 25);
			mPwdInput.Password = true;
			mPwdInput.SetDefalutInput (Lang.inst ().Get (2, 21));
			mPwdInput.SetColor (0xFADCA6FF);
			mPwdInput.SetHotRect (name_bg.Width, name_bg.Height);

			if (mShowLoginOrReg) {			
				string _playerNameCatch = PlayerPrefs.GetString (ACCOUNT_NAME);
				_playerNameCatch = WWW.UnEscapeURL (_playerNameCatch);
				string _playerPwdCatch = PlayerPrefs.GetString (ACCOUNT_PWD);
				_playerPwdCatch = WWW.UnEscapeURL (_playerPwdCatch);

				// An empty saved value leaves the input untouched, so its placeholder text stays
				// visible.
				if (!string.IsNullOrEmpty (_playerNameCatch)) {
					mNameInput.Value = _playerNameCatch;
				}
				if (!string.IsNullOrEmpty (_playerPwdCatch)) {
					mPwdInput.Value = _playerPwdCatch;
				}

				// The button art sits at depth 5 over the bg_3 sprite at depth 3, and it is the
				// bg_3 sprite that receives the click. Its parameter is set to the current panel.
				RgCreator.CreateSprite (mLoginCont, "internalNGUI/Atlas/Base/Base", "login_btn_denglu", 0f, -200f, 5, UIWidget.Pivot.Center, 0f);
				RgSprite nextBtn = RgCreator.CreateSprite (mLoginCont, "internalNGUI/Atlas/Base/Base", "bg_3", 0f, -200f, 3, UIWidget.Pivot.Center, 0f);
				UIEventListener nextLis = nextBtn.GetEventLis (true, true);
				nextLis.parameter = mLoginCont;
				nextLis.onClick += ProcessLoginOrReg;

				RgSprite regBtn = RgCreator.CreateSprite (
					_parent: mLoginCont,
					_bg: "internalNGUI/Atlas/Base/Base",
					_pic: "login_btn_zhuce",
					_x: 180f,
					_y: -200f,
					_depth: 4,
					_pivot: UIWidget.Pivot.Center,
					_adjustSize: 0f);
				// Switching to register rebuilds the panel. The new inputs start empty, because
				// prefilling happens only in login mode.
				regBtn.GetEventLis (true, true).onClick += (GameObject _go) => {
					mShowLoginOrReg = false;
					
					UpdateLoginCont (null);
				};

				// The entrance effect is applied only in the login layout.
				UtilUI.SetWinNewEffect2 (mLoginCont);
			} else {
				RgSprite mail = RgCreator.CreateSprite (mLoginCont, "internalNGUI/Atlas/Base/Base", "panel_bg_16", 0, -122, 6, UIWidget.Pivot.Center, 0);
				mail.SetStyle (UIBasicSprite.Type.Sliced);
				mail.SetWH (540, 60);
				mail.SetAlpha (0.5f);

				mMailInput = RgCreator.CreateInput (mLoginCont, string.Empty, 0, -122, 23, 25, 25);
				mMailInput.SetDefalutInput (Lang.inst ().Get (2, 22));
				mMailInput.SetColor (0xFADCA6FF);
				// The width comes from the mail box and the height from name_bg. Both are 540x60,
				// so the area matches the mail box.
				mMailInput.SetHotRect (mail.Width, name_bg.Height);

				RgCreator.CreateSprite (mLoginCont, "internalNGUI/Atlas/Base/Base", "login_btn_zhuce", 0f, -200f, 5, UIWidget.Pivot.Center, 0f);
				RgSprite regBtn = RgCreator.CreateSprite (
					_parent: mLoginCont,
					_bg: "internalNGUI/Atlas/Base/Base",
					_pic: "bg_3",
					_x: 0,
					_y: -200,
					_depth: 3,
					_pivot: UIWidget.Pivot.Center,
					_adjustSize: 0);
				UIEventListener regLis = regBtn.GetEventLis (true, true);
				regLis.parameter = mLoginCont;
				// Register uses the same handler as login. ProcessLoginOrReg reads mShowLoginOrReg
				// when clicked to decide whether to also require a mail address and send
				// type=register.
				regLis.onClick += ProcessLoginOrReg;


				RgSprite backBtn = RgCreator.CreateSprite (
					_parent: mLoginCont,
					_bg: "internalNGUI/Atlas/Base/Base",
					_pic: "login_btn_denglu",
					_x: 180f,
					_y: -200,
					_depth: 4,
					_pivot: UIWidget.Pivot.Center,
					_adjustSize: 0f);
				// Going back to login rebuilds the panel, which fills the inputs from PlayerPrefs
				// again.
				backBtn.GetEventLis (true, true).onClick += (GameObject _go) => {					
					mShowLoginOrReg = true;
					
					UpdateLoginCont (null);
				};
			}
		}

		//跳转到选中服务器开始界面
		void LoginGame () {
			mLoginCont = UtilG.Destory (mLoginCont);
			mLoginCont = RgCreator.CreateContainer (mStartCont, "mCont", 0f, 0f, 0, 0f);
			// mReNameInput is cleared on every rebuild and recreated only in the nameless branch
			// below. Its state therefore follows the current mSelectedServerData.
			mReNameInput = UtilG.Destory (mReNameInput);

			// 账号界面背景
			RgTexture account_bg = RgCreator.CreateTexture (mLoginCont, "internalNGUI/Textures/panel_1", "panel_1", 0, -30, 1, UIWidget.Pivot.Center);
			account_bg.GetCollider ();
			account_bg.SetStyle (UIBasicSprite.Type.Sliced, new Vector4 (53f, 35f, 53f, 125f));
			account_bg.SetWH (760, 470);

			// 内嵌背景
			RgSprite inner_white = RgCreator.CreateSprite (mLoginCont, "internalNGUI/Atlas/Base/Base", "panel_box_3", 0f, -30f, 0, UIWidget.Pivot.Center, 0f);
			inner_white.SetStyle (UIBasicSprite.Type.Sliced);
			inner_white.SetWH (745, 448);
			inner_white.SetAlpha (0.9f);

			// 顶部LOGO
			RgCreator.CreateTexture (mLoginCont, "internalNGUI/Textures/login_pic_1", "login_pic_1", 0f, 185, 4, UIWidget.Pivot.Center);


			mTip = RgCreator.CreateText (mLoginCont, string.Empty, 0f, -82f, 3, 25, UIWidget.Pivot.Center, 0f, 0xFAECBBFF);
			mTip.SetColor (0xFF9933FF);

			RgSprite name_bg = RgCreator.CreateSprite (mLoginCont, "internalNGUI/Atlas/Base/Base", "panel_bg_16", 0, 30, 6, UIWidget.Pivot.Center, 0);
			name_bg.SetStyle (UIBasicSprite.Type.Sliced);
			name_bg.SetWH (540, 60);
			name_bg.SetAlpha (0.5f);

			// An entry with a non-empty name shows that name and its level. Otherwise a nickname
			// input and a request button are shown.
			if (mSelectedServerData.name != null && mSelectedServerData.name != string.Empty) {
				mPlayerName = RgCreator.CreateText (mLoginCont, mSelectedServerData.name, -30f, 30, 9, 24, UIWidget.Pivot.Center, 0f, 0xFAECBBFF);
				// The level label starts 20 units past the name's right edge. For example, with a
				// name width of 100 its x is -30 + 50 + 20 = 40, with a left pivot.
				mPlayerLv = RgCreator.CreateText (mLoginCont, "LV" + mSelectedServerData.lvl, -30f + mPlayerName.Width / 2 + 20, 30, 9, 24, UIWidget.Pivot.Left, 0f, 0xFAECBBFF);
			} else {
				RgSprite changeBtn = RgCreator.CreateSprite (
					_parent: mLoginCont,
					_bg: "internalNGUI/Atlas/Base/Base",
					_pic: "sanzi",
					_x: 230f,
					_y: 30f,
					_depth: 8,
					_pivot: UIWidget.Pivot.Center,
					_adjustSize: 0f);
				changeBtn.SetScale (0.5f);
				changeBtn.GetEventLis (true, true).onClick += (GameObject _go) => {
					UtilG.Log ("去请求一个昵称======================");
					// The button only sends the getName request. UpdatePlayerName is the public
					// way to put a returned name into mReNameInput.
					RgNetwork.SendHttp (mRt, "getName", "&type=nickname", 6);
				};

				//	一进来的时候，mReNameInput总是为空
				mReNameInput = RgCreator.CreateInput (mLoginCont, string.Empty, 0, 30, 23, 25, 25);
				// The nickname is limited to 8 characters on one line.
				mReNameInput.SetMaxLimit (8);
				mReNameInput.SetDefalutInput (NAME_DEFAULT);
				mReNameInput.SetColor (0xFADCA6FF);
				// The hot rect is 540 - 260 = 280 wide, so taps on the right side reach changeBtn
				// at x 230 instead of the input.
				mReNameInput.SetHotRect (name_bg.Width - 260f, name_bg.Height);
				mReNameInput.SetMaxLines (1);
			}

			RgSprite server_bg = RgCreator.CreateSprite (mLoginCont, "internalNGUI/Atlas/Base/Base", "panel_bg_16", 0, -39, 6, UIWidget.Pivot.Center, 0);
			server_bg.SetStyle (UIBasicSprite.Type.Sliced);
			server_bg.SetWH (540, 60);
			server_bg.SetAlpha (0.5f);

			mServTxt = RgCreator.CreateText (mLoginCont, mSelectedServerData.n, 0f, -39f, 9, 24, UIWidget.Pivot.Center, 0f, 0xFAECBBFF);
			mServTxt.SetColor (0xFADCA6FF);
			// The icon comes from f through GetStateIconByState, so a non-numeric f throws while
			// the panel is being built.
			RgSprite changeBtn2 = RgCreator.CreateSprite (
				_parent: mLoginCont,
				_bg: "internalNGUI/Atlas/Base/Base",
				_pic: GetStateIconByState (mSelectedServerData.f),
				_x: 230f,
				_y: -39f,
				_depth: 8,
				_pivot: UIWidget.Pivot.Center,
				_adjustSize: 0f);
			// Tapping the server row opens the server list in place of this panel.
			server_bg.GetEventLis (false, true).onClick += (GameObject _go) => {
				ChouseSevr ();
			};

			//self包默认值
			Dt.inst.dServerURL = mSelectedServerData.w;
			Dt.inst.dServerID = mSelectedServerData.i;
			Dt.inst.dServerName = mSelectedServerData.n;

			RgSprite startBtn = RgCreator.CreateSprite (mLoginCont, "internalNGUI/Atlas/Base/Base", "bg_3", 0f, -160f, 6, UIWidget.Pivot.Center, 0f);
			startBtn.SetStyle (UIBasicSprite.Type.Sliced);
			startBtn.SetWH (540, 85);
			RgSprite startBtnDesc = RgCreator.CreateSprite (mLoginCont, "internalNGUI/Atlas/Text/Text", "jinruyouxi", 0f, -160f, 7, UIWidget.Pivot.Center, 0f);
			// The start click first checks whether the server is blocked, then picks a nickname,
			// and sends the login request only when a nickname is found.
			startBtn.GetEventLis (true, true).onClick += (GameObject _go) => {
				//检测是否该进入维护界面
				if (!string.IsNullOrEmpty (mSelectedServerData.o)) {
					// This check runs only when o is non-empty. If o is "2", or f is "4", a
					// ServerInfo popup is shown instead of logging in; an empty o skips the check
					// even if f is "4".
					if (mSelectedServerData.o.Equals ("2") || mSelectedServerData.f.Equals ("4")) {
						ServerInfo (mStartCont, mSelectedServerData);
						return;
					}
				}
				if (mReNameInput != null) {
					// The nickname is rejected when it is empty or equal to the placeholder text
					// NAME_DEFAULT, and an alert showing NAME_DEFAULT appears instead.
					if (mReNameInput.Text == NAME_DEFAULT || mReNameInput.Text == string.Empty) {
						UWinTool.ShowSubmitAlert (UI.instance.uMain, (NAME_DEFAULT), 20);
						return;
					}
					Dt.inst.dPlayerName = mReNameInput.Text;
				} else {
					if (mPlayerName != null) {
						Dt.inst.dPlayerName = mPlayerName.Text;
					}
				}
				UtilG.Log ("Dt.inst.dPlayerName================" + Dt.inst.dPlayerName);
				// If the entry has a name but mPlayerName is null, dPlayerName keeps its earlier
				// value, and the request is sent only if that value is non-empty.
				if (!string.IsNullOrEmpty (Dt.inst.dPlayerName)) {
					RgNetwork.SendHttp (mRt, "login", "&type=login&nickname=" + WWW.EscapeURL (Dt.inst.dPlayerName), 0);
				}

			};
			RgSprite backBtn = RgCreator.CreateSprite (
				_parent: mLoginCont,
				_bg: "internalNGUI/Atlas/Base/Base",
				_pic: "back_btn_1",
				_x: -324,
				_y: 181,
				_depth: 6,
				_pivot: UIWidget.Pivot.Center,
				_adjustSize: 0f);
			backBtn.GetEventLis (true, true).onClick += (GameObject _obj) => {
				// The back button plays the exit effect, and its callback then rebuilds the login
				// form for RgSelf or destroys the panel and logs out through theSDK.
				UtilUI.SetWinNewEffect3 (mLoginCont, () => {
					
					#region 用第二个选项卡这条线的控件类型是否改变？
					if (VeldeTor.instance.theSDK is RgSelf) {
						UpdateLoginCont (null);
					} else {
						UtilG.Log ("该走了，走SDK了吗？");
						mLoginCont = UtilG.Destory (mLoginCont);
						VeldeTor.instance.theSDK.Logout ();
					}
					#endregion

				});
			};

			UtilUI.SetWinNewEffect2 (mLoginCont);
		}

		// 更新玩家名字
		public void UpdatePlayerName (string _str) {
			// This needs mReNameInput to exist, which is true only after LoginGame has built the
			// nameless branch.
			mReNameInput.Text = _str;
		}

		/// <summary>
		/// Builds the server list panel: a legend of state icons, a row for the current selection,
		/// and a scrolling row for each entry in Dt.inst.dVersion.ts. Back returns to LoginGame
		/// with the selection unchanged.
		/// </summary>
		void ChouseSevr () {
			mLoginCont = UtilG.Destory (mLoginCont);

			mLoginCont = RgCreator.CreateContainer (mStartCont, "mCont", 0f, 0f, 0, 0f);

			RgSprite backBtn = RgCreator.CreateSprite (
				_parent: mLoginCont,
				_bg: "internalNGUI/Atlas/Base/Base",
				_pic: "back_btn_1",
				_x: -289.5f,
				_y: 181,
				_depth: 6,
				_pivot: UIWidget.Pivot.Center,
				_adjustSize: 0);
			backBtn.GetEventLis (true, true).onClick += (GameObject _obj) => {
				LoginGame ();
			};
			

			RgSprite list_bg = RgCreator.CreateSprite (mLoginCont, "internalNGUI/Atlas/Base/Base", "panel_bg_7", 0f, -30f, 1, UIWidget.Pivot.Center, 0f);
			list_bg.SetStyle (UIBasicSprite.Type.Sliced);
			list_bg.SetWH (700, 470);

			// 说明性文字
			RgContainer tContOne = RgCreator.CreateContainer (mLoginCont, "tContOne", -36, -122, 0, 0);
			//流畅
			RgLabel text_fluent = RgCreator.CreateText (tContOne, Lang.inst ().Get (2, 23), -132, 280f, 9, 24, UIWidget.Pivot.Center, 0f, 0xFAECBBFF);
			text_fluent.CancelOutline ();
			// Each legend icon comes from GetStateIconByState with a fixed code from "1" to "4",
			// so the legend always matches the icons used in the rows.
			RgSprite flag_fluent = RgCreator.CreateSprite (tContOne, "internalNGUI/Atlas/Base/Base", GetStateIconByState ("3"), -188, 280f, 6, UIWidget.Pivot.Center, 0f);
			// 拥挤
			RgLabel text_crowded = RgCreator.CreateText (tContOne, Lang.inst ().Get (2, 24), -2f, 280f, 9, 24, UIWidget.Pivot.Center, 0f, 0xFAECBBFF);
			text_fluent.CancelOutline ();
			RgSprite flag_crowded = RgCreator.CreateSprite (tContOne, "internalNGUI/Atlas/Base/Base", GetStateIconByState ("2"), -59f, 280f, 6, UIWidget.Pivot.Center, 0f);
			// 推荐
			RgLabel text_recommended = RgCreator.CreateText (tContOne, Lang.inst ().Get (2, 35), 129f, 280f, 80, 24, UIWidget.Pivot.Center, 0f, 0xFAECBBFF);
			text_fluent.CancelOutline ();
			RgSprite flag_recommended = RgCreator.CreateSprite (tContOne, "internalNGUI/Atlas/Base/Base", GetStateIconByState ("1"), 71f, 280f, 6, UIWidget.Pivot.Center, 0f);
			// 维护
			RgLabel text_maintained = RgCreator.CreateText (tContOne, Lang.inst ().Get (2, 25), 263, 280f, 9, 24, UIWidget.Pivot.Center, 0f, 0xFAECBBFF);
			text_fluent.CancelOutline ();
			RgSprite flag_maintained = RgCreator.CreateSprite (tContOne, "internalNGUI/Atlas/Base/Base", GetStateIconByState ("4"), 205f, 280f, 6, UIWidget.Pivot.Center, 0f);
			// 默认
			RgContainer tContTwo = RgCreator.CreateContainer (mLoginCont, "tContTwo", 0f, -110f, 0, 0f);
			RgLabel text_other = RgCreator.CreateText (tContTwo, Lang.inst ().Get (2, 26), -250f, 220f, 9, 24, UIWidget.Pivot.Left, 0f, 0xFAECBBFF);
			text_fluent.CancelOutline ();
			RgSprite props = RgCreator.CreateSprite (tContTwo, "internalNGUI/Atlas/Base/Base", "panel_bg_16", 0, 170f, 6, UIWidget.Pivot.Center, 0);
			props.SetStyle (UIBasicSprite.Type.Sliced);
			props.SetWH (500, 60);
			props.SetAlpha (0.5f);

			// The level badge for the current selection appears only when lvl is non-empty.
			if (mSelectedServerData.lvl != null && mSelectedServerData.lvl != string.Empty) {
				RgSprite levelBg = RgCreator.CreateSprite (tContTwo, "internalNGUI/Atlas/Base/Base", "flag_67", -222, 171f, 8, UIWidget.Pivot.Center, 0f);
				RgLabel mLevel = RgCreator.CreateText (tContTwo, "LV" + mSelectedServerData.lvl, -200f, 170f, 9, 24, UIWidget.Pivot.Left, 0f, 0xFAECBBFF);
			}

			mServTxt = RgCreator.CreateText (tContTwo, mSelectedServerData.n, 0f, 170f, 9, 24, UIWidget.Pivot.Center, 0f, 0xFAECBBFF);
			mServTxt.SetColor (0xFADCA6FF);
			RgSprite flag_other = RgCreator.CreateSprite (tContTwo, "internalNGUI/Atlas/Base/Base", GetStateIconByState (mSelectedServerData.f), 180f, 170f, 8, UIWidget.Pivot.Center, 0f);

			//服务器列表
			RgLabel back_text = RgCreator.CreateText (mLoginCont, Lang.inst ().Get (2, 27), -250f, 8f, 9, 24, UIWidget.Pivot.Left, 0f, 0xFAECBBFF);
			text_fluent.CancelOutline ();

			// The rows are placed inside a 540x230 clipped, scrollable mask centred at y -127.
			mSeverList = UtilUI.CreateMask (
				_parent: mLoginCont,
				_panelTfPos: new Vector3 (0, -127f, 0f),
				_region: new Vector4 (0, 0, 540, 230),
				_defaultDepth: 1,
				_sortOrder: 0,
				_static: false,
				_offset: default(Vector2));

			// The white backing is 230 tall for up to 3 entries and 74 per entry above that. For
			// example, 5 entries give 370.
			int svrTotalCount = Dt.inst.dVersion.ts.Length;
			int resetHeight = 230;
			if (svrTotalCount > 3) {
				resetHeight = 74 * svrTotalCount;
			}

			RgSprite whiteBg = RgCreator.CreateSprite (mSeverList, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 111, 1, UIWidget.Pivot.Top, 0f);
			whiteBg.SetStyle (UIBasicSprite.Type.Sliced);
			whiteBg.SetColor (1);
			whiteBg.SetWH (500f, resetHeight);
			// Drags on the backing, and on each row below, scroll the mask's parent vertically.
			whiteBg.SetDragScroll (mSeverList.parent.tf, UIScrollView.Movement.Vertical, 100f, UIScrollView.DragEffect.MomentumAndSpring);

			for (int i = 0; i < svrTotalCount; i++) {
				MVersion.Ts eachTs = Dt.inst.dVersion.ts [i];

				// Rows are spaced 74 apart from y 80 downward. Entries 0, 1 and 2 land at 80, 6
				// and -68.
				RgContainer mTaskBarCont = RgCreator.CreateContainer (mSeverList, "mTaskBarCont", 0f, 80 - (i * 74f), 2, 0f);

				RgSprite serverAssembly = RgCreator.CreateSprite(mTaskBarCont, "internalNGUI/Atlas/Base/Base", "panel_bg_16", 0, 0f, 6, UIWidget.Pivot.Center, 0f);
				serverAssembly.SetStyle(UIBasicSprite.Type.Sliced);
				serverAssembly.SetWH(500, 60);
				serverAssembly.SetAlpha(0.5f);
				serverAssembly.SetDragScroll(mSeverList.parent.tf, UIScrollView.Movement.Vertical, 100f, UIScrollView.DragEffect.MomentumAndSpring);
				UIEventListener tBgLis = serverAssembly.GetEventLis (false, true);
				// The row's listener carries its entry, which ClickChouseSer reads back through
				// RgView.GetListener.
				tBgLis.parameter = eachTs;
				tBgLis.onClick += ClickChouseSer;

				//服务器等级-LV
				if (eachTs.lvl != null && eachTs.lvl != string.Empty) {
					RgSprite levelBg = RgCreator.CreateSprite(mTaskBarCont, "internalNGUI/Atlas/Base/Base", "flag_67", -222, 1f, 8, UIWidget.Pivot.Center, 0f);
					RgLabel mLevel = RgCreator.CreateText(mTaskBarCont, "LV" + eachTs.lvl, -200f, 0f, 9, 24, UIWidget.Pivot.Left, 0f, 0xFAECBBFF);
				}

				// mServTxt is reassigned for every row, so after the loop it refers to the last
				// row's label.
				mServTxt = RgCreator.CreateText(mTaskBarCont, eachTs.n, 0f, 0f, 9, 24, UIWidget.Pivot.Center, 0f, 0xFAECBBFF);
				mServTxt.SetColor(0xFADCA6FF);
				string bg = GetStateIconByState (eachTs.f);
				RgSprite jobImg = RgCreator.CreateSprite(mTaskBarCont, "internalNGUI/Atlas/Base/Base", bg, 180, 0, 8, UIWidget.Pivot.Center, 0);
			}
		}


		/// <summary>
		/// A blocked entry (o "2" or f "4") opens the ServerInfo popup and leaves the selection
		/// unchanged. Any other entry becomes the selection, is copied into Dt.inst, and reopens
		/// LoginGame. Unlike the start button, o is read here without an empty check, so it must be
		/// non-null.
		/// </summary>
		void ClickChouseSer (GameObject _obj) {
			MVersion.Ts _data = (MVersion.Ts)RgView.GetListener (_obj).parameter;

			if (_data.o.Equals ("2") || _data.f.Equals ("4")) {
				ServerInfo (mStartCont, _data);
				return;
			}
			mSelectedServerData = _data;
			Dt.inst.dServerURL = mSelectedServerData.w;	//save this
			Dt.inst.dServerID = mSelectedServerData.i;	//save this
			Dt.inst.dServerName = mSelectedServerData.n;	//save this

			UtilG.Log(" Dt.inst.dServerURL======================"+ Dt.inst.dServerURL);
			LoginGame ();
		}

//		服务器维护界面
		void ServerInfo (RgContainer _parent, MVersion.Ts _server) {			
			// The popup is a separate container on mStartCont with its own panel depth, so it can
			// be opened from the list or from the start panel.
			RgContainer tDescCont = RgCreator.CreateContainer (_parent, "tDescCont", 0f, 0f, 12, 0f);
			tDescCont.SetPanel (false).depth = 2;
			RgSprite coverImg = UtilUI.CreateCoverLayer (tDescCont, 1u);
			coverImg.GetEventLis (false, false).onClick += (GameObject _obj) => {
				// The lambda captures the local tDescCont, so a tap on the cover removes just this
				// popup instance.
				tDescCont = UtilG.Destory (tDescCont);
			};
			RgSprite bg_16 = RgCreator.CreateSprite (tDescCont, "internalNGUI/Atlas/Base/Base", "bg_36", 0, 0, 0, UIWidget.Pivot.Center, 0);
			RgLabel titTxt = RgCreator.CreateText (tDescCont, Lang.inst().Get (2, 28), 0f, 39.2f, 1, 20, UIWidget.Pivot.Center, 0f, 0xFAECBBFF);
			// The text from the entry's t field is shrunk to fit a 268x60 box whose top-left
			// corner is at (-134, 12).
			RgLabel contentTxt = RgCreator.CreateText(tDescCont, _server.t, -134f, 12f, 1, 20, UIWidget.Pivot.TopLeft, 0f, 0xFAECBBFF);
			contentTxt.Width = 268;
			contentTxt.Height = 60;
			contentTxt.Overflow = UILabel.Overflow.ShrinkContent;
			contentTxt.X = -134f;
			contentTxt.Y = 12f;
		}

		// 获取到上一次登陆的服务器数据
		MVersion.Ts GetLastServer () {
			// The entry is chosen in a fixed order: first the one whose i equals
			// Dt.inst.dVersion.i, then the first whose f is "2", then index 0. An empty ts array
			// therefore throws on the last step.
			MVersion.Ts tMvTs = null;
			foreach (MVersion.Ts _ts in Dt.inst.dVersion.ts) {
				if (_ts.i == Dt.inst.dVersion.i) {
					tMvTs = _ts;
					break;
				}
			}
			if (tMvTs == null) {
				foreach (MVersion.Ts _ts in Dt.inst.dVersion.ts) {
					if (_ts.f == "2") {
						tMvTs = _ts;
						break;
					}
				}
			}
			if (tMvTs == null) {
				tMvTs = Dt.inst.dVersion.ts [0];
			}
			return tMvTs;
		}

		string GetStateIconByState (string _state) {
			// Convert.ToInt32 turns a null string into 0, which falls to the default branch. A
			// non-numeric string throws a FormatException.
			int tStateCode = System.Convert.ToInt32 (_state);
			string state = string.Empty;
			switch (tStateCode) {
				case 1:
					state = "flag_88";//ben_recommend_s
					break;
				case 2:
					state = "flag_87";//ben_crowded_s
					break;
				case 3:
					state = "flag_86";//ben_smooth_s
					break;
				case 4:
					state = "flag_89";//ben_update_s
					break;
				// Unknown codes, including 0 from null, are logged as a warning and get the same
				// icon as code 4.
				default:
					UtilG.LogWarning ("存在异常状态服务器 tStateCode = " + tStateCode);
					state = "flag_89";//ben_update_s
					break;
			}
			return state;
		}

		void BtnPress (GameObject _obj, bool _pressed) {
			RgContainer tRgCont = (RgContainer)RgView.GetListener (_obj).parameter;
			if (_pressed) {
			} else {
			}
		}

		/// <summary>
		/// Validation runs in order: name, then password, then mail in register mode. The tip is
		/// cleared first, so only the first failing message shows.
		/// </summary>
		void ProcessLoginOrReg (GameObject _go) {
			string name = mNameInput.Value;
			string pwd = mPwdInput.Value;
			mTip.Text = string.Empty;

			if (string.IsNullOrEmpty (name)) {
				mTip.Text = Lang.inst ().Get (2, 29);	//"请输入账号";
				return;
			}
			if (string.IsNullOrEmpty (pwd)) {
				mTip.Text = Lang.inst ().Get (2, 30);	//"请输入密码";
				return;
			}
			if (mShowLoginOrReg) {
				// Both name and password are URL-escaped before they go into the query string, so
				// characters such as & or = cannot split the parameters.
				RgNetwork.SendHttp (mRt, "server", "&username=" + WWW.EscapeURL (name) + "&type=login&password=" + WWW.EscapeURL (pwd) + string.Empty, 0);
			} else {
				string mail = mMailInput.Value;

				if (string.IsNullOrEmpty (mail)) {
					mTip.Text = Lang.inst ().Get (2, 31);	//"请输入邮箱";
					return;
				}
				// Registration sends the mail value as the qq parameter, next to username and
				// password.
				RgNetwork.SendHttp (mRt, "server", "&username=" + WWW.EscapeURL (name) + "&type=register&password=" + WWW.EscapeURL (pwd) + "&qq=" + WWW.EscapeURL (mail), 0);
			}
		}

		// self登陆成功回调
		public void ProcessLoginOrReg (bool _sucess, string _tip) {

			// On success the server entry comes from GetLastServer, overwriting any earlier
			// selection.
			if (_sucess) {
				mSelectedServerData = GetLastServer ();

				Dt.inst.dServerName = mSelectedServerData.n;

				// Saving reads mNameInput and mPwdInput, which exist only when UpdateLoginCont has
				// built the form, as it does under RgSelf.
				if (VeldeTor.instance.theSDK is RgSelf) {
					// 保存账号和密码
					string name = mNameInput.Value;
					name = WWW.EscapeURL (name);
					string pwd = mPwdInput.Value;
					pwd = WWW.EscapeURL (pwd);

					PlayerPrefs.SetString (ACCOUNT_NAME, name);
					PlayerPrefs.SetString (ACCOUNT_PWD, pwd);
				} else {
					// 不是self版本, 把click事件注销掉
					if (mCoveredSprite != null) {
						// Disabling the listener stops the cover's click from firing after an SDK
						// login has already succeeded.
						UIEventListener li = mCoveredSprite.go.GetComponent<UIEventListener> ();
						if (li != null) {
							li.enabled = false;
						}
					}
				}

				// 检测APP更新
				RgAsset.instance.CheckAppUpdate (delegate() {
					// LoginGame runs only after the app-update check calls back, as the completion
					// of the panel's exit effect.
					UtilUI.SetWinNewEffect3 (mLoginCont, LoginGame);
					// 选择服务器区
				});
			} else {
				#region self发登陆
				// Failure text is shown only for RgSelf, where mTip was created by the built-in
				// form.
				if (VeldeTor.instance.theSDK is RgSelf) {
					mTip.Text = _tip;
				}
				#endregion

			}
		}

		/// <summary>
		/// 加载资源 登陆成功
		/// </summary>
		public void GetHome () {
			// stop this music when enter the system
			Sound.instance.RemoveAccount ();

			// Each device field is URL-escaped before being appended to the home request.
			RgNetwork.SendHttp (mRt, "home", "&mac=" + WWW.EscapeURL (VeldeTor.instance.theSDK.maca)
				+ "&os=" + WWW.EscapeURL (VeldeTor.instance.theSDK.systemVersion)
				+ "&ptype=" + WWW.EscapeURL (VeldeTor.instance.theSDK.mobileModel)
				+ "&imei=" + WWW.EscapeURL (VeldeTor.instance.theSDK.GetImei ()), 0);
		}

		/// <summary>
		/// 处理成功返回信息解析之后的事情，初始化数据（游戏配置，用户数据等）；
		/// </summary>
		public void ProcessHomeAfter (RgModel _data) {
			// Guide data is created only when the response includes it.
			if (_data.guide != null) {
				Dt.inst.dGuide = RD.Create<RDGuide> (_data.guide);
				//属性赋值
				RgDataGet.SetGuideData();
			}
			// 是否使用新手引导
		    if (!Cf.IsHaveGuide(Cf.GuideStep.Step_nine)) {
		        Cf.needUseFirst = false;
		    } else {
                Cf.needUseFirst = false;
		    }

		    UtilG.Log ("Cf.needUseFirst = " + Cf.needUseFirst + ", _data.guide = " + _data.guide);
            
		    //临时用 , 隐藏登陆控件
		    HiddenLoginForm ();
            
            //用于初始化界面数据	 
			mRgModel = _data;

			// The model is stored before asset loading starts, because ProcessData later reads
			// mRgModel to build home data.
			mRt.uAsset.SetShow (true);
			RgAsset.instance.InitMainAsset ();
		}


		/// <summary>
		/// 开始更新下载
		/// </summary>
		public void ProcessData () {
			//加载提示
			mRt.uAsset.UpdateProgressDesc (Lang.inst ().Get (2, 32));

			bool useThread = false;

			useThread = false;
			if (useThread) {
				//异步线程操作
				mDbThread = new Thread (() => {
					RgDataGet.InitHomeData (mRgModel, true, mDbThread);
				});	
				
				mDbThread.Start ();
			} else {	
				// On this branch the data is built synchronously with no thread, so mDbThread
				// stays null.
				RgDataGet.InitHomeData (mRgModel, false, null);
			}

			// ProcessDBListener is registered here and unregisters itself once it sees
			// RgAsset.dbLoadComplete.
			RegisterUpdate (ProcessDBListener);
		}

		/// <summary>
		/// 数据信息都处理完后，处理的最后事件
		/// </summary>
		void ProcessDBListener () {
			// The progress bar is set to 100 on every call, before the completion check.
			mRt.uAsset.UpdateProgress (100);
			if (RgAsset.dbLoadComplete) {
				if (mDbThread != null) {
					mDbThread.Interrupt ();
					mDbThread = null;
				}
				if (mELoadDB != null) {
					UnityEngine.Object.Destroy (mELoadDB);
				}
				// The RgAsset load counters are reset and dbLoadOver is set, so a later load
				// starts from 0 out of 1.
				RgAsset.dbLoadComplete = false;
				RgAsset.dbCurrent = 0f;
				RgAsset.dbTotal = 1f;
				RgAsset.dbLoadOver = true;

				// The ad window is updated only when dCub exists, its idfa equals 1, and uMain is
				// present.
				if (Dt.inst.dCub != null && Dt.inst.dCub.idfa == 1 && UI.instance.uMain != null) {
					UI.instance.uMain.UpdateWinAd ();
				}

				//start time down
				if (UI.instance.uMain.uNetwork != null) {
					UI.instance.uMain.uNetwork.TimeDownAll ();
					UI.instance.uMain.uNetwork.CityTimeDown ();
				}

				ULoading.destScene = RDScene.Home;

				//游戏免费抽次数相关
				if (mRgModel != null) {
					if (mRgModel.signin != null) {
						// Signin data is created only when the stored home model contains it.
						Dt.inst.dSignin = RD.Create<RDSignin> (mRgModel.signin);
					}
				}
			
				//隐藏活动提示
				PlayerPrefs.SetString ("ActivityNotice", "1");
				//最后的，移除当前的事件	
				UnRegisterUpdate (ProcessDBListener);

				//已经用了主画布，删除登陆等相关内容
				mRt.uAsset.UpdateProgressDesc (Lang.inst ().Get (2, 33));
				// The account UI is removed only after this listener has been unregistered, so no
				// further update calls reach this object's handler.
				mRt.RemoveAccount ();

				if (mRt.uAsset != null) {
					mRt.uAsset.RemoveDownload ();
				}

				//移除bg
				mRt.RemoveUBootBg ();

				// The home UI is built last, after the account screen, the download view and the
				// boot background are gone.
				mRt.InitHomeUI (Cf.IS_GUIDE);

				//开始下载
				if (AssetUpdate.inst != null) {
					AssetUpdate.inst.StartBackgroundDownload ();
				}
			}	
		}
	}
}
