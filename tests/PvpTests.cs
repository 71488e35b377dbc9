/*
 * Plays the arena window from the home screen's PvP icon and checks the results in Dt.inst and on
 * screen. Tests seed the player, Open the window on a tab, tap rows found by their ancestor's
 * name, and Fight with two fixed pet kinds on auto until the result screen appears. Back then
 * returns to the arena, where points, rank, honor, gems and tickets are compared with the values
 * read before. TapIn and TapIcon locate buttons through Above, which climbs the transform tree,
 * and Has tests whether a named object is active.
 */
using System.Linq;
using mivitia.VeldeTor;
using UnityEngine;
using Xunit;

// J33-J37 the arena (UWinPk) from the home screen's PvP icon: duels, the PvC ladder, revenge, the ranking and weekly rewards, the defense team.
public class PvpTests
{
	[Fact]
	public void J33_DuelShowsTheFoesDefenseThenTheComputedWinPaysPointsAndHonor()
	{
		Game.Run(() =>
		{
			Game.Home(Strong);
			Open(0);
			// Honor and rank are read before the fight so their changes can be checked afterwards.
			int tHonor = Dt.inst.dCub.pvp, tRank = Dt.inst.dPVP.rank;
			RDPVPUser.RDPVPUserItem tFoe = Dt.inst.dPVP.pvpuser.list[0];
			//fdefence: 对手的防守式神
			TapIn("mItem", "head_frame");
			// The foe's head icon inside mContPlayerMask shows that the defense panel has loaded.
			Game.Until(() => Player.Active().Any(_g => _g.name == "icon_" + tFoe.headid && Above(_g.transform, "mContPlayerMask")));
			// Closes the panel, and then the row's bg_4 starts the challenge.
			TapIn("mContPlayerMask", "bg_white");
			TapIn("mItem", "bg_4");
			Fight();
			Assert.Equal(World.Result.Win, Dt.inst.isWinOrLoser);
			//g4: 胜利积分 +20, 荣誉 10 + 连胜1场 x2, 竞技券 -1
			Assert.Equal(tHonor + 12, Dt.inst.dCub.pvp);
			// pp reads as "left/max", and one ticket is spent, leaving 9.
			Assert.Equal("9", Dt.inst.dCub.pp.Split('/')[0]);
			Back();
			// 1020 is the points after the +20 win on a start of 1000.
			Game.Until(() => Game.Shows("1020") && Has("shengli"));
			// Rank may only stay the same or improve, and cnt counts this one duel.
			Assert.True(Dt.inst.dPVP.rank <= tRank && Dt.inst.dPVP.pvpuser.cnt == 1);
		});
	}

	[Fact]
	public void J34_PvcBossWonOnTheLadderPaysGemsAndHonorAndComesBackToTheLadder()
	{
		Game.Run(() =>
		{
			Game.Home(Strong);
			Open(1);
			Game.Until(() => Game.Shows("琉璃"));
			// Gems and honor are read once the ladder has appeared.
			int tGem = Dt.inst.dCub.g, tHonor = Dt.inst.dCub.pvp;
			TapIn("mItem", "bg_4");
			Fight();
			Assert.Equal(World.Result.Win, Dt.inst.isWinOrLoser);
			//g1: config_pvp 的幻神石 5 与荣誉 20, 关卡 900101 的固定荣誉 20
			Assert.Equal(tGem + 5, Dt.inst.dCub.g);
			// Worked number: 20 + 20 = 40 honor.
			Assert.Equal(tHonor + 40, Dt.inst.dCub.pvp);
			//关卡 900101 的 consumpPVP: 1张竞技券
			Assert.Equal("9", Dt.inst.dCub.pp.Split('/')[0]);
			Back();
			Game.Until(() => Game.Shows("琉璃") && Game.Can("panel_0"));
			// style 2 is the ladder view that the arena reopens on.
			Assert.Equal(2, UI.instance.uMain.uWinPk.style);
		});
	}

