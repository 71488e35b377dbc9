/*
 * Drives the running client from the home screen into the summon, fuse and blessing windows and
 * taps through them. It then checks the player data the client holds after the answers come back.
 * Game.Home can seed the player's record before entering, for example coins, a pet or bag items.
 * Open closes the activity notice, waits for the home menu to stop moving, and then goes through
 * the building's ring menu. TapWith picks one of several same-named buttons by its listener
 * parameter.
 */
using System.Linq;
using mivitia.VeldeTor;
using UnityEngine;
using Xunit;

// The server stand-in as the client uses it: answers computed from the player's record and the game's data, read by the client's own handlers.
public class ServerTests
{
	[Fact]
	public void J26_FreeSummonDrawsAThreeToFiveStarKindOfTheGameDataIntoThePets()
	{
		Game.Run(() =>
		{
			Game.Home();
			int tBefore = Dt.inst.dPetTest.unitList.Count;
			Open("Summon", "home_btn_zhaohuan");
			Game.Until(() => UI.instance.uMain.uWinSummon != null && Dt.inst.dSummon != null);
			// Several buttons are named bg_5; this taps the one whose listener parameter is 1.
			TapWith("bg_5", 1);
			Game.Until(() => Dt.inst.dPetTest.unitList.Count > tBefore);
			RDUnit tNew = Dt.inst.dPetTest.unitList.Last();
			RDUnit tKind = RDUnit.GetBaseByKindId(tNew.kindId);
			Assert.True(tKind != null && tKind.star >= 3 && tKind.star <= 5, Player.Look());
			// timejesu must sit within one minute below 22 hours (79200 s), which allows for the
			// seconds that pass between the draw and this read.
			Assert.InRange(Dt.inst.dSummon.timejesu, 22 * 3600 - 60, 22 * 3600);
		});
	}

	[Fact]
	public void J18_FuseTurnsAFullyGrownLowerStarPetOfTheElementIntoTheRecipesKind()
	{
		Game.Run(() =>
		{
			// Level 10, 100000 coins and a level 20 pet of kind 100001 are seeded, so that a
			// recipe needing only that kind can be found and paid for.
			Game.Home(_p => { _p.lv = 10; _p.s = 100000; _p.AddPet(100001).lv = 20; });
			Open("YuShenTan", "home_btn_shishenronghe");
			Game.Until(() => Dt.inst.dPetFuse != null && Game.Can("btnFuse"));
			// need has the form "kind,count;kind,count". This takes the first recipe in which
			// every part is kind 100001.
			DNetFuse.Ts tFuse = Dt.inst.dPetFuse.ts.First(_f => _f.need.Split(';').All(_n => _n.StartsWith("100001,")));
			Game.Tap("fuse_" + tFuse.i);
			RDUnit tTarget = RDUnit.GetBaseByKindId(tFuse.ki);
			foreach (string tNeed in tFuse.need.Split(';'))
			{
				RDUnit tMat = RDUnit.GetBaseByKindId(int.Parse(tNeed.Split(',')[0]));
				Assert.True(tMat.element == tTarget.element && tMat.star < tTarget.star, tFuse.need);
			}
			// The fee shown must be ten times the target kind's summonCost.
			Assert.Equal(tTarget.summonCost * 10, tFuse.g);
			int tPets = Dt.inst.dPetTest.unitList.Count, tCoins = Dt.inst.dCub.s;
			Game.Tap("btnFuse");
			Game.Tap("btnSure");
			Game.Until(() => Game.Shows("恭喜获得"));
			// The materials are consumed and one pet is added, so the count drops by the number of
			// parts minus one. For example, two parts take 12 pets to 11.
			Assert.Equal(tPets, Dt.inst.dPetTest.unitList.Count + tFuse.need.Split(';').Length - 1);
			Assert.Equal(tFuse.ki, Dt.inst.dPetTest.unitList.Last().kindId);
			Assert.Equal(tCoins - tFuse.g, Dt.inst.dCub.s);
		});
	}

	[Fact]
	public void J24_BlessingSpendsTheTearsOfItsLevelAndRaisesIt()
	{
		Game.Run(() =>
		{
			// Two of item 40010 are put in the bag; dWitchwish.num must report that count.
			Game.Home(_p => _p.bag[40010] = 2);
			Open("Hospital", "home_btn_tree");
			Game.Until(() => Game.Can("btnBless"));
			Assert.Equal(2, Dt.inst.dWitchwish.num);
			Game.Tap("btnBless");
			Game.Until(() => Dt.inst.dWitchwish.ts[0].lv == 1);
			Assert.Equal(1, Dt.inst.dWitchwish.num);
			Game.Tap("btnBless");
			// The second blessing has only one tear left for level 1. It must be refused with that
			// message, and the level must stay at 1.
			Game.Until(() => Game.Shows("巫女之泪不足"));
			Assert.Equal(1, Dt.inst.dWitchwish.ts[0].lv);
		});
	}

	// From the home screen: closes the activity notice, taps the building, then its ring menu's item.
	static void Open(string _build, string _item)
	{
		Game.Tap("close_btn");
		// Tapping a building while the notice is still closing or the menu is still moving would
		// miss, so both are waited out.
		Game.Until(() => !Game.Can("close_btn") && !UI.instance.uMain.uHomeMenu.isMoving);
		Game.Tap(_build);
		Game.Until(() => Game.Can(_item));
		Game.Tap(_item);
	}

	// Taps the active GameObject of that name whose listener carries that parameter (several buttons share a name).
	static void TapWith(string _name, object _param)
	{
		// Equals compares the boxed values, so an int parameter 1 matches the 1 passed in here.
		GameObject tGo = Player.Active().First(_g => _g.name == _name && _g.GetComponent<UIEventListener>() != null && Equals(_g.GetComponent<UIEventListener>().parameter, _param));
		tGo.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Engine.Frame();
	}
}
