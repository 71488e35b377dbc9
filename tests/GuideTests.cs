using System.Linq;
using mivitia.VeldeTor;
using UnityEngine;
using Xunit;

public class GuideTests
{
	// J57: a new role gets the tutorial from the server: the cartoon (skipped) and the dialogues, the forced clicks of the silver mine,
	// the first summons, the first fight, the scroll summon, the fight against Coral, whose amulet it keeps, wearing that amulet and strengthening it,
	// the Spirit Tower's keeper and strengthening a pet there, the closing dialogue; each step done is sent with guide&a=step and leaves the server's list.
	[Fact]
	public void J57_NewRoleIsLedThroughTheTutorialToAFreeHomeScreen()
	{
		// true: only this test's new role gets the tutorial from the server.
		Game.Run(() =>
		{
			Player.Start();
			Game.Until(() => Game.Can("btnSure"));
			Game.Tap("btnSure");
			Game.Until(() => Game.Can("sanzi"));
			Game.Tap("sanzi");
			Game.Until(() => !Game.Shows("请输入游戏昵称"));
			Game.Tap("bg_3");
			Game.Until(() => Game.Can("skip"), 120f);
			Assert.Equal(Cf.GuideStep.Step_one, Cf.GUIDE_STEP);
			Game.Tap("skip");
			Talk();
			//藏宝船: 收铜币
			Finger(1);
			// Each finished step leaves GUIDE_ARR, so its head is the step still to do.
			Game.Until(() => Cf.GUIDE_STEP == Cf.GuideStep.Step_one_one && Steps()[0] == 101);
			//救世主召唤
			Finger(3);
			Talk();
			Game.Tap("bg_3");
			Game.Until(() => Cf.GUIDE_STEP == Cf.GuideStep.Step_one_two && Steps()[0] == 102);
			//幻神石召唤
			Finger(3);
			Game.Tap("btnSure");
			Talk();
			Game.Tap("bg_3");
			Game.Until(() => Cf.GUIDE_STEP == Cf.GuideStep.Step_two);
			Talk();
			Game.Until(() => Cf.GUIDE_STEP == Cf.GuideStep.Step_four_one && Steps()[0] == 401);
			//传送门 → 世界地图 → 第一关 → 两个式神上阵 → 战斗: 咒符讲解后战斗继续, 打完回主城
			Finger(6);
			Talk();
			Finger(1);
			Game.Until(() => Cf.GUIDE_STEP == Cf.GuideStep.Step_three && Steps()[0] == 3, 120f);
			//用战斗后得到的未知召唤卷召唤
			Finger(3);
			Talk();
			Game.Tap("bg_3");
			Game.Until(() => Cf.GUIDE_STEP == Cf.GuideStep.Step_four && Steps()[0] == 4);
			//五行相克图, 然后世界地图 → 珊瑚所在区域 → 第一关 → 上一战的阵容出战
			Game.Tap("btnSure");
			Finger(3);
			//珊瑚掉的御守: 引导中只能收下, 不能出售
			Game.Until(() => Game.Can("victory_baoxiang_1"), 120f);
			Engine.RunSeconds(1f);
			Game.Tap("victory_baoxiang_1");
			Game.Until(() => Game.Shows("永生守护者"));
			Assert.False(Game.Can("btnSell"));
			Game.Tap("btnSure");
			Talk();
			// The Coral's amulet is the only rune in the bag here.
			Assert.Single(Dt.inst.dRune.runeList);
			//回主城: 式神按钮 → 御守页签 → 空的1号位 → 镶嵌 → 确认, 每处都在引导留出的亮处
			Game.Until(() => Cf.GUIDE_STEP == Cf.GuideStep.Step_five && Steps()[0] == 5, 60f);
			Finger(2);
			TapInHole("runeSlot1");
			TapInHole("btnMount");
			TapInHole("btnSure");
			Talk();
			//接着强化它: 1号位的御守 → 强化, 看强化石, 对白, 再强化, 看强化等级, 对白
			Game.Until(() => Cf.GUIDE_STEP == Cf.GuideStep.Step_nine && Steps()[0] == 9 && Dt.inst.dCub.strenstone == 2);
			TapInHole("rune_icon_quality_1");
			TapInHole("btnStrength");
			Glance();
			Talk();
			TapInHole("btnDoStrength");
			Glance();
			Talk();
			Game.Until(() => !Steps().Contains(9));
			Assert.Equal(0, Dt.inst.dCub.strenstone);
			// Mounting moved the amulet from the bag onto a pet, so the bag is empty.
			Assert.Empty(Dt.inst.dRune.runeList);
			Assert.True(Dt.inst.dPetTest.unitList.Single(_u => _u.runeList.Count > 0).runeList.Single().strenLv >= 1);
			//关掉强化板、镶嵌后打开的御守背包与式神界面: 镜头到聚灵塔, 塔主登场 (第6步), 接着强化式神: 塔的菜单 → 选式神 → 选材料 → 强化 → 确认
			Game.Tap("bg_white");
			Game.Tap("close_btn");
			Game.Tap("close_btn");
			Game.Until(() => Cf.GUIDE_STEP == Cf.GuideStep.Step_six);
			Talk();
			Game.Until(() => Cf.GUIDE_STEP == Cf.GuideStep.Step_eleven && Steps()[0] == 11);
			// Strengthening a pet uses up another one as material, so the list is one shorter
			// afterwards (231).
			int tPets = Dt.inst.dPetTest.unitList.Count;
			Finger(1);
			TapInHole("head_bg");
			TapInHole("head_bg");
			TapInHole("bg_3");
			TapInHole("bg_3");
			Game.Until(() => Steps()[0] == 7);
			Assert.Equal(tPets - 1, Dt.inst.dPetTest.unitList.Count);
			//关掉聚灵塔: 收尾的对白 (第7步), 之后才有任务提示
			Assert.False(Game.Can("home_btn_task"));
			Engine.RunSeconds(1f);
			Game.Tap("close_btn");
			Game.Until(() => Cf.GUIDE_STEP == Cf.GuideStep.Step_seven);
			Talk();
			//新手引导完了, 只留下等级开启的引导: 没有遮罩, 建筑可点
			Game.Until(() => Steps()[0] == 80);
			// What remains are the level-opening guides, in the server's order.
			Assert.Equal(new[] { 80, 17, 81, 18, 82, 20, 83, 19, 86, 84, 1701, 85, 1703, 8, 802, 13, 27, 31, 35, 39, 43, 47 }, Steps());
			Assert.True(Game.Can("home_btn_task"));
			// Neither the guide's mask nor the dialogue's container is left on screen.
			Assert.DoesNotContain(Player.Active(), _g => _g.name == "guide" || _g.name == "mSubCont");
			// A building tapped while the home menu moves is ignored, so this waits for it to
			// stop.
			Game.Until(() => UI.instance.uMain.uHomeMenu != null && !UI.instance.uMain.uHomeMenu.isMoving);
			Game.Tap("Summon");
			Game.Until(() => Game.Can("home_btn_zhaohuan"));
			Game.Tap("home_btn_zhaohuan");
			Game.Until(() => UI.instance.uMain.uWinSummon != null);
		}, true);
	}

