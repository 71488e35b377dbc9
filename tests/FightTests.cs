/*
 * Plays levels from the home screen through the world map, a city or the trial tower to the fight
 * and its result screen, then checks progress, currency and screen text held in Dt.inst and
 * reported by Player.Look. The helpers chain: Home closes the notice if one is up and enters the
 * map, OpenBlock opens the first block, OpenLevel adds the team screen, and Fight starts, turns on
 * auto when it is off and waits up to 300 seconds for the result. Where buttons share a name,
 * TapBeside picks one by a sibling and TapUnder by a text's position.
 */
using System.Linq;
using mivitia.VeldeTor;
using UnityEngine;
using Xunit;

// J28 a world-map level from the home screen to its result, J31 the fight the client computes frame by frame from the units,
// J29 a city stage, J30 a sweep, J32 the result's follow-ups, J38-J39 the trial tower.
public class FightTests
{
	[Fact]
	public void J28_WonLevelShowsVictoryPaysRewardsAndOpensTheNextLevel()
	{
		Game.Run(() =>
		{
			Game.Home();
			int tGold = Dt.inst.dCub.s, tGem = Dt.inst.dCub.g;
			// Level and exp are joined into one string, so a change of either counts as exp
			// gained.
			string tExp = Dt.inst.dCub.l + ":" + Dt.inst.dCub.e;
			OpenLevel(1);
			Game.Tap("head_frame");
			Fight();
			Assert.Equal(World.Result.Win, Dt.inst.isWinOrLoser);
			Assert.Contains("shengli_2", Player.Look());
			//f1 的回答: 关卡的固定奖励 (铜币 50, 幻神石 1) 与经验, 区块进度到第1关
			Assert.True(Dt.inst.dCub.s >= tGold + 50 && Dt.inst.dCub.g == tGem + 1, Dt.inst.dCub.s + " " + Dt.inst.dCub.g);
			Assert.NotEqual(tExp, Dt.inst.dCub.l + ":" + Dt.inst.dCub.e);
			// Block 1's progress moves to level 1's id.
			Assert.Equal(100101, Dt.inst.dMapTest.mapList[0].blockDic[1].progress);
			Game.Until(() => Game.Can("home_btn_map"));
			Game.Tap("home_btn_map");
			OpenBlock();
			// btnFight2 being tappable means level 2 has opened.
			Assert.True(Game.Can("btnFight2"));
		});
	}

	[Fact]
	public void J28_WithoutStaminaTheLevelSaysSoAndNoFightStarts()
	{
		Game.Run(() =>
		{
			// p reads as current/max, and the split takes the current 4, one short of the 5 that a
			// sweep of level 1 takes in J30.
			Game.Home(_p => _p.P = 4);
			Home();
			OpenBlock();
			Game.Tap("btnFight1");
			Game.Until(() => Game.Shows("体力不足, 快去商店看看吧~"));
			Engine.RunSeconds(2);
			// Two seconds after the message no battle has begun and the stamina is still 4.
			Assert.False(World.instance.inBattle);
			Assert.Equal("4", Dt.inst.dCub.p.Split('/')[0]);
		});
	}

	[Fact]
	public void J31_OutcomeComesFromTheUnits_TheStarterAloneLosesTheBossLevelThatAStrongerTeamWins()
	{
		Game.Run(() =>
		{
			//第一区块已打到第6关; 另有一只10级的天使·觉
			Game.Home(_p => { _p.progress[1] = 100106; _p.AddPet(400004).lv = 10; });
			OpenLevel(7);
			TapBeside("icon_" + Dt.inst.dCub.img, "head_frame");
			Fight();
			Assert.Equal(World.Result.Lose, Dt.inst.isWinOrLoser);
			Assert.Contains("shibai_2", Player.Look());
			// A loss leaves the progress at 100106; the later win moves it to 100107, level 7's
			// id.
			Assert.Equal(100106, Dt.inst.dMapTest.mapList[0].blockDic[1].progress);
			//回地图再打同一关, 阵容里加上天使·觉
			Game.Until(() => Game.Can("home_btn_map"));
			Game.Tap("home_btn_map");
			OpenBlock();
			Game.Tap("btnFight7");
			Game.Until(() => Game.Can("bg_5"));
			// The frame beside icon_400004 adds the level-10 unit set up above to the team.
			TapBeside("icon_400004", "head_frame");
			Fight();
			Assert.Equal(World.Result.Win, Dt.inst.isWinOrLoser);
			Assert.Equal(100107, Dt.inst.dMapTest.mapList[0].blockDic[1].progress);
		});
	}

