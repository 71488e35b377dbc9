/*
 * Drives the pet screens through the running UI the way a player would. Each test seeds the player
 * on the server inside Game.Home, opens a building's ring menu, and taps pets, text labels and
 * buttons found by game object name. It then waits with Game.Until for the client records in
 * Dt.inst to change and asserts on pets, coins, stones and on-screen text. The helpers send
 * OnClick or OnPress messages and step frames, so the UI reacts before the next lookup. Several
 * tests check refusals, where the server turns a request down and pets, coins or stones stay as
 * they were.
 */
using System.Collections.Generic;
using System.Linq;
using mivitia.VeldeTor;
using UnityEngine;
using Xunit;

// J16-J25: the pets' jobs from the home screen (feeding, evolving, fusing, exchanging, runes, essences, collection, storehouse, team).
public class PetTests
{
	/// <summary>
	/// Taps whatever Game.TapFor finds whose payload is a list holding, at index 2, the unit with
	/// this id; lists of fewer than three items are passed over.
	/// </summary>
	static void TapPet(int _id) { Game.TapFor(_p => _p is List<object> _l && _l.Count > 2 && _l[2] is RDUnit _u && _u.id == _id); }

	// Taps the button that shows this text sprite (many buttons share the name bg_3).
	static void TapLabel(string _text)
	{
		// Last picks the most recently listed object with this name when several copies are
		// active.
		Transform tText = Player.Active().Last(_g => _g.name == _text).transform;
		// The button is the object with a Collider that shares the text's parent and local
		// position, so the label is located by what it shows rather than by the shared name.
		Player.Active().Last(_g => _g.transform.parent == tText.parent && _g.transform.localPosition == tText.localPosition && _g.GetComponent<Collider>() != null)
			.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		// Steps one frame so the click is handled before the caller looks at the screen again.
		Engine.Frame();
	}

	// 御神坛兑换: 按下列表第一格选中(同时弹出的卡片点掉), 再兑换并确认
	static void ExchangeFirst()
	{
		// Waits for both the list cells and the exchange data, since the cell lookup and callers
		// read Dt.inst.dConvert.
		Game.Until(() => Game.Can("bg_white") && Dt.inst.dConvert != null);
		// Only list cells carry a UIEventListener whose parameter is a List<object>, which sets
		// them apart from other bg_white objects.
		GameObject tCell = Player.Active().First(_g => _g.name == "bg_white" && _g.GetComponent<UIEventListener>() != null && _g.GetComponent<UIEventListener>().parameter is List<object>);
		// A press followed by a release is what selects the cell; neither message alone is sent
		// here.
		tCell.SendMessage("OnPress", true);
		tCell.SendMessage("OnPress", false);
		// The first btnSure dismisses the card, the label starts the exchange, and the second
		// btnSure confirms it.
		Game.Tap("btnSure");
		TapLabel("duihuan_1");
		Game.Tap("btnSure");
	}

	// From the home screen: closes the activity notice, taps the building, then its ring menu's item.
	static void Open(string _build, string _item)
	{
		Game.Tap("close_btn");
		// The one-second pause lets the notice close before the building is tapped.
		Engine.RunSeconds(1f);
		Game.Tap(_build);
		// The ring item only becomes tappable after the building's menu opens, hence the wait
		// before tapping it.
		Game.Until(() => Game.Can(_item));
		Game.Tap(_item);
		// Two seconds give the chosen window time to open before the test taps inside it.
		Engine.RunSeconds(2f);
	}