	// A role that left the tutorial after the silver mine comes back to the step it has left: no cartoon, the finger on the summon.
	[Fact]
	public void J57_ReturningRoleResumesAtItsRemainingStep()
	{
		Game.Run(() =>
		{
			// The record lists the steps still to do, separated by ';'. 101 at the head resumes at
			// the summon.
			Game.Home(_p => _p.guides = "101;102;2;401;3");
			Assert.False(Game.Can("skip"));
			Finger(1);
			Game.Until(() => UI.instance.uMain.uWinSummon != null);
			Assert.Equal(Cf.GuideStep.Step_one_one, Cf.GUIDE_STEP);
			Assert.Equal(new[] { 101, 102, 2, 401, 3 }, Steps());
		});
	}

	// A role that left the tutorial before the Spirit Tower comes back to it: the camera flies to the tower, the keeper's dialogue, then the finger on the tower's menu.
	[Fact]
	public void J57_ReturningRoleResumesAtTheSpiritTower()
	{
		Game.Run(() =>
		{
			Game.Home(_p => _p.guides = "6;11");
			Game.Until(() => Cf.GUIDE_STEP == Cf.GuideStep.Step_six);
			Talk();
			Game.Until(() => Cf.GUIDE_STEP == Cf.GuideStep.Step_eleven && Target() != null);
			Assert.Equal(new[] { 11 }, Steps());
			// The finger stands with no dialogue cover over it.
			Assert.Null(Cover());
		});
	}