	[Fact]
	public void J29_CityStageWonUsesATryAndOpensTheNextStage()
	{
		Game.Run(() =>
		{
			Game.Home(_p => { _p.lv = 5; _p.AddPet(400004).lv = 10; });
			OpenCity();
			// Three tries, shown in green, before any fight.
			Assert.True(Game.Shows("剩余挑战次数：[00ff00]3[-]"));
			//次数没用过: 城市菜单上没有重置倒计时
			Assert.DoesNotContain("flag_8", Player.Look());
			Game.Tap("bg_4");
			Game.Until(() => Game.Can("bg_5"));
			TapBeside("icon_400004", "head_frame");
			Fight();
			Assert.Equal(World.Result.Win, Dt.inst.isWinOrLoser);
			// City 1's progress moves to its first stage's id.
			Assert.Equal(300101, Dt.inst.dMapTest.cityList[0].cityDic[1].progress);
			//回到城市: 第1关剩2次, 第2关可以打
			Game.Until(() => Game.Can("home_btn_map"));
			Game.Tap("home_btn_map");
			Game.Until(() => Game.Shows("水之遗迹深处") && Game.Shows("剩余挑战次数：[00ff00]2[-]"));
			Assert.Contains("cleared_1", Player.Look());
			Assert.Contains("ready_1", Player.Look());
			//用过一次: 倒数到零点次数重置
			Game.Until(() => Player.Look().Contains("flag_8") && System.Text.RegularExpressions.Regex.IsMatch(Player.Look(), @"\| (\d\d:)?\d\d:\d\d \|"));
			Assert.DoesNotMatch(@"\| (00:)?00:00 \|", Player.Look());
		});
	}

	[Fact]
	public void J29_TheCityTappedOnTheMapIsTheChosenOneAndTheMenuSwitchesToTheFirst()
	{
		Game.Run(() =>
		{
			Game.Home(_p => _p.lv = 10);
			Home();
			Game.Until(() => Game.Can("map_city_2"));
			Game.Tap("map_city_2");
			Game.Until(() => Game.Shows("深海宫殿入口"));
			//城市菜单点第一个城市: 换成它的关卡
			Game.TapFor(_o => _o is RDMap.City _c && _c.id == 1);
			Game.Until(() => Game.Shows("水之遗迹入口") && !Game.Shows("深海宫殿入口"));
		});
	}

	[Fact]
	public void J29_CityStageWithNoTriesLeftSaysSoAndOpensNoTeam()
	{
		Game.Run(() =>
		{
			// All tries of stage 300101 are used before login, so the count shows 0 in red.
			Game.Home(_p => { _p.lv = 5; while (_p.Tries(300101) > 0) _p.UseTry(300101); });
			OpenCity();
			Assert.True(Game.Shows("剩余挑战次数：[ff0000]0[-]"));
			Game.Tap("bg_4");
			Game.Until(() => Game.Shows("挑战次数不足"));
			Engine.RunSeconds(1);
			// bg_5, the start button of a team screen, must not have appeared.
			Assert.False(Game.Can("bg_5"));
		});
	}