	[Fact]
	public void J35_RevengeFromTheBattleRecordIsWonOnceAndMarked()
	{
		Game.Run(() =>
		{
			//另一个玩家打赢了本玩家的防守
			Game.Home(_p => {
				Strong(_p);
				// Any other registered player serves as the foe.
				GameServer.Player tFoe = GameServer.Player.all.Values.First(_o => _o != _p);
				// Runs server actions as the foe against this player's uid, so a lost defense
				// appears in the record.
				tFoe.Action("g9", new GameServer.Server.Q { { "fid", _p.uid } });
				tFoe.Action("g4", new GameServer.Server.Q { { "r", "1" } });
			});
			Open(2);
			Game.Until(() => Game.Shows("防守失败") && Has("fuchou"));
			int tPoint = Dt.inst.dPVP.point;
			TapIn("mItem", "bg_4");
			Fight();
			Assert.Equal(World.Result.Win, Dt.inst.isWinOrLoser);
			Back();
			Game.Until(() => Has("fuchouchenggong"));
			Assert.False(Has("fuchou"));
			// The revenge win adds 20 points.
			Assert.Equal(tPoint + 20, Dt.inst.dPVP.point);
		});
	}

	[Fact]
	public void J36_WorldRankingListsThePlayersAndWeeklyRewardsListTheTiers()
	{
		Game.Run(() =>
		{
			Game.Home(_p => _p.lv = 6);
			Open(3);
			//积分最高者排第一 (金牌)
			Game.Until(() => Has("medal_8") && Game.Shows(Dt.inst.dPVP.pvprank.list[0].name));
			// The first row holds the highest point total in the list.
			Assert.Equal(Dt.inst.dPVP.pvprank.list.Max(_r => _r.point), Dt.inst.dPVP.pvprank.list[0].point);
			Tab(4);
			Game.Until(() => Game.Shows("每周奖励") && Game.Shows("神话") && Game.Shows("青铜"));
		});
	}

	[Fact]
	public void J37_DefenseTeamSetInTheArenaIsSaved()
	{
		Game.Run(() =>
		{
			// Adds a pet of kind 400004, which is not on the defense team yet.
			Game.Home(_p => { _p.lv = 6; _p.AddPet(400004); });
			Open(0);
			// bg_3 inside the arena window opens the defense setup.
			TapIn("mWinPk", "bg_3");
			Game.Until(() => Game.Can("btnSave"));
			Assert.False(Dt.inst.dPetTest.unitList.First(_u => _u.kindId == 400004).defence);
			TapIcon("mWinDefense", 400004);
			Game.Tap("btnSave");
			Game.Until(() => Game.Shows("防守阵容已保存"));
			Assert.True(Dt.inst.dPetTest.unitList.First(_u => _u.kindId == 400004).defence);
		});
	}

	[Fact]
	public void J33_WithoutTicketsNoDuelStarts()
	{
		Game.Run(() =>
		{
			// Zero tickets at level 6.
			Game.Home(_p => { _p.lv = 6; _p.PP = 0; });
			Open(0);
			TapIn("mItem", "bg_4");
			Game.Until(() => Game.Shows("挑战券不足"));
			// The team window must not open.
			Assert.Null(UI.instance.uMain.uWinTeam);
		});
	}

	[Fact]
	public void J33_RefreshIsFreeOnceThenCostsGemsAndWithoutThemAsksToBuy()
	{
		Game.Run(() =>
		{
			// Five gems are enough to check that a refresh spends none of them.
			Game.Home(_p => { _p.lv = 6; _p.g = 5; });
			Open(0);
			// The second panel_bg_4 under mFightBtn is the refresh button.
			TapIn("mFightBtn", "panel_bg_4", 1);
			// rftime going above 0 marks the free refresh as used.
			Game.Until(() => Dt.inst.dPVP.pvpuser.rftime > 0);
			Assert.Equal(5, Dt.inst.dCub.g);
			// The second refresh asks for confirmation before spending gems.
			TapIn("mFightBtn", "panel_bg_4", 1);
			Game.Until(() => Game.Shows("确定刷新对战列表吗"));
			Game.Tap("btnSure");
			Game.Until(() => Game.Shows("幻神石不够啦"));
			// Gems are unchanged after the refusal.
			Assert.Equal(5, Dt.inst.dCub.g);
		});
	}

	//另有两只30级的式神 (对手的防守只有1级的初始式神); 防守阵容不变
	static void Strong(GameServer.Player _p)
	{
		// Level 6 unlocks the arena, and the two level-60 pets are the kinds Fight puts on the
		// team.
		_p.lv = 6;
		_p.AddPet(400004).lv = 60;
		_p.AddPet(100003).lv = 60;
	}

