/*
 * Each test starts through Game.Run, which gives it a fresh domain, account and data folder, and
 * Game.Home, which edits the player's record on the server and signs in again. Ring, Open and Info
 * chain the same cycle: wait for the ring menu to stop, tap the building, tap the item, wait for
 * the window and for Idle, tap close, then wait until the window is gone and the home menu is
 * back. That final wait is what lets the next call start, because Ring reads uHomeMenu.isMoving
 * straight away. Assertions read both Dt.inst data and the Player.Look text dump.
 */
using System;
using System.Linq;
using mivitia.VeldeTor;
using UnityEngine;
using Xunit;

// J10-J15 from the home screen: the village's buildings, ring menus and icons, the mines, the info windows, the task bar and its
// rewards, the level-up window, managing pets and awakening one.
public class HomeTests
{
	// Taps a building (null: none, the menu stays) then the item of its ring menu or of the home screen, waits for its window, and closes it back to the village.
	static void Open(string _build, string _item, Func<UMain, object> _win, string _close = "close_btn")
	{
		// With _build null the item is a home-screen icon and is tapped directly, with no ring
		// menu.
		if (_build != null) Ring(_build, _item);
		Game.Tap(_item);
		// Idle is part of the wait because the network cover stops taps, so a close tapped during
		// a request would be lost.
		Game.Until(() => _win(UI.instance.uMain) != null && Game.Can(_close) && Idle());
		Engine.RunSeconds(0.5f);
		Game.Tap(_close);
		// Waiting for uHomeMenu to come back is required: the next Ring dereferences it without a
		// null check.
		Game.Until(() => _win(UI.instance.uMain) == null && UI.instance.uMain.uHomeMenu != null);
	}

	// Taps a building once its ring menu has stopped moving (a tap meanwhile is ignored), then waits for the item of its menu.
	static void Ring(string _build, string _item)
	{
		// Precondition: uHomeMenu must already exist, or this condition throws inside Until.
		Game.Until(() => !UI.instance.uMain.uHomeMenu.isMoving);
		Game.Tap(_build);
		Game.Until(() => Game.Can(_item));
	}

	// No request in flight: the network cover that stops the taps is down.
	static bool Idle() { return !Player.Active().Exists(_g => _g.name == "mNetworkCover"); }

	// The activity notice that the home screen opens first.
	static void CloseNotice()
	{
		// Can and Tap match by name, so while the notice is open its close_btn would satisfy the
		// close waits in Open and Info; each test closes it first.
		Game.Until(() => UI.instance.uMain.uWinActivityNotice != null);
		Game.Tap("close_btn");
	}

