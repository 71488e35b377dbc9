/*
 * Drives the client through the home screen by tapping named GameObjects and waiting on
 * conditions, then checks the reward counters held in Dt.inst and the text Player.Look reports.
 * Each test runs inside Game.Run; a test that needs another account passes Home a lambda that sets
 * GameServer.Player fields such as lv or paid, and Home hands it on to Game.Home. TapIf is the
 * core that TapWith, TapLive, Tab and Buy only give a match to, and it waits for Idle before each
 * click, so no tap lands while mNetworkCover is active.
 */
using System;
using System.Linq;
using mivitia.VeldeTor;
using UnityEngine;
using Xunit;

// J49-J57: tasks, the welfare activities and the tutorial, from the home screen.
public class ActivityTests
{
	// The home screen with the activity notice it opens first closed.
	static void Home(Action<GameServer.Player> _give = null)
	{
		if (_give == null) Game.Home(); else Game.Home(_give);
		// The notice opens by itself after login; close_btn is tapped only once it is up.
		Game.Until(() => UI.instance.uMain.uWinActivityNotice != null);
		Game.Tap("close_btn");
	}

	/// <summary>
	/// True while no active object is named mNetworkCover; waits include it so the next check or
	/// tap comes after that cover is gone.
	/// </summary>
	static bool Idle() { return !Player.Active().Exists(_g => _g.name == "mNetworkCover"); }

	// Taps the first active GameObject of that name (any name: null) whose listener matches: lists and tabs share their sprites' names,
	// and the grey cover of a locked button shares the button's.
	static void TapIf(string _name, Func<UIEventListener, bool> _match)
	{
		// A function, not a value: it runs again on every poll and once more for the click, since
		// the matching object can appear or be replaced between frames. A null _name matches any
		// name.
		Func<GameObject> tFind = () => Player.Active().FirstOrDefault(_g => (_name == null || _g.name == _name) && _g.GetComponent<UIEventListener>() != null && _match(_g.GetComponent<UIEventListener>()));
		Game.Until(() => tFind() != null && Idle());
		// DontRequireReceiver keeps SendMessage from logging an error when nothing on the object
		// handles OnClick.
		tFind().SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Engine.Frame();
	}
	/// <summary>
	/// _param is boxed and compared with Equals, so TapWith(x, 0) matches a listener whose
	/// parameter is the int 0 but not a long 0 or the string "0"; _param must not be null.
	/// </summary>
	static void TapWith(string _name, object _param) { TapIf(_name, _l => _param.Equals(_l.parameter)); }
	/// <summary>
	/// Only listeners with an onClick handler count; a same-named object whose listener has none is
	/// passed over.
	/// </summary>
	static void TapLive(string _name) { TapIf(_name, _l => _l.onClick != null); }

	// The welfare window (on the sign-in tab) and its tabs.
	static void Welfare()
	{
		Game.Tap("home_btn_fuli");
		// Also waits for dSignin, which J50 reads right after this returns.
		Game.Until(() => UI.instance.uMain.uWinActivity != null && Dt.inst.dSignin != null && Idle());
	}
	static void Tab(UWinActivity.Kind _kind)
	{
		// With no name given, the tab is found only by the Kind its listener carries as parameter.
		TapWith(null, _kind);
		Game.Until(Idle);
	}

	// In the recharge window: buys the goods of that id (the billing stand-in pays only once the test has set isPaid).
	static void Buy(string _id)
	{
		// Picks the goods row whose parameter is a DNetPayradio.Fs with i equal to _id; Buy("7")
		// passes over every row whose i is another string.
		TapIf(null, _l => _l.parameter is DNetPayradio.Fs _f && _f.i == _id);
		Game.Tap("btnSure");
		Game.Until(Idle);
	}