	// J57, steps 80 and 17: at the arena's level the opening bar leads the camera to the arena (80 done); the finger then opens the defence
	// team, the dialogue explains it, and saving the team ends step 17.
	[Fact]
	public void J57_ArenaOpensAtItsLevelWithTheDefenceTeamGuide()
	{
		Game.Run(() =>
		{
			Game.Home(_p => { _p.lv = 6; _p.guides = "80;17"; });
			OpenBar();
			Game.Until(() => Cf.GUIDE_STEP == Cf.GuideStep.Step_seventeen && Cf.GUIDE_STEP_IDX == 2 && Steps()[0] == 17);
			Finger(1);
			Talk();
			Game.Tap("btnSave");
			Game.Until(() => !Cf.IS_GUIDE);
			Assert.Empty(Steps());
			Assert.True(Game.Shows("防守阵容已保存"));
		});
	}

	// J57, steps 82, 20, 83 and 19: at the tavern's level its opening bar leads the camera there (82 done); the finger on the menu opens the
	// wishing wheel, its keeper talks, the finger on the free wish; taking the prize ends step 20. The dungeon's bar (83) opens the world map:
	// a dialogue, the finger on the Abyss, whose window ends step 19 after the last words.
	[Fact]
	public void J57_TavernAndDungeonOpenAtTheirLevels()
	{
		Game.Run(() =>
		{
			Game.Home(_p => { _p.lv = 5; _p.guides = "82;20;83;19"; });
			OpenBar();
			Game.Until(() => Cf.GUIDE_STEP == Cf.GuideStep.Step_twenty && Cf.GUIDE_STEP_IDX == 2 && Steps()[0] == 20);
			Finger(1);
			Talk();
			Finger(1);
			Game.Until(() => Game.Shows("恭喜获得"));
			Game.Tap("btnSure");
			// Taking the prize removes step 20, which leaves 83 at the head.
			Game.Until(() => Steps()[0] == 83);
			Assert.True(Game.Shows("距下次免费许愿还需："));
			Game.Tap("close_btn");
			OpenBar();
			Game.Until(() => Cf.GUIDE_STEP == Cf.GuideStep.Step_nineteen && Steps()[0] == 19);
			Talk();
			Finger(1);
			Talk();
			Game.Until(() => !Cf.IS_GUIDE);
			Assert.Empty(Steps());
			Assert.NotNull(UI.instance.uMain.uWinUnderCity);
		});
	}

	// J57, the later buildings' opening bars in their order, at a level that has them all: the magic shop (81; the finger on the menu opens
	// it: 18), the mystery shop (86, done when the camera reaches it), the altar (84; the finger on its exchange, the keeper's dialogues
	// around the three parts of the window shown: 1701) and the trial tower (85; the same on the tower's window: 1703).
	[Fact]
	public void J57_LaterBuildingsOpenAtTheirLevels()
	{
		Game.Run(() =>
		{
			Game.Home(_p => { _p.lv = 15; _p.guides = "81;18;86;84;1701;85;1703"; });
			OpenBar();
			Game.Until(() => Cf.GUIDE_STEP == Cf.GuideStep.Step_eighteen && Cf.GUIDE_STEP_IDX == 2 && Steps()[0] == 18);
			Finger(1);
			Game.Until(() => Steps()[0] == 86);
			Assert.True(Game.Can("btnBuy1"));
			//关掉法术店: 下一个开启条是神秘商店 (86), 镜头飞去即完成
			Game.Tap("close_btn");
			OpenBar();
			//御神坛的开启条 (84): 手指指转换, 对白, 三处框出给人看, 再对白, 完成
			Game.Until(() => Steps()[0] == 84);
			Tour(Cf.GuideStep.Step_seventeen_one, 1701);
			Game.Until(() => Steps()[0] == 85);
			Assert.NotNull(UI.instance.uMain.uWinPetResolve);
			//关掉它, 试炼塔的开启条 (85): 手指指塔的菜单, 塔里对白, 三处框出给人看, 再对白, 完成
			Tour(Cf.GuideStep.Step_seventeen_three, 1703);
			Game.Until(() => !Cf.IS_GUIDE);
			Assert.Empty(Steps());
			Assert.NotNull(UI.instance.uMain.uWinShiLianTa);
		});
	}

