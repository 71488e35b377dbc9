/*
 * Tests the paid and gem-bought features reached from the home screen: packs, VIP gifts, the shop,
 * the magic shop and the lucky cat. Each test seeds the player's level, gems, coins or VIP first,
 * then taps through a window. It checks Dt.inst.dCub and the screen after every step. Idle reports
 * no pending request (no mNetworkCover). Confirm and BuyPack tap and then wait for Idle, so the
 * assertions after them read the answered state. TapAt and TapLabel tell apart buttons that share
 * a name by their position or by the text sprite they sit under.
 */
using System;
using System.Linq;
using mivitia.VeldeTor;
using UnityEngine;
using Xunit;

// J40-J44: recharge, VIP, the shop, the magic shop and the lucky cat, from the home screen.
public class ShopTests
{
	// Taps the active GameObject of that name at that place in its parent (several buttons share a name).
	static void TapAt(string _name, float _x, float _y)
	{
		// Positions are compared exactly, so the values must be the layout's local x and y. The
		// last match is tapped.
		Player.Active().Last(_g => _g.name == _name && _g.GetComponent<Collider>() != null && _g.transform.localPosition.x == _x && _g.transform.localPosition.y == _y)
			.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Engine.Frame();
	}

	// Taps the button that shows this text sprite.
	static void TapLabel(string _text)
	{
		Transform tText = Player.Active().Last(_g => _g.name == _text).transform;
		// The button is the collider sibling at exactly the same local position as the text
		// sprite.
		Player.Active().Last(_g => _g.transform.parent == tText.parent && _g.transform.localPosition == tText.localPosition && _g.GetComponent<Collider>() != null)
			.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Engine.Frame();
	}

	/// <summary>
	/// mNetworkCover is present while a request is unanswered.
	/// </summary>
	static bool Idle() { return !Player.Active().Exists(_g => _g.name == "mNetworkCover"); }

	// From the home screen: closes the activity notice.
	static void CloseNotice()
	{
		Game.Tap("close_btn");
		Game.Until(() => !Game.Can("close_btn"));
	}

	// Taps the building, then the item of its ring menu.
	static void Ring(string _build, string _item)
	{
		Game.Until(() => !UI.instance.uMain.uHomeMenu.isMoving);
		Game.Tap(_build);
		Game.Until(() => Game.Can(_item));
		Game.Tap(_item);
	}

	/// <summary>
	/// Taps the button, confirms in its dialog, and waits until the answer arrives.
	/// </summary>
	static void Confirm(string _button)
	{
		Game.Tap(_button);
		Game.Tap("btnSure");
		Game.Until(Idle);
	}

	static void BuyPack(string _id)
	{
		// The pack is found by a listener parameter of type DNetPayradio.Fs with the given id.
		Game.TapFor(_p => _p is DNetPayradio.Fs _f && _f.i == _id);
		Game.Tap("btnSure");
		Game.Until(Idle);
	}

	[Fact]
	public void J40_APackBoughtAddsItsGemsAndVipOnlyWhenThePaymentIsPaid()
	{
		Game.Run(() =>
		{
			Game.Home();
			CloseNotice();
			Game.Tap("home_btn_pay");
			Game.Until(() => UI.instance.uMain.uWinFirstPay != null && Game.Can("panel_item_bg_4") && Idle());
			Assert.True(Game.Shows("US $ [-]4.99") && Game.Shows("vip_0"));
			//平台未付款: 订单已下, 不加幻神石
			BuyPack("2");
			// An unpaid order leaves the gems at 300 and VIP at 0.
			Assert.Equal(300, Dt.inst.dCub.g);
			Assert.Equal(0, Dt.inst.dPayradio.vip);
			// This flag makes the platform report the next payment as paid.
			com.unity3d.player.UnityPlayerActivity.isPaid = true;
			BuyPack("2");
			// After the paid purchase, the screen must show 630 gems, VIP 2 and a progress of
			// 300/1000.
			Game.Until(() => Game.Shows("| 630 |") && Game.Shows("vip_2") && Game.Shows("300/1000"));
			Assert.Equal(630, Dt.inst.dCub.g);
		});
	}