	[Fact]
	public void J49_TheTaskListsShowAndADoneTaskGivesItsReward()
	{
		Game.Run(() =>
		{
			Home();
			Game.Until(() => !UI.instance.uMain.uHomeMenu.isMoving);
			Game.Tap("EHomeScene");
			Game.Until(() => Game.Can("home_btn_tiaozhanrenwu"));
			Game.Tap("home_btn_tiaozhanrenwu");
			Game.Until(() => Game.Can("btnGet1") && Game.Shows("每日登录"));
			// Gold is read before the claim, so the check holds whatever the account starts with:
			// 5000 more after btnGet1.
			int tGold = Dt.inst.dCub.s;
			Game.Tap("btnGet1");
			Game.Until(() => !Game.Can("btnGet1") && Game.Shows("x5000"));
			Assert.Equal(tGold + 5000, Dt.inst.dCub.s);
			Game.Tap("btnTab2");
			Game.Until(() => Game.Shows("初出茅庐"));
			Game.Tap("btnTab3");
			Game.Until(() => Game.Shows("荣誉满载") && Game.Shows("0/1000"));
		});
	}

	[Fact]
	public void J50_SigningInGivesTheDaysRewardOnceADay()
	{
		Game.Run(() =>
		{
			Home();
			Welfare();
			Assert.Equal(0, Dt.inst.dSignin.flag);
			int tGold = Dt.inst.dCub.s;
			Game.Tap("bg_5");
			Game.Until(() => Dt.inst.dSignin.flag > 0 && Game.Shows("x1000") && Idle());
			Assert.Equal(tGold + 1000, Dt.inst.dCub.s);
			// ts[0].f is a string here: the first day's entry reads "1" once signed.
			Assert.Equal("1", Dt.inst.dSignin.ts[0].f);
			//已签到: 按钮上盖着灰色的遮罩, 再按不再签到
			Game.Tap("btnSure");
			Game.Tap("bg_5");
			// One second of run time lets whatever the second tap set going finish before the gold
			// is compared.
			Engine.RunSeconds(1f);
			Assert.True(Idle() && Dt.inst.dCub.s == tGold + 1000);
		});
	}

	[Fact]
	public void J51_LevelAndServerDayRewardsAreClaimed()
	{
		Game.Run(() =>
		{
			Home(_p => _p.lv = 12);
			Welfare();
			Tab(UWinActivity.Kind.AwardLevelUp);
			int tGem = Dt.inst.dCub.g;
			// Each TapLive takes the first bg_3 that still has a handler, so the second tap claims
			// the next tier: 50 gems, then 100 more, 150 in all; tiers one and two then read 2 and
			// the third 0.
			TapLive("bg_3");
			Game.Until(() => Dt.inst.dCub.g == tGem + 50 && Idle());
			TapLive("bg_3");
			Game.Until(() => Dt.inst.dCub.g == tGem + 150 && Idle());
			Assert.Equal(new[] { 2, 2, 0 }, Dt.inst.dLevelup.ts.Take(3).Select(_t => _t.f));
			Game.Tap("close_btn");
			Game.Until(() => UI.instance.uMain.uWinActivity == null && Game.Can("home_btn_award"));
			Game.Tap("home_btn_award");
			Game.Until(() => Game.Can("btnGet1"));
			TapLive("btnGet1");
			// The day-line reward adds 20 gems: 170 - 150.
			Game.Until(() => Dt.inst.dCub.g == tGem + 170 && !Game.Can("btnGet1"));
			Assert.Equal(new[] { 2, 0 }, Dt.inst.dDayline.ts.Take(2).Select(_t => _t.f));
		});
	}