	//建筑的开启条之后: 手指指它的菜单, 对白, 三处框出给人看, 再对白
	static void Tour(Cf.GuideStep _step, int _id)
	{
		OpenBar();
		Game.Until(() => Cf.GUIDE_STEP == _step && Cf.GUIDE_STEP_IDX == 2 && Steps()[0] == _id);
		Finger(1);
		Talk(false);
		Glance();
		Glance();
		Glance();
		Talk(false);
	}

	// J57, step 8 after a lost fight: a team without amulets and no stronger pet left out loses a level; the guide talks of strengthening,
	// the finger on "back to town", and the home menu opens the Spirit Tower's strengthening window, which ends step 8.
	[Fact]
	public void J57_LostFightLeadsToStrengthening()
	{
		Game.Run(() =>
		{
			Game.Home(_p => { _p.progress[1] = 100106; _p.guides = "8"; });
			LoseLevel7();
			Game.Until(() => Cf.GUIDE_STEP == Cf.GuideStep.Step_eight);
			Talk();
			//手指指回城: 回到主城就打开聚灵塔的强化, 第8步完成
			Finger(1);
			Game.Until(() => !Cf.IS_GUIDE);
			Assert.Empty(Steps());
			Assert.NotNull(UI.instance.uMain.uWinStrength);
		});
	}

	// J57, step 802 after a lost fight: the leader wears an amulet, so of the two lost-fight guides the amulet's is taken; the guide
	// advises strengthening amulets, the finger on "back to town", and the pet window opens on that amulet's strengthening (step 802 done), where it is strengthened.
	[Fact]
	public void J57_LostFightWithAnAmuletLeadsToStrengtheningIt()
	{
		Game.Run(() =>
		{
			// The leader wears the only amulet. One stone allows exactly one strengthening, hence
			// strenLv == 1 below.
			Game.Home(_p => { _p.progress[1] = 100106; _p.guides = "8;802"; _p.strenstone = 1; _p.AddRune(90101).pet = _p.pets.First(_x => _x.leader == 1).i; });
			LoseLevel7();
			Game.Until(() => Cf.GUIDE_STEP == Cf.GuideStep.Step_eight_two);
			Talk();
			Finger(1);
			Game.Until(() => !Steps().Contains(802));
			// Only 802 leaves the list; the plain strengthening guide 8 stays.
			Assert.Equal(new[] { 8 }, Steps());
			//强化的正是队长戴着的那个御守
			Game.Until(() => Game.Can("btnDoStrength"));
			Game.Tap("btnDoStrength");
			Game.Until(() => Dt.inst.dPetTest.unitList.Single(_u => _u.runeList.Count > 0).runeList.Single().strenLv == 1);
		});
	}

	//第7关只让自己的式神上阵, 自动战斗到输
	static void LoseLevel7()
	{
		FightTests.OpenLevel(7);
		// Picks the head frame whose parent also holds the icon named after the role's img.
		Player.Active().First(_g => _g.name == "head_frame" && _g.transform.parent.Find("icon_" + Dt.inst.dCub.img) != null && _g.GetComponent<Collider>() != null).SendMessage("OnClick");
		Engine.Frame();
		Game.Tap("bg_5");
		Game.Until(() => Player.Active().Any(_g => _g.name == "fight_btn_zidong"));
		// Auto fight is tapped only when the cached state says it is off, so an already running
		// auto fight is left on.
		if (!Dt.inst.cachedFightAutoState) Player.Active().First(_g => _g.name == "fight_btn_bg_white" && _g.GetComponent<Collider>() != null && _g.transform.parent.Find("fight_btn_zidong") != null).SendMessage("OnClick");
		Game.Until(() => UI.instance.uMain.uFightResult != null, 300f);
		Assert.Equal(World.Result.Lose, Dt.inst.isWinOrLoser);
	}