	[Fact]
	public void J16_FeedingAPetToTheLeaderRaisesItsLevel()
	{
		Game.Run(() =>
		{
			// Adds a second pet of the leader's kind, giving one target and one piece of food.
			Game.Home(_p => _p.AddPet(_p.pets[0].ki));
			Open("Strength", "home_btn_shishenqianghua");
			// The first tapped pet is the one fed, and the second is the food.
			TapPet(Dt.inst.dPetTest.unitList[0].id);
			TapPet(Dt.inst.dPetTest.unitList[1].id);
			// bg_3 is the feed button in this window.
			Game.Tap("bg_3");
			Game.Until(() => Game.Shows("Lv.2"));
			Assert.Single(Dt.inst.dPetTest.unitList);
			Assert.Equal(2, Dt.inst.dPetTest.unitList[0].lv);
			// One 1-star food costs 50 coins, from a starting balance of 10000.
			Assert.Equal(10000 - 50, Dt.inst.dCub.s);
			//强化后的属性即强化界面预览的 (UWinStrength.CurrentProperty)
			RDUnit tPet = Dt.inst.dPetTest.unitList[0];
			UWinStrength.Property tShown = UWinStrength.CurrentProperty(tPet, 2);
			// Stats are compared as ints, so only the whole-number parts of the preview and the
			// stored base values must match.
			Assert.Equal(new[] { (int)tShown.hp, (int)tShown.atk, (int)tShown.def }, new[] { (int)tPet.hpBase, (int)tPet.atkBase, (int)tPet.defBase });
		});
	}

	[Fact]
	public void J16_AHigherTowerLowersTheCostOfAllTheFoodOnce()
	{
		Game.Run(() =>
		{
			// builds[6] is raised to 2, the tower level the comment below refers to, and two extra
			// copies of the leader's kind are added as food.
			Game.Home(_p => { _p.builds[6] = 2; _p.AddPet(_p.pets[0].ki); _p.AddPet(_p.pets[0].ki); });
			Open("Strength", "home_btn_shishenqianghua");
			// The first pet in the list becomes the target and the other two are the food.
			foreach (RDUnit tPet in Dt.inst.dPetTest.unitList.ToList()) TapPet(tPet.id);
			//聚灵塔2级: 两个1星式神 (50+50) 的 95%
			Assert.True(Game.Shows("强化费用 | 95"), Player.Look());
			Game.Tap("bg_3");
			// The list shrinks to one once both foods are consumed.
			Game.Until(() => Dt.inst.dPetTest.unitList.Count == 1);
			// Worked number: (50 + 50) × 95% = 95 coins taken.
			Assert.Equal(10000 - 95, Dt.inst.dCub.s);
		});
	}

	[Fact]
	public void J17_EvolvingAMaxLevelPetWithASameStarMaterialRaisesItsStar()
	{
		Game.Run(() =>
		{
			Game.Home(_p =>
			{
				// The target needs the maximum level for its star before it can evolve.
				_p.pets[0].lv = GameServer.Player.PetMaxLv(_p.pets[0]);
				_p.AddPet(_p.pets[0].ki);
				// Item 50001 is the evolution material that J23 describes, and exactly one is
				// supplied.
				_p.bag[50001] = 1;
			});
			Open("Strength", "home_btn_shishenjinhua");
			TapPet(Dt.inst.dPetTest.unitList[0].id);
			TapPet(Dt.inst.dPetTest.unitList[1].id);
			Assert.True(Game.Shows("进化费用 | 1000"), Player.Look());
			Game.Tap("bg_3");
			// btnSure confirms the evolution dialog.
			Game.Tap("btnSure");
			//进化后的卡片: 2星的等级上限 25
			Game.Until(() => Game.Shows("等级 20/25"));
			Assert.Single(Dt.inst.dPetTest.unitList);
			Assert.Equal(2, Dt.inst.dPetTest.unitList[0].star);
			// The single item is expected to be used up, leaving dan at 0.
			Assert.Equal(0, Dt.inst.dCub.dan);
			Assert.Equal(10000 - 1000, Dt.inst.dCub.s);
		});
	}