	[Fact]
	public void J30_SweepOfAClearedLevelPaysStaminaAndShowsTheDrops()
	{
		Game.Run(() =>
		{
			Game.Home(_p => _p.progress[1] = 100107);
			// Only the current stamina of p, read as current/max, is kept.
			int tGold = Dt.inst.dCub.s, tGem = Dt.inst.dCub.g, tPower = int.Parse(Dt.inst.dCub.p.Split('/')[0]);
			Home();
			OpenBlock();
			Game.Tap("btnSweep1");
			Game.Until(() => Game.Can("bg_5"));
			Assert.Contains("kaishisaodang", Player.Look());
			TapBeside("icon_" + Dt.inst.dCub.img, "head_frame");
			Game.Tap("bg_5");
			Game.Until(() => UI.instance.uMain.uFightResult != null, 60f);
			// A sweep reaches the result without a battle being on.
			Assert.False(World.instance.inBattle);
			Assert.Equal(tGold + 50, Dt.inst.dCub.s);
			Assert.Equal(tGem + 1, Dt.inst.dCub.g);
			//结算界面上滚动到所得的铜币与幻神石
			Game.Until(() => Game.Shows("| 50 | 0 | 1 |"));
			// The sweep took 5 stamina.
			Assert.Equal(tPower - 5, int.Parse(Dt.inst.dCub.p.Split('/')[0]));
		});
	}

	[Fact]
	public void J30_NextAfterASweepIsCheckedOnTheNextLevel()
	{
		Game.Run(() =>
		{
			//普通与困难都已打通: 扫荡第6关后, 下一关是可以扫荡的BOSS关
			Game.Home(_p => _p.progress[1] = 110103);
			Home();
			OpenBlock();
			Game.Tap("btnSweep6");
			Game.Until(() => Game.Can("bg_5"));
			TapBeside("icon_" + Dt.inst.dCub.img, "head_frame");
			Game.Tap("bg_5");
			Game.Until(() => Game.Can("home_btn_map"), 60f);
			// The next-level button after a sweep of level 6 must reach level 7's team screen,
			// still marked for sweeping.
			TapBeside("xiayiguan_1", "bg_3");
			Game.Until(() => Game.Can("bg_5") && Game.Shows("翠绿森林7"));
			Assert.Contains("kaishisaodang", Player.Look());
		});
	}

	[Fact]
	public void J32_ResultLeadsToRetryTheNextLevelAndHome()
	{
		Game.Run(() =>
		{
			//3级: 三场战斗的经验不够升级
			Game.Home(_p => _p.lv = 3);
			OpenLevel(1);
			Game.Tap("head_frame");
			Fight();
			//再次挑战: 同一关的阵容界面
			Game.Until(() => Game.Can("home_btn_map"));
			// chongxintiaozhan_1 is the label; the bg_3 beside it is its button.
			TapBeside("chongxintiaozhan_1", "bg_3");
			Game.Until(() => Game.Can("bg_5") && Game.Shows("翠绿森林1"));
			// The result screen is gone once the team screen is back.
			Assert.Null(UI.instance.uMain.uFightResult);
			Fight();
			Assert.Equal(World.Result.Win, Dt.inst.isWinOrLoser);
			//下一关
			Game.Until(() => Game.Can("home_btn_map"));
			TapBeside("xiayiguan_1", "bg_3");
			Game.Until(() => Game.Can("bg_5") && Game.Shows("翠绿森林2"));
			Fight();
			// Two wins in this test, levels 1 and 2, bring the progress to 100102.
			Assert.Equal(100102, Dt.inst.dMapTest.mapList[0].blockDic[1].progress);
			//回城
			Game.Until(() => Game.Can("home_btn_map"));
			Game.Tap("home_btn_huicheng");
			Game.Until(() => Game.Can("Summon") && UI.instance.uMain.uFightResult == null && UI.instance.uMain.uWorldMap == null);
			//战斗的按钮条与卡牌不留在主城
			Assert.DoesNotMatch("fight_btn_bg|element_help|card_all_bg", Player.Look());
		});
	}

