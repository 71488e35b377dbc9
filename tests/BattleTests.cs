/*
 * Drives the running game inside Game.Run to check battle rules end to end. Each test first enters
 * a level through StartLevel, which opens it and waits until both sides have units on the field.
 * The tests then either feed blows through DUnit.ProcessDamage directly (Damage measures the HP
 * lost, Kill forces a death) or let the fight play out. For the result request, Record points the
 * game's server address at a local listener before the level starts, so every outgoing query is
 * logged in sSent and still reaches the real server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using mivitia.VeldeTor;
using UnityEngine;
using Xunit;

// J31 the rules the client's fight rests on: DUnit.ProcessDamage (hit, crit, element), death and the next wave, the win;
// J28 the result request (f1) the won fight sends.
public class BattleTests
{
	[Fact]
	public void J31_DamageHitsByHitAndDodge_CritsByHalfAgain_AndTheElementsShiftItByThirty()
	{
		Game.Run(() =>
		{
			Game.Home();
			StartLevel(1);
			//我方第一只打敌方第一只, 同属性, 血量放大到打不死
			DUnit tAtk = World.instance.policyCenterWe.unitList[0].dUnit;
			Unit tTarget = World.instance.policyCenterEnemy.unitList[0];
			// Both sides get a million HP so no blow in this test kills, and each reading stays a
			// plain difference of hpLeft.
			tAtk.rdunit.hp = tAtk.hpLeft = tTarget.dUnit.rdunit.hp = tTarget.dUnit.hpLeft = 1000000;
			tAtk.rdunit.element = tTarget.dUnit.rdunit.element = Cf.ElementEnum.Fire;
			// With hit 100, dodge 0, crit 0 and the same element on both sides, a base of 100 must
			// come out as exactly 100.
			tAtk.hit = 100;
			tTarget.dUnit.dodge = 0;
			tAtk.crit = 0;
			Assert.Equal(100, Damage(tAtk, tTarget, 100));
			//暴击率 100 必暴: 乘 1 + 暴击伤害 50%; 目标的抗暴从暴击率里扣
			tAtk.crit = 100;
			Assert.Equal(150, Damage(tAtk, tTarget, 100));
			tTarget.dUnit.resistanceCrit = 100;
			Assert.Equal(100, Damage(tAtk, tTarget, 100));
			//属性表: 火克风, 风克水, 水克火, 光暗互克 (克制多三成, 被克少三成); 无属性不变
			Cf.ElementEnum[,] tPairs = { { Cf.ElementEnum.Fire, Cf.ElementEnum.Wind }, { Cf.ElementEnum.Wind, Cf.ElementEnum.Water }, { Cf.ElementEnum.Dark, Cf.ElementEnum.Light },
				{ Cf.ElementEnum.Light, Cf.ElementEnum.Dark }, { Cf.ElementEnum.Wind, Cf.ElementEnum.Fire }, { Cf.ElementEnum.Fire, Cf.ElementEnum.Water }, { Cf.ElementEnum.Common, Cf.ElementEnum.Dark } };
			float[] tExpected = { 130, 130, 130, 130, 70, 70, 100 };
			for (int i = 0; i < tExpected.Length; i++)
			{
				tAtk.rdunit.element = tPairs[i, 0];
				tTarget.dUnit.rdunit.element = tPairs[i, 1];
				Assert.Equal(tExpected[i], Damage(tAtk, tTarget, 100));
			}
			//命中减闪避不足 10 时按 10% 命中: 300 次里约 30 次打中, 打空的不掉血
			tAtk.hit = 0;
			tTarget.dUnit.dodge = 100;
			// The wide band of 5 to 80 around the expected 30 keeps random rolls from failing the
			// test.
			int tHits = Enumerable.Range(0, 300).Count(_i => Damage(tAtk, tTarget, 100) > 0);
			Assert.InRange(tHits, 5, 80);
			//负面效果抵抗 50%: 400 个持续减益里约一半被抵抗 (只掷一次)
			tTarget.dUnit.resistanceBadRate = 50;
			RDSkillEvent tRd = new RDSkillEvent { property = SkillProperty.Kind.Hit, kindBuff = RDSkillEvent.KindBuff.Debuff, updateType = RDSkillEvent.UpdateType.cumluative, timeTotal = 60 };
			SkillEvent tSE = SkillEvent.Create(null, tRd);
			tSE.unit = tAtk.unit;
			int tBefore = tTarget.dUnit.timedSkillPropertyList.Count;
			// Only debuffs that get past the resistance roll are added to timedSkillPropertyList,
			// so the growth counts successes: about 200 of 400, checked within 160 to 240.
			for (int i = 0; i < 400; i++) SkillProperty.Create(tSE, tTarget).Enter();
			Assert.InRange(tTarget.dUnit.timedSkillPropertyList.Count - tBefore, 160, 240);
		});
	}

	[Fact]
	public void J31_AKilledEnemyLeavesTheWave_TheNextWaveComesWhenAllAreDead_AndTheLastWaveWins()
	{
		Game.Run(() =>
		{
			//第7关有两波敌人
			Game.Home(_p => _p.progress[1] = 100106);
			StartLevel(7);
			PolicyCenterEnemy tEnemy = World.instance.policyCenterEnemy;
			Unit tWe = World.instance.policyCenterWe.unitList[0];
			tWe.dUnit.rdunit.hp = tWe.dUnit.hpLeft = 1000000;
			Assert.Equal(1, tEnemy.currentCounter);
			// The next wave's units are captured here, before any kill, so the check after the
			// wave change can compare against this same list.
			List<DUnit> tNext = Dt.inst.enemyDUnitDic[0];
			//两波都有 10101: 第一波 (队伍111) 的1级, 第二波 (队伍112) 的2级
			Assert.Equal(1, tEnemy.unitList.Single(_u => _u.dUnit.rdunit.id == 10101).dUnit.rdunit.lv);
			Assert.Equal(2, tNext.Single(_d => _d.rdunit.id == 10101).rdunit.lv);
			Unit tFirst = tEnemy.unitList[0];
			Kill(tFirst);
			Assert.Equal(0, tFirst.dUnit.hpLeft);
			Assert.False(tFirst.aUnit.ChkAlive());
			// Removal from unitList happens in later frames rather than inside Kill, so the test
			// waits for it.
			Game.Until(() => !tEnemy.unitList.Contains(tFirst));
			Assert.Contains(tFirst, tEnemy.deathList);
			// Three seconds with living enemies left must not advance the wave counter.
			Engine.RunSeconds(3);
			Assert.Equal(1, tEnemy.currentCounter);
			//这一波死光: 下一波 (开战时建好的那一组) 出场, 胜负未定
			foreach (Unit tUnit in tEnemy.unitList.ToList()) Kill(tUnit);
			Game.Until(() => tEnemy.currentCounter == 2 && tEnemy.unitList.Count > 0);
			Assert.Equal(tNext, tEnemy.unitList.Select(_u => _u.dUnit).ToList());
			Assert.Equal(World.Result.none, Dt.inst.isWinOrLoser);
			//最后一波死光: 胜利
			foreach (Unit tUnit in tEnemy.unitList.ToList()) Kill(tUnit);
			Game.Until(() => UI.instance.uMain.uFightResult != null, 60f);
			Assert.Equal(World.Result.Win, Dt.inst.isWinOrLoser);
		});
	}

	[Fact]
	public void J28_WonFightSendsF1WithItsLevelTeamResultAndTheDropsItCollected()
	{
		Game.Run(() =>
		{
			//第3关的守宝水灵必掉东西
			Game.Home(_p => _p.progress[1] = 100102);
			// Must start before StartLevel so the fight's requests already go through the proxy.
			HttpListener tProxy = Record();
			try
			{
				StartLevel(3);
				string tMcid = World.mProStr;
				Game.Until(() => Player.Active().Any(_g => _g.name == "fight_btn_zidong"));
				// Clicked only when cachedFightAutoState is false, so the fight runs by itself
				// without a second click.
				if (!Dt.inst.cachedFightAutoState) Player.Active().First(_g => _g.name == "fight_btn_bg_white" && _g.transform.parent.Find("fight_btn_zidong") != null).SendMessage("OnClick");
				Game.Until(() => UI.instance.uMain.uFightResult != null, 300f);
				Assert.Equal(World.Result.Win, Dt.inst.isWinOrLoser);
				Dictionary<string, string> tQ;
				// Single fails if the f1 request was sent zero times or more than once.
				lock (sSent) tQ = sSent.Single(_q => _q.ContainsKey("key") && _q["key"] == "f1");
				Assert.Equal("1", tQ["r"]);
				Assert.Equal("100103", tQ["a"]);
				Assert.Equal(Dt.inst.dPetTest.unitList[0].id + ",1", tQ["d"]);
				Assert.Equal(tMcid, tQ["mcid"]);
				Assert.NotEmpty(Dt.inst.dropInfoMap);
				// The expected drop string joins each key,value pair of dropInfoMap with ';' in
				// the map's own order.
				string tDrop = string.Join(";", Dt.inst.dropInfoMap.Select(_kv => _kv.Key + "," + _kv.Value).ToArray());
				Assert.Equal(tDrop, tQ["drop"]);
			}
			finally { tProxy.Close(); }
		});
	}

	//开始第一区块第 _idx 关 (只带初始式神), 等双方单位出场
	static void StartLevel(int _idx)
	{
		FightTests.OpenLevel(_idx);
		Game.Tap("head_frame");
		Game.Tap("bg_5");
		Game.Until(() => World.instance.policyCenterEnemy != null && World.instance.policyCenterEnemy.unitList.Count > 0 && World.instance.policyCenterWe.unitList.Count > 0);
	}

	static void Kill(Unit _unit)
	{
		// Null source and attacker, with damage far above any HP set in these tests.
		DUnit.ProcessDamage(null, null, _unit, 1000000, true);
	}

	//请求经此转给服务器, 记下各个参数
	static readonly List<Dictionary<string, string>> sSent = new List<Dictionary<string, string>>();
	static HttpListener Record()
	{
		string tServer = Dt.inst.dServerURL;
		// Picks a port between 40000 and 59999 so parallel or repeated runs are unlikely to
		// collide.
		int tPort = new System.Random().Next(40000, 60000);
		HttpListener tListener = new HttpListener();
		tListener.Prefixes.Add("http://127.0.0.1:" + tPort + "/");
		tListener.Start();
		Dt.inst.dServerURL = "http://127.0.0.1:" + tPort + "/";
		// Each request is recorded first, then forwarded to the saved real server and its answer
		// relayed back. Any exception, including the one raised when the listener is closed in the
		// test's finally block, ends the loop silently.
		new Thread(() =>
		{
			try
			{
				while (true)
				{
					HttpListenerContext tCtx = tListener.GetContext();
					Dictionary<string, string> tQ = new Dictionary<string, string>();
					foreach (string tKey in tCtx.Request.QueryString.AllKeys) if (tKey != null) tQ[tKey] = tCtx.Request.QueryString[tKey];
					lock (sSent) sSent.Add(tQ);
					// The leading slash is trimmed from the raw URL before it is appended to the
					// saved server address.
					byte[] tAnswer = new WebClient().DownloadData(tServer + tCtx.Request.RawUrl.TrimStart('/'));
					tCtx.Response.OutputStream.Write(tAnswer, 0, tAnswer.Length);
					tCtx.Response.Close();
				}
			}
			catch (Exception) { }
		}) { IsBackground = true }.Start();
		return tListener;
	}

	//游戏自己的伤害结算, 返回目标掉的血
	static float Damage(DUnit _atk, Unit _target, float _base)
	{
		// A miss leaves hpLeft unchanged, so the result is 0. For example, 1000000 before and
		// 999870 after gives 130.
		float tHp = _target.dUnit.hpLeft;
		DUnit.ProcessDamage(null, _atk, _target, _base);
		return tHp - _target.dUnit.hpLeft;
	}
}