	[Fact]
	public void J19_StonesBuyAListedPetAndDissolvingItGivesStonesBack()
	{
		Game.Run(() =>
		{
			// Level 10 and 100000 coins are set alongside 1200 of stone item 40005.
			Game.Home(_p => { _p.lv = 10; _p.s = 100000; _p.bag[40005] = 1200; });
			Open("YuShenTan", "home_btn_shishenhuanxing");
			ExchangeFirst();
			// The first listed item is held so its price and kind can still be read after the
			// exchange.
			RDYuShenTan.CTs tItem = Dt.inst.dConvert.ts[0];
			// flag turns to 1 on the item once it has been exchanged.
			Game.Until(() => Dt.inst.dConvert.ts[0].flag == 1);
			RDUnit tPet = Dt.inst.dPetTest.unitList.Last();
			Assert.Equal(tItem.iid, tPet.kindId);
			// The remaining-stone label has fixed spaces after the colon, and it must read 1200
			// minus the item's nnum.
			Assert.True(Game.Shows("剩余：       " + (1200 - tItem.nnum)), Player.Look());
			Engine.RunSeconds(1f);
			TapPet(tPet.id);
			TapLabel("chaijie_1");
			Game.Tap("btnSure");
			Game.Until(() => !Dt.inst.dPetTest.unitList.Exists(_u => _u.id == tPet.id));
			// The refund depends on the star: 3, 4 or 5 stars give 20, 50 or 200. For example, an
			// nnum of 300 on a 4-star leaves 900, and dissolving brings it to 950.
			Assert.True(Game.Shows("剩余：       " + (1200 - tItem.nnum + new[] { 20, 50, 200 }[tPet.star - 3])), Player.Look());
		});
	}

	[Fact]
	public void J20_ARuneIsSetStrengthenedRemovedAndSold()
	{
		Game.Run(() =>
		{
			// Gives the player the first rune id in config_rune and one strengthening stone.
			Game.Home(_p => { _p.AddRune(GameServer.Data.I(GameServer.Player.data.Rows("DB", "SELECT id FROM config_rune")[0], "id")); _p.strenstone = 1; });
			RDRune tRune = Dt.inst.dRune.runeList[0];
			System.Func<object, bool> tIsRune = _r => _r is RDRune _x && _x.id == tRune.id;
			Game.Tap("close_btn");
			Engine.RunSeconds(1f);
			Game.Tap("home_btn_shishen");
			Game.Until(() => Game.Can("btnRuneBag"));
			// The pet that the pet window has selected on opening is the one the rune goes onto.
			RDUnit tPet = Dt.inst.dPetTest.unitList.Find(_u => _u.id == UI.instance.uMain.uWinPet.selectUnitID);
			Game.Tap("btnRuneBag");
			Game.TapFor(tIsRune);
			Game.Tap("btnMount");
			Game.Tap("btnSure");
			// Once mounted, the rune leaves the bag, and the bag record may even become null.
			Game.Until(() => Dt.inst.dRune == null || Dt.inst.dRune.runeList.Count == 0);
			// Finds the rune on the pet, or returns null when it is not mounted.
			System.Func<RDRune> tOn = () => Dt.inst.dPetTest.unitList.Find(_u => _u.id == tPet.id).runeList.Find(_r => _r.id == tRune.id);
			Assert.NotNull(tOn());
			Game.TapFor(tIsRune);
			Game.Tap("btnStrength");
			Game.Until(() => tOn().strenLv == 1);
			// The one strengthening stone is spent.
			Assert.Equal(0, Dt.inst.dCub.strenstone);
			int tCoins = Dt.inst.dCub.s;
			Game.TapFor(tIsRune);
			Game.Tap("btnUnmount");
			Game.Tap("btnSure");
			Game.Until(() => Dt.inst.dRune != null && Dt.inst.dRune.runeList.Count == 1);
			Assert.Null(tOn());
			// Unmounting costs the rune's removePrice in coins.
			Assert.Equal(tCoins - tRune.removePrice, Dt.inst.dCub.s);
			Game.TapFor(tIsRune);
			Game.Tap("btnSell");
			Game.Tap("btnSure");
			Game.Until(() => Dt.inst.dRune == null || Dt.inst.dRune.runeList.Count == 0);
			// Selling returns the rune's salePrice on top of that.
			Assert.Equal(tCoins - tRune.removePrice + tRune.salePrice, Dt.inst.dCub.s);
		});
	}

