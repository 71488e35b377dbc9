using System.Collections.Generic;
using System.Linq;
using mivitia.VeldeTor;
using UnityEngine;
using Xunit;

public class PetTests
{
	// Taps the _i-th active GameObject of that name (lists of pet icons share one name).
	static void TapAt(string _name, int _i)
	{
		Player.Active().Where(_g => _g.name == _name && _g.GetComponent<Collider>() != null)
			.ElementAt(_i).SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Engine.Frame();
	}

	// Taps the icon of this pet (its listener carries the pet), as a player picks it out of a list.
	static void TapPet(int _id)
	{
		Player.Active().Last(_g => _g.name == "head_bg" && _g.GetComponent<UIEventListener>() != null
			&& _g.GetComponent<UIEventListener>().parameter is List<object> _l && _l.Count > 2 && _l[2] is RDUnit _u && _u.id == _id)
			.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Engine.Frame();
	}

	// Taps the button that shows this text sprite (many buttons share the name bg_3).
	static void TapLabel(string _text)
	{
		Transform tText = Player.Active().Last(_g => _g.name == _text).transform;
		Player.Active().Last(_g => _g.transform.parent == tText.parent && _g.transform.localPosition == tText.localPosition && _g.GetComponent<Collider>() != null)
			.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Engine.Frame();
	}

	static void Open(string _build, string _item)
	{
		Game.Tap("close_btn");
		Engine.RunSeconds(1f);
		Game.Tap(_build);
		Game.Until(() => Game.Can(_item));
		Game.Tap(_item);
		Engine.RunSeconds(2f);
	}

	[Fact]
	public void J16_FeedingAPetToTheLeaderRaisesItsLevel()
	{
		Game.Run(() =>
		{
			Game.Home(_p => _p.AddPet(_p.pets[0].ki));
			Open("Strength", "home_btn_shishenqianghua");
			TapAt("head_bg", 0);
			TapAt("head_bg", 1);
			Game.Tap("bg_3");
			Game.Until(() => Game.Shows("Lv.2"));
			Assert.Single(Dt.inst.dPetTest.unitList);
			Assert.Equal(2, Dt.inst.dPetTest.unitList[0].lv);
			Assert.Equal(10000 - 50, Dt.inst.dCub.s);
		});
	}

	[Fact]
	public void J17_EvolvingAMaxLevelPetWithASameStarMaterialRaisesItsStar()
	{
		Game.Run(() =>
		{
			Game.Home(_p =>
			{
				_p.pets[0].lv = GameServer.Player.PetMaxLv(_p.pets[0]);
				_p.AddPet(_p.pets[0].ki);
				_p.bag[50001] = 1;
			});
			Open("Strength", "home_btn_shishenjinhua");
			TapAt("head_bg", 0);
			TapAt("head_bg", 1);
			Game.Tap("bg_3");
			Game.Tap("btnSure");
			//进化后的卡片: 2星的等级上限 25
			Game.Until(() => Game.Shows("等级 20/25"));
			Assert.Single(Dt.inst.dPetTest.unitList);
			Assert.Equal(2, Dt.inst.dPetTest.unitList[0].star);
			Assert.Equal(0, Dt.inst.dCub.dan);
		});
	}

	[Fact]
	public void J19_StonesBuyAListedPetAndDissolvingItGivesStonesBack()
	{
		Game.Run(() =>
		{
			Game.Home(_p => { _p.lv = 10; _p.s = 100000; _p.bag[40005] = 1200; });
			Open("YuShenTan", "home_btn_shishenhuanxing");
			Game.Until(() => Game.Can("bg_white") && Dt.inst.dConvert != null);
			RDYuShenTan.CTs tItem = Dt.inst.dConvert.ts[0];
			//兑换列表的格子按下即选中
			GameObject tCell = Player.Active().First(_g => _g.name == "bg_white" && _g.GetComponent<UIEventListener>() != null && _g.GetComponent<UIEventListener>().parameter is List<object>);
			tCell.SendMessage("OnPress", true);
			tCell.SendMessage("OnPress", false);
			Game.Tap("btnSure");
			TapLabel("duihuan_1");
			Game.Tap("btnSure");
			Game.Until(() => Dt.inst.dConvert.ts[0].flag == 1);
			RDUnit tPet = Dt.inst.dPetTest.unitList.Last();
			Assert.Equal(tItem.iid, tPet.kindId);
			Assert.True(Game.Shows("剩余：       " + (1200 - tItem.nnum)), Player.Look());
			Engine.RunSeconds(1f);
			TapPet(tPet.id);
			TapLabel("chaijie_1");
			Game.Tap("btnSure");
			Game.Until(() => !Dt.inst.dPetTest.unitList.Exists(_u => _u.id == tPet.id));
			Assert.True(Game.Shows("剩余：       " + (1200 - tItem.nnum + new[] { 20, 50, 200 }[tPet.star - 3])), Player.Look());
		});
	}