	[Fact]
	public void J10_EachBuildingsRingMenuAndTheHomeIconsOpenTheirWindows()
	{
		Game.Run(() =>
		{
			Game.Home(_p => _p.lv = 12);
			CloseNotice();
			// The world map has no close_btn and is left through btnBack, so its calls pass that
			// name.
			Open("EHomeScene", "home_btn_zhandou", _m => _m.uWorldMap, "btnBack");
			Open("EHomeScene", "home_btn_shishen", _m => _m.uWinPet);
			Open("EHomeScene", "home_btn_tiaozhanrenwu", _m => _m.uWinTask);
			Open("EHomeScene", "home_btn_shejiao", _m => _m.uWinFriend);
			Open("EHomeScene", "home_btn_shangdian", _m => _m.uWinShop);
			Open("Hospital", "home_btn_zhandoujilu", _m => _m.uWinPk);
			Open("Hospital", "home_btn_cangku", _m => _m.uWinStorehouse);
			Open("Hospital", "home_btn_gouyuqianghua", _m => _m.uWinCompound);
			Open("Hospital", "home_btn_tree", _m => _m.uWinMikoBlessing);
			Open("Hospital", "home_btn_xinxi", _m => _m.uWinMingshenhaoMes);
			Open("Transport", "home_btn_zhandou", _m => _m.uWorldMap, "btnBack");
			Open("Transport", "home_btn_buchong_1", _m => _m.uWinShop);
			Open("Transport", "home_btn_xinxi", _m => _m.uWinWaiyumenMes);
			Open("Summon", "home_btn_zhaohuan", _m => _m.uWinSummon);
			Open("Summon", "home_btn_xinxi", _m => _m.uWinSummonMes);
			Open("MagicShop", "home_btn_goumai", _m => _m.uWinMagicShop);
			Open("MagicShop", "home_btn_xinxi", _m => _m.uWinMagicShopMes);
			Open("Pool", "home_btn_buchong_3", _m => _m.uWinFirstPay);
			Open("Pool", "home_btn_xinxi", _m => _m.uWinZhaocaimaoMes);
			Open("Strength", "home_btn_shishen", _m => _m.uWinPet);
			Open("Strength", "home_btn_shishenqianghua", _m => _m.uWinStrength);
			Open("Strength", "home_btn_shishenjinhua", _m => _m.uWinPetEvolution);
			Open("Strength", "home_btn_xinxi", _m => _m.uWinJulingtaMes);
			Open("Pubs", "home_btn_xuyuanchi", _m => _m.uWinTavern);
			Open("Pubs", "home_btn_xinxi", _m => _m.uWinTavernMes);
			Open("Mined", "home_btn_buchong_2", _m => _m.uWinZhaocaimao);
			Open("Mined", "home_btn_xinxi", _m => _m.uWinJubaoxiangMes);
			Open("YuShenTan", "home_btn_shishenronghe", _m => _m.uWinPetFuse);
			Open("YuShenTan", "home_btn_shishenhuanxing", _m => _m.uWinPetResolve);
			Open("YuShenTan", "home_btn_xinxi", _m => _m.uWinPetFuseAndResolveMes);
			Open("ShiLianTa", "home_btn_shilianta", _m => _m.uWinShiLianTa);
			Open("ShiLianTa", "home_btn_xinxi", _m => _m.uWinShiLianTaMes);
			// From here on the items are icons on the home screen itself, opened without tapping
			// any building.
			Open(null, "home_btn_pay", _m => _m.uWinFirstPay);
			Open(null, "home_btn_notice", _m => _m.uWinActivityNotice);
			Open(null, "home_btn_fuli", _m => _m.uWinActivity);
			Open(null, "home_icon_event", _m => _m.uWinShortTermActivity);
			Open(null, "home_btn_zhaocaimao", _m => _m.uWinZhaocaimao);
			Open(null, "home_btn_firstpay", _m => _m.uWinActivity);
			Open(null, "home_btn_online", _m => _m.uWinOnlineAward);
			Open(null, "home_btn_award", _m => _m.uWinServerAward);
			Open(null, "panel_bg_18", _m => _m.uWorldMap, "btnBack");
			Open(null, "home_icon_email", _m => _m.uWinMail);
			Open(null, "home_btn_pvp", _m => _m.uWinPk);
		});
	}

	[Fact]
	public void J10_ALockedBuildingOnlyTellsItsUnlockLevel()
	{
		Game.Run(() =>
		{
			Game.Home();
			CloseNotice();
			// At the default level the tavern is still locked; the building is tapped and the wait
			// is for the menu item that does appear.
			Ring("Pubs", "home_btn_zhandou");
			Game.Until(() => Player.Active().Exists(_g => _g.name == "mTextPrompt"));
			// The dump's parts are split on '|', and exactly two of them must carry the unlock
			// text.
			Assert.Equal(2, Player.Look().Split('|').Count(_l => _l.Contains(Lang.inst().Get(2, 251, 3))));
			Assert.False(Game.Can("home_btn_xuyuanchi"));
			// No ring menu opened, so the menu type stays Undefined.
			Assert.Equal(Cf.BuildEnum.Undefined, Cf.HOMEMENU_TYPE);
		});
	}

	[Fact]
	public void J10_TheStaminaCountdownEndsAtFullWhileTheTicketsOneRunsOn()
	{
		Game.Run(() =>
		{
			//体力差1点 (5分钟后回满), 竞技券差1张 (30分钟)
			Game.Home(_p => { _p.P = _p.MaxP - 1; _p.PP = 9; });
			CloseNotice();
			// At start both bars are one short: stamina reads 59/60 and tickets read 9/10.
			Assert.True(Game.Shows(" 59/60 ") && Game.Shows(" 9/10 "), Player.Look());
			// 320 game seconds cover the five minutes of stamina regeneration (300 s) with 20 s to
			// spare.
			Game.Until(() => Game.Shows(" 60/60 "), 320f);
			Engine.RunSeconds(2f);
			// Two seconds after stamina fills, tickets must still read 9/10, since their 30
			// minutes have not passed.
			Assert.True(Game.Shows(" 9/10 "), Player.Look());
		});
	}