	[Fact]
	public void J41_AVipPackIsBoughtOnceWithGemsAndRefusedWithoutEnough()
	{
		Game.Run(() =>
		{
			Game.Home(_p => { _p.v = 2; _p.paid = 300; _p.g = 250; });
			CloseNotice();
			TapAt("bg_white", 105, 20);
			Game.Until(() => UI.instance.uMain.uWinVip != null && Game.Shows("goumai") && Idle());
			TapLabel("goumai");
			Game.Tap("btnSure");
			Game.Until(() => Game.Shows("恭喜获得") && Game.Shows("已购买"));
			// 250 gems minus the VIP 2 pack leaves 50, so that pack costs 200.
			Assert.Equal(50, Dt.inst.dCub.g);
			Game.Tap("btnSure");
			//VIP1 礼包 100 幻神石, 只剩 50: 服务器拒绝, 仍可购买
			TapAt("bg_white", -409, -54);
			TapLabel("goumai");
			Game.Tap("btnSure");
			Game.Until(Idle);
			Assert.Equal(50, Dt.inst.dCub.g);
			Assert.Equal("1,2,0,0,0,0", Dt.inst.dPayradio.vflag);
		});
	}

	[Fact]
	public void J42_TheShopSellsStaminaAndGemGoodsThenHonorGoods()
	{
		Game.Run(() =>
		{
			Game.Home(_p => { _p.lv = 12; _p.g = 500; _p.honor = 1000; });
			CloseNotice();
			Ring("EHomeScene", "home_btn_shangdian");
			Game.Until(() => UI.instance.uMain.uWinShop != null && Game.Can("btnBuy1") && Idle());
			//商店打开在幻神石页: 体力与道具
			Assert.True(Game.Can("btnBuyPower") && Game.Shows("未知召唤卷 x1") && Game.Shows("幻神石 20"));
			Confirm("btnBuyPower");
			// Buying stamina takes it from 60 (see the refusal test) to 120 and costs 50 gems (500
			// → 450).
			Assert.Equal("120/82", Dt.inst.dCub.p);
			Assert.Equal(450, Dt.inst.dCub.g);
			Confirm("btnBuy1");
			// Item 1 costs 20 gems: 450 → 430.
			Assert.Equal(430, Dt.inst.dCub.g);
			//召唤卷寄到邮箱, 不进背包
			Assert.True(Game.Shows("奖励已发送至邮箱") && Dt.inst.dCub.GetTipNum(4) == 3);
			Assert.Equal(0, RDBag.GetBagItemNum(20001));
			TapLabel("queren");
			Game.Tap("btnTab1");
			// The honor tab shows a price of 600 and has no stamina button.
			Assert.True(Game.Shows("荣誉 600") && !Game.Can("btnBuyPower"));
			int tPets = Dt.inst.dPetTest.unitList.Count;
			Confirm("btnBuy2");
			Assert.True(Game.Shows("领取成功"));
			Assert.Equal(0, Dt.inst.dCub.pvp);
			Assert.Equal(tPets + 1, Dt.inst.dPetTest.unitList.Count);
		});
	}

