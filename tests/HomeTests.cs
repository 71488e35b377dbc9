using System;
using System.Linq;
using mivitia.VeldeTor;
using UnityEngine;
using Xunit;

public class HomeTests
{
	// Taps a building (null: none, the menu stays) then the item of its ring menu or of the home screen, waits for its window, and closes it back to the village.
	static void Open(string _build, string _item, Func<UMain, object> _win, string _close = "close_btn")
	{
		L("open " + _build + " " + _item);
		if (_build != null) Ring(_build, _item);
		Game.Tap(_item);
		Game.Until(() => _win(UI.instance.uMain) != null && Game.Can(_close) && Idle());
		Engine.RunSeconds(0.5f);
		Game.Tap(_close);
		Game.Until(() => _win(UI.instance.uMain) == null && UI.instance.uMain.uHomeMenu != null);
	}

	// Taps a building once its ring menu has stopped moving (a tap meanwhile is ignored), then waits for the item of its menu.
	static void Ring(string _build, string _item)
	{
		Game.Until(() => !UI.instance.uMain.uHomeMenu.isMoving);
		Game.Tap(_build);
		Game.Until(() => Game.Can(_item));
	}

	// No request in flight: the network cover that stops the taps is down.
	static bool Idle() { return !Player.Active().Exists(_g => _g.name == "mNetworkCover"); }

	// The activity notice that the home screen opens first.
	static void CloseNotice()
	{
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
			Open("EHomeScene", "home_btn_zhandou", _m => _m.uWorldMap, "btnBack");
			Open("EHomeScene", "home_btn_shishen", _m => _m.uWinPet);
			Open("EHomeScene", "home_btn_tiaozhanrenwu", _m => _m.uWinTask);
			Open("EHomeScene", "home_btn_shejiao", _m => _m.uWinFriend);
			Open("EHomeScene", "home_btn_shangdian", _m => _m.uWinShop);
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
			Open(null, "home_btn_pay", _m => _m.uWinFirstPay);
			Open(null, "home_btn_notice", _m => _m.uWinActivityNotice);
			Open(null, "home_btn_fuli", _m => _m.uWinActivity);
			Open(null, "home_icon_email", _m => _m.uWinMail);
		});
	}

	[Fact]
	public void J11_CollectingTheMineAddsItsCoinsToTheGoldOnScreenAndAnEmptyPoolSaysSo()
	{
		Game.Run(() =>
		{
			Game.Home();
			CloseNotice();
			System.Threading.Thread.Sleep(3000);	//服务器的聚宝箱按真实时间产出, 每小时2000
			Ring("Mined", "home_btn_qianbi");
			Game.Tap("home_btn_qianbi");
			Game.Until(() => Dt.inst.dCub.s > 10000 && Game.Shows(" " + Dt.inst.dCub.s));
			Ring("Pool", "home_btn_baoshi");
			Game.Tap("home_btn_baoshi");
			Game.Until(() => Game.Shows(Lang.inst().Get(2, 691)));
			Assert.Equal(300, Dt.inst.dCub.g);
		});
	}

	static void L(string _s) { System.IO.File.AppendAllText("/tmp/hx/log.txt", _s + "\n"); }
	[Fact]
	public void Explore()
	{
		if (Environment.GetEnvironmentVariable("HX") == null) return;
		Game.Run(() =>
		{
			string[] tCmds = System.IO.File.ReadAllLines("/tmp/hx/cmds.txt");
			Game.Home(p => {
				foreach (string tG in System.IO.File.ReadAllLines("/tmp/hx/cmds.txt").Where(_l => _l.StartsWith("give ")))
				{
					string[] a = tG.Split(' ');
					switch (a[1])
					{
						case "lv": p.lv = int.Parse(a[2]); break;
						case "g": p.g = int.Parse(a[2]); break;
						case "s": p.s = int.Parse(a[2]); break;
						case "slot": p.slot = int.Parse(a[2]); break;
						case "pet": foreach (int k in GameServer.Player.SummonPool(int.Parse(a[2]), int.Parse(a[3]), 0).Take(int.Parse(a[4]))) p.AddPet(k); break;
						case "ess": foreach (var r in GameServer.Player.data.Rows("DB", "SELECT id FROM config_essence")) p.essence[GameServer.Data.I(r, "id")] = int.Parse(a[2]); break;
						case "bag": p.bag[int.Parse(a[2])] = int.Parse(a[3]); break;
					}
				}
			});
			foreach (string tLine in tCmds)
			{
				string[] a = tLine.Split(' ');
				try {
				switch (a[0])
				{
					case "tap": Game.Tap(a[1]); break;
					case "open": Open(a[1] == "-" ? null : a[1], a[2], _m => typeof(UMain).GetField(a[3]).GetValue(_m)); break;
					case "tapi": { var l = Player.Active().Where(g => g.name == a[1] && g.GetComponent<Collider>() != null && g.GetComponent<Collider>().enabled).ToList(); L("n=" + l.Count); l[int.Parse(a[2])].SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); Engine.Frame(); break; }
					case "wait": Engine.RunSeconds(float.Parse(a[1])); break;
					case "sleep": System.Threading.Thread.Sleep(int.Parse(a[1])); break;
					case "look": L("---- " + tLine + "\n" + Player.Look()); break;
					case "dt": L("cub g=" + Dt.inst.dCub.g + " s=" + Dt.inst.dCub.s + " l=" + Dt.inst.dCub.l + " pets=" + Dt.inst.dPetTest.unitList.Count + " csb " + Dt.inst.dCsb.g + "/" + Dt.inst.dCsb.s); break;
				}
				} catch (System.Exception e) { L("ERR " + tLine + " " + e.Message); }
			}
		});
	}
}