	[Fact]
	public void J32_DroppedPetAndRuneAreSoldFromTheResult()
	{
		Game.Run(() =>
		{
			//第3关的守宝水灵掉一只水灵 (100001, 卖100) 和一个永生符文 (90101, 卖50, 显示为"永生守护者")
			Game.Home(_p => _p.progress[1] = 100102);
			OpenLevel(3);
			Game.Tap("head_frame");
			Fight();
			//掉落先装在宝箱里, 点开后逐张出卡
			Game.Until(() => Game.Can("victory_baoxiang_1"));
			Game.Tap("victory_baoxiang_1");
			Game.Until(() => Game.Can("btnSell") && Game.Shows("水灵，水属性的式神。"));
			// The dropped pet is taken as the one with the highest id.
			RDUnit tPet = Dt.inst.dPetTest.unitList.OrderBy(_u => _u.id).Last();
			Assert.Equal(100001, tPet.kindId);
			// Single requires exactly one rune before the sale.
			int tRune = Dt.inst.dRune.runeList.Single().id, tGold = Dt.inst.dCub.s;
			Game.Tap("btnSell");
			Game.Tap("btnSure");
			Game.Until(() => Dt.inst.dCub.s == tGold + 100 && !Dt.inst.dPetTest.unitList.Any(_u => _u.id == tPet.id));
			Game.Until(() => Game.Can("btnSell") && Game.Shows("永生守护者"));
			Game.Tap("btnSell");
			Game.Tap("btnSure");
			// Both sales add 100 + 50 = 150 gold; dRune may be null once its last rune is gone,
			// which the check accepts.
			Game.Until(() => Dt.inst.dCub.s == tGold + 150 && (Dt.inst.dRune == null || !Dt.inst.dRune.runeList.Any(_r => _r.id == tRune)));
		});
	}

	[Fact]
	public void J32_AStrangersHelperIsOfferedAsAFriendAndAsked()
	{
		Game.Run(() =>
		{
			Game.Home();
			OpenLevel(1);
			Game.Until(() => Dt.inst.dFriendPet != null && Dt.inst.dFriendPet.Count > 0);
			//陌生人的助战 flag 为 0, 阵容界面上标 15 友情点
			RDFriend.RDFriendpet tHelper = Dt.inst.dFriendPet[0];
			Assert.Equal(0, tHelper.flag);
			// _a[1] is typed object, so == compares references: the tap matches the entry holding
			// that very unit. The own first unit is tapped, then the helper.
			Game.TapFor(_o => _o is object[] _a && _a[1] == Dt.inst.dPetTest.unitList[0]);
			Game.TapFor(_o => _o is object[] _a && _a[1] == tHelper.unit);
			Fight();
			Assert.Equal(World.Result.Win, Dt.inst.isWinOrLoser);
			// 15 friend points for bringing the stranger's helper.
			Assert.Equal(15, Dt.inst.dCub.frd);
			//结算后问要不要加这位助战为好友, 接受即发 l1
			Game.Until(() => Game.Shows("为好友？") && Game.Shows(tHelper.name));
			//经验一栏是自己的式神, 不是助战的
			Assert.False(Dt.inst.chooseFightTeamer.Single().isFrd);
			// jieshou labels the accept button, one of several named bg_3.
			TapUnder("jieshou", "bg_3");
			Game.Until(() => Game.Shows("申请成功") && !Game.Shows("为好友？"));
		});
	}