	[Fact]
	public void J42_WithoutEnoughGemsTheShopRefusesStaminaAndGoods()
	{
		Game.Run(() =>
		{
			Game.Home(_p => { _p.lv = 12; _p.g = 30; });
			CloseNotice();
			Ring("Transport", "home_btn_buchong_1");
			Game.Until(() => UI.instance.uMain.uWinShop != null && Game.Can("btnBuy1") && Idle());
			//道具: 客户端自己拦下; 体力: 服务器拒绝, 显示其提示
			Game.Tap("btnBuy3");
			// The client refuses on its own: a message and no confirm dialog.
			Assert.True(Game.Shows("幻神石不足") && !Game.Can("btnSure"));
			// The message must fade within five seconds, so the next check sees the server's own
			// text.
			Engine.RunSeconds(5f);
			Assert.False(Game.Shows("幻神石不足"));
			Confirm("btnBuyPower");
			Assert.True(Game.Shows("幻神石不足"));
			Assert.Equal(30, Dt.inst.dCub.g);
			// Neither gems nor stamina change after the server refuses.
			Assert.Equal("60/82", Dt.inst.dCub.p);
		});
	}

	[Fact]
	public void J43_TheMagicShopSellsForCoinsRefreshesAndOpensSlotsForGems()
	{
		Game.Run(() =>
		{
			Game.Home(_p => { _p.lv = 12; _p.g = 110; _p.s = 100000; });
			CloseNotice();
			Ring("MagicShop", "home_btn_goumai");
			Game.Until(() => UI.instance.uMain.uWinMagicShop != null && Game.Can("btnBuy1") && Idle());
			// The refresh timer starts at three hours; slot 4 is open and slot 5 is locked.
			Assert.True(Game.Shows("03:00:00") && Game.Can("btnBuy4") && !Game.Can("btnBuy5"));
			Engine.RunSeconds(2f);
			// After two seconds the countdown reads two seconds less.
			Assert.True(Game.Shows("02:59:58"));
			int tCost = Dt.inst.dMagicShop.magicProductList[0].costsilver;
			Confirm("btnBuy1");
			Assert.Equal(100000 - tCost, Dt.inst.dCub.s);
			Assert.True(Game.Shows("yigoumai") && !Game.Can("btnBuy1"));
			//刷新 20 幻神石, 商品重排
			Confirm("btnRefresh");
			// Refreshing costs 20 gems: 110 → 90.
			Assert.Equal(90, Dt.inst.dCub.g);
			Assert.True(Game.Can("btnBuy1") && !Game.Shows("yigoumai"));
			//开栏位要 100, 只剩 90: 客户端拦下
			Game.Tap("btnUnlock");
			// Unlocking a slot needs 100 gems and only 90 are left, so the client refuses without
			// a dialog.
			Assert.True(Game.Shows("幻神石不足！") && !Game.Can("btnSure"));
			Assert.False(Game.Can("btnBuy5"));
		});
	}

	[Fact]
	public void J44_TheLuckyCatGivesCoinsTimesTheAnswersMultiplierUntilGemsRunOut()
	{
		Game.Run(() =>
		{
			Game.Home(_p => { _p.lv = 12; _p.v = 2; _p.g = 25; });
			CloseNotice();
			Ring("Mined", "home_btn_buchong_2");
			Game.Until(() => UI.instance.uMain.uWinZhaocaimao != null && Game.Can("zhaocaimao_cat") && Idle());
			Assert.True(Game.Shows("0/3次") && Game.Shows("-10") && Game.Shows("+11000"));
			Confirm("zhaocaimao_cat");
			// hitCount is the multiplier the answer picked.
			int tRate = (int)UI.instance.uMain.uWinZhaocaimao.hitCount;
			// Coins are 10000 at the start plus 11000 times the multiplier. For example, a
			// multiplier of 2 gives 32000.
			Assert.Equal(10000 + 11000 * tRate, Dt.inst.dCub.s);
			// The first use costs 10 gems: 25 → 15.
			Assert.Equal(15, Dt.inst.dCub.g);
			Assert.True(Game.Shows("铜币 +" + 11000 * tRate) && Game.Shows("1/3次") && Game.Shows("-20"));
			//第二次要 20 幻神石, 只剩 15
			Game.Tap("zhaocaimao_cat");
			Assert.True(Game.Shows("幻神石不足") && !Game.Can("btnSure"));
		});
	}
}
