/*
 * Drives the summon and wishing-pool windows end to end from the home screen and checks both the
 * game data and the displayed text after each draw. Each test seeds the player through Game.Home,
 * opens a building with Open, selects a row with Row and taps a once or ten-times button with
 * TapWith. Pets and Runes read the live unit and rune lists, so counts taken before the draw serve
 * as baselines. Cells gives the reward-grid positions used to match the wish highlight to the
 * prize.
 */
using System.Collections.Generic;
using System.Linq;
using mivitia.VeldeTor;
using UnityEngine;
using Xunit;

// J26 summon pets (UWinSummon, c1) and J27 the wishing pool (UWinTavern, h2).
public class SummonTests
{
	// From the home screen: closes the activity notice, taps the building once its ring has settled, then the ring's item.
	static void Open(string _build, string _item)
	{
		// The notice has to be closed and given a second first, or the building tap does not reach
		// the building.
		Game.Tap("close_btn");
		Engine.RunSeconds(1f);
		Game.Tap(_build);
		// Waits because the ring's item cannot be tapped until the ring has finished opening.
		Game.Until(() => Game.Can(_item));
		Game.Tap(_item);
	}

	// Taps the active GameObject of that name whose listener carries that parameter (the once and ten-times buttons share a name).
	static void TapWith(string _name, object _param)
	{
		// First throws if no such button is active, so a window that failed to open fails the test
		// here.
		Player.Active().First(_g => _g.name == _name && _g.GetComponent<UIEventListener>() != null && Equals(_g.GetComponent<UIEventListener>().parameter, _param))
			.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Engine.Frame();
	}

	// Selects the summon row that holds that icon (the rows share their background's name).
	static void Row(string _icon)
	{
		// Excludes the icon itself and requires a collider, so the match is the clickable sibling
		// that shares the icon's parent.
		Player.Active().First(_g => _g.name != _icon && _g.GetComponent<Collider>() != null && _g.transform.parent != null && _g.transform.parent.Find(_icon) != null)
			.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Engine.Frame();
	}

	static int Pets() { return Dt.inst.dPetTest.unitList.Count; }
	/// <summary>
	/// A missing rune store counts as zero runes, so a baseline can be taken before any rune
	/// exists.
	/// </summary>
	static int Runes() { return Dt.inst.dRune == null ? 0 : Dt.inst.dRune.runeList.Count; }
	/// <summary>
	/// Only children of mAwardItems count, and positions come back in the order Player.Active
	/// yields them.
	/// </summary>
	static IEnumerable<Vector3> Cells(string _name) { return Player.Active().Where(_g => _g.name == _name && _g.transform.parent != null && _g.transform.parent.name == "mAwardItems").Select(_g => _g.transform.localPosition); }

	[Fact]
	public void J26_GemSummonRevealsTheNewPetAndTakesItsGems()
	{
		Game.Run(() =>
		{
			Game.Home();
			int tPets = Pets();
			Open("Summon", "home_btn_zhaohuan");
			// 300/300 confirms the default seed before drawing; that seed ends at 0 gems after one
			// 300-gem summon.
			Game.Until(() => Game.Shows("300/300"));
			Row("gem_icon");
			TapWith("bg_5", 1);
			Assert.True(Game.Shows("花费[ffff00]300[-]幻神石"), Player.Look());
			Game.Tap("btnSure");
			Game.Until(() => Game.Can("bg_3"));
			Assert.Equal(tPets + 1, Pets());
			Assert.True(Game.Shows(Dt.inst.dPetTest.unitList.Last().name), Player.Look());
			Assert.Equal(0, Dt.inst.dCub.g);
			Game.Tap("bg_3");
			Game.Until(() => Game.Shows("0/300"));
		});
	}

	[Fact]
	public void J26_TenSummonCostsNineTenthsAndShowsTenPetsWithTheBestFirst()
	{
		Game.Run(() =>
		{
			// 2700 is ten draws at 300 with a tenth off (3000 × 0.9), so an empty balance
			// afterwards proves the discount.
			Game.Home(_p => _p.g = 2700);
			Open("Summon", "home_btn_zhaohuan");
			Game.Until(() => Game.Shows("2700/300"));
			Row("gem_icon");
			TapWith("bg_5", 10);
			Game.Tap("btnSure");
			Game.Until(() => Game.Can("bg_3"));
			// Skip(1) drops the one pet the default player starts with, leaving only the drawn
			// ones.
			List<RDUnit> tNew = Dt.inst.dPetTest.unitList.Skip(1).ToList();
			Assert.Equal(10, tNew.Count);
			Assert.Equal(10, Player.Active().Count(_g => _g.name == "head_bg"));
			// Only the highest-star name is checked, which stands for the best pet being shown
			// first.
			Assert.True(Game.Shows(tNew.OrderByDescending(_u => _u.star).First().name), Player.Look());
			Assert.Equal(0, Dt.inst.dCub.g);
		});
	}

	[Fact]
	public void J26_FriendPointsAndAnElementBookPayForTheirSummons()
	{
		Game.Run(() =>
		{
			Game.Home(_p => { _p.frd = 200; _p.bag[20003] = 1; });
			Open("Summon", "home_btn_zhaohuan");
			Game.Until(() => Game.Shows("200/200"));
			Row("flag_21");
			TapWith("bg_5", 1);
			Game.Until(() => Game.Can("bg_3"));
			// One starting pet plus the friend-point draw gives 2; the book draw below makes 3.
			Assert.Equal(2, Pets());
			Assert.Equal(0, Dt.inst.dCub.frd);
			Game.Tap("bg_3");
			Game.Until(() => Game.Can("panel_bg_17"));
			Row("icon_award_20003");
			TapWith("bg_5", 1);
			Game.Until(() => Game.Can("bg_3"));
			Assert.Equal(3, Pets());
			Assert.Equal(Cf.ElementEnum.Water, Dt.inst.dPetTest.unitList.Last().element);
			// The book draw also takes 1000 of the 10000 s currency.
			Assert.Equal(10000 - 1000, Dt.inst.dCub.s);
			Assert.Equal(0, Dt.inst.dSummon.scroll.First(_b => _b.id == 20003).count);
		});
	}