	[Fact]
	public void J21_FiveLowEssencesConvertIntoOneOfTheNextLevel()
	{
		Game.Run(() =>
		{
			// Five essences of id 3011 are the lowest tier that is converted.
			Game.Home(_p => _p.essence[3011] = 5);
			Open("Hospital", "home_btn_gouyuqianghua");
			Game.Until(() => Game.Can("icon_ess_1_1"));
			Game.Tap("icon_ess_1_1");
			Game.Tap("bg_5");
			Game.Tap("btnSure");
			//魔勾玉一行: 初级 x0, 中级 x1, 高级 x0
			Game.Until(() => Game.Shows("魔力勾玉 | x0 | x1 | x0"), 10f);
			// The conversion costs 500 coins.
			Assert.Equal(10000 - 500, Dt.inst.dCub.s);
		});
	}

	[Fact]
	public void J22_TheCollectionCountsEveryKindEverOwnedEvenOnceReleased()
	{
		Game.Run(() =>
		{
			// A 3-star kind different from the leader's is added and then removed at once, so the
			// player owned it but holds only one pet now.
			Game.Home(_p => _p.pets.Remove(_p.AddPet(GameServer.Player.SummonPool(3, 3, 0).First(_k => _k != _p.pets[0].ki))));
			Assert.Single(Dt.inst.dPetTest.unitList);
			Game.Tap("close_btn");
			Engine.RunSeconds(1f);
			Game.Tap("home_btn_shishen");
			Game.Until(() => Game.Can("bg_5"));
			TapLabel("tujian");
			// The yellow-markup count starting "2/" means two kinds are recorded in the
			// collection.
			Game.Until(() => Game.Shows("[ffff00](2/"));
		});
	}

	[Fact]
	public void J23_TheStorehouseListsTheBagAndDescribesATappedItem()
	{
		Game.Run(() =>
		{
			Game.Home(_p => _p.bag[50001] = 3);
			Open("Hospital", "home_btn_cangku");
			Game.Until(() => Game.Can("btnItem1"));
			// Exactly one storehouse slot shows the three items, and no second slot exists.
			Assert.True(Game.Shows("x3") && !Game.Can("btnItem2"), Player.Look());
			Game.Tap("btnItem1");
			Game.Until(() => Game.Shows("式神进化的材料"));
		});
	}

	[Fact]
	public void J25_AFriendsHelperJoinsTheTeamAndEarnsFriendshipPoints()
	{
		Game.Run(() =>
		{
			Game.Home(_p =>
			{
				// The friend's uid and name are built from the player's uid, registered with the
				// server, and added to the player's friends.
				GameServer.Player tFriend = new GameServer.Player("f" + _p.uid, "友" + _p.uid);
				GameServer.Player.all[tFriend.uid] = tFriend;
				_p.friends.Add(tFriend.uid);
			});
			Game.Tap("close_btn");
			Game.Tap("EHomeScene");
			Game.Until(() => Game.Can("home_btn_zhandou"));
			Game.Tap("home_btn_zhandou");
			Game.Until(() => Game.Can("map_block_1"));
			Game.Tap("map_block_1");
			Game.Until(() => Game.Can("btnFight1"));
			Game.Tap("btnFight1");
			Game.Until(() => Dt.inst.dFriendPet != null && Game.Shows("友"));
			RDUnit tMine = Dt.inst.dPetTest.unitList[0], tHelper = Dt.inst.dFriendPet[0].unit;
			// Team slots carry an object[] with the unit at index 1; the player's pet is tapped
			// first and then the helper.
			Game.TapFor(_o => _o is object[] _a && _a[1] == tMine);
			Game.TapFor(_o => _o is object[] _a && _a[1] == tHelper);
			//队长框只在队长身上, 助战的是绿框
			Assert.Single(Player.Active(), _g => _g.name == "leader_frame");
			TapLabel("zhenxing_2");
			Game.Until(() => Game.Shows("近战") && Game.Shows("远程"));
			// Several close buttons can be active, so the one under the formation window is
			// chosen.
			Player.Active().First(_g => _g.name == "close_btn" && _g.transform.IsChildOf(UI.instance.uMain.uWinFormation.mWinFormation.tf)).SendMessage("OnClick");
			Engine.Frame();
			Assert.Null(UI.instance.uMain.uWinFormation);
			Game.Tap("bg_5");
			// Starting the fight with a friend's helper earns 10 friendship points.
			Game.Until(() => Dt.inst.dCub.frd == 10);
			// The order of the fight team follows the order of the taps.
			Assert.Equal(new[] { tMine.id, tHelper.id }, Dt.inst.chooseFightTeamer.Select(_u => _u.id));
			Assert.Contains(tHelper, Dt.inst.chooseFightTeamer);
		});
	}