	[Fact]
	public void J11_CollectingTheMineAddsItsCoinsToTheGoldOnScreenAndAnEmptyPoolSaysSo()
	{
		Game.Run(() =>
		{
			//聚宝箱已产了两小时 (每小时2000, VIP0 的容量10000)
			Game.Home(_p => _p.mineAt -= 7200);
			CloseNotice();
			// Two hours at 2000 per hour gives 4000; the extra 10 allows for the seconds that pass
			// before this check.
			Assert.InRange(Dt.inst.dCsb.s, 4000, 4010);
			Ring("Mined", "home_btn_qianbi");
			Game.Tap("home_btn_qianbi");
			// Starting gold is 10000, so collecting 4000 gives at least 14000, and the screen must
			// show the same figure.
			Game.Until(() => Dt.inst.dCub.s >= 14000 && Game.Shows(" " + Dt.inst.dCub.s));
			Ring("Pool", "home_btn_baoshi");
			Game.Tap("home_btn_baoshi");
			Game.Until(() => Game.Shows(Lang.inst().Get(2, 691)));
			// The empty pool's message must come back with the 300 gems left as they were.
			Assert.Equal(300, Dt.inst.dCub.g);
		});
	}

	// A building's info window, then its button to the building's own window, closed back to the village.
	static void Info(string _build, string _go, Func<UMain, object> _win, string _close = "close_btn")
	{
		// Same cycle as Open, except the building's window is reached from a button in its info
		// window.
		Ring(_build, "home_btn_xinxi");
		Game.Tap("home_btn_xinxi");
		Game.Until(() => Game.Can(_go));
		Engine.RunSeconds(0.5f);
		Game.Tap(_go);
		Game.Until(() => _win(UI.instance.uMain) != null && Game.Can(_close) && Idle());
		Engine.RunSeconds(0.5f);
		Game.Tap(_close);
		Game.Until(() => _win(UI.instance.uMain) == null && UI.instance.uMain.uHomeMenu != null);
	}

	[Fact]
	public void J12_BuildingInfoWindowsShowTheirYieldAndLeadToTheBuildingsWindow()
	{
		Game.Run(() =>
		{
			Game.Home(_p => _p.lv = 12);
			CloseNotice();
			Ring("Mined", "home_btn_xinxi");
			Game.Tap("home_btn_xinxi");
			// 2000 per hour and a 10000 capacity are the VIP0 yield set up in the mine test above.
			Game.Until(() => Game.Shows("+2000个/小时") && Game.Shows("10000个"));
			Game.Tap("bg_3");
			Game.Until(() => UI.instance.uMain.uWinJubaoxiangMes == null && UI.instance.uMain.uHomeMenu != null);
			Info("Pubs", "bg_3", _m => _m.uWinTavern);
			Info("Summon", "bg_3", _m => _m.uWinSummon);
			Info("Transport", "bg_3", _m => _m.uWorldMap, "btnBack");
			Info("ShiLianTa", "bg_3", _m => _m.uWinShiLianTa);
			Info("MagicShop", "btnGo", _m => _m.uWinMagicShop);
			Info("YuShenTan", "btnFuse", _m => _m.uWinPetFuse);
			Info("YuShenTan", "btnResolve", _m => _m.uWinPetResolve);
		});
	}