	[Fact]
	public void J38_TowerFloorWonOpensItsChestThatPaysTheRewardAndMovesOn()
	{
		Game.Run(() =>
		{
			Game.Home(_p => { _p.lv = 12; _p.AddPet(400004).lv = 20; });
			int tGold = Dt.inst.dCub.s, tGem = Dt.inst.dCub.g;
			OpenTower();
			Assert.True(Game.Shows("个人最高层数：0-0"));
			//试炼塔不问服务器, 本地检查后开战
			Game.Tap("bg_4");
			Game.Until(() => Game.Can("bg_5"));
			TapBeside("icon_400004", "head_frame");
			Fight();
			Assert.Equal(World.Result.Win, Dt.inst.isWinOrLoser);
			// Gold is unchanged when the fight ends; the floor's reward comes from the chest.
			Assert.Equal(tGold, Dt.inst.dCub.s);
			//回到塔里, 这一关的宝箱 (q1)
			Game.Until(() => Game.Can("home_btn_map"));
			Game.Tap("home_btn_map");
			Game.Until(() => Game.Can("victory_baoxiang_1"));
			Game.Tap("victory_baoxiang_1");
			// c moves to the next floor 800102 and h to the one just cleared, 800101; the chest
			// pays 200 gold and 1 gem.
			Game.Until(() => Dt.inst.dTower.c == 800102 && Dt.inst.dTower.h == 800101 && Game.Shows("x200"));
			Assert.Equal(tGold + 200, Dt.inst.dCub.s);
			Assert.Equal(tGem + 1, Dt.inst.dCub.g);
		});
	}

	[Fact]
	public void J38_TowerSeventhLevelIsFoughtAndWonWithoutAWorldMapBlock()
	{
		Game.Run(() =>
		{
			//第1层打到第7关 (普通难度, 尾数7); 这次登录没有打开过世界地图的区块
			Game.Home(_p => { _p.lv = 12; _p.towerH = 800106; _p.towerC = 800107; _p.AddPet(400004).lv = 20; });
			OpenTower();
			Game.Tap("bg_4");
			Game.Until(() => Game.Can("bg_5"));
			TapBeside("icon_400004", "head_frame");
			Fight();
			Assert.Equal(World.Result.Win, Dt.inst.isWinOrLoser);
		});
	}

	[Fact]
	public void J39_TowerStageAwardIsPaidOnceItsFloorIsClearedAndTheRulesShow()
	{
		Game.Run(() =>
		{
			//第1层已通过 (最高 800110), 正在第2层
			Game.Home(_p => { _p.lv = 12; _p.towerH = 800110; _p.towerC = 800201; });
			int tGold = Dt.inst.dCub.s;
			OpenTower();
			TapUnder("jieduanjiangli", "bg_80");
			Game.Until(() => Game.Shows("通关 1-10 BOSS奖励") && Game.Shows("通关 3-10 BOSS奖励"));
			//第2层没通过就领: q2 被拒, 列表不变
			TapStage(800210);
			Game.Until(() => Game.Shows("还没有通过这一层"));
			Assert.Equal(3, Dt.inst.dStageAward.ts.Count(_t => _t.t == 2));
			//第1层的: 铜币 1000 到账, 这一行从列表里去掉
			TapStage(800110);
			// Floor 1's row pays 1000 gold and leaves the list, so two rows of type 2 remain.
			Game.Until(() => Game.Shows("领取成功") && !Game.Shows("通关 1-10 BOSS奖励"));
			Assert.Equal(tGold + 1000, Dt.inst.dCub.s);
			Assert.Equal(2, Dt.inst.dStageAward.ts.Count(_t => _t.t == 2));
			//规则
			TapUnder("guize", "bg_80");
			Game.Until(() => Game.Shows("试炼塔规则") && Game.Shows("试炼塔一共十五层"));
		});
	}

	//阶段奖励列表里第 _i 关那一行
	static void TapStage(int _i)
	{
		// The static object.Equals compares the boxed parameter with the boxed _i by value, so the
		// row whose int parameter is 800110 matches; First throws when no row does.
		Player.Active().First(_g => _g.name == "bg_white" && _g.GetComponent<UIEventListener>() != null && Equals(_g.GetComponent<UIEventListener>().parameter, _i)).SendMessage("OnClick");
		Engine.Frame();
	}