	[Fact]
	public void J16_ALockedPetIsNoFoodAndFeedingNeedsTheCoins()
	{
		Game.Run(() =>
		{
			// Starts with no coins, one locked copy and one unlocked copy of the leader's kind.
			Game.Home(_p => { _p.s = 0; _p.AddPet(_p.pets[0].ki).locked = 1; _p.AddPet(_p.pets[0].ki); });
			Open("Strength", "home_btn_shishenqianghua");
			List<RDUnit> tPets = Dt.inst.dPetTest.unitList;
			TapPet(tPets.Find(_u => _u.leader).id);
			TapPet(tPets.Find(_u => _u.locked && !_u.leader).id);
			// The locked pet is not taken as food, so only the target is in the list.
			Assert.Single(UI.instance.uMain.uWinStrength.strengthUnitList);
			TapPet(tPets.Find(_u => !_u.locked && !_u.leader).id);
			Assert.Equal(2, UI.instance.uMain.uWinStrength.strengthUnitList.Count);
			Game.Tap("bg_3");
			// The server answers that there are not enough coins.
			Game.Until(() => Game.Shows("铜币[-]不足！"));
			Engine.RunSeconds(2f);
			// After the refusal, all three pets remain.
			Assert.Equal(3, Dt.inst.dPetTest.unitList.Count);
		});
	}

	[Fact]
	public void J17_WithoutTheEvolutionPillTheServerRefusesAndThePetsStay()
	{
		Game.Run(() =>
		{
			// The target is at its maximum level, but no evolution item is put in the bag.
			Game.Home(_p => { _p.pets[0].lv = GameServer.Player.PetMaxLv(_p.pets[0]); _p.AddPet(_p.pets[0].ki); });
			Open("Strength", "home_btn_shishenjinhua");
			TapPet(Dt.inst.dPetTest.unitList[0].id);
			TapPet(Dt.inst.dPetTest.unitList[1].id);
			Game.Tap("bg_3");
			Game.Tap("btnSure");
			// Nothing is expected to change, so the test waits a fixed time instead of waiting for
			// a condition.
			Engine.RunSeconds(3f);
			Assert.Equal(2, Dt.inst.dPetTest.unitList.Count);
			Assert.All(Dt.inst.dPetTest.unitList, _u => Assert.Equal(1, _u.star));
			Assert.Equal(10000, Dt.inst.dCub.s);
		});
	}

	[Fact]
	public void J19_AFullPetBoxRefusesTheExchangeAndKeepsTheStones()
	{
		Game.Run(() =>
		{
			// slot = 1 leaves room for only one pet, and the starting pet already fills it.
			Game.Home(_p => { _p.lv = 10; _p.bag[40005] = 1200; _p.slot = 1; });
			Open("YuShenTan", "home_btn_shishenhuanxing");
			ExchangeFirst();
			Game.Until(() => Game.Shows("式神栏位已满"));
			// flag stays 0 because the item was not exchanged.
			Assert.Equal(0, Dt.inst.dConvert.ts[0].flag);
			Assert.Single(Dt.inst.dPetTest.unitList);
			Assert.True(Game.Shows("剩余：       1200"), Player.Look());
		});
	}
}