	[Fact]
	public void J13_ClearedChapterAndReachedTaskIconsPayTheirRewards()
	{
		Game.Run(() =>
		{
			//第一章七关已通, 引导停在第13步 (领本章奖励); 符文任务与召唤任务都已达成
			Game.Home(_p => { _p.lv = 3; _p.progress[1] = 100107; _p.guides = "13,0"; });
			CloseNotice();
			Game.Tap("home_btn_task");
			// The wait requires both the data and the text on screen to show the new totals after
			// the chapter reward.
			Game.Until(() => Dt.inst.dCub.s == 10100 && Game.Shows(" 10100") && Game.Shows(" 301"));
			Game.Tap("home_btn_summon");
			Game.Until(() => Game.Shows("恭喜获得") && Game.Can("btnSure"));
			Assert.Contains("icon_award_20001", Player.Look());
			// The summon task's reward must land in the bag as exactly one item 20001.
			Assert.Equal(1, RDBag.GetBagItemNum(20001));
			Game.Tap("btnSure");
			// The rune count is captured before the tap, so the reward shows up as exactly one
			// more rune.
			int tRunes = Dt.inst.dRune.runeList.Count;
			Game.Tap("home_btn_rune");
			Game.Until(() => Dt.inst.dRune.runeList.Count == tRunes + 1 && Game.Can("btnSure"));
			Assert.Contains("rune_bg_quality_", Player.Look());
		});
	}

	[Fact]
	public void J13_AFightAnswerCarryingLvOpensTheLevelUpWindowBeforeTheResult()
	{
		Game.Run(() =>
		{
			// Experience one short of level 2 means the first fight's experience is enough to
			// level up.
			Game.Home(_p => _p.exp = GameServer.Player.NeedExp(1) - 1);
			CloseNotice();
			Ring("EHomeScene", "home_btn_zhandou");
			Game.Tap("home_btn_zhandou");
			Game.Until(() => Game.Can("map_block_1"));
			Game.Tap("map_block_1");
			Game.Until(() => Game.Can("btnFight1"));
			Game.Tap("btnFight1");
			Game.Until(() => Game.Can("bg_5"));
			Game.Tap("head_frame");
			Game.Tap("bg_5");
			// 300 game seconds leave room for the whole fight to play out before the level-up
			// window.
			Game.Until(() => UI.instance.uMain.uWinLvUp != null, 300f);
			Assert.Equal(2, Dt.inst.dCub.l);
			Assert.True(Game.Shows("| 2 |") && Game.Shows("+ " + RDLvUp.GetById(2).goldAdd), Player.Look());
			// While the level-up window is open the fight result does not exist yet; closing it
			// with bg_white brings the result up.
			Assert.Null(UI.instance.uMain.uFightResult);
			Game.Tap("bg_white");
			Game.Until(() => UI.instance.uMain.uWinLvUp == null && UI.instance.uMain.uFightResult != null);
		});
	}

	// Waits for then taps the active GameObject of that name whose listener carries that parameter (tabs and sheet buttons share their sprite's name).
	static void TapParam(string _name, string _param)
	{
		// The lookup is a function so it runs again after Until: the match found while waiting is
		// not reused, and the object is found afresh for the tap.
		Func<GameObject> tFind = () => Player.Active().FirstOrDefault(_g => _g.name == _name && _g.GetComponent<Collider>() != null
			&& _g.GetComponent<UIEventListener>() != null && _param.Equals(_g.GetComponent<UIEventListener>().parameter));
		Game.Until(() => tFind() != null);
		tFind().SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Engine.Frame();
	}

	/// <summary>
	/// Returns null once the pet is gone; the sale check relies on that.
	/// </summary>
	static RDUnit Pet(int _id) { return Dt.inst.dPetTest.unitList.Find(_u => _u.id == _id); }

	// The pet window from the ground menu, on the info tab of that pet, with its settings sheet open.
	static void PetSheet(int _id)
	{
		// When the pet window is already open it is reused, so repeated calls skip the ring menu.
		if (UI.instance.uMain.uWinPet == null)
		{
			Ring("EHomeScene", "home_btn_shishen");
			Game.Tap("home_btn_shishen");
			Game.Until(() => UI.instance.uMain.uWinPet != null && Game.Can("head_frame"));
		}
		TapParam("head_frame", _id + "");
		// If the settings button bg_74 is not visible, the tab with parameter "0" is selected
		// first.
		if (!Game.Can("bg_74")) TapParam("bg_76", "0");
		Game.Tap("bg_74");
		Game.Until(() => Game.Shows(Lang.inst().Get(2, 337)));
	}

