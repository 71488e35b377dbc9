using System.Linq;
using mivitia.VeldeTor;
using UnityEngine;
using Xunit;

// J28 a world-map level from the home screen to its result, J31 the fight the client computes frame by frame from the units.
public class FightTests
{
	[Fact]
	public void J28_WonLevelShowsVictoryPaysRewardsAndOpensTheNextLevel()
	{
		Game.Run(() =>
		{
			Game.Home();
			int tGold = Dt.inst.dCub.s, tGem = Dt.inst.dCub.g;
			string tExp = Dt.inst.dCub.l + ":" + Dt.inst.dCub.e;
			OpenLevel(1);
			Game.Tap("head_frame");
			Fight();
			Assert.Equal(World.Result.Win, Dt.inst.isWinOrLoser);
			Assert.Contains("shengli_2", Player.Look());
			//f1 的回答: 关卡的固定奖励 (铜币 50, 幻神石 1) 与经验, 区块进度到第1关
			Assert.True(Dt.inst.dCub.s >= tGold + 50 && Dt.inst.dCub.g == tGem + 1, Dt.inst.dCub.s + " " + Dt.inst.dCub.g);
			Assert.NotEqual(tExp, Dt.inst.dCub.l + ":" + Dt.inst.dCub.e);
			Assert.Equal(100101, Dt.inst.dMapTest.mapList[0].blockDic[1].progress);
			Game.Until(() => Game.Can("home_btn_map"));
			Game.Tap("home_btn_map");
			OpenBlock();
			Assert.True(Game.Can("btnFight2"));
		});
	}

	[Fact]
	public void J28_WithoutStaminaTheLevelSaysSoAndNoFightStarts()
	{
		Game.Run(() =>
		{
			Game.Home(_p => _p.P = 4);
			Home();
			OpenBlock();
			Game.Tap("btnFight1");
			Game.Until(() => Game.Shows("体力不足, 快去商店看看吧~"));
			Engine.RunSeconds(2);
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
			Assert.Equal(100106, Dt.inst.dMapTest.mapList[0].blockDic[1].progress);
			//回地图再打同一关, 阵容里加上天使·觉
			Game.Until(() => Game.Can("home_btn_map"));
			Game.Tap("home_btn_map");
			OpenBlock();
			Game.Tap("btnFight7");
			Game.Until(() => Game.Can("bg_5"));
			TapBeside("icon_400004", "head_frame");
			Fight();
			Assert.Equal(World.Result.Win, Dt.inst.isWinOrLoser);
			Assert.Equal(100107, Dt.inst.dMapTest.mapList[0].blockDic[1].progress);
		});
	}

	//主城: 关掉活动公告, 地面菜单的"战斗"进世界地图
	static void Home()
	{
		if (Game.Can("close_btn")) Game.Tap("close_btn");
		Game.Tap("EHomeScene");
		Game.Until(() => Game.Can("home_btn_zhandou"));
		Game.Tap("home_btn_zhandou");
	}

	static void OpenBlock()
	{
		Game.Until(() => Game.Can("map_block_1"));
		Game.Tap("map_block_1");
		Game.Until(() => Game.Can("btnFight1"));
	}

	//第一区块第 _idx 关的阵容界面
	static void OpenLevel(int _idx)
	{
		Home();
		OpenBlock();
		Game.Tap("btnFight" + _idx);
		Game.Until(() => Game.Can("bg_5"));
	}

	//开始战斗, 打开自动, 打到结算界面出现
	static void Fight()
	{
		Game.Tap("bg_5");
		Game.Until(() => Player.Active().Any(_g => _g.name == "fight_btn_zidong"));
		if (!Dt.inst.cachedFightAutoState) TapBeside("fight_btn_zidong", "fight_btn_bg_white");
		Game.Until(() => UI.instance.uMain.uFightResult != null, 300f);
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
				if (tButton.name == _name && tButton.GetComponent<Collider>() != null)
				{
					tButton.SendMessage("OnClick");
					Engine.Frame();
					return;
				}
			}
		}
		Assert.Fail("no " + _name + " beside " + _sibling + "; on screen:\n" + Player.Look());
	}
}