	//等级开启条: 左边的开启图标 → 它的提示条
	static void OpenBar()
	{
		// A window left open is closed first, so the home screen's open icon can be tapped.
		if (Game.Can("close_btn")) Game.Tap("close_btn");
		Game.Tap("home_btn_open");
		// With several opening bars, the first active one under mOpenBuildTaskIconCont is tapped.
		Player.Active().First(_g => _g.name == "panel_bg_18" && _g.transform.parent.parent.name == "mOpenBuildTaskIconCont").SendMessage("OnClick");
	}

	//引导框出一处给人看, 稍后 "点击继续"
	static void Glance()
	{
		Game.Until(() => Target() != null);
		// The tap to continue comes a moment after the spot is framed.
		Engine.RunSeconds(0.5f);
		Finger(1);
	}

	//引导遮住别处时, 点引导留出的亮处里那个名字的按钮 (GuideContainerStyle 的上方与左方遮块围出亮处)
	static void TapInHole(string _name)
	{
		Game.Until(() => Game.Can(_name) && Hole(UIWidget.Pivot.Bottom) != null);
		//引导窗口弹出的缩放动画完了再看
		Engine.RunSeconds(0.5f);
		// The hole's x range comes from the top block's centre and width, its y range from the
		// left block's centre and height.
		UIWidget tTop = Hole(UIWidget.Pivot.Bottom), tLeft = Hole(UIWidget.Pivot.Right);
		Transform tGuide = tTop.transform.parent;
		GameObject tIn = Player.Active().FirstOrDefault(_g =>
		{
			// The button's position is taken into the guide's space so it compares with the
			// blocks' localPosition.
			Vector3 tAt = tGuide.InverseTransformPoint(_g.transform.position);
			return _g.name == _name && _g.GetComponent<UIEventListener>() != null
				&& Mathf.Abs(tAt.x - tTop.transform.localPosition.x) <= tTop.width / 2f && Mathf.Abs(tAt.y - tLeft.transform.localPosition.y) <= tLeft.height / 2f;
		});
		Assert.True(tIn != null, "no " + _name + " inside the guide's hole");
		tIn.SendMessage("OnClick");
		Engine.Frame();
	}
	static UIWidget Hole(UIWidget.Pivot _pivot)
	{
		GameObject tGo = Player.Active().FirstOrDefault(_g => _g.name == "bg_white" && _g.transform.parent.name == "guide" && _g.GetComponent<UIWidget>() != null && _g.GetComponent<UIWidget>().pivot == _pivot);
		return tGo == null ? null : tGo.GetComponent<UIWidget>();
	}

	//对白: 点遮罩直到这一段说完 (或说完的一句留着, 手指已经出来). 像控制台的 tap bg_white 那样点最上层的那个; 窗口在对白之后才建的
	//列表 (御神坛、试炼塔) 压在对白上, 同名的点不到遮罩, 那里直接点遮罩
	static void Talk(bool _topmost = true)
	{
		Game.Until(() => Cover() != null);
		// Ends when the cover goes or the finger appears. At most 40 taps 1.5 seconds apart, about
		// a minute.
		for (int i = 0; Cover() != null && Target() == null; i++)
		{
			Assert.True(i < 40, "the words don't go on; on screen:\n" + Player.Look());
			if (_topmost) Game.Tap("bg_white");
			else Cover().SendMessage("OnClick");
			Engine.RunSeconds(1.5f);
		}
	}
	/// <summary>
	/// The dialogue's mask hangs under mSubCont; the guide's own bg_white under "guide" (Target,
	/// Hole) is a different one.
	/// </summary>
	static GameObject Cover() { return Player.Active().FirstOrDefault(_g => _g.name == "bg_white" && _g.transform.parent.name == "mSubCont"); }

	//强制点击: 依次点手指所指之处
	static void Finger(int _times)
	{
		for (int i = 0; i < _times; i++)
		{
			Game.Until(() => Target() != null);
			Target().SendMessage("OnClick");
			Engine.Frame();
		}
	}
	static GameObject Target()
	{
		// Only the guide's bg_white with an onClick set is the spot the finger points at.
		return Player.Active().FirstOrDefault(_g => _g.name == "bg_white" && _g.transform.parent.name == "guide" && _g.GetComponent<UIEventListener>() != null && _g.GetComponent<UIEventListener>().onClick != null);
	}

	static int[] Steps() { return Cf.GUIDE_ARR.Select(_g => _g.id).ToArray(); }
}