	[Fact]
	public void J51_TheTimedSummonAndTheOnlineRewardAreClaimedWhenDueAndCountDownAgain()
	{
		Game.Run(() =>
		{
			//一小时前领过神秘召唤, 五分钟前上线
			Home(_p => { _p.timingTaken -= 3600; _p.onlineSince -= 300; });
			Welfare();
			Tab(UWinActivity.Kind.AwardTimed);
			// rtime 0 means the summon can be taken now, an hour after the one set above; after
			// the claim it restarts at 3600.
			Assert.Equal(0, Dt.inst.dTiming.rtime);
			int tTickets = RDBag.GetBagItemNum(20002);
			TapLive("bg_3");
			Game.Until(() => Dt.inst.dTiming.rtime == 3600 && Game.Shows("距离领取还有") && Idle());
			Assert.Equal(tTickets + 1, RDBag.GetBagItemNum(20002));
			Game.Tap("close_btn");
			Game.Until(() => UI.instance.uMain.uWinActivity == null && Game.Can("home_btn_online"));
			Game.Tap("home_btn_online");
			Game.Until(() => Game.Can("btnGet1") && Idle());
			int tCoin = Dt.inst.dCub.s;
			TapLive("btnGet1");
			//第二档 (15分钟) 还差约10分钟, 按钮置灰
			Game.Until(() => Dt.inst.dCub.s == tCoin + 1000 && Dt.inst.dOnline.ts[0].f == 2 && Idle());
			// With the 15-minute tier and 5 minutes already online, at most 600 seconds remain;
			// the lower bound 540 leaves up to a minute for the time the test itself runs.
			Assert.InRange(Dt.inst.dOnline.time, 540, 600);
			Assert.True(Dt.inst.dOnline.ts[1].f == 0 && !Game.Can("btnGet1") && Game.Shows("x1000"), Player.Look());
		});
	}

	[Fact]
	public void J52_AKnownGiftCodeGivesItsRewardOnceAndAnUnknownOneIsRefused()
	{
		Game.Run(() =>
		{
			Home();
			Welfare();
			Tab(UWinActivity.Kind.CDKEY);
			int tGem = Dt.inst.dCub.g;
			//空的输入框: 客户端自己提示 (输入框的提示之外又弹出同一句), 不发出请求
			Game.Tap("bg_3");
			// IndexOf and LastIndexOf differ only when the prompt text occurs at least twice on
			// screen.
			Assert.True(Player.Look().IndexOf("请输入兑换码") != Player.Look().LastIndexOf("请输入兑换码") && Idle());
			Assert.True(Player.TypeText("UILabel(Clone)", "nonesuch"));
			Game.Tap("bg_3");
			Game.Until(() => Game.Shows("兑换码无效") && Idle());
			Assert.True(Player.TypeText("UILabel(Clone)", "welcome"));
			Game.Tap("bg_3");
			// A known code adds 100 gems; the same text tapped again must be refused and leave
			// them at tGem + 100.
			Game.Until(() => Dt.inst.dCub.g == tGem + 100 && Idle());
			Game.Tap("bg_3");
			Game.Until(() => Game.Shows("兑换码已经用过了"));
			Assert.Equal(tGem + 100, Dt.inst.dCub.g);
		});
	}

	[Fact]
	public void J53_TheFirstChargeGiftAfterPayingAndTheGrowthFundBoughtAtVip2()
	{
		Game.Run(() =>
		{
			Home(_p => { _p.paid = 60; _p.v = 2; _p.g = 1500; _p.lv = 12; });
			Welfare();
			Tab(UWinActivity.Kind.AwardFirstCharge);
			TapLive("bg_3");
			// The first charge gift gives 100 gems, 1500 to 1600, and sets f to 2.
			Game.Until(() => Dt.inst.dFirstPayBag.f == 2 && Dt.inst.dCub.g == 1600 && Idle());
			//领到的礼物窗在最上层, 先点掉
			Game.Tap("btnSure");
			Tab(UWinActivity.Kind.AwardChargeLevelUp);
			Assert.True(Game.Shows("VIP2[-]方可购买") && Game.Shows("总计可获得[fff000] 1000"), Player.Look());
			TapLive("bg_3");
			Game.Tap("btnSure");
			// Buying the fund costs 1000 gems (1600 - 1000 = 600) and sets flag to 1; its first
			// tier then pays 100, reaching 700.
			Game.Until(() => Dt.inst.dActivityGrowth.flag == 1 && Dt.inst.dCub.g == 600 && Idle());
			TapLive("bg_3");
			Game.Until(() => Dt.inst.dActivityGrowth.ts[0].f == 2 && Dt.inst.dCub.g == 700);
			Assert.Equal(0, Dt.inst.dActivityGrowth.ts[1].f);
		});
	}