	//主城左侧的竞技场图标打开 UWinPk, 再点第 _tab 个页签
	static void Open(int _tab)
	{
		// The notice is closed only if it is showing.
		if (Game.Can("close_btn")) Game.Tap("close_btn");
		Game.Tap("home_btn_pvp");
		// Waits for the window and the PvP data that the tests read.
		Game.Until(() => Game.Can("panel_0") && Dt.inst.dPVP != null);
		Tab(_tab);
		Engine.RunSeconds(1);
	}

	static void Tab(int _tab)
	{
		// The index order here matches the _tab values passed to Open and Tab.
		string[] tTabs = { "wanjiaduizhan", "duishou", "zhandoujilu", "shijiepaiming", "meizhoujiangli" };
		Transform tText = Player.Active().First(_g => _g.name == tTabs[_tab]).transform;
		// The clickable tab is the bg_white at the label's parent and position.
		GameObject tTab = Player.Active().First(_g => _g.name == "bg_white" && _g.transform.parent == tText.parent && _g.transform.localPosition == tText.localPosition);
		tTab.SendMessage("OnClick");
		Engine.Frame();
	}

	//阵容界面: 两只式神上阵, 开战 (自动), 打到结算
	static void Fight()
	{
		Game.Until(() => Game.Can("bg_5"));
		// An empty parent makes TapIcon search the whole screen.
		TapIcon("", 400004);
		TapIcon("", 100003);
		Game.Tap("bg_5");
		Game.Until(() => Has("fight_btn_zidong"));
		Transform tAuto = Player.Active().First(_g => _g.name == "fight_btn_zidong").transform;
		// The auto button toggles, so it is clicked only when auto is not already on.
		if (!Dt.inst.cachedFightAutoState) Player.Active().First(_g => _g.name == "fight_btn_bg_white" && _g.transform.parent == tAuto.parent).SendMessage("OnClick");
		// An auto fight may take up to 300 seconds to reach the result.
		Game.Until(() => UI.instance.uMain.uFightResult != null, 300f);
	}

	//结算界面的返回: 回到竞技场
	static void Back()
	{
		Game.Until(() => Game.Can("home_btn_map"));
		// The pause lets the result screen settle before home_btn_map is tapped.
		Engine.RunSeconds(2);
		Game.Tap("home_btn_map");
		Game.Until(() => UI.instance.uMain.uWinPk != null && Game.Can("panel_0"));
		Engine.RunSeconds(1);
	}

	//名为 _parent 的物体下第 _nth 个名为 _name 的按钮 (列表的第一行)
	static void TapIn(string _parent, string _name, int _nth = 0)
	{
		// _nth is zero-based, so 1 picks the second match in screen order.
		GameObject tButton = Player.Active().Where(_g => _g.name == _name && _g.GetComponent<Collider>() != null && Above(_g.transform, _parent)).Skip(_nth).FirstOrDefault();
		// On failure, the message lists what is on screen.
		Assert.True(tButton != null, "no " + _name + " in " + _parent + "; on screen:\n" + Player.Look());
		tButton.SendMessage("OnClick");
		Engine.Frame();
	}

	//某只式神头像 (最后建出的那个) 旁可点的框
	static void TapIcon(string _parent, int _kind)
	{
		// Last takes the most recently created icon of this kind.
		GameObject tIcon = Player.Active().Last(_g => _g.name == "icon_" + _kind && (_parent == "" || Above(_g.transform, _parent)));
		// The clickable frame is the last object with a Collider under the icon's parent.
		GameObject tFrame = Player.Active().Last(_g => _g.transform.parent == tIcon.transform.parent && _g.GetComponent<Collider>() != null);
		tFrame.SendMessage("OnClick");
		Engine.Frame();
	}

	static bool Has(string _name) { return Player.Active().Any(_g => _g.name == _name); }
	/// <summary>
	/// Climbs parent by parent until the name matches or the root's null parent ends the walk with
	/// false.
	/// </summary>
	static bool Above(Transform _t, string _name) { return _t != null && (_t.name == _name || Above(_t.parent, _name)); }
}