	[Fact]
	public void ServerScratch()
	{
		if (GameServer.Player.data == null) GameServer.Player.data = new GameServer.Data(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "data"));
		var p = new GameServer.Player("1", "xx");
		p.pets[0].lv = GameServer.Player.PetMaxLv(p.pets[0]);
		var m = p.AddPet(p.pets[0].ki);
		p.bag[50001] = 1;
		var q = new GameServer.Server.Q(); q["a"] = p.pets[0].i + ""; q["b"] = m.i + "";
		try { var r = p.Action("e2", q); L(Newtonsoft.Json.JsonConvert.SerializeObject(r).Substring(0, 300)); } catch (System.Exception e) { L(e.ToString()); }
	}

	static void L(string _s) { System.IO.File.AppendAllText("/tmp/pj9b/log.txt", _s + "\n"); }
	[Fact]
	public void Explore()
	{
		Game.Run(() =>
		{
			Game.Home(p => {
				p.lv = 12; p.g = 5000; p.s = 500000;
				foreach (int k in GameServer.Player.SummonPool(1, 3, 0).Take(8)) p.AddPet(k);
				foreach (int k in GameServer.Player.SummonPool(1, 1, 0).Take(3)) p.AddPet(k);
				foreach (int k in GameServer.Player.SummonPool(3, 5, 0).Take(3)) p.AddPet(k);
				p.bag[50001] = 20; p.bag[50002] = 20; p.bag[40005] = 5000; p.bag[40011] = 5;
				foreach (var r in GameServer.Player.data.Rows("DB", "SELECT id FROM config_essence")) p.essence[GameServer.Data.I(r, "id")] = 50;
				foreach (var r in GameServer.Player.data.Rows("DB", "SELECT id FROM config_rune").Take(4)) p.AddRune(GameServer.Data.I(r, "id"));
				foreach (var q in p.pets) q.lv = GameServer.Player.PetMaxLv(q);
			});
			foreach (string tLine in System.IO.File.ReadAllLines("/tmp/pj9b/cmds.txt"))
			{
				string[] a = tLine.Split(' ');
				try {
				switch (a[0])
				{
					case "tap": Game.Tap(a[1]); break;
					case "tapi": { var l = Player.Active().Where(g => g.name == a[1] && g.GetComponent<Collider>() != null && g.GetComponent<Collider>().enabled).ToList(); L("n=" + l.Count); l[int.Parse(a[2])].SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); Engine.Frame(); break; }
					case "press": { var l = Player.Active().Where(g => g.name == a[1] && g.GetComponent<Collider>() != null && g.GetComponent<Collider>().enabled).ToList(); L("n=" + l.Count); l[int.Parse(a[2])].SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver); Engine.Frame(); l[int.Parse(a[2])].SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver); Engine.Frame(); break; }
					case "tapl": TapLabel(a[1]); break;
					case "wait": Engine.RunSeconds(float.Parse(a[1])); break;
					case "look": L("---- " + tLine + "\n" + Player.Look()); break;
					case "dt": L("cub g=" + Dt.inst.dCub.g + " s=" + Dt.inst.dCub.s + " l=" + Dt.inst.dCub.l + " pets=" + Dt.inst.dPetTest.unitList.Count); break;
				}
				} catch (System.Exception e) { L("ERR " + tLine + " " + e.Message); }
			}
		});
	}
}