	[Fact]
	public void J26_AFullPetBoxRefusesTheSummonAndTakesNothing()
	{
		Game.Run(() =>
		{
			// One slot with the starting pet already in it leaves the box full.
			Game.Home(_p => { _p.slot = 1; _p.bag[20003] = 1; });
			Open("Summon", "home_btn_zhaohuan");
			Game.Until(() => Game.Shows("300/300"));
			Row("icon_award_20003");
			TapWith("bg_5", 1);
			// A fixed wait is used because a refused draw opens nothing that Until could wait for.
			Engine.RunSeconds(3f);
			Assert.Equal(1, Pets());
			//重开召唤阵: 服务器那边的召唤书还在
			Open("Summon", "home_btn_zhaohuan");
			// Waits for the network cover to go so the scroll count comes from the server reply.
			Game.Until(() => Game.Shows("300/300") && !Player.Active().Exists(_g => _g.name == "mNetworkCover"));
			Assert.Equal(1, Dt.inst.dSummon.scroll.First(_b => _b.id == 20003).count);
		});
	}

	[Fact]
	public void J26_WithoutBooksPointsOrGemsNothingIsDrawnAndTooFewGemsOpenThePayWindow()
	{
		Game.Run(() =>
		{
			Game.Home();
			Open("Summon", "home_btn_zhaohuan");
			Game.Until(() => Game.Shows("300/300"));
			Row("icon_award_20003");
			TapWith("bg_5", 1);
			Assert.True(Game.Shows("[ffff00]召唤书[-]不足！"), Player.Look());
			Game.Tap("btnSure");
			Row("flag_21");
			TapWith("bg_5", 1);
			Assert.True(Game.Shows("[ffff00]友情点[-]不足！"), Player.Look());
			Game.Tap("btnSure");
			Row("gem_icon");
			TapWith("bg_5", 10);
			Assert.True(Game.Shows("幻神石不够啦！还想要更多！"), Player.Look());
			Game.Tap("btnSure");
			// Too few gems for a ten draw closes the summon window and opens the pay window, and
			// the gems stay at 300.
			Game.Until(() => UI.instance.uMain.uWinFirstPay != null && Game.Can("panel_item_bg_4"));
			Assert.Null(UI.instance.uMain.uWinSummon);
			Assert.Equal(1, Pets());
			Assert.Equal(300, Dt.inst.dCub.g);
		});
	}

	[Fact]
	public void J27_FreeWishStopsOnThePrizeCellThenShowsThePriceAndTheCooldown()
	{
		Game.Run(() =>
		{
			Game.Home(_p => _p.lv = 3);
			Open("Pubs", "home_btn_xuyuanchi");
			Game.Until(() => Game.Shows("(免费1次)"));
			Game.Tap("btn_4");
			Game.Until(() => Game.Shows("恭喜获得"));
			int tWon = Dt.inst.dPub.list.FindIndex(_x => _x.id == Dt.inst.dPub.i);
			// The prize index in dPub.list picks the matching bg_4 cell, and the single highlight
			// must sit on it.
			Assert.Equal(Cells("bg_4").ElementAt(tWon), Cells("effect_1").Single());
			Assert.True(Game.Shows("花费[ffff00]50[-]") && !Game.Shows("(免费1次)"), Player.Look());
			Assert.Matches("距下次免费许愿还需： \\| \\d\\d:\\d\\d:\\d\\d", Player.Look());
		});
	}

	[Fact]
	public void J27_WonRunesAndPetsAreAddedAndPaidWishesTakeGemsUntilThePayWindowOpens()
	{
		Game.Run(() =>
		{
			// Only ids 15 and 16 are in the pool, and 16 is treated as the pet, so every wish adds
			// exactly one pet or rune.
			Game.Home(_p => { _p.lv = 3; _p.g = 50; _p.Pub(); _p.pubIds = new List<int> { 15, 16 }; });
			int tPets = Pets(), tRunes = Runes();
			Open("Pubs", "home_btn_xuyuanchi");
			Game.Until(() => Game.Shows("(免费1次)"));
			Game.Tap("btn_4");
			Game.Until(() => Game.Shows("恭喜获得"));
			int tPetsWon = Dt.inst.dPub.i == 16 ? 1 : 0;
			Game.Tap("btnSure");
			Game.Tap("btn_4");
			Game.Tap("btnSure");
			// The second wish's reward is awaited by the total count, since the prize text already
			// showed after the first.
			Game.Until(() => Pets() + Runes() == tPets + tRunes + 2 && Game.Shows("恭喜获得"));
			tPetsWon += Dt.inst.dPub.i == 16 ? 1 : 0;
			Assert.Equal(tPets + tPetsWon, Pets());
			Assert.Equal(tRunes + 2 - tPetsWon, Runes());
			// 50 gems pay for exactly one paid wish, so the third wish below finds none.
			Assert.Equal(0, Dt.inst.dCub.g);
			Game.Tap("btnSure");
			Game.Tap("btn_4");
			Assert.True(Game.Shows("幻神石不够啦！还想要更多！"), Player.Look());
			Game.Tap("btnSure");
			Game.Until(() => UI.instance.uMain.uWinFirstPay != null && UI.instance.uMain.uWinTavern == null);
		});
	}
}