	[Fact]
	public void J53_TheMonthCardIsOfferedAndBecomesActiveOnlyOncePaid()
	{
		Game.Run(() =>
		{
			Home();
			Welfare();
			Tab(UWinActivity.Kind.CardMonth);
			// d is -1 while no month card is owned.
			Assert.True(Game.Shows("月卡") && Game.Shows("US $4.99") && Dt.inst.dMonthCard.fs[0].d == -1, Player.Look());
			TapLive("bg_3");
			Game.Until(() => UI.instance.uMain.uWinFirstPay != null && UI.instance.uMain.uWinActivity == null);
			Buy("7");
			// Without isPaid the purchase gives nothing and the gems stay at the account's 300;
			// once it is set the same goods add 300, reaching 600, and the card shows 30 days.
			Assert.Equal(300, Dt.inst.dCub.g);
			com.unity3d.player.UnityPlayerActivity.isPaid = true;
			Buy("7");
			Game.Until(() => Dt.inst.dCub.g == 600);
			Game.Tap("close_btn");
			Game.Until(() => UI.instance.uMain.uWinFirstPay == null && Game.Can("home_btn_fuli"));
			Welfare();
			Tab(UWinActivity.Kind.CardMonth);
			Assert.True(Dt.inst.dMonthCard.fs[0].d == 30 && Game.Shows("剩余：[00ff00]30[-] 天"), Player.Look());
		});
	}

	[Fact]
	public void J53_UnpaidTheFirstChargeGiftLeadsToRechargeAndBelowVip2TheFundIsShut()
	{
		Game.Run(() =>
		{
			Home();
			Welfare();
			Tab(UWinActivity.Kind.AwardChargeLevelUp);
			int tGem = Dt.inst.dCub.g;
			Game.Tap("bg_3");
			Engine.RunSeconds(1f);
			// Below VIP2 a plain tap on bg_3 changes nothing: a second later the fund flag and
			// gems are as before and no confirm dialog is up.
			Assert.True(Idle() && Dt.inst.dActivityGrowth.flag == 0 && Dt.inst.dCub.g == tGem && !Game.Can("btnSure"));
			Tab(UWinActivity.Kind.AwardFirstCharge);
			Assert.Equal(0, Dt.inst.dFirstPayBag.f);
			TapLive("bg_3");
			Game.Until(() => UI.instance.uMain.uWinFirstPay != null && UI.instance.uMain.uWinActivity == null);
		});
	}

	[Fact]
	public void J54_RechargeAndConsumptionTiersAreClaimedAndTheDailyPackAfterTheDaysPayment()
	{
		Game.Run(() =>
		{
			Home(_p => { _p.paid = 60; _p.cost = 500; });
			Game.Tap("home_icon_event");
			Game.Until(() => UI.instance.uMain.uWinShortTermActivity != null && Dt.inst.dSaleact != null && Idle());
			int tGold = Dt.inst.dCub.s;
			//打开时显示下一档 (还差多少), 点第一档领取
			TapWith("bg_white", 0);
			// The row chosen by parameter 0 is claimed here for 1200 gold; on the tab with
			// parameter 1 the same steps add 10000 more (11200 - 1200).
			TapLive("bg_3");
			Game.Until(() => Dt.inst.dCub.s == tGold + 1200 && Idle());
			TapWith("activity_btn_7", 1);
			TapWith("bg_white", 0);
			TapLive("bg_3");
			Game.Until(() => Dt.inst.dCub.s == tGold + 11200 && Idle());
			TapWith("activity_btn_7", 2);
			Game.Until(() => Dt.inst.dDailypay != null && Idle());
			//今天未充值: 每日充值的按钮去充值
			Assert.Equal(0, Dt.inst.dDailypay.ts[0].f);
			TapLive("bg_3");
			Game.Until(() => UI.instance.uMain.uWinFirstPay != null && UI.instance.uMain.uWinShortTermActivity == null);
			//付款后回来领取
			com.unity3d.player.UnityPlayerActivity.isPaid = true;
			Buy("1");
			Game.Tap("close_btn");
			Game.Until(() => UI.instance.uMain.uWinFirstPay == null && Game.Can("home_icon_event"));
			Game.Tap("home_icon_event");
			Game.Until(() => UI.instance.uMain.uWinShortTermActivity != null && Idle());
			TapWith("activity_btn_7", 2);
			// f 1 marks the daily pack claimable after the day's payment; claiming sets 2 and adds
			// 30000 gold.
			Game.Until(() => Dt.inst.dDailypay != null && Dt.inst.dDailypay.ts[0].f == 1 && Idle());
			int tCoin = Dt.inst.dCub.s;
			TapLive("bg_3");
			Game.Until(() => Dt.inst.dDailypay.ts[0].f == 2 && Dt.inst.dCub.s == tCoin + 30000 && Idle());
		});
	}