	[Fact]
	public void J14_LockSetMainAndReleaseForGoldThroughTheSettingsSheet()
	{
		Game.Run(() =>
		{
			// Two pets from the summon pool join the leader, making three; selling one leaves the
			// 2/50 that is checked later.
			Game.Home(_p => { foreach (int tKind in GameServer.Player.SummonPool(3, 3, 0).Take(2)) _p.AddPet(tKind); });
			CloseNotice();
			RDUnit tOld = Dt.inst.dPetTest.unitList.Find(_u => _u.leader);
			RDUnit[] tNew = Dt.inst.dPetTest.unitList.Where(_u => !_u.leader).ToArray();
			//锁定: d1 e=1; 锁定的不能出售
			PetSheet(tNew[0].id);
			TapParam("flag_53", "4");
			TapParam("bg_3", "2");
			// Idle is included so the next sheet is not opened while the lock request is still in
			// flight.
			Game.Until(() => Pet(tNew[0].id).locked && Idle());
			PetSheet(tNew[0].id);
			TapParam("bg_3", "5");
			// Trying to sell the locked pet only brings up message 333, which btnSure dismisses.
			Game.Until(() => Game.Shows(Lang.inst().Get(2, 333)));
			Game.Tap("btnSure");
			//解锁并设为主要式神: d1 c=1 e=0; 原主要式神不再是
			PetSheet(tNew[0].id);
			TapParam("flag_53", "3");
			TapParam("flag_53", "4");
			TapParam("bg_3", "2");
			Game.Until(() => Pet(tNew[0].id).leader && !Pet(tNew[0].id).locked && !Pet(tOld.id).leader && Idle());
			//出售: 确认框里是售价, d2 后铜币增加, 列表少一只
			PetSheet(tNew[1].id);
			TapParam("bg_3", "5");
			// Only the first line of the price message is matched against the screen.
			Game.Until(() => Game.Shows(Lang.inst().Get(2, 708, tNew[1].sell).Split('\n')[0]));
			Game.Tap("btnSure");
			Game.Until(() => Pet(tNew[1].id) == null && Game.Shows("式神: 2/50"));
			// Gold is the starting 10000 plus the sold pet's sell value.
			Assert.Equal(10000 + tNew[1].sell, Dt.inst.dCub.s);
		});
	}

	[Fact]
	public void J15_AwakeningSpendsTheJadesAndShowsTheResultElseSaysTheyAreShort()
	{
		Game.Run(() =>
		{
			//潮音 (觉醒要 3031x5, 3032x3, 3033x1, 3012x2) 的勾玉够, 焰灵的不够
			Game.Home(_p => { _p.AddPet(100003); _p.AddPet(200003); _p.essence[3031] = 5; _p.essence[3032] = 3; _p.essence[3033] = 1; _p.essence[3012] = 2; });
			CloseNotice();
			// Pets are found by kind because Home gave out the kinds, and the ids are assigned by
			// the server.
			int tChao = Dt.inst.dPetTest.unitList.Find(_u => _u.kindId == 100003).id, tYan = Dt.inst.dPetTest.unitList.Find(_u => _u.kindId == 200003).id;
			Ring("EHomeScene", "home_btn_shishen");
			Game.Tap("home_btn_shishen");
			TapParam("head_frame", tYan + "");
			TapParam("bg_76", "2");
			Game.Tap("bg_74");
			// The pet whose jades are short gets message 355 instead of awakening.
			Game.Until(() => Game.Shows(Lang.inst().Get(2, 355)));
			Game.Tap("btnSure");
			TapParam("head_frame", tChao + "");
			Game.Tap("bg_74");
			Game.Until(() => UI.instance.uMain.uWinWakeResult != null && Idle());
			Assert.True(Game.Shows("潮音") && Game.Shows(RDUnit.GetBaseByKindId(100004).name), Player.Look());
			Assert.Equal(100004, Pet(tChao).kindId);
			// The single 3033 jade that was given is spent, leaving 0.
			Assert.Equal(0, Dt.inst.dEssenceTest.essenceList.Find(_e => _e.id == 3033).num);
			Game.Tap("bg_3");
			Game.Until(() => UI.instance.uMain.uWinWakeResult == null && UI.instance.uMain.uWinPet != null);
		});
	}
}