	//主城: 关掉活动公告, 地面菜单的"战斗"进世界地图
	static void Home()
	{
		// The notice is closed only if it is up, so Home also works where it is not open.
		if (Game.Can("close_btn")) Game.Tap("close_btn");
		Game.Tap("EHomeScene");
		Game.Until(() => Game.Can("home_btn_zhandou"));
		Game.Tap("home_btn_zhandou");
	}

	static void OpenCity()
	{
		Home();
		Game.Until(() => Game.Can("map_city_1"));
		Game.Tap("map_city_1");
		Game.Until(() => Game.Can("bg_4"));
	}

	//主城: 试炼塔的环形菜单进塔 (tower)
	static void OpenTower()
	{
		Game.Until(() => UI.instance.uMain.uWinActivityNotice != null);
		Game.Tap("close_btn");
		// The ring menu is tapped only once it has stopped moving.
		Game.Until(() => !UI.instance.uMain.uHomeMenu.isMoving);
		Game.Tap("ShiLianTa");
		Game.Until(() => Game.Can("home_btn_shilianta"));
		Game.Tap("home_btn_shilianta");
		Game.Until(() => UI.instance.uMain.uWinShiLianTa != null && Game.Can("bg_4"));
	}

	static void OpenBlock()
	{
		Game.Until(() => Game.Can("map_block_1"));
		Game.Tap("map_block_1");
		// btnFight1 shows that the block's levels are listed.
		Game.Until(() => Game.Can("btnFight1"));
	}

	//第一区块第 _idx 关的阵容界面 (BattleTests, GuideTests 也用)
	internal static void OpenLevel(int _idx)
	{
		Home();
		OpenBlock();
		Game.Tap("btnFight" + _idx);
		// bg_5 appears with the team screen.
		Game.Until(() => Game.Can("bg_5"));
	}

	//开始战斗, 打开自动, 打到结算界面出现
	static void Fight()
	{
		Game.Tap("bg_5");
		Game.Until(() => Player.Active().Any(_g => _g.name == "fight_btn_zidong"));
		// The auto button is tapped only when the cached state is off, so a run already on auto is
		// left as it is.
		if (!Dt.inst.cachedFightAutoState) TapBeside("fight_btn_zidong", "fight_btn_bg_white");
		// 300 seconds is the longest wait for a fight to end.
		Game.Until(() => UI.instance.uMain.uFightResult != null, 300f);
	}

	//点文字 _text 底下的按钮 _name (同一处的几个按钮同名时)
	static void TapUnder(string _text, string _name)
	{
		Vector3 tAt = Player.Active().First(_g => _g.name == _text).transform.localPosition;
		// Vector3's == counts points within a tiny distance as equal, and local positions are
		// compared, so text and button must sit at the same place within their own parents.
		Player.Active().First(_g => _g.name == _name && _g.transform.localPosition == tAt).SendMessage("OnClick");
		Engine.Frame();
	}

	//点名为 _name 且与 _sibling 同属一个父物体的按钮 (如某只式神头像的框)
	static void TapBeside(string _sibling, string _name)
	{
		foreach (GameObject tGo in Player.Active().Where(_g => _g.name == _sibling))
		{
			Transform tParent = tGo.transform.parent;
			for (int i = 0; i < tParent.childCount; i++)
			{
				GameObject tButton = tParent.GetChild(i).gameObject;
				// A Collider is required, so a same-named child that cannot be clicked is skipped;
				// the first match under the first sibling that has one is clicked.
				if (tButton.name == _name && tButton.GetComponent<Collider>() != null)
				{
					tButton.SendMessage("OnClick");
					Engine.Frame();
					return;
				}
			}
		}
		// Reached only when no sibling had such a button; the message lists what is on screen.
		Assert.Fail("no " + _name + " beside " + _sibling + "; on screen:\n" + Player.Look());
	}
}