	[Fact]
	public void J54_TheTierBarEndsBetweenTheReachedTierAndTheNext()
	{
		Game.Run(() =>
		{
			//充值档 60/300/1000, 消费档 500/2000/5000; 第 i 档的点在进度条 60 + 75i 处
			Home(_p => { _p.paid = 200; _p.cost = 1500; });
			Game.Tap("home_icon_event");
			Game.Until(() => UI.instance.uMain.uWinShortTermActivity != null && Dt.inst.dSaleact != null && Idle());
			// Single throws unless exactly one flag_129 is active, which is why the wait after
			// switching tabs counts them.
			Func<int> tBar = () => Player.Active().Single(_g => _g.name == "flag_129").GetComponent<UIWidget>().width;
			// paid 200 lies between tiers 60 and 300, whose points are at 60 and 135: 60 + 75 *
			// (200 - 60) / (300 - 60) = 103.75, shown as 103.
			Assert.Equal(103, tBar());
			TapWith("activity_btn_7", 1);
			Game.Until(() => Idle() && Player.Active().Count(_g => _g.name == "flag_129") == 1);
			// cost 1500 lies between 500 and 2000: 60 + 75 * (1500 - 500) / (2000 - 500) = 110.
			Assert.Equal(110, tBar());
		});
	}

	[Fact]
	public void J55_SharingOnceADaySendsItsRewardToTheMailbox()
	{
		Game.Run(() =>
		{
			Home();
			Welfare();
			Tab(UWinActivity.Kind.Share);
			int tGem = Dt.inst.dCub.g;
			TapLive("bg_3");
			Game.Tap("share_plat_3");
			Game.Until(() => Dt.inst.dShare.ts[0].f == 2 && Idle());
			//奖励寄到邮箱: 两封欢迎信之外多一封, 幻神石还没加
			Assert.True(Game.Shows("x20") && Game.Shows("奖励已发送至邮箱"));
			Assert.Equal(3, Dt.inst.dCub.GetTipNum(4));
			Assert.Equal(tGem, Dt.inst.dCub.g);
		});
	}

	[Fact]
	public void J56_TheNoticeListsTheRunningEventsAndReviewModeShowsTheAdPage()
	{
		Game.Run(() =>
		{
			// With idfa set to 1 before login, both the ad window and the notice open; the
			// notice's texts are read once the ad window is gone.
			Game.Home(_p => _p.idfa = 1);
			Game.Until(() => UI.instance.uMain.uWinAd != null && UI.instance.uMain.uWinActivityNotice != null);
			Game.Tap("panel_tx_10");
			Game.Tap("close_btn");
			Game.Until(() => UI.instance.uMain.uWinAd == null);
			Assert.True(Game.Shows("累计充值") && Game.Shows("累计消费") && Game.Shows("活动内容"), Player.Look());
			Game.Tap("close_btn");
			//审核模式不显示福利与活动入口
			Assert.True(Game.Can("home_btn_notice") && !Game.Can("home_btn_fuli") && !Game.Can("home_icon_event"));
		});
	}
}
