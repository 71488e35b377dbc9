using System;
using mivitia.VeldeTor;
using UnityEngine;
using Xunit;

// J28 (a world-map level from the home screen to the result) and J31 (the fight the client computes frame by frame from the units).
public class FightTests
{
	[Fact]
	public void J28_WonLevelShowsVictoryPaysRewardsAndOpensTheNextLevel()
	{
		Game.Run(() =>
		{
			Game.Home();
			MCub tBefore = Dt.inst.dCub;
			OpenLevel(1);
			Game.Tap("head_frame");
			Fight();
			Assert.Equal(World.Result.Win, Dt.inst.isWinOrLoser);
			Assert.Contains("shengli_2", Player.Look());
			//f1 的回答: 关卡的固定奖励 (铜币 50, 幻神石 1) 与经验, 区块进度到第1关
			Assert.True(Dt.inst.dCub.s >= tBefore.s + 50 && Dt.inst.dCub.g == tBefore.g + 1, Dt.inst.dCub.s + " " + Dt.inst.dCub.g);
			Assert.True(Dt.inst.dCub.l > tBefore.l || Dt.inst.dCub.e != tBefore.e);
			Assert.Equal(100101, Dt.inst.dMapTest.mapList[0].blockDic[1].progress);
			Game.Until(() => Game.Can("home_btn_map"));
			Game.Tap("home_btn_map");
			Game.Until(() => Game.Can("map_block_1"));
			Game.Tap("map_block_1");
			Game.Until(() => Game.Can("btnFight2"));
		});
	}

	[Fact]
	public void J31_OutcomeComesFromTheUnits_TheStarterAloneLosesTheBossLevelThatAStrongerTeamWins()
	{
		Game.Run(() =>
		{
			System.IO.TextWriter o = System.Console.Out; System.IO.StreamWriter f = new System.IO.StreamWriter("/tmp/pt6log.txt") { AutoFlush = true };
			System.Console.SetOut(new Tee(o, f));
			//第一区块已打到第6关; 另有一只10级的天使·觉
			Game.Home(_p => { _p.progress[1] = 100106; _p.AddPet(400004).lv = 10; });
			System.Console.WriteLine("MARK home done t=" + Time.time);
			OpenLevel(7);
			System.Console.WriteLine("MARK level open t=" + Time.time);
			TapPet(Dt.inst.dCub.img);
			Fight();
			Assert.Equal(World.Result.Lose, Dt.inst.isWinOrLoser);
			Assert.Contains("shibai_2", Player.Look());
			Assert.Equal(100106, Dt.inst.dMapTest.mapList[0].blockDic[1].progress);
			//回地图再打同一关, 阵容里加上天使·觉
			Game.Until(() => Game.Can("home_btn_map"));
			Game.Tap("home_btn_map");
			Game.Until(() => Game.Can("map_block_1"));
			Game.Tap("map_block_1");
			Game.Until(() => Game.Can("btnFight7"));
			Game.Tap("btnFight7");
			Game.Until(() => Game.Can("bg_5"));
			TapPet(400004);
			Fight();
			Assert.Equal(World.Result.Win, Dt.inst.isWinOrLoser);
			Assert.Equal(100107, Dt.inst.dMapTest.mapList[0].blockDic[1].progress);
		});
	}

	//阵容界面底部列表里该种式神的头像
	static void TapPet(int _kind)
	{
		foreach (GameObject tGo in Player.Active())
		{
			Transform tParent = tGo.name == "icon_" + _kind ? tGo.transform.parent : null;
			for (int i = 0; tParent != null && i < tParent.childCount; i++)
			{
				GameObject tFrame = tParent.GetChild(i).gameObject;
				if (tFrame.name == "head_frame" && tFrame.GetComponent<Collider>() != null)
				{
					tFrame.SendMessage("OnClick");
					Engine.Frame();
					return;
				}
			}
		}
		Assert.Fail("no pet " + _kind + " to choose; on screen:\n" + Player.Look());
	}

	//主城: 关掉活动公告, 地面菜单的"战斗"进世界地图, 第一区块第 _idx 关进阵容
	static void OpenLevel(int _idx)
	{
		if (Game.Can("close_btn")) Game.Tap("close_btn");
		Game.Tap("EHomeScene");
		Game.Until(() => Game.Can("home_btn_zhandou"));
		Game.Tap("home_btn_zhandou");
		Game.Until(() => Game.Can("map_block_1"));
		Game.Tap("map_block_1");
		Game.Until(() => Game.Can("btnFight" + _idx));
		Game.Tap("btnFight" + _idx);
		Game.Until(() => Game.Can("bg_5"));
	}

	//开始战斗, 自动打到结算界面出现
	static void Fight()
	{
		Game.Tap("bg_5");
		Game.Until(() => UI.instance.uMain.uFightResult != null, 300f);
	}
	class Tee : System.IO.TextWriter { System.IO.TextWriter a, b; public Tee(System.IO.TextWriter x, System.IO.TextWriter y) { a = x; b = y; } public override System.Text.Encoding Encoding { get { return a.Encoding; } } public override void Write(char c) { a.Write(c); b.Write(c); } public override void WriteLine(string s) { a.WriteLine(s); b.WriteLine(s); } }
}
