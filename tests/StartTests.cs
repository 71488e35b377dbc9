/*
 * Tests the path from boot to the home screen and back: logos, notice, asset update, sign-in,
 * server list, role creation, account switch and the quit key. It also tests what happens when the
 * server hangs, when a session is taken over, and when a DB file is damaged. Some tests change
 * environment variables (RG_SERVER_URL, RG_ACCOUNT, RG_SDK) or call the server's PHP endpoints
 * directly, to set up state the client then meets. Has, In and TapIn look objects up by name among
 * Player.Active(), and Type fills inputs in creation order.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using LitJson;
using mivitia.VeldeTor;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void J01_BootShowsTheLogosInTurnThenTheNotice()
	{
		Game.Run(() =>
		{
			Player.Start();
			Game.Until(() => Has("splash"));
			// The first logo shows alone, and the second must not appear until the first has gone.
			Assert.True(Has("elmero_tw_logo") && !Has("hrea_logo"));
			Game.Until(() => Has("hrea_logo"));
			Assert.False(Has("elmero_tw_logo"));
			Game.Until(() => Game.Can("btnSure"));
			Assert.False(Has("splash") || Has("hrea_logo"));
			// After the logos come the background, the network manager and its UI.
			Assert.True(Has("background") && RgNetwork.instance != null && UI.instance.uMain.uNetwork != null);
		});
	}

	[Fact]
	public void J01_LoadingTheHomeSceneAgainKeepsTheOneWorld()
	{
		Game.Run(() =>
		{
			Game.Home();
			VeldeTor tWorld = VeldeTor.instance;
			//战斗后回村: 场景 Map_Home 再载入, 其中的 Root 发现已有 world 便自毁
			AsyncOperation tLoad = Application.LoadLevelAsync(RDScene.Home.sceneName);
			Game.Until(() => tLoad.isDone);
			Engine.Frame();
			Assert.Same(tWorld, VeldeTor.instance);
			// Exactly one active object holds VeldeTor, and it is the same instance as before.
			Assert.Single(Player.Active(), _g => _g.GetComponent<VeldeTor>() != null);
		});
	}

	[Fact]
	public void J02_ServerGoneShowsTheCoverThenTheErrorDialog()
	{
		Game.Run(() =>
		{
			//只收连接不作答的服务器, 之后停掉
			TcpListener tHang = new TcpListener(IPAddress.Loopback, 0);
			tHang.Start();
			Environment.SetEnvironmentVariable("RG_SERVER_URL", "http://127.0.0.1:" + ((IPEndPoint)tHang.LocalEndpoint).Port + "/");
			Player.Start();
			Game.Until(() => Game.Can("btnSure"));
			Game.Tap("btnSure");
			//请求未答: 遮罩, 两秒后显示沙漏
			Game.Until(() => Has("mNetworkCover"));
			Engine.RunSeconds(3f);
			// An animation object under the cover shows after the wait.
			Assert.NotNull(In("mNetworkCover", ":mivitia.VeldeTor.RgAnimation"));
			//四秒未答: 网络不给力
			Game.Until(() => Game.Shows("网络不给力~"));
			// Stopping the listener ends the connection, which must bring up the error dialog and
			// remove the cover.
			tHang.Stop();
			Game.Until(() => Game.Shows("通讯异常"));
			Assert.False(Has("mNetworkCover"));
		});
	}

	[Fact]
	public void J02_Error301AsksToLogInAgainAndGoesBackToTheStart()
	{
		Game.Run(() =>
		{
			Game.Home();
			Game.Tap("close_btn");
			//同一账号在别处登录, 本机的会话作废
			new WebClient().DownloadString(Dt.inst.dServerURL + "login.php?type=login&rguid=" + Dt.inst.dUid + "&rgusk=" + Dt.inst.dUsk);
			Game.Tap("home_btn_fuli");
			Game.Until(() => Game.Shows("重新登入"));
			Game.Tap("btnSure");
			Game.Until(() => Game.Can("btnSure") && Game.Shows("欢迎来到本地服务器"));
			Assert.Null(UI.instance.uMain.uHomeInfo);
		});
	}

	[Fact]
	public void J03_UpdateWritesCfAndDbsThenRepairsADamagedDb()
	{
		Game.Run(() =>
		{
			Game.Home();
			Assert.True(File.Exists(Cf.clientAssetDirPath + "cf.txt"));
			//再次启动: 本地已有 cf.txt, 读线上 hash.txt 的 DB md5
			TheSDK.instance.Logout();
			Game.Until(() => Game.Can("btnSure"));
			Game.Tap("btnSure");
			// sanzi is absent, so this start uses an existing account and does not create a role.
			Game.Until(() => Game.Can("bg_3") && !Game.Can("sanzi"));
			Game.Tap("bg_3");
			Game.Until(() => UI.instance.uMain.uHomeInfo != null, 120f);
			string tDb = Cf.clientAssetDirPath + "DB/DB_Res.bytes";
			// The DB on disk must hash to the md5 the client holds.
			Assert.Equal(RgAsset.instance.valueMD5DBRes, UtilHash.GetFileHash(tDb));
			//战斗加载前的检查发现损坏的库, 确认后重新下载
			File.WriteAllText(tDb, "broken");
			bool tDone = false;
			RgAsset.instance.RepairDB(() => tDone = true);
			Assert.True(Game.Shows("文件损坏"));
			Game.Tap("btnSure");
			Game.Until(() => tDone);
			Assert.Equal(RgAsset.instance.valueMD5DBRes, UtilHash.GetFileHash(tDb));
		});
	}

	[Fact]
	public void J04_J06_NoticeShowsTheBoardThenTheSdkSignsIn()
	{
		Game.Run(() =>
		{
			Player.Start();
			Game.Until(() => Game.Shows("欢迎来到本地服务器"));
			Game.Tap("close_btn");
			Game.Until(() => Game.Can("sanzi"));
			Assert.Null(UI.instance.uMain.uWinNotice);
			Assert.Equal(Environment.GetEnvironmentVariable("RG_ACCOUNT"), Dt.inst.dUid);
			Assert.True(Game.Shows("本地服"));
		});
	}

	[Fact]
	public void J05_OwnAccountRegistersThenLogsInWithTypedNameAndPassword()
	{
		Game.Run(() =>
		{
			// Switches to the game's own account forms. finally clears the variable even if an
			// assertion fails.
			Environment.SetEnvironmentVariable("RG_SDK", "self");
			try
			{
				string tName = Environment.GetEnvironmentVariable("RG_ACCOUNT");
				Player.Start();
				Game.Until(() => Game.Can("btnSure"));
				Game.Tap("btnSure");
				Game.Until(() => Game.Can("login_btn_zhuce"));
				Game.Tap("bg_3");
				Assert.True(Game.Shows("得输入名字哦~"));
				Game.Tap("login_btn_zhuce");
				Type(tName, "pw1", "12345");
				Game.Tap("bg_3");
				Game.Until(() => Game.Can("sanzi"));
				// dRgType is 1 after registering and 0 after a plain login.
				Assert.Equal(1, Dt.inst.dRgType);
				//返回: 仍是注册表单, 切到登录表单时填好上次的账号
				Game.Tap("back_btn_1");
				Game.Until(() => Game.Can("login_btn_denglu"));
				Game.Tap("login_btn_denglu");
				Assert.True(Game.Shows(tName));
				Type(tName, "pw2");
				Game.Tap("bg_3");
				Game.Until(() => Game.Shows("账号或密码错误"));
				Type(tName, "pw1");
				Game.Tap("bg_3");
				Game.Until(() => Game.Can("sanzi"));
				Assert.Equal(0, Dt.inst.dRgType);
			}
			finally { Environment.SetEnvironmentVariable("RG_SDK", null); }
		});
	}

	[Fact]
	public void J07_ServerListPicksTheServerToEnter()
	{
		Game.Run(() =>
		{
			Player.Start();
			Game.Until(() => Game.Can("btnSure"));
			Game.Tap("btnSure");
			Game.Until(() => Game.Can("sanzi"));
			// The URL is cleared, so only picking from the list can set it again.
			Dt.inst.dServerURL = "";
			Game.Tap("panel_bg_16");
			Game.Until(() => Game.Shows("服务器列表"));
			Game.Tap("panel_bg_16");
			Game.Until(() => Game.Can("sanzi"));
			Assert.Equal(Environment.GetEnvironmentVariable("RG_SERVER_URL"), Dt.inst.dServerURL);
			Assert.Equal("本地服", Dt.inst.dServerName);
		});
	}

	[Fact]
	public void J08_NewRoleReachesTheHomeScreenWithItsName()
	{
		Game.Run(() =>
		{
			Game.Home();
			Assert.True(Game.Shows(Dt.inst.dPlayerName), Player.Look());
			Assert.Equal(Dt.inst.dPlayerName, Dt.inst.dCub.n);
			//等级、银币与村子的建筑
			Assert.True(Game.Shows("| " + Dt.inst.dCub.l + " |") && Game.Shows("| " + Dt.inst.dCub.s + " |") && Game.Shows("神殿 Lv.1"));
		});
	}

	[Fact]
	public void J08_EmptyOrTakenNameIsRefused()
	{
		Game.Run(() =>
		{
			//另一台设备已用了这个名字
			string tTaken = "n" + Guid.NewGuid().ToString("N").Substring(0, 6), tUrl = Environment.GetEnvironmentVariable("RG_SERVER_URL");
			WebClient tWeb = new WebClient();
			string tMember = tWeb.DownloadString(tUrl + "member.php?type=token&rkuid=" + tTaken + "&rktoken=token-" + tTaken);
			// The first two characters of the reply are dropped, and the rest is URL-unescaped
			// before parsing it as JSON for rgusk.
			string tUsk = JsonMapper.ToObject<RgModel>(WWW.UnEscapeURL(tMember.Substring(2))).rgusk;
			tWeb.DownloadString(tUrl + "login.php?type=login&rguid=" + tTaken + "&rgusk=" + tUsk + "&nickname=" + tTaken);
			Player.Start();
			Game.Until(() => Game.Can("btnSure"));
			Game.Tap("btnSure");
			Game.Until(() => Game.Can("sanzi"));
			Game.Tap("bg_3");
			Assert.True(Game.Can("btnSure"));
			Game.Tap("btnSure");
			Type(tTaken);
			Game.Tap("bg_3");
			Game.Until(() => Game.Shows("名字已被使用"));
			// A refused name leaves dSgUid empty.
			Assert.Equal("", Dt.inst.dSgUid);
		});
	}

	[Fact]
	public void J09_SwitchAccountGoesBackToTheStartAndBackKeyQuits()
	{
		Game.Run(() =>
		{
			Game.Home();
			Game.Tap("close_btn");
			TapIn("mHead", "bg_white");
			Game.Until(() => Game.Can("tExitBtnCont"));
			Game.Tap("tExitBtnCont");
			Assert.True(Game.Shows("是否要切换账号？"));
			// A fresh account, so the switch must sign in as a different uid.
			Environment.SetEnvironmentVariable("RG_ACCOUNT", "t" + Guid.NewGuid().ToString("N").Substring(0, 10));
			Game.Tap("btnSure");
			Game.Until(() => Game.Can("btnSure"));
			Assert.Null(UI.instance.uMain.uHomeInfo);
			Game.Tap("btnSure");
			Game.Until(() => Game.Can("sanzi"));
			Assert.Equal(Environment.GetEnvironmentVariable("RG_ACCOUNT"), Dt.inst.dUid);
			//返回键: SDK 退出 → 确认框; 取消后游戏照常, 再按返回键确认则退出
			Engine.PressKey(KeyCode.Escape);
			Engine.Frame();
			Assert.True(Game.Shows("退出遊戲？"));
			// The second bg_3 in the panel cancels: the dialog closes and no quit is requested.
			TapIn("mInfoPanelCont", "bg_3", 1);
			Assert.False(Game.Shows("退出遊戲？") || Engine.QuitRequested);
			Engine.PressKey(KeyCode.Escape);
			Engine.Frame();
			// The first bg_3 confirms, so quitting is requested.
			TapIn("mInfoPanelCont", "bg_3");
			Assert.True(Engine.QuitRequested);
		});
	}

	static bool Has(string _name) { return Player.Active().Exists(_g => _g.name == _name); }

	// 按创建顺序填写当前界面的输入框
	static void Type(params string[] _values)
	{
		// Inputs are filled in the order Player.Active() lists them. More values than inputs
		// throws.
		UIInput[] tInputs = Player.Active().Select(_g => _g.GetComponent<UIInput>()).Where(_i => _i != null).ToArray();
		for (int i = 0; i < _values.Length; i++) tInputs[i].value = _values[i];
	}

	// 某容器下的(第几个)同名物体; 点它
	static GameObject In(string _parent, string _name, int _nth = 0)
	{
		// ElementAtOrDefault gives null when there are fewer matches, and TapIn then throws.
		return Player.Active().Where(_g => _g.name == _name && _g.transform.parent != null && _g.transform.parent.name == _parent).ElementAtOrDefault(_nth);
	}
	static void TapIn(string _parent, string _name, int _nth = 0)
	{
		In(_parent, _name, _nth).SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Engine.Frame();
	}
}
